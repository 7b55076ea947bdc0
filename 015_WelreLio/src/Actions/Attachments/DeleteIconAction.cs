/*
 * Removes an icon from its owner. Both Enabled and DefaultAction act on the message publisher's
 * edited attachment when a publisher exists, and otherwise on the selected item. Deletion removes
 * the incoming Idea link that ties the icon to its idea, then closes the publisher if there is
 * one.
 */
using WelreLio.Core.Data;

namespace WelreLio.Actions.Attachments
{
    [Action("Icon.DeleteIcon")]
    public class DeleteIconAction : Action
    {
        public override bool Enabled(ActionContext actionContext)
        {
            if (Application.MessagePublisher != null)
            {
                // In the publisher case, editability is checked through the accessor's CanModify
                // for that attachment instead of the window's IsEditable flag.
                return Application.MessagePublisher.EditedAttachment.Metadata.Role == AttachmentRole.Icon && Action.MyMindAccessor.CanModify(EntityType.Attachment, Application.MessagePublisher.EditedAttachment.Id);
            }
            return Action.HasModelWindow && Action.SelectedItem.Metadata.Role == AttachmentRole.Icon && Action.IsEditable;
        }

        protected override void DefaultAction(ActionContext actionContext)
        {
            DataItem attachment;
            if (Application.MessagePublisher != null)
            {
                attachment = Application.MessagePublisher.EditedAttachment;
            }
            else
            {
                attachment = Action.SelectedItem;
            }
            // The role is checked again here, so that a non-icon item is left untouched even if
            // this runs without Enabled.
            if (attachment.Metadata.Role == AttachmentRole.Icon)
            {
                // Only the incoming link of type Idea that Find returns is deleted. The
                // attachment's other links remain.
                Link _attachmentOwner = Action.MyMindAccessor.GetLinks(attachment.Id, Link.Direction.Incoming, true).Item.Find(link => link.Type == LinkType.Idea);
                Action.MyMindAccessor.DeleteLink(_attachmentOwner.Id, true);
                if (Application.MessagePublisher != null)
                {
                    Application.MessagePublisher.Close();
                }
            }
        }
    }
}
