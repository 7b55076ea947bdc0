/*
 * Menu action that makes the controller's active thought the active thought in the main window,
 * under a localized "set active" label. It opts out of key binding by returning false from
 * Boundable.
 */
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Extension;
using WelreLio.Extension.App;

namespace WelreLio.Actions.Brains
{
    [Extension.App.Action("Brain.SetActiveThought")]
    public class SetActiveThought : AppAction
    {
        public override string GetDefaultText(AppContext appContext)
        {
            return Res.Get(ResStrings.SetActive, 0, false);
        }

        public override bool Boundable
        {
            get
            {
                // Returning false keeps this action out of the set of actions that can be bound.
                return false;
            }
        }

        public override bool IsVisible(AppContext appContext)
        {
            return HasActiveThought && Controller.View.ViewMode == BrainView.DisplayMode.CenterView ||
                   Controller.View.ViewMode == BrainView.DisplayMode.CenterViewWindow;
        }

        protected override void Execute(AppContext context)
        {
            // Execute does not rely on IsVisible having been checked, so it returns without effect
            // when there is no active thought.
            if (ActiveThought == null) return;
            MainWindow.SetActiveThought(ActiveThought.Id, true, null);
        }
    }
}
