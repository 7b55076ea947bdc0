/*
 * Deletes a list of calendar-style events and returns, in the response's Item, a count of what was
 * deleted, reporting percentage progress along the way. When any event is a recurring instance,
 * the user picks one of three recurring choices or cancels, and that choice sets both a recurrence
 * mode and which events make up the deletion list. Each entry in that list is then passed to
 * ____x_x_xx_xxxx_xxx_xx_ with the session, either by series id and start time or by its own Id,
 * together with the chosen mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
    public partial class __xxxx_x_x_xx_x_xx_x___
    {
        public WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicGenericResponse<int> DeleteEvents(__xx____xxx___x_x__x_x_ session, List<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx> events, Action<int> progress)
        {
            WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicGenericResponse<int> result = new WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicGenericResponse<int>();
            var count = 0;
            var proceed = true;
            session._xx__x_xxx__xxx__x___x_x(___x___x____xxx_xxxxx__x("\u0096¤µ·ñ¢\u0088\u0098\u009EwoRysCCPZ0\u000C&20\u0011\u001F", ")À\u0097B¢C\u001E"), Array.Empty<string>());
            // Default mode, kept when no event is a recurring instance and also when the user
            // cancels; it is then passed unchanged to every deletion call.
            WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__xx______x_x__xx_x recurringDeletionMode = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__xx______x_x__xx_x._x__x_____x__xx_x______;
            if (events.Any((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx other) =>
{
    return other.IsRecurringInstance;
}
))
            {
                var onlyThisChoice = _x___xx__x_____x__xxxxxx.GetText(___x___x____xxx_xxxxx__x("!\u0015îïýññÃ\u0083÷Ó£§·²\u0091\u008B\u0080\u008A®j`cRh@BGj-==71", "½þ£\u0015µ"), 0, false);
                var followingChoice = _x___xx__x_____x__xxxxxx.GetText(___x___x____xxx_xxxxx__x("þØÕÚª¤º¾Ìª\u0098\u0096\u0090ahUwNo_[R*;:4\u0006-\u0019\u0013\u0013ðø", "\u009B\u00018Õ¹"), 0, false);
                var allChoice = _x___xx__x_____x__xxxxxx.GetText(___x___x____xxx_xxxxx__x("ûßÐ¡§»·\u0085É\u00AD\u009D\u009DjlwXLKz]Y\u0006<46+\u0015", ""), 0, false);
                var cancelChoice = _x___xx__x_____x__xxxxxx.GetText(___x___x____xxx_xxxxx__x("", ""), 0, false);
                // Cancel is listed first among the four choices. The answer is matched against
                // each choice text by string equality, so a null answer counts as cancel.
                var selectedChoice = _xx_xx_x__xx__xx____x_.__xxxx__x_xx__xx__(_x___xx__x_____x__xxxxxx.GetText(___x___x____xxx_xxxxx__x("|F[X(\"<<N5\u000B\u0016\tñøøöøãÛÑÕ¶", ""), 0, false), _x___xx__x_____x__xxxxxx.GetText(___x___x____xxx_xxxxx__x("ï«¤µ»·\u008B\u0089Ý¾geucwKK~O-<&&1\u00019\u0017\u001AõõüüòÄãßËË§£·¾\u0091", "\u0010ùûµý\u00ADè"), 0, false), new string[]
                {
                    cancelChoice,
                    onlyThisChoice,
                    followingChoice,
                    allChoice
                });
                if (selectedChoice == cancelChoice || selectedChoice == null)
                {
                    proceed = false;
                }
                else if (selectedChoice == allChoice)
                {
                    recurringDeletionMode = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__xx______x_x__xx_x.____xx___xxxxxx_x__x___x;
                }
                else if (selectedChoice == followingChoice)
                {
                    recurringDeletionMode = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__xx______x_x__xx_x._xxx__xx__x_x__xx___xxx;
                }
            }
            // A fresh list is filled only by the two recurring branches below. The default branch
            // and the cancel branch replace it with another list.
            List<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx> eventsToDelete = new List<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx>();
            if (proceed)
            {
                if (recurringDeletionMode == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__xx______x_x__xx_x._xxx__xx__x_x__xx___xxx)
                {
                    // Keeps each non-series event, and from each series only the instance with the
                    // earliest LocalStartDateTime. For example, A (series 5, 10:00) and B (series
                    // 5, 09:00) give just B. Instances that tie for the earliest time are all
                    // kept.
                    foreach (var item in events)
                    {
                        if (item.RecurringEventId.HasValue)
                        {
                            if (!events.Any((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx other) =>
{
    if (other.Id != item.Id)
    {
        var otherSeriesId = other.RecurringEventId;
        var itemSeriesId = item.RecurringEventId;
        // True only when both series ids are set and equal. The branch that allows two null ids
        // cannot apply here, because item is known to have one.
        if ((otherSeriesId.HasValue == itemSeriesId.HasValue) ? ((!otherSeriesId.HasValue) || (otherSeriesId.GetValueOrDefault() == itemSeriesId.GetValueOrDefault())) : false)
        {
            return other.LocalStartDateTime < item.LocalStartDateTime;
        }
    }
    return false;
}
))
                            {
                                eventsToDelete.Add(item);
                            }
                            continue;
                        }
                        eventsToDelete.Add(item);
                    }
                    count = eventsToDelete.Count;
                }
                else if (recurringDeletionMode == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__xx______x_x__xx_x.____xx___xxxxxx_x__x___x)
                {
                    // Keeps each non-series event and the first instance of each series in list
                    // order, so later instances of a series that is already listed are dropped.
                    foreach (var item in events)
                    {
                        if (item.RecurringEventId.HasValue)
                        {
                            if (!eventsToDelete.Any((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx other) =>
{
    var otherSeriesId = other.RecurringEventId;
    var itemSeriesId = item.RecurringEventId;
    if (otherSeriesId.HasValue != itemSeriesId.HasValue)
    {
        return false;
    }
    if (!otherSeriesId.HasValue)
    {
        return true;
    }
    return otherSeriesId.GetValueOrDefault() == itemSeriesId.GetValueOrDefault();
}
))
                            {
                                eventsToDelete.Add(item);
                            }
                            continue;
                        }
                        eventsToDelete.Add(item);
                    }
                    count = eventsToDelete.Count;
                }
                else
                {
                    // Every event is deleted, and this is the same list object as events. The
                    // count, however, treats each series as one: for example, two one-off events
                    // plus three instances of series 7 give 2 + 1 = 3.
                    eventsToDelete = events;
                    var seriesEvents = new List<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx>();
                    foreach (var item in eventsToDelete)
                    {
                        // Deduplication is by RecurringEventId. A recurring item with no id blocks
                        // later recurring items that also have no id.
                        if (item.HasRecurrence && !seriesEvents.Any((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx other) =>
{
    var otherSeriesId = other.RecurringEventId;
    var itemSeriesId = item.RecurringEventId;
    if (otherSeriesId.HasValue != itemSeriesId.HasValue)
    {
        return false;
    }
    if (!otherSeriesId.HasValue)
    {
        return true;
    }
    return otherSeriesId.GetValueOrDefault() == itemSeriesId.GetValueOrDefault();
}
))
                        {
                            seriesEvents.Add(item);
                        }
                    }
                    count = eventsToDelete.Where((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx other) =>
{
    return !other.HasRecurrence;
}
).ToList().Count + seriesEvents.Count;
                }
            }
            else
            {
                // On cancel, only events without recurrence are deleted, and only they are
                // counted.
                eventsToDelete = events.Where((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx other) =>
{
    return !other.HasRecurrence;
}
).ToList();
                count = eventsToDelete.Count;
            }
            var enumerator = eventsToDelete.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    var item = enumerator.Current;
                    if (item != null)
                    {
                        // A virtual item is deleted through its series id and start time, so it
                        // must carry a RecurringEventId. Otherwise .Value throws.
                        if (item.IsVirtual)
                        {
                            ____x_x_xx_xxxx_xxx_xx_(session, item.RecurringEventId.Value, item.LocalStartDateTime, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___x____xx__xxx__x__x_.____x____xxx_x____xx__, recurringDeletionMode);
                        }
                        else
                        {
                            ____x_x_xx_xxxx_xxx_xx_(session, item.Id, null, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___x____xx__xxx__x__x_.____x____xxx_x____xx__, recurringDeletionMode);
                        }
                        // Progress is computed after each deletion from the item's first index, so
                        // it runs 0, 25, 50, 75 for four items and never reaches 100. Duplicate
                        // items repeat the percentage of their first position.
                        var percent = (float)eventsToDelete.IndexOf(item) / (float)eventsToDelete.Count * 100f;
                        if (progress != null)
                        {
                            progress((int)percent);
                        }
                    }
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            // Item holds the count worked out above, not the number of deletion calls made. The
            // two differ in the default branch whenever a series has several instances.
            result.Item = count;
            return result;
        }
    }
}
