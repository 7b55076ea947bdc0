/*
 * Manages attachments and note files for a brain whose data lives on local disk. Stored attachment
 * records are turned into Attachment objects with resolved paths, files and folders are imported
 * into or saved out of the brain's folders, uploads are transferred with per-item conflict
 * choices, and note image files are kept in step with note text. Paths come from PathResolver,
 * which reads the current BrainData. Persistence goes through DataStore, and user decisions
 * through UserInteraction. Start installs the Navigator and PullStrategy that TransferAttachments
 * later uses for link items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Files;
using WelreLio.Core.Merge;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Core.Storage;
using WelreLio.Search;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Sync.Attachments;
using WelreLio.Sync.Services;
using WelreLio.Sync.Utilities;

namespace WelreLio.Sync
{
    /// <summary>
    /// Local-storage client. It overrides the base client's attachment, content and deletion hooks
    /// with file-system work under the brain's folders.
    /// </summary>
    public class SyncDataClientBase : SyncDataClient
    {
        /// <summary>
        /// One logger shared by every instance. Its name is produced by Decode when the type is
        /// initialized.
        /// </summary>
        protected static readonly ILogger Logger = LogManager.GetLogger(Decode("¹\u009C\u009EAxpqq\u0008nXR''$y\u001A\0\u001F\u0018\u000EîøÍäüÍÅñÖ®³«\u00AD¨", ""));

        /// <summary>
        /// Used only by InvalidateSource, to flag a source as changed under the brain's settings.
        /// </summary>
        private readonly ISyncServiceUtility _syncServiceUtility;

        /// <summary>
        /// Read through the current BrainData on every access, so it follows whichever brain is
        /// loaded. It yields null while BrainData is null.
        /// </summary>
        private BrainFilePathResolver PathResolver
        {
            get { return BrainData?.PathResolver; }
        }

        /// <summary>
        /// The three-byte UTF-8 byte order mark. AddByteOrderMarks compares only its first byte and
        /// writes all three.
        /// </summary>
        private readonly byte[] _utf8Bom = new byte[] { 0xEF, 0xBB, 0xBF };

        /// <summary>
        /// Every dependency except the sync service utility is passed straight to the base class.
        /// That utility is kept here for InvalidateSource.
        /// </summary>
        public SyncDataClientBase(UserInteraction userInteraction, SyncSettings syncSettings, IClientLogic clientLogic, ISyncDataStore dataStore, BrainFileLocator brainFileLocator, StatusMessageHandler statusMessageHandler, ServiceConnection serviceConnection, PasswordHandler passwordHandler, ISyncServiceUtility syncServiceUtility, AttachmentExternalHashHandler externalHashHandler, StatusReporter statusReporter, IBrainFilePathResolverFactory pathResolverFactory, ISearcher searcher, MergeHandler mergeHandler, FeatureFlags featureFlags, IActivationPreventer activationPreventer) : base(userInteraction, syncSettings, clientLogic, dataStore, brainFileLocator, statusMessageHandler, serviceConnection, passwordHandler, statusReporter, mergeHandler, featureFlags, externalHashHandler, pathResolverFactory, searcher, activationPreventer)
        {
            _syncServiceUtility = syncServiceUtility;
        }

        /// <summary>
        /// Turns a string back into readable text by XOR-ing each character with a mask derived
        /// from the key. Because XOR is its own inverse, the same call with the same key also
        /// encodes. Callers rely on the key having at least four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, wrapped to a 16-bit char.
            // Characters after the fourth have no effect.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask for index i is (seed + 7i) % 255, so it lies in 0..254. For example,
                // with seed 300 at index 3 the mask is (300 + 21) % 255 = 66.
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Sets up navigation, pulling and storage before the brain session is created. The
        /// listener is told only at the end, after the optional start thought is open.
        /// </summary>
        protected override void Start(ClientStartArgs args, string password = null, bool isRestart = false)
        {
            // Navigator and PullStrategy are used later by TransferAttachments to jump to and
            // refresh thoughts that receive link attachments.
            Navigator = new LocalNavigator();
            PullStrategy = new LocalPullStrategy(this);
            // Storage is initialized before BrainSessionFactory.Create, so the session starts on
            // ready storage.
            InitializeStorage();
            // Logs client name, brain id and client version through a format string produced by
            // Decode.
            Logger.Info(LogText.Format(Decode("º\u0094k}yvrLVZT&h\r$<\r\u00051\u0016îóëíè\u008BÑ\u0081Å\u0096æ\u008F¦º\u008B\u0087¹\u0093Ö}<i2\u0002|CVY \u000F<4\u0015\r\u0017\u0002Uÿ¹ï°", "JböP\u00ADâ[ú§©\u0019"), new object[] { ClientName, args.BrainId, ClientVersion }));
            ActiveBrain = BrainSessionFactory.Create(args);
            // The start thought is opened only when the setting asks for it and a start thought
            // was supplied. Either condition alone is not enough.
            if (args.Settings.OpenStartThought && args.StartThought != null)
            {
                OpenThought(args.StartThought);
            }
            // A missing listener is skipped silently. isRestart lets it tell a fresh start from a
            // restart.
            Listener?.OnStarted(this, isRestart);
        }

        /// <summary>
        /// Wraps GetAttachmentsById and converts each record with ToAttachments. Errors are
        /// re-typed and returned without any conversion.
        /// </summary>
        public Result<List<Attachment>> GetAttachments(Guid sourceId, AttachmentData.SourceKind sourceKind)
        {
            Result<List<AttachmentData>> result = GetAttachmentsById(sourceId, sourceKind, true);
            if (result.HasErrors())
                return result.ErrorsAs<Result<List<Attachment>>>();
            return Result<List<Attachment>>.Success(ToAttachments(result.Item));
        }

        /// <summary>
        /// Unlike GetAttachments, a data store error yields an empty list, so callers cannot tell a
        /// failure from "no matches".
        /// </summary>
        public List<Attachment> GetAttachmentsWithPrefix(Guid sourceId, AttachmentData.SourceKind sourceKind, string prefix)
        {
            DataResult result = DataStore.GetAttachments(CurrentBrainId, sourceId, sourceKind);
            if (result.HasErrors())
                return new List<Attachment>();
            // Sorts by Position, breaking ties by Name, before the paths are resolved and
            // filtered.
            List<AttachmentData> ordered = result.Data.Attachments
                .OrderBy(attachment => attachment.Position)
                .ThenBy(attachment => attachment.Name)
                .ToList();
            // Keeps only paths strictly inside the prefix. With prefix "C:\a\", "C:\a\b.txt" is
            // kept and "C:\a\" itself is dropped.
            return ToAttachments(ordered).Where(attachment => attachment.FilePath.StartsWith(prefix) && attachment.FilePath != prefix).ToList();
        }

        /// <summary>
        /// Returns null for null input. The file path is left empty for remote brains and for
        /// records without a Location, because there is no local file to point at.
        /// </summary>
        public Attachment ToAttachment(AttachmentData data)
        {
            if (data == null)
                return null;
            string filePath = BrainData.IsRemote || data.Location == null ? "" : PathResolver.GetFilePath(data);
            return new Attachment(data, filePath);
        }

        /// <summary>
        /// Applies the same path rule as ToAttachment to every record and keeps the input order. A
        /// null entry in the list is not handled here.
        /// </summary>
        public List<Attachment> ToAttachments(List<AttachmentData> dataList)
        {
            List<Attachment> attachments = new List<Attachment>();
            foreach (AttachmentData data in dataList)
            {
                string filePath = BrainData.IsRemote || data.Location == null ? "" : PathResolver.GetFilePath(data);
                Attachment attachment = new Attachment(data, filePath);
                attachments.Add(attachment);
            }

            return attachments;
        }

        /// <summary>
        /// Collects the first capture group of every match of the Decode-built pattern. The HashSet
        /// drops repeated references, so each name is handled once by RestoreMissingNoteFiles.
        /// </summary>
        private HashSet<string> ExtractFileReferences(string content)
        {
            HashSet<string> references = new HashSet<string>();
            // The Regex is built anew on each call.
            var regex = new Regex(Decode("\u008FòÏ\u008C\u008E\u0082\u009CY#~~\u000CABWZ!8\u000EvH<^XEÂ§×ù²ÀðÏ\u0083¿ä\u008BçóÜ\u00ADÞ¼c$vJe\u0011Q\u001Eaqev\u0017p\"\n_\u001FÝüºè±ø\u009A\u009C\u0081þë\u008Bµö\u0084´\u008BÃ\u0083+V$6\u001Bh\u001Dq_h*\u000E!PZ\u0012*S¬ûüþÜÐË×Ì¿\u00A0¡¿£\u0095\u009B\u0093\u0087dcw16\u0008\u0007h\u0012", "@ã{4\u0094Ïàü|"), RegexOptions.None);
            foreach (Match match in regex.Matches(content))
            {
                string reference = match.Groups[1].Value;
                references.Add(reference);
            }

            return references;
        }

        /// <summary>
        /// For each file name referenced in note text, tries to get the file back under the
        /// source's notes folder. A name whose file is missing, whose stem parses as a Guid, and
        /// which the data store cannot restore, is copied from the attachment's stored file under a
        /// fresh Guid name. The old-to-new id map is returned so SetContent can rewrite the text to
        /// match.
        /// </summary>
        private Dictionary<Guid, Guid> RestoreMissingNoteFiles(Guid sourceId, AttachmentData.SourceKind sourceKind, string content)
        {
            var replacements = new Dictionary<Guid, Guid>();

            HashSet<string> references = ExtractFileReferences(content);
            string notesFolder = PathResolver.GetNotesFolder(sourceId);
            foreach (string reference in references)
            {
                string path = Path.Combine(notesFolder, reference);
                // The conditions short-circuit left to right. Restore is attempted only for
                // missing files whose stem is a Guid, so a missing "logo.png" is simply ignored.
                if (!File.Exists(path)
                    && Guid.TryParse(Path.GetFileNameWithoutExtension(path), out Guid attachmentId)
                    && !DataStore.RestoreAttachmentFile(CurrentBrainId, sourceId, sourceKind, path, attachmentId, AttachmentType.NoteImage).Succeeded())
                {
                    AttachmentData data = GetAttachmentData(attachmentId);
                    Attachment attachment = ToAttachment(data);
                    // ToAttachment returns null for an unknown id, and an empty path for remote
                    // brains. Either way no copy is made and no replacement is recorded.
                    if (attachment != null && File.Exists(attachment.FilePath))
                    {
                        // A new id is used because the old name failed to restore. Giving the copy
                        // a different Guid avoids reusing that id.
                        Guid newId = Guid.NewGuid();
                        replacements.Add(attachmentId, newId);
                        string newFileName = newId.ToString() + Path.GetExtension(attachment.FilePath);
                        string newPath = Path.Combine(notesFolder, newFileName);

                        // CreateDirectory does nothing when the folder exists. The notes folder
                        // may not exist yet if every note file was lost.
                        Directory.CreateDirectory(notesFolder);
                        // File.Copy without overwrite throws if the target exists. The fresh Guid
                        // file name makes that unlikely.
                        File.Copy(attachment.FilePath, newPath);
                        // Registers the copied file as an attachment of the source so later
                        // lookups and DeleteUnusedNoteFiles can see it.
                        RegisterAttachmentFile(newPath, sourceId, sourceKind);
                    }
                }
            }

            return replacements;
        }

        /// <summary>
        /// Description content treats the source's content folder as its attachment directory.
        /// SetContent uses it as the base for link conversion.
        /// </summary>
        protected override string GetAttachmentsDirectory(Guid sourceId)
        {
            return PathResolver.GetContentFolder(sourceId);
        }

        /// <summary>
        /// Lists the files stored in the source's content folder. Names starting with either of two
        /// prefixes are left out, matched case-insensitively: one comes from Decode, the other is
        /// the description file prefix. A missing folder gives an empty set.
        /// </summary>
        protected override HashSet<string> GetStoredFileNames(Guid sourceId)
        {
            HashSet<string> fileNames = new HashSet<string>();
            string folder = PathResolver.GetContentFolder(sourceId);
            if (!Directory.Exists(folder))
                return fileNames;

            foreach (string file in Directory.GetFiles(folder))
            {
                string fileName = Path.GetFileName(file);
                if (!fileName.StartsWith(Decode("î", "?\u0098m{µopPö¡T"), StringComparison.InvariantCultureIgnoreCase)
                    && !fileName.StartsWith(FileSystem.GetFilePrefix(ContentKind.Description), StringComparison.InvariantCultureIgnoreCase))
                {
                    // Paths are stored normalized so they compare consistently with other
                    // normalized paths.
                    fileNames.Add(SyncDataClient.Normalize(file));
                }
            }

            return fileNames;
        }

        /// <summary>
        /// Preprocesses content before saving, depending on its kind. Descriptions get their links
        /// rewritten and stale description files cleaned up. Notes get converted, missing images
        /// restored with ids rewritten, unused note files deleted, and normalizing applied. Other
        /// kinds are saved unchanged.
        /// </summary>
        public override SyncResult SetContent(Guid sourceId, AttachmentData.SourceKind sourceKind, string content, bool keepLinks, ContentKind contentKind)
        {
            if (contentKind == ContentKind.Description)
            {
                string folder = GetAttachmentsDirectory(sourceId);
                // Links are converted relative to the content folder before cleanup, so
                // CleanUpDescriptionFiles sees the final link form.
                content = SyncDataClient.ConvertContentLinks(content, folder, keepLinks);
                CleanUpDescriptionFiles(sourceId, content);
            }
            if (contentKind == ContentKind.Notes)
            {
                // Note content is converted first, so later reference scans work on converted
                // text.
                content = ConvertNotes(sourceId, sourceKind, content, Decode("vP2('", "£\u0017)TA"));
                // Selects visible InternalFile attachments whose Location ends with a Decode-built
                // suffix. Their text is scanned for note file references along with the note
                // itself.
                IEnumerable<AttachmentData> noteAttachments = DataStore.GetAttachments(BrainData.BrainId, sourceId, sourceKind).Data.Attachments
                    .Where(attachment => attachment.Type == AttachmentType.InternalFile
                        && attachment.Location.EndsWith(Decode("J\u0006\u0016", ""), StringComparison.InvariantCultureIgnoreCase)
                        && !attachment.IsHidden);
                string allContent = "";
                Dictionary<Guid, Guid> replacements;
                // References inside these attached text files count as uses. Combining them keeps
                // DeleteUnusedNoteFiles from removing images that only those files mention.
                if (noteAttachments.Any())
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append(content);
                    foreach (AttachmentData noteAttachment in noteAttachments)
                    {
                        AttachmentContent attachmentContent = OpenAttachmentContent(noteAttachment.Id);
                        string text = "";
                        // Disposing the reader also closes the attachment stream opened by
                        // OpenAttachmentContent.
                        using (StreamReader reader = new StreamReader(attachmentContent.Stream))
                        {
                            text = reader.ReadToEnd();
                        }
                        builder.Append(text);
                        // A separator goes after each attachment's text, so a reference cannot be
                        // formed across the join of two texts.
                        builder.Append(Decode("`", ""));
                    }
                    allContent = builder.ToString();
                }
                else
                {
                    allContent = content;
                }
                replacements = RestoreMissingNoteFiles(sourceId, sourceKind, allContent);
                // Each restored id is replaced as text in both strings. content is what gets
                // saved, and allContent is what DeleteUnusedNoteFiles checks, so both must name
                // the new files.
                foreach (Guid oldId in replacements.Keys)
                {
                    content = content.Replace(oldId.ToString(), replacements[oldId].ToString());
                    allContent = allContent.Replace(oldId.ToString(), replacements[oldId].ToString());
                }
                // Runs after the id rewrite, so the freshly copied files are seen as used and
                // survive.
                DeleteUnusedNoteFiles(sourceId, allContent);
                content = NormalizeNotes(content);
            }
            // All kinds reach this save; only Description and Notes were altered above.
            return DataStore.SaveContent(BrainData.BrainId, sourceId, sourceKind, content, contentKind);
        }

        /// <summary>
        /// Deletes note files that the given text no longer mentions. A file counts as used when
        /// its name without extension appears anywhere in the normalized text. Unused files whose
        /// stem is a Guid are deleted through the data store by that id. Other unused files are
        /// only logged.
        /// </summary>
        private void DeleteUnusedNoteFiles(Guid sourceId, string content)
        {
            HashSet<string> files = GetNoteFiles(sourceId);

            var usedFiles = new HashSet<string>();
            // The text is normalized the same way GetNoteFiles normalizes paths before the
            // substring test.
            content = SyncDataClient.Normalize(content);
            foreach (string file in files)
            {
                string name = Path.GetFileNameWithoutExtension(file);
                // This is a plain substring test. A file whose stem happens to occur inside a
                // longer word in the text is also counted as used.
                if (content.Contains(name))
                    usedFiles.Add(file);
            }

            // After this, files holds only the names that no text mentions.
            files.ExceptWith(usedFiles);

            foreach (string file in files)
            {
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(file), out Guid attachmentId))
                {
                    // The Guid file stem is taken as the attachment id, so deletion goes through
                    // the store and not straight to disk.
                    DataStore.DeleteAttachment(CurrentBrainId, attachmentId);
                }
                else
                {
                    Logger.Warn(LogText.Format(Decode("ÔæêîíÁÈÆÜ¤ç¨¼°\u0086Ê\u0094\u0096ch{{hFXT\\\u001F/#t\u001F\u0007\u0005\u0015\u0003\u001BÐâæéÄÌâ×Ï¯¯½®\u008E©\u0081\u0081\u0099wB\u007FxGB]tH7+202\u0003\u0003\0\u0008¢þùûò\u0085ÎÖ\u009A¨¯¡¹¯\u0081\u008FÈÙ", ".\u001BRåÃ\u0091c»") + file));
                }
            }
        }

        /// <summary>
        /// Lists the files in the source's notes folder, skipping names that start with a
        /// Decode-built prefix, compared case-insensitively. A missing folder gives an empty set,
        /// so a source without notes deletes nothing.
        /// </summary>
        private HashSet<string> GetNoteFiles(Guid sourceId)
        {
            var files = new HashSet<string>();
            string folder = PathResolver.GetNotesFolder(sourceId);
            if (!Directory.Exists(folder))
                return files;

            foreach (string file in Directory.GetFiles(folder))
            {
                if (!Path.GetFileName(file).StartsWith(Decode("2", ""), StringComparison.InvariantCultureIgnoreCase))
                    files.Add(SyncDataClient.Normalize(file));
            }

            return files;
        }

        /// <summary>
        /// Content files live in the source's content folder, with a Decode-built prefix put in
        /// front of the given file name.
        /// </summary>
        protected override void GetContentFileLocation(Guid sourceId, string fileName, out string folder, out string contentFileName)
        {
            folder = PathResolver.GetContentFolder(sourceId);
            contentFileName = Decode("VËãçÿÒ\u0087", "z\rûúE\u009D") + fileName;
        }

        /// <summary>
        /// Prepends a UTF-8 byte order mark to every stored attachment file whose first byte is not
        /// the mark's first byte, then updates the store's size and time for each changed file.
        /// checkedCount is the number of attachment records, including ones whose file is missing.
        /// fixedCount counts files rewritten. A failure on one file is logged and the rest still
        /// run.
        /// </summary>
        public void AddByteOrderMarks(out int checkedCount, out int fixedCount)
        {
            checkedCount = 0;
            fixedCount = 0;
            Result<List<AttachmentData>> allAttachments = GetAllAttachments();

            // On a lookup error both counts stay zero.
            if (allAttachments.HasErrors())
                return;

            List<Attachment> attachments = ToAttachments(allAttachments.Item);

            checkedCount = attachments.Count;
            foreach (Attachment attachment in attachments)
            {
                string filePath = attachment.FilePath;
                if (File.Exists(filePath))
                {
                    try
                    {
                        int firstByte = 0;
                        using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                        {
                            // ReadByte returns -1 for an empty file, which differs from 0xEF, so
                            // empty files also get the mark.
                            firstByte = stream.ReadByte();
                        }
                        // Only the first byte is compared. A file that starts with 0xEF but has no
                        // full mark is left alone.
                        if (firstByte != _utf8Bom[0])
                        {
                            // The whole file is read before writing, because writing starts at
                            // offset 0 and would overwrite the original start.
                            byte[] bytes = File.ReadAllBytes(filePath);
                            FileInfo fileInfo;
                            // The stream opens at offset 0 and writes the mark followed by the old
                            // bytes, so the file grows by three. A 10-byte file becomes 13 bytes.
                            using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite))
                            {
                                stream.Write(_utf8Bom, 0, _utf8Bom.Length);
                                stream.Write(bytes, 0, bytes.Length);
                            }
                            fixedCount = fixedCount + 1;
                            fileInfo = new FileInfo(filePath);
                            // The new write time and length are pushed to the store so its record
                            // matches the rewritten file.
                            DataStore.UpdateAttachmentFileInfo(CurrentBrainId, attachment.Id, fileInfo.LastWriteTimeUtc, fileInfo.Length);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(LogText.Format(
                            Decode("jRS--+v)\u000BK\u0013\u001Dä§ÌÚÑ\u0083ÞÞ\u0098Ù¯¡±û\u0083\u009DÐ", "\u0093}-í\u001EÒ") + filePath + Decode("©ôâû\u0085ØÜ\u009A", "k=Î\u0012`ù") + ex.Message
                        ));
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to the sync service utility with the current brain settings. Callers use it
        /// after copies that change a source's files.
        /// </summary>
        public override void InvalidateSource(Guid sourceId, AttachmentData.SourceKind sourceKind)
        {
            _syncServiceUtility.MarkSourceChanged(sourceId, sourceKind, BrainData.Settings);
        }

        /// <summary>
        /// Returns null when no attachment has that name. Otherwise it returns the resolved local
        /// path.
        /// </summary>
        protected override string GetAttachmentPath(string name)
        {
            AttachmentData attachment = FindAttachment(name);
            if (attachment == null)
            {
                return null;
            }
            return PathResolver.GetFilePath(attachment);
        }

        /// <summary>
        /// Copies one external file or folder into the source's attachments folder. First it checks
        /// that the location exists, that internal types have accessible stored files, and that the
        /// location is valid. A case-insensitive name clash with an internal attachment prompts the
        /// user. Internal types fail at the copy stage with the type in the message.
        /// </summary>
        public Result<string> ImportAttachment(AttachmentData attachment, CopyMode copyMode)
        {
            if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
            {
                // The user is shown a message before the failure is returned, so callers need not
                // report this case again.
                UserInteraction.ShowMessage(Texts.Get(Decode("º\u009Bu~u|G\u0007qCJ$/;7\u0004\u0006\u001BX;íç÷×ÏÓèÚÉ\u00AD®", "ãÕß^àà"), 0, false), Texts.Get(Decode("ÆØÙÕÕ]\u009C(8öÌüÑ³ØÌÔÏû±«", "îîÖ\u00A0)ø.è@H^"), 1, false));
                return Result<string>.Fail(new string[] { Texts.Get(Decode("\u001B\u0017\u001E\u001C\u0008¯ÎæúøêÄÆÿ¯²\u00A0±", "³\u009DÛ1l¨s\u0089Æ"), 0, false) });
            }

            string location;
            string error;
            string fileName;
            Result<List<AttachmentData>> existingAttachments;
            Attachment existing;
            string targetPath;

            if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
            {
                string filePath = PathResolver.GetFilePath(attachment);
                if (CheckFileAccess(filePath, true, true) != FileCheckResult.Ok)
                {
                    // A null error list is passed. CheckFileAccess is expected to have informed
                    // the user itself.
                    return Result<string>.Fail((List<string>)null);
                }
            }

            location = attachment.Location;
            if (!SyncDataClient.ValidateLocation(attachment.Type, location, out error))
            {
                return Result<string>.Fail(new string[] { error });
            }

            fileName = "";
            // ExternalFile uses the file name. Every other type is treated as a directory and uses
            // its last path segment.
            fileName = attachment.Type == AttachmentType.ExternalFile ? Path.GetFileName(location) : new DirectoryInfo(location).Name;

            existingAttachments = GetAttachmentsById(attachment.SourceId, attachment.SourceType, false);
            if (existingAttachments.HasErrors())
                return Result<string>.Fail(existingAttachments.Errors);

            // SingleOrDefault throws if two internal attachments share the name, ignoring case.
            existing = ToAttachments(existingAttachments.Item).SingleOrDefault(item => (item.Type == AttachmentType.InternalFile || item.Type == AttachmentType.InternalFolder) && item.Name.ToLower() == attachment.Name.ToLower());
            if (existing != null)
            {
                string title = Texts.Get(Decode("", "¹OSx±\u007F\"x"), 0, false);
                string question = Texts.Get(Decode("ÉýúÎÆ×\u0099ø¬\u00A0¶\u009F\u0099\u0081\u009C\u0082¾jbuvHK[\u0018i!3&", ""), new string[] { attachment.Name });
                string replaceOption = Texts.Get(Decode("", "LNß©óð\u0099È"), 0, false);
                string cancelOption = Texts.Get(Decode("1\u0015âæþÿ±àÄØÞ\u0087±¹¤ª¦\u0083\u009D\u009Cn`sc0vX\\J", "[×kÖ"), 0, false);
                string keepBothOption = Texts.Get(Decode("", "<¥Û\u0098j"), 0, false);
                // Options are Cancel, Keep both, Replace. Any answer other than Replace or Keep
                // both, including Cancel, ends the method with success and an empty path.
                string choice = UserInteraction.AskChoice(title, question, new string[] { cancelOption, keepBothOption, replaceOption });
                if (choice == replaceOption)
                {
                    // The existing attachment and its file are removed before copying, so the copy
                    // cannot hit the old file.
                    DataResult removeResult = RemoveAttachment(existing.Id, true);
                    if (removeResult.HasErrors())
                    {
                        return Result<string>.Fail(removeResult.Errors);
                    }
                }
                else if (choice == keepBothOption)
                {
                    // Keep both takes the free path that PathHelper finds beside the existing file
                    // and uses only its file name.
                    fileName = Path.GetFileName(PathHelper.GetAvailablePath(existing.FilePath));
                }
                else
                {
                    return Result<string>.Success("");
                }
            }

            targetPath = null;
            // Logging is suppressed for the folder creation and copy.
            using (LogScope.Suppress(null))
            {
                string attachmentsFolder = BrainData.PathResolver.GetAttachmentsFolder(attachment.SourceId);
                Directory.CreateDirectory(attachmentsFolder);

                if (attachment.Type == AttachmentType.ExternalFolder || attachment.Type == AttachmentType.ExternalFile)
                {
                    targetPath = Path.Combine(attachmentsFolder, fileName);
                    DataResult copyResult = DataStore.CopyAttachmentFile(CurrentBrainId, attachment.Id, location, targetPath, copyMode);
                    if (copyResult.Succeeded())
                    {
                        if (attachment.Type == AttachmentType.ExternalFile)
                        {
                            // Only ExternalFile triggers invalidation after a successful copy. A
                            // copied folder does not.
                            InvalidateSource(attachment.SourceId, attachment.SourceType);
                        }
                    }
                    else if (copyResult.HasErrors())
                    {
                        // A failed copy shows the first error to the user. The method still
                        // returns success with targetPath afterwards.
                        UserInteraction.ShowMessage(Texts.Get(Decode("\u0089¡¨\u008E\u009AÁ£\u0093`tc\u007FB\\JRx69=+", "\u0013'ÑÀ¨O19\u0097Y"), 0, false), copyResult.Errors[0], new string[] { Texts.Get(Decode("ñÏµ¼\u00A0¸ó«\u00A0", "\u009C¢®ÅLÞ"), 0, false) });
                    }
                }
                else
                {
                    return Result<string>.Fail(new string[] { Decode("\0>!?\t\u0005\u0017Zàüû÷þÌÆ××´çº¬¬\u0086Ê", "©\u008FX·'P=cÃø") + $"{attachment.Type}" });
                }
            }
            return Result<string>.Success(targetPath);
        }

        /// <summary>
        /// Batch form of ImportAttachment. Each item is checked, and its errors are added to the
        /// result. Name clashes are resolved by picking a free name, with no prompt. Valid items
        /// are then copied in one data store call, keyed by attachment id. A failed lookup of
        /// existing attachments ends the whole batch and returns only that lookup's errors.
        /// </summary>
        public Result<string> ImportAttachments(List<AttachmentData> attachments, CopyMode copyMode, Action<int> progress)
        {
            var result = new Result<string>();
            var ids = new List<Guid>();
            var names = new Dictionary<Guid, string>();
            var locations = new Dictionary<Guid, string>();
            foreach (AttachmentData attachment in attachments)
            {
                bool isValid = true;
                if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
                {
                    result.Errors.AddRange(Result<int>.Fail(new string[] { Texts.Get(Decode("M}drV\u0005tP,\"\0:(%\u0005\u0004\u0016\u001B", ""), 0, false) }).Errors);
                    isValid = false;
                }
                // Stored-file access is checked only in Checked copy mode, and unlike
                // ImportAttachment it is not limited to internal types.
                if (copyMode == CopyMode.Checked)
                {
                    string filePath = PathResolver.GetFilePath(attachment);
                    if (CheckFileAccess(filePath, true, false) != FileCheckResult.Ok)
                    {
                        result.Errors.AddRange(Result<int>.Fail((List<string>)null).Errors);
                        isValid = false;
                    }
                }
                string location = attachment.Location;
                if (!SyncDataClient.ValidateLocation(attachment.Type, location, out string error))
                {
                    result.Errors.Add(error);
                    isValid = false;
                }

                string name = "";
                // Same rule as ImportAttachment: ExternalFile uses the file name, and every other
                // type uses the directory name.
                name = attachment.Type == AttachmentType.ExternalFile ? Path.GetFileName(location) : new DirectoryInfo(location).Name;
                Result<List<AttachmentData>> existingAttachments = GetAttachmentsById(attachment.SourceId, attachment.SourceType, false);
                if (existingAttachments.HasErrors())
                    return Result<string>.Fail(existingAttachments.Errors);

                // SingleOrDefault throws if two internal attachments share the name, ignoring
                // case.
                Attachment existing = ToAttachments(existingAttachments.Item).SingleOrDefault(item => (item.Type == AttachmentType.InternalFile || item.Type == AttachmentType.InternalFolder) && item.Name.ToLower() == attachment.Name.ToLower());
                if (existing != null)
                {
                    name = Path.GetFileName(PathHelper.GetAvailablePath(existing.FilePath));
                }
                // The item is still checked for clashes when invalid, but only valid items reach
                // the copy maps. Dictionary.Add throws if the same id appears twice in the input.
                if (isValid)
                {
                    ids.Add(attachment.Id);
                    names.Add(attachment.Id, name);
                    locations.Add(attachment.Id, location);
                }
            }

            using (LogScope.Suppress(null))
            {
                // The copy runs even when no item was valid. Only its first error is reported,
                // formatted into a localized message.
                DataResult copyResult = DataStore.CopyAttachmentFiles(CurrentBrainId, ids, names, locations, copyMode, false, progress);
                if (copyResult.HasErrors())
                    result.Errors.AddRange(Result<int>.Fail(new string[] { string.Format(Texts.Get(Decode("pbZR{j¨Âã£óÉâèûÎ½Ä«´«¥ººµ", "Î°ù¹"), 0, false), copyResult.Errors[0]) }).Errors);
            }
            return result;
        }

        /// <summary>
        /// Copies one internal file or folder to a chosen destination. The stored file's access is
        /// checked first. If the destination exists, the user chooses Cancel, Keep both or Replace.
        /// Replace deletes the destination and fails if that does not work, Keep both switches to a
        /// free path, and Cancel returns success with an empty path. External types fail with their
        /// type in the message.
        /// </summary>
        public Result<string> SaveAttachmentAs(AttachmentData attachment, string destination, CopyMode copyMode)
        {
            using (LogScope.Suppress(null))
            {
                string filePath;
                if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
                {
                    string sourcePath = PathResolver.GetFilePath(attachment);
                    if (CheckFileAccess(sourcePath, true, true) != FileCheckResult.Ok)
                    {
                        return Result<string>.Fail((List<string>)null);
                    }
                }

                if (File.Exists(destination) || Directory.Exists(destination))
                {
                    string title = Texts.Get(Decode("*\u001C\u001Dïåö¶ÙÏÁÑþº\u00A0££\u009D\u008A\u0082\u0095\u0096kjd9JLX__", ""), 0, false);
                    string question = Texts.Get(Decode("k_\\($5w&\u000E\u0002\u00109ûãâìÜÉÃÒ×«ª¤ù\u008A\u0080\u0094\u0087", ""), new string[] { attachment.Name });
                    string replaceOption = Texts.Get(Decode("ñÕ¢¦¾¿ñ\u00A0\u0084\u0098\u009EFrxkkeBZ]. 3#p7\t\u0003\u0016àëê", "z°\u0091ø"), 0, false);
                    string cancelOption = Texts.Get(Decode("", ""), 0, false);
                    string keepBothOption = Texts.Get(Decode("·\u0093ce\u007Fp0cE__\u00040&%)'\u0004\u001C\u001Fìîíá²èÏÔÈý©¹¼", "VäKm¡¢¥Oæ\u0096î"), 0, false);
                    string choice = UserInteraction.AskChoice(title, question, new string[] { cancelOption, keepBothOption, replaceOption });
                    if (choice == replaceOption)
                    {
                        // InternalFile deletes a file. Every other type, so InternalFolder here,
                        // deletes the directory recursively.
                        bool deleted = attachment.Type == AttachmentType.InternalFile
                            ? FileSystem.DeleteFile(destination)
                            : FileSystem.DeleteDirectory(destination, true);
                        if (!deleted)
                        {
                            return Result<string>.Fail(new string[] { Decode("5\u001Cê¬æ¹ÒÂÞÙÝ\u00A0¯ñ½§\u008F\u009E\u0080\u0092mm1ykRLWS/,>#~", "") + destination + Decode("\u001A", "m\"I[ºE\u000C") });
                        }
                    }
                    else if (choice == keepBothOption)
                    {
                        destination = PathHelper.GetAvailablePath(destination);
                    }
                    else
                    {
                        return Result<string>.Success("");
                    }
                }

                filePath = BrainData.PathResolver.GetFilePath(attachment);
                if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
                {
                    // The copy result is not checked. The method returns success with the
                    // destination once the call finishes.
                    DataStore.CopyAttachmentFile(CurrentBrainId, attachment.Id, filePath, destination, copyMode);
                    if (attachment.Type == AttachmentType.InternalFolder)
                    {
                        // Only folders invalidate the source after saving.
                        InvalidateSource(attachment.SourceId, attachment.SourceType);
                    }
                }
                else
                {
                    return Result<string>.Fail(new string[] { Decode("", "[<Ì·©ZÈ:") + $"{attachment.Type}" });
                }
                return Result<string>.Success(destination);
            }
        }

        /// <summary>
        /// Saves many internal attachments into one folder, each under its own name. Existing
        /// destinations prompt per item: Replace deletes first and skips the item if deletion
        /// fails, Keep both picks a free path, and any other answer skips the item. Items that are
        /// valid and internal are then copied in one call. Every InternalFolder in the input then
        /// invalidates its source.
        /// </summary>
        public Result<string> SaveAttachmentsTo(List<AttachmentData> attachments, string folder, CopyMode copyMode, Action<int> progress)
        {
            var result = new Result<string>();
            var ids = new List<Guid>();
            var destinations = new Dictionary<Guid, string>();
            var sources = new Dictionary<Guid, string>();
            foreach (AttachmentData attachment in attachments)
            {
                string destination = Path.Combine(folder, attachment.Name);
                bool isValid = true;
                if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
                {
                    string filePath = PathResolver.GetFilePath(attachment);
                    if (CheckFileAccess(filePath, true, true) != FileCheckResult.Ok)
                    {
                        result.Errors.Add(Decode("TpLB\u000E\\Oc#?x*\u0015\u0008T", "ïª\u0018_") + filePath);
                        isValid = false;
                    }
                }
                // The prompt happens even for items whose access check failed above. Those items
                // are still left out of the copy.
                if (File.Exists(destination) || Directory.Exists(destination))
                {
                    string title = Texts.Get(Decode("û¯¬¸´\u0085Ç¶\u009E\u0092cHlrQ]sXP# :9\u0015F;\u001F\tèî", ""), 0, false);
                    string question = Texts.Get(Decode("\b\r=!ìî0\u008A[¹\u0018\u009Dµºµº\u0090«§½³\u0097ÁÊî", "oQ\u0006\u001Cb"), new string[] { attachment.Name });
                    string replaceOption = Texts.Get(Decode("ëßÜ¨¤µ÷¦\u008E\u0082\u0090¹|bamcH@SP*)%v\r\u0003\u001D\u0018\u001Aáì", "}r!\u009E"), 0, false);
                    string cancelOption = Texts.Get(Decode("ÇãðôðÁ\u0083òÒ®¬\u0095¯·\u0096\u0098°\u0095lo|~}Q\u0002`Q(8", ""), 0, false);
                    string keepBothOption = Texts.Get(Decode("ÇãðôðÁ\u0083òÒ®¬\u0095¯·\u0096\u0098°\u0095lo|~}Q\u0002x_$8\r9)\u000C", "»x¡\u00AD(ö%©Ôã\u0012\u008A;q"), 0, false);
                    string choice = UserInteraction.AskChoice(title, question, new string[] { cancelOption, keepBothOption, replaceOption });
                    if (choice == replaceOption)
                    {
                        bool deleted = attachment.Type == AttachmentType.InternalFile
                            ? FileSystem.DeleteFile(destination)
                            : FileSystem.DeleteDirectory(destination, true);
                        if (!deleted)
                        {
                            Logger.Error(LogText.Format(Decode("¯\u0092\u0094%}0e{U@RY$h*.4\u0017\u001F\u001B\u0017ç§ïáèÂÉÙÕÚ¨¹ô", "\u0097lI\u009FT6÷îð\\") + destination + Decode("÷", "·üËY")));
                            continue;
                        }
                    }
                    else if (choice == keepBothOption)
                    {
                        destination = PathHelper.GetAvailablePath(destination);
                    }
                    else
                    {
                        continue;
                    }
                }

                // Non-internal types are recorded as errors and never copied, whatever the prompt
                // answer was.
                if (attachment.Type != AttachmentType.InternalFile && attachment.Type != AttachmentType.InternalFolder)
                {
                    result.Errors.Add(Decode("ÙùèÄÀÚÞá©»¢¼\u0087\u0083\u009F\u009Co|/bdTN\u0008\u0019", "") + $"{attachment.Type}");
                }
                else if (isValid)
                {
                    ids.Add(attachment.Id);
                    destinations.Add(attachment.Id, destination);
                    sources.Add(attachment.Id, BrainData.PathResolver.GetFilePath(attachment));
                }
            }

            using (LogScope.Suppress(null))
            {
                // The true flag tells the store this is the save-out direction. ImportAttachments
                // passes false.
                DataResult copyResult = DataStore.CopyAttachmentFiles(CurrentBrainId, ids, destinations, sources, copyMode, true, progress);
                if (copyResult.HasErrors())
                    result.Errors.AddRange(Result<string>.Fail(new string[] { string.Format(Texts.Get(Decode("÷Ë²¨¼û\u0089\u008D\u008F\u0089\u0088edzpxfXCWM", "ÕEÀÖÉ-\u0012P&ó\u0008Ø"), 0, false), copyResult.Errors[0]) }).Errors);

                // Invalidation covers every InternalFolder in the input list, including items that
                // were skipped or failed.
                foreach (AttachmentData attachment in attachments)
                {
                    if (attachment.Type == AttachmentType.InternalFolder)
                    {
                        InvalidateSource(attachment.SourceId, attachment.SourceType);
                    }
                }
                return Result<string>.Success(folder);
            }
        }

        public string GetAttachmentsFolder(Guid sourceId)
        {
            return PathResolver.GetAttachmentsFolder(sourceId);
        }

        /// <summary>
        /// Parent of the brain's own attachments folder. If that folder were X\Y, this returns X,
        /// the root that holds all sources' attachment folders.
        /// </summary>
        public string GetBrainAttachmentsRoot()
        {
            return Directory.GetParent(PathResolver.GetAttachmentsFolder(BrainData.BrainId)).FullName;
        }

        /// <summary>
        /// Resolves the brain-file attachment's path, or returns null when there is none. create is
        /// passed through to GetBrainFileAttachment.
        /// </summary>
        public override string GetBrainFilePath(bool create = false)
        {
            AttachmentData brainFile;

            brainFile = GetBrainFileAttachment(create, out _);
            if (brainFile != null)
            {
                return PathResolver.GetFilePath(brainFile);
            }
            return null;
        }

        /// <summary>
        /// Removes every brain-level attachment whose Location equals the given one exactly, which
        /// is case-sensitive. Each record is removed and then its local file is deleted. The path
        /// is resolved from the in-memory record, which stays usable after removal.
        /// </summary>
        protected override void RemoveBrainAttachment(string location)
        {
            DataResult result = DataStore.GetAttachments(BrainData.BrainId, BrainData.BrainId, AttachmentData.SourceKind.Brain);

            if (result.Succeeded())
            {
                foreach (AttachmentData attachment in result.Data.Attachments.Where(item => item.Location == location))
                {
                    RemoveAttachment(attachment.Id, true);
                    string filePath = PathResolver.GetFilePath(attachment);
                    DeleteLocalFile(filePath);
                }
            }
        }

        /// <summary>
        /// Removes the first attachment of the changed thought whose Location matches, ignoring
        /// case, and then stops. The change must carry a ThoughtId. A failed lookup does nothing.
        /// </summary>
        protected override void OnAttachmentFileRemoved(ThoughtChange change, string location, AttachmentData.SourceKind sourceKind)
        {
            Result<List<Attachment>> result = GetAttachments(change.Data.ThoughtId.Value, sourceKind);
            if (!result.Succeeded())
                return;

            foreach (Attachment attachment in result.Item)
            {
                if (attachment.Location.Equals(location, StringComparison.InvariantCultureIgnoreCase))
                {
                    RemoveAttachment(attachment.Id, true);
                    return;
                }
            }
        }

        /// <summary>
        /// Filters the URLs and hands them to TransferAttachments. If attachments are not allowed
        /// and the target already has attachments, an access issue is reported and the call fails.
        /// URLs that point at this brain, this source and the current access key are dropped. Every
        /// other URL is passed on as external.
        /// </summary>
        public override DataResult UploadAttachments(string content, UploadTarget target, Dictionary<string, ImportAction> actions, ConflictResolution conflictResolution, bool openAfterUpload, params string[] urls)
        {
            if (!BrainData.Settings.AttachmentsAllowed && GetAttachmentsById(target.SourceId, target.SourceKind, false).Item.Any())
            {
                UserInteraction.ReportAccessIssue(AccessIssue.AttachmentsNotAllowed);
                return DataResult.Fail(new string[] { Decode("", "") });
            }

            List<string> externalUrls = new List<string>();
            UploadInfo.Origin origin;
            foreach (string url in urls)
            {
                // A URL is kept as external if it does not parse or if any one of source id, brain
                // key or access key differs.
                if (!AttachmentUrl.TryParse(url, out string brainKey, out string accessKey, out Guid urlSourceId, out _)
                    || target.SourceId != urlSourceId
                    || AttachmentUrl.GetBrainKey(BrainData.Brain) != brainKey
                    || AttachmentUrl.GetAccessKey(BrainData.Brain, CurrentBrainId) != accessKey)
                {
                    externalUrls.Add(url);
                }
            }
            // Non-null content marks the upload as coming from content. Otherwise it counts as
            // coming from files.
            origin = content != null ? UploadInfo.Origin.Content : UploadInfo.Origin.Files;
            // The destination is supplied as a factory, so each use gets its own
            // LocalAttachmentDestination for the target.
            return TransferAttachments(new AttachmentTransferRequest(externalUrls, actions, conflictResolution, UploadOptions, UserInteraction, () => new LocalAttachmentDestination(target.SourceId, target.SourceKind), origin, content, openAfterUpload));
        }

        /// <summary>
        /// Runs a transfer request in several steps: permission and readability checks, optional
        /// notices, then each item in order as a link or as a stored file or folder. Moved
        /// top-level folders are deleted afterwards, new thoughts are refreshed, and the change
        /// events are raised. Errors partway through return at once, and attachments already added
        /// stay in place.
        /// </summary>
        protected override DataResult TransferAttachments(AttachmentTransferRequest request)
        {
            List<AttachmentData> added;
            BrainSettings settings = BrainData.Settings;
            if (!settings.AttachmentsAllowed)
            {
                // When attachments are not allowed, a request whose only item targets the brain
                // itself is exempt. Otherwise any file or folder item makes the call fail.
                if (!(request.Items.Count == 1 && request.Items.Single().Target.SourceKind == AttachmentData.SourceKind.Brain))
                {
                    if (request.Items.Any(item => item.Kind == TransferItemKind.File || item.Kind == TransferItemKind.Folder))
                    {
                        UserInteraction.ReportAccessIssue(AccessIssue.FileAttachmentsNotAllowed);
                        return DataResult.Fail(new string[] { Decode("ßÉËË\u0095Ý·¾°»·\u008B\u0088\u009A\u008Fp*pjz\u0006I]H#+<2:", "\u0006éÆâqÙ") });
                    }
                }
            }

            // Each file within the size limit is opened and closed at once to detect locks. An
            // IOException shows a message and ends the transfer before anything is added.
            // Oversized files are not probed.
            foreach (AttachmentTransferItem item in request.Items.Where(item => item.Kind == TransferItemKind.File))
            {
                try
                {
                    if (item.IsWithinSizeLimit)
                        File.OpenRead(item.FullPath).Dispose();
                }
                catch (IOException)
                {
                    UserInteraction.ShowMessage(Texts.Get(Decode("", ""), 0, false), Texts.Get(Decode("dZ]YOj\u000E +\u000F\u0015/\u0016\u001FæùâññÁëÝ×§", "\u0092¶Õ\u0002Á(!úê"), 1, false), new string[] { Texts.Get(Decode("KecjJB\u001Du\n", ""), 0, false) });
                    Logger.Warn(LogText.Format(Decode("Àß·ÛÝÏÖÊµ¡\u00A0¸ý\u0093\u0083\u009B\u0095d({ddMEU\u00194(n'9\u0002\u000EQ\u001E\réà´", "!\u001E\u0088Á*G") + item.FullPath));
                    return DataResult.Fail(new string[] { Decode("", "+Btb\u0095p\u0089Àæ") + item.FullPath });
                }
            }

            added = new List<AttachmentData>();
            using (LogScope.Suppress(null))
            {
                if (request.Flags.Contains(TransferFlag.ShowUploadNotice))
                {
                    // With the upload notice flag, a request that cannot proceed shows a message.
                    // One that can proceed shows a notification.
                    if (!request.CanProceed)
                    {
                        UserInteraction.ShowMessage(Texts.Get(Decode("Ä÷Ã\u00AD³±¯Ö®¿Ãñ½¦\u00ADÊ¶", ""), 0, false), Texts.Get(Decode("", "¹¦"), 0, false));
                    }
                    else
                    {
                        Notification notification = Notification.Create(Texts.Get(Decode("", "\u008DÈè\u001Ab½ô'sl"), 0, false), ClientName, Notification.Category.Upload, NotificationLevel.Info);
                        UserInteraction.ShowNotification(notification);
                    }
                }

                if (request.Flags.Contains(TransferFlag.ShowStorageNotice))
                {
                    UserInteraction.ShowMessage(Texts.Get(Decode("¾qx~j1c_FT0\u000834;\u0016\u001F\u001A\u0014æÎæúø", "=¯Û3á¡Ym_\u0087Àù"), 0, false), Texts.Get(Decode(")\u0001\u0008îú¡ÓïÖÄÀø£¤«¦¯\u008A\u0084\u0096¾ikk", "¿\u008AÆ[D\u0091}"), 1, false));
                }

                // Lists the relative path of every file or folder over the size limit, each
                // followed by a Decode-built separator, under a message that states the limit.
                if (request.Flags.Contains(TransferFlag.ReportOversizedFiles))
                {
                    StringBuilder oversized = new StringBuilder();
                    foreach (AttachmentTransferItem item in request.Items.Where(item => item.Kind == TransferItemKind.File || item.Kind == TransferItemKind.Folder))
                    {
                        if (!item.IsWithinSizeLimit)
                            oversized.Append(item.RelativePath + Decode("f", ""));
                    }
                    UserInteraction userInteraction = UserInteraction;
                    string title = Texts.Get(Decode("%´·¬uK«ªêÆù¶¥¡ÈÇ¯", "Î³g²öp\u0082 «"), 0, false);
                    string messageKey = Decode("\u007F~^RN0e/M\u00053de\u008E\u008303r,v\u0002\u001A\u0005\u0018\n\u001D", "");
                    // The limit shown to the user is fixed at 150 here. It is not read from the
                    // items.
                    int sizeLimit = 150;
                    userInteraction.ShowMessage(title, Texts.Get(messageKey, 0, new string[] { sizeLimit.ToString() }) + Decode("ñ\t", "ìÙËiOº\u0080ò4~") + oversized.ToString());
                }

                // CanProceed is checked only after all notices are shown, so the user still sees
                // why nothing was transferred.
                if (!request.CanProceed)
                    return DataResult.Fail(new string[] { Decode("", "") });

                // OrderByDescending on a bool puts top-level folders first. Their clash handling
                // may rename or skip nested items, and that has to happen before those nested
                // items are reached. The sort is stable, so the other items keep their order.
                foreach (AttachmentTransferItem item in request.Items.OrderByDescending(item => !item.IsNested && item.Kind == TransferItemKind.Folder))
                {
                    if (!item.IsSkipped)
                    {
                        ImportAction action;
                        // The action is looked up by FullPath, then by the path with one separator
                        // replaced by another. If neither key exists, the exception names the path
                        // and the first key present.
                        if (request.Actions.ContainsKey(item.FullPath))
                        {
                            action = request.Actions[item.FullPath];
                        }
                        else
                        {
                            string alternatePath = item.FullPath.Replace(Decode("\u0094", ""), Decode("ÂÜÅ", "ù\u000BéøÖ\u0092+©"));
                            if (request.Actions.ContainsKey(alternatePath))
                            {
                                action = request.Actions[alternatePath];
                            }
                            else
                            {
                                throw new Exception(Decode("l@O#*8:;\u000B\u00187\u0013òøàåôÐÂÝ×\u0084®\u00AD¡ü\u008A\u0099Ñ\u0095it}|rD\nZ]Ff-", "'Ü\u0003&að,³ØM") + item.FullPath + Decode("z", "\u008DqnÜ¿H") + request.Actions.Keys.FirstOrDefault() + Decode("\u0094", "qì\t\u008D°\náN\u000Ci\u0083\u00A0ÕÓ"));
                            }
                        }

                        if (item.Kind == TransferItemKind.Link || action == ImportAction.Link)
                        {
                            // A link for a new thought is attached to the parent. Otherwise it
                            // goes on the target source.
                            Guid linkSourceId = item.Target.IsNewThought ? item.Target.ParentId : item.Target.SourceId;
                            DataResult linkResult = CreateAttachmentLink(item.DisplayName, item.FullPath, item.Target.SourceKind, linkSourceId, item.Kind, item.Target.IsNewThought, request.Content, item.Description);
                            if (linkResult.Succeeded())
                            {
                                // The current thought is remembered, the new link's source is
                                // visited and refreshed, then the view returns to where it was.
                                Guid? currentThoughtId = Navigator.GetCurrentThoughtId();
                                added.AddRange(linkResult.Data.Attachments);
                                Navigator.NavigateTo(linkResult.Data.Attachments[0].SourceId);
                                PullStrategy.Refresh(linkResult.Data.Attachments[0].SourceId);
                                if (currentThoughtId.HasValue)
                                {
                                    Navigator.NavigateTo(currentThoughtId.Value);
                                    PullStrategy.Refresh(currentThoughtId.Value);
                                }
                                Listener.OnAttachmentsUploaded(true);
                            }
                            else
                            {
                                // A failed link only marks the item skipped, and the loop goes on.
                                item.IsSkipped = true;
                            }
                        }
                        else
                        {
                            AttachmentType type;
                            double position;
                            AttachmentData data;
                            DataResult addResult;
                            // Clash checks apply only to top-level items going into an existing
                            // thought. Nested items follow their folder's decision.
                            if (!item.IsNested && !item.Target.IsNewThought && action != ImportAction.Link)
                            {
                                Guid existingId;
                                string existingPath = null;
                                Result<List<AttachmentData>> existingAttachments = GetAttachmentsById(item.Target.SourceId, item.Target.SourceKind, false);
                                if (existingAttachments.HasErrors())
                                    return DataResult.Fail(existingAttachments.Errors);

                                // Names are compared ignoring case. SingleOrDefault throws if two
                                // internal attachments share the name.
                                AttachmentData existing = existingAttachments.Item.SingleOrDefault(attachment => (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder) && attachment.Name.ToLower() == item.Name.ToLower());
                                if (existing != null)
                                {
                                    existingId = existing.Id;
                                    existingPath = PathResolver.GetFilePath(existing);
                                }
                                else
                                {
                                    existingId = Guid.Empty;
                                }

                                if (!string.IsNullOrEmpty(existingPath))
                                {
                                    ConflictResolution resolution = request.ConflictResolution;
                                    // Ask is settled per item through a prompt. Any answer other
                                    // than Replace or Keep both means Skip.
                                    if (resolution == ConflictResolution.Ask)
                                    {
                                        string title = Texts.Get(Decode("\t=:\u000E\u0006\u0017Y8ìàößÙÁÜÂþ«¥´µ\u0089\u0084\u009AÛ¨m\u007F~|", "\u0087Ó\u0016ÛËBQÁw¤"), 0, false);
                                        string question = Texts.Get(Decode("\u007F+(<89K*\u001A\u0016äÍ÷ÿîÐèÝ×¦«§¶¨Í¾\u0094\u0080t", ""), new string[] { item.DisplayName });
                                        string replaceOption = Texts.Get(Decode("£\u0087\u0094\u0090kl<_IKKpD*9%\u001B0\u0008\u000B\u0018\u0012áý¾ÅûÕÀÒÙ¤", "1¤\u001Bö\u0087ÆÜ$"), 0, false);
                                        string cancelOption = Texts.Get(Decode("¶\u0090`d`q3bB^\\\u0005?'&( \u0005\u001F\u001E\u0013ïîàµñÝßÇ", "~\rU\u00124úB¡p"), 0, false);
                                        string keepBothOption = Texts.Get(Decode("RtEG]^n\u0001'99&\u0012\u0018\u000B\u000BÅâúýÎÀÓÃ\u0090\u008E©¶ª£\u0087\u009B\u009E", "\u0004ÜEïS\u000F×Íî"), 0, false);
                                        string choice = UserInteraction.AskChoice(title, question, new string[] { cancelOption, keepBothOption, replaceOption });
                                        if (choice == replaceOption)
                                            resolution = ConflictResolution.Replace;
                                        else if (choice == keepBothOption)
                                            resolution = ConflictResolution.KeepBoth;
                                        else
                                            resolution = ConflictResolution.Skip;
                                    }

                                    if (resolution == ConflictResolution.Replace)
                                    {
                                        DataResult removeResult = RemoveAttachment(existingId, true);
                                        if (removeResult.HasErrors())
                                            return DataResult.Fail(removeResult.Errors);
                                    }
                                    else if (resolution == ConflictResolution.KeepBoth)
                                    {
                                        // Keep both renames the item to a free name. Nested items
                                        // keep their tail: with the folder "Docs" renamed to N,
                                        // "Docs\a.txt" becomes N + "\a.txt".
                                        string newName = Path.GetFileName(PathHelper.GetAvailablePath(existingPath));
                                        if (item.Kind == TransferItemKind.Folder)
                                        {
                                            foreach (AttachmentTransferItem nested in request.Items.Where(other => other.IsNested && other.RelativePath.StartsWith(item.RelativePath)))
                                            {
                                                nested.RelativePath = newName + nested.RelativePath.Substring(item.RelativePath.Length);
                                            }
                                        }
                                        item.RelativePath = newName;
                                        item.DisplayName = newName;
                                    }
                                    else
                                    {
                                        // Skipping a folder skips all nested items whose relative
                                        // path starts with its own.
                                        if (item.Kind == TransferItemKind.Folder)
                                        {
                                            foreach (AttachmentTransferItem nested in request.Items.Where(other => other.IsNested && other.RelativePath.StartsWith(item.RelativePath)))
                                            {
                                                nested.IsSkipped = true;
                                            }
                                        }
                                        item.IsSkipped = true;
                                        continue;
                                    }
                                }
                            }

                            // A failed Prepare ends the whole transfer with a failure. Earlier
                            // additions are not rolled back.
                            if (!item.Prepare(this, PrepareMode.Default))
                                return DataResult.Fail(new string[] { Decode("", "") });

                            if (item.Kind == TransferItemKind.File)
                                type = item.IsNested ? AttachmentType.NestedFile : AttachmentType.InternalFile;
                            else
                                type = item.IsNested ? AttachmentType.NestedFolder : AttachmentType.InternalFolder;

                            // The new attachment goes one below the current first position, so it
                            // sorts first. If the first is 2.5, the new one gets 1.5.
                            position = DataStore.GetFirstAttachmentPosition(BrainData.BrainId, item.Target.SourceId, item.Target.SourceKind).Item - 1d;
                            data = new AttachmentData(BrainData.BrainId, item.Target.SourceId, item.Target.SourceKind, item.Name, item.RelativePath, item.OriginalLocation, item.Modified, type, position);

                            if (item.Kind == TransferItemKind.File)
                            {
                                // The source stream stays open only for the AddAttachment call,
                                // which reads from it.
                                using (FileStream stream = File.OpenRead(item.FullPath))
                                {
                                    addResult = DataStore.AddAttachment(BrainData.BrainId, data, true, action, stream, item.FullPath);
                                }
                                // A move copies the source file's creation, write and access times
                                // to the stored file, then deletes the source. A failed delete
                                // shows a message if the file still exists, and is always logged.
                                if (addResult.Succeeded() && action == ImportAction.Move)
                                {
                                    string storedPath = PathResolver.GetFilePath(data);
                                    File.SetCreationTime(storedPath, File.GetCreationTime(item.FullPath));
                                    File.SetLastWriteTime(storedPath, File.GetLastWriteTime(item.FullPath));
                                    File.SetLastAccessTime(storedPath, File.GetLastAccessTime(item.FullPath));
                                    try
                                    {
                                        File.Delete(item.FullPath);
                                    }
                                    catch (Exception ex)
                                    {
                                        if (File.Exists(item.FullPath))
                                        {
                                            UserInteraction.ShowMessage(Texts.Get(Decode("\u0018\u0016\u0019\u001D\u000B®ÐïçòÊÄÖìÖ²¡±", ""), 0, false), Texts.Get(Decode("]mTBF\u0015\u0001& >;\u0001%\u001D\tõíîòÒÂæÝÏ¥£\u0088¼°\u0086§\u0090\u0081bbBz\u007FHOU", "\u0098Ðò»l"), 0, false));
                                        }
                                        Logger.Error(LogText.Format(Decode("", "") + item.FullPath + Decode("\u0093\u0090", "") + $"{ex}"));
                                    }
                                    // The thought cache entry for the target source is invalidated
                                    // so the moved file shows at once.
                                    if (Listener != null && Listener.ThoughtCache != null)
                                    {
                                        HashSet<Guid> changedIds = new HashSet<Guid>();
                                        changedIds.Add(data.SourceId);
                                        Listener.ThoughtCache.Invalidate(false, changedIds);
                                    }
                                }
                            }
                            else
                            {
                                addResult = DataStore.AddAttachment(BrainData.BrainId, data, true, action, null, item.FullPath);
                            }

                            // A failed add returns that result at once. Attachments added earlier
                            // are not reported through the change event.
                            if (addResult.Succeeded())
                                added.AddRange(addResult.Data.Attachments);
                            else
                                return addResult;
                        }
                    }
                }

                // Moved top-level folders are deleted recursively only after every item is
                // handled, because nested items are read from inside them.
                foreach (AttachmentTransferItem item in request.Items.Where(item => item.Kind == TransferItemKind.Folder && !item.IsNested && !item.IsSkipped && request.Actions[item.FullPath] == ImportAction.Move))
                {
                    Directory.Delete(item.FullPath, true);
                }
            }

            // Only the first item's target decides whether new thoughts are refreshed. Each
            // distinct source that received attachments is refreshed once.
            if (request.Items.Any())
            {
                if (request.Items.First().Target.IsNewThought)
                {
                    foreach (Guid sourceId in added.Select(attachment => attachment.SourceId).Distinct())
                    {
                        RefreshThought(sourceId);
                    }
                }
                // The change event is raised whenever the request had items, even if nothing was
                // added.
                RaiseAttachmentsChanged(new AttachmentsChangedEventArgs { ChangeType = ChangeType.Added, Attachments = added });
            }
            // A static event lets observers outside this instance see every completed request.
            SyncDataClient.AttachmentsTransferred?.Invoke(this, request);
            return DataResult.FromAttachments(added);
        }

        /// <summary>
        /// Before deleting, each internal file or folder of the thought that exists on disk has its
        /// read-only flag cleared and its access checked. Any failure aborts without deleting, and
        /// the cleared flags stay cleared. External types pass the filter but are not checked.
        /// </summary>
        public override SyncResult DeleteThought(Guid thoughtId)
        {
            using (LogScope.Suppress(null))
            {
                DataResult result = DataStore.GetAttachments(BrainData.BrainId, thoughtId, AttachmentData.SourceKind.Thought);
                if (result.HasErrors())
                    return SyncResult.Fail((List<string>)null);

                foreach (AttachmentData attachment in result.Data.Attachments.Where(item => item.Type == AttachmentType.InternalFile || item.Type == AttachmentType.ExternalFolder || item.Type == AttachmentType.InternalFolder || item.Type == AttachmentType.ExternalFile).ToList())
                {
                    if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
                    {
                        string filePath = PathResolver.GetFilePath(attachment);
                        if (File.Exists(filePath))
                        {
                            FileInfo fileInfo = new FileInfo(filePath);
                            fileInfo.IsReadOnly = false;
                            if (CheckFileAccess(filePath, false, true) != FileCheckResult.Ok)
                                return SyncResult.Fail((List<string>)null);
                        }
                    }
                }
                return DataStore.DeleteThoughts(BrainData.BrainId, new List<Guid> { thoughtId });
            }
        }

        /// <summary>
        /// Same pre-check as DeleteThought across all thoughts. Any failure aborts before anything
        /// is deleted, and the deletion is then made in one batch call.
        /// </summary>
        public override SyncResult DeleteThoughts(List<Guid> thoughtIds)
        {
            using (LogScope.Suppress(null))
            {
                foreach (Guid thoughtId in thoughtIds)
                {
                    DataResult result = DataStore.GetAttachments(BrainData.BrainId, thoughtId, AttachmentData.SourceKind.Thought);
                    if (result.HasErrors())
                        return SyncResult.Fail((List<string>)null);

                    foreach (AttachmentData attachment in result.Data.Attachments.Where(item => item.Type == AttachmentType.InternalFile || item.Type == AttachmentType.ExternalFolder || item.Type == AttachmentType.InternalFolder || item.Type == AttachmentType.ExternalFile).ToList())
                    {
                        if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
                        {
                            string filePath = PathResolver.GetFilePath(attachment);
                            if (File.Exists(filePath))
                            {
                                FileInfo fileInfo = new FileInfo(filePath);
                                fileInfo.IsReadOnly = false;
                                if (CheckFileAccess(filePath, false, true) != FileCheckResult.Ok)
                                    return SyncResult.Fail((List<string>)null);
                            }
                        }
                    }
                }
                return DataStore.DeleteThoughts(BrainData.BrainId, thoughtIds);
            }
        }

        /// <summary>
        /// Tracks which brain-file attachment is active. It looks in the active thought's
        /// attachments for the first one whose name starts with a Decode-built prefix. A different
        /// record, or force, makes it the active one. Finding none clears the active one. Either
        /// change notifies the listener and closes the file of the previous one.
        /// </summary>
        protected override void UpdateActiveBrainFile(bool force)
        {
            AttachmentData previous = null;
            AttachmentData brainFile = null;
            if (AppState.ActiveThoughtId.HasValue)
            {
                DataResult result = DataStore.LoadAttachments(BrainData.BrainId, AppState.ActiveThoughtId.Value, AttachmentData.SourceKind.Thought);
                if (result.Succeeded())
                {
                    brainFile = result.Data.Attachments.FirstOrDefault(attachment => attachment.Name?.StartsWith(Decode("\u0008çáøëÃÙÕÅ\u0090", "kqù¨Ü »")) ?? false);
                }
            }

            if (brainFile != null)
            {
                // Records are compared by reference, so a freshly loaded but equal record still
                // counts as a change. The | operator evaluates both sides.
                if (!ReferenceEquals(brainFile, ActiveBrainFileAttachment) | force)
                {
                    // With no active record, the brain-level brain file counts as the previous
                    // one, so its open file is closed.
                    previous = ActiveBrainFileAttachment ?? GetBrainFileAttachment(false, out _);
                    ActiveBrainFileAttachment = brainFile;
                    Listener.OnBrainFileChanged(false);
                }
            }
            else if (ActiveBrainFileAttachment != null)
            {
                previous = ActiveBrainFileAttachment;
                ActiveBrainFileAttachment = null;
                Listener.OnBrainFileChanged(false);
            }

            if (previous != null)
            {
                // Runs only after the active record has changed, so the file being closed is never
                // the new active one.
                Listener.CloseFile(PathResolver.GetFilePath(previous));
            }
        }

        protected override string GetBrainFolder(Guid brainId)
        {
            return PathResolver.GetBrainFolder(brainId);
        }

        /// <summary>
        /// Runs the local search with this client as context and returns only the items. onResults
        /// receives results as they arrive.
        /// </summary>
        public async Task<List<SearchResultItem>> SearchAsync(string text, int maxResults, SearchScope scope, Action<List<SearchResultItem>> onResults, CancellationTokenSource cancellation)
        {
            return (await LocalSearch.SearchAsync(text, maxResults, this, onResults, cancellation, scope, null)).Items;
        }

        /// <summary>
        /// Searches only the given thoughts of the current brain and returns only the items.
        /// </summary>
        public async Task<List<SearchResultItem>> SearchThoughtsAsync(string text, int maxResults, List<Guid> thoughtIds, SearchScope scope, Action<List<SearchResultItem>> onResults, CancellationTokenSource cancellation)
        {
            return (await LocalSearch.SearchInThoughtsAsync(text, maxResults, BrainData.Brain, thoughtIds, onResults, cancellation, scope, null)).Items;
        }
    }
}
