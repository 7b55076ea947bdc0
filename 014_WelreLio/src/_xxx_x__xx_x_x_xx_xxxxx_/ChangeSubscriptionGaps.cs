// Gap: the kind and the tag type that ChangeSubscription keeps, declared nowhere; kinds as ChangeSubscription names them.
namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_
{
    public enum _____x_x_x__x_____xxxx
    {
        ____xx_xx__xxxx__xxxx__x,
        ___xx___x_x__xxxxxx_xxx_,
        __x_x____x_xx__xx_xxx___,
        __xxx_x__x__xxx___xxx__x,
        _xxx_x_x__xx__xx_x_x_xxx,
    }

    public enum _x_xx_x___xx_xx___x_x__
    {
    }
}

