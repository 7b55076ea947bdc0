/*
 * Shows a vertical list of calendar events on an Xwt canvas, each row holding a colour tag, a bold
 * date, a summary, optional action icons and an optional description beneath. Assigning Events
 * sorts the list and rebuilds the icon child widgets. LayoutEvents then walks the rows once,
 * either measuring only (null context) to set the requested height, or drawing from OnDraw. Each
 * layout pass records row rectangles that the button handler uses for hit testing. The handler
 * then selects an event, opens its details view or shows a context menu through the view model and
 * Locator.
 */
using System;
using System.Collections.Generic;
using WelreLio.Client.Api;
using WelreLio.Core;
using WelreLio.Core.Calendar;
using WelreLio.Sys.Diagnostics;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    public class CalendarEventsWidget : Canvas
    {
        /// <summary>
        /// Read by the icon click handlers at click time and by the source-name lookup in
        /// simplified view.
        /// </summary>
        private CalendarEventsViewModel _calendarEventsViewModel;
        private List<CalendarEventData.CalendarEvent> _events;
        /// <summary>
        /// When true, LayoutEvent puts the event source's name in front of the summary.
        /// </summary>
        private bool _simplifiedView;

        /// <summary>
        /// The four Show flags are read when Events is assigned, to create the icon views, and
        /// again on every layout, to reserve space and look the icons up. They must hold the same
        /// values at both times, so set them before assigning Events.
        /// </summary>
        public bool ShowMenus
        {
            get; set;
        }

        public bool ShowEdit
        {
            get; set;
        }

        public bool ShowReminder
        {
            get; set;
        }

        public bool ShowDismiss
        {
            get; set;
        }
        
        public List<CalendarEventData.CalendarEvent> Events
        {
            get { return _events; }
            // Replaces all child widgets, the icon map and the hit rectangles; a null value leaves
            // the widget empty and requests no new height.
            set
            {
                CanvasHelper.ClearChildren(this);

                _actionViews.Clear();
                _eventBounds.Clear();
                
                var count = value?.Count ?? 0;
                _events = value;
                if (_events == null)
                {
                    return;
                }

                // Sorts the caller's own list in place, latest StartDateTime first, because the
                // comparison is reversed (second compared with first).
                _events.Sort((first, second) =>
                {
                    return second.StartDateTime.CompareTo(first.StartDateTime);
                });

                // For each enabled action, one ActionIconView is added as a child and stored under
                // a key combining a per-action prefix with the event Id. Two events with the same
                // Id would make Dictionary.Add throw.
                foreach (var calEvent in _events)
                {
                    if (ShowMenus)
                    {
                        var detailsView = new ActionIconView(DecodeString("\\gs_VJ[Wn\u0003+&7\u0017\u0005\u0001V6ëìóþÑ\u0087óØÓ¨\u00AD½¾£\u009D\u009B\u0082\u0092k\"a\u007FOIBS\u00134%5", "éÝ\u0002>\u000Bí"), DecodeString("o+$5;7\u000B\t]?åáû", "\u009A¾÷élH£"));
                        // The handler captures this iteration's calEvent, so each icon acts on its
                        // own event.
                        detailsView.MouseClicked += (sender, args) =>
                        {
                            Locator.Resolve<CalendarEventCommands.ShowEventViewCommand>().ExecuteAsync(((CalendarEventData.Entity)calEvent).Id, _calendarEventsViewModel, new EventViewOptions(EventViewMode.Details));
                        };

                        AddChild(detailsView);
                        _actionViews.Add(DecodeString("\u00108\n\u001E", "ó5Jáë3\u0086±") + ((CalendarEventData.Entity)calEvent).Id, detailsView);
                    }

                    if (ShowEdit)
                    {
                        var editView = new ActionIconView(DecodeString("", ""), DecodeString("", "'\u00129\u001D××"));
                        editView.MouseClicked += (sender, args) =>
                        {
                            // Edit passes the parent view model, while the other actions pass this
                            // widget's view model.
                            Locator.Resolve<CalendarEventCommands.ShowEventEditCommand>().ExecuteAsync(((CalendarEventData.Entity)calEvent).Id, _calendarEventsViewModel.ParentViewModel);
                        };

                        AddChild(editView);
                        _actionViews.Add(DecodeString("ÒøÈÎÆÜ", "") + ((CalendarEventData.Entity)calEvent).Id, editView);
                    }

                    if (ShowReminder)
                    {
                        var reminderView = new ActionIconView(DecodeString("u@JtO%\"<w$\u0002\u001D\u001E\u0008ìú¿ÑòÇÊÑÈì\u008A¿º³\u0084\u0082\u0097¸w}dxp\u000B_]U.2*x-\n\u000C", ""), DecodeString("sGXY/#?=q5\u0003\u001B\u0014øì", "u\u0091\u0015\u000BpÏ"));
                        reminderView.MouseClicked += (sender, args) =>
                        {
                            Locator.Resolve<CalendarEventCommands.ShowEventReminderCommand>().ExecuteAsync(((CalendarEventData.Entity)calEvent).Id, _calendarEventsViewModel);
                        };

                        AddChild(reminderView);
                        _actionViews.Add(DecodeString("©lf\u007Fm{", "\u009Eð\u0014WÁTË") + ((CalendarEventData.Entity)calEvent).Id, reminderView);
                    }

                    if (ShowDismiss)
                    {
                        var dismissView = new ActionIconView(DecodeString("°\u0083\u0097»sifx3`NAR4(>{\u0015\u000E\u000B\u0016\u001D\u000C¨ÎûöÏÈÞÓü°¸§µ\u008FÆ\u008B\u009F\u008Ehe`i\u000FXAQ", "I<Y\u0006\u0015à"), DecodeString("ï«¤µ»·\u008B\u0089Ý¾kz}~mV", "\u001FQôVD°\u0096"));
                        dismissView.MouseClicked += (sender, args) =>
                        {
                            Locator.Resolve<CalendarEventCommands.ShowDismissEventCommand>().ExecuteAsync(((CalendarEventData.Entity)calEvent).Id, _calendarEventsViewModel);
                        };

                        AddChild(dismissView);
                        _actionViews.Add(DecodeString("SwVAZI2", "XvvÑ") + ((CalendarEventData.Entity)calEvent).Id, dismissView);
                    }
                }

                // Force a height update when the number of events has changed
                AdjustViewHeightIfNecessary(count != _events.Count);
                QueueDraw();
            }
        }

        /// <summary>
        /// Cleared on each Events assignment. LayoutEvent indexes it directly, so a missing key
        /// throws KeyNotFoundException rather than skipping the icon.
        /// </summary>
        private Dictionary<string, ActionIconView> _actionViews =
            new Dictionary<string, ActionIconView>();

        /// <summary>
        /// Rebuilt on every layout pass, whether measuring or drawing; GetEventAt finds nothing
        /// until the first pass has run.
        /// </summary>
        private Dictionary<CalendarEventData.CalendarEvent, Rectangle> _eventBounds =
            new Dictionary<CalendarEventData.CalendarEvent, Rectangle>();
        
        public CalendarEventsWidget(List<CalendarEventData.CalendarEvent> events, CalendarEventsViewModel calendarEventsViewModel, bool simplifiedView)
        {
            _calendarEventsViewModel = calendarEventsViewModel;
            _simplifiedView = simplifiedView;
            // The view model and the simplified flag are set first because the Events setter can
            // run a layout pass that reads both.
            Events = events;

            ButtonPressed += (sender, e) =>
            {
                // The press is marked handled even when it misses every event.
                e.Handled = true;

                var clickedEvent = GetEventAt(e.Position);
                if (clickedEvent == null)
                {
                    return; // nothing to do
                }

                if (e.Button == PointerButton.Right)
                {
                    // Context menus open only for the view model that the calendar context marks
                    // as active; otherwise the press is logged and ignored.
                    if (CalendarEventsContext.ActiveViewModel != calendarEventsViewModel)
                    {
                        Logger.Write(SafeFormat.Format(DecodeString("5íý°ó÷ÖÜßÛ¸¡¡±ý\u0087\u0084\u009C\u008Ddp{6pAEG\u0019\"\"-4)\u0010\u000FQ\u000C\u0017ã\u00ADõøÖÀÆÒ\u009E±\u00AD±ú\u0085\u0087\u008A\u0085Ýkcg:BG]DX7;=7\u0004G\u001A\u001A\\÷âô¸ðÄÇÑØ¶é²²·\u008B\u008BÓ\u0099n`s|{A\u000C\\To", "9ëëjt\u0005ûÝu")), 119);
                        return;
                    }
                    
                    // The id tells the menu's commands which event the menu was opened on.
                    calendarEventsViewModel.ParentViewModel.Selection.ContextMenuEventId = ((CalendarEventData.Entity)clickedEvent).Id;
                    var menu = Locator.ShowSmallMenu((Widget)sender, e.X, e.Y);
                    // With non-blocking menus the id must outlive this call, so it is cleared when
                    // the menu closes; otherwise it is cleared right after ShowSmallMenu returns.
                    if (PlatformInfo.HasNonBlockingMenus)
                    {
                        menu.Closed += (menuSender, menuArgs) =>
                        {
                            calendarEventsViewModel.ParentViewModel.Selection.ContextMenuEventId = null;
                        };
                    }
                    else
                    {
                        calendarEventsViewModel.ParentViewModel.Selection.ContextMenuEventId = null;
                    }
                }
                else if (e.MultiplePress == 2)
                {
                    // The id is set only around the call. ExecuteAsync isn't awaited, so the id is
                    // cleared once the call returns, not when the command finishes.
                    calendarEventsViewModel.ParentViewModel.Selection.ContextMenuEventId = ((CalendarEventData.Entity)clickedEvent).Id;
                    Locator.Resolve<CalendarEventCommands.ShowEventViewCommand>().ExecuteAsync(((CalendarEventData.Entity)clickedEvent).Id, calendarEventsViewModel, new EventViewOptions(EventViewMode.Details));
                    calendarEventsViewModel.ParentViewModel.Selection.ContextMenuEventId = null;
                }
                else
                {
                    // Any other press, including the first press of a double click, selects the
                    // event.
                    calendarEventsViewModel.SelectEvent(clickedEvent);
                }
            };
        }
        
        /// <summary>
        /// Returns the first stored rectangle that contains the point; rows are stacked with
        /// EventPadding between them, so at most one matches. Each rectangle covers only the tag,
        /// date and summary. The description drawn below and the icons lie outside it, so presses
        /// there return null.
        /// </summary>
        private CalendarEventData.CalendarEvent GetEventAt(Point position)
        {
            foreach (var entry in _eventBounds)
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
            AdjustViewHeightIfNecessary(false);
        }

        /// <summary>
        /// Recomputes the height only when the width changed or the caller forces it. The measuring
        /// pass also stores _lastWidth, which later drawing passes use as the row width instead of
        /// Bounds.Width.
        /// </summary>
        private void AdjustViewHeightIfNecessary(bool eventCountChanged)
        {
            if (_lastWidth == Bounds.Width && !eventCountChanged)
            {
                return; // the width of the widget did not change and the number of events did not change either -> it's unnecessary to update the height.
            }

            _lastWidth = Bounds.Width;
            // With a null context nothing is drawn, but child icon bounds and hit rectangles are
            // still updated.
            _height = LayoutEvents(null);
            HeightRequest = _height;
            MinHeight = _height;
            QueueDraw();
        }

        protected override void OnDraw(Context context, Rectangle dirtyRect)
        {
            // The return value is ignored here; drawing reuses _lastWidth, so the height set by
            // the last measuring pass stays in force.
            LayoutEvents(context);
        }

        /// <summary>
        /// Returns Padding + the sum of row heights + EventPadding between rows + Padding. Example:
        /// rows of 20 and 30 move top through 5, 35 and 75, giving 75 + 5 - 10 = 70. With no events
        /// it returns 5 + 5 - 10 = 0.
        /// </summary>
        private double LayoutEvents(Context context)
        {
            double left = Padding;
            double top = Padding;
            // Padding is taken off both sides.
            double width = _lastWidth - Padding - Padding;

            if (_events != null)
            {
                foreach (var calendarEvent in _events)
                {
                    double eventHeight = LayoutEvent(context, calendarEvent, left, top, width);
                    top += eventHeight + EventPadding;
                }
            }

            return top + Padding - EventPadding;
        }

        /// <summary>
        /// Caps the date column width; reaching the cap also triggers a substring replacement in
        /// the date text.
        /// </summary>
        private const int MaxWidthStringLocalDate = 180;

        private const int ActionsSize = 24;

        private const int TagSize = 10;

        private const int PaddingBetweenActions = 10;

        private const int EventPadding = 10;

        private const int Padding = 5;
        
        private double _lastWidth;
        private double _height;

        /// <summary>
        /// Returns the row height: the taller of the date and summary texts, plus the description
        /// height when there is one. The width left for text is width minus 10, minus the tag and
        /// its two gaps (30), minus 24 per enabled icon. For example, width 400 with all four icons
        /// gives 400 - 10 - 30 - 96 = 264.
        /// </summary>
        private double LayoutEvent(Context context, CalendarEventData.CalendarEvent calendarEvent, double left, double top, double width)
        {
            double available = width;
            available -= PaddingBetweenActions;
            available -= TagSize + PaddingBetweenActions * 2;
            if (ShowMenus)
            {
                available -= ActionsSize;
            }

            if (ShowEdit)
            {
                available -= ActionsSize;
            }

            if (ShowReminder)
            {
                available -= ActionsSize;
            }

            if (ShowDismiss)
            {
                available -= ActionsSize;
            }

            var height = 0d;
            var x = left;
            var y = top;

            if (context != null)
            {
                // Draw a square depicting the color of the calendar event
                var tagRectangle = new Rectangle(x, y + 3, TagSize, TagSize);
                // The tag sits 3 below the row top with rounded corners; the path is filled, then
                // stroked in a darker shade of the same colour.
                context.RoundRectangle(tagRectangle, 2);
                var tagColor = ThemeColors.DefaultEventColor;
                if (calendarEvent.Color.HasValue)
                {
                    tagColor = ColorHelper.FromValue(calendarEvent.Color.Value);
                }

                context.SetColor(tagColor);
                context.FillPreserve();
                context.SetColor(ColorHelper.Darken(tagColor));
                context.Stroke();

                // Dismissed events are displayed crossed over
                if (calendarEvent.IsDismissed)
                {
                    tagColor = ColorHelper.GetContrastColor(tagColor);
                    // Inset by one so the cross stays inside the border; it is drawn in a contrast
                    // colour of the tag.
                    tagRectangle = tagRectangle.Inflate(-1, -1);

                    context.MoveTo(tagRectangle.Left, tagRectangle.Top);
                    context.LineTo(tagRectangle.Right, tagRectangle.Bottom);

                    context.MoveTo(tagRectangle.Right, tagRectangle.Top);
                    context.LineTo(tagRectangle.Left, tagRectangle.Bottom);

                    context.SetColor(tagColor);
                    context.Stroke();
                }
            }

            // Advances past the tag and its gap; the value equals TagSize + PaddingBetweenActions,
            // the same indent the description uses.
            x += 10 + 10;

            // Draw the date
            var layout = new TextLayout();
            layout.Font = Font.WithWeight(FontWeight.Bold);
            // Half the available text width, at most 180; with the 264 above that is 132.
            layout.Width = Math.Min(available * 0.5, MaxWidthStringLocalDate);

            var dateText = CalendarEventsHelper.GetDisplayedDateTimeString(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, withTime: false, withDayOfTheWeek: true, withDate: true);
            // True only when available is at least 360, since only then does half of it reach the
            // cap.
            if (layout.Width == MaxWidthStringLocalDate)
            {
                dateText = dateText.Replace(DecodeString("^ₖ¬", "VPÉ\u000E«"), DecodeString("Á\u20FBå", "ÂxXN©ç_\u008A"));
            }

            layout.Text = dateText;

            // height starts at 0, so after this line it is the date height.
            height = Math.Max(layout.GetSize().Height, height);

            if (context != null)
            {
                context.SetColor(ThemeColors.Text);
                context.DrawTextLayout(layout, x, y);
            }

            x += layout.Width + 10;

            // We display the source if necessary
            var summaryWidth = available - (layout.Width + 10);
            layout.Dispose();

            layout = new TextLayout();

            // The summary gets what remains after the date column and a 10 gap: 264 - (132 + 10) =
            // 122 in the example.
            var summary = calendarEvent.Summary;
            // In simplified view, the event's source name is looked up through the view model's
            // Brain and placed before the summary, joined by a separator when the summary is
            // non-empty. This is skipped when the event has no SourceId or the name equals the
            // summary.
            if (_simplifiedView)
            {
                if (calendarEvent.SourceId != null)
                {
                    string sourceName = ((ISourceNameResolver)_calendarEventsViewModel.Brain).GetSourceName(new SourceRequests.SourceNameRequest(calendarEvent.SourceId.Value, calendarEvent.SourceType, SourceRequests.NameFormat.Default)).Item;
                    if (sourceName != summary)
                    {
                        summary = sourceName + (summary.Length > 0 ? DecodeString("ÅÁÓ", "") + summary : string.Empty);
                    }
                }
            }

            layout.Text = summary;
            layout.Font = Font;
            layout.Width = summaryWidth;
            height = Math.Max(layout.GetSize().Height, height);

            if (context != null)
            {
                context.SetColor(ThemeColors.Text);
                context.DrawTextLayout(layout, x, y);
            }

            // x now marks where the icons start, after the summary column and a 10 gap.
            x += layout.Width + 10;
            layout.Dispose();
            
            // We save the size, this is later used for hit testing (when the user clicks on the view, we need to know whether it hit the event)
            var eventRectangle = new Rectangle(left, top, x - left, height);
            // Keyed by the event object and overwritten on each pass, so measuring and drawing at
            // an unchanged width leave the same rectangle.
            _eventBounds[calendarEvent] = eventRectangle;

            ActionIconView actionView;
            // Icons are placed in a fixed order at the row's top, each 24 square, with no gap
            // between them.
            if (ShowMenus)
            {
                actionView = _actionViews[DecodeString("", "\u009EÝ2¤¦Rb·ÜíGMós\u0017") + ((CalendarEventData.Entity)calendarEvent).Id.ToString()];
                CanvasHelper.SetChildBounds(this, actionView, new Rectangle(x, y, ActionsSize, ActionsSize));
                x += ActionsSize;
            }

            if (ShowEdit)
            {
                actionView = _actionViews[DecodeString("<\u001Aêèàþ", "") + ((CalendarEventData.Entity)calendarEvent).Id.ToString()];
                CanvasHelper.SetChildBounds(this, actionView, new Rectangle(x, y, ActionsSize, ActionsSize));
                x += ActionsSize;
            }

            if (ShowReminder)
            {
                actionView = _actionViews[DecodeString("", "") + ((CalendarEventData.Entity)calendarEvent).Id.ToString()];
                CanvasHelper.SetChildBounds(this, actionView, new Rectangle(x, y, ActionsSize, ActionsSize));
                x += ActionsSize;
            }

            if (ShowDismiss)
            {
                actionView = _actionViews[DecodeString("`BAT)4=", "") + ((CalendarEventData.Entity)calendarEvent).Id.ToString()];
                CanvasHelper.SetChildBounds(this, actionView, new Rectangle(x, y, ActionsSize, ActionsSize));
                x += ActionsSize;
            }

            // The description runs below the main line, indented like the date and 20 narrower
            // than available (244 in the example), in the secondary text colour. Its height is
            // added only after the hit rectangle has been stored.
            if (!string.IsNullOrEmpty(calendarEvent.Description))
            {
                layout = new TextLayout();
                layout.Text = calendarEvent.Description;
                layout.Font = Font;
                layout.Width = available - PaddingBetweenActions * 2;

                if (context != null)
                {
                    context.SetColor(ThemeColors.SecondaryText);
                    context.DrawTextLayout(layout, left + TagSize + PaddingBetweenActions, top + height);
                }

                height += layout.GetSize().Height;

                layout.Dispose();
            }

            return height;
        }

        /// <summary>
        /// Each character is XORed with (seed + index * 7) % 255, where seed is the sum of the
        /// key's first four characters truncated to a char, so the key needs at least four
        /// characters. For a seed of 400, index 0 uses 145 and index 1 uses 152. These values stay
        /// below 255, so only the low eight bits of a character change. Since XOR is its own
        /// inverse, applying it again with the same key restores the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var characters = text.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ ((seed + index * 7) % 255));
            }

            return new string(characters);
        }
        
        /// <summary>
        /// The logger name comes from DecodeString when the type is initialized.
        /// </summary>
        private static readonly ILogger Logger =
            LogManager.GetLogger(DecodeString(" \u0013çËâö÷Ë\u0082÷ß²£»¹\u00ADÊ¨\u0093\u0095dfkwoa]WW4\u000B'&(4\u0003\u0015\u001F\u001Aò", "îXý/"));
    }
}
