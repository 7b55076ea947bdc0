using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Calendar.Recurrence;
using WelreLio.Core.Model;
using WelreLio.Client;
using WelreLio.Core.Entities;
using Xunit;

namespace WelreLio.Tests
{
    public class CalendarTests
    {
        // An event created for a brain and kept in the client's event cache is listed for the day it falls on;
        // the cache compares strictly, so an event ending when the next day begins is not listed for that day.
        [Fact]
        public void CreatedEvent_IsListedForItsDayOnly()
        {
            var calendarEvent = CalendarEvent.CreateNew(Guid.NewGuid(), Guid.NewGuid());
            calendarEvent.Summary = "Dentist";
            calendarEvent.LocalStartDateTime = new DateTime(2026, 3, 10, 22, 0, 0);
            calendarEvent.LocalEndDateTime = new DateTime(2026, 3, 11, 0, 0, 0);

            var cache = new CalendarEventCache();
            var march = new DateTime(2026, 3, 1).ToUniversalTime();
            cache.AddRange(new List<CalendarEvent> { calendarEvent }, march, march.AddMonths(1));

            var day = new DateTime(2026, 3, 10).ToUniversalTime();
            Assert.Same(calendarEvent, Assert.Single(cache.GetCalendarEvents(day, day.AddDays(1))));
            Assert.Empty(cache.GetCalendarEvents(day.AddDays(1), day.AddDays(2)));
        }

        // A range that reaches past both ends of what the cache covers is asked for whole, so no earlier events are missed.
        [Fact]
        public void RangeAroundTheCoveredMonth_IsQueriedWhole()
        {
            var cache = new CalendarEventCache();
            var march = new DateTime(2026, 3, 1).ToUniversalTime();
            cache.AddRange(new List<CalendarEvent>(), march, march.AddMonths(1));

            cache.GetRequiredQueryRange(march.AddMonths(-1), march.AddMonths(2), out var start, out var end);

            Assert.Equal(march.AddMonths(-1), start);
            Assert.Equal(march.AddMonths(2), end);
        }

        // A repeating event is listed once per day its rule names: weekly on Monday and Wednesday, four times, gives the
        // two days of the first week and of the next; each occurrence keeps the event's length and points back to it,
        // and a range asks only for the occurrences that overlap it.
        [Fact]
        public void WeeklyEvent_IsListedOnItsDaysUntilItsCountIsReached()
        {
            var meeting = CalendarEvent.CreateNew(Guid.NewGuid(), Guid.NewGuid());
            meeting.LocalStartDateTime = new DateTime(2026, 3, 2, 9, 0, 0); // a Monday
            meeting.LocalEndDateTime = new DateTime(2026, 3, 2, 10, 30, 0);
            var rule = new RecurrenceRule { Frequency = RecurrenceFrequency.Weekly, EndType = RecurrenceEndType.Count, Count = 4 };
            rule.DaysOfWeek.Add(DayOfWeek.Monday);
            rule.DaysOfWeek.Add(DayOfWeek.Wednesday);

            var march = new DateTime(2026, 3, 1).ToUniversalTime();
            var all = rule.GetOccurrences(meeting, march, march.AddMonths(1)).ToList();

            Assert.Equal(new[] { 2, 4, 9, 11 }, all.Select(occurrence => occurrence.LocalStartDateTime.Day));
            Assert.All(all, occurrence =>
            {
                Assert.Equal(TimeSpan.FromMinutes(90), occurrence.LocalEndDateTime - occurrence.LocalStartDateTime);
                Assert.Equal(meeting.Id, occurrence.RecurringEventId);
            });

            var secondWeek = new DateTime(2026, 3, 8).ToUniversalTime();
            Assert.Equal(new[] { 9, 11 }, rule.GetOccurrences(meeting, secondWeek, secondWeek.AddDays(7)).Select(occurrence => occurrence.LocalStartDateTime.Day));
        }
    }
}
