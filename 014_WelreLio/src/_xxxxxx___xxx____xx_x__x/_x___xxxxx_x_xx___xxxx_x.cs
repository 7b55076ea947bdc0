using System;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public class _x___xxxxx_x_xx___xxxx_x : Exception
    {
        public ___x_xx_x___xxx_x__xxxx_.__xxxxxx_xx__x_x_x____x __xxxxxxxxx_xx_xx__x_xx_ { get; private set; }

        public _x___xxxxx_x_xx___xxxx_x(___x_xx_x___xxx_x__xxxx_.__xxxxxx_xx__x_x_x____x feature)
        {
            __xxxxxxxxx_xx_xx__x_xx_ = feature;
        }
    }
}
