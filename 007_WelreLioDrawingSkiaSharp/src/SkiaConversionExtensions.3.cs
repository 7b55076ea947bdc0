/*
 * Extension methods that turn a Color and a RectangleF into their SkiaSharp equivalents, building
 * each result from the input's fields.
 */
using CoreFx.System.Drawing;

using SkiaSharp;

using WelreLio.Graphics;

namespace WelreLio.Drawing.SkiaSharp;

public static class SkiaConversionExtensions
{
    public static SKColor ToSKColor
        (this Color color)
    {
        // The cast to uint keeps the packed ARGB bits unchanged, and SKColor reads a uint in that
        // same ARGB order.
        var skColor = new SKColor((uint)color.ToArgb());
        return skColor;
    }

    public static SKRect ToSKRect(this RectangleF rectangle)
    {
        // SKRect takes four edges rather than an origin and a size, so Right and Bottom are passed
        // instead of Width and Height.
        var rect = new SKRect(
            rectangle.Left,
            rectangle.Top,
            rectangle.Right,
            rectangle.Bottom);

        return rect;
    }
}
