/*
 * Partial class members that mostly delegate to a shared service object: link, thought, calendar
 * and export queries pass through with a shared context value added as the first argument.
 * Sync-state checks gate work by confirming that a thought, or both ends of a link, pass a
 * per-thought check. Calendar lookups go through a cache first, fill gaps in it from the service,
 * and answer from the cache afterwards. Reminder filtering builds on the calendar range query. The
 * export method reads three data streams for a brain into one result object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    public abstract partial class __xx__xxx__xx__xxx
    {
        public _xxxxxx___x__xx__xx_x_xx _x_x___xxxx__x_x_x__x__(int kind, Guid thoughtId)
        {
            return _xxxx__x________xx___.____xx_xxxx____xxxxxx___(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, thoughtId, kind);
        }

        public _xxxxxx___x__xx__xx_x_xx ___x____xx__x_x_x__x__x(Guid thoughtIdA, Guid thoughtIdB)
        {
            return _xxxx__x________xx___._x_xxxx_x__xx___xxx____(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, thoughtIdA, thoughtIdB);
        }

        public _xxxxxx___x__xx__xx_x_xx _____x_xxxxx_x__x_xx___x(string name)
        {
            return _xxxx__x________xx___._xxxxx__x___xxxxx_____xx(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, name);
        }

        public _xxxxxx___x__xx__xx_x_xx ___x__xx_x_x___x_xx___x(Guid firstId, Guid secondId, Guid thirdId, Guid fourthId, _x_x______xx_x_xxxx_xxx_ kind)
        {
            return _xxxx__x________xx___._xx_xxx_xxxxxx__xx____x(firstId, secondId, thirdId, fourthId, kind);
        }

        public _xx___xxx_______x_x_x_xx _x_x____xxx_x_xx_x__xx_x(Guid brainId, List<Guid> ids)
        {
            return _xxxx__x________xx___.__x_x_xxx_x_xxx__xx__x__(brainId, ids);
        }

        public _xx___xxx_______x_x_x_xx __x___xx__x__x__x_x_xxxx(Guid id)
        {
            // Wraps the single id in a one-element list so it can reuse the same list-based
            // service call as the overload below.
            return _xxxx__x________xx___.____x___x__x____xx_x_xx(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, new List<Guid>() { id });
        }

        public _xx___xxx_______x_x_x_xx ____xx__x__xx__xx_x_xxx(List<Guid> ids)
        {
            return _xxxx__x________xx___.____x___x__x____xx_x_xx(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, ids);
        }

        public ____x_____x_x_x__xx___xx<List<Guid>> __xx_x____x_______xx_(Guid id, Guid targetId, _x_x______xx_x_xxxx_xxx_ kind)
        {
            // The single id becomes a one-element list so this shares the list-based service call
            // with the next overload.
            return _xxxx__x________xx___._x_xx_xxxxxxx___x_x_xx_(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, new List<Guid>() { id }, targetId, kind);
        }

        public ____x_____x_x_x__xx___xx<List<Guid>> _xxx__x____xx__x__x_xxxx(List<Guid> ids, Guid targetId, _x_x______xx_x_xxxx_xxx_ kind)
        {
            return _xxxx__x________xx___._x_xx_xxxxxxx___x_x_xx_(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, ids, targetId, kind);
        }

        #region Sys

        public bool _xx_____xxxx__x_x____x_x()
        {
            return _x_x_xxx_x__xxxx__x____.__xx__xx__x_x_xxx___x__x._xx_x_x_xx____x_xx__xx__;
        }

        #endregion
        #region AccountReady

        public bool __xxxx_xx_x_x_x_x_xx__()
        {
            return _x_x_xxx_x__xxxx__x____.__xx__xx__x_x_xxx___x__x.__x_xx_xx___xxx_x__xx_xx;
        }

        #endregion

        public bool _xx__xxxx_xxxx__xx_xxx_x()
        {
            return _xxxxx_xx_x_x__xx_xx___x(____xxxx_x__xx_xx__xx___.Synced, __xx_x____x_x_xxx__x__.Id);
        }

        /// <summary>
        /// Only two states are handled; any other state value throws. For a cloud-only link, the
        /// link is fetched first and both of its thoughts must pass the check. For a synced item,
        /// only the given id itself is checked.
        /// </summary>
        public bool _xxxxx_xx_x_x__xx_xx___x(____xxxx_x__xx_xx__xx___ state, Guid id)
        {
            if (state == ____xxxx_x__xx_xx__xx___.CloudOnly)
            {
                // The true argument is passed through to the lookup. If the lookup fails, the
                // method logs and reports false before any thought is checked.
                _xxxxxx___x__xx__xx_x_xx link = _xxx_x__x__x__x_xx_x__(id, true);

                if (!link._xxx__x_xxxx__xxxxxx_xx())
                {
                    // The formatted log message receives the id as its only argument, with 3289
                    // passed alongside it.
                    _xx_xx___x__x_xx_xxx_xxx.__xxxx_x_xxxxxxx__x_x_x_(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xxx___xx_xxxx__xxxx___("U|JnVP4\u0002 !5\u0017\u0013Q\u001B\u001Eèãûï\u0082ÛÕÃÌ¬©¥¿Á\u0084\u0086\u0098\u0096%w#g", "Û»°Í£Áü\u008D\u0098"), new object[] { id }), 3289);
                    return false;
                }

                // Short-circuits, so ThoughtIdB is checked only when ThoughtIdA passes.
                return __x_x_x__xx____xx___xxx(link.Link.ThoughtIdA) && __x_x_x__xx____xx___xxx(link.Link.ThoughtIdB);
            }

            if (state == ____xxxx_x__xx_xx__xx___.Synced)
            {
                return __x_x_x__xx____xx___xxx(id);
            }

            // The state's name is appended to the exception message, so the log shows which
            // unhandled value arrived.
            throw new InvalidOperationException(_xxx___xx_xxxx__xxxx___("t_+\"<.A\u000C\n\u0002\u0018öæû÷Å\u0087ËÑÕ·«³±³\u008F\u0099\u008DÛll1}qRD@Bb=)';_L", "") + state.ToString());
        }

        private bool __x_x_x__xx____xx___xxx(Guid thoughtId)
        {
            return _x_x_xxx_x__xxxx__x____.__xx__xx__x_x_xxx___x__x._xx_x_x_xx____x_xx__xx__;
        }

        /// <summary>
        /// Runs the synced check for the id and shows a message with two localized texts when it
        /// fails. Callers get false in that case and true otherwise.
        /// </summary>
        public bool _xxx__xxxx___xx__xx_xxx(Guid id)
        {
            if (!_xxxxx_xx_x_x__xx_xx___x(____xxxx_x__xx_xx__xx___.Synced, id))
            {
                __xxxx_x__xx_x__xx__x___._x______xx_xxx_x__x(__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("½hicyz\njQZ%4=\u00119\r\u0003\u0014\u001CQÒäà÷Ç", ""), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("NxysIJ\u001Az!*5$-!\t\u001D\u0013äì¡ÕèÖÙ××´\u0093¦º©\u0084\u0082\u0085", "\u0098Îm5\u0001T"), 0, false));
                return false;
            }

            return true;
        }

        public __xxx_x__xx_x__x__xx_x__._x__xx___xx_xxxx___x___x __x_____xx_x___xxx_____x(Guid brainId, Guid ownerId)
        {
            // Sets the header with ownerId used both as a Guid and as its string form, with Read
            // access and a true flag.
            __xxx_x__xx_x__x__xx_x__._x__xx___xx_xxxx___x___x export = new __xxx_x__xx_x__x__xx_x__._x__xx___xx_xxxx___x___x();
            export.__x____x___xx_xxxxx___xx = new _xx_x__x_xxx______xxx__x(
                _x_x_xxx_x__xxxx__x____._xx_xx_xxx__x___x__xx_xx,
                _x_x_xxx_x__xxxx__x____.__xx__xx__x_x_xxx___x__x.____xxx_x_xxxx_x__xx_x,
                ownerId,
                ownerId.ToString(),
                _xx___xxx_____x__x__x_xx.Read,
                true);

            // The three readers are nested, so all stay open until the export is finished and all
            // are disposed when the method returns or throws. Thoughts are read first, then links,
            // then items, from the same brain's Data area.
            using (StreamReader thoughtReader = ___x_xxx_x_x__xx____xxx.__x_x___xx_xxxx_xx_x_xxx(brainId, _x__xxx_xxxxxxx_x_x.Data, __x_x_x________xxx_xxxx_.__x__x_xx__xxxx_x__xx_))
            {
                // All thoughts go into one HashSet, which is added as a single entry. Links and
                // items below are added one by one.
                export._xx__x_xx_x_xx_x_xxx___.Add(new HashSet<___xxx_x_____xxxxx_xxx_>(_xxxxx__xx__xxxxxx____._x_xxx___xxxx__xx__x__xx<___xxx_x_____xxxxx_xxx_>(thoughtReader)));
                using (StreamReader linkReader = ___x_xxx_x_x__xx____xxx.__x_x___xx_xxxx_xx_x_xxx(brainId, _x__xxx_xxxxxxx_x_x.Data, __x_x_x________xxx_xxxx_._x_______x___x__xx__xx__))
                {
                    foreach (var link in _xxxxx__xx__xxxxxx____._x_xxx___xxxx__xx__x__xx<__x_x__xx_xx___x_xx_x>(linkReader))
                    {
                        export._xx___xx__x___xxx_x_xx__.Add(link);
                    }

                    using (StreamReader itemReader = ___x_xxx_x_x__xx____xxx.__x_x___xx_xxxx_xx_x_xxx(brainId, _x__xxx_xxxxxxx_x_x.Data, __x_x_x________xxx_xxxx_._xx_x___xxxxx_xx__xxx___))
                    {
                        foreach (var item in _xxxxx__xx__xxxxxx____._x_xxx___xxxx__xx__x__xx<_xxx__x_x_xxx__x__xxx_x>(itemReader))
                        {
                            export._______x__xx___xxx_x___x.Add(item);
                        }

                        // Runs only after all three streams are read. It combines a member of the
                        // header with a value derived from the brain id.
                        ____x_xxx_x____x__xx_x._x_____xxxx_x_x__x(export.__x____x___xx_xxxxx___xx.__x_xxx__x_x_x_____x___, ___x_xxx_x_x__xx____xxx._xx____xx_xx___x_x__xx__(brainId));
                        return export;
                    }
                }
            }
        }

        public __x_x_x_xx_x__x___xx _x_x__xxx_x_xx_x_xxx____(string name, Guid parentId)
        {
            // Convenience overload that always passes false as the third argument.
            return _x_x__xxx_x_xx_x_xxx____(name, parentId, false);
        }

        /// <summary>
        /// Gathers every id in the collection that fails the synced check. In quiet mode, no UI is
        /// shown and the result is simply whether nothing failed. Otherwise, an empty list returns
        /// true. A partial failure (for example, 2 of 5 ids) prompts the user and returns false. A
        /// total failure shows a message and returns false.
        /// </summary>
        public bool _x____xx_xxx_xx__x__x__x(bool quiet)
        {
            List<Guid> todo = new List<Guid>();

            foreach (var item in _xxxxxx_xxx_xxxxxx_x__xx.__x_x_x___x__xxx_x__xx_)
            {
                if (!_xxxxx_xx_x_x__xx_xx___x(____xxxx_x__xx_xx__xx___.Synced, item))
                {
                    todo.Add(item);
                }
            }

            if (!quiet)
            {
                if (todo.Count == 0)
                {
                    return true;
                }

                // Fewer failures than entries means at least one id passed, so the user is offered
                // a choice rather than a plain message.
                if (todo.Count < _xxxxxx_xxx_xxxxxx_x__xx.__x_x_x___x__xxx_x__xx_.Count)
                {
                    if (__xxxx_x__xx_x__xx__x___.__x_xx_x___xxx_xx_xx_xxx(
                        __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", "w\u0090zYI"), 0, false),
                        __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("ÖðÁËÁÒ\u0092\u0082©²½¬\u0095©\u0091\u0095jou6LI@Qh'%54*\0\u0008'\u0012îýèþé×", ""), 0, false),
                        new string[] { __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("C}{brJ\u0005}r", "´\u0086Kz`"), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("ø´¼»¹³Ê¨\u0093\u0097bmc", ""), 0, false) })
                        == __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", ""), 0, false))
                    {
                        // Called only when the prompt's answer matches the expected localized
                        // text. It receives just the failing ids, plus two true flags.
                        _xxxxxx_xxx_xxxxxx_x__xx._____x_xxx_____xxx_x___(todo, true, true);
                    }
                    // False is returned even after the follow-up call runs, because the ids were
                    // not synced when checked.
                    return false;
                }

                __xxxx_x__xx_x__xx__x___._x______xx_xxx_x__x(__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("\u008E¸¹³\u0089\u008AÚº`itklbHZR'-~\u00037\u0011\0\u0016", ""), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("NxysIJ\u001Az!*5$-!\t\u001D\u0013äì¡×ñÈø×Õ¥¤º°¸·\u0082\u009E\u008Dgozf", ""), 0, false));
                return false;
            }

            return todo.Count == 0;
        }

        /// <summary>
        /// Checks the cache first and wraps a hit without calling the service. On a miss, the
        /// service result is returned whether or not it succeeded. It is cached only when it
        /// succeeded and actually carries an event.
        /// </summary>
        public __x_xxxxx__x__x__xx_xx_x _x_xxxx__x_x__x_x_xxxx(Guid eventId)
        {
            __x_xxxx_____x_xxx__xx__ cached = null;
            cached = __xxx_x_xx_x___x__xxx__x._x___xxxxxx_x_xxxxxx_x._x____x______x______x___(eventId);

            if (cached != null)
            {
                return __x_xxxxx__x__x__xx_xx_x._x_xx_xx__x_x___x___xxxx(cached);
            }

            __x_xxxxx__x__x__xx_xx_x by = _xxxx__x________xx___.______xxxxx___x_xx___x__(____x____x_xx_xx_x_xxx__, eventId);

            if (by._xxx__x_xxxx__xxxxxx_xx() && by.CalendarEvent != null)
            {
                __xxx_x_xx_x___x__xxx__x._x___xxxxxx_x_xxxxxx_x.____xx_x_xxxx__x__x__x_x(by.CalendarEvent);
            }

            return by;
        }

        public __x_xxxx_____x_xxx__xx__ __x____xxx_xx__xx_____xx(__x_xxxx_____x_xxx__xx__ calendarEvent)
        {
            // RecurringEventId must have a value, since .Value throws on an empty nullable. The
            // returned event is null when the lookup did not yield one.
            return _x_xxxx__x_x__x_x_xxxx(calendarEvent.RecurringEventId.Value).CalendarEvent;
        }

        public _xxx___x______x_xx_xx__ _x_xx__x_x__xxx_xxxx_x(Guid thoughtId)
        {
            return _xxxx__x________xx___.___x_x____xx____xx_x_xxx(____x____x_xx_xx_x_xxx__, thoughtId);
        }

        public ____x_____x_x_x__xx___xx<List<Guid>> _x_xxx_x____xx_xxxx_xxxx(Guid eventId)
        {
            return _xxxx__x________xx___.____x_x__xx___x_xx_x_xx_(____x____x_xx_xx_x_xxx__, eventId);
        }

        public _xxx___x______x_xx_xx__ __xxxxx____xxxxx___xx__x()
        {
            return _xxxx__x________xx___.__xx___x_x_xxxxx__x_xx_x(____x____x_xx_xx_x_xxx__);
        }

        /// <summary>
        /// Answers from the cache after filling any missing span. The cache reports the missing
        /// range through pn and pr.
        /// </summary>
        public _xxx___x______x_xx_xx__ __xxx_____xx__xx__x__x(DateTime from, DateTime to, bool force = false)
        {
            TimeSpan es = to - from;

            // Precedence makes this (!force && span > 455 days) || cache holder is null. So a
            // 400-day range passes, and a 500-day range returns empty unless force is set. A
            // missing cache holder returns an empty result even with force.
            if (!force && es.TotalDays > 455 || __xxx_x_xx_x___x__xxx__x == null)
            {
                return _xxx___x______x_xx_xx__._xxx_xx_x_xx___x_xxx__xx(new List<__x_xxxx_____x_xxx__xx__>());
            }

            DateTime? pn;
            DateTime? pr;

            __xxx_x_xx_x___x__xxx__x._x___xxxxxx_x_xxxxxx_x.____x____xx_x_xxxxx_x_(from, to, out pn, out pr);
            // When the cache reports that its flag is not set, a separate full-list call is made
            // and its events are stored in the cache before the range fill.
            if (!__xxx_x_xx_x___x__xxx__x._x___xxxxxx_x_xxxxxx_x._____x_x_xx__xxxx___xxxx)
            {
                _xxx___x______x_xx_xx__ event1 = _x_x_xxx_x__xxxx__x____._x__xx___xxx_______xxx.__xx___x_x_xxxxx__x_xx_x(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____);
                if (event1._xxx__x_xxxx__xxxxxx_xx())
                {
                    __xxx_x_xx_x___x__xxx__x._x___xxxxxx_x_xxxxxx_x._xx_xxx_xxx___x_x___xxx(event1.CalendarEvents);
                }
            }

            if (pn != null)
            {
                // Assumes pr has a value whenever pn does. The fetch extends 30 days beyond the
                // reported end, and the same end is passed to the cache so it records the widened
                // span.
                var end = pr.Value + TimeSpan.FromDays(30);
                _xxx___x______x_xx_xx__ event2 = _xxxx__x________xx___.__xxxx__x__x__xxx___xx__(____x____x_xx_xx_x_xxx__, pn.Value, end);

                if (event2._xxx__x_xxxx__xxxxxx_xx())
                {
                    if (event2.CalendarEvents != null)
                    {
                        __xxx_x_xx_x___x__xxx__x._x___xxxxxx_x_xxxxxx_x._xx_x_xx__x_________xxx_(event2.CalendarEvents, pn.Value, end);
                    }
                }
            }

            // The final answer always comes from the cache for exactly from..to, regardless of
            // what the service calls above returned.
            return _xxx___x______x_xx_xx__._xxx_xx_x_xx___x_xxx__xx(__xxx_x_xx_x___x__xxx__x._x___xxxxxx_x_xxxxxx_x._xxx_x_xx_x___x________(from, to));
        }

        public _xxx___x______x_xx_xx__ _x__x_x_xxx___xx__xxxxx(DateTime now)
        {
            // 40320 minutes is 28 days, so the query covers four weeks before and after now. A
            // failed query is returned unfiltered.
            _xxx___x______x_xx_xx__ result = __xxx_____xx__xx__x__x(now - TimeSpan.FromMinutes(40320), now + TimeSpan.FromMinutes(40320));
            if (!result._xxx__x_xxxx__xxxxxx_xx())
            {
                return result;
            }

            // Keeps only events whose reminder is due and whose id has no active entry in the
            // time-keyed dictionary.
            result.CalendarEvents = result.CalendarEvents.Where(it => _x_xxx__xxx_x_xxxx___xxx(it, now) && !__xx__xxx____x__xxx_xx_(it.Id)).ToList();
            return result;
        }

        public bool __xx__xxx____x__xxx_xx_(Guid eventId)
        {
            // An id counts as active only while its stored time is later than the local
            // DateTime.Now. Expired entries stay in the dictionary but no longer match.
            return _xx_xx__xx___x__xx_x_x.ContainsKey(eventId) && _xx_xx__xx___x__xx_x_x[eventId] > DateTime.Now;
        }

        public static bool _x_xxx__xxx_x_xxxx___xxx(__x_xxxx_____x_xxx__xx__ calendarEvent, DateTime now)
        {
            // An event with no reminder value is never due, and neither is a dismissed one.
            // Otherwise, it is due once start minus the reminder lead is earlier than local now.
            // For example, a 10:00 start with a 15-minute reminder becomes due after 09:45.
            if (calendarEvent.ReminderMinutes.HasValue && (calendarEvent.LocalStartDateTime - TimeSpan.FromMinutes(calendarEvent.ReminderMinutes.Value) < now.ToLocalTime() && !calendarEvent.IsDismissed))
            {
                return true;
            }

            return false;
        }
    }
}
