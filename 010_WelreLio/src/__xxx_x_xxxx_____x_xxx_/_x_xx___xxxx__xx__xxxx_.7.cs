/*
 * Builds report settings from a free-text query, writes them to a JSON file and registers that
 * file as an HTML report attachment; the rest of the class forwards calendar, entry and thought
 * operations. Nearly every member passes the shared field __x_xx__x_x_xxxxxxx_xxx_ as the first
 * argument to a call on _x_xxxxx____x_x_x_xxxx_x, so all storage work goes through that pair. A
 * query goes to the string-taking report method, then through the token splitter
 * ____xxx_x_xxxx_xxx_, and the settings that result go to the settings-taking overload, which
 * writes, measures and uploads the file. The calendar sync method handles removed ids before it
 * adds events. The event import method stores an entry only when a lookup finds none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_
{
    public abstract partial class _x_xx___xxxx__xx__xxxx_
    {
        /// <summary>
        /// Every literal given to this helper is paired with a key and resolved at run time by
        /// EncodedStringTable.Decode, so the plain prefix text used below only exists after this
        /// call.
        /// </summary>
        private static string _xxx__xx_x_xxx_xxx__x(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Virtual entries have no Id of their own, so they are identified by their recurring event
        /// id plus their local start time. Non-virtual entries are cast to reach their Id and pass
        /// a null time. Both branches forward to the same call with the same properties and
        /// details.
        /// </summary>
        public _xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___x_xxx____x_x_____x_xx __xx__x______xxx___xx__x(_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xx_x__x___xx____x_ entry, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xx_xxx_x_xx_x_x properties, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x______xxx_xxx__x_xxx_ details)
        {
            if (entry.IsVirtual)
            {
                // RecurringEventId.Value throws if a virtual entry has no recurring id; nothing
                // here checks for that first.
                return _x_xxxxx____x_x_x_xxxx_x.__xxxxxx_x_x__x_x__xx_x(__x_xx__x_x_xxxxxxx_xxx_, entry.RecurringEventId.Value, entry.LocalStartDateTime, properties, details);
            }
            else
            {
                return _x_xxxxx____x_x_x_xxxx_x.__xxxxxx_x_x__x_x__xx_x(__x_xx__x_x_xxxxxxx_xxx_, ((_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_)entry).Id, null, properties, details);
            }
        }

        /// <summary>
        /// Forwards the whole list and the progress callback unchanged; how often progress is
        /// invoked and with what numbers is left to the called method.
        /// </summary>
        public _xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<int> _x____x_x_x_x__xx____x_(List<_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xx_x__x___xx____x_> entries, Action<int> progress)
        {
            return _x_xxxxx____x_x_x_xxxx_x._______x____xxx__x____xx(__x_xx__x_x_xxxxxxx_xxx_, entries, progress);
        }

        /// <summary>
        /// Splits one query token into a lowercased prefix and the lowercased rest. Both outputs
        /// stay empty when the token's leading part, as found by the decoded pattern, is not a key
        /// of ___x_x_x__x___xx__x_x__. Because the value is lowercased, later switches on "type",
        /// "public" and so on match the input regardless of case.
        /// </summary>
        public void ____xxx_x_xxxx_xxx_(Match match, out string key, out string value)
        {
            key = value = "";
            string text = match.Value;
            string prefix = Regex.Match(text, _xxx__xx_x_xxx_xxx__x("Óá¶\u009E", "ú¾Ý&ÿØÔ°\u0092a~")).Value;
            // The dictionary lookup uses the prefix as written in the query, before it is
            // lowercased. So whether an upper-case prefix is accepted depends on the dictionary's
            // comparer.
            if (___x_x_x__x___xx__x_x__.ContainsKey(prefix))
            {
                key = prefix.ToLowerInvariant();
                // The length of the lowercased key is used as the cut point. For a prefix
                // "created:" (8 characters) and token "created:2020-01-01", the value becomes
                // "2020-01-01".
                value = text.Substring(key.Length).ToLowerInvariant();
            }
        }

        /// <summary>
        /// Parses recognised tokens out of the query into filters and keeps the leftover text as
        /// the free-text search. Unmatched tokens leave their defaults: report type EndsWith,
        /// access All, no type or tag lists, and an unbounded time window of MinValue to MaxValue.
        /// </summary>
        public _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x ______x___xx__xxxxx___x(string reportName, string query)
        {
            _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_x__x_xx_x_xx_xx____ settings = new _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_x__x_xx_x_xx_xx____(reportName);
            if (string.IsNullOrEmpty(query))
            {
                // A null or empty query skips all parsing and builds the report from settings that
                // carry only the report name.
                return ______x___xx__xxxxx___x(settings, true);
            }
            MatchCollection matches = _x___x_____x__x__x__xx_.Matches(query);
            _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xxx_xx_x__xxxx_xxxx reportType = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xxx_xx_x__xxxx_xxxx.EndsWith;
            // Only the first token with this prefix counts; later duplicates are ignored. Any
            // value other than "type" or "tag" falls back to EndsWith.
            Match typeMatch = matches.FirstOrDefault(match => match.Value.StartsWith(_xxx__xx_x_xxx_xxx__x("pKGT\r", "1\u000B7§_1\u0007\u000C")));
            if (typeMatch != null)
            {
                ____xxx_x_xxxx_xxx_(typeMatch, out string key, out string value);
                switch (value)
                {
                    case "type":
                        reportType = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xxx_xx_x__xxxx_xxxx.Application;
                        break;
                    case "tag":
                        reportType = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xxx_xx_x__xxxx_xxxx.ActivityLog;
                        break;
                    default:
                        reportType = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xxx_xx_x__xxxx_xxxx.EndsWith;
                        break;
                }
            }

            _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_x_x__xxx__xxx_x_ accessType = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_x_x__xxx__xxx_x_.All;
            // The first matching token wins here as well, and unknown values keep the All access
            // type.
            Match accessMatch = matches.FirstOrDefault(match => match.Value.StartsWith(_xxx__xx_x_xxx_xxx__x("òùÂÍÜÅ\u0087", "ý\u000C\u008Bý\nR=54")));
            if (accessMatch != null)
            {
                ____xxx_x_xxxx_xxx_(accessMatch, out string key, out string value);
                switch (value)
                {
                    case "public":
                        accessType = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_x_x__xxx__xxx_x_.Public;
                        break;
                    case "private":
                        accessType = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_x_x__xxx__xxx_x_.Private;
                        break;
                    default:
                        accessType = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_x_x__xxx__xxx_x_.All;
                        break;
                }
            }

            List<Guid> selectedTypes = new List<Guid>();
            List<Guid> withTags = new List<Guid>();
            List<Guid> withoutTags = new List<Guid>();
            // Unlike the single-valued filters above, every type and tag token is collected.
            // Values that do not parse as a Guid are dropped silently.
            foreach (Match token in matches)
            {
                if (token.Value.StartsWith(_xxx__xx_x_xxx_xxx__x("N88*l", "£U\u001F\"\u001C")))
                {
                    ____xxx_x_xxxx_xxx_(token, out string key, out string typeValue);
                    if (Guid.TryParse(typeValue, out var typeId))
                    {
                        selectedTypes.Add(typeId);
                    }
                    continue;
                }
                if (token.Value.StartsWith(_xxx__xx_x_xxx_xxx__x("E¶°GP±", "¾\u0083~¦,Ì\u0013®Ôk¹")))
                {
                    ____xxx_x_xxxx_xxx_(token, out string key, out string tagValue);
                    // Remove(token.Index) keeps only the query text before this token, trimmed.
                    // This lets the check below look at the word written just ahead of the tag.
                    string before = query.Remove(token.Index).Trim();
                    // If the preceding text ends with either decoded marker, the tag goes into the
                    // exclusion list and is not also added to the inclusion list. A marker
                    // directly before the tag therefore turns a tag filter into an exclusion.
                    if (before.EndsWith(_xxx__xx_x_xxx_xxx__x("RT", "d\u0016®I")) || before.EndsWith(_xxx__xx_x_xxx_xxx__x("\u0006c{o", "\u0013\u0088EEÐ«Ð\u000C@\u0088AsP3")))
                    {
                        if (Guid.TryParse(tagValue, out Guid excludedTagId))
                        {
                            withoutTags.Add(excludedTagId);
                        }
                        continue;
                    }
                    if (Guid.TryParse(tagValue, out Guid tagId))
                    {
                        withTags.Add(tagId);
                    }
                }
            }

            DateTime startTime = DateTime.MinValue;
            DateTime endTime = DateTime.MaxValue;
            _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_ timeFilterType = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_.Any;
            Match createdMatch = matches.FirstOrDefault(match => match.Value.StartsWith(_xxx__xx_x_xxx_xxx__x("\u009DthuoGM\n", "±\u0081\u0089BÝ{ñö@×")));
            Match modifiedMatch = matches.FirstOrDefault(match => match.Value.StartsWith(_xxx__xx_x_xxx_xxx__x("ûòÀÂÔÐ¥£ô", "bý\u0013#\u009Dj")));
            if (createdMatch == null)
            {
                // A created token takes precedence. The modified token is used only when no
                // created token exists, so a query holding both filters by creation time alone.
                createdMatch = modifiedMatch;
            }
            Match timeMatch = createdMatch;
            if (timeMatch != null)
            {
                ____xxx_x_xxxx_xxx_(timeMatch, out string key, out string timeValue);
                // The switch compares the lowercased key, colon included, so only these exact
                // literals select Created or Modified. Anything else leaves Any.
                switch (key)
                {
                    case "created:":
                        timeFilterType = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_.Created;
                        break;
                    case "modified:":
                        timeFilterType = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_.Modified;
                        break;
                    default:
                        timeFilterType = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_.Any;
                        break;
                }
                MatchCollection dateMatches = _x__________x__x__xxxx.Matches(timeValue);
                if (dateMatches.Count > 0)
                {
                    Match firstDate = dateMatches[0];
                    // When only one date is present, NextMatch returns an unsuccessful match with
                    // an empty Value. TryParse then fails and endTime stays MaxValue, so a single
                    // date gives an open-ended range starting at that date.
                    Match secondDate = firstDate.NextMatch();
                    if (DateTime.TryParse(firstDate.Value, out var parsedStart))
                    {
                        startTime = parsedStart;
                    }

                    if (DateTime.TryParse(secondDate.Value, out DateTime parsedEnd))
                    {
                        endTime = parsedEnd;
                    }
                }
            }

            string searchText = query;
            // Tokens are removed from last to first so that each removal leaves the Index of
            // earlier matches pointing at the same characters. Walking forward would shift later
            // indices after the first cut.
            for (int index = matches.Count - 1; index >= 0; index--)
            {
                Match token = matches[index];
                // Only tokens whose text starts with a known prefix are stripped; all other
                // matched text stays in the search string.
                if (___x_x_x__x___xx__x_x__.Keys.FirstOrDefault((string prefix) => token.Value.StartsWith(prefix)) != null)
                {
                    // The token's characters are cut out and the text on both sides is joined
                    // without adding a space. For "foo tag:x bar", the result is "foo  bar".
                    searchText = searchText.Remove(token.Index) + searchText.Substring(token.Index + token.Length);
                }
            }

            settings.ReportType = reportType;
            // Sort order and attachment filter are fixed for query-built reports and do not come
            // from the query.
            settings.ReportSortOrder = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xxxx____xx___xx__xx_.Ascending;
            settings.ReportThoughtAccessType = accessType;
            settings.SelectedTypes = selectedTypes;
            settings.WithTags = withTags;
            settings.WithoutTags = withoutTags;
            settings.StartTime = startTime;
            settings.EndTime = endTime;
            settings.TimeFilterType = timeFilterType;
            settings.AttachmentFilter = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_x_x_x_x___x_x__xxxxxx.HasAttachments;
            settings.AttachmentsQueryTextEntry = "";
            settings.AttachmentsSizeTextEntry = "";
            settings.SearchFilterTextEntry = searchText;
            // The raw query is stored next to the parsed fields.
            settings.ReportQuery = query;
            return ______x___xx__xxxxx___x(settings, true);
        }
        /// <summary>
        /// Writes the settings as JSON to a file whose path comes from __xxxxxx___xx_xxxx___x__,
        /// overwriting any earlier content. It then describes that file as an HTML report
        /// attachment, uploads its bytes and returns the first attachment of the result. It returns
        /// null when the result's check fails. The indirect flag chooses between the
        /// IndirectAttachment and LocalReport kinds.
        /// </summary>
        public _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x ______x___xx__xxxxx___x(_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_x__x_xx_x_xx_xx____ settings, bool indirect)
        {
            string path = _x__xx_xx_xx____x.__xxxxxx___xx_xxxx___x__();
            using (StreamWriter writer = new StreamWriter(path, append: false))
            {
                writer.Write(JsonConvert.SerializeObject(settings));
            }
            // FileInfo is read only after the writer's using block has closed and flushed the
            // file, so Length and LastWriteTimeUtc reflect the serialized JSON.
            FileInfo fileInfo = new FileInfo(path);
            _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x attachment = new _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, __x_xx__x_x_xxxxxxx_xxx_, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.HtmlReport, settings.Name, "", fileInfo.Length, fileInfo.LastWriteTimeUtc, indirect ? _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.IndirectAttachment : _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.LocalReport, 0d);
            // The location joins a fixed prefix with the new attachment's own Id. This relies on
            // the constructor having assigned that Id already.
            attachment.Location = _xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__.___x_x__x______xxxxx___ + ((_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_)attachment).Id.ToString();
            using (FileStream stream = File.OpenRead(path))
            {
                // The file is reopened for reading and given to the upload both as a stream and as
                // a path. It stays open until the using block ends, after the success handling.
                _xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.__x_xxx_xx__x_xxx___x result = _x_xxxxx____x_x_x_xxxx_x._x_xxxx______x__x_x_xxx_(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, attachment, true, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xx_xx_xx_x__xx_xx___x.Data, stream, path);
                if (result._x_x_xxxxx______xxxx____())
                {
                    ____x____x__x_x_x_x_x.____xxx__x_x____x_x_xxxx(_xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._x__xxx_xx_xx__x__xx____(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("óÍßÙÏ°å\u0081¸\u0096\u0082\u00AD\u009A\u0092bb`tASGZR", ",\u0095ez\u008FdÆU"), 0, false), __x_xx__x_x_xxxxxxx_xxx_, _xx__x_xx______x_x_x_._x____xx__xx_x__x_x___, _xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.Html, _xx__xx___xxxx_x___x____.___x__xxx__xx___x_x_x.Full));
                    // On success the code assumes Attachments has at least one element and returns
                    // the first one.
                    return result.Data.Attachments[0];
                }
                return null;
            }
        }

        /// <summary>
        /// The removed ids are handed over first, before any event is fetched. Each event id is
        /// then loaded one by one, and only results whose check passes and that carry a non-null
        /// CalendarEvent are passed on. Failed lookups are skipped without stopping the loop. The
        /// closing call runs once after all events.
        /// </summary>
        public void ___xxxxxx_xx__xx_x____x(HashSet<Guid> eventIds, HashSet<Guid> removedIds)
        {
            _x__x_x__xx_____xxx_x._x____x_xx__xxx_xx_xx_._xxxx__xx___x__x________(removedIds);
            foreach (Guid eventId in eventIds)
            {
                _xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.__xxx____x__x__xxxx_x_xx result = _x_xxxxx____x_x_x_xxxx_x._____xxx__x____________(__x_xx__x_x_xxxxxxx_xxx_, eventId);
                if (result._x_x_xxxxx______xxxx____() && result.CalendarEvent != null)
                {
                    _x__x_x__xx_____xxx_x._x____x_xx__xxx_xx_xx_._x_x__xxxx___x_x_x__x_xx(result.CalendarEvent);
                }
            }
            ___x___xx_x_x__xxxx_____.__x____x___x_x_x_x_x__x();
        }

        /// <summary>
        /// Returns only the Item of the result, so callers cannot tell a failed lookup from any
        /// other case that leaves Item unset.
        /// </summary>
        public _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xx___xxxx_xxxxx___x__ __x__xx__xxxx_xx_xx___xx(Guid id)
        {
            return _x_xxxxx____x_x_x_xxxx_x._xx_xxx__xxx____xx___x__(__x_xx__x_x_xxxxxxx_xxx_, id).Item;
        }

        /// <summary>
        /// Looks up by a pair of ids in the given order and, like the single-id lookup, exposes
        /// only the Item.
        /// </summary>
        public _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xx___xxxx_xxxxx___x__ _xx_xx_x_xxx_xxxx_____x_(Guid firstId, Guid secondId)
        {
            return _x_xxxxx____x_x_x_xxxx_x._x_______x___xxx_xxxx___(__x_xx__x_x_xxxxxxx_xxx_, firstId, secondId).Item;
        }

        public void ____x__x_____x_xx_x____(_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xx___xxxx_xxxxx___x__ item)
        {
            _x_xxxxx____x_x_x_xxxx_x.__x_x____x_____xx__x___x(__x_xx__x_x_xxxxxxx_xxx_, item);
        }

        public void _x__x_xx__x_xx___xx__xx_(Guid id)
        {
            _x_xxxxx____x_x_x_xxxx_x._x____x__xx_x___x_x(__x_xx__x_x_xxxxxxx_xxx_, id);
        }

        /// <summary>
        /// Private lookup used by the event import below to find an entry that already exists.
        /// </summary>
        private _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.______x_x_x_xxx_xx_xx_xx _xxxx__xx_x_xx_x_xxxxx__(Guid id)
        {
            return _x_xxxxx____x_x_x_xxxx_x.___x__xxx__x___x_xxxx_(__x_xx__x_x_xxxxxxx_xxx_, id).Item;
        }

        /// <summary>
        /// Private store used only after that lookup has found nothing.
        /// </summary>
        private void _x_x_xx_xx__xx__x_x__x__(_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.______x_x_x_xxx_xx_xx_xx entry)
        {
            _x_xxxxx____x_x_x_xxxx_x._xx_xx_xx_x__x__x_xxxxx_(__x_xx__x_x_xxxxxxx_xxx_, entry);
        }

        public void __xxxxx_____x__x__xx_x_x(Guid id)
        {
            _x_xxxxx____x_x_x_xxxx_x.__x__xx__xxxx__xx_x___(__x_xx__x_x_xxxxxxx_xxx_, id);
        }

        /// <summary>
        /// Derives a lookup id from the calendar event and creates and stores a new entry only when
        /// the lookup returns null. Importing the same event again therefore leaves the first
        /// stored entry unchanged.
        /// </summary>
        public void _x__x_____xxxx____xx(_xx__xx___xxxx_x___x____._x_x__xxx__xx_xxxx_xxx.__xxx_x____x_x_x___x__x_ calendarEvent)
        {
            _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.______x_x_x_xxx_xx_xx_xx existing = _xxxx__xx_x_xx_x_xxxxx__(_xx__xx___xxxx_x___x____._x_x__xxx__xx_xxxx_xxx._x__x_x_xx_x__xxxx__xx_(__x_xx__x_x_xxxxxxx_xxx_, calendarEvent));
            if (existing == null)
            {
                existing = _xx__xx___xxxx_x___x____._x_x__xxx__xx_xxxx_xxx.___xx_xx_x_x_x_x______x_(__x_xx__x_x_xxxxxxx_xxx_, calendarEvent);
                _x_x_xx_xx__xx__x_x__x__(existing);
            }
        }

        /// <summary>
        /// Forwards the ids, parent and id map with a callback that resolves each id through
        /// __xx__xx_xx__x_xxxxxx_x_. On success it uses the first returned thought, so Thoughts
        /// must not be empty then. The new thought is opened when openFirst is set or
        /// ForgottenDateTime has a value. Otherwise its id is given to two setters, and the id read
        /// beforehand is passed back to the second one. The final call runs on every successful
        /// path, and the result is returned whether or not it succeeded.
        /// </summary>
        public _xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___x__xxxx_xx______x____ _xxx_xx_xxxx__x____x_(List<Guid> thoughtIds, Guid parentId, Dictionary<Guid, Guid> idMap, bool openFirst)
        {
            _xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___x__xxxx_xx______x____ result = _x_xxxxx____x_x_x_xxxx_x._x_x_x_xxxxx__xx__x_xxx_(__x_xx__x_x_xxxxxxx_xxx_, thoughtIds, parentId, idMap, (Guid id) => __xx__xx_xx__x_xxxxxx_x_(id));
            if (result._x_x_xxxxx______xxxx____())
            {
                _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ thought = result.Thoughts[0];
                if (openFirst || _____xxx__xxx______xx.ForgottenDateTime.HasValue)
                {
                    _xxx__xx_xx____x___xxxx(((_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_)thought).Id, true, null);
                }
                else
                {
                    // The earlier value must be read before the new id is set, or it could no
                    // longer be passed back afterwards.
                    Guid? previousId = _x_x_x___xxx_xxxxxx_x_x_._x_xx_xx__xxx_xx___xx_xx();
                    _x__x_x__xx_____xxx_x.___xxx_________x_______x._xxx_x_x_x_____x_xx____(((_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_)thought).Id);
                    _x_x_x___xxx_xxxxxx_x_x_._xxx_x_x_x_____x_xx____(((_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_)thought).Id);
                    if (previousId.HasValue)
                    {
                        _x_x_x___xxx_xxxxxx_x_x_._xxx_x_x_x_____x_xx____(previousId.Value);
                    }
                    _x__x_x__xx_____xxx_x._xxx___xxxxxx__x___x__x();
                }
                _xxxxxx_x__x_x__xxxxx___._x_x___x__x__x_____x_();
            }
            return result;
        }
    }
}
