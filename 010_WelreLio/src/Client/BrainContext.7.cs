using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client.Connectors;
using WelreLio.Client.Plex;
using WelreLio.Core;
using WelreLio.Core.Interfaces;
using WelreLio.Core.Model;
using WelreLio.Core.Model.FileAccess;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.Response;
using WelreLio.Data.Sqlite;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
	public partial class BrainContext
	{
		#region Data and Logic

		#region Delete


		/// <summary>
		/// Deletes thoughts together with their stored brain files, holding the file system watcher
		/// paused so these deletions are not picked up as user changes.
		/// </summary>
		public BasicResponse DeleteThoughts(List<Guid> thoughtIds)
		{
			// Pause the file system watcher
			using (fileSystemEventProcessor.GetPauseHandle())
			{
				// Every thought's files are removed before any database delete. The first failure
				// returns an error and leaves all thoughts in the database, though files already
				// removed stay removed.
				foreach (var thoughtId in thoughtIds)
				{
					// Try and delete brain file attachments
					var attResp = BrainLogicConnector.GetAllAttachments(Brain.Id, thoughtId, Attachment.SourceKind.Thought);
					if (attResp.HasErrors()) return BasicResponse.CreateError();

					foreach (var att in attResp.Data.Attachments.Where(att => att.Type == AttachmentType.BrainFolder
																					 || att.Type == AttachmentType.BrainFile
																					 || att.Type == AttachmentType.BrainNotes
																					 || att.Type == AttachmentType.BrainIcon).ToList())
					{
						// Only BrainFile and BrainNotes map to a single file here; folder and icon
						// attachments pass the filter but no file is deleted for them.
						if (att.Type == AttachmentType.BrainFile || att.Type == AttachmentType.BrainNotes)
						{
							string path = BrainGraph.BrainFilePathResolver.ResolveFullAttachmentLocation(att);
							if (File.Exists(path))
							{
								var info = new FileInfo(path);
								// The read-only flag is cleared first so the delete check is not
								// refused by the file attribute.
								info.IsReadOnly = false;
								if (CheckPathMoveOrDeleteState(path, false, true) != MoveOrDeleteState.Success)
									return BasicResponse.CreateError();
							}
						}
					}
				}

				// Now that we've deleted the underlying files we can actually commit this
				// deletetion to the database.
				return BrainLogicConnector.DeleteThoughts(Brain.Id, thoughtIds);
			}
		}
		/// <summary>
		/// Deletes the identified link from welrelio. 
		/// </summary>
		/// <param name="linkId">The ID of the link to delete</param>
		public BasicResponse DeleteLink(Guid linkId)
		{
			using (fileSystemEventProcessor.GetPauseHandle())
			{
				return this.BrainLogicConnector.DeleteLinks(this.BrainId, new List<Guid>() { linkId });
			}
		}

		/// <summary>
		/// Deletes links between a parent and child, but only other links that the child has
		/// with OTHER parents.
		/// </summary>
		/// <returns>Success or failure</returns>
		public BasicResponse DeleteOtherParentLinks(Guid childId, Guid parentIdToKeep)
		{
			var g = GetThoughtGraph(childId, false);
			if (!g.IsSuccess())
			{
				return Response<BasicResponse>.CreateError((List<string>)null);
			}
			// Keeps every parent except parentIdToKeep; only links whose ThoughtIdA is one of
			// those parents and whose ThoughtIdB is the child are removed.
			var parentIds = g.Data.Parents.Select(p => p.Id).Where(id => id != parentIdToKeep).ToList();
			var linkIds = g.Data.Links.Where(l => parentIds.Contains(l.ThoughtIdA) && l.ThoughtIdB == childId).Select(t => t.Id).ToList();

			using (fileSystemEventProcessor.GetPauseHandle())
			{
				return DeleteLinks(linkIds);
			}
		}

		/// <summary>
		/// Deletes a list of links from the active brain.
		/// </summary>
		/// <param name="linkIds">The link ID to delete.</param>
		public BasicResponse DeleteLinks(List<Guid> linkIds)
		{
			using (fileSystemEventProcessor.GetPauseHandle())
			{
				return this.BrainLogicConnector.DeleteLinks(this.BrainId, linkIds);
			}
		}

		/// <summary>
		/// Deletes the specified link type from welrelio.
		/// </summary>
		/// <param name="linkTypeId">The ID of the link to delete</param>
		public BasicResponse DeleteLinkType(Guid linkTypeId)
		{
			using (fileSystemEventProcessor.GetPauseHandle())
			{
				return this.BrainLogicConnector.DeleteLinkType(this.BrainId, linkTypeId);
			}
		}

		#endregion Delete

		/// <summary>
		/// Gets the thought folder as a string. Only works for local brains
		/// </summary>
		/// <param name="thoughtId">The thought to get the folder for.</param>
		/// <returns>The fill path as a string to this thoughts folder</returns>
		public string GetThoughtFolder(Guid thoughtId)
		{
			return this.BrainGraph.BrainFilePathResolver.ResolveAttachmentsDirectory(thoughtId);
		}

		/// <summary>
		/// Checks to see if the thought or link exists in this brain
		/// </summary>
		/// <param name="thoughtOrLinkInfo">The thought or link info</param>
		/// <returns></returns>
		public bool ThoughtOrLinkExists(AttachmentSourceInfo thoughtOrLinkInfo)
		{
			// Check to see if the item at 'index' has been deleted from our brain, and if it has
			// remove it from history (api functions included)
			if (thoughtOrLinkInfo.SourceType == Attachment.SourceKind.Thought)
			{
				// Attachment-kind thoughts count as absent, so they are never treated as navigable
				// entries.
				var thought = GetThought(thoughtOrLinkInfo.Id).Thought;
				if (thought != null && thought.Kind != ThoughtKind.Attachment)
					return true;
				else
					return false;
			}
			else if (thoughtOrLinkInfo.SourceType == Attachment.SourceKind.Link)
			{
				return GetLink(thoughtOrLinkInfo.Id).Link != null;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Activates a thought, or a link. If a link is activated, it will focus on the 'other' thought and
		/// focus on a link after activation.
		/// </summary>
		/// <param name="attachmentSource">Thought or link to activate</param>
		public void ActivateThoughtOrLink(IAttachmentSource attachmentSource)
		{
			this.ActivateThoughtOrLink(new AttachmentSourceInfo(attachmentSource.Id, attachmentSource.SourceType, LayoutType.Unknown));
		}

		/// <summary>
		/// Activates a thought, or a link. If a link is activated, it will focus on the 'other' thought and
		/// focus on a link after activation.
		/// </summary>
		/// <param name="searchableEntity">Thought or link to activate</param>
		public void ActivateThoughtOrLink(ISearchableEntity searchableEntity)
		{
			// Other searchable entity types are ignored without error.
			if (searchableEntity.SearchableEntityType == EntityType.Link ||
					searchableEntity.SearchableEntityType == EntityType.Thought)
				this.ActivateThoughtOrLink(new AttachmentSourceInfo(searchableEntity.Id, searchableEntity.SearchableEntityType, LayoutType.Unknown));
		}

		/// <summary>
		/// Activates a thought, or a link. If a link is activated, it will focus on the 'other' thought and
		/// focus on a link after activation.
		/// </summary>
		/// <param name="thoughtOrLinkInfo">Thought or link to activate</param>
		public void ActivateThoughtOrLink(AttachmentSourceInfo thoughtOrLinkInfo)
		{
			if (thoughtOrLinkInfo.SourceType == Attachment.SourceKind.Thought)
			{
				this.ActivateThought(thoughtOrLinkInfo.Id, true);
			}
			else if (thoughtOrLinkInfo.SourceType == Attachment.SourceKind.Link)
			{
				var link = this.GetLink(thoughtOrLinkInfo.Id).Link;

				// A missing link throws instead of returning, unlike a missing thought in
				// ActivateThought.
				if (link == null)
					throw new Core.NonExistantLinkException(thoughtOrLinkInfo.Id);

				// Don't activate thoughts or focus on brain notes
				if (link.Kind == LinkKind.BrainNotes)
				{
					return;
				}

				//
				// Unhide forgotten or private thoughts if needed
				//
				if (!this.IncludeForgottenThoughts || this.ShouldHidePrivateThoughts)
				{
					var thought = GetThought(link.ThoughtIdB).Thought;

					if (!this.IncludeForgottenThoughts)
					{
						// In case this thought is on the Plex, remember to focus on it again after
						// turning forgotten checking on
						if (thought.ForgottenDateTime.HasValue)
						{
							this.Plex.SetPendingFocusItem(thoughtOrLinkInfo);
							this.SetIncludeForgottenThoughts(true);
						}
					}

					// ACType 1 is the value treated here as private; showing such a thought
					// requires turning private hiding off.
					if (this.ShouldHidePrivateThoughts && thought.ACType == 1)
					{
						this.Plex.SetPendingFocusItem(thoughtOrLinkInfo);
						this.SetHidePrivateThoughts(false);
					}
				}

				// Activate the other thought, and then focus on the link on this thought
				Guid idToActivate;
				// Jumps open ThoughtIdB; every other meaning opens ThoughtIdA, the end the link
				// hangs from.
				if (link.Meaning == LinkMeaning.Jump)
				{
					idToActivate = link.ThoughtIdB;
				}
				else
				{
					idToActivate = link.ThoughtIdA;
				}

				// Focus on the link (and don't track history)
				if (idToActivate == this.ActiveThought.Id)
				{
					// We're about to activate the thought that we were already focused
					// on. So we don't need to call activate, but our job is done - focus
					// on the link
					this.Plex.SetFocusOnLink(thoughtOrLinkInfo);
				}
				else
				{
					// When this thought alights focus on this link
					if (link.Meaning != LinkMeaning.Jump)
					{
						this.Plex.SetPendingFocusItem(thoughtOrLinkInfo);
					}

					this.ActivateThought(idToActivate, true);
				}
			}
		}

		/// <summary>
		/// Activates a thought and focuses on it on the Plex.
		/// </summary>
		/// <param name="thoughtId">The thought to activate</param>
		/// <param name="trackHistory">True to track history for the back button, etc.</param>
		/// <param name="focusHere">Should we focus here or at the top?</param>
		public void ActivateThought(Guid thoughtId, bool trackHistory = true, AttachmentSourceInfo focusHere = null)
		{
			// Skips the whole activation when this thought is already active and loaded, so
			// repeated calls neither refresh the Plex nor push history.
			if (this.CurrentThoughtGraph != null
				&& this.ActiveThought != null
				&& this.ActiveThought.Id == thoughtId
				&& BrainGraph.IsThoughtLoaded(thoughtId, true))
			{
				// We are already activated, don't activate twice
				return;
			}

			// Private thoughts are not force-shown here (doNotHidePrivateThoughts is false); a
			// failed lookup leaves the current graph and history untouched.
			var tgr = GetThoughtGraph(thoughtId, this.Plex != null && this.Plex.ShowSiblings, false);
			if (!tgr.IsSuccess())
			{
				return;
			}

			// Focus on the thought in the Plex
			if (this.Plex != null)
			{
				if (focusHere == null)
				{
					focusHere = new AttachmentSourceInfo(thoughtId, Attachment.SourceKind.Thought, LayoutType.CenterPlex);
				}

				this.Plex.SetFocusedItem(focusHere);

				this.Plex.ThoughtWillActivate(thoughtId);
			}

			// Remove any attachments from our DB that may have resulted from our use of the file system
			// when focusing on thoughts.
			// Also send errors out if it looks like another instance of WelreLioClientFramework is trying to open the same thing
			if (!Brain.IsRemoteOnly && !platformInfo.IsMobileOs)
				UpdateAttachmentsBasedOnFolder(thoughtId, Attachment.SourceKind.Thought);

			// Must be assigned before the forgotten/private toggles below, because those toggles
			// rebuild the current graph; coalescing first lets that rebuild come from the cache.
			CurrentThoughtGraph = tgr.Data;

			// Force unhide private thoughts
			// This must be done in a second step because ActivationThought and SetHidePrivateThoughts both set
			// the CurrentThoughtGrpah so this needs to be coalesced first, then we can unhide and the resulting
			// "activation" should be cached and not actually hit the DB.
			if (CurrentThoughtGraph.ActiveThought != null && CurrentThoughtGraph.ActiveThought.ForgottenDateTime.HasValue && !IncludeForgottenThoughts) this.SetIncludeForgottenThoughts(true);
			if (CurrentThoughtGraph.ActiveThought != null && CurrentThoughtGraph.ActiveThought.ACType == 1 && ShouldHidePrivateThoughts) this.SetHidePrivateThoughts(false);

			// Track History
			if (CurrentThoughtGraph.ActiveThought != null && trackHistory)
			{
				NavigationStack.Push(CurrentThoughtGraph.ActiveThought.Id);
			}

			// Notify the Plex that it has to re-draw itself with this thought and all of its children
			if (this.Plex != null)
			{
				this.Plex.Refresh();

				this.Plex.ThoughtDidActivate(thoughtId);
			}

			OnActivatingThought(new ActivatingEventArgs(CurrentThoughtGraph.ActiveThought.Id, EntityType.Thought));
		}

		/// <summary>
		/// Keeps track of a thought that is focused on.
		/// </summary>
		/// <param name="thtId">The thought ID</param>
		public void ThoughtFocused(Guid thtId)
		{
			// Focusing the same thought twice in a row is ignored, so the past-thoughts lists
			// never gain consecutive duplicates. The tab-name event below still fires either way.
			if (InstancePtl.Peek() != thtId)
			{
				// Runs off the calling thread: the 1500 ms sleep and the writes it guards must not
				// block focus handling. Exceptions are caught and logged because nothing awaits
				// this task.
				Task.Run(() =>
				{
					try
					{
						// Set a temp time, then put us to sleep on a background thread to wait for cpu idle
						if (this.CurrentThoughtGraph?.ActiveThought != null) this.CurrentThoughtGraph.ActiveThought.ActivationDateTime = DateTime.UtcNow;

						Thread.Sleep(1500);
						SetThoughtActivated(DateTime.UtcNow, thtId);
						BrainLogicConnector.VerifyThoughtIcon(this.BrainGraph.Brain.Id, thtId);
					}
					catch (Exception e)
					{
						// Gracefully handle an exeption in a background task
						logger.Error(LogMessage.Create("Exception in ThoughtFocused: " + e), 3199);
					}
				});

				// Save this sequence of thoughts for PreviousFocusNavigator
				InstancePtl.Push(thtId);
				// The global list is saved on every new focus so it persists beyond this instance.
				this.BrainGraph.GlobalPtl.Push(thtId);

				this.BrainGraph.SaveGlobalPastThoughtsList();
			}

			// Notify that we update the tab name (so client code can listen for this)
			OnUpdatedTabName();

		}

		/// <summary>
		/// Add friendly display names to search results to disambiguate same named results.
		/// </summary>
		private void DisambiguateSearchResults(List<SearchResult> results)
		{
			// Find all names (including parents)
			var sameNamedResults = results
				.GroupBy(r => r.Source.NameForSearch.ToLower())
				.Where(g => g.Count() > 1);

			foreach (var group in sameNamedResults)
			{
				foreach (var result in group)
				{
					// Only thoughts need disambiguation
					if (result.Source is Thought thought)
					{
						result.DisplayString = GetDisambiguatedThoughtName(thought);
					}
				}
			}
		}

		private string GetDisambiguatedThoughtName(Thought thought)
		{
			// Try getting the DB parents
			var tg = GetThoughtGraph(thought.Id, false);
			List<Thought> parentsList;

			// Parents are preferred, then jumps. Example: parents X and Y give "Name < X & Y";
			// with neither, the plain name is returned.
			if (tg.Data.Parents.Count > 0) parentsList = tg.Data.Parents;
			else if (tg.Data.Jumps.Count > 0) parentsList = tg.Data.Jumps;
			else return thought.CleanedUpName;

			string parents = String.Join(" & ", parentsList.Select(t => t.CleanedUpName));

			return thought.CleanedUpName + " < " + parents;
		}

		public ThoughtGraphResponse GetThoughtGraph(Guid thoughtId, bool includeSiblings, bool doNotHidePrivateThoughts = false)
		{
			ThoughtGraphResponse tgr = null;
			// Example: with hiding on and doNotHidePrivateThoughts true, hidePrivateThoughts is
			// false and private thoughts are returned.
			var hidePrivateThoughts = this.ShouldHidePrivateThoughts && !doNotHidePrivateThoughts;

			EnsureThoughtTypeTree();
			EnsureLinkTypeTree();

			// Cache first; only a null graph falls through to BrainLogicConnector, and any
			// successful result is coalesced back into the cache.
			ThoughtGraph tg = this.BrainGraph.GetThoughtGraph(thoughtId, includeSiblings, IncludeForgottenThoughts, false, true, hidePrivateThoughts);
			if (tg != null)
			{
				tgr = ThoughtGraphResponse.CreateSuccess(tg);
			}

			if (tgr == null)
			{
				tgr = BrainLogicConnector.GetThoughtGraph(this.BrainGraph.Brain.Id, thoughtId, includeSiblings, IncludeForgottenThoughts, hidePrivateThoughts, true);
			}

			if (!tgr.IsSuccess())
			{
				return tgr;
			}

			this.BrainGraph.Coalesce(tgr.Data);

			// Only a sibling-including request for the active thought replaces
			// CurrentThoughtGraph; other lookups leave it as is.
			if (this.ActiveThought != null
				&& this.ActiveThought.Id == thoughtId
				&& includeSiblings)
			{
				// We need to set the CurrentThoughtGraph here because it is used as a validation flag
				// in ActivateThought to confirm that everything is ready to go. Since ActivateThought
				// is never run when we just alight (because we are repeating our last activation), we
				// need to coalesce the new data here just in case.
				CurrentThoughtGraph = tgr.Data;
			}

			return tgr;
		}

		public LinkListResponse GetLinks(IEnumerable<Guid> linkIds)
		{
			// The HashSet drops duplicate IDs, so each missing link is requested once. Example:
			// IDs {a,a,b} with a cached fetch only b.
			HashSet<Guid> linksNeeded = new HashSet<Guid>(linkIds);
			List<Link> returnLinks = new List<Link>();
			returnLinks.AddRange(BrainGraph.GetLinks(linksNeeded));

			foreach (var link in returnLinks)
			{
				// Remove everything that we already have
				linksNeeded.Remove(link.Id);
			}

			// What remains was not in our cache and we need to get from local or remote
			if (linksNeeded.Count == 0) return LinkListResponse.CreateSuccess(returnLinks); // Already got 'em all
			var llr = BrainLogicConnector.GetLinks(this.BrainId, linksNeeded);

			if (!llr.IsSuccess()) return llr;

			this.BrainGraph.Coalesce(llr.Links);
			returnLinks.AddRange(llr.Links);

			return LinkListResponse.CreateSuccess(returnLinks);
		}

		public LinkResponse GetLink(Guid linkId)
		{
			Link link = null;
			link = this.BrainGraph.GetLink(linkId);
			if (link != null)
			{
				// The link was cached and needs no further lookup
				return LinkResponse.CreateSuccess(link);
			}

			var linkResponse = BrainLogicConnector.GetLink(this.BrainId, linkId);

			// A successful response with a null link means the link does not exist; nothing is
			// cached and the response is returned as is.
			if (linkResponse.IsSuccess() && linkResponse.Link != null) // Does not represent an error!
			{
				this.BrainGraph.Coalesce(linkResponse.Link);
			}

			return linkResponse;
		}

		/// <summary>
		/// Finds the content title related to any attachment type or link.
		/// </summary>
		public GenericResponse<string> GetContentTitle(AttachmentSourceInfo attachmentSourceInfo)
		{
			// We use remote call because caching content titles becomes complicated
			// when they could be large BLOBS

			IAttachmentSource attachmentSource = null;
			// Any source type other than thought or link leaves attachmentSource null, and null is
			// what gets passed on.
			if (attachmentSourceInfo.SourceType == Attachment.SourceKind.Thought)
			{
				attachmentSource = this.GetThought(attachmentSourceInfo.Id).Thought;
			}
			else if (attachmentSourceInfo.SourceType == Attachment.SourceKind.Link)
			{
				attachmentSource = this.GetLink(attachmentSourceInfo.Id).Link;
			}

			return BrainLogicConnector.GetContentTitle(this.BrainId, attachmentSource);
		}

		public GenericResponse<string> GetContentTitle(IAttachmentSource attachmentSource)
		{
			return BrainLogicConnector.GetContentTitle(this.BrainId, attachmentSource);
		}

		public GenericResponse<string> GetLinkContentTitleFromThoughtIds(Guid thoughtIdA, Guid thoughtIdB)
		{
			return BrainLogicConnector.GetLinkContentTitleFromThoughtIds(this.BrainId, thoughtIdA, thoughtIdB);
		}

		public ResolvedAttachment GetAttachment(Guid attachmentId)
		{
			ResolvedAttachment att = null;
			att = this.BrainGraph.GetAttachment(attachmentId);
			if (att != null) return att;

			var resp = BrainLogicConnector.GetAttachment(BrainId, attachmentId);

			// Only the first returned attachment is coalesced; the result is re-read from the
			// cache, so null is returned when none was found.
			if (resp.IsSuccess() && resp.Data.Attachments != null && resp.Data.Attachments.Count > 0)
				this.BrainGraph.Coalesce(resp.Data.Attachments.FirstOrDefault());

			return this.BrainGraph.GetAttachment(attachmentId);
		}

		private Attachment.SourceKind GetEntityType(Guid id)
		{
			// Any ID that is not a found thought is assumed to be a link.
			if (GetThought(id).IsSuccess())
				return Attachment.SourceKind.Thought;
			else
				return Attachment.SourceKind.Link;
		}

		#endregion Data and Logic
	}
}
