/*
 * Draws a tile frame with rounded top-left, top-right and bottom-left corners. The area outside
 * each rounded corner is painted in the background colour, and then a 1-unit outline follows the
 * rounded shape. The outline is dashed in the highlight colour when highlighted and solid in the
 * border colour otherwise.
 */
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class TileBorder : Xwt.Canvas
    {
        public TileBorder (double cornerRadius, Color backgroundColor, Color borderColor, Color highlightColor, bool highlighted)
        {
            this.cornerRadius = cornerRadius;
            this.backgroundColor = backgroundColor;
            this.borderColor = borderColor;
            this.highlightColor = highlightColor;
            this.highlighted = highlighted;
        }
        private double cornerRadius;
        private Color backgroundColor;
        private Color borderColor;
        private Color highlightColor;
        private bool highlighted;
        protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
        {
            double lineWidth = 1;
            double outerLineWidth = 2;
            double halfLine = lineWidth * .5;
            // Outer rectangle
            ctx.SetColor(backgroundColor);
            ctx.SetLineWidth(outerLineWidth);
            ctx.Rectangle(Bounds);
            ctx.Stroke();
            // Bottom left corner
            ctx.SetColor(backgroundColor);
            ctx.SetLineWidth(lineWidth);
            // Each corner patch is the region between the square corner and its arc. FillPreserve
            // keeps the path, so the stroke that follows paints the patch edge in the same colour.
            // Angles are in degrees, so 90 to 180 is the lower-left quarter.
            ctx.MoveTo(0, Bounds.Height);
            ctx.LineTo(cornerRadius, Bounds.Height);
            ctx.Arc(cornerRadius, Bounds.Height - cornerRadius, cornerRadius, 90, 180);
            ctx.LineTo(0, Bounds.Height - cornerRadius);
            ctx.ClosePath();
            ctx.FillPreserve();
            ctx.Stroke();
            // Top left corner
            ctx.MoveTo(0, 0);
            ctx.LineTo(0, cornerRadius);
            ctx.Arc(cornerRadius, cornerRadius, cornerRadius, 180, 270);
            ctx.LineTo(cornerRadius, 0);
            ctx.ClosePath();
            ctx.FillPreserve();
            ctx.Stroke();
            // Top right corner
            ctx.MoveTo(Bounds.Width, 0);
            ctx.LineTo(Bounds.Width - cornerRadius, 0);
            ctx.Arc(Bounds.Width - cornerRadius, cornerRadius, cornerRadius, 270, 0);
            ctx.LineTo(Bounds.Width, cornerRadius);
            ctx.ClosePath();
            ctx.FillPreserve();
            ctx.Stroke();
            // Inner outline
            ctx.MoveTo(Bounds.Width - halfLine, Bounds.Height - halfLine);
            ctx.LineTo(cornerRadius + halfLine, Bounds.Height - halfLine);
            ctx.Arc(cornerRadius + halfLine, Bounds.Height - halfLine - cornerRadius, cornerRadius, 90, 180);
            ctx.LineTo(halfLine, cornerRadius + halfLine);
            ctx.Arc(cornerRadius + halfLine, cornerRadius + halfLine, cornerRadius, 180, 270);
            ctx.LineTo(Bounds.Width - halfLine - cornerRadius, halfLine);
            ctx.Arc(Bounds.Width - halfLine - cornerRadius, cornerRadius + halfLine, cornerRadius, 270, 0);
            ctx.ClosePath();
            // When highlighted the outline uses dashes of 5 on and 5 off; SetLineDash(0) with no
            // lengths switches back to a solid line.
            if (highlighted)
            {
                ctx.SetColor(highlightColor);
                ctx.SetLineWidth(lineWidth);
                ctx.SetLineDash(0, 5, 5);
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
