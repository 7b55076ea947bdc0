/*
 * Keeps a brain's local view in step with its repository. ApplyChanges fetches a change batch for
 * a version and turns its items, folders, messages and flags into one change set, which it posts
 * through the dispatcher. It then loads any added records that are not yet in the cache. The write
 * methods pass the session and storage configuration to the repository and invalidate the brain
 * cache afterwards, while GetLayout and the change fetch run with file system events suppressed.
 */
using System;
using System.IO;
using System.Linq;

namespace WelreLio.Licensing
{
	public abstract partial class AttachmentProviderBase
	{
		public void ApplyChanges(int version)
		{
			ThoughtNode.Maybe.ApiResult<ThoughtNode.Sync.ChangeBatch> result;
			// The repository read runs with file system events suppressed, and that scope ends
			// before the result is inspected.
			using (FileSystemEvents.SuppressEvents(null))
			{
				result = Repository.GetChanges(Source.Session, version);
			}
			if (!result.IsSuccess())
			{
				// A failed fetch ends the method without posting or loading anything.
				return;
			}
			var batch = result.Item;
			var changeSet = ThoughtNode.BrainChangeSet.Create(BrainId);
			var changed = false;
			// These queries are lazy, so each later Any, Where and foreach filters the batch
			// again. A negative version such as -1 keeps pending entries, while 0 or above keeps
			// applied entries instead.
			var items = batch.Items.Where(item => item.IsPending);
			var messages = batch.Messages.Where(message => message.IsPending);
			if (version >= 0)
			{
				items = batch.Items.Where(item => item.IsApplied);
				messages = batch.Messages.Where(message => message.IsApplied);
			}
			// Each moved item refreshes the folder at the path derived from its id. The same item
			// is also reported as changed further down.
			foreach (var moved in items.Where(item => item.Kind == ThoughtNode.ConnectionStatus.ChangeKind.Moved))
			{
				var path = ___x_xx_xx__x_xxx_____x(moved.Id);
				RefreshFolder(path);
			}
			if (items.Any(item => item.Kind == ThoughtNode.ConnectionStatus.ChangeKind.Deleted))
			{
				changeSet.ThoughtsDeleted(items.Where(item => item.Kind == ThoughtNode.ConnectionStatus.ChangeKind.Deleted)
												.Select(item => item.Id)
												.ToArray());
				changed = true;
			}
			if (items.Any(item => item.Kind == ThoughtNode.ConnectionStatus.ChangeKind.Modified || item.Kind == ThoughtNode.ConnectionStatus.ChangeKind.Moved))
			{
				changeSet.ThoughtsChanged(items.Where(item => item.Kind == ThoughtNode.ConnectionStatus.ChangeKind.Modified || item.Kind == ThoughtNode.ConnectionStatus.ChangeKind.Moved)
												.Select(item => item.Id)
												.ToArray());
				changed = true;
			}
			// Folder lists are taken whole, without the pending or applied filter used for items
			// and messages.
			if (batch.CreatedFolders.Any())
			{
				changeSet.FoldersCreated(batch.CreatedFolders
												.Select(folder => folder.Id)
												.ToArray());
				changed = true;
			}
			if (batch.DeletedFolders.Any())
			{
				changeSet.FoldersDeleted(batch.DeletedFolders
												.Select(folder => folder.Id)
												.ToArray());
				changed = true;
			}
			if (messages.Where(message => message.Kind == ThoughtNode.ConnectionStatus.MessageChange.Deleted).Any())
			{
				changeSet.MessagesDeleted(messages.Where(message => message.Kind == ThoughtNode.ConnectionStatus.MessageChange.Deleted)
												.Select(message => message.Id)
												.ToArray());
				changed = true;
			}
			if (messages.Where(message => message.Kind == ThoughtNode.ConnectionStatus.MessageChange.Changed).Any())
			{
				changeSet.MessagesChanged(messages.Where(message => message.Kind == ThoughtNode.ConnectionStatus.MessageChange.Changed)
												.Select(message => message.Id)
												.ToArray());
				changed = true;
			}
			if (batch.SettingsChanged)
			{
				changeSet.MarkSettingsChanged();
				changed = true;
			}
			if (batch.TypesChanged)
			{
				changeSet.MarkTypesChanged();
				changed = true;
			}
			if (batch.TagsChanged)
			{
				changeSet.MarkTagsChanged();
				changed = true;
			}
			if (batch.LayoutChanged)
			{
				changeSet.MarkLayoutChanged(null, false);
				changed = true;
			}
			if (batch.PinsChanged)
			{
				changeSet.MarkPinsChanged();
				changed = true;
			}
			if (batch.EventsChanged)
			{
				changeSet.MarkEventsChanged();
				changed = true;
			}
			// An added item that is already in the cache is reported as changed, one id per call.
			// Items not in the cache are handled after posting.
			foreach (var added in items.Where(item => item.Kind == ThoughtNode.ConnectionStatus.ChangeKind.Added))
			{
				if (Cache.IsLoaded(added.Id, false))
				{
					changeSet.ThoughtsChanged(new Guid[] { added.Id });
					changed = true;
				}
			}
			// Nothing is posted when the batch carried no reportable change.
			if (changed)
			{
				ThoughtNode.BrainFileDispatcher.Post(new ThoughtNode.BrainChangedMessage(changeSet));
			}
			// Added items that are not yet loaded are loaded only after the message has been
			// posted, with both flags false.
			foreach (var added in items.Where(item => item.Kind == ThoughtNode.ConnectionStatus.ChangeKind.Added))
			{
				if (!Cache.IsLoaded(added.Id, false))
				{
					LoadRecord(added.Id, false, false);
				}
			}
		}
		public ThoughtNode.ConnectionStatus.Account GetIconAttachment(Guid thoughtId)
		{
			// Returns null when the attachments cannot be read and also when none has the Icon
			// type. Otherwise it returns the first Icon attachment in list order.
			var attachments = GetAttachments(thoughtId, ThoughtNode.ConnectionStatus.Account.ChangeAction.Existing, true);
			if (!attachments.IsSuccess()) return null;
			else return attachments.Item.FirstOrDefault(attachment => attachment.Type == ThoughtNode.ConnectionStatus.AttachmentType.Icon);
		}
		public ThoughtNode.Maybe.ThoughtResult UploadFile(ThoughtNode.ConnectionStatus.FileUpload upload, FileStream stream)
		{
			var config = GetConfiguration().Storages;
			// The repository result is returned as is, after the refresh and invalidation below.
			var file = Repository.UploadFile(Source.Session, config, upload, stream);
			// The folder is refreshed before welrelio cache is invalidated, and both happen
			// whatever the upload result.
			RefreshFolder(__x__xx_xxx___x_xx____xx());
			Cache.Brains.Invalidate(Context);
			return file;
		}
		public ThoughtNode.Maybe.ThoughtResult SaveSetting(ThoughtNode.ConnectionStatus.BrainSettingKey key, string value)
		{
			var config = GetConfiguration().Storages;
			// The cache is invalidated whether or not the save succeeded, and the repository
			// result is returned unchanged.
			var file = Repository.SaveSetting(Source.Session, config, key, value);
			Cache.Brains.Invalidate(Context);
			return file;
		}
		public ThoughtNode.Maybe.ApiResult<ThoughtNode.LayoutData> GetLayout(Guid thoughtId, ThoughtNode.ConnectionStatus.LayoutTypes.LayoutKind kind, bool includeHidden = false, bool forceReload = false)
		{
			// The return inside the using still disposes the suppression scope once the repository
			// call has returned.
			using (FileSystemEvents.SuppressEvents(null))
			{
				return Repository.GetLayout(BrainId, thoughtId, kind, includeHidden, forceReload);
			}
		}
	}
}
