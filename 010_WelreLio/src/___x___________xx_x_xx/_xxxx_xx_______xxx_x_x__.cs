/*
 * A plain data holder that pairs a list of items with one single value, both exposed as
 * auto-properties with public setters and no validation.
 */
using System.Collections.Generic;
using WelreLio._xx__x_x__xx_x___x_xx_._xxxxx__xx_xxxxxxx_xxxx__xx;
using WelreLio._xx__x_x_x_xxx_____x_x______;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;

namespace WelreLio.___x___________xx_x_xx;

public class _xxxx_xx_______xxx_x_x__
{
    public List<__xx___x___x___xx_> ___xx___xxxx_x__xx____xx
    {
        get;
        set;
    }

    public _x___x_x_x_xxx__xx_x_xxx __xxxx_x___xxxx_xxx_x_xx
    {
        get;
        set;
    }
}
