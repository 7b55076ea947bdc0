/*
 * Runs client sync jobs through a chain of steps: negotiation, building and uploading a local
 * delta, waiting for and downloading a remote delta, merging locally, waiting for the remote
 * merge, committing sync points and finalizing. Requests come in through the public request
 * method, which creates, resumes or restarts a job, while a scheduler loop started by the init
 * method starts the first Pending job once no job has its _x_x_xxx__xx___x__xx__x_ flag set.
 * RunStep puts each chain on a thread-pool task, and each step sets the next state under _syncLock
 * and then calls the next step directly. Service calls are retried up to 100 times through
 * ShouldRetry with exponential backoff, and every failure goes through FailJob, which ends the job
 * and may show a prompt on its own task. State shared across threads: the job store and
 * _pendingRequests (guarded by _syncLock), _promptingSyncs (guarded by _promptLock) and
 * _lastErrors.
 */
using System.Diagnostics;
using WelreLio._x__x____xx___x__x_xx_x_.__xxxx_xx__x__x_x_xx_x_.__xx_x_xx_x___x__x_x_.__xx_xx__x__xx_x___x__x_;
using WelreLio._x__x____xx___x__x_xx_x_.__xxxx_xx__x__x_x_xx_x_.__xx_x_xx_x___x__x_x_;
using WelreLio._x__x_x___x_x___xxx___x;
using WelreLio._x__x__xxx__xxxx_____xxx;
using WelreLio._x__x_x____xx______x_x___;
using WelreLio._x__xxx_x_xx__xxx_x____;
using WelreLio._x_x_x_x___x_xx______x__;
using WelreLio._x_x__xxxxx_xx___x_x_x;
using WelreLio.garvabex;
using WelreLio.garvabex.__x__xxxx_x______x_xx_x_;
using WelreLio.garvabex.__x_x_xx___x_x_xxx___xx_;
using WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx;
using WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.__x__x_x__xxxxxxx_xx_xx_xx;
using WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.__x_x__xx_xx_____xxx____;
using WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.__x_x__xx_xx_____xxx____.________x______xxx__x__;
using WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___;
using WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.___xx_xx_xxxxxx_x___xx_xx;
using WelreLio.garvabex.__xx_x_____xx_x__xx__x;
using WelreLio.garvabex.__xx_x_xx_xxx_x_xxx_x__x;
using WelreLio.garvabex.__xx____x____xxx__x_xx_;
using WelreLio.garvabex.__xxx_xx_xxx___xxxxx_x__;
using WelreLio.garvabex.__xxxxxxx____x_xx_x_;
using WelreLio.garvabex.__xxxxxxx____x_xx_x_.__xx_______x____xx__xx_;
using WelreLio.garvabex.__xxxxxxx____x_xx_x_.___xxxx_xx___x_xx__xxx;
using WelreLio.garvabex.__xxxxxxx____x_xx_x_.___xxxxxx_xxxx_xxxx_xxx;
using WelreLio.garvabex.__xxxxxxx____x_xx_x_.____x_xxx_x___xx___xx_;
using WelreLio.garvabex._____x_x_x_xx__xx_xxxx_;
using WelreLio.garvabex._x________xxxx_x_x_x__x;
using WelreLio.garvabex._x_____xxx__x_x___xxx_;
using WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx;
using WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx._x___xx_x_x___x_xx_x__xx;
using WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx._xx__x_x_x______x_x__x;
using WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx.____xxxxxx__x_x___xx__x_xx;
using WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx.____x_xxxxxx_x___xx_xx;
using WelreLio;
using WelreLio.___xx__xxx____xx_xxx___._x__x__x_x__xxxx_x___x__;
using System.Buffers;
using System.Collections.Concurrent;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Transactions;
using Ixlerio;
using Ixlerio._x_x_xxxx______xx___x__x;
using Ixlerio._x_x_xxxx______xx___x__x._xx_xx_x__xxx_x__xx;
using Ixlerio._x_x_xxxx______xx___x__x._xx_xx_x__xxx_x__xx.____x_xxxxx_x____;
using Ixlerio._x_x_xxxx______xx___x__x.__xx_xx_x_x___xx___x_x_x;
using Newtonsoft.Json;
using SkiaSharp;
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Threading;
using System.Threading.Tasks;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.Security;
using Microsoft.Data.Sqlite;
namespace WelreLio.___xx__xxx____xx_xxx___.___xx_xx_xxxx___x_xx_ {
/// <summary>
/// The direction decides which steps run: Upload goes from the upload straight to waiting for the
/// remote merge, Download skips the local delta and begins by waiting for the remote delta, and
/// Bidirectional runs every step. A job can start only while no stored job has its
/// _x_x_xxx__xx___x__xx__x_ flag set, both from the scheduler and from the request method.
/// </summary>
public sealed class _xxx__xx__x__x__xxxx_x_ : IClientSyncOrchestrator {
/// <summary>
/// Percent values that SetState and ReportProgress report for each stage, rising from 0 to 95.
/// CompleteJob reports the Finished state with 0 rather than 100.
/// </summary>
private const int ProgressStart = 0;
private const int ProgressCreatingDelta = 5;
private const int ProgressUploading = 20;
private const int ProgressWaitingForRemoteDelta = 35;
private const int ProgressDownloading = 50;
private const int ProgressMerging = 65;
private const int ProgressWaitingForRemoteMerge = 80;
private const int ProgressCommitting = 95;
/// <summary>
/// Upper limit of the exponential backoff in ShouldRetry: 2^attempt reaches 32 at attempt 5, and
/// every later attempt waits 32 seconds plus jitter.
/// </summary>
private const int MaxBackoffSeconds = 32;
/// <summary>
/// Serves as the attempt limit of every retry loop, as the scale of the percentage calculations and
/// as the 100 ms pause in the restart path.
/// </summary>
private const int Hundred = 100;
/// <summary>
/// Stays null until the init method runs. The request method checks it and, while it is null, logs
/// and ignores every request.
/// </summary>
private Func<bool> _isSyncAllowed;
/// <summary>
/// May be null. FailJob offers the open-brain button only when this callback is set.
/// </summary>
private Action<Guid> _openBrain;
private readonly WelreLio.garvabex._x________xxxx_x_x_x__x _settings;
private readonly WelreLio.garvabex.__x__x__xxx_x______x__x_ _paths;
private readonly __xx_xxxx_xxxx________x_ _jobStore;
private readonly _x_xx_x_xxxxx___xxxxx_x_ _negotiator;
private readonly WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx._x_xxx_x___xxxx_xxxxx_x _deltaBuilder;
private readonly __x_xx_x_x__xxx__xxxx__ _syncService;
private readonly WelreLio.garvabex.__xxxxxxx____x_xx_x_.___xxxxxx_xxxx_xxxx_xxx _brainStorage;
private readonly WelreLio.garvabex.__x___xx____xx__x_xxx_xx.ISyncDataStore _syncDataStore;
private readonly WelreLio.garvabex.__x_x_xx___x_x_xxx___xx_ _ui;
private readonly _xx_x_x__xx__xx__xxx_x_ _syncPointStore;
private readonly WelreLio.garvabex.__xxxxxxx____x_xx_x_.IBrainFilePathResolverFactory _filePathResolverFactory;
private readonly WelreLio._x__x__xxx__xxxx_____xxx.IGraphicsManager _graphicsManager;
private readonly IClientLogic _clientLogic;
private readonly WelreLio.garvabex._x__x__xx________x_xx_x_._x_xx_xxx_xxxxxx_xxxxx_x _brainAccess;
private readonly _x_x____xxxxx___xx___xx_ _tempStorage;
private readonly WelreLio.garvabex.INativeCoreUtilities _nativeUtilities;
private readonly WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx.IDataExchangeLogger _logger;
/// <summary>
/// Records a request that later needs an offer to open a linked brain. FinalizeSync finds it by
/// brain and account id, hands it to OfferToOpenLinkedBrain and then removes it from
/// _pendingRequests.
/// </summary>
private struct SyncRequest {
/// <summary>
/// The all-default value: Guid.Empty ids and a null name. FirstOrDefault on _pendingRequests
/// returns the same value when nothing matches, and FinalizeSync compares against it with the
/// default field-by-field struct equality to tell whether a request was found.
/// </summary>
public static readonly _xxx__xx__x__x__xxxx_x_.SyncRequest Empty = new();
public Guid BrainId { get; }
public Guid AccountId { get; }
public Guid LinkedBrainId { get; }
public string BrainName { get; }
public SyncRequest(Guid brainId, Guid accountId, Guid linkedBrainId, string brainName) {
BrainId = brainId;
AccountId = accountId;
LinkedBrainId = linkedBrainId;
BrainName = brainName;
}
}
/// <summary>
/// Limit in bytes, 1,000,000,000, under which IsDiskSpaceLow treats either the temp volume or the
/// brain storage volume as low.
/// </summary>
private const int MinFreeDiskBytes = 1000000000;
/// <summary>
/// Raised by SetState on every state change, and by ReportProgress in place of the UI update when
/// the settings select Background mode.
/// </summary>
public event EventHandler<___xxx___xxx_xx______x> _xx_x_xxx_x____xxxx_xx__;
/// <summary>
/// Raised by OfferToOpenLinkedBrain when the user chooses to open, with the brain, account and
/// linked brain ids of the recorded request.
/// </summary>
public event EventHandler<_xx_xxxxxx_xxxx_x_x_x_x> _xx_____x__x_xx_x__xxxx;
/// <summary>
/// Raised by RunStep before a step starts, only when the job's _x_x_xxx__xx___x__xx__x_ flag is not
/// yet set.
/// </summary>
public event EventHandler<______xx_x_xx_xxxxx> _____xx_xxx___xx_x__xxx_;
/// <summary>
/// Raised by CompleteJob under _syncLock, after the job reaches Finished and before the job is
/// passed to the store.
/// </summary>
public event EventHandler<______xx_x_xx_xxxxx> __xx___xxx___x_x______xx;
/// <summary>
/// Guards job-store changes, the store lookups that decide whether a job may start, and
/// _pendingRequests. The request method releases it on purpose while it waits for the
/// resume-or-restart prompt.
/// </summary>
private readonly object _syncLock = new();
/// <summary>
/// Supplies the 0–799 ms jitter that ShouldRetry adds to each backoff delay.
/// </summary>
private readonly Random _random = new Random();
/// <summary>
/// Holds the last failure message per job key. FailJob uses it so that a job with
/// _xx_xxx_x_xxxx_x__x_xxx_ set does not show the same message twice in a row, and a successful
/// negotiation or finalize removes the entry.
/// </summary>
private readonly Dictionary<Guid, string> _lastErrors = new();
/// <summary>
/// Requests that carry a linked brain id, and all Download requests, are added here. FinalizeSync
/// looks them up by brain and account.
/// </summary>
private readonly HashSet<_xxx__xx__x__x__xxxx_x_.SyncRequest> _pendingRequests = new();
private readonly object _promptLock = new();
/// <summary>
/// Keys of jobs whose failure prompt is on screen. FailJob adds a key before it starts the prompt
/// task and removes it in that task's finally block, and the request method refuses a request whose
/// prompt key is in the set.
/// </summary>
private readonly HashSet<Guid> _promptingSyncs = new();
/// <summary>
/// Only stores the dependencies and creates the data-exchange logger. No job work starts until the
/// init method is called.
/// </summary>
public _xxx__xx__x__x__xxxx_x_(WelreLio.garvabex._x________xxxx_x_x_x__x settings, WelreLio.garvabex.__x__x__xxx_x______x__x_ paths, __xx_xxxx_xxxx________x_ jobStore, _x_xx_x_xxxxx___xxxxx_x_ negotiator, WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx._x_xxx_x___xxxx_xxxxx_x deltaBuilder, __x_xx_x_x__xxx__xxxx__ syncService, WelreLio.garvabex.__xxxxxxx____x_xx_x_.___xxxxxx_xxxx_xxxx_xxx brainStorage, WelreLio.garvabex.__x___xx____xx__x_xxx_xx.ISyncDataStore syncDataStore, WelreLio.garvabex.__x_x_xx___x_x_xxx___xx_ ui, _xx_x_x__xx__xx__xxx_x_ syncPointStore, WelreLio.garvabex.__xxxxxxx____x_xx_x_.IBrainFilePathResolverFactory filePathResolverFactory, WelreLio._x__x__xxx__xxxx_____xxx.IGraphicsManager graphicsManager, IClientLogic clientLogic, WelreLio.garvabex._x__x__xx________x_xx_x_._x_xx_xxx_xxxxxx_xxxxx_x brainAccess, _x_x____xxxxx___xx___xx_ tempStorage, WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx.IDataExchangeLoggerProvider loggerProvider, WelreLio.garvabex.INativeCoreUtilities nativeUtilities) {
_settings = settings;
_paths = paths;
_jobStore = jobStore;
_negotiator = negotiator;
_deltaBuilder = deltaBuilder;
_syncService = syncService;
_brainStorage = brainStorage;
_syncDataStore = syncDataStore;
_ui = ui;
_syncPointStore = syncPointStore;
_filePathResolverFactory = filePathResolverFactory;
_graphicsManager = graphicsManager;
_clientLogic = clientLogic;
_brainAccess = brainAccess;
_tempStorage = tempStorage;
_nativeUtilities = nativeUtilities;
_logger = loggerProvider.___xx__xx___xx_xxx__x_x_(DecodeString("x[_\u0003:.?3J(\u001E\u0010åéú»ÏÚÄÒ\u0096üª¤±µ\u0096º\u0089\u0099\u009DI\u007FwsGZDE_1#!", "Ó½æÍÇÖºÿ´ÓÝé"));
}
/// <summary>
/// Must run before any request: it sets the callbacks that the request method and FailJob rely on.
/// Under _syncLock it calls the job store, passes each stored job's brain object to the
/// brain-access call that Negotiate also makes, removes stale job folders and then makes the same
/// store call for every job with false. It ends by starting the scheduler loop.
/// </summary>
public void _____xx___xxxx__x______x(Func<bool> isSyncAllowed, Action<Guid> openBrain) {
_isSyncAllowed = isSyncAllowed;
_openBrain = openBrain;
lock (_syncLock) {
_jobStore.__xx_x_x_xx______x_xxx();
var jobs = _jobStore._x__x_xxxxx_xxx_xxxxx___();
foreach (var job in jobs) {
_brainAccess.__xx_xxx_x_x_xx_xxxx___(job.__xx______xxxx_x_____x_x);
}
// DirectoryInfo.Create does nothing when the folder already exists, so this only makes sure
// GetDirectories has a folder to list.
var syncFolder = new DirectoryInfo(_paths._x__x__x_xxxx___xxx_xxx_);
syncFolder.Create();
foreach (var folder in syncFolder.GetDirectories()) {
// Deletes a subfolder only when its name parses as a Guid that matches no stored job's id. Folders
// with other names are left alone.
if (Guid.TryParse(folder.Name, out Guid jobId) && !jobs.Any(j => j._x____x_xx__xxxx___x___ == jobId)) {
try {
// Deletes recursively. A folder that cannot be deleted is logged and skipped so that one locked
// folder does not stop startup.
folder.Delete(true);
} catch (Exception ex) {
Log._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string.Concat(DecodeString("ݓݛݎݥݣݯݢݶ݆ݎݫݾݰݷݮݳݠݰ݇݇ݳ䀳䀸䀞", "\u000BÐ×\u00ADN²Úþt4\u001B?¾¿ö"), folder.FullName, DecodeString("q\t\u001A", "\u0091$Àµt¸wÚ\u008F"), $"{ex}"), Array.Empty<object>()), 187);
}
}
}
// RunStep makes this same store call with true for a job whose _x_x_xxx__xx___x__xx__x_ flag is
// not set. Here every loaded job gets false.
foreach (var job in jobs) {
_jobStore.__x______xx_xx_x_____x_(job, false);
}
}
// The scheduler loop never returns, so it keeps a thread-pool thread busy for the life of the
// process.
Task.Run(() => {
RunScheduler();
});
}
/// <summary>
/// Works as both encoder and decoder, because XOR undoes itself. The seed is the sum of the key's
/// first four chars, so the key needs at least four chars or indexing throws
/// IndexOutOfRangeException. Since % binds tighter than ^, char i is XORed with (seed + 7·i) % 255,
/// a mask from 0 to 254. For a key starting "AAAA" the seed is 4·65 = 260, so char 0 is XORed with
/// 5 and char 1 with 267 % 255 = 12.
/// </summary>
private static string DecodeString(string encoded, string key) {
var seed = (char)(key[0] + key[1] + key[2] + key[3]);
var chars = encoded.ToCharArray();
for (var i = 0; i < chars.Length; i++) {
chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
}
return new string(chars);
}
/// <summary>
/// Skipped entirely when the static flag is set. Otherwise it asks the sync data store to remove
/// the data kept under the job's id. A failure is only logged, because it runs after the job has
/// already ended.
/// </summary>
private void CleanupSyncData(_xx__xxxx_x_x_x_x_x_x__ job) {
if (WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx.__xxxxxx__x_x___xx__x_xx._xx___x_x____x_x_x___x) {
return;
}
try {
_syncDataStore.___xxxxxxx_x____x___x_xx(job._x____x_xx__xxxx___x___);
} catch (Exception ex) {
Log._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string.Concat(DecodeString("ŅŒŏŘņŜņţŨōŷńūƷƺƽƭ", "¡\u0011GÌp\u0012"), $"{job._x____x_xx__xxxx___x___}", DecodeString("Û·´", "{ÂÊ}]Ü©"), $"{ex}"), Array.Empty<object>()), 221);
}
}
/// <summary>
/// Polls every 500 ms. Under _syncLock it starts the first Pending job only when no job has its
/// _x_x_xxx__xx___x__xx__x_ flag set, and RunStep returns at once after queuing the task. The sleep
/// is outside the lock so that requests and steps can take it between polls.
/// </summary>
private void RunScheduler() {
while (true) {
lock (_syncLock) {
var jobs = _jobStore._x__x_xxxxx_xxx_xxxxx___();
if (!jobs.Any(j => j._x_x_xxx__xx___x__xx__x_)) {
var pending = jobs.FirstOrDefault(j => j.______x__xxx_xxx_x___xx == _x_____xxxxx___x__xx_xx.Pending);
if (pending != null) {
SetState(pending, _x_____xxxxx___x__xx_xx.Negotiating, 0);
RunStep(Negotiate, pending);
}
}
}
Thread.Sleep(500);
}
}
public List<_xx__xxxx_x_x_x_x_x_x__> __xxx__x__xxxxxxxx_xxxx_() {
return _jobStore._x__x_xxxxx_xxx_xxxxx___();
}
/// <summary>
/// Creates, resumes or restarts the job for a request. A new job starts Negotiating at once, or is
/// set Pending when another job is running. For an existing idle job it chooses between resume and
/// restart: automatic requests resume, manual ones ask the user. A restart hands the old job to the
/// store and creates a new one. When the job is already running, only a manual request logs a
/// message.
/// </summary>
public void _xxxx__x___x_x_xxx___(__xx_xx_xx____x_x_xxxx_ request, bool automatic, bool fullSync, Guid? linkedBrainId = null) {
if (_isSyncAllowed == null) {
Log._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(DecodeString("ï¡º§¼\u0093\u0093\u008B\u0091Üwr|z\0EKSS1/q11\u000F\u0019\u001D\u001Aîàêò¾ÊÊ\u0093ù\u00AD¡ª¸©·\u0092\u009C\u009ANzl~xW_@X4(<", "ÖÖÐ?\u000FBó"), Array.Empty<object>()), 257);
return;
}
lock (_promptLock) {
var promptKey = WelreLio._x__x____xx___x__x_xx_x_.__xx__x__x_xx__x_xxx.__x_x__xxx_x_xx_xx_xxx_(request._xx_x___xxxx________xx__, request._x___xxx__x___xxx__xx_.ToString());
// Refuses the request while a failure prompt for the same key is on screen, so that a retry does
// not start under an open error dialog.
if (_promptingSyncs.Contains(promptKey)) {
Log._x_xxxx_____xx_xxxx_xx_(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string.Concat(DecodeString("]~uSZXVXf>-5\u0001I\u001F\u0011^ÇþòóÏ\u0088", "s\u0010O;-ôÝ¡\t\u00831\u008B="), $"{request._xx_x___xxxx________xx__}", DecodeString("ߛߝߐߦߤߐߗߖߦߝߞߤߞߌߏߎߢߡߐߗߒ߇߀ऒम़ऒछफभीलजऺपकप", "\u0098*Ú7Û"), $"{request._x___xxx__x___xxx__xx_}", DecodeString("Î\u0091\u0089a+fv\0F\u000EEN&946+\u0003\tT\u001Eðûÿå°", "føÜ²\u0013=æ\u009Füå")), Array.Empty<object>()), 267);
return;
}
}
lock (_syncLock) {
// Download requests bypass the permission callback. Any other request is dropped silently when the
// callback returns false, unless the static brain/account check returns true.
if (request.__x_x___xx_xx___x_x__x_ != WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Download && !_isSyncAllowed() && !WelreLio.garvabex.__xx_xxx_xx_x__.___x_xxx_x__x_xx_x_x__xx(request._xx_x___xxxx________xx__, request._x___xxx__x___xxx__xx_)) {
return;
}
// Keeps the request for FinalizeSync. A non-empty linked id takes priority, and a Download request
// without one stores the request's own _x_xxxxxx__x_x_xxxxx value as the linked id.
if (linkedBrainId.HasValue && linkedBrainId.Value != Guid.Empty) {
_pendingRequests.Add(new _xxx__xx__x__x__xxxx_x_.SyncRequest(request._xx_x___xxxx________xx__, request._x___xxx__x___xxx__xx_, linkedBrainId.Value, request.__x___________xxx_xx_x__));
} else if (request.__x_x___xx_xx___x_x__x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Download) {
_pendingRequests.Add(new _xxx__xx__x__x__xxxx_x_.SyncRequest(request._xx_x___xxxx________xx__, request._x___xxx__x___xxx__xx_, request._x_xxxxxx__x_x_xxxxx, request.__x___________xxx_xx_x__));
}
// Read before the store call below, so that a job created by that call is not counted as running.
var anyRunning = _jobStore._x__x_xxxxx_xxx_xxxxx___().Any(j => j._x_x_xxx__xx___x__xx__x_);
// When the store call returns true, the out job is new: it waits as Pending while another job
// runs, otherwise it starts negotiating here. When it returns false, the out job is the existing
// one for the request.
if (_jobStore._xx_x_x___xx_xxxx__x___x(request, request.__x_x___xx_xx___x_x__x_, automatic, fullSync, out _xx__xxxx_x_x_x_x_x_x__ job)) {
if (anyRunning) {
SetState(job, _x_____xxxxx___x__xx_xx.Pending, 0);
return;
}
SetState(job, _x_____xxxxx___x__xx_xx.Negotiating, 0);
RunStep(Negotiate, job);
return;
}
if (!job._x_x_xxx__xx___x__xx__x_) {
if (job.______x__xxx_xxx_x___xx == _x_____xxxxx___x__xx_xx.None) {
Log._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string.Concat(DecodeString("ԘԼԥԳԽԻԅԃԉԥՇՂՈանղմիձբՃդոցվոՇհձվՎյս", "\u001FS\\ò}Ó"), request.__x___________xxx_xx_x__, DecodeString("{CB", "X\u009A³µéÁ&\u008AÀÀR"), $"{request._xx_x___xxxx________xx__}", DecodeString("Ï", ".r±\u00941Ó74\u0018Ïfd")), Array.Empty<object>()), 310);
}
bool resume;
// A job that never got past Pending or None has nothing to resume, so it restarts. When the static
// brain/account check returns true the job also restarts, and automatic requests resume without
// asking.
if (job.______x__xxx_xxx_x___xx == _x_____xxxxx___x__xx_xx.Pending || job.______x__xxx_xxx_x___xx == _x_____xxxxx___x__xx_xx.None) {
resume = false;
} else if (WelreLio.garvabex.__xx_xxx_xx_x__.___x_xxx_x__x_xx_x_x__xx(request._xx_x___xxxx________xx__, request._x___xxx__x___xxx__xx_)) {
resume = false;
} else if (automatic) {
resume = true;
} else {
// The button texts are built while the lock is still held. The later comparisons against the
// returned choice use these same instances.
var resumeText = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("Ðóÿû±ôÈÇÎ¯¬\u0094¾¿\u0089\u0083\u0094", ""), 2, false);
var restartText = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("\u0004'\u000B\u000F](äûúûøàÂÓÕ¯\u00A0", ""), 3, false);
string choice;
// The lock statement still holds _syncLock, so the lock is released by hand while the modal prompt
// is open and the scheduler and running steps can go on. The finally block takes it back even when
// the prompt throws, which keeps the lock statement's own release balanced.
Monitor.Exit(_syncLock);
try {
choice = _ui.__x_x______xxx_xxx_xx_x_(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", "\u009E F°"), 0, false), WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", "ñßÛ\tQÌh\u009FTä2k"), 1, false), new string[] { resumeText, restartText });
} finally {
Monitor.Enter(_syncLock);
}
// While the lock was free, the job may have been removed, replaced by another job or started by
// the scheduler. In any of these cases the user's answer is ignored.
var currentJob = _jobStore._xxxx__xx__xx__x_____x__(request);
if (currentJob == null || currentJob._x____x_xx__xxxx___x___ != job._x____x_xx__xxxx___x___ || currentJob._x_x_xxx__xx___x__xx__x_) {
return;
}
// Recomputed because other jobs may have started while the prompt was open.
anyRunning = _jobStore._x__x_xxxxx_xxx_xxxxx___().Any(j => j._x_x_xxx__xx___x__xx__x_);
if (choice == resumeText) {
resume = true;
} else if (choice == restartText) {
resume = false;
} else {
return;
}
}
if (resume) {
// Maps the saved state to the step that continues from it. Any state not listed leaves step null
// and leads to the error branch below.
Action<_xx__xxxx_x_x_x_x_x_x__> step = null;
if (job.______x__xxx_xxx_x___xx == _x_____xxxxx___x__xx_xx.Negotiating) {
step = Negotiate;
} else if (job.______x__xxx_xxx_x___xx == _x_____xxxxx___x__xx_xx.CreatingLocalDelta) {
step = CreateLocalDelta;
} else if (job.______x__xxx_xxx_x___xx == _x_____xxxxx___x__xx_xx.UploadingLocalDelta) {
step = UploadLocalDelta;
} else if (job.______x__xxx_xxx_x___xx == _x_____xxxxx___x__xx_xx.WaitingForRemoteDelta) {
step = WaitForRemoteDelta;
} else if (job.______x__xxx_xxx_x___xx == _x_____xxxxx___x__xx_xx.DownloadingRemoteDelta) {
step = DownloadRemoteDelta;
} else if (job.______x__xxx_xxx_x___xx == _x_____xxxxx___x__xx_xx.MergingLocally) {
step = MergeLocally;
} else if (job.______x__xxx_xxx_x___xx == _x_____xxxxx___x__xx_xx.WaitingForRemoteMerge) {
step = WaitForRemoteMerge;
} else if (job.______x__xxx_xxx_x___xx == _x_____xxxxx___x__xx_xx.CommittingSyncPoints) {
step = CommitSyncPoints;
} else if (job.______x__xxx_xxx_x___xx == _x_____xxxxx___x__xx_xx.Finalizing) {
step = FinalizeSync;
}
// When another job is running, the resume is skipped and the job keeps its saved state. It is not
// set Pending, so the scheduler will not pick it up.
if (step != null && anyRunning) {
return;
}
if (step != null) {
_logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Information, job, string.Concat(DecodeString("äØ·¾¿°\u008E\u0080ÎÝ", "q FÞ¢\u001Aí"), $"{job.______x__xxx_xxx_x___xx}", DecodeString("ñ", "ó\u0094\u0093¼lÌq\u0093û.ÑP»²")), 398);
// Shows an in-progress bar at 0 with an indeterminate secondary bar until the resumed step reports
// its own progress.
ReportProgress(job, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("ⵟⵘⵐⵓⵚⵎⵅⵅⵓⵔⵂⵄⵒⵍⵆⵐⵔⵁⵍ", "\u0007ðïÀPAJ¿\u0010"), 0, false), WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.InProgress, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Determinate, 0, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Indeterminate, -1);
RunStep(step, job);
return;
}
// A state with no matching step is logged as an error, and the job is passed to the store call
// that CompleteJob also makes.
_logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Error, job, string.Concat(DecodeString("IpvqIY\u0014I':%:;KL&\u0014äðÿóþÐÎÖ\u0099ª¨¬õ¯\u0097\u008B\u0085\u008Ds=.", "'«\u000F(¶õ\u008A"), $"{job.______x__xxx_xxx_x___xx}", DecodeString("", "")), 406);
_jobStore._x_xxxxx_x_x__x__x__xx_x(job);
return;
}
_logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Information, job, DecodeString("", "^ûý\u0008Ð¦}¯¤"), 413);
_jobStore._x_xxxxx_x_x__x__x__xx_x(job);
// Waits 100 ms between handing the old job to the store and creating its replacement.
Thread.Sleep(Hundred);
// Creation is expected to succeed now. If it does not, the exception is thrown on the caller's
// thread while _syncLock is held, and the lock statement releases the lock.
if (!_jobStore._xx_x_x___xx_xxxx__x___x(request, request.__x_x___xx_xx___x_x__x_, automatic, fullSync, out _xx__xxxx_x_x_x_x_x_x__ newJob)) {
throw new Exception(DecodeString("}_6h</3\u0007K\u0018\u0016â§ëíìÆÉÅÝÛ", "çÉ3N\u0081"));
}
if (anyRunning) {
SetState(newJob, _x_____xxxxx___x__xx_xx.Pending, 0);
return;
}
SetState(newJob, _x_____xxxxx___x__xx_xx.Negotiating, 0);
RunStep(Negotiate, newJob);
return;
}
if (!automatic) {
_logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Information, job, DecodeString("XDCGAU,$04\u007F\u0015\u0014\u001A\u0018¢ûõæëÀßÇ\u009A¨¯¡¹¯\u0081\u008FÜÙRqau=EG@\\!#7u.\u0016\u0004\u001F\u0011\u0011á£", "\u0005dEj'*\n"), 443);
}
}
}
/// <summary>
/// Returns false when the store has no job for the request. Otherwise it returns the job's
/// _x_x_xxx__xx___x__xx__x_ flag, read under _syncLock.
/// </summary>
public bool __x_x_xxx___xxxxxx_x____(__xx_xx_xx____x_x_xxxx_ request) {
lock (_syncLock) {
return _jobStore._xxxx__xx__xx__x_____x__(request)?._x_x_xxx__xx___x__xx__x_ ?? false;
}
}
public _x___x__xx_x_xx_xx__x_ __x__xx_x____xx____xxx__(__xx_xx_xx____x_x_xxxx_ request) {
return _negotiator._xxx__x___x_xxx_xxx_____(request);
}
/// <summary>
/// Starts a step on a thread-pool task. Each step calls its successor directly, so one task runs
/// the whole remaining chain, and any exception in it reaches these handlers, which fail the job
/// and count the failure. The event and the store call happen only for a job whose
/// _x_x_xxx__xx___x__xx__x_ flag is not yet set, so a resume does not raise the start event twice.
/// </summary>
private void RunStep(Action<_xx__xxxx_x_x_x_x_x_x__> step, _xx__xxxx_x_x_x_x_x_x__ job) {
if (!job._x_x_xxx__xx___x__xx__x_) {
_____xx_xxx___xx_x__xxx_?.Invoke(this, new ______xx_x_xx_xxxxx(job));
_jobStore.__x______xx_xx_x_____x_(job, true);
}
Task.Run(() => {
try {
step(job);
} catch (WelreLio.garvabex.__x__xxxx_x______x_xx_x_ ex) {
// This exception type carries a number that is divided by one million and formatted with one
// decimal into the message: 2,500,000 becomes "2.5".
FailJob(job, string.Concat(DecodeString("", ""), $"{ex}"), WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("üÑ³¥£¬ñ£\u009F\u0086\u0094qD~lZHBA\\*\u001A 6=\0", ""), new string[] { string.Concat($"{ex.___xx__xxxx_____x_x_xxx / 1e6f:N1}", DecodeString("J<:", "I»önÙ,#Ð\u009Cìí")) }), ex, true);
} catch (Exception ex) {
FailJob(job, string.Concat(DecodeString("ÚÞÎÑË¶\u00A0¿¹äÅ", "s·Ë¨\u0015"), $"{ex}"), WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("Utzx\u000ClBEQ7\u0008:;\r\u0007\u0008", "¶L\u007F\u0083wR:"), 1, false), ex, true);
}
});
}
/// <summary>
/// Persists the state through the store, logs it and raises the progress event with an
/// indeterminate secondary bar (-1). Callers hold _syncLock, either directly or, for CompleteJob,
/// inside it.
/// </summary>
private void SetState(_xx__xxxx_x_x_x_x_x_x__ job, _x_____xxxxx___x__xx_xx state, int progress) {
_jobStore._x_x_x_xx__x____xxxxxx_(job, state);
_logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Information, job, string.Concat(DecodeString("", "$dfÀ=¡\\-"), $"{state}"), 494);
_xx_x_xxx_x____xxxx_xx__?.Invoke(this, new ___xxx___xxx_xx______x(job._x____x_xx__xxxx___x___, job.__x__x_xx___x_____xxx_xx, state, progress, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Indeterminate, -1, job.__xxx___x____x___x_xx_x_));
}
/// <summary>
/// Reports nothing when job._xx_xxx_x_xxxx_x__x_xxx_ is set and job.__xx_xxxxxx_x______x__ is still
/// null. In Background mode it raises the event with the job's stored state and primaryValue, and
/// text and primaryStyle are not used. Otherwise it builds a progress object for the UI. The
/// transfer flag is true only in the upload and download states.
/// </summary>
private void ReportProgress(_xx__xxxx_x_x_x_x_x_x__ job, string text, WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__ progressState, WelreLio.garvabex.__xx_x_____xx_x__xx__x primaryStyle, int primaryValue, WelreLio.garvabex.__xx_x_____xx_x__xx__x secondaryStyle, int secondaryValue) {
if (job._xx_xxx_x_xxxx_x__x_xxx_ && job.__xx_xxxxxx_x______x__ is null) {
return;
}
if (_settings.___x__x__x__x_____x____ == WelreLio.garvabex._x____x___x__x__xx_xx__.__xx__x_x___xx_xxxxxx_x_.Background) {
_xx_x_xxx_x____xxxx_xx__?.Invoke(this, new ___xxx___xxx_xx______x(job._x____x_xx__xxxx___x___, job.__x__x_xx___x_____xxx_xx, job.______x__xxx_xxx_x___xx, primaryValue, secondaryStyle, secondaryValue, job.__xxx___x____x___x_xx_x_));
return;
}
var progress = WelreLio.garvabex.____xx_x_x___xx___xx_._x__xxxxxx_x_xx_xxx_xx(text, job.__x__x_xx___x_____xxx_xx, job.__xxxx___xxx_xxx_x_x_xx, progressState, primaryStyle);
progress.___xx_x_xxx__x__xxxx_x_x = job._x____x_xx__xxxx___x___;
progress._____x_x__x_xx_xxxxxx_x = primaryValue;
progress._xxxxx___x_xx__xx_xx____ = secondaryStyle;
progress.____x_x_x____xx___x__x__ = secondaryValue;
_ui.___xxxxx________x_x___x(progress);
var isTransferring = job.______x__xxx_xxx_x___xx == _x_____xxxxx___x__xx_xx.DownloadingRemoteDelta || job.______x__xxx_xxx_x___xx == _x_____xxxxx___x__xx_xx.UploadingLocalDelta;
_ui._xxxx__xxx__x__xxx_x___x(job._x____x_xx__xxxx___x___, isTransferring);
}
/// <summary>
/// Ends a job on any error. It optionally counts the failure, may rewrite the message for low disk
/// space, completes the job, reports Done and removes its sync data, then decides whether to
/// prompt. The job therefore leaves through CompleteJob and ends in Finished, the same path as a
/// success. The prompt runs on its own task, so the failing step's task does not wait for the user.
/// </summary>
private void FailJob(_xx__xxxx_x_x_x_x_x_x__ job, string errorText, string message, Exception exception, bool countFailure) {
_logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Information, job, DecodeString("Û÷ý\u0086ËÕÒ®¬´÷\u20CAÅ", "") + errorText, 527);
var isDownload = job.____xxx_x_xxx______x_x__ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Download;
// The failure counter in client state goes up only when the caller asks, the brain lacks the
// _x_________xxxxx_xx_xx__ flag and the job is not a Download. FinalizeSync resets the counter to
// 0 on success.
if (countFailure) {
if (!job.__xx______xxxx_x_____x_x._x_________xxxxx_xx_xx__ && !isDownload) {
_clientLogic._x_xxxx__x__xxx_x___xx__(job.__xx______xxxx_x_____x_x, state => {
state.____xx_xxx__xx_x___xxx++;
});
}
}
// When either volume is low and there is an exception with no message or the generic one, the
// disk-space message replaces it. The exception is logged and dropped, so the prompt below offers
// no report to send.
if (IsDiskSpaceLow(job) && exception != null) {
if (message == null || message == WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("ªxfl8XVY]K\u0004./93\u0004", "»T\u0081hU8.\u00A0ª\u0086"), 1, false)) {
Log._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string.Concat(DecodeString("Utzx\u0002OQ^R (s;\u000F\u000CO\u001F\t¤çýöË\u0087ÂÜ×¦ê¦½ÿ\u0094\u008C\u009AÛl\u007Fe8p@\rGK#*5y~*\u001A\u0016\u0008óáëÿóÃ\u008B×Á£¢¾¡µ\u008C\u0084Ñ\u0090aijyuMM\u0011LPf?1+\r\u001B\u0004W\u0011ðø³õÇ\u0088ÜÆÜ§®üù¯\u0095\u0087\u0092\u0095jj~9E_MPL7#>6\u007F\u0011\u000C\u0007A¢", ""), $"{exception}"), Array.Empty<object>()), 540);
exception = null;
message = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("FeMI\u001F}M4\"&u.\u0006\u00073\u0017öçÀêÀËÊ", "Á¤\u009A\u0014xk"), 0, false);
}
}
CompleteJob(job);
ReportProgress(job, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("«yim;ZBC]][", "E\u0080t¾@»º\u0010¾ØJè"), 0, false), WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.Done, WelreLio.garvabex.__xx_x_____xx_x__xx__x.None, -1, WelreLio.garvabex.__xx_x_____xx_x__xx__x.None, -1);
CleanupSyncData(job);
// Messages equal to either of these two texts are never prompted for jobs with
// _xx_xxx_x_xxxx_x__x_xxx_ set.
var isSuppressed = message == WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", ".¿º7s\u0002ö-\u009EQQ¦Q\u0015"), 0, false) || message == WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", "A\\\\\u008D\u000EH"), 0, false);
if (job._xx_xxx_x_xxxx_x__x_xxx_) {
// && binds tighter than ||, so a suppressed message is enough on its own, and otherwise the
// message must equal the stored last error for the same key.
if (isSuppressed || _lastErrors.ContainsKey(job.____x_xx_xx_xx__x_x_x__x) && _lastErrors[job.____x_xx_xx_xx__x_x_x__x] == message) {
_logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Information, job, DecodeString("òÃÆÆÍ\u00AD¥µù\u008E\u0088\u009A\u009C\u009AmhsmIH@\u0015S%j796\n\u0018\u0006\u001E¬©ÑÄÛ", "\u000Bª¬?¹m\u0089äü"), 555);
return;
}
}
// No prompt appears when the static brain/account check returns true. The failure was already
// logged and the job already completed.
if (WelreLio.garvabex.__xx_xxx_xx_x__.___x_xxx_x__x_xx_x_x__xx(job.__x__x_xx___x_____xxx_xx, job.__xxxx___xxx_xxx_x_x_xx)) {
_logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Information, job, DecodeString("ÕæýëÒÀÞÐ\u009E«£§³\u0087\u0081\u008C\u0097\u0089lc}:NN\u000FP\\-''+\u0005IN 1Á", ""), 559);
return;
}
// Stored before the prompt, so that the next identical failure is recognised even while this
// prompt is open.
_lastErrors[job.____x_xx_xx_xx__x_x_x__x] = message;
if (job._x______xxx__x_x___xxx_) {
ReportProgress(job, "", WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.Cleared, WelreLio.garvabex.__xx_x_____xx_x__xx__x.None, -1, WelreLio.garvabex.__xx_x_____xx_x__xx__x.None, -1);
}
lock (_promptLock) {
_promptingSyncs.Add(job.____x_xx_xx_xx__x_x_x__x);
}
// Exactly one of three dialogs appears: with an exception, an offer to send an error report
// through the sync service; for the specific open-brain message, an offer to open the brain when a
// callback is set; otherwise a single-button notice. The finally block always frees the prompt
// key, even when the dialog throws.
Task.Run(() => {
try {
if (exception != null) {
var text = message + Environment.NewLine + Environment.NewLine + WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("Utzx\u000CzUYZ\0>!5\u0013:\n\u0006\u0012öÿ", ""), 0, false);
var sendText = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("A\u007FelpH\u0003g^,-", ""), 0, false);
if (_ui.__x_x______xxx_xxx_xx_x_(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", ""), 0, false), text, new string[] { sendText, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", "<\u0082-»j"), 0, false) }) == sendText) {
_syncService.____x___x__x_xxx____xx_x(job, exception.ToString());
return;
}
} else if (message == WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("§\u0082mi?]mTBF\u0015\u000B'&62\u000C\u0008#\u001Bõàü", ""), 0, false) && _openBrain != null) {
var openText = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("±\u008Fv}\u007Fy0jg", ""), 0, false);
if (_ui.__x_x______xxx_xxx_xx_x_(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", "\u00ADHï\u009FK"), 0, false), message, new string[] { openText, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("rBJ1#=t\"\t\u0001\u0015\u0018è", "\u0095ÇØùvì\u0010ü»"), 0, false) }) == openText) {
_openBrain(job.__x__x_xx___x_____xxx_xx);
return;
}
} else {
_ui.__x_x______xxx_xxx_xx_x_(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("\u0006%\r\t_=\rôâæßËÈÜØÙ", "`Çî>Ì;\r\u0011\u0097"), 0, false), message, new string[] { WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("tH0?=7N(%", "\u000C*i\u0096"), 0, false) });
}
} finally {
lock (_promptLock) {
_promptingSyncs.Remove(job.____x_xx_xx_xx__x_x_x__x);
}
}
});
}
/// <summary>
/// Used when all 100 attempts are spent. It passes no exception, so no report is offered, and the
/// failure is not counted.
/// </summary>
private void FailAfterRetries(_xx__xxxx_x_x_x_x_x_x__ job) {
FailJob(job, DecodeString("൶൸റർ൶ൽนഢഞജജഗജ", "ÍÄ\u001E\u001F\""), WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("¶\u0095\u009D\u0099,LbeqW\u0002t_/-=?>", "⺾⼁⺿⻁⻁⺾⻂⻂⺾⻃⺾⻂"), 0, false), null, false);
}
/// <summary>
/// Decides after a failed result. A retryable result sleeps on the step's task for min(2^attempt,
/// 32) seconds plus 0–799 ms jitter and returns true. Attempt 1 waits about 2 s, attempt 3 about 8
/// s, and attempt 6 and later 32 s, so 100 attempts add up to 2+4+8+16+96·32 = 3,102 s, about 52
/// minutes, plus jitter. Any other result fails the job and returns false, and only a negotiation
/// result's own flag decides whether the failure is counted.
/// </summary>
private bool ShouldRetry<T>(_xx__xxxx_x_x_x_x_x_x__ job, WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.________x______xxx__x__<T> result, int attempt) where T : WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.________x______xxx__x__<T>, new() {
// SingleOrDefault returns null for an empty list and throws for more than one error; RunStep's
// handler turns that exception into a generic failure.
var errorText = result.Errors.SingleOrDefault() ?? "";
if (result._x_____xx_x__x_x_____x_x) {
var backoffSeconds = (int)Math.Min(Math.Pow(2, attempt), MaxBackoffSeconds);
var jitter = _random.Next(0, 800);
var delay = TimeSpan.FromMilliseconds(backoffSeconds * 1000 + jitter);
_logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Information, job, string.Concat(DecodeString("\u00160E\t\u0001\u0008îú¯ùþÇÞÀË¥£ôõ", "ͺ͂͌ͤͻؿඵ"), errorText, DecodeString("࠭ࠛࠎऩऐऍྗྦྷྠཌྷྺྨྷ", "ø|ØÙý\u008C©8\u0010Ö¿\u009AIV\u0007}ùîn"), $"{delay.TotalSeconds:0.00}", DecodeString("", "")), 635);
Thread.Sleep(delay);
return true;
}
string message;
if (!string.IsNullOrEmpty(errorText)) {
message = errorText;
} else {
message = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("ҭҪϞϠϼϰϮࠠࠝࠨࠉ", "Á©£èe{}"), 0, false);
}
var countFailure = false;
if (result is WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.__x_x__xx_xx_____xxx____ negotiation) {
countFailure = negotiation._xxxx_x_x_x______xxxxx_;
}
FailJob(job, errorText, message, null, countFailure);
return false;
}
/// <summary>
/// First passes the job's brain object to two brain-access calls. A successful result with
/// __x__xx___x_x_x_xxxxxxxx set is stored under the lock and logged with its window and sync
/// points, and the job moves on by direction. A successful result without that flag completes the
/// job as done and clears its last error. A direction other than the three named ones leaves the
/// job in Negotiating.
/// </summary>
private void Negotiate(_xx__xxxx_x_x_x_x_x_x__ job) {
_brainAccess.__xx_xxx_x_x_xx_xxxx___(job.__xx______xxxx_x_____x_x);
_brainAccess.__x_xx____x_x_xx__xxx_xx(job.__xx______xxxx_x_____x_x);
ReportProgress(job, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("Qp~t0lBZN()#?'\r\u0005\u0015", "͹ͦ͟͏͉͊̓̏"), 0, false), WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.InProgress, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Determinate, 0, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Indeterminate, -1);
for (var attempt = 1; attempt <= Hundred; attempt++) {
var result = _negotiator.__xx_xx_x__xx_xxxx_x_x(job);
if (result._xx_x_xxxx__x_x_xxx_x__()) {
if (result.__x__xx___x_x_x_xxxxxxxx) {
lock (_syncLock) {
_jobStore._xx_xxxx__xx_____x___x__(job, result);
}
_logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Information, job, string.Concat(DecodeString("AdmpoP\nEAO#wt", "h¾.ª6"), $"{job.__xx______xxxx_x_____x_x.___xxx_x__x___x__xx__x_}"), 687);
_logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Information, job, string.Concat(DecodeString("ýÌÒ\u00A0ê¥¡¯\u0083×Ô", "gZß\r¨"), $"{job.__xxx___x____x___x_xx_x_}"), 688);
// FormattableString.Invariant keeps the timestamp format the same on every culture.
_logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Information, job, FormattableString.Invariant($"Window Open: {job.__xx_xxxxxx_x______x__.WindowOpenDateTime:yyyy-MM-dd HH:mm:ss.fff}, Window Close: {job.__xx_xxxxxx_x______x__.WindowCloseDateTime:yyyy-MM-dd HH:mm:ss.fff}, Common SyncPoint: {job.__xx_xxxxxx_x______x__.CommonSyncPointId}, Additional Common SyncPoints: {string.Join(DecodeString("øû", "rv±:\u00940\u009CÅÆ¡"), job.__xx_xxxxxx_x______x__.AdditionalCommonSyncPointIds)}"), 689);
if (job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Upload || job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Bidirectional) {
lock (_syncLock) {
SetState(job, _x_____xxxxx___x__xx_xx.CreatingLocalDelta, ProgressCreatingDelta);
}
CreateLocalDelta(job);
return;
}
if (job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Download) {
lock (_syncLock) {
SetState(job, _x_____xxxxx___x__xx_xx.WaitingForRemoteDelta, ProgressWaitingForRemoteDelta);
}
WaitForRemoteDelta(job);
return;
}
} else {
_logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Information, job, DecodeString("?\u0017_ååõõÅÌÃ\u0097Êªì\u00A0£\u008F\u008B", ""), 712);
CompleteJob(job);
ReportProgress(job, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", "#_®c"), 0, false), WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.Done, WelreLio.garvabex.__xx_x_____xx_x__xx__x.None, -1, WelreLio.garvabex.__xx_x_____xx_x__xx__x.None, -1);
_syncPointStore.__xx_x_____xx___xxxxx(job.__xx______xxxx_x_____x_x);
if (_lastErrors.ContainsKey(job.____x_xx_xx_xx__x_x_x__x)) {
_lastErrors.Remove(job.____x_xx_xx_xx__x_x_x__x);
}
}
return;
}
if (!ShouldRetry(job, result, attempt)) {
return;
}
}
FailAfterRetries(job);
}
/// <summary>
/// Builds the delta through the delta builder. Either of the two error flags on the delta reports
/// the error to the sync service and fails the job with the failure counted. Only a delta with
/// neither flag moves on to uploading.
/// </summary>
private void CreateLocalDelta(_xx__xxxx_x_x_x_x_x_x__ job) {
ReportProgress(job, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", ";Í\u00ADf¥!"), 0, false), WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.InProgress, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Determinate, ProgressCreatingDelta, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Indeterminate, -1);
var delta = _deltaBuilder.____xxxx___xxxxx_x_xxxx_(job);
if (delta.__x_x____xxx_xx_xx_x___) {
var errorText = DecodeString("Z^][I6i380\u0011\r\u001A\u0014ò¨æøëÅÇÛÝà·¯¡´\u0090Ä", "?\"òÊr¡\u007F");
_syncService.____x___x__x_xxx____xx_x(job, errorText);
FailJob(job, errorText, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("\u0093¾\u00A0¶ò¦\u0098\u0083\u0097r)G{jBFX\\o'9<(", ""), 0, false), null, true);
return;
}
if (delta._x__x_xx_xxxxx_x_xx_xx_x) {
var errorText = DecodeString("", "QX?à");
_syncService.____x___x__x_xxx____xx_x(job, errorText);
FailJob(job, errorText, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", "íëÇ\u0018\u001E{"), 0, false), null, true);
return;
}
lock (_syncLock) {
SetState(job, _x_____xxxxx___x__xx_xx.UploadingLocalDelta, ProgressUploading);
}
UploadLocalDelta(job);
}
/// <summary>
/// Continues from the job's stored upload count, so a resumed upload does not start over. The
/// secondary bar is uploaded ÷ total × 100 in decimal: 250 of 1,000 gives 25. A total of zero makes
/// the decimal division throw DivideByZeroException, which RunStep turns into a failure. On success
/// Bidirectional goes on to wait for the remote delta and Upload to wait for the remote merge.
/// </summary>
private void UploadLocalDelta(_xx__xxxx_x_x_x_x_x_x__ job) {
var totalChanges = _syncDataStore.__x_xx__xxxxxxxxx_xxxxxx(job._x____x_xx__xxxx___x___, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_.Changes, WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x._x__xx_xxxx_____xx___xx);
ReportProgress(job, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", "Â\u00A0\u0018X¶\u0091½d3±K¶"), 0, false), WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.InProgress, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Determinate, ProgressUploading, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Determinate, (int)((decimal)job._x_xxx_x_x_x__xx_______ / (decimal)totalChanges * Hundred));
for (var attempt = 1; attempt <= Hundred; attempt++) {
// The callback saves the new count and logs it under _syncLock, then updates the bar with the
// count just saved.
var result = _syncService._xx_x__x_x_xx_xx_xxxxxx(job, job._x_xxx_x_x_x__xx_______, (long uploaded) => {
lock (_syncLock) {
_jobStore.__xxxx_x____xxx_x_xxxxx_(job, uploaded);
_logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Information, job, string.Concat(DecodeString("", "ºæËh\u0089\u0013\t®ê"), $"{uploaded:#,0}", DecodeString("_éë´", ""), $"{totalChanges:#,0}", DecodeString("", "â8Jïøk\u008A@xª¥")), 789);
}
ReportProgress(job, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", ""), 0, false), WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.InProgress, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Determinate, ProgressUploading, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Determinate, (int)((decimal)job._x_xxx_x_x_x__xx_______ / (decimal)totalChanges * Hundred));
});
if (result._xx_x_xxxx__x_x_xxx_x__()) {
if (job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Bidirectional) {
lock (_syncLock) {
SetState(job, _x_____xxxxx___x__xx_xx.WaitingForRemoteDelta, ProgressWaitingForRemoteDelta);
}
WaitForRemoteDelta(job);
return;
}
if (job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Upload) {
lock (_syncLock) {
SetState(job, _x_____xxxxx___x__xx_xx.WaitingForRemoteMerge, ProgressWaitingForRemoteMerge);
}
WaitForRemoteMerge(job);
}
return;
}
if (!ShouldRetry(job, result, attempt)) {
return;
}
}
FailAfterRetries(job);
}
/// <summary>
/// Polls the service until the remote delta is ready. It then stores result.Item on the job, sets
/// the downloading state and checks disk space before the download starts.
/// </summary>
private void WaitForRemoteDelta(_xx__xxxx_x_x_x_x_x_x__ job) {
ReportProgress(job, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("rQAU\u0013\u001497)\u0001\u0015\u0007\u001B\u001BÑïü÷ëÃéÕÏ£", "\u0083/h\u0006NGí"), 0, false), WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.InProgress, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Determinate, ProgressWaitingForRemoteDelta, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Indeterminate, -1);
for (var attempt = 1; attempt <= Hundred; attempt++) {
var result = _syncService._xx_xxxxx__xx___x_xxx__x(job);
if (result._xx_x_xxxx__x_x_xxx_x__()) {
lock (_syncLock) {
_jobStore._xxx_x__x__x__xx__xxxxxx(job, result.Item);
_logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Information, job, string.Concat(DecodeString("e[(#'?A\u000C\n\u001A\tå«ñöÍ×ÜÐÏ°¯µø³\u0083\u0083\u0093\u008Fk*b}k\u0006Y[\u001B", "ågå\u0004_io"), $"{result.Item:#,0}"), 843);
SetState(job, _x_____xxxxx___x__xx_xx.DownloadingRemoteDelta, ProgressDownloading);
}
// Unknown is treated like Ample, so a failed free-space query does not block the download.
switch (CheckDiskSpace(job)) {
case _xxx__xx__x__x__xxxx_x_.DiskSpaceState.Unknown:
case _xxx__xx__x__x__xxxx_x_.DiskSpaceState.Ample:
DownloadRemoteDelta(job);
return;
// With Limited space the user chooses. Cancelling completes the job as done without FailJob, so no
// failure is counted or prompted.
case _xxx__xx__x__x__xxxx_x_.DiskSpaceState.Limited:
Log._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string.Concat(DecodeString("1\u0007\u001B\u0013\u0013ðâóõÌÞ\u008EÜÒ°¿·¾¶\u0085\u0084\u0091\u0095w*blpTLS^b: 6=\0L\u001C\u0014¡ìæåö\u008A\u008BøÖ¢ýî", ""), $"{job._x____x_xx__xxxx___x___}", DecodeString("È\u00AD\u0084\u009Clb):", "î\n®A¶\u0006"), $"{job.__x__x_xx___x_____xxx_xx}"), Array.Empty<object>()), 858);
var title = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("æ×Ê³¦©°ò¡\u0098\u0090\u0091nN}WyJDVjZ2?=>\u0014\u000C\u0014", ""), 0, false);
var text = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("¾\u009Fqzqp{\u000B|\\I2!-:8-\u0005\u0001\u000CæáçöõÆÄÅëÏ§®±", "®h\u008AR\u008C\"o\\À;Jµ¡"), 0, false);
var continueText = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("¼sy`tL\u0007tXI+ <;\u0005", "|\n®Éßæî\u0086õ!"), 0, false);
var cancelText = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("\u008Aº¢©\u008B\u0085Üº`flsq", "\u008F£¹Û\u0007"), 0, false);
if (_ui.__x_x______xxx_xxx_xx_x_(title, text, new string[] { continueText, cancelText }) == continueText) {
DownloadRemoteDelta(job);
return;
}
CompleteJob(job);
ReportProgress(job, "", WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.Done, WelreLio.garvabex.__xx_x_____xx_x__xx__x.None, -1, WelreLio.garvabex.__xx_x_____xx_x__xx__x.None, -1);
return;
// With Insufficient space the user is notified and the job is completed as done, again without
// FailJob.
case _xxx__xx__x__x__xxxx_x_.DiskSpaceState.Insufficient:
Log._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string.Concat(DecodeString("\\~v|II\u0013N.h\u000B9*\n\u0007\u001D\u0018ä§ÌçýÊÄ\u008B\u0098ö¨¾¡½\u0084\u0080\u0093\u009E\u009Bhy4hVFBVY l *\0\u000B\nV\u0012ê«öðÓÌ\u0080\u0095ö¬¨ëø", "}!nûðÎ'"), $"{job._x____x_xx__xxxx___x___}", DecodeString("Ê³\u008Aan`/<", "¦~\u0001Ä6"), $"{job.__x__x_xx___x_____xxx_xx}"), Array.Empty<object>()), 875);
_ui.__x_xxxxx___xx__xxx__x__(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", "\u0089.'a±"), 0, false), WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", ""), 0, false));
CompleteJob(job);
ReportProgress(job, "", WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.Done, WelreLio.garvabex.__xx_x_____xx_x__xx__x.None, -1, WelreLio.garvabex.__xx_x_____xx_x__xx__x.None, -1);
return;
// Only reached for values outside the four named states.
default:
FailAfterRetries(job);
return;
}
}
if (!ShouldRetry(job, result, attempt)) {
return;
}
}
FailAfterRetries(job);
}
/// <summary>
/// Continues from the job's stored download count. The secondary bar is downloaded ÷
/// job._xx_xxxx___x_xxxxx__x × 100: 3 of 12 gives 25. A zero total throws DivideByZeroException, as
/// in the upload. Here the callback holds _syncLock only for the store update.
/// </summary>
private void DownloadRemoteDelta(_xx__xxxx_x_x_x_x_x_x__ job) {
ReportProgress(job, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("(ûçó¹ÚÊÛÝÖ®©«¿³\u0083", "Gè&%W³H\u0018`^\u0012"), 0, false), WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.InProgress, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Determinate, ProgressDownloading, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Determinate, (int)((decimal)job.____x_xxx_xx_xxx___xxx__ / (decimal)job._xx_xxxx___x_xxxxx__x * Hundred));
for (var attempt = 1; attempt <= Hundred; attempt++) {
var result = _syncService.______x__x___xxxxxxx___(job, job.____x_xxx_xx_xxx___xxx__, (long downloaded) => {
lock (_syncLock) {
_jobStore._xx_xxx_xxx__xx_xx_x__x_(job, downloaded);
}
_logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Information, job, string.Concat(DecodeString("ÊúëÍÆÞÙÛ£©ô", "gà¸\u008DFÞ"), $"{downloaded:#,0}", DecodeString("¼ÌÌ\u0091", "Æô\nÖ "), $"{job._xx_xxxx___x_xxxxx__x:#,0}", DecodeString("", "N~Ñ:&Ö")), 907);
ReportProgress(job, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", "Ö/¼U|"), 0, false), WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.InProgress, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Determinate, ProgressDownloading, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Determinate, (int)((decimal)job.____x_xxx_xx_xxx___xxx__ / (decimal)job._xx_xxxx___x_xxxxx__x * Hundred));
});
if (result._xx_x_xxxx__x_x_xxx_x__()) {
lock (_syncLock) {
SetState(job, _x_____xxxxx___x__xx_xx.MergingLocally, ProgressMerging);
}
MergeLocally(job);
return;
}
if (!ShouldRetry(job, result, attempt)) {
return;
}
}
FailAfterRetries(job);
}
/// <summary>
/// Polls the service until the remote merge has finished, then moves to committing sync points at
/// 95.
/// </summary>
private void WaitForRemoteMerge(_xx__xxxx_x_x_x_x_x_x__ job) {
ReportProgress(job, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("¦\u0085jh<IRHMPO0#??\u001B\u0007\u0019\u0015)çäÿãûÉÕ", "µw5\u0093x4Ñjbè\u008Evµ2ÐQ\u0017\u0003?n"), 0, false), WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.InProgress, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Determinate, ProgressWaitingForRemoteMerge, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Indeterminate, -1);
for (var attempt = 1; attempt <= Hundred; attempt++) {
var result = _syncService.___xx_xx_x_xx_x_xxx_xx_(job);
if (result._xx_x_xxxx__x_x_xxx_x__()) {
lock (_syncLock) {
SetState(job, _x_____xxxxx___x__xx_xx.CommittingSyncPoints, ProgressCommitting);
}
CommitSyncPoints(job);
return;
}
if (!ShouldRetry(job, result, attempt)) {
return;
}
}
FailAfterRetries(job);
}
/// <summary>
/// keepLocal is true for Upload jobs, and for Bidirectional jobs on Cloud or Shared brains. The
/// bool &amp; and | give the same values as &amp;&amp; and ||. A snapshot is taken only for
/// Bidirectional jobs, and forceFullMerge is always false here. For a Bidirectional job it then
/// passes the path of every changed Image or File entity to two cleanup calls.
/// </summary>
private void MergeLocally(_xx__xxxx_x_x_x_x_x_x__ job) {
ReportProgress(job, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("Utzx\u000CyBX] ? 3\u000F\u000F+\u0017\tåÇýúÁËÂÌ", "µëK\u0019¼\u0008"), 0, false), WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.InProgress, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Determinate, ProgressMerging, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Indeterminate, -1);
var isSharedBrain = job.__xx______xxxx_x_____x_x.___xxx_x__x___x__xx__x_ == WelreLio.garvabex._x____x___x__x__xx_xx__.__xxxx_xxx______x__x_.Cloud || job.__xx______xxxx_x_____x_x.___xxx_x__x___x__xx__x_ == WelreLio.garvabex._x____x___x__x__xx_xx__.__xxxx_xxx______x__x_.Shared;
var sharedTwoWay = job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Bidirectional & isSharedBrain;
var keepLocal = job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Upload | sharedTwoWay;
var forceFullMerge = false;
var snapshot = job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Bidirectional ? WelreLio.garvabex._xx____x____xxx__x_xx_.__x__x__xxxx__x___xx_xx(job.__x__x_xx___x_____xxx_xx) : null;
if (job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Download) {
// Download jobs on brains without the _x_________xxxxx_xx_xx__ flag get an extra client-logic call
// before the merge.
if (!job.__xx______xxxx_x_____x_x._x_________xxxxx_xx_xx__) {
_clientLogic.__xx__x_xx_x_xx_x_xxx_x(job);
_logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Debug, job, DecodeString("*\u0004\u0002\u001D\ròèð»ìÌÇ\u0097ü·\u00ADº´", "\u007F\u0004\u0086Y\r)æKøË½9@"), 979);
}
}
_deltaBuilder.___xx_xx_xxxxx____x__x(job, keepLocal, forceFullMerge, snapshot);
if (job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Bidirectional) {
var resolver = _filePathResolverFactory._xxxx___xx__xx___x__x_x(job.__xx______xxxx_x_____x_x);
using (var reader = _syncDataStore.___x_____x_xxx__x__x___x(job._x____x_xx__xxxx___x___, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_.Entities, WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx.__xxxxxx__x_x___xx__x_xx._x___x_x_____x______x__)) {
foreach (var entity in WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx._x___xx_x_x___x_xx_x__xx.___xx__x_x__xxxxx_xx_x_x<WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx._xx__x_x_x______x_x__x<WelreLio.garvabex._x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>>(reader).Select(change => change.Entity).Where(e => e.Type == WelreLio.garvabex._x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.Image || e.Type == WelreLio.garvabex._x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.File)) {
var path = resolver.___x_x_x__xx___xxx_x_(entity);
_graphicsManager.__x____x_x__xxx___x____x.___x_x__x_xx_x__x__x_xx_(path);
Ixlerio._x_x_xxxx______xx___x__x._xx_xx_x__xxx_x__xx._x_xx_xx_x_xxx____x__._x_____xx_x_____xxxx____(path, (string)null);
}
// Called inside the using block, so the entity reader is still open when the snapshot is handed
// on.
if (snapshot != null) {
WelreLio.garvabex.__x__xxx_xxx_xxxxxxxx._____x_x_x_xx__xx_xxxx_(new WelreLio.garvabex.__xxx_xx_xxx___xxxxx_x__(snapshot));
}
}
}
lock (_syncLock) {
SetState(job, _x_____xxxxx___x__xx_xx.WaitingForRemoteMerge, ProgressWaitingForRemoteMerge);
}
WaitForRemoteMerge(job);
}
/// <summary>
/// Retries the commit call. On success it sets the Finalizing state and finalizes.
/// </summary>
private void CommitSyncPoints(_xx__xxxx_x_x_x_x_x_x__ job) {
ReportProgress(job, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", ""), 0, false), WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.InProgress, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Determinate, ProgressWaitingForRemoteMerge, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Indeterminate, -1);
for (var attempt = 1; attempt <= Hundred; attempt++) {
var result = _syncService._x__xx_x_x_x_x_xx_x_xx__(job);
if (result._xx_x_xxxx__x_x_xxx_x__()) {
lock (_syncLock) {
SetState(job, _x_____xxxxx___x__xx_xx.Finalizing, ProgressCommitting);
}
FinalizeSync(job);
return;
}
if (!ShouldRetry(job, result, attempt)) {
return;
}
}
FailAfterRetries(job);
}
/// <summary>
/// On success completes the job and reports Done. For brains without the _x_________xxxxx_xx_xx__
/// flag it updates the client state and resets the failure counter to 0, makes extra calls for
/// one-way jobs and may offer to open a linked brain. Sync data and the last error are removed in
/// every successful case.
/// </summary>
private void FinalizeSync(_xx__xxxx_x_x_x_x_x_x__ job) {
ReportProgress(job, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("¦\u0085jh<_IIOYU9#??", "iú\u0013~4þÝ\u0097\u000Bei\u0098èøë"), 0, false), WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.InProgress, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Determinate, ProgressCommitting, WelreLio.garvabex.__xx_x_____xx_x__xx__x.Indeterminate, -1);
for (var attempt = 1; attempt <= Hundred; attempt++) {
var result = _syncService.Finalize(job);
if (result._xx_x_xxxx__x_x_xxx_x__()) {
CompleteJob(job);
ReportProgress(job, WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", "Ä1yV\u0080\u008B"), 0, false), WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.Done, WelreLio.garvabex.__xx_x_____xx_x__xx__x.None, -1, WelreLio.garvabex.__xx_x_____xx_x__xx__x.None, -1);
_syncPointStore.__xx_x_____xx___xxxxx(job.__xx______xxxx_x_____x_x);
if (!job.__xx______xxxx_x_____x_x._x_________xxxxx_xx_xx__) {
_clientLogic.__xxxxx____xxx_xxxxx___x(job.__xx______xxxx_x_____x_x, job.__xx_xxxxxx_x______x__.NewSyncPointDateTime);
_clientLogic._x_xxxx__x__xxx_x___xx__(job.__xx______xxxx_x_____x_x, state => {
state.__xx_____x_x_____xxx_xx = __x_x_xxxxx___xxxx_xx_xx._x_x__xx__x_xxxxxxxx__xx;
state.____xx_xxx__xx_x___xxx = 0;
});
if (job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Upload || job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Download) {
WelreLio.garvabex.__x__xxx_xxx_xxxxxxxx.____x___xxxx__x____xxxx_(new WelreLio.garvabex.__xx_x_xx_xxx_x_xxx_x__x(job.__xx______xxxx_x_____x_x.___xx_x___xx__xxx_____, job.__xx______xxxx_x_____x_x.__x_xxxxx_____x_xxxx_xxx, false));
var syncPoint = _syncPointStore.__x_x_x_xx_x_xx_x___x_x_(job.__xx______xxxx_x_____x_x).FirstOrDefault();
if (syncPoint != null) {
syncPoint.____x_xxx__x___xx_xx____._____xxxxx_x__xx___xxxx(job.__x__x_xx___x_____xxx_xx, job.__xxxx___xxx_xxx_x_x_xx);
}
if (job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Download) {
_clientLogic.__xxx_xx_xx_______x___x_();
}
}
_xxx__xx__x__x__xxxx_x_.SyncRequest request;
lock (_syncLock) {
// An unmatched lookup yields SyncRequest.Empty, which the next line detects.
request = _pendingRequests.FirstOrDefault(r => r.BrainId == job.__x__x_xx___x_____xxx_xx && r.AccountId == job.__xxxx___xxx_xxx_x_x_xx);
}
var found = !request.Equals(_xxx__xx__x__x__xxxx_x_.SyncRequest.Empty);
// Parses as Download || ((Bidirectional & found) && LinkedBrainId != Guid.Empty). A Download job
// always reaches the offer, even with no recorded request, in which case the request is Empty and
// its name null. A Bidirectional job needs a recorded request with a non-empty linked id.
if (job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Download || job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Bidirectional & found && request.LinkedBrainId != Guid.Empty) {
OfferToOpenLinkedBrain(job, request);
if (found) {
lock (_syncLock) {
_pendingRequests.Remove(request);
}
}
}
}
CleanupSyncData(job);
if (_lastErrors.ContainsKey(job.____x_xx_xx_xx__x_x_x__x)) {
_lastErrors.Remove(job.____x_xx_xx_xx__x_x_x__x);
}
return;
}
if (!ShouldRetry(job, result, attempt)) {
return;
}
}
FailAfterRetries(job);
}
/// <summary>
/// Asks only when the job is Finished, which CompleteJob has set by the time FinalizeSync calls
/// this. Download jobs get their own title, message and open text. Choosing open raises the
/// linked-brain event with the recorded ids.
/// </summary>
private void OfferToOpenLinkedBrain(_xx__xxxx_x_x_x_x_x_x__ job, _xxx__xx__x__x__xxxx_x_.SyncRequest request) {
if (job.______x__xxx_xxx_x___xx == _x_____xxxxx___x__xx_xx.Finished) {
var title = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("ÍâýæýÄÏ\u009FöÞ°¤³º\u0096\u008C¤\u0098ªnba|J]qQJ >\0#\u000F\u000B", "ÜVöV\u001Aê\u0008IõÆ¬m"), 0, false);
var message = string.Format(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("\u0084µ¤\u00AD\u0084\u008B\u0096ÔLhf~yDXVn.\u001C'9(\u0003\u0003\u00068æóëçÏÚÄÒ", "2Ú?}(\u009DdÔ·Ï"), 1, false), request.BrainName);
var openText = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", "Y½\\7üsO-_¨"), 0, false);
var laterText = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("\r#)\u0010\u0004\u001CWÃæàöùÏ", "ãNÇUÏ\u00138ï\u0002?8<c"), 0, false);
if (job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Download) {
title = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", "î\u0004]}"), 0, false);
message = string.Format(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("ÒÃÞÇÚ¥¬þ\u0095¬\u0084\u0085\u009D¼kgydv@HwU6&#9<\0\u0002\u001C\u001E", ""), 1, false), request.BrainName);
openText = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("ÍãéÐÄÜ\u0097\u008F·«»", ""), 0, false);
}
if (_ui.__x_x______xxx_xxx_xx_x_(title, message, new string[] { openText, laterText }) == openText) {
_xx_____x__x_xx_x__xxxx?.Invoke(this, new _xx_xxxxxx_xxxx_x_x_x_x(request.BrainId, request.AccountId, request.LinkedBrainId));
}
}
}
/// <summary>
/// Shared by success, cancellation and failure. Under _syncLock it sets Finished, raises the
/// completion event and passes the job to the store, then makes the final brain-access call outside
/// the lock.
/// </summary>
private void CompleteJob(_xx__xxxx_x_x_x_x_x_x__ job) {
lock (_syncLock) {
SetState(job, _x_____xxxxx___x__xx_xx.Finished, 0);
__xx___xxx___x_x______xx?.Invoke(this, new ______xx_x_xx_xxxxx(job));
_jobStore._x_xxxxx_x_x__x__x__xx_x(job);
}
_brainAccess._x_xx__x__x___xxxx____xx(job.__xx______xxxx_x_____x_x);
}
/// <summary>
/// True when either the temp volume or the brain storage volume has less than 1,000,000,000 bytes
/// free. Only FailJob uses it, to choose the disk-space message.
/// </summary>
private bool IsDiskSpaceLow(_xx__xxxx_x_x_x_x_x_x__ job) {
var tempRoot = Path.GetPathRoot(_tempStorage.___xxxx__x_x__x_xx__x__x());
var brainsRoot = Path.GetPathRoot(_brainStorage._x___xx_xx__xx_xx_x_x());
var tempFree = _nativeUtilities._x_x_x_xx__x_x__xxx__xx_(tempRoot);
var brainsFree = _nativeUtilities._x_x_x_xx__x_x__xxx__xx_(brainsRoot);
var isLow = tempFree < MinFreeDiskBytes || brainsFree < MinFreeDiskBytes;
if (isLow) {
Log._xx_x_x__xx_xx___xxx___x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string.Concat(DecodeString("", "\t\u001Aì7ÐÌD"), tempRoot, DecodeString("¾¹", "Ñ\u009FªvÀ\u00A0jnm\u0010è©Ge\u001B"), $"{tempFree:N0}", DecodeString("", "Á¸\u0004¿Ìò.û\u001B¾"), brainsRoot, DecodeString("Q¤", "²\u0002Øï¯L9múd´z¡"), $"{brainsFree:N0}", DecodeString("", "Å¶US½Ê\u009B\u007FSEz")), Array.Empty<object>()), 1168);
}
return isLow;
}
/// <summary>
/// Compares free space with the job's _xx_xxxx___x_xxxxx__x value. On one shared volume, Ample
/// needs 5× and Limited 2.2×. On separate volumes, Ample needs 2.5× and Limited 1.25× on both. With
/// 2,000,000,000 required on one volume: 10e9 free is Ample, 5e9 is Limited (at least 4.4e9) and
/// 4e9 is Insufficient. A zero reading for the temp volume gives Unknown.
/// </summary>
private _xxx__xx__x__x__xxxx_x_.DiskSpaceState CheckDiskSpace(_xx__xxxx_x_x_x_x_x_x__ job) {
var tempRoot = Path.GetPathRoot(_tempStorage.___xxxx__x_x__x_xx__x__x());
var brainsRoot = Path.GetPathRoot(_brainStorage._x___xx_xx__xx_xx_x_x());
var tempFree = _nativeUtilities._x_x_x_xx__x_x__xxx__xx_(tempRoot);
var brainsFree = _nativeUtilities._x_x_x_xx__x_x__xxx__xx_(brainsRoot);
var required = job._xx_xxxx___x_xxxxx__x;
Log._xx_x_x__xx_xx___xxx___x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string.Concat(DecodeString("ey\u007FvN_V4\"\n00\u0017\u000B2\u0017\u0012öÿñèÑÌÔûÛ««§²ÛÈ", "ÈÝâ\u00858¹"), $"{required:N0}", DecodeString("", ""), tempRoot, DecodeString("P£", ""), $"{tempFree:N0}", DecodeString("¦ïíïÇÚ\u0090ÖÈ¤¥¿»\u0083\u0084\u008AØÝqi~jsG@B\u0007d", "\u0012Í>hN6;@F\u0005Ðß\u0011"), brainsRoot, DecodeString("(+", "~dBÞê\u0097\nÜ"), $"{brainsFree:N0}", DecodeString(">GUG_2h. <\r\u0007\u0013\u001Bìâ\u00A0", "")), Array.Empty<object>()), 1183);
// Queries the temp volume again instead of using tempFree. A zero result is taken as a failed
// query rather than a full disk.
if (_nativeUtilities._x_x_x_xx__x_x__xxx__xx_(tempRoot) == 0L) {
Log._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(DecodeString("Nn\u007FqAO\u0012M/g<0(\u0011\u0003\u0014\u000E\u001A¦ëæþÇ\u0089ÃÇß¦©ýú¨\u009CÏ\u0081\u0094i`3xD\u0008NEN1&7=@\u0013\u0006\u0010\u000Eæªøë¿ÃÃÛÎ¥¡ð¤®\u0084\u008F\u0096Úc\u007Fq~rDN__o", ""), Array.Empty<object>()), 1187);
return _xxx__xx__x__x__xxxx_x_.DiskSpaceState.Unknown;
}
// Path roots are compared as strings, so the same volume reached through differently written roots
// is treated as two separate volumes.
if (tempRoot == brainsRoot) {
if (tempFree >= required * 5L) {
return _xxx__xx__x__x__xxxx_x_.DiskSpaceState.Ample;
}
if (tempFree >= required * 2.2) {
return _xxx__xx__x__x__xxxx_x_.DiskSpaceState.Limited;
}
return _xxx__xx__x__x__xxxx_x_.DiskSpaceState.Insufficient;
}
if (tempFree >= required * 2.5 && brainsFree >= required * 2.5) {
return _xxx__xx__x__x__xxxx_x_.DiskSpaceState.Ample;
}
if (tempFree >= required * 1.25 && brainsFree >= required * 1.25) {
return _xxx__xx__x__x__xxxx_x_.DiskSpaceState.Limited;
}
return _xxx__xx__x__x__xxxx_x_.DiskSpaceState.Insufficient;
}
private static readonly WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.ILogger Log = WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.___x__xx_x_____x__x_x.GetLogger(DecodeString("ࠕࠗ࠘࠙࠙ࠧࠚࠐࠏࠍࠊࠛࡶࡹ࡮࠺ࠀ⿨⻽", "dÓà¸Û)\u0003"));
/// <summary>
/// Unknown is the default value. WaitForRemoteDelta handles Unknown and Ample the same way, asks
/// the user on Limited and stops the job on Insufficient.
/// </summary>
private enum DiskSpaceState { Unknown = 0, Ample = 1, Limited = 2, Insufficient = 3 }
}
}
