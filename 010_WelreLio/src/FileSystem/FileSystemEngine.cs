/*
 * Implements the file-system side of a brain engine: it attaches files, folders and links to
 * thoughts, removes attachments when watched paths disappear, and resolves attachment locations
 * for navigation. Most work goes through the inherited data service, which stores and returns
 * attachment records as result objects that are checked for success before use. ImportFiles
 * validates the target and hands an ImportBatch to ProcessImport. ProcessImport probes files,
 * reports warnings, resolves name conflicts, creates entries and then raises change events.
 * OnInitSingleOrMultiBrain must run first, because it creates the change tracker, refresher and
 * file-name prefix that later calls rely on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Databases;
using WelreLio.Core.Entities;
using WelreLio.Core.Files;
using WelreLio.FileSystem.Importing;
using WelreLio.FileSystem.Monitoring;

namespace WelreLio.FileSystem
{    
    /// <summary>
    /// Adds no state of its own; it only overrides the engine hooks that deal with attachments on
    /// disk.
    /// </summary>
    public class FileSystemEngine : WelreLio.FileSystem.Engine
    {        
        /// <summary>
        /// Passes every dependency unchanged and in the same order to the base Engine constructor;
        /// there is nothing else to set up.
        /// </summary>
        public FileSystemEngine(
            WelreLio.Core.ClientUi clientUi,
            CalsaVia.Configs.CommandLineConfig CMConfig,
            IClientLogic clientLogic,
            WelreLio.Core.Sync.ISyncDataStore SyncStore,
            WelreLio.Core.Files.ClientWatchFolderStore _watchFolderData,
            CoreDataStore CoreDataStore,
            WelreLio.FileSystem.Monitoring.FolderMonitor folderMonitor,
            WelreLio.FileSystem.Paths.RelativePathSetter RelativePathSetter,
            WelreLio.Core.BrainDataService dataService,
            WelreLio.Core.Backups.BackupScheduler backupScheduler,
            ClientSession clientSession,
            IFileSystemEventProcessor fileSystemEventProcessor,
            WelreLio.Core.Files.IBrainFilePathResolverFactory pathResolverFactory,
            WelreLio.Search.ISearcher _Searcher,
            IActivationPreventer _ActivationPrevener)
                : base(clientUi, 
                      CMConfig, 
                      clientLogic, 
                      SyncStore, 
                      _watchFolderData, 
                      CoreDataStore, 
                      folderMonitor,
                      RelativePathSetter,
                      dataService,
                      backupScheduler,
                      clientSession,
                      fileSystemEventProcessor,
                      pathResolverFactory,
                      _Searcher,
                      _ActivationPrevener)
        {            
        }

        /// <summary>
        /// Each call replaces the change tracker and refresher, so state tracked for a previously
        /// loaded brain is dropped.
        /// </summary>
        protected override void OnInitSingleOrMultiBrain(
            BrainsConfig config, 
            string keyFile = null, 
            bool alwaysPickNewBrainFile = false)
        {
            _changeTracker = new ThoughtChangeTracker();
            _thoughtRefresher = new ThoughtRefresher(this);
            // Stored as the root for GetListOfModifiedFilesFilePath. With the default null,
            // Path.Combine there throws ArgumentNullException, so a key file must be supplied
            // before that method runs.
            _brainFileNamePrefix = keyFile;

            SetRelationTypes();

            // Relation types are set before logging and before the brain location is resolved.
            Log.Info(LogText.Format(Unscramble("", "LZd÷ß"), new object[] { _brainName, config.BrainId, _sessionId }));

            _brainLocation = BrainLocator.Resolve(config);
            // Navigation is restored only when the setting is on and a last thought was saved;
            // otherwise the engine keeps its current position.
            if (config.Settings.RestoreLastThought && config.LastThought != null)
            {
                GoToThought(config.LastThought);
            }

            // The watcher is optional and is initialised last, after the brain location and any
            // restored thought are in place.
            _watcher?.Init(this, alwaysPickNewBrainFile);
        }

        /// <summary>
        /// Returns entries strictly below directoryPath: the entry whose Location equals the path
        /// is excluded. Results are sorted by Position and then by Name. A failed lookup gives an
        /// empty list rather than an error.
        /// </summary>
        public List<WelreLio.Core.Entities.FileSystemEntry> FindAttachmentsInDirectory(Guid thoughtId, WelreLio.Core.Entities.FileSystemEntry.FileSystemEntryTypes type, string directoryPath)
        {
            var brain = _dataService.GetAttachments(_brainId, thoughtId, type);
            if (brain.IsFailure())
            {
                return new List<WelreLio.Core.Entities.FileSystemEntry>();
            }
            // Because ProcessImport gives each new entry a position one below the lowest, the most
            // recently imported entry sorts first here.
            var ret = brain.Data.Attachments
                .Where(f => f.Location.StartsWith(directoryPath)
                    && f.Location != directoryPath)                
                .OrderBy(f => f.Position)
                .ThenBy(f => f.Name).ToList();

            return ret;
        }

        public override WelreLio.Core.Databases.FSESourceTargetOperationResult FSE_AddFileAlias(
            Guid sourceId,
            WelreLio.Core.Entities.FileSystemEntry.FileSystemEntryTypes sourceType,
            string aliasDestinationRelativePath,
            bool isDirectory,
            WelreLio.Core.Entities.AliasPosition aliasPosition)
        {
            // Attachment is the only position accepted; any other value throws, with the
            // position's name appended to the message.
            if (aliasPosition != AliasPosition.Attachment)
            {
                throw new Exception(string.Concat(Unscramble("E\u007Ftf\u0006@UI)-? 0E\u0002\u001C\u000Eäû¯÷ïÁ\u008BÁÌ°·¡§¨\u0086\u008EßØnhzpHZZT\u0002\u001F", "nÓ}JÆ°Ög"), $"{aliasPosition}"));
            }
            // The path is validated before its separators are unified, and the unified form is
            // what CreateAlias stores for the configured brain.
            aliasDestinationRelativePath = ValidateRelativePath(
                sourceId, sourceType, aliasDestinationRelativePath,
                Unscramble("À\u0091\u009Dpj=tD\nGX]$/\"", "kÆÀûP\u0012"));
            aliasDestinationRelativePath = UnifyDirectorySeparators(aliasDestinationRelativePath);

            return _dataService.CreateAlias(
                _config.BrainId,
                sourceId, sourceType,
                aliasDestinationRelativePath,
                aliasPosition);
        }

        /// <summary>
        /// fileName goes only into relativePath; filePath always points at the same list file under
        /// the key-file prefix and data folder.
        /// </summary>
        protected override void GetListOfModifiedFilesFilePath(Guid brainId, string fileName, out string filePath, out string relativePath)
        {
            filePath = Path.Combine(_brainFileNamePrefix, BrainFolders.DataFolder, BrainFolders.ModifiedFilesList);
            relativePath = Unscramble("Ê", "N\u0005ÆÈ\u000Fñï²¤V\u008B¡¡") + BrainFolders.DataFolder + Unscramble("D", "") + BrainFolders.ModifiedFilesList + Unscramble("ï", "×uøzû|") + fileName;
        }

        /// <summary>
        /// Does nothing when a brain is unloaded.
        /// </summary>
        public override void OnBrainUnloaded(
            Guid brainId, 
            WelreLio.Core.Entities.FileSystemEntry.FileSystemEntryTypes brainType)
        {
        }

        /// <summary>
        /// Looks only at attachments stored on the thought whose id equals the brain id, and
        /// removes each one whose Location exactly matches the deleted path.
        /// </summary>
        protected override void OnWatchedPathDeleted(string startPath)
        {
            var by = _dataService.GetAttachments(_config.BrainId, _config.BrainId, FileSystemEntry.FileSystemEntryTypes.Thought);

            if (by.IsSuccess())
            {
                foreach (var @in in by.Data.Attachments.Where(d => d.Location == startPath))
                {
                    RemoveAttachment(@in.Id, true);
                }
            }
        }

        /// <summary>
        /// Comparison ignores case, and only the first matching attachment is removed before
        /// returning. If loading fails, nothing changes.
        /// </summary>
        protected override void OnAttachmentFileDeleted(
            WelreLio.Core.Databases.FSEThoughtResult thought,
            string deletedPath,
            WelreLio.Core.Entities.FileSystemEntry.FileSystemEntryTypes brainType)
        {
            var attachments = _dataService.LoadAttachments(_brainId, thought.Data.ThoughtId.Value, brainType);
            if (!attachments.IsSuccess())
            {
                return;
            }
            // ToList takes a snapshot, so RemoveAttachment cannot alter the sequence being
            // enumerated.
            foreach (var attachment in attachments.Data.Attachments.ToList())
            {
                if (attachment.Location.Equals(deletedPath, StringComparison.InvariantCultureIgnoreCase))
                {
                    RemoveAttachment(attachment.Id, true);
                    return;
                }
            }
        }

        public override WelreLio.Core.Databases.FSEAttachmentsResult ImportFiles(
            string sourceFolder,
            WelreLio.FileSystem.Monitoring.ImportTarget target,
            Dictionary<string, WelreLio.Core.Entities.ImportAction> actions,
            ConflictResolution conflictResolution,
            bool confirmed,
            params string[] paths)
        {
            // When multiple attachments are disallowed and the target thought already has one, the
            // import fails before any batch is built, and the UI status is set to AlreadyAttached.
            if (!_config.Settings.AllowMultipleAttachments && GetThoughtAttachments(target.BrainId, target.ThoughtId, false).Item.Any())
            {
                _ui.SetStatus(AttachStatus.AlreadyAttached);
                return OperationResult<FSEAttachmentsResult>.Fail(new[] { Unscramble("·\u0091lb.thWKRPR## (B\u0008\u0002\u0012^áåàûÃÄÊÒ", "ÂN¸(üª¥µO(") });
            }

            List<string> files = paths.ToList();
            // A non-null sourceFolder marks the import as coming from a folder. Otherwise the
            // paths are treated as individually chosen files.
            ImportOrigin.Kinds origin = sourceFolder != null ? ImportOrigin.Kinds.Folder : ImportOrigin.Kinds.Files;

            // The destination is passed as a factory, so each call yields a new
            // ThoughtAttachmentDestination for the same brain and thought.
            return ProcessImport(new ImportBatch(
                files,
                actions,
                conflictResolution,
                _importSettings,
                _ui,
                () => new ThoughtAttachmentDestination(target.BrainId, target.ThoughtId),
                origin,
                sourceFolder,
                confirmed));
        }

        /// <summary>
        /// Runs in fixed stages: attachment-limit check, lock probe, warnings, conflict resolution
        /// and creation of each item, deletion of moved directories, then notifications. Entries
        /// created before a failure are left in place, because no stage undoes earlier items.
        /// </summary>
        protected override WelreLio.Core.Databases.FSEAttachmentsResult ProcessImport(WelreLio.FileSystem.Importing.ImportBatch batch)
        {
            if (!_config.Settings.AllowMultipleAttachments)
            {
                // With multiple attachments disallowed, the only accepted batch is one item aimed
                // at a Thought destination. For example, two files, or one file aimed at another
                // destination type, fail as soon as any item is a file or directory.
                if (!(batch.Items.Count == 1 && batch.Items.Single().Destination.BrainType == FileSystemEntry.FileSystemEntryTypes.Thought))
                {
                    if (batch.Items.Any(i => i.Kind == ImportItemKind.File || i.Kind == ImportItemKind.Directory))
                    {
                        _ui.SetStatus(AttachStatus.MultipleNotAllowed);
                        return OperationResult<FSEAttachmentsResult>.Fail(new[] { Unscramble("", "") });
                    }
                }
            }

            // Opening and immediately disposing each existing file checks that it can be read
            // before anything is written. Only IOException is caught; the first one shows a
            // message, is logged and fails the whole import.
            foreach (var item in batch.Items.Where(i => i.Kind == ImportItemKind.File))
            {
                try
                {
                    if (item.Exists)
                    {
                        File.OpenRead(item.FullPath).Dispose();
                    }
                }
                catch (IOException)
                {
                    _ui.ShowMessage(
                        Texts.Get(Unscramble("", "ÞàX÷ýWû\u00ADp\u0007ó0<>"), 0, false),
                        Texts.Get(Unscramble("\u0002<'3\u0011D4\n\réÿÕøÁÌÃÄ×««\u0095³\u008D\u008D", "%ã\u001E \u009FNãDâ?"), 1, false),
                        new[] { Texts.Get(Unscramble("ÊúâéËÅ\u009Cö\u008B", "ÊýWh \u0001C"), 0, false) });
                    Log.Error(LogText.Format(Unscramble("", "") + item.FullPath));
                    return OperationResult<FSEAttachmentsResult>.Fail(new[] { Unscramble("¾±&HlxGYD^Q+l$2\u0008\u0004\nV\töòû÷Ç\u0087ÚÚ\u009C±¯°¼ÿ\u0080\u009F\u009B\u0096#", "°\u0012éK®l÷") + item.FullPath });
                }
            }

            var created = new List<FileSystemEntry>();
            // The using block disposes the object from SyncSuspension.Begin on every exit from the
            // block, including the early returns inside it.
            using (SyncSuspension.Begin(null))
            {
                // For large files, a batch that cannot proceed gets a blocking message. One that
                // can proceed gets only a notification tagged with the brain name.
                if (batch.Warnings.Contains(ImportWarning.LargeFiles))
                {
                    if (!batch.CanProceed)
                    {
                        _ui.ShowMessage(
                            Texts.Get(Unscramble("aY@V2i\u000B'.\u000C\u0018%\u0011\u000Bêè", "\u007Fd½\u0082¬-½"), 0, false),
                            Texts.Get(Unscramble("°\u008Evd`7fNBPy;)4=;\u0003\t9\u001AúÅõùùÑÄ", ""), 0, false));
                    }
                    else
                    {
                        var notification = Notification.Create(
                            Texts.Get(Unscramble("¿p{\u007Fe0p^_\u007F9+*39\u0001\u000F?\u0018øËëûû×Â", "\u0083OSÔ\u007F\t\u008A©Gy3ÑWÇ¨¼"), 0, false),
                            _brainName,
                            Notification.Kinds.ImportWarning,
                            NotificationPriority.Normal);
                        _ui.ShowNotification(notification);
                    }
                }

                if (batch.Warnings.Contains(ImportWarning.UnsupportedFiles))
                {
                    _ui.ShowMessage(
                        Texts.Get(Unscramble("÷Ë²¨¼û\u0099\u0091\u0098\u009E\u008AAdmpoPC__y/!1", "Ú\u009BòI:æ"), 0, false),
                        Texts.Get(Unscramble("kGN,8\u007F\u001D-\u0014\u0002\u0006:áêõäíÌÂÔü¨¤ª", ""), 1, false));
                }

                // Lists the relative path of every file or directory item that does not exist,
                // each followed by a separator, in one message.
                if (batch.Warnings.Contains(ImportWarning.MissingFiles))
                {
                    var missing = new StringBuilder();
                    foreach (var item in batch.Items.Where(i => i.Kind == ImportItemKind.File || i.Kind == ImportItemKind.Directory))
                    {
                        if (!item.Exists)
                        {
                            missing.Append(item.RelativePath + Unscramble("I", ""));
                        }
                    }
                    _ui.ShowMessage(
                        Texts.Get(Unscramble("(\u0006\tíû¾Òì×ÃÁî¨¼£³", ""), 0, false),
                        Texts.Get(Unscramble("", ""), 0, new[] { 150.ToString() }) + Unscramble("\u0008\u0003", "¸q.©Z\u0086\\") + missing.ToString());
                }

                // The warnings above are shown first, so the user sees why the batch stops; no
                // entry has been created yet at this point.
                if (!batch.CanProceed)
                {
                    return OperationResult<FSEAttachmentsResult>.Fail(new[] { Unscramble("", "\u009C.PÃàó%Àð") });
                }

                // OrderByDescending on a bool puts true first, so top-level directories come
                // before every other item. Because the sort is stable, the rest keep their batch
                // order. Skip and Merge on a directory rely on this, because they alter its
                // children before those children are reached.
                foreach (var item in batch.Items.OrderByDescending(i => !i.IsChild && i.Kind == ImportItemKind.Directory))
                {
                    if (item.Skip)
                    {
                        continue;
                    }

                    // Indexing Actions throws KeyNotFoundException when FullPath has no entry.
                    // Every item that is not a shortcut therefore needs an action.
                    if (item.Kind == ImportItemKind.Shortcut || batch.Actions[item.FullPath] == ImportAction.Link)
                    {
                        // A new-thought destination carries its own id in NewThoughtId, which is
                        // used instead of ThoughtId.
                        Guid thoughtId = item.Destination.IsNewThought ? item.Destination.NewThoughtId : item.Destination.ThoughtId;
                        var linkResult = CreateLinkAttachment(
                            item.DisplayName,
                            item.FullPath,
                            item.Destination.BrainType,
                            thoughtId,
                            item.Kind,
                            item.Destination.IsNewThought,
                            batch.Origin,
                            item.LinkLabel);
                        if (linkResult.IsSuccess())
                        {
                            // The last-active id is read before the link's source is marked. If
                            // present, that thought is also marked and refreshed, so one link can
                            // refresh two thoughts before the watcher refresh.
                            Guid? lastActive = _changeTracker.TakeLastActive();
                            created.AddRange(linkResult.Data.Attachments);
                            _changeTracker.MarkChanged(linkResult.Data.Attachments[0].SourceId);
                            _thoughtRefresher.Refresh(linkResult.Data.Attachments[0].SourceId);
                            if (lastActive.HasValue)
                            {
                                _changeTracker.MarkChanged(lastActive.Value);
                                _thoughtRefresher.Refresh(lastActive.Value);
                            }
                            _watcher.Refresh(true);
                        }
                        else
                        {
                            // A failed link does not fail the batch; the item is only marked
                            // skipped.
                            item.Skip = true;
                        }
                        continue;
                    }

                    // Name conflicts are checked only for top-level items going to an existing
                    // thought. Children and new thoughts cannot collide with stored attachments.
                    if (!item.IsChild && !item.Destination.IsNewThought && batch.Actions[item.FullPath] != ImportAction.Link)
                    {
                        Guid existingId;
                        string existingLocation = null;
                        var existing = _dataService.GetAttachments(_config.BrainId, item.Destination.ThoughtId, item.Destination.BrainType);
                        if (existing.IsFailure())
                        {
                            return OperationResult<FSEAttachmentsResult>.Fail(existing.Errors);
                        }
                        // Names are matched without regard to case, and only among file and folder
                        // attachments. SingleOrDefault throws InvalidOperationException if more
                        // than one matches.
                        var match = existing.Data.Attachments.SingleOrDefault(a =>
                            (a.Type == AttachmentType.File || a.Type == AttachmentType.Folder)
                            && a.Name.ToLower() == item.Name.ToLower());
                        if (match != null)
                        {
                            existingId = match.Id;
                            existingLocation = match.Location;
                        }
                        else
                        {
                            existingId = Guid.Empty;
                        }

                        // A conflict exists only when a match was found and its location is
                        // non-empty.
                        if (!string.IsNullOrEmpty(existingLocation))
                        {
                            ConflictResolution resolution = batch.ConflictResolution;
                            if (resolution == ConflictResolution.Ask)
                            {
                                string title = Texts.Get(Unscramble("ÀâóõÏÀ\u0080óÕ¯¯\u0094\u00A0¶\u0095\u0099·\u0094ml}q|R\u0003`R6%5", "âdÅwV0"), 0, false);
                                string question = Texts.Get(Unscramble("ÅáîúòÃ\u0085ôÐ¬¢\u008B\u00ADµ\u0090\u009E²\u0097nab|\u007FW\u0004e]G2", "ò¦÷ï»\u0005"), new[] { item.DisplayName });
                                string replace = Texts.Get(Unscramble("+\u001F\u001Cèäõ·æÎÂÐù»£¢¬\u009C\u0089\u0083\u0092\u0097jie6MC]XZ!,", ""), 0, false);
                                string skip = Texts.Get(Unscramble("", ""), 0, false);
                                string merge = Texts.Get(Unscramble("", ""), 0, false);
                                // Any answer other than the replace or merge text, including the
                                // skip text, resolves to Skip.
                                string answer = _ui.Ask(title, question, new[] { skip, merge, replace });
                                if (answer == replace)
                                {
                                    resolution = ConflictResolution.Replace;
                                }
                                else if (answer == merge)
                                {
                                    resolution = ConflictResolution.Merge;
                                }
                                else
                                {
                                    resolution = ConflictResolution.Skip;
                                }
                            }

                            // Replace removes the existing attachment before the new one is added.
                            // A failed removal aborts the import.
                            if (resolution == ConflictResolution.Replace)
                            {
                                var removed = RemoveAttachment(existingId, true);
                                if (removed.IsFailure())
                                {
                                    return OperationResult<FSEAttachmentsResult>.Fail(removed.Errors);
                                }
                            }
                            else if (resolution == ConflictResolution.Merge)
                            {
                                // Merge renames the incoming item to the existing name. For
                                // example, an existing location of Docs\Reports\ yields Reports,
                                // and a child Report2\a.txt under item Report2 becomes
                                // Reports\a.txt. Children are rebased before item.RelativePath is
                                // overwritten, because their prefix test uses the old value.
                                string existingName = Path.GetFileName(PathUtils.TrimTrailingSeparator(existingLocation));
                                if (item.Kind == ImportItemKind.Directory)
                                {
                                    foreach (var child in batch.Items.Where(i => i.IsChild && i.RelativePath.StartsWith(item.RelativePath)))
                                    {
                                        child.RelativePath = existingName + child.RelativePath.Substring(item.RelativePath.Length);
                                    }
                                }
                                item.RelativePath = existingName;
                                item.DisplayName = existingName;
                            }
                            else
                            {
                                // Skip marks the item and every child under its relative path, so
                                // none of them are imported later in the loop.
                                if (item.Kind == ImportItemKind.Directory)
                                {
                                    foreach (var child in batch.Items.Where(i => i.IsChild && i.RelativePath.StartsWith(item.RelativePath)))
                                    {
                                        child.Skip = true;
                                    }
                                }
                                item.Skip = true;
                                continue;
                            }
                        }
                    }

                    // Prepare is given the maximum file size; if it fails, the whole import stops.
                    if (!item.Prepare(this, ImportLimits.MaxFileSize))
                    {
                        return OperationResult<FSEAttachmentsResult>.Fail(new[] { Unscramble("«qoaymCiQH6 >6*\u000C\u0003\u001DZçéæúøÀ", "HX¡¹\n\u00AD") });
                    }

                    // Items that are children get the nested file or folder types; top-level items
                    // get the plain ones.
                    AttachmentType attachmentType;
                    if (item.Kind == ImportItemKind.File)
                    {
                        attachmentType = item.IsChild ? AttachmentType.NestedFile : AttachmentType.File;
                    }
                    else
                    {
                        attachmentType = item.IsChild ? AttachmentType.NestedFolder : AttachmentType.Folder;
                    }

                    // The position is one below the current lowest for the destination thought.
                    // For example, a lowest of 0 gives -1, so each new entry sorts ahead of
                    // existing ones.
                    double position = _dataService.GetLowestPosition(_config.BrainId, item.Destination.ThoughtId, item.Destination.BrainType).Item - 1d;
                    var entry = new FileSystemEntry(
                        _config.BrainId,
                        item.Destination.ThoughtId,
                        item.Destination.BrainType,
                        item.Name,
                        item.RelativePath,
                        item.Extension,
                        item.LastWriteTime,
                        attachmentType,
                        position);

                    FSEAttachmentsResult result;
                    if (item.Kind == ImportItemKind.File)
                    {
                        // The source stream stays open only for the AddAttachment call.
                        using (var stream = File.OpenRead(item.FullPath))
                        {
                            result = _dataService.AddAttachment(_config.BrainId, entry, true, batch.Actions[item.FullPath], stream, item.FullPath);
                        }
                        // A moved file is deleted only after a successful add. A failed delete is
                        // logged and does not fail the import.
                        if (result.IsSuccess() && batch.Actions[item.FullPath] == ImportAction.Move)
                        {
                            try
                            {
                                File.Delete(item.FullPath);
                            }
                            catch (Exception ex)
                            {
                                Log.Error(LogText.Format(string.Concat(
                                    Unscramble("2\0\u0010\u0004óïòìúÂ\u008DÑÃ¡¬\u00A0£·\u008A\u0082Ó\u008Dj`|r>AI__5!!1}", ":ê\u00120Q>\u0004>ë"),
                                    item.FullPath,
                                    Unscramble("ro", "³èfE<"),
                                    $"{ex}")));
                            }
                        }
                    }
                    else
                    {
                        // Directories are added without a stream; only their entry and path are
                        // passed.
                        result = _dataService.AddAttachment(_config.BrainId, entry, true, batch.Actions[item.FullPath], null, item.FullPath);
                    }

                    if (result.IsSuccess())
                    {
                        created.AddRange(result.Data.Attachments);
                    }
                    else
                    {
                        // The first failed add ends the import and returns that failure as the
                        // result.
                        return result;
                    }
                }

                // Moved top-level directories are deleted recursively only after the loop, once
                // all their nested items have been imported. Skipped directories are left on disk.
                foreach (var directory in batch.Items.Where(i =>
                    i.Kind == ImportItemKind.Directory
                    && !i.IsChild
                    && !i.Skip
                    && batch.Actions[i.FullPath] == ImportAction.Move))
                {
                    Directory.Delete(directory.FullPath, true);
                }
            }

            // Notifications run outside the sync suspension scope. They are raised whenever the
            // batch has items, even if nothing was created.
            if (batch.Items.Any())
            {
                // Whether thoughts were created is judged from the first item only.
                // OnThoughtCreated runs once per distinct source: three attachments on two new
                // thoughts give two calls.
                if (batch.Items.First().Destination.IsNewThought)
                {
                    foreach (Guid thoughtId in created.Select(a => a.SourceId).Distinct())
                    {
                        OnThoughtCreated(thoughtId);
                    }
                }
                RaiseAttachmentsChanged(new AttachmentsChangedEventArgs
                {
                    ChangeType = AttachmentChangeType.Added,
                    Attachments = created
                });
            }

            // The static completion event fires for every batch that reaches this point, followed
            // by success with all created entries.
            Engine.ImportCompleted?.Invoke(this, batch);
            return FSEAttachmentsResult.Success(created);
        }

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255. Because % binds tighter than ^, the
        /// mask is reduced before the XOR; with a seed of 100, index 2 uses mask 114. The seed is
        /// the sum of the first four key characters, so the key must have at least four characters.
        /// </summary>
        private static string Unscramble(string text, string key)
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
        /// A single id is wrapped in a one-element list and goes through the same batch deletion as
        /// DeleteAttachments.
        /// </summary>
        public override WelreLio.Core.Databases.FSESourceTargetOperationResult DeleteAttachment(Guid attachmentId)
        {
            return _dataService.DeleteAttachments(_config.BrainId, new List<Guid> { attachmentId });
        }

        public override WelreLio.Core.Databases.FSESourceTargetOperationResult DeleteAttachments(List<Guid> attachmentIds)
        {
            return _dataService.DeleteAttachments(_config.BrainId, attachmentIds);
        }

        /// <summary>
        /// Returns null when no directory alias is found for the target.
        /// </summary>
        protected override string? OpenBrainDirectoryAlias(string target)
        {
            return FindDirectoryAlias(target)?.Location;
        }
        /// <summary>
        /// The out value from the overload is discarded; only the location, or null, is returned.
        /// </summary>
        public override string? OpenBrainForTarget(bool useDoubleShiftList = false)
        {
            return OpenBrainForTarget(useDoubleShiftList, out var _)?.Location;
        }

        /// <summary>
        /// Looks for the one BrainFile attachment on the requested thought whose name starts with a
        /// fixed prefix. SingleOrDefault throws if several match.
        /// </summary>
        protected override void OnGoToAfterBrainLoaded(bool useTargetDoubleShiftUrl)
        {
            WelreLio.Core.Entities.FileSystemEntry? target = null;
            if (DoubleShiftRequest.ThoughtId.HasValue)
            {
                var rel 
                    = _dataService.LoadAttachments(_config.BrainId, DoubleShiftRequest.ThoughtId.Value, WelreLio.Core.Entities.FileSystemEntry.FileSystemEntryTypes.BrainFile);
                if (rel.IsSuccess())
                {
                    target = rel.Data.Attachments.SingleOrDefault(f => f.Name.StartsWith(Unscramble("{rvMXNFX6e", "")));
                }
            }

            // A found target is stored when it differs from the current one or when the flag is
            // set. With no target found, any stored target is cleared.
            if (target != null)
            {                
                if (target!=_DoubleShiftTarget || useTargetDoubleShiftUrl)
                {
                    _DoubleShiftTarget = target;
                    return;
                }
            }
            else if (_DoubleShiftTarget != null)
            {
                _DoubleShiftTarget = null;
            }
        }

        /// <summary>
        /// Returns null when the attachment has no file-system entry.
        /// </summary>
        protected override string? Cleaned(Guid attachmentId)
        {
            return GetFileSystemEntryFromAttachmentData(attachmentId)?.Location;
        }

        /// <summary>
        /// Uses true for the third argument of the full overload.
        /// </summary>
        public WelreLio.Core.Databases.FSEAttachmentsResult AddLocation(string parentLocation, Guid BrainId)
        {
            return AddLocation(parentLocation, BrainId, true);
        }

        /// <summary>
        /// The logger is static, so all instances share one logger whose name is produced by
        /// Unscramble when the type is initialised.
        /// </summary>
        protected static readonly WelreLio.Common.Logging.ILogger Log = WelreLio.Common.Logging.LogManager.GetLogger(Unscramble("X{\u007FcZN_Sj\u0008>0\u0005\t\u001A[*öæòùñäßÕÒ¬\u008A¿¹ª\u0080\u0094\u0087", "~\u000FÛ¢Âgñ¢à\u0090'ù"));
    }
}
