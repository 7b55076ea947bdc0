/*
 * Creates a child thought under the inbox command's TargetThought for each selected inbox
 * attachment. It uses the location and format that ResolveLink works out, then activates the last
 * created child if the settings ask for it.
 */
using System;
using System.Linq;
using Xwt;
using WelreLio.Data;
using WelreLio.Logic;
using WelreLio.Logic.Attachments;
using WelreLio.Utils;

namespace WelreLio.Redesign.Commands
{
    [ContributionCommand("Attachment.MoveFromInboxToChild")]
    public class MoveFromInboxToChildCommand : InboxAttachmentCommand
    {
        #region GetTitle

        public override string GetTitle(CommandContext context)
        {
            return LocalizationStrings.Get(GetStringKey(SelectedAttachments.Count, null), 0, false);
        }

        #endregion

        #region GetDescription

        public override string GetDescription(CommandContext context)
        {
            return LocalizationStrings.Get(GetStringKey(SelectedAttachments.Count, null), 1, false);
        }

        #endregion

        #region IsEnabled

        public override bool IsEnabled(CommandContext context)
        {
            return InboxAttachmentCommand.IsInboxAvailable;
        }

        #endregion

        #region IsVisible

        public override bool IsVisible(CommandContext context)
        {
            return InboxAttachmentCommand.IsInboxVisible;
        }

        #endregion

        #region OnExecute

        protected override void OnExecute(CommandContext context)
        {
            BrainModel.Thought createdThought = null;
            // The parent id is read once, so every child created in the loop goes under the same
            // target thought.
            Guid parentId = InboxAttachmentCommand.TargetThought.Id;
            foreach (Attachment attachment in SelectedAttachments)
            {
                string location;
                ItemFormat format;
                // Unlike the action-item command, this keeps whatever ResolveLink returns for
                // every attachment type and throws for none.
                ResolveLink(attachment, true, out location, out format);
                createdThought = App.Brain.CreateChildFromAttachment(format, SourceType.File, attachment.Id, location, false, parentId);
            }
            // Only the last created child is activated, and only when SelectNewThought is set.
            if (createdThought != null && Workspace.Settings.SelectNewThought)
            {
                App.Navigator.Activate(createdThought);
            }
        }

        #endregion
    }
}
