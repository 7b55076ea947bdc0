/*
 * Applies one operation to each event in a list and returns how many items it counts as affected.
 * If any event is a recurring instance, the user chooses one of four options: skip recurring
 * items, use the default handling, take each series' earliest occurrence, or take the first one
 * listed. That choice sets both the target list and the mode passed on with every call. Each
 * target goes to __x____xx__x____x____x with either its series id and start time or its own id,
 * and the progress callback gets an integer percentage after each call.
 */
using WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx;
using static WelreLio.__xxxxx___x_x___xx__x._x_x_xxx_xxx_x____x_x._x_x__x______xxx___x_x;
using static WelreLio.__xxxxx___x_x___xx__x._x__x______xx__x__x.______x_x__xxxx_x_xx__;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using static WelreLio.__x__x_xx__xxxx________.__x___x___x_x_xx___x__;
using static WelreLio.__x__x_xx__xxxx________.__x_xxx___x_x_xxxxx__xx;
using static WelreLio.__xxxxx___x_x___xx__x._x__xxxxx_____________._x____x_x__xx_x_xx_x_x__;
namespace WelreLio._x_xx__xx_____xxx___x__x
{
    public partial class ____xxxxx_xx_xx___x_x_x_
    {
        /// <summary>
        /// Returns a wrapper whose Item is the count worked out in the branch taken below, which
        /// need not equal targets.Count. If progress is null, no progress is reported.
        /// </summary>
        public __x_xxx___x_x_xxxxx__xx<int> ____xxx__x__x_x___x_xxx_(__xxxxx__x_xxxx_____x___ session, System.Collections.Generic.List<____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x> events, System.Action<int> progress)
        {
            __x_xxx___x_x_xxxxx__xx<int> result = new __x_xxx___x_x_xxxxx__xx<int>();
            int count = 0;
            // Stays true unless the user picks the skip option or the prompt returns null. When no
            // event is a recurring instance, no prompt is shown and recurring items are kept.
            bool includeRecurring = true;
            // Runs before any prompt or processing, with a decoded string and an empty argument
            // array.
            session.__x___xxxx__x__xxxxxx_(__x_____x__xx_x__xx_xx("", "Ki\u0094\u0005´¼«¦¾ó"), System.Array.Empty<string>());
            // Initial mode, kept when no prompt is shown or when the user picks the default
            // option.
            _____xx_x___xxx_x_xx____ mode = ____xx__xxxx__x__x_xx_x._____xx_x___xxx_x_xx____.___xxxxx_xx____x_xx__x_x;
            System.Collections.Generic.List<______xxxxx_xxx__x___x_x> targets;
            // The prompt appears only if at least one event is a recurring instance. An empty list
            // skips it, and every branch then yields a count of zero.
            if (System.Linq.Enumerable.Any(events, delegate(______xxxxx_xxx__x___x_x other)
                {
                    return other.IsRecurringInstance;
                }))
            {
                string defaultOption = ______x_x__xxxx_x_xx__.GetText(__x_____x__xx_x__xx_xx("qE^_-!!3s'\u0003\u0013\u0017çâÁûðÚþÙÑÌ\u0083»±µ\u0096¹\u009C\u0082\u008Cga", "úòsÃÚe)×²\u008D²\u009D"), 0, false);
                string earliestOption = ______x_x__xxxx_x_xx__.GetText(__x_____x__xx_x__xx_xx("D~s@@ZT$f\u000C><\n\u000C\u00178ìëÈúðÏÅÆÑÑ¡\u0088¢¾\u008C\u009D\u0083", "\u0094\u0013*>|Êmc"), 0, false);
                string firstOption = ______x_x__xxxx_x_xx__.GetText(__x_____x__xx_x__xx_xx("ÌöËÈØÒ¬¬þ\u0094¶\u0084\u0082\u0094\u009FCe|Cv@iE_/<<", "Öù\u0087@0¶"), 0, false);
                string skipOption = ______x_x__xxxx_x_xx__.GetText(__x_____x__xx_x__xx_xx("", "°âõ\u0004±æÉ·­§¾"), 0, false);
                string choice = __xxxxx_x____xxxx__xxx__.___xx_x______x___x__x_x_(______x_x__xxxx_x_xx__.GetText(__x_____x__xx_x__xx_xx("\u0094®£°°\u008A\u0084\u0094ÖRbm`nQC__z0(:/", "\u008FÚÛÞBÁÍÐÈÀÊÙÙÓ×ãÚÆÍÜÄ´¨ÎºÀ§ÀÇÅÀÉÍïϬâÊìÜêã"), 0, false), ______x_x__xxxx_x_xx__.GetText(__x_____x__xx_x__xx_xx("\u008ER\u001Cw#\u000B»Ìì¹¢¾Áä¬¨\u00ADb", "ºªîÁ»\u0092Et´"), 0, false), new string[4]
                {
                    skipOption,
                    defaultOption,
                    earliestOption,
                    firstOption
                });
                // The returned string is matched by equality against the option texts. A null
                // return counts the same as choosing skip.
                if (((choice == skipOption) || (choice == null)))
                {
                    includeRecurring = false;
                }
                else
                {
                    // Any choice other than first or earliest, the default option included, leaves
                    // mode at its initial value.
                    if ((choice == firstOption))
                    {
                        mode = ____xx__xxxx__x__x_xx_x._____xx_x___xxx_x_xx____._x______xxx____xx_x;
                    }
                    else
                    {
                        if ((choice == earliestOption))
                        {
                            mode = ____xx__xxxx__x__x_xx_x._____xx_x___xxx_x_xx____.__x_____xx__x_xxx___x__x;
                        }
                    }
                }
            }
            targets = new System.Collections.Generic.List<______xxxxx_xxx__x___x_x>();
            if (includeRecurring)
            {
                // Earliest branch: a series member is kept only if no other event with a different
                // Id in the same series starts earlier. Ties on start time keep every tied member,
                // so a series with starts 10:00, 09:00 and 09:00 adds both 09:00 items. Events
                // without a series id are always added.
                if ((mode == ____xx__xxxx__x__x_xx_x._____xx_x___xxx_x_xx____.__x_____xx__x_xxx___x__x))
                {
                    System.Collections.Generic.List<______xxxxx_xxx__x___x_x>.Enumerator enumerator = events.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            ______xxxxx_xxx__x___x_x item = enumerator.Current;
                            if (item.RecurringEventId.HasValue)
                            {
                                if (!System.Linq.Enumerable.Any(events, delegate(______xxxxx_xxx__x___x_x other)
                                {
                                    if (((other.Id != item.Id) && (other.RecurringEventId == item.RecurringEventId)))
                                    {
                                        return other.LocalStartDateTime < item.LocalStartDateTime;
                                    }
                                    return false;
                                }))
                                {
                                    targets.Add(item);
                                }
                            }
                            else
                            {
                                targets.Add(item);
                            }
                        }
                    }
                    finally
                    {
                        enumerator.Dispose();
                    }

                    count = targets.Count;
                }
                else if ((mode == ____xx__xxxx__x__x_xx_x._____xx_x___xxx_x_xx____._x______xxx____xx_x))
                {
                    System.Collections.Generic.List<______xxxxx_xxx__x___x_x>.Enumerator enumerator = events.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            ______xxxxx_xxx__x___x_x item = enumerator.Current;
                            if (item.RecurringEventId.HasValue)
                            {
                                // First branch: keeps the first event of each series in list
                                // order, whatever its start time, because each later member finds
                                // a target already holding its series id.
                                if (!System.Linq.Enumerable.Any(targets, (______xxxxx_xxx__x___x_x other) => (other.RecurringEventId == item.RecurringEventId)))
                                {
                                    targets.Add(item);
                                }
                            }
                            else
                            {
                                targets.Add(item);
                            }
                        }
                    }
                    finally
                    {
                        enumerator.Dispose();
                    }

                    count = targets.Count;
                }
                else
                {
                    // Default branch: every event becomes a target, so each occurrence is
                    // processed, but the count below treats each series as a single item.
                    targets = events;
                    System.Collections.Generic.List<______xxxxx_xxx__x___x_x> seriesRepresentatives = new System.Collections.Generic.List<______xxxxx_xxx__x___x_x>();
                    System.Collections.Generic.List<______xxxxx_xxx__x___x_x>.Enumerator enumerator = targets.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            ______xxxxx_xxx__x___x_x item = enumerator.Current;
                            // Representatives are picked among items with HasRecurrence, one per
                            // distinct RecurringEventId value.
                            if (item.HasRecurrence && !System.Linq.Enumerable.Any(seriesRepresentatives, (______xxxxx_xxx__x___x_x other) => (other.RecurringEventId == item.RecurringEventId)))
                            {
                                seriesRepresentatives.Add(item);
                            }
                        }
                    }
                    finally
                    {
                        enumerator.Dispose();
                    }

                    // Example: two plain events plus three items of one recurring series give 2 +
                    // 1 = 3.
                    count = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(targets, (______xxxxx_xxx__x___x_x other) => !other.HasRecurrence)).Count + seriesRepresentatives.Count;
                }
            }
            else
            {
                // Skip branch drops every item with HasRecurrence and counts what remains.
                targets = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(events, (______xxxxx_xxx__x___x_x other) => !other.HasRecurrence));
                count = targets.Count;
            }
            foreach (______xxxxx_xxx__x___x_x target in targets)
            {
                if ((target != null))
                {
                    // Virtual items are addressed through their series id and local start, so
                    // RecurringEventId must hold a value here. Stored items pass their own Id and
                    // no date.
                    if (target.IsVirtual)
                    {
                        __x____xx__x____x____x(session, target.RecurringEventId.Value, new System.Nullable<System.DateTime>(target.LocalStartDateTime), __xxxxx_____x__x___xx_x_._x__x_xxxx___x__xx_x__x, mode);
                    }
                    else
                    {
                        __x____xx__x____x____x(session, target.Id, default(System.Nullable<System.DateTime>), __xxxxx_____x__x___xx_x_._x__x_xxxx___x__xx_x__x, mode);
                    }

                    // Computed after the call from the item's position as found by IndexOf. With
                    // four targets the reports are 0, 25, 50 and 75, so 100 is never sent from
                    // here.
                    float percent = ((float) targets.IndexOf(target) / (float) targets.Count) * 100f;
                    if ((progress != null))
                    {
                        progress((int) percent);
                    }
                }
            }

            // count was fixed before the loop and is not lowered for null targets that the loop
            // passes over.
            result.Item = count;
            return result;
        }
    }
}
