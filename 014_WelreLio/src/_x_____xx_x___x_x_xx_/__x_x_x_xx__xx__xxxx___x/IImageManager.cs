/*
 * Plain data types for image loading: a key struct describing which image to load and at what
 * size, an event argument carrying a Guid, a cache entry whose fields are fixed at construction,
 * and a mutable result that a loader fills in.
 */
using CoreFx.System.Drawing;

using System;

namespace WelreLio._x_____xx_x___x_x_xx_.__x_x_x_xx__xx__xxxx___x
{
    public struct _xx_x__x__xx_xxxxxx_x___
    {
        /// <summary>
        /// Holds default(_xx_x__x__xx_xxxxxx_x___), with every property at its type's default.
        /// </summary>
        public static readonly _xx_x__x__xx_xxxxxx_x___ __x___x_____x_x_____;

        /// <summary>
        /// Derived from the nested object's member on each read rather than stored.
        /// </summary>
        public bool _x__x__xxxx_______xxxxxx =>
            _xx__x_xxxx___xx___xx_x._xxxx__xxx_x__x__xx_x_x;

        public WelreLio._xxxxx_xxxx__x_xx____x._x_____xxxxxxxx___xxx__ _xx__x_xxxx___xx___xx_x { get; set; }

        public SizeF _x_xxxx__xxx_xxx__x_xx_ { get; set; }

        public Guid ___x_x___x_xx_xxxx__x { get; set; }

        public ___xxxxx_____x__xxx_x_x __x_xx_xxx_x_x__xxxx_xx_ { get; set; }
    }

    public class _x___xxx_xxxxx_x__x_xxx_ : EventArgs
    {
        public Guid _x__x____x____x__xx_x__x { get; set; }
    }

    public class __xx_x_xxxx__x__x__x___x<T>
    {
        public T _x_xx__x_xx___xx__xx_x__ { get; private set; }
        public SizeF __xxxx_______x___x__x___ { get; private set; }
        public SizeF _x_x_xxxxx__x____x_x_ { get; private set; }
        public int __xxxxx_xx__xx__xx__xxx { get; private set; }
        public int __x_x____xxxxxxxx_x_xxxx { get; private set; }
        public DateTime? _x___x__xx__x_x_xx__xxxx { get; set; }

        public __xx_x_xxxx__x__x__x___x(T image, SizeF size,
            SizeF originalSize, int bitsPerPixel)
        {
            _x_xx__x_xx___xx__xx_x__ = image;
            __xxxx_______x___x__x___ = size;
            _x_x_xxxxx__x____x_x_ = originalSize;
            __xxxxx_xx__xx__xx__xxx = bitsPerPixel;
            // Integer division runs first, then the float product is truncated to int: 32 bits per
            // pixel at 100×50 gives 4*100*50 = 20000, 12 bits counts as 1 per pixel, and anything
            // under 8 gives 0.
            __x_x____xxxxxxxx_x_xxxx =
                (int) (bitsPerPixel / 8 * size.Width * size.Height);
        }
    }

    public class __xxx___x__x_x_____x_x__<T>
    {
        public T ___xx__xxx_x_x__xx__x___ { get; set; }
        public bool _____x____x_x__xx_x_xx { get; set; }
        public SizeF _xx_x_xx__xx_______x____ { get; set; }
        public int __x_x___x_x_x_xxx__xx { get; set; }
    }
}
