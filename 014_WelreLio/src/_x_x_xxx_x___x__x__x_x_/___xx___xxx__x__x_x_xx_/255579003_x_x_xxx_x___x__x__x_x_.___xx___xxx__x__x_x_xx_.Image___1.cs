/*
 * Result of one load attempt: the image, a success flag, its pixel size and its bits per pixel.
 * When the flag is false, the manager logs the failure and caches nothing.
 */
using CoreFx.System.Drawing;

using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x_xx___x___xxx__xxx_;

namespace WelreLio._x_x_xxx_x___x__x__x_x_.___xx___xxx__x__x_x_xx_
{
    public class _x_xx______x__xx_x_xxx_<T>
    {
        public T __x_x__x__x______x___x { get; set; }
        public bool __xx_xx__xx___x___x_x__x { get; set; }
        public SizeF __x_______x__xx__x_x_x_ { get; set; }
        public int _x_x__xxx__x_x__xxx___xx { get; set; }
    }
}
