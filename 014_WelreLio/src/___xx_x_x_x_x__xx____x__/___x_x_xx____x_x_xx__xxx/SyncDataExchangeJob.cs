/*
 * Holds the source, target, job identifiers and settings for one data exchange job, and stamps a
 * new sync point with the current UTC time when the job is built.
 */
using System;

namespace WelreLio.___xx_x_x_x_x__xx____x__.___x_x_xx____x_x_xx__xxx
{
    public sealed class SyncDataExchangeJob : IDataExchangeJob, IDataExchangeLoggable
    {
        public _x___x__xxxx___xx__x___x Settings { get; }
        public Guid JobId { get; }
        public ___xx_xxxxxx SyncPoint { get; }
        public Guid SourceId { get; }
        public Guid TargetId { get; }

        public SyncDataExchangeJob(Guid sourceId, Guid targetId, string name, Guid jobId, _x___x__xxxx___xx__x___x settings)
        {
            Settings = settings;
            JobId = jobId;
            // Uses UTC, so the stamp does not depend on the machine's local time zone.
            SyncPoint = new ___xx_xxxxxx { NewSyncPointDateTime = DateTime.UtcNow };
            SourceId = sourceId;
            TargetId = targetId;
        }
    }
}
