/*
 * Prepares the selected closed brain and opens it in a new tab, outside brain windows only.
 */
namespace WelreLio.Desktop.BrainCommands
{
	using WelreLio.Processing;

	[CommandName("Brain.OpenBrainInNewTab")]
	public class OpenBrainInNewTabCommand : BrainCommand
	{
		public override bool CanExecute(CommandContext context)
		{
			if (HasBrain && !IsBrainWindow)
			{
				return !Brain.IsOpen;
			}
			return false;
		}

		/// <summary>
		/// The item is hidden rather than greyed out whenever it cannot run.
		/// </summary>
		public override bool IsVisible(CommandContext context)
		{
			return CanExecute(context);
		}

		protected override void Execute(CommandContext context)
		{
			if (Workspace.PrepareBrain(Brain.UserId, Brain.BrainId, false))
			{
				// Passes true here, while OpenBrainInNewTabUnselectedCommand passes false.
				Workspace.Tabs.OpenInNewTab(Brain, true);
			}
		}

		public override bool RequiresOpenBrain => false;

		public override bool RequiresSelection => false;
	}
}
