using ___x_xx_x__xxx_x__x_x______;
using _x_xx_x__x__xxxx_x_x_x_x_;
using _xxxxx_x___x___x_____x_x._x_xxx___x_____x__xx;
using _xxx__x___xx_xx_x__x_x__x__x_x__x;
using _xx__x_x__xx_x___x_xx_.__x__x_x_____x___xx___x_;
using System;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public class BusySpinner : Xwt.Canvas
    {
        DateTime startTime;

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._x_x_x__x_x_xxxxx___x_(OnTick);
        }

        private void OnTick(object sender, EventArgs e)
        {
            QueueDraw();
        }

        public double _x__xxx_x____x_xx___xx_x = 3;

        public Xwt.Drawing.Color _x_xx_xx_x_xxxx___xx___x = Xwt.Drawing.Colors.Black;

        public int _x_x_xx_xxx_xx__xx_x_x_ = 12;

        public BusySpinner()
        {
            startTime = DateTime.Now;

            _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.__xxxxx_x__x_xx__xxx__xx(OnTick);

            WidthRequest = 20;

            HeightRequest = 20;

            if (_xxxxxxxx_xx__x___xx_x__._x__xx_x_xxx_x_xxxxxxx_x)
                _x_xx_xx_x_xxxx___xx___x = Xwt.Drawing.Colors.White;
        }

        protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
        {
            double value = (DateTime.Now - startTime).TotalMilliseconds % (_x__xxx_x____x_xx___xx_x * 1000) / (_x__xxx_x____x_xx___xx_x * 1000);

            DrawSpinner(ctx, Bounds, value);
        }

        private void DrawSpinner(Xwt.Drawing.Context ctx, Xwt.Rectangle bounds, double progress)
        {
            double size = Math.Min(bounds.Height, bounds.Width);
            ctx.SetLineWidth(size / 10);

            ctx.Translate(bounds.Center);
            ctx.Rotate(progress * 360);

            for (int i = 0; i < _x_x_xx_xxx_xx__xx_x_x_; i++)
            {
                ctx.SetColor(_x_xx_xx_x_xxxx___xx___x.WithAlpha(0.25 + ((0.75 / _x_x_xx_xxx_xx__xx_x_x_) * i)));

                ctx.Rotate(360d / _x_x_xx_xxx_xx__xx_x_x_);

                ctx.MoveTo(size * 0.2, 0);
                ctx.LineTo(size * 0.45, 0);

                ctx.Stroke();
            }
        }
    }
}
