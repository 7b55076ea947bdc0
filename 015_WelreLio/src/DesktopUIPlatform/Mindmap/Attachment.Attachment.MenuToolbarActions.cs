/*
 * Deletes attachments from a brain and keeps the attachment UI in step. ExecuteAction uses the
 * selected attachments with the selection's brain, or, when there is no selection or it is empty,
 * all of the action's attachments with the main form's brain. One attachment is deleted
 * synchronously, with an error notice and a reload of its open viewers and editors on failure;
 * several are deleted on a background task that reports progress. After that call returns, an
 * empty attachments panel is closed and an in-place edit of a deleted attachment is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Client;
using WelreLio.Sys;
using Xwt;
using Xwt.Drawing;
using System.IO;

namespace WelreLio.DesktopUIPlatform.Mindmap
{
    /// <summary>
    /// Action to Delete an attachment
    /// </summary>
    [Action("Attachment.DeleteAttachment")]
    public class DeleteAttachmentAction : ActionBase
    {

        #region AttachedMenuToolbar

        

        /// <summary>
        /// Both texts come from the key chosen by attachment count: Description uses translation
        /// index 0 and ToolTip uses index 1 of the same key.
        /// </summary>
        public override string Description(IExecutionContext context)
        {
            return UIText.Translate(GetTextKey(this.Attachments.Count, null), 0, false);
        }
        public override string ToolTip(IExecutionContext context)
        {
            return UIText.Translate(GetTextKey(this.Attachments.Count, null), 1, false);
        }

        public override bool CanEnable(IExecutionContext context)
        {
            return this.CanEdit;
        }

        #endregion AttachedMenuToolbar

        protected override void ExecuteAction(IExecutionContext context)
        {
            List<EntityAttachment> attachments = this.SelectedAttachments;
            BrainClient brain = ActionBase.AttachmentSelection?.Brain;
            // The brain read above is null when there is no selection, so the attachments and the
            // brain are replaced together.
            if (ActionBase.AttachmentSelection == null || this.SelectedAttachments.Count == 0)
            {
                attachments = this.Attachments;
                brain = this.MainForm.Brain;
            }

            DeleteAttachments(brain, attachments);

            // DeleteAttachments does not wait for a deletion of several attachments, so this check
            // and the next may run while that task is still in progress.
            if (DesktopApp.AttachmentsWindow != null && DesktopApp.AttachmentsWindow.AttachmentsPanel.AttachmentList.GetAttachments().Count == 0)
            {
                PanelHelper.ClosePanel(DesktopApp.AttachmentsWindow.AttachmentsTab.RootWidget);
            }

            if (this.MainForm.MindmapPanel?.CurrentAttachmentEdit != null)
            {
                if (attachments.Find(attachment => attachment.ID == this.MainForm.MindmapPanel.CurrentAttachmentEdit.AttachmentID.Value) != null)
                {
                    this.MainForm.MindmapPanel.CurrentAttachmentEdit = null;
                }
            }
        }

        private void DeleteAttachments(BrainClient brain, List<EntityAttachment> attachments)
        {
            if (attachments.Count == 0)
                return;

            if (attachments.Count == 1)
            {
                // Open viewers and editors are collected before the delete, so they can be
                // reloaded from the same source file if it fails.
                List<AttachmentViewerWindow> viewers = AttachmentViewerWindow.FindOpen(attachments[0].SourceFile);
                List<AttachmentEditorWindow> editors = AttachmentEditorWindow.FindOpen(attachments[0].SourceFile);
                var result = brain.DeleteAttachment(attachments[0].ID, true);
                if (result.HasFailed())
                {
                    // The message body is the first reported error, or a translated fallback when
                    // Errors is null or empty.
                    AppServices.Notifier.ShowError(
                        UIText.Translate(DecodeText("", "\n«ã·"), 1, false),
                        result.Errors == null || result.Errors.Count == 0 ? UIText.Translate(DecodeText("", ""), 1, false) : result.Errors[0]);
                    foreach (AttachmentViewerWindow viewer in viewers)
                    {
                        viewer.Reload(attachments[0].SourceFile);
                    }
                    foreach (AttachmentEditorWindow editor in editors)
                    {
                        editor.Reload(attachments[0].SourceFile);
                    }
                }
                return;
            }

            // For two or more attachments the work is queued with Task.Run and the method returns
            // without waiting.
            TaskHelpers.EnableExceptionLogging(Task.Run(() =>
            {
                Guid operation = AppServices.Operations.Start(UIText.Translate(DecodeText("Àüû÷þÌÆ××´é\u008A°°\u0086\u009E\u0098\u0096gFza}@B\\]Q2>", "æø®òßD"), 0, false));
                var notifier = AppServices.Notifier;
                ProgressNotification progress = ProgressNotification.Create(
                    UIText.Translate(DecodeText("\\P_SZ(*+;(M.\u0014\u0014\u001AòäúüãÝÄÖÝ\u00AD¡¶´\u0095\u009B", "\u001E¶\u001B-Y[\n\u0018"), 0, false),
                    brain.Id, brain.Info.Name, ProgressNotification.States.Started, NotificationKind.Progress);
                notifier.Post(progress);

                List<Guid> ids = new List<Guid>();
                string message;
                foreach (EntityAttachment attachment in attachments)
                {
                    ids.Add(attachment.ID);
                }

                brain.DeleteAttachments(ids, true, percent =>
                {
                    progress.Progress = percent;
                    AppServices.Notifier.Post(progress);
                });

                // Once the bulk delete returns, the progress notice is marked Finished, a separate
                // Succeeded message is posted and the operation is ended; if anything above
                // throws, none of these steps run.
                progress.State = ProgressNotification.States.Finished;
                notifier.Post(progress);

                message = UIText.Translate(DecodeText("æÚÁÝ\u00A0¢¼½±\u0092Ãµ\u008FwkrprCC@H\u0006,<2*\0\u0008", "¸\u008E\u0006ZLW\"dÔ"), 0, false);
                AppServices.Notifier.Post(ProgressNotification.Create(message, brain.Id, brain.Info.Name, ProgressNotification.States.Succeeded, NotificationKind.Message));
                AppServices.Operations.End(operation);
            }));
        }

        /// <summary>
        /// Character i is XORed with (seed + 7i) % 255, where seed is the sum of the key's first
        /// four characters; with a seed of 200, character 2 uses (200 + 14) % 255 = 214.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
