/*
 * Migrates a brain into a target brain and reports progress, events and messages to the user along
 * the way. MigrateBrain works in one of two modes. With a given target brain it loads saved
 * metadata and imports into that target. Without one it builds a new brain, registers and imports
 * the job, and adds any missing accessor records. Either mode may then deactivate files and copy
 * settings and state files, and it ends by marking the brain as migrated. MigrateBrainFile runs a
 * migration plan and moves the resulting file into place, and OnMigrationProgress maps each
 * migration step onto a slice of an overall percentage. All user-visible and log text comes from
 * DecodeString.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio.Client.Data;
using WelreLio.Client.Entities;
using WelreLio.Core;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Files;
using WelreLio.Core.Migration;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public class MigrationManager
    {
        /// <summary>
        /// Shared static logger for timing and error entries; its name comes from DecodeString, so
        /// the static DecodeString method must stay callable during type initialization.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("VauUlDE]\u0014\u0002$&33\u0010E'\nåõÇøìÌØÅýÇ¶¢¦¯", "YÄkxR\u007FI"));

        private readonly BrainPathResolver _brainPathResolver;

        private readonly IBrainFilePathResolverFactory _brainFilePathResolverFactory;

        private readonly IBrainLockProvider _brainLockProvider;

        private readonly IUserFeedback _userFeedback;

        private readonly IMigrationImporter _importer;

        private readonly IMigrationRunner _migrationRunner;

        private readonly IMigrationPreparer _migrationPreparer;

        private readonly IClientDataConnectionManager _connectionManager;

        private readonly IMigrationTracker _migrationTracker;

        private readonly BrainFileStateService _fileStateService;

        private readonly IBrainContextFactory _contextFactory;

        /// <summary>
        /// The null initializer is always replaced in the constructor by the logger from the
        /// provider, which is used for per-job exchange log entries.
        /// </summary>
        private readonly IDataExchangeLogger _exchangeLogger = null;

        public MigrationManager(BrainPathResolver brainPathResolver, IBrainFilePathResolverFactory brainFilePathResolverFactory, IBrainLockProvider brainLockProvider, IUserFeedback userFeedback, IMigrationImporter importer, IMigrationRunner migrationRunner, IMigrationPreparer migrationPreparer, IClientDataConnectionManager connectionManager, IMigrationTracker migrationTracker, BrainFileStateService fileStateService, IBrainContextFactory contextFactory, IDataExchangeLoggerProvider exchangeLoggerProvider)
        {
            _brainPathResolver = brainPathResolver;
            _brainFilePathResolverFactory = brainFilePathResolverFactory;
            _brainLockProvider = brainLockProvider;
            _userFeedback = userFeedback;
            _importer = importer;
            _migrationRunner = migrationRunner;
            _migrationPreparer = migrationPreparer;
            _connectionManager = connectionManager;
            _migrationTracker = migrationTracker;
            _fileStateService = fileStateService;
            _contextFactory = contextFactory;
            _exchangeLogger = exchangeLoggerProvider.GetLogger(DecodeString("U`jToEB\\\u0017\u0003+'02\u0017D$\u000B\u001AôÄùëÍÛÄòÆµ£¡®", "Ý\u000Cg¯u\u0012"));
        }

        /// <summary>
        /// Returns Success with every JobProgress the importer reported, or Failure with a null
        /// list on any exception. When targetBrain has a value, that target is used and the
        /// migration-completed event is raised with the loaded metadata. Otherwise a BrainInfo is
        /// built from brainId, and accessors must hold exactly one entry for accessorId, or Single
        /// throws and the call fails. The finally block runs on every path, including cancellation.
        /// </summary>
        public OperationResult<List<JobProgress>> MigrateBrain(Guid sourceBrainId, Guid brainId, Guid accessorId, string brainName, BrainInfo? targetBrain, IEnumerable<BrainAccessor> accessors, bool finalizeFiles, int skippedFileCount, CancellationToken? cancellationToken, Action<string, int> reportProgress)
        {
            try
            {
                var startTime = DateTime.Now;
                BrainInfo brainInfo;
                ImportResult importResult;
                if (targetBrain.HasValue)
                {
                    brainInfo = targetBrain.Value;
                }
                else
                {
                    // Single throws when zero or several accessors match; the catch turns that
                    // into a Failure result and shows the error message.
                    var accessType = accessors.Single(accessor => accessor.AccessorId == accessorId)
                        .AccessType;
                    brainInfo = new BrainInfo(accessorId, brainName, brainId, brainId.ToString(), accessType, true);
                }
                // The same job object goes to the preparer, tracker, importer and exchange logger,
                // so they all see one job identity.
                var job = new MigrationJob(sourceBrainId, accessorId, brainName, brainId, brainInfo);
                var metadata = default(MigrationMetadata);
                var jobProgressList = new List<JobProgress>();
                // The lock is keyed on the target accessor and brain pair and covers only
                // preparation, import and accessor insertion; file deactivation and file copying
                // below run after it is released.
                using (_brainLockProvider.AcquireLock(new Tuple<Guid, Guid>(brainInfo.AccessorId, brainInfo.BrainId)))
                {
                    if (targetBrain.HasValue)
                    {
                        metadata = MigrationMetadata.Load(brainId);
                        // In this mode the job is not registered with the tracker, and
                        // ImportPending is not called.
                        _migrationPreparer.Prepare(job, true, true);
                        importResult = _importer.Import(job, false, metadata, cancellationToken, OnMigrationProgress, delegate (JobProgress jobProgress)
                        {
                            jobProgressList.Add(jobProgress);
                        });
                    }
                    else
                    {
                        _migrationPreparer.Prepare(job, false, false);
                        _migrationTracker.RegisterJob(job);
                        _exchangeLogger.Log(ExchangeLogLevel.Info, job, DecodeString("g[O&8%=;F#\u0011\u000C¢Ëâö÷Ë", "\u009DBUøu"));
                        importResult = _importer.Import(job, false, (MigrationMetadata)null, cancellationToken, OnMigrationProgress, delegate (JobProgress jobProgress)
                        {
                            jobProgressList.Add(jobProgress);
                        });
                        _importer.ImportPending(job, OnMigrationProgress, delegate (JobProgress jobProgress)
                        {
                            jobProgressList.Add(jobProgress);
                        });
                        using (ClientDataConnection connection = _connectionManager.OpenConnection())
                        {
                            List<AccessorRecord> existingRecords = connection.GetBrainAccessors(accessors.First().BrainId);
                            // Inserts only accessors with no existing record for the same BrainId
                            // and AccessorId pair, so repeated runs add no duplicates. Existing
                            // records are fetched for the first accessor's BrainId only, and First
                            // throws if accessors is empty.
                            foreach (var accessor in accessors.Where(accessor => existingRecords.Count(record => record.BrainId == accessor.BrainId
                                && record.AccessorId == accessor.AccessorId) == 0))
                            {
                                connection.Insert(new AccessorRecord()
                                {
                                    Id = Guid.NewGuid(),
                                    BrainId = accessor.BrainId,
                                    AccessorId = accessor.AccessorId,
                                    AccessType = accessor.AccessType
                                });
                            }
                            // One SaveChanges call commits all inserts together after the loop.
                            connection.SaveChanges();
                        }
                    }
                }
                if (finalizeFiles)
                {
                    // Deactivation uses its own context on the target brain. SaveChanges runs once
                    // after the loop, so a cancellation mid-loop throws before it and skips that
                    // save.
                    if (importResult.FilesToDeactivate.Count > 0)
                    {
                        using (BrainDbContext context = _contextFactory.Create(brainInfo))
                        {
                            for (int index = 0; index < importResult.FilesToDeactivate.Count; index++)
                            {
                                if (cancellationToken.HasValue)
                                {
                                    cancellationToken.Value.ThrowIfCancellationRequested();
                                }
                                Guid fileId = importResult.FilesToDeactivate[index];
                                // Reports every 100th file, starting at index 0, so progress is
                                // not reported once per file.
                                if (index % 100 == 0)
                                {
                                    string message = Strings.Get(DecodeString("\u00185/\t\u001F\0U×ùôöêÀÈúÙ®¦¼", "\u0085º5Û*S."), index.ToString(DecodeString("|\t", "")), importResult.FilesToDeactivate.Count.ToString(DecodeString("ðõ", "")));
                                    // Maps deactivation onto 81 to 98 percent, since index never
                                    // reaches the count. For example, index 50 of 100 gives 81 +
                                    // (int)(18 * 50 / 100) = 81 + 9 = 90.
                                    int percent = 81 + (int)(18f * index / importResult.FilesToDeactivate.Count);
                                    reportProgress(message, percent);
                                    _exchangeLogger.Log(ExchangeLogLevel.Info, job, DecodeString("", "¸ä ñ2Å\u009F~\u0003") + index.ToString() + DecodeString("", "ähd|\u0010åZ") + importResult.FilesToDeactivate.Count.ToString() + DecodeString("ê", "À}])ýÆê0\u0019ÛãDK"));
                                }
                                _fileStateService.SetFileActive(context, fileId, false);
                            }
                            context.SaveChanges();
                        }
                    }
                    string sourceFolder = _brainPathResolver.GetLocalBrainFolder(sourceBrainId);
                    string settingsFilePath = Path.Combine(sourceFolder, MigrationFileNames.SettingsFile);
                    string stateFilePath = Path.Combine(sourceFolder, MigrationFileNames.StateFile);
                    string targetFolder = _brainFilePathResolverFactory.GetBrainFolder(brainInfo);
                    // File.Copy is called without overwrite, so an existing file of the same name
                    // in the target folder makes it throw, and the whole call becomes a Failure.
                    if (File.Exists(settingsFilePath))
                    {
                        File.Copy(settingsFilePath, Path.Combine(targetFolder, MigrationFileNames.SettingsFile));
                    }
                    if (File.Exists(stateFilePath))
                    {
                        File.Copy(stateFilePath, Path.Combine(targetFolder, MigrationFileNames.StateFile));
                    }
                }
                // Runs on both paths after the import work, whether or not finalizeFiles was set.
                _migrationTracker.Reload();
                _migrationTracker.SetMigrationState(brainId, accessorId, MigrationState.Migrated);
                // A new brain raises the plain migrated event, while an existing target raises the
                // completed event carrying the loaded metadata, which is null if
                // MigrationMetadata.Load returned null.
                if (!targetBrain.HasValue)
                {
                    MigrationEvents.RaiseMigrated();
                }
                else
                {
                    MigrationEvents.RaiseMigrationCompleted(new MigrationCompletedEventArgs(metadata));
                }
                // Logs the elapsed wall-clock time measured from startTime.
                Logger.Info(LogMessage.Format(DecodeString("ôÐ®®½½¹\u0087Ê¸\u0095ph|a<jD\u000B\u0018", "\u0016\u0002å´áµlM") + (DateTime.Now - startTime).ToString()));
                if (skippedFileCount > 0)
                {
                    _userFeedback.ShowMessage(Strings.Get(DecodeString("gXL,8%v\u0016\u000B\u001D\u001B\töÁñóÑ×ÜÛÛ¯\u00AD«\u0097©\u0090\u008A\u0091\u0091lmabn", ""), 0, false), string.Format(Strings.Get(DecodeString("¬\u0081\u0083\u0095p}>^sUCAN\t)+\u0019/\u0014\u0003\u0013\u0017åãÏáèÂÉÙÕÚ¨¹§", ""), 1, false), skippedFileCount));
                }
                return OperationResult<List<JobProgress>>.Success(jobProgressList);
            }
            catch (Exception ex)
            {
                // Cancellation is neither logged nor shown to the user, but it still returns
                // Failure.
                if (!(ex is OperationCanceledException))
                {
                    Logger.Error(LogMessage.Format(DecodeString("ÔàüÃÝÀÒ\u00AD§ð¬î\u0098", "+9lÀc~\u0091¤"), ex));
                    _userFeedback.ShowMessage(Strings.Get(DecodeString("¿\u0090ucan\u000Fm]DR6\u000F;8\u000C\u0008\t!\u0015÷æô", ",Û Î"), 0, false), Strings.Get(DecodeString("v+=;)\u0016G5\u0005\u000CêþÆôÄÐßÓÞ°®¶", "Æ`è/;\u009Fb"), 0, false) + DecodeString("FY", "") + ex.Message);
                }
                return ResultFactory<OperationResult<List<JobProgress>>>.Failure((List<string>)null);
            }
            finally
            {
                // The source brain's file cache is invalidated after every attempt unless a global
                // setting suppresses it. A completed progress entry tagged with sourceBrainId is
                // also reported so the UI can end that operation.
                if (!DataExchangeSettings.SuppressCacheReset)
                {
                    BrainFileCache.Invalidate(_brainPathResolver.GetBrainFilePath(sourceBrainId), true);
                }
                var completedProgress = ProgressInfo.Create(string.Empty, ProgressInfo.ProgressState.Completed, ProgressDisplayMode.Default);
                completedProgress.OperationId = sourceBrainId;
                _userFeedback.ReportProgress(completedProgress);
            }
        }


        /// <summary>
        /// Has no catch, so any failure propagates to the caller. A null progress is replaced by a
        /// new minimized one for this brain, and that same object is mutated and re-reported at
        /// each stage.
        /// </summary>
        public void MigrateBrainFile(BrainInfo brainInfo, string targetFilePath, bool skipAccessors, ProgressInfo progress)
        {
            if (progress == null)
            {
                progress = ProgressInfo.CreateForBrain(Strings.Get(DecodeString("", "ç0J{\u0089×MýÞ>\u0097"), 0, false), brainInfo.BrainId, brainInfo.AccessorId, ProgressInfo.ProgressState.Working, ProgressDisplayMode.Minimaze);
            }
            _userFeedback.ReportProgress(progress);
            MigrationPlan plan;
            using (BrainDbContext context = _contextFactory.Create(brainInfo))
            {
                // File states are reset and saved in their own context before the plan is created
                // and the runner starts.
                _fileStateService.ResetForMigration(context);
                context.SaveChanges();
            }
            plan = MigrationPlan.Create(brainInfo);
            var accessors = new List<BrainAccessor>();
            // With skipAccessors set, the runner receives an empty accessor list.
            if (!skipAccessors)
            {
                using (ClientDataConnection connection = _connectionManager.OpenConnection())
                {
                    foreach (var record in connection.GetBrainAccessors(plan.BrainId))
                    {
                        accessors.Add((BrainAccessor)record);
                    }
                }
            }
            // The runner's double percent is truncated to an int, and the shared progress object
            // is re-reported on each callback.
            _migrationRunner.Run(plan, accessors, false, delegate (string message, double percent)
            {
                progress.Message = message;
                progress.Percent = (int)percent;
                _userFeedback.ReportProgress(progress);
            });
            progress.Message = Strings.Get(DecodeString("\"\u0016\u0005\u0013ñþ¿ÛóÃÌÚÒ¬®\u0085§", "ú¯Dx\u0086\\Db"), 0, false);
            progress.Percent = 95;
            _userFeedback.ReportProgress(progress);
            string migratedFilePath = _brainPathResolver.GetMigratedFilePath(plan.TargetBrainId);
            // Any existing target is deleted first because File.Move does not overwrite an
            // existing destination. CreateDirectory creates missing parent folders and does
            // nothing if they already exist.
            if (File.Exists(targetFilePath))
            {
                File.Delete(targetFilePath);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(targetFilePath));
            File.Move(migratedFilePath, targetFilePath);
            // Invalidates the target brain's cached file after the move, so later reads see the
            // new file.
            BrainFileCache.Invalidate(_brainPathResolver.GetBrainFilePath(plan.TargetBrainId), true);
            progress.Message = Strings.Get(DecodeString("BvesQ^\u001F~V($'3\u0007\r", "óg$\u0087\u0001Ï\u001CA»zpþNY"), 0, false);
            progress.Percent = 100;
            // Ends at 100 percent in the DrawingFiles state rather than a completed state.
            progress.State = ProgressInfo.ProgressState.DrawingFiles;
            _userFeedback.ReportProgress(progress);
        }

        /// <summary>
        /// Converts a step's done/total count into an overall percentage. Each step owns a fixed
        /// range: 0–15, 15–30, 30–45, 45–55, 55–65, 65–85 and 85–100. An unknown step keeps the
        /// range 0–0 and an empty message. For example, Indexing with done 5 of total 10 gives
        /// fraction 0.5, so Percent is 65 + (int)(20 * 0.5) = 75 and StepPercent is 50.
        /// </summary>
        private void OnMigrationProgress(Guid operationId, MigrationStep step, int total, int done)
        {
            var progress = ProgressInfo.Create(string.Empty, ProgressInfo.ProgressState.Working, ProgressDisplayMode.Minimaze);
            progress.OperationId = operationId;
            var stepStart = 0;
            var stepEnd = 0;
            if (step == MigrationStep.CreateBrainFile)
            {
                progress.Message = DecodeString("ÒûÿôûÖßÚÔ¦è\u008E¢©\u0085\u0088\u009A\u0094df{6OAH]K$4", "Ja\u0010Æd\u0019XÄ}");
                stepStart = 0;
                stepEnd = 15;
            }
            else if (step == MigrationStep.CreateThumbnail)
            {
                progress.Message = DecodeString("Ñúàõø×ØÛ×§ç\u0082¼²\u0088\u0099", "\u0095p·Ã}aôÎ");
                stepStart = 15;
                stepEnd = 30;
            }
            else if (step == MigrationStep.ExtractingMetadata)
            {
                progress.Message = DecodeString("", ">w5ÞRhÓ3ÊÞ\u0091\u009CÅ");
                stepStart = 30;
                stepEnd = 45;
            }
            else if (step == MigrationStep.PreparingFormat)
            {
                progress.Message = DecodeString("£\u0088mjudmLBT\u001A\u0004>*8)\u0017", "~òÓ®z\u0083-Õ");
                stepStart = 45;
                stepEnd = 55;
            }
            else if (step == MigrationStep.Migrating)
            {
                progress.Message = DecodeString("", "øoæ~«¹\u00AD2ÞOaMz");
                stepStart = 55;
                stepEnd = 65;
            }
            else if (step == MigrationStep.Indexing)
            {
                progress.Message = DecodeString("V\u007F{xGZC^P\"l\u0012.\u0015\t\u000C\u001E\u0010áåæ¹æÎÂÐÏ", "");
                stepStart = 65;
                stepEnd = 85;
            }
            else if (step == MigrationStep.DrawingFiles)
            {
                progress.Message = DecodeString("?\u0004\u0012çîáêÉÉÉ\u0095õ\u00AD¾´ª±\u0087\u0081Ô²wo|k", "8!µ`ä÷\u0011#¡Ã");
                stepStart = 85;
                stepEnd = 100;
            }
            // Float division, so a partial count gives a fraction between 0 and 1 instead of
            // integer division's 0.
            var fraction = (float)done / total;
            float stepProgress = (stepEnd - stepStart) * fraction;
            progress.Percent = stepStart + (int)stepProgress;
            progress.DisplayMode = ProgressDisplayMode.Minimaze;
            progress.StepPercent = (int)(fraction * 100f);
            _userFeedback.ReportProgress(progress);
        }

        /// <summary>
        /// Reverses a character XOR. The seed is the sum of the key's first four characters, so the
        /// key needs at least four characters. Each character at position i is XORed with (seed + 7
        /// * i) % 255, because % binds tighter than ^. Applying the same key again restores the
        /// input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
