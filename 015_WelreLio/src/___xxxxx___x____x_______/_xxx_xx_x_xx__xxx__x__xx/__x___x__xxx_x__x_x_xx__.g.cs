using System.Runtime.CompilerServices;
using WelreLio.Backend.Application;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
	[_xx_x__xx_____x_xx_x_xxx("Application.Quit")]
	public class __x___x__xxx_x__x_x_xx__ : _xxxxx___x__xx_x_x__xxx_
	{
		public override bool _x_x______x__xxx__xx_xx_ => WelreLio.Common.PlatformInfo.IsGtk;
		public override bool _xxxxx_x__xxx_____xx____ => WelreLio.Common.PlatformInfo.IsGtk;
	}
}
