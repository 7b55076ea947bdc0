/*
 * Links the selected thoughts to the focus thought, with each subclass passing its LinkRelation
 * (child, parent or jump) to the shared protected Execute. Enablement needs editing, a focus
 * thought, and Link permission on the focus and on every selected id. Execution checks that the
 * focus and the brain can be modified before calling LinkThoughts.
 */
using System;
using System.Linq;
using WelreLio.Controllers;
using WelreLio.Core;
using WelreLio.Core.Model;

namespace WelreLio.Desktop.Actions
{
    public abstract class LinkSelectionAction : ActionBase
    {
        public override string GetText(ActionContext context)
        {
            // An empty name stands in when there is no focus thought, so formatting still has an
            // argument.
            string focusName = ActionBase.HasFocusThought && ActionBase.Selection.FocusThought != null ? ActionBase.Selection.FocusThought.DisplayName : "";
            // The key is the decoded prefix plus the action's own key, giving each subclass its
            // own label.
            return Localization.GetText(Decode("", "#éÒ\u000F~\\") + ActionKey, focusName);
        }

        public override bool IsEnabled(ActionContext context)
        {
            if (!ActionBase.IsEditable || !ActionBase.HasFocusThought || ActionBase.Selection.FocusThought == null)
            {
                return false;
            }

            if (!ActionBase.Controller.HasPermission(ThoughtPermission.Link, ActionBase.Selection.FocusThought.Id))
            {
                return false;
            }

            // The first selected id lacking Link permission disables the action.
            foreach (Guid id in ActionBase.Selection.SelectedIds.ToList())
            {
                if (!ActionBase.Controller.HasPermission(ThoughtPermission.Link, id))
                {
                    return false;
                }
            }
            return true;
        }

        protected void Execute(LinkRelation relation)
        {
            Guid targetId = ActionBase.Selection.FocusThought.Id;
            // If the focus thought or the brain cannot be modified, the call returns without
            // linking.
            if (!ActionBase.Controller.CanModifyThought(targetId))
            {
                return;
            }

            if (!ActionBase.Controller.CheckCanModify(false))
            {
                return;
            }

            ActionBase.Controller.LinkThoughts(ActionBase.Selection.SelectedIds.ToList(), targetId, relation);
        }

        /// <summary>
        /// XORs each char with (seed + i * 7) % 255, where seed is the sum of the key's first four
        /// chars, so key needs at least four characters. The same key applied twice restores the
        /// input.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

    }

    [ActionId("Selection.LinkAsChildren")]
    public class LinkAsChildrenAction : LinkSelectionAction
    {
        protected override void Execute(ActionContext context)
        {
            Execute(LinkRelation.Child);
        }
    }

    [ActionId("Selection.LinkAsParents")]
    public class LinkAsParentsAction : LinkSelectionAction
    {
        protected override void Execute(ActionContext context)
        {
            Execute(LinkRelation.Parent);
        }
    }

    [ActionId("Selection.LinkAsJumps")]
    public class LinkAsJumpsAction : LinkSelectionAction
    {
        protected override void Execute(ActionContext context)
        {
            Execute(LinkRelation.Jump);
        }
    }
}
