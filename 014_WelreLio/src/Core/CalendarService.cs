/*
 * Applies an edit to a calendar event, to one occurrence of it, or to part or all of its recurring
 * series, and parses search text into words. UpdateCalendarEvent checks login, loads the event (or
 * computes the occurrence), and then branches on the edit scope. The "this and following" scope
 * splits a series: it shortens or deletes the old master and then either edits the later instances
 * in place or copies them into a new series. Every branch writes through ApplyEventChanges and
 * SaveEvent, then records the change and updates the event's source through context.Sync.
 * ParseSearchWords splits hyphenated words, collects excluded words and appends an alternate
 * spelling of the input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Common.Logging;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Changes;
using WelreLio.Core.Model.Recurrence;
using WelreLio.Core.Results;

namespace WelreLio.Core
{
    public partial class CalendarService
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        //================================================================================================================

        /// <summary>Update an existing calendar event, a single occurrence of it or a part of its series.
        ///</summary>
        public OperationResult UpdateCalendarEvent(BrainContext context, Guid eventId, DateTime? occurrenceDate, EventChangeSet changes, RecurrenceEditScope scope)
        {
            // is the user already logged in?
            //
            if (!context.User.IsLoggedIn)
            {
                // Returns before any logging or store access, so a logged-out call leaves no
                // trace.
                return ResultFactory<OperationResult>.NotLoggedIn();
            }

            try
            {
                // The call is logged with an empty argument list before the store is read.
                context.LogCall(DecryptString("\u000B\u000B\u0008\u001CTÌçëÿûÝèÓÕ¥©ª´®¦\u009C\u0094\u0096t", "Gu©÷Øm¯ø\u0017©"), Array.Empty<string>());

                // When occurrenceDate is given, the stored event is replaced by the occurrence
                // computed from it at that date, with null as the third argument.
                CalendarEvent calendarEvent = context.Store.Get<CalendarEvent>(eventId);
                if (occurrenceDate.HasValue)
                {
                    calendarEvent = CalendarEvent.GetOccurrence(calendarEvent, occurrenceDate.Value, null);
                }

                // This default is what RecordChange receives if the scope matches no case; in that
                // case no changes are applied, but the change is still recorded.
                ChangeTypes changeType = ChangeTypes.ModifiedCalendarEvent;

                switch (scope)
                {
                    case RecurrenceEditScope.ThisOccurrence:

                        changeType = changes.ModifyInstances ? ChangeTypes.ModifiedCalendarEventFollowing : ChangeTypes.ModifiedCalendarEvent;

                        // A virtual occurrence must be saved first so that ApplyEventChanges can
                        // find it by Id. An existing OriginalStartDateTime is kept; otherwise the
                        // current start fills it.
                        if (calendarEvent.IsVirtual)
                        {
                            calendarEvent.OriginalStartDateTime = calendarEvent.OriginalStartDateTime ?? calendarEvent.StartDateTime;
                            SaveEvent(context, calendarEvent);
                        }

                        ApplyEventChanges(context, calendarEvent.Id, changes, null);
                        break;

                    case RecurrenceEditScope.EntireSeries:

                        changeType = changes.ModifyInstances ? ChangeTypes.ModifiedCalendarEventSeries : ChangeTypes.ModifiedCalendarEvent;

                        // An edit to an instance is redirected to its master through
                        // RecurringEventId. The master is changed first, and then, if it recurs,
                        // every instance id returned for it.
                        CalendarEvent seriesEvent = calendarEvent.IsRecurringInstance ? context.Store.Get<CalendarEvent>(calendarEvent.RecurringEventId.Value) : calendarEvent;
                        ApplyEventChanges(context, seriesEvent.Id, changes, null);
                        if (seriesEvent.HasRecurrence)
                        {
                            ApplyEventChanges(context, GetRecurrenceInstanceIds(context.User, seriesEvent.Id).Item, changes, null);
                        }
                        break;

                    case RecurrenceEditScope.ThisAndFollowing:

                        // this and following appointments
                        //
                        changeType = changes.ModifyInstances ? ChangeTypes.ModifiedCalendarEventFollowing : ChangeTypes.ModifiedCalendarEvent;

                        // With no recurrence, this scope is the same as a plain edit of the event.
                        if (!calendarEvent.HasRecurrence)
                        {
                            ApplyEventChanges(context, calendarEvent.Id, changes, null);
                        }
                        else
                        {
                            CalendarEvent splitEvent = calendarEvent;
                            CalendarEvent seriesMaster = context.Store.Get<CalendarEvent>(splitEvent.RecurringEventId.Value);
                            RecurrenceRule recurrenceRule = RecurrenceRule.Parse(seriesMaster.RecurrenceData);
                            // The thrown message ends with the master's id; the catch below turns
                            // it into a failed result.
                            if (recurrenceRule.Frequency == RecurrenceFrequency.None)
                            {
                                throw new Exception(DecryptString("áÈÞ\u0090Êå¡¼¾\u0088\u008E\u0096Ö\u009Bj`\u007FuVAAQ\u001D-%!-\u0001\t\r\u0010\u000F£ìþê¿ÃÛÑÕ¶éê÷", "\u0008)ûuvøc\u001FÉ") + seriesMaster.Id.ToString());
                            }

                            // The index is the split occurrence's position in the master's series.
                            // The later check treats an index below 1 as leaving nothing before
                            // the split.
                            int occurrenceIndex = splitEvent.GetOccurrenceIndex(seriesMaster);
                            DateTime previousDay = splitEvent.StartDateTime - TimeSpan.FromDays(1);
                            // Example: an occurrence starting on day D gives 23:59:59 on day D-1.
                            // The calendar parts of StartDateTime are read as local time and then
                            // converted to UTC, so the old series ends just before the split day.
                            DateTime seriesEnd = new DateTime(previousDay.Year, previousDay.Month, previousDay.Day, 23, 59, 59, DateTimeKind.Local).ToUniversalTime();

                            // The whole master is deleted when the cut falls before its own start
                            // or the split occurrence is the first.
                            if (seriesEnd < seriesMaster.StartDateTime || occurrenceIndex < 1)
                            {
                                // nothing of the series remains before this appointment, so delete the series entirely
                                //
                                ApplyEventChanges(context, seriesMaster.Id, EventChangeSet.Delete, null);
                            }
                            else
                            {
                                // A count-limited rule keeps its end type and has its count cut to
                                // the index; for example, an index of 3 sets OccurrenceCount to 3.
                                // Any other end type becomes an end date at seriesEnd.
                                if (recurrenceRule.EndType == RecurrenceEndType.AfterOccurrences)
                                {
                                    // reduce the number of times it recurs
                                    //
                                    recurrenceRule.OccurrenceCount = occurrenceIndex;
                                }
                                else
                                {
                                    recurrenceRule.EndType = RecurrenceEndType.OnDate;
                                    recurrenceRule.EndDate = seriesEnd;
                                }

                                // The change set carries only RecurrenceData, so the master's
                                // other fields stay as they were.
                                EventChangeSet recurrenceChange = new EventChangeSet();
                                recurrenceChange.SetValue(EventFields.RecurrenceData, recurrenceRule.Serialize());
                                ApplyEventChanges(context, seriesMaster.Id, recurrenceChange, null);
                            }

                            // Instance ids are read after the master has been shortened or
                            // deleted. Here seriesEnd is passed as the fourth argument of
                            // ApplyEventChanges.
                            List<Guid> instanceIds = GetRecurrenceInstanceIds(context.User, seriesMaster.Id).Item;
                            if (changes.ModifyInstances)
                            {
                                ApplyEventChanges(context, instanceIds, changes, seriesEnd);
                            }
                            else
                            {
                                // A stored split event is rebuilt from the master at its original
                                // start, converted to local time, so the copy comes from the
                                // computed occurrence.
                                if (!splitEvent.IsVirtual)
                                {
                                    splitEvent = CalendarEvent.GetOccurrence(seriesMaster, splitEvent.OriginalStartDateTime.Value.ToLocalTime(), null);
                                }

                                // The copy gets a new Guid. Changes are applied before the rule is
                                // parsed, so any recurrence edit in the set is included. Removing
                                // occurrenceIndex leading occurrences makes the new series start
                                // at the split.
                                CalendarEvent newSeries = CalendarEvent.Copy(splitEvent, Guid.NewGuid());
                                changes.ApplyTo(newSeries);
                                RecurrenceRule newRecurrenceRule = RecurrenceRule.Parse(newSeries.RecurrenceData);
                                newRecurrenceRule.RemoveLeadingOccurrences(occurrenceIndex);
                                string newRecurrenceData = newRecurrenceRule.Serialize();
                                newSeries.RecurrenceData = newRecurrenceData;
                                SaveEvent(context, newSeries);

                                // With DiscardFollowingExceptions set, the instances are deleted,
                                // with seriesEnd passed along, instead of being carried over to
                                // the new series.
                                if (changes.DiscardFollowingExceptions)
                                {
                                    ApplyEventChanges(context, instanceIds, EventChangeSet.Delete, seriesEnd);
                                }
                                else
                                {
                                    // Each instance that starts after seriesEnd is copied into the
                                    // new series, given the changes and the new rule, and saved
                                    // before the old record is deleted. Instances on or before
                                    // seriesEnd stay with the old master.
                                    foreach (Guid instanceId in instanceIds)
                                    {
                                        CalendarEvent instance = context.Store.Get<CalendarEvent>(instanceId);
                                        if (instance.StartDateTime > seriesEnd)
                                        {
                                            CalendarEvent movedInstance = CalendarEvent.MoveToSeries(instance, newSeries);
                                            changes.ApplyTo(movedInstance);
                                            movedInstance.RecurrenceData = newRecurrenceData;
                                            SaveEvent(context, movedInstance);
                                            ApplyEventChanges(context, instance.Id, EventChangeSet.Delete, null);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }

                // The change is recorded against the event or occurrence loaded at the start, not
                // against the master or the new series.
                RecordChange(context, (CalendarItem)calendarEvent, changeType, calendarEvent.Summary, null);

                // delete the source appointment if needed
                //
                if (calendarEvent.SourceId.HasValue && calendarEvent.SourceType == CalendarEvent.SourceTypes.Moved)
                {
                    // A Moved event's source is deleted (with true as the second argument) and
                    // sync is told of the deletion. A Copied event's source is only reported as
                    // changed.
                    DeleteEvent(context, calendarEvent.SourceId.Value, true);
                    context.Sync.NotifyDeleted(new Guid[] { calendarEvent.SourceId.Value });
                }
                else if (calendarEvent.SourceId.HasValue && calendarEvent.SourceType == CalendarEvent.SourceTypes.Copied)
                {
                    context.Sync.NotifyChanged(new Guid[] { calendarEvent.SourceId.Value });
                }

                return OperationResult.Succeeded(null);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, with the number 7585 passed alongside it;
                // the stack trace is dropped.
                __x__xx_xxx__xx__xx_x__.LogError(LogMessage.Format(ex.Message, Array.Empty<object>()), 7585);
            }

            // Reached only through the catch, so a failure returns no message to the caller.
            return ResultFactory<OperationResult>.Failed((List<string>)null);
        }

        /// <summary>Splits the input into a list of words; hyphenated words are split up and words starting with the exclusion mark are returned separately
        ///</summary>
        /// <param name="text">String to split into array of words</param>
        /// <param name="sortByLength">Should the words be sorted by longest first</param>
        /// <param name="excludedWords">Words to filter out</param>
        public static string[] ParseSearchWords(string text, bool sortByLength, out string[] excludedWords)
        {
            // The whole hyphen and exclusion handling below works on this list.
            var words = TextUtils.SplitWords(text, false).ToList();

            // The hyphenated words are copied into their own list so that words can be changed
            // inside the loop. If a word appears twice, it appears twice here too, so each copy is
            // removed once.
            var hyphenatedWords = words.Where(word => word.IndexOf('-') > -1).ToList();
            var excluded = new List<string>();

            foreach (string word in hyphenatedWords)
            {
                // List.Remove drops only the first equal entry, which pairs with the duplicate
                // handling noted above.
                words.Remove(word);

                // A word with the prefix returned by DecryptString goes to the excluded list
                // without its first character. A word of length 1 is dropped completely. Only
                // hyphenated words reach this check.
                if (word.StartsWith(DecryptString("\u000C", "")))
                {
                    // This is a negative - search for things without this
                    //
                    if (word.Length > 1)
                    {
                        excluded.Add(word.Substring(1));
                    }
                }
                else
                {
                    // For example, "well-known" is replaced by "well" and "known", which are
                    // appended at the end of the list.
                    string[] parts = word.Split('-');

                    foreach (string part in parts)
                    {
                        words.Add(part);
                    }
                }
            }

            // The alternate spelling is computed for the whole input text, not for each word, and
            // is added as a single entry when it is not null.
            string alternateText = TextUtils.GetAlternateSpelling(text);

            if (alternateText != null)
            {
                words.Add(alternateText);
            }

            string[] result = words.ToArray();
            excludedWords = excluded.ToArray();

            if (sortByLength)
            {
                // The comparer puts longer words first; for example, "ab", "abcd", "c" becomes
                // "abcd", "ab", "c". Array.Sort is not stable, so words of equal length may change
                // order.
                Array.Sort(result, (first, second) => second.Length.CompareTo(first.Length));
                Array.Sort(excludedWords, (first, second) => second.Length.CompareTo(first.Length));
            }

            return result;
        }

        private static bool IsShortWord(string word)
        {
            return word.Length <= 4;
        }
    }
}
