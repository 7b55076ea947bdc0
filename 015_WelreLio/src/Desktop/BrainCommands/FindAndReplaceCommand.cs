/*
 * Opens find-and-replace on the current session, allowed only inside a brain window and only for
 * the brain's owner.
 */
namespace WelreLio.Desktop.BrainCommands
{
	using WelreLio.Processing;

	[CommandName("Brain.FindAndReplace")]
	public class FindAndReplaceCommand : BrainCommand
	{
		protected override void Execute(CommandContext context)
		{
			FindAndReplaceDialog dialog = new FindAndReplaceDialog(CurrentSession);
			dialog.Run(MainWindow);
		}

		public override bool CanExecute(CommandContext context)
		{
			if (IsBrainWindow)
			{
				return IsBrainOwner;
			}
			return false;
		}
	}
}
