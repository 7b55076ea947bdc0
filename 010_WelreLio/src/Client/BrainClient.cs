/*
 * Loads a brain into the client and manages the attachments of its thoughts and links. LoadBrain
 * resets per-brain state, sets up storage and a sync session, and can resume a pending import.
 * Attachment requests pass from AddAttachments into ImportAttachments, which first checks sync
 * mode and file readability, then shows warnings, then stores each entry as a link or a saved file
 * or folder through DataStore, and finally refreshes thoughts and notifies listeners. Removal and
 * lookup members are thin wrappers over DataStore queries. User messages, log text and path
 * separators are held as scrambled literals that Unscramble turns back into text at runtime.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Client.Attachments;
using WelreLio.Client.Common;
using WelreLio.Client.Devices;
using WelreLio.Core;
using WelreLio.Core.Actions;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Core.Storage;
using WelreLio.Core.Sync;
using WelreLio.Search;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public partial class BrainClient : ClientBase
    {
        /// <summary>
        /// Construct a new BrainClient class instance.
        /// </summary>
        /// <param name="host">Host that shows the client's messages and state.</param>
        /// <param name="transport">Transport to send/receive packets from.</param>
        /// <param name="clientLogic">Logic to handle packets with.</param>
        /// <param name="dataStore">The SQLite datastore of connected brain.</param>
        /// <param name="keyStore">The key store - for encryption.</param>
        /// <param name="pathResolver">The resolver to translate paths with.</param>
        /// <param name="fileLock">The object that will help with file access locking.</param>
        /// <param name="deviceDataAdapter">Helper to save device information.</param>
        /// <param name="memoryDataAdapter">Helper to save memory information.</param>
        /// <param name="syncActionManager">Handler of sync actions.</param>
        /// <param name="syncPlanner">Creator of sync plans.</param>
        /// <param name="fileSystemEventProcessor">Processor of window file system events.</param>
        /// <param name="filePathResolverFactory">Creator for path resolver.</param>
        /// <param name="searcher">Searcher.</param>
        /// <param name="activationPreventer">The preventer of pc activation.</param>
        public BrainClient(
            IClientHost host,
            ITransport transport,
            IClientLogic clientLogic,
            ISyncDataStore dataStore,
            IKeyStore keyStore,
            IClientPathResolver pathResolver,
            IFileAdapter fileLock,
            IDeviceDataAdapter deviceDataAdapter,
            IMemoryDataAdapter memoryDataAdapter,
            IActionManager syncActionManager,
            ISyncPlanner syncPlanner,
            IFileSystemEventProcessor fileSystemEventProcessor,
            IBrainFilePathResolverFactory filePathResolverFactory,
            ISearcher searcher,
            IActivationPreventer activationPreventer)
            : base(
            host,
            transport,
            clientLogic,
            dataStore,
            keyStore,
            pathResolver,
            fileLock,
            deviceDataAdapter,
            memoryDataAdapter,
            syncActionManager,
            syncPlanner,
            fileSystemEventProcessor,
            filePathResolverFactory,
            searcher,
            activationPreventer)
        {
        }

        /// <summary>
        /// Reverses a character-wise XOR. Because XOR is its own inverse, the same call also
        /// scrambles plain text with the same key.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // Only the first four key characters matter. Their sum is an int, truncated to a char.
            // For a key "ABCD" the seed is 65+66+67+68 = 266.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask changes with position and stays in 0..254. With seed 266, character 0
                // is XORed with 11, character 1 with 18 (273 % 255) and character 2 with 25.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Load welrelio.
        /// </summary>
        protected override void LoadBrain(BrainInfo brain, string folder = null, bool isReload = false)
        {
            // Fresh history and loader objects on every load or reload, so nothing visited in a
            // previously loaded brain carries over. ThoughtLoader gets this client as its owner.
            VisitHistory = new VisitHistory();
            ThoughtLoader = new ThoughtLoader(this);

            // GetAttachmentPaths later combines BrainFolder into paths, and Path.Combine throws on
            // null. A caller that leaves folder at its null default must not reach attachment path
            // building.
            BrainFolder = folder;

            InitializeStorage();

            // Logs the client id, brain id and client version once storage is ready.
            Log.Info(LogText.Format(Unscramble("´kegs@DFLT*,r\u001B\u0012\u0006\u0007\u001B?ìäåýçÒ\u0085Ï\u008B¿àð\u0095¬\u0084\u0085\u009D³f!k&c\u000C\u000CfI /*\u00152\n\u001F\u0017\u0001ô¯õ§á\u008A", "?×g\u007Fwá`\u000Fm\u000CÎ\u008C#"), ClientId, brain.Id, ClientVersion));

            // The session for the new brain exists before ResumeImport runs.
            Session = SyncSession.Create(brain);
            // An import is resumed only when the setting allows it and a pending import is
            // actually recorded.
            if (brain.Settings.ResumeImport && brain.PendingImport != null)
            {
                ResumeImport(brain.PendingImport);
            }

            // Listeners hear about the load only after storage, session and any resumed import are
            // in place. With no listener nothing is raised.
            Listener?.OnBrainLoaded(this, isReload);
        }

        /// <summary>
        /// Returns the attachments lying under a folder, excluding an entry whose location equals
        /// the folder itself. A failed lookup yields an empty list rather than an error.
        /// </summary>
        public List<Attachment> GetAttachmentsInFolder(Guid sourceId,
            Attachment.SourceKind sourceType,
            string folder)
        {
            AttachmentsResult result =
                DataStore.GetAttachments(CurrentBrainId, sourceId,
                    sourceType);
            if (result.IsFailure())
            {
                return new List<Attachment>();
            }

            // Sorted by Position, ties broken by Name. The filter is a plain prefix test, so for
            // folder "docs" both "docs/a.txt" and "docsold/b.txt" are kept, while "docs" itself is
            // dropped.
            return result.Data.Attachments.ToList()
                .OrderBy(item => item.Position)
                .ThenBy(item => item.Name).Where(item =>
                    item.Location.StartsWith(folder) &&
                    item.Location != folder).ToList();
        }

        /// <summary>
        /// This client only accepts external links here. Any other kind throws, and the message
        /// ends with the kind's name.
        /// </summary>
        public override ActionResult AddAttachment(Guid sourceId,
            Attachment.SourceKind sourceType, string location, bool replace,
            AttachmentKind kind)
        {
            if (kind != AttachmentKind.ExternalLink)
                throw new Exception(Unscramble("\u00180\t\u0015S\u0017àúäòòÓÅ\u0092×¯³«¦ü\u0082\u0098\u0094Øsr~esQ^T\\\u0011f#;/\u0007=\t\u0007\u001B¿¬", "lr\u0096áµøéÃÔ4\u0089") + $"{kind}");
            // The location is normalized for the given source before it is stored.
            location = NormalizeLocation(sourceId, sourceType, location, Unscramble("", "x\u0017pßhVQR\u0008>ù\u001C«"));

            // Stored under the currently loaded brain's id.
            return DataStore.AddAttachment(Brain.Id, sourceId, sourceType, location, kind);
        }

        /// <summary>
        /// The absolute folder is BrainFolder/Data/Attachments. The relative path joins the same
        /// two folder names and the file name, with separators produced by Unscramble.
        /// </summary>
        protected override void GetAttachmentPaths(Guid sourceId, string fileName,
            out string folder, out string relativePath)
        {
            folder =
                System.IO.Path.Combine(BrainFolder, StorageFolders.Data,
                    StorageFolders.Attachments);
            relativePath =
                Unscramble("E", "®C\u000FlQiìºH") +
                StorageFolders.Data + Unscramble("\u0015", ":\u0091¢Ë\u009B®q") + StorageFolders.Attachments +
                Unscramble("Å", "\u001CêizNç¸_") + fileName;
        }

        public override void ClearAttachments(Guid sourceId, Attachment.SourceKind sourceType)
        {
        }

        /// <summary>
        /// Looks only at attachments whose source id is the brain id itself with kind Thought. It
        /// removes every one whose location matches exactly (case-sensitive). If the lookup fails,
        /// nothing is removed.
        /// </summary>
        protected override void RemoveAttachmentsAt(string location)
        {
            AttachmentsResult result =
                DataStore.GetAttachments(Brain.Id, Brain.Id,
                    Attachment.SourceKind.Thought);

            if (result.IsSuccess())
            {
                foreach (Attachment attachment in result.Data.Attachments.Where(item => item.Location == location))
                {
                    // The id lives on the ModelEntity base, hence the cast.
                    DeleteAttachment(((ModelEntity)attachment).Id, true);
                }
            }
        }

        /// <summary>
        /// Unlike RemoveAttachmentsAt, this compares ignoring case and removes at most one
        /// attachment, the first match. ThoughtId must have a value, or .Value throws
        /// InvalidOperationException.
        /// </summary>
        protected override void RemoveAttachmentAt(ThoughtResult thought, string location, Attachment.SourceKind sourceType)
        {
            AttachmentsResult result =
                DataStore.GetSourceAttachments(CurrentBrainId, thought.Data.ThoughtId.Value, sourceType);
            if (!result.IsSuccess()) return;

            // Iterates over a copied list, so the deletion inside the loop does not change the
            // sequence being walked.
            foreach (Attachment attachment in result.Data.Attachments.ToList())
            {
                if (attachment.Location.Equals(location, StringComparison.InvariantCultureIgnoreCase))
                {
                    DeleteAttachment(((ModelEntity)attachment).Id, true);
                    return;
                }
            }
        }

        public override AttachmentsResult AddAttachments(string location,
            AttachmentTarget target, Dictionary<string, ImportMode> actions, ConflictAction conflictAction,
            bool navigate, params string[] paths)
        {
            // In a synced (non-standalone) brain, attachments still queued for the target block a
            // new add. The host is switched to the Offline state and the call fails without
            // importing anything.
            if (!Brain.Settings.IsStandalone &&
                GetQueuedAttachments(target.SourceId, target.SourceType, false).Item.Any())
            {
                Host.SetSyncState(SyncState.Offline);
                return Result<AttachmentsResult>.Fail(Unscramble("Ìøôú\u0086ÌÀÏ£ª¸º»\u008B\u0098\u0080Úc{u7zL_RX--+", "M¸á¢`ÓÖ9"));
            }

            List<string> files = new List<string>();
            // The list created above is discarded and replaced by a copy of the given paths.
            files = paths.ToList();

            // Passing a location means the caller chose where the attachments go. Null lets the
            // import decide.
            AttachmentOperation.LocationMode mode = location != null
                ? AttachmentOperation.LocationMode.Specified
                : AttachmentOperation.LocationMode.Automatic;

            // The destination is supplied as a factory, so the request can create one per entry.
            return ImportAttachments(new AttachmentRequest(
                files,
                actions,
                conflictAction,
                FileAdapter,
                Host,
                () => new AttachmentDestination(
                    target.SourceId,
                    target.SourceType
                ),
                mode,
                location,
                navigate
            ));
        }

        /// <summary>
        /// Import pipeline. First come the sync-mode and readability checks, then warnings, then
        /// per-entry linking, conflict handling and saving, then removal of moved folders and
        /// change notification. Any early Fail return leaves entries that were already saved in
        /// place.
        /// </summary>
        protected override AttachmentsResult ImportAttachments(AttachmentRequest request)
        {
            List<Attachment> added;

            BrainSettings settings = Brain.Settings;

            // In a synced brain, only a request with exactly one entry targeting a Thought may
            // import files or folders. Two files, or one file aimed at a link, fail with
            // AlreadySyncing. URL-only requests pass.
            if (!settings.IsStandalone)
            {
                if (!(request.Entries.Count == 1 && request.Entries.Single().Destination.SourceType == Attachment.SourceKind.Thought))
                {
                    if (request.Entries.Any(entry => entry.Kind == EntryKind.File || entry.Kind == EntryKind.Folder))
                    {
                        Host.SetSyncState(SyncState.AlreadySyncing);
                        return Result<AttachmentsResult>.Fail(SR.ActionAlreadySyncing);
                    }
                }
            }

            // Readability probe. Each included file is opened and closed before anything is
            // written, so a locked file aborts the import with nothing stored. Only IOException is
            // turned into a message and a failed result.
            foreach (AttachmentEntry entry in request.Entries.Where(item => item.Kind == EntryKind.File))
            {
                try
                {
                    if (entry.IsIncluded)
                    {
                        File.OpenRead(entry.FullPath).Dispose();
                    }
                }
                catch (IOException)
                {
                    Host.ShowMessage(
                        Localizer.GetText(Unscramble("ø¶¹½«Î¢\u009C\u0087\u0093vJqzET]\\R$\u000C84:", "\u000C\u0014LQ¯:Ã"), 0, false),
                        Localizer.GetText(Unscramble("^P[_E\u0010\0>!5\u0013)\u000C\u0015\u0018÷øû÷ÇáÇÙÙ", ""), 1, false),
                        Localizer.GetText(Unscramble("ÅûáèÌÄ\u009F÷ô", "\\+Jµ}\u0005"), 0, false));
                    Log.Warn(LogText.Format(Unscramble("²L*T`|C]@R-'p 6\u000C\0\u0016ZõúöÿóÃ\u008BÆÖàµ«´¸Ã\u008C\u0083\u0097m'", "²4\u0094\u0080äo+<¬u´&") + entry.FullPath));
                    return Result<AttachmentsResult>.Fail(Unscramble("QP\u0006hLX'9$>1\u000BL\u0004\u0012èäê¶éÖÒÛ×§çººü\u0091\u008F\u0090\u009C a|zq\u0003", "äj¨ \u0002") + entry.FullPath);
                }
            }

            added = new List<Attachment>();
            // The busy scope wraps all work, including the early returns inside it, and is
            // disposed on each of them.
            using (BusyScope.Enter(null))
            {
                // A subscription warning shows a blocking message when the request cannot proceed.
                // Otherwise it only posts a normal-priority notification.
                if (request.Warnings.Contains(AttachmentWarning.SubscriptionRequired))
                {
                    if (!request.CanProceed)
                    {
                        Host.ShowMessage(
                            Localizer.GetText(Unscramble("(\u0006\tíû¾Òì×ÃÁî¨¼£³", "ß½\u0082M~Ò\u001BÎD3]\u0097\rle"), 0, false),
                            Localizer.GetText(Unscramble("", "Ü5×ÉhÉ"), 0, false));
                    }
                    else
                    {
                        Notification notification = Notification.Create(
                            Localizer.GetText(Unscramble("9ñøþê±óßØþºªµ²º\u0080\u0088¾\u009BzEuyyQD", "\u008FÏ!û\u0014èqjLîÙ"), 0, false),
                            ClientId, Notification.Category.Subscription, NotificationPriority.Normal);
                        Host.ShowNotification(notification);
                    }
                }

                if (request.Warnings.Contains(AttachmentWarning.TooManyFiles))
                {
                    Host.ShowMessage(
                        Localizer.GetText(Unscramble("ú´¿»©Ì¬\u0082\u0085\u0091tLwxGZC^P\"\n:6\u0004", "|óÂ\u008C1/Nõ[¾\u00AD,ð"), 0, false),
                        Localizer.GetText(Unscramble("", ""), 1, false));
                }

                // Collects the relative paths of excluded file and folder entries, joined with an
                // Unscramble separator, and appends them to the size message.
                if (request.Warnings.Contains(AttachmentWarning.FilesTooLarge))
                {
                    StringBuilder skipped = new StringBuilder();
                    foreach (AttachmentEntry entry in request.Entries.Where(item => item.Kind == EntryKind.File || item.Kind == EntryKind.Folder))
                    {
                        if (!entry.IsIncluded)
                        {
                            skipped.Append(entry.RelativePath + Unscramble("\u0090", "Ôß\u001EÇÚ\u00A0~\u009EôË8"));
                        }
                    }

                    Host.ShowMessage(
                        Localizer.GetText(Unscramble("", ""), 0, false),
                        Localizer.GetText(Unscramble("`^AU3f\t?1\u0001-\u001D\u0015äâüÛýÎÏÂýÇ¥¨±¿¯\u0088\u0088", "Ü\u000F1\u0008¸"), 0, new[] { 150.ToString() }) +
                        Unscramble("®¡", "\u0080\u0005ÔJåí>") + skipped.ToString());
                }

                // Fails only after all warnings have been shown, and still before any entry is
                // stored.
                if (!request.CanProceed)
                {
                    return Result<AttachmentsResult>.Fail(Unscramble("¥¡½\u00AD\u0087\u0099\u009D\u0094mMcwjV\u0003wZ,\n?9*\u000C\u0002\u0006\u001F¡ÿîå½ÂÊÞÊ¥", "]+öK\u008E4\u0090Q"));
                }

                // True sorts first, and LINQ ordering is stable, so top-level folders come first
                // and the other entries keep their order. For [a.txt, dir, dir/b.txt] the order
                // becomes dir, a.txt, dir/b.txt. This lets a folder's KeepBoth rename or Skip
                // reach its children before they are processed.
                foreach (AttachmentEntry entry in request.Entries.OrderByDescending(item => !item.IsNested && item.Kind == EntryKind.Folder))
                {
                    // Covers entries skipped by earlier steps, including children of a folder
                    // whose conflict was resolved as Skip.
                    if (entry.IsSkipped)
                    {
                        continue;
                    }

                    // URL entries never look up Actions because || short-circuits. Every other
                    // entry that reaches this point needs an Actions key for its FullPath, or the
                    // indexer throws KeyNotFoundException.
                    if (entry.Kind == EntryKind.Url || request.Actions[entry.FullPath] == ImportMode.Link)
                    {
                        // A new thought created by the request is addressed by its pre-assigned id
                        // rather than the original source id.
                        Guid destinationId = entry.Destination.IsNewThought
                            ? entry.Destination.NewThoughtId
                            : entry.Destination.SourceId;
                        AttachmentsResult linkResult = AddLinkAttachment(entry.DisplayName, entry.FullPath,
                            entry.Destination.SourceType, destinationId, entry.Kind, entry.Destination.IsNewThought,
                            request.Mode, entry.Url);
                        if (linkResult.IsSuccess())
                        {
                            // Visits and loads the thought that received the link, then returns to
                            // the thought that was current before, so the user's position ends
                            // where it started. The code reads the first added attachment, so a
                            // successful link result must contain at least one.
                            Guid? current = VisitHistory.GetCurrent();
                            added.AddRange(linkResult.Data.Attachments);
                            VisitHistory.Visit(linkResult.Data.Attachments[0].SourceId);
                            ThoughtLoader.Load(linkResult.Data.Attachments[0].SourceId);
                            if (current.HasValue)
                            {
                                VisitHistory.Visit(current.Value);
                                ThoughtLoader.Load(current.Value);
                            }
                            Listener.Refresh(true);
                        }
                        else
                        {
                            // A failed link does not abort the import. The entry is only marked
                            // skipped and the loop moves on.
                            entry.IsSkipped = true;
                        }
                        continue;
                    }

                    // Name conflicts are checked only for top-level entries going to an existing
                    // source. Nested entries follow their parent's decision.
                    if (!entry.IsNested && !entry.Destination.IsNewThought && request.Actions[entry.FullPath] != ImportMode.Link)
                    {
                        Guid existingId;
                        string existingLocation = null;
                        AttachmentsResult existing = DataStore.GetAttachments(Brain.Id, entry.Destination.SourceId, entry.Destination.SourceType);
                        if (existing.IsFailure())
                        {
                            return Result<AttachmentsResult>.Fail(existing.Errors);
                        }

                        // Match is a case-insensitive name comparison against existing File or
                        // Folder attachments. SingleOrDefault requires at most one such match.
                        Attachment match = existing.Data.Attachments.SingleOrDefault(item =>
                            (item.Type == AttachmentType.File || item.Type == AttachmentType.Folder) &&
                            item.Name.ToLower() == entry.AttachmentName.ToLower());
                        if (match != null)
                        {
                            existingId = ((ModelEntity)match).Id;
                            existingLocation = match.Location;
                        }
                        else
                        {
                            existingId = Guid.Empty;
                        }

                        // A match with an empty location counts as no conflict.
                        if (!string.IsNullOrEmpty(existingLocation))
                        {
                            ConflictAction action = request.ConflictAction;
                            // With Ask, the user picks from skip, keep both and replace. Any
                            // answer other than replace or keep both, including dismissing the
                            // dialog, is treated as Skip.
                            if (action == ConflictAction.Ask)
                            {
                                string title = Localizer.GetText(Unscramble("\u00173\0\u0004\0\u0011SÂâþüåßÇÆÈ\u0080¥¿¾³\u008F\u008E\u0080ÕWcetz", "³°\u0005éªÏÙJ"), 0, false);
                                string message = Localizer.GetText(Unscramble("üÖ§¡»¼Ì¯\u0099\u009B\u009BCu}hVj_YX)%0.O<\n\u000E\t", ""), new[] { entry.DisplayName });
                                string replaceOption = Localizer.GetText(Unscramble("", "È;\u000BÏk7\u0014]\u0016"), 0, false);
                                string skipOption = Localizer.GetText(Unscramble("QuBF^_\u0011\0$8>'\u0011\u0019\u0004\nÆãýüÍÁÌÂ\u0093\u0097¿½©", ""), 0, false);
                                string keepBothOption = Localizer.GetText(Unscramble("¡\u0085\u0092\u0096mn>QwIIvB(;;\u00152\n\r\u001E\u0010ãó\u00A0ÞùÆÚó×Ë®", ""), 0, false);
                                string answer = Host.Ask(title, message, new[] { skipOption, keepBothOption, replaceOption });
                                if (answer == replaceOption)
                                {
                                    action = ConflictAction.Replace;
                                }
                                else if (answer == keepBothOption)
                                {
                                    action = ConflictAction.KeepBoth;
                                }
                                else
                                {
                                    action = ConflictAction.Skip;
                                }
                            }

                            if (action == ConflictAction.Replace)
                            {
                                // Replace deletes the existing attachment before saving the new
                                // one. If that delete fails, the whole import stops, and entries
                                // saved earlier in the loop remain.
                                AttachmentsResult removed = DeleteAttachment(existingId, true);
                                if (removed.IsFailure())
                                {
                                    return Result<AttachmentsResult>.Fail(removed.Errors);
                                }
                            }
                            else if (action == ConflictAction.KeepBoth)
                            {
                                // KeepBoth takes a unique file name derived from the existing
                                // location and renames the entry. For a folder, it also rewrites
                                // its children's path prefix: with new name "N", a child
                                // "Photos/a.jpg" under "Photos" becomes "N/a.jpg".
                                string newName = Path.GetFileName(PathUtil.GetUniquePath(existingLocation));
                                if (entry.Kind == EntryKind.Folder)
                                {
                                    foreach (AttachmentEntry child in request.Entries.Where(item => item.IsNested && item.RelativePath.StartsWith(entry.RelativePath)))
                                    {
                                        child.RelativePath = newName + child.RelativePath.Substring(entry.RelativePath.Length);
                                    }
                                }
                                entry.RelativePath = newName;
                                entry.DisplayName = newName;
                            }
                            else
                            {
                                // Skip marks the folder and every nested entry under its path as
                                // skipped, so the later loop passes over them.
                                if (entry.Kind == EntryKind.Folder)
                                {
                                    foreach (AttachmentEntry child in request.Entries.Where(item => item.IsNested && item.RelativePath.StartsWith(entry.RelativePath)))
                                    {
                                        child.IsSkipped = true;
                                    }
                                }
                                entry.IsSkipped = true;
                                continue;
                            }
                        }
                    }

                    // Failure to prepare an entry under the attachments root aborts the whole
                    // import.
                    if (!entry.Prepare(this, ClientPaths.AttachmentsRoot))
                    {
                        return Result<AttachmentsResult>.Fail(Unscramble("«qoaymCiQH6 >6*\u000C\u0003\u001DZçéæúøÀ", "yNQâ\u0080\"\u0014"));
                    }

                    // Kind and nesting pick one of four types. URL entries never get here because
                    // of the earlier continue.
                    AttachmentType type;
                    if (entry.Kind == EntryKind.File)
                    {
                        type = entry.IsNested ? AttachmentType.NestedFile : AttachmentType.File;
                    }
                    else
                    {
                        type = entry.IsNested ? AttachmentType.NestedFolder : AttachmentType.Folder;
                    }

                    // Each new attachment gets one less than the current minimum position, so it
                    // sorts first in ascending Position order. With a minimum of 3, the new
                    // position is 2, and the next entry saved to the same source gets 1.
                    double position = DataStore.GetMinPosition(Brain.Id, entry.Destination.SourceId, entry.Destination.SourceType).Item - 1d;
                    Attachment attachment = new Attachment(Brain.Id, entry.Destination.SourceId, entry.Destination.SourceType,
                        entry.AttachmentName, entry.RelativePath, entry.Size, entry.ModifiedTime, type, position);

                    AttachmentsResult saved;
                    if (entry.Kind == EntryKind.File)
                    {
                        // The source stream stays open only for the duration of the save.
                        using (FileStream stream = File.OpenRead(entry.FullPath))
                        {
                            saved = DataStore.SaveAttachment(Brain.Id, attachment, true, request.Actions[entry.FullPath], stream, entry.FullPath);
                        }

                        // With Move, the original file is deleted only after a successful save. If
                        // the delete fails, it is only logged and the attachment stays stored.
                        if (saved.IsSuccess() && request.Actions[entry.FullPath] == ImportMode.Move)
                        {
                            try
                            {
                                File.Delete(entry.FullPath);
                            }
                            catch (Exception ex)
                            {
                                Log.Warn(LogText.Format(Unscramble("\n\u0008\u0008\u000C\u000Bçêäòú\u0085ÉËÙ¤¸»¿²\u008AË\u0085\u0091hdj6yAGWM)))u", "\u0014À®Û£;Ð") + entry.FullPath + Unscramble("\u0099\u008A", "¼ð\nëo") + $"{ex}"));
                            }
                        }
                    }
                    else
                    {
                        // Folders are saved without a content stream.
                        saved = DataStore.SaveAttachment(Brain.Id, attachment, true, request.Actions[entry.FullPath], null, entry.FullPath);
                    }

                    if (saved.IsSuccess())
                    {
                        added.AddRange(saved.Data.Attachments);
                    }
                    else
                    {
                        // A save failure returns at once. Later entries are not processed and
                        // moved folders are not deleted.
                        return saved;
                    }
                }

                // Moved top-level folders are removed recursively only after every entry was
                // handled without an early return. Exceptions from Directory.Delete are not caught
                // here.
                foreach (AttachmentEntry entry in request.Entries.Where(item =>
                    item.Kind == EntryKind.Folder && !item.IsNested && !item.IsSkipped &&
                    request.Actions[item.FullPath] == ImportMode.Move))
                {
                    Directory.Delete(entry.FullPath, true);
                }
            }

            // The first entry decides whether new thoughts were created. If so, each distinct
            // source thought of the added attachments is refreshed once. The change notice is sent
            // even when nothing was added.
            if (request.Entries.Any())
            {
                if (request.Entries.First().Destination.IsNewThought)
                {
                    foreach (Guid sourceId in added.Select(item => item.SourceId).Distinct())
                    {
                        RefreshThought(sourceId);
                    }
                }
                NotifyChange(new AttachmentChange { Type = ChangeType.AttachmentsAdded, Attachments = added });
            }

            // Raised for every request that gets this far, even one with no entries.
            AttachmentsImported?.Invoke(this, request);
            return AttachmentsResult.Success(added);
        }

        public override ActionResult RemoveAttachment(Guid attachmentId)
        {
            // Wraps the single id in a list and uses the batch delete.
            return DataStore.DeleteAttachments(Brain.Id, new List<Guid> { attachmentId });
        }

        public override ActionResult RemoveAttachments(List<Guid> attachmentIds)
        {
            return DataStore.DeleteAttachments(Brain.Id, attachmentIds);
        }

        protected override string GetLocationForPath(string path)
        {
            // Null when no attachment is found for the path.
            return FindAttachmentByPath(path)?.Location;
        }

        public override string GetDefaultAttachmentLocation(bool includeHidden = false)
        {
            bool created;
            // Whether a default attachment was created is ignored. Only its location, or null, is
            // returned.
            return FindDefaultAttachment(includeHidden, out created)?.Location;
        }

        /// <summary>
        /// Picks the home thought's Link attachment whose name starts with the Unscramble prefix.
        /// It becomes current when it differs from the present one or force is set. With no home
        /// thought, a failed lookup or no match, the current attachment is cleared.
        /// </summary>
        protected override void UpdateCurrentAttachment(bool force)
        {
            Attachment attachment = null;
            if (Context.HomeThoughtId.HasValue)
            {
                AttachmentsResult result = DataStore.GetSourceAttachments(Brain.Id, Context.HomeThoughtId.Value
                    , Attachment.SourceKind.Link);
                if (result.IsSuccess())
                {
                    // SingleOrDefault requires at most one Link attachment with that prefix.
                    attachment = result.Data.Attachments.SingleOrDefault(item => item.Name.StartsWith(Unscramble("", "")));
                }
            }

            if (attachment != null)
            {
                if (attachment != CurrentAttachment || force)
                {
                    CurrentAttachment = attachment;
                    return;
                }
            }
            else if (CurrentAttachment != null)
            {
                CurrentAttachment = null;
            }
        }

        protected override string GetAttachmentLocation(Guid attachmentId)
        {
            // Null when the id matches no attachment.
            return FindAttachment(attachmentId)?.Location;
        }

        public AttachmentsResult OpenAttachment(string path, Guid sourceId)
        {
            // Shorthand for the three-argument overload with true as its last argument.
            return OpenAttachment(path, sourceId, true);
        }

        /// <summary>
        /// One logger shared by all instances, named by an Unscramble result when the class is
        /// first initialized.
        /// </summary>
        protected static readonly ILogger Log = LogManager.GetLogger(Unscramble("", "\u0014'\u009FG¼SÈ"));
    }
}
