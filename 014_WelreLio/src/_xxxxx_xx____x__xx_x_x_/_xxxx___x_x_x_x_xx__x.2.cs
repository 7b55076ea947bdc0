/*
 * Works out which of the given events to act on, and returns a count of them in the result's Item.
 * When any event is a recurring instance, the user picks one of four options, and that choice sets
 * a scope and whether recurring events are kept. The chosen events then go one by one to a
 * per-event call with that scope, and progress is reported as each finishes. Events that are
 * virtual are passed by series id and start time instead of by their own id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxxx_xx____x__xx_x_x_;

namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
    public partial class _xxxx___x_x_x_x_xx__x
    {
        public _x_____x___xx___x_____xx._x_x_______xx_x___xxx__<int> ____x_xxxx_x_xx_xxx___x(_x_xx___xx_x_x_xxx_xx__x context, List<___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_> events, Action<int> progressCallback)
        {
            // The result is filled only at the end, and its Item holds deletedCount rather than
            // the number of calls actually made.
            _x_____x___xx___x_____xx._x_x_______xx_x___xxx__<int> result = new _x_____x___xx___x_____xx._x_x_______xx_x___xxx__<int>();

            int deletedCount = 0;

            context._xxxx__xxxxx_xxx_xxx___(__x_xx_x__x_____x__xx_("\u009D¡²²Ê¯\u0097\u0095d|jU|HN\\]!5\u000B#9\r\u001E\u0002", ""), Array.Empty<string>());

            // This default scope is the one kept when the user picks the future option. It is also
            // used when no event is a recurring instance, so the prompt never appears.
            var scope = ___x__xxxxxxx___xxx_x___._x__x______x__xxxx__xx_._xx_x_x_xxxxxx__xx____x;

            bool includeRecurring = true;

            if (events.Any(item => item.IsRecurringInstance))
            {
                string futureOption = ___xxx_x_xxxx_x____x___x.GetText(__x_xx_x__x_____x__xx_("[\u007FpAG[W%i\r==\r\r\u00147\u0011êôÀóËÚõÁÛ«¸\u0083¶\u0094\u009A\u008E\u009A", "\u008FSÃh*\u0088xIB&"), 0, false);

                string singleOption = ___xxx_x_xxxx_x____x___x.GetText(__x_xx_x__x_____x__xx_("ûßÐ¡§»·\u0085É\u00AD\u009D\u009DjlwXLKhZP/%&11\u0001(\u0002\u001Eìýã", "ç\u0012Gn7¸Ý¿\u0081+U"), 0, false);

                string allOption = ___xxx_x_xxxx_x____x___x.GetText(__x_xx_x__x_____x__xx_("ß²UV×ÈxQÒñ\u0014\u0014´¿\u007f\u007fâ×ï×Ú×Ò\u009ed\u0017òÇÚT0\u0005", "Íb\u0084£2\u0090"), 0, false);

                string skipOption = ___xxx_x_xxxx_x____x___x.GetText(__x_xx_x__x_____x__xx_("ÅñòÃÁÝÕ§ç\u009E¸°\u0080", "zòBá\u0011ï"), 0, false);

                // The prompt lists its options in this order. The reply is compared by string
                // equality against the four option texts below.
                string choice = ___xx_x__x___x_xxxxxx_x.__xx_xx________xx_x__x__(___xxx_x_xxxx_x____x___x.GetText(__x_xx_x__x_____x__xx_("º\u009C\u0091ag{wE\t|P_68#11\u0001(\u0002\u001Eìý", ""), 0, false), ___xxx_x_xxxx_x____x___x.GetText(__x_xx_x__x_____x__xx_("ýÙÚÛ©¥½¿Ï¬\u008A\u009A\u0098qe}}l]CBT4'7\u000B\u0005\u0004\u001B\u0007\u000EêäöÑñÕÙÕÕ¡¬£", ""), 0, false), new[] { skipOption, futureOption, singleOption, allOption });

                // A null reply, as when the prompt is dismissed, counts the same as skip.
                if (choice == skipOption || choice == null)
                {
                    includeRecurring = false;
                }
                else if (choice == allOption)
                {
                    scope = ___x__xxxxxxx___xxx_x___._x__x______x__xxxx__xx_._x_x__x___xxxx___xx__;
                }
                else if (choice == singleOption)
                {
                    scope = ___x__xxxxxxx___xxx_x___._x__x______x__xxxx__xx_._x___x__xxx__x___xx_x;
                }
            }

            List<___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_> eventsToDelete = new List<___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_>();

            if (includeRecurring)
            {
                // Keeps only the earliest occurrence of each series found in the list. Two
                // occurrences of series 7 at 9:00 and 10:00 leave just the 9:00 one. Occurrences
                // with the same start time are both kept, since neither is earlier than the other.
                // Events that are not part of a series are always kept.
                if (scope == ___x__xxxxxxx___xxx_x___._x__x______x__xxxx__xx_._x___x__xxx__x___xx_x)
                {
                    List<___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_>.Enumerator enumerator = events.GetEnumerator();

                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            ___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_ item = enumerator.Current;
                            if (item.RecurringEventId.HasValue)
                            {
                                var hasEarlierOccurrence = events.Any(
                                    other =>
                                            other.Id != item.Id &&
                                            other.RecurringEventId == item.RecurringEventId &&
                                            other.LocalStartDateTime < item.LocalStartDateTime);

                                if (!hasEarlierOccurrence) eventsToDelete.Add(item);
                            }
                            else
                            {
                                eventsToDelete.Add(item);
                            }
                        }
                    } finally { enumerator.Dispose(); }

                    deletedCount = eventsToDelete.Count;
                }
                else if (scope == ___x__xxxxxxx___xxx_x___._x__x______x__xxxx__xx_._x_x__x___xxxx___xx__)
                {
                    List<___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_>.Enumerator enumerator = events.GetEnumerator();

                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            ___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_ item = enumerator.Current;
                            // Keeps the first event seen for each series id, in list order.
                            // Because item here always has a series id, an event with a null id
                            // never matches it.
                            if (item.RecurringEventId.HasValue)
                            {
                                var alreadyAdded = eventsToDelete.Any(
                                    other =>
                                        other.RecurringEventId == null
                                            ? item.RecurringEventId == null
                                            : other.RecurringEventId ==
                                              item.RecurringEventId);
                                if (!alreadyAdded) eventsToDelete.Add(item);
                            }
                            else
                            {
                                eventsToDelete.Add(item);
                            }
                        }
                    } finally { enumerator.Dispose(); }

                    deletedCount = eventsToDelete.Count;
                }
                else
                {
                    // This is the same list object as the events argument, not a copy, so every
                    // event is processed in this branch.
                    eventsToDelete = events;

                    List<___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_>
                        seriesEvents = new List<___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_>();

                    List<___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_>.Enumerator enumerator = eventsToDelete.GetEnumerator();

                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            ___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_ item = enumerator.Current;
                            if (item.HasRecurrence)
                            {
                                // Collects one event per distinct series id. Recurring events that
                                // have a null series id all collapse into a single entry.
                                var seriesListed = seriesEvents.Any(
                                    other =>
                                        other.RecurringEventId == null
                                            ? item.RecurringEventId == null
                                            : other.RecurringEventId ==
                                              item.RecurringEventId);

                                if (!seriesListed) seriesEvents.Add(item);
                            }
                        }
                    } finally { enumerator.Dispose(); }

                    // Counts each series once. For example, 3 plain events plus 4 occurrences from
                    // 2 series give 3 + 2 = 5, even though all 7 are processed.
                    int futureCount =
                        eventsToDelete.Where(other => !other.HasRecurrence).ToList().Count + seriesEvents.Count;

                    deletedCount = futureCount;
                }
            }
            else
            {
                // When the user skips, only events without recurrence remain, and the count
                // matches the list exactly.
                eventsToDelete = events.Where(other => !other.HasRecurrence).ToList();
                deletedCount = eventsToDelete.Count;
            }

            foreach (var item in eventsToDelete)
            {
                // Null entries are passed over but still count toward the list size used for
                // progress.
                if (item == null) continue;

                if (item.IsVirtual)
                {
                    // Virtual occurrences have no stored id of their own, so they are addressed by
                    // the series id plus the occurrence's local start time. RecurringEventId.Value
                    // throws if that id is absent.
                    _xxxxx_xx__xx_xx_x_x___(
                        context,
                        item.RecurringEventId.Value,
                        item.LocalStartDateTime,
                        ___x__xxxxxxx___xxx_x___.__x__x____x___x_x__x___._xx_xx__xxx___x__x_____, scope);
                }
                else
                {
                    _xxxxx_xx__xx_xx_x_x___(
                        context,
                        item.Id,
                        null,
                        ___x__xxxxxxx___xxx_x___.__x__x____x___x_x__x___._xx_xx__xxx___x__x_____, scope);
                }

                // The cast to float comes before the division, so the result is not cut to 0 by
                // integer division. With 4 items, the item at index 1 reports 25. The first item
                // reports 0 and the last reports 75, so 100 is never sent. IndexOf returns the
                // first match, so a repeated item reports its earlier position.
                var progress = (float)eventsToDelete.IndexOf(item) / eventsToDelete.Count * 100;

                // The callback is optional, and passing null turns progress reporting off.
                if (progressCallback != null)
                    progressCallback((int)progress);
            }

            result.Item = deletedCount;

            return result;
        }
    }
}
