/*
 * Defines an export result type and three IBrainDataExporter implementations that write a brain's
 * data to disk in different forms. Two of them fetch export data from the brain, narrowed to a
 * copy of the current selection when selectedOnly is set and the selection is non-empty. They wrap
 * that data in a shared exporter object, and then either write a directory tree with per-thought
 * note files or write one text file. The third creates an intermediate file through a resolved
 * service, passes it and the export folder to a static helper, and then deletes it. Each reports
 * progress by setting fields on the progress object and handing it to the same static reporter.
 * The first and third catch exceptions and return failure results; the second lets them propagate.
 */
using System;
namespace WelreLio.__x_x___xx_x_x_x___xx__x.___x_x__xxx_xxxx_x__xxx {
	/// <summary>
	/// Immutable outcome of an export: a flag and a message. The constructor is private by default,
	/// so instances come only from the two factories below.
	/// </summary>
	public sealed class _x__xxx_xx_xx_x____xxx_x {
		public bool _x_xx_x_x___x__x__xx__xx {
			get;
		}

		public string _x__xxx_x_x_x____x_x__x {
			get;
		}

		_x__xxx_xx_xx_x____xxx_x(bool succeeded, string message) {
			_x_xx_x_x___x__x__xx__xx = succeeded;
			_x__xxx_x_x_x____x_x__x = message;
		}


		/// <summary>
		/// Success factory; every exporter here passes null as the message on success.
		/// </summary>
		public static _x__xxx_xx_xx_x____xxx_x _x____x_________x_x___xx(string message) {
			return new _x__xxx_xx_xx_x____xxx_x(true, message);
		}

		/// <summary>
		/// Failure factory; the exporters pass a localized text here, sometimes with the exception
		/// message appended.
		/// </summary>
		public static _x__xxx_xx_xx_x____xxx_x _xxxx__xx_xxxx__xxxxxxx(string errorMessage) {
			return new _x__xxx_xx_xx_x____xxx_x(false, errorMessage);
		}
	}

	/// <summary>
	/// Writes into the export directory through the shared exporter object, supplying one callback
	/// that copies files and another that writes each thought's notes as a file in that thought's
	/// folder.
	/// </summary>
	public class ___xx_xxxx_xxxxx_xx____ : IBrainDataExporter {
		public string __x__xxx_x_x____x_x__xxx {
			get {
				return DecodeString("", " Ìw{\u0018õ\u0086{á¹Ù®\u0091");
			}
		}

		/// <summary>
		/// This exporter returns false for both flags, while the archive exporter sets the second
		/// flag and the single-file exporter sets the first.
		/// </summary>
		public bool _x__xxxxxx_x_x___xx__xx_ {
			get {
				return false;
			}
		}

		public bool __x_x_________x___xxxxxx {
			get {
				return false;
			}
		}

		public string _xxxxxx_x__x_x_xxx_x_xxx {
			get {
				return null;
			}
		}

		public _x__xxx_xx_xx_x____xxx_x _x__xxxxx___xxx__xx(WelreLio._x__xx_____x____xx_xx_x_.__xx_x_xxx___x_xxxxxxx_x brain, System.Guid thoughtId, string exportPath, bool selectedOnly, System.Threading.CancellationToken cancellationToken, WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x progress) {
			try {
				System.Collections.Generic.List<System.Guid> selectedIds;
				// The selection is copied only when selected-only export is requested and it has
				// at least one entry; otherwise null is passed to the data query.
				if (selectedOnly && ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__xx__x_x___xxx_x__xxxx_._xxxx_xxxxx_x_x__x__x___.Count != 0) {
					selectedIds = new System.Collections.Generic.List<System.Guid>((System.Collections.Generic.IEnumerable<System.Guid>)((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__xx__x_x___xxx_x__xxxx_._xxxx_xxxxx_x_x__x__x___);
				} else {
					selectedIds = null;
				}

				// Every progress field is set before the report call, because the reporter
				// receives the whole object at once.
				progress.__xxxxx_xx_xx___xxxx__x_ = (WelreLio._xxxxx_xxxx__x_xx____x._x_xx_x_xxx_x_xxxxxx_x_x)1;
				progress.__x___xxxxxx_x__xxx__ = 2;
				progress._x___x_x_xxx_xxx_xx_____ = (WelreLio._xxxxx_xxxx__x_xx____x._x_xx_x_xxx_x_xxxxxx_x_x)2;
				progress.__x__xx_x__x___xx_xx__x_ = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("ýÇ¶¢¦¯¦\u0080\u0091\u009B\u0091a#DiGYQEW++", ""), 0, false);
				__x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___xxx_x_xxxxxx_x_x__x(progress);
				WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx.___x__x_______x___xx____ exportData = ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).____xxx__x__xxxxxx__xxx_(selectedIds, false).Item;
				// Cancellation is polled only between stages, so a stage that is already running
				// finishes before the request is seen.
				if (cancellationToken.IsCancellationRequested) {
					return _x__xxx_xx_xx_x____xxx_x._xxxx__xx_xxxx__xxxxxxx(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("[]\\\\H5\u000C&71\u000B\u000C\\:áéíððÏÏÕ", ""), 0, false));
				}

				progress.__x___xxxxxx_x__xxx__ = 4;
				progress.__x__xx_x__x___xx_xx__x_ = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "\u000BuÔ\u0087¤Å\u009FÓ°ë\"g\u0092"), 0, false);
				__x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___xxx_x_xxxxxx_x_x__x(progress);
				WelreLio._x__xx_____x____xx_xx_x_.__x__xxxxxx___xx_x_x____ exporter = new WelreLio._x__xx_____x____xx_xx_x_.__x__xxxxxx___xx_x_x____(brain, exportData);
				exporter.____xx__xxxxxxxxx_xx___();
				if (cancellationToken.IsCancellationRequested) {
					return _x__xxx_xx_xx_x____xxx_x._xxxx__xx_xxxx__xxxxxxx(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("ÈìëÍÛÄó×¤\u00A0¼½Ï«\u008E\u0098\u009E``\u007F\u007FE", ""), 0, false));
				}

				// The copy callback gets source and target paths; the note callback gets a
				// thought, its folder path and its folder path relative to the export.
				exporter.__x_x___x_xx_x_xx_xx___(exportPath, progress, __x_xx___x__xxx____xx_._xx_xxx_______x____x__, cancellationToken, new System.Action<string, string>((string sourcePath, string targetPath) => {
					try {
						// Copy errors are logged and swallowed, so one failed file does not end
						// the export.
						__x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_._xxxxxx__xx_x___xxx__x(sourcePath, targetPath);
					} catch (System.Exception ex) {
						Log.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("cMZV$,o\"2D\u0008\0\u001Cáóëñ¼ÏÃßÓ\u009F§¹ôù", "ò¿×\u009A-*") + sourcePath + DecodeString("]¦ùû»\u0080", "À(OG\u0093\u0088érài(") + targetPath + DecodeString("³¶¿ãÕ×Þ²½¹¸°ßÌ", "'í{\u0001\u0006øp") + ex.Message, System.Array.Empty<object>()), 80);
					}
					return;
				}), new System.Action<WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._x_x____x____xxx_xxx__x_, string, string>((WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._x_x____x____xxx_xxx__x_ thought, string folderPath, string relativeFolder) => {
					// noteText stays empty unless the thought passes the check and has non-empty
					// notes of a handled type.
					string noteText = "";
					if (((WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._x_x____x____xxx_xxx__x_>)thought)._x___xxx_x_x__x_x_x__x_() && thought.Notes != "")
					{
						// Types 1 and 2 go through a conversion helper whose second argument is
						// true only for type 1. Type 4 is written unchanged, and type 3 throws.
						// Any other type leaves noteText empty, so no file is written.
						if (thought.NoteType == (WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.______x__x_x_x_x__xx___)1 || thought.NoteType == (WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.______x__x_x_x_x__xx___)2)
						{
							noteText = Ixlerio.___x_x_x___x____xx_x__x._x_xx____x_x_xx_xxxx__._x___x_x_xx_x__x_x__x(thought.Notes, thought.NoteType == (WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.______x__x_x_x_x__xx___)1, true, false);
						} else if (thought.NoteType == (WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.______x__x_x_x_x__xx___)4)
						{
							noteText = thought.Notes;
						} else if (thought.NoteType == (WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.______x__x_x_x_x__xx___)3)
						{
							throw new System.Exception(DecodeString("\u008F\u008A\u008C\u009D\u0095woil?HB@^1i1%;E\u0002\u001C\u000E¡ûúæíËÙÆÜ¤", ""));
						}
					}
					// With empty text no file is written, and an existing note file is left as it
					// is.
					if (noteText.Length > 0) {
						// Each of two fixed substrings is replaced by relativeFolder between a
						// fixed prefix and suffix. string.Replace is ordinal and replaces every
						// occurrence.
						noteText = noteText.Replace(DecodeString("gif+7)\u0005D\u001F\u001D\u00ADîãôûÆÙ\u009E", ""), DecodeString(",P", "]«¶±¿}Úªb") + relativeFolder + DecodeString("Ù", "n\u0002Ï¶Ú2¦#"));
						noteText = noteText.Replace(DecodeString("ñ\u009Bô®¼ª¥ò", ""), DecodeString("C\r", "") + relativeFolder + DecodeString("p", "]R9vÅw,9H¸\u00AD\u009AÓ"));
						// The file name always comes from the helper for note type 4, whatever the
						// note's own type, so every thought's note uses the same name in its
						// folder.
						string notePath = System.IO.Path.Combine(folderPath, WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__.__x___x_xxxx___xxx_x_x__((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.______x__x_x_x_x__xx___)4));
						// File.WriteAllText throws UnauthorizedAccessException on a read-only
						// file, so the attribute is cleared before the file is overwritten.
						if (System.IO.File.Exists(notePath)) {
							System.IO.FileInfo noteFile = new System.IO.FileInfo(notePath);
							noteFile.IsReadOnly = false;
						}

						// The parameterless UTF8Encoding constructor writes no byte-order mark.
						System.IO.File.WriteAllText(notePath, noteText, (System.Text.Encoding)new System.Text.UTF8Encoding());
					}

					return;
				}));
				// A cancellation seen after the folder write removes the export directory
				// recursively, together with anything that was already in it.
				if (cancellationToken.IsCancellationRequested) {
					System.IO.Directory.Delete(exportPath, true);
					return _x__xxx_xx_xx_x____xxx_x._xxxx__xx_xxxx__xxxxxxx(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("ÐäÓÅÃÌû¯¬¸´\u0085Ç³\u0096\u0090ehxwGM", "³ò\u0018ÖVl"), 0, false));
				}

				return _x__xxx_xx_xx_x____xxx_x._x____x_________x_x___xx(null);
			} catch (System.Exception ex) {
				// The log gets the full exception text from ToString, including the stack trace,
				// while the returned message carries only ex.Message.
				Log._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(string.Concat(DecodeString("\u0095¥¬\u008A\u009EÓ\u009Ew{yyy\u0005IKJ.:;l}", "ôÇ;Ø$\u009AÈ_Í\u009D^¤É"), $"{ex}"), System.Array.Empty<object>()), 118);
				return _x__xxx_xx_xx_x____xxx_x._xxxx__xx_xxxx__xxxxxxx(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("\u0086²¡·\u00AD\u0092©\u009D\u009Aoev6ZT_[I\u0006<\">0\u0002)\u000B\nîúû", "ßu86¨zòS97"), 0, false) + DecodeString("\r", "*\u007F\\\u0001n¹Ç;>\u0005°\\4") + ex.Message);
			}
		}

		/// <summary>
		/// XORs each character with (seed + i * 7) % 255, where seed is the char sum of the key's
		/// first four characters. With a seed of 300, the character at index 2 is XORed with (300 +
		/// 14) % 255 = 59. A key shorter than four characters throws IndexOutOfRangeException.
		/// Because XOR is its own inverse, applying it twice with the same key returns the input.
		/// </summary>
		static string DecodeString(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}

		/// <summary>
		/// One logger per class, built once in the static initializer and shared by all instances.
		/// </summary>
		static readonly WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger Log = WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.GetLogger(DecodeString("¾\u0099\u009DBuo|r\rnTKT2\"$u'\u0011\0\u0018\u000Cñéáé\u008FîÀÚÙ¡¹\u0090«\u0081\u008E\u0080±\u009DpjWaPH\\AY1", "¾g\u009D'6Îüé\n"));
	}

	/// <summary>
	/// Produces an intermediate file inside the export folder, passes it to a static helper and
	/// deletes it, reporting progress after each of those two steps.
	/// </summary>
	public class _____xxxx__x_x__x__x__ : IBrainDataExporter {
		public string __x__xxx_x_x____x_x__xxx {
			get {
				return DecodeString("\u0086²¡·\u00AD\u0092\u0088\u0086ÕIy~vYOAQH", "ÇÝ¨u\u0019H\u0006¥/ë");
			}
		}

		public bool _x__xxxxxx_x_x___xx__xx_ {
			get {
				return false;
			}
		}

		public bool __x_x_________x___xxxxxx {
			get {
				return true;
			}
		}

		public string _xxxxxx_x__x_x_xxx_x_xxx {
			get {
				return null;
			}
		}

		public _x__xxx_xx_xx_x____xxx_x _x__xxxxx___xxx__xx(WelreLio._x__xx_____x____xx_xx_x_.__xx_x_xxx___x_xxxxxxx_x brain, System.Guid thoughtId, string exportPath, bool selectedOnly, System.Threading.CancellationToken cancellationToken, WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x progress) {
			// CreateDirectory creates any missing parents and does nothing if the folder already
			// exists.
			System.IO.Directory.CreateDirectory(exportPath);
			// The intermediate file is named after thoughtId plus a fixed suffix and is placed
			// inside the export folder itself.
			string archivePath = System.IO.Path.Combine(exportPath, thoughtId.ToString() + DecodeString("", "KTÐÀÉýµ\\U\u001C\u0094<"));
			// A service instance is resolved by type and given a value taken from the brain, the
			// intermediate path, true and the progress object.
			__x_xx___x__xxx____xx_.____x_xx__x_x__xx_____x._xx_xxx___xxx_xx_xx__x<WelreLio._x__xx_____x____xx_xx_x_.___x_xxx___x_x__x__x___>()._______xxxxx_x_x__xx___x(((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__x_xx__xxxxx__xxxx_xx__.__x_xxxx_x____x__x___xx_, archivePath, true, progress);
			progress.__x__xx_x__x___xx_xx__x_ = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("ØÜÛÝË´\u0083§´°\u008C\u008Dßµoqg{{eC]]L", "wËX\u0002\u0084~=cèº!±"), 0, false);
			__x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___xxx_x_xxxxxx_x_x__x(progress);
			WelreLio._x_x_xxx__x____x_xx_xx.___x_x___xxxx__x_xxx__x._xx_xx______x_xx___xxxx_(archivePath, exportPath, false);
			// Deleting the intermediate file afterwards leaves only the helper's output in the
			// export folder.
			System.IO.File.Delete(archivePath);
			progress.__x__xx_x__x___xx_xx__x_ = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("uON*>'\u001E\u0008\t\u0003\u0019\u001AªÎêéÏÕÚöÓ®º½½«\u0083", "°9Ê{Qï\u0016"), 0, false);
			__x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___xxx_x_xxxxxx_x_x__x(progress);
			// Without a try/catch, any exception from the steps above reaches the caller instead
			// of becoming a failure result.
			return _x__xxx_xx_xx_x____xxx_x._x____x_________x_x___xx(null);
		}

		static string DecodeString(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}
		}

	/// <summary>
	/// Renders the export data to a single text file at exportPath, unlike the folder exporter
	/// where exportPath is a directory.
	/// </summary>
	public class _xx_xx__x_xxxx_x__xx__ : IBrainDataExporter {
		public string __x__xxx_x_x____x_x__xxx {
			get {
				return DecodeString("", "5]sÎÌ");
			}
		}

		public bool _x__xxxxxx_x_x___xx__xx_ {
			get {
				return true;
			}
		}

		public bool __x_x_________x___xxxxxx {
			get {
				return false;
			}
		}

		public string _xxxxxx_x__x_x_xxx_x_xxx {
			get {
				return DecodeString("mXS", "=\u009EçUR7æE\u0018gø");
			}
		}

		public _x__xxx_xx_xx_x____xxx_x _x__xxxxx___xxx__xx(WelreLio._x__xx_____x____xx_xx_x_.__xx_x_xxx___x_xxxxxxx_x brain, System.Guid thoughtId, string exportPath, bool selectedOnly, System.Threading.CancellationToken cancellationToken, WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x progress) {
			try {
				System.Collections.Generic.List<System.Guid> selectedIds;
				if (selectedOnly && ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__xx__x_x___xxx_x__xxxx_._xxxx_xxxxx_x_x__x__x___.Count != 0) {
					selectedIds = new System.Collections.Generic.List<System.Guid>((System.Collections.Generic.IEnumerable<System.Guid>)((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__xx__x_x___xxx_x__xxxx_._xxxx_xxxxx_x_x__x__x___);
				} else {
					selectedIds = null;
				}

				progress.__xxxxx_xx_xx___xxxx__x_ = (WelreLio._xxxxx_xxxx__x_xx____x._x_xx_x_xxx_x_xxxxxx_x_x)1;
				// Progress is reported at 20, 50 and 80 before the write, each time with a new
				// text.
				progress.__x___xxxxxx_x__xxx__ = 20;
				progress._x___x_x_xxx_xxx_xx_____ = (WelreLio._xxxxx_xxxx__x_xx____x._x_xx_x_xxx_x_xxxxxx_x_x)2;
				progress.__x__xx_x__x___xx_xx__x_ = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("\u008C¨§±\u0097\u0098·\u0093ce\u007Fp0u^VJ :&8:", "Nª\u0095;"), 0, false);
				__x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___xxx_x_xxxxxx_x_x__x(progress);
				WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx.___x__x_______x___xx____ exportData = ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).____xxx__x__xxxxxx__xxx_(selectedIds, false).Item;
				progress.__x___xxxxxx_x__xxx__ = 50;
				progress.__x__xx_x__x___xx_xx__x_ = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "\u001AÕ7\u0081ñ+¤\u001Bdë¡^\u0016.}°"), 0, false);
				__x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___xxx_x_xxxxxx_x_x__x(progress);
				// Cancellation is checked after the data query and again after preparation;
				// nothing has been written to exportPath by this method at either point.
				if (cancellationToken.IsCancellationRequested) {
					return _x__xxx_xx_xx_x____xxx_x._xxxx__xx_xxxx__xxxxxxx(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "\u0011á\u007Fë"), 0, false));
				}

				WelreLio._x__xx_____x____xx_xx_x_.__x__xxxxxx___xx_x_x____ exporter = new WelreLio._x__xx_____x____xx_xx_x_.__x__xxxxxx___xx_x_x____(brain, exportData);
				exporter.____xx__xxxxxxxxx_xx___();
				progress.__x___xxxxxx_x__xxx__ = 80;
				progress.__x__xx_x__x___xx_xx__x_ = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", ",\u008D®m"), 0, false);
				__x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___xxx_x_xxxxxx_x_x__x(progress);
				if (cancellationToken.IsCancellationRequested) {
					return _x__xxx_xx_xx_x____xxx_x._xxxx__xx_xxxx__xxxxxxx(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "\u000B\u0010\u0018³ç*áÑã"), 0, false));
				}

				// WriteAllText creates or overwrites the file. Cancellation is not checked after
				// this point, so once writing starts the method returns success.
				System.IO.File.WriteAllText(exportPath, exporter.__x___xxxx_xx_______xx__(true), (System.Text.Encoding)new System.Text.UTF8Encoding());
				return _x__xxx_xx_xx_x____xxx_x._x____x_________x_x___xx(null);
			} catch (System.Exception ex) {
				Log._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(string.Concat(DecodeString("SoVD@\u0019$2<<2\u0004J\u0014\0\u000Féÿà¡\u0082", "â¸Q)ôÊ"), $"{ex}"), System.Array.Empty<object>()), 81);
				// The failure message is a localized text, a fixed separator and the exception
				// message, while the log above records the full exception.
				return _x__xxx_xx_xx_x____xxx_x._xxxx__xx_xxxx__xxxxxxx(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", ""), 0, false) + DecodeString("t", "ålØSpÜÂ\u0010ù\u0018,") + ex.Message);
			}
		}

		/// <summary>
		/// Same XOR decoder as in the other exporters: each character is XORed with (seed + i * 7)
		/// % 255, with seed taken from the key's first four characters.
		/// </summary>
		static string DecodeString(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}

		/// <summary>
		/// Static logger shared by all instances of this exporter, built with its own decoded name.
		/// </summary>
		static readonly WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger Log = WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.GetLogger(DecodeString("\u0081´\u0086¨\u0083\u0099ii QyPAEWOh\u0008,+\r\u001B\u0004\u0012\u000Cö¢ÇÿÙÜàÃÉ¨¢¼¼¢\u0095\u008F\u009C\u0092@jfxe_^ZN7/#", "r\u0084À\u001E;"));
	}
}
