// Gap: the kind and the button set of the message class _x__x__xxx__x__x__x_x__x (UserInteractionHub hands it on), declared nowhere; kinds as the message class names them.
namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    public enum __xxxx____x____xxxxx___
    {
        __x__xxxx___x_xx_x__xx_x,
        __x_xx___xx_xxx___x__x__,
        __xx_x___x___xx_xx___xx_,
        _x_x___x_xxxxx_xx_x_xxx,
        _xx__xx_x_xx__x_______x,
    }

    public enum _x_xx_x_xxx_x_xxxxxx_x_x
    {
    }
}

