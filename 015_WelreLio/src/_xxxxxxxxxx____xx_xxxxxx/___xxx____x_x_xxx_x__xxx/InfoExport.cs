/*
 * Exports a brain's notes in three ways, each reporting through a shared progress object and
 * returning a success-or-failure result. The first exporter collects the notes (optionally only
 * the selected ones), builds a __x__x__x_x_x___x_x__x_x and writes to a folder, passing callbacks
 * that copy files and write each note's text to its own file. The second writes an archive named
 * after the brain id into the target folder, hands it to a static helper together with that
 * folder, then deletes it. The third builds the same __x__x__x_x_x___x_x__x_x and writes its
 * string output to a single file. Progress fields are set before each call to
 * ___x__x__xxxx_xxxx___x_, and cancellation is checked between stages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio.____xx__x__x__x__x;
using WelreLio.Desktop.Export;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.___xxx____x_x_xxx_x__xxx
{
	/// <summary>
	/// Immutable export outcome holding a flag and a message; the constructor is private, so
	/// instances come only from the two static factories below.
	/// </summary>
	public sealed class __x_x_x_xx____xx_xxx__x_
	{
		public bool ____xx____x_x___x__xx_xx
		{
			get;
		}

		public string _xx_x__x______xx__
		{
			get;
		}

		private __x_x_x_xx____xx_xxx__x_(bool success, string message)
		{
			____xx____x_x___x__xx_xx = success;
			_xx_x__x______xx__ = message;
		}

		/// <summary>
		/// Builds a result with the flag set to true; the exporters in this file pass null as the
		/// message on success.
		/// </summary>
		public static __x_x_x_xx____xx_xxx__x_ __x__x_xxx_x_x_xxx__x_x(string message)
		{
			return new __x_x_x_xx____xx_xxx__x_(true, message);
		}

		/// <summary>
		/// Builds a result with the flag set to false; used for cancellation and for caught
		/// exceptions.
		/// </summary>
		public static __x_x_x_xx____xx_xxx__x_ ___x_xxx_xx__x___x__x_(string message)
		{
			return new __x_x_x_xx____xx_xxx__x_(false, message);
		}
	}

	/// <summary>
	/// Folder-based exporter: notes are written by a __x__x__x_x_x___x_x__x_x into exportPath, and
	/// the folder is removed if cancellation is seen after writing.
	/// </summary>
	public class _x____xxx_x_xx_x_xxx___ : IBrainDataExporter
	{
		private static readonly ILogger Log = _xxxxxxxxxx_xx_x___xxx_x.GetLogger(DecodeString("ä\u009Bß©^Ñ³`Ô äÔÉHÛ¦g·½cx£ª¼¬k»¶r¾\u0080t³º{¤®¡Èâ÷\u0080:!&.7>\u00129Í²H\u008F\u0098$\u009CQê¶dÙåi\u0097\u009Ff<³¹", "¸Í\u0093\u0080JØ¥5"));

		public string ___x_xxxx_x__________x => DecodeString("£\u0095\u0084\u0094q~tj1`BX_';#", ">×}SÍG");

		public bool _x____x__xx__xx_xxxxxx__ => false;

		public bool _xx_xx____xx__x_x_xxx__ => false;

		public string __xx__xxx______x_xx___ => null;

		/// <summary>
		/// Collects notes, builds the exporter object, writes through two callbacks and maps
		/// cancellation or any exception to a failure result instead of throwing.
		/// </summary>
		public __x_x_x_xx____xx_xxx__x_ _x__x__xx__xx_x_x_xxxxx(__x_xxx_x_xx_xx__x__x_x_ brain, Guid brainId, string exportPath, bool selectedOnly, CancellationToken cancellationToken, _xx__xxx__x__x_x____x__x progress)
		{
			try
			{
				List<Guid> selectedIds;
				// An empty selection is treated like no selection: null is passed rather than an
				// empty list, and a non-empty selection is copied into a new list first.
				if (selectedOnly && brain._____xxx__xxx____xx_x_x._______xxx____x_xx_xxx.Count != 0)
				{
					selectedIds = new List<Guid>(brain._____xxx__xxx____xx_x_x._______xxx____x_xx_xxx);
				}
				else
				{
					selectedIds = null;
				}
				// The numeric progress field goes from 2 here to 4 before the write stage; each
				// change is followed by a report call.
				progress._x_x_xxx_x__xx_x_x___x_x = (_xxxx_____x_x_x_xxxx_xxx)1;
				progress.__xxxx_xxxxxx_x__xxxx_x = 2;
				progress.__xxxx____x__x_____x_x = (_xxxx_____x_x_x_xxxx_xxx)2;
				progress.___xxxx_____xxx___x_x__ = _x__x__x_xx_x__x_x.GetText(DecodeString("ÈìëÍÛÄó×¤\u00A0¼½Ï¸\u009D\u0093\u008Dd~ztF", "Ég¦µÊ×/tO¸å"), 0, false);
				__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);
				__x_xxxxxx_xxxx___x___._x__x_xx___x_xx_____x.____x__xx_xxxx_x___x__ notes = brain.__xx_x_xx____xx_xx_x__xx(selectedIds, false).Item;
				// Cancellation is polled only between stages, so a stage already running finishes
				// before this check returns a failure.
				if (cancellationToken.IsCancellationRequested)
				{
					return __x_x_x_xx____xx_xxx__x_.___x_xxx_xx__x___x__x_(_x__x__x_xx_x__x_x.GetText(DecodeString("qC2&\"#\u001A\u000C\r\u001F\u0015æ¦Ì÷óÇÎÞÕ¥£", "gTk\r*\u0086Ò"), 0, false));
				}
				progress.__xxxx_xxxxxx_x__xxxx_x = 4;
				progress.___xxxx_____xxx___x_x__ = _x__x__x_xx_x__x_x.GetText(DecodeString("UonJ^G~()#9:J(\u0013\u0015ãòâôèÊÄÖðÖ£¿µ©\u0081\u0081\u0089", "\u0083BF\u0004½@"), 0, false);
				__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);
				// The parameterless call must run on the new exporter before the write call below,
				// in this order.
				__x__x__x_x_x___x_x__x_x exporter = new __x__x__x_x_x___x_x__x_x(brain, notes);
				exporter._xx__xxx__x__xx__xx___();
				if (cancellationToken.IsCancellationRequested)
				{
					return __x_x_x_xx____xx_xxx__x_.___x_xxx_xx__x___x__x_(_x__x__x_xx_x__x_x.GetText(DecodeString("", "Ã-¤H\u0096"), 0, false));
				}
				// The first delegate receives a source and a destination path; the second receives
				// a note, its folder and its id.
				exporter.__x_x_xx______xxxx_xx_(exportPath, progress, __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x, cancellationToken, delegate(string source, string destination)
				{
					// A failed copy is logged and swallowed, so one failing file does not end the
					// whole export.
					try
					{
						__x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xx_xxxxx_x_xxx_xxx_xx_x(source, destination);
					}
					catch (Exception ex)
					{
						Log._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("mSP,\"*u(\u000CJ\u0012\n\u001Açùñÿ\u0082ÅÙÙÕå\u00AD§úÃ", "zÛôß") + source + DecodeString("ÀÉ\u0084\u0098Þ$", "¿wO\\ç\u000F{") + destination + DecodeString("þÍÊ´\u0080cb~auLD\u000B\u0018", "N¿È\u0006Ü\u0082") + ex.Message, new object[0]), 80);
					}
				}, delegate(_x_xx__x______xx__xxx_._x__xxxx___x___xx__xx note, string folder, string noteId)
				{
					// Starts empty, so notes with empty Notes or an unhandled type skip the write
					// step below.
					string value = "";
					if (note._x_xx_x__xx_xxx__xx_x() && note.Notes != "")
					{
						// Types 1 and 2 share one conversion call; its second argument is true
						// only for type 1.
						if (note.NoteType == (__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx)1 || note.NoteType == (__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx)2)
						{
							value = Ixlerio.___xx__x______xx__xxxxxx._x_x_xxx_x___x__x_xxx_xx._xxxxx___xx_xx___xxxx__(note.Notes, note.NoteType == (__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx)1, true, false);
						}
						else if (note.NoteType == (__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx)4)
						{
							value = note.Notes;
						}
						else if (note.NoteType == (__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx)3)
						{
							// Type 3 raises an exception instead of producing text.
							throw new Exception(DecodeString("wBTU->4 +F\u0003\u001B\u000Fçú°öìÀ\u008CÝÕµè¼£\u00AD\u0094\u0084\u0080\u008Ddl", "Öm\u0093OCn"));
						}
					}
					if (value.Length > 0)
					{
						// Both replacements splice noteId into the text before it is written.
						value = value.Replace(DecodeString("", ""), DecodeString("äè", "") + noteId + DecodeString("(", "a\u0089²i\u009BD{"));
						value = value.Replace(DecodeString(".RÏçûóî\u008B", "æ\nE="), DecodeString("Á\u008B", "tùèE\rßâI") + noteId + DecodeString("\u0082", "à*[G½Å¬Åá\u0019Ïf"));
						// The file name comes from type 4 through a static helper, so every note
						// gets a file of the same name inside its own folder.
						string text = Path.Combine(folder, _xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____.__xxxxx____x_xxxxxxxx__((__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx)4));
						// File.WriteAllText throws UnauthorizedAccessException on a read-only
						// file, so the attribute is cleared first.
						if (File.Exists(text))
						{
							FileInfo fileInfo = new FileInfo(text);
							fileInfo.IsReadOnly = false;
						}
						// new UTF8Encoding() writes no byte order mark.
						File.WriteAllText(text, value, new UTF8Encoding());
					}
				});
				// Cancellation seen after writing removes exportPath and everything in it, so no
				// partial folder remains.
				if (cancellationToken.IsCancellationRequested)
				{
					Directory.Delete(exportPath, true);
					return __x_x_x_xx____xx_xxx__x_.___x_xxx_xx__x___x__x_(_x__x__x_xx_x__x_x.GetText(DecodeString("", "Z¼\u0083JÙ"), 0, false));
				}
				return __x_x_x_xx____xx_xxx__x_.__x__x_xxx_x_x_xxx__x_x(null);
			}
			catch (Exception ex2)
			{
				// The whole exception is logged, while the returned message joins a localized text
				// with only ex.Message.
				Log._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("", "\u009B2\u001Dð×6úá²Ý") + ex2, new object[0]), 118);
				return __x_x_x_xx____xx_xxx__x_.___x_xxx_xx__x___x__x_(_x__x__x_xx_x__x_x.GetText(DecodeString(">úùÿåêáÅÒÖ®¯á\u0093¯\u0096\u0084\u0080½tzfxzaSBV23", "·¿\u0011òùA<pJ¨ï"), 0, false) + DecodeString("z", "z×w¦a\u000EÄ1Ð÷") + ex2.Message);
			}
		}

		/// <summary>
		/// Adds the first four key characters into one char c, then XORs character i with (c + 7i)
		/// % 255; for c = 400 and i = 2 the mask is 414 % 255 = 159. A key shorter than four
		/// characters throws IndexOutOfRangeException.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}

	/// <summary>
	/// Archive-based exporter; unlike the other two it has no try/catch, so exceptions reach the
	/// caller instead of becoming a failure result.
	/// </summary>
	public class __xx___x_________xx_ : IBrainDataExporter
	{
		public string ___x_xxxx_x__________x => DecodeString("\u0013%\u0014\u0004\0\råõ\u00A0ßïÌÄ÷ÑÓ£¾", "\u0099RÀ©zlr-e");

		private static string DecodeString(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}

		public bool _x____x__xx__xx_xxxxxx__ => false;

		public bool _xx_xx____xx__x_x_xxx__ => true;

		public string __xx__xxx______x_xx___ => null;

		public __x_x_x_xx____xx_xxx__x_ _x__x__xx__xx_x_x_xxxxx(__x_xxx_x_xx_xx__x__x_x_ brain, Guid brainId, string exportPath, bool selectedOnly, CancellationToken cancellationToken, _xx__xxx__x__x_x____x__x progress)
		{
			// CreateDirectory does nothing if the folder already exists, so repeated exports into
			// it do not fail here.
			Directory.CreateDirectory(exportPath);
			// The archive file sits inside exportPath and is named from brainId plus a fixed
			// suffix.
			string archivePath = Path.Combine(exportPath, brainId.ToString() + DecodeString("TÔâãå²ÁØË", "¡Ù\u0018åªÛ\u0085"));
			// A service of type ______xxxx_x_____x___x_ is resolved by generic call and given the
			// brain member, the archive path, true and the progress object.
			__x_x_xx____x____xx_x_x._x_xxxxxx_x__x___xxx_xxx.__xxx_x____xxxxxx__x_xxx<______xxxx_x_____x___x_>().__x_x_x_xxx__xxx___x_x__(brain.__x____x__xx_x_xx_xx__x.__xx__xxxx___xx__xx__x_x, archivePath, true, progress);
			progress.___xxxx_____xxx___x_x__ = _x__x__x_xx_x__x_x.GetText(DecodeString("ÿ¹¸\u00A0¤©\u00A0\u0082\u0093\u0095no![rRB\\^\u0006.\"0/", "\u0013G>\".\u0018ãl"), 0, false);
			__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);
			// The archive is passed with exportPath to a static helper and deleted right
			// afterwards, so it does not stay in exportPath.
			_xxx_x_x_xxx__xxxx__x_xx._xx_x_x__x_xxxx_xxxx__x_.__x____xxxxxxxx_xx__xx__(archivePath, exportPath, false);
			File.Delete(archivePath);
			progress.___xxxx_____xxx___x_x__ = _x__x__x_xx_x__x_x.GetText(DecodeString("Dp\u007FyoPo[X,(){\u0019\u001B\u001A\u001E\n\u000BÅâùëÎÌÄÒ", ""), 0, false);
			__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);
			return __x_x_x_xx____xx_xxx__x_.__x__x_xxx_x_x_xxx__x_x(null);
		}
	}

	/// <summary>
	/// Single-file exporter: exportPath names the output file itself, not a folder.
	/// </summary>
	public class _xxxx_xx____x__x____xx_ : IBrainDataExporter
	{
		private static readonly ILogger Log = _xxxxxxxxxx_xx_x___xxx_x.GetLogger(DecodeString("Y|~`[Q^Pk\u00086)\n\u001C\0\u0006SÁóâöÒÓËÇÏí\u009E´\u00A0«©\u0098\u0080\u0097jdtZmGDZ\u007F#=1\u0012&\u0015\u0003\u0001\u000Eäú", ""));

		public string ___x_xxxx_x__________x => DecodeString("", "\u001Dö³8«£Õo\u001E\"");

		public bool _x____x__xx__xx_xxxxxx__ => true;

		public bool _xx_xx____xx__x_x_xxx__ => false;

		public string __xx__xxx______x_xx___ => DecodeString("íØÓ", "\u009Dz\u001Dd");

		public __x_x_x_xx____xx_xxx__x_ _x__x__xx__xx_x_x_xxxxx(__x_xxx_x_xx_xx__x__x_x_ brain, Guid brainId, string exportPath, bool selectedOnly, CancellationToken cancellationToken, _xx__xxx__x__x_x____x__x progress)
		{
			try
			{
				List<Guid> selectedIds;
				if (selectedOnly && brain._____xxx__xxx____xx_x_x._______xxx____x_xx_xxx.Count != 0)
				{
					selectedIds = new List<Guid>(brain._____xxx__xxx____xx_x_x._______xxx____x_xx_xxx);
				}
				else
				{
					selectedIds = null;
				}
				// The numeric progress field steps 20, 50 and 80 across the loading, building and
				// writing stages.
				progress._x_x_xxx_x__xx_x_x___x_x = (_xxxx_____x_x_x_xxxx_xxx)1;
				progress.__xxxx_xxxxxx_x__xxxx_x = 20;
				progress.__xxxx____x__x_____x_x = (_xxxx_____x_x_x_xxxx_xxx)2;
				progress.___xxxx_____xxx___x_x__ = _x__x__x_xx_x__x_x.GetText(DecodeString("nJI/5:\u00115\u0002\u0006\u001E\u001FQÖÿñëÃÛÙÙÙ", "TU°ÐÔEK²<{\u0092Ô\u000B"), 0, false);
				__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);
				__x_xxxxxx_xxxx___x___._x__x_xx___x_xx_____x.____x__xx_xxxx_x___x__ notes = brain.__xx_x_xx____xx_xx_x__xx(selectedIds, false).Item;
				progress.__xxxx_xxxxxx_x__xxxx_x = 50;
				progress.___xxxx_____xxx___x_x__ = _x__x__x_xx_x__x_x.GetText(DecodeString("ÿ¹¸\u00A0¤©\u00A0\u0082\u0093\u0095no!U|HHGU!3';;+\u0003\u0014\n\u001Eôîüâ", "k\u0084\u0001ÉHVæ"), 0, false);
				__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);
				// Checked after loading and again after building, so a cancel stops before the
				// file is written.
				if (cancellationToken.IsCancellationRequested)
				{
					return __x_x_x_xx____xx_xxx__x_.___x_xxx_xx__x___x__x_(_x__x__x_xx_x__x_x.GetText(DecodeString("", "æ{B<\u001DÔ\"»ªmjá"), 0, false));
				}
				__x__x__x_x_x___x_x__x_x exporter = new __x__x__x_x_x___x_x__x_x(brain, notes);
				exporter._xx__xxx__x__xx__xx___();
				progress.__xxxx_xxxxxx_x__xxxx_x = 80;
				progress.___xxxx_____xxx___x_x__ = _x__x__x_xx_x__x_x.GetText(DecodeString("\u008D·¦²\u0096\u009F¶\u0090`d`q3wJDP. ", "\u00AD[¢\u001DËí"), 0, false);
				__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);
				if (cancellationToken.IsCancellationRequested)
				{
					return __x_x_x_xx____xx_xxx__x_.___x_xxx_xx__x___x__x_(_x__x__x_xx_x__x_x.GetText(DecodeString("ÀôãõÓÜëßÜ¨¤µ÷£\u0086\u0080\u0096\u0099hgw}", "$_\u0098i\u0008"), 0, false));
				}
				// Writes the exporter's string output, asked for with true, as UTF-8 without a
				// byte order mark, replacing any existing file at exportPath.
				File.WriteAllText(exportPath, exporter.___xx_xx_xx__xxx___x_xx_(true), new UTF8Encoding());
				return __x_x_x_xx____xx_xxx__x_.__x__x_xxx_x_x_xxx__x_x(null);
			}
			catch (Exception ex)
			{
				// Same pattern as the folder exporter: log the full exception, return a failure
				// carrying ex.Message.
				Log._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("", "¶8²GÒì") + ex, new object[0]), 81);
				return __x_x_x_xx____xx_xxx__x_.___x_xxx_xx__x___x__x_(_x__x__x_xx_x__x_x.GetText(DecodeString("\u00040?9/\u0010/\u001B\u0018ìèé»ÙÑØÞÊû³¿½µ\u0085¬\u0088\u0087\u0091ty", "©paÅ\u0081"), 0, false) + DecodeString("\u009F", "ÒÍw}\u0008R±Ð\u00843³") + ex.Message);
			}
		}

		private static string DecodeString(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
