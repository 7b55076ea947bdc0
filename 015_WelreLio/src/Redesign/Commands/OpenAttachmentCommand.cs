/*
 * Opens the selected attachments: file links by full path, and all other types by their location.
 * With no attachment selection, or with no command source, it hands off to OpenThoughtCommand.
 */
using System;
using Xwt;
using WelreLio.Data;
using WelreLio.Logic;
using WelreLio.Logic.Attachments;
using WelreLio.Utils;

namespace WelreLio.Redesign.Commands
{
    [ContributionCommand("Attachment.OpenAttachment")]
    public class OpenAttachmentCommand : AttachmentCommand
    {
        #region IsEnabled

        public override bool IsEnabled(CommandContext context)
        {
            // In read-only mode the command is enabled only if WorksInReadOnlyMode allows it.
            if (!IsReadOnlyMode || WorksInReadOnlyMode)
            {
                if (HasAttachmentSelection)
                {
                    // An explicit selection enables the command only when exactly one attachment
                    // is selected.
                    return SelectedAttachments.Count == 1;
                }
                // Without a selection, the active thought must have at least one attachment.
                return App.HasActiveThought && App.Brain.FindAttachments(App.ActiveThought.Id, App.ActiveThought.Kind).Count > 0;
            }
            return false;
        }

        #endregion

        #region OnExecute

        protected override void OnExecute(CommandContext context)
        {
            // A context with CommandSource.None skips the attachment path, even when attachments
            // are selected.
            if (HasAttachmentSelection && context.Source != CommandSource.None)
            {
                foreach (Attachment attachment in SelectedAttachments)
                {
                    // File links open by FullPath; every other type goes to OpenLocation with its
                    // Location.
                    if (attachment.Type == AttachmentType.FileLink)
                    {
                        SelectionHelper.Open(attachment.FullPath, true);
                    }
                    else {
                        SelectionHelper.OpenLocation(attachment.Location);
                    }
                }
            }
            else {
                // Falls back to the registered OpenThoughtCommand and passes along the same
                // context.
                CommandRegistry.Get<OpenThoughtCommand>().Execute(context);
            }
        }

        #endregion
    }
}
