/*
 * Helpers on a partial class that mostly forward calendar, item and entry operations to one shared
 * service, passing the same instance field as the first argument in most calls. The longest path
 * turns a free-text query into a saved search: a regex splits the query into keyword tokens, the
 * token parser splits each token into key and value, and the values fill a search-parameters
 * object. That object is written as JSON to a file, uploaded as an attachment, and a notification
 * is raised on success. Other methods record a time per thought, refresh calendar views for
 * changed thoughts and events, make sure a source has a stored entry, and move thoughts to a
 * target before activating or refreshing the view.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using WelreLio._x_x___xxx_xx___xxx__x_;

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    public abstract partial class __xx__xxx__xx__xxx
    {
        /// <summary>
        /// Adds or overwrites the time for this id; the key check keeps Add from throwing on a
        /// duplicate key, so repeated calls simply keep the latest time.
        /// </summary>
        public void _x_xx__xxxx_xx_x_xx___x_(Guid thoughtId, DateTime time)
        {
            if (_xx_xx__xx___x__xx_x_x.ContainsKey(thoughtId))
            {
                _xx_xx__xx___x__xx_x_x[thoughtId] = time;
                return;
            }
            _xx_xx__xx___x__xx_x_x.Add(thoughtId, time);
        }

        /// <summary>
        /// Passes the event to the service and returns the service's result unchanged.
        /// </summary>
        public _xx_xx_x__xx____xx__x.__x_xxxxx__x__x__xx_xx_x _x_____xxx_x_x__x_x_x__(___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__ calendarEvent)
        {
            return _xxxx__x________xx___._x_x__xx_xxx___x___xx_(____x____x_xx_xx_x_xxx__, calendarEvent);

        }

        public _xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx ___xx_xx____xx_xx__(___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__ calendarEvent, ___x___xxx_x_x__x_____x_._xx__xx____xx_x___x_ eventData, ___x___xxx_x_x__x_____x_._x___xxxxxx_xx_xx_xxxxx scope)
        {
            // A virtual event is addressed by its recurring series id plus its local start time;
            // RecurringEventId.Value throws InvalidOperationException if that id is null. A
            // concrete event is cast to read its own Id and passes null for the start.
            if (calendarEvent.IsVirtual)
            {
                return _xxxx__x________xx___.__x___xx___x_xxx_x__x__x(____x____x_xx_xx_x_xxx__, calendarEvent.RecurringEventId.Value, calendarEvent.LocalStartDateTime, eventData, scope);
            }
            return _xxxx__x________xx___.__x___xx___x_xxx_x__x__x(____x____x_xx_xx_x_xxx__, ((___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)calendarEvent).Id, null, eventData, scope);

        }

        /// <summary>
        /// The progress callback is handed straight to the service, so how often it runs and with
        /// what numbers is up to that call.
        /// </summary>
        public _xx_xx_x__xx____xx__x.____x_____x_x_x__xx___xx<int> __x___xxx_xxx_xx_xx_xx_(List<___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__> calendarEvents, Action<int> progress)
        {
            return _xxxx__x________xx___._x_______xx__x__xxx__x_(____x____x_xx_xx_x_xxx__, calendarEvents, progress);
        }

        /// <summary>
        /// Both outputs start empty, so a keyword missing from the dictionary yields ("", ""). When
        /// it is found, key is the keyword in lower case and value is the rest of the token after
        /// it, also lower-cased. For example, if "Modified:" were a dictionary key and the token
        /// were "Modified:X", then key would be "modified:" and value would be "x".
        /// </summary>
        public void _xxxx__x_xx_x____x_x__(Match match, out string key, out string value)
        {
            key = value = "";

            string matchText = match.Value;

            string keyword = Regex.Match(matchText, _xxx___xx_xxxx__xxxx___("[y>&", "ÚÝfç\u001C")).Value;

            if (___xxx_xx_____xxxxx_x___.ContainsKey(keyword))
            {
                key = keyword.ToLowerInvariant();
                value = matchText.Substring(key.Length).ToLowerInvariant();
            }
        }

        /// <summary>
        /// With a null or empty query, default parameters that carry only the name are saved
        /// straight away as a report.
        /// </summary>
        public ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x _xx_xxxxx______x__x_x(string name, string query)
        {
            ___x___xxx_x_x__x_____x_.__x_x_x__x__xxx_x_x____x searchParameters = new ___x___xxx_x_x__x_____x_.__x_x_x__x__xxx_x_x____x(name);
            if (string.IsNullOrEmpty(query))
            {
                return _xx_xxxxx______x__x_x(searchParameters, true);
            }
            // The query is scanned once here, and every later lookup reuses this collection.
            MatchCollection matches = _x_xxxx_x_____x__x__x.Matches(query);
            ___x___xxx_x_x__x_____x_.__x__x_xxx_xxx_xx_xx___ reportType = ___x___xxx_x_x__x_____x_.__x__x_xxx_xxx_xx_xx___.Thoughts;
            // Only the first matching token counts; later tokens of the same kind are ignored.
            Match reportMatch = matches.FirstOrDefault((Match match) => match.Value.StartsWith(_xxx___xx_xxxx__xxxx___("1\u0008\u0006\u000BL", "ÌQ2\n\u0080$ÉÉ")));
            ___x___xxx_x_x__x_____x_.__x_x_xx____x____xxxxx_ accessType;
            Match accessMatch;
            List<Guid> selectedTypes, withTags, withoutTags;
            DateTime startTime, endTime;
            ___x___xxx_x_x__x_____x_.__x_xxxxxx__x__x__xxxxx timeFilterType;
            Match dateMatch, fallbackDateMatch;
            string key;
            if (reportMatch != null)
            {

                _xxxx__x_xx_x____x_x__(reportMatch, out key, out string reportValue);
                // Values arrive lower-cased, so "Type" and "TYPE" also pick Types; any other value
                // falls back to Thoughts.
                switch (reportValue)
                {
                    case "type":
                        reportType = ___x___xxx_x_x__x_____x_.__x__x_xxx_xxx_xx_xx___.Types;
                        break;
                    case "tag":
                        reportType = ___x___xxx_x_x__x_____x_.__x__x_xxx_xxx_xx_xx___.Tags;
                        break;
                    default:
                        reportType = ___x___xxx_x_x__x_____x_.__x__x_xxx_xxx_xx_xx___.Thoughts;
                        break;
                }
            }
            accessType = ___x___xxx_x_x__x_____x_.__x_x_xx____x____xxxxx_.All;
            // As with the report token, only the first access token is read, and unknown values
            // leave All.
            accessMatch = matches.FirstOrDefault((Match match) => match.Value.StartsWith(_xxx___xx_xxxx__xxxx___("V]&) )[", "ÊÃâÅj")));
            if (accessMatch != null)
            {
                string accessValue;
                _xxxx__x_xx_x____x_x__(accessMatch, out key, out accessValue);
                switch (accessValue)
                {
                    case "public":
                        accessType = ___x___xxx_x_x__x_____x_.__x_x_xx____x____xxxxx_.Public;
                        break;
                    case "private":
                        accessType = ___x___xxx_x_x__x_____x_.__x_x_xx____x____xxxxx_.Private;
                        break;
                    default:
                        accessType = ___x___xxx_x_x__x_____x_.__x_x_xx____x____xxxxx_.All;
                        break;
                }
            }
            selectedTypes = new List<Guid>();
            withTags = new List<Guid>();
            withoutTags = new List<Guid>();
            // Unlike the report and access tokens, every type and tag token is collected, so a
            // query can hold several of each.
            foreach (Match match in matches)
            {
                if (match.Value.StartsWith(_xxx___xx_xxxx__xxxx___("#'\u0015\tI", "ì\u0016Ò\u0081h´í")))
                {
                    string typeValue;
                    _xxxx__x_xx_x____x_x__(match, out key, out typeValue);
                    Guid typeId;
                    // A value that does not parse as a Guid is dropped without any error.
                    if (Guid.TryParse(typeValue, out typeId))
                    {
                        selectedTypes.Add(typeId);
                    }
                }
                else if (match.Value.StartsWith(_xxx___xx_xxxx__xxxx___("xr}\u001B", "")))
                {
                    string tagValue;
                    _xxxx__x_xx_x____x_x__(match, out key, out tagValue);
                    // Everything in the query before the tag token is trimmed and checked for one
                    // of two suffixes; a tag directly preceded by either one goes to the excluded
                    // list, and any other tag goes to the required list.
                    string precedingText = query.Remove(match.Index).Trim();
                    if (precedingText.EndsWith(_xxx___xx_xxxx__xxxx___("_«", "¶+k2ç\u0098")) || precedingText.EndsWith(_xxx___xx_xxxx__xxxx___("£ÄÞÌ", "\u0005n\u001FðI")))
                    {
                        Guid excludedTagId;
                        if (Guid.TryParse(tagValue, out excludedTagId))
                        {
                            withoutTags.Add(excludedTagId);
                        }
                    }
                    else
                    {
                        Guid tagId;
                        if (Guid.TryParse(tagValue, out tagId))
                        {
                            withTags.Add(tagId);
                        }
                    }
                }
            }
            // MinValue and MaxValue leave the range unbounded when no date token is found or its
            // dates fail to parse.
            startTime = DateTime.MinValue;
            endTime = DateTime.MaxValue;
            timeFilterType = ___x___xxx_x_x__x_____x_.__x_xxxxxx__x__x__xxxxx.None;
            dateMatch = matches.FirstOrDefault((Match match) => match.Value.StartsWith(_xxx___xx_xxxx__xxxx___("\u009DthuoGM\n", "×éPìõþÞ")));
            fallbackDateMatch = matches.FirstOrDefault((Match match) => match.Value.StartsWith(_xxx___xx_xxxx__xxxx___("P+/;?\t\u0002\nO", "")));
            // The second kind of date token is used only when the first kind is absent.
            if (dateMatch == null)
            {
                dateMatch = fallbackDateMatch;
            }
            if (dateMatch != null)
            {
                _xxxx__x_xx_x____x_x__(dateMatch, out key, out string dateValue);
                // The switch reads the key, not the value, because the key keeps its colon, e.g.
                // "created:". Other keys give None, but the dates below are still parsed.
                switch (key)
                {
                    case "created:":
                        timeFilterType = ___x___xxx_x_x__x_____x_.__x_xxxxxx__x__x__xxxxx.Created;
                        break;
                    case "modified:":
                        timeFilterType = ___x___xxx_x_x__x_____x_.__x_xxxxxx__x__x__xxxxx.Modified;
                        break;
                    default:
                        timeFilterType = ___x___xxx_x_x__x_____x_.__x_xxxxxx__x__x__xxxxx.None;
                        break;
                }
                // The first match gives the start and the next match gives the end. With only one
                // match, NextMatch returns a failed match whose Value is empty, so the end stays
                // MaxValue. Parsing uses the current culture, so the same text can give different
                // dates on different locales. With DateTimeStyles.None the results have
                // Unspecified kind.
                MatchCollection matchCollection = __xxx_____xx__x_x__x_.Matches(dateValue);
                if (matchCollection.Count > 0)
                {
                    string value = matchCollection[0].Value;
                    Match match = matchCollection[0].NextMatch();
                    if (DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime startUtc))
                    {
                        startTime = startUtc;
                    }
                    if (DateTime.TryParse(match.Value, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime endUtc))
                    {
                        endTime = endUtc;
                    }
                }
            }
            string searchText = query;
            // Tokens are removed from last to first so the Index of earlier matches stays valid.
            // For example, in "foo type:x bar" the match at index 4 with length 6 is cut out,
            // leaving "foo  bar". Only tokens that start with a known keyword are removed.
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                Match match = matches[i];
                if (___xxx_xx_____xxxxx_x___.Keys.FirstOrDefault((string keyword) => match.Value.StartsWith(keyword)) != null)
                {
                    searchText = searchText.Remove(match.Index) + searchText.Substring(match.Index + match.Length);
                }
            }

            searchParameters.ReportType = reportType;
            // Sort order is fixed and attachment filters are reset. The leftover free text becomes
            // the filter text, while the untouched query is stored alongside it.
            searchParameters.ReportSortOrder = ___x___xxx_x_x__x_____x_._x_x_xxx___xxx_x_xxxx_x_.ModifiedDescending;
            searchParameters.ReportThoughtAccessType = accessType;
            searchParameters.SelectedTypes = selectedTypes;
            searchParameters.WithTags = withTags;
            searchParameters.WithoutTags = withoutTags;
            searchParameters.StartTime = startTime;
            searchParameters.EndTime = endTime;
            searchParameters.TimeFilterType = timeFilterType;
            searchParameters.AttachmentFilter = ___x___xxx_x_x__x_____x_.___x____x_x__x_xx___x_xx.All;
            searchParameters.AttachmentsQueryTextEntry = "";
            searchParameters.AttachmentsSizeTextEntry = "";
            searchParameters.SearchFilterTextEntry = searchText;
            searchParameters.ReportQuery = query;
            return _xx_xxxxx______x__x_x(searchParameters, true);
        }

        /// <summary>
        /// Writes the parameters as JSON to a file path from the helper, overwriting any earlier
        /// content, and uploads that file as an attachment whose kind depends on isReport. Returns
        /// the first uploaded attachment, or null when the upload reports failure.
        /// </summary>
        public ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x _xx_xxxxx______x__x_x(___x___xxx_x_x__x_____x_.__x_x_x__x__xxx_x_x____x searchParameters, bool isReport)
        {
            string text = _x____x_xx__xxx__xx____._xx_xxx__xx_x__xxx___();
            // The writer is disposed before FileInfo is read, so the length reflects the flushed
            // file.
            using (StreamWriter streamWriter = new StreamWriter(text, false))
            {
                streamWriter.Write(JsonConvert.SerializeObject(searchParameters));
            }
            FileInfo fileInfo = new FileInfo(text);
            ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x attachment = new ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, ____x____x_xx_xx_x_xxx__, ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Thought, searchParameters.Name, "", fileInfo.Length, fileInfo.LastWriteTimeUtc, isReport ? ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.SearchReportFile : ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.SearchFile, 0d);
            // The location is the fixed prefix followed by the new attachment's own id.
            attachment.Location = _x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_._____x__xx___x___x___xx + ((___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)attachment).Id.ToString();
            // The file stays open for reading for the whole upload call and is closed only
            // afterwards.
            using (FileStream stream = File.OpenRead(text))
            {
                _xx_xx_x__xx____xx__x.__x_x_x_xx_x__x___xx result = _xxxx__x________xx___.______xxxx__xx_x_xx____(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, attachment, true, ___x___xxx_x_x__x_____x_.__xx___x_xx____xx_xxxx.Upload, stream, text);
                if (result._xxx__x_xxxx__xxxxxx_xx())
                {
                    __xxxx_x__xx_x__xx__x___._xx_____xx__xx_xx__xxxxx(_xx_xx_x_x_x__x_x_xxxxx_._x__xxx_x__xx_x__xx__x__(__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", "\r\u00185ùw[ôév®$"), 0, false), ____x____x_xx_xx_x_xxx__, _x_x_xxx_x__xxxx__x____._xx_xx_xxx__x___x__xx_xx, _xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.Created, _xxxx_xx__xx_xx__xx__xx_.Normal));
                    // On success the result is assumed to hold at least one attachment; indexing
                    // an empty list would throw.
                    return result.Data.Attachments[0];
                }
                return null;
            }
        }

        public void _xx_xxx_____x_x_xxx___x(HashSet<Guid> thoughtIds, HashSet<Guid> eventIds)
        {
            // Event ids are passed on first; then each thought that the service reports as a
            // calendar item has its event passed on as well. The refresh comes last, after all the
            // updates.
            __xxx_x_xx_x___x__xxx__x._x___xxxxxx_x_xxxxxx_x._xx__xx__xxxx_x_xxxxxx_(eventIds);
            foreach (Guid thoughtId in thoughtIds)
            {
                _xx_xx_x__xx____xx__x.__x_xxxxx__x__x__xx_xx_x isCalendarItem = _xxxx__x________xx___.______xxxxx___x_xx___x__(____x____x_xx_xx_x_xxx__, thoughtId);
                if (isCalendarItem._xxx__x_xxxx__xxxxxx_xx() && isCalendarItem.CalendarEvent != null)
                {
                    __xxx_x_xx_x___x__xxx__x._x___xxxxxx_x_xxxxxx_x._x____xx_xx_x_xx_x_(isCalendarItem.CalendarEvent);
                }
            }
            _x___x_xx__xx__x____x_.__x_x__x_xxxxxx___xx_x_();
        }

        /// <summary>
        /// Returns only the Item of the service result; no success check is made here.
        /// </summary>
        public ___x___xxx_x_x__x_____x_.__xxxx__x_____xxx_x_xx__ _x_xx__xxxxxxx__xxx_x___(Guid id)
        {
            return _xxxx__x________xx___._x_x_____xx_x_xxxx_x_x(____x____x_xx_xx_x_xxx__, id).Item;
        }

        /// <summary>
        /// Same as the single-id lookup, but keyed by a pair of ids.
        /// </summary>
        public ___x___xxx_x_x__x_____x_.__xxxx__x_____xxx_x_xx__ _xxxx__x__x__________x(Guid firstId, Guid secondId)
        {
            return _xxxx__x________xx___._x_xx__x____xx_xxx_____(____x____x_xx_xx_x_xxx__, firstId, secondId).Item;
        }

        public void _x____x_x__xxxx_x_x___x(___x___xxx_x_x__x_____x_.__xxxx__x_____xxx_x_xx__ item)
        {
            _xxxx__x________xx___._____xxxxx___xxx_xx_xxxx(____x____x_xx_xx_x_xxx__, item);
        }

        public void _x______xx_xx_x_x___x(Guid id)
        {
            _xxxx__x________xx___.__x___xxx__x__xxxxx_x__(____x____x_xx_xx_x_xxx__, id);
        }

        /// <summary>
        /// Private lookup used by the get-or-create method below.
        /// </summary>
        private ___x___xxx_x_x__x_____x_.___xxx__x_xxxxx_xxxx_x_x _xxx__x_x__xxx________xx(Guid id)
        {
            return _xxxx__x________xx___.__x____xxxxx_xxxx___xxx(____x____x_xx_xx_x_xxx__, id).Item;
        }

        private void _x__xxx__x__x__xxx_x__(___x___xxx_x_x__x_____x_.___xxx__x_xxxxx_xxxx_x_x entry)
        {
            _xxxx__x________xx___.___x______x__x_xxxx____(____x____x_xx_xx_x_xxx__, entry);
        }

        public void __xx_x_x___x_xxx_______(Guid id)
        {
            _xxxx__x________xx___.____x____x__xx_xx_x_x(____x____x_xx_xx_x_xxx__, id);
        }

        /// <summary>
        /// Get-or-create: the id is derived from the source and looked up, and a new entry is built
        /// and stored only when none exists. Repeated calls for a source that is found therefore
        /// add nothing.
        /// </summary>
        public void _x_xxxxxx_x_x_x___x__xx_(__x__x_x_xx___xxxx_x_xx._x__x__x__xx_x_xx____ source)
        {
            ___x___xxx_x_x__x_____x_.___xxx__x_xxxxx_xxxx_x_x entry = _xxx__x_x__xxx________xx(__x__x_x_xx___xxxx_x_xx.__x_x__x___x_xxx_xxx_xxx(____x____x_xx_xx_x_xxx__, source));
            if (entry == null)
            {
                entry = __x__x_x_xx___xxxx_x_xx._x___x__xx_xx_xx_____x(____x____x_xx_xx_x_xxx__, source);
                _x__xxx__x__x__xxx_x__(entry);
            }
        }

        public _xx_xx_x__xx____xx__x._x__xx_xx__x__x_xx_x_xx_ __xxx_xx_x__x___xxxx_xx_(List<Guid> thoughtIds, Guid targetId, Dictionary<Guid, Guid> idMap, bool forceActivate)
        {
            // The method group is wrapped as a Func so the service can turn ids into strings while
            // it works.
            _xx_xx_x__xx____xx__x._x__xx_xx__x__x_xx_x_xx_ result = _xxxx__x________xx___.___x_x__x__xx_xxxxxx___(____x____x_xx_xx_x_xxx__, thoughtIds, targetId, idMap, new Func<Guid, string>(_x_xx_______xxx_));

            if (result._xxx__x_xxxx__xxxxxx_xx())
            {
                // On success only the first returned thought is used, so at least one is expected.
                ___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ thought = result.Thoughts[0];

                // Activation happens when it is forced or when ForgottenDateTime is set; otherwise
                // the view is updated without activating.
                if (forceActivate || __xx_x____x_x_xxx__x__.ForgottenDateTime != null)
                {
                    __x_x___x_x_xxx__xxx__xx(thought.Id, true, null);
                }
                else
                {
                    // The previous id is read before the new thought's id is passed on. It is then
                    // passed again afterwards, so the calls run in the order new thought, then
                    // previous.
                    Guid? previousId = _x____xx_xxxxx___x__x_._x__xx_x_xxx_xxx_____x_x();
                    __xxx_x_xx_x___x__xxx__x._xx__x_x__x_x____xx_x_xx.______x___x__x___xxxxx_(thought.Id);
                    _x____xx_xxxxx___x__x_.______x___x__x___xxxxx_(thought.Id);
                    if (previousId.HasValue)
                    {
                        _x____xx_xxxxx___x__x_.______x___x__x___xxxxx_(previousId.Value);
                    }
                    __xxx_x_xx_x___x__xxx__x._x_xxxxx_xxx__xx___x_x__();
                }
                // Runs after every successful result, whichever branch was taken.
                _xxxxxx_xxx_xxxxxx_x__xx.___xxx_x_x_x_xxx__xx_x_();
            }
            return result;
        }
    }
}
