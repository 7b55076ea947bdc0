/*
 * Fixes the shared move/copy attachment to copy mode by setting its transfer type in the
 * constructor.
 */
using WelreLio.Core.Files;

namespace WelreLio.Desktop.Attachments
{
    [AttachmentId("Attachment.CopyFileInOutBrain")]
    public class CopyFileInOutBrainAttachment : MoveCopyFileAttachment
    {
        public CopyFileInOutBrainAttachment()
        {
            MoveCopyFileAttachmentType = FileTransferMode.Copy;
        }
    }
}
