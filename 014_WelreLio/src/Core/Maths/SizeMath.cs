/*
 * Scales sizes into boxes and places them. ZoomSize computes an aspect-preserving size that either
 * fits inside the bounds or covers them, rounded to whole numbers. ZoomRectangle calls it and
 * positions the result within the bounds by a nine-way alignment. LimitArea shrinks a size to
 * about a pixel-area budget at the same aspect ratio.
 */
using System;
using CoreFx.System.Drawing;

namespace WelreLio.Core.Maths
{
    public static class SizeMath
    {
        /// <summary>
        /// With forceZoom false, a size that already fits is returned as is; with it true, smaller
        /// sizes are scaled up too. Example: 400x300 into 200x100 with Fit compares aspects 1.33
        /// &lt; 2, so the height is 100 and the width 133.33, rounded to 133; Fill takes the other
        /// branch, giving 200x150.
        /// </summary>
        public static SizeF ZoomSize(SizeF size, SizeF bounds, ZoomMode zoomMode, bool forceZoom = false)
        {
            if (size.Width <= bounds.Width && size.Height <= bounds.Height && !forceZoom)
            {
                return size;
            }

            float num3, num4;
            if (zoomMode == ZoomMode.Fill)
            {
                // A source wider than the bounds takes the bounds height and overflows in width,
                // so the result covers the bounds.
                if (size.Width / size.Height > bounds.Width / bounds.Height)
                {
                    num4 = bounds.Height;
                    num3 = num4 * size.Width / size.Height;
                }
                else
                {
                    num3 = bounds.Width;
                    num4 = num3 * size.Height / size.Width;
                }
            }
            else if (zoomMode == ZoomMode.Fit)
            {
                // The reversed comparison keeps both sides inside the bounds.
                if (size.Width / size.Height < bounds.Width / bounds.Height)
                {
                    num4 = bounds.Height;
                    num3 = num4 * size.Width / size.Height;
                }
                else
                {
                    num3 = bounds.Width;
                    num4 = num3 * size.Height / size.Width;
                }
            }
            else
            {
                // Any other ZoomMode throws, with the mode's name in the message.
                throw new Exception(DecodeString("Y}\u007FYXJUI!/r\u0010\r\u0006\t\u0010/àëýýÌÒÔØÞâë", ">\u0083ïZÕµ±qw\u0080") + zoomMode.ToString() + DecodeString("ï", "\u0012°Z°L;3þ"));
            }

            return new SizeF((int)Math.Round(num3, MidpointRounding.AwayFromZero), (int)Math.Round(num4, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Example: bounds (0,0,200,100) and size 400x100 with Fit give 200x50; MiddleCenter places
        /// it at X 100-100=0 and Y 50-25=25.
        /// </summary>
        public static RectangleF ZoomRectangle(RectangleF bounds, SizeF size, ZoomMode zoomMode, bool forceZoom, WelreLio.Data.Definitions.Alignment alignment)
        {
            SizeF xxSize = ZoomSize(size, bounds.Size, zoomMode, forceZoom);
            PointF xxCenter = GeometryHelper.GetCenter(bounds);

            float num1 = 0;
            switch (alignment)
            {
                case WelreLio.Data.Definitions.Alignment.TopLeft:
                case WelreLio.Data.Definitions.Alignment.MiddleLeft:
                case WelreLio.Data.Definitions.Alignment.BottomLeft:
                    num1 = bounds.X;
                    break;
                case WelreLio.Data.Definitions.Alignment.MiddleCenter:
                case WelreLio.Data.Definitions.Alignment.TopCenter:
                case WelreLio.Data.Definitions.Alignment.BottomCenter:
                    num1 = xxCenter.X - xxSize.Width / 2f;
                    break;
                case WelreLio.Data.Definitions.Alignment.TopRight:
                case WelreLio.Data.Definitions.Alignment.MiddleRight:
                case WelreLio.Data.Definitions.Alignment.BottomRight:
                    num1 = bounds.Right - xxSize.Width;
                    break;
            }

            float num2 = 0f;
            switch (alignment)
            {
                case WelreLio.Data.Definitions.Alignment.TopLeft:
                case WelreLio.Data.Definitions.Alignment.TopCenter:
                case WelreLio.Data.Definitions.Alignment.TopRight:
                    num2 = bounds.Y;
                    break;
                case WelreLio.Data.Definitions.Alignment.MiddleCenter:
                case WelreLio.Data.Definitions.Alignment.MiddleLeft:
                case WelreLio.Data.Definitions.Alignment.MiddleRight:
                    num2 = xxCenter.Y - xxSize.Height / 2f;
                    break;
                case WelreLio.Data.Definitions.Alignment.BottomLeft:
                case WelreLio.Data.Definitions.Alignment.BottomCenter:
                case WelreLio.Data.Definitions.Alignment.BottomRight:
                    num2 = bounds.Bottom - xxSize.Height;
                    break;
            }

            return new RectangleF(num1, num2, xxSize.Width, xxSize.Height);
        }

        public static SizeF LimitArea(SizeF size, int maxArea)
        {
            if (size.Width * size.Height > maxArea)
            {
                float num1 = size.Width / size.Height;

                // From w*h = maxArea and w = h*ratio it follows that h = sqrt(maxArea/ratio).
                // Example: 400x300 with maxArea 10000 gives ratio 1.333, h = round(86.6) = 87 and
                // w = round(116) = 116; rounding can leave the area just over maxArea (10092
                // here).
                int num2 = (int)Math.Round(Math.Sqrt(maxArea / num1), 0, MidpointRounding.AwayFromZero);
                return new SizeF((int)Math.Round(num2 * num1, 0, MidpointRounding.AwayFromZero), num2);
            }

            return size;
        }

        private static string DecodeString(string text, string key)
        {
            // Sums the first four key characters into the seed c, so a shorter key throws
            // IndexOutOfRangeException.
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] txt = text.ToCharArray();
            // The modulo binds before the XOR, so each character is XORed with (c + 7i) mod 255;
            // running it again with the same key restores the input.
            for (int i = 0; i < txt.Length; i++) { txt[i] = (char)(txt[i] ^ (c + i * 7) % 255); }
            return new string(txt);
        }
    }
}
