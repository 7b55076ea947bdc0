// Gap: ___xxxxx____x_____xxx__x (the context of this folder's commands) holds a ___xx_xxxxxx_xx_xxx_x, where the
// command was started from; the type was defined nowhere. Members as its callers name them.
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public enum ___xx_xxxxxx_xx_xxx_x
    {
        ____xx____xx_xxxxxxx_xxx,
        __xxx__xx_xxx__x__x_x_xx,
        _____x_x____x_xxxxxx_xxx,
        _x_x_x_x___xxxxxxxx___x_
    }
}
