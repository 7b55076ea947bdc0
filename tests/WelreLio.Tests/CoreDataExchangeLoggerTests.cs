using System;
using System.Linq;
using NLog.Targets;
using WelreLio.Core.DataExchange;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreDataExchangeLoggerTests
    {
        private sealed class Job : IDataExchangeLoggable
        {
            public Guid BrainId { get; } = Guid.NewGuid();
            public Guid JobId { get; } = Guid.NewGuid();
        }

        // A data exchange job logs through the provider's logger: the line goes to the program's log at the
        // job's level, tagged with its brain and job ids.
        [Fact]
        public void JobLogLine_CarriesBrainAndJobIdsAtItsLevel()
        {
            IDataExchangeLogger logger = ((IDataExchangeLoggerProvider)new DataExchangeLoggerProvider()).GetLogger("CoreDataExchangeLoggerTests");
            var memory = new MemoryTarget("dataexchange") { Layout = "${level}|${message}" };
            var config = NLog.LogManager.Configuration;
            config.AddRule(NLog.LogLevel.Debug, NLog.LogLevel.Fatal, memory, "CoreDataExchangeLoggerTests");
            NLog.LogManager.Configuration = config;
            var job = new Job();

            logger.Log(LogMessageType.Warn, job, "pushed 3 thoughts");

            string line = Assert.Single(memory.Logs);
            Assert.StartsWith("Warn|", line);
            Assert.Contains(job.BrainId.ToString(), line);
            Assert.Contains(job.JobId.ToString(), line);
            Assert.Contains("pushed 3 thoughts", line);
        }
    }
}
