/*
 * Carries the IDs and settings of one data exchange job in get-only properties, along with a sync
 * state created when the job is built.
 */
using System;

namespace WelreLio._xx__xx___xxxx_x___x____.____xx__x__xx__xx_x_x__
{
    public sealed class DataExchangeJob : IDataExchangeJob, IDataExchangeLoggable
    {
        public _x_xxxx_x_x_xxxxx___x__x Settings { get; }
        public Guid JobId { get; }
        public __xxxxxx_x_x_xx____xxx__ SyncState { get; }

        public Guid SourceId { get; }
        public Guid TargetId { get; }
        /// <summary>
        /// Arguments are stored as given, with no null or empty-Guid checks.
        /// </summary>
        public DataExchangeJob (Guid sourceId, Guid targetId, string name, Guid jobId, _x_xxxx_x_x_xxxxx___x__x settings)
        {
            Settings = settings;
            JobId = jobId;
            // Each instance gets its own sync state, with its new sync point stamped in UTC at the
            // moment of construction.
            SyncState = new __xxxxxx_x_x_xx____xxx__ { NewSyncPointDateTime = DateTime.UtcNow };
            SourceId = sourceId;
            TargetId = targetId;
        }
    }
}
