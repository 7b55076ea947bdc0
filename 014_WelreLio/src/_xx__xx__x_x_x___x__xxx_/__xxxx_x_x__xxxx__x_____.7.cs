/*
 * Counts and processes a list of calendar events after an optional prompt about recurring ones,
 * reporting progress through a callback. The method logs a message on the session and, when any
 * event is a recurring instance, asks the user how to treat recurring meetings. That answer sets
 * either a flag or a mode. The mode then picks which events go into the working list, and how the
 * returned count is worked out. Each selected event is passed to _xx__xx_x_xxxx____xx__x together
 * with the chosen mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xx__xx__x_x_x___x__xxx_
{
    public partial class __xxxx_x_x__xxxx__x_____
    {
        /// <summary>
        /// Returns a wrapper whose Item holds the count worked out for the chosen mode; progress
        /// may be null.
        /// </summary>
        public __xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<int> _xx__xx______xx___xxx(
            __x_xxx_x_x___xx_xxxx___ session,
            List<__xxxx_x______x_x__xx_xx._x__xxx____xx_xxx_x_x___> events,
            Action<int>? progress)
        {
            var result = new __xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<int>();
            var count = 0;
            // Stays true unless the user excludes recurring meetings or dismisses the prompt.
            var includeRecurring = true;
            session.__x___x__x_x_x__x___x_x($"{_xx_x_x_xxxxx____xx__xx("9\u001D\u001Eî¦ËóñÁß×ú¡««»¸\u0082\u0098´\u008Eeizf", "üè\u000B{\tS?7á\u009E")}");
            // Default mode; the prompt below can replace it only when a recurring instance is
            // present.
            var mode = __xxxx_x______x_x__xx_xx.__xxxx____x_xxxx_x_xx__._x_x_xxxxx__xx____xx__x_;


            if (events.Any(_ => _.IsRecurringInstance)) //if there are any exceptions we need to check whether we are taking advantage of this by having exemptions
            {
                var optionDefault = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                    $"{_xx_x_x_xxxxx____xx__xx("ã×¨©¿³\u008F\u008DÁµ\u0095dbt\u007FnFCOi,\"!\u001C\u0016\u0002\0\u0001,ïÿãùó", "LOí.ÈRn.ì")}");
                var optionSingleInstance = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                    $"{_xx_x_x_xxxxx____xx__xx("fP-\"\"<2\u0006D2\u0010\u001EèêñÚÎÅöØÒ©£¤³\u008F\u008Fª\u0080\u0098kx`", "'n4h¶\u0001")}");
                var optionAllInstances = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                    $"{_xx_x_x_xxxxx____xx__xx("]yz{IE]_o\u000B'73\u0003\u000E3\u0015ìÓæðÙÕÏßÌÌ", "T¨æ%ø×\u0017\u0003\"Ðø")}");
                var optionExclude = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                    $"{_xx_x_x_xxxxx____xx__xx("\u0087ü\u0015§â\u00ad\u008aí´ñebk}xO_~z\u0002\u0012úùîèåìäâÚáÙ\u0081\u007F\u0080\u005Cj`l\u0083nvj§âßxùõ`k\u0088\u007Drÿëß\u0013¶ß©\u000Eýß\u0019¿¿|ï\u008F\u0092ÐÝÆ©\u0080îå@_lfc\u008Aµû", "\u009B\u0017ÓÎNþ")}");
                // The four options are offered in the order exclude, default, single instance, all
                // instances.
                var choice = ___x____xxx_x_xxxxx__x__._xx__x__x__xxxxxx___xxx(
                    _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                        $"{_xx_x_x_xxxxx____xx__xx("¤Û©³Øì¶Å®­»¤\u008Còce\u007Fm~tDJKib+!$\u0018\u0017\u0001\r\u0003.", "9V¬-zâRw/T3")}"),
                    _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                        $"{_xx_x_x_xxxxx____xx__xx("\u00d9é»ü³®Ë§Ëê¤\u008C¨îÎÕØÙºîù¬\u007F¾\u008E¢Ó´°¤±¸G)<'\u001B\u0012\u0019\u0015\u0012\u0004ÔçÜèÞ\u00adË¦¼¸µ¿", "Ï«@WÞÊ-\u0018Å")}"),
                    new[] { optionExclude, optionDefault, optionSingleInstance, optionAllInstances });
                // A null choice, such as a dismissed prompt, is handled the same way as choosing
                // exclude.
                if (choice == optionExclude || choice == null)
                {
                    includeRecurring = false; //we are excempting meetings and all their instances
                }
                else if (choice == optionAllInstances)
                {
                    mode = __xxxx_x______x_x__xx_xx.__xxxx____x_xxxx_x_xx__._____x_xx_xxxx_x__x_xxxx; //we are excempting all instances of this meeting
                }
                else if (choice == optionSingleInstance)
                {
                    mode = __xxxx_x______x_x__xx_xx.__xxxx____x_xxxx_x_xx__.__xx__x_xx__x_x_x_x__xx; //we are excempting one instances of this meeting
                }
            }

            var selectedEvents = new List<__xxxx_x______x_x__xx_xx._x__xxx____xx_xxx_x_x___>();

            if (includeRecurring)
            {

                // Keeps each non-series event, plus the earliest-starting instance of each series.
                // For example, A (series S, 9:00), B (series S, 10:00) and C (no series) keep A
                // and C, so the count is 2.
                if (mode == __xxxx_x______x_x__xx_xx.__xxxx____x_xxxx_x_xx__.__xx__x_xx__x_x_x_x__xx)
                {


                    foreach (var x in events)
                    {
                        if (x.RecurringEventId != null)
                        {
                            // An instance is dropped only when another event with a different Id
                            // in the same series starts strictly earlier.
                            if (
                                !events.Any(_ =>
                                    _.Id != x.Id && _.RecurringEventId == x.RecurringEventId &&
                                    _.LocalStartDateTime < x.LocalStartDateTime))
                            {
                                selectedEvents.Add(x);
                            }
                        }
                        else
                        {
                            selectedEvents.Add(x);
                        }
                    }

                    count = selectedEvents.Count;
                }
                else if (mode == __xxxx_x______x_x__xx_xx.__xxxx____x_xxxx_x_xx__._____x_xx_xxxx_x__x_xxxx)
                {
                    // Keeps the first instance of each series in list order, plus every event with
                    // no series id.
                    foreach (var x in events)
                    {
                        if (x.RecurringEventId != null)
                        {
                            if (
                                !selectedEvents.Any(_ =>
                                    _.RecurringEventId == x.RecurringEventId))
                            {
                                selectedEvents.Add(x);
                            }
                        }
                        else
                        {
                            selectedEvents.Add(x);
                        }
                    }

                    count = selectedEvents.Count;
                }
                else
                {
                    // Default mode processes every event but counts each recurring series once.
                    // For example, two HasRecurrence events sharing a series id plus one plain
                    // event give 1 + 1 = 2.
                    selectedEvents = events;
                    var recurringSeries = new List<__xxxx_x______x_x__xx_xx._x__xxx____xx_xxx_x_x___>();

                    foreach (var x in selectedEvents)
                    {
                        if (x.HasRecurrence)
                        {
                            // Series here are grouped by RecurringEventId among events flagged
                            // HasRecurrence, not by whether a series id is set.
                            if (!recurringSeries.Any(_ =>
                                    _.RecurringEventId == x.RecurringEventId))
                            {
                                recurringSeries.Add(x);
                            }
                        }
                    }

                    count = selectedEvents.Where(_ => !_.HasRecurrence).ToList().Count +
                        recurringSeries.Count;
                }
            }
            else
            {
                // When recurring meetings are excluded, only events without HasRecurrence are kept
                // and counted.
                selectedEvents = events.Where(_ => !_.HasRecurrence).ToList();
                count = selectedEvents.Count;
            }


            foreach (var x in selectedEvents)
            {
                if (x is null)
                {
                    continue;
                }

                // Virtual events are addressed by their series id and start time; the others are
                // addressed by their own Id with a default time.
                if (x.IsVirtual)
                {
                    _xx__xx_x_xxxx____xx__x(session, x.RecurringEventId.Value, x.LocalStartDateTime,
                        __xxxx_x______x_x__xx_xx.____x__x___x______xxxx_x.__x_x___xx___xxxxxxxxxx, mode);
                }
                else
                {
                    _xx__xx_x_xxxx____xx__x(session, x.Id, default,
                        __xxxx_x______x_x__xx_xx.____x__x___x______xxxx_x.__x_x___xx___xxxxxxxxxx, mode);
                }

                // Percent is taken from the event's position before it is counted as done. With 4
                // events the reported values are 0, 25, 50 and 75.
                var percent = (selectedEvents.IndexOf(x) / (float)selectedEvents.Count) * 100;
                if (progress != null)
                {
                    progress((int)percent);
                }
            }

            // The count reflects the selection rule above and does not include any events skipped
            // as null in the loop.
            result.Item = count;
            return result;
        }
    }
}
