using System.Runtime.CompilerServices;
using WelreLio.Backend.Application;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
	[_xx_x__xx_____x_xx_x_xxx("Application.Preferences")]
	public class __xx___xxx_xxx__xxx____ : __x_x_xx_x___x__xxxxxx
	{
		public static void _xx__x__x__x_x_xxx_xx___(___xxxxxx__xx_xx_xxx___x pane = ___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_)
		{
			__x_x_xx_x___x__xxxxxx._xxx_xxxx________xxx_xx_?._x_xx_xxx_x_x_x_x_x__xx.SetFocus();
			var p = new _x__xx_xxxx_x_x_xxx(pane, null);
			p._x_x_xxxxxxxx_x_x_x___xx(__x_x_xx_x___x__xxxxxx._xx_x___x___xx____xx_);
		}
		protected override void __x_____xxx__xxx_x_xx_x_(_x___xx____xxx_x___xxx__ context) => _xx__x__x__x_x_xxx_xx___(___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_);
	}
}
