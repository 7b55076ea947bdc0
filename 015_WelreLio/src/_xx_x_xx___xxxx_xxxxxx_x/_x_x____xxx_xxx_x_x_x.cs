/*
 * Hosts a native timeline stage view that fills the canvas, with a toolbar strip drawn in its
 * bottom-right corner, and exposes a date picker and the timeline to callers. The constructor
 * wires the timeline's helper property to this object, wraps the stage view, builds the toolbar
 * and subscribes to bounds changes. Picking a date repositions the timeline. A background loop
 * calls a timeline method once a minute until the canvas is disposed. The timeline calls back
 * through the TimelineUiHelper methods to create events, pass pointer positions to a static
 * helper, and change event times. These callbacks all go through the shared brain and timeline
 * fields.
 */
using System;
using System.Linq;
using WelreLio;
using WelreLio._x______xxxx_x_x__x_xx_;
using WelreLio._x______xxxx_x_x__x_xx_.____x_x___x_x_xx_x_;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._x__x___x__x_x__x_x__x_;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_;
using WelreLio._x______xxxx_x_x__x_xx_.____x_x_xxx_xx_xxx___x_;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx_._x_x___x_x_;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.____x_xxxxx_xxxxx__;
using WelreLio._xx_x_xx___xxxx_xxxxxx_x;
using WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_;
using WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._x__x_x_x___x_xx_xxx;
using WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_.__x___xx_x__x_____xx_xx_;
using WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_.__xx___xx_x_x_xx____;
using WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_.__xx__x___xx_xxx_x__x__;
using WelreLio.___xx_x_x_x_x__xx____x__._x____x___x_xx__x_xx__;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__x_x__xxxx__xxx;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__xx_x__x_x__xxxxx_x__x_;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__x_x_xx____xx;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__x__xx__x__x__;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__x__x_x__x_x__;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__x__x_xxx____x__;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_._x_xx__xx_x_xxx___xxx;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__xxxx___x_x_xx___x_;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__xxx_x___x__x_x_x__x;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__x_x_xx_x_xx_x__x__xx___;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__x_x_xx__x__;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__x_xx_x____;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__x_xx_xx__x_x_______;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__x_xx_x_x_x_____;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__x___xxx_;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__x_xxxxxxx__xx_x_;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__x_x___x_xx_;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__x_xx_x_x_x_____.__xx__x___xxx__x_xxx___;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__x_xx_x_x_x_____.__xx_xxx_xxx_x__x;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__x_xx_x_x_x_____.__xx_x___x____xx__x_xx_x__;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_xxxx__x___x_xx_.__x_xx_x_x_x_____.__xx___xxx__x___x_;
using Xwt;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x {
    public class _x_x____xxx_xxx_x_x_x : Canvas, TimelineUiHelper {
        
        /// <summary>
        /// Native stage built from the timeline in the constructor; Dispose calls a method on it
        /// before the base disposal.
        /// </summary>
        private IStageView stageView;
        
        /// <summary>
        /// Xwt wrapper around stageView. HandleBoundsChanged always sizes it to the canvas's full
        /// bounds.
        /// </summary>
        private Widget wrappedStage;
        
        private _xxxx_xx_xxxx__x___x_xx_ timeline;
        
        private HBox toolbar;
        
        /// <summary>
        /// Width of the toolbar strip. It is set once to 192 and also copied into a timeline
        /// property.
        /// </summary>
        private float toolbarWidth;
        
        private const int ItemPadding = 8;
        
        /// <summary>
        /// Taken from the host in the constructor. Every callback reads events from it or writes
        /// event changes through it.
        /// </summary>
        private readonly WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx brain;
        
        private __x_xx__x__xxxx__x_x_x__ datePicker;
        
        public __x_xx__x__xxxx__x_x_x__ __x_x_xx__xx__x_x_xx_x_x {
            get {
                return datePicker;
            }
        }
        
        public _xxxx_xx_xxxx__x___x_xx_ _xxxx__x_x__xxxxx_ {
            get {
                return timeline;
            }
        }
        
        /// <summary>
        /// The stage view's method runs before base.Dispose. The background loop polls IsDisposed,
        /// so it stops at its next wake-up after disposal, up to a minute later.
        /// </summary>
        protected override void Dispose(bool disposing) {
            stageView.__x_xx_xxxx_x_x_____x_x();
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// The order matters here: the timeline must come from brain before it is linked to this
        /// helper and before the stage view is built from it. The toolbar must exist before
        /// toolbarWidth is handed to the timeline and before bounds changes start placing it.
        /// </summary>
        public _x_x____xxx_xxx_x_x_x(_xx_x_x_x_x_x_x__xxxxx__ host) {
            this.brain = host._x_x____x_x_xx_xx__x__x;
            this.timeline = this.brain._xx____xxxxxx_x_x_xxxx;
            // Registers this canvas as the timeline's helper, so the timeline can call the
            // TimelineUiHelper methods below.
            this.timeline.___xx__x___xxxxxx___x__x = this;
            timeline._xx_xxxxx__x_x_xx_x_____(this.brain, false);
            stageView = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._xx____xxxx_x__x_x__x_x_(timeline);
            wrappedStage = Toolkit.CurrentEngine.WrapWidget(this.stageView, NativeWidgetSizing.External, true);
            // Marks every press on the stage as handled. A left-button press also moves focus to a
            // widget taken from the host.
            this.wrappedStage.ButtonPressed += delegate (object sender, ButtonEventArgs e) {
                e.Handled = true;
                if ((e.Button == PointerButton.Left)) {
                    host.__xx_x_xxxx_xx__xx_____.SetFocus();
                }
            };
            base.AddChild(this.wrappedStage);
            this.BuildToolbar();
            // Eight buttons of minimum width 24 fit exactly: 8 × 24 = 192. That is seven fixed
            // buttons plus the optional menu button.
            this.toolbarWidth = 192F;
            this.timeline._____x_x_x__xxxxxxx__xx_ = this.toolbarWidth;
            base.BoundsChanged += this.HandleBoundsChanged;
            // The picker's first day of the week is Monday when a static flag is set, otherwise
            // Sunday. Its initial value is the current local time.
            this.datePicker = new __x_xx__x__xxxx__x_x_x__((_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._____xxx_xx_x_x_xx___ ? DayOfWeek.Monday : DayOfWeek.Sunday)) {
                    BackgroundColor = _x_xx__xxxx_x_xxxxxxx__.__xxx____x__xx_xx_x__x_,
                    __xxxx_x___x___x_x_xxxx_ = true,
                    ___x_x_x___x_xx__x___x_ = true,
                    _______xxx___xx____xx_xx = true,
                    ___xx_x__xxxx_xx_xx_xx__ = DateTime.Now
                };
            // For a selected day D, the first call receives D plus 8 hours and the argument 1. The
            // second call receives the range from D to D plus one day and the argument 4.
            this.datePicker._xx____x_xxxx___xxx__xx += delegate (object sender, __x_xx__x__xxxx__x_x_x__._x_xx__x_xx___x_xxx____ e) {
                    timeline.___x____x___xxx__x_xx__((e._xx_xxx_xxxxxx_xx_xx_x_ + TimeSpan.FromHours(8)), 1);
                    timeline.__xx_____x__xxxxxx__x_x_(e._xx_xxx_xxxxxx_xx_xx_x_, (e._xx_xxx_xxxxxx_xx_xx_x_ + TimeSpan.FromDays(1)), 4);
                };
            // Runs on a thread-pool thread rather than the UI thread. Each pass calls the timeline
            // method only while the host flag is true, then sleeps for one minute.
            System.Threading.Tasks.Task.Run(delegate () {
                    while ((this.IsDisposed == false)) {
                        if (host.__x____x_x__xx_x___xxx__) {
                            timeline.__xxx__xxx__xx__xx__x();
                        }
                        System.Threading.Thread.Sleep(TimeSpan.FromMinutes(1));
                    }
                });
        }
        
        /// <summary>
        /// Calls a nested method on brain and then the same timeline method the background loop
        /// calls, so callers can trigger that step without waiting for the next minute.
        /// </summary>
        internal void _x_xx_xx__x_x_xxxxx_xx_x() {
            this.brain.___x_x_x_x__xxxxx_xx___x._x___xx__x_x_x_xx_xxxx_x.__x_x_xx__x__x_x_x__x_x_();
            this._xxxx__x_x__xxxxx_.__xxx__xxx__xx__xx__x();
        }
        
        /// <summary>
        /// Builds an icon button whose tooltip comes from Localization.GetText with the given key.
        /// The minimum width and height of 24 match the 24-pixel toolbar height used in
        /// HandleBoundsChanged.
        /// </summary>
        private _____xx___x_____x_x__x_x CreateToolbarButton(string iconName, string tooltipKey) {
            _____xx___x_____x_x__x_x button = new _____xx___x_____x_x__x_x(iconName, null);
            button.TooltipText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(tooltipKey, 0, false);
            button.VerticalPlacement = WidgetPlacement.Center;
            Widget widget = button;
            widget.MinWidth = widget.MinHeight = 24;
            return button;
        }
        
        /// <summary>
        /// The toolbar is added as a second child of the canvas; its placement is left to
        /// HandleBoundsChanged. Its background uses the same static colour as the date picker.
        /// </summary>
        private void BuildToolbar() {
            toolbar = new HBox();
            toolbar.Spacing = 0;
            toolbar.BackgroundColor = _x_xx__xxxx_x_xxxxxxx__.__xxx____x__xx_xx_x__x_;
            base.AddChild(toolbar);
            // Each fixed button follows the same pattern. It is packed left to right, and on click
            // it resolves an instance of a different generic type argument and calls the same
            // method. It passes a new object built from one shared constant.
            _____xx___x_____x_x__x_x button = this.CreateToolbarButton(DecodeString("aT&\u0008#96\u0008C0\u001Eñâäøî\u008BåÞÛ¦\u00AD¼ø\u0089\u008D\u0086\u0097\u0095hfj8IKOS@n7 2", "êU²BVn*`\u0092"), DecodeString("6\u0013îçðöû\u0088ùÝÖ§¥¹¹»Ë¿\u0090\u0088me|CqkCD", ""));
            toolbar.PackStart(button);
            button._xx_xx__x_xx_x__x += delegate (object sender, EventArgs e) {
                _xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._x_xx__xx_x_xx___x__xxx_>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_));
            };
            button = this.CreateToolbarButton(DecodeString("", "ï\u000F\u0004Ø/¢dÓ"), DecodeString("", "J¸Ut9Ò´\u001CÏÏÜ"));
            toolbar.PackStart(button);
            button._xx_xx__x_xx_x__x += delegate (object sender, EventArgs e) {
                _xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_.__x_xxxx_______xx_x_xx_>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_));
            };
            button = this.CreateToolbarButton(DecodeString("»\u009E\u0098G~rsO\u0006kSN/?=)N.\u0003\u0014\u001Bæù¿ÌöËÈØÒ¬¬þ\u0091±\u0097\u009B\u0092\u0088f'`yy", "ÜM|I\u0085M"), DecodeString("fC^W &+x\t\r\u0006\u0017\u0015ééë»ÏÀØÞÔÓ\u0094¤³³\u0096", "\täéMôPóÌ\u0094ú"));
            toolbar.PackStart(button);
            button._xx_xx__x_xx_x__x += delegate (object sender, EventArgs e) {
                _xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._x_x__xx_x________xxx_>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_));
            };
            button = this.CreateToolbarButton(DecodeString("", ""), DecodeString("íÚÑ®«¿¼ñ²\u0084\u0099\u009Eoc\u007F}1bLMm+,'", "Uâ\u0007oS"));
            toolbar.PackStart(button);
            button._xx_xx__x_xx_x__x += delegate (object sender, EventArgs e) {
                _xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._x__xx_xx_xx__x______x_>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_));
            };
            button = this.CreateToolbarButton(DecodeString("£\u0096cOfzKG\u001Es[6\'\'5\u0011F&\u001B\u001Cãîá·ôÎÃÐÐª¤´ö\u0088\u0083\u0088\u009FÕsdv", "!´£~]è\u0088y"), DecodeString("", ""));
            toolbar.PackStart(button);
            button._xx_xx__x_xx_x__x += delegate (object sender, EventArgs e) {
                _xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_.__xxxx___xxx_xx_x___xx_>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_));
            };
            button = this.CreateToolbarButton(DecodeString("X{\u007FcZN_Sj\u000F7*\u000B\u0013\u0001\u0005RÊçðÿúÕ\u0083àÒ¯¬¼¾°\u0080Â¾\u0095l}x9nKK", "í:7¬\u0018³\u001Dl1"), DecodeString("", ""));
            toolbar.PackStart(button);
            button._xx_xx__x_xx_x__x += delegate (object sender, EventArgs e) {
                _xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_.__x_x_x_xxxxx__x__x_x_xx>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_));
            };
            button = this.CreateToolbarButton(DecodeString("fQ%\u0005<45\rD5\u001D\u000Cíùûë\u008CàÝÖÙ\u00A0¿ý\u008E\u0088\u0085\u008A\u009A\u0094ki=CDI]\u0018M*,", "UÔ&áCòé)\u0088¨\u0019°°Þß§\u0082\u00827ï"), DecodeString("", "0á9\u0084ö¢¹P@è4B¤\u009E"));
            toolbar.PackStart(button);
            button._xx_xx__x_xx_x__x += delegate (object sender, EventArgs e) {
                _xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx__x__xx_x_x__xxx____x>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_));
            };
            // SingleOrDefault returns null when no entry matches and throws when more than one
            // does. So the menu button is added only when exactly one entry's value equals the
            // static value.
            if ((_x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx._x_x_x_xx___xx__x_xxxx__.SingleOrDefault((entry) 
                            => (entry._x_x__xxxxx_x__x__x___xx == _x__x_x_xx____x____xx_xx.__xxxx____x_xxxx_xx__x__)) != null)) {
                _____xx___x_____x_x__x_x menuButton = this.CreateToolbarButton(DecodeString("Cv@nA[(&a\u00128\u0017\0\u0006\u0016ð©ÇøýÄÏÂ\u0096ý³¹\u00A0´\u008C\u009AÞ¶\u009Drd{u\u000CY^P", "¾[+Ñ\u0094\u001Du§É"), DecodeString("êßÚÓ¤¢·ôµ\u0081\u0082\u0093\u0091lbv4`K[_R*", ""));
                toolbar.PackStart(menuButton);
                // A menu is built for the button on every click. When the static flag is true, a
                // button property stays true until the menu's Closed event resets it and drops the
                // menu reference.
                menuButton._xx_xx__x_xx_x__x += delegate (object sender, EventArgs e) {
                    Menu menu = _xx_x__xx__xxx_x_xxx_x.___x_xxx___x____xx_xx_x_(menuButton);
                    if ((WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x == true)) {
                        menuButton.___xx__xx_xxx_xx_xx_x__ = true;
                        menu.Closed += delegate (object closedSender, EventArgs closedArgs) {
                            menuButton.___xx__xx_xxx_xx_xx_x__ = false;
                            menu = null;
                        };
                    }
                };
            }
            // Queued after all buttons are packed so the toolbar lays out with its final set of
            // children.
            toolbar.QueueForReallocate();
        }
        
        /// <summary>
        /// The stage takes the full canvas area, and the toolbar is pinned to the bottom-right
        /// corner. For bounds X=0, Y=0, W=800, H=600, the toolbar gets X=608, Y=576, width 192 and
        /// height 24.
        /// </summary>
        private void HandleBoundsChanged(object sender, EventArgs e) {
            base.SetChildBounds(this.wrappedStage, base.Bounds);
            Rectangle bounds = base.Bounds;
            bounds.Height = 24;
            bounds.Width = this.toolbarWidth;
            bounds.Y = ((base.Bounds.Height + base.Bounds.Y) 
                        - bounds.Height);
            bounds.X = ((base.Bounds.Width + base.Bounds.X) 
                        - bounds.Width);
            base.SetChildBounds(this.toolbar, bounds);
        }
        
        /// <summary>
        /// Creates an event only when isNew is true and no eventId was passed. After that, an event
        /// that was just created, or any call without an end time, goes on to the source check
        /// below.
        /// </summary>
        void TimelineUiHelper.___xxxxxxx_xx____x__xx(float x, float y, DateTime start, DateTime? end, bool isNew, System.Guid? eventId) {
            bool created = false;
            if (((isNew == true) 
                        && (eventId.HasValue == false))) {
                // The event is all-day when that timeline property equals 1440. It is also all-day
                // when start is exactly midnight and an end exists that is also exactly midnight.
                bool allDay = ((timeline._xxx__x__x__xxxx____ == 1440) 
                            || ((start.Date == start) 
                            && (end.HasValue 
                            && (end.Value.Date == end.Value))));
                // A missing end defaults to one hour after start, so a start of 09:00 gives 10:00.
                // For an all-day event it defaults to one day after start.
                if ((end.HasValue == false)) {
                    if ((allDay == false)) {
                        end = (start + TimeSpan.FromHours(1));
                    }
                    else {
                        end = (start + TimeSpan.FromDays(1));
                    }
                }
                else {
                    // A reversed range is swapped. A start of 11:00 with an end of 09:00 becomes
                    // 09:00 to 11:00.
                    if ((end.Value < start)) {
                        DateTime swap = end.Value;
                        end = start;
                        start = swap;
                    }
                }
                // The new event's title is a localized string, and the id the timeline returns is
                // stored back on the timeline. The created flag then lets the check below run even
                // though end now has a value.
                eventId = this.timeline.__x_xxx_x__x__xxxx_xx___(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false), null, start, end.Value, allDay);
                this.timeline._xxx__x_xxx_x___xx___xx_ = eventId;
                created = true;
            }
            if (eventId.HasValue) {
                if ((created || (end.HasValue == false))) {
                    bool handled = false;
                    // A node is fetched by id. Only events whose CalendarEvent has a SourceId go
                    // through the source check.
                    WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.__x_x_xxxxx____x__xxxx_x node = this.brain.__xxxx______xx___xx___x_(eventId.Value);
                    if ((node.CalendarEvent != null)) {
                        if (node.CalendarEvent.SourceId.HasValue) {
                            // Builds a source value from the event's SourceId and SourceType, plus
                            // an enum value cast from -1.
                            WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.__x_____x_xx_x__x__xxx_x source = new WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.__x_____x_xx_x__x__xxx_x(node.CalendarEvent.SourceId.Value, node.CalendarEvent.SourceType, ((WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.__x_x_x___x_x__xxxx__xxx) (-1)));
                            // The brain handles the source only when the brain's check accepts it
                            // and the source's id differs from the Id on the brain property. In
                            // any other case, the fallback below runs.
                            if ((this.brain.__xx__x___xxx__x_xxx____(source) 
                                        && (this.brain.__x__x_x__x_xxxxx_x__x.__x_x_xxxxx_x__x____x___.Id != source._xx_xxx_xx_x_x_x_xx___xx))) {
                                this.brain.___xx_x_xx__xxxx____xxx(source);
                                handled = true;
                            }
                        }
                    }
                    // Fallback: resolves a typed instance and calls it with an object built from a
                    // different constant than the toolbar buttons use.
                    if ((handled == false)) {
                        _xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._x____x___x_xx__x_xx__>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_.___xx_____xxx__x_));
                    }
                }
            }
        }
        
        /// <summary>
        /// When an event id is present, passes this canvas and the pointer coordinates to a static
        /// helper. Calls without an id do nothing.
        /// </summary>
        public void __xxx___xx__xx___x__xxx_(float x, float y, DateTime start, DateTime? end, bool isNew, System.Guid? eventId) {
            if (eventId.HasValue) {
                _xx_x__xx__xxx_x_xxx_x.__xx_x_xx__x__xx_x__xxx(this, x, y);
            }
        }
        
        /// <summary>
        /// Looks up the event by id. When the node has a CalendarEvent, the brain receives it with
        /// a value built from the new start and end and a static constant. When it has none,
        /// nothing changes.
        /// </summary>
        public void __x_xxx___xx___x__x_xx__(System.Guid eventId, DateTime start, DateTime end) {
            WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxxx___xxx_x_xx___x__x calendarEvent = this.brain.__xxxx______xx___xx___x_(eventId).CalendarEvent;
            if ((calendarEvent != null)) {
                this.brain._x__x_xxxx____x_x___xxxx(calendarEvent, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx_x_____x_xx_x___x__.__x__x_____x_x__xxx_x_x(start, end), WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____x_x_x_xxxx_x_xx__xxx.___x____x___xx_);
            }
        }
        
        /// <summary>
        /// Transforms text character by character using a seed from the key. The key must have at
        /// least four characters, because key[0] through key[3] are read. Applying the function
        /// twice with the same key returns the original text, since XOR is its own inverse.
        /// </summary>
        private static string DecodeString(string text, string key) {
            // The four character codes are summed as an int and cast to char, which wraps the sum
            // modulo 65536.
            char seed = ((char)((((key[0] + key[1]) 
                        + key[2]) 
                        + key[3])));
            char[] chars = text.ToCharArray();
            for (int i = 0; (i < chars.Length); i = (i + 1)) {
                // Each character is XORed with (seed + 7 × i) mod 255, which always lies between 0
                // and 254. With seed 400, index 0 uses 145 and index 1 uses 407 mod 255 = 152.
                chars[i] = ((char)((chars[i] ^ (((seed + (i * 7)) % 255)))));
            }
            return new string(chars);
        }
    }
}
