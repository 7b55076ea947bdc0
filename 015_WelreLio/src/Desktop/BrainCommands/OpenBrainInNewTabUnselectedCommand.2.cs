/*
 * Opens a closed brain in a new tab with false passed to OpenInNewTab. The command is never
 * visible, although it can still run.
 */
namespace WelreLio.Desktop.BrainCommands
{
	[CommandId("Brain.OpenBrainInNewTabUnselected")]
	public class OpenBrainInNewTabUnselectedCommand : BrainCommand {
		public override bool CanExecute(CommandContext context) => 
			HasBrain && !AppCommand.IsInBrainWindow && 
			!Brain.IsOpen;
		public override bool IsVisible(CommandContext context) => false;
		protected override void Execute(CommandContext context) {
			// If PrepareBrain fails, nothing is opened.
			if (MainWindow.PrepareBrain(Brain.UserId,
				Brain.BrainId, false)) {
				MainWindow.Tabs.OpenInNewTab(Brain, false);
			}
		}
		public override bool IsUndoable => false;

		public override bool RequiresWriteAccess => false;
	}
}
