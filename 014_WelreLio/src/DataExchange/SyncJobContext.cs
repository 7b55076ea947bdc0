/*
 * Takes a sync job's brain id, job id, filter and location once at construction and adds whether
 * the run is a full sync. It serves as the loggable whose BrainId and JobId prefix data exchange
 * log messages.
 */
namespace WelreLio.DataExchange
{
    using Newtonsoft.Json;
    using System;

    public class SyncJobContext : IDataExchangeLoggable
    {
        public Guid JobId { get; }

        public Guid BrainId { get; }

        public bool IsFullSync { get; }

        public SyncFilter Filter { get; }

        public BrainLocation Location { get; }

        public SyncJobContext(ISyncJob job, bool isFullSync)
        {
            this.BrainId = job.BrainId;
            this.JobId = job.JobId;
            this.IsFullSync = isFullSync;
            this.Filter = job.Filter;
            this.Location = job.Location;
        }
    }
}
