// Gap: the kind and the tag type that NewsItem keeps, declared nowhere; kinds as NewsItem names them.
namespace WelreLio._xxx_____xx_x_x_xx__x
{
    public enum _x___x_x__x_xx_x__xxx_
    {
        ___xx___x_xxx_xxx__xxx,
        __x___x____x_____xx,
        _x__x_x_xxxx______xxx,
        _x_x__xxx_xxx___x_x____x,
        _xx_xx_xx__xxx_xx_xxx__,
    }

    public enum _x__xx_xxxx___x_x_xx____
    {
    }
}

