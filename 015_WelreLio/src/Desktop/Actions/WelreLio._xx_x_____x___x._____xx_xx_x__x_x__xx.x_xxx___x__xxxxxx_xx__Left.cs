/*
 * Moves the active plex's selection left, enabled only while a plex is active, and reports false
 * for WorksInTextFields.
 */
namespace WelreLio.Desktop.Actions
{
    using Xwt;

    [ActionExport("Navigate.Left")]
    public class NavigateLeftAction : ActionBase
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
            Plex.MoveLeft();
        }
    }
}
