/*
 * Two actions for encrypted attachments. DecryptAttachmentAction is shown for encrypted
 * attachments and is enabled for a single one that is not yet decrypted; it asks the mindmap view
 * to decrypt each attachment by ID. DecryptAttachmentPermanentlyAction is shown once a decrypted
 * copy exists and is enabled only when editing is allowed. It replaces the encrypted file on disk
 * with that copy and tells the brain the attachment changed.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;
using System.IO;

namespace WelreLio.DesktopUIPlatform.Mindmap
{  
    [Action("Attachment.Decrypt")]
    public class DecryptAttachmentAction : ActionBase
    {
        #region Public methods.

        public override bool CanDisplay(IExecutionContext context)
        {
            return this.IsEncrypted;
        }

        public override bool CanEnable(IExecutionContext context)
        {
            return this.IsEncrypted && !this.IsDecrypted && this.Attachments.Count == 1;
        }

        protected override void ExecuteAction(IExecutionContext context)
        {
            foreach (EntityAttachment ea in Attachments)
            {
                this.MainForm.MindmapView.DecryptAttachment(ea.ID);
            }
        }

        #endregion Public methods

    }

    [Action("Attachment.DecryptPermanently")]
    public class DecryptAttachmentPermanentlyAction : ActionBase
    {
        #region Public methods

        public override bool CanDisplay(IExecutionContext context)
        {
            return this.IsDecrypted;
        }

        public override bool CanEnable(IExecutionContext context)
        {
            return this.IsDecrypted && this.CanEdit;
        }


        protected override void ExecuteAction(IExecutionContext context)
        {

            foreach (EntityAttachment ea in Attachments)
            {
                var fileNameWithoutEncryption = DecryptedFiles.GetDecryptedPath(ea.LocalPath);
                // Attachments with no decrypted copy, or whose decrypted path equals LocalPath,
                // are skipped.
                if (fileNameWithoutEncryption != null && fileNameWithoutEncryption != ea.LocalPath)
                {
                    // The plain path is cut by length alone: a 20-character LocalPath with a
                    // 4-character extension keeps its first 16 characters, so LocalPath must end
                    // with the extension.
                    string unEncryptedPath = ea.LocalPath.Remove(ea.LocalPath.Length - EncryptedAttachments.ENCRYPTED_FILE_EXTENSION.Length);
                    // An existing plain file is never overwritten; an error is shown and both
                    // files stay as they are.
                    if (File.Exists(unEncryptedPath))
                    {
                        AppServices.Notifier.ShowError(
                            UIText.Translate(DecodeText("\u008B¨§¨\u0083\u008E\u0095ÙºcnfbR]USx, 6\u001B\r\u001A\n\u0017\u0019ýÎêðÓÓÝ", "¤\u008B¶ß\u007FAÍSP¿e"), 0, false),
                            UIText.Translate(DecodeText("ÓÀßÀÛ¦\u00ADá\u0092¸\u0087\u0099\u008B\u0089umkPtHNsU2\"/1%&\u0012\u0018\u000B\u000Bõ", "#¥ûÙØ("), 1, false));
                    }
                    else
                    {
                        // File.Copy throws on failure, so the encrypted file is deleted only after
                        // the plain copy has been written.
                        File.Copy(fileNameWithoutEncryption, unEncryptedPath);
                        File.Delete(ea.LocalPath);
                    }
                    this.MainForm.Brain.VisualAttachmentUpdated(ea.FileName, ea.FileLocation);
                }
            }
        }
        #endregion Public methods

        private static string DecodeText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }




}
