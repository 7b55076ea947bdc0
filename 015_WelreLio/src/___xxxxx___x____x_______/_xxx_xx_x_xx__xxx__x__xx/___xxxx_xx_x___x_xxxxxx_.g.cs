using System;
using System.Runtime.CompilerServices;
using WelreLio.Backend.Application;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
	[_xx_x__xx_____x_xx_x_xxx("Application.Test")]
	public class ___xxxx_xx_x___x_xxxxxx_ : __x_x_xx_x___x__xxxxxx
	{
		static readonly bool isDevelopmentBuild =
			System.Reflection.Assembly.GetEntryAssembly().GetName().Version.Major == 0;
		protected override void __x_____xxx__xxx_x_xx_x_(_x___xx____xxx_x___xxx__ context) => _xx__xx__x_x_xxx_xx_x_x_._____xx__xxxx___x___xx_.__x_x__x__x______xx_x_x<WelreLio.__xxx_x__xxx_x____x_x___._xx_x_____xx___x_x_>().__xxxx______xx_x_x_xx_();
		public override bool ___x__x_xxx__x_xxx_x__xx(_x___xx____xxx_x___xxx__ context) => isDevelopmentBuild;
		public override bool _x_x______x__xxx__xx_xx_ => isDevelopmentBuild;
		public override bool _xxxxx_x__xxx_____xx____ => isDevelopmentBuild;
		public override bool __x__xxxx__x_xx__xxxx_x(_x___xx____xxx_x___xxx__ context) => isDevelopmentBuild;
	}
}
