using System;
using System.Collections.Generic;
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
    }
}
