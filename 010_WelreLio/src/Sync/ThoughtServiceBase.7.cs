/*
 * Turns a repository change set into a single UI refresh message, and adds helpers for event
 * attachments, file attachments, settings and thought loading. ApplyChanges reads changes, keeps
 * only the local or remote ones depending on direction, and gathers removals and refreshes into
 * one RefreshBatch. It sends that batch only if something was added, then handles created thoughts
 * missing from the tab. The attachment and setting writers pass the current attachment entries to
 * the repository and then record the active node in the tab history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;

namespace WelreLio.Sync;

public abstract partial class ThoughtServiceBase
{
	/// <summary>
	/// A negative direction keeps only IsLocal thought and link changes, and zero or positive keeps
	/// IsRemote ones. For example, direction -1 ignores remote renames entirely.
	/// </summary>
	public void ApplyChanges(int direction)
	{
		Result.Box<SyncModels.ChangeSet> changeSetResult = null;
		// The change set is read inside the suspension scope, which is disposed before any change
		// is applied.
		using (fileEventProcessor.Suspend(null))
		{
			changeSetResult = Repository.GetChanges(Context.RootId, direction);
		}
		// On a failed read the method returns without touching the batch or sending a message.
		if (!((Result.Checked<Result.Box<SyncModels.ChangeSet>>)changeSetResult).IsOk())
		{
			return;
		}
		SyncModels.ChangeSet item = changeSetResult.Item;
		RefreshBatch batch = RefreshBatch.Create(OwnerId);
		bool doFlag = false;
		// These are deferred LINQ queries, so each later Any, Where or foreach re-filters the
		// change lists.
		IEnumerable<Changes.ThoughtChange> source;
		IEnumerable<Changes.LinkChange> source2;
		if (direction < 0)
		{
			source = item.ThoughtChanges.Where((Changes.ThoughtChange change) => ((Changes.ChangeBase)change).IsLocal);
			source2 = item.LinkChanges.Where((Changes.LinkChange change) => ((Changes.ChangeBase)change).IsLocal);
		}
		else
		{
			source = item.ThoughtChanges.Where((Changes.ThoughtChange change) => ((Changes.ChangeBase)change).IsRemote);
			source2 = item.LinkChanges.Where((Changes.LinkChange change) => ((Changes.ChangeBase)change).IsRemote);
		}
		// Each renamed thought's tab title is looked up by id and revealed before the batch is
		// sent. Renamed thoughts also go into RefreshThoughts below.
		foreach (Changes.ThoughtChange file in source.Where((Changes.ThoughtChange change) => change.Kind == BrainModels.ThoughtChangeKind.Renamed))
		{
			string title = GetTabTitle(((Changes.ChangeBase)file).Id);
			RevealInFolder(title);
		}
		if (source.Any((Changes.ThoughtChange change) => change.Kind == BrainModels.ThoughtChangeKind.Deleted))
		{
			batch.RemoveThoughts((from change in source
				where change.Kind == BrainModels.ThoughtChangeKind.Deleted
				select ((Changes.ChangeBase)change).Id).ToArray());
			doFlag = true;
		}
		if (source.Any((Changes.ThoughtChange change) => change.Kind == BrainModels.ThoughtChangeKind.Modified || change.Kind == BrainModels.ThoughtChangeKind.Renamed))
		{
			batch.RefreshThoughts((from change in source
				where change.Kind == BrainModels.ThoughtChangeKind.Modified || change.Kind == BrainModels.ThoughtChangeKind.Renamed
				select ((Changes.ChangeBase)change).Id).ToArray());
			doFlag = true;
		}
		// Changed and removed items, and the settings, tags, types, calendar, history and pins
		// flags below, are not filtered by direction.
		if (item.ChangedItems.Any())
		{
			batch.RefreshItems((from entry in item.ChangedItems
				select entry.Id).ToArray());
			doFlag = true;
		}
		if (item.RemovedItems.Any())
		{
			batch.RemoveItems((from entry in item.RemovedItems
				select entry.Id).ToArray());
			doFlag = true;
		}
		if (source2.Any((Changes.LinkChange link) => link.Kind == BrainModels.LinkChangeKind.Deleted))
		{
			batch.RemoveLinks((from link in source2
				where link.Kind == BrainModels.LinkChangeKind.Deleted
				select ((Changes.ChangeBase)link).Id).ToArray());
			doFlag = true;
		}
		if (source2.Any((Changes.LinkChange change) => change.Kind == BrainModels.LinkChangeKind.Modified))
		{
			batch.RefreshLinks((from link in source2
				where link.Kind == BrainModels.LinkChangeKind.Modified
				select ((Changes.ChangeBase)link).Id).ToArray());
			doFlag = true;
		}
		if (item.SettingsChanged)
		{
			batch.RefreshSettings();
			doFlag = true;
		}
		if (item.TagsChanged)
		{
			batch.RefreshTags();
			doFlag = true;
		}
		if (item.TypesChanged)
		{
			batch.RefreshTypes();
			doFlag = true;
		}
		if (item.CalendarChanged)
		{
			batch.RefreshCalendar(null, false);
			doFlag = true;
		}
		if (item.HistoryChanged)
		{
			batch.RefreshHistory();
			doFlag = true;
		}
		if (item.PinsChanged)
		{
			batch.RefreshPins();
			doFlag = true;
		}
		// A created thought already in the tab is refreshed rather than opened, one single-element
		// RefreshThoughts call per id.
		foreach (Changes.ThoughtChange settingItem in source.Where((Changes.ThoughtChange change) => change.Kind == BrainModels.ThoughtChangeKind.Created))
		{
			if (Tab.Contains(((Changes.ChangeBase)settingItem).Id, false))
			{
				batch.RefreshThoughts(new[] { ((Changes.ChangeBase)settingItem).Id });
				doFlag = true;
			}
		}
		// doFlag is set only when some step added work to the batch, so an empty change set sends
		// no RefreshMessage.
		if (doFlag)
		{
			Messenger.Send(new RefreshMessage(batch));
		}
		// New thoughts not already in the tab go through GetBelleRen. This runs only after the
		// refresh message has been sent.
		foreach (Changes.ThoughtChange addedChange in source.Where((Changes.ThoughtChange change) => change.Kind == BrainModels.ThoughtChangeKind.Created))
		{
			if (!Tab.Contains(((Changes.ChangeBase)addedChange).Id, false))
			{
				GetBelleRen(((Changes.ChangeBase)addedChange).Id, false, false);
			}
		}
	}

	public BrainModels.Attachment GetEventAttachment(Guid thoughtId)
	{
		// The result is null if the attachment query fails or returns no attachment of type
		// Appointment. Otherwise it is the first such attachment in list order.
		Result.Box<List<BrainModels.Attachment>> source = GetAttachments(thoughtId, BrainModels.Attachment.CalendarQuery.IncludeEvents, true);
		if (!((Result.Checked<Result.Box<List<BrainModels.Attachment>>>)source).IsOk())
		{
			return null;
		}
		return source.Item.FirstOrDefault((BrainModels.Attachment attachment) => attachment.Type == BrainModels.EventType.Appointment);
	}

	public Result.ThoughtResult AddFileAttachment(BrainModels.FileAttachmentInfo attachmentInfo, System.IO.FileStream stream)
	{
		// The repository result is returned as is. The folder reveal and history record happen
		// even when the result reports failure.
		List<BrainModels.AttachmentEntry> changes = GetCurrentAttachments().Entries;
		Result.ThoughtResult obj = Repository.AddFileAttachment(Context.RootId, changes, attachmentInfo, stream);
		RevealInFolder(GetCurrentTabName(false));
		Tab.History.Record(ActiveNode);
		return obj;
	}

	public Result.ThoughtResult SetSetting(BrainModels.BrainSettingKey settingKey, string value)
	{
		List<BrainModels.AttachmentEntry> changes = GetCurrentAttachments().Entries;
		// As in AddFileAttachment, the tab history is recorded whatever the save result.
		Result.ThoughtResult obj = Repository.SaveSetting(Context.RootId, changes, settingKey, value);
		Tab.History.Record(ActiveNode);
		return obj;
	}

	public Result.Box<ThoughtView> LoadThought(Guid thoughtId, BrainModels.Cache.BelleRenBuilder builder, bool includeArchived = false, bool includeHidden = false)
	{
		// Returning inside the using block keeps the suspension in place until the repository load
		// finishes.
		using (fileEventProcessor.Suspend(null))
		{
			return Repository.LoadThought(OwnerId, thoughtId, builder, includeArchived, includeHidden);
		}
	}
}
