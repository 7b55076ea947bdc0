/*
 * Processes a list of events one at a time. If any event is an instance of a recurring series, the
 * user is first asked how repeating items should be handled. The answer sets a mode, which decides
 * which events are handed to _x____xxxx_x_xxx__xx_ and what count is returned. Progress is
 * reported as a percentage after each event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;

namespace WelreLio._xx_xx_x___xxx_x_xx__
{
    public partial class __xx_x_x_x_xx_____x__xx
    {
        public _xx__x_x__x___x____x<int> _x__x_x___xxxxxx__x__xx_(__x__xxx_x__xxxx___x___x context, List<____x_xx_xx__xxxx___x_._x_xxxx_xx__x_xxxx_xx__x> events, Action<int> progress)
        {
            _xx__x_x__x___x____x<int> result = new();
            int count = 0;
            // Cleared when the user picks option1 or dismisses the prompt; the method then still
            // runs, but only on events without recurrence.
            bool proceed = true;
            context._xxxx__xxxxx___x__x_x(_xxx____x___xxxx___xx_xx("øÚß\u00ADç\u0094²²\u0080\u0098\u0096¹ceuyzD^vL$&;%", "{äxÔLI\u001D3"));

            // Check for setting conflict
            ____x_xx_xx__xxxx___x_._x_xx_xx_xxxxxx__x_x mode = ____x_xx_xx__xxxx___x_._x_xx_xx_xxxxxx__x_x._x_x____xxxxxx_xxx__x__;
            if (events.Any(_ => _.IsRecurringInstance))
            {
                var setting = ___x__xx_x___xxx_x__xxx_.GetText(_xxx____x___xxxx___xx_xx("\u0097£¼½³\u008F\u0083\u0091Õ@bpvxCbZW;\u001D8>- \u001A\u0016\u0014õØããïÅÇ", ""), 0, false);
                var option1 = ___x__xx_x___xxx_x__xxx_.GetText(_xxx____x___xxxx___xx_xx("v@]RR,\"6t/\u0007\u0001\u0013", "Ö¿\u00A0ê÷\u008CÆü\u0091ÛZ«"), 0, false);
                var option2 = ___x__xx_x___xxx_x__xxx_.GetText(_xxx____x___xxxx___xx_xx("Wc|}sOCQ\u0015\u0001!199\0-\u001F\u0016ÕàêÓëÁÅÆÊ", "nóe;é8¡êV"), 0, false);
                var skip = ___x__xx_x___xxx_x__xxx_.GetText(_xxx____x___xxxx___xx_xx("bT).>0\u000E\u0002@6\u0014âäöýÞÊÁòÔ®¥¿\u00A0·\u008B\u008B¶\u008Cggdd", ""), 0, false);
                var ask = _xxx_x____x__x____x.__x__xx_xxxx_x___x_x(
                    ___x__xx_x___xxx_x__xxx_.GetText(_xxx____x___xxxx___xx_xx("çÓ¬\u00AD£¿³\u0081Å\u00A0\u009Cb}}dtJLwO%):", ""), 0, false),
                    ___x__xx_x___xxx_x__xxx_.GetText(_xxx____x___xxxx___xx_xx("", "ØKRUk\u008C\u001B¦\u000C\u008C\u0090L>i"), 0, false),
                    new string[] { option1, setting, skip, option2 });
                // A null answer means the prompt was closed without a choice, and is treated like
                // option1; choosing setting leaves the default mode in place.
                if (ask == option1 || ask == null)
                    proceed = false;
                else if (ask == option2)
                    mode = ____x_xx_xx__xxxx___x_._x_xx_xx_xxxxxx__x_x.____xx_xx_____x_x_xxxxxx;
                else if (ask == skip)
                    mode = ____x_xx_xx__xxxx___x_._x_xx_xx_xxxxxx__x_x.__xxx_____xxx___x_xx_x_;
            }

            List<____x_xx_xx__xxxx___x_._x_xxxx_xx__x_xxxx_xx__x> xargs = new();
            if (proceed)
            {
                if (mode == ____x_xx_xx__xxxx___x_._x_xx_xx_xxxxxx__x_x.__xxx_____xxx___x_xx_x_)
                {
                    foreach (var e1 in events)
                    {
                        if (e1.RecurringEventId == null)
                        {
                            xargs.Add(e1);
                            continue;
                        }

                        // Keeps a series event only if no other member of the same series starts
                        // earlier, so each series is reduced to its earliest occurrence; two
                        // members with the same start time are both kept.
                        if (!events.Any(_ => _.Id != e1.Id && _.RecurringEventId != null && _.RecurringEventId == e1.RecurringEventId && _.LocalStartDateTime < e1.LocalStartDateTime))
                            xargs.Add(e1);
                    }
                    count = xargs.Count;
                }
                else if (mode == ____x_xx_xx__xxxx___x_._x_xx_xx_xxxxxx__x_x.____xx_xx_____x_x_xxxxxx)
                {
                    foreach (var e1 in events)
                    {
                        // Keeps the first member of each series in list order, so the result
                        // depends on the input order rather than on start times.
                        if (e1.RecurringEventId != null && xargs.Any(_ => (_.RecurringEventId == null && e1.RecurringEventId == null) || (_.RecurringEventId != null && e1.RecurringEventId != null && _.RecurringEventId == e1.RecurringEventId)))
                            continue;

                        xargs.Add(e1);
                    }
                    count = xargs.Count;
                }
                else
                {
                    // Every event is processed, but the count treats each series as one item, so
                    // three instances of one series plus two single events give five processed and
                    // a count of three.
                    xargs = events;
                    List<____x_xx_xx__xxxx___x_._x_xxxx_xx__x_xxxx_xx__x> seriesSeen = new();
                    foreach (var e1 in xargs)
                    {
                        // HasRecurrence events whose RecurringEventId is null all match each
                        // other, so together they count once.
                        if (e1.HasRecurrence && !seriesSeen.Any(_ => (_.RecurringEventId == null && e1.RecurringEventId == null) || (_.RecurringEventId != null && e1.RecurringEventId != null && _.RecurringEventId == e1.RecurringEventId)))
                            seriesSeen.Add(e1);
                    }
                    count = ((from e in xargs where !e.HasRecurrence select e).ToList().Count + seriesSeen.Count);
                }

            }
            else
            {
                // Without confirmation, recurring events are left out entirely.
                xargs = (from e in events where !e.HasRecurrence select e).ToList();
                count = xargs.Count;
            }

            foreach (var e1 in xargs)
                if (e1 != null)
                {
                    // A virtual occurrence is addressed through its series id and start time; a
                    // stored event is addressed by its own id with no date.
                    if (e1.IsVirtual)
                        _x____xxxx_x_xxx__xx_(context, e1.RecurringEventId.Value, e1.LocalStartDateTime, ____x_xx_xx__xxxx___x_._x_xx__xx___x__x___x__x_.____x__xx_x_x_xxx__x___, mode);
                    else
                        _x____xxxx_x_xxx__xx_(context, e1.Id, default(DateTime?), ____x_xx_xx__xxxx___x_._x_xx__xx___x__x___x__x_.____x__xx_x_x_xxx__x___, mode);

                    // IndexOf gives the first matching position, so the value runs from 0 up to
                    // below 100; with four events it reports 0, 25, 50 and 75.
                    var percent = ((float)(xargs.IndexOf(e1)) / xargs.Count * 100.0f);
                    progress?.Invoke((int)percent);
                }

            // In the default mode this count can be smaller than the number of events processed.
            result.Item = count;

            return result;
        }
    }
}
