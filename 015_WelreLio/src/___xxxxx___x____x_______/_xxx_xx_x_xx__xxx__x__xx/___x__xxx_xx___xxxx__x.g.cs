using System.Runtime.CompilerServices;
using WelreLio.Backend.Application;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
	[_xx_x__xx_____x_xx_x_xxx("Application.SearchCommandsAndPreferences")]
	public class ___x__xxx_xx___xxxx__x : __x_x_xx_x___x__xxxxxx
	{
		protected override void __x_____xxx__xxx_x_xx_x_(_x___xx____xxx_x___xxx__ context)
		{
			__x__xxxx_xxx_x____xx_x_._x__xx_xxxxxxx__x_xx_xx();
			__x_x_xx_x___x__xxxxxx._xxx_xxxx________xxx_xx_._x_xx_xxx_x_x_x_x_x__xx.SetFocus();
			__x_x_xx_x___x__xxxxxx._xxx_xxxx________xxx_xx_._x_xx_xxx_x_x_x_x_x__xx.____x_____x__x_xx__x___ = DecodeString("\u0098", "");
		}
		public override bool __x__xxxx__x_xx__xxxx_x(_x___xx____xxx_x___xxx__ context) => __x_x_xx_x___x__xxxxxx._x__xxxxx_x_xx_x_xx_xxx_;
		static string DecodeString(string encoded, string key)
		{
			var c = (char)(key[0] + key[1] + key[2] + key[3]);
			var a = encoded.ToCharArray();
			for (var i = 0; i < a.Length; i++)
				a[i] = (char)(a[i] ^ (c + i * 7) % 255);
			return new string(a);
		}
	}
}
