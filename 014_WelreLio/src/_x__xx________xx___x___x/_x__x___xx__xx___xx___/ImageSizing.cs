/*
 * Computes sizes and placements for fitting an image into a box. FitSize scales a size to bounds
 * under one of two modes, keeping the aspect ratio and rounding to whole pixels. AlignRectangle
 * uses it and then places the result at an edge or the middle of the bounds on each axis.
 * LimitArea shrinks a size to a pixel-area budget, and no method keeps any state.
 */
using CoreFx.System.Drawing;
using System;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x_xx___x_x_;
using static WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

namespace WelreLio._x__xx________xx___x___x._x__x___xx__xx___xx___
{
    public static class ImageSizing
    {
        public static SizeF FitSize(SizeF size, SizeF bounds, _x__x__x_xx__x__x_xxxx__ mode, bool force = false)
        {
            // A size already within bounds is returned as is unless force is set, so without force
            // nothing is enlarged; with force, 50×50 in 100×100 under the second mode becomes
            // 100×100.
            if (size.Width <= bounds.Width && size.Height <= bounds.Height && !force)
            {
                return size;
            }

            float width;
            float height;
            // This mode matches the axis on which the source is relatively narrower, so the result
            // covers the bounds and overflows on the other axis: 400×200 into 100×100 has ratio 2
            // > 1, giving height 100 and width 200.
            if (mode == _x__x__x_xx__x__x_xxxx__.____xxxxxxx_x_x_x_x__)
            {
                if (size.Width / size.Height > bounds.Width / bounds.Height)
                {
                    height = bounds.Height;
                    width = height * size.Width / size.Height;
                }
                else
                {
                    width = bounds.Width;
                    height = width * size.Height / size.Width;
                }
            }
            else if (mode == _x__x__x_xx__x__x_xxxx__.__xx___xxxx__xxx__x__x)
            {
                // This mode matches the relatively wider axis, so the result fits inside the
                // bounds: the same 400×200 into 100×100 gives width 100 and height 50.
                if (size.Width / size.Height < bounds.Width / bounds.Height)
                {
                    height = bounds.Height;
                    width = height * size.Width / size.Height;
                }
                else
                {
                    width = bounds.Width;
                    height = width * size.Height / size.Width;
                }
            }
            else
            {
                // Any other mode value throws, with the mode's name in the message.
                throw new Exception(Decode("Xz~ZYUTJ (s\u0013\u000C\t\u0008\u0013.çêþüóÓ×ÙÙãè", "*'ÚàB\u008E?\u0010") + mode.ToString() + Decode("u", ""));
            }

            // Both sides are rounded to whole pixels with halves going away from zero, so 62.5
            // becomes 63.
            return new SizeF((int)Math.Round(width, MidpointRounding.AwayFromZero), (int)Math.Round(height, MidpointRounding.AwayFromZero));
        }

        public static RectangleF AlignRectangle(RectangleF bounds, SizeF size, _x__x__x_xx__x__x_xxxx__ mode, bool force, ___x_x_x___x___xxx_xx alignment)
        {
            // The rectangle always has the fitted size; only its position depends on alignment.
            var fitted = FitSize(size, bounds.Size, mode, force);

            PointF center = __x_xx_x_x_xxxx__xx____x.__x_x___x_xxxx_xxxxx_(bounds);
            float x = 0f;
            // Horizontal: the first three cases pin the left edge, the next three center on the
            // point computed above, and the last three pin the right edge. An alignment in none of
            // them leaves x at 0, not at bounds.X.
            switch (alignment)
            {
                case ___x_x_x___x___xxx_xx.__xxxxx__xxx_xx______xx:
                case ___x_x_x___x___xxx_xx._x___x_x__x_x__x_xxxx_x:
                case ___x_x_x___x___xxx_xx._xxx_xxx_x_xxxx_______x_:
                    x = bounds.X;
                    break;

                case ___x_x_x___x___xxx_xx._x__xxx_x_xxxxxxxx_xx_:
                case ___x_x_x___x___xxx_xx.__x_xxx__x___xx__x_____x:
                case ___x_x_x___x___xxx_xx._x_xx____x___xx___xx____:
                    x = center.X - fitted.Width / 2;
                    break;

                case ___x_x_x___x___xxx_xx._____xx_x___x_x________x:
                case ___x_x_x___x___xxx_xx._x__x_xx____xxx_xxx__xx_:
                case ___x_x_x___x___xxx_xx._xx_xx__x_xx__x_xx__xxxx:
                    x = bounds.Right - fitted.Width;
                    break;
            }

            float y = 0f;
            // Vertical uses the same scheme with top, center and bottom groups. With the covering
            // mode a centered rectangle overhangs the bounds equally on both sides, and halving
            // can give fractional positions.
            switch (alignment)
            {
                case ___x_x_x___x___xxx_xx.__xxxxx__xxx_xx______xx:
                case ___x_x_x___x___xxx_xx.__x_xxx__x___xx__x_____x:
                case ___x_x_x___x___xxx_xx._____xx_x___x_x________x:
                    y = bounds.Y;
                    break;

                case ___x_x_x___x___xxx_xx._x__xxx_x_xxxxxxxx_xx_:
                case ___x_x_x___x___xxx_xx._x___x_x__x_x__x_xxxx_x:
                case ___x_x_x___x___xxx_xx._x__x_xx____xxx_xxx__xx_:
                    y = center.Y - fitted.Height / 2;
                    break;

                case ___x_x_x___x___xxx_xx._xxx_xxx_x_xxxx_______x_:
                case ___x_x_x___x___xxx_xx._x_xx____x___xx___xx____:
                case ___x_x_x___x___xxx_xx._xx_xx__x_xx__x_xx__xxxx:
                    y = bounds.Bottom - fitted.Height;
                    break;
            }

            return new RectangleF(x, y, fitted.Width, fitted.Height);
        }

        public static SizeF LimitArea(SizeF size, int maxArea)
        {
            // Sizes at or below maxArea are returned unchanged. Otherwise 400×300 with 20000 gives
            // aspect 1.333, height round(122.47) = 122 and width round(162.67) = 163, for an area
            // of 19,886.
            if (size.Width * size.Height > maxArea)
            {
                // conver to w = a * h; 
                var aspect = size.Width / size.Height;
                // a*h*h = k
                var height = (int)Math.Round(Math.Sqrt(maxArea / aspect), 0, MidpointRounding.AwayFromZero);
                return new SizeF((int)Math.Round((height * aspect), 0, MidpointRounding.AwayFromZero), height);
            }
            return size;
        }

        /// <summary>
        /// Uses the same character XOR as ImageCache, but always reads the first four key
        /// characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new String(chars);
        }
    }
}
