/*
 * Check box menu item built only through Create, which sets the label and checked state and then
 * passes the item to _x_xxxxxxxxx_xxx_x_xx_x.Apply before returning it.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx {
	internal class ThemedCheckBoxMenuItem : CheckBoxMenuItem {

		ThemedCheckBoxMenuItem() : base () { }

		public static ThemedCheckBoxMenuItem Create(string label, bool isChecked = false) {
			var item = new ThemedCheckBoxMenuItem { Label = label, Checked = isChecked };
			_x_xxxxxxxxx_xxx_x_xx_x.Apply(item);
			return item;
		}
	}
}
