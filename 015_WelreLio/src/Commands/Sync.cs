/*
 * Starts a sync of the active brain, or reopens it if a sync is already registered. DoSync stops
 * with an info popup when the app is offline and the brain's status is not Offline. It then asks
 * the user to confirm for Offline or Syncing brains. When no entry exists for the brain's key, it
 * needs at least one running sync entry, shows a SyncDialog, and registers the result. It then
 * reopens the brain.
 */
using System.Linq;
using WelreLio.Common;
using WelreLio.Model;

namespace WelreLio.Commands
{
    [Handle("Brain.Sync")]
    public class Sync : AbstractCommand
    {
        protected override void DoExecute(CommandContext context)
        {
            DoSync(((BrainView)ActiveView).Brain);
        }

        public override bool CanExecute(CommandContext commandContext)
        {
            // The command is disabled when the brain list reports the active brain as offline.
            return HasBrainView && !App.Brains.IsOffline(((BrainView)ActiveView).Brain);
        }

        public static void DoSync(Brain brain)
        {
            UI.HideAllPopup(false);
            if (brain.Status != BrainStatus.Offline && !App.IsOnline)
            {
                var popup = Popup.Create(Localizer.Get(Resources.SyncUnavailableMessage, 0, false), brain.Id, brain.Setting.Key, Popup.Kind.Info, PopupAnchor.Default);
                App.Dialogs.ShowPopup(popup);
                return;
            }

            // This stays false for any status other than Online, Offline or Syncing, so such
            // brains return below without syncing.
            bool doSync = false;
            if (brain.Status == BrainStatus.Online)
            {
                doSync = true;
            }
            else if (brain.Status == BrainStatus.Offline)
            {
                // Ask returns the text of the pressed button. Sync goes ahead only when that text
                // equals the separate Accepted string.
                doSync = App.Dialogs.Ask(
                    Localizer.Get(Resources.SyncOfflineTitle, 0, false),
                    Localizer.Get(Resources.SyncOfflineMessage, 1, false),
                    new string[] { Localizer.Get(Resources.SyncOfflineConfirm, 0, false), Localizer.Get(Resources.SyncOfflineCancel, 0, false) })
                    == Localizer.Get(Resources.SyncOfflineAccepted, 0, false);
            }
            else if (brain.Status == BrainStatus.Syncing)
            {
                doSync = App.Dialogs.Ask(
                    Localizer.Get(Resources.SyncRunningTitle, 0, false),
                    Localizer.Get(Resources.SyncRunningMessage, 1, false),
                    new string[] { Localizer.Get(Resources.SyncRunningConfirm, 0, false), Localizer.Get(Resources.SyncRunningCancel, 0, false) })
                    == Localizer.Get(Resources.SyncRunningAccepted, 0, false);
            }

            if (!doSync)
            {
                return;
            }
            // An existing entry with this brain's key means it is already registered, so the brain
            // is only reopened, with no dialog.
            if (App.Syncs.Entries.SingleOrDefault(s => s.BrainKey == brain.Key) != null)
            {
                App.Brains.Open(brain, false, false, null);
                return;
            }
            if (App.Syncs.Entries.Count(s => s.IsRunning) == 0)
            {
                App.Dialogs.ShowError(Localizer.Get(Resources.NoSyncAvailableTitle, 0, false), Localizer.Get(Resources.NoSyncAvailableMessage, 1, false));
                return;
            }

            var syncDialog = new SyncDialog(brain.Id);
            syncDialog.Execute(ParentWindow);
            if (syncDialog.Result != null)
            {
                App.Syncs.Register(brain.Setting, syncDialog.Result);
                if (HasBrainView)
                {
                    ((BrainView)ActiveView).Tabs.Replace(brain.Id, syncDialog.Result.BrainKey);
                    // The brain is reassigned from the tabs after the replacement, so Open below
                    // gets the brain the tabs now point to.
                    brain = ((BrainView)ActiveView).Tabs.CurrentBrain;
                }
                App.Brains.Open(brain, false, false, null);
            }
        }
    }
}
