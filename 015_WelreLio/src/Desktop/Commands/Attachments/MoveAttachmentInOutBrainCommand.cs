/*
 * Registers the attachment transfer command in move mode, so attachments are relocated rather than
 * duplicated.
 */
using WelreLio.Core.Attachments;

namespace WelreLio.Desktop.Commands.Attachments {
    [Command("Attachment.MoveFileInOutBrain")]
    public class MoveAttachmentInOutBrainCommand : AttachmentInOutBrainCommand {
        public MoveAttachmentInOutBrainCommand() => transferMode = TransferMode.Move;
    }
}
