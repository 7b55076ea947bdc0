/*
 * Encrypts a single file attachment on disk. It is shown only when encryption is enabled and the
 * attachment is not yet encrypted. It is enabled only for exactly one editable file reference or
 * file attachment. When an attachment's policy mode matches a fixed translated value, it ends any
 * edit in progress and writes an encrypted copy beside the source with the encrypted extension,
 * using the policy's password phrase and salt. It then deletes the source once the encrypted file
 * exists and notifies the brain.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;
using System.IO;
using AttachmentTypes = WelreLio.Core.Attachment.AttachmentTypes;

namespace WelreLio.DesktopUIPlatform.Mindmap
{
    [Action("Attachment.Encrypt")]
    public class EncryptAttachmentAction : ActionBase
    {
        #region Public methods

        public override bool CanDisplay(IExecutionContext context)
        {
            if (!this.IsEncryptionEnabled)
                return false;
            if (this.IsEncrypted)
                return false;
            return true;
        }

        public override bool CanEnable(IExecutionContext context)
        {
            if (this.IsEncrypted || !this.CanEdit)
                return false;

            // Any attachment that is neither a file reference nor a file attachment disables the
            // action before the count is checked.
            foreach (EntityAttachment ea in Attachments)
            {
                if (ea.Attachment.Type != AttachmentTypes.FileReference && ea.Attachment.Type != AttachmentTypes.FileAttachment)
                    return false;
            }
            return this.Attachments.Count == 1;
        }

        protected override void ExecuteAction(IExecutionContext context)
        {
                foreach (EntityAttachment ea in Attachments)
                {
                    AttachmentPolicy policy = new AttachmentPolicy(ea.SourceFile);

                    if (policy.GetMode(this.MainForm.Settings) == UIText.Translate(DecodeText("áÅÒÖ®¯á\u0093³\u0087\u0099\u008B\u0089u&Jx~VRBM", ""), 0, false))
                    {
                        this.MainForm.MindmapView.EndEdition();

                        var encryptedPath = ea.SourceFile + EncryptedAttachments.ENCRYPTED_FILE_EXTENSION;
                        // Clears any DecryptedFiles entry for the target path before the new
                        // encrypted file is written.
                        DecryptedFiles.Remove(encryptedPath);
                        EncryptedAttachments.EncryptFile(ea.SourceFile, encryptedPath, policy.EncryptionPasswordPhrase, policy.EncryptionSaltValue, 1024 * 1024);

                        // The source is deleted only if the encrypted file is present afterwards;
                        // the brain is notified either way.
                        if (File.Exists(encryptedPath))
                        {
                            File.Delete(ea.SourceFile);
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

        private static readonly WelreLio.Sys.Logging.ILogger log = WelreLio.Sys.Logging.LogProvider.GetLogger(DecodeText("\u00A0\u0093fHcyvH\u0003p^1\"$8.K/\u001C\u0017ìéáòî\u008AèÝÉ¹\u0086º¡½\u0080\u0082\u009C\u009DnsZzU@E_{P+ 55\u0006", "ÛñYÍ[\u00180\u0011jxÇå:\u009AÔ"));

    }
}
