/*
 * Draws a list of calendar events with one row per event: a colour box, a date column, a summary,
 * optional per-event action buttons and an optional description below the row. Clicks on a row are
 * turned into actions on the owner. Assigning Events sorts the list, creates the enabled buttons
 * and keys them by a prefix plus the event Id. LayoutEvents runs the same code twice: from
 * UpdateLayout without a context, to measure height, and from OnDraw with a context, to paint.
 * Both passes rewrite the hit rectangles that the ButtonPressed handler reads through FindEventAt.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using CalendarEvent = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xx_x__x___xx____x_;
using CalendarEntity = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_;
using Logging = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using Commands = WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__;

public class AgendaView : Canvas
{
    /// <summary>
    /// Passed to the open, edit and remove commands, and receives single clicks. Its selection
    /// value is set around right-click and double-click handling.
    /// </summary>
    private _xx__xxxx__x_x____xxxxx _owner;

    private List<CalendarEvent>? _events;

    /// <summary>
    /// When true, LayoutEvent puts the name found for the event's source in front of each summary.
    /// </summary>
    private bool _showSourceName;

    /// <summary>
    /// The four Show*Button flags are read by the Events setter to create buttons and by
    /// LayoutEvent to reserve width and place them. They must not change between assigning Events
    /// and the next layout pass.
    /// </summary>
    public bool ShowOpenButton
    {
        get;
        set;
    }

    public bool ShowLinkButton
    {
        get;
        set;
    }

    public bool ShowEditButton
    {
        get;
        set;
    }

    public bool ShowRemoveButton
    {
        get;
        set;
    }

    public List<CalendarEvent>? Events
    {
        get
        {
            return _events;
        }
        set
        {
            ________xxxxx_x__xx__xx._x_x_x___xx_x__x__xxxxxx(this);
            // Old buttons and hit rectangles are discarded so the new list starts with no stale
            // entries.
            _buttons.Clear();
            _eventBounds.Clear();
            var count = ((value != null) ? value.Count : 0);
            _events = value;
            if (_events == null)
            {
                return;
            }
            // Sorts the caller's own list in place, in descending order of StartDateTime, so the
            // latest start is drawn first.
            _events.Sort((CalendarEvent first, CalendarEvent second) => second.StartDateTime.CompareTo(first.StartDateTime));
            List<CalendarEvent>.Enumerator enumerator = _events.GetEnumerator();
            try
            {
                // Each iteration declares its own calEvent, so every button's handler captures the
                // event of its own row rather than the last one.
                while (enumerator.MoveNext())
                {
                    var calEvent = enumerator.Current;
                    if (ShowOpenButton)
                    {
                        var openButton = new _x__xxxx_x____xx_____x(Decode(",n,A]lvtU@*?",
                            "Ì\u0007*G\u0004N¸¯"), Decode(
                            "ÔîãððÊÄÔ\u0096ú¢¤\u00A0",
                            "Dñ\u0001I\täW"));
                        openButton._xx__xxxxxxxx_xx_x_xxx__ += delegate
                        {
                            __x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<Commands.__xx____xxx_____x_xx>()
                                .___x_xx___x__xx_x__x_xx_(((CalendarEntity)calEvent).Id, _owner,
                                new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x._x_x__x___x_x_____xx__x));
                        };
                        AddChild(openButton);
                        // Keys are a fixed prefix per button kind plus the event Id. A duplicate
                        // Id in the list makes Dictionary.Add throw ArgumentException, and
                        // LayoutEvent must rebuild the same key to find the button.
                        _buttons.Add(Decode("ôÜÖ²",
                            "\u0090Æ«É¹¾ûÇ¹Ö¡¾¥Ñ£̺") + ((CalendarEntity)calEvent).Id, openButton);
                    }

                    if (ShowLinkButton)
                    {
                        var linkButton = new _x__xxxx_x____xx_____x(Decode("¨lnPkAN@\u001Bx&9:,0\u0016C=\u0016ãîõä°æÃÞ×\u00A0¦«\u0094¨\u0090\u009F\u009D\u0097/|}wnL\u0005BW'",
                            "\u0093¼ñº¹"), Decode("TncppJDT\u0016{#!1/\u0007",
                            "§0-ú\u009C>\u0011M\u0099\u008BPÚ¤}ÂyÑ"));
                        linkButton._xx__xxxxxxxx_xx_x_xxx__ += delegate
                        {
                            __x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<Commands._x_x__xxxx_xxx__xxx__xxx>()
                                .___x_xx___x__xx_x__x_xx_(((CalendarEntity)calEvent).Id, _owner._x_x__xxxx_xxx_x___xxxx_);
                        };
                        AddChild(linkButton);
                        _buttons.Add(Decode("\u007F'%5#;",
                            "\u00AF°ÐÏÑæù¯µ\u008Cª") + ((CalendarEntity)calEvent).Id, linkButton);
                    }

                    if (ShowEditButton)
                    {
                        var editButton = new _x__xxxx_x____xx_____x(Decode("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\tgX]$/\"v\u001C\t\0\u0019\u001AìíÒâêÑÃÝ\u0094²¦\u00A0¹§\u0081Å\u0082\u0097f",
                            "&P×hÂÚ:Ñú=A~\u0007t"), Decode(
                            "xZW$$&88J8\u001C\u0016ïýë",
                            "\u008FÁÅ»ÉÈËö¯°»⃶"));
                        editButton._xx__xxxxxxxx_xx_x_xxx__ += delegate
                        {
                            __x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<Commands._xxxx_xxxxx_x___xxxx___>()
                                .___x_xx___x__xx_x__x_xx_(((CalendarEntity)calEvent).Id, _owner);
                        };
                        AddChild(editButton);
                        _buttons.Add(Decode("ÌÈÂÛÁ§", "_A¤¶Æ>À¾ÅÔÂ£") + ((CalendarEntity)calEvent).Id, editButton);
                    }

                    if (ShowRemoveButton)
                    {
                        var removeButton = new _x__xxxx_x____xx_____x(Decode(
                            "ûúµ¯¨£¤¥ÕÐÖto~¬ãÝ\u0095ê¬§­÷àã¤æÎÒÌ\u0097°×£¼Õ°ÊÞºîüØôøÇÙøÆÊ¾øÝäÑ½²ßôÔíØ×õÙàò",
                            "òï¶®©0Å"), Decode(
                            "Sú\u00ADòüíéû\u00AD²÷ô¼å÷÷³½þÜÇ¿¸³·Àí¿\u0099¤Ò¦¹ÃËÐÜ°¹¿ä½õåï¿½¨Õü·¼Ê\u00922Ï©áÓÏÜâ",
                            "m X£\u0010Y3kR#g£"));
                        removeButton._xx__xxxxxxxx_xx_x_xxx__ += delegate
                        {
                            __x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<Commands._x______xx____x_xxx__x__>()
                                .___x_xx___x__xx_x__x_xx_(((CalendarEntity)calEvent).Id, _owner);
                        };
                        AddChild(removeButton);
                        _buttons.Add(Decode("T~mHE@I",
                            "\u00A8ĉ§\u00AFÇ^") + ((CalendarEntity)calEvent).Id, removeButton);
                    }
                }
            }
            finally
            {
                enumerator.Dispose();
            }

            // Layout is redone here only if the width changed or the forced flag is set; QueueDraw
            // still repaints with the new list either way.
            UpdateLayout(count != _events.Count);
            QueueDraw();
        }
    }

    /// <summary>
    /// Buttons stored by kind prefix plus event Id, filled by the Events setter and positioned
    /// again on every layout pass.
    /// </summary>
    private Dictionary<string, _x__xxxx_x____xx_____x> _buttons =
        new Dictionary<string, _x__xxxx_x____xx_____x>();

    /// <summary>
    /// Hit rectangle per event, rewritten on each layout pass and empty until the first pass after
    /// Events is set.
    /// </summary>
    private Dictionary<CalendarEvent, Rectangle> _eventBounds =
        new Dictionary<CalendarEvent, Rectangle>();

    /// <summary>
    /// Width used by the last layout. Because it starts at 0, the first UpdateLayout at a non-zero
    /// width runs even when not forced.
    /// </summary>
    private double _lastWidth;

    /// <summary>
    /// These constants have the same values as the literals that LayoutEvents and LayoutEvent use
    /// directly, so editing a constant alone does not change the layout.
    /// </summary>
    private const int MaxDateWidth = 180;

    private const int ButtonSize = 24;

    private const int ColorBoxSize = 10;

    private const int ColumnSpacing = 10;

    private const int RowSpacing = 10;

    private const int OuterMargin = 5;

    private double _contentHeight;

    private static readonly Logging.ILogger
        Log =
            Logging.____x_xxx__xx_x___xxx_x.GetLogger(
                Decode("ò²¥î¼º9¿Ò", "EIïð("));

    public AgendaView(List<CalendarEvent>? events,
        _xx__xxxx__x_x____xxxxx owner, bool showSourceName)
    {
        _owner = owner;
        _showSourceName = showSourceName;
        // Assigned while all Show*Button flags are still false, so this call creates no buttons.
        // Flags set afterwards take effect only once Events is assigned again.
        Events = events;
        ButtonPressed += delegate(object sender, ButtonEventArgs args)
        {
            // The press is marked handled even when it misses every row.
            args.Handled = true;
            var clickedEvent = FindEventAt(args.Position);
            if (clickedEvent == null)
            {
                return;
            }

            if (args.Button == PointerButton.Right)
            {
                // The right-click menu is shown only when the shared static value refers to this
                // owner. Otherwise a message is logged and the press is ignored.
                if (!ReferenceEquals(_xxxx__x__x___xx_xxx____.___x________x____xxx__x_, owner))
                {
                    Log._xxxx_xx_x_x__x_x(Logging._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode(
                            "âÜÎá¬¦¥\u00AD\u0088\u008A\u008B\u0090oo/urJ_WA4g#02\u0016J\u0013\u001D\u001Cçøçþ\u0082ÝØÒ\u009E¤¯§³\u0097\u008DÏ\u0082\u009Cg,wuD[\u000FXR0k16\u0012\u0015\u000B\u0006\u000Cìäõ¸ëÉ\u008DÀÓ§é¿µ´\u0080\u008F\u0087Ú`lyyy\u0005O_S\"#*2}\u000B\u0005\\",
                            "Ïýýq¯®'"), Array.Empty<object>()), 119);
                    return;
                }

                // The clicked event's Id is stored on the owner before the menu is created and is
                // cleared again afterwards.
                owner._x_x__xxxx_xxx_x___xxxx_.____xx__x__xxx_x_x_xxxx.__x__xx__xx___xxx_ =
                    new Guid?(((CalendarEntity)clickedEvent).Id);
                var menu = __x___xxxxxxxxx___xxx_xx._x___xxxx_x_x___x_xxx___((Widget)sender, args.X, args.Y);
                // Where accessible text is supported, the Id is cleared only when the menu closes.
                // Otherwise it is cleared as soon as the menu call returns.
                if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
                {
                    menu.Closed += delegate
                    {
                        owner._x_x__xxxx_xxx_x___xxxx_.____xx__x__xxx_x_x_xxxx.__x__xx__xx___xxx_ =
                            null;
                    };
                }
                else
                {
                    owner._x_x__xxxx_xxx_x___xxxx_.____xx__x__xxx_x_x_xxxx.__x__xx__xx___xxx_ =
                        null;
                }

                return;
            }

            // A double press sets the same owner value around the open command, which receives the
            // same arguments as the open button, and then clears it. Any other non-right press
            // passes the event to the owner method.
            if (args.MultiplePress == 2)
            {
                owner._x_x__xxxx_xxx_x___xxxx_.____xx__x__xxx_x_x_xxxx.__x__xx__xx___xxx_ =
                    new Guid?(((CalendarEntity)clickedEvent).Id);
                __x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<Commands.__xx____xxx_____x_xx>()
                    .___x_xx___x__xx_x__x_xx_(((CalendarEntity)clickedEvent).Id, owner,
                        new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x._x_x__x___x_x_____xx__x));
                owner._x_x__xxxx_xxx_x___xxxx_.____xx__x__xxx_x_x_xxxx.__x__xx__xx___xxx_ =
                    null;
            }
            else
            {
                owner.____xx_xxxxxxxxx_x_xx_(clickedEvent);
            }
        };
    }

    /// <summary>
    /// Character i is XORed with (seed + 7i) % 255, since % binds tighter than ^. The seed is the
    /// sum of the first four key characters, truncated to a char. With seed 100, index 2 uses (100
    /// + 14) % 255 = 114. Running it twice with the same key gives back the input. A key shorter
    /// than four characters throws IndexOutOfRangeException, and characters after the fourth are
    /// ignored.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] +
                       key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    /// <summary>
    /// Linear scan of the rectangles from the last layout pass. Returns the first row that contains
    /// the point, or null when none does, which includes any time before the first layout. Clicks
    /// on a description below a row also return null.
    /// </summary>
    private CalendarEvent? FindEventAt(Point position)
    {
        foreach (var item in _eventBounds)
        {
            if (item.Value.Contains(position))
            {
                return item.Key;
            }
        }

        return null;
    }

    /// <summary>
    /// Called on resize; the layout is redone only when the width actually changed.
    /// </summary>
    protected override void OnBoundsChanged()
    {
        UpdateLayout(false);
    }

    /// <summary>
    /// Measuring pass: LayoutEvents with a null context positions buttons and records hit
    /// rectangles without painting. The total height becomes both HeightRequest and MinHeight, so
    /// the view asks for exactly its content height.
    /// </summary>
    private void UpdateLayout(bool force)
    {
        if (_lastWidth == base.Bounds.Width && !force)
        {
            return;
        }

        _lastWidth = base.Bounds.Width;
        _contentHeight = LayoutEvents(null);
        base.HeightRequest = _contentHeight;
        base.MinHeight = _contentHeight;
        QueueDraw();
    }

    /// <summary>
    /// The painting pass repeats the same layout with a context. The dirty rectangle is ignored and
    /// every row is redrawn.
    /// </summary>
    protected override void OnDraw(Context ctx, Rectangle dirtyRect)
    {
        LayoutEvents(ctx);
    }

    /// <summary>
    /// Starts at the 5-pixel outer margin and stacks rows with 10 pixels between them. The return
    /// drops the spacing after the last row and adds the bottom margin: rows of 20 and 30 give top
    /// values 5, 35 and 75, and 75 + 5 - 10 = 70. With no events it returns 0.
    /// </summary>
    private double LayoutEvents(Context? ctx)
    {
        double left = 5.0;
        var top = 5.0;
        // Inner width is the last layout width minus both margins; before the first resize this is
        // -10.
        double width = (_lastWidth - 5.0)- 5.0;
        if (_events != null)
        {
            foreach (var item in _events)
            {
                double rowHeight = LayoutEvent(ctx, item, left, top, width);
                top += (rowHeight + 10.0);
            }
        }

        return top + 5.0 - 10.0;
    }

    private double LayoutEvent(Context? ctx,
        CalendarEvent calendarEvent, double left, double top,
        double width)
    {
        // Space for date and summary text is the width minus 10 and 30, minus 24 per enabled
        // button. For width 400 with two buttons this leaves 400 - 40 - 48 = 312.
        var availableWidth = width;
        availableWidth -= 10.0;
        availableWidth -= 30.0;
        if (ShowOpenButton)
        {
            availableWidth -= 24.0;
        }

        if (ShowLinkButton)
        {
            availableWidth -= 24.0;
        }

        if (ShowEditButton)
        {
            availableWidth -= 24.0;
        }

        if (ShowRemoveButton)
        {
            availableWidth -= 24.0;
        }

        TextLayout layout;
        double rowHeight = 0.0;
        double x = left;
        double y = top;
        // Only the painting pass draws the box; the measuring pass goes straight to sizing the
        // text.
        if (ctx != null)
        {
            // 10x10 box offset 3 pixels down, filled with the event colour or a default, then
            // outlined in a colour derived from the fill.
            var box = new Rectangle(x, y + 3.0, 10.0, 10.0);
            ctx.RoundRectangle(box, 2.0);
            Color color = _xxxxx_x_x_xx___xxxx._xx_xxx____x_x__xx___xx;
            if (calendarEvent.Color.HasValue)
            {
                color = _x_xx_xxx_xxx_____x__xxx._x__xxx___xxx_____xx_xx_(calendarEvent.Color.Value);
            }

            ctx.SetColor(color);
            ctx.FillPreserve();
            ctx.SetColor(_x_xx_xxx_xxx_____x__xxx.__x_x___xxx_xxxxxxx_xxx_(color));
            ctx.Stroke();
            // Dismissed events get an X across the box, inset by one pixel and drawn in another
            // colour derived from the fill.
            if (calendarEvent.IsDismissed)
            {
                color = _x_xx_xxx_xxx_____x__xxx._x___x___x_xxxx____x_xx_(color);
                box = box.Inflate(-1.0, -1.0);
                ctx.MoveTo(box.Left, box.Top);
                ctx.LineTo(box.Right, box.Bottom);
                ctx.MoveTo(box.Right, box.Top);
                ctx.LineTo(box.Left, box.Bottom);
                ctx.SetColor(color);
                ctx.Stroke();
            }
        }

        // Skips the box and its spacing before the date column.
        x += 20.0;
        layout = new TextLayout();
        layout.Font = Font.WithWeight(FontWeight.Bold);
        // The date column takes half of the text space, capped at 180. With 312 available it is
        // 156, which leaves 312 - 166 = 146 for the summary.
        layout.Width = Math.Min(availableWidth * 0.5, 180.0);
        string dateText =
            WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx__x__xxxx_x__xxxxxx.____x________xxx__xxx__x._x_xx__x_xxx__x_____x__(
                calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime,
                calendarEvent.IsAllDay, false, true, true);
        // Part of the date text is replaced only when the column has reached the cap.
        if (layout.Width == 180.0)
        {
            dateText = dateText.Replace(Decode("T\u2068¢",
                "¿Ç£IÔ\u009AE\u000B¯àÇ\u0017"), Decode("%‟\u0019", "ËY]\u0082ýl®"));
        }

        layout.Text = dateText;
        // Row height is the taller of the date and summary layouts.
        rowHeight = Math.Max(layout.GetSize().Height, rowHeight);
        if (ctx != null)
        {
            ctx.SetColor(_xxxxx_x_x_xx___xxxx.__x_xxxx_x_x_____xx__x);
            ctx.DrawTextLayout(layout, x, y);
        }

        x += (layout.Width + 10.0);
        var summaryWidth = availableWidth - (layout.Width + 10.0);
        layout.Dispose();
        layout = new TextLayout();
        var summary = calendarEvent.Summary;
        // If a source name is found and differs from the summary, it stands alone when the summary
        // is empty and is joined to it with a separator otherwise.
        if (_showSourceName)
        {
            int? sourceId = calendarEvent.SourceId;
            if (sourceId.HasValue)
            {
                var sourceName = ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_owner._______xxxxx_x_xxxx_)._xxxx_xx______x_x_xx_x_x(
                    new WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__._x_x__xxxxxx___x_x___x(calendarEvent.SourceId.Value,
                        calendarEvent.SourceType, WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__._x_xxxx_____xx_xxx__x_x.None)).Item;
                if (sourceName != summary)
                {
                    var originalSummary = summary;
                    summary = sourceName + ((originalSummary.Length > 0) ? (Decode("·³\u0085", ":¼'") + originalSummary) : "");
                }
            }
        }

        layout.Text = summary;
        layout.Font = Font;
        layout.Width = summaryWidth;
        rowHeight = Math.Max(layout.GetSize().Height, rowHeight);
        if (ctx != null)
        {
            ctx.SetColor(_xxxxx_x_x_xx___xxxx.__x_xxxx_x_x_____xx__x);
            ctx.DrawTextLayout(layout, x, y);
        }

        x += layout.Width + 10.0;
        layout.Dispose();
        // The hit rectangle runs from the colour box to the end of the summary column and is as
        // tall as the text; the buttons and the description lie outside it.
        Rectangle rowBounds = new Rectangle(left, top, x - left, rowHeight);
        _eventBounds[calendarEvent] = rowBounds;
        // Buttons are placed left to right in open, link, edit, remove order, 24 pixels each. Each
        // is looked up by the same prefix and Id the setter used, and a missing key throws
        // KeyNotFoundException.
        if (ShowOpenButton)
        {
            var openButton = _buttons[Decode("RzLX",
                "\u007F©¥H)lö¦ñ¼")+ ((CalendarEntity)calendarEvent).Id.ToString()];
            ________xxxxx_x__xx__xx.___xxxxx__x__x_xxxx(this, openButton, new Rectangle(x, y, 24.0, 24.0));
            x += 24.0;
        }

        if (ShowLinkButton)
        {
            var linkButton = _buttons[Decode("\\zJH@^",
                    "ºnö÷_")
                                              + ((CalendarEntity)calendarEvent).Id.ToString()];
            ________xxxxx_x__xx__xx.___xxxxx__x__x_xxxx(this, linkButton, new Rectangle(x, y, 24.0, 24.0));
            x += 24.0;
        }

        if (ShowEditButton)
        {
            var editButton = _buttons[Decode(
                "ì¨¢»¡\u0087",
                ":WËbj")+ ((CalendarEntity)calendarEvent).Id.ToString()];
            ________xxxxx_x__xx__xx.___xxxxx__x__x_xxxx(this, editButton, new Rectangle(x, y, 24.0, 24.0));
            x += 24.0;
        }

        if (ShowRemoveButton)
        {
            var removeButton = _buttons[Decode(
                "µðñóòÕäóåç×êÏÏëÇÈϓ¶äåĹò²åì×Í¿éïÔêñçßóÕòù²×Ú¸ö­ïÊô¾ë¯Ëå¾¼¸ñð¿Ý×úÝÙ¿ù¸õÉösÏ",
                "Ò\u0002Y#¥(â\u001F")+ ((CalendarEntity)calendarEvent).Id.ToString()];
            ________xxxxx_x__xx__xx.___xxxxx__x__x_xxxx(this, removeButton, new Rectangle(x, y, 24.0, 24.0));
            x += 24.0;
        }

        // A non-empty description is drawn under the row, indented 20 pixels and 20 narrower than
        // the text space. Its height is added to the returned row height only after the hit
        // rectangle has been stored.
        if (!string.IsNullOrEmpty(calendarEvent.Description))
        {
            layout = new TextLayout();
            layout.Text = calendarEvent.Description;
            layout.Font = Font;
            layout.Width = availableWidth - 20.0;
            if (ctx != null)
            {
                ctx.SetColor(_xxxxx_x_x_xx___xxxx.__x__xxx__xx_____xxx____);
                ctx.DrawTextLayout(layout, left + 10.0 + 10.0,
                    top + rowHeight);
            }

            rowHeight += layout.GetSize().Height;
            layout.Dispose();
        }

        // LayoutEvents adds the 10-pixel row spacing to this value to place the next row.
        return rowHeight;
    }
}
