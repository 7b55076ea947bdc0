namespace WelreLio.Desktop.Actions
{
    using Xwt;

    [ActionExport("Navigate.Home")]
    public class NavigateHomeAction : ActionBase
    {
        public override bool CanExecute(ActionContext context) 
        { 
            return IsPlexActive;
        }

        protected override void OnExecute(ActionContext context) 
        { 
            // Goes to the home thought from welrelio settings, with the second argument set to
            // true, unlike history moves.
            Brain.Navigate(Brain.Info.Settings.HomeThoughtId, true, null);
        }
    }
}
