/*
 * Checkbox command that switches automatic sync on or off for the current brain, enabled only
 * while online for a brain in Synced mode.
 */
using System.Linq;
using WelreLio.Model;

namespace WelreLio.Desktop.Commands
{
    [CommandDescription("Brain.SyncAutomatically")]
    public class SyncAutomaticallyCommand : BrainCommand
    {
        public override bool IsEnabled(CommandContext context)
        {
            return App.IsOnline && HasBrain && Brain.CollaborationMode == CollaborationMode.Synced;
        }

        public override bool IsChecked(CommandContext context)
        {
            return HasBrain && App.SyncSettings.IsAutoSyncEnabled(Brain.SyncInfo);
        }

        protected override void Execute(CommandContext context)
        {
            // The switch is decided by membership of the brain's SyncInfo in AutoSyncBrains, while
            // the check mark is read from IsAutoSyncEnabled with the same SyncInfo.
            if (App.SyncSettings.AutoSyncBrains.Contains(Brain.SyncInfo)) App.SyncSettings.DisableAutoSync(Brain.SyncInfo);
            else App.SyncSettings.EnableAutoSync(Brain.SyncInfo);
        }
    }
}
