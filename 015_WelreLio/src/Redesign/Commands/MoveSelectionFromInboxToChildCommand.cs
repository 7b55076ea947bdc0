/*
 * Lets the user pick one thought and imports each selected inbox attachment into it. The command
 * is offered only when more than one attachment is selected. The work happens in the picker's
 * callback after the user has chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.Data;
using WelreLio.Logic;
using WelreLio.Logic.Attachments;
using WelreLio.Utils;

namespace WelreLio.Redesign.Commands
{
    [ContributionCommand("Attachment.MoveSelectionFromInboxToChild")]
    public class MoveSelectionFromInboxToChildCommand : InboxAttachmentCommand
    {
        #region IsEnabled

        public override bool IsEnabled(CommandContext context)
        {
            return IsVisible(context) && InboxAttachmentCommand.IsInboxAvailable;
        }

        #endregion

        #region IsVisible

        public override bool IsVisible(CommandContext context)
        {
            // Needs at least two selected attachments; the other inbox commands cover the case of
            // a single attachment.
            return InboxAttachmentCommand.IsInboxVisible && SelectedAttachments.Count > 1;
        }

        #endregion

        #region OnExecute

        protected override void OnExecute(CommandContext context)
        {
            // The selection is read once and captured by the callback, which runs only after the
            // user has picked a thought.
            List<Attachment> attachments = SelectedAttachments;
            ThoughtPicker.Show(PickerTarget.Thought, PickerSelection.Single, true, (List<PickedEntry> pickedEntries) =>
                {
                    // If the picker returns no entries, nothing is imported.
                    PickedEntry target = pickedEntries.Count > 0 ? pickedEntries[0] : null;
                    if (target != null)
                    {
                        foreach (Attachment attachment in attachments)
                        {
                            string location;
                            ItemFormat format;
                            ResolveLink(attachment, true, out location, out format);
                            // The picked entry is cast to IAttachmentSource to serve as the import
                            // target. No created thought is activated here.
                            App.Brain.ImportAttachment(attachment.Id, (IAttachmentSource) target, format, SourceType.File, false, location);
                        }
                    }
                });
        }

        #endregion
    }
}
