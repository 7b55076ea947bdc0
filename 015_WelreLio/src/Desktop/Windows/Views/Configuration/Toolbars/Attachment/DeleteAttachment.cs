/*
 * Toolbar command that deletes attachments and then tidies up the UI. The action uses the active
 * node's selected attachments, or falls back to every attachment in the current brain. One
 * attachment is deleted synchronously with a result dialog and removal callbacks. Several
 * attachments are deleted on a background task that reports progress through a task-bar label and
 * a process state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Desktop.Resources.Internationalization;

namespace WelreLio.Desktop.Windows.Views.Configuration.Toolbars.Attachment
{
    [NodeToolbar("Attachment.DeleteAttachment")]
    public class DeleteAttachment : AttachmentToolbar
    {
        /// <summary>
        /// The resource key depends on the attachment count, so the text can differ for one or
        /// several attachments. Index 0 holds the description and index 1 the shortcut keys.
        /// </summary>
        public override string GetDescription(GraphNodeAttachmentToolbarContext context)
        {
            return Language.GetText(GetToolbarText(Attachments.Count, null), 0, false);
        }

        public override string GetShortcutKeys(GraphNodeAttachmentToolbarContext context)
        {
            return Language.GetText(GetToolbarText(Attachments.Count, null), 1, false);
        }

        public override bool DisplayOnToolbar(GraphNodeAttachmentToolbarContext context)
        {
            return AllowCallbackExecution;
        }

        protected override void DoActionInternal(GraphNodeAttachmentToolbarContext context)
        {
            var attachments = SelectedAttachments;
            var brain = ActiveNode?.Brain;
            // If there is no active node or nothing is selected, the whole Attachments list of the
            // current brain is used instead of the active node's selection.
            if (ActiveNode == null || SelectedAttachments.Count == 0)
            {
                attachments = Attachments;
                brain = App.CurrentBrain;
            }

            DeleteAttachments(brain, attachments);
            // When the explorer tree has no selection, focus goes back to the graph tabs so
            // keyboard focus is not left on a removed item.
            if (MainViews.MainWindow != null && MainViews.MainWindow.treeExplorer.Tree.GetSelectedItems().Count == 0)
            {
                Helper.FocusWidget(MainViews.MainWindow.textNodeContainer.tabsGraph);
            }

            // Clears the attachment panel's current item only when it was one of the attachments
            // just deleted.
            if (App.AttachmentPanel?.CurrentAttachment != null && attachments.Find(a =>
                a.AttachmentId == App.AttachmentPanel.CurrentAttachment.AttachmentId.Value) != null)
            {
                App.AttachmentPanel.CurrentAttachment = null;
            }
        }

        private void DeleteAttachments(Brain brain, List<NodeAttachment> attachments)
        {
            // An empty list does nothing, so no dialog or task is started.
            if (attachments.Count == 0)
            {
                return;
            }

            if (attachments.Count == 1)
            {
                // Toolbars and attachment types for the location are resolved before the delete is
                // issued. Their OnAfterAttachmentRemoved hooks run only if the delete succeeds.
                var commands = GraphNodeAttachmentToolbar.GetToolbars(attachments[0].Location);
                var attachmentTypes = AttachmentTypeHandler.GetAttachmentTypes(attachments[0].Location);
                var strex = brain.DeleteAttachment(attachments[0].AttachmentId, true);
                if (strex.Succeeded())
                {
                    // Shows the success text when Errors is null or empty; otherwise it shows the
                    // first error string. A failed delete shows nothing.
                    AllModels.BrainWindowTaskBarInstance.ShowMessageDialogBox(Language.GetText(ConfigNodeAttachmentResources.DeleteAttachment_Title, 1, false), strex.Errors == null || strex.Errors?.Count == 0 ? Language.GetText(ConfigNodeAttachmentResources.DeleteAttachment_SuccessMessage, 1, false) : strex.Errors[0]);
                    foreach (var command in commands)
                    {
                        command.OnAfterAttachmentRemoved(attachments[0].Location);
                    }

                    foreach (var attachmentType in attachmentTypes)
                    {
                        attachmentType.OnAfterAttachmentRemoved(attachments[0].Location);
                    }
                }

                return;
            }

            // For several attachments the work runs on a thread-pool task, and exceptions from it
            // go to the task logger rather than to the caller.
            TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                var pid = AllModels.ProcessManager.AddIndeterminateProcessState(Language.GetText(ConfigNodeAttachmentResources.DeleteAttachment_Title, 0, false));
                var taskBar = AllModels.BrainWindowTaskBarInstance;
                var blabel = DynamicLabel.Create(Language.GetText(ConfigNodeAttachmentResources.DeleteAttachment_DeletingAttachments, 0, false), brain.Name, brain.Info.Id, DynamicLabel.ProgressState.Indeterminate, ExClickStatus.Close);
                taskBar.IncludeDynamicLabel(blabel);
                var ids = new List<Guid>();
                foreach (var attachment in attachments)
                {
                    ids.Add(attachment.AttachmentId);
                }

                // Each progress report updates the same label and re-submits it so the task bar
                // shows the new value.
                brain.DeleteAttachments(ids, true, progress =>
                {
                    blabel.Progress = progress;
                    AllModels.BrainWindowTaskBarInstance.IncludeDynamicLabel(blabel);
                });
                blabel.State = DynamicLabel.ProgressState.Completed;
                taskBar.IncludeDynamicLabel(blabel);
                var msg = Language.GetText(ConfigNodeAttachmentResources.AttachmentsDeleted, 0, false);
                AllModels.BrainWindowTaskBarInstance.IncludeDynamicLabel(DynamicLabel.Create(msg, brain.Name, brain.Info.Id, DynamicLabel.ProgressState.Information, ExClickStatus.None));
                // The indeterminate process state added at the start of the task is removed only
                // after the completion and information labels are posted.
                AllModels.ProcessManager.RemoveProcessState(pid);
            }));
        }
    }
}
