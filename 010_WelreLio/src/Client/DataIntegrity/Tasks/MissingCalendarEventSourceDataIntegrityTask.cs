/*
 * Checks one calendar event during a data-integrity run and detaches it from a source thought or
 * link that no longer exists. When the source is gone, or has an unrecognized type, SourceId is
 * cleared and written with UpdateSyncable. The event is then queued for eviction through the run's
 * Evictor, and a localized message is added to the run.
 */
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.DataIntegrity.Tasks
{
	internal sealed class MissingCalendarEventSourceDataIntegrityTask : EntityDataIntegrityTask<CalendarEvent>
	{
		private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.DataIntegrity.Tasks.MissingCalendarEventSourceDataIntegrityTask");

		public override void Process(DataIntegrityRunContext runContext, CalendarEvent calendarEvent)
		{
			if (calendarEvent.SourceId != null)
			{
				bool isMissing;
				if (calendarEvent.SourceType == CalendarEvent.EntityType.Thought)
				{
					isMissing = runContext.DataConnection.Get<Thought>(calendarEvent.SourceId.Value) == null;
				}
				else if (calendarEvent.SourceType == CalendarEvent.EntityType.Link)
				{
					isMissing = runContext.DataConnection.Get<Link>(calendarEvent.SourceId.Value) == null;
				}
				else
				{
					logger.Warn(LogMessage.Create(string.Format("Unknown Calendar Event source type. Event ID: {0}.", calendarEvent.Id)));
					// An unrecognized source type is treated like a missing source, so the event
					// is detached as well.
					isMissing = true;
				}

				if (isMissing)
				{
					logger.Warn(LogMessage.Create(string.Format("Calendar Event {0} is attached to source {1}, but source thought/link is missing. Setting event's source id to null.", calendarEvent.Id, calendarEvent.SourceId.Value)));

					// SourceId.Value is read for the warning above before it is cleared here.
					calendarEvent.SourceId = null;
					runContext.DataConnection.UpdateSyncable(calendarEvent);
					runContext.Evictor.WithCalendarEvents(calendarEvent.Id);

					runContext.Messages.Add(Localization.GetText("DataIntegrity.MissingCalendarEventSource"));
				}
			}
		}
	}
}
