/*
 * Exports a brain, or its current selection, as a single text file at outputPath. It loads the
 * brain's data, passes it to a builder, runs the builder's first call, then writes the string the
 * builder returns. Progress moves through 20, 50 and 80, and cancellation is checked after loading
 * and after building. Any exception is logged and returned as a failure that carries its message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using WelreLio;
using WelreLio._xx_x_____x___x;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio._xxxx__x_xxx_x_x_x___x__;
using WelreLio._xxxx__x_xxx_x_x_x___x__.__x_x___xxx____x_xx_;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__.___x__x___xxx______xx_x
{
	public class __x___x_xx_xx_x_x____x_ : IBrainDataExporter
	{
		public string _x_x___x______xxxxx__x
		{
			get
			{
				return DecodeString("", "½(±½êÔ\u0089ºów³");
			}
		}

		public bool __x_x_____xx__xx____xx_
		{
			get
			{
				return true;
			}
		}

		public bool __x_xxx_xx___xx_xxx
		{
			get
			{
				return false;
			}
		}

		public string _xxx___xx_xx__x_xxx_x__x
		{
			get
			{
				return DecodeString("ôÿú", "ç\u0005HKÅ");
			}
		}

		public ExportResult _xx_____x_x_xx___xx_xxx_(_xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain, Guid brainId, string outputPath, bool selectionOnly, CancellationToken cancellationToken, __xx__x_x__x_xxx_x____x_ progress)
		{
			ExportResult result;
			try
			{
				List<Guid> list;
				// selectionOnly with nothing selected passes null, exactly as when selectionOnly
				// is false.
				if (selectionOnly && brain.Selection._x____xxxxxx_xxxx_x_xxx.Count != 0)
				{
					list = new List<Guid>(brain.Selection._x____xxxxxx_xxxx_x_xxx);
				}
				else
				{
					list = null;
				}
				progress._x_____x_xx__xxx__xxxxx_ = NotificationPriority.Visible;
				progress.__xxxx___x_x__xx_____x_x = 20;
				progress.____x____x__x_x_x_x_x_x = NotificationPriority.Enabled;
				progress.__xx__x_xxx_x_x_xx___x__ = __xx__x___x__x__x_x____x.GetText(DecodeString("", "¢²Ñ+\u0095\u0092o>õ"), 0, false);
				_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(progress);
				________xxx_xx_x_xxx__xx._xxx_____xx_____xx____x data = brain._xx_x__xxx_xxx_xx__xxxx_(list, false).Item;
				progress.__xxxx___x_x__xx_____x_x = 50;
				progress.__xx__x_xxx_x_x_xx___x__ = __xx__x___x__x__x_x____x.GetText(DecodeString(">úùÿåêáÅÒÖ®¯á\u0095¼\u0088\u0088\u0087\u0095`|fxzlBWK!5-=%", "B¶J8ÏÎq"), 0, false);
				_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(progress);
				// Cancellation is only noticed between steps: a long data load or build runs to
				// completion first. Nothing has been written to disk when either check fails.
				if (cancellationToken.IsCancellationRequested)
				{
					result = ExportResult.___xx__x___xxx__x___xxx_(__xx__x___x__x__x_x____x.GetText(DecodeString("éËÊ®º»\u0092´\u0085\u0087\u009D\u009E/Knx~AG^\\$", ""), 0, false));
				}
				else
				{
					_x___x___x_xx_xx_xx_x_xx builder = new _x___x___x_xx_xx_xx_x_xx(brain, data);
					builder._________xx_xxxxx_x_____();
					progress.__xxxx___x_x__xx_____x_x = 80;
					progress.__xx__x_xxx_x_x_xx___x__ = __xx__x___x__x__x_x____x.GetText(DecodeString("", ""), 0, false);
					_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(progress);
					if (cancellationToken.IsCancellationRequested)
					{
						result = ExportResult.___xx__x___xxx__x___xxx_(__xx__x___x__x__x_x____x.GetText(DecodeString("", ""), 0, false));
					}
					else
					{
						// Here outputPath is a file path, not a folder. The builder's text,
						// produced with true, replaces any existing file there and is encoded as
						// UTF-8 without a byte-order mark.
						File.WriteAllText(outputPath, builder._x_x_xx_xxxx__xxx_x__x_x(true), new UTF8Encoding());
						result = ExportResult.______xxx_xxxxxxxx_x_xx(null);
					}
				}
			}
			catch (Exception ex)
			{
				// The log receives the whole exception, passing 81, and the returned failure
				// appends only ex.Message to a localized text.
				Log.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("ÜÒÕÁÇ\u009C§¿£±±\u0081Í\u0091\u0083secl%\u0006", "") + string.Format("{0}", ex), Array.Empty<object>()), 81);
				result = ExportResult.___xx__x___xxx__x___xxx_(__xx__x___x__x__x_x____x.GetText(DecodeString("", ""), 0, false) + DecodeString("\u001C", "°C\u001B\u0007t") + ex.Message);
			}
			return result;
		}

		/// <summary>
		/// Applying the transform twice with the same key returns the input, since XOR with the
		/// same mask undoes itself. For example, with seed 100 the character at index 2 is XORed
		/// with (100 + 14) % 255 = 114.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
			}
			return new string(array);
		}

		public __x___x_xx_xx_x_x____x_()
		{
		}

		private static readonly ILogger Log = __x__xx_x_xxxx__x_x_x__x.GetLogger(DecodeString("·\u0082\u0094ºrfg{2gOBSK)=z\u001E\u001A\u0019\u001F\u0005\nàþà´õÍ×Âò±¿¾°\u008E\u0082¬\u0087\u009DmeVxTFkML,8%=-", ")\u0007½õdÝaÈÒ"));
	}
}
