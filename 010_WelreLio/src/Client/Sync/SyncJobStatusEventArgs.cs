using System;
using WelreLio.Core;
using WelreLio.Core.Model;

namespace WelreLio.Client.Sync
{
    /// <summary>
    /// Simplified sync job progress data for the UI.
    /// </summary>
    public class SyncJobStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Identifies the sync job this progress belongs to, so the UI can tell updates from
        /// different jobs apart.
        /// </summary>
        public Guid SyncId { get; }

        /// <summary>
        /// Lets the UI route progress to the matching brain when several bases sync.
        /// </summary>
        public Guid BrainId { get; }

        /// <summary>
        /// Current status of the overall sync.
        /// </summary>
        public ClientSyncJobStatus Status { get; }

        /// <summary>
        /// Current progress of the overall sync.
        /// </summary>
        public int OverallProgress { get; }

        /// <summary>
        /// Current progress indicator of the sub progress.
        /// </summary>
        public NotificationProgressIndicator SubProgressIndicator { get; }

        /// <summary>
        /// Current progress of the sub status.
        /// </summary>
        public int SubProgress { get; }

        /// <summary>
        /// SyncType. If we have a valid sync job.
        /// </summary>
        public SyncJobType SyncJobType { get; }

        /// <inheritdoc />
        public SyncJobStatusEventArgs(Guid syncId, Guid brainId, ClientSyncJobStatus status, int overallProgress, NotificationProgressIndicator subProgressIndicator, int subProgress, SyncJobType syncJobType)
        {
            // All values are set once here; the args are immutable after construction.
            SyncId = syncId;
            BrainId = brainId;
            Status = status;
            OverallProgress = overallProgress;
            SubProgressIndicator = subProgressIndicator;
            SubProgress = subProgress;
            SyncJobType = syncJobType;
        }
    }
}
