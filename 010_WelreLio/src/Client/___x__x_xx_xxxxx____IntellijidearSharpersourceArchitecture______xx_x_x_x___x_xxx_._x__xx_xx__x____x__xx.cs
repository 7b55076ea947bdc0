/*
 * Scans the resource folder of one owner (a thought or link) on disk and reconciles the owner's
 * stored local items with it. QueueResourceFolder puts work on a keyed queue, and the queue
 * invokes ProcessResourceFolder. That method walks the folder breadth-first, matches disk paths
 * against stored items by normalized lower-case full path, and sorts the results into missing,
 * changed and new items. Missing items are removed only when RegisterRemovedPath reported their
 * path beforehand, or when they are folders created under a minute ago; those checks share a lock
 * with RegisterRemovedPath. All database changes for one pass go through one opened database and
 * are committed together at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Files;
using WelreLio.Core.Models;
using WelreLio.Core.Results;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    /// <summary>
    /// Scans the resource folder of a thought or link and brings the local database in line
    /// with the files and folders found on disk.
    /// </summary>
    public sealed class ResourceFolderSynchronizer
    {
        /// <summary>
        /// Serves two limits: how many characters a scanned path may extend beyond the root folder,
        /// and how long an item name may be before the user is offered a shortened name.
        /// </summary>
        private const int MaxPathLength = 150;

        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly IBrainFilePathResolverFactory _pathResolverFactory;
        private readonly BrainDatabaseFactory _databaseFactory;
        private readonly BrainDataService _dataService;
        private readonly LocalItemRemover _itemRemover;
        private readonly UserMessenger _messenger;
        private readonly IGraphicsManager _graphicsManager;
        /// <summary>
        /// Work items carry the owner id, the item source and the brain, which are unpacked as
        /// Item1, Item2 and Item3 in ProcessResourceFolder.
        /// </summary>
        private readonly KeyedWorkQueue<Tuple<Guid, LocalItem.ItemSource, Brain>> _queue;
        /// <summary>
        /// Guards _removedPaths, which RegisterRemovedPath writes and ProcessResourceFolder reads
        /// and consumes.
        /// </summary>
        private object _syncRoot = new object();
        /// <summary>
        /// Holds normalized lower-case full paths that were reported as deleted; each entry is
        /// removed when a scan consumes it.
        /// </summary>
        private HashSet<string> _removedPaths = new HashSet<string>();
        /// <summary>
        /// Owners already warned about an over-long path; entries are added but never cleared here,
        /// so each owner is warned at most once for the life of the instance.
        /// </summary>
        private HashSet<Guid> _reportedOwners = new HashSet<Guid>();

        public ResourceFolderSynchronizer(
            IBrainDataConnectionManager connectionManager,
            IBrainFilePathResolverFactory pathResolverFactory,
            BrainDatabaseFactory databaseFactory,
            BrainDataService dataService,
            LocalItemRemover itemRemover,
            UserMessenger messenger,
            IGraphicsManager graphicsManager)
        {
            _connectionManager = connectionManager;
            _pathResolverFactory = pathResolverFactory;
            _databaseFactory = databaseFactory;
            _dataService = dataService;
            _itemRemover = itemRemover;
            _messenger = messenger;
            _graphicsManager = graphicsManager;

            // Registers ProcessResourceFolder as the handler that processes each enqueued tuple.
            _queue = new KeyedWorkQueue<Tuple<Guid, LocalItem.ItemSource, Brain>>(1000, ProcessResourceFolder, false);
        }

        /// <summary>
        /// Enqueue the resource folder of a thought or link for synchronization.
        /// </summary>
        public void QueueResourceFolder(Guid ownerId, LocalItem.ItemSource source, Brain brain)
        {
            // The key is the account id text followed directly by the owner id text, so the same
            // owner id under different accounts gives different keys.
            var key = brain.AccountId.ToString() + ownerId.ToString();
            _queue.Enqueue(key, new Tuple<Guid, LocalItem.ItemSource, Brain>(ownerId, source, brain));
        }

        private void ProcessResourceFolder(Tuple<Guid, LocalItem.ItemSource, Brain> work)
        {
            Guid ownerId = work.Item1;
            LocalItem.ItemSource source = work.Item2;
            Brain brain = work.Item3;
            var resolver = _pathResolverFactory.GetResolver(brain);

            string rootFolder;
            try
            {
                // If the resource folder cannot be resolved, the whole pass is dropped without any
                // message or log entry.
                rootFolder = resolver.GetResourceFolder(ownerId);
            }
            catch (Exception)
            {
                return;
            }

            // Both lists hold full disk paths; matched entries are later taken out of them, so
            // whatever remains is new on disk.
            var files = new List<string>();
            var folders = new List<string>();

            resolver.GetResourceFolderName(ownerId).ToLower();
            var pending = new Queue<string>();
            // A missing root leaves the queue empty, so no disk entries are found and every stored
            // file or folder item counts as missing.
            if (Directory.Exists(rootFolder))
            {
                pending.Enqueue(rootFolder);
            }

            while (pending.Count > 0)
            {
                string current = pending.Dequeue();
                // Depth is measured as the extra characters beyond the root path; the root itself
                // measures 0. A folder over MaxPathLength is dropped from the folder list and its
                // contents are not walked.
                if (current.Length - rootFolder.Length > MaxPathLength)
                {
                    if (folders.Contains(current))
                        folders.Remove(current);

                    // The message names the first offending path only, because the owner is then
                    // recorded in _reportedOwners.
                    if (!_reportedOwners.Contains(ownerId))
                    {
                        _messenger.ShowMessage(
                            Strings.Get(DecodeText("w$;<7:\u0001E4\u0018éëëñÈÌëÕÜþ²¹µ¸\u008A\u0084\u0095\u0099\u008AHly~vF_{Q++", "O´×^Æ"), 0, false),
                            Strings.Get(DecodeText("", ".\u009Aìä#E.P\u0019ú"), new string[] { MaxPathLength.ToString(DecodeText("ç\u0080", "")) })
                            + DecodeText("<", "hr^ü÷r") + current);
                        _reportedOwners.Add(ownerId);
                    }
                    continue;
                }

                foreach (string file in Directory.EnumerateFiles(current))
                {
                    string fileName = Path.GetFileName(file);
                    // Files whose names start with '.', '~' or '$', or end with the fixed suffix
                    // below, are never collected and so never become items.
                    if (!string.IsNullOrEmpty(fileName) && fileName[0] != '.' &&
                        fileName[0] != '~' && fileName[0] != '$' &&
                        !fileName.EndsWith(DecodeText("°ìËÝÕ³\u00AD", "ÇæC¬vóÅ5ïpø³\u0090")))
                    {
                        files.Add(file);
                    }
                }

                foreach (string subfolder in Directory.EnumerateDirectories(current))
                {
                    // Dot-prefixed subfolders are neither recorded nor walked, so everything
                    // beneath them is ignored as well.
                    if (Path.GetFileName(subfolder)[0] != '.')
                    {
                        folders.Add(subfolder);
                        pending.Enqueue(subfolder);
                    }
                }
            }

            // -----------------------------------------------------------------
            // Compare against what welrelio already has locally
            // -----------------------------------------------------------------
            double position = 0d;
            List<LocalItem> existingItems;
            IEnumerable<LocalItem> fileSystemItems;
            bool hasNotes;
            using (var connection = _connectionManager.GetConnection(brain))
            {
                existingItems = connection.GetItemsByResourceOwner(ownerId);
                if (existingItems.Count > 0)
                {
                    // The smallest stored position; after the decrement, new items sort before all
                    // existing ones. Existing positions 3 and 5 give new items position 2.
                    position = existingItems.Min(item => item.Position);
                }

                // Deferred query over the already-loaded list, so enumerating it after the
                // connection is disposed still works.
                fileSystemItems = existingItems
                    .Where(item => item.Type == LocalItemType.File || item.Type == LocalItemType.Folder
                                   || item.Type == LocalItemType.NestedFile || item.Type == LocalItemType.NestedFolder);

                // Decides below whether a notes HTML file found on disk may become a Notes item.
                hasNotes = existingItems.Any(item => item.Type == LocalItemType.Notes);
            }

            // The decrement is applied whether or not any stored items were found.
            position--;

            var missingItems = new List<LocalItem>();
            var itemsToRemove = new List<LocalItem>();
            var newItems = new List<LocalItem>();
            var changedItems = new List<LocalItem>();

            foreach (var item in fileSystemItems)
            {
                string fullPath = resolver.GetFullPath(item);
                // Matching uses Unicode-normalized, lower-cased full paths on both sides, so a
                // difference in case or normalization still counts as the same entry.
                string normalizedPath = resolver.GetFullPath(item).Normalize().ToLower();

                if (item.Type == LocalItemType.File || item.Type == LocalItemType.NestedFile)
                {
                    // RemoveAll both tests for a match and removes every matching disk path, so
                    // matched files do not reappear as new ones later.
                    if (files.RemoveAll(path => path.Normalize().ToLower() == normalizedPath) == 0)
                    {
                        missingItems.Add(item);
                    }
                    else if (brain.CheckForChanges)
                    {
                        // An item with no stored modification time is always treated as changed
                        // when change checking is on.
                        if (!item.FileModificationDateTime.HasValue)
                        {
                            changedItems.Add(item);
                        }
                        else
                        {
                            var info = new FileInfo(fullPath);
                            DateTime lastWrite = info.LastWriteTimeUtc;
                            // Only a disk time later than the stored time by more than one second
                            // counts; an older disk time yields a negative span. Stored 10:00:00
                            // against disk 10:00:01.5 gives 1.5 s, so the item is changed. Disk
                            // 10:00:00.8 is unchanged unless the length differs.
                            TimeSpan difference = (lastWrite - item.FileModificationDateTime).Value;

                            if (difference.TotalSeconds > 1d || info.Length != item.DataLength)
                            {
                                changedItems.Add(item);
                            }
                        }
                    }
                }
                else if (item.Type == LocalItemType.Folder || item.Type == LocalItemType.NestedFolder)
                {
                    // Folders are matched only by path; they have no change check.
                    if (folders.RemoveAll(path => path.Normalize().ToLower() == normalizedPath) == 0)
                    {
                        missingItems.Add(item);
                    }
                }
            }

            // Anything left over on disk is new.
            foreach (string file in files)
            {
                // Over-long file paths only trigger the one-time warning; processing of the file
                // continues.
                if (file.Length - rootFolder.Length > MaxPathLength && !_reportedOwners.Contains(ownerId))
                {
                    _messenger.ShowMessage(
                        Strings.Get(DecodeText("ÔÅÔÝÔÛ¦ä\u0097¹¶\u008A\u0088\u0090¯lKu|^RYUX*$59*+\r\u001E\u001FÕçàÚòÊÌ", "O®åµ\u001Bâ"), 0, false),
                        Strings.Get(DecodeText("", "*ï\u0018*\u0015q¦®\"ÀÇ3k"), new string[] { MaxPathLength.ToString(DecodeText("$A", "u\u000E\u0010ÖµiXÍ")) })
                        + DecodeText("§", "¯øV®Á\t/\u0003nå \u001E0") + file);
                    _reportedOwners.Add(ownerId);
                }

                // Skips the root path plus one separator character, so a root of "r" and a file
                // "r\a\b.txt" give "a\b.txt".
                string relativePath = file.Substring(rootFolder.Length + 1);
                var info = new FileInfo(file);

                string location = relativePath;
                LocalItemType type = LocalItemType.File;
                string name = info.Name;
                string safeName = FileNames.Sanitize(info.Name, false, true);

                // A name that differs from the relative path means the file sits in a subfolder.
                if (info.Name != relativePath)
                {
                    if (Path.DirectorySeparatorChar == '\\')
                    {
                        // Locations are always stored with forward slashes.
                        location = location.Replace('\\', '/');
                    }
                    type = LocalItemType.NestedFile;

                    // Within the notes folder only the HTML notes file is imported, and only when
                    // the owner has no Notes item yet; every other file there is skipped. The
                    // accepted file is stored as a Notes item whose location is just the notes
                    // file name.
                    if (location.StartsWith(BrainPaths.NotesFolderName + DecodeText("#", "q$\"T\u008Cf\u0007:¤üì·ß"), StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (hasNotes ||
                            !location.Equals(BrainPaths.NotesFolderName + DecodeText("¿", "") + BrainPaths.GetNotesFileName(NoteFormat.Html), StringComparison.InvariantCultureIgnoreCase))
                        {
                            continue;
                        }
                        type = LocalItemType.Notes;
                        location = BrainPaths.GetNotesFileName(NoteFormat.Html);
                    }
                }
                else if (safeName != info.Name)
                {
                    // Reached only for top-level files whose name sanitizing changes. Here the
                    // location equals the name, so the replace swaps in the whole safe name.
                    var safeLocation = location.Replace(info.Name, safeName);
                    var oldPath = Path.Combine(rootFolder, location);
                    var newPath = Path.Combine(rootFolder, safeLocation);
                    Log.Info(LogMessage.Format(
                        DecodeText("h,j0.0\u000F\tT\u000Eìúññû\u0085ÏÛÛ³©¬¢¸\u0096\u0098Ò\u0090o(i\u007FqAEST%kn\u00014\u0006(\u0003\u0019\u0016è\u00ADãòÎÅ\u0090ÖÊ±©¾ª\u0095È\u009B\u0099Ýhce\u007F\u0001NFZXdl", "Êr]¡tý\u0088î\u001D+")
                        + oldPath + DecodeText("\u0018f9;{E", "\u0012\u00983aÞ-<_®öÂÅ") + newPath + DecodeText("ÉÛ", "jÆLq")));
                    try
                    {
                        // After a rename, whether it succeeds or fails with IOException, the file
                        // is not added in this pass. Exceptions other than IOException propagate
                        // after the finally block runs.
                        File.Move(oldPath, newPath);
                        continue;
                    }
                    catch (IOException)
                    {
                        Log.Warn(LogMessage.Format(
                            DecodeText("_ANBPXc>>x2\t\u001B\u0011[äàüò¾\u0082", "ÆCx\u00967Ð\u0005")
                            + oldPath + DecodeText("59TH\u000E\u0012", "\u0091ñX6\u0015") + newPath + DecodeText("$$", "ÎôÖh")));
                        continue;
                    }
                    finally
                    {
                        // The notification naming the safe name is shown on success, on
                        // IOException and on any other exception alike.
                        _messenger.ShowNotification(Notification.Create(
                            Strings.Get(DecodeText("8âþðÑñÒÈÓÉ«½©ù\u009F\u0093\u0083\u009A\u009EWgcvx@o[[3),\"8\u0016\u0018", "åó£þ/{"), new string[] { safeName }),
                            Notification.Kind.Warning,
                            NotificationPriority.Normal));
                    }
                }

                var newItem = new LocalItem(
                    brain.BrainId,
                    ownerId,
                    source,
                    name,
                    location,
                    info.Length,
                    info.LastWriteTimeUtc,
                    type,
                    position);

                if (type == LocalItemType.Notes)
                {
                    // Notes items are created with their note type set to Markdown.
                    newItem.NoteType = NoteFormat.Markdown;
                }
                newItems.Add(newItem);
            }

            // Folders still in the list had no stored match; the notes folder itself is never
            // turned into an item.
            foreach (string folder in folders)
            {
                var relativePath = folder.Substring(rootFolder.Length + 1);
                if (!relativePath.Equals(BrainPaths.NotesFolderName, StringComparison.InvariantCultureIgnoreCase))
                {
                    var info = new DirectoryInfo(folder);

                    string location = relativePath;
                    LocalItemType type;

                    if (info.Name == relativePath)
                    {
                        type = LocalItemType.Folder;
                    }
                    else
                    {
                        type = LocalItemType.NestedFolder;

                        if (Path.DirectorySeparatorChar == '\\')
                        {
                            location = location.Replace('\\', '/');
                        }
                    }

                    // Folder items carry a length of 0 and no modification time.
                    var folderItem = new LocalItem(
                        brain.BrainId, ownerId, source,
                        info.Name, location, 0L, null, type, position);

                    newItems.Add(folderItem);
                }
            }

            // An Unknown source is resolved only when there is something new to store, by checking
            // for a thought with this id first and then a link.
            if (newItems.Count > 0 && source == LocalItem.ItemSource.Unknown)
            {
                LocalItem.ItemSource resolvedSource;
                if (_dataService.GetThought(brain, ownerId).HasValue())
                {
                    resolvedSource = LocalItem.ItemSource.Thought;
                }
                else if (_dataService.GetLink(brain, ownerId).HasValue())
                {
                    resolvedSource = LocalItem.ItemSource.Link;
                }
                else
                {
                    Log.Info(LogMessage.Format(
                        DecodeText("\u0005\"!7\u0006I\u001E\u0018\n¥àüùÀÜÊ\u0096Üä¿º¶\u0095\u0080\u0086\u0081Üky2uIIE\u0015K*>9x6\u0002M\u000FKÿ§°öêÑÍÐÒ¬\u00AD¡¢®°\u0084³\u009De&LyhJ_\u0008\u0019;v3{|%\u0003\u0003\u000B\u000B¦ìàïÃÊØÚÛ«¸éú\u009AÛ\u0092Ö½%w!g\u000F", "}¤°sj\u0016µ6\r"),
                        ownerId, newItems.Count, newItems[0].Location, newItems[0].Name));
                    // With neither a thought nor a link found, the whole pass ends here, so
                    // pending removals and changed files are not processed either.
                    return;
                }

                foreach (var newItem in newItems)
                {
                    newItem.SourceType = resolvedSource;
                }
            }

            // The lock keeps RegisterRemovedPath from adding paths while this pass checks and
            // consumes them.
            lock (_syncRoot)
            {
                // Missing items beneath a missing folder are dropped first, so only the outermost
                // missing folder is considered for removal.
                RemoveItemsInsideFolders(resolver, missingItems);

                foreach (var item in missingItems)
                {
                    var normalizedPath = resolver.GetFullPath(item).Normalize().ToLower();

                    // A reported removal is consumed on use, so a later pass with the same path
                    // does not match it again.
                    if (_removedPaths.Contains(normalizedPath))
                    {
                        _removedPaths.Remove(normalizedPath);
                        itemsToRemove.Add(item);
                    }
                    else if (item.Type == LocalItemType.Folder || item.Type == LocalItemType.NestedFolder)
                    {
                        // Missing folders are removed without a reported path only if created less
                        // than a minute ago. Other missing items stay in the database.
                        var age = DateTime.UtcNow - item.CreationDateTime;
                        if (age.TotalMinutes < 1d)
                        {
                            itemsToRemove.Add(item);
                        }
                    }
                }
            }

            using (var database = _databaseFactory.Open(brain))
            {
                foreach (var item in itemsToRemove)
                {
                    // Removal happens only when the stored local file record can still be read
                    // from this database.
                    if (_dataService.GetLocalFile(database, item.Id, false).IsSuccess())
                    {
                        _itemRemover.Remove(brain.AccountId, brain.BrainId, item.Id);

                        var fullPath = resolver.GetFullPath(item);
                        _messenger.ShowMessage(
                            Strings.Get(DecodeText("", ""), 0, false),
                            Strings.Get(DecodeText("", "¯Þ\u0088\u008E}êúíÝú|!Ð\u000E8¦"), 1, new string[] { fullPath }));
                    }
                }

                // With auto import off, new disk entries are not stored: each file is moved to the
                // desktop and a single summary message is shown.
                if (!brain.AutoImportEnabled && newItems.Count > 0)
                {
                    foreach (var item in newItems)
                    {
                        var fullPath = resolver.GetFullPath(item);
                        if (item.Type == LocalItemType.File || item.Type == LocalItemType.NestedFile)
                        {
                            MoveToDesktop(fullPath);
                        }
                        else if (item.Type == LocalItemType.Folder || item.Type == LocalItemType.NestedFolder)
                        {
                            MoveFolderToDesktop(fullPath);
                        }
                    }
                    _messenger.ShowMessage(
                        Strings.Get(DecodeText("", "fXþ\u008F.wå\u0007\u000Cqá\u0087põ"), 0, false),
                        Strings.Get(DecodeText("oBR[\0(:.\u0008\u0007\u0001X;íç÷ØÔÓÏÖÔ®¯¿¬¬¢\u0084\u0087\u009Aaft|", ""), 0, false)
                        + DecodeText("\u0081", "u±\u00ADÌ\u0006")
                        + Strings.Get(DecodeText("ÔëÅÂëÑÕ·£¾¶ñ§\u0089\u0090\u009EgCe}rU`[M'-\u00048\u001A\0\u001F\u0018\u000Eîø", "\u009CLgBÏùËä\u0087Ê"), 0, false));
                }
                else
                {
                    foreach (var item in newItems)
                    {
                        // Each new item is upserted separately; the result decides between the
                        // success message and the failure handling below.
                        var upsertResult = _dataService.UpsertLocalItem(database, item, false, null, true, "");

                        if (upsertResult.IsSuccess())
                        {
                            var fullPath = resolver.GetFullPath(item);
                            _messenger.ShowMessage(
                                Strings.Get(DecodeText("¡\u0096\u0089qhwr0pBRO5  $4\u001E\u000E\u0016?éëëÖôÂÄÖÝ", "èæ\"úôµ"), 0, false),
                                Strings.Get(DecodeText("/\u000C\u0003\u0004\u001Fâé½ÏÏÉÚÂÕ«¹»£\u0085\u0083¨\u009C\u0090aHzxN@K", ""), 1, new string[] { fullPath }));

                            if (item.Type == LocalItemType.File || item.Type == LocalItemType.NestedFile)
                            {
                                MoveToDesktop(fullPath);
                            }
                            else if (item.Type == LocalItemType.Folder || item.Type == LocalItemType.NestedFolder)
                            {
                                MoveFolderToDesktop(fullPath);
                            }
                        }
                        else if (upsertResult.IsFailure())
                        {
                            var fullPath = resolver.GetFullPath(item);
                            // For names over MaxPathLength the user is asked whether to shorten
                            // the name; otherwise the first error is logged and shown.
                            if (item.Name.Length > MaxPathLength)
                            {
                                string[] options = new string[]
                                {
                                    Strings.Get(DecodeText("", "]îGLýÔÅ\u0017"), 0, false),
                                    Strings.Get(DecodeText("°\u008Cu|`x3`D|V4\u0006:!=\0\u0002", "ùyÄº\u008BÙµ@>"), 0, false)
                                };
                                string[] messageArguments = new string[]
                                {
                                    item.Name,
                                    MaxPathLength.ToString(DecodeText("«Ü", "\u0018ö\u000EÈÒTñJ1\""))
                                };
                                string answer = _messenger.Ask(
                                    Strings.Get(DecodeText("Âóî×ÊÕÜî\u0081¯¼°\u0086\u008E¥\u0097AcjThWKRPR## \u0015\u0003\u0004\u0015#\u0011êÀüôÆ", "\u0017?\u008C¬"), 0, false),
                                    Strings.Get(DecodeText("", ""), 1, messageArguments),
                                    options);

                                // Only the first option renames anything; any other answer leaves
                                // the entry as it is.
                                if (answer == options[0])
                                {
                                    // The extension comes from the full path and is kept while the
                                    // name is cut to exactly MaxPathLength characters. A
                                    // 160-character name ending in ".txt" keeps its first 146
                                    // characters plus ".txt", 150 in all.
                                    string extension = Path.GetExtension(fullPath);
                                    string directory = Path.GetDirectoryName(fullPath);
                                    string shortName;
                                    if (extension != null && extension.Length > 0)
                                    {
                                        shortName = item.Name.Substring(0, MaxPathLength - extension.Length) + extension;
                                    }
                                    else
                                    {
                                        shortName = item.Name.Substring(0, MaxPathLength);
                                    }
                                    string shortPath = Path.Combine(directory, shortName);
                                    // The shortened entry is renamed on disk only, with no item
                                    // created, whether it is a file or a folder.
                                    if (File.Exists(fullPath))
                                    {
                                        File.Move(fullPath, shortPath);
                                    }
                                    else if (Directory.Exists(fullPath))
                                    {
                                        Directory.Move(fullPath, shortPath);
                                    }
                                }
                            }
                            else
                            {
                                Log.Warn(LogMessage.Format(
                                    DecodeText("", "\u0099Ìì\u0005NRl") + fullPath
                                    + DecodeText("È\u008C¢¥±\u0097ÖÓ", "\\]·QP-B") + upsertResult.Errors[0]));
                                _messenger.ShowMessage(
                                    Strings.Get(DecodeText("ÚûÖßÒÝ¤æ\u0089·´\u0088\u008E\u0096\u00ADnIkr\\P_SZ(*+;(", "\u0017(F\u0012äP"), 0, false),
                                    Strings.Get(DecodeText("", "]\u000C: ãô"), 1, new string[] { item.Name, upsertResult.Errors[0] }));
                            }
                        }
                    }
                }

                foreach (var item in changedItems)
                {
                    var fullPath = resolver.GetFullPath(item);
                    var info = new FileInfo(fullPath);
                    // A successful version lookup, using the current write time and length, leads
                    // to the item being removed, moved to the desktop, re-pointed to the new path
                    // when the move returned one, and reported.
                    if (_dataService.GetLocalFileVersion(database, item.Id, info.LastWriteTimeUtc, info.Length).IsSuccess())
                    {
                        _itemRemover.Remove(brain.AccountId, brain.BrainId, item.Id);

                        string movedPath = null;
                        if (item.Type == LocalItemType.File || item.Type == LocalItemType.NestedFile)
                        {
                            movedPath = MoveToDesktop(fullPath);
                        }
                        else if (item.Type == LocalItemType.Folder || item.Type == LocalItemType.NestedFolder)
                        {
                            movedPath = MoveFolderToDesktop(fullPath);
                        }
                        // A null result means nothing was moved, so the stored path is left
                        // unchanged.
                        if (movedPath != null)
                        {
                            _dataService.UpdateLocalPath(database, item.Id, movedPath);
                        }

                        _messenger.ShowMessage(
                            Strings.Get(DecodeText("", ""), 0, false),
                            Strings.Get(DecodeText("", "sN¥Î!h\n~"), 1, new string[] { fullPath }));
                    }
                    else
                    {
                        // Otherwise, image files drop their cached image and thumbnails so the
                        // changed content is loaded again.
                        var extension = Path.GetExtension(fullPath).ToLower();
                        if (BrainDataService.ImageExtensions.Contains(extension))
                        {
                            if (item.Type == LocalItemType.File || item.Type == LocalItemType.Image)
                            {
                                _graphicsManager.ImageCache.Remove(fullPath);
                                global::Ixlerio.Imaging.Thumbnails.ThumbnailCache.Clear(fullPath, null);
                            }
                        }
                    }
                }
                // One commit covers all removals, upserts and path updates made with this database
                // in the pass.
                database.Commit();
            }
        }

        /// <summary>
        /// Removes from items every entry whose path lies inside a folder that is also in the list,
        /// so a missing folder stands for its whole contents.
        /// </summary>
        private void RemoveItemsInsideFolders(BrainFilePathResolver resolver, List<LocalItem> items)
        {
            // With fewer than two items no entry can contain another.
            if (items.Count <= 1)
            {
                return;
            }

            var sortedItems = new List<Tuple<string, LocalItem>>();
            var nestedItems = new List<LocalItem>();
            foreach (var item in items)
            {
                var path = resolver.GetFullPath(item).Normalize().ToLower();
                // The trailing separator makes prefix checks match whole path segments: "r\docs\"
                // is not a prefix of "r\docsx\", but it is a prefix of "r\docs\a.txt\".
                sortedItems.Add(new Tuple<string, LocalItem>(path + Path.DirectorySeparatorChar, item));
            }
            // Sorting places each folder directly before the entries that start with its path.
            sortedItems.Sort((left, right) => left.Item1.CompareTo(right.Item1));
            // With "r\docs\", "r\docs\a.txt\", "r\docs\sub\" and "r\notes.txt\", the two entries
            // under docs are collected, and docs and notes.txt remain.
            for (int i = 0; i < sortedItems.Count; i++)
            {
                if (sortedItems[i].Item2.Type == LocalItemType.Folder || sortedItems[i].Item2.Type == LocalItemType.NestedFolder)
                {
                    var folder = sortedItems[i];
                    var next = i + 1;
                    for (; next < sortedItems.Count; next++)
                    {
                        if (!sortedItems[next].Item1.StartsWith(folder.Item1))
                        {
                            break;
                        }
                        nestedItems.Add(sortedItems[next].Item2);
                    }
                    // Entries inside the folder are skipped, so a nested folder is never examined
                    // on its own; the outer folder already covers it.
                    i = next - 1;
                }
            }
            items.RemoveAll(item => nestedItems.Contains(item));
        }

        /// <summary>
        /// Records a path that was deliberately deleted, so the next scan removes the item that is
        /// missing at that path. The path is normalized and lower-cased the same way the scan
        /// compares paths.
        /// </summary>
        internal void RegisterRemovedPath(string path)
        {
            lock (_syncRoot)
            {
                _removedPaths.Add(path.Normalize().ToLower());
            }
        }

        /// <summary>
        /// Moves a file to the user's desktop and returns the new path, or null after showing the
        /// exception message when the move fails.
        /// </summary>
        private string MoveToDesktop(string path)
        {
            var fileName = Path.GetFileName(path);
            var destination = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);
            // An existing desktop entry of the same name is avoided by switching to the path from
            // BrainPaths.GetUniquePath.
            if (File.Exists(destination))
            {
                destination = BrainPaths.GetUniquePath(destination);
            }
            try
            {
                File.Move(path, destination);
                return destination;
            }
            catch (Exception exception)
            {
                _messenger.ShowMessage(
                    Strings.Get(DecodeText("sO6$ w$\u0002\u001D\u001E\u0008ìúÆêöÒÈñÉ°¦¢", ""), 0, false),
                    exception.Message);
                return null;
            }
        }

        private string MoveFolderToDesktop(string path)
        {
            return null;
        }

        /// <summary>
        /// Rebuilds text by XORing each character with a rolling value. The seed is the sum of the
        /// first four key characters, so the key must have at least four. Because % binds tighter
        /// than ^, character i is XORed with (seed + 7i) % 255. A seed of 300 gives 45 for index 0
        /// and 52 for index 1. Applying it twice with the same key restores the input.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Static logger for the class, created once with a name produced by DecodeText.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(
            DecodeText("O_t__t_fo_l_ln__k__ox_k__do__fs_a_c_ea_", "Ð\u0001â\u0015[aä¸"));
    }
}
