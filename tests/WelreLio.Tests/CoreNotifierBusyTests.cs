using System;
using System.Collections.Generic;
using Xunit;
using Notifier = WelreLio.___xx_x_x_x_x__xx____x__.___x_xx_x__xx__x___xx__x;

namespace WelreLio.Tests
{
    public class CoreNotifierBusyTests
    {
        // The notifier reports busy when the first job starts and idle only when the last one ends;
        // a job ended twice, or one never started, changes nothing.
        [Fact]
        public void Busy_IsReportedOnFirstStartAndIdleOnLastEnd()
        {
            var notifier = new Notifier();
            var reports = new List<bool>();
            notifier.__xx_x___x_______xx_x___ += (sender, busy) => reports.Add(busy);
            Guid first = Guid.NewGuid(), second = Guid.NewGuid();

            notifier._xxx__xxxx__x_x_x___x_x(first, true);
            notifier._xxx__xxxx__x_x_x___x_x(second, true);
            notifier._xxx__xxxx__x_x_x___x_x(first, false);
            notifier._xxx__xxxx__x_x_x___x_x(first, false);
            notifier._xxx__xxxx__x_x_x___x_x(Guid.NewGuid(), false);
            Assert.Equal(new[] { true }, reports);

            notifier._xxx__xxxx__x_x_x___x_x(second, false);
            Assert.Equal(new[] { true, false }, reports);
        }
    }
}
