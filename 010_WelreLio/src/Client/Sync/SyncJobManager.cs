/*
 * Runs sync jobs for brains one at a time and moves each through a fixed chain of steps:
 * negotiate, build and upload a local delta, wait for and download the remote delta, merge, commit
 * sync points and finalize. RequestSync and a polling scheduler start a chain under _lock.
 * RunJobStep then runs the chain on a pool task, where each step calls the next one directly.
 * Server calls in each step are retried with capped exponential backoff, and non-transient
 * failures go to HandleError, which ends the job and may show a dialog on another task. Start must
 * run before RequestSync, because RequestSync calls the delegate that Start stores.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client.Settings;
using WelreLio.Core;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Core.Services;
using WelreLio.Core.Sync;
using WelreLio.Core.Tracking;
using WelreLio.Graphics;
using WelreLio.Sys.Identifiers;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Sync
{
	/// <summary>
	/// Job state lives in SyncJobStore. This class decides which step runs next and reports
	/// progress, status and errors for each step.
	/// </summary>
	public sealed class SyncJobManager
	{
		/// <summary>
		/// Progress percentages passed to SetState and ReportStatus for each stage. They rise from
		/// 0 to 95 in the order the stages run.
		/// </summary>
		private const int ProgressNegotiate = 0;

		private const int ProgressCreateDelta = 5;

		private const int ProgressUpload = 20;

		private const int ProgressWaitRemoteDelta = 35;

		private const int ProgressDownload = 50;

		private const int ProgressMerge = 65;

		private const int ProgressWaitRemoteMerge = 80;

		private const int ProgressFinalize = 95;

		/// <summary>
		/// Upper bound for the backoff in ShouldRetry. The delay is min(2^attempt, 32) seconds, so
		/// from attempt 5 onward every retry waits about 32 seconds.
		/// </summary>
		private const int MaxRetryDelaySeconds = 32;

		/// <summary>
		/// Retry limit for each step's loop. A step that keeps getting transient failures sleeps
		/// 2+4+8+16 seconds and then 96 × 32 seconds, about 52 minutes plus jitter, before
		/// HandleTooManyAttempts ends the job.
		/// </summary>
		private const int MaxAttempts = 100;

		/// <summary>
		/// Threshold of 1,000,000,000 bytes, checked against both the data drive and the temp drive
		/// in IsLowOnDiskSpace.
		/// </summary>
		private const int MinFreeDiskSpace = 1000000000;

		/// <summary>
		/// Set by Start. RequestSync consults it for every request type except Download.
		/// </summary>
		private Func<bool> _isSyncEnabled;

		/// <summary>
		/// Set by Start. The error dialog for one specific message uses it to offer opening the
		/// brain.
		/// </summary>
		private Action<Guid> _openBrain;

		private readonly IClientEnvironment _environment;

		private readonly ISyncFolders _syncFolders;

		private readonly SyncJobStore _jobStore;

		private readonly SyncNegotiator _negotiator;

		private readonly ISyncEngine _syncEngine;

		private readonly SyncServer _server;

		private readonly ISyncPathProvider _paths;

		private readonly ISyncUserInterface _ui;

		private readonly BrainSessionManager _sessions;

		private readonly IBrainFilePathResolverFactory _filePathResolverFactory;

		private readonly IGraphicsManager _graphicsManager;

		private readonly BrainListManager _brainList;

		private readonly BrainSyncTracker _syncTracker;

		private readonly AppFolders _appFolders;

		private readonly INativeCoreUtilities _nativeUtilities;

		private readonly IDataExchangeLogger _exchangeLogger;

		/// <summary>
		/// Raised from SetState, and from ReportStatus in service mode. Handlers run on background
		/// threads, and SetState's callers hold _lock at that point.
		/// </summary>
		public event EventHandler<SyncProgressEventArgs> ProgressChanged;

		public event EventHandler<SharedBrainEventArgs> SharedBrainAccepted;

		/// <summary>
		/// Raised by RunJobStep when a chain starts. Both callers of RunJobStep hold _lock at that
		/// point.
		/// </summary>
		public event EventHandler<SyncJobEventArgs> JobStarted;

		/// <summary>
		/// Raised inside FinishJob while _lock is held, just before the job is removed from the
		/// store.
		/// </summary>
		public event EventHandler<SyncJobEventArgs> JobFinished;

		/// <summary>
		/// Guards changes to the job store and _pendingShares, and makes the scheduler's
		/// check-and-start atomic. RequestSync releases and retakes it around its resume dialog.
		/// </summary>
		private readonly object _lock = new object();

		/// <summary>
		/// Source of the 0–799 ms jitter that ShouldRetry adds to each backoff delay.
		/// </summary>
		private readonly Random _random = new Random();

		/// <summary>
		/// Last user-facing error message per job key. HandleError uses it to hide a repeated
		/// identical error for background jobs, and a successful or no-op negotiation or finalize
		/// clears it.
		/// </summary>
		private readonly Dictionary<Guid, string> _lastErrors = new Dictionary<Guid, string>();

		/// <summary>
		/// Share information recorded by RequestSync and consumed by FinalizeJob. PendingShare is a
		/// struct with default value equality, so the set drops entries whose four fields all
		/// match.
		/// </summary>
		private readonly HashSet<PendingShare> _pendingShares = new HashSet<PendingShare>();

		private readonly object _dialogLock = new object();

		/// <summary>
		/// Keys of jobs whose error dialog is currently open. HandleError adds a key before showing
		/// the dialog and removes it when the dialog task ends.
		/// </summary>
		private readonly HashSet<Guid> _openDialogKeys = new HashSet<Guid>();

		private static readonly ILogger Logger = LogManager.GetLogger(
			Decode(
				"6\u0001\u00155\u000Cäåý´âÄÆÓÓ°å\u0081\u00A0\u008E\u0084À¶\u0090mn|ms^@Vs1)9=,\u0012\u001F\u0015\u000Fíû",
				"c6¦\"3j¯¹I"));

		/// <summary>
		/// Immutable record of a brain shared through a sync or download request, matched later by
		/// brain id and target id.
		/// </summary>
		private struct PendingShare
		{
			/// <summary>
			/// Default value with empty ids and a null name. FirstOrDefault over the set returns
			/// this same default when nothing matches, which is how FinalizeJob detects that no
			/// share exists.
			/// </summary>
			public static readonly PendingShare Empty;

			public Guid BrainId { get; }

			public Guid TargetId { get; }

			public Guid SharedBrainId { get; }

			public string Name { get; }

			public PendingShare(Guid brainId, Guid targetId, Guid sharedBrainId, string name)
			{
				BrainId = brainId;
				TargetId = targetId;
				SharedBrainId = sharedBrainId;
				Name = name;
			}
		}

		/// <summary>
		/// Result of CheckDiskSpace before a download. Unknown and Plenty both continue the
		/// download without asking.
		/// </summary>
		private enum DiskSpaceStatus
		{
			Unknown = 0,
			Plenty = 1,
			Low = 2,
			Critical = 3
		}

		/// <summary>
		/// Stores the collaborators and takes a dedicated exchange logger from the provider. No
		/// work starts until Start is called.
		/// </summary>
		public SyncJobManager(
			IClientEnvironment environment,
			ISyncFolders syncFolders,
			SyncJobStore jobStore,
			SyncNegotiator negotiator,
			ISyncEngine syncEngine,
			SyncServer server,
			ISyncPathProvider paths,
			ISyncUserInterface ui,
			BrainSessionManager sessions,
			IBrainFilePathResolverFactory filePathResolverFactory,
			IGraphicsManager graphicsManager,
			BrainListManager brainList,
			BrainSyncTracker syncTracker,
			AppFolders appFolders,
			IDataExchangeLoggerProvider exchangeLoggerProvider,
			INativeCoreUtilities nativeUtilities)
		{
			_environment = environment;
			_syncFolders = syncFolders;
			_jobStore = jobStore;
			_negotiator = negotiator;
			_syncEngine = syncEngine;
			_server = server;
			_paths = paths;
			_ui = ui;
			_sessions = sessions;
			_filePathResolverFactory = filePathResolverFactory;
			_graphicsManager = graphicsManager;
			_brainList = brainList;
			_syncTracker = syncTracker;
			_appFolders = appFolders;
			_nativeUtilities = nativeUtilities;
			_exchangeLogger = exchangeLoggerProvider.GetLogger(
				Decode(
					"±\u0084\u0096¸phyy0f@Z_/<a\u0005$\n\u0008\\:ìîëûèðÓßÛð´®¼¾\u0091\u009D\u0082\u0096\u008Ai\u007F",
					"ÐB£/ó"));
		}

		/// <summary>
		/// Restores state after a restart. It loads the store, resets the tracker for each stored
		/// job, deletes job folders on disk that no stored job owns, and clears the running flag on
		/// every job before launching the scheduler. Each call starts another scheduler loop.
		/// </summary>
		public void Start(Func<bool> isSyncEnabled, Action<Guid> openBrain)
		{
			_isSyncEnabled = isSyncEnabled;
			_openBrain = openBrain;
			lock (_lock)
			{
				_jobStore.Load();
				List<SyncJob> jobs = _jobStore.GetJobs();
				List<string> jobFolders = new List<string>();
				foreach (SyncJob job in jobs)
				{
					_syncTracker.Reset(job.Brain);
					jobFolders.Add(_paths.GetJobFolder(job.Id));
				}

				// Create does nothing if the folder already exists. Calling it first means
				// GetDirectories does not throw on a first run.
				DirectoryInfo jobsFolder = new DirectoryInfo(_syncFolders.JobsFolder);
				jobsFolder.Create();
				foreach (DirectoryInfo folder in jobsFolder.GetDirectories())
				{
					Logger.Info(
						LogFormatter.Format(
							Decode("¶\u009Cmm{\u007FsC\u000BQV.3+;(C\u0003\u001FX\u0008éÿÿòÌÎ\u0090Ó×·©°®\u008E\u009A\u0096ÌÝ^", "") +
							folder.FullName +
							Decode("2", ""),
							Array.Empty<object>()),
						138);
					// A folder is kept only when its full path equals a path returned by
					// GetJobFolder for a stored job.
					if (!jobFolders.Contains(folder.FullName))
					{
						// A failed delete is logged and skipped, so one folder that is in use does
						// not stop startup.
						try
						{
							folder.Delete(true);
						}
						catch (Exception ex)
						{
							Logger.Warn(
								LogFormatter.Format(
									Decode("", "Ò\u00ADÇ\u00178>©¶\u0099+:³Ú3[\t") +
									folder.FullName +
									Decode("ayj", "Ëú'N\u0007'\"\u0002") +
									string.Format("{0}", ex),
									Array.Empty<object>()),
								144);
						}
					}
				}

				// No task runs a job right after startup. Clearing the flags lets the scheduler
				// start Pending jobs and lets RequestSync offer to resume the others.
				foreach (SyncJob job in jobs)
				{
					_jobStore.SetRunning(job, false);
				}
			}

			Task.Run(new Action(() =>
			{
				RunScheduler();
			}));
		}

		/// <summary>
		/// Removes a job's working folder unless the KeepJobFolders setting is on. Failures are
		/// only logged, because this runs at the end of both success and error paths.
		/// </summary>
		private void DeleteJobFolder(SyncJob job)
		{
			string folder = _paths.GetJobFolder(job.Id);
			if (SyncSettings.KeepJobFolders || !Directory.Exists(folder))
			{
				return;
			}

			try
			{
				Directory.Delete(folder, true);
			}
			catch (Exception ex)
			{
				Logger.Warn(
					LogFormatter.Format(
						Decode("", "¶\\\u001A§®") +
						folder +
						Decode("¶ÈÙ", "´(+ã\u0085µííôÏr") +
						string.Format("{0}", ex),
						Array.Empty<object>()),
					170);
			}
		}

		/// <summary>
		/// Every 500 ms, under _lock, starts the first Pending job if no job is running. RunJobStep
		/// sets the running flag before the lock is released, so the next pass sees that job and
		/// waits; this keeps at most one chain running.
		/// </summary>
		private void RunScheduler()
		{
			while (true)
			{
				lock (_lock)
				{
					List<SyncJob> jobs = _jobStore.GetJobs();
					if (!jobs.Any(j => j.IsRunning))
					{
						SyncJob pending = jobs.FirstOrDefault(j => j.State == SyncJobState.Pending);
						if (pending != null)
						{
							SetState(pending, SyncJobState.Negotiating, ProgressNegotiate);
							RunJobStep(Negotiate, pending);
						}
					}
				}

				Thread.Sleep(500);
			}
		}

		/// <summary>
		/// Returns the store's list without taking _lock.
		/// </summary>
		public List<SyncJob> GetJobs()
		{
			return _jobStore.GetJobs();
		}

		/// <summary>
		/// Entry point for new sync requests. A request is dropped if an error dialog is open for
		/// its brain and target, or if sync is disabled and nothing forces it. Otherwise it creates
		/// a job, or decides whether to resume or restart an existing one, and either queues it as
		/// Pending or starts negotiation at once.
		/// </summary>
		public void RequestSync(SyncRequest request, bool resume, bool isManual, Guid? sharedBrainId = default)
		{
			// The key is derived from the brain id and the target id, so any request for a pair
			// whose error dialog is still open is ignored.
			lock (_dialogLock)
			{
				Guid key = GuidFactory.FromName(request.BrainId, request.TargetId.ToString());
				if (_openDialogKeys.Contains(key))
				{
					Logger.Info(
						LogFormatter.Format(
							Decode("", "M\u0085\u00ADè+Z*") +
							string.Format("{0}", request.BrainId) +
							Decode("", "\u0094Ê(]\u001C") +
							string.Format("{0}", request.TargetId) +
							Decode("\u0010SK l'5A\tO\u0006\u000Fáø÷÷ÔÂÊ\u0095Ù±¸¾ªñ", "\u008D¤%ØüâÔýU"),
							Array.Empty<object>()),
						211);
					return;
				}
			}

			lock (_lock)
			{
				// Downloads go ahead even when sync is disabled. SyncOverrides.IsForced lets other
				// request types through as well.
				if (request.Type != SyncJobType.Download &&
					!_isSyncEnabled() &&
					!SyncOverrides.IsForced(request.BrainId, request.TargetId))
				{
					return;
				}

				// An explicit sharedBrainId argument takes precedence. Download requests otherwise
				// record the request's own SharedBrainId, which FinalizeJob later uses to offer
				// opening the shared brain.
				if (sharedBrainId.HasValue && sharedBrainId.Value != Guid.Empty)
				{
					_pendingShares.Add(new PendingShare(request.BrainId, request.TargetId, sharedBrainId.Value, request.Name));
				}
				else if (request.Type == SyncJobType.Download)
				{
					_pendingShares.Add(new PendingShare(request.BrainId, request.TargetId, request.SharedBrainId, request.Name));
				}

				// Computed before TryCreateJob, so a job created by this call does not count as
				// running.
				bool anyRunning = _jobStore.GetJobs().Any(j => j.IsRunning);
				SyncJob job;
				// When creation fails, the code below reads job as the job already stored for this
				// request.
				if (_jobStore.TryCreateJob(request, request.Type, resume, isManual, out job))
				{
					if (anyRunning)
					{
						SetState(job, SyncJobState.Pending, ProgressNegotiate);
						return;
					}

					SetState(job, SyncJobState.Negotiating, ProgressNegotiate);
					RunJobStep(Negotiate, job);
					return;
				}

				// A stored job that is not running is either queued or left over from an earlier
				// run that stopped partway.
				if (!job.IsRunning)
				{
					if (job.State == SyncJobState.None)
					{
						Logger.Warn(
							LogFormatter.Format(
								Decode("\u008E¸²\u0087\u0087\u0084¤\u0087hn^t@\tXVZe-=z\u0008\u0006\u0019\u0017\u0011íï²êÔÆÚÀÏã«¿¼ÿ\u0091\u0084\u0098\u0097#ht8mC^@Z0=53pE.\u0001\u001Bèæ¯±", "\u0097½}ú&ã\u0002Ã´èK") +
								request.Name +
								Decode("\u0011\u001Dl", "") +
								string.Format("{0}", request.BrainId) +
								Decode("´", ""),
								Array.Empty<object>()),
							254);
					}

					bool resumeJob;
					// Pending and None jobs always restart, and forced overrides restart as well.
					// The resume argument resumes without asking. Otherwise the user chooses
					// between resume and restart.
					if (job.State == SyncJobState.Pending || job.State == SyncJobState.None)
					{
						resumeJob = false;
					}
					else if (SyncOverrides.IsForced(request.BrainId, request.TargetId))
					{
						resumeJob = false;
					}
					else if (resume)
					{
						resumeJob = true;
					}
					else
					{
						string resumeButton = Localization.GetText(Decode("", "\u009DüÂÆ*\u00141µYl¸"), 2, false);
						string restartButton = Localization.GetText(Decode("\u009Fª´\u0082Æ½\u0093\u008Epav^HICYZ", ""), 3, false);
						string answer;
						// The job lock is released while the dialog waits for the user.
						Monitor.Exit(_lock);
						try
						{
							answer = _ui.Ask(
								Localization.GetText(Decode("°\u0093\u009F\u009B.UkfiNOuQ^*\"3", ""), 0, false),
								Localization.GetText(Decode("»\u0096\u0098\u009E+^viTEJrT%'=>", "A¡v\u008F\u007F5ò\u0097´Y¿^ès\u000B"), 1, false),
								new string[] { resumeButton, restartButton });
						}
						finally
						{
							Monitor.Enter(_lock);
						}

						// The stored job may have changed while the lock was released.
						SyncJob currentJob = _jobStore.Find(request);
						// If the job was removed, replaced by a new id, or started by the
						// scheduler while the lock was free, this request is dropped.
						if (currentJob == null || currentJob.Id != job.Id || currentJob.IsRunning)
						{
							return;
						}

						// Recomputed because another job may have started while the dialog was
						// open.
						anyRunning = _jobStore.GetJobs().Any(j => j.IsRunning);
						if (answer == resumeButton)
						{
							resumeJob = true;
						}
						else if (answer == restartButton)
						{
							resumeJob = false;
						}
						else
						{
							return;
						}
					}

					// Maps the stored state to the step that re-enters the chain at the point
					// where it stopped. Each step picks up its saved progress, such as uploaded or
					// downloaded bytes.
					if (resumeJob)
					{
						Action<SyncJob> step = null;
						if (job.State == SyncJobState.Negotiating)
						{
							step = Negotiate;
						}
						else if (job.State == SyncJobState.CreatingLocalDelta)
						{
							step = CreateLocalDelta;
						}
						else if (job.State == SyncJobState.UploadingLocalDelta)
						{
							step = UploadLocalDelta;
						}
						else if (job.State == SyncJobState.WaitingForRemoteDelta)
						{
							step = WaitForRemoteDelta;
						}
						else if (job.State == SyncJobState.DownloadingRemoteDelta)
						{
							step = DownloadRemoteDelta;
						}
						else if (job.State == SyncJobState.MergingLocally)
						{
							step = MergeLocally;
						}
						else if (job.State == SyncJobState.WaitingForRemoteMerge)
						{
							step = WaitForRemoteMerge;
						}
						else if (job.State == SyncJobState.CommittingSyncPoints)
						{
							step = CommitSyncPoints;
						}
						else if (job.State == SyncJobState.Finalizing)
						{
							step = FinalizeJob;
						}

						// While another job runs, a resumable job is neither started nor requeued.
						// It stays stored in its current state, and the scheduler only picks
						// Pending jobs.
						if (step != null && anyRunning)
						{
							return;
						}

						if (step != null)
						{
							_exchangeLogger.Log(
								DataExchangeLogLevel.Info,
								job,
								Decode("ÆþÑÜÝÞÐ¢ìû", "×HÔ\u009F)Éô\u008Aw") +
								string.Format("{0}", job.State) +
								Decode("W", "¢aº¿k>ûG'"),
								342);
							ReportStatus(
								job,
								Localization.GetText(Decode("{VX^j\u00197*\u0015\n\u0007\u001B\u001B", "~tæN>\u0099MåV¢Î§"), 0, false),
								SyncStatus.Severity.Normal,
								ProgressMode.Determinate,
								0,
								ProgressMode.Indeterminate,
								-1);
							RunJobStep(step, job);
							return;
						}

						// The stored state has no matching step, for example Finished, so the job
						// is discarded and no new job is created.
						_exchangeLogger.Log(
							DataExchangeLogLevel.Warning,
							job,
							Decode("JqypJX\u0013H$;:;8JK'\u0017åÿþðÿ×ÏÕ\u0098Õ©¯ô¨\u0096\u0088\u0084\u0082\u008D<-", "") +
							string.Format("{0}", job.State) +
							Decode("", ""),
							350);
						_jobStore.Remove(job);
						return;
					}

					// Restart path: the old job is removed first so that TryCreateJob can create a
					// fresh one for the same request, and the exception below fires if it still
					// cannot.
					_exchangeLogger.Log(DataExchangeLogLevel.Info, job, Decode("", ""), 357);
					_jobStore.Remove(job);
					SyncJob newJob;
					if (!_jobStore.TryCreateJob(request, request.Type, resume, isManual, out newJob))
					{
						throw new Exception(Decode("´g~0dgKO\u0013P.*o3%\u0014\u000E\u0011\råã", ")F´jEn* 4{>}/;\u0015$!?áè"));
					}

					if (anyRunning)
					{
						SetState(newJob, SyncJobState.Pending, ProgressNegotiate);
						return;
					}

					SetState(newJob, SyncJobState.Negotiating, ProgressNegotiate);
					RunJobStep(Negotiate, newJob);
					return;
				}

				// The job is already running, so the request has no effect beyond this log entry.
				if (!resume)
				{
					_exchangeLogger.Log(
						DataExchangeLogLevel.Info,
						job,
						Decode("0\u001C\u001BïùýôÌÈÜ\u0097Í¼¢°ú\u0093\u008D\u009E\u0083\u0098vx3sFF@DX er\n\u0019\t\rU\u001Dïøôùûß\u008DÆÎ¬§¹¹¹Ë", "rP,\u0082Oó\u009D5"),
						383);
				}
			}
		}

		/// <summary>
		/// Looks up the stored job under _lock. A missing job counts as not running.
		/// </summary>
		public bool IsSyncRunning(SyncRequest request)
		{
			lock (_lock)
			{
				return _jobStore.Find(request)?.IsRunning ?? false;
			}
		}

		public BrainSyncInfo GetSyncInfo(SyncRequest request)
		{
			return _negotiator.GetSyncInfo(request);
		}

		/// <summary>
		/// Marks the job running and raises JobStarted only if it is not already running, then runs
		/// the step on a pool task. Because each step calls the next one directly, any exception
		/// thrown anywhere later in the chain lands in these handlers and ends the job through
		/// HandleError with the failure counted.
		/// </summary>
		private void RunJobStep(Action<SyncJob> step, SyncJob job)
		{
			if (!job.IsRunning)
			{
				JobStarted?.Invoke(this, new SyncJobEventArgs(job));
				_jobStore.SetRunning(job, true);
			}

			Task.Run(new Action(() =>
			{
				try
				{
					step.Invoke(job);
				}
				catch (SyncLimitExceededException ex)
				{
					HandleError(
						job,
						Decode("", "\u0099¯VVäV>W") + string.Format("{0}", ex),
						Localization.GetText(
							Decode("w(<<(\u0015F*\u0004\u000FëùÜöÔâÀÚÉ¤¢\u0082¨¾\u0085\u0088", "©BÍ\u0084âí"),
							new string[]
							{
								string.Format("{0:N1}", ex.SizeBytes / 1e+06f) + Decode("#GS", "Gã")
							}),
						ex,
						true);
				}
				catch (Exception ex)
				{
					HandleError(
						job,
						Decode("", "¢\u0097\u009EäÇÔÊR&xh¶") + string.Format("{0}", ex),
						Localization.GetText(Decode("Rqau3aY@V2\u0003'40\u000C\r", "RH}àu/QÖ¤PfÓ¦_"), 1, false),
						ex,
						true);
				}
			}));
		}

		/// <summary>
		/// Persists the new state, logs it, and raises ProgressChanged with an indeterminate detail
		/// bar. Every caller shown here holds _lock around the call.
		/// </summary>
		private void SetState(SyncJob job, SyncJobState state, int percent)
		{
			_jobStore.SetState(job, state);
			_exchangeLogger.Log(
				DataExchangeLogLevel.Info,
				job,
				Decode("", "") + string.Format("{0}", state),
				434);
			ProgressChanged?.Invoke(
				this,
				new SyncProgressEventArgs(job.Id, job.BrainId, state, percent, ProgressMode.Indeterminate, -1, job.Type));
		}

		/// <summary>
		/// Background jobs stay silent until negotiation has produced a result. In service mode
		/// only ProgressChanged is raised, carrying the job's current state; otherwise the UI gets
		/// a status and a transfer indicator that is on only while uploading or downloading.
		/// </summary>
		private void ReportStatus(
			SyncJob job,
			string message,
			SyncStatus.Severity severity,
			ProgressMode progressMode,
			int percent,
			ProgressMode detailMode,
			int detailPercent)
		{
			if (job.IsBackground && job.Negotiation == null)
			{
				return;
			}

			if (_environment.Mode == ClientMode.Service)
			{
				ProgressChanged?.Invoke(
					this,
					new SyncProgressEventArgs(job.Id, job.BrainId, job.State, percent, detailMode, detailPercent, job.Type));
				return;
			}

			SyncStatus status = SyncStatus.Create(message, job.BrainId, job.TargetId, severity, progressMode);
			status.JobId = job.Id;
			status.Percent = percent;
			status.DetailMode = detailMode;
			status.DetailPercent = detailPercent;
			_ui.ShowStatus(status);
			bool transferring =
				job.State == SyncJobState.DownloadingRemoteDelta ||
				job.State == SyncJobState.UploadingLocalDelta;
			_ui.SetTransferActive(job.Id, transferring);
		}

		/// <summary>
		/// Ends a failed job in a fixed order: log, optionally count the failure, swap in a
		/// disk-space message, finish and reset status, and delete the folder. It then decides
		/// whether to show a dialog and, if so, shows it on a separate task so the job thread is
		/// not blocked.
		/// </summary>
		private void HandleError(SyncJob job, string message, string userMessage, Exception exception, bool countFailure)
		{
			_exchangeLogger.Log(
				DataExchangeLogLevel.Info,
				job,
				Decode("", "³\u009CE?") + message,
				467);
			bool isDownload = job.OriginalType == SyncJobType.Download;
			if (countFailure)
			{
				// Temporary brains and jobs that began as downloads never increase FailedAttempts.
				if (!job.Brain.IsTemporary && !isDownload)
				{
					_brainList.UpdateSyncSettings(job.Brain, (BrainSyncSettings settings) =>
					{
						settings.FailedAttempts++;
					});
				}
			}

			// With little free space, a generic message or no message is replaced by the
			// disk-space message. The exception is cleared so that no report-to-server option is
			// offered.
			if (IsLowOnDiskSpace(job) && exception != null)
			{
				if (userMessage == null ||
					userMessage == Localization.GetText(Decode("\n\u0019\t\r[9ñøþêÛÏÌØÔ¥", "êÖE\u008CÆ¬"), 1, false))
				{
					Logger.Warn(
						LogFormatter.Format(
							Decode(
								"h;'3w8\u0004\u0005\u001F\u001Få¨îøù\u0084ÂÆ\u0099¬¨¡¾ü\u008F\u0083\u009A\u009D pk5nBD\u0011WJ2m;=B\u001A\0\u0016\u001Dà¢³Õ×ÍÝÄÔ\u00A0¢¼¾À\u0082\u0096\u0096\u0099t\u007F{vN\u0007FTR'&868F\u0019\u001B[ðìàøìÑ\u008CÜÏµè\u00A0°ý\u0097\u009B\u0093\u009Ad&/YoML[W!+n0$\0\u000F\u0001\u000C\u0016éã´ìÃÚ\u008A\u0097",
								"\u0086©jw\u0019ýsnq-«Ë¶~ç\u0006k¥lž g#y") +
							string.Format("{0}", exception),
							Array.Empty<object>()),
						480);
					exception = null;
					userMessage = Localization.GetText(
						Decode("JYIM\u001By18>*q*\u0002\u0003?ëúûÄîÄÏÖ", "µ\u000Cêlé¡(·'\u008D\u009F¨±"),
						0,
						false);
				}
			}

			// Finishing before any dialog removes the job from the store, so the scheduler can
			// start the next job while the user reads the message.
			FinishJob(job);
			ReportStatus(
				job,
				Localization.GetText(Decode("~MU!g\u001667\t\t\u0017", "frÝvuñ"), 0, false),
				SyncStatus.Severity.Done,
				ProgressMode.Hidden,
				-1,
				ProgressMode.Hidden,
				-1);
			DeleteJobFolder(job);
			bool isCommonError =
				userMessage == Localization.GetText(Decode("\u007F3: $s0\u0002\u001F\u001CÄîèóùÑÏßÛÚ", ".\u0090÷\u0083ªE"), 0, false) ||
				userMessage == Localization.GetText(Decode(" +,3\u001asÊä¼Ô¬¡©¿Ä·ã¸à", "\u0007\u0007I)µÞº¶8Ã¿RØ"), 0, false);
			// For background jobs, the two common messages and any exact repeat of the last
			// message for this key are only logged.
			if (job.IsBackground)
			{
				if (isCommonError ||
					_lastErrors.ContainsKey(job.Key) && _lastErrors[job.Key] == userMessage)
				{
					_exchangeLogger.Log(
						DataExchangeLogLevel.Info,
						job,
						Decode("µ\u0086\u009D\u008Bsc\u007F\u007F?HB@R$ 36*\u000C\u0003\u001DZîî¯ðüÍÇÇË¥éî\u0094\u008F¦", "\\Ú:uÒôtu"),
						495);
					return;
				}
			}

			// Forced runs show no dialog and leave _lastErrors untouched.
			if (SyncOverrides.IsForced(job.BrainId, job.TargetId))
			{
				_exchangeLogger.Log(DataExchangeLogLevel.Info, job, Decode("", ""), 499);
				return;
			}

			_lastErrors[job.Key] = userMessage;
			if (job.ResetStatusOnError)
			{
				ReportStatus(job, "", SyncStatus.Severity.Quiet, ProgressMode.Hidden, -1, ProgressMode.Hidden, -1);
			}

			// The key is added before the dialog task starts, so RequestSync already ignores this
			// brain and target while the dialog is being built.
			lock (_dialogLock)
			{
				_openDialogKeys.Add(job.Key);
			}

			Task.Run(new Action(() =>
			{
				try
				{
					// When an exception is present, the user can send its full text to the server
					// with ReportError.
					if (exception != null)
					{
						string details =
							userMessage +
							Environment.NewLine +
							Environment.NewLine +
							Localization.GetText(
								Decode("\u0093¾\u00A0¶ò°\u008F\u009F\u009CEu|znqOAWM2", "@>Ü¿%Ï×øµþe÷\u009d\u0004\u0083z¥àJ¿Þ {"),
								0,
								false);
						string reportButton = Localization.GetText(Decode("", "ÞS\u0019}¶;Ü©Ni"), 0, false);
						if (_ui.Ask(
								Localization.GetText(Decode("8\u000B\u0017ã©ËçîÌØõÑÞª¢³", "Â}ö4\u0018Ö÷\u000F<"), 0, false),
								details,
								new string[] { reportButton, Localization.GetText(Decode("", ""), 0, false) }) == reportButton)
						{
							_server.ReportError(job, exception.ToString());
							return;
						}
					}
					else if (userMessage == Localization.GetText(Decode("", "¶ý%°të"), 0, false) && _openBrain != null)
					{
						string openButton = Localization.GetText(Decode("jZBI+%|\u0016+", "þ:m\u0081èÆ\u0011Ù"), 0, false);
						if (_ui.Ask(
								Localization.GetText(Decode("", "g2\u001CX©\u0018Fn"), 0, false),
								userMessage,
								new string[]
								{
									openButton,
									Localization.GetText(Decode("ôÈ°¿½·Î¤\u008F\u009B\u009Fag", "'´â÷Ë¡"), 0, false)
								}) == openButton)
						{
							_openBrain.Invoke(job.BrainId);
							return;
						}
					}
					else
					{
						_ui.Ask(
							Localization.GetText(Decode("¦\u0085jh<\\RUAGx*+=78", "2j{Ý"), 0, false),
							userMessage,
							new string[] { Localization.GetText(Decode("bRZAS-d\u001E\u0013", "|W\u0089Âú¹B\u00123"), 0, false) });
					}
				}
				finally
				{
					lock (_dialogLock)
					{
						_openDialogKeys.Remove(job.Key);
					}
				}
			}));
		}

		/// <summary>
		/// Reached after MaxAttempts transient failures. No exception is attached, and the failure
		/// is not counted.
		/// </summary>
		private void HandleTooManyAttempts(SyncJob job)
		{
			HandleError(
				job,
				Decode("ÿÝÖàª¯»¥Ã\u0098\u0094\u008Crnkf", "Ò\rÏûëù¦H"),
				Localization.GetText(Decode("", ""), 0, false),
				null,
				false);
		}

		/// <summary>
		/// Returns true after sleeping when the result is transient, so the caller loops again.
		/// Otherwise it hands the error to HandleError and returns false, and the step then stops.
		/// For example, attempt 3 waits 2^3 = 8 s plus jitter, so 8.0–8.8 s, and attempt 6 computes
		/// 64 s, which is capped to 32 s.
		/// </summary>
		private bool ShouldRetry<T>(SyncJob job, ServiceResultBase<T> result, int attempt)
			where T : ServiceResultBase<T>, new()
		{
			string error = result.Errors.SingleOrDefault() ?? "";
			if (result.IsTransient)
			{
				int delaySeconds = (int)Math.Min(Math.Pow(2d, attempt), MaxRetryDelaySeconds);
				int jitter = _random.Next(0, 800);
				TimeSpan delay = TimeSpan.FromMilliseconds(delaySeconds * 1000 + jitter);
				_exchangeLogger.Log(
					DataExchangeLogLevel.Info,
					job,
					Decode("", "") +
					error +
					Decode("¡ₜ¯ÁôÈÇ\u0092Ë¥³¼¬ü\u008A\u0084Ñ", "ÅojáÝ\u0014\\") +
					string.Format("{0:0.00}", delay.TotalSeconds) +
					Decode("\u008BÁÜ£¨\u00A0±¯Í", "t\u009A\"z¯¼\u000F6T"),
					575);
				// Blocks the job's pool thread. A job remains marked running during the wait,
				// which keeps the scheduler from starting another one.
				Thread.Sleep(delay);
				return true;
			}

			string userMessage;
			if (!string.IsNullOrEmpty(error))
			{
				userMessage = error;
			}
			else
			{
				userMessage = Localization.GetText(Decode("", "\u0088£\u0098KA$\u0015Ú\u000B©§NÛ"), 0, false);
			}

			bool notify = false;
			NegotiationResult negotiation = (object)result as NegotiationResult;
			if (negotiation != null)
			{
				notify = negotiation.NotifyUser;
			}

			HandleError(job, error, userMessage, null, notify);
			return false;
		}

		/// <summary>
		/// First step of every chain. It restarts tracking for the brain and retries negotiation.
		/// With CanSync, it stores the result and moves Upload and Sync jobs to building a delta
		/// and Download jobs to waiting for the remote delta. Without CanSync, the job ends as done
		/// and the brain is unlocked.
		/// </summary>
		private void Negotiate(SyncJob job)
		{
			_syncTracker.Reset(job.Brain);
			_syncTracker.Begin(job.Brain);
			ReportStatus(
				job,
				Localization.GetText(Decode("", "u{µä¿Ðôs=K"), 0, false),
				SyncStatus.Severity.Normal,
				ProgressMode.Determinate,
				0,
				ProgressMode.Indeterminate,
				-1);
			for (int attempt = 1; attempt <= MaxAttempts; attempt++)
			{
				NegotiationResult result = _negotiator.Negotiate(job);
				if (result.IsSuccess())
				{
					if (result.CanSync)
					{
						lock (_lock)
						{
							// Stored under _lock, because later steps and ReportStatus read
							// job.Negotiation.
							_jobStore.SetNegotiation(job, result);
						}

						_exchangeLogger.Log(
							DataExchangeLogLevel.Info,
							job,
							Decode("JqzET]\u0015H::4b\u007F", "÷<8\u009ErC\röûÛ÷J0dr") +
							string.Format("{0}", job.Brain.AccessLevel),
							627);
						_exchangeLogger.Log(
							DataExchangeLogLevel.Info,
							job,
							Decode("óÞÀÖ\u009C·³¡½åÆ", "®.\tº.+") +
							string.Format("{0}", job.Type),
							628);
						// Separator for joining the additional common sync point ids in the log
						// line below.
						string separator = Decode(";>", "yÒ¶\u0014");
						_exchangeLogger.Log(
							DataExchangeLogLevel.Info,
							job,
							FormattableString.Invariant(
								$"Window Open: {job.Negotiation.WindowOpenDateTime:yyyy-MM-dd HH:mm:ss.fff}, Window Close: {job.Negotiation.WindowCloseDateTime:yyyy-MM-dd HH:mm:ss.fff}, Common SyncPoint: {job.Negotiation.CommonSyncPointId}, Additional Common SyncPoints: {string.Join(separator, job.Negotiation.AdditionalCommonSyncPointIds)}"),
							629);
						if (job.Type == SyncJobType.Upload || job.Type == SyncJobType.Sync)
						{
							lock (_lock)
							{
								SetState(job, SyncJobState.CreatingLocalDelta, ProgressCreateDelta);
							}

							CreateLocalDelta(job);
							return;
						}

						if (job.Type == SyncJobType.Download)
						{
							lock (_lock)
							{
								SetState(job, SyncJobState.WaitingForRemoteDelta, ProgressWaitRemoteDelta);
							}

							WaitForRemoteDelta(job);
							return;
						}
					}
					else
					{
						// Nothing to sync: the job finishes normally, and any remembered error for
						// this key is cleared.
						_exchangeLogger.Log(
							DataExchangeLogLevel.Info,
							job,
							Decode("zTb*860\u0002\t\0Zõç¯åäÊÈ", "÷9\\c\u0002\u0003\u00167`ª«"),
							652);
						FinishJob(job);
						ReportStatus(
							job,
							Localization.GetText(Decode("", "d¨RÊC"), 0, false),
							SyncStatus.Severity.Done,
							ProgressMode.Hidden,
							-1,
							ProgressMode.Hidden,
							-1);
						_sessions.UnlockBrain(job.Brain);
						if (_lastErrors.ContainsKey(job.Key))
						{
							_lastErrors.Remove(job.Key);
						}
					}

					return;
				}

				if (!ShouldRetry<NegotiationResult>(job, result, attempt))
				{
					return;
				}
			}

			HandleTooManyAttempts(job);
		}

		/// <summary>
		/// Asks the engine for the local delta. A locked or invalid result is reported to the
		/// server and ends the job with the failure counted; otherwise the job moves on to upload.
		/// </summary>
		private void CreateLocalDelta(SyncJob job)
		{
			ReportStatus(
				job,
				Localization.GetText(Decode("", "\u0018\u0001p\u00A0i"), 0, false),
				SyncStatus.Severity.Normal,
				ProgressMode.Determinate,
				ProgressCreateDelta,
				ProgressMode.Indeterminate,
				-1);
			LocalDeltaResult delta = _syncEngine.CreateLocalDelta(job);
			if (delta.IsLocked)
			{
				string message = Decode(":þýûéÖ\u0089ÓØÐ±\u00ADº´\u0092È\u0086\u0098\u008Bd`z~\u0001XNBU7e", "¤|ß~\u0007ijt");
				_server.ReportError(job, message);
				HandleError(
					job,
					message,
					Localization.GetText(Decode("áÀ®¤à\u0090®\u0091\u0085\u0083ÖIixtpJNaYK.>", "i/b·ë3\u0012"), 0, false),
					null,
					true);
				return;
			}

			if (delta.IsInvalid)
			{
				string message = Decode("", "TÝÂí\u008F¶");
				_server.ReportError(job, message);
				HandleError(
					job,
					message,
					Localization.GetText(
						Decode("¤\u0087hn:^P[_E\u0010\u000C\"'?\u0013\u0006\u000E\u001A-åÿúÍÏÈâÚÒ¤", "6Í\u0016ÝUAÉ"),
						0,
						false),
					null,
					true);
				return;
			}

			lock (_lock)
			{
				SetState(job, SyncJobState.UploadingLocalDelta, ProgressUpload);
			}

			UploadLocalDelta(job);
		}

		/// <summary>
		/// Uploads the delta file, starting from job.UploadedBytes, so a resumed job continues
		/// where it stopped. The callback saves each reported offset under _lock. Progress is
		/// uploaded/size × 100 truncated; for example, 3,000,000 of 8,000,000 bytes shows 37.
		/// </summary>
		private void UploadLocalDelta(SyncJob job)
		{
			FileInfo deltaFile = new FileInfo(_paths.GetLocalDeltaPath(job.Id));
			long deltaSize = deltaFile.Length;
			ReportStatus(
				job,
				Localization.GetText(Decode("", ""), 0, false),
				SyncStatus.Severity.Normal,
				ProgressMode.Determinate,
				ProgressUpload,
				ProgressMode.Determinate,
				(int)((decimal)job.UploadedBytes / deltaSize * 100m));
			for (int attempt = 1; attempt <= MaxAttempts; attempt++)
			{
				ServiceResult result = _server.UploadDelta(
					job,
					deltaFile,
					job.UploadedBytes,
					new Action<long>((long uploaded) =>
					{
						lock (_lock)
						{
							_jobStore.SetUploadedBytes(job, uploaded);
							_exchangeLogger.Log(
								DataExchangeLogLevel.Info,
								job,
								Decode("¦\u008Anfqs{A\u000C", "") +
								string.Format("{0:#,0}", uploaded) +
								Decode("\u0090ØØå", "") +
								string.Format("{0:#,0}", deltaSize) +
								Decode("\u0086ÏÍÏ§º", " ÇB|f6\u0089n"),
								733);
						}

						ReportStatus(
							job,
							Localization.GetText(Decode("", ""), 0, false),
							SyncStatus.Severity.Normal,
							ProgressMode.Determinate,
							ProgressUpload,
							ProgressMode.Determinate,
							(int)((decimal)job.UploadedBytes / deltaSize * 100m));
					}));
				if (result.IsSuccess())
				{
					// Sync jobs go on to fetch the remote delta. Upload jobs skip downloading and
					// the local merge and wait for the remote merge directly.
					if (job.Type == SyncJobType.Sync)
					{
						lock (_lock)
						{
							SetState(job, SyncJobState.WaitingForRemoteDelta, ProgressWaitRemoteDelta);
						}

						WaitForRemoteDelta(job);
						return;
					}

					if (job.Type == SyncJobType.Upload)
					{
						lock (_lock)
						{
							SetState(job, SyncJobState.WaitingForRemoteMerge, ProgressWaitRemoteMerge);
						}

						WaitForRemoteMerge(job);
					}

					return;
				}

				if (!ShouldRetry<ServiceResult>(job, result, attempt))
				{
					return;
				}
			}

			HandleTooManyAttempts(job);
		}

		/// <summary>
		/// Polls the server until the remote delta is ready and stores its size. The state is set
		/// to Downloading before the disk check, so a job interrupted at the prompt resumes at the
		/// download.
		/// </summary>
		private void WaitForRemoteDelta(SyncJob job)
		{
			ReportStatus(
				job,
				Localization.GetText(Decode("Ðóÿû±ößÑË£»¹¹¹·\u0089\u009E\u0095vlTvjD", "\u001F\u000BÃ\u0095>ê£"), 0, false),
				SyncStatus.Severity.Normal,
				ProgressMode.Determinate,
				ProgressWaitRemoteDelta,
				ProgressMode.Indeterminate,
				-1);
			for (int attempt = 1; attempt <= MaxAttempts; attempt++)
			{
				ValueResult<long> result = _server.WaitForRemoteDelta(job);
				if (result.IsSuccess())
				{
					lock (_lock)
					{
						_jobStore.SetRemoteDeltaSize(job, result.Item);
						_exchangeLogger.Log(
							DataExchangeLogLevel.Info,
							job,
							Decode("zJ[R0.r=\u0005\u000B\u001A\u0014\\àåüèíÃÞÇÞ¦é¼²°\u0082\u0098\u009BÚqld7jJ\u000C", "2³Å|\u0084Ê\u008F") +
							string.Format("{0:#,0}", result.Item),
							787);
						SetState(job, SyncJobState.DownloadingRemoteDelta, ProgressDownload);
					}

					switch (CheckDiskSpace(job))
					{
						case DiskSpaceStatus.Unknown:
						case DiskSpaceStatus.Plenty:
							DownloadRemoteDelta(job);
							return;
						// Low space asks the user. Cancel finishes the job quietly without going
						// through HandleError, so no failure is counted and no error dialog
						// appears.
						case DiskSpaceStatus.Low:
							Logger.Warn(
								LogFormatter.Format(
									Decode("ÓååýñÒÄÕ×®°ð¾°\u0096\u0099\u0095\u009CkjyrpQ\u000C@N.:.18D\u0018\u0002\u0018ãâ®úò\u0083ÎØËÔèí\u009E´\u0080ÓÐ", "I\\6§\u0098Âx\u009BÏM") +
									string.Format("{0}", job.Id) +
									Decode("\u0011zM'$:aB", "(n·âú\u008B\u008Avn,qT") +
									string.Format("{0}", job.BrainId),
									Array.Empty<object>()),
								802);
							string title = Localization.GetText(Decode("", "D\u0005è£\u0080ç»"), 0, false);
							string message = Localization.GetText(Decode("", "Pïk!e\u001DlHy ª¶©"), 0, false);
							string continueButton = Localization.GetText(Decode("", "\u00ADÐ1íÐ7\u0094Ro»"), 0, false);
							string cancelButton = Localization.GetText(Decode("\u0003=;\"2\nE1\u0018îäëù", "GA\u0017¡_¥j|¾5¸\u001C"), 0, false);
							if (_ui.Ask(title, message, new string[] { continueButton, cancelButton }) == continueButton)
							{
								DownloadRemoteDelta(job);
								return;
							}

							FinishJob(job);
							ReportStatus(job, "", SyncStatus.Severity.Done, ProgressMode.Hidden, -1, ProgressMode.Hidden, -1);
							return;
						// Critical space only informs the user and then ends the job the same
						// quiet way.
						case DiskSpaceStatus.Critical:
							Logger.Warn(
								LogFormatter.Format(
									Decode("sCUY.,p#1E(\u001C\rïäà÷ù\u0084éÀØ©©ôõ\u0095\u008D\u0099\u0084\u009Efnm|yM^\u0011KK)?5<\u0007I\u0003\u0007\u001Fæé³õÏ\u0088ËßÎ¯åò\u0093\u008F\u0085ÔÕ", "\u0096lö,h´*P`ñ!") +
									string.Format("{0}", job.Id) +
									Decode("O4\u000Fåâü£\u0080", "\u001B0,÷2\u0083Ë\\\u0085$ì\u0080pxøo") +
									string.Format("{0}", job.BrainId),
									Array.Empty<object>()),
								819);
							_ui.ShowMessage(
								Localization.GetText(Decode("", ""), 0, false),
								Localization.GetText(Decode("ÞÿÒÛÎÑØê\u0082¼ª\u0095\u0081\u0088\u009C\u009Fmn|msWOVY", "|z¨\u00874ÖÕk"), 0, false));
							FinishJob(job);
							ReportStatus(job, "", SyncStatus.Severity.Done, ProgressMode.Hidden, -1, ProgressMode.Hidden, -1);
							return;
					}
				}
				else if (!ShouldRetry<ValueResult<long>>(job, result, attempt))
				{
					return;
				}
			}

			HandleTooManyAttempts(job);
		}

		/// <summary>
		/// Downloads the remote delta, resuming at job.DownloadedBytes, and saves each offset under
		/// _lock. Progress is downloaded / RemoteDeltaSize × 100 truncated, then the job moves to
		/// the local merge.
		/// </summary>
		private void DownloadRemoteDelta(SyncJob job)
		{
			ReportStatus(
				job,
				Localization.GetText(Decode("", "í´Ç6y¨º"), 0, false),
				SyncStatus.Severity.Normal,
				ProgressMode.Determinate,
				ProgressDownload,
				ProgressMode.Determinate,
				(int)((decimal)job.DownloadedBytes / job.RemoteDeltaSize * 100m));
			for (int attempt = 1; attempt <= MaxAttempts; attempt++)
			{
				ServiceResult result = _server.DownloadDelta(
					job,
					job.DownloadedBytes,
					new Action<long>((long downloaded) =>
					{
						lock (_lock)
						{
							_jobStore.SetDownloadedBytes(job, downloaded);
						}

						_exchangeLogger.Log(
							DataExchangeLogLevel.Info,
							job,
							Decode(">îÿáúòÅÏ×Ýà", "X43º?H\u008C¡?") +
							string.Format("{0:#,0}", downloaded) +
							Decode("v2\u0002K", "Wàç6cÙl") +
							string.Format("{0:#,0}", job.RemoteDeltaSize) +
							Decode("", "]\u0085R£!<k>"),
							851);
						ReportStatus(
							job,
							Localization.GetText(Decode("", ""), 0, false),
							SyncStatus.Severity.Normal,
							ProgressMode.Determinate,
							ProgressDownload,
							ProgressMode.Determinate,
							(int)((decimal)job.DownloadedBytes / job.RemoteDeltaSize * 100m));
					}));
				if (result.IsSuccess())
				{
					lock (_lock)
					{
						SetState(job, SyncJobState.MergingLocally, ProgressMerge);
					}

					MergeLocally(job);
					return;
				}

				if (!ShouldRetry<ServiceResult>(job, result, attempt))
				{
					return;
				}
			}

			HandleTooManyAttempts(job);
		}

		/// <summary>
		/// Waits until the server reports that the remote side has merged, then moves on to
		/// committing sync points.
		/// </summary>
		private void WaitForRemoteMerge(SyncJob job)
		{
			ReportStatus(
				job,
				Localization.GetText(Decode("3\u001E\0\u0016RÓøþûúÕÞÝÕ¥\u008D±£¿·\u0089\u009E\u0095vl|n", "².:EÆ«ç"), 0, false),
				SyncStatus.Severity.Normal,
				ProgressMode.Determinate,
				ProgressWaitRemoteMerge,
				ProgressMode.Indeterminate,
				-1);
			for (int attempt = 1; attempt <= MaxAttempts; attempt++)
			{
				ServiceResult result = _server.WaitForRemoteMerge(job);
				if (result.IsSuccess())
				{
					lock (_lock)
					{
						SetState(job, SyncJobState.CommittingSyncPoints, ProgressFinalize);
					}

					CommitSyncPoints(job);
					return;
				}

				if (!ShouldRetry<ServiceResult>(job, result, attempt))
				{
					return;
				}
			}

			HandleTooManyAttempts(job);
		}

		/// <summary>
		/// Merges the downloaded delta into the local brain, then refreshes icons and local files
		/// that the merge changed. Download jobs first register the brain in the list, unless it is
		/// temporary.
		/// </summary>
		private void MergeLocally(SyncJob job)
		{
			ReportStatus(
				job,
				Localization.GetText(Decode("", "¨\u0015{$²é+#\u008D"), 0, false),
				SyncStatus.Severity.Normal,
				ProgressMode.Determinate,
				ProgressMerge,
				ProgressMode.Indeterminate,
				-1);
			bool canWrite =
				job.Brain.AccessLevel == BrainAccessLevel.Owner ||
				job.Brain.AccessLevel == BrainAccessLevel.Editor;
			// Local changes are pushed for Upload jobs, or for Sync jobs whose access level is
			// Owner or Editor. A Sync job with any other access level merges without pushing. The
			// single & and | evaluate both sides but give the same result as && and ||.
			bool syncWithWriteAccess = job.Type == SyncJobType.Sync & canWrite;
			bool pushLocalChanges = job.Type == SyncJobType.Upload | syncWithWriteAccess;
			bool mergeFlag = false;
			// Only Sync jobs collect a change set. It is published after the merge so that
			// listeners can react to the changed entities.
			BrainChangeSet changeSet = job.Type == SyncJobType.Sync ? BrainChangeSet.Create(job.BrainId) : null;
			if (job.Type == SyncJobType.Download)
			{
				if (!job.Brain.IsTemporary)
				{
					_brainList.RegisterBrain(job);
					_exchangeLogger.Log(DataExchangeLogLevel.Verbose, job, Decode("", ""), 923);
				}
			}

			_syncEngine.MergeRemoteDelta(job, pushLocalChanges, mergeFlag, changeSet);
			if (job.Type == SyncJobType.Sync)
			{
				IBrainFilePathResolver resolver = _filePathResolverFactory.Create(job.Brain);
				// Reads the attachment changes the merge wrote as JSON lines and keeps only icons
				// and local files, whose cached images and shell state must be refreshed.
				IEnumerable<Attachment> changedAttachments = JsonLines
					.ReadAll<EntityChange<Attachment>>(
						Path.Combine(_paths.GetMergeFolder(job.Id), SyncSettings.AttachmentChangesFileName))
					.Select(change => change.Entity)
					.Where(attachment => attachment.Type == AttachmentType.Icon || attachment.Type == AttachmentType.LocalFile);
				foreach (Attachment attachment in changedAttachments)
				{
					string path = resolver.GetPath(attachment);
					_graphicsManager.ImageCache.Invalidate(path);
					global::Ixlerio.IO.Shell.ShellNotifier.NotifyUpdated(path, null);
				}

				if (changeSet != null)
				{
					AppEvents.Publish(new BrainChangedMessage(changeSet));
				}
			}

			lock (_lock)
			{
				SetState(job, SyncJobState.WaitingForRemoteMerge, ProgressWaitRemoteMerge);
			}

			WaitForRemoteMerge(job);
		}

		/// <summary>
		/// Commits sync points on the server with retries, then moves on to finalizing.
		/// </summary>
		private void CommitSyncPoints(SyncJob job)
		{
			ReportStatus(
				job,
				Localization.GetText(Decode("i8&,x\u001B\r\u0005\u0013\u0015éýçûû", ""), 0, false),
				SyncStatus.Severity.Normal,
				ProgressMode.Determinate,
				ProgressWaitRemoteMerge,
				ProgressMode.Indeterminate,
				-1);
			for (int attempt = 1; attempt <= MaxAttempts; attempt++)
			{
				ServiceResult result = _server.CommitSyncPoints(job);
				if (result.IsSuccess())
				{
					lock (_lock)
					{
						SetState(job, SyncJobState.Finalizing, ProgressFinalize);
					}

					FinalizeJob(job);
					return;
				}

				if (!ShouldRetry<ServiceResult>(job, result, attempt))
				{
					return;
				}
			}

			HandleTooManyAttempts(job);
		}

		/// <summary>
		/// Final server call. On success it finishes the job, unlocks the brain, and for
		/// non-temporary brains records the new sync time, resets FailedAttempts and handles any
		/// pending share. It then deletes the folder and clears the remembered error.
		/// </summary>
		private void FinalizeJob(SyncJob job)
		{
			ReportStatus(
				job,
				Localization.GetText(Decode("", "<]½P\u008E\u001AñÞ"), 0, false),
				SyncStatus.Severity.Normal,
				ProgressMode.Determinate,
				ProgressFinalize,
				ProgressMode.Indeterminate,
				-1);
			for (int attempt = 1; attempt <= MaxAttempts; attempt++)
			{
				ServiceResult result = _server.Finalize(job);
				if (result.IsSuccess())
				{
					FinishJob(job);
					ReportStatus(
						job,
						Localization.GetText(Decode("Ziy}\u000Bo\\W1$*\"8\0", "è¥¥Ô\u001E"), 0, false),
						SyncStatus.Severity.Done,
						ProgressMode.Hidden,
						-1,
						ProgressMode.Hidden,
						-1);
					_sessions.UnlockBrain(job.Brain);
					if (!job.Brain.IsTemporary)
					{
						_brainList.SetLastSyncTime(job.Brain, job.Negotiation.NewSyncPointDateTime);
						_brainList.UpdateSyncSettings(job.Brain, (BrainSyncSettings settings) =>
						{
							settings.LastOutcome = SyncOutcome.Success;
							settings.FailedAttempts = 0;
						});
						if (job.Type == SyncJobType.Upload || job.Type == SyncJobType.Download)
						{
							AppEvents.RefreshBrains();
							// Only the first session of the brain is told that the sync has
							// completed.
							BrainSession session = _sessions.GetSessions(job.Brain).FirstOrDefault();
							if (session != null)
							{
								session.Controller.OnBrainSynced(job.BrainId, job.TargetId);
							}

							if (job.Type == SyncJobType.Download)
							{
								_brainList.Save();
							}
						}

						PendingShare share;
						lock (_lock)
						{
							share = _pendingShares.FirstOrDefault(
								pending => pending.BrainId == job.BrainId && pending.TargetId == job.TargetId);
						}

						// Compared against Empty, because FirstOrDefault yields the default struct
						// when no share matches.
						bool hasShare = !share.Equals(PendingShare.Empty);
						// This parses as Download || ((Sync & hasShare) && SharedBrainId !=
						// Empty). Downloads always notify, even with no recorded share, while Sync
						// jobs notify only for a share with a non-empty shared id.
						if (job.Type == SyncJobType.Download ||
							job.Type == SyncJobType.Sync & hasShare && share.SharedBrainId != Guid.Empty)
						{
							NotifySharedBrain(job, share);
							if (hasShare)
							{
								lock (_lock)
								{
									_pendingShares.Remove(share);
								}
							}
						}
					}

					DeleteJobFolder(job);
					if (_lastErrors.ContainsKey(job.Key))
					{
						_lastErrors.Remove(job.Key);
					}

					return;
				}

				if (!ShouldRetry<ServiceResult>(job, result, attempt))
				{
					return;
				}
			}

			HandleTooManyAttempts(job);
		}

		/// <summary>
		/// Shows the dialog only when the job is already Finished; FinalizeJob calls FinishJob
		/// first, so this holds there. Download jobs get their own title, message and open button,
		/// and choosing open raises SharedBrainAccepted with the share's ids.
		/// </summary>
		private void NotifySharedBrain(SyncJob job, PendingShare share)
		{
			if (job.State == SyncJobState.Finished)
			{
				string title = Localization.GetText(
					Decode("¢\u0093\u008Evmt\u007F\u000FfN@T#*&<4\u0008:\u001D\u0013öíùìÞÀÙÑÉ\u0091°¾´", "r¡4§àM\u001B"),
					0,
					false);
				string message = string.Format(
					Localization.GetText(
						Decode("{X783>\u0005I \u0014\nêíðìúòÂàÓ\u00AD¼·¿ª¤\u008A\u0087\u009FpZiy}", "\u0004\u0019÷!ÕËó¢¿"),
						1,
						false),
					share.Name);
				string openButton = Localization.GetText(
					Decode("ìÀÈ·¥¿ö\u0091\u0087\u009B\u009D\u009Cb~tLprE[N%!$", "ÝîÏüý©ÚÚîúå»ñÔÙśƹÌÏëâ³Ï"),
					0,
					false);
				string laterButton = Localization.GetText(
					Decode("\u0085»¡¨\u008C\u0084ß»aimpp", "Q|?ºZ\u0018\u001DòJÖé;ÄX"),
					0,
					false);
				if (job.Type == SyncJobType.Download)
				{
					title = Localization.GetText(Decode("", "²Iø^·ú]f"), 0, false);
					message = string.Format(
						Localization.GetText(
							Decode("F§·±Ñ±\u008A\u0090Ï|»Í³»Ã¹¼áÓàÙ", "Z\u001Dð>Ê\u0084Ou`¯_ý%"),
							1,
							false),
						share.Name);
					openButton = Localization.GetText(Decode("", "Ðå©n\u0087\u0006"), 0, false);
				}

				if (_ui.Ask(title, message, new string[] { openButton, laterButton }) == openButton)
				{
					SharedBrainAccepted?.Invoke(
						this,
						new SharedBrainEventArgs(share.BrainId, share.TargetId, share.SharedBrainId));
				}
			}
		}

		/// <summary>
		/// Marks the job Finished, raises JobFinished and removes it from the store in a single
		/// locked block. After that no job is marked running, so the scheduler can start the next
		/// Pending one.
		/// </summary>
		private void FinishJob(SyncJob job)
		{
			lock (_lock)
			{
				SetState(job, SyncJobState.Finished, 0);
				JobFinished?.Invoke(this, new SyncJobEventArgs(job));
				_jobStore.Remove(job);
			}

			_syncTracker.End(job.Brain);
		}

		/// <summary>
		/// Used by HandleError. It reports low space when either the data folder's drive or the
		/// temp folder's drive has less than MinFreeDiskSpace available, and logs both values.
		/// </summary>
		private bool IsLowOnDiskSpace(SyncJob job)
		{
			string dataRoot = Path.GetPathRoot(_appFolders.GetDataFolder());
			string tempRoot = Path.GetPathRoot(_paths.GetTempFolder());
			long dataFree = _nativeUtilities.GetAvailableFreeSpace(dataRoot);
			long tempFree = _nativeUtilities.GetAvailableFreeSpace(tempRoot);
			bool isLow = dataFree < MinFreeDiskSpace || tempFree < MinFreeDiskSpace;
			if (isLow)
			{
				Logger.Debug(
					LogFormatter.Format(
						Decode("", "ä)ÚÎ:Ä") +
						dataRoot +
						Decode("?:", "\u007fm") +
						string.Format("{0:N0}", dataFree) +
						Decode("", "Â3\u0012³¨e¡") +
						tempRoot +
						Decode("\u0081\u0094", "Bo\u008CoJ4\u000C»·5\u0083v") +
						string.Format("{0:N0}", tempFree) +
						Decode("i2.*\0\u001FS\u001B÷éæúüÆÇ×\u0097", "Os\\ZH;)\0º\u0081b¬ \u0003\b-"),
						Array.Empty<object>()),
					1112);
			}

			return isLow;
		}

		/// <summary>
		/// Rates free space against the remote delta size. On one shared drive it needs at least 5×
		/// the size for Plenty and 2.2× for Low. On separate drives both need 2.5× for Plenty and
		/// 1.25× for Low. For example, a 400 MB delta with 1.5 GB free on one drive fails 2.0 GB,
		/// passes 880 MB and gives Low.
		/// </summary>
		private DiskSpaceStatus CheckDiskSpace(SyncJob job)
		{
			string dataRoot = Path.GetPathRoot(_appFolders.GetDataFolder());
			string tempRoot = Path.GetPathRoot(_paths.GetTempFolder());
			long dataFree = _nativeUtilities.GetAvailableFreeSpace(dataRoot);
			long tempFree = _nativeUtilities.GetAvailableFreeSpace(tempRoot);
			long required = job.RemoteDeltaSize;
			Logger.Debug(
				LogFormatter.Format(
					Decode("", "Æ\u001Bê\u000E½Ö") +
					string.Format("{0:N0}", required) +
					Decode("", "I}$@X\u0012¢") +
					dataRoot +
					Decode("`s", "ú÷öb,") +
					string.Format("{0:N0}", dataFree) +
					Decode("", "óØß¡{.$,§¢") +
					tempRoot +
					Decode("¥°", "3jõõî") +
					string.Format("{0:N0}", tempFree) +
					Decode("", "÷C+þß,!*-.."),
					Array.Empty<object>()),
				1127);
			// A second query that returns zero free bytes is treated as Unknown, which lets the
			// download proceed without a prompt.
			if (_nativeUtilities.GetAvailableFreeSpace(dataRoot) == 0L)
			{
				Logger.Warn(
					LogFormatter.Format(
						Decode(
							"ÊòóÍÍË\u0096É«ë\u00A0¼\u0094\u0095\u0087\u0090\u008Aa+tkEB\u000EFL\")4v\u007F/\u0019T\u000Cëåü·üÀ\u008CÒÉ²½¢³¹Ä\u009F\u009A\u009Csm/\u007Fn\u0004N\\V5 &u/\u0013\u000B\u0012\u001D_çûõòÎÈÒÛÛë",
							"\u0080\u0006¯V`|µM"),
						Array.Empty<object>()),
					1131);
				return DiskSpaceStatus.Unknown;
			}

			if (dataRoot == tempRoot)
			{
				if (dataFree >= required * 5L)
				{
					return DiskSpaceStatus.Plenty;
				}

				if (dataFree >= required * 2.2)
				{
					return DiskSpaceStatus.Low;
				}

				return DiskSpaceStatus.Critical;
			}

			// With separate drives, data at 1.2 GB and temp at 600 MB for a 400 MB delta fail the
			// 1 GB test on temp, but both pass 500 MB, which gives Low.
			if (dataFree >= required * 2.5 && tempFree >= required * 2.5)
			{
				return DiskSpaceStatus.Plenty;
			}

			if (dataFree >= required * 1.25 && tempFree >= required * 1.25)
			{
				return DiskSpaceStatus.Low;
			}

			return DiskSpaceStatus.Critical;
		}

		/// <summary>
		/// Builds a seed from the sum of the key's first four characters. Each character of the
		/// text is then XORed with (seed + 7 × index) mod 255, and the results are returned as a
		/// new string.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}
	}
}
