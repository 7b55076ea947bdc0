/*
 * Transfers the selected attachments into or out of the brain, with the direction set by each
 * attachment's type: internal items are exported to a folder the user picks, and external items
 * are imported. Whether the command shows and runs depends on the selection. One attachment
 * follows IsAvailable. Several are allowed only when no thought is selected and every attachment
 * is on the same side. Execute handles a single attachment inline and refreshes its note
 * references and links once the transfer succeeds, while a batch goes to TransferAll, which runs
 * in the background and reports progress to the status bar. The transferMode field, set by
 * subclasses, chooses copy or move and also feeds the title.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Results;
using WelreLio.Storage;
using WelreLio.Threading;
using Xwt;

namespace WelreLio.Desktop.Commands.Attachments {
    public abstract class AttachmentInOutBrainCommand : BrainCommand {
        /// <summary>
        /// Assigned by each concrete subclass's constructor, and read by Title, Execute and
        /// TransferAll.
        /// </summary>
        protected TransferMode transferMode;

        /// <summary>
        /// True when every selected attachment is an external file or folder; LINQ All also returns
        /// true for an empty selection.
        /// </summary>
        private bool AllExternal => SelectedAttachments.All(delegate(SelectedAttachment item) {
            if (item.Attachment.Type != AttachmentType.ExternalFile) {
                return item.Attachment.Type == AttachmentType.ExternalFolder;
            }
            return true;
        });

        /// <summary>
        /// Same test for internal files and folders; for a mixed selection both this and
        /// AllExternal are false.
        /// </summary>
        private bool AllInternal => SelectedAttachments.All(delegate(SelectedAttachment item) {
            if (item.Attachment.Type != AttachmentType.InternalFile) {
                return item.Attachment.Type == AttachmentType.InternalFolder;
            }
            return true;
        });

        /// <summary>
        /// With zero or one attachment, the command shows only for exactly one that is available
        /// and targeted; with several, it shows exactly when IsEnabled allows it.
        /// </summary>
        public override bool IsVisible(CommandContext context) {
            if (SelectedAttachments.Count <= 1) {
                if (IsAvailable && IsAttachmentTarget) {
                    return SelectedAttachments.Count == 1;
                }
                return false;
            }
            return IsEnabled(context);
        }

        /// <summary>
        /// A batch must run in one direction, so several attachments are enabled only with no
        /// thought selected and all of them external or all internal.
        /// </summary>
        public override bool IsEnabled(CommandContext context) {
            if (SelectedAttachments.Count <= 1) {
                return IsAvailable;
            }
            if (SelectedThought == null) {
                if (!AllExternal) {
                    return AllInternal;
                }
                return true;
            }
            return false;
        }

        public override string Tooltip => base.Title;

        /// <summary>
        /// Made of a prefix, the transferMode name and a suffix: the base title when nothing is
        /// selected, a batch suffix for a uniform multi-selection, and a per-type suffix for a
        /// single item; a mixed selection or unknown type throws.
        /// </summary>
        public override string Title {
            get {
                if (SelectedAttachments.Count == 0) {
                    return base.Title;
                }
                string text = Decode("]JA^[/,a\u0017)\u0010\n\u0011\u0011íâàá²", "±ax\u0092\u00A0ý%Õ9Û") + transferMode.ToString();
                if (SelectedAttachments.Count > 1) {
                    if (AllExternal) {
                        return text + Decode("\n\u0005\u000B\u000B\u0016\u0008êåÿÑñÒÂöÉ£\u00A0¾", "\u008Dc\u0093Ô\"D");
                    }
                    if (AllInternal) {
                        return text + Decode("¾\u0091\u0097fieqpHbAO\r/\u0012%?\u000C\u0002", "99\rnÅª\u001AÕü\u000B");
                    }
                    throw new Exception(Decode("dVZ>=18\u0016\u000C\u0014W\u001FñøòùÉÅÊØÉä¿«©\u0085", "#\u008F+SûÐÖ±i\u0008¾¢ÄÑ"));
                }
                // For one attachment, the switch reads the SelectedAttachment's own Type, not
                // Attachment.Type.
                SelectedAttachment selected = SelectedAttachments[0];
                switch (selected.Type) {
                    case AttachmentType.InternalFile:
                        return text + Decode("\u00153\r\r \u0003\tËíÐëÁÎÀ", "");
                    case AttachmentType.ExternalFile:
                        return text + Decode("/\u0019\u001B\u001BÌâçõãÚÎßÓ", "");
                    case AttachmentType.InternalFolder:
                        return text + Decode("cC_^$:\0#)+\r0\u000Báîà", "");
                    case AttachmentType.ExternalFolder:
                        return text + Decode("", "");
                    default:
                        throw new Exception(Decode("ßÿýçÖÈ×Ï§\u00ADð¶ª\u0091\u008D\u0090\u0092ol~c>QUC_", ""));
                }
            }
        }

        /// <summary>
        /// Sums the first four key characters into a char seed, which wraps on overflow, then XORs
        /// character i with (seed + 7*i) % 255. Applying it again with the same key restores the
        /// input, because XOR undoes itself.
        /// </summary>
        private static string Decode(string encoded, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++) {
                array[i] = (char)(array[i] ^ ((seed + i * 7) % 255));
            }

            return new string(array);
        }

        /// <summary>
        /// For a batch, only an internal selection asks for a folder, and cancelling aborts. An
        /// external batch keeps the empty string, which TransferAll treats as an import.
        /// </summary>
        protected override void Execute(CommandContext context) {
            if (SelectedAttachments.Count > 1) {
                string text = "";
                if (AllInternal) {
                    text = SelectTargetFolder();
                    if (text == null) {
                        return;
                    }
                }

                TransferAll(text);
            }
            else {
                SelectedAttachment item = SelectedAttachments[0];
                AttachmentInfo attachment = item.Attachment;
                List<NoteAttachmentReference> references;
                List<AttachmentLink> links;
                Result<string> result;
                // Internal items leave the brain for a user-chosen folder; external items are
                // brought into it.
                if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
                {
                    string folder = SelectTargetFolder();
                    if (folder == null)
                    {
                        return;
                    }

                    // References and links are gathered before the transfer runs and rewritten
                    // with the same key only after it succeeds.
                    references = NoteAttachmentReference.FindReferences(item.Key);
                    links = AttachmentLink.FindLinks(item.Key);
                    // The attachment's Location is joined under the chosen folder, e.g. folder
                    // "/tmp/out" with location "a/b.txt" gives "/tmp/out/a/b.txt"; a rooted
                    // Location would replace the folder in Path.Combine.
                    string targetPath = Path.Combine(folder, attachment.Location);
                    result = AppServices.Attachments.ExportAttachment(attachment, targetPath, transferMode);
                }
                else
                {
                    references = NoteAttachmentReference.FindReferences(item.Key);
                    links = AttachmentLink.FindLinks(item.Key);
                    result = AppServices.Attachments.ImportAttachment(attachment, transferMode);
                }

                // If the transfer fails, references and links are left untouched.
                if (((IResult<Result<string>>)result).IsSuccess())
                {
                    foreach (NoteAttachmentReference reference in references)
                    {
                        reference.Update(item.Key);
                    }

                    foreach (AttachmentLink link in links)
                    {
                        link.Update(item.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool task with exception logging, so Execute returns at once. It
        /// registers an app task, posts a loading status message, updates that message from the
        /// service's count callback, then posts either a summary or an alert and finishes the task.
        /// </summary>
        private void TransferAll(string targetFolder) {
            Result<string> result;
            // Captured by both callbacks and only advanced by them, so any items the service never
            // reports count as not transferred in the summary.
            int processed = 0;
            int total = SelectedAttachments.Count;
            List<AttachmentInfo> attachments = (from item in SelectedAttachments
                                                select item.Attachment).ToList();
            TaskExtensions.EnableExceptionLogging(Task.Run(delegate {
                string text = ((transferMode == TransferMode.Copy) ? Localization.GetText(Decode("\n<=\u000F\u0005\u0016V2éûñÔÐêßÇÇ\u0083¥¿¿\u0092¡\u0081\u0082\u0092G~rsO\u0006lYM-.6", "Ì¦\u0093G°f9*"), 0, false) : Localization.GetText(Decode("", "H×\u0097©;\u0007"), 0, false));
                Guid guid = App.Tasks.Start(string.Format(Localization.GetText(Decode("", "¤\u0087gb\u009A|"), 0, false), processed, total, text));
                StatusBar statusBar = App.StatusBar;
                StatusMessage message = StatusMessage.Create(string.Format(Localization.GetText(Decode("SwD@\\]o\u0005  8+\u00191\u0016ðþÈüðÆÙøÖË©\u008F¦º\u008B\u0087Þ§\u008Cijf~QZ", ""), 0, false), processed, total, text), ((AttachmentService)AppServices.Attachments).Source, ((AttachmentService)AppServices.Attachments).CurrentBrain.Id, StatusMessage.MessageState.Loading, StatusKind.Progress);
                statusBar.Post(message);
                if (!string.IsNullOrEmpty(targetFolder))
                {
                    result = AppServices.Attachments.ExportAttachments(attachments, targetFolder, transferMode, delegate(int count)
                    {
                        processed = count;
                        // Percentage is truncated, e.g. 3 of 8 gives 37.5, stored as 37.
                        message.Progress = (int)((float)processed / (float)total * 100f);
                        message.Text = string.Format(Localization.GetText(Decode("", "Ô\u0007\u00ADW\u001AÛ"), 0, false), processed, total, text);
                        statusBar.Post(message);
                    });
                }
                else
                {
                    result = AppServices.Attachments.ImportAttachments(attachments, transferMode, delegate(int count)
                    {
                        processed = count;
                        message.Progress = (int)((float)processed / (float)total * 100f);
                        message.Text = string.Format(Localization.GetText(Decode("", "¦\u0014\u000C\u0093â"), 0, false), processed, total, text);
                        statusBar.Post(message);
                    });
                }

                // The progress message is switched to Idle before the outcome is shown, so it
                // stops displaying as loading.
                message.State = StatusMessage.MessageState.Idle;
                statusBar.Post(message);
                string text2 = "";
                // Items not reported, e.g. total 5 and processed 3 gives 2, which triggers the
                // alert listing both counts instead of the finished message.
                int num = total - processed;
                if (num > 0)
                {
                    text2 = string.Format(Localization.GetText(Decode("", ""), 0, false), processed, text) + Decode("9", "") + string.Format(Localization.GetText(Decode("", ""), 0, false), num, text);
                    statusBar.ShowAlert(Localization.GetText(Decode("=éæâúû\u008DçÞÎÚ\u0089¿\u0097´\u0092\u0090¶\u009E\u0092c~]uVFrE_,\"}", "") + transferMode.ToString() + Decode("!\u0015÷æô", "\u0092ú¶1"), 0, false), text2);
                }
                else
                {
                    text2 = string.Format(Localization.GetText(Decode("BduwMN\u001EzQ3)\u001C(\"\u0007\u001F\u000F;íç÷êéÉÚÚþ±«¸¶ñ®\u0088\u0095\u009Ffx", ":GN6à÷Ø;"), 0, false), processed, text);
                    statusBar.Post(StatusMessage.Create(text2, ((AttachmentService)AppServices.Attachments).Source, ((AttachmentService)AppServices.Attachments).CurrentBrain.Id, StatusMessage.MessageState.Finished, StatusKind.Progress));
                }

                // Closes the app task started above once the outcome has been posted.
                App.Tasks.Finish(guid);
            }));
        }

        /// <summary>
        /// Opens a single-folder chooser that can create folders. It starts at the last used
        /// folder, or at the Desktop when that setting is empty or the folder no longer exists. The
        /// choice is saved for next time, and null is returned on cancel.
        /// </summary>
        private string SelectTargetFolder() {
            SelectFolderDialog selectFolderDialog = new SelectFolderDialog(Localization.GetText(Decode("\r\"=&=\u0004\u000F_", "") + CommandToken, 0, false));
            if (string.IsNullOrEmpty(App.Settings.LastFolder) || !Directory.Exists(App.Settings.LastFolder))
            {
                App.Settings.LastFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }

            selectFolderDialog.CurrentFolder = App.Settings.LastFolder;
            selectFolderDialog.Multiselect = false;
            selectFolderDialog.CanCreateFolders = true;
            if (selectFolderDialog.Run())
            {
                App.Settings.LastFolder = selectFolderDialog.Folder;
                return selectFolderDialog.Folder;
            }

            return null;
        }
    }
}
