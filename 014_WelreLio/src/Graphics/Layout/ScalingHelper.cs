/*
 * Scales a content size into a box while keeping its proportions, and places the result inside the
 * box. ResizeAndAlign calls ResizeToFit with the box size, then sets the position from a nine-way
 * alignment. ScalePixelCountToFit instead shrinks a size to fit a pixel budget. Heights must be
 * nonzero because the ratios divide by them.
 */
using System;
using CoreFx.System.Drawing;
using Size = CoreFx.System.Drawing.Size;

namespace WelreLio.Graphics.Layout
{
    public static class ScalingHelper
    {
        public static Size ResizeToFit(Size size, Size maxSize, ResizeType resizeType, bool enlarge=false)
        {
            // Content that already fits comes back unchanged unless enlarge is set, even when
            // resizeType is not supported.
            if (size.Width <= maxSize.Width
                && size.Height <= maxSize.Height
                && !enlarge)
                return size;

            float height, width;
            // Fill covers the box, so one side may exceed it. For example, 400x200 into 100x100
            // has ratio 2 over 1, so it takes height 100 and width 100*400/200 = 200.
            if (resizeType == ResizeType.Fill)
            {
                if (size.Width/size.Height > maxSize.Width/maxSize.Height)
                {
                    height = maxSize.Height;
                    width = height * size.Width / size.Height;
                }
                else
                {
                    width = maxSize.Width;
                    height = width * size.Height / size.Width;
                }
            }
            else if (resizeType == ResizeType.Fit)
            {
                // Fit keeps all of the content inside the box by reversing the comparison, so the
                // same input gives 100x50.
                if (size.Width / size.Height < maxSize.Width / maxSize.Height)
                {
                    height = maxSize.Height;
                    width = height * size.Width / size.Height;
                }
                else
                {
                    width = maxSize.Width;
                    height = width * size.Height / size.Width;
                }
            }
            else
                throw new Exception(Decode("ì®¢¶¥¹\u0080\u009E\u0094\u009C Nct{FyRYS#\u001E \"\u000E\u000CPU", ")M\u0082À\u0008Nâ·ì") + resizeType.ToString() + Decode("\u0016", "/ì:Ýzù9Á"));

            // Away-from-zero rounding turns 12.5 into 13, not 12.
            return new Size((int)Math.Round(width, MidpointRounding.AwayFromZero), (int)Math.Round(height, MidpointRounding.AwayFromZero));

        }

        public static Rect ResizeAndAlign(Rect bounds, Size contentSize, ResizeType resizeType, bool enlarge, Model.Enums.Alignment alignment)
        {
            var size = ResizeToFit(contentSize, bounds.Size, resizeType, enlarge);

            var center = RectHelper.GetCenter(bounds);

            float left = 0;
            // Right alignment with Right 300 and width 200 gives left 100. An alignment that
            // matches no case leaves left at 0, and the vertical switch below does the same for
            // top.
            switch (alignment)
            {
                case Model.Enums.Alignment.TopLeft:
                case Model.Enums.Alignment.MiddleLeft:
                case Model.Enums.Alignment.BottomLeft:
                    left = bounds.Left;
                    break;
                case Model.Enums.Alignment.MiddleCenter:
                case Model.Enums.Alignment.TopCenter:
                case Model.Enums.Alignment.BottomCenter:
                    left = center.X - size.Width / 2f;
                    break;
                case Model.Enums.Alignment.TopRight:
                case Model.Enums.Alignment.MiddleRight:
                case Model.Enums.Alignment.BottomRight:
                    left = bounds.Right - size.Width;
                    break;
            }


            float top = 0;
            switch (alignment)
            {
                case Model.Enums.Alignment.TopLeft:
                case Model.Enums.Alignment.TopCenter:
                case Model.Enums.Alignment.TopRight:
                    top = bounds.Top;
                    break;
                case Model.Enums.Alignment.MiddleCenter:
                case Model.Enums.Alignment.MiddleLeft:
                case Model.Enums.Alignment.MiddleRight:
                    top = center.Y - size.Height / 2f;
                    break;
                case Model.Enums.Alignment.BottomLeft:
                case Model.Enums.Alignment.BottomCenter:
                case Model.Enums.Alignment.BottomRight:
                    top = bounds.Bottom - size.Height;
                    break;

            }

            return new Rect(
                left,
                top,
                size.Width,
                size.Height);
        }

        public static Size ScalePixelCountToFit(Size size, int maxPixelCount)
        {
            if (size.Width * size.Height > maxPixelCount)
            {
                var aspectRatio = size.Width / size.Height;
                // r is the new height, taken from area = ratio * r * r. For 400x200 with a budget
                // of 20000, the ratio is 2 and r = sqrt(10000) = 100, giving 200x100.
                var r = (int)Math.Round(Math.Sqrt(maxPixelCount / aspectRatio), 0, System.MidpointRounding.AwayFromZero);
                return new Size((int)Math.Round(r * aspectRatio, 0, System.MidpointRounding.AwayFromZero), r);
            }
            return size;
        }

        /// <summary>
        /// XORs each character with a mask made from the sum of the key's first four characters
        /// plus seven per position, modulo 255. The key therefore needs at least four characters,
        /// and a second pass with the same key restores the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char num = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)num + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
