/*
 * Opens the brain access dialog modally over the main window. The command is visible whenever a
 * brain is selected, but is enabled only for brains whose location is not local-only.
 */
using WelreLio.Data;

namespace WelreLio.Commands.Brains
{
	/// <summary>
	/// Summary description for BrainAccessEdit.
	/// </summary>
	[Command("Brain.EditBrainAccess")]
	public class BrainAccessEdit : BrainCommand
	{
		public override bool IsEnabled(CommandContext context)
		{
			return HasBrain && Brain.Location != BrainLocation.LocalOnly;
		}

		public override bool IsVisible(CommandContext context)
		{
			return HasBrain;
		}

		protected override void Execute(CommandContext context)
		{
			var dialog = new BrainAccessDialog(Brain);
			dialog.ShowModal(Command.MainWindow);
		}
	}
}
