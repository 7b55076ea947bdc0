/*
 * Manages the attachments kept on disk for items. It resolves their on-disk paths, imports dropped
 * files and folders into storage, and moves external files in and stored files out. It also
 * prepares the stored files of Thought items before a final call on those items, and keeps
 * embedded images in step with markdown notes. Most work goes through one attachment store member
 * plus PathResolver, which is read again on each use, and user choices come back from prompt calls
 * as the chosen label string. Disk and record changes run inside a using scope opened for each
 * operation. Text literals pass through DecodeString before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using AttachmentEntry = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x;
using AttachmentKind = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x;
using ParentKind = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x;
using ContentKind = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxxx____x_x_x___xx_;
using TransferMode = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxxx___xxxx_x_xxx__xx_;
using FileLockState = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_____x_xxx___xx;
using ImportMode = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x___x_xx_x___xxxx__x__x;
using EntryCategory = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._____xx_xxx___x__x___xxx;
using NoticeKind = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx_x__xx______x_x_x__x;
using DropTarget = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_.___x__xx____xx_xxxxxx__;
using SearchScope = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_____xxx_xxxxxx__x;
using SearchHit = WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx;
using AttachmentWithPath = WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x__xxx_xx_xx_xxx__;
using OperationResult = WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._x_xx____xxx__xx_xxxxxx;
using OperationResultBase = WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._x_xx____xxx__xx_xxxxxx>;
using StatusResult = WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_;
using StatusResultBase = WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_>;
using StringResult = WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xxxx_xx_x_x__xx_xx__x<string>;
using StringResultBase = WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xxxx_xx_x_x__xx_xx__x<string>>;
using IntResultBase = WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xxxx_xx_x_x__xx_xx__x<int>>;
using AttachmentListResult = WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xxxx_xx_x_x__xx_xx__x<System.Collections.Generic.List<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x>>;
using AttachmentWithPathListResult = WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xxxx_xx_x_x__xx_xx__x<System.Collections.Generic.List<WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x__xxx_xx_xx_xxx__>>;
// using Localizer = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____; (joined: the global alias Localizer names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using LogFormat = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x;
using PathNaming = WelreLio.__xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________;
using FileOperations = WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_._x_xxx___x____x_xxx_x_x_;
using ImportEntry = WelreLio.____xxxxx_x_x__x_x___._xxxx_xx_xxx__xxx_______.___x__xxx______xxxx_x;
using ImportRequest = WelreLio.____xxxxx_x_x__x_x___._xxxx_xx_xxx__xxx_______._x_x_xx__________x_xx_;
using Notification = WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx;

namespace WelreLio.____xxxxx_x_x__x_x___
{
    public class __x___xxxxxxxxxxx_xxxx__ : _x_x_x__xx_xxxx_xx__x_xx
    {
        /// <summary>
        /// Set once by the constructor and used only by the refresh override further down, which
        /// hands it a parent id, a parent kind and a settings value; the transfer, export and
        /// import paths reach it through that override after folder changes.
        /// </summary>
        private readonly _x___xx_x_x_xxx_xxx___xx _attachmentWatcher;

        /// <summary>
        /// Read again on every access from a member that may be null, so this yields null until
        /// that member is set; the methods below use the result directly and so rely on
        /// initialization having run.
        /// </summary>
        private WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_._x_xxx___xxxx_xxxx_xx_xx PathResolver
        {
            get { return __x_x_xx_xxxx_____x_xx__?._x___xxx_xxx___xxx_x___; }
        }

        /// <summary>
        /// Prepended to stored files by the conversion loop further down; only the first of the
        /// three bytes is compared when deciding whether a file already starts with them.
        /// </summary>
        private readonly byte[] _utf8Bom = new byte[] { 239, 187, 191 };

        /// <summary>
        /// Every dependency except the watcher goes to the base class; the watcher is the only
        /// state this class keeps itself.
        /// </summary>
        public __x___xxxxxxxxxxx_xxxx__(WelreLio._x__xx_xxx___x_xxxxx__xx._x_xx_xxxx____xx___xx__x userInterface,
            _x_xx_xx_x_xxxx_x_x_xxx_ locationServices,
            IClientLogic clientLogic,
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx___x_xx_xx_x_x___.ISyncDataStore syncDataStore,
            WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_.___xxxxxxx_xxxxxx_xx_x_x fileHelper,
            __xxxx_x__________x___xx settings,
            WelreLio.____xxxxx_x_x__x_x___._xx_xx_x___x_x__xxx____.__x____x___x_x_x____x_ pluginHost,
            WelreLio.____xxxxx_x_x__x_x___._xx_____xx__xxx___xx_xxx._xxx__x_xx_xxx_xxxxx___ indexer,
            _x___xx_x_x_xxx_xxx___xx attachmentWatcher,
            _x_xx_x_x__xxxx_xx_x_xx thumbnailProvider,
            WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_ brainModel,
            WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_.IBrainFilePathResolverFactory pathResolverFactory,
            WelreLio.__xx__xxxx___x_xxx_x.ISearcher searcher,
            WelreLio._x__xx_xxx___x_xxxxx__xx.__x_x____x_x_x_x_xxx_x__._xx__xx____xx_x_x__xxx_ dataAccess,
            _xx_xxxx_xxxxxxxx_x__xxx syncManager,
            IActivationPreventer activationPreventer)
            : base(userInterface, locationServices, clientLogic, syncDataStore, fileHelper, settings, pluginHost, indexer,
                brainModel, dataAccess, syncManager, thumbnailProvider, pathResolverFactory, searcher, activationPreventer)
        {
            _attachmentWatcher = attachmentWatcher;
        }

        /// <summary>
        /// Initialization code that is used for both Analysis and Execution
        /// </summary>
        protected override void _xxxx_x_______x__xx__xx(_xxxx____x_xx__xx____x options, string basePath = null,
            bool isReload = false)
        {
            // A new instance is built on every call, reloads included, so anything held by the
            // previous one is dropped before the steps below run.
            _xx_x_____xxx_xx_x_xx = new _____xx_xx_x_xx_xx_xx_x_();
            // Created with a reference back to this object; the import routine later uses this
            // member and the one above to move and restore the selection.
            _xx__x___x_xxxx__xx_x = new _x__x___x__xx_x_xx_xxxxx(this);
            _xx__xx__x_xx__xxxx___x_();
            // Logs three values through the format helper; the trailing number is passed to the
            // logger as given.
            Log._x__x_xx_x_xxx__x_xx_xxx(LogFormat.___xxx___x_x__xxx____x(DecodeString("", "°\u0088Ä}b¹\u00900*c¡O"),
                new object[] { ___xxxx___xxxxxx____x_xx, options.___xxx____xxx___xx__x___, ____x_x_xx_x_x__xx_x_xxx }), 53);
            // Derived from the options before the conditional step below, which reads a flag from
            // another member of the same options.
            _x_x_xx_xx_x__x_____x_x_ = __xxxx______xx_x_x___x.____x_x__x_xxx_x___xx___(options);
            // Runs only when the flag is set and the needed value is present, so a missing value
            // skips the step instead of failing.
            if (options.____x_x__x_x_xxxxx_x_x_._xxx____xx___xxx_x_xx__ && options._____x_xx____xxx__xxxxx_ is not null)
                ___x_x_________xxx_xxx(options._____x_xx____xxx__xxxxx_);
            // The null-conditional call skips notification when that member is absent; isReload is
            // forwarded so the receiver can tell a first load from a reload.
            ___xx_x_xx____xxxx__x__x?.__x___xxxxx__x_xx__x_xx(this, isReload);
        }

        /// <summary>
        /// Lists the parent's attachments, passing true to the lookup, and either forwards the
        /// failure with its errors converted to the path-list result type or pairs each entry with
        /// its resolved path in the lookup's order.
        /// </summary>
        public AttachmentWithPathListResult _xxxx__x__xxxx______xxx_(Guid parentId, ParentKind parentKind)
        {
            AttachmentListResult attachments = _xx_x_x_x_xxx_xx___x_x__(parentId, parentKind, true);
            if (attachments.___xxx_x____xxx_xxx__xx_())
            {
                return attachments.____xxx_x__x_x__xxxx_xx_<AttachmentWithPathListResult>();
            }
            return AttachmentWithPathListResult._____xxx_xx__x_x_x_x__x_(_____x_xxx___x__x_x_x_xx(attachments.Item));
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, wrapped to 16 bits by the char
        /// cast, and the character at index i is XORed with (seed + 7i) mod 255, so masks stay
        /// within 0 to 254. For key codes 100, 101, 102 and 103 the seed is 406, index 0 uses 406
        /// mod 255 = 151 and index 1 uses 413 mod 255 = 158. Applying the function twice returns
        /// the input, and an empty encoded string gives an empty result.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Unlike the method above, a failed lookup yields an empty list instead of errors, so
        /// callers see a failure and no matches alike.
        /// </summary>
        public List<AttachmentWithPath> __x_xxx__x_x_xxxx__xxx__(Guid parentId, ParentKind parentKind, string pathPrefix)
        {
            OperationResult result = __x____x__xx_xxx__xxxx__._x_x____xx__xx_x_xx_xx_x(_xxxx____x__xx____x_x_x, parentId, parentKind);
            if (result.___xxx_x____xxx_xxx__xx_())
            {
                return new List<AttachmentWithPath>();
            }
            // Sorted by Position and then Name before paths are attached, so the returned list
            // keeps that order.
            List<AttachmentEntry> attachments = result.Data.Attachments.OrderBy(o => o.Position).ThenBy(o => o.Name).ToList();
            // StartsWith is a plain string prefix test, not a folder test: with prefix "C:\d\f",
            // both "C:\d\f\a.txt" and "C:\d\fx.txt" pass, while "C:\d\f" itself is excluded by the
            // inequality.
            return _____x_xxx___x__x_x_x_xx(attachments)
                .Where(o => o._xx___x_x__xx__x_x_____x.StartsWith(pathPrefix) && o._xx___x_x__xx__x_x_____x != pathPrefix)
                .ToList();
        }

        /// <summary>
        /// Wraps one entry with its path. A null entry gives null, and the path stays empty when
        /// the flag checked below is set or the entry has no Location.
        /// </summary>
        public AttachmentWithPath ___x__x__xx___x_x____xx_(AttachmentEntry attachment)
        {
            if (attachment is null)
            {
                return null;
            }

            // The resolver is not consulted in either empty case, so entries without a Location
            // never reach it.
            string path = __x_x_xx_xxxx_____x_xx__.___xxx__xx__xx_x_x_x || attachment.Location == null
                ? ""
                : PathResolver.____x__x_xxxxx__x__xx(attachment);
            return new AttachmentWithPath(attachment, path);
        }

        /// <summary>
        /// Applies the same empty-path rule as the single-entry method to each element, returning a
        /// new list of the same length and order as the input.
        /// </summary>
        public List<AttachmentWithPath> _____x_xxx___x__x_x_x_xx(List<AttachmentEntry> attachments)
        {
            var result = new List<AttachmentWithPath>();
            foreach (AttachmentEntry attachment in attachments)
            {
                string path = __x_x_xx_xxxx_____x_xx__.___xxx__xx__xx_x_x_x || attachment.Location == null
                    ? ""
                    : PathResolver.____x__x_xxxxx__x__xx(attachment);
                var withPath = new AttachmentWithPath(attachment, path);
                result.Add(withPath);
            }

            return result;
        }

        /// <summary>
        /// Collects capture group 1 of every match. The set drops repeats with the default
        /// case-sensitive comparer, so "a.png" and "A.png" stay as two references. A new Regex is
        /// built on each call.
        /// </summary>
        private HashSet<string> ExtractFileReferences(string notes)
        {
            var references = new HashSet<string>();

            var regex = new Regex(DecodeString("\u0004wH\t\u0015\u000FãÕ¿úú\u0088ÅÞÛ¦\u00AD¼\u008AòÌ°ÂÔ8I\"P|\tMoBx:c\u000ElNS0U9ç\u00A0òÆÙ\u009DÍ\u009Aåõáê\u009BÌ®\u008EÛ\u009BXw'g\u000Cs\u001F\u001B\u0004\u0005f\u00148M\u00013\u000EHþ§Ê¨²\u009Fì\u0099ý£ä¶\u008A¥ÔÞ\u008E¦,!`yyY[VX14%&:\u0018\u0018\u0004\u001Eüàçóµ\u008A\u0084\u009Bä\u0096", "»Ú\u0005¼j\u00A0â\u0086«"), RegexOptions.None);
            foreach (Match match in regex.Matches(notes))
            {
                var reference = match.Groups[1].Value;
                references.Add(reference);
            }

            return references;
        }

        /// <summary>
        /// Returns old-id to new-id pairs for files named in the notes that are missing from this
        /// parent's folder but exist as another attachment. Each such file is copied in under a
        /// fresh Guid name and registered with the parent, and the caller rewrites the notes text
        /// with the map.
        /// </summary>
        private Dictionary<Guid, Guid> CopyReferencedAttachments(Guid parentId, ParentKind parentKind, string notes)
        {
            var replacements = new Dictionary<Guid, Guid>();

            HashSet<string> references = ExtractFileReferences(notes);
            string folder = PathResolver.__x_x_x_x_xx_x_x_x__x_x_(parentId);
            foreach (string reference in references)
            {
                string path = Path.Combine(folder, reference);
                // A reference qualifies only when all three tests pass in order: no file at that
                // path, a name without extension that parses as a Guid, and no successful
                // embedded-image lookup for that id under this parent. Short-circuiting means the
                // lookup runs only for missing Guid-named files, so "x.png" is never copied.
                if (!File.Exists(path) && Guid.TryParse(Path.GetFileNameWithoutExtension(path), out Guid attachmentId) &&
                    !__x____x__xx_xxx__xxxx__.____x_xx___x_x_xxxxxx_xx(_xxxx____x__xx____x_x_x, parentId, parentKind, path,
                        attachmentId, AttachmentKind.EmbeddedImage).___xxx___xxx__xx______x())
                {
                    // The original is found by id alone, so it may belong to any parent. A null
                    // entry or a missing source file leaves the reference unmapped and the text
                    // unchanged.
                    AttachmentEntry original = ____x__x_x__x_xx_xx____x(attachmentId);
                    AttachmentWithPath originalWithPath = ___x__x__xx___x_x____xx_(original);
                    if (originalWithPath is not null && File.Exists(originalWithPath._xx___x_x__xx__x_x_____x))
                    {
                        var newId = Guid.NewGuid();
                        replacements.Add(attachmentId, newId);

                        // The copy keeps the original's extension, so a source ending ".jpg"
                        // becomes "<newId>.jpg" and the notes only need their Guid part replaced.
                        string newFileName = newId.ToString() + Path.GetExtension(originalWithPath._xx___x_x__xx__x_x_____x);
                        string newPath = Path.Combine(folder, newFileName);

                        // Ensures the folder exists, since a parent with no stored files yet may
                        // have none; File.Copy without overwrite would throw on an existing
                        // target, which the fresh Guid name avoids.
                        Directory.CreateDirectory(folder);
                        File.Copy(originalWithPath._xx___x_x__xx__x_x_____x, newPath);

                        // Registers the copy with the parent only once the file is on disk.
                        __xx___xxxxxx_xx___xxxxx(newPath, parentId, parentKind);
                    }
                }
            }

            return replacements;
        }

        /// <summary>
        /// Forwards to the resolver; the file-name scan below lists the same folder.
        /// </summary>
        protected override string _xxxx____x_xx_x___xxxx__(Guid parentId)
        {
            return PathResolver._xx_x__x_x_x_x_x_xx_xx_x(parentId);
        }

        /// <summary>
        /// Returns the file names in the parent's folder, leaving out two prefixes. Each kept path
        /// goes through the base type's static helper before it is added, so the set holds that
        /// helper's output rather than raw paths.
        /// </summary>
        protected override HashSet<string> _xxxxx__x____xx(Guid parentId)
        {
            var fileNames = new HashSet<string>();

            string folder = PathResolver._xx_x__x_x_x_x_x_xx_xx_x(parentId);

            // Perhaps the directory doesn't exist
            if (!Directory.Exists(folder)) return fileNames;

            foreach (var file in Directory.GetFiles(folder))
            {
                var fileName = Path.GetFileName(file);

                // Both prefix tests ignore case, so a name starting with either prefix in any
                // casing is left out.
                if (!fileName.StartsWith(DecodeString("8", "<Ü\u0092j¯ú?iS"), StringComparison.InvariantCultureIgnoreCase) &&
                    !fileName.StartsWith(FileOperations._x_xx_xxxxx____x__x____x(ContentKind.BrowserPreview),
                        StringComparison.InvariantCultureIgnoreCase))
                {
                    fileNames.Add(_x_x_x__xx_xxxx_xx__x_xx.____xx_______xx__xx__x__(file));
                }
            }

            return fileNames;
        }

        /// <summary>
        /// For browser-preview content, the notes are rewritten against the parent's folder and
        /// stored through a separate call. For markdown notes, the stored files are reconciled with
        /// the text. The final call then saves whatever notes text results.
        /// </summary>
        public override StatusResult _x__x_xxxx__x_x_x______x(Guid parentId, ParentKind parentKind, string notes,
            bool flag, ContentKind contentKind)
        {
            if (contentKind == ContentKind.BrowserPreview || contentKind == ContentKind.BrowserPreview)
            {
                // The folder and flag go to the static helper, whose output replaces notes for
                // both the store call on the next line and the final save.
                string folder = _xxxx____x_xx_x___xxxx__(parentId);
                notes = _x_x_x__xx_xxxx_xx__x_xx._xxx__xxx__xx__xx_xxx__x(notes, folder, flag);
                _x____x_x_xxxxxx___x_x__(parentId, notes);
            }
            if (contentKind == ContentKind.MarkdownNotes)
            {
                // The markdown notes first pass through the base-class transform, and everything
                // below works on its output.
                notes = ____xx_x___x_xx_x_xx___(parentId, parentKind, notes, DecodeString("»\u0093pna", ""));
                // Only entries of type File are read as extra note text, and only if their
                // Location ends with the decoded suffix, ignoring case, and the flag tested last
                // is false.
                IEnumerable<AttachmentEntry> noteFiles = __x____x__xx_xxx__xxxx__._x_x____xx__xx_x_xx_xx_x(
                        __x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, parentId, parentKind).Data.Attachments
                    .Where(o => o.Type == AttachmentKind.File &&
                                o.Location.EndsWith(DecodeString("\u009FÕÛ", "ïm\nJÃæ.x[¤"), StringComparison.InvariantCultureIgnoreCase) &&
                                !o._x_x_______xx__x_____);
                string allNotes = "";
                Dictionary<Guid, Guid> replacements;
                // Builds the text that is scanned for references: the notes, then each note file's
                // content followed by a separator. Files named only inside those note files are
                // therefore kept too.
                if (noteFiles.Any())
                {
                    var builder = new StringBuilder();
                    builder.Append(notes);
                    foreach (AttachmentEntry noteFile in noteFiles)
                    {
                        // The reader owns the content stream and closes it when its using block
                        // ends.
                        var content = _xx___x_x__x_x______x__x(noteFile.Id);
                        string text = "";
                        using (var reader = new StreamReader(content.__x__xxxx____x_x_____xx_))
                        {
                            text = reader.ReadToEnd();
                        }
                        builder.Append(text);
                        builder.Append(DecodeString("R", "Û×'}"));
                    }
                    allNotes = builder.ToString();
                }
                else
                {
                    allNotes = notes;
                }
                // Must run before the sweep at the end of this branch, because the copies get new
                // ids that only appear in the text after the replacements below.
                replacements = CopyReferencedAttachments(parentId, parentKind, allNotes);
                // Each old Guid string is replaced in both strings. The notes string is what gets
                // saved, and allNotes is updated so that the sweep sees the new names and keeps
                // the copies. If id A maps to B, "A.png" becomes "B.png", and the stored "B.png"
                // then counts as referenced.
                foreach (Guid oldId in replacements.Keys)
                {
                    notes = notes.Replace(oldId.ToString(), replacements[oldId].ToString());
                    allNotes = allNotes.Replace(oldId.ToString(), replacements[oldId].ToString());
                }
                // Deletes stored files that are no longer mentioned anywhere in the combined text.
                RemoveUnreferencedAttachments(parentId, allNotes);
            }
            // The save happens for every content kind; the two branches above only change the text
            // that is saved.
            return __x____x__xx_xxx__xxxx__._xx_x__xx_xxxxxxxxxx__(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___,
                parentId, parentKind, notes, contentKind);
        }

        /// <summary>
        /// A stored file counts as referenced when its name without extension appears anywhere in
        /// the normalized notes, by an ordinal, case-sensitive substring test. A file named
        /// "3f2a-….png" is kept if the text contains "3f2a-…" in a link or in plain prose.
        /// Unreferenced files whose name parses as a Guid are deleted as attachments by that id,
        /// while any other name is only logged and the file stays.
        /// </summary>
        private void RemoveUnreferencedAttachments(Guid parentId, string notes)
        {
            HashSet<string> storedFiles = GetStoredAttachmentFiles(parentId);
            var referencedFiles = new HashSet<string>();
            // The notes go through the same static helper that produced the stored file names, so
            // both sides of the comparison share one transform.
            notes = _x_x_x__xx_xxxx_xx__x_xx.____xx_______xx__xx__x__(notes);
            foreach (string file in storedFiles)
            {
                string name = Path.GetFileNameWithoutExtension(file);
                if (notes.Contains(name))
                {
                    referencedFiles.Add(file);
                }
            }
            // Removing the referenced names leaves exactly the unreferenced ones for the loop
            // below.
            storedFiles.ExceptWith(referencedFiles);
            foreach (string file in storedFiles)
            {
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(file), out Guid attachmentId))
                {
                    __x____x__xx_xxx__xxxx__.__x__x_xxxx_xxx____xxx_x(_xxxx____x__xx____x_x_x, attachmentId);
                }
                else
                {
                    Log._xxxx_x_x__xx_xx_x__x_(LogFormat.___xxx___x_x__xxx____x(DecodeString("ÒàðäÓÏÒÌÚ¢í²²\u008E\u008CÐ\u0092\u0090ebauVLBRZe%=z%\r\u0003\u0013\táÞüìÓÂÊøÝ±¡µ·¨\u0088£\u009B\u008FfyXu~AHGz6=146\u0008\t\u001D\u000Eò¨øÿñÈ\u008BÐÜà®©»³\u0091\u008F\u0095Â ", ":@¡k \u0098V") + file, Array.Empty<object>()), 274);
                }
            }
        }

        /// <summary>
        /// Lists the files in the folder that the copy step writes into, skipping one prefix
        /// regardless of case; a missing folder yields an empty set.
        /// </summary>
        private HashSet<string> GetStoredAttachmentFiles(Guid parentId)
        {
            var files = new HashSet<string>();
            string folder = PathResolver.__x_x_x_x_xx_x_x_x__x_x_(parentId);
            if (!Directory.Exists(folder))
            {
                return files;
            }
            foreach (string file in Directory.GetFiles(folder))
            {
                if (!Path.GetFileName(file).StartsWith(DecodeString("!", "\u00AD\u000CÂ\u0092qèU\u009BÈ"), StringComparison.InvariantCultureIgnoreCase))
                {
                    files.Add(_x_x_x__xx_xxxx_xx__x_xx.____xx_______xx__xx__x__(file));
                }
            }
            return files;
        }

        /// <summary>
        /// The folder comes from the resolver, and the url is a fixed decoded prefix followed by
        /// fileName exactly as given, with no escaping.
        /// </summary>
        protected override void ___xx__x_x_xx_x__x__xx(Guid parentId, string fileName, out string folder, out string url)
        {
            folder = PathResolver._xx_x__x_x_x_x_x_xx_xx_x(parentId);
            url = DecodeString("\u000F`ZH&9~", "\u0095\u00945ÇB±±ëöÏ") + fileName;
        }

        /// <summary>
        /// Walks every attachment with a resolved path and prepends the three marker bytes to each
        /// existing file whose first byte differs from the first marker byte. totalCount covers
        /// every listed attachment and updatedCount only the rewritten files; both stay zero when
        /// the listing fails.
        /// </summary>
        public void _x__xxx_x_x_x___xxxxx___(out int totalCount, out int updatedCount)
        {
            totalCount = 0;
            updatedCount = 0;
            AttachmentListResult result = __x_x_x___xx_x__x_x_xx_();
            if (result.___xxx_x____xxx_xxx__xx_())
            {
                return;
            }
            List<AttachmentWithPath> attachments = _____x_xxx___x__x_x_x_xx(result.Item);
            totalCount = attachments.Count;
            foreach (AttachmentWithPath attachment in attachments)
            {
                string path = attachment._xx___x_x__xx__x_x_____x;
                // Entries with an empty or missing path are counted in totalCount but never
                // opened.
                if (File.Exists(path))
                {
                    try
                    {
                        // ReadByte returns -1 on an empty file, which differs from 239, so an
                        // empty file gets the three bytes and ends up three bytes long.
                        int firstByte = 0;
                        using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                        {
                            firstByte = stream.ReadByte();
                        }
                        if (firstByte != _utf8Bom[0])
                        {
                            // The whole content is read before the write stream opens. The marker
                            // plus the content is three bytes longer than the old file, so every
                            // old byte is overwritten even though the file is not truncated.
                            byte[] content = File.ReadAllBytes(path);
                            FileInfo info;
                            using (var stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
                            {
                                stream.Write(_utf8Bom, 0, _utf8Bom.Length);
                                stream.Write(content, 0, content.Length);
                            }
                            // Counted before the metadata update, so a file whose update throws is
                            // both counted and logged.
                            updatedCount = updatedCount + 1;
                            info = new FileInfo(path);
                            // Records the file's new UTC write time and length against the
                            // attachment id.
                            __x____x__xx_xxx__xxxx__._xx___xxx_x__x___xx_xxx_(_xxxx____x__xx____x_x_x,
                                attachment._xxx_x_x___x_xx____x__x, info.LastWriteTimeUtc, info.Length);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one file is logged with its path and message, and the loop
                        // moves on to the next file.
                        Log.____xx____x____xx_______(LogFormat.___xxx___x_x__xxx____x(DecodeString("ø¤¥¿¿\u0085È\u009B\u0099Ýdhw:cgb\u0016I+k40\u000C\u0002N\u0014\u0008£", "") + path + DecodeString("¡ìúó½ÐÄ\u0092", "") + ex.Message, Array.Empty<object>()), 332);
                    }
                }
            }
        }

        /// <summary>
        /// Hands the parent to the watcher together with a settings value; the transfer, export and
        /// import paths call this after folder changes.
        /// </summary>
        public override void _xxx_xx_x__xx___x_____x(Guid parentId, ParentKind parentKind)
        {
            _attachmentWatcher._xxxxxxx_x_x__x__x_xx__x(parentId, parentKind, __x_x_xx_xxxx_____x_xx__.____x_x__x_x_xxxxx_x_x_);
        }

        //
        // Internal helper methods
        //
        protected override string ____x__x_x___x_xx_xx___x(string location)
        {
            AttachmentEntry attachment = __x_xxxx____xx___x___xx(location);
            if (attachment is null)
            {
                return null;
            }

            return PathResolver.____x__x_xxxxx__x__xx(attachment);
        }

        /// <summary>
        /// Moves or copies one external file or folder into the parent's storage. The location must
        /// still exist, File and Folder kinds must pass the lock check, and the type and location
        /// must validate. A name clash with a stored File or Folder prompts for cancel, rename or
        /// overwrite. Only ExternalFile and ExternalFolder are transferred, and other kinds get an
        /// error naming the type. Cancel returns success with an empty string, so callers must read
        /// an empty value as no change.
        /// </summary>
        public StringResult _xxx___x_xx_x_x____x_xx_(AttachmentEntry attachment, TransferMode mode)
        {
            // Just check the the file still exists
            if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
            {
                // The user sees a dialog before the error result is returned.
                _x_xxx_x_xx___x_x__xxxx._xxx__xxxxxx_x___xxxx_(
                    Localizer.GetText(DecodeString("VGZCVY b\u0012.\u0015\t\u000C\u001E\u0010áåæ·æÎÂÐò¬¾\u0097·ª\u0088\u0089", "¯N®nFýaæ{s"), 0, false),
                    Localizer.GetText(DecodeString("", "7&zTù¶³\u009BãÙÁÎî¨ºÌÜê\u0099è"), 1, false));
                return StringResultBase._____xx_xxx_xxxxx_xxx_x(new string[]
                {
                    Localizer.GetText(DecodeString("%\u0015\u001C\u001A\u000E\u00ADÌøôúèÂÀý\u00AD¼¾³", "Ð¡\nãPI¯Ï\t\u008Fóx,\u007F"), 0, false)
                });
            }
            string location, error, fileName;
            AttachmentListResult siblings;
            AttachmentWithPath existing;
            string targetPath;
            if (attachment.Type == AttachmentKind.File || attachment.Type == AttachmentKind.Folder)
            {
                string storedPath = PathResolver.____x__x_xxxxx__x__xx(attachment);
                // Any state other than Loaded returns an error built from a null list rather than
                // from messages.
                if (_xx______xxx_x__x__x____(storedPath, true, true) != FileLockState.Loaded)
                {
                    return StringResultBase._____xx_xxx_xxxxx_xxx_x((List<string>)null);
                }
            }
            location = attachment.Location;
            // The static validator reports its reason through error, which becomes the only
            // message of the failure result.
            if (!_x_x_x__xx_xxxx_xx__x_xx.___x_xx___xx____xxx_x_x(attachment.Type, location, out error))
            {
                return StringResultBase._____xx_xxx_xxxxx_xxx_x(new string[] { error });
            }
            //
            // Destination File
            //
            fileName = "";
            // Both branches take the last segment of the location, so "C:\in\report.txt" gives
            // "report.txt" either way. That name is used in storage unless a clash renames it.
            fileName = attachment.Type == AttachmentKind.ExternalFolder
                ? Path.GetFileName(location)
                : new DirectoryInfo(location).Name;
            // Siblings are listed with false passed to the lookup, and a failure aborts with its
            // errors before any prompt.
            siblings = _xx_x_x_x_xxx_xx___x_x__(attachment.SourceId, attachment.SourceType, false);
            if (siblings.___xxx_x____xxx_xxx__xx_())
            {
                return StringResultBase._____xx_xxx_xxxxx_xxx_x(siblings.Errors);
            }
            // Matches only stored File or Folder entries whose name equals the attachment's name
            // after ToLower, so "Report.TXT" clashes with "report.txt"; SingleOrDefault throws if
            // more than one sibling matches.
            existing = _____x_xxx___x__x_x_x_xx(siblings.Item).SingleOrDefault(o =>
                (o._xxxx_x_xx_xx___x_xxx == AttachmentKind.File || o._xxxx_x_xx_xx___x_xxx == AttachmentKind.Folder) &&
                o._x__x_xx____x_xxxx_x__x.ToLower() == attachment.Name.ToLower());
            if (existing is not null)
            {
                string title = Localizer.GetText(DecodeString("\u00151>\n\u0002\u0013UÄàüòÛÝÅÀÎ\u0082§¡°±\u008D\u0088\u0086×Ua{zx", "ä[d¬\u0098;÷[¼õù÷¶o1"), 0, false);
                string message = Localizer.GetText(DecodeString("LfwqKL\u001C\u007F)++\u0010$\n\u0019\u0005;\u0010èëøòÁÝ\u009EãÛ½¸", ""), new string[] { attachment.Name });
                string overwrite = Localizer.GetText(DecodeString(">èéãùú\u008AíÛÕ¥\u0082¶¼¯\u0097©\u009E\u0096fkgvh\rxTHS'.1", "ôOÅpC\u0092Ó"), 0, false);
                string cancel = Localizer.GetText(DecodeString(":ìíÿõÆ\u0086éßÑ¡\u008Eª°\u0093\u0093\u00AD\u009A\u0092bg{zT\t}AS3", "\u001CÁHX§\u00900æ4ï,\""), 0, false);
                string rename = Localizer.GetText(DecodeString("", "\u009E¬ÐE6¡cþ"), 0, false);

                // The prompt returns the chosen label, so the choice is found by comparing strings
                // with the three labels; anything else, the cancel label included, falls to the
                // cancel branch.
                string choice = _x_xxx_x_xx___x_x__xxxx.____x_xx_x_x_xx_x__x__x(title, message, new string[] { cancel, rename, overwrite });
                if (choice == overwrite)
                {
                    // Overwrite deletes the existing attachment, passing true, before anything is
                    // stored; a failed delete stops here with its errors.
                    OperationResult deleteResult = __x___x___xx___xxx_xxxx_(existing._xxx_x_x___x_xx____x__x, true);
                    if (deleteResult.___xxx_x____xxx_xxx__xx_())
                    {
                        return StringResultBase._____xx_xxx_xxxxx_xxx_x(deleteResult.Errors);
                    }
                }
                else if (choice == rename)
                {
                    // Rename keeps only the file-name part of the unique path that the naming
                    // helper derives from the existing entry's path.
                    fileName = Path.GetFileName(PathNaming._x__x_xx_xx_x__x_xxx_xxx(existing._xx___x_x__xx__x_x_____x));
                }
                else
                {
                    // Cancel
                    return StringResult._____xxx_xx__x_x_x_x__x_("");
                }
            }
            targetPath = null;
            //
            // Store the data file
            //
            using (_x_xxx_x_x_x_x___xx__x__._x_x__x_x_____x_x__(null))
            {
                // The target folder is keyed by the attachment's SourceId and created if absent,
                // before the kind check below, so it exists afterwards even when the kind is
                // rejected.
                string folder = __x_x_xx_xxxx_____x_xx__._x___xxx_xxx___xxx_x___._xxxxx__x_xx_x_____x_x_x(attachment.SourceId);
                Directory.CreateDirectory(folder);

                if (attachment.Type == AttachmentKind.ExternalFile || attachment.Type == AttachmentKind.ExternalFolder)
                {
                    targetPath = Path.Combine(folder, fileName);
                    // The transfer call receives the attachment id, its current location, the new
                    // path and the mode.
                    OperationResult moveResult = __x____x__xx_xxx__xxxx__.__x_______xxx_x_xxx__x_x(_xxxx____x__xx____x_x_x,
                        attachment.Id, location, targetPath, mode);
                    if (moveResult.___xxx___xxx__xx______x())
                    {
                        // Folders also trigger the watcher refresh for the source item.
                        if (attachment.Type == AttachmentKind.ExternalFolder)
                        {
                            _xxx_xx_x__xx___x_____x(attachment.SourceId, attachment.SourceType);
                        }
                    }
                    else if (moveResult.___xxx_x____xxx_xxx__xx_())
                    {
                        // A failed transfer is reported in a dialog with its first error, and
                        // execution then continues to the return below.
                        _x_xxx_x_xx___x_x__xxxx._xxx__xxxxxx_x___xxxx_(
                            Localizer.GetText(DecodeString("ü²µ¡§ò¶\u0084\u0094\u0080pbmayGoCJP4", ".o\u0001\u001B"), 0, false),
                            moveResult.Errors[0],
                            new string[] { Localizer.GetText(DecodeString("", "1B;;©ÌÉ"), 0, false) });
                    }
                }
                else
                {
                    return StringResultBase._____xx_xxx_xxxxx_xxx_x(new string[]
                    {
                        string.Concat(DecodeString("%\u001D\u000Càäæò½ÅßÆØ£¯£°²\u0097Ê\u0085\u0081pb.", ""), $"{attachment.Type}")
                    });
                }
            }
            // targetPath holds the new stored location.
            return StringResult._____xxx_xx__x_x_x_x__x_(targetPath);
        }

        /// <summary>
        /// Batch form of the single transfer. Each attachment is checked on its own and its errors
        /// collect in result, while only the valid ones go into one batch call with their target
        /// names and locations. Name clashes are resolved by renaming, without a prompt. A failed
        /// sibling lookup returns at once with only that failure's errors.
        /// </summary>
        public StringResult _x__xxxxxxxxxx_x_xxx__(List<AttachmentEntry> attachments, TransferMode mode, Action<int> progress)
        {
            var result = new StringResult();

            var ids = new List<Guid>();
            var fileNames = new Dictionary<Guid, string>();
            var locations = new Dictionary<Guid, string>();
            foreach (AttachmentEntry attachment in attachments)
            {
                bool isValid = true;
                if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
                {
                    result.Errors.AddRange(IntResultBase._____xx_xxx_xxxxx_xxx_x(new string[]
                    {
                        Localizer.GetText(DecodeString("óÏ¶¤\u00A0÷¦\u008E\u0082\u0090²k\u007FTvUIJ", ""), 0, false)
                    }).Errors);
                    isValid = false;
                }
                // Unlike the single form, the lock check here depends on the mode rather than the
                // kind, and it passes false as its last argument.
                if (mode == TransferMode.Default)
                {
                    string storedPath = PathResolver.____x__x_xxxxx__x__xx(attachment);
                    if (_xx______xxx_x__x__x____(storedPath, true, false) != FileLockState.Loaded)
                    {
                        // Adds the errors of a failure built from a null list, and the attachment
                        // is left out of the batch.
                        result.Errors.AddRange(IntResultBase._____xx_xxx_xxxxx_xxx_x((List<string>)null).Errors);
                        isValid = false;
                    }
                }
                string location = attachment.Location;
                if (!_x_x_x__xx_xxxx_xx__x_xx.___x_xx___xx____xxx_x_x(attachment.Type, location, out string error))
                {
                    result.Errors.Add(error);
                    isValid = false;
                }
                //
                // Destination File
                //
                string fileName = "";
                // Computed for invalid entries as well, but used only for those added below.
                fileName = attachment.Type == AttachmentKind.ExternalFolder
                    ? Path.GetFileName(location)
                    : new DirectoryInfo(location).Name;
                AttachmentListResult siblings = _xx_x_x_x_xxx_xx___x_x__(attachment.SourceId, attachment.SourceType, false);
                if (siblings.___xxx_x____xxx_xxx__xx_())
                {
                    return StringResultBase._____xx_xxx_xxxxx_xxx_x(siblings.Errors);
                }
                AttachmentWithPath existing = _____x_xxx___x__x_x_x_xx(siblings.Item).SingleOrDefault(o =>
                    (o._xxxx_x_xx_xx___x_xxx == AttachmentKind.File || o._xxxx_x_xx_xx___x_xxx == AttachmentKind.Folder) &&
                    o._x__x_xx____x_xxxx_x__x.ToLower() == attachment.Name.ToLower());
                if (existing is not null)
                {
                    fileName = Path.GetFileName(PathNaming._x__x_xx_xx_x__x_xxx_xxx(existing._xx___x_x__xx__x_x_____x));
                }
                if (isValid)
                {
                    // The three collections are keyed by attachment id so the batch call can pair
                    // each id with its name and location; a repeated id makes Add throw.
                    ids.Add(attachment.Id);
                    fileNames.Add(attachment.Id, fileName);
                    locations.Add(attachment.Id, location);
                }
            }
            //
            // Actual SQL based transaction
            //
            using (_x_xxx_x_x_x_x___xx__x__._x_x__x_x_____x_x__(null))
            {
                // One call performs the whole batch inside the scope. It passes false where the
                // export batch passes true and reports progress through the callback.
                OperationResult copyResult = __x____x__xx_xxx__xxxx__.__xx_xx_xxxx__xx__xxx(_xxxx____x__xx____x_x_x, ids,
                    fileNames, locations, mode, false, progress);
                if (copyResult.___xxx_x____xxx_xxx__xx_())
                {
                    // Only the first error from the batch is formatted into the added message.
                    result.Errors.AddRange(IntResultBase._____xx_xxx_xxxxx_xxx_x(new string[]
                    {
                        string.Format(Localizer.GetText(DecodeString("", ""), 0, false), copyResult.Errors[0])
                    }).Errors);
                }
            }
            // The result carries the collected errors but no value.
            return result;
        }

        /// <summary>
        /// Exports one stored File or Folder to destinationPath inside the scope. An existing file
        /// or directory at the destination prompts for cancel, rename or overwrite. Overwrite
        /// deletes it with the file or folder helper that matches the attachment kind, and rename
        /// picks a unique path instead. Other kinds return an error naming the type, and cancel
        /// returns success with an empty string.
        /// </summary>
        public StringResult __xx_xxx_x___xxxxx(AttachmentEntry attachment, string destinationPath, TransferMode mode)
        {
            using (_x_xxx_x_x_x_x___xx__x__._x_x__x_x_____x_x__(null))
            {
                string storedPath;
                if (attachment.Type == AttachmentKind.File || attachment.Type == AttachmentKind.Folder)
                {
                    string path = PathResolver.____x__x_xxxxx__x__xx(attachment);
                    if (_xx______xxx_x__x__x____(path, true, true) != FileLockState.Loaded)
                    {
                        return StringResultBase._____xx_xxx_xxxxx_xxx_x((List<string>)null);
                    }
                }

                if (File.Exists(destinationPath) || Directory.Exists(destinationPath))
                {
                    string title = Localizer.GetText(DecodeString("éÝÚ®¦·ù\u0098\u008C\u0080\u0096¿z`cc]JBUV(+;x\t\r\u001F\u001E\u001C", ""), 0, false);
                    string message = Localizer.GetText(DecodeString("_KH\\XYk\n:6\u0004-\u0017\u001F\u000EðÈý÷ÆËÇÖÈí\u009E´\u00A0«", "×¼¾Çïó"), new string[] { attachment.Name });
                    string overwrite = Localizer.GetText(DecodeString("+\u001F\u001Cèäõ·æÎÂÐù»£¢¬\u009C\u0089\u0083\u0092\u0097jie6MC]XZ!,", "\u0090²fÅÇLþ=sªÌP"), 0, false);
                    string cancel = Localizer.GetText(DecodeString("¶\u0090`d`q3bB^\\\u0005?'&( \u0005\u001F\u001E\u0013ïîàµñÝßÇ", ".å\u0081]É"), 0, false);
                    string rename = Localizer.GetText(DecodeString("", "\u0010Ú\u0082oÝûGQ¤\u009BýiE"), 0, false);
                    string choice = _x_xxx_x_xx___x_x__xxxx.____x_xx_x_x_xx_x__x__x(title, message, new string[] { cancel, rename, overwrite });
                    if (choice == overwrite)
                    {
                        // A failed delete stops the export with an error that includes the
                        // destination path.
                        if (!(attachment.Type == AttachmentKind.File
                                ? FileOperations.___xx_____x_x_xxxx_xx_x(destinationPath)
                                : FileOperations.__x__x_x_x_xxxxx___xxx__(destinationPath, true)))
                        {
                            return StringResultBase._____xx_xxx_xxxxx_xxx_x(new string[]
                            {
                                DecodeString("", "Á\u0080§ÎÝ") + destinationPath + DecodeString("í", "\"Óbk")
                            });
                        }
                    }
                    else if (choice == rename)
                    {
                        // Rename replaces the whole destination with the unique path derived from
                        // it, and that path becomes the returned value.
                        destinationPath = PathNaming._x__x_xx_xx_x__x_xxx_xxx(destinationPath);
                    }
                    else
                    {
                        // Cancel
                        return StringResult._____xxx_xx__x_x_x_x__x_("");
                    }
                }
                // Read through the member directly; this is the same resolver that PathResolver
                // exposes.
                storedPath = __x_x_xx_xxxx_____x_xx__._x___xxx_xxx___xxx_x___.____x__x_xxxxx__x__xx(attachment);

                if (attachment.Type == AttachmentKind.File || attachment.Type == AttachmentKind.Folder)
                {
                    // Uses the same transfer call as the import, but from the stored path out to
                    // the destination. Its result is not inspected here, and destinationPath is
                    // returned as the value.
                    __x____x__xx_xxx__xxxx__.__x_______xxx_x_xxx__x_x(_xxxx____x__xx____x_x_x, attachment.Id, storedPath,
                        destinationPath, mode);
                    if (attachment.Type == AttachmentKind.Folder)
                    {
                        _xxx_xx_x__xx___x_____x(attachment.SourceId, attachment.SourceType);
                    }
                }
                else
                {
                    return StringResultBase._____xx_xxx_xxxxx_xxx_x(new string[]
                    {
                        string.Concat(DecodeString("", ""), $"{attachment.Type}")
                    });
                }

                return StringResult._____xxx_xx__x_x_x_x__x_(destinationPath);
            }
        }

        /// <summary>
        /// Exports several attachments into destinationFolder, each under its own Name. Each clash
        /// asks skip, rename or overwrite separately, and skipped items and failed deletes drop
        /// out. A failed lock check records an error and keeps the item out of the batch. One batch
        /// call then moves the valid items, and every Folder in the input triggers a watcher
        /// refresh.
        /// </summary>
        public StringResult __x___x_xx_xxx_xx____xxx(List<AttachmentEntry> attachments, string destinationFolder,
            TransferMode mode, Action<int> progress)
        {
            var result = new StringResult();

            var ids = new List<Guid>();
            var targetPaths = new Dictionary<Guid, string>();
            var storedPaths = new Dictionary<Guid, string>();
            foreach (AttachmentEntry attachment in attachments)
            {
                // The target uses the attachment's Name, so two inputs with the same name aim at
                // the same path.
                string targetPath = Path.Combine(destinationFolder, attachment.Name);
                bool isValid = true;
                if (attachment.Type == AttachmentKind.File || attachment.Type == AttachmentKind.Folder)
                {
                    string storedPath = PathResolver.____x__x_xxxxx__x__xx(attachment);
                    // Uses the same lock check as the single export; a failure adds a message with
                    // the stored path.
                    if (_xx______xxx_x__x__x____(storedPath, true, true) != FileLockState.Loaded)
                    {
                        result.Errors.Add(DecodeString("Nfzx\u0004BA\u0019))n /\u0006J", "ç\tW¿\u0088¦Àd") + storedPath);
                        isValid = false;
                    }
                }
                // The clash check runs for every item, whether or not it passed the lock check.
                if (File.Exists(targetPath) || Directory.Exists(targetPath))
                {
                    string title = Localizer.GetText(DecodeString("²\u0094d`|}\u000FnFZX\u00013;*\u0014$\u0001\u001B\u001Aïãòì±òÄÀ×§", "°ämór\u0087Øs¯Ä"), 0, false);
                    string message = Localizer.GetText(DecodeString("", "\u0085è´°3$3\u0082À¢Ý"), new string[] { attachment.Name });
                    string overwrite = Localizer.GetText(DecodeString("\u0080¢³µ\u008F\u0080À³\u0095hnWaITZvS-,=1<\u0012C&\u001Eòåñôû", ""), 0, false);
                    string skip = Localizer.GetText(DecodeString("", ""), 0, false);
                    string rename = Localizer.GetText(DecodeString("\u001B\u000F\u000C\u0018\u0014å§ÖþòÀéËÓ²¼\u008C¹³\u0082\u0087\u009B\u009Au&DsxTi]M(", "3ëß`ÏiÜ(Ê"), 0, false);
                    string choice = _x_xxx_x_xx___x_x__xxxx.____x_xx_x_x_xx_x__x__x(title, message, new string[] { skip, rename, overwrite });
                    if (choice == overwrite)
                    {
                        bool deleted = attachment.Type == AttachmentKind.File
                            ? FileOperations.___xx_____x_x_xxxx_xx_x(targetPath)
                            : FileOperations.__x__x_x_x_xxxxx___xxx__(targetPath, true);
                        if (!deleted)
                        {
                            Log.____xx____x____xx_______(LogFormat.___xxx___x_x__xxx____x(DecodeString(" \u000B\u001F_\u000B¦ÿñëÎÈÓÒ\u009E\u00A0´º©\u0095\u0081\u0081\u0091Ýdxg{B@BSS0k", "ÜH®\u008F") + targetPath + DecodeString("\u0091", ""), Array.Empty<object>()), 589);
                            // A failed delete is logged and the item is skipped, while later items
                            // still run.
                            continue;
                        }
                    }
                    else if (choice == rename)
                    {
                        targetPath = PathNaming._x__x_xx_xx_x__x_xxx_xxx(targetPath);
                    }
                    else
                    {
                        // Any choice other than overwrite or rename skips the item.
                        continue;
                    }
                }
                // Only File and Folder kinds can be exported, and any other kind adds an error
                // naming the type.
                if (attachment.Type != AttachmentKind.File && attachment.Type != AttachmentKind.Folder)
                {
                    result.Errors.Add(string.Concat(DecodeString("\\rUK]Q[f, /\u0003\n\u0018\u001A\u001Bëø³îØØÊ\u008C\u009D", ""), $"{attachment.Type}"));
                }
                else if (isValid)
                {
                    ids.Add(attachment.Id);
                    targetPaths.Add(attachment.Id, targetPath);
                    // Passed in the same positions as in the import batch, destination second and
                    // source third, with true as the flag.
                    storedPaths.Add(attachment.Id, __x_x_xx_xxxx_____x_xx__._x___xxx_xxx___xxx_x___.____x__x_xxxxx__x__xx(attachment));
                }
            }
            //
            // Actual SQL based transaction
            //
            using (_x_xxx_x_x_x_x___xx__x__._x_x__x_x_____x_x__(null))
            {
                OperationResult exportResult = __x____x__xx_xxx__xxxx__.__xx_xx_xxxx__xx__xxx(_xxxx____x__xx____x_x_x, ids,
                    targetPaths, storedPaths, mode, true, progress);
                if (exportResult.___xxx_x____xxx_xxx__xx_())
                {
                    result.Errors.AddRange(StringResultBase._____xx_xxx_xxxxx_xxx_x(new string[]
                    {
                        string.Format(Localizer.GetText(DecodeString("", "üý§²\u0002¯à\u0082¿"), 0, false), exportResult.Errors[0])
                    }).Errors);
                }
                // Every Folder in the input refreshes its source item, including those skipped
                // above.
                foreach (AttachmentEntry attachment in attachments)
                {
                    if (attachment.Type == AttachmentKind.Folder)
                    {
                        _xxx_xx_x__xx___x_____x(attachment.SourceId, attachment.SourceType);
                    }
                }
                // The destination folder is returned as the value.
                return StringResult._____xxx_xx__x_x_x_x__x_(destinationFolder);
            }
        }

        /// <summary>
        /// Forwards to the resolver for the parent's path.
        /// </summary>
        public string __x_x___xx__xxxxx__xx(Guid parentId)
        {
            return PathResolver._xxxxx__x_xx_x_____x_x_x(parentId);
        }

        /// <summary>
        /// Returns the parent directory of the resolver's path for the id that the Brain-level
        /// lookup in the deletion method also uses.
        /// </summary>
        public string ____x__x_xxx___x__x___x()
        {
            return Directory.GetParent(PathResolver._xxxxx__x_xx_x_____x_x_x(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___)).FullName;
        }

        /// <summary>
        /// found is not used; a null entry gives null, otherwise the entry's resolved path.
        /// </summary>
        public override string __x___x__x_____xxxx____(bool includeHidden = false)
        {
            AttachmentEntry attachment;
            bool found;
            attachment = ___x__x__xx_x____x_xx__(includeHidden, out found);
            if (attachment is not null)
            {
                return PathResolver.____x__x_xxxxx__x__xx(attachment);
            }

            return null;
        }

        /// <summary>
        /// Deletes every Brain-level attachment whose Location equals location exactly, by an
        /// ordinal, case-sensitive comparison. Each path is resolved after its record is deleted,
        /// from the entry still in memory, and then handed to the base method. A failed lookup does
        /// nothing.
        /// </summary>
        protected override void _x__x___xx_xx_xx__xxx_(string location)
        {
            OperationResult result = __x____x__xx_xxx__xxxx__._x_x____xx__xx_x_xx_xx_x(
                __x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, __x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___,
                ParentKind.Brain);
            if (result.___xxx___xxx__xx______x())
            {
                foreach (AttachmentEntry attachment in result.Data.Attachments.Where(o => o.Location == location))
                {
                    __x___x___xx___xxx_xxxx_(attachment.Id, true);
                    string path = PathResolver.____x__x_xxxxx__x__xx(attachment);
                    _x_x_xx_x__x_x_xxx_xxx(path);
                }
            }
        }

        protected override void ___xxxx___xx___x_xx__(WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xxxxxx_xxxxx_xxx_xx__x_ item,
            string path, ParentKind parentKind)
        {
            // Reading Value on the item's id throws when it has none. A failed listing returns
            // without changes.
            AttachmentWithPathListResult result = _xxxx__x__xxxx______xxx_(item.Data._xx_xx_xxxx_xxx____x_x__.Value, parentKind);
            if (!result.___xxx___xxx__xx______x())
            {
                return;
            }
            foreach (AttachmentWithPath attachment in result.Item)
            {
                // Only the first attachment whose path matches, ignoring case, is deleted.
                if (attachment.___x_xxxx__xxx___x__xxx.Equals(path, StringComparison.InvariantCultureIgnoreCase))
                {
                    __x___x___xx___xxx_xxxx_(attachment._xxx_x_x___x_xx____x__x, true);
                    return;
                }
            }
        }

        /// <summary>
        /// Entry point for dropped files. When a settings flag is off and the source already has
        /// attachments, a notice is shown and nothing is imported. Files that parse as a link to
        /// the same source item, client and key are left out. The rest go to the shared import
        /// routine, with a drop target of Folder whenever targetFolder is given.
        /// </summary>
        public override OperationResult _xxxxx__x_____xx___xx_xx(string targetFolder,
            WelreLio.____xxxxx_x_x__x_x___._xx_xx_x___x_x__xxx____._xx____x__xx__x___xxxx_x source,
            Dictionary<string, ImportMode> importModes,
            __xxx__x__xx_xxxx___xx_ conflictResolution,
            bool keepOriginals,
            params string[] files)
        {
            if (!__x_x_xx_xxxx_____x_xx__.____x_x__x_x_xxxxx_x_x_._x____x_x_xxxx____xx_xxx &&
                _xx_x_x_x_xxx_xx___x_x__(source.___xx_xx_xx_xx__xxx__, source.____x_x_xx_xx__xxx____x, false).Item.Any())
            {
                _x_xxx_x_xx___x_x__xxxx.____xx_x_x___x_xxx_x___x(NoticeKind.AttachmentsPresent);
                return OperationResultBase._____xx_xxx_xxxxx_xxx_x(new string[] { DecodeString("", "]\\\u0091íÅ") });
            }
            var externalFiles = new List<string>();
            DropTarget dropTarget;
            foreach (string file in files)
            {
                string filePath, clientName, brainKey;
                Guid itemId;
                // A file is left out only if the parse succeeds and all three values match; any
                // failure or mismatch keeps it. Because || short-circuits, the out values are
                // compared only after a successful parse.
                if (!__x____xx__x_xx__x_xxxx._x____xxxxx__xxxxxx_____(file, out clientName, out brainKey, out itemId, out filePath) ||
                    source.___xx_xx_xx_xx__xxx__ != itemId ||
                    __x____xx__x_xx__x_xxxx._x_x__xxx_xxxxx__x___xxx(__x_x_xx_xxxx_____x_xx__.__xx_xx____x_xxxx__xx__) != clientName ||
                    __x____xx__x_xx__x_xxxx._x__x___xx_x__x_xx_____(__x_x_xx_xxxx_____x_xx__.__xx_xx____x_xxxx__xx__, _xxxx____x__xx____x_x_x) != brainKey)
                {
                    externalFiles.Add(file);
                }
            }
            dropTarget = targetFolder != null ? DropTarget.Folder : DropTarget.Default;
            // The factory is passed as a lambda, so its object is built only if the routine
            // invokes it.
            return ___x_x__x___xxxx_xx__(new ImportRequest(externalFiles, importModes, conflictResolution, ___xx_____x_xx_x_x___,
                _x_xxx_x_xx___x_x__xxxx,
                () => new WelreLio.____xxxxx_x_x__x_x___._xxxx_xx_xxx__xxx_______._xxxx_x_xxxxx____xxx____(
                    source.___xx_xx_xx_xx__xxx__, source.____x_x_xx_xx__xxx____x),
                dropTarget, targetFolder, keepOriginals));
        }

        /// <summary>
        /// Imports the request's entries inside one scope. It applies the settings gate, confirms
        /// that each source file can be opened and shows warnings for the request's flags. It then
        /// links or stores each entry with name-clash handling, deletes moved top-level source
        /// folders and raises events with the created attachments. Attachments created before a
        /// mid-loop failure stay in place when the error result is returned.
        /// </summary>
        protected override OperationResult ___x_x__x___xxxx_xx__(ImportRequest request)
        {
            List<AttachmentEntry> created;
            var settings = __x_x_xx_xxxx_____x_xx__.____x_x__x_x_xxxxx_x_x_;
            // With the setting off, only a request whose single entry targets the Brain level may
            // carry files or folders; any other request with a File or Folder entry is blocked
            // with a notice.
            if (!settings._x____x_x_xxxx____xx_xxx)
            {
                if (!(request.___x_xx__x_x___x_x____x.Count == 1 &&
                      request.___x_xx__x_x___x_x____x.Single()._xxx_xx__x__x_xx____x_x._x__x_x_x_xxx_xxxxx_x_x_ == ParentKind.Brain))
                {
                    if (request.___x_xx__x_x___x_x____x.Any(o =>
                            o.__xxx___xxx___x__x___x_x == EntryCategory.File || o.__xxx___xxx___x__x___x_x == EntryCategory.Folder))
                    {
                        _x_xxx_x_xx___x_x__xxxx.____xx_x_x___x_xxx_x___x(NoticeKind.ImportBlocked);
                        return OperationResultBase._____xx_xxx_xxxxx_xxx_x(new string[] { DecodeString("ÜÈÄÊ\u0096Ü°¿³º\u0088\u008A\u008B\u009B\u0088w+skE\u0007J\\O\"(==;", "6P\u0007\r") });
                    }
                }
            }
            // Make sure the source files can be read before anything is imported
            foreach (ImportEntry entry in request.___x_xx__x_x___x_x____x.Where(o => o.__xxx___xxx___x__x___x_x == EntryCategory.File))
            {
                try
                {
                    // Only File entries whose flag is set are opened, and only IOException is
                    // caught. Opening and disposing at once checks readability without holding the
                    // file open.
                    if (entry.__x___x____x_x____xx_)
                    {
                        File.OpenRead(entry.___x_x_x__xxxxx_xx_x____).Dispose();
                    }
                }
                catch (IOException)
                {
                    // The first unreadable file stops the whole import before anything is created,
                    // with a dialog, a log line and an error naming the path.
                    _x_xxx_x_xx___x_x__xxxx._xxx__xxxxxx_x___xxxx_(
                        Localizer.GetText(DecodeString("", "\u0007Åë+\u001DÏ£æM·è(ALyc"), 0, false),
                        Localizer.GetText(DecodeString("", "Äµ¿¦j\u009F_\u0094"), 1, false),
                        new string[] { Localizer.GetText(DecodeString("\u00022:!3\rD>3", "%\u0002[½÷Xà]"), 0, false) });
                    Log._xxxx_x_x__xx_xx_x__x_(LogFormat.___xxx___x_x__xxx____x(DecodeString("FY=aSQ\\03':2C\u001D\u0019\u0011\u0013ã\u00ADàéÛÀÞÐ\u009E±£ó¨\u0084\u0089\u008BÖ\u009Bwc~:", "(ÕHÈFfv9\u009E") + entry.___x_x_x__xxxxx_xx_x____, Array.Empty<object>()), 718);
                    return OperationResultBase._____xx_xxx_xxxxx_xxx_x(new string[] { DecodeString("ÈÇ¯ÓåÇÎÂÍ©¨\u00A0õ«\u008B\u0083\u009D\u009D s|luMM\u0011LPf?1:\u0006I\u0016\u0005\u0011è¬", "_æ\u0080ºþ¶ô\u0005") + entry.___x_x_x__xxxxx_xx_x____ });
                }
            }
            // Collects every new attachment from links and stores; it becomes the value of the
            // final result and the payload of the event.
            created = new List<AttachmentEntry>();
            using (_x_xxx_x_x_x_x___xx__x__._x_x__x_x_____x_x__(null))
            {
                // The warnings depend on which values the request's set contains, and more than
                // one may be shown.
                if (request.__xxxxx____xxxxx_xx_xxxx.Contains(_________xxxx__xxx___xx.____x_xx_xx__xxxxxx_x_xx))
                {
                    // The same warning appears as a dialog when the request flag tested at the
                    // stop below is false, and as a warning notification otherwise.
                    if (!request._x_x_x____x_xx_____x__x_)
                    {
                        _x_xxx_x_xx___x_x__xxxx._xxx__xxxxxx_x___xxxx_(
                            Localizer.GetText(DecodeString("\u008D½¤²\u0096Å·\u008Bsg}BtPGW", "oÚ\u0099ä\u009D5©EÓ"), 0, false),
                            Localizer.GetText(DecodeString(" \u001E\u0001\u0015ó¦ÉÿñÁîÊÚ¥¢ª°¸®\u008B\u0089´eiiat", "8³\\\u001D§¦\u0090Fq.¶½Î"), 0, false));
                    }
                    else
                    {
                        Notification notification = Notification.__x_xx_xx___x_xxx_xxx_x_(
                            Localizer.GetText(DecodeString("Æøã÷í\u0088øÆ×\u0087±³²»\u0081\u0089\u0097·cq\\rpBX[", "ØMséJè\u0002"), 0, false),
                            ___xxxx___xxxxxx____x_xx,
                            Notification.__x_x__x_____x__xx_xxxx_.Warning,
                            WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xx__xxx__xx____xxxx_.None);
                        _x_xxx_x_xx___x_x__xxxx.___x___xxx__x_x_x_x_xxx_(notification);
                    }
                }
                if (request.__xxxxx____xxxxx_xx_xxxx.Contains(_________xxxx__xxx___xx._xx_xx____x_xx____x_xxxx))
                {
                    _x_xxx_x_xx___x_x__xxxx._xxx__xxxxxx_x___xxxx_(
                        Localizer.GetText(DecodeString("rL7#!t$\u001A\u001D\u0019\u000FÅèñüÓÔÇÛÛ\u0085£½½", "\u0017+'Í¿\t:O\u00818þ\u009D{"), 0, false),
                        Localizer.GetText(DecodeString("", "<¬Á4¬Ü\u0098Ùv\u007F"), 1, false));
                }
                if (request.__xxxxx____xxxxx_xx_xxxx.Contains(_________xxxx__xxx___xx._x_x_x__x___x_x__x_xx_xx))
                {
                    // The names of File and Folder entries whose flag is false are joined with a
                    // separator and appended to the message; the number 150 is passed to the text
                    // as given.
                    var skippedNames = new StringBuilder();
                    foreach (ImportEntry entry in request.___x_xx__x_x___x_x____x.Where(o =>
                                 o.__xxx___xxx___x__x___x_x == EntryCategory.File || o.__xxx___xxx___x__x___x_x == EntryCategory.Folder))
                    {
                        if (!entry.__x___x____x_x____xx_)
                        {
                            skippedNames.Append(entry._x____xx_x_xx_xxxx_xx__x + DecodeString("\u0088", "£3{0Í\u001CFQ "));
                        }
                    }
                    _x_xxx_x_xx___x_x__xxxx._xxx__xxxxxx_x___xxxx_(
                        Localizer.GetText(DecodeString("", "²iò%×\t"), 0, false),
                        Localizer.GetText(DecodeString("8öùýë\u008EáÇÙÙ\u0085¥½¼º\u0094£\u0095\u0096fyT`|CHPv#1", "\u001BøÚ\u008E0"), 0, new string[] { 150.ToString() })
                        + DecodeString("çþ", "\u0016áªKºÝ") + skippedNames.ToString());
                }
                // With the request flag false, the warnings above are shown and the import ends
                // with an error before any entry is processed.
                if (!request._x_x_x____x_xx_____x__x_)
                {
                    return OperationResultBase._____xx_xxx_xxxxx_xxx_x(new string[] { DecodeString("db|RFZ\\S-\r#7*\u0016C7\u001AìÊÿùêÌÂÆßá¿®¥ý\u0082\u008A\u009E\u008Ad", "¾Î¾¾") });
                }
                // Top level folders are processed first
                foreach (ImportEntry entry in request.___x_xx__x_x___x_x____x.OrderByDescending(o =>
                             !o.___xx_____x_x_x_x_x_ && o.__xxx___xxx___x__x___x_x == EntryCategory.Folder))
                {
                    // Flagged entries are passed over, including children of a skipped folder and
                    // failed links. The ordering is stable within each group, so [file a, nested
                    // b, top-level folder F] runs as F, a, b.
                    if (entry._xxxx___xx___x___xx_xx_)
                    {
                        continue;
                    }
                    ImportMode importMode;
                    // The mode is looked up by full source path, then by that path with the
                    // decoded fragment replaced; if neither key exists the loop throws, naming the
                    // path and the first key.
                    if (request._xx__xxx__xx__x_____xx_x.ContainsKey(entry.___x_x_x__xxxxx_xx_x____))
                    {
                        importMode = request._xx__xxx__xx__x_____xx_x[entry.___x_x_x__xxxxx_xx_x____];
                    }
                    else
                    {
                        string trimmedPath = entry.___x_x_x__xxxxx_xx_x____.Replace(DecodeString("F", "MØPï×"), DecodeString("", ""));
                        if (request._xx__xxx__xx__x_____xx_x.ContainsKey(trimmedPath))
                        {
                            importMode = request._xx__xxx__xx__x_____xx_x[trimmedPath];
                        }
                        else
                        {
                            throw new Exception(DecodeString("vJ1-02\u000C\r\u0001\u00029íøâöÓÎÚÜÓ\u00AD\u008E¸»«Æ\u0084\u0087ÛncbkvHJ\u0014P'0p7", "Aô\u009CdõD[\u0003E}©")
                                                + entry.___x_x_x__xxxxx_xx_x____ + DecodeString("", "mÂâ\u009E\u0007¢n")
                                                + request._xx__xxx__xx__x_____xx_x.Keys.FirstOrDefault() + DecodeString("&", "\u0083G8C\u0088Ì"));
                        }
                    }
                    var destination = entry._xxx_xx__x__x_xx____x_x;
                    // Link entries and entries imported in Link mode become links, and the target
                    // id depends on the destination flag.
                    if (entry.__xxx___xxx___x__x___x_x == EntryCategory.Link || importMode == ImportMode.Link)
                    {
                        Guid targetId = destination.__x__x__xxx_xx_x_xx_xxx_
                            ? destination._xx_xxx_x__x_xx_x_xx___
                            : destination.__x_xx_x___x____xx___x;
                        OperationResult linkResult = _xxx_xx_x_x_x__x___xx_(entry._____x_xxxxx__xxx___x_, entry.___x_x_x__xxxxx_xx_x____,
                            destination._x__x_x_x_xxx_xxxxx_x_x_, targetId, entry.__xxx___xxx___x__x___x_x,
                            destination.__x__x__xxx_xx_x_xx_xxx_, request._xx__xxx_xxx__xx____xxxx, entry.__xx_x___x__x_x____xx__x);
                        if (linkResult.___xxx___xxx__xx______x())
                        {
                            // The selection is moved to the new link's source item and then put
                            // back when there was one before.
                            Guid? previousSelection = _xx_x_____xxx_xx_x_xx.__x_x___xxx___xx_xx_xx_();
                            created.AddRange(linkResult.Data.Attachments);
                            _xx_x_____xxx_xx_x_xx._xx___x___x_xx_x__xx_x_x(linkResult.Data.Attachments[0].SourceId);
                            _xx__x___x_xxxx__xx_x._xx_xx_xxxx___xx_____xx(linkResult.Data.Attachments[0].SourceId);
                            if (previousSelection.HasValue)
                            {
                                _xx_x_____xxx_xx_x_xx._xx___x___x_xx_x__xx_x_x(previousSelection.Value);
                                _xx__x___x_xxxx__xx_x._xx_xx_xxxx___xx_____xx(previousSelection.Value);
                            }
                            ___xx_x_xx____xxxx__x__x.__x_xx_xxx_x____x___x_x_(true);
                        }
                        else
                        {
                            // A failed link marks the entry, so the folder deletion at the end
                            // passes over it.
                            entry._xxxx___xx___x___xx_xx_ = true;
                        }
                    }
                    else
                    {
                        AttachmentKind kind;
                        double position;
                        AttachmentEntry newAttachment;
                        OperationResult storeResult;
                        // Clash handling applies only to top-level entries that are not imported
                        // as links and go into a destination whose flag is false; nested entries
                        // follow their folder's outcome.
                        if (!entry.___xx_____x_x_x_x_x_ && !destination.__x__x__xxx_xx_x_xx_xxx_ && importMode != ImportMode.Link)
                        {
                            Guid existingId;
                            string existingPath = null;
                            AttachmentListResult siblings = _xx_x_x_x_xxx_xx___x_x__(destination.__x_xx_x___x____xx___x,
                                destination._x__x_x_x_xxx_xxxxx_x_x_, false);
                            if (siblings.___xxx_x____xxx_xxx__xx_())
                            {
                                return OperationResultBase._____xx_xxx_xxxxx_xxx_x(siblings.Errors);
                            }
                            // Uses the same case-insensitive name match as the transfer methods,
                            // against the destination's File and Folder siblings; SingleOrDefault
                            // throws on more than one match.
                            AttachmentEntry existing = siblings.Item.SingleOrDefault(o =>
                                (o.Type == AttachmentKind.File || o.Type == AttachmentKind.Folder) &&
                                o.Name.ToLower() == entry._xxx___x_x__xx_xxx__xx__.ToLower());
                            if (existing is not null)
                            {
                                existingId = existing.Id;
                                existingPath = PathResolver.____x__x_xxxxx__x__xx(existing);
                            }
                            else
                            {
                                existingId = Guid.Empty;
                            }
                            if (!string.IsNullOrEmpty(existingPath))
                            {
                                __xxx__x__xx_xxxx___xx_ resolution = request._x_xx___x__xx_xxxxxxxx_;
                                // Ask is turned into replace, rename or skip by the prompt; a
                                // preset resolution is used as it is.
                                if (resolution == __xxx__x__xx_xxxx___xx_.Ask)
                                {
                                    string title = Localizer.GetText(DecodeString("¢\u0084\u0095\u0097lm?^vJHqC+:$\u00141\u000B\n\u001F\u0013âü¡ÂôÐÇ×", "Æ\r¡q\u0004°c"), 0, false);
                                    string message = Localizer.GetText(DecodeString("", "£\u001E\u0005\rÁ$åÛ"), new string[] { entry._____x_xxxxx__xxx___x_ });
                                    string replace = Localizer.GetText(DecodeString("µ\u0091akar2eC]]z>$'/!\u0006\u001E\u0011\u0012ìïç´óÍßÚÜ§®", ""), 0, false);
                                    string skip = Localizer.GetText(DecodeString("©\u009D\u009Aoev6YOAQ~: ##\u001D\n\u0002\u0015\u0016èëû¸ÎÐÄÂ", "îå*î"), 0, false);
                                    string rename = Localizer.GetText(DecodeString("", "-3Æ\u0082R:OÝm)Õ"), 0, false);
                                    string choice = _x_xxx_x_xx___x_x__xxxx.____x_xx_x_x_xx_x__x__x(title, message, new string[] { skip, rename, replace });
                                    if (choice == replace)
                                    {
                                        resolution = __xxx__x__xx_xxxx___xx_._xx_x___xx_x_x____xx_x_x;
                                    }
                                    else if (choice == rename)
                                    {
                                        resolution = __xxx__x__xx_xxxx___xx_.___xx_x____x_xx____xx_x_;
                                    }
                                    else
                                    {
                                        resolution = __xxx__x__xx_xxxx___xx_.__x_x_____x__xxx_x__xx;
                                    }
                                }
                                if (resolution == __xxx__x__xx_xxxx___xx_._xx_x___xx_x_x____xx_x_x)
                                {
                                    // Replace deletes the existing attachment first, and a failed
                                    // delete ends the import with its errors.
                                    OperationResult deleteResult = __x___x___xx___xxx_xxxx_(existingId, true);
                                    if (deleteResult.___xxx_x____xxx_xxx__xx_())
                                    {
                                        return OperationResultBase._____xx_xxx_xxxxx_xxx_x(deleteResult.Errors);
                                    }
                                }
                                else if (resolution == __xxx__x__xx_xxxx___xx_.___xx_x____x_xx____xx_x_)
                                {
                                    // Rename uses the file-name part of a unique path derived from
                                    // the existing one. For a folder, every nested entry whose
                                    // relative path starts with the old name gets the new name in
                                    // its place, so with old "Pics" and unique name U,
                                    // "Pics\a.jpg" becomes U + "\a.jpg".
                                    string uniqueName = Path.GetFileName(PathNaming._x__x_xx_xx_x__x_xxx_xxx(existingPath));
                                    if (entry.__xxx___xxx___x__x___x_x == EntryCategory.Folder)
                                    {
                                        foreach (ImportEntry child in request.___x_xx__x_x___x_x____x.Where(o =>
                                                     o.___xx_____x_x_x_x_x_ && o._x____xx_x_xx_xxxx_xx__x.StartsWith(entry._x____xx_x_xx_xxxx_xx__x)))
                                        {
                                            child._x____xx_x_xx_xxxx_xx__x = uniqueName + child._x____xx_x_xx_xxxx_xx__x.Substring(entry._x____xx_x_xx_xxxx_xx__x.Length);
                                        }
                                    }
                                    // Both name-carrying fields of the entry take the new name.
                                    entry._x____xx_x_xx_xxxx_xx__x = uniqueName;
                                    entry._____x_xxxxx__xxx___x_ = uniqueName;
                                }
                                else
                                {
                                    // Skip marks the folder and every nested entry under it so the
                                    // loop passes over them later, which works only because
                                    // folders come first.
                                    if (entry.__xxx___xxx___x__x___x_x == EntryCategory.Folder)
                                    {
                                        foreach (ImportEntry child in request.___x_xx__x_x___x_x____x.Where(o =>
                                                     o.___xx_____x_x_x_x_x_ && o._x____xx_x_xx_xxxx_xx__x.StartsWith(entry._x____xx_x_xx_xxxx_xx__x)))
                                        {
                                            child._xxxx___xx___x___xx_xx_ = true;
                                        }
                                    }
                                    entry._xxxx___xx___x___xx_xx_ = true;
                                    continue;
                                }
                            }
                        }
                        // The entry's own check runs with this object and a static value, and a
                        // failure ends the import with an error.
                        if (!entry._x__x___xxxx_x__xxx__xx(this, _x__xx_xxxx_xxxxxx_x____._____x___x_x__xx_xxxx___))
                        {
                            return OperationResultBase._____xx_xxx_xxxxx_xxx_x(new string[] { DecodeString("NWIC[3-\u000B3.\u0010\u0002\u001C\u0018ôîáû¼ÅËØÔÚ¢", "") });
                        }
                        // Nested entries get the Nested kinds, and top-level ones the plain File
                        // or Folder kind.
                        if (entry.__xxx___xxx___x__x___x_x == EntryCategory.File)
                        {
                            kind = entry.___xx_____x_x_x_x_x_ ? AttachmentKind.NestedFile : AttachmentKind.File;
                        }
                        else
                        {
                            kind = entry.___xx_____x_x_x_x_x_ ? AttachmentKind.NestedFolder : AttachmentKind.Folder;
                        }
                        // The position is one less than the value returned for the destination, so
                        // a returned 3 gives 2.0.
                        position = __x____x__xx_xxx__xxxx__.___x_xxx_xx___xx_xxxx_xx(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___,
                            destination.__x_xx_x___x____xx___x, destination._x__x_x_x_xxx_xxxxx_x_x_).Item - 1d;
                        newAttachment = new AttachmentEntry(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___,
                            destination.__x_xx_x___x____xx___x, destination._x__x_x_x_xxx_xxxxx_x_x_,
                            entry._xxx___x_x__xx_xxx__xx__, entry._x____xx_x_xx_xxxx_xx__x, entry.______x___xxx___x_xx___,
                            entry.__xxxx___xx__xx_____x, kind, position);
                        if (entry.__xxx___xxx___x__x___x_x == EntryCategory.File)
                        {
                            // The source stream stays open only for the store call.
                            using (FileStream stream = File.OpenRead(entry.___x_x_x__xxxxx_xx_x____))
                            {
                                storeResult = __x____x__xx_xxx__xxxx__.______xxx_xx_xx_xxxx_xx_(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___,
                                    newAttachment, true, importMode, stream, entry.___x_x_x__xxxxx_xx_x____);
                            }
                            // After a successful Move, the stored copy takes the source's
                            // creation, write and access times before the source is deleted, since
                            // those can only be read while the source exists.
                            if (storeResult.___xxx___xxx__xx______x() && importMode == ImportMode.Move)
                            {
                                string storedPath = PathResolver.____x__x_xxxxx__x__xx(newAttachment);
                                File.SetCreationTime(storedPath, File.GetCreationTime(entry.___x_x_x__xxxxx_xx_x____));
                                File.SetLastWriteTime(storedPath, File.GetLastWriteTime(entry.___x_x_x__xxxxx_xx_x____));
                                File.SetLastAccessTime(storedPath, File.GetLastAccessTime(entry.___x_x_x__xxxxx_xx_x____));
                                try
                                {
                                    // A delete failure does not undo the import. The user gets a
                                    // dialog only if the source is still there, and the exception
                                    // is logged either way.
                                    File.Delete(entry.___x_x_x__xxxxx_xx_x____);
                                }
                                catch (Exception ex)
                                {
                                    if (File.Exists(entry.___x_x_x__xxxxx_xx_x____))
                                    {
                                        _x_xxx_x_xx___x_x__xxxx._xxx__xxxxxx_x___xxxx_(
                                            Localizer.GetText(DecodeString("\u000E +\u000F\u0015@\"\u001DñäøöøòÄÀ×§", "\u009Be_êNÕý´e"), 0, false),
                                            Localizer.GetText(DecodeString("ÕåìÊÞ\u009Dù®¸¦³¹\u00AD\u0085\u0081\u008DdikY{iDD\\$\u0001'99.\u000B\u0008\u001A\u001AÊâ÷ðÇÍ", ""), 0, false));
                                    }
                                    Log.____xx____x____xx_______(LogFormat.___xxx___x_x__xxx____x(string.Concat(
                                        DecodeString("0\u0002\u0016\u0002ñíìâøÀ\u008B×Á£¢¾¡µ\u008C\u0084Ñ\u008Fhnbp<GO]]K/#3{", ""),
                                        entry.___x_x_x__xxxxx_xx_x____,
                                        DecodeString("9*", "U/:D\u008B¢"),
                                        $"{ex}"), Array.Empty<object>()), 914);
                                }
                                // Listeners hear about the changed source item only when both the
                                // member and its sub-member are present.
                                if (___xx_x_xx____xxxx__x__x != null && ___xx_x_xx____xxxx__x__x._x_xx__xx__x_____xxxxx__ != null)
                                {
                                    var changedItems = new HashSet<Guid>();
                                    changedItems.Add(newAttachment.SourceId);
                                    ___xx_x_xx____xxxx__x__x._x_xx__xx__x_____xxxxx__.____xxx___xx_x___xx_x___(false, changedItems);
                                }
                            }
                        }
                        else
                        {
                            // Folders are stored with a null stream, since only files carry
                            // content.
                            storeResult = __x____x__xx_xxx__xxxx__.______xxx_xx_xx_xxxx_xx_(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___,
                                newAttachment, true, importMode, null, entry.___x_x_x__xxxxx_xx_x____);
                        }
                        // The first failed store ends the import with that result, and successful
                        // stores add their attachments to created.
                        if (storeResult.___xxx___xxx__xx______x())
                        {
                            created.AddRange(storeResult.Data.Attachments);
                        }
                        else
                        {
                            return storeResult;
                        }
                    }
                }
                // Remove the original top level folders that were moved
                foreach (ImportEntry entry in request.___x_xx__x_x___x_x____x.Where(o =>
                             o.__xxx___xxx___x__x___x_x == EntryCategory.Folder && !o.___xx_____x_x_x_x_x_ &&
                             !o._xxxx___xx___x___xx_xx_ &&
                             request._xx__xxx__xx__x_____xx_x[o.___x_x_x__xxxxx_xx_x____] == ImportMode.Move))
                {
                    // Runs after every entry was processed, so children were stored before their
                    // top-level source folder is deleted recursively.
                    Directory.Delete(entry.___x_x_x__xxxxx_xx_x____, true);
                }
            }
            // Runs outside the scope, and with no entries nothing is refreshed and no event is
            // raised.
            if (request.___x_xx__x_x___x_x____x.Any())
            {
                // The first entry's destination flag decides for all entries, and each distinct
                // source of the created attachments is passed once.
                if (request.___x_xx__x_x___x_x____x.First()._xxx_xx__x__x_xx____x_x.__x__x__xxx_xx_x_xx_xxx_)
                {
                    foreach (Guid sourceId in created.Select(o => o.SourceId).Distinct())
                    {
                        ___xxx____x__x__xxx___(sourceId);
                    }
                }
                _x___x_xxxx__xxx__x__(new _xxxxx______x____xx_x__
                {
                    ___xxxxxxxxx_xx_____xxx = _xxx_x______xxxxx_x_x__.___xx___xx______xx______,
                    __x____xxxxxxxxxxx_x__ = created
                });
            }
            // The static event is raised with the request even when it had no entries.
            _x_x_x__xx_xxxx_xx__x_xx._x___x_x__x__xxxx___xxxx?.Invoke(this, request);
            return OperationResult.___x_x_xxxxxxxx__xxx___x(created);
        }

        /// <summary>
        /// Before the final call for the Thought item, each stored attachment path that exists as a
        /// file has read-only cleared and must pass the lock check; any lookup or lock failure
        /// returns an error before that call. File.Exists is false for directories, so stored
        /// folders skip both steps.
        /// </summary>
        public override StatusResult ___x_x___xx_x_x__x_xx_(Guid itemId)
        {
            using (_x_xxx_x_x_x_x___xx__x__._x_x__x_x_____x_x__(null))
            {
                OperationResult result = __x____x__xx_xxx__xxxx__._x_x____xx__xx_x_xx_xx_x(
                    __x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, itemId, ParentKind.Thought);
                if (result.___xxx_x____xxx_xxx__xx_())
                {
                    return StatusResultBase._____xx_xxx_xxxxx_xxx_x((List<string>)null);
                }
                // ToList takes a snapshot of the filtered entries before the loop starts.
                foreach (AttachmentEntry attachment in result.Data.Attachments.Where(o =>
                             o.Type == AttachmentKind.File || o.Type == AttachmentKind.ExternalFile ||
                             o.Type == AttachmentKind.Folder || o.Type == AttachmentKind.ExternalFolder).ToList())
                {
                    if (attachment.Type == AttachmentKind.File || attachment.Type == AttachmentKind.Folder)
                    {
                        string path = PathResolver.____x__x_xxxxx__x__xx(attachment);
                        if (File.Exists(path))
                        {
                            var info = new FileInfo(path);
                            // Read-only is cleared even when the lock check that follows fails.
                            info.IsReadOnly = false;
                            if (_xx______xxx_x__x__x____(path, false, true) != FileLockState.Loaded)
                            {
                                return StatusResultBase._____xx_xxx_xxxxx_xxx_x((List<string>)null);
                            }
                        }
                    }
                }
                return __x____x__xx_xxx__xxxx__._x__x_xx_xxx_xxx___xx(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___,
                    new List<Guid> { itemId });
            }
        }

        /// <summary>
        /// Runs the single-item checks for every item first. The final call for all ids happens
        /// only after each item has passed, so one failure stops the whole call before it starts.
        /// </summary>
        public override StatusResult __x_xx__xxxx____x_x_____(List<Guid> itemIds)
        {
            using (_x_xxx_x_x_x_x___xx__x__._x_x__x_x_____x_x__(null))
            {
                foreach (Guid itemId in itemIds)
                {
                    OperationResult result = __x____x__xx_xxx__xxxx__._x_x____xx__xx_x_xx_xx_x(
                        __x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, itemId, ParentKind.Thought);
                    if (result.___xxx_x____xxx_xxx__xx_())
                    {
                        return StatusResultBase._____xx_xxx_xxxxx_xxx_x((List<string>)null);
                    }
                    foreach (AttachmentEntry attachment in result.Data.Attachments.Where(o =>
                                 o.Type == AttachmentKind.File || o.Type == AttachmentKind.ExternalFile ||
                                 o.Type == AttachmentKind.Folder || o.Type == AttachmentKind.ExternalFolder).ToList())
                    {
                        if (attachment.Type == AttachmentKind.File || attachment.Type == AttachmentKind.Folder)
                        {
                            string path = PathResolver.____x__x_xxxxx__x__xx(attachment);
                            if (File.Exists(path))
                            {
                                var info = new FileInfo(path);
                                info.IsReadOnly = false;
                                if (_xx______xxx_x__x__x____(path, false, true) != FileLockState.Loaded)
                                {
                                    return StatusResultBase._____xx_xxx_xxxxx_xxx_x((List<string>)null);
                                }
                            }
                        }
                    }
                }
                return __x____x__xx_xxx__xxxx__._x__x_xx_xxx_xxx___xx(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, itemIds);
            }
        }

        /// <summary>
        /// Tracks the attachment of the selected Thought whose name starts with a fixed decoded
        /// prefix. When that attachment changes by object reference, or force is set, it becomes
        /// the stored one and the previous one is remembered. When none exists any more, the stored
        /// one is cleared. The previous attachment's path is then passed on, and with no previous
        /// attachment nothing is passed.
        /// </summary>
        protected override void _x__xx_xxx_x__x__x_x_x_x(bool force)
        {
            AttachmentEntry previous = null;
            AttachmentEntry current = null;
            if (__xxx_x_xxxx_x_____x_x__.___xxxx____x__x_xxxxx_x_.HasValue)
            {
                OperationResult result = __x____x__xx_xxx__xxxx__._____xxxxxx____xx_xxxx(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___,
                    __xxx_x_xxxx_x_____x_x__.___xxxx____x__x_xxxxx_x_.Value, ParentKind.Thought);
                if (result.___xxx___xxx__xx______x())
                {
                    current = result.Data.Attachments.FirstOrDefault(o =>
                        o.Name?.StartsWith(DecodeString("", "q\u0018²\u008BÔ\né")) ?? false);
                }
            }
            if (current is not null)
            {
                // The non-short-circuit | evaluates ReferenceEquals even when force is true, with
                // the same result as ||; the comparison is by object reference, not by Id.
                if (!ReferenceEquals(current, _xx_x_x_xx____x______x) | force)
                {
                    // With no stored attachment, the previous one comes from the base lookup with
                    // hidden entries excluded, and its found flag is ignored.
                    previous = _xx_x_x_xx____x______x ?? ___x__x__xx_x____x_xx__(false, out bool found);
                    _xx_x_x_xx____x______x = current;
                    ___xx_x_xx____xxxx__x__x._xx____xxx__xx_xxx___x_(false);
                }
            }
            else if (_xx_x_x_xx____x______x is not null)
            {
                previous = _xx_x_x_xx____x______x;
                _xx_x_x_xx____x______x = null;
                ___xx_x_xx____xxxx__x__x._xx____xxx__xx_xxx___x_(false);
            }
            if (previous is not null)
            {
                // Resolved from the previous entry object itself, so its path is produced even if
                // that entry is no longer listed.
                ___xx_x_xx____xxxx__x__x._xx__x_x_______xxx_xxxx(PathResolver.____x__x_xxxxx__x__xx(previous));
            }
        }

        /// <summary>
        /// Forwards to the resolver for the item's path.
        /// </summary>
        protected override string ______xxxxxxx_____x___(Guid itemId)
        {
            return PathResolver._____xxx_x__xx__x_x__x_(itemId);
        }

        /// <summary>
        /// Awaits the searcher with this object, passing no value for its optional flag, and
        /// returns only the hit list from its result; onPartialResults and cancellation are passed
        /// straight through.
        /// </summary>
        public async Task<List<SearchHit>> _x_x_xxxx_x_xx____x_xx_(string query, int maxResults, SearchScope scope,
            Action<List<SearchHit>> onPartialResults, CancellationTokenSource cancellation)
        {
            var results = await _x_______xx_x_x_xx__x___.____xx__xxxx_______x____(query, maxResults, this,
                onPartialResults, cancellation, scope, default(bool?));
            return results._x__x__x_x__xxxx__x__xx_;
        }

        /// <summary>
        /// Works like the search above but is limited to itemIds and takes a value from the shared
        /// member instead of this object.
        /// </summary>
        public async Task<List<SearchHit>> _xx___xxx_____xx__x__xx_(string query, int maxResults,
            List<Guid> itemIds,
            SearchScope scope,
            Action<List<SearchHit>> onPartialResults, CancellationTokenSource cancellation)
        {
            var results = await _x_______xx_x_x_xx__x___.___x__x__xx_x_xxxx_x_x__(query, maxResults,
                __x_x_xx_xxxx_____x_xx__.__xx_xx____x_xxxx__xx__, itemIds, onPartialResults, cancellation, scope, default(bool?));

            return results._x__x__x_x__xxxx__x__xx_;
        }

        /// <summary>
        /// Static and set during type initialization, before any instance method logs; DecodeString
        /// is static, so it can supply the logger name here.
        /// </summary>
        protected static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger
            Log = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x
                .GetLogger(DecodeString("»\u009E\u0098G~rsO\u0006lZT!%&w$\u0002\u001D\u001E\u0008ìúÓêþÏÃ÷Ô¬½µ¯ª", "Î\u000Cá3ù"));
    }
}
