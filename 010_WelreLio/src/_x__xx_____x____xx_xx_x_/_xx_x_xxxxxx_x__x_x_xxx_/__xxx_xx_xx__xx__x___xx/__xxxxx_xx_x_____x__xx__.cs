namespace WelreLio._x__xx_____x____xx_xx_x_._xx_x_xxxxxx_x__x_x_xxx_.__xxx_xx_xx__xx__x___xx;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
internal sealed class __xxxxx_xx_x_____x__xx__ : _xx_x___x__xx_xxxx____xx<_x__x_xx__x_x_xxx_xx_x>
{
    protected override string GetDisplayName(_x_xx__xx_xxxx__x__xx context, _x__x_xx__x_x_xxx_xx_x item)
    {
        return item.Name;
    }
}
