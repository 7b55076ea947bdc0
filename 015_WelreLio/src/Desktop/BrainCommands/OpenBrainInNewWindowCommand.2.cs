/*
 * Opens a closed brain in a new window, and is visible exactly when it can run.
 */
namespace WelreLio.Desktop.BrainCommands
{
	[CommandId("Brain.OpenBrainInNewWindow")]
	public class OpenBrainInNewWindowCommand : BrainCommand {
		public override bool CanExecute(CommandContext context) => 
			HasBrain && !AppCommand.IsInBrainWindow && 
			!Brain.IsOpen;
		public override bool IsVisible(CommandContext context) => 
			CanExecute(context);
		protected override void Execute(CommandContext context) {
			if (MainWindow.PrepareBrain(Brain.UserId,
				Brain.BrainId, false)) {
				// Both trailing arguments are passed as null.
				MainWindow.OpenInNewWindow(Brain, null, null);
			}
		}
		public override bool IsUndoable => false;

		public override bool RequiresWriteAccess => false;
	}
}
