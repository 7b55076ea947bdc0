/*
 * Draws a ring of spokes that rotates and fades around its circumference, redrawn on each tick of
 * DesktopApp.AnimationTimer. The constructor subscribes and Dispose unsubscribes. The angle comes
 * from elapsed wall-clock time, so rotation speed does not depend on the tick rate.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Widgets
{
	public class BusySpinner : Canvas
	{
		private DateTime startTime;

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			DesktopApp.AnimationTimer.Unsubscribe(OnTick);
		}

		private void OnTick(object sender, EventArgs e) {
			QueueDraw();
		}

		public double CycleSeconds = 3.0;

		public Color SpokeColor = Colors.Black;

		public int SpokeCount = 12;

		public BusySpinner() {
			startTime = DateTime.Now;
			DesktopApp.AnimationTimer.Subscribe(OnTick);
			WidthRequest = (HeightRequest = 20.0);
			if (DesktopApp.IsDarkMode) {
				SpokeColor = Colors.White;
			}
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
			// Phase is the fraction of the current cycle: with 3 seconds and 4500 ms elapsed, 4500
			// % 3000 = 1500, divided by 3000 gives 0.5, a 180 degree turn.
			double phase = (DateTime.Now - startTime).TotalMilliseconds % (CycleSeconds * 1000.0) / (CycleSeconds * 1000.0);
			DrawSpinner(ctx, base.Bounds, phase);
		}

		private void DrawSpinner(Context ctx, Rectangle bounds, double phase) {
			double num = Math.Min(bounds.Height, bounds.Width);
			ctx.SetLineWidth(num / 10.0);
			ctx.Translate(bounds.Center);
			ctx.Rotate(phase * 360.0);
			for (int i = 0; i < SpokeCount; i++) {
				// Alpha rises by 0.75 / SpokeCount per spoke; with 12 spokes it runs from 0.25 to
				// 0.9375, and each spoke spans 0.2 to 0.45 of the smaller side.
				ctx.SetColor(SpokeColor.WithAlpha(0.25 + 0.75 / SpokeCount * i));
				ctx.Rotate(360.0 / SpokeCount);
				ctx.MoveTo(num * 0.2, 0.0);
				ctx.LineTo(num * 0.45, 0.0);
				ctx.Stroke();
			}
		}
	}
}
