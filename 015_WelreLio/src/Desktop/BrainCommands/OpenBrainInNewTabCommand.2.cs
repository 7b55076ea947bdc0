/*
 * Opens a closed brain in a new, selected tab, and is visible exactly when it can run.
 */
namespace WelreLio.Desktop.BrainCommands
{
	[CommandId("Brain.OpenBrainInNewTab")]
	public class OpenBrainInNewTabCommand : BrainCommand {
		public override bool CanExecute(CommandContext context) => 
			HasBrain && !AppCommand.IsInBrainWindow && 
			!Brain.IsOpen;
		public override bool IsVisible(CommandContext context) => 
			CanExecute(context);
		protected override void Execute(CommandContext context) {
			// The tab opens only if PrepareBrain succeeds; the true argument differs from the
			// unselected variant.
			if (MainWindow.PrepareBrain(Brain.UserId,
				Brain.BrainId, false)) {
				MainWindow.Tabs.OpenInNewTab(Brain, true);
			}
		}
		public override bool IsUndoable => false;

		public override bool RequiresWriteAccess => false;
	}
}
