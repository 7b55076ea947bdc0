using System;
using System.Linq;
using WelreLio.Desktop.Actions;
using WelreLio.Desktop.UI.Windows.Main;

namespace WelreLio.Desktop.EditActions
{
    [Action("Edit.SelectAll")]
    public class SelectAllAction : AbstractAction
    {
        #region Overrides

        public override bool InitIsEnabled(ActionContext context)
        {
            return true;
        }

        /// <summary>
        /// Execute action as triggered by a keyboard shortcut or menu fired from the main menu
        /// </summary>
        protected override void Execute(ActionContext context)
        {

            BrainWindow mainWindow = MainWindow;

            if (mainWindow != null && mainWindow.IsNotesEditorActive && mainWindow.NotesEditor.TrySelectAll())
            {
                return;
            }

            DesktopApp.Plex.SelectAll();
        }
        #endregion
    }
}
