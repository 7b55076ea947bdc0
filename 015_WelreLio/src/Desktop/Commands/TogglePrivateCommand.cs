/*
 * Toggles a thought between access-control types 0 and 1 through the current brain. The command is
 * visible only to a signed-in user who can edit a brain that supports private thoughts. It is
 * enabled for ordinary thoughts other than the home thought and checked when the stored type is 1.
 * After the change, the thought's pin is removed if it became type 1 and the brain hides private
 * thoughts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WelreLio.Core.Model;
using WelreLio.Data;

namespace WelreLio.Desktop.Commands;

[CommandName("Thought.TogglePrivate")]
public class TogglePrivateCommand : BrainCommand
{
	public override bool IsVisible(CommandContext context)
	{
		return (BrainCommand.IsSignedIn && ((LocalBrain)BrainCommand.CurrentBrain).SupportsPrivateThoughts()) && BrainCommand.CanEdit;
	}

	public override bool IsEnabled(CommandContext context)
	{
		if (BrainCommand.CanEdit && BrainCommand.HasActiveThought)
		{
			// Only ThoughtKind.Thought qualifies, and the brain's home thought is excluded even
			// then.
			if (((Thought)BrainCommand.ActiveEntity).Kind == ThoughtKind.Thought && ((Entity)(Thought)BrainCommand.ActiveEntity).Id != ((LocalBrain)BrainCommand.CurrentBrain).Info.HomeThoughtId)
			{
				return true;
			}
			return false;
		}
		return false;
	}

	public override bool IsChecked(CommandContext context)
	{
		return ((LocalBrain)BrainCommand.CurrentBrain).GetThoughtRecord(BrainCommand.ActiveEntity.Id).Thought.ACType == 1;
	}

	protected override void ExecuteCore(CommandContext context)
	{
		Thought thought = ((LocalBrain)BrainCommand.CurrentBrain).GetThoughtRecord(BrainCommand.ActiveEntity.Id).Thought;
		// Any ACType other than 0 or 1 is left unchanged but is still written back through
		// SetAccessControl.
		if (thought.ACType == 0)
		{
			thought.ACType = 1;
		}
		else if (thought.ACType == 1)
		{
			thought.ACType = 0;
		}
		((LocalBrain)BrainCommand.CurrentBrain).SetAccessControl(new List<Guid>(1)
		{
			((Entity)thought).Id
		}, thought.ACType);
		// The pin is dropped only when all three hold: the thought is pinned, is now type 1, and
		// the brain hides such thoughts; switching back to 0 never touches pins.
		if (BrainCommand.PinsPanel.PinnedThoughtIds.Contains(((Entity)thought).Id) && thought.ACType == 1 && ((LocalBrain)BrainCommand.CurrentBrain).HidesPrivateThoughts)
		{
			BrainCommand.PinsPanel.RemovePins(new List<Guid>(1) { ((Entity)thought).Id }, false);
		}
	}

	/// <summary>
	/// The icon name is the base icon name with a suffix decoded at run time appended.
	/// </summary>
	public override string IconName => base.IconName + DecodeString("ÎúôÅÁÁÑ", "ÕÏØ\u000E_ÄEo|\u0083");

	private static string DecodeString(string text, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}
}
