/*
 * Loads thought records from a cache or a repository and opens them as the current entity in
 * response to user, search and attachment notices. Each Open overload builds or receives a
 * ChangeNotice. Open(ChangeNotice) resolves a link to one of its two thoughts and then calls
 * OpenThought. OpenThought loads through LoadRecord, updates the notice queue, sets CurrentData
 * and starts a sync. The shared state is CurrentData, CurrentEntity, the Online and IsOffline
 * flags, and NoticeProcessor.
 */
using WelreLio.Layout.Forces;
using WelreLio.Logging;
using WelreLio.ThoughtNode;
using WelreLio.ThoughtNode.ConnectionStatus;
using WelreLio.ThoughtNode.Maybe;

namespace WelreLio.Licensing;

public abstract partial class AttachmentProviderBase
{
	public ThoughtResult GetRelatedRecord(Guid id, Guid parentId)
	{
		var data = LoadRecord(id, false, false);
		if (!data.Succeeded())
		{
			// Failure carries a null error list.
			return AsyncLoadHandle<ThoughtResult>.Failure((List<string>)null);
		}
		// Takes the ids of the record's parents other than parentId. For example, with parents P1
		// and P2 and parentId P1, temp holds only P2.
		var temp = data.Data.Parents.Select(a => a.Id).Where(a => a != parentId).ToList();
		// Keeps the ids of links that run from one of those remaining parents (side A) to this
		// record (side B).
		var te = data.Data.Links.Where(a => temp.Contains(a.ThoughtIdA) && a.ThoughtIdB == id).Select(a => a.Id).ToList();
		using (FileSystemEvents.EnableBlockingMode(null))
			return LoadThoughts(te);
	}

	public ThoughtResult LoadThoughts(List<Guid> ids)
	{
		using (FileSystemEvents.EnableBlockingMode(null))
			return Repository.RetrieveMany(BrainId, ids);
	}

	public ThoughtResult GetRecord(Guid id)
	{
		using (FileSystemEvents.EnableBlockingMode(null))
			return Repository.Retrieve(BrainId, id);
	}

	public bool IsChangeRelevant(ChangeNotice notice)
	{
		if (notice.Action == Account.ChangeAction.Thought)
		{
			// A thought notice counts only if the thought is found and its kind is not Deleted. A
			// link notice counts only if the link is found.
			var thought = FindThought(notice.EntityId).Thought;
			return thought != null && thought.Kind != ThoughtKind2.Deleted;
		}
		return notice.Action == Account.ChangeAction.Link && FindLink(notice.EntityId, true).Link != null;
	}

	public void Open(IAttachmentSource attachment)
	{
		Open(new ChangeNotice(attachment.Id, attachment.AttachmentKind, NoticeSource.User));
	}

	public void Open(ISearchableEntity entity)
	{
		if (entity.SearchableEntityType == LicenseState.Link || entity.SearchableEntityType == LicenseState.Thought)
		{
			Open(new ChangeNotice(entity.Id, entity.SearchableEntityType, NoticeSource.User));
		}
	}

	public void Open(ChangeNotice notice)
	{
		if (notice.Action == Account.ChangeAction.Thought)
		{
			OpenThought(notice.EntityId, true, null);
			return;
		}
		if (notice.Action == Account.ChangeAction.Link)
		{
			var link = FindLink(notice.EntityId, true).Link;
			if (link == null) { throw new EntityNotFoundException(notice.EntityId); }
			// Master links are ignored and open nothing.
			if (link.Kind == LinkKind.Master) { return; }
			Guid targetId;
			if (!Online || IsOffline)
			{
				// The offline checks look at the thought on side B. Each notification also records
				// the notice as an event.
				var t = FindThought(link.ThoughtIdB).Thought;
				if (!Online)
				{
					if (t.ForgottenDateTime.HasValue)
					{
						NoticeProcessor.CreateOrUpdateEventByEntity(notice);
						NotifyForgotten(true);
					}
				}
				if (IsOffline && t.ACType == 1)
				{
					NoticeProcessor.CreateOrUpdateEventByEntity(notice);
					NotifyAccessLimited(false);
				}
			}
			// Migrated links open thought B. Every other meaning opens thought A.
			targetId = link.Meaning == LinkMeaning.Migrated ? link.ThoughtIdB : link.ThoughtIdA;
			// If the target is already current, the pending event is dropped and nothing is
			// reopened.
			if (targetId == CurrentEntity.Id)
			{
				NoticeProcessor.RemoveEventByEntity(notice);
				return;
			}
			if (link.Meaning != LinkMeaning.Migrated)
			{
				NoticeProcessor.CreateOrUpdateEventByEntity(notice);
			}
			OpenThought(targetId, true, null);
		}
	}

	public void OpenThought(Guid id, bool track = true, ChangeNotice notice = null)
	{
		if (ActivationPreventer.IsPreventing())
		{
			return;
		}
		// Returns without reloading when the same thought is already current and locked by this
		// thread.
		if (CurrentData != null && CurrentEntity != null && CurrentEntity.Id == id && ThoughtLoader.IsLockedByThisThread(id, true))
		{
			return;
		}
		// Whether to bypass the cache depends on the notice processor's ShouldRefresh flag.
		var result = LoadRecord(id, NoticeProcessor.ShouldRefresh, false);
		if (!result.Succeeded())
		{
			return;
		}
		if (NoticeProcessor != null)
		{
			if (notice == null)
			{
				notice = new ChangeNotice(id, Account.ChangeAction.Thought, NoticeSource.Internal);
			}
			// An internal notice is created when none is given. The id is then excluded from
			// further actions.
			NoticeProcessor.Enqueue(notice);
			NoticeProcessor.AddToExcludeActions(id);
		}
		if (!Source.SuppressSync && !config.ShuttingDown)
		{
			____xxxxx_x__xxxxxxx_x_(id, Account.ChangeAction.Thought);
		}
		CurrentData = result.Data;
		if (CurrentData.Entity != null && CurrentData.Entity.ForgottenDateTime.HasValue && !Online)
		{
			NotifyForgotten(true);
		}
		if (CurrentData.Entity != null && CurrentData.Entity.ACType == 1 && IsOffline)
		{
			NotifyAccessLimited(false);
		}
		if (CurrentData.Entity != null & track)
		{
			// The cache is touched only when track is set.
			ThoughtCache.Touch(CurrentData.Entity.Id);
		}
		if (NoticeProcessor != null)
		{
			NoticeProcessor.CleanEventOnlyForLinks();
			NoticeProcessor.Remove(id);
		}
		OnSyncCompleted(false);
		SyncChanges(new SyncArg(CurrentData.Entity.Id, LicenseState.Thought));
	}

	public void ScheduleActivation(Guid id)
	{
		Guid? activeId = ThoughtTracker.GetActiveId();
		// The background task runs only when the id differs from the active one. The tracker, the
		// recent list and the loader are updated at once. The view refreshes in either case.
		if (activeId != id)
		{
			Task.Run(delegate ()
			{
				try
				{
					var entity = CurrentData?.Entity;
					if (entity != null)
					{
						entity.ActivationDateTime = DateTime.UtcNow;
					}
					// Waits 1.5 seconds after stamping the activation time before looking records
					// up by date. Exceptions from the task are logged under code 2617 and do not
					// propagate.
					Thread.Sleep(1500);
					GetByDate(DateTime.UtcNow, id);
					if (Source.Options.SyncActivations)
					{
						Repository.CommitActivation(ThoughtLoader.Locks.Default, id);
					}
				}
				catch (Exception ex)
				{
					string text = DecodeString("", "\u0010\u008AÎ_¢$");
					Logger.LogInformation(LogMessages.Entry.Create(text + ((ex != null) ? ex.ToString() : null), Array.Empty<object>()), 2617);
				}
			});
			ThoughtTracker.SetActive(id);
			ThoughtLoader.Recent.SetActive(id);
			ThoughtLoader.Refresh();
		}
		RefreshView();
	}

	public void FixDuplicateNames(List<NoteEntry> entries)
	{
		// Groups entries by NameForSearch ignoring case, so "Alpha" and "alpha" fall into one
		// group. Only groups with more than one entry are retitled.
		foreach (var group in entries.Where(entry => entry.Value != null && entry.Value.NameForSearch != null).GroupBy(entry => entry.Value.NameForSearch?.ToLower()).Where(x => x.Count() > 1))
		{
			foreach (var entry in group)
			{
				if (entry.Value is Thought2 thought)
				{
					try
					{
						// A StorageException leaves the existing title in place.
						entry.Title = BuildDisplayTitle(thought);
					}
					catch (StorageException)
					{
					}
				}
			}
		}
	}

	private string BuildDisplayTitle(Thought2 thought)
	{
		var result = LoadRecord(thought.Id, false, false);
		List<Thought2> related;
		// Parents take precedence over children. A thought with neither keeps its plain name.
		if (result.Data.Parents.Count > 0)
		{
			related = result.Data.Parents;
		}
		else if (result.Data.Children.Count > 0)
		{
			related = result.Data.Children;
		}
		else
		{
			return thought.Name;
		}
		string names = string.Join(DecodeString("±¾¿", ",jv\u0084mgæ\tòü÷ÃÑ"), related.Select(item => item.Name));
		return thought.Name + DecodeString("ÃÖÑ", ">ZH\u0003J\u0012") + names;
	}

	public AsyncLoad LoadRecord(Guid id, bool refresh, bool ignoreOffline = false)
	{
		AsyncLoad result = null;
		// Offline mode applies unless ignoreOffline overrides it.
		var offline = IsOffline && !ignoreOffline;
		EnsureInitialized();
		EnsureConnected();
		LayoutTypes.LayoutResult cached = ThoughtLoader.TryGetCached(id, refresh, Online, false, true, offline);
		if (cached != null)
		{
			result = AsyncLoad.FromLayout(cached);
		}
		if (result == null)
		{
			// Falls back to the repository only when the cache returns nothing.
			result = Repository.Load(ThoughtLoader.Locks.Default, id, refresh, Online, offline, true);
		}
		if (!result.Succeeded())
		{
			return result;
		}
		ThoughtLoader.Track(result.Data);
		// A refreshed load of the current entity replaces CurrentData, so open views see the new
		// data.
		if ((CurrentEntity != null && CurrentEntity.Id == id) & refresh)
		{
			CurrentData = result.Data;
		}
		return result;
	}
}
