// Gap: what the command Brain.BackupToBrainArchive (BackupToBrainArchiveCommand.cs) calls and no file declares.
// - BackupToArchiveDialog(brain): the dialog that writes the brain into a brain archive. Its other versions open it with the
//   brain's header (MasterController/Applets/Applets.cs: new BackupToArchiveDialog(Brain) with a BrainInfo); it is the
//   brain export dialog Dialogs/ExportBrainDialog.cs (ExportBrainDialog(BrainInfo): a file chosen, the brain exported into
//   it) under another name. The command hands it the brain of WelreLio.Model, whose id and name the dialog reads, and runs
//   it over its window (Run is the dialog base's ShowModal, as BaseDialog names it).
// - AppCommand.MainWindow: the window a command's dialog runs over, the main window (DesktopApp.MainWindow).
namespace WelreLio.Desktop.Commands
{
    class BackupToArchiveDialog : WelreLio.Dialogs.ExportBrainDialog
    {
        public BackupToArchiveDialog(WelreLio.Model.Brain brain) : base(new BrainInfo { Id = brain.Id, Name = brain.Name })
        {
        }

        public string Run(Xwt.Window parent) => ShowModal(parent);
    }

    public abstract partial class AppCommand
    {
        public static Xwt.Window MainWindow => WelreLio.Desktop.DesktopApp.MainWindow;
    }
}
