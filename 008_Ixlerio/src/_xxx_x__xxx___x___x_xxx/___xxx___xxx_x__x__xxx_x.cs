/*
 * Pairs two objects of the same settings type with a long counter that starts at 0.
 */
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;

namespace Ixlerio._xxx_x__xxx___x___x_xxx;
public class ___xxx___xxx_x__x__xxx_x
{
    public _x_xx___xxxxxxxx_______x _xxx_xxx_x_x_x_x__x_____ { get; set; }
    public _x_xx___xxxxxxxx_______x _xx_xxxx_x_x__xx_x____xx { get; set; }
    public long __x___xxx_______xx_x_x { get; set; } = 0;
}
