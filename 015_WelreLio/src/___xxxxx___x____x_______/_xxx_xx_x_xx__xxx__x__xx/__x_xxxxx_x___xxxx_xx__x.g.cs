using System.Runtime.CompilerServices;
using WelreLio.Backend.Application;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
	[_xx_x__xx_____x_xx_x_xxx("Application.ShowAccountInfo")]
	public class __x_xxxxx_x___xxxx_xx__x : __x_x_xx_x___x__xxxxxx
	{
		protected override void __x_____xxx__xxx_x_xx_x_(_x___xx____xxx_x___xxx__ context) => __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___._x__xx__x_xx___x__x_xxx.___xx_xx__xx_xx_____x_x_();
		public override bool __x__xxxx__x_xx__xxxx_x(_x___xx____xxx_x___xxx__ context) => (object)__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___ != null;
	}
}
