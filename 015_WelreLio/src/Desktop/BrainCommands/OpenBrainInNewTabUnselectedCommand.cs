/*
 * Prepares the selected closed brain and opens it in a new tab with false as the second argument,
 * outside brain windows only.
 */
namespace WelreLio.Desktop.BrainCommands
{
	using WelreLio.Processing;

	[CommandName("Brain.OpenBrainInNewTabUnselected")]
	public class OpenBrainInNewTabUnselectedCommand : BrainCommand
	{
		public override bool CanExecute(CommandContext context)
		{
			if (HasBrain && !IsBrainWindow)
			{
				return !Brain.IsOpen;
			}
			return false;
		}

		public override bool IsVisible(CommandContext context)
		{
			// The item is never shown in menus, and CanExecute still decides whether it runs.
			return false;
		}

		protected override void Execute(CommandContext context)
		{
			if (Workspace.PrepareBrain(Brain.UserId, Brain.BrainId, false))
			{
				Workspace.Tabs.OpenInNewTab(Brain, false);
			}
		}

		public override bool RequiresOpenBrain => false;

		public override bool RequiresSelection => false;
	}
}
