/*
 * Hosts note text in an editor widget: content is loaded either by id and kind from a repository
 * object or from a file on disk, and edited names and labels are written back to that repository.
 * Each load first resets state through the same clearing calls. It then sets the mode field, and
 * the mode-change routine runs only if the mode differs from before. When the same item is
 * reloaded with identical text, the editor keeps its buffer instead of replacing it. Scroll
 * positions are saved per id in a dictionary and restored after a load. A scale value is clamped
 * and shared with a popup attached to a toolbar button.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.IO;
using SkiaSharp;
using Xwt;
using Ixlerio._xx_xxx__x_x____x__xx_xx;
using Ixlerio.belretec;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	public partial class __x__xxxxxxx__x_xxx_____ : VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Writes an edited name back when the enabled flag is set and the check on the name field
		/// passes. The check is then followed by a second call on the same field. Kind 2 updates
		/// the item found by id, and other kinds rename the link found by id.
		/// </summary>
		private void __xxxx_x____xxx_x_x_()
		{
			if (___x_x_________xxxx_xx__ && ___x_xx_xx_xxxx___xx____._xxxx_xxxx__xx_xxxx__xxx(____x___x___x_x_x_xx__xx))
			{
				string name = _xx__xxx__x_____x____x__._xxxx_xxxx__x__x_x____x_();
				// Trim makes a whitespace-only name count as blank. A blank name for any kind
				// except 3 is not saved; the current id and kind go back to the name holder and
				// the method returns.
				if (name.Trim().Length == 0 && _x_xxx___xx_x_x_______x != (___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_)3)
				{
					_xx__xxx__x_____x____x__._xx__xxxx____xx_x_x_x_x(____x_____x_x_x__x____xx, _x_xxx___xx_x_x_______x, false);
					return;
				}
				___x_xx_xx_xxxx___xx____._x_xx___xxxxxx_xx_xx_x_(____x___x___x_x_x_xx__xx);
				if (_x_xxx___xx_x_x_______x == (___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_)2)
				{
					_____xxxxx____x_x_____x_._x_x_______xx_xxx_____x locatedPersistingBrainPicture_Nonvolatile = __xx_xx___x____xx_xxxx._xx__x_xxxxx___x_x_x(____x_____x_x_x__x____xx);
					if (name != locatedPersistingBrainPicture_Nonvolatile.Thought.__x_x_xxx___x_x___x__x__)
					{
						string text = locatedPersistingBrainPicture_Nonvolatile.Thought.Name;
						// When the test on the full Name holds, the part of Name before the first
						// occurrence of the short value is kept as a prefix. For example, Name
						// "A/old" with short value "old" and edited "new" gives "A/new".
						if (__xxxx_xx____xx_xx_xxx_._x__xx_____xx_x___x___xx(text))
						{
							name = text.Substring(0, text.IndexOf(locatedPersistingBrainPicture_Nonvolatile.Thought.__x_x_xxx___x_x___x__x__)) + name;
						}
						____xxxx_x_xx_xxx__x_xx.__x___xx____xx__x__xxx_x(__xx_xx___x____xx_xxxx, ____x_____x_x_x__x____xx, locatedPersistingBrainPicture_Nonvolatile.Thought.Kind, name, locatedPersistingBrainPicture_Nonvolatile.Thought.Name, locatedPersistingBrainPicture_Nonvolatile.Thought.__x_x_xxx___x_x___x__x__);
					}
				}
				else
				{
					_____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_ locatedPersistingBrainPicture_Nonvolatile2 = __xx_xx___x____xx_xxxx._xx____xx_x__x_x_____x_x(____x_____x_x_x__x____xx);
					if (name != locatedPersistingBrainPicture_Nonvolatile2.Link.__x_x_xxx___x_x___x__x__)
					{
						__xx_xx___x____xx_xxxx.__xxxx__xx___x__xxxxx_(name, ____x_____x_x_x__x____xx);
					}
				}
			}
		}
		/// <summary>
		/// Commits an edited label, which is supported only for kind 2. Any other kind throws, with
		/// the kind appended to the message.
		/// </summary>
		private void ___xxx_x_xxx__xxx_x_xxx()
		{
			if (___x_x_________xxxx_xx__ && ___x_xx_xx_xxxx___xx____._xxxx_xxxx__xx_xxxx__xxx(__x__x__x_xx__x_xxxx_x_x))
			{
				string name = _xx__xxx__x_____x____x__.___xxxx__x___x___x_xxx_x();
				___x_xx_xx_xxxx___xx____._x_xx___xxxxxx_xx_xx_x_(__x__x__x_xx__x_xxxx_x_x);
				if (_x_xxx___xx_x_x_______x == (___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_)2)
				{
					_____xxxxx____x_x_____x_._x_x_______xx_xxx_____x locatedPersistingBrainPicture_Nonvolatile = __xx_xx___x____xx_xxxx._xx__x_xxxxx___x_x_x(____x_____x_x_x__x____xx);
					if (name != locatedPersistingBrainPicture_Nonvolatile.Thought.Label)
					{
						__xx_xx___x____xx_xxxx.______xxx_xx__xx_xx_x__(name, ____x_____x_x_x__x____xx);
					}
				}
				else
				{
					throw new Exception(_x_xxx_______xxx_xx___xx("\u000B>\u0010\u0004\u001A\u001C¢åñõûÉ\u008CÀÒ®½£²ý\u008A\u008E\u0084\u009Cs(gwmTN\\\u0019&(<u2\u000C\u0004\\\u000C\u0017éøóóÖ\u0089ÄÎÎ\u00A0öó", "") + string.Format("{0}", _x_xxx___xx_x_x_______x));
				}
			}
		}
		/// <summary>
		/// Builds a composite value: two parts joined by a separator when no file note is open or
		/// its property equals 1, otherwise only the second part.
		/// </summary>
		private void _xx___x_________xxxx___x()
		{
			if (_xxx_xx_x_xxx_xxxx_x_x == null || _xxx_xx_x_xxx_xxxx_x_x.___x_xxx_xx_xxx_xx____xx == (___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx)1)
			{
				_xx__xxx_x_x_x_xx_x__._xx__xx_xx_xxx_x_xxxx_x = __xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._________x_x_x___xx____ + _x_xxx_______xxx_xx___xx("\u0089", "BÁª÷Fº_\u0013") + __xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._xx___xxx__xx______x___;
			}
			else
			{
				_xx__xxx_x_x_x_xx_x__._xx__xx_xx_xxx_x_xxxx_x = __xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._xx___xxx__xx______x___;
			}
		}
		/// <summary>
		/// Runs the delegate on the application thread, then sets the property to true only when
		/// the mode is 1. Callers invoke this only after the mode actually changed.
		/// </summary>
		private void __x___xxxx_xxxxx_____xx_()
		{
			Application.ExecuteOnApplicationThread(delegate
			{
				_______x_xxxx__x___xx__._x_xxxx_x__xx_xx__x__(true);
			}, true);
			_xx__xxx_x_x_x_xx_x__._xx_x__xxx__x_x_x__xxxx_ = ___x_xx_xx_xxxx___xx____._x__x_x__x_xxxxxx__xxx_x == (_xxxxx_xxxx__xxx_xx_xx_)1;
		}
		/// <summary>
		/// Passes null, empty rectangles and zero to the editor.
		/// </summary>
		public void ______x_xxx_xxxx__x_xxx()
		{
			_xx__xxx_x_x_x_xx_x__._x_xxx_x_xx____x___x_xx(null, SKRect.Empty, SKRect.Empty, 0f);
		}
		/// <summary>
		/// Returns the editor to an empty state. The mode comparison is taken before the mode is
		/// overwritten with 2, so the mode-change routine runs only if it really changed. An empty
		/// id also makes the scroll-saving method return early.
		/// </summary>
		internal void __x__x_x____x_x_x_()
		{
			_xx_x_x_x____xx____x_x_x();
			_x_x_x__x_____x___xx__(false);
			______x_xxx_xxxx__x_xxx();
			_xx__xxx__x_____x____x__._x___xxx_x__x__xxx_xx_x();
			bool flag = ___x_xx_xx_xxxx___xx____._x__x_x__x_xxxxxx__xxx_x != (_xxxxx_xxxx__xxx_xx_xx_)2;
			___x_xx_xx_xxxx___xx____._x__x_x__x_xxxxxx__xxx_x = (_xxxxx_xxxx__xxx_xx_xx_)2;
			____x_____x_x_x__x____xx = Guid.Empty;
			// Stores -1, cast into the kind enum, so the kind matches neither 2 nor 3.
			_x_xxx___xx_x_x_______x = unchecked((___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_)(-1));
			_xxx_xx_x_xxx_xxxx_x_x = null;
			_xx___x_________xxxx___x();
			if (flag)
			{
				__x___xxxx_xxxxx_____xx_();
			}
		}
		/// <summary>
		/// Resets everything, then loads the given text. It sets the same flag that a read-only
		/// file sets during a file load.
		/// </summary>
		internal void ___xx___xx_xxxx__xxx_xx(string content)
		{
			__x__x_x____x_x_x_();
			___x_xx_xx_xxxx___xx____._______xx_xxx__x_x_x____(_x_x_xxxxx__xx_xx___xx_, content);
			___x_xx_xx_xxxx___xx____._x__xx_xxxx__x_xxxx__xx = true;
		}
		/// <summary>
		/// Opens a note from a file path. A note whose id equals the currently open file note is
		/// treated as a reload.
		/// </summary>
		internal void ___xxxx__x_x_x_xx_xxx_(_xx_x___xx____x_x_x_x fileNote)
		{
			_xx_x_x_x____xx____x_x_x();
			bool flag = false;
			_xxxxx_xxxx__xxx_xx_xx_ mode;
			string text;
			// The null-conditional yields null when no file note is open.
			Guid? currentId = _xxx_xx_x_xxx_xxxx_x_x?._xx_x_xxxxxx_x___x_x;
			if (currentId == fileNote._xx_x_xxxxxx_x___x_x)
			{
				___x_xx_xx_xxxx___xx____._xxxx_xxxx__xx_xxxx__xxx(_x_x_xxxxx__xx_xx___xx_);
				flag = true;
			}
			_x_x_x__x_____x___xx__(false);
			_xx_xxx____xx__xxx_xxxx = false;
			// The extension is lower-cased before the comparison, so letter case doesn't matter. A
			// match selects mode 2, and anything else selects mode 1.
			if (Path.GetExtension(fileNote._xx__xx_x____xx_xx__xxxx).ToLower() == _x_xxx_______xxx_xx___xx("\u008AÆÖ", "LÔ×«wI3m@X\u008A 6ß"))
			{
				mode = (_xxxxx_xxxx__xxx_xx_xx_)2;
			}
			else
			{
				mode = (_xxxxx_xxxx__xxx_xx_xx_)1;
			}
			bool flag2 = ___x_xx_xx_xxxx___xx____._x__x_x__x_xxxxxx__xxx_x != mode;
			___x_xx_xx_xxxx___xx____._x__x_x__x_xxxxxx__xxx_x = mode;
			___x_xx_xx_xxxx___xx____._xx_x_xx_xxx_xxxx__x____(_x_x_xxxxx__xx_xx___xx_, Directory.GetParent(fileNote._xx__xx_x____xx_xx__xxxx).FullName);
			// Holds null if the file couldn't be read.
			text = _x__xxxxx__xx_x__x__x_xx(fileNote._xx__xx_x____xx_xx__xxxx);
			// On a reload whose text equals the editor's current text, only the clearing call runs
			// and the buffer is kept.
			if (flag && text == ___x_xx_xx_xxxx___xx____._xx__xx___x_xx_xxx_xx_x(_x_x_xxxxx__xx_xx___xx_))
			{
				______x_xxx_xxxx__x_xxx();
			}
			else
			{
				______x_xxx_xxxx__x_xxx();
				_xx__xxx__x_____x____x__._x___xxx_x__x__xxx_xx_x();
				___x_xx_xx_xxxx___xx____._______xx_xxx__x_x_x____(_x_x_xxxxx__xx_xx___xx_, text);
			}
			____x_____x_x_x__x____xx = fileNote._x___xxxxxxxxxx_xx_xx__;
			_x_xxx___xx_x_x_______x = fileNote.__xxxx_x_xx____x_xxx____;
			_xxx_xx_x_xxx_xxxx_x_x = fileNote;
			_xx___x_________xxxx___x();
			if (flag2)
			{
				__x___xxxx_xxxxx_____xx_();
			}
			_xx__xxx__x_____x____x__._x_x_x___xxx_x__x____();
			// The flag is cleared first and set again only if FileInfo reports the file as
			// read-only. The loaded flag becomes true only when FileInfo succeeds. On failure, the
			// path and exception are logged and the loaded flag stays false.
			___x_xx_xx_xxxx___xx____._x__xx_xxxx__x_xxxx__xx = false;
			try
			{
				FileInfo fileInfo = new FileInfo(fileNote._xx__xx_x____xx_xx__xxxx);
				if (fileInfo.IsReadOnly)
				{
					___x_xx_xx_xxxx___xx____._x__xx_xxxx__x_xxxx__xx = true;
				}
				_xx_xxx____xx__xxx_xxxx = true;
			}
			catch (Exception ex)
			{
				___x_x__xx__x__x_x_xx_xx.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_x_xxx_______xxx_xx___xx("éËÙ¤¸»¿²\u008AË\u0095\u009Cu|fxz\u0004YWX$j!;0\u001AJ\u0002\u000C\u001Eòè´ôÄ\u0089", "Üø&°Ú©Æi") + fileNote._xx__xx_x____xx_xx__xxxx + _x_xxx_______xxx_xx___xx("n{", "") + ex));
			}
		}
		/// <summary>
		/// Reads the whole file as UTF-8. Any exception returns null instead of propagating, so
		/// callers must accept null.
		/// </summary>
		private string _x__xxxxx__xx_x__x__x_xx(string path)
		{
			try
			{
				using (StreamReader streamReader = new StreamReader(path, System.Text.Encoding.UTF8))
				{
					return streamReader.ReadToEnd();
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
		/// <summary>
		/// Writes content back to a file. An existing read-only file produces a localized message
		/// naming the file and nothing is written. An exception during that check is only logged,
		/// and the write is still attempted.
		/// </summary>
		private void _x_x_x____xxxxxxxxx_xxx(string path, string content)
		{
			if (File.Exists(path))
			{
				try
				{
					FileInfo fileInfo = new FileInfo(path);
					if (fileInfo.IsReadOnly == true)
					{
						_xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__._xx_x____xxxx_x_x____xx(_x_x_xx___xxx_x_x_x___.GetText(_x_xxx_______xxx_xx___xx("ù±¸¾ªñ£\u009F\u0086\u0094q^xlsC", "çÜ\u009C[KD"), 0, false), _x_x_xx___xxx_x_x_x___.GetText(_x_xxx_______xxx_xx___xx("~+%&<\u000E\u00138\u001C\u0019ô¤ÃýþÂâÚ×»\u008F¹»»", ""), new string[] { Path.GetFileName(path) }));
						return;
					}
				}
				catch (Exception ex)
				{
					___x_x__xx__x__x_x_xx_xx.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_x_xxx_______xxx_xx___xx("dPLSM0\"=7@\0\u000B\u0001\u0008êäö¸íÃÌÐ\u0096\u00AD§¼®þ\u0096\u0098\u0092\u008Eg)\u007Fq>", "") + path + _x_xxx_______xxx_xx___xx("\u0013\u0010", "\u0086úÏ×\u0013p") + ex));
				}
			}
			try
			{
				// Overwrites the file (append is false) as UTF-8 with a byte-order mark. Write
				// failures are logged through a separate method and not rethrown.
				using (StreamWriter streamWriter = new StreamWriter(path, false, new System.Text.UTF8Encoding(encoderShouldEmitUTF8Identifier: true)))
				{
					streamWriter.Write(content);
				}
			}
			catch (Exception ex2)
			{
				___x_x__xx__x__x_x_xx_xx._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_x_xxx_______xxx_xx___xx("LpqsCI\u0014O-i#6(\0L\u0007\u0015¡", "\u00146\u001B¤ãÏ£<Õ\u008D×\u000C") + path + _x_xxx_______xxx_xx___xx("", "þ\u0002IWC\u0088") + ex2));
			}
		}
		/// <summary>
		/// Loads repository content for an id and kind and returns whether that content is
		/// non-blank. An empty id throws before any state changes.
		/// </summary>
		internal bool _xx_x__xx_x_xx___xx____(Guid id, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ kind, bool skipReload = false)
		{
			if (id == Guid.Empty)
			{
				throw new Exception(_x_xxx_______xxx_xx___xx("³\u0096\u0090hb`;NFQS\u001E+#'?\u0012H\t\u0019\u000F¤ÌçðÄ\u0089ëØÌ·³ñõÿ\u0085\u008C\u0098\u0097#F~y{c@DO;ayw7\u000B\u001F\u0007\u001Fàì", "3Kg\u000B;cv\u0090¼\u0019"));
			}
			_xx_x_x_x____xx____x_x_x();
			___x_xx_xx_xxxx___xx____._x__xx_xxxx__x_xxxx__xx = false;
			bool flag = false;
			if (____x_____x_x_x__x____xx == id)
			{
				___x_xx_xx_xxxx___xx____._xxxx_xxxx__xx_xxxx__xxx(_x_x_xxxxx__xx_xx___xx_);
				// The single | evaluates both operands. For the same id, if either the flag or
				// skipReload is true, the method returns with the current text's non-blankness and
				// skips the reload.
				if (_x_xx__xx_xx___x_____x | skipReload)
				{
					return !string.IsNullOrWhiteSpace(___x_xx_xx_xxxx___xx____._xx__xx___x_xx_xxx_xx_x(_x_x_xxxxx__xx_xx___xx_));
				}
				flag = true;
			}
			_x_x_x__x_____x___xx__(false);
			_xx_xxx____xx__xxx_xxxx = false;
			bool flag2 = ___x_xx_xx_xxxx___xx____._x__x_x__x_xxxxxx__xxx_x != (_xxxxx_xxxx__xxx_xx_xx_)2;
			try
			{
				// The timestamp changes only when the id does. The scroll-saving method uses it to
				// ignore calls within one second of a switch.
				if (____x_____x_x_x__x____xx != id)
				{
					____x_____x_x_x__x____xx = id;
					_x__xxxx__x_____x_x_xx = DateTime.UtcNow;
				}
				_x_xxx___xx_x_x_______x = kind;
				_xxx_xx_x_xxx_xxxx_x_x = null;
				string notesContent;
				bool contentChanged;
				string filePath;
				DateTime lastFileUpdate;
				notesContent = __xx_xx___x____xx_xxxx.___xxxxxxxxxxxx_x___x_xx(id, kind, out filePath, out lastFileUpdate, true);
				___x_xx_xx_xxxx___xx____._x__x_x__x_xxxxxx__xxx_x = (_xxxxx_xxxx__xxx_xx_xx_)2;
				___x_xx_xx_xxxx___xx____._xx_x_xx_xxx_xxxx__x____(_x_x_xxxxx__xx_xx___xx_, __xx_xx___x____xx_xxxx._____x___x__xxxx____xx_(id));
				_xx__xxx__x_____x____x__._x_xxx_x____x__xxx_xxx(id, kind);
				// The same keep-or-replace rule as the file load: identical text for the same id
				// leaves the buffer untouched.
				if (flag && notesContent == ___x_xx_xx_xxxx___xx____._xx__xx___x_xx_xxx_xx_x(_x_x_xxxxx__xx_xx___xx_))
				{
					contentChanged = false;
					______x_xxx_xxxx__x_xxx();
					_xx__xxx__x_____x____x__._x_x_x___xxx_x__x____();
				}
				else
				{
					contentChanged = true;
					______x_xxx_xxxx__x_xxx();
					_xx__xxx__x_____x____x__._x___xxx_x__x__xxx_xx_x();
					___x_xx_xx_xxxx___xx____._______xx_xxx__x_x_x____(_x_x_xxxxx__xx_xx___xx_, notesContent);
				}
				_xx__xxx__x_____x____x__._xx__xxxx____xx_x_x_x_x(id, kind, false);
				_xx__xxx__x_____x____x__.__xx_xx__xx__xx_x_x_x__x(id, kind);
				_xx__xxx__x_____x____x__._xx__x_x_xxxxxxxx__x_x__(id, kind, flag, true);
				_xx___x_________xxxx___x();
				if (flag2)
				{
					__x___xxxx_xxxxx_____xx_();
				}
				// Scroll is restored only when the text was replaced, passing false so the global
				// setting decides.
				if (contentChanged)
				{
					__xx__xx_x__xxxx_x____x(false);
				}
				_xx_xxx____xx__xxx_xxxx = true;
				_xx__xxx_x_x_x_xx_x__.__xx__x_x_x_x_xx__x_x._x__xx_xxxx__x_xxxx__xx = !__xx_xx___x____xx_xxxx._xx_x_xxxx_xx__xx_x__xx_();
				return !string.IsNullOrWhiteSpace(notesContent);
			}
			catch (Exception ex)
			{
				___x_x__xx__x__x_x_xx_xx._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_x_xxx_______xxx_xx___xx("", "\u0084{M\u008FBcß~L") + ex.Message));
				_xx__xxx_x_x_x_xx_x__.__xx__x_x_x_x_xx__x_x._x__xx_xxxx__x_xxxx__xx = true;
				throw;
			}
		}
		public void ___xxx___xxxx___xx_x_xx_()
		{
			_xx__xxx__x_____x____x__.__xx_xx__xx__xx_x_x_x__x(____x_____x_x_x__x____xx, _x_xxx___xx_x_x_______x);
		}
		/// <summary>
		/// Does nothing unless the enabled flag is set.
		/// </summary>
		public void _xx_x_____x__xxx_x_xx_()
		{
			if (___x_x_________xxxx_xx__)
			{
				_xx__xxx__x_____x____x__._xx__xxxx____xx_x_x_x_x(____x_____x_x_x__x____xx, _x_xxx___xx_x_x_______x, __x_x__x___xx_____xxx__x && __x___x_____xxxxxx_xx_xx);
				_xx__xxx__x_____x____x__._xx__x_x_xxxxxxxx__x_x__(____x_____x_x_x__x____xx, _x_xxx___xx_x_x_______x, true, true);
			}
		}
		/// <summary>
		/// Records the scroll state for the current repository item. It skips when less than one
		/// second has passed since the id changed, when a file note is open, or when the id is
		/// empty; for example, a call 0.4 seconds after a switch returns.
		/// </summary>
		private void _____x_x_x_xx__x__xxx__x()
		{
			if ((DateTime.UtcNow - _x__xxxx__x_____x_x_xx).TotalSeconds < 1.0 || _xxx_xx_x_xxx_xxxx_x_x != null || ____x_____x_x_x__x____xx == default(Guid))
			{
				return;
			}
			Application.ExecuteOnApplicationThread(delegate
			{
				// Runs on the application thread and captures an editor value, the view offset,
				// the view width and another editor value. Storing by id with the indexer replaces
				// any earlier state.
				_xx__x__xxxx___x___xxx_ scrollState = new _xx__x__xxxx___x___xxx_(_xx__xxx_x_x_x_xx_x__.___xxxxxxxxx__x_x___x_, _xxxxx_xxx_______xxxx__x.___x_x____xxx_____x_xx_x, _xxxxx_xxx_______xxxx__x._x__x___x_x_x_x_xx_x__x_().Width, _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x);
				_x____xx____xxx_x_x____[____x_____x_x_x__x____xx] = scrollState;
			}, true);
		}
		private void _xx_x__xx_xx___x___xxx()
		{
			// Passes the same document value as both arguments; this is the fallback used whenever
			// a saved state can't be applied.
			_xx__xxx_x_x_x_xx_x__._x_xxxx_x__xxx__xxx___x(___x_xx_xx_xxxx___xx____._x_xx____xx____xx____xx_(_x_x_xxxxx__xx_xx___xx_), ___x_xx_xx_xxxx___xx____._x_xx____xx____xx____xx_(_x_x_xxxxx__xx_xx___xx_), false);
		}
		/// <summary>
		/// Scrolls back to a saved position. By operator precedence, an open file note always takes
		/// the first branch. Otherwise, that branch is taken only when the setting is off and
		/// forceRestore is false.
		/// </summary>
		public void __xx__xx_x__xxxx_x____x(bool forceRestore = false)
		{
			float num;
			if (_xxx_xx_x_xxx_xxxx_x_x != null || !_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__xxx__xx__x__xx__xx__x_ && !forceRestore)
			{
				_xx_x__xx_xx___x___xxx();
				num = 0f;
			}
			else
			{
				SKRect sKRect = _xxxxx_xxx_______xxxx__x._x__x___x_x_x_x_xx_x__x_();
				if (_x____xx____xxx_x_x____.ContainsKey(____x_____x_x_x__x____xx))
				{
					_xx__x__xxxx___x___xxx_ scrollState = _x____xx____xxx_x_x____[____x_____x_x_x__x____xx];
					// Exact float equality: with an unchanged width, the stored offset is reused
					// directly.
					if (sKRect.Width == scrollState._x_xxx_x_x___x__x_xxx_xx)
					{
						num = scrollState.__xx___x_x__xx__xx_x_xx;
					}
					else if (scrollState._x___xxx_x_xx___xxx__x_x == 0)
					{
						num = 0f;
					}
					else
					{
						// Otherwise the offset is recomputed from the rectangle of position
						// (stored value, 0), because a pixel offset saved at one width needn't
						// match another. For example, a width of 600 stored and 800 now with
						// position 12 scrolls to the Top of position (12, 0). An empty rectangle
						// falls back to offset 0.
						SKRect sKRect2 = _xx__xxx_x_x_x_xx_x__.__x____x___xx_xxxxx_xxxx(new IxlerioDocPosition(scrollState._x___xxx_x_xx___xxx__x_x, 0));
						if (sKRect2 == SKRect.Empty)
						{
							_xx_x__xx_xx___x___xxx();
							num = 0f;
						}
						else
						{
							num = sKRect2.Top;
						}
					}
					// The saved selection is applied only when the check returns false; otherwise
					// the fallback runs.
					if (!___x_xx_xx_xxxx___xx____._x__xx__xxx___xx_x___(scrollState._xxx_xxxx___xx__xxx____x._x_xx_x_xxxx__xxx_x___x_, scrollState._xxx_xxxx___xx__xxx____x._x__x_xxx_xxxx_xx_xx__, false, false))
					{
						_xx__xxx_x_x_x_xx_x__._x_x_xxxx_x_xxxxxx___xxx(scrollState._xxx_xxxx___xx__xxx____x, false);
					}
					else
					{
						_xx_x__xx_xx___x___xxx();
					}
				}
				else
				{
					_xx_x__xx_xx___x___xxx();
					num = 0f;
				}
			}
			// On the application thread, if the widget condition holds, the flag is set before
			// scrolling to a band from num down by the widget's screen height.
			Application.ExecuteOnApplicationThread(delegate
			{
				if (_____x_____xxx_xx_x_._x_x_xx_xx_xx_xxxx_xxxx(_xx_x___x__xx___x_____x_))
				{
					_xx__xxx_x_x_x_xx_x__.__x_xxx__xxxx_____x_x__x = true;
					_xxxxx_xxx_______xxxx__x._x___x_x____x_x___xx_xxx(new SKRect(0f, num, 1f, num + (float)_xx_x___x__xx___x_____x_.ScreenBounds.Height));
				}
			}, true);
		}
		internal void _x_xxx__xx__x_____xx_xx(int value)
		{
			_xx__xxx_x_x_x_xx_x__._xx_x___x__xxx_xxxxxxxx_(value);
		}
		/// <summary>
		/// Attaches a handler that opens the scale popup under the button. The captured popup
		/// variable is shared by all clicks on this button. A new popup is made only when none
		/// exists or its flag is false; otherwise the click does nothing.
		/// </summary>
		public static void __x______xxxx_xx_xx_xxxx(__xxx_____x____x_x_x__ button)
		{
			_xxxx_xx_xx_xxx_x_x____x popup = null;
			button._x__xxx__x_x_xxx_x__xx_ += delegate(object sender, EventArgs e)
			{
				if (popup == null || !popup._x____xx__xx___x___x_x_x)
				{
					__x__xxxxxxx__x_xxx_____ editor = _xxxxx___xx_xxxx_x__xx(button);
					if (editor != null)
					{
						// The popup works on the value minus 0.5, so the clamped range 0.5–1.5
						// maps to 0–1. For example, 1.2 opens the popup at 0.7, and a popup result
						// of 0.3 sets 0.8.
						popup = new _xxxx_xx_xx_xxx_x_x____x(editor, editor.___xx_____xx__x__x__xxx - 0.5, delegate(double value)
						{
							editor.___xx_____xx__x__x__xxx = value + 0.5;
						});
						Point pt = _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._x_xxx__x_x__x_x__x____(button);
						// Places the popup directly below the button by adding the button's height
						// to its screen position.
						pt.Y += ((Widget)button).ScreenBounds.Height;
						popup.Location = pt;
						popup.Show();
					}
				}
			};
		}

		/// <summary>
		/// Assumes the button sits three parents below the editor. The as-cast yields null for any
		/// other ancestor, which the caller checks.
		/// </summary>
		private static __x__xxxxxxx__x_xxx_____ _xxxxx___xx_xxxx_x__xx(__xxx_____x____x_x_x__ button)
		{
			return button.Parent.Parent.Parent as __x__xxxxxxx__x_xxx_____;
		}

		/// <summary>
		/// The getter returns the repository's value when a repository exists and that value is
		/// nonzero, and otherwise the global setting. The setter clamps to 0.5–1.5 (2.0 becomes
		/// 1.5) and stores the result in both places. Without a repository, the setter ignores the
		/// value but still runs the refresh call.
		/// </summary>
		public double ___xx_____xx__x__x__xxx
		{
			get
			{
				if (__xx_xx___x____xx_xxxx != null)
				{
					if (__xx_xx___x____xx_xxxx._x_x_xxx__x_xxx_______x_ != 0.0)
					{
						return __xx_xx___x____xx_xxxx._x_x_xxx__x_xxx_______x_;
					}
					return _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xx__x__x_x___xxxxx_xxx_;
				}
				return _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xx__x__x_x___xxxxx_xxx_;
			}
			set
			{
				if (__xx_xx___x____xx_xxxx != null)
				{
					double val = value;
					if (val < 0.5)
					{
						val = 0.5;
					}
					if (val > 1.5)
					{
						val = 1.5;
					}
					__xx_xx___x____xx_xxxx._x_x_xxx__x_xxx_______x_ = val;
					_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xx__x__x_x___xxxxx_xxx_ = val;
				}
				_x_xxxx___x_xx_x___x_xxx();
			}
		}
	}
}
