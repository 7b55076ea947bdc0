/*
 * Menu toggle that is enabled only when signed in and the active brain is stored on Dropbox; its
 * checked state shows whether that brain's sync side syncs automatically. Running it adds the side
 * to the sync engine's side list or removes it, depending on whether the list already contains it.
 */
using System;
using System.Linq;
using CalsaVia.IxlerioHelper;
using WelreLio;

namespace WelreLio
{
    [IxlerioProductAction("Brain.SyncAutomatically")]
    public class SyncAutomatically : BrainMenuAction
    {
        public override bool IsEnabledForTodo(TodoEntry todo)
        {
            return BrainAccount.IsSignedIn && WelreLioGui.Instance.ActiveBrain != null && WelreLioGui.Instance.ActiveBrain.Type == StorageType.Dropbox;
        }

        public override bool IsCheckedForTodo(TodoEntry todo)
        {
            return WelreLioGui.Instance.ActiveBrain != null && DataSyncing.Sync.Instance.IsSyncingAutomatically(WelreLioGui.Instance.ActiveBrain.SyncSide);
        }

        protected override void OnPerformTodoAction(TodoEntry todo)
        {
            // Membership in Sides is what the toggle flips, so each run reverses the previous one.
            if (DataSyncing.Sync.Instance.Sides.Contains(WelreLioGui.Instance.ActiveBrain.SyncSide))
            {
                DataSyncing.Sync.Instance.RemoveSide(WelreLioGui.Instance.ActiveBrain.SyncSide);
            }
            else
            {
                DataSyncing.Sync.Instance.AddSide(WelreLioGui.Instance.ActiveBrain.SyncSide);
            }
        }
    }
}
