/*
 * Reconciles the attachment entries stored for one source of a brain with the files and folders
 * found under that source's folder on disk. VerifySourceDirectory only queues a request; the queue
 * later calls ProcessQueuedSource, which runs VerifySource. VerifySource walks the folder tree,
 * matches disk items to stored entries by normalized lowercase path, and sorts the entries into
 * missing, changed and new. Deletions, additions and updates then go through the attachment
 * manager in one write session. Missing entries are deleted only if RegisterDeletedPath named
 * their path or they are folders created under a minute ago; _syncRoot guards that shared path
 * set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x;
using WelreLio.__xxx___xxxx_xxx_xxxx_xx;
using AttachmentEntry = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____;
using AttachmentSourceType = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__;
using AttachmentKind = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x;
using NoteFormat = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_x_____xxx___x_____x;
using AttachmentNotice = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xx___xxx_x___x__;
using BrainDescriptor = WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_;
using AttachmentManager = WelreLio._xx_xx_x___xxx_x_xx__.__xx_x_x_x_xx_____x__xx;
using UserNotifier = WelreLio._xx_xx_x___xxx_x_xx__.___xx__xx_xxx_x___;
using TextResources = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_;
using UserNotification = WelreLio._xx_xx_x___xxx_x_xx__.____xxx_x_xxx__xx_x_x__;
using NotificationKind = WelreLio._xx_xx_x___xxx_x_xx__.____xxx_x_xxx__xx_x_x__._x__xx_xxx_xxxx__xxxxxxx;
using NotificationLevel = WelreLio._xx_xx_x___xxx_x_xx__._xx_xxx____x_x______xx_x;
using WriteSession = WelreLio._xx_xx_x___xxx_x_xx__.__x__xxx_x__xxxx___x___x;
using ReadConnection = WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__._x_xx___x_xx__x_xxx___xx;
using FilePathResolver = WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.__x___x_____xxx__x___x_x;
using AttachmentPaths = WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.__x__xx_xx___x_x_xxx_x;
using AttachmentResult = WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx;
using FileNameUtility = WelreLio._xx_xx__xx__xxxxx_x_xx__._xx____xx_xx__x_x__x_;
using LogFormat = WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__;
using LogFactory = WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._xx_x_xxx_x_xxx_x__x_x_x;
using VerificationRequest = System.Tuple<System.Guid, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__, WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_>;
using VerificationQueue = WelreLio._xx_xx__xx__xxxxx_x_xx__._xx__x_xx______xxx___x_x<System.Tuple<System.Guid, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__, WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_>>;

namespace WelreLio._x____xx_x__x_____x__ {
    /// <summary>
    /// Holds no per-run state except the registered deleted paths and the set of sources already
    /// warned about long paths, both kept for the life of the instance.
    /// </summary>
    public sealed class AttachmentSourceDirectoryVerifier : IAttachmentSourceDirectoryVerifier {
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        private readonly __x__xx___x__x_x_xx__x_x _writeSessionFactory;
        private readonly AttachmentManager _attachmentManager;
        private readonly IClientLogic _clientLogic;
        private readonly UserNotifier _userNotifier;
        private readonly IGraphicsManager _graphicsManager;
        /// <summary>
        /// Verification requests keyed by string; the queue calls ProcessQueuedSource for each
        /// request it releases.
        /// </summary>
        private readonly VerificationQueue _verificationQueue;
        /// <summary>
        /// Lock object guarding _deletedPaths, which both RegisterDeletedPath and the deletion
        /// decision in VerifySource read and change.
        /// </summary>
        private object _syncRoot = new object();
        /// <summary>
        /// Normalized, lowercased full paths that RegisterDeletedPath marks for deletion; a path is
        /// removed again once a missing entry with that path has been scheduled for deletion.
        /// </summary>
        private HashSet<string> _deletedPaths = new HashSet<string>();
        /// <summary>
        /// Limits the long-path warning to at most one per source id for the life of this instance,
        /// across the folder walk and the new-file loop.
        /// </summary>
        private HashSet<Guid> _sourcesWarnedAboutLongPaths = new HashSet<Guid>();
        public AttachmentSourceDirectoryVerifier(IBrainDataConnectionManager connectionManager, IBrainFilePathResolverFactory filePathResolverFactory, __x__xx___x__x_x_xx__x_x writeSessionFactory, AttachmentManager attachmentManager, IClientLogic clientLogic, UserNotifier userNotifier, IGraphicsManager graphicsManager) {
            _connectionManager = connectionManager;
            _filePathResolverFactory = filePathResolverFactory;
            _writeSessionFactory = writeSessionFactory;
            _attachmentManager = attachmentManager;
            _clientLogic = clientLogic;
            _userNotifier = userNotifier;
            _graphicsManager = graphicsManager;
            // Binds the queue to ProcessQueuedSource, so queued requests are verified on the
            // queue's schedule rather than on the caller's thread.
            _verificationQueue = new VerificationQueue(1000, this.ProcessQueuedSource, false);
        }

        /// <summary>
        /// The queue key joins a value read from the brain with the source id, so two requests for
        /// the same source of the same brain carry the same key.
        /// </summary>
        public void VerifySourceDirectory(Guid sourceId, AttachmentSourceType sourceType, BrainDescriptor brain) {
            string key = brain._x__xx_xxxx__x_xx__x___.ToString() + sourceId.ToString();
            this._verificationQueue.__xx_____xxxxx__x_x_xx__(key, new VerificationRequest(sourceId, sourceType, brain));
        }

        /// <summary>
        /// Catches every exception so that a failing verification is logged and cannot escape the
        /// queue callback.
        /// </summary>
        private void ProcessQueuedSource(VerificationRequest request) {
            try {
                this.VerifySource(request);
            } catch (Exception exception) {
                Log._x_x__xxx_x_xxx_____xxxx(LogFormat.___xx_xxxx_xxx_xx___x_x(String.Concat(Decode("\r,<6\u0012\u000E\0\u0012\\æòòýïÒÄÛÕâ\u00AD¥¥·\u008B\u008BÓ¯rmqc{dXG[\" \"33\u0010\u0018HY", ""), $"{exception}")));
            }
        }
        private void VerifySource(VerificationRequest request) {
            Guid sourceId = request.Item1;
            AttachmentSourceType sourceType = request.Item2;
            BrainDescriptor brain = request.Item3;
            // Paths of the source root and of every entry come from a resolver created for this
            // brain.
            FilePathResolver resolver = this._filePathResolverFactory._x_xxx___xxxxx_____xxxx_(brain);
            string sourceRoot;
            try {
                // If the source root cannot be resolved, the request is dropped without logging or
                // notifying.
                sourceRoot = resolver.__xxx__xx__xxxx_x_xxxxx_(sourceId);
            } catch (Exception) {
                return;
            }
            List<string> unmatchedFiles = new List<string>();
            List<string> unmatchedFolders = new List<string>();
            resolver._xxx_xxxxx_x__x___x_x_x(sourceId).ToLower();
            Queue<string> pendingFolders = new Queue<string>();
            // When the root folder does not exist the walk below finds nothing, so every stored
            // file and folder entry of the source is then treated as missing.
            if (Directory.Exists(sourceRoot)) {
                pendingFolders.Enqueue(sourceRoot);
            }
            // Breadth-first walk: each dequeued folder adds its files to unmatchedFiles and its
            // subfolders to both unmatchedFolders and the queue.
            while (pendingFolders.Count > 0) {
                string folder = pendingFolders.Dequeue();
                // Folders whose path is more than 150 characters longer than the root are not
                // enumerated. Example: with a root of 20 characters, a folder path of 171
                // characters (151 extra) is skipped. The parent already added that folder to
                // unmatchedFolders, so it is taken out again and gets no entry.
                if (folder.Length - sourceRoot.Length > 150) {
                    if (unmatchedFolders.Contains(folder)) {
                        unmatchedFolders.Remove(folder);
                    }
                    if (!this._sourcesWarnedAboutLongPaths.Contains(sourceId)) {
                        this._userNotifier.__xxx__xxx_x_____xxxxx__(TextResources.GetText(Decode("ÝòíÖÍÔßï\u008E®¿±\u0081\u008F¦\u0096@lkWiPJQQ-\" !\u0012\u0002\u0007\u0014,\u0010éÁûõÅ", ""), 0, false), TextResources.GetText(Decode("", "\u0084#Pq`0"), new string[] { 150.ToString(Decode("\u0007`", "")) }) + Decode("\u0015", "\rrÎÐ³°È|Pr") + folder);
                        this._sourcesWarnedAboutLongPaths.Add(sourceId);
                    }
                    continue;
                }
                // Skips files whose names start with '.', '~' or '$', or end with one fixed
                // suffix; everything else is a candidate for matching or for a new entry.
                foreach (string file in Directory.EnumerateFiles(folder)) {
                    string fileName = Path.GetFileName(file);
                    if (!String.IsNullOrEmpty(fileName) && fileName[0] != '.' && fileName[0] != '~' && fileName[0] != '$' && !fileName.EndsWith(Decode("SÍìüöÒÂ", ";Yµ3¯bXfñZº"))) {
                        unmatchedFiles.Add(file);
                    }
                }
                foreach (string subfolder in Directory.EnumerateDirectories(folder)) {
                    // Subfolders whose names start with '.' are neither recorded nor descended
                    // into.
                    if (Path.GetFileName(subfolder)[0] != '.') {
                        unmatchedFolders.Add(subfolder);
                        pendingFolders.Enqueue(subfolder);
                    }
                }
            }
            // New entries get a position one below the lowest stored position. Example: stored
            // positions 3, 5 and 7 give 2; with no stored entries the start value 0 becomes -1.
            double position = 0;
            List<AttachmentEntry> entries;
            IEnumerable<AttachmentEntry> fileSystemEntries;
            bool hasVersionedFolder;
            // The stored entries are read into a list before the connection is disposed, so the
            // filtered sequence can still be enumerated after the using block.
            using (ReadConnection connection = this._connectionManager.___x__x__xxxxx_xxx_x_x__(brain)) {
                entries = connection._xxxx_xx_xxx_x____x__(sourceId);
                if (entries.Count > 0) {
                    position = entries.Min((AttachmentEntry entry) => entry.Position);
                }
                fileSystemEntries = entries.Where((AttachmentEntry entry) => entry.Type == AttachmentKind.File || entry.Type == AttachmentKind.Folder || entry.Type == AttachmentKind.FileAsUrl || entry.Type == AttachmentKind.FolderAsUrl);
                // Only one versioned-folder entry may exist per source; this flag stops a second
                // one from being created in the new-file loop.
                hasVersionedFolder = entries.Any((AttachmentEntry entry) => entry.Type == AttachmentKind.VersionedFolder);
            }
            position--;
            List<AttachmentEntry> missingEntries = new List<AttachmentEntry>();
            List<AttachmentEntry> entriesToDelete = new List<AttachmentEntry>();
            List<AttachmentEntry> newEntries = new List<AttachmentEntry>();
            List<AttachmentEntry> changedEntries = new List<AttachmentEntry>();
            // Each stored file or folder entry removes its disk counterpart from the unmatched
            // lists. Entries with no counterpart become missing, and disk items left over become
            // new entries.
            foreach (AttachmentEntry entry in fileSystemEntries) {
                string entryPath = resolver._x_xx_xxx__xxxx__x_x_xx(entry);
                // Matching uses the Unicode-normalized, lowercased path on both sides, so items
                // that differ only in letter case or normalization form still match.
                string normalizedPath = resolver._x_xx_xxx__xxxx__x_x_xx(entry).Normalize().ToLower();
                if (entry.Type == AttachmentKind.File || entry.Type == AttachmentKind.FileAsUrl) {
                    // RemoveAll returns how many disk paths matched; zero means the file is gone.
                    // A matched file is checked for changes only when the brain flag tested next
                    // is set.
                    if (unmatchedFiles.RemoveAll((string path) => path.Normalize().ToLower() == normalizedPath) == 0) {
                        missingEntries.Add(entry);
                    } else if (brain.__x_x__xxx_____x___x_xx_) {
                        DateTime? recordedModification = entry.FileModificationDateTime;
                        // An entry with no recorded modification time is always treated as
                        // changed.
                        if (!recordedModification.HasValue) {
                            changedEntries.Add(entry);
                        } else {
                            FileInfo fileInfo = new FileInfo(entryPath);
                            TimeSpan difference = fileInfo.LastWriteTimeUtc - recordedModification.Value;
                            // Changed if the disk time is more than one second after the recorded
                            // time or the sizes differ. Example: recorded 10:00:00, disk
                            // 10:00:01.5 gives 1.5 seconds, so changed. A disk time earlier than
                            // the recorded one only counts if the length differs.
                            if (difference.TotalSeconds > 1.0 || fileInfo.Length != entry.DataLength) {
                                changedEntries.Add(entry);
                            }
                        }
                    }
                } else if (entry.Type == AttachmentKind.Folder || entry.Type == AttachmentKind.FolderAsUrl) {
                    if (unmatchedFolders.RemoveAll((string path) => path.Normalize().ToLower() == normalizedPath) == 0) {
                        missingEntries.Add(entry);
                    }
                }
            }
            foreach (string file in unmatchedFiles) {
                // Long files still get an entry; only the one-time warning per source is shown.
                if (file.Length - sourceRoot.Length > 150 && !this._sourcesWarnedAboutLongPaths.Contains(sourceId)) {
                    this._userNotifier.__xxx__xxx_x_____xxxxx__(TextResources.GetText(Decode("UzU^U\\'g\u001667\t\t\u0017.îÉëòÜÐßÓÚ¨ª«»¨\u00AD\u008B\u009C\u009DThaYsMM", "Ñj\u008AQø\u001FiÈÆjÜ"), 0, false), TextResources.GetText(Decode("", "érur\u000CR"), new string[] { 150.ToString(Decode("*[", "8Y2\u00A0ØâÕlðPD")) }) + Decode("d", "") + file);
                    this._sourcesWarnedAboutLongPaths.Add(sourceId);
                }
                // Cuts off the root and its separator. Example: root "C:\r" and file
                // "C:\r\a\b.txt" give "a\b.txt".
                string relativePath = file.Substring(sourceRoot.Length + 1);
                FileInfo fileInfo = new FileInfo(file);
                string location = relativePath;
                AttachmentKind kind = AttachmentKind.File;
                string name = fileInfo.Name;
                string sanitizedName = FileNameUtility._xxxxxxx_xxx___xx__x___x(fileInfo.Name, false, true);
                // A file directly in the root has a relative path equal to its name and becomes a
                // File entry. Nested files become FileAsUrl entries with forward-slash locations.
                if (fileInfo.Name != relativePath) {
                    if (Path.DirectorySeparatorChar == '\\') {
                        location = location.Replace('\\', '/');
                    }
                    kind = AttachmentKind.FileAsUrl;
                    // Files under the AttachmentPaths folder are skipped, except for the single
                    // note file named there. That file becomes a VersionedFolder entry, but only
                    // if the source has none yet.
                    if (location.StartsWith(AttachmentPaths.__x_xxxxxxxx_xxx__ + Decode("X", "\u0081âq¡O\u0010ù"), StringComparison.InvariantCultureIgnoreCase)) {
                        if (hasVersionedFolder || !location.Equals(AttachmentPaths.__x_xxxxxxxx_xxx__ + Decode("j", "") + AttachmentPaths._xxxxxx_x_xx_x_x_xxxx_xx(NoteFormat.md), StringComparison.InvariantCultureIgnoreCase)) {
                            continue;
                        }
                        kind = AttachmentKind.VersionedFolder;
                        location = AttachmentPaths._xxxxxx_x_xx_x_x_xxxx_xx(NoteFormat.md);
                    }
                } else if (sanitizedName != fileInfo.Name) {
                    // Here location equals the file name, so the replace swaps the whole location
                    // for the sanitized name.
                    string sanitizedLocation = location.Replace(fileInfo.Name, sanitizedName);
                    string originalPath = Path.Combine(sourceRoot, location);
                    string sanitizedPath = Path.Combine(sourceRoot, sanitizedLocation);
                    Log._x_x__xxx_x_xxx_____xxxx(LogFormat.___xx_xxxx_xxx_xx___x_x(Decode("½\u009F×\u009Fpb}\u007F\u0002\\^D_#)s9\t\t\u001D\u0017\u001Eðîàê\u0080ÎÀ\u0095Úª¦´¶¾\u008B\u0088ØÛWbtZmGDZ\u001B5 <;~\u0004\u0018\u0007\u001Fìøû¶éË\u008BßÖ¶¢î³µ\u008F\u008FÑß", "dMQæ\u0083#kù^À") + originalPath + Decode("ÓÛwe1?", "") + sanitizedPath + Decode("\u000B\u001D", "Ó®]Ll\nl¶¹¾^´ç\u0017")));
                    try {
                        File.Move(originalPath, sanitizedPath);
                        // The finally block runs on success, on IOException and on any other
                        // exception, so the user is notified of the sanitized name whether or not
                        // the move worked. Exceptions other than IOException still reach the catch
                        // in ProcessQueuedSource.
                        continue;
                    } catch (IOException) {
                        Log.__x_xxx______x____xxxxx_(LogFormat.___xx_xxxx_xxx_xx___x_x(Decode("\u0085«¸´º\u0082Í\u0080\u0094#g~nz\u0006K]W'iw", "") + originalPath + Decode("¦¨ûù½\u0083", "\u0006(ª¨\u0019µ'và©ñ@") + sanitizedPath + Decode("\u0088\u0098", "®CÎîô|")));
                        continue;
                    } finally {
                        this._userNotifier._xxx_x__x_x__x__x_xx__x_(UserNotification._x__xxx_____x__xxxx__x__(TextResources.GetText(Decode("8âþðÑñÒÈÓÉ«½©ù\u009F\u0093\u0083\u009A\u009EWgcvx@o[[3),\"8\u0016\u0018", "í¡ªBÕ};"), new string[] { sanitizedName }), NotificationKind.File, NotificationLevel.None));
                    }
                }
                // The entry records size, last write time in UTC, the chosen kind and the shared
                // position; every entry created in this pass gets the same position.
                AttachmentEntry newEntry = new AttachmentEntry(brain.___x___x___xxxxxxx__xxxx, sourceId, sourceType, name, location, fileInfo.Length, fileInfo.LastWriteTimeUtc, kind, position);
                if (kind == AttachmentKind.VersionedFolder) {
                    newEntry.NoteType = NoteFormat.html;
                }
                newEntries.Add(newEntry);
            }
            foreach (string folder in unmatchedFolders) {
                string relativePath = folder.Substring(sourceRoot.Length + 1);
                // Only the AttachmentPaths folder itself is excluded. Folders nested inside it
                // still become FolderAsUrl entries, while the files inside it were skipped above.
                if (!relativePath.Equals(AttachmentPaths.__x_xxxxxxxx_xxx__, StringComparison.InvariantCultureIgnoreCase)) {
                    DirectoryInfo directoryInfo = new DirectoryInfo(folder);
                    string location = relativePath;
                    AttachmentKind kind;
                    if (directoryInfo.Name == relativePath) {
                        kind = AttachmentKind.Folder;
                    } else {
                        kind = AttachmentKind.FolderAsUrl;
                        if (Path.DirectorySeparatorChar == '\\') {
                            location = location.Replace('\\', '/');
                        }
                    }
                    // Folder entries carry length 0 and no modification time.
                    AttachmentEntry newEntry = new AttachmentEntry(brain.___x___x___xxxxxxx__xxxx, sourceId, sourceType, directoryInfo.Name, location, 0L, null, kind, position);
                    newEntries.Add(newEntry);
                }
            }
            // A source of unknown type that has new items is given a type by the attachment
            // manager's two checks. If neither check holds, the whole pass stops here, including
            // its deletions and updates.
            if (newEntries.Count > 0 && sourceType == AttachmentSourceType.Unknown) {
                AttachmentSourceType detectedType;
                if (this._attachmentManager.___x_____x_xx___x___xxxx(brain, sourceId).___x__x____x__x_xxx_x___()) {
                    detectedType = AttachmentSourceType.Ftp;
                } else if (this._attachmentManager.__xxxxx_xx_x__xxx_xx____(brain, sourceId).___x__x____x__x_xxx_x___()) {
                    detectedType = AttachmentSourceType.Http;
                } else {
                    Log._x_x__xxx_x_xxx_____xxxx(LogFormat.___xx_xxxx_xxx_xx___x_x(Decode("", "(ìg%"), sourceId, newEntries.Count, newEntries[0].Location, newEntries[0].Name));
                    return;
                }
                foreach (AttachmentEntry entry in newEntries) {
                    entry.SourceType = detectedType;
                }
            }
            lock (this._syncRoot) {
                // Drops missing entries that lie inside a missing folder, so only the outermost
                // missing folder is considered for deletion.
                this.RemoveEntriesInsideMissingFolders(resolver, missingEntries);
                foreach (AttachmentEntry entry in missingEntries) {
                    string normalizedPath = resolver._x_xx_xxx__xxxx__x_x_xx(entry).Normalize().ToLower();
                    // A registered deleted path is used up once. Other missing entries are deleted
                    // only if they are folders created less than a minute ago; missing files
                    // without a registration stay in the store.
                    if (this._deletedPaths.Contains(normalizedPath)) {
                        this._deletedPaths.Remove(normalizedPath);
                        entriesToDelete.Add(entry);
                    } else if (entry.Type == AttachmentKind.Folder || entry.Type == AttachmentKind.FolderAsUrl) {
                        TimeSpan age = DateTime.UtcNow - entry.CreationDateTime;
                        if (age.TotalMinutes < 1.0) {
                            entriesToDelete.Add(entry);
                        }
                    }
                }
            }
            // Nothing was found to delete, add or update, so no write session is opened.
            if (entriesToDelete.Count == 0 && newEntries.Count == 0 && changedEntries.Count == 0) {
                return;
            }
            // Deletions, additions and updates all share this one session; the session method
            // called at the end of the block runs only if no exception occurred before it.
            using (WriteSession session = this._writeSessionFactory._x__x__x_xx_xx_xxxx_xx_(brain)) {
                foreach (AttachmentEntry entry in entriesToDelete) {
                    // After a successful delete, client logic is told the brain values and the
                    // entry id, then the user is shown the item's path.
                    if (this._attachmentManager._xx_x_xxxx_xx__x__x____(session, entry.Id, false)._x____x_x__xxxx__x__xx_()) {
                        this._clientLogic._xx___x_xxx_____xx___xxx(brain._x__xx_xxxx__x_xx__x___, brain.___x___x___xxxxxxx__xxxx, entry.Id);
                        string entryPath = resolver._x_xx_xxx__xxxx__x_x_xx(entry);
                        this._userNotifier.__xxx__xxx_x_____xxxxx__(TextResources.GetText(Decode("¯\u008C\u0083\u0084\u009Fah:NLHECV*>: \u0004\u000C)\u001F\u0011áÏ÷õÅÓË", "\u007Fg¾=\u0086Iêõ»òÖó"), 0, false), TextResources.GetText(Decode("s ? ;\u0006\rA#\u0013åþæñÏÕÇÏÙ§\u008C¸´º¢\u0088\u0098\u009Ewo", "\u0002·ä\u009FìY*¬³"), 1, new string[] { entryPath }));
                    }
                }
                // When this brain flag is not set, new disk items are not attached. Each file is
                // moved to the desktop instead, and a single FilesNotFound notice follows.
                if (!brain.__xxx_____xx__x_x_xxx && newEntries.Count > 0) {
                    foreach (AttachmentEntry entry in newEntries) {
                        string entryPath = resolver._x_xx_xxx__xxxx__x_x_xx(entry);
                        if (entry.Type == AttachmentKind.File || entry.Type == AttachmentKind.FileAsUrl) {
                            this.MoveFileToDesktop(entryPath);
                        } else if (entry.Type == AttachmentKind.Folder || entry.Type == AttachmentKind.FolderAsUrl) {
                            this.MoveFolderToDesktop(entryPath);
                        }
                    }
                    this._userNotifier.__xxxxxx_xxx_x_xx_____xx(AttachmentNotice.FilesNotFound);
                } else {
                    foreach (AttachmentEntry entry in newEntries) {
                        // On a successful add the user is notified and the disk item is then moved
                        // to the desktop.
                        AttachmentResult result = this._attachmentManager.__xx___x_xx__x__x_x_xx__(session, entry, false, null, true, "");
                        if (result._x____x_x__xxxx__x__xx_()) {
                            string entryPath = resolver._x_xx_xxx__xxxx__x_x_xx(entry);
                            this._userNotifier.__xxx__xxx_x_____xxxxx__(TextResources.GetText(Decode("$\u0015\u0004\räëö´ôÆÎÃÉ¬¤\u00A0°\u009A\u0082\u008A³\u0095hnQqAIIP", ""), 0, false), TextResources.GetText(Decode("VGZCVY b\u00064\0\u001D\u001B\u001E\u0012öâèüÄáÇÙÙ\u0080¢°¶¸\u0083", "òm¦\u0014@'º"), 1, new string[] { entryPath }));
                            if (entry.Type == AttachmentKind.File || entry.Type == AttachmentKind.FileAsUrl) {
                                this.MoveFileToDesktop(entryPath);
                            } else if (entry.Type == AttachmentKind.Folder || entry.Type == AttachmentKind.FolderAsUrl) {
                                this.MoveFolderToDesktop(entryPath);
                            }
                        } else if (result.___x__x__xxx_x_xx__xx__()) {
                            string entryPath = resolver._x_xx_xxx__xxxx__x_x_xx(entry);
                            // When the add fails on the second result check and the name is longer
                            // than 150 characters, the user can have it shortened. Otherwise the
                            // first error is logged and shown.
                            if (entry.Name.Length > 150) {
                                string[] choices = new string[] {
                                    TextResources.GetText(Decode("", ""), 0, false),
                                    TextResources.GetText(Decode("\u0092¢ª\u0091\u0083\u009DÔFf^xjdXG[\" ", "sH3áO"), 0, false)
                                };
                                string title = TextResources.GetText(Decode("", ""), 0, false);
                                string[] arguments = new string[] { entry.Name, 150.ToString(Decode("`\u0005", "")) };
                                if (this._userNotifier.__x__xx_xxxx_x___x_x(title, TextResources.GetText(Decode("", ""), 1, arguments), choices) == choices[0]) {
                                    string extension = Path.GetExtension(entryPath);
                                    string directory = Path.GetDirectoryName(entryPath);
                                    string shortenedName;
                                    if (extension != null && extension.Length > 0) {
                                        // Keeps the extension inside the 150-character limit.
                                        // Example: a 160-character name ending in ".txt" becomes
                                        // its first 146 characters plus ".txt", 150 in all.
                                        shortenedName = entry.Name.Substring(0, 150 - extension.Length) + extension;
                                    } else {
                                        shortenedName = entry.Name.Substring(0, 150);
                                    }
                                    string shortenedPath = Path.Combine(directory, shortenedName);
                                    // Renames either a file or a folder, whichever exists at the
                                    // entry's path; if neither exists nothing is renamed.
                                    if (File.Exists(entryPath)) {
                                        File.Move(entryPath, shortenedPath);
                                    } else if (Directory.Exists(entryPath)) {
                                        Directory.Move(entryPath, shortenedPath);
                                    }
                                }
                            } else {
                                Log.__x_xxx______x____xxxxx_(LogFormat.___xx_xxxx_xxx_xx___x_x(Decode("0\u001Cíç÷ý\u0080ÓÁ\u0095Ý·¾°»·Æ", "") + entryPath + Decode("\u0091çÛÂØÌÿì", "\u0089lêº)Ï\u001Bzf-#Ík\u0013U\u0086") + result.Errors[0]));
                                this._userNotifier.__xxx__xxx_x_____xxxxx__(TextResources.GetText(Decode("`QH1(72p#\r\u001A\u0016äìÛùÜÀÏóÍ´¦\u00AD½±\u0086\u0084\u0085", ""), 0, false), TextResources.GetText(Decode("¢\u0093\u008Evmt\u007F\u000FnN_Q!/\u00066!\u0003\n4\u0008÷ëòðòÃÃÀ", ""), 1, new string[] { entry.Name, result.Errors[0] }));
                            }
                        }
                    }
                }
                // Each changed entry has its stored modification time and length updated from the
                // disk item.
                foreach (AttachmentEntry entry in changedEntries) {
                    string entryPath = resolver._x_xx_xxx__xxxx__x_x_xx(entry);
                    FileInfo fileInfo = new FileInfo(entryPath);
                    // On success the item is moved to the desktop, and the stored path is updated
                    // only when a move returned a new path.
                    if (this._attachmentManager.__x_x_xx___x_x__x_x___(session, entry.Id, fileInfo.LastWriteTimeUtc, fileInfo.Length)._x____x_x__xxxx__x__xx_()) {
                        this._clientLogic._xx___x_xxx_____xx___xxx(brain._x__xx_xxxx__x_xx__x___, brain.___x___x___xxxxxxx__xxxx, entry.Id);
                        string movedPath = null;
                        if (entry.Type == AttachmentKind.File || entry.Type == AttachmentKind.FileAsUrl) {
                            movedPath = this.MoveFileToDesktop(entryPath);
                        } else if (entry.Type == AttachmentKind.Folder || entry.Type == AttachmentKind.FolderAsUrl) {
                            movedPath = this.MoveFolderToDesktop(entryPath);
                        }
                        if (movedPath != null) {
                            this._attachmentManager._x__x__xx_xxx_xxxxxx__x_(session, entry.Id, movedPath);
                        }
                        this._userNotifier.__xxx__xxx_x_____xxxxx__(TextResources.GetText(Decode("&\u0017\nóæéð²öÄÐÍË®¢¦²\u0098\u008C\u0094±\u0097jhWsCGWR", "J\u0004ÏMTRr¯H\u0011"), 0, false), TextResources.GetText(Decode("", "p¯\u007F¹(\u000E¯í"), 1, new string[] { entryPath }));
                    } else {
                        // When the update fails, files and text entries whose lowercased extension
                        // is in the attachment manager's set are passed by path to the graphics
                        // manager and to one further handler.
                        string extension = Path.GetExtension(entryPath).ToLower();
                        if (AttachmentManager.____xxxx_____xxx_x_xxxx_.Contains(extension)) {
                            if (entry.Type == AttachmentKind.File || entry.Type == AttachmentKind.Text) {
                                this._graphicsManager._xx__xx___x_x___xx_xxxx._x_x_xx_xx_x____x___x(entryPath);
                                Ixlerio._x__xxxxxx__x__x_xxxx__._xx_x_x_xx___x__xx_x_x_._xx_____xxx____xx_xxx_xx._xxx_xx_xxx_x__xxxx_x__x(entryPath, null);
                            }
                        }
                    }
                }
                session._________x_x_x_x__xx__();
            }
        }
        /// <summary>
        /// Transforms each character with XOR against (seed + i * 7) % 255, where seed is the sum
        /// of the key's first four characters. The modulo applies before the XOR. Example: seed 100
        /// at index 2 gives 114. Applying it twice with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = text.ToCharArray();
            for (int i = 0; i < characters.Length; i++) {
                characters[i] = (char)(characters[i] ^ (seed + i * 7) % 255);
            }
            return new string(characters);
        }
        /// <summary>
        /// Needs at least two entries to find any nesting. Each path gets a trailing separator, so
        /// "x\a\" marks "x\a\f.txt\" as nested but not "x\ab\".
        /// </summary>
        private void RemoveEntriesInsideMissingFolders(FilePathResolver resolver, List<AttachmentEntry> missingEntries) {
            if (missingEntries.Count <= 1) {
                return;
            }
            List<Tuple<string, AttachmentEntry>> sortedPaths = new List<Tuple<string, AttachmentEntry>>();
            List<AttachmentEntry> nestedEntries = new List<AttachmentEntry>();
            foreach (AttachmentEntry entry in missingEntries) {
                string path = resolver._x_xx_xxx__xxxx__x_x_xx(entry).Normalize().ToLower();
                sortedPaths.Add(new Tuple<string, AttachmentEntry>(path + Path.DirectorySeparatorChar.ToString(), entry));
            }
            // After sorting, the entries inside a folder follow it in one run of paths that start
            // with the folder's path.
            sortedPaths.Sort((Tuple<string, AttachmentEntry> first, Tuple<string, AttachmentEntry> second) => first.Item1.CompareTo(second.Item1));
            for (int i = 0; i < sortedPaths.Count; i++) {
                if (sortedPaths[i].Item2.Type == AttachmentKind.Folder || sortedPaths[i].Item2.Type == AttachmentKind.FolderAsUrl) {
                    Tuple<string, AttachmentEntry> folder = sortedPaths[i];
                    int j = i + 1;
                    while (j < sortedPaths.Count) {
                        if (!sortedPaths[j].Item1.StartsWith(folder.Item1)) {
                            break;
                        }
                        nestedEntries.Add(sortedPaths[j].Item2);
                        j++;
                    }
                    // Jumps past the nested run, so entries already marked nested are not examined
                    // again as folders.
                    i = j - 1;
                }
            }
            // Only the nested entries are removed; each outermost missing entry stays in the list.
            missingEntries.RemoveAll((AttachmentEntry entry) => nestedEntries.Contains(entry));
        }
        /// <summary>
        /// Marks a path so that the next verification deletes the stored entry for it once the item
        /// is found missing. The path is normalized and lowercased the same way as in VerifySource.
        /// </summary>
        internal void RegisterDeletedPath(string path) {
            lock (this._syncRoot) {
                this._deletedPaths.Add(path.Normalize().ToLower());
            }
        }
        /// <summary>
        /// Moves a file to the desktop under its own name, or under the name FileNameUtility
        /// returns if that name is taken. Returns the new path, or null after showing the exception
        /// message to the user.
        /// </summary>
        private string MoveFileToDesktop(string path) {
            string fileName = Path.GetFileName(path);
            string destination = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);
            if (File.Exists(destination)) {
                destination = FileNameUtility._x_x_____x_x____x___x___(destination);
            }
            try {
                File.Move(path, destination);
                return destination;
            } catch (Exception exception) {
                this._userNotifier.__xxx__xxx_x_____xxxxx__(TextResources.GetText(Decode("", "²¶PÅ;¯)G\u001F"), 0, false), exception.Message);
                return null;
            }
        }
        private string MoveFolderToDesktop(string path) {
            return null;
        }
        private static readonly ILogger Log = LogFactory.___x_xx_x__x_xx___x_x_(Decode("", ""));
    }
}
