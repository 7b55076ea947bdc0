/*
 * Drives sync jobs between a brain and a partner through a fixed chain of stages, and keeps each
 * job's state in a job store so an interrupted job can be resumed from that state. Start clears
 * leftover job folders and starts a polling loop, which launches the first Pending job whenever no
 * job is running. RequestSync creates, queues, resumes or restarts a job for a request. Each stage
 * retries its remote call with capped exponential backoff, saves the next state under _syncLock
 * and then calls the next stage directly, so one run stays on the single thread-pool task that
 * RunStep started. Failures end in HandleError, which finishes the job, deletes its folder and may
 * show a dialog on a separate task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace WelreLio._xx_xx_x__xx______x____x.__xxxxxxxxx_____x_xx_xxx
{
	public sealed class SyncManager
	{
		/// <summary>
		/// Remembers a request whose finished job should offer to open the brain. FinalizeJob
		/// matches an entry by BrainId and PartnerId, and PromptToOpenBrain passes ThoughtId and
		/// Name on. The struct uses default value equality over all four fields, so the HashSet
		/// stores one entry for each distinct combination and drops exact duplicates.
		/// </summary>
		private struct SyncRequest
		{
			/// <summary>
			/// Never assigned, so it is the default value: empty Guids and a null Name. FinalizeJob
			/// compares against it to tell whether FirstOrDefault found a match.
			/// </summary>
			public static readonly SyncRequest Empty;
			public Guid BrainId
			{
				get;
			}
			public Guid PartnerId
			{
				get;
			}
			public Guid ThoughtId
			{
				get;
			}
			public string Name
			{
				get;
			}
			public SyncRequest(Guid brainId, Guid partnerId, Guid thoughtId, string name)
			{
				this.BrainId = brainId;
				this.PartnerId = partnerId;
				this.ThoughtId = thoughtId;
				this.Name = name;
			}
		}
		/// <summary>
		/// Result of CheckDiskSpace, which compares free space with the job's required byte count.
		/// WaitForRemoteDelta downloads on Unknown or Sufficient, asks the user on Low, and ends
		/// the job on Insufficient.
		/// </summary>
		private enum DiskSpaceStatus
		{
			Unknown,
			Sufficient,
			Low,
			Insufficient
		}
		/// <summary>
		/// Stage progress values passed to SetState and UpdateStatus. They rise in pipeline order
		/// from 0 to 95, and a job that is finished or failed reports 0 or -1 instead.
		/// </summary>
		private const int ProgressStart = 0;
		private const int ProgressCreatingLocalDelta = 5;
		private const int ProgressUploading = 20;
		private const int ProgressWaitingForRemoteDelta = 35;
		private const int ProgressDownloading = 50;
		private const int ProgressMerging = 65;
		private const int ProgressWaitingForRemoteMerge = 80;
		private const int ProgressCommitting = 95;
		/// <summary>
		/// Upper bound on the backoff in ShouldRetry. The delay is 2^attempt seconds, so it reaches
		/// this cap from the fifth attempt on.
		/// </summary>
		private const int MaxRetryDelaySeconds = 32;
		/// <summary>
		/// Bounds every stage's retry loop. It is also the factor of 100 that turns a
		/// transferred/total byte ratio into a percentage in UploadLocalDelta and
		/// DownloadRemoteDelta.
		/// </summary>
		private const int MaxAttempts = 100;
		/// <summary>
		/// Used only by IsDiskSpaceLow, which reports low space when either relevant volume has
		/// less than this many free bytes.
		/// </summary>
		private const int MinimumFreeBytes = 1000000000;
		/// <summary>
		/// Shared by all instances. The category name is produced at type initialisation by
		/// DecodeString.
		/// </summary>
		private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Logger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(DecodeString("ñÄÖø³©¦¸ó§\u0087\u009B\u009Co|!EdJH\u001Cz,.+;(0\u0013\u001F\u001B0ôîüþÑÝÂÖÊª¾", "\u0094\u0084 l¤7ÏG\r"));
		/// <summary>
		/// Set by Start. RequestSync calls it for requests that are not Get, so Start must run
		/// before those requests arrive.
		/// </summary>
		private Func<bool> _isSyncAllowed;
		/// <summary>
		/// Set by Start and may be null. HandleError only offers the options button when it is
		/// non-null.
		/// </summary>
		private Action<Guid> _showSyncOptions;
		private readonly WelreLio._xxxx__x__xxx_xx_xx_x_x_._____x_xxxx__xxxxx__x__x _application;
		private readonly WelreLio._xxxx__x__xxx_xx_xx_x_x_._x____x_xxx_xx___x_x__ _settings;
		private readonly ______xx__xx____xx___x_x _jobStore;
		private readonly ____xxxx___xx____x_x__x_ _syncService;
		private readonly WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x._x_______x__xxx_xxx__xxx _deltaEngine;
		private readonly __xx__x_____x_xxxx_x__xx _transferClient;
		private readonly WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_.__x_x_x___xxxxx_x___x___ _paths;
		private readonly WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_xxx_x____x___x_x_xx _ui;
		private readonly _x_x_x_x____x_xxx_xxx___ _brainRegistry;
		private readonly WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_.IBrainFilePathResolverFactory _filePathResolverFactory;
		private readonly WelreLio.__xxxxx___xx____x__xx__.IGraphicsManager _graphicsManager;
		private readonly _____xxxx_xxxx___x_x_x__ _syncInfoStore;
		private readonly WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xxxx___x_x_x_xxxx__xx_._x_x__xx_xx_x_x___x__x_ _brainAccess;
		private readonly ____x__xxxx_xxxxx___xxx_ _storage;
		private readonly WelreLio._xxxx__x__xxx_xx_xx_x_x_.INativeCoreUtilities _nativeUtilities;
		private readonly WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.IDataExchangeLogger _exchangeLogger;
		/// <summary>
		/// Raised by SetState on every state change, and by UpdateStatus instead of the UI when the
		/// application runs in the background. SetState's callers hold _syncLock, so handlers run
		/// while the lock is held.
		/// </summary>
		public event EventHandler<_xxx_xx____x__xx_x____> SyncStatusChanged;
		/// <summary>
		/// Raised from PromptToOpenBrain on the stage task when the user picks the open option.
		/// </summary>
		public event EventHandler<_xxxx___x____xxx_x_x_> OpenBrainRequested;
		/// <summary>
		/// Raised by RunStep under _syncLock only when the job was not already marked running, so a
		/// resumed or chained stage does not raise it a second time.
		/// </summary>
		public event EventHandler<_x_xx____xx__x__xx____xx> SyncStarted;
		public event EventHandler<_x_xx____xx__x__xx____xx> SyncFinished;
		/// <summary>
		/// Guards the job store, _pendingRequests and state changes. Stage methods take it only
		/// briefly around store updates and never across network calls. RequestSync releases it
		/// while its dialog is open.
		/// </summary>
		private readonly object _syncLock = new object();
		/// <summary>
		/// Source of the 0–799 ms jitter added to retry delays.
		/// </summary>
		private readonly Random _random = new Random();
		/// <summary>
		/// Last message shown for each job error key. Flagged jobs that repeat the same message do
		/// not show a dialog again. Negotiate and FinalizeJob remove the entry after a successful
		/// run.
		/// </summary>
		private readonly Dictionary<Guid, string> _lastErrorMessages = new Dictionary<Guid, string>();
		/// <summary>
		/// Filled by RequestSync under _syncLock and consumed by FinalizeJob, which removes the
		/// entry it used to prompt the user.
		/// </summary>
		private readonly HashSet<SyncManager.SyncRequest> _pendingRequests = new HashSet<SyncManager.SyncRequest>();
		/// <summary>
		/// Separate from _syncLock so the dialog task in HandleError can clear its key without
		/// waiting for a running stage.
		/// </summary>
		private readonly object _errorDialogLock = new object();
		/// <summary>
		/// Error keys whose error dialog is open. RequestSync ignores requests whose key is in this
		/// set, and the dialog task removes the key in its finally block.
		/// </summary>
		private readonly HashSet<Guid> _jobsShowingError = new HashSet<Guid>();
		/// <summary>
		/// Stores the collaborators as given and builds the exchange logger from loggerProvider,
		/// which therefore must not be null. No work starts until Start is called.
		/// </summary>
		public SyncManager(WelreLio._xxxx__x__xxx_xx_xx_x_x_._____x_xxxx__xxxxx__x__x application, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x____x_xxx_xx___x_x__ settings, ______xx__xx____xx___x_x jobStore, ____xxxx___xx____x_x__x_ syncService, WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x._x_______x__xxx_xxx__xxx deltaEngine, __xx__x_____x_xxxx_x__xx transferClient, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_.__x_x_x___xxxxx_x___x___ paths, WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_xxx_x____x___x_x_xx ui, _x_x_x_x____x_xxx_xxx___ brainRegistry, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_.IBrainFilePathResolverFactory filePathResolverFactory, WelreLio.__xxxxx___xx____x__xx__.IGraphicsManager graphicsManager, _____xxxx_xxxx___x_x_x__ syncInfoStore, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xxxx___x_x_x_xxxx__xx_._x_x__xx_xx_x_x___x__x_ brainAccess, ____x__xxxx_xxxxx___xxx_ storage, WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.IDataExchangeLoggerProvider loggerProvider, WelreLio._xxxx__x__xxx_xx_xx_x_x_.INativeCoreUtilities nativeUtilities)
		{
			this._application = application;
			this._settings = settings;
			this._jobStore = jobStore;
			this._syncService = syncService;
			this._deltaEngine = deltaEngine;
			this._transferClient = transferClient;
			this._paths = paths;
			this._ui = ui;
			this._brainRegistry = brainRegistry;
			this._filePathResolverFactory = filePathResolverFactory;
			this._graphicsManager = graphicsManager;
			this._syncInfoStore = syncInfoStore;
			this._brainAccess = brainAccess;
			this._storage = storage;
			this._nativeUtilities = nativeUtilities;
			// Every per-job log line in this class goes to this logger. It is created once here
			// from a name produced by DecodeString.
			this._exchangeLogger = loggerProvider.__xxx_xx__xx_x_x__x_x_(DecodeString("ÚýùáØÐÑÑè\u008E¸²\u0087\u0087\u0084Ù\u00AD\u007Fcw5aEYRP1\u001F*4\u0002'\u001D\u0015\u0015áøæëÁÓÁÇ", "j3\u0094\\ZáÄ8_\u0093"));
		}
		/// <summary>
		/// Reverses a character-wise XOR mask. Because XOR is its own inverse, the same routine
		/// turns plain text into masked text. The key must hold at least four characters, since
		/// only key[0] to key[3] are read.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			// The seed is the sum of the first four key characters as code units, wrapped to 16
			// bits by the char cast.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// The % binds tighter than ^, so each character is XORed with (seed + 7·i) mod
				// 255. For example, with seed 300 and i = 2 the mask is (300 + 14) % 255 = 59.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		/// <summary>
		/// Must be called once before RequestSync. Under _syncLock it prepares every stored job's
		/// brain, deletes job folders that no stored job owns and clears each job's running flag.
		/// It then starts ProcessQueue on the thread pool, so this method returns without blocking
		/// on the loop.
		/// </summary>
		public void Start(Func<bool> isSyncAllowed, Action<Guid> showSyncOptions)
		{
			this._isSyncAllowed = isSyncAllowed;
			this._showSyncOptions = showSyncOptions;
			lock (this._syncLock)
			{
				this._jobStore._xx_xxxx_x__x__x____x___();
				List<__x__xxxxx_xxx_x__x___x> jobs = this._jobStore.__x_xxx__x__x__xx_xxxxxx();
				// Folder paths of all stored jobs. Any directory under the jobs directory that is
				// not in this list is deleted below.
				List<string> jobFolders = new List<string>();
				foreach (__x__xxxxx_xxx_x__x___x job in jobs)
				{
					this._brainAccess.__xx__xxxx_x_x__x__xx_x(job._xx___x_xx________x__x);
					jobFolders.Add(this._paths.__xxxx___xxxxxxx_xxx_xxx(job._x_xx_x_x_xx____x__xx_x));
				}
				DirectoryInfo jobsDirectory = new DirectoryInfo(this._settings._x___xxxx__x_xxxx_xx_x__);
				// Create does nothing when the directory already exists. It ensures GetDirectories
				// below does not throw for a missing directory.
				jobsDirectory.Create();
				foreach (DirectoryInfo folder in jobsDirectory.GetDirectories())
				{
					Logger._xxxxxxx__xxxxxxx____xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("IqwG]YYYe/<4\u0015\r\u0001\u0002]íå²îÏÕÅÜÒ¤êµ±\u00AD\u0083\u008E\u0080\u0094qs+8D", "Á\u0098T^qCÜ") + folder.FullName + DecodeString(">", "e\u000C]\u0094åw$üB"), Array.Empty<object>()), 148);
					// Ordinal string comparison against DirectoryInfo.FullName, so the job path
					// builder must return exactly the same form (case and separators) or a live
					// job's folder would be deleted.
					if (!jobFolders.Contains(folder.FullName))
					{
						try
						{
							// Recursive delete. A failure is logged and the loop goes on to the
							// next folder.
							folder.Delete(true);
						}
						catch (Exception ex)
						{
							Logger.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("(\u001D\u000Cìã®ûó×\u008AÕÝÓ£¹±û\u0095\u0086\u0082\u009C\u0097hj4\u007FK[UTJ*>*z:", "") + folder.FullName + DecodeString("\u0007[H", "") + string.Format("{0}", ex), Array.Empty<object>()), 154);
						}
					}
				}
				// Clears the running flag that RunStep sets through the store. Without this, a job
				// left marked running would keep ProcessQueue from starting anything.
				foreach (__x__xxxxx_xxx_x__x___x job in jobs)
				{
					this._jobStore._x_x___xx_xx_xxx_xx_(job, false);
				}
			}
			// Runs the polling loop on a pool thread. ProcessQueue never returns, so that thread
			// stays busy for the life of the process.
			Task.Run(delegate
			{
				this.ProcessQueue();
			});
		}
		/// <summary>
		/// Removes the job's working folder recursively. It does nothing when the static flag
		/// checked below is set or the folder is already gone, and it logs errors rather than
		/// throwing, so callers on failure paths are not interrupted.
		/// </summary>
		private void DeleteJobFolder(__x__xxxxx_xxx_x__x___x job)
		{
			string folder = this._paths.__xxxx___xxxxxxx_xxx_xxx(job._x_xx_x_x_xx____x__xx_x);
			if (WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x._x___x__xxxxx_x_x_______._x_xx__x_x_x_x_xx_______ || !Directory.Exists(folder))
			{
				return;
			}
			try
			{
				Directory.Delete(folder, true);
			}
			catch (Exception ex)
			{
				Logger.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("", "\r\u001Aw¿ñB\u009EãZ") + folder + DecodeString("\u0098öó", "") + string.Format("{0}", ex), Array.Empty<object>()), 180);
			}
		}
		/// <summary>
		/// Every 500 ms, under _syncLock, starts the first Pending job if no job is running.
		/// RunStep marks that job running before it returns, so the next poll sees a running job
		/// and waits. As a result this loop starts at most one job at a time.
		/// </summary>
		private void ProcessQueue()
		{
			while (true)
			{
				lock (this._syncLock)
				{
					List<__x__xxxxx_xxx_x__x___x> jobs = this._jobStore.__x_xxx__x__x__xx_xxxxxx();
					if (!jobs.Any((__x__xxxxx_xxx_x__x___x job) => job.__xxx___x__x__x_x__xx__x))
					{
						// FirstOrDefault keeps store order, so Pending jobs start in the order the
						// store returns them.
						__x__xxxxx_xxx_x__x___x pendingJob = jobs.FirstOrDefault((__x__xxxxx_xxx_x__x___x job) => job.__x____x_xx_x_xxxxxxxx == _x__x_x__xxx_xx_xxxxx__x.Pending);
						if (pendingJob != null)
						{
							this.SetState(pendingJob, _x__x_x__xxx_xx_xxxxx__x.Negotiating, 0);
							this.RunStep(new Action<__x__xxxxx_xxx_x__x___x>(this.Negotiate), pendingJob);
						}
					}
				}
				// Sleeps outside the lock so RequestSync and the stages can take _syncLock between
				// polls.
				Thread.Sleep(500);
			}
		}
		/// <summary>
		/// Returns the store's list directly, without taking _syncLock.
		/// </summary>
		public List<__x__xxxxx_xxx_x__x___x> GetJobs()
		{
			return this._jobStore.__x_xxx__x__x__xx_xxxxxx();
		}
		/// <summary>
		/// Turns a request into a job. It drops the request while an error dialog for the same key
		/// is open. Otherwise it creates a new job, or re-examines an existing one that is not
		/// running and decides to resume or restart it. A job is queued as Pending whenever another
		/// job is running, and started at once otherwise.
		/// </summary>
		public void RequestSync(_________x__x__xx__x_x_x request, bool silent, bool fullSync, Guid? thoughtId = null)
		{
			// The key is built from the request's brain and partner ids. An open error dialog for
			// that key blocks new requests until the dialog task removes it.
			lock (this._errorDialogLock)
			{
				Guid jobKey = WelreLio.___x_xxx_x__x_x_____xxx._xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_(request.___xxx_xx_______xx___x__, request._x_x_x__x_xx____xx__xxx_.ToString());
				if (this._jobsShowingError.Contains(jobKey))
				{
					Logger._xxxxxxx__xxxxxxx____xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("&\u0017êúáññÁ\u008DÇÂ¬ªð¸¸Å®\u0081\u009Bkg0", "") + string.Format("{0}", request.___xxx_xx_______xx___x__) + DecodeString("Zççý¶È×ÎÀ\u0099", "T\u0093\u0017{\nëaÙ5") + string.Format("{0}", request._x_x_x__x_xx____xx__xxx_) + DecodeString("\tTB[e8<z\0H\u001F\u0004\u0018÷îüíÅÃ\u008EÐÎ±¥£ö", "£°rbñÅãUÃI"), Array.Empty<object>()), 221);
					return;
				}
			}
			lock (this._syncLock)
			{
				// Requests that are not Get are dropped when _isSyncAllowed returns false and the
				// static check on the brain and partner ids is also false. Get requests always
				// pass.
				if (request.______x_____xx_x_xx_x__x != WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Get && !this._isSyncAllowed() && !WelreLio._xxxx__x__xxx_xx_xx_x_x_.___x_x_____xxx___x.__x___xx_xxxx_xx_xxxxxx(request.___xxx_xx_______xx___x__, request._x_x_x__x_xx____xx__xxx_))
				{
					return;
				}
				// A non-empty thoughtId always records a pending request. Otherwise only Get
				// requests record one, using the request's own thought value. FinalizeJob later
				// uses the entry to offer opening the brain.
				if (thoughtId.HasValue && thoughtId.Value != Guid.Empty)
				{
					this._pendingRequests.Add(new SyncManager.SyncRequest(request.___xxx_xx_______xx___x__, request._x_x_x__x_xx____xx__xxx_, thoughtId.Value, request.__xx_xxx_xx_x__x___xxx_x));
				}
				else if (request.______x_____xx_x_xx_x__x == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Get)
				{
					this._pendingRequests.Add(new SyncManager.SyncRequest(request.___xxx_xx_______xx___x__, request._x_x_x__x_xx____xx__xxx_, request.__x___xx__x_xx___x____x, request.__xx_xxx_xx_x__x___xxx_x));
				}
				// Taken before the store call below, so it reflects jobs other than the one this
				// request may create.
				bool anyRunning = this._jobStore.__x_xxx__x__x__xx_xxxxxx().Any((__x__xxxxx_xxx_x__x___x job) => job.__xxx___x__x__x_x__xx__x);
				__x__xxxxx_xxx_x__x___x existingJob;
				// The true branch handles a job the store has just created. On false, existingJob
				// is the job already stored for this request.
				if (this._jobStore.____x_xxxxxxx__xx_xx_xx(request, request.______x_____xx_x_xx_x__x, silent, fullSync, out existingJob))
				{
					// A new job waits as Pending while another runs. ProcessQueue starts it later.
					if (anyRunning)
					{
						this.SetState(existingJob, _x__x_x__xxx_xx_xxxxx__x.Pending, 0);
						return;
					}
					this.SetState(existingJob, _x__x_x__xxx_xx_xxxxx__x.Negotiating, 0);
					this.RunStep(new Action<__x__xxxxx_xxx_x__x___x>(this.Negotiate), existingJob);
					return;
				}
				// A running existing job is left alone. Only the final branch below logs that, and
				// only for non-silent requests.
				if (!existingJob.__xxx___x__x__x_x__xx__x)
				{
					if (existingJob.__x____x_xx_x_xxxxxxxx == _x__x_x__xxx_xx_xxxxx__x.Synced)
					{
						Logger.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("%\u0001\u001D\u001EìýÃîðÆæÜØá\u00A0®²ý\u0085\u0085Ò\u0090o~nzt@\u000BAM!3;&|\u0002\u0004\u0015X\u0008ïáø»ÀÌ\u0090ÅÛ¶¸²¨\u0095\u008D\u008BØÝG~rsO\u0008\u0008", "Y\u009AB0°\u0016UêÏ?qt\u0096¿") + request.__xx_xxx_xx_x__x___xxx_x + DecodeString(" .=", "") + string.Format("{0}", request.___xxx_xx_______xx___x__) + DecodeString("Ï", ""), Array.Empty<object>()), 264);
					}
					bool resume;
					// Resume is chosen only for a job that stopped in the middle of a stage.
					// Pending and Synced jobs restart, and so do jobs that the static
					// brain/partner check accepts. Silent requests resume without asking, and all
					// others ask the user.
					if (existingJob.__x____x_xx_x_xxxxxxxx == _x__x_x__xxx_xx_xxxxx__x.Pending || existingJob.__x____x_xx_x_xxxxxxxx == _x__x_x__xxx_xx_xxxxx__x.Synced)
					{
						resume = false;
					}
					else if (WelreLio._xxxx__x__xxx_xx_xx_x_x_.___x_x_____xxx___x.__x___xx_xxxx_xx_xxxxxx(request.___xxx_xx_______xx___x__, request._x_x_x__x_xx____xx__xxx_))
					{
						resume = false;
					}
					else if (silent)
					{
						resume = true;
					}
					else
					{
						// Option texts are fetched before the dialog so the returned answer can be
						// compared with them.
						string resumeOption = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("\u001D,2\0D#\u001D\u000CóàñßËÈÜØÙ", ""), 2, false);
						string restartOption = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("\u0085¤\u008A\u0088Ü«d{z{x`BSU/ ", "Äq¹æø\u0012"), 3, false);
						string answer;
						// The sync lock is released while the dialog waits for the user.
						Monitor.Exit(this._syncLock);
						try
						{
							answer = this._ui.__xxxx__x_xx__xx__(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("\"\u0001\u0011å£ÆþÑÜÝÒú¬\u00AD¿µ\u0086", "z,H\u0082 ì"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "a¥å\u009BáÉ¥\u000B£09"), 1, false), new string[]
							{
								resumeOption,
								restartOption
							});
						}
						finally
						{
							// Re-entering in finally keeps the enclosing lock statement's exit
							// balanced, even when the dialog throws.
							Monitor.Enter(this._syncLock);
						}
						// The stored job may have changed while the lock was released.
						__x__xxxxx_xxx_x__x___x currentJob = this._jobStore._xxxx_x____x_____x_x_x_x(request);
						// Gives up when the job was removed, replaced by a job with a different
						// folder key, or started while the dialog was open.
						if (currentJob == null || currentJob._x_xx_x_x_xx____x__xx_x != existingJob._x_xx_x_x_xx____x__xx_x || currentJob.__xxx___x__x__x_x__xx__x)
						{
							return;
						}
						// Recomputed because other jobs may have started or finished while the
						// lock was released.
						anyRunning = this._jobStore.__x_xxx__x__x__xx_xxxxxx().Any((__x__xxxxx_xxx_x__x___x job) => job.__xxx___x__x__x_x__xx__x);
						if (answer == resumeOption)
						{
							resume = true;
						}
						else if (answer == restartOption)
						{
							resume = false;
						}
						else
						{
							// Any other answer, for example a closed dialog, leaves the job as it
							// is.
							return;
						}
					}
					if (resume)
					{
						// Maps the saved state to the stage that produces it, so a run continues
						// at the stage it stopped in. States outside this list leave step null.
						Action<__x__xxxxx_xxx_x__x___x> step = null;
						if (existingJob.__x____x_xx_x_xxxxxxxx == _x__x_x__xxx_xx_xxxxx__x.Negotiating)
						{
							step = new Action<__x__xxxxx_xxx_x__x___x>(this.Negotiate);
						}
						else if (existingJob.__x____x_xx_x_xxxxxxxx == _x__x_x__xxx_xx_xxxxx__x.CreatingLocalDelta)
						{
							step = new Action<__x__xxxxx_xxx_x__x___x>(this.CreateLocalDelta);
						}
						else if (existingJob.__x____x_xx_x_xxxxxxxx == _x__x_x__xxx_xx_xxxxx__x.UploadingLocalDelta)
						{
							step = new Action<__x__xxxxx_xxx_x__x___x>(this.UploadLocalDelta);
						}
						else if (existingJob.__x____x_xx_x_xxxxxxxx == _x__x_x__xxx_xx_xxxxx__x.WaitingForRemoteDelta)
						{
							step = new Action<__x__xxxxx_xxx_x__x___x>(this.WaitForRemoteDelta);
						}
						else if (existingJob.__x____x_xx_x_xxxxxxxx == _x__x_x__xxx_xx_xxxxx__x.DownloadingRemoteDelta)
						{
							step = new Action<__x__xxxxx_xxx_x__x___x>(this.DownloadRemoteDelta);
						}
						else if (existingJob.__x____x_xx_x_xxxxxxxx == _x__x_x__xxx_xx_xxxxx__x.MergingLocally)
						{
							step = new Action<__x__xxxxx_xxx_x__x___x>(this.MergeLocally);
						}
						else if (existingJob.__x____x_xx_x_xxxxxxxx == _x__x_x__xxx_xx_xxxxx__x.WaitingForRemoteMerge)
						{
							step = new Action<__x__xxxxx_xxx_x__x___x>(this.WaitForRemoteMerge);
						}
						else if (existingJob.__x____x_xx_x_xxxxxxxx == _x__x_x__xxx_xx_xxxxx__x.CommittingSyncPoints)
						{
							step = new Action<__x__xxxxx_xxx_x__x___x>(this.CommitSyncPoints);
						}
						else if (existingJob.__x____x_xx_x_xxxxxxxx == _x__x_x__xxx_xx_xxxxx__x.Finalizing)
						{
							step = new Action<__x__xxxxx_xxx_x__x___x>(this.FinalizeJob);
						}
						// When another job is running, a resumable job is left in its saved state
						// and nothing is started here.
						if (step != null && anyRunning)
						{
							return;
						}
						if (step != null)
						{
							// Resumes on the RunStep task with an indeterminate status. The stage
							// itself then reads its saved offsets, such as bytes already uploaded.
							this._exchangeLogger._x___xx_x___x_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, existingJob, DecodeString("", "") + string.Format("{0}", existingJob.__x____x_xx_x_xxxxxxxx) + DecodeString("ð", "Zb@Üã@oB"), 352);
							this.UpdateStatus(existingJob, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "H°ÖÙ\u001E<"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Normal, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Visible, 0, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Indeterminate, -1);
							this.RunStep(step, existingJob);
							return;
						}
						// A state with no stage cannot be resumed, so the job is logged as an
						// error and removed from the store.
						this._exchangeLogger._x___xx_x___x_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Error, existingJob, DecodeString("Ì÷óÊÄÆ\u0099²¢½\u00A0±\u0086ÄÑ\u00ADnbvey@^T\\\u001F,\"6{\u0011\u001D\u0011\u0003\u000Bö¶³", ",Ä°í¯ÐÃ\u0008Ûû\u0084É") + string.Format("{0}", existingJob.__x____x_xx_x_xxxxxxxx) + DecodeString("ÊË\u00A0\u009Clgy\u007FsC\u000BXV\"i", ""), 360);
						this._jobStore.___xxxx_xxx_x__x_xxxx___(existingJob);
						return;
					}
					// Restart path: the old job is removed and the store is asked again, which
					// must now create a fresh job. Otherwise an exception is thrown while the lock
					// is held.
					this._exchangeLogger._x___xx_x___x_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, existingJob, DecodeString("", ""), 367);
					this._jobStore.___xxxx_xxx_x__x_xxxx___(existingJob);
					__x__xxxxx_xxx_x__x___x newJob;
					if (!this._jobStore.____x_xxxxxxx__xx_xx_xx(request, request.______x_____xx_x_xx_x__x, silent, fullSync, out newJob))
					{
						throw new Exception(DecodeString("éËÂ\u009C°³¿»ÿ\u008C\u0082\u0096Ûfra}|RHP", "ÅQIGãú"));
					}
					// Same queue-or-start rule as for a newly created job.
					if (anyRunning)
					{
						this.SetState(newJob, _x__x_x__xxx_xx_xxxxx__x.Pending, 0);
						return;
					}
					this.SetState(newJob, _x__x_x__xxx_xx_xxxxx__x.Negotiating, 0);
					this.RunStep(new Action<__x__xxxxx_xxx_x__x___x>(this.Negotiate), newJob);
					return;
				}
				// Reached when the existing job is already running. Only non-silent requests log
				// it.
				if (!silent)
				{
					this._exchangeLogger._x___xx_x___x_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, existingJob, DecodeString("\u00AD\u0097\u009Ek}yxpD@\u0013I8&,v/\u0001\u001A\u0007\u001Cóó®üûÍÅÃÝÛèí\u0087¢\u008C\u008AÐ\u0096\u0092thu\u007F[\tBBP+%==O", "zÇ\r\u009D8aýÅéÑþ"), 393);
				}
			}
		}
		/// <summary>
		/// Returns false when the store has no job for the request.
		/// </summary>
		public bool IsSyncRunning(_________x__x__xx__x_x_x request)
		{
			lock (this._syncLock)
			{
				return this._jobStore._xxxx_x____x_____x_x_x_x(request)?.__xxx___x__x__x_x__xx__x ?? false;
			}
		}
		/// <summary>
		/// Passes straight through to the sync service, without taking the lock.
		/// </summary>
		public __xx_xx__xx__x_xxxx_x_xx GetExchangeState(_________x__x__xx__x_x_x request)
		{
			return this._syncService.______x__x_x__x______x(request);
		}
		/// <summary>
		/// Starts step on the thread pool. It first marks the job running and raises SyncStarted if
		/// the job was not marked yet. Every caller holds _syncLock, so the mark is in place before
		/// the lock is released. Any exception from the step or its chained stages is turned into
		/// HandleError with the failure counted.
		/// </summary>
		private void RunStep(Action<__x__xxxxx_xxx_x__x___x> step, __x__xxxxx_xxx_x__x___x job)
		{
			if (!job.__xxx___x__x__x_x__xx__x)
			{
				this.SyncStarted?.Invoke(this, new _x_xx____xx__x__xx____xx(job));
				this._jobStore._x_x___xx_xx_xxx_xx_(job, true);
			}
			// The task runs the whole chain. Each stage calls the next one directly, so an
			// exception in any later stage also reaches these catch blocks.
			Task.Run(delegate
			{
				try
				{
					step(job);
				}
				catch (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xxx_x__x_xxxxx_x__x_x ex)
				{
					// The exception's numeric value is divided by one million and formatted with
					// one decimal place into the message, so 2,500,000 becomes "2.5".
					this.HandleError(job, DecodeString("", "4\u0015£é") + string.Format("{0}", ex), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("ÃüèðÔÙ\u009Aþ°»¿¥\u0090\u008A\u0098¶\u0094m|w\u007FMUMP_", "\u009FNÄ×+a"), new string[]
					{
						string.Format("{0:N1}", ex.__x__x_xxx_____x__x____ / 1E+06f) + DecodeString("|.(", "a¼ÓjO{¹â")
					}), ex, true);
				}
				catch (Exception ex2)
				{
					// Any other exception gets a generic message. The exception is kept, so
					// HandleError can offer to send a report.
					this.HandleError(job, DecodeString("ÞÚÊÕÇÊ¬£½àÁ", "") + string.Format("{0}", ex2), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("¹\u0088\u0096c)KgnLXuQ^*\"3", ""), 1, false), ex2, true);
				}
			});
		}
		/// <summary>
		/// Saves the state, logs it and raises SyncStatusChanged with an indeterminate percentage.
		/// Every call in this class is made under _syncLock, so store writes do not overlap.
		/// </summary>
		private void SetState(__x__xxxxx_xxx_x__x___x job, _x__x_x__xxx_xx_xxxxx__x state, int progress)
		{
			this._jobStore._xx____xxx_x_xxxx_x_xxxx(job, state);
			this._exchangeLogger._x___xx_x___x_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, job, DecodeString("2<.\"(×«)¹", ".nôÏ¸ýª4qÒP\\tê") + string.Format("{0}", state), 444);
			this.SyncStatusChanged?.Invoke(this, new _xxx_xx____x__xx_x____(job._x_xx_x_x_xx____x__xx_x, job._x_x_x__xxx_xxx_x___x, state, progress, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Indeterminate, -1, job._x_x___xx_xxxx__xxxxx_x_));
		}
		/// <summary>
		/// Reports progress. A job that has the flag checked first shows nothing until the object
		/// that Negotiate logs (window times and sync points) is present. In background mode only
		/// SyncStatusChanged is raised. Otherwise a status object is built for the UI, and the UI
		/// is told whether the job is moving bytes.
		/// </summary>
		private void UpdateStatus(__x__xxxxx_xxx_x__x___x job, string message, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x kind, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_ display, int progress, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_ progressDisplay, int percent)
		{
			if (job._x___xxx_x____xx__x && job.___xxx_x_x__x__x___x_ == null)
			{
				return;
			}
			if (this._application.__xx_x_xx_xxxx_x_x_xx == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x__xx_xxxxx__x__xx_x.Background)
			{
				this.SyncStatusChanged?.Invoke(this, new _xxx_xx____x__xx_x____(job._x_xx_x_x_xx____x__xx_x, job._x_x_x__xxx_xxx_x___x, job.__x____x_xx_x_xxxxxxxx, progress, progressDisplay, percent, job._x_x___xx_xxxx__xxxxx_x_));
				return;
			}
			// The status object carries the message and display mode; the progress values are set
			// on it afterwards.
			WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx status = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xxx_xxxxxxx_x_x_____x_(message, job._x_x_x__xxx_xxx_x___x, job._xxx_______x___xx_xx__x, kind, display);
			status._x_xxxx_x___x_xx_xxxx___ = job._x_xx_x_x_xx____x__xx_x;
			status.___xx___x__xxx_x___xx_x = progress;
			status._x_xxx___x__xx___xxx___ = progressDisplay;
			status._x_x__x_xxx_xxx_xxx__xx_ = percent;
			this._ui._xxx______xxx_____xxxxx_(status);
			// Only the upload and download states count as transferring.
			bool transferring = job.__x____x_xx_x_xxxxxxxx == _x__x_x__xxx_xx_xxxxx__x.DownloadingRemoteDelta || job.__x____x_xx_x_xxxxxxxx == _x__x_x__xxx_xx_xxxxx__x.UploadingLocalDelta;
			this._ui._xxxx_x_xx__x__x_____x(job._x_xx_x_x_xx____x__xx_x, transferring);
		}
		/// <summary>
		/// Single exit path for failures. It may count the failure, finishes the job, hides its
		/// status and deletes its folder. Unless the error is suppressed, it shows a dialog on a
		/// separate task. While that dialog is open the job's error key is in _jobsShowingError, so
		/// RequestSync ignores new requests for it.
		/// </summary>
		private void HandleError(__x__xxxxx_xxx_x__x___x job, string detail, string message, Exception exception, bool countFailure)
		{
			this._exchangeLogger._x___xx_x___x_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, job, DecodeString("%\u0019\u001F¤íóðÌÂÊ\u0095₨ã", "") + detail, 477);
			bool isGet = job.___xx__xxx___x___x__xx__ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Get;
			// The counter is raised only for brains whose flag is clear and jobs that are not Get.
			// FinalizeJob sets the same counter back to 0 after a successful run.
			if (countFailure)
			{
				if (!job._xx___x_xx________x__x._____x____xx___x__x_xx_ && !isGet)
				{
					this._syncInfoStore._xx_x_xx_xx_x_xx_x_xx_(job._xx___x_xx________x__x, delegate(WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx.___xx____x__xx__xxxxxxxx syncInfo)
					{
						syncInfo._xxxxx_x__xxxxx_xx_xxxx++;
					});
				}
			}
			// With low disk space, an exception with no message or the generic message is reported
			// as a disk space problem instead. The exception is dropped, so no report option is
			// offered.
			if (this.IsDiskSpaceLow(job) && exception != null)
			{
				if (message == null || message == WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString(",ÿã÷µçÛÂØÌ\u0081¥²¶\u008E\u008F", ""), 1, false))
				{
					Logger.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("7\u0012\u001C\u001A\u00A0áïüðÆÎ\u0091ÙÑ¢í½¯Â\u0085\u009F\u0098\u0095&a}pG\tGR\u001E7-=z\u000E\u001D\u001BV\u0012â«áéÁÄË\u009B\u009C\u008C¼´ª\u00AD\u008F\u0089\u009D\u0095d*t`|C]@R-'p??\u000B\u0008\u001F\u0013ïï¯âò\u0084Ù×É¯µºõ³\u0096\u009EÑ\u0097f'}e}@O\u001F\u0018p4$32\u000C\u0008\u001CW\u001BýïöêÕÁÀØ\u009D³ª¡ãÀ", "tæ\u000EúrB[c") + string.Format("{0}", exception), Array.Empty<object>()), 490);
					exception = null;
					message = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("Rqau3aY@V2i\u0002:+'\u0003\u0002\u0013,öì÷þ", "}B6\u000B\t\u0085\u0085<\u00A0"), 0, false);
				}
			}
			// The job leaves the store before any dialog, so RequestSync can create a new job for
			// it right away.
			this.FinishJob(job);
			this.UpdateStatus(job, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("=\u000C\u0012à¤×ùöÊÈÐ", "SÛXæÓå"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Done, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Hidden, -1, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Hidden, -1);
			this.DeleteJobFolder(job);
			// Errors with either of these two messages are treated as quiet for flagged jobs.
			bool isQuietMessage = message == WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("ëÇÎ¬¸ÿ\u008C¶\u008B\u0088°\u0092eltjzHNQ", "Ó»_¿û=$KVÒ\\"), 0, false) || message == WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "ßÖn1L"), 0, false);
			if (job._x___xxx_x____xx__x)
			{
				// Flagged jobs show no dialog for quiet messages or for a message identical to the
				// last one shown under the same error key.
				if (isQuietMessage || (this._lastErrorMessages.ContainsKey(job._x____xxx___x_x_xxx___) && this._lastErrorMessages[job._x____xxx___x_x_xxx___] == message))
				{
					this._exchangeLogger._x___xx_x___x_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, job, DecodeString("OHCAHV(*t5\r\u001D\u0019\u0011\u0017æíçóÎÆ\u008FÙÛä\u00AD³°\u008C\u0092\u009C\u0090Ò$JA\\", ""), 505);
					return;
				}
			}
			// When the static brain/partner check is true, the error is only logged.
			if (WelreLio._xxxx__x__xxx_xx_xx_x_x_.___x_x_____xxx___x.__x___xx_xxxx_xx_xxxxxx(job._x_x_x__xxx_xxx_x___x, job._xxx_______x___xx_xx__x))
			{
				this._exchangeLogger._x___xx_x___x_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, job, DecodeString("ãÜ×µ¼º´\u0086È\u0081\u0099\u0089ljzy@\\FYSd$4y\u0006\u0006\u0007\u0019\tñï¿¸Êëï", ""), 509);
				return;
			}
			// Recorded before the dialog appears, so a repeat that arrives during the dialog
			// already counts as seen.
			this._lastErrorMessages[job._x____xxx___x_x_xxx___] = message;
			if (job.____xxxxxx___xxxx_xx____)
			{
				this.UpdateStatus(job, "", WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Idle, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Hidden, -1, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Hidden, -1);
			}
			// Added before the task starts, so a request that arrives before the dialog is visible
			// is already blocked.
			lock (this._errorDialogLock)
			{
				this._jobsShowingError.Add(job._x____xxx___x_x_xxx___);
			}
			// The dialog runs on its own task, so the stage thread ends without waiting for the
			// user.
			Task.Run(delegate
			{
				try
				{
					// With an exception, the dialog offers to send the exception text through the
					// transfer client.
					if (exception != null)
					{
						string text = message + Environment.NewLine + Environment.NewLine + WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "\u009E×å<$¼[\u009F\u0012¨A¨Ò"), 0, false);
						string reportOption = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("´\u0088qx|t\u000F{JXY", ""), 0, false);
						if (this._ui.__xxxx__x_xx__xx__(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("\u00147;?M/\u0003\n\u0010ôÉýúÎÆ×", "þÂ%`^\u001B²\tJ\u00A0\u001B¨¤Ó"), 0, false), text, new string[]
						{
							reportOption,
							WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString(":\nòùûõ\u008CêÑÙÝ\u00A0\u00A0", ""), 0, false)
						}) == reportOption)
						{
							this._transferClient.__________xxx_xx__xx_xx_(job, exception.ToString());
							return;
						}
					}
					else if (message == WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("\u009C¯³\u0087Å·\u008Bsg}8TJ]SU)#\u001E4(\u000B\u0019", "\u001AÁ9ºï¢Ä\u0083./h"), 0, false) && this._showSyncOptions != null)
					{
						// This message gets an extra button that calls _showSyncOptions with the
						// job's brain id.
						string optionsOption = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", ""), 0, false);
						if (this._ui.__xxxx__x_xx__xx__(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "Æf\u0016V7*äÝÁ\u0019~"), 0, false), message, new string[]
						{
							optionsOption,
							WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "ÚÏ®\u0002qB\t\u0083"), 0, false)
						}) == optionsOption)
						{
							this._showSyncOptions(job._x_x_x__xxx_xxx_x___x);
							return;
						}
					}
					else
					{
						// Any other message gets a dialog with a single button.
						this._ui.__xxxx__x_xx__xx__(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "Ô£uW\u0010Ü©ÁL"), 0, false), message, new string[]
						{
							WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", ", \u00ADê\u000BÒ"), 0, false)
						});
					}
				}
				finally
				{
					// Always runs, even when the dialog throws, so the error key cannot stay
					// blocked.
					lock (this._errorDialogLock)
					{
						this._jobsShowingError.Remove(job._x____xxx___x_x_xxx___);
					}
				}
			});
		}
		/// <summary>
		/// Used when a stage loop uses up MaxAttempts. It reports without an exception (so no
		/// report option) and without counting a failure.
		/// </summary>
		private void HandleRetriesExhausted(__x__xxxxx_xxx_x__x___x job)
		{
			this.HandleError(job, DecodeString("\u0015' v0\u0005\u0005\u000BYòâúçõÆÙ", ""), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "Ê\u0016$t"), 0, false), null, false);
		}
		/// <summary>
		/// Decides what follows a failed response. A retryable response sleeps with backoff and
		/// returns true. Any other response is passed to HandleError and returns false, and the
		/// caller then stops its stage.
		/// </summary>
		private bool ShouldRetry<T>(__x__xxxxx_xxx_x__x___x job, WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<T> result, int attempt) where T : WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<T>, new()
		{
			// At most one error is expected. SingleOrDefault throws on two or more, and that
			// exception ends up in RunStep's catch blocks.
			string error = result.Errors.SingleOrDefault<string>() ?? "";
			if (result.___x_xxx_x_xx__xx_xxxxxx)
			{
				// Attempt 1 waits 2 s, attempt 3 waits 8 s, and attempts 5 to 100 wait 32 s, each
				// plus jitter. Using all 100 attempts takes about 30 + 96 × 32 = 3102 s, a little
				// under 52 minutes.
				int delaySeconds = (int)Math.Min(Math.Pow(2.0, (double)attempt), MaxRetryDelaySeconds);
				// Next's upper bound is exclusive, so the jitter is 0 to 799 ms.
				int jitter = this._random.Next(0, 800);
				TimeSpan delay = TimeSpan.FromMilliseconds((double)(delaySeconds * 1000 + jitter));
				this._exchangeLogger._x___xx_x___x_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, job, DecodeString("£\u0087Ð\u0092\u008Ctbf;MJSBL7)7`A", "") + error + DecodeString("", "") + string.Format("{0:0.00}", delay.TotalSeconds) + DecodeString("=WNQV.#={", "Hk²¶\u008A"), 585);
				// Blocks the stage's pool thread. No lock is held here.
				Thread.Sleep(delay);
				return true;
			}
			string message;
			if (!string.IsNullOrEmpty(error))
			{
				message = error;
			}
			else
			{
				message = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "Ï\u0089u¶C¾\u007FªS"), 0, false);
			}
			// Only negotiation responses can ask for the failure to be counted. Other response
			// types never count.
			bool countFailure = false;
			WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._x_xx____x___xxxx______ negotiationResult = result as WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._x_xx____x___xxxx______;
			if (negotiationResult != null)
			{
				countFailure = negotiationResult._x___xxx___________x___;
			}
			this.HandleError(job, error, message, null, countFailure);
			return false;
		}
		/// <summary>
		/// First stage. It prepares the brain and asks the sync service to negotiate, retrying as
		/// needed. If negotiation says a sync should happen, its result is stored and the job moves
		/// to CreateLocalDelta (Send and Merge) or WaitForRemoteDelta (Get). Otherwise the job ends
		/// at once as done.
		/// </summary>
		private void Negotiate(__x__xxxxx_xxx_x__x___x job)
		{
			this._brainAccess.__xx__xxxx_x_x__x__xx_x(job._xx___x_xx________x__x);
			this._brainAccess.______xx___xxx_xxxx____(job._xx___x_xx________x__x);
			this.UpdateStatus(job, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "\u00105UüäÃõ\u001F"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Normal, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Visible, 0, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Indeterminate, -1);
			// Send runs create delta, upload, wait for remote merge, commit and finalize. Merge
			// adds wait for remote delta, download and local merge between upload and the remote
			// merge wait. Get skips create delta and upload.
			for (int attempt = 1; attempt <= MaxAttempts; attempt++)
			{
				WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._x_xx____x___xxxx______ result = this._syncService.__xxxxx_x_xxxx_x_xx(job);
				if (result.Succeeded())
				{
					// A successful response whose flag is false means nothing has to be exchanged.
					// The else branch finishes the job right away.
					if (result.________x_x__x___xxx)
					{
						// The negotiation result is stored first, because the later stages and the
						// log lines below read it from the job.
						lock (this._syncLock)
						{
							this._jobStore._xx_xx__xxxxxx___x_xx_x_(job, result);
						}
						this._exchangeLogger._x___xx_x___x_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, job, DecodeString("iLUX78r-\u0019\u0017\u000BO\\", "") + string.Format("{0}", job._xx___x_xx________x__x.__xx_xxxxx__xx____x_____), 637);
						this._exchangeLogger._x___xx_x___x_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, job, DecodeString("æÅ\u00AD©ñ¬¦\u0096\u0088ÎÛ", "ò»W¯\u0088ü]èÚñ}r½") + string.Format("{0}", job._x_x___xx_xxxx__xxxxx_x_), 638);
						this._exchangeLogger._x___xx_x___x_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, job, FormattableString.Invariant($"Window Open: {job.___xxx_x_x__x__x___x_.WindowOpenDateTime:yyyy-MM-dd HH:mm:ss.fff}, Window Close: {job.___xxx_x_x__x__x___x_.WindowCloseDateTime:yyyy-MM-dd HH:mm:ss.fff}, Common SyncPoint: {job.___xxx_x_x__x__x___x_.CommonSyncPointId}, Additional Common SyncPoints: {string.Join<Guid>(DecodeString("»¾", "¼\u0083ÝyÄ@XL\"Ö5È¾®"), job.___xxx_x_x__x__x___x_.AdditionalCommonSyncPointIds)}"), 639);
						if (job._x_x___xx_xxxx__xxxxx_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Send || job._x_x___xx_xxxx__xxxxx_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Merge)
						{
							lock (this._syncLock)
							{
								// 5 equals ProgressCreatingLocalDelta. CreateLocalDelta is called
								// on the same thread instead of through RunStep.
								this.SetState(job, _x__x_x__xxx_xx_xxxxx__x.CreatingLocalDelta, 5);
							}
							this.CreateLocalDelta(job);
							return;
						}
						if (job._x_x___xx_xxxx__xxxxx_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Get)
						{
							lock (this._syncLock)
							{
								this.SetState(job, _x__x_x__xxx_xx_xxxxx__x.WaitingForRemoteDelta, ProgressWaitingForRemoteDelta);
							}
							this.WaitForRemoteDelta(job);
							return;
						}
					}
					else
					{
						// Finishes without changing any data. The registry is notified, and any
						// earlier error text for the job is forgotten.
						this._exchangeLogger._x___xx_x___x_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, job, DecodeString("Ãû»ÁÁÑÙÙ\u00A0¿ó®\u008EÈ\u009C\u008F\u0093f", "å\u0089ï.FÛïø\u000E"), 662);
						this.FinishJob(job);
						this.UpdateStatus(job, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString(")øæì¸ÓËèÚØ®\u00A0«¦", ""), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Done, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Hidden, -1, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Hidden, -1);
						this._brainRegistry._xx_xx_x_x_x_x__x_xxxx_(job._xx___x_xx________x__x);
						if (this._lastErrorMessages.ContainsKey(job._x____xxx___x_x_xxx___))
						{
							this._lastErrorMessages.Remove(job._x____xxx___x_x_xxx___);
						}
					}
					return;
				}
				if (!this.ShouldRetry<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._x_xx____x___xxxx______>(job, result, attempt))
				{
					return;
				}
			}
			this.HandleRetriesExhausted(job);
		}
		/// <summary>
		/// Builds the local delta with the delta engine. Each of the two failure flags sends a text
		/// through the transfer client and ends the job with a counted failure. On success the job
		/// moves to uploading.
		/// </summary>
		private void CreateLocalDelta(__x__xxxxx_xxx_x__x___x job)
		{
			this.UpdateStatus(job, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("_jtB\u0006\u007FDX4* 0\u000E\0\"\u001A\u001FâæÕùëÇ", "^¯í\u00100îYEØ\u008A5 "), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Normal, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Visible, 5, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Indeterminate, -1);
			WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.____x___xxx_x_x__xxx__ deltaResult = this._deltaEngine.___xxxx_x_xx___xxx_xxx__(job);
			if (deltaResult._xx__xxx_x______x_x___)
			{
				string text = DecodeString("", "#\u0014Q²C¸3§±!v\t");
				this._transferClient.__________xxx_xx__xx_xx_(job, text);
				this.HandleError(job, text, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("xKW#i\u000B'.\u000C\u0018_1\u0011ðìøòÆùÑÃÖ¶", "LìóýÝ\u008D\u000C#³\u0019"), 0, false), null, true);
				return;
			}
			if (deltaResult.__xxx___x_x___x_xx______)
			{
				string text2 = DecodeString("\u00AD\u0097\u0086\u0092wx3yNF[WT*8r5\u000F\t\tU\u000Câþùë±", "ú\u008A¼¦·");
				this._transferClient.__________xxx_xx__xx_xx_(job, text2);
				this.HandleError(job, text2, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("FeMI\u001F}M4\"&u+\u0007\u0004\u0012\u000CëíÿÊÀÜÇâÒ«\u0087½·\u0087", "ññêFh¢HN!Ïü\u009D"), 0, false), null, true);
				return;
			}
			// The state is saved before the upload starts, so an interrupted run resumes at
			// UploadLocalDelta.
			lock (this._syncLock)
			{
				this.SetState(job, _x__x_x__xxx_xx_xxxxx__x.UploadingLocalDelta, ProgressUploading);
			}
			this.UploadLocalDelta(job);
		}
		/// <summary>
		/// Uploads the delta file from the job folder, starting at the byte offset stored on the
		/// job. The callback advances that offset in the store, so a retry or a later resume
		/// continues where the last upload stopped. Merge then waits for the remote delta; Send
		/// waits for the remote merge.
		/// </summary>
		private void UploadLocalDelta(__x__xxxxx_xxx_x__x___x job)
		{
			// The file's length is the total for the percentage. Length throws if the file is
			// missing, and RunStep's catch handles that.
			FileInfo deltaFile = new FileInfo(this._paths.__x___x__x____xx____xxx(job._x_xx_x_x_xx____x__xx_x));
			long totalBytes = deltaFile.Length;
			// Example: 30,000,000 of 120,000,000 bytes done gives 0.25 × 100 = 25 percent.
			this.UpdateStatus(job, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("\u0001 \u000E\u0004@ \u000CïåðüöÈÊ", "\u0007<KÃ\u0081\u000BØ~ù"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Normal, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Visible, ProgressUploading, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Visible, (int)((decimal)job.__x__x__x_xx_x_x__xx / (decimal)totalBytes * MaxAttempts));
			for (int attempt = 1; attempt <= MaxAttempts; attempt++)
			{
				WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse result = this._transferClient._x_xxx_x_xx___x_x_x_x_xx(job, deltaFile, job.__x__x__x_xx_x_x__xx, delegate(long uploadedBytes)
				{
					// Saving the uploaded count under the lock keeps it consistent with
					// RequestSync's reads.
					lock (this._syncLock)
					{
						this._jobStore._xx_x___x__x___xxx_x_x(job, uploadedBytes);
						this._exchangeLogger._x___xx_x___x_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, job, DecodeString("ôØÃÙÜ\u00A0®¶ù", "") + string.Format("{0:#,0}", uploadedBytes) + DecodeString("\u000B]_`", "k£å6\\") + string.Format("{0:#,0}", totalBytes) + DecodeString("", "ñÅZ½³¾Þ"), 743);
					}
					this.UpdateStatus(job, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("»\u0096\u0098\u009E+YcvNIK_S#", "\u0086Kã3ªûY"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Normal, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Visible, ProgressUploading, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Visible, (int)((decimal)job.__x__x__x_xx_x_x__xx / (decimal)totalBytes * MaxAttempts));
				});
				if (result.Succeeded())
				{
					if (job._x_x___xx_xxxx__xxxxx_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Merge)
					{
						lock (this._syncLock)
						{
							this.SetState(job, _x__x_x__xxx_xx_xxxxx__x.WaitingForRemoteDelta, ProgressWaitingForRemoteDelta);
						}
						this.WaitForRemoteDelta(job);
						return;
					}
					// A Get job has nothing to upload, so only Send and Merge move on from here.
					if (job._x_x___xx_xxxx__xxxxx_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Send)
					{
						lock (this._syncLock)
						{
							this.SetState(job, _x__x_x__xxx_xx_xxxxx__x.WaitingForRemoteMerge, ProgressWaitingForRemoteMerge);
						}
						this.WaitForRemoteMerge(job);
					}
					return;
				}
				if (!this.ShouldRetry<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse>(job, result, attempt))
				{
					return;
				}
			}
			this.HandleRetriesExhausted(job);
		}
		/// <summary>
		/// Polls the transfer client until the remote delta is available, then stores the returned
		/// value through the job store and moves to the download state. A disk space check decides
		/// whether the download starts, asks the user first, or ends the job.
		/// </summary>
		private void WaitForRemoteDelta(__x__xxxxx_xxx_x__x___x job)
		{
			this.UpdateStatus(job, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString(")øæì¸ÍÖÎÂØ²®\u00A0²\u008E\u0086\u0087\u009E\u008CeCoa}", "\u0084òY©8~o~M"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Normal, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Visible, ProgressWaitingForRemoteDelta, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Indeterminate, -1);
			for (int attempt = 1; attempt <= MaxAttempts; attempt++)
			{
				WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicGenericResponse<long> result = this._transferClient.__x__x__xxx__xx____x_x__(job);
				if (result.Succeeded())
				{
					lock (this._syncLock)
					{
						this._jobStore._x_x_xx___x_xxxx_xx_xxx_(job, result.Item);
						this._exchangeLogger._x___xx_x___x_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, job, DecodeString("#\u001D\u0012éùñ»ÆÌÜÃßå¯¼·\u0091\u009A\u008A\u0085\u008E`h3vDFHBUd87-@\u0013\u0001U", "\\_Áó(f") + string.Format("{0:#,0}", result.Item), 797);
						// Set before the disk check, so resuming or cancelling is handled from the
						// download state.
						this.SetState(job, _x__x_x__xxx_xx_xxxxx__x.DownloadingRemoteDelta, ProgressDownloading);
					}
					switch (this.CheckDiskSpace(job))
					{
					// A check that cannot read free space does not block the download.
					case SyncManager.DiskSpaceStatus.Unknown:
					case SyncManager.DiskSpaceStatus.Sufficient:
						this.DownloadRemoteDelta(job);
						return;
					// The user can continue anyway. Cancelling finishes the job without an error
					// dialog and leaves its folder in place.
					case SyncManager.DiskSpaceStatus.Low:
					{
						Logger.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("hP2(:/\u000B\u0008\u001C\u001B\u0007¥åýéÔÎÉßÞ\u00AD®¼\u00ADÀ\u0094\u009A\u009A\u008Eelw9SWOVYc%?x;\u000F\u001E\u001FU¢Ãÿõ¤\u0085", "QUù\u0097\u009F®G") + string.Format("{0}", job._x_xx_x_x_xx____x__xx_x) + DecodeString("\u0012{2&';fC", "") + string.Format("{0}", job._x_x_x__xxx_xxx_x___x), Array.Empty<object>()), 812);
						string title = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("Mb}f}DO\u001FzM'$:\u0012\u0011+\u0015\u001E\u0010âÞöîÓÁÊÀØ\u00A0", ""), 0, false);
						string message = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("ØùÐÙÐßÚè\u009D»¨\u0091\u0080\u0092\u009B\u009BOcgnDOYTW \"'\t\u0011\t\u000C\u0013", ""), 0, false);
						string continueOption = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("¨\u0084\u008Cth`;XL]_TP')", ""), 0, false);
						string cancelOption = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString(",\0\u0008÷åÿ¶ÜÇÃ×Þ®", "$ð\u001C=\u00A0\u0002"), 0, false);
						if (this._ui.__xxxx__x_xx__xx__(title, message, new string[]
						{
							continueOption,
							cancelOption
						}) == continueOption)
						{
							this.DownloadRemoteDelta(job);
							return;
						}
						this.FinishJob(job);
						this.UpdateStatus(job, "", WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Done, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Hidden, -1, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Hidden, -1);
						return;
					}
					// Shows a notice and finishes the job. There is no continue option here.
					case SyncManager.DiskSpaceStatus.Insufficient:
						Logger.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("¹\u009D\u009B`eu7jJ\u000CwU6&#9<\0K0\u000Báîà¯¼êÄÂÍÙ\u00A0¤·²\u0087\u0087\u0084×\u008DrbfzEL\u0010DN$/6z\u000E\u0006O\u0012\u0014÷à¼¹êÈÌ\u008F\u009C", "Wä2~×ØmµésdÃ\u0095") + string.Format("{0}", job._x_xx_x_x_xx____x__xx_x) + DecodeString("¥ÎáûÈÆ\u0095\u0096", "N^¥3ëx") + string.Format("{0}", job._x_x_x__xxx_xxx_x___x), Array.Empty<object>()), 829);
						this._ui.__xxx__x__x___xxxx_x_x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("lM\\E\\#.|\u001B\u0012\u0006\u0007\u001B5ðÈôññÁÿÑÏ°\u00A0µ¡»\u0081", "ñ©O6UõÙ¦úy\u000Exp\u0087\u0019"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("¼\u009Dstory\rc_KJ +=8\u000B\u000C\u001E\u0003-õíðÿ", "Pc|Ázè½§{\u00A0"), 0, false));
						this.FinishJob(job);
						this.UpdateStatus(job, "", WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Done, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Hidden, -1, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Hidden, -1);
						return;
					// Only reached for a value outside the four named members.
					default:
						this.HandleRetriesExhausted(job);
						return;
					}
				}
				if (!this.ShouldRetry<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicGenericResponse<long>>(job, result, attempt))
				{
					return;
				}
			}
			this.HandleRetriesExhausted(job);
		}
		/// <summary>
		/// Downloads the remote delta, starting from the byte count stored on the job. The progress
		/// callback updates that count under _syncLock, which lets a retry continue from it. The
		/// percentage divides the stored count by the required total, and the job then moves on to
		/// MergeLocally.
		/// </summary>
		private void DownloadRemoteDelta(__x__xxxxx_xxx_x__x___x job)
		{
			this.UpdateStatus(job, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("*ùéí»ØÌÝßÔÐ§©½µ\u0085", ""), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Normal, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Visible, ProgressDownloading, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Visible, (int)((decimal)job._x_____xx_xx_x__x__x___x / (decimal)job._xx_x_x_x__x___xxxxx_ * MaxAttempts));
			for (int attempt = 1; attempt <= MaxAttempts; attempt++)
			{
				WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse result = this._transferClient.__x__x_x____xxxx___x____(job, job._x_____xx_xx_x__x__x___x, delegate(long downloadedBytes)
				{
					lock (this._syncLock)
					{
						this._jobStore._xxx__x____x_x_xx____x__(job, downloadedBytes);
					}
					this._exchangeLogger._x___xx_x___x_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, job, DecodeString("", "\u0015\u0008þDu9") + string.Format("{0:#,0}", downloadedBytes) + DecodeString("C\u0005\u0017X", "") + string.Format("{0:#,0}", job._xx_x_x_x__x___xxxxx_) + DecodeString("\u0016_=?7*", "=2{K×Òz\u008AÆmcì\u0088"), 861);
					this.UpdateStatus(job, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "Bp®zÅðb½Òn"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Normal, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Visible, ProgressDownloading, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Visible, (int)((decimal)job._x_____xx_xx_x__x__x___x / (decimal)job._xx_x_x_x__x___xxxxx_ * MaxAttempts));
				});
				if (result.Succeeded())
				{
					lock (this._syncLock)
					{
						this.SetState(job, _x__x_x__xxx_xx_xxxxx__x.MergingLocally, ProgressMerging);
					}
					this.MergeLocally(job);
					return;
				}
				if (!this.ShouldRetry<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse>(job, result, attempt))
				{
					return;
				}
			}
			this.HandleRetriesExhausted(job);
		}
		/// <summary>
		/// Polls until the remote side has merged, then saves CommittingSyncPoints and calls
		/// CommitSyncPoints on the same thread.
		/// </summary>
		private void WaitForRemoteMerge(__x__xxxxx_xxx_x__x___x job)
		{
			this.UpdateStatus(job, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("@cOK\u0001fO+(7*\u0013\u000E\0\u00128âþðÊúËÂÀÞ®°", "P\u0084Sê\u0007"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Normal, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Visible, ProgressWaitingForRemoteMerge, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Indeterminate, -1);
			for (int attempt = 1; attempt <= MaxAttempts; attempt++)
			{
				WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse result = this._transferClient._x__x_xx__x____xxxxxx_x_(job);
				if (result.Succeeded())
				{
					lock (this._syncLock)
					{
						this.SetState(job, _x__x_x__xxx_xx_xxxxx__x.CommittingSyncPoints, ProgressCommitting);
					}
					this.CommitSyncPoints(job);
					return;
				}
				if (!this.ShouldRetry<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse>(job, result, attempt))
				{
					return;
				}
			}
			this.HandleRetriesExhausted(job);
		}
		/// <summary>
		/// Applies the downloaded delta to the local brain. For Merge jobs it also processes
		/// changed file and image entities and applies the snapshot taken before the merge. It then
		/// always moves on to wait for the remote merge, Get jobs included.
		/// </summary>
		private void MergeLocally(__x__xxxxx_xxx_x__x___x job)
		{
			this.UpdateStatus(job, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("Ps\u007F{1v_[X':#>0\u0002(\u0012\u000EàÄàõüÈÇË", "Y\u001B\u001Dq.\u009Aú"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Normal, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Visible, ProgressMerging, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Indeterminate, -1);
			// True when the brain's own saved state is either remote-wait state.
			bool waitingForRemote = job._xx___x_xx________x__x.__xx_xxxxx__xx____x_____ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._____xxx_xx_xx__xxx_x__x.WaitingForRemoteMerge || job._xx___x_xx________x__x.__xx_xxxxx__xx____x_____ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._____xxx_xx_xx__xxx_x__x.WaitingForRemoteDelta;
			// Plain & and | on bools evaluate both sides but give the same results as && and ||.
			bool mergeWhileWaiting = job._x_x___xx_xxxx__xxxxx_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Merge & waitingForRemote;
			// applyOnly is true for Send, and for Merge while the brain waits on the remote side.
			// It is false for Get and for any other Merge.
			bool applyOnly = job._x_x___xx_xxxx__xxxxx_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Send | mergeWhileWaiting;
			// Always false in this method.
			bool keepLocal = false;
			// Only Merge jobs take a snapshot; for Send and Get it stays null.
			WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x_xxxxxxx_x_x_xx_x__x_ snapshot = (job._x_x___xx_xxxx__xxxxx_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Merge) ? WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x_xxxxxxx_x_x_xx_x__x_.___x___x_x____x_xxx_x_(job._x_x_x__xxx_xxx_x___x) : null;
			// For Get jobs on brains whose flag is clear, sync info is updated before the delta is
			// applied.
			if (job._x_x___xx_xxxx__xxxxx_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Get)
			{
				if (!job._xx___x_xx________x__x._____x____xx___x__x_xx_)
				{
					this._syncInfoStore._xxx______x__x______x(job);
					this._exchangeLogger._x___xx_x___x_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Debug, job, DecodeString("", "] vñy¢\"OöË"), 933);
				}
			}
			this._deltaEngine.__x__x__xxx_x_x_xx_x_x_x(job, applyOnly, keepLocal, snapshot);
			if (job._x_x___xx_xxxx__xxxxx_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Merge)
			{
				WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_.___x__xx_x_x___x__x__xx pathResolver = this._filePathResolverFactory._______xx__x__xxxx_x(job._xx___x_xx________x__x);
				// Reads the change list from the job's work folder and keeps only File and Image
				// entities, so other changed entities are not touched here.
				foreach (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ entity in WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x._x_x__xx_____xx_x_x_xx__._x_________x_xxxxx__x__x<WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x._xx__xxxx_xxxx_xx___x_x<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>>(Path.Combine(this._paths.__xxx___xxx_xxx_x__xx(job._x_xx_x_x_xx____x__xx_x), WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x._x___x__xxxxx_x_x_______._x__xx_xx___x__xxx__xx_x)).Select((WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x._xx__xxxx_xxxx_xx___x_x<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______> change) => change.Entity).Where((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ changedEntity) => changedEntity.Type == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.File || changedEntity.Type == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.Image))
				{
					// Each file's resolved path goes to the graphics manager and to the static
					// helper below.
					string filePath = pathResolver.__xx_xxxxx__xxxx________(entity);
					this._graphicsManager.__xxxx___x____x_x____x_.______xx_____x_xxx(filePath);
					Ixlerio._x_x_xx__x__x_xxxxx___._x_x_xx__xx_xxxxx_x_xxxx.__xx__xxxxxxxx__xxxxx._x___xx_x_xx_x_x_x_x_x__(filePath, null);
				}
				if (snapshot != null)
				{
					WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x__xx_x___xxxx_xxx_.__xxx_xx_x__xx__xxxx____(new WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x____xxxxx__x__xx(snapshot));
				}
			}
			// Saving the state here lets a resumed job start again at WaitForRemoteMerge, not at
			// the merge.
			lock (this._syncLock)
			{
				this.SetState(job, _x__x_x__xxx_xx_xxxxx__x.WaitingForRemoteMerge, ProgressWaitingForRemoteMerge);
			}
			this.WaitForRemoteMerge(job);
		}
		/// <summary>
		/// Asks the remote side to commit sync points, retrying as needed, then saves Finalizing
		/// and calls FinalizeJob on the same thread.
		/// </summary>
		private void CommitSyncPoints(__x__xxxxx_xxx_x__x___x job)
		{
			this.UpdateStatus(job, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "Ã\u0084à£è3ÚEä@"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Normal, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Visible, ProgressWaitingForRemoteMerge, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Indeterminate, -1);
			for (int attempt = 1; attempt <= MaxAttempts; attempt++)
			{
				WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse result = this._transferClient._xxxx__x_x_____xxxx__x_(job);
				if (result.Succeeded())
				{
					lock (this._syncLock)
					{
						this.SetState(job, _x__x_x__xxx_xx_xxxxx__x.Finalizing, ProgressCommitting);
					}
					this.FinalizeJob(job);
					return;
				}
				if (!this.ShouldRetry<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse>(job, result, attempt))
				{
					return;
				}
			}
			this.HandleRetriesExhausted(job);
		}
		/// <summary>
		/// Calls Finalize remotely. On success it finishes the job and records the new sync point
		/// on the brain's sync info (resetting the failure counter), offers to open the brain when
		/// a matching pending request exists, and deletes the job folder.
		/// </summary>
		private void FinalizeJob(__x__xxxxx_xxx_x__x___x job)
		{
			this.UpdateStatus(job, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("5\u0014\u001A\u0018¬ÏùùÿÉÅÉÓ¯¯", ""), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Normal, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Visible, ProgressCommitting, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Indeterminate, -1);
			for (int attempt = 1; attempt <= MaxAttempts; attempt++)
			{
				WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse result = this._transferClient.Finalize(job);
				if (result.Succeeded())
				{
					// FinishJob sets Finished and removes the job from the store. That is why
					// PromptToOpenBrain's Finished check below passes.
					this.FinishJob(job);
					this.UpdateStatus(job, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("¦\u0085jh<ZOJ^YY7/5", "ÕDßû\u007F\u001Dã"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Done, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Hidden, -1, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Hidden, -1);
					this._brainRegistry._xx_xx_x_x_x_x__x_xxxx_(job._xx___x_xx________x__x);
					// Brains whose flag is set skip all sync info and registry bookkeeping and the
					// open prompt.
					if (!job._xx___x_xx________x__x._____x____xx___x__x_xx_)
					{
						this._syncInfoStore.__x_x_______xx__x_______(job._xx___x_xx________x__x, job.___xxx_x_x__x__x___x_.NewSyncPointDateTime);
						// Setting the counter back to 0 pairs with HandleError, which increments
						// it after each counted failure.
						this._syncInfoStore._xx_x_xx_xx_x_xx_x_xx_(job._xx___x_xx________x__x, delegate(WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx.___xx____x__xx__xxxxxxxx syncInfo)
						{
							syncInfo._x_x__x_xxxxxxx___x__xx = __x____x___x_xxxx_x__x.___xxx_x_xxxx__x___xxx__;
							syncInfo._xxxxx_x__xxxxx_xx_xxxx = 0;
						});
						if (job._x_x___xx_xxxx__xxxxx_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Send || job._x_x___xx_xxxx__xxxxx_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Get)
						{
							WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x__xx_x___xxxx_xxx_._x___x_xxxx___x_xxxxx_();
							// Only the first registry entry for the brain is updated, and none
							// when the list is empty.
							__x_xx____x_xxx__xx_x_xx registryEntry = this._brainRegistry.__xxxx___x_____x_xxx_xx_(job._xx___x_xx________x__x).FirstOrDefault<__x_xx____x_xxx__xx_x_xx>();
							if (registryEntry != null)
							{
								registryEntry._xx_x____xx__x__x___x___._xx___x___xxx__x_xx_x_x(job._x_x_x__xxx_xxx_x___x, job._xxx_______x___xx_xx__x);
							}
							if (job._x_x___xx_xxxx__xxxxx_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Get)
							{
								this._syncInfoStore.__x_xx__x_x____x_x_x__xx();
							}
						}
						SyncManager.SyncRequest pendingRequest;
						// _pendingRequests is shared with RequestSync, so it is read under
						// _syncLock.
						lock (this._syncLock)
						{
							pendingRequest = this._pendingRequests.FirstOrDefault((SyncManager.SyncRequest request) => request.BrainId == job._x_x_x__xxx_xxx_x___x && request.PartnerId == job._xxx_______x___xx_xx__x);
						}
						// FirstOrDefault returns the default struct when nothing matches, and that
						// equals Empty.
						bool found = !pendingRequest.Equals(SyncManager.SyncRequest.Empty);
						// By precedence this reads Get || ((Merge & found) && ThoughtId not
						// empty). A Get job always reaches the prompt; a Merge job reaches it only
						// with a matching request that has a thought id.
						if (job._x_x___xx_xxxx__xxxxx_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Get || job._x_x___xx_xxxx__xxxxx_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Merge & found && pendingRequest.ThoughtId != Guid.Empty)
						{
							this.PromptToOpenBrain(job, pendingRequest);
							// The matched entry is removed after the prompt, so one request
							// prompts only once.
							if (found)
							{
								lock (this._syncLock)
								{
									this._pendingRequests.Remove(pendingRequest);
								}
							}
						}
					}
					this.DeleteJobFolder(job);
					if (this._lastErrorMessages.ContainsKey(job._x____xxx___x_x_xxx___))
					{
						this._lastErrorMessages.Remove(job._x____xxx___x_x_xxx___);
					}
					return;
				}
				if (!this.ShouldRetry<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse>(job, result, attempt))
				{
					return;
				}
			}
			this.HandleRetriesExhausted(job);
		}
		/// <summary>
		/// Shows the open prompt only for a Finished job. Get jobs use their own title, message and
		/// open text. Choosing open raises OpenBrainRequested with the request's brain, partner and
		/// thought ids.
		/// </summary>
		private void PromptToOpenBrain(__x__xxxxx_xxx_x__x___x job, SyncManager.SyncRequest request)
		{
			if (job.__x____x_xx_x_xxxxxxxx == _x__x_x__xxx_xx_xxxxx__x.Finished)
			{
				string title = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "ö\u000C9eéûæ²"), 0, false);
				string message = string.Format(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("3àÿàûÆÍ\u0081øÜ²¢µ¸\u0094\u0082º\u009A¨ldg~HSoSH&8\u0002!1\u0005", "\u008Fè,Ù"), 1, false), request.Name);
				string openOption = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "\u0083\u0013rOR¬p\u000Fà¾;äsë»<Å"), 0, false);
				string laterOption = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("ÏáïÖÆÞ\u0099ý¤¢°¿\u008D", "}³\u008AÑ\u0081;Ø@LÂ"), 0, false);
				if (job._x_x___xx_xxxx__xxxxx_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Get)
				{
					title = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("÷¤»¼·º\u0081Å°\u008B`aaPtJBAQ%#\n:+\r\u0006\u001E\u0019\u001Bïãó", "\u0008.(\\©\u0008XìR£"), 0, false);
					message = string.Format(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("VGZCVY b\u0011(\0\u0001\u00010\u0014êâáñÅÃêÚË\u00AD¦¾¹»\u008F\u0083\u0093", "ÜÓÈ¡Zþü\u0001"), 1, false), request.Name);
					openOption = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("qO5< 8s+\u001B\u0017\u0017", ""), 0, false);
				}
				if (this._ui.__xxxx__x_xx__xx__(title, message, new string[]
				{
					openOption,
					laterOption
				}) == openOption)
				{
					this.OpenBrainRequested?.Invoke(this, new _xxxx___x____xxx_x_x_(request.BrainId, request.PartnerId, request.ThoughtId));
				}
			}
		}
		/// <summary>
		/// Ends a job under _syncLock: it sets Finished, raises SyncFinished and removes the job
		/// from the store, so ProcessQueue's next poll can start another job. The brain call
		/// afterwards runs outside the lock.
		/// </summary>
		private void FinishJob(__x__xxxxx_xxx_x__x___x job)
		{
			lock (this._syncLock)
			{
				this.SetState(job, _x__x_x__xxx_xx_xxxxx__x.Finished, 0);
				this.SyncFinished?.Invoke(this, new _x_xx____xx__x__xx____xx(job));
				this._jobStore.___xxxx_xxx_x__x_xxxx___(job);
			}
			this._brainAccess.__xx______x__xx__xx_x_x_(job._xx___x_xx________x__x);
		}
		/// <summary>
		/// Checks the volumes holding the data path and the work path. Space is low when either has
		/// less than MinimumFreeBytes. For example, 800,000,000 free on either volume gives true.
		/// </summary>
		private bool IsDiskSpaceLow(__x__xxxxx_xxx_x__x___x job)
		{
			// GetPathRoot reduces each path to its volume root, so the two can be compared and
			// queried for free space.
			string dataRoot = Path.GetPathRoot(this._storage.___xx___x_xxx_x__x_x__x_());
			string workRoot = Path.GetPathRoot(this._paths._xxx_x__x_xx__x_x___xxxx());
			long dataFree = this._nativeUtilities._xx____xx__xxx_x__x__x(dataRoot);
			long workFree = this._nativeUtilities._xx____xx__xxx_x__x__x(workRoot);
			bool isLow = dataFree < MinimumFreeBytes || workFree < MinimumFreeBytes;
			if (isLow)
			{
				Logger._____x_x__x_x__xxx__x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("IwtHNV\u0019!)*u8\u0011\u0003\u0007\u001D_ëìí»ÀÌ\u0090ØË±ì¼¼Á\u009B\u009F\u0097\u009E`\"3IUI[CNd; 0\u000F\u0015N\u0001\u0013£éýýþÈÄÚÜâ¼\u00A0÷\u00AD\u009C\u0082\u0090Úhfr->G^RS/;\u001D92\u0010QR", "×¼j\u0010\u009Dá^Ç¶gN\u008B§\u00A0") + dataRoot + DecodeString("þù", "") + string.Format("{0:N0}", dataFree) + DecodeString("\\áóåýì\u0086ÌÂÚ«¥±µ²\u0080ÂÓ\u008Egd`EqJX\t\u001A", "") + workRoot + DecodeString("KN", "A5\u001BÕ\\\u001EÁ»#R") + string.Format("{0:N0}", workFree) + DecodeString("", "Ñ¤Ç\u007Fy÷ëy¢\t"), Array.Empty<object>()), 1122);
			}
			return isLow;
		}
		/// <summary>
		/// Grades the free space against the job's required bytes. When both paths are on one
		/// volume the stricter multiples below apply, and when they differ each volume is tested
		/// separately. A zero result from the free space query counts as Unknown.
		/// </summary>
		private SyncManager.DiskSpaceStatus CheckDiskSpace(__x__xxxxx_xxx_x__x___x job)
		{
			string dataRoot = Path.GetPathRoot(this._storage.___xx___x_xxx_x__x_x__x_());
			string workRoot = Path.GetPathRoot(this._paths._xxx_x__x_xx__x_x___xxxx());
			long dataFree = this._nativeUtilities._xx____xx__xxx_x__x__x(dataRoot);
			long workFree = this._nativeUtilities._xx____xx__xxx_x__x__x(workRoot);
			long requiredBytes = job._xx_x_x_x__x___xxxxx_;
			Logger._____x_x__x_x__xxx__x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("g{ypL]XJ \u000866\u0015\t,\u0019\u0010ôù÷êÓÂÊùÙ\u00AD\u00AD¥°åÆ", "") + string.Format("{0:N0}", requiredBytes) + DecodeString("ã¨¨¬º\u0095ÃÔ\u0099qkxvltB[Oxi", "cÒ\u008B\u0002\"bjôad\t\u00A0/") + dataRoot + DecodeString("ÏÊ", "D.Ô\u009C8¡\u0082ñº \tò") + string.Format("{0:N0}", dataFree) + DecodeString("", "öÉ@Ê\u0003KF") + workRoot + DecodeString("º½", "03×[\u0007Ã\u001C¨") + string.Format("{0:N0}", workFree) + DecodeString("", "(ëÃK"), Array.Empty<object>()), 1137);
			// Queries the data root a second time. A result of zero means the free space could not
			// be read.
			if (this._nativeUtilities._xx____xx__xxx_x__x__x(dataRoot) == 0L)
			{
				Logger.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("ÂêûõÅÃ\u008EÁÓã¸´¬\u00AD\u008F\u0088\u0082\u009E#lc}z\u0006^DZ!,~w\u0017\u0011L\u0004\u0013íä¯ôø\u0084ÊÁÊµª«±ü\u0097\u0082\u0094\u008Ae'gf<FD^MX.m'+\u0003\n\u0015W\u001FóíúöÀÊÃÓ\u0093", "I1^«Rý\u0013étûX"), Array.Empty<object>()), 1141);
				return SyncManager.DiskSpaceStatus.Unknown;
			}
			// Roots are compared as plain strings to decide whether the paths share a volume.
			if (dataRoot == workRoot)
			{
				// Same volume, 100,000,000 required: 500,000,000 free is Sufficient, 220,000,000
				// is Low, anything less is Insufficient.
				if (dataFree >= requiredBytes * 5L)
				{
					return SyncManager.DiskSpaceStatus.Sufficient;
				}
				if (dataFree >= requiredBytes * 2.2)
				{
					return SyncManager.DiskSpaceStatus.Low;
				}
				return SyncManager.DiskSpaceStatus.Insufficient;
			}
			// Different volumes, 100,000,000 required: both need at least 250,000,000 free for
			// Sufficient and 125,000,000 for Low. Otherwise the result is Insufficient.
			if (dataFree >= requiredBytes * 2.5 && workFree >= requiredBytes * 2.5)
			{
				return SyncManager.DiskSpaceStatus.Sufficient;
			}
			if (dataFree >= requiredBytes * 1.25 && workFree >= requiredBytes * 1.25)
			{
				return SyncManager.DiskSpaceStatus.Low;
			}
			return SyncManager.DiskSpaceStatus.Insufficient;
		}
	}
}
