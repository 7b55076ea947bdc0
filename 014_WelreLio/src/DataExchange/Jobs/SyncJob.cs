/*
 * Carries one sync run's fixed source, target, job identity and settings, all set once in the
 * constructor.
 */
using DataExchangeModels;

namespace WelreLio.DataExchange.Jobs;

public sealed class SyncJob : IDataExchangeJob, IDataExchangeLoggable
{
    public DataExchangeSettings Settings { get; }
    public System.Guid             JobId { get; }
    public SyncPoint SyncPoint { get; }
    public System.Guid             SourceId { get; }
    public System.Guid             TargetId { get; }

    public SyncJob(System.Guid sourceId, System.Guid targetId,
                 string name, System.Guid jobId,
                 DataExchangeSettings settings)
    {
        Settings = settings;
        JobId = jobId;
        // The time is read in UTC during construction, so the new sync point marks when this job
        // object was created.
        SyncPoint = new SyncPoint
                                   { NewSyncPointDateTime = System.DateTime.UtcNow };
        SourceId = sourceId;
        TargetId = targetId;
    }
}
