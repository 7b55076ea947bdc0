/*
 * Opens attachments either directly or through LaunchAttachmentCommand. The direct path is used
 * only when the attachment list has focus and a modifier key is held: web attachments open in a
 * tab and all others by file path. Availability depends on the editing state, focus and selection
 * count.
 */
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Storage;
using Xwt;

namespace WelreLio.Desktop.Plugins;

[KeyCommand("Attachment.OpenAttachment")]
public class OpenAttachmentCommand : AttachmentCommand {

    public override bool Enabled(CommandContext context) {
        if (!IsEditing || InAttachmentList) {
            if (AttachmentsFocused)
                return SelectedAttachments.Count == 1;
            // Without list focus, the current source needs at least one stored attachment.
            return CommandBase.HasAttachmentSource && ((AttachmentManager)CommandBase.AttachmentStore).GetAttachments(CommandBase.AttachmentSource.Id, CommandBase.AttachmentSource.SourceType).Count > 0;
        }
        return false;
    }

    protected override void Call(CommandContext context) {
        // Any modifier key, not a particular one, selects the direct-open path.
        if (AttachmentsFocused && context.Modifiers != ModifierKeys.None) {
            foreach (Attachment item in SelectedAttachments) {
                if (item.Type == AttachmentType.Web) {
                    PlatformServices.OpenTab(item.Url, true);
                }
                else {
                    PlatformServices.Open(item.FilePath);
                }
            }
        }
        else {
            CommandRegistry.Get<LaunchAttachmentCommand>().Execute(context);
        }
    }
}
