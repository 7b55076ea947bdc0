/*
 * Exports a brain, or only its selected items, into a folder. It loads the brain's data and gives
 * it to a builder, runs the builder's first call, then runs a writing pass that takes the output
 * folder and two callbacks. One callback copies files and logs and skips copy errors; the other
 * writes each successful entry's notes as an HTML file in that entry's folder. Cancellation is
 * checked after each of these steps, and a cancellation after the writing pass deletes the output
 * folder. Any exception is logged and turned into a failure result that carries its message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Ixlerio._x__xx_x_x___xxx__xxxxx_;
using WelreLio;
using WelreLio._xx_x_____x___x;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio._xxxx__x_xxx_x_x_x___x__;
using WelreLio._xxxx__x_xxx_x_x_x___x__.__x_x___xxx____x_xx_;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__.___x__x___xxx______xx_x
{
	public class __x____x_x___xx___x_x__ : IBrainDataExporter
	{
		public string _x_x___x______xxxxx__x
		{
			get
			{
				return DecodeString(".\n\tïõúðî\u008DìÞÔÛ£¿§", "âó|\u0018.\u009By°Â");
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
				return false;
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
			ExportResult result;
			try
			{
				List<Guid> list;
				// The selection is copied into a new list only when selectionOnly is set and
				// something is selected; otherwise null is passed to the data fetch. So
				// selectionOnly with an empty selection behaves the same as selectionOnly being
				// false.
				if (selectionOnly && brain.Selection._x____xxxxxx_xxxx_x_xxx.Count != 0)
				{
					list = new List<Guid>(brain.Selection._x____xxxxxx_xxxx_x_xxx);
				}
				else
				{
					list = null;
				}
				// The notification is made visible with value 2 here and raised to 4 once the data
				// has loaded; these are the two values this method sets directly.
				progress._x_____x_xx__xxx__xxxxx_ = NotificationPriority.Visible;
				progress.__xxxx___x_x__xx_____x_x = 2;
				progress.____x____x__x_x_x_x_x_x = NotificationPriority.Enabled;
				progress.__xx__x_xxx_x_x_xx___x__ = __xx__x___x__x__x_x____x.GetText(DecodeString("\n.-\u000B\u0019\u0006=éæâúû\u008DúÃÝÏ§¿½µ\u0085", "\u00973-W1\r\u0087¨"), 0, false);
				_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(progress);
				________xxx_xx_x_xxx__xx._xxx_____xx_____xx____x data = brain._xx_x__xxx_xxx_xx__xxxx_(list, false).Item;
				// A cancellation at this point returns a failure result before the builder is
				// created or anything is written to outputPath.
				if (cancellationToken.IsCancellationRequested)
				{
					result = ExportResult.___xx__x___xxx__x___xxx_(__xx__x___x__x__x_x____x.GetText(DecodeString("×áÐÈÜÁøª«½·¸È®\u0095\u0095`o}tzB", ""), 0, false));
				}
				else
				{
					progress.__xxxx___x_x__xx_____x_x = 4;
					progress.__xx__x_xxx_x_x_xx___x__ = __xx__x___x__x__x_x____x.GetText(DecodeString("·\u0081qg}bYMJ^V'i\r40\0\u001F\u001D\u0019\u000BïãóÓËÌÂÖÌ¦¤ª", "F«\u0014ì\\òS\u0008F½çï"), 0, false);
					_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(progress);
					_x___x___x_xx_xx_xx_x_xx builder = new _x___x___x_xx_xx_xx_x_xx(brain, data);
					builder._________xx_xxxxx_x_____();
					if (cancellationToken.IsCancellationRequested)
					{
						result = ExportResult.___xx__x___xxx__x___xxx_(__xx__x___x__x__x_x____x.GetText(DecodeString("", "úÔË\u0010Ð¼\u0093±"), 0, false));
					}
					else
					{
						builder._x__x_x____xx_xxxxxx__x(outputPath, progress, _x_xx__xx__x_xxx___x_xx_.Dialogs, cancellationToken, delegate(string source, string target)
						{
							// A failed copy is logged (passing 80) and swallowed, so one failing
							// source file does not end the export or reach the outer catch through
							// this callback.
							try
							{
								_x_xx__xx__x_xxx___x_xx_.Platform._x__xxxxx__xxxx____xx_x_(source, target);
							}
							catch (Exception copyError)
							{
								Log.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("", "\u0016?#\u0015&Á];") + source + DecodeString("\\¥øüº\u0083", "\u0097äJ·nj\u007F") + target + DecodeString("ÄÃÔ¾{ithkOBZ\u0001b", "Ôµ\u0086ÕÙÝ@^×") + copyError.Message, Array.Empty<object>()), 80);
							}
						}, delegate(_x______xx___xxx_x____x entry, string folderPath, string folderName)
						{
							string text = "";
							// Only successful entries with non-empty notes produce text. Markdown
							// and plain text go through a converter whose flag tells them apart,
							// HTML is kept as is, and RTF throws. Any other note type leaves text
							// empty, so no file is written for it.
							if (entry.IsSuccess() && entry.Notes != "")
							{
								if (entry.NoteType == _x___x_xx___xxxx__xx__.Markdown || entry.NoteType == _x___x_xx___xxxx__xx__.PlainText)
								{
									text = __x_x_____x______x_x_x__._x_x_____xxx__xxxx__x_(entry.Notes, entry.NoteType == _x___x_xx___xxxx__xx__.Markdown, true, false);
								}
								else if (entry.NoteType == _x___x_xx___xxxx__xx__.Html)
								{
									text = entry.Notes;
								}
								else if (entry.NoteType == _x___x_xx___xxxx__xx__.Rtf)
								{
									throw new Exception(DecodeString("At~OC@^:=p91\u0011\t\0Zàúê¶óËß\u0092Êµ·¾º®\u0097\u008F\u0095", ""));
								}
							}
							if (text.Length > 0)
							{
								// The two decoded tokens in the HTML are rewritten to strings that
								// embed folderName, tying the page's text to the entry's own
								// folder name.
								text = text.Replace(DecodeString("¸ÄÝ\u009Ec}q8sA\u0001ZW /*%r", "ÒoÞÄ"), DecodeString("\u0019c", "\u0017ø¼w\u0005") + folderName + DecodeString("h", ""));
								text = text.Replace(DecodeString("o\u0011\u000E(:0/L", "\u0087ö3\u0080;Îô"), DecodeString("o\u0011", "Ï+tÂ\u0083\u0012Oâ°©") + folderName + DecodeString("M", ""));
								string path = Path.Combine(folderPath, ___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_.____x____x__xx_____x__(_x___x_xx___xxxx__xx__.Html));
								// An existing read-only file would make File.WriteAllText throw,
								// so the flag is cleared first. The file is then overwritten as
								// UTF-8 without a byte-order mark, because new UTF8Encoding()
								// emits none.
								if (File.Exists(path))
								{
									FileInfo fileInfo = new FileInfo(path);
									fileInfo.IsReadOnly = false;
								}
								File.WriteAllText(path, text, new UTF8Encoding());
							}
						});
						if (cancellationToken.IsCancellationRequested)
						{
							// This recursive delete removes everything under outputPath, including
							// anything that was there before the export started.
							Directory.Delete(outputPath, true);
							result = ExportResult.___xx__x___xxx__x___xxx_(__xx__x___x__x__x_x____x.GetText(DecodeString("", "&\u008Fx²|cÒËRD("), 0, false));
						}
						else
						{
							result = ExportResult.______xxx_xxxxxxxx_x_xx(null);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The log receives the whole exception text, passing 118, while the failure result
				// shown to the user appends only ex.Message to a localized message.
				Log.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("", "G)\u0083!\u0096b") + string.Format("{0}", ex), Array.Empty<object>()), 118);
				result = ExportResult.___xx__x___xxx__x___xxx_(__xx__x___x__x__x_x____x.GetText(DecodeString("ÞÚÙßÅÊ\u0081¥²¶\u008E\u008FÁ³\u008Fwca^TZFXZ\u00013\"6\u0012\u0013", ""), 0, false) + DecodeString("î", "Ê¹D\u001CÇ&Y\u000FGj") + ex.Message);
			}
			return result;
		}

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

		public __x____x_x___xx___x_x__()
		{
		}

		private static readonly ILogger Log = __x__xx_x_xxxx__x_x_x__x.GetLogger(DecodeString("øÛß\u0083º®¿³Ê¯\u0097\u008Aj|`f3aSBV23+'/M,\u001E\u0014\u001BãÿÖéÃÀÞóß±\u00AD\u0096¢\u0091\u0087\u009D\u0082\u0098w", "Ð\u0015Þç\u001Fó\r"));
	}
}
