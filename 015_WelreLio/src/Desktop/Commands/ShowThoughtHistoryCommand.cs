/*
 * Shows the thought-history dialog for the active item. The dialog is placed beside the item's
 * visual when one exists and is centered on the owner otherwise. It is then fitted to the main
 * window's screen.
 */
namespace WelreLio.Desktop.Commands
{
    [Command("Thought.ShowThoughtHistory")]
    public class ShowThoughtHistoryCommand : CommandBase
    {
        public override bool CanExecute(CommandContext context)
        {
            return CommandBase.HasActiveThought;
        }

        protected override void ExecuteCore(CommandContext context)
        {
            // Pending edits are committed before the dialog is built from the brain.
            DesktopApp.CommitEdits(false);
            // The id comes from BrainView.ActiveItem, while the command is enabled only by
            // HasActiveThought.
            ThoughtHistoryDialog dialog = new ThoughtHistoryDialog(CommandBase.Host, CommandBase.Brain, CommandBase.BrainView.ActiveItem.Id, WelreLio.Core.Model.HistoryKind.Thought);
            WelreLio.Client.Plex.ThoughtVisual visual = CommandBase.BrainView.ActiveVisual;
            if (visual != null)
            {
                dialog.PlaceNear(CommandBase.Host, visual);
            }
            else
            {
                dialog.CenterOnOwner();
            }
            dialog.FitToScreen(CommandBase.MainWindow.Screen);
            dialog.Show();
        }

        public ShowThoughtHistoryCommand()
        {
        }
    }
}
