/*
 * Toggles whether the selected brain is hidden on the home view; IsChecked reports the current
 * hidden state.
 */
namespace WelreLio.Desktop.BrainCommands
{
	[CommandId("Brain.HideBrain")]
	public class HideBrainCommand : BrainCommand {
		public override bool CanExecute(CommandContext context) => HasBrain;
		public override bool IsVisible(CommandContext context) => HasBrain;

		public override bool IsChecked(CommandContext context) => MainWindow.HomeView.IsBrainHidden(Brain);

		protected override void Execute(CommandContext context) {
			App.Settings.ToggleBrainHidden(Brain.BrainId,
				Brain.UserId);
			// Redraws the home view so the toggled setting takes effect.
			MainWindow.HomeView.Refresh();
		}

	}
}
