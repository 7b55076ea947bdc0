// Gap: what the job-based sync orchestrator (ClientSyncOrchestrator.3.cs, which the client's registration binds to the
// built contract) names and no file declares: its settings and folders, the job with its states, repository, negotiator
// and delta engine, the status it shows, the peer, the brain's kind, and the joins of the calls it makes in another form
// (the exchange log's Write, the free space, the peer's sync state on the client logic). Their behaviour follows the
// orchestrator's own use of them and its readable copies (SyncJobManager.cs, Controllers/ClientSyncOrchestrator.cs,
// ClientSyncOrchestrator.4.cs); the sync service itself is not part of the program: its API client is a stand-in below.
// The folder and file names written here in plain text are chosen here (the copies' names are hidden strings).
namespace WelreLio.Client.Settings
{
    using System.IO;

    // where the orchestrator keeps its jobs' folders (one per job: SyncFolders.GetJobDirectory)
    public class SyncSettings
    {
        public SyncSettings(WelreLio.Client.Sync.SyncFolders folders)
        {
            JobsDirectory = Path.Combine(folders.GetDataDirectory(), WelreLio.Client.Sync.SyncFolders.JobsFolderName);
        }

        public string JobsDirectory { get; }
    }
}

namespace WelreLio.Client.Sync
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    // the sync folders under the start's data root: the jobs' folders and the temporary folder of downloads
    public class SyncFolders
    {
        public static readonly string JobsFolderName = "Jobs";

        private readonly string root;

        public SyncFolders(WelreLio.Core.CoreOptions options)
        {
            root = Path.Combine(((WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions)options).DataDirectory, "Sync");
        }

        public string GetDataDirectory() => root;

        public string GetTempDirectory() => Path.Combine(root, "Temp");

        public string GetJobDirectory(Guid jobId) => Path.Combine(root, JobsFolderName, jobId.ToString());
    }

    // the host the orchestrator runs in: with a user interface it reports each job's status there, headless only by event
    public enum HostMode
    {
        Interactive,
        Headless,
    }

    public class ClientHost
    {
        public HostMode Mode { get; set; } = HostMode.Interactive;
    }

    // the three directions a job syncs in: the peer's data to this brain, this brain's to the peer, both; the values of
    // the built sync type (WelreLio.Client.SyncJobType: Sync, Upload, Download) the job status event carries
    public enum SyncDirection
    {
        Both = 0,
        Push = 1,
        Pull = 2,
    }

    // the states of a job, in the order of its steps: the values of the built WelreLio.Client.ClientSyncJobStatus
    // (Pending = 1 ... Finished) the job status event carries, with the state of a job not yet set
    public enum SyncJobState
    {
        Unknown = 0,
        Pending,
        Negotiating,
        CreatingLocalDelta,
        UploadingLocalDelta,
        WaitingForRemoteDelta,
        DownloadingRemoteDelta,
        MergingLocally,
        WaitingForRemoteMerge,
        CommittingSyncPoints,
        Finalizing,
        Finished,
    }

    // the values of the built WelreLio.Client.NotificationProgressIndicator (None, Indeterminate, Fill) the event carries
    public enum ProgressMode
    {
        None = 0,
        Indeterminate = 1,
        Determinate = 2,
    }

    // the peer a brain syncs with
    public class SyncPeer
    {
        public Guid BrainId { get; set; }

        public Guid PeerId { get; set; }

        public string Name { get; set; }

        public SyncDirection Direction { get; set; }

        public Guid ThoughtId { get; set; }

        public WelreLio.Core.Brain Brain { get; set; }
    }

    public class PeerSyncInfo
    {
    }

    // a sync of a brain with a peer, as the repository keeps it between its steps
    public class SyncJob : WelreLio.Core.DataExchange.IDataExchangeLoggable
    {
        public Guid Id { get; set; }

        public Guid JobId => Id;

        public WelreLio.Core.Brain Brain { get; set; }

        public Guid BrainId { get; set; }

        public Guid PeerId { get; set; }

        public SyncJobState State { get; set; }

        public bool IsActive { get; set; }

        public bool IsAutomatic => !IsManual;

        public bool IsManual { get; set; }

        public bool IsSilent { get; set; }

        public WelreLio.Core.Api.NegotiationResponse Negotiation { get; set; }

        public SyncDirection Direction { get; set; }

        public SyncDirection RequestedDirection { get; set; }

        public Guid PeerKey => WelreLio.Utilities.GuidHelper.Combine(BrainId, PeerId.ToString());

        public long UploadedBytes { get; set; }

        public long DownloadedBytes { get; set; }

        public long RemoteDeltaSize { get; set; }
    }

    public class SyncJobEventArgs : EventArgs
    {
        public SyncJobEventArgs(SyncJob job)
        {
            Job = job;
        }

        public SyncJob Job { get; }
    }

    public class OpenThoughtEventArgs : EventArgs
    {
        public OpenThoughtEventArgs(Guid brainId, Guid peerId, Guid thoughtId)
        {
            BrainId = brainId;
            PeerId = peerId;
            ThoughtId = thoughtId;
        }

        public Guid BrainId { get; }

        public Guid PeerId { get; }

        public Guid ThoughtId { get; }
    }

    // the jobs of the orchestrator, one per brain and peer, kept while the program runs
    public class SyncJobRepository
    {
        private readonly List<SyncJob> jobs = new List<SyncJob>();

        // the jobs are kept in memory only (the copies keep them in the client database on EF Core, whose job table no
        // built file declares), so there is nothing stored to load from an earlier run
        public void Load()
        {
        }

        public void Reset() => jobs.Clear();

        public List<SyncJob> GetAll() => jobs.ToList();

        public SyncJob Find(SyncPeer peer) => jobs.FirstOrDefault(job => job.BrainId == peer.BrainId && job.PeerId == peer.PeerId);

        // a new job for the peer, or false with the peer's job already kept
        public bool TryCreate(SyncPeer peer, SyncDirection direction, bool silent, bool userInitiated, out SyncJob job)
        {
            job = Find(peer);
            if (job != null)
            {
                return false;
            }

            job = new SyncJob { Id = Guid.NewGuid(), Brain = peer.Brain, BrainId = peer.BrainId, PeerId = peer.PeerId, Direction = direction, RequestedDirection = direction, IsSilent = silent, IsManual = userInitiated };
            jobs.Add(job);
            return true;
        }

        public void Delete(SyncJob job) => jobs.Remove(job);

        public void SetActive(SyncJob job, bool active) => job.IsActive = active;

        public void SetState(SyncJob job, SyncJobState state) => job.State = state;

        public void ApplyNegotiation(SyncJob job, WelreLio.Core.Api.NegotiationResponse negotiation) => job.Negotiation = negotiation;

        public void SetUploadedBytes(SyncJob job, long bytes) => job.UploadedBytes = bytes;

        public void SetDownloadedBytes(SyncJob job, long bytes) => job.DownloadedBytes = bytes;

        public void SetRemoteDeltaSize(SyncJob job, long bytes) => job.RemoteDeltaSize = bytes;
    }

    // the negotiation of a job with the sync service, through its API client. The project's class of this full name
    // (Client/Sync/SyncNegotiator.cs) is not built: it is the other orchestrator version's negotiator (ClientSyncOrchestrator.4.cs,
    // a listed-out duplicate), negotiating that version's ClientSyncJob into a SyncNegotiationResponse on the client logic's
    // server connector, and waits on SyncLogic and SyncNegotiationResponse (declared nowhere) and ClientSyncJob (only in
    // unbuilt files). This one holds only what the built ClientSyncOrchestrator.3.cs calls: Negotiate(SyncJob), GetPeerInfo.
    public class SyncNegotiator
    {
        private readonly SyncApiClient apiClient;

        public SyncNegotiator(SyncApiClient apiClient)
        {
            this.apiClient = apiClient;
        }

        public WelreLio.Core.Api.NegotiationResponse Negotiate(SyncJob job) => apiClient.Negotiate(job);

        public PeerSyncInfo GetPeerInfo(SyncPeer peer) => new PeerSyncInfo();
    }

    public class DeltaCreationResult
    {
        public bool IsBlocked { get; set; }

        public bool IsInvalid { get; set; }
    }

    // a job's status as the user interface shows it
    public class SyncStatus
    {
        public enum StatusKind
        {
            Running,
            Done,
            Failed,
        }

        public static SyncStatus Create(string message, Guid brainId, Guid peerId, StatusKind kind, ProgressMode progressMode)
        {
            return new SyncStatus { Message = message, BrainId = brainId, PeerId = peerId, Kind = kind, ProgressMode = progressMode };
        }

        public string Message { get; private set; }

        public Guid BrainId { get; private set; }

        public Guid PeerId { get; private set; }

        public StatusKind Kind { get; private set; }

        public ProgressMode ProgressMode { get; private set; }

        public Guid JobId { get; set; }

        public int Progress { get; set; }

        public ProgressMode DetailProgressMode { get; set; }

        public int DetailProgress { get; set; }
    }

    public class SyncStatusEventArgs : EventArgs
    {
        public SyncStatusEventArgs(SyncStatus status)
        {
            Status = status;
        }

        public SyncStatus Status { get; }
    }

    // the peers synced in the background, whose failures are not shown
    public static class BackgroundSyncPeers
    {
        private static readonly HashSet<(Guid, Guid)> peers = new HashSet<(Guid, Guid)>();

        public static bool Contains(Guid brainId, Guid peerId)
        {
            lock (peers)
            {
                return peers.Contains((brainId, peerId));
            }
        }
    }

    public class NotEnoughDiskSpaceException : IOException
    {
        public long RequiredBytes { get; set; }
    }
}

namespace WelreLio.Core.Api
{
    using System.Collections.Generic;
    using System.Linq;

    // an answer of the sync service: its errors, and whether trying again may help
    public class ApiResult<T> where T : ApiResult<T>, new()
    {
        public List<string> Errors { get; } = new List<string>();

        public bool IsTransient { get; set; }

        public bool IsSuccess() => !Errors.Any();

        public static T Failure(string error, bool transient)
        {
            var result = new T { IsTransient = transient };
            result.Errors.Add(error);
            return result;
        }
    }

    public class ApiResponse : ApiResult<ApiResponse>
    {
    }

    public class ApiItemResponse<TItem> : ApiResult<ApiItemResponse<TItem>>
    {
        public TItem Item { get; set; }
    }

    public class NegotiationResponse : ApiResult<NegotiationResponse>
    {
        public bool Accepted { get; set; }

        public bool CountsAsFailure { get; set; }

        public System.DateTime NewSyncPointDateTime { get; set; }

        public System.DateTime WindowOpenDateTime { get; set; }

        public System.DateTime WindowCloseDateTime { get; set; }

        public System.Guid CommonSyncPointId { get; set; }

        public List<System.Guid> AdditionalCommonSyncPointIds { get; } = new List<System.Guid>();
    }
}

namespace WelreLio.Client.Sync
{
    using System;
    using System.Collections.Generic;
    using WelreLio.Core.Api;

    // Stand-in: the sync service's API client. The cloud service is not part of this program and no sync server is
    // configured, so each call answers that no server is reachable (not transient: the orchestrator fails the job).
    public class SyncApiClient
    {
        public static readonly string NoServerMessage = "No sync server is reachable.";

        public NegotiationResponse Negotiate(SyncJob job) => NegotiationResponse.Failure(NoServerMessage, false);

        public ApiResponse UploadDelta(SyncJob job, long offset, Action<long> uploaded) => ApiResponse.Failure(NoServerMessage, false);

        public ApiItemResponse<long> WaitForRemoteDelta(SyncJob job) => ApiItemResponse<long>.Failure(NoServerMessage, false);

        public ApiResponse DownloadDelta(SyncJob job, long offset, Action<long> downloaded) => ApiResponse.Failure(NoServerMessage, false);

        public ApiResponse WaitForRemoteMerge(SyncJob job) => ApiResponse.Failure(NoServerMessage, false);

        public ApiResponse CommitSyncPoints(SyncJob job) => ApiResponse.Failure(NoServerMessage, false);

        public ApiResponse Finalize(SyncJob job) => ApiResponse.Failure(NoServerMessage, false);

        public void ReportError(SyncJob job, string error)
        {
        }
    }

    // where the orchestrator shows a job's status and asks the user; its status reaches the UI through StatusChanged
    public class SyncUserInterface
    {
        private readonly Dictionary<Guid, SyncStatus> statuses = new Dictionary<Guid, SyncStatus>();

        private readonly HashSet<Guid> transferring = new HashSet<Guid>();

        public event EventHandler StatusChanged;

        public void UpdateStatus(SyncStatus status)
        {
            lock (statuses)
            {
                statuses[status.JobId] = status;
            }

            StatusChanged?.Invoke(this, new SyncStatusEventArgs(status));
        }

        public void SetTransferring(Guid jobId, bool isTransferring)
        {
            lock (transferring)
            {
                if (isTransferring)
                {
                    transferring.Add(jobId);
                }
                else
                {
                    transferring.Remove(jobId);
                }
            }
        }

        // no dialog is attached to the sync status yet: no button is chosen, which the orchestrator takes as a cancel
        public string Ask(string title, string message, string[] buttons) => null;

        public void ShowMessage(string title, string message)
        {
        }
    }

    // the brains open in this session and their windows, which a finished job reloads and whose sync notices it dismisses
    public class BrainSessions
    {
        private readonly List<BrainWindow> windows = new List<BrainWindow>();

        // nothing built opens a brain through this session list yet, so no open brain is held here to reload
        public void Reload(WelreLio.Core.Brain brain)
        {
        }

        public IEnumerable<BrainWindow> GetWindows(WelreLio.Core.Brain brain) => windows.Where(window => window.BrainId == brain.Id).ToList();
    }

    public class BrainWindow
    {
        public Guid BrainId { get; set; }

        public SyncNotifications SyncNotifications { get; } = new SyncNotifications();
    }

    // the sync notices a brain's window shows, one per peer
    public class SyncNotifications
    {
        private readonly HashSet<(Guid, Guid)> shown = new HashSet<(Guid, Guid)>();

        public void Dismiss(Guid brainId, Guid peerId) => shown.Remove((brainId, peerId));
    }

    public static class Clock
    {
        public static DateTime Now => DateTime.Now;
    }

    // the messages about brains the orchestrator sends to the rest of the program (no part of the built program
    // listens for them yet)
    public static class Messenger
    {
        public static void Publish<T>(T message)
        {
        }

        public static void Send<T>(T message)
        {
        }
    }

    // a change listed in a job's changes file: the entity changed
    public class ChangeEntry<T>
    {
        public T Entity { get; set; }
    }

    // the changes file: one change a line, in JSON
    public static class ChangeSerializer
    {
        public static IEnumerable<T> ReadAll<T>(StreamReader reader)
        {
            for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                if (line.Length > 0)
                {
                    yield return System.Text.Json.JsonSerializer.Deserialize<T>(line);
                }
            }
        }
    }

    // a brain's view before a merge (its focus and open thoughts), restored after it
    public class BrainState
    {
        public Guid BrainId { get; private set; }

        public static BrainState Capture(Guid brainId) => new BrainState { BrainId = brainId };
    }

    public class BrainStateRestoreMessage
    {
        public BrainStateRestoreMessage(BrainState state)
        {
            State = state;
        }

        public BrainState State { get; }
    }

    public class BrainChangedMessage
    {
        public BrainChangedMessage(Guid brainId, string path, bool removed)
        {
            BrainId = brainId;
            Path = path;
            Removed = removed;
        }

        public Guid BrainId { get; }

        public string Path { get; }

        public bool Removed { get; }
    }

    // the folders and files whose presence marks a folder in the jobs folder as a job's
    public static class BrainDirectoryNames
    {
        public static readonly string Databases = "Databases";

        public static readonly string ExtraFiles = "ExtraFiles";

        public static readonly string PeerToPeer = "PeerToPeer";

        public static readonly string ContainerJobQueue = "ContainerJobQueue";

        public static readonly string Peers = "Peers";
    }

    public static class DataExchangeOptions
    {
        // keep a finished job's files for diagnosis
        public static bool KeepJobData { get; set; }

        public static readonly string ChangesFileName = "changes.json";
    }

    // Join: the exchange log's Write is the data exchange logger's Log, the free space asked is the native utilities'
    // GetFreeSpace, and the peer's sync state is the client's brain sync state (ClientLogic.ModifySyncState).
    public static class SyncOrchestratorJoins
    {
        extension(WelreLio.Core.DataExchange.IDataExchangeLogger logger)
        {
            public void Write(WelreLio.Core.DataExchange.LogMessageType level, WelreLio.Core.DataExchange.IDataExchangeLoggable source, string message, int lineNumber) => logger.Log(level, source, message, lineNumber);
        }

        extension(WelreLio.Core.INativeCoreUtilities utilities)
        {
            public long GetAvailableFreeSpace(string path) => utilities.GetFreeSpace(path);
        }

        extension(WelreLio.Graphics.IGraphicsManager graphics)
        {
            public WelreLio.Graphics.Imaging.IImageManager ImageCache => graphics.ImageManager;
        }

        extension(WelreLio.Graphics.Imaging.IImageManager images)
        {
            public void Evict(string key) => images.Invalidate(key);
        }

        extension(WelreLio.Core.IO.BrainFilePathResolver resolver)
        {
            public string GetPath(WelreLio.Core.Model.Attachment attachment) => resolver.GetAttachmentPath(attachment);
        }

        extension(WelreLio.Client.Model.ClientBrain state)
        {
            public int FailureCount
            {
                get => state.ConsecutiveSyncFailureCount;
                set => state.ConsecutiveSyncFailureCount = value;
            }
        }
    }
}

namespace WelreLio.Client
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WelreLio.Shared.Sync;

    public partial interface IClientLogic
    {
        void RefreshBrains();

        void SetLastSyncTime(WelreLio.Core.Brain brain, DateTime lastSyncTime);

        void UpdatePeerState(WelreLio.Core.Brain brain, Action<WelreLio.Client.Model.ClientBrain> modify);

        void BackupBeforeMerge(WelreLio.Client.Sync.SyncJob job);
    }

    // the brain's sync state is kept under its brain and user (BrainAccountKey)
    public partial class ClientLogic
    {
        public void SetLastSyncTime(WelreLio.Core.Brain brain, DateTime lastSyncTime) => SetLastSyncTime(new WelreLio.Shared.Sync.BrainAccountKey(brain.Id, brain.UserId), lastSyncTime);

        public void UpdatePeerState(WelreLio.Core.Brain brain, Action<WelreLio.Client.Model.ClientBrain> modify) => ModifySyncState(new WelreLio.Shared.Sync.BrainAccountKey(brain.Id, brain.UserId), modify);

        // before a pulled brain's data comes in, its client record is set up (the readable copy ClientSyncOrchestrator.4.cs
        // calls the same step InitializeNewBrainBeforeImport, in ClientLogic.7.cs, not built): a new brain and user get one
        public void BackupBeforeMerge(WelreLio.Client.Sync.SyncJob job)
        {
            if (__xx__x__xx_x_x_x___xxx_.Any(state => state.BrainId == job.BrainId && state.UserId == job.Brain.UserId))
            {
                return;
            }

            WelreLio.Client.Model.ClientBrain clientBrain = WelreLio.Client.Model.ClientBrain.CreateNew(job.BrainId, job.Brain.UserId);
            using (var connection = _xxxx_xx_xx___xx_x____x_.CreateConnection())
            {
                connection.Insert(clientBrain);
                connection.Commit();
            }

            __xx__x__xx_x_x_x___xxx_.Add(clientBrain);
        }
    }

    // the brains a sync holds: a brain is locked from its job's negotiation until the job finishes
    public class BrainLockManager
    {
        private readonly HashSet<Guid> locked = new HashSet<Guid>();

        public void AcquireLock(WelreLio.Core.Brain brain)
        {
            lock (locked)
            {
                locked.Add(brain.Id);
            }
        }

        public void ReleaseLock(WelreLio.Core.Brain brain)
        {
            lock (locked)
            {
                locked.Remove(brain.Id);
            }
        }

        public void ResetLock(WelreLio.Core.Brain brain) => ReleaseLock(brain);
    }
}

namespace WelreLio.Client.Sync
{
    using System;
    using System.IO;
    using ICSharpCode.SharpZipLib.Zip;
    using WelreLio.Core.DataStore;
    using WelreLio.Core.IO;

    // the local side of a job's data: this brain's folder packed into the job's outgoing container, and the incoming
    // container unpacked into the brain's folder
    public class DeltaEngine
    {
        private readonly ISyncDataStore store;

        private readonly WelreLio.Core.Brains.BrainStorage folders;

        public DeltaEngine(ISyncDataStore store, WelreLio.Core.Brains.BrainStorage folders)
        {
            this.store = store;
            this.folders = folders;
        }

        public DeltaCreationResult CreateLocalDelta(SyncJob job)
        {
            string brainFolder = folders.GetBrainDirectory(job.BrainId);
            if (!Directory.Exists(brainFolder))
            {
                return new DeltaCreationResult { IsInvalid = true };
            }

            Directory.CreateDirectory(store.GetBrainFolderPath(job.Id));
            using (ZipOutputStream container = store.CreateZipStream(job.Id, (BrainDataStoreTypes)WelreLio.Core.Synchronization.SyncFolder.Outgoing))
            {
                foreach (string file in Directory.GetFiles(brainFolder, "*", SearchOption.AllDirectories))
                {
                    container.PutNextEntry(new ZipEntry(Path.GetRelativePath(brainFolder, file)));
                    using (FileStream content = File.OpenRead(file))
                    {
                        content.CopyTo(container);
                    }
                }
            }

            return new DeltaCreationResult();
        }

        public void ApplyRemoteDelta(SyncJob job, bool reloadAll, bool keepOpen, BrainState snapshot)
        {
            string brainFolder = folders.GetBrainDirectory(job.BrainId);
            using (Stream container = store.OpenStream(job.Id, (BrainDataStoreTypes)SyncFileKind.Delta, WelreLio.Core.Brains.SyncFileNames.IncomingArchive, FileAccess.Read, 0L, 0L))
            using (var zip = new ZipInputStream(container))
            {
                for (ZipEntry entry = zip.GetNextEntry(); entry != null; entry = zip.GetNextEntry())
                {
                    string target = Path.Combine(brainFolder, entry.Name);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (FileStream content = File.Create(target))
                    {
                        zip.CopyTo(content);
                    }
                }
            }
        }
    }

    // the kinds of a job's files in the sync data store, as its folder kinds: the deltas are the store's archives, which it
    // keeps in the job's own folder; the changes that came in lie in its incoming folder
    public enum SyncFileKind
    {
        Delta = 0,
        Changes = 3,
    }

    // the job's container is the store's outgoing archive
    public static class PeerFileNames
    {
        public static readonly string ContainerFile = WelreLio.Core.Brains.SyncFileNames.OutgoingArchive;

        public static readonly string DatabaseFile = "peer.db";
    }

    // the job's files in the sync data store, kept under the job's id
    public static class SyncDataStoreJobFiles
    {
        extension(ISyncDataStore store)
        {
            public void DeleteJob(Guid jobId) => store.DeleteBrain(jobId);

            public long GetFileSize(Guid jobId, SyncFileKind kind, string name) => store.GetFileSize(jobId, (BrainDataStoreTypes)kind, name);

            public StreamReader OpenText(Guid jobId, SyncFileKind kind, string name) => store.OpenReader(jobId, (BrainDataStoreTypes)kind, name);
        }
    }
}

namespace WelreLio.Core
{
    // a brain's kind (where its data lives) and whether it is a temporary copy; its file's path
    public enum BrainKind
    {
        Local,
        Standard,
        Cloud,
    }

    public partial class Brain
    {
        public BrainKind Kind { get; set; }

        public bool IsTemporary { get; set; }

        public string Path { get; set; }
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x
{
    public partial class StoragePaths
    {
        public string GetDataDirectory() => _settings.DataDirectory;
    }
}

namespace Ixlerio.Imaging.Caching
{
    using System.Collections.Concurrent;

    // the decoded images kept by path (and variant); a merged attachment's image is removed from it
    public static class ImageCache
    {
        private static readonly ConcurrentDictionary<(string, string), object> images = new ConcurrentDictionary<(string, string), object>();

        public static void Remove(string path, string variant) => images.TryRemove((path, variant), out _);
    }
}
