// Gap: what the client's brain archive import and export (UserImportExport.cs: VerifyAndImport, ExportBrainArchive) call
// and no file declares. The archive is the sync's container: the built sync packer (DeltaEngine, Client/Sync/
// ClientSyncOrchestratorGaps.cs) packs a brain's folder into a job's outgoing container (the export dialog's BrainExporter
// hands that file on as the archive) and unpacks a job's incoming container into a brain's folder; the JSON sync importers
// of 014 (BrainDataImporter, DataExchangeImporter, BrainWriter, not built) read line files of thoughts and links, which
// no built exporter writes. Joined to it:
// - JsonImporter.Import: the incoming container of the import job unpacked into the new brain's folder
//   (DeltaEngine.ApplyRemoteDelta); the container holds the brain's files as they lay, so no entity fails on its own and no
//   thought's attachments change (no icon to compute). InsertSyncPoints: the container holds no sync points apart from
//   the brain's files, so none is inserted.
// - JsonExporter.Export: the brain's folder packed into the request's outgoing container (DeltaEngine.CreateLocalDelta); a
//   brain with no folder fails, as the export dialog's BrainExporter fails it. The progress is not reported in between.
// - ImportPreProcessor.Process: the "verify" of VerifyAndImport, done before anything is written: the job's incoming
//   container must be there and read as a whole archive, else the import fails (FileNotFoundException, InvalidDataException).
// - CoreFilePathResolver: a job's sync folder is its folder in the sync data store (GetBrainFolderPath of the job's id),
//   where its containers lie; the local sync zip is the outgoing container there, the import folder the same folder.
// - ClientLogic.InitializeNewBrainBeforeImport, WriteMetaData, SetBrainState as ClientLogic.7.cs (not built) writes them on
//   the built meta database: a new brain's client record (refused when one stands for the brain and user) with the next free
//   brain key, its user's access entry and its brain record in the importing state (ClientLogic.7.cs also clears the
//   brain's old files from the blob store); each brain's Brain.meta file (brain id and access types, in JSON) in its folder
//   when the folder is there (the users' meta files are not written); a brain's state on its brain record. The built brain
//   states (WelreLio.Core.Enums.BrainState) hold neither Importing nor ReadyToSync: importing is Locked (a local state),
//   ready to sync is Ready, which also stands for ClientLogic.7.cs's Available (no state context).
// - BrainLogic.CalculateThoughtIcon, CreateSyncPointIfNeeded: nothing to do on the built brain database (see there).
// - the data-exchange log's level names (LogLevel) are its message types; the logger's Info with a format and a value.
// - Notification: the progress, id and duration members the import and export set, and the notifications they create.
// - EventBus, Evictor, DataChangedEventArgs: the brain list's and a brain's data-changed events (nothing built listens yet);
//   an evictor names the brain whose cached data is to be dropped.
// - FileManager.DeleteDirectory, DataExchangeConstants.KEEP_MERGE_FILES (the sync's DataExchangeOptions.KeepJobData),
//   UserImportJob, JsonImportResult, ImportStatusStep, ExportRequest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio.Client.Data;
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Core.DataExchange;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Response;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public enum ImportStatusStep
    {
        LoadingAttachments,
        LoadingLinks,
        LoadingThoughts,
        LoadingEvents,
        LoadingSyncPoints,
        CopyingAttachments,
        PatchingContainers,
    }

    public class UserImportJob : IDataExchangeLoggable
    {
        public UserImportJob(Guid id, Guid userId, string accountKey, Guid brainId, AccessContext accessContext)
        {
            Id = id;
            UserId = userId;
            AccountKey = accountKey;
            BrainId = brainId;
            AccessContext = accessContext;
        }

        public Guid Id { get; }

        public Guid JobId => Id;

        public Guid UserId { get; }

        public string AccountKey { get; }

        public Guid BrainId { get; }

        public AccessContext AccessContext { get; }
    }

    public class JsonImportResult
    {
        public List<Guid> ThoughtIdsWithAttachmentChanges { get; } = new List<Guid>();
    }

    public class JsonImporter
    {
        private readonly WelreLio.Client.Sync.DeltaEngine deltaEngine;

        public JsonImporter(WelreLio.Client.Sync.DeltaEngine deltaEngine)
        {
            this.deltaEngine = deltaEngine;
        }

        public JsonImportResult Import(UserImportJob job, bool fullImport, Evictor evictor, CancellationToken? ct, Action<Guid, ImportStatusStep, int, int> statusUpdate, Action<SyncEntityBase> onFailedObject)
        {
            deltaEngine.ApplyRemoteDelta(new WelreLio.Client.Sync.SyncJob { Id = job.Id, BrainId = job.BrainId }, false, false, null);
            return new JsonImportResult();
        }

        public void InsertSyncPoints(UserImportJob job, Action<Guid, ImportStatusStep, int, int> statusUpdate, Action<SyncEntityBase> onFailedObject)
        {
        }
    }

    public class ExportRequest
    {
        public Guid Id { get; private set; }

        public Guid BrainId { get; private set; }

        public static ExportRequest ForUserExport(AccessContext accessContext) => new ExportRequest { Id = Guid.NewGuid(), BrainId = accessContext.BrainId };
    }

    public class JsonExporter
    {
        private readonly WelreLio.Client.Sync.DeltaEngine deltaEngine;

        public JsonExporter(WelreLio.Client.Sync.DeltaEngine deltaEngine)
        {
            this.deltaEngine = deltaEngine;
        }

        public void Export(ExportRequest request, List<CoreBrainAccessEntry> brainAccessEntries, bool fullExport, Action<string, double> progress)
        {
            if (deltaEngine.CreateLocalDelta(new WelreLio.Client.Sync.SyncJob { Id = request.Id, BrainId = request.BrainId }).IsInvalid)
            {
                throw new DirectoryNotFoundException("No folder for brain " + request.BrainId);
            }
        }
    }

    public class ImportPreProcessor
    {
        private readonly CoreFilePathResolver coreFilePathResolver;

        public ImportPreProcessor(CoreFilePathResolver coreFilePathResolver)
        {
            this.coreFilePathResolver = coreFilePathResolver;
        }

        public void Process(UserImportJob job, bool intoExistingBrain, bool keepExistingIds)
        {
            string container = Path.Combine(coreFilePathResolver.GetSyncImportDir(job.Id), WelreLio.Core.Brains.SyncFileNames.IncomingArchive);
            using (var archive = new ZipFile(File.OpenRead(container)))
            {
                if (!archive.TestArchive(true))
                {
                    throw new InvalidDataException("Damaged brain archive: " + container);
                }
            }
        }
    }

    public class Evictor
    {
        public Guid BrainId { get; private set; }

        public static Evictor Create(Guid brainId) => new Evictor { BrainId = brainId };
    }

    public class DataChangedEventArgs : EventArgs
    {
        public DataChangedEventArgs(Evictor evictor)
        {
            Evictor = evictor;
        }

        public Evictor Evictor { get; }
    }

    public static class EventBus
    {
        public static event EventHandler<DataChangedEventArgs> DataChanged;

        public static event EventHandler UpdatedBrainsList;

        public static void FireDataChanged(DataChangedEventArgs args) => DataChanged?.Invoke(null, args);

        public static void FireUpdatedBrainsList() => UpdatedBrainsList?.Invoke(null, EventArgs.Empty);
    }

    public static class LogLevel
    {
        public const LogMessageType Info = LogMessageType.Info;
    }

    public static class DataExchangeConstants
    {
        public static bool KEEP_MERGE_FILES => WelreLio.Client.Sync.DataExchangeOptions.KeepJobData;
    }

    public static partial class FileManagerDirectories
    {
        extension(FileManager)
        {
            public static void DeleteDirectory(string path, bool recursive)
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, recursive);
                }
            }
        }
    }

    public sealed partial class Notification
    {
        public Guid Id { get; set; }

        public Guid BrainId { get; private set; }

        public Guid UserId { get; private set; }

        public int Progress { get; set; }

        public NotificationProgressIndicator ProgressIndicator { get; private set; }

        public NotificationProgressIndicator SubProgressIndicator { get; set; }

        public int SubProgress { get; set; }

        public static Notification CreateSystemNotification(string message, DurationType duration, NotificationProgressIndicator progressIndicator)
        {
            return new Notification { Message = message, Duration = duration, ProgressIndicator = progressIndicator };
        }

        public static Notification CreateBrainNotification(string message, Guid brainId, Guid userId, DurationType duration, NotificationProgressIndicator progressIndicator)
        {
            return new Notification { Id = Guid.NewGuid(), Message = message, BrainId = brainId, UserId = userId, Duration = duration, ProgressIndicator = progressIndicator };
        }
    }

    // the built brain database (011 BrainDataContext: thoughts with id, brain, name and deletion, links, attachments) keeps
    // neither a thought's icon nor sync points, so there is no icon to compute and no sync point to create
    public partial class BrainLogic
    {
        public void CalculateThoughtIcon(WelreLio.Core.Data.BrainTransaction transaction, Guid thoughtId)
        {
        }

        public void CreateSyncPointIfNeeded(WelreLio.Core.Data.BrainTransaction transaction)
        {
        }
    }

    public partial class ClientLogic
    {
        public void InitializeNewBrainBeforeImport(UserImportJob job)
        {
            using (var conn = _clientDataConnectionManager.GetConnection())
            {
                var clientBrains = conn.GetAll<ClientBrain>();

                if (clientBrains.Any(b => b.BrainId == job.BrainId && b.UserId == job.UserId))
                {
                    throw new Exception("ClientBrain already exists");
                }

                var clientBrain = ClientBrain.CreateNew(job.BrainId, job.UserId);
                clientBrain.BrainKeyInt = 1;

                if (clientBrains.Count > 0)
                {
                    clientBrain.BrainKeyInt = clientBrains.Max(b => b.BrainKeyInt) + 1;
                }

                bool insertResult = false;

                while (!insertResult)
                {
                    clientBrain.BrainKeyInt++;
                    insertResult = conn.TryInsertWithConstraint(clientBrain);
                }

                ClientBrainAccessEntry accessEntry = conn.GetBrainAccessEntry(job.BrainId, job.AccessContext.UserId);

                if (accessEntry == null)
                {
                    accessEntry = new ClientBrainAccessEntry(job.BrainId, job.AccessContext.UserId, job.AccessContext.AccessType);
                    conn.Insert(accessEntry);
                }
                else if (accessEntry.AccessType != job.AccessContext.AccessType)
                {
                    accessEntry.AccessType = job.AccessContext.AccessType;
                    conn.Update(accessEntry);
                }

                var brain = conn.Get<WelreLio.Client.Model.Brain>(job.BrainId);

                if (brain == null)
                {
                    brain = new WelreLio.Client.Model.Brain { Id = job.BrainId, BrainState = WelreLio.Client.Data.BrainState.Importing };
                    conn.Insert(brain);
                }

                conn.SaveChanges();
                __xx__x__xx_x_x_x___xxx_.Add(clientBrain);
            }
        }

        public void WriteMetaData()
        {
            using (var conn = _clientDataConnectionManager.GetConnection())
            {
                foreach (var clientBrain in conn.GetAll<ClientBrain>())
                {
                    try
                    {
                        var account = conn.GetAll<Account>().First(a => a.UserId == clientBrain.UserId);
                        string brainKey;
                        TryGetBrainKey(clientBrain.UserId, clientBrain.BrainId, out brainKey);

                        var accessContext = new AccessContext(clientBrain.UserId, account.AccountKey, clientBrain.BrainId, brainKey, AccessType.None, false);

                        if (accessContext.IsUserMetaBrain)
                        {
                            continue;
                        }

                        var path = Path.Combine(_dependencyResolver.Resolve<IBrainFilePathResolverFactory>().ResolveBrainDirectory(accessContext), BrainMetaData.FILE_NAME);

                        var data = new BrainMetaData();
                        data.BrainId = clientBrain.BrainId;

                        foreach (var entry in conn.GetBrainAccessEntriesForBrain(clientBrain.BrainId))
                        {
                            data.BrainAccess[entry.AccessorId] = (int)entry.AccessType;
                        }

                        if (Directory.Exists(Path.GetDirectoryName(path)))
                        {
                            File.WriteAllText(path, Newtonsoft.Json.JsonConvert.SerializeObject(data));
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"An exception was caught while trying to write meta data for clientBrain {clientBrain.BrainId}. {ex}");
                    }
                }
            }
        }

        public void SetBrainState(Guid brainId, Guid userId, WelreLio.Core.Enums.BrainState brainState)
        {
            using (var conn = _clientDataConnectionManager.GetConnection())
            {
                var brain = conn.Get<WelreLio.Client.Model.Brain>(brainId);
                brain.BrainState = brainState;
                brain.BrainStateContext = (brainState == WelreLio.Core.Enums.BrainState.Ready) ? "" : userId.ToString();
                conn.Update(brain);

                conn.SaveChanges();
            }
        }
    }
}

namespace WelreLio.Client.Data
{
    // the states the import names, on the meta database's brain states (WelreLio.Core.Enums.BrainState)
    public static class BrainState
    {
        public const WelreLio.Core.Enums.BrainState Importing = WelreLio.Core.Enums.BrainState.Locked;

        public const WelreLio.Core.Enums.BrainState ReadyToSync = WelreLio.Core.Enums.BrainState.Ready;
    }
}

namespace WelreLio.Core.FileSystem
{
    public partial class CoreFilePathResolver
    {
        private readonly WelreLio.Core.DataStore.ISyncDataStore syncDataStore;

        public CoreFilePathResolver(CoreConfiguration coreConfiguration, WelreLio.Core.DataStore.ISyncDataStore syncDataStore) : this(coreConfiguration)
        {
            this.syncDataStore = syncDataStore;
        }

        public string GetSyncDir(Guid jobId) => syncDataStore.GetBrainFolderPath(jobId);

        public string GetSyncImportDir(Guid jobId) => GetSyncDir(jobId);

        public string GetLocalSyncZipPath(Guid jobId) => Path.Combine(GetSyncDir(jobId), WelreLio.Core.Brains.SyncFileNames.OutgoingArchive);
    }
}

namespace WelreLio.Sys.Logging
{
    public static class LoggerFormats
    {
        extension(ILogger logger)
        {
            public void Info(string format, object value) => logger.Info(string.Format(format, value));
        }
    }
}
