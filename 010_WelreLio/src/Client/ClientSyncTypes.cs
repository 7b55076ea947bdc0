// Sync types that the client's sync code (ClientPreSyncStatus, SyncNegotiator, ClientSyncJob, SyncJobStore,
// SyncJobStatusEventArgs, the orchestrator, BrainContext) uses (EntityQuery: see EntityQueryName.cs) and that no file of the tree declares;
// members are the ones those callers use.
using System;
using System.Collections.Generic;

namespace WelreLio.Client
{
    /// <summary>The kind of sync a job runs.</summary>
    public enum SyncJobType
    {
        Sync,
        Upload,
        Download,
        Full,
        FullWithAttachments,
        FullDownload,
        DataExchange,
        // The predicted direction of a brain's sync, as ExtendedBrainInfo names it: a local brain pushes (an
        // upload), a remote one pulls (a download), a synced one goes both ways (a sync).
        ToRemote = Upload,
        ToLocal = Download,
        Both = Sync
    }

    /// <summary>How a user notification shows its progress.</summary>
    public enum NotificationProgressIndicator
    {
        None,
        Indeterminate,
        Fill,
        Stopped,
        ProgressAndValue,
        ValueAndMessage
    }
}
