/*
 * Opens a closed brain after resetting its active thoughts, and is visible exactly when it can
 * run.
 */
namespace WelreLio.Desktop.BrainCommands
{
	[CommandId("Brain.OpenBrainToHomeThought")]
	public class OpenBrainToHomeThoughtCommand : BrainCommand {
		public override bool CanExecute(CommandContext context) => 
			HasBrain && !AppCommand.IsInBrainWindow && 
			!Brain.IsOpen;
		public override bool IsVisible(CommandContext context) => 
			CanExecute(context);
		protected override void Execute(CommandContext context) {
			if (MainWindow.PrepareBrain(Brain.UserId,
			                            Brain.BrainId, false)) {
				// The reset runs only after PrepareBrain succeeds and before the tab opens, with
				// null as its third argument.
				App.BrainService.ResetActiveThoughts(
					Brain.BrainId, 
					Brain.UserId, 
					null);
				MainWindow.Tabs.OpenBrain(Brain);
			}
		}
		public override bool IsUndoable => false;

		public override bool RequiresWriteAccess => false;
	}
}
