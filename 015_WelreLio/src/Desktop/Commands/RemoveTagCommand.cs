/*
 * Removes the link that ties a tag thought to the context thought. IsEnabled requires both ids to
 * be set and both thoughts to exist in the current brain. ExecuteCore then scans the context
 * thought's graph for matching links and deletes them in one batch.
 */
using System;
using System.Collections.Generic;

using WelreLio.Core.Model;
using WelreLio.Data;

namespace WelreLio.Desktop.Commands;

[CommandName("Thought.RemoveTag")]
public class RemoveTagCommand : BrainCommand
{
	public override bool IsEnabled(CommandContext context)
	{
		if (BrainCommand.TagId.HasValue && BrainCommand.ContextThoughtId.HasValue && ((LocalBrain)BrainCommand.CurrentBrain).ThoughtExists(BrainCommand.ContextThoughtId.Value))
		{
			return ((LocalBrain)BrainCommand.CurrentBrain).ThoughtExists(BrainCommand.TagId.Value);
		}
		return false;
	}

	public override bool IsShownInMenu => false;

	public override bool IsShownInToolbar => false;

	protected override void ExecuteCore(CommandContext context)
	{
		Brain brain = BrainCommand.CurrentBrain;
		Guid? thoughtId = BrainCommand.ContextThoughtId;
		List<Guid> linkIds = new List<Guid>();
		// A link matches only with the tag as end A and the context thought as end B, so a link
		// stored the other way round is left in place.
		foreach (Link link in ((LocalBrain)brain).GetThoughtGraph(thoughtId.Value).Data.Links)
		{
			if (link.ThoughtIdA == BrainCommand.TagId && link.ThoughtIdB == BrainCommand.ContextThoughtId)
			{
				linkIds.Add(((Entity)link).Id);
			}
		}
		// DeleteLinks is called only when at least one matching link was found.
		if (linkIds.Count > 0)
		{
			((LocalBrain)BrainCommand.CurrentBrain).DeleteLinks(linkIds);
		}
	}
}
