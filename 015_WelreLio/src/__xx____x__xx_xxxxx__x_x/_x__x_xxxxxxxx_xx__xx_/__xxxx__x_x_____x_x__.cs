/*
 * Exports a brain by writing an intermediate file into the target folder, then handing that file
 * and the folder to _xxxxxxx_x_xxx__xx_xx_x and deleting the intermediate file. The folder is
 * created first; Directory.CreateDirectory does nothing if the folder already exists. There is no
 * try/catch, so any exception reaches the caller rather than becoming a failed
 * _x___x__x_x___x_x_x.
 */
using System;
using System.IO;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio.Desktop.Export;

#nullable disable

namespace WelreLio.__xx____x__xx_xxxxx__x_x._x__x_xxxxxxxx_xx__xx_
{
	public class __xxxx__x_x_____x_x__ : IBrainDataExporter
	{
		public string _x___xxx_xx__xx_xxx_x_
			=> Unscramble("", "\u0003ê8gz\u0014p");

		public bool _xxx_xxx_x__x_____x_x_ => false;
		public bool _x_xx___x__x________x_x_ => true;
		public string _xxx_xxxxxxx_x_xx__xxxx => null;

		private static string Unscramble(string text, string key)
		{
			char c = (char)(key[0] + key[1] +
							key[2] + key[3]);
			var r = text.ToCharArray();
			for (int i = 0; i < r.Length; i++) r[i] = (char)(r[i] ^ ((c + (i * 7)) % 255));
			return new string(r);
		}

		public _x___x__x_x___x_x_x _x_xxx_xxx__x_x_xxx_xx_x(
			__x_x___x___x__xx_xx_x ___xx____xxxxx_xxxx_x_xx, Guid _xx_xx_x__x__xxx_____x, string _x_xxx__x___x_xxxx__x_x, bool ___x_____x___x_x_xx_xxxx
			, System.Threading.CancellationToken _xx_____xxxx__xx__xxx_xx, ____xxxx____x_xx_x_x_xx ____x___x_x_xxx_x_xx_x__)
		{
			Directory.CreateDirectory(_x_xxx__x___x_xxxx__x_x);

			// The file name starts with the Guid parameter, so different Guids give different
			// files within the same folder.
			string archivePath =
				Path.Combine(_x_xxx__x___x_xxxx__x_x,
							_xx_xx_x__x__xxx_____x.ToString() + Unscramble("Y/çäà¹ü×Ö", ""));
            
			// The source argument is a member of the brain reached through _x_x_xx_x_x____xx___x,
			// and the progress object is passed in as well.
			__x__x____xx__x___x___xx.__xx__x__x____x_____x_x_.___xx_xx_x_xx____x_x_x_<_x__xx____xxx__xxxxxx_>()
			                         ._xx_x_xxx____x____x__xx_(
				                         ((_xxxx__xx_xx___x__x_xxx)___xx____xxxxx_xxxx_x_xx).
				                         _x_x_xx_x_x____xx___x.___x__xxxxxxx_x_x___, archivePath, true,
				                         ____x___x_x_xxx_x_xx_x__);

			____x___x_x_xxx_x_xx_x__.__xxx__x_xx_xx_x__xx___ =
				___xxx_x_xxxx_x____x___x.GetText(
					Unscramble("éËÊ®º»\u0092´\u0085\u0087\u009D\u009E/E``tJLtP,\"=", "-¸éÜoÙÅ~\u001D³y"),
					0, false);

			__x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(____x___x_x_xxx_x_xx_x__);

			WelreLio._xx___x___xxxxxx_xxxxxx._xxxxx_x__x_x___xxxx____._xxxxxxx_x_xxx__xx_xx_x(archivePath, _x_xxx__x___x_xxxx__x_x, false);
			
			// The intermediate file is removed once _xxxxxxx_x_xxx__xx_xx_x returns, so it does
			// not stay in the target folder.
			File.Delete(archivePath);
			
			____x___x_x_xxx_x_xx_x__.__xxx__x_xx_xx_x__xx___ =
				___xxx_x_xxxx_x____x___x.GetText(Unscramble("", "¨\u000F(æÔD\u0084\tre"),
																				0, false);

			__x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(____x___x_x_xxx_x_xx_x__);

			return _x___x__x_x___x_x_x._xx_xxx____xxxxx_xxx_xxx(null);
		}
	}
}
