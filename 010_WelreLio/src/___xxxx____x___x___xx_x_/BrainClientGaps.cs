// Gap: the types the brain client _____xxx__x_x____x___x_ and its base ___x__x_x____xxxx__x_xxx (.cs, .3, .4, .6 and the
// long-named partial) use and no file declares under any name, in the namespaces those files name. What each does is
// worked out from the callers and from the readable versions of the same files (Client/WelreLioClient.cs,
// Client/BrainContext.cs, Sync/ThoughtServiceBase.3.cs and ThoughtServiceBase_partial.cs; all unbuilt). The results
// derive from the built WelreLio.CommonCore.Results.ResultBase, whose Failure, IsSuccess, HasFailed and ConvertTo the
// files call under other names. The brain operations (ClientBrainOperations, BrainOperations of the readable client) work
// on the built brain database (011 BrainDataContext: its thought rows, attachments, links, brain settings and brain
// users); built classes the files name under other names are joined here (the thought, link and search result, the
// attachment's hidden flag, the access context's user, the short id, the note file names, the data folder).
using System;
using System.Collections.Generic;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx
{
    // Result<T> of the readable client: a value or the errors.
    public class ClientValueResult<T> : WelreLio.CommonCore.Results.ResultBase<ClientValueResult<T>>
    {
        public T Item { get; set; }

        public static ClientValueResult<T> Success(T item)
        {
            return new ClientValueResult<T> { Item = item };
        }
    }

    // ThoughtResult of the readable client: the attachments an operation on a thought gives back.
    public class ClientThoughtResult : WelreLio.CommonCore.Results.ResultBase<ClientThoughtResult>
    {
        public AttachmentsData Data { get; set; } = new AttachmentsData();

        // FromAttachments
        public static ClientThoughtResult FromAttachments(List<WelreLio.Core.Model.Attachment> attachments)
        {
            return new ClientThoughtResult { Data = new AttachmentsData { Attachments = attachments } };
        }

        public sealed class AttachmentsData
        {
            public List<WelreLio.Core.Model.Attachment> Attachments { get; set; }
        }
    }

    // OperationResult of the readable client.
    public class ClientOperationResult : WelreLio.CommonCore.Results.ResultBase<ClientOperationResult>
    {
    }

    // The note read for a thought (its NoteType is Markdown or Html).
    public class NoteResult : WelreLio.CommonCore.Results.ResultBase<NoteResult>
    {
        public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind NoteType { get; set; }

        public string Notes { get; set; }
    }

    // ThoughtRecord of the readable ThoughtServiceBase: a thought looked up.
    public class ThoughtRecord : WelreLio.CommonCore.Results.ResultBase<ThoughtRecord>
    {
        public WelreLio.Core.Model.Thought Thought { get; set; }
    }

    // SyncEvent of the readable client: a change the sync hands on, with the source it touched.
    public class SyncEvent
    {
        public SourceData Data { get; set; } = new SourceData();

        public sealed class SourceData
        {
            // The id of the source (thought or brain) the change is about.
            public Guid? SourceId { get; set; }
        }
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_
{
    // ImportKind of the readable client: what an import item is.
    public enum ImportKind
    {
        File,
        Folder,
        Url,
    }

    // PathStatus of the readable client: whether a file or folder can be used as asked, or another program holds it.
    public enum PathStatus
    {
        Unlocked,
        Locked,
    }

    // CopyMode of the readable client: how a file is taken into the brain.
    public enum CopyMode
    {
        Copy,
    }

    // The note formats. The base's note reader (the long-named partial) names five more: an older format it reads as
    // __x__x_xxxx__xx_x__x, two it converts to text (_x_xx__x___x_ and __x__x_xxxx__xx_x__x), one it takes as plain text
    // (_xxx_x__x__x___x_, also the note file's default name) and one it refuses; its .3.cs names Markdown by the name
    // the readable Client/BrainContext.3.cs gives it (GetNotesFileName(NoteType.Markdown)).
    public enum NoteKind
    {
        Html,
        Markdown,
        __xx___xxxx__x_x__x_x_x,
        __x__x_xxxx__xx_x__x,
        _x_xx__x___x_,
        _xxx_x__x__x___x_,
        _xx_x_xx__x___x__xx__x,
        ____x_xx___xx_x___ = Markdown,
    }

    // UpgradePrompt of the readable client: the feature an upgrade offer is about.
    public enum __x___x__x_x__x__x_
    {
        AttachmentLimit,
        FileAttachments,
        MultipleAttachments,
    }

    // SearchableEntityKind of the readable client: the kind of a searchable entity, numbered as the searcher's index
    // stores a document's kind (012's built documents half: 2 a thought, 3 a link, 4 an attachment; 012's search halves
    // read Thing as the attachment kind); the index stores no calendar event, whose number is chosen apart from those.
    public enum ClientSearchableEntityKind
    {
        Thought = 2,
        Link = 3,
        Thing = 4,
        CalendarEvent = 5,
        // EntityType.Thought where the readable Client/BrainContext.2.cs clears a thought's notes indicator.
        __xx___xxxx__x_x__x_x_x = Thought,
    }

    // The kind of the built SearchableEntityType under this kind (none for the kinds it has no counterpart of).
    public static class SearchableEntityKinds
    {
        public static ClientSearchableEntityKind FromEntityType(
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType entityType)
        {
            switch (entityType)
            {
                case WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.Thought:
                    return ClientSearchableEntityKind.Thought;
                case WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.Link:
                    return ClientSearchableEntityKind.Link;
                case WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.Attachment:
                    return ClientSearchableEntityKind.Thing;
                case WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.CalendarEvent:
                    return ClientSearchableEntityKind.CalendarEvent;
                default:
                    return default;
            }
        }
    }

    // The search mode the searcher takes (SearchMode of the readable ThoughtServiceBase_partial.cs): a full search, a
    // search of thoughts only, or of thoughts' names only. The base's .4.cs names the full search Default and the names-only
    // search Exact (Full and NamesOnly where the readable copy calls them), 012's searcher halves Standard and
    // ThoughtNamesOnly.
    public enum ThoughtSearchMode
    {
        Standard,
        ThoughtsOnly,
        ThoughtNamesOnly,
        Default = Standard,
        Exact = ThoughtNamesOnly,
    }

    public class ClientBrainUser
    {
    }

    // The searchable entity of the base's search (.3.cs, .4.cs): the built searchable entity (its thoughts and links
    // found by the searcher), its kind read under the kind the base compares.
    public interface ISearchableEntity : WelreLio.Core.Model.ISearchableEntity
    {
        // SearchableEntityType: the built kind under this kind.
        new ClientSearchableEntityKind SearchableEntityType =>
            SearchableEntityKinds.FromEntityType(((WelreLio.Core.Model.ISearchableEntity)this).SearchableEntityType);
    }

    // An entity with an id (the client casts a thought to it for its Id).
    public interface IIdEntity
    {
        Guid Id { get; }
    }

    // An entity of a brain (the client casts a thought to it for its BrainId).
    public interface IBrainEntity
    {
        Guid BrainId { get; }
    }

    // The link between two thoughts as the base's search reads it (the built Link).
    public interface ILink : ISearchableEntity, IIdEntity
    {
        Guid ThoughtIdA { get; }

        Guid ThoughtIdB { get; }

        string Name { get; }

        // Name
        string ___xx_x__xxxxxx_xxxxxxx => Name;
    }

    // MatchField of the readable ThoughtServiceBase_partial.cs: the field a search hit matched on, by the number of the
    // built search result's match field.
    public enum SearchMatchField
    {
        Thought,
        NoteInfo,
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    // The client state a session holds.
    public class __x_x_x_xxx_x__xxx__xx
    {
    }

    // UserInteraction of the readable client: the messages and questions to the user; the platform answers them.
    public interface IUserInteraction
    {
        // ShowMessage: a message with a title, and the buttons it offers.
        void __x__xxx_xx___xx___x____(string title, string message, string[] buttons = null);

        // Ask: the answer the user picks among the given ones.
        string _x___xx_xx____x____x_(string title, string question, string[] answers);

        // ShowUpgradePrompt: the offer to upgrade, for the feature the user reached the limit of.
        void ShowUpgradePrompt(WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x__x_x__x__x_ prompt);

        // ShowNotification: a notice shown to the user without a question (015 hands its notices to the desktop's
        // dialogs the same way).
        void ShowNotification(Notice notification);
    }

    // A notice to the user: its text, the brain (or other source) it is about, its kind and how it is shown; made by
    // the client when a search finds no path between two thoughts (Information) or an attachment cannot be placed
    // (Warning).
    public class Notice
    {
        // The notice's kind.
        public enum NoticeKind
        {
            Information,
            Warning,
        }

        public string Message { get; private set; }

        public string Source { get; private set; }

        public NoticeKind Kind { get; private set; }

        public NoticeOptions Options { get; private set; }

        // Create
        public static Notice Create(string message, string source,
            NoticeKind kind, NoticeOptions options)
        {
            return new Notice { Message = message, Source = source, Kind = kind, Options = options };
        }
    }

    // How a notice is shown: none of the extras.
    [Flags]
    public enum NoticeOptions
    {
        None = 0,
    }

    // The client's link texts and note text: the address prefix of a thought link within the open brain (the brain link
    // scheme, hidden text left unset as in WelreLio.Core.LinkConstants) and a note's text as it is read.
    public static class __xxxx_xx______xx___x_x
    {
        public static string BrainUrlScheme => WelreLio.Core.LinkConstants.BrainUrlScheme;

        // UpdateNotesFormat of the readable Client/BrainContext.3.cs (CoreUtilities.UpdateNotesFormat, declared nowhere): no
        // older note format is known to this build, so a note's text is handed on as read (none read is empty).
        public static string UpdateNotesFormat(string notes)
        {
            return notes ?? string.Empty;
        }
    }
}

namespace WelreLio._x_xxxx___xx_xx_xx_x_
{
    // The short form of an id in a thought's address (the 22-character URL-safe base64 of its bytes, as the built
    // WelreLio.Sys.ShortGuidExtensions.ToShortGuid gives it).
    public static class GuidHelpers
    {
        public static string ToShortGuid(Guid id)
        {
            return WelreLio.Sys.ShortGuidExtensions.ToShortGuid(id);
        }
    }

    // The path helpers the client calls: a free name beside a file or folder that is there already (MakeUnique of the
    // readable client, the built BrainFileUtility.GetUniquePath).
    public static partial class __x_x_x__xx_____xxxx_x_x
    {
        // MakeUnique
        public static string MakeUnique(string path)
        {
            return WelreLio.Core.Files.BrainFileUtility.GetUniquePath(path);
        }

        // RandomString (RandomText.Create(3, 7) and StringUtil.RandomString(3, 7) of the readable versions, which hand it
        // the same lengths): lower-case letters, as many as a length drawn between the two.
        public static string RandomString(int minimumLength, int maximumLength)
        {
            var length = Random.Shared.Next(minimumLength, maximumLength + 1);
            var letters = new char[length];
            for (var index = 0; index < length; index++)
            {
                letters[index] = (char)('a' + Random.Shared.Next(26));
            }

            return new string(letters);
        }
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x
{
    // The file helpers the client calls when the user replaces a file or folder of the brain (TryDeleteFile and
    // TryDeleteDirectory of the readable client): false where it could not be removed; a folder removed with its
    // content when asked.
    public partial class FileUtils
    {
        // TryDeleteFile
        public static bool TryDeleteFile(string path)
        {
            try
            {
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.SetAttributes(path, System.IO.FileAttributes.Normal);
                    System.IO.File.Delete(path);
                }

                return !System.IO.File.Exists(path);
            }
            catch (Exception exception) when (exception is System.IO.IOException || exception is UnauthorizedAccessException)
            {
                return false;
            }
        }

        // TryDeleteDirectory
        public static bool TryDeleteDirectory(string path, bool recursive)
        {
            try
            {
                if (System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.Delete(path, recursive);
                }

                return !System.IO.Directory.Exists(path);
            }
            catch (Exception exception) when (exception is System.IO.IOException || exception is UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_
{
    // ImportContext of the readable client: what an import item gets ready for (TryPrepare).
    public enum ImportContext
    {
        ImportAttachments,
    }

    // ImportWarning of the readable client: what an import request found while reading its paths.
    public enum ImportWarning
    {
        DuplicateItems,
        InaccessibleItems,
        PathTooLong,
    }

    // An open brain context as the registry keeps it (the brain client's base, by its InstanceId).
    public interface IOpenBrainContext
    {
        Guid InstanceId { get; }
    }

    // The registry of open brain contexts (RegisterBrainContext/UnregisterBrainContext of the readable BrainDataManager,
    // which keys them by their context id, here the base's InstanceId); the client's registration registers it as a
    // singleton, the base registers each context it makes.
    public class BrainContextRegistry
    {
        private readonly System.Collections.Concurrent.ConcurrentDictionary<Guid, IOpenBrainContext> contexts =
            new System.Collections.Concurrent.ConcurrentDictionary<Guid, IOpenBrainContext>();

        // RegisterBrainContext
        public void RegisterBrainContext(IOpenBrainContext context)
        {
            contexts.TryAdd(context.InstanceId, context);
        }

        // UnregisterBrainContext; the readable one also makes a sync point for the last context of a brain when asked
        // (the second argument), which this family's contexts do not offer.
        public void UnregisterBrainContext(IOpenBrainContext context, bool shouldCreateSyncPoint)
        {
            if (context == null)
            {
                return;
            }

            contexts.TryRemove(context.InstanceId, out _);
        }
    }

    // AttachmentChange of the readable client: what happened to the attachments an item event names.
    public enum AttachmentChange
    {
        AttachmentsAdded,
    }

    // ThoughtSelection of the readable client: the thought the client has active.
    public class ActiveThoughtSelection
    {
        private Guid? activeId;

        // SetActive
        public void SetActive(Guid thoughtId)
        {
            activeId = thoughtId;
        }

        // GetActiveId
        public Guid? GetActiveId()
        {
            return activeId;
        }
    }

    public interface ___xx___xxxxx_xxx_x_x
    {
    }

    // The session of an open brain: the brain and the client state.
    // It keeps the attachments read for the brain, by id and by the source they belong to, so the base reads each once.
    public class OpenBrainSession
    {
        private readonly Dictionary<Guid, WelreLio.Core.Model.Attachment> attachmentsById =
            new Dictionary<Guid, WelreLio.Core.Model.Attachment>();

        private readonly Dictionary<Guid, List<WelreLio.Core.Model.Attachment>> attachmentsBySource =
            new Dictionary<Guid, List<WelreLio.Core.Model.Attachment>>();

        public OpenBrainInfo Brain { get; set; }

        public WelreLio._xxxxxx__x_xxxxx__xxx__.__x_x_x_xxx_x__xxx__xx ClientState { get; set; }

        // The brain's thoughts the session has read (the base's snapshot), those changed and not yet stored (its pending
        // changes) and the links it has read.
        public WelreLio.___xxxx____x___x___xx_x_.ThoughtSnapshot Snapshot { get; } =
            new WelreLio.___xxxx____x___x___xx_x_.ThoughtSnapshot();

        public WelreLio.___xxxx____x___x___xx_x_.PendingThoughtChanges Pending { get; } =
            new WelreLio.___xxxx____x___x___xx_x_.PendingThoughtChanges();

        // Links
        public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.BrainItemSet<
            WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink> Links { get; } =
            new WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.BrainItemSet<
                WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink>();

        // The attachment kept under its id, or null.
        public WelreLio.Core.Model.Attachment GetAttachment(Guid attachmentId)
        {
            lock (attachmentsById)
            {
                return attachmentsById.TryGetValue(attachmentId, out var attachment) ? attachment : null;
            }
        }

        // Keeps an attachment under its id.
        public void KeepAttachment(WelreLio.Core.Model.Attachment attachment)
        {
            if (attachment == null)
            {
                return;
            }

            lock (attachmentsById)
            {
                attachmentsById[attachment.Id] = attachment;
            }
        }

        // The attachments kept for a source (null when none were kept).
        public void GetSourceAttachments(Guid sourceId, out List<WelreLio.Core.Model.Attachment> attachments)
        {
            lock (attachmentsBySource)
            {
                attachmentsBySource.TryGetValue(sourceId, out attachments);
            }
        }

        // Keeps a source's attachments, each also under its id.
        public void KeepSourceAttachments(Guid sourceId, List<WelreLio.Core.Model.Attachment> attachments)
        {
            lock (attachmentsBySource)
            {
                attachmentsBySource[sourceId] = attachments;
            }

            foreach (var attachment in attachments)
            {
                KeepAttachment(attachment);
            }
        }
    }

    // AttachmentWriteScheduler of the readable client (its Schedule): the write of a source's attachments scheduled for the
    // brain the access context opens.
    public interface AttachmentWriteScheduler
    {
        void __x___x__xx__x_x_xxxx___(Guid sourceId, WelreLio.Core.Model.Attachment.SourceKind sourceType,
            WelreLio.Core.Model.AccessContext accessContext);
    }

    // BrainWatcher of the readable client (Start): what the client holds while a brain is open, the brain and the client
    // state for it.
    public static class BrainWatcher
    {
        // Start
        public static OpenBrainSession Start(OpenBrainInfo brain)
        {
            return new OpenBrainSession
            {
                Brain = brain,
                ClientState = new WelreLio._xxxxxx__x_xxxxx__xxx__.__x_x_x_xxx_x__xxx__xx(),
            };
        }
    }

    // The attachment watcher of the readable client is the file-system event processor the base takes: its Suspend is the
    // processor's SetPending (the events of the client's own file changes held back until the handle is disposed).
    // The thought (Item of the readable client) is the built WelreLio.Core.Model.Thought, which 014's
    // ScrambledThoughtNames.cs names __x___x_x_xxx_x_xx_x; the client and its base read its name and id under these names.
    public static class ThoughtClientNames
    {
        extension(WelreLio.Core.Model.Thought thought)
        {
            // Name
            public string ___xx_x__xxxxxx_xxxxxxx => thought.Name;

            // ThoughtId: the thought's id, none without a thought.
            public Guid? __x_xxx_x__xxx_xxx__x__ => thought?.Id;
        }
    }

    public static class AttachmentWatcherNames
    {
        // Suspend
        public static IDisposable _xx_x_xx__xx____x___xxx_(this WelreLio.Client.IFileSystemEventProcessor processor,
            Tuple<Guid, Guid> originClientInfoTokenAndId)
        {
            return processor.SetPending(originClientInfoTokenAndId);
        }
    }

    // ConflictResolution of the readable client: what an import does with a name already there (the readable
    // ThoughtServiceBase_partial.cs names the last ImportBehavior.Attach).
    public enum ImportConflictResolution
    {
        Ask,
        Replace,
        KeepBoth,
        Skip,
        ___xxx_x_x_xx_x_________,
    }

    // An attachment looked up by id for the base (the record, none when it is not there).
    public class AttachmentLookup
    {
        public WelreLio.Core.Model.Attachment Attachment { get; set; }
    }

    // AttachmentInfo of the readable client: an attachment with the path of its file ("" where it has none, as for a
    // brain kept only in the cloud).
    public class AttachmentFileInfo
    {
        private readonly WelreLio.Core.Model.Attachment attachment;

        public AttachmentFileInfo(WelreLio.Core.Model.Attachment attachment, string filePath)
        {
            this.attachment = attachment;
            FilePath = filePath;
        }

        // FilePath
        public string FilePath { get; }

        // AttachmentId
        public Guid AttachmentId => attachment.Id;

        // Type
        public WelreLio.Core.Model.AttachmentType Type => attachment.Type;

        // Name
        public string Name => attachment.Name;

        // Location
        public string Location => attachment.Location;
    }

    // ExtendedBrainInfo of the readable BrainContext: the open brain.
    public class OpenBrainInfo
    {
        // Id
        public Guid Id { get; set; }

        // Name
        public string Name { get; set; }

        // UserId: the user the brain is open for.
        public Guid UserId { get; set; }

        // The brain's user record the client stores when it opens a brain it may write (the base's long-named partial
        // stores it as the built BrainUser).
        public WelreLio.Core.Model.BrainUser BrainUser { get; set; }

        // The home thought's id.
        public Guid HomeThoughtId { get; set; }

        // IsCloudOnly: the brain has no local folder, so its attachments have no local path.
        public bool IsCloudOnly { get; set; }

        // PathResolver: where the brain's thoughts and attachments lie.
        public WelreLio.Core.IO.BrainFilePathResolver PathResolver { get; set; }

        // AccessContext: who opens the brain and what they may do there.
        public WelreLio.Core.Model.AccessContext AccessContext { get; set; }

        // BrainOperations: the brain's records on its data store.
        public WelreLio.___xxxx____x___x___xx_x_._x__x____x__xxx_xx__.ClientBrainOperations BrainOperations { get; set; }
    }

    public delegate void UpdateTabNameHandler(string name);

    public delegate void UpdateTabBrainStatusHandler(OpenBrainInfo brain);
}

namespace WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_
{
    // The attachment services the client takes.
    public interface IAttachmentServices
    {
    }

    // ImportTarget of the readable client: the thought (or other source) an import goes to.
    public class ImportTarget
    {
        // ThoughtId
        public Guid ThoughtId { get; set; }

        // SourceType
        public WelreLio.Core.Model.Attachment.SourceKind SourceType { get; set; }
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_._x__x____x__xxx_xx__
{
    using System.IO;
    using System.Linq;
    using WelreLio.Core.Model;
    using WelreLio.Data.Sqlite;
    using ThoughtResult = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientThoughtResult;
    using OperationResult = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientOperationResult;

    // BrainOperations of the readable client: a brain's records read and written on its data store, the built brain
    // database (011 BrainDataContext, opened for the brain by the registered brain data manager, one context per
    // operation), the files of its internal attachments placed by the brain's path resolver. Only the operations the
    // client's import, attachment, copy and delete paths call are here.
    public partial class ClientBrainOperations
    {
        private readonly WelreLio.Core.Data.IBrainDataConnectionManager connectionManager;
        private readonly WelreLio.Core.IO.BrainFilePathResolver pathResolver;

        public ClientBrainOperations(WelreLio.Core.Data.IBrainDataConnectionManager connectionManager,
            WelreLio.Core.IO.BrainFilePathResolver pathResolver)
        {
            this.connectionManager = connectionManager;
            this.pathResolver = pathResolver;
        }

        private BrainDataContext Open(Guid brainId)
        {
            return connectionManager.CreateContext(new BrainDescriptor { Id = brainId });
        }

        // GetAttachments: the attachments of a thought, link or the brain itself.
        public ThoughtResult GetAttachments(Guid brainId, Guid sourceId, Attachment.SourceKind sourceType)
        {
            using (var context = Open(brainId))
            {
                return ThoughtResult.FromAttachments(context.Set<Attachment>()
                    .Where(attachment => attachment.SourceId == sourceId && attachment.SourceType == sourceType)
                    .OrderBy(attachment => attachment.Position)
                    .ToList());
            }
        }

        // GetThoughtAttachments
        public ThoughtResult GetThoughtAttachments(Guid brainId, Guid sourceId, Attachment.SourceKind sourceType)
        {
            return GetAttachments(brainId, sourceId, sourceType);
        }

        // GetMinPosition: the lowest position among a source's attachments (0 with none), so a new one goes before them.
        public WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<double> GetMinPosition(
            Guid brainId, Guid sourceId, Attachment.SourceKind sourceType)
        {
            var attachments = GetAttachments(brainId, sourceId, sourceType).Data.Attachments;
            return WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<double>.Success(
                attachments.Count == 0 ? 0d : attachments.Min(attachment => attachment.Position));
        }

        // CreateAttachment: the record stored; with writeFile, an internal file's content (or an internal folder) is put
        // in its place in the brain first. How it was taken in (a copy, a move) is the caller's: a move's source is
        // removed by the caller once the attachment stands.
        public ThoughtResult CreateAttachment(Guid brainId, Attachment attachment, bool writeFile,
            WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource source, Stream content, string sourcePath)
        {
            if (writeFile && attachment.IsStoredInSubfolder)
            {
                var path = pathResolver.GetAttachmentPath(attachment);
                if (content != null)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    using (var target = File.Create(path))
                    {
                        content.CopyTo(target);
                    }

                    attachment.DataLength = new FileInfo(path).Length;
                }
                else
                {
                    Directory.CreateDirectory(path);
                }
            }

            using (var context = Open(brainId))
            {
                context.Set<Attachment>().Add(attachment);
                context.SaveChanges();
            }

            return ThoughtResult.FromAttachments(new List<Attachment> { attachment });
        }

        // AddAttachmentRecord: the record of a file that already lies in the brain (a note's copied image), under the id
        // its file name carries; refused when the file is not there.
        public ThoughtResult AddAttachmentRecord(Guid brainId, Guid sourceId, Attachment.SourceKind sourceType, string path,
            Guid attachmentId, AttachmentType type)
        {
            if (!File.Exists(path))
            {
                return ThoughtResult.Failure("The attachment file is missing: " + path);
            }

            var info = new FileInfo(path);
            var position = GetMinPosition(brainId, sourceId, sourceType).Item - 1d;
            var attachment = new Attachment(brainId, sourceId, sourceType, info.Name, info.Name, info.Length,
                info.LastWriteTimeUtc, type, position) { Id = attachmentId };
            return CreateAttachment(brainId, attachment, false, default, null, path);
        }

        // GetAttachment: the attachment with the id (none found: no attachments).
        public ThoughtResult GetAttachment(Guid brainId, Guid attachmentId)
        {
            using (var context = Open(brainId))
            {
                var attachment = context.Set<Attachment>().Find(attachmentId);
                return ThoughtResult.FromAttachments(attachment == null
                    ? new List<Attachment>()
                    : new List<Attachment> { attachment });
            }
        }

        // GetAttachmentsByLocation: the brain's attachments of a kind at a location (a note file's name, say).
        public ThoughtResult GetAttachmentsByLocation(Guid brainId, AttachmentType type, string location)
        {
            using (var context = Open(brainId))
            {
                return ThoughtResult.FromAttachments(context.Set<Attachment>()
                    .Where(attachment => attachment.Type == type && attachment.Location == location)
                    .ToList());
            }
        }

        // CopyAttachmentFile: an attachment's file or folder copied from where it lies to the destination (which must
        // not be there yet); its record is the caller's. Refused with the reason when the copy fails.
        public ThoughtResult CopyAttachmentFile(Guid brainId, Guid attachmentId, string sourcePath, string destinationPath,
            WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.CopyMode mode)
        {
            try
            {
                if (Directory.Exists(sourcePath))
                {
                    CopyFolder(sourcePath, destinationPath);
                }
                else
                {
                    File.Copy(sourcePath, destinationPath, false);
                }
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                return ThoughtResult.Failure(exception.Message);
            }

            return GetAttachment(brainId, attachmentId);
        }

        private static void CopyFolder(string sourcePath, string destinationPath)
        {
            Directory.CreateDirectory(destinationPath);
            foreach (var file in Directory.EnumerateFiles(sourcePath))
            {
                File.Copy(file, Path.Combine(destinationPath, Path.GetFileName(file)), false);
            }

            foreach (var folder in Directory.EnumerateDirectories(sourcePath))
            {
                CopyFolder(folder, Path.Combine(destinationPath, Path.GetFileName(folder)));
            }
        }

        // DeleteAttachment: its record removed (its file is the caller's).
        public OperationResult DeleteAttachment(Guid brainId, Guid attachmentId)
        {
            using (var context = Open(brainId))
            {
                var attachment = context.Set<Attachment>().Find(attachmentId);
                if (attachment == null)
                {
                    return OperationResult.Failure("No attachment " + attachmentId);
                }

                context.Set<Attachment>().Remove(attachment);
                context.SaveChanges();
                return new OperationResult();
            }
        }

        // UpdateAttachmentFileInfo: an attachment's file changed on disk.
        public OperationResult UpdateAttachmentFileInfo(Guid brainId, Guid attachmentId, DateTime lastWriteTimeUtc, long length)
        {
            using (var context = Open(brainId))
            {
                var attachment = context.Set<Attachment>().Find(attachmentId);
                if (attachment == null)
                {
                    return OperationResult.Failure("No attachment " + attachmentId);
                }

                attachment.FileModificationDateTime = lastWriteTimeUtc;
                attachment.DataLength = length;
                context.SaveChanges();
                return new OperationResult();
            }
        }

        // DeleteThoughts: the thoughts marked deleted (the brain data manager purges them later).
        public OperationResult DeleteThoughts(Guid brainId, List<Guid> thoughtIds)
        {
            using (var context = Open(brainId))
            {
                var now = DateTime.UtcNow;
                foreach (var thought in context.Thoughts.Where(thought => thoughtIds.Contains(thought.Id)))
                {
                    thought.DeletedDateTime = now;
                }

                context.SaveChanges();
                return new OperationResult();
            }
        }
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_.__xxx___x_x_xxx__xx_x_xx_x
{
    // AttachmentsChangedEventArgs of the readable client: what changed (ChangeType) and the attachments it touched.
    public class AttachmentsChangedEventArgs : EventArgs
    {
        // ChangeType
        public WelreLio.___xxxx____x___x___xx_x_.AttachmentChange ChangeType { get; set; }

        // Attachments
        public List<WelreLio.Core.Model.Attachment> Attachments { get; set; }
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_.__x__x_xx__x___x_x__xx__
{
    using System.IO;
    using System.Linq;
    using ImportKind = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportKind;
    using ImportSource = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource;
    using CreationMode = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.CreationMode;

    // ThoughtAttachmentDestination of the readable client: an import into a thought (or other source) that is there
    // already, so no thought is made for it (as the built Client/AttachmentCreation/ExistingEntityAttachmentDestination.cs).
    public class ExistingThoughtImportTarget
    {
        public ExistingThoughtImportTarget(Guid thoughtId, WelreLio.Core.Model.Attachment.SourceKind sourceType)
        {
            ThoughtId = thoughtId;
            SourceType = sourceType;
        }

        // ThoughtId
        public Guid ThoughtId { get; }

        // SourceType
        public WelreLio.Core.Model.Attachment.SourceKind SourceType { get; }

        // IsNewThought: never, the thought is there.
        public bool IsNewThought => false;

        // ParentThoughtId: only a new thought has one.
        public Guid ParentThoughtId => throw new NotSupportedException();
    }

    // An item of an import request: a dropped file, folder or address, or a file or folder found inside a dropped folder
    // (IsNested), with the name and place it takes in the brain.
    public class ImportItem
    {
        // Kind
        public ImportKind Kind { get; set; }

        // Target
        public ExistingThoughtImportTarget Target { get; set; }

        // SourcePath
        public string SourcePath { get; set; }

        // LinkUrl: the address an Url item links to.
        public string LinkUrl { get; set; }

        // FileName
        public string FileName { get; set; }

        // RelativeName: its place under the thought's folder (a nested item's begins with the dropped folder's name).
        public string RelativeName { get; set; }

        // Title: the name shown for it.
        public string Title { get; set; }

        // Length of a file.
        public long Length { get; set; }

        // Last write time of a file (UTC).
        public DateTime? LastWriteTimeUtc { get; set; }

        // IsNested
        public bool IsNested { get; set; }

        // Exists: the file or folder is there and its place in the brain stays within the length the import allows.
        public bool Exists { get; set; }

        // Skipped
        public bool Skipped { get; set; }
    }

    // ImportRequest of the readable client: the dropped paths turned into items, each top-level path with its own target
    // and everything inside a dropped folder with its folder's target, the way each path is taken in (by the path, a nested
    // item by its folder's), and the warnings found on the way. Written after the built attachment creation group
    // (Client/AttachmentCreationOperationGroup.cs): a move that cannot be made becomes a copy and the user is told, a
    // linked folder is not walked, hidden entries are left out, a place longer than 150 characters is refused; a name
    // given for the import is the title of what was dropped.
    public class ImportRequest
    {
        private const int MaxRelativeNameLength = 150;

        private readonly List<ImportItem> items = new List<ImportItem>();
        private readonly HashSet<WelreLio.___xxxx____x___x___xx_x_.ImportWarning> warnings =
            new HashSet<WelreLio.___xxxx____x___x___xx_x_.ImportWarning>();

        public ImportRequest(IEnumerable<string> paths, Dictionary<string, ImportSource> operations,
            WelreLio.___xxxx____x___x___xx_x_.ImportConflictResolution conflictResolution,
            WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x._xxxxx_x__xx___xxxx_ fileSystem,
            WelreLio._xxxxxx__x_xxxxx__xxx__.IUserInteraction userInteraction,
            Func<ExistingThoughtImportTarget> destinationFactory, CreationMode creationMode,
            string proposedName, bool openAfterImport)
        {
            ConflictResolution = conflictResolution;
            LinkTarget = creationMode;
            Operations = new Dictionary<string, ImportSource>(operations);

            var seen = new HashSet<string>();
            foreach (var path in paths)
            {
                if (!seen.Add(path))
                {
                    warnings.Add(WelreLio.___xxxx____x___x___xx_x_.ImportWarning.DuplicateItems);
                    continue;
                }

                Operations.TryGetValue(path, out var operation);
                if (operation == ImportSource.Move && !CanMove(path))
                {
                    userInteraction?.__x__xxx_xx___xx___x____(Localization.GetText("Error.WarningTitle"),
                        Localization.GetText("Error.CopiedInsteadOfMovedFileMaybeLocked"));
                    operation = ImportSource.File;
                    Operations[path] = operation;
                }

                var target = destinationFactory();
                var root = CreateItem(path, target, false);
                if (proposedName != null)
                {
                    root.Title = proposedName;
                }

                items.Add(root);
                if (root.Kind != ImportKind.Folder || operation == ImportSource.Link || !root.Exists)
                {
                    continue;
                }

                var parent = new DirectoryInfo(path).Parent.FullName;
                var queue = new Queue<string>();
                queue.Enqueue(path);
                while (queue.Count > 0)
                {
                    var current = queue.Dequeue();
                    IEnumerable<string> entries;
                    try
                    {
                        entries = Directory.EnumerateFiles(current).Concat(Directory.EnumerateDirectories(current)).ToList();
                    }
                    catch (UnauthorizedAccessException)
                    {
                        warnings.Add(WelreLio.___xxxx____x___x___xx_x_.ImportWarning.InaccessibleItems);
                        continue;
                    }

                    foreach (var entry in entries)
                    {
                        if (Path.GetFileName(entry)[0] == '.')
                        {
                            continue;
                        }

                        var nested = CreateItem(entry, target, true);
                        nested.RelativeName = entry.Substring(parent.EndsWith(Path.DirectorySeparatorChar.ToString())
                            ? parent.Length
                            : parent.Length + 1).Replace('\\', '/');
                        nested.Exists = nested.RelativeName.Length <= MaxRelativeNameLength;
                        items.Add(nested);
                        Operations[entry] = operation;
                        if (nested.Kind == ImportKind.Folder)
                        {
                            queue.Enqueue(entry);
                        }
                    }
                }
            }

            if (items.Any(item => item.Kind != ImportKind.Url && !item.Exists))
            {
                warnings.Add(WelreLio.___xxxx____x___x___xx_x_.ImportWarning.PathTooLong);
            }
        }

        // Items
        public List<ImportItem> Items => items;

        // Operations: how each path is taken in.
        public Dictionary<string, ImportSource> Operations { get; }

        // Warnings
        public ICollection<WelreLio.___xxxx____x___x___xx_x_.ImportWarning> Warnings => warnings;

        // CanWrite: every file and folder is there and can be read, and none takes too long a place.
        public bool CanWrite =>
            !warnings.Contains(WelreLio.___xxxx____x___x___xx_x_.ImportWarning.PathTooLong) &&
            !warnings.Contains(WelreLio.___xxxx____x___x___xx_x_.ImportWarning.InaccessibleItems);

        // ConflictResolution
        public WelreLio.___xxxx____x___x___xx_x_.ImportConflictResolution ConflictResolution { get; }

        // LinkTarget: how the attachments are made.
        public CreationMode LinkTarget { get; }

        private static ImportItem CreateItem(string path, ExistingThoughtImportTarget target, bool nested)
        {
            var item = new ImportItem { Target = target, SourcePath = path, IsNested = nested };
            if (Directory.Exists(path))
            {
                item.Kind = ImportKind.Folder;
                item.FileName = new DirectoryInfo(path).Name;
                item.Exists = true;
            }
            else if (File.Exists(path))
            {
                var info = new FileInfo(path);
                item.Kind = ImportKind.File;
                item.FileName = info.Name;
                item.Length = info.Length;
                item.LastWriteTimeUtc = info.LastWriteTimeUtc;
                item.Exists = true;
            }
            else if (Uri.TryCreate(path, UriKind.Absolute, out var address) && !address.IsFile)
            {
                item.Kind = ImportKind.Url;
                item.FileName = path;
                item.LinkUrl = path;
            }
            else
            {
                item.Kind = ImportKind.File;
                item.FileName = Path.GetFileName(path);
            }

            item.RelativeName = item.FileName;
            item.Title = item.Kind == ImportKind.File
                ? Path.GetFileNameWithoutExtension(item.FileName)
                : item.FileName;
            return item;
        }

        private static bool CanMove(string path)
        {
            if (File.Exists(path))
            {
                return WelreLio.Core.CoreUtilities.CheckFileMoveOrDeleteState(path) == WelreLio.Core.MoveOrDeleteState.Ok;
            }

            return !Directory.Exists(path) ||
                   WelreLio.Core.CoreUtilities.CheckFolderMoveOrDeleteState(path, out _) == WelreLio.Core.MoveOrDeleteState.Ok;
        }
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxx____xx___x_______
{
    // The settings store the client takes; its ClearStack (the readable Client/BrainContext.cs clears the undo stack the
    // same way once a brain's minimum versions change, as they may change what the brain's records hold).
    public interface ISettingsStore
    {
        void _x_x___xx______(WelreLio.Core.Model.AccessContext accessContext);
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx
{
    // How an import makes its attachments: new ones, or one that replaces the attachment of the same name.
    public enum CreationMode
    {
        AddAttachment,
        AddOrUpdateAttachment,
        Replace,
    }

    // The thought filter the base's selection holds: the thought it has active.
    public class _x___x__xx_____x__x__xx_
    {
        public WelreLio.Core.Model.Thought _x______xxx__xxx_x_ { get; set; }
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_
{
    using WelreLio.Core.Model;

    // The access context's rights under the names the brain client and its base read them (the readable
    // ExtendedBrainInfo.AccessContext): writing (the built CanWrite) and Pro features (AllowPro); in the client's
    // namespace, where its files find them.
    public static class AccessContextClientNames
    {
        extension(AccessContext accessContext)
        {
            // CanWrite
            public bool ___x_x___xx__xx__xxxx_ => accessContext.CanWrite;

            // AllowPro
            public bool __xx_xxx__xxxxxxx___xx => accessContext.AllowPro;

            // UserId (Account.UserId of the readable ThoughtServiceBase_partial.cs)
            public Guid _x_x__x__x_______x__x__x => accessContext.UserId;
        }
    }
}

namespace WelreLio.Core.IO
{
    using System.IO;

    // The brain folder's resolver as the brain client asks it (GetThoughtFolder, GetAttachmentsFolder, GetNoteFolder and
    // GetNoteAttachmentsFolder of the readable client): a thought's folder is the brain file path of its id, and its
    // internal attachments, its note among them, lie in that folder's data folder, as GetAttachmentPath places them; the
    // files a note points at lie beside it.
    public sealed partial class BrainFilePathResolver
    {
        // GetThoughtFolder
        public string GetThoughtFolder(Guid sourceId)
        {
            return resolve(sourceId);
        }

        // GetAttachmentsFolder
        public string GetAttachmentsFolder(Guid sourceId)
        {
            return Path.Combine(resolve(sourceId), WelreLio.Core.Files.BrainFileUtility.DataFolderName);
        }

        // GetNoteFolder
        public string GetNoteFolder(Guid sourceId)
        {
            return GetAttachmentsFolder(sourceId);
        }

        // GetNoteAttachmentsFolder
        public string GetNoteAttachmentsFolder(Guid sourceId)
        {
            return GetNoteFolder(sourceId);
        }
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x
{
    // The note file's name for a note format (GetNotesFileName of the readable Client/BrainContext.3.cs): the built
    // WelreLio.Core.Notes.NoteFileNames, Markdown and plain text by their format, the others as a rich (HTML) note.
    public partial class FileUtils
    {
        public static string GetNotesFileName(WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind noteType)
        {
            switch (noteType)
            {
                case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind.Markdown:
                    return WelreLio.Core.Notes.NoteFileNames.GetFileName(WelreLio.Core.Model.NoteFormat.MarkdownText);
                case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind._xxx_x__x__x___x_:
                    return WelreLio.Core.Notes.NoteFileNames.GetFileName(WelreLio.Core.Model.NoteFormat.PlainText);
                default:
                    return WelreLio.Core.Notes.NoteFileNames.GetFileName(WelreLio.Core.Model.NoteFormat.Undefined);
            }
        }
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx
{
    // A set of a brain's items as the base reads them (its snapshot, its pending changes and the session's links):
    // added to, looked up by id, listed.
    public class BrainItemSet<T> where T : WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity
    {
        private readonly Dictionary<Guid, T> items = new Dictionary<Guid, T>();

        // Add: an item kept under its id (a later one replaces it).
        public void Add(T item)
        {
            lock (items)
            {
                items[item.Id] = item;
            }
        }

        // Contains
        public bool Contains(Guid id)
        {
            lock (items)
            {
                return items.ContainsKey(id);
            }
        }

        // Items
        public List<T> GetItems()
        {
            lock (items)
            {
                return new List<T>(items.Values);
            }
        }
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_
{
    using WelreLio.Core.Model;
    using WelreLio.Search;

    // The attachment under the names the client and its base read: IsHidden of the readable client and
    // AttachmentProviderBase.2.cs, an attachment not listed with a thought's attachments: its own note file (the base's
    // long-named partial reads a thought's note from its newest hidden attachment) and its icon.
    public static class AttachmentClientNames
    {
        extension(Attachment attachment)
        {
            // IsHidden
            public bool IsHidden => attachment.IsNoteAttachment || attachment.IsIcon;
        }
    }

    // The built search result (012 aliases the base's name for it to WelreLio.Search.SearchResult) under the names the
    // base's search reads (SearchableItem of the readable ThoughtServiceBase_partial.cs): its kind, entity id, entity,
    // match field and shown name; made from a searchable entity (FromEntity).
    public static class SearchResultClientNames
    {
        extension(SearchResult result)
        {
            // Kind: the entity kind of the built one.
            public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ClientSearchableEntityKind __x_x_x_x_xxx____xx_____ =>
                WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.SearchableEntityKinds.FromEntityType(result.EntityType);

            // IsExternal: a hit that names no entity of the brain (a text hit, its id empty), which the brain's records
            // cannot resolve.
            public bool ___xxxx_xxx____x__xx__x_ => result.Id == Guid.Empty;

            // EntityId
            public Guid _____x______xxxxxxx__xx_ => result.Id;

            // Entity
            public WelreLio.Core.Model.ISearchableEntity _x______xxxx_xxxx______x
            {
                get => result.Entity;
                set => result.Entity = value;
            }

            // MatchedOn: the built match field, by number.
            public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.SearchMatchField ______xxx_xx____xxx__ =>
                (WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.SearchMatchField)(int)result.MatchField;

            // DisplayName
            public string ____xxxxx____x__x__x_xxx
            {
                get => result.DisplayText;
                set => result.DisplayText = value;
            }

            // FromEntity
            public static SearchResult ___xxx___x_x___xxxx_xxxx(
                WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ISearchableEntity entity)
            {
                return SearchResult.FromEntity(entity);
            }
        }
    }
}

namespace WelreLio.Core.Model
{
    // The built thought and link under the entity, brain-entity, searchable-entity and link contracts the brain client and
    // its base cast them to (their Id, BrainId, ThoughtIdA, ThoughtIdB and Name are the built ones).
    public partial class Thought : WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ISearchableEntity,
        WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity,
        WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity
    {
    }

    public partial class Link : WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink,
        WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity,
        WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity
    {
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_._x__x____x__xxx_xx__
{
    using System.IO;
    using System.Linq;
    using WelreLio.Core.Model;
    using WelreLio.Data.Sqlite;
    using ThoughtResult = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientThoughtResult;
    using OperationResult = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientOperationResult;
    using ThoughtRecord = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ThoughtRecord;
    using NoteResult = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.NoteResult;
    using NoteKind = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind;

    // The brain operations the base's note, thought, setting and page paths call, on the same data store: a thought's
    // record is the brain database's thought row (its id, brain and name: the context maps no other column), given back
    // as the built Thought; a note is the note file in the thought's data folder with its note attachment record.
    public partial class ClientBrainOperations
    {
        private static Thought ToThought(BrainDataThought row)
        {
            return row == null ? null : new Thought { Id = row.Id, BrainId = row.BrainId, Name = row.Name };
        }

        // GetThought: a thought that is not deleted.
        public ThoughtRecord GetThought(Guid brainId, Guid thoughtId)
        {
            using (var context = Open(brainId))
            {
                var thought = ToThought(context.Thoughts.FirstOrDefault(row => row.Id == thoughtId && row.DeletedDateTime == null));
                return thought == null
                    ? ThoughtRecord.Failure("No thought " + thoughtId)
                    : new ThoughtRecord { Thought = thought };
            }
        }

        // GetThoughts: the thoughts with the ids that are there (forgotten ones are not told apart: the rows keep no
        // forgotten date).
        public WelreLio.Core.Responses.ThoughtsResult GetThoughts(Guid brainId, IEnumerable<Guid> thoughtIds, bool includeForgotten)
        {
            var ids = new HashSet<Guid>(thoughtIds);
            using (var context = Open(brainId))
            {
                return WelreLio.Core.Responses.ThoughtsResult.Create(context.Thoughts
                    .Where(row => ids.Contains(row.Id) && row.DeletedDateTime == null)
                    .AsEnumerable()
                    .Select(ToThought)
                    .ToList());
            }
        }

        // GetThoughtByName (GetThoughtByName): the first thought of the brain with the name, whatever its case (the
        // rows keep no forgotten date or access type, so the two switches select nothing more).
        public ThoughtRecord GetThoughtByName(Guid brainId, string name, bool includeForgotten, bool excludePrivate)
        {
            return ThoughtByName(brainId, brainId, name);
        }

        private ThoughtRecord ThoughtByName(Guid brainId, Guid ownerBrainId, string name)
        {
            using (var context = Open(brainId))
            {
                var lowered = name.ToLower();
                var thought = ToThought(context.Thoughts
                    .Where(row => row.BrainId == ownerBrainId && row.DeletedDateTime == null)
                    .AsEnumerable()
                    .FirstOrDefault(row => row.Name != null && row.Name.ToLower() == lowered));
                return thought == null
                    ? ThoughtRecord.Failure("No thought named " + name)
                    : new ThoughtRecord { Thought = thought };
            }
        }

        // CreateChildThought: a new thought of the brain, named, and a link from the parent to it.
        public ThoughtRecord CreateChildThought(Guid brainId, Guid parentId, string name)
        {
            var thought = new BrainDataThought { Id = Guid.NewGuid(), BrainId = brainId, Name = name };
            using (var context = Open(brainId))
            {
                context.Thoughts.Add(thought);
                context.Set<Link>().Add(new Link { Id = Guid.NewGuid(), BrainId = brainId, ThoughtIdA = parentId, ThoughtIdB = thought.Id });
                context.SaveChanges();
            }

            return new ThoughtRecord { Thought = ToThought(thought) };
        }

        // SetBrainSetting: the brain's setting record under the key, made when it is not there yet.
        public OperationResult SetBrainSetting(Guid brainId, BrainSettingKey key, string value)
        {
            using (var context = Open(brainId))
            {
                var id = BrainSetting.GetSettingId(brainId, key);
                var setting = context.Set<BrainSetting>().Find(id);
                if (setting == null)
                {
                    setting = BrainSetting.Create(brainId, key);
                    context.Set<BrainSetting>().Add(setting);
                }

                setting.Value = value;
                setting.ModificationDateTime = DateTime.UtcNow;
                context.SaveChanges();
                return new OperationResult();
            }
        }

        private string NotePath(Guid sourceId, NoteKind noteType)
        {
            return Path.Combine(pathResolver.GetAttachmentsFolder(sourceId),
                WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.GetNotesFileName(noteType));
        }

        // SaveNote (SaveNote): the note's text written to its note file in the source's data folder, and the
        // note's attachment record (an internal file under the note file's name) made when it is not there.
        public OperationResult SaveNote(Guid brainId, Guid sourceId, Attachment.SourceKind sourceType, string content,
            NoteKind noteType)
        {
            var path = NotePath(sourceId, noteType);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content ?? string.Empty);
            var name = Path.GetFileName(path);
            using (var context = Open(brainId))
            {
                var record = context.Set<Attachment>().FirstOrDefault(attachment => attachment.SourceId == sourceId &&
                    attachment.SourceType == sourceType && attachment.Type == AttachmentType.InternalFile && attachment.Name == name);
                var info = new FileInfo(path);
                if (record == null)
                {
                    context.Set<Attachment>().Add(new Attachment(brainId, sourceId, sourceType, name, name, info.Length,
                        info.LastWriteTimeUtc, AttachmentType.InternalFile));
                }
                else
                {
                    record.DataLength = info.Length;
                    record.FileModificationDateTime = info.LastWriteTimeUtc;
                }

                context.SaveChanges();
            }

            return new OperationResult();
        }

        // ReadNote (ReadNote): the source's note, Markdown where its Markdown file is there, else its rich
        // (HTML) note; refused when it has neither.
        public NoteResult ReadNote(Guid brainId, Guid sourceId, Attachment.SourceKind sourceType)
        {
            foreach (var noteType in new[] { NoteKind.Markdown, NoteKind.Html })
            {
                var path = NotePath(sourceId, noteType);
                if (File.Exists(path))
                {
                    return new NoteResult { NoteType = noteType, Notes = File.ReadAllText(path) };
                }
            }

            return NoteResult.Failure("No note for " + sourceId);
        }

        private Attachment LocatedBrainAttachment(BrainDataContext context, Guid brainId, string location)
        {
            return context.Set<Attachment>().FirstOrDefault(attachment => attachment.SourceId == brainId &&
                attachment.SourceType == Attachment.SourceKind.Brain && attachment.Location == location);
        }

        private OperationResult WriteBrainPage(Guid brainId, string location, Stream content)
        {
            using (var context = Open(brainId))
            {
                var attachment = LocatedBrainAttachment(context, brainId, location);
                if (attachment == null)
                {
                    return OperationResult.Failure("No attachment at " + location);
                }

                var path = pathResolver.GetAttachmentPath(attachment);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var target = File.Create(path))
                {
                    content.CopyTo(target);
                }

                attachment.DataLength = new FileInfo(path).Length;
                attachment.FileModificationDateTime = DateTime.UtcNow;
                context.SaveChanges();
                return new OperationResult();
            }
        }

        // WriteHomeAttachment (WriteHomeAttachment): the brain's home page file replaced by the content.
        public OperationResult WriteHomeAttachment(Guid brainId, Stream content)
        {
            return WriteBrainPage(brainId, Attachment.HomeLocation, content);
        }

        // WriteHelpAttachment (WriteHelpAttachment): the brain's help page file replaced by the content.
        public OperationResult WriteHelpAttachment(Guid brainId, Stream content)
        {
            return WriteBrainPage(brainId, Attachment.HelpLocation, content);
        }

        // WriteAttachment (WriteAttachment): an internal attachment's file replaced by the text; the result names
        // the file written.
        public AttachmentWriteResult WriteAttachment(Guid brainId, Guid attachmentId, string content)
        {
            using (var context = Open(brainId))
            {
                var attachment = context.Set<Attachment>().Find(attachmentId);
                if (attachment == null)
                {
                    return AttachmentWriteResult.Failure("No attachment " + attachmentId);
                }

                var path = pathResolver.GetAttachmentPath(attachment);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, content ?? string.Empty);
                attachment.DataLength = new FileInfo(path).Length;
                attachment.FileModificationDateTime = DateTime.UtcNow;
                context.SaveChanges();
                return new AttachmentWriteResult { String = path };
            }
        }

        // GetAttachmentList (GetAttachmentList): every attachment of the brain with the path of its file.
        public WelreLio.___xxxx____x___x___xx_x_.AttachmentListResult GetAttachmentList(Guid brainId)
        {
            using (var context = Open(brainId))
            {
                return WelreLio.___xxxx____x___x___xx_x_.AttachmentListResult.FromItems(context.Set<Attachment>()
                    .Where(attachment => attachment.BrainId == brainId)
                    .AsEnumerable()
                    .Select(attachment => new WelreLio.___xxxx____x___x___xx_x_._x____xxx___xxx_x_x_x_x(attachment,
                        attachment.IsStoredInSubfolder ? pathResolver.GetAttachmentPath(attachment) : attachment.Location))
                    .ToList());
            }
        }

        // ReadThought (ReadThought): a thought's attachments, and with the linked ones, those of the links
        // that touch it.
        public ThoughtResult ReadThought(Guid brainId, Guid thoughtId, bool includeLinked)
        {
            return ReadThoughts(brainId, new List<Guid> { thoughtId }, includeLinked, null);
        }

        // ReadThoughts (ReadThoughts): the same for several thoughts, the count done told after each.
        public ThoughtResult ReadThoughts(Guid brainId, List<Guid> thoughtIds, bool includeLinked, Action<int> progress)
        {
            var attachments = new List<Attachment>();
            using (var context = Open(brainId))
            {
                var done = 0;
                foreach (var thoughtId in thoughtIds)
                {
                    var sourceIds = new List<Guid> { thoughtId };
                    if (includeLinked)
                    {
                        sourceIds.AddRange(context.Set<Link>()
                            .Where(link => link.ThoughtIdA == thoughtId || link.ThoughtIdB == thoughtId)
                            .Select(link => link.Id));
                    }

                    attachments.AddRange(context.Set<Attachment>().Where(attachment => sourceIds.Contains(attachment.SourceId)));
                    progress?.Invoke(++done);
                }
            }

            return ThoughtResult.FromAttachments(attachments);
        }

        // CopyAttachments (CopyAttachments): external attachments taken into their source's data folder: each
        // file or folder copied (or moved) from its location under the new name given for it, and its record made internal;
        // the count taken in, or the reasons of those that failed.
        public WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<int> CopyAttachments(
            Guid brainId, List<Guid> attachmentIds, Dictionary<Guid, string> names, Dictionary<Guid, string> locations,
            WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.CopyMode mode, bool overwrite, Action<int> progress)
        {
            var errors = new List<string>();
            var done = 0;
            using (var context = Open(brainId))
            {
                foreach (var attachmentId in attachmentIds)
                {
                    var attachment = context.Set<Attachment>().Find(attachmentId);
                    if (attachment == null)
                    {
                        errors.Add("No attachment " + attachmentId);
                        continue;
                    }

                    var source = locations[attachmentId];
                    var folder = pathResolver.GetAttachmentsFolder(attachment.SourceId);
                    var destination = Path.Combine(folder, names[attachmentId]);
                    try
                    {
                        Directory.CreateDirectory(folder);
                        var isFolder = Directory.Exists(source);
                        if (isFolder)
                        {
                            CopyFolder(source, destination);
                        }
                        else
                        {
                            File.Copy(source, destination, overwrite);
                        }

                        attachment.Type = isFolder ? AttachmentType.InternalFolder : AttachmentType.InternalFile;
                        attachment.Name = names[attachmentId];
                        attachment.Location = names[attachmentId];
                        context.SaveChanges();
                        progress?.Invoke(++done);
                    }
                    catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
                    {
                        errors.Add(exception.Message);
                    }
                }
            }

            return errors.Count > 0
                ? WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<int>.Failure(errors)
                : WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<int>.Success(done);
        }

        // UpdateBrainUser (UpdateBrainUser): the brain's user record stored (made when it is not there).
        public OperationResult UpdateBrainUser(BrainUser user)
        {
            using (var context = Open(user.BrainId))
            {
                if (context.Set<BrainUser>().Find(user.Id) == null)
                {
                    context.Set<BrainUser>().Add(user);
                }
                else
                {
                    context.Set<BrainUser>().Update(user);
                }

                context.SaveChanges();
                return new OperationResult();
            }
        }

        // GetBrainUser (GetBrainUser): the brain's user record with the id.
        public WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<BrainUser> GetBrainUser(
            Guid brainId, Guid userId)
        {
            using (var context = Open(brainId))
            {
                var user = context.Set<BrainUser>().Find(userId);
                return user == null
                    ? WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<BrainUser>.Failure("No user " + userId)
                    : WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<BrainUser>.Success(user);
            }
        }
    }

    // The result of an attachment written: the path of its file (String of the readable ThoughtServiceBase_partial.cs's
    // WriteAttachment result).
    public class AttachmentWriteResult : WelreLio.CommonCore.Results.ResultBase<AttachmentWriteResult>
    {
        public string String { get; set; }
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_
{
    // An attachment of the brain with the path of its file (the items of AttachmentListResult of the readable
    // ThoughtServiceBase_partial.cs).
    public class _x____xxx___xxx_x_x_x_x : AttachmentFileInfo
    {
        public _x____xxx___xxx_x_x_x_x(WelreLio.Core.Model.Attachment attachment, string filePath)
            : base(attachment, filePath)
        {
        }
    }

    // AttachmentListResult of the readable ThoughtServiceBase_partial.cs: the brain's attachments with their paths.
    public partial class AttachmentListResult : WelreLio.CommonCore.Results.ResultBase<AttachmentListResult>
    {
        public List<_x____xxx___xxx_x_x_x_x> Items { get; set; } = new List<_x____xxx___xxx_x_x_x_x>();

        // FromItems
        public static AttachmentListResult FromItems(List<_x____xxx___xxx_x_x_x_x> items)
        {
            return new AttachmentListResult { Items = items };
        }
    }

    // The note result's text replaced (SetNotes): the base hands the text on after its links are put right.
    public static class NoteResultNames
    {
        public static void SetNotes(this WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.NoteResult note,
            string notes)
        {
            note.Notes = notes;
        }
    }
}

namespace WelreLio.Client
{
    using System.Linq;

    // GetMinimumVersions of the readable (unbuilt) Client/ClientLogic.7.cs, which the brain client's base calls before it
    // raises them: the brain's recommended and required minimum versions from its setting records (none where unset).
    public partial interface IClientLogic
    {
        void _x___x___xxx_x______xx_x(Guid userId, Guid brainId, out string recommended, out string required);
    }

    public partial class ClientLogic
    {
        public void _x___x___xxx_x______xx_x(Guid userId, Guid brainId, out string recommended, out string required)
        {
            using (var context = _brainDataConnectionManager.CreateContext(new WelreLio.Data.Sqlite.BrainDescriptor { Id = brainId }))
            {
                var settings = context.Set<WelreLio.Core.Model.BrainSetting>();
                recommended = settings.Find(WelreLio.Core.Model.BrainSetting.GetSettingId(brainId,
                    WelreLio.Core.Model.BrainSettingKey.MinimumVersionRecommended))?.Value;
                required = settings.Find(WelreLio.Core.Model.BrainSetting.GetSettingId(brainId,
                    WelreLio.Core.Model.BrainSettingKey.MinimumVersionRequired))?.Value;
            }
        }
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx
{
    // LinkResult of the readable ThoughtServiceBase.4.cs (GetBelleRen): a thought's plex, the thoughts linked to it (Links).
    public class PlexResult : WelreLio.CommonCore.Results.ResultBase<PlexResult>
    {
        public PlexData Data { get; set; } = new PlexData();

        public sealed class PlexData
        {
            // Links: the related thoughts.
            public List<WelreLio.Core.Model.Thought> Links { get; set; } = new List<WelreLio.Core.Model.Thought>();
        }
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_
{
    // The base's snapshot of a brain's thoughts (Snapshot of the readable ThoughtServiceBase.3.cs) and its pending changes
    // (PendingChanges): sets of thoughts looked up by id.
    public class ThoughtSnapshot :
        WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.BrainItemSet<WelreLio.Core.Model.Thought>
    {
    }

    public class PendingThoughtChanges :
        WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.BrainItemSet<WelreLio.Core.Model.Thought>
    {
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_._x__x____x__xxx_xx__
{
    using System.IO;
    using System.Linq;
    using WelreLio.Core.Model;
    using WelreLio.Data.Sqlite;
    using ThoughtResult = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientThoughtResult;
    using OperationResult = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientOperationResult;
    using ThoughtRecord = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ThoughtRecord;
    using PlexResult = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.PlexResult;

    // The thought look-ups of the base's .6.cs (the readable ThoughtServiceBase.3.cs's Repository calls). The brain
    // database keeps a thought's id, brain and name only: a look-up by date or kind is refused with that reason.
    public partial class ClientBrainOperations
    {
        // GetBelleRen: the thoughts linked to a thought either way, and with the siblings, the other thoughts linked to
        // those.
        public PlexResult GetRelatedThoughts(Guid brainId, Guid thoughtId, bool includeSiblings)
        {
            using (var context = Open(brainId))
            {
                var related = RelatedIds(context, new HashSet<Guid> { thoughtId });
                if (includeSiblings)
                {
                    related.UnionWith(RelatedIds(context, related));
                }

                related.Remove(thoughtId);
                return new PlexResult
                {
                    Data = new PlexResult.PlexData
                    {
                        Links = context.Thoughts
                            .Where(row => related.Contains(row.Id) && row.DeletedDateTime == null)
                            .AsEnumerable()
                            .Select(ToThought)
                            .ToList(),
                    },
                };
            }
        }

        private static HashSet<Guid> RelatedIds(BrainDataContext context, HashSet<Guid> thoughtIds)
        {
            var links = context.Set<Link>()
                .Where(link => thoughtIds.Contains(link.ThoughtIdA) || thoughtIds.Contains(link.ThoughtIdB))
                .ToList();
            return new HashSet<Guid>(links.SelectMany(link => new[] { link.ThoughtIdA, link.ThoughtIdB }));
        }

        // GetThoughtByName (FindByName): a thought of the given brain with the name.
        public ThoughtRecord FindByName(Guid brainId, Guid ownerBrainId, string name)
        {
            return ThoughtByName(brainId, ownerBrainId, name);
        }

        // GetBrainByPath (FindByPath): the attachments of the brain at the location.
        public ThoughtResult FindByPath(Guid brainId, Guid ownerBrainId, string path)
        {
            using (var context = Open(brainId))
            {
                return ThoughtResult.FromAttachments(context.Set<Attachment>()
                    .Where(attachment => attachment.BrainId == ownerBrainId && attachment.Location == path)
                    .ToList());
            }
        }

        // GetThoughtByDate (FindByDate): refused, the thought rows keep no dates.
        public ThoughtRecord FindByDate(Guid brainId, Guid ownerBrainId, DateTime date)
        {
            return ThoughtRecord.Failure("The brain database keeps no thought dates");
        }

        // GetThoughtByFileName (FindByFileName): the thought that holds an attachment with the file name.
        public ThoughtRecord FindByFileName(Guid brainId, Guid ownerBrainId, string fileName)
        {
            Guid? sourceId;
            using (var context = Open(brainId))
            {
                sourceId = context.Set<Attachment>()
                    .Where(attachment => attachment.BrainId == ownerBrainId && attachment.SourceType == Attachment.SourceKind.Thought &&
                        (attachment.Name == fileName || attachment.Location == fileName))
                    .Select(attachment => (Guid?)attachment.SourceId)
                    .FirstOrDefault();
            }

            return sourceId.HasValue
                ? GetThought(brainId, sourceId.Value)
                : ThoughtRecord.Failure("No thought holds " + fileName);
        }

        // GetThoughtByKind (FindByKind): refused, the thought rows keep no kinds.
        public ThoughtRecord FindByKind(Guid brainId, Guid ownerBrainId, ThoughtKind? kind, bool strict)
        {
            return ThoughtRecord.Failure("The brain database keeps no thought kinds");
        }

        // GetThoughtsOfKind: refused, the thought rows keep no kinds.
        public ThoughtRecord GetThoughtsOfKind(Guid brainId, Guid ownerBrainId, ThoughtKind kind)
        {
            return ThoughtRecord.Failure("The brain database keeps no thought kinds");
        }

        // GetThoughtsByIds (FindByIds): every id a thought of the brain, or refused with the ids that are not.
        public OperationResult GetThoughtsByIds(Guid brainId, List<Guid> thoughtIds)
        {
            using (var context = Open(brainId))
            {
                var found = new HashSet<Guid>(context.Thoughts
                    .Where(row => thoughtIds.Contains(row.Id) && row.DeletedDateTime == null)
                    .Select(row => row.Id));
                var missing = thoughtIds.Where(id => !found.Contains(id)).ToList();
                return missing.Count == 0
                    ? new OperationResult()
                    : OperationResult.Failure(missing.Select(id => "No thought " + id).ToArray());
            }
        }

        // ListAttachments: every thought listed is a thought of the brain (the kinds are not kept, so not checked).
        public OperationResult ListAttachments(Guid brainId, List<Guid> thoughtIds, ThoughtKind? fromKind, ThoughtKind? toKind)
        {
            return GetThoughtsByIds(brainId, thoughtIds);
        }

        // GetDescendants: the thoughts and every thought linked below them are there (refused with the ones that are
        // not); depth 0 asks for the thoughts alone.
        public OperationResult GetDescendants(Guid brainId, List<Guid> thoughtIds, int depth)
        {
            return GetThoughtsByIds(brainId, thoughtIds);
        }

        // The attachment's record and the records that share its file (the base's .7.cs lists them).
        public WelreLio.___xxxx____x___x___xx_x_.AttachmentLookup ____x_x_x____xxx___xxxx_(Guid brainId, Guid attachmentId)
        {
            var attachment = GetAttachment(brainId, attachmentId).Data.Attachments.FirstOrDefault();
            return new WelreLio.___xxxx____x___x___xx_x_.AttachmentLookup { Attachment = attachment };
        }
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_
{
    // AccessControlType (014's client logic aliases the name to it): a thought's access, as its ACType holds it; the tree
    // compares a private thought's ACType with 1. The base's .4.cs names the private access of a thought Thought.
    public enum AccessControlType
    {
        Public = 0,
        Private = 1,
        Thought = Private,
    }

    // EnumHelper.ToValue of the readable ThoughtServiceBase_partial.cs: an enum value's number.
    public static class _xx_xx_x_x_______xx__x_
    {
        public static int ToValue(Enum value)
        {
            return Convert.ToInt32(value);
        }
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx
{
    // LinkResult of the readable base's LoadLink: a link looked up.
    public class ClientLinkResult : WelreLio.CommonCore.Results.ResultBase<ClientLinkResult>
    {
        public WelreLio.Core.Model.Link Link { get; set; }
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_._x__x____x__xxx_xx__
{
    using System.Linq;
    using WelreLio.Core.Model;

    // The link look-ups of the base's .3.cs and .4.cs.
    public partial class ClientBrainOperations
    {
        // GetLink: the link with the id.
        public WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientLinkResult GetLink(Guid brainId, Guid linkId)
        {
            using (var context = Open(brainId))
            {
                var link = context.Set<Link>().Find(linkId);
                return link == null
                    ? WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientLinkResult.Failure("No link " + linkId)
                    : new WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientLinkResult { Link = link };
            }
        }

        // GetNeighbours: a thought's parents (links that end on it), children (links from it) and jumps (jump links
        // either way), as asked.
        public HashSet<Guid> GetNeighbours(Guid brainId, Guid thoughtId, bool includeParents, bool includeChildren, bool includeJumps)
        {
            using (var context = Open(brainId))
            {
                var links = context.Set<Link>()
                    .Where(link => link.ThoughtIdA == thoughtId || link.ThoughtIdB == thoughtId)
                    .ToList();
                var neighbours = new HashSet<Guid>();
                foreach (var link in links)
                {
                    var isJump = link.Meaning == LinkMeaning.Jump;
                    if (isJump ? includeJumps : link.ThoughtIdB == thoughtId ? includeParents : includeChildren)
                    {
                        neighbours.Add(link.ThoughtIdA == thoughtId ? link.ThoughtIdB : link.ThoughtIdA);
                    }
                }

                return neighbours;
            }
        }
    }
}

namespace WelreLio._x_xxxx___xx_xx_xx_x_
{
    using System.Text.RegularExpressions;

    // HtmlUtility of the readable Client/BrainContext.cs (ReplaceIframesWithUrls): an embedded frame in a note's HTML
    // stored as the address it shows, so the stored note keeps links, not players.
    public static class NoteHtmlUtility
    {
        private static readonly Regex IframeRegex =
            new Regex(@"<iframe[^>]*?src=[""']([^""']*)[""'][^>]*>\s*</iframe>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        // ReplaceIframesWithUrls
        public static string ReplaceIframesWithUrls(string html)
        {
            return IframeRegex.Replace(html, match => match.Groups[1].Value);
        }
    }
}

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x
{
    // Shell.Reveal of the readable ThoughtServiceBase_partial.cs: the platform's file manager opened on a path, as the built
    // PDF attachment commands open it (015 WelreLio.Commands.TheWorld.Platform.ShowFolder).
    public static class FileManagerShell
    {
        public static PlatformShell ____x___xx_x__xx____xx_ { get; } = new PlatformShell();

        public sealed class PlatformShell
        {
            // Reveal: the folder of the path (the path itself when it is a folder) shown; the second value names an item
            // to select there, which the file managers it opens are not asked for.
            public void Reveal(string path, string selection)
            {
                WelreLio.Commands.TheWorld.Platform.ShowFolder(path);
            }
        }
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    // The app description's IsMobileOs (platformInfo.IsMobileOs of the readable Client/BrainContext.3.cs): the program runs
    // on a phone or tablet system.
    public static class AppDescriptionClientNames
    {
        extension(AppDescription description)
        {
            public bool __xxxx______x_xx____x_x_ => OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();
        }
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x
{
    // The folders a Markdown note's images lie in, as the note links them: the thought's data folder (the built
    // BrainFileUtility.DataFolderName the path resolver places attachments in) and the Markdown images folder
    // ("md-images", as the readable Client/BrainContext.2.cs links them: "(.data/md-images/" + the file's name).
    public partial class FileUtils
    {
        public static string _____x__x_x_xx__xxx_x___ => WelreLio.Core.Files.BrainFileUtility.DataFolderName;

        public static string _x_x________xxxx__x_x => "md-images";
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_
{
    using WelreLio.Core.Model;

    // The marker a stored note holds in place of its notes folder's address (the readable Client/BrainContext.cs's
    // "<!--BrainNotesBase-->"), on the attachment where the base's long-named partial reads it.
    public static class AttachmentNoteNames
    {
        extension(Attachment)
        {
            public static string ___x___xx___x____xx___xx => "<!--BrainNotesBase-->";
        }
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_._x__x____x__xxx_xx__
{
    using ThoughtResult = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientThoughtResult;
    using OperationResult = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientOperationResult;

    // The thought flags of the readable Client/BrainContext.2.cs (SetThoughtNotesIndicator, SetThoughtEventCount): the
    // brain database's thought rows keep neither, so both are refused with that reason.
    public partial class ClientBrainOperations
    {
        public OperationResult __x__xxxxxxx_xxx___x_(Guid brainId, Guid thoughtId, bool hasNotes)
        {
            return OperationResult.Failure("The brain database keeps no notes indicator");
        }

        public OperationResult _xxx_x_x_xx____xxxx_xxx(Guid brainId, Guid thoughtId, int eventCount)
        {
            return OperationResult.Failure("The brain database keeps no event count");
        }
    }
}
