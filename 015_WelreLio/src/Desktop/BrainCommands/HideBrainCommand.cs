/*
 * Toggles whether the selected brain is hidden and shows the item as checked when the brain list
 * reports it hidden.
 */
namespace WelreLio.Desktop.BrainCommands
{
	using WelreLio.Processing;

	[CommandName("Brain.HideBrain")]
	public class HideBrainCommand : BrainCommand
	{
		public override bool CanExecute(CommandContext context)
		{
			return HasBrain;
		}

		public override bool IsVisible(CommandContext context)
		{
			return HasBrain;
		}

		public override bool IsChecked(CommandContext context)
		{
			return Workspace.BrainList.IsHidden(Brain);
		}

		protected override void Execute(CommandContext context)
		{
			App.BrainPreferences.ToggleHidden(Brain.BrainId, Brain.UserId);
			Workspace.BrainList.Reload();
			// The filter is applied again after the reload so the view follows the new hidden
			// state.
			Workspace.BrainList.Filter.Apply();
		}
	}
}
