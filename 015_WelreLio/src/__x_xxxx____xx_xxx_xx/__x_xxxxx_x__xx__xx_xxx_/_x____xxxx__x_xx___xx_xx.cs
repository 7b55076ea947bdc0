/*
 * Exports brain data into a folder tree at exportPath by driving a _x__xx___x_xxx_x__xx_xx writer.
 * It loads the data, optionally limited to a copied selection, prepares the writer, and calls the
 * writer's export method with two callbacks. One callback copies a file from a source path to a
 * target path. The other turns a thought's notes into a Markdown file in that thought's folder.
 * Progress is set to 2 and then 4 before the writer runs, and exceptions outside the copy callback
 * are logged and returned as a failed result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Ixlerio._xxxxxxxxxx__x_x_xx_xx__;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__;
using WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using _x_xx_x_xx__x_x_xx_x_x_ = global::WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;

namespace WelreLio.__x_xxxx____xx_xxx_xx.__x_xxxxx_x__xx__xx_xxx_
{
	public class _x____xxxx__x_xx___xx_xx : IBrainDataExporter
	{
		public string _x__x_xxxx________x_xx_
		{
			get
			{
				return Decode("?ùøàäéÁÙ\u009Cÿ¯«ª°®\u0090", "Q\u0087ÊÖ\u0082åü»");
			}
		}

		public bool ______xxx__x__x_xxx__xx_ => false;

		public bool _xx_xxxxxx___xxx_x_xx___ => false;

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

		public string _xx__xxx_xxxx_x_______x_ => null;

		private static readonly _x_xx_x_xx__x_x_xx_x_x_.ILogger Log = _x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_.GetLogger(Decode("", ""));

		public _xx____xx_x_xx_xx__x_xxx _____x_xxx_xx_x_x_xxxxxx(__x_xx_xx_x_xx_x_x_x_x_ database, Guid brainId, string exportPath, bool selectionOnly, CancellationToken cancellationToken, _x____x_____x_x___xxx_ progress)
		{
			try
			{
				List<Guid> selection = ((!selectionOnly || ((_x_x_xx__x_____xxx_xx_)database)._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_.Count <= 0) ? null : new List<Guid>(((_x_x_xx__x_____xxx_xx_)database)._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_));
				progress.__x_xx_xxxx_xxxx_x__xx_x = _x__xx_xxxx___x_x_xx____.Started;
				progress._xxx_xxxx_x_xxx__xxxx = 2;
				progress.____xx__x_xx_xxxxxxx__x_ = _x__xx_xxxx___x_x_xx____.Running;
				progress._x_x___xx_x_xx_x_x_x_xxx = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("", "6PÚI"), 0, false);
				__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(progress);
				_x_x_xxx_xxx___xx__x_x._______x_x_xx_xxxx___x_x brainData = ((_x_x_xx__x_____xxx_xx_)database)._x_xx_x_xxxxxx____xx__x_(selection, false).Item;
				if (cancellationToken.IsCancellationRequested)
				{
					return _xx____xx_x_xx_xx__x_xxx._xxx_x_xxx_xxx__xx__x__(_xxxxx__xxxxxxx_xx____xx.GetText(Decode("", "Ë\u0014'ß"), 0, false));
				}
				progress._xxx_xxxx_x_xxx__xxxx = 4;
				progress._x_x___xx_x_xx_x_x_x_xxx = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("z>=;)\u0016-\u0019\u0016\u0012êë½ÙÀÄÌÃÑ¥¿»·\u0087¯\u0087\u0090\u008EeyqqY", "Ä&Ö}\u008F\u00A0óÝ]\u007F"), 0, false);
				__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(progress);
				_x__xx___x_xxx_x__xx_xx writer = new _x__xx___x_xxx_x__xx_xx(database, brainData);
				writer._xx_xx__xx_x___xxx__xx_x();
				if (cancellationToken.IsCancellationRequested)
				{
					return _xx____xx_x_xx_xx__x_xxx._xxx_x_xxx_xxx__xx__x__(_xxxxx__xxxxxxx_xx____xx.GetText(Decode("¹|{}kTcGTP,-\u007F\u001B>\u0008\u000E\u0011\u0017îìô", "êRmR"), 0, false));
				}
				// The token and reporter are passed through to the writer. This method checks the
				// token again only after the writer returns.
				writer.__xxxxxx_x_____xx_xxx___(exportPath, progress, __xx_x___xx_xxx_x____x.___x_x__x_x__xx____, cancellationToken, new Action<string, string>(delegate(string sourcePath, string targetPath)
				{
					// Copy failures are logged with source, target and message, then swallowed, so
					// one failed file does not stop the export.
					try
					{
						__xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._xx____xxx_x_x__xxxx__x_(sourcePath, targetPath);
					}
					catch (Exception ex)
					{
						Log.__xxxx__x__xxxxx__xxx(_x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("\u008D³°\u008C\u0082\u008AÕ\u0088k+qkEFZPXc&864F\u000C\0[\u00A0", "") + sourcePath + Decode("íö©\u008BËÐ", "\u0099Õ\u008AÕ.\u000B") + targetPath + Decode("!$1]gEHDO+&>m~", "yËjSÉÄõNß\u001D") + ex.Message), 90);
					}
				}), new Action<_xx____x_xxxx_xxx__xx_x, string, string>(delegate(_xx____x_xxxx_xxx__xx_x thought, string folder, string resourcePath)
				{
					// Text is produced only when the thought passes the check below and Notes is
					// not the empty string. Any other note type leaves text empty, and then no
					// file is written.
					string text = "";
					if (((_xxx___xxxx__xx_xx_x__x_<_xx____x_xxxx_xxx__xx_x>)thought)._xxx___x_x__x_x__x_x__x_() && thought.Notes != "")
					{
						if (thought.NoteType == _xx_xxx_x_xxxxxxxxxxxx__.Html || thought.NoteType == _xx_xxx_x_xxxxxxxxxxxx__.Xaml)
						{
							// HTML and XAML notes go through the same converter, whose second
							// argument is true only for HTML.
							text = _xx_xx_xx_xxx___xx_x__._x_xxx_x_xx__x________(thought.Notes, thought.NoteType == _xx_xxx_x_xxxxxxxxxxxx__.Html, true, false);
						}
						else if (thought.NoteType == _xx_xxx_x_xxxxxxxxxxxx__.Markdown)
						{
							text = thought.Notes;
						}
						else if (thought.NoteType == _xx_xxx_x_xxxxxxxxxxxx__.Rtf)
						{
							// RTF notes throw instead of producing text. Unlike copy failures,
							// this exception is not caught inside the callback.
							throw new Exception(Decode("", "¸àÏ@\u0011¦´"));
						}
					}
					if (text.Length > 0)
					{
						// Each of two fixed patterns is replaced with resourcePath placed between
						// a fixed prefix and suffix, before the text is saved.
						text = text.Replace(Decode("¥()jthB\u0005\\\\\u0012/ 5<\u0007\u001A_", "cpOÕX¸K"), Decode("=O", "£oÑ{ñÞß") + resourcePath + Decode("9", "ý{î\u00ADõ\u0080\t\u0007"));
						text = text.Replace(Decode("J6kCG_2g", "ç\u007FÎàá\u0017"), Decode("Öº", ":\u0011\u008C³³") + resourcePath + Decode("\u009F", "½\u0004o\u007FÂÅç\u000CÄ¿"));
						// The file name comes from the Markdown note type, so a thought's folder
						// gets one such file and a rerun overwrites it.
						string text2 = Path.Combine(folder, _xx_xx__xx____x___xxxxx._xx_x__x_xxxx_x__xxxx__(_xx_xxx_x_xxxxxxxxxxxx__.Markdown));
						if (File.Exists(text2))
						{
							// A read-only flag would make WriteAllText fail, so it is cleared on
							// an existing file first.
							new FileInfo(text2).IsReadOnly = false;
						}
						File.WriteAllText(text2, text, new UTF8Encoding());
					}
				}));
				if (cancellationToken.IsCancellationRequested)
				{
					// If cancellation is found after the writer returns, exportPath is deleted
					// with all its contents so no partial export remains.
					Directory.Delete(exportPath, recursive: true);
					return _xx____xx_x_xx_xx__x_xxx._xxx_x_xxx_xxx__xx__x__(_xxxxx__xxxxxxx_xx____xx.GetText(Decode("\u0081³¢¶\u0092\u0093ª\u009C\u009Dhdu7cF@VY/&4<", "ø\u0007\nºm\t¦"), 0, false));
				}
				return _xx____xx_x_xx_xx__x_xxx._x___xxx__x__x_x_x___xx_(null);
			}
			catch (Exception ex)
			{
				// Logs the full exception text. The returned failure carries only ex.Message after
				// a looked-up text.
				Log._x_xxx_xx__x__x____x___x(_x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(string.Concat(Decode("%\u0015\u001C\u001A\u000E£îäêöÈÊ\u0094Þº¹¿¥ªßÌ", ""), $"{ex}")), 128);
				return _xx____xx_x_xx_xx__x_xxx._xxx_x_xxx_xxx__xx__x__(_xxxxx__xxxxxxx_xx____xx.GetText(Decode("", "äSNËj\u0001FaÚ"), 0, false) + Decode("`", "\u0091\u0004®&ÛQ") + ex.Message);
			}
		}
	}
}
