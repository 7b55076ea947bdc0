using System;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public class FeatureRestrictedException : Exception
    {
        public WelreLio.Common.Models.RestrictedFeature __xxxxxxxxx_xx_xx__x_xx_ { get; private set; }

        public FeatureRestrictedException(WelreLio.Common.Models.RestrictedFeature feature)
        {
            __xxxxxxxxx_xx_xx__x_xx_ = feature;
        }
    }
}
