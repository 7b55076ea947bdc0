/*
 * Draws a rotating ring of LineCount spokes with rising opacity, redrawn on every tick of a shared
 * animation timer. The timer subscription starts in the constructor and ends in Dispose.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

public class Spinner : Canvas
{
	private DateTime startTime;

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
		WelreLio.Widgets.DesktopApp.AnimationTimer.Unsubscribe(OnTick);
	}

	private void OnTick(object sender, EventArgs e)
	{
		QueueDraw();
	}

	public double Period = 3.0;

	public Color SpinnerColor = Colors.Black;

	public int LineCount = 12;

	public Spinner()
	{
		startTime = DateTime.Now;
		WelreLio.Widgets.DesktopApp.AnimationTimer.Subscribe(OnTick);
		base.WidthRequest = 20.0;
		base.HeightRequest = 20.0;
		if (global::WelreLio.DesktopIntegration.UseAlternateLabels)
		{
			SpinnerColor = Colors.White;
		}
	}

	protected override void OnDraw(Context ctx, Rectangle dirtyRect)
	{
		// Gives the fraction of the current period that has elapsed. With Period 3, 4500 ms gives
		// 4500 % 3000 / 3000 = 0.5, which rotates the ring by 180 degrees.
		double phase = (DateTime.Now - startTime).TotalMilliseconds % (Period * 1000.0) / (Period * 1000.0);
		DrawSpinner(ctx, base.Bounds, phase);
	}

	private void DrawSpinner(Context ctx, Rectangle bounds, double phase)
	{
		double size = Math.Min(bounds.Height, bounds.Width);
		ctx.SetLineWidth(size / 10.0);
		ctx.Translate(bounds.Center);
		ctx.Rotate(phase * 360.0);
		for (int i = 0; i < LineCount; i++)
		{
			// Alpha climbs from 0.25 at the first spoke to 0.25 + 0.75 * 11/12 = 0.9375 at the
			// last spoke for 12 lines. Each spoke is drawn after a further rotation by
			// 360/LineCount degrees.
			ctx.SetColor(SpinnerColor.WithAlpha(0.25 + 0.75 / (double)LineCount * (double)i));
			ctx.Rotate(360.0 / (double)LineCount);
			ctx.MoveTo(size * 0.2, 0.0);
			ctx.LineTo(size * 0.45, 0.0);
			ctx.Stroke();
		}
	}
}
