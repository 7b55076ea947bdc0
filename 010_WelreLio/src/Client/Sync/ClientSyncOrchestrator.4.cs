/*
 * Runs client brain syncs as stored jobs that move through fixed stages: negotiation, export and
 * upload of a local delta, waiting for and downloading a remote delta, local merge, waiting for
 * the remote merge, committing sync points and finalizing. RequestSync creates, resumes or
 * restarts a job, and Initialize starts a loop that picks up Pending jobs once no stored job is
 * marked running. Each stage stores the next status under jobLockObject and then calls the next
 * stage directly on the same worker task, so a stored status can later be mapped back to the
 * method that continues it. Server stages retry with capped, jittered exponential backoff, and
 * every failure ends in FailJob. Initialize must run before RequestSync, because it sets the
 * delegate that RequestSync calls.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio.Model;
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Core.DataExchange;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Response;
using WelreLio.Core.Undo;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using AccessType = WelreLio.Core.Model.AccessType;
using LogLevel = WelreLio.Core.Model.LogLevel;

namespace WelreLio.Client.Sync
{
    /// <summary>
    /// Starts, resumes and finishes sync jobs and reports their progress through events and
    /// notifications. The job store, openBrainToThoughtInfos and the running flags are read and
    /// changed under jobLockObject. The stage methods themselves run outside that lock on worker
    /// tasks.
    /// </summary>
    public sealed class ClientSyncOrchestrator
    {
        /// <summary>
        /// Upper bound in seconds for one backoff wait in HandleRetry. Without it the doubling
        /// delay of 2^attempt seconds would grow without limit.
        /// </summary>
        private const int MAX_RETRY_DELAY_SECONDS = 32;
        /// <summary>
        /// Attempt limit for every retrying stage loop, so with the 32 second cap a stage that
        /// fails retryably on every attempt gives up after roughly 52 minutes of waiting (2+4+8+16
        /// seconds, then 96 waits of 32 seconds, plus jitter). The same value is also used as the
        /// 100 multiplier when turning transferred bytes into a sub-progress percentage.
        /// </summary>
        private const int MAX_RETRY_COUNT = 100;

        /// <summary>
        /// Overall progress percentages reported when each stage begins, rising from 0 to 95 in the
        /// order the stages run. FinishAndRemoveJob reuses the 0 value.
        /// </summary>
        private const int INITIAL_PROGRESS_NEGOTIATING = 0;
        private const int INITIAL_PROGRESS_LOCAL_DELTA = 5;
        private const int INITIAL_PROGRESS_UPLOAD = 20;
        private const int INITIAL_PROGRESS_WAIT_REMOTE_DELTA = 35;
        private const int INITIAL_PROGRESS_DOWNLOAD = 50;
        private const int INITIAL_PROGRESS_LOCAL_MERGE = 65;
        private const int INITIAL_PROGRESS_WAIT_REMOTE_MERGE = 80;
        private const int INITIAL_PROGRESS_COMMIT = 95;

        private static readonly ILogger logger = LogManager.GetLogger(typeof(ClientSyncOrchestrator).FullName);

        /// <summary>
        /// Set by Initialize. RequestSync calls it without a null check, so Initialize has to run
        /// first.
        /// </summary>
        private Func<bool> isSyncAllowedDelegate;
        /// <summary>
        /// Optional callback that FailJob offers for the invalid-paths error, passing it the brain
        /// id. A null value simply leaves that offer out.
        /// </summary>
        private Action<Guid> actionOnDataIntegrityScanNeeded;

        private readonly PlatformInfo platformInfo;
        private readonly CoreConfiguration coreConfiguration;
        private readonly ClientSyncJobDataStore clientSyncJobDataStore;
        private readonly SyncNegotiator syncNegotiator;
        private readonly WelreLio.Core.DataExchange.SyncLogic syncLogic;
        private readonly ClientSyncLogic clientSyncLogic;
        private readonly CoreFilePathResolver coreFilePathResolver;
        private readonly NotificationManager notificationManager;
        private readonly BrainDataManager brainDataManager;
        private readonly IBrainFilePathResolverFactory brainFilePathResolverFactory;
        private readonly IGraphicsManager graphicsManager;
        private readonly ClientLogic clientLogic;
        private readonly UndoRedoManager undoRedoManager;
        private readonly IDataExchangeLogger dataExchangeLogger;

        public event EventHandler<SyncJobStatusEventArgs> JobStatusChanged;
        public event EventHandler<OpenBrainAfterSyncEventArgs> OpenBrainAfterSync;
        public event EventHandler<SyncWillStartEventArgs> SyncWillStart;

        /// <summary>
        /// Guards the job store, the running flags and openBrainToThoughtInfos. It is held while
        /// statuses change, but not while a stage does its network or merge work.
        /// </summary>
        private readonly object jobLockObject = new object();
        /// <summary>
        /// Supplies the 0 to 799 ms jitter that HandleRetry adds to each backoff delay.
        /// </summary>
        private readonly Random random = new Random();
        /// <summary>
        /// Remembers the last user-facing error message for each job key. An auto sync that fails
        /// again with the same message shows no new dialog. The entry is removed after a sync
        /// finishes or finds no changes.
        /// </summary>
        private readonly Dictionary<Guid, string> autoSyncErrors = new Dictionary<Guid, string>();
        /// <summary>
        /// Thoughts to offer opening after a sync, keyed by brain and user. Because the struct
        /// compares by value, adding the same entry twice keeps only one copy. FinalizeSync takes
        /// out the entry it used.
        /// </summary>
        private readonly HashSet<OpenBrainToThoughtInfo> openBrainToThoughtInfos = new HashSet<OpenBrainToThoughtInfo>();
        /// <summary>
        /// Separate lock for presentedErrorJobKeys, so an open error dialog never holds up job
        /// scheduling.
        /// </summary>
        private readonly object presentedErrorsLockObject = new object();
        /// <summary>
        /// Keys whose failure dialog is still open. RequestSync refuses to sync while a matching
        /// key is present, and FailJob removes the key when its dialog closes.
        /// </summary>
        private readonly HashSet<Guid> presentedErrorJobKeys = new HashSet<Guid>();

        public ClientSyncOrchestrator(
            PlatformInfo platformInfo,
            CoreConfiguration coreConfiguration,
            ClientSyncJobDataStore clientSyncJobDataStore,
            SyncNegotiator syncNegotiator,
            WelreLio.Core.DataExchange.SyncLogic syncLogic,
            ClientSyncLogic clientSyncLogic,
            CoreFilePathResolver coreFilePathResolver,
            NotificationManager notificationManager,
            BrainDataManager brainDataManager,
            IBrainFilePathResolverFactory brainFilePathResolverFactory,
            IGraphicsManager graphicsManager,
            ClientLogic clientLogic,
            UndoRedoManager undoRedoManager,
            IDataExchangeLoggerProvider dataExchangeLoggerProviderFactory
        ) {
            this.platformInfo = platformInfo;
            this.coreConfiguration = coreConfiguration;
            this.clientSyncJobDataStore = clientSyncJobDataStore;
            this.syncNegotiator = syncNegotiator;
            this.syncLogic = syncLogic;
            this.clientSyncLogic = clientSyncLogic;
            this.coreFilePathResolver = coreFilePathResolver;
            this.notificationManager = notificationManager;
            this.brainDataManager = brainDataManager;
            this.brainFilePathResolverFactory = brainFilePathResolverFactory;
            this.graphicsManager = graphicsManager;
            this.clientLogic = clientLogic;
            this.undoRedoManager = undoRedoManager;
            // The logger takes this type's full name and is used for all per-job log lines.
            this.dataExchangeLogger = dataExchangeLoggerProviderFactory.GetLogger(GetType().FullName);
        }

        /// <summary>
        /// Stores the callbacks, then repairs state left over from a previous run, and only after
        /// that starts the polling loop. Jobs still in the store get their undo/redo stack locked
        /// again, because an unfinished sync may still rewrite that brain's data.
        /// </summary>
        public void Initialize(Func<bool> isSyncAllowedDelegate, Action<Guid> actionOnDataIntegrityScanNeeded)
        {
            this.isSyncAllowedDelegate = isSyncAllowedDelegate;
            this.actionOnDataIntegrityScanNeeded = actionOnDataIntegrityScanNeeded;

            // Held for the whole cleanup, so neither the loop nor RequestSync sees the jobs until
            // the running flags are cleared.
            lock (jobLockObject)
            {
                clientSyncJobDataStore.Initialize();
                var jobs = clientSyncJobDataStore.GetAll();
                var expectedDirs = new List<string>();
                foreach (var job in jobs)
                {
                    // Each stored job's sync directory is recorded as expected, so its partial
                    // files survive the cleanup below and a resumed job can keep using them.
                    undoRedoManager.LockUndoRedoStack(job.AccessContext);
                    expectedDirs.Add(coreFilePathResolver.GetSyncDir(job.Id));
                }
                // Create makes sure the working directory exists before it is listed. Every
                // subdirectory that does not belong to a stored job is deleted with its contents.
                // A delete failure is only logged, so one locked folder does not stop startup.
                var workingDirInfo = new DirectoryInfo(coreConfiguration.WorkingDirectory);
                workingDirInfo.Create();
                foreach (var dir in workingDirInfo.GetDirectories())
                {
                    if (!expectedDirs.Contains(dir.FullName))
                    {
                        try
                        {
                            dir.Delete(true);
                        }
                        catch (Exception ex)
                        {
                            logger.Warn(LogMessage.Create($"Could not delete working directory [{dir.FullName}]: {ex}"));
                        }
                    }
                }

                // No worker task from an earlier run exists any more. Without clearing the flags,
                // the loop would wait forever and RequestSync would treat these jobs as already
                // running instead of offering to resume them.
                foreach (var job in jobs)
                {
                    clientSyncJobDataStore.UpdateRunning(job, false);
                }
            }

            // The loop never returns, so it gets its own task instead of blocking the caller.
            Task.Run(() =>
            {
                PendingJobProcessingLoop();
            });
        }

        /// <summary>
        /// Removes a job's sync directory once the job has ended. It does nothing when the
        /// KEEP_MERGE_FILES constant keeps the files or the directory is already gone, and a failed
        /// delete is only logged.
        /// </summary>
        private void TryDeleteWorkingDirectory(ClientSyncJob job)
        {
            var directory = coreFilePathResolver.GetSyncDir(job.Id);
            if (DataExchangeConstants.KEEP_MERGE_FILES || !Directory.Exists(directory)) return;
            try
            {
                Directory.Delete(directory, true);
            }
            catch (Exception ex)
            {
                logger.Warn(LogMessage.Create($"Could not delete working directory [{directory}]: {ex}"));
            }
        }

        /// <summary>
        /// Polls every 500 ms. When no stored job is marked running, it takes the first Pending job
        /// the store returns, sets it to Negotiating and hands it to Execute. Jobs in any other
        /// non-running status are not touched here; only RequestSync resumes them.
        /// </summary>
        private void PendingJobProcessingLoop()
        {
            while (true)
            {
                lock (jobLockObject)
                {
                    var jobs = clientSyncJobDataStore.GetAll();

                    // Both the check and the start happen under the same lock, so RequestSync
                    // cannot start another job between them.
                    if (!jobs.Any(j => j.IsRunning))
                    {
                        var pendingJob = jobs.FirstOrDefault(j => j.Status == ClientSyncJobStatus.Pending);
                        if (pendingJob != null)
                        {
                            UpdateJobStatus(pendingJob, ClientSyncJobStatus.Negotiating, INITIAL_PROGRESS_NEGOTIATING);
                            Execute(NegotiateSync, pendingJob);
                        }
                    }
                }

                // Sleeps outside the lock, so other callers can take it between polls.
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Entry point for manual and automatic syncs of a brain. The request is dropped while that
        /// brain's failure dialog is open, or when sync is not allowed. Otherwise it inserts a new
        /// job, or decides whether to resume or restart the stored one. A new job starts at once
        /// only when no other job is running; otherwise it is stored as Pending for
        /// PendingJobProcessingLoop.
        /// </summary>
        public void RequestSync(ExtendedBrainInfo brain, bool isAutoSync, bool isLightSync, Guid? openBrainToThoughtAfterSync = null)
        {
            // Derives a key from the brain id and the user id string. It is compared against the
            // keys FailJob adds to presentedErrorJobKeys.
            var brainKey = GuidUtility.Create(brain.Id, brain.UserId.ToString());

            // An auto sync firing while the user is still reading a failure dialog would otherwise
            // start a new attempt, and possibly another dialog, for the same brain.
            lock (presentedErrorsLockObject)
            {
                if (presentedErrorJobKeys.Contains(brainKey))
                {
                    logger.Info(LogMessage.Create($"Skipping sync of Brain {brain.Id} for User {brain.UserId} due to a presented error."));
                    return;
                }
            }

            lock (jobLockObject)
            {
                // Full downloads and the user meta brain skip the isSyncAllowedDelegate check.
                // Every other request returns silently when the delegate says no.
                if (brain.PredictedSyncJobType != SyncJobType.FullDownload && !isSyncAllowedDelegate() && !UserMetaBrainHelper.IsUserMetaBrainId(brain.Id, brain.UserId))
                {
                    return;
                }

                // An explicit thought takes precedence. A full download without one falls back to
                // welrelio's home thought, so the finished download can offer to open it.
                if (openBrainToThoughtAfterSync != null && openBrainToThoughtAfterSync != Guid.Empty)
                {
                    openBrainToThoughtInfos.Add(new OpenBrainToThoughtInfo(brain.Id, brain.UserId, (Guid)openBrainToThoughtAfterSync, brain.Name));
                }
                else if (brain.PredictedSyncJobType == SyncJobType.FullDownload)
                {
                    openBrainToThoughtInfos.Add(new OpenBrainToThoughtInfo(brain.Id, brain.UserId, brain.HomeThoughtId, brain.Name));
                }

                // True when any stored job is marked running. Despite its name, this flag decides
                // below whether a new or restarted job waits as Pending and whether a resume is
                // deferred.
                var shouldIncreaseConsecutiveErrorCount = clientSyncJobDataStore.GetAll().Any(j => j.IsRunning);

                ClientSyncJob newJob;
                // When the store reports that it inserted nothing, the code treats the returned
                // newJob as the job already stored for this brain.
                if (clientSyncJobDataStore.TryInsertNew(brain, brain.PredictedSyncJobType, isAutoSync, isLightSync, out newJob))
                {
                    if (shouldIncreaseConsecutiveErrorCount)
                    {
                        UpdateJobStatus(newJob, ClientSyncJobStatus.Pending, INITIAL_PROGRESS_NEGOTIATING);
                    }
                    else
                    {
                        UpdateJobStatus(newJob, ClientSyncJobStatus.Negotiating, INITIAL_PROGRESS_NEGOTIATING);
                        Execute(NegotiateSync, newJob);
                    }
                }
                else
                {
                    // A stored job that is already running is left alone. For a stopped one,
                    // Pending jobs, the user meta brain and auto syncs are decided without asking;
                    // a manual request asks whether to resume or restart.
                    if (!newJob.IsRunning)
                    {
                        bool shouldResumeJob;
                        // A Pending job never began a stage, so it is restarted rather than
                        // resumed.
                        if (newJob.Status == ClientSyncJobStatus.Pending)
                        {
                            shouldResumeJob = false;
                        }
                        else if (UserMetaBrainHelper.IsUserMetaBrainId(brain.Id, brain.UserId))
                        {
                            shouldResumeJob = false;
                        }
                        else if (isAutoSync)
                        {
                            shouldResumeJob = true;
                        }
                        else
                        {
                            // User action - should ask if they want to resume
                            var resume = Localization.GetText("Sync.ResumeDialog", 2);
                            var restart = Localization.GetText("Sync.ResumeDialog", 3);
                            string selectedOption;
                            // The job lock is released while the dialog waits for the user.
                            Monitor.Exit(jobLockObject);
                            // Monitor.Exit above released the lock taken by the surrounding lock
                            // statement. Re-entering it in finally keeps that statement's final
                            // release balanced, even when the dialog throws.
                            try
                            {
                                selectedOption = notificationManager.RaiseAlertForResult(Localization.GetText("Sync.ResumeDialog", 0),
                                    Localization.GetText("Sync.ResumeDialog", 1), new[] {resume, restart});
                            }
                            finally
                            {
                                Monitor.Enter(jobLockObject);
                            }
                            // The stored job may have changed while the lock was released.
                            var currentJob = clientSyncJobDataStore.GetJob(brain);
                            if (currentJob == null || currentJob.Id != newJob.Id || currentJob.IsRunning)
                            {
                                return;
                            }
                            newJob = currentJob;
                            // Recomputed because another job may have started while the dialog was
                            // open.
                            shouldIncreaseConsecutiveErrorCount = clientSyncJobDataStore.GetAll().Any(j => j.IsRunning);
                            if (selectedOption == resume)
                            {
                                shouldResumeJob = true;
                            }
                            else if (selectedOption == restart)
                            {
                                shouldResumeJob = false;
                            }
                            else
                            {
                                // Exited alert with back/close button
                                return;
                            }
                        }

                        // Maps the stored status to the stage method that continues from it. Each
                        // stage stores its status before doing its work, so that status names the
                        // stage that was interrupted.
                        if (shouldResumeJob)
                        {
                            Action<ClientSyncJob> operation = null;
                            if (newJob.Status == ClientSyncJobStatus.Negotiating)
                            {
                                operation = NegotiateSync;
                            }
                            else if (newJob.Status == ClientSyncJobStatus.CreatingLocalDelta)
                            {
                                operation = CreateLocalDelta;
                            }
                            else if (newJob.Status == ClientSyncJobStatus.UploadingLocalDelta)
                            {
                                operation = UploadLocalDelta;
                            }
                            else if (newJob.Status == ClientSyncJobStatus.WaitingForRemoteDelta)
                            {
                                operation = WaitForRemoteDelta;
                            }
                            else if (newJob.Status == ClientSyncJobStatus.DownloadingRemoteDelta)
                            {
                                operation = DownloadRemoteDelta;
                            }
                            else if (newJob.Status == ClientSyncJobStatus.MergingLocally)
                            {
                                operation = MergeLocalData;
                            }
                            else if (newJob.Status == ClientSyncJobStatus.WaitingForRemoteMerge)
                            {
                                operation = WaitForRemoteMerge;
                            }
                            else if (newJob.Status == ClientSyncJobStatus.CommittingSyncPoints)
                            {
                                operation = CommitSyncPoints;
                            }
                            else if (newJob.Status == ClientSyncJobStatus.Finalizing)
                            {
                                operation = FinalizeSync;
                            }

                            // While another job is running, the resume is only logged and the job
                            // stays stored without running. PendingJobProcessingLoop does not pick
                            // it up because its status is not Pending, so it waits for a later
                            // RequestSync.
                            if (operation != null && shouldIncreaseConsecutiveErrorCount)
                            {
                                dataExchangeLogger.Log(LogLevel.Info, newJob, $"Resume deferred ({newJob.Status}). Another sync is running.");
                            }
                            else if (operation != null)
                            {
                                dataExchangeLogger.Log(LogLevel.Info, newJob, $"Resuming ({newJob.Status})");
                                UpdateUserNotification(newJob, Localization.GetText("Sync.Resuming", 0), Notification.DurationType.SelfClearing, NotificationProgressIndicator.Indeterminate, 0, NotificationProgressIndicator.None, -1);
                                Execute(operation, newJob);
                            }
                            else
                            {
                                dataExchangeLogger.Log(LogLevel.Error, newJob, $"Cannot resume. Unexpected job status: {newJob.Status}. Removing job.");
                                clientSyncJobDataStore.RemoveJob(newJob);
                            }

                        }
                        else
                        {
                            // A restart removes the stored job and inserts a fresh one. That
                            // insert is expected to succeed because the slot was just freed; if it
                            // fails, the exception propagates to the caller.
                            dataExchangeLogger.Log(LogLevel.Info, newJob, $"Restarting");
                            clientSyncJobDataStore.RemoveJob(newJob);
                            if (!clientSyncJobDataStore.TryInsertNew(brain, brain.PredictedSyncJobType, isAutoSync, isLightSync, out newJob))
                            {
                                throw new Exception("New sync job expected");
                            }
                            if (shouldIncreaseConsecutiveErrorCount)
                            {
                                UpdateJobStatus(newJob, ClientSyncJobStatus.Pending, INITIAL_PROGRESS_NEGOTIATING);
                            }
                            else
                            {
                                UpdateJobStatus(newJob, ClientSyncJobStatus.Negotiating, INITIAL_PROGRESS_NEGOTIATING);
                                Execute(NegotiateSync, newJob);
                            }
                        }
                    }
                    else
                    {
                        // A repeated manual request is logged, while repeated auto sync requests
                        // pass silently.
                        if (!isAutoSync)
                        {
                        dataExchangeLogger.Log(LogLevel.Info, newJob, "Additional sync request ignored. Sync already running.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the running flag under the job lock. A missing job gives false.
        /// </summary>
        public bool IsSyncJobActive(ExtendedBrainInfo brain)
        {
            lock (jobLockObject)
            {
                var job = clientSyncJobDataStore.GetJob(brain);
                return job?.IsRunning == true;
            }
        }

        /// <summary>
        /// Only a pass-through to the negotiator; it changes no job state.
        /// </summary>
        public ClientPreSyncStatus GetClientPreSyncStatus(ExtendedBrainInfo brain)
        {
            return syncNegotiator.GetClientPreSyncStatus(brain);
        }
        
        /// <summary>
        /// Runs one stage, and through it every following stage, on a pool thread. Any exception
        /// ends the job through FailJob, and the failure is counted toward the brain's consecutive
        /// failure count.
        /// </summary>
        private void Execute(Action<ClientSyncJob> operation, ClientSyncJob job)
        {
            // The running flag is set before the task starts. The caller holds jobLockObject, so
            // the polling loop sees the job as running as soon as the lock is released.
            if (!job.IsRunning) clientSyncJobDataStore.UpdateRunning(job, true);

            Task.Run(
                () =>
                {
                    try
                    {
                        operation(job);
                    }
                    catch(NotEnoughStorageAvailableException ex)
                    {
                        // Shows the needed space in megabytes using a factor of 1,000,000 and one
                        // decimal place. For example, bytesNeeded 2,500,000 gives "2.5 MB", with
                        // separators depending on the current culture.
                        FailJob(job, $"Exception: {ex}", Localization.GetText("Import.ErrorNotEnoughSpace", string.Format("{0:N1} MB", ex.bytesNeeded/1000000f)), ex, true);
                    }
                    catch (Exception ex)
                    {
                        FailJob(job, $"Exception: {ex}", Localization.GetText("Sync.ErrorDialog", 1), ex, true);
                    }
                }
            );
        }

        /// <summary>
        /// Stores the new status, logs it and raises JobStatusChanged with the given overall
        /// progress and no sub-progress. Callers hold jobLockObject.
        /// </summary>
        private void UpdateJobStatus(ClientSyncJob job, ClientSyncJobStatus status, int overallProgress)
        {
            clientSyncJobDataStore.UpdateJobStatus(job, status);
            dataExchangeLogger.Log(LogLevel.Info, job, $"STATUS » {status}");
            JobStatusChanged?.Invoke(this, new SyncJobStatusEventArgs(job.Id, job.BrainId, status, overallProgress, NotificationProgressIndicator.None, -1, job.JobType));
        }

        /// <summary>
        /// Reports progress for a job. Auto syncs whose EntityQuery is still null are not shown. On
        /// Android only JobStatusChanged is raised, carrying the sub-progress. Other platforms
        /// broadcast a brain notification whose Id is the job id.
        /// </summary>
        private void UpdateUserNotification(ClientSyncJob job, string message, Notification.DurationType durationType, NotificationProgressIndicator overallProgressIndicator, int overallProgress, NotificationProgressIndicator subProgressIndicator, int subProgress)
        {
            if (job.IsAutoSync && job.EntityQuery == null)
            {
                return;
            }
            
            if(platformInfo.OsType == OsType.Android)
            {
                JobStatusChanged?.Invoke(this, new SyncJobStatusEventArgs(job.Id, job.BrainId, job.Status, overallProgress, subProgressIndicator, subProgress, job.JobType));
                return;
            }
            
            var notification = Notification.CreateBrainNotification(message, job.BrainId, job.UserId, durationType, overallProgressIndicator);
            notification.Id = job.Id;
            notification.Progress = overallProgress;
            notification.SubProgressIndicator = subProgressIndicator;
            notification.SubProgress = subProgress;
            notificationManager.BroadcastNotification(notification);
            // The network activity indicator is on only during the upload and download stages, and
            // is switched off for every other status reported here.
            var shouldShowNetworkIndicator = job.Status == ClientSyncJobStatus.DownloadingRemoteDelta || job.Status == ClientSyncJobStatus.UploadingLocalDelta;
            notificationManager.SetShouldShowNetworkIndicatorForId(job.Id, shouldShowNetworkIndicator);
        }

		/// <summary>
		/// Ends a job after an error. The job is removed and its undo/redo stack unlocked, a
		/// failure notification is shown, its working directory is deleted, and the failure may be
		/// counted. A dialog is then shown on a separate task unless it is suppressed.
		/// </summary>
		private void FailJob(ClientSyncJob job, string logErrorMessage, string userErrorMessage, Exception ex, bool shouldIncreaseConsecutiveErrorCount)
        {
            dataExchangeLogger.Log(LogLevel.Info, job, "Job failed — " + logErrorMessage);
            FinishAndRemoveJob(job);
            UpdateUserNotification(job, Localization.GetText("Sync.Failed", 0), Notification.DurationType.LingeringError, NotificationProgressIndicator.Stopped, -1, NotificationProgressIndicator.Stopped, -1);
            TryDeleteWorkingDirectory(job);

            // The counter lives on the client brain record. The user meta brain is never counted.
            if (shouldIncreaseConsecutiveErrorCount)
            {
                if (!job.AccessContext.IsUserMetaBrain)
                {
                    clientLogic.ModifyClientBrain(job.AccessContext, (b) =>
                    {
                        b.ConsecutiveSyncFailureCount += 1;
                    });
                }
            }

            var timeErrorText = Localization.GetText("Error.TimeDifference", 0);
            var timeErrorShortText = Localization.GetText("Error.TimeDifferenceShort", 0);
            // Matches the exact localized text of either time-difference message.
            var hasTimeError = userErrorMessage == timeErrorText || userErrorMessage == timeErrorShortText;

            // An auto sync shows no dialog when it fails on a time difference, or when it fails
            // with the same message as last time for this key. This stops periodic syncs from
            // raising the same dialog again and again.
            if (job.IsAutoSync)
            {
                if (hasTimeError || (autoSyncErrors.ContainsKey(job.JobKey) && autoSyncErrors[job.JobKey] == userErrorMessage))
                {
                    dataExchangeLogger.Log(LogLevel.Info, job, $"Skipping notification of failure. ASE");
                    return;
                }
            }

            // Failures of the user meta brain are only logged and never shown to the user.
            if (UserMetaBrainHelper.IsUserMetaBrainId(job.BrainId, job.UserId))
            {
                dataExchangeLogger.Log(LogLevel.Info, job, $"Skipping notification of failure. UMB");
                return;
            }

            // Recorded only when a dialog is actually going to be shown, so the next auto sync
            // with this message stays quiet.
            autoSyncErrors[job.JobKey] = userErrorMessage;

            // A light sync clears its notification at once, so only the dialog reports the
            // failure.
            if (job.IsLightSync)
            {
                UpdateUserNotification(job, "", Notification.DurationType.ClearImmediately, NotificationProgressIndicator.Stopped, -1, NotificationProgressIndicator.Stopped, -1);
            }

            // Added before the dialog task starts, so a RequestSync arriving meanwhile is already
            // blocked.
            lock (presentedErrorsLockObject)
            {
                presentedErrorJobKeys.Add(job.JobKey);
            }

            // The dialog waits for the user, so it runs on its own task and the failing worker can
            // finish. With an exception, the dialog offers to send an error report; for the
            // invalid-paths message with a callback set, it offers a data integrity scan;
            // otherwise it only confirms.
            Task.Run(() =>
            {
                try
                {
                    if (ex != null)
                    {
                        var message = userErrorMessage + Environment.NewLine + Environment.NewLine + Localization.GetText("Sync.SendErrorReport", 0);
                        var send = Localization.GetText("Button.Send", 0);
                        var selected = notificationManager.RaiseAlertForResult(Localization.GetText("Sync.ErrorDialog", 0), message, new[] { send, Localization.GetText("Button.Cancel", 0) });
                        if (selected == send)
                        {
                            clientSyncLogic.SubmitSyncErrorReport(job, ex.ToString());
                        }
                    }
                    else if (userErrorMessage == Localization.GetText("Sync.Error.InvalidPaths", 0) && actionOnDataIntegrityScanNeeded != null)
                    {
                        var okay = Localization.GetText("Button.OK", 0);
                        var selected = notificationManager.RaiseAlertForResult(Localization.GetText("Sync.ErrorDialog", 0), userErrorMessage, new[] { okay, Localization.GetText("Button.Cancel", 0) });
                        if (selected == okay)
                        {
                            actionOnDataIntegrityScanNeeded(job.BrainId);
                        }
                    }
                    else
                    {
                        notificationManager.RaiseAlertForResult(Localization.GetText("Sync.ErrorDialog", 0), userErrorMessage, new[] {Localization.GetText("Button.OK", 0)});
                    }
                }
                finally
                {
                    // Runs however the dialog ends, so the brain can be synced again once the
                    // dialog is gone.
                    lock (presentedErrorsLockObject)
                    {
                        presentedErrorJobKeys.Remove(job.JobKey);
                    }
                }                
            });
        }

        /// <summary>
        /// Called once a stage has used all of its attempts. The failure is not added to the
        /// consecutive failure count.
        /// </summary>
        private void FailJobTooManyRetries(ClientSyncJob job)
        {
            FailJob(job, "Too many retries", Localization.GetText("Sync.Error.Generic"), null, false);
        }

        /// <summary>
        /// Decides what happens after an unsuccessful response. A response marked Failed counts as
        /// temporary: the method waits and returns true so the caller tries again. Any other
        /// unsuccessful response fails the job and returns false.
        /// </summary>
        private bool HandleRetry<T>(ClientSyncJob job, Response<T> response, int attemptNumber) where T : Response<T>, new()
        {
            // SingleOrDefault throws when there is more than one error. That exception reaches
            // Execute's handler, which fails the job.
            var responseError = response.Errors.SingleOrDefault() ?? "";

            if (response.Failed)
            {
                // The delay doubles with each attempt up to MAX_RETRY_DELAY_SECONDS, plus random
                // milliseconds. For example, attempt 1 waits 2 s, attempt 3 waits 8 s, and
                // attempts 5 and later wait 32 s, each plus 0 to 799 ms. Math.Min runs before the
                // cast, so 2^100 never overflows the int.
                var delaySeconds = (int)Math.Min(Math.Pow(2, attemptNumber), MAX_RETRY_DELAY_SECONDS);
                var randomMilliseconds = random.Next(0, 800);
                var timeout = TimeSpan.FromMilliseconds((delaySeconds * 1000) + randomMilliseconds);
                dataExchangeLogger.Log(LogLevel.Info, job, $"An error occurred: {responseError} — Will retry in {timeout.TotalSeconds:0.00} seconds.");
                Thread.Sleep(timeout);
                return true;
            }

            // The server's error text is shown as is when present, otherwise a generic localized
            // message.
            string userFacingMessage;
            if (!string.IsNullOrEmpty(responseError))
            {
                userFacingMessage = responseError;
            }
            else
            {
                userFacingMessage = Localization.GetText("Sync.Error.Generic");
            }

            var shouldIncreaseConsecutiveErrorCount = false;
            // Only negotiation responses can ask for the failure to be counted. The cast through
            // object is needed because T is generic.
            if (response is SyncNegotiationResponse)
            {
                shouldIncreaseConsecutiveErrorCount = ((SyncNegotiationResponse)(object)response).ShouldIncreaseConsecutiveErrorCount;
            }
            
            FailJob(job, responseError, userFacingMessage, null, shouldIncreaseConsecutiveErrorCount);
            return false;
        }

        /// <summary>
        /// First stage. It raises SyncWillStart, then locks and clears the brain's undo/redo stack
        /// so no edit made before the sync can be undone into merged data. It then negotiates with
        /// retries and chooses the next stage from the job type.
        /// </summary>
        private void NegotiateSync(ClientSyncJob job)
        {
            SyncWillStart?.Invoke(this, new SyncWillStartEventArgs(job));
            undoRedoManager.LockUndoRedoStack(job.AccessContext);
            undoRedoManager.ClearStack(job.AccessContext);
            UpdateUserNotification(job, Localization.GetText("Sync.Initializing", 0), Notification.DurationType.SelfClearing, NotificationProgressIndicator.Indeterminate, 0, NotificationProgressIndicator.None,
                -1);

            // A successful response always returns from here, even after the whole later chain has
            // run. Only repeated temporary failures fall through to FailJobTooManyRetries.
            for (int attemptNumber = 1; attemptNumber <= MAX_RETRY_COUNT; attemptNumber += 1)
            {
                var response = syncNegotiator.Negotiate(job);
                if (response.IsSuccess())
                {
                    if (response.ChangesExist)
                    {
                        lock (jobLockObject)
                        {
                            // Applies the negotiation result to the stored job. The log lines
                            // below read job.EntityQuery afterwards, so they rely on this update
                            // having filled it.
                            clientSyncJobDataStore.UpdateFromNegotiationResponse(job, response);
                        }
                        dataExchangeLogger.Log(LogLevel.Info, job, $"Access type: {job.AccessContext.AccessType}");
                        dataExchangeLogger.Log(LogLevel.Info, job, $"Sync type: {job.JobType}");
                        dataExchangeLogger.Log(LogLevel.Info, job, FormattableString.Invariant($"Window Open: {job.EntityQuery.WindowOpenDateTime:yyyy-MM-dd HH:mm:ss.fff}, Window Close: {job.EntityQuery.WindowCloseDateTime:yyyy-MM-dd HH:mm:ss.fff}, Common SyncPoint: {job.EntityQuery.CommonSyncPointId}, Additional Common SyncPoints: {string.Join(", ", job.EntityQuery.AdditionalCommonSyncPointIds)}"));
                        // Full and FullWithAttachments begin with a local delta to upload, while
                        // FullDownload skips straight to waiting for the remote delta.
                        if (job.JobType == SyncJobType.Full || job.JobType == SyncJobType.FullWithAttachments)
                        {
                            lock (jobLockObject)
                            {
                                UpdateJobStatus(job, ClientSyncJobStatus.CreatingLocalDelta, INITIAL_PROGRESS_LOCAL_DELTA);
                            }
                            CreateLocalDelta(job);
                        }
                        else if (job.JobType == SyncJobType.FullDownload)
                        {
                            lock (jobLockObject)
                            {
                                UpdateJobStatus(job, ClientSyncJobStatus.WaitingForRemoteDelta, INITIAL_PROGRESS_WAIT_REMOTE_DELTA);
                            }
                            WaitForRemoteDelta(job);
                        }
                    }
                    else
                    {
                        dataExchangeLogger.Log(LogLevel.Info, job, $"No changes to sync");
                        FinishAndRemoveJob(job);
                        UpdateUserNotification(job, Localization.GetText("Sync.NoChanges", 0), Notification.DurationType.LingeringError, NotificationProgressIndicator.Stopped, -1,
                            NotificationProgressIndicator.Stopped, -1);
                        brainDataManager.SetLastSuccessfulSyncTime(job.AccessContext);
                        // A clean run removes the remembered auto sync error, so a later failure
                        // with the same message is shown again.
                        if (autoSyncErrors.ContainsKey(job.JobKey)) autoSyncErrors.Remove(job.JobKey);
                    }

                    return;
                }
                else
                {
                    var shouldRetry = HandleRetry(job, response, attemptNumber);
                    if (!shouldRetry)
                    {
                        return;
                    }
                }
            }

            FailJobTooManyRetries(job);
        }

        /// <summary>
        /// Exports local changes with ProcessClientOutgoing. Invalid or too-long internal paths
        /// stop the job with an error report and a counted failure before anything is uploaded.
        /// Otherwise the job moves on to upload.
        /// </summary>
        private void CreateLocalDelta(ClientSyncJob job)
        {
            UpdateUserNotification(job, Localization.GetText("Sync.PreparingLocalData", 0), Notification.DurationType.SelfClearing, NotificationProgressIndicator.Indeterminate, INITIAL_PROGRESS_LOCAL_DELTA, NotificationProgressIndicator.None, -1);

            var exportResult = syncLogic.ProcessClientOutgoing(job);
            // The invalid-paths message is the one FailJob matches to offer the data integrity
            // scan.
            if (exportResult.ContainsInvalidInternalPaths)
            {
                var errorLogText = "Export contains invalid paths.";
                clientSyncLogic.SubmitSyncErrorReport(job, errorLogText);
                FailJob(job, errorLogText, Localization.GetText("Sync.Error.InvalidPaths"), null, true);
                return;
            }
            
            if (exportResult.ContainsLongInternalPath)
            {
                var errorLogText = "Export contains long paths.";
                clientSyncLogic.SubmitSyncErrorReport(job, errorLogText);
                FailJob(job, errorLogText, Localization.GetText("Sync.Error.InternalPathTooLong"), null, true);
                return;
            }
            
            // The status is stored before UploadLocalDelta runs, so a resume after a crash starts
            // from the upload.
            lock (jobLockObject)
            {
                UpdateJobStatus(job, ClientSyncJobStatus.UploadingLocalDelta, INITIAL_PROGRESS_UPLOAD);
            }
            UploadLocalDelta(job);
        }

        /// <summary>
        /// Uploads the exported zip starting at job.BytesUploaded, so a resumed job continues where
        /// it stopped. Each progress callback stores the new byte count, which becomes the offset
        /// for the next attempt. After success, FullWithAttachments goes on to the remote delta and
        /// Full goes straight to waiting for the remote merge.
        /// </summary>
        private void UploadLocalDelta(ClientSyncJob job)
        {
            var file = new FileInfo(coreFilePathResolver.GetLocalSyncZipPath(job.Id));
            var totalBytes = file.Length;
            // Sub-progress is BytesUploaded divided by the file length, times 100. For example,
            // 2,500 of 10,000 bytes gives 25.
            UpdateUserNotification(job, Localization.GetText("Sync.Uploading", 0), Notification.DurationType.SelfClearing, NotificationProgressIndicator.Indeterminate, INITIAL_PROGRESS_UPLOAD, NotificationProgressIndicator.Indeterminate,
                (int)(((decimal)job.BytesUploaded / totalBytes) * MAX_RETRY_COUNT));

            for (int attemptNumber = 1; attemptNumber <= MAX_RETRY_COUNT; attemptNumber += 1)
            {
                // Each attempt reads job.BytesUploaded again, so after a retry the upload
                // continues from the last stored count.
                var response = clientSyncLogic.UploadDeltaFileToServer(job, file, job.BytesUploaded, (totalBytesTransferred) =>
                {
                    lock (jobLockObject)
                    {
                        clientSyncJobDataStore.UpdateBytesUploaded(job, totalBytesTransferred);
                        dataExchangeLogger.Log(LogLevel.Info, job, $"Uploaded {totalBytesTransferred:#,0} of {totalBytes:#,0} bytes");
                    }
                    UpdateUserNotification(job, Localization.GetText("Sync.Uploading", 0), Notification.DurationType.SelfClearing, NotificationProgressIndicator.Indeterminate, INITIAL_PROGRESS_UPLOAD, NotificationProgressIndicator.Indeterminate, (int) (((decimal)job.BytesUploaded / totalBytes) * MAX_RETRY_COUNT));
                });
                if (response.IsSuccess())
                {
                    // No other job type reaches this stage from NegotiateSync.
                    if (job.JobType == SyncJobType.FullWithAttachments)
                    {
                        lock (jobLockObject)
                        {
                            UpdateJobStatus(job, ClientSyncJobStatus.WaitingForRemoteDelta, INITIAL_PROGRESS_WAIT_REMOTE_DELTA);
                        }
                        WaitForRemoteDelta(job);
                    }
                    else if (job.JobType == SyncJobType.Full)
                    {
                        lock (jobLockObject)
                        {
                            UpdateJobStatus(job, ClientSyncJobStatus.WaitingForRemoteMerge, INITIAL_PROGRESS_WAIT_REMOTE_MERGE);
                        }
                        WaitForRemoteMerge(job);
                    }
                    return;
                }
                else
                {
                    var shouldRetry = HandleRetry(job, response, attemptNumber);
                    if (!shouldRetry)
                    {
                        return;
                    }
                }
            }
            FailJobTooManyRetries(job);
        }

        /// <summary>
        /// Polls the server until the remote delta is ready, retrying temporary failures. The
        /// compressed length it returns is stored before downloading, because the download stage
        /// divides by it for progress.
        /// </summary>
        private void WaitForRemoteDelta(ClientSyncJob job)
        {
            UpdateUserNotification(job, Localization.GetText("Sync.PreparingRemoteData", 0), Notification.DurationType.SelfClearing, NotificationProgressIndicator.Indeterminate, INITIAL_PROGRESS_WAIT_REMOTE_DELTA, NotificationProgressIndicator.None,
                -1);

            for (int attemptNumber = 1; attemptNumber <= MAX_RETRY_COUNT; attemptNumber += 1)
            {
                var response = clientSyncLogic.WaitForRemoteDelta(job);
                if (response.IsSuccess())
                {
                    lock (jobLockObject)
                    {
                        // Stored together with the status change under one lock, so a resumed
                        // download can read the length.
                        clientSyncJobDataStore.UpdateRemoteDeltaCompressedLength(job, response.Item);
                        dataExchangeLogger.Log(LogLevel.Info, job, $"Remote delta compressed length set to {response.Item:#,0}");
                        UpdateJobStatus(job, ClientSyncJobStatus.DownloadingRemoteDelta, INITIAL_PROGRESS_DOWNLOAD);
                    }
                    DownloadRemoteDelta(job);
                    return;
                }
                else
                {
                    var shouldRetry = HandleRetry(job, response, attemptNumber);
                    if (!shouldRetry)
                    {
                        return;
                    }
                }
            }

            FailJobTooManyRetries(job);
        }

        /// <summary>
        /// Downloads the remote delta starting at job.BytesDownloaded, storing each new count so
        /// that a retry or a resume continues from it. On success it goes on to merge locally.
        /// </summary>
        private void DownloadRemoteDelta(ClientSyncJob job)
        {
            UpdateUserNotification(job, Localization.GetText("Sync.Downloading", 0), Notification.DurationType.SelfClearing, NotificationProgressIndicator.Indeterminate, INITIAL_PROGRESS_DOWNLOAD, NotificationProgressIndicator.Indeterminate,
                (int)(((decimal)job.BytesDownloaded / job.RemoteDeltaCompressedLength) * MAX_RETRY_COUNT));

            for (int attemptNumber = 1; attemptNumber <= MAX_RETRY_COUNT; attemptNumber += 1)
            {
                // Here only the store update takes the job lock; logging and the notification run
                // outside it.
                var response = clientSyncLogic.DownloadDeltaFileFromServer(job, job.BytesDownloaded, (totalBytesTransferred) =>
                {
                    lock (jobLockObject)
                    {
                        clientSyncJobDataStore.UpdateBytesDownloaded(job, totalBytesTransferred);
                    }
                    dataExchangeLogger.Log(LogLevel.Info, job, $"Downloaded {totalBytesTransferred:#,0} of {job.RemoteDeltaCompressedLength:#,0} bytes");
                    UpdateUserNotification(job, Localization.GetText("Sync.Downloading", 0), Notification.DurationType.SelfClearing, NotificationProgressIndicator.Indeterminate, INITIAL_PROGRESS_DOWNLOAD, NotificationProgressIndicator.Indeterminate, (int) (((decimal)job.BytesDownloaded / job.RemoteDeltaCompressedLength) * MAX_RETRY_COUNT));
                });
                if (response.IsSuccess())
                {
                    lock (jobLockObject)
                    {
                        UpdateJobStatus(job, ClientSyncJobStatus.MergingLocally, INITIAL_PROGRESS_LOCAL_MERGE);
                    }
                    MergeLocalData(job);
                    return;
                }
                else
                {
                    var shouldRetry = HandleRetry(job, response, attemptNumber);
                    if (!shouldRetry)
                    {
                        return;
                    }
                }
            }
            FailJobTooManyRetries(job);
        }

        /// <summary>
        /// Waits for the server to acknowledge its side of the merge, retrying temporary failures,
        /// then moves on to commit sync points.
        /// </summary>
        private void WaitForRemoteMerge(ClientSyncJob job)
        {
            UpdateUserNotification(job, Localization.GetText("Sync.ProcessingDataRemotely", 0), Notification.DurationType.SelfClearing, NotificationProgressIndicator.Indeterminate, INITIAL_PROGRESS_WAIT_REMOTE_MERGE, NotificationProgressIndicator.None,
                -1);

            for (int attemptNumber = 1; attemptNumber <= MAX_RETRY_COUNT; attemptNumber += 1)
            {
                var response = clientSyncLogic.WaitForRemoteAck(job);
                if (response.IsSuccess())
                {
                    lock (jobLockObject)
                    {
                        UpdateJobStatus(job, ClientSyncJobStatus.CommittingSyncPoints, INITIAL_PROGRESS_COMMIT);
                    }
                    CommitSyncPoints(job);
                    return;
                }
                else
                {
                    var shouldRetry = HandleRetry(job, response, attemptNumber);
                    if (!shouldRetry)
                    {
                        return;
                    }
                }
            }

            FailJobTooManyRetries(job);
        }

        /// <summary>
        /// Applies the downloaded delta to local data. A full download first creates the brain
        /// locally unless it is the user meta brain. After a FullWithAttachments merge, cached
        /// images are reloaded and a data-changed event is raised. The job then waits for the
        /// remote merge.
        /// </summary>
        private void MergeLocalData(ClientSyncJob job)
        {
            UpdateUserNotification(job, Localization.GetText("Sync.ProcessingDataLocally", 0), Notification.DurationType.SelfClearing, NotificationProgressIndicator.Indeterminate, INITIAL_PROGRESS_LOCAL_MERGE, NotificationProgressIndicator.None,
                -1);

            // Full upload mode is requested for Full jobs, and for FullWithAttachments only when
            // the user owns the brain or has been granted access to it.
            var isUserBrain = job.AccessContext.AccessType == AccessType.Owner || job.AccessContext.AccessType == AccessType.GrantedUser;
            var isFullWithAttachments = job.JobType == SyncJobType.FullWithAttachments && isUserBrain;
            var shouldGenerateFullUploadMode = job.JobType == SyncJobType.Full || isFullWithAttachments;
            // Always false here, so ProcessIncoming is never asked for a full merge from this
            // path.
            var shouldPerformFullMerge = false;
            // Only FullWithAttachments gets an evictor for this brain; every other type passes
            // null.
            var evictor = job.JobType == SyncJobType.FullWithAttachments ? Evictor.Create(job.BrainId) : null;
            
            if (job.JobType == SyncJobType.FullDownload)
            {
                if (!job.AccessContext.IsUserMetaBrain)
                {
                    clientLogic.InitializeNewBrainBeforeImport(job);
                    dataExchangeLogger.Log(LogLevel.Debug, job, "Inserted New Brain");
                }
            }

            // Runs after the new brain has been created for a full download, since the import
            // needs it to exist.
            syncLogic.ProcessIncoming(job, shouldGenerateFullUploadMode, shouldPerformFullMerge, evictor);

            if (job.JobType == SyncJobType.FullWithAttachments)
            {
                var brainFilePathResolver = brainFilePathResolverFactory.CreateWithAccessContext(job.AccessContext);
                // Reads the processed attachments list and keeps only Image and FastHtml entries.
                // Each one's cached image is dropped and reloaded, so the merged file is shown
                // instead of the old one.
                var imageAttachments = JsonFileEntityStore.ReadEntities<PreProcessedEntity<Attachment>>(Path.Combine(coreFilePathResolver.GetProcessedDirectory(job.Id), "attachments.json")).Select(p => p.Entity).Where(a => a.Type == AttachmentType.Image || a.Type == AttachmentType.FastHtml);
                foreach (var attachment in imageAttachments)
                {
                    var filePath = brainFilePathResolver.ResolveFullAttachmentLocation(attachment);
                    
                    graphicsManager.ImageManager.RemoveImage(filePath);
                    IxlerioImageManager.Instance.ForceImageReload(filePath);
                }

                // The evictor is always set for FullWithAttachments, so this event fires after
                // every such merge.
                if (evictor != null)
                {
                    EventBus.FireDataChanged(new DataChangedEventArgs(evictor));
                }
            }

            // Both FullDownload and FullWithAttachments continue into the remote merge wait.
            lock (jobLockObject)
            {
                UpdateJobStatus(job, ClientSyncJobStatus.WaitingForRemoteMerge, INITIAL_PROGRESS_WAIT_REMOTE_MERGE);
            }
            WaitForRemoteMerge(job);
        }

        /// <summary>
        /// Commits the sync points on the server with retries, then finalizes. Its notification
        /// reuses the progress value of the remote merge wait.
        /// </summary>
        private void CommitSyncPoints(ClientSyncJob job)
        {
            UpdateUserNotification(job, Localization.GetText("Sync.Finalizing", 0), Notification.DurationType.SelfClearing, NotificationProgressIndicator.Indeterminate, INITIAL_PROGRESS_WAIT_REMOTE_MERGE, NotificationProgressIndicator.None, -1);
            for (int attemptNumber = 1; attemptNumber <= MAX_RETRY_COUNT; attemptNumber += 1)
            {
                var response = clientSyncLogic.CommitSyncPoints(job);
                if (response.IsSuccess())
                {
                    lock (jobLockObject)
                    {
                        UpdateJobStatus(job, ClientSyncJobStatus.Finalizing, INITIAL_PROGRESS_COMMIT);
                    }
                    FinalizeSync(job);
                    return;
                }
                else
                {
                    var shouldRetry = HandleRetry(job, response, attemptNumber);
                    if (!shouldRetry)
                    {
                        return;
                    }
                }
            }

            FailJobTooManyRetries(job);
        }

        /// <summary>
        /// Last stage. On success it removes the job, records the successful sync time, and for
        /// brains other than the user meta brain updates the client brain record and offers to open
        /// the brain or a thought. Finally it deletes the working directory and clears the
        /// remembered auto sync error.
        /// </summary>
        private void FinalizeSync(ClientSyncJob job)
        {
            UpdateUserNotification(job, Localization.GetText("Sync.Finalizing", 0), Notification.DurationType.SelfClearing, NotificationProgressIndicator.Indeterminate, INITIAL_PROGRESS_COMMIT, NotificationProgressIndicator.None, -1);
            for (int attemptNumber = 1; attemptNumber <= MAX_RETRY_COUNT; attemptNumber += 1)
            {
                var response = clientSyncLogic.Finalize(job);
                if (response.IsSuccess())
                {
                    FinishAndRemoveJob(job);
                    UpdateUserNotification(job, Localization.GetText("Sync.Completed", 0), Notification.DurationType.LingeringError, NotificationProgressIndicator.Stopped, -1,
                        NotificationProgressIndicator.Stopped, -1);
                    brainDataManager.SetLastSuccessfulSyncTime(job.AccessContext);
                    // The user meta brain gets no sync date, status or failure count update, no
                    // brain list refresh and no open prompt.
                    if (!job.AccessContext.IsUserMetaBrain)
                    {
                        clientLogic.SetLastSyncDate(job.AccessContext, job.EntityQuery.NewSyncPointDateTime);
                        clientLogic.ModifyClientBrain(job.AccessContext, (clientBrain) =>
                        {
                            clientBrain.BrainStatus = BrainStatus.Synced;
                            clientBrain.ConsecutiveSyncFailureCount = 0;
                        });

                        // Full and FullDownload syncs may have changed the brain's own
                        // information, so the brain list and the open graph's brain info are
                        // refreshed. A full download also writes the metadata.
                        if (job.JobType == SyncJobType.Full || job.JobType == SyncJobType.FullDownload)
                        {
                            EventBus.FireUpdatedBrainsList();
                            var brainContext = brainDataManager.GetBrainContexts(job.AccessContext).FirstOrDefault();
                            brainContext?.BrainGraph.UpdateBrainInfo(job.BrainId, job.UserId);
                            if (job.JobType == SyncJobType.FullDownload)
                            {
                                clientLogic.WriteMetaData();
                            }
                        }

                        OpenBrainToThoughtInfo openBrainToThoughtInfo;
                        lock (jobLockObject)
                        {
                            // FirstOrDefault on this struct returns a value equal to DEFAULT when
                            // nothing was recorded for this brain and user.
                            openBrainToThoughtInfo = openBrainToThoughtInfos.FirstOrDefault(n => n.BrainId == job.BrainId && n.UserId == job.UserId);
                        }
                        // Compares against DEFAULT to tell whether RequestSync recorded a thought
                        // for this brain.
                        var shouldNavigateToThoughtAfterSync = !openBrainToThoughtInfo.Equals(OpenBrainToThoughtInfo.DEFAULT);

                        // A full download always prompts. A FullWithAttachments sync prompts only
                        // when a non-empty thought was recorded; other job types never prompt.
                        if (job.JobType == SyncJobType.FullDownload ||
                            (job.JobType == SyncJobType.FullWithAttachments && shouldNavigateToThoughtAfterSync && openBrainToThoughtInfo.ThoughtId != Guid.Empty))
                        {
                            PromptUserSyncCompleted(job, openBrainToThoughtInfo);
                            if (shouldNavigateToThoughtAfterSync)
                            {
                                lock (jobLockObject)
                                {
                                    openBrainToThoughtInfos.Remove(openBrainToThoughtInfo);
                                }
                            }
                        }
                    }

                    // Runs only on success. Failures delete the directory inside FailJob instead.
                    TryDeleteWorkingDirectory(job);
                    if (autoSyncErrors.ContainsKey(job.JobKey)) autoSyncErrors.Remove(job.JobKey);
                    return;
                }
                else
                {
                    var shouldRetry = HandleRetry(job, response, attemptNumber);
                    if (!shouldRetry)
                    {
                        return;
                    }
                }
            }

            FailJobTooManyRetries(job);
        }

        /// <summary>
        /// Asks whether to open the synced brain, using download-specific texts for a full
        /// download. It raises OpenBrainAfterSync with the stored brain, user and thought when the
        /// user picks the open button. Nothing is shown unless the job's status is Finished.
        /// </summary>
        private void PromptUserSyncCompleted(ClientSyncJob job, OpenBrainToThoughtInfo openBrainToThoughtInfo)
        {
            // FinishAndRemoveJob has already requested the Finished status before this is called
            // from FinalizeSync.
            if (job.Status == ClientSyncJobStatus.Finished)
            {
                var openBrainTitle = Localization.GetText("Message.NavigateToThoughtAfterSync");
                var openBrainMessage = string.Format(Localization.GetText("Message.NavigateToThoughtAfterSync", 1),
                    openBrainToThoughtInfo.BrainName);
                var buttonOpen = Localization.GetText("Button.NavigateToThought");
                var buttonCancel = Localization.GetText("Button.Cancel");

                // The download texts replace the navigation texts, but the cancel button stays the
                // same.
                if (job.JobType == SyncJobType.FullDownload)
                {
                    openBrainTitle = Localization.GetText("Message.BrainFinishedDownloading");
                    openBrainMessage = string.Format(Localization.GetText("Message.BrainFinishedDownloading", 1),
                        openBrainToThoughtInfo.BrainName);
                    buttonOpen = Localization.GetText("Button.Open");
                }

                if (notificationManager.RaiseAlertForResult(openBrainTitle, openBrainMessage, new[]
                {
                    buttonOpen,
                    buttonCancel
                }) == buttonOpen)
                {
                    OpenBrainAfterSync?.Invoke(this,
                        new OpenBrainAfterSyncEventArgs(openBrainToThoughtInfo.BrainId, openBrainToThoughtInfo.UserId,
                            openBrainToThoughtInfo.ThoughtId));
                }
            }
        }

        /// <summary>
        /// Marks the job Finished and removes it from the store in one locked step, then unlocks
        /// the undo/redo stack that NegotiateSync or Initialize locked. The unlock runs outside
        /// jobLockObject.
        /// </summary>
        private void FinishAndRemoveJob(ClientSyncJob job)
        {
            lock (jobLockObject)
            {
                UpdateJobStatus(job, ClientSyncJobStatus.Finished, INITIAL_PROGRESS_NEGOTIATING);
                clientSyncJobDataStore.RemoveJob(job);
            }

            // Unlocked in every ending path that reaches this method, whether success, no changes
            // or failure.
            undoRedoManager.UnlockUndoRedoStack(job.AccessContext);
        }

        /// <summary>
        /// Value record of which thought to offer opening after a brain's sync. Equality is by
        /// field values, which both the HashSet and the comparison with DEFAULT rely on.
        /// </summary>
        private struct OpenBrainToThoughtInfo
        {
            /// <summary>
            /// Equals the value FirstOrDefault returns when no entry matches, and FinalizeSync
            /// compares against it.
            /// </summary>
            public static readonly OpenBrainToThoughtInfo DEFAULT = default(OpenBrainToThoughtInfo);
            
            public Guid BrainId { get; }
            public Guid UserId { get; }
            public Guid ThoughtId { get; }

            public string BrainName { get; }

            public OpenBrainToThoughtInfo(Guid brainId, Guid userId, Guid thoughtId, string brainName)
            {
                BrainId = brainId;
                UserId = userId;
                ThoughtId = thoughtId;
                BrainName = brainName;
            }
        }
    }
}
