/*
 * Shows a theme picker combo box for the open brain, but only while the brain view has focus.
 */
using WelreLio.Client;
using WelreLio.Extension;
using WelreLio.Extension.App;

namespace WelreLio.Actions.Brains
{
    [Extension.App.Action("Brain.Theme")]
    public class Theme : AppAction
    {
        private ModelComboBox _dropdown;

        public override bool IsActive(AppContext appContext)
        {
            return IsBrainOpen && MainWindow.IsBrainViewFocused();
        }

        protected override void Execute(AppContext context)
        {
            // Each run creates a new combo box and overwrites the reference to the previous one.
            _dropdown = new ModelComboBox(MainWindow, ModelComboBox.ModelKind.Themes, null);
            _dropdown.Run(ParentWindow);
        }
    }
}
