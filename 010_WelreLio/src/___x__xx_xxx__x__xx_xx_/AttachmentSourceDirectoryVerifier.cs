/*
 * Reconciles the files and folders under one source's attachment directory with that source's
 * attachment records, then deletes, adds or updates records, or moves items to the desktop, inside
 * one transaction. QueueVerification puts a request, keyed by session and source, on a queue whose
 * callback is ProcessRequest, which runs VerifyAttachments and logs any exception.
 * VerifyAttachments scans the disk, loads the records, sorts each item into missing, untracked or
 * modified, and settles deletions under a lock shared with RegisterDeletedPath. Only paths
 * registered as deleted, or folder records younger than one minute, lead to a record being
 * deleted.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx;
using WelreLio._x_xxx_xx_x___xx_xx_x_xx;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using Ixlerio;
using Ixlerio.__xxxx__xx__x_xxxxxx___.____xxx_x__xx__x_x__x_xx;
using AttachmentRecord = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x;
using AttachmentSourceKind = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_;
using AttachmentRecordType = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___;
using NoteFileFormat = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx_x_xxxxxx_x__x__;
using BrainSyncScope = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx____x_xx__xxxx__xx;
using BrainSession = WelreLio._x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x;
using BrainOperations = WelreLio._x_x___xxx_xx___xxx__x_._x_x__xx_xx_xxxx_xxx_xxx;
using UserInteraction = WelreLio._x_x___xxx_xx___xxx__x_._xx_____x_x_xxxx_x__xx__;
using AttachmentPathResolver = WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.__xxx_xx__xx_xxxx_xx_x;
using AttachmentFolders = WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_;
using BrainDataConnection = WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext;
using BrainTransaction = WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx__xx___x_x_xx_;
// using Localizer = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__; (joined: the global alias Localizer names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using UserNotification = WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_;
using NotificationKind = WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_;
using NotificationOption = WelreLio._x_x___xxx_xx___xxx__x_._xxxx_xx__xx_xx__xx__xx_;
using FileNameUtility = WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_;
using LogEntry = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x;
using LogManager = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x;
using ImageCache = Ixlerio.__xxxx__xx__x_xxxxxx___.____xxx_x__xx__x_x__x_xx.__xx_xxx__xxxx___x_xxx;
using VerificationRequest = System.Tuple<System.Guid, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_, WelreLio._x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x>;
using VerificationQueue = WelreLio.___x_xx_x___xx__x__x.___xx_x___x_x_xxx_xxxx_<System.Tuple<System.Guid, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_, WelreLio._x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x>>;

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    public sealed class AttachmentSourceDirectoryVerifier : IAttachmentSourceDirectoryVerifier
    {
        /// <summary>
        /// The logger name comes from Unscramble, run once when the type is first used.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Unscramble("rEQy0(99p&\0\u001A\u001Fïü¡×éÐÊÑÑ\u00AD¢\u00A0¡\u008F\u008C\u009F\u0083\u009BeCggy@^^JF\u0010(&2\u0004\0\u0015\u0005", ",I\u0083-pNC\u000C8"));
        private readonly IBrainDataConnectionManager _dataConnectionManager;
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        /// <summary>
        /// Supplies the transaction that wraps every write VerifyAttachments makes.
        /// </summary>
        private readonly _x___xxx_____xxx_xx__x_ _brainDataProvider;
        /// <summary>
        /// Deletes, adds and updates records, and tells whether an id of unknown kind is a thought
        /// or a link.
        /// </summary>
        private readonly BrainOperations _brainOperations;
        /// <summary>
        /// Given the session's two identifiers and the record id after each successful delete or
        /// update.
        /// </summary>
        private readonly IClientLogic _clientLogic;
        /// <summary>
        /// Shows messages, notifications and choice dialogs, and receives the attachment sync
        /// request after untracked items are moved to the desktop.
        /// </summary>
        private readonly UserInteraction _userInteraction;
        /// <summary>
        /// Used only when updating a modified record fails and the file has a listed image
        /// extension.
        /// </summary>
        private readonly IGraphicsManager _graphicsManager;
        /// <summary>
        /// Holds pending verification requests under the string key built in QueueVerification.
        /// </summary>
        private readonly VerificationQueue _verificationQueue;
        /// <summary>
        /// Guards _deletedPaths, which RegisterDeletedPath adds to and VerifyAttachments reads and
        /// removes from.
        /// </summary>
        private object _syncRoot = new object();
        /// <summary>
        /// Normalized, lower-cased full paths registered as deleted on purpose. A missing record is
        /// deleted when its path is found here, and each match removes its entry, so one
        /// registration covers one deletion.
        /// </summary>
        private HashSet<string> _deletedPaths = new HashSet<string>();
        /// <summary>
        /// Source ids already warned about long paths, so each source gets at most one warning for
        /// the life of this object, shared by the directory and file checks.
        /// </summary>
        private HashSet<Guid> _reportedLongPathSources = new HashSet<Guid>();
        /// <summary>
        /// Characters allowed past the source directory path, separator included. It also caps a
        /// new attachment's name when adding fails. For example, a directory 151 characters longer
        /// than the source directory is not scanned.
        /// </summary>
        private const int MaxRelativePathLength = 150;
        /// <summary>
        /// Only stores the dependencies and builds the queue with ProcessRequest as its callback;
        /// no verification runs until something is queued.
        /// </summary>
        public AttachmentSourceDirectoryVerifier(IBrainDataConnectionManager dataConnectionManager, IBrainFilePathResolverFactory filePathResolverFactory, _x___xxx_____xxx_xx__x_ brainDataProvider, BrainOperations brainOperations, IClientLogic clientLogic, UserInteraction userInteraction, IGraphicsManager graphicsManager)
        {
            _dataConnectionManager = dataConnectionManager;
            _filePathResolverFactory = filePathResolverFactory;
            _brainDataProvider = brainDataProvider;
            _brainOperations = brainOperations;
            _clientLogic = clientLogic;
            _userInteraction = userInteraction;
            _graphicsManager = graphicsManager;
            _verificationQueue = new VerificationQueue(1000, ProcessRequest, false);
        }
        /// <summary>
        /// The key is the session identifier text followed by the source id, with no separator, so
        /// one source id in two sessions gives two different keys.
        /// </summary>
        public void QueueVerification(Guid sourceId, AttachmentSourceKind sourceType, BrainSession brain)
        {
            string key = brain.___xx_xxxxx__x_x__xxxx_.ToString() + sourceId.ToString();
            _verificationQueue.__x___xxx__xx__xxx_x____(key, new VerificationRequest(sourceId, sourceType, brain));
        }
        /// <summary>
        /// Any exception from VerifyAttachments is logged here and goes no further, so a failing
        /// request does not escape the queue callback.
        /// </summary>
        private void ProcessRequest(VerificationRequest request)
        {
            try
            {
                VerifyAttachments(request);
            }
            catch (Exception ex)
            {
                Log.__xxxx_x_xxxxxxx__x_x_x_(LogEntry._x___xx_x_x_x_xx__xxxxxx(string.Concat(Unscramble("", "5(q«\u0018ôÖ\u009F"), $"{ex}"), Array.Empty<object>()), 74);
            }
        }
        /// <summary>
        /// Works in fixed stages: scan disk, read records over a short-lived connection, match
        /// records to disk, build new records, resolve an unknown source kind, choose deletions
        /// under the lock, then apply every change in one transaction. Returns early, writing
        /// nothing, when the source directory can't be resolved, when the kind can't be resolved,
        /// or when there is nothing to change.
        /// </summary>
        private void VerifyAttachments(VerificationRequest request)
        {
            Guid sourceId = request.Item1;
            AttachmentSourceKind sourceType = request.Item2;
            BrainSession brain = request.Item3;
            // The resolver is tied to the session and turns a source id or a record into a full
            // path on disk.
            AttachmentPathResolver pathResolver = _filePathResolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain);
            string sourceDirectory;
            try
            {
                // If the source directory can't be resolved, the request is dropped without
                // logging.
                sourceDirectory = pathResolver._x__xx_x_xxxx___x__xx__x(sourceId);
            }
            catch (Exception)
            {
                return;
            }

            // Full paths found on disk. Matching removes entries, so whatever is left afterwards
            // is untracked.
            List<string> filesOnDisk = new List<string>();
            List<string> foldersOnDisk = new List<string>();
            pathResolver.____x_x____x__xxxx_xx_(sourceId).ToLower();
            // Directories are walked breadth first from the source directory.
            Queue<string> pendingDirectories = new Queue<string>();
            // When the directory does not exist, both lists stay empty, so every tracked record is
            // treated as missing.
            if (Directory.Exists(sourceDirectory))
            {
                pendingDirectories.Enqueue(sourceDirectory);
            }

            while (pendingDirectories.Count > 0)
            {
                string directory = pendingDirectories.Dequeue();
                // A directory too far below the source directory is not scanned, and its
                // descendants are never queued. Removing it from foldersOnDisk means no folder
                // record is added for it, and a record that tracks it is treated as missing.
                if (directory.Length - sourceDirectory.Length > MaxRelativePathLength)
                {
                    if (foldersOnDisk.Contains(directory))
                    {
                        foldersOnDisk.Remove(directory);
                    }

                    // The warning goes with the first too-long path found for the source; later
                    // ones are skipped silently.
                    if (!_reportedLongPathSources.Contains(sourceId))
                    {
                        string title = Localizer.GetText(Unscramble(">\u001Fòûîñø\u008AíÓÐ¬¢ª\u0081³¢\u008E\u0095¹tsovtNO_Lq' 1\u000F\r\u0006<\u0018\u0010â", "Ùå\u0006\u00AD\u001EââÕ9b"), 0, false);
                        string message = Unscramble("æØÃ×Íè\u008B½·\u0087¯\u009F\u009B\u009Ac\u007FZzOLCrF&)6>,\t\u0017", "%dÂWi©\u0012");
                        string[] arguments = new string[] { MaxRelativePathLength.ToString(Unscramble("À¥", "")) };
                        _userInteraction._x______xx_xxx_x__x(title, Localizer.GetText(message, arguments) + Unscramble("¾", "") + directory);
                        _reportedLongPathSources.Add(sourceId);
                    }

                    continue;
                }

                // Only files directly in this directory are listed; subdirectories are reached
                // through the queue.
                foreach (string file in Directory.EnumerateFiles(directory))
                {
                    string fileName = Path.GetFileName(file);
                    // Names starting with '.', '~' or '$', or ending with a fixed suffix, are
                    // neither tracked nor added.
                    if (!string.IsNullOrEmpty(fileName) && fileName[0] != '.' && fileName[0] != '~' && fileName[0] != '$' && !fileName.EndsWith(Unscramble("", "\ru\u001F.¶ö$¨\u0098£D\u0014F")))
                    {
                        filesOnDisk.Add(file);
                    }
                }

                foreach (string subdirectory in Directory.EnumerateDirectories(directory))
                {
                    // Folders whose name starts with '.' are neither recorded nor scanned.
                    if (Path.GetFileName(subdirectory)[0] != '.')
                    {
                        foldersOnDisk.Add(subdirectory);
                        pendingDirectories.Enqueue(subdirectory);
                    }
                }
            }

            // New records go one position below the smallest existing one, or at -1 when the
            // source has no records. For example, a minimum of 3 gives 2.
            double position = 0d;
            List<AttachmentRecord> attachments;
            IEnumerable<AttachmentRecord> trackedAttachments;
            bool hasNotes;
            // The connection is used only to read records and is closed before any disk
            // comparison.
            using (BrainDataConnection connection = _dataConnectionManager._xxx_xxx___xx__x___x_xx(brain))
            {
                attachments = connection.___xx_x_xx__xx_xxx_x_xx(sourceId);
                if (attachments.Count > 0)
                {
                    position = attachments.Min(a => a.Position);
                }

                // Only the four internal file and folder kinds are compared with disk. The query
                // is evaluated later, after the connection closes, which works because attachments
                // is an in-memory list.
                trackedAttachments = attachments.Where(a => a.Type == AttachmentRecordType.InternalFile || a.Type == AttachmentRecordType.InternalFolder || a.Type == AttachmentRecordType.InternalSubfolderFile || a.Type == AttachmentRecordType.InternalSubfolder);
                // When the source already has a notes record, the Markdown notes file on disk is
                // skipped instead of being added again.
                hasNotes = attachments.Any(a => a.Type == AttachmentRecordType.Notes);
            }

            position--;
            List<AttachmentRecord> missingAttachments = new List<AttachmentRecord>();
            List<AttachmentRecord> attachmentsToDelete = new List<AttachmentRecord>();
            List<AttachmentRecord> attachmentsToAdd = new List<AttachmentRecord>();
            List<AttachmentRecord> modifiedAttachments = new List<AttachmentRecord>();
            foreach (AttachmentRecord attachment in trackedAttachments)
            {
                string attachmentPath = pathResolver.__xx_x__xx_____xxxx____(attachment);
                // Both sides are Unicode-normalized and lower-cased, so paths that differ only in
                // case or character composition still match.
                string normalizedPath = pathResolver.__xx_x__xx_____xxxx____(attachment).Normalize().ToLower();
                if (attachment.Type == AttachmentRecordType.InternalFile || attachment.Type == AttachmentRecordType.InternalSubfolderFile)
                {
                    // Every matching disk entry is removed, so a tracked file is never added as
                    // new; zero removals means the record's file is gone.
                    if (filesOnDisk.RemoveAll(f => f.Normalize().ToLower() == normalizedPath) == 0)
                    {
                        missingAttachments.Add(attachment);
                    }
                    else if (brain._xx_x_x_xx____x_xx__xx__)
                    {
                        // Modification checks run only when the session flag tested just above is
                        // true; a record with no stored time always counts as modified.
                        if (!attachment.FileModificationDateTime.HasValue)
                        {
                            modifiedAttachments.Add(attachment);
                        }
                        else
                        {
                            FileInfo fileInfo = new FileInfo(attachmentPath);
                            TimeSpan difference = fileInfo.LastWriteTimeUtc - attachment.FileModificationDateTime.Value;
                            // Disk time more than one second after the stored time, or a different
                            // length, marks the record modified. For example, stored 10:00:00 and
                            // disk 10:00:01.5 differ by 1.5 seconds, so the record is modified; an
                            // older disk time alone never counts.
                            if (difference.TotalSeconds > 1d || fileInfo.Length != attachment.DataLength)
                            {
                                modifiedAttachments.Add(attachment);
                            }
                        }
                    }
                }
                else if (attachment.Type == AttachmentRecordType.InternalFolder || attachment.Type == AttachmentRecordType.InternalSubfolder)
                {
                    // Folders match by path only; they get no time or size check.
                    if (foldersOnDisk.RemoveAll(f => f.Normalize().ToLower() == normalizedPath) == 0)
                    {
                        missingAttachments.Add(attachment);
                    }
                }
            }

            // Each file left is untracked and becomes a new record, unless it is a skipped
            // notes-folder file or a top-level file that gets renamed.
            foreach (string file in filesOnDisk)
            {
                // Long files are still added; this check only shows the once-per-source warning.
                if (file.Length - sourceDirectory.Length > MaxRelativePathLength && !_reportedLongPathSources.Contains(sourceId))
                {
                    string title = Localizer.GetText(Unscramble("Olcd\u007FBI\u001D| !#390\u00043\u001DäÆúáýÀÂÜÝÑ²\u0083µ¶\u0087½\u009F\u0098²ics", "MäÆ\t\u001D4¿"), 0, false);
                    string message = Unscramble("x69=+N!\u0007\u0019\u0019ÅåýüúÔãÕÖ§º\u0095¯½\u0080\u0089\u0097·cq", "Â\u0097îó}A\u009B");
                    string[] arguments = new string[] { MaxRelativePathLength.ToString(Unscramble("\"C", "³\u009DOË\n¯ÔBþÂ\u007FÔô~\u009E")) };
                    _userInteraction._x______xx_xxx_x__x(title, Localizer.GetText(message, arguments) + Unscramble("\u0089", "") + file);
                    _reportedLongPathSources.Add(sourceId);
                }

                // The +1 skips the separator after the source directory, leaving a relative path
                // such as "a/b.txt" or "b.txt".
                string relativePath = file.Substring(sourceDirectory.Length + 1);
                FileInfo fileInfo = new FileInfo(file);
                string location = relativePath;
                AttachmentRecordType type = AttachmentRecordType.InternalFile;
                string name = fileInfo.Name;
                // The adjusted name is compared with the real one below to decide whether a
                // top-level file must be renamed.
                string safeName = FileNameUtility._x____x_____x___xx__xx(fileInfo.Name, false, true);
                // A name equal to the relative path means the file is directly in the source
                // directory. Otherwise it is in a subfolder, and its location is stored with
                // forward slashes.
                if (fileInfo.Name != relativePath)
                {
                    if (Path.DirectorySeparatorChar == '\\')
                    {
                        location = location.Replace('\\', '/');
                    }

                    type = AttachmentRecordType.InternalSubfolderFile;
                    // Files under the notes folder are not added, except the Markdown notes file
                    // when the source has no notes record; that file becomes a Notes record whose
                    // location is the notes file name alone.
                    if (location.StartsWith(AttachmentFolders._xxxxxxx________x____x_x + Unscramble("Ü", "¹\u0080\u0099 åt\u000Bà"), StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (hasNotes || !location.Equals(AttachmentFolders._xxxxxxx________x____x_x + Unscramble("\u000C", "ÓÎ¨×=n\u0001\u0081©") + AttachmentFolders.____x____xxx__x__x_xxx_x(NoteFileFormat.Markdown), StringComparison.InvariantCultureIgnoreCase))
                        {
                            continue;
                        }

                        type = AttachmentRecordType.Notes;
                        location = AttachmentFolders.____x____xxx__x__x_xxx_x(NoteFileFormat.Markdown);
                    }
                }
                else if (safeName != fileInfo.Name)
                {
                    // Only top-level files reach here, so location equals the name and Replace
                    // swaps the whole name. The renamed file gets no record in this pass.
                    string safeLocation = location.Replace(fileInfo.Name, safeName);
                    string oldPath = Path.Combine(sourceDirectory, location);
                    string newPath = Path.Combine(sourceDirectory, safeLocation);
                    Log.__xxxx_x_xxxxxxx__x_x_x_(LogEntry._x___xx_x_x_x_xx__xxxxxx(Unscramble("£\u0091&lbtKM\u0010BP6-5?A\u000B\u0007\u0017\u000FåèæüÒÔ\u008EÜÒã¬¸´º\u0088\u008C\u0099\u009E/*Epzd_UR,i'>2\tL\u0012\u000Eõíâæé\u0084ßÝ\u0099\u00AD¨¸°ü\u0085\u0083\u009D\u009D  ", "") + oldPath + Unscramble("\u0011\u001D0$r~", "µÎ#\u008Ef0B}") + newPath + Unscramble("½\u008F", ",Hó2Ú"), Array.Empty<object>()), 251);
                    try
                    {
                        // Both the success path and the IOException path skip adding a record for
                        // this file.
                        File.Move(oldPath, newPath);
                        continue;
                    }
                    catch (IOException)
                    {
                        Log.________x_xxx___x__xxxxx(LogEntry._x___xx_x_x_x_xx__xxxxxx(Unscramble("¦\u0086\u0087\u0099\u0099`+fv\0JACYc,84:FJ", "") + oldPath + Unscramble("R\\÷å±¿", "") + newPath + Unscramble("\u0085\u0087", ""), Array.Empty<object>()), 255);
                        continue;
                    }
                    finally
                    {
                        // Runs after a successful move and after an IOException, so the user sees
                        // the name warning either way; any other exception still goes on to
                        // ProcessRequest after this.
                        _userInteraction._xx_____xx__xx_xx__xxxxx(UserNotification._x_x____x_xx___x___x___x(Localizer.GetText(Unscramble("ÄæúôÕÍÞÔßÍ¯¹\u00ADõ£\u009F\u009F\u009E\u009AScgzDLs__7-0.\u0004\u001A\u001C", "\u008B \u0085OÇ²D"), new string[] { safeName }), NotificationKind.Warning, NotificationOption.None));
                    }
                }

                // The record takes the file's length and UTC write time, so later modification
                // checks compare against these values.
                AttachmentRecord newAttachment = new AttachmentRecord(brain.__x_xxx__x_x_x_____x___, sourceId, sourceType, name, location, fileInfo.Length, fileInfo.LastWriteTimeUtc, type, position);
                if (type == AttachmentRecordType.Notes)
                {
                    newAttachment.NoteType = NoteFileFormat.Html;
                }

                attachmentsToAdd.Add(newAttachment);
            }

            // Each folder left is untracked and becomes a folder record.
            foreach (string folder in foldersOnDisk)
            {
                string relativePath = folder.Substring(sourceDirectory.Length + 1);
                // The notes folder itself, at top level, never gets a record.
                if (!relativePath.Equals(AttachmentFolders._xxxxxxx________x____x_x, StringComparison.InvariantCultureIgnoreCase))
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(folder);
                    string location = relativePath;
                    AttachmentRecordType type;
                    // A name equal to the relative path means a top-level folder; deeper folders
                    // store their location with forward slashes.
                    if (directoryInfo.Name == relativePath)
                    {
                        type = AttachmentRecordType.InternalFolder;
                    }
                    else
                    {
                        type = AttachmentRecordType.InternalSubfolder;
                        if (Path.DirectorySeparatorChar == '\\')
                        {
                            location = location.Replace('\\', '/');
                        }
                    }

                    // Folder records carry zero length and no modification time.
                    AttachmentRecord newFolder = new AttachmentRecord(brain.__x_xxx__x_x_x_____x___, sourceId, sourceType, directoryInfo.Name, location, 0L, null, type, position);
                    attachmentsToAdd.Add(newFolder);
                }
            }

            // When the request came with an Unknown kind and there is something to add, the kind
            // is looked up, thought first, then link. If neither matches, the pass ends here, so
            // nothing is deleted or updated either.
            if (attachmentsToAdd.Count > 0 && sourceType == AttachmentSourceKind.Unknown)
            {
                AttachmentSourceKind resolvedSourceType;
                if (_brainOperations.__x_x_xxxxx_____x___x___(brain, sourceId)._xxx__x_xxxx__xxxxxx_xx())
                {
                    resolvedSourceType = AttachmentSourceKind.Thought;
                }
                else if (_brainOperations._x_xx_x_x__xxxxxxx___xxx(brain, sourceId)._xxx__x_xxxx__xxxxxx_xx())
                {
                    resolvedSourceType = AttachmentSourceKind.Link;
                }
                else
                {
                    Log.__xxxx_x_xxxxxxx__x_x_x_(LogEntry._x___xx_x_x_x_xx__xxxxxx(Unscramble("\u0099\u008E\u009D\u0083\u0092Ýkcg:MGLWI!k3y\u0014\u000F\u0001\0\u001Bëþ±÷í\u0086ÁÝÕ©é§¾ª\u008DÌ\u009A\u009E\"r j0\u0005MGN +';8\n\u001F\u0001-ïÆêñ²àÅÄÖËüí¯ê\u009FÇÐ±\u0097t~`;C]DV]-!64\u0015RO\rNù«Ò¹Û\u0095Ó\u009B", ""), new object[] { sourceId, attachmentsToAdd.Count, attachmentsToAdd[0].Location, attachmentsToAdd[0].Name }), 320);
                    return;
                }

                foreach (AttachmentRecord newAttachment in attachmentsToAdd)
                {
                    newAttachment.SourceType = resolvedSourceType;
                }
            }

            // Holding the lock keeps RegisterDeletedPath from changing _deletedPaths while missing
            // records are checked against it.
            lock (_syncRoot)
            {
                // Descendants of a missing folder are dropped first, so only the topmost missing
                // folder is checked and deleted.
                RemoveNestedAttachments(pathResolver, missingAttachments);
                foreach (AttachmentRecord attachment in missingAttachments)
                {
                    string normalizedPath = pathResolver.__xx_x__xx_____xxxx____(attachment).Normalize().ToLower();
                    // A missing record whose path was registered is deleted, and its registration
                    // is used up. An unregistered missing file record is kept.
                    if (_deletedPaths.Contains(normalizedPath))
                    {
                        _deletedPaths.Remove(normalizedPath);
                        attachmentsToDelete.Add(attachment);
                    }
                    else if (attachment.Type == AttachmentRecordType.InternalFolder || attachment.Type == AttachmentRecordType.InternalSubfolder)
                    {
                        // A missing folder record created less than a minute ago is deleted even
                        // without registration.
                        TimeSpan age = DateTime.UtcNow - attachment.CreationDateTime;
                        if (age.TotalMinutes < 1d)
                        {
                            attachmentsToDelete.Add(attachment);
                        }
                    }
                }
            }

            // With no change of any kind, no transaction is opened.
            if (attachmentsToDelete.Count == 0 && attachmentsToAdd.Count == 0 && modifiedAttachments.Count == 0)
            {
                return;
            }

            // All deletes, adds and updates share this transaction, committed at the end only if
            // nothing above threw.
            using (BrainTransaction transaction = _brainDataProvider._xx___xx__xx_x__xx_x_x_x(brain))
            {
                foreach (AttachmentRecord attachment in attachmentsToDelete)
                {
                    // Only after a successful delete are the client logic and the user told, with
                    // the record's full path.
                    if (_brainOperations._x___x___x___x_x_xx_x__(transaction, attachment.Id, false)._xxx_xx_xx_xx__x__xxx__())
                    {
                        _clientLogic._xxx__xx__xx__x_x__xx_(brain.___xx_xxxxx__x_x__xxxx_, brain.__x_xxx__x_x_x_____x___, attachment.Id);
                        string attachmentPath = pathResolver.__xx_x__xx_____xxxx____(attachment);
                        _userInteraction._x______xx_xxx_x__x(Localizer.GetText(Unscramble("æ×Ê³¦©°ò¶\u0084\u0090\u008DtoaguYOU~V*(\u0010>\u000E\u000C\u0004\u0012", "\u000FtÛL<Û¡"), 0, false), Localizer.GetText(Unscramble("ÃðïÐËÖÝ\u0091\u0093£µ®\u0096\u0081\u009F\u0085\u0097|hp]KEUs[))'?", ""), 1, new string[] { attachmentPath }));
                    }
                }

                // When this session flag is false, untracked items are not added; each is handed
                // to MoveFileToDesktop or MoveFolderToDesktop, and an attachment sync is requested
                // once.
                if (!brain.__xxx________x__x__xxx__ && attachmentsToAdd.Count > 0)
                {
                    foreach (AttachmentRecord newAttachment in attachmentsToAdd)
                    {
                        string attachmentPath = pathResolver.__xx_x__xx_____xxxx____(newAttachment);
                        if (newAttachment.Type == AttachmentRecordType.InternalFile || newAttachment.Type == AttachmentRecordType.InternalSubfolderFile)
                        {
                            MoveFileToDesktop(attachmentPath);
                        }
                        else if (newAttachment.Type == AttachmentRecordType.InternalFolder || newAttachment.Type == AttachmentRecordType.InternalSubfolder)
                        {
                            MoveFolderToDesktop(attachmentPath);
                        }
                    }

                    _userInteraction._x________xxxx__x___xx__(BrainSyncScope.Attachments);
                }
                else
                {
                    foreach (AttachmentRecord newAttachment in attachmentsToAdd)
                    {
                        // Each add has three outcomes: success, the second result check below, or
                        // neither, which logs the first error and shows it to the user.
                        var result = _brainOperations._x__xxxxxx__xx___xxx(transaction, newAttachment, false, null, true, "");
                        if (result._xxx_xx_xx_xx__x__xxx__())
                        {
                            string attachmentPath = pathResolver.__xx_x__xx_____xxxx____(newAttachment);
                            // After a successful add, the user sees a message with the path, and
                            // the item is then handed to the desktop move.
                            _userInteraction._x______xx_xxx_x__x(Localizer.GetText(Unscramble("\u008E¯¢«¾\u0081\u0088Ú®mkdlwI_]A'-\u0016>2\0/\u001B\u001Bïïê", "ÇC^Zt¶"), 0, false), Localizer.GetText(Unscramble("", ""), 1, new string[] { attachmentPath }));
                            if (newAttachment.Type == AttachmentRecordType.InternalFile || newAttachment.Type == AttachmentRecordType.InternalSubfolderFile)
                            {
                                MoveFileToDesktop(attachmentPath);
                            }
                            else if (newAttachment.Type == AttachmentRecordType.InternalFolder || newAttachment.Type == AttachmentRecordType.InternalSubfolder)
                            {
                                MoveFolderToDesktop(attachmentPath);
                            }
                        }
                        else if (result._xx__xx_xxxxx__x__x__x_())
                        {
                            string attachmentPath = pathResolver.__xx_x__xx_____xxxx____(newAttachment);
                            // Only a name longer than the limit gets the shorten dialog, and the
                            // first button accepts shortening.
                            if (newAttachment.Name.Length > MaxRelativePathLength)
                            {
                                string[] buttons = new string[] { Localizer.GetText(Unscramble("¨\u0084\u008Cth`;HQ__[^2(", "QYÝb§ì\u0010"), 0, false), Localizer.GetText(Unscramble("", "\u0018¡`@!\u0099>z"), 0, false) };
                                string title = Localizer.GetText(Unscramble("¸\u0099wxs~E\thTU//5\u000C0'\t\u0010:öýñôöÈÉÝÎ\u008F©¢³\u0089\u008B\u0084¾\u0096oo", ",w¨©§\u0084\u0012®T"), 0, false);
                                string message = Unscramble("hI@I /*x\u001B\u0005\u0002\u001E\u001CäÓáÔøÇëÅÌÞ¥¥¹¾\u008C\u009D¾\u0096\u0093cY{tnF^P", "²s¾@o\u0094ö\u0092");
                                string[] arguments = new string[] { newAttachment.Name, MaxRelativePathLength.ToString(Unscramble("$A", "")) };
                                if (_userInteraction.__x_xx_x___xxx_xx_xx_xxx(title, Localizer.GetText(message, 1, arguments), buttons) == buttons[0])
                                {
                                    string extension = Path.GetExtension(attachmentPath);
                                    string directory = Path.GetDirectoryName(attachmentPath);
                                    string shortenedName;
                                    if (extension != null && extension.Length > 0)
                                    {
                                        // The extension is kept. For example, a 160-character name
                                        // ending in ".txt" keeps its first 146 characters plus
                                        // ".txt", giving exactly 150.
                                        shortenedName = newAttachment.Name.Substring(0, MaxRelativePathLength - extension.Length) + extension;
                                    }
                                    else
                                    {
                                        shortenedName = newAttachment.Name.Substring(0, MaxRelativePathLength);
                                    }

                                    // The shortened name stays in the same directory, and
                                    // whichever of a file or folder exists at the old path is
                                    // renamed; the record itself is not changed here.
                                    string shortenedPath = Path.Combine(directory, shortenedName);
                                    if (File.Exists(attachmentPath))
                                    {
                                        File.Move(attachmentPath, shortenedPath);
                                    }
                                    else if (Directory.Exists(attachmentPath))
                                    {
                                        Directory.Move(attachmentPath, shortenedPath);
                                    }
                                }
                            }
                            else
                            {
                                // Logged and shown with the first error only.
                                Log.________x_xxx___x__xxxxx(LogEntry._x___xx_x_x_x_xx__xxxxxx(Unscramble("ÌðñóÃÉ\u0094Ï\u00ADé±£ª\u0084\u008F\u009BÚ", "") + attachmentPath + Unscramble("6\u00068#7-\\M", "") + result.Errors[0], Array.Empty<object>()), 427);
                                _userInteraction._x______xx_xxx_x__x(Localizer.GetText(Unscramble("ð¡¸¡¸\u0087\u0082À³\u009Dmgw}tHoQX\u0002>%9<\u000E\0\u0011\u0015ö", "ã0\u008B\u001EùA¢rW/6"), 0, false), Localizer.GetText(Unscramble("", "S/¶)ªU"), 1, new string[] { newAttachment.Name, result.Errors[0] }));
                            }
                        }
                    }
                }

                // Each modified record is updated with the disk file's current UTC write time and
                // length.
                foreach (AttachmentRecord attachment in modifiedAttachments)
                {
                    string attachmentPath = pathResolver.__xx_x__xx_____xxxx____(attachment);
                    FileInfo fileInfo = new FileInfo(attachmentPath);
                    if (_brainOperations._x__xxx_x___xx__x_______(transaction, attachment.Id, fileInfo.LastWriteTimeUtc, fileInfo.Length)._xxx_xx_xx_xx__x__xxx__())
                    {
                        // After a successful update the client logic is told, the item is moved,
                        // and a returned new path is written back to the record.
                        _clientLogic._xxx__xx__xx__x_x__xx_(brain.___xx_xxxxx__x_x__xxxx_, brain.__x_xxx__x_x_x_____x___, attachment.Id);
                        string movedPath = null;
                        if (attachment.Type == AttachmentRecordType.InternalFile || attachment.Type == AttachmentRecordType.InternalSubfolderFile)
                        {
                            movedPath = MoveFileToDesktop(attachmentPath);
                        }
                        else if (attachment.Type == AttachmentRecordType.InternalFolder || attachment.Type == AttachmentRecordType.InternalSubfolder)
                        {
                            movedPath = MoveFolderToDesktop(attachmentPath);
                        }

                        if (movedPath != null)
                        {
                            _brainOperations._xxx_x_xxx_x_xxxx_xxx___(transaction, attachment.Id, movedPath);
                        }

                        _userInteraction._x______xx_xxx_x__x(Localizer.GetText(Unscramble("Mb}f}DO\u001FmQ'8 3\r\u001B\u0019\r\u001BáÊúöÄëÇ×Ó£®", "XI?\u001Fú«¥!"), 0, false), Localizer.GetText(Unscramble("", "m\u0019\"',Ò*ÜhGå"), 1, new string[] { attachmentPath }));
                    }
                    else
                    {
                        // When the update fails and the extension is in the listed set, internal
                        // files and image records have their path passed to the graphics manager
                        // and to ImageCache with null.
                        string extension = Path.GetExtension(attachmentPath).ToLower();
                        if (BrainOperations._____x_x_x____xxxxxx.Contains(extension))
                        {
                            if (attachment.Type == AttachmentRecordType.InternalFile || attachment.Type == AttachmentRecordType.InternalImage)
                            {
                                _graphicsManager._x_______xxxxx_x______xx._xx__xx_xx_xxxx_x__xx___(attachmentPath);
                                ImageCache._xxxx___xxxxx_xx___x_x__(attachmentPath, null);
                            }
                        }
                    }
                }

                transaction.______x__x_x__xxxxx();
            }
        }
        /// <summary>
        /// Drops every record lying inside another missing folder in the list. A separator is added
        /// to each path so "a" does not prefix "ab". After sorting, a folder's descendants follow
        /// it directly. For example, with "s/a/", "s/a/x/" and "s/b/", folder "a" takes "a/x", and
        /// the loop resumes at "b".
        /// </summary>
        private void RemoveNestedAttachments(AttachmentPathResolver pathResolver, List<AttachmentRecord> attachments)
        {
            // With zero or one record nothing can be nested.
            if (attachments.Count <= 1)
            {
                return;
            }

            List<Tuple<string, AttachmentRecord>> sortedPaths = new List<Tuple<string, AttachmentRecord>>();
            List<AttachmentRecord> nestedAttachments = new List<AttachmentRecord>();
            foreach (AttachmentRecord attachment in attachments)
            {
                string path = pathResolver.__xx_x__xx_____xxxx____(attachment).Normalize().ToLower();
                sortedPaths.Add(new Tuple<string, AttachmentRecord>(string.Concat(path, Path.DirectorySeparatorChar.ToString()), attachment));
            }

            sortedPaths.Sort((first, second) => first.Item1.CompareTo(second.Item1));
            for (int i = 0; i < sortedPaths.Count; i++)
            {
                if (sortedPaths[i].Item2.Type == AttachmentRecordType.InternalFolder || sortedPaths[i].Item2.Type == AttachmentRecordType.InternalSubfolder)
                {
                    Tuple<string, AttachmentRecord> folder = sortedPaths[i];
                    int j = i + 1;
                    for (; j < sortedPaths.Count; j++)
                    {
                        if (!sortedPaths[j].Item1.StartsWith(folder.Item1))
                        {
                            break;
                        }

                        nestedAttachments.Add(sortedPaths[j].Item2);
                    }

                    // Skips the items just taken, so a nested folder is never treated as a parent
                    // itself.
                    i = j - 1;
                }
            }

            attachments.RemoveAll(a => nestedAttachments.Contains(a));
        }
        /// <summary>
        /// The path is normalized and lower-cased as VerifyAttachments does with resolver paths, so
        /// it matches only if it is the same full path the resolver produces.
        /// </summary>
        internal void RegisterDeletedPath(string path)
        {
            lock (_syncRoot)
                _deletedPaths.Add(path.Normalize().ToLower());
        }
        /// <summary>
        /// Moves a file to the desktop under its own name, or under a name chosen by the utility
        /// when one already exists there. Returns the new path, or null after showing the error
        /// message.
        /// </summary>
        private string MoveFileToDesktop(string path)
        {
            string fileName = System.IO.Path.GetFileName(path);
            string desktopPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop), fileName);
            if (System.IO.File.Exists(desktopPath))
            {
                desktopPath = FileNameUtility._xxx_xx_x____x_xx_x__(desktopPath);
            }

            try
            {
                System.IO.File.Move(path, desktopPath);
                return desktopPath;
            }
            catch (System.Exception ex)
            {
                _userInteraction._x______xx_xxx_x__x(Localizer.GetText(Unscramble("", ""), 0, false), ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Callers write back no new path when this returns null.
        /// </summary>
        private string MoveFolderToDesktop(string path)
        {
            return null;
        }
        /// <summary>
        /// Builds a seed from the sum of the key's first four characters, then XORs each character
        /// of data with the seed plus seven times its index, modulo 255. For example, the character
        /// at index 2 is XORed with (seed + 14) % 255.
        /// </summary>
        private static string Unscramble(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
