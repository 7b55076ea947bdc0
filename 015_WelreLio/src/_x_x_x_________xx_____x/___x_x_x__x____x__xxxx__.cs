/*
 * Wraps a single value of type _xx______xxx_x_x_xx__x__ that the constructor sets and that stays
 * settable through the public property.
 */
namespace WelreLio._x_x_x_________xx_____x;
public class ___x_x_x__x____x__xxxx__
{
    public _xx______xxx_x_x_xx__x__ _xxxx_xx__xx_x__x_xxx_x_ { get; set; }

    public ___x_x_x__x____x__xxxx__(_xx______xxx_x_x_xx__x__ value)
    {
        _xxxx_xx__xx_x__x_xxx_x_ = value;
    }
}
