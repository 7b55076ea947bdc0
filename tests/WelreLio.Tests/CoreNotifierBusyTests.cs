using System;
using System.Collections.Generic;
using WelreLio.Core;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreNotifierBusyTests
    {
        // The user-interaction service reports busy when the first job starts and idle only when the last one ends;
        // a job ended twice, or one never started, changes nothing.
        [Fact]
        public void Busy_IsReportedOnFirstStartAndIdleOnLastEnd()
        {
            var service = new UserInteractionService();
            var reports = new List<bool>();
            service.BusyStateChanged += (sender, busy) => reports.Add(busy);
            Guid first = Guid.NewGuid(), second = Guid.NewGuid();

            service.SetBusy(first, true);
            service.SetBusy(second, true);
            service.SetBusy(first, false);
            service.SetBusy(first, false);
            service.SetBusy(Guid.NewGuid(), false);
            Assert.Equal(new[] { true }, reports);

            service.SetBusy(second, false);
            Assert.Equal(new[] { true, false }, reports);
        }
    }
}
