/*
 * Actions on a single timeline event. The dismiss action appears only when the selected event's
 * reminder is due, and it records the dismissal, first turning a virtual event into a stored one.
 * The properties action replaces any open properties window and places the new one docked near the
 * map selection, centred, or above the event on the timeline. The create action starts a one-hour
 * temporary event at the next whole hour and links it to the active thought.
 */
using System;
using Xwt;
using WelreLio.Core;
using WelreLio.Common;
using WelreLio.Common.Entities;

namespace WelreLio.Desktop.Actions
{
    [Action("Timeline.DismissEvent")]
    public class DismissEventAction : TimelineAction
    {
        /// <summary>
        /// Hidden when nothing is selected; otherwise visible only while the event's reminder is
        /// due at the local current time.
        /// </summary>
        public override bool IsVisible(ActionContext context)
        {
            if (!SelectedEventId.HasValue) {
                return false;
            }

            var eventId = SelectedEventId.Value;
            var calendarEvent = ((Brain)BrainAction.ActiveBrain)
            .GetTimelineItem(eventId).CalendarEvent;
            return Brain.IsReminderDue(calendarEvent, DateTime.Now);
        }

        public override bool ShowInMenu => false;

        public override bool ShowInToolbar => false;

        protected override void Execute(ActionContext context)
        {
            Execute(SelectedEventId.Value, BrainAction.ActiveWindow);
        }

        public void Execute(Guid eventId,
        BrainWindow window)
        {
            var calendarEvent = ((Brain)window.Brain)
            .GetTimelineItem(eventId).CalendarEvent;
            // A virtual event is stamped with the UTC dismiss time and added as a real event. The
            // returned instance, not the virtual one, then receives the dismiss update.
            if (calendarEvent.IsVirtual) {
                calendarEvent.ReminderDismissDateTime = DateTime.UtcNow;
                calendarEvent = ((Brain)window.Brain)
                .AddVirtualCalendarEvent(calendarEvent);
            }

            ((Brain)window.Brain).ModifyCalendarEvent(calendarEvent,
            CalendarEventUpdate.Dismiss, CalendarEventUpdateMode.Default);
        }
    }

    [Action("Timeline.ShowEventProperties")]
    public class ShowEventPropertiesAction : TimelineAction
    {
        public override bool IsVisible(ActionContext context)
        {
            return SelectedEventId.HasValue;
        }

        public override bool ShowInToolbar => false;

        protected override void Execute(ActionContext context)
        {
            Execute(SelectedEventId.Value, BrainAction.ActiveWindow, context);
        }

        public void Execute(Guid eventId,
        BrainWindow window, ActionContext context)
        {
            // At most one properties window stays open, because any existing one is closed before
            // the new one is built.
            var propertiesWindow = OpenPropertiesWindow;
            if (propertiesWindow != null) {
                propertiesWindow.CloseWindow(false);
            }

            propertiesWindow = new EventPropertiesWindow(App.MainWindow.Content,
            window.Brain, window.Timeline,
            eventId);

            // Docked placement needs an active view with a dock name; without one, a docked
            // request falls through to the timeline branch.
            if (context.EventPropertiesMode == EventPropertiesMode.Docked
            && BrainAction.ActiveView != null && !string.IsNullOrEmpty(BrainAction.ActiveView.DockName))
            {
                var viewLocation = Platform.Services.GetScreenLocation(BrainAction.ActiveView);

                var location = default(Point);
                // X comes from the selection's start bounds and Y from its end bounds, both offset
                // by the view's screen position. The window is then fitted to the main window's
                // screen.
                location.X = viewLocation.X + BrainAction.ActiveMapView.ToViewRect(BrainAction.ActiveMapView.Selection.StartBounds).Location.X;
                location.Y = viewLocation.Y + BrainAction.ActiveMapView.ToViewRect(BrainAction.ActiveMapView.Selection.EndBounds).Location.Y;

                propertiesWindow.Location = location;
                propertiesWindow.FitToScreen(App.MainWindow.Screen);
                propertiesWindow.Show();
            }
            else if (context.EventPropertiesMode == EventPropertiesMode.Popup) {
                propertiesWindow.ShowCentered();
            }
            else {
                var location = Platform.Services.GetScreenLocation(window.Timeline);
                double? eventX = window.Timeline.Model.GetEventX(eventId);

                if (eventX.HasValue && window.IsTimelineShown) {
                    // Centres the window on the event, clamped to the timeline's edges. With the
                    // timeline at x 100, width 1000, a window width of 300 and the event at 50,
                    // the candidate 0 is raised to 100, and the upper limit is 800.
                    location.X = Math.Min(Math.Max(location.X,
                    location.X + eventX.Value - propertiesWindow.Width / 2),
                    location.X + window.Timeline.ScreenBounds.Width - propertiesWindow.Width);
                    // Moving Y up by the window height places the window above the timeline's top
                    // edge.
                    location.Y -= propertiesWindow.Height;
                    propertiesWindow.Location = location;
                    propertiesWindow.Show();
                }
                else {
                    // Used when the event has no x position on the timeline or the timeline is
                    // hidden.
                    propertiesWindow.ShowCentered();
                }
            }
        }
    }

    [Action("Timeline.CreateEventForActionItem")]
    public class CreateEventForActionItemAction : TimelineAction
    {
        public override bool IsEnabled(ActionContext context)
        {
            return BrainAction.HasActiveThought
            && Platform.CalendarAvailable;
        }

        protected override void Execute(ActionContext context)
        {
            // Start is the next whole hour: at 14:35 it is today plus 15 hours, which is 15:00,
            // and at 23:10 it becomes midnight of the next day. The event lasts one hour.
            var start = DateTime.Now.Date + TimeSpan.FromHours(DateTime.Now.Hour + 1);
            var eventId = Model.CreateTemporaryEvent(Localization
            .GetString(Decode("ÌöËÈØÒ¬¬þ\u0099»\u0092©\u0085\u009Fl}", "Rt\u0001Ð«f"), 0, false), null,
            start, start + TimeSpan.FromHours(1), false);

            Model.PendingEventId = eventId;
            var propertiesWindow = new EventPropertiesWindow(
            BrainAction.ActiveWindow,
            BrainAction.ActiveBrain,
            BrainAction.ActiveWindow.Timeline, eventId);

            propertiesWindow.SetLinkedThought(
            BrainAction.ActiveThought.Id,
            BrainAction.ActiveThought.Kind);
            propertiesWindow.ShowCentered();
        }

        /// <summary>
        /// XORs each character with a value seeded from the first four key characters, stepping by
        /// 7 per index, mod 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++) {
                array[i] = (char)((int)(array[i]) ^ (int)(c + i * 7) % 255);
            }

            return new string(array);
        }
    }
}
