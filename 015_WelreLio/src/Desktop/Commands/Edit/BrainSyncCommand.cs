/*
 * Handles the brain sync command. The instance entry point takes the brain from the active view
 * and hands it to a static routine that other code can also call. That routine shows an error
 * toast and stops unless the brain is in the Both state or the app is in roaming mode. Otherwise
 * the sync state decides whether to proceed: ServerOnly goes ahead at once, while Both and Full
 * first ask the user to confirm. After confirmation it syncs directly when the brain's account is
 * known, alerts when no account is signed in, and otherwise lets the user pick an account before
 * syncing.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using WelreLio.Core;
using WelreLio.Infrastructure;
using WelreLio.Infrastructure.Sys;
using Xwt;

namespace WelreLio.Desktop.Commands.Edit
{
    [CommandId("Brain.Sync")]
    public class BrainSyncCommand : CommandHandler
    {
        protected override void Run(CommandInfo info)
        {
            Run(((BrainView)ActiveView).Brain);
        }

        public override bool IsEnabled(CommandInfo info)
        {
            // Disabled while the main window reports a sync already running for this brain, so a
            // second sync can't be started on top of it.
            return IsAvailable && !App.MainWindow.IsSyncing(((BrainView)ActiveView).Brain);
        }

        public static void Run(Brain brain)
        {
            // Resets the workbench toast before any new notification or dialog appears.
            Workbench.ShowToast(false);
            // Outside roaming mode only a brain in the Both state gets past this check; a
            // ServerOnly brain in normal mode gets the error toast and returns without syncing.
            if (brain.SyncState != BrainSyncState.Both && !App.IsRoamingMode)
            {
                string errorTitle = Localization.GetText(Decode("^muA\u0007uEL*>}\n\u0013\u0007<\u0013\u000FòâñüÓõËÄÉª¸´¼", ""), 0, false);
                Guid brainId = brain.Id;
                var connection = brain.Connection;
                // The toast carries the brain id and the user id of the brain's connection, and
                // has no action attached.
                Notification notification = Notification.Create(errorTitle, brainId, connection.UserId, Notification.Kind.Toast, NotificationAction.None);
                App.Dialogs.ShowNotification(notification);
                return;
            }
            // flag records whether the sync goes ahead; it stays false for any state other than
            // ServerOnly, Both or Full.
            bool flag = false;
            if (brain.SyncState == BrainSyncState.ServerOnly)
            {
                // ServerOnly needs no confirmation; it only reaches this point in roaming mode.
                flag = true;
            }
            else if (brain.SyncState == BrainSyncState.Both)
            {
                // Confirm returns the label of the chosen button, and the sync proceeds only when
                // that label equals the localized text on the right, so picking the other button
                // leaves flag false.
                flag = App.Dialogs.Confirm(Localization.GetText(Decode(">0b|\u0010.V{7b_7 L5\u001E1\b3\u0002Mfb_7 L5W\b\u001E2", "dn;h\0173$ú±x;ÔEÒ0ÃÝÖÀÏÐÐ\u0012÷òðñGû(\rý¨1FóÍä»-£qN?.Ø\u0003Ï\u001E×5g"), 0, false), Localization.GetText(Decode(">0b|\u0010.V{7b_7 L5\u001E1\b3\u0002Mfb_7 L5W\b\u001E2", "5Î²°\n\"%\u009A\u00915@"), 1, false), new string[]{Localization.GetText(Decode("=óùàôÌ\u0087ôØÉ«\u00A0¼»\u0085", "0Áo\u001E\u0005tBÅ?ÎÛ®"), 0, false), Localization.GetText(Decode(">0b|\u0010.V{7b_7 L5\u001E1\b3\u0002Mfb_7 L5W\b\u001E2", "k\r;# n:C©"), 0, false)}) == Localization.GetText(Decode("F~fmOI\0qS4$=7>\u0002", "\u0084·(\u009F"), 0, false);
            }
            else if (brain.SyncState == BrainSyncState.Full)
            {
                // Same confirmation pattern for Full, which is reached only in roaming mode, with
                // its own title, message and button labels.
                flag = App.Dialogs.Confirm(Localization.GetText(Decode("MyvrJK\u001Di8&,x\u0011\u000B\u0008\u0013\u0015Âõïüò", "w3ñlbü}{l¢%hn"), 0, false), Localization.GetText(Decode("\n&\u0008\u00102l;&l9+6.7\u00017!\u0005\u001C,\u00026xx *lfm_V7²·åØ\u009AöþûÊÿ\u0081üê.\u0094\u00915§½Á", "¶ó(\u001D¸Ä"), 1, false), new string[]{Localization.GetText(Decode("^V^EWQh\u0018$7\r\u0008\u0014", "Ãq\u008DYýM"), 0, false), Localization.GetText(Decode("\u0001%\u001F\u0000\u0000\u001F?Øõ§»§òNYrÒ°å\u0094Ìó«°wê\u0099½P\u0080", "Ìä].0z`À"), 0, false)}) == Localization.GetText(Decode(">0b|\u0010.V{7b_7 L5\u001E1\b3\u0002Mfb_7 L5W\b\u001E2", "Ë0ÝÓ\u001Eàæ\u0001"), 0, false);
            }
            if (flag)
            {
                // When the account store already holds the brain's account, the sync starts at
                // once with no account prompt.
                if (App.AccountStore.Accounts.SingleOrDefault(account => account.Id == brain.AccountId) != null)
                {
                    App.MainWindow.Sync(brain, false, false, null);
                    return;
                }
                // With no signed-in account there is nothing to attach the brain to, so the user
                // gets an alert and nothing syncs.
                if (App.AccountStore.Accounts.Count(account => account.IsSignedIn) == 0)
                {
                    App.Dialogs.ShowAlert(Localization.GetText(Decode("@-N\n\u0017s\"<\u001A5*\u001C'\u00169qio", "Ó|6<ß\u0002']¶"), 0, false), Localization.GetText(Decode("@-N\n\u0017s\"<\u001A5*\u001C'\u00169vnj", "@:z[:RK#\0s"), 1, false));
                    return;
                }
                BrainAccountDialog d = new BrainAccountDialog(brain.Id);
                d.Show(OwnerWindow);
                // UserRecord is read right after Show; when it is null the method ends without
                // syncing.
                if (d.UserRecord != null)
                {
                    App.AccountStore.SetAccount(brain.Connection, d.UserRecord);
                    // When IsAvailable holds, the view's core saves the chosen account id for the
                    // brain, and brain is reloaded from the core so the sync below uses the
                    // updated record.
                    if (IsAvailable)
                    {
                        ((BrainView)ActiveView).Core.SaveAccount(brain.Id, d.UserRecord.Id);
                        brain = ((BrainView)ActiveView).Core.Brain;
                    }
                    App.MainWindow.Sync(brain, false, false, null);
                    return;
                }
            }
        }

        /// <summary>
        /// XORs each character with (seed + 7·i) mod 255, where seed is the sum of the key's first
        /// four characters, so position 3 uses (seed + 21) mod 255; XOR undoes itself, so the same
        /// routine encodes and decodes.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }
}
