/*
 * Opens the AddNotesBomDialog for the active session over the main window, and is enabled only
 * while the brain view is active and editing is allowed.
 */
namespace WelreLio.Desktop.Commands
{
    [CommandId("Brain.AddNotesBOM")]
    public class AddNotesBomCommand : BrainCommand
    {
        protected override void Execute(CommandContext context)
        {
            AddNotesBomDialog dialog = new AddNotesBomDialog(AppCommand.ActiveSession);
            dialog.Run(AppCommand.MainWindow);
        }

        public override bool CanExecute(CommandContext context)
        {
            // CanEdit comes from BrainCommand and needs a writable brain with Owner access.
            return AppCommand.IsBrainViewActive && CanEdit;
        }
    }
}
