/*
 * Adds a nested enum to the partial class `_x_x__x_xx_xx_xx__xx`, defining four values explicitly
 * numbered 0 to 3.
 */
using Xwt;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio.__x_x__xxx_x_______xxx_;

// ReSharper disable CheckNamespace

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public partial class _x_x__x_xx_xx_xx__xx
    {
        public enum _xxx__xx_x_xxx_____xxxx
        {
            _xx_x__x__x__x_xxxxx____ = 0,
            ___________x__xx_xx_xxx = 1,
            __xxxx_xxx__x_xxxx_x_xxx = 2,
            _xx__x___xx__x_x_xx__x_ = 3,
        }
    }
}
