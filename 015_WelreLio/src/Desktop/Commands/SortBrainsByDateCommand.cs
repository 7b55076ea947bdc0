/*
 * Sorts the brains list by date. It stores ByDate as the sort preference, re-sorts the items,
 * refreshes the view and saves the preferences, in that order. It is always executable and shows
 * as checked while the stored preference is ByDate.
 */
using WelreLio.Desktop.Framework;

namespace WelreLio.Desktop.Commands
{
	[Command("View.SortBrainsByDate")]
	public class SortBrainsByDateCommand : DesktopCommand
	{
		public override string CommandKey
		{
			get
			{
				return base.CommandKey + Unscramble("", "");
			}
		}

		public override bool CanExecute(CommandContext context)
		{
			return true;
		}

		protected override void OnExecute(CommandContext context)
		{
			// Without a brains list nothing happens, and the preference is not changed either.
			if (DesktopApp.BrainsList != null)
			{
				// SortItems takes no order argument, so the preference must be set before it is
				// called.
				AppState.Preferences.BrainsListSort = WelreLio.Model.BrainSortOrder.ByDate;
				DesktopApp.BrainsList.SortItems();
				DesktopApp.BrainsList.RefreshView();
				DesktopApp.BrainsList.SavePreferences();
			}
		}

		public override bool IsChecked(CommandContext context)
		{
			return AppState.Preferences.BrainsListSort == WelreLio.Model.BrainSortOrder.ByDate;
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
