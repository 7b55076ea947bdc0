/*
 * Gives a brain's data and calendar a front end that mostly hands each request to the service
 * object `_x_x___xx__x__xx___xxxxx`, passing either a caller-supplied brain id or one held in a
 * field. It also gates thoughts and links through one access check, and it builds a thought result
 * from three stream readers that are opened in turn. Calendar lookups go to the cache at
 * `___x_x_xx__x___x_______x.__xxxxxxxx__xxxx____xx_x` first, and the service is asked only for
 * what the cache lacks. Reminder lists are filtered by due time, dismissal and the snooze
 * dictionary `_x______x_____xxx_xx____`, which `___xx_x___xxx__x__xxx_x_` fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;

namespace WelreLio._xxxx__xxx_x___x__xx_xx;

public abstract partial class _x_x___xxxxx_x_x___x_xxx
{
    /// <summary>
    /// Hands all five arguments to the service unchanged, so the caller chooses the brain and the
    /// direction.
    /// </summary>
    public _xx__x___x__x_xx__xxxxxx _x_xx___xx__x_xx______x(Guid brainId, Guid sourceId, Guid targetId, Guid typeId, __x_xx____x_xx__x_xx_ direction)
    {
        return _x_x___xx__x__xx___xxxxx._x_xxxx_x___xxxxxx__xx_x(brainId, sourceId, targetId, typeId, direction);
    }

    public __xx____x__xxxx_xx_xxxx ___x_xx___x_x_x_x______(Guid brainId, List<Guid> thoughtIds)
    {
        return _x_x___xx__x__xx___xxxxx.__x___x__xxxx_x_x_xxx___(brainId, thoughtIds);
    }

    /// <summary>
    /// Single-id form of the list method below: it wraps the id in a one-element list, and the
    /// brain id comes from `_x__x___x___x____xxxx___` rather than from the caller.
    /// </summary>
    public __xx____x__xxxx_xx_xxxx __x___xx_xx__x_x_x__x_x(Guid thoughtId)
    {
        return _x_x___xx__x__xx___xxxxx._xx_xx__x_x_x_xx__x_xx_x(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, new List<Guid>()
        {
            thoughtId
        });
    }

    public __xx____x__xxxx_xx_xxxx __x_x_____xxxxxx__xxx(List<Guid> thoughtIds)
    {
        return _x_x___xx__x__xx___xxxxx._xx_xx__x_x_x_xx__x_xx_x(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, thoughtIds);
    }

    /// <summary>
    /// Single-id form of `_xxxx__x_x____x__`, built the same way with a one-element list and the
    /// held brain id.
    /// </summary>
    public _x_xxx_x_x__xxx_x_xx____<List<Guid>> _x__xx__x__xx_x__x_xx___(Guid thoughtId, Guid targetId, __x_xx____x_xx__x_xx_ direction)
    {
        return _x_x___xx__x__xx___xxxxx._xxx_xxxxxx_x_xx__x__x__(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, new List<Guid>()
        {
            thoughtId
        }, targetId, direction);
    }

    public _x_xxx_x_x__xxx_x_xx____<List<Guid>> _xxxx__x_x____x__(List<Guid> thoughtIds, Guid targetId, __x_xx____x_xx__x_xx_ direction)
    {
        return _x_x___xx__x__xx___xxxxx._xxx_xxxxxx_x_xx__x__x__(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, thoughtIds, targetId, direction);
    }

    /// <summary>
    /// Takes no argument and returns a flag kept on `_x___x__x_xx_xxx_xxxxxx`, so its answer is the
    /// same for every thought.
    /// </summary>
    public bool _xxx___x_xxx__x_xx____x()
    {
        return _x_xxx_x__x_x_xxx__x____._x___x__x_xx_xxx_xxxxxx.__xx____x_xx_xxx__xxx___;
    }

    public bool ___x_x_x___xx_____x_x_x()
    {
        return _x_xxx_x__x_x_xxx__x____._x___x__x_xx_xxx_xxxxxx._x__xx_xxxx__x____x_xxxx;
    }

    /// <summary>
    /// Runs the thought branch of the check below on the Id of `_x__x_xxxx_xx___x_xxx_xx`.
    /// </summary>
    public bool _xx_____x__xxx_x_x_x___x()
    {
        return _____xx_xx_xxx______x_(____x__x_x__x___x_x_xx_x.Thought, _x__x_xxxx_xx___x_xxx_xx.Id);
    }

    /// <summary>
    /// Only Link and Thought are handled, and any other identifier type throws
    /// InvalidOperationException with the type appended to the message. A link passes only if it
    /// can be fetched and both of its thoughts pass; a failed fetch reports the id with code 3335
    /// and returns false.
    /// </summary>
    public bool _____xx_xx_xxx______x_(____x__x_x__x___x_x_xx_x identifierType, Guid id)
    {
        if (identifierType == ____x__x_x__x___x_x_xx_x.Link)
        {
            _xx__x___x__x_xx__xxxxxx linkResult = ____x_xx__x__xx____x_x_x(id, true);
            if (!linkResult.Succeeded())
            {
                __xxx___xxx_xxx_xx_____x.__xxx__xxxxxxx_x___x____(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__xx__xxx__xxxxx__xx_x_("6\u001DíÏõñëãÃÀÒ¶°ð´¿\u008B\u0082\u009C\u008E\"{uclLIE_a$&86D\u0010B\u0004", ""), new object[] { id }), 3335);
                return false;
            }
            // The `&&` skips the check on ThoughtIdB when ThoughtIdA already fails.
            return _xx__xx_xx_x____x_____x(linkResult.Link.ThoughtIdA) && _xx__xx_xx_x____x_____x(linkResult.Link.ThoughtIdB);
        }
        else
        {
            if (identifierType == ____x__x_x__x___x_x_xx_x.Thought)
            {
                return _xx__xx_xx_x____x_____x(id);
            }
            throw new InvalidOperationException(__xx__xxx__xxxxx__xx_x_("p[/& \"}\0\u000E\u0006\u001Còêçûù\u0083ÏÕÑË§¯½·\u008B\u009D\u0089×\u0091`-quV@DN\u001E15#?[H", ";ºcÙ \u007F\u008Aë\u000B=") + identifierType);
        }
    }

    /// <summary>
    /// The answer is the flag also returned by `_xxx___x_xxx__x_xx____x`, whatever thoughtId is
    /// passed.
    /// </summary>
    private bool _xx__xx_xx_x____x_____x(Guid thoughtId)
    {
        return _x_xxx_x__x_x_xxx__x____._x___x__x_xx_xxx_xxxxxx.__xx____x_xx_xxx__xxx___;
    }

    /// <summary>
    /// Same check as the Thought branch above, but a failure also shows a message to the user
    /// before false is returned.
    /// </summary>
    public bool ___x__x__xxxxx_xx_xx_x(Guid thoughtId)
    {
        if (!_____xx_xx_xxx______x_(____x__x_x__x___x_x_xx_x.Thought, thoughtId))
        {
            ___xx_xxx___xxxxxxxxx__._x_x_x_xx_x__xxxxxxxx_xx(_xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("", ""), 0, false), _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("", "Ù}eØÐÉoÄÞ\u00AD½2>2¹n"), 0, false));
            return false;
        }
        return true;
    }

    /// <summary>
    /// The descriptor uses thoughtId both as its id and, through ToString, as its name. The three
    /// readers are nested, so all of them stay open until the final call and are disposed as the
    /// return leaves the using blocks.
    /// </summary>
    public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx_x_x___xx____x__ ____xx_x__x_xxx_xxxxxx__(Guid brainId, Guid thoughtId)
    {
        WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx_x_x___xx____x__ result = new WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx_x_x___xx____x__();
        result.__x____xx_x_xx_____x_ = new __x_x___x_xx__xxx__x_(_x_xxx_x__x_x_xxx__x____.____x_x__x_xx_xxx_xxxx_x, _x_xxx_x__x_x_xxx__x____._x___x__x_xx_xxx_xxxxxx.__x________x__x_x_x_xxx, thoughtId, thoughtId.ToString(), _x_xxx__xxx_xxx__xxxxxx_.Thought, true);

        using (StreamReader thoughtReader = _x_x_xxx__x____xx__x_x._x__x__xxxxx_x_x_x_x__xx(brainId, _xxx_x_x_xxx_xxxx____.Subscription, WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x.__xxxx_x______xx_xx____x.____x__x_x___xx_x__x__))
        {
            // Everything the thought reader yields goes into one HashSet, and that set becomes a
            // single entry of the list, so repeated items collapse into one.
            result.__x_xx_xxxx__x_x__xx__x.Add(new HashSet<___xxxxx_x_xx___xx__xx_>(WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x.____xxx____xx__xx___x_x._x_x_x__x_xxxxxxxxxxx<___xxxxx_x_xx___xx__xx_>(thoughtReader)));

            using (StreamReader linkReader = _x_x_xxx__x____xx__x_x._x__x__xxxxx_x_x_x_x__xx(brainId, _xxx_x_x_xxx_xxxx____.Subscription, WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x.__xxxx_x______xx_xx____x.__x_____x_xxx__x_x_xxx))
            {
                foreach (___xxx__xx_x_x_x_xxxx_x link in WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x.____xxx____xx__xx___x_x._x_x_x__x_xxxxxxxxxxx<___xxx__xx_x_x_x_xxxx_x>(linkReader))
                {
                    result.____xx___xxxx_xx_xxx___.Add(link);
                }

                using (StreamReader attachmentReader = _x_x_xxx__x____xx__x_x._x__x__xxxxx_x_x_x_x__xx(brainId, _xxx_x_x_xxx_xxxx____.Subscription, WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x.__xxxx_x______xx_xx____x.__xx____xxxx_xx__xx_x___))
                {
                    foreach (_x___x___x_xxxx__xxxx__ attachment in WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x.____xxx____xx__xx___x_x._x_x_x__x_xxxxxxxxxxx<_x___x___x_xxxx__xxxx__>(attachmentReader))
                    {
                        result.___xx_x_____xx_xx__xx___.Add(attachment);
                    }

                    // Runs only after the thoughts, links and attachments are loaded, and it
                    // receives the descriptor's `_x__x__xxxxxxxxxx_x` together with a value
                    // derived from brainId.
                    __xxxx_xxx_xx_xx__x__xxx._x_x_x________xx____x__x(result.__x____xx_x_xx_____x_._x__x__xxxxxxxxxx_x, _x_x_xxx__x____xx__x_x._xx____x_xxxx_xxxxx_x___(brainId));
                    return result;
                }
            }
        }
    }

    /// <summary>
    /// Two-argument overload that passes false as the third argument.
    /// </summary>
    public _xx_xx_______xx___xx_x__ __xx_____xxxxxx_x_x_(string name, Guid id)
    {
        return __xx_____xxxxxx_x_x_(name, id, false);
    }

    /// <summary>
    /// Collects every id in `_x____xxxx_xxx___xxxxx__` that fails the access check. Quiet mode
    /// returns true only when none fail. Otherwise, no failures gives true. Some failures, such as
    /// 2 of 5, bring up a two-choice prompt, and a matching answer passes just those ids on with
    /// true, true. Failures for all ids, 5 of 5, show a message. Both failure paths return false.
    /// </summary>
    public bool _xx_xxxxxx_x_xx_x_x__xxx(bool quiet)
    {
        var thoughtIdsToUpdate = new List<Guid>();
        foreach (Guid thoughtId in _x_x__xxxx___x_____xxx_x._x____xxxx_xxx___xxxxx__)
        {
            if (!_____xx_xx_xxx______x_(____x__x_x__x___x_x_xx_x.Thought, thoughtId))
            {
                thoughtIdsToUpdate.Add(thoughtId);
            }
        }
        if (!quiet)
        {
            if (thoughtIdsToUpdate.Count == 0)
            {
                return true;
            }
            if (thoughtIdsToUpdate.Count < _x_x__xxxx___x_____xxx_x._x____xxxx_xxx___xxxxx__.Count)
            {
                if (___xx_xxx___xxxxxxxxx__._xxxxx__xx_xxx___xxx__(_xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("®\u0098\u0099lhi;]@ITKL\u0002(:2\u0007\r^#\u0017ñàö", "\u0080\u000F¬®þâ¾os"), 0, false), _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("ÒôÅÇÝÞî\u0086\u00AD¶¹\u0090\u0099µ\u009Dnnkq2pE\\]l#!18\u0016\u000C\u0014#\u0016êùôòÕÛ", ""), 0, false), new string[]
                {
                            _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("", "\u000CÒ¡Dá\u00138\u0092¶'"), 0, false),
                            _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("ÓíëÒÂÚ\u0095\u0081¨¾´»\u0089", "vN\tÃJß"), 0, false)
                }) == _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("\u0006>&-\u000F\t@:7", "T+½\u0007\u0097"), 0, false))
                {
                    _x_x__xxxx___x_____xxx_x._xx_xx_x___x_xxx____x_(thoughtIdsToUpdate, true, true);
                }
                // False is returned even after the prompt's action has run, so the caller sees
                // failure either way.
                return false;
            }
            ___xx_xxx___xxxxxxxxx__._x_x_x_xx_x__xxxxxxxx_xx(_xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("\u001B\u000F\u000C\u0018\u0014å§ÑôýÀßÀþ¤¦¦³¹Ê¿\u009B\u008Dmm", "%Ì§ÅYí'"), 0, false), _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("bDUW-.~\u0016=\u0006\t\0\tÅíáÿøÀ\u0085óÕ¬\u0094«¹¹\u0080\u009E\u0094\u009CToa`{K^B", ""), 0, false));
            return false;
        }
        return thoughtIdsToUpdate.Count == 0;
    }

    /// <summary>
    /// Checks the cache first. On a miss it asks the service, and it stores the result only when
    /// the call succeeded and carried an event, so a failed lookup is fetched again on the next
    /// call.
    /// </summary>
    public _______x_x_xxxxxx_x_xxx _x___xxxx_xxx_xxx_x_xx_x(Guid eventId)
    {
        _x___xx_x_xx_xx_x____x_x cachedEvent = null;
        cachedEvent = ___x_x_xx__x___x_______x.__xxxxxxxx__xxxx____xx_x._____x___xxx_x__xxxxx_xx(eventId);
        if (cachedEvent != null)
        {
            return _______x_x_xxxxxx_x_xxx._xxxx_x__x_xx_xxx_x_xxxx(cachedEvent);
        }
        _______x_x_xxxxxx_x_xxx eventResult = _x_x___xx__x__xx___xxxxx.__xxx_x__x__x__xxxx_x_xx(__xx_xxxx__xxxx_x__xxx_, eventId);
        if (eventResult.Succeeded() && eventResult.CalendarEvent != null)
        {
            ___x_x_xx__x___x_______x.__xxxxxxxx__xxxx____xx_x._____xxx_x_x__x_xx_x_x_x(eventResult.CalendarEvent);
        }
        return eventResult;
    }

    /// <summary>
    /// Reading `RecurringEventId.Value` throws InvalidOperationException when the occurrence has no
    /// recurring id, so only pass occurrences of a series.
    /// </summary>
    public _x___xx_x_xx_xx_x____x_x _xx_x_xx__xx_xx___xx__(_x___xx_x_xx_xx_x____x_x occurrence)
    {
        return _x___xxxx_xxx_xxx_x_xx_x(occurrence.RecurringEventId.Value).CalendarEvent;
    }

    public __xxxxx__xx_x__x_xx_xxx ___xx_x_x_xxxxxx_x_xx__x(Guid thoughtId)
    {
        return _x_x___xx__x__xx___xxxxx.___xxxxx___x_x_x__xx_xxx(__xx_xxxx__xxxx_x__xxx_, thoughtId);
    }

    public _x_xxx_x_x__xxx_x_xx____<List<Guid>> ___xx_xxx__x__xx____(Guid eventId)
    {
        return _x_x___xx__x__xx___xxxxx.___xxx___x_xx___xx_x____(__xx_xxxx__xxxx_x__xxx_, eventId);
    }

    public __xxxxx__xx_x__x_xx_xxx _xx_x____xxxx_x__xx___xx()
    {
        return _x_x___xx__x__xx___xxxxx._xxxxx_x_xx___xxxx_xxx(__xx_xxxx__xxxx_x__xxx_);
    }

    /// <summary>
    /// Gives an empty result when the span exceeds 455 days, unless ignoreRangeLimit is set, or
    /// when the cache holder is null. Otherwise the cache reports which part of start..end it
    /// lacks, that part is fetched, and the answer is always read back from the cache.
    /// </summary>
    public __xxxxx__xx_x__x_xx_xxx _xxxxxx__xxxx_xx___x_x_(DateTime start, DateTime end, bool ignoreRangeLimit = false)
    {
        var span = end - start;
        if ((!ignoreRangeLimit && span.TotalDays > 455) || ___x_x_xx__x___x_______x == null)
        {
            return __xxxxx__xx_x__x_xx_xxx._xxx__x_x__x__xxx_xxxxx_(new List<_x___xx_x_xx_xx_x____x_x>());
        }
        DateTime? missingStart, missingEnd;
        ___x_x_xx__x___x_______x.__xxxxxxxx__xxxx____xx_x.___xx_x_x_x__x_xx__x_(start, end, out missingStart, out missingEnd);

        // When this cache flag is false, upcoming events for the held brain id are fetched and
        // stored before the range fill.
        if (!___x_x_xx__x___x_______x.__xxxxxxxx__xxxx____xx_x.___xxxxx_xx_x__x____xxx_)
        {
            var upcoming = _x_xxx_x__x_x_xxx__x____.__xxxx_xxx__x_x__x__x__x._xxxxx_x_xx___xxxx_xxx(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___);
            if (upcoming.Succeeded())
            {
                ___x_x_xx__x___x_______x.__xxxxxxxx__xxxx____xx_x._xxx___xx_x______x______(upcoming.CalendarEvents);
            }
        }

        if (missingStart.HasValue)
        {
            // The fetch runs 30 days past the missing end, so a missing Feb 1 to Mar 1 loads Feb 1
            // to Mar 31. That range is also the one recorded in the cache. This relies on
            // missingEnd having a value whenever missingStart has one.
            DateTime fetchEnd = missingEnd.Value + TimeSpan.FromDays(30);
            var rangeResult = _x_x___xx__x__xx___xxxxx._x__xx_x__x___xxx____x(__xx_xxxx__xxxx_x__xxx_, missingStart.Value, fetchEnd);
            if (rangeResult.Succeeded() && rangeResult.CalendarEvents != null)
            {
                ___x_x_xx__x___x_______x.__xxxxxxxx__xxxx____xx_x.___x_xxxxx_x____x___x__(rangeResult.CalendarEvents, missingStart.Value, fetchEnd);
            }
        }

        return __xxxxx__xx_x__x_xx_xxx._xxx__x_x__x__xxx_xxxxx_(___x_x_xx__x___x_______x.__xxxxxxxx__xxxx____xx_x.____x___x_x_xxx___xxx_(start, end));
    }

    public __xxxxx__xx_x__x_xx_xxx ___x__x_xx____xx_x_x__x(DateTime now)
    {
        // 40320 minutes is 28 days, so the window is 56 days centred on now, which stays under the
        // 455-day limit.
        var eventsResult = _xxxxxx__xxxx_xx___x_x_(now - TimeSpan.FromMinutes(40320), now + TimeSpan.FromMinutes(40320), false);
        if (!eventsResult.Succeeded())
        {
            return eventsResult;
        }
        // Keeps events whose reminder is due and that are not currently snoozed, and replaces the
        // list on the same result object.
        eventsResult.CalendarEvents = eventsResult.CalendarEvents
            .Where((calendarEvent) => __xx_x______xx_xx_x___xx(calendarEvent, now)
               && !_xxxx__xx__x_xxxx__x_xx_(calendarEvent.Id))
            .ToList();
        return eventsResult;
    }

    /// <summary>
    /// An entry whose time has passed stays in the dictionary, but it no longer counts as snoozed.
    /// The stored time is compared with local DateTime.Now.
    /// </summary>
    public bool _xxxx__xx__x_xxxx__x_xx_(Guid eventId)
    {
        return _x______x_____xxx_xx____.ContainsKey(eventId) && _x______x_____xxx_xx____[eventId] > DateTime.Now;
    }

    /// <summary>
    /// An event is due once its local start minus the reminder minutes is earlier than now in local
    /// time. With a start of 10:00 and 15 minutes, it is due from just after 9:45, unless it has
    /// been dismissed. Events without reminder minutes are never due. A now value of Unspecified
    /// kind is treated as UTC by ToLocalTime.
    /// </summary>
    public static bool __xx_x______xx_xx_x___xx(_x___xx_x_xx_xx_x____x_x calendarEvent, DateTime now)
    {
        if (calendarEvent.ReminderMinutes.HasValue 
         && (calendarEvent.LocalStartDateTime - TimeSpan.FromMinutes(calendarEvent.ReminderMinutes.Value)) < now.ToLocalTime())
        {
            return !calendarEvent.IsDismissed;
        }
        return false;
    }

    /// <summary>
    /// Adds or overwrites the entry, so the latest snoozeUntil for an event wins.
    /// </summary>
    public void ___xx_x___xxx__x__xxx_x_(Guid eventId, DateTime snoozeUntil)
    {
        if (_x______x_____xxx_xx____.ContainsKey(eventId))
        {
            _x______x_____xxx_xx____[eventId] = snoozeUntil;
        }
        else
        {
            _x______x_____xxx_xx____.Add(eventId, snoozeUntil);
        }
    }

    /// <summary>
    /// Passes the event to the service along with the held `__xx_xxxx__xxxx_x__xxx_`. The cache is
    /// not updated here.
    /// </summary>
    public _______x_x_xxxxxx_x_xxx ___xxxxx___xxx___xxxx___(_x___xx_x_xx_xx_x____x_x calendarEvent)
    {
        return _x_x___xx__x__xx___xxxxx.__xx_xxx_x_x____x__xx_x_(__xx_xxxx__xxxx_x__xxx_, calendarEvent);
    }
}
