/*
 * Makes the active thought the brain's home thought by calling Window.SetHomeThought. CanExecute
 * allows it only while the brain and its thoughts are editable and the thought is Normal, not
 * forgotten, and has ACType 0. It also must not already be the home thought.
 */
using WelreLio.Data;
using WelreLio.UI.Data;

namespace WelreLio.Desktop.AppActions
{
    [Action("Brain.SetHomeThought")]
    public class SetHomeThoughtAppAction : AppAction
    {
        public override bool CanExecute(ActionContext actionContext)
        {
            return AppAction.CanEditBrain
                && AppAction.ActiveThought.Kind == ThoughtKind.Normal
                && AppAction.CanEditThoughts
                && !AppAction.ActiveThought.ForgottenDateTime.HasValue
                && AppAction.ActiveThought.ACType == 0
                && AppAction.ActiveThought.Id != ((Brain)AppAction.CurrentBrain).Info.HomeThoughtId;
        }

        protected override void Execute(ActionContext context)
        {
            AppAction.Window.SetHomeThought();
        }
    }
}
