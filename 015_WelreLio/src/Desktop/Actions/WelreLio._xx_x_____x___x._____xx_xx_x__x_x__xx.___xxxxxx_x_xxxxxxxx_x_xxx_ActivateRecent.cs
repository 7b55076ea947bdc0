/*
 * Focuses the recent-items target in the shell unless the main window's search popup is showing.
 */
namespace WelreLio.Desktop.Actions
{
    [ActionExport("Navigate.ActivateRecent")]
    public class ActivateRecentAction : ActionBase
    {
        protected override void OnExecute(ActionContext context) 
        { 
            if (DesktopApp.MainWindow.SearchPopup != null && 
                DesktopApp.MainWindow.SearchPopup.IsVisible)
            {
                return;
            }
            Shell.ActivateTarget(FocusTargets.Recent);
        }
    }
}
