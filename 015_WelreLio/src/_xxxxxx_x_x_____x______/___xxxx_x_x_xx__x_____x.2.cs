/*
 * Adds a nested enum with four members, numbered 0 through 3, to the partial class that implements
 * IAllowProProvider.
 */
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio.____xxxxx_x_x__x_x___;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public partial class ___xxxx_x_x_xx__x_____x : IAllowProProvider
    {
        public enum _x____xx__xx____x_x_x_xx
        {
            ___x__x_xx_xx_xx__xxxx__ = 0,
            ______xx__x_x_xx__xx_x__ = 1,
            __x___xxxx_xxx____xx_xxx = 2,
            _x_x____x_xxxxxxxx_x__ = 3
        }
    }
}
