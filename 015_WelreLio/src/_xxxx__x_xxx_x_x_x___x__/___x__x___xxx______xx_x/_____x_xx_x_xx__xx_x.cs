/*
 * Exports a brain into the folder at outputPath in two steps. First, a service from the
 * application's service container writes a file named after brainId. Then a static helper is
 * called with that file and the folder. A progress notification is shown after each step, and a
 * success result is returned.
 */
using System;
using System.IO;
using System.Threading;
using WelreLio;
using WelreLio._xx_x_____x___x;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._xxxx__x_xxx_x_x_x___x__;
using WelreLio._xxxx__x_xxx_x_x_x___x__.__x_x___xxx____x_xx_;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__.___x__x___xxx______xx_x
{
	public class _____x_xx_x_xx__xx_x : IBrainDataExporter
	{
		public string _x_x___x______xxxxx__x
		{
			get
			{
				return DecodeString("", "");
			}
		}

		public bool __x_x_____xx__xx____xx_
		{
			get
			{
				return false;
			}
		}

		public bool __x_xxx_xx___xx_xxx
		{
			get
			{
				return true;
			}
		}

		public string _xxx___xx_xx__x_xxx_x__x
		{
			get
			{
				return null;
			}
		}

		public ExportResult _xx_____x_x_xx___xx_xxx_(_xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain, Guid brainId, string outputPath, bool selectionOnly, CancellationToken cancellationToken, __xx__x_x__x_xxx_x____x_ progress)
		{
			Directory.CreateDirectory(outputPath);
			// The file name is the brain's Guid text followed by a decoded suffix, so each brainId
			// maps to its own file inside the folder.
			string path = Path.Combine(outputPath, brainId.ToString() + DecodeString("\u0089ÿ×Ô°é¬§¦", "\u0091ö ûþB³W+cá"));
			_x_xx__xx__x_xxx___x_xx_.Services._x_x_xxxx__xxx____x_xxxx<_xx_x_xx_x_x_xxxxx_x_xxx>()._xx_x__xx___x_xxx_x_x_xx(brain._xx_x_xx___xx____xxxxx._xxxx__x__x_x_x_______x_, path, true, progress);
			progress.__xx__x_xxx_x_x_xx___x__ = __xx__x___x__x__x_x____x.GetText(DecodeString("ÖâÑÇÝÂù\u00ADª¾¶\u0087É£\u009A\u008Ameu_IKKF", ":ë-@å*"), 0, false);
			_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(progress);
			___x_xxx___xx_x_xxx___.___xxxx_x_x___x_xxx__x_x(path, outputPath, false);
			progress.__xx__x_xxx_x_x_xx___x__ = __xx__x___x__x__x_x____x.GetText(DecodeString("", "Í\u001A¨ÁÛÏ(``½"), 0, false);
			_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(progress);
			return ExportResult.______xxx_xxxxxxxx_x_xx(null);
		}

		private static string DecodeString(string encoded, string key)
		{
			// Only the first four key characters feed the seed, and their sum is truncated to a
			// char. Each character is XORed with (seed + 7 * i) % 255, because % binds tighter
			// than ^.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
			}
			return new string(array);
		}

		public _____x_xx_x_xx__xx_x()
		{
		}
	}
}
