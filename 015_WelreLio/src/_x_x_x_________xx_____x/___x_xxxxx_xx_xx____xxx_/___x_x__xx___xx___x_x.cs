/*
 * Command registered as "Timeline.AttachEventToActionItem". Its availability check looks at the
 * selected event's calendar entry. Its display text fills a localized template with one item name.
 * Its run step passes the static object's Id and a second property of it to an inherited method.
 */
using Xwt;
using WelreLio.___xx_xxxx__x_x___xx.___x__x___xx.__xxxx_____;
using WelreLio.__x_xxx_x_x___xx___x_x__;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Timeline.AttachEventToActionItem")]
    public class ___x_x__xx___xx___x_x : _xx_x____xxx_x_xx___x_xx
    {
        /// <summary>
        /// Returns true only when an event id is set and the shared flag is on. Without a calendar
        /// entry it also needs an open dialog whose flag is false; with an entry, that entry must
        /// have no SourceId yet.
        /// </summary>
        public override bool _x_xx__x_______xx_xxxx(___x_x_x__x____x__xxxx__ context)
        {
            if (_xxxxx_xxx__xx__x.HasValue && _x__xx__x__xx_x_x____x_._xxxx__x_xxx_x__x__x__x_)
            {
                var calendarEvent = _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._xx__xx_xx_xxxxx__xxxxxx(_xxxxx_xxx__xx__x.Value).CalendarEvent;
                if (calendarEvent == null)
                {
                    var eventDialog = ______xx_x_x___________;
                    return (null != eventDialog) && (!eventDialog._xxxx_x_x_x_x_x___xx_);
                }
                return (!calendarEvent.SourceId.HasValue);
            }
            return false;
        }

        public override bool __x__xxx_xx__xxx_x__x_x => false;

        public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context) => _x__xx__x__xx_x_x____x_.___xx__x___x___xxx_xxx_;

        public override string _xxx____xx___x_xx_xxxx_x(___x_x_x__x____x__xxxx__ context)
        {
            // The template gets one argument, which becomes an empty string, with no lookup, when
            // the static object is null.
            return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("Commands.___x_x__xx___xx___x_x.Name", "¡ÕP\u0097-Ê5eÍ~]") + _x___x_xx_xxxxx_x_xxx, new string[]{_x__xx__x__xx_x_x____x_._x_xx__xxxx_xx_xx_x__x_x == null ? "" : _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._xx______x___xx___x__x_(_x__xx__x__xx_x_x____x_._x_xx__xxxx_xx_xx_x__x_x).Item});
        }

        public override string _x_xxxxx__x___x___x___x => base._x_xxxxx__x___x___x___x + DecodeString("Commands.___x_x__xx___xx___x_x._x_xxxxx__x___x___x___x", "\u009D\u008ASZ[à");

        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
        {
            _x___xxx___xx_x_x___xxxx(_x__xx__x__xx_x_x____x_._x_xx__xxxx_xx_xx_x__x_x.Id, _x__xx__x__xx_x_x____x_._x_xx__xxxx_xx_xx_x__x_x.__xx__x__xxxxxx______xx);
        }

        /// <summary>
        /// Char i is XORed with (seed + 7i) mod 255, where seed is the sum of the first four key
        /// chars, so a key needs at least four chars; key codes 1, 2, 3, 4 give seed 10 and masks
        /// 10, 17, 24.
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
