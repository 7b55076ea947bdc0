/*
 * Loads either the notes of an item at a given level or the contents of an attachment file into an
 * editor, and writes edited text back when it differs from the stored values. The current item id,
 * its level and the current attachment are shared by every method here, so a load or a clear must
 * set all three before the view property is recomputed from them. A change between Markdown and
 * Html sets off a refresh only when the format really changes. Scroll positions are kept per item
 * id in a dictionary: the save step fills it and the restore method reads it back after a reload.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.IO;
using System.Text;
using Ixlerio._x__xx__x_xxxxx_xx______;
using Ixlerio._x______xx__xxxxxxx_xxx;
using SkiaSharp;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public partial class _xx__x_x__x_xxx_x___xxxx : VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Pushes the main edited text back to the source object, but only when the guard flag is
		/// set and the text host reports a change for the main text key; that change mark is
		/// cleared before any comparison is made.
		/// </summary>
		private void ___xxxx__x_xx___xxxxx___()
		{
			if (this.________x_x__xx__x_xxxx_)
			{
				if (!this.__x__xx_______xx___x_xx._xx__x__xx__x___x__x___(this.__x_x__x_xx_xxxx__x_))
				{
					return;
				}
				string text = this.__x__xxx_x__xx_xxxx____x.__xxx___xxx__x____x__xx_();
				// Whitespace-only text for any level other than Link is not stored. The companion
				// object is called with false instead, so a Link item is the only kind that can
				// take empty text here.
				if (text.Trim().Length == 0 && this.__xxx_x__x_xx____x_x__xx != _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Link)
				{
					this.__x__xxx_x__xx_xxxx____x._xx_x__xxx___xxxxxx___xx(this._x__xxxxx_xxx___xxxx_x_x, this.__xxx_x__x_xx____x_x__xx, false);
					return;
				}
				this.__x__xx_______xx___x_xx.__x_xxx__xx__xx__x_(this.__x_x__x_xx_xxxx__x_);
				if (this.__xxx_x__x_xx____x_x__xx == _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Thought)
				{
					// The thought is read back so the method can return early, without writing,
					// when the text equals the stored field.
					_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__xx____xxxxx_________ thought = this._xxxxxxxx__x__xx__xx_x_._____xxx__xx_____xxx____(this._x__xxxxx_xxx___xxxx_x_x);
					if (text != thought.Thought.___x_xxx_x_xx__x__x_x)
					{
						string value = thought.Thought.Name;
						if (WelreLio._xxx______xxxxx_xx__xxx_._____x__x___x_xxxx__x__.______xx__xx___x_x__xx(value))
						{
							// Keeps the part of the name in front of the stored field. For
							// example, with name "ab-Foo", field "Foo" and new text "Bar", the
							// text becomes "ab-Bar". This step runs only when the static check on
							// the name passes.
							text = value.Substring(0, value.IndexOf(thought.Thought.___x_xxx_x_xx__x__x_x)) + text;
						}
						___x_xx__xx_xxxx__xxxx.___xx__x__xx_x___x_xxxxx(this._xxxxxxxx__x__xx__xx_x_, this._x__xxxxx_xxx___xxxx_x_x, thought.Thought.Kind, text, thought.Thought.Name, thought.Thought.___x_xxx_x_xx__x__x_x);
						return;
					}
				}
				else
				{
					// Any level other than Thought takes this branch, and it is written as a link.
					_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_xxx__xx___xx_xxx_x link = this._xxxxxxxx__x__xx__xx_x_._x__xxxxxx___xx__xxxx_(this._x__xxxxx_xxx___xxxx_x_x);
					if (text != link.Link.___x_xxx_x_xx__x__x_x)
					{
						this._xxxxxxxx__x__xx__xx_x_._x_x__x____xx_xxxx_____(text, this._x__xxxxx_xxx___xxxx_x_x);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Works like the main save, but for the second text field, which is compared with the
		/// thought's Label and keyed by its own change key.
		/// </summary>
		private void _xx_xxx_xx__x__x_x_x_xx()
		{
			if (this.________x_x__xx__x_xxxx_)
			{
				if (!this.__x__xx_______xx___x_xx._xx__x__xx__x___x__x___(this.__xxxxxx_____x_x))
				{
					return;
				}
				string text = this.__x__xxx_x__xx_xxxx____x._xx__xxx_xxx_x__x_____();
				this.__x__xx_______xx___x_xx.__x_xxx__xx__xx__x_(this.__xxxxxx_____x_x);
				// Only Thought items have this field, so any other level throws, with the level
				// added to the message.
				if (this.__xxx_x__x_xx____x_x__xx != _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Thought)
				{
					throw new Exception(_xx___xxxxxxx_xxxxxx__x("PkgqqA\rXZ ,<w-\r\u0003\u0006\u0016å¨áóëÁÙ\u0092Ñ¡·¾°²Ã\u008C\u009E\u008A ia{1WB^MX.9t/\u001B\u0019\u0015M^", "Ñ8¨PGbÓ\u0002Á") + this.__xxx_x__x_xx____x_x__xx);
				}
				else
				{
					_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__xx____xxxxx_________ thought = this._xxxxxxxx__x__xx__xx_x_._____xxx__xx_____xxx____(this._x__xxxxx_xxx___xxxx_x_x);
					if (text != thought.Thought.Label)
					{
						this._xxxxxxxx__x__xx__xx_x_.__xx___x_x______x___xx(text, this._x__xxxxx_xxx___xxxx_x_x);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Sets a view string from the current attachment. When no attachment is shown, or its kind
		/// is Internal, a fixed prefix and a separator come before the shared value; an external
		/// attachment gets the value alone.
		/// </summary>
		private void _xx_xxx__x_xxxxx__x__x__()
		{
			if (this.___xxx_x__x__x__xxxx_xx == null || this.___xxx_x__x__x__xxxx_xx._x__xx_xx___xx_x_x_xxx_x == _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.Internal)
			{
				this._x__x___x___xx_xx_xx_.____x_xxxxx__x_xxx__x__x = _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x._x__xx_xxxxx___x__x_xx + _xx___xxxxxxx_xxxxxx__x("Â", "5\u000E#\u0087~A") + _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.__xxx_x______x_____xx_;
			}
			else
			{
				this._x__x___x___xx_xx_xx_.____x_xxxxx__x_xxx__x__x = _xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.__xxx_x______x_____xx_;
			}
		}

		/// <summary>
		/// Runs after a format change. It calls the refresher on the application thread and then
		/// tells the view whether the current format is Html.
		/// </summary>
		private void __x__xxxxxxxxxxx__x_xxxx()
		{
			Application.ExecuteOnApplicationThread(delegate
			{
				this.__xxx_x__xxxx__x_xxx__x_._xxxxx_x_x_x___x_xxx__xx(true);
			}, true);
			this._x__x___x___xx_xx_xx_.____x____xxx_xxxx_xx__x_ = this.__x__xx_______xx___x_xx._x__xx_x_xx_x_xxx____xx == _x_xxx_xxxx_xx__x_x_x_x.Html;
		}

		public void ____x__xxxxxx_x_xx_x__()
		{
			// Resets the view with no content, empty rectangles and zero.
			this._x__x___x___xx_xx_xx_.___x_xxxx_x_xx_xxx_x__x(null, SKRect.Empty, SKRect.Empty, 0f);
		}

		/// <summary>
		/// Puts the editor back to an empty Markdown state with no item, level None and no
		/// attachment. The refresh for a format change fires only when the format was not already
		/// Markdown.
		/// </summary>
		internal void _x_xxxx_x__x_xxx_xxx___()
		{
			this.___x_xx_x__xxx_x_xxx_x__();
			this._____x__xxx__xx__xxx_x_(false);
			this.____x__xxxxxx_x_xx_x__();
			this.__x__xxx_x__xx_xxxx____x._xxx__x_______x_x__xxx_x();
			bool flag = this.__x__xx_______xx___x_xx._x__xx_x_xx_x_xxx____xx != _x_xxx_xxxx_xx__x_x_x_x.Markdown;
			this.__x__xx_______xx___x_xx._x__xx_x_xx_x_xxx____xx = _x_xxx_xxxx_xx__x_x_x_x.Markdown;
			this._x__xxxxx_xxx___xxxx_x_x = Guid.Empty;
			this.__xxx_x__x_xx____x_x__xx = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.None;
			this.___xxx_x__x__x__xxxx_xx = null;
			this._xx_xxx__x_xxxxx__x__x__();
			if (flag)
			{
				this.__x__xxxxxxxxxxx__x_xxxx();
			}
		}

		/// <summary>
		/// Clears the editor first, so the text shown is not tied to any item, and then raises the
		/// same flag that a read-only attachment file raises.
		/// </summary>
		internal void _xxx__xxx_____x______xx(string text)
		{
			this._x_xxxx_x__x_xxx_xxx___();
			this.__x__xx_______xx___x_xx._x___xx____x_xxx_x_xx__x(this.____x_xx___xxxx_____xxxx, text);
			this.__x__xx_______xx___x_xx.____x___x__x_xxx_x_ = true;
		}

		/// <summary>
		/// Shows a file attachment. When it is the same file as the one already open and its
		/// contents have not changed, the existing text is kept and only the view is reset.
		/// </summary>
		internal void __xx_xx_xxx__x__xxxxxxx_(_x_xx_x___x__x___xxxxx attachment)
		{
			this.___x_xx_x__xxx_x_xxx_x__();
			bool sameFile = false;
			// The null-conditional means that, with no attachment open, the comparison only
			// matches when the new attachment's value is null too.
			if (this.___xxx_x__x__x__xxxx_xx?.__xx_xx_____xxxx__x_____ == attachment.__xx_xx_____xxxx__x_____)
			{
				// The return value is discarded here. The call is made only for its effect on the
				// change mark of the main key.
				this.__x__xx_______xx___x_xx._xx__x__xx__x___x__x___(this.____x_xx___xxxx_____xxxx);
				sameFile = true;
			}
			this._____x__xxx__xx__xxx_x_(false);
			this._____x_xxx_xx_x_x_____x_ = false;
			// The format is picked from the file extension, lowercased, so any extension other
			// than the one fixed value opens as Html.
			_x_xxx_xxxx_xx__x_x_x_x type = (Path.GetExtension(attachment._xx_xx_x__x___xxx_xx_x_x).ToLower() == _xx___xxxxxxx_xxxxxx__x("Ü\u0094e", "·<·G\u0011óÀú\u001C")) ? _x_xxx_xxxx_xx__x_x_x_x.Markdown : _x_xxx_xxxx_xx__x_x_x_x.Html;
			bool flag = this.__x__xx_______xx___x_xx._x__xx_x_xx_x_xxx____xx != type;
			this.__x__xx_______xx___x_xx._x__xx_x_xx_x_xxx____xx = type;
			// Relative paths in the content resolve against the folder that holds the file.
			this.__x__xx_______xx___x_xx._x__x__xx_x_xxxx_x__x(this.____x_xx___xxxx_____xxxx, Directory.GetParent(attachment._xx_xx_x__x___xxx_xx_x_x).FullName);
			// The content is null when the file cannot be read.
			string content = this.__xx_xxxxxx_xx__x_xxx_xx(attachment._xx_xx_x__x___xxx_xx_x_x);
			if (sameFile && content == this.__x__xx_______xx___x_xx.__x_xx___x__x__xx_x(this.____x_xx___xxxx_____xxxx))
			{
				this.____x__xxxxxx_x_xx_x__();
			}
			else
			{
				this.____x__xxxxxx_x_xx_x__();
				this.__x__xxx_x__xx_xxxx____x._xxx__x_______x_x__xxx_x();
				this.__x__xx_______xx___x_xx._x___xx____x_xxx_x_xx__x(this.____x_xx___xxxx_____xxxx, content);
			}
			this._x__xxxxx_xxx___xxxx_x_x = attachment.__xx____x____x_x___x_x;
			this.__xxx_x__x_xx____x_x__xx = attachment._xx_x_____xx_x__xx;
			this.___xxx_x__x__x__xxxx_xx = attachment;
			this._xx_xxx__x_xxxxx__x__x__();
			if (flag)
			{
				this.__x__xxxxxxxxxxx__x_xxxx();
			}
			this.__x__xxx_x__xx_xxxx____x._xx_x__x_x____xx_xx_();
			// The read-only flag is lowered first and raised again only for a read-only file. The
			// loaded flag set at the end stays false when the file check throws.
			this.__x__xx_______xx___x_xx.____x___x__x_xxx_x_ = false;
			try
			{
				if (new FileInfo(attachment._xx_xx_x__x___xxx_xx_x_x).IsReadOnly)
				{
					this.__x__xx_______xx___x_xx.____x___x__x_xxx_x_ = true;
				}
				this._____x_xxx_xx_x_x_____x_ = true;
			}
			catch (Exception ex)
			{
				_x_x__xx__xx__xx_x____xx.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_xx___xxxxxxx_xxxxxx__x("îÊÚ¥·º¼³\u008DÊ\u0096\u009Dtsg{{\u0003XTY[k\":7\u001BI\u0003\u0003\u001Fñé³õÇ\u0088", "äý9\u008F\u0099/") + attachment._xx_xx_x__x___xxx_xx_x_x + _xx___xxxxxxx_xxxxxx__x("\u0095\u0096", "") + ex, Array.Empty<object>()), 1722);
			}
		}

		/// <summary>
		/// Reads the whole file as UTF-8 and returns null on any exception instead of letting it
		/// reach the caller.
		/// </summary>
		private string __xx_xxxxxx_xx__x_xxx_xx(string path)
		{
			try
			{
				using (StreamReader streamReader = new StreamReader(path, Encoding.UTF8))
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
		/// Writes text to a file unless it exists and is read-only, in which case the user sees a
		/// localized message naming the file and nothing is written. If the read-only check itself
		/// throws, the error is logged and the write still goes ahead.
		/// </summary>
		private void ___xx_xxxxxx_xx_xx__(string path, string content)
		{
			if (File.Exists(path))
			{
				try
				{
					if (new FileInfo(path).IsReadOnly == true)
					{
						___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(___xx_xxx_________xx_x__.Localization.GetText(_xx___xxxxxxx_xxxxxx__x("", ""), 0, false), ___xx_xxx_________xx_x__.Localization.GetText(_xx___xxxxxxx_xxxxxx__x("ãÈÀÁÙ\u00AD¾\u0087±º\u0091Ã¦\u009Ebn^vs_k]W'", "T¡æÃ\u0085f;\u0083à(¥"), new[] { Path.GetFileName(path) }));
						return;
					}
				}
				catch (Exception ex)
				{
					_x_x__xx__xx__xx_x____xx.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_xx___xxxxxxx_xxxxxx__x("\u0016\"\u0002\r\u001F\u0002\u0014ëå²þÅÓÚÜÒ¤ê£½¾\u0082À\u009B\u0095os1kkGYQ\u001B-/p", " b\u001BµÑxzº") + path + _xx___xxxxxxx_xxxxxx__x("n{", "") + ex, Array.Empty<object>()), 1750);
				}
			}
			try
			{
				// The file is overwritten rather than appended to, and UTF8Encoding(true) writes a
				// byte order mark.
				using (StreamWriter streamWriter = new StreamWriter(path, false, new UTF8Encoding(true)))
				{
					streamWriter.Write(content);
				}
			}
			catch (Exception ex2)
			{
				_x_x__xx__xx__xx_x____xx._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_xx___xxxxxxx_xxxxxx__x("ÆæçùùÇ\u008AÅ×\u009Fµ¬¢¾Â\u009D\u009F×", "Ä\u0085ÄqA") + path + _xx___xxxxxxx_xxxxxx__x("", "H£yJíj") + ex2, Array.Empty<object>()), 1761);
			}
		}

		/// <summary>
		/// Loads an item's notes and returns whether they hold any non-whitespace text. An empty id
		/// is rejected before any state changes.
		/// </summary>
		internal bool _xx_xx__xxx__xxxxxxx_xx(Guid itemId, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x level, bool skipReload = false)
		{
			if (itemId == Guid.Empty)
			{
				throw new Exception(_xx___xxxxxxx_xxxxxx__x("\u0019\0\u0006\u0001\u0019\t¤çýøÄ\u0087ÀÚÈ¦¹ñ¾°\u0094Í³\u008Ejn?]rVYM\u001Boi362\tL?\u0015àìÊûíÐÒ\u009A\u0090à®\u00A0¦¨\u0086\u008B\u0095", "¦\u0005eI"));
			}
			this.___x_xx_x__xxx_x_xxx_x__();
			this.__x__xx_______xx___x_xx.____x___x__x_xxx_x_ = false;
			bool flag = false;
			if (this._x__xxxxx_xxx___xxxx_x_x == itemId)
			{
				this.__x__xx_______xx___x_xx._xx__x__xx__x___x__x___(this.____x_xx___xxxx_____xxxx);
				// When the same item is asked for again and either the field or skipReload is
				// true, nothing is reloaded and the answer comes from the text already in the
				// host.
				if (this.___x_xxx___xx______x___x || skipReload)
				{
					return !string.IsNullOrWhiteSpace(this.__x__xx_______xx___x_xx.__x_xx___x__x__xx_x(this.____x_xx___xxxx_____xxxx));
				}
				flag = true;
			}
			this._____x__xxx__xx__xxx_x_(false);
			this._____x_xxx_xx_x_x_____x_ = false;
			bool flag2 = this.__x__xx_______xx___x_xx._x__xx_x_xx_x_xxx____xx != _x_xxx_xxxx_xx__x_x_x_x.Markdown;
			try
			{
				// The timestamp moves only on a real switch of item. The scroll save compares
				// against it.
				if (this._x__xxxxx_xxx___xxxx_x_x != itemId)
				{
					this._x__xxxxx_xxx___xxxx_x_x = itemId;
					this._x_xx_xxxx___x_x_____xxx = DateTime.UtcNow;
				}
				this.__xxx_x__x_xx____x_x__xx = level;
				this.___xxx_x__x__x__xxxx_xx = null;
				string notes = this._xxxxxxxx__x__xx__xx_x_.___x__x__x_xxxxx_xxxx_(itemId, level, out var title, out var lastModification, true);
				this.__x__xx_______xx___x_xx._x__xx_x_xx_x_xxx____xx = _x_xxx_xxxx_xx__x_x_x_x.Markdown;
				this.__x__xx_______xx___x_xx._x__x__xx_x_xxxx_x__x(this.____x_xx___xxxx_____xxxx, this._xxxxxxxx__x__xx__xx_x_.__x____x_x_x___x__x__x__(itemId));
				this.__x__xxx_x__xx_xxxx____x.___xx__x__x__xx__xx_____(itemId, level);
				bool flag3;
				// Reloading the same item with the same notes keeps the existing text, so the
				// restore step further down is skipped (flag3 is false).
				if (flag && notes == this.__x__xx_______xx___x_xx.__x_xx___x__x__xx_x(this.____x_xx___xxxx_____xxxx))
				{
					flag3 = false;
					this.____x__xxxxxx_x_xx_x__();
					this.__x__xxx_x__xx_xxxx____x._xx_x__x_x____xx_xx_();
				}
				else
				{
					flag3 = true;
					this.____x__xxxxxx_x_xx_x__();
					this.__x__xxx_x__xx_xxxx____x._xxx__x_______x_x__xxx_x();
					this.__x__xx_______xx___x_xx._x___xx____x_xxx_x_xx__x(this.____x_xx___xxxx_____xxxx, notes);
				}
				this.__x__xxx_x__xx_xxxx____x._xx_x__xxx___xxxxxx___xx(itemId, level, false);
				this.__x__xxx_x__xx_xxxx____x.__xx_xx_x____x__x_x_x__x(itemId, level);
				this.__x__xxx_x__xx_xxxx____x.__x___x_x_xxxx_xxxx___xx(itemId, level, flag, true);
				this._xx_xxx__x_xxxxx__x__x__();
				if (flag2)
				{
					this.__x__xxxxxxxxxxx__x_xxxx();
				}
				if (flag3)
				{
					this._xx__xxx___xxxxx___xx__(false);
				}
				this._____x_xxx_xx_x_x_____x_ = true;
				// Sets a view property to the negation of a query on the source object. On failure
				// the catch sets the same property to true, logs the error and rethrows.
				this._x__x___x___xx_xx_xx_._xx_xxx_x_____xx___xx__.____x___x__x_xxx_x_ = !this._xxxxxxxx__x__xx__xx_x_.__x___x___xx_x_xx_____x_();
				return !string.IsNullOrWhiteSpace(notes);
			}
			catch (Exception ex)
			{
				_x_x__xx__xx__xx_x____xx._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_xx___xxxxxxx_xxxxxx__x("çÉÆÚØ\u00A0ë¦¶À\u008B\u0081\u0094\u0098$&2jESZ\\R$j#=>\u0002\u0002\u001A\u0017û©ýøúÀ\u0080\u0093É\u00A0¾¦¸ºÄ\u008F\u009B\u008A`jcsy\n\u000BwA#\">!5\u000C\u0004KX", "^4á-É_\u0087{Cóó\u001F\u001DdeS") + ex.Message, Array.Empty<object>()), 1839);
				this._x__x___x___xx_xx_xx_._xx_xxx_x_____xx___xx__.____x___x__x_xxx_x_ = true;
				throw;
			}
		}

		public void ___x_x__x_xxxxxxxxxxx()
		{
			this.__x__xxx_x__xx_xxxx____x.__xx_xx_x____x__x_x_x__x(this._x__xxxxx_xxx___xxxx_x_x, this.__xxx_x__x_xx____x_x__xx);
		}

		/// <summary>
		/// When the guard flag is set, the companion object is refreshed for the current item. The
		/// third argument is true only when both fields are true.
		/// </summary>
		public void _x__x___x__x___xxxx_x()
		{
			if (this.________x_x__xx__x_xxxx_)
			{
				this.__x__xxx_x__xx_xxxx____x._xx_x__xxx___xxxxxx___xx(this._x__xxxxx_xxx___xxxx_x_x, this.__xxx_x__x_xx____x_x__xx, this._____xx__xx_x_xxxxx__ && this.____x__xxxxx_x__xx_xx___);
				this.__x__xxx_x__xx_xxxx____x.__x___x_x_xxxx_xxxx___xx(this._x__xxxxx_xxx___xxxx_x_x, this.__xxx_x__x_xx____x_x__xx, true, true);
			}
		}

		/// <summary>
		/// Saves the current scroll state under the item id, overwriting any earlier entry. Nothing
		/// is saved within one second of switching items, while an attachment is shown, or when the
		/// id is empty. For example, a call 0.4 s after a switch stores nothing.
		/// </summary>
		private void __x________x__x_xxx_x()
		{
			if (!((DateTime.UtcNow - this._x_xx_xxxx___x_x_____xxx).TotalSeconds < 1.0) && this.___xxx_x__x__x__xxxx_xx == null && !(this._x__xxxxx_xxx___xxxx_x_x == Guid.Empty))
			{
				Application.ExecuteOnApplicationThread(delegate
				{
					__xxx__x_xx__x___xx__x scrollState = new __xxx__x_xx__x___xx__x(this._x__x___x___xx_xx_xx_._xx_x_xxxxxx_xx_xxx_x__x, this._xx_x_x__xxx_xxx__xxx__x.__x___x__xxx_____xxx, this._xx_x_x__xxx_xxx__xxx__x.__xxx__x_xxx_x__x__x_().Width, this._x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_);
					_x____xx___x_xxx_x_x_[this._x__xxxxx_xxx___xxxx_x_x] = scrollState;
				}, true);
			}
		}

		/// <summary>
		/// Passes the view the value the text host computes for the main key, once for each of the
		/// two arguments, along with false.
		/// </summary>
		private void _xxxxxx__x_x_xxx_xx_x_x_()
		{
			this._x__x___x___xx_xx_xx_._xx_xx__xxxxx_____x__x_(this.__x__xx_______xx___x_xx._x__xxxxx_x_xx__x__x_xx_(this.____x_xx___xxxx_____xxxx), this.__x__xx_______xx___x_xx._x__xxxxx_x_xx__x__x_xx_(this.____x_xx___xxxx_____xxxx), false);
		}

		/// <summary>
		/// Restores the scroll position saved for the current item. It falls back to the top (0)
		/// when an attachment is shown, when the static setting is off and force is false, or when
		/// no state was saved.
		/// </summary>
		public void _xx__xxx___xxxxx___xx__(bool force = false)
		{
			float top;
			if (this.___xxx_x__x__x__xxxx_xx != null || (!___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xxxx_xxxxx___xx___xxxx_ && !force))
			{
				_xxxxxx__x_x_xxx_xx_x_x_();
				top = 0f;
			}
			else
			{
				SKRect bounds = this._xx_x_x__xxx_xxx__xxx__x.__xxx__x_xxx_x__x__x_();
				if (_x____xx___x_xxx_x_x_.ContainsKey(this._x__xxxxx_xxx___xxxx_x_x))
				{
					__xxx__x_xx__x___xx__x scrollState = _x____xx___x_xxx_x_x_[this._x__xxxxx_xxx___xxxx_x_x];
					// With an unchanged width the saved top is reused as it is. Otherwise the top
					// is worked out again from the stored integer. For example, a saved width of
					// 800 against a current 600 with an integer of 12 takes the Top of the view's
					// rectangle for (12, 0).
					if (bounds.Width == scrollState._x__xx_xxx_x_xx_xx__x___)
					{
						top = scrollState._x__xx_x_x__x__x_xx__xx;
					}
					else if (scrollState._xx__x_xx___x__x__xx__ == 0)
					{
						top = 0f;
					}
					else
					{
						SKRect rect = this._x__x___x___xx_xx_xx_._x_x__xx____xxx___x____(new _xx_x________x___xxxxx_x(scrollState._xx__x_xx___x__x__xx__, 0));
						if (rect == SKRect.Empty)
						{
							_xxxxxx__x_x_xxx_xx_x_x_();
							top = 0f;
						}
						else
						{
							top = rect.Top;
						}
					}
					// The saved state is applied to the view only when the text host's check on
					// its two parts returns false. Otherwise the default step runs.
					if (!this.__x__xx_______xx___x_xx.__x___x___xxx__xx____x_(scrollState._x__x__xx_x__x_xx_xx____.____xxx_x___xxx__xx_x_, scrollState._x__x__xx_x__x_xx_xx____._xx_x__x_x_x_xxxxxxxx_x, false, false))
					{
						this._x__x___x___xx_xx_xx_.__x_x__xx_xxx___x__xxxxx(scrollState._x__x__xx_x__x_xx_xx____, false);
					}
					else
					{
						_xxxxxx__x_x_xxx_xx_x_x_();
					}
				}
				else
				{
					_xxxxxx__x_x_xxx_xx_x_x_();
					top = 0f;
				}
			}
			Application.ExecuteOnApplicationThread(delegate
			{
				if (_xx_xxx__x___x_x_____x.___xx_x__xxx___x_xx__x__(this.__xx_x____x_xxxx__xxxxxx))
				{
					this._x__x___x___xx_xx_xx_._x_x_xxxxx_xxx_xxxxxxx_x = true;
					// Scrolls to a rectangle that starts at the top and is as tall as the widget's
					// screen height.
					this._xx_x_x__xxx_xxx__xxx__x._xx_x_x__xx___x____xxxx(new SKRect(0f, top, 1f, top + (float)this.__xx_x____x_xxxx__xxxxxx.ScreenBounds.Height));
				}
			}, true);
		}

		internal void _xxxxxx________x_xxxx_x(int value)
		{
			this._x__x___x___xx_xx_xx_._x__x_xx__xx__xxxx__(value);
		}

		/// <summary>
		/// Hooks a popup onto a button. The popup variable belongs to this closure, so each button
		/// has its own, and a new one opens only when none exists or the existing one reports
		/// false.
		/// </summary>
		public static void ____xxxxx_x_xxxxx____x(_xx_xxxx__xx_x____x__xx button)
		{
			____x__x____x_x__x_x___x popup = null;
			button._xx__xx__xx_xx_x___xx___ += delegate
			{
				if (popup == null || !popup.__x___xx__x_xxxx)
				{
					_xx__x_x__x_xxx_x___xxxx editor = __xxx_x_x_x_xx_xxx____xx(button);
					if (editor != null)
					{
						// The popup works on the editor value shifted by 0.5. For example, 1.5 is
						// shown as 1.0, and choosing 2.0 stores 2.5.
						popup = new ____x__x____x_x__x_x___x(editor, editor._x_xxxxxxxxx__x___xxxxx_ - 0.5, delegate(double value)
						{
							editor._x_xxxxxxxxx__x___xxxxx_ = value + 0.5;
						});
						Point location = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__x_____x_____x_xxxx__(button);
						// Puts the popup just below the button by adding the button's screen
						// height to its position.
						location.Y += (double)((Widget)button).ScreenBounds.Height;
						((WindowFrame)popup).Location = location;
						((WindowFrame)popup).Show();
					}
				}
			};
		}

		/// <summary>
		/// Finds the editor three parent levels above the button. The as cast yields null when that
		/// widget is of another type, and the caller checks for that.
		/// </summary>
		private static _xx__x_x__x_xxx_x___xxxx __xxx_x_x_x_xx_xxx____xx(_xx_xxxx__xx_x____x__xx button)
		{
			return ((Widget)button).Parent.Parent.Parent as _xx__x_x__x_xxx_x___xxxx;
		}
	}
}
