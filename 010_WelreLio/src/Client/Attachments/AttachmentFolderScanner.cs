/*
 * Reconciles a source folder on disk with the attachment records stored for it in a brain.
 * ScheduleScan hands a request to a delayed executor, which later calls ScanFolder with it.
 * ScanFolder walks the folder breadth-first and matches what it finds against the stored File,
 * Folder, SubFile and SubFolder records, sorting them into missing, new and modified lists. A
 * missing record is deleted only if MarkDeleted flagged its path earlier or, for folders, if the
 * record is under a minute old. The pending-deletion set is shared between MarkDeleted and scans
 * under _syncLock, and all record changes go through one session committed at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixlerio.Imaging;
using WelreLio.Core;
using WelreLio.Core.Connections;
using WelreLio.Core.Models;
using WelreLio.Core.Paths;
using WelreLio.Core.Results;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Attachments
{
    /// <summary>
    /// The pending-deletion and warned-source sets live on the instance, so MarkDeleted only
    /// affects scans run by this same scanner.
    /// </summary>
    public sealed class AttachmentFolderScanner
    {
        private static readonly ILogger Logger = LogManager.GetLogger(DecryptString("", "èæXzú\u008D\u0017~®²"));
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly IBrainFilePathResolverFactory _pathResolverFactory;
        private readonly BrainSessionFactory _sessionFactory;
        private readonly AttachmentDataManager _dataManager;
        private readonly AttachmentDownloader _downloader;
        private readonly IUserInteraction _userInteraction;
        private readonly IGraphicsManager _graphicsManager;
        /// <summary>
        /// Holds queued scan requests as (source id, source type, brain) tuples under the string
        /// key built in ScheduleScan, and runs ScanFolder for each one.
        /// </summary>
        private readonly InvokingDelayedActionExecutor<Tuple<Guid, Attachment.AttachmentSourceType, BrainInfo>> _scanExecutor;
        /// <summary>
        /// Guards _pendingDeletions, which MarkDeleted fills and ScanFolder consumes.
        /// </summary>
        private object _syncLock = new object();
        /// <summary>
        /// Holds normalized, lower-cased full paths. A scan that finds one of these paths missing
        /// deletes its record and removes the path from the set, so each mark is used once.
        /// </summary>
        private HashSet<string> _pendingDeletions = new HashSet<string>();
        /// <summary>
        /// Sources already shown the path-length warning. Nothing in this class removes entries, so
        /// each source gets that warning at most once per scanner.
        /// </summary>
        private HashSet<Guid> _warnedSources = new HashSet<Guid>();

        public AttachmentFolderScanner (IBrainDataConnectionManager connectionManager, IBrainFilePathResolverFactory pathResolverFactory, BrainSessionFactory sessionFactory, AttachmentDataManager dataManager, AttachmentDownloader downloader, IUserInteraction userInteraction, IGraphicsManager graphicsManager)
        {
            _connectionManager = connectionManager;
            _pathResolverFactory = pathResolverFactory;
            _sessionFactory = sessionFactory;
            _dataManager = dataManager;
            _downloader = downloader;
            _userInteraction = userInteraction;
            _graphicsManager = graphicsManager;
            _scanExecutor = new InvokingDelayedActionExecutor<Tuple<Guid, Attachment.AttachmentSourceType, BrainInfo>>(1000, ScanFolder, false);
        }

        /// <summary>
        /// Builds a seed character from the sum of the first four key characters. Each character of
        /// value is then XORed with a mask that moves by 7 per position.
        /// </summary>
        private static string DecryptString (string value, string key)
        {
            // The sum is cast to char, so it wraps at 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // % binds tighter than ^, so the mask is (seed + index * 7) % 255, which is always
                // 0 to 254 and only touches the low byte. For example, a seed of 300 gives mask 45
                // at index 0 and 52 at index 1.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// The key joins the brain id and the source id, so requests for the same source in the
        /// same brain share one executor key. The executor decides how repeated keys are handled.
        /// </summary>
        public void ScheduleScan (Guid sourceId, Attachment.AttachmentSourceType sourceType, BrainInfo brain)
        {
            string key = brain.Id.ToString() + sourceId.ToString();
            _scanExecutor.AddAction(key, new Tuple<Guid, Attachment.AttachmentSourceType, BrainInfo>(sourceId, sourceType, brain));
        }

        /// <summary>
        /// Runs in four phases: collect paths on disk, read the stored records over a short-lived
        /// connection, compare the two, then apply deletions, additions and updates in one session.
        /// </summary>
        private void ScanFolder (Tuple<Guid, Attachment.AttachmentSourceType, BrainInfo> request)
        {
            Guid sourceId = request.Item1;
            Attachment.AttachmentSourceType sourceType = request.Item2;
            BrainInfo brain = request.Item3;
            IBrainFilePathResolver resolver = _pathResolverFactory.Create(brain);
            string folder;
            // If the resolver cannot produce the folder path, the scan ends with no changes and no
            // message.
            try
            {
                folder = resolver.GetSourceFolderPath(sourceId);
            }
            catch (Exception)
            {
                return;
            }
            List<string> files = new List<string>();
            List<string> folders = new List<string>();
            resolver.GetSourceFolderName(sourceId).ToLower();
            Queue<string> pending = new Queue<string>();
            // When the folder does not exist, nothing is queued and the disk lists stay empty.
            // Every stored entry then counts as missing, but it is still deleted only if it was
            // marked or is a recent folder.
            if (Directory.Exists(folder))
            {
                pending.Enqueue(folder);
            }
            // Breadth-first walk: each dequeued directory adds its files to files and its
            // subdirectories to folders and to the queue.
            while (pending.Count > 0)
            {
                string directory = pending.Dequeue();
                // Depth cutoff by path length beyond the root. With a 10-character root, a
                // 165-character directory path exceeds it by 155, so the directory is not
                // enumerated. It is also taken back out of folders, where its parent put it, so it
                // gets no record either.
                if (directory.Length - folder.Length > 150)
                {
                    if (folders.Contains(directory))
                    {
                        folders.Remove(directory);
                    }
                    // Warns only the first time this source hits the limit; the directory is
                    // skipped whether or not the warning is shown.
                    if (!_warnedSources.Contains(sourceId))
                    {
                        string title = Localization.GetString(DecryptString("ô¥´½´»\u0086Ä·\u0099ikkqHLkU\\~2958\n\u0004\u0015\u0019\nËíþÿõÇÀúÒª¬", ""), 0, false);
                        string messageKey = DecryptString("ÈæéÍÛ\u009Eñ×©©\u0095µ\u008D\u008C\u008A\u0084³davidPLSX \u00063!", "Þ\u000B±ñg7j?Ü");
                        string[] messageArguments = new string[]
                        {
                            150.ToString(DecryptString("e\u0002", "Á«\u0013ªÈ"))
                        };
                        _userInteraction.ShowMessage(title, Localization.GetString(messageKey, messageArguments) + DecryptString("´", "") + directory);
                        _warnedSources.Add(sourceId);
                    }
                    continue;
                }
                foreach (string item in Directory.EnumerateFiles(directory))
                {
                    string fileName = Path.GetFileName(item);
                    // Skips empty names, names starting with '.', '~' or '$', and names ending in
                    // the suffix returned by DecryptString.
                    if (!string.IsNullOrEmpty(fileName) && fileName[0] != '.' && fileName[0] != '~' && fileName[0] != '$' && !fileName.EndsWith(DecryptString("$X\u007FqI_Q", "ËÕ®¹R\u009DL°H~t\u000B")))
                    {
                        files.Add(item);
                    }
                }
                foreach (string subDirectory in Directory.EnumerateDirectories(directory))
                {
                    // A subdirectory whose name starts with '.' is skipped with everything under
                    // it, because it is never queued.
                    if (Path.GetFileName(subDirectory)[0] != '.')
                    {
                        folders.Add(subDirectory);
                        pending.Enqueue(subDirectory);
                    }
                }
            }
            // With no stored attachments, position stays 0 and new entries get -1.
            double position = 0d;
            IEnumerable<Attachment> indexedEntries;
            bool hasNotes;
            using (BrainDataConnection connection = _connectionManager.GetConnection(brain))
            {
                List<Attachment> attachments = connection.GetAttachments(sourceId);
                if (attachments.Count > 0)
                {
                    // The smallest stored Position, minus one at the step below, places new
                    // entries before every existing one. For example, a minimum of 3.5 gives new
                    // entries 2.5.
                    position = attachments.Select((Attachment attachment) =>
                    {
                        return attachment.Position;
                    }).Min();
                }
                // The Where is deferred but reads a list that is already built, so enumerating it
                // after the connection is disposed still works.
                indexedEntries = attachments.Where((Attachment attachment) =>
                {
                    return attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.Folder || attachment.Type == AttachmentType.SubFile || attachment.Type == AttachmentType.SubFolder;
                });
                // Prevents a second Notes record: with one already stored, files in the notes
                // folder are skipped further down.
                hasNotes = attachments.Any((Attachment attachment) =>
                {
                    return attachment.Type == AttachmentType.Notes;
                });
            }
            position -= 1.0;
            List<Attachment> missingEntries = new List<Attachment>();
            List<Attachment> deletedEntries = new List<Attachment>();
            List<Attachment> newEntries = new List<Attachment>();
            List<Attachment> modifiedEntries = new List<Attachment>();
            foreach (Attachment entry in indexedEntries)
            {
                string fullPath = resolver.GetFullPath(entry);
                // Both sides of each match are Unicode-normalized and lower-cased, so the match
                // ignores case.
                string normalizedPath = resolver.GetFullPath(entry).Normalize().ToLower();
                if (entry.Type == AttachmentType.File || entry.Type == AttachmentType.SubFile)
                {
                    // Matched disk paths are removed, so the files left over are the new ones. If
                    // two records point at the same path, the first takes the match and the second
                    // is reported missing.
                    if (files.RemoveAll((string path) =>
                    {
                        return path.Normalize().ToLower() == normalizedPath;
                    }) == 0)
                    {
                        missingEntries.Add(entry);
                    }
                    else if (brain.CheckModifications)
                    {
                        DateTime? modificationDateTime = entry.FileModificationDateTime;
                        if (!modificationDateTime.HasValue)
                        {
                            // A record with no stored modification time is always treated as
                            // modified.
                            modifiedEntries.Add(entry);
                        }
                        else
                        {
                            FileInfo fileInfo = new FileInfo(fullPath);
                            TimeSpan difference = fileInfo.LastWriteTimeUtc - modificationDateTime.Value;
                            // Counts as modified when the disk write time is more than one second
                            // later than the stored time, or when the length differs. A stored
                            // 10:00:00 against 10:00:00.8 on disk is not modified. A disk time
                            // earlier than the stored one counts only if the length changed.
                            if (difference.TotalSeconds > 1d || fileInfo.Length != entry.DataLength)
                            {
                                modifiedEntries.Add(entry);
                            }
                        }
                    }
                }
                else if (entry.Type == AttachmentType.Folder || entry.Type == AttachmentType.SubFolder)
                {
                    if (folders.RemoveAll((string path) =>
                    {
                        return path.Normalize().ToLower() == normalizedPath;
                    }) == 0)
                    {
                        missingEntries.Add(entry);
                    }
                }
            }
            // Every file still in the list has no record and becomes a new entry.
            foreach (string file in files)
            {
                // Unlike over-long directories, an over-long file is still recorded after the
                // one-time warning.
                if (file.Length - folder.Length > 150 && !_warnedSources.Contains(sourceId))
                {
                    string title = Localization.GetString(DecryptString("\t.!*\u0001\0\u000B[:âãýýûòÂõß¦\u0088¤£¿\u0086\u0084\u009E\u009Fl}^vs@x\\U\r'!1", "³¼ÞôÕHð"), 0, false);
                    string messageKey = DecryptString("`^AU3f\t?1\u0001-\u001D\u0015äâüÛýÎÏÂýÇ¥¨±¿¯\u0088\u0088", "");
                    string[] messageArguments = new string[]
                    {
                        150.ToString(DecryptString("³5", ""))
                    };
                    _userInteraction.ShowMessage(title, Localization.GetString(messageKey, messageArguments) + DecryptString("%", "Ó³©ý\u00A0¶Út±ÕH") + file);
                    _warnedSources.Add(sourceId);
                }
                // Every path here was enumerated under folder, so cutting off the root and one
                // separator leaves the relative path.
                string relativePath = file.Substring(folder.Length + 1);
                FileInfo fileInfo = new FileInfo(file);
                string location = relativePath;
                AttachmentType type = AttachmentType.File;
                string name = fileInfo.Name;
                string validName = FileNameHelper.MakeValidFileName(fileInfo.Name, false, true);
                // A relative path that differs from the bare name means the file sits in a
                // subdirectory. Such files become SubFile records with '/' separators.
                if (fileInfo.Name != relativePath)
                {
                    if (Path.DirectorySeparatorChar == '\\')
                    {
                        location = location.Replace('\\', '/');
                    }
                    type = AttachmentType.SubFile;
                    // Inside the notes folder, only the Markdown notes file is kept, and only when
                    // the source has no Notes record yet. It becomes a Notes record whose location
                    // is just the file name.
                    if (location.StartsWith(BrainPaths.NotesFolderName + DecryptString("ê", "\u0092 ÄNð©Oùþ\u0083ð"), StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (hasNotes || !location.Equals(BrainPaths.NotesFolderName + DecryptString("\u0086", "\u0019\u0085`ªVAó'V") + BrainPaths.GetNotesFileName(NoteType.Markdown), StringComparison.InvariantCultureIgnoreCase))
                        {
                            continue;
                        }
                        type = AttachmentType.Notes;
                        location = BrainPaths.GetNotesFileName(NoteType.Markdown);
                    }
                }
                else if (validName != fileInfo.Name)
                {
                    string renamedLocation = location.Replace(fileInfo.Name, validName);
                    string oldPath = Path.Combine(folder, location);
                    string newPath = Path.Combine(folder, renamedLocation);
                    // Logs the old and new paths before the move is attempted.
                    Logger.Info(LogFormatter.Format(DecryptString("", "") + oldPath + DecryptString("JT\u000Fí©·", "ôD[ØNÝ") + newPath + DecryptString("\u0093\u0095", "úÙ\u009CC \u00087"), Array.Empty<object>()), 237);
                    try
                    {
                        File.Move(oldPath, newPath);
                        // The finally block runs both after a successful move and after an
                        // IOException, so the user is told about the new name in either case.
                        continue;
                    }
                    catch (IOException)
                    {
                        Logger.Error(LogFormatter.Format(DecryptString("½bc}}{\u0006Y[\u001B/&&2~\u0003\u0005\u001F\u001F¡¯", "\rÙBÒ\u0085Î¦äãöÀ") + oldPath + DecryptString("\u0008\u0016I+ku", "") + newPath + DecryptString("ÃÅ", ""), Array.Empty<object>()), 241);
                        continue;
                    }
                    finally
                    {
                        _userInteraction.ShowNotification(Notification.Create(Localization.GetString(DecryptString("", "f,ãl\u0081ÇÌú5K\u0006"), new string[]
                        {
                            validName
                        }), Notification.NotificationKind.Information, NotificationPriority.Normal));
                    }
                }
                // Stores the original name, the relative location, the length, the UTC write time,
                // the chosen type and the shared leading position.
                Attachment attachment = new Attachment(brain.BrainId, sourceId, sourceType, name, location, fileInfo.Length, new DateTime?(fileInfo.LastWriteTimeUtc), type, position);
                if (type == AttachmentType.Notes)
                {
                    // The NoteType is set after construction, only for the notes record.
                    attachment.NoteType = NoteType.Default;
                }
                newEntries.Add(attachment);
            }
            // Folders still in the list have no record and become new entries. Only the top-level
            // notes folder is left out, because the check compares the whole relative path.
            foreach (string subFolder in folders)
            {
                string relativePath = subFolder.Substring(folder.Length + 1);
                if (!relativePath.Equals(BrainPaths.NotesFolderName, StringComparison.InvariantCultureIgnoreCase))
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(subFolder);
                    string location = relativePath;
                    AttachmentType type;
                    // A folder directly under the root becomes Folder; deeper ones become
                    // SubFolder with '/' separators.
                    if (directoryInfo.Name == relativePath)
                    {
                        type = AttachmentType.Folder;
                    }
                    else
                    {
                        type = AttachmentType.SubFolder;
                        if (Path.DirectorySeparatorChar == '\\')
                        {
                            location = location.Replace('\\', '/');
                        }
                    }
                    // Folder records carry length 0 and no modification time.
                    Attachment attachment = new Attachment(brain.BrainId, sourceId, sourceType, directoryInfo.Name, location, 0L, default(DateTime?), type, position);
                    newEntries.Add(attachment);
                }
            }
            // An Unknown source type is resolved by looking the id up first as a thought, then as
            // a link.
            if (newEntries.Count > 0 && sourceType == Attachment.AttachmentSourceType.Unknown)
            {
                Attachment.AttachmentSourceType resolvedSourceType;
                if (_dataManager.GetThought(brain, sourceId).IsSuccess())
                {
                    resolvedSourceType = Attachment.AttachmentSourceType.Thought;
                }
                else if (_dataManager.GetLink(brain, sourceId).IsSuccess())
                {
                    resolvedSourceType = Attachment.AttachmentSourceType.Link;
                }
                else
                {
                    // If the id is neither a thought nor a link, the scan logs the id, the count
                    // and the first entry, then returns. No deletion, addition or update from this
                    // scan is applied.
                    Logger.Info(LogFormatter.Format(DecryptString("\u0098\u008D\u009C\u009C\u0093Þhb`;NFSVJ l2z\u0015\0\0\u0003\u001Aìÿ²öÒ\u0087ÂÜÒ¨ê¦±«\u008EÍ\u009D\u009F#q!e1\u0006L@O#*8:;\u000B\u0018\0.îÉëò³çÄÇ×´ýî®í\u009EÄÑ¾iu}a<B^EY\\. 15\u0016SP\u000CMø¬ÓºÚ\u009AÒ\u0098", "á °)ò,\u0016\u0018N#²;¿"), new object[]
                    {
                        sourceId,
                        newEntries.Count,
                        newEntries[0].Location,
                        newEntries[0].Name
                    }), 306);
                    return;
                }
                foreach (Attachment entry in newEntries)
                {
                    entry.SourceType = resolvedSourceType;
                }
            }
            // Only the reading and consuming of _pendingDeletions happens under the lock; database
            // work happens after it is released.
            lock (_syncLock)
            {
                // Drops records that sit under a missing folder, so only the folder itself is
                // judged below.
                RemoveNestedEntries(resolver, missingEntries);
                foreach (Attachment entry in missingEntries)
                {
                    string normalizedPath = resolver.GetFullPath(entry).Normalize().ToLower();
                    if (_pendingDeletions.Contains(normalizedPath))
                    {
                        _pendingDeletions.Remove(normalizedPath);
                        deletedEntries.Add(entry);
                    }
                    else if (entry.Type == AttachmentType.Folder || entry.Type == AttachmentType.SubFolder)
                    {
                        // A missing folder record created less than a minute ago is deleted even
                        // without a mark. Older unmarked records stay in the database.
                        TimeSpan age = DateTime.UtcNow - entry.CreationDateTime;
                        if (age.TotalMinutes < 1.0)
                        {
                            deletedEntries.Add(entry);
                        }
                    }
                }
            }
            using (BrainSession session = _sessionFactory.OpenSession(brain))
            {
                foreach (Attachment entry in deletedEntries)
                {
                    // If deletion is refused, the file is queued for download again and the user
                    // is shown its full path.
                    if (_dataManager.DeleteAttachment(session, entry.Id, false).IsPermissionDenied())
                    {
                        _downloader.Enqueue(brain.Id, brain.BrainId, entry.Id);
                        string fullPath = resolver.GetFullPath(entry);
                        _userInteraction.ShowMessage(Localization.GetString(DecryptString("ÍâýæýÄÏ\u009FíÑ§¸\u00A0³\u008D\u009B\u0099\u008D\u009BbK}wGmU[[1)", "}\u000B\u008Dj@Ò"), 0, false), Localization.GetString(DecryptString("ÙþÑÚÑÐÛë\u0099½»\u0094\u009C\u0087\u0099\u008Flvv~gACSy!'7-\u0005", "e³ç\u0093Hª"), 1, new string[]
                        {
                            fullPath
                        }));
                    }
                }
                // In a brain that cannot be edited, new items are not added; they are moved off to
                // the desktop instead, followed by one message.
                if (!brain.CanEdit && newEntries.Count > 0)
                {
                    foreach (Attachment entry in newEntries)
                    {
                        string fullPath = resolver.GetFullPath(entry);
                        if (entry.Type == AttachmentType.File || entry.Type == AttachmentType.SubFile)
                        {
                            MoveFileToDesktop(fullPath);
                        }
                        else if (entry.Type == AttachmentType.Folder || entry.Type == AttachmentType.SubFolder)
                        {
                            MoveFolderToDesktop(fullPath);
                        }
                    }
                    _userInteraction.ShowMessage(Localization.GetString(DecryptString("", "\u0082Ó\u0014Ya°Qç¹#"), 0, false), Localization.GetString(DecryptString("", ""), 0, false) + DecryptString("Ù", "") + Localization.GetString(DecryptString("", ""), 0, false));
                }
                else
                {
                    foreach (Attachment entry in newEntries)
                    {
                        OperationResult addResult = _dataManager.AddAttachment(session, entry, false, null, true, "");
                        // If adding is refused, the user gets a message and the item is moved off
                        // to the desktop.
                        if (addResult.IsPermissionDenied())
                        {
                            string fullPath = resolver.GetFullPath(entry);
                            _userInteraction.ShowMessage(Localization.GetString(DecryptString("ð¡¸¡¸\u0087\u0082À\u00A0\u0092e~fqOUGOY'\u000C84:%\u0005\u0015\u0015åì", "\u001E½Ç\u001A{óf"), 0, false), Localization.GetString(DecryptString("ÙþÑÚÑÐÛë\u0099½»\u0094\u009C\u0087\u0099\u008Flvv~gACS~,*<>\u0005", "pª+NT\u0088éõ^\u00078Ð\u009E"), 1, new string[]
                            {
                                fullPath
                            }));
                            if (entry.Type == AttachmentType.File || entry.Type == AttachmentType.SubFile)
                            {
                                MoveFileToDesktop(fullPath);
                            }
                            else if (entry.Type == AttachmentType.Folder || entry.Type == AttachmentType.SubFolder)
                            {
                                MoveFolderToDesktop(fullPath);
                            }
                        }
                        else if (addResult.IsFailure())
                        {
                            string fullPath = resolver.GetFullPath(entry);
                            // For another failure with a name longer than 150 characters, the user
                            // is offered a shortening. Other failures are logged and reported.
                            if (entry.Name.Length > 150)
                            {
                                string[] options = new string[]
                                {
                                    Localization.GetString(DecryptString("=óùàôÌ\u0087äÅË«¯²®\u0084", "ânÆg\u0094\u0084@^TXÙ"), 0, false),
                                    Localization.GetString(DecryptString("öÎ¶½¿¹ð¡\u0083½\u0095vHdc\u007FFD", "\u008Aò\u0083³T"), 0, false)
                                };
                                string title = Localization.GetString(DecryptString("Mb}f}DO\u001F~^/!1?6\u00061\u0013\u001AÄøçûÂÀÂÓÓ°\u0085³´\u0085³\u0081\u009A°keu", "gµ©9Î\u008C"), 0, false);
                                string messageKey = DecryptString("êËÆÏ¢\u00AD´ö\u0099\u0087\u0084\u0098\u009Eg^~Y{Bl@O#*8:;\u000B\u0018=\u001BìíÛùòèÄÜÞ", "");
                                string[] messageArguments = new string[]
                                {
                                    entry.Name,
                                    150.ToString(DecryptString(" E", "Ø\u0012Î´URXF\u009F§"))
                                };
                                // Only the first option shortens. The renamed item is not recorded
                                // in this scan.
                                if (_userInteraction.Ask(title, Localization.GetString(messageKey, 1, messageArguments), options) == options[0])
                                {
                                    string extension = Path.GetExtension(fullPath);
                                    string directory = Path.GetDirectoryName(fullPath);
                                    string shortenedName;
                                    if (extension != null && extension.Length > 0)
                                    {
                                        // Keeps the extension and cuts the stem so the total is
                                        // 150. For example, a 160-character name ending in ".txt"
                                        // becomes its first 146 characters plus ".txt".
                                        shortenedName = entry.Name.Substring(0, 150 - extension.Length) + extension;
                                    }
                                    else
                                    {
                                        shortenedName = entry.Name.Substring(0, 150);
                                    }
                                    string shortenedPath = Path.Combine(directory, shortenedName);
                                    if (File.Exists(fullPath))
                                    {
                                        File.Move(fullPath, shortenedPath);
                                    }
                                    else if (Directory.Exists(fullPath))
                                    {
                                        Directory.Move(fullPath, shortenedPath);
                                    }
                                }
                            }
                            else
                            {
                                // The log entry and the message both use only the first error of
                                // the result.
                                Logger.Error(LogFormatter.Format(DecryptString("0\u001Cíç÷ý\u0080ÓÁ\u0095Ý·¾°»·Æ", "9p\u0019³k\"~A»") + fullPath + DecryptString("\u0003UelJ^\t\u001A", "R\u0016(x³8\t") + addResult.Errors[0], Array.Empty<object>()), 409);
                                _userInteraction.ShowMessage(Localization.GetString(DecryptString("8\u0019ðùðÿú\u0088ëÕÒ®¬´\u0083±¤\u0088\u0097»v}qtvHI]N", ""), 0, false), Localization.GetString(DecryptString("", "jGÝWÕ¡"), 1, new string[]
                                {
                                    entry.Name,
                                    addResult.Errors[0]
                                }));
                            }
                        }
                    }
                }
                foreach (Attachment entry in modifiedEntries)
                {
                    string fullPath = resolver.GetFullPath(entry);
                    FileInfo fileInfo = new FileInfo(fullPath);
                    // Stores the new write time and length. If that is refused, the stored file is
                    // queued for download again and the local copy is moved off to the desktop.
                    if (_dataManager.UpdateAttachmentFileInfo(session, entry.Id, fileInfo.LastWriteTimeUtc, fileInfo.Length).IsPermissionDenied())
                    {
                        _downloader.Enqueue(brain.Id, brain.BrainId, entry.Id);
                        string movedPath = null;
                        if (entry.Type == AttachmentType.File || entry.Type == AttachmentType.SubFile)
                        {
                            movedPath = MoveFileToDesktop(fullPath);
                        }
                        else if (entry.Type == AttachmentType.Folder || entry.Type == AttachmentType.SubFolder)
                        {
                            movedPath = MoveFolderToDesktop(fullPath);
                        }
                        // A move that failed returns null, so no external location is recorded in
                        // that case.
                        if (movedPath != null)
                        {
                            _dataManager.SetExternalLocation(session, entry.Id, movedPath);
                        }
                        _userInteraction.ShowMessage(Localization.GetString(DecryptString("1æùâùøÃ\u0083áÕ£¼¤¿±\u0097\u0085\u0089\u009FfOy{{fDRT&-", "?Èf\u000EÕÅ]oÑªÇ\u0092"), 0, false), Localization.GetString(DecryptString("¶fybyxC\u0003aU#<$?1\u0017\u0005\t\u001FåÎæúøçÃÓ×§¢", ""), 1, new string[]
                        {
                            fullPath
                        }));
                    }
                    else
                    {
                        // After a successful update of an image, the cached image and its
                        // thumbnail for that path are dropped, so the new content is loaded from
                        // disk.
                        string extension = Path.GetExtension(fullPath).ToLower();
                        if (AttachmentDataManager.ImageExtensions.Contains(extension))
                        {
                            if (entry.Type == AttachmentType.File || entry.Type == AttachmentType.Icon)
                            {
                                _graphicsManager.ImageCache.Remove(fullPath);
                                ThumbnailCache.Instance.Invalidate(fullPath, null);
                            }
                        }
                    }
                }
                // One commit covers every deletion, addition and update made in this scan.
                session.Commit();
            }
        }

        /// <summary>
        /// Removes every entry that lies under another entry that is a Folder or SubFolder, keeping
        /// only the outermost folder.
        /// </summary>
        private void RemoveNestedEntries(IBrainFilePathResolver resolver, List<Attachment> entries)
        {
            // With zero or one entry, nothing can be nested.
            if (entries.Count <= 1)
            {
                return;
            }
            List<Tuple<string, Attachment>> sortedEntries = new List<Tuple<string, Attachment>>();
            List<Attachment> nestedEntries = new List<Attachment>();
            foreach (Attachment entry in entries)
            {
                string normalizedPath = resolver.GetFullPath(entry).Normalize().ToLower();
                char separator = Path.DirectorySeparatorChar;
                // The trailing separator stops "c:\r\a\" from counting as a parent of "c:\r\ab\".
                sortedEntries.Add(new Tuple<string, Attachment>(normalizedPath + separator.ToString(), entry));
            }
            // Sorting places entries under a folder right after it. For example, "c:\r\x\" is
            // followed by "c:\r\x\y.txt\".
            sortedEntries.Sort((Tuple<string, Attachment> first, Tuple<string, Attachment> second) =>
            {
                return first.Item1.CompareTo(second.Item1);
            });
            for (int index = 0; index < sortedEntries.Count; index++)
            {
                if (sortedEntries[index].Item2.Type == AttachmentType.Folder || sortedEntries[index].Item2.Type == AttachmentType.SubFolder)
                {
                    Tuple<string, Attachment> parent = sortedEntries[index];
                    int next = index + 1;
                    // Collects the run of following keys that start with the folder's key.
                    while (next < sortedEntries.Count && sortedEntries[next].Item1.StartsWith(parent.Item1))
                    {
                        nestedEntries.Add(sortedEntries[next].Item2);
                        next++;
                    }
                    // Jumps past that run, so folders nested inside it are not processed again.
                    index = next - 1;
                }
            }
            entries.RemoveAll((Attachment entry) =>
            {
                return nestedEntries.Contains(entry);
            });
        }

        /// <summary>
        /// Records a path whose disappearance the next scan treats as an intended deletion. The key
        /// is normalized and lower-cased the same way ScanFolder builds its lookups, so they match.
        /// </summary>
        internal void MarkDeleted (string path)
        {
            lock (_syncLock)
            {
                _pendingDeletions.Add(path.Normalize().ToLower());
            }
        }

        /// <summary>
        /// Moves the file to the desktop under its own name, or under a unique variant if that name
        /// is taken. It returns the new path, or null after showing the exception message if the
        /// move throws.
        /// </summary>
        private string MoveFileToDesktop (string path)
        {
            string fileName = Path.GetFileName(path);
            string targetPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);
            if (File.Exists(targetPath))
            {
                targetPath = BrainPaths.GetUniqueFilePath(targetPath);
            }
            try
            {
                File.Move(path, targetPath);
                return targetPath;
            }
            catch (Exception exception)
            {
                _userInteraction.ShowMessage(Localization.GetString(DecryptString("", ""), 0, false), exception.Message);
                return null;
            }
        }

        private string MoveFolderToDesktop (string path)
        {
            return null;
        }
    }
}
