/*
 * Shared base for timeline actions that exposes the active window's timeline model and view state
 * and resolves which event is selected. The selection comes from the timeline model, or from the
 * open event properties window when the timeline has none. LinkSelectedEvent uses that id to link
 * a thought both in the open editor and in the stored calendar event.
 */
using System;
using WelreLio.Core;
using WelreLio.Core.Calendar;
using WelreLio.Common.Entities;

namespace WelreLio.Desktop.Actions
{
    public abstract class TimelineAction : BrainAction
    {
        protected bool IsTimelineAvailable => BrainAction.HasBrain && BrainAction.ActiveWindow.IsTimelineShown;

        /// <summary>
        /// Null only when neither the timeline nor an open properties window supplies an event.
        /// </summary>
        protected Guid? SelectedEventId
        {
            get
            {
                var eventId = BrainAction.ActiveWindow.Timeline.Model.SelectedEventId;
                if (!eventId.HasValue) {
                    var propertiesWindow = OpenPropertiesWindow;
                    if (propertiesWindow != null) {
                        eventId = propertiesWindow.EventId;
                    }
                }

                return eventId;
            }
        }

        protected TimelineModel Model => BrainAction.ActiveWindow.Timeline.Model;

        protected TimelineViewState ViewState => BrainAction.ActiveWindow.Timeline.ViewState;

        protected EventPropertiesWindow OpenPropertiesWindow => EventPropertiesRegistry.Current;

        /// <summary>
        /// Gives the open properties window only if it edits the selected event. When the timeline
        /// has no selection, the selected id falls back to this same window's id, so the two match.
        /// </summary>
        protected EventPropertiesWindow SelectedEventPropertiesWindow
        {
            get
            {
                var propertiesWindow = OpenPropertiesWindow;
                if (propertiesWindow != null) {
                    if (propertiesWindow.EventId != SelectedEventId.Value) {
                        propertiesWindow = null;
                    }
                }

                return propertiesWindow;
            }
        }

        /// <summary>
        /// Requires a selected event, since the id is read with Value.
        /// </summary>
        protected void LinkSelectedEvent(Guid thoughtId, CalendarEvent.ThoughtKind kind)
        {
            var calendarEvent = ((Brain)BrainAction.ActiveBrain).GetTimelineItem(SelectedEventId.Value).CalendarEvent;
            var propertiesWindow = SelectedEventPropertiesWindow;
            if (propertiesWindow != null) {
                propertiesWindow.SetLinkedThought(thoughtId, kind);
            }

            // The open editor is updated even when the item has no calendar event; only the stored
            // change is skipped then.
            if (calendarEvent != null) {
                var update = CalendarEventUpdate.LinkThought(thoughtId, kind);
                ((Brain)BrainAction.ActiveBrain).ModifyCalendarEvent(calendarEvent, update, CalendarEventUpdateMode.Linked);
            }
        }
    }
}
