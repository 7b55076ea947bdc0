/*
 * Commands for the calendar timeline and for thought ordering, each registered under a command id
 * and built on shared base classes that read the active window's timeline, selection and event
 * popup. The timeline commands mostly check IsTimelineActive or the selected event id before doing
 * anything. Event commands either save the event through the brain or open an
 * EventPropertiesPopup, closing any popup already shown. The arrange commands store a sort order
 * as a brain setting and then refresh the view so it shows the new order.
 */
namespace WelreLio.Desktop.Commands
{
    [CommandId("Timeline.DismissEvent")]
    public class DismissEventCommand : TimelineCommand
    {
        public override bool IsEnabled(CommandContext context)
        {
            // With no event selected on the timeline or in the popup there is nothing to dismiss.
            if (!SelectedEventId.HasValue)
                return false;
            var calendarEventId = SelectedEventId.Value;
            // Enabled only while the selected event's reminder is due at the current local time.
            return WelreLio.Engine.Brain.IsReminderDue(CurrentBrain.GetCalendarItem(calendarEventId).CalendarEvent, System.DateTime.Now);
        }

        public override bool IsRecordable => false;
        public override bool RequiresFocus => false;

        protected override void Execute(CommandContext context)
        {
            // IsEnabled has already ensured an event is selected, so Value has a value here.
            Execute(SelectedEventId.Value, ActiveWindow);
        }

        public void Execute(System.Guid eventId, BrainWindow window)
        {
            var calendarEvent = window.Brain.GetCalendarItem(eventId).CalendarEvent;
            // Only virtual events get a dismiss time stamped here. For other events, only the
            // ReminderDismissed change kind marks the dismissal in the save.
            if (calendarEvent.IsVirtual)
            {
                // A virtual event needs to be saved to be dismissed. Otherwise
                // it will be shown again.
                calendarEvent.ReminderDismissDateTime = System.DateTime.UtcNow;
                // The time is set before materializing, and the event returned by MaterializeEvent
                // is what gets saved.
                calendarEvent = window.Brain.MaterializeEvent(calendarEvent);
            }
            window.Brain.SaveCalendarEvent(calendarEvent, WelreLio.Model.Entities.EventChange.ReminderDismissed, WelreLio.Model.Entities.SaveChangeHints.None);
        }
    }

    [CommandId("Timeline.ShowEventProperties")]
    public class ShowEventPropertiesCommand : TimelineCommand
    {
        public override bool IsEnabled(CommandContext context)
        {
            return SelectedEventId.HasValue;
        }

        public override bool RequiresFocus => false;

        protected override void Execute(CommandContext context)
        {
            Execute(SelectedEventId.Value, ActiveWindow, context);
        }

        public void Execute(System.Guid eventId, BrainWindow window, CommandContext context)
        {
            // The open popup is closed first so that only one properties popup exists at a time.
            var showPopup = CurrentPopup;
            if (showPopup != null)
                showPopup.CloseWindow(false);
            showPopup = new EventPropertiesPopup(DesktopApp.MainWindow.Content, window.Brain, window.MainCanvas, eventId);
            // Button placement needs a source button with a non-empty item id; otherwise the other
            // placements are tried.
            if (context.Placement == PopupPlacement.AtButton && SourceButton != null && !string.IsNullOrEmpty(SourceButton.ItemId))
            {
                var targetXY = Ui.Current.GetScreenPosition(SourceButton);
                var control = Toolbar.GetRegionBounds(Toolbar.Regions.ButtonColumn);
                var position = control.Location;
                var rowPosition = Toolbar.GetRegionBounds(Toolbar.Regions.ButtonRow).Location;
                // X adds the button column's offset to the button's screen X, and Y adds the
                // button row's offset to its screen Y.
                showPopup.Location = new Xwt.Point { X = targetXY.X + position.X, Y = targetXY.Y + rowPosition.Y };
                showPopup.FitToScreen(DesktopApp.MainWindow.Screen);
                showPopup.Show();
            }
            else if (context.Placement == PopupPlacement.Centered)
            {
                showPopup.ShowCentered();
            }
            else
            {
                var pos = Ui.Current.GetScreenPosition(window.MainCanvas);
                var targetX = window.MainCanvas.Timeline.GetEventX(eventId);
                // An event with no X on the timeline, or a hidden timeline, cannot anchor the
                // popup, so it opens centered.
                if (targetX == null || !window.IsTimelineVisible)
                {
                    showPopup.ShowCentered();
                    return;
                }
                // Centers the popup on the event, clamped within the canvas width. For canvas X
                // 100, event X 300, popup width 200 and canvas width 800: 100+300-100 = 300,
                // Max(100, 300) = 300, Min(300, 100+800-200 = 700) = 300. Min is applied last, so
                // with a popup wider than the canvas the right-hand limit wins.
                pos.X = System.Math.Min(System.Math.Max(pos.X, pos.X + targetX.Value - showPopup.Width / 2d), pos.X + window.MainCanvas.ScreenBounds.Width - showPopup.Width);
                // The popup is placed so that its bottom edge meets the canvas top.
                pos.Y = pos.Y - showPopup.Height;
                showPopup.Location = pos;
                showPopup.Show();
            }
        }
    }

    [CommandId("Timeline.CreateEventForActionItem")]
    public class CreateEventForActionItemCommand : TimelineCommand
    {
        public override bool IsAvailable(CommandContext context)
        {
            return CanEdit && Ui.CalendarEnabled;
        }

        protected override void Execute(CommandContext context)
        {
            // Rounds up to the next whole hour: at 14:35 this gives 15:00 today, and at 23:10 it
            // gives 00:00 the next day.
            var dateTime = System.DateTime.Now.Date + System.TimeSpan.FromHours(System.DateTime.Now.Hour + 1);
            // The new event lasts one hour from that start.
            var calendarEventId = Timeline.CreateEvent(WelreLio.Model.Localizer.Translate(DecodeText("", ""), 0, false), null, dateTime, dateTime + System.TimeSpan.FromHours(1), false);
            // The new id is recorded on the timeline before the popup opens for it.
            Timeline.NewEventId = calendarEventId;
            var showPopup = new EventPropertiesPopup(ActiveWindow, CurrentBrain, ActiveWindow.MainCanvas, calendarEventId);
            // The new event is linked in the popup to the active thought, using that thought's
            // link kind.
            showPopup.SetLinkedThought(ActiveThought.Id, ActiveThought.EventLinkKind);
            showPopup.ShowCentered();
        }

        static string DecodeText(string text, string key)
        {
            // The seed is the char sum of the first four key characters only; the char cast wraps
            // the sum to 16 bits.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }

    public abstract class TimelineCommand : BrainCommand
    {
        protected bool IsTimelineActive
        {
            get { return HasOpenBrain && ActiveWindow.IsTimelineVisible; }
        }

        protected System.Guid? SelectedEventId
        {
            get
            {
                // Falls back to the open popup's event when nothing is selected on the timeline
                // itself.
                var result = ActiveWindow.MainCanvas.Timeline.SelectedEventId;
                if (result == null)
                {
                    var popupItemInfo = CurrentPopup;
                    if (popupItemInfo != null)
                        result = popupItemInfo.EventId;
                }
                return result;
            }
        }

        protected WelreLio.Engine.Timelines.TimelineView Timeline
        { get { return ActiveWindow.MainCanvas.Timeline; } }

        protected TimelineViewState ViewState
        { get { return ActiveWindow.MainCanvas.TimelineViewState; } }

        protected EventPropertiesPopup CurrentPopup
        { get { return PopupManager.CurrentEventPopup; } }

        /// <summary>
        /// Returns the open popup only when it shows the selected event; otherwise null.
        /// </summary>
        protected EventPropertiesPopup SelectedEventPopup
        {
            get
            {
                var result = CurrentPopup;
                if (result != null)
                {
                    if (result.EventId != SelectedEventId.Value)
                        result = null;
                }
                return result;
            }
        }

        protected void LinkEventToThought(System.Guid thoughtId, WelreLio.Model.Entities.CalendarEvent.LinkKind linkKind)
        {
            // The link is applied to the open popup, if it shows this event, and also saved on the
            // event.
            var calendarEvent = CurrentBrain.GetCalendarItem(SelectedEventId.Value).CalendarEvent;
            var popupItemInfo = SelectedEventPopup;
            if (popupItemInfo != null)
                popupItemInfo.SetLinkedThought(thoughtId, linkKind);
            if (calendarEvent != null)
            {
                var description = WelreLio.Model.Entities.EventChange.ForLink(thoughtId, linkKind);
                // Saves with the Importance hint and a change description that carries the thought
                // id and link kind.
                CurrentBrain.SaveCalendarEvent(calendarEvent, description, WelreLio.Model.Entities.SaveChangeHints.Importance);
            }
        }
    }

    [CommandId("Timeline.ScrollToNow")]
    public class ScrollToNowCommand : TimelineCommand
    {
        public override bool IsAvailable(CommandContext context)
        {
            return IsTimelineActive;
        }

        protected override void Execute(CommandContext context)
        {
            // The date is set first because ShowRange below reads it back.
            ViewState.CurrentDate = System.DateTime.Now;
            Timeline.ScrollTo(0, 1);
            // Shows a one-day window starting at the current time.
            Timeline.ShowRange(ViewState.CurrentDate, ViewState.CurrentDate + System.TimeSpan.FromDays(1), 4);
        }
    }

    [CommandId("Timeline.ScrollLeft")]
    public class ScrollLeftCommand : TimelineCommand
    {
        public override bool IsAvailable(CommandContext context)
        {
            return IsTimelineActive;
        }

        protected override void Execute(CommandContext context)
        {
            // The canvas width divided by zoom gives one screen in timeline units; both scroll
            // commands move half of that. For width 1000 and zoom 2: jump is 500 and the offset
            // moves by 250.
            var jump = (float)(ActiveWindow.MainCanvas.Bounds.Width / Timeline.Zoom);
            Timeline.ScrollTo(Timeline.ScrollOffset + jump / 2, 1);
        }
    }

    [CommandId("Timeline.ScrollRight")]
    public class ScrollRightCommand : TimelineCommand
    {
        public override bool IsAvailable(CommandContext context)
        {
            return IsTimelineActive;
        }

        protected override void Execute(CommandContext context)
        {
            var jump = (float)(ActiveWindow.MainCanvas.Bounds.Width / Timeline.Zoom);
            // Subtracts where ScrollLeft adds, so the two commands move in opposite directions by
            // the same step.
            Timeline.ScrollTo(Timeline.ScrollOffset - jump / 2, 1);
        }
    }

    [CommandId("Timeline.DayView")]
    public class DayViewCommand : TimelineCommand
    {
        public override bool IsAvailable(CommandContext context)
        {
            return IsTimelineActive;
        }

        protected override void Execute(CommandContext context)
        {
            // The day, week, month and year commands differ only in the day count passed here: 1,
            // 7, 31 or 365.
            Timeline.SetVisibleDays(1, 1);
        }
    }

    [CommandId("Timeline.WeekView")]
    public class WeekViewCommand : TimelineCommand
    {
        public override bool IsAvailable(CommandContext context)
        {
            return IsTimelineActive;
        }

        protected override void Execute(CommandContext context)
        {
            Timeline.SetVisibleDays(7, 1);
        }
    }

    [CommandId("Timeline.MonthView")]
    public class MonthViewCommand : TimelineCommand
    {
        public override bool IsAvailable(CommandContext context)
        {
            return IsTimelineActive;
        }

        protected override void Execute(CommandContext context)
        {
            Timeline.SetVisibleDays(31, 1);
        }
    }

    [CommandId("Timeline.YearView")]
    public class YearViewCommand : TimelineCommand
    {
        public override bool IsAvailable(CommandContext context)
        {
            return IsTimelineActive;
        }

        protected override void Execute(CommandContext context)
        {
            Timeline.SetVisibleDays(365, 1);
        }
    }

    [CommandId("Timeline.GoogleCalendarSettings")]
    public class GoogleCalendarSettingsCommand : TimelineCommand
    {
        public override bool IsAvailable(CommandContext context)
        {
            // Always available, but Execute stops early unless the brain uses cloud storage.
            return true;
        }

        public override bool IsRecordable => false;

        protected override void Execute(CommandContext context)
        {
            // An informational message is shown every time, before the storage check.
            Ui.Dialogs.ShowMessage(WelreLio.Model.Localizer.Translate(DecodeText("ãÇÔÐ¬\u00ADÿ\u009F°\u0089\u008A\u0098\u009E@k}}qBLFh'=$>0\u0002\u001F].èüãó", "%x>Ë"), 0, false), WelreLio.Model.Localizer.Translate(DecodeText("", "ñöÚ\u00ADÎ£B´Ç"), 0, false), new string[] { WelreLio.Model.Localizer.Translate(DecodeText("ºuszzr\rez", "ÐH@\u009Fhi\u009F"), 0, false) });
            // For any storage method other than Cloud, a second message is shown and the settings
            // dialog is not opened.
            if (CurrentBrain.StorageInfo.StorageMethod != WelreLio.Engine.StorageMethodType.Cloud)
            {
                Ui.Dialogs.ShowMessage(WelreLio.Model.Localizer.Translate(DecodeText("áÅÒÖ®¯á\u0091²\u008B\u008C\u009E\u009CBicss@J@j%3:<2\u0004\u0019_,\u0016òáñ", "mg6\u009A"), 0, false), WelreLio.Model.Localizer.Translate(DecodeText("\u00124\u0005\u0007\u001D\u001E®ÀáúûÏÏòÙÓ££°º\u0090º\u0095\u0083\u008Aocsh\u000CjXVP\"%==\"\t\u0003\u0013\u0013àêà×ÅÂÊæÅ\u00AD©", "|{£º.\u001C\nÖÂn\u008Bß\u008CÄ¬"), 0, false), new string[] { WelreLio.Model.Localizer.Translate(DecodeText("ZjRY[Ul\u0006\u001B", "ï\u0097ÇÈw¦\u0006M &"), 0, false) });
                return;
            }
            // The dialog receives the brain's storage info and runs against the main window.
            var settings = new GoogleCalendarSettingsDialog(CurrentBrain.StorageInfo);
            settings.Run(DesktopApp.MainWindow);
        }
        static string DecodeText(string text, string key)
        {
            // Same scheme as the other DecodeText copies: a seed from four key characters and a
            // position-based XOR mask.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }

    public abstract class ArrangeCommand : BrainCommand
    {
        /// <summary>
        /// Each subclass supplies the one sort order that its command applies and checks.
        /// </summary>
        protected abstract WelreLio.Model.Entities.ThoughtSortOrder SortOrder { get; }

        /// <summary>
        /// The command identifier is the base identifier plus a decoded suffix.
        /// </summary>
        public override string Identifier => base.Identifier + DecodeText("ÈøöûÏÃÓ", "");

        public override bool IsAvailable(CommandContext context)
        {
            // Needs both an active thought and edit rights.
            return HasActiveThought && CanEdit;
        }

        static string DecodeText(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        public override bool IsChecked(CommandContext context)
        {
            // The menu item shows as checked when the brain's current order matches this command's
            // order.
            return CurrentBrain.ViewSettings.SortOrder == SortOrder;
        }

        protected override void Execute(CommandContext context)
        {
            // The order is stored as its enum name string, then the view is refreshed so it shows
            // the new order.
            CurrentBrain.SetSetting(WelreLio.Model.Entities.BrainSettingKey.ThoughtSortOrder, SortOrder.ToString());
            CurrentBrain.Plex.Refresh();
        }
    }

    [CommandId("View.Arrange.Name")]
    public class ArrangeByNameCommand : ArrangeCommand
    {
        protected override WelreLio.Model.Entities.ThoughtSortOrder SortOrder
        { get { return WelreLio.Model.Entities.ThoughtSortOrder.Name; } }
    }

    [CommandId("View.Arrange.Type")]
    public class ArrangeByTypeCommand : ArrangeCommand
    {
        protected override WelreLio.Model.Entities.ThoughtSortOrder SortOrder
        { get { return WelreLio.Model.Entities.ThoughtSortOrder.Type; } }
    }

    [CommandId("View.Arrange.DateModified")]
    public class ArrangeByDateModifiedCommand : ArrangeCommand
    {
        protected override WelreLio.Model.Entities.ThoughtSortOrder SortOrder
        { get { return WelreLio.Model.Entities.ThoughtSortOrder.DateModified; } }
    }
}
