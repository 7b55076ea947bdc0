/*
 * Defines a timeline command that reads shared state from static members of
 * `________x__x_x_x_xx__x_`. Whether it can run depends on the calendar event of the item found
 * through the nullable identifier `_x____x_xxx___x_xx___x__`. Its label joins a localized resource
 * key with the `_xxx_x_x_xxxxxx____x_x` suffix. Executing it passes the Id and
 * `_____xxxxxx__x_____xx_x` of the static `_x__x__x_xx__x_x__x____` object to
 * `___xx_x___x_x_xxx___x`.
 */
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Timeline.AttachEventToActionItem")]
    public class _x__x______xxxxxxxxxxx_ : _______xx_____xx_xxxx_xx
    {
        public override bool _x_xx__xxxx___xxxx_xxxxx(___xxxxx____x_____xxx__x context)
        {
            // Both the identifier and the static flag must hold before any lookup is made; if
            // either fails, the method returns false without touching the item.
            if (_x____x_xxx___x_xx___x__.HasValue && ________x__x_x_x_xx__x_._x_xx_x__x_xxxx_____xxxx)
            {
                WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____xx___xx___x__x__ calendarEvent = 
                    ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.
                        __x_xxx_x_xxx__xxxxx_x_(
                            _x____x_xxx___x_xx___x__.Value).CalendarEvent;
                // With no calendar event, the answer comes from `___x_xxxx_xx___xxxx_x_`: true
                // only when it is non-null and its `_x__x_xx_xx___xx___xx_` flag is false. With an
                // event, the answer is true only when that event has no SourceId.
                if (calendarEvent == null)
                {
                    _x_xx_xx_xxxxx_xxx____ item = ___x_xxxx_xx___xxxx_x_;
                    return item != null && !item._x__x_xx_xx___xx___xx_;
                }
                return !calendarEvent.SourceId.HasValue;
            }
            return false;
        }

        public override bool __xxxx___x____x__xxxx_ => false;

        public override bool ______xxxxxx_xx__x_xx__(___xxxxx____x_____xxx__x context)
        {
            return ________x__x_x_x_xx__x_.___x___x_xx_x__x_xx_x_;
        }

        public override string _xxxx_______x_xx__xxxx__(___xxxxx____x_____xxx__x context)
        {
            return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("o\\W,)!2s", "") + 
                   _xxx_x_x_xxxxxx____x_x, 
                   new string[] {
                   ________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____ == null 
                   ? ""
                   : ________x__x_x_x_xx__x_.
                       _xxxx__xxx__xx__x_x_xx_.
                       _xx__xx_x_____xxxxx__xx(
                           ________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____).Item });
        }

        public override string ___x_xx_xx_x_x_xx____ => base.___x_xx_xx_x_x_xx____ + 
                                                        Decode("_MEVP. ", "");

        protected override void _x______x_x________xx_(___xxxxx____x_____xxx__x context)
        {
            ___xx_x___x_x_xxx___x(
                ________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____.Id,
                ________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____._____xxxxxx__x_____xx_x);
        }

        /// <summary>
        /// Decode sums the first four key characters into a char seed and XORs each text character
        /// with (seed + i * 7) % 255. Because % binds tighter than ^, a seed of 10 at i = 2 gives a
        /// mask of 24.
        /// </summary>
        private static string Decode(string text, string key)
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
