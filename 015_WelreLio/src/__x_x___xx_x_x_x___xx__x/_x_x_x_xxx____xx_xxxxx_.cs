/*
 * Wraps one value given at construction, and its public setter lets the value be replaced later.
 */
using WelreLio._xxx_x_xx_xxx_xx____xx__;
// ReSharper disable once CheckNamespace
namespace WelreLio.__x_x___xx_x_x_x___xx__x;

public class _x_x_x_xxx____xx_xxxxx_
{
    public _xxx_x_xx_xxx_xx____xx__ _xx_x_xxx__x_x__x_x___x { get; set; }

    public _x_x_x_xxx____xx_xxxxx_(
        _xxx_x_xx_xxx_xx____xx__ value
    )
    {
        _xx_x_xxx__x_x__x_x___x = value;
    }

}
