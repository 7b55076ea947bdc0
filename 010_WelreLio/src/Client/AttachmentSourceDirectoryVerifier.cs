/*
 * Reconciles a watched attachment source folder with the attachment records stored for it.
 * OnAttachmentSourceDirectoryChange hands each change event to a SmartBatchesQueue keyed by source
 * location and id, and the queue calls the handler, which scans the folder tree breadth-first and
 * compares what it finds with the stored file and directory markers. Stored markers missing from
 * disk, files whose size or write time moved, and disk entries with no record are sorted into
 * separate lists. These lists are then acted on inside one maintenance context, ending with a
 * directory sync. The registeredURLs set, filled by RegisterURLAsOriginatingFromApp and read by
 * the handler, is shared between them under registeredURLsSyncLock.
 */
using System;
using System.IO;
using System.Linq;
using Ixlerio.Imaging.Thumbnails;
using System.Collections.Generic;

using WelreLio.Utils;
using WelreLio.Data.Sqlite;
using WelreLio.Data;
using WelreLio.Data.Local;
using WelreLio.Data.Model;
using WelreLio.Graphics;
using WelreLio.Utils.Logging;

namespace WelreLio.Client {
    /// <summary>
    /// One instance keeps registeredURLs and encryptedFilesWarningLogged for its whole life, so
    /// what one processed event records affects how later events for any source are handled.
    /// </summary>
    public sealed class AttachmentSourceDirectoryVerifier : IAttachmentSourceDirectoryVerifier {
        /// <summary>
        /// Built once at type initialisation; the logger name is produced by getEncryptedString, so
        /// it exists before any instance is constructed.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.GetDefaultFileAndConsoleLogger(
            getEncryptedString("=\u0018\u0012<÷íúô\u008FëÃßØª¿ü\u0098\u0094\u0093\u008F\u0096\u0094in|msH[G_&\u000E8*:\u0005\u0019\u001B\tûßõå÷ÃÅÖÈ",
                "Nv3qÇó<ÄMSr\u009F"));

        private readonly IBrainDataConnectionManager brainDataConnectionManager;
        private readonly IBrainFilePathResolverFactory brainFilePathResolverFactory;
        private readonly MaintenanceManager maintenanceManager;
        private readonly NewAttachmentManager newAttachmentManager;
        private readonly IClientLogic clientLogic;
        private readonly ClientDataSaver clientDataSaver;
        private readonly IGraphicsManager graphicsManager;

        /// <summary>
        /// Each queued item carries the source id, event type and source exactly as given to
        /// OnAttachmentSourceDirectoryChange, in that order (Item1, Item2, Item3).
        /// </summary>
        private readonly SmartBatchesQueue<Tuple<Guid, NoteAttachment.AttachmentSourceType, AttachmentSource>>
            fileSystemChangeQueue;

        /// <summary>
        /// Guards registeredURLs, which is written by RegisterURLAsOriginatingFromApp and read and
        /// emptied by ProcessFileSystemChange, possibly from different threads.
        /// </summary>
        private object registeredURLsSyncLock = new object();
        /// <summary>
        /// Holds paths already normalised and lower-cased, so lookups match the form
        /// ProcessFileSystemChange computes for stored attachments.
        /// </summary>
        private HashSet<string> registeredURLs = new HashSet<string>();
        /// <summary>
        /// Source ids for which the path-length message has already been shown; no lock guards it,
        /// and nothing in this class removes entries, so the message appears at most once per
        /// source for the life of the instance.
        /// </summary>
        private HashSet<Guid> encryptedFilesWarningLogged = new HashSet<Guid>();

        public AttachmentSourceDirectoryVerifier(IBrainDataConnectionManager brainDataConnectionManager, 
            IBrainFilePathResolverFactory brainFilePathResolverFactory, MaintenanceManager maintenanceManager, NewAttachmentManager newAttachmentManager, 
            IClientLogic clientLogic, ClientDataSaver clientDataSaver, IGraphicsManager graphicsManager) {
            this.brainDataConnectionManager = brainDataConnectionManager;
            this.brainFilePathResolverFactory = brainFilePathResolverFactory;
            this.maintenanceManager = maintenanceManager;
            this.newAttachmentManager = newAttachmentManager;
            this.clientLogic = clientLogic;
            this.clientDataSaver = clientDataSaver;
            this.graphicsManager = graphicsManager;

            // The queue calls FileSystemChangeQueueHandler for each item it releases, so all
            // folder processing starts from here.
            fileSystemChangeQueue = new SmartBatchesQueue<Tuple<Guid, NoteAttachment.AttachmentSourceType, AttachmentSource>>(
                1000, FileSystemChangeQueueHandler, false);
        }

        /// <summary>
        /// Entry point for change events; it does no work itself beyond queuing, so the caller
        /// returns before the folder is scanned.
        /// </summary>
        public void OnAttachmentSourceDirectoryChange(Guid sourceId, NoteAttachment.AttachmentSourceType eventType, AttachmentSource source) {
            // Get a source-specific unique key for this attachment source
            var key = (source.FullLocation.ToString() + sourceId.ToString()); 

            fileSystemChangeQueue.EnqueueItem(key, Tuple.Create(sourceId, eventType, source));
        }

        /// <summary>
        /// Reversible character transform: each character is XORed with a value derived from its
        /// index and the sum of the key's first four characters, so applying it twice with the same
        /// key returns the input, and only those four key characters matter.
        /// </summary>
        private static string getEncryptedString(string st, string key) {
            // The int sum is narrowed to a char; for example, if the four characters sum to 300
            // the secret is 300.
            char secret = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = st.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                // With secret 300, index 0 is XORed with 300 % 255 = 45 and index 1 with 307 % 255
                // = 52; since the mask is 0 to 254, only the low eight bits of each character
                // change.
                chars[i] = (char)(chars[i] ^ ((secret + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Catches every exception from processing so a failure on one item is logged as a warning
        /// with the full exception text instead of escaping into the queue.
        /// </summary>
        private void FileSystemChangeQueueHandler(Tuple<Guid, NoteAttachment.AttachmentSourceType, AttachmentSource> tpl) {
            try {
                ProcessFileSystemChange(tpl);
            } catch (Exception exc) {
                _logger.LogWarning(LogMessage.Create(
                    getEncryptedString("WBB\\H(&(v8\u001C\u0008\u0017\tôîáû¼ÇßÃÑÑ¡í\u0081«\u0086\u0088\u0084\u0092¿ryuxJDUYJ6vs",
                    "Â\u00A0Àù\u0096ã\u0007") + $"{exc}"));
            }
        }

        /// <summary>
        /// Runs the whole reconciliation for one queued event: scan disk, load stored records,
        /// classify, then apply changes in a maintenance context.
        /// </summary>
        private void ProcessFileSystemChange(Tuple<Guid, NoteAttachment.AttachmentSourceType, AttachmentSource> tpl) {
            Guid sourceId = tpl.Item1;
            NoteAttachment.AttachmentSourceType eventType = tpl.Item2;
            AttachmentSource source = tpl.Item3;

            // The resolver is created per source and reused for every absolute path computed
            // below, so stored records and disk paths are resolved the same way.
            IBrainFilePathResolver pathResolver = brainFilePathResolverFactory.CreateBrainFilePathResolver(source);
            string directoryPath;
            // If the source's folder cannot be resolved, the event is dropped without touching any
            // record.
            try {
                directoryPath = pathResolver.GetAbsoluteAttachmentSourceFullLocation(sourceId);
            } catch (Exception) {     // The source does not exist? Just ignore
                return;
            }

            // Absolute paths of candidate files and folders found on disk; matching stored markers
            // are removed from them later, leaving only entries with no record.
            List<string> orgFiles = new List<string>();
            List<string> orgDirs = new List<string>();

            Queue<string> dirQueue = new Queue<string>();
            // When the folder is absent nothing is enumerated, so every stored file or directory
            // marker ends up counted as missing from disk.
            if (Directory.Exists(directoryPath)) {
                dirQueue.Enqueue(directoryPath);
            }

            // Breadth-first walk: each folder dequeued lists its files, then queues its
            // subfolders.
            while (dirQueue.Count > 0) {
                string curDir = dirQueue.Dequeue();
                // Length is measured relative to the root; for a root of 20 characters, a folder
                // path of 171 characters gives 151 and is cut off, along with everything beneath
                // it because its subfolders are never queued.
                if (curDir.Length - directoryPath.Length > 150) {
                    // The folder was added to orgDirs when its parent queued it, so it is taken
                    // back out here to keep it from becoming a new attachment.
                    if (orgDirs.Contains(curDir)) {
                        orgDirs.Remove(curDir);
                    }

                    // The user is told once per source, not once per over-long folder.
                    if (!encryptedFilesWarningLogged.Contains(sourceId)) {
                        string notesPlace = LocalizedText.Get(
                            getEncryptedString("~_2;.18J-\u0013\u0010ìâêÁóâÎÕùË²¬·³\u008F\u008C\u009E\u0083°g`qOMF|XP\"", "Î%jÔ>@\u001E"), 0, false);
                        string up = getEncryptedString(" ¶â¢<?¶í©½ðÁ»¨ÅÓüâý\u00A0Ý¯¼¾´Â\u0099¬\u0089íèÝðÒÌá", "þÙÒ¯Í¿");
                        string up2 = 150.ToString(getEncryptedString("G ", "\u009801\u000F"));
                        clientDataSaver.InformUser(notesPlace, 
                            LocalizedText.Get(up, new [] { up2 }) + getEncryptedString("Þ", "1å~?¶\u000F") + curDir);
                        encryptedFilesWarningLogged.Add(sourceId);
                    }
                    continue;
                }

                foreach (string filePath in Directory.EnumerateFiles(curDir)) {
                    string fileName = System.IO.Path.GetFileName(filePath);

                    // Skips names starting with '.', '~' or '$' and names ending in one fixed
                    // suffix; skipped files never become attachments and never match a stored
                    // marker.
                    if (!String.IsNullOrEmpty(fileName) && fileName[0] != '.' 
                        && fileName[0] != '~' && fileName[0] != '$'
                        && !fileName.EndsWith(getEncryptedString("ýþuÝ\u009DãðùÝÙ\u007F", "­¦ÐÇ°"))) {
                        orgFiles.Add(filePath);
                    }
                }

                foreach (string curSubDir in Directory.EnumerateDirectories(curDir)) {
                    // Folders whose names start with '.' are neither recorded nor walked, so their
                    // contents are ignored too.
                    if (System.IO.Path.GetFileName(curSubDir)[0] != '.') {
                        orgDirs.Add(curSubDir);
                        dirQueue.Enqueue(curSubDir);
                    }
                }
            }

            // Stays 0 when the source has no stored attachments, so new items then get position
            // -1.
            double lowestPosition = 0;
            List<NoteAttachment> previousAttachments;
            IEnumerable<NoteAttachment> dirMarkersAttachments;
            bool parentNoteFileExists;
            // Stored records are read in one short-lived context that is disposed before any disk
            // changes are made.
            using (IBrainDataContext context = brainDataConnectionManager.CreateNewBrainDataContextAllowingNoCache(source)) {
                previousAttachments = context.GetAttachmentsInSource(sourceId);
                if (previousAttachments.Count > 0) { lowestPosition = previousAttachments.Min(att => att.Position); }
                // Deferred query, but over the already loaded list, so enumerating it after the
                // context closes needs no database access.
                dirMarkersAttachments = previousAttachments.Where(
                    att => att.Type == AttachmentType.FileForTitle || att.Type == AttachmentType.DirectoryForTitle 
                    || att.Type == AttachmentType.NestedFile || att.Type == AttachmentType.NestedDirectory);
                // Only one parent note file is allowed; this flag makes later candidates for it be
                // skipped.
                parentNoteFileExists = previousAttachments.Any(att => att.Type == AttachmentType.ParentNoteFile);
            }

            // For example, a minimum stored position of 3 gives new items position 2, placing them
            // ahead of every existing one.
            lowestPosition--;  // To put new attachments before all others

            List<NoteAttachment> preservedAttachments = new List<NoteAttachment>();
            List<NoteAttachment> changedDirMarkers = new List<NoteAttachment>();
            List<NoteAttachment> newAttachments = new List<NoteAttachment>();
            List<NoteAttachment> changedAttachments = new List<NoteAttachment>();
            // Each stored marker is matched against disk ignoring case and Unicode normalisation
            // form; a match is removed from the disk list, and a marker with no match goes into
            // preservedAttachments, which therefore holds records whose file or folder is gone.
            foreach (NoteAttachment prevAttachment in dirMarkersAttachments) {
                string attachmentAbsPath = pathResolver.GetAbsoluteAttachmentFullLocation(prevAttachment); 
                string lwAttachmentAbsPath = attachmentAbsPath.Normalize().ToLower();

                if (prevAttachment.Type == AttachmentType.FileForTitle || prevAttachment.Type == AttachmentType.NestedFile) {
                    if (orgFiles.RemoveAll(path => path.Normalize().ToLower() == lwAttachmentAbsPath) == 0) {
                        preservedAttachments.Add(prevAttachment);
                    } else if (source.IsUpdate) {
                        DateTime? originalModTime = prevAttachment.FileModificationDateTime;
                        // With no stored write time there is nothing to compare, so the file is
                        // treated as changed.
                        if (!originalModTime.HasValue) {
                            changedAttachments.Add(prevAttachment);
                            continue;
                        }
                        FileInfo fileInfo = new FileInfo(attachmentAbsPath);
                        TimeSpan modDiff = fileInfo.LastWriteTimeUtc - originalModTime.Value;
                        // Try to resist rounding off errors
                        if (modDiff.TotalSeconds > 1 || fileInfo.Length != prevAttachment.DataLength) {
                            changedAttachments.Add(prevAttachment);
                        }
                    }
                } else if (prevAttachment.Type == AttachmentType.DirectoryForTitle || prevAttachment.Type == AttachmentType.NestedDirectory) {
                    if (orgDirs.RemoveAll(path => path.Normalize().ToLower() == lwAttachmentAbsPath) == 0) {
                        preservedAttachments.Add(prevAttachment);
                    }
                }
            }

            // Whatever remains in orgFiles had no stored record and becomes a new attachment
            // unless skipped below.
            foreach (string path in orgFiles) {
                // Catches long paths from long file names in folders that passed the folder check;
                // the user is told, but the file is still processed.
                if (path.Length - directoryPath.Length > 150 && !encryptedFilesWarningLogged.Contains(sourceId)) {
                    string notesPlace = LocalizedText.Get(
                        getEncryptedString("êì°ßãÀÜÏÍ\u008C^KONGTK,:<GN(+2!4L\"R\u001Aò\u0656©º.7=9ú", ">NMOLH\\.;KYJ"), 0, false);
                    string up = getEncryptedString("g[BXLk\n:6\u0004.\0\u001A\u0019áùÜøÍÂÝðÄ\u00A0¯´¼\u0092\u0087\u0095", "!þ\u000Bö~H9Jfú¿");
                    string up2 = 150.ToString(getEncryptedString("V/", "ÁD°a\u0080×öÐo1"));
                    clientDataSaver.InformUser(notesPlace,
                        LocalizedText.Get(up, new[] { up2 }) + getEncryptedString("o", "~ã\u0085}ê\u000F") + path);
                    encryptedFilesWarningLogged.Add(sourceId);
                }

                // The +1 drops the separator after the root, giving the path relative to the
                // source folder.
                string shortPath = path.Substring(directoryPath.Length + 1);
                FileInfo fileInfo = new FileInfo(path);
                string title = shortPath;
                AttachmentType type = AttachmentType.FileForTitle;
                string storageFileName = fileInfo.Name;
                string validFileName = FilePathUniquenessHelper.GetValidFileName(fileInfo.Name, false, true);
                // A relative path that differs from the bare name means the file sits in a
                // subfolder, so it becomes a nested file titled with forward slashes.
                if (fileInfo.Name != shortPath) {
                    if (Path.DirectorySeparatorChar == '\\') { title = title.Replace('\\', '/'); }
                    type = AttachmentType.NestedFile;
                
                    // Files under the embedded-parent folder are skipped unless the path is
                    // exactly that folder plus the parent note file name and no parent note file
                    // is stored yet; that single file becomes the parent note file.
                    if (title.StartsWith(Constants.EmbeddedParentMarker + getEncryptedString("\u0082", "åÕ2¿Óâ²)a@Æ"), 
                        StringComparison.InvariantCultureIgnoreCase)) {

                        if (parentNoteFileExists || !title.Equals(Constants.EmbeddedParentMarker + getEncryptedString("\u0086", "\u0001ífTìJ\u0083öìÍ~êã")
                            + Constants.GetNoteFileName(NoteType.Parent), StringComparison.InvariantCultureIgnoreCase)) {
                            continue;
                        }
                        type = AttachmentType.ParentNoteFile;
                        title = Constants.GetNoteFileName(NoteType.Parent);
                    }
                } else if (validFileName != fileInfo.Name) {
                    // Here title equals the file name, so the replacement yields just the valid
                    // name.
                    string expectedPath = title.Replace(fileInfo.Name, validFileName);
                    string tfn = Path.Combine(directoryPath, title);
                    string sfn = Path.Combine(directoryPath, expectedPath);
                    _logger.LogWarning(LogMessage.Create(getEncryptedString("\"ÎØÎÅÐñ\u0091^_e_JR@5\u00123 oº·KP\0&\u0010ð÷Þó¾ÐÖùÙùðúåãõëìâêéÙ.? ;\u001C", "Ñ\u0084ÜüÎ{MvÄ\u0019\u0014v¤") + tfn
                        + getEncryptedString("ÏÏ\u0082\u0092%+", "\u0089¸XNíwÔF´n\u0084") + sfn + getEncryptedString("ÇÉ", "auÇB\u00A0")));

                    try {
                        File.Move(tfn, sfn);
                        continue;
                    } catch (IOException) {
                        _logger.LogError(LogMessage.Create(
                            getEncryptedString("£\u008D\u009A\u0096gm0cq\u0005A\\L$h)?1\u0001KU", "\u0011:¶ã\u00819cæJ~6\u0080\"")
                            + tfn + getEncryptedString("lr-\u000FGI", "?y\u0014VéÁ£") + sfn + getEncryptedString("ëý", ";&Hµ`")));
                        continue;
                    } finally {
                        clientDataSaver.ShowNotification(UserNotification.Create(LocalizedText.Get(
                            getEncryptedString("2\u001CðêÛ÷ÔÂÉÇÕ·³ÿ\u0099©\u0089\u0084\u0090®myp~zeEUI#*$2,\u0016", "´I¦Ñ÷Ù°\u00A07<2®"), new[] { validFileName }),
                            UserNotification.NotificationKind.Info, NotificationPriority.Normal));
                    }
                }

                // Records keep the on-disk file name for storage and the relative path as title,
                // along with size, write time and the shared front position.
                NoteAttachment newFileAttachment = new NoteAttachment(source.BrainId, sourceId, eventType,
                    storageFileName, title, fileInfo.Length, fileInfo.LastWriteTimeUtc, type, lowestPosition);
                if (type == AttachmentType.ParentNoteFile) {
                    newFileAttachment.NoteType = NoteType.Nested;
                }

                newAttachments.Add(newFileAttachment);
            }

            // Remaining folders with no record become directory markers, except the
            // embedded-parent folder itself at the top level.
            foreach (string dirPath in orgDirs) {
                string shortPath = dirPath.Substring(directoryPath.Length + 1);
                if (!shortPath.Equals(Constants.EmbeddedParentMarker,
                    StringComparison.InvariantCultureIgnoreCase)) {

                    DirectoryInfo dirInfo = new DirectoryInfo(dirPath);
                    string title = shortPath;
                    AttachmentType type;
                    if (dirInfo.Name == shortPath) {
                        type = AttachmentType.DirectoryForTitle;
                    } else {
                        type = AttachmentType.NestedDirectory;
                        if (System.IO.Path.DirectorySeparatorChar == '\\') { title = title.Replace('\\', '/'); }
                    }

                    // Folder markers carry no size and no write time, so later update checks never
                    // apply to them.
                    NoteAttachment afcTemplate = new NoteAttachment(source.BrainId, sourceId, eventType,
                        dirInfo.Name, title, 0, null, type, lowestPosition);
                    newAttachments.Add(afcTemplate);
                }
            }

            // Events without a type take their type from whichever watch source exists for this
            // id, file watch taking precedence over folder watch.
            if (newAttachments.Count > 0 && eventType == NoteAttachment.AttachmentSourceType.None) {
                NoteAttachment.AttachmentSourceType sourceType;
                if (newAttachmentManager.GetFileWatchSource(source, sourceId).HasValue()) {
                    sourceType = NoteAttachment.AttachmentSourceType.File;
                } else if (newAttachmentManager.GetFolderWatchSource(source, sourceId).HasValue()) {
                    sourceType = NoteAttachment.AttachmentSourceType.Folder;
                } else {
                    _logger.LogWarning(LogMessage.Create(
                        getEncryptedString("¥\u0082\u0081\u0097g*\u007Fwk\u0006A[X#=5w?E\u0018\u001B\u0015ôïçâ½ËÙ\u0092Õ©©¥õ«\u008A\u009E\u0099Øic.n,^\u0004\u0011YK2,73\u000F\u000C\u001E\u0003\rÑãÒþÅ\u0086ìÙÈª¿èù\u009BÖ\u0093ÛÜBb`jT\u0007OAH\")95:\u0008\u0019N[ùºí·Þ\u0085×\u0081Çï", "÷öüÕåýéÍ¢ßÍé"), 
                        sourceId, newAttachments.Count, newAttachments[0].Location, newAttachments[0].Name));
                    // With no watch source, the event ends here: no missing marker is deleted, no
                    // changed file is updated and no new item is handled.
                    return;
                }

                foreach (NoteAttachment afc in newAttachments) {
                    afc.SourceType = sourceType;
                }
            }

            // The lock spans both the pruning and the lookups so a path registered concurrently
            // cannot be consumed halfway through.
            lock (registeredURLsSyncLock) {
                // Drops missing markers that sit inside another missing folder marker, so only the
                // outermost one of a removed tree is handled.
                OrganizeChangedDirMarkers(pathResolver, preservedAttachments);
                foreach (NoteAttachment afc in preservedAttachments) {
                    string afcNURL = pathResolver.GetAbsoluteAttachmentFullLocation(afc).Normalize().ToLower(); 
                    // A missing marker whose path the app registered is deleted, and its
                    // registration is consumed so it applies only once.
                    if (registeredURLs.Contains(afcNURL)) {
                        registeredURLs.Remove(afcNURL);
                        changedDirMarkers.Add(afc);
                    } else if (afc.Type == AttachmentType.DirectoryForTitle || afc.Type == AttachmentType.NestedDirectory) {
                        // A missing folder marker created less than a minute ago is deleted even
                        // without a registration.
                        TimeSpan dur = DateTime.UtcNow - afc.CreationDateTime;
                        if (dur.TotalMinutes < 1) {
                            changedDirMarkers.Add(afc);
                        }
                    }
                }
            }

            // Nothing to delete, create or update, so no maintenance context is opened.
            if (changedDirMarkers.Count == 0 && newAttachments.Count == 0 && changedAttachments.Count == 0) {
                return;
            }

            // All record changes for this event share this context, and SyncDirectoryAttachments
            // runs only after every list has been handled.
            using (MaintenanceContext cntx = maintenanceManager.CreateMaintenanceContext(source)) {
                foreach (NoteAttachment afc in changedDirMarkers) {
                    // The modification lock and user message follow only a successful delete.
                    if (newAttachmentManager.DeleteAttachment(cntx, afc.Id, false).IsSuccess()) {
                        clientLogic.RegisterAttachmentModificationLock(source.FullLocation, source.BrainId, afc.Id);
                        string fullPath = pathResolver.GetAbsoluteAttachmentFullLocation(afc);
                        clientDataSaver.InformUser(
                            LocalizedText.Get(getEncryptedString("¥\u008A\u0085\u008Edkv4tFNCI,$ 0\u001A\u0002\n3\u0015ïïÕýóÃÙÑ", "\u0007nb\u0011ô\u008FÍ^MnÆ¤L."), 0, false),
                            LocalizedText.Get(getEncryptedString("ÈÍ¡ë£ê9;.\u000B\u0003\u0006\u000F\f\u0004\u000B\u0012xCQ__\u000E\u0002\u0002\u0010\u000f\u000e8@u\u000eúñ×þÿÇÔÖ", "j­\u00ABÝ\u008E¼dÓ\u0097\u0093\u0097\u008A\u0098\u009D\u0099\u008A\u008D\u0083"), 1, new [] { 
                                fullPath })); 
                    }
                }

                // While the folder is still watched, new items are not stored as records; files
                // are moved to the desktop, folders are passed to applyAttachmentTo, and the
                // attachments view is refreshed.
                if (!source.WillNotWatchFolderAfterStartup && newAttachments.Count > 0) {
                    foreach (NoteAttachment newAFC in newAttachments) {
                        string append = pathResolver.GetAbsoluteAttachmentFullLocation(newAFC);
                        if (newAFC.Type == AttachmentType.FileForTitle || newAFC.Type == AttachmentType.NestedFile) {
                            applyAttachmentToDesktop(append);
                        } else if (newAFC.Type == AttachmentType.DirectoryForTitle || newAFC.Type == AttachmentType.NestedDirectory) {
                            applyAttachmentTo(append);
                        }
                    }
                    clientDataSaver.RequestRefresh(RefreshScope.Attachments);
                } else {
                    // Otherwise each new item is created as a record, and on success the same move
                    // to the desktop or applyAttachmentTo follows.
                    foreach (NoteAttachment newAFC in newAttachments) {
                        var result = newAttachmentManager.CreateAttachment(cntx, newAFC, false, null, true, "");
                        if (result.IsSuccess()) {
                            string append = pathResolver.GetAbsoluteAttachmentFullLocation(newAFC);
                            clientDataSaver.InformUser(
                                LocalizedText.Get(getEncryptedString("þÙÈÅ¿Ö×Þß\u008B}r\u007F}u|kafgyy\u001C%(&0.dNL\u0018\u0010\u0010\u0011û®Ô¡Ì²¨¸§", "¡½ÜÏÐ\u008D\u0080ÐÖ½Ø"), 0, false),
                                LocalizedText.Get(getEncryptedString("$\u0015\u0004\räëö´ôÆÎÃÉ¬¤\u00A0°\u009A\u0082\u008A³\u0095hnQqAIIP", "FÚ=\u000B3¸ª"), 1, new [] { append }));
                            if (newAFC.Type == AttachmentType.FileForTitle || newAFC.Type == AttachmentType.NestedFile) {
                                applyAttachmentToDesktop(append);
                            } else if (newAFC.Type == AttachmentType.DirectoryForTitle || newAFC.Type == AttachmentType.NestedDirectory) {
                                applyAttachmentTo(append);
                            }
                        } else if (result.HasInvalidName()) {
                            string invalidPath = pathResolver.GetAbsoluteAttachmentFullLocation(newAFC);
                            // Only names over 150 characters get the shortening offer; other
                            // invalid names are logged with the first error and reported to the
                            // user.
                            if (newAFC.Name.Length > 150) {
                                string[] options = new string[] {
                                    LocalizedText.Get(getEncryptedString("", ""), 0, false),
                                    LocalizedText.Get(getEncryptedString("¢\u0092\u009A\u0081\u0093j%VvnHZtH7+20", ""), 0, false) };
                                string questionTitle = LocalizedText.Get(
                                    getEncryptedString("æ×Ê³¦©°ò¥\u008B\u0098\u0094ecZz]GNpLK'.<6\u0007\u0007\u00049\u001FèéÇõÎäÀØÚ", "»è\u0092tY\nÐ\u009A"), 0, false);
                                string questionFormat = getEncryptedString("gTKL'*1u$\u0008\u0019\u001B\u001BáØüÛÅÌîÂÉ¥¨º´\u0085\u0089\u009A»\u009DinFvOkA[[", "");
                                string[] questionArgs = new string[] {
                                    newAFC.Name, 150.ToString(getEncryptedString("Ä¡", "\u001A¢!¬TH\\,O3¢\u0016-")) };
                                // Shortening happens only if the user picks the first option.
                                if (clientDataSaver.AskUser(questionTitle, LocalizedText.Get(questionFormat, 1, questionArgs), options) == options[0]) {
                                    string extension = System.IO.Path.GetExtension(invalidPath);
                                    string parentDir = System.IO.Path.GetDirectoryName(invalidPath);
                                    string shortenedName;
                                    if (extension != null && extension.Length > 0) {
                                        // The extension is kept: a 160-character name ending in
                                        // ".txt" becomes its first 146 characters plus ".txt", 150
                                        // in total.
                                        shortenedName = newAFC.Name.Substring(0, 150 - extension.Length) + extension;
                                    } else {
                                        shortenedName = newAFC.Name.Substring(0, 150);
                                    }
                                    string shortenedPath = System.IO.Path.Combine(parentDir, shortenedName);
                                    // The renamed entry is a file or a folder depending on what
                                    // exists at the old path; if neither exists, nothing is moved.
                                    if (File.Exists(invalidPath)) {
                                        File.Move(invalidPath, shortenedPath);
                                    } else if (Directory.Exists(invalidPath)) {
                                        Directory.Move(invalidPath, shortenedPath);
                                    }
                                }
                            } else {
                                _logger.LogError(LogMessage.Create(getEncryptedString(";åâþüÄ\u0087ÚÚ\u009C¢¾¥¹¼\u008EÍ", "") + invalidPath
                                    + getEncryptedString(">~0;?%dE", "\u0099ÙðÏÕ~%\\\u000C;ø_m\n\u0098") + result.Errors[0]));
                                clientDataSaver.InformUser(
                                    LocalizedText.Get(getEncryptedString("ÙþÑÚÑÐÛë\u008A²³\u008D\u008D\u008B¢\u0092Dhw[U\\NUU).<-", ""), 0, false),
                                    LocalizedText.Get(getEncryptedString("", "ff;ÕLâ\u0018eÑ\u0002\u0086åê"), 1, new [] { newAFC.Name, result.Errors[0] }));
                            }
                        }
                    }
                }

                // Changed files get their stored write time and size refreshed from disk before
                // any move.
                foreach (NoteAttachment changedAFC in changedAttachments) {
                    string changedPath = pathResolver.GetAbsoluteAttachmentFullLocation(changedAFC);
                    FileInfo changedFileInfo = new FileInfo(changedPath);
                    if (newAttachmentManager.UpdateAttachmentFileInfo(cntx, changedAFC.Id, changedFileInfo.LastWriteTimeUtc, changedFileInfo.Length).IsSuccess()) {
                        clientLogic.RegisterAttachmentModificationLock(source.FullLocation, source.BrainId, changedAFC.Id);
                        string movedPath = null;
                        if (changedAFC.Type == AttachmentType.FileForTitle || changedAFC.Type == AttachmentType.NestedFile) {
                            movedPath = applyAttachmentToDesktop(changedPath);
                        } else if (changedAFC.Type == AttachmentType.DirectoryForTitle || changedAFC.Type == AttachmentType.NestedDirectory) {
                            movedPath = applyAttachmentTo(changedPath);
                        }
                        // A null result means nothing was moved, so the stored location is left as
                        // it was.
                        if (movedPath != null) {
                            newAttachmentManager.UpdateAttachmentLocation(cntx, changedAFC.Id, movedPath);
                        }
                        clientDataSaver.InformUser(
                            LocalizedText.Get(getEncryptedString("ÝòíÖÍÔßï\u009D¡·¨\u0090\u0083\u009D\u008Bhrjr[MGWz(& 29", "i)7Æ£\u009F\u00A0\u009BdÕ_!Ï\u009D"), 0, false),
                            LocalizedText.Get(getEncryptedString("", "Ø=/\u0010¨C\u0098þ3"), 1, new [] { changedPath }));
                    } else {
                        // When the update fails, image files shown as file or image attachments
                        // have their cached image and thumbnail dropped.
                        string extension = System.IO.Path.GetExtension(changedPath).ToLower();
                        if (NewAttachmentManager.ImageExtensions.Contains(extension)) {
                            if (changedAFC.Type == AttachmentType.FileForTitle || changedAFC.Type == AttachmentType.ImageForTitle) {
                                graphicsManager.ImageCache.Invalidate(changedPath);
                                ThumbnailFiles.DeleteThumbnail(changedPath, null);
                            }
                        }
                    }
                }

                cntx.SyncDirectoryAttachments();
            }
        }

        /// <summary>
        /// Moves a file onto the user's desktop under its own name, or a unique variant if that
        /// name is taken, and returns the new path; any failure is shown to the user with the
        /// exception message and yields null.
        /// </summary>
        private string applyAttachmentToDesktop(string attachmentFullPath) {
            string fileName = System.IO.Path.GetFileName(attachmentFullPath);
            string newPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);
            if (File.Exists(newPath)) {
                newPath = FilePathUniquenessHelper.GetUniqueNameForFileOrDir(newPath);
            }

            try {
                File.Move(attachmentFullPath, newPath);
                return newPath;
            } catch (Exception exc) {
                clientDataSaver.InformUser(LocalizedText.Get(getEncryptedString("×óÏÚËÕËÇ", "}¸áÉÈ¹ý"), 0, false), exc.Message);
                return null;
            }
        }

        private string applyAttachmentTo(string attachmentFullPath) {
            return null;
        }

        /// <summary>
        /// Marks a path as one the app itself is about to change; the next scan that finds a stored
        /// marker for it missing deletes that record and consumes the mark.
        /// </summary>
        internal void RegisterURLAsOriginatingFromApp(string url) {
            lock (registeredURLsSyncLock) {
                // Normalised and lower-cased the same way ProcessFileSystemChange builds its
                // lookup keys, so the two forms match.
                registeredURLs.Add(url.Normalize().ToLower());
            }
        }

        /// <summary>
        /// Removes, in place, every entry lying inside a folder entry of the same list; the caller
        /// sees the result through its own list.
        /// </summary>
        private void OrganizeChangedDirMarkers(IBrainFilePathResolver pathResolver, 
            List<NoteAttachment> changedDirMarkers) {

            // With zero or one entry nothing can be nested.
            if (changedDirMarkers.Count <= 1) { return; }

            List<Tuple<string, NoteAttachment>> strPathsWithAttachments = new List<Tuple<string, NoteAttachment>>();
            List<NoteAttachment> modifiedChangedMarkers = new List<NoteAttachment>();

            foreach (NoteAttachment attachment in changedDirMarkers) {
                string path = pathResolver.GetAbsoluteAttachmentFullLocation(attachment).Normalize().ToLower();
                strPathsWithAttachments.Add(new Tuple<string, NoteAttachment>(
                    path + System.IO.Path.DirectorySeparatorChar, attachment));
            }
            // After sorting, entries under a folder follow it; for example "c:\a\", "c:\a\b\",
            // "c:\a\b\f.txt\", "c:\ab\" drops the middle two and keeps "c:\ab\".
            strPathsWithAttachments.Sort((t1, t2) => t1.Item1.CompareTo(t2.Item1));

            for (int i = 0; i < strPathsWithAttachments.Count; ++i) {
                if (strPathsWithAttachments[i].Item2.Type == AttachmentType.DirectoryForTitle ||
                        strPathsWithAttachments[i].Item2.Type == AttachmentType.NestedDirectory) {

                    var dirCachedPath = strPathsWithAttachments[i];
                    int j = i + 1;
                    for (; j < strPathsWithAttachments.Count; ++j) {
                        // The scan stops at the first entry outside the folder's prefix, relying
                        // on the sort to keep descendants together.
                        if (!strPathsWithAttachments[j].Item1.StartsWith(dirCachedPath.Item1)) {
                            break;
                        }
                        modifiedChangedMarkers.Add(strPathsWithAttachments[j].Item2);
                    }
                    // Jumps past the descendants just collected, so a nested folder is not scanned
                    // again; its contents already fell under its ancestor.
                    i = j - 1;      // Fix to work with loop increment
                }
            }

            changedDirMarkers.RemoveAll((arg) => modifiedChangedMarkers.Contains(arg));
        }
    }
}
