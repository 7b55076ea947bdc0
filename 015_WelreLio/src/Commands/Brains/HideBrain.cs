/*
 * Toggles whether the selected brain is hidden, storing the flag in brain preferences by brain id
 * and user id. The checked state is read back from the brain list, which is refreshed after each
 * toggle.
 */
namespace WelreLio.Commands.Brains
{
	/// <summary>
	/// Summary description for HideBrain.
	/// </summary>
	[Command("Brain.HideBrain")]
	public class HideBrain : BrainCommand
	{
		public override bool IsEnabled(CommandContext context)
		{
			return HasBrain;
		}

		public override bool IsVisible(CommandContext context)
		{
			return HasBrain;
		}

		public override bool IsChecked(CommandContext context)
		{
			return Desktop.BrainList.IsHidden(Brain);
		}

		protected override void Execute(CommandContext context)
		{
			App.BrainPreferences.ToggleHidden(Brain.BrainId, Brain.UserId);
			Desktop.BrainList.Refresh();
		}
	}
}
