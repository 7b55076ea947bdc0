/*
 * Shows a small inline text editor and reports its trimmed text to a callback when it closes. The
 * constructors store the settings, then build the layout and attach handlers, in that order,
 * because the handlers use the entry that BuildLayout creates. Pressing Return or numpad Enter
 * disposes the editor, and disposing commits unless __x____xxx_x__x_x____ set _cancelled first. A
 * selection requested before the entry has focus is stored and applied again after
 * _xx______xx__x_xx_x__ focuses the entry.
 */
using System;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	// inline edit
	public class _x____x_x__xx_xxx_x_____ : _xxxx_xx__x_xxx___x_xx_x, CancellableDialog
	{
		private readonly string _initialText;

		private readonly Action<string> _onCommit;

		private readonly string _hintText;

		/// <summary>
		/// A value of -1, or any value not above zero, means no length is passed to the entry.
		/// </summary>
		private readonly int _maxLength = -1;

		/// <summary>
		/// A value of -1 in _pendingSelectionStart means no selection is waiting to be applied.
		/// </summary>
		private int _pendingSelectionStart = -1, _pendingSelectionLength = -1;

		private readonly Ixlerio._x__x__xxxxxx_x__xxxx___ _textAlignment;

		private readonly double _fontSize;

		private WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x.__xxx_xxxxxx_x_x_xxxx_ _textEntry;

		private Xwt.HBox _layoutBox;

		/// <summary>
		/// _cancelled stops Dispose from committing, and _committing blocks a second commit that
		/// starts while one is still running.
		/// </summary>
		private bool _cancelled, _committing;

		/// <summary>
		/// This overload uses a fixed alignment value and a font size of 12.
		/// </summary>
		public _x____x_x__xx_xxx_x_____(Xwt.Widget parent, Action<string> onCommit, string initialText = "", string hintText = null, int maxLength = -1) : base(parent)
		{
			_onCommit = onCommit;
			_initialText = initialText;
			_hintText = hintText;
			_maxLength = maxLength;
			_textAlignment = Ixlerio._x__x__xxxxxx_x__xxxx___.__x_xx_x_x_x_x___x_x_;
			_fontSize = 12;
			BuildLayout();
			AttachKeyHandlers();
			AttachResizeHandlers();
		}

		public _x____x_x__xx_xxx_x_____(Xwt.Widget parent, Action<string> onCommit, Ixlerio._x__x__xxxxxx_x__xxxx___ textAlignment, double fontSize, string initialText = "", string hintText = null, int maxLength = -1) : base(parent)
		{
			_onCommit = onCommit;
			_initialText = initialText;
			_hintText = hintText;
			_maxLength = maxLength;
			_textAlignment = textAlignment;
			_fontSize = fontSize;
			BuildLayout();
			AttachKeyHandlers();
			AttachResizeHandlers();
		}

		private void AttachKeyHandlers()
		{
			_textEntry.KeyPressed += (sender, e) =>
			{
				// Closing by key goes through Dispose, so the commit happens in Dispose and not
				// here.
				if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter)
				{
					Dispose();
				}
			};

			// The limit is only passed on when it is positive, so both 0 and -1 leave the entry
			// unlimited.
			if (_maxLength > 0)
			{
				_textEntry.____xx____x___x____x_xx_(_maxLength);
			}
		}

		private void AttachResizeHandlers()
		{
			_textEntry.KeyReleased += (sender, e) => { };

			_textEntry._________xx__xx__x___x__ += (sender, args) =>
			{
				var verticalPadding = 19;
				// The height follows the value the event reports plus fixed padding; for example,
				// 20 gives 19 + 20 = 39.
				Height = verticalPadding + args.__x__x_x_xx________x__x;
			};
		}

		private void Commit()
		{
			if (_committing)
			{
				return;
			}

			_committing = true;
			// Surrounding whitespace is removed, so "  abc " reaches the callback as "abc", and
			// input of only spaces arrives as "".
			_onCommit(_textEntry.____xx_xx_xx_xx_x_xx__.Trim());
			_committing = false;
		}

		public void __x____xxx_x__x_x____()
		{
			_cancelled = true;
		}

		protected override void Dispose(bool disposing)
		{
			// Every dispose that is not cancelled commits, including a dispose that was not
			// started by a key press.
			if (!_cancelled)
			{
				Commit();
			}

			base.Dispose(disposing);
		}

		private void BuildLayout()
		{
			// Long starting text gets a wider editor: 31 characters gives 500, while 30
			// characters, empty text or null gives 320.
			if (_initialText != null && _initialText.Length > 30)
			{
				Width = 500;
			}
			else
			{
				Width = 320;
			}

			Height = 38;
			_layoutBox = new Xwt.HBox();
			Content = _layoutBox;

			// The gap between packed widgets depends on the platform, 6 on Windows and 3
			// elsewhere.
			if (global::WelreLio.Common.RuntimeOptions.IsWindows)
			{
				_layoutBox.Spacing = 6;
			}
			else
			{
				_layoutBox.Spacing = 3;
			}

			_textEntry = new WelreLio.
				_xxx__xxxxxx___xx____xx.
				_xx___x__xx_xxxxx_x__x_x.
				__xxx_xxxxxx_x_x_xxxx_(
					Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x__x_xx_xxxxxx___x_.
					InlineText, true, false, true);

			if (!string.IsNullOrEmpty(_initialText))
			{
				_textEntry.____xx_xx_xx_xx_x_xx__ = _initialText;
			}

			if (!string.IsNullOrEmpty(_hintText))
			{
				_textEntry.__x_x__x__xxxxx_x_x_x_x_ = _hintText;
			}

			_textEntry.MarginLeft = 8;
			_textEntry.MarginRight = 8;
			// The text alignment here uses the value given to the constructor.
			_textEntry._x_xx__xxx_xx_x_x___x__._x__xx_x__x_xx_x____xx = _textAlignment;
			_textEntry.Font = _textEntry.Font.WithSize(_fontSize);
			var vBox = new Xwt.VBox();
			vBox.VerticalPlacement = Xwt.WidgetPlacement.Center;
			_layoutBox.PackStart(vBox, true);
			vBox.PackStart(_textEntry, true);
			Shown += OnShown;
		}

		public void _xx__xx__xx_x___x_x(int selectionStart, int selectionLength)
		{
			// With focus, the requested offsets are applied at once, starting from the position
			// that the first call returns.
			if (_textEntry.HasFocus)
			{
				_textEntry._xxx__x___x___x___x___x.___x_x_x_x_x_xxx__xxx_xx._xx_x_xxx__x_x_x_xx____(
					_textEntry._xxx__x___x___x___x___x.___x_x_x_x_x_xxx__xxx_xx._x___x_xxx_x__x_x____x__, true,
					out var start,
					out _);

				start = Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_._xxx___x_____x___xx__xxx(
					start,
					selectionStart);

				var end = Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_._xxx___x_____x___xx__xxx(
					start,
					selectionLength);

				_textEntry._xxx__x___x___x___x___x._x_xxx__xxx__xx__xxxx_x(
					start,
					end,
					false);
			}
			else
			{
				// Without focus, the request is stored and applied again after
				// _xx______xx__x_xx_x__ sets focus.
				_pendingSelectionStart = selectionStart;
				_pendingSelectionLength = selectionLength;
			}
		}

		private void OnShown(object sender, EventArgs e)
		{
			__x__x_xx__x_x_xx___x_x.Platform._xxxx_______xxxxxx____x_(Content, true);
		}

		protected override void _xx______xx__x_xx_x__()
		{
			_textEntry.SetFocus();

			// The stored selection is applied through a callback with a delay of 0 rather than
			// right after SetFocus.
			if (_pendingSelectionStart != -1)
			{
				_x____xxx_x_x_xxxxxx__.__x_xx__x_xx_x_____xxxx(
					0,
					() =>
					{
						_xx__xx__xx_x___x_x(_pendingSelectionStart, _pendingSelectionLength);

						return false;
					});
			}
		}
	}
}
