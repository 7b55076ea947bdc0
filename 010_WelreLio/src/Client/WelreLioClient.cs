/*
 * Manages the files behind a brain's attachments and notes. It resolves every on-disk location
 * through the brain's path resolver and sends record changes to BrainOperations and the data
 * store. Saving a plain-text note scans the note, plus any visible HTML-type attachments, for
 * referenced attachment files. It clones files referenced from elsewhere, rewrites their GUIDs in
 * the text, deletes files no longer referenced, and then converts the text to HTML. Import, attach
 * and export flows check source and path access, ask the user how to resolve name conflicts, and
 * copy files while the attachment watcher is suspended. Initialize creates the selection and
 * history that link imports later change, and UpdateCurrentNote keeps _currentNoteAttachment in
 * step with the view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client.Import;
using WelreLio.Client.Services;
using WelreLio.Client.Views;
using WelreLio.Core;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Core.Services;
using WelreLio.Core.Sync;
using WelreLio.Search;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    /// <summary>
    /// Adds file-system-backed attachment handling on top of WelreLioClientBase. Every path it
    /// computes comes from PathResolver, so these methods need an open brain.
    /// </summary>
    public class WelreLioClient : WelreLioClientBase
    {
        /// <summary>
        /// Queue for deferred attachment writes; ScheduleAttachmentWrite forwards to it after
        /// folder copies during attach and export.
        /// </summary>
        private readonly AttachmentWriteScheduler _writeScheduler;

        /// <summary>
        /// Null while Brain is null; the methods here dereference it without a check, so they
        /// assume a brain is open.
        /// </summary>
        private BrainFilePathResolver PathResolver => Brain?.PathResolver;

        /// <summary>
        /// The bytes EF BB BF, the UTF-8 byte order mark; AddBomToTextAttachments compares only the
        /// first byte and prepends all three.
        /// </summary>
        private readonly byte[] _utf8Bom = new byte[]
        {
            239, 187, 191
        };

        /// <summary>
        /// Every dependency except the write scheduler goes to the base class; the scheduler is
        /// kept here only for ScheduleAttachmentWrite.
        /// </summary>
        public WelreLioClient(IUserInteraction userInteraction, IBrainHost host, IClientLogic clientLogic, ISyncDataStore syncDataStore, IFileSystem fileSystem, IThoughtStore thoughtStore, INoteEditor noteEditor, IBrainView brainView, AttachmentWriteScheduler writeScheduler, IClipboardService clipboard, ISettingsStore settingsStore, IBrainFilePathResolverFactory pathResolverFactory, ISearcher searcher, ILicenseService licenseService, INetworkMonitor networkMonitor, IActivationPreventer activationPreventer)
            : base(userInteraction, host, clientLogic, syncDataStore, fileSystem, thoughtStore, noteEditor, brainView, settingsStore, licenseService, networkMonitor, clipboard, pathResolverFactory, searcher, activationPreventer)
        {
            _writeScheduler = writeScheduler;
        }

        /// <summary>
        /// XORs each character with a mask that depends on its index: the seed is the sum of the
        /// first four key characters cast to char, and character i uses (seed + 7·i) mod 255.
        /// Applying it twice with the same key gives back the input, because XOR with the same mask
        /// cancels. With a seed of 100, index 0 uses mask 100, index 22 uses 254, and index 23
        /// wraps to 6.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
            {
                // Masks stay within 0 to 254, so only the low byte of each character can change.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Opens a brain session in a fixed order: new selection and history, core setup, a startup
        /// log entry, a watcher on the brain, the optional custom folder, and finally the view
        /// notification, which receives isReopen.
        /// </summary>
        protected override void Initialize(BrainContext brain, string startupArgument = null, bool isReopen = false)
        {
            // Selection and history are replaced on every Initialize, before InitializeCore runs;
            // ImportCore later reads and updates both when it creates link thoughts.
            _selection = new ThoughtSelection();
            _history = new NavigationHistory(this);

            InitializeCore();
            // The log entry carries the display name, brain id and client version as format
            // arguments.
            Logger.Info(LogMessage.Format(Unscramble("ÖÈÄÀÒ£¥¹\u00AD·\u008B\u008BÓ¸phyy]JBG_9<g-m\u0019BR;òæçûÕÇ\u0082Ê\u0089Âïí\u0081¨\u0083\u008E\u0095´\u0091hyqcV\u0001K\u0005Cl", ""), new object[] { DisplayName, brain.Id, ClientVersion }), 54);

            _brainWatcher = BrainWatcher.Start(brain);

            // The custom folder is applied only when the setting is on and a folder is actually
            // recorded; either condition alone does nothing.
            if (brain.Settings.UseCustomFolder && brain.CustomFolder != null)
            {
                SetCustomFolder(brain.CustomFolder);
            }

            // With no view attached, opening still completes and nothing is notified.
            View?.OnBrainOpened(this, isReopen);
        }

        /// <summary>
        /// Loads attachments through the base GetAttachments with its flag set to true and maps
        /// them to infos. A failure is converted to this result type, so callers get either a full
        /// list or a failure.
        /// </summary>
        public Result<List<AttachmentInfo>> GetAttachmentInfos(Guid thoughtId, Attachment.SourceKind sourceKind)
        {
            var attachments = GetAttachments(thoughtId, sourceKind, true);
            if (attachments.IsFailure())
            {
                return attachments.ConvertFailure<Result<List<AttachmentInfo>>>();
            }

            return Result<List<AttachmentInfo>>.Success(ToAttachmentInfos(attachments.Item));
        }

        /// <summary>
        /// Unlike GetAttachmentInfos, a thought that cannot be loaded gives an empty list rather
        /// than a failure. Results are sorted by Position and then by Name. Only infos whose file
        /// path starts with folder but is not folder itself are kept: for folder C:\n\a,
        /// C:\n\a\b.png is kept and C:\n\a is dropped.
        /// </summary>
        public List<AttachmentInfo> GetFolderAttachments(Guid thoughtId, Attachment.SourceKind sourceKind, string folder)
        {
            var thought = BrainOperations.GetThought(DataStore, thoughtId, sourceKind);
            if (thought.IsFailure())
            {
                return new List<AttachmentInfo>();
            }

            var ordered = thought.Data.Attachments
                .OrderBy(attachment => attachment.Position)
                .ThenBy(attachment => attachment.Name)
                .ToList();
            // The sort happens before the mapping, and Where keeps that order, so the filtered
            // list stays sorted.
            return ToAttachmentInfos(ordered)
                .Where(info => info.FilePath.StartsWith(folder) && info.FilePath != folder)
                .ToList();
        }

        /// <summary>
        /// Null in gives null out. Cloud-only brains and attachments without a Location get an
        /// empty path, so callers treat an empty FilePath as having no local file.
        /// </summary>
        public AttachmentInfo ToAttachmentInfo(Attachment attachment)
        {
            if (attachment == null)
            {
                return null;
            }

            var attachmentPath = Brain.IsCloudOnly ||
                attachment.Location == null
                    ? ""
                    : PathResolver.GetAttachmentPath(attachment);

            return new AttachmentInfo(attachment, attachmentPath);
        }

        /// <summary>
        /// Applies the same path rule as ToAttachmentInfo to each element in input order. Elements
        /// must not be null, because each one's Location is read.
        /// </summary>
        public List<AttachmentInfo> ToAttachmentInfos(List<Attachment> attachments)
        {
            var infos = new List<AttachmentInfo>();
            foreach (var attachment in attachments)
            {
                var attachmentPath = Brain.IsCloudOnly ||
                    attachment.Location == null
                        ? ""
                        : PathResolver.GetAttachmentPath(attachment);

                var info = new AttachmentInfo(
                    attachment, attachmentPath);

                infos.Add(info);
            }

            return infos;
        }

        /// <summary>
        /// Runs the pattern over the note text and collects capture group 1 of each match. The set
        /// removes duplicates, so a file referenced several times is handled once by
        /// CloneMissingAttachments.
        /// </summary>
        private HashSet<string> ExtractAttachmentPaths(string html)
        {
            var attachmentsPaths = new HashSet<string>();
            var regex = new Regex(Unscramble("·Ú×ei{wA\u000BFV\u0014)*/29\u00106^P$¶\u00A0\u00ADÚ\u008FïÑ\u009AØ\u0098·ë§Ì³ßÛÄD!U{\u000CNrM\t9f\tiM^/X:â§÷Åä\u0092Ð\u0099àòäé\u0096ó£\u008DÞ\u009C_r$j3~\u001C\u001E\u0003\0e\t7p\u00026\tH²úÒ»´ÓÄÖÄÈ£¯¤§\u0088\u0099\u0097\u008B\u008Dpjh|KO\u0019\u001E\u0010o\u0010z", "K¿Ó\rUº\u0094\u008Cî½jß¡ú"), RegexOptions.None);
            var matches = regex.Matches(html);
            foreach (var match in matches.OfType<Match>())
            {
                // Group 1 holds the captured location; group 0 would be the whole matched text.
                var attachmentLocation = match.Groups[1].Value;
                attachmentsPaths.Add(attachmentLocation);
            }

            return attachmentsPaths;
        }

        /// <summary>
        /// Handles each path the note references that is missing from this thought's attachments
        /// folder and whose file name, without extension, is a GUID. It first tries to register a
        /// record for that path. If that fails, it finds the attachment with that GUID and copies
        /// its file into this folder under a fresh GUID. Returns a map from original GUID to clone
        /// GUID, which SaveNote uses to rewrite the text.
        /// </summary>
        private Dictionary<Guid, Guid> CloneMissingAttachments(Guid thoughtId, Attachment.SourceKind sourceKind, string html)
        {
            Dictionary<Guid, Guid> attachmentGuids = new Dictionary<Guid, Guid>();
            var attachmentsPaths = ExtractAttachmentPaths(html);
            var attachmentsFolder = PathResolver.GetNoteAttachmentsFolder(thoughtId);
            foreach (var attachmentPath in attachmentsPaths)
            {
                // Referenced paths are resolved relative to this thought's attachments folder; a
                // file that already exists there needs no action.
                var originalFile = Path.Combine(attachmentsFolder, attachmentPath);
                if (File.Exists(originalFile))
                {
                    continue;
                }

                // Only GUID-named files can be matched to attachment records, so any other
                // reference is ignored.
                if (!Guid.TryParse(Path.GetFileNameWithoutExtension(originalFile), out var originalGuid))
                {
                    continue;
                }

                // If the record can be added for the original path, no copy is made; only a failed
                // add leads to cloning.
                var addResult = BrainOperations.AddAttachmentRecord(DataStore, thoughtId, sourceKind, originalFile, originalGuid, AttachmentType.Image);
                if (addResult.IsSuccess())
                {
                    continue;
                }

                // The lookup is by GUID. A missing attachment gives a null info, and an attachment
                // whose file no longer exists is skipped as well.
                var attachment = FindAttachment(originalGuid);
                var originalInfo = ToAttachmentInfo(attachment);
                if (originalInfo == null || !File.Exists(originalInfo.FilePath))
                {
                    continue;
                }

                var clonedAttachmentGuid = Guid.NewGuid();
                attachmentGuids.Add(originalGuid, clonedAttachmentGuid);

                // The clone keeps the original extension: for a source ending in .png and clone
                // GUID G, the copy is G.png, so DeleteUnreferencedAttachments later finds G in the
                // rewritten text.
                var clonedAttachmentName = clonedAttachmentGuid.ToString() + Path.GetExtension(originalInfo.FilePath);
                var clonedAttachmentPath = Path.Combine(attachmentsFolder, clonedAttachmentName);
                // CreateDirectory does nothing when the folder already exists, so this is safe to
                // repeat for every clone.
                Directory.CreateDirectory(attachmentsFolder);
                File.Copy(originalInfo.FilePath, clonedAttachmentPath);
                // Registers the copied file as an attachment of this thought under the given
                // source kind.
                RegisterAttachmentFile(clonedAttachmentPath, thoughtId, sourceKind);
            }

            return attachmentGuids;
        }

        protected override string GetNoteFolder(Guid thoughtId)
        {
            return PathResolver.GetNoteFolder(thoughtId);
        }

        /// <summary>
        /// Lists only the files directly inside the note folder, without subfolders. It skips names
        /// that start with either of two reserved prefixes, one of them the HTML note-file prefix,
        /// compared case-insensitively. A missing folder gives an empty set.
        /// </summary>
        protected override HashSet<string> GetNoteFiles(Guid thoughtId)
        {
            var files = new HashSet<string>();
            var noteFolder = PathResolver.GetNoteFolder(thoughtId);
            if (!Directory.Exists(noteFolder))
            {
                return files;
            }

            foreach (var filePath in Directory.GetFiles(noteFolder))
            {
                var fileName = Path.GetFileName(filePath);
                if (fileName.StartsWith(Unscramble("\u0083", ""), StringComparison.InvariantCultureIgnoreCase) || fileName.StartsWith(FileUtils.GetNoteFilePrefix(NoteType.Html), StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                // Paths are normalized so they compare equal to other normalized paths handled by
                // the base class.
                files.Add(WelreLioClientBase.Normalize(filePath));
            }

            return files;
        }

        /// <summary>
        /// HTML notes get their links converted against the note folder and are written to the note
        /// file. Plain-text notes go through attachment reconciliation and are turned into HTML.
        /// Every type is then saved through BrainOperations with the original noteType, so a
        /// plain-text note is stored as converted HTML under the PlainText type.
        /// </summary>
        public override OperationResult SaveNote(Guid thoughtId, Attachment.SourceKind sourceKind, string text, bool convertLinks, NoteType noteType)
        {
            if (noteType == NoteType.Html || noteType == NoteType.Html)
            {
                var noteFolder = GetNoteFolder(thoughtId);
                text = WelreLioClientBase.ConvertLinks(text, noteFolder, convertLinks);
                // The note file is written before the store update at the end of the method.
                WriteNoteFile(thoughtId, text);
            }
            if (noteType == NoteType.PlainText)
            {
                // The prepared text is what gets saved; the reconciliation below also works on a
                // combined copy that includes attached documents.
                text = PrepareTextNote(thoughtId, sourceKind, text, Unscramble("XrPNA", "\u009AÇÙÙ3Ñü\u0018§"));
                // Collects visible File attachments whose location ends with a fixed extension.
                // Their contents are added to the text only for reference scanning, so attachments
                // linked from those documents are also kept. The query is lazy and is evaluated
                // once by Any() and again by the foreach.
                var htmlAttachments = BrainOperations.GetThought(Brain.Id, thoughtId, sourceKind).Data.Attachments
                    .Where(attachment => attachment.Type == AttachmentType.File &&
                        attachment.Location.EndsWith(Unscramble("\u0086ÂÒ", ""), StringComparison.InvariantCultureIgnoreCase) && !attachment.IsHidden);
                var combinedText = "";
                if (htmlAttachments.Any())
                {
                    var builder = new StringBuilder();
                    builder.Append(text);
                    foreach (var htmlAttachment in htmlAttachments)
                    {
                        // The whole attachment is read as text using StreamReader's default
                        // encoding detection; disposing the reader also closes the content stream.
                        var content = ReadAttachment(htmlAttachment.Id);
                        var html = "";
                        using (var reader = new StreamReader(content.Stream))
                        {
                            html = reader.ReadToEnd();
                        }

                        builder.Append(html);
                        // A separator follows every appended document, including the last one.
                        var separator = Unscramble("\u008D", "kD3¤'-«µ4C");
                        builder.Append(separator);
                    }

                    combinedText = builder.ToString();
                }
                else
                {
                    // Without such documents, the combined text is just the note text.
                    combinedText = text;
                }

                // Cloning must come before deletion. Each clone file is named after its new GUID,
                // and that GUID is written into combinedText below, so
                // DeleteUnreferencedAttachments sees the clone as referenced and keeps it.
                var clonedIds = CloneMissingAttachments(thoughtId, sourceKind, combinedText);
                foreach (var originalId in clonedIds.Keys)
                {
                    // Both strings are rewritten: text so the saved note points at the clones, and
                    // combinedText so the deletion pass keeps them. Matching uses the GUID's
                    // default lowercase, hyphenated form.
                    text = text.Replace(originalId.ToString(), clonedIds[originalId].ToString());
                    combinedText = combinedText.Replace(originalId.ToString(), clonedIds[originalId].ToString());
                }

                // Removes this note's attachment files whose GUID no longer appears in the note or
                // in its attached HTML documents.
                DeleteUnreferencedAttachments(thoughtId, combinedText);
                // Conversion to HTML comes last, after all GUID rewriting, so it works on the
                // final text.
                text = TextToHtml(text);
            }

            return BrainOperations.SaveNote(Brain.Id, thoughtId, sourceKind, text, noteType);
        }

        /// <summary>
        /// Keeps a file when the text contains its name without extension, using a plain substring
        /// test: for a file G.png, the text only needs to contain G. Every other file is deleted
        /// from the store by the GUID parsed from its name. Names that are not GUIDs cannot be
        /// mapped to a record, so they are logged as warnings and the files stay.
        /// </summary>
        private void DeleteUnreferencedAttachments(Guid thoughtId, string html)
        {
            var attachmentFiles = GetNoteAttachmentFiles(thoughtId);

            var referencedFiles = new HashSet<string>();
            // The text is normalized the same way as the paths from GetNoteAttachmentFiles, so
            // both sides use one form.
            html = WelreLioClientBase.Normalize(html);
            foreach (var attachmentFile in attachmentFiles)
            {
                var fileName = Path.GetFileNameWithoutExtension(attachmentFile);
                if (html.Contains(fileName))
                {
                    referencedFiles.Add(attachmentFile);
                }
            }

            // ExceptWith removes the kept files from the set, leaving only the unreferenced ones.
            attachmentFiles.ExceptWith(referencedFiles);
            foreach (var unreferencedFile in attachmentFiles)
            {
                Guid attachmentId;
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(unreferencedFile), out attachmentId))
                {
                    BrainOperations.DeleteAttachment(DataStore, attachmentId);
                }
                else
                {
                    Logger.Warn(LogMessage.Format(Unscramble("3\u0003\u0011\u0003òìóãûÁ\u008CÕÓ\u00AD\u00ADï³³\u0087\u0084\u0087\u0097um}sy\u0004B\\\u0019\u0004\"\"0(\u0006?\u001F\r\u000CãéÙúÐÂÔØÉ«\u0082¼®\u0084\u009B¦\u009B\u009Cbi`[U\\NUU).<-\u0013G\u0019\u001C\u0010ïªóý¿ÏÊÚÔ°¬´íþ", "4\u0006¬\u007F7HÉLZ<bB\u0008\t") + unreferencedFile, Array.Empty<object>()), 269);
                }
            }
        }

        /// <summary>
        /// Lists only the files directly in the note's attachments folder and skips names with one
        /// reserved prefix, compared case-insensitively. A missing folder gives an empty set.
        /// </summary>
        private HashSet<string> GetNoteAttachmentFiles(Guid thoughtId)
        {
            var files = new HashSet<string>();

            var attachmentsFolder = PathResolver.GetNoteAttachmentsFolder(thoughtId);
            if (!Directory.Exists(attachmentsFolder))
            {
                return files;
            }

            foreach (var filePath in Directory.GetFiles(attachmentsFolder))
            {
                var fileName = Path.GetFileName(filePath);
                if (fileName.StartsWith(Unscramble("T", "/x%\u00ADr½ºfª*"), StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                files.Add(WelreLioClientBase.Normalize(filePath));
            }

            return files;
        }

        /// <summary>
        /// noteFolder comes from the resolver, while notePath is a fixed prefix followed by
        /// fileName and is not joined with noteFolder.
        /// </summary>
        protected override void GetNotePaths(Guid thoughtId, string fileName, out string noteFolder, out string notePath)
        {
            noteFolder = PathResolver.GetNoteFolder(thoughtId);
            notePath = Unscramble("\u001Es+?7*O", "hW'O\u0096\u000BýçøA\u009F") + fileName;
        }

        /// <summary>
        /// Prepends the UTF-8 byte order mark to every existing attachment file whose first byte is
        /// not 0xEF, whatever the attachment's content type. attachmentCount counts all attachment
        /// infos, including those without a file, and updatedCount counts the rewritten files. If
        /// attachments cannot be loaded, both stay at zero.
        /// </summary>
        public void AddBomToTextAttachments(out int attachmentCount, out int updatedCount)
        {
            attachmentCount = 0;
            updatedCount = 0;
            var attachments = GetAllAttachments();
            if (attachments.IsFailure())
            {
                return;
            }

            // Cloud-only brains and attachments without a location get empty paths, which
            // File.Exists rejects below.
            var infos = ToAttachmentInfos(attachments.Item);
            attachmentCount = infos.Count;
            foreach (var info in infos)
            {
                var filePath = info.FilePath;
                if (!File.Exists(filePath))
                {
                    continue;
                }

                try
                {
                    // ReadByte returns -1 for an empty file, which differs from 0xEF, so an empty
                    // file also gets the three-byte mark.
                    var firstByte = 0;
                    using (var readStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        firstByte = readStream.ReadByte();
                    }

                    // Only the first byte is compared, so a file that starts with 0xEF 0x00 is
                    // treated as already marked and left unchanged.
                    if (firstByte != _utf8Bom[0])
                    {
                        // The whole file is read into memory before it is reopened, because
                        // writing starts at offset 0 and would overwrite bytes not yet read. The
                        // new content is three bytes longer than the old, so FileMode.Open needs
                        // no truncation: a 10-byte file becomes 13 bytes.
                        var content = File.ReadAllBytes(filePath);
                        using (var writeStream = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite))
                        {
                            writeStream.Write(_utf8Bom, 0, _utf8Bom.Length);
                            writeStream.Write(content, 0, content.Length);
                        }

                        updatedCount += 1;
                        // A fresh FileInfo is taken after the write, so the store receives the new
                        // last-write time and length.
                        var fileInfo = new FileInfo(filePath);
                        BrainOperations.UpdateAttachmentFileInfo(DataStore, info.AttachmentId, fileInfo.LastWriteTimeUtc, fileInfo.Length);
                    }
                }
                catch (Exception ex)
                {
                    // An exception on one file is logged with its path and message, and the loop
                    // moves on to the next file.
                    Logger.Error(LogMessage.Format(Unscramble("ÏñþòÀÈ\u0093Î®è®²¹Ä©½´!|`6{MGW\u0019!3n", "§\u00843*G\u008D") + filePath + Unscramble("*umz\u0006Y[\u001B", "Î½¤ØIu\u0098\u0094") + ex.Message, Array.Empty<object>()), 327);
                }
            }
        }

        /// <summary>
        /// Queues a deferred write for the thought, using the brain's settings as they are at the
        /// time of the call.
        /// </summary>
        public override void ScheduleAttachmentWrite(Guid thoughtId, Attachment.SourceKind sourceKind)
        {
            _writeScheduler.Schedule(thoughtId, sourceKind, Brain.Settings);
        }

        /// <summary>
        /// Maps a location to its attachment and then to the resolver's path; returns null when no
        /// attachment has that location.
        /// </summary>
        protected override string GetAttachmentPath(string location)
        {
            var attachment = FindAttachmentByPath(location);
            if (attachment == null)
            {
                return null;
            }

            return PathResolver.GetAttachmentPath(attachment);
        }

        /// <summary>
        /// Copies one external file or folder into the thought's attachments folder and returns the
        /// destination path. Failures carry errors for a missing source, an inaccessible path, a
        /// failed validation, a failed attachment load or an unsupported type. A cancelled name
        /// conflict returns success with an empty string, which callers must read as nothing
        /// attached.
        /// </summary>
        public Result<string> AttachFile(Attachment attachment, CopyMode copyMode)
        {
            // The source must exist as a file or as a folder; the user sees a message before the
            // failure is returned.
            if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
            {
                UserInteraction.ShowMessage(Localization.GetText(Unscramble("", "ÛJð\u0087}Kæm7"), 0, false), Localization.GetText(Unscramble("", "\u0014]Lf\u00A0ö\u0083"), 1, false));
                return ResultBase<Result<string>>.Failure(new[] { Localization.GetText(Unscramble("\n$/\u000B\u0019\\?éëëÛó×ìÞÍÑ¢", "\u009E\u0094x£0ö§×DU!\u0094\""), 0, false) });
            }

            // For File and Folder types, the resolved path inside the brain must be accessible;
            // the failure returned otherwise carries no message list.
            if (attachment.Type == AttachmentType.File ||
                attachment.Type == AttachmentType.Folder)
            {
                var attachmentPath = PathResolver.GetAttachmentPath(attachment);
                if (CheckPath(attachmentPath, true, true) != PathStatus.Accessible)
                {
                    return ResultBase<Result<string>>.Failure((List<string>)null);
                }
            }

            var sourcePath = attachment.Location;

            if (!WelreLioClientBase.ValidateAttachmentSource(attachment.Type, sourcePath, out var validationError))
            {
                return ResultBase<Result<string>>.Failure(new[] { validationError });
            }

            var fileName = "";
            // ExternalFolder sources take the last path segment through Path.GetFileName; other
            // types take DirectoryInfo.Name, which also gives the final segment of a file path.
            fileName =
                attachment.Type == AttachmentType.ExternalFolder
                    ? Path.GetFileName(sourcePath)
                    : new DirectoryInfo(sourcePath).Name;

            var attachments = GetAttachments(attachment.SourceId, attachment.SourceType, false);
            if (attachments.IsFailure())
            {
                return ResultBase<Result<string>>.Failure(attachments.Errors);
            }

            // Only File or Folder attachments with the same name, compared after ToLower, count as
            // conflicts. SingleOrDefault throws InvalidOperationException if more than one
            // matches.
            var existing = ToAttachmentInfos(attachments.Item).SingleOrDefault(info =>
                (info.Type == AttachmentType.File || info.Type == AttachmentType.Folder) &&
                info.Name.ToLower() == attachment.Name.ToLower());

            if (existing != null)
            {
                var title = Localization.GetText(Unscramble("¼ifbz{\rlXTZ\u00035=(\u0016*\u001F\u0019\u0018éåðî\u008FüÆÂÑ¡", "I9Õ\u00A0\u0006"), 0, false);
                var question = Localization.GetText(Unscramble("", "_ÓÁ5J±¹µvO\u0099>V"), new[] { attachment.Name });
                var replace = Localization.GetText(Unscramble("´\u009E\u009Fjbs5d@\\R{=% .\"\u0007\u0001\u0010\u0011íèæ·òÂÞÙÝ\u00A0¯", ""), 0, false);
                var cancel = Localization.GetText(Unscramble("µ\u0091akar2eC]]z>$'/!\u0006\u001E\u0011\u0012ìïç´òÜÀÆ", "M\u0081^Ä÷ð"), 0, false);
                var keepBoth = Localization.GetText(Unscramble("àÂÓÕ¯\u00A0à\u0093µ\u008F\u008F´\u0080itzVsML]Q\\2c\u001F>\u0007\u00192\u0018\ní", ""), 0, false);
                // The answer is compared with the localized button texts; any answer other than
                // replace or keep-both cancels.
                var answer = UserInteraction.Ask(title, question, new[] { cancel, keepBoth, replace });
                if (answer == replace)
                {
                    // Replace removes the existing attachment before copying; if that fails,
                    // nothing is copied.
                    var deleteResult = DeleteAttachment(existing.AttachmentId, true);
                    if (deleteResult.IsFailure())
                    {
                        return ResultBase<Result<string>>.Failure(deleteResult.Errors);
                    }
                }
                else if (answer == keepBoth)
                {
                    // Keep-both uses the file name of a unique variant of the existing file's
                    // path, so the copy does not overwrite it.
                    fileName = Path.GetFileName(PathUtils.MakeUnique(existing.FilePath));
                }
                else
                {
                    return Result<string>.Success("");
                }
            }

            string destination = null;

            // The suspension handle is disposed when the block exits, including through the return
            // inside it.
            using (AttachmentWatcher.Suspend(null))
            {
                // CreateDirectory does nothing if the folder already exists, so the copy always
                // has a target folder.
                var attachmentsFolder = Brain.PathResolver.GetAttachmentsFolder(attachment.SourceId);
                Directory.CreateDirectory(attachmentsFolder);

                // Only external sources are copied; other types end in a failure with the type
                // name appended.
                if (attachment.Type == AttachmentType.ExternalFile ||
                    attachment.Type == AttachmentType.ExternalFolder)
                {
                    destination = Path.Combine(attachmentsFolder, fileName);
                    var copyResult = BrainOperations.CopyAttachmentFile(DataStore, attachment.Id, sourcePath, destination, copyMode);
                    if (copyResult.IsSuccess())
                    {
                        // Folder copies also queue a deferred write for the owning thought.
                        if (attachment.Type == AttachmentType.ExternalFolder)
                        {
                            ScheduleAttachmentWrite(attachment.SourceId, attachment.SourceType);
                        }
                    }
                    else if (copyResult.IsFailure())
                    {
                        // A failed copy is shown to the user with its first error only.
                        UserInteraction.ShowMessage(Localization.GetText(Unscramble("", "ï\u0015\u0006u"), 0, false), copyResult.Errors[0], new[] { Localization.GetText(Unscramble("", "Ù^Ãê\u0083"), 0, false) });
                    }
                }
                else
                {
                    return ResultBase<Result<string>>.Failure(new[] { string.Concat(Unscramble("n@C]/#5x>\u0012\u0019\u0015\u0018êäõùê\u0085ØÊÊ¤è", "þ\u009BT8"), $"{attachment.Type}") });
                }
            }

            return Result<string>.Success(destination);
        }

        /// <summary>
        /// Batch form of AttachFile that never prompts. Each attachment is checked for an existing
        /// source, for an accessible path when copyMode is Copy, and for a valid source, and each
        /// problem is added to result's errors. Name conflicts always get a unique name. The
        /// attachments that pass go to one CopyAttachments call, which reports progress.
        /// </summary>
        public Result<string> AttachFiles(List<Attachment> attachments, CopyMode copyMode, Action<int> progress)
        {
            // Shared by all attachments; errors collect here instead of stopping the loop.
            Result<string> result = new Result<string>();
            List<Guid> attachmentIds = new List<Guid>();
            Dictionary<Guid, string> attachmentNames = new Dictionary<Guid, string>();
            Dictionary<Guid, string> attachmentLocations = new Dictionary<Guid, string>();
            foreach (var attachment in attachments)
            {
                bool canAttach = true;
                if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
                {
                    // Wrapping the localized text in a failure and taking its Errors turns it into
                    // an entry in the error list.
                    result.Errors.AddRange(ResultBase<Result<int>>.Failure(new[] { Localization.GetText(Unscramble("", "\u0099£©´\"ë×@\""), 0, false) }).Errors);
                    canAttach = false;
                }

                if (copyMode == CopyMode.Copy)
                {
                    var attachmentPath = PathResolver.GetAttachmentPath(attachment);
                    if (CheckPath(attachmentPath, true, false) != PathStatus.Accessible)
                    {
                        result.Errors.AddRange(ResultBase<Result<int>>.Failure((List<string>)null).Errors);
                        canAttach = false;
                    }
                }

                var sourcePath = attachment.Location;
                if (!WelreLioClientBase.ValidateAttachmentSource(attachment.Type, sourcePath, out var validationError))
                {
                    result.Errors.Add(validationError);
                    canAttach = false;
                }

                var fileName = "";
                fileName = attachment.Type == AttachmentType.ExternalFolder
                    ? Path.GetFileName(sourcePath)
                    : new DirectoryInfo(sourcePath).Name;

                var existingAttachments = GetAttachments(attachment.SourceId, attachment.SourceType, false);
                if (existingAttachments.IsFailure())
                {
                    // The only early return: if the existing attachments cannot be loaded, the
                    // whole batch stops and nothing is copied.
                    return ResultBase<Result<string>>.Failure(existingAttachments.Errors);
                }

                var existing = ToAttachmentInfos(existingAttachments.Item).SingleOrDefault(info =>
                    (info.Type == AttachmentType.File || info.Type == AttachmentType.Folder) &&
                    info.Name.ToLower() == attachment.Name.ToLower());
                // Where AttachFile asks the user, this method always keeps both.
                if (existing != null)
                {
                    fileName = Path.GetFileName(PathUtils.MakeUnique(existing.FilePath));
                }

                // Only attachments that passed every check are queued. The three collections are
                // keyed by attachment id, so a duplicate id in the input throws from
                // Dictionary.Add.
                if (canAttach)
                {
                    attachmentIds.Add(attachment.Id);
                    attachmentNames.Add(attachment.Id, fileName);
                    attachmentLocations.Add(attachment.Id, sourcePath);
                }
            }

            using (AttachmentWatcher.Suspend(null))
            {
                // The same batch call that ExportAttachments uses, here with its boolean set to
                // false and the file names in the second dictionary.
                var copyResult = BrainOperations.CopyAttachments(DataStore,
                    attachmentIds, attachmentNames, attachmentLocations, copyMode,
                    false, progress);
                if (copyResult.IsFailure())
                {
                    // Only the first copy error is reported, inside a localized message.
                    result.Errors.AddRange(ResultBase<Result<int>>.Failure(new[] { string.Format(Localization.GetText(Unscramble("ÈæéÍÛ\u009EâÐ\u00A0´£¿\u0082\u009C\u008A\u0092¸w~|h", ""), 0, false), copyResult.Errors[0]) }).Errors);
                }
            }

            return result;
        }

        /// <summary>
        /// Copies one stored File or Folder attachment to targetPath and asks before overwriting
        /// anything. Returns the path actually used, which differs from targetPath after keep-both;
        /// an empty string means the user cancelled. The whole method runs with the attachment
        /// watcher suspended.
        /// </summary>
        public Result<string> ExportAttachment(Attachment attachment, string targetPath, CopyMode copyMode)
        {
            using (AttachmentWatcher.Suspend(null))
            {
                if (attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.Folder)
                {
                    var attachmentPath = PathResolver.GetAttachmentPath(attachment);
                    if (CheckPath(attachmentPath, true, true) != PathStatus.Accessible)
                    {
                        return ResultBase<Result<string>>.Failure((List<string>)null);
                    }
                }

                // An existing file or folder at the target triggers the three-way prompt.
                if (File.Exists(targetPath) || Directory.Exists(targetPath))
                {
                    string title = Localization.GetText(Unscramble("ÄîïùóÄ\u0084÷ÑÓ£\u0088¬²\u0091\u009D³\u0098\u0090`a}xV\u0007d^J))", ""), 0, false);
                    string question = Localization.GetText(Unscramble("©\u009D\u009Aoev6YOAQ~: ##\u001D\n\u0002\u0015\u0016èëû¸ÉÁÓÆ", "1aáyÛ÷½|i\rÓL"), new[] { attachment.Name });
                    string replace = Localization.GetText(Unscramble("ëßÜ¨¤µ÷¦\u008E\u0082\u0090¹|bamcH@SP*)%v\r\u0003\u001D\u0018\u001Aáì", "qÀ\u0017f\u000B7$-\u0007"), 0, false);
                    string cancel = Localization.GetText(Unscramble("\u0008:;\r\u0007\u0008X;íç÷ÜØÎÝÁÿ¬¤·´¶\u0085\u0099Ú¨wea", ""), 0, false);
                    string keepBoth = Localization.GetText(Unscramble("", ""), 0, false);
                    string answer = UserInteraction.Ask(title, question, new[] { cancel, keepBoth, replace });
                    if (answer == replace)
                    {
                        // Replace deletes the target as a file for File attachments and as a
                        // directory, recursively, for anything else. If deletion fails, nothing is
                        // copied and the failure names the target path.
                        var deleted = attachment.Type == AttachmentType.File
                            ? FileUtils.TryDeleteFile(targetPath)
                            : FileUtils.TryDeleteDirectory(targetPath, true);
                        if (!deleted)
                        {
                            return ResultBase<Result<string>>.Failure(new[] { Unscramble("wZ,n$w,\0\u001C\u001F\u001Bâí¯óåÍØÆÐ®\u00A0î´¨\u0097\u008B\u0092\u0090mb`a<", "") + targetPath + Unscramble("Ò", "ÅdûÖ@jS") });
                        }
                    }
                    else if (answer == keepBoth)
                    {
                        // targetPath itself is replaced, so both the copy and the return value use
                        // the unique path.
                        targetPath = PathUtils.MakeUnique(targetPath);
                    }
                    else
                    {
                        return Result<string>.Success("");
                    }
                }

                // Resolved through Brain.PathResolver, the same object that the PathResolver
                // property returns.
                var attachmentLocation = Brain.PathResolver.GetAttachmentPath(attachment);
                if (attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.Folder)
                {
                    BrainOperations.CopyAttachmentFile(DataStore, attachment.Id, attachmentLocation, targetPath, copyMode);
                    if (attachment.Type == AttachmentType.Folder)
                    {
                        // Folder exports also queue a deferred write for the owning thought.
                        ScheduleAttachmentWrite(attachment.SourceId, attachment.SourceType);
                    }
                }
                else
                {
                    // Any type other than File and Folder fails with the type name appended.
                    return ResultBase<Result<string>>.Failure(new[] { string.Concat(Unscramble("ÞðÓÍßÓ¥è®¢©\u0085\u0088\u009A\u0094df{6i][W\u0019", "ä\u00A0¦k¨ºØôn#\to"), $"{attachment.Type}") });
                }

                return Result<string>.Success(targetPath);
            }
        }

        /// <summary>
        /// Exports a batch into targetFolder, each attachment under its own Name. Inaccessible
        /// sources are recorded as errors. An existing target prompts for that attachment, and
        /// cancelling or a failed delete skips only that one. Eligible File and Folder attachments
        /// go to one CopyAttachments call, and a deferred write is queued for every Folder
        /// attachment in the input.
        /// </summary>
        public Result<string> ExportAttachments(List<Attachment> attachments, string targetFolder, CopyMode copyMode, Action<int> progress)
        {
            Result<string> result = new Result<string>();
            List<Guid> attachmentIds = new List<Guid>();
            Dictionary<Guid, string> targetPaths = new Dictionary<Guid, string>();
            Dictionary<Guid, string> attachmentLocations = new Dictionary<Guid, string>();
            foreach (var attachment in attachments)
            {
                var targetPath = Path.Combine(targetFolder, attachment.Name);

                bool canCopy = true;
                if (attachment.Type == AttachmentType.File ||
                    attachment.Type == AttachmentType.Folder)
                {
                    var attachmentPath = PathResolver.GetAttachmentPath(attachment);
                    if (CheckPath(attachmentPath, true, true) != PathStatus.Accessible)
                    {
                        // The error text includes the inaccessible path, and the attachment is
                        // still checked for conflicts before being left out.
                        result.Errors.Add(Unscramble("{-'7y\t\u0014N\u001C\u0012£ÿâý¿", "-\u001Fs}P§\u009D") + attachmentPath);
                        canCopy = false;
                    }
                }

                if (File.Exists(targetPath) || Directory.Exists(targetPath))
                {
                    string title = Localization.GetText(Unscramble("pR#%?0p#\u0005\u001F\u001FÄðæåéçÄÜß¬®\u00AD¡ò·\u0083\u0085\u0094e", ""), 0, false);
                    string question = Localization.GetText(Unscramble("\u00173\0\u0004\0\u0011SÂâþüåßÇÆÈ\u0080¥¿¾³\u008F\u008E\u0080ÕWoil", ""), new[] { attachment.Name });
                    string replace = Localization.GetText(Unscramble("\u0003'40\u000C\r_>\u0016êèÑãËÚÄôÑ«ª¿³\u0082\u009CÁ¤\u0098u`ryD", ""), 0, false);
                    string cancel = Localization.GetText(Unscramble("\u0003'40\u000C\r_>\u0016êèÑãËÚÄôÑ«ª¿³\u0082\u009CÁ¥\u0096l|", ""), 0, false);
                    string keepBoth = Localization.GetText(Unscramble("x*+=78H+\u001D\u0017çÌèþíÑïÜÔ§¤¦µ©Ê\u00A0\u0097\u009CqJ`bu", "Ãá\u0097þÛ\n"), 0, false);
                    string answer = UserInteraction.Ask(title, question, new[] { cancel, keepBoth, replace });
                    if (answer == replace)
                    {
                        var deleted = attachment.Type == AttachmentType.File
                            ? FileUtils.TryDeleteFile(targetPath)
                            : FileUtils.TryDeleteDirectory(targetPath, true);
                        if (!deleted)
                        {
                            // A target that cannot be deleted is logged and that attachment is
                            // skipped; the rest of the batch continues.
                            Logger.Error(LogMessage.Format(Unscramble("\u0017:\u000CN\u0004W\u000CàüÿûÂÍ\u008FÓÅ\u00AD¸¦°\u008E\u0080Î\u0094\u0088pjqqMB@A\u001C", "Æ#pùÜÅ\u0091\u008B<þò{6Õ") + targetPath + Unscramble("5", "\u0086(¼¯î\u0096åÙÐë"), Array.Empty<object>()), 584);
                            continue;
                        }
                    }
                    else if (answer == keepBoth)
                    {
                        targetPath = PathUtils.MakeUnique(targetPath);
                    }
                    else
                    {
                        // Cancel skips only this attachment.
                        continue;
                    }
                }

                // Unsupported types add an error with the type name; File and Folder attachments
                // are queued only if their source was accessible.
                if (attachment.Type != AttachmentType.File &&
                    attachment.Type != AttachmentType.Folder)
                {
                    result.Errors.Add(string.Concat(Unscramble("", "7\u0007&s¹Ä¨\u001Dð÷"), $"{attachment.Type}"));
                }
                else if (canCopy)
                {
                    attachmentIds.Add(attachment.Id);
                    targetPaths.Add(attachment.Id, targetPath);
                    // The source location is the attachment's resolved path inside the brain.
                    attachmentLocations.Add(attachment.Id, Brain.PathResolver.GetAttachmentPath(attachment));
                }
            }

            using (AttachmentWatcher.Suspend(null))
            {
                var copyResult = BrainOperations.CopyAttachments(DataStore, attachmentIds, targetPaths,
                    attachmentLocations, copyMode, true, progress);
                if (copyResult.IsFailure())
                {
                    result.Errors.AddRange(ResultBase<Result<string>>.Failure(new[] { string.Format(Localization.GetText(Unscramble("\n$/\u000B\u0019\\,îâöåùÀÞÔÜú´¿»©", ""), 0, false), copyResult.Errors[0]) }).Errors);
                }

                // A write is queued for each Folder attachment in the input, so a thought with
                // several of them is scheduled several times.
                foreach (var attachment in attachments)
                {
                    if (attachment.Type == AttachmentType.Folder)
                    {
                        ScheduleAttachmentWrite(attachment.SourceId, attachment.SourceType);
                    }
                }
                return Result<string>.Success(targetFolder);
            }
        }

        public string GetAttachmentsFolder(Guid thoughtId)
        {
            return PathResolver.GetAttachmentsFolder(thoughtId);
        }

        /// <summary>
        /// Returns the parent of the attachments folder resolved for the brain's own id: if that
        /// folder is R\B, the root is R.
        /// </summary>
        public string GetAttachmentsRoot()
        {
            return Directory.GetParent(PathResolver.GetAttachmentsFolder(Brain.Id)).FullName;
        }

        /// <summary>
        /// Returns null when there is no current note attachment; createIfMissing is passed on to
        /// GetCurrentNoteAttachment.
        /// </summary>
        public override string GetCurrentNotePath(bool createIfMissing = false)
        {
            var attachment = GetCurrentNoteAttachment(createIfMissing, out _);
            if (attachment != null)
            {
                return PathResolver.GetAttachmentPath(attachment);
            }

            return null;
        }

        /// <summary>
        /// Loads the brain-level thought, using the brain's own id with SourceKind.Brain. Every
        /// attachment whose Location exactly equals the deleted location, compared
        /// case-sensitively, is deleted and its path is dropped from tracking. If the thought
        /// cannot be loaded, nothing happens.
        /// </summary>
        protected override void OnBrainFileDeleted(string location)
        {
            var brainThought = BrainOperations.GetThought(Brain.Id, Brain.Id, Attachment.SourceKind.Brain);
            if (brainThought.IsSuccess())
            {
                foreach (var attachment in brainThought.Data.Attachments
                    .Where(a => a.Location == location))
                {
                    DeleteAttachment(attachment.Id, true);
                    // The path is resolved from the attachment object still in memory after its
                    // record was deleted.
                    var attachmentPath = PathResolver.GetAttachmentPath(attachment);
                    ForgetFile(attachmentPath);
                }
            }
        }

        /// <summary>
        /// Deletes the first attachment of the synced thought whose Location matches
        /// case-insensitively and stops there, so later matches stay. syncEvent.Data.ThoughtId must
        /// have a value, since .Value throws otherwise.
        /// </summary>
        protected override void OnAttachmentSynced(SyncEvent syncEvent, string location, Attachment.SourceKind sourceKind)
        {
            var infos = GetAttachmentInfos(syncEvent.Data.ThoughtId.Value, sourceKind);
            if (!infos.IsSuccess())
            {
                return;
            }

            foreach (var info in infos.Item)
            {
                if (info.Location.Equals(location, StringComparison.InvariantCultureIgnoreCase))
                {
                    DeleteAttachment(info.AttachmentId, true);
                    return;
                }
            }
        }

        /// <summary>
        /// Imports paths into an existing target thought. Non-pro brains whose target already has
        /// attachments get an upgrade prompt and a failure. Paths that already lie in this user's
        /// and this brain's attachment area for the target thought are dropped. The rest go into an
        /// ImportRequest whose destination factory always points at target.ThoughtId.
        /// </summary>
        public override ThoughtResult Import(string name, ImportTarget target, Dictionary<string, FileOperation> fileOperations, ConflictResolution conflictResolution, bool isMovable, params string[] paths)
        {
            if (!Brain.Settings.IsPro && GetAttachments(target.ThoughtId, target.SourceType, false).Item.Any())
            {
                UserInteraction.ShowUpgradePrompt(UpgradePrompt.AttachmentLimit);
                return ResultBase<ThoughtResult>.Failure(new[] { Unscramble("\u0093µ\u008F\u008FÑ\u0099tsovtNO_LLf,&>B\r\u0019\u0004\u001Fçàöþ", "è)ZiwI<+") });
            }

            var externalPaths = new List<string>();
            foreach (var path in paths)
            {
                // A path counts as external if it does not parse as an attachment path, or if its
                // thought id, user folder or brain folder differs from this target.
                if (!AttachmentPathParser.TryParse(path, out var userFolder, out var brainFolder, out var thoughtId, out _)
                    || !(target.ThoughtId == thoughtId)
                    || !(AttachmentPathParser.GetUserFolder(Brain.Info) == userFolder)
                    || !(AttachmentPathParser.GetBrainFolder(Brain.Info, DataStore) == brainFolder))
                {
                    externalPaths.Add(path);
                }
            }

            // An explicit name selects name-based titles; a null name falls back to file names.
            var titleSource = name != null ? ImportOptions.TitleSource.Name : ImportOptions.TitleSource.FileName;

            return ImportCore(new ImportRequest(externalPaths, fileOperations, conflictResolution, FileSystem, UserInteraction,
                () => new ThoughtAttachmentDestination(target.ThoughtId, target.SourceType),
                titleSource, name, isMovable));
        }

        /// <summary>
        /// Runs an import request in stages: licence check, a readability check of every existing
        /// source file, warnings, then one attachment per item, including link creation, conflict
        /// handling and moves. It returns a failure at the first error, and attachments already
        /// created stay. On success it refreshes new thoughts and raises AttachmentsChanged and the
        /// static ImportCompleted.
        /// </summary>
        protected override ThoughtResult ImportCore(ImportRequest request)
        {
            List<Attachment> imported;
            var settings = Brain.Settings;
            if (!settings.IsPro)
            {
                // Non-pro brains may import exactly one item into the brain-level thought. Any
                // other request with at least one file or folder item is refused, while link-only
                // requests pass.
                if (!(request.Items.Count == 1 && request.Items.Single().Target.SourceType == Attachment.SourceKind.Brain))
                {
                    if (request.Items.Any(item => item.Kind == ImportKind.File || item.Kind == ImportKind.Folder))
                    {
                        UserInteraction.ShowUpgradePrompt(UpgradePrompt.FileAttachments);
                        return ResultBase<ThoughtResult>.Failure(new[] { Unscramble("", "\u009DÆT\u0005¬µ") });
                    }
                }
            }

            foreach (var item in request.Items.Where(i => i.Kind == ImportKind.File))
            {
                try
                {
                    // Opening and at once closing each existing source file finds files that
                    // cannot be read, such as ones locked by another process, before anything is
                    // created. An IOException aborts the whole import.
                    if (item.Exists)
                    {
                        File.OpenRead(item.SourcePath).Dispose();
                    }
                }
                catch (IOException)
                {
                    UserInteraction.ShowMessage(Localization.GetText(Unscramble("\u00068#7-H(\u0006\tíûÑôýÀßÀÓ¯¯\u0089¿±\u0081", "·K4\u000C\u0013ò´]\u000B\u0083Ð"), 0, false), Localization.GetText(Unscramble("", ""), 1, false), new[] { Localization.GetText(Unscramble("(\u0004\u000C\u000BéãºÔé", ""), 0, false) });
                    Logger.Warn(LogMessage.Format(Unscramble("ÿòä\u008Eªº\u0085\u0097\u009A\u009C\u0093j+eqIKK\u0015H13868F\u0019\u001B[ðìñó¾ÃÞÜ×á", "\u0099\u0085#tÝO") + item.SourcePath, Array.Empty<object>()), 713);
                    return ResultBase<ThoughtResult>.Failure(new[] { Unscramble("", "\u0082*¦Þ\u0083£©") + item.SourcePath });
                }
            }

            imported = new List<Attachment>();

            using (AttachmentWatcher.Suspend(null))
            {
                // A read-only warning gives a blocking message when nothing can be written, and
                // only a notification otherwise.
                if (request.Warnings.Contains(ImportWarning.ReadOnly))
                {
                    if (!request.CanWrite)
                    {
                        UserInteraction.ShowMessage(Localization.GetText(Unscramble("y18>*q#\u001F\u0006\u0014ðÝùãòÀ", "\u008FbYð\u0091LÚá~"), 0, false), Localization.GetText(Unscramble("\"\u001C\u0007\u0013ñ¤×ñóÃèÌØ§¬´²º¨\u008D\u008B¶ggwcv", ""), 0, false));
                    }
                    else
                    {
                        Notification notification = Notification.Create(Localization.GetText(Unscramble("", "\u001B°U\u00A0\u0097"), 0, false), DisplayName, Notification.ContentFormat.RichText, NotificationLevel.Info);
                        UserInteraction.ShowNotification(notification);
                    }
                }

                if (request.Warnings.Contains(ImportWarning.Unsupported))
                {
                    UserInteraction.ShowMessage(Localization.GetText(Unscramble("", ""), 0, false), Localization.GetText(Unscramble("", "@û{×³Èâ7"), 1, false));
                }

                if (request.Warnings.Contains(ImportWarning.Missing))
                {
                    StringBuilder missingItems = new StringBuilder();
                    // Every file or folder item that does not exist is listed by its relative
                    // name, each followed by a separator.
                    foreach (var item in request.Items.Where(i => i.Kind == ImportKind.File || i.Kind == ImportKind.Folder))
                    {
                        if (!item.Exists)
                        {
                            missingItems.Append(item.RelativeName + Unscramble("ç", ""));
                        }
                    }
                    IUserInteraction userInteraction = UserInteraction;
                    string title = Localization.GetText(Unscramble("", "ÙÍ\u008C¬¡Ï\u0015v´a"), 0, false);
                    string messageFormat = Unscramble("{7><(O.\u0006\u001A\u0018ÂäþýÅÕàÔÑ¦¹\u0094\u00A0¼\u0083\u0088\u0090¶br", "");
                    userInteraction.ShowMessage(title, Localization.GetText(messageFormat, 0, new[] { 150.ToString() }) + Unscramble("º½", "") + missingItems.ToString());
                }

                // Checked after the warnings, so the user sees them before the import is refused.
                if (!request.CanWrite)
                {
                    return ResultBase<ThoughtResult>.Failure(new[] { Unscramble("îøêäüÐÂÝ×\u0087µ¡\u00A0¬Í©\u0090\u0096Ch`auM_T\u0018H'>t=\u0003\u0005\u0003\u0012", "î?\u008EÄ/º") });
                }

                // Sorting descending on a boolean puts top-level folders first, and
                // OrderByDescending is stable, so other items keep their order. Folders must come
                // first because keep-both and skip below change RelativeName or Skipped on their
                // nested items. Those changes only take effect if the nested items are processed
                // afterwards.
                var orderedItems = request.Items.OrderByDescending(i => !i.IsNested && i.Kind == ImportKind.Folder);

                foreach (var item in orderedItems)
                {
                    // Skipped can be set earlier in this loop by conflict handling or by a failed
                    // link.
                    if (item.Skipped)
                    {
                        continue;
                    }

                    FileOperation operation;
                    // The operation is looked up by source path, then by a variant with one
                    // substring replaced; if neither is found, the import throws with the path and
                    // the first known key.
                    if (request.Operations.ContainsKey(item.SourcePath))
                    {
                        operation = request.Operations[item.SourcePath];
                    }
                    else
                    {
                        var alternatePath = item.SourcePath.Replace(Unscramble("7", "\u009D\u001Fêog^¦ÈÔ"), Unscramble("û×Ü", ""));
                        if (request.Operations.ContainsKey(alternatePath))
                        {
                            operation = request.Operations[alternatePath];
                        }
                        else
                        {
                            throw new Exception(Unscramble("", "") + item.SourcePath + Unscramble("\u0098 *.suQYE\u0018T#4t2\u0011I\u0010", "}H:øì\u0088\u0091Q6") + request.Operations.Keys.FirstOrDefault() + Unscramble("¯", "M\rÕ\u009F\u001D·|ô"));
                        }
                    }

                    // Links skip conflict handling and attachment creation entirely.
                    if (item.Kind == ImportKind.Link || operation == FileOperation.Link)
                    {
                        // For a new-thought target the link goes under the parent; for an existing
                        // target it goes on that thought directly.
                        var parentId = item.Target.IsNewThought ? item.Target.ParentId : item.Target.ThoughtId;

                        var linkResult = CreateLinkThought(item.Title, item.SourcePath, item.Target.SourceType, parentId, item.Kind, item.Target.IsNewThought, request.LinkTarget, item.LinkUrl);

                        if (linkResult.IsSuccess())
                        {
                            // The new thought is activated and added to history. The previously
                            // active thought, if any, is then activated and added again, so
                            // history ends with the previous thought on top. The link result must
                            // contain at least one attachment.
                            Guid? activeThoughtId = _selection.GetActiveId();
                            imported.AddRange(linkResult.Data.Attachments);
                            _selection.SetActive(linkResult.Data.Attachments[0].SourceId);
                            _history.Add(linkResult.Data.Attachments[0].SourceId);
                            if (activeThoughtId.HasValue)
                            {
                                _selection.SetActive(activeThoughtId.Value);
                                _history.Add(activeThoughtId.Value);
                            }
                            View.RefreshAttachments(true);
                        }
                        else
                        {
                            // A failed link only skips this item; the import continues.
                            item.Skipped = true;
                        }
                        continue;
                    }

                    // Conflicts are checked only for top-level items going into an existing
                    // thought; nested items follow their folder's decision.
                    if (!item.IsNested && !item.Target.IsNewThought && operation != FileOperation.Link)
                    {
                        Guid existingId;
                        string existingPath = null;
                        var existingAttachments = GetAttachments(item.Target.ThoughtId, item.Target.SourceType, false);
                        if (existingAttachments.IsFailure())
                        {
                            return ResultBase<ThoughtResult>.Failure(existingAttachments.Errors);
                        }

                        // A File or Folder attachment with the same name, compared after ToLower,
                        // is a conflict; more than one match throws from SingleOrDefault.
                        var existing = existingAttachments.Item.SingleOrDefault(a =>
                            (a.Type == AttachmentType.File || a.Type == AttachmentType.Folder) &&
                            a.Name.ToLower() == item.FileName.ToLower());
                        if (existing != null)
                        {
                            existingId = existing.Id;
                            existingPath = PathResolver.GetAttachmentPath(existing);
                        }
                        else
                        {
                            existingId = Guid.Empty;
                        }

                        // existingPath is set only when a conflict was found, so an empty value
                        // means there is nothing to resolve.
                        if (!string.IsNullOrEmpty(existingPath))
                        {
                            var resolution = request.ConflictResolution;
                            // Ask becomes a concrete resolution for this item through a prompt;
                            // any answer other than replace or keep-both means skip.
                            if (resolution == ConflictResolution.Ask)
                            {
                                string title = Localization.GetText(Unscramble("", "g3¹½²©ì{\u0084"), 0, false);
                                string question = Localization.GetText(Unscramble("", "\u000C«È\u0006p"), new[] { item.Title });
                                string replace = Localization.GetText(Unscramble("ÇãðôðÁ\u0083òÒ®¬\u0095¯·\u0096\u0098°\u0095lo|~}Q\u0002a_1$.58", "¸\u0002ìÛä!"), 0, false);
                                string skip = Localization.GetText(Unscramble("äÎÏÙÓ¤ä\u0097±³\u0083¨\u008C\u0092p~Rwq@A]X6g\u0003#1\u0015", "ûa\u0084¾\u008C±ä"), 0, false);
                                string keepBoth = Localization.GetText(Unscramble("", "Q(hÆÌ¨Gôo´À"), 0, false);
                                string answer = UserInteraction.Ask(title, question, new[] { skip, keepBoth, replace });
                                if (answer == replace)
                                {
                                    resolution = ConflictResolution.Replace;
                                }
                                else if (answer == keepBoth)
                                {
                                    resolution = ConflictResolution.KeepBoth;
                                }
                                else
                                {
                                    resolution = ConflictResolution.Skip;
                                }
                            }

                            if (resolution == ConflictResolution.Replace)
                            {
                                // Replace deletes the existing attachment; if that fails, the
                                // whole import stops with its errors.
                                var deleteResult = DeleteAttachment(existingId, true);
                                if (deleteResult.IsFailure())
                                {
                                    return ResultBase<ThoughtResult>.Failure(deleteResult.Errors);
                                }
                            }
                            else if (resolution == ConflictResolution.KeepBoth)
                            {
                                // Keep-both renames the item and, for a folder, re-prefixes each
                                // nested item whose RelativeName starts with the folder's. With
                                // folder RelativeName Docs, unique name U and child Docs\a.txt,
                                // the child becomes U\a.txt.
                                string uniqueName = Path.GetFileName(PathUtils.MakeUnique(existingPath));
                                if (item.Kind == ImportKind.Folder)
                                {
                                    foreach (var child in request.Items.Where(i => i.IsNested && i.RelativeName.StartsWith(item.RelativeName)))
                                    {
                                        child.RelativeName = uniqueName + child.RelativeName.Substring(item.RelativeName.Length);
                                    }
                                }
                                item.RelativeName = uniqueName;
                                item.Title = uniqueName;
                            }
                            else
                            {
                                // Skip also marks the folder's nested items, so the loop passes
                                // over them when it reaches them.
                                if (item.Kind == ImportKind.Folder)
                                {
                                    foreach (var child in request.Items.Where(i => i.IsNested && i.RelativeName.StartsWith(item.RelativeName)))
                                    {
                                        child.Skipped = true;
                                    }
                                }
                                item.Skipped = true;
                                continue;
                            }
                        }
                    }

                    // TryPrepare receives this client and the destination context; a false result
                    // aborts the import.
                    if (!item.TryPrepare(this, ImportContext.Destination))
                    {
                        return ResultBase<ThoughtResult>.Failure(new[] { Unscramble("ÁêúÖÌÆÞ\u0086¬££·\u008B\u008D\u0087\u0093mg0q\u007FL@V^", "Å\u00A0\u0081©\u0086±z£") });
                    }

                    // The type follows kind and nesting: a nested file becomes NestedFile, a
                    // top-level folder becomes Folder, and so on.
                    AttachmentType attachmentType;
                    if (item.Kind == ImportKind.File)
                    {
                        attachmentType = item.IsNested ? AttachmentType.NestedFile : AttachmentType.File;
                    }
                    else
                    {
                        attachmentType = item.IsNested ? AttachmentType.NestedFolder : AttachmentType.Folder;
                    }

                    // One below the thought's current minimum position, so the new attachment
                    // sorts first: with a minimum of 3.0 it gets 2.0.
                    var position = BrainOperations.GetMinPosition(Brain.Id, item.Target.ThoughtId, item.Target.SourceType).Item - 1d;
                    var attachment = new Attachment(Brain.Id, item.Target.ThoughtId, item.Target.SourceType, item.FileName, item.RelativeName, item.Description, item.CreationTime, attachmentType, position);
                    ThoughtResult createResult;
                    if (item.Kind == ImportKind.File)
                    {
                        // File content is streamed from the source, and the stream is closed
                        // before the move handling below deletes the source.
                        using (var stream = File.OpenRead(item.SourcePath))
                        {
                            createResult = BrainOperations.CreateAttachment(Brain.Id, attachment, true, operation, stream, item.SourcePath);
                        }

                        // For a move, the new file gets the source's creation, write and access
                        // times before the source is deleted.
                        if (createResult.IsSuccess() && operation == FileOperation.Move)
                        {
                            string newPath = PathResolver.GetAttachmentPath(attachment);
                            File.SetCreationTime(newPath, File.GetCreationTime(item.SourcePath));
                            File.SetLastWriteTime(newPath, File.GetLastWriteTime(item.SourcePath));
                            File.SetLastAccessTime(newPath, File.GetLastAccessTime(item.SourcePath));
                            // If the delete fails, the copy stays in place. The user is told only
                            // if the source still exists, and the exception is logged either way.
                            try
                            {
                                File.Delete(item.SourcePath);
                            }
                            catch (Exception ex)
                            {
                                if (File.Exists(item.SourcePath))
                                {
                                    UserInteraction.ShowMessage(Localization.GetText(Unscramble("\u0097«\u0092\u0088\u009CÛ«ey|pN@z\\H//", "H½ª\"ª1\u0019g`\u009BÃü\u0082"), 0, false), Localization.GetText(Unscramble("\u0016(\u0013\u0007\u001DX>ëûûüÄîÀÆÈ¦«µ\u0097¹«\u0082\u0082\u009EgLxtzkLMY'\u0005?45\0\u0008", "Ã\u00ADqp\u0001n\u0082d¢Á"), 0, false));
                                }
                                Logger.Error(LogMessage.Format(string.Concat(Unscramble("", "ÅëùÅ]Ò0\u0006©\u0083"), item.SourcePath, Unscramble("\0a", ""), $"{ex}"), Array.Empty<object>()), 909);
                            }

                            // The graph reload covers only the thought that received the file and
                            // runs only when a view with a graph exists.
                            if (View != null && View.Graph != null)
                            {
                                var thoughtIds = new HashSet<Guid>();
                                thoughtIds.Add(attachment.SourceId);
                                View.Graph.Reload(false, thoughtIds);
                            }
                        }
                    }
                    else
                    {
                        // Folders and other non-file kinds are created from their source path
                        // without a stream.
                        createResult = BrainOperations.CreateAttachment(Brain.Id, attachment, true, operation, null, item.SourcePath);
                    }

                    if (createResult.IsSuccess())
                    {
                        imported.AddRange(createResult.Data.Attachments);
                    }
                    else
                    {
                        // A failed creation is returned as it is; earlier attachments from this
                        // request stay created and no change event is raised.
                        return createResult;
                    }
                }

                // Moved top-level folders are deleted recursively from the source once all items
                // are created; the operation is read by the folder's exact source path.
                foreach (var movedFolder in request.Items.Where(i => i.Kind == ImportKind.Folder && !i.IsNested && !i.Skipped && request.Operations[i.SourcePath] == FileOperation.Move))
                {
                    Directory.Delete(movedFolder.SourcePath, true);
                }
            }

            if (request.Items.Any())
            {
                // Only the first item's target decides whether thoughts are refreshed; each
                // distinct thought that received an attachment is refreshed once.
                if (request.Items.First().Target.IsNewThought)
                {
                    foreach (var thoughtId in imported.Select(a => a.SourceId).Distinct())
                    {
                        RefreshThought(thoughtId);
                    }
                }
                // Raised whenever the request had items, even when every item was skipped and
                // imported is empty.
                RaiseAttachmentsChanged(new AttachmentsChangedEventArgs { ChangeType = AttachmentChange.Added, Attachments = imported });
            }

            // Static event raised for every call that gets this far, after the instance event.
            WelreLioClientBase.ImportCompleted?.Invoke(this, request);
            return ThoughtResult.FromAttachments(imported);
        }

        /// <summary>
        /// Before deleting, each stored File or Folder attachment whose resolved path is an
        /// existing file has its read-only flag cleared and must then be accessible. The first one
        /// that is not aborts with a failure, and nothing is deleted.
        /// </summary>
        public override OperationResult DeleteThought(Guid thoughtId)
        {
            using (AttachmentWatcher.Suspend(null))
            {
                var thought = BrainOperations.GetThought(Brain.Id, thoughtId, Attachment.SourceKind.Thought);
                // A thought that cannot be loaded fails without error text.
                if (thought.IsFailure())
                {
                    return ResultBase<OperationResult>.Failure((List<string>)null);
                }

                foreach (var attachment in thought.Data.Attachments.Where(a => a.Type == AttachmentType.File || a.Type == AttachmentType.ExternalFile || a.Type == AttachmentType.Folder || a.Type == AttachmentType.ExternalFolder).ToList())
                {
                    if (attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.Folder)
                    {
                        var attachmentPath = PathResolver.GetAttachmentPath(attachment);
                        if (File.Exists(attachmentPath))
                        {
                            var fileInfo = new FileInfo(attachmentPath);
                            // Read-only is cleared before the access check, and it stays cleared
                            // even if this call aborts.
                            fileInfo.IsReadOnly = false;
                            if (CheckPath(attachmentPath, false, true) != PathStatus.Accessible)
                            {
                                return ResultBase<OperationResult>.Failure((List<string>)null);
                            }
                        }
                    }
                }

                // The thought and its records are deleted by BrainOperations in one call.
                return BrainOperations.DeleteThoughts(Brain.Id, new List<Guid> { thoughtId });
            }
        }

        /// <summary>
        /// Runs the same checks as DeleteThought for every thought in the list before one batch
        /// delete. A single thought that cannot be loaded, or one inaccessible file, aborts the
        /// whole batch with nothing deleted.
        /// </summary>
        public override OperationResult DeleteThoughts(List<Guid> thoughtIds)
        {
            using (AttachmentWatcher.Suspend(null))
            {
                foreach (var thoughtId in thoughtIds)
                {
                    var thought = BrainOperations.GetThought(Brain.Id, thoughtId, Attachment.SourceKind.Thought);
                    if (thought.IsFailure())
                    {
                        return ResultBase<OperationResult>.Failure((List<string>)null);
                    }

                    foreach (var attachment in thought.Data.Attachments.Where(a => a.Type == AttachmentType.File || a.Type == AttachmentType.ExternalFile || a.Type == AttachmentType.Folder || a.Type == AttachmentType.ExternalFolder).ToList())
                    {
                        if (attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.Folder)
                        {
                            var attachmentPath = PathResolver.GetAttachmentPath(attachment);
                            if (File.Exists(attachmentPath))
                            {
                                var fileInfo = new FileInfo(attachmentPath);
                                fileInfo.IsReadOnly = false;
                                if (CheckPath(attachmentPath, false, true) != PathStatus.Accessible)
                                {
                                    return ResultBase<OperationResult>.Failure((List<string>)null);
                                }
                            }
                        }
                    }
                }

                return BrainOperations.DeleteThoughts(Brain.Id, thoughtIds);
            }
        }

        /// <summary>
        /// Finds the current thought's note attachment, the first one whose Name starts with a
        /// fixed prefix, and keeps _currentNoteAttachment in step with it. When the note changes,
        /// or force is set, the view is refreshed and the previous note is closed by its path. When
        /// the thought no longer has a note, the cached one is cleared and closed.
        /// </summary>
        protected override void UpdateCurrentNote(bool force)
        {
            Attachment closedNote = null;
            Attachment noteAttachment = null;
            if (CurrentNote.ThoughtId.HasValue)
            {
                var thoughtAttachments = BrainOperations.GetThoughtAttachments(Brain.Id, CurrentNote.ThoughtId.Value, Attachment.SourceKind.Thought);

                if (thoughtAttachments.IsSuccess())
                {
                    // Attachments with a null Name count as non-matching.
                    noteAttachment = thoughtAttachments.Data.Attachments.FirstOrDefault(attachment => attachment.Name?.StartsWith(Unscramble("", "bHr¿\u008F$Æº\u0098>«!Ú")) ?? false);
                }
            }

            if (noteAttachment != null)
            {
                // The comparison is by reference, so a freshly loaded instance of the same
                // attachment also counts as a change.
                if (!ReferenceEquals(noteAttachment, _currentNoteAttachment) | force)
                {
                    // The note to close is the cached one; if nothing was cached, it is whatever
                    // GetCurrentNoteAttachment returns before the cache is replaced.
                    closedNote = _currentNoteAttachment ?? GetCurrentNoteAttachment(false, out _);
                    _currentNoteAttachment = noteAttachment;

                    View.RefreshNote(false);
                }
            }
            else if (_currentNoteAttachment != null)
            {
                closedNote = _currentNoteAttachment;
                _currentNoteAttachment = null;

                View.RefreshNote(false);
            }

            // Closing happens after the refresh and uses the resolved path of the old note.
            if (closedNote != null)
            {
                View.CloseNote(PathResolver.GetAttachmentPath(closedNote));
            }
        }

        protected override string GetThoughtFolder(Guid thoughtId)
        {
            return PathResolver.GetThoughtFolder(thoughtId);
        }

        /// <summary>
        /// Searches note text through AttachmentSearch with this client as context; partial results
        /// go to onResults and the final list is returned.
        /// </summary>
        public async Task<List<SearchResult>> SearchNotesAsync(string text, int maxResults, SearchScope scope, Action<List<SearchResult>> onResults, CancellationTokenSource cancellation)
        {
            return (await AttachmentSearch.SearchNotesAsync(text, maxResults, this, onResults, cancellation, scope)).Results;
        }

        /// <summary>
        /// Thought search passes Brain.Info and the given thought ids instead of the client.
        /// </summary>
        public async Task<List<SearchResult>> SearchThoughtsAsync(string text, int maxResults, List<Guid> thoughtIds, SearchScope scope, Action<List<SearchResult>> onResults, CancellationTokenSource cancellation)
        {
            return (await AttachmentSearch.SearchThoughtsAsync(text, maxResults, Brain.Info, thoughtIds, onResults, cancellation, scope)).Results;
        }

        /// <summary>
        /// Shared by all instances and set once with the class's other static fields, before any
        /// instance method can log.
        /// </summary>
        protected static readonly ILogger Logger = LogManager.GetLogger(Unscramble("ùÜÞ\u0080»±¾°Ë¯\u009F\u0093ggd9Z@_XN.8\r$<\r\u00051\u0016îóëíè", ""));
    }
}
