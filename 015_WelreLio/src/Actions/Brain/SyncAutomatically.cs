/*
 * Toggles automatic syncing for the current brain. It is available only to signed-in users whose
 * brain is already synced, and the checkmark shows whether auto-sync is enabled.
 */
using System.Linq;
using WelreLio.Client;
using WelreLio.Extension;

namespace WelreLio.Actions.Brains
{
    [Extension.App.Action("Brain.SyncAutomatically")]
    public class SyncAutomatically : BrainAction
    {
        public override bool IsActive(AppContext appContext)
        {
            return ValviDex.IsSignedIn && Enabled && CurrentBrain.SyncState == SyncState.Synced;
        }

        public override bool IsChecked(AppContext appContext)
        {
            return Enabled && ValviDex.SyncManager.IsAutoSyncEnabled(CurrentBrain.Descriptor);
        }

        protected override void Execute(AppContext context)
        {
            // The toggle direction is chosen by membership in AutoSyncBrains, while IsChecked asks
            // IsAutoSyncEnabled. Both consult the same descriptor.
            if (ValviDex.SyncManager.AutoSyncBrains.Contains(CurrentBrain.Descriptor))
            {
                ValviDex.SyncManager.DisableAutoSync(CurrentBrain.Descriptor);
                return;
            }
            ValviDex.SyncManager.EnableAutoSync(CurrentBrain.Descriptor);
        }
    }
}
