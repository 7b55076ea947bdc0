/*
 * Asks the canvas layout to center the current selection, passing the viewport's visible height,
 * and is enabled only while a loaded plex view has selected items.
 */
using WelreLio;
using WelreLio.Client;

namespace WelreLio.DesktopApp.Actions;

/// <summary>
/// The center selection in visible area.
/// </summary>
[Name("Edit.CenterSelectionInVisibleArea")]
public class CenterSelectionInVisibleArea : BrainAction
{
    private static readonly WelreLio.Diagnostics.Logging.ILogger Logger = WelreLio.Diagnostics.Logging.LogManager.GetLogger(Decode("\u0004?;'\u001E\u0012\u0013ï¦ËóîÏßÝÉî\u0084¡¸±\u0082\u0084\u0095\u008B.Dk{hFXb]S#. 2\r\u00079\u0019(ìÿúøÍÍîÄØ¥", "eÇ\u0004\u001FÎ5Ã"));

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
        // The checks run left to right, so PlexView is tested for null before its Canvas is read;
        // an unloaded view or an empty selection disables the action.
        if (BrainAction.PlexView != null && BrainAction.PlexView.IsLoaded
            && BrainAction.PlexView.Canvas.Layout.Selection.HasItems)
        {
            return true;
        }

        return false;
    }

    protected override void Perform(MainWindowController controller)
    {
        // Relies on IsEnabled having held: PlexView is dereferenced without a null check, and only
        // the visible bounds' height is passed.
        BrainAction.PlexView.Canvas.Layout.CenterSelection(
            BrainAction.PlexView.Canvas
            .Viewport.GetVisibleBounds().Height);
    }

    private static string Decode(string text, string key)
    {
        // The seed is the sum of the key's first four characters, truncated to 16 bits by the char
        // cast.
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

        return new string(chars);
    }
}
