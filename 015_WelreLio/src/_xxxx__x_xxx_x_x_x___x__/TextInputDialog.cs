/*
 * Asks for one line of text and passes the trimmed text to a callback when the dialog is disposed,
 * unless it was cancelled first. Pressing Return or keypad Enter disposes the dialog, so Enter and
 * closing both reach ProcessResult through Dispose. A selection requested before the entry has
 * focus is stored and applied after focus is set.
 */
using System;
using Xwt;
using _x_xx__xx__x_xxx___x_xx_;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public class TextInputDialog : __xx__xx_xxx_xx__xx___xx, CancellableDialog
	{
		TextEntry _textEntry;
		string _initialText;
		Action<string> _onDone;
		string _placeholderText;
		Boolean _cancelled;

		/// <summary>
		/// Guards ProcessResult so that a nested call made while the callback is still running does
		/// nothing.
		/// </summary>
		Boolean _processing;

		int _maxLength = -1;
		int _selectionStart = -1;
		/// <summary>
		/// A value of -1 means no pending selection; otherwise the range waits here until the entry
		/// gets focus.
		/// </summary>
		int _selectionLength = -1;	//Start and Length selection


		public TextInputDialog (Xwt.Widget parent, Action<string> onDone, String initialText = "",  String placeholderText = null, int maxLength = -1)
			:base (parent)
		{

			_onDone = onDone;
			_initialText = initialText;
			_placeholderText = placeholderText;
			_maxLength = maxLength;

			BuildContent();
			AttachEvents();
		}

		void AttachEvents()
		{
			_textEntry.KeyPressed += (sender, e) => {
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
					(this as IDisposable).Dispose();
				}
			};

			// A limit of zero or below leaves the length unrestricted.
			if (_maxLength > 0)
			{
				_xx_x_x______x____xx__.__xx_xx___xxxx___xxx___(_textEntry, _maxLength);
			}
		}

		void ProcessResult()
		{
			if (_processing)
			{
				return;
			}
			_processing = true;
			_onDone(_textEntry.Text.Trim());
			_processing = false;
		}

		public void _xx_xxxxxxxxx_xxx___xxx_(){
			_cancelled = true;
		}

		protected override void Dispose(bool disposing)
		{
			// Once the cancel method has set the flag, the dialog closes without calling the
			// callback.
			if (!_cancelled)
			{
				ProcessResult();
			}
			base.Dispose(disposing);
		}

		void BuildContent()
		{
			// Initial text longer than 30 characters gets the wider layout: 31 characters gives
			// 500, while null or 30 characters gives 320.
			if (_initialText != null && _initialText.Length > 30) {
				Width = 500;
			}
			else {
				Width = 320;
			}
			Height = 38;

			var box = new HBox();
			Content = box;

			if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
			{
				box.Spacing = 6;
			}
			else
			{
				box.Spacing = 3;
			}

			_textEntry = new __x_xxx__x__x_x__xxxxx_x();
			if (!string.IsNullOrEmpty(_initialText))
			{
				_textEntry.Text = _initialText;
			}
			if (!string.IsNullOrEmpty(_placeholderText))
			{
				_textEntry.PlaceholderText = _placeholderText;
			}
			_textEntry.MarginLeft = 8;
			_textEntry.MarginRight = 8;

			var entryBox = new VBox();
			entryBox.VerticalPlacement = WidgetPlacement.Center;
			box.PackStart(entryBox, true);
			entryBox.PackStart(_textEntry, true);

			Shown += OnShown;
		}

		public void SetSelection(int start, int length)
		{
			// A focused entry takes the selection at once; otherwise it is kept for the focus
			// step.
			if (_textEntry.HasFocus)
			{
				_textEntry.SelectionStart = start;
				_textEntry.SelectionLength = length;
				return;
			}
			_selectionStart = start;
			_selectionLength = length;
		}

		void OnShown(object sender, EventArgs e)
		{
			_x_xx__xx__x_xxx___x_xx_.Platform.____x_xxxxx_xxx_xxxxxx_x(Content, true);
		}

		protected override void _xxx_x_xx_x_xxxxxx___()
		{
			_textEntry.SetFocus();
			if (_selectionStart != -1)
			{
				// The stored selection is applied through a zero-length timeout rather than
				// directly after SetFocus.
				_xx_x_x______x____xx__.TimeoutInvoke(0, () => {
					_textEntry.SelectionStart = _selectionStart;
					_textEntry.SelectionLength = _selectionLength;
					return false;
				});
			}
		}
	}
}
