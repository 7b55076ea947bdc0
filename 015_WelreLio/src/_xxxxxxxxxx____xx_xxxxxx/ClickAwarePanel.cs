/*
 * Raises Clicked when a pointer press from a global event lands inside this panel. The panel must
 * pass a visibility-style check, and the point must not fall inside any window returned by the
 * window enumeration. The handler is attached in the constructor and detached in Dispose.
 */
using System;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

public class ClickAwarePanel : _____xx_xxxx______xx_xx
{
	public event EventHandler<_x_xx_x____xx__x_xx___x_> Clicked;

	public ClickAwarePanel()
	{
		____x_x__xx__x__x_x_xx__._x_____x__x_x_xxx_x____x += OnGlobalPointerPressed;
		base.BackgroundColor = global::WelreLio.ThemeColors.Background;
		TextColor = _xx_xxxx__x_____xx_x__x.__x____xx_x__xxx_xx_x__;
	}

	public void OnGlobalPointerPressed(object sender, _x_xx_x____xx__x_xx___x_ args)
	{
		if (!_x__x_x______xx__xxx__x._______xx_xxx__x_xx(this))
		{
			return;
		}
		foreach (_xxx___xxx_x__x__x_x_xx window in _xxx___xxx_x__x__x_x_xx._xx_x_xx__xxx_xx________())
		{
			if (window.ScreenBounds.Contains(args._x____x_xxxxxxx__xxx, args.____x___x___x__xx__xx))
			{
				return;
			}
		}
		Rectangle rectangle = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x___xxxxxx__xxxxx_(this);
		if (rectangle.Contains(args._x____x_xxxxxxx__xxx, args.____x___x___x__xx__xx) && Clicked != null)
		{
			// The sender is passed as null; subscribers get only the pointer arguments.
			Clicked(null, args);
		}
	}

	protected override void Dispose(bool disposing)
	{
		// Detaches from the static event so it stops calling into a disposed panel and no longer
		// references it.
		____x_x__xx__x__x_x_xx__._x_____x__x_x_xxx_x____x -= OnGlobalPointerPressed;
		base.Dispose(disposing);
	}
}
