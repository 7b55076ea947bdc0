/*
 * Toolbar action that is visible only when every resolved attachment is a file-type attachment,
 * and reveals each of them in the platform file manager. It is enabled only for exactly one such
 * attachment, so the loop in Execute normally runs once. The tooltip joins two decoded strings
 * with TooltipSeparator, and Mac uses a different pair.
 */
using WelreLio.Core;

namespace WelreLio.Toolbar.AttachmentActions
{
	[ToolbarActionOrder("Attachment.AttachmentInfo")]
	public class AttachmentInfoAction : AttachmentToolbarAction
	{
		public override bool IsVisible(ToolbarContext context)
		{
			return this.AreAllFileAttachments;
		}

		public override bool IsEnabled(ToolbarContext context)
		{
			return this.AreAllFileAttachments && this.Attachments.Count == 1;
		}

		protected override void Execute(ToolbarContext context)
		{
			foreach (Attachment attachment in this.Attachments)
			{
				AppServices.Shell.RevealInFileManager(attachment.FullPath);
			}
		}

		public override string Tooltip
		{
			get
			{
				if (Platform.IsMac)
				{
					return AttachmentInfoAction.DecodeString("PuLENXYj", "qJ}Ù¾\u0093") + TooltipSeparator + AttachmentInfoAction.DecodeString("", "H\n»>èG:\u0089Âª:\u0091\u0001Ä");
				}
				return AttachmentInfoAction.DecodeString("Fc~w@FK\u0018", "") + TooltipSeparator + AttachmentInfoAction.DecodeString("·¸\u009F\u0093", "=¨\u001Cæ\u00ADc\u0019");
			}
		}

		/// <summary>
		/// Reads key[0] to key[3], so the key needs at least four characters; their sum is the
		/// seed, and character i is XORed with (seed + 7*i) % 255. With a seed of 300, character 2
		/// is XORed with 59, and running the routine twice gives back the input.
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
