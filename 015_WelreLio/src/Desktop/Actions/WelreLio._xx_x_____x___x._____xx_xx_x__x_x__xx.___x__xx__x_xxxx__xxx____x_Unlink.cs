/*
 * Removes a link between the active thought and the selected item, or removes the selected link
 * itself when a link is selected.
 */
namespace WelreLio.Desktop.Actions
{
    using System.Collections.Generic;
    using System;
    using WelreLio.Model.Entities;
    using Xwt;

    [ActionExport("Link.Unlink")]
    public class UnlinkAction : ActionBase
    {
        public override bool CanExecute(ActionContext context) 
        { 
            // With a thought selected, the action is allowed only if a link joins it to the active
            // thought and welrelio permits modifying that link.
            if (IsThoughtSelected)
            {
                var thought = Plex.ActiveThought;
                if (thought == null)
                {
                    return false;
                }
                // Looks through the active thought's graph for a link whose ends are the active
                // thought and the selected item, in either A/B order.
                foreach (var link in Brain.GetThoughtGraph(((IEntity)thought).Id).Data.Links)
                {
                    if ((link.ThoughtIdA == ((IEntity)thought).Id && SelectedItem.Id == link.ThoughtIdB)
                       || (link.ThoughtIdB == ((IEntity)thought).Id && SelectedItem.Id == link.ThoughtIdA))
                    {
                        // The first matching link decides the result; any other matches are not
                        // checked.
                        return Brain.CanModify(EntityType.Link, ((IEntity)link).Id);
                    }
                }
                return false;
            }

            // Without a selected thought, only the general edit permission is checked.
            return CanEdit;
        }

        public override bool IsVisible(ActionContext context) 
        { 
            if (IsLinkSelected)
            {
                return true;
            }
            if (SelectedItem == null || Plex.ActiveItem == null)
            {
                return false;
            }
            // Selecting the active item itself hides the action, since there is no second thought
            // to unlink from.
            if (SelectedItem.Id == Plex.ActiveItem.Id)
            {
                return false;
            }
            return true;
        }

        protected override void OnExecute(ActionContext context) 
        { 
            if (IsLinkSelected)
            {
                DesktopApp.ActivePlex.UnlinkSelectedLink();
            }
            else
            {
                // Passes a one-element read-only list holding the selected item's id.
                ThoughtCommands.Unlink(new List<Guid> { SelectedItem.Id }.AsReadOnly());
            }
        }
    }
}
