/*
 * Shows a vertical list of calendar events on an Xwt canvas. Each row has a colour swatch, a bold
 * time range, a summary, an optional description and optional icon buttons that run open, edit,
 * delete or dismiss commands for that event. Assigning Events sorts the list, rebuilds the child
 * buttons and stores them by a string key built from a prefix and the event Id. One routine,
 * LayoutEvents, measures when given no drawing context and also paints when given one. Every pass
 * records each row's rectangle for hit-testing and moves the buttons, so pointer handling relies
 * on a layout having run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.Shared;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Formatting;
using WelreLio.Common.Logging;
using WelreLio.Utilities;
using WelreLio.Utils.Extensions;

namespace WelreLio.Calendar
{
    /// <summary>
    /// Rows are laid out from the current width only, and the content height is pushed back to the
    /// parent as a height request.
    /// </summary>
    public class CalendarEventListView : Canvas
    {
		/// <summary>
		/// Used to run commands, look up source names, select events and check against
		/// ActiveBrain.Current before a context menu opens.
		/// </summary>
		private BrainContext _brain;
        public List<CalendarModel.CalendarEvent> Events { 
            get { return _events; }
            set
            {
                // Old buttons and bounds are dropped first, so nothing stays behind for events
                // that are gone. Bounds are filled again by the next layout pass.
                CanvasUtil.RemoveAllChildren(this);
                _buttons.Clear();
                _eventBounds.Clear();

                // The previous row count is taken before replacement. A change in count forces a
                // re-measure even when the width is unchanged.
                var lastCount = _events?.Count ?? 0;
                _events = value;
                // A null list returns before UpdateLayout, so the height request from the previous
                // list stays in place.
                if (_events is null) return;

                // Sorts the caller's list in place. Comparing b to a puts the latest start first.
                _events.Sort((a, b) => b.StartDateTime.CompareTo(a.StartDateTime));

                foreach (var calEvent in _events)
                {
                    if (ShowOpenButton)
                    {
                        // The handler captures calEvent. A foreach variable is fresh on each
                        // iteration, so each button acts on its own event.
                        var play = new IconButton(Decode("-èâÌçýÊÄ\u009FüÚµ¦\u00A0´\u0092Ç¹\u009A\u009Fahg5aF]Z_+(\u0011/\u0015\u001C\0\u0018SöîüøÍÂ\u0080ÅÒ¤", "º\n<x"), Decode("*ìáööÈÆÊ\u0098ø\u00A0¢¦", ""));
                        play.Clicked += (sender, args) =>
                        {
                            CommandManager.Get<Commands.OpenEventCommand>().Execute(
                                ((CalendarModel.CalendarItem)calEvent).Id,
                                _brain,
                                new OpenEventArgs(
                                    OpenEventMode.Default
                                )
                            );
                        };
                        AddChild(play);
                        // LayoutEvent must rebuild exactly this key to find the button. Two events
                        // with the same Id would make Dictionary.Add throw.
                        _buttons.Add(Decode("jRT0", "©è:b¯4\u0011") + ((CalendarModel.CalendarItem)calEvent).Id, play);
                    }
                    if (ShowEditButton)
                    {
                        var edit = new IconButton(Decode("ñ", "ñä-Á\u000E"), Decode("\r\t\n\u000B\u0019\u0015íï¿ÜúÊÈÀÞ", ""));
                        edit.Clicked += (sender, args) =>
                        {
                            CommandManager.Get<Commands.EditEventCommand>().Execute(
                                ((CalendarModel.CalendarItem)calEvent).Id,
                                _brain.MainView
                            );
                        };
                        AddChild(edit);
                        _buttons.Add(Decode("Bhx~VL", "\u0002ÙÐY\u001Fø%2Ìæ\u0085Ú£E\u00AD") + ((CalendarModel.CalendarItem)calEvent).Id, edit);
                    }
                    if (ShowDeleteButton)
                    {
                        var del = new IconButton(Decode("ÙüþàÛÑÞÐë\u0088¶©\u008A\u009C\u0080\u0086ÓLar}D[\u0001uR)&37\u0004%\u001B\u0001\u0008ìä¿ëñÉÂÎÞì¹¾°", ""), Decode("«", "ùí\u008D+bréÔE\t"));
                        del.Clicked += (sender, args) =>
                        {
                            CommandManager.Get<Commands.DeleteEventCommand>().Execute(
                                ((CalendarModel.CalendarItem)calEvent).Id,
                                _brain
                            );
                        };
                        AddChild(del);
                        _buttons.Add(Decode("z^XQ?)", ":Ô\u009C}{\u0096") + ((CalendarModel.CalendarItem)calEvent).Id, del);
                    }

                    if (ShowDismissButton)
                    {
                        var done = new IconButton(Decode("ÓæðÞÑËØÖ\u0091\u0082¨§°\u0096\u0086\u0080Ù·kls~Q\u0007sXS(-=>#\u001D\u001B\u0002\u0012ê¥öðÓÊÇÆÏíº¿¿", "¬\u000BZu\u009F-\u001B¢|Ôe9Þ"), Decode("\u00ADhejztJN\u001C})4#</\u0010", "¶­¦®­ºýú°Í·Õ"));
                        done.Clicked += (sender, args) =>
                        {
                            CommandManager.Get<Commands.DismissEventCommand>().Execute(
                                ((CalendarModel.CalendarItem)calEvent).Id,
                                _brain
                            );
                        };
                        AddChild(done);
                        _buttons.Add(Decode("çÃÂÕÖµ¾", "") + ((CalendarModel.CalendarItem)calEvent).Id, done);
                    }
                }

                // Forced only when the row count changed. Otherwise UpdateLayout re-measures only
                // if the width moved, while QueueDraw still repaints with the new events.
                UpdateLayout(lastCount != _events.Count);
                QueueDraw();
            }
        }

        /// <summary>
        /// Maps a per-kind prefix plus the event Id to its button. It is cleared and refilled on
        /// every Events assignment.
        /// </summary>
        private Dictionary<string, IconButton> _buttons = new Dictionary<string, IconButton>();
        /// <summary>
        /// Filled during every layout pass and keyed by event instance. FindEventAt scans it to map
        /// clicks to events.
        /// </summary>
        private Dictionary<CalendarModel.CalendarEvent, Xwt.Rectangle> _eventBounds = new Dictionary<CalendarModel.CalendarEvent, Xwt.Rectangle>();

        /// <summary>
        /// Events is assigned here while every Show flag is still false. Buttons appear only if the
        /// flags are set and Events is then assigned again. LayoutEvent reads the flags live, so
        /// they must match what the last assignment saw.
        /// </summary>
        public CalendarEventListView(List<CalendarModel.CalendarEvent> events,
            BrainContext brain, bool showSourceName)
        {
                _brain = brain;
                _showSourceName = showSourceName;
            Events = events;
            
            ButtonPressed += (sender, e) =>
            {
                // Every press is marked handled, including presses that hit no row.
                e.Handled = true;
                var rowStart = FindEventAt(e.Position);
                if (rowStart is null) return;
                if (e.Button == PointerButton.Right)
                {
                    // The context menu works on the active context only. Otherwise an error is
                    // shown and nothing else happens.
                    if (ActiveBrain.Current != _brain)
                    {
                        Logger.SetDisplayError(
                            LogMessage.Format(
                                Decode(
                                    "", "Ï°\u008F¬*(³±ú"
                                )
                            ),
                            129
                        );
                        return;
                    }

                    // OpenedEventId tells the context-menu commands which event they target. It is
                    // cleared again once the menu is done.
                    _brain.MainView.Calendar.OpenedEventId = ((CalendarModel.CalendarItem)rowStart).Id;
                    var menu = CommandManager.ShowContextMenu(this, e.X, e.Y);
                    // Where menus don't block, ShowContextMenu returns while the menu is still
                    // open, so clearing waits for Closed. Otherwise the id is cleared right after
                    // the call returns.
                    if (PlatformInfo.NonBlockingMenus)
                    {
                        menu.Closed += (menuSender, menuArgs) =>
                        {
                            _brain.MainView.Calendar.OpenedEventId = null;
                        };
                        return;
                    }

                    _brain.MainView.Calendar.OpenedEventId = null;
                }
                else if (e.MultiplePress == 2)
                {
                    // A double press marks the event as opened only for the duration of the open
                    // command.
                    _brain.MainView.Calendar.OpenedEventId = ((CalendarModel.CalendarItem)rowStart).Id;
                    CommandManager.Get<Commands.OpenEventCommand>().Execute(((CalendarModel.CalendarItem)rowStart).Id,
                        _brain,
                        new OpenEventArgs(
                            OpenEventMode.Default));
                    _brain.MainView.Calendar.OpenedEventId = null;
                }
                else
                {
                    // Any other single press selects the event in the context.
                    _brain.SelectCalendarEvent(rowStart);
                }
            };
        }
        

        /// <summary>
        /// Returns the first recorded row containing the point, or null (the default key) if none
        /// does. Rows are separated by ItemSpacing, so at most one row matches in practice.
        /// </summary>
        private CalendarModel.CalendarEvent FindEventAt(Xwt.Point position) {
            
            return _eventBounds
                .FirstOrDefault(kvp => kvp.Value.Contains(position)).Key;
        }

        /// <summary>
        /// Each character is XORed with a value that depends on a seed and its index. The key must
        /// supply at least four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The char cast keeps the low 16 bits of the summed key characters.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// The width used by the last measure, starting at 0. Layout and drawing both use it
        /// instead of reading Bounds directly.
        /// </summary>
        private double _lastWidth;
        private double _contentHeight;
        private const int MaxTimeWidth = 180;
        private const int ButtonSize = 24;
        private const int ColorSize = 10;
        private const int TextMargin = 10;
        private const int ItemSpacing = 10;
        private const int Margin = 5;
        private List<CalendarModel.CalendarEvent> _events;
        public bool ShowOpenButton { get; set; }
        public bool ShowEditButton { get; set; }
        public bool ShowDeleteButton { get; set; }
        public bool ShowDismissButton { get; set; }
        private bool _showSourceName;

        /// <summary>
        /// Not forced, so only a width change triggers a re-measure. A change in height alone does
        /// nothing here.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            UpdateLayout(false);
        }

        private void UpdateLayout(bool force)
        {
            // Uses exact double equality with the stored width.
            if (_lastWidth == Bounds.Width && !force)
                return;

            _lastWidth = Bounds.Width;
            // A null context means measure only: bounds and button positions are updated and
            // nothing is painted.
            _contentHeight = LayoutEvents(null);
            // Setting both MinHeight and HeightRequest makes the container reserve the full
            // content height.
            HeightRequest = _contentHeight;
            MinHeight = _contentHeight;
            QueueDraw();
        }

        protected override void OnDraw(Context context, Xwt.Rectangle dirtyRect)
        {
            // Each paint runs the full layout again at _lastWidth, ignoring dirtyRect. This also
            // moves the buttons and refreshes the hit bounds.
            LayoutEvents(context);
        }

        private double LayoutEvents(Context context)
        {
            const double startX = Margin;
            double y = Margin;

            // The column width excludes the left and right margins.
            var colWidth = _lastWidth - Margin - Margin;

            if (_events is not null)
            {
                foreach (var calendarEvent in _events)
                {
                    var height = LayoutEvent(context, calendarEvent, startX, y,
                        colWidth);
                    // With rows of height 20 and 30: y goes 5, then 35, then 75. The return value
                    // is 75 + 5 − 10 = 70, which is 5 + 20 + 10 + 30 + 5. With no events the
                    // result is 0.
                    y += height + ItemSpacing;
                }
            }

            return y + Margin - ItemSpacing;
        }

        private double LayoutEvent(Context context, CalendarModel.CalendarEvent calendarEvent, double left, double top,
            double availableWidth)
        {
            const double colorMargin = TextMargin;
            const double colorDim = ColorSize;
            const double textMargin = TextMargin;
            // With availableWidth 400 this gives 360, and each shown button removes another 24.
            // With all four buttons shown it is 264.
            var textWidth = availableWidth - colorMargin - colorDim - textMargin - textMargin;

            if (ShowOpenButton)
                textWidth -= ButtonSize;
            if (ShowEditButton)
                textWidth -= ButtonSize;
            if (ShowDeleteButton)
                textWidth -= ButtonSize;
            if (ShowDismissButton)
                textWidth -= ButtonSize;

            Xwt.Drawing.TextLayout textLayout;

            double maxHeight = 0;

            var x = left;
            var y = top;
            
            if (context is not null)
            {
                // The swatch is a 10-px rounded square drawn 3 px below the row top.
                var calendarRectangle = new Rectangle(x, y + 3, colorDim, colorDim);
                context.RoundRectangle(calendarRectangle, 2);
                var backgroundColor = Theme.DefaultCalendarColor;
                if (calendarEvent.Color.HasValue)
                    backgroundColor = calendarEvent.Color.Value.ToXwtColor();
                context.SetColor(backgroundColor);
                
                // FillPreserve keeps the path so the darker outline can be stroked over the same
                // shape.
                context.FillPreserve();
                
                context.SetColor(backgroundColor.Darker());
                context.Stroke();
                // A dismissed event gets an X in the contrast colour, drawn 1 px inside the
                // swatch.
                if (calendarEvent.IsDismissed)
                {
                    backgroundColor = backgroundColor.ContrastColor();
                    calendarRectangle = calendarRectangle.Inflate(-1, -1);
                    context.MoveTo(calendarRectangle.Left, calendarRectangle.Top);
                    context.LineTo(calendarRectangle.Right, calendarRectangle.Bottom);
                    context.MoveTo(calendarRectangle.Right, calendarRectangle.Top);
                    context.LineTo(calendarRectangle.Left, calendarRectangle.Bottom);
                    context.SetColor(backgroundColor);
                    context.Stroke();
                }
            }
            x += colorDim + colorMargin;

            textLayout = new Xwt.Drawing.TextLayout();
            textLayout.Font = Font.WithWeight(FontWeight.Bold);
            // The time column takes half the text width, capped at 180. For example, 264 gives 132
            // and 500 gives 180.
            textLayout.Width = System.Math.Min(textWidth * 0.50f, MaxTimeWidth);
            var timeText = DateRangeFormatter.Format(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, false, true, true);
            // The text substitution applies only when the width equals the cap exactly, meaning
            // the cap applied or half the width was exactly 180.
            if (textLayout.Width == MaxTimeWidth)
                timeText = timeText.Replace(Decode("\u008E₦\u009C", "r×Ë\u0098AÙ½9èN\u0005"), Decode("~⁶f", "2Ì-2îÞ*(Ù"));
            textLayout.Text = timeText;
            maxHeight = System.Math.Max(textLayout.GetSize().Height, maxHeight);

            if (context != null)
            {
                context.SetColor(Theme.TextColor);
                context.DrawTextLayout(textLayout, x, y);
            }

            x += textLayout.Width + textMargin;

            // The summary gets whatever text width remains after the time column and its margin.
            var summaryWidth = textWidth - (textLayout.Width + textMargin);
            textLayout.Dispose();

            textLayout = new Xwt.Drawing.TextLayout();
            var summaryText = calendarEvent.Summary;
            // The source label is prepended only when the summary differs from it. An empty
            // summary leaves just the label.
            if (_showSourceName && calendarEvent.SourceId is not null)
            {
                var label = ((IItemNameProvider)_brain.DataStore).LookupName(new SourceKey(calendarEvent.SourceId.Value,
                        calendarEvent.SourceType, SourceKeyScope.Unspecified))
                    .Item;
                if (label != summaryText)
                    summaryText = label + (summaryText.Length > 0 ? Decode("bdp", "Ûkè\u0012Å\u009Dh") + summaryText : "");
            }

            textLayout.Text = summaryText;
            textLayout.Font = Font;
            textLayout.Width = summaryWidth;
            maxHeight = System.Math.Max(textLayout.GetSize().Height, maxHeight);
            if (context != null)
            {
                context.SetColor(Theme.TextColor);
                context.DrawTextLayout(textLayout, x, y);
            }

            x += textLayout.Width + textMargin;
            textLayout.Dispose();

            // The hit rectangle covers the swatch, time and summary only. It excludes the buttons
            // to its right and the description added below, so clicks there find no event.
            var cellRect = new Xwt.Rectangle(left, top, x - left, maxHeight);
            _eventBounds[calendarEvent] = cellRect;

            // Buttons are placed left to right in creation order, each 24 px square and aligned to
            // the row top.
            if (ShowOpenButton)
            {
                var button = _buttons[Decode("YGCE", "¦X\u0012\u000B\u00A0×") + ((CalendarModel.CalendarItem)calendarEvent).Id];
                CanvasUtil.SetChildBounds(this, button, new Xwt.Rectangle(x, y, ButtonSize, ButtonSize));
                x += ButtonSize;
            }

            if (ShowEditButton)
            {
                var button = _buttons[Decode("ÅíãóéÁ", "") + ((CalendarModel.CalendarItem)calendarEvent).Id];
                CanvasUtil.SetChildBounds(this, button, new Xwt.Rectangle(x, y, ButtonSize, ButtonSize));
                x += ButtonSize;
            }

            if (ShowDeleteButton)
            {
                var button = _buttons[Decode("¢\u0096ohtp", "è\u009A¿®x") + ((CalendarModel.CalendarItem)calendarEvent).Id];
                CanvasUtil.SetChildBounds(this, button, new Xwt.Rectangle(x, y, ButtonSize, ButtonSize));
                x += ButtonSize;
            }

            if (ShowDismissButton)
            {
                var button = _buttons[Decode("ÿ«º½¾\u00AD\u0096", "\u001B1\u000Bd\u0080\u0080H") + ((CalendarModel.CalendarItem)calendarEvent).Id];
                CanvasUtil.SetChildBounds(this, button, new Xwt.Rectangle(x, y, ButtonSize, ButtonSize));
                x += ButtonSize;
            }

            if (!string.IsNullOrEmpty(calendarEvent.Description))
            {
                textLayout = new Xwt.Drawing.TextLayout();
                textLayout.Text = calendarEvent.Description;
                textLayout.Font = Font;
                // The description is indented by the margin plus the swatch size and narrowed by
                // the same amount.
                textLayout.Width = textWidth - textMargin - colorDim;
                if (context != null)
                {
                    context.SetColor(Theme.SecondaryTextColor);
                    // The description is drawn below the taller of the time and summary blocks,
                    // and its height is added to the row.
                    context.DrawTextLayout(textLayout, left + textMargin + colorDim, top + maxHeight);
                }

                maxHeight += textLayout.GetSize().Height;
                textLayout.Dispose();
            }

            return maxHeight;
        }

        /// <summary>
        /// A static logger created once for the class. Its name is built through Decode like the
        /// other literals.
        /// </summary>
        private static readonly ILogger Logger 
            = LogManager
                .GetLogger(
                    Decode("\n\r\t1\u0008àáá¸ÙÁØÙÍ¯·à\u0096½\u008F\u008F\u009F\u009CauKcyM^}QL2\u001A=?\u0005\u000C\u0004",
                        "%i\u0005Ê"));
    }
}
