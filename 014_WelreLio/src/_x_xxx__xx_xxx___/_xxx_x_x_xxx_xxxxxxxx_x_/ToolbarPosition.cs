/*
 * Places the toolbar at the top or the left, or picks automatically; Top is the default.
 */
using WelreLio._x_x_xxx__xx__x_xxx_x___;

namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    public enum ToolbarPosition
    {
        [UmbraPreserve]
        Top = 0,
        [UmbraPreserve]
        Left = 1,
        [UmbraPreserve]
        Auto = 2
    }
}
