/*
 * Runs brain synchronization jobs on the client. RequestSync turns a request into a stored job and
 * either starts it, queues it as Pending, resumes it or restarts it. A background loop started by
 * Start launches queued jobs one at a time. Each job runs as a chain of steps: negotiate, create
 * and upload the local delta, wait for and download the remote delta, merge, wait for the remote
 * merge, commit sync points and finalize. Each step retries its server call with backoff and then
 * calls the next step directly or fails the job. _syncLock guards the job store and pending
 * activations, and RequestSync does nothing until Start has supplied its callbacks.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client.Brains;
using WelreLio.Core;
using WelreLio.Core.Api;
using WelreLio.Core.Data;
using WelreLio.Core.Locking;
using WelreLio.Core.Model;
using WelreLio.Core.Storage;
using WelreLio.Core.Sync;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Sync;

/// <summary>
/// One running job at a time is enforced by convention, not by the store. ProcessQueue and
/// RequestSync both check IsRunning across all stored jobs under _syncLock before starting a
/// Negotiate step, and RunStep sets the running flag before it returns.
/// </summary>
public sealed class ClientSyncOrchestrator : IClientSyncOrchestrator
{
  /// <summary>
  /// Primary percent values passed with each state change and step progress report. They rise in
  /// the order the steps run.
  /// </summary>
  private const int ProgressNegotiating = 0;
  private const int ProgressCreatingLocalDelta = 5;
  private const int ProgressUploading = 20;
  private const int ProgressWaitingForRemoteDelta = 35;
  private const int ProgressDownloading = 50;
  private const int ProgressMerging = 65;
  private const int ProgressWaitingForRemoteMerge = 80;
  private const int ProgressFinalizing = 95;
  /// <summary>
  /// Cap on the exponential retry delay in HandleFailedResult. 2^attempt first reaches 32 at
  /// attempt 5, so every later attempt waits 32 seconds plus jitter.
  /// </summary>
  private const int MaxBackoffSeconds = 32;
  /// <summary>
  /// Number of tries each step makes before OnRetriesExhausted fails the job. Only transient
  /// failures use more than one try.
  /// </summary>
  private const int MaxAttempts = 100;
  /// <summary>
  /// Threshold compared with the free space on both the data drive and the sync drive in
  /// IsLowOnDiskSpace. Less than this on either drive counts as low.
  /// </summary>
  private const int MinFreeDiskSpace = 1000000000;

  private static readonly ILogger Logger = LogManager.GetLogger(Unscramble("öÁÕõÌ¤¥½ô¢\u0084\u0086\u0093\u0093q\"@cOK\u0001uQ-.<-3\u001E\0\u00163ñéùýìÒßÕÏ\u00AD»", "òU\nPÐ-"));

  /// <summary>
  /// Set by Start. While it is null, RequestSync logs an error and ignores every request, including
  /// downloads.
  /// </summary>
  private Func<bool> _isSyncAllowed;
  /// <summary>
  /// Set by Start and may be null. When it is null, FailJob shows a plain message instead of
  /// offering the brain options button.
  /// </summary>
  private Action<Guid> _showBrainOptions;
  private readonly AppEnvironment _environment;
  private readonly AppPaths _appPaths;
  private readonly SyncJobRepository _jobs;
  private readonly SyncNegotiator _negotiator;
  private readonly DeltaProcessor _deltaProcessor;
  private readonly SyncServerClient _server;
  private readonly SyncPathProvider _syncPaths;
  private readonly ISyncDataStore _dataStore;
  private readonly IUserDialogs _dialogs;
  private readonly BrainWindowManager _windows;
  private readonly IBrainFilePathResolverFactory _pathResolverFactory;
  private readonly IGraphicsManager _graphics;
  private readonly IClientLogic _clientLogic;
  private readonly BrainLockManager _locks;
  private readonly AppDirectories _directories;
  private readonly INativeCoreUtilities _nativeUtilities;
  private readonly IDataExchangeLogger _exchangeLog;

  /// <summary>
  /// Guards the job repository, every state change and _pendingActivations. RequestSync releases it
  /// by hand while its resume dialog is open, so other threads can hold it meanwhile.
  /// </summary>
  private readonly object _syncLock = new object();
  /// <summary>
  /// Source of the 0–799 ms jitter added to each transient retry delay.
  /// </summary>
  private readonly Random _random = new Random();
  /// <summary>
  /// Last failure message shown per job NotificationKey. Automatic jobs that fail with the same
  /// text again stay silent. An entry is removed when a job for that key finishes or its
  /// negotiation is not accepted.
  /// </summary>
  private readonly Dictionary<Guid, string> _lastErrorMessages = new Dictionary<Guid, string>();
  /// <summary>
  /// Brains whose user should be offered to open them once their job finishes. Entries are structs,
  /// so the set compares them by their field values, and adding an identical entry twice keeps one.
  /// </summary>
  private readonly HashSet<PendingActivation> _pendingActivations = new HashSet<PendingActivation>();
  private readonly object _errorDialogLock = new object();
  /// <summary>
  /// Keys for which a failure dialog is currently open. RequestSync drops requests whose
  /// brain/account key is in this set, and FailJob removes the key when its dialog closes.
  /// </summary>
  private readonly HashSet<Guid> _errorDialogsShown = new HashSet<Guid>();
  /// <summary>
  /// Marker files and folders. A subfolder of the sync folder that holds any of them is treated as
  /// job data by CleanUpJobs.
  /// </summary>
  private string[] _jobFileNames = new string[] { SyncFileNames.LocalDelta, SyncFileNames.JobInfo };
  private string[] _jobFolderNames = new string[] { SyncFolderNames.Delta, SyncFolderNames.Download, SyncFolderNames.Upload, SyncFolderNames.Merge, SyncFolderNames.Backup };

  /// <summary>
  /// Raised by SetState on every state change and, in service mode, by UpdateProgress in place of
  /// the progress dialog.
  /// </summary>
  public event EventHandler<SyncProgressChangedEventArgs> ProgressChanged;

  /// <summary>
  /// Raised from NotifyFinished when the user chooses to open the brain that just synced.
  /// </summary>
  public event EventHandler<BrainActivationEventArgs> BrainActivationRequested;

  /// <summary>
  /// Raised by RunStep only when a job goes from not running to running, so a chain of steps raises
  /// it once.
  /// </summary>
  public event EventHandler<SyncJobEventArgs> JobStarted;

  /// <summary>
  /// Raised by FinishJob while _syncLock is held. Handlers that wait on another thread that needs
  /// the lock would block.
  /// </summary>
  public event EventHandler<SyncJobEventArgs> JobFinished;

  public ClientSyncOrchestrator(
    AppEnvironment environment,
    AppPaths appPaths,
    SyncJobRepository jobs,
    SyncNegotiator negotiator,
    DeltaProcessor deltaProcessor,
    SyncServerClient server,
    SyncPathProvider syncPaths,
    ISyncDataStore dataStore,
    IUserDialogs dialogs,
    BrainWindowManager windows,
    IBrainFilePathResolverFactory pathResolverFactory,
    IGraphicsManager graphics,
    IClientLogic clientLogic,
    BrainLockManager locks,
    AppDirectories directories,
    IDataExchangeLoggerProvider loggerProvider,
    INativeCoreUtilities nativeUtilities)
  {
    this._environment = environment;
    this._appPaths = appPaths;
    this._jobs = jobs;
    this._negotiator = negotiator;
    this._deltaProcessor = deltaProcessor;
    this._server = server;
    this._syncPaths = syncPaths;
    this._dataStore = dataStore;
    this._dialogs = dialogs;
    this._windows = windows;
    this._pathResolverFactory = pathResolverFactory;
    this._graphics = graphics;
    this._clientLogic = clientLogic;
    this._locks = locks;
    this._directories = directories;
    this._nativeUtilities = nativeUtilities;
    // The exchange log receives the per-job trace of states, transfer progress and retries written
    // throughout the steps.
    this._exchangeLog = loggerProvider.GetLogger(Unscramble("è«¯\u0093ª¾\u008F\u0083Ú¸octvk\u0008~MU!g\u0013;7\0\u0002\u0007)øæìÙïÇÃ×Ê´µ¯¡³\u0091", ""));
  }

  /// <summary>
  /// Must be called before RequestSync has any effect. Job store initialization and cleanup run
  /// under _syncLock, so no request can act on stale jobs while the store is repaired.
  /// </summary>
  public void Start(Func<bool> isSyncAllowed, Action<Guid> showBrainOptions)
  {
    this._isSyncAllowed = isSyncAllowed;
    this._showBrainOptions = showBrainOptions;
    lock (this._syncLock)
    {
      this._jobs.Initialize();
      try
      {
        this.CleanUpJobs();
      }
      catch (DbUpdateConcurrencyException)
      {
        // A concurrency failure during cleanup resets the job store and runs the cleanup once
        // more. A second failure propagates out of Start before the queue loop is started.
        Logger.Error(LogMessage.Format(Unscramble("µ\u0092kofhSMAUDd.*:\u0005\u0017\u001A\u001C\u0013íªæðúÈ\u008DÁË¦¨¤¾°\u0082Ì\u0081\u008Flgyyy\u0005F\\X2fo\u0017)\u0010\u000E\u001F\tôîàò¼×Å\u0091ÞÖ¾ãúõ", "³¾á¢àB\u0017ÊD¥ED")));
        this._jobs.Reset();
        Logger.Info(LogMessage.Format(Unscramble("3\u001B\u0017àâçÉØÆÌüÒ¦¸ò\u00AD\u0081\u0085\u0082\u0090Ülja9BBK[\u001C1/3-6\n\u0019ZU¬", "¥Ìx\u0085I")));
        this.CleanUpJobs();
      }
    }
    // ProcessQueue never returns, so it runs on its own thread-pool task for the life of the
    // process.
    Task.Run(() => this.ProcessQueue());
  }

  /// <summary>
  /// Brings stored state back in line with a fresh process. It releases each stored brain's lock,
  /// deletes job-like folders that belong to no stored job and clears every running flag. It
  /// returns the jobs that were flagged as running before the flags were cleared.
  /// </summary>
  private List<SyncJob> CleanUpJobs()
  {
    List<SyncJob> jobs = this._jobs.GetAll();
    foreach (SyncJob job in jobs)
      this._locks.ResetLock(job.Brain);
    DirectoryInfo root = new DirectoryInfo(this._appPaths.SyncFolder);
    // Creating the folder first means GetDirectories also works on a first run where the folder
    // does not exist yet.
    root.Create();
    foreach (DirectoryInfo subDirectory in root.GetDirectories())
    {
      // Folders without any marker file or folder are left alone, so unrelated folders placed in
      // the sync folder survive cleanup.
      bool looksLikeJobFolder = this._jobFileNames.Any(name => File.Exists(Path.Combine(subDirectory.FullName, name)))
        || this._jobFolderNames.Any(name => Directory.Exists(Path.Combine(subDirectory.FullName, name)));
      // Ownership is an exact string comparison between the subfolder's full path and each job's
      // folder path from the path provider.
      if (looksLikeJobFolder && !jobs.Any(job => this._syncPaths.GetJobFolder(job.Id) == subDirectory.FullName))
      {
        try
        {
          // A folder that cannot be deleted is logged and skipped, and cleanup continues with the
          // remaining folders.
          subDirectory.Delete(true);
        }
        catch (Exception ex)
        {
          Logger.Error(LogMessage.Format(Unscramble("", "?³ña¥\u001Aá\"\u001B\u0007uè·S") + subDirectory.FullName + Unscramble("\u00ADÍÞ", "ü\næ\u0003¹¨³(kOEK") + ex));
        }
      }
    }
    // Captured before the flags are cleared, because clearing them loses which jobs were
    // interrupted.
    List<SyncJob> running = jobs.Where(job => job.IsRunning).ToList();
    // No step can still be running in a new process. Clearing the flags lets ProcessQueue and
    // RequestSync start work again. Interrupted jobs keep their state and can be resumed through
    // RequestSync.
    foreach (SyncJob job in jobs)
      this._jobs.SetRunning(job, false);
    Logger.Info(LogMessage.Format(Unscramble("", "") + running.Count + Unscramble("", "l\u009D\u00AD\u0007|") + jobs.Count + Unscramble("#~~l~J\r^T :~", "\u0003¥\u0080ÙÝX")));
    return running;
  }

  /// <summary>
  /// Does nothing when job data is configured to be kept. A failure to delete is only logged, so
  /// finishing or failing a job never breaks on leftover files.
  /// </summary>
  private void DeleteJobData(SyncJob job)
  {
    if (SyncSettings.KeepJobData)
      return;
    try
    {
      this._dataStore.DeleteJobData(job.Id);
    }
    catch (Exception ex)
    {
      Logger.Error(LogMessage.Format(Unscramble("|)88?B\u0007\u001F\u0003^áéÿÿÕÍ\u008FÜÒ¦ë\u0089", "") + job.Id + Unscramble("[74", "ä`\u0019§î\u0082§\rãÏÐ\u00896Vx4\u0083") + ex));
    }
  }

  /// <summary>
  /// Polls every 500 ms. Only when no job is running does it start the first job in Pending state.
  /// Jobs stopped in any later state are not picked up here. RunStep sets the running flag before
  /// the lock is released, so the next poll sees the job as busy.
  /// </summary>
  private void ProcessQueue()
  {
    while (true)
    {
      lock (this._syncLock)
      {
        List<SyncJob> jobs = this._jobs.GetAll();
        if (!jobs.Any(job => job.IsRunning))
        {
          SyncJob next = jobs.FirstOrDefault(job => job.State == SyncJobState.Pending);
          if (next != null)
          {
            this.SetState(next, SyncJobState.Negotiating, ProgressNegotiating);
            this.RunStep(this.Negotiate, next);
          }
        }
      }
      Thread.Sleep(500);
    }
  }

  /// <summary>
  /// Reads the store without taking _syncLock.
  /// </summary>
  public List<SyncJob> GetJobs() => this._jobs.GetAll();

  /// <summary>
  /// Decides, under _syncLock, whether a request creates, queues, resumes or restarts a job. When a
  /// stored job already exists and is idle, manual requests ask the user whether to resume or
  /// restart. Automatic requests resume, and silent brains and Pending jobs restart.
  /// </summary>
  public void RequestSync(SyncRequest request, bool isAutomatic, bool isForced, Guid? thoughtId = null)
  {
    if (this._isSyncAllowed == null)
    {
      Logger.Error(LogMessage.Format(Unscramble("n&;$=,\u0012\u0008\u0010[ñðþô¾ÇÉÕÕ³\u00ADï¿³\u008D\u009F\u009B\u0098maus=KM\u0012z,.+;(0\u0013\u001F\u001B0ôîüþÑÝÂÖÊª¾", "'[\u00863\u0015$")));
      return;
    }
    // While a failure dialog for this brain and account is open, new requests are dropped. This
    // keeps a new job from starting while the user is still looking at the last failure.
    lock (this._errorDialogLock)
    {
      Guid key = GuidHelper.Combine(request.BrainId, request.AccountId.ToString());
      if (this._errorDialogsShown.Contains(key))
      {
        Logger.Info(LogMessage.Format(Unscramble(",íääëËÇ×\u0097Í¼¢°ú\u008E\u008EÏ´\u008Fde}:", "") + request.BrainId + Unscramble("u:\u000C\u0018Q-\u000Cãÿ´", "j\u0002\u0004ä ç:à¸!`¥") + request.AccountId + Unscramble("\tTB[e8<z\0H\u001F\u0004\u0018÷îüíÅÃ\u008EÐÎ±¥£ö", "áF'Ù»3Uì")));
        return;
      }
    }
    lock (this._syncLock)
    {
      // Downloads always go ahead. Other types need the allow callback to return true, unless the
      // silent policy covers this brain and account.
      if (request.Type != SyncJobType.Download && !this._isSyncAllowed() && !SilentSyncPolicy.IsSilent(request.BrainId, request.AccountId))
        return;
      // An explicit thought id takes precedence. Downloads otherwise record the request's own
      // thought id. The entry is added even when a job for the brain already exists.
      if (thoughtId.HasValue && thoughtId.Value != Guid.Empty)
        this._pendingActivations.Add(new PendingActivation(request.BrainId, request.AccountId, thoughtId.Value, request.BrainName));
      else if (request.Type == SyncJobType.Download)
        this._pendingActivations.Add(new PendingActivation(request.BrainId, request.AccountId, request.ThoughtId, request.BrainName));
      // Checked before TryCreate, so a job created here is not counted as running.
      bool anyRunning = this._jobs.GetAll().Any(job => job.IsRunning);
      SyncJob existing;
      // A true result means a new job was stored in existing. It waits as Pending behind a running
      // job or is started at once.
      if (this._jobs.TryCreate(request, request.Type, isAutomatic, isForced, out existing))
      {
        if (anyRunning)
        {
          this.SetState(existing, SyncJobState.Pending, 0);
          return;
        }
        this.SetState(existing, SyncJobState.Negotiating, ProgressNegotiating);
        this.RunStep(this.Negotiate, existing);
        return;
      }
      if (!existing.IsRunning)
      {
        // A stored state of 0 is logged as an error and then treated like Pending, which means a
        // restart.
        if (existing.State == 0)
          Logger.Error(LogMessage.Format(Unscramble("", "") + request.BrainName + Unscramble("jts", "ÏÇþ¶yX6]L\u0095") + request.BrainId + Unscramble(",", "")));
        bool resume;
        if (existing.State == SyncJobState.Pending || existing.State == 0)
        {
          resume = false;
        }
        else if (SilentSyncPolicy.IsSilent(request.BrainId, request.AccountId))
        {
          resume = false;
        }
        else if (isAutomatic)
        {
          resume = true;
        }
        else
        {
          string resumeLabel = Localizer.Get(Unscramble("L_CW\u0015\u0010,#\"3\0(\u001A\u001Bíçè", "o\u009C òuØª}Ä"), 2, false);
          string restartLabel = Localizer.Get(Unscramble("»\u0096\u0098\u009E+^viTEJrT%'=>", ""), 3, false);
          string answer;
          // The sync lock is released while the dialog waits for the user.
          Monitor.Exit(this._syncLock);
          try
          {
            answer = this._dialogs.Ask(Localizer.Get(Unscramble("\u0082¡±\u0085Ã¦\u009Ep\u007F|}[OLXT%", "=a\u0017\u001CTn]j"), 0, false), Localizer.Get(Unscramble("§\u0082mi?JzUXY^\u0006 1;1\u0002", "\u0085*Újá²\u0080â1Ë"), 1, false), new string[] { resumeLabel, restartLabel });
          }
          finally
          {
            Monitor.Enter(this._syncLock);
          }
          // The stored job may have changed while the lock was released.
          SyncJob current = this._jobs.Find(request);
          if (current == null || current.Id != existing.Id || current.IsRunning)
            return;
          anyRunning = this._jobs.GetAll().Any(job => job.IsRunning);
          // Any answer other than the two labels, for example a closed dialog, leaves the job
          // untouched.
          if (answer == resumeLabel)
            resume = true;
          else if (answer == restartLabel)
            resume = false;
          else
            return;
        }
        if (resume)
        {
          // Maps the stored state to the step that continues from it. States with no step, such as
          // Pending or Finished, cannot be resumed, and the job is deleted with a warning.
          Action<SyncJob> step = null;
          if (existing.State == SyncJobState.Negotiating)
            step = this.Negotiate;
          else if (existing.State == SyncJobState.CreatingLocalDelta)
            step = this.CreateLocalDelta;
          else if (existing.State == SyncJobState.UploadingLocalDelta)
            step = this.UploadLocalDelta;
          else if (existing.State == SyncJobState.WaitingForRemoteDelta)
            step = this.WaitForRemoteDelta;
          else if (existing.State == SyncJobState.DownloadingRemoteDelta)
            step = this.DownloadRemoteDelta;
          else if (existing.State == SyncJobState.MergingLocally)
            step = this.MergeLocally;
          else if (existing.State == SyncJobState.WaitingForRemoteMerge)
            step = this.WaitForRemoteMerge;
          else if (existing.State == SyncJobState.CommittingSyncPoints)
            step = this.CommitSyncPoints;
          else if (existing.State == SyncJobState.Finalizing)
            step = this.FinalizeJob;
          // When another job is running, the resume is dropped. The job stays in its state and
          // ProcessQueue will not start it, because it only picks Pending jobs.
          if (step != null && anyRunning)
            return;
          if (step != null)
          {
            this._exchangeLog.Log(DataExchangeLogLevel.Info, existing, Unscramble("ßñè×ÄÙÙÙåä", "Ú5¢Ú\u0082B") + existing.State + Unscramble("°", "~ç*\tõÈ"));
            this.UpdateProgress(existing, Localizer.Get(Unscramble("", ""), 0, false), SyncProgress.StatusKind.Running, ProgressKind.Determinate, 0, ProgressKind.Indeterminate, -1);
            this.RunStep(step, existing);
            return;
          }
          this._exchangeLog.Log(DataExchangeLogLevel.Warning, existing, Unscramble("Ì÷óÊÄÆ\u0099²¢½\u00A0±\u0086ÄÑ\u00ADnbvey@^T\\\u001F,\"6{\u0011\u001D\u0011\u0003\u000Bö¶³", "A\u0011©\u0093#") + existing.State + Unscramble("\u00ADªÃýòÉÛÝÕ¥éº¸¼Ë", ""));
          this._jobs.Delete(existing);
          return;
        }
        // Restart deletes the stored job and creates a new one from the same request. If creation
        // still reports an existing job, an exception is thrown.
        this._exchangeLog.Log(DataExchangeLogLevel.Info, existing, Unscramble("", "Þï|u:\u000BºÈ"));
        this._jobs.Delete(existing);
        Thread.Sleep(100);
        SyncJob restarted;
        if (!this._jobs.TryCreate(request, request.Type, isAutomatic, isForced, out restarted))
          throw new Exception(Unscramble("", "<DU\u000C\u00A0Ü«\u00067åcýÎ"));
        if (anyRunning)
        {
          this.SetState(restarted, SyncJobState.Pending, 0);
          return;
        }
        this.SetState(restarted, SyncJobState.Negotiating, ProgressNegotiating);
        this.RunStep(this.Negotiate, restarted);
        return;
      }
      // The job is already running. A manual request is only written to the exchange log.
      if (!isAutomatic)
        this._exchangeLog.Log(DataExchangeLogLevel.Info, existing, Unscramble("cMT^J,#=;\rH\u001C\u000F\u0013ç«àüÑÒËÆÈã£¶¶°\u0094\u0088\u0090Õ#Yhv|\u0006LXI'(4.~\u0017\u0019\u001D\u0014èæè¸", "ù¾\t`¸\t¤"));
    }
  }

  /// <summary>
  /// Returns false when no job matches the request.
  /// </summary>
  public bool IsSyncing(SyncRequest request)
  {
    lock (this._syncLock)
      return this._jobs.Find(request)?.IsRunning ?? false;
  }

  /// <summary>
  /// Delegates to the negotiator without taking _syncLock.
  /// </summary>
  public SyncStatus GetStatus(SyncRequest request) => this._negotiator.GetStatus(request);

  /// <summary>
  /// Starts step on the thread pool. Each step calls its successor on the same thread, so one call
  /// covers the rest of the job. Any exception from the chain fails the job and counts as a
  /// failure. A too-large delta reports its size in millions of bytes with one decimal, for example
  /// 2,500,000 bytes gives "2.5" followed by a unit suffix.
  /// </summary>
  private void RunStep(Action<SyncJob> step, SyncJob job)
  {
    if (!job.IsRunning)
    {
      this.JobStarted?.Invoke(this, new SyncJobEventArgs(job));
      this._jobs.SetRunning(job, true);
    }
    Task.Run(() =>
    {
      try
      {
        step(job);
      }
      catch (DeltaTooLargeException ex)
      {
        this.FailJob(job, Unscramble("sE'.\"-\t\u0008\0O\\", "g\\K'3§>¶") + ex, Localizer.Get(Unscramble("ãÜÈÐ´¹ú\u009E\u0090\u009B\u009F\u0085°iyQuM\\W_m5-0?", ""), new string[] { $"{ex.SizeInBytes / 1e6f:N1}" + Unscramble("Àª¬", "H(\u0003mªT") }), ex, true);
      }
      catch (Exception ex)
      {
        this.FailJob(job, Unscramble("¶\u0082al`cwJB\t\u001A", "Ñ±?1\u008E") + ex, Localizer.Get(Unscramble("", ""), 1, false), ex, true);
      }
    });
  }

  /// <summary>
  /// Each character is XORed with (seed + 7·i) % 255. The seed is the character sum of the key's
  /// first four characters, and i is the character's position. The % applies before the XOR, and
  /// applying the function twice with the same key returns the input.
  /// </summary>
  private static string Unscramble(string text, string key)
  {
    char seed = (char) (key[0] + key[1] + key[2] + key[3]);
    char[] chars = text.ToCharArray();
    for (int i = 0; i < chars.Length; i++)
      chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
    return new string(chars);
  }

  /// <summary>
  /// Persists the state, traces it and raises ProgressChanged with an indeterminate secondary value
  /// of -1. Callers hold _syncLock around it.
  /// </summary>
  private void SetState(SyncJob job, SyncJobState state, int percent)
  {
    this._jobs.SetState(job, state);
    this._exchangeLog.Log(DataExchangeLogLevel.Info, job, Unscramble("", "\u008B¹%RAQ94ø\u0010!I~y") + state);
    this.ProgressChanged?.Invoke(this, new SyncProgressChangedEventArgs(job.Id, job.BrainId, state, percent, ProgressKind.Indeterminate, -1, job.Type));
  }

  /// <summary>
  /// Nothing is shown for an automatic job before it has a negotiation. In service mode only the
  /// event is raised, and the text and status are ignored. Otherwise a progress record goes to the
  /// dialogs, and the transfer flag is set only while uploading or downloading.
  /// </summary>
  private void UpdateProgress(
    SyncJob job,
    string text,
    SyncProgress.StatusKind status,
    ProgressKind kind,
    int percent,
    ProgressKind secondaryKind,
    int secondaryPercent)
  {
    if (job.IsAutomatic && job.Negotiation == null)
      return;
    if (this._environment.Mode == ApplicationMode.Service)
    {
      this.ProgressChanged?.Invoke(this, new SyncProgressChangedEventArgs(job.Id, job.BrainId, job.State, percent, secondaryKind, secondaryPercent, job.Type));
      return;
    }
    SyncProgress progress = SyncProgress.Create(text, job.BrainId, job.AccountId, status, kind);
    progress.JobId = job.Id;
    progress.Percent = percent;
    progress.SecondaryKind = secondaryKind;
    progress.SecondaryPercent = secondaryPercent;
    this._dialogs.ShowProgress(progress);
    bool transferring = job.State == SyncJobState.DownloadingRemoteDelta || job.State == SyncJobState.UploadingLocalDelta;
    this._dialogs.SetTransferInProgress(job.Id, transferring);
  }

  /// <summary>
  /// Failure order: count the failure, swap a generic message for a disk-space message, finish the
  /// job, report Done and delete job data. Then it decides whether the user sees anything. Counting
  /// skips temporary brains and downloads. Automatic jobs stay silent for connection or server
  /// errors and for a message equal to the last one, and silent brains always stay silent.
  /// </summary>
  private void FailJob(SyncJob job, string detail, string userMessage, Exception exception, bool countFailure)
  {
    this._exchangeLog.Log(DataExchangeLogLevel.Info, job, Unscramble("éÅÓ\u0098Ù§¤¸¾\u0086É⃤×", "\u0005¡Z¢4)ÈÉC\u00845ó\u000F") + detail);
    bool isDownload = job.RequestType == SyncJobType.Download;
    if (countFailure && !job.Brain.IsTemporary && !isDownload)
      this._clientLogic.UpdateSyncInfo(job.Brain, info => info.FailureCount++);
    if (this.IsLowOnDiskSpace(job) && exception != null)
    {
      // Applies only when disk space is low and an exception is present. A null or generic message
      // is replaced with the disk-space message.
      if (userMessage == null || userMessage == Localizer.Get(Unscramble("", ""), 1, false))
      {
        Logger.Error(LogMessage.Format(Unscramble(":\t\u0019\u001D¥êòóÍÍË\u0096Üª¯ò°\u0094Ç\u0082\u009A\u0093o+~pKB\u000EBYc806\u007F\t\u0018\0[íï°äîÄÏÖ\u0094á\u0087¹³¯\u0096\u0082\u0096\u0090oo/seGNBM)( u4\u0002\u0004\u0015\u0014\u0016èê´ïÍ\u0089ÂÒÎª¾§ú\u008E\u009D\u009BÖ\u0092c,`j@KJ\u0018\u001D\u000B9;>\t\t\u000F\u0019\\æòòýïÒÄÛÕâ¾±¤äÅ", "@ÃönáÉ9\u0093") + exception));
        // Clearing the exception means the dialog below offers no error report for a failure
        // caused by low disk space.
        exception = null;
        userMessage = Localizer.Get(Unscramble("ûÖØÞê\u008E\u00A0«\u008F\u0095À¹\u0093sO{jKt^T_&", "\u008A>\u0086Yhë"), 0, false);
      }
    }
    this.FinishJob(job);
    this.UpdateProgress(job, Localizer.Get(Unscramble("", ")A\u0018PLð"), 0, false), SyncProgress.StatusKind.Done, ProgressKind.None, -1, ProgressKind.None, -1);
    this.DeleteJobData(job);
    string connectionMessage = Localizer.Get(Unscramble("BaqE\u0003qI0&\"y\n\u000C\u0001\u0016>èîéóïÁÅÑÜ", "Í[3´\u0089¬³Òôî"), 0, false);
    string serverMessage = Localizer.Get(Unscramble("\u009C¯³\u0087Å·\u008Bsg}8IMFW})!(0.\u0006\u0004\u0012\u001D,îâæï", ""), 0, false);
    bool isKnownMessage = userMessage == connectionMessage || userMessage == serverMessage;
    if (job.IsAutomatic)
    {
      if (isKnownMessage || this._lastErrorMessages.ContainsKey(job.NotificationKey) && this._lastErrorMessages[job.NotificationKey] == userMessage)
      {
        this._exchangeLog.Log(DataExchangeLogLevel.Info, job, Unscramble("°\u0081\u0098\u0088pn`r<MEEQY/.5/\u000B\u0006\u001EW\u0011ã¬õûÈÄÚÄØêë\u0093\u008A¥", "\tË¤jÐ"));
        return;
      }
    }
    if (SilentSyncPolicy.IsSilent(job.BrainId, job.AccountId))
    {
      this._exchangeLog.Log(DataExchangeLogLevel.Info, job, Unscramble(" \u0011èøÿÿóÃ\u008BÜÖ´®¨¼¿\u0082\u009E\u0098\u0097n'as<EKXTJ4(z{7$2", "\u008BV1`Ò9\u00AD0F·\r§"));
      return;
    }
    // Recorded before the dialog, so the next automatic failure with the same text is suppressed.
    this._lastErrorMessages[job.NotificationKey] = userMessage;
    if (job.ShowsFailure)
      this.UpdateProgress(job, "", SyncProgress.StatusKind.Failed, ProgressKind.None, -1, ProgressKind.None, -1);
    // Added before the dialog task starts, so RequestSync blocks new requests for this key at
    // once. The finally removes the key however the dialog ends.
    lock (this._errorDialogLock)
      this._errorDialogsShown.Add(job.NotificationKey);
    // The dialog runs on its own task, so the failing step's thread can return without waiting for
    // the user.
    Task.Run(() =>
    {
      try
      {
        // With an exception, the user may send a report with the exception text. A specific
        // localized message offers the brain options when that callback exists, and any other
        // message gets a single-button notice.
        if (exception != null)
        {
          string message = userMessage + Environment.NewLine + Environment.NewLine + Localizer.Get(Unscramble("", "^Ã5È-s9ç¼"), 0, false);
          string sendLabel = Localizer.Get(Unscramble("x4<;93J8\u0017\u0017ä", "ÄÏ¸ìce\u0084\u001B"), 0, false);
          if (this._dialogs.Ask(Localizer.Get(Unscramble("", "\u0010´õö¹Æ"), 0, false), message, new string[] { sendLabel, Localizer.Get(Unscramble("®\u0086\u008Evf~9]DBP_-", "õ\u009F*-K"), 0, false) }) == sendLabel)
            this._server.ReportError(job, exception.ToString());
        }
        else if (userMessage == Localizer.Get(Unscramble("Ñðþô°àÞÁÕ³æ\u0086¸«\u0085\u0087\u009B\u009DQi{~n", "\nh{\u0094vÏõÄnì"), 0, false) && this._showBrainOptions != null)
        {
          string optionsLabel = Localizer.Get(Unscramble("F~fmOI\0zw", ""), 0, false);
          if (this._dialogs.Ask(Localizer.Get(Unscramble("\u0019(6<H(\u0006\tíûÔþÿÉÃÔ", "D÷R»Z"), 0, false), userMessage, new string[] { optionsLabel, Localizer.Get(Unscramble("`\\DCQ+b\u0010;\u000F\u000B\n\u001A", "q%i\"\\x<"), 0, false) }) == optionsLabel)
            this._showBrainOptions(job.BrainId);
        }
        else
        {
          this._dialogs.Ask(Localizer.Get(Unscramble("¯}eq7eU\\ZN\u0007#040\u0001", "\nG·óDm"), 0, false), userMessage, new string[] { Localizer.Get(Unscramble("ü°¸§µ\u008FÆ\u00A0½", "ïR~ýé'Ï1\u0093"), 0, false) });
        }
      }
      finally
      {
        lock (this._errorDialogLock)
          this._errorDialogsShown.Remove(job.NotificationKey);
      }
    });
  }

  /// <summary>
  /// Retries ran out without an exception, so no report is offered and the failure is not counted.
  /// </summary>
  private void OnRetriesExhausted(SyncJob job)
  {
    this.FailJob(job, Unscramble("³\u0081\u009AÜij|`\0UKAN*/\"", "¦UO\u009C"), Localizer.Get(Unscramble("\u0084§\u008B\u008FÝ¿p{\u007Fe0bI]_3!,", "àÙ©s?\u0014ÞQe¨/Õ"), 0, false), null, false);
  }

  /// <summary>
  /// Returns true when the caller should try again, after a blocking delay. Example: attempt 1
  /// waits 2 s, attempt 3 waits 8 s, and attempts 5 to 100 wait 32 s, each plus up to 799 ms. A
  /// step that fails transiently every time waits about 3,102 s before giving up. A non-transient
  /// result fails the job and returns false.
  /// </summary>
  private bool HandleFailedResult<T>(SyncJob job, ApiResult<T> result, int attempt) where T : ApiResult<T>, new()
  {
    // With more than one error, SingleOrDefault throws, and RunStep's handler reports a generic
    // failure instead.
    string error = result.Errors.SingleOrDefault() ?? "";
    if (result.IsTransient)
    {
      int backoffSeconds = (int) Math.Min(Math.Pow(2.0, attempt), MaxBackoffSeconds);
      int jitter = this._random.Next(0, 800);
      TimeSpan delay = TimeSpan.FromMilliseconds(backoffSeconds * 1000 + jitter);
      this._exchangeLog.Log(DataExchangeLogLevel.Info, job, Unscramble("\u00119~\0\u001E\u0001\u0015ó¨àõþÑÙÀÜ¤ýî", "[\r]\u008Aà\u0088ÖY") + error + Unscramble("", "!\u0017ç|\u0087Äi") + $"{delay.TotalSeconds:0.00}" + Unscramble("ÝvipuOL\\\u0018", ""));
      Thread.Sleep(delay);
      return true;
    }
    string userMessage = !string.IsNullOrEmpty(error) ? error : Localizer.Get(Unscramble("", "ýG³\u0012·Å\u001A"), 0, false);
    bool countFailure = false;
    // Only negotiation results can count toward the failure count, as their own flag decides. The
    // object cast allows the type test on the generic T.
    if ((object) result is NegotiationResult negotiation)
      countFailure = negotiation.CountsAsFailure;
    this.FailJob(job, error, userMessage, null, countFailure);
    return false;
  }

  /// <summary>
  /// Any stale lock on the brain is cleared before this job takes it. The lock is held until
  /// FinishJob. An accepted negotiation is saved and leads to CreateLocalDelta for Upload and Sync
  /// or to WaitForRemoteDelta for Download. A negotiation that is not accepted finishes the job as
  /// Done and reloads the brain.
  /// </summary>
  private void Negotiate(SyncJob job)
  {
    this._locks.ResetLock(job.Brain);
    this._locks.AcquireLock(job.Brain);
    this.UpdateProgress(job, Localizer.Get(Unscramble("\u009B¶¸¾Ê¢\u009C\u0090uanzt^B\\^", ""), 0, false), SyncProgress.StatusKind.Running, ProgressKind.Determinate, ProgressNegotiating, ProgressKind.Indeterminate, -1);
    for (int attempt = 1; attempt <= MaxAttempts; attempt++)
    {
      NegotiationResult result = this._negotiator.Negotiate(job);
      if (result.Succeeded())
      {
        if (result.IsAccepted)
        {
          // Saved under _syncLock because UpdateProgress for automatic jobs shows nothing until
          // the job has a negotiation.
          lock (this._syncLock)
            this._jobs.SaveNegotiation(job, result);
          this._exchangeLog.Log(DataExchangeLogLevel.Info, job, Unscramble("", "Ë\u000CØ\u001Efa\u0081") + job.Brain.StorageType);
          this._exchangeLog.Log(DataExchangeLogLevel.Info, job, Unscramble("", "") + job.Type);
          this._exchangeLog.Log(DataExchangeLogLevel.Info, job, FormattableString.Invariant($"Window Open: {job.Negotiation.WindowOpenDateTime:yyyy-MM-dd HH:mm:ss.fff}, Window Close: {job.Negotiation.WindowCloseDateTime:yyyy-MM-dd HH:mm:ss.fff}, Common SyncPoint: {job.Negotiation.CommonSyncPointId}, Additional Common SyncPoints: {string.Join(Unscramble("~y", "Ä0§µ_N;|"), job.Negotiation.AdditionalCommonSyncPointIds)}"));
          if (job.Type == SyncJobType.Upload || job.Type == SyncJobType.Sync)
          {
            lock (this._syncLock)
              this.SetState(job, SyncJobState.CreatingLocalDelta, ProgressCreatingLocalDelta);
            this.CreateLocalDelta(job);
            return;
          }
          if (job.Type == SyncJobType.Download)
          {
            lock (this._syncLock)
              this.SetState(job, SyncJobState.WaitingForRemoteDelta, ProgressWaitingForRemoteDelta);
            this.WaitForRemoteDelta(job);
            return;
          }
        }
        else
        {
          this._exchangeLog.Log(DataExchangeLogLevel.Info, job, Unscramble("\u00AD\u0085Ñ\u009Bhf`ryP\nEW\u001F54:8", ""));
          this.FinishJob(job);
          this.UpdateProgress(job, Localizer.Get(Unscramble("<\u000F\u0013ç¥ÜöãÏÏÛÛ¦¹", "ã9oâ`aTU\u0019}Ø"), 0, false), SyncProgress.StatusKind.Done, ProgressKind.None, -1, ProgressKind.None, -1);
          this._windows.ReloadBrain(job.Brain);
          if (this._lastErrorMessages.ContainsKey(job.NotificationKey))
            this._lastErrorMessages.Remove(job.NotificationKey);
        }
        return;
      }
      if (!this.HandleFailedResult(job, result, attempt))
        return;
    }
    this.OnRetriesExhausted(job);
  }

  /// <summary>
  /// A too-large or corrupt delta is reported to the server and then fails the job with the failure
  /// counted. Otherwise the job moves on to upload.
  /// </summary>
  private void CreateLocalDelta(SyncJob job)
  {
    this.UpdateProgress(job, Localizer.Get(Unscramble("", "\u00AD¢Ñ)\u0085\u001C\u0099Ù°GAM+8"), 0, false), SyncProgress.StatusKind.Running, ProgressKind.Determinate, ProgressCreatingLocalDelta, ProgressKind.Indeterminate, -1);
    LocalDeltaResult result = this._deltaProcessor.CreateLocalDelta(job);
    if (result.IsTooLarge)
    {
      string message = Unscramble("ÛÝÜÜÈµè¬¹³\u0090\u008A\u009B\u0097r(fxkEG[]`7/!4\u0010D", "£\\ËÒ\t°LI");
      this._server.ReportError(job, message);
      this.FailJob(job, message, Localizer.Get(Unscramble("\u001C/3\u0007E7\u000Bòèü»ÕÍÜÐÔÖ¢\u009Dµ¯\u008A\u009A", "-6ªA"), 0, false), null, true);
      return;
    }
    if (result.IsCorrupt)
    {
      string message = Unscramble("", "");
      this._server.ReportError(job, message);
      this.FailJob(job, message, Localizer.Get(Unscramble("ÊÙÉÍ\u009Bù±¸¾ªñ¯\u0083\u0080\u009EqdptOGY\\o-&\u001C80\u0002", "ü¢\u0088qd\u0096¨ðf"), 0, false), null, true);
      return;
    }
    lock (this._syncLock)
      this.SetState(job, SyncJobState.UploadingLocalDelta, ProgressUploading);
    this.UploadLocalDelta(job);
  }

  /// <summary>
  /// Upload continues from job.UploadedBytes, so a retry or a resumed job sends only the rest. The
  /// callback stores each new byte count under _syncLock so a later resume starts there. Percent
  /// uses decimal division, for example 30 of 120 bytes gives 25. Sync jobs go on to download the
  /// remote delta, and Upload jobs go straight to waiting for the remote merge.
  /// </summary>
  private void UploadLocalDelta(SyncJob job)
  {
    long totalBytes = this._dataStore.GetFileLength(job.Id, SyncFileKind.LocalDelta, SyncFileNames.LocalDelta);
    this.UpdateProgress(job, Localizer.Get(Unscramble("", "Þ}õn"), 0, false), SyncProgress.StatusKind.Running, ProgressKind.Determinate, ProgressUploading, ProgressKind.Determinate, (int) ((decimal) job.UploadedBytes / totalBytes * 100));
    for (int attempt = 1; attempt <= MaxAttempts; attempt++)
    {
      OperationResult result = this._server.UploadLocalDelta(job, job.UploadedBytes, bytesUploaded =>
      {
        lock (this._syncLock)
        {
          this._jobs.SetUploadedBytes(job, bytesUploaded);
          this._exchangeLog.Log(DataExchangeLogLevel.Info, job, Unscramble("", "®»\u0084\u0001Æ#[½â?") + $"{bytesUploaded:#,0}" + Unscramble("\u0090ØØå", "") + $"{totalBytes:#,0}" + Unscramble("Ýgug\u007FR", "\u0017¾MÚ\u0080"));
        }
        this.UpdateProgress(job, Localizer.Get(Unscramble(";\u0016\u0018\u001EªÞâõÏÆÊÜÒ¤", "ÖuÊQ?\u001AÝ¨´"), 0, false), SyncProgress.StatusKind.Running, ProgressKind.Determinate, ProgressUploading, ProgressKind.Determinate, (int) ((decimal) job.UploadedBytes / totalBytes * 100));
      });
      if (result.Succeeded())
      {
        if (job.Type == SyncJobType.Sync)
        {
          lock (this._syncLock)
            this.SetState(job, SyncJobState.WaitingForRemoteDelta, ProgressWaitingForRemoteDelta);
          this.WaitForRemoteDelta(job);
          return;
        }
        if (job.Type == SyncJobType.Upload)
        {
          lock (this._syncLock)
            this.SetState(job, SyncJobState.WaitingForRemoteMerge, ProgressWaitingForRemoteMerge);
          this.WaitForRemoteMerge(job);
        }
        return;
      }
      if (!this.HandleFailedResult(job, result, attempt))
        return;
    }
    this.OnRetriesExhausted(job);
  }

  /// <summary>
  /// On success the server supplies the remote delta size, which is stored and becomes the download
  /// denominator. The state is set to downloading before the disk check. Unknown or sufficient
  /// space downloads at once. Low space asks the user, and insufficient space only informs them. A
  /// declined or insufficient case finishes the job as Done without a failure dialog.
  /// </summary>
  private void WaitForRemoteDelta(SyncJob job)
  {
    this.UpdateProgress(job, Localizer.Get(Unscramble("øË×£é\u009E§¹\u0093\u008B\u0083\u0091n`\\pqL^T|^2,", "\u0019,42;"), 0, false), SyncProgress.StatusKind.Running, ProgressKind.Determinate, ProgressWaitingForRemoteDelta, ProgressKind.Indeterminate, -1);
    for (int attempt = 1; attempt <= MaxAttempts; attempt++)
    {
      ValueResult<long> result = this._server.WaitForRemoteDelta(job);
      if (result.Succeeded())
      {
        lock (this._syncLock)
        {
          this._jobs.SetRemoteDeltaSize(job, result.Item);
          this._exchangeLog.Log(DataExchangeLogLevel.Info, job, Unscramble("\u0013-\"9)\u0001K\u0016\u001CìóïµÿÌÇÁÊÚµ¾±¿Â\u0085\u0095\u0099\u0099re4hG]\u0010CQe", "") + $"{result.Item:#,0}");
          this.SetState(job, SyncJobState.DownloadingRemoteDelta, ProgressDownloading);
        }
        switch (this.CheckDiskSpaceForDownload(job))
        {
          case DiskSpaceCheck.Unknown:
          case DiskSpaceCheck.Sufficient:
            this.DownloadRemoteDelta(job);
            return;
          case DiskSpaceCheck.Low:
            Logger.Error(LogMessage.Format(Unscramble("", "öTß\u00159") + job.Id + Unscramble("\u008AóÊÞ¯£îû", "") + job.BrainId));
            string title = Localizer.Get(Unscramble("ùÞ±º±°»Ë®\u0081\u009BkgYd\\@E]]\u0013-;$4\u0001\u001D\u0017\u001D", ""), 0, false);
            string message = Localizer.Get(Unscramble("w$;<7:\u0001E\"\u0016óôç÷ðÆãßËÊ\u00A0«½¸\u008B\u008C\u009E\u0083\u00ADvlw~", "\u0090\t»äcES£g"), 0, false);
            string continueLabel = Localizer.Get(Unscramble("", "ü\u009FV2¼\u009C9ÕlÅ¨Ö'\u0006"), 0, false);
            string cancelLabel = Localizer.Get(Unscramble("", "t\u0018\"4\u000B<;n\u0098"), 0, false);
            if (this._dialogs.Ask(title, message, new string[] { continueLabel, cancelLabel }) == continueLabel)
            {
              this.DownloadRemoteDelta(job);
              return;
            }
            this.FinishJob(job);
            this.UpdateProgress(job, "", SyncProgress.StatusKind.Done, ProgressKind.None, -1, ProgressKind.None, -1);
            return;
          case DiskSpaceCheck.Insufficient:
            Logger.Error(LogMessage.Format(Unscramble("|^V\\))s.\u000EH+\u0019\nêçýøÄ\u0087ìÇÝª¤ëø\u0096\u0088\u009E\u0081\u009DecrqzHY\u0014H6&\"69\0L\0\nàëê¶òÊ\u008BÖÐ³¬àõ\u0096\u008C\u0088ËØ", "") + job.Id + Unscramble("\"KbvwK\u0016\u0013", "") + job.BrainId));
            this._dialogs.ShowMessage(Localizer.Get(Unscramble("", "%ÉË67Ç<ûCvü?×"), 0, false), Localizer.Get(Unscramble("8\u0019ðùðÿú\u0088äÚÈ·¯¶¾½\u008C\u0089\u009D\u008EQyqt{", ""), 0, false));
            this.FinishJob(job);
            this.UpdateProgress(job, "", SyncProgress.StatusKind.Done, ProgressKind.None, -1, ProgressKind.None, -1);
            return;
        }
        break;
      }
      if (!this.HandleFailedResult(job, result, attempt))
        return;
    }
    this.OnRetriesExhausted(job);
  }

  /// <summary>
  /// Download resumes from job.DownloadedBytes, which the callback stores under _syncLock as bytes
  /// arrive. Progress is the downloaded count over the stored remote delta size, for example 50 of
  /// 200 gives 25. On success the job moves on to merging locally.
  /// </summary>
  private void DownloadRemoteDelta(SyncJob job)
  {
    this.UpdateProgress(job, Localizer.Get(Unscramble("", "É¹!\u00121\u00147M"), 0, false), SyncProgress.StatusKind.Running, ProgressKind.Determinate, ProgressDownloading, ProgressKind.Determinate, (int) ((decimal) job.DownloadedBytes / job.RemoteDeltaSize * 100));
    for (int attempt = 1; attempt <= MaxAttempts; attempt++)
    {
      OperationResult result = this._server.DownloadRemoteDelta(job, job.DownloadedBytes, bytesDownloaded =>
      {
        lock (this._syncLock)
          this._jobs.SetDownloadedBytes(job, bytesDownloaded);
        this._exchangeLog.Log(DataExchangeLogLevel.Info, job, Unscramble("", "") + $"{bytesDownloaded:#,0}" + Unscramble("[íï°", "\u001FÌ\"m¶\u007FV÷§") + $"{job.RemoteDeltaSize:#,0}" + Unscramble("\u0019\">:0/", "ÌºaP\\1àcË£\u001B+E\u0080"));
        this.UpdateProgress(job, Localizer.Get(Unscramble("\t\u0018\u0006\u000CX9ëüüõÏÆÊÜÒ¤", ""), 0, false), SyncProgress.StatusKind.Running, ProgressKind.Determinate, ProgressDownloading, ProgressKind.Determinate, (int) ((decimal) job.DownloadedBytes / job.RemoteDeltaSize * 100));
      });
      if (result.Succeeded())
      {
        lock (this._syncLock)
          this.SetState(job, SyncJobState.MergingLocally, ProgressMerging);
        this.MergeLocally(job);
        return;
      }
      if (!this.HandleFailedResult(job, result, attempt))
        return;
    }
    this.OnRetriesExhausted(job);
  }

  /// <summary>
  /// After the server confirms the remote merge, the job moves to committing sync points and shows
  /// the finalizing percent.
  /// </summary>
  private void WaitForRemoteMerge(SyncJob job)
  {
    this.UpdateProgress(job, Localizer.Get(Unscramble("bAQ%c\u0004)\r\n\u0015\u0004\rìâôÞÀÜÎäØ©¤¦¼\u008C\u009E", ""), 0, false), SyncProgress.StatusKind.Running, ProgressKind.Determinate, ProgressWaitingForRemoteMerge, ProgressKind.Indeterminate, -1);
    for (int attempt = 1; attempt <= MaxAttempts; attempt++)
    {
      OperationResult result = this._server.WaitForRemoteMerge(job);
      if (result.Succeeded())
      {
        lock (this._syncLock)
          this.SetState(job, SyncJobState.CommittingSyncPoints, ProgressFinalizing);
        this.CommitSyncPoints(job);
        return;
      }
      if (!this.HandleFailedResult(job, result, attempt))
        return;
    }
    this.OnRetriesExhausted(job);
  }

  /// <summary>
  /// The bitwise &amp; and | on bools give the same result as &amp;&amp; and ||, since every
  /// operand is a plain comparison. applyLocally is true for Upload, and for Sync only on Shared or
  /// Hosted storage. Downloads and other Sync jobs pass false. Changes are collected only for Sync
  /// jobs. A download into a non-temporary brain is prepared before merging.
  /// </summary>
  private void MergeLocally(SyncJob job)
  {
    this.UpdateProgress(job, Localizer.Get(Unscramble("", ""), 0, false), SyncProgress.StatusKind.Running, ProgressKind.Determinate, ProgressMerging, ProgressKind.Indeterminate, -1);
    bool isSharedStorage = job.Brain.StorageType == BrainStorageType.Shared || job.Brain.StorageType == BrainStorageType.Hosted;
    bool refreshShared = job.Type == SyncJobType.Sync & isSharedStorage;
    bool applyLocally = job.Type == SyncJobType.Upload | refreshShared;
    bool validate = false;
    ChangeSet changes = job.Type == SyncJobType.Sync ? ChangeSet.ForBrain(job.BrainId) : null;
    if (job.Type == SyncJobType.Download)
    {
      if (!job.Brain.IsTemporary)
      {
        this._clientLogic.PrepareForDownloadMerge(job);
        this._exchangeLog.Log(DataExchangeLogLevel.Debug, job, Unscramble("ÂüêÅÕÚÐØã\u0084´¯ÿ¤\u009F\u0095\u0092m", "\u0093\u0088Á\u00AD1É&,"));
      }
    }
    this._deltaProcessor.Merge(job, applyLocally, validate, changes);
    if (job.Type == SyncJobType.Sync)
    {
      // After a Sync merge, every file or folder attachment in the remote delta has its image
      // cache and path cache entries cleared, so changed files are read again. The collected
      // changes are then broadcast.
      BrainFilePathResolver resolver = this._pathResolverFactory.Create(job.Brain);
      using (StreamReader reader = this._dataStore.OpenReader(job.Id, SyncFileKind.RemoteDelta, SyncSettings.RemoteDeltaFileName))
      {
        IEnumerable<Attachment> fileAttachments = DeltaSerializer.ReadAll<DeltaEntry<Attachment>>(reader)
          .Select(entry => entry.Entity)
          .Where(attachment => attachment.Type == AttachmentType.Folder || attachment.Type == AttachmentType.File);
        foreach (Attachment attachment in fileAttachments)
        {
          string path = resolver.GetFilePath(attachment);
          this._graphics.ImageCache.Invalidate(path);
          Ixlerio.Storage.PathCache.Default.Set(path, (string) null);
        }
        if (changes != null)
          MessageBus.Send(new MergedChangesMessage(changes));
      }
    }
    lock (this._syncLock)
      this.SetState(job, SyncJobState.WaitingForRemoteMerge, ProgressWaitingForRemoteMerge);
    this.WaitForRemoteMerge(job);
  }

  /// <summary>
  /// On success the job moves to Finalizing and FinalizeJob runs on the same thread.
  /// </summary>
  private void CommitSyncPoints(SyncJob job)
  {
    this.UpdateProgress(job, Localizer.Get(Unscramble("Qp~t0cE][-!5?3\u0003", "\u0005ýi\u00959J¦+"), 0, false), SyncProgress.StatusKind.Running, ProgressKind.Determinate, ProgressWaitingForRemoteMerge, ProgressKind.Indeterminate, -1);
    for (int attempt = 1; attempt <= MaxAttempts; attempt++)
    {
      OperationResult result = this._server.CommitSyncPoints(job);
      if (result.Succeeded())
      {
        lock (this._syncLock)
          this.SetState(job, SyncJobState.Finalizing, ProgressFinalizing);
        this.FinalizeJob(job);
        return;
      }
      if (!this.HandleFailedResult(job, result, attempt))
        return;
    }
    this.OnRetriesExhausted(job);
  }

  /// <summary>
  /// On success: finish and reload the brain. For non-temporary brains, store the negotiated sync
  /// point time, mark the brain synced with a zero failure count and, for Upload or Download,
  /// announce the update and show the brain in its first window. Then offer activation where it
  /// applies, delete job data and clear the last error message.
  /// </summary>
  private void FinalizeJob(SyncJob job)
  {
    this.UpdateProgress(job, Localizer.Get(Unscramble("", "â|\u008DÀ-?û6Dß-m"), 0, false), SyncProgress.StatusKind.Running, ProgressKind.Determinate, ProgressFinalizing, ProgressKind.Indeterminate, -1);
    for (int attempt = 1; attempt <= MaxAttempts; attempt++)
    {
      OperationResult result = this._server.Finalize(job);
      if (result.Succeeded())
      {
        this.FinishJob(job);
        this.UpdateProgress(job, Localizer.Get(Unscramble("\u0008\u001B\u0007\u0013Y=êáãöÄÜÊÒ", "\u0091üìß:"), 0, false), SyncProgress.StatusKind.Done, ProgressKind.None, -1, ProgressKind.None, -1);
        this._windows.ReloadBrain(job.Brain);
        if (!job.Brain.IsTemporary)
        {
          this._clientLogic.SetLastSyncTime(job.Brain, job.Negotiation.NewSyncPointDateTime);
          this._clientLogic.UpdateSyncInfo(job.Brain, info =>
          {
            info.Status = BrainSyncStatus.Synced;
            info.FailureCount = 0;
          });
          if (job.Type == SyncJobType.Upload || job.Type == SyncJobType.Download)
          {
            MessageBus.Publish(new BrainUpdatedMessage(job.Brain.Id, job.Brain.Location, false));
            BrainWindow window = this._windows.GetWindows(job.Brain).FirstOrDefault();
            if (window != null)
              window.Navigator.ShowBrain(job.BrainId, job.AccountId);
            if (job.Type == SyncJobType.Download)
              this._clientLogic.RefreshBrainList();
          }
          PendingActivation pending;
          lock (this._syncLock)
            pending = this._pendingActivations.FirstOrDefault(p => p.BrainId == job.BrainId && p.AccountId == job.AccountId);
          // FirstOrDefault on the struct set returns a default value when nothing matches, and
          // that equals Empty.
          bool hasPending = !pending.Equals(PendingActivation.Empty);
          // Download jobs always notify. Sync jobs notify only when a pending entry with a thought
          // id exists, and Upload jobs never do. The entry is removed only after the dialog
          // returns, because NotifyFinished blocks this thread.
          if (job.Type == SyncJobType.Download || ((job.Type == SyncJobType.Sync & hasPending) && pending.ThoughtId != Guid.Empty))
          {
            this.NotifyFinished(job, pending);
            if (hasPending)
            {
              lock (this._syncLock)
                this._pendingActivations.Remove(pending);
            }
          }
        }
        this.DeleteJobData(job);
        if (this._lastErrorMessages.ContainsKey(job.NotificationKey))
          this._lastErrorMessages.Remove(job.NotificationKey);
        return;
      }
      if (!this.HandleFailedResult(job, result, attempt))
        return;
    }
    this.OnRetriesExhausted(job);
  }

  /// <summary>
  /// Runs only for jobs in Finished state. Sync texts are the default and are swapped for download
  /// texts. Choosing open raises BrainActivationRequested with the ids from the pending entry, not
  /// from the job.
  /// </summary>
  private void NotifyFinished(SyncJob job, PendingActivation pending)
  {
    if (job.State != SyncJobState.Finished)
      return;
    string title = Localizer.Get(Unscramble("", "ä¤ß\u009Dd*8B\u008Cs£æó"), 0, false);
    string message = string.Format(Localizer.Get(Unscramble("", "#kL:þÓ\u007F¦"), 1, false), pending.BrainName);
    string openLabel = Localizer.Get(Unscramble("\0<$#1\u000BB=\u001B÷áè÷éÁÿÝí¨¨»²´\u0097", ""), 0, false);
    string laterLabel = Localizer.Get(Unscramble(")\u0007\rôèà»ßÂÄÒÝÓ", "\u001A~ûÖ?\u0090ZÂ]"), 0, false);
    if (job.Type == SyncJobType.Download)
    {
      title = Localizer.Get(Unscramble("", ""), 0, false);
      message = string.Format(Localizer.Get(Unscramble("åÊÅÎ¥¬·÷¢\u0095\u008F\u009C\u0092Bb|pSOKQx,=?40\u0007\t\u001D\u0015å", "®ÃÚ[ûÌ¶\u0080£F"), 1, false), pending.BrainName);
      openLabel = Localizer.Get(Unscramble("", ""), 0, false);
    }
    if (this._dialogs.Ask(title, message, new string[] { openLabel, laterLabel }) == openLabel)
      this.BrainActivationRequested?.Invoke(this, new BrainActivationEventArgs(pending.BrainId, pending.AccountId, pending.ThoughtId));
  }

  /// <summary>
  /// State change, event and deletion happen together under _syncLock, so pollers never see a
  /// finished job as still stored. The brain lock taken in Negotiate is released afterwards,
  /// outside _syncLock.
  /// </summary>
  private void FinishJob(SyncJob job)
  {
    lock (this._syncLock)
    {
      this.SetState(job, SyncJobState.Finished, 0);
      this.JobFinished?.Invoke(this, new SyncJobEventArgs(job));
      this._jobs.Delete(job);
    }
    this._locks.ReleaseLock(job.Brain);
  }

  /// <summary>
  /// Only FailJob consults this, to explain a failure. Space counts as low when either the data
  /// drive or the sync jobs drive is below MinFreeDiskSpace.
  /// </summary>
  private bool IsLowOnDiskSpace(SyncJob job)
  {
    string appRoot = Path.GetPathRoot(this._directories.GetDataFolder());
    string syncRoot = Path.GetPathRoot(this._syncPaths.GetJobsRoot());
    long appFree = this._nativeUtilities.GetFreeDiskSpace(appRoot);
    long syncFree = this._nativeUtilities.GetFreeDiskSpace(syncRoot);
    bool isLow = appFree < MinFreeDiskSpace || syncFree < MinFreeDiskSpace;
    if (isLow)
      Logger.Warn(LogMessage.Format(Unscramble("¯\u0091\u009E\u0092ci4zLM\u0010SL,:6z\u000C\t\u0016V\u001Fá«ýìÔ\u0087ÁÓ\u009C°º°»ºÈÍ§\u008Fb~dk?V_]T0i$8~\u0006\0\u0016\u001Bïááñ½ÑÛ\u0092Ê¹©\u00ADõ¶\u008C\u0088ËØbuo|rPx^WK|m", "\u009Fs\\zî{o÷:-ï\u0085S") + appRoot + Unscramble("AT", "\u0011ïb\n\u0089{") + $"{appFree:N0}" + Unscramble("", "ë0Âá\u0003") + syncRoot + Unscramble("\u001E\u0019", "") + $"{syncFree:N0}" + Unscramble("", "")));
    return isLow;
  }

  /// <summary>
  /// Compares free space with multiples of the remote delta size. When the data drive reports 0
  /// free, the result is Unknown, and the caller proceeds as if space were sufficient. One drive
  /// needs 5× for Sufficient and 2.2× for Low, so for a size of 100, 600 free is Sufficient, 300 is
  /// Low and 200 is Insufficient.
  /// </summary>
  private DiskSpaceCheck CheckDiskSpaceForDownload(SyncJob job)
  {
    string appRoot = Path.GetPathRoot(this._directories.GetDataFolder());
    string downloadRoot = Path.GetPathRoot(this._syncPaths.GetDeltaDownloadRoot());
    long appFree = this._nativeUtilities.GetFreeDiskSpace(appRoot);
    long downloadFree = this._nativeUtilities.GetFreeDiskSpace(downloadRoot);
    long required = job.RemoteDeltaSize;
    Logger.Warn(LogMessage.Format(Unscramble("", "¸D\tr£Ð\u007Fåì\u0096EÊi") + $"{required:N0}" + Unscramble(";@PDRMkl1(\0\u0001\u0001\u0005/ëäæ£\u0080", "") + appRoot + Unscramble("\u0087\u0092", "\u009A¿ég¯J|WKÃ,\u0096") + $"{appFree:N0}" + Unscramble("", "íÓ.è×\u009F7\u009A:") + downloadRoot + Unscramble("\u008F\u008A", "/»®\n1\u0007B¢-") + $"{downloadFree:N0}" + Unscramble("\u001B 0$2-E\r\u0005\u001BèäîôñÁ\u0085", "")));
    if (this._nativeUtilities.GetFreeDiskSpace(appRoot) == 0L)
    {
      Logger.Error(LogMessage.Format(Unscramble("z\"#==;F\u0019\u001B[ðìäå÷ÀÚÖ\u009A§ºª³ý\u0097\u009B\u0093\u009Ad&/_i\u0004\\[U,g,0|\u0002\u0019\u0002\r\u0012ãé´ïÊÌÂÒ\u009E¬¿ó¿\u008F\u0087\u009A\u0091\u0095%\u007Fc{BM\u000FWK%\">8\u0002\u000B\u000B[", "¢ê\\R¢È·s")));
      return DiskSpaceCheck.Unknown;
    }
    if (appRoot == downloadRoot)
    {
      if (appFree >= required * 5L)
        return DiskSpaceCheck.Sufficient;
      if (appFree >= required * 2.2)
        return DiskSpaceCheck.Low;
      return DiskSpaceCheck.Insufficient;
    }
    // Separate drives: each needs 2.5× for Sufficient and 1.25× for Low. For a size of 100, 260
    // and 300 free are Sufficient, 200 and 130 are Low, and 300 and 100 are Insufficient.
    if (appFree >= required * 2.5 && downloadFree >= required * 2.5)
      return DiskSpaceCheck.Sufficient;
    if (appFree >= required * 1.25 && downloadFree >= required * 1.25)
      return DiskSpaceCheck.Low;
    return DiskSpaceCheck.Insufficient;
  }

  /// <summary>
  /// Value type compared by its four fields in the HashSet and against Empty. Empty is never
  /// assigned, so it holds the default value of every field.
  /// </summary>
  private struct PendingActivation
  {
    public static readonly PendingActivation Empty;

    public PendingActivation(Guid brainId, Guid accountId, Guid thoughtId, string brainName)
    {
      this.BrainId = brainId;
      this.AccountId = accountId;
      this.ThoughtId = thoughtId;
      this.BrainName = brainName;
    }

    public Guid BrainId { get; }

    public Guid AccountId { get; }

    public Guid ThoughtId { get; }

    public string BrainName { get; }
  }

  /// <summary>
  /// Unknown is treated like Sufficient by WaitForRemoteDelta. Low asks the user, and Insufficient
  /// ends the job.
  /// </summary>
  private enum DiskSpaceCheck
  {
    Unknown = 0,
    Sufficient = 1,
    Low = 2,
    Insufficient = 3,
  }
}
