/*
 * Gathers the sync items for one brain and accessor, and also exports a brain into an archive
 * file. CollectSyncData builds a SyncJob and prepares it with SyncJobPreparer. It then runs it
 * through SyncCollector while file system events for that accessor and brain are suspended,
 * collecting every emitted item into one list. Collector stages become overall percentages in
 * ReportStageProgress. ExportBrain prepares thoughts in a committed session, hands the brain and
 * its accesses to BrainExporter, and then has the sync data store write the archive. Both methods
 * report through the shared ClientNotifier and close the store entry for their job or export id,
 * except where settings keep collected sync data.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CalsaVia;
using WelreLio.Core;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Core.Sync;
using WelreLio.Client.Data;
using WelreLio.Client.Entities;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    /// <summary>
    /// Holds only readonly injected collaborators and no mutable state of its own, so calls
    /// interact only through those services.
    /// </summary>
    public class ClientSyncService
    {
        private readonly ISyncDataStore _syncDataStore;
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        private readonly IFileSystemEventProcessor _fileSystemEventProcessor;
        private readonly ClientNotifier _notifier;
        private readonly SyncCollector _syncCollector;
        private readonly BrainExporter _brainExporter;
        private readonly SyncJobPreparer _syncJobPreparer;
        private readonly IClientDataConnectionManager _connectionManager;
        private readonly IClientLogic _clientLogic;
        private readonly ThoughtProcessor _thoughtProcessor;
        private readonly BrainSessionFactory _sessionFactory;
        private readonly IDataExchangeLogger _dataExchangeLogger;
        private readonly BrainAccessRepository _brainAccessRepository;

        /// <summary>
        /// Static logger shared by all instances; its name is produced by Decode when the type is
        /// initialized.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("", "2¾3\u0085\"Q6ä-¹qð'"));

        public ClientSyncService(ISyncDataStore syncDataStore, IBrainFilePathResolverFactory filePathResolverFactory, IFileSystemEventProcessor fileSystemEventProcessor, ClientNotifier notifier, SyncCollector syncCollector, BrainExporter brainExporter, SyncJobPreparer syncJobPreparer, IClientDataConnectionManager connectionManager, IClientLogic clientLogic, ThoughtProcessor thoughtProcessor, BrainSessionFactory sessionFactory, IDataExchangeLoggerProvider dataExchangeLoggerProvider, BrainAccessRepository brainAccessRepository)
        {
            _syncDataStore = syncDataStore;
            _filePathResolverFactory = filePathResolverFactory;
            _fileSystemEventProcessor = fileSystemEventProcessor;
            _notifier = notifier;
            _syncCollector = syncCollector;
            _brainExporter = brainExporter;
            _syncJobPreparer = syncJobPreparer;
            _connectionManager = connectionManager;
            _clientLogic = clientLogic;
            _thoughtProcessor = thoughtProcessor;
            _sessionFactory = sessionFactory;
            _brainAccessRepository = brainAccessRepository;
            // Only the provider is used, and only here; the logger it returns receives every data
            // exchange log entry written by this service.
            _dataExchangeLogger = dataExchangeLoggerProvider.GetLogger(Decode("Sfp^QKXV\u0011\u0005!=>\u000C\u001D^\"\ràþÚ÷ÑÇÝÂø¼»½«\u0094", "äµç\u0084\u000Eþ"));
        }

        /// <summary>
        /// Returns the collected items on success, or a failed result with no errors attached when
        /// anything throws, including cancellation. A non-null brainContext selects a baseline run
        /// against the saved SyncBaseline. A null one selects a full sync that derives the context
        /// from accesses and stores any accesses not yet in the repository. The progress callback
        /// only receives thought-processing updates, between 81 and 98 percent.
        /// </summary>
        public Result<List<SyncItem>> CollectSyncData(Guid jobId, Guid brainId, Guid accessorId, string accessorName, BrainContext? brainContext, IEnumerable<BrainAccess> accesses, bool includeFiles, int skippedCount, CancellationToken? cancellationToken, Action<string, int> progress)
        {
            try
            {
                var startTime = DateTime.Now;
                BrainContext context;
                if (brainContext.HasValue)
                {
                    context = brainContext.Value;
                }
                else
                {
                    // Single throws unless exactly one access belongs to accessorId; the exception
                    // reaches the catch below and the call returns a failed result.
                    var accessLevel = accesses.Single(x => x.AccessorId == accessorId).AccessType;
                    context = new BrainContext(accessorId, accessorName, brainId, brainId.ToString(), accessLevel, true);
                }
                var job = new SyncJob(jobId, accessorId, accessorName, brainId, context);

                SyncBaseline? baseline = null;
                SyncCollectResult collectResult;

                var items = new List<SyncItem>();

                // Events stay suspended only while this block runs; thought processing and folder
                // registration below happen after the suspension is disposed.
                using (_fileSystemEventProcessor.SuspendEvents(new Tuple<Guid, Guid>(context.AccessorId, context.BrainId)))
                {
                    if (brainContext.HasValue)
                    {
                        // This baseline instance is later published in BaselineSyncedMessage, so
                        // it is loaded before collection and kept in the outer variable.
                        baseline = SyncBaseline.Load(brainId);

                        _syncJobPreparer.Prepare(job, true, true);

                        // Items arrive through the callback one at a time and are appended in the
                        // order the collector emits them. collectResult supplies the thought ids
                        // processed further down.
                        collectResult = _syncCollector.Collect(job, false, baseline, cancellationToken, ReportStageProgress, item =>
                        {
                            items.Add(item);
                        });
                    }
                    else
                    {
                        _syncJobPreparer.Prepare(job, false, false);
                        _clientLogic.BeginSync(job);
                        _dataExchangeLogger.Log(DataExchangeLogLevel.Info, job, Decode("¤\u009A\u0088fxe}{\u0006cQLb\u000B\"67\u000B", "mKJê2y3^ã\\Õ\u0080¯¹«\u009D"), 97);

                        collectResult = _syncCollector.Collect(job, false, null, cancellationToken, ReportStageProgress, item =>
                        {
                            items.Add(item);
                        });

                        // A full sync adds a second pass for local changes, whose items are
                        // appended after the collector's items in the same list.
                        _syncCollector.CollectLocalChanges(job, ReportStageProgress, item =>
                        {
                            items.Add(item);
                        });

                        using var connection = _connectionManager.OpenConnection();

                        // Single above has already succeeded here, so accesses holds at least one
                        // element and First cannot fail on an empty sequence. Its BrainId selects
                        // the stored accesses to compare against.
                        var storedAccesses = _brainAccessRepository.GetBrainAccesses(accesses.First().BrainId);
                        // An access is skipped when a stored row already has the same BrainId and
                        // AccessorId, so repeated full syncs do not add it again; each inserted
                        // row gets a fresh Id.
                        foreach (var access in accesses.Where(access =>
                        {
                            return storedAccesses.Count(stored =>
                            {
                                return stored.BrainId == access.BrainId && stored.AccessorId == access.AccessorId;
                            }) == 0;
                        }))
                        {
                            connection.Insert(new BrainAccessEntity
                            {
                                Id = Guid.NewGuid(),
                                BrainId = access.BrainId,
                                AccessorId = access.AccessorId,
                                AccessType = access.AccessType
                            });
                        }

                        // All inserts are written by this single SaveChanges on the connection
                        // opened above, which is disposed when the else block ends.
                        connection.SaveChanges();
                    }
                }

                if (includeFiles)
                {
                    // One session serves every thought and is committed once after the loop. A
                    // cancellation thrown inside the loop leaves before Commit and goes to the
                    // catch.
                    if (collectResult.ThoughtIds.Count > 0)
                    {
                        using var session = _sessionFactory.OpenSession(context);
                        for (var index = 0; index < collectResult.ThoughtIds.Count; index++)
                        {
                            cancellationToken?.ThrowIfCancellationRequested();
                            var thoughtId = collectResult.ThoughtIds[index];

                            // Progress and a log entry are produced only at index 0, 100, 200 and
                            // so on, not for every thought.
                            if (index % 100 == 0)
                            {
                                var message = Localizer.Translate(Decode("", ""), new[] { index.ToString(Decode("E\"", ":áç\u0007\u008E\u001B¾=.")), collectResult.ThoughtIds.Count.ToString(Decode("^'", "T\u008CcËM\u0013ÉWVà")) });

                                // Thought processing is mapped onto 81 to 98 percent. With 1000
                                // thoughts, index 500 gives 81 + (int)(18 * 500 / 1000) = 90, and
                                // index 0 gives 81.
                                var percent = 81 + (int)(18f * index / collectResult.ThoughtIds.Count);
                                progress(message, percent);
                                _dataExchangeLogger.Log(DataExchangeLogLevel.Info, job, string.Concat(Decode("", "GuÜ;î£º¹"), $"{index}", Decode("%#3", "ÄÍÜ\u0095ô"), $"{collectResult.ThoughtIds.Count}", Decode("\u00A0", "")), 140);
                            }
                            _thoughtProcessor.ProcessThought(session, thoughtId, false);

                        }

                        session.Commit();
                    }

                    // Folder registration runs whenever includeFiles is set, even when there were
                    // no thoughts to process.
                    var brainFolder = _filePathResolverFactory.GetBrainFolder(context);

                    string iconsFolderPath, imagesFolderPath;
                    iconsFolderPath = Path.Combine(brainFolder, SyncFileNames.IconsFolder);
                    imagesFolderPath = Path.Combine(brainFolder, SyncFileNames.ImagesFolder);

                    // A folder path is added to the job only when the store already reports an
                    // entry of that name for this job; otherwise that folder is not added.
                    if (_syncDataStore.HasFile(jobId, SyncFileKind.CustomDirectory, SyncFileNames.IconsFolder))
                    {
                        _syncDataStore.AddFile(jobId, SyncFileKind.CustomDirectory, SyncFileNames.IconsFolder, iconsFolderPath);
                    }
                    if (_syncDataStore.HasFile(jobId, SyncFileKind.CustomDirectory, SyncFileNames.ImagesFolder))
                    {
                        _syncDataStore.AddFile(jobId, SyncFileKind.CustomDirectory, SyncFileNames.ImagesFolder, imagesFolderPath);
                    }
                }

                // Runs on both paths once collection has finished without an exception, marking
                // the pair as SyncCollectDone.
                _clientLogic.RefreshAccesses();
                _clientLogic.SetSyncState(brainId, accessorId, SyncState.SyncCollectDone);

                // A full sync publishes sync-finished with a false flag; a baseline run publishes
                // baseline-changed carrying the baseline loaded above.
                if (brainContext is null)
                {
                    EventAggregator.PublishSyncFinished(new BrainSyncedMessage(accessorId, brainId, false));
                }
                else
                {
                    EventAggregator.PublishBaselineChanged(new BaselineSyncedMessage(baseline));
                }

                // Elapsed time is measured from startTime, so it covers context setup, collection,
                // thought processing and folder registration.
                Logger.Info(LogMessage.Format(string.Concat(Decode("ôÐ®®½½¹\u0087Ê¸\u0095ph|a<jD\u000B\u0018", "\u001B:\tT\u0014"), $"{DateTime.Now - startTime}")), 172);

                // The user is notified only when skippedCount is positive; the count is formatted
                // into the translated text.
                if (skippedCount > 0)
                {
                    _notifier.ShowMessage(Localizer.Translate(Decode("+\u0004\0\u0018\u000Cñ¢Ú÷ÑÇÝÂõ¥¯\u009D«\u0090\u008F\u008F\u009B\u0099`JfmADFXY->\"", ""), 0, false), string.Format(Localizer.Translate(Decode("ÁâæòÖß\u009Cð\u00AD·¡§¨«\u008B\u0095·rwftrFNpLK'.<6\u0007\u0007\u0004\u0004", "CfÉ\u0015·\u009C<¯{dû.ë"), 1, false), skippedCount));
                }

                return Result<List<SyncItem>>.Success(items);
            }
            catch (Exception exception)
            {
                // Cancellation, including ThrowIfCancellationRequested in the thought loop, is
                // neither logged nor shown. Other exceptions are logged and shown with their
                // message. Both kinds return the same failed result.
                if (!(exception is OperationCanceledException))
                {
                    Logger.Error(LogMessage.Format(Decode("ÚÞÎÑË¶\u00A0¿¹þ\u009EÜ\u008E", "\u00A0Þï0:×N¯"), exception), 182);
                    _notifier.ShowMessage(Localizer.Translate(Decode("hE_YO0e\u0017+\u0012\u0008\u001C1\u0015âæþÿËÏÙØÞ", "½y».\u0099\u009Bß´VÙ»±"), 0, false), string.Concat(Localizer.Translate(Decode("\u0003<(0\u0014\u0019Z>ðûÿåËËÉËÊ¤«»³¹", ""), 0, false), Decode("§¾", "(1Uþ½Ä¶"), exception.Message));
                }
                return FailedResult<Result<List<SyncItem>>>.FromErrors(null);
            }
            finally
            {
                // Runs after success, failure and cancellation alike. The job's sync data is
                // closed unless settings keep it, then a Closed progress carrying this job id is
                // reported.
                if (!DataExchangeSettings.KeepSyncData)
                {
                    _syncDataStore.Close(jobId);
                }

                var closingProgress = ProgressInfo.Create("", ProgressInfo.ProgressState.Closed, ProgressKind.Simple);
                closingProgress.JobId = jobId;
                _notifier.ReportProgress(closingProgress);
            }
        }

        /// <summary>
        /// Writes the brain to exportFilePath as an archive. A null progress is replaced by a new
        /// detailed one for this brain. The given or created object is mutated and re-reported at
        /// each step, ending at 100 percent with state Completed. Exceptions are not caught here
        /// and reach the caller.
        /// </summary>
        public void ExportBrain(BrainContext context, string exportFilePath, bool withoutAccesses, ProgressInfo progress)
        {
            if (progress is null)
            {
                progress = ProgressInfo.ForBrain(Localizer.Translate(Decode("", "\u0088ih8-º"), 0, false), context.BrainId, context.AccessorId, ProgressInfo.ProgressState.Running, ProgressKind.Detailed);
            }

            _notifier.ReportProgress(progress);

            // Thought export preparation is committed and the session disposed before
            // BrainExporter runs.
            using (var session = _sessionFactory.OpenSession(context))
            {
                _thoughtProcessor.PrepareForExport(session);
                session.Commit();
            }

            var exportInfo = BrainExportInfo.FromContext(context);

            var accesses = new List<BrainAccess>();

            // With withoutAccesses set, an empty access list is exported; otherwise every
            // repository access of the brain is cast to BrainAccess.
            if (!withoutAccesses)
            {
                foreach (var access in _brainAccessRepository.GetBrainAccesses(exportInfo.BrainId))
                {
                    accesses.Add((BrainAccess)access);
                }
            }

            // The exporter's callback overwrites message and percent on the same progress object;
            // the percent is truncated to an int.
            _brainExporter.Export(exportInfo, accesses, false, (message, percent) =>
            {
                progress.Message = message;
                progress.Percent = (int)percent;
                _notifier.ReportProgress(progress);
            });

            progress.Message = Localizer.Translate(Decode("Í÷æòÖß\u009Cú¬¢¯»µ\u008D\u008D¤\u0088", "³\u001F\u007F6^"), 0, false);
            progress.Percent = 95;
            _notifier.ReportProgress(progress);

            // An existing file at the target path is deleted before SaveFile writes the archive
            // there.
            if (File.Exists(exportFilePath))
            {
                File.Delete(exportFilePath);
            }

            _syncDataStore.SaveFile(exportInfo.ExportId, SyncFileKind.BrainArchive, BrainFileNames.ExportArchive, exportFilePath);
            // The export's store entry is closed right after the archive is saved, with no
            // KeepSyncData check as in CollectSyncData.
            _syncDataStore.Close(exportInfo.ExportId);

            progress.Message = Localizer.Translate(Decode("", "Â'\u000Fe!§ß"), 0, false);
            progress.Percent = 100;
            progress.State = ProgressInfo.ProgressState.Completed;

            _notifier.ReportProgress(progress);
        }

        /// <summary>
        /// Turns a collector stage plus its current and total counts into an overall percentage.
        /// Each stage owns a fixed band: Started 0–15, Progress25 15–30, Progress50 30–45,
        /// Progress75 45–55, Progress85 55–65, Progress95 65–85, Complete 85–100. A stage not
        /// listed leaves both bounds at 0 and no message.
        /// </summary>
        private void ReportStageProgress(Guid jobId, SyncStage stage, int total, int current)
        {
            var progress = ProgressInfo.Create("", ProgressInfo.ProgressState.Running, ProgressKind.Detailed);
            progress.JobId = jobId;

            int stageStart = 0;
            int stageEnd = 0;

            if (stage == SyncStage.Started)
            {
                progress.Message = Decode("", "ä$ø×ÉkW");

                stageStart = 0;
                stageEnd = 15;
            }
            else if (stage == SyncStage.Progress25)
            {
                progress.Message = Decode("NWCP_2;&8:D'\u001B\u0017ëô", "");

                stageStart = 15;
                stageEnd = 30;
            }
            else if (stage == SyncStage.Progress50)
            {
                progress.Message = Decode("", "\u001E|\u0015ªc¸ög\tà&");

                stageStart = 30;
                stageEnd = 45;
            }
            else if (stage == SyncStage.Progress75)
            {
                progress.Message = Decode("", "\u0014\u0016øÅ\tCÚb");

                stageStart = 45;
                stageEnd = 55;
            }
            else if (stage == SyncStage.Progress85)
            {
                progress.Message = Decode("ÌÑÅÒÝÌµ¤º¼Â\u00A0\u009E\u0083\u009Btcuw\u0002`DRS6", "TÙÞ\u008F>\u0012Ù>'ü");

                stageStart = 55;
                stageEnd = 65;
            }
            else if (stage == SyncStage.Progress95)
            {
                progress.Message = Decode("bK/$+&/\n\u0004\u0016X>òùõøÊÄÕÙÊå\u008Aº¶\u0084\u009B", "");

                stageStart = 65;
                stageEnd = 85;
            }
            else if (stage == SyncStage.Complete)
            {
                progress.Message = Decode("w\\Z_&9\"11\u0001M=\u0015öìâùÿÉ\u008CúÎ¤¥¼", "ÁP\u0002\u0013");

                stageStart = 85;
                stageEnd = 100;
            }

            // For example, Progress50 with current 100 of total 200 gives ratio 0.5 and stageShare
            // 7.5, so Percent is 30 + 7 = 37 and StagePercent is 50; the share is truncated, not
            // rounded.
            float ratio = (float)current / total;
            float stageShare = (stageEnd - stageStart) * ratio;

            progress.Percent = stageStart + (int)stageShare;
            progress.Kind = ProgressKind.Detailed;
            progress.StagePercent = (int)(ratio * 100);
            _notifier.ReportProgress(progress);
        }

        /// <summary>
        /// Rebuilds a string from text and key. The first four key characters are summed into a
        /// seed, and the character at position i is XORed with (seed + 7 * i) % 255, since the
        /// modulo binds tighter than the XOR.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The sum is computed as an int and narrowed to char, so a total above 65535 wraps
            // around.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            return new string(chars);
        }
    }
}
