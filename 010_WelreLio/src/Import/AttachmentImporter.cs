/*
 * Imports the items of a request as attachments of their sources. Shortcuts and link-mode items
 * are attached as links, while files and folders are stored according to their import mode.
 * ImportItems first runs pre-checks outside any batch. It then works inside a change batch: it
 * shows the problems flagged on the request, stops if the request cannot proceed, and processes
 * items with top-level folders first so that a folder's conflict decision can rewrite or skip its
 * nested items. After that it deletes moved top-level folders from disk. Finally it updates
 * owners, publishes the added attachments and raises ImportCompleted. Items are mutated along the
 * way (Handled, Location, Name), and later steps read those changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Sys.Diagnostics;

namespace WelreLio.Import
{
    public partial class AttachmentImporter
    {
        /// <summary>
        /// Thin wrapper over EncodedStringTable.Decode with the given key; every message, log text
        /// and error string in ImportItems passes through it.
        /// </summary>
        private static string DecodeText(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns a failed Result at the first blocking problem, otherwise a result built from
        /// every attachment added. Early returns skip the owner update, the published message and
        /// the ImportCompleted event.
        /// </summary>
        private ImportResult ImportItems(ImportModel.Request request)
        {

            List<Attachment> addedAttachments;

            UserPreferences preferences = Session.Preferences;

            // The link-only check runs only when the preferences forbid link attachments.
            if (!preferences.AllowLinkAttachments)
            {
                if (request.Items.Count == 1 && request.Items.Single().Source.Kind == Attachment.SourceKind.Link)
                {
                    // With exactly one item, this count is non-zero only when that single item is
                    // a file or folder, for example one folder whose source kind is Link.
                    if (request.Items.Where(x => x.Kind == ItemKind.File || x.Kind == ItemKind.Folder).Count() > 0)
                    {
                        UserInterface.ShowMessage(Localizer.GetText("Удаление элементов синхронизации", 0, false), Localizer.GetText(DecodeText("\u008C£½º£\u0089\u009D\u008Fje\u007F6YOAQz6=146\u0008\t\u001D\u000EòÌæåüÆÇ×Ý", ""), 0, false));
                        return Result<ImportResult>.Fail(new string[] { DecodeText("Gacs=E_FX#/#02\u0017\u0019Q\u0019\rã\u00ADðòÑÈÒÛÛ¡", "") });
                    }
                }
            }

            // Each local file is opened for reading and closed at once to find unreadable files
            // before anything is changed. Non-local files are not probed. Only IOException is
            // caught, so other exceptions, such as UnauthorizedAccessException, propagate to the
            // caller.
            foreach (ImportModel.Item item in request.Items.Where(x => x.Kind == ItemKind.File))
            {
                try
                {
                    if (item.IsLocal)
                    {
                        System.IO.File.OpenRead(item.FullPath).Dispose();
                    }
                }
                catch (System.IO.IOException)
                {
                    UserInterface.ShowMessage(Localizer.GetText(DecodeText("vH3'=x\u0018\u0016\u0019\u001D\u000BÁäíðïÐÃßßù¯¡±", "õêO\u0003\u00AD°øï¶Å"), 0, false), Localizer.GetText("Элемент открыт в другой программе. Закройте программу и снова выполните синхронизацию", 1, false), new string[] { Localizer.GetText("Закрыть", 0, false) });
                    // Logs with code 2807 and the path, and the failure result also carries the
                    // path.
                    Log.Warning(LogText.Format(DecodeText("¦¹Ý@tp\u007FQ\\FYSd<:0\u000C\u0002N\u0001\u000Eúãÿÿ¿ÒÂ\u0094É§¨´÷¸\u0097\u0083\u009EÚ", "²\u000E|²\u000C-c\u0088áíNu") + item.FullPath, System.Array.Empty<object>()), 2807);
                    return Result<ImportResult>.Fail(new string[] { DecodeText("", "Lø?:±F") + item.FullPath });
                }
            }

            // Collects attachments from both the link branch and the store branch; it feeds the
            // owner update, the published message and the returned result.
            addedAttachments = new List<Attachment>();

            // The using block disposes the batch on every exit, including the early returns and
            // exceptions below.
            using (ChangeBatch.Begin(null))
            {
                // For conflicts, a message is shown when the request cannot proceed, otherwise a
                // conflict report is shown; neither stops the import by itself.
                if (request.Problems.Contains(ImportProblem.Conflicts))
                {
                    if (!request.CanProceed)
                    {
                        UserInterface.ShowMessage(Localizer.GetText(DecodeText("6\u0008óçý¸ØÖÙÝË\u0094®º¹¹", "\u009F=»ÚýxH\\"), 0, false), Localizer.GetText(DecodeText("OcjpT\u0003rR.,\u0015/=\0\t\u0017\u001FåÅîîÑÁÅÕÍ¨", "\u0094nLº«¼ê"), 0, false));
                    }
                    else
                    {
                        Report conflictReport = Report.Create(Localizer.GetText(DecodeText("B|gsQ\u0004dJS\u000357>\u0007\r\u0015\u00133äôßÿÏÏÛÞ", "øW¡\u0015+Ð\u0019V:Æã|Q¬"), 0, false), ReportSettings, Report.PaperSize.A4, PageOrientation.Landscape);
                        UserInterface.ShowReport(conflictReport);
                    }
                }
                // Only informs the user; whether the import stops depends solely on CanProceed
                // below.
                if (request.Problems.Contains(ImportProblem.TooManyItems))
                {
                    UserInterface.ShowMessage(Localizer.GetText("Слишком много элементов для изменения", 0, false), Localizer.GetText(DecodeText("èÆÉ\u00AD»þ\u0092¬\u0097\u0083\u0081»ajudmLBT|($*", "¸´ëT\u008A"), 1, false));
                }
                if (request.Problems.Contains(ImportProblem.NoConflictFolder))
                {
                    // Lists the location of each non-local file or folder item, each followed by a
                    // separator, to append to the message.
                    StringBuilder expaddMessage = new System.Text.StringBuilder();
                    foreach (ImportModel.Item skippedItem in request.Items.Where(
                        x => x.Kind == ItemKind.File || x.Kind == ItemKind.Folder))
                    {
                        if (!skippedItem.IsLocal)
                        {
                            expaddMessage.Append(skippedItem.Location + DecodeText("à", "ø¸y¿k¥S"));
                        }
                    }

                    IUserInterface ui = UserInterface;

                    string title = Localizer.GetText("Невозможно автоматически разрешить конфликт. Отключите синхронизацию для папки, содержащей конфликтный элемент, и разрешите конфликт вручную.", 0, false);
                    string messageFormat = DecodeText("HfiM[\u001EqW))\u00155\r\u000C\n\u00043åæ÷êåßÍÐÙ§\u0087°\u00A0", "");

                    // The format gets 150 as its argument, and the collected locations follow
                    // after a separator.
                    ui.ShowMessage(title, Localizer.GetText(messageFormat, 0, new string[] { 150.ToString() }) + DecodeText(" ;", "\u000FrL\\C#") + expaddMessage.ToString());
                }
                // All problem messages above are shown first; this is the single point where a
                // non-proceeding request is refused.
                if (!request.CanProceed)
                {
                    return Result<ImportResult>.Fail(new string[] { DecodeText("×Ï£¿µ¯\u008B\u0086\u009E°\u008Cixd5aH^tQ+8:4\u0014\rO\u0001\u001C÷«ôøÌÔË", "O%&\u001EÖ-Çyñî") });
                }

                // сначала папки верхнего уровня
                foreach (ImportModel.Item item in request.Items
                        .OrderByDescending(x => !x.IsNested && x.Kind == ItemKind.Folder).ToArray())
                {
                    // Items marked Handled earlier, such as children of a skipped folder or items
                    // whose link attach failed, are not processed.
                    if (!item.Handled)
                    {
                        // Every unhandled item needs a mode keyed by its full path; a missing one
                        // throws instead of returning a failed Result.
                        if (!request.Modes.ContainsKey(item.FullPath)) throw new Exception(DecodeText("ÙëÒÌ×Ó¯¬¾£\u009A\u008C\u009F\u0083\u0095q`d~qKhZY5h&%}\t\u0002\u0001\néééµ÷ÆÓ\u0091", "") + item.FullPath);
                        // Shortcuts always take the link path, whatever their mode.
                        if (item.Kind == ItemKind.Shortcut || request.Modes[item.FullPath] == ImportMode.Link)
                        {
                            System.Guid theSource;
                            // Remote sources are identified by RemoteId, local ones by Id.
                            if (item.Source.IsRemote)
                            {
                                theSource = item.Source.RemoteId;
                            }
                            else
                            {
                                theSource = item.Source.Id;
                            }

                            ImportResult toAdd = AttachLink(item.Name, item.FullPath, item.Source.Kind, theSource, item.Kind, item.Source.IsRemote, request.Target, item.Created);

                            // Selecting the first new attachment's source and adding it to
                            // history, then reselecting the previous source, records the source in
                            // history while keeping the user's selection. With no previous
                            // selection, the new source stays selected.
                            if (toAdd.IsSuccess())
                            {
                                System.Nullable<System.Guid> previousSelection = Selection.GetCurrent();
                                addedAttachments.AddRange(toAdd.Data.Attachments);
                                Selection.Select(toAdd.Data.Attachments[0].SourceId);
                                History.Add(toAdd.Data.Attachments[0].SourceId);
                                if (previousSelection.HasValue)
                                {
                                    Selection.Select(previousSelection.Value);
                                    History.Add(previousSelection.Value);
                                }
                                View.Refresh(true);
                            }
                            else
                            {
                                // A failed link attach does not abort the import; the item is only
                                // marked Handled, which also keeps a handled folder out of the
                                // final Move deletion.
                                item.Handled = true;
                            }
                        }
                        else
                        {
                            // Name conflicts are checked only for top-level items of local
                            // sources; nested items follow the decision made for their parent.
                            if (!item.IsNested && !item.Source.IsRemote && request.Modes[item.FullPath] != ImportMode.Link)
                            {
                                ItemResult<List<AttachmentRecord>> existingResult = GetAttachments(item.Source.Id, item.Source.Kind, false, false);
                                if (existingResult.IsFailure())
                                {
                                    return Result<ImportResult>.Fail(existingResult.Errors);
                                }
                                // Names are matched case-insensitively through ToLower, so
                                // "Report.PDF" matches "report.pdf". SingleOrDefault throws if
                                // more than one file or folder attachment matches.
                                AttachmentRecord existing = existingResult.Item.SingleOrDefault(x => (x.Type == AttachmentType.File || x.Type == AttachmentType.Folder) && x.Name.ToLower() == item.Title.ToLower());
                                if (existing != null)
                                {
                                    ConflictPolicy policy = request.ConflictPolicy;
                                    // The policy is a local copy, so an Ask answer applies only to
                                    // this item and request.ConflictPolicy stays unchanged.
                                    if (policy == ConflictPolicy.Ask)
                                    {
                                        string question = Localizer.GetText(DecodeText("éÝÚ®¦·ù\u0098\u008C\u0080\u0096¿z`cc]JBUV(+;x\t\r\u001F\u001E\u001C", "pM¾1iïy´\u0007QCW\u008BO"), 0, false);
                                        string details = Localizer.GetText(DecodeText("wS $ 1s\"\u0002\u001E\u001CÅÿçæèàÅßÞÓ¯®\u00A0õ¶\u008C\u0088\u0083", "«\u0005F<Ê"), new string[] { item.Name });
                                        string replaceOption = Localizer.GetText(DecodeText("\u0003'40\u000C\r_>\u0016êèÑãËÚÄôÑ«ª¿³\u0082\u009CÁ¤\u0098u`ryD", ""), 0, false);
                                        string skipOption = Localizer.GetText(DecodeText("«\u009F\u009Cict4gACSx<\"!-#\u0008\0\u0013\u0010êéå¶ÌÒÂÄ", ""), 0, false);
                                        string mergeOption = Localizer.GetText(DecodeText("´\u009E\u009Fjbs5d@\\R{=% .\"\u0007\u0001\u0010\u0011íèæ·ëÂËÅþ¬¾¹", "\u0013\u0098÷M¨i"), 0, false);
                                        // Any answer other than the replace or merge option,
                                        // including one matching no option, is treated as Skip.
                                        string choice = UserInterface.AskChoice(question, details, new string[] { skipOption, mergeOption, replaceOption });
                                        if (choice == replaceOption)
                                        {
                                            policy = ConflictPolicy.Replace;
                                        }
                                        else if (choice == mergeOption)
                                        {
                                            policy = ConflictPolicy.Merge;
                                        }
                                        else
                                        {
                                            policy = ConflictPolicy.Skip;
                                        }
                                    }
                                    if (policy == ConflictPolicy.Replace)
                                    {
                                        // Replace deletes the existing attachment and then falls
                                        // through to add the new one; a failed delete aborts the
                                        // whole import.
                                        ImportResult deleteResult = DeleteAttachment(existing.Id, true);
                                        if (deleteResult.IsFailure())
                                        {
                                            return Result<ImportResult>.Fail(deleteResult.Errors);
                                        }
                                    }
                                    else if (policy == ConflictPolicy.Merge)
                                    {
                                        // Merge renames the item onto the existing attachment's
                                        // file name. For example, a folder at "Photos" merging
                                        // into an existing "photos" turns child "Photos/a.jpg"
                                        // into "photos/a.jpg". The children are rewritten before
                                        // item.Location changes, because the filter and Substring
                                        // both use the old location.
                                        string existingName = Path.GetFileName(WelreLio.Core.Storage.LocationResolver.Resolve(existing.Location));
                                        if (item.Kind == ItemKind.Folder)
                                        {
                                            foreach (ImportModel.Item child in request.Items.Where(x => x.IsNested && x.Location.StartsWith(item.Location)))
                                            {
                                                child.Location = existingName + child.Location.Substring(item.Location.Length);
                                            }
                                        }
                                        item.Location = existingName;
                                        item.Name = existingName;
                                    }
                                    else
                                    {
                                        // Skip marks the folder's nested items and the item itself
                                        // as Handled. A skipped folder in Move mode is therefore
                                        // left on disk.
                                        if (item.Kind == ItemKind.Folder)
                                        {
                                            foreach (ImportModel.Item child in request.Items.Where(x => x.IsNested && x.Location.StartsWith(item.Location)))
                                            {
                                                child.Handled = true;
                                            }
                                        }
                                        item.Handled = true;
                                        continue;
                                    }
                                }
                            }
                            // A missing Modify right fails the whole import, leaving attachments
                            // added so far in place.
                            if (!item.CheckAccess(this, AccessRight.Modify))
                            {
                                return Result<ImportResult>.Fail(new string[] { DecodeText("", "=×-fR×\u0012(Ñ:") });
                            }

                            // Files map to File or NestedFile; any other kind reaching here maps
                            // to Folder or NestedFolder, depending on nesting.
                            AttachmentType type;
                            if (item.Kind == ItemKind.File)
                            {
                                if (item.IsNested)
                                {
                                    type = AttachmentType.NestedFile;
                                }
                                else
                                {
                                    type = AttachmentType.File;
                                }
                            }
                            else if (item.IsNested)
                            {
                                type = AttachmentType.NestedFolder;
                            }
                            else
                            {
                                type = AttachmentType.Folder;
                            }
                            // One below the source's current first position places the new
                            // attachment ahead of the existing ones; with a first position of 3,
                            // it gets 2.
                            double position = AttachmentStore.GetFirstPosition(Session.Brain, item.Source.Id, item.Source.Kind).Item - 1d;
                            Attachment attachment = new Attachment(Session.Brain, item.Source.Id, item.Source.Kind, item.Title, item.Location, item.Size, item.LastModified, type, position);

                            ImportResult uploadResult;
                            if (item.Kind == ItemKind.File)
                            {
                                // The stream is closed before the Move steps below, so the source
                                // file can then be deleted.
                                using (FileStream stream = System.IO.File.OpenRead(item.FullPath))
                                {
                                    uploadResult = AttachmentStore.Add(Session.Brain, attachment, true, request.Modes[item.FullPath], stream, item.FullPath);
                                }
                                // In Move mode, the stored copy takes the source's creation, write
                                // and access times before the source is deleted.
                                if (uploadResult.IsSuccess() && request.Modes[item.FullPath] == ImportMode.Move)
                                {
                                    string storedPath = LocalStorage.Paths.GetFilePath(attachment);
                                    System.IO.File.SetCreationTime(storedPath, System.IO.File.GetCreationTime(item.FullPath));
                                    System.IO.File.SetLastWriteTime(storedPath, System.IO.File.GetLastWriteTime(item.FullPath));
                                    System.IO.File.SetLastAccessTime(storedPath, System.IO.File.GetLastAccessTime(item.FullPath));
                                    try
                                    {
                                        System.IO.File.Delete(item.FullPath);
                                    }
                                    catch (Exception exception)
                                    {
                                        // A failed delete does not fail the import. The user is
                                        // told only if the file still exists, and the exception is
                                        // always logged with code 3005.
                                        if (System.IO.File.Exists(item.FullPath))
                                        {
                                            UserInterface.ShowMessage(Localizer.GetText(DecodeText("\u0004:=9/J<\u0013\u000BîîàòÈÊÞÝÝ", ""), 0, false), Localizer.GetText(DecodeText("\u008D½¤²\u0096Å±\u0096qajrTJXF\\!#\u00013\u0011\u000C\u001C\u0014\u001C9ïáñÖÃÐÒÒòª¯¸¿\u0085", ""), 0, false));
                                        }
                                        Log.Error(LogText.Format(DecodeText("", "ÍÞ\u0090\u0094\nQ") + item.FullPath + DecodeText("ñò", "ºq¼â") + string.Format("{0}", exception), System.Array.Empty<object>()), 3005);
                                    }
                                    // Thumbnails for the attachment's source are invalidated only
                                    // on this Move path, and only when a view with thumbnails
                                    // exists.
                                    if (View != null && View.Thumbnails != null)
                                    {
                                        HashSet<Guid> changedIds = new HashSet<Guid>();
                                        changedIds.Add(attachment.SourceId);
                                        View.Thumbnails.Invalidate(false, changedIds);
                                    }
                                }
                            }
                            else
                            {
                                // Folders pass no stream, so the store works from the path.
                                uploadResult = AttachmentStore.Add(Session.Brain, attachment, true, request.Modes[item.FullPath], null, item.FullPath);
                            }

                            if (uploadResult.IsSuccess())
                            {
                                addedAttachments.AddRange(uploadResult.Data.Attachments);
                            }
                            else
                            {
                                // The first failed upload is returned as is, skipping the
                                // remaining items, the folder deletion and the publish step.
                                return uploadResult;
                            }
                        }
                    }
                }

                // перенесённые папки удаляем с диска
                foreach (ImportModel.Item movedFolder in request.Items
                        .Where(x => x.Kind == ItemKind.Folder
                             && !x.IsNested
                             && !x.Handled
                             && request.Modes[x.FullPath] == ImportMode.Move))
                {
                    // Recursive deletion removes the folder with all its contents; only top-level
                    // folders in Move mode that were not marked Handled get here.
                    Directory.Delete(movedFolder.FullPath, true);
                }
            }

            // Runs after the batch is disposed. The message is published whenever the request has
            // items, even if nothing was added.
            if (request.Items.Count() > 0)
            {
                // Whether sources are remote is judged from the first item only, and UpdateOwner
                // runs once for each distinct source id among the added attachments.
                if (request.Items.First().Source.IsRemote)
                {
                    foreach (Guid sourceId in addedAttachments.Select(x => x.SourceId).Distinct())
                    {
                        UpdateOwner(sourceId);
                    }
                }
                Publish(new AttachmentsChangedMessage() { Change = ChangeKind.Added, Attachments = addedAttachments });
            }

            // Raised only on the successful path, after the message is published, with the request
            // as the event argument.
            ImportCompleted?.Invoke((object)this, request);

            return ImportResult.FromAttachments(addedAttachments);
        }
    }

}
