/*
 * Reconciles the attachment records stored for a unit with the files and folders actually present
 * in that unit's source directory on disk. Verification requests are keyed by client and unit and
 * handed to a merging queue, whose callback walks the directory breadth-first and compares what it
 * finds with the stored entries. The comparison produces lists of entries to delete, to add and to
 * update, which are then applied inside one file system operation scope that is completed at the
 * end, with user notifications and moves of files to the desktop along the way. The set of
 * moved-away paths is shared with MarkMovedAway under a lock, so a path must be marked before the
 * pass that finds it missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

#pragma warning disable

namespace WelreLio.Client
{
    public sealed class AttachmentSourceDirectoryVerifier : IAttachmentSourceDirectoryVerifier
    {
        /// <summary>
        /// Limit, in characters, on how far a scanned path may reach past the source directory
        /// path; it also caps entry names when offering to shorten them. Example: a 30-character
        /// source directory and a 190-character directory path give 160, which is over the limit.
        /// </summary>
        private const int MaxRelativePathLength = 150;

        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly IBrainFilePathResolverFactory _pathResolverFactory;
        private readonly IBrainFileSystemOperationService _fileSystemOperations;
        private readonly BrainFileService _fileService;
        private readonly IClientLogic _clientLogic;
        private readonly IClientNotifications _notifications;
        private readonly IGraphicsManager _graphicsManager;
        /// <summary>
        /// Pending verifications, keyed per client and unit so that the queue can merge repeated
        /// requests for the same pair; ProcessQueueItem is the callback for each item taken from
        /// it.
        /// </summary>
        private readonly AsyncContinuousMergeQueue<Tuple<Guid, BrainSourceDirectoryEntry.EntrySourceType, DoVerifyAttachmentSourceDirectoryRequest>> _verificationQueue;
        /// <summary>
        /// Guards _movedAwayPaths, which MarkMovedAway writes and the verification pass reads and
        /// consumes.
        /// </summary>
        private readonly object _syncRoot = new object();
        /// <summary>
        /// Normalized, lower-cased paths marked by MarkMovedAway; a stored entry found missing at
        /// one of these paths has its record deleted, and the mark is removed once used.
        /// </summary>
        private HashSet<string> _movedAwayPaths = new HashSet<string>();
        /// <summary>
        /// Units already warned about paths past MaxRelativePathLength; nothing here clears it, so
        /// each unit gets that warning at most once for the life of this instance.
        /// </summary>
        private HashSet<Guid> _reportedUnits = new HashSet<Guid>();
        public AttachmentSourceDirectoryVerifier(
            IBrainDataConnectionManager connectionManager,
            IBrainFilePathResolverFactory pathResolverFactory,
            IBrainFileSystemOperationService fileSystemOperations,
            BrainFileService fileService,
            IClientLogic clientLogic,
            IClientNotifications notifications,
            IGraphicsManager graphicsManager)
        {
            _connectionManager = connectionManager;
            _pathResolverFactory = pathResolverFactory;
            _fileSystemOperations = fileSystemOperations;
            _fileService = fileService;
            _clientLogic = clientLogic;
            _notifications = notifications;
            _graphicsManager = graphicsManager;
            _verificationQueue = new AsyncContinuousMergeQueue<Tuple<Guid, BrainSourceDirectoryEntry.EntrySourceType, DoVerifyAttachmentSourceDirectoryRequest>>(
                1000, ProcessQueueItem, false);
        }

        public void QueueVerification(Guid unitId, BrainSourceDirectoryEntry.EntrySourceType sourceType, DoVerifyAttachmentSourceDirectoryRequest request)
        {
            // The key is the client id text followed by the unit id text, so two requests from the
            // same client for the same unit share one key.
            string key = request.ClientId.ToString() + unitId.ToString();
            _verificationQueue.EnqueueOrMerge(key, new Tuple<Guid, BrainSourceDirectoryEntry.EntrySourceType, DoVerifyAttachmentSourceDirectoryRequest>(unitId, sourceType, request));
        }

        /// <summary>
        /// Queue callback: any exception from the verification pass is caught and logged as a
        /// warning, so one failing unit does not propagate out of the queue's processing.
        /// </summary>
        private void ProcessQueueItem(Tuple<Guid, BrainSourceDirectoryEntry.EntrySourceType, DoVerifyAttachmentSourceDirectoryRequest> item)
        {
            try
            {
                VerifySourceDirectory(item);
            }
            catch (Exception ex)
            {
                Logger.LogWarning(LogMessage.Format(Decode("\u000B.>8,\u000C\u0002\u0014ZäðìóíÐÂÝ×à£»§µ\u008D\u008DÑ\u00ADpcoayb^EY\\. 15\u0016\u001AJW", "¢\u0095*ß~w\u0018Û") + $"{ex}", Array.Empty<object>()), 74);
            }
        }

        /// <summary>
        /// Runs one reconciliation in stages: scan the disk, read stored entries, match the two,
        /// build new entries, resolve the source type, filter removals, and apply all changes in a
        /// single scope.
        /// </summary>
        private void VerifySourceDirectory(Tuple<Guid, BrainSourceDirectoryEntry.EntrySourceType, DoVerifyAttachmentSourceDirectoryRequest> item)
        {
            Guid unitId = item.Item1;
            BrainSourceDirectoryEntry.EntrySourceType sourceType = item.Item2;
            DoVerifyAttachmentSourceDirectoryRequest request = item.Item3;
            // The same resolver is used both to find the source directory and to turn stored
            // entries into external paths, so disk paths and stored entries are compared through
            // one mapping.
            IBrainFilePathResolver pathResolver = _pathResolverFactory.GetPathResolver(request);
            string sourceDirectory;
            try
            {
                sourceDirectory = pathResolver.ResolveSourceDirectory(unitId);
            }
            catch (Exception)
            {
                return;  //  Not available, not supported etc.
            }
            List<string> files = new List<string>();  //  Files
            List<string> directories = new List<string>();  //  Directories
            pathResolver.GetBrainDirectory(unitId).ToLower();
            // Breadth-first walk of the source directory. If the directory does not exist nothing
            // is queued, so files and directories stay empty and every stored file or folder entry
            // is treated as missing.
            Queue<string> pending = new Queue<string>();
            if (Directory.Exists(sourceDirectory))
                pending.Enqueue(sourceDirectory);
            while (pending.Count > 0)
            {
                string directory = pending.Dequeue();
                // Compares absolute path lengths. A directory over the limit is skipped together
                // with its files and subdirectories, and it is dropped from directories so no
                // folder entry is created for it.
                if (directory.Length - sourceDirectory.Length > MaxRelativePathLength)
                {
                    //  Too deep!
                    if (directories.Contains(directory))
                        directories.Remove(directory);
                    // The message is shown only the first time a unit hits the limit; later
                    // occurrences are skipped silently.
                    if (!_reportedUnits.Contains(unitId))
                    {
                        _notifications.ShowMessage(Localization.Translate(Decode("", ""), 0, false),
                            Localization.Translate(Decode("5\u0005\u000Cêþ½ÜÈÄÊðÒ¨¯·«®\u0086\u0083\u0090\u008FAsq|ECcTD", "c\u008C\u009Dâ"), new string[] { MaxRelativePathLength.ToString(Decode("9N", "")) }) + Decode("ü", "_ÏöÐæ\u009F¨ÂWÛVì") + directory);
                        _reportedUnits.Add(unitId);  //  Avoid repeated reporting
                    }
                    continue;
                }
                // Files whose name is empty, starts with '.', '~' or '$', or ends with a fixed
                // suffix are left out of the scan.
                foreach (string file in Directory.EnumerateFiles(directory))
                {
                    string fileName = Path.GetFileName(file);
                    if (string.IsNullOrEmpty(fileName) || fileName[0] == '.' || fileName[0] == '~' || fileName[0] == '$' || fileName.EndsWith(Decode("\u000BeTT.:*", "")))
                        continue;
                    files.Add(file);
                }
                // Subdirectories whose name starts with '.' are skipped along with everything
                // beneath them; all others are both recorded and queued for scanning.
                foreach (string subdirectory in Directory.EnumerateDirectories(directory))
                {
                    if (Path.GetFileName(subdirectory)[0] == '.')
                        continue;
                    directories.Add(subdirectory);
                    pending.Enqueue(subdirectory);
                }
            }
            // New entries get the lowest stored position minus one (see the decrement below), so
            // they sort ahead of everything already stored. Example: stored positions 2.5 and 4
            // give 1.5; with no stored entries the value is -1.
            double position = 0.0;
            List<BrainSourceDirectoryEntry> existingEntries;
            IEnumerable<BrainSourceDirectoryEntry> fileEntries;
            bool hasMetadataEntry;
            // This connection is only used for reading and is disposed before any change is
            // written.
            using (IBrainDataConnection connection = _connectionManager.GetConnection(request))
            {
                existingEntries = connection.GetSourceDirectoryEntries(unitId);
                if (existingEntries.Count > 0)
                    position = existingEntries.Min(entry => entry.Position);
                // Deferred query over the already loaded list; it runs later, after the connection
                // is disposed, against the entries held in memory.
                fileEntries = existingEntries.Where(entry =>
                    entry.Type == BrainSourceDirectoryEntryType.File ||
                    entry.Type == BrainSourceDirectoryEntryType.Folder ||
                    entry.Type == BrainSourceDirectoryEntryType.NestedFile ||
                    entry.Type == BrainSourceDirectoryEntryType.NestedFolder);
                // When a metadata entry already exists, the properties file in the extra-data
                // directory is not added again.
                hasMetadataEntry = existingEntries.Any(entry => entry.Type == BrainSourceDirectoryEntryType.Metadata);
            }
            position--;  //  Place new entries before existing ones
            List<BrainSourceDirectoryEntry> removedEntries = new List<BrainSourceDirectoryEntry>();
            List<BrainSourceDirectoryEntry> entriesToDelete = new List<BrainSourceDirectoryEntry>();
            List<BrainSourceDirectoryEntry> newEntries = new List<BrainSourceDirectoryEntry>();
            List<BrainSourceDirectoryEntry> changedEntries = new List<BrainSourceDirectoryEntry>();
            // Matching loop: each stored file or folder entry removes its disk counterparts from
            // files or directories using a Unicode-normalized, lower-cased comparison. Stored
            // entries with no match become removals, and whatever is left on disk afterwards is
            // new.
            foreach (BrainSourceDirectoryEntry entry in fileEntries)
            {
                string entryPath = pathResolver.ConvertToExternalPath(entry);
                string normalizedPath = pathResolver.ConvertToExternalPath(entry).Normalize().ToLower();
                if (entry.Type == BrainSourceDirectoryEntryType.File || entry.Type == BrainSourceDirectoryEntryType.NestedFile)
                {
                    // RemoveAll takes out every match, so disk paths that differ only in case or
                    // normalization all count as this one entry.
                    if (files.RemoveAll(file => file.Normalize().ToLower() == normalizedPath) == 0)
                    {
                        removedEntries.Add(entry);  //  Deleted
                    }
                    else if (request.AllowUpdateSourceDirectories)
                    {
                        // Change detection only runs when the request allows updates; an entry
                        // with no stored modification time is always resynced.
                        if (!entry.FileModificationDateTime.HasValue)
                        {
                            changedEntries.Add(entry);
                        }
                        else
                        {
                            FileInfo fileInfo = new FileInfo(entryPath);
                            DateTime lastWriteTime = fileInfo.LastWriteTimeUtc;
                            TimeSpan? difference = lastWriteTime - entry.FileModificationDateTime;
                            // Example: stored 10:00:00 and disk 10:00:02 gives 2 seconds, which is
                            // over 1, so the entry is resynced; a disk time earlier than the
                            // stored time gives a negative difference and does not count, while a
                            // size mismatch alone is enough.
                            if (difference.Value.TotalSeconds > 1 || fileInfo.Length != entry.DataLength)
                            {
                                changedEntries.Add(entry);  //  Modified, resync
                            }
                        }
                    }
                }
                else if (entry.Type == BrainSourceDirectoryEntryType.Folder || entry.Type == BrainSourceDirectoryEntryType.NestedFolder)
                {
                    // Folders are only checked for presence; they have no time or size comparison.
                    if (directories.RemoveAll(folder => folder.Normalize().ToLower() == normalizedPath) == 0)
                    {
                        removedEntries.Add(entry);  //  Deleted
                    }
                }
            }

            foreach (string file in files)
            {
                // Reports the first over-long file path for the unit; the file is still processed
                // below.
                if (file.Length - sourceDirectory.Length > MaxRelativePathLength && !_reportedUnits.Contains(unitId))
                {
                    //  Too deep!
                    _notifications.ShowMessage(Localization.Translate(Decode("", ""), 0, false),
                        Localization.Translate(Decode("WkRH\\\u001Bz*&4\u001E0\n\t\u0011\tÌèýòíàÔÐß¤¬\u0082·¥", "\u008F×ôµÆ\u0003"), new string[] { MaxRelativePathLength.ToString(Decode("\u009Eç", "ËÝâD\u0013\rÕô")) }) + Decode(")", "\u0099ðc5EÝÐ\u0002") + file);
                    _reportedUnits.Add(unitId);  //  Avoid repeated reporting
                }

                // Strips the source directory and its separator. Example: source "C:\S" and file
                // "C:\S\a\b.txt" give "a\b.txt".
                string relativePath = file.Substring(sourceDirectory.Length + 1);
                FileInfo fileInfo = new FileInfo(file);
                string location = relativePath;
                BrainSourceDirectoryEntryType type = BrainSourceDirectoryEntryType.File;
                string name = fileInfo.Name;
                string validName = FileNameUtil.MakeValidFileName(fileInfo.Name, false, true);
                // A file name that differs from its relative path means the file sits in a
                // subdirectory.
                if (fileInfo.Name != relativePath)
                {
                    //  File in a subdirectory: keep the relative path
                    if (Path.DirectorySeparatorChar == '\\')
                        location = location.Replace('\\', '/');
                    type = BrainSourceDirectoryEntryType.NestedFile;
                    // Files under the extra-data directory are skipped, except the reserved
                    // properties file. That file becomes a Metadata entry located at the reserved
                    // name itself, but only when no metadata entry is stored yet.
                    if (location.StartsWith(BrainFilePaths.ExtraDataDirectoryName + Decode("\u000B", "O8°ë+\u0004ô"), StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (hasMetadataEntry || !location.Equals(
                                BrainFilePaths.ExtraDataDirectoryName + Decode("Ý", "lZ2ù/ÚÁÌ") + BrainFilePaths.GetReservedFileName(BrainNoteType.Properties), StringComparison.InvariantCultureIgnoreCase))
                            continue;
                        type = BrainSourceDirectoryEntryType.Metadata;
                        location = BrainFilePaths.GetReservedFileName(BrainNoteType.Properties);
                    }
                }
                else if (validName != fileInfo.Name)
                {
                    //  Invalid file name: rename, the renamed file is picked up on the next pass
                    string validLocation = location.Replace(fileInfo.Name, validName);
                    string oldPath = Path.Combine(sourceDirectory, location);
                    string newPath = Path.Combine(sourceDirectory, validLocation);
                    Logger.LogWarning(LogMessage.Format(Decode("", "Bt¹¡A\u001D") + oldPath + Decode("9\u0005X\\\u001Af", "¥¸Ïï¦.\u0004\u009BÅ¢l") + newPath + Decode("\u0018h", ""), Array.Empty<object>()), 251);
                    try
                    {
                        // Either outcome skips creating an entry for the old name. The finally
                        // block reports the Renamed activity whether the move succeeded or threw.
                        File.Move(oldPath, newPath);
                        continue;
                    }
                    catch (IOException)
                    {
                        Logger.LogError(LogMessage.Format(Decode("\u0080¬½·\u0087\u008DÐ\u0083\u0091&`{mG\tV^R lt", "2ûá¶2\u000Cl\u0080rB(\u00A0") + oldPath + Decode("ïï¢²ÄÌ", "tè1:\u0094ðO¶mE") + newPath + Decode("ac", "\u0008¯#k»ò\u008E"), Array.Empty<object>()), 255);
                        continue;
                    }
                    finally
                    {
                        _notifications.ReportActivity(ActivityRecord.Create(
                            Localization.Translate(Decode("", "³mÄ×á\u000F<<à!Ê"), new string[] { validName }),
                            ActivityRecord.ActivityKind.Renamed, ActivitySeverity.Info));
                    }
                }

                // Keeps the on-disk name and records its length and last write time in UTC; every
                // new entry in this pass shares the same position.
                BrainSourceDirectoryEntry newEntry = new BrainSourceDirectoryEntry(request.BrainId, unitId, sourceType,
                    name, location, fileInfo.Length, fileInfo.LastWriteTimeUtc, type, position);
                // Metadata entries are given the Note note type.
                if (type == BrainSourceDirectoryEntryType.Metadata)
                    newEntry.NoteType = BrainNoteType.Note;
                newEntries.Add(newEntry);
            }

            // Folder entries are built like file entries; the top-level extra-data directory
            // itself is excluded.
            foreach (string directory in directories)
            {
                string relativePath = directory.Substring(sourceDirectory.Length + 1);
                if (relativePath.Equals(BrainFilePaths.ExtraDataDirectoryName, StringComparison.InvariantCultureIgnoreCase))
                    continue;
                DirectoryInfo directoryInfo = new DirectoryInfo(directory);
                string location = relativePath;
                BrainSourceDirectoryEntryType type;
                // Same top-level test as for files; folder entries carry a length of 0 and no
                // timestamp.
                if (directoryInfo.Name == relativePath)
                {
                    type = BrainSourceDirectoryEntryType.Folder;
                }
                else
                {
                    type = BrainSourceDirectoryEntryType.NestedFolder;
                    if (Path.DirectorySeparatorChar == '\\')
                        location = location.Replace('\\', '/');
                }

                BrainSourceDirectoryEntry newEntry = new BrainSourceDirectoryEntry(request.BrainId, unitId, sourceType,
                    directoryInfo.Name, location, 0L, null, type, position);
                newEntries.Add(newEntry);
            }

            // A NotSet source type is resolved once for all new entries: a registered unit gives
            // Normal and an external unit gives External. If neither is found, a warning is logged
            // and the whole pass ends, so no deletions, additions or updates are applied.
            if (newEntries.Count > 0 && sourceType == BrainSourceDirectoryEntry.EntrySourceType.NotSet)
            {
                BrainSourceDirectoryEntry.EntrySourceType resolvedSourceType;
                if (_fileService.FindRegisteredUnit(request, unitId).HasValue())
                {
                    resolvedSourceType = BrainSourceDirectoryEntry.EntrySourceType.Normal;
                }
                else if (_fileService.FindExternalUnit(request, unitId).HasValue())
                {
                    resolvedSourceType = BrainSourceDirectoryEntry.EntrySourceType.External;
                }
                else
                {
                    Logger.LogWarning(LogMessage.Format(Decode("]JY_^a& \"}\u0008\u0004\u0011\u0018ôâ®ô¼×ÂÞÍØ®¹ô´\u0090É\u009C\u009E\u0090m-crVA\u0010^Ze7c'OH\u000E\u0002\tåèúôÅÉÚÆè¬\u008Bµ¼ñ¥\u0082\u0081\u0095w01c.[\u0003\u0014}+;##~\u0004\u0018\u0007\u001BâàâóóÐ\u0091\u0092Âóºî\u0095ü\u0098Ø\u008CÖ", "\u0085\u00A0A¶_ß1zU"),
                        new object[] { unitId, newEntries.Count, newEntries[0].Location, newEntries[0].Name }), 320);
                    return;
                }

                foreach (BrainSourceDirectoryEntry newEntry in newEntries)
                {
                    newEntry.SourceType = resolvedSourceType;
                }
            }

            // Nested removals are pruned first, so the children of a missing folder are not judged
            // one by one.
            lock (_syncRoot)
            {
                RemoveEntriesInsideFolders(pathResolver, removedEntries);
                foreach (BrainSourceDirectoryEntry removedEntry in removedEntries)
                {
                    string normalizedPath = pathResolver.ConvertToExternalPath(removedEntry).Normalize().ToLower();
                    // A missing entry whose path was marked as moved away has its record deleted
                    // and its mark consumed. Otherwise, only folders created less than a minute
                    // ago are deleted (for example, 30 seconds gives 0.5 minutes); other missing
                    // entries keep their records.
                    if (_movedAwayPaths.Contains(normalizedPath))
                    {
                        //  Moved away on purpose: delete the record
                        _movedAwayPaths.Remove(normalizedPath);
                        entriesToDelete.Add(removedEntry);
                    }
                    else if (removedEntry.Type == BrainSourceDirectoryEntryType.Folder || removedEntry.Type == BrainSourceDirectoryEntryType.NestedFolder)
                    {
                        TimeSpan age = DateTime.UtcNow - removedEntry.CreationDateTime;
                        if (age.TotalMinutes < 1)
                        {
                            entriesToDelete.Add(removedEntry);
                        }
                    }
                }
            }

            // Returns before opening a scope when there is nothing to delete, add or update.
            if (entriesToDelete.Count == 0 && newEntries.Count == 0 && changedEntries.Count == 0)
                return;  //  Nothing changed

            // All writes share this scope; it is only completed after every step below has run
            // without throwing.
            using (BrainFileSystemOperationScope scope = _fileSystemOperations.GetFileSystemOperationScope(request))
            {
                foreach (BrainSourceDirectoryEntry entryToDelete in entriesToDelete)
                {
                    // Each successful deletion notifies the client logic and shows a message
                    // naming the external path.
                    if (_fileService.DeleteAttachment(scope, entryToDelete.Id, false).IsSuccess())
                    {
                        _clientLogic.NotifyAttachmentChanged(request.ClientId, request.BrainId, entryToDelete.Id);
                        string entryPath = pathResolver.ConvertToExternalPath(entryToDelete);
                        _notifications.ShowMessage(Localization.Translate(Decode("º\u009Bu~u|G\u0007eY_08;5\u0013\u0001\u0015\u0013\u0019ÂâþüäÂÂÐÈ¦", "È5L\u00AD´óÙ'\u009F'"), 0, false),
                            Localization.Translate(Decode("", ""), 1, new string[] { entryPath }));
                    }
                }

                // When new files are not allowed, no records are added; new files are passed to
                // MoveToDesktop and the attachment view is asked to refresh.
                if (!request.AllowNewFiles && newEntries.Count > 0)
                {
                    //  New files not allowed: move them out of the way
                    foreach (BrainSourceDirectoryEntry newEntry in newEntries)
                    {
                        string entryPath = pathResolver.ConvertToExternalPath(newEntry);
                        if (newEntry.Type == BrainSourceDirectoryEntryType.File || newEntry.Type == BrainSourceDirectoryEntryType.NestedFile)
                        {
                            MoveToDesktop(entryPath);
                        }
                        else if (newEntry.Type == BrainSourceDirectoryEntryType.Folder || newEntry.Type == BrainSourceDirectoryEntryType.NestedFolder)
                        {
                            MoveFolderToDesktop(entryPath);
                        }
                    }
                    _notifications.RequestRefresh(RefreshScope.Attachments);
                }
                else
                {
                    foreach (BrainSourceDirectoryEntry newEntry in newEntries)
                    {
                        // Each new entry is added on its own; on success a message is shown and
                        // file entries are passed to MoveToDesktop.
                        AttachmentResult result = _fileService.AddAttachment(scope, newEntry, false, null, true, "");
                        if (result.IsSuccess())
                        {
                            string entryPath = pathResolver.ConvertToExternalPath(newEntry);
                            _notifications.ShowMessage(Localization.Translate(Decode("", ""), 0, false),
                                Localization.Translate(Decode("", "¿ÞKqëj_"), 1, new string[] { entryPath }));
                            if (newEntry.Type == BrainSourceDirectoryEntryType.File || newEntry.Type == BrainSourceDirectoryEntryType.NestedFile)
                            {
                                MoveToDesktop(entryPath);
                            }
                            else if (newEntry.Type == BrainSourceDirectoryEntryType.Folder || newEntry.Type == BrainSourceDirectoryEntryType.NestedFolder)
                            {
                                MoveFolderToDesktop(entryPath);
                            }
                        }
                        else if (result.IsFailure())
                        {
                            string entryPath = pathResolver.ConvertToExternalPath(newEntry);
                            // On failure, a name longer than the limit leads to an offer to
                            // shorten it; choosing the first answer accepts.
                            if (newEntry.Name.Length > MaxRelativePathLength)
                            {
                                //  Name too long: offer to shorten it
                                string[] answers = new string[]
                                {
                                    Localization.Translate(Decode("ÆþæíÏÉ\u0080áÎ¶¤²¹«\u0083", ""), 0, false),
                                    Localization.Translate(Decode("", ""), 0, false)
                                };
                                string question = Localization.Translate(Decode("", ""), 1, new string[] { newEntry.Name, MaxRelativePathLength.ToString(Decode("\u0004a", "ÛuÜ\u001C+Ñ\nø'ÛÊ\u0099ð")) });
                                if (_notifications.AskQuestion(Localization.Translate(Decode("ÞÿÒÛÎÑØê\u008D³°\u008C\u0082\u008A¡\u0093EovXTSOVT./?,\u0011\u0007\0\u0011/íæÜøðÂ", "úgÓ]4MxG\u0099h"), 0, false), question, answers) == answers[0])
                                {
                                    string extension = Path.GetExtension(entryPath);
                                    string parentDirectory = Path.GetDirectoryName(entryPath);
                                    string shortName;
                                    // Keeps the extension and trims the name part. Example: a
                                    // 160-character name ending in ".pdf" becomes its first 146
                                    // characters plus ".pdf", 150 in all. The extension comes from
                                    // the external path, while the name comes from the entry.
                                    if (extension != null && extension.Length > 0)
                                        shortName = newEntry.Name.Substring(0, MaxRelativePathLength - extension.Length) + extension;
                                    else
                                        shortName = newEntry.Name.Substring(0, MaxRelativePathLength);
                                    string shortPath = Path.Combine(parentDirectory, shortName);
                                    // Renames whichever exists at the path, a file or a directory;
                                    // a later verification pass then sees it under the shorter
                                    // name.
                                    if (File.Exists(entryPath))
                                        File.Move(entryPath, shortPath);
                                    else if (Directory.Exists(entryPath))
                                        Directory.Move(entryPath, shortPath);
                                }
                            }
                            else
                            {
                                // Other failures log the path and the first error, then show the
                                // entry name with that error.
                                Logger.LogError(LogMessage.Format(Decode("", "ø#+ü(4?") + entryPath + Decode(")oCJP4wt", "") + result.Errors[0], Array.Empty<object>()), 427);
                                _notifications.ShowMessage(Localization.Translate(Decode("(\t\0\tàïê¸ÛÅÂÞÜ¤\u0093¡\u0094¸\u0087«\u0085\u008CadfxyM^", ")ã¨¯8\u000C#&íj"), 0, false),
                                    Localization.Translate(Decode("]rmVMT_o\u000E.?1\u0001\u000F&\u0016ÁãêÔè×ËÒÐÒ££\u00A0", "]]\u0007N×0\n4O~^"), 1, new string[] { newEntry.Name, result.Errors[0] }));
                            }
                        }
                    }
                }

                // Changed entries are updated with the current disk time and length. On success
                // the client logic is notified, file entries are passed to MoveToDesktop, and a
                // returned path is stored as the new location.
                foreach (BrainSourceDirectoryEntry changedEntry in changedEntries)
                {
                    string entryPath = pathResolver.ConvertToExternalPath(changedEntry);
                    FileInfo fileInfo = new FileInfo(entryPath);
                    if (_fileService.UpdateAttachment(scope, changedEntry.Id, fileInfo.LastWriteTimeUtc, fileInfo.Length).IsSuccess())
                    {
                        _clientLogic.NotifyAttachmentChanged(request.ClientId, request.BrainId, changedEntry.Id);
                        string movedPath = null;
                        if (changedEntry.Type == BrainSourceDirectoryEntryType.File || changedEntry.Type == BrainSourceDirectoryEntryType.NestedFile)
                        {
                            movedPath = MoveToDesktop(entryPath);
                        }
                        else if (changedEntry.Type == BrainSourceDirectoryEntryType.Folder || changedEntry.Type == BrainSourceDirectoryEntryType.NestedFolder)
                        {
                            movedPath = MoveFolderToDesktop(entryPath);
                        }
                        // MoveToDesktop returns null when its move fails, and the stored location
                        // is then left as it was.
                        if (movedPath != null)
                        {
                            _fileService.SetAttachmentLocation(scope, changedEntry.Id, movedPath);
                        }
                        _notifications.ShowMessage(Localization.Translate(Decode("Y~QZQP[k\u0019=;\u0014\u001C\u0007\u0019\u000Fíñ÷ýæÎÂÐÿ««¿¿º", "S\tËë\u009A."), 0, false),
                            Localization.Translate(Decode("", ""), 1, new string[] { entryPath }));
                    }
                    else
                    {
                        // When the update does not succeed, image files (matched by lower-cased
                        // extension, including the dot) have their cached thumbnails dropped from
                        // both the thumbnail cache and the thumbnail store.
                        string extension = Path.GetExtension(entryPath).ToLower();
                        if (BrainFileService.ImageExtensions.Contains(extension))
                        {
                            if (changedEntry.Type == BrainSourceDirectoryEntryType.File || changedEntry.Type == BrainSourceDirectoryEntryType.Preview)
                            {
                                //  Image changed: drop cached thumbnails
                                _graphicsManager.ThumbnailCache.Remove(entryPath);
                                Ixlerio.Media.Thumbnails.ThumbnailStore.Delete(entryPath, null);
                            }
                        }
                    }
                }

                // Reached only when no step above has thrown.
                scope.Complete();
            }
        }

        /// <summary>
        /// Removes from the list every entry that lies inside another listed folder, so only the
        /// outermost missing folder is handled. Each key ends with a separator, so "a\b\" is a
        /// prefix of "a\b\c\" but not of "a\bc\".
        /// </summary>
        private void RemoveEntriesInsideFolders(IBrainFilePathResolver pathResolver, List<BrainSourceDirectoryEntry> entries)
        {
            // With zero or one entries, none can be nested inside another.
            if (entries.Count <= 1)
                return;
            List<Tuple<string, BrainSourceDirectoryEntry>> sortedEntries = new List<Tuple<string, BrainSourceDirectoryEntry>>();
            List<BrainSourceDirectoryEntry> containedEntries = new List<BrainSourceDirectoryEntry>();
            foreach (BrainSourceDirectoryEntry entry in entries)
            {
                string normalizedPath = pathResolver.ConvertToExternalPath(entry).Normalize().ToLower();
                sortedEntries.Add(new Tuple<string, BrainSourceDirectoryEntry>(normalizedPath + Path.DirectorySeparatorChar.ToString(), entry));
            }
            // After sorting, the entries that follow a folder and start with its key are
            // collected; the scan stops at the first entry that does not.
            sortedEntries.Sort((first, second) => first.Item1.CompareTo(second.Item1));
            for (int index = 0; index < sortedEntries.Count; index++)
            {
                if (sortedEntries[index].Item2.Type == BrainSourceDirectoryEntryType.Folder || sortedEntries[index].Item2.Type == BrainSourceDirectoryEntryType.NestedFolder)
                {
                    Tuple<string, BrainSourceDirectoryEntry> folder = sortedEntries[index];
                    int next = index + 1;
                    for (; next < sortedEntries.Count; next++)
                    {
                        if (!sortedEntries[next].Item1.StartsWith(folder.Item1))
                            break;
                        containedEntries.Add(sortedEntries[next].Item2);
                    }
                    // Setting the index to next - 1 lets the loop increment land on the first
                    // entry that was not collected.
                    index = next - 1;
                }
            }
            entries.RemoveAll(entry => containedEntries.Contains(entry));
        }

        /// <summary>
        /// Marks a path so that the next pass that finds its entry missing deletes the record
        /// instead of keeping it. The comparison is an exact string match after normalizing and
        /// lower-casing, so the path must have the same form that ConvertToExternalPath produces.
        /// </summary>
        internal void MarkMovedAway(string path)
        {
            lock (_syncRoot)
            {
                _movedAwayPaths.Add(path.Normalize().ToLower());  //  The file was moved away on purpose
            }
        }

        /// <summary>
        /// Moves a file to the desktop.
        /// </summary>
        /// <param name="path"></param>
        /// <returns>The new path, or null when the move failed</returns>
        private string MoveToDesktop(string path)
        {
            // If a file of that name is already on the desktop, FileNameUtil.MakeUniquePath
            // supplies another path. Any exception during the move is shown to the user with its
            // message.
            string fileName = Path.GetFileName(path);
            string desktopPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);
            if (File.Exists(desktopPath))
                desktopPath = FileNameUtil.MakeUniquePath(desktopPath);
            try
            {
                File.Move(path, desktopPath);
                return desktopPath;
            }
            catch (Exception ex)
            {
                _notifications.ShowMessage(Localization.Translate(Decode("æØÃ×Íè\u0089±¨\u0089\u009D\u009F\u0087©td`~g[BXL", "H¾ªñ¥íÈjZ¹%y"), 0, false), ex.Message);
                return null;
            }
        }

        private string MoveFolderToDesktop(string path)
        {
            return null;
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, truncated to a char; each text
        /// character is then XORed with (seed + index * 7) % 255. Example: a seed of 300 gives 45
        /// at index 0 and 52 at index 1.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// One static logger for the class, named after it.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(nameof(AttachmentSourceDirectoryVerifier));
    }
}
