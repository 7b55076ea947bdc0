/*
 * Opens the access dialog for the selected brain. The command is visible whenever a brain is
 * selected but enabled only when that brain is not in the ThoughtFolder location.
 */
using WelreLio.Client;

namespace WelreLio.Desktop.BrainCommands
{
	[CommandId("Brain.EditBrainAccess")]
	public class EditBrainAccessCommand : BrainCommand {
		public override bool CanExecute(CommandContext context) {
			return HasBrain && Brain.Location != BrainLocation.ThoughtFolder;
		}
		public override bool IsVisible(CommandContext context) {
			return HasBrain;
		}

		protected override void Execute(CommandContext context) {
			BrainAccessDialog dialog = new BrainAccessDialog(Brain);
			dialog.Run(AppCommand.ParentWindow);
		}
	}
}
