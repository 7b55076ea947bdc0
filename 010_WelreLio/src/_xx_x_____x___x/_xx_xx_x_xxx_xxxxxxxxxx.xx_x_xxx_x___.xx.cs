/*
 * Extends the partial class with query wrappers and the two visibility toggles for forgotten and
 * private thoughts. Most wrappers pass their arguments to _x_x___xxxx_xxxx_xx___ and return the
 * result unchanged, and most also pass _xx_x_xx___xx____xxxxx.____xxx______x_xx______x. The
 * date-range queries also pass a set of activity source ids that GetActivitySourceIds builds for
 * the same range. Both toggles store the new flag, call _x__________x_xxxx_x__xx with
 * _xx_x_xx___xx____xxxxx, and then run ___xx_xx_x__xx_xxxx_. That method moves the active thought
 * or the selection off a thought the flags now hide, or refreshes the active thought when nothing
 * has to move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx_x_____x___x;
using WelreLio._____x__x__x__xxx_______;

namespace WelreLio._xx_x_____x___x
{
    public partial class _xx_xx_x_xxx_xxxxxxxxxx
    {
        /// <summary>
        /// Only one period value builds a set; every other value returns null, and the callers pass
        /// that null on unchanged. For that value it reads the calendar events from `from` to `to`
        /// with false as the third argument and keeps those whose SourceType is Activity. It
        /// collects each event's SourceId.Value into a HashSet, so two events from the same
        /// activity give one id.
        /// </summary>
        private HashSet<Guid> GetActivitySourceIds(DateTime from, DateTime to, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx period)
        {
            if (period != WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx.___x_xxxx_xx___x__x_xxx)
            {
                return null;
            }

            return new HashSet<Guid>(_x___x__x_xx__xx___x__(from, to, false).CalendarEvents.Where(calendarEvent => calendarEvent.SourceType == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x._xx_xx___x__x__xxxxx__xx.Activity).Select(calendarEvent => calendarEvent.SourceId.Value));
        }

        /// <summary>
        /// The activity id set is built from the same from, to and period this query passes on, so
        /// the set covers exactly the queried range.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx _xxx_x_xxxx__x_xxxxxx_xx(Guid thoughtId, List<Guid> firstIdList, List<Guid> secondIdList, List<Guid> thirdIdList, DateTime from, DateTime to, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx period, int maxCount, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_xxxx_____xx____ order, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x___xxxxxxx___xx_x_xxx scope, string filter)
        {
            return _x_x___xxxx_xxxx_xx___._xxxxx__x______x___x_xx(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, thoughtId, firstIdList, secondIdList, thirdIdList, from, to, period, maxCount, order, scope, filter, GetActivitySourceIds(from, to, period));
        }

        /// <summary>
        /// Like the query above, but without the three id lists.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx _x__xxx________xx___x(Guid thoughtId, DateTime from, DateTime to, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx period, int maxCount, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_xxxx_____xx____ order, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x___xxxxxxx___xx_x_xxx scope, string filter)
        {
            return _x_x___xxxx_xxxx_xx___.___x__x_____xxxxx_xx_xx(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, thoughtId, from, to, period, maxCount, order, scope, filter, GetActivitySourceIds(from, to, period));
        }

        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx _xxxx_xx_xxxx_x_x_xxxx_x(Guid thoughtId, DateTime from, DateTime to, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx period, int maxCount, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_xxxx_____xx____ order, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x___xxxxxxx___xx_x_xxx scope, string filter)
        {
            return _x_x___xxxx_xxxx_xx___.____x___x____x__xx______(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, thoughtId, from, to, period, maxCount, order, scope, filter, GetActivitySourceIds(from, to, period));
        }

        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx __xx__x__xxx_x_xx__xxxxx(Guid thoughtId, DateTime from, DateTime to, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx period, int maxCount, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_xxxx_____xx____ order, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x___xxxxxxx___xx_x_xxx scope, string filter)
        {
            return _x_x___xxxx_xxxx_xx___._xx_x__x_xx_x_x___x_xxxx(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, thoughtId, from, to, period, maxCount, order, scope, filter, GetActivitySourceIds(from, to, period));
        }

        /// <summary>
        /// Passes kind, name and number through unchanged, together with the activity id set for
        /// the range.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx _x___xxx__xx_____xx___(Guid thoughtId, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x__x_x_xx___x_xx_xx kind, string name, int number, DateTime from, DateTime to, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx period, int maxCount, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_xxxx_____xx____ order, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x___xxxxxxx___xx_x_xxx scope, string filter)
        {
            return _x_x___xxxx_xxxx_xx___._xx__xxxx_x_xx__x_(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, thoughtId, kind, name, number, from, to, period, maxCount, order, scope, filter, GetActivitySourceIds(from, to, period));
        }

        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx _x_x_xxx__x_xxxx_x_x_x__(Guid thoughtId, DateTime from, DateTime to, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx period, int maxCount, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_xxxx_____xx____ order, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x___xxxxxxx___xx_x_xxx scope, string filter)
        {
            return _x_x___xxxx_xxxx_xx___._____x__x__x_xx___x___x_(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, thoughtId, from, to, period, maxCount, order, scope, filter, GetActivitySourceIds(from, to, period));
        }

        /// <summary>
        /// Takes no date range, so no activity id set is built or passed.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx ___x_xx_x_________x___xx(Guid thoughtId, int maxCount, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_xxxx_____xx____ order, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x___xxxxxxx___xx_x_xxx scope, string filter)
        {
            return _x_x___xxxx_xxxx_xx___.___xx_xx__x_xx_xxx___x_(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, thoughtId, maxCount, order, scope, filter);
        }

        /// <summary>
        /// Takes a date range and period but, unlike the queries above, passes no activity id set.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxxx_x____xxxx_xx_xxxxx _x_x_x__xx_x_x__x_____(Guid thoughtId, DateTime from, DateTime to, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx period, int maxCount, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_xxxx_____xx____ order, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x___xxxxxxx___xx_x_xxx scope, string filter)
        {
            return _x_x___xxxx_xxxx_xx___.__x__x_x_____x_x_xxx_x_x(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, thoughtId, from, to, period, maxCount, order, scope, filter);
        }

        /// <summary>
        /// Runs the lookup with id and both integers. It then loads thoughts for the collection
        /// held in the result through _xxxxx__xxx_xx_xx__xx_xx, with true as the second argument,
        /// the same call the visibility search below uses.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.______xx_xxx____xxx_____ _x_x___xxxxxx____xxxxxx_(Guid id, int firstValue, int secondValue)
        {
            WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x___xx_x_x___x_ result = _x_x___xxxx_xxxx_xx___._x__xxxx_xx__xx_xx_x___(id, firstValue, secondValue);
            return _xxxxx__xxx_xx_xx__xx_xx(result._xxx____xx_xx____xx_xxxx, true);
        }

        /// <summary>
        /// The file is opened read-only and handed over inside the using block, so the stream is
        /// closed before the location step runs. If the hand-over throws, the stream is still
        /// closed and the location step is skipped.
        /// </summary>
        public void _xx_x_xxxx_xx__xx_x___xx(Guid id, string filePath)
        {
            using (System.IO.FileStream stream = System.IO.File.OpenRead(filePath))
            {
                _x_x___xxxx_xxxx_xx___._xx_xxx_xxx___x__x____x_(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, id, stream);
            }

            // The location is looked up by the same id only after the file's contents have been
            // handed over, and it is then passed on.
            string location = __x____x__xxx__xx_x__x_.___x_____xxx__xxxxxxx__.___xxx_x__x___xx___xxx_(id);
            ___xxx____x__x_x___xxx__(location);
        }

        /// <summary>
        /// Setting the flag to its current value returns at once, so repeated calls cause no reload
        /// or reselection.
        /// </summary>
        public void SetShowForgotten(bool value)
        {
            if (__xx__xxx______x_xx_____ == value)
            {
                return;
            }

            // The flag is stored before the reconciliation runs, so ___xx_xx_x__xx_xxxx_ sees the
            // new value.
            __xx__xxx______x_xx_____ = value;
            _x__________x_xxxx_x__xx._x__xx_xx__xx__xxxxx_x__(_xx_x_xx___xx____xxxxx);
            ___xx_xx_x__xx_xxxx_();
        }

        /// <summary>
        /// Same early return and order as SetShowForgotten. In addition, turning the flag on shows
        /// a notification.
        /// </summary>
        public void SetHidePrivate(bool value)
        {
            if (___xxx__xx__x_xxxxxx_x_x == value)
            {
                return;
            }

            ___xxx__xx__x_xxxxxx_x_x = value;
            _x__________x_xxxx_x__xx._x__xx_xx__xx__xxxxx_x__(_xx_x_xx___xx____xxxxx);
            ___xx_xx_x__xx_xxxx_();

            // Only turning hiding on shows the notification; turning it off is silent.
            if (___xxx__xx__x_xxxxxx_x_x)
            {
                // The message text comes from GetText, with a key produced by
                // ___xxx_xxx____xxxxx____, and is shown through ShowNotification.
                WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_ message = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_.____x____xx_x_______xxx(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("ÐÁØÁØ§¢à\u0085®\u008A\u009C\u0090\u008CeSfziDBEKw/)0>\u000C", "\u0012ê®ñ)è"), 0, false), __x__xxxxxx_x_xx____x___, WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.___xx__x__xxxxxxx_xxxx__x, WelreLio._____x__x__x__xxx_______.NotificationPriority.___xx_x__x_x___x_x_x_x__);
                ___xx___x____x___xx__x__.ShowNotification(message);
            }
        }

        /// <summary>
        /// Reconciles the active thought and the selection with both flags. It refreshes when
        /// nothing can be hidden or nothing is hidden. Otherwise it picks the most recent thought
        /// that is still visible and activates or selects it.
        /// </summary>
        public void ___xx_xx_x__xx_xxxx_()
        {
            bool needsRefresh;
            needsRefresh = false;
            // With forgotten thoughts shown and private thoughts not hidden, no thought can be
            // hidden, so the method goes straight to the refresh.
            if (__xx__xxx______x_xx_____ && !___xxx__xx__x_xxxxxx_x_x)
            {
                needsRefresh = true;
            }
            else
            {
                Guid? targetId;
                targetId = null;
                WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ visibleThought = null;
                bool mustSearch;
                bool activeHidden;
                mustSearch = false;
                activeHidden = false;

                // activeHidden records whether the active thought itself is now hidden. mustSearch
                // is also set when, in the ___xxx__x__x_xxx__x__xx_ view mode, the selection's
                // thought is hidden. Because && binds tighter than ||, the view-mode test guards
                // only the selection check.
                if (!__xx__xxx______x_xx_____)
                {
                    activeHidden |= _xxxx_xx____x_xxx_xx?.ForgottenDateTime != null;
                    mustSearch |= activeHidden || Selection.__xx_xxxx_x___xxx_xxx_xx.ViewMode == WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.PlexViewModes.___xxx__x__x_xxx__x__xx_ && Selection._xx__xxxx_x_____x__x.ForgottenDateTime != null;
                }

                if (___xxx__xx__x_xxxxxx_x_x)
                {
                    // The same ACType == 1 test is applied by the visibility filter below, so what
                    // is detected here matches what the search skips.
                    activeHidden |= _xxxx_xx____x_xxx_xx?.ACType == 1;
                    mustSearch |= activeHidden || Selection.__xx_xxxx_x___xxx_xxx_xx.ViewMode == WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.PlexViewModes.___xxx__x__x_xxx__x__xx_ && Selection._xx__xxxx_x_____x__x.ACType == 1;
                }

                if (mustSearch)
                {
                    List<Guid> recentIds = _xx_xxxxxxx_x__xx___x.___xx_x____xxx_xxxx_x_x();
                    // A thought passes when forgotten thoughts are shown or it has no
                    // ForgottenDateTime, and when private hiding is off or its ACType is not 1.
                    List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__> visibleThoughts = _xxxxx__xxx_xx_xx__xx_xx(recentIds, true).Thoughts.Where(thought => (__xx__xxx______x_xx_____ || thought.ForgottenDateTime == null) && (!___xxx__xx__x_xxxxxx_x_x || thought.ACType != 1)).ToList();

                    // The scan walks recent ids in list order and stops at the first visible one.
                    // Example: recent ids [A, B, C], where A is forgotten while forgotten thoughts
                    // are not shown and B is visible. At i = 0 nothing matches; at i = 1 B
                    // matches, so the target is read at index 1.
                    for (int i = 0; i < recentIds.Count; i++)
                    {
                        visibleThought = visibleThoughts.FirstOrDefault(thought => thought.Id == recentIds[i]);

                        if (visibleThought != null)
                        {
                            // The target is read from _xx_xxxxxxx_x__xx___x by index i rather than
                            // taken from visibleThought.Id. .Value throws if that call returns
                            // null.
                            targetId = _xx_xxxxxxx_x__xx___x.__x__xxx_xx_xxxxxx__xx_x(i).Value;
                            break;
                        }
                    }

                    // When no recent thought is visible, including when the list is empty, the
                    // target falls back to _xx_x_xx___xx____xxxxx.__x_xx_x____xxxx__x____x. In
                    // that case visibleThought is left null.
                    if (targetId == null)
                    {
                        targetId = _xx_x_xx___xx____xxxxx.__x_xx_x____xxxx__x____x;
                    }
                }

                if (targetId != null)
                {
                    // A hidden active thought is replaced by activating the target. Otherwise only
                    // the selection was affected, and it is moved to the visible thought found.
                    if (activeHidden)
                    {
                        ActivateThought(targetId.Value, true, null);
                    }
                    else
                    {
                        Selection.__x__x_xx_____x_xxxxx_x_(visibleThought);
                    }
                }
                else
                {
                    // No search was needed, so nothing is moved and the active thought is
                    // refreshed instead.
                    needsRefresh = true;
                }
            }

            if (needsRefresh)
            {
                // With no active thought there is nothing to refresh. Otherwise its id is passed
                // with true and false, and the selection is updated afterwards.
                if (_xxxx_xx____x_xxx_xx != null)
                {
                    ____x_xx_xx__xx_x_xx___(_xxxx_xx____x_xxx_xx.Id, true, false);
                    Selection._xx_xx__xx_x___xxx___xx_();
                }
            }
        }

        /// <summary>
        /// Passes the text and id through in the order id, text.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___ _xxx_x__xxxxxx_xxxxx___(string text, Guid id)
        {
            return _x_x___xxxx_xxxx_xx___._xx____x__x___x_x__xxx(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, id, text);
        }

        /// <summary>
        /// kind is nullable and is passed through without a check.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___ __xx____x____xx____xxx__(Guid id, WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_? kind)
        {
            return _x_x___xxxx_xxxx_xx___._x___xx_xxx_x_x_xx__x_xx(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, id, kind);
        }

        /// <summary>
        /// Passes id before number, the reverse of this method's parameter order.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___ _x____x__xx__xx____xxxxx(int number, Guid id)
        {
            return _x_x___xxxx_xxxx_xx___._x_xxxxx__xxxx__x_____x_(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, id, number);
        }
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___ ___x_xx_x_xxx_xxx_xx____(int number, Guid id)
        {
            return _x_x___xxxx_xxxx_xx___.___xx___xxx_x__x__xx_x_(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, id, number);
        }

        /// <summary>
        /// Passes both ids in the order given.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___ _x_x_x_xxxxx____x_(Guid firstId, Guid secondId)
        {
            return _x_x___xxxx_xxxx_xx___._x___x_xx____xx__x_x_x(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, firstId, secondId);
        }

        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___ _xxx__x_xxxxxxx____xxx_x(string text)
        {
            return _x_x___xxxx_xxxx_xx___._xx___x___xxxx_x____xx(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, text);
        }

        /// <summary>
        /// Unlike most calls here, this one does not pass
        /// _xx_x_xx___xx____xxxxx.____xxx______x_xx______x.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___ _xxx_xxxx_xxx_x_x__x_xxx(Guid firstId, Guid secondId, Guid thirdId, Guid fourthId, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__ kind)
        {
            return _x_x___xxxx_xxxx_xx___.___xxx__xxx_xxx_x_xxxx__(firstId, secondId, thirdId, fourthId, kind);
        }

        /// <summary>
        /// Also passes no _xx_x_xx___xx____xxxxx value, only the id and the list.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx __x_x____xxx_xx_xx__xx__(Guid id, List<Guid> ids)
        {
            return _x_x___xxxx_xxxx_xx___._xx_x___x___xxxxxxxxxxxx(id, ids);
        }

        /// <summary>
        /// Wraps the single id in a one-item list and uses the same call as the list version below.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx __x_____xxx_xxxxx_x_(Guid id)
        {
            return _x_x___xxxx_xxxx_xx___._x_xx__x_x__xx_____xxxxx(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, new List<Guid>() {id});
        }
        /// <summary>
        /// Passes the list through as given.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx _x_xx_x___xx_x__x__x___x(List<Guid> ids)
        {
            return _x_x___xxxx_xxxx_xx___._x_xx__x_x__xx_____xxxxx(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, ids);
        }
    }
}
