using System.Runtime.CompilerServices;
using WelreLio.Backend.Application;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
	[_xx_x__xx_____x_xx_x_xxx("Application.ContactUs")]
	public class _x_x_x_xxx_xx___xx_x_x__ : __x_x_xx_x___x__xxxxxx
	{
		protected override void __x_____xxx__xxx_x_xx_x_(_x___xx____xxx_x___xxx__ context) => _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("", ""), 0, false), WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("[OLXT%g\u0013" +
			"80\u0011\r\u0010\u000EÔû¡Ûø×ØÓÞ¥", "ô%\u000FõóA\u0017»Ý"), 0, false));
		static string DecodeString(string encoded, string key)
		{
			var c = (char)(key[0] + key[1] + key[2] + key[3]);
			var a = encoded.ToCharArray();
			for (var i = 0; i < a.Length; i++)
				a[i] = (char)(a[i] ^ (c + i * 7) % 255);
			return new string(a);
		}
		public override bool _x_x______x__xxx__xx_xx_ => false;
	}
}
