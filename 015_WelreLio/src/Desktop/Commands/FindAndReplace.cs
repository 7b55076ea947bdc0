/*
 * Opens the find-and-replace dialog on the main window, enabled only while a brain is open and the
 * user has admin rights.
 */
namespace WelreLio.Desktop.Commands
{
    [CommandDescriptor("Brain.FindAndReplace")]
    public class FindAndReplace : CommandBase
    {
        protected override void RunInternal(BrainScreen brainScreen)
        {
            // Uses the active brain screen, not the brainScreen argument.
            FindAndReplaceDialog findAndReplaceDialog = new FindAndReplaceDialog(MenuCommand.ActiveBrainScreen);
            findAndReplaceDialog.Run(MenuCommand.MainWindow);
        }

        public override bool IsEnabledInternal(BrainScreen brainScreen)
        {
            return MenuCommand.IsBrainOpen && HasAdminRights;
        }
    }
}
