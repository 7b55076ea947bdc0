/*
 * Drives the client side of a delta exchange for one job's session, always through the sync
 * processor that the client logic returns for the job's server. It uploads the outgoing delta in
 * numbered chunks, polls the server until a delta is ready or the merge is done, downloads the
 * delta into local storage and finalizes the session. Upload and download can resume from a byte
 * offset and report the running byte total through a callback. Failures come back as
 * ExchangeResult values. Finalization passes the job to the job manager, copies the server's
 * per-entity sync states into the local database and deletes pending operations for removed items.
 */
using WelreLio.Core.DataExchange;
using WelreLio.Core.Data;
using WelreLio.Core.Storage;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Client.Data;
using WelreLio.Client.Entities;
using WelreLio.Client.Server;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;

namespace WelreLio.Client.Synchronization {
    public sealed class DeltaExchangeService {
        /// <summary>
        /// Upload chunk size, 2 MiB; resume offsets are turned into chunk numbers by dividing by
        /// this value.
        /// </summary>
        private const int UploadChunkSize = 2097152;
        /// <summary>
        /// Download request size, 4 MiB; the server may return fewer bytes, since the loop advances
        /// by the actual data length.
        /// </summary>
        private const int DownloadChunkSize = 4194304;

        private readonly IDataExchangeLogger _logger;

        private readonly IClientLogic _clientLogic;

        private readonly DataExchangeJobManager _jobManager;

        private readonly ISyncDataStore _syncDataStore;
        private readonly DeltaStorage _deltaStorage;
        private readonly IBrainDataConnectionManager _brainDataConnectionManager;
        private readonly IClientDataConnectionManager _clientDataConnectionManager;
        private readonly SyncStateRepository _syncStateRepository;
        public DeltaExchangeService(IClientLogic clientLogic,
                                    DataExchangeJobManager jobManager,
                                    ISyncDataStore syncDataStore,
                                    DeltaStorage deltaStorage,
                                    IBrainDataConnectionManager brainDataConnectionManager,
                                    IClientDataConnectionManager clientDataConnectionManager,
                                    IDataExchangeLoggerProvider loggerProvider,
                                    SyncStateRepository syncStateRepository)
        {
            _clientLogic = clientLogic;
            _jobManager = jobManager;
            _syncDataStore = syncDataStore;
            _deltaStorage = deltaStorage;
            _brainDataConnectionManager = brainDataConnectionManager;
            _clientDataConnectionManager = clientDataConnectionManager;
            _syncStateRepository = syncStateRepository;
            // The logger name is decoded at construction from an encoded literal.
            _logger = loggerProvider.GetLogger(DecodeString("ùÜÞ\u0080»±¾°Ë¯\u009F\u0093ggd9M\\BP\u0014\u0002$&33\u00108\u000B\u0017ãËáòõÀ", "M¿\u0011\u008F'¥e%Í2"));
        }

        /// <summary>
        /// Streams the outgoing delta from startOffset to its stored length, sending one-based
        /// chunk numbers, then completes the upload with the number of the last chunk sent. The
        /// first failed chunk result is returned as is and skips completion.
        /// </summary>
        public ExchangeResult UploadDelta(DataExchangeJob job, long startOffset, Action<long> progress)
        {
            var processor = _clientLogic.GetSyncProcessor(job.Server);
            var totalLength = _syncDataStore.GetStreamLength(job.SessionId, SyncStreamKind.OutgoingDelta, DeltaStorage.DeltaStreamName);
            processor.BeginDeltaUpload(job.SessionId, totalLength);

            // Starts at -1 so that the first increment gives index 0, which is sent as chunk
            // number 1.
            var chunkIndex = -1;
            long sentBytes = 0;
            var buffer = new byte[UploadChunkSize];

            using (var stream = _syncDataStore.OpenStream(job.SessionId, SyncStreamKind.OutgoingDelta, DeltaStorage.DeltaStreamName,
                                                          FileAccess.Read, startOffset, UploadChunkSize))
            {
                if (startOffset > 0)
                {
                    // Resuming at 4194304 gives 4194304 / 2097152 - 1 = 1; the loop raises it to 2
                    // and sends chunk number 3, the third 2 MiB block.
                    chunkIndex = (int)(startOffset / UploadChunkSize) - 1;
                    sentBytes = startOffset;
                }

                while (sentBytes < totalLength)
                {
                    chunkIndex++;
                    var read = stream.Read(buffer, 0, UploadChunkSize);
                    // Passes the bytes read in this chunk and the running total after it, so the
                    // last, shorter chunk carries its real length.
                    var chunkResult = processor.UploadDeltaChunk(job.SessionId, buffer, chunkIndex + 1, read, sentBytes + read);
                    if (!chunkResult.IsOk()) return chunkResult;

                    sentBytes += read;
                    progress(sentBytes);
                }
            }

            // chunkIndex + 1 is the number of the last chunk sent; with no chunks sent it is 0, or
            // the resume value if the loop never ran.
            var completeResult = processor.CompleteDeltaUpload(job.SessionId, chunkIndex + 1, "");
            if (!completeResult.IsOk()) return completeResult.ExtractFailure<ExchangeResult>();

            return ExchangeResult.Ok((Hashtable)null);
        }

        /// <summary>
        /// Polls the session status once per StatusPollInterval and returns only on a status call
        /// failure, a failed sync, or a ready delta, whose compressed length becomes the result.
        /// </summary>
        public ExchangeResult<long> WaitForDeltaReady(DataExchangeJob job)
        {
            var processor = _clientLogic.GetSyncProcessor(job.Server);

            while (true)
            {
                var remoteSyncPointResult = processor.GetSyncPointStatus(job.SessionId);
                if (!remoteSyncPointResult.IsOk()) return remoteSyncPointResult.ExtractFailure<ExchangeResult<long>>();

                if (remoteSyncPointResult.SyncHasFailed) return ResultBase<ExchangeResult<long>>.Failure(new[] { DecodeString("§\u0082mi1~~OAQ_b >w*\r\tS\u0019íçúò³\u0084ûÞÜ¡´«õ©\u0090\u008FÑ¾ikk5\"\u0003\u007FEQS/9=>\u0011INW.àþõõÓÅ\u008FòÜ°ªò\u0090\u008E\u0093\u008B\u0092\u008Em\u007Fk9sDO[\u001C\"$5x+\u0014\u0014T\u001Aåèùù°", "") });

                if (remoteSyncPointResult.IsDeltaReady) return ExchangeResult<long>.Ok(remoteSyncPointResult.DeltaCompressedLength);

                System.Threading.Thread.Sleep(StatusPollInterval);
            }
        }

        /// <summary>
        /// Pulls the delta from startOffset up to job.DeltaLength, writing each chunk at the offset
        /// it was requested from. An Ok reply without data ends the download with a failure, and a
        /// non-Ok reply returns its own failure.
        /// </summary>
        public ExchangeResult DownloadDelta(DataExchangeJob job, long startOffset, Action<long> progress)
        {
            var processor = _clientLogic.GetSyncProcessor(job.Server);
            var received = startOffset;

            while (received < job.DeltaLength)
            {
                // Each reply is disposed at the end of its iteration, after its data has been
                // written.
                using var entry = processor.DownloadDeltaChunk(job.SessionId, received, DownloadChunkSize);

                if (entry.IsOk())
                {
                    if (entry.HasData)
                    {
                        _deltaStorage.Write(job.SessionId, received, entry.Data);
                        received += entry.Data.Length;

                        progress(received);
                        continue;
                    }

                    return ResultBase<ExchangeResult>.Failure(new[] { DecodeString("$\u0018éäæü\u0080ÃËÙÈ¢êµ·º\u0095Í\u009A\u0094w*t`vUY\u0014R,i$?;E\u000F\u001F\u0015ôì", "ãÅak\u0082_\u001A") });
                }
                return entry.ExtractFailure<ExchangeResult>();
            }

            // The loop stops once received reaches DeltaLength, so this catches an overshoot:
            // 10,000,000 bytes arrive as 4,194,304 + 4,194,304 + 1,611,392, but a larger last
            // chunk would leave received above the length.
            if (received != job.DeltaLength)
                return ResultBase<ExchangeResult>.Failure(new[] { string.Concat(DecodeString("ÏùùÿÉ\u008Cßß¯¯»¾ý\u008B\u008DÒ", ""), $"{received:#,0}", DecodeString("K\u001B\n\u00A0éáá¼ÆÛÄÙÓæ¹»û\u0096\u0081\u0095×\u009B~}qxVLT\u0017R \"4.\tH\0\u0010]", "Á~JàIgÆ"), $"{job.DeltaLength:#,0}") });

            return ExchangeResult.Ok((Hashtable)null);
        }

        /// <summary>
        /// Same polling loop as WaitForDeltaReady, but succeeds once the server reports its merge
        /// as successful.
        /// </summary>
        public ExchangeResult WaitForServerMerge(DataExchangeJob job)
        {
            var processor = _clientLogic.GetSyncProcessor(job.Server);

            while (true)
            {
                var remoteSyncPointResult = processor.GetSyncPointStatus(job.SessionId);
                if (!remoteSyncPointResult.IsOk()) return remoteSyncPointResult.ExtractFailure<ExchangeResult>();

                if (remoteSyncPointResult.SyncHasFailed) return ResultBase<ExchangeResult>.Failure(new[] { DecodeString("kF(.t=\u0003\0\u001C\u0012\u001A¥åýºÕÀÊ\u0096Þ¨¤§½ÎÇ¾\u0099\u0099exw9UTK\u0015z*&4xaF8\0\u0012îàäþûÖ\u008C\u008D\u009A\u0091\u00AD½°²\u0096\u0086Ò½`|n6TJ_W^2.:,|0\t\u0010\u0016_çãð»ÖÛÉ\u0097ß¢\u00ADº´Ï", "\r\u0017£pµ®") });

                if (remoteSyncPointResult.IsServerMergeSuccessful) return ExchangeResult.Ok((Hashtable)null);

                System.Threading.Thread.Sleep(StatusPollInterval);
            }
        }

        /// <summary>
        /// The job is registered with the job manager only when the server accepts the request; the
        /// result is returned either way.
        /// </summary>
        public ExchangeResult RequestDelta(DataExchangeJob job)
        {
            var processor = _clientLogic.GetSyncProcessor(job.Server).RequestDelta(job.SessionId);
            if (!processor.IsOk()) return processor;

            _jobManager.RegisterDeltaRequest(job);

            return processor;
        }

        /// <summary>
        /// Reverses a per-character XOR: each character is XORed with (seed + 7·i) % 255, where
        /// seed is the sum of the key's first four characters. With a seed of 100, the character at
        /// index 2 is XORed with 114.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            // The sum is cast to char, so it wraps to 16 bits; the key needs at least four
            // characters.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var s = value.ToCharArray();

            for (int i = 0; i < s.Length; i++)
            {
                s[i] = (char)(s[i] ^ (seed + i * 7) % 255);
            }

            return new string(s);
        }

        /// <summary>
        /// Tells the server whether the sync point is already finalized, then lets the job manager
        /// complete or defer the job. Unless cancellation was requested, it then copies the
        /// server's entity sync states locally, deletes pending operations for removed items and,
        /// for full and incremental syncs, queues a refresh.
        /// </summary>
        public ExchangeResult Finalize(DataExchangeJob job)
        {
            var processor = _clientLogic.GetSyncProcessor(job.Server);
            bool syncPointAlreadyFinalized;

            // Only a common sync checks the local sync repository; CommonSyncPointId must have a
            // value here.
            if (job.Kind == DataExchangeKind.CommonSync)
            {
                using var commonSyncRepository = _brainDataConnectionManager.OpenSyncRepository(job.Brain);

                syncPointAlreadyFinalized = commonSyncRepository.IsSyncPointFinalized(job.SyncContext.CommonSyncPointId.Value);
            }
            else
            {
                // Other job kinds are treated as finalized, so they always complete below.
                syncPointAlreadyFinalized = true;
            }

            var locResult = processor.FinalizeSyncPoint(job.SessionId, syncPointAlreadyFinalized);
            if (!locResult.IsOk()) return locResult.ExtractFailure<ExchangeResult>();

            // A job is deferred only when the sync point was not finalized and the server reports
            // that its sync updates are not ready yet.
            if (syncPointAlreadyFinalized || locResult.Item.SyncUpdatesReady)
            {
                _jobManager.CompleteJob(job);
            }
            else
            {
                _jobManager.DeferJob(job);
            }

            // On cancellation the job has already been completed or deferred, but local sync
            // states and pending operations are left untouched.
            if (job.Brain.CancellationRequested)
                return ExchangeResult.Ok((Hashtable)null);

            _clientLogic.SetSyncStatus(job.Brain, SyncStatus.Finalizing);

            using (var writer = _clientDataConnectionManager.OpenWriter())
            {
                // Local states missing on the server are deleted and differing ones take the
                // server's value; everything is saved in one SaveChanges.
                var localSyncStates = _syncStateRepository.GetEntitySyncStates(job.BrainId);
                var serverSyncStates = locResult.Item.EntitySyncStates;

                foreach (var localSyncState in localSyncStates)
                {
                    if (!serverSyncStates.ContainsKey(localSyncState.EntityId))
                    {
                        writer.Delete<EntitySyncState>(localSyncState);
                    }
                    else if (localSyncState.State != serverSyncStates[localSyncState.EntityId])
                    {
                        localSyncState.State = serverSyncStates[localSyncState.EntityId];
                        writer.Update<EntitySyncState>(localSyncState);
                    }
                }

                foreach (var serverSyncState in serverSyncStates)
                {
                    // Checks against the list as loaded, so states deleted above still count, but
                    // those keys are absent from the server map anyway.
                    if (localSyncStates.Count(s => s.EntityId == serverSyncState.Key) == 0)
                    {
                        writer.Insert<EntitySyncState>(new EntitySyncState(job.BrainId, serverSyncState.Key, serverSyncState.Value));
                    }
                }

                writer.SaveChanges();
            }

            using (var writer = _clientDataConnectionManager.OpenWriter())
            {
                // Each pending operation is deleted and saved separately, under an id built from
                // server, brain and item id.
                foreach (var itemId in job.RemovedItemIds)
                {
                    var recordId = PendingOperation.CreateId(job.Server, job.BrainId, itemId);
                    writer.Delete<PendingOperation>(recordId);
                    writer.SaveChanges();
                }
            }

            if (job.Kind == DataExchangeKind.FullSync || job.Kind == DataExchangeKind.IncrementalSync)
            {
                _clientLogic.Enqueue(_clientLogic.CreateRefreshRequest(job.Server, job.BrainId, false));
            }

            return ExchangeResult.Ok((Hashtable)null);
        }

        /// <summary>
        /// Asks the server's sync processor to abort the session with the given reason; no local
        /// state is changed here.
        /// </summary>
        public void Cancel(DataExchangeJob job, string reason)
        {
            _clientLogic.GetSyncProcessor(job.Server).AbortSession(job.SessionId, reason);
        }

        /// <summary>
        /// Both wait loops sleep this one second between status polls.
        /// </summary>
        static readonly TimeSpan StatusPollInterval = TimeSpan.FromSeconds(1.0);
    }
}
