/*
 * Sorts the brains list by name. It stores ByName as the sort preference, then sorts, refreshes
 * and saves the preferences, in that order. It is always executable and shows as checked while the
 * stored preference is ByName.
 */
using WelreLio.Desktop.Framework;

namespace WelreLio.Desktop.Commands
{
	[Command("View.SortBrainsByName")]
	public class SortBrainsByNameCommand : DesktopCommand
	{
		/// <summary>
		/// The key is the base command key with the Unscramble result appended.
		/// </summary>
		public override string CommandKey
		{
			get
			{
				return base.CommandKey + Unscramble("M\u007Fs@B\\^", "\u0005(\u0007ÚÖF");
			}
		}

		public override bool CanExecute(CommandContext context)
		{
			return true;
		}

		protected override void OnExecute(CommandContext context)
		{
			// When the brains list is null, the stored preference stays as it was.
			if (DesktopApp.BrainsList != null)
			{
				// The preference is set first because the following SortItems call takes no order
				// argument.
				AppState.Preferences.BrainsListSort = WelreLio.Model.BrainSortOrder.ByName;
				DesktopApp.BrainsList.SortItems();
				DesktopApp.BrainsList.RefreshView();
				DesktopApp.BrainsList.SavePreferences();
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

		public override bool IsChecked(CommandContext context)
		{
			return AppState.Preferences.BrainsListSort == WelreLio.Model.BrainSortOrder.ByName;
		}
	}
}
