// Gap: the kind of a stored location (_xxx_x_______xx___xx_x_.Kind), declared nowhere; with the kinds that
// _xxx_x_______xx___xx_x_.cs names. The kinds start at 1, so the Empty location (default) has none of them.
namespace WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_
{
    public enum _x____xx_xx______xx_x___
    {
        __x_x_xxxxxx_x_x_x__x__ = 1,
        _xxxx_x______x_x___xx_,
        _x__xx____x___x_xx__xx_,
        __xxxx_x_xx__x__x__x,
        __xx__x__x_xx_x__xx_,
        __x_x_x_x_xxxxxxx_xxxxx_,
        __xx__x__x__x_____x_x_x,
    }
}
