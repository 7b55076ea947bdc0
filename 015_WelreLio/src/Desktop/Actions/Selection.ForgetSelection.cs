/*
 * Marks the selected thoughts as forgotten. IsAvailable shows the action only when editing is
 * allowed, the platform's alternate modifier is not held, and every selected thought is an
 * unforgotten plain thought. IsEnabled then turns it off if the active thought is in the
 * selection. Execute forgets the selected ids and, when forgotten thoughts are hidden, deselects
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Controllers;
using WelreLio.Core;
using WelreLio.Core.Model;
using Xwt;

namespace WelreLio.Desktop.Actions
{
    [ActionId("Selection.ForgetSelection")]
    public class ForgetSelectionAction : ActionBase
    {
        public override bool IsEnabled(ActionContext context)
        {
            var thoughts = ActionBase.Controller.GetThoughts(ActionBase.Selection.SelectedIds.ToList(), true).Thoughts;
            if (!ActionBase.HasSelection)
            {
                return false;
            }
            // Any selected thought whose id matches the active thought gives a nonzero count and
            // disables the action.
            return thoughts.Count(thought => thought.Id == ActionBase.Controller.ActiveThought.ThoughtId) == 0;
        }

        public override bool AppliesToSelection
        {
            get
            {
                return true;
            }
        }

        public override bool IsAvailable(ActionContext context)
        {
            if (!ActionBase.IsEditable)
            {
                return false;
            }

            // Shift on Windows or Alt on Mac hides the action; && binds tighter than ||, so each
            // modifier test applies only on its own platform.
            if (Platform.IsWindows && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift) || Platform.IsMac && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt))
            {
                return false;
            }

            var thoughts = ActionBase.Controller.GetThoughts(ActionBase.Selection.SelectedIds.ToList(), true).Thoughts;

            // True only when filtering removes nothing; e.g. with two selected thoughts, one
            // already forgotten, 1 != 2 gives false.
            return thoughts.Where(thought => (!thought.ForgottenDateTime.HasValue && thought.Kind == ThoughtKind.Thought)).ToList().Count == thoughts.Count;
        }

        public override string GetText(ActionContext context)
        {
            int count = ActionBase.Selection.SelectedIds.Count;
            if (count == 1)
            {
                string name = ActionBase.Controller.GetThoughtInfo(ActionBase.Selection.SelectedIds[0]).Thought.Name;
                return Localization.GetText(TextKey, name);
            }
            // Several selected thoughts use a count-specific key, with the count as its argument.
            return Localization.GetText(GetCountKey(count, null), count.ToString());
        }

        public override string GetMenuText(ActionContext context)
        {
            int count = ActionBase.Selection.SelectedIds.Count;
            if (count <= 1)
            {
                return Localization.GetText(TextKey, 1, false);
            }
            return Localization.GetText(GetCountKey(count, null), 1, count.ToString());
        }

        protected override void Execute(ActionContext context)
        {
            BrainController controller = ActionBase.Controller;
            if (controller != null && ActionBase.Controller.CheckCanModify(false))
            {
                controller.ForgetThoughts(ActionBase.Selection.SelectedIds);
                if (!controller.ShowsForgottenThoughts)
                {
                    // Copying the ids gives Deselect a list separate from the selection it
                    // changes.
                    var ids = new List<Guid>(ActionBase.Selection.SelectedIds);
                    ActionBase.Selection.Deselect(ids, true, true);
                }
            }
        }

    }
}
