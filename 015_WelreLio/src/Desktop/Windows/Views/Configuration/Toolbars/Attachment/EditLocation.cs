/*
 * Toolbar command that opens the location editor for a single URL attachment. It prefers an
 * attachment-specific toolbar command. Without one, it anchors the editor near the attachment's
 * item in the attachment panel, or at the mouse when the item has no screen position.
 */
using WelreLio.Core;
using WelreLio.MindMap.NodeAttachmentType;

namespace WelreLio.Desktop.Windows.Views.Configuration.Toolbars.Attachment
{
    [NodeToolbar("Attachment.EditLocation")]
    public class EditLocation : AttachmentToolbar
    {
        public override bool IsEnabled(GraphNodeAttachmentToolbarContext context)
        {
            // Enabled only for an editable selection of exactly one attachment whose type is Url.
            return IsEditable && Attachments.Count == 1 && Attachments[0].AttachmentType == AttachmentType.Url;
        }

        protected override void DoActionInternal(GraphNodeAttachmentToolbarContext context)
        {
            var attachment = Attachments[0];
            // A command from GetToolbar takes priority. When there is none and either the mind
            // control or the attachment panel is missing, nothing happens.
            var command = GetToolbar(attachment);
            if (command != null)
            {
                NodeAttachmentEditor.EditNodeAttachmentFromToolbar(command, attachment,
                    NodeAttachmentEditor.EditNodeAttachmentMode.EditLocation);
            }
            else if (MainViews.MindControl != null && App.AttachmentPanel != null)
            {
                var coordinates = App.AttachmentPanel.GetItemScreenLocationFromNode(attachment.AttachmentId);
                if (coordinates.HasValue)
                {
                    // Offsets the editor from the item's screen point: an item at (200, 300) gives
                    // (210, 288).
                    var boundaries = new Xwt.Point(coordinates.Value.X + 10, coordinates.Value.Y - 12);
                    NodeAttachmentEditor.EditNodeAttachmentFromToolbar(App.AttachmentPanel.Widget, attachment,
                        NodeAttachmentEditor.EditNodeAttachmentMode.EditLocation, boundaries, false);
                }
                else
                {
                    // Falls back to the mouse position, anchored on the text node container unless
                    // its graph tabs are disposed, in which case the attachment panel widget is
                    // used.
                    if (!App.TextNodeContainer.tabsGraph.IsDisposed)
                    {
                        NodeAttachmentEditor.EditNodeAttachmentFromToolbar(App.TextNodeContainer, attachment,
                            NodeAttachmentEditor.EditNodeAttachmentMode.EditLocation, Xwt.Desktop.MouseLocation, true);
                    }
                    else
                    {
                        NodeAttachmentEditor.EditNodeAttachmentFromToolbar(App.AttachmentPanel.Widget, attachment,
                            NodeAttachmentEditor.EditNodeAttachmentMode.EditLocation, Xwt.Desktop.MouseLocation, true);
                    }
                }
            }
        }
    }
}
