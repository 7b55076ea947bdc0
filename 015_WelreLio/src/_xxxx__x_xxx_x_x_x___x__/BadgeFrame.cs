/*
 * Draws a badge frame on a canvas using the radius and colors given to the constructor, and reads
 * them again on every repaint. First it strokes the full bounds in the fill color. Then it fills
 * the bottom-left, top-left and top-right corner areas outside a quarter arc. Last it strokes an
 * outline that is rounded at those three corners and square at the bottom right, dashed or solid
 * depending on the flag.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    /// <summary>
    /// Draws the rounded frame of a badge, dashed when the badge is shown in the details board.
    /// </summary>
    public class BadgeFrame : Canvas
    {
        /// <summary>
        /// Used for both the corner fills and the outline arcs, in the same units as Bounds.
        /// </summary>
        private double radius;
        private Color fillColor;
        private Color borderColor;
        private Color dashColor;
        private bool isDashed;
        public BadgeFrame(double radius, Color fillColor, Color borderColor, Color dashColor, bool isDashed)
        {
            this.radius = radius;
            this.fillColor = fillColor;
            this.borderColor = borderColor;
            this.dashColor = dashColor;
            this.isDashed = isDashed;


        }
        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            var lineWidth = 1.0; //overlap
            var backgroundLineWidth = 2.0; //stroke width
            // Moves the outline inward so the 1.0-wide stroke stays inside the bounds. For a width
            // of 256, the right edge runs at 255.5, so the stroke covers 255 to 256.
            var half = lineWidth * 0.5; //half

            // Draw a rectangle in the back (for easy selection and click etc.)
            ctx.SetColor(fillColor);
            ctx.SetLineWidth(backgroundLineWidth);
            ctx.Rectangle(Bounds);
            ctx.Stroke();

            // Bottom left
            ctx.SetColor(fillColor);
            ctx.SetLineWidth(lineWidth);
            ctx.MoveTo(0, Bounds.Height);
            ctx.LineTo(radius, Bounds.Height);
            // The arc is centred at (radius, Height - radius) and sweeps from 90 to 180 degrees,
            // so the closed path covers only the area outside the curve.
            ctx.Arc(radius, Bounds.Height - radius, radius, 90, 180);
            ctx.LineTo(0, Bounds.Height - radius);
            ctx.ClosePath();
            // Keeps the path so the stroke that follows also paints its edge in the fill color.
            ctx.FillPreserve();
            ctx.Stroke();

            // Top left
            ctx.MoveTo(0, 0);
            ctx.LineTo(0, radius);
            ctx.Arc(radius, radius, radius, 180, 270);
            ctx.LineTo(radius, 0);
            ctx.ClosePath();
            ctx.FillPreserve();
            ctx.Stroke();

            // Top right
            ctx.MoveTo(Bounds.Width, 0);
            ctx.LineTo(Bounds.Width - radius, 0);
            ctx.Arc(Bounds.Width - radius, radius, radius, 270, 0);
            ctx.LineTo(Bounds.Width, radius);
            ctx.ClosePath();
            ctx.FillPreserve();
            ctx.Stroke();

            // Rounded outline
            ctx.MoveTo(Bounds.Width - half, Bounds.Height - half);
            ctx.LineTo(radius + half, Bounds.Height - half);
            ctx.Arc(radius + half, Bounds.Height - half - radius, radius, 90, 180);
            ctx.LineTo(half, radius + half);
            ctx.Arc(radius + half, radius + half, radius, 180, 270);
            ctx.LineTo(Bounds.Width - half - radius, half);
            ctx.Arc(Bounds.Width - half - radius, radius + half, radius, 270, 0);
            ctx.ClosePath();
            
            if (isDashed)
            {
                ctx.SetColor(dashColor);
                ctx.SetLineWidth(lineWidth);
                // Draws 5 units on, 5 units off, starting at dash offset 0.
                ctx.SetLineDash(0, new double[] { 5, 5 });
            }
            else
            {
                ctx.SetColor(borderColor);
                ctx.SetLineWidth(lineWidth);
                ctx.SetLineDash(0);
            }

            ctx.Stroke();
        }
    }
}
