/*
 * Menu command that moves attachments, fixing the transfer direction to InBrain for every run.
 */
using WelreLio.Core.Attachments;

namespace WelreLio.Desktop.AttachmentHelper
{
    [ModelDescriptor("Attachment.MoveFileInOutBrain")]
    public class FileMover : FileCopyMoverBase
    {
        public FileMover()
        {
            ServiceProvider = TransferDirection.InBrain;
        }
    }
}
