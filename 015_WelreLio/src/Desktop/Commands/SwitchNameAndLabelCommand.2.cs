/*
 * Swaps a thought's name and label. When a properties dialog is open, the command defers to that
 * dialog so its fields change. Otherwise it builds the new name and label itself and writes them
 * through the dialog's static helper.
 */
using System;
using WelreLio.Client.Plex;

namespace WelreLio.Desktop.Commands
{
    [Command("Thought.SwitchNameAndLabel")]
    public class SwitchNameAndLabelCommand : CommandBase
    {
        public override bool CanExecute(CommandContext context)
        {
            // The dialog path needs only an editable brain, and the dialog decides whether the
            // swap is possible.
            if (ThoughtPropertiesDialog.Current != null && CommandBase.IsBrainEditable)
            {
                return ThoughtPropertiesDialog.Current.CanSwitchNameAndLabel;
            }
            if (CommandBase.HasActiveThought && CommandBase.IsBrainEditable)
            {
                WelreLio.Core.Model.Thought thought = (WelreLio.Core.Model.Thought)CommandBase.ActiveThought;
                // An empty label fails early. Otherwise, both the name and the label must still
                // have text after ExtractText and Trim.
                if (string.IsNullOrEmpty(thought.Label))
                {
                    return false;
                }
                return WelreLio.Sys.TextUtil.ExtractText(thought.Name).Trim().Length > 0 && WelreLio.Sys.TextUtil.ExtractText(thought.Label).Trim().Length > 0;
            }
            return false;
        }

        protected override void ExecuteCore(CommandContext context)
        {
            if (ThoughtPropertiesDialog.Current != null)
            {
                ThoughtPropertiesDialog.Current.SwitchNameAndLabel();
                return;
            }
            WelreLio.Core.Model.Thought thought = (WelreLio.Core.Model.Thought)CommandBase.ActiveThought;
            string name = thought.Name;
            string label = thought.Label;
            // Everything in the name apart from its extracted text is kept as a prefix in front of
            // the label. For example, if the name is "x Alpha" and ExtractText gives "Alpha", the
            // prefix is "x ", so the new name becomes "x " plus the label.
            string nameText = WelreLio.Sys.TextUtil.ExtractText(name);
            string namePrefix = "";
            if (nameText.Length > 0)
            {
                namePrefix = name.Replace(nameText, "");
            }
            // Receives the new name, the old full name as the new label, and the old plain name
            // text.
            ThoughtPropertiesDialog.UpdateNameAndLabel(CommandBase.Brain, thought.Id, thought.Kind, namePrefix + label, name, nameText);
            CommandBase.Brain.RenameThought(nameText, thought.Id);
        }

        public SwitchNameAndLabelCommand()
        {
        }
    }
}
