/*
 * Deletes the type assigned to the selected link, through an action kept out of both the menu and
 * the toolbar.
 */
namespace WelreLio.Desktop.Actions
{
    using WelreLio.Model.Entities;
    using Xwt;

    [ActionExport("Link.DeleteLinkType")]
    public class DeleteLinkTypeAction : ActionBase
    {
        public override bool ShowInMenu 
        { 
            get 
            {
                return false; 
            }
        }

        public override bool ShowInToolbar 
        { 
            get 
            {
                return false; 
            }
        }

        public override bool CanExecute(ActionContext context) 
        { 
            return IsLinkSelected && 
                   CanEdit; 
        }

        protected override void OnExecute(ActionContext context) 
        { 
            // The cast relies on CanExecute having required a selected link.
            var link = (WelreLio.Core.Model.Link)SelectedItem;

            var id = link.TypeId;

            // A link with no type id leaves nothing to delete, so the action does nothing.
            if (id.HasValue)
            {
                Brain.DeleteLinkType(id.Value);
            }
        }
    }
}
