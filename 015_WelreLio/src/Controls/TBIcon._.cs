/*
 * LoadingSpinner draws a ring of fading spokes whose rotation is worked out from the time elapsed
 * since it was built. It redraws whenever a theme-change event fires; it subscribes to that event
 * in its constructor and unsubscribes in Dispose. ClickableTextView subscribes to a global
 * button-press event. It raises Clicked only when the press lands inside its own screen bounds and
 * outside every window in the enumerated list.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Controls;

public class LoadingSpinner : Canvas
{
	/// <summary>
	/// Taken once in the constructor; every frame's rotation is measured from it.
	/// </summary>
	private DateTime _startTime;

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
		__x_xxx_xx_x_xxxxxxxx_.NativeUtilities._____xx_x_x_xx__x_xxx_x_(new EventHandler(OnThemeChanged));
	}

	private void OnThemeChanged(object sender, EventArgs e)
	{
		QueueDraw();
	}

	public double PeriodSeconds = 3.0;

	public Color SpinnerColor = Colors.Black;

	public int SpokeCount = 12;

	public LoadingSpinner()
	{
		_startTime = DateTime.Now;
		__x_xxx_xx_x_xxxxxxxx_.NativeUtilities.___x_xx_xx_xxx_x__xxx_(new EventHandler(OnThemeChanged));
		base.WidthRequest = 20.0;
		base.HeightRequest = 20.0;
		if (__x_xxx_xx_x_xxxxxxxx_.__x_x__x__xxxx_xx_____xx)
		{
			SpinnerColor = Colors.White;
		}
	}

	protected override void OnDraw(Context ctx, Rectangle dirtyRect)
	{
		// Maps elapsed time onto a fraction of one period in [0, 1); for example, with the 3 s
		// default and 4500 ms elapsed, 4500 % 3000 = 1500, and 1500 / 3000 = 0.5, which is a half
		// turn.
		double num = (DateTime.Now - _startTime).TotalMilliseconds % (PeriodSeconds * 1000.0) / (PeriodSeconds * 1000.0);
		DrawSpinner(ctx, base.Bounds, num);
	}

	private void DrawSpinner(Context ctx, Rectangle bounds, double progress)
	{
		// Sizes follow the shorter side, so the default 20x20 control gets a 2-pixel stroke.
		double num = Math.Min(bounds.Height, bounds.Width);
		ctx.SetLineWidth(num / 10.0);
		ctx.Translate(bounds.Center);
		ctx.Rotate(progress * 360.0);
		for (int i = 0; i < SpokeCount; i++)
		{
			// Alpha rises linearly along the ring; with 12 spokes it runs from 0.25 for i = 0 up
			// to 0.9375 for i = 11.
			ctx.SetColor(SpinnerColor.WithAlpha(0.25 + 0.75 / SpokeCount * i));
			// Rotations add up on the context, so each spoke sits one step past the previous one,
			// and the first spoke is already one step past the base rotation.
			ctx.Rotate(360.0 / SpokeCount);
			// Each spoke spans 20% to 45% of the size, which is 4 to 9 pixels on a 20-pixel
			// control.
			ctx.MoveTo(num * 0.2, 0.0);
			ctx.LineTo(num * 0.45, 0.0);
			ctx.Stroke();
		}
	}
}

public class ClickableTextView : ______x___x_x_xx__xx___x
{
	public event EventHandler<_____x_xxx__xx__x_xx_x> Clicked;

	public ClickableTextView()
	{
		_______xx__xx_x_x__x__xx._xxxxxxx__xxx_______x__x += OnGlobalButtonPressed;
		base.BackgroundColor = _xxx__xx__x_xxxxxxxx_x__._x___x___xxx__xx_x_x;
		TextColor = _xxx__xx__x_xxxxxxxx_x__.Text;
	}

	public void OnGlobalButtonPressed(object sender, _____x_xxx__xx__x_xx_x e)
	{
		// The press is ignored entirely unless this check on the view passes.
		if (!_xx_x_xxx___xx____xx._______xxx__x___x___xxx_(this))
		{
			return;
		}
		// A press inside the screen bounds of any listed window is dropped, even if it also
		// overlaps this view.
		foreach (__x_x__xxxxx_x_xx_x__xxx window in __x_x__xxxxx_x_xx_x__xxx.__x_x_xx_xx_xxxx__x_xxxx())
		{
			if (((WindowFrame)window).ScreenBounds.Contains(e.___x_xxxxxx_x____, e.___x_xx_x__x_xx__x_x____))
			{
				return;
			}
		}
		Rectangle rectangle = __x_xxx_xx_x_xxxxxxxx_.NativeUtilities.GetWidgetScreenBounds(this);
		if (rectangle.Contains(e.___x_xxxxxx_x____, e.___x_xx_x__x_xx__x_x____) && Clicked != null)
		{
			// The event is raised with a null sender.
			Clicked(null, e);
		}
	}

	protected override void Dispose(bool disposing)
	{
		// Detaching from the static event stops it from keeping a reference to this disposed view.
		_______xx__xx_x_x__x__xx._xxxxxxx__xxx_______x__x -= OnGlobalButtonPressed;
		base.Dispose(disposing);
	}
}
