/*
 * Shows decrypt only for encrypted attachments and enables it only when one attachment is selected
 * and not yet decrypted; the work is handed to the main window.
 */
using WelreLio.Core;

namespace WelreLio.Gui.Actions
{
	[Command("Attachment.Decrypt")]
	public class CommandDecrypt : AttachmentCommand
	{
		public override bool IsVisible(CommandContext context)
		{
			return IsEncrypted;
		}

		public override bool IsEnabled(CommandContext context)
		{
			return IsEncrypted && !IsDecrypted && SelectedAttachments.Count == 1;
		}

		protected override void Execute(CommandContext context)
		{
			foreach (Attachment attachment in SelectedAttachments)
			{
				App.MainWindow.DecryptAttachment(attachment.Id);
			}
		}
	}
}
