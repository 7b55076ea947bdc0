/*
 * Holds one cached image together with the size it is kept at, the size it was loaded at, its bits
 * per pixel and an estimated byte count that the constructor derives once. Only the timestamp can
 * be changed after construction.
 */
using System;
using CoreFx.System.Drawing;

using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x_xx___x___xxx__xxx_;

namespace WelreLio._x_x_xxx_x___x__x__x_x_.___xx___xxx__x__x_x_xx_
{
    public class _xx__xxx_xxxx_xxx___xxx_<T>
    {
        public T _xxxx__xx_xx_xxxx__x_xx { get; private set; }
        public SizeF _xx_x_x_x_xxxx____xxxxx { get; private set; }
        public SizeF __x_x__xxx_xxxx_x__xx_xx { get; private set; }
        public int ___x__x__x___xxx_xx_x_x_ { get; private set; }
        public int __x___x_xxx_x_x___x____x { get; private set; }
        public DateTime? _x_x_x_x_x___xx_x__xxx_ { get; set; }

        public _xx__xxx_xxxx_xxx___xxx_(T image, SizeF size, SizeF originalSize, int bitsPerPixel)
        {
            _xxxx__xx_xx_xxxx__x_xx = image;
            _xx_x_x_x_xxxx____xxxxx = size;
            __x_x__xxx_xxxx_x__xx_xx = originalSize;
            ___x__x__x___xxx_xx_x_x_ = bitsPerPixel;
            // The division by 8 is integer division done before the float product, and the result
            // is truncated to int. For example, 32 bits over a 100 by 50 size gives 4 * 100 * 50 =
            // 20000.
            __x___x_xxx_x_x___x____x = (int)(bitsPerPixel / 8 * size.Width * size.Height);
        }
    }
}
