/*
 * Opens a history window for the selected link and attaches it to that link's view in the active
 * plex, or centres it on its parent when no view is found.
 */
namespace WelreLio.Desktop.Actions
{
    using WelreLio.Model.Entities;
    using WelreLio.UI.Views;
    using Xwt;

    [ActionExport("Link.ShowLinkHistory")]
    public class ShowLinkHistoryAction : ActionBase
    {
        public override bool CanExecute(ActionContext context) 
        { 
            return IsLinkSelected;
        }

        protected override void OnExecute(ActionContext context) 
        { 
            HistoryWindow window = new HistoryWindow(Shell, Brain, ((IEntity)Plex.SelectedLink).Id, EntityType.Link);

            LinkView linkView;
            DesktopApp.ActivePlex.TryGetLinkView(((IEntity)DesktopApp.ActivePlex.SelectedLink).Id, out linkView);
            if (linkView != null)
            {
                window.AttachTo(Shell, linkView);
            }
            else
            {
                window.CenterOnParent();
            }

            // Screen placement runs after attaching or centring and before Show.
            window.PlaceOn(OwnerWindow.Screen);
            window.Show();
        }
    }
}
