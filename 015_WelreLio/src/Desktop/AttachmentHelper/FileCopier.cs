/*
 * Menu command that copies attachments, fixing the transfer direction to OutOfBrain for every run.
 */
using WelreLio.Core.Attachments;

namespace WelreLio.Desktop.AttachmentHelper
{
    [ModelDescriptor("Attachment.CopyFileInOutBrain")]
    public class FileCopier : FileCopyMoverBase
    {
        public FileCopier()
        {
            ServiceProvider = TransferDirection.OutOfBrain;
        }
    }
}
