/*
 * Exports a brain, or only its current selection, into one UTF-8 file at the destination path. The
 * brain is cast to its concrete type to gather the data, and a builder object processes that data;
 * its text output is then written in one call. Progress moves through 20, 50 and 80 percent with
 * localized messages pushed to a shared reporter, and cancellation is checked between the stages.
 * Any exception is logged in full and returned as a failure result instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio._______x____xxxxx_x_xxxx;

namespace WelreLio.____xxxxx_x_xxx___x__x_._x_xxx_xxx__x_xx___x__
{
	public class _xx__xxx_x__x__xx___x_x_ : IBrainDataExporter
	{
		/// <summary>
		/// The logger name is decoded once, when the type is initialized.
		/// </summary>
		private static readonly ILogger Logger = _xx_x_xxxxxxxx__x__x.GetLogger(Decode("\u00015kù\u0087«öö\u0003\u009A«\u0084µ¦£¯¨Ä½ååÅÒß\"éÛ$ÎîôéëóÉÑÓ¾é\u0090u|wm~MN\u0002", "9Ài%+Í"));

		public string __xxxxx__x_xxx__x_xx_x_
		{
			get
			{
				return Decode("k+\b#º»ôú&\u0010Y¿&3ÀÒÖ", "ï\u0093\rL½Å");
			}
		}

		public bool _xxx__x_xx_x__x_x_xx_x_x
		{
			get
			{
				return true;
			}
		}

		public bool __xx_x_xxxxx__x_x_x__x__
		{
			get
			{
				return false;
			}
		}

		public string _xxxxx_xxx_xx__xx___xx__
		{
			get
			{
				return Decode("ëÞÙ", "è@çÇî¿ÇC1XØÊÒ¨ë°rÔÛ·wxz");
			}
		}

		public ExportResult _xxx__xx_x__xx__xx__x_x_(_x_x__x_xxxx___x_x__xxx brain, Guid brainId, string destination, bool selectedOnly, CancellationToken cancellationToken, _xxxx______xxxxxx_x progress)
		{
			try
			{
				// The selected ids are copied into a new list only when selectedOnly is set and
				// the selection is non-empty. Otherwise null is passed to the data gatherer, so
				// selected-only with nothing selected behaves like a request with no id list.
				List<Guid> selectedIds = ((selectedOnly && ((_xxx_xxxxxxxx____xx___x)brain).__x__xx___x___x__x__x_x_._xxx_x___x_____xxx_xx__x.Count != 0) ? new List<Guid>(((_xxx_xxxxxxxx____xx___x)brain).__x__xx___x___x__x__x_x_._xxx_x___x_____xxx_xx__x) : null);
				// Each stage sets the percentage and message on the shared progress object, then
				// hands it to the reporter.
				progress.___xx___x__xxx__x_xxx_x_ = _x___xx_x_x_x_x___x_xxx._xx_xx_x__x_xxx__xx____;
				progress._____xx___xx___xxxxxx__ = 20;
				progress._x_xx_xxxx_____x_x_x_x__ = _x___xx_x_x_x_x___x_xxx.InProgress;
				progress.__xx___xxx__xxx_xx_x_x_ = _xxx__x__x__x_x_xx_x_x__.GetText(Decode("}\u000F~mÈ&éÛ²÷é\u0003\u0003HÅÖ÷\u008Bå7Ø\u0099?{¥·È\u0096\u009DO×®qí\u008D¿RtÅ", "ûlb\u000BíØÓ \u009DýÒ"));
				___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(progress);
				__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.__x__xx__x___xxx_ data = ((_xxx_xxxxxxxx____xx___x)brain)._xxxxx__x__xx____xx_xxxx(selectedIds, false).Item;
				progress._____xx___xx___xxxxxx__ = 50;
				progress.__xx___xxx__xxx_xx_x_x_ = _xxx__x__x__x_x_xx_x_x__.GetText(Decode("Xn´~ØÞyùûg\\¥äv×ífïÊ¦¿j²©n\u0087¶\u009Emü®RãÂæ¾ÕÛ`\"D*", "-]H\u0007\r "));
				___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(progress);
				// Cancellation is only checked between stages. A request arriving during data
				// gathering or the build step takes effect once that step returns, and yields a
				// failure result with a localized message.
				if (cancellationToken.IsCancellationRequested)
				{
					return ExportResult._x_x_x__x__x__x_x_x_xx_(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("!vf8Ú\u0085çäÄ¿#)\u0004u©þýüS\u0090\u0095ØX5\u0000ì_~¡ª¹äÈ¿²¦ÇÉ³èJOÀ\u0093q", "nO\u009Awq\u0019\u0099")));
				}
				__x__xx___x_xx__xx_x_x_x exporter = new __x__xx___x_xx__xx_x_x_x(brain, data);
				exporter._x_____x_xxxxx_____x_xxx();
				progress._____xx___xx___xxxxxx__ = 80;
				progress.__xx___xxx__xxx_xx_x_x_ = _xxx__x__x__x_x_xx_x_x__.GetText(Decode("i~v¨\"\u0015É&\u001Dé°7\u008E\u0087ÞèÏËß\u0003¥\u008F.4h00|ëÁ^îîtUVÄ´c", "`3ôç%¥ã"));
				___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(progress);
				if (cancellationToken.IsCancellationRequested)
				{
					return ExportResult._x_x_x__x__x__x_x_x_xx_(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("\u0010iYàwÈe\u0013\u009D\b\u0090ù\u0099A\u0099øätÑý÷\u007F4·$v *Ë: ½´ÉÉûºãÇ£", "ÁY<¤Ç")));
				}
				// The destination is a file path here, not a folder. WriteAllText replaces any
				// existing file, and new UTF8Encoding() writes no byte-order mark.
				File.WriteAllText(destination, exporter._xxx_xx_xx_x__x_____xx_(isDevelopment: true), new UTF8Encoding());
				return ExportResult.____xxx_x___x___x_xxxxx(null);
			}
			catch (Exception ex)
			{
				// The log entry holds the full exception text, including its stack trace. The
				// returned failure message carries only a localized prefix, a decoded separator
				// and ex.Message.
				Logger.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("B7\u0004.упмц\u0093|_r!Y\\77\u001E?\u001FW+5+7!\u000F", "Ç¾îÜ\nÖ") + $"{ex}"));
				return ExportResult._x_x_x__x__x__x_x_x_xx_(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("»~}{iVmYVR*+}\u001F\u0013\u001A\0\u00049ñùû÷ÇâÖÅÓ±¾", "²ªøND9o`")) + Decode("b", "wcÇ\u001C§\u009A÷9¤@H¾°ÝÎ\u0088") + ex.Message);
			}
		}

		/// <summary>
		/// Each character is masked with the sum of the first four key chars, plus 7 per index,
		/// taken mod 255. For a sum of 300, index 2 uses (300 + 14) % 255 = 59.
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
	}
}
