/*
 * Toolbar-only variant of the location editor command. It is always enabled, appears on the
 * toolbar only for one editable URL attachment, and is hidden from the contextual menu and the
 * menu.
 */
using WelreLio.MindMap.NodeAttachmentType;

namespace WelreLio.Desktop.Windows.Views.Configuration.Toolbars.Attachment
{
    [NodeToolbar("Attachment.EditLocationToolbar")]
    public class EditLocationToolbar : EditLocation
    {
        public override bool IsEnabled(GraphNodeAttachmentToolbarContext context)
        {
            return true;
        }

        public override bool DisplayOnToolbar(GraphNodeAttachmentToolbarContext context)
        {
            // Uses the same test as the base IsEnabled, so here the condition controls visibility
            // instead of enablement.
            return IsEditable && Attachments.Count == 1 && Attachments[0].AttachmentType == AttachmentType.Url;
        }

        public override bool DisplayOnContextual
        {
            get { return false; }
        }

        public override bool DisplayOnMenu
        {
            get { return false; }
        }
    }
}
