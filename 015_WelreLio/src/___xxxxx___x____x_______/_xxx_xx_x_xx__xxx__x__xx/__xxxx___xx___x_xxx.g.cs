using System.Runtime.CompilerServices;
using WelreLio.Backend.Application;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
	[_xx_x__xx_____x_xx_x_xxx("Application.ImportBindings")]
	public class __xxxx___xx___x_xxx : __x_x_xx_x___x__xxxxxx
	{
		public override bool _x_x______x__xxx__xx_xx_ => false;
		protected override void __x_____xxx__xxx_x_xx_x_(_x___xx____xxx_x___xxx__ context)
		{
			var dlg = new Xwt.OpenFileDialog(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("", "\u0018vÃUÂ¼"), 0, false));
			dlg.Multiselect = false;
			if (dlg.Run())
			{
				___x_xx_xxx_x_x____x_x_x._xxx__xx___xxxxxx__x__x_(dlg.FileName);
				___x_xx_xxx_x_x____x_x_x._xxxx____xxx_____x__xx();
				_xxxxx_x__x_x___x_xx_xx_._xxx__x____x_x____();
			}
		}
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
