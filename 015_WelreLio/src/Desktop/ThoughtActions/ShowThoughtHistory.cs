/*
 * Opens a history dialog scoped to the focused thought, and is enabled whenever there is a current
 * thought. Execute hides the history panel first and then builds the dialog. It loads the focus's
 * active history query if there is one, or the default view otherwise. Finally it centers the
 * dialog on the main window's screen and shows it.
 */
using WelreLio.Common.History;
using WelreLio.Core.Entities;

namespace WelreLio.Desktop.ThoughtActions
{
    [ATransmitTag("Thought.ShowThoughtHistory")]
    public class ShowThoughtHistory : BaseThoughtAction
    {
        public override bool IsEnabled(ThoughtActionContext context)
        {
            return BaseThoughtAction.HasCurrentThought;
        }

        protected override void Execute(ThoughtActionContext context)
        {
            UIState.SetHistoryPanelVisible(false);
            ThoughtHistoryDialog dialog = new ThoughtHistoryDialog(BaseThoughtAction.MainController, BaseThoughtAction.Brain, BaseThoughtAction.Focus.Thought.Id, HistoryScope.Thought);
            HistoryQuery historyQuery = BaseThoughtAction.Focus.ActiveHistoryQuery;
            if (historyQuery != null)
            {
                dialog.LoadQuery(BaseThoughtAction.MainController, historyQuery);
            }
            else
            {
                dialog.LoadDefault();
            }
            dialog.CenterOnScreen(BaseThoughtAction.MainWindow.Screen);
            dialog.Show();
        }
    }
}
