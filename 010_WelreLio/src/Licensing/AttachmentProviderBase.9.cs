/*
 * Reconciles a list of note change entries and passes id-by-time queries and change-watch
 * subscriptions through to Repository, with BrainId on every call. The query methods also pass
 * Source.ConnectionId, while the watch methods pass only BrainId plus the caller's callback and
 * CancellationTokenSource. ShouldSync filters a thought on its forgotten date and ACType using the
 * IncludeForgotten and ExcludePrivate settings.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using static WelreLio.ThoughtNode;

namespace WelreLio.Licensing;

public abstract partial class AttachmentProviderBase
{
	/// <summary>
	/// Works in two passes: first it keeps only the first entry for each (State, EntityId, Kind),
	/// then it drops Deleted entries whose id also has a Created or Updated entry. For example,
	/// [Created A, Deleted A, Created A] becomes [Created A, Deleted A] and then [Created A]. Order
	/// is kept, and empty input gives an empty list.
	/// </summary>
	public List<NoteEntry> MergeEntries(List<NoteEntry> entries)
	{
		List<NoteEntry> list = new List<NoteEntry>();
		foreach (NoteEntry index in entries)
		{
			// Entries that differ only in fields other than these three count as duplicates, so
			// the later one is discarded.
			NoteEntry existing = list.FirstOrDefault(entry => entry.State == index.State && entry.EntityId == index.EntityId && entry.Kind == index.Kind);
			if (existing == null) list.Add(index);
		}
		List<NoteEntry> list2 = new List<NoteEntry>();
		// Ids are gathered from the deduplicated list without regard to Kind.
		List<Guid> list3 = (from entry in list
			where entry.State == ConnectionStatus.LicenseState.Created || entry.State == ConnectionStatus.LicenseState.Updated
			select entry.EntityId).ToList();
		foreach (NoteEntry item in list)
		{
			// A Deleted entry is removed even when the matching Created or Updated entry has
			// another Kind or comes after it in the list.
			if (item.State != ConnectionStatus.LicenseState.Deleted || !list3.Contains(item.EntityId)) list2.Add(item);
		}
		return list2;
	}

	public HashSet<Guid> GetIdsAddedSince(DateTime since)
	{
		return Repository.GetIdsAddedSince(BrainId, Source.ConnectionId, since);
	}

	public HashSet<Guid> GetIdsAddedBefore(DateTime before)
	{
		return Repository.GetIdsAddedBefore(BrainId, Source.ConnectionId, before);
	}

	public HashSet<Guid> GetIdsChangedSince(DateTime since)
	{
		return Repository.GetIdsChangedSince(BrainId, Source.ConnectionId, since);
	}

	public HashSet<Guid> GetIdsChangedBefore(DateTime before)
	{
		return Repository.GetIdsChangedBefore(BrainId, Source.ConnectionId, before);
	}

	public HashSet<Guid> GetIdsRemovedSince(DateTime since)
	{
		return Repository.GetIdsRemovedSince(BrainId, Source.ConnectionId, since);
	}

	/// <summary>
	/// Unlike the id queries, the watch calls are not scoped by Source.ConnectionId.
	/// </summary>
	public void StartWatchingChanges(Action<ConnectionStatus.Thought2> onChanged, CancellationTokenSource cancellation)
	{
		Repository.StartWatchingChanges(BrainId, onChanged, cancellation);
	}

	public void StartWatchingItem(Guid itemId, Action<ConnectionStatus.Thought2> onChanged, CancellationTokenSource cancellation)
	{
		Repository.StartWatchingItem(BrainId, itemId, onChanged, cancellation);
	}

	public void StartWatchingFolder(Guid folderId, Action<ConnectionStatus.BelleRen> onChanged, CancellationTokenSource cancellation)
	{
		Repository.StartWatchingFolder(BrainId, folderId, onChanged, cancellation);
	}

	public void StartWatchingSubscription(Guid subscriptionId, Action<ConnectionStatus.Account> onChanged, CancellationTokenSource cancellation)
	{
		Repository.StartWatchingSubscription(BrainId, subscriptionId, onChanged, cancellation);
	}

	public void StartWatchingMembers(Guid groupId, Action<ConnectionStatus.ThoughtFilter> onChanged, CancellationTokenSource cancellation)
	{
		Repository.StartWatchingMembers(BrainId, groupId, onChanged, cancellation);
	}

	private bool ShouldSync(ConnectionStatus.Thought2 thought)
	{
		// The forgotten check runs first, so a forgotten thought is rejected whatever
		// ExcludePrivate is. An ACType of 1 is rejected only when ExcludePrivate is set.
		if (!IncludeForgotten && thought.ForgottenDateTime.HasValue) return false;
		else if (ExcludePrivate) return thought.ACType != 1;
		else return true;
	}
}
