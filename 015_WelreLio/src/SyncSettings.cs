/*
 * Hides menus, looks up another registered action by its identifier, and opens a sync settings
 * dialog for the active brain, placed at that action's menu position. The action is enabled only
 * in standalone mode and for brains not stored as a File.
 */
using System;
using CalsaVia.IxlerioHelper;
using Ixlerio.Localization;
using WelreLio.BrainHelper;
using Xwt;


namespace WelreLio
{
    [IxlerioProductAction("Brain.SyncSettings")]
    public class SyncSettings : BrainMenuAction
    {
        protected override void OnPerformTodoAction(TodoEntry todo)
        {
            Ixlerio.HideMenus(false);
            MenuActionInfo customSettings = Ixlerio.Instance.Actions.GetAction("³\u008Aan`;OZDR");
            Rectangle rectangle = WelreLioGui.GetMenuPositionfromAction(customSettings.Action);
            SyncSettingsDialog dialog = new SyncSettingsDialog(customSettings.Action);
            dialog.SetBrain(WelreLioGui.Instance.ActiveBrain);
            dialog.X = rectangle.X;
            // Adding the height puts the dialog's top edge at the bottom of the menu rectangle,
            // directly under that entry.
            dialog.Y = rectangle.Y + rectangle.Height;
            dialog.Show();
        }

        public override bool IsEnabledForTodo(TodoEntry todo)
        {
            return Ixlerio.Instance.IsStandalone && WelreLioGui.Instance.ActiveBrain.Type != StorageType.File;
        }
    }
}
