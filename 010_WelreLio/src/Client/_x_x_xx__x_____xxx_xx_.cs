/*
 * Most operations here hand off to __xxxxxxx____x___xxx, passing __x_xxx__xxx_xx_x__x___ as the
 * first argument: calendar events, records, settings and pasting thoughts. The report path is the
 * longest one. CreateReport(name, query) runs a keyword regex over a search query, uses
 * SplitKeyword to split each match into a lowercased key and value, and fills a report object from
 * those matches. CreateReport(report, redacted) then writes that object to a file as JSON and
 * uploads the file as an attachment. RefreshCalendarEvents applies removals first, then re-fetches
 * each changed event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;


namespace WelreLio.Client {
public abstract partial class _x_x_xx__x_____xxx_xx_ {
    /// <summary>
    /// Every encoded prefix and marker used below is turned into plain text by this helper before
    /// any comparison.
    /// </summary>
    private static string ___xx_x_xxx_xx__xx______(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);


    public WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____xxx__xx_______xx CreateCalendarEvent(WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____xxxx______x_____xx__ calendarEvent) {
        return __xxxxxxx____x___xxx._x__x_xxx_x______x__xx__(__x_xxx__xxx_xx_x__x___, calendarEvent);
    }

    public WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_x______x___xx_xxx__xx UpdateCalendarEvent(
        WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____xxxx______x_____xx__ calendarEvent,
        WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x_xx___x__xxxxxxxx_x change,
        WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____xx____x__x_x____xxx scope) {
        // A virtual occurrence has no Id of its own. It is addressed by its recurring event id
        // plus its local start time. A stored event is addressed by its entity Id with a null
        // occurrence time.
        if (calendarEvent.IsVirtual) {
            return __xxxxxxx____x___xxx._x__x__xx_x____xx__xxxx_(__x_xxx__xxx_xx_x__x___, calendarEvent.RecurringEventId.Value, calendarEvent.LocalStartDateTime, change, scope);
        }
        return __xxxxxxx____x___xxx._x__x__xx_x____xx__xxxx_(__x_xxx__xxx_xx_x__x___, ((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)calendarEvent).Id, default(DateTime?), change, scope);
    }

    /// <summary>
    /// The progress callback is passed straight through, so how often it is called and what it
    /// reports depend on the callee.
    /// </summary>
    public WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<int> ImportCalendarEvents(List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____xxxx______x_____xx__> calendarEvents, Action<int> progress) {
        return __xxxxxxx____x___xxx._x____x_xx_xxxx______x(__x_xxx__xxx_xx_x__x___, calendarEvents, progress);
    }

    /// <summary>
    /// Both outputs stay empty unless the prefix found by the regex is a key of
    /// __xx__xxx_xxxx__xx__xx_. That lookup uses the prefix in its original case. For a match of
    /// eight characters whose prefix is five, key is the prefix lowercased and value is the last
    /// three characters, lowercased.
    /// </summary>
    public void SplitKeyword(Match match, out string key, out string value) {
        key = value = "";
        var text = match.Value;
        var prefix = Regex.Match(text, ___xx_x_xxx_xx__xx______("Ìàµ\u009F", "")).Value;
        if (__xx__xxx_xxxx__xx__xx_.ContainsKey(prefix)) {
            key = prefix.ToLowerInvariant();
            value = text.Substring(key.Length).ToLowerInvariant();
        }
    }

    public WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x CreateReport(string name, string query) {
        var report = new WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._____xxxxx_x_xx_x__xxx__(name);
        // With a null or empty query, the report is uploaded with only its name set and every
        // other field left at the values its constructor gives.
        if (string.IsNullOrEmpty(query)) {
            return CreateReport(report, true);
        }
        // All keyword tokens are found once. Each filter below then picks its tokens by checking
        // whether the token text starts with a decoded prefix.
        var matches = _____xxx_x_____xx___x___.Matches(query);
        var reportType = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxxx_xx_x_x_x_x___x__x_.Thoughts;
        // Only the first matching token counts. A value other than "type" or "tag" leaves the
        // report type at Thoughts.
        var typeMatch = matches.FirstOrDefault(match => match.Value.StartsWith(___xx_x_xxx_xx__xx______("\u0015ìâ÷\u00A0", "ÞÏjeE£\u0016\u0093ñ47")));
        if (typeMatch != null) {
            SplitKeyword(typeMatch, out var typeKey, out var typeValue);
            switch (typeValue) {
                case "type":
                    reportType = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxxx_xx_x_x_x_x___x__x_.Types;
                    break;
                case "tag":
                    reportType = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxxx_xx_x_x_x_x___x__x_.Tags;
                    break;
            }
        }
        // Only the values "public" and "private" narrow visibility. Any other value keeps
        // AllVisibility.
        var accessType = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxx_xx__xx____xxxxx__x.AllVisibility;
        var accessMatch = matches.FirstOrDefault(match => match.Value.StartsWith(___xx_x_xxx_xx__xx______("ÇÎ×Þ±ºê", "\u001Eê±ë\u001D:b")));
        if (accessMatch != null) {
            SplitKeyword(accessMatch, out var accessKey, out var accessValue);
            switch (accessValue) {
                case "public":
                    accessType = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxx_xx__xx____xxxxx__x.PublicOnly;
                    break;
                case "private":
                    accessType = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxx_xx__xx____xxxxx__x.PrivateOnly;
                    break;
            }
        }
        var selectedTypes = new List<Guid>();
        var withTags = new List<Guid>();
        var withoutTags = new List<Guid>();
        // Unlike the single-use filters above, every token is scanned here, so repeated type or
        // tag tokens accumulate. Ids that fail Guid parsing are dropped without error.
        foreach (var match in matches) {
            if (match.Value.StartsWith(___xx_x_xxx_xx__xx______("/\u001B\u0019\u0015M", ";\u000E!ðÊ\t^8K\u001B¿"))) {
                SplitKeyword(match, out var key, out var typeId);
                if (Guid.TryParse(typeId, out var guid)) {
                    selectedTypes.Add(guid);
                }
            } else if (match.Value.StartsWith(___xx_x_xxx_xx__xx______("ÙÕÜø", "\u00A0x.fc¯evK\u0019"))) {
                SplitKeyword(match, out var key, out var tagId);
                // before is the query text ahead of this token, trimmed. If it ends with either
                // decoded marker, the tag is treated as excluded and goes to withoutTags.
                // Otherwise it goes to withTags.
                var before = query.Remove(match.Index).Trim();
                if (before.EndsWith(___xx_x_xxx_xx__xx______("\\®", "")) || before.EndsWith(___xx_x_xxx_xx__xx______("", "y\u001DÎY±|M\u009B°ñ"))) {
                    if (Guid.TryParse(tagId, out var guid)) {
                        withoutTags.Add(guid);
                    }
                } else {
                    if (Guid.TryParse(tagId, out var guid)) {
                        withTags.Add(guid);
                    }
                }
            }
        }
        var startTime = DateTime.MinValue;
        var endTime = DateTime.MaxValue;
        var timeFilterType = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx__x_x_x__x_______.NotSet;
        // A token with the first prefix wins even if a token with the second prefix appears
        // earlier in the query.
        var dateMatch = matches.FirstOrDefault(match => match.Value.StartsWith(___xx_x_xxx_xx__xx______("îæþÃÝÕÓ\u0084", "")))
               ?? matches.FirstOrDefault(match => match.Value.StartsWith(___xx_x_xxx_xx__xx______("êáñõÅÃÔÜ\u0085", "\u0019Ñ«ð}\u0086")));
        if (dateMatch != null) {
            SplitKeyword(dateMatch, out var dateKey, out var dateValue);
            // dateKey has already been lowercased by SplitKeyword, so only an exact "created:" or
            // "modified:" selects a filter type. Anything else leaves it NotSet, but the date
            // range is still parsed.
            switch (dateKey) {
                case "created:":
                    timeFilterType = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx__x_x_x__x_______.Created;
                    break;
                case "modified:":
                    timeFilterType = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx__x_x_x__x_______.Modified;
                    break;
                default:
                    timeFilterType = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx__x_x_x__x_______.NotSet;
                    break;
            }
            // The first date found sets the start and the next one sets the end. With a single
            // date, NextMatch is unsuccessful and its Value is empty, so TryParse fails and
            // endTime stays DateTime.MaxValue. Unparsable text leaves both bounds at their
            // extremes.
            var dates = _______xx__x_xx___x___.Matches(dateValue);
            if (dates.Count > 0) {
                var first = dates[0];
                var second = first.NextMatch();
                if (DateTime.TryParse(first.Value, out var start)) {
                    startTime = start;
                }
                if (DateTime.TryParse(second.Value, out var end)) {
                    endTime = end;
                }
            }
        }

        var searchText = query;
        // Tokens are removed from last to first so that each removal does not shift the Index of
        // earlier tokens. Removing the first token before the second would cut the wrong span.
        // Only tokens starting with a known keyword are removed, and the surrounding spaces are
        // kept.
        for (var index = matches.Count - 1; index >= 0; index--) {
            var keywordMatch = matches[index];
            var keyword = __xx__xxx_xxxx__xx__xx_.Keys.FirstOrDefault(prefix => keywordMatch.Value.StartsWith(prefix));
            if (keyword != null) {
                searchText = searchText.Remove(keywordMatch.Index) + searchText.Substring(keywordMatch.Index + keywordMatch.Length);
            }
        }
        // Sort order and the attachment settings are fixed here rather than taken from the query.
        // ReportQuery keeps the untouched query, while SearchFilterTextEntry holds only the free
        // text left after keywords were removed.
        report.ReportType = reportType;
        report.ReportSortOrder = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xxxx_____xxxxx_x_x.Recent;
        report.ReportThoughtAccessType = accessType;
        report.SelectedTypes = selectedTypes;
        report.WithTags = withTags;
        report.WithoutTags = withoutTags;
        report.StartTime = startTime;
        report.EndTime = endTime;
        report.TimeFilterType = timeFilterType;
        report.AttachmentFilter = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___xx_xxx_xxxxxxxxxxxx__.Hidden;
        report.AttachmentsQueryTextEntry = "";
        report.AttachmentsSizeTextEntry = "";
        report.SearchFilterTextEntry = searchText;
        report.ReportQuery = query;

        return CreateReport(report, true);
    }

    /// <summary>
    /// The report is written to a path from ___xxx__xxxxxx_xx___x_, replacing any existing file.
    /// The using block closes the writer before FileInfo reads the file, so the recorded Length and
    /// LastWriteTimeUtc describe the finished JSON.
    /// </summary>
    public WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x CreateReport(WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._____xxxxx_x_xx_x__xxx__ report, bool redacted) {
        var path = ___xxx__xxxxxx_xx___x_.___x___x_x___x___x__x___();
        using (var writer = new StreamWriter(path, false)) {
            writer.Write(JsonConvert.SerializeObject(report));
        }
        var fileInfo = new FileInfo(path);
        var attachment = new WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x(
            __x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx,
            __x_xxx__xxx_xx_x__x___,
            WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.File,
            report.Name,
            "",
            fileInfo.Length,
            fileInfo.LastWriteTimeUtc,
            redacted
                ? WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.Rtf_RedactedMarkdown
                : WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.Rtf_STNMarkdown,
            0d);
        // Location is the fixed prefix followed by the Id the attachment got in its constructor.
        attachment.Location = WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._x__xxxxxx__x_xx__xxx_x_ + attachment.Id.ToString();

        // The file is reopened for reading and streamed to the upload. On success the first
        // attachment in the response is returned, after ___x__x_x___x__xxx_x is notified. Any
        // other outcome returns null.
        using (var stream = File.OpenRead(path)) {
            var response = __xxxxxxx____x___xxx._x____xxx_x__x_x_xxxx_xx(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, attachment, true, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._____xx___x_x__x_xxxxxx.Hard, stream, path);
            if (response._xxx___x_x__x_x__x_x__x_()) {
                ___x__x_x___x__xxx_x._xx____x______x_xx_xxxxx(WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_._x_x_xx_x_xxxxx_xx_x_(
                    WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("gY3%#,q5\u000C\u0002\u001EÁæþñ÷×ÁÒÎ¨§¡", "2SÙÕ\u008E°\u008C"), 0, false),
                    __x_xxx__xxx_xx_x__x___,
                    __x__x_xxxxxx___xxx___x.____xxxxx_xx_xx_xxxx_x_,
                    WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.Incomplete,
                    WelreLio._xxx_____xx_x_x_xx__x._x__xx_xxxx___x_x_xx____.Equal));
                return response.Data.Attachments[0];
            }
        }

        return null;
    }

    /// <summary>
    /// Removals are applied before changed events are fetched. Each changed id needs its own
    /// request, and only successful responses that carry an event are applied.
    /// __x_xxx___x__x__x___x_x is called once, after the loop, rather than once per event.
    /// </summary>
    public void RefreshCalendarEvents(HashSet<Guid> changedEventIds, HashSet<Guid> removedEventIds) {
        _x_x_xxx__xx__xx__x_xxx_._xx_xx_xxxxxx_x__xx__x._x_x__x__x_xxxx_xx_xx_(removedEventIds);

        foreach (var eventId in changedEventIds) {
            var response = __xxxxxxx____x___xxx.___xxxxx__x__xxx__x_xx__(__x_xxx__xxx_xx_x__x___, eventId);
            if (response._xxx___x_x__x_x__x_x__x_() && response.CalendarEvent != null) {
                _x_x_xxx__xx__xx__x_xxx_._xx_xx_xxxxxx_x__xx__x.__x_________x__x___xx__x(response.CalendarEvent);
            }
        }

        __x_xxx___x__x__x___x_x.___xx____xxxx__xx___x_xx();
    }

    /// <summary>
    /// The response is not checked for success here; its Item is returned as it is.
    /// </summary>
    public WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xx__x____x_x_xx__x_x GetRecord(Guid id) {
        return __xxxxxxx____x___xxx.__x_x_____xxx_x_x_x__xxx(__x_xxx__xxx_xx_x__x___, id).Item;
    }

    public WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xx__x____x_x_xx__x_x FindRecord(Guid ownerId, Guid id) {
        return __xxxxxxx____x___xxx._x_x__xxxx_x__x___xxxx(__x_xxx__xxx_xx_x__x___, ownerId, id).Item;
    }

    public void SaveRecord(WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xx__x____x_x_xx__x_x record) {
        __xxxxxxx____x___xxx.__xxx___xx____x_x__xx_(__x_xxx__xxx_xx_x__x___, record);
    }

    public void DeleteRecord(Guid id) {
        __xxxxxxx____x___xxx._xx_xx_x_x__xx_x__xxx__(__x_xxx__xxx_xx_x__x___, id);
    }

    private WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_______x_xxx___x___x_ GetSetting(Guid id) {
        return __xxxxxxx____x___xxx.__x_xxx__x____xx______xx(__x_xxx__xxx_xx_x__x___, id).Item;
    }

    private void SaveSetting(WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_______x_xxx___x___x_ setting) {
        __xxxxxxx____x___xxx.___x____x__xx_xxxx__xxx(__x_xxx__xxx_xx_x__x___, setting);
    }

    public void DeleteSetting(Guid id) {
        __xxxxxxx____x___xxx._xx_x_xx__x_x___xx_xx___(__x_xxx__xxx_xx_x__x___, id);
    }

    /// <summary>
    /// A default setting is created and saved only when lookup by the id derived from kind finds
    /// nothing. An existing setting is left unchanged.
    /// </summary>
    public void EnsureSetting(WelreLio._xxx_____xx_x_x_xx__x._x__xx___x__x_x_x_x_xx__._xx____xx__x_x_xxx_xx_x_ kind) {
        var setting = GetSetting(WelreLio._xxx_____xx_x_x_xx__x._x__xx___x__x_x_x_x_xx__.__x_x___xxxxxx__xxx__x__(__x_xxx__xxx_xx_x__x___, kind));
        if (setting == null) {
            setting = WelreLio._xxx_____xx_x_x_xx__x._x__xx___x__x_x_x_x_xx__.__xxxxx_x___xxx_xx_x_xx(__x_xxx__xxx_xx_x__x___, kind);
            SaveSetting(setting);
        }
    }

    /// <summary>
    /// The pasted thoughts, target and id map go out in one request, and the response is returned
    /// whether or not it succeeded.
    /// </summary>
    public WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x.__xxxxx_xxx_xxx_x___x__ PasteThoughts(List<Guid> thoughtIds, Guid targetId, Dictionary<Guid, Guid> idMap, bool activate) {
        var response = __xxxxxxx____x___xxx.__xx_x__xx__x_xx_____(__x_xxx__xxx_xx_x__x___, thoughtIds, targetId, idMap, __x_xx____xx__x_x__x___);
        if (response._xxx___x_x__x_x__x_x__x_()) {
            // On success, follow-up work only involves the first thought in the response.
            var thought = response.Thoughts[0];
            // If activation was asked for, or ForgottenDateTime is set, the pasted thought goes to
            // ___xxxx__x_xx_x_xxxx_x. Otherwise the previously current id is read first, the new
            // id is passed to __xxx___x_xxx_______x, and then the previous id is passed again.
            // That makes the previous id the last value handed over.
            if (activate || _x_xxx__xx_x_xx__xx__x__.ForgottenDateTime != null) {
                ___xxxx__x_xx_x_xxxx_x(thought.Id, true, null);
            } else {
                var previousId = __x______x__x_x_x_xxx.__x______xx___xxxx__x_();
                _x_x_xxx__xx__xx__x_xxx_._______x__x___xx_x___xxx.__xxx___x_xxx_______x(thought.Id);
                __x______x__x_x_x_xxx.__xxx___x_xxx_______x(thought.Id);
                if (previousId.HasValue) {
                    __x______x__x_x_x_xxx.__xxx___x_xxx_______x(previousId.Value);
                }
                _x_x_xxx__xx__xx__x_xxx_.__x_xx_x_xx_____x___xxx_();
            }
            // This call runs after every successful paste, on either branch.
            _xx_x_x___x_xxxx__xxx__._xx_x__x__xx_x__x___x_x_();
        }
        return response;
    }
}
}
