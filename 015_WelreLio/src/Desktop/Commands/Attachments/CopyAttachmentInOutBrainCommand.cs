/*
 * Registers the attachment transfer command in copy mode, so attachments are duplicated rather
 * than relocated.
 */
using WelreLio.Core.Attachments;

namespace WelreLio.Desktop.Commands.Attachments {
    [Command("Attachment.CopyFileInOutBrain")]
    public class CopyAttachmentInOutBrainCommand : AttachmentInOutBrainCommand {
        public CopyAttachmentInOutBrainCommand() => transferMode = TransferMode.Copy;
    }
}
