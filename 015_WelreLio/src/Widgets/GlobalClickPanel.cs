/*
 * Raises BackgroundClicked when a static mouse-down event reports a point inside this panel's
 * screen bounds that lies in none of the items from a static enumeration. The constructor
 * subscribes to that event and Dispose unsubscribes, so an undisposed panel keeps receiving it.
 */
using System;
using Xwt;

namespace WelreLio.Widgets
{
	public class GlobalClickPanel : _xx__x_x__x_x__xx
	{
		public event EventHandler<_x_xx_x__xx____xx___x_> BackgroundClicked;

		public GlobalClickPanel() {
			_x__x____x__x__xx____x__._x_xx_x_____x__x_x_x_xxx += OnGlobalMouseDown;
			base.BackgroundColor = ___xxxxxxxxxxxx____x____.____xxx___x____xx___xxxx;
			base.TextColor = ___xxxxxxxxxxxx____x____._x_x_xxxxxx____x___x___x;
		}

		public void OnGlobalMouseDown(object sender, _x_xx_x__xx____xx___x_ args) {
			// Presses are ignored entirely when this static check on the panel fails.
			if (!_xxxxxxxxxxx_xx_x___xx_x.__xx_xxxx__xxxx_xx_x_xx(this)) {
				return;
			}
			// A press inside any listed item's screen bounds is not treated as a background click.
			foreach (_xx____xx__xx__xx_x_xx item in _xx____xx__xx__xx_x_xx._x___x_xx__x____xxxxxx__()) {
				if (item.ScreenBounds.Contains(args._xx__x__xx___x_____x_xxx, args._x_x_xxxxx_____x___xx__x)) {
					return;
				}
			}
			Rectangle bounds = __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_.__xxx_xxxxxx__x_x_x__xxx(this);
			if (bounds.Contains(args._xx__x__xx___x_____x_xxx, args._x_x_xxxxx_____x___xx__x) && BackgroundClicked != null) {
				// Subscribers receive a null sender, not this panel.
				BackgroundClicked(null, args);
			}
		}

		protected override void Dispose(bool disposing) {
			_x__x____x__x__xx____x__._x_xx_x_____x__x_x_x_xxx -= OnGlobalMouseDown;
			base.Dispose(disposing);
		}
	}
}
