/*
 * Part of an abstract partial class whose methods mostly forward to calls on
 * __x__x_x____x__x__x_xx_x, passing the shared field _x_x_xxxxx_xx___x_x_____ each time. The
 * largest method parses a free-text query with regex matches into a report object, recording
 * filter fields and the query text that is left. A second method writes that report as JSON to a
 * file, wraps the file in an attachment, and submits it through a stream. Other methods apply
 * changed and deleted ids to a cache, fetch, save and delete items, and run a call that may then
 * update state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Model = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using Results = WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;

namespace WelreLio._x____xx_x__x_____x__
{
    public abstract partial class __xx__x__xx____x__xx_x
    {
        public Results.__xxx_xx_x__x_x______xx_ _xxx__x___x__xxxx__x__xx(Model._x_xxxx_xx__x_xxxx_xx__x calendarEvent, Model._x_xx__xx___x__x___x__x_ changes, Model._x_xx_xx_xxxxxx__x_x options)
        {
            // A virtual event has no stored row of its own, so it is addressed by its recurring
            // event id plus its local start. A concrete event is addressed by its own Id, with a
            // null start.
            if (calendarEvent.IsVirtual)
            {
                return __x__x_x____x__x__x_xx_x.__xxx__xxx__xx_x__x_x__x(_x_x_xxxxx_xx___x_x_____, calendarEvent.RecurringEventId.Value, calendarEvent.LocalStartDateTime, changes, options);
            }
            return __x__x_x____x__x__x_xx_x.__xxx__xxx__xx_x__x_x__x(_x_x_xxxxx_xx___x_x_____, ((Model.__x_x_x________x__x____)calendarEvent).Id, null, changes, options);
        }
        public Results._xx__x_x__x___x____x<int> _x_x_xxxxx_xxx__x__(List<Model._x_xxxx_xx__x_xxxx_xx__x> calendarEvents, Action<int> progress)
        {
            return __x__x_x____x__x__x_xx_x.__xx_xx_x_xx_x___x__xx_x(_x_x_xxxxx_xx___x_x_____, calendarEvents, progress);
        }
        public void _xxx_x_xx_x__xx_xxx__(Match match, out string key, out string value)
        {
            // Both outputs start empty, so a match whose prefix is not a known key yields "" for
            // the key and "" for the value.
            key = value = "";
            var text = match.Value;
            // The prefix is the part of the token that the pattern finds, and it is looked up
            // unchanged in the key dictionary.
            var prefix = Regex.Match(text, __x_xxxx____xxxxxx____x_("Hl\t\u0013", "")).Value;
            if (_x_xxxxx_x_xxx_x__x_xx__.ContainsKey(prefix))
            {
                key = prefix.ToLowerInvariant();
                // The value is the rest of the token after a prefix of the same length,
                // lowercased. This is why the callers' switch labels are all lowercase.
                value = text.Substring(key.Length).ToLowerInvariant();
            }
        }
        public Model.__x__xx___xx_xx_x_x_____ __xxxx__xxxxxx_xxxx__x__(string name, string query)
        {
            var report = new Model.____xx___xxxx_______xxxx(name);
            if (string.IsNullOrEmpty(query))
            {
                // An empty or null query still produces a saved hidden report, with every filter
                // left at its default.
                return __xxxx__xxxxxx_xxxx__x__(report, isHidden: true);
            }
            var matchCollection = ___x____xx___xxx_x_x__x.Matches(query);
            var reportType = Model._xxx__x___xx_xx__xx__x.FOLD_DOWN;
            // Only the first token with this prefix counts. A value other than "type" or "tag"
            // falls back to FOLD_DOWN.
            Match match = matchCollection.FirstOrDefault((Match m) => m.Value.StartsWith(__x_xxxx____xxxxxx____x_("=4\n\u000FH", "")));
            if (match != null)
            {
                _xxx_x_xx_x__xx_xxx__(match, out var _, out var value);
                switch (value)
                {
                    case "type":
                        reportType = Model._xxx__x___xx_xx__xx__x.TYPE_SEARCH;
                        break;
                    case "tag":
                        reportType = Model._xxx__x___xx_xx__xx__x.TAG_SEARCH;
                        break;
                    default:
                        reportType = Model._xxx__x___xx_xx__xx__x.FOLD_DOWN;
                        break;
                }
            }
            var reportThoughtAccessType = Model.______xxx_x_xx_x____xxx_.NO_SPECIFIC_ACCESS_DISTINCTION;
            // As with the type token, only the first access token is read. Any value other than
            // "public" or "private" means no access distinction.
            Match accessMatch = matchCollection.FirstOrDefault((Match m) => m.Value.StartsWith(__x_xxxx____xxxxxx____x_("zAJUDM\u007F", "We¤¹^o\r¾ä")));
            if (accessMatch != null)
            {
                _xxx_x_xx_x__xx_xxx__(accessMatch, out var _, out var accessValue);
                switch (accessValue)
                {
                    case "public":
                        reportThoughtAccessType = Model.______xxx_x_xx_x____xxx_.PUBLIC;
                        break;
                    case "private":
                        reportThoughtAccessType = Model.______xxx_x_xx_x____xxx_.PRIVATE;
                        break;
                    default:
                        reportThoughtAccessType = Model.______xxx_x_xx_x____xxx_.NO_SPECIFIC_ACCESS_DISTINCTION;
                        break;
                }
            }
            List<Guid> selectedTypes = new List<Guid>();
            List<Guid> withTags = new List<Guid>();
            List<Guid> withoutTags = new List<Guid>();
            // Each matching token is visited, so several type or tag tokens add several ids.
            // Values that fail Guid.TryParse are dropped without an error.
            foreach (Match item in matchCollection)
            {
                if (item.Value.StartsWith(__x_xxxx____xxxxxx____x_("eaoC\u0017", " ·;ýå")))
                {
                    _xxx_x_xx_x__xx_xxx__(item, out var _, out var typeValue);
                    if (Guid.TryParse(typeValue, out var typeId))
                    {
                        selectedTypes.Add(typeId);
                    }
                }
                else
                {
                    // Tokens with neither prefix are skipped here. The removal loop below may
                    // still strip them from the text.
                    if (!item.Value.StartsWith(__x_xxxx____xxxxxx____x_(" :\u0005S", "")))
                    {
                        continue;
                    }
                    _xxx_x_xx_x__xx_xxx__(item, out var _, out var tagValue);
                    // The query text before the tag token, trimmed, is checked for either of two
                    // endings. A match puts the tag in the excluded list, and no match puts it in
                    // the required list.
                    string text = query.Remove(item.Index).Trim();
                    if (text.EndsWith(__x_xxxx____xxxxxx____x_("\u0094\u0096", "§×¿uÎ\u008AÃìqü´ä\u0008")) || text.EndsWith(__x_xxxx____xxxxxx____x_("L=5Õ", "")))
                    {
                        if (Guid.TryParse(tagValue, out var excludedTagId))
                        {
                            withoutTags.Add(excludedTagId);
                        }
                    }
                    else if (Guid.TryParse(tagValue, out var tagId))
                    {
                        withTags.Add(tagId);
                    }
                }
            }
            // MinValue and MaxValue are the defaults and leave either side of the time range open.
            DateTime startTime = DateTime.MinValue;
            DateTime endTime = DateTime.MaxValue;
            Model.___x_xxxx_x___x_xxxxxx timeFilterType = Model.___x_xxxx_x___x_xxxxxx.NONE;
            Match firstTimeMatch = matchCollection.FirstOrDefault((Match m) => m.Value.StartsWith(__x_xxxx____xxxxxx____x_("Ü´¨µ¯\u0087\u008DÊ", "-T\u0085¸]é")));
            Match secondTimeMatch = matchCollection.FirstOrDefault((Match m) => m.Value.StartsWith(__x_xxxx____xxxxxx____x_("\u0096lnx~vCI\u000E", "ó'0°B\u008C\u000Fíî[")));
            // The second time pattern is used only when no token matches the first.
            if (firstTimeMatch == null)
            {
                firstTimeMatch = secondTimeMatch;
            }
            Match timeMatch = firstTimeMatch;
            if (timeMatch != null)
            {
                _xxx_x_xx_x__xx_xxx__(timeMatch, out var timeKey, out var timeValue);
                // The key keeps its trailing colon. Any other key gives NONE, but dates in the
                // value are still parsed below.
                switch (timeKey)
                {
                    case "created:":
                        timeFilterType = Model.___x_xxxx_x___x_xxxxxx.CREATED;
                        break;
                    case "modified:":
                        timeFilterType = Model.___x_xxxx_x___x_xxxxxx.MODIFIED_FROM;
                        break;
                    default:
                        timeFilterType = Model.___x_xxxx_x___x_xxxxxx.NONE;
                        break;
                }
                var dateMatches = _x_xxxx___x____xxxx_xx.Matches(timeValue);
                if (dateMatches.Count > 0)
                {
                    var firstDate = dateMatches[0];
                    // NextMatch on the first date gives the second date. With only one date, the
                    // second match is empty and fails TryParse, so endTime stays MaxValue. For
                    // example, one parsable date sets only startTime.
                    var secondDate = firstDate.NextMatch();
                    if (DateTime.TryParse(firstDate.Value, out var parsedStart))
                    {
                        startTime = parsedStart;
                    }
                    if (DateTime.TryParse(secondDate.Value, out var parsedEnd))
                    {
                        endTime = parsedEnd;
                    }
                }
            }
            var searchFilterTextEntry = query;
            // The loop runs backwards so that each token is cut out before any token to its left.
            // For tokens at index 0 and 10, removing the one at 10 first leaves index 0 still
            // valid.
            for (var i = matchCollection.Count - 1; i >= 0; i--)
            {
                var oldValue = matchCollection[i];
                // FirstOrDefault returns null when no dictionary key is a prefix of the token, so
                // such tokens stay in the search text.
                if (_x_xxxxx_x_xxx_x__x_xx__.Keys.FirstOrDefault((string key) => oldValue.Value.StartsWith(key)) != null)
                {
                    // The text before the token is joined to the text after it, dropping exactly
                    // Length characters.
                    searchFilterTextEntry = searchFilterTextEntry.Remove(oldValue.Index) + searchFilterTextEntry.Substring(oldValue.Index + oldValue.Length);
                }
            }
            report.ReportType = reportType;
            // The sort order is always DATE_EDITED, and attachment filters are reset, whatever the
            // query says.
            report.ReportSortOrder = Model._xxx___xx_xx____xx_xxx.DATE_EDITED;
            report.ReportThoughtAccessType = reportThoughtAccessType;
            report.SelectedTypes = selectedTypes;
            report.WithTags = withTags;
            report.WithoutTags = withoutTags;
            report.StartTime = startTime;
            report.EndTime = endTime;
            report.TimeFilterType = timeFilterType;
            report.AttachmentFilter = Model.__xx_x__x_xx__x______x_x.Any;
            report.AttachmentsQueryTextEntry = "";
            report.AttachmentsSizeTextEntry = "";
            report.SearchFilterTextEntry = searchFilterTextEntry;
            // The full original query is kept alongside the stripped search text.
            report.ReportQuery = query;
            return __xxxx__xxxxxx_xxxx__x__(report, isHidden: true);
        }
        public Model.__x__xx___xx_xx_x_x_____ __xxxx__xxxxxx_xxxx__x__(Model.____xx___xxxx_______xxxx report, bool isHidden)
        {
            var text = ____x__x_x___x_xx_xxx_xx._x_______x_xxx__xxx__();
            // append: false overwrites any earlier content at the path, so the file holds only
            // this report's JSON.
            using (var streamWriter = new StreamWriter(text, append: false))
            {
                streamWriter.Write(JsonConvert.SerializeObject(report));
            }
            // FileInfo is read after the writer is disposed, so Length and LastWriteTimeUtc
            // reflect the flushed JSON.
            var fileInfo = new FileInfo(text);
            var attachment = new Model.__x__xx___xx_xx_x_x_____(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, _x_x_xxxxx_xx___x_x_____, Model.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.Report, report.Name, "", fileInfo.Length, fileInfo.LastWriteTimeUtc, isHidden ? Model.__xxx_xx_x_x_xx_x____x_x.IS_HIDDEN_REPORT_CREATED : Model.__xxx_xx_x_x_xx_x____x_x.IS_REPORT_CREATED, 0d);
            // Location is built from a fixed prefix plus the new attachment's own Id.
            attachment.Location = WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.__x__xx_xx___x_x_xxx_x._____x_x___x___xxxxx_xx + ((Model.__x_x_x________x__x____)attachment).Id.ToString();
            // The file is reopened for reading and handed to the call as a stream, along with its
            // path. The stream is disposed when the call returns.
            using (var stream = File.OpenRead(text))
            {
                var message = __x__x_x____x__x__x_xx_x.__xx_xx_xx__x__xx_xxxx(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, attachment, true, Model._xxxxxxxx___xxxxx_xx_x_.Account, stream, text);
                // Only on success is the notification posted and the first returned attachment
                // given back. A failed call returns null.
                if (message.___x__x____x__x_xxx_x___())
                {
                    __xx___xxxx_x__x___xxx._xxx_x__x_x__x__x_xx__x_(WelreLio._xx_xx_x___xxx_x_xx__.____xxx_x_xxx__xx_x_x__._xx_xxx__xx___xxx_xx_x(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("òÂÞÚÎ·ä\u0082¹©\u0083®\u009B\u0095eccu~RD[U", ""), 0, false), _x_x_xxxxx_xx___x_x_____, __x_x_x_x_x_x___x_xx._xxx_x__x_xxxx_x___x_, WelreLio._xx_xx_x___xxx_x_xx__.____xxx_x_xxx__xx_x_x__._x__xx_xxx_xxxx__xxxxxxx.New_Edit, WelreLio._xx_xx_x___xxx_x_xx__._xx_xxx____x_x______xx_x.Searching));
                    return message.Data.Attachments[0];
                }
                return null;
            }
        }
        public void _x__x___x_x_xx_xx_xxxxx(HashSet<Guid> changedIds, HashSet<Guid> deletedIds)
        {
            // Deleted ids are handed over first, then each changed id is fetched again.
            __xx_x__xxx_x__xx_xxx_x._x_xxxx__xx_xxx_xx___x_.__x_x_x_x_xxxx(deletedIds);
            foreach (Guid item in changedIds)
            {
                var result = __x__x_x____x__x__x_xx_x.___x_xxxx_x____x__x___(_x_x_xxxxx_xx___x_x_____, item);
                // An item is forwarded only if its fetch succeeded and produced an event. Failed
                // or empty fetches are skipped without an error.
                if (result.___x__x____x__x_xxx_x___() && result.CalendarEvent is not null)
                {
                    __xx_x__xxx_x__xx_xxx_x._x_xxxx__xx_xxx_xx___x_.__x__x__x_x_xxxxx__x_x(result.CalendarEvent);
                }
            }
            // This call runs once after the whole loop, not once per item.
            __xx___xxx__x__xx__xx_._x_______xx__xxxx__x_x_();
        }
        public Model.____x__x____xxx_xx_xxx __x__xx__x__x_xx____x(Guid id)
        {
            return __x__x_x____x__x__x_xx_x._xxxxxx____xx____xxx(_x_x_xxxxx_xx___x_x_____, id).Item;
        }
        public Model.____x__x____xxx_xx_xxx __xx_xxx_xxxx__xxxx_x___(Guid firstId, Guid secondId)
        {
            return __x__x_x____x__x__x_xx_x._xx_xxxxx_xx_xx__xxx___(_x_x_xxxxx_xx___x_x_____, firstId, secondId).Item;
        }
        public void _xx__xx_xx_xxxx_x_xxxxxx(Model.____x__x____xxx_xx_xxx item)
        {
            __x__x_x____x__x__x_xx_x._x___x__x__x_x_xx_x__x__(_x_x_xxxxx_xx___x_x_____, item);
        }
        public void __x_x______x_x__x_x_x__(Guid id)
        {
            __x__x_x____x__x__x_xx_x._xxx_xx___x__xx___x___(_x_x_xxxxx_xx___x_x_____, id);
        }
        private Model._x________xxx_xx__x_xx__ _x_xx__xx___x_xx_x__x_x_(Guid id)
        {
            return __x__x_x____x__x__x_xx_x._____x_xx_x_xxx_xx_xxx(_x_x_xxxxx_xx___x_x_____, id).Item;
        }
        private void _xxxx_x____xxxx_x____xx_(Model._x________xxx_xx__x_xx__ attachment)
        {
            __x__x_x____x__x__x_xx_x._____x_xx__xx__xx_xx_x__(_x_x_xxxxx_xx___x_x_____, attachment);
        }
        public void _x_x_xxxx_xx_xxx__xx__xx(Guid id)
        {
            __x__x_x____x__x__x_xx_x.____xx____x_xx___x__x__x(_x_x_xxxxx_xx___x_x_____, id);
        }
        public void __xxxx_xxx__xxx_______x_(WelreLio._xx_xx_x___xxx_x_xx__._xxx_x_____xx_xxx__x__xx.__x__xx__x___xxx_xxxx_x source)
        {
            var anAttachment = _x_xx__xx___x_xx_x__x_x_(WelreLio._xx_xx_x___xxx_x_xx__._xxx_x_____xx_xxx__x__xx._x_x_x__x_x___xxx___x(_x_x_xxxxx_xx___x_x_____, source));
            // A new attachment is built and stored only when the lookup finds none, so repeated
            // calls with the same source do not create duplicates.
            if (anAttachment is null)
            {
                anAttachment = WelreLio._xx_xx_x___xxx_x_xx__._xxx_x_____xx_xxx__x__xx._____x_________xx__x_x(_x_x_xxxxx_xx___x_x_____, source);
                _xxxx_x____xxxx_x____xx_(anAttachment);
            }
        }
        public Results.___xxx__x_xxxx_xxx_xxxx __x______x__x_xxx_x____(List<Guid> ids, Guid targetId, Dictionary<Guid, Guid> idMap, bool force)
        {
            var result = __x__x_x____x__x__x_xx_x._xxxxx_x___x_xx_xx_xx__(_x_x_xxxxx_xx___x_x_____, ids, targetId, idMap, ___x_x___x__x_xxx__x_xxx);
            if (result.___x__x____x__x_xxx_x___())
            {
                // Only the first thought in the result is used.
                var thought = result.Thoughts[0];
                // When force is set or ForgottenDateTime has a value, the thought is passed with
                // true and null. Otherwise several calls are made with the thought's id.
                if (force || __x_xx_x________xx__x_x_.ForgottenDateTime.HasValue)
                {
                    __xxx__x_______x_x___xx_(((Model.__x_x_x________x__x____)thought).Id, true, null);
                }
                else
                {
                    // The guid is captured before the thought's id is passed on, and it is passed
                    // afterwards only if it has a value.
                    var guid = ____x__xxxxxxxx__xxxx_xx._x______xxx_x_____x_xx_x();
                    __xx_x__xxx_x__xx_xxx_x._x__x_x__xx____x___x___x.__x_x____x__x___xx_xxx__(((Model.__x_x_x________x__x____)thought).Id);
                    ____x__xxxxxxxx__xxxx_xx.__x_x____x__x___xx_xxx__(((Model.__x_x_x________x__x____)thought).Id);
                    if (guid.HasValue)
                    {
                        ____x__xxxxxxxx__xxxx_xx.__x_x____x__x___xx_xxx__(guid.Value);
                    }
                    __xx_x__xxx_x__xx_xxx_x.__xx_x_x__xxx_x__x_____();
                }
                // This call runs on every successful result, in either branch. The result is
                // returned unchanged whether or not the call succeeded.
                __x_xxx_x__x_x__x_x_._xx_xx_x__xxx___xxxxx__x();
            }
            return result;
        }
    }
}
