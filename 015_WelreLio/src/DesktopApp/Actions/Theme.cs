using WelreLio;
using WelreLio.Client;
using WelreLio.Client.Desktop;

namespace WelreLio.DesktopApp.Actions;

/// <summary>
/// The Theme action.
/// </summary>
[Name("Brain.Theme")]
public class Theme : BrainAction
{
    private ThemeDialog themeDialog;
    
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
        return BrainAction.IsBrainOpen
            && ((WelreLio.Brains.Brain)BrainAction.CurrentBrain).CanEditTheme();
    }

    protected override void Perform(MainWindowController controller)
    {
        themeDialog = new WelreLio.Client.Desktop.ThemeDialog(
            BrainAction.CurrentBrain, WelreLio.Client.Desktop.ThemeDialog.Mode.Brain, null);
        themeDialog.Run(BrainAction.MainWindow);
    }
}
