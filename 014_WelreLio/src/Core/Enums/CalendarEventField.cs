/*
 * Picks one calendar event field, numbered 0 to 14 in declared order, so casting an int in that
 * range always lands on a named member.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum CalendarEventField
    {
        [UmbraPreserve]
        LocalStartDateTime = 0,
        [UmbraPreserve]
        LocalEndDateTime = 1,
        [UmbraPreserve]
        LocalStartTime = 2,
        [UmbraPreserve]
        LocalEndTime = 3,
        [UmbraPreserve]
        IsAllDay = 4,
        [UmbraPreserve]
        Summary = 5,
        [UmbraPreserve]
        Description = 6,
        [UmbraPreserve]
        Location = 7,
        [UmbraPreserve]
        Color = 8,
        [UmbraPreserve]
        ReminderMinutes = 9,
        [UmbraPreserve]
        ReminderDismissDateTime = 10,
        [UmbraPreserve]
        RecurrenceData = 11,
        [UmbraPreserve]
        Status = 12,
        /// <summary>
        /// SourceId and SourceType close the list at 13 and 14; CalendarSourceType in this folder
        /// holds the source kinds.
        /// </summary>
        [UmbraPreserve]
        SourceId = 13,
        [UmbraPreserve]
        SourceType = 14,
    }
}
