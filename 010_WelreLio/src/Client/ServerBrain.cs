/*
 * Connects a brain to server-side storage and routes all of its attachment work through `Api`
 * calls keyed by the brain id. Opening a brain sets up a new selection, navigator, local folder,
 * core state and permissions, and starts sync only when sync is enabled. Listing, adding and
 * deleting attachments each fetch the current attachment list from `Api` and then filter or act on
 * it. `ImportFiles` checks attachment limits, builds an upload request and passes it to
 * `UploadAttachments`. That method checks that files can be read, shows warnings, and handles
 * top-level folders first so that duplicate renames and skips reach their nested items. After
 * uploading, it refreshes the affected thoughts and raises the change events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Client.Attachments;
using WelreLio.Client.Context;
using WelreLio.Client.Platform;
using WelreLio.Client.Search;
using WelreLio.Core;
using WelreLio.Core.Commands;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Notes;
using WelreLio.Core.Sync;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    /// <summary>
    /// Brain variant whose attachment reads and writes go to the server API, while local paths are
    /// built under `LocalFolder`.
    /// </summary>
    public class ServerBrain : BrainBase
    {
        /// <summary>
        /// One logger shared by every instance; its name string comes from `DecodeString`.
        /// </summary>
        protected static readonly ILogger Log = LogManager.GetLogger(DecodeString("", "\u0019Ö\u0010Ú\u000B~¨J-%e`"));

        /// <summary>
        /// Holds no state of its own; every dependency goes straight to `BrainBase`.
        /// </summary>
        public ServerBrain( UserInterface ui, AppConfiguration configuration, IClientLogic clientLogic, ISyncDataStore syncDataStore, FileAccessor fileAccessor, ServerConnection connection, ViewContext viewContext, PlatformServices platform, UserPreferences preferences, NotesEngine notesEngine, ImageCache imageCache, IFileSystemEventProcessor fileSystemEventProcessor, IBrainFilePathResolverFactory pathResolverFactory, ISearcher searcher, IActivationPreventer activationPreventer ) : base(ui, configuration, clientLogic, syncDataStore, fileAccessor, connection, viewContext, platform, preferences, notesEngine, imageCache, fileSystemEventProcessor, pathResolverFactory, searcher, activationPreventer)
        {
        }

        /// <summary>
        /// Each call replaces `Selection` and `Navigator` with new objects, so no selection or
        /// navigation history carries over from an earlier brain. Sync starts only when both
        /// `IsSyncEnabled` is true and a `SyncState` exists. The host is told last, once
        /// permissions and sync are in place. With no host, the null-conditional call skips the
        /// notification.
        /// </summary>
        protected override void Open (BrainInfo info, string localFolder = null, bool isNew = false)
        {
            Selection = new ThoughtSelection();
            Navigator = new BrainNavigator(this);
            LocalFolder = localFolder;
            InitializeCore();
            Log.Info(LogText.Format(DecodeString("¾\u0090oy}zN@J^P\"l\u0011(\0\u0001\u00015\u0012êÿ÷áÔ\u008FÕ\u0085Áêê\u0093ª¾\u008F\u0083½\u009F+q e6\u0006xGZ%,\u001380\u0011\t\u000B\u000E©ó½ë´", ""), new object[] {BrainName, info.Id, DataPath}), 41);
            Permissions = BrainPermissions.Create (info);
            if (info.Settings.IsSyncEnabled && info.SyncState != null)
            {
                StartSync (info.SyncState);
            }
            Host?.OnBrainOpened(this, isNew);
        }

        /// <summary>
        /// `seed` is the sum of the first four key characters, wrapped to a char. Each character is
        /// XORed with `(seed + 7*i) % 255`, because `%` binds tighter than `^`. For a seed of 100,
        /// position 2 uses the mask 114 and position 3 uses 121. XOR undoes itself, so running the
        /// output through the same key gives back the input.
        /// </summary>
        private static string DecodeString( string value, string key )
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// If the fetch fails, an empty list is returned rather than the error. Attachments are
        /// sorted by `Position`, then `Name`, and then kept when their `Location` begins with
        /// `parentLocation` and is not exactly equal to it. So with parent "a/", "a/x.txt" and
        /// "a/b/y.txt" are both returned, at any depth, while "a/" itself is left out.
        /// </summary>
        public List<Attachment> GetChildAttachments( Guid sourceId, Attachment.SourceType sourceType, string parentLocation )
        {
            AttachmentResult serverCommandResult = Api.GetAttachments(BrainId, sourceId, sourceType);
            if (serverCommandResult.Failed())
            {
                return new List<Attachment>();
            }
            return (from attachment in (from sorted in serverCommandResult.Data.Attachments orderby sorted.Position, sorted.Name select sorted).ToList()
                    where attachment.Location.StartsWith(parentLocation) && attachment.Location != parentLocation
                    select attachment).ToList();
        }

        /// <summary>
        /// Only web links are accepted here; any other category throws, with the category appended
        /// to the message. The location is resolved for the source first and then normalized, and
        /// only that final form goes to `Api.CreateAttachment`.
        /// </summary>
        public override CommandResult AddAttachment( Guid sourceId, Attachment.SourceType sourceType, string location, bool overwrite, AttachmentCategory category )
        {
            if (category != AttachmentCategory.WebLink)
            {
                throw new Exception(DecodeString("", "{!ÎFª\u000E\u001D\u00AD") + $"{category}");
            }
            location = ResolveLocation(sourceId, sourceType, location, DecodeString("r\u0007\u000B\u0005\u0019Pëé¹òÏÈ×ÒÍ", "°Ï\u0001Ú®ê\tØ\u0090"));
            location = NormalizeLocation(location);
            return Api.CreateAttachment(Brain.Id, sourceId, sourceType, location, category);
        }

        /// <summary>
        /// `directory` is built with `Path.Combine` under `LocalFolder`. `relativePath` is built by
        /// string concatenation, using the separator text returned by `DecodeString`, and ends with
        /// `fileName`.
        /// </summary>
        protected override void GetAttachmentPaths( Guid sourceId, string fileName, out string directory, out string relativePath )
        {
            directory = Path.Combine(LocalFolder, BrainFolders.Resources, BrainFolders.Attachments);
            relativePath = DecodeString("\u0087", "ÐXð\u0095¼¼H\u0018") + BrainFolders.Resources + DecodeString("J", "ÕP\\âþòÀæ") + BrainFolders.Attachments + DecodeString("ì", "") + fileName;
        }

        public override void RefreshAttachments( Guid sourceId, Attachment.SourceType sourceType )
        {
        }

        /// <summary>
        /// Looks only at attachments on the brain itself, where the source id is the brain id, and
        /// deletes every one whose `Location` is exactly equal to the given one. A failed fetch
        /// silently deletes nothing.
        /// </summary>
        protected override void DeleteBrainAttachment( string location )
        {
            AttachmentResult serverCommandResult = Api.GetAttachments(Brain.Id, Brain.Id, Attachment.SourceType.Brain);
            if (serverCommandResult.Succeeded())
            {
                foreach (var item in serverCommandResult.Data.Attachments.Where(attachment => attachment.Location == location))
                {
                    DeleteAttachment(item.Id, true);
                }
            }
        }

        /// <summary>
        /// Unlike the brain-level version, the match ignores case and stops after the first
        /// deletion, so at most one attachment is removed. If loading fails, the method returns
        /// without doing anything.
        /// </summary>
        protected override void DeleteThoughtAttachment(ThoughtResult thought, string location, Attachment.SourceType sourceType )
        {
            AttachmentResult serverCommandResult = Api.LoadAttachments(BrainId, thought.Data.ThoughtId.Value, sourceType);
            if (!serverCommandResult.Succeeded())
            {
                return;
            }
            foreach (Attachment item in serverCommandResult.Data.Attachments.ToList())
            {
                if (item.Location.Equals(location, StringComparison.InvariantCultureIgnoreCase))
                {
                    DeleteAttachment(item.Id, true);
                    return;
                }
            }
        }

        /// <summary>
        /// When the brain cannot attach files and the target already has any attachment, the user
        /// gets an upgrade prompt and nothing is uploaded. The origin counts as Named whenever
        /// `originName` is non-null. The destination is passed as a factory, so each use builds a
        /// new `ThoughtAttachmentDestination` for the target.
        /// </summary>
        public override AttachmentResult ImportFiles( string originName, AttachmentTarget target, Dictionary<string, ImportMode> importModes, DuplicateAction duplicateAction, bool interactive, params string[] filePaths )
        {
            if (!Brain.Settings.CanAttachFiles && GetSourceAttachments(target.SourceId, target.SourceType, false).Item.Any())
            {
                Ui.ShowUpgradePrompt(UpgradeReason.AttachmentLimit);
                return CommandResult<AttachmentResult>.Failure(new string[] {DecodeString("Àäøþ\u0082ÈÄÃß¦¤¾¿\u008F\u009C\u009CÖ\u009Cwi3~H[NTQ!/", "\u008Fä\u009Frh")});
            }
            List<string> paths = filePaths.ToList();
            ImportOrigin.Source origin = ((originName != null) ? ImportOrigin.Source.Named : ImportOrigin.Source.Unnamed);
            return UploadAttachments(new AttachmentUploadRequest(paths, importModes, duplicateAction, Files, Ui, () => new ThoughtAttachmentDestination(target.SourceId, target.SourceType), origin, originName, interactive));
        }

        protected override AttachmentResult UploadAttachments(AttachmentUploadRequest request)
        {
            List<Attachment> attachments;
            BrainSettings settings = Brain.Settings;
            // Blocks uploads on brains without file attachments when any item is a file or folder.
            // The one exception is a request of exactly one item aimed at the brain itself.
            // Example: a single file to the brain passes, two files to a thought are blocked, and
            // a request of links only passes.
            if (!settings.CanAttachFiles && (request.Items.Count != 1 || request.Items.Single().Destination.SourceType != Attachment.SourceType.Brain) && request.Items.Any((UploadItem candidate) => candidate.Kind == ItemKind.File || candidate.Kind == ItemKind.Folder))
            {
                Ui.ShowUpgradePrompt(UpgradeReason.FileAttachments);
                return CommandResult<AttachmentResult>.Failure(new string[] {DecodeString("Ô²¬¢¶ª\u008C\u0083\u009D½pfeg0fM]y.&;?3\u0011\u000ER\u000Eáô®óýÏÙÔ", "£ª\"Kì(\u0084")});
            }
            // Checks that each file can be read before anything is uploaded: the file is opened
            // and closed at once. Files over the size limit are not checked. An `IOException` on
            // any file shows a message, logs the path and fails the whole request.
            foreach (UploadItem file in request.Items.Where((UploadItem candidate) => candidate.Kind == ItemKind.File))
            {
                try
                {
                    if (file.WithinSizeLimit)
                    {
                        File.OpenRead(file.Path).Dispose();
                    }
                }
                catch (IOException)
                {
                    Ui.ShowMessage(Localizer.Translate(DecodeString("", "-Ób~8¸â"), 0, false), Localizer.Translate(DecodeString("", ""), 1, false), new string[] {Localizer.Translate(DecodeString("ÕëÑØÜÔï\u0087\u0084", "°\u0098nß\u0002"), 0, false)});
                    Log.Warn(LogText.Format(DecodeString("ZU\u0001mWUX4?;6\u000EG\u0019\u001D\u0015ïï±ìíßÄÚÜâ½¿÷¬\u0080\u008D\u0097Úd{\u007Fz>", "") + file.Path, Array.Empty<object>()), 186);
                    return CommandResult<AttachmentResult>.Failure(new string[] {DecodeString("C^8Z^NQK6 ?9~\u0012\u0004\u001A\u0016ä¨ûääÍÅÕ\u0099´¨î§¹\u0082\u008EÑ\u009Erhc5", "\u0014lc&ù&°Ïz6") + file.Path});
                }
            }
            // Collects every attachment created by links and uploads; this list is the method's
            // result and the payload of the change event.
            attachments = new List<Attachment>();
            // The busy indicator stays up for all item processing, and disposing it also covers
            // the early returns inside.
            using (BusyIndicator.Begin(null))
            {
                // When storage is full, a request that cannot continue gets a blocking message. A
                // request that can continue gets a non-blocking upgrade notification instead.
                if (request.Warnings.Contains(UploadWarning.StorageLimitReached))
                {
                    if (!request.CanContinue)
                    {
                        Ui.ShowMessage(Localizer.Translate(DecodeString("\u008D½¤²\u0096Å·\u008Bsg}BtPGW", "±*}o¡Ñjî}\u00AD"), 0, false), Localizer.Translate(DecodeString("", "À?\nÀ+"), 0, false));
                    }
                    else
                    {
                        Notification notification = Notification.Create(Localizer.Translate(DecodeString("N`kOU\0`N/\u000F);:\u0003\t\u0011\u001FÏèèÛûËËÇÒ", ""), 0, false), BrainName, Notification.Kind.UpgradeOffer, NotificationPriority.Normal);
                        Ui.ShowNotification(notification);
                    }
                }
                if (request.Warnings.Contains(UploadWarning.UnsupportedItems))
                {
                    Ui.ShowMessage(Localizer.Translate(DecodeString("kGN,8\u007F\u001D-\u0014\u0002\u0006:áêõäíÌÂÔü¨¤ª", "\u009CHÞj\u0096ä"), 0, false), Localizer.Translate(DecodeString("vH3'=x\u0018\u0016\u0019\u001D\u000BÁäíðïÐÃßßù¯¡±", "§\n®Ò\u0084\u008E,È"), 1, false));
                }
                // Collects the relative paths of oversized files and folders, each followed by a
                // separator string, and shows them after a message that takes 150 as its size
                // parameter.
                if (request.Warnings.Contains(UploadWarning.FilesTooLarge))
                {
                    StringBuilder names = new StringBuilder();
                    foreach (UploadItem candidate in request.Items.Where((UploadItem x) => x.Kind == ItemKind.File || x.Kind == ItemKind.Folder))
                    {
                        if (!candidate.WithinSizeLimit)
                        {
                            names.Append(candidate.RelativePath + DecodeString(";", ""));
                        }
                    }
                    int maxFileSizeMb = 150;
                    Ui.ShowMessage(Localizer.Translate(DecodeString("", ""), 0, false), Localizer.Translate(DecodeString("", ""), 0, new string[] {maxFileSizeMb.ToString()}) + DecodeString("\u0082\u0085", "9\u001F\u0006*x´Ä") + names.ToString());
                }
                // Once every warning has been shown, a request that cannot continue fails with the
                // same text used for the plan gate above.
                if (!request.CanContinue)
                {
                    return CommandResult<AttachmentResult>.Failure(new string[] {DecodeString("Ô²¬¢¶ª\u008C\u0083\u009D½pfeg0fM]y.&;?3\u0011\u000ER\u000Eáô®óýÏÙÔ", "£ª\"Kì(\u0084")});
                }
                // A descending sort on a bool puts top-level folders first; the sort is stable, so
                // the other items keep their order. Folders must come first because their KeepBoth
                // renames and Skip marks are written onto nested items that have not been
                // processed yet.
                IOrderedEnumerable<UploadItem> orderedItems = request.Items.OrderByDescending((UploadItem x) => !x.IsNested && x.Kind == ItemKind.Folder);
                // The enumerator is driven by hand; the `finally` below disposes it just as
                // `foreach` would.
                IEnumerator<UploadItem> enumerator = orderedItems.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        UploadItem item = enumerator.Current;
                        // Items marked skipped by an earlier failed link or a duplicate choice are
                        // passed over.
                        if (item.Skipped)
                        {
                            continue;
                        }
                        // `ImportModes` must hold the `Path` of every item that reaches this test,
                        // or the indexer throws `KeyNotFoundException`. Only items of kind `Link`
                        // skip the lookup, because `||` short-circuits.
                        if (item.Kind == ItemKind.Link || request.ImportModes[item.Path] == ImportMode.Link)
                        {
                            // When thoughts are created, the link goes under the destination's
                            // parent; otherwise it goes on the source itself.
                            Guid targetId = ((item.Destination.CreateThoughts) ? item.Destination.ParentId : item.Destination.SourceId);
                            AttachmentResult linkResult = AttachByReference(item.DisplayName, item.Path, item.Destination.SourceType, targetId, item.Kind, item.Destination.CreateThoughts, request.Overwrite, item.LinkTarget);
                            if (linkResult.Succeeded())
                            {
                                // The active thought is saved so that the view can briefly jump to
                                // the new link's source and then return. A successful result must
                                // contain at least one attachment, because index 0 is read.
                                Guid? value = Selection.GetActiveThoughtId();
                                attachments.AddRange(linkResult.Data.Attachments);
                                Selection.Activate(linkResult.Data.Attachments[ 0 ].SourceId);
                                Navigator.NavigateTo(linkResult.Data.Attachments[ 0 ].SourceId);
                                if (value.HasValue)
                                {
                                    Selection.Activate(value.Value);
                                    Navigator.NavigateTo(value.Value);
                                }
                                Host.Refresh(true);
                                continue;
                            }
                            // A failed link does not end the request; it only marks the item as
                            // skipped.
                            item.Skipped = true;
                            continue;
                        }
                        // Checks for duplicates only on top-level items attached directly. Nested
                        // items and items that create thoughts never prompt.
                        if (!item.IsNested && !item.Destination.CreateThoughts && request.ImportModes[item.Path] != ImportMode.Link)
                        {
                            Guid existingId;
                            string existingLocation = null;
                            AttachmentResult existing = Api.GetAttachments(Brain.Id, item.Destination.SourceId, item.Destination.SourceType);
                            if (existing.Failed())
                            {
                                return CommandResult<AttachmentResult>.Failure(existing.Errors);
                            }
                            // The name match ignores case through `ToLower` and only considers
                            // internal files and folders. If two such attachments match,
                            // `SingleOrDefault` throws `InvalidOperationException`.
                            Attachment match = existing.Data.Attachments.SingleOrDefault((Attachment attachment) => (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder) && attachment.Name.ToLower() == item.FileName.ToLower());
                            if (match != null)
                            {
                                existingId = match.Id;
                                existingLocation = match.Location;
                            }
                            else
                            {
                                existingId = Guid.Empty;
                            }
                            // A match with an empty location is treated as no duplicate, so the
                            // item uploads normally.
                            if (!string.IsNullOrEmpty(existingLocation))
                            {
                                DuplicateAction action = request.DuplicateAction;
                                // The choices are shown in the order Skip, KeepBoth, Replace. Any
                                // answer other than Replace or KeepBoth, including an empty one,
                                // is treated as Skip.
                                if (action == DuplicateAction.Ask)
                                {
                                    string title = Localizer.Translate(DecodeString("RtEG]^n\u0001'99&\u0012\u0018\u000B\u000BÅâúýÎÀÓÃ\u0090\u0091¥§¶\u0084", ""), 0, false);
                                    string message = Localizer.Translate(DecodeString("û¯¬¸´\u0085Ç¶\u009E\u0092cHlrQ]sXP# :9\u0015F;\u0013\u0005ð", "ö}\u0080ÊÃ\u0018±¸/"), new string[] {item.DisplayName});
                                    string replaceLabel = Localizer.Translate(DecodeString("7\u0013àäàñ³âÂÞÜ\u0085¿§¦¨\u00A0\u0085\u009F\u009Elnma2qOAT^%(", "ô6\u001D+Ò\u000FäW"), 0, false);
                                    string skipLabel = Localizer.Translate(DecodeString("ÞÈÉÃÙÚê\u008D»µ\u0085¢\u0096\u009C\u008FpH}wFKGVHm\u0019%7/", "YKj\u008B\u001DÛºQ"), 0, false);
                                    string keepBothLabel = Localizer.Translate(DecodeString("¶\u0090`d`q3bB^\\\u0005?'&( \u0005\u001F\u001E\u0013ïîàµéÌÕÇüª¸»", "µD@¸\u00866\u0005\u00AD:±"), 0, false);
                                    string choice = Ui.AskChoice(title, message, new string[] {skipLabel, keepBothLabel, replaceLabel});
                                    if (choice == replaceLabel)
                                    {
                                        action = DuplicateAction.Replace;
                                    }
                                    else if (choice == keepBothLabel)
                                    {
                                        action = DuplicateAction.KeepBoth;
                                    }
                                    else
                                    {
                                        action = DuplicateAction.Skip;
                                    }
                                }
                                if (action == DuplicateAction.Replace)
                                {
                                    // Replace deletes the existing attachment before uploading. If
                                    // that deletion fails, the request stops, and uploads already
                                    // made earlier in this loop are not undone.
                                    AttachmentResult deleteResult = DeleteAttachment(existingId, true);
                                    if (deleteResult.Failed())
                                    {
                                        return CommandResult<AttachmentResult>.Failure(deleteResult.Errors);
                                    }
                                }
                                else if (action == DuplicateAction.KeepBoth)
                                {
                                    // Example: if the folder "Docs" gets the unique name "Docs-1",
                                    // its child "Docs/a.txt" keeps the tail "/a.txt" and becomes
                                    // "Docs-1/a.txt". Only `RelativePath` and `DisplayName`
                                    // change; `FileName` keeps the original name.
                                    string uniqueName = Path.GetFileName(PathHelper.MakeUnique(existingLocation));
                                    if (item.Kind == ItemKind.Folder)
                                    {
                                        foreach (UploadItem child in request.Items.Where((UploadItem x) => x.IsNested && x.RelativePath.StartsWith(item.RelativePath)))
                                        {
                                            child.RelativePath = uniqueName + child.RelativePath.Substring(item.RelativePath.Length);
                                        }
                                    }
                                    item.RelativePath = uniqueName;
                                    item.DisplayName = uniqueName;
                                }
                                else
                                {
                                    // Skip also marks every nested item under the folder as
                                    // skipped, so none of them upload later.
                                    if (item.Kind == ItemKind.Folder)
                                    {
                                        foreach (UploadItem child in request.Items.Where((UploadItem x) => x.IsNested && x.RelativePath.StartsWith(item.RelativePath)))
                                        {
                                            child.Skipped = true;
                                        }
                                    }
                                    item.Skipped = true;
                                    continue;
                                }
                            }
                        }
                        // A failed preparation into the staging folder fails the whole request at
                        // this item.
                        if (!item.TryPrepare(this, UploadStaging.Folder))
                        {
                            return CommandResult<AttachmentResult>.Failure(new string[] {DecodeString("ñ®¬¢\u009C\u00A8¹¾Éq\u0085\u0093Ú¡¦ÔÖ¼y¿À\u00A8çè¶Î\u0083¥·ªExuMNTK7%", "")});
                        }
                        AttachmentType attachmentType;
                        // The type depends on kind and nesting: a top-level file is
                        // `InternalFile`, a nested file `InternalSubFile`, a top-level folder
                        // `InternalFolder` and a nested folder `InternalSubFolder`.
                        if (item.Kind == ItemKind.File)
                        {
                            attachmentType = (item.IsNested ? AttachmentType.InternalSubFile : AttachmentType.InternalFile);
                        }
                        else
                        {
                            attachmentType = (item.IsNested ? AttachmentType.InternalSubFolder : AttachmentType.InternalFolder);
                        }
                        // Each upload takes a position one below the current first position, so it
                        // sorts ahead of the source's existing attachments. Example: a first
                        // position of 3.0 gives 2.0, and the next upload then gets 1.0.
                        double position = Api.GetFirstPosition(Brain.Id, item.Destination.SourceId, item.Destination.SourceType).Item - 1.0;
                        Attachment attachment = new Attachment(Brain.Id, item.Destination.SourceId, item.Destination.SourceType, item.FileName, item.RelativePath, item.Size, item.Modified, attachmentType, position);
                        AttachmentResult uploadResult;
                        if (item.Kind == ItemKind.File)
                        {
                            // The stream stays open only for the upload call and is closed before
                            // any move-mode delete.
                            using (FileStream serverSyncCommandFileStream = File.OpenRead(item.Path))
                            {
                                uploadResult = Api.UploadAttachment(Brain.Id, attachment, true, request.ImportModes[item.Path], serverSyncCommandFileStream, item.Path);
                            }
                            // In Move mode, the source file is deleted only after a successful
                            // upload. A failed delete is logged and does not stop the upload.
                            if (uploadResult.Succeeded() && request.ImportModes[item.Path] == ImportMode.Move)
                            {
                                try
                                {
                                    File.Delete(item.Path);
                                }
                                catch (Exception ex)
                                {
                                    Log.Warn(LogText.Format(DecodeString("", "\u008A\u009Dû2") + item.Path + DecodeString("ÎÛ", "") + $"{ex}", Array.Empty<object>()), 358);
                                }
                            }
                        }
                        else
                        {
                            // Folders are uploaded with no stream; only their path and metadata
                            // are sent.
                            uploadResult = Api.UploadAttachment(Brain.Id, attachment, true, request.ImportModes[item.Path], null, item.Path);
                        }
                        if (uploadResult.Succeeded())
                        {
                            attachments.AddRange(uploadResult.Data.Attachments);
                            continue;
                        }
                        // The first failed upload is returned as it is, and the remaining items
                        // are not processed.
                        return uploadResult;
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        enumerator.Dispose();
                    }
                }
                // Only after every item succeeds are the non-skipped, top-level Move-mode folders
                // deleted from disk, along with their contents.
                foreach (UploadItem folder in request.Items.Where((UploadItem x) => x.Kind == ItemKind.Folder && !x.IsNested && !x.Skipped && request.ImportModes[x.Path] == ImportMode.Move))
                {
                    Directory.Delete(folder.Path, true);
                }
            }
            // Whether thoughts are refreshed depends only on the first item's destination. Each
            // distinct source id is refreshed once. The change event fires whenever the request
            // had any items, even if no attachment was added.
            if (request.Items.Any())
            {
                if (request.Items.First().Destination.CreateThoughts)
                {
                    foreach (Guid sourceId in (from added in attachments
                            select added.SourceId).Distinct())
                    {
                        RefreshThought(sourceId);
                    }
                }
                RaiseAttachmentsChanged(new AttachmentsChangedEventArgs
                {
                    Change = AttachmentChange.Added,
                    Attachments = attachments
                });
            }
            // This event is raised on `BrainBase` for every request that gets this far, including
            // one that added nothing.
            BrainBase.AttachmentsUploaded?.Invoke(this, request);
            return AttachmentResult.Success(attachments);
        }

        /// <summary>
        /// Wraps the single id in a list so that both delete paths use the same batch API call.
        /// </summary>
        public override CommandResult DeleteAttachment( Guid attachmentId )
        {
            return Api.DeleteAttachments(Brain.Id, new List<Guid>
            {
                attachmentId
            });
        }

        public override CommandResult DeleteAttachments( List<Guid> attachmentIds )
        {
            return Api.DeleteAttachments(Brain.Id, attachmentIds);
        }

        /// <summary>
        /// Returns null when no attachment has that name.
        /// </summary>
        protected override string GetLocationForName( string name )
        {
            return FindAttachmentByName(name)?.Location;
        }

        /// <summary>
        /// `create` is passed on unchanged; the second output of `GetNotesAttachment` is discarded,
        /// and null comes back when there is no notes attachment.
        /// </summary>
        public override string GetNotesLocation( bool create = false )
        {
            return GetNotesAttachment(create, out bool _)?.Location;
        }

        /// <summary>
        /// Looks for the notes attachment among the shared-notes thought's attachments by name
        /// prefix; more than one match throws from `SingleOrDefault`. A missing thought id, a
        /// failed load or no match clears `NotesAttachment`. A found item is assigned only when it
        /// is a different instance or `force` is set.
        /// </summary>
        protected override void RefreshNotesAttachment( bool force )
        {
            Attachment item = null;
            if (SharedNotes.ThoughtId.HasValue)
            {
                AttachmentResult serverCommandResult = Api.LoadAttachments(Brain.Id, SharedNotes.ThoughtId.Value, Attachment.SourceType.Thought);
                if (serverCommandResult.Succeeded())
                {
                    item = serverCommandResult.Data.Attachments.SingleOrDefault((Attachment attachment) => attachment.Name.StartsWith(DecodeString("ÆÙÓª½µ«\u0087\u009BÞ", "")));
                }
            }
            if (item != null)
            {
                if (!ReferenceEquals(item, NotesAttachment) || force)
                {
                    NotesAttachment = item;
                }
            }
            else if (NotesAttachment != null)
            {
                NotesAttachment = null;
            }
        }

        /// <summary>
        /// Returns null when no attachment has that id.
        /// </summary>
        protected override string GetLocationForId( Guid attachmentId )
        {
            return FindAttachmentById(attachmentId)?.Location;
        }

        /// <summary>
        /// Forwards to the three-argument overload with `true` as the last argument.
        /// </summary>
        public AttachmentResult OpenAttachment( string location, Guid sourceId )
        {
            return OpenAttachment(location, sourceId, true);
        }
    }
}
