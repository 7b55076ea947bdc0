/*
 * A 20x20 spinner that redraws on every tick of a platform callback registered in its constructor.
 * Each frame rotates a ring of spokes of rising opacity by the fraction of the current cycle
 * elapsed since construction.
 */
namespace WelreLio._xxxxxx_x_x_____x______
{
    public class LoadingSpinner : Xwt.Canvas
    {
        private System.DateTime startTime;

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Hands the same OnTick delegate that the constructor registered to a second platform
            // method.
            ___xxxx_x_x_xx__x_____x.Platform.__xxxx_xx___xx__x___xxxx(OnTick);
        }

        private void OnTick(object sender, System.EventArgs e)
        {
            QueueDraw();
        }

        /// <summary>
        /// Must be nonzero: a zero cycle makes the modulo and division in OnDraw produce NaN.
        /// </summary>
        public double CycleSeconds = 3;
        public Xwt.Drawing.Color SpinnerColor = Xwt.Drawing.Colors.Black;
        public int SpokeCount = 12;

        public LoadingSpinner()
        {
            startTime = System.DateTime.Now;
            ___xxxx_x_x_xx__x_____x.Platform._xxx_x_____xx___xxx_xx_(OnTick);

            WidthRequest = 20;
            HeightRequest = 20;

            // When this static platform flag is true, the default colour becomes white.
            if (___xxxx_x_x_xx__x_____x.____xx_____xxx___xxx_xx)
            {
                SpinnerColor = Xwt.Drawing.Colors.White;
            }
        }

        protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
        {
            // The phase is the fraction of the current cycle, in [0, 1). With CycleSeconds 3 and
            // 4500 ms elapsed, 4500 mod 3000 = 1500, which gives 0.5 and a 180° rotation.
            var phase = ((System.DateTime.Now - startTime).TotalMilliseconds % (CycleSeconds * 1000)) / (CycleSeconds * 1000);
            DrawSpinner(ctx, this.Bounds, phase);
        }

        private void DrawSpinner(Xwt.Drawing.Context ctx, Xwt.Rectangle bounds, double phase)
        {
            var size = System.Math.Min(bounds.Height, bounds.Width);
            ctx.SetLineWidth(size / 10);

            ctx.Translate(bounds.Center);
            ctx.Rotate(phase * 360);

            // Each spoke turns the context a further 360 / SpokeCount degrees and is more opaque
            // than the last. With 12 spokes, alpha runs from 0.25 to 0.9375. At the default 20 px
            // size the line width is 2 and each spoke runs from 4 to 9 px from the centre.
            for (int i = 0; i < SpokeCount; i++)
            {
                ctx.SetColor(SpinnerColor.WithAlpha(0.25 + (0.75 / SpokeCount) * i));
                ctx.Rotate(360.0 / SpokeCount);
                ctx.MoveTo(size * 0.2, 0);
                ctx.LineTo(size * 0.45, 0);
                ctx.Stroke();
            }
        }
    }
}
