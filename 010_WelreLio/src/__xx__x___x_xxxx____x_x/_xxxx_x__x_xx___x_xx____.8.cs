/*
 * Forwards thought queries and edits to the static service __xx_x______x__xx___x_x_, passing the
 * identifier ___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx on most calls. Most query methods
 * also pass a set of calendar source ids, which is built only in Calendar mode. Two flags, one for
 * forgotten thoughts and one for private thoughts, control what is visible. Changing either flag
 * refreshes through ___xx__xxxxx_____xxxx and then calls EnsureVisibleActiveThought. That method
 * keeps the current view, or moves to the newest visible history entry, or moves to a fallback id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x;
using WelreLio._x_x__xx__x_x_x__xxxx_xx;

namespace WelreLio.__xx__x___x_xxxx____x_x
{
    public partial class _xxxx_x__x_xx___x_xx____
    {
        /// <summary>
        /// Decodes a stored string with its paired key through EncodedStringTable.
        /// SetHidePrivateThoughts uses it to get the lookup text for its notification.
        /// </summary>
        private static string ___x___xxxxxx_xx_x_xxxx_(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Outside Calendar mode it returns null, not an empty set, so the service receives null
        /// there. In Calendar mode it loads the calendar events for the date range and keeps the
        /// SourceId of each event whose SourceType is Thought.
        /// </summary>
        private HashSet<Guid> GetCalendarSourceIds(DateTime startDate, DateTime endDate, __x__xx_x___x_x_xx__xxxx mode)
        {
            if (mode != __x__xx_x___x_x_xx__xxxx.Calendar)
            {
                return null;
            }

            // Every Thought event is expected to carry a SourceId, because .Value is read
            // directly. The HashSet merges duplicates, so three events pointing at one thought add
            // a single id.
            return new HashSet<Guid>(from calendarEvent in ____x_x___x__xxx___xx(startDate, endDate, false).CalendarEvents
                                     where calendarEvent.SourceType == __x_____xx___xx___x__x__.____xx_xx_xx_xxxx____xxx.Thought
                                     select calendarEvent.SourceId.Value);
        }

        /// <summary>
        /// Computes the calendar id set from the same startDate, endDate and mode that it forwards.
        /// This keeps the set and the query window in agreement; the five relation and attribute
        /// queries below do the same.
        /// </summary>
        public _____x_x__xx_xxx__x_xxx_ QueryThoughts(Guid thoughtId, List<Guid> typeIds, List<Guid> tagIds, List<Guid> excludedTagIds, DateTime startDate, DateTime endDate, __x__xx_x___x_x_xx__xxxx mode, int limit, ____x_x__x_xxx_xxxxx__ filter, _x_xxxxx_x_x_xxxxx sort, string searchText)
        {
            return __xx_x______x__xx___x_x_.___x_xx____x_x_xxxxx___(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtId, typeIds, tagIds, excludedTagIds, startDate, endDate, mode, limit, filter, sort, searchText, GetCalendarSourceIds(startDate, endDate, mode));
        }

        public _____x_x__xx_xxx__x_xxx_ QueryChildren(Guid thoughtId, DateTime startDate, DateTime endDate, __x__xx_x___x_x_xx__xxxx mode, int limit, ____x_x__x_xxx_xxxxx__ filter, _x_xxxxx_x_x_xxxxx sort, string searchText)
        {
            return __xx_x______x__xx___x_x_._xx_x_x_x____xxx___x_(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtId, startDate, endDate, mode, limit, filter, sort, searchText, GetCalendarSourceIds(startDate, endDate, mode));
        }

        public _____x_x__xx_xxx__x_xxx_ QueryParents(Guid thoughtId, DateTime startDate, DateTime endDate, __x__xx_x___x_x_xx__xxxx mode, int limit, ____x_x__x_xxx_xxxxx__ filter, _x_xxxxx_x_x_xxxxx sort, string searchText)
        {
            return __xx_x______x__xx___x_x_._xxxxx__x_x_x_x__xx_x_x_(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtId, startDate, endDate, mode, limit, filter, sort, searchText, GetCalendarSourceIds(startDate, endDate, mode));
        }

        public _____x_x__xx_xxx__x_xxx_ QueryJumps(Guid thoughtId, DateTime startDate, DateTime endDate, __x__xx_x___x_x_xx__xxxx mode, int limit, ____x_x__x_xxx_xxxxx__ filter, _x_xxxxx_x_x_xxxxx sort, string searchText)
        {
            return __xx_x______x__xx___x_x_.__x___x_xx___x__x_xx____(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtId, startDate, endDate, mode, limit, filter, sort, searchText, GetCalendarSourceIds(startDate, endDate, mode));
        }

        public _____x_x__xx_xxx__x_xxx_ QueryByAttribute(Guid thoughtId, __xxx_xx__x____xx__x_x attributeKind, string attributeText, int attributeValue, DateTime startDate, DateTime endDate, __x__xx_x___x_x_xx__xxxx mode, int limit, ____x_x__x_xxx_xxxxx__ filter, _x_xxxxx_x_x_xxxxx sort, string searchText)
        {
            return __xx_x______x__xx___x_x_.__x_xxxxxx___x__xx_x_x(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtId, attributeKind, attributeText, attributeValue, startDate, endDate, mode, limit, filter, sort, searchText, GetCalendarSourceIds(startDate, endDate, mode));
        }

        public _____x_x__xx_xxx__x_xxx_ QuerySiblings(Guid thoughtId, DateTime startDate, DateTime endDate, __x__xx_x___x_x_xx__xxxx mode, int limit, ____x_x__x_xxx_xxxxx__ filter, _x_xxxxx_x_x_xxxxx sort, string searchText)
        {
            return __xx_x______x__xx___x_x_.___xx_x___xxxxxxxx_xx__(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtId, startDate, endDate, mode, limit, filter, sort, searchText, GetCalendarSourceIds(startDate, endDate, mode));
        }

        /// <summary>
        /// Unlike the queries above, this one takes no date range or mode and passes no calendar id
        /// set.
        /// </summary>
        public _____x_x__xx_xxx__x_xxx_ QueryPage(Guid thoughtId, int limit, ____x_x__x_xxx_xxxxx__ filter, _x_xxxxx_x_x_xxxxx sort, string searchText)
        {
            return __xx_x______x__xx___x_x_._x_x__x__xx_x__x_____(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtId, limit, filter, sort, searchText);
        }

        /// <summary>
        /// Takes a date range and mode but, unlike the other range queries, passes no calendar id
        /// set.
        /// </summary>
        public _____x_x__xx_xxx__x_xxx_ QueryRange(Guid thoughtId, DateTime startDate, DateTime endDate, __x__xx_x___x_x_xx__xxxx mode, int limit, ____x_x__x_xxx_xxxxx__ filter, _x_xxxxx_x_x_xxxxx sort, string searchText)
        {
            return __xx_x______x__xx___x_x_.__xxxxx__xx____xxx___(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtId, startDate, endDate, mode, limit, filter, sort, searchText);
        }

        /// <summary>
        /// Fetches one page, starting at offset and holding up to count entries. It then converts a
        /// member of that page with ____x___x___xxx____x(…, true), the same conversion
        /// EnsureVisibleActiveThought applies to its list of history ids.
        /// </summary>
        public ____x_x_xxxxx____xx_x_ GetLinkedThoughts(Guid thoughtId, int offset, int count)
        {
            _x_xxx_x___x__x__xxx_ page = __xx_x______x__xx___x_x_.____xxxxx_x_x_xxx_x_xxxx(thoughtId, offset, count);
            return ____x___x___xxx____x(page.____x_xxx_________xx_xx_, true);
        }

        /// <summary>
        /// The import runs while the stream is open, and the stream is disposed before the name
        /// lookup. If File.OpenRead throws, nothing is imported and no name is looked up.
        /// </summary>
        public void ImportFile(Guid thoughtId, string filePath)
        {
            string name;
            using (FileStream stream = File.OpenRead(filePath))
            {
                __xx_x______x__xx___x_x_._xxx_xxx_x__xx_x__xxxxx(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtId, stream);
            }

            // The name is read for thoughtId only after the import call returns, and is then
            // passed on.
            name = __xx_xxxx_xx___x_x_x_xx.________xx____xx_x___x__._xxxxx__xxxxxx____(thoughtId);
            _x__xxxxx_x__x__xx_xx__x(name);
        }

        /// <summary>
        /// An unchanged value returns at once, so setting the current value again causes no refresh
        /// and no re-check of the active thought.
        /// </summary>
        public void SetShowForgottenThoughts(bool value)
        {
            if (_x__xxx__x_x___xx___x_x_ == value)
            {
                return;
            }

            _x__xxx__x_x___xx___x_x_ = value;
            // The refresh comes first, and the visibility check on the active thought follows it.
            ___xx__xxxxx_____xxxx._____xx_x__x_x__x___xxx(___x__x______x_____xx___);
            EnsureVisibleActiveThought();
        }

        public void SetHidePrivateThoughts(bool value)
        {
            if (__xxxxxxxx______xx__xx_x == value)
            {
                return;
            }

            __xxxxxxxx______xx__xx_x = value;
            ___xx__xxxxx_____xxxx._____xx_x__x_x__x___xxx(___x__x______x_____xx___);
            EnsureVisibleActiveThought();
            // The Information notification is raised only when hiding is turned on. Turning it off
            // refreshes and re-checks but shows nothing.
            if (__xxxxxxxx______xx__xx_x)
            {
                _x__xx_x_xx_x__xx_x__xx notification = _x__xx_x_xx_x__xx_x__xx._xx__xx_xxx__x__x_____x(_x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("×ÄÛÜ×Ú¡å\u0082«\u0089\u0091\u008F\u0081\u0099Pc}lGOZFt*.5=1", "\u0018_¶lKãvD±Ûò÷j"), 0, false), ___xx___xxx___x__x_x_x_, _x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx.Information, _xxxx__xxx__x__xxxx_xxxx.ForgottenFormat);
                ___xx_xx_xxxxxxxx_x_____._xx_xx_xx_____xxxxx_x___(notification);
            }
        }

        /// <summary>
        /// Keeps the active thought and the second display off hidden thoughts. When forgotten
        /// thoughts are shown and private ones are not hidden, nothing can be hidden, so the
        /// default path runs. Otherwise it checks the flags, may pick a replacement from history,
        /// and falls back to the default path when no replacement is needed.
        /// </summary>
        public void EnsureVisibleActiveThought()
        {
            var showDefault = false;
            if (_x__xxx__x_x___xx___x_x_ && !__xxxxxxxx______xx__xx_x)
            {
                showDefault = true;
            }
            else
            {
                Guid? targetId = null;
                __x_____x_x__xx_x___ target = null;
                var needsReplacement = false;
                var activeHidden = false;
                if (!_x__xxx__x_x___xx___x_x_)
                {
                    // The `== true` comparison makes a null active thought count as not hidden.
                    // The second display's thought counts only when its ViewMode is
                    // __x__x__x______x_____xxx, and it sets needsReplacement but not activeHidden.
                    activeHidden |= _____x_x__x__x_x_xx___x_?.ForgottenDateTime.HasValue == true;
                    needsReplacement |= activeHidden || (___xxxx_xx_xxx__x__xx_x_.__xx_xxxxxxx_xxx_x___xxx.ViewMode == _x__xxxxx_x_x___xx__x__x._x__x___x___x__xxxxx_x_.__x__x__x______x_____xxx && ___xxxx_xx_xxx__x__xx_x_._x_x_x___x_xx____xx_xx_.ForgottenDateTime.HasValue);
                }

                if (__xxxxxxxx______xx__xx_x)
                {
                    // ACType 1 is the value treated as private here and in the filter below.
                    activeHidden |= _____x_x__x__x_x_xx___x_?.ACType == 1;
                    needsReplacement |= activeHidden || (___xxxx_xx_xxx__x__xx_x_.__xx_xxxxxxx_xxx_x___xxx.ViewMode == _x__xxxxx_x_x___xx__x__x._x__x___x___x__xxxxx_x_.__x__x__x______x_____xxx && ___xxxx_xx_xxx__x__xx_x_._x_x_x___x_xx____xx_xx_.ACType == 1);
                }

                if (needsReplacement)
                {
                    // Walks history in its own order and takes the first entry that passes the
                    // filter. For example, with history [A, B, C], A forgotten and forgotten
                    // thoughts hidden, the match is B at index 1. The navigation id is then read
                    // from _xx__x_xxxx_xxxx_x(1), not taken from historyIds[1].
                    List<Guid> historyIds = __xxx____x__x_xx____x._xx_xxx___xx_xxxx__x();
                    // Applies the same rules as the flags. A forgotten thought passes only when
                    // forgotten thoughts are shown. ACType 1 is excluded only when private
                    // thoughts are hidden.
                    List<__x_____x_x__xx_x___> visibleThoughts = ____x___x___xxx____x(historyIds, true).Thoughts
                        .Where(thought => (_x__xxx__x_x___xx___x_x_ || !thought.ForgottenDateTime.HasValue) && (!__xxxxxxxx______xx__xx_x || thought.ACType != 1))
                        .ToList();
                    for (var index = 0; index < historyIds.Count; index++)
                    {
                        target = visibleThoughts.FirstOrDefault(thought => thought.Id == historyIds[index]);
                        if (target != null)
                        {
                            targetId = __xxx____x__x_xx____x._xx__x_xxxx_xxxx_x(index).Value;
                            break;
                        }
                    }

                    // If no history entry is visible, including when history is empty, the
                    // fallback id from ___x__x______x_____xx___ is used. target then stays null,
                    // so the navigation branch below is taken.
                    if (!targetId.HasValue)
                    {
                        targetId = ___x__x______x_____xx___._x__x__x__x_x__x_xxx;
                    }
                }

                // When needsReplacement is false, targetId stays null and control reaches the
                // default path.
                if (targetId.HasValue)
                {
                    // A hidden active thought, or a target with no matched history thought, is
                    // replaced by navigating to the target. Otherwise only the second display is
                    // given the target.
                    if (activeHidden || target == null)
                    {
                        _xx_______xx___xxxxxx_x_(targetId.Value, true, null);
                    }
                    else
                    {
                        ___xxxx_xx_xxx__x__xx_x_.___x_x_xxx_x_xx__xx___x(target);
                    }
                }
                else
                {
                    showDefault = true;
                }
            }

            // The default path needs an active thought; with none, nothing happens. It re-applies
            // the active thought's Id with (true, false) and then calls __x__x___x__x_xx on the
            // second display.
            if (showDefault && _____x_x__x__x_x_xx___x_ != null)
            {
                _x_x__xx_x___xx__x_xx_x_(_____x_x__x__x_x_xx___x_.Id, true, false);
                ___xxxx_xx_xxx__x__xx_x_.__x__x___x__x_xx();
            }
        }

        /// <summary>
        /// The parameters come in as (name, thoughtId), but the service receives them as (context,
        /// thoughtId, name).
        /// </summary>
        public __xx___x_xx_xx_xx__xx SetThoughtName(string name, Guid thoughtId)
        {
            return __xx_x______x__xx___x_x_._xx_x_x_x____xxx_xxx_(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtId, name);
        }

        public __xx___x_xx_xx_xx__xx SetThoughtKind(Guid thoughtId, ___x__xx_xxxx___x_xx___? kind)
        {
            return __xx_x______x__xx___x_x_.____xx_x__x____x___xxxx(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtId, kind);
        }

        /// <summary>
        /// The value comes first here, as in UpdateThoughtOption, and the service receives it after
        /// thoughtId.
        /// </summary>
        public __xx___x_xx_xx_xx__xx UpdateThoughtSetting(int value, Guid thoughtId)
        {
            return __xx_x______x__xx___x_x_._x_xx__x_xxxxxx_xxxxxx_(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtId, value);
        }

        public __xx___x_xx_xx_xx__xx UpdateThoughtOption(int value, Guid thoughtId)
        {
            return __xx_x______x__xx___x_x_._x_xx_xxx__x_x_xx_x_xx__(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtId, value);
        }

        public __xx___x_xx_xx_xx__xx LinkThoughts(Guid firstThoughtId, Guid secondThoughtId)
        {
            return __xx_x______x__xx___x_x_._x_x__xxxx___x_x_x_x__x_(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, firstThoughtId, secondThoughtId);
        }

        public __xx___x_xx_xx_xx__xx CreateFromText(string text)
        {
            return __xx_x______x__xx___x_x_.__xx___x___x_x___xx____x(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, text);
        }

        /// <summary>
        /// The link calls MoveLink and RemoveLinks pass no context identifier, unlike the other
        /// edits.
        /// </summary>
        public __xx___x_xx_xx_xx__xx MoveLink(Guid linkId, Guid oldThoughtId, Guid newThoughtId, Guid otherThoughtId, _x__x__xxxx__x_x_ direction)
        {
            return __xx_x______x__xx___x_x_._x_x___x__x___xx_x___x_(linkId, oldThoughtId, newThoughtId, otherThoughtId, direction);
        }

        public __x__x__xxxx_xx______x_ RemoveLinks(Guid thoughtId, List<Guid> linkedThoughtIds)
        {
            return __xx_x______x__xx___x_x_.___x__xx_xxxx_xx__xxx_x_(thoughtId, linkedThoughtIds);
        }

        /// <summary>
        /// Wraps the single id in a one-element list so that single and bulk deletes use the same
        /// service call.
        /// </summary>
        public __x__x__xxxx_xx______x_ DeleteThought(Guid thoughtId)
        {
            return __xx_x______x__xx___x_x_._xx_x___x_xxxxxxx_x_x_x(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, new List<Guid>
            {
                thoughtId
            });
        }

        public __x__x__xxxx_xx______x_ DeleteThoughts(List<Guid> thoughtIds)
        {
            return __xx_x______x__xx___x_x_._xx_x___x_xxxxxxx_x_x_x(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtIds);
        }
    }
}
