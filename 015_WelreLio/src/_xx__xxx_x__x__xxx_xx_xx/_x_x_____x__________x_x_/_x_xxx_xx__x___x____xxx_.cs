/*
 * Defines a timeline command that works on the calendar event of the item found through the
 * nullable identifier `_x____x_xxx___x_xx___x__`. The command is available only when that event
 * has a SourceId. It is enabled only when that SourceId differs from the Id held at
 * `___xxxx_xx_xxx__x__xx_x_._xx___x__x__x____x_xx`, and its label carries the title of the event's
 * source. Executing it passes a key built from the SourceId and SourceType to
 * `__x_x_xxx_xx__x_x___x___`. Each method repeats the lookup by identifier instead of sharing a
 * cached event, so each call sees the item as it is now.
 */
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Timeline.ActivateActionItem")]
    public class _x_xxx_xx__x___x____xxx_ : _______xx_____xx_xxxx_xx
    {
        public override bool _x_xx__xxxx___xxxx_xxxxx(___xxxxx____x_____xxx__x context)
        {
            // The && chain short-circuits, so the lookup runs only when the identifier has a value
            // and the static flag is true.
            return _x____x_xxx___x_xx___x__.HasValue && 
                   ________x__x_x_x_xx__x_._x_xx_x__x_xxxx_____xxxx && 
                   ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.__x_xxx_x_xxx__xxxxx_x_(
                       _x____x_xxx___x_xx___x__.Value).CalendarEvent.SourceId.HasValue;
        }

        public override bool _x__x_xxxxx_x__x_xx_xx_x => false;

        public override bool __xxxx___x____x__xxxx_ => false;

        public override bool ______xxxxxx_xx__x_xx__(___xxxxx____x_____xxx__x context)
        {
            // Enabling needs the instance flag `_xxxx_xx_x_xxxxx_xx__x_x`, the identifier and the
            // static flag. The final comparison then disables the command when the event's
            // SourceId equals that Id; if both hold the same Guid, the result is false.
            return _xxxx_xx_x_xxxxx_xx__x_x && 
                   _x____x_xxx___x_xx___x__.HasValue && 
                   ________x__x_x_x_xx__x_.___x___x_xx_x__x_xx_x_ && 
                   ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.___xxxx_xx_xxx__x__xx_x_._xx___x__x__x____x_xx.Id != 
                       ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.__x_xxx_x_xxx__xxxxx_x_(
                           _x____x_xxx___x_xx___x__.Value).CalendarEvent.SourceId.Value;
        }

        public override string _xxxx_______x_xx__xxxx__(___xxxxx____x_____xxx__x context)
        {
            // title stays null when there is no identifier, no event, no SourceId, or a source
            // type other than the two handled below. In those cases null is passed as the format
            // argument.
            string title = null;
            if (_x____x_xxx___x_xx___x__.HasValue)
            {
                WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____xx___xx___x__x__ calendarEvent = 
                    ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.__x_xxx_x_xxx__xxxxx_x_(
                        _x____x_xxx___x_xx___x__.Value).CalendarEvent;
                if (calendarEvent != null)
                {
                    if (calendarEvent.SourceId.HasValue)
                    {
                        // Both branches build the lookup key from SourceId and None. They differ
                        // only in the type value, CustomThought or CustomThoughtType, chosen to
                        // match the event's SourceType.
                        if (calendarEvent.SourceType == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____xx___xx___x__x__.
                            ____xx_xx_xx_xxxx____xxx.CustomThought)
                        {
                            title = ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.
                                _xx__xx_x_____xxxxx__xx(
                                    new WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____(
                                        calendarEvent.SourceId.Value, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.CustomThought, 
                                                WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_.None)).Item;
                        }
                        else if (calendarEvent.SourceType == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____xx___xx___x__x__.
                            ____xx_xx_xx_xxxx____xxx.CustomThoughtType)
                        {
                            title = ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.
                                _xx__xx_x_____xxxxx__xx(
                                    new WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____(
                                        calendarEvent.SourceId.Value, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.CustomThoughtType, 
                                                WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_.None)).Item;
                        }
                    }
                }
            }
            return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("ÂçâûüÊÏ\u009C", "") + _xxx_x_x_xxxxxx____x_x, new string[] { title });
        }

        protected override void _x______x_x________xx_(___xxxxx____x_____xxx__x context)
        {
            // SourceId.Value relies on the availability check having established that the event
            // has a SourceId; without one, .Value throws InvalidOperationException.
            WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____xx___xx___x__x__ calendarEvent = 
                ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.__x_xxx_x_xxx__xxxxx_x_(
                    _x____x_xxx___x_xx___x__.Value).CalendarEvent;
            // Unlike the label, this key takes the event's SourceType as it stands, so every
            // source type is passed on, not only the two named in the label.
            ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.__x_x_xxx_xx__x_x___x___(
                new WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____(
                    calendarEvent.SourceId.Value, calendarEvent.SourceType, WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_.None));
        }

        /// <summary>
        /// Decode builds its seed from key[0] through key[3] and XORs character i with (seed + i *
        /// 7) % 255. For a seed of 100 and i = 3, the mask is 121.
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
