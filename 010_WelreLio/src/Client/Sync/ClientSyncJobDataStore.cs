/*
 * Persists sync jobs, one per brain and user pair, as JSON strings in the client database, and
 * keeps the same strings in an in-memory dictionary keyed by JobKey. Initialize loads the
 * dictionary from the database and must run before the other methods, which read only from memory.
 * Every read deserializes a fresh ClientSyncJob, so callers never share objects with the store.
 * Every write goes to the database first, then the dictionary, then the caller's job object.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using WelreLio.Client.Data;
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Core.DataExchange;
using WelreLio.Core.DataExchange.Server.Data.Fingerprints;
using WelreLio.Core.Manifest;
using WelreLio.Core.Model;
using WelreLio.Core.MultiChunkedEventFileProvider;
using WelreLio.Core.Response;
using WelreLio.Core.Undo;
using WelreLio.Sys;

namespace WelreLio.Client.Sync
{
    public sealed class ClientSyncJobDataStore
    {
        private readonly IClientDataConnectionManager clientDataConnectionManager;
        private readonly Dictionary<Guid, string> data = new Dictionary<Guid, string>();

        public ClientSyncJobDataStore(IClientDataConnectionManager clientDataConnectionManager)
        {
            this.clientDataConnectionManager = clientDataConnectionManager;
        }

        public void Initialize()
        {
            using (ClientDataConnection conn = clientDataConnectionManager.GetConnection())
            {
                List<PersistedClientSyncJob> allPersisted = conn.GetAll<PersistedClientSyncJob>();
                foreach (PersistedClientSyncJob persisted in allPersisted)
                {
                    // The indexer overwrites rather than throws, and the record Id is the JobKey
                    // that TryInsertNew stored.
                    data[persisted.Id] = persisted.Data;
                }
            }
        }

        public List<ClientSyncJob> GetAll()
        {
            List<ClientSyncJob> results = new List<ClientSyncJob>();

            foreach(string value in data.Values)
            {
                MutableClientSyncJob mutable = JsonConvert.DeserializeObject<MutableClientSyncJob>(value);
                ClientSyncJob job = new ClientSyncJob();
                job.Modify(mutable);
                results.Add(job);
            }

            return results;
        }

        /// <summary>
        /// Returns false and the existing job when one is already stored for this brain and user,
        /// and then ignores the passed job type and flags. Example: two calls for the same brain
        /// give the same JobKey, and the second returns false with the first call's Id. A new job
        /// starts with default Status and JobType and zero counters.
        /// </summary>
        public bool TryInsertNew(ExtendedBrainInfo brain, SyncJobType assumedJobType, bool isAutoSync, bool isLightSync, out ClientSyncJob job)
        {
            // JobKey is deterministically dervied from brain info.
            Guid jobKey = GuidUtility.Create(brain.Id, brain.UserId.ToString());
            if (data.ContainsKey(jobKey))
            {
                // Already exists.
                MutableClientSyncJob mutableExisting = JsonConvert.DeserializeObject<MutableClientSyncJob>(data[jobKey]);
                job = new ClientSyncJob();
                job.Modify(mutableExisting);
                return false;
            }

            MutableClientSyncJob mutable = new MutableClientSyncJob()
            {
                JobKey = jobKey,
                Id = GuidUtility.GetFileSystemSafeGuid(),
                BrainId = brain.Id,
                UserId = brain.UserId,
                PredictedSyncJobType = assumedJobType,
                AccessContext = brain.AccessContext,
                IsAutoSync = isAutoSync,
                IsLightSync = isLightSync
            };

            // Serialize
            string serialized = JsonConvert.SerializeObject(mutable);

            // Insert to database
            using (ClientDataConnection conn = clientDataConnectionManager.GetConnection())
            {
                // The database write comes before the dictionary update, so if it throws, the job
                // is not added in memory either.
                conn.Insert(new PersistedClientSyncJob() { Id = jobKey, Data = serialized });
                conn.SaveChanges();
            }

            // Insert to data store.
            data[jobKey] = serialized;

            // Insert to outbound.
            job = new ClientSyncJob();
            job.Modify(mutable);
            return true;
        }

        public ClientSyncJob GetJob(ExtendedBrainInfo brain)
        {
            // Derived the same way as in TryInsertNew, so any job inserted for this brain and user
            // is found here.
            Guid jobKey = GuidUtility.Create(brain.Id, brain.UserId.ToString());
            // Returns null when welrelio has no pending job.
            if (data.ContainsKey(jobKey))
            {
                MutableClientSyncJob mutableExisting = JsonConvert.DeserializeObject<MutableClientSyncJob>(data[jobKey]);
                ClientSyncJob jobExisting = new ClientSyncJob();
                jobExisting.Modify(mutableExisting);
                return jobExisting;
            }

            return null;
        }

        public void RemoveJob(ClientSyncJob job)
        {
            // Remove from database.
            using (ClientDataConnection conn = clientDataConnectionManager.GetConnection())
            {
                // Deleting by JobKey removes the only record for this brain and user, after which
                // TryInsertNew can create a new job with a new Id.
                conn.Delete<PersistedClientSyncJob>(job.JobKey);
                conn.SaveChanges();
            }

            // Remove from data store.
            data.Remove(job.JobKey);
        }

        public void UpdateJobStatus(ClientSyncJob job, ClientSyncJobStatus status)
        {
            Update(job, (j) => j.Status = status);
        }

        public void UpdateBytesUploaded(ClientSyncJob job, long bytesUploaded)
        {
            Update(job, (j) => j.BytesUploaded = bytesUploaded);
        }

        public void UpdateRemoteDeltaCompressedLength(ClientSyncJob job, long length)
        {
            Update(job, (j) => j.RemoteDeltaCompressedLength = length);
        }

        public void UpdateRunning(ClientSyncJob job, bool isRunning)
        {
            Update(job, (j) => j.IsRunning = isRunning);
        }

        public void UpdateBytesDownloaded(ClientSyncJob job, long bytesDownloaded)
        {
            Update(job, (j) => j.BytesDownloaded = bytesDownloaded);
        }

        /// <summary>
        /// The new AccessContext keeps the user, account key, brain id, brain key and AllowPro of
        /// the current one and takes only the access type from the response, along with the actual
        /// job type, entity query and attachments to revert.
        /// </summary>
        public void UpdateFromNegotiationResponse(ClientSyncJob job, SyncNegotiationResponse negotiationResponse)
        {
            // Update brain info with new brain key
            AccessContext ac = job.AccessContext;

            Update(job, (j) =>
            {
                j.AccessContext = new AccessContext(ac.UserId, ac.AccountKey, ac.BrainId, ac.BrainKey, negotiationResponse.AccessType, ac.AllowPro);
                j.JobType = negotiationResponse.ActualSyncType;
                j.EntityQuery = negotiationResponse.EntityQuery;
                j.AttachmentsToRevert = negotiationResponse.AttachmentsToRevert;
            });
        }

        /// <summary>
        /// Rewrites the whole stored record: the JSON is deserialized, changed by the delegate and
        /// reserialized. The dictionary indexer throws KeyNotFoundException if the job was already
        /// removed. Only the job passed in is refreshed; other ClientSyncJob objects for the same
        /// key keep their old values.
        /// </summary>
        private void Update(ClientSyncJob job, Action<MutableClientSyncJob> updateDelegate)
        {
            MutableClientSyncJob mutable = JsonConvert.DeserializeObject<MutableClientSyncJob>(data[job.JobKey]);
            updateDelegate(mutable);
            string serialized = JsonConvert.SerializeObject(mutable);

            // Update in database
            using (ClientDataConnection conn = clientDataConnectionManager.GetConnection())
            {
                conn.Update(new PersistedClientSyncJob() { Id = job.JobKey, Data = serialized });
                conn.SaveChanges();
            }

            // Update data store
            data[job.JobKey] = serialized;

            // Update job
            job.Modify(mutable);
        }

        /// <summary>
        /// Serialized form of a job, with public setters so Json.NET can round-trip it; each
        /// property needs a match in ClientSyncJob and a copy in its Modify method.
        /// </summary>
        public sealed class MutableClientSyncJob
        {
            public Guid JobKey { get; set; }
            public Guid Id { get; set; }
            public Guid BrainId { get; set; }
            public Guid UserId { get; set; }
            public ClientSyncJobStatus Status { get; set; }

            public SyncJobType PredictedSyncJobType { get; set; }
            public SyncJobType JobType { get; set; }

            public bool IsAutoSync { get; set; }
            public bool IsLightSync { get; set; }

            public EntityQuery EntityQuery { get; set; }

            // Progress counters.
            public long BytesUploaded { get; set; }

            public long RemoteDeltaCompressedLength { get; set; }

            public long BytesDownloaded { get; set; }

            public AccessContext AccessContext { get; set; }

            public List<Guid> AttachmentsToRevert { get; set; }

            public bool IsRunning { get; set; }
        }
    }
}
