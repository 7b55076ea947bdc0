/*
 * Attaches files, folders and web links dropped onto the editor to thoughts or links in the
 * current brain. The method checks the session's attach permission and probes each existing file
 * for readability. Then, under a busy indicator, it reports drop issues and walks the items with
 * top-level folders first. Link-mode items and web links become new thoughts through
 * CreateThoughtFromItem. Other items pass conflict handling against stored attachments and are
 * saved through AttachmentStore.Add, and a Move also carries over timestamps and deletes the
 * source. The method changes items' Skipped, Name and DisplayPath as it goes, so FilesAttached
 * handlers see the changed request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Results;

namespace WelreLio.Client {
    public partial class BrainEditor {
        /// <summary>
        /// Passes text and key to EncodedStringTable.Decode; every title, message and failure text
        /// in this method goes through it.
        /// </summary>
        private static string Unscramble(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns a failure at the first hard error without undoing earlier work: attachments
        /// stored before that point remain, and no change notice or FilesAttached event is raised
        /// for them.
        /// </summary>
        private AttachResult AttachDroppedFiles(FileDrop.Request request) {
            List<NewAttachment> added;
            BrainPermissions permissions = Session.Permissions;
            // Without attach permission, a drop of exactly one item onto a link owner is still let
            // through. Otherwise any file or folder blocks the whole drop, while web links alone
            // pass: two web links dropped on a thought count zero files and folders.
            if (!permissions.CanAttachFiles) {
                if (!(request.Items.Count == 1 && request.Items.Single().Target.OwnerKind == NewAttachment.OwnerType.Link)) {
                    if (request.Items.Count(item => item.Kind == ItemKind.File || item.Kind == ItemKind.Folder) > 0) {
                        Dialogs.ShowMessage(Texts.Get(Unscramble("³\u008EanW}ISGZRm\u001F!?-\u0007\t\u0011/íÙâø", ""), 0, false), Texts.Get(Unscramble("Ql@Iv^(<&93J-\u001B\u0015åÆúáýÀÂÜÝÑ²¾\u0090²\u0091\u0088\u0092\u009B\u009Bb", "·Þò\u008DuQ\u0080s-û"), 0, false));
                        return Result<AttachResult>.Failure(new string[] { Unscramble("[MGW\u0019!3:4?\u000B\u0007\u0014\u0016\u000Bõ\u00ADõéÇ\u0089ÔÞÍ¤®¿¿\u0085", "J¢gÈ\u0012Û1|$9") });
                    }
                }
            }
            // Opening and at once disposing each existing file checks it can be read before
            // anything is stored. An IOException aborts the whole drop, and other exception types
            // are not caught here. Folders and missing files are not probed.
            foreach (FileDrop.Item item in request.Items.Where(item => item.Kind == ItemKind.File)) {
                try {
                    if (item.Exists) {
                        File.OpenRead(item.FullPath).Dispose();
                    }
                } catch (IOException) {
                    Dialogs.ShowMessage(Texts.Get(Unscramble("\u0084º½¹¯Ê®\u0080\u008BnzNu~AXAP. \u0008<0\u0006", ""), 0, false), Texts.Get(Unscramble("", "\u007FÏ:>^FBp"), 1, false), new string[] { Texts.Get(Unscramble("`\\DCQ+b\u001C\u0011", "¥÷«Øý?\u0005¶"), 0, false) });
                    Log.Warning(WelreLio.Sys.Text.Formatter.Format(Unscramble("HG/SeGNBM)( u+\u000B\u0003\u001D\u001D_òÿíòÌÎ\u0090ÃÑå¾¶»\u0085È\u0089\u0084\u0092h,", "W6µ½Å\u0016}àcFó5áf") + item.FullPath, Array.Empty<object>()), 2807);
                    return Result<AttachResult>.Failure(new string[] { Unscramble("ÍÄ²ÜØÄËÅÈª¥¿ø¨\u008E\u0084\u0098\u009E#~cavHJ\u0014O-i\"2?\u0001L\u0015\u0008îå¯", "") + item.FullPath });
                }
            }
            added = new List<NewAttachment>();
            // Everything up to the folder deletions runs while the busy indicator is active; the
            // early returns inside dispose it.
            using (BusyIndicator.Begin(null)) {
                // Excluded items give a blocking message when nothing usable remains, and
                // otherwise a non-blocking notification placed bottom right.
                if (request.Issues.Contains(DropIssue.ItemsExcluded)) {
                    if (!request.HasUsableItems) {
                        Dialogs.ShowMessage(Texts.Get(Unscramble("\u0003?&4\u0010G5\u0005\u000CêþÇóÕÄÊ", "Å+qã\u001F"), 0, false), Texts.Get(Unscramble("eU\\ZNm\u000C84:#\u0015\u0017\u001EçíõóÓÄÔÿß¯¯»¾", ""), 0, false));
                    } else {
                        Notification notification = Notification.Create(Texts.Get(Unscramble("¬\u0082\u0085\u0091t#AiNlHT[ (6>,\t\u0017:\u0018êìæñ", "W\u0003ANù®hâô\u00982"), 0, false), NotificationDuration, Notification.Placement.BottomRight, NotificationLevel.Information);
                        Dialogs.ShowNotification(notification);
                    }
                }
                if (request.Issues.Contains(DropIssue.ItemsIgnored)) {
                    Dialogs.ShowMessage(Texts.Get(Unscramble("\u00A0\u009E\u0081\u0095p'UelJ^rY\"-<%4\n\u000C4\u0010ìâ", "¢þæ]wR6Ê\r\u0017"), 0, false), Texts.Get(Unscramble("", "3}x×[ù¼ì½"), 1, false));
                }
                if (request.Issues.Contains(DropIssue.ItemsMissing)) {
                    // Collects the display path of each dropped file or folder that no longer
                    // exists, each followed by a separator, and appends the list to the message
                    // body.
                    var missing = new System.Text.StringBuilder();
                    foreach (FileDrop.Item item in request.Items.Where(item => item.Kind == ItemKind.File || item.Kind == ItemKind.Folder)) {
                        if (!item.Exists) {
                            missing.Append(item.DisplayPath + Unscramble("´", "¼¼ìX\\Ëó¹Ç<\u000C"));
                        }
                    }
                    Dialogs.ShowMessage(Texts.Get(Unscramble("", "ù5K¦\u0013òY9\u0085"), 0, false), Texts.Get(Unscramble("îÀË¯µà\u0093µ\u008F\u008F·\u0097lckgRBGTKz>.1>\u0006$\u0011\u000F", ""), 0, new string[] { 150.ToString() }) + Unscramble("3J", "") + missing.ToString());
                }
                // After the issues are reported, a drop with no usable items fails here, before
                // any attachment is created.
                if (!request.HasUsableItems) {
                    return Result<AttachResult>.Failure(new string[] { Unscramble("ßÇÛ·\u00AD§³\u008E\u0086¨\u0084\u0092p|=Y@FlYS0\"<,\u0005G\u0019\u0014\u000F£ìðôìÃ", "Ö\u0013\u0015±µR1S3") });
                }
                // Ordering by a bool with OrderByDescending puts true first, so top-level folders
                // come before everything else. The ordering is stable, so each group keeps its
                // drop order: [file a, folder F, F/x] becomes [F, a, F/x]. This lets a folder's
                // KeepBoth rename or Skip rewrite its nested children before they are reached.
                foreach (FileDrop.Item item in request.Items.OrderByDescending(item => !item.IsNested && item.Kind == ItemKind.Folder)) {
                    if (item.Skipped) {
                        continue;
                    }
                    // Each item reaching here must have a transfer mode keyed by its FullPath; a
                    // missing entry throws rather than returning a failure.
                    if (!request.Modes.ContainsKey(item.FullPath)) {
                        throw new Exception(Unscramble("\u0013-\u0014\u0006\r\u001D\u0011æäåÜöÕÝÛÈ«½¹¸°¡\u0085\u0090\u008E\"`c7sL_@S//o=8\u001DK", ";{ZA6»û\u0092") + item.FullPath);
                    }
                    if (item.Kind == ItemKind.WebLink || request.Modes[item.FullPath] == TransferMode.Link) {
                        Guid ownerId;
                        // With CreateThought the new thought goes under the target's parent;
                        // otherwise the target itself owns it.
                        if (item.Target.CreateThought) {
                            ownerId = item.Target.ParentId;
                        } else {
                            ownerId = item.Target.Id;
                        }
                        AttachResult created = CreateThoughtFromItem(item.Name, item.FullPath, item.Target.OwnerKind, ownerId, item.Kind, item.Target.CreateThought, request.ThoughtOptions, item.DropPoint);
                        // Activating and refreshing the new thought, then reactivating the
                        // previously active one, refreshes the new thought's cache while leaving
                        // the selection where it was.
                        if (created.Succeeded()) {
                            Guid? activeId = Selection.GetActiveThoughtId();
                            added.AddRange(created.Data.Attachments);
                            Selection.Activate(created.Data.Attachments[0].SourceId);
                            ThoughtCache.Refresh(created.Data.Attachments[0].SourceId);
                            if (activeId.HasValue) {
                                Selection.Activate(activeId.Value);
                                ThoughtCache.Refresh(activeId.Value);
                            }
                            View.Invalidate(true);
                        } else {
                            // A failed thought creation only marks the item Skipped and moves on,
                            // unlike the other failures, which end the method.
                            item.Skipped = true;
                        }
                    } else {
                        AttachmentType type;
                        double position;
                        NewAttachment attachment;
                        AttachResult result;
                        // Conflicts are checked only for top-level items attached straight to an
                        // existing target; nested items and items that create a thought skip the
                        // lookup.
                        if (!item.IsNested && !item.Target.CreateThought && request.Modes[item.FullPath] != TransferMode.Link) {
                            ValueResult<List<StoredAttachment>> existingAttachments = GetAttachments(item.Target.Id, item.Target.OwnerKind, false, false);
                            if (existingAttachments.Failed()) {
                                return Result<AttachResult>.Failure(existingAttachments.Errors);
                            }
                            // A conflict is a file or folder attachment whose Location matches the
                            // item's when both are lower-cased. SingleOrDefault throws if more
                            // than one stored attachment matches.
                            StoredAttachment existing = existingAttachments.Item.SingleOrDefault(stored => (stored.Type == AttachmentType.File || stored.Type == AttachmentType.Folder) && stored.Location.ToLower() == item.Location.ToLower());
                            if (existing != null) {
                                ConflictAction action = request.OnConflict;
                                if (action == ConflictAction.Ask) {
                                    string title = Texts.Get(Unscramble("", "O\u0094çWðxë·ý"), 0, false);
                                    string message = Texts.Get(Unscramble("ÛÏÌØÔ¥ç\u0096¾²\u0080©\u008B\u0093q}SxpC@ZY5f\u001B3%\u0010", "\u0082ZuM¶\u0099£Ê"), new string[] { item.Name });
                                    string replaceOption = Texts.Get(Unscramble("\u007F+(<89K*\u001A\u0016äÍ÷ÿîÐèÝ×¦«§¶¨Í¸\u0094\u0088lfmp", "àÆ\u00A0òÆgÀ"), 0, false);
                                    string skipOption = Texts.Get(Unscramble("", "\u0006¦îôMGt|n&"), 0, false);
                                    string renameOption = Texts.Get(Unscramble("±\u0095eg}~\u000EaGYY\u000628++%\u0002\u001A\u001Dîàóã°îÉÖÊ\u0083§»¾", "Rù½ëå°{|Ü\t\u0001"), 0, false);
                                    // The options are skip, rename and replace. Any return value
                                    // other than the replace or rename text becomes Skip.
                                    string choice = Dialogs.Choose(title, message, new string[] { skipOption, renameOption, replaceOption });
                                    if (choice == replaceOption) {
                                        action = ConflictAction.Replace;
                                    } else if (choice == renameOption) {
                                        action = ConflictAction.KeepBoth;
                                    } else {
                                        action = ConflictAction.Skip;
                                    }
                                }
                                if (action == ConflictAction.Replace) {
                                    // Replace deletes the existing attachment before the new one
                                    // is added; if the delete fails, the drop stops.
                                    AttachResult deleted = DeleteAttachment(existing.Id, true);
                                    if (deleted.Failed()) {
                                        return Result<AttachResult>.Failure(deleted.Errors);
                                    }
                                } else if (action == ConflictAction.KeepBoth) {
                                    // KeepBoth takes only the file name of the unique path built
                                    // from the existing stored file. Nested children swap their
                                    // prefix: with folder "Docs", new name N and a child
                                    // "Docs/a.txt", the child becomes N + "/a.txt".
                                    string newName = Path.GetFileName(WelreLio.Core.IO.PathHelper.GetUniquePath(existing.FilePath));
                                    if (item.Kind == ItemKind.Folder) {
                                        foreach (FileDrop.Item child in request.Items.Where(child => child.IsNested && child.DisplayPath.StartsWith(item.DisplayPath))) {
                                            child.DisplayPath = newName + child.DisplayPath.Substring(item.DisplayPath.Length);
                                        }
                                    }
                                    item.DisplayPath = newName;
                                    item.Name = newName;
                                } else {
                                    // Skip also marks the folder's nested children Skipped so
                                    // later iterations pass over them. The skipped folder is then
                                    // left out of the Move deletion below.
                                    if (item.Kind == ItemKind.Folder) {
                                        foreach (FileDrop.Item child in request.Items.Where(child => child.IsNested && child.DisplayPath.StartsWith(item.DisplayPath))) {
                                            child.Skipped = true;
                                        }
                                    }
                                    item.Skipped = true;
                                    continue;
                                }
                            }
                        }
                        // Any item failing the full attach check aborts the whole drop, not just
                        // that item.
                        if (!item.CanAttach(this, AttachCheck.Full)) {
                            return Result<AttachResult>.Failure(new string[] { Unscramble("hM#=5)\u0007-\u0015\u0004\nìâòîÈÇÁ\u0096Û¥¢¾¼\u0084", "") });
                        }
                        // The type comes from kind and nesting. Any kind other than File lands in
                        // a folder type, and web links never reach this branch.
                        if (item.Kind == ItemKind.File) {
                            if (item.IsNested) {
                                type = AttachmentType.FileInFolder;
                            } else {
                                type = AttachmentType.File;
                            }
                        } else if (item.IsNested) {
                            type = AttachmentType.FolderInFolder;
                        } else {
                            type = AttachmentType.Folder;
                        }
                        // Subtracting one from the target's current first position places the new
                        // attachment before the existing ones: a first position of 0 gives -1.
                        position = AttachmentStore.GetFirstPosition(Session.BrainId, item.Target.Id, item.Target.OwnerKind).Item - 1d;
                        attachment = new NewAttachment(Session.BrainId, item.Target.Id, item.Target.OwnerKind, item.Location, item.DisplayPath, item.Extension, new DateTime?(item.ModifiedTime), type, position);
                        if (item.Kind == ItemKind.File) {
                            // The source stream is disposed before its timestamps are read and its
                            // deletion is tried.
                            using (FileStream stream = File.OpenRead(item.FullPath)) {
                                result = AttachmentStore.Add(Session.BrainId, attachment, true, request.Modes[item.FullPath], stream, item.FullPath);
                            }
                            // On a successful Move, the stored copy takes the source's creation,
                            // write and access times before the source is deleted.
                            if (result.Succeeded() && request.Modes[item.FullPath] == TransferMode.Move) {
                                string storedPath = FileStore.Paths.GetAttachmentPath(attachment);
                                File.SetCreationTime(storedPath, File.GetCreationTime(item.FullPath));
                                File.SetLastWriteTime(storedPath, File.GetLastWriteTime(item.FullPath));
                                File.SetLastAccessTime(storedPath, File.GetLastAccessTime(item.FullPath));
                                try {
                                    File.Delete(item.FullPath);
                                } catch (Exception ex) {
                                    if (File.Exists(item.FullPath)) {
                                        Dialogs.ShowMessage(Texts.Get(Unscramble("\u0087»¢¸¬Ë»\u0092\u0088l`~pJLX__", ""), 0, false), Texts.Get(Unscramble("", "\u0013è\u0005ÒÓÅÞ"), 0, false));
                                    }
                                    Log.Error(WelreLio.Sys.Text.Formatter.Format(Unscramble("°\u0082\u0096\u0082rlsc{A\u000CVB\"-?\"4\u000B\u0005R\u000Eèîâð¼ÇÏÝÝË¯£³û", "ÌQ:\u008D") + item.FullPath + Unscramble(",=", "") + string.Format("{0}", ex), Array.Empty<object>()), 3005);
                                }
                                // The attachment panel reloads only this source, and only when a
                                // view and its panel exist.
                                if (View != null && View.AttachmentPanel != null) {
                                    HashSet<Guid> sourceIds = new HashSet<Guid>();
                                    sourceIds.Add(attachment.SourceId);
                                    View.AttachmentPanel.Reload(false, sourceIds);
                                }
                            }
                        } else {
                            // Folders are added with no content stream; only their path is passed.
                            result = AttachmentStore.Add(Session.BrainId, attachment, true, request.Modes[item.FullPath], null, item.FullPath);
                        }
                        if (result.Succeeded()) {
                            added.AddRange(result.Data.Attachments);
                        } else {
                            // A failed add returns its own result at once, ending the drop.
                            return result;
                        }
                    }
                }
                // Top-level Move folders that were not skipped are deleted recursively only after
                // all items succeeded. Exceptions from Directory.Delete propagate.
                foreach (FileDrop.Item folder in request.Items.Where(item => item.Kind == ItemKind.Folder && !item.IsNested && !item.Skipped && request.Modes[item.FullPath] == TransferMode.Move)) {
                    Directory.Delete(folder.FullPath, true);
                }
            }
            // Whether thoughts are updated depends only on the first item's CreateThought. Each
            // distinct SourceId among the added attachments is updated once.
            if (request.Items.Count > 0) {
                if (request.Items.First().Target.CreateThought) {
                    foreach (Guid sourceId in added.Select(attachment => attachment.SourceId).Distinct()) {
                        UpdateThought(sourceId);
                    }
                }
                // The notice is raised whenever the request had items, even if nothing was added.
                RaiseChange(new ChangeNotice { Kind = ChangeKind.AttachmentsAdded, Attachments = added });
            }
            // Handlers receive the request after its items' Skipped, Name and DisplayPath were
            // changed above.
            FilesAttached?.Invoke(this, request);
            return AttachResult.Success(added);
        }
    }
}
