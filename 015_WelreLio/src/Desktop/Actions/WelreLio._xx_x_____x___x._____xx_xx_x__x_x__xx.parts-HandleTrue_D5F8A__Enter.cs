/*
 * Activates the plex selection, except that with a link selected it opens the link properties
 * window instead.
 */
namespace WelreLio.Desktop.Actions
{
    [ActionExport("Navigate.Enter")]
    public class NavigateEnterAction : ActionBase
    { 
        public override bool CanExecute(ActionContext context) 
        { 
            return IsPlexActive && Plex != null; 
        }
        
        public override bool WorksInTextFields 
        { 
            get 
            {
                return false; 
            }
        }

        protected override void OnExecute(ActionContext context) 
        {
            if (IsLinkSelected)
            {
                // Takes the registered ShowLinkPropertiesAction instance and calls its Execute
                // with the same context.
                ActionRegistry.Get<ShowLinkPropertiesAction>().Execute(context);
            }
            else
            {
                Plex.ActivateSelection();
            }
        }
    }
}
