/*
 * Opens find-and-replace for the active window, enabled only inside a brain window for the owner.
 */
namespace WelreLio.Desktop.BrainCommands
{
	[CommandId("Brain.FindAndReplace")]
	public class FindAndReplaceCommand : BrainCommand {
		protected override void Execute(CommandContext context) {
			FindReplaceDialog dialog = new FindReplaceDialog(
				AppCommand.ActiveWindow);
			dialog.Run(AppCommand.ParentWindow);
		}
		public override bool CanExecute(CommandContext context) {
			return AppCommand.IsInBrainWindow && IsOwner;
		}
	}
}
