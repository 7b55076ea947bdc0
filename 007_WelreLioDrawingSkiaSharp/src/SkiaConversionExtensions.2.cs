using System.Linq;
using SkiaSharp;
using WelreLio.Core;

namespace WelreLio.Drawing.SkiaSharp
{
    /// <summary>
    /// Conversions from application drawing types to SkiaSharp types.
    /// </summary>
    public static class SkiaConversionExtensions
    {
        /// <summary>
        /// Converts a color to an SKColor.
        /// </summary>
        public static SKColor ToSKColor(this Color color)
        {
            // The packed ARGB int is reinterpreted as uint bit for bit, so negative values from
            // opaque colors keep alpha in the top byte.
            return new SKColor((uint)color.ToArgb());
        }

        /// <summary>
        /// Converts a rectangle to an SKRect.
        /// </summary>
        public static SKRect ToSKRect(this CoreFx.System.Drawing.RectangleF rectangle)
        {
            // SKRect takes edges rather than size, so width and height become Right minus Left and
            // Bottom minus Top.
            return new SKRect(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom);
        }
    }
}
