/*
 * Toolbar command that decrypts encrypted attachments by handing each attachment id to the text
 * node container. It is enabled for any encrypted selection but shown on the toolbar only for a
 * single attachment.
 */
namespace WelreLio.Desktop.Windows.Views.Configuration.Toolbars.Attachment
{
    [NodeToolbar("Attachment.Decrypt")]
    public class Decrypt : AttachmentToolbar
    {
        public override bool IsEnabled(GraphNodeAttachmentToolbarContext context)
        {
            return IsEncrypted;
        }

        public override bool DisplayOnToolbar(GraphNodeAttachmentToolbarContext context)
        {
            // Because this requires AllowDecryptPermanently to be false and the permanent-decrypt
            // command requires it to be true, the two buttons never appear on the toolbar
            // together.
            return IsEncrypted && !AllowDecryptPermanently && Attachments.Count == 1;
        }

        protected override void DoActionInternal(GraphNodeAttachmentToolbarContext context)
        {
            foreach (var attachment in Attachments)
            {
                App.TextNodeContainer.DecryptFile(attachment.AttachmentId);
            }
        }
    }
}
