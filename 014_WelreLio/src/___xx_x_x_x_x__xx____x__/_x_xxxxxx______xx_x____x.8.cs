/*
 * Serves calendar-event reads, creates single calendar events, and runs a search-and-replace over
 * task and scheduled content. The read methods check HasAccess on the grant and open a disposable
 * brain data object in a using block. They wrap either the result or the caught exception in a
 * result object, logging the exception with a numeric code. Search returns SearchContentResult
 * entries with the replaced text and a category already worked out, and ReplaceInSearchResults
 * consumes that list, so Search must run first. Event writes go through the session's local cache
 * change log and queue, then its data store and file streams.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__.___xx__xxxxxx_x_xx___x_x;

namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    public partial class _x_xxxxxx______xx_x____x
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns an authorization failure without opening any data when HasAccess is false;
        /// otherwise the data object answers the range query. An exception from opening or querying
        /// is logged with code 8293 and returned as an exception result holding ex.ToString(). The
        /// using block has already disposed the data object by the time either return is reached.
        /// </summary>
        public CalendarEventListResult GetCalendarEvents(BrainDataAccessGrant brainDataAccessGrant, DateTime startDateTime, DateTime endDateTime)
        {
            if (!brainDataAccessGrant.HasAccess)
            {
                return OperationResult<CalendarEventListResult>.CreateForAuthorizationFail();
            }

            try
            {
                using (var data = _xx__xx_____x__x____xx__.CreateBrainDataFromBrainDataAccessGrant(brainDataAccessGrant))
                {
                    return CalendarEventListResult.CreateForSuccess(data.GetCalendarEvents(startDateTime, endDateTime));
                }
            }
            catch (Exception ex)
            {
                ____xxxx___x__xx_x_xxxxx.Error(LogMessage.Create(DecryptString("", "") + string.Format("{0}", ex)), 8293);
                return OperationResult<CalendarEventListResult>.CreateForException(new[] { ex.ToString() });
            }
        }

        /// <summary>
        /// Uses the same guard, open and wrap steps as the range query. The folder query is
        /// materialized with ToList inside the using block, so enumeration finishes before the data
        /// object is disposed. includeSubfolders defaults to true when callers omit it.
        /// </summary>
        public CalendarEventListResult GetCalendarEventsInFolder(BrainDataAccessGrant brainDataAccessGrant, Guid folderId, bool includeSubfolders = true)
        {
            if (!brainDataAccessGrant.HasAccess)
            {
                return OperationResult<CalendarEventListResult>.CreateForAuthorizationFail();
            }

            try
            {
                using (var data = _xx__xx_____x__x____xx__.CreateBrainDataFromBrainDataAccessGrant(brainDataAccessGrant))
                {
                    return CalendarEventListResult.CreateForSuccess(data.GetCalendarEventsInFolder(folderId, includeSubfolders).ToList());
                }
            }
            catch (Exception ex)
            {
                ____xxxx___x__xx_x_xxxxx.Error(LogMessage.Create(DecryptString("8ãù×úÎÌÞÓß·\u0089¥¿\u008F\u009C\u009C°\u0092w,vbBM_BT+%r", "gÚ\u0002;ú\u008C") + string.Format("{0}", ex)), 8312);
                return OperationResult<CalendarEventListResult>.CreateForException(new[] { ex.ToString() });
            }
        }

        /// <summary>
        /// Follows the same guard, open and wrap steps, but returns the suggested event ids as a
        /// list of Guids; failures are logged with code 8328.
        /// </summary>
        public DataResult<List<Guid>> GetEventSuggestions(BrainDataAccessGrant brainDataAccessGrant, Guid eventId)
        {
            if (!brainDataAccessGrant.HasAccess)
            {
                return OperationResult<DataResult<List<Guid>>>.CreateForAuthorizationFail();
            }

            try
            {
                using (var data = _xx__xx_____x__x____xx__.CreateBrainDataFromBrainDataAccessGrant(brainDataAccessGrant))
                {
                    return DataResult<List<Guid>>.CreateForSuccess(data.GetEventSuggestions(eventId));
                }
            }
            catch (Exception ex)
            {
                ____xxxx___x__xx_x_xxxxx.Error(LogMessage.Create(DecryptString("Y@Xa_\"==$4\n\u000C;\u0017óóïûÿÆÙ÷×Í\u0085¬¸¾\u008C\u008D\u0091\u0085»phzo\u0002LHT[58:5\u000FH", "½\u0098sTDæ\u009B") + string.Format("{0}", ex)), 8328);
                return OperationResult<DataResult<List<Guid>>>.CreateForException(new[] { ex.ToString() });
            }
        }

        /// <summary>
        /// Returns every event the data object holds, with no range or folder filter; failures are
        /// logged with code 8344.
        /// </summary>
        public CalendarEventListResult GetAllCalendarEvents(BrainDataAccessGrant brainDataAccessGrant)
        {
            if (!brainDataAccessGrant.HasAccess)
            {
                return OperationResult<CalendarEventListResult>.CreateForAuthorizationFail();
            }

            try
            {
                using (var data = _xx__xx_____x__x____xx__.CreateBrainDataFromBrainDataAccessGrant(brainDataAccessGrant))
                {
                    return CalendarEventListResult.CreateForSuccess(data.GetAllCalendarEvents());
                }
            }
            catch (Exception ex)
            {
                ____xxxx___x__xx_x_xxxxx.Error(LogMessage.Create(DecryptString("\u009Fº\u0092¿\u0091\u0098vxcqqAnUW''46, \u001A\u0016\u0014õû¯óåÇÎÂÍ©¨\u00A0õ", "AuGÚBå\u007FÞ") + string.Format("{0}", ex)), 8344);
                return OperationResult<CalendarEventListResult>.CreateForException(new[] { ex.ToString() });
            }
        }

        /// <summary>
        /// Checks CanEdit on the session's grant rather than HasAccess. The usage summary entry is
        /// added first, then the event is saved and logged with its Summary, and the same instance
        /// passed in is returned. There is no try/catch here, so exceptions from saving reach the
        /// caller.
        /// </summary>
        public CalendarEventResult CreateCalendarEvent(BrainSession brainSession, CalendarEvent calendarEvent)
        {
            if (!brainSession.AccessGrant.CanEdit)
            {
                return OperationResult<CalendarEventResult>.CreateForAuthorizationFail();
            }

            brainSession.AddUsageLogToSummary(DecryptString("5\t\n\u001ARÀøôùëÃîÕ×§§´¶¬\u00A0\u009A\u0096\u0094v", "Q d\u008A¿Ã·"));
            SaveCalendarEvent(brainSession, calendarEvent);
            LogUsage(brainSession, calendarEvent, DataUsage.DataOperation.CreatedCalendarEvent, null, calendarEvent.Summary);

            return CalendarEventResult.CreateForSuccess(calendarEvent);
        }

        /// <summary>
        /// Opens brain data from the session's AccessGrant with no access check in this method. Raw
        /// results are a HashSet of (id, text) tuples, so duplicate pairs collapse to one. An
        /// option outside the five handled values throws ArgumentOutOfRangeException before any
        /// result is built, and the loop below runs only after the data object is disposed.
        /// </summary>
        public DataResult<List<SearchContentResult>> Search(BrainSession brainSession, SearchContentoptions searchContentoptions, string searchString, string replaceString, bool ignoreCase, bool isSearchStringRegex)
        {
            var organizationContentSearchResultList = new List<SearchContentResult>();
            HashSet<Tuple<Guid, string>> rawSearchResults;
            using (var brainData = _xx__xx_____x__x____xx__.CreateBrainDataFromBrainDataAccessGrant(brainSession.AccessGrant))
            {
                if (searchContentoptions == SearchContentoptions.Tasks)
                {
                    rawSearchResults = brainData.GetTasks(searchString, ignoreCase, isSearchStringRegex);
                }
                else if (searchContentoptions == SearchContentoptions.CompletedTasks)
                {
                    rawSearchResults = brainData.GetCompletedTasks(searchString, ignoreCase, isSearchStringRegex);
                }
                else if (searchContentoptions == SearchContentoptions.ScheduledContent)
                {
                    rawSearchResults = brainData.GetScheduledContent(searchString, ignoreCase, isSearchStringRegex);
                }
                else if (searchContentoptions == SearchContentoptions.UnscheduledContent)
                {
                    rawSearchResults = brainData.GetFilteredContent(searchString, ignoreCase, isSearchStringRegex, ContentFilter.Unscheduled);
                }
                else if (searchContentoptions == SearchContentoptions.OverdueTasks)
                {
                    rawSearchResults = brainData.GetFilteredContent(searchString, ignoreCase, isSearchStringRegex, ContentFilter.Overdue);
                }
                else
                {
                    throw new ArgumentOutOfRangeException(nameof(searchContentoptions));
                }
            }

            foreach (var t in rawSearchResults)
            {
                // When isSearchStringRegex is false the search string is escaped so it matches
                // literally: "a.b" then matches only the text "a.b", not "axb". Every match is
                // replaced. replaceString is still read as a .NET replacement pattern, so
                // sequences such as $0 are substituted. A further literal Replace and a Trim
                // follow.
                var trimmedSearchString = System.Text.RegularExpressions.Regex.Replace(t.Item2, isSearchStringRegex ? searchString : System.Text.RegularExpressions.Regex.Escape(searchString)
                    , replaceString, ignoreCase ? System.Text.RegularExpressions.RegexOptions.IgnoreCase : System.Text.RegularExpressions.RegexOptions.None).Replace(DecryptString("[¢", "\u0082HVZÀiÐÖÕ:Ü"), DecryptString("í", "")).Trim();

                var trimmedSearchStringResultCategory = SearchContentResultCategory.Valid;

                // All three branches apply the same 1024-character limit across all five options.
                // A replaced text of 1025 characters becomes TooLong, while one of exactly 1024
                // stays Valid.
                if ((searchContentoptions == SearchContentoptions.Tasks || searchContentoptions == SearchContentoptions.ScheduledContent) && trimmedSearchString.Length > 1024)
                {
                    trimmedSearchStringResultCategory = SearchContentResultCategory.TooLong;
                }
                else if ((searchContentoptions == SearchContentoptions.OverdueTasks || searchContentoptions == SearchContentoptions.UnscheduledContent) && trimmedSearchString.Length > 1024)
                {
                    trimmedSearchStringResultCategory = SearchContentResultCategory.TooLong;
                }
                else if (searchContentoptions == SearchContentoptions.CompletedTasks && trimmedSearchString.Length > 1024)
                {
                    trimmedSearchStringResultCategory = SearchContentResultCategory.TooLong;
                }

                // Empty is assigned only to Valid zero-length results for Tasks, OverdueTasks and
                // UnscheduledContent. For CompletedTasks and ScheduledContent, text emptied by the
                // replacement keeps the Valid category.
                if (trimmedSearchStringResultCategory == SearchContentResultCategory.Valid && trimmedSearchString.Length == 0 && searchContentoptions != SearchContentoptions.CompletedTasks && searchContentoptions != SearchContentoptions.ScheduledContent)
                {
                    trimmedSearchStringResultCategory = SearchContentResultCategory.Empty;
                }

                // Keeps the option, id, original text, replaced text and category together;
                // ReplaceInSearchResults reads the option, id, replaced text and category back
                // from these fields.
                var searchContentResults = new SearchContentResult(searchContentoptions, t.Item1, t.Item2, trimmedSearchString, trimmedSearchStringResultCategory);
                organizationContentSearchResultList.Add(searchContentResults);
            }

            return DataResult<List<SearchContentResult>>.CreateForSuccess(organizationContentSearchResultList);
        }

        /// <summary>
        /// Walks the results in order and writes only the Valid ones; TooLong and Empty entries are
        /// skipped and do not advance progress. Progress is n*100/count in integer arithmetic, with
        /// count including skipped entries. For example, 4 results with 3 valid report 25, 50 and
        /// 75 and never 100. An empty list never enters the loop, so no division happens. An
        /// unknown option throws after earlier entries have already been written, and success is
        /// returned with null.
        /// </summary>
        public MultipleOperationResult ReplaceInSearchResults(BrainSession brainSession, List<SearchContentResult> searchResults, Action<int> setProgressPercent)
        {
            brainSession.AddUsageLogToSummary(DecryptString("\u0083³\u0080\u0084Ü¿hfkWs@yWI,&-0", "Ä[(\u008EK.Ïü?"));

            int count = searchResults.Count;
            var n = 0;
            foreach (var result in searchResults)
            {
                if (result._searchContentResultCategory == SearchContentResultCategory.Valid)
                {
                    if (result._searchContentoptions == SearchContentoptions.Tasks)
                    {
                        ReplaceInTask(brainSession, result._id, result._replacedText);
                    }
                    else if (result._searchContentoptions == SearchContentoptions.OverdueTasks)
                    {
                        ReplaceInFilteredContent(brainSession, result._id, ContentFilter.Overdue, result._replacedText);
                    }
                    else if (result._searchContentoptions == SearchContentoptions.UnscheduledContent)
                    {
                        ReplaceInFilteredContent(brainSession, result._id, ContentFilter.Unscheduled, result._replacedText);
                    }
                    else if (result._searchContentoptions == SearchContentoptions.CompletedTasks)
                    {
                        ReplaceInCompletedTask(brainSession, result._id, result._replacedText);
                    }
                    else if (result._searchContentoptions == SearchContentoptions.ScheduledContent)
                    {
                        ReplaceInScheduledContent(brainSession, result._id, result._replacedText);
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException(nameof(searchResults));
                    }
                    n++;
                    setProgressPercent.Invoke(n * 100 / count);
                }
            }

            return MultipleOperationResult.CreateForSuccess(null);
        }

        /// <summary>
        /// Adds history and content entries to the change log. The local cache then marks the event
        /// as a delete and queues it as an insert, and the event is saved through the session's
        /// data store. File stream changes are saved for this event's id alone.
        /// </summary>
        private void SaveCalendarEvent(BrainSession brainSession, CalendarEvent calendarEvent)
        {
            brainSession.LocalCache.ChangeLog.Add(ChangeDescriptors.ForEvent(calendarEvent.Id).ToHistoryEntry());
            brainSession.LocalCache.ChangeLog.Add(ChangeDescriptors.ForEventContent(calendarEvent.Id).ToContentEntry());
            brainSession.LocalCache.MarkChanged<CalendarEvent>(calendarEvent, CacheChangeType.Delete);
            brainSession.LocalCache.Queue<CalendarEvent>(calendarEvent, CacheChangeType.Insert);
            brainSession.Data.Save<CalendarEvent>(calendarEvent);
            brainSession.FileStreams.SaveChanges(new Guid[] { calendarEvent.Id });
        }

        /// <summary>
        /// Tries the local copy first and falls back to Fetch, recording isLocal as false in that
        /// case. If neither lookup finds the event, a plain Exception is thrown with the id
        /// appended to its message.
        /// </summary>
        private void UpdateEvent(BrainSession brainSession, Guid eventId, CalendarEventUpdate eventUpdate, DateTime? changedSince = null)
        {
            bool isLocal = true;
            var calendarEvent = brainSession.Data.GetLocal<CalendarEvent>(eventId);
            if (calendarEvent == null)
            {
                calendarEvent = brainSession.Data.Fetch<CalendarEvent>(eventId);
                isLocal = false;
                if (calendarEvent == null)
                {
                    throw new Exception(DecryptString("¨\u0082\u009Em~1vpR\rRT7'4wdE", "") + eventId.ToString());
                }
            }

            // A null cutoff becomes DateTime.MinValue, so any event starting after MinValue
            // qualifies. An event whose StartDateTime is at or before the cutoff is left
            // unchanged, and no error is raised.
            changedSince = changedSince ?? DateTime.MinValue;
            if (calendarEvent.StartDateTime > changedSince)
            {
                // The change entry and the Update mark are recorded before eventUpdate.Apply
                // changes the event. Only a locally found event is refreshed. The Update is then
                // queued and file stream changes are saved for this event's id.
                brainSession.LocalCache.ChangeLog.Add(ChangeDescriptors.ForEventContent(eventId));
                brainSession.LocalCache.MarkChanged<CalendarEvent>(calendarEvent, CacheChangeType.Update);
                eventUpdate.Apply(calendarEvent);
                if (isLocal)
                {
                    brainSession.Data.Refresh<CalendarEvent>(calendarEvent, true, true, false);
                }
                brainSession.LocalCache.Queue<CalendarEvent>(calendarEvent, CacheChangeType.Update);
                brainSession.FileStreams.SaveChanges(new Guid[] { calendarEvent.Id });
            }
        }

        /// <summary>
        /// Applies the same update object and cutoff to each id in list order. The first id that
        /// cannot be found throws, leaving later ids untouched, while events already updated keep
        /// their changes.
        /// </summary>
        private void UpdateEvent(BrainSession brainSession, List<Guid> eventIds, CalendarEventUpdate eventUpdate, DateTime? changedSince = null)
        {
            foreach (var eventId in eventIds)
            {
                UpdateEvent(brainSession, eventId, eventUpdate, changedSince);
            }
        }
    }
}
