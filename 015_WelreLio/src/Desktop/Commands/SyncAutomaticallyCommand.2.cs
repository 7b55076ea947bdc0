/*
 * Toggles automatic syncing for the selected brain's sync target in the app's sync manager. The
 * checkmark mirrors the manager's current state for that target.
 */
using System;
using System.Linq;
using WelreLio.Model;

namespace WelreLio.Desktop.Commands;

[Command("Brain.SyncAutomatically")]
public class SyncAutomaticallyCommand : BrainEntryCommand
{
    public override bool CanExecute(CommandContext context)
    {
        // Enabled only when sync exists, a brain is selected and its AutoSync setting is
        // Yes_AndRequestSyncNow.
        return App.IsSyncAvailable && HasSelectedBrain && SelectedBrain.AutoSync == AutoSyncSetting.Yes_AndRequestSyncNow;
    }

    public override bool IsChecked(CommandContext context)
    {
        // The check state is read from the sync manager, not from the brain entry's own AutoSync
        // setting.
        return HasSelectedBrain && App.SyncManager.IsAutoSyncEnabled(SelectedBrain.SyncTarget);
    }

    protected override void Execute(CommandContext context)
    {
        // Membership in AutoSyncTargets decides the direction: a listed target is disabled and
        // returns early, and an unlisted one is enabled.
        if (App.SyncManager.AutoSyncTargets.Contains(SelectedBrain.SyncTarget))
        {
            App.SyncManager.DisableAutoSync(SelectedBrain.SyncTarget);
            return;
        }
        App.SyncManager.EnableAutoSync(SelectedBrain.SyncTarget);
    }
}
