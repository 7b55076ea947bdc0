/*
 * Collapses everything in the current plex view. It is enabled only when a plex exists and the
 * plex reports that collapsing all is possible.
 */
using WelreLio.Desktop.Framework;

namespace WelreLio.Desktop.Commands
{
	[Command("View.CollapseAll")]
	public class CollapseAllCommand : DesktopCommand
	{
		public override bool CanExecute(CommandContext context)
		{
			return DesktopCommand.HasPlex && DesktopCommand.Plex.CanCollapseAll();
		}

		protected override void OnExecute(CommandContext context)
		{
			DesktopCommand.Plex.CollapseAll();
		}
	}
}
