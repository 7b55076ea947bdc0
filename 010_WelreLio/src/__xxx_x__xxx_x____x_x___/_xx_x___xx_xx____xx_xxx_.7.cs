/*
 * Turns search-query text into saved report attachments, and forwards calendar, field,
 * field-definition and thought operations to a shared service using the stored
 * `_xx__x___x__x__xx____x_` value. The query path runs in a fixed order:
 * `_x_x_xx__x__x__xx_x__x(string, string)` finds regex matches and splits each one into key and
 * value with `___xx_x___x_xxxxxx__xxx_`. It reads report type, access, type ids, tags and a time
 * window from those parts and cuts the matched tokens out of the free text. It then hands the
 * filled report to the `(report, isLive)` overload, which writes it to a JSON file and registers
 * that file as an attachment.
 */
namespace WelreLio.__xxx_x__xxx_x____x_x___ {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Newtonsoft.Json;
    using WelreLio._x_xx__xx_____xxx___x__x;
    using WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx;
    using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
    using WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx;

    public abstract partial class _xx_x___xx_xx____xx_xxx_ {
        /// <summary>
        /// A virtual event is addressed through its recurring series id plus its local start time,
        /// so `RecurringEventId` must be set for it. Any other event is addressed by its own `Id`
        /// with a null time.
        /// </summary>
        public ___x_xxx___x___xx_x_x___ _x___xxxx__xx_xx_x_x_x(______xxxxx_xxx__x___x_x calendarEvent, __xxxxx_____x__x___xx_x_ settings, _____xx_x___xxx_x_xx____ scope) {
            if (calendarEvent.IsVirtual) {
                return _x__xx______x____xx__x__.__x_x_x_x__x_xxx_xxx_xx_(_xx__x___x__x__xx____x_, calendarEvent.RecurringEventId!.Value, calendarEvent.LocalStartDateTime, settings, scope);
            }
            return _x__xx______x____xx__x__.__x_x_x_x__x_xxx_xxx_xx_(_xx__x___x__x__xx____x_, ((______x__xx_x_x__xxx__x_)calendarEvent).Id, null, settings, scope);
        }
        /// <summary>
        /// Passes the event list and the optional progress callback straight to the service and
        /// returns its result.
        /// </summary>
        public __x_xxx___x_x_xxxxx__xx<int> _xx___xx_x__xxx_xx_xx_x(List<______xxxxx_xxx__x___x_x> events, Action<int>? progress) {
            return _x__xx______x____xx__x__.__x_xxx___x_xxx_xx__x___(_xx__x___x__x__xx____x_, events, progress);
        }
        /// <summary>
        /// Both outputs start as empty strings and stay empty unless the leading prefix found by
        /// the regex is a key of `_x__x___x_xxxx__xx_____`. In that case the key is the lowercased
        /// prefix and the value is the rest of the match, lowercased. For example, a match whose
        /// prefix is a known key of five characters yields the text after those five characters as
        /// its value.
        /// </summary>
        public void ___xx_x___x_xxxxxx__xxx_(Match match, out string key, out string value) {
            key = value = "";
            var text = match.Value;
            var prefix = Regex.Match(text, __x_x_xxxx__x_xx_xxxx_xx("^~;-", "\u00121·\u0007;")).Value;
            if (_x__x___x_xxxx__xx_____.ContainsKey(prefix)) {
                key = prefix.ToLowerInvariant();
                value = text.Substring(key.Length).ToLowerInvariant();
            }
        }
        /// <summary>
        /// A null or empty query skips parsing and saves a report with default settings. Any report
        /// saved from here is flagged live.
        /// </summary>
        public __x___x_xxxx_xx_xx____x_? _x_x_xx__x__x__xx_x__x(string name, string query) {
            _xx___xxx___x____x_x__ report
                 = new _xx___xxx___x____x_x__(name);
            if (string.IsNullOrEmpty(query)) {
                return _x_x_xx__x__x__xx_x__x(report, true);
            }
            var matches = _xxx_____x__xx__x__xx_x_.Matches(query);
            var reportType = _x__xx_x_x_xx__xx_x__x.想法;
            // Only the first match with this prefix counts. A value other than "type" or "tag"
            // keeps the default report type.
            var typeMatch = matches.
                      Where(m => m.Value.StartsWith(__x_x_xxxx__x_xx_xxxx_xx("&=5\u0006S", "\tRf\u008B\u0088ÖF\""))).
                      FirstOrDefault();
            if (typeMatch != null)
            {
                ___xx_x___x_xxxxxx__xxx_(typeMatch, out _, out var typeValue);
                switch (typeValue)
                {
                    case "type":
                        reportType = _x__xx_x_x_xx__xx_x__x.对象类型;
                        break;
                    case "tag":
                        reportType = _x__xx_x_x_xx__xx_x__x.标签;
                        break;
                }
            }

            var accessType = _xx___xxx_x__x_x__x__x__.全部;
            // As with the type, only the first access match is read, and any value other than
            // "public" or "private" keeps the default access value.
            var accessMatch = matches.
                      Where(m => m.Value.StartsWith(__x_x_xxxx__x_xx_xxxx_xx("SZ#\"=&f", "ú'*å\u009D'Ü"))).FirstOrDefault();
            if (accessMatch != null)
            {
                ___xx_x___x_xxxxxx__xxx_(accessMatch, out _, out var accessValue);
                switch (accessValue)
                {
                    case "public":
                        accessType = _xx___xxx_x__x_x__x__x__.共享;
                        break;
                    case "private":
                        accessType = _xx___xxx_x__x_x__x__x__.私有;
                        break;
                }
            }
            var selectedTypes = new List<Guid>();
            var withTags = new List<Guid>();
            var withoutTags = new List<Guid>();
            // Every match is checked here, so several type ids and tags can be collected. Values
            // that fail `Guid.TryParse` are skipped without error.
            foreach (Match match in matches) {
                if (match.Value.StartsWith(__x_x_xxxx__x_xx_xxxx_xx("ÿëéÅ\u009D", ""))) {
                    ___xx_x___x_xxxxxx__xxx_(match, out _, out var idValue);
                    if (Guid.TryParse(idValue, out var typeId)) {
                        selectedTypes.Add(typeId);
                    }
                } else if (match.Value.StartsWith(__x_x_xxxx__x_xx_xxxx_xx("\u0017\u000B\u0016B", "\u0095ÉS°ö\u0087"))) {
                    ___xx_x___x_xxxxxx__xxx_(match, out _, out var tagValue);
                    // Takes the query text before the tag token and trims it. If that text ends
                    // with either of the two markers, the tag goes into the excluded list,
                    // otherwise into the included list.
                    var before = query.Remove(match.Index).Trim();
                    if (before.EndsWith(__x_x_xxxx__x_xx_xxxx_xx("º\u008C", "\u0017ßÃß¾ÓmU|")) || before.EndsWith(__x_x_xxxx__x_xx_xxxx_xx("\u0005b|n", ""))) {
                        if (Guid.TryParse(tagValue, out var excludedTag)) {
                            withoutTags.Add(excludedTag);
                        }
                    } else {
                        if (Guid.TryParse(tagValue, out var includedTag)) {
                            withTags.Add(includedTag);
                        }
                    }
                }
            }
            // With no time token the range stays open, from `DateTime.MinValue` to
            // `DateTime.MaxValue`.
            var startTime = DateTime.MinValue;
            var endTime = DateTime.MaxValue;
            var timeFilterType = __xx______x__xxxx___.UNKNOWN_TIME;
            Match? timeMatch = matches.
                Where(m => m.Value.StartsWith(__x_x_xxxx__x_xx_xxxx_xx("oa\u007F@\\JR\u0007", "½zÚø±\rðª{:"))).FirstOrDefault();
            Match? otherTimeMatch = matches.
                Where(m => m.Value.StartsWith(__x_x_xxxx__x_xx_xxxx_xx("ñÌÎØÞÖ£©î", "ËÝ\u0091a!|[\u008A\u001BGiè"))).FirstOrDefault();
            // A match of the first time prefix wins, and the second prefix is used only when the
            // first is absent.
            if (timeMatch == null) {
                timeMatch = otherTimeMatch;
            }
            var selectedTimeMatch = timeMatch;
            if (selectedTimeMatch != null) {
                ___xx_x___x_xxxxxx__xxx_(selectedTimeMatch, out var timeKey, out var timeValue);
                // The key is compared with its colon included. A key other than "created:" or
                // "modified:" leaves the filter type unknown, though any dates found still apply.
                switch (timeKey) {
                    case "created:":
                        timeFilterType = __xx______x__xxxx___.CREATED_TIME;
                        break;
                    case "modified:":
                        timeFilterType = __xx______x__xxxx___.MODIFIED_TIME;
                        break;
                    default:
                        timeFilterType = __xx______x__xxxx___.UNKNOWN_TIME;
                        break;
                }
                var dates = _xxx_x___x_____x_x__x_xx.Matches(timeValue);
                if (dates.Count > 0) {
                    var firstDate = dates[0];
                    // If only one date is found, `NextMatch` returns an unsuccessful match with an
                    // empty value, so its parse fails and the end time stays at
                    // `DateTime.MaxValue`.
                    var secondDate = firstDate.NextMatch();
                    if (DateTime.TryParse(firstDate.Value, out var start)) {
                        startTime = start;
                    }
                    if (DateTime.TryParse(secondDate.Value, out var end)) {
                        endTime = end;
                    }
                }
            }
            var filterText = query;
            // Matches are removed from last to first, so cutting a later token never shifts the
            // index of an earlier one. For example, in "ab K:x cd" a token at index 3 with length
            // 3 becomes "ab " + " cd".
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                var match = matches[i];
                if (_x__x___x_xxxx__xx_____.
                    Keys.
                    FirstOrDefault(key => match.Value.StartsWith(key)) != null) {
                    filterText = filterText.Remove(match.Index) + filterText.Substring(match.Index + match.Length);
                }
            }
            report.ReportType = reportType;
            // The sort order is always path depth, and the attachment filters are always reset for
            // a report built from a query.
            report.ReportSortOrder = _xxxx__xxxxxx_xx__x_____.PATH_DEPTH;
            report.ReportThoughtAccessType = accessType;
            report.SelectedTypes = selectedTypes;
            report.WithTags = withTags;
            report.WithoutTags = withoutTags;
            report.StartTime = startTime;
            report.EndTime = endTime;
            report.TimeFilterType = timeFilterType;
            report.AttachmentFilter = __xx__xxx_x_x_____xx__.无;
            report.AttachmentsQueryTextEntry = "";
            report.AttachmentsSizeTextEntry = "";
            report.SearchFilterTextEntry = filterText;
            report.ReportQuery = query;
            return _x_x_xx__x__x__xx_x__x(report, true);
        }
        /// <summary>
        /// The JSON file at the path is overwritten, not appended to. Its size and last-write time
        /// are read back to describe the attachment.
        /// </summary>
        public __x___x_xxxx_xx_xx____x_? _x_x_xx__x__x__xx_x__x(_xx___xxx___x____x_x__ report, bool isLive) {
            var path = _xx_xx___xxx____xxxxx__x.___xx___x_xxx_x__x____x();
            using (var writer = new StreamWriter(path, false)) {
                writer.Write(JsonConvert.SerializeObject(report));
            }
            var fileInfo = new FileInfo(path);
            var attachment = new __x___x_xxxx_xx_xx____x_(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, _xx__x___x__x__xx____x_, __x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.InternalFile, report.Name, "", fileInfo.Length, fileInfo.LastWriteTimeUtc, isLive ? ___xx________xx___x_xx_.REPORT_LIVE : ___xx________xx___x_xx_.REPORT_STATIC, 0d);
            // The location is the prefix plus the new attachment's own id, so it can only be set
            // after the attachment is constructed.
            attachment.Location = _xx_x_xx____xx_x_x_xx_x_.__xx__x_____xx___x___x_x + ((______x__xx_x_x__xxx__x_)attachment).Id.ToString();
            using (var stream = File.OpenRead(path))
            {
                // The file stream stays open for the service call and is disposed on either
                // outcome.
                var result = _x__xx______x____xx__x__.__x_xxx_x__xxxx____x____(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, attachment, true, _xxxx_x_____x_xxx.Created, stream, path);
                if (result.___xxx_xxxxx___x_xxx_xxx())
                {
                    // On success, a notification is raised and the first attachment in the result
                    // is returned. Otherwise the method returns null.
                    ____xx_x_x____xxx_______._xx_x_x_x_x_xx__xxxxxx_x(_x_xxxxx___xxxx_x__x_x.__xx_xx_x_x_x_x_xx___(______x_x__xxxx_x_xx__.GetText(__x_x_xxxx__x_xx_xxxx_xx("ì\u00A0¼¼¨\u0095Æ¼\u0097\u008B`O|tGA][\\0\"=7", "ÖF\u008C\u0015µÇ^ø"), 0, false), _xx__x___x__x__xx____x_, ____x_x___x__x_xx___x_xx.__x___xx_xx_xxxx_x__xxx_, _x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.Success, ___x___xx_xx__x____xx_xx.None));
                    return result.Data.Attachments[0];
                }
                return null;
            }
        }

        /// <summary>
        /// The local ids are handed over first. Then each thought's calendar event is fetched one
        /// at a time, and only successful, non-null results are added before the final call.
        /// </summary>
        public void ___xxx__x_xxx__xx___x(HashSet<Guid> thoughtIds, HashSet<Guid> localIds) {
            __xxx______x_x_x__x_xxx.__xx_xx_x_x_______x_x_xx.__x_xx_x_xx___xx_______(localIds);
            foreach (var id in thoughtIds)
            {
                var result = _x__xx______x____xx__x__._xx_x_xxxxx_xx_xxxx_xx(_xx__x___x__x__xx____x_, id);
                if (result.___xxx_xxxxx___x_xxx_xxx() && result.CalendarEvent != null) {
                    __xxx______x_x_x__x_xxx.__xx_xx_x_x_______x_x_xx._x___xx___xx___xxxx_xx_(result.CalendarEvent);
                }
            }
            _x___x_xxx_xx_x_xx___xx_.__xxx__x__xx_xx_x_x_xxxx();
        }

        /// <summary>
        /// The `!` only silences the compiler, so a null service result throws on `.Item`. The same
        /// holds for the other single-item lookups below.
        /// </summary>
        public FieldInstance _x__xx_xxxxxx__xx__xxxxx(Guid id) { return _x__xx______x____xx__x__._x___xx_x__xxxx_____x_x_(_xx__x___x__x__xx____x_, id)!.Item; }

        public FieldInstance ___x____xxxx___xx_x_xx(Guid id, Guid ownerId) { return _x__xx______x____xx__x__.___x___x___xx_x_x_x____x(_xx__x___x__x__xx____x_, id, ownerId)!.Item; }

        public void ____x__xx_x_x_______x(FieldInstance item) {
            _x__xx______x____xx__x__._x_xx_x_____xx__xx_xx__x(_xx__x___x__x__xx____x_, item);
        }

        public void _xx__xx_xxxx_xxx_xxx__(Guid id) {
            _x__xx______x____xx__x__.___________xx_xx_x__xxx_(_xx__x___x__x__xx____x_, id);
        }

        private FieldDefinition? _x__xxxxxxx___xx_x__x_xx(Guid id) {
            return _x__xx______x____xx__x__.__x__x___x____x_xxxx_x_(_xx__x___x__x__xx____x_, id)!.Item;
        }

        private void ______xx__x_x_xx__x_x_x(FieldDefinition item) {
            _x__xx______x____xx__x__._xxx__xx_xx______xxx___x(_xx__x___x__x__xx____x_, item);
        }

        public void __xx__x__xx_xxxxx_x__x(Guid id) {
            _x__xx______x____xx__x__._x_x_x___xx_x_x_x___x_x(_xx__x___x__x__xx____x_, id);
        }

        /// <summary>
        /// Get-or-create: the definition is looked up by the id derived from the link, and only
        /// when none exists is a new one built from the link and stored.
        /// </summary>
        public void __x_xxx___xxxxxxx_xx__x_(__xx_x______xx___xxx____._____x_x__xxxx_x_xx_x_x link)
        {
            var item = this._x__xxxxxxx___xx_x__x_xx(__xx_x______xx___xxx____.__xxxx__x___xx_xx__x_xx(_xx__x___x__x__xx____x_, link));
            if (item == null) {
                item = __xx_x______xx___xxx____._x__x__xxx_x_____x__x_x(_xx__x___x__x__xx____x_, link);
                ______xx__x_x_xx__x_x_x(item);
            }
        }

        /// <summary>
        /// The service uses the source ids, target id and id map, and the same result object is
        /// returned whether or not the call succeeded.
        /// </summary>
        public _x____xx_xxx_____xxx__x _x_x_____xxx_x____xx_(List<Guid> sourceIds, Guid targetId, Dictionary<Guid, Guid> idMap, bool force) {
            _x____xx_xxx_____xxx__x thoughts = _x__xx______x____xx__x__.__xxxxxx_xx_xxxxxx_xx(_xx__x___x__x__xx____x_, sourceIds, targetId, idMap, _x__x_xx____xx_xxx_);
            if (thoughts.___xxx_xxxxx___x_xxx_xxx()) {
                var thought = thoughts.Thoughts[0];
                // With `force` set, or when `ForgottenDateTime` has a value, the first resulting
                // thought is handled through `___x__x__xx__xxxxx__xxxx`. Otherwise the value read
                // from `_xxx_x__x_x_xxx_x_x_x_xx` is saved first, the thought id is applied to
                // both targets, and the saved value is reapplied afterwards when it exists.
                if (force || _xxx__x__xxx_xx__xx_____.ForgottenDateTime.HasValue) {
                    ___x__x__xx__xxxxx__xxxx(((______x__xx_x_x__xxx__x_)thought).Id, true, null);
                } else {
                    var previous = _x___x__x_xx__xxxx_x_xxx._xxx_x__x_x_xxx_x_x_x_xx();
                    __xxx______x_x_x__x_xxx._xxx__x_xx___xx__xxxxx._xx____x_xx_______x__xx(((______x__xx_x_x__xxx__x_)thought).Id);
                    _x___x__x_xx__xxxx_x_xxx._xx____x_xx_______x__xx(((______x__xx_x_x__xxx__x_)thought).Id);
                    if (previous.HasValue) {
                        _x___x__x_xx__xxxx_x_xxx._xx____x_xx_______x__xx(previous.Value);
                    }
                    __xxx______x_x_x__x_xxx.______x____xxxxx_x__x__();
                }
                _xx__x__xxxxxxxx___xx.___xxxx_x_xxxxx_();
            }
            return thoughts;
        }
    }
}
