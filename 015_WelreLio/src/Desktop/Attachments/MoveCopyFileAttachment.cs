/*
 * Copies or moves one or more files between brain locations and locations outside it, choosing
 * export or import from each file's location type. The validation and Title members read the
 * inherited transferedFiles list to pick single or multiple handling, and a multiple transfer
 * needs every file on the same side. PerformAttachment asks for a destination folder only when
 * exporting. It then either runs a single transfer on the calling thread and refreshes that file's
 * viewers and watchers, or hands the batch to TransferMultipleFiles. That method runs on a
 * background task and reports progress and a summary through the desktop notifier. Subclasses only
 * set MoveCopyFileAttachmentType.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Files;
using WelreLio.Core.Tasks;
using WelreLio.Threading;

namespace WelreLio.Desktop.Attachments
{
    /// <summary>
    /// A base class that represents a MoveCopyFile attachment
    /// </summary>
    public abstract class MoveCopyFileAttachment : Attachment
    {
        /// <summary>
        /// Set by subclass constructors; it is passed to every FileTransferService call and
        /// appended to the title, so it must be set before any of those run.
        /// </summary>
        protected FileTransferMode MoveCopyFileAttachmentType;

        /// <summary>
        /// True if all Files are located out of welrelio. False otherwise.
        /// </summary>
        private bool AreAllTransfertedFilesComingFromTheSameToBrain
        {
            // Checks Descriptor.Type of each file; on an empty list All returns true.
            get { return transferedFiles.All(file => file.Descriptor.Type == FileLocationType.OutOfBrainFile || file.Descriptor.Type == FileLocationType.OutOfBrainFolder); }
        }

        /// <summary>
        /// True if all Files are located in welrelio. False otherwise.
        /// </summary>
        private bool AreAllTransfertedFilesGoingToTheSameToBrain
        {
            // Same rule as the property above, for in-brain files and folders; also true on an
            // empty list.
            get { return transferedFiles.All(file => file.Descriptor.Type == FileLocationType.InBrainFile || file.Descriptor.Type == FileLocationType.InBrainFolder); }
        }

        /// <summary>
        /// See <see cref="Attachment.IsAttachmentAllowed(AttachmentTarget)"/>.
        /// </summary>
        public override bool IsAttachmentAllowed(AttachmentTarget file)
        {
            // Several files defer to the multiple rule; otherwise the count check makes an empty
            // list fail even when name and location are valid.
            if (transferedFiles.Count > 1)
                return IsAttachmentAllowed_Multiple(file);
            // Single file: Valid if name and physical locations are valid.
            return IsNameValid && IsLocationValid && transferedFiles.Count == 1;
        }

        /// <summary>
        /// See <see cref="Attachment.IsAttachmentAllowed_Multiple(AttachmentTarget)"/>.
        /// </summary>
        public override bool IsAttachmentAllowed_Multiple(AttachmentTarget file)
        {
            // Needs both no ValidationError and all files on one side, so a mix of in-brain and
            // out-of-brain files is rejected; with zero or one file only the name is checked.
            if (transferedFiles.Count > 1)
                return ValidationError == null && (AreAllTransfertedFilesComingFromTheSameToBrain || AreAllTransfertedFilesGoingToTheSameToBrain);
            return IsNameValid;
        }

        /// <summary>
        /// See <see cref="Attachment.Description"/>.
        /// </summary>
        public override string Description { get { return base.Title; } }

        /// <summary>
        ///  See <see cref="Attachment.Title"/>.
        /// </summary>
        public override string Title
        {
            get
            {
                // With no files the base title is used, which also keeps the indexing below from
                // running on an empty list.
                if (transferedFiles.Count == 0)
                    return base.Title;
                // The mode enum is appended by its name, so the title differs between Copy and
                // Move.
                var attachmentTitle = Unscramble("hds", "\u0096\nÞXÎµ") + MoveCopyFileAttachmentType;
                // A non-empty list can't satisfy both same-side checks, so at most one branch
                // returns; a mixed list reaches the throw.
                if (transferedFiles.Count > 1)
                {
                    // Multiple file transfer
                    if (AreAllTransfertedFilesComingFromTheSameToBrain)
                        return attachmentTitle + Unscramble("ds", "ÊÄ\u0087«=õ");
                    if (AreAllTransfertedFilesGoingToTheSameToBrain)
                        return attachmentTitle + Unscramble("µ\u0088\u0098\u009E`~xwqiX@t$\u000B\"67\u000B", "dfsdf");
                    throw new Exception(Unscramble("#\u0013áóâüÃÓËÑ\u009C¢¾¥¹¼\u008E\u0080\u0091\u0095w*eaoC", "8\u0013 \u000B\u0087³¶yí·ö8ÂÃ"));
                }
                // Single file transfer
                var file = transferedFiles[0];
                // Single-file titles branch on the file's LocationType: each of the four location
                // kinds gets its own suffix and any other value throws.
                if (file.LocationType == FileLocationType.InBrainFile)
                    return attachmentTitle + Unscramble("\u001B\r\u0007\u00176õóÁóÞÑËØÖ", "yÃRÍÀ");
                if (file.LocationType == FileLocationType.OutOfBrainFile)
                    return attachmentTitle + Unscramble("Ec}}VHY[y0(99", "");
                if (file.LocationType == FileLocationType.InBrainFolder)
                    return attachmentTitle + Unscramble("x* 7?\u0013'\u001A\u00022âÉàøÉÉ", "sdfsdf");
                if (file.LocationType == FileLocationType.OutOfBrainFolder)
                    return attachmentTitle + Unscramble("", "");
                throw new Exception(Unscramble("!\u0015çñàòýÑÉ×\u009A\u00A0¼»·¾\u008C\u0086\u0097\u0097u({omA", ""));
            }
        }

        /// <summary>
        /// Sums the first four key characters into one char, then XORs each text character at index
        /// i with (sum + 7*i) % 255; for a sum of 10, index 0 uses mask 10 and index 1 uses 17. The
        /// key needs at least four characters, and an empty text gives an empty string.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            var sum = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The modulo keeps every mask in 0..254, so only the low byte of a character
                // changes, and applying the same key twice gives back the input.
                chars[i] = (char)(chars[i] ^ ((sum + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// See <see cref="Attachment.PerformAttachment"/>.
        /// </summary>
        protected override void PerformAttachment(AttachmentTarget file)
        {
            // Collected before the transfer and used afterwards to reload viewers and restart
            // watchers of the transferred file.
            List<FileViewer> viewers;
            List<FileWatcher> watchers;
            // For a batch the destination folder also tells TransferMultipleFiles the direction:
            // an empty string means import.
            if (transferedFiles.Count > 1)
            {
                // Multiple import/export
                var destinationFolder = "";
                if (AreAllTransfertedFilesGoingToTheSameToBrain)
                {
                    // Only an all-in-brain batch is an export and needs a folder; cancelling the
                    // dialog returns null and aborts before anything is transferred.
                    destinationFolder = SelectDestinationFolder();
                    if (destinationFolder == null)
                        return;
                    foreach (var add in transferedFiles)
                    {
                        viewers = FileViewer.FindViewersOf(add.BrainFile);
                        watchers = FileWatcher.FindWatchersOf(add.BrainFile);
                    }
                }
                // Start
                TransferMultipleFiles(destinationFolder);
            }
            else
            {
                // Single file: in-brain files and folders are exported to a chosen folder, and any
                // other type is imported.
                var fileInfo = transferedFiles[0].Descriptor;
                {
                    OperationResult<string> result;
                    if (fileInfo.Type == FileLocationType.InBrainFile ||
                        fileInfo.Type == FileLocationType.InBrainFolder)
                    {
                        var destinationFolder = SelectDestinationFolder();
                        if (destinationFolder == null)
                            return;
                        viewers = FileViewer.FindViewersOf(transferedFiles[0].BrainFile);
                        watchers = FileWatcher.FindWatchersOf(transferedFiles[0].BrainFile);

                        // Joins the chosen folder with the descriptor's Location, e.g. folder /out
                        // and Location a.txt give /out/a.txt.
                        var location = Path.Combine(destinationFolder, fileInfo.Location);
                        result = FileTransferService.Instance.ExportFile(fileInfo, location, MoveCopyFileAttachmentType);
                    }
                    else
                    {
                        viewers = FileViewer.FindViewersOf(transferedFiles[0].BrainFile);
                        watchers = FileWatcher.FindWatchersOf(transferedFiles[0].BrainFile);

                        result = FileTransferService.Instance.ImportFile(fileInfo, MoveCopyFileAttachmentType);
                    }
                    // Viewers and watchers are refreshed only when the transfer succeeded.
                    if (result.IsSuccessful())
                    {
                        foreach (var viewer in viewers)
                            viewer.Reload(transferedFiles[0].BrainFile);
                        foreach (var watcher in watchers)
                            watcher.Restart(transferedFiles[0].BrainFile);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the batch on a thread-pool task, so the caller returns at once, and TaskLogging
        /// receives any exception from that task. A non-empty destinationFolder selects export,
        /// otherwise import. The progress callbacks write transferredCount, and the summary later
        /// compares it with totalCount.
        /// </summary>
        private void TransferMultipleFiles(string destinationFolder)
        {
            OperationResult<string> result;
            var transferredCount = 0;
            var totalCount = transferedFiles.Count;
            // The descriptors are gathered into a new list before the task starts, so the task
            // does not enumerate transferedFiles itself.
            List<FileDescriptor> toDo = transferedFiles.Select(item => item.Descriptor).ToList();
            TaskLogging.EnableExceptionLogging(Task.Run(() =>
                {
                    // The noun used in every message depends on the mode: one text for Copy,
                    // another for any other mode.
                    var fileNoun = MoveCopyFileAttachmentType == FileTransferMode.Copy
                        ? Localizer.GetText(Unscramble("Ws@D@Q\u0013\t$$</\u0015-\u001A\u000CúÌøôúÕäÚÏ\u00AD\u008B¢¶·\u008BÂ°\u0095r`us", "\u0095\"; s"), 0, false)
                        : Localizer.GetText(Unscramble("Hz{MGH\u0018p+=7\u0016\u0012$\u0001\u0005\u0005ÅãýýìïÃÀÔ\u0080»±¾°Ë¡\u009C\u008Cgm", "í\u0080\u0091\u000C]O\rqC"), 0, false);
                    // Marks the main window busy with an id that the EndBusy call at the end of
                    // the task uses to clear it.
                    Guid busyId = DesktopApp.MainWindow.StartBusy(string.Format(Localizer.GetText(Unscramble("\u008D¹¶²\u008A\u008BÝ·m\u007FuXlfCCC\u0007!#3.-\u0005\u0006\u0016Âõïüò\u008DúÃ×Ø´¨§¨", "\u0010ÊX\u0096ß"), 0, false), transferredCount, totalCount, fileNoun));
                    IProgressNotifier notifier = DesktopApp.ProgressNotifier;
                    // Created at 0 of totalCount; the callbacks then update this message in place
                    // and publish it again.
                    ProgressMessage progressMessage =
                        ProgressMessage.Create(
                        string.Format(Localizer.GetText(Unscramble("ÒôÅÇÝÞî\u008A¡£¹¬\u0098²\u0097p~H|pFYxVK)\u000F&:\u000B\u0007^'\u000CêëáÿÒÛ", "b\u000Bv²§±þ÷\u009D\u0097"), 0, false), transferredCount, totalCount, fileNoun),
                        FileTransferService.Instance.OperationKey,
                        FileTransferService.Instance.OperationInfo.DisplayName,
                        ProgressMessage.ProgressState.Running,
                        ProgressDisplay.Percentage);
                    // Publishes the starting state so progress shows before the first callback
                    // arrives.
                    notifier.Publish(progressMessage);
                    if (!string.IsNullOrEmpty(destinationFolder))
                    {
                        result = FileTransferService.Instance.ExportFiles(
                            toDo,
                            destinationFolder, MoveCopyFileAttachmentType,
                            (int progress) =>
                            {
                                transferredCount = progress;
                                // The callback value is taken as a count of finished files: 3 of 4
                                // gives (int)(0.75 * 100) = 75 percent, and float division keeps
                                // this from truncating to 0.
                                progressMessage.Progress = (int)((float)transferredCount / (float)totalCount * 100);
                                progressMessage.Text = string.Format(Localizer.GetText(Unscramble("Uq~JBS\u0015\u000F&&2\u0011\u0017/\u001C\nøÎæúø×âÜÍ¯\u0085¼´µ\u008DÄ¡\u008Ao`|poP", "Ãõ1&ú"), 0, false), transferredCount, totalCount, fileNoun);
                                notifier.Publish(progressMessage);
                            }
                        );
                    }
                    else
                    {
                        result = FileTransferService.Instance.ImportFiles(
                            toDo,
                            MoveCopyFileAttachmentType,
                            (int progress) =>
                            {
                                transferredCount = progress;
                                progressMessage.Progress = (int)((float)transferredCount / (float)totalCount * 100);
                                progressMessage.Text = string.Format(Localizer.GetText(Unscramble("]IFBZ[m\u0007>.:)\u001F7\u0014òðÖþòÀßúÔµ§\u008D¤¼\u008D\u0085Ü©sghdxWX", "1.ÆòÄr|jj¾Ë\u000C"), 0, false), transferredCount, totalCount, fileNoun);
                                notifier.Publish(progressMessage);
                            }
                        );
                    }
                    // Finished is published on both paths; the operation result is not read, and
                    // success is judged only from the last reported count.
                    progressMessage.State = ProgressMessage.ProgressState.Finished;
                    notifier.Publish(progressMessage);
                    var summary = "";
                    // If the callbacks reported fewer files than totalCount, e.g. 2 of 5,
                    // remainingCount is 3 and a warning with both counts is shown; otherwise a
                    // Succeeded message is published.
                    var remainingCount = totalCount - transferredCount;
                    if (remainingCount > 0)
                    {
                        summary = string.Format(Localizer.GetText(Unscramble("", "\u00997ßÆ³ä"), 0, false), transferredCount, fileNoun)
                            + Unscramble("Z", "¹\u0008JnVÖ¿")
                            + string.Format(Localizer.GetText(Unscramble("LfwqKL\u001Ct/1+\u001A. \u0005\u0001\u00019ïáñèëÇÄØü·\u00ADº´Ï\u00AD\u009D\u0084\u0092w", "ù¼\u000BF¨\u0018A\n"), 0, false), remainingCount, fileNoun);
                        notifier.ShowWarning(Localizer.GetText(Unscramble("", "¥\u00A0Xö") + MoveCopyFileAttachmentType + Unscramble("\u0097£¥´º", "ö2Ü½¦\u0008G\u00AD\u0010j\u0089Ô\u000C"), 0, false), summary);
                    }
                    else
                    {
                        summary = string.Format(Localizer.GetText(Unscramble("âÄÕ×\u00AD®þ\u009A±\u0093\u0089¼\u0088Af`nXL@VI\u0008&;9\u001F\u0016\n\u001B\u0017®ÏëôøÆØ", "ÈèÝ\u0017Î=\\yT?\u0003¼"), 0, false), transferredCount, fileNoun);
                        notifier.Publish(ProgressMessage.Create(
                            summary,
                            FileTransferService.Instance.OperationKey,
                            FileTransferService.Instance.OperationInfo.DisplayName,
                            ProgressMessage.ProgressState.Succeeded,
                            ProgressDisplay.Percentage));
                    }
                    // Clears the busy state started at the top of the task.
                    DesktopApp.MainWindow.EndBusy(busyId);
                }
            ));
        }

        /// <summary>
        /// Shows a single-folder picker that starts at the remembered folder, or at the desktop
        /// when that setting is empty or no longer exists. On confirmation the choice is saved to
        /// Settings.LastFolder and returned; on cancel null is returned, which callers treat as
        /// abort.
        /// </summary>
        private string SelectDestinationFolder()
        {
            var dlg = new Xwt.SelectFolderDialog(Localizer.GetText(Unscramble("áÖÉ²©¨³ó", "$¸\u001D²áËN") + FolderDialogTitleSuffix, 0, false));
            if (string.IsNullOrEmpty(DesktopApp.Settings.LastFolder) || !Directory.Exists(DesktopApp.Settings.LastFolder))
                DesktopApp.Settings.LastFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            dlg.CurrentFolder = DesktopApp.Settings.LastFolder;
            dlg.Multiselect = false;
            dlg.CanCreateFolders = true;
            if (dlg.Run())
            {
                DesktopApp.Settings.LastFolder = dlg.Folder;
                return dlg.Folder;
            }
            return null;
        }
    }
}
