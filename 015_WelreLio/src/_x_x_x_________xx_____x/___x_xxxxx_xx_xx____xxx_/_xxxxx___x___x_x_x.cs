/*
 * Command registered as "Timeline.DetachEvent", the counterpart of the attach commands. It is
 * available only where they are not: either the event has a source, or the open dialog's flag is
 * set. Its display text names the current source, found through the dialog or by the entry's
 * SourceId and SourceType. Running it clears the dialog's source, hands the dialog the event's
 * summary, and writes the entry back for all occurrences.
 */
using System;
using WelreLio.__xxxx_____xx_x__x_x_x_x_;
using WelreLio.__x__x_xx____x______x_x_;
using Xwt;
using WelreLio.___xx_xxxx__x_x___xx.___x__x___xx.__xxxx_____;
using WelreLio.__xxx_xx_x_xxxxxxxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Timeline.DetachEvent")]
    public class _xxxxx___x___x_x_x : _xx_x____xxx_x_xx___x_xx
    {
        /// <summary>
        /// With no calendar entry it needs an open dialog whose flag is true; otherwise the entry
        /// must already have a SourceId.
        /// </summary>
        public override bool _x_xx__x_______xx_xxxx(___x_x_x__x____x__xxxx__ context)
        {
            if (_xxxxx_xxx__xx__x.HasValue && _x__xx__x__xx_x_x____x_._xxxx__x_xxx_x__x__x__x_)
            {
                var calendarData = _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x;
                var calendarEvent = calendarData._xx__xx_xx_xxxxx__xxxxxx(_xxxxx_xxx__xx__x.Value).CalendarEvent;
                if (calendarEvent == null)
                {
                    var eventDialog = ______xx_x_x___________;
                    return (null != eventDialog) && eventDialog._xxxx_x_x_x_x_x___xx_;
                }
                return calendarEvent.SourceId.HasValue;
            }
            return false;
        }

        public override bool __x__xxx_xx__xxx_x__x_x => false;

        public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context) => _x__xx__x__xx_x_x____x_.___xx__x___x___xxx_xxx_;

        public override string _xxx____xx___x_xx_xxxx_x(___x_x_x__x____x__xxxx__ context)
        {
            // Stays null when no id is set, no dialog is open, or the source type is neither
            // Thought nor ActionItem, so the template then gets a null argument.
            string text = null;
            if (_xxxxx_xxx__xx__x.HasValue)
            {
                var calendarEvent = _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._xx__xx_xx_xxxxx__xxxxxx(_xxxxx_xxx__xx__x.Value).CalendarEvent;
                if (calendarEvent == null)
                {
                    var eventDialog = ______xx_x_x___________;
                    // Without a calendar entry the name comes from the item the dialog reports.
                    if (null != eventDialog) text = _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._xx______x___xx___x__x_(eventDialog._xxxxxx_xx_xxx__xx_x____()).Item;
                }
                else if (calendarEvent.SourceId.HasValue)
                {
                    // Both branches build the same lookup key apart from the item kind, search it
                    // with BrainOrNetworkSearchScope, and keep only its Item.
                    if (calendarEvent.SourceType == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x__xxx____xx_xxx_x_x___._x___xx__xx_xxx__xx.Thought)
                    {
                        text = _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._xx______x___xx___x__x_(new WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxx_xx_x_x_xxxxxxx___(calendarEvent.SourceId.Value, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Thought, WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x.______x_x__xxxx_xx__x__x.BrainOrNetworkSearchScope)).Item;
                    }
                    else if (calendarEvent.SourceType == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x__xxx____xx_xxx_x_x___._x___xx__xx_xxx__xx.ActionItem)
                    {
                        text = _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._xx______x___xx___x__x_(new WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxx_xx_x_x_xxxxxxx___(calendarEvent.SourceId.Value, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.ActionItem, WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x.______x_x__xxxx_xx__x__x.BrainOrNetworkSearchScope)).Item;
                    }
                }
            }
            return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("Af}z\u007FKH\u001D", "üÚXÑè\u0097 dÔ|Q") + _x___x_xx_xxxxx_x_xxx, new string[]{text});
        }

        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
        {
            var calendarData = _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x;
            var calendarEvent = calendarData._xx__xx_xx_xxxxx__xxxxxx(_xxxxx_xxx__xx__x.Value).CalendarEvent;
            // Null when the event has no calendar entry; the dialog still receives it.
            string summary = null;
            if (calendarEvent != null)
            {
                // A summary that is empty or only whitespace is replaced by a localized fallback
                // text.
                if (calendarEvent.Summary.Trim().Length == 0)
                {
                    summary = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString(" \u0012ïìüþðÀ\u0082æÔ¯©¢³¹¡\u009D\u0097\u0097u", "8\u001Fd¸zM\u0018¶MTè"), 0, false);
                }
                else
                {
                    summary = calendarEvent.Summary;
                }
            }
            var manageCalendarDialog = ______xx_x_x___________;
            if (manageCalendarDialog != null)
            {
                // The dialog first gets a null id with source type None, then the summary, in that
                // order.
                manageCalendarDialog.___x_x_x_xx__x___x__x_(default(Guid?), WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x__xxx____xx_xxx_x_x___._x___xx__xx_xxx__xx.None);
                manageCalendarDialog._x__x__xx_x_xx_____xxxx(summary);
            }
            if (calendarEvent != null)
            {
                // Written back for all occurrences without asking, unlike the delete command,
                // which prompts for recurring instances.
                _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._x_xxx_x___x__xxxxx____x(calendarEvent, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.____x__x___x______xxxx_x.____xxxxxx__x__x______, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx____x_xxxx_x_xx__.AllOccurrences);
            }
        }

        /// <summary>
        /// Masks step by 7 from the seed modulo 255: a seed of 300 gives 45, 52, 59 for the first
        /// three chars.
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
