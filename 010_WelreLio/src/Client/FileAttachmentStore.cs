/*
 * Handles a file-backed attachment store on top of AttachmentStoreBase: it sets up preview and
 * index queues, optional sync, and folder-based attachment records in the repository. Most work
 * passes through ProcessImport, which checks duplicate rules and file locks, reports import
 * issues, and resolves name clashes per item before writing FileReference records. For links, it
 * adds each one, queues a preview, indexes it and requests a sync. Lookups, removals and location
 * helpers each query the repository by brain id and filter the returned FileReference lists in
 * memory. Initialize must run before the other members, since it creates the preview queue,
 * indexer and folder state they depend on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Client.FileSystem;
using WelreLio.Client.Imports;
using WelreLio.Client.Uploads;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Files;
using WelreLio.Core.Results;
using WelreLio.Core.Settings;
using WelreLio.Core.Sync;
using WelreLio.Search;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    /// <summary>
    /// Repository-backed attachment store; all shared state (_repository, _configuration,
    /// _previews, _indexer, _syncService) lives in the base class or is set in Initialize.
    /// </summary>
    public class FileAttachmentStore : AttachmentStoreBase
    {
        /// <summary>
        /// Adds no state of its own; every dependency is handed unchanged to AttachmentStoreBase.
        /// </summary>
        public FileAttachmentStore(Context context, PauseProvider pauseProvider, IClientLogic clientLogic, ISyncDataStore sync, Uploads uploads, PathProvider paths, StatisticsChange statistics, AttachmentWatcher attachments, ThumbnailService thumbnails, SettingsStore settings, TaskRunner taskRunner, IFileSystemEventProcessor fileSystemEventProcessor, IBrainFilePathResolverFactory brainFilePathResolverFactory, ISearcher searcher,
            IActivationPreventer activationPreventer) : base(context, pauseProvider, clientLogic, sync, uploads, paths, statistics, attachments, thumbnails, settings, taskRunner, fileSystemEventProcessor, brainFilePathResolverFactory, searcher, activationPreventer)
        {
        }

        /// <summary>
        /// Creates the preview queue and indexer before anything else, because the import path uses
        /// both as soon as attachments exist.
        /// </summary>
        protected override void Initialize(BrainConfiguration configuration, string filename = null, bool forceLocal = false)
        {
            _previews = new PreviewQueue();
            _indexer = new AttachmentIndexer(this);
            // Folder must be assigned before EnsureFolders, and GetSyncPaths later builds its
            // local path from it.
            _brainFolder = filename;
            EnsureFolders();
            Log.Info(LogFormat.Format(Decode("s/!;?<\u0008\u0002\u0008\u0010îà®×îÂÃßûÐ¨¹±£\u0096Á\u008BÇ\u0083/-ViC@^~Zm7b'HH:\u0005\u001CãîÑöÎÓËÍÈë±ã¥ö", "£É\u000CÀ\u0084,\u0007G¦cÌ"), new object[]{_storeName, configuration.BrainId, _instanceId}), 41);
            // Settings are derived from the same configuration whose BrainId appears in the log
            // line above.
            _fileSettings = FileSettings.FromConfiguration(configuration);
            // Sync starts only when it is both enabled and has a server; otherwise the
            // null-conditional Attach below does nothing unless a sync service already exists.
            if (configuration.Options.SyncEnabled && configuration.SyncServer != null)
            {
                StartSync(configuration.SyncServer);
            }
            _syncService?.Attach(this, forceLocal);
        }

        /// <summary>
        /// Returns attachments of one owner that sit below currentSandboxPath, ordered by Position
        /// and then Name. If the repository call fails, the caller gets an empty list rather than
        /// an error, so it cannot tell failure from no matches.
        /// </summary>
        public List<FileReference> FindAttachments(Guid id, FileReference.Type type, string currentSandboxPath)
        {
            var file = _repository.GetAttachments(_brainId, id, type);

            if (file.Failed())
            {
                return new List<FileReference>();
            }

            // The filter is a plain string prefix test that also drops the sandbox folder itself.
            // With sandbox "A/B", the location "A/B/c" is kept and "A/B" is not.
            return file.Data.Attachments
                .OrderBy(a => a.Position)
                .ThenBy(a => a.Name)
                .Where(a => a.Location.StartsWith(currentSandboxPath) && a.Location != currentSandboxPath)
                .ToList();
        }
        
        /// <summary>
        /// XORs each char with (seed + index * 7) % 255, where seed is the char sum of the first
        /// four key chars; % binds tighter than ^. For a seed of 300, index 0 uses 45 and index 2
        /// uses 59. The key therefore needs at least four chars.
        /// </summary>
        private static string Decode(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int index = 0; index < chars.Length; index++) { chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255); } return new string(chars); }

        /// <summary>
        /// Accepts only Advanced encryption; any other value throws with the value appended to the
        /// message. The location is resolved first and normalized second, so the stored path is
        /// always the normalized form of the resolved path.
        /// </summary>
        public override AttachmentResult CreateFolderAttachment(Guid fileKey, FileReference.Type type, string location, bool isFolderIsh, FileReference.Encryption existingEncryption)
        {
            if (existingEncryption != FileReference.Encryption.Advanced)
            {
                throw new Exception(Decode(">\u0016\u0013ÿ\u00ADùúÐÂÔØÉ«ì½µ\u0095\u008D\u009CÖ\u009Cwi3iTX_YO0.6w@\t\u0001\u0001\u0019×óáý¥\u0086", "æ*¥ºÑ\u0091\u0002") + $"{existingEncryption}");
            }

            location = ResolveLocation(fileKey, type, location, Decode("È\u0089\u0095\u008Fb%||2O@U\\':", "-}²\u0089l\u0085í}"));
            location = NormalizeLocation(location);
            return _repository.CreateLocationAttachment(_configuration.BrainId, fileKey, type, location, existingEncryption);
        }

        /// <summary>
        /// The local path is the same for every name: brain folder, then the attachments folder,
        /// then the files folder. Only the remote path ends with the given name, joined from
        /// separator strings and the same two folder constants.
        /// </summary>
        protected override void GetSyncPaths(Guid id, string name, out string localPath, out string remotePath)
        {
            localPath = Path.Combine(_brainFolder, FileConstants.AttachmentsFolder, FileConstants.FilesFolder);
            remotePath = Decode("¨", "\u0097µ¨\u008Aô(P[¸ùG") + FileConstants.AttachmentsFolder + Decode("\u001F", "]\u008B\u001B,.nÂ¨oàìZ^P\u0012¢\t") + FileConstants.FilesFolder + Decode("H", "") + name;
        }

        public override void RemoveAttachment(Guid id, FileReference.Type type)
        {
        }

        /// <summary>
        /// Reads the brain-level attachments by passing the brain id as both brain and owner with
        /// Type.Brain. It deletes every attachment whose location matches exactly, with case taken
        /// into account. A failed query removes nothing and reports nothing.
        /// </summary>
        protected override void RemoveByLocation(string location)
        {
            AttachmentsResult result = _repository.GetAttachments(_configuration.BrainId, _configuration.BrainId, FileReference.Type.Brain);
            if (result.Succeeded())
            {
                foreach (FileReference attachment in result.Data.Attachments.Where(a => a.Location == location))
                {
                    DeleteAttachment(attachment.Id, true);
                }
            }
        }
        
        /// <summary>
        /// Reads source.Data.OwnerId.Value, so the owner id must be set. Location is compared
        /// case-insensitively, and only the first match is deleted before returning.
        /// </summary>
        protected override void RemoveMatching(SourceResult source, string location, FileReference.Type type)
        {
            AttachmentsResult result = _repository.GetAttachmentsForSource(_brainId, source.Data.OwnerId.Value, type);
            if (!result.Succeeded())
            {
                return;
            }

            // ToList takes a snapshot, so deleting inside the loop does not alter the sequence
            // being enumerated.
            foreach (FileReference attachment in result.Data.Attachments.ToList())
            {
                if (attachment.Location.Equals(location, StringComparison.InvariantCultureIgnoreCase))
                {
                    DeleteAttachment(attachment.Id, true);
                    return;
                }
            }
        }

        /// <summary>
        /// Rejects the whole batch when duplicates are disallowed and the owner already has
        /// attachments. In that case the upload state is set to HaltAndFail before returning a
        /// failed result.
        /// </summary>
        public override AttachmentsResult ImportAttachments(string sourceFolder, ImportBatch batch, Dictionary<string, FileSource> sources, DuplicateHandling duplicateHandling, bool keepStructure, params string[] paths)
        {
            if (!_configuration.Options.AllowDuplicates && FindExisting(batch.OwnerId, batch.OwnerType, false).Item.Any())
            {
                _context.SetUploadState(UploadState.HaltAndFail);
                return Result<AttachmentsResult>.Fail(new[] { Decode("èÜÐ¦ê°¬«\u0087\u008E\u009C\u0096fdek?G_Q\u001B& #6<\t\t\u0017", ">k<È¸(¨") });
            }

            var files = new List<string>();
            files = paths.ToList();
            // A non-null sourceFolder marks the import as coming from a folder; null means loose
            // files. The destination is passed as a factory so AttachmentImport builds it itself.
            var origin = sourceFolder != null ? ImportOptions.Origin.Folder : ImportOptions.Origin.Files;
            return ProcessImport(new AttachmentImport(files, sources, duplicateHandling, _paths, _context, () => new AttachmentDestination(batch.OwnerId, batch.OwnerType), origin, sourceFolder, keepStructure));
        }

        /// <summary>
        /// Runs in this order: duplicate policy, lock probe on existing files, issue reporting,
        /// then per-item link, duplicate and copy handling. Moved top-level folders are removed
        /// after that, then sources are refreshed and change events fire. Any failed check returns
        /// early, but attachments added earlier in the loop stay in the repository.
        /// </summary>
        protected override AttachmentsResult ProcessImport(AttachmentImport import)
        {
            List<FileReference> added;
            var options = _configuration.Options;
            if (!options.AllowDuplicates)
            {
                // With duplicates disallowed, only an import of exactly one item aimed at the
                // brain itself can pass. Any other import with a file or folder item is blocked
                // with DuplicateBlocked.
                var singleBrainItem = import.Items.Count == 1 && import.Items.Single().Target.Type == FileReference.Type.Brain;
                if (!singleBrainItem && import.Items.Any(a => a.Kind == ItemKind.File || a.Kind == ItemKind.Folder))
                {
                    _context.SetUploadState(UploadState.DuplicateBlocked);
                    return Result<AttachmentsResult>.Fail(new[] { Decode("®\u0086\u009A\u0098%mgn@KG[X*?!y\u0001\u0015\u000BU\u0018êùðúóÃÉ", "\u009BØÒ¡o\u0005´ÒÀÔÞ`\u0003ä\u00A0ËF\u0095") });
                }
            }

            // Opening and closing every existing file before any change means a locked file stops
            // the import before anything is written.
            foreach (var item in import.Items.Where(a => a.Kind == ItemKind.File))
            {
                try
                {
                    if (item.Exists)
                    {
                        File.OpenRead(item.FullPath).Dispose(); // will throw if locked
                    }
                }
                catch (IOException)
                {
                    _context.ShowMessage(Strings.Get(Decode("", ""), 0, false), Strings.Get(Decode("\r=$2\u0016E7\u000BòèüÔÿÀÏÂËÖ¨ª\u0092²\u008E\u008C", "´4ª´\u0003"), 1, false), new[] { Strings.Get(Decode("x4<;93J$9", "juG\u0013é}h\u008BOø"), 0, false) });
                    Log.Warn(LogFormat.Format(Decode("", "\u0093}[~ý`\u0083%¢¸") + item.FullPath, Array.Empty<object>()), 186);
                    return Result<AttachmentsResult>.Fail(new[] { Decode("»¶!MwuxT_[V.g9=5\u000F\u000FQ\u000C\rÿäúü\u0082Ýß\u0097Ì\u00A0\u00AD·ú\u0087\u009A\u0080\u009BÝ", "«¤$~\u009B") + item.FullPath });
                }
            }

            // Collects every record added by this call; it feeds the source refresh, the Added
            // event and the returned result.
            added = new List<FileReference>();
            using (ImportScope.Begin(null))
            {
                // When the limit is reached, a stop message is shown if the import cannot
                // continue; otherwise a warning-level ErrorReport is shown and the import goes on.
                if (import.Issues.Contains(ImportIssue.LimitReached))
                {
                    if (!import.CanContinue)
                    {
                        _context.ShowMessage(Strings.Get(Decode("", "\u0080\u0090±çµv÷×¹"), 0, false), Strings.Get(Decode("", "\u0087GGÁ "), 0, false));
                    }
                    else
                    {
                        var errors = ErrorReport.Create(Strings.Get(Decode("¹vy}k\u000Er\\Yy;)4=;\u0003\t9\u001AúÅõùùÑÄ", "FÏË\u001B§Îeµõ\u001C"), 0, false), _storeName, ErrorReport.Area.Attachments, Severity.Warning);
                        _context.ShowErrors(errors);
                    }
                }

                if (import.Issues.Contains(ImportIssue.Unsupported))
                {
                    _context.ShowMessage(Strings.Get(Decode("", "\t\u0083Lí®»\u0080"), 0, false), Strings.Get(Decode("èÆÉ\u00AD»þ\u0092¬\u0097\u0083\u0081»ajudmLBT|($*", ""), 1, false));
                }

                // Lists the relative path of each file or folder item that does not exist, one
                // separator after each, beneath the formatted message text.
                if (import.Issues.Contains(ImportIssue.Missing))
                {
                    var missing = new StringBuilder();
                    foreach (var item in import.Items.Where(a => a.Kind == ItemKind.File || a.Kind == ItemKind.Folder))
                    {
                        if (!item.Exists)
                        {
                            missing.Append(item.RelativePath + Decode("Þ", ""));
                        }
                    }
                    var title = Strings.Get(Decode("\u00055<:.M/\u0003\n\u0010ôÙýïÎÌ", ""), 0, false);
                    var format = Decode("", ";#;\u00AD\u001C\u008DZÏ");
                    _context.ShowMessage(title, Strings.Get(format, 0, new[] { 150.ToString() }) + Decode("äÿ", "") + missing.ToString());
                }

                // Checked after every issue has been reported, so the user sees all messages
                // before the import is refused.
                if (!import.CanContinue)
                {
                    return Result<AttachmentsResult>.Fail(new[] { Decode("Ñµ©¡»\u0095\u0081\u0080\u0098ºwcfj\u000FkNX~+%&0\u000E\u0012\u000BU\u000Bâù±þþÊÞÑ", "") });
                }

                // Top-level folders are handled first so their children can be renamed or skipped
                foreach (var item in import.Items.OrderByDescending(a => !a.IsNested && a.Kind == ItemKind.Folder))
                {
                    // OrderByDescending on a bool puts top-level folders (true) first; it is
                    // stable, so other items keep their input order. Items skipped earlier,
                    // including children of a skipped folder, are passed over.
                    if (item.Skipped)
                    {
                        continue;
                    }

                    // An item is handled as a link either by its kind or by its source entry; a
                    // missing FullPath key in Sources throws here.
                    if (item.Kind == ItemKind.Link || import.Sources[item.FullPath] == FileSource.Link)
                    {
                        // A new target has no owner id yet, so its alternate id stands in.
                        var ownerId = item.Target.IsNew ? item.Target.AlternateId : item.Target.OwnerId;
                        var linked = AddLink(item.Name, item.FullPath, item.Target.Type, ownerId, item.Kind, item.Target.IsNew, import.PathResolver, item.SubPath);

                        if (linked.Succeeded())
                        {
                            // Any pending preview id is taken first and re-queued after the new
                            // link's source. The new source is therefore previewed and indexed
                            // ahead of it, and only the first returned attachment's source is
                            // queued.
                            Guid? pending = _previews.TakePending();
                            added.AddRange(linked.Data.Attachments);

                            _previews.Enqueue(linked.Data.Attachments[0].SourceId);
                            _indexer.Index(linked.Data.Attachments[0].SourceId);
                            if (pending.HasValue)
                            {
                                _previews.Enqueue(pending.Value);
                                _indexer.Index(pending.Value);
                            }

                            // Each successful link requests a sync on its own; this dereferences
                            // _syncService without a null check.
                            _syncService.RequestSync(true);
                        }
                        else
                        {
                            // A failed link does not fail the import; the item is only marked
                            // skipped.
                            item.Skipped = true;
                        }

                        continue;
                    }

                    // Name clashes are checked only for top-level, non-link items going to an
                    // existing owner; nested items follow their parent's decision.
                    if (!item.IsNested && !item.Target.IsNew && import.Sources[item.FullPath] != FileSource.Link)
                    {
                        Guid existingId;
                        string existingLocation = null;
                        var existing = _repository.GetAttachments(_configuration.BrainId, item.Target.OwnerId, item.Target.Type);
                        if (existing.Failed())
                        {
                            return Result<AttachmentsResult>.Fail(existing.Errors);
                        }

                        // Compares names after ToLower. SingleOrDefault throws if two file or
                        // folder attachments of that owner share a name.
                        var match = existing.Data.Attachments.SingleOrDefault(a => (a.Type == AttachmentType.File || a.Type == AttachmentType.Folder) && a.Name.ToLower() == item.DisplayName.ToLower());
                        if (match != null)
                        {
                            existingId = match.Id;
                            existingLocation = match.Location;
                        }
                        else
                        {
                            existingId = Guid.Empty;
                        }

                        if (!string.IsNullOrEmpty(existingLocation))
                        {
                            var handling = import.DuplicateHandling;

                            // Ask turns the chosen button back into a handling mode; any answer
                            // that is neither replace nor keep-both, including no answer, becomes
                            // Skip.
                            if (handling == DuplicateHandling.Ask)
                            {
                                var title = Strings.Get(Decode("MyvrJK\u001D|($*\u0013%\r\u0018\u0006:ïéèùõÀÞ\u009FìÖ²¡±", "û> ®ª¶"), 0, false);
                                var question = Strings.Get(Decode("\u0087£°´°\u0081Ã²\u0092ooT`vUYwT,/<>=\u0011B'\u001Fùü", "?ß-wÏå\u0001»Z>"), new[] { item.Name });
                                var replaceText = Strings.Get(Decode("", "ùµS\u0011\u0095AðN\u00AD\\Æ×"), 0, false);
                                var skipText = Strings.Get(Decode("", ""), 0, false);
                                var keepBothText = Strings.Get(Decode("", ""), 0, false);
                                var answer = _context.Ask(title, question, new[] { skipText, keepBothText, replaceText });

                                if (answer == replaceText)
                                {
                                    handling = DuplicateHandling.Replace;
                                }
                                else if (answer == keepBothText)
                                {
                                    handling = DuplicateHandling.KeepBoth;
                                }
                                else
                                {
                                    handling = DuplicateHandling.Skip;
                                }
                            }

                            if (handling == DuplicateHandling.Replace)
                            {
                                // Replace deletes the existing attachment first; if that fails,
                                // the import stops with its errors.
                                var deleted = DeleteAttachment(existingId, true);
                                if (deleted.Failed())
                                {
                                    return Result<AttachmentsResult>.Fail(deleted.Errors);
                                }
                            }
                            else if (handling == DuplicateHandling.KeepBoth)
                            {
                                // For KeepBoth, the new name comes from a unique path next to the
                                // existing location. If it were "Docs2", a child path "Docs/a.txt"
                                // would become "Docs2/a.txt", because only the parent's prefix
                                // length is cut off.
                                var uniqueName = Path.GetFileName(PathHelper.GetUniquePath(existingLocation));

                                if (item.Kind == ItemKind.Folder)
                                {
                                    // Children are chosen by a string prefix match on
                                    // RelativePath, so renaming them must happen before the
                                    // parent's RelativePath changes below.
                                    foreach (var child in import.Items.Where(a => a.IsNested && a.RelativePath.StartsWith(item.RelativePath)))
                                    {
                                        child.RelativePath = uniqueName + child.RelativePath.Substring(item.RelativePath.Length);
                                    }
                                }

                                item.RelativePath = uniqueName;
                                item.Name = uniqueName;
                            }
                            else
                            {
                                // Skip marks the folder and every child under its prefix, so the
                                // later loop passes over them.
                                if (item.Kind == ItemKind.Folder)
                                {
                                    foreach (var child in import.Items.Where(a => a.IsNested && a.RelativePath.StartsWith(item.RelativePath)))
                                    {
                                        child.Skipped = true;
                                    }
                                }

                                item.Skipped = true;
                                continue;
                            }
                        }
                    }

                    // Each item is prepared for the copy step before any record is made; a refusal
                    // ends the whole import.
                    if (!item.Prepare(this, ImportStep.Copy))
                    {
                        return Result<AttachmentsResult>.Fail(new[] { Decode("", "ä\u008E7§^Õ¡\u0004ï") });
                    }

                    AttachmentType attachmentType;
                    if (item.Kind == ItemKind.File)
                    {
                        attachmentType = item.IsNested ? AttachmentType.NestedFile : AttachmentType.File;
                    }
                    else
                    {
                        attachmentType = item.IsNested ? AttachmentType.NestedFolder : AttachmentType.Folder;
                    }

                    // Position is one less than the owner's current first position, so each new
                    // item goes to the front. If the first position is 5, the new item gets 4.
                    var position = _repository.GetFirstPosition(_configuration.BrainId, item.Target.OwnerId, item.Target.Type).Item - 1d;
                    var reference = new FileReference(_configuration.BrainId, item.Target.OwnerId, item.Target.Type, item.DisplayName, item.RelativePath, item.Extension, item.Modified, attachmentType, position);

                    AttachmentsResult result;
                    if (item.Kind == ItemKind.File)
                    {
                        // The stream is closed when the using block ends, before any delete of the
                        // source file below.
                        using (var stream = File.OpenRead(item.FullPath))
                        {
                            result = _repository.AddAttachment(_configuration.BrainId, reference, true, import.Sources[item.FullPath], stream, item.FullPath);
                        }

                        // For a move, the source file is deleted only after a successful add; a
                        // failed delete is just logged, leaving the file in both places.
                        if (result.Succeeded() && import.Sources[item.FullPath] == FileSource.Move)
                        {
                            try
                            {
                                File.Delete(item.FullPath);
                            }
                            catch (Exception ex)
                            {
                                Log.Warn(LogFormat.Format(string.Concat(Decode(")íïéèúÅÙÑßâ¬¨´»\u0095\u0098\u009A\u0095l)g\u007FwII\u0013^$$*\"4\n\u000CR", ""), item.FullPath, Decode("ê÷", "íû\u008A\\®¯¹Í\u0096\\"), $"{ex}"), Array.Empty<object>()), 358);
                            }
                        }
                    }
                    else
                    {
                        // Folder records are added without a content stream.
                        result = _repository.AddAttachment(_configuration.BrainId, reference, true, import.Sources[item.FullPath], null, item.FullPath);
                    }

                    if (result.Succeeded())
                    {
                        added.AddRange(result.Data.Attachments);
                    }
                    else
                    {
                        // A failed add returns that result at once; items added before it are
                        // neither rolled back nor reported as added.
                        return result;
                    }
                }

                // Moved top-level folders are deleted recursively only after every item has been
                // written, so their children are copied before removal.
                foreach (var folder in import.Items.Where(a => a.Kind == ItemKind.Folder && !a.IsNested && !a.Skipped && import.Sources[a.FullPath] == FileSource.Move))
                {
                    Directory.Delete(folder.FullPath, true);
                }
            }

            if (import.Items.Any())
            {
                // Refresh runs only when the first item's target is new; each distinct source is
                // refreshed once.
                if (import.Items.First().Target.IsNew)
                {
                    foreach (var id in added.Select(a => a.SourceId).Distinct())
                    {
                        RefreshSource(id);
                    }
                }

                // The Added event fires whenever there were items, even if nothing was actually
                // added.
                RaiseChanged(new AttachmentsChangedEventArgs { Change = AttachmentChange.Added, Attachments = added });
            }

            // The import-completed event is static, so every listener is told about imports from
            // every store, including failed or empty ones that got this far.
            AttachmentStoreBase.ImportCompleted?.Invoke(this, import);

            return AttachmentsResult.Success(added);
        }
        
        /// <summary>
        /// Wraps the single id in a list and uses the same by-ids query as GetAttachments.
        /// </summary>
        public override AttachmentResult GetAttachment(Guid id)
        {
            return _repository.GetAttachmentsByIds(_configuration.BrainId, new List<Guid>() { id });
        }
        
        public override AttachmentResult GetAttachments(List<Guid> ids)
        {
            return _repository.GetAttachmentsByIds(_configuration.BrainId, ids);
        }

        /// <summary>
        /// Returns null when no attachment has that name.
        /// </summary>
        protected override string LocationForName(string name)
        {
            return FindByName(name)?.Location;
        }

        /// <summary>
        /// The out value from FindDefault is discarded; create is passed through so callers can ask
        /// for the default to be made.
        /// </summary>
        public override string GetDefaultLocation(bool create = false)
        {
            return FindDefault(create, out _)?.Location;
        }
        
        /// <summary>
        /// Looks for the attachment of the active thought whose name starts with a fixed prefix.
        /// SingleOrDefault throws if more than one matches. A null result clears _activeAttachment,
        /// and force reassigns it even when it is the same reference.
        /// </summary>
        protected override void RefreshActiveAttachment(bool force)
        {
            FileReference resultFile = null;
            if (Selection.ActiveThoughtId.HasValue)
            {
                var brainResult = _repository.GetAttachmentsForSource(_configuration.BrainId, Selection.ActiveThoughtId.Value, FileReference.Type.Thought);
                if (brainResult.Succeeded())
                {
                    resultFile = brainResult.Data.Attachments.SingleOrDefault(a => a.Name.StartsWith(Decode("", "ÂH¥4tôî\u0004QuiÙ¹")));
                }
            }

            if (resultFile != null)
            {
                if (_activeAttachment != resultFile || force)
                {
                    _activeAttachment = resultFile;
                }
            }
            else if (_activeAttachment != null)
            {
                _activeAttachment = null;
            }
        }

        /// <summary>
        /// Returns null when no attachment has that id.
        /// </summary>
        protected override string LocationForId(Guid id)
        {
            return FindById(id)?.Location;
        }

        /// <summary>
        /// Same as the three-argument overload with its flag set to true.
        /// </summary>
        public AttachmentsResult AddFromPath(string path, Guid ownerId)
        {
            return AddFromPath(path, ownerId, true);
        }
        
        /// <summary>
        /// Static logger shared by all instances; the numeric argument passed with each Log call is
        /// a separate value and not part of the message.
        /// </summary>
        protected static readonly ILogger Log = LogManager.GetLogger(Decode("¦\u0091dJ}wtJ\u0005qU)\" !r5\u001F\u001D\u001B\u001EèÏæúËÇóØÐ±©«®", ""));
    }
}
