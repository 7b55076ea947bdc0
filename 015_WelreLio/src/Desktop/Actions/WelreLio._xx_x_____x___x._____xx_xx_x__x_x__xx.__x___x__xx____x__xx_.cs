/*
 * Moves history by +1 and navigates to the resulting entry with false as the second argument,
 * mirroring the forward action's -1.
 */
namespace WelreLio.Desktop.Actions
{
    using Xwt;

    [ActionExport("Navigate.Backward")]
    public class NavigateBackwardAction : ActionBase
    {
        public override bool CanExecute(ActionContext context) 
        { 
            return IsPlexActive && Brain.History != null && Brain.History.CanGoBack();
        }

        protected override void OnExecute(ActionContext context) 
        { 
            Brain.History.Move(1);
            Brain.Navigate(Brain.History.Current, false, null);
        }
    }
}
