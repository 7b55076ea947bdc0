/*
 * Holds a read-only snapshot of one sync job for a brain and user: identity, predicted and
 * negotiated job type, access context, progress counters and running state. Every setter is
 * private, so values change only through Modify. ClientSyncJobDataStore calls Modify with a
 * freshly deserialized MutableClientSyncJob after it creates or updates the stored record.
 */
using System;
using System.Collections.Generic;
using WelreLio.Client.Data;
using WelreLio.Client.Model;
using WelreLio.Client.Sync.Client;
using WelreLio.Client.Sync.Data;
using WelreLio.Client.Sync.Data.Dumps;
using WelreLio.Core;
using WelreLio.Core.DataExchange;
using WelreLio.Core.DataExchange.Server;
using WelreLio.Core.DataExchange.Server.Data;
using WelreLio.Core.DataExchange.Server.Data.Dumps;
using WelreLio.Core.Encryption;
using WelreLio.Core.Exceptions;
using WelreLio.Core.Logic.Client;
using WelreLio.Core.Logic.Server;
using WelreLio.Core.Model;
using WelreLio.Core.Request;
using WelreLio.Core.Response;
using WelreLio.Core.Sql;
using WelreLio.Core.Undo;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Sync
{
    public sealed class ClientSyncJob : ISyncJob
    {
        /// <summary>
        /// JobKey comes from the brain id and user id, so it is the same for every job of that
        /// pair, while Id is a new value for each inserted job.
        /// </summary>
        public Guid JobKey { get; private set; }
        public Guid Id { get; private set; }
        public Guid BrainId { get; private set; }
        public Guid UserId { get; private set; }
        public ClientSyncJobStatus Status { get; private set; }

        /// <summary>
        /// PredictedSyncJobType is set when the job is inserted; JobType keeps its default until a
        /// negotiation response fills it in.
        /// </summary>
        public SyncJobType PredictedSyncJobType { get; private set; }
        public SyncJobType JobType { get; private set; }

        public bool IsAutoSync { get; private set; }
        public bool IsLightSync { get; private set; }

        public EntityQuery EntityQuery { get; private set; }

        // Progress counters.
        public long BytesUploaded { get; private set; }

        public long RemoteDeltaCompressedLength { get; private set; }

        public long BytesDownloaded { get; private set; }

        public AccessContext AccessContext { get; private set; }

        public List<Guid> AttachmentsToRevert { get; private set; }

        public bool IsRunning { get; private set; }

        /// <summary>
        /// Copies every property from the mutable record, so a property added to
        /// MutableClientSyncJob must also be copied here or it never shows on jobs.
        /// </summary>
        public void Modify(ClientSyncJobDataStore.MutableClientSyncJob mutable)
        {
            JobKey = mutable.JobKey;
            Id = mutable.Id;
            BrainId = mutable.BrainId;
            UserId = mutable.UserId;
            Status = mutable.Status;
            PredictedSyncJobType = mutable.PredictedSyncJobType;
            JobType = mutable.JobType;
            IsAutoSync = mutable.IsAutoSync;
            IsLightSync = mutable.IsLightSync;
            EntityQuery = mutable.EntityQuery;
            BytesUploaded = mutable.BytesUploaded;
            RemoteDeltaCompressedLength = mutable.RemoteDeltaCompressedLength;
            BytesDownloaded = mutable.BytesDownloaded;
            AccessContext = mutable.AccessContext;
            AttachmentsToRevert = mutable.AttachmentsToRevert;
            IsRunning = mutable.IsRunning;
        }
    }
}
