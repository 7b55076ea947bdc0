/*
 * Does the size-fitting and placement math for content drawn inside a box. ScaleSize fits a source
 * size to a target while keeping the aspect ratio, either covering the target or fitting inside
 * it, and rounds the result to whole units. GetAlignedBounds calls ScaleSize, then places the
 * scaled size inside the bounds using one of nine alignments. LimitArea separately shrinks a size
 * whose area is over a cap, keeping its aspect ratio.
 */
using CoreFx.System.Drawing;

namespace WelreLio.Graphics.Layout
{
    public static class LayoutHelper
    {
        public static SizeF ScaleSize(
            SizeF sourceSize,
            SizeF targetSize,
            ImageScaleMode scaleMode,
            bool alwaysScale = false)
        {
            // When the source already fits inside the target and alwaysScale is false, it is
            // returned unchanged, so small content is never enlarged unless alwaysScale is set.
            SizeF result;
            if (sourceSize.Width <= targetSize.Width &&
                       sourceSize.Height <= targetSize.Height && alwaysScale == false)
            {
                result = sourceSize;
            }
            else
            {
                float fHeight;
                float fWidth;
                // Matches the side that makes the result cover the whole target. Source 200x100
                // (ratio 2) into target 100x100 (ratio 1): 2 > 1, so height becomes 100 and width
                // 200, which spills past the target width. A zero source height makes the ratio
                // infinite or NaN under float division rather than throwing.
                if (scaleMode == ImageScaleMode.AllPixels)
                {
                    if (sourceSize.Width / sourceSize.Height >
                        targetSize.Width / targetSize.Height)
                    {
                        fHeight = targetSize.Height;
                        fWidth = fHeight * sourceSize.Width / sourceSize.Height;
                    }
                    else
                    {
                        fWidth = targetSize.Width;
                        fHeight = fWidth * sourceSize.Height / sourceSize.Width;
                    }
                }
                else
                {
                    // Any mode other than the two handled throws a plain System.Exception whose
                    // message includes the mode.
                    if (scaleMode != ImageScaleMode.MaximumPixels)
                        throw new System.Exception(Decode("", "\u009DX4¯[ç\u0002|¿Ù") + scaleMode + Decode("\u0080", "3\u009A~V\u0080"));
                    // Uses the opposite comparison so the result fits inside the target. The same
                    // 200x100 into 100x100 gives 2 < 1 false, so width becomes 100 and height 50.
                    if (sourceSize.Width / sourceSize.Height <
                        targetSize.Width / targetSize.Height)
                    {
                        fHeight = targetSize.Height;
                        fWidth = fHeight * sourceSize.Width / sourceSize.Height;
                    }
                    else
                    {
                        fWidth = targetSize.Width;
                        fHeight = fWidth * sourceSize.Height / sourceSize.Width;
                    }
                }
                // Rounds each side to a whole number with halves going away from zero, so 66.5
                // becomes 67, then casts it back to float.
                result = new SizeF((float)(int)System.Math.Round(fWidth, System.MidpointRounding.AwayFromZero), (float)(int)System.Math.Round(fHeight, System.MidpointRounding.AwayFromZero));
            }
            return result;
        }

        /// <summary>
        /// The scaled size can be larger than the bounds in AllPixels mode, and then the offsets
        /// leave the bounds. Bounds (0,0,100,100) with content 200x100, AllPixels and MiddleCenter:
        /// scaled size 200x100, center (50,50), x = 50 - 100 = -50, y = 50 - 50 = 0.
        /// </summary>
        public static RectangleF GetAlignedBounds(
            RectangleF bounds,
            SizeF contentSize,
            ImageScaleMode scaleMode,
            bool alwaysScale,
            WelreLio.Common.Enums.Alignment alignment)
        {
            SizeF scaledSize =
                WelreLio.Graphics.Layout.LayoutHelper.ScaleSize(contentSize, bounds.Size, scaleMode, alwaysScale);
            PointF center =
                RectangleExtensions.GetCenter(bounds);
            float x = 0f;
            // An alignment value not listed here leaves x at 0, an absolute coordinate rather than
            // one relative to the bounds; the vertical switch below treats y0 the same way.
            switch (alignment)
            {
                case WelreLio.Common.Enums.Alignment.
                        TopLeft:
                case WelreLio.Common.Enums.Alignment.
                        MiddleLeft:
                case WelreLio.Common.Enums.Alignment.
                        BottomLeft:
                    x = bounds.Left;
                    break;
                case WelreLio.Common.Enums.Alignment.
                        MiddleCenter:
                case WelreLio.Common.Enums.Alignment.
                        TopCenter:
                case WelreLio.Common.Enums.Alignment.
                        BottomCenter:
                    x = center.X -
                           scaledSize.Width / 2f;
                    break;
                case WelreLio.Common.Enums.Alignment.
                        TopRight:
                case WelreLio.Common.Enums.Alignment.
                        MiddleRight:
                case WelreLio.Common.Enums.Alignment.
                        BottomRight:
                    x = bounds.Right -
                           scaledSize.Width;
                    break;
            }
            float y0 = 0f;
            switch (alignment)
            {
                case WelreLio.Common.Enums.Alignment.
                        TopLeft:
                case WelreLio.Common.Enums.Alignment.
                        TopCenter:
                case WelreLio.Common.Enums.Alignment.
                        TopRight:
                    y0 = bounds.Top;
                    break;
                case WelreLio.Common.Enums.Alignment.
                        MiddleCenter:
                case WelreLio.Common.Enums.Alignment.
                        MiddleLeft:
                case WelreLio.Common.Enums.Alignment.
                        MiddleRight:
                    y0 = center.Y -
                            scaledSize.Height / 2f;
                    break;
                case WelreLio.Common.Enums.Alignment.
                        BottomLeft:
                case WelreLio.Common.Enums.Alignment.
                        BottomCenter:
                case WelreLio.Common.Enums.Alignment.
                        BottomRight:
                    y0 = bounds.Bottom -
                            scaledSize.Height;
                    break;
            }
            return new RectangleF(x, y0,
                scaledSize.Width, scaledSize.Height);
        }

        /// <summary>
        /// Solves width times height = maxArea with width = height times aspect: height is the
        /// rounded square root of maxArea over aspect, and width is height times aspect, rounded.
        /// Example: 400x100 with cap 10000 has area 40000, aspect 4, height sqrt(2500) = 50, width
        /// 200. Rounding can leave the area slightly above the cap.
        /// </summary>
        public static SizeF LimitArea(SizeF size,
            int maxArea)
        {
            if (size.Width * size.Height >
                         maxArea)
            {
                float aspect = size.Width / size.Height;
                var y = (int)System.Math.Round(System.Math.Sqrt(maxArea / aspect), 0,
                    System.MidpointRounding.AwayFromZero);
                return new SizeF((float)(int)System.Math.Round(y * aspect, 0, System.MidpointRounding.AwayFromZero), y);
            }

            return size;
        }

        /// <summary>
        /// Same XOR algorithm as the Decode in UserIdentity, used here for the exception message.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char sub = (char) (key[0] + key[1] + key[2] + 
                               key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char) (chars[i] ^ (sub + (i * 7)) % 255);
            return new string(chars);
        }
    }
}
