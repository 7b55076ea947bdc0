/*
 * Hosts a timeline view inside a canvas, with a row of toolbar buttons pinned to its bottom-right
 * corner and a calendar whose selected day drives the timeline. The constructor takes the timeline
 * control from the main window and registers this instance as its UI helper, so the control can
 * call the helper methods back. It also wraps the native stage view as an Xwt widget, builds the
 * toolbar and starts a background loop that runs once a minute until disposal. The helper
 * callbacks handle creating events from a clicked or dragged range, opening context menus and
 * moving events, mostly by handing work to the main window or to resolved services. Layout is
 * redone on every bounds change: the stage fills the canvas and the toolbar overlays its corner.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using WelreLio.garvabex;
using WelreLio.___xx__xxx____xx_xxx___;
using WelreLio.___xx__xxx____xx_xxx___._x_____xxxx_x__xxxxx____;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    using MainWindow = WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_;
    using MainView = _x_xxxx___x__x_xxx__xx__;
    using TimelineControl = WelreLio.___xx__xxx____xx_xxx___._x_____xxxx_x__xxxxx____._xxx____xxxx_x__xx____xx;

    /// <summary>
    /// Canvas that owns the stage widget and the toolbar and implements the timeline's UI-helper
    /// callbacks.
    /// </summary>
    public class ___x_x_x__xx__xx___x___x : Canvas, TimelineUiHelper
    {

        /// <summary>
        /// Native stage view built from the timeline control; it is wrapped into _stageWidget and
        /// notified in Dispose.
        /// </summary>
        private IStageView _stageView;
        private Widget _stageWidget;
        private TimelineControl _timelineControl;
        private HBox _toolbar;
        /// <summary>
        /// Fixed toolbar width, set once in the constructor and reused by the layout in
        /// HandleBoundsChanged.
        /// </summary>
        private float _toolbarWidth;

        /// <summary>
        /// Toolbar slots used for sizing: width is ButtonCount * 24 and height is ButtonCount * 3.
        /// </summary>
        private const int ButtonCount = 8;

        private readonly MainWindow _mainWindow;
        /// <summary>
        /// Calendar created in the constructor; its date-selection event repositions the timeline.
        /// </summary>
        private _x_xx_____xxx_____xxx _calendar;

        public _x_xx_____xxx_____xxx _xx_xx_xx__xxxx_x_x_xx
        {
            get { return _calendar; }
        }
        public TimelineControl _____xxxxx____xx_x_x
        {
            get { return _timelineControl; }
        }
        /// <summary>
        /// The stage view is notified before the base dispose runs. The background loop stops only
        /// on its next check of IsDisposed, up to one minute later.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _stageView.__xxxx_xx___xxx_xx____x_();
            base.Dispose(disposing);
        }

        public ___x_x_x__xx__xx___x___x(MainView mainView)
        {
            this._mainWindow = mainView.__x__x__x__x_x___xxx_x;

            // The timeline control belongs to the main window and is shared with it rather than
            // created here.
            _timelineControl = _mainWindow._x_xxx__x__x__xx__xxxx_x;
            // Registering this instance lets the timeline control call the helper methods
            // implemented below.
            _timelineControl.__xxx_x_xx___x_x___x_xx_ = this;
            _timelineControl._x_x_xxxxx_xx___x___xxx_(_mainWindow, 
                false);

            // The stage view is created from the timeline control, so the control must be set up
            // first.
            _stageView = __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._x__x_xx_xxxxx_x____xx__(
                _timelineControl);
            // External sizing leaves the native view's size to this canvas, which places it in
            // HandleBoundsChanged.
            _stageWidget = Xwt.Toolkit.CurrentEngine.WrapWidget(
                _stageView, NativeWidgetSizing.External);
            _stageWidget.ButtonPressed +=
                delegate(object sender, ButtonEventArgs e)
            {
                // Every press on the stage is marked handled; only a left click also moves focus
                // to a widget of the main view.
                e.Handled = true;

                if (e.Button == PointerButton.Left)
                {
                    mainView._xx_xxxxxxxx___xxx_xxxxx.SetFocus();
                }
            };
            AddChild(_stageWidget);

            BuildToolbar();

            // The width is fixed at eight 24-pixel buttons (192), matching the minimum button size
            // in CreateToolbarButton. It is reserved whether or not the optional menu button is
            // added.
            _toolbarWidth = ButtonCount * 24;
            // The timeline control receives the toolbar width, which it presumably uses to keep
            // that strip clear.
            _timelineControl._xx_x_xxxxx_x_x_xxxxxx = _toolbarWidth;

            BoundsChanged += HandleBoundsChanged;

            // The first day of the week is Monday when the settings flag is set and Sunday
            // otherwise. The calendar starts at the current local time.
            this._calendar = new _x_xx_____xxx_____xxx(
                __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.__x__x_x______x_x___x__x ?
                    DayOfWeek.Monday : DayOfWeek.Sunday)
            {
                BackgroundColor = _x_xx____xxxxxxxx_xx__._x_x_x___xx____x_xx___x,
                _xxx____xxxx_x__xx_x_x__ = true,
                _x___xxxxx_xxxxxxx_xxx_x = true,
                _xx_x___xxx___xx_xx__xxx = true,
                _x__x__xxxxx___xxx_x_xx_ = DateTime.Now
            };
            // Selecting a date makes two calls on the timeline control. The first passes the
            // selected date plus eight hours with the argument 1. The second passes the one-day
            // range from that date to the next midnight with the argument 4. For example,
            // selecting March 5 gives 08:00 on March 5 and the range March 5 00:00 to March 6
            // 00:00.
            this._calendar._x_x_xxx_x_x___x__x___xx += 
                delegate(object sender, _x_xx_____xxx_____xxx._____xx__x___xxx_xxxxxxx e)
                {
                    _timelineControl.__xxx__xxxx__x__x__x_x__(
                        e.__x_____x____xx______x + TimeSpan.FromHours(8), 
                        1
                    );
                    _timelineControl.__xx_xxx__xx_______xxx__(
                        e.__x_____x____xx______x,
                        e.__x_____x____xx______x + TimeSpan.FromDays(1),
                        4
                    );
                };
            // The loop runs on a thread-pool thread, not the UI thread. Once a minute, while the
            // main view's flag is set, it calls the same timeline method as the refresh method
            // below.
            Task.Run(delegate
                {
                    while (!IsDisposed)
                    {
                        if (mainView._____x___x_xx_xxxxx___x)
                        {
                            _timelineControl.____xx_xx___x_x_xx__x_x();
                        }
                        Thread.Sleep(TimeSpan.FromMinutes(1));
                    }
                }
            );
        }

        /// <summary>
        /// Callback from the timeline control. When create is set and no event id is given, it
        /// first creates a new event. Then, for a newly created event or an existing event reported
        /// without an end, it opens that event's source or raises a service request.
        /// </summary>
        void TimelineUiHelper._x_x_x___x________xx_x(float x, float y,
            DateTime start, DateTime? end, bool create, Guid? eventId)
        {
            var created = false;
            if (create && !eventId.HasValue)
            {
                // The && terms bind tighter than ||. The event is all-day when the timeline
                // property equals 1440, or when both start and end fall exactly on midnight.
                var isAllDay =
                    _timelineControl.__x_x___xxxx____xx_xx_ == 1440 ||
                    start.Date == start &&
                        end.HasValue &&
                        end.Value.Date == end.Value;
                // A missing end gets a default length of one hour for timed events and one day for
                // all-day events.
                if (!end.HasValue)
                {
                    if (!isAllDay)
                    {
                        end = start + TimeSpan.FromHours(1);
                    }
                    else
                    {
                        end = start + TimeSpan.FromDays(1);
                    }
                }
                else
                {
                    // A range dragged backwards is swapped. For example, start 10:00 and end 09:00
                    // become 09:00 to 10:00.
                    if (end.Value < start)
                    {
                        var temp = end.Value;
                        end = start;
                        start = temp;
                    }
                }
                // The event is created through the timeline control with a looked-up title. The
                // returned id is stored back on the control and reused below.
                eventId = _timelineControl._x_x_xx____xx__x___x___(
                    garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                        DecodeString("ÅñòÃÁÝÕ§ç\u009E²©\u00A0\u009A\u0096\u0094v", "ÈLÐ«ãVÔ(Ë("), 0, false),
                    null, start, end.Value,
                    isAllDay);
                _timelineControl.___xxxx____x__x___ = eventId;
                created = true;
            }
            if (eventId.HasValue)
            {
                // The !end.HasValue case only applies to existing events, because creating an
                // event always fills end.
                if (created || !end.HasValue)
                {
                    var handled = false;
                    var entry = _mainWindow._xx__x_x_xx_x__x_x_x__xx(eventId.Value);
                    if (entry.CalendarEvent != null)
                    {
                        if (entry.CalendarEvent.SourceId.HasValue)
                        {
                            // The source is built from the event's source id and type, with the
                            // third value fixed to Unknown.
                            var source = new ___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx._xx__x_x__xx____xxxx_x_x(
                                entry.CalendarEvent.SourceId.Value,
                                entry.CalendarEvent.SourceType,
                                ___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx.__xxx_x__x____x___x___x.Unknown);
                            // The source is handed to the main window only when the first check
                            // accepts it and its id differs from the id of the main window's
                            // current item. Otherwise the service request below runs.
                            if (_mainWindow._____x_x_x__xx_x_xxxx_x_(source) &&
                                _mainWindow._xxxx_xxx_xxx_xxxxx._x___xx_xx__x_x_xx__x_x.Id != source._xx_xxxx___xxxxx__xx_x__)
                            {
                                _mainWindow._xx_xxxx___xx_x____(source);
                                handled = true;
                            }
                        }
                    }
                    // Nothing happens when the entry has no calendar event and was not just
                    // created.
                    if (!handled && (entry.CalendarEvent != null || created))
                    {
                        _x_____x_x__x_xx_xxx_xx._____xxx__x_xxx_xx__x_<___x_xxxx_xx__x_xx__xx._xx_____xxxxxx_xxxxxx>()
                            ._x_x_xx_x__x___x_xx(new _xx___xx_xxxx____x_x(___xx_x_x_xx_xxx_x___xx.____x___x____x_x_xx_____));
                    }
                }
            }
        }

        /// <summary>
        ///     Not really secure, but at least not readable.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // The seed is the sum of the first four key characters, cast back to char.
            var seed =
                (char)(key[0] + key[1] + key[2] +
                    key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7 * index) % 255, so the mask is in 0..254.
                // For example, with seed 100 the character at index 2 is XORed with 114. XOR is
                // its own inverse, so running the same key over the output restores the input.
                chars[i] = (char)(chars[i] ^
                    (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Context-menu callback: the static helper is called with this canvas and the pointer
        /// position, and only when an event id is given.
        /// </summary>
        public void ______x__x___x_xx______x(float x, float y, 
            DateTime start, DateTime? end, bool create, Guid? eventId)
        {
            if (eventId.HasValue)
            {
                _x_____x_x__x_xx_xxx_xx.__x___x___x__xxxx____(this, x, y);
            }
        }

        /// <summary>
        /// Moves or resizes an event to the new start and end. Ids without a calendar event are
        /// ignored.
        /// </summary>
        public void ___xxx_x__x______xxxxxxx(Guid eventId, DateTime start, 
            DateTime end)
        {
            var calendarEvent = _mainWindow._xx__x_x_xx_x__x_x_x__xx(eventId).CalendarEvent;
            if (calendarEvent != null)
            {
                _mainWindow._x__x__xxx__x___x___(calendarEvent,
                    garvabex._x____x___x__x__xx_xx__._x___xx___x____xx______._xxx__xx_x___xx_xx__x(start, end),
                        garvabex._x____x___x__x__xx_xx__._xx_xx_xx______xxx__.None);
            }
        }

        /// <summary>
        /// Refreshes the main window's nested component first, then the timeline, through the same
        /// timeline call the background loop makes.
        /// </summary>
        internal void __x__xx_x_xx_x__xxxxx_()
        {
            _mainWindow.____x_xxx__x___xx_xx____._xxxxxxx_xx_____xxx__x__.__xxxxxx_x__x_x__xx__x_x();
            _____xxxxx____xx_x_x.____xx_xx___x_x_xx__x_x();
        }

        /// <summary>
        /// The tooltip text goes through the same lookup as the new-event title. The minimum size
        /// of 24 by 24 matches the per-button width in the toolbar width.
        /// </summary>
        private _x_xxxxxx___x_xx_xx__ CreateToolbarButton(string icon,
                                                                            string tooltip)
        {
            var button = new _x_xxxxxx___x_xx_xx__(icon, null)
            {
                TooltipText = garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                    tooltip, 0, false),
                VerticalPlacement = WidgetPlacement.Center
            };
            button.MinWidth = button.MinHeight = 24;
            return button;
        }

        private void BuildToolbar()
        {
            // Zero spacing keeps the packed buttons at their 24-pixel slots, so they fit the fixed
            // toolbar width.
            _toolbar = new HBox
            {
                Spacing = 0,
                BackgroundColor = _x_xx____xxxxxxxx_xx__._x_x_x___xx____x_xx___x
            };
            AddChild(_toolbar);

            {
                // Each of the seven fixed buttons resolves a different service type and calls it
                // with the same request argument.
                var button = CreateToolbarButton(
                    DecodeString("fQ%\u0005<45\rD5\u001D\u000Cíùûë\u008CàÝÖÙ\u00A0¿ý\u008E\u0088\u0085\u008A\u009A\u0094ki=NNLNO\u00134%5", ""),
                    DecodeString("", ""));
                _toolbar.PackStart(button);
                button._x_x_____x___xxxx_x_x___ += 
                    delegate(object sender, EventArgs e)
                    {
                        _x_____x_x__x_xx_xxx_xx._____xxx__x_xxx_xx__x_<___x_xxxx_xx__x_xx__xx._xx___x__x_x_xx_xx_x>()
                            ._x_x_xx_x__x___x_xx(new _xx___xx_xxxx____x_x(___xx_x_x_xx_xxx_x___xx.___x_____x_xxxxx__x_____));
                    };

                button = CreateToolbarButton(
                    DecodeString("&\u0011åÅüôõÍ\u0084õÝÌ\u00AD¹»«Ì\u00A0\u009D\u0096\u0099c~:OKDU[W+)}\u0018\0\u000B\u0004X\rêì", "c6\u00AD+"),
                    DecodeString("\0%<5>\u0008\tZ/ëäõû÷ËÉ\u009Dé¢º\u00A0º±¨\u008E\u0094\u008D", ""));
                _toolbar.PackStart(button);
                button._x_x_____x___xxxx_x_x___ +=
                    delegate(object sender, EventArgs e)
                    {
                        _x_____x_x__x_xx_xxx_xx._____xxx__x_xxx_xx__x_<___x_xxxx_xx__x_xx__xx._x_x___x___xx_xxx_xx>()
                            ._x_x_xx_x__x___x_xx(new _xx___xx_xxxx____x_x(___xx_x_x_xx_xxx_x___xx.___x_____x_xxxxx__x_____));
                    };

                button = CreateToolbarButton(
                    DecodeString("\n\r\t1\u0008àáá¸ÙÁØÙÍ¯·à\u009C±\u0082\u008D\u0094\u008B.SgxyOC_]\u0011\0\"&,\u0003\u001B\u0014Y\u000Eëë", "SÖÔ_Õ\u00911!"),
                    DecodeString("", "4Éíê-)&:$\u0016N@"));
                _toolbar.PackStart(button);
                button._x_x_____x___xxxx_x_x___ += 
                    delegate(object sender, EventArgs e)
                    {
                        _x_____x_x__x_xx_xxx_xx._____xxx__x_xxx_xx__x_<___x_xxxx_xx__x_xx__xx._xx_xx_xx_xxx_x__x_xxxx_>()
                            ._x_x_xx_x__x___x_xx(new _xx___xx_xxxx____x_x(___xx_x_x_xx_xxx_x___xx.___x_____x_xxxxx__x_____));
                    };

                button = CreateToolbarButton(
                    DecodeString("", "\u0006ëÀ(W"),
                    DecodeString("", "mg\u001AÞepä¯\u0005!gxãØ"));
                _toolbar.PackStart(button);
                button._x_x_____x___xxxx_x_x___ += 
                    delegate(object sender, EventArgs e)
                    {
                        _x_____x_x__x_xx_xxx_xx._____xxx__x_xxx_xx__x_<___x_xxxx_xx__x_xx__xx._xxx_____xxx__xxxxx_>()
                            ._x_x_xx_x__x___x_xx(new _xx___xx_xxxx____x_x(___xx_x_x_xx_xxx_x___xx.___x_____x_xxxxx__x_____));
                    };

                button = CreateToolbarButton(
                    DecodeString(
                        "gR$\n=74\nE6\u001Cóìúúì\u008DãÜÙØ£¾ú\u008F\u008B\u0084\u0095\u009B\u0097hh:LGL[\u0019N++", "Háf¢#M\u001D°\u009E1k"),
                    DecodeString("\u007F,'<91\u0002C \u0012ïìüþðÀ\u0082äß¤£\u0099¿¸\u0093", "\u001Fä\u0083´©ß*íTïâ"));
                _toolbar.PackStart(button);
                button._x_x_____x___xxxx_x_x___ += 
                    delegate(object sender, EventArgs e)
                    {
                        _x_____x_x__x_xx_xxx_xx._____xxx__x_xxx_xx__x_<___x_xxxx_xx__x_xx__xx.__xx__x_x__x_xxxxxx____x>()
                            ._x_x_xx_x__x___x_xx(new _xx___xx_xxxx____x_x(___xx_x_x_xx_xxx_x___xx.___x_____x_xxxxx__x_____));
                    };

                button = CreateToolbarButton(
                    DecodeString("±\u0084\u0096¸phyy0aI@Q5'?x\u0014\t\n\u0015\u001Có©ÚüñÆÆØÖÚè\u0080»µ\u0096\u0081Þ\u0087\u0090a", "¸oqLl"),
                    DecodeString("Gd\u007FtAIJ\u001Bh*'446\u0008\u0008Z6íçäÿÈÌÉÄ", "?í&°[\u008FvüªÊ"));
                _toolbar.PackStart(button);
                button._x_x_____x___xxxx_x_x___ += 
                    delegate(object sender, EventArgs e)
                    {
                        _x_____x_x__x_xx_xxx_xx._____xxx__x_xxx_xx__x_<___x_xxxx_xx__x_xx__xx.__x____x__xx_x_xx_xx_>()
                            ._x_x_xx_x__x___x_xx(new _xx___xx_xxxx____x_x(___xx_x_x_xx_xxx_x___xx.___x_____x_xxxxx__x_____));
                    };

                button = CreateToolbarButton(
                    DecodeString("h+/\u0013*>\u000F\u0003Z?çúûãñÕ\u0082ú×\u00A0¯ª¥ó°\u0082\u009F\u009Cmaas3}NSKn7 2", "{*?W\u0005"),
                    DecodeString("àÅÜÕÞ¨©ú\u008F\u008B\u0084\u0095\u009B\u0097hh:BGHBaW ;", ""));
                _toolbar.PackStart(button);
                button._x_x_____x___xxxx_x_x___ += 
                    delegate(object sender, EventArgs e)
                    {
                        _x_____x_x__x_xx_xxx_xx._____xxx__x_xxx_xx__x_<___x_xxxx_xx__x_xx__xx.__x___x__________x_xxxx>()
                            ._x_x_xx_x__x___x_xx(new _xx___xx_xxxx____x_x(___xx_x_x_xx_xxx_x___xx.___x_____x_xxxxx__x_____));
                    };

                // The menu button is added only when exactly one item in the collection matches
                // the value. SingleOrDefault throws if more than one item matches.
                if(System.Linq.Enumerable.SingleOrDefault(__x_x_____xx___x___xx_xx._xxxxxxx_x___xxxxx____x_.__x_x_xxx____xx___x, item => item._x__x__x_x__xx_____x__ ==
                    __x_x_____xx___x___xx_xx.___xx_xx_x_xx_xxxx_) != null)
                {
                    var menuButton = CreateToolbarButton(
                        DecodeString("", ""),
                        DecodeString(
                            "ÝÊÁÞÛ¯¬á\u0082´\u0089\u008E\u009E\u0090om!W~PB]W", "\u0004ß#\u0097×"));
                    _toolbar.PackStart(menuButton);
                    menuButton._x_x_____x___xxxx_x_x___ += 
                        delegate(object sender, EventArgs e)
                        {
                            var menu =
                                _x_____x_x__x_xx_xxx_xx._x_x_xx____xx___x_x_x_(menuButton);
                            // When UI testing is enabled, the button's flag is set while the menu
                            // is open and cleared again when the menu closes.
                            if (garvabex._x________xxxx_x_x_x__x.UiTestingEnabled)
                            {
                                menuButton._____x__x______x____x_xx = true;
                                menu.Closed += 
                                    delegate(object closedSender, EventArgs closedArgs)
                                    {
                                        menuButton._____x__x______x____x_xx = false;
                                        menu = null;
                                    };
                            }
                        };
                }

                // Requests a new allocation so the packed buttons are laid out inside the toolbar.
                _toolbar.QueueForReallocate();
            }
        }

        private void HandleBoundsChanged(object sender,
                                        EventArgs e)
        {
            // The stage widget always fills the full canvas bounds. The toolbar is placed
            // afterwards and overlaps it.
            _________x__xxxx______x.__x_____x___x____x___xxx(this, _stageWidget, Bounds);
            
            var toolbarBounds = Bounds;
            // The toolbar is 24 pixels high (ButtonCount * 3), matching the button height.
            toolbarBounds.Height = ButtonCount * 3;
            toolbarBounds.Width = _toolbarWidth;
            // The toolbar is anchored to the bottom-right corner. With bounds (0, 0, 800, 600), it
            // lands at X 608 and Y 576, with size 192 by 24.
            toolbarBounds.Y = Bounds.Height + Bounds.Y - toolbarBounds.Height;
            toolbarBounds.X = Bounds.Width + Bounds.X - toolbarBounds.Width;
            _________x__xxxx______x.__x_____x___x____x___xxx(this, _toolbar, toolbarBounds);
        }

    }

}
