/*
 * Acts as the client-side remote adapter for cloud-synchronized brains, and passes every
 * dependency to its base class. Opening a cloud resource resets the thought history and navigator,
 * stores the brain inner path and creates the brain session. The import path, attachment lookups,
 * searches and deletions all go through `_cloudSyncDataStore` for the current brain.
 * `ImportAttachments` uses the history and navigator that the open step creates, so a resource has
 * to be opened before anything is imported. Every message and log text is stored encoded and is
 * rebuilt at runtime by `DecodeString`.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Client.Adapters;
using WelreLio.Client.Import;
using WelreLio.Client.Validation;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Core.Storage;
using WelreLio.Core.Sync;
using WelreLio.Search;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client {
    /// <summary>
    /// Holds no state of its own: `_thoughtHistory`, `_thoughtNavigator`, `_brainInnerPath`,
    /// `_brainSession`, `_currentBrain` and `_selectedAttachment` are inherited fields that these
    /// overrides read and replace.
    /// </summary>
    public class CloudSyncRemoteAdapter : ClientClientRemoteAdapterBase {
        public CloudSyncRemoteAdapter(UserInteraction userInteraction, GeoLocationAdapter geoLocationAdapter, IClientLogic clientLogic, ISyncDataStore syncDataStore, ClientCloudSynchronizationSettings clientCloudSynchronizationSettings, SyncEncryption encryption, LocalSyncDataProviderAdapter localCloudSyncDataProviderAdapter, ValidationLocalSyncDataProviderAdapter validationCloudSyncDataProviderAdapter, ValidationSaveSyncDataOperationAdapter validationCloudSyncDataMutationAdapter, AttachmentFileStorage attachmentFileStorage, ThumbnailCache thumbnailCache, IFileSystemEventProcessor fileSystemAdapter, IBrainFilePathResolverFactory brainFilePathResolverFactory, ISearcher searcher, IActivationPreventer activationPreventer) : base(userInteraction, geoLocationAdapter, clientLogic, syncDataStore, clientCloudSynchronizationSettings, encryption, localCloudSyncDataProviderAdapter, validationCloudSyncDataProviderAdapter, validationCloudSyncDataMutationAdapter, attachmentFileStorage, thumbnailCache, fileSystemAdapter, brainFilePathResolverFactory, searcher, activationPreventer) {
        }

        /// <summary>
        /// Replaces the history and navigator before any other step, so navigation from a
        /// previously opened brain does not leak into this one. `_brainInnerPath` is kept for
        /// `GetPathsToCheckRules`, and may stay null because the parameter defaults to null.
        /// </summary>
        protected override void ExecuteProcessOpenCloudResourceFunc(OpenCloudResource openCloudResource, string? brainInnerPath = null, bool useRemotePathAsSyncPath = false) {
            _thoughtHistory = new ThoughtHistory();
            _thoughtNavigator = new ThoughtNavigator(this);
            _brainInnerPath = brainInnerPath;
            InitFileSystemEventAdapterProcessor();
            // The brain name, the brain id and the client version fill the placeholders of the
            // decoded log template.
            Log.Info(LogFormatter.Format(DecodeString("ÕÍÃÅÑÞª¤®²\u008C\u008EÐµ\u008CgdzXMGDRF1d(j\u001CAO4\u000FåâüÐÄ\u008FÕ\u0084Áêê\u0084«¾\u0081\u0088·\u0094m~t`k\u000EV\u0006Fk", "ué\u00058hc\u0007z"), new object[] { _brainName, openCloudResource.BrainId, _clientVersion }), 41);
            _brainSession = _brainSessionFactory.Create(openCloudResource);
            // Only the owner, and only when the resource carries a `GoToRemotePath`, rewrites the
            // domain id data file with the tenant id. Shared users skip this step.
            if (openCloudResource.Permissions.IsOwner && openCloudResource.GoToRemotePath != null) {
                UpdateBrainCloudDomainIdDataFileWithTenantId(openCloudResource.GoToRemotePath);
            }
            // The null-conditional call skips location processing when no geo-location adapter was
            // supplied.
            _geoLocationAdapter?.ProcessLocationAccrodingToClientType(this, useRemotePathAsSyncPath);
        }

        /// <summary>
        /// Failures are not passed on: any error from the store gives an empty list. Results are
        /// sorted by Position, then by Name. Only entries strictly below `rootCloudPath` are kept.
        /// For example, with root "A/B", "A/B/c" is kept and "A/B" itself is dropped. Because the
        /// test is a plain prefix match, "A/Bx" is also kept.
        /// </summary>
        public List<ClientCloudSyncData> GetBrainCloudDomainResources(Guid rootCloudPathId, AttachmentOwner owner, string rootCloudPath) {
            SyncDataResult getCloudResource = _cloudSyncDataStore.GetAttachments(_brainId, rootCloudPathId, owner);
            if (getCloudResource.HasErrors()) {
                return new List<ClientCloudSyncData>();
            }
            return getCloudResource.Data.Attachments.OrderBy(x => x.Position).ThenBy(x => x.Name).ToList()
                .Where(x => x.Location.StartsWith(rootCloudPath) && x.Location != rootCloudPath).ToList();
        }

        /// <summary>
        /// The mask comes from the sum of the first four key characters. Each character is XORed
        /// with `(constant + i * 7) % 255`, because `%` binds tighter than `^`. For example, with a
        /// constant of 100, index 0 is XORed with 100 and index 1 with 107. Running the routine
        /// again with the same key restores the input.
        /// </summary>
        private static string DecodeString(string input, string strEncode) {
            char constant = (char)(strEncode[0] + strEncode[1] + strEncode[2] + strEncode[3]);
            char[] chars = input.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (constant + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Only the Extended syntax is accepted. Any other value throws, with the enum value
        /// appended to the decoded message. The query is normalized first, then its aliases are
        /// expanded, and the search runs against `_currentBrain`.
        /// </summary>
        public override ServiceResult FindSyncData(Guid thoughtId, AttachmentOwner owner, string query, bool includeArchived, QuerySyntax querySyntax) {
            if (querySyntax != QuerySyntax.Extended) {
                throw new Exception(string.Concat(DecodeString("zR/3q5>\u0014\u0006\u0010\u0014õç°ùñÑÉÀ\u009A\u00A0ºªö®\u0091\u009B\u0082\u0096s|jr3\u0004E]M%\u00137%9YJ", "¯â9i>\u0095\u0083"), $"{querySyntax}"));
            }

            query = NormalizeQuery(thoughtId, owner, query, DecodeString("Á\u0092\u009Cqm<wE\u0005F[\\#.!", ""));
            query = ExpandQueryAliases(query);
            return _cloudSyncDataStore.Search(_currentBrain.BrainId, thoughtId, owner, query, querySyntax);
        }

        /// <summary>
        /// `searchedFilePath` is a real file-system path built with `Path.Combine`.
        /// `pathWithRulesText` is built by concatenating decoded separators, the same two folder
        /// names and `browsedPath`, so it is a display or matching string, not a combined path.
        /// </summary>
        protected override void GetPathsToCheckRules(Guid openCloudResourcePathId, string browsedPath, out string searchedFilePath, out string pathWithRulesText) {
            searchedFilePath = Path.Combine(_brainInnerPath, CloudSyncHelpers.DataFolderName, CloudSyncHelpers.UtilsFolderName);
            pathWithRulesText = DecodeString("æ", "") + CloudSyncHelpers.DataFolderName + DecodeString("m", "\u0004\t\u0083±:Æ") + CloudSyncHelpers.UtilsFolderName + DecodeString("\u0002", "\u0002zQ_-v\u008D¤È") + browsedPath;
        }

        /// <summary>
        /// For cloud-synced brains the notification about a created or updated attribute file does
        /// nothing.
        /// </summary>
        public override void OnNewCreatedOrUpdatedAttrFile(Guid eventNoteId, AttachmentOwner owner) {
        }

        /// <summary>
        /// Loads brain-level attachments by passing the brain id as the thought id with owner
        /// Brain. Every attachment whose Location equals `browsedPath` exactly, with case counted,
        /// is removed. If the lookup fails, nothing is removed.
        /// </summary>
        protected override void RemoveBrainAttachmentsAtLocation(string browsedPath) {
            SyncDataResult dataOpt = _cloudSyncDataStore.GetAttachments(_currentBrain.BrainId, _currentBrain.BrainId, AttachmentOwner.Brain);
            if (dataOpt.IsSuccess()) {
                foreach (ClientCloudSyncData fchAt in dataOpt.Data.Attachments.Where(x => x.Location == browsedPath)) {
                    RemoveAttachment(fchAt.Id, true);
                }
            }
        }

        /// <summary>
        /// Differs from the brain-level removal in two ways: Location is compared without regard to
        /// case, and only the first match is removed. `ToList` takes a copy of the attachments
        /// before the loop, so removing an attachment cannot disturb the enumeration.
        /// `thought.Data.ThoughtId` must have a value.
        /// </summary>
        protected override void RemoveThoughtAttachmentAtLocation(ThoughtResult thought, string pathAdjusted, AttachmentOwner owner) {
            SyncDataResult dataOpt = _cloudSyncDataStore.GetThoughtAttachments(_brainId, thought.Data.ThoughtId.Value, owner);
            if (!dataOpt.IsSuccess()) {
                return;
            }
            foreach (ClientCloudSyncData fchAt in dataOpt.Data.Attachments.ToList()) {
                if (fchAt.Location.Equals(pathAdjusted, StringComparison.InvariantCultureIgnoreCase)) {
                    RemoveAttachment(fchAt.Id, true);
                    return;
                }
            }
        }

        /// <summary>
        /// The quota check fails only when the brain cannot store files and the destination already
        /// has attachments. An empty destination still gets through to `ImportAttachments`, which
        /// applies its own permission rules. A non-null `targetPath` marks the import as coming
        /// from a folder. The destination factory builds a fresh destination object each time it is
        /// called.
        /// </summary>
        public override SyncDataResult ImportFiles(string targetPath, AttachmentTarget destination, Dictionary<string, AttachmentMode> modes, ConflictMode conflictMode, bool openAfterImport, params string[] filePaths) {
            if (!_currentBrain.Permissions.CanStoreFiles && GetDestinationAttachments(destination.ThoughtId, destination.Owner, false).Item.Any()) {
                _userInteraction.ReportLimitation(LimitationKind.StorageQuota);
                return OperationResult<SyncDataResult>.Fail(new string[] { DecodeString("Çáãó½ÅßÆØ£¯£°²\u0097\u0099Ñ\u0099rb.quPKSTZ\"", "\u008AÌ\u0080©®") });
            }
            List<string> paths = new List<string>();
            paths = filePaths.ToList();
            ImportSettings.Origin origin = targetPath != null ? ImportSettings.Origin.Folder : ImportSettings.Origin.Selection;
            return ImportAttachments(new ImportRequest(paths, modes, conflictMode, _importProgress, _userInteraction, () => new ThoughtAttachmentDestination(destination.ThoughtId, destination.Owner), origin, targetPath, openAfterImport));
        }

        /// <summary>
        /// Every non-URL item's `FullPath` must be a key in `request.Modes`, otherwise the indexer
        /// throws `KeyNotFoundException`. A failed add, a failed replace or a failed resolve stops
        /// the loop at once, and no change notification is raised for the items already added.
        /// </summary>
        protected override SyncDataResult ImportAttachments(ImportRequest request) {
            List<ClientCloudSyncData> lstfchAttachsToProcess;
            BrainPermissions permissions = _currentBrain.Permissions;
            // Without file permission, a request of exactly one item aimed at the brain owner
            // passes. Any other request fails if it holds any File or Folder item, so for example
            // a request of only two URL items still goes through.
            if (!permissions.CanStoreFiles) {
                if (!(request.Items.Count == 1 && request.Items.Single().Destination.Owner == AttachmentOwner.Brain)) {
                    if (request.Items.Any(x => x.Kind == ImportItemKind.File || x.Kind == ImportItemKind.Folder)) {
                        _userInteraction.ReportLimitation(LimitationKind.FileAttachments);
                        return OperationResult<SyncDataResult>.Fail(new string[] { DecodeString("°\u0094ii3{U\\NUU).<-\u0013G\u000F\u0007\u0019£îøëþÄÁÑß", "\u008B×ÈÊñËûØ") });
                    }
                }
            }

            // Opens and closes each existing file before anything changes, so a file locked by
            // another process is reported with an `IOException` and the import stops with no
            // partial work.
            foreach (ImportItem item in request.Items.Where(x => x.Kind == ImportItemKind.File)) {
                try {
                    if (item.Exists) {
                        File.OpenRead(item.FullPath).Dispose();
                    }
                } catch (IOException) {
                    _userInteraction.ShowMessage(Localizer.Get(DecodeString("", ""), 0, false), Localizer.Get(DecodeString("¯\u0083\u008Aou PnQECy\\%('(\u000B\u0007\u00171\u0017éé", "ÉjÛÚ]"), 1, false), new string[] { Localizer.Get(DecodeString("E{ahLD\u001Fwt", "\u0011!\u0008Ì5s®Åæ®"), 0, false) });
                    Log.Warn(LogFormatter.Format(DecodeString("", "") + item.FullPath, Array.Empty<object>()), 177);
                    return OperationResult<SyncDataResult>.Fail(new string[] { DecodeString("", "Ð\u0017jú,wt9\u008Cu") + item.FullPath });
                }
            }

            lstfchAttachsToProcess = new List<ClientCloudSyncData>();
            // All following changes run inside one change batch. Because the batch is in a `using`
            // block, the early returns inside it still dispose it.
            using (ChangeBatch.Start(null)) {
                // When the size limit is reached and the import must stop, a message is shown here
                // and the `ShouldContinue` check below returns the failure. When the import may
                // continue, the user only gets a warning notification.
                if (request.Issues.Contains(ImportIssue.SizeLimitReached)) {
                    if (!request.ShouldContinue) {
                        _userInteraction.ShowMessage(Localizer.Get(DecodeString("", "Ø#;Îd\u009A/\u00870»"), 0, false), Localizer.Get(DecodeString("", ":*«¹\u0013°âQ\u0099"), 0, false));
                    } else {
                        Notification notification = Notification.Create(Localizer.Get(DecodeString("©\u0081\u0088m{>BlIiKY$-+39)\n\n5åééáô", ""), 0, false), _brainName, Notification.Level.Warning, NotificationDuration.Default);
                        _userInteraction.ShowNotification(notification);
                    }
                }
                if (request.Issues.Contains(ImportIssue.UnsupportedItems)) {
                    _userInteraction.ShowMessage(Localizer.Get(DecodeString("\u00055<:.M/\u0003\n\u0010ôÌ÷øÇÚÃÞÐ¢\u008Aº¶\u0084", ""), 0, false), Localizer.Get(DecodeString("", "0m\"3a\u0095~,"), 1, false));
                }
                if (request.Issues.Contains(ImportIssue.MissingItems)) {
                    // Collects the relative paths of missing files and folders, each followed by a
                    // decoded separator, and appends them to the localized message.
                    StringBuilder missingItems = new StringBuilder();
                    foreach (ImportItem item in request.Items.Where(x => x.Kind == ImportItemKind.File || x.Kind == ImportItemKind.Folder)) {
                        if (!item.Exists) {
                            missingItems.Append(item.RelativePath + DecodeString("6", "N\u008CÜ\u0084oê"));
                        }
                    }
                    string title = Localizer.Get(DecodeString("°\u008Evd`7eU\\ZN\u0017#%4:", "6¨¸^Êoï\u0013ßi"), 0, false);
                    string message = Localizer.Get(DecodeString("", "\u0095\u0004\u00ADMÊøâKz"), 0, new string[] { 150.ToString() });
                    _userInteraction.ShowMessage(title, message + DecodeString("yp", "¤\u008E\u0013-Y9") + missingItems.ToString());
                }
                if (!request.ShouldContinue) {
                    return OperationResult<SyncDataResult>.Fail(new string[] { DecodeString("K[WK!3':2$\u0018\u001E\r\u000F¨ÎõõáÆÞÃ×«¹¶ú\u0096\u0089\u009CÖ\u009Bd``\u007F", "") });
                }

                // The key is true only for top-level folders, and the sort is stable, so top-level
                // folders are handled first and all other items keep their order. This lets a
                // folder's rename or skip reach its children before the children themselves are
                // processed.
                foreach (ImportItem fchAt in request.Items.OrderByDescending(x => !x.IsInsideFolder && x.Kind == ImportItemKind.Folder)) {
                    if (fchAt.Skipped) {
                        continue;
                    }
                    // URL items and Link-mode items become attachments through `CreateAttachment`.
                    // When the destination creates thoughts, the attachment goes to the parent
                    // thought. The `Kind` test comes first, so URL items do not need an entry in
                    // `Modes`.
                    if (fchAt.Kind == ImportItemKind.Url || request.Modes[fchAt.FullPath] == AttachmentMode.Link) {
                        Guid thoughtId = fchAt.Destination.CreatesThoughts ? fchAt.Destination.ParentThoughtId : fchAt.Destination.ThoughtId;
                        SyncDataResult created = CreateAttachment(fchAt.DisplayName, fchAt.FullPath, fchAt.Destination.Owner, thoughtId, fchAt.Kind, fchAt.Destination.CreatesThoughts, request.Progress, fchAt.Description);
                        if (created.IsSuccess()) {
                            // Visits the new source thought and then goes back to the thought that
                            // was current before, so history and navigator end where they started.
                            // If the history was empty, they stay on the new thought.
                            Guid? previousThoughtId = _thoughtHistory.GetCurrent();
                            lstfchAttachsToProcess.AddRange(created.Data.Attachments);
                            _thoughtHistory.Push(created.Data.Attachments[0].SourceId);
                            _thoughtNavigator.Navigate(created.Data.Attachments[0].SourceId);
                            if (previousThoughtId.HasValue) {
                                _thoughtHistory.Push(previousThoughtId.Value);
                                _thoughtNavigator.Navigate(previousThoughtId.Value);
                            }
                            _geoLocationAdapter.RefreshLocations(true);
                        } else {
                            // A failed creation only marks this item as skipped. The import
                            // carries on with the next item.
                            fchAt.Skipped = true;
                        }
                        continue;
                    }

                    // Name conflicts are checked only for top-level items going into an existing
                    // thought. Items inside a folder follow their folder's decision instead.
                    if (!fchAt.IsInsideFolder && !fchAt.Destination.CreatesThoughts && request.Modes[fchAt.FullPath] != AttachmentMode.Link) {
                        Guid existingAttachmentId;
                        string? existingLocation = null;
                        SyncDataResult existing = _cloudSyncDataStore.GetAttachments(_currentBrain.BrainId, fchAt.Destination.ThoughtId, fchAt.Destination.Owner);
                        if (existing.HasErrors()) {
                            return OperationResult<SyncDataResult>.Fail(existing.Errors);
                        }
                        // Names are compared in lower case. `SingleOrDefault` throws if more than
                        // one File or Folder attachment has the same name.
                        ClientCloudSyncData? sameNamedAttachment = existing.Data.Attachments.SingleOrDefault(x => (x.Type == AttachmentType.File || x.Type == AttachmentType.Folder) && x.Name.ToLower() == fchAt.Name.ToLower());
                        if (sameNamedAttachment != null) {
                            existingAttachmentId = sameNamedAttachment.Id;
                            existingLocation = sameNamedAttachment.Location;
                        } else {
                            existingAttachmentId = Guid.Empty;
                        }
                        if (!string.IsNullOrEmpty(existingLocation)) {
                            ConflictMode conflictMode = request.ConflictMode;
                            // With Ask, any answer other than replace or keep-both, including a
                            // dismissed dialog, is treated as Skip.
                            if (conflictMode == ConflictMode.Ask) {
                                string title = Localizer.Get(DecodeString("F`q{qB\u0002uS--\n.4\u0017\u001F1\u0016îáâüÿ×\u0084åÑËª¨", ""), 0, false);
                                string question = Localizer.Get(DecodeString("³\u0097ga{|\u000CoY[[\04:)\u0015+\0\u0018\u001Bèâñí\u008EóËÍÈ", ""), new string[] { fchAt.DisplayName });
                                string replaceOption = Localizer.Get(DecodeString("", "böÀvìe>"), 0, false);
                                string skipOption = Localizer.Get(DecodeString("ÅáîúòÃ\u0085ôÐ¬¢\u008B\u00ADµ\u0090\u009E²\u0097nab|\u007FW\u0004bLP6", "ê,þk¬S\u0017"), 0, false);
                                string keepBothOption = Localizer.Get(DecodeString("MyvrJK\u001D|($*\u0013%\r\u0018\u0006:ïéèùõÀÞ\u009FóÚ£½\u0096´\u0096\u0081", "O¹Ã<È\t?åöÊ"), 0, false);
                                string answer = _userInteraction.Ask(title, question, new string[] { skipOption, keepBothOption, replaceOption });
                                if (answer == replaceOption) {
                                    conflictMode = ConflictMode.Replace;
                                } else if (answer == keepBothOption) {
                                    conflictMode = ConflictMode.KeepBoth;
                                } else {
                                    conflictMode = ConflictMode.Skip;
                                }
                            }
                            if (conflictMode == ConflictMode.Replace) {
                                // The existing attachment is removed before the new one is added.
                                // If the removal fails, the whole import fails.
                                SyncDataResult removed = RemoveAttachment(existingAttachmentId, true);
                                if (removed.HasErrors()) {
                                    return OperationResult<SyncDataResult>.Fail(removed.Errors);
                                }
                            } else if (conflictMode == ConflictMode.KeepBoth) {
                                // The new name comes from the existing attachment's location.
                                // Children of a folder get the folder prefix swapped. For example,
                                // a folder "Docs" renamed to "NewDocs" turns the child path
                                // "Docs/a.txt" into "NewDocs/a.txt".
                                string newName = Path.GetFileName(PathUtils.GetAvailablePath(existingLocation));
                                if (fchAt.Kind == ImportItemKind.Folder) {
                                    foreach (ImportItem child in request.Items.Where(x => x.IsInsideFolder && x.RelativePath.StartsWith(fchAt.RelativePath))) {
                                        child.RelativePath = newName + child.RelativePath.Substring(fchAt.RelativePath.Length);
                                    }
                                }
                                fchAt.RelativePath = newName;
                                fchAt.DisplayName = newName;
                            } else {
                                // Skipping a folder also skips every item whose relative path
                                // starts with the folder's path. Those items come later in the
                                // ordering, so they are never added.
                                if (fchAt.Kind == ImportItemKind.Folder) {
                                    foreach (ImportItem child in request.Items.Where(x => x.IsInsideFolder && x.RelativePath.StartsWith(fchAt.RelativePath))) {
                                        child.Skipped = true;
                                    }
                                }
                                fchAt.Skipped = true;
                                continue;
                            }
                        }
                    }
                    if (!fchAt.TryResolve(this, ResolveOptions.Default)) {
                        return OperationResult<SyncDataResult>.Fail(new string[] { DecodeString("<\u0001\u001FñéýóÙÁØÆÐ®¦º¼³\u008DÊ\u0097\u0099ikkq", ":r²\rè\u001Fy2¢6\u001A\u0013êÑíó\\") });
                    }
                    // The attachment type follows from kind and nesting: a file gives File, a file
                    // in a folder gives FolderFile, a folder gives Folder, and a folder in a
                    // folder gives SubFolder.
                    AttachmentType attachmentType;
                    if (fchAt.Kind == ImportItemKind.File) {
                        attachmentType = fchAt.IsInsideFolder ? AttachmentType.FolderFile : AttachmentType.File;
                    } else {
                        attachmentType = fchAt.IsInsideFolder ? AttachmentType.SubFolder : AttachmentType.Folder;
                    }
                    // Each new attachment is placed one below the current minimum, so it sorts
                    // first. For example, a minimum of 3 gives the new attachment a position of 2.
                    double position = _cloudSyncDataStore.GetMinPosition(_currentBrain.BrainId, fchAt.Destination.ThoughtId, fchAt.Destination.Owner).Item - 1d;
                    ClientCloudSyncData newAttachment = new ClientCloudSyncData(_currentBrain.BrainId, fchAt.Destination.ThoughtId, fchAt.Destination.Owner, fchAt.Name, fchAt.RelativePath, fchAt.Extension, fchAt.LastModified, attachmentType, position);
                    SyncDataResult added;
                    if (fchAt.Kind == ImportItemKind.File) {
                        // The stream is closed before any Move-mode delete, because an open handle
                        // would make the delete fail. If the delete fails, the failure is only
                        // logged and the added attachment stays.
                        using (FileStream resultStream = File.OpenRead(fchAt.FullPath)) {
                            added = _cloudSyncDataStore.AddAttachment(_currentBrain.BrainId, newAttachment, true, request.Modes[fchAt.FullPath], resultStream, fchAt.FullPath);
                        }
                        if (added.IsSuccess() && request.Modes[fchAt.FullPath] == AttachmentMode.Move) {
                            try {
                                File.Delete(fchAt.FullPath);
                            } catch (Exception ex) {
                                Log.Warn(LogFormatter.Format(string.Concat(DecodeString("", "¯¥m\n\u001B3^\u0087"), fchAt.FullPath, DecodeString("±²", "3_\u001BÝoØ\u001B\u009F\u008E¿=m\u0003"), $"{ex}"), Array.Empty<object>()), 349);
                            }
                        }
                    } else {
                        // Folders are added with no content stream; only the source path is
                        // passed.
                        added = _cloudSyncDataStore.AddAttachment(_currentBrain.BrainId, newAttachment, true, request.Modes[fchAt.FullPath], null, fchAt.FullPath);
                    }
                    if (added.IsSuccess()) {
                        lstfchAttachsToProcess.AddRange(added.Data.Attachments);
                    } else {
                        return added;
                    }
                }

                // After every item is done, top-level folders that were imported in Move mode and
                // not skipped are deleted from disk, together with their contents.
                foreach (ImportItem folder in request.Items.Where(x => x.Kind == ImportItemKind.Folder && !x.IsInsideFolder && !x.Skipped && request.Modes[x.FullPath] == AttachmentMode.Move)) {
                    Directory.Delete(folder.FullPath, true);
                }
            }

            if (request.Items.Any()) {
                // Only the first item's destination decides whether thoughts were created. Each
                // distinct source thought is then invalidated once.
                if (request.Items.First().Destination.CreatesThoughts) {
                    foreach (Guid sourceId in lstfchAttachsToProcess.Select(x => x.SourceId).Distinct()) {
                        InvalidateThought(sourceId);
                    }
                }
                NotifyAttachmentsChanged(new AttachmentsChangedEventArgs { Change = AttachmentChange.Added, Attachments = lstfchAttachsToProcess });
            }
            // The static `AttachmentsImported` event fires on every successful path, even when the
            // request has no items.
            ClientClientRemoteAdapterBase.AttachmentsImported?.Invoke(this, request);
            return SyncDataResult.Success(lstfchAttachsToProcess);
        }

        public override ServiceResult DeleteAttachment(Guid attachmentId) {
            // A single id is wrapped in a one-element list so that the same bulk delete call is
            // used.
            return _cloudSyncDataStore.DeleteAttachments(_currentBrain.BrainId, new List<Guid> { attachmentId });
        }

        public override ServiceResult DeleteAttachments(List<Guid> attachmentIds) {
            return _cloudSyncDataStore.DeleteAttachments(_currentBrain.BrainId, attachmentIds);
        }

        /// <summary>
        /// Gives null when no attachment has that name.
        /// </summary>
        protected override string? GetAttachmentLocationByName(string name) {
            return FindAttachmentByName(name)?.Location;
        }

        public override string? GetDefaultAttachmentLocation(bool includeHidden = false) {
            return FindDefaultAttachment(includeHidden, out _)?.Location;
        }

        /// <summary>
        /// Picks the single thought attachment whose name starts with the decoded prefix.
        /// `SingleOrDefault` throws if several match. The non-short-circuit `|` sets the selection
        /// when the reference changed or when `force` is set. When nothing matches, the selection
        /// is cleared.
        /// </summary>
        protected override void RefreshSelectedAttachment(bool force) {
            ClientCloudSyncData? attachment = null;
            if (ActiveThought.Id.HasValue) {
                SyncDataResult dataOpt = _cloudSyncDataStore.GetThoughtAttachments(_currentBrain.BrainId, ActiveThought.Id.Value, AttachmentOwner.Thought);
                if (dataOpt.IsSuccess()) {
                    attachment = dataOpt.Data.Attachments.SingleOrDefault(x => x.Name.StartsWith(DecodeString("", "")));
                }
            }
            if (attachment != null) {
                if (!ReferenceEquals(attachment, _selectedAttachment) | force) {
                    _selectedAttachment = attachment;
                    return;
                }
            } else if (_selectedAttachment != null) {
                _selectedAttachment = null;
            }
        }

        protected override string? GetAttachmentLocation(Guid attachmentId) {
            return FindAttachment(attachmentId)?.Location;
        }

        public SyncDataResult CreateAttachmentFromPath(string path, Guid thoughtId) {
            // The short overload always passes true as the third argument.
            return CreateAttachmentFromPath(path, thoughtId, true);
        }

        /// <summary>
        /// A static logger whose name is rebuilt by `DecodeString` when the type is initialized.
        /// </summary>
        protected static readonly ILogger Log = LogManager.GetLogger(DecodeString("TokWnBC_\u0016|*$15\u0016G&\u0002\u0012æíýØÓÉÆØþ«¥¦¼\u0098\u0093", "SLF\u001A0á_¶"));
    }
}
