/*
 * Adds to the partial class, which implements IAllowProProvider, a nested public enum with four
 * members.
 */
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio._x_x_x_________xx_____x;
public partial class __x_xxx_xx_x_xxxxxxxx_ : IAllowProProvider
{
    public enum _xxx_x_x__xxxx_xxx____xx
    {
        _xx__xx_x_xx_x__x__,
        _x_x_xxx_xxx__x__x____,
        ___xx_xx_xxx__xxxx__,
        _x_x_xxx_____x_____x__xx,
    }
}
