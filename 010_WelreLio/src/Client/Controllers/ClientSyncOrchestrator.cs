/*
 * Runs brain synchronization jobs as a chain of steps against the sync server: negotiate, build
 * and upload a local delta, wait for and download the remote delta, merge it locally, wait for the
 * remote merge, commit sync points and finalize. Start must run first, because
 * BeginSynchronization does nothing until Start has stored the can-sync callback.
 * BeginSynchronization starts a new job, queues it as pending, or resumes or restarts a stored
 * one. The polling loop launched by Start picks up pending jobs whenever none is running. StartJob
 * runs each chain on a thread-pool task, where every step records its successor's state with
 * TransitionTo and then calls it directly, so a stored state can later be mapped back to the step
 * that resumes it. Network steps retry transient failures with capped exponential back-off, and
 * failures go through HandleFailure, which ends the job with MarkFinished and may show a dialog on
 * its own task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client.Brains;
using WelreLio.Core;
using WelreLio.Core.Api;
using WelreLio.Core.Brains;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Core.Storage;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Controllers
{
    /// <summary>
    /// Sequences sync jobs kept in a SyncJobStore. Job state, the running flag and byte counters
    /// are changed while holding _orchestratorStartStopLock, while the long-running network and
    /// merge work runs outside that lock on background tasks.
    /// </summary>
    public sealed class ClientSyncOrchestrator : IClientSyncOrchestrator
    {
        /// <summary>
        /// Overall progress values reported with each state change, on a 0 to 95 scale in chain
        /// order. MarkFinished reuses ProgressNegotiating (0) for the finished state.
        /// </summary>
        private const int ProgressNegotiating = 0;
        private const int ProgressCreatingLocalDelta = 5;
        private const int ProgressUploadingLocalDelta = 20;
        private const int ProgressWaitingForRemoteDelta = 35;
        private const int ProgressDownloadingRemoteDelta = 50;
        private const int ProgressMergingLocally = 65;
        private const int ProgressWaitingForRemoteMerge = 80;
        private const int ProgressCommittingSyncPoints = 95;
        /// <summary>
        /// Upper bound for the back-off delay in ShouldRetry, in seconds, before jitter is added.
        /// </summary>
        private const int MaximumBackOffSeconds = 32;
        /// <summary>
        /// Retry limit for every network step. The same value of 100 also scales the secondary
        /// transfer percentage, and it sets the pause before a restarted job is re-added.
        /// </summary>
        private const int MaximumAttempts = 100;
        /// <summary>
        /// Set by Start and not readonly. BeginSynchronization treats a null value as "not started"
        /// and returns at once.
        /// </summary>
        private Func<bool> _canSyncFunc;
        /// <summary>
        /// Optional callback that opens a brain by id. It is used only by the failure dialog in
        /// HandleFailure, and only when it is not null.
        /// </summary>
        private Action<Guid> _openBrainAction;
        private readonly ClientSettings _clientSettings;
        private readonly ClientSyncOrchestratorLocationOptions _clientSyncOrchestratorLocationOptions;
        private readonly SyncJobStore _syncJobStore;
        private readonly SyncServerClient _syncServerClient;
        private readonly DeltaProcessor _deltaProcessor;
        private readonly SyncTransferService _syncTransferService;
        private readonly BrainStorageLocations _brainStorageLocations;
        private readonly ISyncDataStore _syncDataStore;
        private readonly SyncUserInterface _userInterface;
        private readonly BrainWindowManager _brainWindowManager;
        private readonly IBrainFilePathResolverFactory _brainFilePathResolverFactory;
        private readonly IGraphicsManager _graphicsManager;
        private readonly IClientLogic _clientLogic;
        private readonly BrainSyncTracker _brainSyncTracker;
        private readonly TempFolderProvider _tempFolderProvider;
        private readonly INativeCoreUtilities _nativeCoreUtilities;
        private readonly IDataExchangeLogger _dataExchangeLogger;
        /// <summary>
        /// Decimal gigabyte, 1,000,000,000 bytes. IsLowOnDiskSpace flags a drive whose free space
        /// is below this.
        /// </summary>
        private const int GigaByteSize = 1000000000;
        public event EventHandler<SyncJobProgressChange> SyncProgressUpdated;
        public event EventHandler<SyncedThoughtNavigation> NavigateToSyncedThought;
        public event EventHandler<SyncJobStateChange> SyncStarted;
        public event EventHandler<SyncJobStateChange> SyncFinished;
        /// <summary>
        /// Guards job-store changes, state transitions, the choice of which job runs, and
        /// _syncJobCheckState. BeginSynchronization releases it temporarily while a resume dialog
        /// is open.
        /// </summary>
        private readonly object _orchestratorStartStopLock = new object();
        /// <summary>
        /// Source of the 0 to 799 ms jitter added to retry delays.
        /// </summary>
        private readonly Random _random = new Random();
        /// <summary>
        /// Last user-facing error per job key. A background job that fails again with the same
        /// message shows no new dialog. A successful finish, or a negotiation that reports no sync
        /// is needed, clears the entry.
        /// </summary>
        private readonly Dictionary<Guid, string> _lastErrorMessages = new Dictionary<Guid, string>();
        /// <summary>
        /// Pending completion notices keyed by brain and account. BeginSynchronization adds them,
        /// and FinalizeJob looks them up and removes them after ShowCompletion. Struct equality
        /// makes identical entries collapse into one.
        /// </summary>
        private readonly HashSet<SyncJobCompletionCheckState> _syncJobCheckState = new HashSet<SyncJobCompletionCheckState>();
        private readonly object _openDialogsLock = new object();
        /// <summary>
        /// Keys of jobs whose failure dialog is currently open. BeginSynchronization refuses a new
        /// sync for a key in this set. HandleFailure adds the key before showing the dialog and
        /// removes it in a finally block. Access is guarded by _openDialogsLock.
        /// </summary>
        private readonly HashSet<Guid> _jobsWithOpenDialog = new HashSet<Guid>();

        private static readonly ILogger Log = LogManager.GetLogger(Deobfuscate("", ""));

        /// <summary>
        /// Stores the collaborators. No work happens until Start is called.
        /// </summary>
        public ClientSyncOrchestrator(ClientSettings clientSettings,
            ClientSyncOrchestratorLocationOptions clientSyncOrchestratorLocationOptions,
            SyncJobStore syncJobStore, SyncServerClient syncServerClient, DeltaProcessor deltaProcessor,
            SyncTransferService syncTransferService, BrainStorageLocations brainStorageLocations,
            ISyncDataStore syncDataStore, SyncUserInterface userInterface, BrainWindowManager brainWindowManager,
            IBrainFilePathResolverFactory brainFilePathResolverFactory, IGraphicsManager graphicsManager,
            IClientLogic clientLogic, BrainSyncTracker brainSyncTracker, TempFolderProvider tempFolderProvider,
            IDataExchangeLoggerProvider dataExchangeLoggerProvider, INativeCoreUtilities nativeCoreUtilities)
        {
            _clientSettings = clientSettings;
            _clientSyncOrchestratorLocationOptions = clientSyncOrchestratorLocationOptions;
            _syncJobStore = syncJobStore;
            _syncServerClient = syncServerClient;
            _deltaProcessor = deltaProcessor;
            _syncTransferService = syncTransferService;
            _brainStorageLocations = brainStorageLocations;
            _syncDataStore = syncDataStore;
            _userInterface = userInterface;
            _brainWindowManager = brainWindowManager;
            _brainFilePathResolverFactory = brainFilePathResolverFactory;
            _graphicsManager = graphicsManager;
            _clientLogic = clientLogic;
            _brainSyncTracker = brainSyncTracker;
            _tempFolderProvider = tempFolderProvider;
            _nativeCoreUtilities = nativeCoreUtilities;
            // Obtains a named data exchange logger once. Every per-job log line in this class goes
            // through it.
            _dataExchangeLogger = dataExchangeLoggerProvider.GetLogger(Deobfuscate("-èâÌçýÊÄ\u009FûÓ¯¨º¯Ìº\u0089\u0099\u009D(NxrGGDdG+/\u001C(\u0002\0\n\u0005\töêæöÒ", ""));
        }

        /// <summary>
        /// Recovers stored jobs and then begins polling. Under the lock it clears the store,
        /// deletes upload folders left behind by jobs that no longer exist, and marks the remaining
        /// jobs as not running so that BeginSynchronization can resume or restart them. The polling
        /// loop runs on a background task and never returns.
        /// </summary>
        public void Start(Func<bool> canSyncFunc, Action<Guid> openBrainAction)
        {
            _canSyncFunc = canSyncFunc;
            _openBrainAction = openBrainAction;
            lock (_orchestratorStartStopLock)
            {
                // Runs before the remaining jobs are listed, so the cleanup of upload folders and
                // the reset of running flags below only see the jobs that survive this call.
                _syncJobStore.ClearSyncJobsAndFailLocalDeltaEntries();
                List<SyncJob> syncJobsRunning = _syncJobStore.GetSyncJobs();
                foreach (SyncJob syncJobRunning in syncJobsRunning)
                {
                    // Resets the sync tracker of every surviving job's brain, because a chain that
                    // was interrupted never reached MarkFinished, which is where End is called.
                    _brainSyncTracker.Reset(syncJobRunning.Brain);
                }

                DirectoryInfo standardizedUploadDirectory = new DirectoryInfo(_clientSyncOrchestratorLocationOptions
                    .SyncFileUploadFolder);
                // Creates the upload folder if needed. Creating a folder that already exists does
                // not fail, so GetDirectories can safely enumerate it afterwards.
                standardizedUploadDirectory.Create();
                foreach (DirectoryInfo orphanedUploadArchiveDirectory in standardizedUploadDirectory
                    .GetDirectories())
                {
                    // A subfolder is deleted only if its name parses as a Guid and matches no
                    // surviving job id. A folder named with the id of a stored job is kept so that
                    // an interrupted upload can resume, and folders with other names are left
                    // alone.
                    if (Guid.TryParse(orphanedUploadArchiveDirectory.Name, out Guid orphanedUploadArchiveDirectoryId)
                        && !syncJobsRunning.Any(x => x.Id == orphanedUploadArchiveDirectoryId))
                    {
                        // A folder that cannot be deleted, for example because a file in it is
                        // locked, is logged and skipped. Cleanup carries on with the next folder.
                        try
                        {
                            orphanedUploadArchiveDirectory.Delete(true);
                        }
                        catch (Exception ex)
                        {
                            Log.Warn(LogMessage.Format(string.Concat(
                                Deobfuscate("vS6&5x1\t\u0019T\u001Fçåõãû\u0085ÛÜÈª¡¡±ý\u0080\u0082\u0080\u009Cb|`dd\u0004p", "°\u008Cº=Ìù\u001EU"),
                                orphanedUploadArchiveDirectory.FullName,
                                Deobfuscate("\u000E`A", ""),
                                $"{ex}")));
                        }
                    }
                }

                // Clears the running flag of every job, because no step is executing yet. If the
                // flag stayed set, ProcessQueuedSyncJobs would never start a pending job and
                // resume would never be offered.
                foreach (SyncJob syncJobRunning in syncJobsRunning)
                {
                    _syncJobStore.SetRunning(syncJobRunning, false);
                }
            }

            // Runs the endless polling loop on the thread pool so that Start returns immediately.
            Task.Run(() =>
            {
                ProcessQueuedSyncJobs();
            });
        }

        /// <summary>
        /// Removes a job's stored exchange files after it ends, unless
        /// DataExchangeSettings.RetainJobData asks to keep them. A failed delete is logged and
        /// ignored, so cleanup never turns a finished job into a failed one.
        /// </summary>
        private void DeleteJobData(SyncJob syncJob)
        {
            if (DataExchangeSettings.RetainJobData) return;

            try
            {
                _syncDataStore.DeleteJobData(syncJob.Id);
            }
            catch (Exception ex)
            {
                Log.Warn(LogMessage.Format(string.Concat(
                    Deobfuscate("¯\u009C\u008Fnm0yqQ\u000CW_--;3}\u000E\u0004\u0010YÛ", "lnAÐu\u0018ßÔ·"),
                    $"{syncJob.Id}",
                    Deobfuscate("o\u0003`", "Ãw½9ôí"),
                    $"{ex}")));
            }
        }

        /// <summary>
        /// Every 500 ms, under the lock, it starts the first Pending job, but only if no stored job
        /// is marked running. Together with the hasAnyRunning checks in BeginSynchronization, this
        /// makes jobs run one after another. A job becomes eligible here after MarkFinished removes
        /// the running job from the store.
        /// </summary>
        private void ProcessQueuedSyncJobs()
        {
            while (true)
            {
                lock (_orchestratorStartStopLock)
                {
                    List<SyncJob> queuedSyncJobs = _syncJobStore.GetSyncJobs();
                    // Checks and starts under the same lock, so BeginSynchronization cannot start
                    // a second job in between.
                    if (!queuedSyncJobs.Any(x => x.IsRunning))
                    {
                        SyncJob nextSyncJob =
                            queuedSyncJobs.FirstOrDefault(x => x.State == DataExchangeState.Pending);
                        if (nextSyncJob != null)
                        {
                            // The state is set to Negotiating before StartJob marks the job
                            // running. A resume or poll that sees the job will then map it to
                            // Negotiate.
                            TransitionTo(nextSyncJob, DataExchangeState.Negotiating, ProgressNegotiating);
                            StartJob(Negotiate, nextSyncJob);
                        }
                    }
                }
                // The sleep happens outside the lock so that other callers can take it between
                // polls.
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Returns the store's current job list, used by callers to show sync state.
        /// </summary>
        public List<SyncJob> GetSyncStates()
        {
            return _syncJobStore.GetSyncJobs();
        }

        /// <summary>
        /// Builds a string by XOR-ing each character of text with a value derived from key. The
        /// seed is the sum of key[0] to key[3] as chars. Character i is XOR-ed with (seed + i * 7)
        /// % 255, because % binds tighter than ^. With an empty text the result is an empty string.
        /// </summary>
        private static string Deobfuscate(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = text.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                // The mask changes with each position. For seed 400, index 0 uses 400 % 255 = 145,
                // and index 1 uses 407 % 255 = 152.
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
            }
            return new string(characters);
        }

        /// <summary>
        /// Entry point for a sync request. It may start a new job, queue it behind a running one,
        /// resume or restart a stored job (possibly after asking the user), or do nothing when the
        /// request is refused. targetThoughtId, when it is non-empty, is remembered so that a
        /// completion dialog can navigate to that thought.
        /// </summary>
        public void BeginSynchronization(SyncProfile syncProfile, bool continueInBackWithoutDialogs,
            bool clientNeverInitiated, Guid? targetThoughtId = default)
        {
            if (_canSyncFunc == null)
            {
                Log.Warn(LogMessage.Format(Deobfuscate("", "\u00892>N¸\tXª\u009A")));
                return;
            }

            // A failure dialog still open for the same brain and account blocks a new sync, so a
            // retry cannot start while the user is still reading the previous error.
            lock (_openDialogsLock)
            {
                Guid jobKey = NamedGuid.Create(syncProfile.BrainId, syncProfile.AccountId.ToString());
                if (_jobsWithOpenDialog.Contains(jobKey))
                {
                    Log.Info(LogMessage.Format(string.Concat(
                        Deobfuscate("ÝþõÓÚØÖØæ¾\u00ADµ\u0081É\u009F\u0091ÞD\u007FurL\t", "èµç\u0008ÜÆ\u0081Ë"),
                        $"{syncProfile.BrainId}",
                        Deobfuscate("\u0085ÊÜÈá\u009D¼³¯Ä", "4\u008C6®©\u0098J"),
                        $"{syncProfile.AccountId}",
                        Deobfuscate("Ä\u008F\u0087\u009C!|`6|\u0004[@\\3\" !9\u0007J\u0014\n\réÿº", "c¼ì×T"))));
                    return;
                }
            }

            lock (_orchestratorStartStopLock)
            {
                // Uploads and two-way syncs need the caller's can-sync callback to agree, unless
                // the brain/account pair is set to sync unattended. Download-only requests skip
                // this check.
                if (syncProfile.Direction != SyncDirection.Download &&
                    !_canSyncFunc() &&
                    !UnattendedSync.IsUnattended(syncProfile.BrainId, syncProfile.AccountId)) return;

                // Records where to navigate on completion. An explicit thought id takes priority,
                // and otherwise a download uses the profile's target thought. Two-way syncs
                // without an explicit id record nothing.
                if (targetThoughtId.HasValue && targetThoughtId.Value != Guid.Empty)
                {
                    _syncJobCheckState.Add(new SyncJobCompletionCheckState(syncProfile.BrainId, syncProfile.AccountId,
                        targetThoughtId.Value, syncProfile.BrainName));
                }
                else if (syncProfile.Direction == SyncDirection.Download)
                {
                    _syncJobCheckState.Add(new SyncJobCompletionCheckState(syncProfile.BrainId, syncProfile.AccountId,
                        syncProfile.TargetThoughtId, syncProfile.BrainName));
                }

                // Read before TryAddSyncJob, so the newly added job is not counted as running.
                bool hasAnyRunning = _syncJobStore.GetSyncJobs().Any(x => x.IsRunning);

                // TryAddSyncJob returns true with a new job, or false with the job already stored
                // for this profile. The rest of the method handles the false case.
                if (_syncJobStore.TryAddSyncJob(syncProfile, syncProfile.Direction, continueInBackWithoutDialogs,
                        clientNeverInitiated, out SyncJob syncJob))
                {
                    if (hasAnyRunning)
                    {
                        // Another job is running, so this one waits as Pending for
                        // ProcessQueuedSyncJobs to pick up.
                        TransitionTo(syncJob, DataExchangeState.Pending, ProgressNegotiating);
                        return;
                    }

                    TransitionTo(syncJob, DataExchangeState.Negotiating, ProgressNegotiating);
                    StartJob(Negotiate, syncJob);
                    return;
                }

                // A stored job that is not running was left over from an earlier run or was cut
                // short. The code below decides whether to resume it at its recorded state or to
                // restart it from negotiation.
                if (!syncJob.IsRunning)
                {
                    // State 0 is the enum's zero value, which none of the named step states used
                    // here matches. It is logged and then restarted below.
                    if (syncJob.State == 0)
                    {
                        Log.Warn(LogMessage.Format(string.Concat(
                            Deobfuscate("BdfssPxKW#\r!7|\u000B\u000B\u0015X\u001Eè\u00ADýõÔÈÜÞÚå¿§»\u0095\u009D\u009CÖ\u009Ckh3mHDC\u0016_!k <\u0013\u0013\u000F\u0007\u0008æî¿¸ÝÔÌÝÕâî", ""),
                            syncProfile.BrainName,
                            Deobfuscate("\u001Cba", "tÆ@¿ÛycE°SA-FLî"),
                            $"{syncProfile.BrainId}",
                            Deobfuscate("Ô", ""))));
                    }

                    bool resume;
                    // Pending or zero-state jobs have done no step work that could be resumed, so
                    // they always restart.
                    if (syncJob.State == DataExchangeState.Pending || syncJob.State == 0)
                    {
                        resume = false;
                    }
                    else if (UnattendedSync.IsUnattended(syncProfile.BrainId, syncProfile.AccountId))
                    {
                        // Unattended syncs always restart rather than resume, and no dialog is
                        // shown for them.
                        resume = false;
                    }
                    else if (continueInBackWithoutDialogs)
                    {
                        // Background requests resume silently without asking the user.
                        resume = true;
                    }
                    else
                    {
                        // Button texts are kept so that the user's answer can be compared with
                        // them. Any other answer, such as closing the dialog, cancels the request
                        // below.
                        string resumeButton = Localizer.GetText(Deobfuscate("ÅäÊÈ\u009Cë¥´»¸¹§\u0083\u0090\u0094o`", "@²\u009F\u0004Õ¦N\"::"), 2, false);
                        string restartButton = Localizer.GetText(Deobfuscate("*ùéí»ÎÆÙÄÕÚ\u0082¤µ·\u008D\u008E", ""), 3, false);
                        string choice;
                        // The orchestrator lock is released while the dialog waits for the user.
                        Monitor.Exit(_orchestratorStartStopLock);
                        try
                        {
                            choice = _userInterface.ShowChoice(
                                Localizer.GetText(Deobfuscate("", "M\u009EçM"), 0, false),
                                Localizer.GetText(Deobfuscate("\u0019(6<H?\u0011\u0008÷äõÓ÷ÄÀÜÝ", "uÀ»X\u001D"), 1, false),
                                new[] { resumeButton, restartButton });
                        }
                        finally
                        {
                            Monitor.Enter(_orchestratorStartStopLock);
                        }

                        // The stored job may have changed while the lock was released.
                        SyncJob currentSyncJob = _syncJobStore.FindSyncJob(syncProfile);
                        if (currentSyncJob == null || currentSyncJob.Id != syncJob.Id || currentSyncJob.IsRunning)
                        {
                            return;
                        }

                        // Recomputed because another job may have started while the dialog held no
                        // lock.
                        hasAnyRunning = _syncJobStore.GetSyncJobs().Any(x => x.IsRunning);
                        if (choice == resumeButton)
                        {
                            resume = true;
                        }
                        else if (choice == restartButton)
                        {
                            resume = false;
                        }
                        else
                        {
                            return;
                        }
                    }

                    if (resume)
                    {
                        // Maps the stored state to the step method that continues from it. These
                        // are the states that TransitionTo records just before each step runs. A
                        // state with no match, such as Finished, leaves nextStep null.
                        Action<SyncJob> nextStep = null;
                        if (syncJob.State == DataExchangeState.Negotiating)
                        {
                            nextStep = Negotiate;
                        }
                        else if (syncJob.State == DataExchangeState.CreatingLocalDelta)
                        {
                            nextStep = CreateLocalDelta;
                        }
                        else if (syncJob.State == DataExchangeState.UploadingLocalDelta)
                        {
                            nextStep = UploadLocalDelta;
                        }
                        else if (syncJob.State == DataExchangeState.WaitingForRemoteDelta)
                        {
                            nextStep = WaitForRemoteDelta;
                        }
                        else if (syncJob.State == DataExchangeState.DownloadingRemoteDelta)
                        {
                            nextStep = DownloadRemoteDelta;
                        }
                        else if (syncJob.State == DataExchangeState.MergingLocally)
                        {
                            nextStep = MergeLocally;
                        }
                        else if (syncJob.State == DataExchangeState.WaitingForRemoteMerge)
                        {
                            nextStep = WaitForRemoteMerge;
                        }
                        else if (syncJob.State == DataExchangeState.CommittingSyncPoints)
                        {
                            nextStep = CommitSyncPoints;
                        }
                        else if (syncJob.State == DataExchangeState.Finalizing)
                        {
                            nextStep = FinalizeJob;
                        }

                        // Resuming waits until no other job is running. The stored job stays as it
                        // is, so the request returns without starting anything.
                        if (nextStep != null && hasAnyRunning)
                        {
                            return;
                        }

                        if (nextStep != null)
                        {
                            _dataExchangeLogger.Log(DataExchangeLoggerLogLevel.Information, syncJob, string.Concat(
                                Deobfuscate("", "AÁ¤·\u0003~áËæG¨ ·\u00ADJ"),
                                $"{syncJob.State}",
                                Deobfuscate("\u0002", "m§¾W©1}ËSo¿\u001B")));
                            // Resets the visible progress before the resumed step publishes its
                            // own status.
                            PublishProgress(syncJob,
                                Localizer.GetText(Deobfuscate("[vx~\nyWJ5*';;", "lV\u009AªE\t"), 0, false),
                                SyncStatusMessage.MessageKind.Progress, ProgressMode.Determinate, 0,
                                ProgressMode.Indeterminate, -1);
                            StartJob(nextStep, syncJob);
                            return;
                        }

                        // No step exists for the stored state, so the job is dropped instead of
                        // being resumed. The next request will add a fresh job.
                        _dataExchangeLogger.Log(DataExchangeLoggerLogLevel.Warning, syncJob, string.Concat(
                            Deobfuscate("", ""),
                            $"{syncJob.State}",
                            Deobfuscate("", "Ú\u001AáS\u0013á")));
                        _syncJobStore.RemoveSyncJob(syncJob);
                        return;
                    }

                    // Restart path: the old job is removed and a fresh one is added for the same
                    // profile, so negotiation begins from scratch.
                    _dataExchangeLogger.Log(DataExchangeLoggerLogLevel.Information, syncJob,
                        Deobfuscate("(äûû÷ïÐÂÜÞ", ""));
                    _syncJobStore.RemoveSyncJob(syncJob);
                    // Pauses for MaximumAttempts milliseconds, which is 100 ms, between removing
                    // and re-adding the job.
                    Thread.Sleep(MaximumAttempts);
                    // Removal has just happened under the same lock, so the re-add is expected to
                    // succeed. If it does not, an exception is thrown to the caller.
                    if (!_syncJobStore.TryAddSyncJob(syncProfile, syncProfile.Direction, continueInBackWithoutDialogs,
                            clientNeverInitiated, out SyncJob restartedSyncJob))
                    {
                        throw new Exception(Deobfuscate("»\u0099s+a`ND\u000E_S!j4 /\u0003\u000E\0\u001Eæ", "a\u00AD£CX\rµ\u001F¸Ü\u009B"));
                    }

                    if (hasAnyRunning)
                    {
                        TransitionTo(restartedSyncJob, DataExchangeState.Pending, ProgressNegotiating);
                        return;
                    }

                    TransitionTo(restartedSyncJob, DataExchangeState.Negotiating, ProgressNegotiating);
                    StartJob(Negotiate, restartedSyncJob);
                    return;
                }

                // The job is already running. The request only adds a log line, and only when
                // dialogs are allowed.
                if (!continueInBackWithoutDialogs)
                {
                    _dataExchangeLogger.Log(DataExchangeLoggerLogLevel.Information, syncJob,
                        Deobfuscate("]GNXLV)#57B\u001A\t\u0019\u001D¥þöëÔÍÜÂ\u009D\u00AD¬¼¶\u0092\u0082\u008AÛÜWr|z\0FBGY\".(x-\u0013\u0003\u001A\u0012ìî¾", ""));
                }
            }
        }

        /// <summary>
        /// Looks up the job for the profile under the lock. A missing job counts as not running.
        /// </summary>
        public bool IsSyncRunning(SyncProfile syncProfile)
        {
            lock (_orchestratorStartStopLock)
            {
                return _syncJobStore.FindSyncJob(syncProfile)?.IsRunning ?? false;
            }
        }

        /// <summary>
        /// Passes straight through to the server client, without any job or lock.
        /// </summary>
        public RemoteBrainInfo GetRemoteBrainInfo(SyncProfile syncProfile)
        {
            return _syncServerClient.GetRemoteBrainInfo(syncProfile);
        }

        /// <summary>
        /// Marks the job running and raises SyncStarted only on the first step, so a resume from
        /// the polling loop or a direct call does not raise it twice. The step runs on the thread
        /// pool, and any exception from the step or the steps it chains is turned into a counted
        /// failure.
        /// </summary>
        private void StartJob(Action<SyncJob> step, SyncJob syncJob)
        {
            if (!syncJob.IsRunning)
            {
                SyncStarted?.Invoke(this, new SyncJobStateChange(syncJob));
                _syncJobStore.SetRunning(syncJob, true);
            }
            Task.Run(() =>
            {
                try
                {
                    step(syncJob);
                }
                catch (DiskSpaceException diskSpaceException)
                {
                    // A disk-space exception reports the required size in the user message. For
                    // example, RequiredBytes of 2,500,000 is divided by 1e+06 and formatted with
                    // one decimal as 2.5.
                    HandleFailure(syncJob,
                        string.Concat(Deobfuscate("Km\u007FFZEQP(wt", "þYÏåµFb\u0086å±"), $"{diskSpaceException}"),
                        Localizer.GetText(
                            Deobfuscate("øÕÏ©¿\u00A0õ§\u009B\u0082\u0098\u008CHb`^LFEPV\u0016<29\u0004", "s\u000C7ú!\u0094ùôM\u0011t\u0086/oM\u0002ë"),
                            new[]
                            {
                                string.Concat($"{diskSpaceException.RequiredBytes / 1e+06f:N1}",
                                    Deobfuscate("\u0087ã÷", "ï²4Ð\u001B"))
                            }),
                        diskSpaceException, true);
                }
                catch (Exception ex)
                {
                    // Any other exception becomes a counted failure with a generic localized
                    // message. The exception is passed along, so HandleFailure can offer to send
                    // an error report.
                    HandleFailure(syncJob,
                        string.Concat(Deobfuscate("pD /!,6\t\u0003N[", "¡¥\u00A0Miº"), $"{ex}"),
                        Localizer.GetText(Deobfuscate("", ""), 1, false),
                        ex, true);
                }
            });
        }

        /// <summary>
        /// Persists the state first, so that a resume can find the right step, then logs it and
        /// raises SyncProgressUpdated. Callers hold _orchestratorStartStopLock around this call, or
        /// are already inside it.
        /// </summary>
        private void TransitionTo(SyncJob syncJob, DataExchangeState state, int progress)
        {
            _syncJobStore.SetState(syncJob, state);
            _dataExchangeLogger.Log(DataExchangeLoggerLogLevel.Information, syncJob,
                string.Concat(Deobfuscate("", "lIò\u008Fïa\u000F"), $"{state}"));
            SyncProgressUpdated?.Invoke(this, new SyncJobProgressChange(syncJob.Id, syncJob.BrainId, state, progress,
                ProgressMode.Indeterminate, -1, syncJob.Direction));
        }

        /// <summary>
        /// Sends a status update either as a SyncProgressUpdated event or as a message to the sync
        /// user interface, depending on the SyncStatusDisplay setting. The transfer indicator is
        /// then updated as well.
        /// </summary>
        private void PublishProgress(SyncJob syncJob, string message, SyncStatusMessage.MessageKind kind,
            ProgressMode mode, int progress, ProgressMode secondaryMode, int secondaryProgress)
        {
            // Background jobs publish nothing until they have a SyncWindow. HandleFailure and the
            // other callers therefore show no status for them before that point.
            if (syncJob.RunsInBackground && syncJob.SyncWindow == null)
            {
                return;
            }

            // In events-only mode the state comes from the job itself, and the message and primary
            // mode are not used.
            if (_clientSettings.SyncStatusDisplay == SyncStatusDisplay.EventsOnly)
            {
                SyncProgressUpdated?.Invoke(this, new SyncJobProgressChange(syncJob.Id, syncJob.BrainId,
                    syncJob.State, progress, secondaryMode, secondaryProgress, syncJob.Direction));
                return;
            }

            SyncStatusMessage statusMessage =
                SyncStatusMessage.Create(message, syncJob.BrainId, syncJob.AccountId, kind, mode);
            statusMessage.JobId = syncJob.Id;
            statusMessage.Progress = progress;
            statusMessage.SecondaryMode = secondaryMode;
            statusMessage.SecondaryProgress = secondaryProgress;
            _userInterface.PublishStatus(statusMessage);
            // The transfer flag is true only while uploading or downloading. Every other status
            // update therefore switches the indicator off.
            bool isTransferring = syncJob.State == DataExchangeState.DownloadingRemoteDelta ||
                                  syncJob.State == DataExchangeState.UploadingLocalDelta;
            _userInterface.SetTransferActive(syncJob.Id, isTransferring);
        }

        /// <summary>
        /// Ends a failed job: it logs the failure, may count it, swaps the message when the disk is
        /// low, finishes the job, and removes its data. It then shows a dialog on its own task,
        /// unless the dialog is suppressed for background or unattended jobs. countFailure is false
        /// for retry exhaustion and most server errors.
        /// </summary>
        private void HandleFailure(SyncJob syncJob, string logMessage, string userMessage, Exception exception,
            bool countFailure)
        {
            _dataExchangeLogger.Log(DataExchangeLoggerLogLevel.Information, syncJob,
                Deobfuscate("B`t=BJ[U%#n⁁|", "¸Ñ£Ù\u0008¬©") + logMessage);
            bool isDownloadRequest = syncJob.RequestedDirection == SyncDirection.Download;
            // Failures are counted on the brain's sync info only for non-temporary brains and for
            // requests that are not download-only.
            if (countFailure)
            {
                if (!syncJob.Brain.IsTemporary && !isDownloadRequest)
                {
                    _clientLogic.UpdateSyncInfo(syncJob.Brain, syncInfo =>
                    {
                        syncInfo.FailureCount++;
                    });
                }
            }

            // When the disk is low, an exception with no specific message, or with the generic
            // error text, is logged and replaced by a disk-space message. Clearing the exception
            // means the report dialog below is not offered.
            if (IsLowOnDiskSpace(syncJob) && exception != null)
            {
                if (userMessage == null ||
                    userMessage == Localizer.GetText(Deobfuscate("", "Sn¾ÂÄ··\u00AD\tÓ\u0007¨±"), 1, false))
                {
                    Log.Warn(LogMessage.Format(string.Concat(Deobfuscate("", ""), $"{exception}")));
                    exception = null;
                    userMessage = Localizer.GetText(
                        Deobfuscate("m<\"0t$\u001A\u001D\u0019\u000FªÇýîäÎÝÞï³«²½", "\t$ÅKVº"), 0, false);
                }
            }

            // The job is finished and removed from the store before any dialog appears, so the
            // next pending job can start while the user reads the error.
            MarkFinished(syncJob);
            PublishProgress(syncJob, Localizer.GetText(Deobfuscate("", ""), 0, false),
                SyncStatusMessage.MessageKind.Completed, ProgressMode.None, -1, ProgressMode.None, -1);
            DeleteJobData(syncJob);
            // Compared against two localized texts. A background job failing with either one shows
            // no dialog.
            bool isGenericMessage =
                userMessage == Localizer.GetText(Deobfuscate("", "ï!=(°ô"), 0, false) ||
                userMessage == Localizer.GetText(Deobfuscate("", ""), 0, false);
            // A background job stays quiet when its message is generic or the same as the last
            // error stored for its key. A new, different message still gets a dialog.
            if (syncJob.RunsInBackground)
            {
                if (isGenericMessage || _lastErrorMessages.ContainsKey(syncJob.Key) &&
                    _lastErrorMessages[syncJob.Key] == userMessage)
                {
                    _dataExchangeLogger.Log(DataExchangeLoggerLogLevel.Information, syncJob,
                        Deobfuscate("ûÄßÍ´¢¼¾À\u0089\u0081\u0081\u0095bbqxTNA[\u001C,,q>>\u000F\u0001\u0001\tç§°ÖÍà", "îS%A'H{à "));
                    return;
                }
            }

            // Unattended syncs never show a failure dialog. They stop here, before the message is
            // stored.
            if (UnattendedSync.IsUnattended(syncJob.BrainId, syncJob.AccountId))
            {
                _dataExchangeLogger.Log(DataExchangeLoggerLogLevel.Information, syncJob,
                    Deobfuscate("eV-;\"0\u000E\0N\u001B\u0013÷ã÷ñüÇÙÝÔ¬é¿±þ\u0083\u008D\u009A\u0096w{u9>paq", "|xæZ\u0084G\u0019Ö"));
                return;
            }

            _lastErrorMessages[syncJob.Key] = userMessage;
            if (syncJob.NotifyOnFailure)
            {
                // Publishes an error-kind status with an empty message, if the job asks to be
                // notified on failure.
                PublishProgress(syncJob, "", SyncStatusMessage.MessageKind.Error, ProgressMode.None, -1,
                    ProgressMode.None, -1);
            }

            // Registered before the dialog task starts, so that BeginSynchronization rejects a new
            // request at once.
            lock (_openDialogsLock)
            {
                _jobsWithOpenDialog.Add(syncJob.Key);
            }

            // The dialog runs on a separate task so that the failing step's thread returns without
            // waiting for the user.
            Task.Run(() =>
            {
                try
                {
                    // When an exception is still attached, the dialog offers to send an error
                    // report, which passes the full exception text to ReportError.
                    if (exception != null)
                    {
                        string message = userMessage + Environment.NewLine + Environment.NewLine +
                                         Localizer.GetText(Deobfuscate("", ""), 0, false);
                        string sendReportButton = Localizer.GetText(Deobfuscate("ÒâêÑÃÝ\u0094\u0092\u00AD¡²", "¡Èö/iA"), 0, false);
                        if (_userInterface.ShowChoice(
                                Localizer.GetText(Deobfuscate("\r\u001C\u0002\u0010TÄúýùïàÂÓÕ¯\u00A0", "/aWvR\u0011Áa"), 0, false),
                                message,
                                new[]
                                {
                                    sendReportButton,
                                    Localizer.GetText(Deobfuscate("¹v~ewq\u0008nUU!,<", "¨ÑÚ¦+z"), 0, false)
                                }) == sendReportButton)
                        {
                            _syncTransferService.ReportError(syncJob, exception.ToString());
                            return;
                        }
                    }
                    else if (userMessage == Localizer.GetText(Deobfuscate("\u0082¡±\u0085Ã±\u0089qec6VH[UW+-\06*\r\u001F", "L°/¥Ó¸0ò"), 0, false) &&
                             _openBrainAction != null)
                    {
                        string openButton = Localizer.GetText(Deobfuscate("tH0?=7N(%", "(àm¿[âPå\u0002"), 0, false);
                        if (_userInterface.ShowChoice(
                                Localizer.GetText(Deobfuscate("\u0006%\r\t_=\rôâæßËÈÜØÙ", "y¤\u0012%±ÜDªñ"), 0, false),
                                userMessage,
                                new[]
                                {
                                    openButton,
                                    Localizer.GetText(Deobfuscate("ÍãéÐÄÜ\u0097\u0083¦\u00A0¶¹\u008F", "y¹|ßjÒ"), 0, false)
                                }) == openButton)
                        {
                            _openBrainAction(syncJob.BrainId);
                            return;
                        }
                    }
                    else
                    {
                        // Any other failure shows the message with a single button, and the result
                        // is ignored.
                        _userInterface.ShowChoice(
                            Localizer.GetText(Deobfuscate("S~`v2fXCWM\u0002$57\r\u000E", "(\u0092é[Ü§"), 0, false),
                            userMessage,
                            new[]
                            {
                                Localizer.GetText(Deobfuscate("êÚÂÉ«¥ü\u0096«", "D¢×éYn\u0094¯\u009Fèë×@o;"), 0, false)
                            });
                    }
                }
                finally
                {
                    // Always releases the dialog key, even if showing the dialog throws, so that
                    // later syncs for this brain and account are not blocked for good.
                    lock (_openDialogsLock)
                    {
                        _jobsWithOpenDialog.Remove(syncJob.Key);
                    }
                }
            });
        }

        /// <summary>
        /// Called when all MaximumAttempts attempts of a step were transient failures. It reports a
        /// fixed localized message with no exception, and the failure is not counted.
        /// </summary>
        private void FailAfterRetries(SyncJob syncJob)
        {
            HandleFailure(syncJob, Deobfuscate(",\u0010é\u00ADùúÌÐ\u0090ÅÛ±¾º¿\u0092", ""),
                Localizer.GetText(Deobfuscate("", "ÎtëJ\u0001pYÒ\u0003´Àý\u000E"), 0, false), null, false);
        }

        /// <summary>
        /// Decides what to do after a failed API result. A transient result sleeps with back-off
        /// and returns true, so the caller's loop tries again. Any other result ends the job
        /// through HandleFailure and returns false, so the caller returns.
        /// </summary>
        private bool ShouldRetry<T>(SyncJob syncJob, ApiResult<T> result, int attempt)
            where T : ApiResult<T>, new()
        {
            // Takes the result's error text, or an empty string when there is none.
            string error = result.Errors.SingleOrDefault() ?? "";
            if (result.IsTransient)
            {
                // The delay doubles with each attempt, capped at 32 s: attempt 1 waits 2 s,
                // attempt 3 waits 8 s, and attempt 5 or later waits 32 s. Up to 799 ms of jitter
                // is added, for example 8 s plus 350 ms.
                int backOffSeconds = (int)Math.Min(Math.Pow(2d, attempt), MaximumBackOffSeconds);
                int jitterMilliseconds = _random.Next(0, 800);
                TimeSpan delay = TimeSpan.FromMilliseconds(backOffSeconds * 1000 + jitterMilliseconds);
                _dataExchangeLogger.Log(DataExchangeLoggerLogLevel.Information, syncJob, string.Concat(
                    Deobfuscate("±\u0099Þc\u007FftP\t_T]0>!?\u0005RO", "¬À\u0086üp\n¡'[Leh\u0080Ô"),
                    error,
                    Deobfuscate("", "è=C,å9QÐ"),
                    $"{delay.TotalSeconds:0.00}",
                    Deobfuscate("", "ù\u008B\u008FØø,")));
                // Blocks the step's thread-pool thread for the back-off delay. No lock is held at
                // this point.
                Thread.Sleep(delay);
                return true;
            }

            string userMessage;
            // The server's error text is shown to the user as is. A localized fallback is used
            // only when the server returned none.
            if (!string.IsNullOrEmpty(error))
            {
                userMessage = error;
            }
            else
            {
                userMessage = Localizer.GetText(Deobfuscate("µ\u0094\u009A\u0098-OcjpT\u0003s^,,\">=", ""), 0, false);
            }

            bool countFailure = false;
            // Only negotiation results can count as a failure, and only when they say so. Other
            // non-transient errors are not counted.
            if (result is NegotiationResult negotiationResult)
            {
                countFailure = negotiationResult.CountsAsFailure;
            }

            HandleFailure(syncJob, error, userMessage, null, countFailure);
            return false;
        }

        /// <summary>
        /// First step of every chain. It restarts the brain's sync tracker, negotiates with the
        /// server until it succeeds or retries run out, stores the agreed window and access level,
        /// and then continues with the delta upload or download, depending on the negotiated
        /// direction.
        /// </summary>
        private void Negotiate(SyncJob syncJob)
        {
            // Reset and Begin run together, so a resumed negotiation starts tracking from a clean
            // state.
            _brainSyncTracker.Reset(syncJob.Brain);
            _brainSyncTracker.Begin(syncJob.Brain);
            PublishProgress(syncJob, Localizer.GetText(Deobfuscate("", "ðÈ,µºe|èC\u000B6¢Ô"), 0, false),
                SyncStatusMessage.MessageKind.Progress, ProgressMode.Determinate, ProgressNegotiating,
                ProgressMode.Indeterminate, -1);
            for (int attempt = 1; attempt <= MaximumAttempts; attempt++)
            {
                NegotiationResult result = _syncServerClient.Negotiate(syncJob);
                if (result.IsSuccess())
                {
                    // CanSync false means the server reports nothing to do. The job is finished as
                    // a success, with no failure counted.
                    if (result.CanSync)
                    {
                        lock (_orchestratorStartStopLock)
                        {
                            // ApplyNegotiation must run before the log lines below, because they
                            // read the access level, direction and SyncWindow that it stores on
                            // the job.
                            _syncJobStore.ApplyNegotiation(syncJob, result);
                        }

                        _dataExchangeLogger.Log(DataExchangeLoggerLogLevel.Information, syncJob, string.Concat(
                            Deobfuscate("¶\u009Dehgh\u0002]IG[\u007Fl", "P¶\"Î%îQÝ"),
                            $"{syncJob.Brain.AccessLevel}"));
                        _dataExchangeLogger.Log(DataExchangeLoggerLogLevel.Information, syncJob, string.Concat(
                            Deobfuscate("Utzx\u0002]IG[\u007Fl", ""),
                            $"{syncJob.Direction}"));
                        // Joins the additional common sync point ids for the log line below.
                        string additionalCommonSyncPointIds = string.Join(Deobfuscate("z}", ""),
                            syncJob.SyncWindow.AdditionalCommonSyncPointIds);
                        _dataExchangeLogger.Log(DataExchangeLoggerLogLevel.Information, syncJob, FormattableString.Invariant(
                            $"Window Open: {syncJob.SyncWindow.WindowOpenDateTime:yyyy-MM-dd HH:mm:ss.fff}, Window Close: {syncJob.SyncWindow.WindowCloseDateTime:yyyy-MM-dd HH:mm:ss.fff}, Common SyncPoint: {syncJob.SyncWindow.CommonSyncPointId}, Additional Common SyncPoints: {additionalCommonSyncPointIds}"));
                        // Uploads and two-way syncs build a local delta first. A two-way sync
                        // downloads only after its upload completes.
                        if (syncJob.Direction == SyncDirection.Upload || syncJob.Direction == SyncDirection.Both)
                        {
                            lock (_orchestratorStartStopLock)
                            {
                                TransitionTo(syncJob, DataExchangeState.CreatingLocalDelta, ProgressCreatingLocalDelta);
                            }

                            CreateLocalDelta(syncJob);
                            return;
                        }

                        // Download-only jobs skip the local delta and go straight to asking for
                        // the remote delta size.
                        if (syncJob.Direction == SyncDirection.Download)
                        {
                            lock (_orchestratorStartStopLock)
                            {
                                TransitionTo(syncJob, DataExchangeState.WaitingForRemoteDelta,
                                    ProgressWaitingForRemoteDelta);
                            }

                            WaitForRemoteDelta(syncJob);
                            return;
                        }
                    }
                    else
                    {
                        _dataExchangeLogger.Log(DataExchangeLoggerLogLevel.Information, syncJob, Deobfuscate("", ""));
                        MarkFinished(syncJob);
                        PublishProgress(syncJob,
                            Localizer.GetText(Deobfuscate("#\u000E\u0010æ¢ÝõâÀÎØÚ¡¸", "ÇY¸\u0096&5\u0016°_ü"), 0, false),
                            SyncStatusMessage.MessageKind.Completed, ProgressMode.None, -1, ProgressMode.None, -1);
                        _brainWindowManager.Refresh(syncJob.Brain);
                        // Clears any remembered error, so that a later background failure with the
                        // same message shows its dialog again.
                        if (_lastErrorMessages.ContainsKey(syncJob.Key))
                        {
                            _lastErrorMessages.Remove(syncJob.Key);
                        }
                    }

                    return;
                }

                // Network failures are retried up to MaximumAttempts times. A non-transient error
                // ends the job inside ShouldRetry.
                if (!ShouldRetry(syncJob, result, attempt))
                {
                    return;
                }
            }

            FailAfterRetries(syncJob);
        }

        /// <summary>
        /// Checks the local delta against the size and item limits. If either is exceeded, the
        /// error is reported to the server and the job fails as a counted failure. Otherwise the
        /// job continues with the upload.
        /// </summary>
        private void CreateLocalDelta(SyncJob syncJob)
        {
            PublishProgress(syncJob,
                Localizer.GetText(Deobfuscate("kF(.z\u000B\u0010\u000C\0\u0016\u000CìâôÖÎËÎÚù¥¿³", "Ó\r\u0082ÔI!d"), 0, false),
                SyncStatusMessage.MessageKind.Progress, ProgressMode.Determinate, ProgressCreatingLocalDelta,
                ProgressMode.Indeterminate, -1);
            // The check result decides the next step. No upload happens when a limit is exceeded.
            LocalDeltaCheck localDeltaCheck = _deltaProcessor.CheckLocalDelta(syncJob);
            if (localDeltaCheck.ExceedsSizeLimit)
            {
                string message = Deobfuscate("", "®ñ¦\u0010ðÉn");
                _syncTransferService.ReportError(syncJob, message);
                HandleFailure(syncJob, message,
                    Localizer.GetText(Deobfuscate("]lr@\u0004tJM)?z\u0012\u000C\u001F\u0011\u001B\u0017áÜòîÉÛ", ""), 0, false),
                    null, true);
                return;
            }

            // The item limit is checked only when the size limit was not exceeded, so a delta over
            // both limits reports only the size error.
            if (localDeltaCheck.ExceedsItemLimit)
            {
                string message = Deobfuscate("AsbvRS\u000EVS->011\u0015M\u0018\u0014ìî°çÿÑÄÀ\u0094", "úî\u0084\u0095tÎ");
                _syncTransferService.ReportError(syncJob, message);
                HandleFailure(syncJob, message,
                    Localizer.GetText(Deobfuscate("Òñáõ³áÙÀÖ²é\u0087»¨\u0086\u0098\u009F\u0099lWoatwE^tP(*", ""), 0, false),
                    null, true);
                return;
            }

            lock (_orchestratorStartStopLock)
            {
                TransitionTo(syncJob, DataExchangeState.UploadingLocalDelta, ProgressUploadingLocalDelta);
            }

            UploadLocalDelta(syncJob);
        }

        /// <summary>
        /// Uploads the local delta package, starting from syncJob.UploadedBytes. A resumed or
        /// retried upload therefore continues from the last recorded offset instead of starting
        /// again.
        /// </summary>
        private void UploadLocalDelta(SyncJob syncJob)
        {
            // The total package size is the denominator of the secondary percentage.
            long uploadSize = _syncDataStore.GetFileSize(syncJob.Id, DataExchangeFileKind.UploadPackage,
                DataExchangeFileNames.LocalDelta);
            // Secondary progress is the uploaded fraction times 100, computed in decimal so that
            // it does not truncate to 0. For example, 300 of 1,200 bytes gives 25.
            PublishProgress(syncJob, Localizer.GetText(Deobfuscate("Ô÷ûÿ\u008DÿÁÔÐ§©½µ\u0085", "%ü\u0087ÝOcZ"), 0, false),
                SyncStatusMessage.MessageKind.Progress, ProgressMode.Determinate, ProgressUploadingLocalDelta,
                ProgressMode.Determinate, (int)((decimal)syncJob.UploadedBytes / uploadSize * MaximumAttempts));
            for (int attempt = 1; attempt <= MaximumAttempts; attempt++)
            {
                // Each retry passes the offset saved by the progress callback, so a transient
                // failure halfway through resumes from there.
                ApiResponse result = _syncTransferService.Upload(syncJob, syncJob.UploadedBytes, uploadedBytes =>
                {
                    lock (_orchestratorStartStopLock)
                    {
                        // Stores the uploaded byte count under the lock. The next attempt, or a
                        // resume after restart, reads this stored offset.
                        _syncJobStore.SetUploadedBytes(syncJob, uploadedBytes);
                        _dataExchangeLogger.Log(DataExchangeLoggerLogLevel.Information, syncJob, string.Concat(
                            Deobfuscate("ÊÖÁÛÚ¦¬´÷", "Cf\u009FVÁ?\u00A0\u000B]Ù"),
                            $"{uploadedBytes:#,0}",
                            Deobfuscate("Ùnn/", "0s\u0092Ãºä"),
                            $"{uploadSize:#,0}",
                            Deobfuscate("Þdt`~Q", "")));
                    }

                    PublishProgress(syncJob, Localizer.GetText(Deobfuscate("", "ß\u0081îî}\u009F"), 0, false),
                        SyncStatusMessage.MessageKind.Progress, ProgressMode.Determinate, ProgressUploadingLocalDelta,
                        ProgressMode.Determinate, (int)((decimal)syncJob.UploadedBytes / uploadSize * MaximumAttempts));
                });
                if (result.IsSuccess())
                {
                    // A two-way sync goes on to fetch the remote delta after uploading.
                    if (syncJob.Direction == SyncDirection.Both)
                    {
                        lock (_orchestratorStartStopLock)
                        {
                            TransitionTo(syncJob, DataExchangeState.WaitingForRemoteDelta, ProgressWaitingForRemoteDelta);
                        }

                        WaitForRemoteDelta(syncJob);
                        return;
                    }

                    // An upload-only sync skips the download and local merge, and goes straight to
                    // waiting for the remote merge.
                    if (syncJob.Direction == SyncDirection.Upload)
                    {
                        lock (_orchestratorStartStopLock)
                        {
                            TransitionTo(syncJob, DataExchangeState.WaitingForRemoteMerge, ProgressWaitingForRemoteMerge);
                        }

                        WaitForRemoteMerge(syncJob);
                    }

                    return;
                }

                if (!ShouldRetry(syncJob, result, attempt))
                {
                    return;
                }
            }

            FailAfterRetries(syncJob);
        }

        /// <summary>
        /// Asks the server for the remote delta size, stores it, and moves to
        /// DownloadingRemoteDelta. It then decides from the free disk space whether to download,
        /// ask the user, or stop.
        /// </summary>
        private void WaitForRemoteDelta(SyncJob syncJob)
        {
            PublishProgress(syncJob,
                Localizer.GetText(Deobfuscate("¥\u0084ko=JSM_WO-%5\u000B\u0005\n\u0001\u0001\u0019Çëåù", ""), 0, false),
                SyncStatusMessage.MessageKind.Progress, ProgressMode.Determinate, ProgressWaitingForRemoteDelta,
                ProgressMode.Indeterminate, -1);
            for (int attempt = 1; attempt <= MaximumAttempts; attempt++)
            {
                ApiItemResult<long> result = _syncTransferService.GetDownloadSize(syncJob);
                if (result.IsSuccess())
                {
                    lock (_orchestratorStartStopLock)
                    {
                        // The stored size feeds both the disk-space check and the download
                        // percentage.
                        _syncJobStore.SetDownloadSize(syncJob, result.Item);
                        _dataExchangeLogger.Log(DataExchangeLoggerLogLevel.Information, syncJob, string.Concat(
                            Deobfuscate("#\u001D\u0012éùñ»ÆÌÜÃßå¯¼·\u0091\u009A\u008A\u0085\u008E`h3vDFHBUd87-@\u0013\u0001U", "¦j3-A"),
                            $"{result.Item:#,0}"));
                        // The state moves to DownloadingRemoteDelta before the disk check. A job
                        // cancelled for low space is finished from that state.
                        TransitionTo(syncJob, DataExchangeState.DownloadingRemoteDelta, ProgressDownloadingRemoteDelta);
                    }

                    // The disk check runs once per successful size query, and then the method
                    // returns in every branch.
                    switch (CheckDiskSpace(syncJob))
                    {
                        // Unavailable (the temp drive reports 0 free bytes) proceeds with the
                        // download, just like Sufficient.
                        case DiskSpaceStatus.Unavailable:
                        case DiskSpaceStatus.Sufficient:
                            DownloadRemoteDelta(syncJob);
                            return;
                        // Low space asks the user. Continue downloads, and anything else finishes
                        // the job without a failure or error dialog.
                        case DiskSpaceStatus.Low:
                            Log.Warn(LogMessage.Format(string.Concat(
                                Deobfuscate("", "\u0082èÑ®R\"É"),
                                $"{syncJob.Id}",
                                Deobfuscate("¡Êý÷ôÊ\u0091\u0092", ""),
                                $"{syncJob.BrainId}")));
                            string title = Localizer.GetText(Deobfuscate("®\u008F\u0082\u008Ba`k;^QKXVv5\u000F12\u000C\u000E\"\u0012\n÷åöìÄÌ", ""), 0, false);
                            string message = Localizer.GetText(Deobfuscate("AviRIHS\u0013\u0014$!*\t\u0005\u0002\u00105íùäþùÏÎÝÞ¬½\u0083§¿\u0086\u0089", "ÛµE5³-/R\u0081¼£èº"), 0, false);
                            string continueButton = Localizer.GetText(Deobfuscate("", "¿Uèá\u000EL´"), 0, false);
                            string cancelButton = Localizer.GetText(Deobfuscate("", "\u008B½ê\u0018,<Mæ"), 0, false);
                            if (_userInterface.ShowChoice(title, message, new[] { continueButton, cancelButton }) ==
                                continueButton)
                            {
                                DownloadRemoteDelta(syncJob);
                                return;
                            }

                            MarkFinished(syncJob);
                            PublishProgress(syncJob, "", SyncStatusMessage.MessageKind.Completed, ProgressMode.None, -1,
                                ProgressMode.None, -1);
                            return;
                        // Insufficient space shows an information message and finishes the job
                        // directly, so no failure is counted and no report is offered.
                        case DiskSpaceStatus.Insufficient:
                            Log.Warn(LogMessage.Format(string.Concat(
                                Deobfuscate("ÈÊÊÐÕ¥çººü§\u0085\u0086\u0096lhoq<aXPQQ|m\u001D5\u0011\u001C\u0016\u0011\u0017æåöôÕ\u0088ÜÂÒ¶ªµ¼À\u0094\u009E\u0094\u009Fa+}w\0CGFWmj\u001B7=\\M", ""),
                                $"{syncJob.Id}",
                                Deobfuscate(">g^RS/ro", "Þn\u009F1Ã\u0091ÖÌ}kÔ"),
                                $"{syncJob.BrainId}")));
                            _userInterface.ShowMessage(
                                Localizer.GetText(Deobfuscate("ÀñèÑÈ×Ò\u0090\u0087¾²³\u008F¡\u009C´\u0098lbtHD\\]_X2.6", "ÞæäâJo\u0012\u0085\nµØ{%¿æU"), 0, false),
                                Localizer.GetText(Deobfuscate("Ûø×ØÓÞ¥é\u0087»¯\u0096\u008C\u0097\u0091cnk{hpZP[Z", "-7y¸Ü1"), 0, false));
                            MarkFinished(syncJob);
                            PublishProgress(syncJob, "", SyncStatusMessage.MessageKind.Completed, ProgressMode.None, -1,
                                ProgressMode.None, -1);
                            return;
                        // Any other status value ends the job like exhausted retries.
                        default:
                            FailAfterRetries(syncJob);
                            return;
                    }
                }

                if (!ShouldRetry(syncJob, result, attempt))
                {
                    return;
                }
            }

            FailAfterRetries(syncJob);
        }

        /// <summary>
        /// Downloads the remote delta, starting from syncJob.DownloadedBytes, with the same
        /// resumable offset and percentage scheme as the upload. It continues with the local merge
        /// once the download succeeds.
        /// </summary>
        private void DownloadRemoteDelta(SyncJob syncJob)
        {
            PublishProgress(syncJob,
                Localizer.GetText(Deobfuscate("JYIM\u001Bx,=?40\u0007\t\u001D\u0015å", "î¯£Ö\u0081\u0006"), 0, false),
                SyncStatusMessage.MessageKind.Progress, ProgressMode.Determinate, ProgressDownloadingRemoteDelta,
                ProgressMode.Determinate,
                (int)((decimal)syncJob.DownloadedBytes / syncJob.DownloadSize * MaximumAttempts));
            for (int attempt = 1; attempt <= MaximumAttempts; attempt++)
            {
                // Each retry resumes at the byte count last stored by the callback below.
                ApiResponse result = _syncTransferService.Download(syncJob, syncJob.DownloadedBytes, downloadedBytes =>
                {
                    lock (_orchestratorStartStopLock)
                    {
                        // Stores progress under the lock so that a resume continues from this
                        // offset. Logging and publishing happen outside the lock.
                        _syncJobStore.SetDownloadedBytes(syncJob, downloadedBytes);
                    }

                    _dataExchangeLogger.Log(DataExchangeLoggerLogLevel.Information, syncJob, string.Concat(
                        Deobfuscate("", "Äî\u001B\u0017ñfh(hæ%Ñ"),
                        $"{downloadedBytes:#,0}",
                        Deobfuscate("J\u001E\u001E_", ""),
                        $"{syncJob.DownloadSize:#,0}",
                        Deobfuscate("Yâþúðï", "T\u0093(iðQ\u0082Ú")));
                    PublishProgress(syncJob, Localizer.GetText(Deobfuscate("", ""), 0, false),
                        SyncStatusMessage.MessageKind.Progress, ProgressMode.Determinate, ProgressDownloadingRemoteDelta,
                        ProgressMode.Determinate,
                        (int)((decimal)syncJob.DownloadedBytes / syncJob.DownloadSize * MaximumAttempts));
                });
                // Merging starts only after a successful download, from the stored remote delta.
                if (result.IsSuccess())
                {
                    lock (_orchestratorStartStopLock)
                    {
                        TransitionTo(syncJob, DataExchangeState.MergingLocally, ProgressMergingLocally);
                    }

                    MergeLocally(syncJob);
                    return;
                }

                if (!ShouldRetry(syncJob, result, attempt))
                {
                    return;
                }
            }

            FailAfterRetries(syncJob);
        }

        /// <summary>
        /// Asks the server to merge, retrying transient failures. It moves on to committing sync
        /// points once the server accepts.
        /// </summary>
        private void WaitForRemoteMerge(SyncJob syncJob)
        {
            PublishProgress(syncJob,
                Localizer.GetText(Deobfuscate("÷ÒÜÚî\u0097¼º¿\u0086\u0099\u0082\u0091n`JthBxTUP2(8\"", "=\r«®\u0012X°À}\u0081"), 0, false),
                SyncStatusMessage.MessageKind.Progress, ProgressMode.Determinate, ProgressWaitingForRemoteMerge,
                ProgressMode.Indeterminate, -1);
            for (int attempt = 1; attempt <= MaximumAttempts; attempt++)
            {
                ApiResponse result = _syncTransferService.RequestRemoteMerge(syncJob);
                if (result.IsSuccess())
                {
                    lock (_orchestratorStartStopLock)
                    {
                        TransitionTo(syncJob, DataExchangeState.CommittingSyncPoints, ProgressCommittingSyncPoints);
                    }

                    CommitSyncPoints(syncJob);
                    return;
                }

                if (!ShouldRetry(syncJob, result, attempt))
                {
                    return;
                }
            }

            FailAfterRetries(syncJob);
        }

        /// <summary>
        /// Applies the downloaded remote delta to the local brain. For two-way syncs it also clears
        /// cached images for changed thoughts and attachments and posts a reload message. It then
        /// waits for the remote merge.
        /// </summary>
        private void MergeLocally(SyncJob syncJob)
        {
            PublishProgress(syncJob,
                Localizer.GetText(Deobfuscate("(ûçó¹Î×ÃÐß²»¦¸º\u00A0\u008A\u0086\u0098MglwqHR", ""), 0, false),
                SyncStatusMessage.MessageKind.Progress, ProgressMode.Determinate, ProgressMergingLocally,
                ProgressMode.Indeterminate, -1);
            // Only Owner or Write access counts as write access.
            bool hasWriteAccess = syncJob.Brain.AccessLevel == BrainAccessLevel.Owner ||
                                  syncJob.Brain.AccessLevel == BrainAccessLevel.Write;
            // Non-short-circuit operators on booleans. A full reload happens for uploads, or for
            // two-way syncs with write access. For example, a two-way sync with read-only access
            // gives reloadShared false and fullReload false. Download-only jobs also give false.
            bool reloadShared = syncJob.Direction == SyncDirection.Both & hasWriteAccess;
            bool fullReload = syncJob.Direction == SyncDirection.Upload | reloadShared;
            bool skipIndexing = false;
            // Only two-way syncs build a reload request, and it is posted after the cache
            // invalidation below.
            BrainReloadRequest reloadRequest = syncJob.Direction == SyncDirection.Both
                ? BrainReloadRequest.Create(syncJob.BrainId)
                : null;
            // A download into a non-temporary brain is prepared before the delta is applied.
            if (syncJob.Direction == SyncDirection.Download)
            {
                if (!syncJob.Brain.IsTemporary)
                {
                    _clientLogic.PrepareBrainDownload(syncJob);
                    _dataExchangeLogger.Log(DataExchangeLoggerLogLevel.Debug, syncJob,
                        Deobfuscate("", ")Xá\u0007Ç7\u0005"));
                }
            }

            _deltaProcessor.ApplyRemoteDelta(syncJob, fullReload, skipIndexing, reloadRequest);
            if (syncJob.Direction == SyncDirection.Both)
            {
                BrainFilePathResolver brainFilePathResolver = _brainFilePathResolverFactory.Create(syncJob.Brain);
                using (StreamReader reader = _syncDataStore.OpenReader(syncJob.Id, DataExchangeFileKind.RemoteJournal,
                           DataExchangeSettings.FileEncoding))
                {
                    // Reads every entry of the remote journal, but handles only attachment and
                    // thought entities, because only they are resolved to image files.
                    foreach (BrainEntity entity in JournalReader.ReadAll<JournalEntry<BrainEntity>>(reader)
                                 .Select(entry => entry.Entity)
                                 .Where(x => x.Type == BrainEntityType.Attachment || x.Type == BrainEntityType.Thought))
                    {
                        // Removes the resolved file path from both the graphics manager's image
                        // cache and the shared image cache, so changed pictures are reloaded from
                        // disk.
                        string filePath = brainFilePathResolver.GetPath(entity);
                        _graphicsManager.ImageCache.Invalidate(filePath);
                        global::Ixlerio.Imaging.Caching.ImageCache.Remove(filePath, null);
                    }

                    // The reload message is posted only after every cache entry has been
                    // invalidated, so a reload does not pick up stale images.
                    if (reloadRequest != null)
                    {
                        AppMessenger.Post(new BrainReloadMessage(reloadRequest));
                    }
                }
            }

            // Every merge path continues with WaitForRemoteMerge, which is the same step an
            // upload-only sync reaches after uploading.
            lock (_orchestratorStartStopLock)
            {
                TransitionTo(syncJob, DataExchangeState.WaitingForRemoteMerge, ProgressWaitingForRemoteMerge);
            }

            WaitForRemoteMerge(syncJob);
        }

        /// <summary>
        /// Commits the new sync points on the server, retrying transient failures, then moves to
        /// Finalizing and runs FinalizeJob.
        /// </summary>
        private void CommitSyncPoints(SyncJob syncJob)
        {
            PublishProgress(syncJob,
                Localizer.GetText(Deobfuscate("~MU!g\u0016>0\u0004\0\u001A\0èæè", ""), 0, false),
                SyncStatusMessage.MessageKind.Progress, ProgressMode.Determinate, ProgressWaitingForRemoteMerge,
                ProgressMode.Indeterminate, -1);
            for (int attempt = 1; attempt <= MaximumAttempts; attempt++)
            {
                ApiResponse result = _syncTransferService.CommitSyncPoints(syncJob);
                if (result.IsSuccess())
                {
                    lock (_orchestratorStartStopLock)
                    {
                        // Finalizing keeps the 95 progress value, because it is the last step
                        // before the job is removed.
                        TransitionTo(syncJob, DataExchangeState.Finalizing, ProgressCommittingSyncPoints);
                    }

                    FinalizeJob(syncJob);
                    return;
                }

                if (!ShouldRetry(syncJob, result, attempt))
                {
                    return;
                }
            }

            FailAfterRetries(syncJob);
        }

        /// <summary>
        /// Finalizes the job on the server. On success it finishes the job, updates the brain's
        /// sync status and date, refreshes windows, may show a completion dialog, and removes job
        /// data and any remembered error.
        /// </summary>
        private void FinalizeJob(SyncJob syncJob)
        {
            PublishProgress(syncJob, Localizer.GetText(Deobfuscate("", "¼$¯?u÷¼è"), 0, false),
                SyncStatusMessage.MessageKind.Progress, ProgressMode.Determinate, ProgressCommittingSyncPoints,
                ProgressMode.Indeterminate, -1);
            for (int attempt = 1; attempt <= MaximumAttempts; attempt++)
            {
                ApiResponse result = _syncTransferService.Finalize(syncJob);
                if (result.IsSuccess())
                {
                    // The job is removed from the store first, so the next queued job can start
                    // while the rest of this method updates the UI.
                    MarkFinished(syncJob);
                    PublishProgress(syncJob, Localizer.GetText(Deobfuscate("", "ü¹\u0010\u0085Ú#4"), 0, false),
                        SyncStatusMessage.MessageKind.Completed, ProgressMode.None, -1, ProgressMode.None, -1);
                    _brainWindowManager.Refresh(syncJob.Brain);
                    if (!syncJob.Brain.IsTemporary)
                    {
                        // The sync time comes from the negotiated window's new sync point. The
                        // failure count resets to 0 only on a successful finish.
                        _clientLogic.SetLastSyncDateTime(syncJob.Brain, syncJob.SyncWindow.NewSyncPointDateTime);
                        _clientLogic.UpdateSyncInfo(syncJob.Brain, syncInfo =>
                        {
                            syncInfo.Status = BrainSyncStatus.Synchronized;
                            syncInfo.FailureCount = 0;
                        });
                        // One-way syncs announce the synced brain and reload the navigator of its
                        // first open window, if any. A two-way sync relies on the reload message
                        // posted by MergeLocally instead.
                        if (syncJob.Direction == SyncDirection.Upload || syncJob.Direction == SyncDirection.Download)
                        {
                            AppMessenger.Send(new BrainSyncedMessage(syncJob.Brain.Id, syncJob.Brain.FolderPath, false));
                            BrainWindow brainWindow = _brainWindowManager.GetWindows(syncJob.Brain).FirstOrDefault();
                            if (brainWindow != null)
                            {
                                brainWindow.Navigator.Reload(syncJob.BrainId, syncJob.AccountId);
                            }

                            if (syncJob.Direction == SyncDirection.Download)
                            {
                                // Refreshes the brain list after a download.
                                _clientLogic.RefreshBrainList();
                            }
                        }

                        SyncJobCompletionCheckState checkState;
                        lock (_orchestratorStartStopLock)
                        {
                            // FirstOrDefault on the struct returns the default value when nothing
                            // matches. That value equals Empty, which the next line checks for.
                            checkState = _syncJobCheckState.FirstOrDefault(x =>
                                x.BrainId == syncJob.BrainId && x.AccountId == syncJob.AccountId);
                        }

                        bool hasCheckState = !checkState.Equals(SyncJobCompletionCheckState.Empty);
                        // && binds tighter than ||, and & binds tighter than &&. The dialog shows
                        // for every download, or for a two-way sync with a recorded non-empty
                        // target thought. Uploads never show it.
                        if (syncJob.Direction == SyncDirection.Download ||
                            syncJob.Direction == SyncDirection.Both & hasCheckState &&
                            checkState.TargetThoughtId != Guid.Empty)
                        {
                            ShowCompletion(syncJob, checkState);
                            // Only a matching entry that was found is removed. A download without
                            // a recorded entry still shows the dialog.
                            if (hasCheckState)
                            {
                                lock (_orchestratorStartStopLock)
                                {
                                    _syncJobCheckState.Remove(checkState);
                                }
                            }
                        }
                    }

                    DeleteJobData(syncJob);
                    if (_lastErrorMessages.ContainsKey(syncJob.Key))
                    {
                        _lastErrorMessages.Remove(syncJob.Key);
                    }

                    return;
                }

                if (!ShouldRetry(syncJob, result, attempt))
                {
                    return;
                }
            }

            FailAfterRetries(syncJob);
        }

        /// <summary>
        /// Shows the completion dialog only if the job reached Finished. The title, message and
        /// open button change for downloads, and choosing open raises NavigateToSyncedThought with
        /// the recorded brain, account and target thought.
        /// </summary>
        private void ShowCompletion(SyncJob syncJob, SyncJobCompletionCheckState checkState)
        {
            if (syncJob.State == DataExchangeState.Finished)
            {
                string title = Localizer.GetText(Deobfuscate("", "¸éÌ_.\u008C~p#"), 0, false);
                string message = string.Format(
                    Localizer.GetText(Deobfuscate("çÔËÌ§ª±õ¬\u0088\u0086\u009E\u0099gyqOM}XXK\"$'\u001B\u0007\u001C\n\u0004.ýåñ", "A¿ÖÒèbn\u0015"), 1, false),
                    checkState.BrainName);
                string openButton = Localizer.GetText(Deobfuscate("ÂòúáóÍ\u0084ÿÙÉ¯ªµ¯\u0087½\u009F£\u0096ixssV", "E\u0013;ììU\u0097"), 0, false);
                string closeButton = Localizer.GetText(Deobfuscate("", ""), 0, false);
                if (syncJob.Direction == SyncDirection.Download)
                {
                    title = Localizer.GetText(Deobfuscate("\u0092\u0083\u009E\u0087\u009Ado?ZmGDZ}+'9$6\0\u00087\u0015öæãùüÀÂÜÞ", "È\u0089JC\u0099\u00AD"), 0, false);
                    message = string.Format(
                        Localizer.GetText(Deobfuscate("v':#69\0B1\u0008àááÐôÊÂÁÑ¥£\u008Aº«\u008D\u0086\u009E\u0099dn`r", "`wX\u000BöÑS\u009A"), 1, false),
                        checkState.BrainName);
                    openButton = Localizer.GetText(Deobfuscate("", "×5GPø½ãß"), 0, false);
                }

                // Compares against the open button text. Closing the dialog counts as not opening.
                if (_userInterface.ShowChoice(title, message, new[] { openButton, closeButton }) == openButton)
                {
                    NavigateToSyncedThought?.Invoke(this, new SyncedThoughtNavigation(checkState.BrainId,
                        checkState.AccountId, checkState.TargetThoughtId));
                }
            }
        }

        /// <summary>
        /// Ends a job under the lock: it sets Finished, raises SyncFinished, and removes the job
        /// from the store. Removal frees the slot, so ProcessQueuedSyncJobs can start the next
        /// pending job. The tracker's End call runs after the lock is released.
        /// </summary>
        private void MarkFinished(SyncJob syncJob)
        {
            lock (_orchestratorStartStopLock)
            {
                TransitionTo(syncJob, DataExchangeState.Finished, ProgressNegotiating);
                SyncFinished?.Invoke(this, new SyncJobStateChange(syncJob));
                _syncJobStore.RemoveSyncJob(syncJob);
            }

            _brainSyncTracker.End(syncJob.Brain);
        }

        /// <summary>
        /// Reports low space when either the temp drive or the drive holding the brains folder has
        /// less than 1,000,000,000 bytes free. For example, 800,000,000 bytes free on the temp
        /// drive returns true, whatever the other drive has.
        /// </summary>
        private bool IsLowOnDiskSpace(SyncJob syncJob)
        {
            string tempRoot = Path.GetPathRoot(_tempFolderProvider.GetTempFolder());
            string brainsRoot = Path.GetPathRoot(_brainStorageLocations.GetBrainsFolder());
            long tempFreeSpace = _nativeCoreUtilities.GetFreeDiskSpace(tempRoot);
            long brainsFreeSpace = _nativeCoreUtilities.GetFreeDiskSpace(brainsRoot);
            bool isLow = tempFreeSpace < GigaByteSize || brainsFreeSpace < GigaByteSize;
            if (isLow)
            {
                Log.Debug(LogMessage.Format(string.Concat(
                    Deobfuscate("ÔøÉËËÑ\u009C¢¤µø»\u0094\u0084\u0082\u009E#gpa?DH\u0014T7=p88E\u001F\u0003\u001Bâí¡¶ÎÐÊÆÌ³ç¾§µ\u008C\u0098Ñ\u008Co'myyBDXVXf8${\u0011\u0010\u001E\u0014^ïãñ\u00A0\u0081ÊÝ×Ôª¸\u0080¶\u008F\u0093ÔÕ", "7Ö\u008Aù\"^ðY"),
                    tempRoot,
                    Deobfuscate("AT", ""),
                    $"{tempFreeSpace:N0}",
                    Deobfuscate("", ""),
                    brainsRoot,
                    Deobfuscate("²\u0085", ""),
                    $"{brainsFreeSpace:N0}",
                    Deobfuscate("5~Z^TK\u001F';52\u000E\u0008\u0012\u001B\u001B«", ""))));
            }

            return isLow;
        }

        /// <summary>
        /// Compares free space with the stored download size. If the temp and download folders
        /// share a drive root, that drive needs 5 times the size to be Sufficient and 2.2 times to
        /// be Low. Otherwise each drive needs 2.5 times or 1.25 times. Anything less is
        /// Insufficient.
        /// </summary>
        private DiskSpaceStatus CheckDiskSpace(SyncJob syncJob)
        {
            string tempRoot = Path.GetPathRoot(_tempFolderProvider.GetTempFolder());
            string downloadRoot = Path.GetPathRoot(_brainStorageLocations.GetDownloadFolder());
            long tempFreeSpace = _nativeCoreUtilities.GetFreeDiskSpace(tempRoot);
            long downloadFreeSpace = _nativeCoreUtilities.GetFreeDiskSpace(downloadRoot);
            long requiredSpace = syncJob.DownloadSize;
            Log.Debug(LogMessage.Format(string.Concat(
                Deobfuscate("", ""),
                $"{requiredSpace:N0}",
                Deobfuscate("w<\u001C\u0018\u0016\t¯¨íäüÍÅÁë¯¨ºïü", "\u0097Mg\u000B\u000C4'@\u007Fë"),
                tempRoot,
                Deobfuscate("2\u0005", ""),
                $"{tempFreeSpace:N0}",
                Deobfuscate("\u0082ËÉÃÛ¶ì²¬\u0080\u0081\u0083\u0097\u009Fii=:UMBFo+$&c@", ""),
                downloadRoot,
                Deobfuscate("äï", "/ÀüÛ¹¿fàÚ\u009F97"),
                $"{downloadFreeSpace:N0}",
                Deobfuscate(")rnj@_\u0013[7)&:<\u0006\u0007\u0017W", "¼ñý\\Ú×C\\\u0010ÎU"))));
            // Zero free bytes on the temp drive is treated as "unknown" rather than full.
            // WaitForRemoteDelta then downloads anyway.
            if (_nativeCoreUtilities.GetFreeDiskSpace(tempRoot) == 0L)
            {
                Log.Warn(LogMessage.Format(Deobfuscate("", "")));
                return DiskSpaceStatus.Unavailable;
            }

            // The same drive holds both the temporary and the final copies, so it needs a larger
            // multiple. For a 1,000-byte delta, 5,000 bytes free is Sufficient, 2,200 is Low, and
            // 2,199 is Insufficient.
            if (tempRoot == downloadRoot)
            {
                if (tempFreeSpace >= requiredSpace * 5L)
                {
                    return DiskSpaceStatus.Sufficient;
                }

                if (tempFreeSpace >= requiredSpace * 2.2)
                {
                    return DiskSpaceStatus.Low;
                }

                return DiskSpaceStatus.Insufficient;
            }

            // On separate drives both must meet the same multiple. For a 1,000-byte delta, 2,500
            // bytes free on each is Sufficient. With 3,000 on one drive and 1,300 on the other,
            // the result is Low.
            if (tempFreeSpace >= requiredSpace * 2.5 && downloadFreeSpace >= requiredSpace * 2.5)
            {
                return DiskSpaceStatus.Sufficient;
            }

            if (tempFreeSpace >= requiredSpace * 1.25 && downloadFreeSpace >= requiredSpace * 1.25)
            {
                return DiskSpaceStatus.Low;
            }

            return DiskSpaceStatus.Insufficient;
        }

        /// <summary>
        /// Immutable value recorded by BeginSynchronization and used by FinalizeJob and
        /// ShowCompletion. Default struct equality compares all four fields, which HashSet lookups
        /// and the Empty check rely on.
        /// </summary>
        private struct SyncJobCompletionCheckState
        {
            /// <summary>
            /// Never assigned, so it holds the default value with empty Guids and a null name. It
            /// matches what FirstOrDefault returns when no entry is found.
            /// </summary>
            public static readonly SyncJobCompletionCheckState Empty;

            public Guid BrainId { get; }

            public Guid AccountId { get; }

            public Guid TargetThoughtId { get; }

            public string BrainName { get; }

            public SyncJobCompletionCheckState(Guid brainId, Guid accountId, Guid targetThoughtId, string brainName)
            {
                BrainId = brainId;
                AccountId = accountId;
                TargetThoughtId = targetThoughtId;
                BrainName = brainName;
            }
        }

        /// <summary>
        /// Result of CheckDiskSpace. Unavailable is the zero value and leads to the same download
        /// path as Sufficient.
        /// </summary>
        private enum DiskSpaceStatus
        {
            Unavailable = 0,
            Sufficient = 1,
            Low = 2,
            Insufficient = 3
        }
    }
}
