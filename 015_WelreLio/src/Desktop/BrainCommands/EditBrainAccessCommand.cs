/*
 * Opens the access-editing dialog for the selected brain; it is shown whenever a brain exists but
 * runs only for brains that are not Local.
 */
namespace WelreLio.Desktop.BrainCommands
{
	using WelreLio.BrainModel;
	using WelreLio.Processing;

	[CommandName("Brain.EditBrainAccess")]
	public class EditBrainAccessCommand : BrainCommand
	{
		public override bool CanExecute(CommandContext context)
		{
			if (HasBrain)
			{
				// Any location other than Local enables the command.
				return Brain.Location != BrainLocation.Local;
			}
			return false;
		}

		public override bool IsVisible(CommandContext context)
		{
			return HasBrain;
		}

		protected override void Execute(CommandContext context)
		{
			EditBrainAccessDialog dialog = new EditBrainAccessDialog(Brain);
			dialog.Run(MainWindow);
		}
	}
}
