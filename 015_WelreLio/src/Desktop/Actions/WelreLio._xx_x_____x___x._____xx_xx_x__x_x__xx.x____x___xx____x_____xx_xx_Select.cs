/*
 * Opens the attachments view for the link that joins the active thought to the selected thought.
 * FindSelectedLink does the lookup for both CanExecute and OnExecute, so the action is enabled
 * only while such a link exists.
 */
namespace WelreLio.Desktop.Actions
{
    using WelreLio.Model.Entities;
    using WelreLio.UI.Views;
    using Xwt;

    [ActionExport("Link.Select")]
    public class SelectLinkAction : ActionBase
    { 
        
        public override bool CanExecute(ActionContext context) 
        {
            return FindSelectedLink() != null; 
        }

        private Link FindSelectedLink()
        {
            // Any selection that is not a thought yields null.
            if (IsThoughtSelected) 
            {
                var thought = Plex.ActiveThought;
                if (thought == null)
                {
                    return null;
                }
                foreach (var link in Brain.GetThoughtGraph(((IEntity)thought).Id).Data.Links)
                {
                    // Both A/B orders are accepted; the first link that matches is returned.
                    if ((link.ThoughtIdA == ((IEntity)thought).Id && SelectedItem.Id == link.ThoughtIdB)
                       || (link.ThoughtIdB == ((IEntity)thought).Id && SelectedItem.Id == link.ThoughtIdA))
                    {
                        return link;
                    }
                }
                return null;
            }

            return null;
        }

        public override bool IsVisible(ActionContext context) 
        { 
            // Unlike the unlink action, this one is hidden when a link is already selected.
            if (IsLinkSelected)
            {
                return false;
            }
            if (SelectedItem == null || Plex.ActiveItem == null)
            {
                return false;
            }
            if (SelectedItem.Id == Plex.ActiveItem.Id)
            {
                return false;
            }
            return true;
        }

        protected override void OnExecute(ActionContext context) 
        { 
            var link = FindSelectedLink();
            if (link != null)
            {
                // AttachmentTab.None is passed, so no particular tab is requested.
                DesktopApp.ActivePlex.ShowAttachments(new AttachmentRequest((IAttachmentSource)link, AttachmentTab.None));
            }
        }
    }
}
