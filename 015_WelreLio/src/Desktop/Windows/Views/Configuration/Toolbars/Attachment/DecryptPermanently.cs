/*
 * Toolbar command that swaps each encrypted attachment file for a plain copy on disk. For every
 * attachment it asks the secure file manager for a decrypted path, copies that file to the
 * original name without the encrypted tag, deletes the encrypted file, and then refreshes the
 * node's attachment.
 */
using System.Collections.Generic;
using System.IO;
using CalsaVia.IO;

namespace WelreLio.Desktop.Windows.Views.Configuration.Toolbars.Attachment
{
    [NodeToolbar("Attachment.DecryptPermanently")]
    public class DecryptPermanently : AttachmentToolbar
    {
        public override bool IsEnabled(GraphNodeAttachmentToolbarContext context)
        {
            return AllowDecryptPermanently;
        }

        public override bool DisplayOnToolbar(GraphNodeAttachmentToolbarContext context)
        {
            return AllowDecryptPermanently && AllowCallbackExecution;
        }

        protected override void DoActionInternal(GraphNodeAttachmentToolbarContext context)
        {
            foreach (var attachment in Attachments)
            {
                var decryptedPath = SecureFileManager.GetDecryptedPath(attachment.PathTarget);
                // A null path, or one equal to the stored path, means there is no separate
                // decrypted copy, so that attachment is skipped entirely.
                if (decryptedPath != null && decryptedPath != attachment.PathTarget)
                {
                    // Cuts exactly the length of the encrypted extension tag off the end, so a
                    // name ending in that tag becomes the same name without it.
                    var target = attachment.PathTarget.Remove(attachment.PathTarget.Length - EncryptionUtilities.EncryptedExtensionTag.Length);
                    // An existing file at the target is never overwritten. The user gets an error
                    // dialog and the encrypted file is kept, but the attachment is still refreshed
                    // below.
                    if (File.Exists(target))
                    {
                        AllModels.BrainWindowTaskBarInstance.ShowMessageDialogBox(Language.GetText(AppResources.Error_Continue_, 0, false), Language.GetText(AppResources.SecureFileManager_FileExistsOnDestination, 1, false));
                    }
                    else
                    {
                        File.Copy(decryptedPath, target);
                        File.Delete(attachment.PathTarget);
                    }

                    App.CurrentBrain.ChangeAttachmentFromNode(attachment.NodeId, attachment.AttachmentTypeValue);
                }
            }
        }
    }
}
