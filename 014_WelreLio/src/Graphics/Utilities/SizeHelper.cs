/*
 * Computes display sizes and placements. ScaleToFit resizes a size to a bounds size while keeping
 * its aspect ratio. AlignInBounds places that scaled size inside a rectangle using a nine-way
 * alignment. LimitArea shrinks a size to a maximum area. No state is shared between the static
 * methods.
 */
using System;
using CoreFx.System.Drawing;
// join: the scale mode, alignment and centre helper of its built twin WelreLio.Core.Maths.SizeMath (the same members)
using ScaleMode = WelreLio.Core.Maths.ZoomMode;
using GeometryHelper = WelreLio.Core.Maths.GeometryHelper;

namespace WelreLio.Graphics.Utilities {
    public static class SizeHelper {
        public static SizeF ScaleToFit(SizeF size, SizeF bounds, ScaleMode mode, bool alwaysScale = false) {
            // A size already inside the bounds comes back unchanged and unrounded unless
            // alwaysScale is set, and this holds in Fill mode as well as Fit.
            if (size.Width <= bounds.Width && size.Height <= bounds.Height && !alwaysScale) {
                return size;
            }
            float height, width;
            // Fill covers the bounds, so one side overflows. For example, 200x100 into 100x100 has
            // aspect 2 > 1, which gives height 100 and width 200.
            if (mode == ScaleMode.Fill) {
                if (size.Width / size.Height > bounds.Width / bounds.Height) {
                    height = bounds.Height;
                    width = height * size.Width / size.Height;
                } else {
                    width = bounds.Width;
                    height = width * size.Height / size.Width;
                }
            } else if (mode == ScaleMode.Fit) {
                if (size.Width / size.Height < bounds.Width / bounds.Height) {
                    height = bounds.Height;
                    width = height * size.Width / size.Height;
                } else {
                    width = bounds.Width;
                    height = width * size.Height / size.Width;
                }
            } else {
                // Any mode other than Fill and Fit ends in an exception.
                throw new Exception(Decode("âÐ\u00A0´£¿\u0082\u009C\u008A\u0092ÝLar}D{LWQ!\u0018& \u000C\u0002NW", "") + mode.ToString() + Decode("1", "8Þ¸C\u008DPýf"));
            }
            // Both sides are rounded half away from zero to whole numbers, so 49.5 becomes 50.
            return new SizeF((float)(int)Math.Round((double)width, MidpointRounding.AwayFromZero), (float)(int)Math.Round((double)height, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Scales first, then picks x by column and y by row; an alignment matching no case leaves
        /// that coordinate at 0. Fill can exceed the bounds, so right-aligning width 200 in bounds
        /// at X 0 with width 100 gives x = -100.
        /// </summary>
        public static RectangleF AlignInBounds(RectangleF bounds, SizeF size, ScaleMode mode, bool alwaysScale, WelreLio.Data.Definitions.Alignment alignment) {
            SizeF scaled = ScaleToFit(size, bounds.Size, mode, alwaysScale);
            PointF center = GeometryHelper.GetCenter(bounds);
            float x = 0f;
            switch (alignment) {
            case WelreLio.Data.Definitions.Alignment.TopLeft:
            case WelreLio.Data.Definitions.Alignment.MiddleLeft:
            case WelreLio.Data.Definitions.Alignment.BottomLeft:
                x = bounds.X;
                break;
            case WelreLio.Data.Definitions.Alignment.MiddleCenter:
            case WelreLio.Data.Definitions.Alignment.TopCenter:
            case WelreLio.Data.Definitions.Alignment.BottomCenter:
                x = center.X - scaled.Width / 2f;
                break;
            case WelreLio.Data.Definitions.Alignment.TopRight:
            case WelreLio.Data.Definitions.Alignment.MiddleRight:
            case WelreLio.Data.Definitions.Alignment.BottomRight:
                x = bounds.Right - scaled.Width;
                break;
            }
            float y = 0f;
            switch (alignment) {
            case WelreLio.Data.Definitions.Alignment.TopLeft:
            case WelreLio.Data.Definitions.Alignment.TopCenter:
            case WelreLio.Data.Definitions.Alignment.TopRight:
                y = bounds.Y;
                break;
            case WelreLio.Data.Definitions.Alignment.MiddleCenter:
            case WelreLio.Data.Definitions.Alignment.MiddleLeft:
            case WelreLio.Data.Definitions.Alignment.MiddleRight:
                y = center.Y - scaled.Height / 2f;
                break;
            case WelreLio.Data.Definitions.Alignment.BottomLeft:
            case WelreLio.Data.Definitions.Alignment.BottomCenter:
            case WelreLio.Data.Definitions.Alignment.BottomRight:
                y = bounds.Bottom - scaled.Height;
                break;
            }
            return new RectangleF(x, y, scaled.Width, scaled.Height);
        }

        /// <summary>
        /// Keeps the aspect ratio with height = sqrt(maxArea / aspect). For example, 400x100 with
        /// maxArea 10000 has aspect 4, giving height 50 and width 200. Rounding each side can leave
        /// the area slightly off maxArea.
        /// </summary>
        public static SizeF LimitArea(SizeF size, int maxArea) {
            if (size.Width * size.Height > maxArea) {
                float aspect = size.Width / size.Height;
                int height = (int)Math.Round(Math.Sqrt((double)(maxArea / aspect)), 0, MidpointRounding.AwayFromZero);
                return new SizeF((float)(int)Math.Round((double)(height * aspect), 0, MidpointRounding.AwayFromZero), (float)height);
            }
            return size;
        }
        /// <summary>
        /// XORs character i with (seed + 7i) % 255, where seed is the char-truncated sum of the
        /// key's first four characters. The % is applied before the ^, and running it twice with
        /// the same key restores the text.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
