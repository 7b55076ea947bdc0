/*
 * Fixes the shared move/copy attachment to move mode by setting its transfer type in the
 * constructor.
 */
using WelreLio.Core.Files;

namespace WelreLio.Desktop.Attachments
{
    [AttachmentId("Attachment.MoveFileInOutBrain")]
    public class MoveFileInOutBrainAttachment : MoveCopyFileAttachment
    {
        public MoveFileInOutBrainAttachment()
        {
            MoveCopyFileAttachmentType = FileTransferMode.Move;
        }
    }
}
