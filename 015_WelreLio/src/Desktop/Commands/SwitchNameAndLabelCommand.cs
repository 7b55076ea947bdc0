/*
 * Swaps a thought's name and its label. When a properties window is open, the swap is handed to
 * that window. Otherwise the active thought is renamed to its label and its label is set to the
 * plain text of the old name, provided editing is allowed and both texts are non-blank.
 */
using System;

using WelreLio.Common;
using WelreLio.Core.Model;
using WelreLio.Data;

namespace WelreLio.Desktop.Commands;

[CommandName("Thought.SwitchNameAndLabel")]
public class SwitchNameAndLabelCommand : BrainCommand
{
	public override bool IsEnabled(CommandContext context)
	{
		if (ThoughtPropertiesWindow.Current != null && BrainCommand.HasActiveThought)
		{
			return ThoughtPropertiesWindow.Current.CanSwitchNameAndLabel;
		}
		if (BrainCommand.CanEdit && BrainCommand.HasActiveThought)
		{
			Thought thought = (Thought)BrainCommand.ActiveEntity;
			// A null or empty label blocks the switch; beyond that, name and label must each keep
			// some plain text after trimming.
			if (string.IsNullOrEmpty(thought.Label))
			{
				return false;
			}
			return TextHelper.GetPlainText(thought.Name).Trim().Length > 0 && TextHelper.GetPlainText(thought.Label).Trim().Length > 0;
		}
		return false;
	}

	protected override void ExecuteCore(CommandContext context)
	{
		if (ThoughtPropertiesWindow.Current != null)
		{
			ThoughtPropertiesWindow.Current.SwitchNameAndLabel();
			return;
		}
		Thought thought = (Thought)BrainCommand.ActiveEntity;
		string name = thought.Name;
		string label = thought.Label;
		string plainName = TextHelper.GetPlainText(name);
		string prefix = "";
		// prefix is what the raw name holds besides its plain text; e.g. name "xIdeay" with plain
		// text "Idea" gives prefix "xy", which is put before the label in the new name.
		if (plainName.Length > 0)
		{
			prefix = name.Replace(plainName, "");
		}
		ThoughtPropertiesWindow.RenameThought(BrainCommand.CurrentBrain, ((Entity)thought).Id, thought.Kind, prefix + label, name, plainName);
		((LocalBrain)BrainCommand.CurrentBrain).SetThoughtLabel(plainName, ((Entity)thought).Id);
	}
}
