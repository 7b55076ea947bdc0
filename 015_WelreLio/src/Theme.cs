/*
 * Opens the brain themes dialog in its Themes mode over the main window; it is enabled only in
 * standalone mode when brain preferences may be changed.
 */
using CalsaVia.IxlerioHelper;

namespace WelreLio;

[IxlerioProductAction("Brain.Theme")]
public class Theme : BrainMenuAction
{
    /// <summary>
    /// Holds the most recently opened dialog, and each run replaces it.
    /// </summary>
    private BrainThemesDialog _dialog;
    public override bool IsEnabledForTodo(TodoEntry todo)
    {
        return Ixlerio.Instance.IsStandalone && WelreLioGui.Instance.AllowsChangingBrainPreferences();
    }

    protected override void OnPerformTodoAction(TodoEntry todo)
    {
        _dialog = new BrainThemesDialog(WelreLioGui.Instance, BrainThemesDialog.BrainThemesDialogType.Themes, null);
        _dialog.Run(WelreLioGui.Instance.MainWindowX);
    }
   }
