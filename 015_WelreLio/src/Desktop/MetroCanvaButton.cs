/*
 * Draws a round button as a filled circle with a border colour derived from the fill, optionally
 * overlaid with a black X. Setting ButtonColor or changing ShowCross queues a redraw, and
 * subclasses can replace the drawing by overriding DrawButton.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    public class MetroCanvaButton : Xwt.Canvas
    {
        private Color _color;
        private bool _showCross;
        protected double CenterX;
        protected double CenterY;
        protected double Radius;

        public Color ButtonColor
        {
            get { return _color; }
            set
            {
                _color = value;
                QueueDraw();
            }
        }
        /// <summary>
        /// Changing the flag also resets the fill to white. Setting the current value again keeps
        /// the colour and skips the redraw.
        /// </summary>
        public bool ShowCross
        {
            get { return _showCross; }
            set
            {
                if (_showCross == value)
                    return;
                _showCross = value;
                _color = Colors.White;
                QueueDraw();
            }
        }

        /// <summary>
        /// The centre and radius are in the canvas's own coordinates, and DrawButton does not use
        /// the bounds to place the circle.
        /// </summary>
        public MetroCanvaButton(Color color, double radius, double centerX, double centerY)
        {
            ButtonColor = color;
            Radius = radius;
            CenterX = centerX;
            CenterY = centerY;
        }


        /// <summary>
        /// The border circle uses Radius − 0.5, so its stroke sits just inside the filled disc's
        /// edge. The cross arms reach 2.5 units each way from the centre; for example, centre
        /// (10,10) gives diagonals between (7.5,7.5) and (12.5,12.5).
        /// </summary>
        protected virtual void DrawButton(Context context, Rectangle bounds)
        {
            context.Arc(CenterX, CenterY, Radius, 0, 360);
            context.SetColor(ButtonColor);
            context.Fill();
            Color borderColor = UiUtils.GetBorderColor(ButtonColor);
            context.Arc(CenterX, CenterY, Radius - 0.5, 0, 360);
            context.SetColor(borderColor);
            context.Stroke();
            if (ShowCross)
            {
                double crossHalf = 2.5;
                context.MoveTo(new Point(CenterX - crossHalf, CenterY - crossHalf));
                context.LineTo(CenterX + crossHalf, CenterY + crossHalf);
                context.SetColor(Colors.Black);
                context.Stroke();

                context.MoveTo(new Point(CenterX + crossHalf, CenterY - crossHalf));
                context.LineTo(CenterX - crossHalf, CenterY + crossHalf);
                context.SetColor(Colors.Black);
                context.Stroke();
            }
        }

        protected override void OnDraw(Context context, Rectangle bounds)
        {
            DrawButton(context, bounds);
        }
    }
}
