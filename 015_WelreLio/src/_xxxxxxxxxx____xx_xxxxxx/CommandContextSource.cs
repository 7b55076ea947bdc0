// Gap: ___xx__x__xxx_xx_xx___xx (the context of this folder's commands) holds a _xxx_xx__xx_x__x_xx__x, where the
// command was started from; the type was defined nowhere. Members as its callers name them.
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public enum _xxx_xx__xx_x__x_xx__x
    {
        ___x___x_xxxx__x____xx,
        _xx_x___x__x___xx___,
        _x_x_xxx_xx__x___xx__x
    }
}
