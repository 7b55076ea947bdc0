// Gap: the kind and the tag type that QueueItem keeps, declared nowhere; kinds as QueueItem names them.
namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public enum ___x___x____xx_x__x_xx_
    {
        __xx__xx_x_xx__x___xx_xx,
        _x___x____x_xxx_,
        _x_xx_xxxx__x_xx___xxx_,
        _xx_x_x__x_xx__xxxxxx_xx,
        _xxx__x_xxx____xx____x__,
    }

    public enum ___xxxx_xxx__x_xxx_x_xx
    {
    }
}

