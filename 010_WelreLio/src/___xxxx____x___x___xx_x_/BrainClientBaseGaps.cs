// Gap: the members of the brain client's base ___x__x_x____xxxx__x_xxx that no partial declares, and the types that take
// the base itself, so they wait with it (BrainClientGaps.cs holds the others, the registry it registers with among them):
// its navigation history, the import item's TryPrepare and the brain's view. Their behaviour is that of the readable
// versions (Client/WelreLioClient.cs, Client/BrainContext.cs and .2.cs, Sync/ThoughtServiceBase*.cs,
// Licensing/AttachmentProviderBase.2.cs), named where each is written; members of the base's unbuilt copies .5, .7 and .8
// that its built partials call are written here on the brain database (see their Remove lines).
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.___xxxx____x___x___xx_x_
{
    // Members of the base that the client and the base's .4.cs use and no partial declares; the base is an open brain
    // context as the registry of open contexts (BrainClientGaps.cs) keeps it, by its InstanceId.
    public abstract partial class ___x__x_x____xxxx__x_xxx : IOpenBrainContext
    {
        // The note attachment shown last (_currentNoteAttachment of the readable client).
        protected WelreLio.Core.Model.Attachment currentNoteAttachment;

        // DisplayName: the open brain's name, as the client logs and shows it.
        protected string DisplayName => Brain?.Name;

        // CheckPath: whether the file (or every file in the folder) at the path can be opened for reading and/or writing
        // while no other program holds it (the client reads a file it copies, writes one it deletes, and both for one it
        // moves or renames); a path that is not there holds nothing.
        protected WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.PathStatus CheckPath(
            string path, bool read, bool write)
        {
            var files = System.IO.Directory.Exists(path)
                ? System.IO.Directory.EnumerateFiles(path, "*", System.IO.SearchOption.AllDirectories)
                : System.IO.File.Exists(path) ? new[] { path } : Array.Empty<string>();
            var access = read && write ? System.IO.FileAccess.ReadWrite
                : write ? System.IO.FileAccess.Write : System.IO.FileAccess.Read;
            var share = write ? System.IO.FileShare.None : System.IO.FileShare.ReadWrite;
            foreach (var file in files)
            {
                try
                {
                    using (new System.IO.FileStream(file, System.IO.FileMode.Open, access, share))
                    {
                    }
                }
                catch (System.IO.IOException)
                {
                    return WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.PathStatus.Locked;
                }
                catch (UnauthorizedAccessException)
                {
                    return WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.PathStatus.Locked;
                }
            }

            return WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.PathStatus.Unlocked;
        }

        // GetBelleRen of the readable ThoughtServiceBase.4.cs: the thought's plex, the thoughts linked to it (with its
        // siblings, those linked to them).
        public WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.PlexResult GetPlex(Guid thoughtId,
            bool includeSiblings, bool readOnly = false)
        {
            return BrainOperations.GetRelatedThoughts(BrainId, thoughtId, includeSiblings);
        }

        // RemoveHiddenEntries of the readable AttachmentProviderBase.2.cs: the hidden attachments, icons and the notes'
        // images and resources left out of a thought's list.
        private static void RemoveHiddenEntries(List<WelreLio.Core.Model.Attachment> attachments)
        {
            attachments.RemoveAll(attachment => attachment.IsHidden ||
                attachment.Type == WelreLio.Core.Model.AttachmentType.Icon ||
                attachment.Type == WelreLio.Core.Model.AttachmentType.NotesImage ||
                attachment.Type == WelreLio.Core.Model.AttachmentType.NotesResource);
        }

        // GetSnapshot and GetPendingChanges of the readable ThoughtServiceBase.3.cs: the thoughts the open brain's session
        // has read and those it has changed (empty sets before a brain is open); ReleaseCaches: the copies a query took of
        // them are the session's own sets here, so there is nothing to let go.
        protected ThoughtSnapshot GetSnapshot()
        {
            return Session?.Snapshot ?? new ThoughtSnapshot();
        }

        protected PendingThoughtChanges GetPendingChanges()
        {
            return Session?.Pending ?? new PendingThoughtChanges();
        }

        protected void ReleaseCaches()
        {
        }

        // LoadLink of the base's .8.cs (a copy of the readable ThoughtServiceBase.5.cs, not built): the link with the id,
        // read from the brain's data store (the copy keeps the session's links first; this base reads the store).
        public WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientLinkResult LoadLink(Guid linkId,
            bool useSession = true)
        {
            return BrainOperations.GetLink(BrainId, linkId);
        }

        // The neighbours of a thought and its neighbourhood to a depth, as the base's .5.cs (not built) gives them to .3.cs:
        // parents, children and jumps as asked, thoughts already visited left out, a thought with children of its own left
        // out when asked.
        private HashSet<Guid> _xx__x_x_x_x_x____x_x_(Guid thoughtId, bool includeParents, bool includeChildren, bool includeJumps)
        {
            return BrainOperations.GetNeighbours(BrainId, thoughtId, includeParents, includeChildren,
                includeJumps);
        }

        private HashSet<Guid> _xxxxx_xx__xxxx_x_x_x(Guid thoughtId, bool includeParents, bool includeChildren, bool includeJumps,
            bool excludeWithChildren, int depth, HashSet<Guid> visited)
        {
            var resultSet = new HashSet<Guid> { thoughtId };
            resultSet.UnionWith(_xx__x_x_x_x_x____x_x_(thoughtId, includeParents, includeChildren, includeJumps)
                .Where(candidate => !visited.Contains(candidate)));
            if (excludeWithChildren)
            {
                resultSet.RemoveWhere(candidate => candidate != thoughtId &&
                    _xx__x_x_x_x_x____x_x_(candidate, false, true, false).Any(child => !visited.Contains(child)));
            }

            visited.UnionWith(resultSet);
            if (depth > 1)
            {
                foreach (var id in resultSet.ToList())
                {
                    resultSet.UnionWith(_xxxxx_xx__xxxx_x_x_x(id, includeParents, includeChildren, includeJumps,
                        excludeWithChildren, depth - 1, visited));
                }
            }

            return resultSet;
        }

        // FILE_PROTOCOL and INTERNAL_FILE_PROTOCOL of the readable Client/BrainContext.cs: the two prefixes of a note's links
        // to its files.
        protected const string FileProtocol = "file://";

        protected const string InternalFileProtocol = "internal://file/";

        // GetNotesBaseUrl of the readable Client/BrainContext.cs: the address of a notes folder, with the program's internal
        // prefix or as a file address.
        protected static string GetNotesBaseUrl(string notesDirectory, bool useInternalProtocol)
        {
            return (useInternalProtocol ? InternalFileProtocol : FileProtocol) + notesDirectory.Replace("\\", "/");
        }

        // CleanupNotesNbspChars of the readable Client/BrainContext.cs: a single non-breaking space (one not beside another
        // space) stored as a plain space.
        private static readonly System.Text.RegularExpressions.Regex SingleNonBreakingSpace =
            new System.Text.RegularExpressions.Regex(@"(?<![ ;])&nbsp;(?![ &])");

        protected static string ___x____xxxx_x__x___xx__(string notes)
        {
            return SingleNonBreakingSpace.Replace(notes, " ");
        }

        // RestoreMissingNotesAssetAttachmentsAndMakeNotesReady of the readable Client/BrainContext.2.cs: the files a note
        // links that are not in its notes folder are taken back in (a record restored for a file missing from the folder,
        // a copy under a new id of one that lies elsewhere), their links set on the notes folder's marker, and the marker
        // then filled in with the notes folder's address; true when the note's text changed and is to be stored.
        private bool _x___x__xx___x__x_xxxx(Guid sourceId, WelreLio.Core.Model.Attachment.SourceKind sourceType, ref string notes,
            bool useInternalProtocol, bool embedVideos, string notesAssetFolder)
        {
            var result = false;
            var notesFolder = ___xx__x_x____x___x_xxxx(sourceId);
            var linkedPaths = ExtractLinkedPaths(notes, notesFolder);
            linkedPaths.ExceptWith(____xx__xxxxx__xxx_x__(sourceId));
            var normalizedFolder = NormalizePath(notesFolder);
            var marker = WelreLio.Core.Model.Attachment.___x___xx___x____xx___xx;
            foreach (var path in linkedPaths)
            {
                if (path.StartsWith("http:") || path.StartsWith("https:"))
                {
                    continue;
                }

                string fileName;
                try
                {
                    fileName = System.IO.Path.GetFileNameWithoutExtension(path);
                }
                catch (ArgumentException)
                {
                    continue;
                }

                if (!Guid.TryParse(fileName, out var fileId))
                {
                    continue;
                }

                var indexOfFileName = notes.IndexOf(fileName, StringComparison.Ordinal);
                if (indexOfFileName < 0)
                {
                    continue;
                }

                var indexOfPrefix = Math.Max(Math.Max(notes.LastIndexOf(InternalFileProtocol, indexOfFileName, StringComparison.Ordinal),
                    notes.LastIndexOf(FileProtocol, indexOfFileName, StringComparison.Ordinal)),
                    notes.LastIndexOf(marker, indexOfFileName, StringComparison.Ordinal));
                if (indexOfPrefix < 0)
                {
                    continue;
                }

                var before = notes.Substring(0, indexOfPrefix);
                var after = notes.Substring(indexOfFileName);
                var between = notes.Substring(indexOfPrefix, indexOfFileName - indexOfPrefix);
                if (between.Length > 260 || between.Contains('\n') || between.Contains('"') || between.Contains('\''))
                {
                    continue;
                }

                if (!System.IO.File.Exists(path))
                {
                    var restored = BrainOperations.AddAttachmentRecord(BrainId, sourceId, sourceType, path,
                        fileId, WelreLio.Core.Model.AttachmentType.NotesResource).IsSuccess();
                    if (restored && !path.StartsWith(normalizedFolder))
                    {
                        notes = before + marker + "/" + after;
                        result = true;
                    }
                }
                else if (!path.StartsWith(normalizedFolder))
                {
                    var replacementId = Guid.NewGuid();
                    var destinationPath = System.IO.Path.Combine(notesFolder,
                        System.IO.Path.GetFileName(path).Replace(fileName, replacementId.ToString()));
                    System.IO.File.Copy(path, destinationPath);
                    _xxxxx_x_x_x_x____xx_xx(destinationPath, sourceId, sourceType);
                    notes = before + marker + "/" + after.Replace(fileName, replacementId.ToString());
                    result = true;
                }
            }

            // MakeNotesReadyWithBaseUrl: the marker filled in with the notes folder's address (the embedding of video
            // addresses as players, which the readable copy hands to an HTML utility declared nowhere, is not offered).
            notes = notes.Replace(marker, notesAssetFolder ?? GetNotesBaseUrl(notesFolder, useInternalProtocol));
            return result;
        }

        // ImportCompleted of the readable client (WelreLioClientBase.ImportCompleted): told of each import request a client
        // has taken in.
        public static EventHandler<__x__x_xx__x___x_x__xx__.ImportRequest> ImportCompleted;

        // IsConnected2 of the readable ThoughtServiceBase.cs: forgotten thoughts are shown (set by the switch the base's
        // unbuilt copy .10.cs holds); off, they are left out of search hits.
        public bool _x___xxxxxxxxxx_x_xx_xxx { get; private set; }

        // The brain-setting writer (the readable Client/BrainContext.8.cs's SetBrainSetting): the brain's setting record
        // written on its data store; 015's notes toolbar calls it for the notes editor's settings.
        public void SetBrainSetting(WelreLio.Core.Model.BrainSettingKey key, string value)
        {
            BrainOperations.SetBrainSetting(BrainId, key, value);
        }

        // SelectThoughts of the readable ThoughtServiceBase.2.cs: the brain's thoughts with the given ids (forgotten ones
        // only while they are shown).
        public WelreLio.Core.Responses.ThoughtsResult SelectThoughts(IEnumerable<Guid> thoughtIds, bool connected)
        {
            return BrainOperations.GetThoughts(BrainId, thoughtIds, _x___xxxxxxxxxx_x_xx_xxx);
        }

        // GetThought of the readable ThoughtServiceBase.4.cs.
        public WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ThoughtRecord GetThought(Guid thoughtId)
        {
            return BrainOperations.GetThought(BrainId, thoughtId);
        }

        // ReadAttachment of the readable client: an internal attachment's file, opened for reading.
        protected AttachmentContent ReadAttachment(Guid attachmentId)
        {
            var attachment = ____xxxx_xxx_x___x_xxx_x(attachmentId);
            return new AttachmentContent(System.IO.File.OpenRead(
                Brain.PathResolver.GetAttachmentPath(attachment)));
        }

        // RefreshThought of the readable client: the thought drawn again in the brain's view.
        protected void RefreshThought(Guid thoughtId)
        {
            View?.Graph?.Reload(false, new HashSet<Guid> { thoughtId });
        }

        // The attachment path parser of the readable client (AttachmentPathParser): where a path lies in the layout of the
        // open brain's files.
        protected AttachmentPathParser PathParser =>
            new AttachmentPathParser(Brain.PathResolver, BrainId);

        // ValidateAttachmentSource of the readable client (WelreLioClientBase.ValidateAttachmentSource): an external file's
        // or folder's path must name a file or folder that is there; other kinds have no path to check.
        public static bool ValidateAttachmentSource(WelreLio.Core.Model.AttachmentType type, string location,
            out string validationError)
        {
            validationError = null;
            if (type == WelreLio.Core.Model.AttachmentType.ExternalFile && !System.IO.File.Exists(location) ||
                type == WelreLio.Core.Model.AttachmentType.ExternalFolder && !System.IO.Directory.Exists(location))
            {
                validationError = location;
                return false;
            }

            return true;
        }

        // CreateLinkThought of the readable client: an address (or a file or folder taken in by its path) attached as a link
        // to the target thought, or to a new child thought of the parent named by the title.
        protected WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientThoughtResult CreateLinkThought(
            string title, string sourcePath, WelreLio.Core.Model.Attachment.SourceKind sourceType, Guid targetId,
            WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportKind kind, bool isNewThought,
            WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.CreationMode creationMode,
            string linkUrl)
        {
            var sourceId = targetId;
            if (isNewThought)
            {
                var created = BrainOperations.CreateChildThought(BrainId, targetId, title);
                if (created.HasFailed())
                {
                    return created.ConvertTo<WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientThoughtResult>();
                }

                sourceId = created.Thought.Id;
                sourceType = WelreLio.Core.Model.Attachment.SourceKind.Thought;
            }

            var type = kind == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportKind.Url
                ? WelreLio.Core.Model.AttachmentType.WebLink
                : kind == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportKind.Folder
                    ? WelreLio.Core.Model.AttachmentType.ExternalFolder
                    : WelreLio.Core.Model.AttachmentType.ExternalFile;
            var location = type == WelreLio.Core.Model.AttachmentType.WebLink ? linkUrl : sourcePath;
            var name = type == WelreLio.Core.Model.AttachmentType.WebLink ? title : System.IO.Path.GetFileName(sourcePath);
            var position = BrainOperations.GetMinPosition(BrainId, sourceId, sourceType).Item - 1d;
            var attachment = new WelreLio.Core.Model.Attachment(BrainId, sourceId, sourceType, name, location, 0,
                null, type, position);
            return BrainOperations.CreateAttachment(BrainId, attachment, false, default, null,
                sourcePath);
        }
    }

    // The content of an attachment read by the client (ReadAttachment's result of the readable client).
    public sealed class AttachmentContent
    {
        public AttachmentContent(System.IO.Stream stream)
        {
            Stream = stream;
        }

        // Stream
        public System.IO.Stream Stream { get; }
    }

    // AttachmentPathParser of the readable client: the layout of a brain's files, <account folder>/<brain folder>/<source id>/...
    // (the client's brain-folder factory, Client/ClientBrainFilePathResolverFactory.cs); a path is the brain's own when it
    // lies in a source folder under the open brain's account and brain folders.
    public sealed class AttachmentPathParser
    {
        private readonly WelreLio.Core.IO.BrainFilePathResolver pathResolver;
        private readonly Guid brainId;

        public AttachmentPathParser(WelreLio.Core.IO.BrainFilePathResolver pathResolver, Guid brainId)
        {
            this.pathResolver = pathResolver;
            this.brainId = brainId;
        }

        // TryParse: the account and brain folders and the source id of a path inside a source folder, and its place there.
        public bool TryParse(string path, out string userFolder, out string brainFolder, out Guid sourceId,
            out string relativePath)
        {
            userFolder = null;
            brainFolder = null;
            sourceId = Guid.Empty;
            relativePath = null;
            var current = System.IO.Path.GetFullPath(path);
            var rest = new List<string>();
            while (!string.IsNullOrEmpty(current))
            {
                var parent = System.IO.Path.GetDirectoryName(current);
                if (Guid.TryParse(System.IO.Path.GetFileName(current), out sourceId) && parent != null)
                {
                    brainFolder = System.IO.Path.GetFileName(parent);
                    userFolder = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(parent));
                    rest.Reverse();
                    relativePath = string.Join("/", rest);
                    return brainFolder != null && userFolder != null;
                }

                rest.Add(System.IO.Path.GetFileName(current));
                current = parent;
            }

            sourceId = Guid.Empty;
            return false;
        }

        // GetUserFolder: the account folder the open brain's files lie under.
        public string GetUserFolder(Guid userId)
        {
            return System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(BrainFolder()));
        }

        // GetBrainFolder: the open brain's folder.
        public string GetBrainFolder(Guid userId, Guid brainId)
        {
            return System.IO.Path.GetFileName(BrainFolder());
        }

        private string BrainFolder()
        {
            return System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(pathResolver.GetThoughtFolder(brainId)));
        }
    }

    // EventHub of the readable ThoughtServiceBase_partial.cs: the brain-changed messages the base sends to the rest of the
    // program, handed to the client's messenger (no part of the built program listens for them yet).
    public static class EventHub
    {
        // Publish
        public static void Publish<T>(T message)
        {
            WelreLio.Client.Sync.Messenger.Publish(message);
        }
    }

    // NavigationHistory of the readable client: the thoughts the client went to, in order.
    public class NavigationHistory
    {
        private readonly ___x__x_x____xxxx__x_xxx owner;
        private readonly List<Guid> thoughtIds = new List<Guid>();

        public NavigationHistory(___x__x_x____xxxx__x_xxx owner)
        {
            this.owner = owner;
        }

        // Add: a thought gone to; going to the same thought again adds nothing.
        public void Add(Guid thoughtId)
        {
            if (thoughtIds.Count > 0 && thoughtIds[thoughtIds.Count - 1] == thoughtId)
            {
                return;
            }

            thoughtIds.Add(thoughtId);
        }
    }

    public static class ImportItemPreparation
    {
        // TryPrepare of the readable client: an item is ready to be taken in for the given client while its file or folder
        // is still there (an address always is); its target is a thought that is there already, so nothing is made for it.
        public static bool TryPrepare(this __x__x_xx__x___x_x__xx__.ImportItem item, ___x__x_x____xxxx__x_xxx client,
            ImportContext context)
        {
            switch (item.Kind)
            {
                case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportKind.File:
                    return System.IO.File.Exists(item.SourcePath);
                case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportKind.Folder:
                    return System.IO.Directory.Exists(item.SourcePath);
                default:
                    return true;
            }
        }
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_._xx_x_xx_xxx___xx__x_x_x
{
    using System;
    using System.Collections.Generic;

    // IBrainView of the readable client (its View, which the readable base takes in the place where this base takes
    // this interface): the brain's view, which the platform implements; only the members the client and its base call.
    public interface IBrainView
    {
        // OnBrainOpened
        void OnBrainOpened(___x__x_x____xxxx__x_xxx client, bool isNewBrain);

        // RefreshAttachments
        void RefreshAttachments(bool force);

        // RefreshNote
        void RefreshNote(bool force);

        // SelectThoughts: the thoughts selected in the view (the path the base finds between two selected thoughts).
        void SelectThoughts(List<Guid> thoughtIds, bool select);

        // CloseNote: the note file the view showed.
        void CloseNote(string notePath);

        // The thoughts selected in the view, in the order they were selected.
        IReadOnlyList<Guid> SelectedThoughtIds { get; }

        // Graph
        IBrainGraphView Graph { get; }

        // The page the view shows for the brain's home and help pages.
        IBrainPageView PageView { get; }
    }

    // The view's graph of thoughts.
    public interface IBrainGraphView
    {
        // Reload: the given thoughts drawn again (all of them with force).
        void Reload(bool force, HashSet<Guid> thoughtIds);
    }

    // The view's page of a brain's home or help attachment.
    public interface IBrainPageView
    {
        // Shows the file at the path.
        void ShowFile(string path);
    }
}
