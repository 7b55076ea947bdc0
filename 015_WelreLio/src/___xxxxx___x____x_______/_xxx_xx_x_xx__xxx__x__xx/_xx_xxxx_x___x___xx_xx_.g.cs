using System.Runtime.CompilerServices;
using WelreLio.Backend.Application;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
	[_xx_x__xx_____x_xx_x_xxx("Application.RevertBindings")]
	public class _xx_xxxx_x___x___xx_xx_ : __x_x_xx_x___x__xxxxxx
	{
		public override bool _x_x______x__xxx__xx_xx_ => false;
		protected override void __x_____xxx__xxx_x_xx_x_(_x___xx____xxx_x___xxx__ context)
		{
			___x_xx_xxx_x_x____x_x_x._x_x_xxxx___xxxx_xxxx_();
			___x_xx_xxx_x_x____x_x_x._xxx__xx___xxxxxx__x__x_();
			_xxxxx_x__x_x___x_xx_xx_._xxx__x____x_x____();
		}
		public override bool _xxxxx_x__xxx_____xx____ => false;
	}
}
