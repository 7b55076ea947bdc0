using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

/// <summary>
/// Values run 0 to 14 without gaps, so LocalStartDateTime is the default. A new field should take
/// 15 so numbers already in use keep their meaning.
/// </summary>
public enum CalendarEventField
{
	/// <summary>
	/// Local starting datetime
	/// </summary>
	[UmbraPreserve]
	LocalStartDateTime = 0,
	/// <summary>
	/// Ending datetime
	/// </summary>
	[UmbraPreserve]
	LocalEndDateTime = 1,
	/// <summary>
	/// Local starting time
	/// </summary>
	[UmbraPreserve]
	LocalStartTime = 2,
	/// <summary>
	/// Local ending time
	/// </summary>
	[UmbraPreserve]
	LocalEndTime = 3,
	/// <summary>
	/// All day event
	/// </summary>
	[UmbraPreserve]
	IsAllDay = 4,
	/// <summary>
	/// Short description
	/// </summary>
	[UmbraPreserve]
	Summary = 5,
	/// <summary>
	/// Detailed description
	/// </summary>
	[UmbraPreserve]
	Description = 6,
	/// <summary>
	/// Location where the event occurs
	/// </summary>
	[UmbraPreserve]
	Location = 7,
	/// <summary>
	/// Event color
	/// </summary>
	[UmbraPreserve]
	Color = 8,
	/// <summary>
	/// Reminder time prior to event, in minutes
	/// </summary>
	[UmbraPreserve]
	ReminderMinutes = 9,
	/// <summary>
	/// Local datetime the reminder was dismissed
	/// </summary>
	[UmbraPreserve]
	ReminderDismissDateTime = 10,
	/// <summary>
	/// Recurrence data
	/// </summary>
	[UmbraPreserve]
	RecurrenceData = 11,
	/// <summary>
	/// Status of the event created via the STATUS iCal Property
	/// </summary>
	[UmbraPreserve]
	Status = 12,
	/// <summary>
	/// UID of the originating event that triggered the creation of this event
	/// </summary>
	[UmbraPreserve]
	SourceId = 13,
	/// <summary>
	/// Type of the originating event that triggered the creation of this event
	/// </summary>
	[UmbraPreserve]
	SourceType = 14,
}
