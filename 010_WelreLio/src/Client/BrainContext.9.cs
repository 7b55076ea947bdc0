using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Client.AttachmentCreation;
using WelreLio.Client.Connectors;
using WelreLio.Client.Plex;
using WelreLio.Client.Repository;
using WelreLio.Client.Utilities;
using WelreLio.Core;
using WelreLio.Core.Framework;
using WelreLio.Core.HistoryTracking;
using WelreLio.Core.Interfaces;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.OperationStack;
using WelreLio.Core.Request;
using WelreLio.Core.Response;
using WelreLio.Core.Resyncing;
using WelreLio.Core.Utilities.Collections;
using WelreLio.Core.Validation;
using WelreLio.Graphics;
using WelreLio.Logic.Merging;
using WelreLio.LogicUtilities;
using WelreLio.Queuing;
using WelreLio.Sys.Logging;

namespace WelreLio.Client {
	public partial class BrainContext {

		///<summary>
		///Retrieves a thought list of Thoughts that have no parents.
		///</summary>
		///<param name="startModTime">for TimeSpecific queries, the beginning of the window for looking at thoughts </param>
		///<param name="endModTime">for TimeSpecific queries, the end of the window for looking at thoughts </param>
		///<param name="timeFilterType">Controls whether length of the window is established by delta from startModTime or from from endModTime</param>
		///<param name="maxResult">max no of thoughts in result. a maxResult of 0 returns all results </param>
		///<param name="sorting">ReportSortOrder value to so the results are sorted by </param>
		///<param name="reportThoughtAccessType">ReportThoughtAccessType value used for filtering results based on accesstype </param>
		///<param name="searchFilter">Results will only include thoughts that contain this text in their name </param>
		///<returns>a thought list of homeless thoughts</returns>
		public ReportResultResponse GetParentlessThoughtsByFilter(
			Guid reportId,
			DateTime startModTime,
			DateTime endModTime,
			ReportTimeFilterType timeFilterType,
			int maxResult,
			ReportSortOrder sorting,
			ReportThoughtAccessType reportThoughtAccessType,
			string searchFilter)
		{
			// If the resulting list is time-specific, we need to make sure our BrainGraph contains any
			// events that occur within the time window so that we can apply the filter
			// correctly by checking thought.HasMatchingEvents(startTime, endTime)
			return BrainLogicConnector.GetParentlessThoughtsByFilter(Brain.Id, reportId, startModTime, endModTime, timeFilterType, maxResult, sorting, reportThoughtAccessType, searchFilter, ThoughtsWithEventsInRangeIfNeeded(startModTime, endModTime, timeFilterType));
		}

		///<summary>
		///Retrieves a thought list of Thoughts that have duplicate names.
		///</summary>
		///<param name="maxResult">max no of thoughts in result. a maxResult of 0 returns all results </param>
		///<param name="sorting">ReportSortOrder value to so the results are sorted by </param>
		///<param name="reportThoughtAccessType">ReportThoughtAccessType value used for filtering results based on accesstype </param>
		///<param name="searchFilter">Results will only include thoughts that contain this text in their name </param>
		///<returns>a thought list of thoughts with duplicate names</returns>
		public ReportResultResponse GetDuplicateNameThoughtsByFilter(
			Guid reportId,
			int maxResult,
			ReportSortOrder sorting,
			ReportThoughtAccessType reportThoughtAccessType,
			string searchFilter)
		{
			return BrainLogicConnector.GetDuplicateNameThoughtsByFilter(Brain.Id, reportId, maxResult, sorting, reportThoughtAccessType, searchFilter);
		}

		///<summary>
		///Retrieves a thought list of Thoughts that have no connections and no parents.
		///</summary>
		///<param name="startModTime">for TimeSpecific queries, the beginning of the window for looking at thoughts</param>
		///<param name="endModTime">for TimeSpecific queries, the end of the window for looking at thoughts</param>
		///<param name="timeFilterType">Controls whether length of the window is established by delta from startModTime or from from endModTime</param>
		///<param name="maxResult">max no of thoughts in result. a maxResult of 0 returns all results </param>
		///<param name="sorting">ReportSortOrder value to so the results are sorted by </param>
		///<param name="reportThoughtAccessType">ReportThoughtAccessType value used for filtering results based on accesstype </param>
		///<param name="searchFilter">Results will only include thoughts that contain this text in their name </param>
		///<returns>a thought list of orphan thoughts</returns>
		public ReportResultResponse GetOrphanThoughtsByFilter(
			Guid reportId,
			DateTime startModTime,
			DateTime endModTime,
			ReportTimeFilterType timeFilterType,
			int maxResult,
			ReportSortOrder sorting,
			ReportThoughtAccessType reportThoughtAccessType,
			string searchFilter)
		{
			return BrainLogicConnector.GetOrphanThoughtsByFilter(Brain.Id, reportId, startModTime,
				endModTime, timeFilterType, maxResult, sorting, reportThoughtAccessType, searchFilter);
		}


		/// <summary>
		/// The connector returns ids only for this slice of the list. GetThoughts then loads the
		/// thought objects for those ids.
		/// </summary>
		public ThoughtListResponse GetThoughtListRange(Guid listId, int startIndex, int count) {
			var idListResponse = BrainLogicConnector.GetThoughtListRange(listId, startIndex, count);
			return GetThoughts(idListResponse.IdSubset, true);
		}

		public void SetThoughtIcon(Guid thoughtId, string filePath){
			using (var iconFileSrc = File.OpenRead(filePath)) {
				BrainLogicConnector.ChangeThoughtIcon(Brain.Id, thoughtId, iconFileSrc);
			}

			// Icon data goes to the connector first, then the cached image for the resolved icon
			// path is dropped, so a stale icon is not drawn from the cache.
			var iconFilePath = BrainGraph.BrainFilePathResolver.ResolveThoughtIconFilePath(thoughtId);
			RemoveImageFromCache(iconFilePath);
		}

		public void SetIncludeForgottenThoughts(bool value){
			if( IncludeForgottenThoughts == value ){
				return;
			}

			IncludeForgottenThoughts = value;

			// The cached graph is flushed before the focus check, so later reads are fetched under
			// the new visibility setting.
			brainDataManager.FlushBrainGraph(Brain);

			CheckIfFocusedThoughtWillBeHidden();
		}

		/// <summary>
		/// checks to see if the active thought has been hidden as a result of changing
		/// the show forgotten and show private thoughts settings, and changes the
		/// active thought if needed
		/// </summary>
		public void CheckIfFocusedThoughtWillBeHidden(){
			// Set when neither forgotten nor private thoughts are hidden, so the graph is still
			// rebuilt and the view refreshed even though no focus change can come from these
			// settings.
			bool needToRefreshMindmap = false;

			if(IncludeForgottenThoughts && !ShouldHidePrivateThoughts){
				//if shouldn't hide neiter type of thought, then the active thought can't be hidden by this function
				needToRefreshMindmap = true;
				
			}

			Guid? newFocusThoughtId = null;
			Thought newFocusThought = null;
			bool shouldActivateNewThought = false;
			bool isCurrThoughtHidden = false;
			bool isFocusedThoughtHidden = false;

			// isCurrThoughtHidden tracks the active thought, isFocusedThoughtHidden also covers
			// the focused thought in Mindmap view. If the active thought is hidden, the focus
			// counts as hidden too.
			if(!IncludeForgottenThoughts){
				isCurrThoughtHidden |= (ActiveThought.ForgottenDateTime != null);
				isFocusedThoughtHidden |= isCurrThoughtHidden || (this.Plex.UserState.ViewMode == ViewModeType.Mindmap
					&& this.Plex.FocusedThought.ForgottenDateTime != null);
				}

			if (ShouldHidePrivateThoughts) {
				isCurrThoughtHidden |= (ActiveThought.ACType == (char)AccessTypeSmall.PERSONAL);
				isFocusedThoughtHidden |= isCurrThoughtHidden || (this.Plex.UserState.ViewMode == ViewModeType.Mindmap
					&& this.Plex.FocusedThought.ACType == (char)AccessTypeSmall.PERSONAL);
			}

			// Walks the past thought list in order and takes the first entry that is still visible
			// under both settings, so the most recent visible entry becomes the new focus.
			if (isFocusedThoughtHidden) {

				List<Guid> pastThoughtIds = InstancePtl.AsList();
				List<Thought> currentThoughts = GetThoughts(pastThoughtIds, true).Thoughts
					.Where(t => ((IncludeForgottenThoughts || t.ForgottenDateTime == null) &&
					(!ShouldHidePrivateThoughts || t.ACType != (char)AccessTypeSmall.PERSONAL)))
					.ToList();

				for (int i = 0; i < pastThoughtIds.Count; i++) {
					newFocusThought = currentThoughts.FirstOrDefault(t => t.Id == pastThoughtIds[i]);

					if (newFocusThought != null) {
						// The id is read back from InstancePtl at the same index i that matched in
						// pastThoughtIds, which relies on AsList keeping the list's order.
						newFocusThoughtId = InstancePtl.ThoughtIdAtIndex(i).Value;
						break;
					}
				}

				//if we coudn't find anythng in the past though list that could be the ober focus,
				//then just choose the home thought.
				if (newFocusThoughtId == null) {
					// When the home thought is chosen, newFocusThought stays null, since it was
					// only assigned inside the loop.
					newFocusThoughtId = Brain.HomeThoughtId;
				}
			}

			if (newFocusThoughtId !=null) {

				// A hidden active thought needs a full activation. If only the focused item is
				// hidden, moving the focus is enough and the active thought stays.
				if (isCurrThoughtHidden) {
					ActivateThought(newFocusThoughtId.Value, true);
				} else {
					Plex.SetFocusedItem(newFocusThought);
				}
			} else {
				// No replacement focus was needed, so only a refresh is done, and only when there
				// is an active thought to rebuild the graph around.
				needToRefreshMindmap = true;
			}

			if (needToRefreshMindmap && ActiveThought != null) {
				GetThoughtGraph(ActiveThought.Id, true, false);
				Plex.Refresh();
			}
		}

		public void SetHidePrivateThoughts(bool value){
			if(ShouldHidePrivateThoughts == value){
				return;
			}

			ShouldHidePrivateThoughts = value;

			// Same order as SetIncludeForgottenThoughts: flush the graph, then move the focus off
			// any thought that has just become hidden.
			brainDataManager.FlushBrainGraph(Brain);

			CheckIfFocusedThoughtWillBeHidden();

			// The notification is shown only when private thoughts become hidden, not when they
			// are shown again.
			if (ShouldHidePrivateThoughts) {
				var notification = Notification.CreateBrainContextNotification(
					Localization.GetText("Message.PrivateThoughtsHidden"),
					this.ContextId, 
					Notification.DurationType.HigherPriority,
					NotificationProgressIndicator.None);
					notificationManager.BroadcastNotification(notification);
			}
		}

		public LinkResponse SetLinkName(string name, Guid linkId) {
			return BrainLogicConnector.SetLinkName(Brain.Id, linkId, name);
		}

		public LinkResponse SetLinkColor(Guid linkId, Color? color) {
			return BrainLogicConnector.SetLinkColor(Brain.Id, linkId, color);
		}

		public LinkResponse SetLinkThickness(int thick, Guid linkId) {
			return BrainLogicConnector.SetLinkThickness(Brain.Id, linkId, thick);
		}

		public LinkResponse SetLinkDirectionValue(int dirVal, Guid linkId) {
			return BrainLogicConnector.SetLinkDirValue(Brain.Id, linkId, dirVal);
		}

		public LinkResponse SetLinkType(Guid linkId, Guid typeId) {
			return BrainLogicConnector.SetLinkType(Brain.Id, linkId, typeId);
		}

		public LinkResponse CreateLinkType(string typeName) {
			return BrainLogicConnector.CreateLinkType(Brain.Id, typeName);
		}

		public LinkResponse MoveLink(Guid brainId, Guid linkId,
									 Guid thoughtA, Guid thoughtB, LinkRelation relation) {
			return BrainLogicConnector.MoveLink(
				brainId, linkId, thoughtA, thoughtB, relation );
		}

		public BasicResponse SetPinOrder( Guid brainId, List<Guid> sortedPinIds ) {
			return BrainLogicConnector.SetPinOrder( brainId, sortedPinIds );
		}

		public BasicResponse RememberThought(Guid thoughtId) {
			return BrainLogicConnector.RememberThoughts(Brain.Id, new List<Guid> { thoughtId });
		}

		public BasicResponse RememberThoughts(List<Guid> thoughtIds) {
			return BrainLogicConnector.RememberThoughts(Brain.Id, thoughtIds);
		}

		public GenericResponse<List<Guid>> CreateOrModifyLink(Guid sourceThought, Guid targetThought,
										LinkRelation relation) {
			return BrainLogicConnector.CreateOrMoveLinks(Brain.Id, new List<Guid> { sourceThought }, targetThought, relation);
		}

		public GenericResponse<List<Guid>> CreateOrModifyLinks( List<Guid> sourceThoughts, Guid targetThought,
										LinkRelation relation) {
			return BrainLogicConnector.CreateOrMoveLinks(Brain.Id, sourceThoughts, targetThought, relation);
		}

		public bool CanEditBrain() {
			return Brain.AccessContext.CanWrite;
		}

		public bool CanAdminBrain() {
			return Brain.AccessContext.AccessType == AccessType.MODERATOR;
		}

		public bool CanEditActiveThought() {
			return CanEditEntity(EntityType.Thought, ActiveThought.Id);
		}

		public bool CanEditEntity(EntityType entityType, Guid entityId) {
			if (entityType == EntityType.Link) {
				var response = GetLink(entityId);
				if (!response.IsSuccess()) {
					logger.Warn(LogMessage.Create("CanEditEntity cannot retrieve link {0}", entityId));
					return false;
				}
				// A link is editable only if both of its end thoughts are editable. If the link
				// cannot be loaded, the answer is false and a warning is logged.
				return CanEditThought(response.Link.ThoughtIdA) && CanEditThought(response.Link.ThoughtIdB);
			} else if (entityType == EntityType.Thought) {
				return CanEditThought(entityId);
			}
			// Entity types other than Link and Thought are rejected with an exception rather than
			// answered false.
			throw new InvalidOperationException("Cannot determine editability of entity type: " + entityType);
		}

		/// <summary>
		/// thoughtId is not used here, so every thought gets the same answer as welrelio-wide write
		/// right.
		/// </summary>
		private bool CanEditThought(Guid thoughtId) {
			return Brain.AccessContext.CanWrite;
		}

		public bool VerifyAccessToThought(Guid thoughtId) {
			if (!CanEditEntity(EntityType.Thought, thoughtId)) {
				notificationManager.RaiseAlert(Localization.GetText("Dialog.AccessDenied.Title"), Localization.GetText("Dialog.AccessDenied.CurrentThought"));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Checks for Read-only permissions on any selected thoughts, and any selections
		/// are toggled off.  A Notification message is showed as well, unless the
		/// 'silent' flag is true.
		/// No changes are made if the user cancels the response.
		/// 
		/// silent - if true, this function never informs the user of any permission problems,
		///			and the user is never asked any questions.  Instead this returns true
		///			if ALL the thoughts can be edited.
		///		
		///			This parameter lets calling code either check the permissions itself
		///			and use this Context to either Raise an Alert, or Prompt the user
		///			for more info.  Each has there pros and cons.
		/// 
		/// returns true if there were no problems encountered.
		/// </summary>
		public bool VerifyAccessToSelectedThoughts(bool silent){
			var thoughtsRemoved = new List<Guid>();
			foreach (var id in Plex.SelectedThoughtIds) {
				if (!CanEditEntity(EntityType.Thought, id)) {
					thoughtsRemoved.Add(id);
				}
			}

			if(!silent){
				// In the prompting path, the OK button deselects the read-only thoughts. Both OK
				// and Cancel still return false, because the selection as it was could not be
				// fully edited.
				if(thoughtsRemoved.Count ==0){
					// Reached only when some, but not all, selected thoughts are read-only.
					return true;
				}else if(thoughtsRemoved.Count < Plex.SelectedThoughtIds.Count){
					//some thoughts were removed from selection because they can't be edited
					var result = notificationManager.RaiseAlertForResult(Localization.GetText("Dialog.AccessDenied.Title"),
					                  Localization.GetText("Dialog.AccessDenied.SomeSelectedThoughts"),
					                  new String[] { Localization.GetText("Button.OK"), Localization.GetText("Button.Cancel") });

					if(result == Localization.GetText("Button.OK")){
						Plex.ToggleThoughts(thoughtsRemoved,true,true);
					}
					return false;
				}else{
					//all thoughts were removed from selection because user doesn't have edit access
					notificationManager.RaiseAlert(Localization.GetText("Dialog.AccessDenied.Title"),
						Localization.GetText("Dialog.AccessDenied.AllSelectedThoughts"));
					return false;
				}
			}else{
				//user doesn't want to see notification or prompt
				if(thoughtsRemoved.Count ==0){
					return true;
				}else{
					//some thoughts were removed from selection because they can't be edited
					return false;
				}
			}

		}

		public CalendarEventResponse GetCalendarEvent(Guid eventId) {
			CalendarEvent calevent = null;
			// The cache is checked first. A server result is added to the cache only on success
			// with a non-null event.
			calevent = this.BrainGraph.CalendarEventCache.GetCalendarEvent(eventId);
			if (calevent != null) {
				return CalendarEventResponse.CreateSuccess(calevent);
			}

			CalendarEventResponse response = BrainLogicConnector.GetCalendarEvent(BrainId, eventId);
			
			//update the cache with this new calevent

			if (response.IsSuccess() && response.CalendarEvent!=null) {
				this.BrainGraph.CalendarEventCache.Add(response.CalendarEvent);
			}

			return response;
		}

		public CalendarEvent GetBaseCalendarEvent(CalendarEvent calEvent){

			// Valid only for events with a RecurringEventId. Value throws on a non-recurring
			// event.
			var response = GetCalendarEvent(calEvent.RecurringEventId.Value);

			return response.CalendarEvent;
		}

		public CalendarEventListResponse GetCalendarEventsFor(Guid sourceId) {
			return BrainLogicConnector.GetCalendarEventsFor(BrainId, sourceId);
		}

		public GenericResponse<List<Guid>> GetRecurringInstancesForCalendarEvent(Guid calendarEventId) {
			return BrainLogicConnector.GetRecurringInstancesForCalendarEvent(BrainId, calendarEventId);
		}

		public CalendarEventListResponse GetRecurringCalendarEvents() {
			return BrainLogicConnector.GetRecurringCalendarEvents(BrainId);
		}

		public CalendarEventListResponse GetCalendarEvents(DateTime startTime, DateTime endTime, bool ignoreMaximumTimeSpan=false) {

			TimeSpan totalTimeSpan = endTime - startTime;

			//if searched time range is larger than 15 months per timeline adapter implementation,
			//don't even try to get server results for this request.
			//this max time span is not exactly 15 months, but 15 mos == 455 days check is close enough
			// (Dec is 31 days), and prevents us from needing to deal with day-of-month calculations
			if ((!ignoreMaximumTimeSpan && totalTimeSpan.TotalDays > 455) || this.BrainGraph == null) {
				var emptyList = new List<CalendarEvent>();
				return CalendarEventListResponse.CreateSuccess(emptyList);
			}

			DateTime? rangeToQueryForStart;
			DateTime? rangeToQueryForEnd;
			// The cache reports the part of the requested range it still lacks. A null start means
			// the whole range is already cached.
			this.BrainGraph.CalendarEventCache.GetRequiredQueryRange(startTime,
				endTime, out rangeToQueryForStart, out rangeToQueryForEnd);

			//if this is the first time any calvevets are being requested since this brain was loaded at startup,
			//request that the server initialize the next-instance of all recurring events, and get those
			//events.
			if (!this.BrainGraph.CalendarEventCache.AreRecurrringEventsInitialized) {
				CalendarEventListResponse recurringEventsResponse = this.Brain.BrainLogicConnector.GetRecurringCalendarEvents(this.Brain.Id);

				if (recurringEventsResponse.IsSuccess()) {
					this.BrainGraph.CalendarEventCache.InitRecurringEvents(recurringEventsResponse.CalendarEvents);
				}
			}

			// The range stored in the cache is the extended one, so the next 30 days past the
			// requested end count as already queried.
			if (rangeToQueryForStart.HasValue) {
				// The endtime needs to be incremented by 30 days for two reasons.
				// 1. When the view adapter calls down a second time, the first range to be queried will be lost.
				// Expanding the range provides buffer time in which we do t have to requery for that range
				// 2. It fixes the case where when you are already at the latest date, you can't click next even
				// if there are future events because the query range thinks it already looked until the then.
				DateTime latestDateForQuery = rangeToQueryForEnd.Value + TimeSpan.FromDays(30);
				CalendarEventListResponse serverResponse = BrainLogicConnector.GetCalendarEvents(BrainId, rangeToQueryForStart.Value, latestDateForQuery);
				if (serverResponse.IsSuccess() && serverResponse.CalendarEvents != null) {
					this.BrainGraph.CalendarEventCache.AddRange(serverResponse.CalendarEvents, rangeToQueryForStart.Value, latestDateForQuery);
				}
			}
			
			// The result always comes from the cache for the exact requested range, even if the
			// server call failed.
			return CalendarEventListResponse.CreateSuccess(this.BrainGraph.CalendarEventCache.GetCalendarEvents(startTime, endTime));
		}

		public CalendarEventListResponse GetCalendarEventsPastDue(DateTime dueAfterTime) {

			// Looks 28 days either side of dueAfterTime (28 * 24 * 60 minutes = 40320 minutes = 28
			// days), which stays well under the 455-day limit.
			CalendarEventListResponse response = GetCalendarEvents(dueAfterTime - TimeSpan.FromMinutes(28 * 24 * 60),
									 dueAfterTime + TimeSpan.FromMinutes(28 * 24 * 60),
									 false);

			if (!response.IsSuccess()) {
				return response;
			}

			// Keeps only events whose reminder time has passed, that are not dismissed, and that
			// are not snoozing.
			response.CalendarEvents = response.CalendarEvents
				.Where(c => IsEventPastDue(c, dueAfterTime) && !IsEventSnoozing(c.Id))
				.ToList();

			return response;
		}

		public bool IsEventSnoozing(Guid id){
			// A snooze lasts until its stored time has passed in local time. Expired entries stay
			// in the dictionary but no longer count.
			return snoozeTimes.ContainsKey(id) && (snoozeTimes[id] > DateTime.Now);
		}

		public bool IsEventPastDue(CalendarEvent c, DateTime dueAfterTime){
			if (c.ReminderMinutes != null) {
				
				// The reminder fires ReminderMinutes before the local start. For example, a 10:00
				// start with 15 reminder minutes is due for any dueAfterTime after 09:45 local.
				// Events with no reminder are never past due.
				if ((c.LocalStartDateTime - TimeSpan.FromMinutes(c.ReminderMinutes.Value)) < dueAfterTime.ToLocalTime()) {
					return !c.IsDismissed;
				}
			}
			return false;
		}
		
		public void SnoozeEventUntil(Guid id, DateTime snoozeUntil){
			// A later snooze for the same event replaces the earlier time.
			if(this.snoozeTimes.ContainsKey(id)){
				this.snoozeTimes[id] = snoozeUntil;
			}else{
				this.snoozeTimes.Add(id, snoozeUntil);
			}
		}

		public CalendarEventResponse CreateCalendarEvent(CalendarEvent calEvent){

			return BrainLogicConnector.CreateCalendarEvent(this.BrainId, calEvent);
		}

		public BasicResponse SaveCalendarEvent(CalendarEvent calEvent,
			CalendarEventUpdateInfo updateData,
			RecurringEventHandling howToHandleRecurrence) {
			// RecurringEventId.Value must be set for virtual events.
			if (calEvent.IsVirtual) {
				//virtual events use the Id of the RecurringEvent, along with the StartTime to
				//uniquely identify an even. Non-virtual events simply use the CalendarEvents Id
				//property
				return BrainLogicConnector.SaveCalendarEvent(this.BrainId, calEvent.RecurringEventId.Value,
					calEvent.LocalStartDateTime, updateData, howToHandleRecurrence);
			} else {
				
				return BrainLogicConnector.SaveCalendarEvent(this.BrainId, calEvent.Id, null,
					updateData, howToHandleRecurrence);
			}
		}

		public GenericResponse<int> DeleteCalendarEvents(
			List<CalendarEvent> calEvents, Action<int> updateProgress) {

			return BrainLogicConnector.DeleteCalendarEvents(this.BrainId, calEvents, updateProgress);
		}

		public void RefreshTimeline(HashSet<Guid> updatedEventIds, HashSet<Guid> deletedEventIds) {

			// Deleted events are removed from the cache first. Each updated event is then fetched
			// again and stored, and an event that fails to load keeps its cached copy.
			this.BrainGraph.CalendarEventCache.RemoveEventFromCache(deletedEventIds);

			foreach (Guid id in updatedEventIds) {
				CalendarEventResponse response = BrainLogicConnector.GetCalendarEvent(BrainId, id);
				if (response.IsSuccess() && response.CalendarEvent != null) {
					this.BrainGraph.CalendarEventCache.UpdateEventInCache(response.CalendarEvent);
				}
			}

			this.Timeline.RefreshVisual();
		}

		public ThoughtClipboardBundle CreateThoughtClipboardBundle(Guid jobId, Guid sourceBrainId) {
			var bundle = new ThoughtClipboardBundle();


			var syncDirPath = coreFilePathResolver.GetSyncMergeDir(jobId);
			var thoughtJsonFilePath = Path.Combine(syncDirPath, "thoughts.json");
			var linkJsonFilePath = Path.Combine(syncDirPath, "links.json");
			var attachmentJsonFilePath = Path.Combine(syncDirPath, "attachments.json");
			
			// We have a somewhat special case here where we're returning clipboard data related
			// to a different brain. This means we'll need to register it with the
			// brain file path resolver factory for our sanity during merging and
			// pasting.
			bundle.SourceAccessContext = new AccessContext(Brain.UserId, clientLogic.GetAccountKey(Brain.UserId), sourceBrainId, sourceBrainId.ToString(), AccessType.MODERATOR, true);


			// All thoughts go into one group. Duplicates are dropped according to Thought's own
			// equality.
			var thoughtSet = new HashSet<Thought>(Core.DataExchange.JsonFileEntityStore.ReadEntities<Thought>(thoughtJsonFilePath));
				bundle.ThoughtGroups.Add(thoughtSet);
				
			foreach (var link in Core.DataExchange.JsonFileEntityStore.ReadEntities<Link>(linkJsonFilePath)) {
				bundle.Links.Add(link);
			}


			foreach (var attach in Core.DataExchange.JsonFileEntityStore.ReadEntities<Attachment>(attachmentJsonFilePath)) {
				bundle.Attachments.Add(attach);
			}

			// The sync merge directory is registered as the file location for the source brain id,
			// so later merging and pasting resolve that brain's files from it.
			brainFilePathResolverFactory.RegisterSpecialBrainDirectory(bundle.SourceAccessContext.BrainId, syncDirPath);

				return bundle;
		}


		/// <summary>
		/// Returns a field instance, or null if not found.
		/// </summary>
		public FieldInstance GetFieldInstance(Guid fieldInstanceId)
		{
			// Item is returned directly, so null means not found.
			return BrainLogicConnector.GetFieldInstance(BrainId, fieldInstanceId).Item;
		}

		/// <summary>
		/// Returns a field instance, or null if not found.
		/// </summary>
		public FieldInstance GetFieldInstanceFromSource(Guid sourceId, Guid fieldDefinitionId)
		{
			return BrainLogicConnector.GetFieldInstanceFromSource(BrainId, sourceId, fieldDefinitionId).Item;
		}

		public void SaveFieldInstance(FieldInstance fieldInstance)
		{
			BrainLogicConnector.SaveFieldInstance(BrainId, fieldInstance);
		}

		public void DeleteFieldInstance(Guid fieldInstanceId)
		{
			BrainLogicConnector.DeleteFieldInstance(BrainId, fieldInstanceId);
		}

		/// <summary>
		/// Returns a field definition, or null if not found.
		/// </summary>
		public FieldDefinition GetFieldDefinition(Guid fieldDefinitionId)
		{
			return BrainLogicConnector.GetFieldDefinition(BrainId, fieldDefinitionId).Item;
		}

		public void SaveFieldDefinition(FieldDefinition fieldDefinition)
		{
			BrainLogicConnector.SaveFieldDefinition(BrainId, fieldDefinition);
		}

		public void DeleteFieldDefinition(Guid fieldDefinitionId)
		{
			BrainLogicConnector.DeleteFieldDefinition(BrainId, fieldDefinitionId);
		}

		/// <summary>
		/// Ensure that a system field definition exists
		/// </summary>
		public void EnsureFieldDefinitionExists(Core.SystemFieldHelper.SystemFieldEnum systemFieldEnum)
		{
			// The system field definition id is derived from welrelio id and the enum value. This
			// makes the existence check repeatable, and the definition is created and saved only
			// when none exists under that id.
			var fdid = Core.SystemFieldHelper.GetSystemFieldDefinitionId(
				this.BrainId, systemFieldEnum);

			FieldDefinition fieldDefinition = GetFieldDefinition(fdid);

			if (fieldDefinition == null)
			{
				fieldDefinition = Core.SystemFieldHelper.GetSystemFieldDefinition(
					this.BrainId, systemFieldEnum);

				SaveFieldDefinition(fieldDefinition);
			}
		}
	}
}
