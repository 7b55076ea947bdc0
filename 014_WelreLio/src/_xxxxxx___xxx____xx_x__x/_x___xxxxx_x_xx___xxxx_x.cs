using System;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public class _x___xxxxx_x_xx___xxxx_x : Exception
    {
        public WelreLio.Common.Models.RestrictedFeature __xxxxxxxxx_xx_xx__x_xx_ { get; private set; }

        public _x___xxxxx_x_xx___xxxx_x(WelreLio.Common.Models.RestrictedFeature feature)
        {
            __xxxxxxxxx_xx_xx__x_xx_ = feature;
        }
    }
}
