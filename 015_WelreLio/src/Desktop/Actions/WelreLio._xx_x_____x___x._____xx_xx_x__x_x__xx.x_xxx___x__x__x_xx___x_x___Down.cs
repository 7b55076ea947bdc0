/*
 * Moves the active plex's selection down, enabled only while a plex is active, and reports false
 * for WorksInTextFields.
 */
namespace WelreLio.Desktop.Actions
{
    [ActionExport("Navigate.Down")]
    public class NavigateDownAction : ActionBase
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
            Plex.MoveDown();
        }
    }
}
