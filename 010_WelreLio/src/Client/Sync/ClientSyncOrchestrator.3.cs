/*
 * Drives a peer sync job through a fixed chain of steps: negotiation, creating and uploading the
 * local delta, waiting for and downloading the remote delta, merging locally, waiting for the
 * remote merge, committing sync points and finalizing. RequestSync and a background polling loop
 * create jobs or pick them from the job repository. RunStep marks a job active and runs its
 * current step on a worker task; each step calls the next one directly, so that single task
 * carries the job to its end. State changes go through SetState under _jobLock, and completion,
 * refusal and failure all go through FinishJob, which deletes the job and releases the brain lock
 * taken in Negotiate. Transient API failures are retried with capped exponential backoff, and
 * other failures end in FailJob, which decides whether to show an error dialog.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client.Settings;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Api;
using WelreLio.Core.DataExchange;
using WelreLio.Core.IO;
using WelreLio.Core.Locking;
using WelreLio.Core.Model;
using WelreLio.Core.Services;
using WelreLio.Core.Storage;
using WelreLio.Graphics;
// Join: the app's paths are the start's storage paths (014 __xx___xxxx__xx___xxx_x, registered by the core registration).
using AppPaths = WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.StoragePaths;
// Join: the exchange log's levels are the data exchange logger's message types; the peer key is made by the utilities' GuidHelper;
// the peer's last sync time is the client brain's (WelreLio.Shared.Sync).
using ExchangeLogLevel = WelreLio.Core.DataExchange.LogMessageType;
using GuidHelper = WelreLio.Utilities.GuidHelper;
using WelreLio.Shared.Sync;
using static System.Math;

namespace WelreLio.Client.Sync
{
	public sealed partial class ClientSyncOrchestrator : WelreLio.Client.ClientSync.IClientSyncOrchestrator
	{
		/// <summary>
		/// Overall progress percentages, from 0 to 100, reported for each step; SetState and
		/// ReportStatus pass them as the job-level progress.
		/// </summary>
		private const int ProgressNegotiating = 0; //Negotiating
		private const int ProgressCreatingLocalDelta = 5; //Creating local delta
		private const int ProgressUploadingLocalDelta = 20; //Uploading local delta
		private const int ProgressWaitingForRemoteDelta = 35; //Waiting for remote delta
		private const int ProgressDownloadingRemoteDelta = 50; //Downloading remote delta
		private const int ProgressMergingLocally = 65; //Merging locally
		private const int ProgressWaitingForRemoteMerge = 80; //Waiting for remote merge
		private const int ProgressCommittingSyncPoints = 95; //Committing sync points
		/// <summary>
		/// Upper bound on the retry backoff in ShouldRetry: 2^attempt seconds is capped here, so
		/// attempt 5 and every later attempt waits 32 seconds plus jitter.
		/// </summary>
		private const int MaxBackoffSeconds = 32;
		/// <summary>
		/// Serves as the attempt limit of every retry loop, as the pause in milliseconds between
		/// deleting and recreating a job in RequestSync, and as the factor that turns a byte ratio
		/// into a percentage.
		/// </summary>
		private const int OneHundred = 100;
		/// <summary>
		/// Threshold of one billion bytes; IsDiskSpaceLow reports low space when either the app
		/// data root or the sync data root has less than this.
		/// </summary>
		private const int MinFreeSpaceBytes = 1000000000;

		private static readonly ILogger Log = LogManager.GetLogger(Decode("WbtZmGDZ\u0015\u0001%920\u0011B \u0003ïë¡ÕñÍÎÜÍ\u0093¾\u00A0¶\u0093\u0091\u0089\u0099\u009Dss|thLX", "\u0005zS0M\u000Cx\u0019ê4"));

		/// <summary>
		/// Both callbacks are set only by Initialize. RequestSync refuses to run while
		/// _isSyncAllowed is null, and FailJob offers the settings button only when
		/// _openSyncSettings is set.
		/// </summary>
		private Func<bool> _isSyncAllowed;
		private Action<Guid> _openSyncSettings;
		private readonly ClientHost _host;
		private readonly SyncSettings _syncSettings;
		private readonly SyncJobRepository _jobRepository;
		private readonly SyncNegotiator _negotiator;
		private readonly DeltaEngine _deltaEngine;
		private readonly SyncApiClient _apiClient;
		private readonly SyncFolders _syncFolders;
		private readonly ISyncDataStore _syncDataStore;
		private readonly SyncUserInterface _userInterface;
		private readonly BrainSessions _brainSessions;
		private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
		private readonly IGraphicsManager _graphicsManager;
		private readonly IClientLogic _clientLogic;
		private readonly BrainLockManager _lockManager;
		private readonly AppPaths _appPaths;
		private readonly INativeCoreUtilities _nativeCoreUtilities;
		private readonly IDataExchangeLogger _exchangeLogger;

		/// <summary>
		/// SetState raises JobStatusChanged on every state change, and ReportStatus raises it in
		/// headless mode. RunStep raises JobStarted and FinishJob raises JobFinished.
		/// </summary>
		public event EventHandler<SyncJobStatusEventArgs> JobStatusChanged;
		public event EventHandler<OpenThoughtEventArgs> OpenThoughtRequested;
		public event EventHandler<SyncJobEventArgs> JobStarted;
		public event EventHandler<SyncJobEventArgs> JobFinished;

		/// <summary>
		/// Guards job repository transitions, the active-flag checks that decide whether a new job
		/// may start, and _pendingNavigations. RequestSync releases it while its resume dialog is
		/// open.
		/// </summary>
		private readonly object _jobLock = new object();
		/// <summary>
		/// Source of the 0–799 ms jitter added to each retry delay.
		/// </summary>
		private readonly Random _random = new Random();
		/// <summary>
		/// Holds the last user-facing failure message per peer key. FailJob uses it to keep
		/// repeated dialogs away from automatic jobs, and successful or refused runs remove the
		/// entry.
		/// </summary>
		private readonly Dictionary<Guid, string> _lastErrors = new();
		/// <summary>
		/// Thoughts to offer opening after a sync, matched by brain and peer. RequestSync adds them
		/// and FinalizeJob consumes them; because this is a set, identical entries collapse into
		/// one.
		/// </summary>
		private readonly HashSet<PendingNavigation> _pendingNavigations = new HashSet<PendingNavigation>();
		private readonly object _errorDialogLock = new object();
		/// <summary>
		/// Peer keys that currently have an error dialog open, guarded by _errorDialogLock. While a
		/// key is in this set, RequestSync ignores new requests for that peer.
		/// </summary>
		private readonly HashSet<Guid> _peersShowingError = new HashSet<Guid>();
		/// <summary>
		/// A subdirectory of the jobs directory counts as job data if it holds any of these files
		/// or folders; CleanUpJobs only deletes directories that match.
		/// </summary>
		private string[] _jobMarkerFiles = new string[] { PeerFileNames.ContainerFile, PeerFileNames.DatabaseFile };
		private string[] _jobMarkerFolders = new string[] { BrainDirectoryNames.Databases, BrainDirectoryNames.ExtraFiles, BrainDirectoryNames.PeerToPeer, BrainDirectoryNames.ContainerJobQueue, BrainDirectoryNames.Peers };

		/// <summary>
		/// Stores the collaborators and creates the exchange logger used for per-job entries;
		/// loading jobs and starting the polling loop are left to Initialize.
		/// </summary>
		public ClientSyncOrchestrator(ClientHost host, SyncSettings syncSettings, SyncJobRepository jobRepository, SyncNegotiator negotiator, DeltaEngine deltaEngine, SyncApiClient apiClient, SyncFolders syncFolders, ISyncDataStore syncDataStore, SyncUserInterface userInterface, BrainSessions brainSessions, IBrainFilePathResolverFactory filePathResolverFactory, IGraphicsManager graphicsManager, IClientLogic clientLogic, BrainLockManager lockManager, AppPaths appPaths, IDataExchangeLoggerProvider exchangeLoggerProvider, INativeCoreUtilities nativeCoreUtilities)
		{
			_host = host;
			_syncSettings = syncSettings;
			_jobRepository = jobRepository;
			_negotiator = negotiator;
			_deltaEngine = deltaEngine;
			_apiClient = apiClient;
			_syncFolders = syncFolders;
			_syncDataStore = syncDataStore;
			_userInterface = userInterface;
			_brainSessions = brainSessions;
			_filePathResolverFactory = filePathResolverFactory;
			_graphicsManager = graphicsManager;
			_clientLogic = clientLogic;
			_lockManager = lockManager;
			_appPaths = appPaths;
			_nativeCoreUtilities = nativeCoreUtilities;
			_exchangeLogger = exchangeLoggerProvider.CreateLogger(Decode("+îèÖéÃÀÞ\u0099ý©¥¶´\u0095Æ¼\u008F\u0093f\"PvHMABn=%1\u0016\u0012\u0004\u0006\u0010\u000F÷øðìðÔ", "5\u008D\u0096&r©"));
		}

		/// <summary>
		/// Must run before RequestSync. Under _jobLock it loads the stored jobs and clears
		/// leftovers from the previous run, then starts the endless pending-job loop on a pool
		/// thread.
		/// </summary>
		public void Initialize(Func<bool> isSyncAllowed, Action<Guid> openSyncSettings)
		{
			_isSyncAllowed = isSyncAllowed;
			_openSyncSettings = openSyncSettings;
			lock (_jobLock)
			{
				_jobRepository.Load();
				// A concurrency conflict during cleanup resets the repository, and cleanup then
				// runs once more on the reset state. A second conflict propagates out of
				// Initialize.
				try
				{
					CleanUpJobs();
				}
				catch (DbUpdateConcurrencyException)
				{
					Log.Error(LogText.Format(Decode("ò×Ñ¥¸¦©\u0087\u0087\u0093\u008EÞcuw~R]YXPe;;?\u000FH\u001A\u0006\u0019åÿû÷Ç\u0087ÜÀÒ\u00AD£¿¿ÿ\u008C\u0082\u0096\u0088-*PlkC@DO+'7w*\nL\u0015\u0013ù¦¡¸", "=çw\u0015tÄR"), Array.Empty<object>()), 178);
					_jobRepository.Reset();
					Log.Info(LogText.Format(Decode("5\u0011íîüíóÞÀÖö¬¨¢ø«\u0087\u008F\u0098\u009E#bpk?DHQUb;55+\u000C\0\u0007T¯¦", ""), Array.Empty<object>()), 181);
					CleanUpJobs();
				}
			}
			// Started after the lock is released, so the loop's first pass can take _jobLock.
			Task.Run(() => ProcessPendingJobs());
		}

		/// <summary>
		/// Brings the stored jobs back to a restartable state at startup. No job can still be
		/// running at that point, so every job's brain lock is reset and every job is marked
		/// inactive. Returns the jobs that were flagged active, which are the runs that were
		/// interrupted.
		/// </summary>
		private List<SyncJob> CleanUpJobs()
		{
			List<SyncJob> jobs = _jobRepository.GetAll();
			foreach (SyncJob job in jobs)
			{
				_lockManager.ResetLock(job.Brain);
			}
			// Create does nothing when the directory already exists, so GetDirectories below
			// always has a root to list.
			DirectoryInfo jobsDirectory = new DirectoryInfo(_syncSettings.JobsDirectory);
			jobsDirectory.Create();
			foreach (DirectoryInfo subDirectory in jobsDirectory.GetDirectories())
			{
				bool looksLikeJob = _jobMarkerFiles.Any(file => File.Exists(Path.Combine(subDirectory.FullName, file)))
					|| _jobMarkerFolders.Any(folder => Directory.Exists(Path.Combine(subDirectory.FullName, folder)));
				// Only job-like directories with no matching stored job are removed; unrelated
				// folders and the directories of known jobs are kept.
				if (looksLikeJob && !jobs.Any(job => _syncFolders.GetJobDirectory(job.Id) == subDirectory.FullName))
				{
					try
					{
						subDirectory.Delete(true);
					}
					catch (Exception ex)
					{
						Log.Error(LogText.Format(Decode("ÆãæöÅ\u0088ÁÙÉä¯·µ\u0085\u0093\u008BÕ\u008BkyypN@\u000EQU1/2,0\u0014\u0014T ", "QÉúoÆò©\r") + subDirectory.FullName + Decode("dzg", "¦î×Ëám[\\Å£\u000E\u0084\u000C\u0013") + $"{ex}", Array.Empty<object>()), 231);
					}
				}
			}
			// Evaluated with ToList before the flags are cleared below; otherwise the active jobs
			// could no longer be told apart.
			List<SyncJob> interruptedJobs = jobs.Where(job => job.IsActive).ToList();
			foreach (SyncJob job in jobs)
			{
				_jobRepository.SetActive(job, false);
			}
			Log.Info(LogText.Format(Decode("VndpEPdZ^0\u000B%\u000B+\u0007\u001F\0\u000Eò©ãâýÆÉÖÞ¤¬áö\u0089\u008C\u008E\u0080\u009C!i}s=", "\u0082úÛªmZ(") + $"{interruptedJobs.Count}" + Decode("", "\u000C\u0098æW\u0014") + $"{jobs.Count}" + Decode("°ãñÑÍß\u009A«§\u00AD¥ó", ""), Array.Empty<object>()), 241);
			return interruptedJobs;
		}

		/// <summary>
		/// Removes the job's stored files unless DataExchangeOptions.KeepJobData is set. Failures
		/// are logged and swallowed, so a job that ends still completes its cleanup path.
		/// </summary>
		private void DeleteJobData(SyncJob job)
		{
			if (DataExchangeOptions.KeepJobData)
			{
				return;
			}
			try
			{
				_syncDataStore.DeleteJob(job.Id);
			}
			catch (Exception ex)
			{
				Log.Error(LogText.Format(Decode("", "") + $"{job.Id}" + Decode("\u0085åÆ", "ó>0v¨ÆN};\u0099") + $"{ex}", Array.Empty<object>()), 256);
			}
		}

		/// <summary>
		/// Returns value unchanged when key has fewer than four characters. Otherwise the seed is
		/// the sum of the first four key characters, truncated to 16 bits, and character i is XORed
		/// with (seed + 7i) % 255; the modulo binds tighter than the XOR. For example, the key
		/// "abcd" gives seed 394, so index 0 uses 139 and index 1 uses 146. Applying the same key
		/// twice restores the input.
		/// </summary>
		private static string Decode(string value, string key)
		{
			if (key.Length < 4) return value;
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Runs forever on the task started by Initialize and polls every 500 ms. It starts a
		/// Pending job only when no job is active. RunStep marks the chosen job active before
		/// returning, so queued jobs start one at a time.
		/// </summary>
		private void ProcessPendingJobs()
		{
			while (true)
			{
				lock (_jobLock)
				{
					List<SyncJob> jobs = _jobRepository.GetAll();
					if (!jobs.Any(job => job.IsActive))
					{
						// Picks the first Pending job in the repository's order.
						SyncJob pendingJob = jobs.FirstOrDefault(job => job.State == SyncJobState.Pending);
						if (pendingJob != null)
						{
							SetState(pendingJob, SyncJobState.Negotiating, ProgressNegotiating);
							RunStep(Negotiate, pendingJob);
						}
					}
				}
				Thread.Sleep(500);
			}
		}

		/// <summary>
		/// Returns the repository's list directly, without taking _jobLock.
		/// </summary>
		public List<SyncJob> GetJobs()
		{
			return _jobRepository.GetAll();
		}

		/// <summary>
		/// Starts, queues, resumes or restarts the job for a peer. Pull requests and peers listed
		/// in BackgroundSyncPeers skip the sync-allowed check. A new job starts at once unless
		/// another job is active, in which case it waits as Pending for the polling loop. An
		/// existing inactive job is resumed or restarted, and an existing active job is left alone.
		/// </summary>
		public void RequestSync(SyncPeer peer, bool silent, bool userInitiated, Guid? thoughtId = default)
		{
			// Initialize has not run yet.
			if (_isSyncAllowed == null)
			{
				Log.Error(LogText.Format(Decode("ÂòïÐÉÀÎ¤¬ï¥¤\u008A\u0088Ò\u009Bdn`dx\u0004B\\P4./95\u0019\u000FQ\u0017\u0019¦ÎøòÇÇÄäÇ«¯\u009C¨\u0082\u0080\u008A\u0085\u0089wmguS", "\u0093¬\u001E2¿7`q"), Array.Empty<object>()), 293);
				return;
			}
			lock (_errorDialogLock)
			{
				// A peer whose error dialog is still open is skipped, so a failing sync cannot be
				// requested again until the user closes the dialog.
				Guid peerKey = GuidHelper.Combine(peer.BrainId, peer.PeerId.ToString());
				if (_peersShowingError.Contains(peerKey))
				{
					Log.Info(LogText.Format(Decode("éª¡¿¦´\u008A\u008CÒ\u008Axfl6rB\u000BpK!. u", "ç\u008FrÐöâýò") + $"{peer.BrainId}" + Decode("ñ¾°\u0094Í¡\u0088fx1", "") + $"{peer.PeerId}" + Decode("", "è¸ßÔ&ûj"), Array.Empty<object>()), 303);
					return;
				}
			}
			lock (_jobLock)
			{
				if (peer.Direction != SyncDirection.Pull && !_isSyncAllowed() && !BackgroundSyncPeers.Contains(peer.BrainId, peer.PeerId))
				{
					return;
				}
				// An explicit thought id takes precedence; a Pull without one falls back to the
				// peer's own ThoughtId. FinalizeJob later looks up this entry to offer navigation.
				if (thoughtId.HasValue && thoughtId.Value != Guid.Empty)
				{
					_pendingNavigations.Add(new PendingNavigation(peer.BrainId, peer.PeerId, thoughtId.Value, peer.Name));
				}
				else if (peer.Direction == SyncDirection.Pull)
				{
					_pendingNavigations.Add(new PendingNavigation(peer.BrainId, peer.PeerId, peer.ThoughtId, peer.Name));
				}
				// Measured before TryCreate, so the job being requested is not counted.
				bool anyJobActive = _jobRepository.GetAll().Any(job => job.IsActive);
				SyncJob existingJob;
				// TryCreate returns true with a fresh job in existingJob, or false with the job
				// already stored for this peer.
				if (_jobRepository.TryCreate(peer, peer.Direction, silent, userInitiated, out existingJob))
				{
					if (anyJobActive)
					{
						SetState(existingJob, SyncJobState.Pending, 0);
						return;
					}
					SetState(existingJob, SyncJobState.Negotiating, ProgressNegotiating);
					RunStep(Negotiate, existingJob);
					return;
				}
				// The stored job is inactive, left over from an interrupted run or waiting as
				// Pending.
				if (!existingJob.IsActive)
				{
					if (existingJob.State == SyncJobState.Unknown)
					{
						Log.Error(LogText.Format(Decode("¬\u009A\u0094`bgIXFL|R&k:8\u0004G\u000F\u001B\\êäçùóÏÉ\u0094È¶¨¤¢\u00ADÅ\u008D\u009D\u009E\"~y{r\u0005NV\u001A3-<\"<\u0016\u001F\u0017\u001D®§ÌçýÊÄ\u0091\u009F", "\u0002r\u009FÛòM") + peer.Name + Decode("æèç", "") + $"{peer.BrainId}" + Decode("#", "É¥\u001D}®Ë\u0015^¿U"), Array.Empty<object>()), 346);
					}
					bool resume;
					// Pending and Unknown jobs are restarted, background peers restart without
					// asking, silent requests resume without asking, and in every other case the
					// user chooses.
					if (existingJob.State == SyncJobState.Pending || existingJob.State == SyncJobState.Unknown)
					{
						resume = false;
					}
					else if (BackgroundSyncPeers.Contains(peer.BrainId, peer.PeerId))
					{
						resume = false;
					}
					else if (silent)
					{
						resume = true;
					}
					else
					{
						string resumeButton = Localization.GetText(Decode("¢\u0081nd GyP_\\]{/,84\u0005", "\u009A{\u008FL_½t"), 2, false);
						string restartButton = Localization.GetText(Decode("Ñðþô°÷ÉÀÏ¬\u00AD\u008B¿¼\u0088\u0084\u0095", "+KBÉc\u008E"), 3, false);
						string answer;
						// The job lock is released while the dialog waits for the user.
						Monitor.Exit(_jobLock);
						try
						{
							answer = _userInterface.Ask(Localization.GetText(Decode("M\\BP\u0014\u0013-<#0\u0001/\u001B\u0018ìèé", "X\u008C´\u0084»ÃIù©"), 0, false), Localization.GetText(Decode("", "<\u0013\u00AD\u008A\t"), 1, false), new string[] { resumeButton, restartButton });
						}
						finally
						{
							Monitor.Enter(_jobLock);
						}
						// The stored job may have changed while the lock was released.
						SyncJob currentJob = _jobRepository.Find(peer);
						// Aborts if, while the dialog was open, the job was deleted, replaced by
						// one with a different id, or started by another caller.
						if (currentJob == null || currentJob.Id != existingJob.Id || currentJob.IsActive)
						{
							return;
						}
						// Recomputed because other jobs may have started or ended while the dialog
						// was open.
						anyJobActive = _jobRepository.GetAll().Any(job => job.IsActive);
						if (answer == resumeButton)
						{
							resume = true;
						}
						else if (answer == restartButton)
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
						// Maps the stored state to the step that continues it. A state with no
						// case here, such as Finished, leaves step null.
						Action<SyncJob> step = null;
						switch (existingJob.State)
						{
							case SyncJobState.Negotiating:
								step = Negotiate;
								break;
							case SyncJobState.CreatingLocalDelta:
								step = CreateLocalDelta;
								break;
							case SyncJobState.UploadingLocalDelta:
								step = UploadLocalDelta;
								break;
							case SyncJobState.WaitingForRemoteDelta:
								step = WaitForRemoteDelta;
								break;
							case SyncJobState.DownloadingRemoteDelta:
								step = DownloadRemoteDelta;
								break;
							case SyncJobState.MergingLocally:
								step = MergeLocally;
								break;
							case SyncJobState.WaitingForRemoteMerge:
								step = WaitForRemoteMerge;
								break;
							case SyncJobState.CommittingSyncPoints:
								step = CommitSyncPoints;
								break;
							case SyncJobState.Finalizing:
								step = FinalizeJob;
								break;
						}
						// Resuming is not queued: the job stays stored, inactive and in its
						// current state, and a later request can resume it.
						if (step != null && anyJobActive)
						{
							_exchangeLogger.Write(ExchangeLogLevel.Info, existingJob, $"Resume deferred ({existingJob.State}). Another sync is running.", 342);
							return;
						}
						if (step != null)
						{
							_exchangeLogger.Write(ExchangeLogLevel.Info, existingJob, Decode("/áøçôÉÉÉ\u0095\u0094", "e§µº9×7R\u009D.ä¨\u0088") + $"{existingJob.State}" + Decode("÷", "è\u000BÄ&"), 434);
							// Resets the status display to 0 % before the resumed step reports its
							// own progress.
							ReportStatus(existingJob, Localization.GetText(Decode(":\t\u0019\u001D«ÞöéÔÅÆØÚ", "±XïoW\u0001úYgG\u0001"), 0, false), SyncStatus.StatusKind.Running, ProgressMode.Determinate, 0, ProgressMode.Indeterminate, -1);
							RunStep(step, existingJob);
							return;
						}
						// A stored state that no step can continue is discarded.
						_exchangeLogger.Write(ExchangeLogLevel.Warning, existingJob, Decode("", "%Ã.\u00AD\u0085¬yÁ") + $"{existingJob.State}" + Decode("", "\u001C¹¹Ä\u0011º¾m'ò"), 442);
						_jobRepository.Delete(existingJob);
						return;
					}
					// To restart, the old job is deleted and a new one is created for the same
					// peer, with a short pause in between. If creation fails after the deletion,
					// RequestSync throws.
					_exchangeLogger.Write(ExchangeLogLevel.Info, existingJob, Decode("_qhVHBCW++", "¨Þô\u0090Ç]\u000Bé"), 449);
					_jobRepository.Delete(existingJob);
					Thread.Sleep(OneHundred);
					SyncJob newJob;
					if (!_jobRepository.TryCreate(peer, peer.Direction, silent, userInitiated, out newJob))
					{
						throw new Exception(Decode("", "þgÛ¢yL"));
					}
					if (anyJobActive)
					{
						SetState(newJob, SyncJobState.Pending, 0);
						return;
					}
					SetState(newJob, SyncJobState.Negotiating, ProgressNegotiating);
					RunStep(Negotiate, newJob);
					return;
				}
				// The peer's job is already running; a non-silent request only adds a log entry.
				if (!silent)
				{
					_exchangeLogger.Write(ExchangeLogLevel.Info, existingJob, Decode("", "0\u0094»^ÝòÜ\u007F"), 479);
				}
			}
		}

		/// <summary>
		/// True only when a job exists for the peer and is flagged active; a Pending job reads as
		/// false.
		/// </summary>
		public bool IsSyncing(SyncPeer peer)
		{
			lock (_jobLock)
			{
				return _jobRepository.Find(peer)?.IsActive ?? false;
			}
		}

		public PeerSyncInfo GetPeerSyncInfo(SyncPeer peer)
		{
			return _negotiator.GetPeerInfo(peer);
		}

		/// <summary>
		/// Marks the job active and raises JobStarted only when the job is not already active, then
		/// runs the step on a pool task. Because each step calls its successor directly, this one
		/// task carries the job to its end, and an exception from any later step lands in these
		/// catch blocks.
		/// </summary>
		private void RunStep(Action<SyncJob> step, SyncJob job)
		{
			if (!job.IsActive)
			{
				JobStarted?.Invoke(this, new SyncJobEventArgs(job));
				_jobRepository.SetActive(job, true);
			}
			Task.Run(() =>
			{
				try
				{
					step(job);
				}
				catch (NotEnoughDiskSpaceException ex)
				{
					// Reports the required size in millions of bytes with one decimal, formatted
					// with N1: a RequiredBytes value of 2,345,678,901 becomes 2,345.7.
					FailJob(job, Decode("¸}ovjUA@X\u0007d", "Zz*þKkpM®\u0018ó\n") + $"{ex}", Localization.GetText(Decode("", "n\u0099ØäØ¬\n\u008A®"), new string[] { $"{ex.RequiredBytes / 1e6f:N1}" + Decode("³×ã", "º?þ\u009A\u009D8\u0097r©Å1ç«;") }), ex, true);
				}
				catch (Exception ex)
				{
					// Any other exception fails the job with a generic message and keeps the
					// exception, so FailJob offers to report it.
					FailJob(job, Decode("öÂ¢\u00AD¿¢´\u008B\u0085ÈÙ", "'\u0088Å>óXG") + $"{ex}", Localization.GetText(Decode("", "\u009D±Ìðßl$%"), 1, false), ex, true);
				}
			});
		}

		/// <summary>
		/// Every call in this file holds _jobLock. The event carries the overall progress with an
		/// indeterminate detail bar. State and direction are cast by numeric value, so SyncJobState
		/// has to stay aligned with ClientSyncJobStatus, and the direction with SyncJobType.
		/// </summary>
		private void SetState(SyncJob job, SyncJobState state, int progress)
		{
			_jobRepository.SetState(job, state);
			_exchangeLogger.Write(ExchangeLogLevel.Info, job, Decode("", "") + $"{state}", 530);
			JobStatusChanged?.Invoke(this, new SyncJobStatusEventArgs(job.Id, job.BrainId, (ClientSyncJobStatus)state, progress, (NotificationProgressIndicator)ProgressMode.Indeterminate, -1, (SyncJobType)job.Direction));
		}

		/// <summary>
		/// Automatic jobs show nothing until negotiation has stored its data. On headless hosts a
		/// JobStatusChanged event carries the job's stored state instead of the message. Otherwise
		/// the UI status is replaced, and the transfer indicator is on only while the job is
		/// uploading or downloading.
		/// </summary>
		private void ReportStatus(SyncJob job, string message, SyncStatus.StatusKind kind, ProgressMode progressMode, int progress, ProgressMode detailProgressMode, int detailProgress)
		{
			if (job.IsAutomatic && job.Negotiation == null)
			{
				return;
			}
			if (_host.Mode == HostMode.Headless)
			{
				JobStatusChanged?.Invoke(this, new SyncJobStatusEventArgs(job.Id, job.BrainId, (ClientSyncJobStatus)job.State, progress, (NotificationProgressIndicator)detailProgressMode, detailProgress, (SyncJobType)job.Direction));
				return;
			}
			SyncStatus status = SyncStatus.Create(message, job.BrainId, job.PeerId, kind, progressMode);
			status.JobId = job.Id;
			status.Progress = progress;
			status.DetailProgressMode = detailProgressMode;
			status.DetailProgress = detailProgress;
			_userInterface.UpdateStatus(status);
			bool transferring = job.State == SyncJobState.DownloadingRemoteDelta || job.State == SyncJobState.UploadingLocalDelta;
			_userInterface.SetTransferring(job.Id, transferring);
		}

		/// <summary>
		/// Ends a job on failure: it may count the failure, then finishes and deletes the job, then
		/// decides whether to show a dialog. The dialog runs on its own task so the failing step
		/// returns at once, and while the dialog is open the peer stays in _peersShowingError.
		/// </summary>
		private void FailJob(SyncJob job, string logMessage, string userMessage, Exception exception, bool countFailure)
		{
			_exchangeLogger.Write(ExchangeLogLevel.Info, job, Decode("", "T\u009B GÂ\u0001") + logMessage, 563);
			bool isPull = job.RequestedDirection == SyncDirection.Pull;
			// Pull jobs and temporary brains never raise the peer's failure count.
			if (countFailure)
			{
				if (!job.Brain.IsTemporary && !isPull)
				{
					_clientLogic.UpdatePeerState(job.Brain, state =>
					{
						state.FailureCount++;
					});
				}
			}
			// When disk space is low, a missing message or one particular localized message is
			// replaced by another localized text, and the exception is dropped. The dialog below
			// then takes a plain branch instead of offering an error report.
			if (IsDiskSpaceLow(job) && exception != null)
			{
				if (userMessage == null || userMessage == Localization.GetText(Decode("o:$2v\u001A\u0014\u001F\u001B\tÆàñûñÂ", "RJß¿¨"), 1, false))
				{
					Log.Error(LogText.Format(Decode("\u0084§\u008B\u008FÓ\u009Cc`|rz\u0005M]^a!;v1\u000B\u0004\u0019Yìîåð¼ÔÏ\u0091ÊÞ¨í»®\u0096É\u009F\u0091Þu}uxG\u0007\u0010xH >!3\u0005\u0001\u0001\u0011]áóñüÐÓÇÚÒã¢°¶»\u008A\u0084\u009A\u009C#~~8mC][I6i?\"*E\u0003\u0015Zòøîõø\u008A\u008BýË©\u00A0§»½\u008FÊ\u0094\u0080cb~auLD\u0011O^5wt", "ë\u0001\u0087ci°Ð") + $"{exception}", Array.Empty<object>()), 576);
					exception = null;
					userMessage = Localization.GetText(Decode("N]EQ\u0017\u00055<:.M&\u001E\u000F;ïþÿÈÒÈÓÒ", "¿\u0011Î}Kà"), 0, false);
				}
			}
			// Finishing happens before any dialog, so the brain lock is released and the job
			// deleted even while the user is still reading the message.
			FinishJob(job);
			ReportStatus(job, Localization.GetText(Decode("¨zdr6YGDX^&", "1.5gØ¢$\u008F"), 0, false), SyncStatus.StatusKind.Done, ProgressMode.None, -1, ProgressMode.None, -1);
			DeleteJobData(job);
			string firstQuietMessage = Localization.GetText(Decode("", "\u0015¼Ü´ãìM\u007F"), 0, false);
			string secondQuietMessage = Localization.GetText(Decode("\u0096µ½¹Ï\u00AD\u009D\u0084\u0092w\"GsLMk_[\". <\u000E\u0004\u000B&\u0014ìøå", "\u00052AMÞx\u001FÊ"), 0, false);
			// Two localized messages count as quiet; an automatic job that fails with either of
			// them shows no dialog.
			bool isQuietMessage = userMessage == firstQuietMessage || userMessage == secondQuietMessage;
			if (job.IsAutomatic)
			{
				// && binds tighter than ||, so an automatic job stays silent for a quiet message,
				// or when its message equals the last one stored for this peer.
				if (isQuietMessage || _lastErrors.ContainsKey(job.PeerKey) && _lastErrors[job.PeerKey] == userMessage)
				{
					_exchangeLogger.Write(ExchangeLogLevel.Info, job, Decode("¶\u0087\u009A\u008Ar`~p>KCGS'!,7)\r\u0004\u001CYïá®óýÊÆÄÊÚèí\u0095\u0088§", "C÷*\u0080~X[\u0080\u00ADE«\u0083 ¼"), 593);
					return;
				}
			}
			// Background peers never show failure dialogs, and their message is not recorded in
			// _lastErrors.
			if (BackgroundSyncPeers.Contains(job.BrainId, job.PeerId))
			{
				_exchangeLogger.Write(ExchangeLogLevel.Info, job, Decode("\u0011\"9'.\u000C\u0002\u0014ZïçûÿûÍÈÓÍ©¨\u00A0õ³\u0085Ê\u0097\u0099ik{gy\r\ndu}", "\u0011\"7×Æ5\t"), 597);
				return;
			}
			// Recorded before the dialog, so the next automatic failure with the same text stays
			// silent.
			_lastErrors[job.PeerKey] = userMessage;
			if (job.IsManual)
			{
				ReportStatus(job, "", SyncStatus.StatusKind.Failed, ProgressMode.None, -1, ProgressMode.None, -1);
			}
			// Added before the dialog task starts and removed in its finally block, so RequestSync
			// blocks this peer for as long as the dialog is open.
			lock (_errorDialogLock)
			{
				_peersShowingError.Add(job.PeerKey);
			}
			Task.Run(() =>
			{
				try
				{
					// With an exception, the user can send its text through ReportError. Without
					// one, a single specific message offers to open sync settings when the
					// callback exists, and any other message gets a one-button dialog.
					if (exception != null)
					{
						string message = userMessage + Environment.NewLine + Environment.NewLine + Localization.GetText(Decode("\\osG\u0005a\\.#\u000B'.\u000C\u0018#\u001D\u000Féÿà", ""), 0, false);
						string reportButton = Localization.GetText(Decode("5\u000Bñøüô\u008FûÊØÙ", ""), 0, false);
						if (_userInterface.Ask(Localization.GetText(Decode("\u0082¡±\u0085Ã±\u0089qec\\vGA[\\", "[îË»\u000Fv\u0008,ij"), 0, false), message, new string[] { reportButton, Localization.GetText(Decode("/\u0001\u000Föæþ¹ÝÄÂÐß\u00AD", ""), 0, false) }) == reportButton)
						{
							_apiClient.ReportError(job, exception.ToString());
							return;
						}
					}
					else if (userMessage == Localization.GetText(Decode("", "HQåð\u009Fêu"), 0, false) && _openSyncSettings != null)
					{
						string settingsButton = Localization.GetText(Decode("|08'5\u000FF =", ""), 0, false);
						if (_userInterface.Ask(Localization.GetText(Decode("9\u0008\u0016\u001C¨ÈæéÍÛôÞß©£´", "|\u008Eçwë\t2"), 0, false), userMessage, new string[] { settingsButton, Localization.GetText(Decode("&\u001E\u0006\rïé\u00A0ÖýÍÉÔÔ", "LÁ1%(Þ{"), 0, false) }) == settingsButton)
						{
							_openSyncSettings(job.BrainId);
							return;
						}
					}
					else
					{
						_userInterface.Ask(Localization.GetText(Decode("", ""), 0, false), userMessage, new string[] { Localization.GetText(Decode("", "µ*u}i\u0087£"), 0, false) });
					}
				}
				finally
				{
					lock (_errorDialogLock)
					{
						_peersShowingError.Remove(job.PeerKey);
					}
				}
			});
		}

		/// <summary>
		/// Used when all 100 attempts end without success. The failure is not counted against the
		/// peer and no exception is attached.
		/// </summary>
		private void FailAfterRetries(SyncJob job)
		{
			FailJob(job, Decode("gU.h\"73\u001DK\0\u001Côõçðï", "º+\u0084ÈF"), Localization.GetText(Decode("ÅäÊÈ\u009Cü²µ¡§ò¤\u008F\u009F\u009Drnm", "\u009CNXSg½\u000Fæ\n"), 0, false), null, false);
		}

		/// <summary>
		/// Handles a failed API result. A transient failure sleeps on the worker thread and returns
		/// true, so the caller loops; anything else fails the job and returns false. The delay is
		/// min(2^attempt, 32) seconds plus 0–799 ms: attempt 1 waits 2 s, attempt 3 waits 8 s, and
		/// from attempt 5 on each wait is 32 s. Across 100 attempts the waits add up to about 52
		/// minutes.
		/// </summary>
		private bool ShouldRetry<T>(SyncJob job, ApiResult<T> result, int attempt) where T : ApiResult<T>, new()
		{
			// The single error text, or empty when there is none. It becomes the log message and,
			// when not empty, the user message.
			string error = result.Errors.SingleOrDefault() ?? "";
			if (result.IsTransient)
			{
				int backoffSeconds = (int)Min(Pow(2, attempt), MaxBackoffSeconds);
				int jitter = _random.Next(0, 800);
				TimeSpan delay = TimeSpan.FromMilliseconds(backoffSeconds * 1000 + jitter);
				_exchangeLogger.Write(ExchangeLogLevel.Info, job, Decode("\0&o3/\u0016\u0004\0YïäíàîÑÏÕ\u0082\u009F", ")ÞDô©\u0083") + error + Decode("", "Ñ5³æÎ}¿ºù\u0099I\u0011") + $"{delay.TotalSeconds:0.00}" + Decode("", ""), 673);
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
				userMessage = Localization.GetText(Decode("\u009C¯³\u0087Å·\u008Bsg}8ZAEWK)$", "V»ý¿\u0085"), 0, false);
			}
			bool countFailure = false;
			// Only negotiation responses can count the failure, and only when CountsAsFailure is
			// set; other API failures never raise the peer's failure count.
			if ((object)result is NegotiationResponse negotiation)
			{
				countFailure = negotiation.CountsAsFailure;
			}
			FailJob(job, error, userMessage, null, countFailure);
			return false;
		}

		/// <summary>
		/// First step of a job. It resets and then takes the brain lock, which stays held through
		/// every later step until FinishJob releases it. An accepted negotiation is stored and
		/// sends Push and Both jobs to delta creation and Pull jobs to waiting for the remote
		/// delta. A refused negotiation ends the job as done without counting a failure.
		/// </summary>
		private void Negotiate(SyncJob job)
		{
			_lockManager.ResetLock(job.Brain);
			_lockManager.AcquireLock(job.Brain);
			ReportStatus(job, Localization.GetText(Decode(";\u0016\u0018\u001EªÂüðÔÎÏÙÕ¹£¿¿", ""), 0, false), SyncStatus.StatusKind.Running, ProgressMode.Determinate, ProgressNegotiating, ProgressMode.Indeterminate, -1);
			for (int attempt = 1; attempt <= OneHundred; attempt++)
			{
				NegotiationResponse response = _negotiator.Negotiate(job);
				if (response.IsSuccess())
				{
					if (response.Accepted)
					{
						lock (_jobLock)
						{
							// Stores the negotiation on the job; later steps and ReportStatus read
							// job.Negotiation.
							_jobRepository.ApplyNegotiation(job, response);
						}
						_exchangeLogger.Write(ExchangeLogLevel.Info, job, Decode("UxALCD\u001E15#?[H", "\u000F=wP0ÑÑ\u0085Õd") + $"{job.Brain.Kind}", 725);
						_exchangeLogger.Write(ExchangeLogLevel.Info, job, Decode("¤\u0087hn4o[YU\r\u001E", "") + $"{job.Direction}", 726);
						string additionalIds = string.Join(Decode("ðÃ", "ör\u008Eä¥ÁpC:\u0093"), job.Negotiation.AdditionalCommonSyncPointIds);
						_exchangeLogger.Write(ExchangeLogLevel.Info, job, FormattableString.Invariant($"Window Open: {job.Negotiation.WindowOpenDateTime:yyyy-MM-dd HH:mm:ss.fff}, Window Close: {job.Negotiation.WindowCloseDateTime:yyyy-MM-dd HH:mm:ss.fff}, Common SyncPoint: {job.Negotiation.CommonSyncPointId}, Additional Common SyncPoints: {additionalIds}"), 727);
						if (job.Direction == SyncDirection.Push || job.Direction == SyncDirection.Both)
						{
							lock (_jobLock)
							{
								SetState(job, SyncJobState.CreatingLocalDelta, ProgressCreatingLocalDelta);
							}
							CreateLocalDelta(job);
							return;
						}
						if (job.Direction == SyncDirection.Pull)
						{
							lock (_jobLock)
							{
								SetState(job, SyncJobState.WaitingForRemoteDelta, ProgressWaitingForRemoteDelta);
							}
							WaitForRemoteDelta(job);
							return;
						}
					}
					else
					{
						// Not accepted: the job finishes normally, the brain's sessions reload,
						// and the peer's last error is cleared.
						_exchangeLogger.Write(ExchangeLogLevel.Info, job, Decode("èÂ\u0094Øª¨¾°»\u0096Ì\u0087\u0095\"ziy}", ""), 750);
						FinishJob(job);
						ReportStatus(job, Localization.GetText(Decode("Ðóÿû±èÂ÷Ó£§·²\u00AD", "ß!ý\u0084s5õ"), 0, false), SyncStatus.StatusKind.Done, ProgressMode.None, -1, ProgressMode.None, -1);
						_brainSessions.Reload(job.Brain);
						if (_lastErrors.ContainsKey(job.PeerKey))
						{
							_lastErrors.Remove(job.PeerKey);
						}
					}
					return;
				}
				// Retries up to 100 attempts; for a non-transient failure, ShouldRetry has already
				// failed the job.
				if (!ShouldRetry<NegotiationResponse>(job, response, attempt))
				{
					return;
				}
			}
			FailAfterRetries(job);
		}

		/// <summary>
		/// Builds the local delta without retries. A blocked or invalid result is reported to the
		/// server and fails the job with the failure counted; otherwise the upload follows.
		/// </summary>
		private void CreateLocalDelta(SyncJob job)
		{
			ReportStatus(job, Localization.GetText(Decode("", "f#é_Ó\u0004ø\u0090Á¼|"), 0, false), SyncStatus.StatusKind.Running, ProgressMode.Determinate, ProgressCreatingLocalDelta, ProgressMode.Indeterminate, -1);
			DeltaCreationResult result = _deltaEngine.CreateLocalDelta(job);
			if (result.IsBlocked)
			{
				string reason = Decode("îÊÉ¯µºõ¿\u008C\u0084\u0085\u0099ii}5uM\\PTV\"m$:\u0016\u0001\u0003Y", "YúâtTÔZÊ");
				_apiClient.ReportError(job, reason);
				FailJob(job, reason, Localization.GetText(Decode("", "¦÷p¬î}å\u0085$áÞ\u0083"), 0, false), null, true);
				return;
			}
			if (result.IsInvalid)
			{
				string reason = Decode("\u001A\u001E\u001D\u001B\tö©óøðÑÍÚÔ²è£¹³\u0083Ë\u0082\u0098u`|8", "?Ü1\u0012Ë¿í`)ÎmSnF");
				_apiClient.ReportError(job, reason);
				FailJob(job, reason, Localization.GetText(Decode("", "A\u0084D¶\u0080×ÉÉµõ"), 0, false), null, true);
				return;
			}
			lock (_jobLock)
			{
				SetState(job, SyncJobState.UploadingLocalDelta, ProgressUploadingLocalDelta);
			}
			UploadLocalDelta(job);
		}

		/// <summary>
		/// Uploads the delta container from job.UploadedBytes onward, so a resumed job continues
		/// where it stopped. The callback persists each byte count under _jobLock before it updates
		/// the status. Detail progress is uploaded / total * 100 computed in decimal: 3,000,000 of
		/// 12,000,000 bytes gives 25.
		/// </summary>
		private void UploadLocalDelta(SyncJob job)
		{
			long totalBytes = _syncDataStore.GetFileSize(job.Id, SyncFileKind.Delta, PeerFileNames.ContainerFile);
			ReportStatus(job, Localization.GetText(Decode("", "@\u0082\u0015èêN\u000BÏk"), 0, false), SyncStatus.StatusKind.Running, ProgressMode.Determinate, ProgressUploadingLocalDelta, ProgressMode.Determinate, (int)((decimal)job.UploadedBytes / totalBytes * OneHundred));
			for (int attempt = 1; attempt <= OneHundred; attempt++)
			{
				ApiResponse response = _apiClient.UploadDelta(job, job.UploadedBytes, uploadedBytes =>
				{
					lock (_jobLock)
					{
						_jobRepository.SetUploadedBytes(job, uploadedBytes);
						_exchangeLogger.Write(ExchangeLogLevel.Info, job, Decode("ñÛÞÖ¡£«±ü", "Ó&¿êT\u0082") + $"{uploadedBytes:#,0}" + Decode("t4\u0004I", "à«Vq\u0086Þ:¥¿9") + $"{totalBytes:#,0}" + Decode("a*6\"8\u0017", ""), 827);
					}
					ReportStatus(job, Localization.GetText(Decode(".ýåñ·õ×ÂÚÝ§£¿¿", ""), 0, false), SyncStatus.StatusKind.Running, ProgressMode.Determinate, ProgressUploadingLocalDelta, ProgressMode.Determinate, (int)((decimal)job.UploadedBytes / totalBytes * OneHundred));
				});
				// After the upload, Both jobs go on to fetch the remote delta and Push jobs go
				// straight to waiting for the remote merge; any other direction just returns.
				if (response.IsSuccess())
				{
					if (job.Direction == SyncDirection.Both)
					{
						lock (_jobLock)
						{
							SetState(job, SyncJobState.WaitingForRemoteDelta, ProgressWaitingForRemoteDelta);
						}
						WaitForRemoteDelta(job);
						return;
					}
					if (job.Direction == SyncDirection.Push)
					{
						lock (_jobLock)
						{
							SetState(job, SyncJobState.WaitingForRemoteMerge, ProgressWaitingForRemoteMerge);
						}
						WaitForRemoteMerge(job);
					}
					return;
				}
				if (!ShouldRetry<ApiResponse>(job, response, attempt))
				{
					return;
				}
			}
			FailAfterRetries(job);
		}

		/// <summary>
		/// Polls until the remote side has produced its delta, then stores its size. The state
		/// moves to DownloadingRemoteDelta before the disk check, so an interrupted job resumes at
		/// the download.
		/// </summary>
		private void WaitForRemoteDelta(SyncJob job)
		{
			ReportStatus(job, Localization.GetText(Decode("¿\u008A\u0094a'@e{UMAS//\u001D30\u000B\u001F\u0017=áóï", "ñåå/\u0087XáuðºÉ\u0080é"), 0, false), SyncStatus.StatusKind.Running, ProgressMode.Determinate, ProgressWaitingForRemoteDelta, ProgressMode.Indeterminate, -1);
			for (int attempt = 1; attempt <= OneHundred; attempt++)
			{
				ApiItemResponse<long> response = _apiClient.WaitForRemoteDelta(job);
				if (response.IsSuccess())
				{
					lock (_jobLock)
					{
						_jobRepository.SetRemoteDeltaSize(job, response.Item);
						_exchangeLogger.Write(ExchangeLogLevel.Info, job, Decode("ÏÁÆÝÍ¥çª°°\u0097\u008BÑ\u009Boj~gyPYT\\\u001F*(:<\u0016\u0001P\u0004\u001Bñ¬çõ\u0081", "\tÆp]õ8â\u00ADí") + $"{response.Item:#,0}", 881);
						SetState(job, SyncJobState.DownloadingRemoteDelta, ProgressDownloadingRemoteDelta);
					}
					// Unknown is treated like Sufficient and proceeds. Low asks the user, and
					// choosing cancel ends the job as done without a failure. Insufficient shows a
					// message and ends the job the same way.
					switch (CheckDiskSpace(job))
					{
						case DiskSpaceStatus.Unknown:
						case DiskSpaceStatus.Sufficient:
							DownloadRemoteDelta(job);
							return;
						case DiskSpaceStatus.Low:
							Log.Error(LogText.Format(Decode("\u0014$&<\u000E\u0013\u0007\u0014\u0010ïó±ññÕØÒÝ«ª¹²°\u0091Ì\u0080\u008Em{qp{\u0005_C[\"-o93D\u000F\u001B\në©®ßóÁ\u0090\u0091", "\u0099êîÐº§\rÙj") + $"{job.Id}" + Decode("\u0083èÃÙÖ¨÷ô", "Ã\u0081=!") + $"{job.BrainId}", Array.Empty<object>()), 896);
							string title = Localization.GetText(Decode("", "%Î\u001DN¡þü"), 0, false);
							string message = Localization.GetText(Decode("2ãþçúÅÌ\u009EçÑ¶¿º¸\u008D\u008D¦\u0098\u008EpjusBAJXI\u0017;3:\u0005", "V[È\u0005©\u0090G=*R"), 0, false);
							string continueButton = Localization.GetText(Decode("\u00022:!3\rD5\u0017\u0008èáûúÆ", "{Ä¨W"), 0, false);
							string cancelButton = Localization.GetText(Decode("", "ßKøpõ\u0080\u009Cý>Àû\u000B"), 0, false);
							if (_userInterface.Ask(title, message, new string[] { continueButton, cancelButton }) == continueButton)
							{
								DownloadRemoteDelta(job);
								return;
							}
							FinishJob(job);
							ReportStatus(job, "", SyncStatus.StatusKind.Done, ProgressMode.None, -1, ProgressMode.None, -1);
							return;
						case DiskSpaceStatus.Insufficient:
							Log.Error(LogText.Format(Decode("", "") + $"{job.Id}" + Decode("[Àûñþð\u009F\u008C", "") + $"{job.BrainId}", Array.Empty<object>()), 913);
							_userInterface.ShowMessage(Localization.GetText(Decode(",\r\u001C\u0005\u001Cãî¼ÛÒÆÇÛõ°\u0088´±±\u0081¿\u0091\u008FqctnzB", "`×\u0086¢:\u009F®,hcèñÛ"), 0, false), Localization.GetText(Decode("s ? ;\u0006\rA?\u0013÷þôÿÉÄÇÐÒ·\u0099¡¹¼\u0083", "íäï{¾¸Ï\u001C"), 0, false));
							FinishJob(job);
							ReportStatus(job, "", SyncStatus.StatusKind.Done, ProgressMode.None, -1, ProgressMode.None, -1);
							return;
						// Any other value ends the job through FailAfterRetries.
						default:
							FailAfterRetries(job);
							return;
					}
				}
				if (!ShouldRetry<ApiItemResponse<long>>(job, response, attempt))
				{
					return;
				}
			}
			FailAfterRetries(job);
		}

		/// <summary>
		/// Follows the upload's resumable pattern, counting from job.DownloadedBytes against the
		/// stored remote delta size; success moves on to the local merge.
		/// </summary>
		private void DownloadRemoteDelta(SyncJob job)
		{
			ReportStatus(job, Localization.GetText(Decode("", ""), 0, false), SyncStatus.StatusKind.Running, ProgressMode.Determinate, ProgressDownloadingRemoteDelta, ProgressMode.Determinate, (int)((decimal)job.DownloadedBytes / job.RemoteDeltaSize * OneHundred));
			for (int attempt = 1; attempt <= OneHundred; attempt++)
			{
				ApiResponse response = _apiClient.DownloadDelta(job, job.DownloadedBytes, downloadedBytes =>
				{
					lock (_jobLock)
					{
						_jobRepository.SetDownloadedBytes(job, downloadedBytes);
					}
					_exchangeLogger.Write(ExchangeLogLevel.Info, job, Decode("Õ÷èÈÁÛÚ¦¬´÷", "ÀC(e!é") + $"{downloadedBytes:#,0}" + Decode("«ýÿ\u0080", "l\u0097P7\u0008Ø5Þ\ný\r") + $"{job.RemoteDeltaSize:#,0}" + Decode("×\u009C\u007Fyqh", ""), 945);
					ReportStatus(job, Localization.GetText(Decode("¸\u008B\u0097b&KyjJG]X$. 2", "×R\u0084=úf¹öL¶"), 0, false), SyncStatus.StatusKind.Running, ProgressMode.Determinate, ProgressDownloadingRemoteDelta, ProgressMode.Determinate, (int)((decimal)job.DownloadedBytes / job.RemoteDeltaSize * OneHundred));
				});
				if (response.IsSuccess())
				{
					lock (_jobLock)
					{
						SetState(job, SyncJobState.MergingLocally, ProgressMergingLocally);
					}
					MergeLocally(job);
					return;
				}
				if (!ShouldRetry<ApiResponse>(job, response, attempt))
				{
					return;
				}
			}
			FailAfterRetries(job);
		}

		/// <summary>
		/// Polls until the remote side reports its merge done, then commits the sync points.
		/// </summary>
		private void WaitForRemoteMerge(SyncJob job)
		{
			ReportStatus(job, Localization.GetText(Decode("ÃîðÆ\u0082ãÈ®«ª¥®\u008D\u0085\u0095½`|nDxIDF\\,>", "l×\u001A2ÉTÊ\u0017\nÂ\u000C"), 0, false), SyncStatus.StatusKind.Running, ProgressMode.Determinate, ProgressWaitingForRemoteMerge, ProgressMode.Indeterminate, -1);
			for (int attempt = 1; attempt <= OneHundred; attempt++)
			{
				ApiResponse response = _apiClient.WaitForRemoteMerge(job);
				if (response.IsSuccess())
				{
					lock (_jobLock)
					{
						SetState(job, SyncJobState.CommittingSyncPoints, ProgressCommittingSyncPoints);
					}
					CommitSyncPoints(job);
					return;
				}
				if (!ShouldRetry<ApiResponse>(job, response, attempt))
				{
					return;
				}
			}
			FailAfterRetries(job);
		}

		/// <summary>
		/// Applies the downloaded remote delta to the local brain. reloadAll is true for Push, or
		/// for Both on Cloud and Standard brains, and keepOpen is always false. Both jobs capture a
		/// BrainState before the merge and publish it afterwards; Pull jobs on non-temporary brains
		/// get a backup first.
		/// </summary>
		private void MergeLocally(SyncJob job)
		{
			ReportStatus(job, Localization.GetText(Decode("ÝìòÀ\u0084áÊÐ¥¨§¨\u008B\u0087\u0097³\u009FrlXtAH\\[G", "-KÀU_µs\u0007[ª"), 0, false), SyncStatus.StatusKind.Running, ProgressMode.Determinate, ProgressMergingLocally, ProgressMode.Indeterminate, -1);
			bool isCloudKind = job.Brain.Kind == BrainKind.Cloud || job.Brain.Kind == BrainKind.Standard;
			// & and | here are the non-short-circuit boolean operators; with plain comparisons as
			// operands, the results equal those of && and ||.
			bool bothOnCloudKind = job.Direction == SyncDirection.Both & isCloudKind;
			bool reloadAll = job.Direction == SyncDirection.Push | bothOnCloudKind;
			bool keepOpen = false;
			BrainState snapshot = job.Direction == SyncDirection.Both ? BrainState.Capture(job.BrainId) : null;
			if (job.Direction == SyncDirection.Pull)
			{
				if (!job.Brain.IsTemporary)
				{
					_clientLogic.BackupBeforeMerge(job);
					_exchangeLogger.Write(ExchangeLogLevel.Debug, job, Decode("", "\u00A0\u009Ea*ñ`K$~Z"), 1017);
				}
			}
			_deltaEngine.ApplyRemoteDelta(job, reloadAll, keepOpen, snapshot);
			// For Both jobs, every icon or image attachment listed in the changes file is evicted
			// from both image caches by its resolved path, so updated pictures load from disk.
			if (job.Direction == SyncDirection.Both)
			{
				BrainFilePathResolver resolver = _filePathResolverFactory.Create(job.Brain);
				using (StreamReader reader = _syncDataStore.OpenText(job.Id, SyncFileKind.Changes, DataExchangeOptions.ChangesFileName))
				{
					IEnumerable<Attachment> imageAttachments = ChangeSerializer.ReadAll<ChangeEntry<Attachment>>(reader)
						.Select(change => change.Entity)
						.Where(attachment => attachment.Type == AttachmentType.Icon || attachment.Type == AttachmentType.Image);
					foreach (Attachment attachment in imageAttachments)
					{
						string path = resolver.GetPath(attachment);
						_graphicsManager.ImageCache.Evict(path);
						global::Ixlerio.Imaging.Caching.ImageCache.Remove(path, null);
					}
					if (snapshot != null)
					{
						Messenger.Publish(new BrainStateRestoreMessage(snapshot));
					}
				}
			}
			lock (_jobLock)
			{
				SetState(job, SyncJobState.WaitingForRemoteMerge, ProgressWaitingForRemoteMerge);
			}
			WaitForRemoteMerge(job);
		}

		/// <summary>
		/// Commits the new sync points on the server with retries, then moves on to Finalizing.
		/// </summary>
		private void CommitSyncPoints(SyncJob job)
		{
			ReportStatus(job, Localization.GetText(Decode("¾\u008D\u0095`$WqqGA]A+'7", "\u0099h:±hPMi"), 0, false), SyncStatus.StatusKind.Running, ProgressMode.Determinate, ProgressWaitingForRemoteMerge, ProgressMode.Indeterminate, -1);
			for (int attempt = 1; attempt <= OneHundred; attempt++)
			{
				ApiResponse response = _apiClient.CommitSyncPoints(job);
				if (response.IsSuccess())
				{
					lock (_jobLock)
					{
						SetState(job, SyncJobState.Finalizing, ProgressCommittingSyncPoints);
					}
					FinalizeJob(job);
					return;
				}
				if (!ShouldRetry<ApiResponse>(job, response, attempt))
				{
					return;
				}
			}
			FailAfterRetries(job);
		}

		/// <summary>
		/// Last server call. On success the job finishes and the brain's sessions reload. For
		/// non-temporary brains, the new sync point time and the peer state are stored, with
		/// FailureCount reset to zero.
		/// </summary>
		private void FinalizeJob(SyncJob job)
		{
			ReportStatus(job, Localization.GetText(Decode("[vx~\nm[W!+'/5\r\r", "ÍC!Õþ¼F\u0090\u0005"), 0, false), SyncStatus.StatusKind.Running, ProgressMode.Determinate, ProgressCommittingSyncPoints, ProgressMode.Indeterminate, -1);
			for (int attempt = 1; attempt <= OneHundred; attempt++)
			{
				ApiResponse response = _apiClient.Finalize(job);
				if (response.IsSuccess())
				{
					FinishJob(job);
					ReportStatus(job, Localization.GetText(Decode("CnpF\u0002pU,8#3)\u0001\u000F", ""), 0, false), SyncStatus.StatusKind.Done, ProgressMode.None, -1, ProgressMode.None, -1);
					_brainSessions.Reload(job.Brain);
					if (!job.Brain.IsTemporary)
					{
						_clientLogic.SetLastSyncTime(job.Brain, job.Negotiation.NewSyncPointDateTime);
						_clientLogic.UpdatePeerState(job.Brain, state =>
						{
							state.LastSyncTime = Clock.Now;
							state.FailureCount = 0;
						});
						// After Push and Pull jobs, a brain-changed message is sent and the sync
						// notification in the first open window is dismissed; Pull jobs also
						// refresh the brain list.
						if (job.Direction == SyncDirection.Push || job.Direction == SyncDirection.Pull)
						{
							Messenger.Send(new BrainChangedMessage(job.Brain.Id, job.Brain.Path, false));
							BrainWindow window = _brainSessions.GetWindows(job.Brain).FirstOrDefault();
							if (window != null)
							{
								window.SyncNotifications.Dismiss(job.BrainId, job.PeerId);
							}
							if (job.Direction == SyncDirection.Pull)
							{
								_clientLogic.RefreshBrains();
							}
						}
						PendingNavigation navigation;
						lock (_jobLock)
						{
							// FirstOrDefault returns a default struct when nothing matches, and
							// that value equals PendingNavigation.Empty.
							navigation = _pendingNavigations.FirstOrDefault(pending => pending.BrainId == job.BrainId && pending.PeerId == job.PeerId);
						}
						bool found = !navigation.Equals(PendingNavigation.Empty);
						// Precedence gives Pull || ((Both & found) && ThoughtId non-empty). A Pull
						// job is offered navigation even when no entry was found; in that case the
						// empty navigation is passed.
						if (job.Direction == SyncDirection.Pull || job.Direction == SyncDirection.Both & found && navigation.ThoughtId != Guid.Empty)
						{
							OfferNavigation(job, navigation);
							if (found)
							{
								lock (_jobLock)
								{
									_pendingNavigations.Remove(navigation);
								}
							}
						}
					}
					// Job data is deleted and the peer's last error cleared only after the
					// navigation dialog has returned.
					DeleteJobData(job);
					if (_lastErrors.ContainsKey(job.PeerKey))
					{
						_lastErrors.Remove(job.PeerKey);
					}
					return;
				}
				if (!ShouldRetry<ApiResponse>(job, response, attempt))
				{
					return;
				}
			}
			FailAfterRetries(job);
		}

		/// <summary>
		/// Asks the user only when the job's state is Finished; FinishJob requests that state
		/// before FinalizeJob calls this method. Pull jobs use their own title, message and open
		/// button, and the close button is shared. Choosing open raises OpenThoughtRequested with
		/// the navigation's ids.
		/// </summary>
		private void OfferNavigation(SyncJob job, PendingNavigation navigation)
		{
			if (job.State == SyncJobState.Finished)
			{
				string title = Localization.GetText(Decode("»\u0098v\u007Fr}D\u0006aWK-,3-\u00053\u0001!\u0014ìÿöðëçËÀÞ°\u009A©¹½", ""), 0, false);
				// The peer name fills the first placeholder of the localized format.
				string message = string.Format(Localization.GetText(Decode("", "Tw\u0006\u000F°eºª*E#\u001FIV§\r\u0012"), 1, false), navigation.PeerName);
				string openButton = Localization.GetText(Decode("õË±¸¼´Ï¦\u008E\u0080\u0094bmg\u007FuG{^R1,:-", "$M\u0083Â©Ík\u0015{"), 0, false);
				string closeButton = Localization.GetText(Decode("_Q_FV.i\r42\0\u000F\u001D", "R\u008AêUÙq:T¼ø"), 0, false);
				if (job.Direction == SyncDirection.Pull)
				{
					title = Localization.GetText(Decode("", ""), 0, false);
					message = string.Format(Localization.GetText(Decode("", ""), 1, false), navigation.PeerName);
					openButton = Localization.GetText(Decode("ÏáïÖÆÞ\u0099ñµ©½", ""), 0, false);
				}
				if (_userInterface.Ask(title, message, new string[] { openButton, closeButton }) == openButton)
				{
					OpenThoughtRequested?.Invoke(this, new OpenThoughtEventArgs(navigation.BrainId, navigation.PeerId, navigation.ThoughtId));
				}
			}
		}

		/// <summary>
		/// Shared ending for completed, refused and failed jobs. Under _jobLock it sets Finished,
		/// raises JobFinished and deletes the record; it then releases the brain lock taken in
		/// Negotiate.
		/// </summary>
		private void FinishJob(SyncJob job)
		{
			lock (_jobLock)
			{
				SetState(job, SyncJobState.Finished, 0);
				JobFinished?.Invoke(this, new SyncJobEventArgs(job));
				_jobRepository.Delete(job);
			}
			_lockManager.ReleaseLock(job.Brain);
		}

		/// <summary>
		/// Checks the drive roots of the app data and sync data directories. Either one below
		/// MinFreeSpaceBytes counts as low, and in that case the free space of both is logged.
		/// </summary>
		private bool IsDiskSpaceLow(SyncJob job)
		{
			string appRoot = Path.GetPathRoot(_appPaths.GetDataDirectory());
			string syncRoot = Path.GetPathRoot(_syncFolders.GetDataDirectory());
			long appFreeSpace = _nativeCoreUtilities.GetAvailableFreeSpace(appRoot);
			long syncFreeSpace = _nativeCoreUtilities.GetAvailableFreeSpace(syncRoot);
			bool isLow = appFreeSpace < MinFreeSpaceBytes || syncFreeSpace < MinFreeSpaceBytes;
			if (isLow)
			{
				Log.Warn(LogText.Format(Decode("", "") + appRoot + Decode("\u001A\u001D", "c¢-\u0003\u009A&") + $"{appFreeSpace:N0}" + Decode("", "ý ¦nM&Md\u008EK") + syncRoot + Decode("\u0010c", "Ûoúõ¬RS\u0099n¶I<") + $"{syncFreeSpace:N0}" + Decode("", "4aÄÝÝæ\u0093}\u0017"), Array.Empty<object>()), 1206);
			}
			return isLow;
		}

		/// <summary>
		/// Compares free space on the app data root and the temp root against the remote delta
		/// size. When both share a root the needs add up, so stricter factors apply: with 100 MB
		/// required, 500 MB or more is Sufficient, 220 MB or more is Low, and less is Insufficient.
		/// On separate roots, each root needs 250 MB for Sufficient and 125 MB for Low.
		/// </summary>
		private DiskSpaceStatus CheckDiskSpace(SyncJob job)
		{
			string appRoot = Path.GetPathRoot(_appPaths.GetDataDirectory());
			string tempRoot = Path.GetPathRoot(_syncFolders.GetTempDirectory());
			long appFreeSpace = _nativeCoreUtilities.GetAvailableFreeSpace(appRoot);
			long tempFreeSpace = _nativeCoreUtilities.GetAvailableFreeSpace(tempRoot);
			long requiredBytes = job.RemoteDeltaSize;
			Log.Warn(LogText.Format(Decode("", ")\u0083ú5[tVå") + $"{requiredBytes:N0}" + Decode("!jvbxW\u0005\u0012[2&';/1\u0005\u001E\u000CE¦", "P©ó\u0013¬ë\u0015^Á¼") + appRoot + Decode("\n\r", "") + $"{appFreeSpace:N0}" + Decode("", "ÅÎXËß(") + tempRoot + Decode("hk", "P°1\u0012\u001E") + $"{tempFreeSpace:N0}" + Decode("ý\u0086\u0092\u0086\u009Cr(n`|MGS[,\"`", "¾YrSl<C\\\u0092Í\u0007"), Array.Empty<object>()), 1221);
			// Zero free space on the app root, read again here, returns Unknown, which
			// WaitForRemoteDelta treats like Sufficient.
			if (_nativeCoreUtilities.GetAvailableFreeSpace(appRoot) == 0L)
			{
				Log.Error(LogText.Format(Decode("q_, 6>A\u001C\0V\u000FáÿàðÅÑË\u0095Ú±¯´ø¬\u0096\u008C\u0097\u009E-*Xl?QDXWb+5w?\u0016\u001F\u0006\u0017äì¯âõÁÙ×\u0099©´î°²\u008C\u009F\u0096\u0090 t~t\u007FF\nPN^/!59\u000E\u000C^", ""), Array.Empty<object>()), 1225);
				return DiskSpaceStatus.Unknown;
			}
			if (appRoot == tempRoot)
			{
				if (appFreeSpace >= requiredBytes * 5L)
				{
					return DiskSpaceStatus.Sufficient;
				}
				// Compared as double, because requiredBytes * 2.2 promotes to double.
				if (appFreeSpace >= requiredBytes * 2.2)
				{
					return DiskSpaceStatus.Low;
				}
				return DiskSpaceStatus.Insufficient;
			}
			if (appFreeSpace >= requiredBytes * 2.5 && tempFreeSpace >= requiredBytes * 2.5)
			{
				return DiskSpaceStatus.Sufficient;
			}
			if (appFreeSpace >= requiredBytes * 1.25 && tempFreeSpace >= requiredBytes * 1.25)
			{
				return DiskSpaceStatus.Low;
			}
			return DiskSpaceStatus.Insufficient;
		}

		/// <summary>
		/// Value type describing a thought to offer after a sync. Default value-type equality
		/// compares all four fields, which lets the HashSet drop duplicates and lets Empty, the
		/// all-default value, mark that nothing was found.
		/// </summary>
		private struct PendingNavigation
		{
			public static readonly PendingNavigation Empty;

			public Guid BrainId { get; }

			public Guid PeerId { get; }

			public Guid ThoughtId { get; }

			public string PeerName { get; }

			public PendingNavigation(Guid brainId, Guid peerId, Guid thoughtId, string peerName)
			{
				BrainId = brainId;
				PeerId = peerId;
				ThoughtId = thoughtId;
				PeerName = peerName;
			}
		}

		/// <summary>
		/// Result of CheckDiskSpace. WaitForRemoteDelta proceeds on Unknown and Sufficient, asks
		/// the user on Low, and stops on Insufficient.
		/// </summary>
		private enum DiskSpaceStatus
		{
			Unknown = 0,
			Sufficient = 1,
			Low = 2,
			Insufficient = 3,
		}
	}
}
