/*
 * Manages the files attached to sources (thoughts, notes and the brain itself) in a brain stored
 * on disk. Attachment records are mapped to disk paths through the brain's path resolver, and note
 * attachment folders are kept in step with note text when notes are saved. Attachments can be
 * copied in, exported and imported, with a cancel/keep both/replace prompt when names clash, and
 * file locks are checked before thoughts are deleted. Record changes go through BrainOperations
 * while the file work happens here. The copy, export, import and delete paths run inside a using
 * block on EventProcessor._xx_x_xx__xx____x___xxx_(null).
 */
using System.Text;
using System.Threading.Tasks;
using System.Text.RegularExpressions;

using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxx____xx___x_______;
using WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_;
using WelreLio.__xx_xx_xxxx___xxx_x_x__;
using ____xx_xxxxx__x__xx_ = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using _x_x_xxxx___x__xxxx__xx = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx;
using ____x_xx_x__xx__xx_xxx_x = WelreLio.___xxxx____x___x___xx_x_.__xxx___x_x_xxx__xx_x_xx_x.AttachmentsChangedEventArgs;

namespace WelreLio.___xxxx____x___x___xx_x_
{
    /// <summary>
    /// Subclass of ___x__x_x____xxxx__x_xxx. Its overrides give the base members disk-backed
    /// behaviour: folders, note file names, attachment lookup and lock checks before deletion. It
    /// also adds public helpers that copy, export and import attachments and repair attachment
    /// files.
    /// </summary>
    public class _____xxx__x_x____x___x_ : ___x__x_x____xxxx__x_xxx
    {
        /// <summary>
        /// Held only by this class and not passed to the base. It is used only by
        /// _x__x_xxxx__xx__x_x_x_, which forwards the source id, the source kind and
        /// Brain.AccessContext to it.
        /// </summary>
        private readonly AttachmentWriteScheduler _relationshipUpdater;

        /// <summary>
        /// Null-propagating shortcut that gives null while Brain is null. Every member below that
        /// dereferences it therefore expects an open brain.
        /// </summary>
        private WelreLio.Core.IO.BrainFilePathResolver PathResolver
        {
            get { return Brain?.PathResolver; }
        }

        /// <summary>
        /// XORs every char of value with a per-position mask built from the first four chars of
        /// key. A key shorter than four chars returns value unchanged. Example with key "ABCD":
        /// seed = 65+66+67+68 = 266; position 0 uses (266+0)%255 = 11 and position 1 uses
        /// (266+7)%255 = 18. Applying the same key twice restores the input, and any chars of the
        /// key past the fourth have no effect.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            if (key.Length < 4)
                return value;
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is always in 0..254, so only the low byte of each char can change. The
                // high byte of chars above U+00FF passes through untouched.
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Holds the three bytes of the UTF-8 byte-order mark. The repair routine compares only the
        /// first of them with a file's first byte, then writes all three.
        /// </summary>
        private readonly byte[] _utf8Bom = { 0xEF, 0xBB, 0xBF };

        /// <summary>
        /// Every dependency except relationshipUpdater goes straight to the base constructor, but
        /// in a different order from this parameter list. For example, thumbnailService and
        /// indexService come before eventAggregator, and historyTracker comes after it. Check that
        /// order when adding or moving a parameter.
        /// </summary>
        public _____xxx__x_x____x___x_(
            WelreLio._xxxxxx__x_xxxxx__xxx__.IUserInteraction messenger,
            BrainContextRegistry settings,
            IClientLogic clientLogic,
            WelreLio.Core.DataStore.ISyncDataStore syncDataStore,
            WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x._xxxxx_x__xx___xxxx_ fileSystem,
            ___xx___xxxxx_xxx_x_x repository,
            WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.IAttachmentServices attachmentServices,
            WelreLio.___xxxx____x___x___xx_x_._xx_x_xx_xxx___xx__x_x_x.IBrainView noteServices,
            AttachmentWriteScheduler relationshipUpdater,
            WelreLio.Client.IFileSystemEventProcessor historyTracker,
            WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription thumbnailService,
            WelreLio.Core.IO.IBrainFilePathResolverFactory filePathResolverFactory,
            WelreLio.ISearcher searcher,
            WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxx____xx___x_______.ISettingsStore indexService,
            _x_xxx___x_x_xxx_xx_xx__ eventAggregator,
            WelreLio.Client.IActivationPreventer activationPreventer)
            : base(
                  messenger,
                  settings,
                  clientLogic,
                  syncDataStore,
                  fileSystem,
                  repository,
                  attachmentServices,
                  noteServices,
                  thumbnailService,
                  indexService,
                  eventAggregator,
                  historyTracker,
                  filePathResolverFactory,
                  searcher,
                  activationPreventer)
        {
            _relationshipUpdater = relationshipUpdater;
        }

        protected override void _x____xxx_x__x_x_xxxxx__(OpenBrainInfo brainInfo,
            string displayName = null, bool isNewBrain = false)
        {
            // The selection and the navigation history are replaced on every open, so state from a
            // previously opened brain does not carry over. The history object is given this
            // instance.
            ThoughtSelection = new ActiveThoughtSelection();
            _x___xx_xx_xx_xxxx_x_x_x = new NavigationHistory(this);
            InitSoftwareVersion();

            // The message gets DisplayName, brainInfo.Id and SoftwareVersion as format arguments.
            // It is written after InitSoftwareVersion has run in the line above.
            Log.___x_x_x___xx_x_xxx___x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
                DecodeString(
                    "¥\u009D\u0093v`q{w_E]]a\n=74\n(\u001D\u0017ôâöá´Ø\u009AÌ\u0091\u009F\u0084¿µ²\u008C\u00A0\u0094ß\u00857p=;wZQP[\u0006#=.\u0004\u0010\u001B^\u0006¶ö»",
                    "ÄG\u0016ÊDSbÁ"), DisplayName,
                brainInfo.Id, SoftwareVersion));

            // Session keeps whatever BrainWatcher.Start returns for this brain info.
            Session =
                BrainWatcher.Start(brainInfo);

            // Two nested guards. The flag on AccessContext gates the call, and a null BrainUser
            // skips it without error.
            if (brainInfo.AccessContext.___x_x___xx__xx__xxxx_)
            {
                if (brainInfo.BrainUser != null)
                {
                    _x___xxxxxxxx___xxxx_xx(brainInfo.BrainUser);
                }
            }

            // The view is notified last, after the session and user setup. With no View the open
            // still completes, and isNewBrain is passed through unchanged.
            View?.OnBrainOpened(this, isNewBrain);
        }

        /// <summary>
        /// Official attachments (and their sub attachments) of the specified source
        /// </summary>
        public _x_x_xxxx___x__xxxx__xx.ClientValueResult<List<AttachmentFileInfo>> GetAttachmentInfos(Guid sourceId,
            WelreLio.Core.Model.Attachment.SourceKind sourceType)
        {
            // Passes true as the third argument of GetAttachments. The copy and import helpers
            // below pass false.
            var relationshipsResult = GetAttachments(sourceId, sourceType, true);
            if (relationshipsResult.HasFailed())
            {
                // On failure the errors are carried over with ConvertTo into the list-typed
                // result. On success every record is mapped through ToAttachmentInfos.
                return relationshipsResult.ConvertTo<_x_x_xxxx___x__xxxx__xx.ClientValueResult<List<AttachmentFileInfo>>>();
            }

            return _x_x_xxxx___x__xxxx__xx.ClientValueResult<List<AttachmentFileInfo>>.Success(
                ToAttachmentInfos(relationshipsResult.Item));
        }

        /// <summary>
        /// Returns the attachments of a source whose resolved path lies under parentLocation,
        /// excluding parentLocation itself. A failed lookup gives an empty list rather than an
        /// error, so callers cannot tell a failure from having no children.
        /// </summary>
        public List<AttachmentFileInfo> _xxx_xx__xxx______x_x_xx(Guid sourceId,
           WelreLio.Core.Model.Attachment.SourceKind sourceType, string parentLocation)
        {
            var attachmentsResult = BrainOperations.GetAttachments(BrainId, sourceId, sourceType);
            if (attachmentsResult.HasFailed())
            {
                return new List<AttachmentFileInfo>();
            }

            // Records are sorted by Position and then by Name before mapping, and the filter that
            // follows keeps that order. Attachments is dereferenced with the null-forgiving
            // operator after a successful result.
            var attachments = attachmentsResult.Data.Attachments!.OrderBy(_ => _.Position)
                .ThenBy(_ => _.Name)
                .ToList();
            // This is a plain string prefix test, not a path-segment test. With parentLocation
            // "C:\a", both "C:\a\b" and "C:\ab" pass. The inequality then drops the entry whose
            // path equals parentLocation exactly.
            return ToAttachmentInfos(attachments).Where(_ =>
                _.FilePath.StartsWith(parentLocation) &&
                _.FilePath != parentLocation).ToList();
        }

        /// <summary>
        /// A null record gives null. Otherwise it is wrapped with its resolved path.
        /// </summary>
        public AttachmentFileInfo ToAttachmentInfo(
            WelreLio.Core.Model.Attachment attachment)
        {
            if (attachment == null)
            {
                return null;
            }

            // The path is left empty for cloud-only brains and for records without a Location.
            // Only in the remaining cases is PathResolver asked for the attachment path.
            var locationResult = Brain.IsCloudOnly || attachment.Location == null
                ? ""
                : PathResolver.GetAttachmentPath(attachment);
            return new(attachment, locationResult);
        }

        /// <summary>
        /// Applies the same path rule as ToAttachmentInfo to each record, in list order. There is
        /// no null guard here: a null list throws in foreach, and a null element throws at
        /// attachment.Location.
        /// </summary>
        public List<AttachmentFileInfo> ToAttachmentInfos(
            List<WelreLio.Core.Model.Attachment> relationships)
        {
            List<AttachmentFileInfo> attachments = new();
            foreach (var attachment in relationships)
            {
                var locationResult = Brain.IsCloudOnly || attachment.Location == null
                    ? ""
                    : PathResolver.GetAttachmentPath(attachment);
                AttachmentFileInfo attachmentRelationship = new(attachment, locationResult);
                attachments.Add(attachmentRelationship);
            }

            return attachments;
        }

        /// <summary>
        /// Collects capture group 1 of every regex match into a set, so a file name referenced
        /// several times appears once. The pattern comes from DecodeString and the Regex is built
        /// again on every call.
        /// </summary>
        private HashSet<string> GetAttachmentIdsInText(string text)
        {
            HashSet<string> fileNames = new();

            Regex regex = new(DecodeString("", "fñµ\u001Cc\u008F$Ú"));

            MatchCollection matches = regex.Matches(text);
            foreach (Match match in matches)
            {
                string fileName = match.Groups[1].Value;
                fileNames.Add(fileName);
            }

            return fileNames;
        }

        /// <summary>
        /// For each file name referenced in the text, copies an older attachment file into this
        /// source's attachments folder when the name is missing there. It returns a map from old
        /// Guid to new Guid, which the caller uses to rewrite references. Example: "A.png" is
        /// referenced but absent, A parses as a Guid, the record add fails, and the old attachment
        /// A still has a file on disk. That file is then copied as "B.png" with a fresh Guid B, and
        /// A→B is returned.
        /// </summary>
        private Dictionary<Guid, Guid> CopyMissingAttachments(Guid sourceId,
            WelreLio.Core.Model.Attachment.SourceKind sourceType,
            string text)
        {
            Dictionary<Guid, Guid> oldAttachmentIdsToNewAttachmentIds = new();

            var attachmentIdsInNote = GetAttachmentIdsInText(text);
            string attachmentsDirectory =
                PathResolver.GetNoteAttachmentsFolder(sourceId);
            foreach (string attachmentFileName in attachmentIdsInNote)
            {
                var attachmentPath = Path.Combine(attachmentsDirectory, attachmentFileName);
                // The conditions short-circuit from left to right. AddAttachmentRecord is
                // attempted only for missing files whose name without extension parses as a Guid.
                // The copy runs only when that attempt does not succeed.
                if (!File.Exists(attachmentPath) &&
                    Guid.TryParse(Path.GetFileNameWithoutExtension(attachmentPath), out Guid oldId) &&
                    !BrainOperations.AddAttachmentRecord(BrainId, sourceId, sourceType, attachmentPath, oldId,
                        WelreLio.Core.Model.AttachmentType.CopiedFile).IsSuccess())
                {
                    // The old record is looked up by Guid. ToAttachmentInfo maps a null result to
                    // null, which the next guard skips.
                    var oldAttachment = ____xxxx_xxx_x___x_xxx_x(oldId);
                    var oldAttachmentWithLocation = ToAttachmentInfo(oldAttachment);
                    if (oldAttachmentWithLocation != null && File.Exists(oldAttachmentWithLocation.FilePath))
                    {
                        // The new Guid is recorded in the map before the copy. File.Copy without
                        // overwrite throws if the target exists, and the fresh Guid name avoids
                        // that case.
                        Guid newId = Guid.NewGuid();
                        oldAttachmentIdsToNewAttachmentIds.Add(oldId, newId);
                        // The extension is taken from the old file's path, so the copy keeps its
                        // file type under the new name.
                        string newAttachmentName = $"{newId}{Path.GetExtension(oldAttachmentWithLocation.FilePath)}";
                        string newAttachmentPath = Path.Combine(attachmentsDirectory, newAttachmentName);
                        // CreateDirectory does nothing when the folder already exists, so calling
                        // it for each copied file only costs a check.
                        Directory.CreateDirectory(attachmentsDirectory);
                        File.Copy(oldAttachmentWithLocation.FilePath, newAttachmentPath);
                        // After the copy, _xxxxx_x_x_x_x____xx_xx gets the new path together with
                        // the source id and kind.
                        _xxxxx_x_x_x_x____xx_xx(newAttachmentPath, sourceId,
                            sourceType);
                    }
                }
            }

            return oldAttachmentIdsToNewAttachmentIds;
        }

        /// <summary>
        /// Returns the note folder of the source. The Markdown branch of the save override passes
        /// this folder to the Markdown rewrite.
        /// </summary>
        protected override string ___xx__x_x____x___x_xxxx(Guid sourceId)
        {
            return PathResolver.GetNoteFolder(sourceId);
        }

        /// <summary>
        /// Lists the files directly inside the note folder, without recursing. Names starting with
        /// a DecodeString prefix or with the Markdown notes file name from FileUtils are excluded,
        /// both compared case-insensitively. Each path is passed through NormalizePath before it is
        /// added, and a missing folder gives an empty set.
        /// </summary>
        protected override HashSet<string> ____xx__xxxxx__xxx_x__(Guid sourceId)
        {
            HashSet<string> attachmentIds = new();

            string attachmentsDirectory = PathResolver.GetNoteFolder(sourceId);
            if (!Directory.Exists(attachmentsDirectory))
            {
                return attachmentIds;
            }

            foreach (string fileName in Directory.GetFiles(attachmentsDirectory))
            {
                var shortFileName = Path.GetFileName(fileName);
                if (!shortFileName.StartsWith(DecodeString("è", "êÐà*è\""), StringComparison.InvariantCultureIgnoreCase)
                    && !shortFileName.StartsWith(
                        WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.GetNotesFileName(____xx_xxxxx__x__xx_.NoteKind.Markdown),
                        StringComparison.InvariantCultureIgnoreCase))
                {
                    attachmentIds.Add(___x__x_x____xxxx__x_xxx.NormalizePath(fileName));
                }
            }

            return attachmentIds;
        }

        /// <summary>
        /// Saves note content for one of two formats with different processing. Markdown is
        /// rewritten against the note folder with keepLinks and handed to _x_x____xxxx_xxx___x_x_.
        /// Html goes through the attachment bookkeeping below. Any other format is saved as given,
        /// and every path ends in BrainOperations.SaveNote, whose result is returned.
        /// </summary>
        public override _x_x_xxxx___x__xxxx__xx.ClientOperationResult ___xxx___xxx__x_xx___x_(Guid sourceId,
            WelreLio.Core.Model.Attachment.SourceKind sourceType,
            string content, bool keepLinks,
            ____xx_xxxxx__x__xx_.NoteKind format)
        {
            if (format == ____xx_xxxxx__x__xx_.NoteKind.Markdown)
            {
                string attachmentsDirectory = ___xx__x_x____x___x_xxxx(sourceId);
                // The Markdown rewrite is given the note folder and keepLinks, and its result
                // replaces content. The rewritten text is what _x_x____xxxx_xxx___x_x_ receives
                // and what is finally saved.
                content = ___x__x_x____xxxx__x_xxx.__x___xxx___xx____xxxx_(content,
                    attachmentsDirectory,
                    keepLinks);
                _x_x____xxxx_xxx___x_x_(sourceId, content);
            }

            // The order of steps matters here. Content is transformed first, then the text of some
            // attachment files is appended to build concat. Missing files are copied and their ids
            // rewritten, unreferenced files are removed using the rewritten concat, and only then
            // is content passed to _xx_x_______xxxx_xxx__x. Running the removal before the rewrite
            // would find the new copies' Guids nowhere in the text.
            if (format == ____xx_xxxxx__x__xx_.NoteKind.Html)
            {
                content =
                    __xxxx__xxx_xxxx__x__(sourceId, sourceType, content,
                        DecodeString("PJXVI", "¼ß\u008Bõ¢"));
                // Selects InternalFile records whose Location ends with a DecodeString suffix
                // (case-insensitive) and that are not hidden. The query is lazy, so it is
                // evaluated once by Any and again by the foreach.
                var attachments = BrainOperations.GetAttachments(Brain.Id, sourceId,
                        sourceType).Data
                    .Attachments!.Where(_ =>
                        _.Type == WelreLio.Core.Model.AttachmentType.InternalFile &&
                        _.Location.EndsWith(DecodeString("à¸¸", "³æ`Ó"),
                            StringComparison.InvariantCultureIgnoreCase) &&
                        !_.IsHidden);
                var concat = "";
                if (attachments.Any())
                {
                    StringBuilder linksToAppend = new();
                    linksToAppend.Append(content);
                    foreach (var attachment in attachments)
                    {
                        // Each matched file's stream is read to the end as text. Disposing the
                        // StreamReader also closes the underlying stream.
                        var attachmentFile = ReadAttachment(attachment.Id);
                        string contents = "";
                        using (StreamReader reader = new(attachmentFile.Stream))
                        {
                            contents = reader.ReadToEnd();
                        }

                        // Each file's text is followed by a DecodeString separator. The combined
                        // string, concat, is used only to find references and is never saved.
                        linksToAppend.Append(contents);
                        linksToAppend.Append(DecodeString("®", "\t\u0094\u009AlþØ7"));
                    }

                    concat = linksToAppend.ToString();
                }
                else
                {
                    concat = content;
                }

                // Looks for missing referenced files in the combined text, so references that
                // appear only inside the appended attachment files are also covered.
                var oldAttachmentIdsToNewAttachmentIds =
                    CopyMissingAttachments(sourceId, sourceType, concat);
                foreach (var oldAttachmentId in oldAttachmentIdsToNewAttachmentIds.Keys)
                {
                    // Ids are replaced in both strings. Content is updated so the saved note
                    // points at the copies, and concat so the unreferenced-file check sees the new
                    // names. Example: with A→B, "A.png" becomes "B.png" in both.
                    content = content.Replace(oldAttachmentId.ToString(),
                        oldAttachmentIdsToNewAttachmentIds[oldAttachmentId].ToString());
                    concat = concat.Replace(oldAttachmentId.ToString(),
                        oldAttachmentIdsToNewAttachmentIds[oldAttachmentId].ToString());
                }

                // Uses concat rather than content, so a file referenced only from an appended
                // attachment file still counts as referenced.
                DeleteUnreferencedAttachments(sourceId, concat);

                // _xx_x_______xxxx_xxx__x runs on content alone, after all id rewriting is done.
                content = _xx_x_______xxxx_xxx__x(content);
            }

            // Every format reaches this call. The content saved is the transformed content, never
            // concat.
            var result =
                BrainOperations.SaveNote(Brain.Id, sourceId,
                    sourceType, content, format);

            return result;
        }

        /// <summary>
        /// A file in the attachments folder counts as referenced when its name without extension
        /// occurs anywhere in the text, as a plain substring. Each other file with a Guid name has
        /// its record deleted by id, and other names are only logged. Example: the folder holds
        /// a1.png and b2.pdf and the text mentions only a1, so b2.pdf is handled; if "b2" parsed as
        /// a Guid it would be deleted by id, otherwise it is logged.
        /// </summary>
        private void DeleteUnreferencedAttachments(Guid sourceId, string strippedMarkdown)
        {
            HashSet<string> attachmentIdsOnDisk = GetAttachmentFilesOnDisk(sourceId);

            HashSet<string> attachmentIdsInNote = new();
            // The text goes through NormalizePath, the same function GetAttachmentFilesOnDisk
            // applies to the disk paths.
            strippedMarkdown = ___x__x_x____xxxx__x_xxx.NormalizePath(strippedMarkdown);
            foreach (string fileName in attachmentIdsOnDisk)
            {
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
                if (strippedMarkdown.Contains(fileNameWithoutExtension))
                {
                    attachmentIdsInNote.Add(fileName);
                }
            }

            // ExceptWith changes the set in place. That set is built fresh by each call to
            // GetAttachmentFilesOnDisk, so no shared state is touched.
            attachmentIdsOnDisk.ExceptWith(attachmentIdsInNote);

            foreach (string attachmentIdNotInNote in attachmentIdsOnDisk)
            {
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(attachmentIdNotInNote),
                        out Guid attachmentId))
                {
                    // Deletion is requested by attachment id alone; the path found on disk is not
                    // passed on.
                    BrainOperations.DeleteAttachment(BrainId, attachmentId);
                }
                else
                {
                    Log._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.
                        ________x___xx_____x_x_(
                            DecodeString("", "") +
                            attachmentIdNotInNote));
                }
            }
        }

        /// <summary>
        /// Lists the files directly inside the note attachments folder, unlike
        /// ____xx__xxxxx__xxx_x__, which reads the note folder. Names starting with a DecodeString
        /// prefix are excluded, case-insensitively, and paths are normalised. A missing folder
        /// gives an empty set, so DeleteUnreferencedAttachments then does nothing.
        /// </summary>
        private HashSet<string> GetAttachmentFilesOnDisk(Guid sourceId)
        {
            HashSet<string> attachmentIds = new();

            string attachmentsDirectory =
                PathResolver.GetNoteAttachmentsFolder(sourceId);
            if (!Directory.Exists(attachmentsDirectory))
            {
                return attachmentIds;
            }

            foreach (string fileName in Directory.GetFiles(attachmentsDirectory))
            {
                if (!Path.GetFileName(fileName).StartsWith(DecodeString("Ù", "\"pðt²\u0080"),
                        StringComparison.InvariantCultureIgnoreCase))
                {
                    attachmentIds.Add(___x__x_x____xxxx__x_xxx.NormalizePath(fileName));
                }
            }

            return attachmentIds;
        }

        /// <summary>
        /// Only computes values and touches no file. The folder is the note folder of sourceId, and
        /// the file name is a DecodeString prefix followed by fileName.
        /// </summary>
        protected override void _x_xx_xxxx_x_x__x_xxxx__(Guid sourceId,
            string fileName,
            out string attachmentsDirectory,
            out string noteFileName)
        {
            attachmentsDirectory = PathResolver.GetNoteFolder(sourceId);
            noteFileName = DecodeString("ÒLfdrm\n", "\u0019é@·öj:¶") + fileName;
        }

        /// <summary>
        /// Prepends the UTF-8 BOM to each existing attachment file whose first byte is not 0xEF. It
        /// then reports the file's new write time and length through UpdateAttachmentFileInfo.
        /// totalCount is the number of mapped attachments, missing files included, and fixedCount
        /// is the number of rewritten files. If loading fails, both counts stay zero.
        /// </summary>
        public void _x___xxxxx_xxx_______x_(out int totalCount,
            out int fixedCount)
        {
            totalCount = 0;
            fixedCount = 0;

            var loadAllAttachmentsResult = _xx_x_xx___x__xxx___x__();
            if (loadAllAttachmentsResult.HasFailed())
            {
                return;
            }

            var attachments = ToAttachmentInfos(loadAllAttachmentsResult.Item);
            totalCount = attachments.Count;
            foreach (var attachment in attachments)
            {
                var path = attachment.FilePath;
                if (File.Exists(path))
                {
                    try
                    {
                        // ReadByte returns -1 for an empty file. That differs from 0xEF, so an
                        // empty file is rewritten to exactly the three BOM bytes.
                        int firstByte = 0;
                        using (FileStream fileStream = new(path, FileMode.Open, FileAccess.Read)) firstByte =
                            fileStream.ReadByte();

                        // Only the first byte is compared. A file that starts with 0xEF but does
                        // not go on with 0xBB 0xBF is left alone.
                        if (firstByte != _utf8Bom[0])
                        {
                            // The whole file is read into memory before it is reopened, because
                            // writing at offset 0 overwrites the first original bytes. With
                            // FileMode.Open, writing 3 + n bytes over an n-byte file extends it,
                            // so a 10-byte file ends at 13 bytes.
                            byte[] bytes = File.ReadAllBytes(path);
                            using (FileStream writer = new(path, FileMode.Open, FileAccess.ReadWrite))
                            {
                                writer.Write(_utf8Bom, 0, _utf8Bom.Length);
                                writer.Write(bytes, 0, bytes.Length);
                            }

                            // The count and the record update come after the using block has
                            // closed the writer, so FileInfo sees the final length and write time.
                            fixedCount = fixedCount + 1;
                            FileInfo fileInfo = new(path);
                            BrainOperations.UpdateAttachmentFileInfo(BrainId,
                                attachment.AttachmentId,
                                fileInfo.LastWriteTimeUtc, fileInfo.Length);
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception for one file is logged with its path and message, and the
                        // loop goes on to the next attachment. Counts already made are kept, so a
                        // file that failed after the write is not counted.
                        Log.___xx_____xx__xx_x_xx_x_(
                            WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.
                                ________x___xx_____x_x_(
                                    DecodeString("", "-jA×Xæ\u0087}æ") +
                                    path + DecodeString("·úÐÉ\u0093Î®è", "b÷Ói\u0095\u009Bli") +
                                    ex.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the source id and kind to the scheduler held in _relationshipUpdater, together
        /// with Brain.AccessContext. The copy and export helpers call this after an external or
        /// internal folder has been copied.
        /// </summary>
        public override void _x__x_xxxx__xx__x_x_x_(Guid sourceId,
            WelreLio.Core.Model.Attachment.SourceKind sourceType)
        {
            _relationshipUpdater.__x___x__xx__x_x_xxxx___(sourceId, sourceType,
                Brain.AccessContext);
        }

        protected override string _x_____xx___xxxxxxx__xxx(string attachmentName)
        {
            // Looks up the attachment by name and returns its resolved path, or null when there is
            // no match. Unlike ToAttachmentInfo, it does not check IsCloudOnly or a null Location.
            var attachment = _xxx_xxxxxxx_x__x_x__xx_(attachmentName);
            if (attachment == null)
            {
                return null;
            }

            return PathResolver.GetAttachmentPath(attachment);
        }

        /// <summary>
        /// Copies one external file or folder into its source's attachments folder. The source must
        /// exist, internal types must pass CheckPath, and ValidateAttachmentSource must pass. A
        /// name clash with an internal attachment prompts the user. The copy itself runs inside the
        /// EventProcessor scope. Success carries the destination path, or an empty string when the
        /// user cancels the clash prompt.
        /// </summary>
        public _x_x_xxxx___x__xxxx__xx.ClientValueResult<string> __x_x__x__x_____x_xx____(
            WelreLio.Core.Model.Attachment attachment,
            ____xx_xxxxx__x__xx_.CopyMode transferMode)
        {
            // The source Location must exist as a file or a directory. Otherwise a message box is
            // shown and a failure with one localised message is returned.
            if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
            {
                UserInteraction.__x__xxx_xx___xx___x____(
                    WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                        DecodeString("\u0095º\u0095\u009E\u0095\u009Cf$PlkGN\\V''$y\u0018\u000C\0\u00164îüÉùèÊÏ",
                            "jõê\u008DoQ¿0s»0e"), 0, false),
                    WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                        DecodeString(
                            "õÚµ¾µ¼\u0087Ç±\u0083\u008Agn|vGGD\u0019}$\"=5\u0015'\u001F\u0013\u0013ÉâáêÉÉÉóÕ¯¯", ""),
                        1, false));
                return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientValueResult<
                    string>>.Failure(new string[]
                {
                    WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                        DecodeString("\u0010.\u0011\u0005\u0003V9ïáñÕÍÝöØË«¨", "eÙ\u0091\u0084"), 0, false)
                });
            }

            // Internal types are checked for locks with CheckPath(path, true, true) and fail if
            // the result is not Unlocked. If they pass, they reach the final else further down and
            // fail there, because only external types are copied.
            if (attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFile ||
                attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFolder)
            {
                string attachmentPath = PathResolver.GetAttachmentPath(attachment);
                if (CheckPath(attachmentPath, true, true) !=
                    ____xx_xxxxx__x__xx_.PathStatus.Unlocked)
                {
                    return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientValueResult<
                        string>>.Failure((List<string>)null);
                }
            }

            var location = attachment.Location;
            // Validation uses the raw Location, and its error text becomes the only failure
            // message.
            if (!___x__x_x____xxxx__x_xxx.ValidateAttachmentSource(attachment.Type, location, out string validationError))
            {
                return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientValueResult<
                        string>>.Failure(new string[] { validationError });
            }

            string fileName = "";
            // ExternalFolder takes Path.GetFileName(location) and other types take the
            // DirectoryInfo name. For a path with no trailing separator both give the last
            // segment, as in C:\docs\report.pdf → report.pdf.
            fileName =
                attachment.Type == WelreLio.Core.Model.AttachmentType.ExternalFolder
                    ? Path.GetFileName(location)
                    : new DirectoryInfo(location).Name;
            var relationshipsResult =
                GetAttachments(attachment.SourceId, attachment.SourceType, false);
            if (relationshipsResult.HasFailed())
            {
                return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientValueResult<
                        string>>.Failure(relationshipsResult.Errors);
            }

            // The clash test compares the incoming attachment.Name, not fileName, with the names
            // of internal records, lower-cased with the current culture. SingleOrDefault throws if
            // more than one record matches.
            var existingAttachment = ToAttachmentInfos(relationshipsResult.Item).SingleOrDefault(_ =>
                (_.Type == WelreLio.Core.Model.AttachmentType.InternalFile ||
                 _.Type == WelreLio.Core.Model.AttachmentType.InternalFolder) &&
                _.Name.ToLower() == attachment.Name.ToLower());
            if (existingAttachment != null)
            {
                string title = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                    DecodeString("1\u0015âæþÿ±àÄØÞ\u0087±¹¤ª¦\u0083\u009D\u009Cn`sc0qEGV$", ""), 0, false);
                string message = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                    DecodeString("{/,84\u0005G6\u001E\u0012àÉëóÒÜìÙÓ¢§»º\u0094Éº\u0090\u0084p", "îÙn\u0008´\u0089"),
                    new string[] { attachment.Name });
                string replaceButton = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                    DecodeString("\u0082¤µ·\u008D\u008EÞ±\u0097jhQcKZDtQ+*?3\u0002\u001CA$\u0018ôçóúÅ",
                        "è\u0083ßz«öå\u001Bu^\u0008Ì"), 0, false);
                string cancelButton = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                    DecodeString("\u0005!.:2\u0003E4\u0010ìâËíõÐÞò×Ñ\u00A0¡½¸\u0096Ç£\u0083\u0091v", "þð\u009BµY?\u009F"),
                    0, false);
                string keepBothButton = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                    DecodeString("", "F·ÃMüH\u0091Ð¤"), 0, false);
                // The buttons are passed in the order cancel, keep both, replace. The returned
                // label is compared with the localised strings, so any other return value, null
                // included, takes the cancel branch.
                string choice = UserInteraction._x___xx_xx____x____x_(title, message,
                    new string[] { cancelButton, keepBothButton, replaceButton });
                if (choice == replaceButton)
                {
                    // For Replace, ReadThought is called with the existing record's id and true,
                    // and its errors abort the copy.
                    var deleteResult = ReadThought(existingAttachment.AttachmentId, true);
                    if (deleteResult.HasFailed())
                    {
                        return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientValueResult<
                            string>>.Failure(deleteResult.Errors);
                    }
                }
                else if (choice == keepBothButton)
                {
                    // Keep both takes only the file-name part of MakeUnique applied to the
                    // existing file's path. It is combined with the attachments folder later.
                    fileName = Path.GetFileName(
                        WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x.MakeUnique(
                            existingAttachment.FilePath));
                }
                else
                {
                    // Cancel is reported as success carrying an empty string, so callers must
                    // check for an empty value rather than for failure.
                    return _x_x_xxxx___x__xxxx__xx.ClientValueResult<string>.Success("");
                }
            }

            string destinationPath = null;
            // The file and record work happens inside the scope object returned by
            // EventProcessor._xx_x_xx__xx____x___xxx_(null). It is disposed when the block ends,
            // including on the return inside it.
            using (EventProcessor._xx_x_xx__xx____x___xxx_(null))
            {
                string noteAttachmentsDirectory =
                    Brain.PathResolver.GetAttachmentsFolder(attachment
                        .SourceId);
                // Brain.PathResolver is used directly here, which gives the same resolver as the
                // PathResolver property. The folder is created before the copy.
                Directory.CreateDirectory(noteAttachmentsDirectory);

                if (attachment.Type == WelreLio.Core.Model.AttachmentType.ExternalFile ||
                    attachment.Type == WelreLio.Core.Model.AttachmentType.ExternalFolder)
                {
                    destinationPath = Path.Combine(noteAttachmentsDirectory, fileName);
                    var cloneResult =
                        BrainOperations.CopyAttachmentFile(BrainId, attachment.Id,
                            location,
                            destinationPath,
                            transferMode);
                    // Only an ExternalFolder triggers _x__x_xxxx__xx__x_x_x_ after a successful
                    // copy. A failed copy is shown in a dialog with its first error, and the
                    // returned result does not reflect it.
                    if (cloneResult.IsSuccess())
                    {
                        if (attachment.Type ==
                            WelreLio.Core.Model.AttachmentType.ExternalFolder)
                        {
                            _x__x_xxxx__xx__x_x_x_(attachment.SourceId, attachment.SourceType);
                        }
                    }
                    else if (cloneResult.HasFailed())
                    {
                        UserInteraction.__x__xxx_xx___xx___x____(
                            WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                                DecodeString("tJM)?z\u000E\u000C\u000C\u0008\u0007\u001BæøöþäÚÝÙÏ",
                                    "M]ÂÃ-\u0096ÖHVä{&"), 0, false),
                            cloneResult.Errors[0],
                            new string[]
                            {
                                WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                                    DecodeString("\u0080¼¤£±\u008BÂ¼±", ""), 0, false)
                            });
                    }
                }
                else
                {
                    // Reached by internal types that passed the earlier checks. The message ends
                    // with the type name.
                    return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientValueResult<
                            string>>.Failure(new string[]
                    {
                        DecodeString("ïÃÂÚ®\u00A0´÷¿\u0091\u0098\u0092\u0099jduyj\u0005XJJ$h", "á;\u0095ó®Jzèü!\u0003") +
                        $"{attachment.Type}"
                    });
                }
            }

            return _x_x_xxxx___x__xxxx__xx.ClientValueResult<string>.Success(destinationPath);
        }

        /// <summary>
        /// Batch version of the single copy. Each item is checked for an existing source, for a
        /// lock in Copy mode only, and by ValidateAttachmentSource, and errors are gathered in one
        /// result. Passing items go into an id list and maps of names and locations. Name clashes
        /// are always resolved with MakeUnique, without a prompt. A single CopyAttachments call
        /// with false as its flag copies them and reports progress through the callback.
        /// </summary>
        public _x_x_xxxx___x__xxxx__xx.ClientValueResult<string> __xxx_x__xxx__x_x_x__xx(List<WelreLio.Core.Model.Attachment> attachments,
            ____xx_xxxxx__x__xx_.CopyMode transferMode, Action<int> progress)
        {
            var errors = new _x_x_xxxx___x__xxxx__xx.ClientValueResult<string>();
            var attachmentIds = new List<Guid>();
            var names = new Dictionary<Guid, string>();
            var locations = new Dictionary<Guid, string>();

            foreach (var attachment in attachments)
            {
                var pass = true;
                // A missing source does not stop the checks for the same item. Later checks still
                // run and may add their own errors, while pass only keeps the item out of the
                // batch.
                if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
                {
                    // A Failure result of another generic type is built only for its Errors list,
                    // which is appended here.
                    errors.Errors.AddRange(WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientValueResult<int>>
                        .Failure(new string[]
                        {
                            WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                                DecodeString("\u0089¡¨\u008E\u009AÁ°\u0094ii]uUn@CS ", "¶#C¯EL]{\u0099óñ"), 0, false)
                        }).Errors);
                    pass = false;
                }

                // Lock checking applies only in Copy mode and uses CheckPath(path, true, false).
                // The single-item and export paths pass true as the third argument.
                if (transferMode == ____xx_xxxxx__x__xx_.CopyMode.Copy)
                {
                    string attachmentPath = PathResolver.GetAttachmentPath(attachment);
                    if (CheckPath(attachmentPath, true, false) !=
                        ____xx_xxxxx__x__xx_.PathStatus.Unlocked)
                    {
                        errors.Errors.AddRange(WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientValueResult<int>>
                            .Failure((List<string>)null).Errors);
                        pass = false;
                    }
                }

                string location = attachment.Location;
                if (!___x__x_x____xxxx__x_xxx.ValidateAttachmentSource(attachment.Type, location, out string validationError))
                {
                    errors.Errors.Add(validationError);
                    pass = false;
                }

                string name = "";
                name = attachment.Type == WelreLio.Core.Model.AttachmentType.ExternalFolder
                    ? Path.GetFileName(location)
                    : new DirectoryInfo(location).Name;
                // A failed lookup ends the whole batch at once. It returns only this failure,
                // discards errors gathered so far and copies nothing.
                var relationshipsResult = GetAttachments(attachment.SourceId, attachment.SourceType, false);
                if (relationshipsResult.HasFailed())
                {
                    return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientValueResult<
                        string>>.Failure(relationshipsResult.Errors);
                }

                var existingAttachment = ToAttachmentInfos(relationshipsResult.Item).SingleOrDefault(_ =>
                    (_.Type == WelreLio.Core.Model.AttachmentType.InternalFile ||
                     _.Type == WelreLio.Core.Model.AttachmentType.InternalFolder) &&
                    _.Name.ToLower() == attachment.Name.ToLower());
                // Keep both is applied automatically. The name becomes the file-name part of
                // MakeUnique applied to the existing file's path.
                if (existingAttachment != null)
                {
                    name = Path.GetFileName(
                        WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x.MakeUnique(
                            existingAttachment.FilePath));
                }

                // Dictionary.Add throws on a duplicate key, so the same attachment id must not
                // appear twice in the input list.
                if (pass)
                {
                    attachmentIds.Add(attachment.Id);
                    names.Add(attachment.Id, name);
                    locations.Add(attachment.Id, location);
                }
            }

            using (EventProcessor._xx_x_xx__xx____x___xxx_(null))
            {
                // Runs even when no item passed, with empty collections. The false argument
                // differs from the export batch, which passes true.
                var cloneResult = BrainOperations.CopyAttachments(
                    BrainId, attachmentIds, names, locations,
                    transferMode,
                    false, progress);
                if (cloneResult.HasFailed())
                {
                    // Only the first error of the copy result is formatted into the localised
                    // message.
                    errors.Errors.AddRange(WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientValueResult<int>>
                        .Failure(new string[]
                        {
                            string.Format(
                                WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                                    DecodeString("]mTBF\u0015\u0017'5/.\0\u000F\u0007\u001FåÍýäòÖ", "³Õ²ÛùH\u000Bª\u0085"), 0, false),
                                cloneResult.Errors[0])
                        }).Errors);
                }
            }

            return errors;
        }

        /// <summary>
        /// Copies an internal file or folder out of the brain to destinationPath, with all the work
        /// inside the EventProcessor scope. Internal types must pass CheckPath. An existing
        /// destination prompts cancel, keep both or replace. Success carries the destination
        /// actually used, which may have been made unique.
        /// </summary>
        public _x_x_xxxx___x__xxxx__xx.ClientValueResult<string>
            __xxxx____xx_xx_x__x_xxx(
                WelreLio.Core.Model.Attachment attachment,
                string destinationPath,
                ____xx_xxxxx__x__xx_.CopyMode transferMode)
        {
            using (EventProcessor._xx_x_xx__xx____x___xxx_(null))
            {
                if (attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFile ||
                    attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFolder)
                {
                    string attachmentPath =
                        PathResolver.GetAttachmentPath(
                            attachment);
                    if (CheckPath(attachmentPath, true, true) !=
                        ____xx_xxxxx__x__xx_.PathStatus.Unlocked)
                    {
                        return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientValueResult<
                            string>>.Failure((List<string>)null);
                    }
                }

                // Both a file and a directory at the destination count as a clash, whatever the
                // attachment's type.
                if (File.Exists(destinationPath) || Directory.Exists(destinationPath))
                {
                    string title =
                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                            DecodeString("´\u009E\u009Fjbs5d@\\R{=% .\"\u0007\u0001\u0010\u0011íèæ·ôÎÚÙÙ",
                                ""), 0, false);
                    string message =
                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                            DecodeString("", "ôþ®G\u0091ZÄÔ\u0085"),
                            new string[] { attachment.Name });
                    string replaceButton =
                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                            DecodeString("ÅáîúòÃ\u0085ôÐ¬¢\u008B\u00ADµ\u0090\u009E²\u0097nab|\u007FW\u0004c]O*,7>",
                                "\u001Etd\u008AXUÕ"), 0, false);
                    string cancelButton =
                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                            DecodeString("vP!+!2r%\u0003\u001D\u001D:þäçïáÆÞÑÒ¬¯§ô²\u009C\u0080\u0086", ""),
                            0, false);
                    string keepBothButton =
                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                            DecodeString("|V'!;<L/\u0019\u001B\u001BÀôúéÕëÀØÛ¨¢±\u00ADÎ¬\u008B\u0090\u008CFdfq",
                                ""), 0, false);
                    string choice = UserInteraction._x___xx_xx____x____x_(
                        title, message,
                        new string[] { cancelButton, keepBothButton, replaceButton });
                    if (choice == replaceButton)
                    {
                        // The attachment's type decides what gets deleted, not what exists at
                        // destinationPath. InternalFile uses TryDeleteFile; any other type uses a
                        // recursive TryDeleteDirectory. A false result returns a failure that
                        // names the path.
                        if (!(attachment.Type ==
                              WelreLio.Core.Model.AttachmentType.InternalFile
                              ? WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.
                                  TryDeleteFile(destinationPath)
                              : WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.
                                  TryDeleteDirectory(destinationPath, true)))
                        {
                            return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.
                                ClientValueResult<string>>.Failure(new string[]
                                {
                                    DecodeString("ãÆÀ\u0092Èã¸´¨³\u0087\u008E\u0091ÛfrxkkOCS\u001B#=$6=\r\u0001\u0016\u0014õ¨",
                                        "º%ÄûN\u0011") + destinationPath +
                                    DecodeString("Ò", "\u008DÀHf\u0091c!2M¾¥æéB")
                                });
                        }
                    }
                    else if (choice == keepBothButton)
                    {
                        // MakeUnique gets the full destination and its whole result is used. The
                        // copy-in paths keep only the file-name part.
                        destinationPath =
                            WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x.MakeUnique(
                                destinationPath);
                    }
                    else
                    {
                        // Cancel returns success carrying an empty string, as in the copy-in path.
                        return _x_x_xxxx___x__xxxx__xx.ClientValueResult<string>.Success("");
                    }
                }

                // The source of the copy is the resolved path inside the brain, not
                // attachment.Location.
                string location = Brain.PathResolver.GetAttachmentPath(
                    attachment);
                if (attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFile ||
                    attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFolder)
                {
                    BrainOperations.CopyAttachmentFile(BrainId, attachment.Id,
                        location,
                        destinationPath, transferMode);
                    // Only InternalFolder triggers _x__x_xxxx__xx__x_x_x_ after the copy.
                    if (attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFolder)
                    {
                        _x__x_xxxx__xx__x_x_x_(attachment.SourceId, attachment.SourceType);
                    }
                }
                else
                {
                    // Types other than InternalFile and InternalFolder fail here with the type
                    // name appended.
                    return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientValueResult<
                            string>>.Failure(new string[]
                    {
                        DecodeString("", "±\u001B°\u001D\u0099®") +
                        $"{attachment.Type}"
                    });
                }

                return _x_x_xxxx___x__xxxx__xx.ClientValueResult<string>.Success(
                    destinationPath);
            }
        }

        /// <summary>
        /// Batch export into directory, where each item's target is directory combined with
        /// attachment.Name. Internal types are lock-checked, and an existing target prompts once
        /// per item. Items other than InternalFile and InternalFolder add an error. Passing
        /// internal items are copied by one CopyAttachments call with true. The method returns a
        /// Success result carrying directory.
        /// </summary>
        public _x_x_xxxx___x__xxxx__xx.ClientValueResult<string> _xxxx_xxx_xxx_x_________(
            List<WelreLio.Core.Model.Attachment> attachments,
            string directory,
            ____xx_xxxxx__x__xx_.CopyMode transferMode,
            Action<int> progress)
        {
            var errors = new _x_x_xxxx___x__xxxx__xx.ClientValueResult<string>();
            var attachmentIds = new List<Guid>();
            var paths = new Dictionary<Guid, string>();
            var locations = new Dictionary<Guid, string>();

            foreach (var attachment in attachments)
            {
                var path = Path.Combine(directory, attachment.Name);
                var pass = true;
                if (attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFile ||
                    attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFolder)
                {
                    var attachmentPath = PathResolver.GetAttachmentPath(attachment);
                    if (CheckPath(attachmentPath, true, true) !=
                        ____xx_xxxxx__x__xx_.PathStatus.Unlocked)
                    {
                        // A failed lock check adds a message with the path and sets pass to false,
                        // but the item still reaches the clash prompt below.
                        errors.Errors.Add(DecodeString("uS--o?.D\u0002\u001CYõôëµ", "") +
                                          attachmentPath);
                        pass = false;
                    }
                }

                if (File.Exists(path) || Directory.Exists(path))
                {
                    string title =
                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                            DecodeString("", "©\u008Fh5;øjÅ¶©\u0080"),
                            0, false);
                    string message =
                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                            DecodeString("", "¬\u0008òíùh<"),
                            new string[] { attachment.Name });
                    string replaceButton =
                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                            DecodeString("i]Z.&7y\u0018\u000C\0\u0016?ùáüâÞËÅÔÕ©¤ºû\u008E\u0086\u009A\u009D\u0099cb",
                                "\u0083vÏc¦oÁ×"), 0, false);
                    string cancelButton =
                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                            DecodeString("©\u009D\u009Aoev6YOAQ~: ##\u001D\n\u0002\u0015\u0016èëû¸ÎÏÂÂ",
                                ""), 0, false);
                    string keepBothButton =
                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                            DecodeString("\u0088º»\u008D\u0087\u0088Ø»l`v_YA\\B~+%45\t\u0004\u001A[7æïáÚðÒÅ",
                                "C\t>B\u000C|é\\k\u00939=\u007F"),
                            0, false);
                    string choice = UserInteraction._x___xx_xx____x____x_(
                        title, message,
                        new string[] { cancelButton, keepBothButton, replaceButton });
                    // Replace deletes the existing target according to the attachment's type. A
                    // failed delete is logged and the item is skipped.
                    if (choice == replaceButton)
                    {
                        bool deleted = attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFile
                            ? WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.TryDeleteFile(path)
                            : WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.TryDeleteDirectory(path,
                                true);
                        if (!deleted)
                        {
                            Log.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
                                    DecodeString("", "´â\u001Bæ¯O") + path +
                                    DecodeString("N", "P4\u0084W\u0098")));
                            // continue drops the item from the batch without adding an error; the
                            // log entry is its only record.
                            continue;
                        }
                    }
                    else if (choice == keepBothButton)
                    {
                        path = WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x.MakeUnique(path);
                    }
                    else
                    {
                        // Cancel also skips just this item, and the loop goes on to the next one.
                        continue;
                    }
                }

                // An item that is not InternalFile or InternalFolder adds an error even after a
                // successful prompt. Among internal types, only items with pass still true join
                // the batch.
                if (attachment.Type != WelreLio.Core.Model.AttachmentType.InternalFile &&
                    attachment.Type != WelreLio.Core.Model.AttachmentType.InternalFolder)
                {
                    errors.Errors.Add(DecodeString("", "") + $"{attachment.Type}");
                }
                else if (pass)
                {
                    // Each passing item is recorded under its id in three collections: the id
                    // list, the target paths and the source locations inside the brain.
                    attachmentIds.Add(attachment.Id);
                    paths.Add(attachment.Id, path);
                    locations.Add(attachment.Id, Brain.PathResolver.GetAttachmentPath(attachment));
                }
            }

            using (EventProcessor._xx_x_xx__xx____x___xxx_(null))
            {
                var cloneResult = BrainOperations.CopyAttachments(
                    BrainId, attachmentIds, paths, locations,
                    transferMode,
                    true, progress);
                if (cloneResult.HasFailed())
                {
                    errors.Errors.AddRange(WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientValueResult<string>>
                        .Failure(new string[]
                        {
                            string.Format(
                                WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                                    DecodeString("", "Õoyi\u009Fi"), 0, false),
                                cloneResult.Errors[0])
                        }).Errors);
                }

                // Runs for every InternalFolder in the input list, including items that were
                // skipped or failed.
                foreach (var attachment in attachments)
                {
                    if (attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFolder)
                    {
                        _x__x_xxxx__xx__x_x_x_(attachment.SourceId, attachment.SourceType);
                    }
                }

                return _x_x_xxxx___x__xxxx__xx.ClientValueResult<string>.Success(
                    directory);
            }
        }

        /// <summary>
        /// Thin public wrapper over the resolver's attachments folder for a source.
        /// </summary>
        public string GetAttachmentsFolder(Guid sourceId)
        {
            return PathResolver.GetAttachmentsFolder(sourceId);
        }

        /// <summary>
        /// Uses the brain's own id as the source id, then takes the parent of that attachments
        /// folder. Directory.GetParent returns null for a root path, and .FullName would then
        /// throw.
        /// </summary>
        public string __xx___xxx_x__x____x()
        {
            return Directory
                .GetParent(PathResolver.GetAttachmentsFolder(Brain.Id)).FullName;
        }

        /// <summary>
        /// Resolves the path of the attachment returned by ___xxxx__xx_xxx__xxxxx_, passing create
        /// through and ignoring wasCreated. Gives null when that call gives null.
        /// </summary>
        public override string _x_x_xx_x__x__xxx(bool create = false)
        {
            var attachmentResult =
                ___xxxx__xx_xxx__xxxxx_(create, out var wasCreated);
            if (attachmentResult != null)
            {
                return PathResolver.GetAttachmentPath(attachmentResult);
            }

            return null;
        }

        protected override void _x____x_x_xxxx__x____xx(string location)
        {
            // Only brain-level attachments are searched, with the brain id given as both brain and
            // source.
            var attachmentsResult = BrainOperations.GetAttachments(Brain.Id, Brain.Id,
                WelreLio.Core.Model.Attachment.SourceKind.Brain);
            if (attachmentsResult.IsSuccess())
            {
                // Location is matched with ==, an exact, case-sensitive comparison. For each match
                // ReadThought(id, true) runs first, then the path is resolved from the record
                // already in memory and passed to __x__xx_xx__xx__xx__xx_x. A failed lookup does
                // nothing.
                foreach (var attachment in attachmentsResult.Data.Attachments!.Where(
                             _ => _.Location == location))
                {
                    ReadThought(attachment.Id, true);
                    var locationResult = PathResolver.GetAttachmentPath(attachment);
                    __x__xx_xx__xx__xx__xx_x(locationResult);
                }
            }
        }

        /// <summary>
        /// Finds the first attachment of the event's source whose Location equals attachmentName,
        /// ignoring case. It calls ReadThought(id, true) on that one and stops. SourceId.Value
        /// throws if the event carries no source id.
        /// </summary>
        protected override void _x__xxx_xx_xxxxxxxxxx_x_(_x_x_xxxx___x__xxxx__xx.SyncEvent sourceResult,
            string attachmentName, WelreLio.Core.Model.Attachment.SourceKind sourceType)
        {
            var attachmentsResult = GetAttachmentInfos(sourceResult.Data.SourceId.Value,
                sourceType);
            if (!attachmentsResult.IsSuccess())
            {
                return;
            }

            foreach (AttachmentFileInfo attachment in attachmentsResult.Item)
            {
                if (attachment.Location
                    .Equals(
                        attachmentName,
                        StringComparison.InvariantCultureIgnoreCase))
                {
                    ReadThought(
                        attachment.AttachmentId,
                        true);
                    return;
                }
            }
        }

        /// <summary>
        /// Entry point for importing files into an existing target. Without the access flag
        /// __xx_xxx__xxxxxxx___xx, a target that already has any attachment shows the
        /// MultipleAttachments upgrade prompt and fails.
        /// </summary>
        public override _x_x_xxxx___x__xxxx__xx.ClientThoughtResult _x_x____x_x_x_x___xxxx__(
            string attachmentToReplace,
            ___x_x_xxxx_x__xx__xxxx_.ImportTarget target,
            Dictionary<string, ____xx_xxxxx__x__xx_.ImportSource> locationTypes,
            ImportConflictResolution conflictMode,
            bool openAfterImport, params string[] files)
        {
            if (!Brain.AccessContext.__xx_xxx__xxxxxxx___xx &&
                GetAttachments(target.ThoughtId, target.SourceType, false).Item.Any())
            {
                UserInteraction.ShowUpgradePrompt(____xx_xxxxx__x__xx_.__x___x__x_x__x__x_.MultipleAttachments);
                return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientThoughtResult>
                    .Failure(new string[] { DecodeString("", "") });
            }

            List<string> invalidFiles = new();
            // A file is collected when PathParser cannot parse it, or when its parsed source id,
            // folders or brain differ from the target and this brain. Paths that already point
            // into this target's own location are left out. Note that the second out value is
            // compared with GetUserFolder and the third with GetBrainFolder.
            foreach (var file in files)
            {
                if (!PathParser.TryParse(file, out string encodedBrain, out string encodedOwner,
                        out Guid encodedSourceId, out _) ||
                    !(target.ThoughtId == encodedSourceId) ||
                    !(PathParser.GetUserFolder(Brain.UserId) == encodedBrain) ||
                    !(PathParser.GetBrainFolder(Brain.UserId, BrainId) == encodedOwner))
                {
                    invalidFiles.Add(file);
                }
            }

            // Choosing a file to replace switches the mode from AddAttachment to
            // AddOrUpdateAttachment.
            ____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.CreationMode creationMode = attachmentToReplace != null
                ? ____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.CreationMode.AddOrUpdateAttachment
                : ____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.CreationMode.AddAttachment;
            // The collected list goes into ImportRequest. The target factory always returns the
            // existing thought target built from target.ThoughtId and its source kind.
            return ___xx______x_x_x_xx__x_x(new __x__x_xx__x___x_x__xx__.ImportRequest(
                invalidFiles, locationTypes, conflictMode, _xx__x_x__x____x__xxx___, UserInteraction,
                () => new __x__x_xx__x___x_x__xx__.ExistingThoughtImportTarget(target.ThoughtId, target.SourceType),
                creationMode, attachmentToReplace, openAfterImport));
        }

        /// <summary>
        /// Carries out an import request in phases. The access flag is checked first, then each
        /// file is probed for locks. Inside the EventProcessor scope the warnings are shown, and a
        /// request that cannot be written fails. The items are then processed one by one: links are
        /// created, name clashes resolved, attachments created, and moved sources deleted. After
        /// the scope, new thoughts are refreshed, events are raised and the created records are
        /// returned.
        /// </summary>
        protected override _x_x_xxxx___x__xxxx__xx.ClientThoughtResult ___xx______x_x_x_xx__x_x(
            __x__x_xx__x___x_x__xx__.ImportRequest request)
        {
            List<WelreLio.Core.Model.Attachment> createdRelationships;
            var brain = Brain.AccessContext;
            if (!brain.__xx_xxx__xxxxxxx___xx)
            {
                // Without the flag, a request of exactly one item targeting a Brain-level source
                // is still allowed. Any other request fails only if it contains a File or Folder
                // item, so URL-only requests pass.
                if (!(request.Items.Count == 1 &&
                      request.Items.Single().Target.SourceType ==
                      WelreLio.Core.Model.Attachment.SourceKind.Brain))
                {
                    if (request.Items.Any(_ =>
                            _.Kind == ____xx_xxxxx__x__xx_.ImportKind.File ||
                            _.Kind == ____xx_xxxxx__x__xx_.ImportKind.Folder))
                    {
                        UserInteraction.ShowUpgradePrompt(____xx_xxxxx__x__xx_.__x___x__x_x__x__x_.FileAttachments);
                        return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientThoughtResult>
                            .Failure(new string[]
                            {
                                DecodeString("Fnbp<B^EY\\. 15\u0016\u001AP\u0016\u000Cà¬÷óÒÉÍÚØ\u00A0", "ÀV\u008A^Vë\u001EO\u000BÁC")
                            });
                    }
                }
            }

            foreach (var item in request.Items.Where(_ =>
                         _.Kind == ____xx_xxxxx__x__xx_.ImportKind.File))
            {
                try
                {
                    if (item.Exists)
                    {
                        // Opening and disposing each existing file at once is a probe. An
                        // IOException, such as a file held open elsewhere, aborts the whole import
                        // before anything is written, with a dialog and a log entry. Other
                        // exception types are not caught here.
                        File.OpenRead(item.SourcePath).Dispose();
                    }
                }
                catch (IOException)
                {
                    UserInteraction.__x__xxx_xx___xx___x____(
                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                            DecodeString("", ""), 0, false),
                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                            DecodeString("\u00A0\u009E\u0081\u0095p'UelJ^rY\"-<%4\n\u000C4\u0010ìâ", "óÐs\u00ADÜ8"), 1, false),
                        new string[]
                        {
                            WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                                DecodeString("A\u007FelpH\u0003{p", "·G\tú%×"), 0, false)
                        });
                    Log._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.
                        ________x___xx_____x_x_(DecodeString("", "B*\u000FØ¡-q¯á\u0018-¡\u0097") + item.SourcePath));
                    return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientThoughtResult>
                        .Failure(new string[]
                        {
                            DecodeString("", "\u00AD?\\k\u0082") + item.SourcePath
                        });
                }
            }

            createdRelationships = new List<WelreLio.Core.Model.Attachment>();
            using (EventProcessor._xx_x_xx__xx____x___xxx_(null))
            {
                // Warnings are shown in this order: duplicates, inaccessible items, then paths
                // that are too long. Duplicates give a dialog when the request cannot write and a
                // notification when it can. None of these stops processing on its own.
                if (request.Warnings.Contains(ImportWarning.DuplicateItems))
                {
                    if (!request.CanWrite)
                    {
                        UserInteraction.__x__xxx_xx___xx___x____(
                            WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                                DecodeString("", ""), 0, false),
                            WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                                DecodeString("", "wùÚú0è"), 0, false));
                    }
                    else
                    {
                        var notification = WelreLio._xxxxxx__x_xxxxx__xxx__.Notice.Create(
                            WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                                DecodeString("", "Åtý¨«q\u00AD\n\u0005¼\u0015"), 0, false),
                            DisplayName,
                            WelreLio._xxxxxx__x_xxxxx__xxx__.Notice.NoticeKind.Warning,
                            WelreLio._xxxxxx__x_xxxxx__xxx__.NoticeOptions.None);
                        UserInteraction.ShowNotification(notification);
                    }
                }

                if (request.Warnings.Contains(ImportWarning.InaccessibleItems))
                {
                    UserInteraction.__x__xxx_xx___xx___x____(
                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                            DecodeString("c_FT0g\u0015%,\n\u001E2\u0019âíüåôÊÌôÐ¬¢", ""), 0, false),
                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                            DecodeString("[W^\\Ho\r=$2\u0016*\u0011\u001AåôýüòÄìØÔÚ", ""), 1, false));
                }

                if (request.Warnings.Contains(ImportWarning.PathTooLong))
                {
                    // Lists the RelativeName of every File or Folder item whose Exists is false,
                    // each followed by a DecodeString separator. The localised message is
                    // formatted with 150 as its only argument.
                    StringBuilder longPaths = new();
                    foreach (var item in request.Items.Where(_ =>
                                 _.Kind == ____xx_xxxxx__x__xx_.ImportKind.File ||
                                 _.Kind == ____xx_xxxxx__x__xx_.ImportKind.Folder))
                    {
                        if (!item.Exists)
                        {
                            longPaths.Append(item.RelativeName + DecodeString("²", "ñ\u008FæP£®@\u001B'\n¡\u0081"));
                        }
                    }

                    UserInteraction.__x__xxx_xx___xx___x____(
                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                            DecodeString("", "Ï:P8_\u00033à0\t"), 0, false),
                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                            DecodeString("", "\u00862Ì%÷\u0083\u0005Ú/Z}ûnE\u000Bd"), 0,
                            new string[] { 150.ToString() }) +
                        DecodeString("To", "\u0008\u001BrÈWwI@ëÏ\u008A@ã~") + longPaths.ToString());
                }

                // Checked only after the warnings have been shown. Nothing has been created at
                // this point.
                if (!request.CanWrite)
                {
                    return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientThoughtResult>
                        .Failure(new string[] { DecodeString("", "\u0014_\u000Cm\u0006ò") });
                }

                // OrderByDescending on a bool puts true first, so top-level folders come before
                // all other items. OrderBy is stable, so the rest keep request order. This lets a
                // folder's conflict handling rename or skip its nested items before they come up.
                foreach (var item in request.Items.OrderByDescending(_ =>
                             !_.IsNested &&
                             _.Kind == ____xx_xxxxx__x__xx_.ImportKind.Folder))
                {
                    // Skipped is set by earlier iterations, such as a parent folder's conflict
                    // handling or a failed link. It must therefore be read inside the loop, not
                    // filtered up front.
                    if (item.Skipped)
                    {
                        continue;
                    }

                    ____xx_xxxxx__x__xx_.ImportSource locationType;
                    // Operations is looked up by SourcePath first, then by a variant in which one
                    // DecodeString substring is replaced by another. If neither key exists, an
                    // exception is thrown that contains the item path and the first key.
                    if (request.Operations.ContainsKey(item.SourcePath))
                    {
                        locationType = request.Operations[item.SourcePath];
                    }
                    else
                    {
                        string alternatePath = item.SourcePath.Replace(
                            DecodeString(":", "\u0011\u00AD\u0090Ê"), DecodeString("×Ë1", "6¦\u009Ew\"q"));
                        if (request.Operations.ContainsKey(alternatePath))
                        {
                            locationType = request.Operations[alternatePath];
                        }
                        else
                        {
                            throw new Exception(DecodeString("", "") + item.SourcePath +
                                                DecodeString("", "") +
                                                request.Operations.Keys.FirstOrDefault() +
                                                DecodeString("3", "Ëg)ö\u008Co\u00864\u00824UKÔ"));
                        }
                    }

                    var destination = item.Target;
                    // URL items and items whose operation is Link become link thoughts rather than
                    // attachments. For a new-thought target the link goes under ParentThoughtId,
                    // otherwise onto ThoughtId.
                    if (item.Kind == ____xx_xxxxx__x__xx_.ImportKind.Url ||
                        locationType == ____xx_xxxxx__x__xx_.ImportSource.Link)
                    {
                        Guid targetId = destination.IsNewThought
                            ? destination.ParentThoughtId
                            : destination.ThoughtId;
                        var linkResult = CreateLinkThought(item.Title, item.SourcePath,
                            destination.SourceType, targetId, item.Kind,
                            destination.IsNewThought, request.LinkTarget,
                            item.LinkUrl);
                        if (linkResult.IsSuccess())
                        {
                            // The selection switches to the link's source, which is pushed to the
                            // history, and then back to the previously active id, which is pushed
                            // too. Example: with T1 active and a link under L, the history gets L
                            // then T1 and the selection ends on T1.
                            Guid? previousSourceId = ThoughtSelection.GetActiveId();
                            createdRelationships.AddRange(linkResult.Data.Attachments);
                            ThoughtSelection.SetActive(linkResult.Data.Attachments[0].SourceId);
                            _x___xx_xx_xx_xxxx_x_x_x.Add(linkResult.Data.Attachments[0].SourceId);
                            if (previousSourceId.HasValue)
                            {
                                ThoughtSelection.SetActive(previousSourceId.Value);
                                _x___xx_xx_xx_xxxx_x_x_x.Add(previousSourceId.Value);
                            }

                            View.RefreshAttachments(true);
                        }
                        else
                        {
                            // A failed link marks the item as skipped and the loop continues; the
                            // request does not fail.
                            item.Skipped = true;
                        }

                        continue;
                    }

                    // Conflicts are checked only for top-level items going into an existing
                    // thought with an operation other than Link. Nested items and new-thought
                    // targets never prompt.
                    if (!item.IsNested && !destination.IsNewThought &&
                        locationType != ____xx_xxxxx__x__xx_.ImportSource.Link)
                    {
                        Guid existingId;
                        string existingPath = null;
                        var relationshipsResult = GetAttachments(destination.ThoughtId,
                            destination.SourceType, false);
                        if (relationshipsResult.HasFailed())
                        {
                            return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientThoughtResult>
                                .Failure(relationshipsResult.Errors);
                        }

                        // Uses the same case-insensitive match on internal records as the copy
                        // paths, here against item.FileName. SingleOrDefault throws if more than
                        // one record matches.
                        var existingAttachment = relationshipsResult.Item.SingleOrDefault(_ =>
                            (_.Type == WelreLio.Core.Model.AttachmentType.InternalFile ||
                             _.Type == WelreLio.Core.Model.AttachmentType.InternalFolder) &&
                            _.Name.ToLower() == item.FileName.ToLower());
                        if (existingAttachment != null)
                        {
                            existingId = existingAttachment.Id;
                            existingPath = PathResolver.GetAttachmentPath(existingAttachment);
                        }
                        else
                        {
                            existingId = Guid.Empty;
                        }

                        // existingPath stays null when there is no match, so this block runs only
                        // for a real clash.
                        if (!string.IsNullOrEmpty(existingPath))
                        {
                            ImportConflictResolution conflictMode = request.ConflictResolution;
                            // Ask is settled per item through the prompt; Replace, KeepBoth and
                            // Skip are taken from the request unchanged. Any return other than the
                            // replace or keep-both label becomes Skip.
                            if (conflictMode == ImportConflictResolution.Ask)
                            {
                                string title =
                                    WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                                        DecodeString("", "½¹UÔ\u0082["), 0, false);
                                string message =
                                    WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                                        DecodeString("\u0007#040\u0001C2\u0012îìÕï÷ÖØðÕ¯®£¿¾\u0090Å¦\u009Cy|",
                                            "±Iª\u009DE\u0094"), new string[] { item.Title });
                                string replaceButton =
                                    WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                                        DecodeString("", "\u0094\u008E\u0089ýnGãþ§Ñ?¬g"), 0, false);
                                string cancelButton =
                                    WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                                        DecodeString("", "/\u0082ÒÕGGã\u0002B"), 0, false);
                                string keepBothButton =
                                    WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                                        DecodeString("\u0007#040\u0001C2\u0012îìÕï÷ÖØðÕ¯®£¿¾\u0090Å¹\u009CdxMyiL",
                                            "å\u0085Ñ\u0006k"), 0, false);
                                string choice = UserInteraction._x___xx_xx____x____x_(
                                    title, message,
                                    new string[] { cancelButton, keepBothButton, replaceButton });
                                if (choice == replaceButton)
                                {
                                    conflictMode = ImportConflictResolution.Replace;
                                }
                                else if (choice == keepBothButton)
                                {
                                    conflictMode = ImportConflictResolution.KeepBoth;
                                }
                                else
                                {
                                    conflictMode = ImportConflictResolution.Skip;
                                }
                            }

                            if (conflictMode == ImportConflictResolution.Replace)
                            {
                                // Replace calls ReadThought(existingId, true) and aborts the
                                // import on failure. Records created by earlier items remain.
                                var deleteResult = ReadThought(existingId, true);
                                if (deleteResult.HasFailed())
                                {
                                    return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientThoughtResult>
                                        .Failure(deleteResult.Errors);
                                }
                            }
                            else if (conflictMode == ImportConflictResolution.KeepBoth)
                            {
                                // Keep both renames the item and, for a folder, every nested item
                                // whose RelativeName starts with the old name, keeping the rest of
                                // each path. Example: if MakeUnique gives U for folder "Docs",
                                // then "Docs/a.txt" becomes U + "/a.txt".
                                string uniqueName = Path.GetFileName(
                                    WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x.MakeUnique(existingPath));
                                if (item.Kind == ____xx_xxxxx__x__xx_.ImportKind.Folder)
                                {
                                    foreach (var child in request.Items.Where(_ =>
                                                 _.IsNested &&
                                                 _.RelativeName.StartsWith(item.RelativeName)))
                                    {
                                        child.RelativeName = uniqueName +
                                            child.RelativeName.Substring(item.RelativeName.Length);
                                    }
                                }

                                item.RelativeName = uniqueName;
                                item.Title = uniqueName;
                            }
                            else
                            {
                                // Skip marks the item, and for a folder every nested item with the
                                // same RelativeName prefix, as skipped. The later iterations then
                                // pass over them.
                                if (item.Kind == ____xx_xxxxx__x__xx_.ImportKind.Folder)
                                {
                                    foreach (var child in request.Items.Where(_ =>
                                                 _.IsNested &&
                                                 _.RelativeName.StartsWith(item.RelativeName)))
                                    {
                                        child.Skipped = true;
                                    }
                                }

                                item.Skipped = true;
                                continue;
                            }
                        }
                    }

                    // TryPrepare receives this instance and ImportContext.ImportAttachments. A
                    // false result aborts the import with a fixed message.
                    if (!item.TryPrepare(this, ImportContext.ImportAttachments))
                    {
                        return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientThoughtResult>
                            .Failure(new string[]
                            {
                                DecodeString("k0, 6,\0(\u0016\tõáá÷éÍÄÜ\u0099¦¦§¹¹\u0087", "")
                            });
                    }

                    WelreLio.Core.Model.AttachmentType attachmentType;
                    // The type follows kind and nesting: a top-level file is InternalFile and a
                    // nested one InternalSubFile, a top-level folder InternalFolder and a nested
                    // one InternalSubFolder. Any kind other than File that reaches this point is
                    // treated as a folder.
                    if (item.Kind == ____xx_xxxxx__x__xx_.ImportKind.File)
                    {
                        attachmentType = item.IsNested
                            ? WelreLio.Core.Model.AttachmentType.InternalSubFile
                            : WelreLio.Core.Model.AttachmentType.InternalFile;
                    }
                    else
                    {
                        attachmentType = item.IsNested
                            ? WelreLio.Core.Model.AttachmentType.InternalSubFolder
                            : WelreLio.Core.Model.AttachmentType.InternalFolder;
                    }

                    // The position is one below the target's current minimum, so the new record
                    // sorts before the existing ones. Example: a minimum of 0 gives -1.
                    double position = BrainOperations.GetMinPosition(Brain.Id,
                        destination.ThoughtId, destination.SourceType).Item - 1d;
                    var relationship = new WelreLio.Core.Model.Attachment(Brain.Id,
                        destination.ThoughtId, destination.SourceType,
                        item.FileName, item.RelativeName, item.Length,
                        item.LastWriteTimeUtc, attachmentType, position);
                    _x_x_xxxx___x__xxxx__xx.ClientThoughtResult createResult;
                    if (item.Kind == ____xx_xxxxx__x__xx_.ImportKind.File)
                    {
                        // File items pass an open read stream, which is closed right after
                        // CreateAttachment returns. Folder items pass null instead of a stream.
                        using (FileStream fileStream = File.OpenRead(item.SourcePath))
                        {
                            createResult = BrainOperations.CreateAttachment(
                                Brain.Id, relationship, true, locationType,
                                fileStream, item.SourcePath);
                        }

                        // For Move, the new file first takes the source's creation, write and
                        // access times. Those are read from the source, so this must come before
                        // File.Delete.
                        if (createResult.IsSuccess() &&
                            locationType == ____xx_xxxxx__x__xx_.ImportSource.Move)
                        {
                            string createdAttachmentFileName =
                                PathResolver.GetAttachmentPath(relationship);
                            File.SetCreationTime(createdAttachmentFileName,
                                File.GetCreationTime(item.SourcePath));
                            File.SetLastWriteTime(createdAttachmentFileName,
                                File.GetLastWriteTime(item.SourcePath));
                            File.SetLastAccessTime(createdAttachmentFileName,
                                File.GetLastAccessTime(item.SourcePath));

                            try
                            {
                                // A failed delete does not fail the import. A dialog appears only
                                // if the source file still exists, and the exception is always
                                // logged.
                                File.Delete(item.SourcePath);
                            }
                            catch (Exception ex)
                            {
                                if (File.Exists(item.SourcePath))
                                {
                                    UserInteraction.__x__xxx_xx___xx___x____(
                                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.
                                            GetText(
                                                DecodeString("VhSG]\u0018j%9<0\u000E\0:\u001C\u0008ïï",
                                                    "\u000Bq9]ì\u0096,aÞs"), 0, false),
                                        WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.
                                            GetText(
                                                DecodeString(
                                                    "ãßÆÔ°ç\u0093¸®\u008C\u0089\u0097³lzdr\u007FAcUw.>*2\u001B\r\u0007\u00174áþìðÐÌÉÚÝÛ",
                                                    "ðJxòQ:8ºÚ\u0014D"), 0, false));
                                }

                                Log.___xx_____xx__xx_x_xx_x_(
                                    WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.
                                        ________x___xx_____x_x_(
                                            DecodeString(
                                                "ÀòÆÒÁÝÜ²¨°û\u0087\u0091\u0093\u0092\u008Erd{u\u0002^X^R l7?\r\r\u001B\u001F\u0013ã«",
                                                "¥^ê¦o\u001BÐ¶éØ\u009FÏB") + item.SourcePath +
                                            DecodeString("\u0085æ", "ß{ëx\u0014l\u00AD|") +
                                            $"{ex}"));
                            }

                            // The graph reload for this source runs after every successful file
                            // move, whether or not the delete worked.
                            if (View != null &&
                                View.Graph != null)
                            {
                                HashSet<Guid> sourceIds = new();
                                sourceIds.Add(relationship.SourceId);
                                View.Graph.Reload(false, sourceIds);
                            }
                        }
                    }
                    else
                    {
                        createResult = BrainOperations.CreateAttachment(
                            Brain.Id, relationship, true, locationType,
                            null, item.SourcePath);
                    }

                    // Successful results add all their records to createdRelationships, which
                    // becomes the return value and the payload of the change event.
                    if (createResult.IsSuccess())
                    {
                        createdRelationships.AddRange(createResult.Data.Attachments);
                    }
                    else
                    {
                        // The first failed CreateAttachment ends the import and is returned as it
                        // is. The refresh, the AttachmentsAdded event and ImportCompleted are then
                        // skipped for records already created.
                        return createResult;
                    }
                }

                // Moved top-level folders are deleted recursively only after every item has been
                // created, because their nested files were read from inside them.
                foreach (var item in request.Items.Where(_ =>
                             _.Kind == ____xx_xxxxx__x__xx_.ImportKind.Folder &&
                             !_.IsNested &&
                             !_.Skipped &&
                             request.Operations[_.SourcePath] ==
                             ____xx_xxxxx__x__xx_.ImportSource.Move))
                {
                    Directory.Delete(item.SourcePath, true);
                }
            }

            if (request.Items.Any())
            {
                // Only the first item's target decides whether thoughts are refreshed. For
                // new-thought imports each distinct created source id is refreshed once.
                if (request.Items.First().Target.IsNewThought)
                {
                    foreach (Guid sourceId in createdRelationships.Select(_ => _.SourceId).Distinct())
                    {
                        RefreshThought(sourceId);
                    }
                }

                // AttachmentsAdded is raised whenever the request had items, even if no record was
                // created.
                _____x_xx______xx_xxx(new ____x_xx_x__xx__xx_xxx_x
                {
                    ChangeType = AttachmentChange.AttachmentsAdded,
                    Attachments = createdRelationships
                });
            }

            // ImportCompleted is read through the type ___x__x_x____xxxx__x_xxx and invoked with
            // this instance and the request.
            ___x__x_x____xxxx__x_xxx.ImportCompleted?.Invoke(this, request);
            return _x_x_xxxx___x__xxxx__xx.ClientThoughtResult.FromAttachments(createdRelationships);
        }

        /// <summary>
        /// Before deleting, each internal attachment of the thought that exists as a file is made
        /// writable and checked with CheckPath(path, false, true). The first path that is not
        /// Unlocked aborts, and nothing is deleted. External types pass the filter but are not
        /// checked. File.Exists is false for directories, so InternalFolder paths skip the check.
        /// </summary>
        public override _x_x_xxxx___x__xxxx__xx.ClientOperationResult _xxx______xx_xx_xx____x(Guid thoughtId)
        {
            using (EventProcessor._xx_x_xx__xx____x___xxx_(null))
            {
                var attachmentsResult = BrainOperations.GetAttachments(Brain.Id,
                    thoughtId, WelreLio.Core.Model.Attachment.SourceKind.Thought);
                if (attachmentsResult.HasFailed())
                {
                    return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientOperationResult>
                        .Failure((List<string>)null);
                }

                foreach (var attachment in attachmentsResult.Data.Attachments.Where(_ =>
                             _.Type == WelreLio.Core.Model.AttachmentType.InternalFile ||
                             _.Type == WelreLio.Core.Model.AttachmentType.ExternalFile ||
                             _.Type == WelreLio.Core.Model.AttachmentType.InternalFolder ||
                             _.Type == WelreLio.Core.Model.AttachmentType.ExternalFolder).ToList())
                {
                    if (attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFile ||
                        attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFolder)
                    {
                        string attachmentPath = PathResolver.GetAttachmentPath(attachment);
                        if (File.Exists(attachmentPath))
                        {
                            FileInfo fileInfo = new(attachmentPath);
                            // The read-only flag is cleared before the lock check and stays
                            // cleared even if the delete is then aborted.
                            fileInfo.IsReadOnly = false;
                            if (CheckPath(attachmentPath, false, true) !=
                                ____xx_xxxxx__x__xx_.PathStatus.Unlocked)
                            {
                                return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientOperationResult>
                                    .Failure((List<string>)null);
                            }
                        }
                    }
                }

                // All checks happen before this one delete call, so a lock found above leaves the
                // thought in place.
                return BrainOperations.DeleteThoughts(Brain.Id,
                    new List<Guid> { thoughtId });
            }
        }

        /// <summary>
        /// Runs the same checks as the single-thought delete for every id, then makes one
        /// DeleteThoughts call with the whole list. One locked file or one failed lookup cancels
        /// the entire batch, and read-only flags already cleared stay cleared.
        /// </summary>
        public override _x_x_xxxx___x__xxxx__xx.ClientOperationResult ___x__x__xx_x_x_xxx__x_(List<Guid> thoughtIds)
        {
            using (EventProcessor._xx_x_xx__xx____x___xxx_(null))
            {
                foreach (Guid thoughtId in thoughtIds)
                {
                    var attachmentsResult = BrainOperations.GetAttachments(Brain.Id,
                        thoughtId, WelreLio.Core.Model.Attachment.SourceKind.Thought);
                    if (attachmentsResult.HasFailed())
                    {
                        return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientOperationResult>
                            .Failure((List<string>)null);
                    }

                    foreach (var attachment in attachmentsResult.Data.Attachments.Where(_ =>
                                 _.Type == WelreLio.Core.Model.AttachmentType.InternalFile ||
                                 _.Type == WelreLio.Core.Model.AttachmentType.ExternalFile ||
                                 _.Type == WelreLio.Core.Model.AttachmentType.InternalFolder ||
                                 _.Type == WelreLio.Core.Model.AttachmentType.ExternalFolder).ToList())
                    {
                        if (attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFile ||
                            attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFolder)
                        {
                            string attachmentPath = PathResolver.GetAttachmentPath(attachment);
                            if (File.Exists(attachmentPath))
                            {
                                FileInfo fileInfo = new(attachmentPath);
                                fileInfo.IsReadOnly = false;
                                if (CheckPath(attachmentPath, false, true) !=
                                    ____xx_xxxxx__x__xx_.PathStatus.Unlocked)
                                {
                                    return WelreLio.CommonCore.Results.ResultBase<_x_x_xxxx___x__xxxx__xx.ClientOperationResult>
                                        .Failure((List<string>)null);
                                }
                            }
                        }
                    }
                }

                return BrainOperations.DeleteThoughts(Brain.Id, thoughtIds);
            }
        }

        /// <summary>
        /// Finds the note attachment of the thought held in
        /// __x_____x__x__x__xxx_xx_.__x_xxx_x__xxx_xxx__x__: the first attachment whose Name starts
        /// with a DecodeString prefix. It swaps that into currentNoteAttachment, refreshes the
        /// view, and finally closes the previous note's path.
        /// </summary>
        protected override void _xxx__x__xx_x__xx__xx_(bool force)
        {
            WelreLio.Core.Model.Attachment previousAttachment = null;
            WelreLio.Core.Model.Attachment currentAttachment = null;
            if (__x_____x__x__x__xxx_xx_.__x_xxx_x__xxx_xxx__x__.HasValue)
            {
                var attachmentsResult = BrainOperations.GetThoughtAttachments(Brain.Id,
                    __x_____x__x__x__xxx_xx_.__x_xxx_x__xxx_xxx__x__.Value,
                    WelreLio.Core.Model.Attachment.SourceKind.Thought);
                if (attachmentsResult.IsSuccess())
                {
                    currentAttachment = attachmentsResult.Data.Attachments.FirstOrDefault(_ =>
                        _.Name?.StartsWith(DecodeString("UH\\[N$<6(O", "")) ?? false);
                }
            }

            if (currentAttachment != null)
            {
                // The comparison is by reference, not by id, so whether a refresh happens depends
                // on whether the same object instance comes back. force refreshes in any case.
                if (!ReferenceEquals(currentAttachment, currentNoteAttachment) || force)
                {
                    // When no note was current, the previous one comes from
                    // ___xxxx__xx_xxx__xxxxx_(false, ...), and its path is closed below.
                    previousAttachment = currentNoteAttachment ?? ___xxxx__xx_xxx__xxxxx_(false, out _);
                    currentNoteAttachment = currentAttachment;
                    View.RefreshNote(false);
                }
            }
            else if (currentNoteAttachment != null)
            {
                // When the thought has no note attachment any more, the old one is cleared and the
                // view refreshed, so the note view does not show the previous note.
                previousAttachment = currentNoteAttachment;
                currentNoteAttachment = null;
                View.RefreshNote(false);
            }

            if (previousAttachment != null)
            {
                // CloseNote receives the previous note's resolved path, after RefreshNote has
                // already run.
                View.CloseNote(PathResolver.GetAttachmentPath(previousAttachment));
            }
        }

        /// <summary>
        /// Returns the thought folder, which is different from the note folder returned by
        /// ___xx__x_x____x___x_xxxx.
        /// </summary>
        protected override string ___x_x_x______xxx____xxx(Guid sourceId)
        {
            return PathResolver.GetThoughtFolder(sourceId);
        }

        public async Task<List<_x__x__xx_____xx_xxx____>> _x_x_x_xx__xxx_xx_xxx_x_(string query, int maxResults,
            ____xx_xxxxx__x__xx_.ThoughtSearchMode searchScope,
            Action<List<_x__x__xx_____xx_xxx____>> onResults, CancellationTokenSource cancellation)
        {
            // Only Results of the awaited search is returned. onResults and cancellation are
            // forwarded, this instance is passed as the brain, and null is passed as the last
            // argument.
            return (await Searcher.SearchBrainAsync(query, maxResults, this, onResults, cancellation,
                searchScope, null)).Results;
        }

        public async Task<List<_x__x__xx_____xx_xxx____>> _xx_xxx_____xx__xxx_(string query, int maxResults,
            List<Guid> sourceIds, ____xx_xxxxx__x__xx_.ThoughtSearchMode searchScope,
            Action<List<_x__x__xx_____xx_xxx____>> onResults, CancellationTokenSource cancellation)
        {
            // Searches within the given source ids, scoped by Brain.UserId rather than by this
            // instance.
            return (await Searcher.SearchThoughtsAsync(query, maxResults, Brain.UserId,
                sourceIds, onResults, cancellation, searchScope, null)).Results;
        }

        /// <summary>
        /// Static logger shared by all instances, named by a DecodeString result. It is declared at
        /// the end, but as a static field it is initialised before any instance exists or any
        /// static member is used.
        /// </summary>
        protected static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Log =
            WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(
                DecodeString("5\0\n4\u000Fåâü·ãËÇÐÒ·ä\u0095½¬\u008D\u0099\u009B\u008BAxpqqeBZO'1$", ""));
    }
}
