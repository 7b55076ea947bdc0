/*
 * Numbers the fields of a calendar event from 0 to 14. The values are explicit, so each field
 * keeps its number even if members are reordered.
 */
using WelreLio.Attributes;

namespace WelreLio.Core.Model
{
    public enum CalendarEventField
    {
        /// <summary>
        /// Zero is LocalStartDateTime, so an unassigned variable of this type reads as that field
        /// rather than as no field.
        /// </summary>
        [UmbraPreserve] LocalStartDateTime = 0,
        [UmbraPreserve] LocalEndDateTime = 1,
        [UmbraPreserve] LocalStartTime = 2,
        [UmbraPreserve] LocalEndTime = 3,
        [UmbraPreserve] IsAllDay = 4,
        [UmbraPreserve] Summary = 5,
        [UmbraPreserve] Description = 6,
        [UmbraPreserve] Location = 7,
        [UmbraPreserve] Color = 8,
        [UmbraPreserve] ReminderMinutes = 9,
        [UmbraPreserve] ReminderDismissDateTime = 10,
        [UmbraPreserve] RecurrenceData = 11,
        [UmbraPreserve] Status = 12,
        [UmbraPreserve] SourceId = 13,
        [UmbraPreserve] SourceType = 14,
    }
}
