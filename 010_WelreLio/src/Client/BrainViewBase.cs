/*
 * Forwards thought, relation, attachment and image requests to `_xxxx__x________xx___`, passing
 * either `____x____x_xx_xx_x_xxx__` or the Connection of `_x_x_xxx_x__xxxx__x____` as the first
 * argument. Most date-filtered list queries first turn a Calendar date filter into a set of
 * thought ids taken from calendar events, and pass that set along. Two display flags, for
 * forgotten and for private thoughts, are saved through SaveBrainSettings. After either flag
 * changes, EnsureVisibleThought moves the view off a thought that the new filter hides, taking the
 * newest visible history entry and falling back to the home thought.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.Client
{
	public abstract partial class BrainViewBase
	{
		public WelreLio.Core.Responses.ListResponse<WelreLio.Core.Model.ThoughtRelation.Summary> GetRelations(System.Guid otherThoughtId, WelreLio.Core.Responses.RelationKind kind, bool includeHidden = false)
		{
			// The lookup runs while events on `__xxxx_xxx_x_x__xxx_xxxx` are suspended; disposing
			// the using block resumes them even if the call throws. Relations are asked between
			// the plex view's SelectedThought and otherThoughtId, so a thought must be selected.
			using (this.__xxxx_xxx_x_x__xxx_xxxx.SuspendEvents(null))
			{
				return this._xxxx__x________xx___.GetRelations(this.____x____x_xx_xx_x_xxx__, this._plexView.SelectedThought.Id, otherThoughtId, kind, includeHidden);
			}
		}
		public WelreLio.Core.Responses.ListResponse<WelreLio.Core.Model.ThoughtRelation.Summary> GetRelationsForThoughts(System.Collections.Generic.List<System.Guid> thoughtIds, bool includeHidden)
		{
			return this._xxxx__x________xx___.GetRelationsForThoughts(this.____x____x_xx_xx_x_xxx__, thoughtIds, includeHidden);
		}
		public WelreLio.Core.Responses.ThoughtInfoResponse GetThoughtInfo(System.Guid thoughtId)
		{
			return this._xxxx__x________xx___.GetThoughtInfo(this.____x____x_xx_xx_x_xxx__, thoughtId);
		}
		/// <summary>
		/// Returns null for any filter but Calendar, and callers pass that null straight on. For
		/// Calendar it loads events between from and to, keeps only those whose source is a
		/// thought, and collects their SourceId values, so duplicates collapse. SourceId.Value
		/// throws if a thought-sourced event has no SourceId.
		/// </summary>
		private System.Collections.Generic.HashSet<System.Guid> GetCalendarThoughtIds(System.DateTime from, System.DateTime to, WelreLio.Core.Model.DateFilterKind dateFilter)
		{
			if (dateFilter != WelreLio.Core.Model.DateFilterKind.Calendar)
			{
				return null;
			}
			return new System.Collections.Generic.HashSet<System.Guid>(System.Linq.Enumerable.Select<WelreLio.Core.Model.CalendarEvent, System.Guid>(System.Linq.Enumerable.Where<WelreLio.Core.Model.CalendarEvent>(this.GetCalendar(from, to, false).CalendarEvents, (WelreLio.Core.Model.CalendarEvent calendarEvent) => calendarEvent.SourceType == WelreLio.Core.Model.CalendarEvent.EventSource.Thought), (WelreLio.Core.Model.CalendarEvent calendarEvent) => calendarEvent.SourceId.Value));
		}
		/// <summary>
		/// This and the list queries below share one pattern: the arguments go through unchanged,
		/// and the calendar id set from GetCalendarThoughtIds is added last, so it is null unless
		/// dateFilter is Calendar.
		/// </summary>
		public WelreLio.Core.Responses.ThoughtListResponse GetFilteredThoughts(System.Guid thoughtId, System.Collections.Generic.List<System.Guid> typeIds, System.Collections.Generic.List<System.Guid> tagIds, System.Collections.Generic.List<System.Guid> excludedTagIds, System.DateTime from, System.DateTime to, WelreLio.Core.Model.DateFilterKind dateFilter, int maxCount, WelreLio.Core.Model.ThoughtSortField sortField, WelreLio.Core.Model.SortDirection sortDirection, string searchText)
		{
			return this._xxxx__x________xx___.GetFilteredThoughts(this._x_x_xxx_x__xxxx__x____.Connection, thoughtId, typeIds, tagIds, excludedTagIds, from, to, dateFilter, maxCount, sortField, sortDirection, searchText, this.GetCalendarThoughtIds(from, to, dateFilter));
		}
		public WelreLio.Core.Responses.ThoughtListResponse GetThoughtsOfType(System.Guid typeId, System.DateTime from, System.DateTime to, WelreLio.Core.Model.DateFilterKind dateFilter, int maxCount, WelreLio.Core.Model.ThoughtSortField sortField, WelreLio.Core.Model.SortDirection sortDirection, string searchText)
		{
			return this._xxxx__x________xx___.GetThoughtsOfType(this._x_x_xxx_x__xxxx__x____.Connection, typeId, from, to, dateFilter, maxCount, sortField, sortDirection, searchText, this.GetCalendarThoughtIds(from, to, dateFilter));
		}
		public WelreLio.Core.Responses.ThoughtListResponse GetThoughtsWithTag(System.Guid tagId, System.DateTime from, System.DateTime to, WelreLio.Core.Model.DateFilterKind dateFilter, int maxCount, WelreLio.Core.Model.ThoughtSortField sortField, WelreLio.Core.Model.SortDirection sortDirection, string searchText)
		{
			return this._xxxx__x________xx___.GetThoughtsWithTag(this._x_x_xxx_x__xxxx__x____.Connection, tagId, from, to, dateFilter, maxCount, sortField, sortDirection, searchText, this.GetCalendarThoughtIds(from, to, dateFilter));
		}
		public WelreLio.Core.Responses.ThoughtListResponse GetThoughtsOfLinkType(System.Guid linkTypeId, System.DateTime from, System.DateTime to, WelreLio.Core.Model.DateFilterKind dateFilter, int maxCount, WelreLio.Core.Model.ThoughtSortField sortField, WelreLio.Core.Model.SortDirection sortDirection, string searchText)
		{
			return this._xxxx__x________xx___.GetThoughtsOfLinkType(this._x_x_xxx_x__xxxx__x____.Connection, linkTypeId, from, to, dateFilter, maxCount, sortField, sortDirection, searchText, this.GetCalendarThoughtIds(from, to, dateFilter));
		}
		public WelreLio.Core.Responses.ThoughtListResponse GetThoughtsByField(System.Guid thoughtId, WelreLio.Core.Model.ThoughtField field, string fieldValue, int fieldOption, System.DateTime from, System.DateTime to, WelreLio.Core.Model.DateFilterKind dateFilter, int maxCount, WelreLio.Core.Model.ThoughtSortField sortField, WelreLio.Core.Model.SortDirection sortDirection, string searchText)
		{
			return this._xxxx__x________xx___.GetThoughtsByField(this._x_x_xxx_x__xxxx__x____.Connection, thoughtId, field, fieldValue, fieldOption, from, to, dateFilter, maxCount, sortField, sortDirection, searchText, this.GetCalendarThoughtIds(from, to, dateFilter));
		}
		public WelreLio.Core.Responses.ThoughtListResponse GetDescendants(System.Guid thoughtId, System.DateTime from, System.DateTime to, WelreLio.Core.Model.DateFilterKind dateFilter, int maxCount, WelreLio.Core.Model.ThoughtSortField sortField, WelreLio.Core.Model.SortDirection sortDirection, string searchText)
		{
			return this._xxxx__x________xx___.GetDescendants(this._x_x_xxx_x__xxxx__x____.Connection, thoughtId, from, to, dateFilter, maxCount, sortField, sortDirection, searchText, this.GetCalendarThoughtIds(from, to, dateFilter));
		}
		/// <summary>
		/// No date range or filter is taken here, so no calendar id set is built.
		/// </summary>
		public WelreLio.Core.Responses.ThoughtListResponse GetNeighbors(System.Guid thoughtId, int distance, WelreLio.Core.Model.ThoughtSortField sortField, WelreLio.Core.Model.SortDirection sortDirection, string searchText)
		{
			return this._xxxx__x________xx___.GetNeighbors(this._x_x_xxx_x__xxxx__x____.Connection, thoughtId, distance, sortField, sortDirection, searchText);
		}
		public WelreLio.Core.Responses.ThoughtListResponse GetThoughtsCreatedBy(System.Guid creatorId, System.DateTime from, System.DateTime to, WelreLio.Core.Model.DateFilterKind dateFilter, int maxCount, WelreLio.Core.Model.ThoughtSortField sortField, WelreLio.Core.Model.SortDirection sortDirection, string searchText)
		{
			return this._xxxx__x________xx___.GetThoughtsCreatedBy(this._x_x_xxx_x__xxxx__x____.Connection, creatorId, from, to, dateFilter, maxCount, sortField, sortDirection, searchText);
		}
		public WelreLio.Core.Responses.ThoughtsResponse GetThoughtPage(System.Guid thoughtId, int pageIndex, int pageSize)
		{
			// Works in two steps: the backend returns only the ids for the requested page, and
			// LoadThoughts then turns those ids into full thoughts.
			WelreLio.Core.Responses.ThoughtIdsResponse page = this._xxxx__x________xx___.GetThoughtIdPage(thoughtId, pageIndex, pageSize);
			return this.LoadThoughts(page.ThoughtIds, true);
		}
		public void SetThoughtImage(System.Guid thoughtId, System.IO.Stream imageStream)
		{
			this._xxxx__x________xx___.SaveThoughtImage(this._x_x_xxx_x__xxxx__x____.Connection, thoughtId, imageStream);
		}
		public void SetThoughtImage(System.Guid thoughtId, string imagePath)
		{
			// The file is opened read-only and is disposed before the cache step below, so the
			// stream is closed even if the save throws, and the cache is then left as it was.
			using (System.IO.FileStream stream = System.IO.File.OpenRead(imagePath))
			{
				this._xxxx__x________xx___.SaveThoughtImage(this._x_x_xxx_x__xxxx__x____.Connection, thoughtId, stream);
			}
			// Clears cached images under the key that `___x_x_xx_xx____xx____` gives for
			// thoughtId, so a later read sees the new image.
			this.InvalidateImageCache(this.___x_x_xx_xx____xx____(thoughtId));
		}
		public void SetShowForgotten(bool value)
		{
			// An unchanged value returns early, which skips saving the settings and the visibility
			// check.
			if (this._showForgotten == value)
			{
				return;
			}
			this._showForgotten = value;
			// The new value is saved before EnsureVisibleThought runs, so the saved settings
			// already match the filter that decides what stays visible.
			this.__xx___xxxxxx__xxx__x_x.SaveBrainSettings(this._x_x_xxx_x__xxxx__x____);
			this.EnsureVisibleThought();
		}
		public void SetHidePrivate(bool value)
		{
			if (this._hidePrivate == value)
			{
				return;
			}
			this._hidePrivate = value;
			this.__xx___xxxxxx__xxx__x_x.SaveBrainSettings(this._x_x_xxx_x__xxxx__x____);
			this.EnsureVisibleThought();
			// A notice is shown only when hiding is switched on, not when it is switched off. Its
			// text comes from Localization keyed by the Unscramble result, and it goes to
			// _notificationTarget through `__xxxx_x__xx_x__xx__x___`.
			if (this._hidePrivate)
			{
				WelreLio.Core.Notification notification = WelreLio.Core.Notification.Create(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(this.Unscramble("\u0084µ¤\u00AD\u0084\u008B\u0096ÔR{ya\u007FQIgR.=(>)\u0017#\u001B\u001Däâà", "QEfÌ\u0002ùÆ"), 0, false), this._notificationTarget, WelreLio.Core.Notification.NotificationStyle.Information, WelreLio.Core.NotificationPriority.Normal);
				this.__xxxx_x__xx_x__xx__x___.Show(notification);
			}
		}
		private void EnsureVisibleThought()
		{
			// flag means that nothing needs to move and the current thought only has to be
			// reloaded and redrawn. flag2 means the thought held in `__xx_x____x_x_xxx__x__` is
			// itself hidden. flag3 means some shown thought must be replaced: either that one or,
			// in Split view mode, the plex view's selected thought.
			bool flag = false;
			// When forgotten thoughts are shown and private thoughts are not hidden, no filter is
			// active, so no thought can be hidden.
			if (this._showForgotten && !this._hidePrivate)
			{
				flag = true;
			}
			else
			{
				System.Guid? guid = default(System.Guid?);
				WelreLio.Core.Model.Thought visibleThought = null;
				bool flag2 = false;
				bool flag3 = false;
				if (!this._showForgotten)
				{
					// The null-conditional compared with true counts a null thought or a missing
					// date as not hidden.
					flag2 |= this.__xx_x____x_x_xxx__x__?.ForgottenDateTime.HasValue == true;
					flag3 = (flag2 || (this._plexView.Settings.ViewMode == WelreLio.Client.Views.ViewMode.Split && this._plexView.SelectedThought?.ForgottenDateTime.HasValue == true));
				}
				if (this._hidePrivate)
				{
					// Using |= keeps a result from the forgotten check, so either reason is enough
					// to move.
					flag2 |= (this.__xx_x____x_x_xxx__x__?.ACType == WelreLio.Core.Model.AccessControlType.Private);
					flag3 |= (flag2 || (this._plexView.Settings.ViewMode == WelreLio.Client.Views.ViewMode.Split && this._plexView.SelectedThought?.ACType == WelreLio.Core.Model.AccessControlType.Private));
				}
				if (flag3)
				{
					// History is searched in order, and the first entry whose thought passes both
					// filters wins. Example: history [A, B, C] with A forgotten and _showForgotten
					// false; A is filtered out of list2, B matches at i = 1, and guid becomes the
					// id at history index 1.
					System.Collections.Generic.List<System.Guid> list = this._history.GetThoughtIds();
					System.Collections.Generic.List<WelreLio.Core.Model.Thought> list2 = System.Linq.Enumerable.ToList<WelreLio.Core.Model.Thought>(System.Linq.Enumerable.Where<WelreLio.Core.Model.Thought>((System.Collections.Generic.IEnumerable<WelreLio.Core.Model.Thought>)this.LoadThoughts(list, true).Thoughts, (WelreLio.Core.Model.Thought thought) => (this._showForgotten || !thought.ForgottenDateTime.HasValue) && (!this._hidePrivate || !(thought.ACType == WelreLio.Core.Model.AccessControlType.Private))));
					for (int i = 0; i < list.Count; i++)
					{
						visibleThought = System.Linq.Enumerable.FirstOrDefault<WelreLio.Core.Model.Thought>(list2, (WelreLio.Core.Model.Thought thought) => thought.Id == list[i]);
						if (visibleThought != null)
						{
							guid = new System.Guid?(this._history.GetThoughtIdAt(i).Value);
							break;
						}
					}
					// If no history entry is visible, the home thought is used. It is loaded
					// without the filter check, so it is chosen even if hidden.
					if (guid == null)
					{
						guid = new System.Guid?(this._x_x_xxx_x__xxxx__x____.HomeThoughtId);
						visibleThought = System.Linq.Enumerable.FirstOrDefault<WelreLio.Core.Model.Thought>((System.Collections.Generic.IEnumerable<WelreLio.Core.Model.Thought>)this.LoadThoughts(new System.Collections.Generic.List<System.Guid> { guid.Value }, true).Thoughts);
					}
				}
				if (guid != null)
				{
					// A hidden thought in `__xx_x____x_x_xxx__x__` is replaced by activating the
					// chosen id. Otherwise only the Split view's selection was hidden, so just the
					// plex view selection changes.
					if (flag2)
					{
						this.ActivateThought(guid.Value, true, null);
					}
					else
					{
						this._plexView.SelectThought(visibleThought);
					}
				}
				else
				{
					// guid stays null only when flag3 was false, meaning nothing shown is hidden,
					// so the code falls through to a plain reload.
					flag = true;
				}
			}
			// Reloading and refreshing lets the current view pick up the new filter without a
			// change of thought; nothing is done when no thought is held.
			if (flag && this.__xx_x____x_x_xxx__x__ != null)
			{
				this.ReloadThought(this.__xx_x____x_x_xxx__x__.Id, true, false);
				this._plexView.Refresh();
			}
		}
		public WelreLio.Core.Responses.AttachmentListResponse GetAttachmentsByName(string name, System.Guid thoughtId)
		{
			// The backend call takes thoughtId before name, the reverse of this method's parameter
			// order.
			return this._xxxx__x________xx___.GetAttachmentsByName(this._x_x_xxx_x__xxxx__x____.Connection, thoughtId, name);
		}
		public WelreLio.Core.Responses.AttachmentListResponse GetAttachmentsOfKind(System.Guid thoughtId, System.Nullable<WelreLio.Sys.AttachmentKind> kind)
		{
			// A null kind is passed through unchanged to the backend.
			return this._xxxx__x________xx___.GetAttachmentsOfKind(this._x_x_xxx_x__xxxx__x____.Connection, thoughtId, kind);
		}
		public WelreLio.Core.Responses.AttachmentListResponse GetAttachmentsAtIndex(int index, System.Guid thoughtId)
		{
			// As with GetAttachmentsByName, thoughtId is passed before index, the reverse of this
			// method's parameter order.
			return this._xxxx__x________xx___.GetAttachmentsAtIndex(this._x_x_xxx_x__xxxx__x____.Connection, thoughtId, index);
		}
	}
}
