/*
 * Moves history by -1 and navigates to the resulting entry with false as the second argument; the
 * backward action moves by +1 instead.
 */
namespace WelreLio.Desktop.Actions
{
    using Xwt;

    [ActionExport("Navigate.Forward")]
    public class NavigateForwardAction : ActionBase
    {
        public override bool CanExecute(ActionContext context) 
        { 
            return IsPlexActive && Brain.History != null && Brain.History.CanGoForward();
        }

        protected override void OnExecute(ActionContext context) 
        { 
            Brain.History.Move(-1);
            Brain.Navigate(Brain.History.Current, false, null);
        }
    }
}
