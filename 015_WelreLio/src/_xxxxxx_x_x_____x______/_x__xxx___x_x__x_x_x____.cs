/*
 * An abstract base that requires each subclass to supply a boolean property and a boolean test of
 * one argument.
 */
using WelreLio._x__xx_xxx___x_xxxxx__xx;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public abstract class _x__xxx___x_x__x_x_x____
    {
        public abstract bool _x_xx___xxxx_x________xx { get; }

        public abstract bool _x____x_x_xxx___xx_x_x_(_x_xxx_xxx___xx___xxxxx_ _xxxxxx__xxx____x__xxxx_);
    }
}
