/*
 * Draws an animated spinner. The constructor records the start time and registers OnUpdated with
 * the window manager, so each update queues a redraw. Each draw maps the elapsed time to a
 * fraction of the rotation period and rotates a ring of spokes by that fraction. Dispose
 * unregisters the handler.
 */
using System;
using System.Collections.Concurrent;
using _x_x___xx__x_xxx_____x_;
using _x_x___xx__x_xxx_____x_.__x_xxxx___xxx__xx_xx__x;
using _xx_x_xx__x_x_x______x_;
using __xxxx_x___xx__x_xxx_;
using _xxx_____xx_x_xx___x_x_;
using _xxxx_xx___x___xxxx_;
using _xxx___x_xx_xxx___x_;
using _xxxxxxx___x_xxx_x___;
using ___x_xxxxx_x__x_x____xx_;
using _x___x___x_x________x__;
using _xxxxxx_____xxx_x__xx_;
using _x_x_x__x_xx________x__;
using _xx_x_xxxx______x__x_;
using _xxx__xxx_xx___xx___xxxxx;
using _xxx__xx____xxx_xx__x__;
using _xxxx_x_xx_xxx___x___x_;
using _x__x__x________x___xxx;
using _xx__xx__xxxx_x__x____;
using _x_x_xx_______x_____x_x;
using ___xxx__x___x___x_xx_;
using _x_xxxx_xx_xx___x_xxx;
using WelreLio;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using _xxxxx_xx_______;
using ____xx_x___xx_____x__x_;
using _x__x_xxxx___xxxxx____;

namespace WelreLio._xxxxx_xx____x___x_____
{
	public class _xxxxx_xxxxxxxxx_x_x_xx : global::Xwt.Canvas
	{
		private DateTime _dt;
		protected override void Dispose(bool disposing)
		{
			base.Dispose( disposing);
				
          _x_xxx____x___x__x_____x.WindowManager.__xxx___xx_____xx_x___x_(new EventHandler(OnUpdated));
		}
		private void OnUpdated(object sender, EventArgs e)
		{
			this.QueueDraw();
		}
		/// <summary>
		/// Rotation period in seconds; the default of 3 means one full turn every 3000 ms.
		/// </summary>
		public double ____x_____xxxxx_xxx_xx_ = 3;
		public Xwt.Drawing.Color __xx___xxxx_xxx__xx_x__x = Xwt.Drawing.Colors.Black;
		public int _x_x_x__xx____xx_x_x_x_ = 12;

        public _xxxxx_xxxxxxxxx_x_x_xx()
        {
			_dt = DateTime.Now;
			_x_xxx____x___x__x_____x.WindowManager.__x___x___x_xx__xx_x_xx(new EventHandler(OnUpdated));

			this.WidthRequest = 20;
			this.HeightRequest = 20;

			if (_x_xxx____x___x__x_____x.IsDarkMode)
			{
				// Dark mode replaces the default black with white; assigning the field later still
				// overrides this.
				__xx___xxxx_xxx__xx_x__x = Xwt.Drawing.Colors.White;
			}
        }

        protected override void OnDraw(Xwt.Drawing.Context ctx , Xwt.Rectangle dirtyRect)
		{
			// With a period of 3 and 4500 ms elapsed, 4500 % 3000 = 1500, and 1500 / 3000 = 0.5,
			// so the ring is turned 180 degrees.
			var progress = (((DateTime.Now - _dt).TotalMilliseconds % (____x_____xxxxx_xxx_xx_ * 1000)) / (____x_____xxxxx_xxx_xx_ * 1000));
			this.DrawSpinner(ctx, this.Bounds, progress);
		}

		private void DrawSpinner(Xwt.Drawing.Context ctx, Xwt.Rectangle bounds, double progress)
		{
			var size = Math.Min(bounds.Height, bounds.Width);
			ctx.SetLineWidth(size / 10);
			ctx.Translate(bounds.Center);
			ctx.Rotate(progress * 360);

			for (int i = 0; i < _x_x_x__xx____xx_x_x_x_; i++)
			{
			// Opacity rises with i; with 12 spokes it runs from 0.25 up to 0.9375, so the spokes
			// fade around the ring.
			ctx.SetColor( __xx___xxxx_xxx__xx_x__x.WithAlpha(0.25 + (0.75 / _x_x_x__xx____xx_x_x_x_) * i));
				ctx.Rotate(360.0 / this._x_x_x__xx____xx_x_x_x_);
				// Spokes span 20% to 45% of the smaller side, measured from the center; at 20 by
				// 20 bounds that is 4 to 9 units, drawn 2 units wide.
				ctx.MoveTo(size * 0.2, 0);
				ctx.LineTo(size * 0.45, 0);
				ctx.Stroke();
			}
		}
	}
}
