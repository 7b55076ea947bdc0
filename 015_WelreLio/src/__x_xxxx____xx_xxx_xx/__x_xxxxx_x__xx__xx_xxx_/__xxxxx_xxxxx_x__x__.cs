/*
 * Exports brain data to one UTF-8 text file at exportPath. The export method copies the current
 * selection when asked, loads the brain data through the database and hands it to a
 * _x__xx___x_xxx_x__xx_xx writer. It then writes the writer's text output to the file. Between
 * steps it sets progress to 20, 50 and 80 and pushes each update through the same reporter.
 * Cancellation is checked after loading and after the writer step, and any exception becomes a
 * failed _xx____xx_x_xx_xx__x_xxx instead of escaping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using _x_xx_x_xx__x_x_xx_x_x_ = global::WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;

namespace WelreLio.__x_xxxx____xx_xxx_xx.__x_xxxxx_x__xx__xx_xxx_
{
	public class __xxxxx_xxxxx_x__x__ : IBrainDataExporter
	{
		public string _x__x_xxxx________x_xx_
		{
			get
			{
				return Decode("x<;=+\u0014\u0002\u001C[(æòå×êÒÁÝÕ§", "\u0012Jæù");
			}
		}

		/// <summary>
		/// Sums the first four characters of key into a char seed, so the sum wraps at 65536. Each
		/// character of value is then XORed with (seed + 7 * index) % 255. With a seed of 300,
		/// index 0 uses mask 45 and index 1 uses mask 52. The mask is always below 255, so only the
		/// low byte changes, and decoding the output again with the same key gives back the input.
		/// </summary>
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

		public bool ______xxx__x__x_xxx__xx_ => true;

		public bool _xx_xxxxxx___xxx_x_xx___ => false;

		public string _xx__xxx_xxxx_x_______x_ => Decode("ZMH", ":¤|Ò×\u001E\u0098©");

		private static readonly _x_xx_x_xx__x_x_xx_x_x_.ILogger Log = _x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_.GetLogger(Decode("", "bp\u000F\u0097v=Nte9û"));

		public _xx____xx_x_xx_xx__x_xxx _____x_xxx_xx_x_x_xxxxxx(__x_xx_xx_x_xx_x_x_x_x_ database, Guid brainId, string exportPath, bool selectionOnly, CancellationToken cancellationToken, _x____x_____x_x___xxx_ progress)
		{
			try
			{
				// A selection list is passed only when selectionOnly is set and the database holds
				// at least one selected id. It is a new list, so later changes to the database's
				// list do not alter this export.
				List<Guid> selection = ((!selectionOnly || ((_x_x_xx__x_____xxx_xx_)database)._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_.Count <= 0) ? null : new List<Guid>(((_x_x_xx__x_____xxx_xx_)database)._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_));
				progress.__x_xx_xxxx_xxxx_x__xx_x = _x__xx_xxxx___x_x_xx____.Started;
				progress._xxx_xxxx_x_xxx__xxxx = 20;
				progress.____xx__x_xx_xxxxxxx__x_ = _x__xx_xxxx___x_x_xx____.Running;
				progress._x_x___xx_x_xx_x_x_x_xxx = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("", ""), 0, false);
				__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(progress);
				_x_x_xxx_xxx___xx__x_x._______x_x_xx_xxxx___x_x brainData = ((_x_x_xx__x_____xxx_xx_)database)._x_xx_x_xxxxxx____xx__x_(selection, false).Item;
				progress._xxx_xxxx_x_xxx__xxxx = 50;
				progress._x_x___xx_x_xx_x_x_x_xxx = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("", "Ì§\u007Fåh7#B*"), 0, false);
				__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(progress);
				if (cancellationToken.IsCancellationRequested)
				{
					return _xx____xx_x_xx_xx__x_xxx._xxx_x_xxx_xxx__xx__x__(_xxxxx__xxxxxxx_xx____xx.GetText(Decode("", ""), 0, false));
				}
				_x__xx___x_xxx_x__xx_xx writer = new _x__xx___x_xxx_x__xx_xx(database, brainData);
				writer._xx_xx__xx_x___xxx__xx_x();
				progress._xxx_xxxx_x_xxx__xxxx = 80;
				progress._x_x___xx_x_xx_x_x_x_xxx = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("", "OxÛÍÁ\u000BÜ"), 0, false);
				__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(progress);
				if (cancellationToken.IsCancellationRequested)
				{
					return _xx____xx_x_xx_xx__x_xxx._xxx_x_xxx_xxx__xx__x__(_xxxxx__xxxxxxx_xx____xx.GetText(Decode("QcRFBCz,-?5\u0006F,\u0017\u0013çîþõÅÃ", "sÂ]\u00801åU¶4"), 0, false));
				}
				// Runs only after both cancellation checks pass. The parameterless UTF8Encoding
				// writes no byte order mark, and an existing file is overwritten.
				File.WriteAllText(exportPath, writer.___x___x___x_x_xxx__x(true), new UTF8Encoding());
				return _xx____xx_x_xx_xx__x_xxx._x___xxx__x__x_x_x___xx_(null);
			}
			catch (Exception ex)
			{
				// Logs the full exception text. The returned failure carries only ex.Message,
				// appended to a looked-up text.
				Log._x_xxx_xx__x__x____x___x(_x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(string.Concat(Decode("B|gsQ\nUMM/#3{\u0007\u0011\0\u0018\u000Cñ¶³", "fÍ\u0003Ï»E Ì\u009F5I"), $"{ex}")), 91);
				return _xx____xx_x_xx_xx__x_xxx._xxx_x_xxx_xxx__xx__x__(_xxxxx__xxxxxxx_xx____xx.GetText(Decode("", "Ò·¦6þ\u0007à\u0096\u0003Añt&Ñ°®Ì"), 0, false) + Decode("ß", "\\Üô§è\u0093") + ex.Message);
			}
		}
	}
}
