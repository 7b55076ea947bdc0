/*
 * Starts synchronization of a brain entry after checking its sync state, asking the user to
 * confirm when needed and choosing a server when the entry has none known to the account. Perform
 * passes the current brain's entry to SynchronizeBrain, which is public and static and so accepts
 * any entry. The action is enabled only while a brain is open and that entry is not already
 * syncing.
 */
using System.Linq;
using WelreLio;
using WelreLio.Client;

namespace WelreLio.DesktopApp.Actions;

/// <summary>
/// The synchronize all.
/// </summary>
[Name("Brain.Sync")]
public class SynchronizeAll : BrainAction
{
    protected override void Perform(MainWindowController controller)
    {
        SynchronizeBrain(((WelreLio.Brains.Brain)BrainAction.CurrentBrain).Entry);
    }

    /// <summary>
    /// The is enabled.
    /// </summary>
    /// <param name="controller">
    /// The controller.
    /// </param>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    public override bool IsEnabled(MainWindowController controller)
    {
        return BrainAction.IsBrainOpen && !App.BrainManager.IsSyncing(((WelreLio.Brains.Brain)BrainAction.CurrentBrain).Entry);
    }

    public static void SynchronizeBrain(WelreLio.Brains.BrainEntry entry)
    {
        AppShell.DismissPopovers(false);
        // Outside advanced mode only never-synced entries get past this check; any other state
        // just posts a notification and stops.
        if (entry.SyncState != WelreLio.Brains.BrainSyncState.NeverSynced && !App.IsAdvancedMode)
        {
            var message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("µ\u0094\u009A\u0098-OcjpT\u0003dI-\u001A5%(\u000C\u000F\u0016\tÓíþãôÖÎÖ", "ú&{J·\u0005²O"), 0, false);
            var notification = WelreLio.Common.Notification.Create(
                message,
                entry.Id, entry.Header.ServerId,
                WelreLio.Common.Notification.Level.Error,
                WelreLio.Common.NotificationPriority.Normal);
            App.Notifications.Show(notification);
            return;
        }

        bool confirmed;
        // Synced entries need no confirmation, a case reachable only in advanced mode given the
        // check above.
        if (entry.SyncState == WelreLio.Brains.BrainSyncState.Synced)
        {
            confirmed = true;
        }
        else if (entry.SyncState == WelreLio.Brains.BrainSyncState.NeverSynced)
        {
            // Confirmation holds only when the returned answer equals the localized string it is
            // compared with; any other answer cancels.
            confirmed = App.Notifications.AskQuestion(
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("hZ[-'(x\u000E\u001D\u0005\u0011WÒâãúèÆèÃÙÖ¨", ""), 0, false), 
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("âÄÕ×\u00AD®þ\u0084§\u008B\u008FÝ¨gd\u007Fc{g^RS/", ""), 1, false), 
                new[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¸w}dxp\u000Bh\\M/$ 79", "Ó@\u0002äÓ"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u008B¥£ª\u008A\u0082Ý¹cgsrr", "0ÞmMlGç·"), 0, false) }) == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "_/\u0003\u0005\"\u001Dvv]kfõ\u000B"), 0, false);
        }
        else if (entry.SyncState == WelreLio.Brains.BrainSyncState.Suspended)
        {
            confirmed = App.Notifications.AskQuestion(
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÐòÃÅßÐ\u0090\u0096µ½¹Ï¤\u0080\u0095\u009CiNa{HF", "3Òñ\u009C&-þÊ"), 0, false), 
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "\u008F*ó´\u0097cáäx"), 1, false), 
                new[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "\u0015á©)\u0082¾ø"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "\u00016Þ¶yØ0"), 0, false) }) == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("(\u0004\u000C\u000BéãºÎÒÅßÖÚ", "¯Ðyp\u0017µ\u0096Ê"), 0, false);

        }
        else
        {
            // Any state not listed above counts as declined, so nothing syncs.
            confirmed = false;
        }


        if (!confirmed) return;

        // If the account already knows the entry's server, sync starts at once; SingleOrDefault
        // throws if more than one server has that id.
        if (App.Account.Servers.SingleOrDefault(server =>
        {
            return server.Id == entry.SyncServerId;
        }) != null)
        {
            App.BrainManager.Synchronize(entry, false, false, null);
            return;
        }


        // With no available server there is nothing to choose, so an error is shown instead of the
        // dialog.
        if (App.Account.Servers.Count(server =>
        {
            return server.IsAvailable;
        }) == 0)
        {
            App.Notifications.ShowError(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("9íêþöÇ\u0089ýÌÒ\u00A0ä\u009F·\u009E\u0085\u008E\u009B\u008Em~Pn~OAUY.,", "#ÄºÚI\u0089?®\u008CH("), 1, false));
            return;
        }

        var dialog = new SyncServerDialog(entry.Id);
        dialog.Run(BrainAction.MainWindow);
        // Without a selected server nothing is assigned or synced.
        if (dialog.SelectedServer != null)
        {
            App.Account.AssignServer(entry.Header, dialog.SelectedServer);

            if (BrainAction.IsBrainOpen)
            {
                ((WelreLio.Brains.Brain)BrainAction.CurrentBrain).Catalog.SetSyncServer(entry.Id, dialog.SelectedServer.Id);
                // After the catalog records the new server, entry is re-read from the open brain's
                // catalog, so Synchronize receives that object instead of the caller's.
                entry = ((WelreLio.Brains.Brain)BrainAction.CurrentBrain).Catalog.Entry;
            }

            App.BrainManager.Synchronize(entry, false, false, null);
        }
    }

    private static string Decode(string text, string key)
    {
        // Decode reads only the first four key characters; because the mask stays below 255, only
        // the low byte of each character changes, and decoding twice restores the input.
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

        return new string(chars);
    }
}
