/*
 * A check-box menu item that can only be obtained through Create, which sets its label and checked
 * state and passes it to a shared styling helper before returning it.
 */
using Xwt;
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio._x_x_x_________xx_____x
{
	internal class StyledCheckBoxMenuItem : CheckBoxMenuItem
	{
		private StyledCheckBoxMenuItem()
		{
		}

		public static StyledCheckBoxMenuItem Create(string label, bool isChecked = false)
		{
			StyledCheckBoxMenuItem item = new StyledCheckBoxMenuItem
			{
				Label = label,
				Checked = isChecked
			};
			__xxx___x_x_xxxxxxx_x_x_.__x_xxx__x___xx__x____(item);
			return item;
		}
	}
}
