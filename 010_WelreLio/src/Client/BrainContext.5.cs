/*
 * Answers thought-graph queries and edits for one brain: it collects related thought ids level by
 * level, filters out forgotten or private thoughts by the current view settings, and renames
 * thoughts whose comma-separated names match. It also attaches files, folders and URLs to thoughts
 * or links. Nearly every call is forwarded to BrainLogicConnector together with Brain.Id, and the
 * results feed back into the shared Plex focus, the notification prompts and the
 * coreSettings-driven activation of new thoughts. The recursive helpers share one growing set of
 * visited ids, so the order in which they add to it decides what each level may report.
 */
using System;
using System.Collections.Generic;
using SK = SkiaSharp;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Configuration;
using WelreLio.Core.Diagnostics;
using WelreLio.Core.Extensions;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Request;
using WelreLio.Core.Response;
using WelreLio.Graphics;
using WelreLio.Client;
using WelreLio.Client.Plex;
using WelreLio.Client.WorkType;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Core.FileSystem.AccountFolders;
using WelreLio.Core.Model.Transient;
using static WelreLio.Core.Model.Attachment; // its nested types
using WelreLio.Core.Search;
using WelreLio.Client.AttachmentCreation;
using WelreLio.Core.Archive;
using WelreLio.Client.Collab;
using WelreLio.Core.Model.Group;
using WelreLio.Client.Sync;
using WelreLio.Core.Model.XmlObjects;
using WelreLio.Core.Model.XmlObjects.View;
using WelreLio.Client.Connectors;

namespace WelreLio.Client
{
	public partial class BrainContext
	{
		/// <summary>
		/// Include all thoughts related to the starting thought.
		/// </summary>
		/// <param name="startingId">the starting thought id.</param>
		/// <param name="child">whether to follow child relationships</param>
		/// <param name="parent">whether to follow parent relationships</param>
		/// <param name="jump">whether to follow jump relationships</param>
		public HashSet<Guid> GetRelatedThoughtIds(Guid startingId, bool child, bool parent, bool jump, bool excludeWithOtherParents, bool includeActive, bool includeTags, bool includeTypes, int maxDistance)
		{
			// Seeds the shared visited set that FindRelatedThoughts both reads and grows. Ids in
			// it are never added as neighbours, so tags and types are kept out unless asked for.
			// The starting id is still reported, because FindRelatedThoughts always adds its own
			// argument.
			HashSet<Guid> doNotReportThoughts = new HashSet<Guid>();
			doNotReportThoughts.Add(startingId);
			if (!includeTags)
				doNotReportThoughts.UnionWith(GetThoughtTagTree().GetItems().Select(t => t.Id));
			if (!includeTypes)
				doNotReportThoughts.UnionWith(GetThoughtTypeTree().GetItems().Select(t => t.Id));
			
			// doNotReportThoughts is modified by this call: every id reached is added to it.
			HashSet<Guid> ret = FindRelatedThoughts(startingId, child, parent, jump, excludeWithOtherParents, maxDistance, doNotReportThoughts);
			// The starting id is in the result at this point unless RemoveHiddenThoughts dropped
			// it as hidden. It is removed here only when the caller did not ask for the active
			// thought.
			if (!includeActive)
				ret.Remove(startingId);
			return ret;
		}

		/// <summary>
		/// Makes a single-hop lookup. A failed response yields an empty set, so the traversal
		/// treats that thought as having no relations instead of stopping.
		/// </summary>
		public HashSet<Guid> GetRelatedThoughtIds(Guid thoughtId, bool child, bool parent, bool jump)
		{
			var response = BrainLogicConnector.GetRelatedThoughtIds(Brain.Id, thoughtId, child, parent, jump);
			if (response.IsSuccess())
				return response.Item;
			return new HashSet<Guid>();
		}

		/// <summary>
		/// Walks outward one hop per level; maxDistance 1 (or any value below 2) returns only the
		/// direct neighbours. Example: chain A–B–C with maxDistance 2 gives {A,B} at the first
		/// level, and the recursion from B adds C, so the result is {A,B,C}.
		/// </summary>
		private HashSet<Guid> FindRelatedThoughts(Guid thoughtId, bool child, bool parent, bool jump, bool excludeWithOtherParents, int maxDistance, HashSet<Guid> alreadyTraversed)
		{
			HashSet<Guid> ret = new HashSet<Guid>();

			ret.Add(thoughtId);
			var relatedThoughts = GetRelatedThoughtIds(thoughtId, child, parent, jump);
			// Neighbours already in alreadyTraversed are skipped, which ends cycles and keeps ids
			// reported by another branch from being reported again.
			ret.UnionWith(relatedThoughts.Where(id => !alreadyTraversed.Contains(id)));
			// Can also remove thoughtId itself if that thought is forgotten or private under the
			// current settings.
			RemoveHiddenThoughts(ret);
			// Each candidate's parents are compared with alreadyTraversed as it stands before this
			// level is added, so a parent that only appears in the same level still counts as an
			// "other" parent.
			if (excludeWithOtherParents)
			{
				HashSet<Guid> remove = new HashSet<Guid>();
				foreach (var id in ret)
				{
					if (DoesThoughtHaveOtherParents(id, alreadyTraversed))
						remove.Add(id);
				}
				ret.ExceptWith(remove);
			}
			// Marks this level as visited before recursing, so the sibling branches below cannot
			// claim the same ids.
			alreadyTraversed.UnionWith(ret);
			if (maxDistance > 1)
			{
				HashSet<Guid> relatedThoughtsOfRelatedThoughts = new HashSet<Guid>();
				foreach (var id in ret)
				{
					// A failing branch is logged and skipped while the remaining branches
					// continue. Ids that branch had already added to alreadyTraversed stay
					// excluded from the other branches.
					try { 
						relatedThoughtsOfRelatedThoughts.UnionWith(FindRelatedThoughts(id, child, parent, jump, excludeWithOtherParents, maxDistance - 1, alreadyTraversed));
					}
					catch (Exception e)
					{
						BrainContext.logger.Warn(LogMessage.Create($"Failed to load thought {id} during recursive {nameof(FindRelatedThoughts)}"));
					}
				}
				ret.UnionWith(relatedThoughtsOfRelatedThoughts);
			}

			return ret;
		}


		/// <summary>
		/// Filters loaded thoughts in memory: forgotten ones are dropped unless
		/// IncludeForgottenThoughts is set, and private ones are dropped when
		/// ShouldHidePrivateThoughts is set.
		/// </summary>
		public void RemoveHiddenThoughts(List<Thought> thoughts)
		{
			if (!IncludeForgottenThoughts)
				thoughts.RemoveAll(t => t.ForgottenDateTime != null);
			if (ShouldHidePrivateThoughts)
				thoughts.RemoveAll(t => t.ACType == Thought.TYPE_ACCESS_CONTROL_PRIVATE);
		}

		/// <summary>
		/// Forgotten thoughts are not checked here; the IncludeForgottenThoughts flag is handed to
		/// GetThoughts instead. The list is rebuilt from the thoughts returned, so any id that
		/// yields no thought is dropped too.
		/// </summary>
		public void RemoveHiddenThoughts(List<Guid> thoughtIds)
		{
			//This is a shortcut, skip this method if we aren't filtering anything
			if (IncludeForgottenThoughts && !ShouldHidePrivateThoughts)
				return;
			List<Thought> thoughts = GetThoughts(thoughtIds, IncludeForgottenThoughts).Thoughts;
			if (ShouldHidePrivateThoughts)
				thoughts.RemoveAll(t => t.ACType == Thought.TYPE_ACCESS_CONTROL_PRIVATE);
			// The list is refilled in place so the caller's own reference sees the filtered ids.
			thoughtIds.Clear();
			thoughtIds.AddRange(thoughts.Select(t => t.Id));
		}
		/// <summary>
		/// This is the set counterpart of the list overload. FindRelatedThoughts and
		/// DoesThoughtHaveOtherParents rely on it to filter in place.
		/// </summary>
		public void RemoveHiddenThoughts(HashSet<Guid> thoughtIds)
		{
			//This is a shortcut, skip this method if we aren't filtering anything
			if (IncludeForgottenThoughts && !ShouldHidePrivateThoughts)
				return;
			List<Thought> thoughts = GetThoughts(thoughtIds.ToList(), IncludeForgottenThoughts).Thoughts;
			if (ShouldHidePrivateThoughts)
				thoughts.RemoveAll(t => t.ACType == Thought.TYPE_ACCESS_CONTROL_PRIVATE);
			thoughtIds.Clear();
			thoughtIds.UnionWith(thoughts.Select(t => t.Id));
		}

		/// <summary>
		/// Makes a parent-only lookup. Parents inside otherThanTheseThoughts, and parents that are
		/// hidden under the current settings, do not count. A thought with no parents returns
		/// false.
		/// </summary>
		private bool DoesThoughtHaveOtherParents(Guid thoughtId, HashSet<Guid> otherThanTheseThoughts)
		{
			HashSet<Guid> otherParents = new HashSet<Guid>();
			var relatedThoughts = GetRelatedThoughtIds(thoughtId, false, true, false);
			otherParents.UnionWith(relatedThoughts.Where(id => !otherThanTheseThoughts.Contains(id)));
			RemoveHiddenThoughts(otherParents);
			return otherParents.Count() > 0;
		}

		#region Rename Thoughts
		/// <summary>
		/// Counts with the same recursive search that RenameThoughtsWithRelatedName uses, so a
		/// preview count and the rename see the same set of thoughts.
		/// </summary>
		public int CountThoughtsWithRelatedName(Guid thoughtId, string nameToFind)
		{
			return GetThoughtsWithRelatedName(thoughtId, nameToFind).Count;
		}

		public void RenameThoughtsWithRelatedName(Guid thoughtId, string nameToFind, string newName)
		{
			HashSet<Thought> thoughtsWithRelatedName = GetThoughtsWithRelatedName(thoughtId, nameToFind);
			foreach (Thought thought in thoughtsWithRelatedName)
			{
				string name = thought.Name;
				// Replaces the whole nameToFind text only where it stands as complete comma-separated
				// entries, so words that merely contain it stay. Example: "x, y" renamed to "z" turns
				// "x, y, w" into "z, w".
				name = System.Text.RegularExpressions.Regex.Replace(name, @"(?<=^\s*|,\s*)" + System.Text.RegularExpressions.Regex.Escape(nameToFind) + @"(?=\s*,|\s*$)", m => newName);
				// Each thought is renamed by its own connector call, one per matched thought.
				SetThoughtName(name, thought.Id);
			}

		}

		/// <summary>
		/// Returns the connector's Item without checking IsSuccess.
		/// </summary>
		public List<FindAndReplaceResult> PreviewFindAndReplace(FindAndReplaceType type, string find, string replace, bool ignoreCase, bool isRegex)
		{
			return BrainLogicConnector.PreviewFindAndReplace(Brain.Id, type, find, replace, ignoreCase, isRegex).Item;
		}

		public void ExecuteFindAndReplace(List<FindAndReplaceResult> previewResults, Action<int> progressCallback)
		{
			BrainLogicConnector.ExecuteFindAndReplace(Brain.Id, previewResults, progressCallback);
		}

		/// <summary>
		/// Searches the graph loaded around thoughtId, then repeats the search from every match, so
		/// matches spread along chains of same-named thoughts. Entries of nameToFind are compared
		/// exactly and case-sensitively after trimming against the entries of CleanedUpName.
		/// Example: nameToFind "x, y" matches a thought named "y, w" through the entry "y".
		/// </summary>
		private HashSet<Thought> GetThoughtsWithRelatedName(Guid thoughtId, string nameToFind, HashSet<Thought> alreadyCheckedThoughts = null, int gen = 1)
		{
			if (alreadyCheckedThoughts == null)
				alreadyCheckedThoughts = new HashSet<Thought>();
			ThoughtGraphResponse tgr = GetThoughtGraph(thoughtId, false, false);
			HashSet<Thought> thoughtsWithName = new HashSet<Thought>();
			// Iterates a copy made with ToList; nameList itself is not changed inside the loop.
			List<string> nameList = nameToFind.Split(',').Select(s => s.Trim()).ToList();
			foreach (string name in nameList.ToList())
			{
				// Empty entries are ignored, such as those from "x,,y" or a trailing comma.
				if (name.Length <= 0)
					continue;
				foreach (Thought thought in tgr.Data.AllThoughtsBesidesSiblings)
				{
					if (alreadyCheckedThoughts.Contains(thought))
						continue;
					if (thoughtsWithName.Contains(thought))
						continue;
					if (thought.Id == thoughtId)
						continue;
					// Only thoughts of kind CommandNormal are candidates; the thought being
					// searched from is never one.
					if (thought.Kind != ThoughtKind.CommandNormal)
						continue;
					List<string> thoughtNameList = thought.CleanedUpName.Split(',').Select(s => s.Trim()).ToList();
					if (thoughtNameList.Contains(name))
					{
						thoughtsWithName.Add(thought);
					}
				}
			}
			// The whole loaded graph is marked as checked only after scanning, so the recursive
			// calls below never re-examine any of these thoughts, whether or not they matched.
			foreach (Thought thought in tgr.Data.AllThoughtsBesidesSiblings)
			{
				alreadyCheckedThoughts.Add(thought);
			}
			HashSet<Thought> moreThoughtsWithName = new HashSet<Thought>();
			foreach (Thought t in thoughtsWithName)
			{
				moreThoughtsWithName.UnionWith(GetThoughtsWithRelatedName(t.Id, nameToFind, alreadyCheckedThoughts, gen + 1));
			}
			thoughtsWithName.UnionWith(moreThoughtsWithName);
			return thoughtsWithName;
		}
		#endregion Rename Thoughts


		#region setThought Related

		/// <summary>
		/// These setters forward a single change to BrainLogicConnector with Brain.Id and return
		/// its response unchanged.
		/// </summary>
		public ThoughtResponse SetThoughtName(string name, Guid thoughtId)
		{
			return BrainLogicConnector.SetThoughtName(Brain.Id, thoughtId, name);
		}

		public ThoughtResponse SetThoughtActivated(DateTime activated, Guid thoughtId)
		{
			return BrainLogicConnector.SetThoughtActivated(Brain.Id, thoughtId, activated);
		}

		public ThoughtResponse SetThoughtLabel(string label, Guid thoughtId)
		{
			return BrainLogicConnector.SetThoughtLabel(Brain.Id, thoughtId, label);
		}

		public ThoughtResponse SetThoughtColor(Guid thoughtId, Color? color, bool isForeground)
		{
			return BrainLogicConnector.SetThoughtColor(Brain.Id, thoughtId, color, isForeground);
		}

		public BasicResponse ClearInheritableProperties(List<Guid> thoughtIdList)
		{
			return BrainLogicConnector.ClearInheritableProperties(Brain.Id, thoughtIdList);
		}

		public BasicResponse SetThoughtACType(List<Guid> thoughtIds, int acType)
		{
			// Any non-normal access type could hide a thought; the home thought is left out so
			// welrelio keeps a visible start.
			if (acType != Thought.TYPE_ACCESS_CONTROL_NORMAL)
			{
				//Make sure that home thought doesn't get hidden
				thoughtIds = thoughtIds.Where(id => id != Brain.HomeThoughtId).ToList();
			}
			// Uses the possibly reduced id list; if the home thought was the only id, an empty
			// list is sent.
			BasicResponse resp = BrainLogicConnector.SetThoughtACType(Brain.Id, thoughtIds, acType);
			// Runs after the change is sent, whatever the response says, so focus can move off a
			// thought that has just become hidden.
			CheckIfFocusedThoughtWillBeHidden();
			return resp;
		}

		public ThoughtResponse SetThoughtKind(ThoughtKind kind, Guid thoughtId)
		{
			return BrainLogicConnector.SetThoughtKind(Brain.Id, thoughtId, kind);
		}

		#endregion setThought Related

		#region Archives
		public AttachmentsResponse AttachNotesAsset(string filePath, Guid sourceId, Attachment.SourceKind sourceType)
		{
			return AttachGuidBasedAttachment(filePath, sourceId, sourceType, AttachmentType.NotesFile);
		}
		public AttachmentsResponse AttachMarkdownImage(string filePath, Guid sourceId, Attachment.SourceKind sourceType)
		{
			return AttachGuidBasedAttachment(filePath, sourceId, sourceType, AttachmentType.MarkdownImage);
		}
		/// <summary>
		/// Only NotesFile and MarkdownImage are accepted; anything else throws. The file name
		/// without its extension must be a Guid, which becomes the attachment id. Example:
		/// "3f2504e0-4f89-11d3-9a0c-0305e82c3301.png" gives that Guid, while any other name makes
		/// Guid.Parse throw.
		/// </summary>
		private AttachmentsResponse AttachGuidBasedAttachment(string filePath, Guid sourceId, Attachment.SourceKind sourceType, AttachmentType attachmentType)
		{
			switch (attachmentType)
			{
				case AttachmentType.NotesFile:
				case AttachmentType.MarkdownImage:
					break;
				default:
					throw new Exception($"Wrong attachment type {attachmentType}");
			}
			string fileName = System.IO.Path.GetFileName(filePath);
			Guid attachmentId = Guid.Parse(System.IO.Path.GetFileNameWithoutExtension(filePath));
			// FileInfo.Length throws if the file does not exist, so the file must be on disk
			// before this call.
			System.IO.FileInfo fi = new System.IO.FileInfo(filePath);
			Attachment a = new Attachment(BrainId, sourceId, sourceType, fileName, fileName, fi.Length, fi.LastWriteTimeUtc, attachmentType);
			a.Id = attachmentId;
			// The file is passed with MoveFile disposition, and the second argument is false.
			return BrainLogicConnector.CreateAttachment(Brain.Id, a, false, AttachmentDisposition.MoveFile);
		}
		/// <summary>
		/// The connector reports one of three outcomes: the attachment was created, the path is
		/// already on this same source, or the path is already elsewhere in the brain. Only the
		/// last outcome asks the user what to do.
		/// </summary>
		private AttachmentsResponse AttachExternalPath(string name, string path, Attachment.SourceKind sourceType, Guid sourceId, BasicAttachmentType basicAttachmentType, bool createChild, UrlUpdateType urlUpdateType = UrlUpdateType.AsProjected)
		{
			var resp = BrainLogicConnector.AttachExternalPath(BrainId, sourceType, sourceId, name, path, basicAttachmentType, createChild, urlUpdateType);
			if (resp.Data.CreatedAttachment != null)
			{
				// A new thought or attachment source is activated only when
				// coreSettings.ActivateLastCreatedThought is on.
				if (coreSettings.ActivateLastCreatedThought)
					ActivateThought(resp.Data.CreatedAttachment.SourceId, true, null);
				return AttachmentsResponse.CreateSuccess(resp.Data.CreatedAttachment);
			}
			else if (resp.Data.AttachmentPathExistsOnSource)
			{
				// The file and folder alerts put the name into their text; the URL alert does not.
				if (basicAttachmentType == BasicAttachmentType.File)
				{
					notificationManager.RaiseAlert(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.FileAttachedToThought", 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.FileAttachedToThought", 1, new string[] { name }), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("Button.OK", 0, false));
				}
				else if (basicAttachmentType == BasicAttachmentType.Folder)
				{
					notificationManager.RaiseAlert(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.FolderAttachedToThought", 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.FolderAttachedToThought", 1, new string[] { name }), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("Button.OK", 0, false));
				}
				else
				{
					notificationManager.RaiseAlert(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.UrlAttachedToThought", 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.UrlAttachedToThought", 1, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("Button.OK", 0, false));
				}
				// Returns an error for every attachment type, even though the message mentions
				// URLs.
				return AttachmentsResponse.CreateError("URL already exists on source");
			}
			else if (resp.Data.AttachmentPathExistsInBrain)
			{
				// The prompt gives four choices: Cancel, Add, Navigate or Replace.
				string result;
				if (basicAttachmentType == BasicAttachmentType.File)
				{
					result = notificationManager.RaiseAlertForResult(
						global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.FileAttachedToBrain", 0, false),
						global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.FileAttachedToBrain", 1, false),
						global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("Button.Cancel", 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.Add", 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.Navigate", 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.Replace", 0, false));
				}
				else if (basicAttachmentType == BasicAttachmentType.Folder)
				{
					result = notificationManager.RaiseAlertForResult(
						global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.FolderAttachedToBrain", 0, false),
						global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.FolderAttachedToBrain", 1, false),
						global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("Button.Cancel", 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.Add", 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.Navigate", 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.Replace", 0, false));
				}
				else
				{
					result = notificationManager.RaiseAlertForResult(
						global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.UrlAttachedToBrain", 0, false),
						global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.UrlAttachedToBrain", 1, false), 
						global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("Button.Cancel", 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.Add", 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.Navigate", 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.Replace", 0, false));
				}

				// The chosen button is recognised by comparing its localized text, so each
				// comparison must use the same key and arguments as the button passed to the
				// prompt.
				if (result == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.Add", 0, false))
				{
					// Add resolves the pending operation, identified by OperationId, so the
					// duplicate path is attached anyway.
					var doubleResp = BrainLogicConnector.ResolveAttachPathConflicts(BrainId, resp.Data.OperationId);
					if (doubleResp.IsSuccess() && coreSettings.ActivateLastCreatedThought)
						ActivateThought(doubleResp.Data.Attachments.FirstOrDefault().SourceId, true, null);
					return doubleResp;
				}
				else if (result == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.Navigate", 0, false))
				{
					// Navigate focuses the entity that already holds the path. For a link, the
					// pending focus is set first and then the link's ThoughtIdA end is activated,
					// so the link can be focused once that thought is shown.
					if (resp.Data.ConflictingAttachmentEntityType == Attachment.SourceKind.Thought)
					{
						ActivateThought(resp.Data.ConflictingAttachmentEntityId.Value, true, null);
					}
					else if (resp.Data.ConflictingAttachmentEntityType == Attachment.SourceKind.Link)
					{

						Link l = GetLink(resp.Data.ConflictingAttachmentEntityId.Value).Link;
						AttachmentSourceInfo asi = new AttachmentSourceInfo(l.Id, Attachment.SourceKind.Link, LayoutType.CenterPlex);
						Plex.SetPendingFocusItem(asi);
						ActivateThought(l.ThoughtIdA, true, asi);
					}
					// Navigating returns an error response with DidNavigate set, so callers can
					// tell this from a real failure.
					var doubleResp = WelreLio.Core.Response.AttachmentsResponse.CreateError("Attachment already exists in brain. User asked to navigate to this thought.");
					doubleResp.Data = new AttachmentsResponseData();
					doubleResp.Data.DidNavigate = true;
					return doubleResp;
				}
				else if (result == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("ExistingAttachment.Replace", 0, false))
				{
					// Replace removes the first existing attachment whose location equals path,
					// ignoring case, looked up with this call's sourceType. It then resolves the
					// operation the same way as Add.
					var attachmentsResp = GetResolvedAttachments(resp.Data.ConflictingAttachmentEntityId.Value, sourceType);
					if (attachmentsResp.IsSuccess())
					{
						foreach (var att in attachmentsResp.Item)
						{
							if (att.Location.Equals(path, StringComparison.InvariantCultureIgnoreCase))
							{
								RemoveAttachment(att.Id, true);
								break;
							}
						}
					}
					var doubleResp = BrainLogicConnector.ResolveAttachPathConflicts(BrainId, resp.Data.OperationId);
					if (doubleResp.IsSuccess() && coreSettings.ActivateLastCreatedThought)
						ActivateThought(doubleResp.Data.Attachments.FirstOrDefault().SourceId, true, null);
					return doubleResp;
				}
				// Reached for Cancel or for any result that matches none of the buttons.
				return WelreLio.Core.Response.AttachmentsResponse.CreateError("Attachment already exists in brain. User declined to add");
			}
			// None of the three outcomes was reported, so the connector's errors are passed back.
			return WelreLio.Core.Response.AttachmentsResponse.CreateError(resp.Errors);
		}

		public AttachmentsResponse AttachPathsToExistingEntity(IAttachmentSource destinationEntity, AttachmentDisposition attachmentDisposition, AttachmentConflictResolution attachmentConflictResolution, params string[] paths)
		{
			return AttachPathsToExistingEntity(null, new AttachmentSourceInfo(destinationEntity), attachmentDisposition, attachmentConflictResolution, paths);
		}

		public AttachmentsResponse AttachPathToExistingEntityWithProposedName(string proposedName, IAttachmentSource destinationEntity, AttachmentDisposition attachmentDisposition, AttachmentConflictResolution attachmentConflictResolution, string path)
		{
			return AttachPathsToExistingEntity(proposedName, new AttachmentSourceInfo(destinationEntity), attachmentDisposition, attachmentConflictResolution, new string[] { path });
		}

		/// <summary>
		/// Unless AllowPro is set, the destination may receive attachments only while it has none
		/// yet.
		/// </summary>
		public AttachmentsResponse AttachPathsToExistingEntity(string proposedName, AttachmentSourceInfo destinationEntity, AttachmentDisposition attachmentDisposition, AttachmentConflictResolution attachmentConflictResolution, params string[] paths)
		{
			if (!(Brain.AccessContext.AllowPro || GetAttachments(destinationEntity.Id, destinationEntity.SourceType).Item.Count() == 0))
			{
				notificationManager.RaiseAlert(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("FreeEdition.UpgradeToPro", 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("FreeEdition.MultipleAttachmentsInPro", 0, false));
				return WelreLio.Core.Response.AttachmentsResponse.CreateError("File attachments are disabled");
			}
			List<string> realFilePaths = new List<string>();
			foreach (string path in paths)
			{
				string accountKey;
				string brainKey;
				Guid entityId;
				string decodedFilePath;
				// Paths that parse as attachment paths of the same account, brain and entity id as
				// the destination are dropped, so an attachment is never re-attached to its own
				// owner. Any other path is kept.
				if (clientLogic.TryParseAttachmentPath(path, out accountKey, out brainKey, out entityId, out decodedFilePath))
				{
					//Check if its in the same account, brain and thought as the new one
					if (destinationEntity.Id == entityId && clientLogic.GetAccountKey(Brain.UserId) == accountKey && clientLogic.GetBrainKey(Brain.UserId, BrainId) == brainKey)
						continue;
				}
				realFilePaths.Add(path);
			}
			UrlUpdateType urlUpdateType;
			// A proposed name means the user typed it, which selects AsEnteredByUser; without one
			// the name is AsProjected.
			if (proposedName == null)
				urlUpdateType = UrlUpdateType.AsProjected;
			else
				urlUpdateType = UrlUpdateType.AsEnteredByUser;
			// The destination is passed as a factory, and each call builds a new
			// ExistingEntityAttachmentDestination for the same entity.
			var creationGroup = new AttachmentCreationOperationGroup(realFilePaths, attachmentDisposition, attachmentConflictResolution, coreFilePathResolver, notificationManager, 
				() => new ExistingEntityAttachmentDestination(destinationEntity.Id, destinationEntity.SourceType), urlUpdateType, proposedName);
			return ProcessAttachmentCreationOperationGroup(creationGroup);
		}

		public AttachmentsResponse AttachPathsToNewThought(AttachmentDisposition attachmentDisposition, AttachmentConflictResolution attachmentConflictResolution, bool createOrphan, params string[] paths)
		{
			Guid newThoughtParentId;
			// An orphan gets Guid.Empty as its parent; otherwise the focused thought is used,
			// falling back to the active thought when nothing is focused.
			if (createOrphan)
			{
				newThoughtParentId = Guid.Empty;
			}
			else
			{
				newThoughtParentId = Plex.FocusedThought != null ? Plex.FocusedThought.Id : Plex.ActiveThoughtId;
			}
			var creationGroup = new AttachmentCreationOperationGroup(paths, attachmentDisposition, attachmentConflictResolution, coreFilePathResolver, notificationManager,
				() => new NewThoughtAttachmentDestination(newThoughtParentId), UrlUpdateType.AsDerivedFromFileName, null);
			return ProcessAttachmentCreationOperationGroup(creationGroup);
		}

		public AttachmentsResponse AttachPathToNewThoughtWithProposedName(AttachmentDisposition attachmentDisposition, AttachmentConflictResolution attachmentConflictResolution, string proposedName, string path, Guid? parentThoughtId = null)
		{
			// An explicit parent wins, then the focused thought, then the active thought; this
			// overload has no orphan option.
			Guid newThoughtParentId = parentThoughtId ?? Plex.FocusedThought?.Id ?? Plex.ActiveThoughtId;
			var creationGroup = new AttachmentCreationOperationGroup(new string[] { path }, attachmentDisposition, attachmentConflictResolution, coreFilePathResolver, notificationManager,
				() => new NewThoughtAttachmentDestination(newThoughtParentId), UrlUpdateType.AsEnteredByUser, proposedName);
			return ProcessAttachmentCreationOperationGroup(creationGroup);
		}
		#endregion Archives
	}
}
