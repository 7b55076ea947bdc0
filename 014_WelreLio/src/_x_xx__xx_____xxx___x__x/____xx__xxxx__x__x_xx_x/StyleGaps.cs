// Gap: the colour and the alignment that TextBlockStyle and TextLineStyle keep, declared nowhere.
namespace WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x
{
    public class _xxx_xxx__xxx___xx_x___x
    {
    }

    public enum _xxxx__xxx__x_x_xx___xx
    {
        ___xx__x_xxxxx_x___x_xxx,
    }
}

