/*
 * Builds a calendar screen: a platform stage view that draws the timeline fills the control, and a
 * fixed-size toolbar sits in its bottom-right corner. The timeline comes from the owner's shared
 * object and gets this control as its helper, so its pointer callbacks come back through
 * PokeTimeline, InspectTimeline and EventMoved. Those callbacks create items, open dialogs or
 * update calendar events through that shared object. A calendar widget moves the timeline to the
 * picked date. A background loop refreshes the timeline once a minute while an owner flag is set.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x;
using WelreLio._xx_xx_x__xx______x____x;
using WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx;
using WelreLio._xx_xx_x__xx______x____x._x__x_xxx__xx_xx_x_xx_x;
using WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio.Client.Timeline;
using WelreLio.Design;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class _x_x_x_xx_x_____x__xx___ : Xwt.Canvas, TimelineUiHelper
    {
        /// <summary>
        /// Shared object taken from the owner; it supplies the timeline and every item lookup and
        /// calendar-event update made here.
        /// </summary>
        readonly __x_xx____x_xxx__xx_x_xx brain;
        /// <summary>
        /// Native view that draws the timeline; it is released in Dispose before the base class is
        /// disposed.
        /// </summary>
        readonly IStageView stageView;
        /// <summary>
        /// Xwt wrapper around stageView; HandleBoundsChanged sizes it to fill the whole control.
        /// </summary>
        Xwt.Widget stageWidget;

        /// <summary>
        /// Created in the constructor and exposed only through the read-only property below.
        /// </summary>
        _x___xxx_xxx__xx_xxxxx_ calendar;
        public _x___xxx_xxx__xx_xxxxx_ _x_x_____x_x____x___x_x
        {
            get { return calendar; }
        }


        _xxx__x______x_x____ timeline;
        public _xxx__x______x_x____ _____xxxxxxx__xx__x____x
        {
            get { return timeline; }
        }

        Xwt.HBox toolbar;

        /// <summary>
        /// stageView is handled before base.Dispose, while the wrapped widget may still be alive.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            stageView.____x_x_x_xx__x_x_xxx___();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Toolbar width used by HandleBoundsChanged; the constructor also gives it to the
        /// timeline.
        /// </summary>
        float toolbarWidth;
        const int ToolbarPadding = 8;

        public _x_x_x_xx_x_____x__xx___(__x_x_x__x__xxx_xxxx__x owner)
        {
            brain = owner.____x_xx___xxx____x__x__;
            timeline = brain.__xxx__x_xxxxx__xx_x__x;
            // Hands this control to the timeline, which is how the TimelineUiHelper methods below
            // get reached.
            timeline._xxxx_x_xxxx_______x___ = this;
            timeline.___x____x_xx____xxx__x (brain, false);

            stageView = _xxxxx_____x_xxxx___x.Platform.______xx______xxxxxxx_xx(timeline);
            // External sizing lets HandleBoundsChanged set the wrapped view's size through
            // SetChildBounds.
            stageWidget = Xwt.Toolkit.CurrentEngine.WrapWidget(stageView, Xwt.NativeWidgetSizing.External, true);
            stageWidget.ButtonPressed += (sender, e) =>
            {
                // Every button press on the stage counts as handled; only the left button also
                // moves focus to the owner's member.
                e.Handled = true;
                if (e.Button == Xwt.PointerButton.Left)
                    owner._xx_x____x_x_x_____xx.SetFocus();
            };
            AddChild(stageWidget);

            BuildToolbar();

            // Set after BuildToolbar but before the BoundsChanged handler is attached, so the
            // first layout already has the width.
            toolbarWidth= 192.0f;
            timeline._xxxx_x_xxxxx____xx_x_xx = toolbarWidth;
            this.BoundsChanged += HandleBoundsChanged;

            // A platform setting picks the first weekday: Monday when it is true, otherwise
            // Sunday.
            calendar = new _x___xxx_xxx__xx_xxxxx_(_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._xxx_xx____xxxx__xx___x_ ? DayOfWeek.Monday : DayOfWeek.Sunday)
            {
                BackgroundColor = _x__xx__xx__xxxx_xx__x_._____x_xx_x__xx_x_x_xx_,
                _x__x__x_____xx_x_x_xx_ = true,
                _x_xxxx_x__x__xx_____x__ = true,
                __xxx__xxx_xx____x_xx_x = true,
                __x_xx__x_x__x_xx_x_____ = DateTime.Now,
            };
            // Picking a date moves the timeline to 08:00 on that day, then sets its range to that
            // whole day, from midnight to the next midnight.
            calendar._xx__x__xxxxxxx__x___xxx += (sender, e) =>
            {
                this.timeline.__x__x_x____xx_xxxxxx_x(e.__xx__xx_x___xx_xxxx__x_ + TimeSpan.FromHours(8), 1);
                this.timeline._xx_xxxxxxxxx_xx_xx_xx__(e.__xx__xx_x___xx_xxxx__x_, e.__xx__xx_x___xx_xxxx__x_ + TimeSpan.FromDays(1), 4);
            };
            // Runs on the thread pool and loops until the control is disposed, checking IsDisposed
            // once after each one-minute sleep. The timeline is refreshed only while the owner's
            // flag is true.
            Task.Run(() =>
            {
                while (!IsDisposed)
                {
                    if (owner.__x__x___xxxxxxx____x__)
                        this.timeline.__xx_xxxx_xx__xxxx___x__();

                    System.Threading.Thread.Sleep(TimeSpan.FromMinutes(1d));
                }
            });
        }
        /// <summary>
        /// Calls through the shared object first, then refreshes the timeline through the public
        /// property.
        /// </summary>
        internal void _____xx____xx____x_x__x()
        {
            brain._xx_x____xx__x__x___x___.__x__xxx__xx_____xx___.___x_xxx_xx_x___x_xx_x_x();
            _____xxxxxxx__xx__x____x.__xx_xxxx_xx__xxxx___x__();
        }

        /// <summary>
        /// The label is used as given, while the tooltip is passed through GetText first. A
        /// 24-by-24 minimum keeps even buttons with an empty label clickable.
        /// </summary>
        private __x_____x_xxxxxx_x_x_xx_ CreateToolbarButton(string label, string tooltip)
        {
            return new __x_____x_xxxxxx_x_x_xx_(label, null)
            {
                TooltipText = _x___xx__x_____x__xxxxxx.GetText(tooltip, 0, false),
                VerticalPlacement = Xwt.WidgetPlacement.Center,
                MinWidth = 24.0,
                MinHeight = 24.0
            };
        }
        /// <summary>
        /// Packs seven buttons from left to right, plus an optional menu button. Each click
        /// resolves a different type through the same generic lookup and calls it with a new
        /// argument object that always carries the same enum value.
        /// </summary>
        void BuildToolbar()
        {
            toolbar = new Xwt.HBox()
            {
                Spacing = 0.0d,
                BackgroundColor = _x__xx__xx__xxxx_xx__x_._____x_xx_x__xx_x_x_xx_ //= background color
            };
            AddChild(toolbar);

            var button = CreateToolbarButton(Decode("ÚýùáØÐÑÑè\u0089±¨\u0089\u009D\u009F\u0087ÐO`u|GZ\u001EcW()?3\u000F\rA\"\u0012àêë·ÐÉÉ", ""), Decode("N{vOH^S\u0010\u0011%>?\r\u0001\u0001\u0013S×èàöÌËúÚò¬½", "\u0013;Pn\u0018m²¬i\u0015êÂü'æ×"));
            toolbar.PackStart(button);
            button._x_xxxx______x_xx___xxxx += (sender, e) =>
            {
                __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<____xxxx__xxxx_x_x_x__x>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_));
            };

            button = CreateToolbarButton(Decode("Ðã÷ÛÒÆÇÛ\u0092\u0087¯¢³«\u0089\u009DÚ²nkv}l\u0008y]V'%99;K.\u0012\u0019ê¦ÿøú", "ÉíhdLçzJ"), Decode("KXL\u001BLL[[GQ", "¡¿`\u0018}È¬{B¬"));
            toolbar.PackStart(button);
            button._x_xxxx______x_xx___xxxx += (sender, e) =>
            {
                __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<___xxxx___xxx_x_xxxx__>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_));
            };

            button = CreateToolbarButton(Decode("ÝøòÜ×ÍÚÔï\u008Cª¥¶\u0090\u0084\u0082×HenqxW\u0005fP-\"\"<2\u0006D7\u0017\rñìæÿ\u008CÙÞÐ", "@Tä\u0010Þ¨\u009Dæ"), Decode(",\u0019\u0010éêüý\u008EóÇØÙ¯£¿½ñµ\u008E\u0086\u0094ofCqxNY", "\u0084M)ti{\u007F"));
            toolbar.PackStart(button);
            button._x_xxxx______x_xx___xxxx += (sender, e) =>
            {
                __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<__x_x__xxxxx__xx___x_x__>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_));
            };

            button = CreateToolbarButton(Decode("", ""), Decode("", ""));
            toolbar.PackStart(button);
            button._x_xxxx______x_xx___xxxx += (sender, e) =>
            {
                __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<____xx_x_x_x_____x_xx___>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_));
            };

            button = CreateToolbarButton(Decode("º\u009D\u0099FyspN\tjPO(>>(q/\0\u0015\u001Cçú¾Ã÷ÈÉßÓ¯\u00ADá\u0081¸\u0081\u0080Ü\u0089oo", " V¯ÈüqnCKlX¨Ìe "), Decode("\u0080¥¼µ¾\u0088\u0089Ú¯jgttvHH\u001Al',;\u00017\0\u001B", "8]·v\u009Dí?ëÖ"));
            toolbar.PackStart(button);
            button._x_xxxx______x_xx___xxxx += (sender, e) =>
            {
                __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<_xx_____x_x_xxxxxxx___x>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_));
            };

            button = CreateToolbarButton(Decode("", ""), Decode("àÅÜÕÞ¨©ú\u008F\u008B\u0084\u0095\u009B\u0097hh:VMGD_h,)$", "¤bú¡Æ@Y:"));
            toolbar.PackStart(button);
            button._x_xxxx______x_xx___xxxx += (sender, e) =>
            {
                __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<____x____x_x__xxxx__x_x>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_));
            };

            button = CreateToolbarButton(Decode("ïª¬\u0092¥¿\u008C\u0082Ý¾gz{cqU\u0002zW /*%s0\u0002\u001F\u001Cìîàð²úÏÐÊ\u0091¶£³", "¶Þh½ïP\u0019Y"), Decode("ûÐ«\u00A0µµ\u0086Ç¤\u009E\u0093ca}uG\u0007iR_7\u001A:?\u0016", "J\u000Fþ`|¹"));
            toolbar.PackStart(button);
            button._x_xxxx______x_xx___xxxx += (sender, e) =>
            {
                __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<____xxxxx__x_x______x___>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_));
            };

            // The menu button is added only when exactly one entry matches. SingleOrDefault throws
            // InvalidOperationException if more than one entry matches.
            if (_xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._xx_x_x_x___xx___xx_xx__.SingleOrDefault(entry => entry._x_x_____xx______x_____ == _xxxxx_____x_xxxx___x._x____xx___x______x_____) != null)
            {
                var menuButton = CreateToolbarButton(Decode("ÿÌÙÑïÂÈÈîûÃúÎÝÍ×ÓÝÍcgms', ?62h9+.8:@bv+\u0015\u001C!", "/Èl\ri\u0004~\u0014"), Decode("\u0081¦½º¿\u008B\u0088Ý®kdu{wKI\u001D{\"<&93", "R\u0018\u0099¾äP5¥¸"));
                toolbar.PackStart(menuButton);
                menuButton._x_xxxx______x_xx___xxxx += (sender, e) =>
                {
                    Xwt.Menu menu = __xxx_x__xx_x_x__xx_xx__._x_x___xxx___x_xxx_xx___(menuButton);

                    // On Windows the button's flag is held true while the menu is open, and the
                    // Closed handler clears it.
                    if (WelreLio.Common.ClientInfo.IsWindows)
                    {
                        menuButton._x_xx__xx_____xxxx__ = true;
                        menu.Closed += (closedSender, closedArgs) =>
                        {
                            menuButton._x_xx__xx_____xxxx__ = false;
                            menu = null;
                        };
                    }
                };
            }

            // Queued after every child has been packed, so the toolbar lays out all of them in one
            // pass.
            toolbar.QueueForReallocate();
        }

        /// <summary>
        /// Makes the stage fill the control and pins the toolbar to the bottom-right corner. For
        /// example, bounds of 0,0,800,600 with a width of 192 put the toolbar at X 608, Y 576, 192
        /// wide and 24 high.
        /// </summary>
        void HandleBoundsChanged(object sender, EventArgs e)
        {
            SetChildBounds(stageWidget, Bounds);
            Xwt.Rectangle toolbarBounds = Bounds;
            toolbarBounds.Height = 24d;
            toolbarBounds.Width = toolbarWidth;
            toolbarBounds.Y = Bounds.Height + Bounds.Y - toolbarBounds.Height;
            toolbarBounds.X = Bounds.Width + Bounds.X - toolbarBounds.Width;
            SetChildBounds(toolbar, toolbarBounds);
        }

        /// <summary>
        /// The first stage creates a new item when one is asked for and no id is given. The second
        /// stage, for a new item or a call without an end, either switches to the event's source or
        /// opens a dialog.
        /// </summary>
        void TimelineUiHelper.PokeTimeline(float x, float y, DateTime start, DateTime? end, bool create, Guid? itemId)
        {
            bool created = false;
            if (create)
            {
                if (!itemId.HasValue)
                {
                    // An item counts as all-day when the timeline value equals 1440, or when both
                    // start and end fall exactly at midnight.
                    bool allDay = timeline._x__xx_xx_x_x_x____xx == 1440
                         || (start.Date == start && end.HasValue && end.Value.Date == end.Value);

                    // With no end given, a timed item gets a default length of one hour and an
                    // all-day item gets one day.
                    if (!end.HasValue)
                    {
                        if (!allDay)
                            end = start.AddHours(1);
                        else
                            end = start.AddDays(1);
                    }
                    else if (end.Value < start)
                    {
                        // A reversed range is swapped, so a start of 10:00 and an end of 09:00
                        // becomes 09:00 to 10:00.
                        var previousEnd = end.Value;
                        end = start;
                        start = previousEnd;
                    }

                    itemId = timeline.___xxx_xx__x_xx_x____(_x___xx__x_____x__xxxxxx.GetText(Decode("k/ 17\u000B\u0007\u0015Y0àûÖìÄÆÛ", "͎ŎȎˎ͎\ueccerHx@̈1̀gù٩ȯÿ\u0084ďz"), 0, false), null, start, end.Value, allDay);
            
                    // The new id is stored on the timeline, and created makes the next stage run
                    // even though end now has a value.
                    timeline._xxx_xxx_xx_xx_xx_____x_ = itemId;
                    
                    created = true;
                }
            }

            if (itemId.HasValue)
            {
                if (created || !end.HasValue)
                {
                    bool switched = false;
                    var item = brain.___x___________xxx_x__x(itemId.Value);
                    if(item.CalendarEvent != null)
                    {
                        if (item.CalendarEvent.SourceId.HasValue)
                        {
                            var source = new __x__xx_xx___xxxx_xx____(
                                                                        item.CalendarEvent.SourceId.Value, 
                                                                        item.CalendarEvent.SourceType);
                            // A switch happens only when the shared object accepts the source and
                            // its current id differs from the source's id.
                            if (brain._x_xxxxx__xxxxxxxxx__x__(source) && 
                                brain.__x_x__x_x_xxx_x_x_xx_x_.__x_x______xxx__x__x_xxx.Id != source._______x_xxx_x_x_x_x_xx_)
                            {
                                brain._xx___xx__x_xx__x_x_x(source);
                                switched = true;
                            }
                        }
                    }

                    // The | is evaluated before &&, so the dialog opens when there was no switch
                    // and the item either has a calendar event or was just created.
                    if (!switched && 
                        item.CalendarEvent != null |
                        created) 
                    { 
                        __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<_x____xxx___xx_x___xx__>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(
                                                                    _x_x__xx__x_____x__x____._____x_xxxx__x__x_x_____));

                    }

                }
            }
        }

        /// <summary>
        /// Acts only when an item id is given; only the control and the x and y position are passed
        /// on, and the dates are not used.
        /// </summary>
        public void InspectTimeline(float x, float y, DateTime start, DateTime? end, bool create, Guid? itemId)
        {
            if (itemId.HasValue)
            {
                __xxx_x__xx_x_x__xx_xx__.____x_xxx_xx_x_xx_x__xxx(this, x, y);
            }
        }

        /// <summary>
        /// Items without a calendar event are left alone. Otherwise the new start and end go back
        /// to the shared object, marked as timed.
        /// </summary>
        public void EventMoved(Guid itemId, DateTime start, DateTime end)
        {
            var item = brain.___x___________xxx_x__x(itemId);
            var calendarEvent = item.CalendarEvent;

            if (calendarEvent != null)
            {
                brain._x_xxxxx____xx_xxx_xxxx_(calendarEvent, ___x____xx__xxx__x__x_.___x______x_xx___xx__x_x(start, end), _xx__xx______x_x__xx_x.Timed);
            }
        }

        /// <summary>
        /// Builds a seed from the sum of the key's first four characters, then XORs each character
        /// with (seed + 7 × index) mod 255. The % is evaluated before ^. For a seed of 300, the
        /// character at index 1 is XORed with 307 mod 255, which is 52. Because XOR undoes itself,
        /// running the output through again with the same key gives back the input.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
