/*
 * Draws an animated spinner of SpokeCount radial strokes that fade from faint to solid, turning
 * once every PeriodSeconds. Each tick of the shared animation timer only queues a redraw; OnDraw
 * derives the angle from the time since construction, so speed does not depend on the tick rate.
 * The timer subscription made in the constructor is removed in Dispose.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Controls
{
	public class Spinner : Canvas
	{
		public double PeriodSeconds = 3.0;

		public Color SpokeColor = Colors.Black;

		public int SpokeCount = 12;

		private DateTime _startTime;

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			DesktopApp.AnimationTimer.Unsubscribe(OnTick);
		}

		private void OnTick(object sender, EventArgs e)
		{
			base.QueueDraw();
		}

		public Spinner()
		{
			_startTime = DateTime.Now;
			DesktopApp.AnimationTimer.Subscribe(OnTick);
			base.WidthRequest = 20.0;
			base.HeightRequest = 20.0;
			if (DesktopApp.IsDarkMode)
			{
				SpokeColor = Colors.White;
			}
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			// Fraction of the current turn, from 0 up to 1: after 4.5 s with a 3 s period, 4500 %
			// 3000 = 1500 and 1500 / 3000 = 0.5, a 180-degree turn.
			double phase = (DateTime.Now - _startTime).TotalMilliseconds % (PeriodSeconds * 1000.0) / (PeriodSeconds * 1000.0);
			DrawSpinner(ctx, base.Bounds, phase);
		}

		private void DrawSpinner(Context ctx, Rectangle bounds, double phase)
		{
			double size = Math.Min(bounds.Height, bounds.Width);
			ctx.SetLineWidth(size / 10.0);
			ctx.Translate(bounds.Center);
			ctx.Rotate(phase * 360.0);
			for (int i = 0; i < SpokeCount; i++)
			{
				// With 12 spokes alpha climbs 0.0625 per spoke, from 0.25 to 0.9375; each spoke is
				// rotated 30 degrees before drawing and runs from 20% to 45% of the size (4 to 9
				// units at 20).
				ctx.SetColor(SpokeColor.WithAlpha(0.25 + 0.75 / SpokeCount * i));
				ctx.Rotate(360.0 / SpokeCount);
				ctx.MoveTo(size * 0.2, 0.0);
				ctx.LineTo(size * 0.45, 0.0);
				ctx.Stroke();
			}
		}
	}
}
