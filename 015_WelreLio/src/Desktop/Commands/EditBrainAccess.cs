/*
 * Opens the brain access dialog on the main window for a remote brain; the command is visible for
 * any remote brain but enabled only when the user's access is not ReadOnly.
 */
using WelreLio.Brains;

namespace WelreLio.Desktop.Commands
{
    [CommandDescriptor("Brain.EditBrainAccess")]
    public class EditBrainAccess : CommandBase
    {
        public override bool IsEnabledInternal(BrainScreen brainScreen)
        {
            return RemoteBrainAccess && Brain.AccessType != BrainAccessType.ReadOnly;
        }

        public override bool IsVisibleInternal(BrainScreen brainScreen)
        {
            return RemoteBrainAccess;
        }

        protected override void RunInternal(BrainScreen brainScreen)
        {
            BrainAccessDialog brainAccessDialog = new BrainAccessDialog(Brain);
            brainAccessDialog.Run(MenuCommand.MainWindow);
        }
    }
}
