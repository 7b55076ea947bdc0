/*
 * Fixes a sync job's brain and job ids, its brain and database info and a full-sync flag when it
 * is created. As the loggable, it supplies the ids that prefix log entries.
 */
using System;

namespace WelreLio.Core.DataExchange
{
    public class SyncContext : IDataExchangeLoggable
    {
        public Guid JobId { get; }

        public Guid BrainId { get; }

        public bool IsFullSync { get; }

        public BrainInfo Brain { get; }

        public DatabaseInfo Database { get; }

        public SyncContext(ISyncJob job, bool isFullSync)
        {
            BrainId = job.BrainId;
            JobId = job.JobId;
            IsFullSync = isFullSync;
            Brain = job.Brain;
            Database = job.Database;
        }
    }
}
