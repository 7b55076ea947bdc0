/*
 * Groups one object of the paired type with two strings, all settable and with no defaults.
 */
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;

namespace Ixlerio._xxx_x__xxx___x___x_xxx;

public class _x__xx__x_x_xxxx_xx_x__x
{
    public ___xxx___xxx_x__x__xxx_x _xx__xxx_xx____xx____xx_ { get; set; }

    public string _x_x___xx_x_______xxx_x_ { get; set; }

    public string ___xx_x_xx_x_____xx____x { get; set; }
}
