// Stand-in for CSharpMath's SkiaSharp painter (no registry serves CSharpMath): it keeps the state the
// program sets, measures the LaTeX source as plain text with SkiaSharp and draws that text; it typesets nothing.
using System;
using System.Drawing;
using CSharpMath.Rendering.FrontEnd;
using CSharpMath.Structures;
using SkiaSharp;

namespace CSharpMath.SkiaSharp
{
    public class MathPainter
    {
        public string LaTeX { get; set; }
        public SKColor TextColor { get; set; } = SKColors.Black;
        public SKColor ErrorColor { get; set; } = SKColors.Red;
        public bool AntiAlias { get; set; } = true;
        public float Magnification { get; set; } = 1f;
        public float FontSize { get; set; } = 20f;

        /// <summary>
        /// The size of the painted box: the widest source line by the line count, at FontSize times Magnification.
        /// </summary>
        public RectangleF Measure(float textPainterCanvasWidth)
        {
            using (SKPaint paint = CreatePaint())
            {
                string[] lines = Lines();
                float width = 0f;
                foreach (string line in lines)
                {
                    width = Math.Max(width, paint.MeasureText(line));
                }
                return new RectangleF(0f, 0f, width, paint.FontSpacing * lines.Length);
            }
        }

        /// <summary>
        /// Draws the source text; the box is aligned inside the canvas bounds less the padding and the offsets on each side.
        /// </summary>
        public void Draw(SKCanvas canvas, TextAlignment alignment = TextAlignment.TopLeft, Thickness padding = default, float offsetX = 0f, float offsetY = 0f)
        {
            RectangleF size = Measure(float.PositiveInfinity);
            SKRect bounds = canvas.LocalClipBounds;
            float left = bounds.Left + padding.Left + offsetX;
            float top = bounds.Top + padding.Top + offsetY;
            float freeWidth = bounds.Right - padding.Right - offsetX - left - size.Width;
            float freeHeight = bounds.Bottom - padding.Bottom - offsetY - top - size.Height;
            float x = left + Place(freeWidth, (alignment & TextAlignment.Left) != 0, (alignment & TextAlignment.Right) != 0);
            float y = top + Place(freeHeight, (alignment & TextAlignment.Top) != 0, (alignment & TextAlignment.Bottom) != 0);
            using (SKPaint paint = CreatePaint())
            {
                foreach (string line in Lines())
                {
                    y += -paint.FontMetrics.Ascent;
                    canvas.DrawText(line, x, y, paint);
                    y += paint.FontMetrics.Descent + paint.FontMetrics.Leading;
                }
            }
        }

        private static float Place(float free, bool start, bool end)
        {
            if (free <= 0f || start)
            {
                return 0f;
            }
            return end ? free : free / 2f;
        }

        private string[] Lines()
        {
            return (LaTeX ?? string.Empty).Replace("\r\n", "\n").Split('\n');
        }

        private SKPaint CreatePaint()
        {
            return new SKPaint
            {
                Color = TextColor,
                IsAntialias = AntiAlias,
                TextSize = FontSize * Magnification,
                Typeface = SKTypeface.Default,
            };
        }
    }
}
