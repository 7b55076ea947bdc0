/*
 * Reloads the brains list, passing false to Reload. The command is always executable and does
 * nothing when no brains list exists.
 */
using WelreLio.Desktop.Framework;

namespace WelreLio.Desktop.Commands
{
	[Command("View.RefreshBrainsList")]
	public class RefreshBrainsListCommand : DesktopCommand
	{
		public override bool CanExecute(CommandContext context)
		{
			return true;
		}

		protected override void OnExecute(CommandContext context)
		{
			if (DesktopApp.BrainsList != null)
			{
				DesktopApp.BrainsList.Reload(false);
			}
		}
	}
}
