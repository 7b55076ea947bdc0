/*
 * Deletes a list of calendar-style events through a context object. It first settles on a delete
 * mode, then passes each selected event to one per-event delete call along with that mode. The
 * mode is left at its default unless at least one event is a recurring instance. In that case a
 * choice among four option strings either sets the mode or stops the mode-based selection. The
 * mode decides which events are deleted and how the returned count is worked out. That count is
 * computed before any deletion happens, is not adjusted by the deletions, and is returned in the
 * result's Item.
 */
namespace WelreLio.____x___xxxxx_x_xx_xxxx
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x;
    using global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
    public partial class __x__x_x__x____xxx__xx
    {
        /// <summary>
        /// progressCallback may be null. The returned Item holds the count worked out before
        /// deletion, not a tally of calls that succeeded.
        /// </summary>
        public _x___x_xxx__x_x__x__x._x_xx__xxx_x_x_____xx_x<int> _x_xx_xx____xxx__x____(__x__xxxxxxxxx_xxx____x context, List<__x_____xx___xx___x__x__> events, Action<int> progressCallback)
        {
            _x___x_xxx__x_x__x__x._x_xx__xxx_x_x_____xx_x<int> result = new _x___x_xxx__x_x__x__x._x_xx__xxx_x_x_____xx_x<int>();
            int count = 0;
            bool proceed = true;
            context.________x_x_x__x__xxx_x(__xxxx__xxx__x_xx____xx_("-5:0:13:9:*" + "\b" + "6<;8%" + "\b" + "<^%", ""), Array.Empty<string>());
            _xxx____x_xx_xx___x__xxx._xxxxxxxx______xxxxxxx_x deleteMode = _xxx____x_xx_xx___x__xxx._xxxxxxxx______xxxxxxx_x._xxxxx__x_x_xxxxxx_x_x_;
            // The choice is offered only when some event is a recurring instance; otherwise
            // deleteMode keeps its default and proceed stays true.
            if (events.Any((__x_____xx___xx___x__x__ other) =>
            {
                return other.IsRecurringInstance;
            }))
            {
                string occurrencesOption = _x_xxxx____xxx_x__x_x__x.GetText(__xxxx__xxx__x_xx____xx_("º\u009C\u0091ag{wE\tm]]--4\u00171\n\u0014 \u0013ëúÕáûËØãÖ´º®º", ":6:1"), 0, false);
                string earliestOption = _x_xxxx____xxx_x__x_x__x.GetText(__xxxx__xxx__x_xx____xx_("9\u001D\u0016çåùùû\u008BïÛÛ¯¯ª\u0097±\u0088\u00AD\u009D\u0095mgx\u007FsCnD\\.3=", "\u00830\\]o'Í\u009CÜOô&ÔÂ"), 0, false);
                string seriesOption = _x_xxxx____xxx_x__x_x__x.GetText(__xxxx__xxx__x_xx____xx_("<~r|~m,skot\u007F}=," + " ", "M\u0015Ò\u0019\rùsÃÎ"), 0, false);
                string cancelOption = _x_xxxx____xxx_x__x_x__x.GetText(__xxxx__xxx__x_xx____xx_("|F[X(\"<<N)\u0001\u001B\u0019", "\u001EÍ\u0090«&ß"), 0, false);
                string choice = __x____xx__xxxx__x_x___.__xxxx_x___x__x___xx_xxx(_x_xxxx____xxx_x__x_x__x.GetText(__xxxx__xxx__x_xx____xx_("* " + "r" + "&+/+5717*%.}q~!xnr'2&w9722%" + "?\n#6," + "5~1/'198'!&3031", "Üãã«_\u009F¨Y.\u0099"), 0, false), _x_xxxx____xxx_x__x_x__x.GetText(__xxxx__xxx__x_xx____xx_("ÕáâóñÍÅ×\u0097\u0084¢¢°¨\u008A\u0084\u0096µukz|lOOc]\\3?&2\u000C\u000E9\u0019\rñíýùÄÛ", ":¸®ßßÂåó\u0014\u000BÝEô\u0001\u008F]"), 0, false), new string[] { cancelOption, occurrencesOption, earliestOption, seriesOption });
                // A null return is treated like the cancel option, so proceed becomes false. Any
                // choice not matched below, including occurrencesOption, keeps the default mode.
                if (choice == cancelOption || choice == null)
                {
                    proceed = false;
                }
                else if (choice == seriesOption)
                {
                    deleteMode = _xxx____x_xx_xx___x__xxx._xxxxxxxx______xxxxxxx_x.___xx_xxxxxxx_xxxx_x__x;
                }
                else if (choice == earliestOption)
                {
                    deleteMode = _xxx____x_xx_xx___x__xxx._xxxxxxxx______xxxxxxx_x._xx______xxxx_x_______;
                }
            }
            List<__x_____xx___xx___x__x__> eventsToDelete = new List<__x_____xx___xx___x__x__>();
            if (proceed)
            {
                // Keeps the earliest instance of each series. An instance is kept when no other
                // event with a different Id in the same series starts before it. For example,
                // instances starting at 9:00 and 10:00 in one series keep only the 9:00 one. Two
                // instances with the same earliest start are both kept. Events without a series id
                // are always added.
                if (deleteMode == _xxx____x_xx_xx___x__xxx._xxxxxxxx______xxxxxxx_x._xx______xxxx_x_______)
                {
                    foreach (__x_____xx___xx___x__x__ item in events)
                    {
                        if (item.RecurringEventId != null)
                        {
                            if (!events.Any((__x_____xx___xx___x__x__ other) =>
                            {
                                return other.Id != item.Id && other.RecurringEventId == item.RecurringEventId && other.LocalStartDateTime < item.LocalStartDateTime;
                            }))
                            {
                                eventsToDelete.Add(item);
                            }
                        }
                        else
                        {
                            eventsToDelete.Add(item);
                        }
                    }
                    count = eventsToDelete.Count;
                }
                else if (deleteMode == _xxx____x_xx_xx___x__xxx._xxxxxxxx______xxxxxxx_x.___xx_xxxxxxx_xxxx_x__x)
                {
                    // Keeps the first event met for each series id, in list order. Inside the
                    // lambda item's id is non-null, so an entry without a series id never matches.
                    foreach (__x_____xx___xx___x__x__ item in events)
                    {
                        if (item.RecurringEventId != null)
                        {
                            if (!eventsToDelete.Any((__x_____xx___xx___x__x__ other) =>
                            {
                                Guid? otherSeriesId = other.RecurringEventId;
                                Guid? itemSeriesId = item.RecurringEventId;
                                if (otherSeriesId.HasValue != itemSeriesId.HasValue)
                                {
                                    return false;
                                }
                                if (!otherSeriesId.HasValue)
                                {
                                    return true;
                                }
                                return otherSeriesId.GetValueOrDefault() == itemSeriesId.GetValueOrDefault();
                            }))
                            {
                                eventsToDelete.Add(item);
                            }
                        }
                        else
                        {
                            eventsToDelete.Add(item);
                        }
                    }
                    count = eventsToDelete.Count;
                }
                else
                {
                    // eventsToDelete becomes the same list object as events, so every event is
                    // deleted; seriesEvents only shapes the count.
                    eventsToDelete = events;
                    List<__x_____xx___xx___x__x__> seriesEvents = new List<__x_____xx___xx___x__x__>();
                    foreach (__x_____xx___xx___x__x__ item in eventsToDelete)
                    {
                        if (item.HasRecurrence && !seriesEvents.Any((__x_____xx___xx___x__x__ other) =>
                        {
                            Guid? otherSeriesId = other.RecurringEventId;
                            Guid? itemSeriesId = item.RecurringEventId;
                            if (otherSeriesId.HasValue != itemSeriesId.HasValue)
                            {
                                return false;
                            }
                            if (!otherSeriesId.HasValue)
                            {
                                return true;
                            }
                            return otherSeriesId.GetValueOrDefault() == itemSeriesId.GetValueOrDefault();
                        }))
                        {
                            seriesEvents.Add(item);
                        }
                    }
                    // Counts each non-recurring event plus one per distinct series among recurring
                    // events. For example, 3 single events plus 2 events of series A and 1 of
                    // series B gives 3 + 2 = 5, even though 6 events are deleted.
                    count = eventsToDelete.Where((__x_____xx___xx___x__x__ other) =>
                    {
                        return !other.HasRecurrence;
                    }).ToList().Count + seriesEvents.Count;
                }
            }
            else
            {
                // After a cancel, events without recurrence are still deleted, and only they are
                // counted.
                eventsToDelete = events.Where((__x_____xx___xx___x__x__ other) =>
                {
                    return !other.HasRecurrence;
                }).ToList();
                count = eventsToDelete.Count;
            }
            foreach (__x_____xx___xx___x__x__ calendarEvent in eventsToDelete)
            {
                if (calendarEvent != null)
                {
                    // A virtual event is addressed by its series id and local start time. Any
                    // other event is addressed by its own Id with no time.
                    if (calendarEvent.IsVirtual)
                    {
                        _xx____x_x_x_x_______xxx(context, calendarEvent.RecurringEventId.Value, calendarEvent.LocalStartDateTime, _xxx____x_xx_xx___x__xxx._x_xx____x_____x_x_x_x._xx___x_x_x_xxx__xxxx__, deleteMode);
                    }
                    else
                    {
                        _xx____x_x_x_x_______xxx(context, calendarEvent.Id, default(DateTime?), _xxx____x_xx_xx___x__xxx._x_xx____x_____x_x_x_x._xx___x_x_x_xxx__xxxx__, deleteMode);
                    }
                    // IndexOf gives the current item's position before it is counted, so 4 items
                    // report 0, 25, 50 and 75, never 100. It also returns the first match, so a
                    // repeated entry reports its first position. Null entries are skipped and
                    // report nothing.
                    var progress = (float)eventsToDelete.IndexOf(calendarEvent) / (float)eventsToDelete.Count * 100f;
                    if (progressCallback != null)
                    {
                        progressCallback((int)progress);
                    }
                }
            }
            result.Item = count;
            return result;
        }
    }
}
