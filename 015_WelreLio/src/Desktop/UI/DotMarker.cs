/*
 * Xwt canvas that paints one circular marker at a fixed centre and radius: a filled disc, an
 * outline in a colour that contrasts with the fill, and a black X on top when IsApproximate is
 * set. Changing either property queues a redraw. OnDraw delegates to the virtual DrawMarker, so
 * subclasses can replace the drawing while reusing the protected centre and radius fields.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.UI
{
    /// <summary>
    /// Draws a filled circle with a contrasting outline, crossed out when the point is only approximate.
    /// </summary>
    public class DotMarker : Canvas
    {
        /// <summary>
        /// The fill color
        /// </summary>
        public Color FillColor
        {
            get
            {
                return _fillColor;
            }
            set
            {
                _fillColor = value;
                // Without this, the canvas keeps showing the old colour until something else
                // triggers a redraw.
                QueueDraw();
            }
        }
        private Color _fillColor;

        /// <summary>
        /// True to indicate that the point is not exact, but a very approximate indication.
        /// </summary>
        public bool IsApproximate
        {
            get
            {
                return _isApproximate;
            }
            set
            {
                // Only a real change does anything; setting the same value keeps the current fill
                // colour.
                if (_isApproximate != value)
                {
                    _isApproximate = value;
                    // Writes the field directly, so the fill becomes white whatever colour was set
                    // before; set FillColor after IsApproximate to keep a custom colour.
                    _fillColor = Colors.White;
                    QueueDraw();
                }
            }
        }
        private bool _isApproximate = false;

        protected double _centerX = 0;
        protected double _centerY = 0;
        protected double _radius = 0;

        public DotMarker(Color color, double radius, double centerX, double centerY)
        {
            // Going through the property also queues the first draw.
            FillColor = color;
            _radius = radius;
            _centerX = centerX;
            _centerY = centerY;
        }

        protected virtual void DrawMarker(Context ctx, Rectangle dirtyRect)
        {
            ctx.Arc(_centerX, _centerY, _radius, 0, 360);
            ctx.SetColor(FillColor);
            ctx.Fill();

            // outline
            Color outlineColor = UiHelpers.ContrastColor(FillColor);
            // The outline path is drawn half a unit inside the filled edge.
            ctx.Arc(_centerX, _centerY, _radius - .5, 0, 360);
            ctx.SetColor(outlineColor);
            ctx.Stroke();

            if (IsApproximate)
            {
                // cross
                double crossSize = 2.5;
                ctx.MoveTo(new Point(_centerX - crossSize, _centerY - crossSize));
                ctx.LineTo(_centerX + crossSize, _centerY + crossSize);
                ctx.SetColor(Colors.Black);
                ctx.Stroke();

                ctx.MoveTo(new Point(_centerX + crossSize, _centerY - crossSize));
                ctx.LineTo(_centerX - crossSize, _centerY + crossSize);
                ctx.SetColor(Colors.Black);
                ctx.Stroke();
            }
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            DrawMarker(ctx, dirtyRect);
        }
    }
}
