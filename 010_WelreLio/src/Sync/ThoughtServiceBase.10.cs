/*
 * Builds on the repository-backed thought service to serve calendar reminders, event responses,
 * item and attachment lookups, and reports built from free-text queries. Due reminders come from a
 * 56-day window of calendar events, filtered by reminder time, dismissal and an in-memory snooze
 * table that Snooze fills and IsSnoozed reads. The query-based CreateReport splits the query into
 * tokens, uses SplitToken to turn filter tokens into report settings, strips those tokens out to
 * leave the search text, then hands the settings to the settings-based CreateReport. That overload
 * writes the settings as JSON to a temporary file, uploads it as a new attachment and posts a user
 * notification on success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;

namespace WelreLio.Sync {
    public abstract partial class ThoughtServiceBase {
        /// <summary>
        /// Fetches events from 28 days before to 28 days after now, then keeps only those whose
        /// reminder is due and that are not snoozed; a failed fetch is returned unchanged.
        /// </summary>
        public Result.BrainInfo GetDueReminders(DateTime now) {
            var info = GetCalendarEvents(
                now - TimeSpan.FromDays(28), now + TimeSpan.FromDays(28), false);
            if (!info.Succeeded()) return info;
            info.CalendarEvents = ((IEnumerable<BrainModels.CalendarEventRecord>) info.CalendarEvents).Where(calendarEvent =>
                IsReminderDue(calendarEvent, now) && !IsSnoozed(((BrainModels.Thought)calendarEvent).Id)).ToList();
            return info;
        }

        /// <summary>
        /// A snooze lasts while its stored until time is later than DateTime.Now; ids never snoozed
        /// are not snoozed.
        /// </summary>
        public bool IsSnoozed(Guid eventId) {
            return lastAccess.ContainsKey(eventId) &&
                   lastAccess[eventId] > DateTime.Now;
        }

        /// <summary>
        /// An event without ReminderMinutes is never due. Otherwise it is due once now, in local
        /// time, passes the start minus the reminder offset, unless dismissed; for example a 10:00
        /// start with 15 reminder minutes becomes due after 9:45.
        /// </summary>
        public static bool IsReminderDue(BrainModels.CalendarEventRecord calendarEvent, DateTime now) {
            if (calendarEvent.ReminderMinutes.HasValue &&
                calendarEvent.LocalStartDateTime -
                TimeSpan.FromMinutes(calendarEvent.ReminderMinutes.Value) <
                now.ToLocalTime()) return !calendarEvent.IsDismissed;
            return false;
        }

        /// <summary>
        /// Inserts or overwrites, so a later Snooze call for the same event replaces the earlier
        /// until time.
        /// </summary>
        public void Snooze(Guid eventId, DateTime until) {
            if (lastAccess.ContainsKey(eventId))
                lastAccess[eventId] = until;
            else lastAccess.Add(eventId, until);
        }

        public Result.ThoughtRecord2 GetItemById(BrainModels.CalendarEventRecord calendarEvent) {
            return Repository.GetEventThought(OwnerId, calendarEvent);
        }

        public Result.ThoughtResult RespondToEvent(BrainModels.CalendarEventRecord calendarEvent,
            BrainModels.EventResponse response, BrainModels.RecurrenceScope scope) {
            // A virtual occurrence has no stored record of its own, so it is addressed by its
            // series id plus its local start time; a stored event is addressed by its own id with
            // no start time.
            if (calendarEvent.IsVirtual) {
                return Repository.RespondToEvent(OwnerId,
                    calendarEvent.RecurringEventId.Value, calendarEvent.LocalStartDateTime,
                    response, scope);
            }

            return Repository.RespondToEvent(OwnerId,
                ((BrainModels.Thought)calendarEvent).Id, null, response, scope);
        }

        public Result.Box<int> ImportEvents(List<BrainModels.CalendarEventRecord> events, Action<int> progress) {
            return Repository.ImportEvents(OwnerId, events, progress);
        }

        /// <summary>
        /// Both outputs stay empty unless the token's prefix is a key of FilterKeywords. The
        /// keyword is the lowercased prefix and the value is the rest of the token, also
        /// lowercased; for a recognized prefix "modified:", the token "modified:ABC" yields
        /// "modified:" and "abc".
        /// </summary>
        public void SplitToken(Match match, out string keyword, out string value) {
            keyword = value = "";
            var text = match.Value;
            var prefix = Regex.Match(text, DecodeText("¹\u009BØÀ", "")).Value;
            if (FilterKeywords.ContainsKey(prefix)) {
                keyword = prefix.ToLowerInvariant();
                value = text.Substring(keyword.Length).ToLowerInvariant();
            }
        }

        public BrainModels.Attachment CreateReport(string name,
            string query) {
            var settings = new BrainModels.ReportSettings(name);
            // An empty or null query skips all parsing and uploads the default settings for the
            // name.
            if (string.IsNullOrEmpty(query)) return CreateReport(settings, true);
            var tokens = TokenRegex.Matches(query);
            var reportType = BrainModels.ReportType.any;
            // Only the first matching token sets the report type; a value other than "type" or
            // "tag" leaves it at any.
            var typeToken = tokens.FirstOrDefault(token => token.Value.StartsWith(DecodeText("\0\u001B\u0017ä½", "\u0098à\räM\u0007ÐýÏ")));
            if (typeToken != null) {
                SplitToken(typeToken, out _, out var type);
                switch (type) {
                    case "type":
                        reportType = BrainModels.ReportType.type;
                        break;
                    case "tag":
                        reportType = BrainModels.ReportType.tag;
                        break;
                }
            }

            var accessType = BrainModels.ThoughtAccessType.Any;
            // As with the report type, only the first matching token counts, and an unrecognized
            // value keeps access at Any.
            var accessToken = tokens.FirstOrDefault(token => token.Value.StartsWith(DecodeText("ðûüÃÞÇ\u0081", "+ê³Ç\u0098L ")));
            if (accessToken != null) {
                SplitToken(accessToken, out _, out var access);
                switch (access) {
                    case "public":
                        accessType = BrainModels.ThoughtAccessType.Public;
                        break;
                    case "private":
                        accessType = BrainModels.ThoughtAccessType.Private;
                        break;
                }
            }

            var selectedTypes = new List<Guid>();
            var withTags = new List<Guid>();
            var withoutTags = new List<Guid>();
            foreach (var token in tokens) {
                // Every matching token adds one type id; values that do not parse as a Guid are
                // skipped without error.
                if (token.Value.StartsWith(DecodeText("ó÷åù\u0099", "\u0015nF½ª7±I"))) {
                    SplitToken(token, out _, out var typeId);
                    if (Guid.TryParse(typeId, out var result))
                        selectedTypes.Add(result);
                }
                else if (token.Value.StartsWith(DecodeText(" :\u0005S", "À´Â\u001CJ\u0093¦"))) {
                    SplitToken(token, out _, out var tagId);
                    // The query text before the tag token is checked for a negating suffix, which
                    // sends the tag to the excluded list instead of the required one.
                    var before = query.Remove(token.Index).Trim();
                    if (before.EndsWith(DecodeText("ïû", ""))
                        || before.EndsWith(DecodeText("ØNHZ", ""))) {
                        if (Guid.TryParse(tagId, out var result))
                            withoutTags.Add(result);
                    }
                    else {
                        if (Guid.TryParse(tagId, out var result))
                            withTags.Add(result);
                    }
                }
            }

            var startTime = DateTime.MinValue;
            var endTime = DateTime.MaxValue;
            var timeFilter = BrainModels.TimeFilterType.any;
            var dateToken = tokens.FirstOrDefault(token =>
                token.Value.StartsWith(DecodeText("ËÝÓÜ°®¶ã", "úÐÄ\u0018\u009DØø")));
            var anyDateToken = tokens.FirstOrDefault(token =>
                token.Value.StartsWith(DecodeText("", "")));
            // A token matched by the first prefix wins over one matched by the second when both
            // occur.
            var timeToken = dateToken ?? anyDateToken;
            if (timeToken != null) {
                SplitToken(timeToken, out var keyword, out var dateValue);
                // The keyword decides which timestamp the range applies to; any other keyword
                // filters on either.
                switch (keyword) {
                    case "created:":
                        timeFilter = BrainModels.TimeFilterType.created;
                        break;
                    case "modified:":
                        timeFilter = BrainModels.TimeFilterType.modified;
                        break;
                    default:
                        timeFilter = BrainModels.TimeFilterType.any;
                        break;
                }

                // The first date match sets the start and the next one sets the end. With only one
                // match the next match is unsuccessful and its empty value fails to parse, so
                // EndTime stays at MaxValue; an unparseable date leaves its bound at MinValue or
                // MaxValue.
                var dates = DateRegex.Matches(dateValue);
                if (dates.Count > 0) {
                    var first = dates[0];
                    var second = first.NextMatch();
                    if (DateTime.TryParse(first.Value, out var start))
                        startTime = start;
                    if (DateTime.TryParse(second.Value, out var end))
                        endTime = end;
                }
            }

            var searchText = query;
            // Tokens are removed from the last to the first, so removing one never shifts the
            // indexes of the tokens still to be removed; any token starting with a filter keyword
            // is removed, recognized value or not.
            for (var index = tokens.Count - 1; index >= 0; index--) {
                var token = tokens[index];
                if (FilterKeywords.Keys.FirstOrDefault(key =>
                        token.Value.StartsWith(key)) != null)
                    searchText = searchText.Remove(token.Index) +
                          searchText.Substring(token.Index + token.Length);
            }

            settings.ReportType = reportType;
            settings.ReportSortOrder = BrainModels.ReportSortOrder.alpha;
            settings.ReportThoughtAccessType = accessType;
            settings.SelectedTypes = selectedTypes;
            settings.WithTags = withTags;
            settings.WithoutTags = withoutTags;
            settings.StartTime = startTime;
            settings.EndTime = endTime;
            settings.TimeFilterType = timeFilter;
            settings.AttachmentFilter = BrainModels.AttachmentFilterType.any;
            settings.AttachmentsQueryTextEntry = "";
            settings.AttachmentsSizeTextEntry = "";
            settings.SearchFilterTextEntry = searchText;
            settings.ReportQuery = query;
            return CreateReport(settings, true);
        }

        public BrainModels.Attachment CreateReport(BrainModels.ReportSettings settings,
            bool asReport) {
            var path = Notifier.GetTempFilePath();
            // The using block closes the writer before FileInfo reads the file, so the length and
            // write time include all written JSON.
            using (var writer = new StreamWriter(path, false)) writer.Write(JsonConvert.SerializeObject(settings));
            var file = new FileInfo(path);
            var attachment = new BrainModels.Attachment(Context.RootId, OwnerId,
                BrainModels.Attachment.CalendarQuery.Attachment, settings.Name, "", file.Length,
                file.LastWriteTimeUtc, asReport
                    ? BrainModels.EventType.Report
                    : BrainModels.EventType.Query, 0d);
            // The location is the cloud file prefix followed by the new attachment's id, so it is
            // set only after the attachment exists.
            attachment.Location = Cloud.Locations.CloudFilePrefix + ((BrainModels.Thought)attachment).Id;
            using (var stream = File.OpenRead(path)) {
                // Uploads in New mode; on failure no notification is sent and null is returned in
                // place of the stored attachment.
                var result = Repository.UploadAttachment(Context.RootId, attachment, true, BrainModels.UploadMode.New, stream, path);
                if (result.Succeeded()) {
                    DataAccess.Notify(UserNotification.Create(
                        Messages.Format(DecodeText(
                            "ÍÃÝÛÉ¶ç\u0083¶¨\u0080¯\u009C\u0094d`bz\u007FQE\\T", "®µ*\u0011\u00ADOh(½jQ"), 0, false),
                        OwnerId, Context.BrainName,
                        UserNotification.Kind.Upload, NotificationLevel.Normal));
                    return result.Data.Attachments[0];
                }

                return null;
            }
        }

        /// <summary>
        /// Removals run first, then each changed id is fetched again and added, so an id in both
        /// sets ends up added if it still loads; ids that fail to load or come back null are
        /// skipped. Reminders are refreshed last so they see the updated events.
        /// </summary>
        public void RefreshCalendarEvents(HashSet<Guid> changedIds, HashSet<Guid> removedIds) {
            Tab.Events.RemoveEvents(removedIds);
            foreach (var id in changedIds) {
                var record = Repository.GetCalendarEvent(OwnerId, id);
                if (record.Succeeded() && record.CalendarEvent != null)
                    Tab.Events.AddEvent(record.CalendarEvent);
            }

            Reminders.Refresh();
        }

        public BrainModels.ThoughtItem FindItem(Guid itemId) {
            return Repository.GetItem(OwnerId, itemId).Item;
        }

        /// <summary>
        /// Unlike the single-id overload, this looks the item up through the thought it is linked
        /// to.
        /// </summary>
        public BrainModels.ThoughtItem FindItem(Guid thoughtId, Guid itemId) {
            return Repository.GetLinkedItem(OwnerId, thoughtId, itemId).Item;
        }

        public void SaveItem(BrainModels.ThoughtItem item) {
            Repository.SaveItem(OwnerId, item);
        }

        public void DeleteItem(Guid itemId) {
            Repository.DeleteItem(OwnerId, itemId);
        }

        private BrainModels.AttachmentRecord FindAttachmentRecord(Guid recordId) {
            return Repository.GetAttachmentRecord(OwnerId, recordId).Item;
        }

        private void StoreAttachmentRecord(BrainModels.AttachmentRecord record) {
            Repository.SaveAttachmentRecord(OwnerId, record);
        }

        public void RemoveAttachment(Guid attachmentId) {
            Repository.DeleteAttachment(OwnerId, attachmentId);
        }

        /// <summary>
        /// The record id comes from the owner and the source, and a new record is created and
        /// stored only when that lookup returns null, so an existing record is left unchanged.
        /// </summary>
        public void EnsureAttachment(AttachmentSources.AttachmentSource source) {
            var record = FindAttachmentRecord(AttachmentSources.GetRecordId(OwnerId, source));
            if (record == null) {
                record = AttachmentSources.CreateRecord(OwnerId, source);
                StoreAttachmentRecord(record);
            }
        }
    }
}
