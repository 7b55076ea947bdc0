/*
 * Pastes clipboard content into a brain's data model as a single undoable history entry.
 * PasteContent works in stages: it writes thoughts, then links, then links between links, then
 * joins pasted root thoughts to the paste target, and then reconciles attachments. The
 * dictionaries newThoughtIds and newLinkIds map clipboard ids to freshly generated ids, and later
 * stages read them to rewrite link endpoints and attachment sources, so the stages must run in
 * this order. Every write records an undo/redo pair in dataModel.History and reports changes
 * through dataModel.Changes. Pre-paste records are read on separate connections opened from
 * DatabasePath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using WelreLio.Common;
using WelreLio.Data.Database;
using WelreLio.Data.Model;
using WelreLio.Data.Results;

namespace WelreLio.Data;

public partial class ClipboardHelper
{
	// Called in this class and defined nowhere: joined to the project decoder.
	private static string Unscramble(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

	/// <summary>
	/// Works directly on the clipboard's Thought, Link and Attachment objects, changing their
	/// BrainId, Id and timestamps as it goes. It returns Result.Create(null) on success, or an
	/// error result as soon as adding links, reading a stream, updating content or removing
	/// attachments fails.
	/// </summary>
	private Result PasteContent(DataModel dataModel, Guid parentThoughtId, ClipboardData.Content clipboardContent, PasteConflicts conflicts, bool sameBrain, bool useAlternateLabel = false)
	{
		// The parent is marked as changed first, even when every thought is later skipped.
		dataModel.Changes.ThoughtsChanged(new Guid[1] { parentThoughtId });
		// A thought with no conflict entry counts as New, so only an explicit Skip drops it.
		List<Thought> thoughts = clipboardContent.Thoughts.Where((Thought candidate) => !conflicts.ThoughtStates.ContainsKey(candidate.Id) || conflicts.ThoughtStates[candidate.Id] != PasteState.Skip).ToList();
		if (thoughts.Count == 0)
		{
			// When nothing is left to paste, the method returns success before any history entry
			// is opened, so the clipboard's links and attachments are not pasted either.
			return Result.Create(null);
		}
		List<Thought> existingThoughts;
		// Takes a snapshot of the stored versions of the thoughts that are about to be
		// overwritten, so undo can restore their old values.
		using (BrainDatabase database = DatabaseFactory.Open(dataModel.DatabasePath))
		{
			existingThoughts = database.GetThoughts(new HashSet<Guid>(from candidate in thoughts
				where conflicts.ThoughtStates.ContainsKey(candidate.Id) && conflicts.ThoughtStates[candidate.Id] == PasteState.Overwrite
				select candidate.Id), true);
		}
		// Maps a clipboard thought id to the new id given to it in Copy state. For example, if X
		// is copied as Y, the map holds X → Y, and any link or attachment that points at X is
		// moved to Y.
		Dictionary<Guid, Guid> newThoughtIds = new Dictionary<Guid, Guid>();
		Dictionary<Guid, Guid> newLinkIds = new Dictionary<Guid, Guid>();
		// Holds the ids as they are stored after the paste, so copied thoughts appear here under
		// their new ids.
		List<Guid> pastedThoughtIds = new List<Guid>();
		List<Guid> pastedLinkIds = new List<Guid>();
		// Every undo/redo record from here on falls under this one history entry, so the whole
		// paste undoes as one step.
		dataModel.BeginHistoryEntry(useAlternateLabel ? Unscramble("+ëèü´åÝßÚÔ§ª¦¼´\u008F\u0081\u0080\u009Bl\u007F", "") : Unscramble("", "puFl½-áÜ\u00831"), Array.Empty<string>());
		foreach (Thought pastedThought in thoughts)
		{
			PasteState state = PasteState.New;
			if (conflicts.ThoughtStates.ContainsKey(pastedThought.Id))
			{
				state = conflicts.ThoughtStates[pastedThought.Id];
			}
			pastedThought.BrainId = dataModel.BrainId;
			// Overwrite keeps the clipboard id and updates the stored row in place.
			if (state == PasteState.Overwrite)
			{
				dataModel.Changes.ThoughtsChanged(new Guid[1] { pastedThought.Id });
				pastedThought.ModificationDateTime = DateTime.UtcNow;
				pastedThought.SyncReceivedId = null;
				pastedThought.SyncSentId = null;
				// Single throws if the thought to be overwritten was not found in the snapshot.
				Thought existingThought = existingThoughts.Single((Thought candidate) => candidate.Id == pastedThought.Id);
				dataModel.History.AddUndo(existingThought, HistoryOperation.Update);
				dataModel.Database.Update(pastedThought, true, false);
				LogActivity(dataModel, pastedThought, ActivityLog.ActivityType.ModifiedByPaste, existingThought.Name, pastedThought.Name);
				dataModel.History.AddRedo(pastedThought, HistoryOperation.Update);
				dataModel.History.PendingNotifications.Add(ThoughtNotifications.Instance.Updated(pastedThought.Id));
				pastedThoughtIds.Add(pastedThought.Id);
			}
			else
			{
				// Copy inserts the thought under a fresh id. New inserts it under its clipboard id
				// unchanged.
				if (state == PasteState.Copy)
				{
					Guid newId = Guid.NewGuid();
					newThoughtIds.Add(pastedThought.Id, newId);
					pastedThought.Id = newId;
				}
				pastedThought.CreationDateTime = DateTime.UtcNow;
				pastedThought.ModificationDateTime = DateTime.UtcNow;
				pastedThought.SyncReceivedId = null;
				pastedThought.SyncSentId = null;
				// Undoing an insert means deleting the row, and redoing it means inserting it
				// again.
				dataModel.History.AddUndo(pastedThought, HistoryOperation.Delete);
				dataModel.History.AddRedo(pastedThought, HistoryOperation.Insert);
				dataModel.History.PendingNotifications.Add(ThoughtNotifications.Instance.Created(pastedThought.Id));
				dataModel.Database.Insert(pastedThought);
				dataModel.Changes.ThoughtsChanged(new Guid[1] { pastedThought.Id });
				LogActivity(dataModel, pastedThought, ActivityLog.ActivityType.CreatedByPaste, null, pastedThought.Name);
				// A tombstone stored under the same id is removed. Its undo record puts it back if
				// the paste is undone.
				Tombstone tombstone = dataModel.Database.Get<Tombstone>(pastedThought.Id);
				if (tombstone != null)
				{
					dataModel.Database.Delete(tombstone);
					dataModel.History.AddUndo(tombstone, HistoryOperation.Insert);
					dataModel.History.AddRedo(tombstone, HistoryOperation.Delete);
				}
				pastedThoughtIds.Add(pastedThought.Id);
			}
			// Type and Tag thoughts also raise notifications that their collections have changed.
			if (pastedThought.Kind == ThoughtKind.Type)
			{
				dataModel.Changes.TypesChanged();
			}
			if (pastedThought.Kind == ThoughtKind.Tag)
			{
				dataModel.Changes.TagsChanged();
			}
		}
		// Gathers the link endpoints by their clipboard ids, before any remapping.
		HashSet<Guid> linkedThoughtIds = new HashSet<Guid>();
		foreach (Link link in clipboardContent.Links)
		{
			linkedThoughtIds.Add(link.ThoughtIdA);
			linkedThoughtIds.Add(link.ThoughtIdB);
		}
		// This query runs after the thought inserts, so the thoughts just pasted under their
		// clipboard ids count as existing here.
		List<Guid> existingThoughtIds = dataModel.Database.GetThoughts(linkedThoughtIds, true).Select((Thought candidate) => candidate.Id).ToList();
		List<Link> existingLinks;
		using (BrainDatabase database = DatabaseFactory.Open(dataModel.DatabasePath))
		{
			// Existing links are read by clipboard id. Only the Overwrite branch uses them, and
			// only for links that were not remapped.
			existingLinks = database.GetByIds<Link>(new HashSet<Guid>(clipboardContent.Links.Select((Link candidate) => candidate.Id)));
		}
		List<Link> createdLinks = new List<Link>();
		foreach (Link pastedLink in clipboardContent.Links)
		{
			PasteState linkState = PasteState.New;
			if (conflicts.LinkStates.ContainsKey(pastedLink.Id))
			{
				linkState = conflicts.LinkStates[pastedLink.Id];
			}
			// Skipped links and links from a thought to itself are dropped.
			if (linkState == PasteState.Skip || pastedLink.ThoughtIdA == pastedLink.ThoughtIdB)
			{
				continue;
			}
			// A Jump link from the paste parent is dropped when the clipboard holds another link
			// between the same two thoughts, in either direction, so the pair is pasted once.
			if (pastedLink.ThoughtIdA == parentThoughtId && pastedLink.Relation == LinkRelation.Jump && (clipboardContent.Links.FirstOrDefault((Link other) => other.Id != pastedLink.Id && other.ThoughtIdA == pastedLink.ThoughtIdA && other.ThoughtIdB == pastedLink.ThoughtIdB) != null || clipboardContent.Links.FirstOrDefault((Link other) => other.Id != pastedLink.Id && other.ThoughtIdA == pastedLink.ThoughtIdB && other.ThoughtIdB == pastedLink.ThoughtIdA) != null))
			{
				continue;
			}
			pastedLink.BrainId = dataModel.BrainId;
			// Becomes true when either endpoint is a thought that was pasted as a copy. Both
			// endpoints are then rewritten to the new ids.
			bool remapped = false;
			if (newThoughtIds.ContainsKey(pastedLink.ThoughtIdA))
			{
				pastedLink.ThoughtIdA = newThoughtIds[pastedLink.ThoughtIdA];
				remapped = true;
			}
			if (newThoughtIds.ContainsKey(pastedLink.ThoughtIdB))
			{
				pastedLink.ThoughtIdB = newThoughtIds[pastedLink.ThoughtIdB];
				remapped = true;
			}
			// A link is kept only when both ends were pasted, or when one end was pasted and the
			// other already exists. For example, if end A was pasted but end B is neither pasted
			// nor stored, the link is skipped.
			if (!(pastedThoughtIds.Contains(pastedLink.ThoughtIdA) && pastedThoughtIds.Contains(pastedLink.ThoughtIdB) || pastedThoughtIds.Contains(pastedLink.ThoughtIdA) && existingThoughtIds.Contains(pastedLink.ThoughtIdB) || pastedThoughtIds.Contains(pastedLink.ThoughtIdB) && existingThoughtIds.Contains(pastedLink.ThoughtIdA)))
			{
				continue;
			}
			Guid originalLinkId = pastedLink.Id;
			// A remapped link gets a fresh id, recorded in newLinkIds so that its attachments
			// follow it. A remapped link in Overwrite state therefore goes down the insert path
			// below.
			if (remapped)
			{
				Guid newId = Guid.NewGuid();
				newLinkIds.Add(pastedLink.Id, newId);
				pastedLink.Id = newId;
			}
			if (linkState == PasteState.Overwrite && !remapped)
			{
				// Single throws if the link being overwritten is missing from the snapshot.
				Link existingLink = existingLinks.Single((Link candidate) => candidate.Id == originalLinkId);
				dataModel.History.AddUndo(existingLink, HistoryOperation.Update);
				dataModel.Database.Update(pastedLink, true, false);
				LogActivity(dataModel, pastedLink, ActivityLog.ActivityType.ModifiedByPaste, existingLink.Name, pastedLink.Name);
				dataModel.History.AddRedo(pastedLink, HistoryOperation.Update);
				pastedLinkIds.Add(pastedLink.Id);
				continue;
			}
			PasteState stateA = PasteState.New;
			PasteState stateB = PasteState.New;
			// Endpoint states are looked up by the remapped ids. Fresh copy ids have no entries,
			// so those ends stay New.
			if (conflicts.ThoughtStates.Count > 0)
			{
				if (conflicts.ThoughtStates.ContainsKey(pastedLink.ThoughtIdA))
				{
					stateA = conflicts.ThoughtStates[pastedLink.ThoughtIdA];
				}
				if (conflicts.ThoughtStates.ContainsKey(pastedLink.ThoughtIdB))
				{
					stateB = conflicts.ThoughtStates[pastedLink.ThoughtIdB];
				}
			}
			// When the link or either endpoint is being overwritten, the link that currently joins
			// the pair is deleted first. A remapped link is found by its original id, and any
			// other link by its endpoint pair.
			if (linkState == PasteState.Overwrite || stateA == PasteState.Overwrite || stateB == PasteState.Overwrite)
			{
				if (remapped)
				{
					DeleteLinks(dataModel, new List<Guid> { originalLinkId });
				}
				else
				{
					Link replacedLink = dataModel.Database.GetLink(pastedLink.ThoughtIdA, pastedLink.ThoughtIdB);
					if (replacedLink != null)
					{
						DeleteLinks(dataModel, new List<Guid> { replacedLink.Id });
					}
				}
				// For InstanceOf and SubTypeOf links, endpoint A is set as the TypeId of endpoint
				// B. B is looked up among the pasted thoughts first and in the database second.
				if (pastedLink.Meaning == LinkMeaning.InstanceOf || pastedLink.Meaning == LinkMeaning.SubTypeOf)
				{
					Thought typedThought = thoughts.FirstOrDefault((Thought candidate) => candidate.Id == pastedLink.ThoughtIdB);
					if (typedThought == null)
					{
						typedThought = dataModel.Database.Get<Thought>(pastedLink.ThoughtIdB);
					}
					typedThought.TypeId = pastedLink.ThoughtIdA;
				}
			}
			// Endpoint A is looked up among the deleted thoughts when it is not found among the
			// live ones.
			Thought thoughtA = dataModel.Database.Get<Thought>(pastedLink.ThoughtIdA);
			if (thoughtA == null)
			{
				thoughtA = dataModel.Database.GetDeleted<Thought>(pastedLink.ThoughtIdA);
			}
			// Within the same brain, a Jump link that starts from a Type thought is stored as
			// Child instead.
			if (sameBrain && pastedLink.Relation == LinkRelation.Jump && thoughtA.Kind == ThoughtKind.Type)
			{
				pastedLink.Relation = LinkRelation.Child;
			}
			pastedLink.CreationDateTime = DateTime.UtcNow;
			pastedLink.ModificationDateTime = DateTime.UtcNow;
			pastedLink.SyncReceivedId = null;
			pastedLink.SyncSentId = null;
			dataModel.History.AddUndo(pastedLink, HistoryOperation.Delete);
			dataModel.History.AddRedo(pastedLink, HistoryOperation.Insert);
			dataModel.Database.Insert(pastedLink);
			dataModel.Changes.LinksChanged(new Guid[1] { pastedLink.Id });
			LogActivity(dataModel, pastedLink, ActivityLog.ActivityType.CreatedByPaste, null, pastedLink.Name);
			Tombstone linkTombstone = dataModel.Database.Get<Tombstone>(pastedLink.Id);
			if (linkTombstone != null)
			{
				dataModel.Database.Delete(linkTombstone);
				dataModel.History.AddUndo(linkTombstone, HistoryOperation.Insert);
				dataModel.History.AddRedo(linkTombstone, HistoryOperation.Delete);
			}
			// The root-attachment stage below searches createdLinks for parent-to-root links made
			// in this paste.
			createdLinks.Add(pastedLink);
			pastedLinkIds.Add(pastedLink.Id);
		}
		List<Link> existingLinksToLinks;
		using (BrainDatabase database = DatabaseFactory.Open(dataModel.DatabasePath))
		{
			existingLinksToLinks = database.GetByIds<Link>(new HashSet<Guid>(clipboardContent.LinksToLinks.Select((Link candidate) => candidate.Id)));
		}
		// Links to links are pasted without endpoint checks or id remapping. Each one that is not
		// skipped raises a types-changed notification.
		foreach (Link pastedLink in clipboardContent.LinksToLinks)
		{
			PasteState linkState = PasteState.New;
			if (conflicts.LinkStates.ContainsKey(pastedLink.Id))
			{
				linkState = conflicts.LinkStates[pastedLink.Id];
			}
			if (linkState == PasteState.Skip)
			{
				continue;
			}
			pastedLink.BrainId = dataModel.BrainId;
			Guid originalLinkId = pastedLink.Id;
			if (linkState == PasteState.Overwrite)
			{
				// Single throws if the stored link is missing from the snapshot.
				Link existingLink = existingLinksToLinks.Single((Link candidate) => candidate.Id == originalLinkId);
				dataModel.History.AddUndo(existingLink, HistoryOperation.Update);
				dataModel.History.AddRedo(pastedLink, HistoryOperation.Update);
				dataModel.Database.Update(pastedLink, true, false);
				LogActivity(dataModel, pastedLink, ActivityLog.ActivityType.ModifiedByPaste, existingLink.Name, pastedLink.Name);
			}
			else
			{
				pastedLink.CreationDateTime = DateTime.UtcNow;
				pastedLink.ModificationDateTime = DateTime.UtcNow;
				pastedLink.SyncReceivedId = null;
				pastedLink.SyncSentId = null;
				dataModel.History.AddUndo(pastedLink, HistoryOperation.Delete);
				dataModel.History.AddRedo(pastedLink, HistoryOperation.Insert);
				dataModel.Database.Insert(pastedLink);
				LogActivity(dataModel, pastedLink, ActivityLog.ActivityType.CreatedByPaste, null, pastedLink.Name);
				Tombstone linkTombstone = dataModel.Database.Get<Tombstone>(pastedLink.Id);
				if (linkTombstone != null)
				{
					dataModel.Database.Delete(linkTombstone);
					dataModel.History.AddUndo(linkTombstone, HistoryOperation.Insert);
					dataModel.History.AddRedo(linkTombstone, HistoryOperation.Delete);
				}
				createdLinks.Add(pastedLink);
			}
			dataModel.Changes.TypesChanged();
		}
		// In each group, the first member that was actually pasted becomes the root. It is joined
		// to the parent only if it is a Normal thought and is not the parent itself.
		foreach (HashSet<Thought> rootGroup in clipboardContent.RootGroups)
		{
			Thought root = rootGroup.FirstOrDefault((Thought candidate) => pastedThoughtIds.Contains(candidate.Id));
			if (root == null || root.Kind != ThoughtKind.Normal || root.Id.Equals(parentThoughtId))
			{
				continue;
			}
			// A new link is added only when no link joins the parent and the root in either
			// direction, either in the database or among the links created in this paste.
			Link parentLink = dataModel.Database.GetLink(parentThoughtId, root.Id);
			if (parentLink == null)
			{
				parentLink = dataModel.Database.GetLink(root.Id, parentThoughtId);
			}
			if (parentLink == null)
			{
				parentLink = createdLinks.SingleOrDefault((Link candidate) => candidate.ThoughtIdA == parentThoughtId && candidate.ThoughtIdB == root.Id);
			}
			if (parentLink == null)
			{
				Thought parentThought = dataModel.Database.Get<Thought>(parentThoughtId);
				if (parentThought == null)
				{
					parentThought = dataModel.Database.GetDeleted<Thought>(parentThoughtId);
				}
				// Under a Type parent the root is linked as Jump, and under any other parent as
				// Child.
				LinkRelation relation = ((parentThought.Kind == ThoughtKind.Type) ? LinkRelation.Jump : LinkRelation.Child);
				AddLinksResult addLinksResult = AddLinks(dataModel, parentThought, new List<Thought> { root }, relation, false, null, null, null, null, null);
				if (addLinksResult.HasErrors())
				{
					return ErrorResult<Result>.From(addLinksResult.Errors);
				}
			}
		}
		List<Tuple<Attachment, Attachment>> pastedAttachments = new List<Tuple<Attachment, Attachment>>();
		foreach (Attachment attachment in clipboardContent.Attachments)
		{
			// A JSON round trip makes a separate copy that keeps the clipboard ids and location.
			// That copy is used later to read the content stream from the clipboard source.
			Attachment originalAttachment = JsonConvert.DeserializeObject<Attachment>(JsonConvert.SerializeObject(attachment));
			if (attachment.BrainId != dataModel.BrainId)
			{
				attachment.BrainId = dataModel.BrainId;
				// When pasting into another brain, the attachment and source ids are derived from
				// the target brain id and the old id, so the same input always yields the same new
				// ids.
				if (!sameBrain)
				{
					attachment.Id = DataObject.GenerateGuid(dataModel.BrainId, attachment.Id.ToString());
					attachment.SourceId = DataObject.GenerateGuid(dataModel.BrainId, attachment.SourceId.ToString());
				}
			}
			// When the source was pasted as a copy, the attachment gets a fresh id and follows its
			// thought or link to the new id.
			if (newThoughtIds.ContainsKey(attachment.SourceId))
			{
				attachment.Id = Guid.NewGuid();
				attachment.SourceId = newThoughtIds[attachment.SourceId];
			}
			if (newLinkIds.ContainsKey(attachment.SourceId))
			{
				attachment.Id = Guid.NewGuid();
				attachment.SourceId = newLinkIds[attachment.SourceId];
			}
			// Icon and thumbnail files are renamed after the attachment id, keeping their
			// extension. For example, an id g with location "a.png" becomes "g.png" for both
			// Location and Name.
			if (attachment.Type == AttachmentType.Icon || attachment.Type == AttachmentType.Thumbnail)
			{
				string extension = Path.GetExtension(attachment.Location);
				attachment.Location = attachment.Id.ToString() + extension;
				attachment.Name = attachment.Id.ToString() + extension;
			}
			// Only attachments whose source was actually pasted are kept.
			if (pastedThoughtIds.Contains(attachment.SourceId) || pastedLinkIds.Contains(attachment.SourceId))
			{
				attachment.CreationDateTime = DateTime.UtcNow;
				attachment.ModificationDateTime = DateTime.UtcNow;
				attachment.SyncReceivedId = null;
				attachment.SyncSentId = null;
				pastedAttachments.Add(new Tuple<Attachment, Attachment>(attachment, originalAttachment));
			}
		}
		List<Attachment> existingAttachments = dataModel.Database.GetByIds<Attachment>(new HashSet<Guid>(pastedAttachments.Select((Tuple<Attachment, Attachment> entry) => entry.Item1.Id)));
		List<IGrouping<Guid, Tuple<Attachment, Attachment>>> attachmentGroups = pastedAttachments.GroupBy((Tuple<Attachment, Attachment> entry) => entry.Item1.SourceId).ToList();
		foreach (IGrouping<Guid, Tuple<Attachment, Attachment>> attachmentGroup in attachmentGroups)
		{
			// Any stored attachment on this source that is not among the pasted ones is removed,
			// so the source ends up with exactly the clipboard's set.
			foreach (Guid attachmentId in dataModel.Database.GetAttachments(attachmentGroup.Key).Select((Attachment candidate) => candidate.Id).ToList())
			{
				if (attachmentGroup.Count((Tuple<Attachment, Attachment> entry) => entry.Item1.Id == attachmentId) == 0)
				{
					DeleteResult deleteResult = RemoveAttachment(dataModel, attachmentId, true);
					if (deleteResult.HasErrors())
					{
						return ErrorResult<Result>.From(deleteResult.Errors);
					}
				}
			}
			foreach (Tuple<Attachment, Attachment> pair in attachmentGroup)
			{
				Attachment attachment = pair.Item1;
				Attachment originalAttachment = pair.Item2;
				Attachment existingAttachment = existingAttachments.SingleOrDefault((Attachment candidate) => candidate.Id == attachment.Id);
				// These types carry content, which is read from the clipboard source using the
				// original copy of the attachment.
				if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalDirectory || attachment.Type == AttachmentType.NotesAsset || attachment.Type == AttachmentType.Image || attachment.Type == AttachmentType.Icon || attachment.Type == AttachmentType.Thumbnail || attachment.Type == AttachmentType.Archive)
				{
					using (StreamResult streamResult = AttachmentReader.Open(clipboardContent.Source, originalAttachment))
					{
						if (streamResult.HasErrors())
						{
							return ErrorResult<Result>.From(streamResult.Errors);
						}
						if (!streamResult.HasStream)
						{
							// When the attachment has no stream, it is skipped without an error.
							continue;
						}
						Stream stream;
						// Note content is passed through ConvertNoteStream together with this
						// source's attachment group and the source and target brain ids. The
						// converted stream then replaces the original one, which is disposed.
						if (attachment.IsNote || (attachment.Type == AttachmentType.InternalFile && attachment.Location.EndsWith(Unscramble("%\u007F}", ""), StringComparison.InvariantCultureIgnoreCase)))
						{
							Stream noteStream = streamResult.Stream;
							ClipboardSource source = clipboardContent.Source;
							stream = ConvertNoteStream(noteStream, attachmentGroup, source.SourceBrainId, dataModel.BrainId, attachment.NoteType);
							streamResult.Stream.Dispose();
						}
						else
						{
							stream = streamResult.Stream;
						}
						// An existing attachment of the same type has its content updated in place
						// and is renamed if its name differs. Otherwise any existing attachment is
						// removed and the pasted one is added.
						if (existingAttachment != null && existingAttachment.Type == attachment.Type)
						{
							Result updateResult = UpdateAttachmentContent(dataModel, existingAttachment, stream);
							if (updateResult.HasErrors())
							{
								return updateResult;
							}
							if (existingAttachment.Name != null && !existingAttachment.Name.Equals(attachment.Name))
							{
								RenameAttachment(dataModel, existingAttachment.Id, attachment.Name, false);
							}
						}
						else
						{
							if (existingAttachment != null)
							{
								RemoveAttachment(dataModel, existingAttachment.Id, true);
							}
							AddAttachment(dataModel, attachment, true, stream, false, "");
							Tombstone attachmentTombstone = dataModel.Database.Get<Tombstone>(attachment.Id);
							if (attachmentTombstone != null)
							{
								dataModel.Database.Delete(attachmentTombstone);
								dataModel.History.AddUndo(attachmentTombstone, HistoryOperation.Insert);
								dataModel.History.AddRedo(attachmentTombstone, HistoryOperation.Delete);
							}
						}
						// The stream chosen above is disposed here, and the using block disposes
						// the stream result.
						stream.Dispose();
					}
				}
				else
				{
					// Types without content replace any existing attachment. Only URL and external
					// types are added again, so for any other type the old attachment is just
					// removed.
					if (existingAttachment != null)
					{
						RemoveAttachment(dataModel, existingAttachment.Id, true);
					}
					if (attachment.Type == AttachmentType.ExternalUrl || attachment.Type == AttachmentType.Url)
					{
						AddAttachment(dataModel, attachment, true, null, true, "");
					}
					else if (attachment.Type == AttachmentType.ExternalFile || attachment.Type == AttachmentType.ExternalDirectory || attachment.Type == AttachmentType.ExternalShortcut)
					{
						AddExternalAttachment(dataModel, attachment, ClipboardData.AttachmentMode.Reference);
					}
					Tombstone attachmentTombstone = dataModel.Database.Get<Tombstone>(attachment.Id);
					if (attachmentTombstone != null)
					{
						dataModel.Database.Delete(attachmentTombstone);
						dataModel.History.AddUndo(attachmentTombstone, HistoryOperation.Insert);
						dataModel.History.AddRedo(attachmentTombstone, HistoryOperation.Delete);
					}
				}
			}
		}
		// A pasted thought whose clipboard entry has no attachments loses all the attachments it
		// has stored.
		foreach (Guid thoughtId in pastedThoughtIds)
		{
			if (attachmentGroups.FirstOrDefault((IGrouping<Guid, Tuple<Attachment, Attachment>> candidate) => candidate.Key == thoughtId) == null)
			{
				List<Guid> attachmentIds = dataModel.Database.GetAttachments(thoughtId).Select((Attachment candidate) => candidate.Id).ToList();
				DeleteResult deleteResult = RemoveAttachments(dataModel, attachmentIds, true, null);
				if (deleteResult.HasErrors())
				{
					return ErrorResult<Result>.From(deleteResult.Errors);
				}
			}
		}
		// Pasted links follow the same rule: one with no attachments in the clipboard loses all
		// its stored attachments.
		foreach (Guid linkId in pastedLinkIds)
		{
			if (attachmentGroups.FirstOrDefault((IGrouping<Guid, Tuple<Attachment, Attachment>> candidate) => candidate.Key == linkId) == null)
			{
				List<Guid> attachmentIds = dataModel.Database.GetAttachments(linkId).Select((Attachment candidate) => candidate.Id).ToList();
				DeleteResult deleteResult = RemoveAttachments(dataModel, attachmentIds, true, null);
				if (deleteResult.HasErrors())
				{
					return ErrorResult<Result>.From(deleteResult.Errors);
				}
			}
		}
		return Result.Create(null);
	}
}
