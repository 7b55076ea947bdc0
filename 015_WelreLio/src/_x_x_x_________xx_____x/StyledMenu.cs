/*
 * A menu that, after each popup, passes one of two style strings chosen by a shared flag to a
 * native helper, so the styling follows the base popup.
 */
using Xwt;
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio._x_x_x_________xx_____x
{
	internal class StyledMenu : Menu
	{
		public override void Popup(Widget widget)
		{
			base.Popup(widget);
			__x_xxx_xx_x_xxxxxxxx_.NativeUtilities._x_x_xxxx___x_xxx____x(this, (!__x_xxx_xx_x_xxxxxxxx_.__x_x__x__xxxx_xx_____xx) ? "=áõåØóÇÏò×Ñ²¨¬¯¯\u008C\u009E\u0082" : "\u000B'24\u0017'\u001E\u001C\u001AÅâúïÇÑÄúÛ«¹");
		}

		public override void Popup(Widget widget, double x, double y)
		{
			// Except on macOS, the menu opens 4 units below the requested y; on macOS it opens at
			// y as given.
			base.Popup(widget, x, y + ((!WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS) ? 4 : 0));
			__x_xxx_xx_x_xxxxxxxx_.NativeUtilities._x_x_xxxx___x_xxx____x(this, (!__x_xxx_xx_x_xxxxxxxx_.__x_x__x__xxxx_xx_____xx) ? "" : "\u0003?:\u000C\u001F?\u0016äâÍúò×ÏÉÌò££¡");
		}
	}
}
