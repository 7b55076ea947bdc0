/*
 * Deletes or otherwise handles a set of calendar-style events, narrowed according to a scope
 * chosen through a text prompt, and reports how many were counted. When any event is a recurring
 * instance, four texts are offered and the returned one picks the scope: nothing but non-recurring
 * events, one event per series, the earliest event per series, or the full list. Each selected
 * event is passed to the same handler along with the scope, progress is reported as a percentage,
 * and the count is returned in the result's Item.
 */
namespace WelreLio.___xx_xxx_________xx_x__
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class _____x_xx_____x_x_xx___
    {
        public _____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<int> _xxx_xx__x_x_xxx_xx_x__(___xxxxx__xxx___x_x___xx context, List<_xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x> events, Action<int> progress)
        {
            var result = new _____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<int>();
            int count = 0;
            bool proceed = true;
            // Runs before any filtering, whether or not any event recurs.
            context.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("ÿßÜÐè\u0089±·\u0087\u009D\u0095´\u009Fjhz\u007FC[uA[+8 ", "ýýÈå'\u009Aý"), Array.Empty<string>());
            // Default scope, kept when no event is a recurring instance or when the prompt returns
            // type1.
            _xx_xxxx___xx_x____xxx_._xx__x_x___xx_x__xx_xxx type = _xx_xxxx___xx_x____xxx_._xx__x_x___xx_x__xx_xxx.__xx___x_xx__x_x_xx__x;
            if (events.Any(e => e.IsRecurringInstance))
            {
                var type1 = _x_x_xx___xxx_x_x_x___.GetText(__x_xxxx___x_xxxxx_xx__x("3\u0007\u0018\u0019ïãÿý±åÅÕÕ¥¬\u009F¹²\u009C¸\u009B\u0093qLfrpQ|_O3)#", "²\u009D\u001F÷,%"), 0, false);
                var seriesID = _x_x_xx___xxx_x_x_x___.GetText(__x_xxxx___x_xxxxx_xx__x("°\u0082\u009F\u009Cmaas3gCSW'\"\u000F90%\u0005\u001D\u0014\u0010ñäúüçßÕÙÊ¶", "sáÝ±üÍ"), 0, false);
                var eventID = _x_x_xx___xxx_x_x_x___.GetText(__x_xxxx___x_xxxxx_xx__x("", "\u0085\u0018|ê×"), 0, false);
                var changingID = _x_x_xx___xxx_x_x_x___.GetText(__x_xxxx___x_xxxxx_xx__x("", "Óâ1à¹\u009CûÍ "), 0, false);
                // The returned text is compared by value against the option texts; a null return
                // is treated like changingID.
                var type2 = __x_xxxxxxxxx__xx_xx___x._xxxx_x_x_x___xxxxxxx__(_x_x_xx___xxx_x_x_x___.GetText(__x_xxxx___x_xxxxx_xx__x("", "Ò¦Õü$(\n\u008BÆ"), 0, false), _x_x_xx___xxx_x_x_x___.GetText(__x_xxxx___x_xxxxx_xx__x("d^S  :4\u0004F+\u0013\u0011áÿû÷ÇêÛÙÈªº½½\u008D\u0083\u008E\u0081\u0089qc\u007F\u007FVH^@Z,*5$", "ì,e±"), 0, false), new string[] { changingID, type1, seriesID, eventID });
                if (type2 == changingID || type2 == null)
                {
                    // Disabling the scope means only events with no recurrence are handled below.
                    proceed = false;
                }
                else if (type2 == eventID)
                {
                    type = _xx_xxxx___xx_x____xxx_._xx__x_x___xx_x__xx_xxx.__x___x_xx_x_x_xxxx_xx_x;
                }
                else if (type2 == seriesID)
                {
                    type = _xx_xxxx___xx_x____xxx_._xx__x_x___xx_x__xx_xxx.___x_x_xxx__xx_x_x___x__;
                }
            }
            var list = new List<_xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x>();
            if (proceed == false)
            {
                list = events.Where(e => e.HasRecurrence == false).ToList();
                count = list.Count;
            }
            else
            {
                if (type == _xx_xxxx___xx_x____xxx_._xx__x_x___xx_x__xx_xxx.___x_x_xxx__xx_x_x___x__)
                {
                    foreach (var item in events)
                    {
                        
                        // Events outside any series are always kept.
                        if (item.RecurringEventId!=null)
                        {
                            // Keeps a series event only if no other event of the same series,
                            // ignoring itself by Id, starts earlier; two events with the same
                            // start time are both kept.
                            if (!events.Any(other => other.Id != item.Id
                            && other.RecurringEventId == item.RecurringEventId
                            && other.LocalStartDateTime< item.LocalStartDateTime))
                            {
                                list.Add(item);
                            }
                        }
                        else
                        {
                            list.Add(item);
                        }

                    }
                    count = list.Count;
                }
                else if (type == _xx_xxxx___xx_x____xxx_._xx__x_x___xx_x__xx_xxx.__x___x_xx_x_x_xxxx_xx_x)
                {
                    foreach (var item in events)
                    {
                        if (item.RecurringEventId != null)
                        {
                            // Keeps whichever event of a series comes first in the input order,
                            // not the earliest by start time.
                            if (!list.Any(other => other.RecurringEventId == item.RecurringEventId))
                            {
                                list.Add(item);
                            }
                        }
                        else
                        {
                            list.Add(item);
                        }
                    }
                    count = list.Count;
                }
                else
                {
                    // Every event is handled in this scope, even though the count collapses each
                    // series to one.
                    list = events;
                    var list2 = new List<_xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x>();
                    foreach (var item in list)
                    {
                        if (item.HasRecurrence)
                        {
                            if (!list2.Any(e => e.RecurringEventId == item.RecurringEventId))
                            {
                                list2.Add(item);
                            }
                        }
                    }
                    // Counts non-recurring events plus one per distinct RecurringEventId among
                    // recurring ones; for example, two single events and three events of one
                    // series give 2 + 1 = 3.
                    count = list.Where(e => e.HasRecurrence == false).ToList().Count + list2.Count;
                }
            }
            foreach (var item in list)
            {
                
                    if (item != null)
                    {
                        // A virtual item is addressed by its series id and start time, so
                        // RecurringEventId must have a value here; other items are addressed by
                        // their own Id with no date.
                        if (item.IsVirtual)
                        {
                            __xx_x_xx___xx_xx_xx__x(context, item.RecurringEventId.Value, item.LocalStartDateTime, _xx_xxxx___xx_x____xxx_._xxx_x_xxx__xx_xxx_x_x_.___xx__x_xxx______xxx_xx, type);
                        }
                        else
                        {
                            __xx_x_xx___xx_xx_xx__x(context, item.Id, default(DateTime?), _xx_xxxx___xx_x____xxx_._xxx_x_xxx__xx_xxx_x_x_.___xx__x_xxx______xxx_xx, type);
                        }
                        // Uses the item's first index before handling it, so with 4 items the
                        // reports are 0, 25, 50 and 75, never 100.
                        float percent = (float)list.IndexOf(item) / (float)list.Count * 100;
                        if (progress != null)
                        {
                            progress((int)percent);
                        }

                    }
            }
            // The count comes from the filtering step, not from how many items the loop passed to
            // the handler.
            result.Item = count;
            return result;
        }

    }
	
}
