/*
 * A square canvas widget whose requested width and height both equal the given size.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class ____x___xxx_x_x___xxx_x_ : Canvas
    {
        public ____x___xxx_x_x___xxx_x_(double size)
        {
            WidthRequest = HeightRequest = size;
        }
    }
}
