/*
 * Brings the client's view of a brain up to date after data changes, applies undo/redo shifts, and
 * passes settings, paste, clipboard, attachment and report calls through to BrainLogicConnector.
 * RefreshData takes an Evictor that describes what changed. Notes-only changes just refresh
 * content sources and notes metadata. Any other change re-fetches the trail and navigation
 * thoughts, graphs and links, updates focus, reports deletions to the UI helper, and moves away
 * from an active thought that is gone. UndoRedoShift turns the connector's undo/redo result into
 * an Evictor and fires it on EventBus only when something was added to it. Connector calls that
 * change data run while holding a pause handle from fileSystemEventProcessor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalsaVia.Sys;
using WelreLio.Client.Connectors;
using WelreLio.Client.Notes;
using WelreLio.Client.Plex;
using WelreLio.Core;
using WelreLio.Core.Model;
using static WelreLio.Core.Model.Attachment; // its nested types
using WelreLio.Core.Model.Stats;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.Model.Undo;
using WelreLio.Core.Model.View;
using WelreLio.Core.Report;
using WelreLio.Core.Request;
using WelreLio.Core.Response;
using WelreLio.Core.Undo;

namespace WelreLio.Client
{
	public partial class BrainContext
	{
		/// <summary>
		/// Does nothing when the evictor carries no data. The notes-only path and the full path are
		/// exclusive, because the notes-only branch returns early.
		/// </summary>
		public void RefreshData (Evictor evictor) 
		{
			if (evictor.HasData()) 
			{
				// Notes-only changes skip all graph and navigation work, and do anything only when
				// Plex exists.
				if (evictor.IsNotesOnlyChange) 
				{
					if (Plex != null) 
					{
						Plex.PlexUiHelper.RefreshContentSourceData (evictor.RefreshAllContent,
							evictor.SourceIdsNeedingContentRefresh);

						// Each source's notes are read again and handed to NotesMetaTextHelper.
						// Sources whose notes request fails are skipped without error.
						foreach (Guid thoughtId in evictor.SourceIdsNeedingContentRefresh) 
						{
							EntityType entityType = GetEntityType (thoughtId);
							NotesResponse respNotes = GetNotes (thoughtId, entityType, false, false, false, "Notes");
							if (respNotes.IsSuccess ()) 
							{
								NotesMetaTextHelper.NotesSaved (BrainId, thoughtId, entityType, respNotes.Notes);
							}
						}
					}
					return;
				}
				// Deleted thoughts are hidden in Plex and their gate workers are stopped before
				// anything is fetched again. Both queries pick the same THOUGHT_DELETED ids.
				IEnumerable<Guid> thoughtsToToggle = evictor.Thoughts.Where (t => t.Reason == DataChangeReason.THOUGHT_DELETED).Select (t => t.Id);
				Plex.ToggleThoughts (thoughtsToToggle, false, true);
				IEnumerable<Guid> deletedThoughts =
					(from t in evictor.Thoughts where t.Reason == DataChangeReason.THOUGHT_DELETED select t.Id);
				Plex.StopGatesWorkerForDeletedThoughts (deletedThoughts);
				if (evictor.NeedsWallpaperRefresh) 
				{
					Plex.RefreshWallpaper ();
				}
				Thought thought;
				thought = ActiveThought;
				// All later refresh work, including any move away from a deleted thought, runs
				// only while there is an active thought.
				if (thought != null) 
				{
					// Union drops ids that are in both the instance trail and the navigation
					// stack, so each thought is fetched once. The results are merged into
					// BrainGraph.
					List<Guid> thoughtIdsSorted = InstancePtl.AsList ().Union(NavigationStack.AsList()).ToList();
					ThoughtListResponse thoughtDataResp = this.GetThoughts (thoughtIdsSorted,
						                                 IncludeForgottenThoughts);
					BrainGraph.Coalesce (thoughtDataResp.Thoughts);
					// Captured before any graph is re-fetched, so it still holds the pre-change
					// graph. It is used for the membership test below and for the attachment
					// comparison later.
					ThoughtGraph oldGraph = CurrentThoughtGraph;
					// Only changed thoughts that were not just added and that appear in the old
					// graph get their graph requested again. The response is unused. A
					// PrivateThoughtException is swallowed, so a private thought does not stop the
					// loop.
					Guid[] thoughtIdsToRefreshCopy =
						(from t in evictor.Thoughts where t.Reason != DataChangeReason.THOUGHT_ADDED select t.Id).ToArray();
					foreach (Guid thoughtId in thoughtIdsToRefreshCopy) 
					{
						if (oldGraph.ContainsThoughts (new[] { thoughtId })) 
						{
							try 
							{
								ThoughtGraphResponse response = GetThoughtGraph (thoughtId, false, false);
							}
							catch (PrivateThoughtException e)
							{
								// do nothing, this just means the thought graph was never loaded
							}
						}
					}

					// Links that still exist are re-fetched. Deleted links are left out because
					// there is nothing to load for them.
					IEnumerable<Guid> linkIdsToRefreshData =
						(from t in evictor.Links where t.Reason != DataChangeReason.LINK_DELETED select t.Id);
					GetLinks (linkIdsToRefreshData);

					if (evictor.NeedsTabNameRefresh) 
					{
						Brain.Name = CurrentBrainSettings.BrainName;
						OnUpdatedTabName ();
					}
					// linkedThoughtsAdded is true whenever Thoughts is non-empty. So focus returns
					// to the active thought whenever focus is elsewhere and the evictor lists any
					// thought.
					if (Plex.FocusedThoughtId != null && Plex.FocusedThoughtId != thought.Id) 
					{
						bool thoughtsDeleted = evictor.Thoughts.Count() != 0 && evictor.Reason == DataChangeReason.THOUGHT_DELETED;
						bool linkedThoughtsAdded = evictor.Thoughts.Count() != 0;

						if (thoughtsDeleted || linkedThoughtsAdded) 
						{
							Plex.SetFocusedItem (thought);
						}
					}
					// True when some thought was forgotten while the evictor's overall reason is
					// THOUGHT_DELETED. It only matters when forgotten thoughts are hidden.
					bool forgottenThoughtDeleted =
						evictor.Thoughts.Any (t => t.Reason == DataChangeReason.THOUGHT_FORGOTTEN) &&
						evictor.Reason == DataChangeReason.THOUGHT_DELETED;
					bool activeThoughtDeleted = evictor.Thoughts.Any (t => t.Reason == DataChangeReason.THOUGHT_DELETED && t.Id == thought.Id);
					// Deleted attachments are read from evictor.Links, filtered by the
					// ATTACHMENT_DELETED reason.
					List<Guid> deletedAttachments =
						(from a in evictor.Links where a.Reason == DataChangeReason.ATTACHMENT_DELETED select a.Id).ToList ();
					List<Guid> deletedObjects =
						(from t in evictor.Thoughts where t.Reason == DataChangeReason.THOUGHT_DELETED select t.Id).ToList ();
					// Deleted thoughts are added before deleted attachments, all with
					// LayoutType.Unknown, and passed to the UI helper in one call.
					if (deletedAttachments.Count () > 0 || deletedObjects.Count () > 0) 
					{
						List<AttachmentSourceInfo> deletedAttsAndObjSources = new List<AttachmentSourceInfo>();
						foreach (Guid f in deletedObjects) 
						{
							deletedAttsAndObjSources.Add (new AttachmentSourceInfo (f, EntityType.THOUGHT, LayoutType.Unknown));
						}
						foreach (Guid a in deletedAttachments) 
						{
							deletedAttsAndObjSources.Add (new AttachmentSourceInfo (a, EntityType.ATTACHMENT, LayoutType.Unknown));
						}
						Plex.PlexUiHelper.ItemsDeleted (deletedAttsAndObjSources);
					}
					if (activeThoughtDeleted)
					{
						Guid? nextThoughtId;
						// Walks back through InstancePtl until it finds a thought that loads and
						// is not deleted in this same change, or until the trail is empty. For
						// example, with trail [H, A, B], B active, and A and B both deleted: pop
						// B, peek A, A is in the deleted set so continue; pop A, peek H, break. A
						// thought that fails to load also keeps the loop going.
						while (true)
						{
							InstancePtl.Pop ();
							nextThoughtId = InstancePtl.Peek ();
							if (nextThoughtId == null || GetThought (nextThoughtId.Value).IsSuccess ())
							{
								if (evictor.Thoughts.Count(t => t.Reason == DataChangeReason.THOUGHT_DELETED && t.Id == nextThoughtId) > 0)
								{
									continue;    
								}
								break;
							}
						}
						// An empty trail falls back to the brain's home thought.
						ActivateThought(nextThoughtId ?? Brain.HomeThoughtId, true, null);
					}
					else if (forgottenThoughtDeleted && !IncludeForgottenThoughts)
					{
						// Same walk back, but it stops only at a thought that loads with no
						// ForgottenDateTime, or at an empty trail. That thought is fetched again
						// for the forgotten check.
						Guid? nextThoughtId;
						while (true)
						{
							InstancePtl.Pop();
							nextThoughtId = InstancePtl.Peek();
							if (nextThoughtId == null || GetThought(nextThoughtId.Value).IsSuccess())
							{
								if (nextThoughtId == null)
								{
									break;
								}
								if (GetThought(nextThoughtId.Value).Thought.ForgottenDateTime == null)
								{
									break;
								}
							}
						}
						ActivateThought(nextThoughtId ?? Brain.HomeThoughtId, true, null);
					}
					else 
					{
						// When no content refresh was requested for the active thought, the new
						// graph is compared with the old one. If its attachments differ, a content
						// refresh for that thought is added to the evictor.
						ThoughtGraphResponse graphResp = GetThoughtGraph (thought.Id, true, false);
						if (!evictor.NeedsContentRefresh (thought.Id) && oldGraph != null) 
						{
							if (graphResp.IsSuccess () && !oldGraph.HasSameAttachments (graphResp.Data)) 
							{
								evictor.WithContentRefresh (thought.Id, false);
							}
						}

						if (Plex != null)
						{
							// Content sources are refreshed before Plex.Refresh. Related thoughts
							// are refreshed only when that content refresh did not run.
							bool refreshed = false;
							if (evictor.NeedsAnyContentRefresh)
							{
								Plex.PlexUiHelper.RefreshContentSourceData (evictor.RefreshAllContent,
									evictor.SourceIdsNeedingContentRefresh);
								refreshed = true;
							}
							Plex.Refresh();
							if (!refreshed)
							{
								Plex.PlexUiHelper.RefreshRelatedThoughts();
							}
						}
					}
				}
			}
		}

		public UndoRedoStack GetUndoRedoStack()
		{
			// Returns Item without checking whether the connector response succeeded.
			return BrainLogicConnector.GetUndoRedoStack(Brain.Id).Item;
		}

		/// <summary>
		/// A negative steps value undoes, and any other value (zero included) redoes. A failed
		/// connector response ends the method with no refresh and no event.
		/// </summary>
		public void UndoRedoShift(int steps)
		{
			GenericResponse<UndoRedoResult> response;
			// The pause handle is held only for the connector call and is disposed before the
			// refresh requests are built.
			using (fileSystemEventProcessor.GetPauseHandle(null))
			{
				response = BrainLogicConnector.UndoRedoShift(Brain.Id, steps);
			}
			if (!response.IsSuccess())
			{
				return;
			}
			UndoRedoResult undoRedoResult = response.Item;
			Evictor evictor = Evictor.Create(BrainId);
			bool refreshData = false;

			IEnumerable<ThoughtUpdateRequest> thoughtUpdateRequests;
			IEnumerable<CalendarEventUpdateRequest> calendarEventUpdateRequests;
			// Only requests marked for the chosen direction are used. Link and attachment requests
			// are not filtered by direction.
			if (steps < 0)
			{
				thoughtUpdateRequests = undoRedoResult.ThoughtUpdateRequests.Where(t => t.IsForUndo);
				calendarEventUpdateRequests = undoRedoResult.CalendarEventUpdateRequests.Where(t => t.IsForUndo);
			}
			else
			{
				thoughtUpdateRequests = undoRedoResult.ThoughtUpdateRequests.Where(t => t.IsForRedo);
				calendarEventUpdateRequests = undoRedoResult.CalendarEventUpdateRequests.Where(t => t.IsForRedo);
			}

			// Cached icon images are dropped so a changed icon is read from its file again.
			foreach (var updateRequest in thoughtUpdateRequests.Where(t => t.UpdateRequestType == ThoughtUpdateRequestType.IconChanged))
			{
				string cacheName = BrainGraph.BrainFilePathResolver.ResolveThoughtIconFilePath(updateRequest.EntityId);
				RemoveImageFromCache(cacheName);
			}
			// Deleted thoughts go to WithDeletedThoughts, while Saved and IconChanged thoughts
			// share one WithThoughts call.
			if (thoughtUpdateRequests.Any(t => t.UpdateRequestType == ThoughtUpdateRequestType.Deleted))
			{
				evictor.WithDeletedThoughts(thoughtUpdateRequests
					.Where(t => t.UpdateRequestType == ThoughtUpdateRequestType.Deleted)
					.Select(t => t.EntityId).ToArray());
				refreshData = true;
			}
			if (thoughtUpdateRequests.Any(t => t.UpdateRequestType == ThoughtUpdateRequestType.Saved || t.UpdateRequestType == ThoughtUpdateRequestType.IconChanged))
			{
				evictor.WithThoughts(thoughtUpdateRequests.Where(t =>
					t.UpdateRequestType == ThoughtUpdateRequestType.Saved ||
					t.UpdateRequestType == ThoughtUpdateRequestType.IconChanged)
					.Select(t => t.EntityId).ToArray());
				refreshData = true;
			}
			if (undoRedoResult.LinkUpdateRequests.Any())
			{
				evictor.WithLinks(undoRedoResult.LinkUpdateRequests.Select(l => l.EntityId).ToArray());
				refreshData = true;
			}
			if (undoRedoResult.AttachmentUpdateRequests.Any())
			{
				evictor.WithAttachments(undoRedoResult.AttachmentUpdateRequests.Select(l => l.EntityId).ToArray());
				refreshData = true;
			}
			if (calendarEventUpdateRequests.Any(t => t.UpdateRequestType == CalendarEventUpdateRequestType.Deleted))
			{
				evictor.WithDeletedCalendarEvents(calendarEventUpdateRequests
					.Where(e => e.UpdateRequestType == CalendarEventUpdateRequestType.Deleted)
					.Select(e => e.EntityId).ToArray());
				refreshData = true;
			}
			if (calendarEventUpdateRequests.Any(t => t.UpdateRequestType == CalendarEventUpdateRequestType.Saved))
			{
				evictor.WithCalendarEvents(calendarEventUpdateRequests
					.Where(e => e.UpdateRequestType == CalendarEventUpdateRequestType.Saved)
					.Select(e => e.EntityId).ToArray());
				refreshData = true;
			}
			if (undoRedoResult.NeedsPinsRefresh)
			{
				evictor.WithPinsRefresh();
				refreshData = true;
			}
			if (undoRedoResult.NeedsBrainSettingsRefresh)
			{
				evictor.WithBrainSettingsRefresh();
				refreshData = true;
			}
			if (undoRedoResult.NeedsWallpaperRefresh)
			{
				evictor.WithWallpaperRefresh();
				refreshData = true;
			}
			if (undoRedoResult.NeedsContentRefresh)
			{
				evictor.WithContentRefresh();
				refreshData = true;
			}
			if (undoRedoResult.NeedsTypesRefresh)
			{
				evictor.WithTypesRefresh();
				refreshData = true;
			}
			if (undoRedoResult.NeedsTagsRefresh)
			{
				evictor.WithTagsRefresh();
				refreshData = true;
			}

			// LoadOutcome thoughts that are already loaded go into this event. Unloaded ones are
			// loaded after the event fires (below), so the loaded check must happen before that
			// load.
			foreach (ThoughtUpdateRequest updateRequest in thoughtUpdateRequests.Where(t => t.UpdateRequestType == ThoughtUpdateRequestType.LoadOutcome))
			{
				if (BrainGraph.IsThoughtLoaded(updateRequest.EntityId))
				{
					evictor.WithThoughts(updateRequest.EntityId);
					refreshData = true;
				}
			}
			// The event fires only when at least one request or refresh flag was added above.
			if (refreshData)
			{
				EventBus.FireDataChanged(new DataChangedEventArgs(evictor));
			}
			foreach (ThoughtUpdateRequest updateRequest in thoughtUpdateRequests.Where(t => t.UpdateRequestType == ThoughtUpdateRequestType.LoadOutcome))
			{
				if (!BrainGraph.IsThoughtLoaded(updateRequest.EntityId))
				{
					GetThoughtGraph(updateRequest.EntityId, false, false);
				}
			}
		}

		public BasicResponse SetBrainTheme(List<BrainSetting> settings, ThemeData theme, System.IO.FileStream fileStream)
		{
			// The cached wallpaper image and the Brain's settings are updated whatever the
			// response reports.
			BasicResponse response = BrainLogicConnector.SetBrainTheme(Brain.Id, settings, theme, fileStream);
			// Remove the wallpaper image from the cache.
			string wallpaperName = System.IO.Path.Combine(BrainGraph.BrainFilePathResolver.ResolveAttachmentsDirectory(Brain.Id), "wallpaper.png");
			RemoveImageFromCache(wallpaperName);
			BrainGraph.Brain.UpdateFromSettings(CurrentBrainSettings);
			return response;
		}

		public BasicResponse SetBrainSetting(List<BrainSetting> settings, BrainSettingKey key, string value)
		{
			BasicResponse response = BrainLogicConnector.SetBrainSetting(Brain.Id, settings, key, value);
			// Brain is updated from CurrentBrainSettings whatever the connector response reports.
			BrainGraph.Brain.UpdateFromSettings (CurrentBrainSettings);
			return response;
		}
		
		public GenericResponse<ThoughtPasteResponseData> PasteThoughts(Guid destinationThoughtId, ThoughtClipboardBundle bundle, bool pasteFromTextOutline = false)
		{
			// The pause handle stays held until the connector call returns.
			using (fileSystemEventProcessor.GetPauseHandle(null))
			{
				return BrainLogicConnector.PasteThoughts(BrainId, destinationThoughtId, bundle, pasteFromTextOutline);
			}
		}

		public BasicResponse ResolvePasteConflicts(Guid bundleId, PasteConflictResponse pasteConflictResponse,
			bool pasteFromTextOutline = false)
		{
			using (fileSystemEventProcessor.GetPauseHandle(null))
			{
				// Paste conflicts are resolved against the thought currently focused in Plex, so
				// Plex must have a focused thought.
				return BrainLogicConnector.ResolvePasteConflicts(BrainId, Plex.FocusedThought.Id, bundleId,
					pasteConflictResponse, pasteFromTextOutline);
			}
		}

		public GenericResponse<ThoughtClipboardBundle> GetThoughtClipboardBundle(List<Guid> thoughtIds, bool onlyTagAndTypeLinks)
		{
			return BrainLogicConnector.GetThoughtClipboardBundle(BrainId, thoughtIds, onlyTagAndTypeLinks);
		}

		public BlobReadResponse ReadAttachmentFile(Guid attachmentId)
		{
			return BrainLogicConnector.ReadAttachmentFile(BrainId, attachmentId);
		}

		/// <summary>
		/// Returns null for every filter type except CalendarEventsDateFacets. For that type it
		/// returns the ids of thoughts that are sources of calendar events in the range, with
		/// duplicates collapsed.
		/// </summary>
		private HashSet<Guid> ThoughtsWithEventsInRangeIfNeeded(DateTime startTime, DateTime endTime, ReportTimeFilterType timeFilterType)
		{
			if (timeFilterType != ReportTimeFilterType.CalendarEventsDateFacets)
			{
				return null;
			}
			return new HashSet<Guid>(
				GetCalendarEvents(startTime, endTime, false).CalendarEvents
					.Where(ce => ce.SourceType == CalendarEvent.EntityType.Thought)
					.Select(ce => ce.SourceId.Value));
		}

		/// <summary>
		/// Every report query passes the optional thought-id set from
		/// ThoughtsWithEventsInRangeIfNeeded as its last argument, built from the same time range.
		/// </summary>
		public ReportResultResponse GetThoughtsByFilter(
			Guid reportId, List<Guid> selectedTypes, List<Guid> tags, List<Guid> excludeTags,
			DateTime startModTime, DateTime endModTime, ReportTimeFilterType timeFilterType,
			int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter)
		{
			return BrainLogicConnector
				.GetThoughtsByFilter(
					Brain.Id, reportId, selectedTypes, tags, excludeTags,
					startModTime, endModTime, timeFilterType, maxResult,
					sorting, reportThoughtAccessType, searchFilter,
					ThoughtsWithEventsInRangeIfNeeded(startModTime, endModTime, timeFilterType));
		}

		/// <summary>
		/// Same pattern as GetThoughtsByFilter, without the type and tag filter lists.
		/// </summary>
		public ReportResultResponse GetThoughtTypesByFilter(Guid reportId,
			DateTime startModTime, DateTime endModTime, ReportTimeFilterType timeFilterType,
			int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter)
		{
			return BrainLogicConnector
				.GetThoughtTypesByFilter(
					Brain.Id, reportId, startModTime, endModTime, timeFilterType, maxResult,
					sorting, reportThoughtAccessType, searchFilter,
					ThoughtsWithEventsInRangeIfNeeded(startModTime, endModTime, timeFilterType));
		}

		public ReportResultResponse GetThoughtTagsByFilter(Guid reportId,
			DateTime startModTime, DateTime endModTime, ReportTimeFilterType timeFilterType,
			int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter)
		{
			return BrainLogicConnector
				.GetThoughtTagsByFilter(
					Brain.Id, reportId, startModTime, endModTime, timeFilterType, maxResult,
					sorting, reportThoughtAccessType, searchFilter,
					ThoughtsWithEventsInRangeIfNeeded(startModTime, endModTime, timeFilterType));
		}

		/// <summary>
		/// Forgotten-thought report. Its filters and the calendar-event set are passed exactly as
		/// in the other report queries.
		/// </summary>
		public ReportResultResponse GetForgottenThoughtsByFilter(Guid reportId,
			DateTime startModTime, DateTime endModTime, ReportTimeFilterType timeFilterType,
			int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter)
		{
			return BrainLogicConnector
				.GetForgottenThoughtsByFilter(
					Brain.Id, reportId, startModTime, endModTime, timeFilterType, maxResult,
					sorting, reportThoughtAccessType, searchFilter,
					ThoughtsWithEventsInRangeIfNeeded(startModTime, endModTime, timeFilterType));
		}

		/// <summary>
		/// Adds the attachment filter, query text and minLength to the common report arguments.
		/// </summary>
		public ReportResultResponse GetThoughtsByAttachments(Guid reportId, AttachmentFilterType attachmentsFilter,
			string query, int minLength, DateTime startModTime, DateTime endModTime, ReportTimeFilterType timeFilterType,
			int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter)
		{
			return BrainLogicConnector
				.GetThoughtsByAttachments(
					Brain.Id, reportId, attachmentsFilter, query, minLength, startModTime, endModTime, timeFilterType,
					maxResult, sorting, reportThoughtAccessType, searchFilter,
					ThoughtsWithEventsInRangeIfNeeded(startModTime, endModTime, timeFilterType));
		}
	}
}
