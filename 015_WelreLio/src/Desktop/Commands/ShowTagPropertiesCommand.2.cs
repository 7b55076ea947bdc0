/*
 * Opens the properties dialog for the selected tag rather than the active thought. The command is
 * enabled whenever a tag is selected, but it is not undoable and is hidden from menus.
 */
namespace WelreLio.Desktop.Commands
{
    [Command("Thought.ShowTagProperties")]
    public class ShowTagPropertiesCommand : CommandBase
    {
        public override bool CanExecute(CommandContext context)
        {
            return CommandBase.SelectedTagId != null;
        }

        public override bool IsUndoable
        {
            get
            {
                return false;
            }
        }

        public override bool IsShownInMenu
        {
            get
            {
                return false;
            }
        }

        protected override void ExecuteCore(CommandContext context)
        {
            // Does nothing while a properties dialog is already open.
            if (ThoughtPropertiesDialog.Current != null)
            {
                return;
            }
            // The tag is activated before the dialog is built for the same id. The pinned flag is
            // always false here.
            CommandBase.Brain.ActivateThought(CommandBase.SelectedTagId.Value, true, null);
            ThoughtPropertiesDialog dialog = new ThoughtPropertiesDialog(CommandBase.Host, CommandBase.Brain, CommandBase.SelectedTagId.Value, false);
            dialog.CenterOnOwner();
            // Fitting runs after centering, so it adjusts the final position to the main window's
            // screen.
            dialog.FitToScreen(CommandBase.MainWindow.Screen);
            dialog.Show();
        }

        public ShowTagPropertiesCommand()
        {
        }
    }
}
