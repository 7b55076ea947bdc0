/*
 * Opens the brain details form for the current brain just below the toolbar's brain menu element.
 * It is available only when a brain is open and the brain is not LocalOnly.
 */
using Xwt;
using WelreLio.Client;

namespace WelreLio.Actions.Brains
{
    [Extension.App.Action("Brain.SyncSettings")]
    public class SyncSettings : AppAction
    {
        protected override void Execute(AppContext context)
        {
            CurrentSystem.SetDelegateToCallOnCloseMessage(false);
            var event_source_element = CurrentSystem.Shell.Toolbar.FromName(UI.Constants.ElementNames.BrainMenu);
            Rectangle bounds = ValviDex.Layout.GetScreenBounds(event_source_element.Widget);
            var detailsForm = new BrainDetailsForm(event_source_element.Widget);
            detailsForm.Initialize(CurrentSystem.Workspace.CurrentBrain);
            WindowFrame windowFrame = detailsForm;
            // Aligns the form's left edge with the element and its top with the element's bottom
            // edge. For example, bounds at X 100, Y 20 and height 30 place the form at (100, 50).
            windowFrame.X = bounds.X;
            windowFrame.Y = bounds.Y + bounds.Height;
            windowFrame.Show();
        }

        public override bool IsActive(AppContext appContext)
        {
            return IsBrainOpen && MainWindow.CurrentBrain.SyncState != SyncState.LocalOnly;
        }
    }
}
