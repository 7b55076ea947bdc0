// Gaps of the calendar entity (Core/Entities/CalendarEvent.cs, 010 Client/Migration/Migrator.cs), declared nowhere:
// the event status, the schema marker on its properties, the logger it creates, the name-based id of its recurrence
// instances, and the recurrence data reader. The logger hands on to WelreLio.Core.Memory.MyLoggerProvider (system log),
// the id to WelreLio.Sys.GuidUtility, the recurrence data to WelreLio.Core.Calendar.Recurrence.RecurrenceRule.

// The calendar entity under the name its callers in WelreLio.Core.Model, WelreLio.Client and the recurrence rules use.
global using CalendarEvent = WelreLio.Core.Entities.CalendarEvent;
// The recurrence rules outside WelreLio.Core.Model name its frequency, end and monthly mode.
global using RecurrenceFrequency = WelreLio.Core.Model.RecurrenceFrequency;
global using RecurrenceEndType = WelreLio.Core.Model.RecurrenceEndType;
global using MonthlyRecurrenceType = WelreLio.Core.Model.MonthlyRecurrenceType;
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using WelreLio.Core.Calendar.Recurrence;

namespace WelreLio.Core.Entities
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SchemaPropertyAttribute : Attribute
    {
        public bool p_IsMandotoryForSchemaFamily { get; set; }
    }
}

namespace WelreLio.Core
{
    // Confirmed and Tentative are active (CalendarEvent.IsActive); the client's Migrator (step 19, which imports
    // WelreLio.Core) turns Tentative into Confirmed.
    public enum CalendarEventStatus
    {
        Confirmed,
        Tentative,
    }

    public static class PersistentLogger
    {
        public static ILogger CreateLogger(string categoryName) => new WelreLio.Core.Memory.MyLoggerProvider().CreateLogger(categoryName);
    }

    public static class CalendarGuidExtensions
    {
        public static Guid CreateDeterministicGuid(this Guid namespaceId, string name) => WelreLio.Sys.GuidUtility.Create(namespaceId, name);
    }
}

namespace WelreLio.Core.Entities.Calendar
{
    public static class ProprietaryCalendarFormat
    {
        public static CalendarRecurrenceData CalendarEventToICalObject(string? recurrenceData) => new CalendarRecurrenceData(RecurrenceRule.FromRRule(recurrenceData ?? ""));
    }

    public sealed class CalendarRecurrenceData
    {
        private readonly RecurrenceRule rule;

        public CalendarRecurrenceData(RecurrenceRule rule) => this.rule = rule;

        // A rule the reader could not take in full (RecurrenceRule.MarkUnsupported).
        public bool HasMoreThanOneRRuleWeCannotHandle => rule.IsUnsupported;

        public IEnumerable<CalendarEvent> AppendPeriodsWithinTimeRange(CalendarEvent calendarEvent, DateTime rangeStartLocal, DateTime rangeEndLocal) => rule.GetOccurrences(calendarEvent, rangeStartLocal, rangeEndLocal);
    }
}

// The recurrence rule's end and monthly mode, declared nowhere; the three copies of the rule (Core/Calendar/Recurrence,
// Core/Model/Events, Core/FileTypes/WelreLio) name the monthly modes differently: one enum holds their names.
namespace WelreLio.Core.Model
{
    public enum RecurrenceEndType
    {
        Never,
        Count,
        Until,
    }

    public enum MonthlyRecurrenceType
    {
        DayOfMonth,
        WeekdayOfMonth,
        ByDate = DayOfMonth,
        ByWeekday = WeekdayOfMonth,
        DayOfWeek = WeekdayOfMonth,
    }
}
