/*
 * Provides a brain's client-side edit checks and data calls: whether thoughts, links and the
 * current selection can be edited, linking thoughts, calendar events and reminders, and loading a
 * brain's stored data as a new brain. Every edit check comes down to the brain-level IsEditable
 * setting, and a link also needs both of its end thoughts to pass. Event reads look in
 * EventService.Cache first and fetch only what the cache reports as missing. Saves, deletes and
 * imports go straight to __xx_x______x__xx___x_x_, and RefreshEvents brings the cache back in line
 * afterwards. Reminder snoozes are kept in memory in the map __x__x__xxxxxxx___xxxx__, keyed by
 * event id.
 */
namespace WelreLio.Client
{
    using WelreLio.Core;
    using WelreLio.Core.Model;
    using WelreLio.Core.Results;
    using WelreLio.Core.Storage;
    using WelreLio.Sys.Logging;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public partial class TaskManager
    {
        /// <summary>
        /// Every log, error and localizer text in this class is built by passing its encoded
        /// literal and key through EncodedStringTable.Decode here.
        /// </summary>
        private static string ProtectedText(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        #region Public methods
        /// <summary>
        /// Links one thought to another thought of the current brain.
        /// </summary>
        public Result<List<Guid>> CreateLink(Guid thoughtId, Guid targetThoughtId, EnLinkRelation relation)
        {
            // Wraps the single id in a one-element list so that a single link goes down the same
            // CreateLinks call as several, always in the brain given by
            // ___x__x______x_____xx___.BrainId.
            return __xx_x______x__xx___x_x_.CreateLinks(___x__x______x_____xx___.BrainId, new List<Guid> { thoughtId }, targetThoughtId, relation);
        }

        /// <summary>
        /// Links several thoughts to another thought of the current brain.
        /// </summary>
        public Result<List<Guid>> CreateLinks(List<Guid> thoughtIds, Guid targetThoughtId, EnLinkRelation relation)
        {
            return __xx_x______x__xx___x_x_.CreateLinks(___x__x______x_____xx___.BrainId, thoughtIds, targetThoughtId, relation);
        }

        /// <summary>
        /// Is the current brain editable
        /// </summary>
        public bool IsBrainEditable()
        {
            return ___x__x______x_____xx___.Settings.IsEditable;
        }

        /// <summary>
        /// Does the current user own welrelio
        /// </summary>
        public bool IsBrainOwner()
        {
            // Only the Owner access level counts, so any other access level returns false here
            // even when the brain is editable.
            return ___x__x______x_____xx___.Settings.Access == EnBrainAccess.Owner;
        }

        /// <summary>
        /// Can the active thought be edited?
        /// </summary>
        public bool CanEditActiveThought()
        {
            // Checks the thought whose id is held in _____x_x__x__x_x_xx___x_.
            return CanEdit(EnEntryType.Thought, _____x_x__x__x_x_xx___x_.Id);
        }

        /// <summary>
        /// Can the thought or link with the given id be edited?
        /// </summary>
        public bool CanEdit(EnEntryType entryType, Guid id)
        {
            if (entryType == EnEntryType.Link)
            {
                // A link's editability depends on its two end thoughts, so the link itself must be
                // found first.
                var linkResult = GetLink(id);
                if (!linkResult.IsSuccess())
                {
                    // When the link can't be found, its id is logged and the check answers false
                    // rather than throwing.
                    __xxxxxxx___xxx_x__xxx_x.Log(
                        StringUtil.Format(
                            ProtectedText("\u000C73!\u000F\u001B\rÅéúüèÚ\u008AÒÙÑ¨¢\u00A0û\u0090\u008C\u0084\u0085\u0097c{q;N@^\\\u001E>|.", ""),
                            new object[] { id }),
                        4138);
                    return false;
                }

                // Both end thoughts must pass, so a link between an editable and a read-only
                // thought is not editable.
                return CanEditThought(linkResult.Link.ThoughtIdA) && CanEditThought(linkResult.Link.ThoughtIdB);
            }
            else if (entryType == EnEntryType.Thought)
            {
                return CanEditThought(id);
            }
            else
            {
                // Entry types other than Link and Thought are rejected with an exception whose
                // message ends with the type's name.
                throw new InvalidOperationException(ProtectedText("ÕüÊÅÝÍà£«¡¹\u0091\u0087\u0098\u0096e'kquWKSQS/9-{\r\u000FP\u0012\u0010ñåçã\u0081ÜÖÆØþë", "£'rYÚÈrwÇg1§\u0015\u008C") + entryType.ToString());
            }
        }

        private bool CanEditThought(Guid thoughtId)
        {
            // The thought id is not consulted, so every thought in the brain gets the same answer
            // as IsBrainEditable.
            return ___x__x______x_____xx___.Settings.IsEditable;
        }

        /// <summary>
        /// Tells the user when the thought can't be edited.
        /// </summary>
        public bool CheckCanEdit(Guid thoughtId)
        {
            if (!CanEdit(EnEntryType.Thought, thoughtId))
            {
                // Shows a localized title and message and returns false so the caller stops. No
                // question is asked here.
                ___xx_xx_xxxxxxxx_x_____.ShowMessage(
                    Localizer.GetText(ProtectedText("ÀâóõÏÀ\u0080ôß\u00A0¯¢«\u009B\u0083\u0083\u009D\u009Eg$EqkJH", ""), 0, false),
                    Localizer.GetText(ProtectedText(",\u0006\u0017\u0011ëì¼ØÃÄËÆÏ\u0087¯¿±º\u0082Ã·\u008EqxtvkrE[N%!$", "Mó³s §(\u00890É¾\u000Fñ[Ë\r"), 0, false));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks that every selected thought can be edited.
        /// </summary>
        /// <param name="silent">When false, the user is told about thoughts that can't be edited</param>
        public bool CheckCanEditSelection(bool silent)
        {
            // Collects the ids of every selected thought that fails the edit check, so one pass
            // serves both the silent and the interactive path.
            List<Guid> notEditable = new List<Guid>();
            foreach (var thoughtId in Selection.SelectedIds)
            {
                if (!CanEdit(EnEntryType.Thought, thoughtId))
                {
                    notEditable.Add(thoughtId);
                }
            }

            // Interactive path with three cases: nothing blocked gives true; some blocked offers
            // to deselect them; all blocked, which includes any count not below the selection
            // size, only shows a message.
            if (!silent)
            {
                if (notEditable.Count == 0)
                {
                    return true;
                }
                else if (notEditable.Count < Selection.SelectedIds.Count)
                {
                    // Offers two localized buttons. Only when the returned label equals the
                    // expected localized answer are the blocked thoughts removed from the
                    // selection.
                    if (___xx_xx_xxxxxxxx_x_____.AskQuestion(
                        Localizer.GetText(ProtectedText("ÉýúÎÆ×\u0099ÿ¦¯¶©\u0092¬\u008A\u0098\u0094`h=NH\\CS", "¦s`\u0013ÞU+/³³O"), 0, false),
                        Localizer.GetText(ProtectedText("{/,84\u0005G1\u0014\u001DàÿàÞÄÆÆÓÙê\u0098½´\u0085´\u008B\u0099\u0099g\u007Fw}tOA@[+>\"", "Ço\u001Cë\\¼ò\u009A"), 0, false),
                        new string[]
                        {
                            Localizer.GetText(ProtectedText("{53::2M%:", "LBWS#"), 0, false),
                            Localizer.GetText(ProtectedText("y7=$80K/\u0012\u0014âíã", ""), 0, false)
                        }) == Localizer.GetText(ProtectedText("©\u0087\u008Duga8Ro", ""), 0, false))
                    {
                        Selection.Deselect(notEditable, true, true);
                    }

                    // Returns false whether or not the user agreed to deselect, so the current
                    // action does not go ahead on this call.
                    return false;
                }
                else
                {
                    ___xx_xx_xxxxxxxx_x_____.ShowMessage(
                        Localizer.GetText(ProtectedText("ìÆ×Ñ«¬ü\u0098\u0083\u0084\u008B\u0086\u008F@n|pEC\0aU7&4", "Íyrîåg(\u0085f"), 0, false),
                        Localizer.GetText(ProtectedText("ÙÍÊÞÖ§é\u008F¶¿\u0086\u0099\u0082¼eigpx\rk]Tl#!18\u0016\u000C\u0014#\u0016êùôòÕÛ", "T\u0002ÝiCúßT±±"), 0, false));
                    return false;
                }
            }

            // Silent path: true only when no selected thought is blocked. An empty selection also
            // gives true.
            if (notEditable.Count == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets a recurring event, from the cache when it is there.
        /// </summary>
        public RecurringEventResult GetRecurringEvent(Guid recurringEventId)
        {
            CalendarEvent cachedEvent = null;

            // A cache hit is returned without any call to __xx_x______x__xx___x_x_.
            cachedEvent = EventService.Cache.GetRecurringEvent(recurringEventId);
            if (cachedEvent != null)
            {
                return RecurringEventResult.FromEvent(cachedEvent);
            }

            RecurringEventResult result = __xx_x______x__xx___x_x_.GetRecurringEvent(__xxx____x_xx___x_xx_xx_, recurringEventId);
            // Only a successful result carrying an event is cached. Failures are passed back
            // uncached, so the next request tries again.
            if (result.IsSuccess() && result.CalendarEvent != null)
            {
                EventService.Cache.AddRecurringEvent(result.CalendarEvent);
            }

            return result;
        }

        /// <summary>
        /// Gets the recurring event an occurrence belongs to.
        /// </summary>
        public CalendarEvent GetRecurringEventOf(CalendarEvent occurrence)
        {
            // RecurringEventId.Value throws if the occurrence has no recurring id. A failed lookup
            // returns the result's CalendarEvent as it stands.
            return GetRecurringEvent(occurrence.RecurringEventId.Value).CalendarEvent;
        }

        /// <summary>
        /// Gets the events attached to a thought.
        /// </summary>
        public CalendarEventsResult GetThoughtEvents(Guid thoughtId)
        {
            return __xx_x______x__xx___x_x_.GetThoughtEvents(__xxx____x_xx___x_xx_xx_, thoughtId);
        }

        public Result<List<Guid>> GetEventThoughtIds(Guid eventId)
        {
            return __xx_x______x__xx___x_x_.GetEventThoughtIds(__xxx____x_xx___x_xx_xx_, eventId);
        }

        public CalendarEventsResult GetRecurringEvents()
        {
            return __xx_x______x__xx___x_x_.GetRecurringEvents(__xxx____x_xx___x_xx_xx_);
        }

        /// <summary>
        /// Gets the events for the specified date range, filling the cache as needed.
        /// </summary>
        /// <param name="ignoreRangeLimit">When false, ranges longer than 455 days return no events</param>
        public CalendarEventsResult GetEvents(DateTime startDate, DateTime endDate, bool ignoreRangeLimit = false)
        {
            var range = endDate - startDate;
            // && binds tighter than ||, so a missing EventService returns an empty list even when
            // ignoreRangeLimit is true.
            if (!ignoreRangeLimit && range.TotalDays > 365 + 90 || EventService == null)
            {
                return CalendarEventsResult.FromEvents(new List<CalendarEvent>());
            }

            DateTime? missingStart;
            DateTime? missingEnd;
            // The cache reports the part of the requested span it does not hold yet. Both bounds
            // stay null when nothing is missing.
            EventService.Cache.GetMissingRange(startDate, endDate, out missingStart, out missingEnd);

            if (!EventService.Cache.RecurringEventsLoaded)
            {
                // Recurring events are loaded once through ___x__x______x_____xx___.Api. If that
                // call fails, the flag stays unset and the load is tried again on the next call.
                var recurringEvents = ___x__x______x_____xx___.Api.GetRecurringEvents(___x__x______x_____xx___.BrainId);
                if (recurringEvents.IsSuccess())
                {
                    EventService.Cache.SetRecurringEvents(recurringEvents.CalendarEvents);
                }
            }

            if (missingStart.HasValue)
            {
                // Fetches 30 days past the missing end. For example, if days 10 to 20 are missing,
                // events for days 10 to 50 are fetched and handed to the cache with that wider
                // range.
                var fetchEnd = missingEnd.Value + TimeSpan.FromDays(30);
                var fetchedEvents = __xx_x______x__xx___x_x_.GetEvents(__xxx____x_xx___x_xx_xx_, missingStart.Value, fetchEnd);
                if (fetchedEvents.IsSuccess() && fetchedEvents.CalendarEvents != null)
                {
                    EventService.Cache.AddEvents(fetchedEvents.CalendarEvents, missingStart.Value, fetchEnd);
                }
            }

            // The answer always comes from the cache, so a failed fetch still returns a success
            // holding whatever events were already cached.
            return CalendarEventsResult.FromEvents(EventService.Cache.GetEvents(startDate, endDate));
        }

        /// <summary>
        /// Gets the events within four weeks of the given time whose reminders are due and not snoozed.
        /// </summary>
        public CalendarEventsResult GetDueReminders(DateTime now)
        {
            // 40320 minutes is 28 days on each side of now, a 56-day window that stays under the
            // 455-day limit of GetEvents.
            var calendarEvents = GetEvents(now - TimeSpan.FromMinutes(40320), now + TimeSpan.FromMinutes(40320), false);

            if (!calendarEvents.IsSuccess())
            {
                return calendarEvents;
            }

            // Overwrites the list on the returned result itself, keeping only events whose
            // reminder time has passed and that are not snoozed.
            calendarEvents.CalendarEvents =
                calendarEvents.CalendarEvents.Where(x => IsReminderDue(x, now) && !IsReminderSnoozed(x.Id)).ToList();

            return calendarEvents;
        }

        /// <summary>
        /// Is the reminder of the event snoozed until a later time
        /// </summary>
        public bool IsReminderSnoozed(Guid eventId)
        {
            // Compares with DateTime.Now, not with the time passed to GetDueReminders. A snooze
            // whose time has passed stays in the map but no longer counts.
            return __x__x__xxxxxxx___xxxx__.ContainsKey(eventId) && __x__x__xxxxxxx___xxxx__[eventId] > DateTime.Now;
        }

        /// <summary>
        /// Check for reminders that have not been dismissed and are now due
        /// </summary>
        public bool IsReminderDue(CalendarEvent calendarEvent, DateTime now)
        {
            if (calendarEvent.ReminderMinutes.HasValue)
            {
                // The reminder time is the local start minus the reminder minutes. For a 10:00
                // start with 15 minutes, the reminder is due at any now after 9:45, unless the
                // event has been dismissed.
                if (calendarEvent.LocalStartDateTime   //start
                    - TimeSpan.FromMinutes(calendarEvent.ReminderMinutes.Value) //reminder
                    < now.ToLocalTime())     //now
                {
                    return !calendarEvent.IsDismissed; //is already dismissed
                }
            }
            return false;
        }

        /// <summary>
        /// Snoozes the reminder of the event until the given time.
        /// </summary>
        public void SnoozeReminder(Guid eventId, DateTime snoozeUntil)
        {
            // Inserts or overwrites, so snoozing again replaces the earlier time. Entries are
            // never removed here.
            if (__x__x__xxxxxxx___xxxx__.ContainsKey(eventId))
            {
                __x__x__xxxxxxx___xxxx__[eventId] = snoozeUntil;
            }
            else
            {
                __x__x__xxxxxxx___xxxx__.Add(eventId, snoozeUntil);
            }
        }

        public RecurringEventResult SaveEvent(CalendarEvent calendarEvent)
        {
            return __xx_x______x__xx___x_x_.SaveEvent(__xxx____x_xx___x_xx_xx_, calendarEvent);
        }

        /// <summary>
        /// Deletes an event. A virtual occurrence is deleted through its recurring event.
        /// </summary>
        public DeleteEventResult DeleteEvent(CalendarEvent calendarEvent, EnEventScope scope, EnEventDeleteMode deleteMode)
        {
            // A virtual occurrence has no stored record of its own, so it is identified by its
            // recurring event's id together with its own local start time.
            if (calendarEvent.IsVirtual)
            {
                return __xx_x______x__xx___x_x_.DeleteEvent(__xxx____x_xx___x_xx_xx_, calendarEvent.RecurringEventId.Value, calendarEvent.LocalStartDateTime, scope, deleteMode);
            }

            // A stored event is deleted by its own id, with no occurrence time.
            return __xx_x______x__xx___x_x_.DeleteEvent(__xxx____x_xx___x_xx_xx_, calendarEvent.Id, null, scope, deleteMode);
        }

        public Result<int> ImportEvents(List<CalendarEvent> calendarEvents, Action<int> progress)
        {
            return __xx_x______x__xx___x_x_.ImportEvents(__xxx____x_xx___x_xx_xx_, calendarEvents, progress);
        }

        /// <summary>
        /// Updates the cached events after changes and refreshes the calendar.
        /// </summary>
        public void RefreshEvents(HashSet<Guid> changedEventIds, HashSet<Guid> deletedEventIds)
        {
            // Deleted events leave the cache first. Each changed id is then fetched again, and a
            // failed fetch leaves that id's cached entry untouched.
            EventService.Cache.RemoveEvents(deletedEventIds);
            foreach (var eventId in changedEventIds)
            {
                var result = __xx_x______x__xx___x_x_.GetRecurringEvent(__xxx____x_xx___x_xx_xx_, eventId);
                if (result.IsSuccess() && result.CalendarEvent != null)
                {
                    EventService.Cache.UpdateRecurringEvent(result.CalendarEvent);
                }
            }

            // The view is refreshed last so it reads the already-updated cache.
            CalendarView.Refresh();
        }

        /// <summary>
        /// Loads the thoughts, links and attachments stored in a brain's folder as the content of a new brain.
        /// </summary>
        public BrainExport.Content LoadBrainData(Guid sourceBrainId, Guid newBrainId)
        {
            var content = new BrainExport.Content();
            // Everything is read from the source brain's folder, while the returned brain info
            // carries the new id, which also serves as its name.
            string brainFolder = _xx__xxxx__x___x_x___x.GetBrainFolder(sourceBrainId);
            string thoughtsPath = Path.Combine(brainFolder, BrainFileNames.Thoughts);
            string linksPath = Path.Combine(brainFolder, BrainFileNames.Links);
            string attachmentsPath = Path.Combine(brainFolder, BrainFileNames.Attachments);

            // The current owner id and that owner's user name are used, with Owner access.
            content.Brain = new BrainInfo(
                ___x__x______x_____xx___.OwnerId,
                __xxx_xxx_xx___xx____.GetUserName(___x__x______x_____xx___.OwnerId),
                newBrainId,
                newBrainId.ToString(),
                EnBrainAccess.Owner,
                true);
            // All thoughts go into a single batch. As a HashSet, it merges thoughts that compare
            // equal.
            content.ThoughtBatches.Add(new HashSet<Thought>(DataFileReader.ReadItems<Thought>(thoughtsPath)));
            foreach (var link in DataFileReader.ReadItems<Link>(linksPath))
            {
                content.Links.Add(link);
            }

            foreach (var attachment in DataFileReader.ReadItems<Attachment>(attachmentsPath))
            {
                content.Attachments.Add(attachment);
            }

            // Registers the source folder under the id held by content.Brain, so this must run
            // after the brain info is set.
            ___x____xx___x_x_x__x_x.RegisterBrainFolder(content.Brain.Id, brainFolder);
            return content;
        }

        public ThoughtInfo GetThoughtInfo(Guid thoughtId)
        {
            // Only the result's Item is returned; the result's success status is not looked at
            // here.
            return __xx_x______x__xx___x_x_.GetThoughtInfo(__xxx____x_xx___x_xx_xx_, thoughtId).Item;
        }

        #endregion
    }
}
