/*
 * Exports a brain's data by building a __xxx_x_x____xx_xx______ over it and writing that object's
 * text output to the single file at the given path. Progress is set to 20, 50 and 80 percent and
 * published after each step, and the cancellation token is checked twice before the write. Any
 * exception inside the method is caught, logged and returned as a failed _x___x__x_x___x_x_x
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio.Desktop.Export;

#nullable disable

namespace WelreLio.__xx____x__xx_xxxxx__x_x._x__x_xxxxxxxx_xx__xx_
{
	public class ____x__x_____xx_______xx : IBrainDataExporter
	{
		private static readonly ILogger Logger =
			___x__xxxxxx_x_x_xx_xx.GetLogger(Unscramble("j-)\u0011(\0\u0001\u0001X9áøùíÏ×\u0080ðÄ³¥£¬º\u0094\u009EÚ¯freWjRA]U'\u000B\"67\u000B(\u0012\u000EàÍ÷æòÖß×Ë", "l\u0084\u000CA>\u008A1"));

		public string _x___xxx_xx__xx_xxx_x_
			=> Unscramble("", "");

		public bool _xxx_xxx_x__x_____x_x_
			=> true;

		public bool _x_xx___x__x________x_x_
			=> false;

		public string _xxx_xxxxxxx_x_xx__xxxx
			=> Unscramble("¶±¤", "Ç¶\u000E6ÐJ\u0089ì");

		/// <summary>
		/// Exports one brain to one local data file.
		/// </summary>
		public _x___x__x_x___x_x_x _x_xxx_xxx__x_x_xxx_xx_x(
			__x_x___x___x__xx_xx_x ___xx____xxxxx_xxxx_x_xx, Guid _xx_xx_x__x__xxx_____x, string _x_xxx__x___x_xxxx__x_x, bool ___x_____x___x_x_xx_xxxx
			, System.Threading.CancellationToken _xx_____xxxx__xx__xxx_xx, ____xxxx____x_xx_x_x_xx ____x___x_x_xxx_x_xx_x__)
		{
			try
			{
				List<Guid> selectedIds;
				// A copy of the selection is passed on only when the flag is set and the selection
				// holds at least one id; otherwise null is passed, including when the flag is set
				// but nothing is selected.
				if (___x_____x___x_x_xx_xxxx && ((_xxxx__xx_xx___x__x_xxx)___xx____xxxxx_xxxx_x_xx)._xx__x_xx__x_xx_xxx__xxx.______xxxxx___x___x__x.Count > 0)
				{
					selectedIds = new List<Guid>(
						((_xxxx__xx_xx___x__x_xxx)___xx____xxxxx_xxxx_x_xx)._xx__x_xx__x_xx_xxx__xxx.______xxxxx___x___x__x);
				}
				else
				{
					selectedIds = null;
				}

				____x___x_x_xxx_x_xx_x__._xx__x____x___xx__xx_xx_ = _xxxxx_x_xx_x__x__xx____.Running;

				____x___x_x_xxx_x_xx_x__.__x_xxx__xxxxx_x_x_xxxx_ = 20;
				____x___x_x_xxx_x_xx_x__._x______xxx_x_x_xx_ = _xxxxx_x_xx_x__x__xx____.Percentage;
				____x___x_x_xxx_x_xx_x__.__xxx__x_xx_xx_x__xx___ =
					___xxx_x_xxxx_x____x___x.GetText(
																											Unscramble("ÖâÑÇÝÂù\u00ADª¾¶\u0087É¾\u0087\u0099tj`pN@", "Êæçù\u007F\u008BóB"), 0, false);

				__x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(____x___x_x_xxx_x_xx_x__);

				WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_.____x___xxx_______x__xx brainData = ((_xxxx__xx_xx___x__x_xxx)___xx____xxxxx_xxxx_x_xx).____x__xx__x_xx_x_x___xx(selectedIds, false).Item;

				____x___x_x_xxx_x_xx_x__.__x_xxx__xxxxx_x_x_xxxx_ = 50;
				____x___x_x_xxx_x_xx_x__.__xxx__x_xx_xx_x__xx___ =
					___xxx_x_xxxx_x____x___x.GetText(
																											Unscramble("ÀôãõÓÜëßÜ¨¤µ÷£\u0086\u0082\u0096\u0089hjfpN@f\\Y1+#;7\u001F", "\u00810×û>\u0019"), 0, false);

				__x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(____x___x_x_xxx_x_xx_x__);

				// Cancelling here ends the method with a failed result before any file is written.
				if (_xx_____xxxx__xx__xxx_xx.IsCancellationRequested)
				{ return _x___x__x_x___x_x_x._x_xxx_x__xx__x_x__x_x_x(___xxx_x_xxxx_x____x___x.GetText(Unscramble("qC2&\"#\u001A\u000C\r\u001F\u0015æ¦Ì÷óÇÎÞÕ¥£", "øQÑ\u0018EÞ\nl´`"), 0, false)); }

				__xxx_x_x____xx_xx______ exporter =
					new __xxx_x_x____xx_xx______(___xx____xxxxx_xxxx_x_xx, brainData);
				exporter.__xxx__xxx_xx__xxx____xx();

				____x___x_x_xxx_x_xx_x__.__x_xxx__xxxxx_x_x_xxxx_ = 80;
				____x___x_x_xxx_x_xx_x__.__xxx__x_xx_xx_x__xx___ =
					___xxx_x_xxxx_x____x___x.GetText(Unscramble("", ""), 0, false);

				__x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(____x___x_x_xxx_x_xx_x__);

				if (_xx_____xxxx__xx__xxx_xx.IsCancellationRequested)
				{ return _x___x__x_x___x_x_x._x_xxx_x__xx__x_x__x_x_x(___xxx_x_xxxx_x____x___x.GetText(Unscramble("", ""), 0, false)); }

				// new UTF8Encoding() with no arguments writes no byte order mark. The text comes
				// from __x__x_____xx___xx__x__(true), called only after __xxx__xxx_xx__xxx____xx
				// has run.
				File.WriteAllText(_x_xxx__x___x_xxxx__x_x, exporter.__x__x_____xx___xx__x__(true),
					new UTF8Encoding());

				return _x___x__x_x___x_x_x._xx_xxx____xxxxx_xxx_xxx(null);
			}
			catch (Exception exception)
			{
				// String.Format with {0} uses the exception's ToString, so the log gets the type,
				// message and stack trace, while the returned result carries only
				// exception.Message.
				Logger.__x___x_xxxxx_xxx___xx__(
					____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Unscramble("\u0015%,\n\u001ES\u001Eôúæøú\u0084ÎÊÉ¯µºïü", "ÀE.\u001CÏvfà4Ò") +
								String.Format("{0}", exception)));

				return _x___x__x_x___x_x_x._x_xxx_x__xx__x_x__x_x_x(___xxx_x_xxxx_x____x___x.GetText(Unscramble("\u0080´£µ\u0093\u009C«\u009F\u009Cict4dZ]YO\0> 0\u000E\0+\r\u000Cìøå", "¨ìs¼ñ\t\u0090\u000Bò\u0005"), 0, false)
						+ Unscramble("\u0014", "ú*½;") + exception.Message);
			}
		}

		/// <summary>
		/// Each character is XORed with (c + 7·i) % 255, where c is the sum of the key's first four
		/// characters truncated to 16 bits, so running it again with the same key restores the
		/// input. The mask stays within 0 to 254, so only the low eight bits of a character change.
		/// With c = 10 the masks run 10, 17, 24, and at i = 35 the mask is (10 + 245) % 255 = 0,
		/// which leaves that character unchanged.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char c = (char)(key[0] + key[1] +
							key[2] + key[3]);
			var r = text.ToCharArray();
			for (int i = 0; i < r.Length; i++) r[i] = (char)(r[i] ^ ((c + (i * 7)) % 255));
			return new string(r);
		}
	}
}
