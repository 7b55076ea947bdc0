/*
 * Opens the sync settings popup for the active brain's entry, anchored to a named toolbar item and
 * placed directly below it on screen; the action is disabled while no brain is open or the open
 * brain's sync is suspended.
 */
using WelreLio;
using WelreLio.Client;
using WelreLio.Client.Desktop;

namespace WelreLio.DesktopApp.Actions;

/// <summary>
/// The synchronize options.
/// </summary>
[Name("Brain.SyncSettings")]
public class SyncOptions : BrainAction
{
    protected override void Perform(MainWindowController controller)
    {
        AppShell.DismissPopovers(false);
        var toolbarItem = AppShell.Toolbar.Items.FindByName(
       Decode("[RFG[\u0012\u00103?;", "F'\u0080+"));

        Xwt.Rectangle rect = App.Widgets.GetScreenBounds(
                 toolbarItem.Widget);
        SyncSettingsPopup popup = new SyncSettingsPopup(
            toolbarItem.Widget);

        popup.Bind(((WelreLio.Brains.Brain)
            AppShell.ActiveBrain).Entry);
        popup.X = rect.X;
        // Setting Y to the item's bottom edge puts the popup just under it, e.g. bounds at Y 10
        // with height 30 give Y 40.
        popup.Y = rect.Y + rect.Height;
        popup.Show();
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
        // The cast and the Entry read run only after IsBrainOpen is true, because &&
        // short-circuits.
        return BrainAction.IsBrainOpen && ((WelreLio.Brains.Brain)BrainAction.CurrentBrain).Entry.SyncState
                    != WelreLio.Brains.BrainSyncState.Suspended;
    }

    private static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

        return new string(chars);
    }
}
