/*
 * Computes aspect-preserving sizes and placements for rectangles. ScaleSize either fits a source
 * size inside a target or stretches it to cover the target, then rounds the result to whole units.
 * AlignRectangle calls ScaleSize with the bounds' size and places the scaled size inside the
 * bounds using the horizontal and vertical parts of an alignment. LimitArea shrinks a size, at the
 * same ratio, to about a maximum area. The class holds no state.
 */
using System;
using CoreFx.System.Drawing;
using Alignment = WelreLio.Data.Definitions.Alignment; // join: WelreLio.Model.Enums is declared nowhere (and would hide WelreLio.Enums from the WelreLio.Model files); the alignment, mode and centre helper of its built twin WelreLio.Core.Maths.SizeMath
using CroppingMode = WelreLio.Core.Maths.ZoomMode;
using RectangleHelper = WelreLio.Core.Maths.GeometryHelper;

namespace WelreLio.Core.Imaging
{
    public static class SizeHelper
    {
        /// <summary>
        /// A source that already fits within the target is returned unchanged unless force is true,
        /// so even Fill only enlarges when forced; for example 50x50 into 100x100 stays 50x50
        /// without force.
        /// </summary>
        public static SizeF ScaleSize(SizeF sourceSize, SizeF targetSize, CroppingMode croppingMode, Boolean force = false)
        {
            // No change needed?
            if (sourceSize.Width <= targetSize.Width &&
                sourceSize.Height <= targetSize.Height &&
                force == false)
                return sourceSize;

            Single height, width;

            switch (croppingMode)
            {
                case (CroppingMode.Fill):

                    // Fill keeps the side that makes the result cover the target: source 400x200
                    // (ratio 2) into 100x100 (ratio 1) passes 2 > 1, so height becomes 100 and
                    // width 200, overflowing horizontally.
                    if ((sourceSize.Width / sourceSize.Height) > (targetSize.Width / targetSize.Height))
                    {
                        height = targetSize.Height;
                        width = height * sourceSize.Width / sourceSize.Height;
                    }
                    else
                    {
                        width = targetSize.Width;
                        height = width * sourceSize.Height / sourceSize.Width;
                    }
                    break;
                case (CroppingMode.Fit):

                    // Fit uses the opposite comparison so the result lies inside the target: the
                    // same 400x200 into 100x100 fails 2 < 1, so width becomes 100 and height 50.
                    if ((sourceSize.Width / sourceSize.Height) < (targetSize.Width / targetSize.Height))
                    {
                        height = targetSize.Height;
                        width = height * sourceSize.Width / sourceSize.Height;
                    }
                    else
                    {
                        width = targetSize.Width;
                        height = width * sourceSize.Height / sourceSize.Width;
                    }
                    break;
                default:
                    // Any mode other than Fill or Fit throws here.
                    throw new Exception("Invalid cropping mode: " + croppingMode.ToString() + DecodeString("\u008A", "'ßC^Ïµ"));
            }

            // Both sides are rounded with halves away from zero, so 33.5 becomes 34, and the ratio
            // can shift slightly as a result.
            Int32 roundedHeight = (Int32)Math.Round(height, MidpointRounding.AwayFromZero);
            Int32 roundedWidth = (Int32)Math.Round(width, MidpointRounding.AwayFromZero);

            return new SizeF(roundedWidth, roundedHeight);
        }

        public static RectangleF AlignRectangle(RectangleF bounds, SizeF size, CroppingMode croppingMode, Boolean force, Alignment alignment)
        {
            // Scaling happens before positioning, so the offsets depend on the scaled size; in
            // Fill mode that size can exceed the bounds, which puts the rectangle's left or top
            // edge before the bounds' edge.
            SizeF scaledSize = SizeHelper.ScaleSize(size, bounds.Size, croppingMode, force);
            PointF center = RectangleHelper.GetCenter(bounds);
            Single x = 0;

            // The horizontal position comes from the column of the alignment: the left edge,
            // centred, or the right edge minus the width; an alignment matched by no case leaves x
            // at 0.
            switch (alignment)
            {
                case (Alignment.TopLeft):
                case (Alignment.MiddleLeft):
                case (Alignment.BottomLeft):

                    x = bounds.Left;
                    break;
                case (Alignment.MiddleCenter):
                case (Alignment.TopCenter):
                case (Alignment.BottomCenter):

                    // For bounds 10,10,100,100 with a centre of 60,60 and a Fit result of 100x50,
                    // x is 60 - 50 = 10 and, for MiddleCenter, y is 60 - 25 = 35.
                    x = center.X - scaledSize.Width / 2;
                    break;
                case (Alignment.TopRight):
                case (Alignment.MiddleRight):
                case (Alignment.BottomRight):

                    x = bounds.Right - scaledSize.Width;
                    break;
            }

            Single y = 0;

            // The vertical position is chosen the same way from the row of the alignment; an
            // unmatched value leaves y at 0.
            switch (alignment)
            {
                case (Alignment.TopLeft):
                case (Alignment.TopCenter):
                case (Alignment.TopRight):

                    y = bounds.Top;
                    break;
                case (Alignment.MiddleCenter):
                case (Alignment.MiddleLeft):
                case (Alignment.MiddleRight):

                    y = center.Y - scaledSize.Height / 2;
                    break;
                case (Alignment.BottomLeft):
                case (Alignment.BottomCenter):
                case (Alignment.BottomRight):

                    y = bounds.Bottom - scaledSize.Height;
                    break;
            }

            return new RectangleF(x, y, scaledSize.Width, scaledSize.Height);
        }



        /// <summary>
        /// The seed is the sum of the first four key characters truncated to a Char, and character
        /// i is XORed with (seed + 7i) mod 255, so only its low eight bits change and applying the
        /// routine twice with the same key returns the input.
        /// </summary>
        private static String DecodeString(String encoded, String key)
        {
            Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
            Char[] chars = encoded.ToCharArray();

            for (Int32 i = 0; i < chars.Length; i++)
                chars[i] = (Char)(chars[i] ^ ((seed + i * 7) % 0xFF));

            return new String(chars);
        }

        // Goals:
        // • Maximize Size.
        // • Ratio is preserved.
        public static SizeF LimitArea(SizeF size, int maxArea)
        {
            // No resize needed?
            if (size.Width * size.Height <= maxArea)
                return size;

            // Determine ratio.
            Single ratio = size.Width / size.Height;

            // Solving w*h = maxArea with w = ratio*h gives h = sqrt(maxArea / ratio); for 400x100
            // and maxArea 10000 the ratio is 4 and h = sqrt(2500) = 50.
            Int32 newH = (Int32)Math.Round(Math.Sqrt(maxArea / ratio), 0, MidpointRounding.AwayFromZero);
            // Width follows from the rounded height, giving 200 in that example; because both
            // sides are rounded the area is approximate, e.g. 3x1 with maxArea 10 gives h =
            // round(1.83) = 2 and w = 6, an area of 12.
            Int32 newW = (Int32)Math.Round(newH * ratio, 0, MidpointRounding.AwayFromZero);

            return new SizeF(newW, newH);
        }
    }
}
