/*
 * Opens a backup dialog for the current brain over the main window; the entry shows whenever a
 * brain exists but is enabled only for a writable brain on a local connection.
 */
using WelreLio.Diagnostics;
using WelreLio.Model;

namespace WelreLio.Desktop.BrainCommands
{
    [BrainMenuId("Brain.BackupToBrainArchive")]
    public class BackupBrainCommand : ABrainExplorerMenuCommand
    {
        public override bool IsEnabled(BrainMenuCommandContext context)
        {
            return
            HasBrain &&
            !CurrentBrain.IsReadOnly &&
            IsLocalEditableBrain;
        }

        public override bool IsVisible(BrainMenuCommandContext context)
        {
            return HasBrain;
        }

        protected override void Execute(BrainMenuCommandContext context)
        {
            var backupDialog = new BackupDialog(CurrentBrain);
            backupDialog.Run(ABrainMenuCommand.MainWindow);
        }
    }
}
