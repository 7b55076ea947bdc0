/*
 * Carries two counts and two flags that any caller can read but only code in the same assembly can
 * set.
 */
namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_
{
    public class __xxxx_xx_xx___xxxxx_x_x
    {
        public long _______x__xxx_xxxxx_xxx_ { get; internal set; }

        public long _xxxxxx_x_x__xxx_x_x_x_ { get; internal set; }

        public bool __xxxxx_x___xx_x_xxx___x { get; internal set; }

        public bool __x_x_xx____xx_x______ { get; internal set; }
    }
}
