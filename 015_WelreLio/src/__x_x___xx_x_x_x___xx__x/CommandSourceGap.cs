// Gap: where a command of this folder was invoked from, the value _x_x_x_xxx____xx_xxxxx_ (the command context)
// carries; declared nowhere (only a namespace of the same name is), written from its callers with the two values
// they pass (_xx_____x____x_xxx__x_x.3.cs, ListDayView.cs, _x__x___x__xxxxx__x___x.cs).
namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public enum _xxx_x_xx_xxx_xx____xx__
    {
        __xx_xxx____x_x__x_xxx,
        ___xx_x_x_x__x___xxx_x,
    }
}
