using System.IO;
using System.Runtime.CompilerServices;
using WelreLio.Backend.Application;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
	[_xx_x__xx_____x_xx_x_xxx("Application.OpenLogDirectory")]
	public class _x__x____x_xx_xxx__x_x : __x_x_xx_x___x__xxxxxx
	{
		protected override void __x_____xxx__xxx_x_xx_x_(_x___xx____xxx_x___xxx__ context)
		{
			var logDirectory = _xx__xx__x_x_xxx_xx_x_x_.__xxx___x__xx_x___x_x_x.________x_____xxxx__x_x();
			Directory.CreateDirectory(logDirectory);
			___xxxxx_xxxxxx_x_xxx___.___x__xxxx__x__xxx_xxx_x(logDirectory);
		}
		public override bool _x_x______x__xxx__xx_xx_ => false;
	}
}
