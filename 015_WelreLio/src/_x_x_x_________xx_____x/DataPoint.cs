/*
 * Immutable value holding one point's index, X and Y coordinates and a style value, each set once
 * by the constructor.
 */
namespace WelreLio._x_x_x_________xx_____x;

public class DataPoint
{
    public readonly int Index;

    public readonly float X;

    public readonly float Y;

    public readonly Ixlerio._x_xx__xxxx_x__x__x___._xx__xxx_xx_x___xx_xxx__ Style;

    public DataPoint(int index, float x, float y, Ixlerio._x_xx__xxxx_x__x__x___._xx__xxx_xx_x___xx_xxx__ style)
    {
        Index = index;
        X = x;
        Y = y;
        Style = style;
    }
}
