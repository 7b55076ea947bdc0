/*
 * Draws a ring of arms that turns once every PeriodSeconds. OnTick is handed to a platform helper
 * in the constructor and passed to another in Dispose, and each call queues a redraw. Every OnDraw
 * derives the rotation from the time since construction, and a dark theme switches the colour to
 * white.
 */
using System;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class BusySpinner : Xwt.Canvas
    {
        public double PeriodSeconds = 3;
        public Color SpinnerColor = Colors.Black;
        public int ArmCount = 12;
        public BusySpinner ()
        {
            startTime = DateTime.Now;
            _xxxxx_____x_xxxx___x.Platform.___xx__x_______xx__xxxx_(OnTick);
            WidthRequest = HeightRequest = 20;
            if (_xxxxx_____x_xxxx___x.IsDarkTheme)
            {
                SpinnerColor = Colors.White;
            }
        }
        private DateTime startTime;
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _xxxxx_____x_xxxx___x.Platform._xx_xxx_x__x__xx_xxx_x(OnTick);
        }
        private void OnTick(object sender, EventArgs e)
        {
            QueueDraw();
        }
        protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
        {
            // With PeriodSeconds at 3 and 4.5 s elapsed: 4500 % 3000 = 1500, giving progress 0.5
            // and a 180-degree turn.
            var elapsed = (DateTime.Now - startTime) .TotalMilliseconds % (PeriodSeconds * 1000);
            DrawSpinner(ctx, Bounds, elapsed / (PeriodSeconds * 1000));
        }
        private void DrawSpinner(Context ctx, Xwt.Rectangle bounds, double progress)
        {
            double size = Math.Min(bounds.Height, bounds.Width);
            ctx.SetLineWidth(size / 10);
            // Move the origin to the center
            ctx.Translate(bounds.Center);
            // Rotate the whole spinner by the animation progress
            ctx.Rotate(progress * 360);

            // Arm alpha rises from 0.25 by 0.75 / ArmCount per arm, so with 12 arms it ends at
            // 0.9375, and each arm is turned 30 degrees from the last. A default 20-unit spinner
            // draws 2-unit lines from radius 4 to 9. An ArmCount of zero draws nothing.
            for (int i = 0; i < ArmCount; i++)
            {
                // Set the color with increasing alpha
                ctx.SetColor(_x_x_x_x_x_xxx_xx_____x._x_x_x__x____xxxx_xxxx_x(SpinnerColor, 0.25 + (0.75 / ArmCount * i)));

                // Rotate to the next arm
                ctx.Rotate(360d / ArmCount);

                ctx.MoveTo(size * 0.2 , 0);
                ctx.LineTo(size * 0.45, 0);
                ctx.Stroke();
            }

        }
    }
}
