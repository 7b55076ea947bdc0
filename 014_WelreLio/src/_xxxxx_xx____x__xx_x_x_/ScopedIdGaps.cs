// Gap: the kind and the tag type that ScopedId keeps, declared nowhere; kinds as ScopedId names them.
namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
    public enum __x_x_xx___x___x__xxxxx_
    {
        ___x_xx________xxxxxxx_,
        _x___x___x__x__x__xxx_x_,
        _x___xxx_xx_xx__x_xx,
        _x__xxxxx___xx_x_xxxxx_,
        _xxxx_x_xxx_xx__x__xxx,
    }

    public enum _xxxxx_x_xx_x__x__xx____
    {
    }
}

