/*
 * Holds one cached image of generic type T with its current and original bounds, its bits per
 * pixel and a byte size worked out once in the constructor; only Last_Access can change
 * afterwards.
 */
using CoreFx.System.Drawing;
using System;

namespace WelreLio.Engine.Search
{
    public class WelreLio_Cached_Image<T>
    {
        public T Image
        {
            get;
            private set;
        }

        public Rectangle Size
        {
            get;
            private set;
        }

        public Rectangle Original_Size
        {
            get;
            private set;
        }

        public int Bits_Per_Pixel
        {
            get;
            private set;
        }

        public int Memory_Size
        {
            get;
            private set;
        }

        public DateTime ? Last_Access
        {
            get;
            set;
        }

        public WelreLio_Cached_Image(T image, Rectangle size, Rectangle originalSize,
                                    int bitsPerPixel)
        {
            Image = image;

            Size = size;

            Original_Size = originalSize;

            Bits_Per_Pixel = bitsPerPixel;

            // Bytes per pixel come from integer division, so 32 bpp at 100x50 gives 4*100*50 =
            // 20000, while 12 bpp counts as 1 byte per pixel.
            Memory_Size = (int) ((bitsPerPixel / 8) * size.Width *
                                              size.Height);
        }
    }
}
