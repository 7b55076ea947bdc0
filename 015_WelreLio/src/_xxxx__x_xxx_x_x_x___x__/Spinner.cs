using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class Spinner : Canvas
    {
        private DateTime startTime;

        /// <summary>
        /// Dispose of the spinner
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _x_xx__xx__x_xxx___x_xx_.Platform._x____x__xxxxxxxxxxxx_x(OnUpdate);
        }

        // Refresh the canvas on the update event so we will animate fluently
        private void OnUpdate(object sender, EventArgs e)
        {
            QueueDraw();
        }

        /// <summary>
        /// Amount of time to rotate 360 degrees in seconds
        /// </summary>
        public double RotationDuration = 3.0;

        /// <summary>
        /// The accent color of the spinner
        /// </summary>
        public Color AccentColor = Colors.Black;

        /// <summary>
        /// Amount of petals in the spinner
        /// </summary>
        public int PetalCount = 12;

        public Spinner()
        {
            startTime = DateTime.Now;
            _x_xx__xx__x_xxx___x_xx_.Platform.__x_xx_xxxxx__xxxx__x_x(OnUpdate);

            WidthRequest = 20;
            HeightRequest = 20;

            if (_x_xx__xx__x_xxx___x_xx_.IsDarkTheme)
            {
                AccentColor = Colors.White;
            }
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            // Calculate the position in the animation
            var progress = ((DateTime.Now - startTime).TotalMilliseconds % (RotationDuration * 1000)) / (RotationDuration * 1000);
            DrawSpinner(ctx, Bounds, progress);
        }

        private void DrawSpinner(Context ctx, Rectangle bounds, double progress)
        {
            var size = Math.Min(bounds.Height, bounds.Width);
            ctx.SetLineWidth(size / 10);
            ctx.Translate(bounds.Center);
            ctx.Rotate(progress * 360);
            for (var petal = 0; petal < PetalCount; petal++)
            {
                ctx.SetColor(AccentColor.WithAlpha(0.25 + (((0.75) / PetalCount) * petal)));
                ctx.Rotate(360d / PetalCount);
                ctx.MoveTo(size * 0.20, 0);
                ctx.LineTo(size * 0.45, 0);
                ctx.Stroke();
            }
        }
    }
}
