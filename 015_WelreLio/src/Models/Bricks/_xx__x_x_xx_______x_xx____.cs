/*
 * Move or copy brain attachments to and from the file system, with the mode fixed by each concrete
 * subclass. File and video attachments are exported into a folder the user picks. Image and audio
 * attachments are imported through AttachmentTransferService without asking for a folder. A single
 * attachment is transferred at once, and on success the listeners and views of its thought are
 * refreshed. A batch runs on a background task that reports progress through a busy marker and a
 * notification, and titles and messages come from strings decoded by a character XOR routine.
 */
namespace WelreLio.Models.Bricks
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Xwt;
    using WelreLio.Core;
    using WelreLio.Core.Attachments;
    using WelreLio.Core.Operations;
    using WelreLio.Transfers;
    using WelreLio.Tasks;
    public abstract class FileInOutBrainCommand : AttachmentCommand
    {
        /// <summary>
        /// Set only by the subclass constructors. Its ToString value forms the title prefix, it is
        /// passed to every transfer call, and TransferAll compares it with Copy to choose the
        /// operation label.
        /// </summary>
        protected TransferMode transferMode;
        /// <summary>
        /// Both checks hold vacuously for an empty selection, but they are only consulted when more
        /// than one attachment is selected.
        /// </summary>
        bool AllImageOrAudio => SelectedAttachments.All(item => item.Attachment.Type == AttachmentType.Image || item.Attachment.Type == AttachmentType.Audio);
        bool AllFileOrVideo => SelectedAttachments.All(item => item.Attachment.Type == AttachmentType.File || item.Attachment.Type == AttachmentType.Video);
        /// <summary>
        /// A batch defers to IsAvailable, while a single attachment also needs an editable brain.
        /// Two images with no active operation can execute, but an image plus a file cannot.
        /// </summary>
        public override bool CanExecute(CommandContext context) => SelectedAttachments.Count > 1
            ? IsAvailable(context)
            : HasSelection && IsBrainEditable && SelectedAttachments.Count == 1;
        /// <summary>
        /// Mixed batches are refused because Execute takes one path for the whole batch: folder
        /// export for files and videos, or import for images and audio.
        /// </summary>
        public override bool IsAvailable(CommandContext context) => SelectedAttachments.Count > 1
            ? ActiveOperation == null && (AllImageOrAudio || AllFileOrVideo)
            : HasSelection;
        /// <summary>
        /// Uses the base title, so the tooltip stays fixed while Title changes with the selection.
        /// </summary>
        public override string Tooltip => base.Title;
        public override string Title {
            get {
                if (SelectedAttachments.Count == 0) return base.Title;
                var prefix = Unscramble("\u000F<7\u000C\t\u0001\u0012SÅÿæøÃÏÃÐÒ·ä", ".=uk\u0089\u0093ó") + transferMode.ToString();
                // A batch gets one suffix for its whole group. A batch mixing the two groups falls
                // through to the exception.
                if (SelectedAttachments.Count > 1) {
                    if (AllImageOrAudio) return prefix + Unscramble("\\sqAHFP/)\u0007;(\u000C(\u0003\u0019\u0016è", "\u0010É¹{\u0081¬Ò");
                    if (AllFileOrVideo) return prefix + Unscramble("ñÌÜÒÝ±¥¼´®\u009D\u009B¹\u009BG~rsO", "ÈÇ\u00A0q");
                    throw new Exception(Unscramble("5\t\u000B\r\u000Cæéåýû\u0086ÌÀÏ£ª¸º»\u008B\u0098Ó\u008E{yu", "\u0089§&\tÅ§g@cè¡Õ"));
                }
                // With one attachment the suffix follows its own type, and a type outside the four
                // handled ones throws.
                SelectedAttachment item = SelectedAttachments[0];
                if (item.AttachmentType == AttachmentType.File)
                    return prefix + Unscramble("\u0008<0\u0006%\u0004\u000C0àÏæúËÇ", "çªÄöÉ`È");
                if (item.AttachmentType == AttachmentType.Image)
                    return prefix + Unscramble("\u00AD\u009B\u0095dAabrfYSP.", "\u0090«MbúRÍK\u0016");
                if (item.AttachmentType == AttachmentType.Video)
                    return prefix + Unscramble("", "");
                if (item.AttachmentType == AttachmentType.Audio)
                    return prefix + Unscramble("", "\u0005à\u009A N");
                throw new Exception(Unscramble("", ""));
            }
        }
        /// <summary>
        /// Only the first four key characters are used, so the key must have at least four. Their
        /// sum, truncated to a 16-bit char, becomes the seed.
        /// </summary>
        static string Unscramble(string text, string key) {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            // Because % binds tighter than ^, each character is XORed with (seed + 7 * index) mod
            // 255. A seed of 10 gives masks 10, 17, 24 for the first three characters, and
            // decoding the result again with the same key restores the input.
            for (var index = 0; index < chars.Length; index++) chars[index] = (char)(chars[index] ^ (seed + index * 7) % 0xff);
            return new string(chars);
        }
        protected override void Execute(CommandContext context) {
            List<AttachmentListener> listeners;
            List<ThoughtView> views;
            // For a batch, only files and videos ask for a folder, and images and audio keep the
            // empty folder.
            if (SelectedAttachments.Count > 1) {
                var folder = string.Empty;
                if (AllFileOrVideo) {
                    folder = SelectFolder();
                    // A null path means the dialog was cancelled, and nothing is transferred.
                    if (folder == null) return;
                    foreach (SelectedAttachment item in SelectedAttachments) {
                        listeners = AttachmentListener.FindFor(item.Thought);
                        views = ThoughtView.FindFor(item.Thought);
                    }
                }

                // An empty folder tells TransferAll to import rather than export.
                TransferAll(folder);

                return;
            }

            Attachment attachment = SelectedAttachments[0].Attachment;
            {
                OperationResult<string> result;

                if (attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.Video)
                {
                    string FolderSelectPath = SelectFolder();
                    if (FolderSelectPath == null) return;
                    listeners = AttachmentListener.FindFor(SelectedAttachments[0].Thought);
                    views = ThoughtView.FindFor(SelectedAttachments[0].Thought);
                    // The export target is the chosen folder joined with the attachment's
                    // Location.
                    string allFilePath = Path.Combine(FolderSelectPath, attachment.Location);

                    result = AttachmentTransferService.Export(attachment, allFilePath, transferMode);
                }
                else
                {
                    listeners = AttachmentListener.FindFor(SelectedAttachments[0].Thought);
                    views = ThoughtView.FindFor(SelectedAttachments[0].Thought);
                    result = AttachmentTransferService.Import(attachment, transferMode);
                }


                // Listeners and views were collected before the transfer, and they are only
                // refreshed when the service reports success.
                if (result.IsSuccess()) {
                    foreach (var listener in listeners)
                        listener.Refresh(SelectedAttachments[0].Thought);
                    foreach (var view in views)
                        view.Reload(SelectedAttachments[0].Thought);
                }
            }
        }
        void TransferAll(string folder) {
            OperationResult<string> result;
            var done = 0;
            var total = SelectedAttachments.Count;
            // Copies the attachments into a list before the background task starts, so the task
            // does not read the live selection.
            var attachments = SelectedAttachments.Select(s => s.Attachment).ToList();

            // The work runs off the calling thread, and the helper logs any exception the task
            // throws.
            TaskHelper.EnableExceptionLogging(Task.Run(() => {
                string operation = transferMode == TransferMode.Copy
                    ? Localizer.GetText(Unscramble("êÜÝ¯¥¶ö\u0092\u0089\u009B\u0091´qI~hf`DX^1\0>#1'\u001E\u0012\u0013ï¦ÌùíÍÎÖ", "ð\u008CbÎ\u009DÅTúµ;ó>\u009F"), 0, false)
                    : Localizer.GetText(Unscramble("ôÞß©£´ô¬\u0087\u0099\u0093²wO|jXnFZX7\u0002<-\u000F%\u001C\u0014\u0015í¤Ü÷éÃÉ", "\u0005J<%Ð:"), 0, false);
                // The busy marker is opened with the starting count of zero, and its id is needed
                // to close it after the transfer.
                Guid busyId = AppServices.BusyTracker.Begin(string.Format(
                    Localizer.GetText(
                        Unscramble("ÆàñûñÂ\u0082þÕ·\u00AD\u0080¤\u009E\u008B\u009B\u008B¿hdjeTJ_]{2&';r3\u0018\u001E\u001F\rãþç", ""), 0, false),
                    done,
                    total,
                    operation));

                NotificationCenter notifications = AppServices.Notifications;

                Notification notification = Notification.Create(
                    string.Format(
                        Localizer.GetText(Unscramble("8êëý÷ø\u0088àÛÍ§\u0086¢\u0094±\u0095\u0095µ\u0093nlc^pQCqH !!x\r\u0016\u0004\u0015\u000Båôý", "£ëË!\u0015t_}ôí\u0018"), 0, false),
                        done,
                        total,
                        operation),
                    AttachmentTransferService.Source,
                    AttachmentTransferService.Channels.Attachments,
                    Notification.NotificationState.Running,
                    NotificationKind.File);
                notifications.Post(notification);

                // Mirrors Execute: a non-empty folder means export, and an empty one means import.
                if (!string.IsNullOrEmpty(folder)) {
                    result = AttachmentTransferService.ExportAll(
                        attachments, folder, transferMode, count =>
                        {
                            done = count;
                            // Float division keeps the fraction, whereas integer division would
                            // give 0 until the end. For example, 3 of 4 gives 75.
                            notification.Progress = (int) ((float) done / total * 100f);
                            notification.Text = string.Format(
                                Localizer.GetText(Unscramble("", "´!Ó-y X"), 0, false),
                                done,
                                total,
                                operation);
                            notifications.Post(notification);
                        });
                } else {
                    result = AttachmentTransferService.ImportAll(
                        attachments, transferMode, count =>
                        {
                            // The service reports a running count, and done keeps the last value
                            // for the summary after the transfer.
                            done = count;
                            notification.Progress = (int) ((float) done / total * 100f);
                            notification.Text = string.Format(
                                Localizer.GetText(Unscramble("_KH\\XYk\u0001<,\u0004'\u001D5\u0012ôòÔðÌÂÝüÒ·¥\u0093ª¾\u008F\u0083Ú«qevjzU^", ""), 0, false),
                                done,
                                total,
                                operation);
                            notifications.Post(notification);
                        });
                }
                // The same notification object is posted again with a Complete state, so it
                // replaces its running progress.
                notification.State = Notification.NotificationState.Complete;
                notifications.Post(notification);

                string strfail = string.Empty;
                // Any attachment the callback never counted is treated as failed. With 5 selected
                // and a final count of 3, noOk is 2 and an error is shown.
                int noOk = total - done;

                if (noOk > 0) {
                    strfail = string.Format(
                        Localizer.GetText(Unscramble("ÕñþÊÂÓ\u0095\u008F¦¦²\u0091\u0097¯\u009C\u008A{Oy{{Ve]N.\n=74\nE:\u001Cáãëç", "Ä¦\u007F¦õë¼"), 0, false),
                        done,
                        operation) + Unscramble("À", "ÕKd[)\u0087°") + string.Format(
                        Localizer.GetText(Unscramble("", "5Z]\u0093Éë\u0091{à]üA"), 0, false),
                        noOk,
                        operation);

                    notifications.ShowError(
                        Localizer.GetText(Unscramble("O{xLHI\u001Bq,<4\u0017-%\u0002\u0004\u0002ÄàüòíìÂÇÕ\u0083º®¿³Ê", "_IA!±cb\u001D") +
                        transferMode.ToString() +
                        Unscramble("\u001F;-\u000C\u0002", "céÐ-ÈÇïç"), 0, false), strfail);
                } else {
                    // When every attachment was counted, an informational notification is posted
                    // instead of an error.
                    strfail = string.Format(
                        Localizer.GetText(Unscramble("¢\u0084\u0095\u0097lm?UpPH{I\u0001& .\u0018\u000C\0\u0016\tÈæûùßÖÊÛ×î\u008F«´¸\u0086\u0098", ""), 0, false),
                        done,
                        operation);
                    notifications.Post(Notification.Create(strfail, AttachmentTransferService.Source, AttachmentTransferService.Channels.Attachments, Notification.NotificationState.Info, NotificationKind.File));
                }
                // Closes the busy marker opened at the start of the task.
                AppServices.BusyTracker.End(busyId);

                return;
            }));
        }
        string SelectFolder() {
            // The dialog allows one folder and new folders, and it opens at the last attachment
            // folder from the settings.
            SelectFolderDialog dialog = new SelectFolderDialog(Localizer.GetText(Unscramble("jKFO\"-4v", "") + Caption, 0, false));
            dialog.CurrentFolder = AppServices.Settings.AttachmentFolder;
            dialog.Multiselect = false;
            dialog.CanCreateFolders = true;

            if (dialog.Run()) {
                // Saves the chosen folder so the next dialog opens there. Null means cancellation,
                // which callers treat as abort.
                AppServices.Settings.AttachmentFolder = dialog.Folder;
                return dialog.Folder;
            }
            return null;
        }
    }
    /// <summary>
    /// The command name identifies the command, and the constructor fixes its mode to Move.
    /// </summary>
    [CommandName("Attachment.MoveFileInOutBrain")]
    public class MoveFileInOutBrainCommand : FileInOutBrainCommand {
        public MoveFileInOutBrainCommand() : base() {
            transferMode = TransferMode.Move;
        }
    }
    /// <summary>
    /// The command name identifies the command, and the constructor fixes its mode to Copy.
    /// </summary>
    [CommandName("Attachment.CopyFileInOutBrain")]
    public class CopyFileInOutBrainCommand : FileInOutBrainCommand {
        public CopyFileInOutBrainCommand() : base() {
            transferMode = TransferMode.Copy;
        }
    }
}
