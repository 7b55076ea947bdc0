/*
 * Runs one per-event operation over a list of events and returns a count. When any event is a
 * recurring instance, the user picks one of four localized options. Skipping keeps only events
 * without a recurrence, and the other three options set the scope passed to each call and decide
 * which instances are kept. Each kept event is then passed to __xxx__x______xxxxx____x: virtual
 * instances by series id and start time, the rest by their own id. A percentage is reported after
 * each call.
 */
namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx;

    public partial class _x_xxxxxx______xx_x____x
    {
        /// <summary>
        /// The returned wrapper's Item holds the count worked out below, which is not always the
        /// number of calls made; progressCallback may be null.
        /// </summary>
        public _xx_x_xxxx__xx_____x___<int> _x_xxx_xx_____xxxx__x_x(
            _x_xxx_xxxxxx__x_x_xxx session,
            List<_xxx___xx_xxx__xxxx_._xxxxx___xxx_x_xx___x__x> events,
            Action<int> progressCallback)
        {
            var result = new _xx_x_xxxx__xx_____x___<int>();
            var count = 0;
            // Cleared only when the user skips or dismisses the prompt, which limits the work to
            // events without a recurrence.
            var processRecurring = true;

            session.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("\u008D±\u0082\u0082Ú¿fftlzeLX^,-1%\u001B\u0013\t\u001D\u000Eò", ""));
            // Default scope, kept when no prompt is shown or the first option is chosen.
            var scope = _xxx___xx_xxx__xxxx_.____x_x_x_xxxx_x_xx__xxx.__x____xx_x____x_x_xx_x;
            List<_xxx___xx_xxx__xxxx_._xxxxx___xxx_x_xx___x__x> selectedEvents;
            if (events.Any(
                    other => other.IsRecurringInstance))
            {
                var firstChoice = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(___xxx__x___x__xx_x_x("¨°perQPGóáÉÜ´_700<*'\f", "F6´\u009CYÛ\u008E"));
                var secondChoice = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(___xxx__x___x__xx_x_x("|¶ù¢ê«Ù·£\u0099Ûæ§£ª\u0004wv_NSKTÖäì±ô", "Ûó;U%¥"));
                var thirdChoice = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(___xxx__x___x__xx_x_x("Ã÷ÈÉßÓ¯\u00ADá\u0095µ\u0085\u0085\u0095\u009C@dcBuAnD\\.3=", "¡qi\u001B`´E%¡"));
                var skipChoice = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(___xxx__x___x__xx_x_x("CwHI_S/-a\u00182\n\u000E", "\u0082QÖlgß4)É\u001As"));
                var choice = _x___x_xx____xxxxx___xxx._x__x___x_xx_xxx__x__x_(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(___xxx__x___x__xx_x_x("¸\u009A\u0097geyy{\u000B~VY4:=?3\u0003.\u0004\u001Cîó", "íé|\u0098ð¯`\u0016²\u009FÆA7¡º")),
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(___xxx__x___x__xx_x_x("m)*+95\r\u000F_<\u001AêèàòÌÎýÂÒ±¥£¶\u0084º\u008A\u0095\u0088w~ztFaAEI%%1<\u0013", "Ï\u0098%«µ©p")),
                    new[] {skipChoice, firstChoice, secondChoice, thirdChoice});

                // A null answer counts as skip, and the first option falls through, leaving the
                // default scope.
                if (choice == skipChoice || choice == null)
                    processRecurring = false;
                else if (choice == thirdChoice)
                    scope = _xxx___xx_xxx__xxxx_.____x_x_x_xxxx_x_xx__xxx._xx____xx_x_x__xx_x__x_;
                else if (choice == secondChoice)
                    scope = _xxx___xx_xxx__xxxx_.____x_x_x_xxxx_x_xx__xxx._xxxxx___xxx_xxx_xxx_x_x;
            }

            selectedEvents = new List<_xxx___xx_xxx__xxxx_._xxxxx___xxx_x_xx___x__x>();
            if (processRecurring)
            {
                if (scope == _xxx___xx_xxx__xxxx_.____x_x_x_xxxx_x_xx__xxx._xxxxx___xxx_xxx_xxx_x_x)
                {
                    // Keeps, for each series, every instance that has no strictly earlier start in
                    // the list, so two instances tied at the earliest time are both kept; events
                    // without a series id are always kept.
                    foreach (var evt in events)
                        if (evt.RecurringEventId != null)
                        {
                            // For recurring events, only the earliest instance of each series
                            if (!events.Any(
                                    other => other.Id != evt.Id &&
                                             other.RecurringEventId == evt.RecurringEventId &&
                                             other.LocalStartDateTime < evt.LocalStartDateTime))
                                selectedEvents.Add(evt);
                        }
                        else
                        {
                            selectedEvents.Add(evt);
                        }

                    count = selectedEvents.Count;
                }
                else if (scope == _xxx___xx_xxx__xxxx_.____x_x_x_xxxx_x_xx__xxx._xx____xx_x_x__xx_x__x_)
                {
                    // Unlike the branch above, this keeps the first instance of each series in
                    // list order, not the earliest by start time.
                    foreach (var evt in events)
                        if (evt.RecurringEventId != null)
                        {
                            if (!selectedEvents.Any(other =>
                                    other.RecurringEventId == evt.RecurringEventId))
                                // Series not already present
                                selectedEvents.Add(evt);
                        }
                        else
                        {
                            selectedEvents.Add(evt);
                        }

                    count = selectedEvents.Count;
                }
                else
                {
                    // The default scope processes every event but counts each series once.
                    selectedEvents = events;
                    var seriesEvents = new List<_xxx___xx_xxx__xxxx_._xxxxx___xxx_x_xx___x__x>();
                    foreach (var evt in selectedEvents)
                    {
                        if (evt.HasRecurrence && !seriesEvents.Any(
                                other => other.RecurringEventId ==
                                         evt.RecurringEventId))
                            seriesEvents.Add(evt);
                    }

                    // For example, two single events plus three instances of one series give a
                    // count of 3 while five calls are made; series are keyed by RecurringEventId,
                    // so recurring events whose id is null collapse into one.
                    count = selectedEvents.Where(other => !other.HasRecurrence)
                        .ToList().Count + seriesEvents.Count;
                }
            }
            else
            {
                // Without recurring processing, any event flagged HasRecurrence is dropped,
                // whatever its instance flag.
                selectedEvents = events.Where(other =>
                    !other.HasRecurrence).ToList();
                count = selectedEvents.Count;
            }

            foreach (var item in selectedEvents)
            {
                // Null entries get no call and no progress report.
                if (item == null) continue;
                // Virtual instances are addressed by series id and start time, and the cast to
                // Guid needs a non-null RecurringEventId.
                if (item.IsVirtual)
                    __xxx__x______xxxxx____x(session, (Guid) item.RecurringEventId, item.LocalStartDateTime,
                        _xxx___xx_xxx__xxxx_.__xx_x_____x_xx_x___x__._xxxxxxxxx_x____x_x_x__x, scope);
                else
                    __xxx__x______xxxxx____x(session, item.Id,
                        null, _xxx___xx_xxx__xxxx_.__xx_x_____x_xx_x___x__._xxxxxxxxx_x____x_x_x__x,
                        scope);
                // Uses the item's first index in the list, so four items report 0, 25, 50 and 75,
                // and the last report stays below 100.
                var progress = selectedEvents.IndexOf(item) / (float) selectedEvents.Count * 100;
                if (progressCallback != null)
                    progressCallback((int) progress);
            }

            result.Item = count;
            return result;
        }
    }
}
