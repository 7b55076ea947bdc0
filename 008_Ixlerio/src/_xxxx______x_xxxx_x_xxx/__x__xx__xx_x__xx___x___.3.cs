/*
 * Inserts text into the sheet at the current position, along with helpers for the file, table and
 * HTML cases it detects. The insert method normalizes the text and, unless skipping, tries to
 * recognise a file path or embedded data. It copies or writes such files into a folder under the
 * position's root and swaps the text for a reference to them. Table text is written cell by cell
 * instead of being inserted. After plain-text inserts a background task may fetch a result and
 * inject HTML at the original line and column. Two small public methods each run only when their
 * flag is set.
 */
using System;
using System.IO;
using Ixlerio;
using Ixlerio._xx_xxxxxxxx__xxxx___xx;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;

namespace Ixlerio._xxxx______x_xxxx_x_xxx
{
	public partial class __x__xx__xx_x__xx___x___ : IIxlerioSheet, IDisposable
	{
		// Methods.
		public void _xxx__x___x_x__xx_x_xx_(string content, bool raw)
		{
			// This replacement runs before the skip decision, so it applies to raw text too.
			content = content.Replace(_xx____xxxxxx__x___xx("Ðî", ""), _xx____xxxxxx__x___xx("Í", "ùÂ¤f\u0017\u0093Ø"));
			__x_____xx____x_x____x_ position = _x__x____x__x__xxx_x___._xx_xxxx_xx__x_____xx_x;
			// Uses non-short-circuit `|`, so the position check still runs when raw is true; a raw
			// insert skips every transformation below and goes straight to insertion.
			bool skip = (!__x_xx____xxx_xx__xx___x._x_xx_x__xxx__xxx___ || __x_xx____xxx_xx__xx___x._______xxxx___xx_x_x_x(position.___x__x_x_xx____x_x_x_x_)) | raw;
			// These three flags record what the text was recognised as; they later decide the
			// prefix and whether the background task may start.
			bool isFile = false;
			bool isOther = false;
			bool isEmbedded = false;
			if (!skip)
			{
				// The untransformed text is kept because the file-size check needs the path as
				// typed, not the text after the next two rewrites.
				string originalContent = content;
				content = ___xx______x_x____xxxx_x(content);
				// Rewrites tab-separated lines so they can later be detected as a table.
				content = _xxx_x_xxxx_xx__x_x_(content);
				if (_xx__x______xxxxxxxx__.__xxxxx________xxx___x__)
				{
					string? extension;
					// Each detector runs only if the earlier ones failed, so `extension` comes
					// from the last detector tried.
					isFile = _____xx__x_x_x____x____.__x__x___x_x_________xx(content, out extension);
					if (!isFile)
					{
						isFile = _____xx__x_x_x____x____._xxxxxx____xxxxxx_x____x(content, out extension);
					}
					if (!isFile)
					{
						isFile = _____xx__x_x_x____x____._xxxx_x__xx_xx_x___x(content, 1000, out extension);
					}
					if (!isFile)
					{
						isOther = _____xx__x_x_x____x____._____xx___xx___x_xxx_xx(content, out extension);
					}
					if (isFile || isOther)
					{
						string? fileName = "";
						long fileSize = 0L;
						// `fileSize` stays 0 when the original text is not an existing file, so it
						// always passes the size limit.
						if (File.Exists(originalContent))
						{
							fileSize = new FileInfo(originalContent).Length;
						}
						// Example: a 60,000,000-byte file fails this test, so the method logs,
						// reports the size through the callback and returns without inserting
						// anything.
						if (fileSize < 50000000L)
						{
							try
							{
								// `isFile` is passed as `isGenerated`, so detected files take the
								// generated branch of the copy method while other detections take
								// the copy-from-disk branch.
								string? savedPath = _x_x__x_xx_xx_x_xx_xxxx(content, position, isFile, extension!, out fileName, __xx_x_xxxxx__xxxxxxx_xx);
								content = _xx____xxxxxx__x___xx("Ì¯", "\u0084(sÍ¸") + fileName + _xx____xxxxxx__x___xx("å\u0097", ".\u0014a\u00154É¦Ü£") + savedPath + _xx____xxxxxx__x___xx("ð", "");
							}
							catch (Exception)
							{
								// Any failure while saving aborts the whole insert; the callback
								// still receives the size, as in the oversize case.
								___xx_x__xxx_x_xx___x___.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xx____xxxxxx__x___xx("", "Ý=\u008FÓ") + fileName + _xx____xxxxxx__x___xx("", ""), Array.Empty<object>()), 7121);
								_xx__x______xxxxxxxx__.__xx___xx_x__xxx_x__x?.Invoke(fileSize);
								return;
							}
						}
						else
						{
							___xx_x__xxx_x_xx___x___.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xx____xxxxxx__x___xx("\u001796\n\u0008\u0010[öæ°ÖúÁ\u008Cú×\u00A0¯ªøý", "%;\u0005ëAñ:ÎR=") + fileName + _xx____xxxxxx__x___xx("", ""), Array.Empty<object>()), 7126);
							_xx__x______xxxxxxxx__.__xx___xx_x__xxx_x__x?.Invoke(fileSize);
							return;
						}
					}
					else if (_____xx__x_x_x____x____._xx____xxxxxxx___x_x_x_x(content, out extension, out byte[]? bytes))
					{
						// Embedded bytes are written to a new file, and the text becomes a
						// reference to that file.
						isEmbedded = true;
						content = ___x_xx__x_xx_x_xx__xx_x(bytes!, position, extension);
					}
				}
				// The prefix is added only to recognised file, other or embedded content, and only
				// when the position check passes.
				if (__x_xx____xxx_xx__xx___x._xxx_x____xxxx_xxxx_xx__(position.___x__x_x_xx____x_x_x_x_) && (isFile || isOther || isEmbedded))
				{
					content = _xx____xxxxxx__x___xx("Ì", "") + content;
				}
				if (__x_xx____xxx_xx__xx___x.__x_x__xxxx__x_x_x_xxxxx(_xxxxxxxxx__xx_x__xx__x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_))
				{
					// The first pattern is parked in the placeholder so the second replacement
					// cannot match text it produced; the placeholder is then turned into its final
					// form.
					string placeholder = _xx____xxxxxx__x___xx("V_¨¡ÖôÅçÉâÜ¦§·\u0095\u0089\u0089\u008BØÑ%*", "");
					content = content.Replace(_xx____xxxxxx__x___xx("ÀÉ", "î\u009EãKu§Áêè«\u001D"), placeholder);
					content = content.Replace(_xx____xxxxxx__x___xx("\u0096", "\u008DÕâVBY]@L¶õà{\u0006"), Ixlerio._xx_xxxxxxxx__xxxx___xx.____xxxx_x_x___x__x__.___xxx_xxxx__xx____x___x);
					content = content.Replace(placeholder, _xx____xxxxxx__x___xx("e*", "\u0017CDz\tõ"));
				}
				else
				{
					content = Ixlerio._xx_xxxxxxxx__xxxx___xx.____xxxx_x_x___x__x__.___xx_xxx____x_x_xx_xx__(content);
				}
				if (__x_xx____xxx_xx__xx___x.__x_x__xxxx__x_x_x_xxxxx(_xxxxxxxxx__xx_x__xx__x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_))
				{
					string[] rows;
					bool hasTable;
					bool hasError;
					int columnCount;
					// Parses the text into rows; `hasError` means table-like text that could not
					// be parsed cleanly.
					_x___xxx_x_x__xx___x_(content, out hasTable, out hasError, out rows, out columnCount);
					if (hasTable && hasError)
					{
						// A malformed table is logged and nothing is inserted.
						___xx_x__xxx_x_xx___x___._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xx____xxxxxx__x___xx("¡\u0099ssk5\u007FBDR]S*(0{\0\u000C\u0013\u0016\u000Böé³ùÍÁßÔÒ¥¹¶ù\u0083\u0088\u0080\u0081\u009Dmea9BHZ]\u001C7+34:F\u000C\u001A\u001F¢çÿù³ÑÍÑÖ¤è£¿³\u0081\u0098Ò\u008Eial~=GJ\\W/3n79C\u001A\u0010\u000B\u000Bãé´òÌÝß\u0097ßå¸²¸\u008D\u008DÏ\u0095\u0098i`", "©c\u0001ãæ*"), Array.Empty<object>()), 7166);
						return;
					}
					else if (hasTable)
					{
						_x__xxxx_xx_xxxxxxx_xxx layout = ___x__x_xxx__xxx___xxxxx.______xxxxx_xx___xxx_x__(_xxxxxxxxx__xx_x__xx__x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_);
						// The column value is converted to zero-based by subtracting 1; the row
						// value is used unchanged.
						int firstColumn = layout._x__x_xxx_xxx_x__xx__x__(_xxxxxxxxx__xx_x__xx__x.__x_xxxxx_xxxxx___xx_xx) - 1;
						int firstRow = layout._x__x___xx___x_xx__xx_xx(_xxxxxxxxx__xx_x__xx__x.__x_xxxxx_xxxxx___xx_xx);
						int rowCount = rows.Length;
						int cellCount = columnCount;
						Ixlerio._xx_xxxxxxxx__xxxx___xx._xx__x____xx_xx_xx__xx_.____xx_xxxx_x_x__xxx__x_(_xx__x______xxxxxxxx__, ___x__x_xxx__xxx___xxxxx, _xxxxxxxxx__xx_x__xx__x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_,
							(editor) => {
								for (int row = 0; row < rowCount; row++)
								{
									string[] cells = Ixlerio._xx_xxxxxxxx__xxxx___xx.____xxxx_x_x___x__x__.___xxxx__xx_x_xxxxx_x_x(rows[row], false);
									// Example: with `columnCount` 4, `column` runs 0 and 1 and
									// reads `cells[1]` and `cells[2]`, so the first and last
									// entries of each split row are skipped.
									for (int column = 0; column < cellCount - 2; column++)
									{
										string cell = cells[column + 1];
										editor._x_xx_xxxxx_xx_x_xxxxx(firstColumn + column, firstRow + row, cell);
									}
								}
								// Called once, after every cell has been written.
								editor._xxxxx_xx_x___xxxxxxxx();
								return;
							});
						// Table text is written into cells and never inserted as plain text.
						return;
					}
				}
				else
				{
					string head;
					// `head` is the text before the marker, or all of it when there is no marker.
					if (content.Contains(_xx____xxxxxx__x___xx("å", "½ñ`ßÐs,")))
					{
						head = content.Remove(content.IndexOf(_xx____xxxxxx__x___xx("#", "¤ä\u0081\u001EAÝî^ÖÝ\u0010c7")));
					}
					else
					{
						head = content;
					}
					// When the setting is non-zero and `head` parses as a number, a prefix is put
					// in front of the whole content.
					if (_xxxxxxxxx__xx_x__xx__x.__x_xxxxx_xxxxx___xx_xx.________xxx_x__x___xx__x != 0
						&& Ixlerio._xx_xxxxxxxx__xxxx___xx.____xxxx_x_x___x__x__.____xx___xx_x_x___x___x_(head, out int number))
					{
						content = _xx____xxxxxx__x___xx("·", "") + content;
					}
					string tail;
					// `tail` is the text after the last bracket, taken only when the content
					// contains the marker and does not end with the other one.
					if (content.Contains(_xx____xxxxxx__x___xx("\u009F", "\u0084#l\u0081Êú;"))
						&& !content.EndsWith(_xx____xxxxxx__x___xx("ñ", "2×o\u0082<\u0016·U*")))
					{
						tail = content.Substring(content.LastIndexOf(_xx____xxxxxx__x___xx("]", "")) + 1);
					}
					else
					{
						tail = content;
					}
					// The suffix is appended only when the stored value differs from the one
					// derived for the current line and `tail` parses as a number.
					if (_xxxxxxxxx__xx_x__xx__x._x_x_x______xx____xxxx__ != __x_xx____xxx_xx__xx___x.__xxx_x__x______xx___(_xxxxxxxxx__xx_x__xx__x._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_)
						&& Ixlerio._xx_xxxxxxxx__xxxx___xx.____xxxx_x_x___x__x__.____xx___xx_x_x___x___x_(tail, out number))
					{
						content += _xx____xxxxxx__x___xx("Â", "i²jB2y.a«");
					}
				}
				content = _x___x_x__xx__xxxx_x_xx(content, position);
			}
			bool changed;
			bool handled;
			// When all four checks pass, the content is wrapped with the include path, inserted,
			// and the method returns, so the background task is never started on this path.
			if (__x_xx____xxx_xx__xx___x._x_xx_x__xxx__xxx___ && _xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x._x____xx__x_xx__x_x_xxx && _____xx__x_x_x____x____._xx_xx___xx_xx__x_xx_(content) && _xx__x______xxxxxxxx__.______x____x__xxxx__xxx_(_xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx, _xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__))
			{
				string includePath = _xx__x______xxxxxxxx__._xx__xxx_____x_x__xxx__x.___xxx_x_x_x___x_xxxx___(_xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx, _xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__, false) ?? "";
				string original = content;
				string wrapped = _xx____xxxxxx__x___xx("S", "") + includePath + _xx____xxxxxx__x___xx("Ð¼", "«fß\u009B¦sfi~ìo") + original + _xx____xxxxxx__x___xx("Ú", "");
				__xx__x___x_x___x_xx_xx(wrapped, out changed, out handled, false);
				return;
			}
			__xx__x___x_x___x_xx_xx(content, out handled, out changed, false);

			// The background task starts only for plain, non-raw text that no detector recognised,
			// and only when its flag is enabled.
			if (!isFile && !isOther && !isEmbedded && !skip && _____xx__x_x_x____x____._xx_xx___xx_xx__x_xx_(content) && ___xx_____xxx_x______x.__x__xxx_____x___xxxxx_)
			{
				// Runs on the thread pool after the insert has already happened; its HTML is
				// injected later at the position captured before the insert.
				System.Threading.Tasks.Task.Run(async () =>
				{
					try
					{
						string summary = await WelreLio.__xxxxxx_x_x___x_xx___x._xxxxx_xxx____x_xx_____x._xx_____x_x___xx_xxx_xx(content, 1000);
						if (!string.IsNullOrEmpty(summary))
						{
							summary = _xx_x_xx__xx_x__xxxx__(summary);
							string html = _xx____xxxxxx__x___xx("\u0091", "%Ñ\u0006Í_¦µ¿\u0001e") + summary + _xx____xxxxxx__x___xx("!«", "Ï|Êe§¶") + content + _xx____xxxxxx__x___xx("ò", "");
							string? source = WelreLio.__xxxxxx_x_x___x_xx___x._xxxxx_xxx____x_xx_____x.__x__x_xxxx_x_xxx_x__x__(content, out string? kind);
							// HTML that includes the converted source is used only when a source
							// was found and its kind matches one of two values.
							if (source != null && (kind == _xx____xxxxxx__x___xx("&\t\u0018\0\u000E¬ëõ", "") || kind == _xx____xxxxxx__x___xx("¸¡ªÊ\u0092\u009D\u008Cu}ms3GD_", "")))
							{
								string converted = _____xx__x_x_x____x____._____xxxxx___xx_xx_xx_xx(source!);
								html = _xx____xxxxxx__x___xx("\u0082Á¼", "¡K;±\u008Bêú³¿Ô") + summary + _xx____xxxxxx__x___xx("¦+", "") + converted + _xx____xxxxxx__x___xx("\u009Cáë", "Áz!X7\u0004Â}\u000B\u001AÛ") + content + _xx____xxxxxx__x___xx("î", "\u0003[\u0095ÓR>-ÚQâ=óLö");
							}
							// The injection succeeds only if the text at that line and column
							// still equals `content`.
							___xx___x_x__x_xxxx_x_x(position.___x__x_x_xx____x_x_x_x_, position.________xxx_x__x___xx__x, content, html);
						}
					}
					catch (Exception ex)
					{
						// Exceptions thrown inside the task are logged here instead of being left
						// unobserved.
						___xx_x__xxx_x_xx___x___.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xx____xxxxxx__x___xx("", "") + $"{ex}", Array.Empty<object>()), 7244);
					}
					return;
				});
			}
		}

		/// <summary>
		/// Removes two fixed substrings from the text and returns the result.
		/// </summary>
		private string _xx_x_xx__xx_x__xxxx__(string text)
		{

			return text.Replace(_xx____xxxxxx__x___xx("é", "]\u000E\"%%¯Nf*Pä"), "").Replace(_xx____xxxxxx__x___xx("Ð", "bølÅô ¬I_èQ"), "");


		}

		/// <summary>
		/// Only lines with a tab after a non-tab character count, so leading indentation is
		/// ignored. Example: "\tfoo" is left alone, while "a\tb" becomes the prefix, "a|b" and the
		/// suffix. If no line changed, the original text is returned untouched.
		/// </summary>
		private string _xxx_x_xxxx_xx__x_x_(string text)
		{
			if (text.Contains(_xx____xxxxxx__x___xx("i", "\u001C3á/'")))
			{
				string[] lines = text.Split('\n');
				bool changed = false;
				for (int i = 0; i < lines.Length; i++)
				{
					bool seenContent = false;
					bool innerTab = false;
					string line = lines[i];
					for (int j = 0; j < line.Length; j++)
					{
						if (line[j] != '\t')
						{
							seenContent = true;
						}
						else if (seenContent)
						{
							innerTab = true;
							break;
						}
					}
					if (innerTab)
					{
						lines[i] = _xx____xxxxxx__x___xx("0", "gb/S\u001EBL") + lines[i].Replace('\t', '|') + _xx____xxxxxx__x___xx("Y", "U\u0080©¥\u001E");
						changed = true;
					}
				}
				if (changed)
				{
					return string.Join(_xx____xxxxxx__x___xx("Å", ""), lines);
				}
			}
			return text;
		}

		private string ___x_xx__x_xx_x_xx__xx_x(byte[] bytes, __x_____xx____x_x____x_ position, string? extension)
		{
			// A new GUID keeps each embedded file name unique.
			Guid guid = Guid.NewGuid();
			string fileName = $"{guid}" + _xx____xxxxxx__x___xx("T", "") + extension;
			string path = Path.Combine(__x_xx____xxx_xx__xx___x.__x_x__xx_xxx_____xxxx(position), _xx__x______xxxxxxxx__.__xx__xxxxx_xxxx____x_, fileName);
			// File.WriteAllBytes throws if the folder does not exist; that exception propagates to
			// the caller.
			File.WriteAllBytes(path, bytes);
			return _xx____xxxxxx__x___xx("\u0006uh\u0014", "") + path + _xx____xxxxxx__x___xx("Ê", "");
		}

		/// <summary>
		/// Returns a path relative to the root and outputs a display name. A relative non-generated
		/// path is returned unchanged. A path already inside the root's folder is trimmed to be
		/// relative. Anything else gets a new GUID name and is copied asynchronously.
		/// </summary>
		private string? _x_x__x_xx_xx_x_xx_xxxx(string? path, __x_____xx____x_x____x_ position, bool isGenerated, string extension, out string? name, Action<string>? onReady)
		{
			if (!isGenerated)
			{
				try
				{
					// If the rooted check throws, the path is logged and the caller receives null
					// with an empty name.
					if (!Path.IsPathRooted(path))
					{
						name = Path.GetFileNameWithoutExtension(path);
						return path;
					}
				}
				catch (Exception)
				{
					___xx_x__xxx_x_xx___x___._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xx____xxxxxx__x___xx("\u008B®¾¸¬\u008C\u0082\u0094ÚkgfvrLH\u0013[%,=3.\u0017QR", "F7Nö±mT\u009Dk×") + path, Array.Empty<object>()), 7307);
					name = "";
					return null;
				}
			}
			// Backslashes are normalised on both sides so mixed separators still match the root
			// prefix.
			string root = __x_xx____xxx_xx__xx___x.__x_x__xx_xxx_____xxxx(position).Replace('\\', '/');
			if (path!.Replace('\\', '/').StartsWith(root + _xx____xxxxxx__x___xx("J", "qÖu§Õ\u0015©Å") + _xx__x______xxxxxxxx__.__xx__xxxxx_xxxx____x_))
			{
				name = Path.GetFileNameWithoutExtension(path);
				// The returned text drops the root and the single character after it, and keeps
				// the path's original separators.
				return path.Substring(root.Length + 1);
			}
			Guid guid = Guid.NewGuid();
			string relativeName = _xx__x______xxxxxxxx__.__xx__xxxxx_xxxx____x_ + _xx____xxxxxx__x___xx("\u0006", "ð$ÐC\u001E\u008A'e¯ÔSÜ") + $"{guid}{extension}";
			string fullPath = Path.Combine(root, relativeName);
			if (isGenerated)
			{
				// The copy finishes asynchronously; the callback refreshes the item at the
				// relative name and then notifies `onReady`, so the returned name can point to a
				// file that does not exist yet.
				_____xx__x_x_x____x____.____xxx___xx_xx_x_x_xxx_(path, false, fullPath, () => {
					Ixlerio._xx_xxxxxxxx__xxxx___xx._xx__x___xxxxxxx___x__xx._xxxxxxx_xxxxxxx_x__x_.__x____x__xx___x_x__x__x(relativeName, root)?._xx_x_x____x_x_xx_xx_x_x(0);
					onReady?.Invoke(fullPath);
					return;
				});
				name = "";
				if (name.Contains(extension))
				{
					name = path.Substring(path.LastIndexOf('/') + 1);
					name = name.Substring(0, name.Length - (extension.Length + 1));
				}
			}
			else
			{
				// A missing source path is passed through the resolver when one is set; a null
				// result keeps the original path.
				if (!File.Exists(path) && _xx__x______xxxxxxxx__._xx__________xx_x__x___ != null)
				{
					string? resolved = _xx__x______xxxxxxxx__._xx__________xx_x__x___(path);
					if (resolved != null)
					{
						path = resolved;
					}
				}
				_____xx__x_x_x____x____.___x_xxx___xxxx__x__x___(path, fullPath, () =>
				{
					Ixlerio._xx_xxxxxxxx__xxxx___xx._xx__x___xxxxxxx___x__xx._xxxxxxx_xxxxxxx_x__x_.__x____x__xx___x_x__x__x(relativeName, root)?._xx_x_x____x_x_xx_xx_x_x(0);
					onReady?.Invoke(fullPath);
					return;
				});
				name = Path.GetFileNameWithoutExtension(path);
			}
			return relativeName;
		}

		private bool ___xx___x_x__x_xxxx_x_x(int line, int column, string text, string html)
		{
			// Confirms the line still holds `text` at `column`; Substring throws if the line is
			// shorter than `column` plus the text length.
			if (__x_xx____xxx_xx__xx___x._xx__xx________x______(line).Substring(column, text.Length) == text)
			{
				__x_____xx____x_x____x_ temp = new __x_____xx____x_x____x_(line, column);
				// The calls before the selection and after the insertion bracket the two edit
				// steps.
				__xx___xxx___x__x_x_xx__(_xx____xxxxxx__x___xx("\u0081¿\u0091\u0084\u008E\u0095\u0098QiknhNzXP+=7=!\t\n4\u0018éÿâìÜÓßÇÔ°", "ìÛÐ:"), false);
				bool moved;
				// Selects `text.Length` characters from the position, then inserts the HTML at the
				// same position over that selection.
				__x_xx____xxx_xx__xx___x.__x__x_xx_x_xx_x__xxxx_x(temp, text.Length, _xxxxxxxxx__xx_x__xx__x, out moved);
				bool inserted;
				__x_xx____xxx_xx__xx___x._xx_x__x_xxx_xxx_x_xxx(temp, html, _xxxxxxxxx__xx_x__xx__x, out moved, out inserted, false);
				____xxx_xxx_x__x_x_xxx(_xx____xxxxxx__x___xx("", ""));
				return true;
			}
			return false;
		}



		/// <summary>
		/// Injects html code at the first occurrence of a text in a line.
		/// </summary>
		private void _x_____x____x_x__xx___x_(int line, string text, string html)
		{
			// Ordinal search, so only the first exact occurrence is used; nothing happens if the
			// text is absent.
			int index = __x_xx____xxx_xx__xx___x._xx__xx________x______(line).IndexOf(text, StringComparison.Ordinal);
			if (index < 0)
			{
				return;
			}
			___xx___x_x__x_xxxx_x_x(line, index, text, html);
		}

		public void __xxxx_x_xxx_x_____xxx_()
		{
			// Returns without effect when the flag is false; otherwise it calls with both fields
			// and then runs the shared follow-up method.
			if (!__x_xx____xxx_xx__xx___x._x___xx__x_x___xx_xx____)
			{
				return;
			}
			__x_xx____xxx_xx__xx___x.____x_x_xx_xxxxxxx_xx(_xxxxxxxxx__xx_x__xx__x, ______xx__x__x_x__xxxxx);
			_xxxxx__x_xxxxxxx___x__();
		}
		public void __xx_xx__xx__x___x_x()
		{
			// Same shape as the method above, with a different flag and call but the same
			// follow-up method.
			if (!__x_xx____xxx_xx__xx___x._x_xx__x___x_x__x_xx_x)
			{
				return;
			}
			__x_xx____xxx_xx__xx___x._xx__x_xxxxx_x_xx__x_(_xxxxxxxxx__xx_x__xx__x, ______xx__x__x_x__xxxxx);
			_xxxxx__x_xxxxxxx___x__();
		}
	}
}
