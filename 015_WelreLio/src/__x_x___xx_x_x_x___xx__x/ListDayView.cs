/*
 * Draws a vertical list of calendar events on an Xwt canvas: one row per event with a colour box,
 * a bold time range, a summary, optional action buttons and an optional description below.
 * Assigning CalendarEvents sorts the list and creates the buttons, storing them in _buttons under
 * a per-kind prefix plus the event Id. LayoutEvents walks the events in two situations:
 * UpdateHeight calls it with a null context to measure, and OnDraw calls it with a real context to
 * paint. Both passes place the buttons and record each row's rectangle in _eventBounds. The press
 * handler uses those rectangles to map clicks back to events and then acts through the calendar
 * view given to the constructor.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public class ListDayView : Canvas
    {
        /// <summary>
        /// Read by the button and press handlers, and by LayoutEvent when it looks up source names.
        /// </summary>
        private readonly __xx__xxxxx_x__xxx_x_x__ _calendarView;
        /// <summary>
        /// Filled only by the CalendarEvents setter. LayoutEvent indexes it with the same
        /// prefix-plus-Id key to position each button.
        /// </summary>
        private readonly Dictionary<string, ______________xxxx__x_x_> _buttons = new Dictionary<string, ______________xxxx__x_x_>();
        /// <summary>
        /// Rewritten on every layout pass and read by GetEventAt. It stays empty until the first
        /// pass runs.
        /// </summary>
        private readonly Dictionary<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_, Rectangle> _eventBounds = new Dictionary<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_, Rectangle>();
        private readonly bool _showSourceName;
        /// <summary>
        /// When the time column reaches exactly this width, LayoutEvent applies a text replacement
        /// to the time string.
        /// </summary>
        private const int MaxTimeWidth = 180;
        private const int ButtonSize = 24;
        private const int DescriptionIndent = 10;
        private const int RowSpacing = 10;
        private const int ColorBoxSpacing = 10;
        private const int EdgeMargin = 5;
        /// <summary>
        /// Width used by the last measuring pass; UpdateHeight skips re-measuring while
        /// Bounds.Width still equals it.
        /// </summary>
        private double _lastWidth;
        /// <summary>
        /// Height returned by the last measuring pass, copied into HeightRequest and MinHeight.
        /// </summary>
        private double _contentHeight;
        /// <summary>
        /// The Show flags are read when buttons are created and again on every layout. Set them
        /// before assigning CalendarEvents: LayoutEvent indexes _buttons for each enabled kind, and
        /// a missing key throws KeyNotFoundException. The constructor assigns the list while all
        /// flags are false, so no buttons exist until the list is assigned again.
        /// </summary>
        public bool ShowOpenButton { get; set; }
        public bool ShowNavigateButton { get; set; }
        public bool ShowDismissButton { get; set; }
        public bool ShowDeleteButton { get; set; }

        private static readonly WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger Log = WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.GetLogger(DecodeString("", "(\u0081ÓXø"));
        private List<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_> _events;

        public List<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_> CalendarEvents
        {
            get
            {
                return _events;
            }
            set
            {
                _xxxxxxxxxxx_xx_x___xx_x.__xx__xx_x___xxx_xx(this);

                // Old buttons and hit rectangles are dropped so that entries from the previous
                // list cannot be matched.
                _buttons.Clear();
                _eventBounds.Clear();

                int previousCount = (value != null) ? value.Count : 0;

                _events = value;

                // A null list leaves the view empty and returns before re-measuring or queueing a
                // redraw.
                if (_events == null)
                {
                    return;
                }

                // List.Sort reorders the caller's list in place. Comparing second to first puts
                // the latest start first, so a 14:00 event comes before a 09:00 event.
                _events.Sort(delegate (WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_ first, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_ second)
                {
                    return second.StartDateTime.CompareTo(first.StartDateTime);
                });

                // Each enabled button kind gets one button per event, and each click handler
                // captures that loop's calEvent.
                foreach (WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_ calEvent in _events)
                {
                    if (ShowOpenButton)
                    {
                        ______________xxxx__x_x_ openButton = new ______________xxxx__x_x_(
                            DecodeString("", "¬>¤\u009FWkî\u0080c"),
                            DecodeString("\u00A0\u0092no}qqC\u0003q_+=", "é,±-)NP¿2þ"));
                        openButton.________xxx_______xx += delegate (object sender, EventArgs e)
                        {
                            // Resolves a command by its generic type and runs it with the event
                            // Id, the calendar view and a new argument object. A double press in
                            // the constructor's handler makes the same call.
                            _xx_xxxx_xxxxx_xx__xxx_
                                ._x__x__xxxxx__x_x_x___x<WelreLio.__x_x___xx_x_x_x___xx__x._xxxx__x__xxx_x_x__x_x_x._xx___xxxxx_xx_xxxxxx__>()
                                ._x__xxx__x__xxx__x_x__(
                                    ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)calEvent).Id,
                                    _calendarView,
                                    new _x_x_x_xxx____xx_xxxxx_(_xxx_x_xx_xxx_xx____xx__.___xx_x_x_x__x___xxx_x));
                        };
                        AddChild(openButton);
                        // Dictionary.Add throws ArgumentException on a duplicate key, so event Ids
                        // must be unique within the list.
                        _buttons.Add(DecodeString("ÿ¥¡»", "u¿-Xñ\u000C") + ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)calEvent).Id, openButton);
                    }

                    if (ShowNavigateButton)
                    {
                        ______________xxxx__x_x_ navigateButton = new ______________xxxx__x_x_(
                            DecodeString("", ""),
                            DecodeString("þØÕÚª¤º¾Ì\u00AD\u0095\u009B\u009Brh", "ÝHò\u0091õÓÛY?\u0003ûù"));
                        navigateButton.________xxx_______xx += delegate (object sender, EventArgs e)
                        {
                            _xx_xxxx_xxxxx_xx__xxx_
                                ._x__x__xxxxx__x_x_x___x<WelreLio.__x_x___xx_x_x_x___xx__x._xxxx__x__xxx_x_x__x_x_x._x____xxxxxxxxx_x____x_x>()
                                ._x__xxx__x__xxx__x_x__(
                                    ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)calEvent).Id,
                                    _calendarView._xx_xxxxx___xxxx____
                                    );
                        };
                        AddChild(navigateButton);
                        _buttons.Add(DecodeString("ý¥««¡¹", "gøhð%\u000C\u0092ûÝ,{à@±C") + ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)calEvent).Id, navigateButton);
                    }

                    if (ShowDismissButton)
                    {
                        ______________xxxx__x_x_ dismissButton = new ______________xxxx__x_x_(
                            DecodeString("ÓæðÞÑËØÖ\u0091\u0082¨§°\u0096\u0086\u0080Ù·kls~Q\u0007sXS(-=>#\u001D\u001B\u0002\u0012ê¥á÷ÏÈÔÐ\u0092³¤¶", "ÜÃÊ\u001CÝ"),
                            DecodeString("", "ë\"\u0098®.f\\=\u0091ÎSD"));
                        dismissButton.________xxx_______xx += delegate (object sender, EventArgs e)
                        {
                            _xx_xxxx_xxxxx_xx__xxx_
                                ._x__x__xxxxx__x_x_x___x<WelreLio.__x_x___xx_x_x_x___xx__x._xxxx__x__xxx_x_x__x_x_x._x___xx__x__x___xxx_x_x>()
                                ._x__xxx__x__xxx__x_x__(
                                    ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)calEvent).Id,
                                    _calendarView);
                        };
                        AddChild(dismissButton);
                        _buttons.Add(DecodeString("Qg\u007Fxd@", ".A©è\u0092\u0014Ü") + ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)calEvent).Id, dismissButton);
                    }

                    if (ShowDeleteButton)
                    {
                        ______________xxxx__x_x_ deleteButton = new ______________xxxx__x_x_(
                            DecodeString("FqEe\\TU-d\u0015=,\r\u0019\u001B\u000B¬ÀýöùÀß\u009Dù®¥¢·³\u0080©\u0087\u008Duga8yMX_P34`%2\u0004", "(\u0016_tSý\\¹K]Ê"),
                            DecodeString("ï«¤µ»·\u008B\u0089Ý¾kz}~mV", ""));
                        deleteButton.________xxx_______xx += delegate (object sender, EventArgs e)
                        {
                            _xx_xxxx_xxxxx_xx__xxx_
                                ._x__x__xxxxx__x_x_x___x<WelreLio.__x_x___xx_x_x_x___xx__x._xxxx__x__xxx_x_x__x_x_x._xx_x__x___x___xx_x_>()
                                ._x__xxx__x__xxx__x_x__(
                                    ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)calEvent).Id,
                                    _calendarView);
                        };
                        AddChild(deleteButton);
                        _buttons.Add(DecodeString("", "\u0091ÛQ\u0094Ö×,") + ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)calEvent).Id, deleteButton);
                    }
                }

                // UpdateHeight re-measures only when the width changed since the last pass or the
                // flag is true.
                UpdateHeight(previousCount != _events.Count);

                QueueDraw();
            }
        }

        /// <summary>
        /// The fields are assigned before CalendarEvents because the setter's handlers and the
        /// layout code read them.
        /// </summary>
        public ListDayView(
            List<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_> calendarEvents,
            __xx__xxxxx_x__xxx_x_x__ calendarView,
            bool showSourceName)
        {
            _calendarView = calendarView;
            _showSourceName = showSourceName;
            CalendarEvents = calendarEvents;

            ButtonPressed += delegate (object sender, ButtonEventArgs e)
            {
                // The press is marked handled even when it hits no row.
                e.Handled = true;

                // Hit-testing uses the rectangles from the most recent layout pass, so the result
                // is null until a pass has run.
                WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_ calendarEvent = GetEventAt(e.Position);

                if (calendarEvent == null)
                {
                    return;
                }

                if (e.Button == PointerButton.Right)
                {
                    // A right press goes further only when this static member refers to the same
                    // calendar view. Otherwise it logs and ignores the press.
                    if (__xx__x_xx_x_xx_xx_x__x_.____xxx_xx___xx_x_x_x_x_ != calendarView)
                    {
                        Log
                            .___x__xx___xxxxxxx_x____(
                                WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("", "¥þ\u0017h\u0081")),
                                119);

                        return;
                    }

                    // The event Id is stored in a nullable Guid on the view's member while the
                    // menu is built, and set back to null afterwards.
                    calendarView._xx_xxxxx___xxxx____._xxx__xx__xx_xxxxx_x___x._x____x_xxx__x_xx__xx_x_ =
                        new Guid?(((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)calendarEvent).Id);

                    Menu menu = _xx_xxxx_xxxxx_xx__xxx_._xx_____x_xx_x_xxxxxxx__((Widget)sender, e.X, e.Y);

                    // On Windows the Id stays set until the menu's Closed event fires; on other
                    // platforms it is cleared as soon as the menu call returns.
                    if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsWindows)
                    {
                        menu.Closed += delegate (object menuSender, EventArgs menuArgs)
                        {
                            calendarView._xx_xxxxx___xxxx____._xxx__xx__xx_xxxxx_x___x._x____x_xxx__x_xx__xx_x_ = null;
                        };
                    }
                    else
                    {
                        calendarView._xx_xxxxx___xxxx____._xxx__xx__xx_xxxxx_x___x._x____x_xxx__x_xx__xx_x_ = null;
                    }

                    return;
                }

                // A double press sets the same Id, runs the command the open button runs with the
                // same arguments, and then clears the Id.
                if (e.MultiplePress == 2)
                {
                    calendarView._xx_xxxxx___xxxx____._xxx__xx__xx_xxxxx_x___x._x____x_xxx__x_xx__xx_x_ =
                        new Guid?(((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)calendarEvent).Id);

                    _xx_xxxx_xxxxx_xx__xxx_
                        ._x__x__xxxxx__x_x_x___x<WelreLio.__x_x___xx_x_x_x___xx__x._xxxx__x__xxx_x_x__x_x_x._xx___xxxxx_xx_xxxxxx__>()
                        ._x__xxx__x__xxx__x_x__(
                            ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)calendarEvent).Id,
                            calendarView,
                            new _x_x_x_xxx____xx_xxxxx_(_xxx_x_xx_xxx_xx____xx__.___xx_x_x_x__x___xxx_x));

                    calendarView._xx_xxxxx___xxxx____._xxx__xx__xx_xxxxx_x___x._x____x_xxx__x_xx__xx_x_ = null;

                    return;
                }

                // Any other press that hits a row, such as a single left click, passes the event
                // object to the calendar view.
                calendarView._xxx_x_x_xxx_x___x__x___(calendarEvent);
            };
        }

        /// <summary>
        /// Scans the recorded rectangles in dictionary order and returns the first event whose row
        /// contains the point, or null when none does.
        /// </summary>
        private WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_ GetEventAt(Point position)
        {
            foreach (KeyValuePair<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_, Rectangle> entry in _eventBounds)
            {
                if (entry.Value.Contains(position))
                {
                    return entry.Key;
                }
            }

            return null;
        }

        protected override void OnBoundsChanged()
        {
            // Only a width change causes re-measuring, because UpdateHeight compares width alone.
            // A height change returns early.
            UpdateHeight(false);
        }

        /// <summary>
        /// The measuring pass uses a null context, so nothing is painted, but it still fills
        /// _eventBounds and positions every button.
        /// </summary>
        private void UpdateHeight(bool force)
        {
            if (_lastWidth == Bounds.Width && !force)
            {
                return;
            }

            _lastWidth = Bounds.Width;
            _contentHeight = LayoutEvents(null);

            // Setting both HeightRequest and MinHeight makes the canvas ask for exactly the
            // measured content height.
            HeightRequest = _contentHeight;
            MinHeight = _contentHeight;

            QueueDraw();
        }

        protected override void OnDraw(Context context, Rectangle dirtyRect)
        {
            // The dirty rectangle is ignored: the whole list is redrawn, and the hit rectangles
            // and button positions are refreshed with it.
            LayoutEvents(context);
        }

        /// <summary>
        /// Returns the total content height. For example, with rows of height 20 and 20, top goes
        /// 5, 35, 65, and the result is 65 + 5 − 10 = 60.
        /// </summary>
        private double LayoutEvents(Context context)
        {
            double left = 5;
            double top = 5;

            // The literal 5s act as left and right margins, so a width of 400 gives a row width of
            // 390.
            double width = _lastWidth - 5 - 5;

            if (_events != null)
            {
                foreach (WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_ calendarEvent in _events)
                {
                    double rowHeight = LayoutEvent(context, calendarEvent, left, top, width);

                    top += rowHeight + RowSpacing;
                }
            }

            // Subtracting RowSpacing removes the gap after the last row. An empty or null list
            // gives 5 + 5 − 10 = 0.
            return top + EdgeMargin - RowSpacing;
        }

        /// <summary>
        /// Returns the height of one event row, description included. With a null context it only
        /// measures, but it always records the row bounds and places the buttons.
        /// </summary>
        private double LayoutEvent(
            Context context,
            WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_ calendarEvent,
            double left,
            double top,
            double width)
        {
            double availableWidth = width;

            availableWidth -= DescriptionIndent;
            // Reserves the indent, a fixed 30 and 24 for each enabled button. For example, 390
            // with two buttons gives 390 − 10 − 30 − 48 = 302.
            availableWidth -= 30;

            if (ShowOpenButton)
            {
                availableWidth -= ButtonSize;
            }

            if (ShowNavigateButton)
            {
                availableWidth -= ButtonSize;
            }

            if (ShowDismissButton)
            {
                availableWidth -= ButtonSize;
            }

            if (ShowDeleteButton)
            {
                availableWidth -= ButtonSize;
            }

            TextLayout layout;

            double rowHeight = 0;

            double x = left;
            double y = top;

            if (context != null)
            {
                // The 10×10 box is offset 3 down from the row top and outlined in a colour derived
                // from its fill.
                Rectangle colorBox = new Rectangle(x, y + 3, 10, 10);

                context.RoundRectangle(colorBox, 2);

                Xwt.Drawing.Color color = ___xxxxxxxxxxxx____x____._xx__xxxx__xx_x__xx__xx;

                // The event's own colour, when present, replaces the default fill.
                if (calendarEvent.Color.HasValue)
                {
                    color = ______xxx_x__xxxxxxx_x_x.____xxx_xxxx_xx____x__(calendarEvent.Color.Value);
                }

                context.SetColor(color);
                context.FillPreserve();

                context.SetColor(______xxx_x__xxxxxxx_x_x._x_xxxxx_xx_x___xxx_x___(color));
                context.Stroke();

                // Dismissed events get an X drawn across the box, inset by one pixel, in a further
                // derived colour.
                if (calendarEvent.IsDismissed)
                {
                    color = ______xxx_x__xxxxxxx_x_x._x_xx__x___xx__x__xx__x_(color);

                    colorBox = colorBox.Inflate(-1, -1);

                    context.MoveTo(colorBox.Left, colorBox.Top);
                    context.LineTo(colorBox.Right, colorBox.Bottom);

                    context.MoveTo(colorBox.Right, colorBox.Top);
                    context.LineTo(colorBox.Left, colorBox.Bottom);

                    context.SetColor(color);
                    context.Stroke();
                }
            }

            // Moves past the 10-wide box and its 10 spacing, so the text starts 20 to the right of
            // the row's left edge.
            x += 10 + ColorBoxSpacing;

            layout = new TextLayout();

            layout.Font = Font.WithWeight(FontWeight.Bold);

            // The time column is half the available width, capped at 180: 302 gives 151, and
            // anything from 360 upward gives 180.
            layout.Width = Math.Min(availableWidth * 0.5, MaxTimeWidth);

            string timeText = WelreLio._x__xx_____x____xx_xx_x_._x___x__x__xxxxx__x_xx_.__xxx_x____x__xx___x_xx._xxxx__x_x_xxx_x_x_____(
                calendarEvent.LocalStartDateTime,
                calendarEvent.LocalEndDateTime,
                calendarEvent.IsAllDay,
                false,
                true,
                true);

            // Math.Min returns the constant itself at the cap, so this exact double comparison
            // holds exactly when availableWidth ≥ 360.
            if (layout.Width == MaxTimeWidth)
            {
                timeText = timeText.Replace(DecodeString("\u0018\u202Cf", "WBµè"), DecodeString("\u0084₸¸", "f<Z§]©ãbõÊ´"));
            }

            layout.Text = timeText;

            // rowHeight becomes the taller of the time text and, below, the summary text.
            rowHeight = Math.Max(layout.GetSize().Height, rowHeight);

            if (context != null)
            {
                context.SetColor(___xxxxxxxxxxxx____x____._x_x_xxxxxx____x___x___x);
                context.DrawTextLayout(layout, x, y);
            }

            x += layout.Width + 10;

            // The summary gets the remaining width after the time column and its 10 gap: 302 −
            // (151 + 10) = 141.
            double summaryWidth = availableWidth - (layout.Width + 10);

            layout.Dispose();
            layout = new TextLayout();

            string summary = calendarEvent.Summary;

            if (_showSourceName)
            {
                if (calendarEvent.SourceId.HasValue)
                {
                    // Looks up the source's display name through the calendar view's member, using
                    // the event's SourceId and SourceType.
                    string sourceName = ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_calendarView.__x__x_xx_xxx__xxxxx__)._xx_______x__x_____xx__x(new WelreLio._x__xx_____x____xx_xx_x_._x_______xx_xx__x___xxxx.__x_xxxx_xxxxx_xx_x_xxx_(calendarEvent.SourceId.Value, calendarEvent.SourceType, WelreLio._x__xx_____x____xx_xx_x_._x_______xx_xx__x___xxxx._x_xxx__xx_______xx_x_xx.None)).Item;

                    // A source name that differs from the summary is prefixed to it, with a
                    // separator only when the summary is non-empty. A matching name leaves the
                    // summary as it is.
                    if (sourceName != summary)
                    {
                        summary = sourceName + (summary.Length > 0 ? DecodeString("60\u0004", "") + summary : "");
                    }
                }
            }

            layout.Text = summary;
            layout.Font = Font;
            layout.Width = summaryWidth;

            rowHeight = Math.Max(layout.GetSize().Height, rowHeight);

            if (context != null)
            {
                context.SetColor(___xxxxxxxxxxxx____x____._x_x_xxxxxx____x___x___x);
                context.DrawTextLayout(layout, x, y);
            }

            x += layout.Width + 10;

            layout.Dispose();

            // The rectangle ends after the summary column and excludes the description height, so
            // presses on the buttons or the description hit no row.
            Rectangle rowBounds = new Rectangle(
                left,
                top,
                x - left,
                rowHeight);

            // The indexer overwrites the entry, so repeated layout passes keep one rectangle per
            // event.
            _eventBounds[calendarEvent] = rowBounds;

            if (ShowOpenButton)
            {
                // Buttons sit right after the summary column at the row's top, and each one
                // advances x by ButtonSize.
                ______________xxxx__x_x_ openButton = _buttons[DecodeString("òÚ¬¸", "") + ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)calendarEvent).Id.ToString()];

                _xxxxxxxxxxx_xx_x___xx_x._x_x_x_x__xxxxx_xxxx__x(
                    this,
                    openButton,
                    new Rectangle(
                        x,
                        y,
                        ButtonSize,
                        ButtonSize));

                x += ButtonSize;
            }

            if (ShowNavigateButton)
            {
                ______________xxxx__x_x_ navigateButton = _buttons[DecodeString("\0.><\u0014\u0002", "Ä&@\u0019l²,v}o") + ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)calendarEvent).Id.ToString()];

                _xxxxxxxxxxx_xx_x___xx_x._x_x_x_x__xxxxx_xxxx__x(
                    this,
                    navigateButton,
                    new Rectangle(
                        x,
                        y,
                        ButtonSize,
                        ButtonSize));

                x += ButtonSize;
            }

            if (ShowDismissButton)
            {
                ______________xxxx__x_x_ dismissButton = _buttons[DecodeString("", "1@Ï!") + ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)calendarEvent).Id.ToString()];

                _xxxxxxxxxxx_xx_x___xx_x._x_x_x_x__xxxxx_xxxx__x(
                    this,
                    dismissButton,
                    new Rectangle(
                        x,
                        y,
                        ButtonSize,
                        ButtonSize));

                x += ButtonSize;
            }

            if (ShowDeleteButton)
            {
                ______________xxxx__x_x_ deleteButton = _buttons[DecodeString("uQL+$'(", "ì\u0090÷»Ï\u008AÐ") + ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)calendarEvent).Id.ToString()];

                _xxxxxxxxxxx_xx_x___xx_x._x_x_x_x__xxxxx_xxxx__x(
                    this,
                    deleteButton,
                    new Rectangle(
                        x,
                        y,
                        ButtonSize,
                        ButtonSize));

                x += ButtonSize;
            }

            // The description starts below the time and summary row and is indented by
            // DescriptionIndent + RowSpacing = 20. Its width shrinks by the same 20 (302 gives
            // 282), and its height is added to the row height.
            if (!string.IsNullOrEmpty(calendarEvent.Description))
            {
                layout = new TextLayout();
                layout.Text = calendarEvent.Description;
                layout.Font = Font;
                layout.Width = availableWidth - (DescriptionIndent + RowSpacing);

                if (context != null)
                {
                    context.SetColor(___xxxxxxxxxxxx____x____._x_x____xx_xxx___xxx_x_x);
                    context.DrawTextLayout(
                        layout,
                        left + DescriptionIndent + RowSpacing,
                        top + rowHeight);
                }

                rowHeight += layout.GetSize().Height;

                layout.Dispose();
            }

            return rowHeight;
        }

        /// <summary>
        /// Each character is XORed with (seed + 7i) % 255. The seed is the sum of the key's first
        /// four characters, cast to char, which wraps modulo 65536. Only text's length drives the
        /// loop, and applying the function twice with the same key gives back the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
