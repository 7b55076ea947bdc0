/*
 * Calendar-related members of a shared abstract class: each one either forwards to a service
 * object or reads and fills a calendar-event cache. Event lookups try the cache first and store
 * what the service returns, and range queries load any uncovered dates before answering from the
 * cache. A check on thoughts, links and brains gates several actions and, when it fails, reports
 * to the user through messages or a prompt. Reminders are selected by comparing each event's
 * reminder time with a given moment, minus events snoozed in a shared dictionary of expiry times.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x;
namespace WelreLio.___x___________xx_x_xx;

public abstract partial class _x____x_xx_____xx_xx_x_
{
    public _x_x___x___x_xxxx___x__ _x_x__xx___xxxxx_x_xxxxx(Guid brainId, Guid thoughtIdA, Guid thoughtIdB, Guid linkId, ___x_xx__xxxxxxx_x__x kind)
    {
        // Forwards all arguments unchanged, so any validation of the ids or kind happens in the
        // service.
        return _xxx_xx_x_____x_xx____._______xx_xxxxxx_(brainId, thoughtIdA, thoughtIdB, linkId, kind);
    }

    public __x_x_x_xxxxxxx_x_xxx_xx _xxx_xxx_x_x___xx_x__x_x(Guid brainId, List<Guid> thoughtIds)
    {
        return _xxx_xx_x_____x_xx____._xxx_x__x_xx_x_x_xx___(brainId, thoughtIds);
    }

    /// <summary>
    /// The single-id form wraps the id in a one-element list and uses the same service call as the
    /// list form below.
    /// </summary>
    public __x_x_x_xxxxxxx_x_xxx_xx __x_xxxx___xx________xx(Guid thoughtId)
    {
        return _xxx_xx_x_____x_xx____.__x_xx_xx__xxx___x__xxx(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, new List<Guid> { thoughtId });
    }

    public __x_x_x_xxxxxxx_x_xxx_xx __xxxx_x___xx______xxxx(List<Guid> thoughtIds)
    {
        return _xxx_xx_x_____x_xx____.__x_xx_xx__xxx___x__xxx(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, thoughtIds);
    }

    /// <summary>
    /// Same pattern as above: one id becomes a one-element list, so both overloads share one code
    /// path and return type.
    /// </summary>
    public _xxxx_xx_x_xxxx_xx_xx<List<Guid>> ___x_xx__xx___xx_xx_x__(Guid thoughtId, Guid targetId, ___x_xx__xxxxxxx_x__x kind)
    {
        return _xxx_xx_x_____x_xx____.______x_xx_____xx_x_x(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, new List<Guid> { thoughtId }, targetId, kind);
    }

    public _xxxx_xx_x_xxxx_xx_xx<List<Guid>> _xxx__x_xx_x_x_xxxxxxx_x(List<Guid> thoughtIds, Guid targetId, ___x_xx__xxxxxxx_x__x kind)
    {
        return _xxx_xx_x_____x_xx____.______x_xx_____xx_x_x(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, thoughtIds, targetId, kind);
    }

    public bool ____xx_xxx__xxxxxx_x_()
    {
        return _x__x_x__x___x_______x_x._xxxxx_x___xxx_xx__xxxx_.____x_xx___xxx___x_x__xx;
    }

    public bool __x__x_xxxx___x___xx_xx()
    {
        return _x__x_x__x___x_______x_x._xxxxx_x___xxx_xx__xxxx_._xxxxxxxx__xx___xx_x___x;
    }

    /// <summary>
    /// Applies the Brain branch of the check below to the current brain's Id.
    /// </summary>
    public bool _xx_x___x____xxx________()
    {
        return _xxx___xx_x____x(_xxx_xxxxx_xxxxxxxxxx__.Brain, _____x_xx_xxxxx__xx___x_.Id);
    }

    /// <summary>
    /// For Link, the connection is fetched first and both of its endpoints must pass; for Brain,
    /// only the given id is checked. Any other enum value throws, with the value's name appended to
    /// the message.
    /// </summary>
    public bool _xxx___xx_x____x(_xxx_xxxxx_xxxxxxxxxx__ thonnection, Guid thought)
    {
        if (thonnection == _xxx_xxxxx_xxxxxxxxxx__.Link)
        {
            var connection = _xxxxx_x__xxx___xxxxx__(thought, true);
            // When the connection lookup fails, a report with code 3344 is raised and false is
            // returned, so the endpoint checks never run on a missing link.
            if (!connection._x___x_x__x___xxxxx_x())
            {
                __xxxxx_xx_xx_xx__x_xxxx.___x_____xx_x__x____xx__(
                    _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                        __xx_x_xxx__x_x__xx__x_("Û¿áÕÒ¸¬¼ìÐ\u008Fð\u009Dýû\u0094{ca{~3fBU|\x7fD+]0ÞÖÉÓçâ", "P¬È\u001B½¤u"), new object[] { thought }),
                    3344);
                return false;
            }

            // Both ends must pass: a link counts only when ThoughtIdA and ThoughtIdB each pass.
            return _____xx__xxx____x_xxxx(connection.Link.ThoughtIdA) &&
                   _____xx__xxx____x_xxxx(connection.Link.ThoughtIdB);
        }

        if (thonnection == _xxx_xxxxx_xxxxxxxxxx__.Brain)
        {
            return 
                _____xx__xxx____x_xxxx(thought);
        }

        throw new InvalidOperationException(__xx_x_xxx__x_x__xx__x_("áÈÞÙÑ±ì·¿\u0095\u008D\u009D\u009B\u0094ki3\u007FEA[W_-';-\u0019G\u0001\u0013\\æäåñëß\u008DÀÂ²¬ê÷", "·3Î\u009Eso¶_5åC¼\u007F}Èú´×·á\u0097 é\u0091ºÏô÷Å\u0001§¦«ÀÂ²±ÄÇ\u001Cý½Æ»¸ÍÐ\u008F·\u0016ãã·Ä\u008Cø\u009Aí") + thonnection.ToString()); 
    }

    /// <summary>
    /// The result comes from the same shared flag that ____xx_xxx__xxxxxx_x_ returns.
    /// </summary>
    private bool _____xx__xxx____x_xxxx(Guid guid)
    {
        return _x__x_x__x___x_______x_x._xxxxx_x___xxx_xx__xxxx_.____x_xx___xxx___x_x__xx;
    }

    /// <summary>
    /// Wraps the Brain check with user feedback: on failure it shows a message built from two
    /// localized texts before returning false.
    /// </summary>
    public bool ____xx_x____xx__xx_x_x_(Guid guid)
    {
        if (!_xxx___xx_x____x(_xxx_xxxxx_xxxxxxxxxx__.Brain, guid))
        {
            _____x__xxx_xx_______.___xx_x_xxx_____xxx____x(
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    __xx_x_xxx__x_x__xx__x_("þ¨©£¹ºÊª\u0091\u009Ad{|RxJBW]n\u0013'!0\u0006", "^êä\u008C\u000B\u0011ý¼é$"), 0, false), 
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    __xx_x_xxx__x_x__xx__x_("«\u0099\u0097\u009C§°í§ýüÝá\u0080\u0081\x7f\x83\x84o§ÌøíñØãÓÒÐë\u0097\u000B", "#\u0094VÅx;:î"), 0, false));
            
            return false;
        }

        return true;
    }

    /// <summary>
    /// Builds a child-calendar-event link for calendarEventId under parentId, filling its
    /// collections from three streams of the parent's Calendar data. The streams are opened one
    /// inside another, so every reader is disposed when the method returns or throws.
    /// </summary>
    public _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__x__x_xx_____x___xxx_ _xxxxxx___x_x____xx_xxxx(Guid parentId, Guid calendarEventId)
    {
        var link = new _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__x__x_xx_____x___xxx_();
        // The id appears twice, as a Guid and as its string form, and the last argument is true.
        link.________xxxx___x_____xxx = new _x_x_x_____xxxxxxxxx__xx(
            _x__x_x__x___x_______x_x.__xxx___x_x___xxx_xxxx__,
            _x__x_x__x___x_______x_x._xxxxx_x___xxx_xx__xxxx_._x_x_xxxx_x_x____x_x____,
            calendarEventId,
            calendarEventId.ToString(),
            __xx___xxxx__xx_x_xxxx_.ChildCalendarEvent,
            true);
        
        using (StreamReader reader = __x__x_xxxx_x_x_x_xxx._______x_x__xxxx__xxx(parentId, _x__x__x_xx___xxx_x_____.Calendar, _xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___.______xxx____xx_x__._x_______x_x_xx_xxxx___x))
        {
            // The first stream is deserialized as a whole and added as one HashSet, while the next
            // two are read item by item.
            link._xx__xx____xx_x_xxxxxx_.Add(new HashSet<____x_xxx_x_xxxxxx_x_x_>(_xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___.__xxxxx_xx_xx_x_x_xx_xxx._xxx_____xx___x_xx_x__<____x_xxx_x_xxxxxx_x_x_>(reader)));

            using (StreamReader docsReader = __x__x_xxxx_x_x_x_xxx._______x_x__xxxx__xxx(parentId, _x__x__x_xx___xxx_x_____.Calendar, _xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___.______xxx____xx_x__.__xxx___x__xxxx__xx__x_))
            {
                foreach (var node in _xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___.__xxxxx_xx_xx_x_x_xx_xxx._xxx_____xx___x_xx_x__<__xx_x_x__xx_xxxx__xxx>(docsReader))
                {
                    link.__xxx_x___x_xxx_____x__.Add(node);
                }
                
                using (StreamReader thoughtNodesReader = __x__x_xxxx_x_x_x_xxx._______x_x__xxxx__xxx(parentId, _x__x__x_xx___xxx_x_____.Calendar, _xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___.______xxx____xx_x__.________x__x_x__xx_x___))
                {
                    foreach (var add in _xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___.__xxxxx_xx_xx_x_x_xx_xxx._xxx_____xx___x_xx_x__<__xx___x___x___xx_>(thoughtNodesReader))
                    {
                        link.___xxx_xxx__x_xx_xxxxx.Add(add);
                    }
                    
                    // Runs after all three streams have been read, so it sees the fully filled
                    // link.
                    _x____xx__x__xx__xxxxx__.____xxxxx____xxx_x_x__xx(link.________xxxx___x_____xxx._xx___x_xx____x___, __x__x_xxxx_x_x_x_xxx._xx__x_x___xx_x_x_xxxxxx(parentId));

                    return link;
                }
            }
        }
        
    }

    /// <summary>
    /// Shorthand for the three-argument overload with its flag set to false.
    /// </summary>
    public __x__xxx_x_x_x_xx_xxxx_x _x___xx__xx_x__xx__x_(string query, Guid calendarEventId) =>
        _x___xx__xx_x__xx__x_(query, calendarEventId, false);    
    

    /// <summary>
    /// Collects the ids from the shared collection that fail the Brain check. With newOnly true, it
    /// only reports whether none failed, with no user interaction. An empty collection returns true
    /// in both modes.
    /// </summary>
    public bool _xxx__xxxxxx___xxx_x__x_(bool newOnly)
    {
        List<Guid> unknown = new List<Guid>();
        foreach (var guid in ______xxxxxx_x_xx_x_x_x_._____xxx_x_xx_x___x__x_)
        {
            if (!_xxx___xx_x____x(_xxx_xxxxx_xxxxxxxxxx__.Brain, guid))
            {
                unknown.Add(guid);
            }
        }

        if (!newOnly)
        {
            // Every id passes, so nothing needs to be shown.
            if (unknown.Count == 0)
            {
                return true;
            }
            
            
            // Only some ids failed: the user chooses between two options, and only an answer equal
            // to the expected localized text passes the failing ids on with both flags true.
            if (unknown.Count < ______xxxxxx_x_xx_x_x_x_._____xxx_x_xx_x___x__x_.Count)
            {

                if (_____x__xxx_xx_______._xx_xx__x_x_xx_x_x___x_x(
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xx_x_xxx__x_x__xx__x_("", ""), 0, false), 
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            __xx_x_xxx__x_x__xx__x_("ÝÉÆÂÚÛí\u008B²»º\u0095\u009E°\u009Emct|1uBY^\u0011,<2=\u0011\t\u0017.éçúñõÐØ", "B/$,\x0016Xbts£"), 0, false),
                        new string[]
                        {
                            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                __xx_x_xxx__x_x__xx__x_("KecjJB\u001Du\n", "!k¯Ì=¸¥N\u0008f\u000C"), 0, false),
                            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                __xx_x_xxx__x_x__xx__x_("ÀüäãñË\u0082ðÛ¯«ªº", "ué\u0099×Ùß`\x001D\u0004p"), 0, false)
                        })
                        == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            __xx_x_xxx__x_x__xx__x_("ÄøàïÍÇ\u009Eøõ", "ÛÚ_pAïVð)>×4\u0089I\u0087"), 0, false))
                {
                    ______xxxxxx_x_xx_x_x_x_.____x_x__x_xx___x_xxx___(unknown, true, true);
                }

                

                // Returns false whatever the user chose, because failing ids existed when the
                // check ran.
                return false;
            }

            // All ids failed, so an informational message is shown instead of a choice.
            _____x__xxx_xx_______.___xx_x_xxx_____xxx____x(
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    __xx_x_xxx__x_x__xx__x_("O{xLHI\u001B} )4+,\"\u0008\u001A\u0012çí¾Ã÷ÑÀÖ", "¡%\u0018,·½=\u0085ñ&k"), 0, false), 
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    __xx_x_xxx__x_x__xx__x_("MyvrJK\u001D{\"+*%. \u000E\u001C\u0010åã\u00A0ÔðÏùÔÔÚ¥¹±¿¶\u0081\u009F\u0082\u0099nyg", "ÑHâ\u000C§Aî+kÓ"), 0, false));
            return false;
        }
        
        return unknown.Count == 0;
    }
    
    
    /// <summary>
    /// Looks in the cache first and wraps any hit. On a miss, the service result is returned as is,
    /// and it is cached only when it succeeded and carries a non-null event.
    /// </summary>
    public _xxxxxxxxx_______xxxxxx_ __xx__x_x____xxxx_x_xxxx(Guid calendarId)
    {
        ____x_xx_x__x__x_x___x value = null;
        value = __xx_xx_x__xxx_x___x.____xx___x_x_x_xx__x_x_x.___x___x_xx_xxxx_xxx_x_(calendarId);
        if (value is not null)
        {
            return _xxxxxxxxx_______xxxxxx_._x_____x_x__x___x_(value);
        }

        _xxxxxxxxx_______xxxxxx_ _x_x___xxxxxx__xx__x_x = _xxx_xx_x_____x_xx____.___x_xx__xxxx_x_x_x__(__x__xxx__xx_x_xx____, calendarId);
        if (_x_x___xxxxxx__xx__x_x._x___x_x__x___xxxxx_x() && _x_x___xxxxxx__xx__x_x.CalendarEvent is not null)
        {
            __xx_xx_x__xxx_x___x.____xx___x_x_x_xx__x_x_x.___xx_xxx_x__xx_x____xx(_x_x___xxxxxx__xx__x_x.CalendarEvent);
        }
            
        return _x_x___xxxxxx__xx__x_x;
    }
    
    /// <summary>
    /// Requires RecurringEventId to have a value, since Nullable.Value throws otherwise. The series
    /// event is resolved through the cache-first lookup above.
    /// </summary>
    public ____x_xx_x__x__x_x___x _xxx_x_x__xx_____x__x_x(____x_xx_x__x__x_x___x calendarEvent)
    {
        return __xx__x_x____xxxx_x_xxxx(calendarEvent.RecurringEventId.Value).CalendarEvent;
    } 

    public _x_x_x___xxxxxx__xx__x_x _xx_xxxx_xx___x____x_xx_(Guid guid)
    {
        
        return _xxx_xx_x_____x_xx____._xx____xxx__xxxx____x__x(__x__xxx__xx_x_xx____, guid);
    }

    public _xxxx_xx_x_xxxx_xx_xx<List<Guid>> _xxxxx_xxxxxx____x__x_xx(Guid guid)
    {
        return _xxx_xx_x_____x_xx____._x_x_____xx__xx_x_____x(__x__xxx__xx_x_xx____, guid);
    }
    
    public _x_x_x___xxxxxx__xx__x_x ___x____xx_x_xxx_xxxxx__()
    {
        return _xxx_xx_x_____x_xx____._xx_x___x_xx_x___xx_xx__(__x__xxx__xx_x_xx____);
    }

    /// <summary>
    /// Unless checkRange is true, a span over 455 days (365 + 90) yields an empty result, as does a
    /// missing cache. For example, a 500-day span with checkRange false returns no events, while a
    /// 100-day span continues.
    /// </summary>
    public _x_x_x___xxxxxx__xx__x_x __xx_x_xxxxx_xx__x_____x(DateTime fromDate, DateTime toDate, bool checkRange = false)
    {
        var d = toDate - fromDate;
        if (((!checkRange && d.TotalDays > (365 + 90)) || __xx_xx_x__xxx_x___x == null))
        {
            return _x_x_x___xxxxxx__xx__x_x.___x_xxxx_xx_x_____xxx_(new List<____x_xx_x__x__x_x___x>());
        }
        
        // The cache splits the requested range into out dates. The service is queried only when
        // the start date has a value.
        __xx_xx_x__xxx_x___x.____xx___x_x_x_xx__x_x_x.__x_____x_x__xxx__x_xxx_(fromDate, toDate, out DateTime? fDate, out DateTime? tDate);
         
        
        // Depending on a cache flag, events from a broader service call are stored first.
        if (!__xx_xx_x__xxx_x___x.____xx___x_x_x_xx__x_x_x._xx____xx_x__xx__xx_xx_x)
        {
            var o = _x__x_x__x___x_______x_x._x________x__xx_xx__x__._xx_x___x_xx_x___xx_xx__(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x);
            if (o._x___x_x__x___xxxxx_x())
            {
                __xx_xx_x__xxx_x___x.____xx___x_x_x_xx__x_x_x._x____xx_x__x__x_xx___x_(o.CalendarEvents);
            }
        }

        if (fDate.HasValue)
        {
            // Extends the fetched range 30 days past the returned end date, and that widened range
            // is what gets stored.
            var to = tDate.Value.AddDays(30);
                
            var calendarEvents = _xxx_xx_x_____x_xx____._x_xxxxxx__x_xxx_x_xxx(__x__xxx__xx_x_xx____, fDate.Value, to);
            if (calendarEvents._x___x_x__x___xxxxx_x() && calendarEvents.CalendarEvents is not null)
            {
                __xx_xx_x__xxx_x___x.____xx___x_x_x_xx__x_x_x._x_xxx_xxxx_x_xxxx_xxx_(calendarEvents.CalendarEvents, fDate.Value, to);
            }
        }   
        
        // The answer always comes from the cache for the original from and to dates, not the
        // widened range.
        return  _x_x_x___xxxxxx__xx__x_x.___x_xxxx_xx_x_____xxx_(__xx_xx_x__xxx_x___x.____xx___x_x_x_xx__x_x_x._x_x____x__xx___x_xx_xx_(fromDate, toDate));
    }

    public _x_x_x___xxxxxx__xx__x_x _xxxx_x__xx_xxxx_xxx_x_x(DateTime dateTime)
    {
        
        // 28 * 24 * 60 = 40320 minutes, so the window runs from 28 days before dateTime to 28 days
        // after it. That 56-day span stays under the 455-day limit.
        var events = __xx_x_xxxxx_xx__x_____x(dateTime.AddMinutes(-(28 * 24 * 60)), dateTime.AddMinutes((28*24*60)), false);
        if (!events._x___x_x__x___xxxxx_x())
        {
            return events;
        }

        // Keeps only events whose reminder is due at dateTime and that are not currently snoozed.
        events.CalendarEvents = events.CalendarEvents.Where(calendarEvent =>
        {
            return _x_xx__x___xxx_x__x_x_xx(calendarEvent, dateTime) && !___x__x__xx__xxxx_xxxx_x(calendarEvent.Id);

        }).ToList();

        return events;


    }

    

    public bool ___x__x__xx__xxxx_xxxx_x(Guid guid)
    {
        // An event counts as snoozed only while its stored time is later than DateTime.Now, so
        // expired entries simply stop matching.
        return _xxx_xxxx_x_xxx__xx_.ContainsKey(guid) && _xxx_xxxx_x_xxx__xx_[guid] > DateTime.Now;
    }

    /// <summary>
    /// Events without ReminderMinutes never qualify. The reminder time is the local start minus the
    /// reminder minutes: with a start at 10:00 and 15 minutes, any dateTime after 9:45 local time
    /// qualifies, unless the event is dismissed.
    /// </summary>
    public static bool _x_xx__x___xxx_x__x_x_xx(____x_xx_x__x__x_x___x calendarEvent, DateTime dateTime )
    {
        if (calendarEvent.ReminderMinutes.HasValue)
        {
            // dateTime is converted to local time before the strict comparison, to match
            // LocalStartDateTime.
            if ((calendarEvent.LocalStartDateTime - TimeSpan.FromMinutes(calendarEvent.ReminderMinutes.Value)) < dateTime.ToLocalTime())
            {
                return !calendarEvent.IsDismissed;
            }
        }

        return false;
    }
    
    /// <summary>
    /// Inserts or overwrites the snooze time, so the latest call for an event wins.
    /// </summary>
    public void ____xxx_xxx_x_x__x__xxx_(Guid calendarEventId, DateTime snoozedUntil)
    {
        if (_xxx_xxxx_x_xxx__xx_.ContainsKey(calendarEventId))
        {
            _xxx_xxxx_x_xxx__xx_[calendarEventId] = snoozedUntil;
        }
        else
        {
            _xxx_xxxx_x_xxx__xx_.Add(calendarEventId, snoozedUntil);
        }
    }

    
    public _xxxxxxxxx_______xxxxxx_ ___xx__xx_xxx_xx_x_xxx(____x_xx_x__x__x_x___x calendarEvent)
    {
        return 
            _xxx_xx_x_____x_xx____._xx_x__xx_x____xx__x__x(__x__xxx__xx_x_xx____, calendarEvent);
    } 
}
