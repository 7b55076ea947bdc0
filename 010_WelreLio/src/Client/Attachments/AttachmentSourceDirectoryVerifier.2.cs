/*
 * Keeps the stored file and folder items of an attachment source in step with that source's
 * directory on disk. QueueVerification files a request in a delayed queue, whose callback
 * ProcessQueuedVerification runs VerifySourceDirectory. That method walks the directory
 * breadth-first, loads the stored items in a short-lived data context, matches both sides by
 * normalized lower-case path, and sorts the differences into items to delete, create or refresh.
 * All writes then go through one data session that is committed at the end. RegisterPendingRemoval
 * and the verification share a set of paths under a lock: a missing item is deleted only once its
 * path was registered, unless it is a folder under a minute old.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixlerio.Imaging.Skia;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Graphics;

namespace WelreLio.Client.Attachments
{
    public sealed class AttachmentSourceDirectoryVerifier :
        IAttachmentSourceDirectoryVerifier
    {
        readonly IBrainDataConnectionManager _connectionManager;
        readonly IBrainFilePathResolverFactory _pathResolverFactory;
        readonly IBrainDataSessionProvider _sessionProvider;
        readonly NoteStructureService _structureService;
        readonly IClientLogic _clientLogic;
        readonly IUserMessageService _messageService;
        readonly IGraphicsManager _graphicsManager;
        /// <summary>
        /// Entries are keyed by connection and source id; each carries the source id, its kind and
        /// the snapshot that the scan and the writes run against.
        /// </summary>
        readonly ReAddingDelayQueue<Tuple<Guid, AttachmentSourceItem.SourceKind, NoteSourceDirectoryVerificationSnapshot>> _verificationQueue;

        /// <summary>
        /// Guards _pendingRemovals, which RegisterPendingRemoval fills and the verification
        /// consumes, possibly from different threads.
        /// </summary>
        object _syncRoot = new object();
        /// <summary>
        /// Holds normalized lower-case full paths; each entry is used up by the first verification
        /// that finds that path missing, and that verification then deletes the item.
        /// </summary>
        HashSet<string> _pendingRemovals = new HashSet<string>();
        /// <summary>
        /// Holds sources already warned about over-long paths. An id is added after the first
        /// warning and not removed in this class, so each source is warned at most once per
        /// instance, counting the folder and file checks together.
        /// </summary>
        HashSet<Guid> _warnedSourceIds = new HashSet<Guid>();

        public AttachmentSourceDirectoryVerifier
        (
            IBrainDataConnectionManager connectionManager,
            IBrainFilePathResolverFactory pathResolverFactory,
            IBrainDataSessionProvider sessionProvider,
            NoteStructureService structureService,
            IClientLogic clientLogic,
            IUserMessageService messageService,
            IGraphicsManager graphicsManager
        )
        {
            _connectionManager = connectionManager;
            _pathResolverFactory = pathResolverFactory;
            _sessionProvider = sessionProvider;
            _structureService = structureService;
            _clientLogic = clientLogic;
            _messageService = messageService;
            _graphicsManager = graphicsManager;
            // The queue hands each stored tuple to ProcessQueuedVerification.
            _verificationQueue = new ReAddingDelayQueue<Tuple<Guid, AttachmentSourceItem.SourceKind, NoteSourceDirectoryVerificationSnapshot>>(1000, ProcessQueuedVerification, false);
        }

        public void QueueVerification(Guid sourceId, AttachmentSourceItem.SourceKind sourceKind, NoteSourceDirectoryVerificationSnapshot snapshot)
        {
            // The key is the connection id followed by the source id. The same source under
            // different connections gets separate entries, while repeated requests for one pair
            // reuse the same key.
            string key = snapshot.ConnectionId.ToString() + sourceId.ToString();
            _verificationQueue.AddOrUpdate(key, new Tuple<Guid, AttachmentSourceItem.SourceKind, NoteSourceDirectoryVerificationSnapshot>(sourceId, sourceKind, snapshot));
        }

        void ProcessQueuedVerification(Tuple<Guid, AttachmentSourceItem.SourceKind, NoteSourceDirectoryVerificationSnapshot> request)
        {
            // Any exception from the scan or the writes ends here as a log entry, so it does not
            // propagate out of the queue callback.
            try
            {
                VerifySourceDirectory(request);
            }
            catch (Exception exception)
            {
                Logger.Log(StringFormatter.Format(string.Concat(DecodeText("CvvpTDZ\\b,(4;\u0015\u0018\u001A\u0015ï¨ëãïÍÅÕ\u0099\u0095·ª´¨\u0086«\u0085\u008CadfxyM^B\u0002\u001F", "hÂM\u00915\"®¡tY"), $"{exception}"), Array.Empty<object>()), 74);
            }
        }

        /// <summary>
        /// Runs in three phases: scan the disk and read the store without writing, decide what to
        /// delete, create and refresh, then write everything through one session.
        /// </summary>
        void VerifySourceDirectory(Tuple<Guid, AttachmentSourceItem.SourceKind, NoteSourceDirectoryVerificationSnapshot> request)
        {
            Guid sourceId = request.Item1;
            AttachmentSourceItem.SourceKind sourceKind = request.Item2;
            NoteSourceDirectoryVerificationSnapshot snapshot = request.Item3;
            IBrainFilePathResolver pathResolver = _pathResolverFactory.Create(snapshot);
            string sourceDirectory;
            // If the resolver cannot give the source directory, the request is dropped with no log
            // entry and no changes.
            try
            {
                sourceDirectory = pathResolver.GetSourceDirectory(sourceId);
            }
            catch (Exception)
            {
                return;
            }
            // These hold full paths of the files and folders found on disk; entries are removed
            // again when they match a stored item.
            List<string> files = new List<string>();
            List<string> directories = new List<string>();
            pathResolver.GetSourceDirectoryName(sourceId).ToLower();
            Queue<string> pendingDirectories = new Queue<string>();
            // A source directory that does not exist leaves both lists empty, so every stored file
            // and folder item is then treated as missing.
            if (Directory.Exists(sourceDirectory))
            {
                pendingDirectories.Enqueue(sourceDirectory);
            }

            while (pendingDirectories.Count > 0)
            {
                string directory = pendingDirectories.Dequeue();
                // Depth is measured as the extra characters beyond the source path. With a
                // 20-character source path, a 175-character directory is 155 longer and is
                // skipped. Its files are not listed and its subdirectories are never queued, so
                // the whole subtree drops out. It is also taken out of the directory list, so no
                // item is made for it.
                if (directory.Length - sourceDirectory.Length > 150)
                {
                    if (directories.Contains(directory))
                    {
                        directories.Remove(directory);
                    }

                    // The warning names the first over-long directory found for this source; later
                    // ones are skipped without a message.
                    if (!_warnedSourceIds.Contains(sourceId))
                    {
                        string title = Localization.Translate(DecodeText("øÙ°¹°¿ºÈ«\u0095\u0092oouLpgIPz6=146\u0008\t\u001D\u000EÏéâóÉËÄþÖ®\u00A0", "]ep\u0082\u009E"), 0, false);
                        string template = DecodeText("ÿ³º\u00A0¤ó¢\u0082\u009E\u009CGgcrxVeST%4\u000B-?\u0006\u000F\u00155\u001Eþ", "");
                        string[] arguments = new string[] { 150.ToString(DecodeText("a\u0006", "â®%xù¾Ü\u0012FB")) };
                        _messageService.ShowMessage(title, Localization.Translate(template, arguments) + DecodeText("ç", "") + directory);

                        _warnedSourceIds.Add(sourceId);
                    }

                    continue;
                }
                foreach (string file in Directory.EnumerateFiles(directory))
                {
                    string fileName = Path.GetFileName(file);

                    // Names starting with '.', '~' or '$', and names ending in the suffix that
                    // DecodeText yields here, are not recorded, so they never become items and
                    // never match stored ones.
                    if
                    (
                        !string.IsNullOrEmpty(fileName) &&
                        fileName[0] != '.' &&
                        fileName[0] != '~' &&
                        fileName[0] != '$' &&
                        !fileName.EndsWith(DecodeText("ÓLk}uSM", "Ì;\u008DhÅÏí0õ"))
                    )
                    {
                        files.Add(file);
                    }
                }

                foreach (string subdirectory in Directory.EnumerateDirectories(directory))
                {
                    // Subdirectories whose name starts with '.' are neither listed nor walked.
                    if (Path.GetFileName(subdirectory)[0] != '.')
                    {
                        directories.Add(subdirectory);
                        pendingDirectories.Enqueue(subdirectory);
                    }
                }
            }

            double position = 0;
            IEnumerable<AttachmentSourceItem> existingItems;
            bool hasNotes;

            using (IBrainDataContext context = _connectionManager.OpenContext(snapshot))
            {
                // The items are read into a list before the context is disposed, so the lazy
                // filters below run on data already loaded.
                List<AttachmentSourceItem> items = context.GetAttachmentSourceItems(sourceId);
                if (items.Count > 0)
                {
                    position = items.Select(item => item.Position).Min();
                }

                // Only file and folder kinds take part in the disk comparison. Whether a notes
                // item exists is recorded separately, and it decides below whether a notes file on
                // disk may be imported.
                existingItems = items.Where(item => item.Type == NoteType.File ||
                                                    item.Type == NoteType.Folder ||
                                                    item.Type == NoteType.SubfolderFile ||
                                                    item.Type == NoteType.Subfolder);
                hasNotes = items.Any(item => item.Type == NoteType.Notes);
            }

            // New items get a position one below the smallest stored one: stored positions 3 and 5
            // give 2, and a source with no stored items gives -1. All new items of this pass share
            // that value.
            position -= 1.0;
            // missingItems are stored items not found on disk, and changedItems are files whose
            // stored timestamp or length is out of date. newItems are built from whatever is left
            // in the scanned lists.
            List<AttachmentSourceItem> missingItems = new List<AttachmentSourceItem>();
            List<AttachmentSourceItem> itemsToRemove = new List<AttachmentSourceItem>();
            List<AttachmentSourceItem> newItems = new List<AttachmentSourceItem>();
            List<AttachmentSourceItem> changedItems = new List<AttachmentSourceItem>();
            // Each stored item is matched against the scanned lists, and matched entries are
            // removed from those lists. What remains in files and directories afterwards is
            // present on disk but unknown to the store.
            foreach (AttachmentSourceItem existingItem in existingItems)
            {
                string fullPath = pathResolver.GetFullPath(existingItem);
                // Both sides are Unicode-normalized and lower-cased, so paths that differ only in
                // case or in composition count as the same.
                string normalizedPath = pathResolver.GetFullPath(existingItem).Normalize().ToLower();
                if (existingItem.Type == NoteType.File ||
                    existingItem.Type == NoteType.SubfolderFile)
                {
                    if
                    (
                        files.RemoveAll(file => file.Normalize().ToLower() == normalizedPath) == 0
                    )
                    {
                        missingItems.Add(existingItem);
                    }
                    else if (snapshot.CheckModifiedFiles)
                    {
                        // With no recorded timestamp, a matched file always counts as changed,
                        // which later stores its current timestamp and length.
                        if (!existingItem.FileModificationDateTime.HasValue)
                        {
                            changedItems.Add(existingItem);
                        }
                        else
                        {
                            FileInfo fileInfo = new FileInfo(fullPath);
                            DateTime lastWriteTime = fileInfo.LastWriteTimeUtc;
                            // This branch always has a recorded time, so the difference always has
                            // a value.
                            TimeSpan? difference = existingItem.FileModificationDateTime ==
                                                   null
                                                       ? null
                                                       : lastWriteTime -
                                                         existingItem
                                                             .FileModificationDateTime
                                                             .GetValueOrDefault();
                            // A file counts as changed when its write time is more than one second
                            // after the stored one, or when its length differs. A disk time 2
                            // seconds after the stored one gives 2 > 1 and marks the file changed;
                            // 0.5 seconds does not, and neither does an earlier time alone.
                            if
                            (
                                difference.Value.TotalSeconds > 1.0 ||
                                fileInfo.Length != existingItem.DataLength
                            )
                            {
                                changedItems.Add(existingItem);
                            }
                        }
                    }
                }
                else if (existingItem.Type == NoteType.Folder ||
                         existingItem.Type == NoteType.Subfolder)
                {
                    // Folders are only checked for presence and are never put in the changed list.
                    if
                    (
                        directories.RemoveAll(directory => directory.Normalize().ToLower() == normalizedPath) == 0
                    )
                    {
                        missingItems.Add(existingItem);
                    }
                }
            }

            foreach (string file in files)
            {
                // Unlike an over-long directory, an over-long file only raises the one-time
                // warning and is still imported.
                if (file.Length - sourceDirectory.Length > 150 && !_warnedSourceIds.Contains(sourceId))
                {
                    string title = Localization.Translate(DecodeText("", "\u0015Ã»NN#Eº'âx>\u0096÷\u0011"), 0, false);
                    string template = DecodeText("æØÃ×Íè\u008B½·\u0087¯\u009F\u009B\u009Ac\u007FZzOLCrF&)6>,\t\u0017", "\u0018V\u0084°/É\u009Bçûî0Nü#");
                    string[] arguments = new string[] { 150.ToString(DecodeText("Ú«", "ûàÚÜ8\u0014¼")) };
                    _messageService.ShowMessage(title, Localization.Translate(template, arguments) + DecodeText("\u0085", "ÜjÆ\u0081E²Û``Ñ") + file);

                    _warnedSourceIds.Add(sourceId);
                }

                // Takes the path below the source directory without its leading separator: source
                // C:\S and file C:\S\sub\a.txt give sub\a.txt.
                string relativePath = file.Substring(sourceDirectory.Length + 1);
                FileInfo fileInfo = new FileInfo(file);
                string location = relativePath;
                NoteType type = NoteType.File;
                string name = fileInfo.Name;
                string safeName = FileNames.MakeSafe(fileInfo.Name, false, true);
                // A file is a subfolder file when its relative path is longer than its bare name.
                // Continuing the example, sub\a.txt becomes location sub/a.txt with type
                // SubfolderFile, while a.txt at the top stays a File.
                if (fileInfo.Name != relativePath)
                {
                    // Locations are stored with '/', so backslash separators are replaced where
                    // the platform uses them.
                    if (Path.DirectorySeparatorChar == '\\')
                    {
                        location = location.Replace('\\', '/');
                    }

                    type = NoteType.SubfolderFile;
                    // Files under the notes folder are not imported as ordinary items. Only the
                    // one expected notes file at that exact place becomes a Notes item, and only
                    // while the source has no notes item yet; every other file there is skipped.
                    if (location.StartsWith(BrainFilePaths.NotesFolderName + DecodeText("b", "\u009Dn\n7lÈÑ\u008D®ò,"), StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (hasNotes || !location.Equals(BrainFilePaths.NotesFolderName + DecodeText("\u001C", "") + BrainFilePaths.GetNotesFileName(NoteFormat.Markdown), StringComparison.InvariantCultureIgnoreCase))
                        {
                            continue;
                        }

                        type = NoteType.Notes;
                        // The Notes item's location is the bare notes file name, not its path
                        // under the notes folder.
                        location = BrainFilePaths.GetNotesFileName(NoteFormat.Markdown);
                    }
                }
                else if (safeName != fileInfo.Name)
                {
                    // Only top-level files are renamed when their name is not safe. The file is
                    // moved to the safe name and skipped in this pass, so no item is made for the
                    // old name.
                    string safeLocation = location.Replace
                    (
                        fileInfo.Name,
                        safeName
                    );

                    string currentPath = Path.Combine(sourceDirectory, location);
                    string safePath = Path.Combine(sourceDirectory, safeLocation);
                    Logger.Log(StringFormatter.Format(DecodeText("Ýÿ·ÿÓÃÚÞá½¡¥¼\u0082\u008EÒ\u009Aii}w~PN@J`. u:\n\u0006\u0014\u0016\u001Eëè¸»öÁÕõÌ¤¥½ú\u0096\u0081\u0083\u009AÝdxg\u007FLX[\u0016I+k?6\u0016\u0002N\u0013\u0015ïï±¿", "¬ÈÐC]\u0008ó") + currentPath + DecodeText("ei$8~B", "") + safePath + DecodeText("\u007Fq", ""), Array.Empty<object>()), 251);
                    // Whether the move works, fails with IOException or throws something else, the
                    // finally block shows the warning notification with the safe name. An
                    // IOException is logged and the file is skipped; any other exception leaves
                    // the method and is logged by ProcessQueuedVerification.
                    try
                    {
                        File.Move(currentPath, safePath);
                        continue;
                    }
                    catch (IOException)
                    {
                        Logger.Warn(StringFormatter.Format(DecodeText("ÊòóÍÍË\u0096É«ë¿¶\u0096\u0082Î\u0093\u0095hn2>", "o@jr´K|\u0089Yª5ö`") + currentPath + DecodeText("\u009Eà³¡õû", "ü;Ò®È÷\u0083ê") + safePath + DecodeText("\u009Bí", "\u001CE\u0098Â="), Array.Empty<object>()), 255);
                        continue;
                    }
                    finally
                    {
                        _messageService.ShowNotification(Notification.Create(Localization.Translate(DecodeText("", "ICk_Ø¶\u0014Ãæ\u009C®eH"), new string[] { safeName }), Notification.Level.Warning, NotificationDuration.Default));
                    }
                }

                // Files carry their current length and UTC write time, which later passes compare
                // against.
                AttachmentSourceItem newItem = new AttachmentSourceItem(snapshot.BrainId, sourceId, sourceKind, name, location, fileInfo.Length, fileInfo.LastWriteTimeUtc, type, position);
                if (type == NoteType.Notes)
                {
                    newItem.NoteType = NoteFormat.Html;
                }

                newItems.Add(newItem);
            }

            // Folders left over from matching become Folder items at the top level or Subfolder
            // items deeper down, with length 0 and no timestamp. The top-level notes folder itself
            // is never made an item.
            foreach (string directory in directories)
            {
                string relativePath = directory.Substring(sourceDirectory.Length + 1);
                if (!relativePath.Equals(BrainFilePaths.NotesFolderName, StringComparison.InvariantCultureIgnoreCase))
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(directory);
                    string location = relativePath;
                    NoteType type;
                    if (directoryInfo.Name == relativePath)
                    {
                        type = NoteType.Folder;
                    }
                    else
                    {
                        type = NoteType.Subfolder;
                        if (Path.DirectorySeparatorChar == '\\')
                        {
                            location = location.Replace('\\', '/');
                        }
                    }

                    newItems.Add(new AttachmentSourceItem(snapshot.BrainId, sourceId, sourceKind, directoryInfo.Name, location, 0, null, type, position));
                }
            }

            // New items of an unknown kind take the kind of the first source type the structure
            // service finds, checking server before exchange.
            if (newItems.Count > 0 && sourceKind == AttachmentSourceItem.SourceKind.Unknown)
            {
                AttachmentSourceItem.SourceKind resolvedKind;
                if (_structureService.GetServerSource(snapshot, sourceId).HasValue())
                {
                    resolvedKind = AttachmentSourceItem.SourceKind.Server;
                }
                else if (_structureService.GetExchangeSource(snapshot, sourceId).HasValue())
                {
                    resolvedKind = AttachmentSourceItem.SourceKind.Exchange;
                }
                else
                {
                    // With neither kind found, the method returns before the lock and the session.
                    // This pass therefore also drops its removals and updates, not just the new
                    // items.
                    Logger.Log(StringFormatter.Format(DecodeText("\u009F\u008C\u009F\u009D\u009C iaa<OERYK#m5{\u0016\u0001\u001F\u0002\u0019íø³õÓ\u0088ÃßÓ¯ë¥°\u0094\u008FÎ\u009C\u0098$p\"d\u000E\u0007OAH\")95:\u0008\u0019\u0007/íÈôó°æÃÆÔµòï\u00ADì\u0099ÅÒ¿hz|b=E_FX#/#02\u0017PQ\u0003Lû\u00ADÔ»Ù\u009BÍ\u0099", "Â×Lõ:o\u008C"), new object[] { sourceId, newItems.Count, newItems[0].Location, newItems[0].Name }), 320);
                    return;
                }

                foreach (AttachmentSourceItem newItem in newItems)
                {
                    newItem.SourceType = resolvedKind;
                }
            }

            // The lock makes the check-and-remove on _pendingRemovals atomic with respect to
            // RegisterPendingRemoval.
            lock (_syncRoot)
            {
                // Items inside a missing folder are dropped first, so only the outermost missing
                // folder is considered below.
                RemoveItemsInsideMissingFolders(pathResolver, missingItems);
                foreach (AttachmentSourceItem missingItem in missingItems)
                {
                    string normalizedPath = pathResolver.GetFullPath(missingItem).Normalize().ToLower();
                    // A missing item is deleted when its path was registered beforehand, and this
                    // match uses up the registration.
                    if (_pendingRemovals.Contains(normalizedPath))
                    {
                        _pendingRemovals.Remove(normalizedPath);
                        itemsToRemove.Add(missingItem);
                    }
                    else if (missingItem.Type == NoteType.Folder ||
                             missingItem.Type == NoteType.Subfolder)
                    {
                        // An unregistered missing folder is deleted only while it is less than a
                        // minute old. One created 30 seconds ago gives 0.5 minutes and is deleted;
                        // one created 2 minutes ago stays. Missing files without a registration
                        // are kept.
                        TimeSpan age = DateTime.UtcNow - missingItem.CreationDateTime;
                        if (age.TotalMinutes < 1.0)
                        {
                            itemsToRemove.Add(missingItem);
                        }
                    }
                }
            }

            // With nothing to write, no session is opened.
            if (itemsToRemove.Count == 0 && newItems.Count == 0 && changedItems.Count == 0)
            {
                return;
            }

            // Deletions, creations and updates all go through this one session and are committed
            // together at the end of the block.
            using (IBrainDataSession session = _sessionProvider.OpenSession(snapshot))
            {
                foreach (AttachmentSourceItem removedItem in itemsToRemove)
                {
                    // Only deletions that succeed notify the client logic and show the message
                    // with the item's full path.
                    if (_structureService.DeleteItem(session, removedItem.Id, false).Succeeded())
                    {
                        _clientLogic.NotifyItemChanged(snapshot.ConnectionId, snapshot.BrainId, removedItem.Id);
                        string path = pathResolver.GetFullPath(removedItem);
                        _messageService.ShowMessage(Localization.Translate(DecodeText("kHGH#.5y\u000B\u000B\r\u0006\u000EéçýÿçÁÏôÐ¬¢\u008A°°\u0086\u009E\u0094", ""), 0, false), Localization.Translate(DecodeText("hI@I /*x\u0008\n\n\u0007\rèèüüæÆÎ÷ÑÓ£\u0089±·\u0087\u009D\u0095", "|æ§\u001AË¨ÕïD"), 1, new string[] { path }));
                    }
                }

                // When the snapshot does not allow new items, nothing is created. The new files
                // are moved from the source to the desktop instead, and a single notice is shown
                // for all of them.
                if (!snapshot.AllowsNewItems && newItems.Count > 0)
                {
                    foreach (AttachmentSourceItem newItem in newItems)
                    {
                        string path = pathResolver.GetFullPath(newItem);
                        if (newItem.Type == NoteType.File ||
                            newItem.Type == NoteType.SubfolderFile)
                        {
                            MoveFileToDesktop(path);
                        }
                        else if (newItem.Type == NoteType.Folder ||
                                 newItem.Type == NoteType.Subfolder)
                        {
                            MoveFolderToDesktop(path);
                        }
                    }

                    _messageService.ShowNotice(AttachmentNotice.ItemsMovedToDesktop);
                }
                else
                {
                    // Each new item is created on its own, so a failure for one does not stop the
                    // rest.
                    foreach (AttachmentSourceItem newItem in newItems)
                    {
                        ItemChangeResult result = _structureService.CreateItem(session, newItem, false, null, true, "");

                        if (result.Succeeded())
                        {
                            string path = pathResolver.GetFullPath(newItem);
                            _messageService.ShowMessage(Localization.Translate(DecodeText("\u009D²\u00AD\u0096\u008D\u0094\u009F,\\~vkQD\\H(2*2\u001B\r\u0007\u0017:èæàòù", "þ¤RÚ\u001Fz\u0090dü"), 0, false), Localization.Translate(DecodeText("ÿÜ³´¯²¹Í¿\u009F\u0099usfznJPT\\y/!1\u0018\n\u0008\u001E\u0010\u001B", ""), 1, new string[] { path }));
                            if (newItem.Type == NoteType.File ||
                                newItem.Type == NoteType.SubfolderFile)
                            {
                                MoveFileToDesktop(path);
                            }
                            else if (newItem.Type == NoteType.Folder ||
                                     newItem.Type == NoteType.Subfolder)
                            {
                                MoveFolderToDesktop(path);
                            }
                        }
                        else if (result.Failed())
                        {
                            string path = pathResolver.GetFullPath(newItem);
                            // If creating an item whose name exceeds 150 characters fails, the
                            // user is offered a shorter name on disk. Other failures are logged
                            // and reported with the first error text.
                            if (newItem.Name.Length > 150)
                            {
                                string[] buttons = new string[] { Localization.Translate(DecodeText("", "íb§å\u0080\u009A\u000B¿6"), 0, false), Localization.Translate(DecodeText("", ""), 0, false) };
                                string title = Localization.Translate(DecodeText("s ? ;\u0006\rA0\u001Cíç÷ýôÈïÑØ\u0082¾¥¹¼\u008E\u0080\u0091\u0095wDpuzrB[w-'7", ""), 0, false);
                                string template = DecodeText("8\u0019ðùðÿú\u0088ëÕÒ®¬´\u0083±¤\u0088\u0097»v}qtvHI]N\u000F)\"3\t\u000B\u0004>\u0016îà", "");
                                string[] arguments = new string[] { newItem.Name, 150.ToString(DecodeText("rs", "°\n´Ì®\u000BÙL\u0013Í")) };

                                // Only the first button leads to the rename.
                                if
                                (
                                    _messageService.AskQuestion(title, Localization.Translate(template, 1, arguments), buttons) == buttons[0]
                                )
                                {
                                    string extension = Path.GetExtension(path);
                                    string folder = Path.GetDirectoryName(path);
                                    string shortPath;
                                    string shortName;
                                    if (extension != null && extension.Length > 0)
                                    {
                                        // The extension is kept and the stem is cut so the total
                                        // is 150: a 160-character name ending in .txt keeps its
                                        // first 146 characters plus .txt.
                                        shortName = newItem.Name.Substring(0, 150 - extension.Length) + extension;
                                    }
                                    else
                                    {
                                        shortName = newItem.Name.Substring(0, 150);
                                    }

                                    shortPath = Path.Combine(folder, shortName);
                                    // The path may belong to a file or a folder, so the matching
                                    // move is used; if neither exists, nothing is renamed.
                                    if (File.Exists(path))
                                    {
                                        File.Move(path, shortPath);
                                    }
                                    else if (Directory.Exists(path))
                                    {
                                        Directory.Move(path, shortPath);
                                    }
                                }
                            }
                            else
                            {
                                Logger.Warn(StringFormatter.Format(DecodeText("©\u0097\u0094iiw:UG\u000FWI0*11@", "") + path + DecodeText("", "S\t8öð\u001C") + result.Errors[0], Array.Empty<object>()), 427);
                                _messageService.ShowMessage(Localization.Translate(DecodeText("ÚûÖßÒÝ¤æ\u0089·´\u0088\u008E\u0096\u00ADnIkr\\P_SZ(*+;(", "¬\u0013\"µ\u009A%"), 0, false), Localization.Translate(DecodeText("!\u0016\tòéèó³âÊÛÕ¥£\u009Aº\u009D\u0087\u008E°\u008Ctfm}qFDE", "I¹A(wÉb"), 1, new string[] { newItem.Name, result.Errors[0] }));
                            }
                        }
                    }
                }

                // Each changed file gets its stored timestamp and length set from disk, which
                // makes it match on the next check.
                foreach (AttachmentSourceItem changedItem in changedItems)
                {
                    string path = pathResolver.GetFullPath(changedItem);
                    FileInfo fileInfo = new FileInfo(path);
                    if (_structureService.UpdateFileInfo(session, changedItem.Id, fileInfo.LastWriteTimeUtc, fileInfo.Length).Succeeded())
                    {
                        _clientLogic.NotifyItemChanged(snapshot.ConnectionId, snapshot.BrainId, changedItem.Id);
                        // movedPath stays null when no move was done or the move failed, and the
                        // stored location is then left as it is.
                        string movedPath = null;
                        if (changedItem.Type == NoteType.File ||
                            changedItem.Type == NoteType.SubfolderFile)
                        {
                            movedPath = MoveFileToDesktop(path);
                        }
                        else if (changedItem.Type == NoteType.Folder ||
                                 changedItem.Type == NoteType.Subfolder)
                        {
                            movedPath = MoveFolderToDesktop(path);
                        }

                        if (movedPath != null)
                        {
                            _structureService.UpdateLocation(session, changedItem.Id, movedPath);
                        }

                        _messageService.ShowMessage(Localization.Translate(DecodeText("JkfoBMT\u0016j(,!/\n\u0006\u0002\u001E\u0004àèÕóÍÍìÞÜª¬·", "\u009D=Lßk?\u0088¨"), 0, false), Localization.Translate(DecodeText("_|STORYm\u001F?9*\u0012\u0005\u001B\tëóõóØÌÀÖù©©¡±¸", ""), 1, new string[] { path }));
                    }
                    else
                    {
                        // When the update does not succeed, an image file's cached copies are
                        // dropped from both the graphics manager's cache and the Skia loader's
                        // cache.
                        string extension = Path.GetExtension(path).ToLower();
                        if (NoteStructureService.ImageExtensions.Contains(extension))
                        {
                            if (changedItem.Type == NoteType.File ||
                                changedItem.Type == NoteType.Image)
                            {
                                _graphicsManager.ImageCache.Remove(path);
                                SkiaSharpImageLoader.ClearCachedImage(path, null);
                            }
                        }
                    }
                }

                session.Commit();
            }
        }

        /// <summary>
        /// Turns a character sequence into text by XOR with a mask. The mask starts at the sum of
        /// the key's first four character codes, grows by 7 per position, and is taken modulo 255
        /// before the XOR. For a key whose first four codes sum to 400, position 0 uses 400 % 255 =
        /// 145 and position 2 uses 414 % 255 = 159. Since XOR is its own inverse, applying it twice
        /// with one key gives back the input.
        /// </summary>
        static string DecodeText(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] characters = text.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char) (characters[index] ^ (seed + index * 7) % 255);
            }

            return new string(characters);
        }

        void RemoveItemsInsideMissingFolders(IBrainFilePathResolver pathResolver, List<AttachmentSourceItem> missingItems)
        {
            // With zero or one missing items, no item can lie inside another.
            if (missingItems.Count <= 1)
            {
                return;
            }

            List<Tuple<string, AttachmentSourceItem>> itemsByPath = new List<Tuple<string, AttachmentSourceItem>>();
            List<AttachmentSourceItem> nestedItems = new List<AttachmentSourceItem>();
            foreach (AttachmentSourceItem missingItem in missingItems)
            {
                string normalizedPath = pathResolver.GetFullPath(missingItem).Normalize().ToLower();
                // A trailing separator is appended so that a folder ...\a prefixes only paths
                // inside it, not a sibling such as ...\ab.
                itemsByPath.Add(new Tuple<string, AttachmentSourceItem>(normalizedPath + Path.DirectorySeparatorChar, missingItem));
            }

            // Sorting places a folder before the paths that extend it, so its contents form one
            // run right after it.
            itemsByPath.Sort(delegate(Tuple<string, AttachmentSourceItem> first, Tuple<string, AttachmentSourceItem> second)
            {
                return first.Item1.CompareTo(second.Item1);
            });

            for (int index = 0; index < itemsByPath.Count; index++)
            {
                if (itemsByPath[index].Item2.Type == NoteType.Folder ||
                    itemsByPath[index].Item2.Type == NoteType.Subfolder)
                {
                    Tuple<string, AttachmentSourceItem> folder = itemsByPath[index];
                    int nestedIndex = index + 1;
                    // Every entry whose path starts with the folder's path is nested, and the run
                    // ends at the first entry that does not.
                    for (; nestedIndex < itemsByPath.Count && itemsByPath[nestedIndex].Item1.StartsWith(folder.Item1); nestedIndex++)
                    {
                        nestedItems.Add(itemsByPath[nestedIndex].Item2);
                    }

                    // The outer loop resumes after the run, so folders inside it are not scanned
                    // again; their contents were already collected.
                    index = nestedIndex - 1;
                }
            }

            // Nested items are matched by reference against the list they came from.
            missingItems.RemoveAll(item => nestedItems.Contains(item));
        }

        /// <summary>
        /// Marks a path so that the next verification finding it missing deletes its item. The key
        /// is normalized and lower-cased the way the verification builds its keys, so it must be
        /// the full path the resolver yields for that item.
        /// </summary>
        internal void RegisterPendingRemoval(string path)
        {
            lock (_syncRoot)
            {
                _pendingRemovals.Add(path.Normalize().ToLower());
            }
        }

        /// <summary>
        /// Moves a file to the user's desktop under its own name, or under the name
        /// FileNames.GetUniquePath gives when that name is taken. Returns the new path, or returns
        /// null after showing the exception message when the move fails.
        /// </summary>
        string MoveFileToDesktop(string path)
        {
            string fileName = Path.GetFileName(path);
            string desktopPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);
            if (File.Exists(desktopPath))
                desktopPath = FileNames.GetUniquePath(desktopPath);
            try
            {
                File.Move(path, desktopPath);
                return desktopPath;
            }
            catch (Exception exception)
            {
                _messageService.ShowMessage(Localization.Translate(DecodeText("iAH.:a\u00128\u0017\0\u0006\u0016ðÐüüèÆïÃÊÐ´", ""), 0, false), exception.Message);
                return null;
            }
        }

        string MoveFolderToDesktop(string path)
        {
            return null;
        }

        /// <summary>
        /// The logger is created once for the type and named with text from DecodeText.
        /// </summary>
        static readonly ILogger Logger = LogManager.GetLogger(DecodeText("×âôÚíÇÄÚ\u0095\u0081¥¹²°\u0091Â²\u008Evhs\u007Fs@BGi.==58 \u0002\0\u001CãóáçåõÏÃÑÙ¯¨¦", "\u008AÉ±}Ï·ÑX("));
    }
}
