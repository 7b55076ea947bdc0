/*
 * Opens a modal find-and-replace dialog on the current brain, enabled only while a brain view is
 * active and the user has full access.
 */
namespace WelreLio.Commands.Brains
{
	/// <summary>
	/// Summary description for FindAndReplace.
	/// </summary>
	[Command("Brain.FindAndReplace")]
	public class FindAndReplace : BrainCommand
	{
		protected override void Execute(CommandContext context)
		{
			var dialog = new FindReplaceDialog(Command.CurrentBrain);
			dialog.ShowModal(Command.MainWindow);
		}

		public override bool IsEnabled(CommandContext context)
		{
			return Command.IsBrainViewActive &&
			       HasFullAccess;
		}
	}
}
