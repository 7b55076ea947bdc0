/*
 * Runs a sync for a brain. It first requires sign-in, then asks for confirmation when the brain
 * has not been synced yet. It then opens the brain on its assigned server, or lets the user pick
 * an available server before opening.
 */
using System;
using System.Linq;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Extension;

namespace WelreLio.Actions.Brains
{
    [Extension.App.Action("Brain.Sync")]
    public class Sync : AppAction
    {
        protected override void Execute(AppContext context)
        {
            ExecuteSync(MainWindow.CurrentBrain);
        }

        public override bool IsActive(AppContext appContext)
        {
            return IsBrainOpen && !ValviDex.BrainLoader.IsSyncing(MainWindow.CurrentBrain);
        }

        public static void ExecuteSync(WelreLio.Client.Brain brain)
        {
            // Disables the close-message delegate before any dialog or notification can appear.
            CurrentSystem.SetDelegateToCallOnCloseMessage(false);
            // The sign-in check applies to every state except NotSynced, including LocalOnly. A
            // signed-out LocalOnly brain therefore gets a notification instead of the LocalOnly
            // dialog.
            if (brain.SyncState != SyncState.NotSynced && !ValviDex.IsSignedIn)
            {
                string message = Res.Get(ResStrings.SyncSignInRequired, 0, false);
                Guid brainId = brain.Id;
                BrainDescriptor descriptor = brain.Descriptor;
                Notification notification = Notification.Create(message, brainId, descriptor.DisplayName,
                    Notification.Category.SignIn, NotificationPriority.Normal);
                ValviDex.Dialogs.Notify(notification);
                return;
            }

            // Stays false for any state the switch does not list, which ends the sync at the check
            // below.
            bool not_on_new_brain = false;

            switch (brain.SyncState)
            {
                case SyncState.Synced:
                    not_on_new_brain = true;
                    break;
                case SyncState.NotSynced:
                    // The sync goes ahead only if the chosen option equals the localized SyncNow
                    // text. Choosing SyncLater or closing the dialog stops it.
                    not_on_new_brain = ValviDex.Dialogs.ConfirmDlgOptions(Res.Get(ResStrings.SyncRequestTitle, 0, false), Res.Get(ResStrings.SyncHasChooseIt1hSync, 1, false), new[]
                    {
                        Res.Get(ResStrings.SyncLater, 0, false),
                        Res.Get(ResStrings.SyncNow, 0, false)
                    }) == Res.Get(ResStrings.SyncNow, 0, false);
                    break;
                case SyncState.LocalOnly:
                    not_on_new_brain = ValviDex.Dialogs.ConfirmDlgOptions(Res.Get(ResStrings.SyncRequestTitle, 0, false), Res.Get(ResStrings.SyncHasChooseIt4hSync, 1, false), new[]
                    {
                        Res.Get(ResStrings.SyncLater, 0, false),
                        Res.Get(ResStrings.SyncNow, 0, false)
                    }) == Res.Get(ResStrings.SyncNow, 0, false);
                    break;
            }

            if (!not_on_new_brain)
            {
                return;
            }

            // SingleOrDefault throws if more than one server has this Id. A single match means the
            // brain already has a server and is opened directly.
            if (ValviDex.SyncManager.Servers.SingleOrDefault(server => server.Id == brain.ServerId) != null)
            {
                ValviDex.BrainLoader.Open(brain, false, false, null);
                return;
            }

            if (ValviDex.SyncManager.Servers.Count(server => server.IsAvailable) == 0)
            {
                ValviDex.Dialogs.ShowInfoDlg(Res.Get(ResStrings.SyncNoServerTitle, 0, false), Res.Get(ResStrings.SyncNoServerMessage, 1, false));
                return;
            }

            // Reached only when the brain has no known server and at least one server is
            // available.
            var picker = new SyncServerPicker(brain.Id);
            picker.Run(ParentWindow);
            if (picker.SelectedServer != null)
            {
                ValviDex.SyncManager.AssignServer(brain.Descriptor, picker.SelectedServer);
                if (IsBrainOpen)
                {
                    // After the open brain is moved, ActiveBrain replaces the local reference so
                    // that Open receives the moved brain and not the stale one.
                    MainWindow.BrainManager.MoveToServer(brain.Id, picker.SelectedServer.Id);
                    brain = MainWindow.BrainManager.ActiveBrain;
                }
                ValviDex.BrainLoader.Open(brain, false, false, null);
            }
        }
    }
}
