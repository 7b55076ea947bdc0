/*
 * Encrypts a single internal file or image attachment with a password. Execute asks for a password
 * and hint in a dialog and saves pending changes. It then writes an encrypted copy next to the
 * file, deletes the plain file once that copy exists, and refreshes the attachment in the brain.
 */
using System.IO;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Sys.Logging;

namespace WelreLio.Gui.Actions
{
	[Command("Attachment.Encrypt")]
	public class CommandEncrypt : AttachmentCommand
	{
		/// <summary>
		/// Created once for the type when the class initializes, with its name produced by
		/// DecodeText.
		/// </summary>
		private static readonly ILogger Log = LogManager.GetLogger(DecodeText("\u00025\u0001)\0\u0018éé\u00A0ÑùÐÁÅ×Ïè\u008E»¶\u008F\u0088\u009E\u0093\u008D(N{k[hDC_&$>?\u000F\u001C;\u00194çäüÚÏÊÃÔÒ§", "ü½JQWtÐR\u00852\u0097\u00AD["));

		public override bool IsVisible(CommandContext context)
		{
			if (!SupportsEncryption || IsEncrypted)
			{
				return false;
			}
			return true;
		}

		public override bool IsEnabled(CommandContext context)
		{
			if (IsEncrypted || !HasSelection)
			{
				return false;
			}

			// Any selected attachment that is not an internal file or image disables the command;
			// otherwise exactly one attachment must be selected.
			foreach (Attachment attachment in SelectedAttachments)
			{
				if (attachment.Entry.Type != AttachmentEntry.AttachmentType.InternalFile && attachment.Entry.Type != AttachmentEntry.AttachmentType.InternalImage)
				{
					return false;
				}
			}
			return SelectedAttachments.Count == 1;
		}

		protected override void Execute(CommandContext context)
		{
			foreach (Attachment attachment in SelectedAttachments)
			{
				EncryptDialog dialog = new EncryptDialog(attachment.Path);
				// Proceeds only when the dialog's result equals the localized text built here.
				if (dialog.Run(App.MainFrame) == Localizer.GetText(DecodeText("\u008E¸¹³\u0089\u008AÚ¾micaoR\u0003qU!;)'*", "x\u0012VéÖ<obX³Í\u0094¢ZDÞ\u0014"), 0, false))
				{
					App.MainWindow.SaveChanges();
					string encryptedPath = attachment.Path + FileEncryption.EncryptedExtension;
					// Removes any leftover encrypted file first, so the new output does not meet
					// an old one.
					AttachmentFiles.EnsureDeleted(encryptedPath);
					FileEncryption.EncryptFile(attachment.Path, encryptedPath, dialog.Password, dialog.Hint, 1048576);
					// The plain file is removed only if the encrypted file was written, so a
					// failed encryption keeps the original.
					if (File.Exists(encryptedPath))
					{
						File.Delete(attachment.Path);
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
