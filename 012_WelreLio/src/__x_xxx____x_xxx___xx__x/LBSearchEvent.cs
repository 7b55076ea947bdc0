using System;

namespace WelreLio.__x_xxx____x_xxx___xx__x
{

    public class LBSearchEvent
    {

        public WelreLio._x__xx_____x____xx_xx_x_.__xxxxxxx_x_x_x__x__xx_ SearchEvent { get; set; }

        /// <summary>
        /// Defaults to DateTime.MinValue if never set, and nothing here fixes its kind or time
        /// zone.
        /// </summary>
        public System.DateTime Timestamp { get; set; }

    }

}
