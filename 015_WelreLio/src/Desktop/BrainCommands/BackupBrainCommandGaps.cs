// Gap: BackupDialog(brain), what the brain menu's Brain.BackupToBrainArchive (BackupBrainCommand.cs) opens and no file
// declares: the brain export dialog Dialogs/ExportBrainDialog.cs under another name (the command's other versions,
// listed as its copies, open it as BackupToArchiveDialog). The command hands it the brain
// of WelreLio.Model, whose id and name the dialog reads, and runs it over its window (Run is the dialog base's RunModal).
namespace WelreLio.Desktop.BrainCommands
{
    class BackupDialog : WelreLio.Dialogs.ExportBrainDialog
    {
        public BackupDialog(WelreLio.Model.Brain brain) : base(new BrainInfo { Id = brain.Id, Name = brain.Name })
        {
        }

        public string Run(Xwt.Window parent) => RunModal(parent);
    }
}
