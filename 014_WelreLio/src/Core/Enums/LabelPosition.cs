/*
 * Places a label on top, at the left, or automatically; Top is zero.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums;

public enum LabelPosition
{
    [UmbraPreserve]
    Top = 0,
    [UmbraPreserve]
    Left = 1,
    [UmbraPreserve]
    Auto = 2,
}
