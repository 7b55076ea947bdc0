/*
 * Makes the selected thought the brain's home thought by delegating to the controller. The action
 * is enabled only for a thought that could be the home thought.
 */
using WelreLio.Client;
using WelreLio.Core.Data;
using WelreLio.Extension;
using WelreLio.Extension.App;

namespace WelreLio.Actions.Brains
{
    [Extension.App.Action("Brain.SetHomeThought")]
    public class SetHomeThought : AppAction
    {
        public override bool IsActive(AppContext appContext)
        {
            // To pass, the thought must be of Normal kind in an editable brain, have no forgotten
            // timestamp, have ACType 0, and not already be the home thought.
            return IsThoughtSelected && ((Thought)ActiveThought).Kind == ThoughtKind.Normal && CanEditBrain &&
                   !((Thought)ActiveThought).ForgottenDateTime.HasValue && ((Thought)ActiveThought).ACType == 0 &&
                   ((Thought)ActiveThought).Id != MainWindow.CurrentBrain.HomeThoughtId;
        }

        protected override void Execute(AppContext context)
        {
            Controller.SetHomeThought();
        }
    }
}
