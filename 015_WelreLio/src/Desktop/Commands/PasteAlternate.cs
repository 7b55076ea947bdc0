/*
 * Shows the command only while the active plex is text editing, and enables it only when the plex
 * is also focused. Execution goes through the current clipboard target if it supports alternate
 * paste, otherwise through the main window. Mac and other platforms use separate encoded TextKey
 * values.
 */
namespace WelreLio.Desktop.Commands
{
	[CommandId("Edit.PasteAlternate")]
	public class PasteAlternate : Command
	{
		public override bool IsVisible(CommandContext context)
		{
			// Checking for null first keeps IsTextEditing from being read on a missing plex.
			if (Command.ActivePlex == null)
			{
				return false;
			}

			return Command.ActivePlex.IsTextEditing;
		}

		public override bool IsEnabled(CommandContext context)
		{
			// Reusing IsVisible keeps its null-plex guard ahead of the focus check.
			return IsVisible(context) && Command.IsPlexFocused;
		}

		public override string HelpTopic
		{
			get
			{
				return Decode("¥\u001b\u0015Ãø~`\u007FqyaÂÀÁÔ¶ÉÐÐÚúùôüþÀÉÝä","Õõ½ÇÕ½¸Ø");
			}
		}

		public override string TextKey
		{
			get
			{
				if (DesktopApp.Platform.IsMac)
				{
					return Decode("°\u0095odqyz\u000BiWS5f\u001F7.\u0010\u000E%\u0010ôïÈúîÎËÅÌÖ¨ª", "jd\u00ADwì¼Jâ");
				}

				return Decode("\u0093¸³\u0088\u008D\u009D\u009E,Lt~j\u000B|RI5-\u0018?)\u000C\u0004\u0007\rÆèüøý×ÞØÖØ", "%\u0083UÒFü½x{îDx");
			}
		}

		protected override void OnExecute(CommandContext context)
		{
			ClipboardTarget primaryClipboard = Command.ClipboardTarget;
			// A null target and a target that cannot alternate-paste both fall back to the main
			// window.
			if (primaryClipboard != null && primaryClipboard.CanPasteAlternate)
			{
				primaryClipboard.PasteAlternate();
			}
			else
			{
				DesktopApp.MainWindow.PasteAlternate();
			}
		}

		private static string Decode(string text, string key)
		{
			char c = ((char)(key[0] + key[1] + key[2] + key[3]));
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (((c + i * 7) % 255)));
			}

			return new string(array);
		}
	}
}
