/*
 * Exports by asking a service to write one file, named from brainGuid plus a fixed decoded suffix,
 * inside destinationPath. It then passes that file and the directory to a static routine, and
 * updates the progress text after each step. There is no try/catch and no cancellation check, so
 * exceptions reach the caller and the token is not consulted.
 */
using System;
using System.IO;
using System.Threading;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio.___x____x_x__x_x_x__xxx_._x_xx_x__x__xx_____x_xx;
using WelreLio._xx_xx_x__xx______x____x;
using _x_x___xxxx__xx____xx_x_ = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_;

namespace WelreLio.___x_x_x_xx_x_x_x_x_x____
{
	public class _x_xxxxxxx_x_xx__xx__xxx : IBrainDataExporter
	{
		public string __x_x__xxxxx_x___xx____x => Decode("", "\u0093Óõ\u0013³+");

		public bool ____xxx__x_xxx__x_ => false;

		/// <summary>
		/// Among the exporters shown, only this one returns true here.
		/// </summary>
		public bool __xxxx__x_x__x_________x => true;

		/// <summary>
		/// Same XOR scheme as the other exporters: the key needs at least four characters, and any
		/// beyond the fourth are ignored.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}

		public string _x____x_x_x__xxx__x_xxx => null;

		public _xxxx__xx_x__xxxxx___x_x __x__x_x____x_xx___x___(__x_xx____x_xxx__xx_x_xx model, Guid brainGuid, string destinationPath, bool filterSolutions, CancellationToken cancellationToken, _x__x_xx___xx_xxx_xx__xx progress)
		{
			// CreateDirectory does nothing if the directory already exists, so repeated exports
			// into the same destination pass this step.
			Directory.CreateDirectory(destinationPath);
			Guid guid = brainGuid;
			string path = Path.Combine(destinationPath, guid.ToString() + Decode("ß\u00ADde\u007F8\u007FVQ", "\u0013ÙË:KÖ\u0080·"));
			_xxxxx_____x_xxxx___x.Services.__xxxxx_x_xx_x_x_x___<_____xxx_xx_xx__xx__x_x_>()._x_____xx__x_xx_x___x_x_(model._x_x___xx__x__x__xxx__x._xx_______xx_x____xx_xxx, path, true, progress);
			progress._x_x_x_xxxxx_xxxx__xx__x = _x___xx__x_____x__xxxxxx.GetText(Decode("Æòá÷íÒéÝÚ®¦·ù\u0093\u008A\u009A\u009A\u0094eOy{{V", "d\u0094Û®\u008Dµâ"));
			_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(progress);
			___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_._x__x_x_x___x_x_xxxxxxx_(path, destinationPath, false);
			progress._x_x_x_xxxxx_xxxx__xx__x = _x___xx__x_____x__xxxxxx.GetText(Decode("AsbvRSj\\]/%6v\u001A\u001E\u001D\u001B\töÊÿúîÉÉÇß", "®\u0084·\u0019Ä\u00A0@"));
			_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(progress);
			return _xxxx__xx_x__xxxxx___x_x.__xx__xx_x_xx_xx___x_x_(null);
		}
	}
}
