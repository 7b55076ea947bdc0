/*
 * Picks which of the given events to process and passes each one to __xxxx_x_xx_x__x____x_x with a
 * mode, reporting progress as it goes. When any item is a recurring instance, a choice among four
 * option texts sets both mode and proceed, and those two decide how eventsToProcess is built and
 * how count is computed. Cancelling still processes the events that have no recurrence. The
 * returned Item holds count, which in the default mode counts each series once, whatever number of
 * items is actually processed.
 */
using System.Linq;

namespace WelreLio._x_xxx__xx_xxx___
{
    public partial class ___xx_x_x_x_x_xxxxxx__x_
    {
        /// <summary>
        /// Processes the events against the database.
        /// </summary>
        public ServiceResults._x_xxx_x_x__xxx_x_xx____<int> _xx__xx__xxxxxx__x______(
            ___x_____x_xxxx__xxxxxxx database,
            System.Collections.Generic.List<
            _xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x>
            events,
            System.Action<int> progress)
        {
            // Item is left unset until the end of the method.
            var result = new ServiceResults._x_xxx_x_x__xxx_x_xx____<int> { };
            var count = 0;
            var proceed = true;

            // This call runs on every entry, before any choice is requested or any filtering is
            // done.
            database._x_____xxxxxx_x___xxx___(
                ___x_xx_x___x_x___xx_xx_("åÙÚªâ\u0097¿\u008D\u008D\u009B\u0093¾d`vtEI]sK!%&*", "Ïï¹7\u000F\u0016`÷õ;#Ô"),
                System.Array.Empty<string>());

            // This is the starting mode, and it is kept when the default option is chosen or the
            // choice is cancelled.
            var mode = _xxx_x_x_xxx_xxxxxxxx_x_._xxxxxxx_xxxxx_x__xxxx__.
                                        _xx_________xx_x____;

            System.Collections.Generic.List<_xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x> eventsToProcess;

            // A choice is only requested when at least one item is a recurring instance. Otherwise
            // mode keeps its starting value and proceed stays true.
            if (events.Any(
                    item => item.IsRecurringInstance))
            {
                var defaultOption = _xx___x_xx__x__xx_xxxxx_.
                    GetText(
                    ___x_xx_x___x_x___xx_xx_("[\u007FpAG[W%i\r==\r\r\u00147\u0011êôÀóËÚõÁÛ«¸\u0083¶\u0094\u009A\u008E\u009A", "ËW\u0099R\u009D"),
                    0, false);

                var earliestOption = _xx___x_xx__x__xx_xxxxx_.
                    GetText(
                    ___x_xx_x___x_x___xx_xx_("ÓÒÒÏÍÀÆÜèÐÜêÙÎÜÏÒöÛéìâßÖİäáãóÜÏÒÜøÛ¨¯«±ÑÔ", "plÐ\u001B\u009C¢Ð"),
                    0, false);

                var firstOption = _xx___x_xx__x__xx_xxxxx_.
                    GetText(
                    ___x_xx_x___x_x___xx_xx_("øÚ×¤¤¦¸¸Ê¨\u009A\u0098oojWqH\u007FZ\\\u00051+;(\u0010", "Ã\u0086hùï¾\u0089õ"),
                    0, false);

                var cancelOption = _xx___x_xx__x__xx_xxxxx_.
                    GetText(
                    ___x_xx_x___x_x___xx_xx_("\u0088½­Ø¹­Ò¯Û§´§ÌßÖİäáãñÙãÒÓÔ", "\u0008À#Ú\u0098ç"),
                    0, false);


                // The returned choice is compared by string equality against the four option
                // texts, so they must all be distinct for each branch to be reachable.
                var choice =
                    _x_x_xxx_xxx_____x_x____._xxxxx__xx_xxx___xxx__(
                    _xx___x_xx__x__xx_xxxxx_.GetText(
                    ___x_xx_x___x_x___xx_xx_("öÑÇĞÎÊÔÙŞÅÆãİßäáéòúÛİñîüŞŞã", ""),
                    0, false),
                    _xx___x_xx__x__xx_xxxxx_.GetText(
                    ___x_xx_x___x_x___xx_xx_("\u0092¤¹¾\u008E\u0080\u009E\u0092ÐBhx~V@^Ps0 '3\u0011\u0004\n$\u0018çþàëÉÉÉüÒ°¾°¶¼\u0083\u009E", "\u007FGÎ1\n\"\u0002¨ð"),
                    0, false), new[]
                    { cancelOption, defaultOption, earliestOption, firstOption });

                // A null choice is treated the same as cancel.
                if (choice == cancelOption ||
                   choice == null)
                {
                    proceed = false;
                }
                else if (choice == firstOption)
                {
                    mode = _xxx_x_x_xxx_xxxxxxxx_x_._xxxxxxx_xxxxx_x__xxxx__.
                                           __x_xx_x______x____xx__x;
                }
                else if (choice == earliestOption)
                {
                    mode = _xxx_x_x_xxx_xxxxxxxx_x_._xxxxxxx_xxxxx_x__xxxx__.
                           ____xxxxx__xx_xxxx_x__xx;
                }
            }

            eventsToProcess = new System.Collections.Generic.List<_xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x>();
            if (proceed)
            {
                if (mode == _xxx_x_x_xxx_xxxxxxxx_x_._xxxxxxx_xxxxx_x__xxxx__.____xxxxx__xx_xxxx_x__xx)
                {
                    // Earliest mode keeps a series item only when no other item (with a different
                    // Id) in the same series starts earlier. For example, with series items at
                    // 9:00 and 10:00, only the 9:00 one is kept. Two items with the same earliest
                    // start are both kept.
                    foreach (var item in events)
                    {
                        if (item.RecurringEventId.HasValue)
                        {
                            if (!events.Any(other => other.Id != item.Id &&
                                    other.RecurringEventId == item.RecurringEventId &&
                                    other.LocalStartDateTime < item.LocalStartDateTime))
                                eventsToProcess.Add(item);
                        }
                        else
                            eventsToProcess.Add(item);
                    }
                    count = eventsToProcess.Count;
                }
                else if (mode == _xxx_x_x_xxx_xxxxxxxx_x_._xxxxxxx_xxxxx_x__xxxx__.__x_xx_x______x____xx__x)
                {
                    // Only eventsToProcess is searched here, so this keeps the first item of each
                    // series in list order, not the earliest by start time.
                    foreach (var item in events)
                    {
                        if (item.RecurringEventId.HasValue)
                        {
                            if (!eventsToProcess.Any(other => other.RecurringEventId == item.RecurringEventId))
                                eventsToProcess.Add(item);
                        }
                        else
                            eventsToProcess.Add(item);
                    }
                    count = eventsToProcess.Count;
                }
                else
                {
                    // Every item is processed, and eventsToProcess refers to the caller's list
                    // itself.
                    eventsToProcess = events;
                    var seriesEvents = new System.Collections.Generic.List<_xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x>();
                    foreach (var item in eventsToProcess)
                    {
                        if (item.HasRecurrence &&
                            !seriesEvents.Any(other => other.RecurringEventId == item.RecurringEventId))
                            seriesEvents.Add(item);
                    }
                    // For example, 3 items without recurrence plus 5 items spread over 2 series
                    // give 3 + 2 = 5.
                    count = eventsToProcess.Where(item => !item.HasRecurrence).ToList().Count + seriesEvents.Count;
                }
            }
            else
            {
                // When proceed is false, only items without recurrence remain, and mode keeps its
                // starting value.
                eventsToProcess = events.Where(item => !item.HasRecurrence).ToList();
                count = eventsToProcess.Count;
            }

            foreach (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x item in eventsToProcess)
            {

                if (item == null) continue;

                // Virtual items are passed by series id and start time; other items are passed by
                // their own Id with a null time.
                if (item.IsVirtual)
                    __xxxx_x_xx_x__x____x_x(
                        database,
                        item.RecurringEventId.Value,
                        item.LocalStartDateTime,
                        _xxx_x_x_xxx_xxxxxxxx_x_.ProcessSearch._xx_x_xx_xx_____x___x___,
                            mode);
                else
                    __xxxx_x_xx_x__x____x_x(
                        database,
                        item.Id,
                        null,
                        _xxx_x_x_xxx_xxxxxxxx_x_.ProcessSearch._xx_x_xx_xx_____x___x___,
                            mode);

                // IndexOf gives the position before the item is processed, so 4 items report 0,
                // 25, 50 and 75, and 100 is never reported. Equal items report the index of the
                // first match.
                float percent = (eventsToProcess.IndexOf
                                                (item) / (float)
                                                eventsToProcess.Count) *
                                                100;
                progress?.Invoke((int)percent);
            }

            // count comes from the branch taken above, so it can differ from the number of items
            // actually passed on.
            result.Item = count;
            return result;
        }
    }
}
