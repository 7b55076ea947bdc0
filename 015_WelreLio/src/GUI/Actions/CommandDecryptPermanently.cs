/*
 * Turns decrypted attachments back into plain files. This happens for each selected attachment
 * whose decrypted copy lives at a different path from its stored file. The decrypted copy is
 * copied to the stored path without the encryption extension, the encrypted file is removed, and
 * the brain refreshes the attachment.
 */
using System.IO;
using WelreLio.Client;
using WelreLio.Core;

namespace WelreLio.Gui.Actions
{
	[Command("Attachment.DecryptPermanently")]
	public class CommandDecryptPermanently : AttachmentCommand
	{
		public override bool IsVisible(CommandContext context)
		{
			return IsDecrypted;
		}

		public override bool IsEnabled(CommandContext context)
		{
			return IsDecrypted && HasSelection;
		}

		protected override void Execute(CommandContext context)
		{
			foreach (Attachment attachment in SelectedAttachments)
			{
				string decryptedPath = AttachmentFiles.GetDecryptedPath(attachment.StoragePath);
				if (decryptedPath != null && decryptedPath != attachment.StoragePath)
				{
					// Drops the last EncryptedExtension.Length characters, so a storage path of
					// report.pdf followed by the extension becomes report.pdf.
					string targetPath = attachment.StoragePath.Remove(attachment.StoragePath.Length - FileEncryption.EncryptedExtension.Length);
					// An existing plain file is never overwritten: an error is shown and the
					// encrypted file stays.
					if (File.Exists(targetPath))
					{
						AppServices.Notifications.ShowError(Localizer.GetText(DecodeText("t%4=4;\u0006D5\u001D\u001CôôäïÇÍöÞÒ\u00A0\u008D¿¨\u0084\u0089\u008B\u008F¸}e`nR", ""), 0, false), Localizer.GetText(DecodeText("\u0092\u0083\u009E\u0087\u009Ado?\\zE_MK6,4\u00117\t\t2\u0016óíîòäáÓÛÊ´´", ""), 1, false));
					}
					else
					{
						File.Copy(decryptedPath, targetPath);
						// Because the copy comes first, the encrypted file is deleted only after
						// File.Copy returns without throwing.
						File.Delete(attachment.StoragePath);
					}
					((ClientBrain)App.Brain).RefreshAttachment(attachment.ThoughtId, attachment.Name);
				}
			}
		}

		private static string DecodeText(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				int mask = (seed + i * 7) % 255;
				chars[i] = (char)(chars[i] ^ mask);
			}
			return new string(chars);
		}
	}
}
