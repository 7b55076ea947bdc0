/*
 * Base for timeline commands. It exposes the main view's timeline controller and state, and tells
 * whether the timeline is usable. It resolves which thought is selected, from the timeline or else
 * from the active event editor. ApplyEventChange pushes one property change to both the matching
 * editor and the stored calendar event.
 */
using System;
using Model = WelreLio.Core.Model;
using WelreLio.Client.Timeline;

namespace WelreLio.Desktop.Commands
{
    public abstract class TimelineCommand : BrainCommand
    {
        protected bool IsTimelineAvailable
        {
            get
            {
                return BrainCommand.HasActiveBrain
                    && BrainCommand.MainView.IsTimelineVisible;
            }
        }

        /// <summary>
        /// Prefers the timeline's selection. When the timeline has none, it falls back to the
        /// active editor's thought. It is null when neither exists.
        /// </summary>
        protected Guid? SelectedThoughtId
        {
            get
            {
                return BrainCommand.MainView.TimelinePanel.Timeline.SelectedThoughtId 
                    ?? ActiveEventEditor?.ThoughtId;
            }
        }

        protected TimelineController Timeline
        {
            get { return BrainCommand.MainView.TimelinePanel.Timeline; }
        }

        protected TimelineState TimelineState
        {
            get { return BrainCommand.MainView.TimelinePanel.State; }
        }

        protected EventEditor ActiveEventEditor
        {
            get { return EditorRegistry.ActiveEventEditor; }
        }

        /// <summary>
        /// Returns the active editor only when it is editing the selected thought; otherwise it
        /// returns null.
        /// </summary>
        protected EventEditor SelectedEventEditor
        {
            get
            {
                EventEditor result = ActiveEventEditor;
                if (result?.ThoughtId != SelectedThoughtId)
                    result = null;
                return result;
            }
        }

        /// <summary>
        /// Needs a selected thought, because Value throws when SelectedThoughtId is null. The open
        /// editor is updated first. The model is updated only if the thought has a calendar event,
        /// using future-exception recurrence mode.
        /// </summary>
        protected void ApplyEventChange(Guid itemId,
            Model.CalendarEvent.EventProperty property)
        {

            var calendarEvent = BrainCommand.Brain.GetThought(SelectedThoughtId.Value).CalendarEvent;

            SelectedEventEditor?.ApplyChange(itemId, property);

            if (calendarEvent != null)
            {
                Model.EventChange change =
                    Model.EventChange.Create(itemId, property);

                BrainCommand.Brain.UpdateCalendarEvent(
                    calendarEvent, change,
                    Model.RecurrenceUpdateMode.ModifyExceptionForFuture);
            }
        }
    }
}
