using System.IO;
using System.Runtime.CompilerServices;
using WelreLio.Backend.Application;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
	[_xx_x__xx_____x_xx_x_xxx("Application.ExportBindings")]
	public class _x_x___x_xx_x_x_xxxxxx_ : __x_x_xx_x___x__xxxxxx
	{
		public override bool _x_x______x__xxx__xx_xx_ => false;
		protected override void __x_____xxx__xxx_x_xx_x_(_x___xx____xxx_x___xxx__ context)
		{
			var dlg = new Xwt.SelectFolderDialog(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("ÛÏÌØÔ¥ç\u0095¯®\u008A\u009E\u0087¸kgt~pB_\u001Dn(<#3", "E2î9w"), 0, false));
			dlg.Multiselect = false;
			if (dlg.Run())
			{
				___x_xx_xxx_x_x____x_x_x._xxxx____xxx_____x__xx(Path.Combine(dlg.Folder, WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("¬\u0086\u0097\u0091jk=_YX@DI\u0006\"<=\t\t\t\u0006RÅãýýñÇÀÑ", "ú×W¾\u001Bý\u0013"), 0, false) + DecodeString("ì½¨£", "j\u000CwÔÈYCv,ù")));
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
