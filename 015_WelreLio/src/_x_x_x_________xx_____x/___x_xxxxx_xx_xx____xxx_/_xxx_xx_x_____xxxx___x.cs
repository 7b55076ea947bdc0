/*
 * Command registered as "Timeline.DeleteEvent". The availability check requires the selected id to
 * have a calendar entry. Running it looks up that entry, asks how much of a recurring series to
 * remove, and deletes through the concrete calendar type with the chosen scope. Afterwards it
 * calls a method on a timeline sub-object and clears that sub-object's selected id. Non-recurring
 * entries are removed without a prompt.
 */
using System;
using WelreLio.__x_xxx_xx_x_xxxxxxxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Timeline.DeleteEvent")]
    public class _xxx_xx_x_____xxxx___x : _xx_x____xxx_x_xx___x_xx
    {
        /// <summary>
        /// Holds the entry found by the last run; it is overwritten on every call and is null when
        /// the id had no calendar entry.
        /// </summary>
        private WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x__xxx____xx_xxx_x_x___ currentEvent;

        /// <summary>
        /// Enabled only for an id whose lookup yields a calendar entry.
        /// </summary>
        public override bool _x_xx__x_______xx_xxxx(___x_x_x__x____x__xxxx__ context)
        {
            if (_xxxxx_xxx__xx__x.HasValue)
            {
                return _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._xx__xx_xx_xxxxx__xxxxxx(_xxxxx_xxx__xx__x.Value).CalendarEvent != null;
            }
            return false;
        }

        public override bool __x__xxx_xx__xxx_x__x_x => false;

        public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context) => _x__xx__x__xx_x_x____x_.___xx__x___x___xxx_xxx_;

        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
        {
            _____xx__x_xx_x_xx_xx___(_xxxxx_xxx__xx__x.Value, _x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx._xxxx_x________x______x);
        }

        public void _____xx__x_xx_x_xx_xx___(Guid eventId, __xxx_x___xxxxx_x_x___x_ timeline)
        {
            // An open dialog is called with false before the lookup, so this happens even when the
            // entry then turns out to be missing.
            var manageCalendarDialog = ______xx_x_x___________;
            if (______xx_x_x___________ != null)
            {
                manageCalendarDialog._____x_x_x__xx_xx___xx__(false);
            }
            currentEvent = _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._xx__xx_xx_xxxxx__xxxxxx(eventId).CalendarEvent;
            if (currentEvent == null)
            {
                return;
            }
            // Default scope, kept for non-recurring entries and for any answer that matches
            // neither of the first two labels.
            var deleteScope = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx____x_xxxx_x_xx__.AllOccurrences;
            if (currentEvent.IsRecurringInstance)
            {
                string thisOccurrence = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("í©ª«¹µ\u008D\u008Fß»hf`rylD]Ak.$'\u001E\u0014\u000C\u001E\u0003", "\n\"þ\u008E"), 0, false);
                string thisAndFutureOccurrences = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("®kdu{wKI\u001Dy))!18%\u0007\u001E?ïëâúëÊÄÖýÉ££\u00A0¨", "m_ËbÙÍg"), 0, false);
                string allOccurrences = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("", "¬\u001CÜÃ\u001D#"), 0, false);
                string cancel = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("ÛÕÓÚÚÒí\u0089°¶¼\u0083\u0081", "©É¯v\u0090A»L\u0084ø"), 0, false);
                // Buttons are offered in the order cancel, this occurrence, this and future, all.
                // The returned string is compared with the same labels by value, so if two labels
                // are equal the earlier check wins.
                string choice = __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__x__x__xxxxxx___xxx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("tNCPP*$4v\r\u0003\u000E\u0001\tðàþðÛÓÉÝÎ", "ÔøÓ~?}\u0006|´{óª"), 0, false), WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("Qe~\u007FMAAS\u0013\0.><\u0014\u000E\0\u0012.æéäêíÏÃÓò¬º¤¶°\u0086\u0089", "¿ßQ\u0014¹'\u00AD®n-ªÈdb÷þ·Ã\u000Eb"), 0, false), new string[]{cancel, thisOccurrence, thisAndFutureOccurrences, allOccurrences});
                // A null answer ends the run just like cancel, with nothing deleted.
                if (choice == cancel || choice == null)
                {
                    return;
                }
                if (choice == thisOccurrence)
                {
                    deleteScope = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx____x_xxxx_x_xx__.ThisOccurrence;
                }
                else if (choice == thisAndFutureOccurrences)
                {
                    deleteScope = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx____x_xxxx_x_xx__.ThisAndFutureOccurrences;
                }
            }
            ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x)._x_xxx_x___x__xxxxx____x(currentEvent, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.____x__x___x______xxxx_x.__x_x___xx___xxxxxxxxxx, deleteScope);
            // After the deletion a method on the timeline sub-object runs, and then its nullable
            // Guid is reset to null.
            timeline.__x_xxxx_x__x_xxxx__xx_._xx__x____xx_x____xx__xx();
            timeline.__x_xxxx_x__x_xxxx__xx_._x__xx__xxx_x_x_x___xxx_ = default(Guid?);
        }

        /// <summary>
        /// XORing twice with the same masks returns the input. A key shorter than four chars throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
