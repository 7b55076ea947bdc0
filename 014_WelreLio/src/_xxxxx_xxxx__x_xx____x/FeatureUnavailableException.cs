using System;

namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    public class FeatureUnavailableException : Exception
{
    public FeatureUnavailableException(__x__xx__x_xxxxxx_xx__x._x_xxx_x__x__x___x__xxx_ feature)
    {
        Feature = feature;
    }

    public __x__xx__x_xxxxxx_xx__x._x_xxx_x__x__x___x__xxx_ Feature { get; private set; }
}
}
