using System;
using WelreLio._x__x____xx___x__x_xx_x_;
using WelreLio.___xx__xxx____xx_xxx___;
using WelreLio.___xx__x__x____x___x___;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx_x_x_____xx____x__x {

    public class BusySpinner : Canvas {

        DateTime _startTime;

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._x_____xxxx___x__xx___x(OnTick);
        }

        void OnTick(object sender, EventArgs e) {
            this.QueueDraw();
        }

        public BusySpinner() {
            _startTime = DateTime.Now;
            __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_.____xxxxx__xx_xxx__xx_(OnTick);
            WidthRequest = HeightRequest = 20;
            if (__x_x_____xx___x___xx_xx.______x__x____xxxx__xxx_) {
                _x_x_______x_xx_xx_ = Colors.White;
            }
        }

        public double __xxx__x_x_xx_xxx______ = 3;

        public Color _x_x_______x_xx_xx_ = Colors.Black;

        public int __xxx__x_x_xxxx_xxx____x = 12;

        protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
            var phase = (DateTime.Now - _startTime).TotalMilliseconds % (__xxx__x_x_xx_xxx______ * 1000) / (__xxx__x_x_xx_xxx______ * 1000);
            DrawSpinner(ctx, Bounds, phase);
        }

        void DrawSpinner(Context ctx, Rectangle bounds, double phase) {
            var size = Math.Min(bounds.Height, bounds.Width);
            ctx.SetLineWidth(size / 10);
            ctx.Translate(bounds.Center);
            ctx.Rotate(phase * 360);
            for (var i = 0; i < __xxx__x_x_xxxx_xxx____x; i++) {
                ctx.SetColor(_x_x_______x_xx_xx_.WithAlpha(0.25 + 0.75 / __xxx__x_x_xxxx_xxx____x * i));
                ctx.Rotate(360d / __xxx__x_x_xxxx_xxx____x);
                ctx.MoveTo(size * 0.2, 0);
                ctx.LineTo(size * 0.45, 0);
                ctx.Stroke();
            }
        }
    }
}
