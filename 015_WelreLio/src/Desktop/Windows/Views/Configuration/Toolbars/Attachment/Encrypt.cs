/*
 * Toolbar command that encrypts file and image attachments in place. Each qualifying attachment is
 * stream-encrypted to a path with the encrypted extension tag appended. The original is deleted
 * once the encrypted file exists, and the node's attachment is refreshed.
 */
using System.IO;
using WelreLio.EncryptionUtilitiesUpdated;

namespace WelreLio.Desktop.Windows.Views.Configuration.Toolbars.Attachment
{
    [NodeToolbar("Attachment.Encrypt")]
    public class Encrypt : AttachmentToolbar
    {
        private static readonly ILogger logger = Logging.Create(nameof(Encrypt));

        public override bool IsEnabled(GraphNodeAttachmentToolbarContext context)
        {
            if (!CanEncrypt || IsEncrypted)
            {
                return false;
            }

            return true;
        }

        public override bool DisplayOnToolbar(GraphNodeAttachmentToolbarContext context)
        {
            // Hidden when already encrypted or when callbacks are not allowed. Any attachment that
            // is neither File nor Image hides it too, and it shows only for exactly one
            // attachment, so an empty list also returns false.
            if (IsEncrypted || AllowCallbackExecution == false)
            {
                return false;
            }

            foreach (var attachment in Attachments)
            {
                if (attachment.Info.Type != AttachmentType.File && attachment.Info.Type != AttachmentType.Image)
                {
                    return false;
                }
            }

            return Attachments.Count == 1;
        }

        protected override void DoActionInternal(GraphNodeAttachmentToolbarContext context)
        {
            foreach (var attachment in Attachments)
            {
                var ext = new SecureFileInfo(attachment.Location);
                // Only attachments whose secure file tag equals the localized secure extension tag
                // are encrypted; the others are silently skipped.
                if (ext.GetTag(App.SecureFileSettings) == Language.GetText(AppResources.SecureFileManager_SecureExtensionTag, 0, false))
                {
                    // File detection is paused, and the target path is marked pending before the
                    // encrypted file is written.
                    App.TextNodeContainer.PauseDetection();
                    var encryptedPath = attachment.Location + EncryptionUtilities.EncryptedExtensionTag;
                    SecureFileManager.MarkAsPending(encryptedPath);
                    EncryptionUtilities.FileEncryptStreaming(attachment.Location, encryptedPath, ext.Key, ext.IV, 1048576);
                    // The plain file is deleted only if the encrypted output exists, so a run that
                    // produced no output leaves the original in place.
                    if (File.Exists(encryptedPath))
                    {
                        File.Delete(attachment.Location);
                    }

                    App.CurrentBrain.ChangeAttachmentFromNode(attachment.NodeId, attachment.AttachmentTypeValue);
                }
            }
        }
    }
}
