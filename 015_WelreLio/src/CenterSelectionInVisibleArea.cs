/*
 * Menu action that is enabled only while the active brain exists, is loaded and its active visual
 * has a selection; when run, it sets the displayed selection index from the height returned by the
 * layout's calculated displayed area.
 */
using CalsaVia.IxlerioHelper;
using WelreLio.Logger.V3;

namespace WelreLio;

[IxlerioProductAction("Edit.CenterSelectionInVisibleArea")]
public class CenterSelectionInVisibleArea : BrainMenuAction
{
    private static readonly ILogger _Logger = LogManager.CreateLogger("CenterSelection");

    public override bool IsEnabledForTodo(TodoEntry todo)
    {
        // The conditions short-circuit left to right, so the null check comes before the later
        // property reads.
        return WelreLioGui.Instance.ActiveBrain != null &&
             WelreLioGui.Instance.ActiveBrain.IsLoaded == true &&
             WelreLioGui.Instance.ActiveBrain.ActiveVisual.SelectionView.Selection.HasSelection;
    }

    protected override void OnPerformTodoAction(TodoEntry todo)
    {
        WelreLioGui.Instance.ActiveBrain.ActiveVisual.SelectionView.SetDisplayedSelectionIndex(WelreLioGui.Instance.ActiveBrain.ActiveVisual.Layout.CalculatedDisplayOffBeingDisplayed().Height);
    }
}
