/*
 * Switches the current plex to Expanded view mode, with the whole command gated by the
 * ExpandedViewEnabled flag. When that flag is off, the command is not executable, visible,
 * available or shown in menus. It appears checked only while a plex exists and is in Expanded
 * mode. Unless view-mode notices are suppressed, switching shows a notification whose undo action
 * returns the plex to Normal mode.
 */
using WelreLio.Desktop.Framework;

namespace WelreLio.Desktop.Commands
{
	[Command("View.Expanded")]
	public class ExpandedViewCommand : DesktopCommand
	{
		public override bool CanExecute(CommandContext context)
		{
			return AppState.ExpandedViewEnabled && DesktopCommand.HasPlex;
		}

		public override bool IsVisible(CommandContext context)
		{
			return AppState.ExpandedViewEnabled;
		}

		public override bool IsAvailable
		{
			get
			{
				return AppState.ExpandedViewEnabled;
			}
		}

		public override bool ShowInMenu
		{
			get
			{
				return AppState.ExpandedViewEnabled;
			}
		}

		public override bool IsChecked(CommandContext context)
		{
			return DesktopCommand.HasPlex && DesktopCommand.Plex.Settings.ViewMode == WelreLio.Model.Views.ViewMode.Expanded;
		}

		/// <summary>
		/// Unlike CanExecute and IsChecked, this method does not test HasPlex. It relies on running
		/// only after CanExecute has passed.
		/// </summary>
		protected override void OnExecute(CommandContext context)
		{
			DesktopCommand.Plex.SetViewMode(WelreLio.Model.Views.ViewMode.Expanded);
			// The undo always targets Normal, not whatever mode the plex had before the switch.
			if (!AppState.SuppressViewModeNotice)
			{
				Notifications.ShowWithUndo(DesktopApp.MainWindow.NotificationArea, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("8÷éößÅÁÛßÒªå\u0093½\u0096\u0086\u0080\u0096\u0099`Gs`ORZFu-\u001a#7", "Jàràù¡ò¶ÆÂ+"), 0, false), 15, delegate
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
