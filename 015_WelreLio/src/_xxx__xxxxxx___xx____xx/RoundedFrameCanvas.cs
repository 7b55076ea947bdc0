/*
 * Paints a one-pixel rounded frame around the widget, solid or dashed, and fills the areas outside
 * the rounded corners with CornerColor. Three corner wedges are filled first (bottom-left,
 * top-left and top-right), then the frame path is stroked over them, and its bottom-right corner
 * stays square. radius and isDashed are fixed at construction; the colours can change later, and a
 * change to CornerColor queues a redraw.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio._x_xxx__xx_xxx___;
namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class RoundedFrameCanvas : Canvas
    {
        private double radius;
        private Color cornerColor;
        public Color CornerColor
        {
            get => cornerColor;
            set
            {
                // Skips the redraw when the colour is unchanged.
                if (cornerColor == value)
                    return;
                cornerColor = value;
                QueueDraw();
            }
        }
        public Color BorderColor;
        public Color DashedBorderColor;
        private bool isDashed;
        public RoundedFrameCanvas(double radius, Color cornerColor,Color borderColor,Color dashedBorderColor ,bool isDashed)
        {
            this.radius = radius;
            CornerColor = cornerColor;
            BorderColor = borderColor;
            DashedBorderColor = dashedBorderColor;
            this.isDashed = isDashed;
        }
        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            double lineWidth = 1;
            double debugLineWidth = 2;
            double halfLineWidth = lineWidth * 0.5;
            // With UI testing on, an extra 2-pixel outline of Bounds is stroked in CornerColor.
            if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled)
            {
                ctx.SetColor(CornerColor);
                ctx.SetLineWidth(debugLineWidth);
                ctx.Rectangle(Bounds);
                ctx.Stroke();
            }
            ctx.SetColor(CornerColor);
            ctx.SetLineWidth(lineWidth);
            // Wedge between the bottom-left corner and the arc centred at (radius, Height-radius)
            // from 90 to 180 degrees. FillPreserve keeps the path, so the same outline is stroked
            // as well.
            ctx.MoveTo(0, Bounds.Height);
            ctx.LineTo(radius, Bounds.Height);
            ctx.Arc(radius, Bounds.Height - radius, radius, 90, 180);
            ctx.LineTo(0, Bounds.Height - radius);
            ctx.ClosePath();
            ctx.FillPreserve();
            ctx.Stroke();
            ctx.MoveTo(0, 0);
            ctx.LineTo(0, radius);
            ctx.Arc(radius, radius, radius, 180, 270);
            ctx.LineTo(radius, 0);
            ctx.ClosePath();
            ctx.FillPreserve();
            ctx.Stroke();
            ctx.MoveTo(Bounds.Width, 0);
            ctx.LineTo(Bounds.Width - radius, 0);
            ctx.Arc(Bounds.Width - radius, radius, radius, 270, 0);
            ctx.LineTo(Bounds.Width, radius);
            ctx.ClosePath();
            ctx.FillPreserve();
            ctx.Stroke();
            // The frame path is inset by half the line width, so a 1-pixel stroke at 0.5 covers
            // whole pixels inside Bounds. It starts at the bottom-right corner and ClosePath
            // returns there, which leaves that corner unrounded.
            ctx.MoveTo(Bounds.Width - halfLineWidth, Bounds.Height - halfLineWidth);
            ctx.LineTo(radius + halfLineWidth, Bounds.Height - halfLineWidth);
            ctx.Arc(radius + halfLineWidth, Bounds.Height - halfLineWidth - radius, radius, 90, 180);
            ctx.LineTo(halfLineWidth, radius + halfLineWidth);
            ctx.Arc(radius + halfLineWidth, radius + halfLineWidth, radius, 180, 270);
            ctx.LineTo(Bounds.Width - halfLineWidth - radius, halfLineWidth);
            ctx.Arc(Bounds.Width - halfLineWidth - radius, radius + halfLineWidth, radius, 270, 0);
            ctx.ClosePath();
            if (isDashed)
            {
                ctx.SetColor(DashedBorderColor);
                ctx.SetLineWidth(lineWidth);
                // Offset 0 with dashes 5 on and 5 off; the solid branch clears the dash pattern.
                ctx.SetLineDash(0, 5, 5);
            }
            else
            {
                ctx.SetColor(BorderColor);
                ctx.SetLineWidth(lineWidth);
                ctx.SetLineDash(0);
            }
            ctx.Stroke();
        }
    }
}
