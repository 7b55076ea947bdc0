/*
 * Picks which events to send to a per-event sync call and works out how many of them count as
 * synced. When any event is a recurring instance, a prompt lets the user skip recurring events,
 * send all of them, send the earliest per series, or send the first listed per series. That choice
 * sets both the filtered list and the recurrence mode passed with each call. Each chosen event is
 * sent with the shared context, and progress is reported after each call. The returned count comes
 * from the selection rules, not from the calls actually made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

namespace WelreLio._____x__x__x__xxx_______
{
    public partial class _x_xxx_x_x__x_xxx__x_
    {
        public _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int> _xxx__x_xxx____x_xx_x_(_xx_xx_xxxxxx_x_x_x_x_x context, List<_x______xx_____x_x___x_x> trainEvents, Action<int> progressCallback)
        {
            var result = new _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int>();
            var eventCount = 0;
            var includeRecurring = true;

            context.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("", "\u0080a\u008AvÑ("));
            // This default mode is kept when the prompt returns the all-instances option or any
            // unmatched value, and also when no event is a recurring instance.
            var recurrenceMode = _x_x_x__xxxxxxxxx_xx_x.__x_x_x___xx___xx__xx_xx;
            if (trainEvents.Any(x => x.IsRecurringInstance))
            {
                string allInstancesOption = __xx__x___x__x__x_x____x.GetText(_x____xx_x__xx_xx__xxx_("ùÝÖ§¥¹¹»Ë¯\u009B\u009BlnuXpIUgR(;\n 8\n\u001F\"\u0015õõïù", "òmêb01¯l__\u0098îQG"), 0, false);
                string earliestInstanceOption = __xx__x___x__x__x_x____x.GetText(_x____xx_x__xx_xx__xxx_("´\u008E\u0083\u0090\u0090mew7cOO[[&\u000B=4\u0019\t\u0001\u0018\u0014õàþðÛÓÉÝÎ²", "»78µ\u008E\u001Dn\u000B"), 0, false);
                string firstInstanceOption = __xx__x___x__x__x_x____x.GetText(_x____xx_x__xx_xx__xxx_("pB_\\,. 0r \u0002\u0010\u0016\u0018ãÌø÷öÁÕòÈ\u00A0¢§©", "@\u009E8\rDÛÇ"), 0, false);
                string skipOption = __xx__x___x__x__x_x____x.GetText(_x____xx_x__xx_xx__xxx_("", "^[Ì\u0019ª®"), 0, false);
                var choice = ___x_x__x_xxx__x__x__x_.Ask(__xx__x___x__x__x_x____x.GetText(_x____xx_x__xx_xx__xxx_("", ""), 0, false), __xx__x___x__x__x_x____x.GetText(_x____xx_x__xx_xx__xxx_("", "rÁª¼¾¥\u000E\u000B\u0086"), 0, false), skipOption, allInstancesOption, earliestInstanceOption, firstInstanceOption);

                // A dismissed prompt returns null and is treated the same as the skip option.
                if (choice == skipOption || choice == null)
                {
                    includeRecurring = false;
                }
                else if (choice == firstInstanceOption)
                {
                    recurrenceMode = _x_x_x__xxxxxxxxx_xx_x.___xxxx_xxx__xxx_x__x___;
                }
                else if (choice == earliestInstanceOption)
                {
                    recurrenceMode = _x_x_x__xxxxxxxxx_xx_x.__x_xx_xxxx_xx_x_x_xx__x;
                }

            }
            var eventsToSync = new List<_x______xx_____x_x___x_x>();

            if (includeRecurring)
            {
                if (recurrenceMode == _x_x_x__xxxxxxxxx_xx_x.__x_xx_xxxx_xx_x_x_xx__x)
                {
                    foreach (var trainEvent in trainEvents)
                    {
                        if (trainEvent.RecurringEventId.HasValue)
                        {
                            // An instance is kept only if no other event in its series starts
                            // strictly earlier, so instances that share the earliest start are all
                            // kept. For example, starts of 9:00, 10:00 and 9:00 in one series keep
                            // both 9:00 events.
                            if (!trainEvents.Any(other => (other.Id != trainEvent.Id) && (other.RecurringEventId == trainEvent.RecurringEventId) && (other.LocalStartDateTime < trainEvent.LocalStartDateTime)))
                            {
                                eventsToSync.Add(trainEvent);
                            }
                        }
                        else
                        {
                            eventsToSync.Add(trainEvent);
                        }
                    }
                    eventCount = eventsToSync.Count;
                }
                else if (recurrenceMode == _x_x_x__xxxxxxxxx_xx_x.___xxxx_xxx__xxx_x__x___)
                {
                    foreach (var trainEvent in trainEvents)
                    {
                        if (trainEvent.RecurringEventId.HasValue)
                        {
                            // This checks the list being built, so per series the first instance
                            // in input order wins, whatever its start time.
                            if (!eventsToSync.Any(other => other.RecurringEventId == trainEvent.RecurringEventId))
                            {
                                eventsToSync.Add(trainEvent);
                            }
                        }
                        else
                        {
                            eventsToSync.Add(trainEvent);
                        }
                    }
                    eventCount = eventsToSync.Count;
                }
                else
                {

                    // The input list is used directly, not copied, so every event is sent,
                    // including each instance of a series.
                    eventsToSync = trainEvents;
                    var recurringSeries = new List<_x______xx_____x_x___x_x>();
                    foreach (var trainEvent in eventsToSync)
                    {

                        if (trainEvent.HasRecurrence)
                        {
                            if (!recurringSeries.Any(other => other.RecurringEventId == trainEvent.RecurringEventId))
                            {
                                recurringSeries.Add(trainEvent);
                            }
                        }

                    }
                    // Each series counts once: events without recurrence, plus one per distinct
                    // series id among the others. For example, two instances of one series and one
                    // single event give 2, while three events are sent.
                    eventCount = eventsToSync.Where(other => !other.HasRecurrence).ToList().Count + recurringSeries.Count;

                }



            }
            else
            {
                // Skipping removes every event flagged HasRecurrence, which is a different flag
                // from the IsRecurringInstance test that triggered the prompt.
                eventsToSync = trainEvents.Where(other => !other.HasRecurrence).ToList();
                eventCount = eventsToSync.Count;
            }

            foreach (var syncEvent in eventsToSync)
            {
                if (syncEvent != null)
                {
                    {
                        // Virtual events are sent by series id and start time, so they need a
                        // RecurringEventId; .Value throws InvalidOperationException when it is
                        // null. Stored events are sent by their own Id with no date.
                        if (syncEvent.IsVirtual)
                        {
                            __xx_xx__xxx_x_x_x_x__xx(context, syncEvent.RecurringEventId.Value, syncEvent.LocalStartDateTime, __x_xxx_xxx_xxx___xxx__.____xxxxxxx__xxx_x_xxx_, recurrenceMode);
                        }
                        else
                        {
                            __xx_xx__xxx_x_x_x_x__xx(context, syncEvent.Id, default(DateTime?), __x_xxx_xxx_xxx___xxx__.____xxxxxxx__xxx_x_xxx_, recurrenceMode);
                        }

                        // IndexOf gives the event's position before it is counted, so four events
                        // report 0, 25, 50 and 75, never 100. A repeated reference reports its
                        // first index.
                        var progress = (((float)eventsToSync.IndexOf(syncEvent))
                                                / (float)eventsToSync.Count) * 100;

                        if (progressCallback != null)
                            progressCallback((int)progress);
                    }
                }
            }
            // eventCount follows the selection rules, so it can differ from the number of sync
            // calls made, for example when null entries were skipped.
            result.Item = eventCount;
            return result;
        }
    }
}
