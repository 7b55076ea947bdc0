/*
 * Reveals the single selected attachment's file or folder in the system file manager, or shows a
 * message when neither exists at its full path. It is visible only when a local file is involved.
 * Its label wraps the selected count in unscrambled text, with a separate string pair on macOS.
 */
using System;
using System.IO;
using WelreLio.Core.DataExchange.Models;
using WelreLio.Common;
using WelreLio.Common.Attachments;
using WelreLio.Utilities;
using WelreLio.Model;

namespace WelreLio.Desktop.Actions
{
	[Action("Attachment.ShowInFolder")]
	public class ShowInFolderAction : AttachmentAction
	{
		public override bool IsEnabled(InputUIContext context)
		{
			return HasLocalFile && SelectedAttachments.Count == 1;
		}
		public override bool IsVisible(InputUIContext context)
		{
			return HasLocalFile;
		}
		public override string Label
		{
			get
			{
				if (WelreLio.Common.Platform.IsMac)
				{
					return Unscramble("ÚÏÊÃÔÒ§ä", "IÏÕª-ö") + SelectedCount + Unscramble("ÊÑÂÉ", "\u0087RÎìÕW¦0Ué");
				}
				return Unscramble("", "") + SelectedCount + Unscramble("²£\u0092m", "");
			}
		}
		protected override void Execute(InputUIContext context)
		{
			Attachment attachment = SelectedAttachments[0];
			// Directories pass as well, so folder attachments can be revealed; any other path
			// falls through to the message.
			if ((File.Exists(attachment.FullPath) || Directory.Exists(attachment.FullPath)))
			{
				App.Ui.RevealInFileManager(attachment.FullPath);
				return;
			}
			App.Messages.ShowMessage(Localizer.GetText(Unscramble("\u009A»\u0096\u009F\u0092\u009Dg'QcjDO[W$&;x\u001B\r\u0007\u00177ïóÈúéÍÎ", "\u007F\u0008]òYxÜ¹æþ"), 0, false), Localizer.GetText(Unscramble("ô¥´½´»\u0086Ä°\u008Ctfm}qFDE\u0016|'#:4\u0016&\0\u0012\u0010ÈåàéÈÆÈðÔ¨®", "\n\u0093Ü?D1æ\u0098lx\tÅ\u008A"), 1, false));
		}
		/// <summary>
		/// Same XOR as the other actions: the seed is the sum of the key's first four chars, plus 7
		/// per position, mod 255.
		/// </summary>
		private static string Unscramble(string text, string key)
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
