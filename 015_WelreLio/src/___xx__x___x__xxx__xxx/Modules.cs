/*
 * Two canvas widgets. Spinner draws rotating spokes whose angle comes from the time elapsed since
 * construction, and it repaints whenever the registered rendering handler fires. HitTestPanel
 * listens to a static frame event and raises Hit when the event's point falls inside its screen
 * bounds and not over an open floating window. Both remove their handlers in Dispose.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xx__x___x__xxx__xxx
{
	public class Spinner : Canvas
	{
		private DateTime startTime;

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.RemoveRenderingHandler(this.OnThemeChanged);
		}

		private void OnThemeChanged(object sender, EventArgs e)
		{
			this.QueueDraw();
		}

		public double CycleSeconds = 3;
		public Color SpokeColor = Colors.Black;
		public int SpokeCount = 12;

		public Spinner()
		{
			startTime = DateTime.Now;
			_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.AddRenderingHandler(this.OnThemeChanged);
			WidthRequest = 20;
			HeightRequest = 20;
			if (_xx_____xx_xxxx_xx__xxx_.__xxx_xxxx_xxxxxx__xxx__)
				this.SpokeColor = Colors.White;
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			// Example: with CycleSeconds 3 and 4500 ms elapsed, 4500 % 3000 = 1500 and 1500 / 3000
			// = 0.5, so the drawing is rotated by 180°.
			var progress = (DateTime.Now - this.startTime).TotalMilliseconds %
										(this.CycleSeconds * 1000) /
										(this.CycleSeconds * 1000);
			this.DrawSpinner(ctx, this.Bounds, progress);
		}

		private void DrawSpinner(Context ctx, Rectangle bounds,
			double progress)
		{
			var size = Math.Min(bounds.Height, bounds.Width);

			// Spokes are a tenth of the shorter side wide and run from 20% to 45% of it. For 20 px
			// that is 2 px wide, from 4 to 9 px out from the centre.
			ctx.SetLineWidth(size / 10);
			ctx.Translate(bounds.Center);
			ctx.Rotate(progress * 360);

			for (int i = 0; i < this.SpokeCount; i++)
			{
				// Alpha rises from 0.25 for the first spoke to 0.25 + 0.75·11/12 ≈ 0.94 for the
				// last of 12 spokes.
				ctx.SetColor(this.SpokeColor.WithAlpha(0.25d + 0.75d / this.SpokeCount * i));
				ctx.Rotate(360d / this.SpokeCount);
				ctx.MoveTo(size * 0.2d, 0);
				ctx.LineTo(size * 0.45d, 0);
				ctx.Stroke();
			}
		}
	}

	public class HitTestPanel : ___xxxxx_xx_______xxx_
	{
		public event EventHandler<_x________x_____xxx___> Hit;

		public HitTestPanel() : base()
		{
			__x_xx_xx__x___xxx__xx_.______xx____xxxxx____xx_ += OnFrameEvent;
			this.BackgroundColor = _x_x_____x____xx___xx_._xx_x_xx_xxxxxxxx_xx__xx;

			this.TextColor = _x_x_____x____xx___xx_.Text;
		}

		public void OnFrameEvent(object sender, _x________x_____xxx___ e)
		{
			if (!XwtWidgetHelper.___x___x_xx___xx_xx__xx(this))
				return;

			// A point over any floating window never produces Hit, even if it is also inside this
			// panel.
			foreach (var window in OpenFloatingWindows.GetFloatingWindows())
			{
				if (window.ScreenBounds.Contains(e.___xxx_____xx____x__xx_x, e._xxx_xxx_x_xxx____xxxx_))
					return;
			}

			var bounds = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.GetScreenBounds(this);

			// Hit is raised with a null sender, so handlers get the panel only through their own
			// references.
			if (bounds.Contains(e.___xxx_____xx____x__xx_x, e._xxx_xxx_x_xxx____xxxx_) && Hit != null)
				Hit(null, e);
		}

		protected override void Dispose(bool disposing)
		{
			__x_xx_xx__x___xxx__xx_.______xx____xxxxx____xx_ -= OnFrameEvent;

			base.Dispose(disposing);
		}
	}
}
