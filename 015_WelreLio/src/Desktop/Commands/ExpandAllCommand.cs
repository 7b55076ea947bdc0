/*
 * Expands all items in the current plex, and is disabled while the plex is in Outline view mode.
 * After expanding, a notification with an undo action may be shown: this happens when the plex is
 * then in Outline mode and view-mode notices are not suppressed. The undo switches the plex back
 * to Normal mode.
 */
using WelreLio.Desktop.Framework;

namespace WelreLio.Desktop.Commands
{
	[Command("View.ExpandAll")]
	public class ExpandAllCommand : DesktopCommand
	{
		public override bool CanExecute(CommandContext context)
		{
			return DesktopCommand.HasPlex && !(DesktopCommand.Plex.Settings.ViewMode == WelreLio.Model.Views.ViewMode.Outline);
		}

		protected override void OnExecute(CommandContext context)
		{
			DesktopCommand.Plex.ExpandAll();
			// The mode is tested after ExpandAll returns. Because CanExecute rules out Outline
			// beforehand, this notice fires when ExpandAll leaves the plex in Outline mode.
			if (!AppState.SuppressViewModeNotice && DesktopCommand.Plex.Settings.ViewMode == WelreLio.Model.Views.ViewMode.Outline)
			{
				Notifications.ShowWithUndo(DesktopApp.MainWindow.NotificationArea, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÎýóøáÏÛÍ©¨\u00a0û\u009d\u0087\u009c\u0090\u0096cbjY}ZEDLL\u000f#\u0004)\r", "Æ\u0090aÏÍ"), 0, false), 15, delegate
				{
					DesktopCommand.Plex.SetViewMode(WelreLio.Model.Views.ViewMode.Normal);
				});
			}
		}

		private static string Unscramble(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			int num = 0;
			while (num < array.Length)
			{
				array[num] = (char)((int)array[num] ^ ((int)c + num * 7) % 255);
				num++;
			}
			return new string(array);
		}
	}
}
