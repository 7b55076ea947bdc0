/*
 * Exports a brain, or its current selection, as a folder tree under the destination path. After
 * gathering data and building the same exporter class the single-file export uses, it hands the
 * tree writer two callbacks. One copies a file from sourcePath to destinationPath through the
 * window manager, logging rather than rethrowing any failure. The other writes a thought's notes
 * into the folderPath it is given. Cancellation after the tree write removes the whole destination
 * folder; exceptions are logged and returned as a failure result.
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
	public class __x_____x__x__xxxxxxxxxx : IBrainDataExporter
	{
		private static readonly ILogger Logger = _xx_x_xxxxxxxx__x__x.GetLogger(Decode("ùÜÞ\u0080»±¾°Ë¨\u0096\u0089i}\u007Fg0`TCU3<*$.J-\u001D\u0015äâü×îÂÃßüÞ²¬\u0091£\u0092\u0086\u0082\u0083\u009Bt", "N`e\u0099U1ùÊ0<XW"));

		public string __xxxxx__x_xxx__x_xx_x_
		{
			get
			{
				return Decode("t@O)? >\u0010G6\u0018\u0012áéáé", "2½zÆS\u0085\u001B4I\u0014n");
			}
		}

		public bool _xxx__x_xx_x__x_x_xx_x_x
		{
			get
			{
				return false;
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
				return null;
			}
		}

		public ExportResult _xxx__xx_x__xx__xx__x_x_(_x_x__x_xxxx___x_x__xxx brain, Guid brainId, string destination, bool selectedOnly, CancellationToken cancellationToken, _xxxx______xxxxxx_x progress)
		{
			try
			{
				// As in the single-file export, null is passed when selectedOnly is false or
				// nothing is selected; otherwise a copy of the selection is used.
				List<Guid> selectedIds = ((selectedOnly && ((_xxx_xxxxxxxx____xx___x)brain).__x__xx___x___x__x__x_x_._xxx_x___x_____xxx_xx__x.Count != 0) ? new List<Guid>(((_xxx_xxxxxxxx____xx___x)brain).__x__xx___x___x__x__x_x_._xxx_x___x_____xxx_xx__x) : null);
				progress.___xx___x__xxx__x_xxx_x_ = _x___xx_x_x_x_x___x_xxx._xx_xx_x__x_xxx__xx____;
				progress._____xx___xx___xxxxxx__ = 2;
				progress._x_xx_xxxx_____x_x_x_x__ = _x___xx_x_x_x_x___x_xxx.InProgress;
				progress.__xx___xxx__xxx_xx_x_x_ = _xxx__x__x__x_x_xx_x_x__.GetText(Decode("JnmKYF})&\":;M:\u0003\u001D\u000FçÿýõÅ", "fû)\u0083P"));
				___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(progress);
				__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.__x__xx__x___xxx_ data = ((_xxx_xxxxxxxx____xx___x)brain)._xxxxx__x__xx____xx_xxxx(selectedIds, false).Item;
				// The first cancellation check comes only after data gathering returns, before
				// anything is written.
				if (cancellationToken.IsCancellationRequested)
				{
					return ExportResult._x_x_x__x__x__x_x_x_xx_(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("þº¹¿¥ª¡\u0085\u0092\u0096mn>T\u007FKOVV--+", "\u0083wüÃ\u009F")));
				}
				progress._____xx___xx___xxxxxx__ = 4;
				progress.__xx___xxx__xxx_xx_x_x_ = _xxx__x__x__x_x_xx_x_x__.GetText(Decode("+\r\u000CìøåÜöÇÁÛÜì\u008A±»½\u0090\u0080\u0092\u008Ekgw_w@^RH\" 6", "\u0091Bè±jpWâ"));
				___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(progress);
				__x__xx___x_xx__xx_x_x_x exporter = new __x__xx___x_xx__xx_x_x_x(brain, data);
				exporter._x_____x_xxxxx_____x_xxx();
				if (cancellationToken.IsCancellationRequested)
				{
					return ExportResult._x_x_x__x__x__x_x_x_xx_(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("\u00035$4\u0010\u001D4\u001E\u001Féãô´âÉÁÕØ¨§·½", "")));
				}
				// The tree writer receives the destination, progress object, reporter and token,
				// plus two delegates it calls back: a file copier and a notes writer.
				exporter._xx_xxx_xx_xx___x_xxx__x(destination, progress, ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx, cancellationToken, delegate(string sourcePath, string destinationPath)
				{
					try
					{
						___x__x___xxx__xxxx_____.WindowManager._x_x__xxxx_x______x_x__(sourcePath, destinationPath);
					}
					catch (Exception ex)
					{
						// A failed copy is logged with both paths and the exception message. The
						// delegate then returns normally instead of throwing.
						Logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("", "\r\u00884DxmM»") + sourcePath + Decode("V[öæ°µ", "\tâÎ¹&ç´ñ") + destinationPath + Decode("", "å\u009DZã\u00AD\u001AMLüfo") + ex.Message));
					}
				}, delegate(_x_xxx_x_x_x__xx_xx__xx_._x_x__x__xxxxx__x__xxxx thought, string folderPath, string prefix)
				{
					// text stays empty, and no notes file is written, unless the thought passes
					// the check below, has non-empty notes and has one of the note types handled
					// below.
					string text = "";
					if (thought._xxx__xx__x____x_x_())
					{
						if (thought.Notes != "")
						{
							// Two note types go through the same converter, with lines broken in
							// the output. The boolean tells the converter which of the two types
							// it has.
							if (thought.NoteType == __x_xxxxx____xxxx_x_xx_._xx__x__xxxxx___xx__x_._xx_x_xxxxx____xx_xxxx_x_x || thought.NoteType == __x_xxxxx____xxxx_x_xx_._xx__x__xxxxx___xx__x_._xx_x_x_x__x_xx_xx_______)
							{
								text = Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x_x_xx_x____x_x__x____x._xxx_x___xx_xxx__xxx_x(thought.Notes, thought.NoteType == __x_xxxxx____xxxx_x_xx_._xx__x__xxxxx___xx__x_._xx_x_xxxxx____xx_xxxx_x_x, shouldBreakLines: true, isSixCaracters: false);
							}
							else if (thought.NoteType == __x_xxxxx____xxxx_x_xx_._xx__x__xxxxx___xx__x_._x_xxxx_xx_x_x_xxxxx)
							{
								text = thought.Notes;
							}
							else if (thought.NoteType == __x_xxxxx____xxxx_x_xx_._xx__x__xxxxx___xx__x_._x_x_x_xxx__x_x_x_x_x__)
							{
								// This note type is not written: it throws, and if the exception
								// leaves the tree writer, the outer catch logs it and returns a
								// failure.
								throw new Exception(Decode("", "\u0086y\u0008\u001BØ#Ü"));
							}
						}
					}
					if (text.Length > 0)
					{
						// Two replacements splice prefix between decoded fragments wherever their
						// decoded markers occur. The second runs on the output of the first.
						text = text.Replace(Decode("", ""), Decode("\u000Fq", "j¼ÔV\u0082") + prefix + Decode("J", "ñ\u0095gvBK"));
						text = text.Replace(Decode("", "¥?#I\u0084\u001D½Ê"), Decode("Ô¸", "w\u0085c)ü\u001A\u000B¯ýáñ/Âa\u0017ÊÒl") + prefix + Decode("\u0007", "ré#¨jæ^\u009B"));
						// The file name comes from the note type whose notes are copied as-is. So
						// every notes file written in a folder gets that one name, whatever its
						// source type.
						string notesPath = Path.Combine(folderPath, _x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.___x__xx__xx_xxxx__xx_x_(__x_xxxxx____xxxx_x_xx_._xx__x__xxxxx___xx__x_._x_xxxx_xx_x_x_xxxxx));
						// WriteAllText throws on a read-only file, so an existing notes file has
						// its read-only flag cleared before it is overwritten.
						if (File.Exists(notesPath))
						{
							FileInfo fileInfo = new FileInfo(notesPath);
							fileInfo.IsReadOnly = false;
						}
						File.WriteAllText(notesPath, text, new UTF8Encoding());
					}
				});
				// On cancellation the destination folder is deleted recursively, including
				// anything it held before the export, and a failure result is returned. If the
				// folder is missing, Directory.Delete throws, and the catch below turns that into
				// a failure.
				if (cancellationToken.IsCancellationRequested)
				{
					Directory.Delete(destination, recursive: true);
					return ExportResult._x_x_x__x__x__x_x_x_xx_(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("KmlLXE|V'!;<L*\u0011\u0019\u001DààÿÿÅ", "")));
				}
				return ExportResult.____xxx_x___x___x_xxxxx(null);
			}
			catch (Exception ex)
			{
				// The log gets the full exception text, while the caller gets a localized message,
				// a decoded separator and ex.Message.
				Logger.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("½ruag<G_CQQ!m1#\u0012\u0006\u0002\u0003D¥", "") + $"{ex}"));
				return ExportResult._x_x_x__x__x__x_x_x_xx_(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("6\u0002ñçýâÙÍÊÞÖ§é\u008B§®\u008C\u0098µ\u008Drn`rY[Z^JK", "â×òÅ\u0017ã<×5")) + Decode("²", "6í~\u0016\u0001\nØ«¡tØô\u007FüÀ7") + ex.Message);
			}
		}

		/// <summary>
		/// The sum of the first four key chars is cast to a 16-bit char. Each character is then
		/// XORed with that sum plus 7 per index, mod 255, so repeating the call with the same key
		/// restores the text.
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
