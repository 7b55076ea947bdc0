/*
 * Synchronises a brain's file set with the client store and exports a brain to a file.
 * GetDifferedFileSets builds a DataExchangeJob and suspends file-system event handling for the set
 * while the scanner collects changed HashedFile items. It can then process the files to exchange
 * inside a build activity and extract two exchange files into the brain path, before marking the
 * set synchronised and raising an event. ExportBrain rebuilds hashed files, resolves a
 * BrainContext and runs the exporter, then copies the export file out of the store. Both methods
 * report progress through the shared ClientNotifier, and OnScanProgress maps scanner stages onto
 * one percentage scale.
 */
namespace WelreLio.Sync {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using WelreLio.Core;
    using WelreLio.Core.Exchange;
    using WelreLio.Core.Model;
    using WelreLio.Core.Paths;
    using WelreLio.Core.Results;
    using WelreLio.Core.Storage;
    using WelreLio.Diagnostics.Logging;
    using WelreLio.Sync.Connection;
    using WelreLio.Sync.Library;


    public class FileSetSyncService {
        #region Dependencies

        private readonly ISyncDataStore _syncDataStore;
        private readonly IBrainFilePathResolverFactory _pathResolverFactory;
        private readonly IFileSystemEventProcessor _fileSystemEventProcessor;
        private readonly ClientNotifier _notifier;
        private readonly FileSetScanner _scanner;
        private readonly BrainExporter _exporter;
        private readonly ExchangeJobInitializer _jobInitializer;
        private readonly IClientDataConnectionManager _connectionManager;
        private readonly IClientLogic _clientLogic;
        private readonly HashedFileProcessor _hashedFileProcessor;
        private readonly BuildActivityFactory _buildActivityFactory;
        private readonly IDataExchangeLogger _exchangeLogger;
        private readonly BrainLibraryClient _libraryClient;

        /// <summary>
        /// Stores each dependency as given. Only the exchange logger is derived: it is fetched once
        /// from the provider under a name produced by Unscramble.
        /// </summary>
        public FileSetSyncService(ISyncDataStore syncDataStore, IBrainFilePathResolverFactory pathResolverFactory, IFileSystemEventProcessor fileSystemEventProcessor, ClientNotifier notifier, FileSetScanner scanner, BrainExporter exporter, ExchangeJobInitializer jobInitializer, IClientDataConnectionManager connectionManager, IClientLogic clientLogic, HashedFileProcessor hashedFileProcessor, BuildActivityFactory buildActivityFactory, IDataExchangeLoggerProvider exchangeLoggerProvider, BrainLibraryClient libraryClient) {
            _syncDataStore = syncDataStore;
            _pathResolverFactory = pathResolverFactory;
            _fileSystemEventProcessor = fileSystemEventProcessor;
            _notifier = notifier;
            _scanner = scanner;
            _exporter = exporter;
            _jobInitializer = jobInitializer;
            _connectionManager = connectionManager;
            _clientLogic = clientLogic;
            _hashedFileProcessor = hashedFileProcessor;
            _buildActivityFactory = buildActivityFactory;
            _exchangeLogger = exchangeLoggerProvider.GetLogger(Unscramble("ä³­ç«", "V3êÓ°¤A0°"));
            _libraryClient = libraryClient;
        }
        #endregion Dependencies


        /// <summary>
        /// Runs in one of two modes. With FileSet given, it rescans that set against a loaded
        /// BrainSnapshot. Without it, it builds a file-set reference from rPathURagCol, scans files
        /// and references, and registers missing library records. The collected HashedFile list is
        /// returned, or a failed result on any exception.
        /// </summary>
        public VResultUData<List<HashedFile>> GetDifferedFileSets(Guid BrainId, Guid AccessorId
        , Guid FSetDiffSid
        , string FSetDiffName
        , FileSetRef? FileSet
        , IEnumerable<PathURag> rPathURagCol
        , bool WithData
        , int ChunkSize
        , CancellationToken? ct
        , Action<string, int> ProgressCallback) {
            try {
                var sw = DateTime.Now;
                FileSetRef fileSet;
                if (FileSet.HasValue) {
                    fileSet = FileSet.Value;
                } else {
                    // Single throws unless exactly one entry matches FSetDiffSid; the catch below
                    // then turns that into a failed result.
                    var accessType = rPathURagCol.Single(x => x.AccessorId == FSetDiffSid).AccessType;
                    fileSet = new FileSetRef(FSetDiffSid, FSetDiffName, AccessorId, AccessorId.ToString(), accessType, true);
                }
                var pc = new DataExchangeJob(BrainId, FSetDiffSid, FSetDiffName, AccessorId, fileSet);
                BrainSnapshot snapshot = null;
                var hashedFiles = new List<HashedFile>();
                DataExchangeResult exchangeResult;
                // Event handling for this brain and file set stays suspended only for the scan and
                // library registration; the data-processing loop below runs after it has resumed.
                using (_fileSystemEventProcessor.Suspend(new Tuple<Guid, Guid>(fileSet.BrainId, fileSet.FileSetId))) {
                    if (FileSet.HasValue) {
                        snapshot = BrainSnapshot.Load(AccessorId);
                        // Snapshot mode initialises the job with both flags true, while the other
                        // branch passes both false.
                        _jobInitializer.Initialize(pc, true, true);
                        exchangeResult = _scanner.Scan(pc, false, snapshot, ct, OnScanProgress, (item) => hashedFiles.Add(item));
                    } else {
                        _jobInitializer.Initialize(pc, false, false);
                        _clientLogic.PrepareJob(pc);
                        _exchangeLogger.Log(ExchangeLogLevel.Info, pc, Unscramble("g[O&8%=;F#\u0011\u000C¢Ëâö÷Ë", ""), 97);
                        // Both Scan and ScanReferences append to the same hashedFiles list through
                        // their callbacks, so the result holds items from both passes.
                        exchangeResult = _scanner.Scan(pc, false, null, ct, OnScanProgress, (item) => hashedFiles.Add(item));
                        _scanner.ScanReferences(pc, OnScanProgress, (item) => hashedFiles.Add(item));
                        using (var malselectbatchloader = _connectionManager.CreateBatchLoader()) {
                            // Library records are looked up for the brain of the first path entry,
                            // so an empty rPathURagCol throws here.
                            var bbllist = _libraryClient.GetLibraryRecords(rPathURagCol.First().BrainId);
                            // Keeps each path entry whose BrainId and AccessorId pair has no
                            // matching library record; only those get a new BrainLibInfo with a
                            // fresh LibId.
                            var notfoundbreLibs = rPathURagCol.Where(bbl => bbllist.Count(ble => ble.BrainId == bbl.BrainId && ble.AccessorId == bbl.AccessorId) == 0);
                            foreach (var item in notfoundbreLibs) {
                                malselectbatchloader.Add(new BrainLibInfo() { LibId = Guid.NewGuid(), BrainId = item.BrainId, AccessorId = item.AccessorId, AccessType = item.AccessType });
                            }
                            // Nothing is written until Commit; disposing the loader without it
                            // would leave the added records unsaved.
                            malselectbatchloader.Commit();
                        }
                    }
                }
                // With WithData false, neither the files to exchange nor the two exchange files
                // are touched, but the set is still marked synchronised.
                if (WithData) {
                    if (exchangeResult.DataToExchange.Count > 0) {
                        using (var buildActivity = _buildActivityFactory.Begin(fileSet)) {
                            for (int i = 0; i < exchangeResult.DataToExchange.Count; i++) {
                                ct?.ThrowIfCancellationRequested();
                                var fileId = exchangeResult.DataToExchange[i];
                                // Progress and a log line are emitted for i = 0 and every
                                // hundredth file after it, not per file.
                                if (i % 100 == 0) {
                                    var cs = Texts.Get(Unscramble("\0='1\u0017\u0018]/ñìîâøÀâÑÖ®´", ""), new string[] { i.ToString(Unscramble("f\u001F", "7¢F\u0008¿zÅsÛ¥3ÔÆ°ÀÌ\u0011\u0005®")), exchangeResult.DataToExchange.Count.ToString(Unscramble("st", "#}DXOÜk")) });
                                    // Maps the loop onto the range 81 to 98. For example, i = 100
                                    // of 400 gives 18 * 100 / 400 = 4.5, truncated to 4, so 85.
                                    var progressPercents = 81 + (int)(18f * i / exchangeResult.DataToExchange.Count);
                                    ProgressCallback(cs, progressPercents);
                                    _exchangeLogger.Log(ExchangeLogLevel.Info, pc, string.Concat(new string[] { Unscramble("ZfyE_[W'g'63\rPQ", ""), $"{i}", Unscramble("\"&0", ""), $"{exchangeResult.DataToExchange.Count}", Unscramble("r", "") }), 140);
                                }

                                _hashedFileProcessor.Process(buildActivity, fileId, false);
                            }
                            // Commit runs only after every file has been processed; a cancellation
                            // or error inside the loop skips it.
                            buildActivity.Commit();
                        }
                    }
                    var InternalBrainPath = _pathResolverFactory.GetBrainPath(fileSet);

                    var ael_fn = Path.Combine(InternalBrainPath, ExchangeFileNames.FirstFile);
                    var ael_ln = Path.Combine(InternalBrainPath, ExchangeFileNames.SecondFile);
                    // Each exchange file is extracted from the client section only if the store
                    // holds it, so a missing file is silently skipped.
                    if (_syncDataStore.ContainsFile(BrainId, EncSec.Client, ExchangeFileNames.FirstFile)) {
                        _syncDataStore.ExtractFile(BrainId, EncSec.Client, ExchangeFileNames.FirstFile, ael_fn);
                    }
                    if (_syncDataStore.ContainsFile(BrainId, EncSec.Client, ExchangeFileNames.SecondFile)) {
                        _syncDataStore.ExtractFile(BrainId, EncSec.Client, ExchangeFileNames.SecondFile, ael_ln);
                    }
                }
                _clientLogic.Refresh();
                _clientLogic.SetSyncState(AccessorId, FSetDiffSid, SyncState.Synchronized);
                // The snapshot event is raised only in snapshot mode, where snapshot was loaded;
                // otherwise it stays null and the file-set event is used.
                if (!FileSet.HasValue) {
                    SyncEvents.RaiseFileSetSynced(new FileSetSyncedArgs(FSetDiffSid, AccessorId, false));
                } else {
                    SyncEvents.RaiseSnapshotSynced(new SnapshotSyncedArgs(snapshot));
                }
                // sw holds the start time, so the logged value is the elapsed time of the whole
                // run.
                _log.Info(LogMessage.Format(string.Concat(Unscramble("y/#=(\n\u000C\u0014W7èüüèÕ\u0088æØ\u0087ä", "¾\u0014I#µ°½\nºªDä"), $"{DateTime.Now - sw}"), Array.Empty<object>()), 172);
                // The message is shown whenever ChunkSize is positive, and ChunkSize fills the
                // format string's placeholder.
                if (ChunkSize > 0) {
                    _notifier.ShowMessage(Texts.Get(Unscramble("\u0094\u0089\u009B\u009D\u008Bu&F{mKYFq!#\u0001',\u000B\u000B\u001F\u001D\u001BÇùàúÁÁÝÒÐ±¿", "£[sk)éaÔUç_n2"), 0, false), string.Format(Texts.Get(Unscramble("", "Ù\u0089Í\u0005´÷"), 1, false), ChunkSize));
                }
                return VResultUData<List<HashedFile>>.FromData(hashedFiles);
            } catch (Exception ex) {
                // Cancellation is neither logged nor shown to the user, but it still falls through
                // to the failed result.
                if (!(ex is OperationCanceledException)) {
                    _log.Error(LogMessage.Format(Unscramble("ÔàüÃÝÀÒ\u00AD§ð¬î\u0098", "\u001EÉäÄ0i"), new object[] { ex }), 182);
                    _notifier.ShowMessage(Texts.Get(Unscramble("ROY_EJk\t!(\u000E\u001A+\u001F\u001CèäõÍÉÓÂÐ", "0>%\u0087\u0084UÓ\u00A0"), 0, false), string.Concat(Texts.Get(Unscramble("ÇøìÌØÅ\u0096ú´¿»©·\u0087\u0095\u008F\u008Ecn`~F", "H±QCÌ\u008C\u0013qûJ3"), 0, false), Unscramble("i`", "ô4ïJ\u0095\u0092w®"), ex.Message));
                }
                return ResultFactory<VResultUData<List<HashedFile>>>.Failed((List<string>)null);
            } finally {
                // The store is flushed on success and failure alike unless the settings keep it
                // open.
                if (!ExchangeSettings.KeepStoreOpen) {
                    _syncDataStore.Flush(BrainId);
                }
                // An Ended, Idle status is always reported last, so listeners can clear progress
                // for this brain.
                var finishedStatus = ProgressStatus.Create("", StatusKind.Ended, ProgressState.Idle);
                finishedStatus.BrainId = BrainId;
                _notifier.Report(finishedStatus);
            }
        }

        /// <summary>
        /// Reports progress on Status, or on a new one when it is null, through every stage, ending
        /// at 100 with Kind Succeeded. It has no catch, so an exception propagates and leaves the
        /// last reported status in place.
        /// </summary>
        public void ExportBrain(
            FileSetRef FileSet
          , string OutFilePath
          , bool ExcludeLibraries
          , ProgressStatus Status
        ) {
            if (Status is null) {
                Status = ProgressStatus.CreateFor(Texts.Get(Unscramble(",\u0008\u0007\u0011÷ø½ßÙØÀÄÉ\u00AD¥µ", "\u0097×\u0007ò"), 0, false), FileSet.FileSetId, FileSet.BrainId, StatusKind.Progress, ProgressState.Busy);
            }
            _notifier.Report(Status);
            BrainContext context;
            List<PathURag> libraryPaths;
            // Hashed files are rebuilt and committed before the context is resolved, so the export
            // works from the rebuilt data.
            using (var buildActivity = _buildActivityFactory.Begin(FileSet)) {
                _hashedFileProcessor.Rebuild(buildActivity);
                buildActivity.Commit();
            }
            context = BrainContext.Resolve(FileSet);
            libraryPaths = new List<PathURag>();
            // With ExcludeLibraries set, an empty library list is passed to the exporter.
            if (!ExcludeLibraries) {
                foreach (var library in _libraryClient.GetLibraryRecords(context.BrainId)) {
                    libraryPaths.Add((PathURag)library);
                }
            }
            _exporter.Export(context, libraryPaths, false, (message, progress) => {
                Status.Message = message;
                // The exporter's progress is truncated to an int and pushed through the same
                // Status object on each callback.
                Status.Percent = (int)progress;
                _notifier.Report(Status);
            });
            Status.Message = Texts.Get(Unscramble("", ""), 0, false);
            // After the exporter finishes, the status is fixed at 95 while the file is copied out
            // of the store.
            Status.Percent = 95;
            _notifier.Report(Status);
            // An existing file at OutFilePath is deleted first, so the export replaces it.
            if (File.Exists(OutFilePath)) {
                File.Delete(OutFilePath);
            }
            // The export file is read from the Export section of the store identified by
            // context.StoreId, not by the file set's BrainId.
            _syncDataStore.ExportFile(context.StoreId, EncSec.Export, BrainFileNames.ExportFile, OutFilePath);
            _syncDataStore.Flush(context.StoreId);
            Status.Message = Texts.Get(Unscramble("7\u0001ðèüá²åÃßÑÌ®¨°", ""), 0, false);
            Status.Percent = 100;
            Status.Kind = StatusKind.Succeeded;
            _notifier.Report(Status);
        }

        /// <summary>
        /// Transforms data one character at a time with a mask built from the first four characters
        /// of key. The same call applied to its own output returns the input, since each step is an
        /// XOR.
        /// </summary>
        private static string Unscramble(string data, string key) {
            // The sum of the four characters is cast to char, so it wraps modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                // % binds tighter than ^, so the mask is (seed + 7i) mod 255, between 0 and 254,
                // and only the low eight bits of each character change.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Converts a scanner callback into an overall percentage by giving each stage a fixed
        /// band: Listing 0 to 15, Hashing 15 to 30, Comparing 30 to 45, Indexing 45 to 55, Linking
        /// 55 to 65, Storing 65 to 85 and Finishing 85 to 100.
        /// </summary>
        private void OnScanProgress(Guid brainId, ScanStage stage, int total, int done) {
            var status = ProgressStatus.Create("", StatusKind.Progress, ProgressState.Busy);
            status.BrainId = brainId;
            // An unrecognised stage keeps both bounds at 0 and the empty message, so Percent stays
            // 0 while StepPercent still reflects done over total.
            int stageStart = 0;
            int stageEnd = 0;
            if (stage == ScanStage.Listing) {
                status.Message = Unscramble("¡\u008AodkfoJDV\u0018~2958\n\u0004\u0015\u0019\n¥ÞöùÎÚËÅ", "¤T¤T-Cµ\u0085ó\u0089");
                stageStart = 0;
                stageEnd = 15;
            } else if (stage == ScanStage.Hashing) {
                status.Message = Unscramble("", "y7ò2S\u0090");
                stageStart = 15;
                stageEnd = 30;
            } else if (stage == ScanStage.Comparing) {
                status.Message = Unscramble("", "sýAÍÅ\u0015,«s");
                stageStart = 30;
                stageEnd = 45;
            } else if (stage == ScanStage.Indexing) {
                status.Message = Unscramble(":\u0003\u0017\u001CãþçòÌÎ\u0090òÈ\u00A0¢§©", "µ¬ô\u0013\u0017^");
                stageStart = 45;
                stageEnd = 55;
            } else if (stage == ScanStage.Linking) {
                status.Message = Unscramble("Qz`uxWX[W'g\u0007;(\u0006\u0018\u001F\u0019\u0013¦ÄàþÏÚ", "N\u0001v;Çío'Ë8\u0011~\u0087_");
                stageStart = 55;
                stageEnd = 65;
            } else if (stage == ScanStage.Storing) {
                status.Message = Unscramble("\u0008-\t\u000E\u0011\u0008ñàþð¾äØÇÛ¢\u00A0¢³³\u0090Ë´\u0090mm|", "");
                stageStart = 65;
                stageEnd = 85;
            } else if (stage == ScanStage.Finishing) {
                status.Message = Unscramble("", "¥·É\"\u0018>d");
                stageStart = 85;
                stageEnd = 100;
            }
            float fraction = (float)done / (float)total;
            float stageProgress = (stageEnd - stageStart) * fraction;
            // For example, Hashing with done 50 of 200 gives fraction 0.25 and 15 * 0.25 = 3.75,
            // truncated to 3, so Percent is 18.
            status.Percent = stageStart + (int)stageProgress;
            status.State = ProgressState.Busy;
            // StepPercent is progress within the current stage alone. In the example above it is
            // 25.
            status.StepPercent = (int)(fraction * 100f);
            _notifier.Report(status);
        }

        #region [Constants - 常量]
        /// <summary>
        /// Журнал
        /// </summary>
        static readonly ILogger _log = LogManager.GetLogger(Unscramble("ÒåñÙÐÈÙÙ\u0090\u0086\u00A0º¿\u008F\u009CÁ£\u008E`~ZwQG]Bx<;=+\u0014", "·\u0012Íî\t\u0016i$÷g"));
        #endregion
    }
}
