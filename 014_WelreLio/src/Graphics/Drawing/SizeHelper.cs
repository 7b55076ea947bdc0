/*
 * Scales a size into bounds while keeping its aspect ratio, places the scaled size inside an area
 * by one of nine alignments, and caps a size at a maximum area. Place calls Resize and then sets x
 * and y independently from the alignment, while Resize and LimitArea round their computed sides to
 * whole numbers. Unscramble builds the text of the error Resize throws for an unsupported mode.
 */
using System;
// join: the resize mode and centre helper of its built twin WelreLio.Core.Maths.SizeMath (the same members)
using ResizeMode = WelreLio.Core.Maths.ZoomMode;
using RectangleExtensions = WelreLio.Core.Maths.GeometryHelper;

// ReSharper disable once CheckNamespace
namespace WelreLio.Graphics.Drawing {
    public static class SizeHelper {
        public static CoreFx.System.Drawing.SizeF Resize(CoreFx.System.Drawing.SizeF size, CoreFx.System.Drawing.SizeF bounds, ResizeMode mode, Boolean force = false) {
            // A size that already fits is returned as is, unrounded, unless force is set; with
            // force a smaller size is scaled up as well.
            if (size.Width <= bounds.Width && size.Height <= bounds.Height && !force) {
                return size;
            }
            Single height, width;
            // Fill matches the side that makes the result cover the bounds: 400x200 into 100x100
            // has ratio 2 above 1, so height becomes 100 and width 200, spilling past the bounds.
            if (mode == ResizeMode.Fill) {
                if (size.Width / size.Height > bounds.Width / bounds.Height) {
                    height = bounds.Height;
                    width = height * size.Width / size.Height;
                } else {
                    width = bounds.Width;
                    height = width * size.Height / size.Width;
                }
            } else if (mode == ResizeMode.Fit) {
                if (size.Width / size.Height < bounds.Width / bounds.Height) {
                    height = bounds.Height;
                    width = height * size.Width / size.Height;
                } else {
                    width = bounds.Width;
                    height = width * size.Height / size.Width;
                }
            } else {
                throw new Exception(Unscramble("ÌÎÂÖÅÙ\u00A0¾´¼ÿ¯\u0080\u0095\u009CfYrysC~@B.,pu", "Éèe\u0081¤\u008Dc(,,¾ð4\u0019á") + mode.ToString() + Unscramble("ñ", "µ¥J.Ñ"));
            }
            // Both sides are rounded half away from zero, so 12.5 becomes 13.
            return new CoreFx.System.Drawing.SizeF((Single) (Int32) Math.Round(width, MidpointRounding.AwayFromZero), (Single) (Int32) Math.Round(height, MidpointRounding.AwayFromZero));
        }

        public static CoreFx.System.Drawing.RectangleF Place(CoreFx.System.Drawing.RectangleF area, CoreFx.System.Drawing.SizeF size, ResizeMode mode, Boolean force, WelreLio.Data.Definitions.Alignment alignment) {
            CoreFx.System.Drawing.SizeF resized = Resize(size, area.Size, mode, force);
            CoreFx.System.Drawing.PointF center = RectangleExtensions.GetCenter(area);
            Single x = 0F;
            // An alignment outside these nine cases leaves x, and below it y, at 0 rather than at
            // an edge of the area.
            switch (alignment) {
                case WelreLio.Data.Definitions.Alignment.TopLeft:
                case WelreLio.Data.Definitions.Alignment.MiddleLeft:
                case WelreLio.Data.Definitions.Alignment.BottomLeft:
                    x = area.Left;
                    break;
                case WelreLio.Data.Definitions.Alignment.MiddleCenter:
                case WelreLio.Data.Definitions.Alignment.TopCenter:
                case WelreLio.Data.Definitions.Alignment.BottomCenter:
                    x = center.X - resized.Width / 2F;
                    break;
                case WelreLio.Data.Definitions.Alignment.TopRight:
                case WelreLio.Data.Definitions.Alignment.MiddleRight:
                case WelreLio.Data.Definitions.Alignment.BottomRight:
                    // With area (10,10,100,100) and a 100x50 result, BottomRight gives x = 110 -
                    // 100 = 10 and y = 110 - 50 = 60.
                    x = area.Right - resized.Width;
                    break;
            }
            Single y = 0F;
            switch (alignment) {
                case WelreLio.Data.Definitions.Alignment.TopLeft:
                case WelreLio.Data.Definitions.Alignment.TopCenter:
                case WelreLio.Data.Definitions.Alignment.TopRight:
                    y = area.Top;
                    break;
                case WelreLio.Data.Definitions.Alignment.MiddleCenter:
                case WelreLio.Data.Definitions.Alignment.MiddleLeft:
                case WelreLio.Data.Definitions.Alignment.MiddleRight:
                    y = center.Y - resized.Height / 2F;
                    break;
                case WelreLio.Data.Definitions.Alignment.BottomLeft:
                case WelreLio.Data.Definitions.Alignment.BottomCenter:
                case WelreLio.Data.Definitions.Alignment.BottomRight:
                    y = area.Bottom - resized.Height;
                    break;
            }
            return new CoreFx.System.Drawing.RectangleF(x, y, resized.Width, resized.Height);
        }

        public static CoreFx.System.Drawing.SizeF LimitArea(CoreFx.System.Drawing.SizeF size, Int32 maxArea) {
            // Keeps the aspect ratio by solving height from height * ratio * height = maxArea:
            // 400x200 with maxArea 5000 gives ratio 2, height sqrt(2500) = 50 and width 100.
            // Rounding each side can leave the area slightly off maxArea.
            if (size.Width * size.Height > maxArea) {
                Single ratio = size.Width / size.Height;
                Int32 newHeight = (Int32) Math.Round(Math.Sqrt(maxArea / ratio), 0, MidpointRounding.AwayFromZero);
                return new CoreFx.System.Drawing.SizeF((Single) (Int32) Math.Round(newHeight * ratio, 0, MidpointRounding.AwayFromZero), (Single) newHeight);
            }
            return size;
        }

        /// <summary>
        /// Seeds from the sum of the key's first four characters and XORs each character with (seed
        /// + 7i) % 255.
        /// </summary>
        private static String Unscramble(String text, String key) {
            Char seed = (Char) (key[0] + key[1] + key[2] + key[3]);
            Char[] chars = text.ToCharArray();
            for (Int32 i = 0; i < chars.Length; i++) {
                chars[i] = (Char) (chars[i] ^ (seed + (i * 7)) % 255);
            }
            return new String(chars);
        }
    }
}
