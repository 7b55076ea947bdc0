using System.Runtime.CompilerServices;
using WelreLio.Backend.Application;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
	[_xx_x__xx_____x_xx_x_xxx("Application.HideOthers")]
	public class __xx____x_x_xxxxx_xx_xxx : __x_x_xx_x___x__xxxxxx
	{
		protected override void __x_____xxx__xxx_x_xx_x_(_x___xx____xxx_x___xxx__ context) => _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.___x___x_xxx__xx__x__xx();
		public override bool _x_x______x__xxx__xx_xx_ => WelreLio.Common.PlatformInfo.IsGtk;
		public override bool _xxxxx_x__xxx_____xx____ => WelreLio.Common.PlatformInfo.IsGtk;
	}
}
