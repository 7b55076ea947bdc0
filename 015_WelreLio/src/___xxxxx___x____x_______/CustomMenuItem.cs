/*
 * A check-box menu item built only through Create, which sets its label and checked state and
 * hands it to a helper before returning it.
 */
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
	internal class CustomMenuItem : CheckBoxMenuItem
	{
		private CustomMenuItem() { }

		public static CustomMenuItem Create(string label, bool isChecked = false)
		{
			CustomMenuItem item = new CustomMenuItem()
			{
				Label = label,
				Checked = isChecked
			};

			___x_xx_xxx_x_x____x_x_x.___xxx__xxxx_xxxx_x__x_x(item);

			return item;
		}
	}
}
