/*
 * Opens the backup-to-archive dialog for the current brain. The command is visible whenever a
 * brain exists, but enabled only when that brain is writable and editable.
 */
namespace WelreLio.Desktop.Commands
{
    [CommandId("Brain.BackupToBrainArchive")]
    public class BackupToBrainArchiveCommand : BrainCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return HasBrain && !CurrentBrain.IsReadOnly && CanEdit;
        }

        public override bool IsVisible(CommandContext context)
        {
            return HasBrain;
        }

        protected override void Execute(CommandContext context)
        {
            BackupToArchiveDialog dialog = new BackupToArchiveDialog(CurrentBrain);
            dialog.Run(AppCommand.MainWindow);
        }
    }
}
