/*
 * Swaps a thought's name and label, either through an open properties window or directly on the
 * active thought. When a window is open, visibility follows the window's cursor-editing state.
 * Otherwise it needs an editable active thought with a label, where both name and label keep
 * non-blank text after TextUtil.StripPrefix. Execute likewise hands off to the window, or rebuilds
 * the pair so the name's prefix moves onto the old label.
 */
using WelreLio.Core.Model;
using WelreLio.Sys;

namespace WelreLio.Commands.ThoughtContextSpecific
{
    /// <summary>
    /// Switch the name and label for the given thought.
    /// </summary>
    [CommandId("Thought.SwitchNameAndLabel")]
    public class SwitchNameAndLabel : AppCommand
    {
        /// <inheritdoc/>
        public override bool IsVisible(CommandContext context)
        {
            if (ThoughtPropertiesWindow.Current is not null && IsEditable)
            {
                return ThoughtPropertiesWindow.Current.IsEditingAtCursor;
            }

            if (HasActiveThought && IsEditable)
            {
                // The cast relies on HasActiveThought having been checked just before.
                Thought thought = (Thought)ActiveItem;

                if (string.IsNullOrEmpty(thought.Label))
                {
                    return false;
                }

                // Make sure name and label both keep text once their prefixes are stripped.
                string nameWithoutPrefix = TextUtil.StripPrefix(thought.Name);
                return nameWithoutPrefix.Trim().Length > 0 && TextUtil.StripPrefix(thought.Label).Trim().Length > 0;
            }

            return false;
        }

        /// <inheritdoc/>
        protected override void Execute(CommandContext context)
        {
            if (ThoughtPropertiesWindow.Current is not null)
            {
                ThoughtPropertiesWindow.Current.SwitchNameAndLabel();
                return;
            }
            Thought thought = (Thought)ActiveItem!;
            string name = thought.Name;
            string label = thought.Label;

            string coreName = TextUtil.StripPrefix(name);
            string prefix = "";
            if (coreName.Length > 0)
            {
                // The prefix is whatever remains of the name once the core text is removed; for
                // instance, if StripPrefix turned "#Alpha" into "Alpha", the prefix would be "#".
                // An empty core leaves the prefix empty.
                prefix = name.Replace(coreName, "");
            }

            // The argument order is: prefix plus old label as the new name, the full old name as
            // the new label, then the old core name.
            ThoughtPropertiesWindow.UpdateNameAndLabel(Brain, thought.Id, thought.Kind, prefix + label, name, coreName);

            // The change is announced with the old core name, not the new one.
            Brain.NotifyNameChanged(coreName, thought.Id);
        }
    }
}
