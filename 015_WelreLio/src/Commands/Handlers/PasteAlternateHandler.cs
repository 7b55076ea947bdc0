/*
 * Backs the alternate-paste command. It is visible only while an active editor can paste, and
 * enabled only when editing is also allowed and the active content is not read-only. Execution
 * tries the focused paste target first and otherwise hands off to the application's paste
 * controller.
 */
using WelreLio.Core;

namespace WelreLio.Commands.Handlers
{
	[CommandId("Edit.PasteAlternate")]
	public class PasteAlternateHandler : CommandHandler
	{
		public override bool IsVisible(CommandEventInfo eventInfo)
		{
			if (CommandHandler.ActiveEditor == null)
				return false;

			return CommandHandler.ActiveEditor.CanPaste;
		}

		public override bool IsEnabled(CommandEventInfo eventInfo)
		{
			return IsVisible(eventInfo) && CommandHandler.IsEditable && !CommandHandler.ActiveBrain.IsReadOnly;
		}

		public override string Label => DecodeString("", "%\u0014ÊJÒüS¹\u0097Ø©Ox8\u0083");

		public override string ShortcutText => DesktopApp.Platform.IsMac ? DecodeString("_LG\\YQ\"c\u0011?\u000B\u001D^'\u001FöøöÍÈÜÇðÒ¶¦³\u00AD\u0094\u008E\u0080\u0092", "") : DecodeString("", "");

		protected override void Execute(CommandEventInfo eventInfo)
		{
			IPasteTarget part = CommandHandler.FocusedPasteTarget;
			// A null target, or one without alternate paste, falls through to the application-wide
			// controller.
			if (part != null && part.CanPasteAlternate)
			{
				part.PasteAlternate();
				return;
			}

			DesktopApp.PasteController.PasteAlternate();
		}

		private static string DecodeString(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// Each character is XORed with the key-derived seed plus seven times its index,
				// reduced modulo 255, so the same key applied twice restores the input.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
