/*
 * Draws a filled circle at a fixed center and radius in the current color, outlined by a darker
 * shade of that color, and overlays a small black X at the center when the picker is selected.
 * Setting the color or changing the selected flag queues a redraw. OnDraw always routes through
 * the virtual DrawColorPicker, so a subclass can replace the drawing without touching OnDraw.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    public class ColorPicker : Canvas
    {
        private Color _selectedColor;
        private bool selected;
        /// <summary>
        /// Center and radius are canvas coordinates fixed by the constructor; they are not derived
        /// from the widget's size.
        /// </summary>
        protected double xCenter, yCenter, radius;

        public Color SelectedColor
        {
            get { return _selectedColor; }
            set
            {
                _selectedColor = value;
                QueueDraw();
            }
        }

        public bool Selected
        {
            get
            {
                return selected;
            }

            set
            {
                // Setting the current value returns early and keeps the color; any real change in
                // either direction resets the color to white.
                if (selected == value)
                {
                    return;
                }

                selected = value;
                _selectedColor = Xwt.Drawing.Colors.White;
                QueueDraw();
            }
        }

        public ColorPicker(Color color, double rad, double x, double y)
        {
            SelectedColor = color;
            radius = rad;
            xCenter = x;
            yCenter = y;
        }

        protected virtual void DrawColorPicker(Context ctx, Rectangle rect)
        {
            // Xwt arc angles are in degrees, so 0 to 360 traces the full circle.
            ctx.Arc(xCenter, yCenter, radius, 0, 360);

            ctx.SetColor(SelectedColor);
            ctx.Fill();

            var sc = TheRes.GetDarkerColor(SelectedColor);

            // Shrinking the radius by 0.5 pulls the outline inward so it sits on the rim of the
            // fill.
            ctx.Arc(xCenter, yCenter, radius - 0.5, 0, 360);

            ctx.SetColor(sc);
            ctx.Stroke();

            if (Selected)
            {
                // For a center at (10, 10), the strokes run from (7.5, 7.5) to (12.5, 12.5) and
                // from (12.5, 7.5) to (7.5, 12.5).
                var offset = 2.5;

                ctx.MoveTo(new Xwt.Point(xCenter - offset, yCenter - offset));
                ctx.LineTo(xCenter + offset, yCenter + offset);
                ctx.SetColor(Xwt.Drawing.Colors.Black);
                ctx.Stroke();

                ctx.MoveTo(new Xwt.Point(xCenter + offset, yCenter - offset));
                ctx.LineTo(xCenter - offset, yCenter + offset);
                ctx.SetColor(Xwt.Drawing.Colors.Black);
                ctx.Stroke();
            }
        }

        protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
        {
            // The dirty rectangle is passed on, but the base drawing does not use it and paints
            // the whole circle.
            DrawColorPicker(ctx, dirtyRect);
        }
    }
}
