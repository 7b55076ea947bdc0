/*
 * Command registered as "Timeline.SnoozeEvent". For the selected event it calls a timeline method
 * with the current time plus a configurable number of minutes, then calls a second timeline
 * method.
 */
using System;
using WelreLio.__x__x_xx____x______x_x_;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Timeline.SnoozeEvent")]
    public class __xx___x_x__xxx__x__xxx_ : _xx_x____xxx_x_xx___x_xx
    {
        public override bool _x_xx__x_______xx_xxxx(___x_x_x__x____x__xxxx__ context)
        {
            if (!_xxxxx_xxx__xx__x.HasValue)
            {
                return false;
            }
            var eventId = _xxxxx_xxx__xx__x.Value;
            var calendarEvent = _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._xx__xx_xx_xxxxx__xxxxxx(eventId).CalendarEvent;
            // The event counts only if the static check passes for the current time and the lookup
            // on its Id is false; the cast is there only to reach Id.
            return __x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx.__xxx___xx_x_xxx__x_x__x(calendarEvent, DateTime.Now) && !_x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._xx__x__x__xx___xxxx__(((WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___x_xx_x__xxx__x__x___)calendarEvent).Id);
        }

        public override bool ___x__xx_xxxx_x________x => false;

        public override bool __x__xxx_xx__xxx_x__x_x => false;

        /// <summary>
        /// Minutes added to DateTime.Now on each run. It is static, so a change applies to every
        /// instance, and it starts at 10, which gives now plus ten minutes.
        /// </summary>
        public static int _xx__x_xxxx_xxx_xx__x__x
        {
            get;
            set;
        } = 10;

        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
        {
            _____xx__x_xx_x_xx_xx___(_xxxxx_xxx__xx__x.Value, _x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx);
        }

        public void _____xx__x_xx_x_xx_xx___(Guid eventId, _x____xxx_x____xx___xxx timeline)
        {
            // The target time is computed at call time, so two runs a minute apart give times a
            // minute apart.
            timeline._xx_x_xxxxxx_xxx__x_x_xx._x_xxx_xx_xx_____x____x(eventId, DateTime.Now + TimeSpan.FromMinutes(_xx__x_xxxx_xxx_xx__x__x));
            timeline._xxxxxx_x______x___x_();
        }
    }
}
