/*
 * Holds state as plain auto-properties with no logic: five boolean flags, one string and two
 * values whose types come from the ____xx__x__x__x__x namespace. Callers set and read each
 * property directly, and nothing here checks the values or relates them to each other.
 */
using CalsaVia._xxxxxxx_x_xx_x_x__x;
using Newtonsoft.Json;
using static WelreLio.est;

namespace WelreLio._x_x___x_xx_xx_xx______x
{
    public class __x__x_xx_____xxx_xxx_x_
    {
        public bool __x___x____xx__xxxx_x_x { get; set; }

        public string _xx______x_xxx_x_xx_ { get; set; }

        public bool _xxxx___xx__xx_xx__x____ { get; set; }

        public bool _xx___x__xxxx__xx__xxxxx { get; set; }

        public bool __xx_xx___x__x___x_xx_x { get; set; }

        public WelreLio.____xx__x__x__x__x._x__xxx_xx_x__xxxx_xx__x._x_x______xx___xxx_x_xxx ___xxx____x_xx__xxxx_xx_ { get; set; }

        public WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx__xxxx__x_____xx__x _x_xxx____x_xx__xx_x__xx { get; set; }

        public bool _garvabex_xx_x { get; set; }

    }
}
