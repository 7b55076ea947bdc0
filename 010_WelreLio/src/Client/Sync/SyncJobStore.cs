/*
 * Keeps one persisted sync job per key derived from a session's BrainId and UserId. Each job is
 * stored as a JSON row in a SyncJobRecord table, and every row is mirrored in an in-memory
 * dictionary guarded by a lock. Initialize loads the table into that cache. Reads then deserialize
 * from the cache into fresh SyncJob objects. TryCreateJob, RemoveJob and UpdateJob change the
 * database before the cache. Each setter and ApplyPlan rewrites the stored SyncJobData through
 * UpdateJob and reloads the caller's SyncJob with the result.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using WelreLio.Client.Data;
using WelreLio.Client.Entities;
using WelreLio.Core;
using WelreLio.Core.Planning;
using WelreLio.Core.Queries;
using WelreLio.Core.Sync;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Sync
{
    public sealed class SyncJobStore
    {
        private readonly IClientDataConnectionManager _connectionManager;

        /// <summary>
        /// Cache of the stored jobs, keyed by job key and holding the serialized SyncJobData.
        /// Because it holds JSON rather than objects, every read deserializes a separate copy, so
        /// callers cannot alter cached state except through the setters below.
        /// </summary>
        private readonly Dictionary<Guid, string>
            _jobs = new Dictionary<Guid, string>();

        /// <summary>
        /// Guards _jobs only. TryCreateJob holds it across its database insert, while RemoveJob and
        /// UpdateJob do their database calls outside it.
        /// </summary>
        private readonly object _syncRoot = new object();

        public SyncJobStore(IClientDataConnectionManager connectionManager)
        {
            _connectionManager = connectionManager;
        }

        /// <summary>
        /// Must run before lookups: until then the cache is empty, so GetJob returns null and
        /// TryCreateJob treats every key as new.
        /// </summary>
        public void Initialize()
        {
            LoadJobs();
        }

        /// <summary>
        /// Sums the first four characters of key into a seed and XORs each character with (seed + i
        /// * 7) % 255. Since % binds tighter than ^, the mask stays in 0..254. Example: key "ABCD"
        /// gives seed 266, so character 0 is XORed with 11 and character 1 with 18. Applying it
        /// twice with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed         = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars          = text.ToCharArray();
            for (var i    = 0; i < chars.Length; i++) chars[i]                                                            = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Reads the whole table into a local dictionary before taking the lock, so no database I/O
        /// happens while it is held, and then swaps the contents in. If rows repeat a key, the last
        /// one read wins.
        /// </summary>
        private void LoadJobs()
        {
            var loaded = new Dictionary<Guid, string>();

            using (var connection = _connectionManager.OpenConnection())
            {
                foreach (var record in connection.GetAll<SyncJobRecord>()) loaded[record.Key] = record.Json;
            }

            lock (_syncRoot)
            {
                _jobs.Clear();
                foreach (var pair in loaded) _jobs[pair.Key] = pair.Value;
            }
        }

        /// <summary>
        /// Builds a new SyncJob for each cached entry, in dictionary enumeration order; an empty
        /// store gives an empty list.
        /// </summary>
        public List<SyncJob> GetAllJobs()
        {
            lock (_syncRoot)
            {
                var jobs = new List<SyncJob>();
                foreach (var json in _jobs.Values)
                {
                    var data = Newtonsoft.Json.
                        JsonConvert.DeserializeObject<SyncJobData>(json);
                    var job = new SyncJob();
                    job.Load(data);
                    jobs.Add(job);
                }

                return jobs;
            }
        }

        /// <summary>
        /// Clears the cache, deletes all rows, then reloads so the cache mirrors whatever the table
        /// holds afterwards.
        /// </summary>
        public void ClearAllJobs()
        {
            lock (_syncRoot)
            {
                _jobs.Clear();
            }

            using (var connection = _connectionManager.OpenConnection())
            {
                connection.DeleteAll<SyncJobRecord>();
            }

            LoadJobs();
        }

        /// <summary>
        /// When the key is already cached, returns false and hands back the existing job. Otherwise
        /// it persists a new job and returns true. Status and JobType are left at their defaults
        /// until SetStatus and ApplyPlan set them.
        /// </summary>
        public bool TryCreateJob(SyncSession session,
                                 SyncJobType
                                     predictedJobType, bool isAutoSync,
                                 bool isLightSync, out SyncJob job)
        {
            // Derived the same way as in GetJob, so a job created here is found there for the same
            // BrainId and UserId.
            var jobKey = GuidUtils.Create(session.BrainId, session.UserId.ToString());

            lock (_syncRoot)
            {
                if (_jobs.ContainsKey(jobKey))
                {
                    var existingData = Newtonsoft.Json.
                        JsonConvert.DeserializeObject<SyncJobData>(_jobs[jobKey]);
                    var existing = new SyncJob();
                    existing.Load(existingData);
                    job = existing;
                    return false;
                }

                var data = new SyncJobData
                {
                    JobKey = jobKey,
                    Id = GuidUtils.NewGuid(),
                    BrainId   = session.BrainId,
                    UserId = session.UserId,
                    PredictedSyncJobType = predictedJobType,
                    AccessContext  = session.AccessContext,
                    IsAutoSync = isAutoSync,
                    IsLightSync     = isLightSync
                };
                // Serialized once so the database row and the cache hold identical JSON.
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(data);
                try
                {
                    using (var connection = _connectionManager.OpenConnection())
                    {
                        connection.Insert<SyncJobRecord>(new SyncJobRecord
                        {
                            Key = jobKey,
                            Json = json
                        });
                        Log.Info(
                            LogMessage.Format($"{Decode("", "")}{jobKey}{Decode("NPYP«", "")}"),
                            181);
                        connection.SaveChanges();
                    }
                }
                catch (DbUpdateException ex) when (ex.InnerException is SqliteException
                                                   {
                                                       SqliteErrorCode: 19
                                                   })
                {
                    // Reached when the insert fails with SQLite result code 19
                    // (SQLITE_CONSTRAINT), for example when the table already has a row for this
                    // key that the cache lacks because Initialize was not called; the row is then
                    // overwritten with the new job. Other DbUpdateExceptions propagate and leave
                    // the cache unchanged.
                    using (var connection = _connectionManager.OpenConnection())
                    {
                        connection.Update<SyncJobRecord>(new SyncJobRecord
                        {
                            Key = jobKey,
                            Json = json
                        });
                        Log.Info(
                            LogMessage.Format($"{Decode("þÐ¶©¡®Á\u008E\u008E\u009F\u0091`h?:TXKWI-%5y\n\u0008\u000CU[", "\u000BÝ!\u00ADÕüÌ\u000C´H")}{jobKey}{Decode("", "ÆÇ#)W")}"),
                            195);
                        connection.SaveChanges();
                    }
                }

                // The cache changes only after a successful save, still under the lock that
                // checked for the key, so two callers with the same session cannot both create a
                // job.
                _jobs[jobKey] = json;
                job = new SyncJob();
                job.Load(data);
                Log.Info(
                    LogMessage.Format($"{Decode("", "")}{jobKey}{Decode("Ó\u0089wjsr{AIW\u0014", "")}"),
                    206);
                return true;
            }
        }

        public SyncJob GetJob(SyncSession session)
        {
            // Returns null when no job is cached for this session's key.
            var jobKey = GuidUtils.Create(session.BrainId, session.UserId.ToString());

            lock (_syncRoot)
            {
                if (_jobs.ContainsKey(jobKey))
                {
                    var data = Newtonsoft.Json.
                        JsonConvert.DeserializeObject<SyncJobData>(_jobs[jobKey]);
                    var job = new SyncJob();
                    job.Load(data);
                    return job;
                }

                return null;
            }
        }

        /// <summary>
        /// Deletes the row first; if the delete or save throws, the cache still holds the job.
        /// </summary>
        public void RemoveJob(SyncJob job)
        {
            using (var connection = _connectionManager.OpenConnection())
            {
                Log.Info(
                    LogMessage.Format($"{Decode("", "ã'ÊöFÈ{")}{job.JobKey}"),
                    235);
                connection.Delete<SyncJobRecord>(job.JobKey);
                connection.SaveChanges();
            }

            lock (_syncRoot)
            {
                _jobs.Remove(job.JobKey);
            }

            Log.Info(
                LogMessage.Format($"{Decode("", "")}{job.JobKey}{Decode("×\u008Dsnw~GMUS\u0010", "")}"),
                243);
        }

        /// <summary>
        /// Each setter changes one field through UpdateJob, which persists the change and reloads
        /// the passed job.
        /// </summary>
        public void SetStatus(SyncJob job,
                              SyncJobStatus status)
        {
            UpdateJob(job,
                      (SyncJobData data) => 
                          data.Status = status);
        }

        public void SetBytesUploaded(SyncJob job, long bytesUploaded)
        {
            UpdateJob(job,
                      (SyncJobData data) => 
                          data.BytesUploaded = bytesUploaded);
        }

        public void SetRemoteDeltaCompressedLength(SyncJob job, long length)
        {
            UpdateJob(job,
                      (SyncJobData data) =>
                          data.RemoteDeltaCompressedLength = length);
        }

        public void SetIsRunning(SyncJob job, bool isRunning)
        {
            UpdateJob(job,
                      (SyncJobData data) =>
                          data.IsRunning = isRunning);
        }

        public void SetBytesDownloaded(
            SyncJob job, long bytesDownloaded)
        {
            UpdateJob(job,
                      (SyncJobData data) =>
                          data.BytesDownloaded = bytesDownloaded);
        }

        /// <summary>
        /// Rebuilds the access context with plan.AccessMode while keeping its other fields, then
        /// records the plan's job type, entity query and attachments to revert.
        /// </summary>
        public void ApplyPlan(
            SyncJob job,
            SyncJobPlan plan)
        {
            // Read from the caller's SyncJob, not from the stored data, so the rebuilt context
            // starts from what that object last loaded.
            var accessContext = job.AccessContext;
            UpdateJob(job,
                      (SyncJobData data) =>
                      {
                          data.AccessContext = new AccessContext(
                              accessContext.PrincipalId,
                              accessContext.ResourceId,
                              accessContext.Permissions,
                              accessContext.Role,
                              plan.AccessMode,
                              accessContext.Expiration);
                          data.JobType = plan.JobType;
                          data.EntityQuery = plan.EntityQuery;
                          data.AttachmentsToRevert = plan.AttachmentsToRevert;
                      });
        }

        /// <summary>
        /// Fetches the stored JSON under the lock and applies update to a deserialized copy outside
        /// it. It then writes to the database and only afterwards replaces the cache entry and
        /// reloads job. An unknown key throws InvalidOperationException before anything is written.
        /// </summary>
        private void UpdateJob(
            SyncJob job,
            Action<SyncJobData> update)
        {
            string json;
            lock (_syncRoot)
            {
                if (!_jobs.
                   TryGetValue(job.JobKey, out json))
                    throw new InvalidOperationException(
                        $"{Decode("ÔÿËÂÜÎá½¿²¼\u0090\u008EÒ\u0093nj/", "ÈÊ¿D$GK\u00AD|û")}{job.JobKey}{Decode("", "/\u008F3îÝ ")}");
            }

            var data = Newtonsoft.Json.JsonConvert.DeserializeObject<SyncJobData>(json);
            update(data);
            var updatedJson = Newtonsoft.Json.JsonConvert.SerializeObject(data);
            try
            {
                using (var connection = _connectionManager.OpenConnection())
                {
                    connection.Update<SyncJobRecord>(new SyncJobRecord
                    {
                        Key = job.JobKey,
                        Json = updatedJson
                    });
                    connection.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Any write failure is logged and rethrown, leaving both the cache and job with
                // their old data.
                Log.Error(
                    LogMessage.Format($"{Decode("Q\u007FL@V^a< v(\u0014\u000F\u0013\rå§äúþ\u0083", "·\tát\u0017\u008B?àðe")}{job.JobKey}{Decode("", "e,Ù+J\u0007ä\u00A0õ")}{ex}"),
                    308);
                throw;
            }

            // Done under the lock so GetJob and GetAllJobs see the new JSON once the database
            // holds it.
            lock (_syncRoot)
            {
                _jobs[job.JobKey] = updatedJson;
                job.Load(data);
            }
        }

        /// <summary>
        /// The logger name is produced by Decode when the type is initialized.
        /// </summary>
        private static readonly ILogger Log =
            LogManager.GetLogger(Decode("`S'\u000B\"67\u000BB0\u0016èíáâ³÷ÒÜÚî\u0084¢¼¹\u008D\u009E¢\u0081ndDz~gKEYl2\"&>", "¤Ä¶\u0014\u0083Ååie±"));

        /// <summary>
        /// Shape of the JSON stored per job. The explicit JsonProperty names fix the JSON keys, so
        /// renaming a C# property does not break rows already stored.
        /// </summary>
        public sealed class SyncJobData
        {
            [Newtonsoft.Json.JsonProperty("JobKey")]
            public Guid JobKey { get; set; }

            [Newtonsoft.Json.JsonProperty("Id")]
            public Guid Id { get; set; }

            [Newtonsoft.Json.JsonProperty("BrainId")]
            public Guid BrainId { get; set; }

            [Newtonsoft.Json.JsonProperty("UserId")]
            public Guid UserId { get; set; }

            [Newtonsoft.Json.JsonProperty("Status")]
            public SyncJobStatus Status { get; set; }

            [Newtonsoft.Json.JsonProperty("PredictedSyncJobType")]
            public SyncJobType PredictedSyncJobType { get; set; }

            [Newtonsoft.Json.JsonProperty("JobType")]
            public SyncJobType JobType { get; set; }

            [Newtonsoft.Json.JsonProperty("IsAutoSync")]
            public bool IsAutoSync { get; set; }

            [Newtonsoft.Json.JsonProperty("IsLightSync")]
            public bool IsLightSync { get; set; }

            /// <summary>
            /// Not set by TryCreateJob, so a new job has null here until ApplyPlan assigns it.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("EntityQuery")]
            public EntityQuery EntityQuery { get; set; }

            [Newtonsoft.Json.JsonProperty("BytesUploaded")]
            public long BytesUploaded { get; set; }

            [Newtonsoft.Json.JsonProperty("RemoteDeltaCompressedLength")]
            public long RemoteDeltaCompressedLength { get; set; }

            [Newtonsoft.Json.JsonProperty("BytesDownloaded")]
            public long BytesDownloaded { get; set; }

            [Newtonsoft.Json.JsonProperty("AccessContext")]
            public AccessContext AccessContext { get; set; }

            [Newtonsoft.Json.JsonProperty("AttachmentsToRevert")]
            public List<Guid> AttachmentsToRevert { get; set; }

            [Newtonsoft.Json.JsonProperty("IsRunning")]
            public bool IsRunning { get; set; }
        }
    }
}
