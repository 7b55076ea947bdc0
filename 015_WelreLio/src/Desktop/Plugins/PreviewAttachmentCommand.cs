/*
 * Shows each selected attachment's location in the current tab's preview. It is enabled only when
 * the list has focus and exactly one item is selected. While editing, it is visible only inside
 * the attachment list.
 */
using WelreLio.Core;

namespace WelreLio.Desktop.Plugins;

[KeyCommand("Attachment.PreviewAttachment")]
public class PreviewAttachmentCommand : AttachmentCommand {
    public override bool Enabled(CommandContext context) {
        return AttachmentsFocused && SelectedAttachments.Count == 1;
    }

    public override bool Visible(CommandContext context) {
        if (IsEditing) {
            return InAttachmentList;
        }
        return true;
    }

    protected override void Call(CommandContext context) {
        foreach (AttachmentItem item in SelectedAttachments) {
            CommandBase.CurrentTab.ShowPreview(item.Location);
        }
    }
}
