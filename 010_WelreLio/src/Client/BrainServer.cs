/*
 * Opens a brain and manages its file attachments through the attachment service and the local
 * storage folders. OpenBrain resets the per-brain navigation and recent-thought state, creates the
 * data repository and connects server brains before telling the client logic. The other attachment
 * methods list, create, remove and locate attachments; ProcessImport is the main path, which
 * checks permissions, checks that copied files can be read, reports request problems, adds each
 * item in a set order and then refreshes thoughts and raises change events. Text literals are
 * passed through the private XOR routine DecodeString before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Client.Hosting;
using WelreLio.Client.Import;
using WelreLio.Client.Logging;
using WelreLio.Core;
using WelreLio.Core.Media;
using WelreLio.Core.Model;
using WelreLio.Core.Responses;
using WelreLio.Core.Storage;
using WelreLio.Core.Sync;
using WelreLio.Search;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    /// <summary>
    /// Keeps no fields of its own apart from the static logger; all state it reads or writes, such
    /// as CurrentBrain, NavigationHistory and PreviewAttachment, belongs to the base class.
    /// </summary>
    public class BrainServer : BrainServerBase
    {
        /// <summary>
        /// Forwards all fifteen dependencies to the base constructor unchanged and does no other
        /// work.
        /// </summary>
        public BrainServer(IUserInteraction userInteraction, IFileSystem fileSystem, IClientLogic clientLogic, ISyncDataStore syncDataStore, IBrainDataRepositoryFactory brainDataRepositoryFactory, INoteProcessor noteProcessor, ClientEnvironment clientEnvironment, IBrainServerLogger logger, IApplicationProcessExternalTrigger applicationProcessExternalTrigger, IThumbnailService thumbnailService, IFileOpener fileOpener, IFileSystemEventProcessor fileSystemEventProcessor, IBrainFilePathResolverFactory brainFilePathResolverFactory, ISearcher searcher, IActivationPreventer activationPreventer)
            : base(userInteraction, fileSystem, clientLogic, syncDataStore, brainDataRepositoryFactory, noteProcessor, clientEnvironment, logger, applicationProcessExternalTrigger, thumbnailService, fileOpener, fileSystemEventProcessor, brainFilePathResolverFactory, searcher, activationPreventer)
        {
        }

        /// <summary>
        /// XORs each character of text with a mask taken from the first four characters of key and
        /// the character's index; running the same call again with the same key restores the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // The four character codes are summed and cast to char, so the sum wraps modulo 65536;
            // indexing key[0] to key[3] requires key to have at least four characters, otherwise
            // IndexOutOfRangeException is thrown.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % operator binds tighter than ^, so each character is XORed with (seed + i *
                // 7) % 255; for example, with seed 300 and i = 2 the mask is (300 + 14) % 255 =
                // 59, and because the mask is below 255 only the low eight bits change.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Replaces the navigation and recent-thought state before anything else, so nothing from a
        /// previously open brain carries over; LocalRootPath must be set here because
        /// GetAttachmentPaths builds its paths from it.
        /// </summary>
        protected override void OpenBrain(BrainInfo brainInfo, string localPath = null, bool silent = false)
        {
            NavigationHistory = new NavigationHistory();
            RecentThoughts = new RecentThoughtsList(this);
            LocalRootPath = localPath;
            InitializeFolders();
            // Logs the server address, brain id and account name as format arguments, with a
            // numeric argument passed straight to LogMessage.Format.
            Log.Info(LogMessage.Format(DecodeString("s/!;?<\u0008\u0002\u0008\u0010îà®×îÂÃßûÐ¨¹±£\u0096Á\u008BÇ\u0083/-ViC@^~Zm7b'HH:\u0005\u001CãîÑöÎÓËÍÈë±ã¥ö", ""), new object[] { ServerAddress, brainInfo.Id, AccountName }), 51);
            DataRepository = RepositoryFactory.CreateRepository(brainInfo);
            // Only brains marked as server brains that also have a server account connect;
            // ClientLogic is notified after that and may be null, hence the null-conditional call.
            if (brainInfo.Settings.IsServerBrain && brainInfo.ServerAccount != null)
            {
                ConnectServer(brainInfo.ServerAccount);
            }
            ClientLogic?.OnBrainOpened(this, silent);
        }

        /// <summary>
        /// Returns an empty list, never null, when the service call fails; otherwise sorts by
        /// Position, then by Name, and keeps only the attachments that lie under the folder.
        /// </summary>
        public List<Attachment> GetAttachmentsInFolder(Guid sourceId, Attachment.SourceKind sourceType, string folderLocation)
        {
            AttachmentsResponse response = AttachmentService.GetAttachments(BrainId, sourceId, sourceType);
            if (response.Failed())
            {
                return new List<Attachment>();
            }
            // The filter is a plain string-prefix test that excludes the folder's own entry; with
            // folderLocation "docs/", "docs/a.txt" is kept and "docs/" is dropped, and
            // StartsWith(string) compares with the current culture.
            return response.Data.Attachments
                .OrderBy(attachment => attachment.Position)
                .ThenBy(attachment => attachment.Name)
                .ToList()
                .Where(attachment => attachment.Location.StartsWith(folderLocation) && attachment.Location != folderLocation)
                .ToList();
        }

        /// <summary>
        /// Accepts only NewAttachmentType.Document; any other type throws an Exception whose
        /// message ends with the type name, before any name is reserved.
        /// </summary>
        public override OperationResponse CreateNewAttachment(Guid sourceId, Attachment.SourceKind sourceType, string fileName, bool openAfterCreate, NewAttachmentType attachmentType)
        {
            if (attachmentType != NewAttachmentType.Document)
            {
                throw new Exception(string.Concat(DecodeString("", "¤~bOO\u00A0iøÑ\u0099%lp"), $"{attachmentType}"));
            }
            // The requested name is replaced by one that GetUniqueFileName returns for this
            // source, so creation works with the adjusted name.
            fileName = GetUniqueFileName(sourceId, sourceType, fileName, DecodeString("", "\u000ETÛfû"));
            return AttachmentService.CreateFileAttachment(CurrentBrain.Id, sourceId, sourceType, fileName, attachmentType);
        }

        /// <summary>
        /// folderPath is an absolute path under LocalRootPath, and Path.Combine throws
        /// ArgumentNullException when that is null; relativePath is built by plain concatenation of
        /// the same two folder names, decoded separators and the attachment name.
        /// </summary>
        protected override void GetAttachmentPaths(Guid sourceId, string name, out string folderPath, out string relativePath)
        {
            folderPath = Path.Combine(LocalRootPath, StoragePaths.BrainFolderName, StoragePaths.AttachmentsFolderName);
            relativePath = DecodeString("á", "") + StoragePaths.BrainFolderName + DecodeString("\u0018", "") + StoragePaths.AttachmentsFolderName + DecodeString("¿", "\u007F\u0015K°ò]GÏö>\"q") + name;
        }

        public override void SyncAttachments(Guid sourceId, Attachment.SourceKind sourceType)
        {
        }

        /// <summary>
        /// Lists the attachments owned by the brain itself, where the source id is the brain id,
        /// and deletes every one whose Location matches exactly, with case counted; if the listing
        /// fails, nothing is deleted and nothing is reported.
        /// </summary>
        protected override void RemoveBrainAttachmentAt(string location)
        {
            AttachmentsResponse response = AttachmentService.GetAttachments(CurrentBrain.Id, CurrentBrain.Id, Attachment.SourceKind.Brain);
            if (response.Succeeded())
            {
                foreach (Attachment attachment in response.Data.Attachments.Where(candidate => candidate.Location == location))
                {
                    DeleteAttachment(attachment.Id, true);
                }
            }
        }

        protected override void RemoveAttachmentAt(ThoughtResponse thought, string location, Attachment.SourceKind sourceType)
        {
            // thought.Data.ThoughtId must have a value, because Nullable.Value throws
            // InvalidOperationException otherwise; a failed load returns quietly.
            AttachmentsResponse response = AttachmentService.LoadAttachments(BrainId, thought.Data.ThoughtId.Value, sourceType);
            if (!response.Succeeded())
            {
                return;
            }
            // Iterates over a ToList copy so that deleting does not disturb the sequence being
            // read; unlike RemoveBrainAttachmentAt, matching ignores case and stops after the
            // first deletion.
            foreach (Attachment attachment in response.Data.Attachments.ToList())
            {
                if (attachment.Location.Equals(location, StringComparison.InvariantCultureIgnoreCase))
                {
                    DeleteAttachment(attachment.Id, true);
                    break;
                }
            }
        }

        /// <summary>
        /// When the brain forbids attaching files and the target already has attachments, marks the
        /// event Skipped and returns an error before any import request is built.
        /// </summary>
        public override AttachmentsResponse ImportFiles(string targetPath, DropTarget target, Dictionary<string, FileKind> fileKinds, ConflictResolution conflictResolution, bool recursive, params string[] paths)
        {
            if (!CurrentBrain.Settings.CanAttachFiles && GetExistingAttachments(target.SourceId, target.SourceType, false).Item.Any())
            {
                UserInteraction.SetProcessingResult(FileSystemEventProcessorResult.Skipped);
                return AttachmentsResponse.Error(DecodeString("", "Üðâr:§Ú"));
            }
            List<string> pathList = paths.ToList();
            // A non-null targetPath selects Local scope and null selects Global; the destination
            // callback always returns the drop target's source, whichever item asks.
            FileImport.Scope scope = targetPath != null ? FileImport.Scope.Local : FileImport.Scope.Global;
            return ProcessImport(new ImportRequest(pathList, fileKinds, conflictResolution, PathResolver, UserInteraction, () => new SourceDestination(target.SourceId, target.SourceType), scope, targetPath, recursive));
        }

        /// <summary>
        /// Runs in phases: a permission gate, a read test on copied files, problem reporting,
        /// per-item transfer inside one change batch, cleanup of temporary moves, and finally
        /// refresh and events; any early return skips the events.
        /// </summary>
        protected override AttachmentsResponse ProcessImport(ImportRequest request)
        {
            List<Attachment> result;
            BrainSettings settings = CurrentBrain.Settings;
            if (!settings.CanAttachFiles)
            {
                // A single item bound for the brain itself bypasses the gate; otherwise any Copy
                // or Move item blocks the whole request, so, for example, two Link items pass
                // while one Copy to a thought is blocked.
                if (!(request.Items.Count == 1 && request.Items.Single().Destination.SourceType == Attachment.SourceKind.Brain))
                {
                    if (request.Items.Any(entry => entry.Mode == TransferMode.Copy || entry.Mode == TransferMode.Move))
                    {
                        UserInteraction.SetProcessingResult(FileSystemEventProcessorResult.Blocked);
                        return AttachmentsResponse.Error(DecodeString("\u0099\u008F\u0081\u0091Ûb~ey|N@QU6:p6,\0L\u0017\u0013òéíúøÀ", "¥\u0082/\u0088"));
                    }
                }
            }
            // Opens and immediately disposes each valid copy source, so an unreadable or locked
            // file aborts the import with a message, a log entry and an error before any
            // attachment exists; only IOException is caught.
            foreach (ImportItem item in request.Items.Where(entry => entry.Mode == TransferMode.Copy))
            {
                try
                {
                    if (item.IsValid)
                    {
                        File.OpenRead(item.FullPath).Dispose();
                    }
                }
                catch (IOException)
                {
                    UserInteraction.ShowMessage(Localizer.GetText(DecodeString("OcjpT\u0003qI0&\"\u0016=\u0006\t\0\tèæèÐôÈÎ", ""), 0, false), Localizer.GetText(DecodeString("", ""), 1, false), new string[] { Localizer.GetText(DecodeString("áßÅÌÐ¨ã\u009B\u0090", ""), 0, false) });
                    Log.Error(LogMessage.Format(DecodeString("6É\u00ADÑãÁÌÀÃ×ª¢ó\u00AD\u0089\u0081\u0083\u0093Ýq~jsOO\u000FBRd978\u0004G\u0008\u0007\u0013îª", "\u0001o\u0004\u000BÌr") + item.FullPath, Array.Empty<object>()), 183);
                    return AttachmentsResponse.Error(DecodeString("=4¢ÌèôûÕØÚÕ¯è¸¾´\u0088\u008EÒ\u008Dsqfxz\u0004_]\u00192\"/1|\u0005\u0018\u001E\u0015_", ">uøÇe\u0095Hßo«õ") + item.FullPath);
                }
            }
            result = new List<Attachment>();
            // Every later step, including the early error returns, runs inside this change batch,
            // and the using statement disposes it on each of those exits.
            using (ChangeBatch.Begin(null))
            {
                // When not logged in, a request that cannot continue gets a blocking message,
                // while one that can continue gets a notification pointing to the login settings
                // and import goes on.
                if (request.Problems.Contains(ImportProblem.NotLoggedIn))
                {
                    if (!request.CanContinue)
                    {
                        UserInteraction.ShowMessage(Localizer.GetText(DecodeString("\u000B'.\u000C\u0018_=\rôâæÏËÝÜÒ", ""), 0, false), Localizer.GetText(DecodeString("", "\u000Eºà©GAæå$ö"), 0, false));
                    }
                    else
                    {
                        DisplayNotification notification = DisplayNotification.Create(Localizer.GetText(DecodeString("", "\u000B\r\u008Ct\u00ADú(%\u009C;D9"), 0, false), ServerAddress, DisplayNotification.NotificationActionParameters.SettingsLogin, NotificationContext.Local);
                        UserInteraction.ShowNotification(notification);
                    }
                }
                // A quota problem only shows a message here; whether import stops is decided by
                // CanContinue below.
                if (request.Problems.Contains(ImportProblem.QuotaExceeded))
                {
                    UserInteraction.ShowMessage(Localizer.GetText(DecodeString("", "Îä@]©-\u008CHÏð|\u009E@"), 0, false), Localizer.GetText(DecodeString("9ñøþê±ãßÆÔ°\u0088³´»\u0096\u009F\u009A\u0094eOy{{", "øò$lý"), 1, false));
                }
                if (request.Problems.Contains(ImportProblem.InvalidNames))
                {
                    // Collects the RelativePath of each invalid Copy or Move item, each followed
                    // by a decoded separator, for a single message.
                    StringBuilder invalidNames = new StringBuilder();
                    foreach (ImportItem item in request.Items.Where(entry => entry.Mode == TransferMode.Copy || entry.Mode == TransferMode.Move))
                    {
                        if (!item.IsValid)
                        {
                            invalidNames.Append(item.RelativePath + DecodeString("\u0093", "RÚÜ\u008Füah,òø\u008C"));
                        }
                    }
                    string title = Localizer.GetText(DecodeString("y18>*q#\u001F\u0006\u0014ðÝùãòÀ", "tZ\u0081ë]T1Ñ-\u008C|\u000CödÃ"), 0, false);
                    string messageFormat = DecodeString("", "«Þ\u0011·-F\u008D?");
                    UserInteraction.ShowMessage(title, Localizer.GetText(messageFormat, 0, new string[] { 150.ToString() }) + DecodeString("}t", "*Ø)K\u0099\t¨!3") + invalidNames.ToString());
                }
                // All problems are reported before this check, so the user sees every message even
                // when the import then stops.
                if (!request.CanContinue)
                {
                    return AttachmentsResponse.Error(DecodeString("", "¬?ì\u0019"));
                }
                // Descending order on a bool puts true first, and the sort is stable, so
                // non-directory Move items come first; for example, [dir Move, file Copy, file
                // Move] becomes [file Move, dir Move, file Copy], which lets conflict handling
                // rename or skip directory children before they are reached.
                foreach (ImportItem item in request.Items.OrderByDescending(entry => !entry.IsDirectory && entry.Mode == TransferMode.Move))
                {
                    // Items marked processed by earlier conflict handling or a failed link are not
                    // transferred again.
                    if (item.IsProcessed)
                    {
                        continue;
                    }
                    // Links and shortcuts become link attachments; request.FileKinds must contain
                    // every item's FullPath, or the indexer throws KeyNotFoundException.
                    if (item.Mode == TransferMode.Link || request.FileKinds[item.FullPath] == FileKind.Shortcut)
                    {
                        // A new thought is created under ParentThoughtId; otherwise the link is
                        // attached to the destination source itself.
                        Guid parentId = item.Destination.CreatesThought ? item.Destination.ParentThoughtId : item.Destination.SourceId;
                        AttachmentsResponse linkResponse = CreateLinkAttachment(item.TargetName, item.FullPath, item.Destination.SourceType, parentId, item.Mode, item.Destination.CreatesThought, request.Options, item.Title);
                        if (linkResponse.Succeeded())
                        {
                            // Pushes the new thought and then the previous one again, so history
                            // and recents gain the new thought while the user stays on the thought
                            // they were viewing; Attachments[0] assumes the response holds at
                            // least one attachment.
                            Guid? previousThoughtId = NavigationHistory.GetCurrentId();
                            result.AddRange(linkResponse.Data.Attachments);
                            NavigationHistory.Push(linkResponse.Data.Attachments[0].SourceId);
                            RecentThoughts.Add(linkResponse.Data.Attachments[0].SourceId);
                            if (previousThoughtId.HasValue)
                            {
                                NavigationHistory.Push(previousThoughtId.Value);
                                RecentThoughts.Add(previousThoughtId.Value);
                            }
                            ClientLogic.SaveSession(true);
                        }
                        else
                        {
                            // A failed link only marks the item and moves on, whereas a failed
                            // file add below aborts the whole import.
                            item.IsProcessed = true;
                        }
                        continue;
                    }
                    // Name conflicts are checked only for plain files added to an existing source,
                    // not for directories, new thoughts or shortcuts.
                    if (!item.IsDirectory && !item.Destination.CreatesThought && request.FileKinds[item.FullPath] != FileKind.Shortcut)
                    {
                        Guid existingId;
                        string existingLocation = null;
                        AttachmentsResponse existingResponse = AttachmentService.GetAttachments(CurrentBrain.Id, item.Destination.SourceId, item.Destination.SourceType);
                        if (existingResponse.Failed())
                        {
                            return AttachmentsResponse.Error(existingResponse.Errors);
                        }
                        // Names are compared through ToLower against internal and external files
                        // only; SingleOrDefault throws InvalidOperationException if more than one
                        // attachment matches.
                        Attachment existing = existingResponse.Data.Attachments.SingleOrDefault(attachment => (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.ExternalFile) && attachment.Name.ToLower() == item.FileName.ToLower());
                        if (existing != null)
                        {
                            existingId = existing.Id;
                            existingLocation = existing.Location;
                        }
                        else
                        {
                            existingId = Guid.Empty;
                        }
                        if (!string.IsNullOrEmpty(existingLocation))
                        {
                            ConflictResolution resolution = request.ConflictResolution;
                            // Any answer other than replace or keep-both, including dismissing the
                            // question, becomes Skip; answers are compared by their localized
                            // text.
                            if (resolution == ConflictResolution.Ask)
                            {
                                string title = Localizer.GetText(DecodeString("¢\u0084\u0095\u0097lm?^vJHqC+:$\u00141\u000B\n\u001F\u0013âü¡ÂôÐÇ×", "Cì#\u00934ëì!)#FÀ"), 0, false);
                                string message = Localizer.GetText(DecodeString("", ")w\u0082BõoÍü\u0001âËw"), new string[] { item.TargetName });
                                string replaceOption = Localizer.GetText(DecodeString("", "C°\u0084°£"), 0, false);
                                string skipOption = Localizer.GetText(DecodeString("", "\u0088C9RtÀ0\u0004"), 0, false);
                                string keepBothOption = Localizer.GetText(DecodeString("\n<=\u000F\u0005\u0016V9ïáñÞÚÀÃÃýª¢µ¶\u0088\u008B\u009BØ¶`icXN\\G", "²\u000B\u001Ctæ\u0018×\u001B"), 0, false);
                                string answer = UserInteraction.AskQuestion(title, message, new string[] { skipOption, keepBothOption, replaceOption });
                                if (answer == replaceOption)
                                {
                                    resolution = ConflictResolution.Replace;
                                }
                                else if (answer == keepBothOption)
                                {
                                    resolution = ConflictResolution.KeepBoth;
                                }
                                else
                                {
                                    resolution = ConflictResolution.Skip;
                                }
                            }
                            if (resolution == ConflictResolution.Replace)
                            {
                                // Replace deletes the existing attachment first, and a failed
                                // delete aborts the entire import.
                                AttachmentsResponse deleteResponse = DeleteAttachment(existingId, true);
                                if (deleteResponse.Failed())
                                {
                                    return AttachmentsResponse.Error(deleteResponse.Errors);
                                }
                            }
                            else if (resolution == ConflictResolution.KeepBoth)
                            {
                                // The item takes the last segment of the existing location with
                                // any trailing separator trimmed; for a Move, directory items
                                // under the old relative path get the new prefix, so with item
                                // "a", child "a/b" and new name "c" the child becomes "c/b".
                                string newName = Path.GetFileName(PathUtilities.TrimEndSeparator(existingLocation));
                                if (item.Mode == TransferMode.Move)
                                {
                                    foreach (ImportItem child in request.Items.Where(entry => entry.IsDirectory && entry.RelativePath.StartsWith(item.RelativePath)))
                                    {
                                        child.RelativePath = newName + child.RelativePath.Substring(item.RelativePath.Length);
                                    }
                                }
                                item.RelativePath = newName;
                                item.TargetName = newName;
                            }
                            else
                            {
                                // Skip marks the item and, for a Move, its directory children as
                                // processed, so the loop passes over them later.
                                if (item.Mode == TransferMode.Move)
                                {
                                    foreach (ImportItem child in request.Items.Where(entry => entry.IsDirectory && entry.RelativePath.StartsWith(item.RelativePath)))
                                    {
                                        child.IsProcessed = true;
                                    }
                                }
                                item.IsProcessed = true;
                                continue;
                            }
                        }
                    }
                    // A failed transfer preparation stops the import with an error at this point
                    // in the loop.
                    if (!item.Prepare(this, ImportStage.Transfer))
                    {
                        return AttachmentsResponse.Error(DecodeString("", "\u000BeÝ\u0005\u009F"));
                    }
                    AttachmentType attachmentType;
                    // Copies become internal file or folder attachments, and any other mode
                    // reaching this point becomes an external one.
                    if (item.Mode == TransferMode.Copy)
                    {
                        attachmentType = item.IsDirectory ? AttachmentType.InternalFolder : AttachmentType.InternalFile;
                    }
                    else
                    {
                        attachmentType = item.IsDirectory ? AttachmentType.ExternalFolder : AttachmentType.ExternalFile;
                    }
                    // Each new attachment is placed one below the current minimum position, so
                    // with a minimum of 2.0 it gets 1.0 and sorts first; later items in the same
                    // import therefore sort ahead of earlier ones.
                    double position = AttachmentService.GetMinPosition(CurrentBrain.Id, item.Destination.SourceId, item.Destination.SourceType).Item - 1d;
                    Attachment newAttachment = new Attachment(CurrentBrain.Id, item.Destination.SourceId, item.Destination.SourceType, item.FileName, item.RelativePath, item.Size, item.LastModified, attachmentType, position);
                    AttachmentsResponse addResponse;
                    if (item.Mode == TransferMode.Copy)
                    {
                        // The source stream stays open only for the add call and is disposed
                        // before a temporary source is deleted.
                        using (FileStream stream = File.OpenRead(item.FullPath))
                        {
                            addResponse = AttachmentService.AddAttachment(CurrentBrain.Id, newAttachment, true, request.FileKinds[item.FullPath], stream, item.FullPath);
                        }
                        // A temporary copy source is deleted only after a successful add; a failed
                        // delete is logged and the attachment is kept.
                        if (addResponse.Succeeded() && request.FileKinds[item.FullPath] == FileKind.Temporary)
                        {
                            try
                            {
                                File.Delete(item.FullPath);
                            }
                            catch (Exception ex)
                            {
                                Log.Error(LogMessage.Format(DecodeString("\u008B\u008B\u0089\u008B\u008Agjdrz\u0005IKY$8;?2\nK\u0005\u0011éëëµøÆÆÔÌÖ¨ªô", "") + item.FullPath + DecodeString("¤\u0085", "\u0080Á\u0094ÇóQD") + ex, Array.Empty<object>()), 354);
                            }
                        }
                    }
                    else
                    {
                        addResponse = AttachmentService.AddAttachment(CurrentBrain.Id, newAttachment, true, request.FileKinds[item.FullPath], null, item.FullPath);
                    }
                    if (addResponse.Succeeded())
                    {
                        result.AddRange(addResponse.Data.Attachments);
                    }
                    else
                    {
                        // The first failing add returns its own response immediately, so the
                        // attachments collected in result are not returned.
                        return addResponse;
                    }
                }
                // After the loop, unprocessed non-directory Move items of kind Temporary have
                // their paths removed recursively.
                foreach (ImportItem item in request.Items.Where(entry => entry.Mode == TransferMode.Move && !entry.IsDirectory && !entry.IsProcessed && request.FileKinds[entry.FullPath] == FileKind.Temporary))
                {
                    Directory.Delete(item.FullPath, true);
                }
            }
            // Events are raised only when the request had items; when the first item creates
            // thoughts, each distinct source thought is refreshed once before the Added change is
            // raised with result, which may be empty.
            if (request.Items.Any())
            {
                if (request.Items.First().Destination.CreatesThought)
                {
                    foreach (Guid sourceId in result.Select(attachment => attachment.SourceId).Distinct())
                    {
                        RefreshThought(sourceId);
                    }
                }
                OnAttachmentsChanged(new AttachmentChange
                {
                    Kind = AttachmentChangeKind.Added,
                    Attachments = result
                });
            }
            // The static event fires only on this success path, after the change batch has closed.
            BrainServerBase.AttachmentsImported?.Invoke(this, request);
            return AttachmentsResponse.FromAttachments(result);
        }

        public override OperationResponse RemoveAttachment(Guid attachmentId)
        {
            // Wraps the single id in a list and uses the same bulk delete call as
            // RemoveAttachments.
            return AttachmentService.DeleteAttachments(CurrentBrain.Id, new List<Guid> { attachmentId });
        }

        public override OperationResponse RemoveAttachments(List<Guid> attachmentIds)
        {
            return AttachmentService.DeleteAttachments(CurrentBrain.Id, attachmentIds);
        }

        protected override string GetLocationByKey(string key)
        {
            // Returns null when no attachment matches the key.
            return FindAttachment(key)?.Location;
        }

        public override string GetDefaultLocation(bool create = false)
        {
            bool created;
            // The created flag from GetDefaultAttachment is discarded; the result is null when no
            // default attachment is returned.
            return GetDefaultAttachment(create, out created)?.Location;
        }

        protected override void UpdatePreviewAttachment(bool force)
        {
            Attachment preview = null;
            if (ActiveView.ActiveThoughtId.HasValue)
            {
                AttachmentsResponse response = AttachmentService.LoadAttachments(CurrentBrain.Id, ActiveView.ActiveThoughtId.Value, Attachment.SourceKind.Thought);
                if (response.Succeeded())
                {
                    // Picks the active thought's attachment whose name has the decoded prefix;
                    // SingleOrDefault throws if several attachments match.
                    preview = response.Data.Attachments.SingleOrDefault(attachment => attachment.Name.StartsWith(DecodeString("", "")));
                }
            }
            if (preview != null)
            {
                // The non-short-circuit | evaluates both sides; the preview is replaced when a
                // different instance was found or when forced, and stays unchanged when the same
                // instance is found without force.
                if (!ReferenceEquals(preview, PreviewAttachment) | force)
                {
                    PreviewAttachment = preview;
                    return;
                }
            }
            else if (PreviewAttachment != null)
            {
                // Clears the preview when there is no active thought, the load failed, or no
                // attachment matched.
                PreviewAttachment = null;
            }
        }

        protected override string GetLocationById(Guid attachmentId)
        {
            return FindAttachment(attachmentId)?.Location;
        }

        public AttachmentsResponse DownloadAttachment(string targetPath, Guid attachmentId)
        {
            // Delegates to the three-argument overload, always passing true.
            return DownloadAttachment(targetPath, attachmentId, true);
        }

        /// <summary>
        /// Created once at type initialization and shared by all instances; the logger name is the
        /// decoded literal.
        /// </summary>
        protected static readonly ILogger Log = LogManager.GetLogger(DecodeString("ÚýùáØÐÑÑè\u008E¸²\u0087\u0087\u0084Ù¨sawzLkBVW+\u000F<4\u0015\r\u0017\u0002", "_?o\u0080\u000EF×"));
    }
}
