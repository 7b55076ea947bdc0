using System;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___
{
    // small parameter object for syncing methods 
    public class SyncParameters : IDataExchangeLoggable
    {
        public Guid JobId { get; }
        public Guid BrainId { get; }
        public bool Flag { get; }
        public BrainInfo SyncState { get; }
        public WelreLio.Core.DataExchange.DatabaseInfo ConnectionInfo { get; }

        public SyncParameters(ISyncJob syncJob, bool flag)
        {
            BrainId = syncJob.BrainId;
            JobId = syncJob.JobId;
            Flag = flag;
            SyncState = syncJob.Brain;
            ConnectionInfo = syncJob.Database;
        }
    }
}
