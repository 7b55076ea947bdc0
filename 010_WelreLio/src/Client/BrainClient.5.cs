/*
 * Imports a batch of local files, folders and links as attachments. It refuses unsupported link
 * targets and unreadable files, then reports the batch's conflict, blocked and missing-file
 * issues. Items are then processed with top-level folders first: link items go through AttachPath,
 * and the rest go through a duplicate-name check, a permission check and AttachmentStore.Upload.
 * In move mode, source files and top-level folders are deleted once stored. Successful runs
 * finalize temporary targets, raise an AttachmentsAdded change and the TransferCompleted event,
 * and return every attachment added.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Data;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System.Security.Principal;
using System.Security.Cryptography;
using Microsoft.Data.Sqlite;
using System.Runtime.InteropServices;
using SkiaSharp;

namespace WelreLio.Client
{
    public partial class BrainClient
    {
        /// <summary>
        /// Forwards the text and key to EncodedStringTable.Decode; every literal below is passed
        /// through it.
        /// </summary>
        private static string DecodeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns a failed FileResponse at the first blocking problem, or a response built from
        /// all attachments added. Item state (Skipped, RelativePath, Title) is changed in place
        /// while the batch is walked, so later items see earlier decisions.
        /// </summary>
        private WelreLio.Core.Api.FileResponse ImportItems(FileTransfer.Batch batch)
        {
            List<WelreLio.Core.Model.Attachment> addedAttachments;
            // The link-target refusal below only applies when the brain lacks
            // FileAttachmentsOnLinks.
            WelreLio.Core.BrainCapabilities capabilities = Brain.Capabilities;
            if (!capabilities.FileAttachmentsOnLinks)
            {
                // Only a batch of exactly one item whose target parent is a link is checked here;
                // batches with more items skip this refusal.
                if ((batch.Items.Count == 1) && (batch.Items.Single().Target.ParentKind == WelreLio.Core.Model.Attachment.ParentKind.Link))
                {
                    if (batch.Items.Where((x) => x.Kind == WelreLio.Core.Model.SourceKind.File || x.Kind == WelreLio.Core.Model.SourceKind.Folder).Count() > 0)
                    {
                        Ui.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "£.\u0016oõ$"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("áÜÐÙ\u0086®¸¬¶\u0089\u0083Ú½jftYkRLWS/,>#-!\u0005\0\u001Bãäêò", "«f\u009Cø;b4"), 0, false));
                        return WelreLio.Core.Api.FileResponse.Fail(new string[] { DecodeString("", "\u0092?±D§Ö\u008A;") });
                    }
                }
            }
            // Checks each existing file for readability up front, so a locked file aborts the
            // import before anything is uploaded. Files that do not exist are left for the
            // MissingFiles report further down.
            foreach (FileTransfer.Item item in batch.Items.Where((x) => x.Kind == WelreLio.Core.Model.SourceKind.File))
            {
                try
                {
                    if (item.Exists)
                    {
                        // Opening and immediately disposing the stream is the whole test; only an
                        // IOException is treated as "cannot read".
                        File.OpenRead(item.Path).Dispose();
                    }
                }
                catch (IOException)
                {
                    Ui.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ø¶¹½«Î¢\u009C\u0087\u0093vJqzET]\\R$\u000C84:", "ò\u000CÁü+"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "Í\u0095EUá'Öm"), 1, false), new string[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÅûáèÌÄ\u009F÷ô", "Á\u001EH_ã=Òv"), 0, false) });
                    Log.Warning(WelreLio.Sys.Text.Formatter.Format(DecodeString("¤»ÛFrr}oRD[Ub>8>2\0L\u0007\u0008øááñ½ÐÄ\u0092Ë¥¦ªõº\u0091\u0085\u009CØ", "") + item.Path, Array.Empty<object>()), 2807);
                    return WelreLio.Core.Api.FileResponse.Fail(new string[] { DecodeString("Wj\u000CvB\"-?\"4\u000B\u0005R\u000Eèîâð¼×ØÈÑÑ¡í\u00A0´Â\u009B\u0095\u0096\u009A&kftO\t", "") + item.Path });
                }
            }
            // Collects the attachments from every successful AttachPath or Upload call; this list
            // feeds FinalizeTemporaryItem, the change event and the returned response.
            addedAttachments = new List<WelreLio.Core.Model.Attachment>();
            // The busy scope is disposed on every exit from this block, including the early
            // returns inside it.
            using (BusyScope.Begin(null))
            {
                // A conflict on its own does not stop the import. When the batch can proceed, the
                // user is offered a merge through MergeHandler and the loop still runs.
                if (batch.Issues.Contains(TransferIssue.Conflict))
                {
                    if (!batch.CanProceed)
                    {
                        Ui.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString(">ðûÿå°àÞÁÕ³\u009C¦¢±\u0081", ""), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "X\u0014\u0016¹"), 0, false));
                    }
                    else
                    {
                        var mergeAsk = WelreLio.Core.Notification.Create(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "ñ\u0015bð;Í¸IÓ;¡"), 0, false), MergeHandler, WelreLio.Core.Notification.Severity.Danger, WelreLio.Core.NotificationButtons.Default);
                        Ui.ShowNotification(mergeAsk);
                    }
                }
                // Blocked and missing-file issues only produce messages here; whether the import
                // stops is decided by CanProceed below.
                if (batch.Issues.Contains(TransferIssue.Blocked))
                {
                    Ui.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "\u00177BæMâ"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u000F#*0\u0014C1\tðæâÖýÆÉÀÉ¨¦¨\u0090´\u0088\u008E", "\u008Açpg>QK"), 1, false));
                }
                if (batch.Issues.Contains(TransferIssue.MissingFiles))
                {
                    StringBuilder missingFilesString = new StringBuilder();
                    // Lists the RelativePath of every file or folder item that no longer exists,
                    // one entry per missing item, appended after the localized header.
                    foreach (FileTransfer.Item missing in batch.Items.Where((x) => x.Kind == WelreLio.Core.Model.SourceKind.File || x.Kind == WelreLio.Core.Model.SourceKind.Folder))
                    {
                        if (!missing.Exists)
                        {
                            missingFilesString.Append(missing.RelativePath + DecodeString("Ã", "&P\u0093¿³íÝ"));
                        }
                    }
                    Ui.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "%\u0089F\u0012iL"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString(" \u001E\u0001\u0015ó¦ÉÿñÁíÝÕ¤¢¼\u009B½\u008E\u008F\u0082½xdkpxnKI", "q\u00044»¿ïW\u000BÄö"), 0, new string[] { 150.ToString() }) + DecodeString("ÅÜ", "¼Ä\u0089ÄÔr") + missingFilesString.ToString());
                }
                // Checked after all issue messages have been shown, so the user sees every reason
                // before the failure is returned.
                if (!batch.CanProceed)
                {
                    return WelreLio.Core.Api.FileResponse.Fail(new string[] { DecodeString("®¸ª¤¼\u0090\u0082\u009D\u0097Fz`cm\nhSW\u0003( !5\r\u001F\u0014X\u0008çþ´ýÃÅÃÒ", "") });
                }
                // OrderByDescending on a bool puts true before false, so top-level folders come
                // first and everything else follows. OrderBy is stable, so the others keep their
                // batch order. For example, [a.txt, Docs, Docs/b.txt] becomes [Docs, a.txt,
                // Docs/b.txt]. This way a folder's rename or skip decision is applied to its
                // children before they are reached.
                IEnumerator<FileTransfer.Item> enumerator = batch.Items.OrderByDescending((x) => !x.IsChild && x.Kind == WelreLio.Core.Model.SourceKind.Folder).GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        FileTransfer.Item current = enumerator.Current;
                        // Items marked Skipped by a duplicate decision on their parent folder, or
                        // by an earlier failed link, are passed over here.
                        if (!current.Skipped)
                        {
                            // Every item that is processed must have a transfer mode keyed by its
                            // Path; a missing entry aborts the whole import with an exception.
                            if (!batch.Modes.ContainsKey(current.Path))
                            {
                                throw new Exception(DecodeString("!\u0013\u001A\u0014\u001FëçôöëâÄÇË\u00ADº¹£·\u008A\u0082·\u0093a}0~m\u0005AZI2!!1}\u000F\u000E\u000BY", "·\u000C\u000F\u008DVFTx") + current.Path);
                            }
                            // Link items, and any item whose mode is Link, are attached by
                            // reference through AttachPath instead of being uploaded.
                            if ((current.Kind == WelreLio.Core.Model.SourceKind.Link) || (batch.Modes[current.Path] == WelreLio.Core.Model.TransferMode.Link))
                            {
                                // Temporary targets are addressed by their TemporaryId, permanent
                                // ones by OwnerId.
                                Guid dest = current.Target.IsTemporary ? current.Target.TemporaryId : current.Target.OwnerId;
                                WelreLio.Core.Api.FileResponse fileResp = AttachPath(current.Title, current.Path, current.Target.ParentKind, dest, current.Kind, current.Target.IsTemporary, batch.Options, current.Description);
                                if (fileResp.IsSuccess())
                                {
                                    // After a successful attach, the cache and index entries for
                                    // the source of the first returned attachment are invalidated
                                    // and refreshed. If a current folder is known, that folder is
                                    // refreshed too, and a sync is then requested.
                                    Guid? folderId = ThoughtCache.CurrentFolderId();
                                    addedAttachments.AddRange(fileResp.Data.Attachments);
                                    ThoughtCache.Invalidate(fileResp.Data.Attachments[0].SourceId);
                                    AttachmentIndex.Refresh(fileResp.Data.Attachments[0].SourceId);
                                    if (folderId.HasValue)
                                    {
                                        ThoughtCache.Invalidate(folderId.Value);
                                        AttachmentIndex.Refresh(folderId.Value);
                                    }
                                    Sync.RequestSync(true);
                                }
                                else
                                {
                                    // A failed link attach does not end the import; the item is
                                    // only marked Skipped and the loop moves on.
                                    current.Skipped = true;
                                }
                            }
                            else
                            {
                                WelreLio.Core.Model.AttachmentType attachmentType;
                                double position;
                                WelreLio.Core.Model.Attachment attachment;
                                WelreLio.Core.Api.FileResponse resp;
                                // The duplicate-name check runs only for top-level items on
                                // permanent targets; children and temporary targets go straight to
                                // the permission check.
                                if (!current.IsChild && !current.Target.IsTemporary && batch.Modes[current.Path] != WelreLio.Core.Model.TransferMode.Link)
                                {
                                    // The target's current attachments are fetched; an error in
                                    // fetching them ends the import with those errors.
                                    WelreLio.Core.Api.ItemResponse<List<WelreLio.Core.AttachmentInfo>> existingAttachments = GetAttachments(current.Target.OwnerId, current.Target.ParentKind, false, false);
                                    if (existingAttachments.HasErrors())
                                    {
                                        return WelreLio.Core.Api.FileResponse.Fail(existingAttachments.Errors);
                                    }
                                    // Names are compared after ToLower, so "Report.PDF" matches
                                    // "report.pdf". SingleOrDefault throws if more than one file
                                    // or folder attachment matches.
                                    WelreLio.Core.AttachmentInfo dest = existingAttachments.Item.SingleOrDefault((x) => (x.Type == WelreLio.Core.Model.AttachmentType.File || x.Type == WelreLio.Core.Model.AttachmentType.Folder) && x.Name.ToLower() == current.FileName.ToLower());
                                    if (dest != null)
                                    {
                                        DuplicateAction duplicateAction = batch.OnDuplicate;
                                        // With Ask, the user picks one of three localized answers.
                                        // Any answer other than the two rename choices, including
                                        // a dismissed dialog, becomes Skip.
                                        if (duplicateAction == DuplicateAction.Ask)
                                        {
                                            string title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0084®¯¹³\u0084Ä·\u0091lbKmuP^rWQ !=8\u0016G$\u001E\néé", ""), 0, false);
                                            string question = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("[OLXT%g\u0016>2\0)\u000B\u0013òüÌùóÂÇÛÚ´é\u009A°¤\u0097", ""), new string[] { current.Title });
                                            string skip = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("þ¨©£¹ºÊ\u00AD\u009B\u0095dMw\u007FnPh]W&+'6(M9\u0005\u0017\u000F", "\u0087:\u0013å."), 0, false);
                                            string renameNew = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("´\u009E\u009Fjbs5d@\\R{=% .\"\u0007\u0001\u0010\u0011íèæ·ëÂËÅþ¬¾¹", "\u0086}ä\u0008¶"), 0, false);
                                            string renameExisting = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("9íêþöÇ\u0089èÜÐ¦\u008F©±¬\u0092®\u009B\u0095efx{k\u0008\u007FQK.(32", "\u00895Rl¬[®J"), 0, false);
                                            string dialogChoice = Ui.Ask(title, question, new[] { skip, renameNew, renameExisting });
                                            if (dialogChoice == renameExisting)
                                            {
                                                duplicateAction = DuplicateAction.RenameExisting;
                                            }
                                            else if (dialogChoice == renameNew)
                                            {
                                                duplicateAction = DuplicateAction.RenameNew;
                                            }
                                            else
                                            {
                                                duplicateAction = DuplicateAction.Skip;
                                            }
                                        }
                                        if (duplicateAction == DuplicateAction.RenameExisting)
                                        {
                                            // The existing attachment is renamed out of the way,
                                            // and the new item then uploads under its own name; a
                                            // rename error ends the import.
                                            WelreLio.Core.Api.FileResponse renameResp = RenameAttachment(dest.Id, true);
                                            if (renameResp.HasErrors())
                                            {
                                                return WelreLio.Core.Api.FileResponse.Fail(renameResp.Errors);
                                            }
                                        }
                                        else if (duplicateAction == DuplicateAction.RenameNew)
                                        {
                                            // The new item takes the file name of an available
                                            // path derived from the existing attachment's
                                            // location.
                                            string newName = Path.GetFileName(WelreLio.Core.Storage.FileNames.GetAvailablePath(dest.Location));
                                            if (current.Kind == WelreLio.Core.Model.SourceKind.Folder)
                                            {
                                                // Child paths are rewritten by swapping the folder
                                                // prefix. For example, with the folder "Docs" and a
                                                // new name "Docs2", the child "Docs/b.txt" becomes
                                                // "Docs2/b.txt" before it is reached later in the
                                                // loop.
                                                foreach (FileTransfer.Item child in batch.Items.Where((x) => x.IsChild && x.RelativePath.StartsWith(current.RelativePath)))
                                                {
                                                    child.RelativePath = newName + child.RelativePath.Substring(current.RelativePath.Length);
                                                }
                                            }
                                            current.RelativePath = newName;
                                            current.Title = newName;
                                        }
                                        else
                                        {
                                            // Skipping a folder also marks every child whose
                                            // RelativePath starts with the folder's, so none of
                                            // them are uploaded.
                                            if (current.Kind == WelreLio.Core.Model.SourceKind.Folder)
                                            {
                                                foreach (FileTransfer.Item child in batch.Items.Where((x) => x.IsChild && x.RelativePath.StartsWith(current.RelativePath)))
                                                {
                                                    child.Skipped = true;
                                                }
                                            }
                                            current.Skipped = true;
                                            continue;
                                        }
                                    }
                                }
                                // Any item that fails IsAllowed under UploadPolicy.Default stops
                                // the whole import with a failure, even if earlier items were
                                // already stored.
                                if (!current.IsAllowed(this, UploadPolicy.Default))
                                {
                                    return WelreLio.Core.Api.FileResponse.Fail(new string[] { DecodeString("", "í]¹H\u0017]\u00A0\u001F") });
                                }
                                // Files map to File or NestedFile, and non-file items map to
                                // Folder or NestedFolder, depending on IsChild.
                                if (current.Kind == WelreLio.Core.Model.SourceKind.File)
                                {
                                    if (current.IsChild)
                                    {
                                        attachmentType = WelreLio.Core.Model.AttachmentType.NestedFile;
                                    }
                                    else
                                    {
                                        attachmentType = WelreLio.Core.Model.AttachmentType.File;
                                    }
                                }
                                else if (current.IsChild)
                                {
                                    attachmentType = WelreLio.Core.Model.AttachmentType.NestedFolder;
                                }
                                else
                                {
                                    attachmentType = WelreLio.Core.Model.AttachmentType.Folder;
                                }
                                // Each new attachment gets a position one below the current lowest
                                // for the target, queried again per item. For example, a lowest
                                // position of 3.0 gives 2.0, and the next item then gets 1.0.
                                position = AttachmentStore.GetLowestPosition(Brain.Id, current.Target.OwnerId, current.Target.ParentKind).Item - 1d;
                                attachment = new WelreLio.Core.Model.Attachment(Brain.Id, current.Target.OwnerId, current.Target.ParentKind, current.FileName, current.RelativePath, current.Extension, current.Modified, attachmentType, position);
                                if (current.Kind == WelreLio.Core.Model.SourceKind.File)
                                {
                                    // The stream is closed as soon as the upload returns, before
                                    // the source file is deleted below.
                                    using (FileStream file = File.OpenRead(current.Path))
                                    {
                                        resp = AttachmentStore.Upload(Brain.Id, attachment, true, batch.Modes[current.Path], file, current.Path);
                                    }
                                    // For moves, the stored copy takes the source's creation,
                                    // write and access times, and the source file is then deleted.
                                    if (resp.IsSuccess() && batch.Modes[current.Path] == WelreLio.Core.Model.TransferMode.Move)
                                    {
                                        string destPath = FileStorage.Current.GetLocalPath(attachment);

                                        File.SetCreationTime(destPath, File.GetCreationTime(current.Path));
                                        File.SetLastWriteTime(destPath, File.GetLastWriteTime(current.Path));
                                        File.SetLastAccessTime(destPath, File.GetLastAccessTime(current.Path));

                                        try
                                        {
                                            File.Delete(current.Path);
                                        }
                                        catch (Exception ex)
                                        {
                                            // A delete failure is always logged; the user is only
                                            // told when the source file is still present.
                                            if (File.Exists(current.Path))
                                            {
                                                Ui.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ü²µ¡§ò´\u008B\u0083\u0096iiiAuWFT", "aa\u008Fgdì"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÁùàöÒ\u0089íÚÌª¯µ\u0091±\u0095\u0099\u0091\u009AgEwUpPHP}+%5\u001A?\u001C\u000E\u00166îëäóù", "µe-<òä\u00131"), 0, false));
                                            }
                                            Log.Error(WelreLio.Sys.Text.Formatter.Format(DecodeString("3\u0003\u0011\u0003òìóãûÁ\u008CÖÂ¢\u00AD¿¢´\u008B\u0085Ò\u008Eiacs=@N^\\4. 2|", "") + current.Path + DecodeString("D¥", "$úT\u000Brç|") + string.Format("{0}", ex), Array.Empty<object>()), 3005);
                                        }
                                        // The sync watcher, when present, is told that this
                                        // attachment's source has changed.
                                        if (Sync != null && Sync.Watcher != null)
                                        {
                                            HashSet<Guid> guidHash = new HashSet<Guid>();
                                            guidHash.Add(attachment.SourceId);
                                            Sync.Watcher.MarkChanged(false, guidHash);
                                        }
                                    }
                                }
                                else
                                {
                                    // Folders carry no content stream; only the attachment record
                                    // and source path are passed.
                                    resp = AttachmentStore.Upload(Brain.Id, attachment, true, batch.Modes[current.Path], null, current.Path);
                                }
                                if (resp.IsSuccess())
                                {
                                    addedAttachments.AddRange(resp.Data.Attachments);
                                }
                                else
                                {
                                    // Any failed upload is returned as is, ending the import
                                    // without the finalize and event steps below.
                                    return resp;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Disposes the enumerator on every exit from the loop, including the early
                    // returns and the missing-mode exception.
                    if (enumerator != null)
                    {
                        enumerator.Dispose();
                    }
                }
                // Move-mode top-level folders that were not skipped are removed recursively after
                // all their contents have been handled. The mode lookup is safe because every
                // non-skipped item passed the mode check above.
                foreach (FileTransfer.Item folder in batch.Items.Where((x) => x.Kind == WelreLio.Core.Model.SourceKind.Folder && !x.IsChild && !x.Skipped && batch.Modes[x.Path] == WelreLio.Core.Model.TransferMode.Move))
                {
                    Directory.Delete(folder.Path, true);
                }
            }
            // The change event is raised whenever the batch has items, even if no attachment was
            // added.
            if (batch.Items.Count() > 0)
            {
                // The first item's target decides for the whole batch whether temporary parents
                // are finalized, once per distinct SourceId among the added attachments.
                if (batch.Items.First().Target.IsTemporary)
                {
                    foreach (Guid g in addedAttachments.Select((x) => x.SourceId).Distinct())
                    {
                        FinalizeTemporaryItem(g);
                    }
                }
                RaiseChange(new AttachmentChange()
                {
                    Kind = ChangeKind.AttachmentsAdded,
                    Attachments = addedAttachments
                });
            }
            // TransferCompleted is only raised on this path; every early return above skips it.
            TransferCompleted?.Invoke(this, batch);
            return WelreLio.Core.Api.FileResponse.FromAttachments(addedAttachments);
        }
    }
}
