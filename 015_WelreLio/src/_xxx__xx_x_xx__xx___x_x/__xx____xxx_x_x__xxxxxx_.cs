/*
 * Turns pointer presses and releases into two static events, and a press first dismisses open
 * popup menus that it lands outside of. A press stores its coordinates in static fields so that
 * the following release event can report where the drag started; the release then resets them to
 * -1.
 */
#region

using System;
using System.Collections.Generic;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using ButtonEventArgs = Xwt.ButtonEventArgs;
using Keyboard = Xwt.Keyboard;
using ModifierKeys = Xwt.ModifierKeys;
using Point = Xwt.Point;
using PointerButton = Xwt.PointerButton;
using Rectangle = Xwt.Rectangle;

#endregion

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public static class __xx____xxx_x_x__xxxxxx_ {
		public static event EventHandler<_xxx__x____xxxx_x______x> _xxx_x_x______x__x__x__x;
		public static event EventHandler<_x_____x__xxxxxx__xx_x_x> _xx_xxx_xx_x___x__x__xx_;

		/// <summary>
		/// Every path raises the pressed event exactly once. With two or more popups, the first and
		/// second popups both get __x__x_x_xx__x_x__x_x(false) when three things hold: the second
		/// is one of the two listed types, the first is __x_x_x_x___x_x_____x_xx, and the point
		/// lies outside both. Otherwise only the topmost popup is checked.
		/// </summary>
		public static void ____x__xx_x_x_____x_x___(Point point, bool checkOverlays) {
			if (checkOverlays && _xxx__x_x____xxxxx__x_xx._xxxx_x___xx_xxxx_x_xx_) {
				List<MenuPopup> overlays = _xxx__x_x____xxxxx__x_xx._x_xx___xxx__x___xx_x_x();

				MenuPopup first;
				MenuPopup second;

				if (overlays.Count >= 2) {
					first = overlays[0];
					second = overlays[1];
					if (second is _xxx_xxxx____xxx_xxxxx_ || second is _xxx___x__x__xx__xx___x) {
						if (first is __x_x_x_x___x_x_____x_xx) {
							if (first._x__xx_x_____x_x_______.Contains(point) == false) {
								if (second._x__xx_x_____x_x_______.Contains(point) == false) {
									first.__x__x_x_xx__x_x__x_x(false);
									second.__x__x_x_xx__x_x__x_x(false);
									RaisePressed(point);
									return;
								}
							}
						}
					}
				}

				if (overlays.Count > 0) {
					MenuPopup top = overlays[0];
					// A press inside one of the top popup's extra rectangles leaves the popup
					// untouched. Any other press outside it calls __x__x_x_xx__x_x__x_x(false) on
					// it and then notifies the shared handler, if one is set.
					if (top._x__xx_x_____x_x_______.Contains(point) == false &&
						top._x_____x____xxxxxxxx__ == true) {
						foreach (Rectangle area in
							 top._xx____xx___xxxx_xxx___x) {
							if (area.Contains(point)) {
								RaisePressed(point);
								return;
							}
						}

						top.__x__x_x_xx__x_x__x_x(false);
						if (__x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x != null) {
							__x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x._xx_xx___x_x_x___x_xx_x_();
						}
					}
				}
			}

			RaisePressed(point);
		}

		public static void __x____xx_x_xxx_x__xx_x_(Point point, bool checkOverlays) {
			RaiseReleased(point);
		}

		/// <summary>
		/// Returns true for the right button, or on macOS for a left click made while Control is
		/// held.
		/// </summary>
		public static bool ___x_x___xx_xx_x_x_xxx_x(ButtonEventArgs args) {
			if (args.Button == PointerButton.Right) {
				return true;
			}

			if (WelreLio.Common.ClientInfo.IsMacOS &&
				args.Button == PointerButton.Left &&
				Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control)) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// The value -1 marks that no press has been recorded since the last release.
		/// </summary>
		static double lastPressX = -1;
		static double lastPressY = -1;

		static void RaisePressed(Point point) {
			lastPressX = point.X;
			lastPressY = point.Y;
			if (_xxx_x_x______x__x__x__x != null) {
				var args = new _xxx__x____xxxx_x______x(point.X,
																			 point.Y, 0);
				_xxx_x_x______x__x__x__x(null, args);
			}
		}

		static void RaiseReleased(Point point) {
			if (_xx_xxx_xx_x___x__x__xx_ != null) {
				var args = new _x_____x__xxxxxx__xx_x_x(point.X, point.Y,
																			 lastPressX, lastPressY,
																			 0);
				_xx_xxx_xx_x___x__x__xx_(null, args);
			}

			lastPressX = -1;
			lastPressY = -1;
		}

	}
}
