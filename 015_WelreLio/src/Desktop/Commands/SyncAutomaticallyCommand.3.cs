/*
 * Toggles automatic sync for the current brain. The command is offered only when sync is available
 * and the brain is stored in SQLite.
 */
using System.Linq;
using WelreLio.Engine;
using Xwt;

namespace WelreLio.Desktop.Commands;

[Command("Brain.SyncAutomatically")]
public class SyncAutomaticallyCommand : BrainCommand
{
    public override bool IsEnabled(CommandContext context)
    {
        return App.IsSyncAvailable &&
               HasBrain &&
               CurrentBrain.StorageType == StorageType.SQLite;
    }

    public override bool IsChecked(CommandContext context)
    {
        return HasBrain &&
               App.BrainManager.IsAutoSyncEnabled
                   (CurrentBrain
                       .Info);
    }

    protected override void Execute(CommandContext context)
    {
        // The toggle decides by membership in AutoSyncBrains, while the check mark comes from
        // IsAutoSyncEnabled. A present entry disables auto sync, and an absent one enables it.
        if (App.BrainManager.AutoSyncBrains.Contains(
                CurrentBrain.Info))
            App.BrainManager.DisableAutoSync(
                CurrentBrain.Info);
        else
            App.BrainManager.EnableAutoSync(
                CurrentBrain.Info);
    }
}
