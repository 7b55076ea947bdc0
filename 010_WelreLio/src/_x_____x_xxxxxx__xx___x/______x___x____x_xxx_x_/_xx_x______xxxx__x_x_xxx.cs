/*
 * Runs synchronization jobs for brains as a chain of stages. The chain is negotiate, create and
 * upload a local delta, wait for and download a remote delta, merge locally, wait for the remote
 * merge, commit sync points and finalize. Each stage runs on a thread-pool task and calls the next
 * stage directly, so one job walks its whole path on one thread. Status changes, job-store writes
 * and the per-job running flag are guarded by syncRoot. New jobs wait as Pending while another job
 * runs, and a background loop picks them up later. The init method must run first, because it
 * supplies the sync-permission callback and starts that loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x_xxxxx__x_xx__xxxxx;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio.__xxx__x______xx_xx_xx_x;

namespace WelreLio._x_____x_xxxxxx__xx___x.______x___x____x_xxx_x_
{
    /// <summary>
    /// Takes sync requests, decides whether to start, queue, resume or restart each job, and
    /// reports progress, failures and completions through events, the user interface and the
    /// data-exchange log.
    /// </summary>
    public sealed class _xx_x______xxxx__x_x_xxx
    {
        /// <summary>
        /// Remembers who asked for a job, so that FinalizeJob can offer to open the result. It is
        /// stored in a HashSet and compared with Empty, and both rely on the struct's default
        /// field-by-field equality over the three Guids and the name.
        /// </summary>
        private struct JobRequest
        {
            /// <summary>
            /// Left at its default value, with all three ids Guid.Empty and Name null. FinalizeJob
            /// treats a FirstOrDefault result equal to this as "no tracked request".
            /// </summary>
            public static readonly JobRequest Empty;

            static JobRequest()
            {
            }

            public JobRequest(
                Guid brainId,
                Guid sourceId,
                Guid targetId,
                string name)
            {
                this.BrainId = brainId;
                this.SourceId = sourceId;
                this.TargetId = targetId;
                this.Name = name;
            }

            public Guid BrainId
            {
                get;
            }

            public Guid SourceId
            {
                get;
            }

            public Guid TargetId
            {
                get;
            }

            public string Name
            {
                get;
            }
        }

        /// <summary>
        /// Percent values for the primary progress bar at each stage. They are passed both to
        /// SetStatus and to ReportProgress.
        /// </summary>
        private const int NegotiatingProgress = 0;
        private const int CreatingLocalDeltaProgress = 5;
        private const int UploadingLocalDeltaProgress = 20;
        private const int WaitingForRemoteDeltaProgress = 35;
        private const int DownloadingRemoteDeltaProgress = 50;
        private const int MergingLocallyProgress = 65;
        private const int WaitingForRemoteMergeProgress = 80;
        private const int CommittingProgress = 95;
        /// <summary>
        /// Upper bound for the retry backoff in HandleFailure. 2^attempt seconds is capped here, so
        /// attempts 5 and later each wait 32 seconds plus jitter.
        /// </summary>
        private const int MaxRetryDelaySeconds = 32;
        /// <summary>
        /// Each stage loop retries at most this many times before FailJobTimedOut. The same value
        /// of 100 also scales byte ratios into percentages for the secondary progress bar.
        /// </summary>
        private const int MaxAttempts = 100;

        /// <summary>
        /// Diagnostic logger shared by all instances. It is used for folder cleanup errors, dropped
        /// requests and disk-space messages. Per-job events go to exchangeLogger instead.
        /// </summary>
        private static readonly ILogger Log =
            _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Unscramble("WbtZmGDZ\u0015\u0001%920\u0011B \u0003ïë¡ÕñÍÎÜÍ\u0093¾\u00A0¶\u0093\u0091\u0089\u0099\u009Dss|thLX", ""));

        /// <summary>
        /// Raised by SetStatus, and by ReportProgress in LocalOnly mode. It carries the job and
        /// brain ids, the status, the primary progress, secondary progress data and the job's
        /// exchange kind.
        /// </summary>
        public event EventHandler<_x____xxxxx__xx______xxx> _x_x____xxxx_xxx_xx____x;

        /// <summary>
        /// Raised only from NotifyRequestCompleted, when the user picks the open option. It carries
        /// the tracked request's brain, source and target ids.
        /// </summary>
        public event EventHandler<__x_____xx_x__x_xxx_x_x_> __xx_x____xx____x____xx_;

        /// <summary>
        /// Raised by StartStage the first time a stage starts for a job whose running flag is still
        /// false. Resumed stages that chain internally do not raise it again.
        /// </summary>
        public event EventHandler<____xx_xx_xxx__xx____x_> _x_xx_x__xxxxxx_xxxxx_xx;

        /// <summary>
        /// Raised by FinishJob after the Finished status is set and before the job is removed from
        /// the store.
        /// </summary>
        public event EventHandler<____xx_xx_xxx__xx____x_> __xxx_xxxxxxx__x___x__xx;

        /// <summary>
        /// Guards job-store reads and writes and status changes across the request method, the
        /// pending loop and the stage threads. Stage work itself runs outside this lock.
        /// </summary>
        private readonly object syncRoot = new object();

        private readonly Random random = new Random();

        /// <summary>
        /// Last failure message per job key. FailJob uses it to skip repeating the same dialog for
        /// jobs that carry the suppression flag. Negotiate and FinalizeJob clear the entry when a
        /// job finishes successfully.
        /// </summary>
        private readonly Dictionary<Guid, string> lastErrorMessages = new Dictionary<Guid, string>();

        /// <summary>
        /// Requests whose completion should trigger a prompt. Entries are added by the request
        /// method and removed by FinalizeJob once a matching Sync or Download job has been handled.
        /// </summary>
        private readonly HashSet<JobRequest> trackedRequests = new HashSet<JobRequest>();

        /// <summary>
        /// Separate from syncRoot so that the error dialog task can update jobsShowingErrors
        /// without waiting for job-store work.
        /// </summary>
        private readonly object errorLock = new object();

        /// <summary>
        /// Job keys whose error dialog is currently open. While a key is here, the request method
        /// ignores new requests for the same brain and source. This prevents a retry from starting
        /// under an unanswered failure dialog.
        /// </summary>
        private readonly HashSet<Guid> jobsShowingErrors = new HashSet<Guid>();

        /// <summary>
        /// Set by the init method. The request method calls it for every non-Download request, so
        /// it must be assigned before any such request arrives.
        /// </summary>
        private Func<bool> isSyncAllowed;
        /// <summary>
        /// Optional callback invoked from the error dialog with the brain id when the user picks
        /// the open option. That option is only offered when this is not null.
        /// </summary>
        private Action<Guid> brainActionHandler;

        private readonly _xxxxxxxxxx_x___x__xx__x environment;
        private readonly _x__xxxxxx___x_xxxxxxxxx paths;
        private readonly _x__x_xxx__x_x__x_xx___ jobStore;
        private readonly _____x_x_xx_____x____x__ negotiator;
        private readonly _x___x___x____xxxxx deltaCreator;
        private readonly ______xx__x__x__x_x__x syncService;
        private readonly ______x_x__x_x_xx___xxx jobPaths;
        private readonly __xxx_xxx__x_xxxx__x____ userInterface;
        private readonly _____x_xx___x____xx__x_ brainManager;
        private readonly IBrainFilePathResolverFactory filePathResolverFactory;
        private readonly IGraphicsManager graphicsManager;
        private readonly ___x_x_x_x__xxxx_x_x_x__ brainSettings;
        private readonly _xxxxx__x__x____xx_x____ brainActivity;
        private readonly _xxx_xxxx_xxx_x_xx__x_x storageLocations;
        private readonly INativeCoreUtilities nativeUtilities;
        private readonly IDataExchangeLogger exchangeLogger;

        public _xx_x______xxxx__x_x_xxx(
            _xxxxxxxxxx_x___x__xx__x environment,
            _x__xxxxxx___x_xxxxxxxxx paths,
            _x__x_xxx__x_x__x_xx___ jobStore,
            _____x_x_xx_____x____x__ negotiator,
            _x___x___x____xxxxx deltaCreator,
            ______xx__x__x__x_x__x syncService,
            ______x_x__x_x_xx___xxx jobPaths,
            __xxx_xxx__x_xxxx__x____ userInterface,
            _____x_xx___x____xx__x_ brainManager,
            IBrainFilePathResolverFactory filePathResolverFactory,
            IGraphicsManager graphicsManager,
            ___x_x_x_x__xxxx_x_x_x__ brainSettings,
            _xxxxx__x__x____xx_x____ brainActivity,
            _xxx_xxxx_xxx_x_xx__x_x storageLocations,
            IDataExchangeLoggerProvider exchangeLoggerProvider,
            INativeCoreUtilities nativeUtilities)
        {
            this.environment = environment;
            this.paths = paths;
            this.jobStore = jobStore;
            this.negotiator = negotiator;
            this.deltaCreator = deltaCreator;
            this.syncService = syncService;
            this.jobPaths = jobPaths;
            this.userInterface = userInterface;
            this.brainManager = brainManager;
            this.filePathResolverFactory = filePathResolverFactory;
            this.graphicsManager = graphicsManager;
            this.brainSettings = brainSettings;
            this.brainActivity = brainActivity;
            this.storageLocations = storageLocations;
            this.nativeUtilities = nativeUtilities;
            // The exchange logger is created once per instance. Every job-level log line in this
            // class goes through it together with the job.
            this.exchangeLogger = exchangeLoggerProvider._xxxx_x__x_______xx_xx__(Unscramble("n)-\r$<\r\u0005\\:ìîëûè\u008DùÈÖÜè\u008E¸²\u0087\u0087\u0084¤\u0087hn[iAAUDJ7-'5\u0013", "É®8\u0089Î\u00ADÝû»D^"));
        }

        /// <summary>
        /// Must be called once before jobs are requested. It stores the two callbacks, reconciles
        /// the job folders on disk with the stored jobs, clears running flags and then starts the
        /// endless pending-jobs loop.
        /// </summary>
        public void _x_____xx_x__xx__x_xx_x_(
            Func<bool> isSyncAllowed,
            Action<Guid> brainActionHandler)
        {
            this.isSyncAllowed = isSyncAllowed;
            this.brainActionHandler = brainActionHandler;

            lock (this.syncRoot)
            {
                // The job-store call comes first, so that the following job list reflects whatever
                // that call prepares.
                this.jobStore._x__x__x_xx__xx__x_____();

                var jobs = this.jobStore.__xxxxx_xxx_xxxxx_____x();
                var jobFolders = new List<string>();
                foreach (var job in jobs)
                {
                    this.brainActivity._x_x_x____x_x__x_____xx(job._x_x_xx_x__xx_x_x_x_x_xx);
                    jobFolders.Add(this.jobPaths._xxxx____x_xxxxxxx___x_x(job._xxxx____xxxxx_xxxx__xx_));
                }

                // Create is a no-op if the root already exists. It guarantees that GetDirectories
                // below does not throw on a first run.
                var rootFolder = new DirectoryInfo(this.paths._xx__xx_xxx________xx_xx);
                rootFolder.Create();
                foreach (var folder in rootFolder.GetDirectories())
                {
                    // Any directory under the root that is not the folder of a stored job is
                    // deleted recursively. A failure is only logged, and the loop continues with
                    // the next folder.
                    if (!jobFolders.Contains(folder.FullName))
                    {
                        try
                        {
                            folder.Delete(true);
                        }
                        catch (Exception ex)
                        {
                            Log.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Unscramble("fCFV%h!9)D\u000F\u0017\u0015åóëµëÌØÚÑÑ¡í°²\u0090\u008C\u0093\u0083\u0091tt4@", "çO\tä²ÕÌêõ\u0017") + folder.FullName + Unscramble("ªÄ&", "*Ä¥c\u0083") + $"{ex}"));
                        }
                    }
                }

                // No stage thread exists yet at this point. Clearing every running flag keeps the
                // pending loop and anyRunning in the request method from treating leftover jobs as
                // active, which would block all new work.
                foreach (var job in jobs)
                {
                    this.jobStore._xxxxxxxxxx_x_xxx_xx(job, false);
                }
            }

            // The loop is started fire-and-forget. Its task is discarded and never observed.
            _ = Task.Run(() => this.RunPendingJobsLoop());
        }

        /// <summary>
        /// Removes the job's working folder recursively. Nothing happens when the static flag is
        /// set or the folder is already gone. Delete errors are logged and swallowed, so callers
        /// never see them.
        /// </summary>
        private void DeleteJobFolder(
            _x___x__xx__xx__xx___x_ job)
        {
            var folder = this.jobPaths._xxxx____x_xxxxxxx___x_x(job._xxxx____xxxxx_xxxx__xx_);
            if (_x_x_x____xxx______._xxx_x_xx_xxxx______xx__ || !Directory.Exists(folder))
            {
                return;
            }

            try
            {
                Directory.Delete(folder, true);
            }
            catch (Exception ex)
            {
                Log.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Unscramble("ËàãñÀ\u008BÜÖ´çª°°\u0086\u009E\u0094Øwh|~uMM\u0011\\V4(7/\r\u001B\tW%", "Ä\u008F5þ»øë¥") + folder + Unscramble("\u0004ZG", "Í\u0005,ZëÑA Jµ") + $"{ex}"));
            }
        }

        /// <summary>
        /// Polls every 500 ms for ever. When no job has its running flag set, it takes the first
        /// Pending job in store order, marks it Negotiating and starts Negotiate. At most one job
        /// leaves Pending per tick.
        /// </summary>
        private void RunPendingJobsLoop()
        {
            while (true)
            {
                lock (this.syncRoot)
                {
                    var jobs = this.jobStore.__xxxxx_xxx_xxxxx_____x();
                    // Any running job blocks the queue completely. Pending jobs wait until
                    // StartStage's flag is cleared, which happens when FinishJob removes the job
                    // from the store.
                    if (!jobs.Any(job => job.__xx_xxxx__x_xx_x_xx_xx))
                    {
                        var nextJob = jobs.FirstOrDefault(job => job.__xxxx_xx__xx_xxx == _x___xx_x_x__x_x____xx_x.Pending);
                        if (nextJob != null)
                        {
                            this.SetStatus(nextJob, _x___xx_x_x__x_x____xx_x.Negotiating, 0);
                            this.StartStage(this.Negotiate, nextJob);
                        }
                    }
                }

                // The sleep is outside the lock, so requests and stage threads can take syncRoot
                // between polls.
                Thread.Sleep(500);
            }
        }

        public List<_x___x__xx__xx__xx___x_> _xx___x_xxx________xxxx_()
        {
            return this.jobStore.__xxxxx_xxx_xxxxx_____x();
        }

        /// <summary>
        /// Entry point for a sync request. Requests are dropped while an error dialog for the same
        /// key is open, and non-Download requests are dropped when sync is not allowed. Otherwise a
        /// new job is created, or an existing stopped job is resumed, restarted or left alone. Jobs
        /// created while another job runs are left Pending for the background loop.
        /// </summary>
        public void _x___x___x_xx__xxx___(
            __x_xx___x_x_xx_xx_____ request,
            bool resumeAutomatically,
            bool isBackground,
            Guid? requestId = null)
        {
            // The key is built from the request's brain id and the string form of its source id.
            // This is the same key FailJob adds to jobsShowingErrors.
            lock (this.errorLock)
            {
                var jobKey = _xxx______xxxxx_xx__xxx_.__xxx_____x_xxx___x__x._____xx___xxx_xxxx_x__xx(request._x__xxx__x_x_xxxxx_x__xx, request.__x__xxx__xxx__xxxx___x.ToString());
                if (this.jobsShowingErrors.Contains(jobKey))
                {
                    Log._xxx__x__x____xxx__x__(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Unscramble("", "\u008A\u001F®pX") + $"{request._x__xxx__x_x_xxxxx_x__xx}" + Unscramble("", "ù_,8Èá.Ûù~") + $"{request.__x__xxx__xxx__xxxx___x}" + Unscramble("", "C\u0088Bî\"\u0083ìêy®")));
                    return;
                }
            }

            lock (this.syncRoot)
            {
                // Download requests are never blocked by the permission callback. Other kinds pass
                // when the callback allows sync, or when the static check on brain and source ids
                // passes.
                if (request.____xx__x____xxxx_xxx != _xx__xxxxx_xxx_xxxx_xx__.Download
                    && !this.isSyncAllowed()
                    && !_x_xxxx__x_x_x___xx_xx__.__x___xxx_xxxx_xxxxxx_x_(request._x__xxx__x_x_xxxxx_x__xx, request.__x__xxx__xxx__xxxx___x))
                {
                    return;
                }

                // An explicit non-empty requestId becomes the tracked target. Without one, only
                // Download requests are tracked, and they use the request's own target field.
                if (requestId.HasValue && requestId.Value != Guid.Empty)
                {
                    this.trackedRequests.Add(new JobRequest(
                        request._x__xxx__x_x_xxxxx_x__xx,
                        request.__x__xxx__xxx__xxxx___x,
                        requestId.Value,
                        request._x_x_xx_xx___xx_x_x_x_));
                }
                else if (request.____xx__x____xxxx_xxx == _xx__xxxxx_xxx_xxxx_xx__.Download)
                {
                    this.trackedRequests.Add(new JobRequest(
                        request._x__xxx__x_x_xxxxx_x__xx,
                        request.__x__xxx__xxx__xxxx___x,
                        request.__x__x_______x_x_xxx_xx,
                        request._x_x_xx_xx___xx_x_x_x_));
                }

                // Read before the create call, so that the job created or found below does not
                // count itself as another running job.
                var anyRunning = this.jobStore.__xxxxx_xxx_xxxxx_____x().Any(job => job.__xx_xxxx__x_xx_x_xx_xx);

                // True means a fresh job was created. It starts at once when nothing else runs,
                // and is queued as Pending otherwise. False means a job already exists and is
                // returned in existingJob.
                if (this.jobStore._x____x_x_xxxxxxx___x_xx(
                    request,
                    request.____xx__x____xxxx_xxx,
                    resumeAutomatically,
                    isBackground,
                    out _x___x__xx__xx__xx___x_ existingJob))
                {
                    // Queued jobs are picked up later by RunPendingJobsLoop, which only starts one
                    // when no job is running.
                    if (anyRunning)
                    {
                        this.SetStatus(existingJob, _x___xx_x_x__x_x____xx_x.Pending, 0);
                        return;
                    }

                    this.SetStatus(existingJob, _x___xx_x_x__x_x____xx_x.Negotiating, 0);
                    this.StartStage(this.Negotiate, existingJob);
                    return;
                }

                // A stored job that is not running is either resumed at its recorded stage or
                // discarded and recreated. An existing running job falls through to the log at the
                // end.
                if (!existingJob.__xx_xxxx__x_xx_x_xx_xx)
                {
                    if (existingJob.__xxxx_xx__xx_xxx == default)
                    {
                        Log.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Unscramble("ìÚÔ¡¥¦\u008A\u0099\u0089\u008D¿\u0093f+zxD\u0007O[\u001C*$'93\u000F\tT\u0008öèäâí\u0085ÍÝÞá¿¦º±Ä\u0089\u0097Ùsm|b|V_W]ng\u000C'=\n\u0004Q_", "öÔiz") + request._x_x_xx_xx___xx_x_x_x_ + Unscramble("oo~", "Ð\u0082D°7\u001DC") + $"{request._x__xxx__x_x_xxxxx_x__xx}" + Unscramble("\u0085", "z®h\u001BÁO1Ëî\u0087\u008B")));
                    }

                    bool resume;
                    // The restart decision works in order. Pending and default statuses always
                    // restart, because there is no stage progress to resume. Next, the static
                    // brain/source check forces a restart. Next, resumeAutomatically resumes.
                    // Otherwise the user chooses between resume and restart, and any other answer
                    // leaves the job untouched.
                    if (existingJob.__xxxx_xx__xx_xxx == _x___xx_x_x__x_x____xx_x.Pending || existingJob.__xxxx_xx__xx_xxx == default)
                    {
                        resume = false;
                    }
                    else if (_x_xxxx__x_x_x___xx_xx__.__x___xxx_xxxx_xxxxxx_x_(request._x__xxx__x_x_xxxxx_x__xx, request.__x__xxx__xxx__xxxx___x))
                    {
                        resume = false;
                    }
                    else if (resumeAutomatically)
                    {
                        resume = true;
                    }
                    else
                    {
                        // The two option strings are kept in locals so the dialog's returned
                        // answer can be compared with them by value.
                        var resumeOption = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("¯}eq7rB]@Q&\u000E893\t\n", "Ï¥ã£UÓ\u0090zòCÁ\u0002\u001F\u008Eó\u001Bx"), 2, false);
                        var restartOption = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u0088\u009B\u0087\u0093Ù¬c~avGmYVR*+", ""), 3, false);
                        var answer = this.userInterface._xxxxx____x_xxx_x(
                            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "aÊ^\u0084Î[@\\"), 0, false),
                            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(">\r\u0015á§ÂòíÐÁÖþ¨©£¹º", ""), 1, false),
                            new[] { resumeOption, restartOption });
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
                            // The dialog returned neither option, for example because it was
                            // dismissed. The job stays in the store, not running, in its previous
                            // status.
                            return;
                        }
                    }

                    // Each stage status maps to the stage method that produces it. Statuses with
                    // no stage, such as Pending or Finished, give null and end up removed below.
                    if (resume)
                    {
                        Action<_x___x__xx__xx__xx___x_> stage;
                        // The stage is started straight from the stored status without changing
                        // it. A job stopped in UploadingLocalDelta therefore re-enters
                        // UploadLocalDelta, which continues from the byte count stored for the
                        // job.
                        switch (existingJob.__xxxx_xx__xx_xxx)
                        {
                            case _x___xx_x_x__x_x____xx_x.Negotiating:
                                stage = this.Negotiate;
                                break;
                            case _x___xx_x_x__x_x____xx_x.CreatingLocalDelta:
                                stage = this.CreateLocalDelta;
                                break;
                            case _x___xx_x_x__x_x____xx_x.UploadingLocalDelta:
                                stage = this.UploadLocalDelta;
                                break;
                            case _x___xx_x_x__x_x____xx_x.WaitingForRemoteDelta:
                                stage = this.WaitForRemoteDelta;
                                break;
                            case _x___xx_x_x__x_x____xx_x.DownloadingRemoteDelta:
                                stage = this.DownloadRemoteDelta;
                                break;
                            case _x___xx_x_x__x_x____xx_x.MergingLocally:
                                stage = this.MergeLocally;
                                break;
                            case _x___xx_x_x__x_x____xx_x.WaitingForRemoteMerge:
                                stage = this.WaitForRemoteMerge;
                                break;
                            case _x___xx_x_x__x_x____xx_x.CommittingSyncPoints:
                                stage = this.CommitSyncPoints;
                                break;
                            case _x___xx_x_x__x_x____xx_x.Finalizing:
                                stage = this.FinalizeJob;
                                break;
                            default:
                                stage = null;
                                break;
                        }

                        if (stage != null)
                        {
                            this.exchangeLogger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Information, existingJob, Unscramble("ûÕÄË¨¥½½ÁÀ", "") + $"{existingJob.__xxxx_xx__xx_xxx}" + Unscramble("\u008C", "®D¼õ'Ñ>Ð"));
                            this.ReportProgress(existingJob, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("¾\u008D\u0095`$C}lS@]U%", ""), 0, false), __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Progress, _x_xx_x___xx_xx___x_x__.Determinate, 0, _x_xx_x___xx_xx___x_x__.Indeterminate, -1);
                            this.StartStage(stage, existingJob);
                            return;
                        }

                        // Nothing can be resumed from this status. The job is removed and not
                        // recreated, so the caller has to issue a new request.
                        this.exchangeLogger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Warning, existingJob, Unscramble("", "Ð\u009BL'îCä§cñ+\u001F") + $"{existingJob.__xxxx_xx__xx_xxx}" + Unscramble("", "vå\u0011ÓO\u0016îº"));
                        this.jobStore._xx_x_xxx___xxx_xxx__xx_(existingJob);
                        return;
                    }

                    // Restart path: the old job is removed first, so that the create call below
                    // can succeed for the same request.
                    this.exchangeLogger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Information, existingJob, Unscramble("", ""));
                    this.jobStore._xx_x_xxx___xxx_xxx__xx_(existingJob);

                    if (!this.jobStore._x____x_x_xxxxxxx___x_xx(
                        request,
                        request.____xx__x____xxxx_xxx,
                        resumeAutomatically,
                        isBackground,
                        out _x___x__xx__xx__xx___x_ newJob))
                    {
                        // After the old job has been removed, create is expected to succeed. A
                        // false result here is thrown, and the exception escapes the request
                        // method while syncRoot is held.
                        throw new Exception(Unscramble("", "\u0099Õ'TYñþP\u008E\u00AD"));
                    }

                    // The same queue rule as for a new job: with another job running, the
                    // recreated job waits as Pending.
                    if (anyRunning)
                    {
                        this.SetStatus(newJob, _x___xx_x_x__x_x____xx_x.Pending, 0);
                        return;
                    }

                    this.SetStatus(newJob, _x___xx_x_x__x_x____xx_x.Negotiating, 0);
                    this.StartStage(this.Negotiate, newJob);
                    return;
                }

                // The existing job is already running, so the request only adds a log line, and
                // only when it was not an automatic resume.
                if (!resumeAutomatically)
                {
                    this.exchangeLogger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Information, existingJob, Unscramble("»fmycwJBRVa;68>D\u0019\u0017\u0008õâýá¼ÊÍß×Í£©úû±\u0090\u009E\u0094Þgaf~CMI\u0017L0\"=3\u000F\u000FA", "¸pÎ\u0003Y\u008F5,!X7"));
                }
            }
        }

        /// <summary>
        /// Looks up the stored job for the request under syncRoot and returns its running flag. It
        /// returns false when no job matches.
        /// </summary>
        public bool ______x_xxxxx__x_xx_x___(__x_xx___x_x_xx_xx_____ request)
        {
            lock (this.syncRoot)
            {
                return this.jobStore._x_xx_xxxxxxx_x_x_xxx_xx(request)?.__xx_xxxx__x_xx_x_xx_xx ?? false;
            }
        }

        /// <summary>
        /// Passes straight to the negotiator without taking syncRoot.
        /// </summary>
        public _xxx_xxxx__xxx_xx___xxx _x__xx_____x_xxx___x__x(__x_xx___x_x_xx_xx_____ request)
        {
            return this.negotiator._xxx__xxx____xxx_x____xx(request);
        }

        /// <summary>
        /// Runs one stage on a thread-pool task, first marking the job running and raising the
        /// started event if needed. Exceptions that escape the stage are turned into a counted
        /// FailJob, so no stage exception reaches the caller.
        /// </summary>
        private void StartStage(Action<_x___x__xx__xx__xx___x_> stage, _x___x__xx__xx__xx___x_ job)
        {
            // Stage methods chain into each other directly. This check keeps the started event and
            // the flag write to the first entry of a job only.
            if (!job.__xx_xxxx__x_xx_x_xx_xx)
            {
                this._x_xx_x__xxxxxx_xxxxx_xx?.Invoke(this, new ____xx_xx_xxx__xx____x_(job));
                this.jobStore._xxxxxxxxxx_x_xxx_xx(job, true);
            }

            // The caller returns at once, and the task is discarded. The stage and its successors
            // run to completion or failure on this one task.
            _ = Task.Run(() =>
            {
                try
                {
                    stage(job);
                }
                catch (_____xx__xxxxx__xx_xx_ ex)
                {
                    // The exception's numeric field is divided by 1e6 and formatted with N1 into
                    // the localized message. For example, 2,500,000 becomes "2.5".
                    this.FailJob(job, Unscramble("", "") + $"{ex}", global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("b_I/5:{\u0019\u0011\u0018\u001E\n1éùÑõÍÜ×ßíµ\u00AD°¿", ""), new[] { $"{ex.__xx_xx_xxx_xx_______x_ / 1e6f:N1}" + Unscramble("?ko", "") }), ex, true);
                }
                catch (Exception ex)
                {
                    this.FailJob(job, Unscramble("", "") + $"{ex}", global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 1, false), ex, true);
                }
            });
        }

        /// <summary>
        /// Writes the new status to the store, logs it and raises the status event with the given
        /// primary progress. Callers hold syncRoot around it, except where the caller already holds
        /// the lock.
        /// </summary>
        private void SetStatus(_x___x__xx__xx__xx___x_ job, _x___xx_x_x__x_x____xx_x status, int progress)
        {
            this.jobStore.______xxx_x_xx_____xxxx_(job, status);
            this.exchangeLogger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Information, job, Unscramble("", "=ª\\rcVÆ\u009B") + $"{status}");
            this._x_x____xxxx_xxx_xx____x?.Invoke(this, new _x____xxxxx__xx______xxx(job._xxxx____xxxxx_xxxx__xx_, job.__x_xxxx_xx______xx_x_x_, status, progress, _x_xx_x___xx_xx___x_x__.Indeterminate, -1, job.__xx__xxx___xx_____xxx__));
        }

        /// <summary>
        /// Sends progress for a job. In LocalOnly mode it only raises the status event, using the
        /// job's current status. Otherwise it builds a report for the user interface and tells it
        /// whether bytes are currently being transferred.
        /// </summary>
        private void ReportProgress(
            _x___x__xx__xx__xx___x_ job,
            string message,
            __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx state,
            _x_xx_x___xx_xx___x_x__ primaryKind,
            int primaryProgress,
            _x_xx_x___xx_xx___x_x__ secondaryKind,
            int secondaryProgress)
        {
            // A job with this flag that has no negotiated window yet reports nothing, so such jobs
            // stay silent until Negotiate has stored a window.
            if (job._x___x_xx____xx____xx_xx && job._x_xxxxx_x_x__xxx__xxx__ is null)
            {
                return;
            }

            // In LocalOnly mode the message and the report state are ignored, and only the numbers
            // reach subscribers of the status event.
            if (this.environment.___xxx__x_xxxx__xx_x___x == ___x_xx_xxx__x_xx__xx_x_.LocalOnly)
            {
                this._x_x____xxxx_xxx_xx____x?.Invoke(this, new _x____xxxxx__xx______xxx(job._xxxx____xxxxx_xxxx__xx_, job.__x_xxxx_xx______xx_x_x_, job.__xxxx_xx__xx_xxx, primaryProgress, secondaryKind, secondaryProgress, job.__xx__xxx___xx_____xxx__));
                return;
            }

            // The report is built from the message, brain id, source id, state and primary kind.
            // Job id and both progress values are then set on it before it goes to the user
            // interface.
            var report = __x__xxx_____xxxx_x__xx.___xxx_xxxx_xx____x___xx(message, job.__x_xxxx_xx______xx_x_x_, job.__x____xxxx_x__xx_xxxx_x, state, primaryKind);
            report.__x_x_x__xxxxx______xx = job._xxxx____xxxxx_xxxx__xx_;
            report._x_x__xx_x___x___x_x_x = primaryProgress;
            report._xxxx__xxxxx__xx___x___x = secondaryKind;
            report.__x_xx__xx_xx__x_xxxx__ = secondaryProgress;
            this.userInterface._x___xx_xxx___xxxx__xx__(report);

            // Only the two transfer statuses count as transferring. Every other status, including
            // Finished, clears the indicator for the job.
            var isTransferring = job.__xxxx_xx__xx_xxx == _x___xx_x_x__x_x____xx_x.DownloadingRemoteDelta || job.__xxxx_xx__xx_xxx == _x___xx_x_x__x_x____xx_x.UploadingLocalDelta;
            this.userInterface._xx__x_xx__xx_xxx__xxx_(job._xxxx____xxxxx_xxxx__xx_, isTransferring);
        }

        /// <summary>
        /// Ends a failed job and may tell the user. It logs the detail, counts the failure if
        /// asked, finishes the job, reports completion and deletes its folder. It then shows a
        /// dialog on a background task unless the message is suppressed. The job key stays in
        /// jobsShowingErrors until the dialog closes.
        /// </summary>
        private void FailJob(
            _x___x__xx__xx__xx___x_ job,
            string detail,
            string message,
            Exception exception,
            bool countFailure)
        {
            this.exchangeLogger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Information, job, Unscramble("", ")3,K\u000C®ç\"\u0008î±") + detail);

            // Failures only increase the brain's failure counter when counting is requested, the
            // brain lacks the flag and the job is not a Download. FinalizeJob resets this counter
            // to 0.
            var isDownload = job.__xx__x_x_xx____xxx_xx_x == _xx__xxxxx_xxx_xxxx_xx__.Download;
            if (countFailure)
            {
                if (!job._x_x_xx_x__xx_x_x_x_x_xx._xx____xxxxxxx____x_x__x && !isDownload)
                {
                    this.brainSettings.__x_____xx_x_x_x___xxxx(job._x_x_xx_x__xx_x_x_x_x_xx, settings => settings._x__xxxx__x_xxxx_x_x_++);
                }
            }

            // The job is finished before any dialog appears. The running flag is gone and the
            // queue can move on while the user reads the error.
            this.FinishJob(job);
            this.ReportProgress(job, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false), __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Completed, _x_xx_x___xx_xx___x_x__.None, -1, _x_xx_x___xx_xx___x_x__.None, -1);
            this.DeleteJobFolder(job);

            // The message counts as generic when it equals one of two localized texts. Generic
            // messages are never repeated in a dialog for flagged jobs.
            var isGenericMessage =
                message == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false)
                || message == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("õÅÌª¾ý\u008E\u0088\u0085\u008A²\u0094cjvhDFLSn,$ -", ""), 0, false);
            // For jobs with the flag, a generic message, or the same message as the last failure
            // for this key, only adds a log line and shows no dialog.
            if (job._x___x_xx____xx____xx_xx)
            {
                if (isGenericMessage || this.lastErrorMessages.ContainsKey(job._x_xx_x_x_xxx____x____x_) && this.lastErrorMessages[job._x_xx_x_x_xxx____x____x_] == message)
                {
                    this.exchangeLogger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Information, job, Unscramble("\"\u0013\u0016öýýõÅ\u0089ÞØÊ¬ªº¹\u0080\u009C\u0086\u0099\u0093%cu:GIFZH6.|y!4+", ""));
                    return;
                }
            }

            // The same static brain/source check that bypasses the sync permission also suppresses
            // the dialog here.
            if (_x_xxxx__x_x_x___xx_xx__.__x___xxx_xxxx_xxxxxx_x_(job.__x_xxxx_xx______xx_x_x_, job.__x____xxxx_x__xx_xxxx_x))
            {
                this.exchangeLogger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Information, job, Unscramble("fW*:!11\u0001M\u001A\u0014öàöþýÄØÚÕ¯è\u00A0°ý\u0082\u008A\u009B\u0095tzj8=qfp", "\u0010¬~ùÀÏ*"));
                return;
            }

            // Recorded before the dialog, so that an identical failure for a flagged job is
            // suppressed even while this dialog is still open.
            this.lastErrorMessages[job._x_xx_x_x_xxx____x____x_] = message;
            if (job.__x____xxxxx__x_xx___x__)
            {
                this.ReportProgress(job, "", __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Reset, _x_xx_x___xx_xx___x_x__.None, -1, _x_xx_x___xx_xx___x_x__.None, -1);
            }

            // Adding the key makes the request method ignore new requests for this brain and
            // source until the finally block below removes it.
            lock (this.errorLock)
            {
                this.jobsShowingErrors.Add(job._x_xx_x_x_xxx____x____x_);
            }

            // The dialog runs on its own task so the stage thread does not wait for the user. The
            // finally block removes the key even if the dialog throws.
            _ = Task.Run(() =>
            {
                try
                {
                    // There are three dialog forms. With an exception, the user can send the
                    // exception text through the sync service. For one specific localized message,
                    // when the callback is set, the user can open the brain. Every other case gets
                    // a single-button notice.
                    if (exception != null)
                    {
                        var text = message + Environment.NewLine + Environment.NewLine + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("õÔÚØì\u009Aµ¹º\u00A0\u009E\u0081\u0095p[ugqWX", ""), 0, false);
                        var reportOption = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(")\u0007\rôèà»ÏÆÄÕ", "w¹%\u0015eaú"), 0, false);
                        if (this.userInterface._xxxxx____x_xxx_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "9ëè!\u001D'Qh"), 0, false), text, new[] { reportOption, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("³\u008Dtsa{2`K_[Z*", ""), 0, false) }) == reportOption)
                        {
                            this.syncService._xx___x_xxx_x__xxxx_(job, exception.ToString());
                        }
                    }
                    else if (message == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("qP^T\u0010\0>!5\u0013F&\u0018\u000BåçûýðÆÚÝÏ", ""), 0, false) && this.brainActionHandler != null)
                    {
                        var openOption = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("YW]DXPk\u0003\u0018", ""), 0, false);
                        if (this.userInterface._xxxxx____x_xxx_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "º¼cÙ>£"), 0, false), message, new[] { openOption, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false) }) == openOption)
                        {
                            this.brainActionHandler(job.__x_xxxx_xx______xx_x_x_);
                        }
                    }
                    else
                    {
                        this.userInterface._xxxxx____x_xxx_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("S~`v2fXCWM\u0002$57\r\u000E", "¹áC!"), 0, false), message, new[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u0083½»¢²\u008AÅ½²", "+74+Ò\u0016Õ\u009E"), 0, false) });
                    }
                }
                finally
                {
                    lock (this.errorLock)
                    {
                        this.jobsShowingErrors.Remove(job._x_xx_x_x_xxx____x____x_);
                    }
                }
            });
        }

        /// <summary>
        /// Reached when a stage loop has used all 100 attempts. The failure is not counted, and
        /// there is no exception to report.
        /// </summary>
        private void FailJobTimedOut(_x___x__xx__xx__xx___x_ job)
        {
            this.FailJob(job, Unscramble("¢\u0092j,~{OQ\u000FDX09;<\u0013", "®ì\u0088Ò\u0099"), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "\u0090ë\u008BÒ\u00A0"), 0, false), null, false);
        }

        /// <summary>
        /// Decides what happens after a failed stage attempt. When the outcome is retryable, it
        /// sleeps with capped exponential backoff plus jitter and returns true, and the caller
        /// loops again. When it is not, it fails the job and returns false, and the caller stops.
        /// </summary>
        private bool HandleFailure<T>(_x___x__xx__xx__xx___x_ job, __xxxx_xx_x_x_x_xx__x__x<T> outcome, int attempt)
            where T : __xxxx_xx_x_x_x_xx__x__x<T>, new()
        {
            // Takes the single error string, or an empty string when there is none. It is used
            // both for the log and as the user message.
            var error = outcome.Errors.SingleOrDefault() ?? "";
            if (outcome.___xx_x_x_x__x__xx_xx_)
            {
                // Delay is min(2^attempt, 32) seconds plus 0–799 ms of jitter. For example,
                // attempt 1 waits about 2 s, attempt 3 about 8 s and attempt 6 about 32 s. The
                // sleep blocks the stage thread and holds no lock.
                var delaySeconds = (int)Math.Min(Math.Pow(2, attempt), MaxRetryDelaySeconds);
                var jitter = this.random.Next(0, 800);
                var delay = TimeSpan.FromMilliseconds(delaySeconds * 1000 + jitter);
                this.exchangeLogger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Information, job, Unscramble("", "®:ÂðÔà/z'\u0083") + error + Unscramble("c⁞q\u000F6\n\u0001T\tçýâî¾ÌÂ\u0093", "V§&\u001F@oh¿\u009D-") + $"{delay.TotalSeconds:0.00}" + Unscramble("", ""));

                Thread.Sleep(delay);
                return true;
            }

            // The server's error text is shown when present. Otherwise a localized default is
            // used.
            var message =
                !string.IsNullOrEmpty(error)
                ? error
                : global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u008D\u009C\u0082\u0090ÔG{bxl\u000BkVT$:&5", "\"3N;\u0080N"), 0, false);
            var countFailure = false;
            // Only negotiation outcomes can count as a failure, and then only according to their
            // own flag. Failures from every other stage leave the brain's failure counter alone.
            if (outcome is __x___xxx_xx_xx_x_x_x__ negotiation)
            {
                countFailure = negotiation._x_x___xx__x_x__x__xx___;
            }

            this.FailJob(job, error, message, null, countFailure);
            return false;
        }

        /// <summary>
        /// First stage. It asks the negotiator up to 100 times. After a successful negotiation it
        /// stores the result and logs the window. Upload and Sync then continue with
        /// CreateLocalDelta, and Download skips to WaitForRemoteDelta.
        /// </summary>
        private void Negotiate(_x___x__xx__xx__xx___x_ job)
        {
            this.brainActivity._x_x_x____x_x__x_____xx(job._x_x_xx_x__xx_x_x_x_x_xx);
            this.brainActivity.__x_x_x__x_x__________x(job._x_x_xx_x__xx_x_x_x_x_xx);

            this.ReportProgress(job, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "Å¾æ0]"), 0, false), __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Progress, _x_xx_x___xx_xx___x_x__.Determinate, NegotiatingProgress, _x_xx_x___xx_xx___x_x__.Indeterminate, -1);

            // Every stage loop has the same shape: success chains on, a non-retryable failure ends
            // inside HandleFailure, and 100 retryable failures end in FailJobTimedOut.
            for (var attempt = 1; attempt <= MaxAttempts; ++attempt)
            {
                var result = this.negotiator._xxxxxxx__xxxxxx___x_xx_(job);
                if (((__xxxx_xx_x_x_x_xx__x__x<__x___xxx_xx_xx_x_x_x__>)result)._x_xx__x_x__x_xx____x())
                {
                    // The result's flag decides whether there is an exchange to run. When it is
                    // false, the job is finished at once with a completion report and its last
                    // error is cleared, with no delta work.
                    if (result.__x_xx__xxxxxx_xx_x__xxx)
                    {
                        lock (this.syncRoot)
                        {
                            this.jobStore._x__x___xxx_x_x__x_x____(job, result);
                        }

                        // The window is read back from the job after the store call, which
                        // supplies the open and close times and the common sync points that are
                        // logged.
                        var window = job._x_xxxxx_x_x__xxx__xxx__;
                        var separator = Unscramble("P£", "29^²ª\u008B¡kN");
                        this.exchangeLogger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Information, job, Unscramble("", "") + $"{job._x_x_xx_x__xx_x_x_x_x_xx.__xxx_xxxx_x___x__xx____}");
                        this.exchangeLogger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Information, job, Unscramble("", " M\u00974¼£\u0084") + $"{job.__xx__xxx___xx_____xxx__}");
                        this.exchangeLogger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Information, job, FormattableString.Invariant($"Window Open: {window.WindowOpenDateTime:yyyy-MM-dd HH:mm:ss.fff}, Window Close: {window.WindowCloseDateTime:yyyy-MM-dd HH:mm:ss.fff}, Common SyncPoint: {window.CommonSyncPointId}, Additional Common SyncPoints: {string.Join(separator, window.AdditionalCommonSyncPointIds)}"));

                        // The status is written under the lock, but the next stage runs outside
                        // it. This keeps the lock free during long transfers.
                        if (job.__xx__xxx___xx_____xxx__ == _xx__xxxxx_xxx_xxxx_xx__.Upload || job.__xx__xxx___xx_____xxx__ == _xx__xxxxx_xxx_xxxx_xx__.Sync)
                        {
                            lock (this.syncRoot)
                            {
                                this.SetStatus(job, _x___xx_x_x__x_x____xx_x.CreatingLocalDelta, CreatingLocalDeltaProgress);
                            }

                            this.CreateLocalDelta(job);
                            return;
                        }

                        if (job.__xx__xxx___xx_____xxx__ == _xx__xxxxx_xxx_xxxx_xx__.Download)
                        {
                            lock (this.syncRoot)
                            {
                                this.SetStatus(job, _x___xx_x_x__x_x____xx_x.WaitingForRemoteDelta, WaitingForRemoteDeltaProgress);
                            }

                            this.WaitForRemoteDelta(job);
                            return;
                        }
                    }
                    else
                    {
                        this.exchangeLogger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Information, job, Unscramble("t.h,><\n\u000C\u0017\n\u00A0óáµïÚÄÒ", "-£B'ð½Ù¯òÎ=\u0018Ãy"));
                        this.FinishJob(job);
                        this.ReportProgress(job, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "û½Á¤¤ÒV"), 0, false), __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Completed, _x_xx_x___xx_xx___x_x__.None, -1, _x_xx_x___xx_xx___x_x__.None, -1);
                        this.brainManager._xx__xx_xx__x__x_xxx_x(job._x_x_xx_x__xx_x_x_x_x_xx);
                        if (this.lastErrorMessages.ContainsKey(job._x_xx_x_x_xxx____x____x_))
                        {
                            this.lastErrorMessages.Remove(job._x_xx_x_x_xxx____x____x_);
                        }
                    }

                    return;
                }

                // The explicit type argument is needed because HandleFailure is constrained to the
                // negotiation result type for this stage.
                if (!this.HandleFailure<__x___xxx_xx_xx_x_x_x__>(job, result, attempt))
                {
                    return;
                }
            }

            // Reached only after 100 attempts that each ended as retryable failures.
            this.FailJobTimedOut(job);
        }

        /// <summary>
        /// Builds the local delta. Either of the two failure flags on the outcome sends a fixed
        /// message through the sync service and fails the job with the failure counted. Otherwise
        /// the job moves on to uploading.
        /// </summary>
        private void CreateLocalDelta(_x___x__xx__xx__xx___x_ job)
        {
            this.ReportProgress(job, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("¾\u008D\u0095`$AjzVLFR,.\u001C8=\u0004\07\u001Bõé", "\u0099ÏÓ°SÄ\u0095Yª©é2®©"), 0, false), __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Progress, _x_xx_x___xx_xx___x_x__.Determinate, CreatingLocalDeltaProgress, _x_xx_x___xx_xx___x_x__.Indeterminate, -1);

            var outcome = this.deltaCreator._xx____xxxx__xx_x_xx__(job);
            if (outcome._xxxx_xxxx___xx__x_x___x)
            {
                var message = Unscramble("", "\u009A\u008Eò£¤]Ê¾");
                this.syncService._xx___x_xxx_x__xxxx_(job, message);
                this.FailJob(job, message, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u0082¡±\u0085Ã±\u0089qec6VH[UW+-\06*\r\u001F", "G)êv'û\u008AP"), 0, false), null, true);
                return;
            }

            if (outcome._x_x______xx_x__xx__xxx)
            {
                var message = Unscramble("1\u0003òæâã¾ÆÃÝÎ\u00A0¡¡¥ý\u0088\u0084\u009C\u009E!xnbuW\u0005", "[¯ùo·Ô\u001FKÜ");
                this.syncService._xx___x_xxx_x__xxxx_(job, message);
                this.FailJob(job, message, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "d*¡\u0016£ø\u0012áÎ¿"), 0, false), null, true);
                return;
            }

            lock (this.syncRoot)
            {
                this.SetStatus(job, _x___xx_x_x__x_x____xx_x.UploadingLocalDelta, UploadingLocalDeltaProgress);
            }

            this.UploadLocalDelta(job);
        }

        /// <summary>
        /// Uploads the local delta file. It starts from the byte count stored for the job and
        /// records progress in the store as the service reports it. On success a Sync job waits for
        /// the remote delta, and an Upload job waits for the remote merge.
        /// </summary>
        private void UploadLocalDelta(_x___x__xx__xx__xx___x_ job)
        {
            var deltaFile = new FileInfo(this.jobPaths._x_x_xxxxx____xxxx__x_x(job._xxxx____xxxxx_xxxx__xx_));
            long totalBytes = deltaFile.Length;
            // Secondary progress is stored bytes divided by file length, times 100. For example,
            // 250,000 of 1,000,000 bytes gives 25.
            this.ReportProgress(job, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "wÁå\u0018Ën"), 0, false), __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Progress, _x_xx_x___xx_xx___x_x__.Determinate, UploadingLocalDeltaProgress, _x_xx_x___xx_xx___x_x__.Determinate, (int)((decimal)job.____________x__x_x_x_ / totalBytes * MaxAttempts));

            for (var attempt = 1; attempt <= MaxAttempts; ++attempt)
            {
                // The callback runs for each progress report. The byte count is saved under
                // syncRoot, so a later resume picks up from it. The UI report is sent outside the
                // lock.
                var outcome = this.syncService._______xxx_xx_xx____xxxx(job, deltaFile, job.____________x__x_x_x_, uploadedBytes =>
                {
                    lock (this.syncRoot)
                    {
                        this.jobStore._x___x____x_x__xx_____x_(job, uploadedBytes);
                        this.exchangeLogger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Information, job, Unscramble("Vz}w~BHP\u001B", "") + $"{uploadedBytes:#,0}" + Unscramble("K\u001D\u001F\u00A0", "") + $"{totalBytes:#,0}" + Unscramble("b+)#;\u0016", "ü|<\u008CQéïN¦e"));
                    }

                    this.ReportProgress(job, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "\u001A_Ý<"), 0, false), __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Progress, _x_xx_x___xx_xx___x_x__.Determinate, UploadingLocalDeltaProgress, _x_xx_x___xx_xx___x_x__.Determinate, (int)((decimal)job.____________x__x_x_x_ / totalBytes * MaxAttempts));
                });
                if (((__xxxx_xx_x_x_x_xx__x__x<_x__x_____x__x_xx__xxxxx>)outcome)._x_xx__x_x__x_xx____x())
                {
                    if (job.__xx__xxx___xx_____xxx__ == _xx__xxxxx_xxx_xxxx_xx__.Sync)
                    {
                        lock (this.syncRoot)
                        {
                            this.SetStatus(job, _x___xx_x_x__x_x____xx_x.WaitingForRemoteDelta, WaitingForRemoteDeltaProgress);
                        }

                        this.WaitForRemoteDelta(job);
                        return;
                    }

                    // Upload jobs have no remote delta to download. They skip straight to waiting
                    // for the remote merge and later CommitSyncPoints.
                    if (job.__xx__xxx___xx_____xxx__ == _xx__xxxxx_xxx_xxxx_xx__.Upload)
                    {
                        lock (this.syncRoot)
                        {
                            this.SetStatus(job, _x___xx_x_x__x_x____xx_x.WaitingForRemoteMerge, WaitingForRemoteMergeProgress);
                        }

                        this.WaitForRemoteMerge(job);
                    }

                    return;
                }

                if (!this.HandleFailure<_x__x_____x__x_xx__xxxxx>(job, outcome, attempt))
                {
                    return;
                }
            }

            this.FailJobTimedOut(job);
        }

        /// <summary>
        /// Waits for the server to provide the remote delta. It stores the returned size and moves
        /// to DownloadingRemoteDelta, then checks disk space before downloading. With too little
        /// space the user is told and the job is finished without FailJob.
        /// </summary>
        private void WaitForRemoteDelta(_x___x__xx__xx__xx___x_ job)
        {
            this.ReportProgress(job, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("h;'3y\u000E\u0017\t\u0003\u001BóááñÏÁÆÝÍ¥\u0083¯¡½", "ÇÒô«,OÊx¸\u0093>î8"), 0, false), __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Progress, _x_xx_x___xx_xx___x_x__.Determinate, WaitingForRemoteDeltaProgress, _x_xx_x___xx_xx___x_x__.Indeterminate, -1);

            for (var attempt = 1; attempt <= MaxAttempts; ++attempt)
            {
                var outcome = this.syncService.___x_x___x_x___xxxxx___x(job);
                if (((__xxxx_xx_x_x_x_xx__x__x<_xx_xx____x_xx_x_xxx___x<long>>)outcome)._x_xx__x_x__x_xx____x())
                {
                    lock (this.syncRoot)
                    {
                        // The returned long is saved as the job's remote delta size. It is the
                        // divisor for download progress and the basis of the disk-space check.
                        this.jobStore.___xxxxxxxxx___xxxx_x_x(job, outcome.Item);
                        this.exchangeLogger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Information, job, Unscramble("\u0085»\u0088\u0083\u0087\u009F\"mu{jD\u000CPU,8=3.\u0017\u000E\u0016YìâàòèË\u008AÂÝËæ¹»û", "lT¾X\u0019t³mõH\"¸°\u00A0") + $"{outcome.Item:#,0}");
                        this.SetStatus(job, _x___xx_x_x__x_x____xx_x.DownloadingRemoteDelta, DownloadingRemoteDeltaProgress);
                    }

                    // The status already reads DownloadingRemoteDelta when the space check fails.
                    // FinishJob then moves it to Finished and removes the job.
                    if (this.HasEnoughDiskSpace(job))
                    {
                        this.DownloadRemoteDelta(job);
                        return;
                    }

                    Log.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Unscramble("k+-16\u0004H\u001B\u0019]Àäå÷ÌÈÏÑ\u009C\u0081¸°±±ÜÍ½\u0095p\u007Fw~vEDQU6i##1\u0017\r\u0014\u001F¡ûÿ÷þÁ\u008BÝ×à£§¦·ÍÊ»\u0097b=.", "\u0086 h/GÏÝ^v¬") + $"{job._xxxx____xxxxx_xxxx__xx_}" + Unscramble("", "¬kÙê¢ó8") + $"{job.__x_xxxx_xx______xx_x_x_}"));
                    this.userInterface._x___xxxxxx_x_xx_x_x___x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "²Ë>\u0084¿)&®\u0093ïK"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("æ×Ê³¦©°òª\u0084\u0082\u008DfagvuFDEkO'.1", "\u0089]Éú£ö¿"), 0, false));
                    this.FinishJob(job);
                    this.ReportProgress(job, "", __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Completed, _x_xx_x___xx_xx___x_x__.None, -1, _x_xx_x___xx_xx___x_x__.None, -1);
                    return;
                }

                if (!this.HandleFailure<_xx_xx____x_xx_x_xxx___x<long>>(job, outcome, attempt))
                {
                    return;
                }
            }

            this.FailJobTimedOut(job);
        }

        /// <summary>
        /// Downloads the remote delta from the stored downloaded-byte count, saving progress after
        /// each callback. On success the job moves to MergingLocally.
        /// </summary>
        private void DownloadRemoteDelta(_x___x__xx__xx__xx___x_ job)
        {
            // Secondary progress is downloaded bytes over remote delta size, times 100. For
            // example, 30,000 of 120,000 bytes gives 25.
            this.ReportProgress(job, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(".ýåñ·äÈÙÛÐ¬«µ±±\u0081", "\u009CEk0\u0084+"), 0, false), __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Progress, _x_xx_x___xx_xx___x_x__.Determinate, DownloadingRemoteDeltaProgress, _x_xx_x___xx_xx___x_x__.Determinate, (int)((decimal)job._xxx_x_xxx_xx_xxxx_____x / job._x_xx__x_xxx_xxxx__x____ * MaxAttempts));

            for (var attempt = 1; attempt <= MaxAttempts; ++attempt)
            {
                // Only the job-store write holds syncRoot. Logging and the UI report happen
                // outside it, so progress reports do not block other threads on the lock.
                var outcome = this.syncService._xxx_____xxx______xxxx(job, job._xxx_x_xxx_xx_xxxx_____x, downloadedBytes =>
                {
                    lock (this.syncRoot)
                    {
                        this.jobStore.___xxx_x_xxxx_x__x___x(job, downloadedBytes);
                    }

                    this.exchangeLogger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Information, job, Unscramble("", "\"ïp× °WaØà") + $"{downloadedBytes:#,0}" + Unscramble("È\u0080\u0090Ý", "ñ\u0090$B\u00ADP*q©\u0091") + $"{job._x_xx__x_xxx_xxxx__x____:#,0}" + Unscramble("¬ñãÕÍÜ", "\u007F9óßÒrDîíè®"));
                    this.ReportProgress(job, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("¾\u008D\u0095`$UwhHA[Z& >0", ""), 0, false), __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Progress, _x_xx_x___xx_xx___x_x__.Determinate, DownloadingRemoteDeltaProgress, _x_xx_x___xx_xx___x_x__.Determinate, (int)((decimal)job._xxx_x_xxx_xx_xxxx_____x / job._x_xx__x_xxx_xxxx__x____ * MaxAttempts));
                });
                if (((__xxxx_xx_x_x_x_xx__x__x<_x__x_____x__x_xx__xxxxx>)outcome)._x_xx__x_x__x_xx____x())
                {
                    lock (this.syncRoot)
                    {
                        this.SetStatus(job, _x___xx_x_x__x_x____xx_x.MergingLocally, MergingLocallyProgress);
                    }

                    this.MergeLocally(job);
                    return;
                }

                if (!this.HandleFailure<_x__x_____x__x_xx__xxxxx>(job, outcome, attempt))
                {
                    return;
                }
            }

            this.FailJobTimedOut(job);
        }

        /// <summary>
        /// Polls the service until the remote side reports its merge. Then it moves to
        /// CommittingSyncPoints and continues with CommitSyncPoints.
        /// </summary>
        private void WaitForRemoteMerge(_x___x__xx__xx__xx___x_ job)
        {
            this.ReportProgress(job, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("^muA\u0007`EQ&) )\u0008\u0006\u00082\u001CðêÀüÍÈÚÐÐº", "Y/-W¢í½g7-}"), 0, false), __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Progress, _x_xx_x___xx_xx___x_x__.Determinate, WaitingForRemoteMergeProgress, _x_xx_x___xx_xx___x_x__.Indeterminate, -1);

            for (var attempt = 1; attempt <= MaxAttempts; ++attempt)
            {
                var outcome = this.syncService.___xxx___x_x_xx_xxxxx_x_(job);
                if (((__xxxx_xx_x_x_x_xx__x__x<_x__x_____x__x_xx__xxxxx>)outcome)._x_xx__x_x__x_xx____x())
                {
                    lock (this.syncRoot)
                    {
                        this.SetStatus(job, _x___xx_x_x__x_x____xx_x.CommittingSyncPoints, CommittingProgress);
                    }

                    this.CommitSyncPoints(job);
                    return;
                }

                if (!this.HandleFailure<_x__x_____x__x_xx__xxxxx>(job, outcome, attempt))
                {
                    return;
                }
            }

            this.FailJobTimedOut(job);
        }

        /// <summary>
        /// Applies the downloaded delta locally, then moves to WaitingForRemoteMerge. Sync jobs
        /// also open a session and handle changed icons and attachments afterwards.
        /// </summary>
        private void MergeLocally(_x___x__xx__xx__xx___x_ job)
        {
            this.ReportProgress(job, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("[vx~\n{@V#\"=&5\r\r5\u0019\u000BçÁûøÃÅÜÎ", "ÕeÎýeN\u009E¸m"), 0, false), __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Progress, _x_xx_x___xx_xx___x_x__.Determinate, MergingLocallyProgress, _x_xx_x___xx_xx___x_x__.Indeterminate, -1);

            // keepLocalChanges is true for Upload, and for Sync when the brain permission is Owner
            // or ReadWrite. For example, Sync with a read-only permission gives false, and
            // Download always gives false.
            var canWrite = job._x_x_xx_x__xx_x_x_x_x_xx.__xxx_xxxx_x___x__xx____ == _xxxxxxxx_x__x_xxx_xx_x.Owner || job._x_x_xx_x__xx_x_x_x_x_xx.__xxx_xxxx_x___x__xx____ == _xxxxxxxx_x__x_xxx_xx_x.ReadWrite;
            var isWritableSync = job.__xx__xxx___xx_____xxx__ == _xx__xxxxx_xxx_xxxx_xx__.Sync & canWrite;
            var keepLocalChanges = job.__xx__xxx___xx_____xxx__ == _xx__xxxxx_xxx_xxxx_xx__.Upload | isWritableSync;
            // A session is only created for Sync jobs. It is passed into the merge and later
            // wrapped and handed to the static call below.
            _xxxx_xxxxxx_x__xxxxx_x session = job.__xx__xxx___xx_____xxx__ == _xx__xxxxx_xxx_xxxx_xx__.Sync ? _xxxx_xxxxxx_x__xxxxx_x._xx_xx_xxxxx_xxx__x_x(job.__x_xxxx_xx______xx_x_x_) : null;

            // For Download jobs of brains without the flag, the brain settings call runs before
            // the merge.
            if (job.__xx__xxx___xx_____xxx__ == _xx__xxxxx_xxx_xxxx_xx__.Download)
            {
                if (!job._x_x_xx_x__xx_x_x_x_x_xx._xx____xxxxxxx____x_x__x)
                {
                    this.brainSettings.__x_xx_xxxx_xx___x_xx___(job);
                    this.exchangeLogger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Debug, job, Unscramble("", "[DHê\u0098\u009B:"));
                }
            }

            // The second flag is always false here.
            this.deltaCreator.__xxx_x___x___xxxxxxxx__(job, keepLocalChanges, false, session);

            // After a Sync merge, the change list saved in the job folder is read back. Each Icon
            // or Attachment entity's file path is resolved and passed to the graphics manager and
            // to the static helper.
            if (job.__xx__xxx___xx_____xxx__ == _xx__xxxxx_xxx_xxxx_xx__.Sync)
            {
                var resolver = this.filePathResolverFactory.____x__x___xx_____x_x_x(job._x_x_xx_x__xx_x_x_x_x_xx);
                var changedEntities = __x__x_xx_xxxx_xx_x__xxx._xxx_xxx_xx_x__xx_x___xx<_xx__x___x_xx_x_xxx___xx<__x__x_xxxxxxx__xxx_xxx>>(Path.Combine(this.jobPaths.____xx___x_xx___xxxx(job._xxxx____xxxxx_xxxx__xx_), _x_x_x____xxx______.___x_xxxx__x__xxx_xxxx__))
                    .Select(change => change.Entity)
                    .Where(entity => entity.Type == _____xxx_xx_xxx_x__x_x_x.Icon || entity.Type == _____xxx_xx_xxx_x__x_x_x.Attachment);
                foreach (var entity in changedEntities)
                {
                    var filePath = resolver.__xxx_xxx__xx__xxx____x(entity);
                    this.graphicsManager._x__xxxx_____xx_______._x__xx__x_______xxx___x_(filePath);
                    Ixlerio._x__xx__x_xxxxx_xx______.___xxx_x__xxxx_xxx__x._x__x_x_xx_x__x_x_x_xxx.__xx_______xx_______xxx_(filePath, (string)null);
                }

                // Only Sync creates a session, so this check is always true inside this branch.
                if (session != null)
                {
                    __x_x_xx__xx____xx_x___x._xx____x_x__xxx_x_x_xx__(new _x_xx__x_x_xx_xx_x_xxxxx(session));
                }
            }

            lock (this.syncRoot)
            {
                this.SetStatus(job, _x___xx_x_x__x_x____xx_x.WaitingForRemoteMerge, WaitingForRemoteMergeProgress);
            }

            this.WaitForRemoteMerge(job);
        }

        /// <summary>
        /// Asks the service to commit sync points, retrying like the other stages. On success the
        /// status becomes Finalizing and FinalizeJob runs.
        /// </summary>
        private void CommitSyncPoints(_x___x__xx__xx__xx___x_ job)
        {
            this.ReportProgress(job, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "Oôè\u008Acä"), 0, false), __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Progress, _x_xx_x___xx_xx___x_x__.Determinate, WaitingForRemoteMergeProgress, _x_xx_x___xx_xx___x_x__.Indeterminate, -1);

            for (var attempt = 1; attempt <= MaxAttempts; ++attempt)
            {
                var outcome = this.syncService.___xxxx_x____x__xx___x_(job);
                if (((__xxxx_xx_x_x_x_xx__x__x<_x__x_____x__x_xx__xxxxx>)outcome)._x_xx__x_x__x_xx____x())
                {
                    lock (this.syncRoot)
                    {
                        this.SetStatus(job, _x___xx_x_x__x_x____xx_x.Finalizing, CommittingProgress);
                    }

                    this.FinalizeJob(job);
                    return;
                }

                if (!this.HandleFailure<_x__x_____x__x_xx__xxxxx>(job, outcome, attempt))
                {
                    return;
                }
            }

            this.FailJobTimedOut(job);
        }

        /// <summary>
        /// Last stage. After the service confirms, it finishes the job. For brains without the flag
        /// it then stores the new sync point time, updates settings and resets the failure counter,
        /// refreshes windows for Upload and Download, and prompts about tracked requests. Finally
        /// it deletes the job folder and clears the last error.
        /// </summary>
        private void FinalizeJob(_x___x__xx__xx__xx___x_ job)
        {
            this.ReportProgress(job, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "|æ\u0015¹J\u009FÈ"), 0, false), __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Progress, _x_xx_x___xx_xx___x_x__.Determinate, CommittingProgress, _x_xx_x___xx_xx___x_x__.Indeterminate, -1);

            for (var attempt = 1; attempt <= MaxAttempts; ++attempt)
            {
                var outcome = this.syncService.Finalize(job);
                if (((__xxxx_xx_x_x_x_xx__x__x<_x__x_____x__x_xx__xxxxx>)outcome)._x_xx__x_x__x_xx____x())
                {
                    this.FinishJob(job);
                    this.ReportProgress(job, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("uTZXl\n?:.\t\t\u0007\u001Få", "XÀ\u0098t\u008CuÞ"), 0, false), __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Completed, _x_xx_x___xx_xx___x_x__.None, -1, _x_xx_x___xx_xx___x_x__.None, -1);
                    this.brainManager._xx__xx_xx__x__x_xxx_x(job._x_x_xx_x__xx_x_x_x_x_xx);

                    // All bookkeeping about sync points, windows and tracked requests is skipped
                    // for brains with the flag. The folder cleanup below still runs.
                    if (!job._x_x_xx_x__xx_x_x_x_x_xx._xx____xxxxxxx____x_x__x)
                    {
                        this.brainSettings._x_x_____xx_xx_xxxx___x(job._x_x_xx_x__xx_x_x_x_x_xx, job._x_xxxxx_x_x__xxx__xxx__.NewSyncPointDateTime);
                        this.brainSettings.__x_____xx_x_x_x___xxxx(job._x_x_xx_x__xx_x_x_x_x_xx, settings =>
                        {
                            settings.__x___x_xxxxxx_x___xx___ = _x__x_xxxx_x_______xxxx_._x______xx_x___x_xxx__;
                            // Resets the counter that FailJob increases for counted failures, so a
                            // successful exchange clears earlier failures.
                            settings._x__xxxx__x_xxxx_x_x_ = 0;
                        });

                        // Only Upload and Download refresh the first open window for the brain.
                        // Download also calls the extra settings method afterwards.
                        if (job.__xx__xxx___xx_____xxx__ == _xx__xxxxx_xxx_xxxx_xx__.Upload || job.__xx__xxx___xx_____xxx__ == _xx__xxxxx_xxx_xxxx_xx__.Download)
                        {
                            __x_x_xx__xx____xx_x___x.__xxx__xx_x__xx_____x_xx();
                            var brainWindow = this.brainManager._x_xxx_xxx_____x__x__(job._x_x_xx_x__xx_x_x_x_x_xx).FirstOrDefault();
                            if (brainWindow != null)
                            {
                                brainWindow._x____x_xx____xx_____x.____x_xxx__xx____x_x_xxx(job.__x_xxxx_xx______xx_x_x_, job.__x____xxxx_x__xx_xxxx_x);
                            }

                            if (job.__xx__xxx___xx_____xxx__ == _xx__xxxxx_xxx_xxxx_xx__.Download)
                            {
                                this.brainSettings._xx__x_xx_xx_xx_xx_xxx_();
                            }
                        }

                        // The first tracked request with the job's brain and source ids is chosen.
                        // With no match, FirstOrDefault returns the default struct, which equals
                        // Empty.
                        var request = this.trackedRequests.FirstOrDefault(tracked => tracked.BrainId == job.__x_xxxx_xx______xx_x_x_ && tracked.SourceId == job.__x____xxxx_x__xx_xxxx_x);
                        var found = !request.Equals(JobRequest.Empty);
                        // & binds tighter than && and ||. The test reads Download || ((Sync &
                        // found) && target not empty). Download jobs are notified even with no
                        // tracked match, and Sync jobs only with a match that has a target.
                        if (job.__xx__xxx___xx_____xxx__ == _xx__xxxxx_xxx_xxxx_xx__.Download || job.__xx__xxx___xx_____xxx__ == _xx__xxxxx_xxx_xxxx_xx__.Sync & found && request.TargetId != Guid.Empty)
                        {
                            this.NotifyRequestCompleted(job, request);
                            if (found)
                            {
                                this.trackedRequests.Remove(request);
                            }
                        }
                    }

                    // Runs for every successful finalize, flagged or not. It follows FinishJob, so
                    // the job is already gone from the store.
                    this.DeleteJobFolder(job);
                    if (this.lastErrorMessages.ContainsKey(job._x_xx_x_x_xxx____x____x_))
                    {
                        this.lastErrorMessages.Remove(job._x_xx_x_x_xxx____x____x_);
                    }

                    return;
                }

                if (!this.HandleFailure<_x__x_____x__x_xx__xxxxx>(job, outcome, attempt))
                {
                    return;
                }
            }

            this.FailJobTimedOut(job);
        }

        /// <summary>
        /// Offers to open the result of a finished job. The wording differs between Download and
        /// other kinds, and the request name is formatted into the text. The open event fires only
        /// if the user picks the open option.
        /// </summary>
        private void NotifyRequestCompleted(_x___x__xx__xx__xx___x_ job, JobRequest request)
        {
            // FinishJob is called before this in FinalizeJob, so a job reaching here should read
            // Finished. Any other status skips the prompt.
            if (job.__xxxx_xx__xx_xxx == _x___xx_x_x__x_x____xx_x.Finished)
            {
                var title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("êËÆÏ¢\u00AD´ö\u0091\u0087\u009B\u009D\u009Cb~tLprE[N%!$\u00168\u0011\t\u0001)øæì", "9a\u008F}M|Ã"), 0, false);
                var text = string.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "¤W±í¥ÄÛ·Q¹"), 1, false), request.Name);
                var openOption = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "ÞÖ(oË¯³"), 0, false);
                var closeOption = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("f^FM/)`\u0016=\r\t\u0014\u0014", ""), 0, false);
                if (job.__xx__xxx___xx_____xxx__ == _xx__xxxxx_xxx_xxxx_xx__.Download)
                {
                    title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u000F,#$?\u0002\t]8óéæøÛÍÅÛÊ¨¢ª\u0091³\u0094\u0084\u009D\u0097acg{{", "é£½öïV\u0001û\u001CÓ3v"), 0, false);
                    text = string.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "\u000CñÈìab\rã"), 1, false), request.Name);
                    openOption = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÛÕÓÚÚÒí\u0085¡½±", "©\u0097¼\u009B!iå[Úú"), 0, false);
                }

                // The dialog call blocks the stage thread until the user answers, since
                // FinalizeJob calls this inline.
                if (this.userInterface._xxxxx____x_xxx_x(title, text, new[] { openOption, closeOption }) == openOption)
                {
                    this.__xx_x____xx____x____xx_?.Invoke(this, new __x_____xx_x__x_xxx_x_x_(request.BrainId, request.SourceId, request.TargetId));
                }
            }
        }

        /// <summary>
        /// Marks the job Finished, raises the finished event and removes the job under syncRoot.
        /// Removing it also clears its running flag, which lets RunPendingJobsLoop start the next
        /// Pending job.
        /// </summary>
        private void FinishJob(_x___x__xx__xx__xx___x_ job)
        {
            lock (this.syncRoot)
            {
                this.SetStatus(job, _x___xx_x_x__x_x____xx_x.Finished, 0);
                this.__xxx_xxxxxxx__x___x__xx?.Invoke(this, new ____xx_xx_xxx__xx____x_(job));
                this.jobStore._xx_x_xxx___xxx_xxx__xx_(job);
            }

            // Runs outside the lock as the counterpart of the brainActivity calls made when the
            // job was loaded or negotiated.
            this.brainActivity.___x_xx__xxxxx_xxxxxx__x(job._x_x_xx_x__xx_x_x_x_x_xx);
        }

        /// <summary>
        /// Checks free space before a download. LocalOnly mode always passes. When the storage and
        /// job folders share a drive root, that drive needs five times the remote delta size.
        /// Otherwise each drive needs 2.5 times.
        /// </summary>
        private bool HasEnoughDiskSpace(
            _x___x__xx__xx__xx___x_ job)
        {
            if (this.environment.___xxx__x_xxxx__xx_x___x == ___x_xx_xxx__x_xx__xx_x_.LocalOnly)
            {
                return true;
            }

            var storageRoot = Path.GetPathRoot(this.storageLocations._xxxxxx_x_x_x__xxx_xxx_x());
            var jobRoot = Path.GetPathRoot(this.jobPaths._x_x_xxxx_x_x_xxx__x__());
            // A zero reading for the storage root is logged and treated as enough space, so the
            // download goes ahead.
            if (this.nativeUtilities._xx_xx__x_x_x_xx__x_x(storageRoot) == 0L)
            {
                Log.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Unscramble("ª\u0092\u0093nlt7jJ\u000CA_5:&3+\u0001K\u0014\u000Båâ®æìÂÉÔ\u0096\u009F\u008F¹ô¬\u008B\u0085\u009C×\u009Cc-uhQ\\]RZe8;?\u0013\rO\u001F\u000E¤îüöÕÀÆ\u0095Ï³«²½ÿ\u0087\u009B\u0095\u0092okstz\u0008", "\u001Bº\u001DùW¿\u008F/>/×\u0091oÏ\u00814¬")));
                return true;
            }

            // Both paths are compared by their root strings. For example, a 100 MB delta needs 500
            // MB on a shared root.
            if (storageRoot == jobRoot)
            {
                return this.nativeUtilities._xx_xx__x_x_x_xx__x_x(storageRoot) >= job._x_xx__x_xxx_xxxx__x____ * 5L;
            }

            // With separate roots, both must pass. For example, a 100 MB delta needs at least 250
            // MB free on the storage root and also on the job root.
            return this.nativeUtilities._xx_xx__x_x_x_xx__x_x(storageRoot) >= job._x_xx__x_xxx_xxxx__x____ * 2.5 && this.nativeUtilities._xx_xx__x_x_x_xx__x_x(jobRoot) >= job._x_xx__x_xxx_xxxx__x____ * 2.5;
        }

        /// <summary>
        /// Turns a stored string back into text by XOR with a key stream. XOR is its own inverse,
        /// so applying the same key twice returns the input. An empty text returns an empty string.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the first four key characters, so the key needs at least four
            // characters. For example, key "ABCD" gives 65+66+67+68 = 266.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; ++index)
            {
                // % binds tighter than ^, so each character is XORed with (seed + index × 7) mod
                // 255. With seed 266, index 0 uses 11, and index 1 uses 273 mod 255 = 18.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }
    }
}
