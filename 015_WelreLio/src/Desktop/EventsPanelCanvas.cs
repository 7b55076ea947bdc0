/*
 * Draws a vertical list of calendar events on a canvas, each with a colour indicator, a bold time
 * range, a summary, an optional description and up to four optional icon buttons. Assigning Events
 * sorts the list so the latest start comes first, rebuilds the child buttons and triggers a height
 * update. Layout runs twice with the same code: with no drawing context it only measures, and from
 * OnDraw it also paints. Both passes refresh the per-event hit rectangles that the pointer handler
 * uses to decide which event was clicked or right-clicked.
 */
using System;
using System.Collections.Generic;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Calendar;
using WelreLio.Desktop.Panels;
using WelreLio.Sys;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop;

public class EventsPanelCanvas : Canvas
{
    private BrainWindow _brainWindow;
    
    /// <summary>
    /// The sorted event list; null means nothing is laid out and the content height collapses to
    /// zero.
    /// </summary>
    private List<CalendarEvent>? _events;
    private bool _showSourceName;
    private const int EventMaxWidth = 180;
    private const int ButtonSize = 24;
    private const int ItemSpacing = 10;
    private const int ColumnSpacing = 10;
    private const int IndicatorSize = 10;
    private const int EdgePadding = 5;

    /// <summary>
    /// The width used for the last measuring pass; it starts at 0 and lets UpdateHeight skip work
    /// when only the height changed.
    /// </summary>
    private double _lastWidth;
    private double _contentHeight;

    /// <summary>
    /// These four flags are read both when buttons are created in the Events setter and on every
    /// layout, so they should be set before Events is assigned.
    /// </summary>
    public bool AddPersonalCalendarNotesToggleButton { get; set; }

    public bool AddMeetingMoreMenuToggleButton { get; set; }

    public bool AddPersonalCalendarToggleButton { get; set; }

    public bool BoolHasMeetingLink { get; set; }

    public List<CalendarEvent>? Events
    {
        get => _events;
        set
        {
            // Children, buttons and hit rectangles belong to the previous list and are discarded
            // before the new one is taken.
            CanvasUtil.RemoveChildren(this);
            _calendarEventShowMeetingWidgets.Clear();
            _eventBounds.Clear();
            var oldLength = _events?.Count ?? 0;
            
            _events = value;

            if (_events == null) return;
            
            // Sorts the caller's list in place, newest start first.
            _events.Sort((a, b) => b.StartDateTime.CompareTo(a.StartDateTime));
            
            foreach (var calEvent in _events)
            {
                // Each enabled flag adds one button per event, keyed by a fixed prefix plus the
                // event Id; LayoutEvent later finds the button through the same key.
                if (AddPersonalCalendarNotesToggleButton)
                {
                    var notesButton = new IconButton(Decode("", "BÉ\u0081\"\u0098gå"), Decode("", ""));
                    notesButton.Clicked += delegate (object? sender, EventArgs e)
                    {
                        UiHelper.GetPanel<EventsPanel>().Show(((CalendarEventBase)calEvent).Id, _brainWindow, new ExpandedItems(ExpandedItem.Default));
                    };
                    AddChild(notesButton);
                    _calendarEventShowMeetingWidgets.Add(Decode("\n24\u0010", "") + ((CalendarEventBase)calEvent).Id.ToString(), notesButton);
                }
                if (AddMeetingMoreMenuToggleButton)
                {
                    var meetingButton = new IconButton(
                        Decode("ÊÍÉñÈ\u00A0¡¡ø\u0099\u0081\u0098\u0099\u008Dnx!_pELWJn\u0004!81\u0002\u0004\u0015:\nòùûõ\u008CÝÂÖÍ\u00ADâ£´\u0086", "Äù0¯é¯=xk\u0097Í"),
                        Decode("", ""));
                    meetingButton.Clicked += delegate (object? sender, EventArgs e)
                    {
                        UiHelper.GetPanel<MeetingMenuPanel>().Show(((CalendarEventBase)calEvent).Id, _brainWindow.Brain);
                    };
                    AddChild(meetingButton);
                    _calendarEventShowMeetingWidgets.Add(Decode("ÙÁÇ×Í¥", "") + ((CalendarEventBase)calEvent).Id.ToString(), meetingButton);
                }
                if (AddPersonalCalendarToggleButton)
                {
                    var calendarButton = new IconButton(
                        Decode("-èâÌçýÊÄ\u009FüÚµ¦\u00A0´\u0092Ç¹\u009A\u009Fahg5aF]Z_+(\u0011/\u0015\u001C\0\u0018S÷åýöÚÂ\u0080ÅÒ¤", "÷\u0010wù1ý"),
                        Decode("", "¡fYd7lX3ó±é"));
                    calendarButton.Clicked += delegate (object? sender, EventArgs e)
                    {
                        UiHelper.GetPanel<PersonalCalendarPanel>().Show(((CalendarEventBase)calEvent).Id, _brainWindow);
                    };
                    AddChild(calendarButton);
                    _calendarEventShowMeetingWidgets.Add(Decode("¸\u009C\u0096nrj", "") + ((CalendarEventBase)calEvent).Id.ToString(), calendarButton);
                }
                if (BoolHasMeetingLink)
                {
                    var linkButton = new IconButton(
                        Decode("X{\u007FcZN_Sj\u000F7*\u000B\u0013\u0001\u0005RÊçðÿúÕ\u0083÷Ô¯¤±¹º§\u0099\u0087\u008Emg>swVAZI2f?8:", ""),
                        Decode("", "\u001Cc\u008C÷Mç¦+ñ9"));
                    linkButton.Clicked += delegate (object? sender, EventArgs e)
                    {
                        UiHelper.GetPanel<MeetingLinkPanel>().Show(((CalendarEventBase)calEvent).Id, _brainWindow);
                    };
                    AddChild(linkButton);
                    _calendarEventShowMeetingWidgets.Add(Decode("êÜÏ®£¢«", "|mêÙ\u0014\\\u0092") + ((CalendarEventBase)calEvent).Id.ToString(), linkButton);
                }
            }
            // A change in event count forces a re-measure even when the width is unchanged; the
            // same count with different events relies on a later width change or redraw.
            UpdateHeight(!(oldLength == _events.Count));
            base.QueueDraw();
        }
    }

    /// <summary>
    /// Maps prefix plus event Id to that event's button; a key missing at layout time throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<string, IconButton> _calendarEventShowMeetingWidgets = new Dictionary<string, IconButton>();

    /// <summary>
    /// Rebuilt on each layout pass; each rectangle covers the indicator, time and summary row but
    /// not the description or the buttons.
    /// </summary>
    private Dictionary<CalendarEvent, Rectangle> _eventBounds = new Dictionary<CalendarEvent, Rectangle>();

    public EventsPanelCanvas(List<CalendarEvent> events, BrainWindow brainWindow, bool showSourceName)
    {
        _brainWindow = brainWindow;
        _showSourceName = showSourceName;
        // Events is assigned here, before any object initializer can set the button flags, so
        // buttons exist only for flags that are on at that moment.
        Events = events;

        base.ButtonPressed += delegate (object? sender, ButtonEventArgs e)
        {
            // Every press is marked handled, including presses that miss all events.
            e.Handled = true;
            var calEvent = HitTest(e.Position);
            if (calEvent == null) return;
            if (e.Button == PointerButton.Right)
            {
                // Context menus are offered only for the window that is currently active; other
                // windows log a warning and stop.
                if (AppState.ActiveBrainWindow != brainWindow)
                {
                    Log.Warning(Localizer.Format(Decode("]uU\u0008K_N4'3 \t\t\tU\u001FìäåýçÒ\u008DÙÞ¬¼ðµ»\u0086\u008D\u0086\u0089g)d\u007F{\u0005MPN(>*v)\u0005\tR\u001DïâýµòÌÞ\u0091ÛÐ´¿±¨\u0092\u0086\u009E\u0093Þrb4oJL\u0010X\\/)0.A\n\n\u001F\u0013ã«ñõÉÄÅÐØã¥¿ö", "Aî\u0002à3:PX"), Array.Empty<object>()), 119);
                    return;
                }
                // The selection is set while the menu is shown, presumably so its commands know
                // which event they act on.
                brainWindow.Brain.CalendarState.SelectedEventId = ((CalendarEventBase)calEvent).Id;
                Menu menu = UiHelper.ShowContextMenu((Widget)sender!, e.X, e.Y);
                // With non-blocking menus the call returns at once, so the selection is cleared
                // only when the menu closes; otherwise it is cleared as soon as ShowContextMenu
                // returns.
                if (Platform.HasNonBlockingMenus)
                {
                    menu.Closed += delegate
                    {
                        brainWindow.Brain.CalendarState.SelectedEventId = null;
                    };
                    return;
                }
                brainWindow.Brain.CalendarState.SelectedEventId = null;
                return;
            }

            // A double press opens the event's panel, with the selection held only for the
            // duration of that Show call.
            if (e.MultiplePress == 2)
            {
                brainWindow.Brain.CalendarState.SelectedEventId = ((CalendarEventBase)calEvent).Id;
                UiHelper.GetPanel<EventsPanel>().Show(((CalendarEventBase)calEvent).Id, brainWindow, new ExpandedItems(ExpandedItem.Default));
                brainWindow.Brain.CalendarState.SelectedEventId = null;
                return;
            }

            brainWindow.SelectCalendarEvent(calEvent);
        };
    }

    /// <summary>
    /// Returns the first rectangle that contains the point, in dictionary order; when rows overlap,
    /// that order decides which event wins.
    /// </summary>
    private CalendarEvent? HitTest(Point position)
    {
        foreach (var kv in _eventBounds)
        {
            if (kv.Value.Contains(position))
            {
                return kv.Key;
            }
        }

        return null;
    }

    protected override void OnBoundsChanged()
    {
        UpdateHeight(false);
    }

    /// <summary>
    /// Re-measures only when the width changed or force is set; the measured height becomes both
    /// HeightRequest and MinHeight so the container sizes the canvas to fit every event.
    /// </summary>
    private void UpdateHeight(bool force)
    {
        if (_lastWidth == Bounds.Width && !force) return;

        _lastWidth = Bounds.Width;

        _contentHeight = Layout(null);
        HeightRequest = _contentHeight;
        MinHeight = _contentHeight;
        QueueDraw();
    }

    /// <summary>
    /// Drawing repeats the full layout, so buttons are re-placed and hit rectangles refreshed on
    /// each paint.
    /// </summary>
    protected override void OnDraw(Context ctx, Rectangle dirtyRect)
    {
        Layout(ctx);
    }

    private static string Decode(string text, string key)
    {
        // The seed is the sum of the first four key characters, so the key must have at least four
        // characters.
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // The modulo binds before the XOR, so each character is XORed with (seed + 7i) mod
            // 255; with a seed of 100, index 2 uses 114.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    /// <summary>
    /// With a width of 400 the inner width is 390; two events of height 20 move y from 5 to 35 to
    /// 65, and the result is 65 + 5 - 10 = 60. With no events it returns 0.
    /// </summary>
    private double Layout(Context? ctx)
    {
        double x = EdgePadding;
        double y = EdgePadding;
        double width = _lastWidth - EdgePadding - EdgePadding;
        if (_events != null)
        {
            foreach (var calEvent in _events)
            {
                double height = LayoutEvent(ctx, calEvent, x, y, width);
                // The spacing after the last item is removed again by the return expression.
                y += height + ItemSpacing;
            }
        }
        return y + EdgePadding - ItemSpacing;
    }

    /// <summary>
    /// Lays out one row and returns its height, which is the taller of the time and summary text
    /// plus any description below them.
    /// </summary>
    private double LayoutEvent(Context? ctx, CalendarEvent calEvent, double left, double top, double width)
    {
        // Example: width 390 minus 10 and 30 leaves 350; with two buttons enabled, 302 remains for
        // the time and summary columns.
        double available = width;
        available -= ColumnSpacing;
        available -= 30;
        if (AddPersonalCalendarNotesToggleButton)
        {
            available -= ButtonSize;
        }
        if (AddMeetingMoreMenuToggleButton)
        {
            available -= ButtonSize;
        }
        if (AddPersonalCalendarToggleButton)
        {
            available -= ButtonSize;
        }
        if (BoolHasMeetingLink)
        {
            available -= ButtonSize;
        }

        TextLayout layout;
        double height = 0;
        double x = left;
        double y = top;
        IconButton button;

        if (ctx != null)
        {
            // The indicator is offset 3 down so it lines up roughly with the first text line; it
            // is filled, then outlined in a darker shade.
            var indicator = new Rectangle(x, y + 3, IndicatorSize, IndicatorSize);
            ctx.RoundRectangle(indicator, 2);
            Color color = ThemeColors.DefaultEvent;
            if (calEvent.Color.HasValue)
            {
                color = ColorUtil.FromEventColor(calEvent.Color.Value);
            }
            ctx.SetColor(color);
            ctx.FillPreserve();
            ctx.SetColor(ColorUtil.Darker(color));
            ctx.Stroke();
            // Dismissed events get an X across the indicator, inset by 1 and drawn in a
            // contrasting colour.
            if (calEvent.IsDismissed)
            {
                color = ColorUtil.Contrasting(color);
                indicator = indicator.Inflate(-1, -1);
                ctx.MoveTo(indicator.Left, indicator.Top);
                ctx.LineTo(indicator.Right, indicator.Bottom);
                ctx.MoveTo(indicator.Right, indicator.Top);
                ctx.LineTo(indicator.Left, indicator.Bottom);
                ctx.SetColor(color);
                ctx.Stroke();
            }
        }
        // Moves past the indicator column: 10 for the square plus 10 of gap.
        x += 20;

        layout = new TextLayout();
        layout.Font = Font.WithWeight(FontWeight.Bold);
        // The time column gets half the available space, capped at 180; with 302 available it is
        // 151 wide.
        layout.Width = Math.Min(available * 0.5, EventMaxWidth);
        string timeText = Formatting.DateRangeFormatter.Format(calEvent.LocalStartDateTime, calEvent.LocalEndDateTime, calEvent.IsAllDay, false, true, true);
        // Only at the cap is one fixed substring of the time text swapped for another before
        // layout.
        if (layout.Width == EventMaxWidth)
        {
            timeText = timeText.Replace(Decode("\u009C⃐ê", "Ûv\u0092×Þ"), Decode(")\u2003\u001D", "\u000B~]\"\u0004=q¡;ò"));
        }
        layout.Text = timeText;
        height = Math.Max(layout.GetSize().Height, height);
        if (ctx != null)
        {
            ctx.SetColor(ThemeColors.Text);
            ctx.DrawTextLayout(layout, x, y);
        }
        x += layout.Width + ColumnSpacing;
        // With 302 available and a 151 time column, the summary gets 302 - 161 = 141.
        double summaryWidth = available - (layout.Width + ColumnSpacing);
        layout.Dispose();

        layout = new TextLayout();
        string summary = calEvent.Summary;
        if (_showSourceName)
        {
            if (calEvent.SourceId.HasValue)
            {
                string sourceName = ((ClientDataSource)_brainWindow.DataSource).GetName(new Entities.Reference(calEvent.SourceId.Value, calEvent.SourceType, Entities.Kind.Unknown)).Item;
                // The source name is prefixed only when it differs from the summary; an empty
                // summary leaves just the source name, with no separator.
                if (sourceName != summary)
                {
                    summary = string.Concat(sourceName, summary.Length > 0 ? string.Concat(Decode("\u0093\u0097á", "3ó)cÀ!\u009AI\u0080"), summary) : "");
                }
            }
        }
        layout.Text = summary;
        layout.Font = Font;
        layout.Width = summaryWidth;
        height = Math.Max(layout.GetSize().Height, height);
        if (ctx != null)
        {
            ctx.SetColor(ThemeColors.Text);
            ctx.DrawTextLayout(layout, x, y);
        }
        x += layout.Width + ColumnSpacing;
        layout.Dispose();

        // The hit rectangle is recorded before buttons and the description are added, so clicks on
        // those parts return no event.
        _eventBounds[calEvent] = new Rectangle(left, top, x - left, height);

        if (AddPersonalCalendarNotesToggleButton)
        {
            button = _calendarEventShowMeetingWidgets[string.Concat(Decode("\u0005#'!", "O\u0086\u0087â·Rp°\u00A0Ó"), ((CalendarEventBase)calEvent).Id.ToString())];
            // Buttons follow the summary left to right in the same order they were created, each
            // 24 wide.
            CanvasUtil.PlaceChild(this, button, new Rectangle(x, y, ButtonSize, ButtonSize));
            x += ButtonSize;
        }
        if (AddMeetingMoreMenuToggleButton)
        {
            button = _calendarEventShowMeetingWidgets[string.Concat(Decode("ú\u00A0\u00A0¶®\u0084", ""), ((CalendarEventBase)calEvent).Id.ToString())];
            CanvasUtil.PlaceChild(this, button, new Rectangle(x, y, ButtonSize, ButtonSize));
            x += ButtonSize;
        }
        if (AddPersonalCalendarToggleButton)
        {
            button = _calendarEventShowMeetingWidgets[string.Concat(Decode("Y\u007Fwp\\H", ""), ((CalendarEventBase)calEvent).Id.ToString())];
            CanvasUtil.PlaceChild(this, button, new Rectangle(x, y, ButtonSize, ButtonSize));
            x += ButtonSize;
        }
        if (BoolHasMeetingLink)
        {
            button = _calendarEventShowMeetingWidgets[string.Concat(Decode("", "K\u0019(]%Ôõ§"), ((CalendarEventBase)calEvent).Id.ToString())];
            CanvasUtil.PlaceChild(this, button, new Rectangle(x, y, ButtonSize, ButtonSize));
            x += ButtonSize;
        }

        // The description is drawn under the row, indented 20 to line up with the text after the
        // indicator, and its height is added to the row height.
        if (!string.IsNullOrEmpty(calEvent.Description))
        {
            layout = new TextLayout();
            layout.Text = calEvent.Description;
            layout.Font = Font;
            layout.Width = available - 20;
            if (ctx != null)
            {
                ctx.SetColor(ThemeColors.SecondaryText);
                ctx.DrawTextLayout(layout, left + 10 + 10, top + height);
            }
            height += layout.GetSize().Height;
            layout.Dispose();
        }

        return height;
    }

    /// <summary>
    /// A static logger for this class, used by the right-click warning.
    /// </summary>
    private static readonly ILogger Log =
        LogManager.GetLogger(Decode("^y}]TL]Ul\r5$5\u0011\u0003\u0003TÂéãóóÀÊÀü¶¢\u00A0¡\u0090\u008A\u0099\u0085¯iciph", "#v:6æÂØ\u0008P-\u0007s"));
}
