/*
 * Defines two actions on the thought currently in focus: one opens a menu for changing its kind,
 * the other clears its directly set colors, picture and label. Each CanRun checks the selected
 * object's state before the action is offered, and RunImpl passes the thought to a helper or to a
 * ThoughtManager operation.
 */
using WelreLio.Data;

namespace WelreLio.Desktop.Actions
{
    [Description("Thought.ChangeKind")]
    public class ChangeKind : Actions.Action
    {
        public override bool CanRun(IEnumerable<object> dataItems)
        {
            // While note generation is running or waiting for confirmation, changing kind is
            // refused before any other check.
            if (GraphCache.IsNoteGenerationInProgress || GraphCache.IsNoteGenerationPendingConfirmation)
            {
                return false;
            }

            if (ThoughtInput.IsSelectMode && TriggeredByCrossHairKeyboardShortcut && ThoughtIsInFocus)
            {
                // Forgotten thoughts and Complementary thoughts cannot change kind.
                if ((SelectedThought as WelreLio.Data.Thought).ForgottenDateTime.HasValue == false && (SelectedThought as WelreLio.Data.Thought).ACType != ThoughtType.Complementary)
                {
                    // The brain's nil collector thought is also excluded, even when it passes
                    // every other check.
                    return ThoughtManager.Brain.NilCollectorThoughtId != (SelectedThought as Thought).Id;
                }
            }

            return false;
        }

        public override string Label
        {
            get
            {
                // Only the cross-hair shortcut form adds the thought's current kind to the label,
                // because only then is a specific thought pointed at.
                if (TriggeredByCrossHairKeyboardShortcut == false)
                    return WelreLioLang.ACTION_THOUGHT_CHANGEKIND + TypeForContextMenu;

                return WelreLioLang.ACTION_THOUGHT_CHANGEKIND_WITH_OPTION + TypeForContextMenu + (SelectedThought as Thought).Kind;
            }
        }

        protected override void RunImpl(IEnumerable<object> dataItems)
        {
            ThoughtKindHelper helper = new ThoughtKindHelper(ThoughtManager, SelectedThought as Thought);
            helper.OpenMenu(ParentWindow);
        }
    }

    [Description("Thought.ClearInheritableProperties")]
    public class ClearInheritedProperties : Actions.Action
    {
        public override bool CanRun(IEnumerable<object> dataItems)
        {
            if ((SelectedThought is Thought) == false)
                return false;

            Thought pointedThought = SelectedThought as Thought;

            if (ThoughtIsInFocus == true)
            {
                // The action is offered only when at least one of background color, foreground
                // color, an assigned picture or a label is set; with none set there is nothing to
                // clear.
                if (pointedThought.BackgroundColorInt == null && pointedThought.ForegroundColorInt == null && pointedThought.Picture.Category != PictureCategory.Assigned && pointedThought.Label == null)
                    return false;

                return true;
            }

            return false;
        }

        protected override void RunImpl(IEnumerable<object> dataItems)
        {
            var pointedThought = SelectedThought as Thought;
            // The operation runs through the app-wide ThoughtManager instance, not the action's
            // own ThoughtManager property.
            var tm = WelreLioApp.Instance.ThoughtManager;

            List<Guid> list = new List<Guid>();
            // The operation takes a list of ids; here it always holds only the one focused
            // thought.
            list.Add(pointedThought.Id);
            tm.NewClearInheritedPropertiesOperation(list);
        }
    }
}
