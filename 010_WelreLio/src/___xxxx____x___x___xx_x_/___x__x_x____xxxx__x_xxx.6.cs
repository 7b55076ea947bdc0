/*
 * Wraps brain queries and attachment handling for one brain, mostly by passing Brain.Id or BrainId
 * along with caller arguments to BrainOperations. A recursive tag search walks links outward from
 * a parent thought and shares one visited set across all levels. Attachment creation has a stream
 * overload and a file-path overload, both of which take the attachment Id from the file name.
 * Attachment reads check the Session cache first and store fetched results there. A static helper
 * expands a list of paths into a map that covers every file and directory found under them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx;
using WelreLio.___x_x____xxx_x_____xx__;
using _x___x__xx_x__x__xx_x__ = WelreLio.Core.Model.ThoughtKind;
using ___xxxxxx__xx_x_xx_x___ = WelreLio.Core.Model.ThoughtKind;

namespace WelreLio.___xxxx____x___x___xx_x_ {
    public abstract partial class ___x__x_x____xxxx__x_xxx {
        /// <summary>
        /// Turns an encoded literal and its key into a string through EncodedStringTable; the
        /// exception messages and the path handling in this class get their text this way.
        /// </summary>
        private static string __xxxx___x_x_x_x_x__x_x_(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns tag links reachable from parentId whose own comma-separated label list contains
        /// any requested label, then repeats the search from each match; the visited set is shared
        /// by reference across the whole recursion.
        /// </summary>
        private HashSet<__x___x_x_xxx_x_xx_x> _x____xx_xxxxxxxxx_xx__x(Guid parentId, string labels,
            HashSet<__x___x_x_xxx_x_xx_x> visited = null, int depth = 1) {
            if (visited == null) {
                visited = new HashSet<__x___x_x_xxx_x_xx_x>();
            }
            PlexResult related = GetPlex(parentId, false, false);
            HashSet<__x___x_x_xxx_x_xx_x> matches = new HashSet<__x___x_x_xxx_x_xx_x>();
            // Labels are split on commas and trimmed, so "a, b,,c" yields "a", "b" and "c", and
            // the empty piece is skipped by the length check.
            foreach (string label in labels.Split(',').Select(part => part.Trim()).ToList()) {
                if (label.Length > 0) {
                    foreach (__x___x_x_xxx_x_xx_x item in related.Data.Links) {
                        // A link qualifies only if no earlier level has seen it, it is not already
                        // matched here, it is not the parent itself, and its Kind is Tag.
                        if (!visited.Contains(item) &&
                            !matches.Contains(item) &&
                            !((IIdEntity)item).Id.Equals(parentId) &&
                            item.Kind == ___xxxxxx__xx_x_xx_x___.Tag) {
                            if (item.___xx_x__xxxxxx_xxxxxxx.Split(',').Select(
                                    part => part.Trim()).ToList().Contains(label)) {
                                matches.Add(item);
                            }
                        }
                    }
                }
            }
            // Every link of this parent is marked visited, not just the matches, and this happens
            // before recursing, so deeper calls never revisit a sibling already scanned here; this
            // also stops cycles between tags.
            foreach (__x___x_x_xxx_x_xx_x item in related.Data.Links) {
                visited.Add(item);
            }
            HashSet<__x___x_x_xxx_x_xx_x> nested = new HashSet<__x___x_x_xxx_x_xx_x>();
            foreach (__x___x_x_xxx_x_xx_x match in matches) {
                nested.UnionWith(
                    _x____xx_xxxxxxxxx_xx__x(
                        ((IIdEntity)match).Id,
                        labels,
                        visited,
                        depth + 1
                    )
                );
            }
            // Nested results are merged after the loop, so the returned set holds direct matches
            // plus all transitive ones.
            matches.UnionWith(nested);
            return matches;
        }
        /// <summary>
        /// These finders only add Brain.Id and pass the caller's arguments through to
        /// BrainOperations unchanged.
        /// </summary>
        public ThoughtRecord __x____x___xx_x_x_xxx__(string value, Guid id) {
            return BrainOperations.FindByName(Brain.Id, id, value);
        }
        public ClientThoughtResult _x_x____x_xx____x_xx_xxx(string value, Guid id) {
            return BrainOperations.FindByPath(Brain.Id, id, value);
        }
        public ThoughtRecord __x__xx_xxxx_xx____x___(DateTime date, Guid id) {
            return BrainOperations.FindByDate(Brain.Id, id, date);
        }
        public ThoughtRecord _xx_x___x_xx__xxxxx__x__(string value, Guid id) {
            return BrainOperations.FindByFileName(Brain.Id, id, value);
        }
        public ThoughtRecord _x__xx_xxx_xx_xxx_(Guid id, _x___x__xx_x__x__xx_x__? option, bool flag) {
            return BrainOperations.FindByKind(Brain.Id, id, option, flag);
        }
        public ClientOperationResult _x__xxxxxxx_xx_xx_xxx__(List<Guid> ids) {
            return BrainOperations.GetThoughtsByIds(Brain.Id, ids);
        }
        public ClientOperationResult _x_xxxx_xx_x__xx_xx__x_(
            Guid id,
            List<Guid> ids,
            _x___x__xx_x__x__xx_x__? firstOption, 
            _x___x__xx_x__x__xx_x__? secondOption) {
            // Unlike the neighbouring wrappers, this one hands the caller's id straight through,
            // with no Brain.Id argument.
            return BrainOperations.ListAttachments(id, ids, firstOption, secondOption);
        }
        /// <summary>
        /// With a nonzero mode, the ids are first narrowed by removing the home thought and any id
        /// already present in the snapshot or in pending changes; mode 0 sends the list as given.
        /// </summary>
        public ClientOperationResult ___xx__x_x_x_xx____xxx(List<Guid> ids, int mode) {
            if (mode != 0) {
                //Skip exist 
                ThoughtSnapshot firstKnown = GetSnapshot();
                PendingThoughtChanges secondKnown = GetPendingChanges();
                ids = ids.Where(id =>
                    id != Brain.HomeThoughtId
                    && !firstKnown.Contains(id)
                    && !secondKnown.Contains(id)
                ).ToList();
            }
            ClientOperationResult result = BrainOperations.GetDescendants(Brain.Id, ids, mode);
            // Caches are released after every descendant fetch, whether or not the ids were
            // filtered.
            ReleaseCaches();
            return result;
        }
        public ThoughtRecord _xx_x_xx_x____xxx__xxx_(___xxxxxx__xx_x_xx_x___ kind, Guid id) {
            return BrainOperations.GetThoughtsOfKind(Brain.Id, id, kind);
        }
        /// <summary>
        /// Both file-path wrappers differ only in the storage type they request, On here and W64
        /// below.
        /// </summary>
        private ClientThoughtResult _xx___xx_____xxxxx_xxx__(
            string filePath,
            Guid ownerId,
            WelreLio.Core.Model.Attachment.SourceKind kind
            ) {
            return CreateAttachment(filePath, ownerId, kind, WelreLio.Core.Model.AttachmentType.On);
        }
        public ClientThoughtResult _xxxxx_x_x_x_x____xx_xx(
            string filePath,
            Guid ownerId,
            WelreLio.Core.Model.Attachment.SourceKind kind
        ) {
            return CreateAttachment(filePath, ownerId, kind, WelreLio.Core.Model.AttachmentType.W64);
        }
        /// <summary>
        /// The stream overload requires the file name without extension to be Guid text, because
        /// that becomes the attachment Id; otherwise Guid.Parse throws a FormatException. The size
        /// comes from stream.Length, so the stream must support Length.
        /// </summary>
        protected ClientThoughtResult CreateAttachment(Stream stream,
            DateTime modifiedUtc, string fileName,
            Guid ownerId,
            WelreLio.Core.Model.Attachment.SourceKind kind,
            WelreLio.Core.Model.AttachmentType storage
        ) {
            switch (storage) {
                case WelreLio.Core.Model.AttachmentType.On:
                case WelreLio.Core.Model.AttachmentType.W64:
                    Guid id = Guid.Parse(Path.GetFileNameWithoutExtension(fileName));
                    WelreLio.Core.Model.Attachment attachment =
                        new WelreLio.Core.Model.Attachment(BrainId, ownerId, kind, fileName, fileName,
                            stream.Length, modifiedUtc, storage, 0d) {
                        Id = id
                    };
                    return BrainOperations.CreateAttachment(Brain.Id, attachment, false, ImportSource.______xxx_x__x_x__xxx_x, stream, "");
                default:
                    // Any storage value other than On or W64 is rejected, with the value appended
                    // to the message.
                    throw new Exception(__xxxx___x_x_x_x_x__x_x_("\u0099§³\u008D\u008DÑ\u0099tsovtNO_L\u001F24$>B", "±kBo9I") + $"{storage}");
            }
        }
        /// <summary>
        /// Size and modified time are read from the file on disk through FileInfo, and no stream is
        /// passed on. The file name must still parse as a Guid.
        /// </summary>
        private ClientThoughtResult CreateAttachment(string filePath,
            Guid ownerId, WelreLio.Core.Model.Attachment.SourceKind kind,
            WelreLio.Core.Model.AttachmentType storage) {
            switch (storage) {
                case WelreLio.Core.Model.AttachmentType.On:
                case WelreLio.Core.Model.AttachmentType.W64:
                    string fileName = Path.GetFileName(filePath);
                    Guid id = Guid.Parse(Path.GetFileNameWithoutExtension(filePath));
                    FileInfo fileInfo = new FileInfo(filePath);
                    WelreLio.Core.Model.Attachment attachment =
                        new WelreLio.Core.Model.Attachment(BrainId, ownerId, kind, fileName, fileName,
                            fileInfo.Length, fileInfo.LastWriteTimeUtc, storage, 0d) {
                        Id = id
                    };
                    return BrainOperations.CreateAttachment(Brain.Id, attachment, false, ImportSource.______xxx_x__x_x__xxx_x, null, "");
                default:
                    throw new Exception(__xxxx___x_x_x_x_x__x_x_("zFT,.p6*\u0011\r\u0010\u0012ìíáâ½ÐÒÂÜà", "\u008C\u0004Ä×Fªh") + $"{storage}");
            }
        }
        /// <summary>
        /// Expands paths breadth-first: each path taken from the front of the pending list is
        /// recorded with the same state, and a directory's files and subdirectories are appended
        /// unless already pending. For example, a folder holding f.txt and sub yields the folder,
        /// then f.txt, then sub and everything under sub.
        /// </summary>
        public static Dictionary<string, ImportSource> __xx_x_xx_xxx__x___x_x_(
            ImportSource state,
            params string[] paths
        ) {
            Dictionary<string, ImportSource> result = new Dictionary<string, ImportSource>();
            List<string> pending = paths.ToList();
            while (pending.Count > 0) {
                string path = pending[0];
                pending.RemoveAt(0);
                if (path.StartsWith(__xxxx___x_x_x_x_x__x_x_("Dir:", "Gd\u0092±ÀóÑ"), StringComparison.InvariantCultureIgnoreCase)) {
                    // For a prefixed entry, the first seven characters are dropped, and on Windows
                    // the path is adjusted further before use.
                    path = path.Substring(7);
                    if (WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows) {
                        if (path.StartsWith(__xxxx___x_x_x_x_x__x_x_("{", "¦-b\u001Es"),
                                StringComparison.InvariantCultureIgnoreCase)) {
                            path = path.Substring(1);
                        }

                        path = path.Replace(__xxxx___x_x_x_x_x__x_x_("\u0003", "(z;N\u0086)Q·eÉÆ@"), __xxxx___x_x_x_x_x__x_x_("H", "ônMc\u0013O I÷"));
                    }
                }

                // Dictionary.Add throws an ArgumentException on a repeated key, such as the same
                // path given twice in the arguments or reached again after it has left the pending
                // list.
                result.Add(path, state);
                // Directory.Exists is false for plain files, so files are recorded but never
                // expanded.
                if (Directory.Exists(path)) {
                    string[] files = Directory.GetFiles(path);
                    string[] directories = Directory.GetDirectories(path);

                    foreach (string file in files) {
                        if (!pending.Contains(file)) {
                            pending.Add(file);
                        }
                    }

                    foreach (string directory in directories) {
                        if (!pending.Contains(directory)) {
                            pending.Add(directory);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The session is checked first. On a miss, the first attachment of a successful non-empty
        /// fetch is stored in the session, and the result is read back from the session, so both
        /// paths return what the session holds.
        /// </summary>
        public WelreLio.Core.Model.Attachment ____xxxx_xxx_x___x_xxx_x(Guid attachmentId) {
            WelreLio.Core.Model.Attachment attachment = null;
            attachment= Session.GetAttachment(attachmentId);
            if (attachment != null) {
                return attachment;
            }
            ClientThoughtResult response = BrainOperations.GetAttachment(BrainId, attachmentId);
            if (response.IsSuccess() && response.Data.Attachments != null && response.Data.Attachments.Count > 0) {
                Session.KeepAttachment(response.Data.Attachments.FirstOrDefault());
            }
            return Session.GetAttachment(attachmentId);
        }
        public ClientValueResult<List<WelreLio.Core.Model.Attachment>> GetAttachments(Guid parentId,
            WelreLio.Core.Model.Attachment.SourceKind kind, bool skipCheck) {
            List<WelreLio.Core.Model.Attachment> attachments = null;
            // The session lookup is keyed by parentId alone, so kind only affects the fetch on a
            // cache miss, and a null list means nothing was cached.
            Session.GetSourceAttachments(parentId, out attachments);
            if (attachments == null) {
                var response = BrainOperations.GetThoughtAttachments(BrainId, parentId, kind);
                // A failed fetch returns its errors and stores nothing in the session.
                if (response.HasFailed()) {
                    return WelreLio.CommonCore.Results.ResultBase<ClientValueResult<List<WelreLio.Core.Model.Attachment>>>.Failure(response.Errors);
                }
                attachments = response.Data.Attachments;
                // The fetched list is cached before hidden entries are removed, and passing
                // skipCheck as true skips that removal entirely.
                Session.KeepSourceAttachments(parentId, attachments);
            }
            if (!skipCheck) {
                RemoveHiddenEntries(attachments);
            }
            // The result is a new list sorted by Position, with ties broken by Name.
            return ClientValueResult<List<WelreLio.Core.Model.Attachment>>.Success(
                attachments.OrderBy(item => item.Position).ThenBy(item => item.Name)
                    .ToList());
        }
        /// <summary>
        /// These last two methods pass BrainId and the caller's arguments directly to
        /// BrainOperations, without touching the session.
        /// </summary>
        public ClientThoughtResult __x__xxx_x__x_x_xxxx_x__(Guid parentId, WelreLio.Core.Model.Attachment.SourceKind kind) {
            return BrainOperations.GetAttachments(BrainId, parentId, kind);
        }
        public AttachmentLookup _xxx__x__x__x__xx__xxxxx(Guid attachmentId) {
            return BrainOperations.____x_x_x____xxx___xxxx_(BrainId, attachmentId);
        }
    }
}
