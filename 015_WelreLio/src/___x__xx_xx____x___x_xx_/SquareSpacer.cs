/*
 * An empty canvas requesting equal width and height, reserving square space.
 */
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_;

public class SquareSpacer : Canvas
{
    public SquareSpacer(double size)
    {
        WidthRequest = HeightRequest = size;
    }
}
