using System.Runtime.CompilerServices;
using WelreLio.Backend.Application;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
	[_xx_x__xx_____x_xx_x_xxx("Application.Tips")]
	public class ____xxx_xxxxxxxxx_xxx__x : __x_x_xx_x___x__xxxxxx
	{
		protected override void __x_____xxx__xxx_x_xx_x_(_x___xx____xxx_x___xxx__ context)
		{
			if ((object)__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___ == null || ____xxxxxx___x__x___x_.___xx__xx___x____xx_xx)
				return;
			var w = new ____xxxxxx___x__x___x_(__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___.Content);
			w.______xx__x____x_x_x___();
			var refRect = _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.__xxx_x_xxx___x_xxxxxxx_(__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___.Content);
			w.X = refRect.X + 20;
			w.Y = refRect.Y + 20 + 80;
			w.Show();
		}
		public override bool __x__xxxx__x_xx__xxxx_x(_x___xx____xxx_x___xxx__ context) => (object)__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___ != null;
	}
}
