/*
 * Routes host press and release calls into PointerPressed and PointerReleased events, raised with
 * a null sender. It keeps the press position so the release event can report where the gesture
 * started. Before raising a press, HandleButtonPressed may call the false-argument method on
 * entries of a list from another static class when the point lies outside them.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
	public static class PointerTracker
	{
		/// <summary>
		/// A value of -1 means no press has been recorded since the last release.
		/// </summary>
		private static double _pressX = -1.0;

		private static double _pressY = -1.0;

		public static event EventHandler<PointerPressEventArgs> PointerPressed;

		public static event EventHandler<PointerReleaseEventArgs> PointerReleased;

		public static void HandleButtonPressed(Point position, bool closePopups)
		{
			if (closePopups && _xxx___xxx_x__x__x_x_xx._____x_x_xxx_x__xxxx_xx_)
			{
				List<___x___xxxx___xxxxx_x_xx> list = _xxx___xxx_x__x__x_x_xx._________xx___x_x__xxxx();
				// If the first two entries match the tested types and the point is outside both,
				// both get the false call and the press is raised at once. If the point is inside
				// the second but outside the first, this is skipped and the check below may act on
				// the first alone.
				if (list.Count >= 2)
				{
					___x___xxxx___xxxxx_x_xx first = list[0];
					___x___xxxx___xxxxx_x_xx second = list[1];
					if ((second is _xxxx___x_xx__xxx_xx__x || second is ___xxxxxxxx_x_x_x__xxx) && first is _x_x_______xx_x___x_x_x)
					{
						Rectangle bounds = first.__x__x_xxxx__x_x____x_x_;
						if (!bounds.Contains(position))
						{
							bounds = second.__x__x_xxxx__x_x____x_x_;
							if (!bounds.Contains(position))
							{
								first._xx_x_x_______xxxxxx_(false);
								second._xx_x_x_______xxxxxx_(false);
								RaisePressed(position);
								return;
							}
						}
					}
				}
				if (list.Count > 0)
				{
					___x___xxxx___xxxxx_x_xx top = list[0];
					Rectangle bounds = top.__x__x_xxxx__x_x____x_x_;
					// A point inside any of the top entry's extra areas counts as inside, so the
					// press is raised without the false call.
					if (!bounds.Contains(position) && top.__x_x____xxxx_x_xxxx_x_)
					{
						foreach (Rectangle area in top.__x_xxx__x____x___x_x_xx)
						{
							if (area.Contains(position))
							{
								RaisePressed(position);
								return;
							}
						}
						top._xx_x_x_______xxxxxx_(false);
						if (__x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______ != null)
						{
							__x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______._xx_x__xx_xxxxxxxxxx_();
						}
					}
				}
			}
			RaisePressed(position);
		}

		public static void HandleButtonReleased(Point position, bool closePopups)
		{
			// closePopups is ignored for releases.
			RaiseReleased(position);
		}

		private static void RaisePressed(Point position)
		{
			_pressX = position.X;
			_pressY = position.Y;
			if (PointerPressed != null)
			{
				PointerPressEventArgs value = new PointerPressEventArgs(position.X, position.Y, 0);
				PointerPressed(null, value);
			}
		}

		private static void RaiseReleased(Point position)
		{
			if (PointerReleased != null)
			{
				PointerReleaseEventArgs value = new PointerReleaseEventArgs(position.X, position.Y, _pressX, _pressY, 0);
				PointerReleased(null, value);
			}
			// Reset after raising, so a release with no recorded press reports a start of -1, -1.
			_pressX = -1.0;
			_pressY = -1.0;
		}

		public static bool IsContextClick(ButtonEventArgs args)
		{
			if (args.Button == PointerButton.Right)
			{
				return true;
			}
			// A left click with Control counts only while this feature flag is on; a right click
			// always counts.
			if ((global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds && args.Button == PointerButton.Left) && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
			{
				return true;
			}
			return false;
		}
	}
}
