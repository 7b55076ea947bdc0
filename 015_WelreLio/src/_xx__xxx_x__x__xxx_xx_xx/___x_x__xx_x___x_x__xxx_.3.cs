/*
 * Part of a notes editor widget that puts generated text at the caret through an inner editor
 * object, and passes clipboard, search, spell-check, colour and font requests on to inner objects.
 * Most insert commands first read the position object's line component and return early when a
 * check on that line is true. A text-change handler looks for a pattern around a fresh line break
 * and removes it in a callback; when it does not act, it re-raises the event and sends a
 * notification. __x_x_x_xx_x__xxxxx_xxxx runs a fixed sequence of write-back steps, and Dispose
 * calls it before tearing down. ____xxxxx___x__xx___xxx_ picks one of two write targets from a
 * Guid and a private reference.
 */
using System;
using Ixlerio.__x_xxxxx___xxxxxxxx_x__;
using System.Text;
using Xwt;
using Ixlerio._x_xxx__xxx___x_x;
using Ixlerio;
using Xwt.Drawing;
using Ixlerio.__x_xx_xx_xxx__x_x_x_x_;
using Ixlerio.______x_xxx__xx_x______;
using static Ixlerio.__x_xx_xx_xxx__x_x_x_x_.__x_xx___x_x_xxx____ ;
using Ixlerio._x_xxx____x_x_x__;
using System.Linq;
using WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x_x__xx___xxxx_x_x_x;
using WelreLio._____xx____xx_x___x__xx___;
using Ixlerio.____x___xx_x_x_x__x;
using WelreLio.__x__x__xx_x_x_x_x_x___;
using WelreLio;
using static WelreLio._______x____xx__x__xx_x_x_x.__x_x_x_x__x_xx_xx_xxx_x;
using static WelreLio._xx__xxx_x__x__xxx_xx_xx._xx_xxx__xx___xxx_xx_x.____xx__x__x__xx__xxx_x__;
using static WelreLio._xx__xxx_x__x__xxx_xx_xx._xx_xx_x____x___x___x_x.___xxx_xxx___xx__x_x_x__;
using WelreLio._xx__xxx_x__x__xxx_xx_xx._xx_xxx__xx___xxx_xx_x.__xxx_xxxxx__x__x___xx__;
using WelreLio._xx__xxx_x__x__xxx_xx_xx._x_xx_x___x_xx______xx;
using static WelreLio.__xx__xxxxxxx_xx_x_x______._x___x_____x__x_xxx_x_____;
using WelreLio.__xx__x___x_xxxx____x_x._xx__x_____x__xx__x_xx_x;
using WelreLio.__x___x_x__xxx_x_x_.___xx__xx___xx___xx_____;
using WelreLio.__x___x_x__xxx_x_x_.___x____x_x_xxxx_xxx;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
	public partial class ___x_x__xx_x___x_x__xxx_ : VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Takes the current local time as text, using a format string looked up for a settings key
		/// when a flag is on and the lookup method accepts that key, and otherwise the helper with
		/// five fixed booleans. It then inserts at the caret, or, when the mode flag on the inner
		/// editor is set, replaces the span between the caret position and the position object's
		/// second position with that text. The inserted flag is not used afterwards.
		/// </summary>
		public void ____xx_xx__xx_xx_x__xxx_()
		{
			var now = DateTime.Now;
			string dateText;
			if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_xxx_xx_xxx__x_x_x_x && __xxxx_x__xx_x_xx_x_x___._x_xx_____x_xx_x__xxx_x.__x_xxxx___x__xxxx_x___x(__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x____xx__x_x_xxx_xxxx))
				dateText = now.ToString(__xxxx_x__xx_x_xx_x_x___._x_xx_____x_xx_x__xxx_x._x_x_xx__xxxx_x__xxx__xx(__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x____xx__x_x_xxx_xxxx));
			else
				dateText = _x_xxxx____xxx_x__x_x__x.__x___xx_x_x__xxx_x____(now, false, true, true, true, false);
			bool inserted;
			if (!_x____xx_xxx__x_x_____._xx_xx_x_x___xx_x_______)
				_x____xx_xxx__x_x_____.____xx_x__xxxx_xx_xx_xx(dateText, out inserted);
			else
				_x____xx_xxx__x_x_____._x__xx_x__xx__xx____xxxx(dateText, _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_, out inserted, false);
		}

		/// <summary>
		/// Builds one header piece, then rowCount lines, each made of columnCount copies of the
		/// same piece and a line terminator. For columnCount 3 and rowCount 2 the text is the
		/// header, then three pieces and a terminator, then three pieces and a terminator. A zero
		/// count for either gives a header alone or header plus bare terminators.
		/// </summary>
		public void ___x__x_xx_xx__x_xx_x_x(int columnCount, int rowCount)
		{
			// Both checks get the caret's line component. If either returns true, nothing is
			// inserted.
			if ((__xx_xx_xx_xxxx_x_xxx._______xxxxxx__xxxxxxxx_(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_))
			 || (__xx_xx_xx_xxxx_x_xxx.________x__xx___xxxxx___(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_)))
				return;
			string tableText;
			var builder = new StringBuilder();
			builder.Append(___xx_x___xxxxx___x_x_("ý", "E¶É2»S¹F{\u0017þM%"));

			for (int row = 0; row < rowCount; row++)
			{
				for (int column = 0; column < columnCount; column++)
					builder.Append(___xx_x___xxxxx___x_x_("þ", ""));
				builder.Append(___xx_x___xxxxx___x_x_("\u0016{", "lç\u0095\u0080j`îß«záÁ"));
			}

			tableText = builder.ToString();
			// The position is captured before the insert, because inserting moves the caret. The
			// new position is built from the line where insertion started.
			var location = _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__;
			_x____xx_xxx__x_x_____.____xx_x__xxxx_xx_xx_xx(tableText, out _);
			location = new _x__xxx_xxx_xx____xx___(location._xxx_x__x_xx_xx_x_x_x_ + 1, 1);
			_x____xx_xxx__x_x_____._x__xxxxx_xxxx__x_xxx(location, false, false);
		}

		public void _xxx___xx__xxxxx___x__xx()
		{
			if (__xx_xx_xx_xxxx_x_xxx._______xxxxxx__xxxxxxxx_(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_))
				return;
			// Looks up a service by type and hands it a callback. Each value the callback receives
			// goes straight to the editor method, with false as the second argument.
			_xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<_x_x_____x__________x_x_.___xx_xx_x_xxxxxxx_x____>()._xxx_xx___xxx_xx_x_xx_x_(fileNameAndLine =>
			{
				_x____xx_xxx__x_x_____._xx_x_xx___xxxx___xxxxx(fileNameAndLine, false);
			});
		}

		public void _x_x__x__x___x_x_xxx____()
		{
			// Uses the same two guards as the grid insert.
			if (__xx_xx_xx_xxxx_x_xxx._______xxxxxx__xxxxxxxx_(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_)
			 || (__xx_xx_xx_xxxx_x_xxx.________x__xx___xxxxx___(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_)))
				return;
			string lineText = _x_x___xxx_xx_xxx_xx____._xx__x_x________xxxx_x_x + ___xx_x___xxxxx___x_x_("\u008E", "\u0012q¢^\u008A¼&Ç");
			// The offset component of the caret is greater than zero only when the caret is not at
			// the start of its line. In that case an extra piece is put in front of the inserted
			// text.
			if (_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__.__xxxx__xx___x___xx____ > 0)
				lineText = ___xx_x___xxxxx___x_x_("P", "^LYVûBB") + lineText;
			bool _ = default;
			_x____xx_xxx__x_x_____.____xx_x__xxxx_xx_xx_xx(lineText, out _);
		}

		public void _____xxxx__x_xx__xxxx_xx()
		{
			// This insert checks only the first of the two guards used by the commands above.
			if (__xx_xx_xx_xxxx_x_xxx._______xxxxxx__xxxxxxxx_(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_))
				return;
			var cellText = ___xx_x___xxxxx___x_x_("¨·", "") + _x_x___xxx_xx_xxx_xx____.___x_xxxx_x_____xxxxx__ + ___xx_x___xxxxx___x_x_("\u001C\u001B", "`Ðç\u001F\u0003my");
			bool _ = default;
			_x____xx_xxx__x_x_____.____xx_x__xxxx_xx_xx_xx(cellText, out _);
		}

		public void ___x__x_xx__xxx_____x__()
		{
			__x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x_x__xx_xxx_xx_x_xx_();
		}

		public void __x_xxxxxxxxxxxx_x__xxx()
		{
			// Does nothing unless the flag on the inner object is set.
			if (!__x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.____x___x___x_x___xx___)
				return;
			// The call with two false arguments runs only while the position object's flag is off.
			// The text read next goes through _____x_xx___x__xx_x___, which itself returns an
			// empty string while that flag stays off.
			if (!_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.______x__xx_xx__x____xx)
				_x____xx_xxx__x_x_____.__x_xx_x____xxxxxxx_xxx_(false, false);
			string selectedText = _____x_xx___x__xx_x___();
			__x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.____x_xx_xxxx_xx_xx_x__(selectedText);
		}

		/// <summary>
		/// Returns the text between the position object's two positions. Callers get an empty
		/// string instead of null, both when the flag is off and when the fetch method returns
		/// null.
		/// </summary>
		string _____x_xx___x__xx_x___()
		{
			if (!_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.______x__xx_xx__x____xx)
				return "";
			var selectedText = __xx_xx_xx_xxxx_x_xxx.__x_x_x__xxxx_x___xx_x_(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_, false);
			if (selectedText == null)
				return "";
			return selectedText;
		}

		public void ___xxxx___x___x_xxxx___x()
		{
			// Copies one setting to up to two targets. The first target is written only if it
			// exists. The second is written only while __xx_xxx_x_x____xxx, read from the inner
			// control, is true.
			if (__x_xxx_x_xxxx__x_._x_xx_x__xx__xx_xxx__xx != null)
				__x_xxx_x_xxxx__x_._x_xx_x__xx__xx_xxx__xx.___x______xxxx_xx_xxx_ = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_xx_____x_x_xxx_xx_x;
			if (__xx_xxx_x_x____xxx)
				_x____xx_xxx__x_x_____.______xxx_xx__xx_xx_x_x = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_xx_____x_x_xxx_xx_x;
		}
		public void SetFocus()
		{
			__xxx_xx_xx___xxx_x___.__x_x__xxx__x_xxx_x_xx_x();
		}

		public bool Sensitive
		{
			get
			{
				// The getter reads the flag from the text object.
				return __xx_xx_xx_xxxx_x_xxx._xx_x_x_x_x_____x___x_xx;
			}
			set
			{
				__xx_xx_xx_xxxx_x_xxx._xx_x_x_x_x_____x___x_xx = true;
			}
		}

		/// <summary>
		/// Pastes as plain text only when the setting is on and the clipboard holds neither an
		/// image nor a URI; otherwise the paste is not plain. It always returns true.
		/// </summary>
		public bool _x_x_x_x_xx___xxxxx____x()
		{
			bool plainText = false;
			if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x__xxx__x__x_x_x___x_)
				if (!Clipboard.ContainsData(TransferDataType.Image))
					if (!Clipboard.ContainsData(TransferDataType.Uri))
						plainText = true;
			__xxx_xx_xx___xxx_x___.___xx__x___xxxxx__xxxx(plainText, __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_x_xx_x___xx____xx_);
			return true;
		}

		/// <summary>
		/// The opposite selection: plain text whenever the same setting is off, whatever the
		/// clipboard holds. It always returns true.
		/// </summary>
		public bool __x___xx_xx_xx__x_x_xx__()
		{
			bool plainText = false;
			if (!__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x__xxx__x__x_x_x___x_)
				plainText = true;
			__xxx_xx_xx___xxx_x___.___xx__x___xxxxx__xxxx(plainText, __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_x_xx_x___xx____xx_);
			return true;
		}

		public bool __xx_x__xxxxxxxxx__x_()
		{
			// A non-empty string field routes the request to a service as a message; otherwise the
			// inner control handles it with no argument. The next method follows the same pattern,
			// passing Keep to the inner control.
			if (!string.IsNullOrEmpty(_xxxx__x__xxxx_x_____x_))
				_xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<_x_x_____x__________x_x_.__x_x_________xxx_xxxxx>().____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.__xxx__xx_xxx__x__x_x_xx));
			else
				__xxx_xx_xx___xxx_x___._x_xxxx_x_x_xx___x__x_xx();
			return true;
		}

		public bool _xx___xxx___x__xxxxx__x_()
		{
			if (!string.IsNullOrEmpty(_xxxx__x__xxxx_x_____x_))
				_xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<_x_x_____x__________x_x_._x_x_xx_x_x_xx_xxx____x>().____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.__xxx__xx_xxx__x__x_x_xx));
			else
				__xxx_xx_xx___xxx_x___._x_x__x__x__x_x_x__xx_x(__x_x_xx_xxx_xxx_xx_.Keep);
			return true;
		}

		internal void ___x_x_xxxxxx_x_x_x__x()
		{
			// Pluralize is requested only when the text object's flag allows it. The ReplaceOnly
			// variant below checks the same-named flag on a different object.
			if (!__xx_xx_xx_xxxx_x_xxx._x_____xx_x__xx____x_xxx)
				return;
			__xxx_xx_xx___xxx_x___._x_x__x__x__x_x_x__xx_x(__x_x_xx_xxx_xxx_xx_.Pluralize);
		}

		internal void _x__xx__x__xxxxx_xx_x_xx()
		{
			if (!_x____xx_xxx__x_x_____._x___xxxxxx_xx_xxx_x_x._x_____xx_x__xx____x_xxx)
				return;
			__xxx_xx_xx___xxx_x___._x_x__x__x__x_x_x__xx_x(__x_x_xx_xxx_xxx_xx_.ReplaceOnly);
		}

		internal void __xx__x__x_xx____x__x__x()
		{
			__xxx_xx_xx___xxx_x___._x_x__x__x__x_x_x__xx_x(__x_x_xx_xxx_xxx_xx_.Delete);
		}

		internal void __x_x_x__xxxxxx_xxx_xxxx()
		{
			__xxx_xx_xx___xxx_x___._x_x__x__x__x_x_x__xx_x(__x_x_xx_xxx_xxx_xx_.ReplaceAll);
		}

		public bool __x__x______xxxx_x__xxxx
		{
			get
			{
				return __xx_xx_xx_xxxx_x_xxx._xxxx_x_xx_xx_x___x_____;
			}
		}

		public bool _xxx_xxx__x_xx__xxxxxx
		{
			get
			{
				return __xx_xx_xx_xxxx_x_xxx.__xx__xx__xxxx__x__x___;
			}
		}

		public void ___xx_xxxx__x_x_x__xx_xx()
		{
			_x____xx_xxx__x_x_____._x__xx__xxxx_x___xx_____();
		}

		public void __x_xx_xx___x_xx_xx__xx_()
		{
			_x____xx_xxx__x_x_____._x_xx__xxx_xxxxx_x_x____();
		}

		public bool ___xx___x_xx_x_xxxxxxx()
		{
			// Calls the same editor method with two named values in turn, the second time with its
			// first flag true, before the spell-check object is built.
			_x____xx_xxx__x_x_____._x__xxxxx_xxxx__x_xxx(_xx__x__xx______xx.NotesEditorLibSelect, false, false);
			_x____xx_xxx__x_x_____._x__xxxxx_xxxx__x_xxx(_xx__x__xx______xx.NotesEditorLibCommit, true, false);

			// The spell-check object is given the position object, runs its own method, and is
			// then wrapped and passed to the editor. The method always returns true.
			var spellCheck = new _xx_xxxx__xx___x____xx_();
			spellCheck._xx__xx__xxx_x_xxxx__xxx(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_);
			spellCheck._x_xx_xxxx___x_x___x__xx();
			_x____xx_xxx__x_x_____._xx_xxx__x___xx__xx__xxx(new _x_x___x_x____x_xxxxx_x(spellCheck), false);
			return true;
		}

		public void _x_x_x____xx_x_x__x_xx_x(bool state)
		{
			__x_xxx_x_xxxx__x_._x_x_x_xx_x__xx___x__xx_(state);
		}

		public Color TextColor
		{
			get
			{
				// Colours pass through a pair of conversion helpers in both directions, so the
				// getter and setter use the same stored form.
				return ____x_xxxx_x____xx_x.__xxxx__xxx__x_x___x_xxx(_x____xx_xxx__x_x_____.___x_x_x_x_xx_x__xx_x_._xx_x_x_x_xxx__xx_xxxxxx);
			}
			set
			{
				_x____xx_xxx__x_x_____.___x_x_x_x_xx_x__xx_x_._xx_x_x_x_xxx__xx_xxxxxx = ____x_xxxx_x____xx_x.__x_x______x___xxx_xx_x(value);
			}
		}

		public Color BackgroundColor
		{
			get
			{
				return ____x_xxxx_x____xx_x.__xxxx__xxx__x_x___x_xxx(_x____xx_xxx__x_x_____.___x_x_x_x_xx_x__xx_x_._x__x___xxx_xx___x__x_x_);
			}
			set
			{
				_x____xx_xxx__x_x_____.___x_x_x_x_xx_x__xx_x_._x__x___xxx_xx___x__x_x_ = ____x_xxxx_x____xx_x.__x_x______x___xxx_xx_x(value);
			}
		}

		public Font Font
		{
			get
			{
				return Font.FromName(_x____xx_xxx__x_x_____.____x_xxxxx__xx__xx_x_x_).WithSize(_x____xx_xxx__x_x_____.____xxxx_x_x___xxx__x_x);
			}
			set
			{
				_x____xx_xxx__x_x_____.____x_xxxxx__xx__xx_x_x_ = value.Family;
				// The size is narrowed to float when stored, so any precision a float cannot hold
				// is lost when the getter rebuilds the font.
				_x____xx_xxx__x_x_____.____xxxx_x_x___xxx__x_x = (float)value.Size;
			}
		}

		private void __x__x_xx___x____xxxx_x(object sender, _xxx_x_x_xx__xxxxxxxx_x args)
		{
			// A line break is two characters when the mode flag is set and one character
			// otherwise.
			var lineBreakLength = _x____xx_xxx__x_x_____._xx_xx_x_x___xx_x_______ ? 2 : 1;
			// Acts only when the event's count equals one line break and the offset is at least
			// one break length, which keeps the Substring start below from going negative. It also
			// requires the line component's lookup to equal a stored field.
			if (args.____xxxx____x__xx__xx_x == lineBreakLength
			 && args._xx_x_xxxxx__xxx___x__x.__xxxx__xx___x___xx____ > (lineBreakLength - 1)
			 && __xx_xx_xx_xxxx_x_xxx._x_x__xx__x__x__xxxxx__x(args._xx_x_xxxxx__xxx___x__x._xxx_x__x_xx_xx_x_x_x_) == ___xx__xxx__xx_x____xxx)
			{
				string lineText = __xx_xx_xx_xxxx_x_xxx.__x___x_x___xx_x_x_x_xxx(args._xx_x_xxxxx__xxx___x__x._xxx_x__x_xx_xx_x_x_x_);
				try
				{
					// Takes one break length of text before the offset and one after it. With a
					// break length of 1 and offset 5, this is Substring(4, 2). If the line is too
					// short, Substring throws, the warning is logged, and the event is still
					// forwarded below.
					var surroundingText = lineText.Substring(args._xx_x_xxxxx__xxx___x__x.__xxxx__xx___x___xx____ - lineBreakLength, lineBreakLength * 2);
					if (!_x____xx_xxx__x_x_____._xx_xx_x_x___xx_x_______ && surroundingText == ___xx_x___xxxxx___x_x_("!Ú", "")
					 || _x____xx_xxx__x_x_____._xx_xx_x_x___xx_x_______ && surroundingText == ___xx_x___xxxxx___x_x_("«¥ZV", "6å¹\"Ùí@"))
						_x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(50, () =>
						{
							var start = _x__xxx_xxx_xx____xx___.__xx__xx_x__x__x_____xx(args._xx_x_xxxxx__xxx___x__x, -lineBreakLength);
							var end = _x__xxx_xxx_xx____xx___.__xx__xx_x__x__x_____xx(args._xx_x_xxxxx__xxx___x__x, lineBreakLength);
							bool _; _x____xx_xxx__x_x_____._x__xx_x__xx__xx____xxxx("", start, end, out _, false);
							_x____xx_xxx__x_x_____._x_xxx_xxxx_xxx_x_____x_(start, start, false);
							_xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<_x_x_____x__________x_x_._xxx__xx_xx_x_xx_xx__x_x>().____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.__xxx__xx_xxx__x__x_x_xx));
							return false;
						});
					// This return runs whenever Substring succeeds, whether or not the pattern
					// matched. So once the outer condition holds, the event is neither forwarded
					// nor notified.
					return;
				}
				catch (Exception ex)
				{
					_xx__x_xx_______x___xx_.Warn(__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___xx_x___xxxxx___x_x_("`TP_1<&93D\u001C\u001A\u0010ìâ®ùóÌÁØÖØæ«»©Â\u009D\u0089\u0087\u009Bb-`~Z]\n\u0017", "³_¨i\u001AL«`") + ex.Message));
				}
			}
			_______xx__x__xxx?.Invoke(this, args);
			_xxxx_xxxx__xxx_xxxx__._x__x_xxx_x_xxx_xx__x_x(_x_x_x__x_xxxxx______x_.___x__x______x_____xx___._x___x__x___xx__x____x_);
		}

		protected override void Dispose(bool disposing)
		{
			// The write-back runs first, while the inner objects are still attached.
			__x_x_x_xx_x__xxxxx_xxxx();

			// This flag is set only where the handler is subscribed, so the removal matches an
			// earlier addition.
			if (_xxx_x_____xx__x__x_x_x_)
				_x_x_x__x_xxxxx______x_.__xx_xxxx_xx___x_x_x_xx._xxx_x_x__xxx_xx_x__xxx_ -= new EventHandler(_x___x_xx___x__xx___x_xx);

			base.Dispose(disposing);
			// Detaches the text-change handler so it no longer runs after disposal.
			__xx_xx_xx_xxxx_x_xxx._x_x____x__x___x______xx -= new EventHandler<_xxx_x_x_xx__xxxxxxxx_x>(__x__x_xx___x____xxxx_x);

			__xxx_xx_xx___xxx_x___?.__x__xx___xxx__x_xx_x__x();
		}

		public bool __xx_xxx_x_x____xxx
		{
			get { return __xxx_xx_xx___xxx_x___._x__x_x_x_xxx_x__x__x__x; }
		}

		public bool HasFocus
		{
			get
			{
				return __xxx_xx_xx___xxx_x___._____x__xx_x_x___x____xx;
			}
		}

		public bool __xx__x_xxxx__xx__x_xxx_
		{
			get
			{
				int contentKind = __xx_xx_xx_xxxx_x_xxx.__xx__x__x_xxx_xxx_x___x;
				if (contentKind == 0)
					return true;
				if (contentKind > 1)
					return false;
				return __xx_xx_xx_xxxx_x_xxx.__x___x_x___xx_x_x_x_xxx(0).Length == 0;
			}
		}

		public Guid ___xx__xxx__xx_x____xxx
		{
			get
			{
				return __x__x_x_x____x_xxx__xxx._x_xx___xxx__x_xxxxxxxx_;
			}
		}

		public Guid _xxxx___xx___x_____x_x_x
		{
			get
			{
				return __x__x_x_x____x_xxx__xxx.___x_x_x_x_xxxx__xx__x;
			}
		}

		public Guid __x_x_xx____xxx_x__
		{
			get
			{
				return __x__x_x_x____x_xxx__xxx._____xxx___x_xxx_xx__x__;
			}
		}

		public Guid _x_____x_xx_x____x___x_x
		{
			get
			{
				return __x__x_x_x____x_xxx__xxx._x______xx_x_x______x_;
			}
		}

		public Guid ____x_xxxxx_x_x__xx____x
		{
			get
			{
				return __x__x_x_x____x_xxx__xxx._x__xx__xxxx_x_x_xxxx__;
			}
		}

		public Guid __x_x_x___x__x_xx__x_x
		{
			get
			{
				return __x__x_x_x____x_xxx__xxx._xx__x__x__x__x__xx_;
			}
		}

		public Guid __x_xxxxx__xxxxx_xxx_
		{
			get
			{
				return __x__x_x_x____x_xxx__xxx._xxx___xxxx_x_x__x__xxxx;
			}
		}

		public Guid ___x_x____x___xxxxxx__x
		{
			get
			{
				return __x__x_x_x____x_xxx__xxx.__x_xxxxxxxx_xx_xxxxxxxx;
			}
		}

		public Guid _xxxx_x_x_xxx_xx__x__
		{
			get
			{
				return __xx_x__xxxx__xxxxxxx__x;
			}
			// Stores and mirrors the value to the other object only when it changes, so setting
			// the same Guid twice writes nothing.
			private set
			{
				if (value != __xx_x__xxxx__xxxxxxx__x)
				{
					__xx_x__xxxx__xxxxxxx__x = value;
					______xxxx__x___xx___x__._xxx_x___xxxx__xxxxx_x_ = __xx_x__xxxx__xxxxxxx__x;
				}
			}
		}

		public bool __xxx___xxx___xx___xx
		{
			get;
			private set;
		}

		public ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__ __xx___xx___x_x___x_x_x
		{
			get;
			private set;
		}

		public bool __x__x__xxx__xxxxx__x__
		{
			get
			{
				// True only when a non-empty Guid is set and no private reference is held. This
				// picks the first write target in ____xxxxx___x__xx___xxx_.
				return _xxxx_x_x_xxx_xx__x__ != Guid.Empty
					&& __xx__x__xxx_x__xxxx_xx == null;
			}
		}

		public Guid? __xxx_xxxx____xx__x_xxxx
		{
			get
			{
				return __xx__x__xxx_x__xxxx_xx?._xx_xx___x_xx___xx___x_x;
			}
		}

		private __xx_x___x_x__xx__x__ __xx__x__xxx_x__xxxx_xx
		{
			get
			{
				return _x_xx_x_xx_x_xxx___x__xx;
			}
			set
			{
				// The flag on the other object changes only when null-ness flips, and it becomes
				// true exactly when the new value is null. Going from null to an object sets
				// false; swapping one object for another leaves it as it is.
				if ((_x_xx_x_xx_x_xxx___x__xx == null && value != null)
					|| (_x_xx_x_xx_x_xxx___x__xx != null && value == null))
					__x_xxx_x_xxxx__x_._xx_x__xxx_xx_xx_x__ = (value == null);
				_x_xx_x_xx_x_xxx___x__xx = value;
			}
		}

		void _xxxx_x_x_x_____xx___x__()
		{
			// Subscribes at most once and only while the source object exists. The handler is then
			// called at once with null and EventArgs.Empty so it starts from the current state.
			if (!_xxx_x_____xx__x__x_x_x_
			 && _x_x_x__x_xxxxx______x_.__xx_xxxx_xx___x_x_x_xx != null)
			{
				_xxx_x_____xx__x__x_x_x_ = true;
				_x_x_x__x_xxxxx______x_.__xx_xxxx_xx___x_x_x_xx._xxx_x_x__xxx_xx_x__xxx_ += new EventHandler(_x___x_xx___x__xx___x_xx);
				_x___x_xx___x__xx___x_xx(null, EventArgs.Empty);
			}
			// Copies the setting on every call, even when the subscription already exists.
			______xxxx__x___xx___x__.__xx____xx_x____xx_xx_x_ = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_xx__xx_x_xx_xxx_x;
		}

		internal void __x_x_x_xx_x__xxxxx_xxxx(bool skipOrganizerUpdate = false)
		{
			// When the flag is off, only a warning is logged and none of the steps run.
			if (__xxx__x_x_x___xxx__x_x_)
			{
				// Callers pass true to skip this first step; Dispose uses the default false, so it
				// runs.
				if (!skipOrganizerUpdate)
                    _x____xx_xxx__x_x_____._x_xx___x_xxxxxx_x______();
                ___xx_xxx_x____x__x_xxx_();
				____xxxxx___x__xx___xxx_();
				_x__xx_x_xx_xx___xxxxx();
				_x__x_x__x_x_xx_xxxxx__x();
				__x__x_x_x____x_xxx__xxx._____x_x___xx__xx__x__x_();
			}
			else
				_xx__x_xx_______x___xx_.Warn(__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___xx_x___xxxxx___x_x_("\u007FWKf>5-\u000B\u0007\u0017W\u0010êøöé\u0081ÛÆØÞ¡ë¦±\u0085\u009EÎ\u0091\u0095`+|vT\u0007H\\R*99x3\t\u000C\u0010\u0012ìî¾", "9]°éNØ¡-+ý")));
		}
		
		void ____xxxxx___x__xx___xxx_()
		{
			// The text is read before the second call on the same field runs.
			if (__xx_xx_xx_xxxx_x_xxx._xx___x_xxx_xx_x_____x__(___xx__xxx__xx_x____xxx))
			{
				string noteText = __xx_xx_xx_xxxx_x_xxx._x_xx__xxxxxxx__xx____x(___xx__xxx__xx_x____xxx);
				__xx_xx_xx_xxxx_x_xxx._xx____xx___x_xxx__xx(___xx__xxx__xx_x____xxx);

				// The flag is true only while the write runs, and finally clears it even if the
				// write throws.
				if (__x__x__xxx__xxxxx__x__)
				{
					__xxx___xxx___xx___xx = true;
					try
					{
						_x_x_x__x_xxxxx______x_.__xx_x___x_____x___x__x_(_xxxx_x_x_xxx_xx__x__, __xx___xx___x_x___x_x_x, noteText, false, ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__xx__xx_x_x_xxxx__x_x_._______x____xx__x__xx_x_x_x);
					}
					finally
					{
						__xxx___xxx___xx___xx = false;
					}
				}
				else
					if (__xx__x__xxx_x__xxxx_xx != null)
						_xx__x_x_x__x__xxx_xxxx(__xx__x__xxx_x__xxxx_xx.___x__x_________x___x_x_, noteText);
				else
					throw new Exception(___xx_x___xxxxx___x_x_("aFBM9g*:?\u0016\u0007\u0014\u0016\u000B¦þüô×ÅÔ\u0097Ð\u00A0º¶¨Á\u008A\u008AÖ\u0099l~gc", "åþ\u0015*àFd"));
			}
		}
	}
}
