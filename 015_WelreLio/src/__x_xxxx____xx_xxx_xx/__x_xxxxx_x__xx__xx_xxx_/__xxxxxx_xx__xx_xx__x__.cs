/*
 * Exports into a folder. exportPath is created if needed, and a service resolved by type writes an
 * intermediate file named from brainId inside it. That file and the folder are passed to a static
 * helper, and the file is deleted afterwards. Progress text is reported after the helper call and
 * again at the end. There is no cancellation check or try/catch here, so any exception reaches the
 * caller instead of becoming a failed result.
 */
using System;
using System.IO;
using System.Threading;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio._xxx_____xx_x_x_xx__x;

namespace WelreLio.__x_xxxx____xx_xxx_xx.__x_xxxxx_x__xx__xx_xxx_
{
	public class __xxxxxx_xx__xx_xx__x__ : IBrainDataExporter
	{
		public string _x__x_xxxx________x_xx_
		{
			get
			{
				return Decode("", "\u000B²°\u007F");
			}
		}

		public bool ______xxx__x__x_xxx__xx_ => false;

		public bool _xx_xxxxxx___xxx_x_xx___ => true;

		public string _xx__xxx_xxxx_x_______x_ => null;

		private static string Decode(string value, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}

		public _xx____xx_x_xx_xx__x_xxx _____x_xxx_xx_x_x_xxxxxx(__x_xx_xx_x_xx_x_x_x_x_ database, Guid brainId, string exportPath, bool selectionOnly, CancellationToken cancellationToken, _x____x_____x_x___xxx_ progress)
		{
			Directory.CreateDirectory(exportPath);
			string text = Path.Combine(exportPath, brainId.ToString() + Decode(",\\j{m\nI@C", "KÛ\u0091HvIëe¤ýÞ3"));
			__xx_x___xx_xxx_x____x.____xx_x___xxxxx_x_x___._xx___xxxx_x___x__xx_x_<_x__xxx__xxx_xxx____xxxx>().____xxxx__x_xx____x_xxx_(((_x_x_xx__x_____xxx_xx_)database).__x__x_xxxxxx___xxx___x._x_xx___x_xx_x_xxx___xx, text, true, progress);
			progress._x_x___xx_x_xx_x_x_x_xxx = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("", ""), 0, false);
			__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(progress);
			global::WelreLio.__x___x___xx__x_x_xxxxx._____x__x_xxx_xxx_xxxxx.__x___xx___x_x_x__x_x__(text, exportPath, false);
			// Deleted only after the helper returns. If an earlier step throws, the intermediate
			// file stays in exportPath.
			File.Delete(text);
			progress._x_x___xx_x_xx_x_x_x_xxx = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("MwfrV_vP!+!2r&\u0012\u0001\u0017\ròÎûöÒÅÕÃÛ", ""), 0, false);
			__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(progress);
			return _xx____xx_x_xx_xx__x_xxx._x___xxx__x__x_x_x___xx_(null);
		}
	}
}
