/*
 * This part of the class serves report queries, thought lookups, file import and the
 * forgotten/private visibility switches, mostly by forwarding to static methods on
 * `___x_____xxx__x_x______`. Most calls pass `_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_`
 * first. The date-ranged report methods also pass a calendar source id set from
 * GetCalendarSourceIds. The two visibility setters share one sequence: store the flag, run a
 * shared refresh, then call RefreshActiveThought. RefreshActiveThought either reloads the current
 * thought or, when the new flags would hide it, moves to the most recent history entry that is
 * still visible.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
using WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx;
using WelreLio._x_x_xxx_x___x__x__x_x_;


namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
    public partial class _x__xx_______xx____xx_x
    {
        /// <summary>
        /// Returns null for every report kind except `____x_x_x__x_x_xxxxx__`. For that kind it
        /// loads the events between start and end and keeps the SourceId of each event whose
        /// SourceType matches the one compared value. The HashSet collapses duplicates, so several
        /// events from one source give a single id.
        /// </summary>
        private HashSet<Guid> GetCalendarSourceIds(DateTime start, DateTime end, __x_xx_x_xxx_x__xxxx____ reportKind)
        {
            // A null result is handed unchanged to the report method as its last argument.
            if (reportKind != __x_xx_x_xxx_x__xxxx____.____x_x_x__x_x_xxxxx__) return null;

            return new HashSet<Guid>(_x___xxxxx_xxx_x_____x(start, end, false).CalendarEvents.Where(xx =>
           xx.SourceType == ____xxxx_x_x___xx_x__xx._xxx___xx_x____x__x._xx__x_xxx___x____x_x_).Select(xx => xx.SourceId.Value));
        }


        //'Methods

        public _x__________xx__x_xx_xxx GetFilteredReport(Guid thoughtId, List<Guid> includedIds, List<Guid> excludedIds, List<Guid> requiredIds, DateTime start, DateTime end, __x_xx_x_xxx_x__xxxx____ reportKind, int maxCount, ___x_x_xx_xxx_xx__x___x_ sortOrder, _x__xxxx__x_xxxxx___x filter, string searchText)
        {
            // The three id lists are forwarded as given, together with the range, kind, count,
            // sort, filter and search text. The calendar id set is rebuilt on every call, so it
            // reflects events in this exact range.
            return ___x_____xxx__x_x______._xxxx_____xx_xx______(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId, includedIds, excludedIds, requiredIds, start, end, reportKind, maxCount, sortOrder, filter, searchText, GetCalendarSourceIds(start, end, reportKind));
        }

        public _x__________xx__x_xx_xxx GetRecentReport(Guid thoughtId, DateTime start, DateTime end, __x_xx_x_xxx_x__xxxx____ reportKind, int maxCount, ___x_x_xx_xxx_xx__x___x_ sortOrder, _x__xxxx__x_xxxxx___x filter, string searchText)
        {
            // Recent, created, modified and visited reports share one shape: the same parameters
            // plus the calendar set from GetCalendarSourceIds.
            return ___x_____xxx__x_x______.________xx_x_xxx_x_x____(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId, start, end, reportKind, maxCount, sortOrder, filter, searchText, GetCalendarSourceIds(start, end, reportKind));
        }

        public _x__________xx__x_xx_xxx GetCreatedReport(Guid thoughtId, DateTime start, DateTime end, __x_xx_x_xxx_x__xxxx____ reportKind, int maxCount, ___x_x_xx_xxx_xx__x___x_ sortOrder, _x__xxxx__x_xxxxx___x filter, string searchText)
        {
            return ___x_____xxx__x_x______.__x_x_x_x____x__xx_xx_xx(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId, start, end, reportKind, maxCount, sortOrder, filter, searchText, GetCalendarSourceIds(start, end, reportKind));
        }

        public _x__________xx__x_xx_xxx GetModifiedReport(Guid thoughtId, DateTime start, DateTime end, __x_xx_x_xxx_x__xxxx____ reportKind, int maxCount, ___x_x_xx_xxx_xx__x___x_ sortOrder, _x__xxxx__x_xxxxx___x filter, string searchText)
        {
            return ___x_____xxx__x_x______.___xxx__x___xxx___x_____(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId, start, end, reportKind, maxCount, sortOrder, filter, searchText, GetCalendarSourceIds(start, end, reportKind));
        }

        public _x__________xx__x_xx_xxx GetTypedReport(Guid thoughtId, __x___x_xx_x___xx__x__xx typeFilter, string typeName, int typeIndex, DateTime start, DateTime end, __x_xx_x_xxx_x__xxxx____ reportKind, int maxCount, ___x_x_xx_xxx_xx__x___x_ sortOrder, _x__xxxx__x_xxxxx___x filter, string searchText)
        {
            // The type is narrowed by three values at once, typeFilter, typeName and typeIndex,
            // all forwarded unchanged.
            return ___x_____xxx__x_x______.___xx_x_x___x__xxxx__xx_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId, typeFilter, typeName, typeIndex, start, end, reportKind, maxCount, sortOrder, filter, searchText, GetCalendarSourceIds(start, end, reportKind));
        }

        public _x__________xx__x_xx_xxx GetVisitedReport(Guid thoughtId, DateTime start, DateTime end, __x_xx_x_xxx_x__xxxx____ reportKind, int maxCount, ___x_x_xx_xxx_xx__x___x_ sortOrder, _x__xxxx__x_xxxxx___x filter, string searchText)
        {
            return ___x_____xxx__x_x______.___xx___x_xxx___xx__x__(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId, start, end, reportKind, maxCount, sortOrder, filter, searchText, GetCalendarSourceIds(start, end, reportKind));
        }

        public _x__________xx__x_xx_xxx GetPagedReport(Guid thoughtId, int maxCount, ___x_x_xx_xxx_xx__x___x_ sortOrder, _x__xxxx__x_xxxxx___x filter, string searchText)
        {
            // Unlike the ranged reports, this call takes no dates or report kind and no calendar
            // id set.
            return ___x_____xxx__x_x______.___x_x____x_x____xxxx__x(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId, maxCount, sortOrder, filter, searchText);
        }

        public _x__________xx__x_xx_xxx GetPlainReport(Guid thoughtId, DateTime start, DateTime end, __x_xx_x_xxx_x__xxxx____ reportKind, int maxCount, ___x_x_xx_xxx_xx__x___x_ sortOrder, _x__xxxx__x_xxxxx___x filter, string searchText)
        {
            // Takes a date range and report kind but is not given a calendar id set.
            return ___x_____xxx__x_x______._x__xx__x_xxx__xxxxxx_x(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId, start, end, reportKind, maxCount, sortOrder, filter, searchText);
        }

        public _xxx_x_xx__x_x_______x GetThoughtPage(Guid thoughtId, int pageIndex, int pageSize)
        {
            // The page is fetched without the context argument that the report calls pass.
            __x____xxx_xx_xx_x_xx___ page = ___x_____xxx__x_x______._x___x__x__x__xxxxx___xx(thoughtId, pageIndex, pageSize);
            // The page's id member is passed through the same loader RefreshActiveThought uses,
            // with true as its second argument.
            return _xxxxxxxxxx_x__xxx_x_xx_(page._x_xxx_xxx_x_xxxxxxxx___, true);
        }

        public void ImportFile(Guid thoughtId, string filePath)
        {
            // File.OpenRead throws if the path is missing or unreadable, so nothing is imported in
            // that case. The using block closes the stream right after the import call.
            using (FileStream stream = File.OpenRead(filePath))
            {
                ___x_____xxx__x_x______._x_____xx___xxxxx__xxxxx(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId, stream);
            }
            // The key is derived only after the stream is closed. It then drives the follow-up
            // call for the imported thought.
            string thoughtKey = _x_x_xx_x_xx____________.___x___x______xx_x_x.____xxx_x__xx_xx__x_x_x(thoughtId);
            _x_xxx__xx__xx_xx_xx_xx_(thoughtKey);
        }

        public void SetIncludeForgotten(bool value)
        {
            // An unchanged value returns early, so the shared refresh and RefreshActiveThought run
            // only on a real change.
            if (__x___xx_x_xx_x_x_x___x_ == value) return;
            __x___xx_x_xx_x_x_x___x_ = value;
            _x__xx___xx_xxx_x__x___._x____x__xx__x___xx__xx_(_xxx___x__x___xxxxxxxx_x);
            RefreshActiveThought();
        }

        /// <summary>
        /// Follows the same steps as SetIncludeForgotten. It adds a user notice when hiding is
        /// switched on.
        /// </summary>
        public void SetHidePrivate(bool value)
        {
            if (_x____xx__x_xx____xx___ == value) return;
            _x____xx__x_xx____xx___ = value;
            _x__xx___xx_xxx_x__x___._x____x__xx__x___xx__xx_(_xxx___x__x___xxxxxxxx_x);
            RefreshActiveThought();
            // The notice is raised only when private thoughts become hidden, not when they are
            // shown again.
            if (_x____xx__x_xx____xx___)
            {
                ___xxx______xx__xx__xx_x notice = ___xxx______xx__xx__xx_x.___xxxxx_____xx____xxx(Translator.GetText(_xx__xxxx_x_xxx_x_x_("", "8¡k÷¢\u009Aq\u0007'¾f."), 0, false), ___x_x__x_x_xxxx__x__xx, ___xxx______xx__xx__xx_x.____x_x___xxxxx__xxx__x_.Information, __xx____x_xxxx__x_xxx___.None);
                __xx__x___xxx___xxxxx___.__xxxxxx____x__x____x_(notice);
            }
        }


        /// <summary>
        /// The sequence below decides between reloading the current thought and moving to another.
        /// When forgotten thoughts are included and private ones are not hidden, no thought can be
        /// filtered out, so it goes straight to the reload.
        /// </summary>
        public void RefreshActiveThought()
        {
            bool shouldgetindex_now = false;
            if (__x___xx_x_xx_x_x_x___x_ && !_x____xx__x_xx____xx___) shouldgetindex_now = true;
            else
            {
                Guid? targetId = null;
                __xx_____x_xx___x___xx_ foundThought = null;
                bool needsNewTarget = false;
                bool activeIsHidden = false;

                if (!__x___xx_x_xx_x_x_x___x_)
                {
                    // With forgotten thoughts excluded, the active thought counts as hidden if it
                    // has a ForgottenDateTime.
                    activeIsHidden |= _x_x_x_xx_x__xxx__xx__x.ForgottenDateTime.HasValue;
                    // Because && binds tighter than ||, a new target is needed if the active
                    // thought is hidden. It is also needed if the view mode equals the one
                    // compared value and the second thought, `_x_xxx__xxx____xxxx__x__`, is
                    // forgotten.
                    needsNewTarget |= activeIsHidden || __x_x_xxx___xx___x_xxxx_.________xx__xxx_x_xx_x.ViewMode == __xx_xxx_xxx_x_xx_x__x_.______x_xxx_____x__x__x_._xx__x_xxx___x____x_x_ && __x_x_xxx___xx___x_xxxx_._x_xxx__xxx____xxxx__x__.ForgottenDateTime.HasValue;
                }
                if (_x____xx__x_xx____xx___)
                {
                    // With private thoughts hidden, ACType 1 marks a thought as hidden. The test
                    // is OR-ed in, so either flag can set activeIsHidden.
                    activeIsHidden |= _x_x_x_xx_x__xxx__xx__x.ACType == 1;
                    needsNewTarget |= activeIsHidden || __x_x_xxx___xx___x_xxxx_.________xx__xxx_x_xx_x.ViewMode == __xx_xxx_xxx_x_xx_x__x_.______x_xxx_____x__x__x_._xx__x_xxx___x____x_x_ && __x_x_xxx___xx___x_xxxx_._x_xxx__xxx____xxxx__x__.ACType == 1;
                }

                if (needsNewTarget)
                {
                    List<Guid> historyIds = _xx_xxx_x___x_xxxx__xxxx.__xx_xx_x____xx_x_x__x();
                    // The history thoughts are loaded, then filtered by the same two rules as the
                    // active thought: forgotten ones are dropped unless included, and ACType 1
                    // ones are dropped while hiding is on.
                    List<__xx_____x_xx___x___xx_> visibleThoughts = _xxxxxxxxxx_x__xxx_x_xx_(historyIds, true).Thoughts.Where(thought =>
                    (__x___xx_x_xx_x_x_x___x_ || !thought.ForgottenDateTime.HasValue)
                    && (!_x____xx__x_xx____xx___ || !(thought.ACType == 1))).ToList();

                    // History is walked in list order, and the first entry that survived the
                    // filter wins. For example, with history [A, B, C] where A is forgotten and
                    // excluded, B is chosen.
                    for (int index = 0; index < historyIds.Count; index++)
                    {
                        foundThought = visibleThoughts.FirstOrDefault(thought => thought.Id == historyIds[index]);
                        if (foundThought != null)
                        {
                            // The target id comes from the history accessor at the matching index,
                            // not from foundThought.Id.
                            targetId = _xx_xxx_x___x_xxxx__xxxx.__x_x_xx_xx__x__xx_xx_x_(index).Value;
                            break;
                        }
                    }
                    // If no history entry is visible, the fallback is
                    // `_xxx___x__x___xxxxxxxx_x._xx__x____xx____xxxxxxx`.
                    if (targetId == null) targetId = _xxx___x__x___xxxxxxxx_x._xx__x____xx____xxxxxxx;
                }

                // targetId stays null when no new target was needed, and that case falls through
                // to reloading the current thought.
                if (targetId.HasValue)
                {
                    // A hidden active thought is replaced by navigating to the target id.
                    // Otherwise only the view's second thought needed changing, and foundThought
                    // is passed to it.
                    if (activeIsHidden) _xx____x__xxx_xxx__xx___(targetId.Value, true, null);
                    else __x_x_xxx___xx___x_xxxx_.__xx__xx_x_x_____x_x(foundThought);
                }
                else shouldgetindex_now = true;
            }
            // The reload is skipped when there is no active thought, so its Id is never read from
            // null.
            if (shouldgetindex_now && _x_x_x_xx_x__xxx__xx__x != null)
            {
                __xx____xx_x__x_xxxxxxx(_x_x_x_xx_x__xxx__xx__x.Id, true, false);
                __x_x_xxx___xx___x_xxxx_._x_xx_________x_xx_x____();
            }
        }


        //'Get


        public ___xxx__xxx___xx___x_xxx GetThoughtByName(string name, Guid parentId)
        {
            // The lookup is by name under parentId. The arguments reach the service in the order
            // context, parent, name.
            return ___x_____xxx__x_x______.__xx_xx___x__xx_x_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, parentId, name);
        }

        public ___xxx__xxx___xx___x_xxx GetThoughtAt(Guid thoughtId, ___xx_x____x_x____xx___? version)
        {
            // A null version is forwarded as is; the service decides what it means.
            return ___x_____xxx__x_x______.___x_xxxx_x___x__x_xx_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId, version);
        }

        public ___xxx__xxx___xx___x_xxx GetByKind(int kind, Guid thoughtId)
        {
            return ___x_____xxx__x_x______.__x_xx_x_x_xxxxxx___xxx_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId, kind);
        }

        public ___xxx__xxx___xx___x_xxx GetByIndex(int index, Guid thoughtId)
        {
            return ___x_____xxx__x_x______.__x_xxxxx_x_xxx_x_xxx__(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId, index);
        }

        public ___xxx__xxx___xx___x_xxx GetBetween(Guid firstId, Guid secondId)
        {
            return ___x_____xxx__x_x______.__x_xxx___x_xxx__xxx___x(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, firstId, secondId);
        }

        public ___xxx__xxx___xx___x_xxx FindByText(string text)
        {
            return ___x_____xxx__x_x______._xxxxxx_x__x_x___x_x(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, text);
        }

        public ___xxx__xxx___xx___x_xxx GetForLink(Guid firstId, Guid secondId, Guid thirdId, Guid fourthId, _xxx___x_xx_xx__x__x_x_x linkKind)
        {
            // Unlike the other lookups, this call and the next one receive no context argument.
            return ___x_____xxx__x_x______.___xxx__x__x__xx___xx__x(firstId, secondId, thirdId, fourthId, linkKind);
        }

        public _xxxx_xxxx_x_x__x_xxx_x GetThoughtsFor(Guid thoughtId, List<Guid> thoughtIds)
        {
            return ___x_____xxx__x_x______.___xxx____x__xxxx_x_x___(thoughtId, thoughtIds);
        }

        public _xxxx_xxxx_x_x__x_xxx_x GetThoughtById(Guid thoughtId)
        {
            // A single id is wrapped in a one-element list so it can share GetThoughtsByIds'
            // service call.
            return ___x_____xxx__x_x______._x_xx______x___x___x_x__(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, new List<Guid>() { thoughtId });
        }

        public _xxxx_xxxx_x_x__x_xxx_x GetThoughtsByIds(List<Guid> thoughtIds)
        {
            return ___x_____xxx__x_x______._x_xx______x___x___x_x__(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtIds);
        }
    }
}
