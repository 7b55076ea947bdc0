/*
 * Opens a stock icon picker for the selected thought and registers it as the current popup
 * tracker's active popup.
 */
namespace WelreLio.Desktop.Actions
{
    using WelreLio.Model.Entities;
    using Xwt;

    [ActionExport("Icon.SelectStockIcon")]
    public class SelectStockIconAction : ActionBase
    { 
        public override bool CanExecute(ActionContext context) 
        { 
            // Enabled only when the action is visible, editing is allowed and the UI is not busy.
            if (!this.IsVisible(context) || !CanEdit)
            {
                return false;
            }
            if (UiState.IsBusy)
            {
                return false;
            }
            return true;
        }

        public override bool IsVisible(ActionContext context) 
        { 
            if (!IsThoughtSelected)
            {
                return false;
            }
            var thought = (Thought)(object)SelectedItem;
            // Only Normal, Type and Tag thoughts show the action; all other kinds hide it.
            if (thought.Kind != ThoughtKind.Normal 
               && thought.Kind != ThoughtKind.Type 
               && thought.Kind != ThoughtKind.Tag)
            {
                return false;
            }
            return true;
        }

        protected override void OnExecute(ActionContext context) 
        { 
            var thought = (Thought)(object)SelectedItem;
            var window = new StockIconWindow(DesktopApp.MainWindow, DesktopApp.IconCache, thought);
            if (PopupTracker.Current != null)
            {
                PopupTracker.Current.ActivePopup = window;
            }
            // When the window hides, PopupTracker.Current is read again at that moment, and that
            // tracker is cleared and disposed.
            window.Hidden += (sender, e) => { if (PopupTracker.Current != null) { PopupTracker.Current.ActivePopup = null; PopupTracker.Current.Dispose(); } };
            window.Present();
        }
    }
}
