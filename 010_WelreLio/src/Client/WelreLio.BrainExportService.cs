/*
 * Exports a brain's entities into a target brain through the data exchange exporter, and also runs
 * a debug pass that rebuilds a brain's index, processes it and moves the resulting database file
 * to a chosen path. Export holds a lock per brain and accessor while it exports. With connection
 * info it exports against a captured baseline; without it, it exports a fresh job and writes any
 * missing access records. It can then reindex changed entities and copy the binary log and
 * subscription files into the target directory. Exporter stage callbacks are mapped onto one
 * overall percentage by ReportStageProgress, and all progress goes out through the shared
 * ProgressPublisher. Export reports failure through its Result instead of throwing and publishes a
 * stopped summary in its finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio.Client.Data;
using WelreLio.Client.Entities;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Models;
using WelreLio.Core.Results;
using WelreLio.Core.Storage;

namespace WelreLio.Client
{
    public class BrainExportService
    {
        /// <summary>
        /// Collaborators are injected through the constructor and never reassigned, so one instance
        /// shares them across every Export and Debug call.
        /// </summary>
        readonly BrainStorage _storage;
        readonly IBrainFilePathResolverFactory _pathResolverFactory;
        readonly BrainLockProvider _lockProvider;
        readonly ProgressPublisher _progressPublisher;
        readonly DataExchangeExporter _exporter;
        readonly DataExchangeProcessor _processor;
        readonly DataExchangeJobInitializer _jobInitializer;
        readonly IClientDataConnectionManager _connectionManager;
        readonly BrainSyncService _syncService;
        readonly BrainIndexer _indexer;
        readonly BrainSessionFactory _sessionFactory;
        readonly IDataExchangeLogger _exchangeLogger;

        public BrainExportService(
            BrainStorage storage,
            IBrainFilePathResolverFactory pathResolverFactory,
            BrainLockProvider lockProvider,
            ProgressPublisher progressPublisher,
            DataExchangeExporter exporter,
            DataExchangeProcessor processor,
            DataExchangeJobInitializer jobInitializer,
            IClientDataConnectionManager connectionManager,
            BrainSyncService syncService,
            BrainIndexer indexer,
            BrainSessionFactory sessionFactory,
            IDataExchangeLoggerProvider loggerProvider)
        {
            _storage = storage;
            _pathResolverFactory = pathResolverFactory;
            _lockProvider = lockProvider;
            _progressPublisher = progressPublisher;
            _exporter = exporter;
            _processor = processor;
            _jobInitializer = jobInitializer;
            _connectionManager = connectionManager;
            _syncService = syncService;
            _indexer = indexer;
            _sessionFactory = sessionFactory;
            // The exchange logger is created once per service, with a category name produced by
            // Unscramble.
            _exchangeLogger = loggerProvider.CreateLogger(Unscramble("çÒ¤\u008A½·´\u008AÅ±\u0095hmab3qXWK\t*>:.\u0017/\t\u0008\u0010ôù", "yÃÔ¡z\u0016"));
        }

        /// <summary>
        /// Returns the exported entities on success. Any exception, including cancellation, becomes
        /// a failure Result with a null error list, so callers must check the Result rather than
        /// catch.
        /// </summary>
        public Result<List<ExportedEntity>> Export(
            Guid sourceBrainId,
            Guid targetBrainId,
            Guid accessorId,
            string brainName,
            BrainConnectionInfo? connectionInfo,
            IEnumerable<BrainAccess> accesses,
            bool syncChanges,
            int recordCount,
            CancellationToken? cancellationToken,
            Action<string, int> progress)
        {
            try
            {
                // Wall-clock start, used only for the elapsed time logged after a successful run.
                var startTime = DateTime.Now;
                BrainConnectionInfo connection;
                DataExchangeJob job;
                BrainBaseline baseline;
                ExportResult exportResult;

                if (connectionInfo.HasValue)
                {
                    connection = connectionInfo.Value;
                }
                else
                {
                    // Single throws if no access, or more than one access, matches accessorId;
                    // that ends in the failure branch.
                    var accessType = accesses.Single(access => access.AccessorId == accessorId).AccessType;
                    // Without supplied connection info, the target brain id serves both as the
                    // brain id and, as a string, as the connection's name argument.
                    connection = new BrainConnectionInfo(accessorId, brainName, targetBrainId, targetBrainId.ToString(), accessType, true);
                }

                job = new DataExchangeJob(sourceBrainId, accessorId, brainName, targetBrainId, connection);
                // Baseline stays null on the path without connection info, which is why that path
                // later calls NotifyAll instead of Notify with a BrainChange.
                baseline = null;
                // Filled by the exporter's per-entity callbacks on both paths and returned as the
                // success value.
                var exportedEntities = new List<ExportedEntity>();

                // The lock key is the connection's brain and accessor pair. The using block
                // releases it even when export throws, but the sync and indexing work below runs
                // after release.
                using (_lockProvider.AcquireLock(new Tuple<Guid, Guid>(connection.BrainId, connection.AccessorId)))
                {
                    if (connectionInfo.HasValue)
                    {
                        // The baseline is captured before initialising and exporting, so it
                        // reflects the target brain's state before this export; it is later passed
                        // to BrainCacheNotifier.
                        baseline = BrainBaseline.Capture(targetBrainId);
                        _jobInitializer.Initialize(job, true, true);
                        exportResult = _exporter.Export(job, false, baseline, cancellationToken, ReportStageProgress, entity => exportedEntities.Add(entity));
                    }
                    else
                    {
                        // On this path the job is registered with the sync service before export,
                        // and metadata is exported after the entities into the same list.
                        _jobInitializer.Initialize(job, false, false);
                        _syncService.Register(job);
                        _exchangeLogger.Log(DataExchangeLogLevel.Info, job, Unscramble("]uQLBC[!l\u001D?\u0016H-\u0004\u001Cíå", "BÔð\u000C\u0091¸"), 94);
                        exportResult = _exporter.Export(job, false, null, cancellationToken, ReportStageProgress, entity => exportedEntities.Add(entity));
                        _exporter.ExportMetadata(job, ReportStageProgress, entity => exportedEntities.Add(entity));

                        using (var context = _connectionManager.OpenContext())
                        {
                            // Existing records are loaded for the first access's brain; First
                            // throws when accesses is empty. Only accesses with no record that has
                            // the same BrainId and AccessorId are added, and one SaveChanges
                            // persists them all.
                            var records = context.GetAccessRecords(accesses.First().BrainId);
                            foreach (var access in accesses.Where(access => records.Count(record => record.BrainId == access.BrainId && record.AccessorId == access.AccessorId) == 0))
                            {
                                context.Add(new BrainAccessRecord
                                {
                                    Id = Guid.NewGuid(),
                                    BrainId = access.BrainId,
                                    AccessorId = access.AccessorId,
                                    AccessType = access.AccessType
                                });
                            }
                            context.SaveChanges();
                        }
                    }
                }

                if (syncChanges)
                {
                    string binaryLogSource, subscriptionSource, targetDirectory;
                    // exportResult is definitely assigned here because both branches inside the
                    // lock set it.
                    if (exportResult.ChangedEntityIds.Count > 0)
                    {
                        // All changed entities are indexed in one session and committed once after
                        // the loop. A cancellation or error mid-loop leaves the session disposed
                        // without Commit.
                        using (var session = _sessionFactory.OpenSession(connection))
                        {
                            for (int i = 0; i < exportResult.ChangedEntityIds.Count; i++)
                            {
                                // Cancellation is checked per entity; the
                                // OperationCanceledException it throws is caught below and not
                                // logged as an error.
                                if (cancellationToken.HasValue)
                                    cancellationToken.Value.ThrowIfCancellationRequested();

                                var entityId = exportResult.ChangedEntityIds[i];
                                // Progress is reported on every hundredth entity, starting with
                                // the first (i = 0).
                                if (i % 100 == 0)
                                {
                                    string message = Localizer.GetText(Unscramble("", ">½º?"), new string[]
                                    {
                                        i.ToString(Unscramble("\u0084á", "\u0008é\u0082VÁeÎ¨")),
                                        exportResult.ChangedEntityIds.Count.ToString(Unscramble("\u0089þ", "¶µëo\u000F%"))
                                    });
                                    // Maps indexing into the 81–98 range: with 1000 changed
                                    // entities, i = 0 gives 81 and i = 500 gives 81 + (int)(18 ×
                                    // 500 / 1000) = 90.
                                    int percent = 81 + (int)(18f * i / exportResult.ChangedEntityIds.Count);
                                    progress.Invoke(message, percent);
                                    _exchangeLogger.Log(DataExchangeLogLevel.Info, job, string.Concat(new string[]
                                    {
                                        Unscramble("", ""),
                                        string.Format("{0}", i),
                                        Unscramble("çáõ", "Vú§Î>n\u0015ÆÝ[lJ¿ÝNIÒp"),
                                        string.Format("{0}", exportResult.ChangedEntityIds.Count),
                                        Unscramble("]", "â©£C¡§¿\u009DPKÆÌÝ")
                                    }), 137);
                                }
                                // The false argument is passed per entity; the session commits
                                // them together at the end of the loop.
                                _indexer.IndexEntity(session, entityId, false);
                            }
                            session.Commit();
                        }
                    }

                    // The source files come from the storage directory of the source brain, while
                    // the destination directory is resolved from the connection, so they can
                    // differ.
                    string brainDirectory = _storage.GetBrainDirectory(sourceBrainId);
                    binaryLogSource = Path.Combine(brainDirectory, DataExchangeFileNames.BinaryLog);
                    subscriptionSource = Path.Combine(brainDirectory, DataExchangeFileNames.Subscriptions);
                    targetDirectory = _pathResolverFactory.GetBrainDirectory(connection);

                    if (File.Exists(binaryLogSource))
                    {
                        // This File.Copy overload does not overwrite, so an existing file at the
                        // destination raises an IOException that ends in the failure branch.
                        File.Copy(binaryLogSource, Path.Combine(targetDirectory, DataExchangeFileNames.BinaryLog));
                    }

                    if (File.Exists(subscriptionSource))
                    {
                        File.Copy(subscriptionSource, Path.Combine(targetDirectory, DataExchangeFileNames.Subscriptions));
                    }
                }

                // Refresh and the Unclaimed status run on every successful export, whether or not
                // syncChanges was set.
                _syncService.Refresh();
                _syncService.SetStatus(targetBrainId, accessorId, BrainSyncStatus.Unclaimed);

                if (!connectionInfo.HasValue)
                    BrainCacheNotifier.NotifyAll();
                else
                    BrainCacheNotifier.Notify(new BrainChange(baseline));

                // Logs the elapsed time as a TimeSpan formatted with {0}.
                Log.Info(LogMessage.Create(string.Concat(Unscramble("·\u0091nn}}yG\nxUO)? {+\u0007JW", "S\u007F¬rZ¿á)"), string.Format("{0}", DateTime.Now - startTime)), Array.Empty<object>()), 170);

                // The user notification is only sent when the caller passes a positive record
                // count; that count is only used to format the message.
                if (recordCount > 0)
                {
                    _progressPublisher.Notify(
                        Localizer.GetText(Unscramble("Kd`xlQ\u0002zW1'=\"\u0015\u0005\u000F=\u000BðïïûùÇëÅÌÞ¥¥¹¾\u008C\u009D\u0083", "#ìL¥\u0001\u0092*RlÑ¹?5\u001DÙ"), 0, false),
                        string.Format(Localizer.GetText(Unscramble("C|hpTY\u001Ar/9?%*-\r\u00175óøç÷óÁÏóÍ´¦\u00AD½±\u0086\u0084\u0085\u008B", ""), 1, false), recordCount));
                }

                return Result<List<ExportedEntity>>.Success(exportedEntities);
            }
            catch (Exception e)
            {
                // Cancellation skips the error log and user notification but still returns the
                // same failure result.
                if (!(e is OperationCanceledException))
                {
                    Log.Error(LogMessage.Create(Unscramble("ßÙËÊÆÉ\u00AD¤¼ù\u009B×\u0093", "PøânN]q\u0089ä\n>µ~ÜfÜ"), new object[] { e }), 180);
                    _progressPublisher.Notify(
                        Localizer.GetText(Unscramble("îÃÅÓ±¾ÿ\u009D\u00AD\u0094\u0082\u0086¿jk}wxrD@W'", ""), 0, false),
                        string.Concat(Localizer.GetText(Unscramble("", ""), 0, false), Unscramble("Z]", ""), e.Message));
                }

                return ResultFactory<Result<List<ExportedEntity>>>.Failure((List<string>)null);
            }
            finally
            {
                // The source brain's pooled connections are released only when no
                // DataExchangeSession is active, on success and failure alike.
                if (!DataExchangeSession.IsActive)
                    ConnectionPool.Release(_storage.GetConnectionString(sourceBrainId), true);

                // A stopped summary for the source brain is published after every Export run, so
                // listeners can close their progress display.
                var finished = ProgressInfo.Create("", ProgressInfo.ProgressState.Stopped, ProgressKind.Summary);
                finished.BrainId = sourceBrainId;
                _progressPublisher.Publish(finished);
            }
        }

        /// <summary>
        /// Reuses the caller's progress object when given and mutates it in place through every
        /// stage, ending with Completed at 100.
        /// </summary>
        public void Debug(
            BrainConnectionInfo connection,
            string outputPath,
            bool skipAccessRecords,
            ProgressInfo progress)
        {
            if (progress == null)
            {
                progress = ProgressInfo.CreateForBrain(Localizer.GetText(Unscramble("\t+*\u000E\u001A\u001BX8üûýëÔÎÀÒ", ""), 0, false), connection.AccessorId, connection.BrainId, ProgressInfo.ProgressState.Running, ProgressKind.Detail);
            }

            _progressPublisher.Publish(progress);

            DataExchangeDebugJob job;
            List<BrainAccess> accesses;

            // The index is rebuilt and committed in its own session before the debug job is
            // created, so processing sees the rebuilt index.
            using (var session = _sessionFactory.OpenSession(connection))
            {
                _indexer.RebuildIndex(session);
                session.Commit();
            }

            job = DataExchangeDebugJob.Create(connection);
            accesses = new List<BrainAccess>();

            // When access records are skipped, the processor receives an empty list.
            if (!skipAccessRecords)
            {
                using (var context = _connectionManager.OpenContext())
                {
                    foreach (var record in context.GetAccessRecords(job.BrainId))
                    {
                        // Each stored record is turned into a BrainAccess through an explicit
                        // cast.
                        accesses.Add((BrainAccess)record);
                    }
                }
            }

            // Processor callbacks overwrite the shared progress object's message and percent and
            // republish it each time.
            _processor.Process(job, accesses, false, (message, percent) =>
            {
                progress.Message = message;
                progress.Percent = (int)percent;
                _progressPublisher.Publish(progress);
            });

            progress.Message = Localizer.GetText(Unscramble("", "µÍüX\u0011©"), 0, false);
            progress.Percent = 95;
            _progressPublisher.Publish(progress);

            // The database file of the job's target brain is moved, not copied, to outputPath. An
            // existing file there is deleted first, and the parent directory is created if
            // missing.
            string databasePath = _storage.GetDatabasePath(job.TargetBrainId);
            if (File.Exists(outputPath))
                File.Delete(outputPath);
            Directory.CreateDirectory(Path.GetDirectoryName(outputPath));
            File.Move(databasePath, outputPath);
            // Pooled connections to the moved database are released afterwards.
            ConnectionPool.Release(_storage.GetConnectionString(job.TargetBrainId), true);

            progress.Message = Localizer.GetText(Unscramble("", "\u000B,K\u009F\t"), 0, false);
            progress.Percent = 100;
            progress.State = ProgressInfo.ProgressState.Completed;
            _progressPublisher.Publish(progress);
        }

        /// <summary>
        /// Maps a stage's processed/total ratio into that stage's slice of 0–100. For example,
        /// Indexing spans 65–85, so 50 of 200 gives ratio 0.25, Percent 65 + 5 = 70 and
        /// StagePercent 25.
        /// </summary>
        void ReportStageProgress(Guid brainId, ExportStage stage, int total, int processed)
        {
            var info = ProgressInfo.Create("", ProgressInfo.ProgressState.Running, ProgressKind.Detail);
            info.BrainId = brainId;
            int start = 0;
            int end = 0;

            if (stage == ExportStage.Initializing)
            {
                info.Message = Unscramble("\u0001*0\u0005\u0008\u0007\u0008ëç÷·ßÑØÒÙ©¥ª¸©Ä¹\u0097\u009Anzke", "W¥ 4Æ");
                start = 0;
                end = 15;
            }
            else if (stage == ExportStage.Scanning)
            {
                // Scanning and Reading use empty texts; any stage not listed leaves start and end
                // at 0, so Percent is 0 while StagePercent still reflects the ratio.
                info.Message = Unscramble("", "");
                start = 15;
                end = 30;
            }
            else if (stage == ExportStage.Reading)
            {
                info.Message = Unscramble("", "");
                start = 30;
                end = 45;
            }
            else if (stage == ExportStage.Converting)
            {
                info.Message = Unscramble("DiMJUDM,\"4z$\u001E\n\u0018\t÷", "X>\u0088ô®-vf\u0084|");
                start = 45;
                end = 55;
            }
            else if (stage == ExportStage.Writing)
            {
                info.Message = Unscramble("Qz`uxWX[W'g\u0007;(\u0006\u0018\u001F\u0019\u0013¦ÄàþÏÚ", "¨¬Éáð\u009A\u007Fßú¼");
                start = 55;
                end = 65;
            }
            else if (stage == ExportStage.Indexing)
            {
                info.Message = Unscramble("fO+(7*\u0013\u000E\0\u0012\\ÂþåùüÎÀÑÕ¶é\u0096¾²\u0080\u009F", "i+LU£÷Ó");
                start = 65;
                end = 85;
            }
            else if (stage == ExportStage.Finalizing)
            {
                info.Message = Unscramble("ÔùýúÅÔÝÜÒ¤ê\u0098¶«\u0083\u009F\u009A\u009Ao*XlzK^", "");
                start = 85;
                end = 100;
            }

            // Float division keeps fractional progress before truncating to int, so Percent only
            // reaches a stage's end when processed equals total.
            float ratio = (float)processed / total;
            float stageProgress = (end - start) * ratio;
            info.Percent = start + (int)stageProgress;
            info.Kind = ProgressKind.Detail;
            info.StagePercent = (int)(ratio * 100f);
            _progressPublisher.Publish(info);
        }

        /// <summary>
        /// Reverses a character-level XOR. The seed is the sum of the key's first four characters,
        /// and character i is XORed with (seed + 7i) % 255, since % binds tighter than ^. For
        /// example, a seed of 100 gives a mask of 114 at i = 2. The key must have at least four
        /// characters.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// The static logger is initialised with a name produced by Unscramble.
        /// </summary>
        static readonly ILogger Log = LogManager.GetLogger(Unscramble("", "ÎÐAÀÅ\t\u000F¾,"));
    }
}
