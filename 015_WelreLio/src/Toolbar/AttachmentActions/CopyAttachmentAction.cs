/*
 * Copies the resolved attachments to the clipboard, then shows a success notification: one
 * localized message for a single attachment, and another that takes the count as its argument for
 * several.
 */
using WelreLio.Core;

namespace WelreLio.Toolbar.AttachmentActions
{
	[ToolbarActionOrder("Attachment.CopyAttachment")]
	public class CopyAttachmentAction : AttachmentToolbarAction
	{

		public override bool IsEnabled(ToolbarContext context)
		{
			return this.HasAttachments;
		}

		protected override void Execute(ToolbarContext context)
		{
			AppServices.Clipboard.CopyAttachments(this.Attachments);
			// Attachments is recomputed on each access, so the count is read again after copying.
			if (this.Attachments.Count == 1)
			{
				Brain.Ui.Notifications.Show(Notification.Create(Localization.GetText(CopyAttachmentAction.DecodeString("Æ¢", ""), 0, false), Notification.Style.Success, NotificationPlacement.Default));
				return;
			}
			Brain.Ui.Notifications.Show(Notification.Create(Localization.GetText(CopyAttachmentAction.DecodeString("´d{|wzA\u0005sM4&-=1\u0006\u0004\u0005\u000BQÅáýëÀÆÑÅÚ", ""), new string[]
			{
				this.Attachments.Count.ToString()
			}), Notification.Style.Success, NotificationPlacement.Default));
		}

		/// <summary>
		/// Seed is the sum of the key's first four characters, and each character i is XORed with
		/// (seed + 7*i) % 255.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
