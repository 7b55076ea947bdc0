/*
 * Wraps caller-supplied content in a dialog window and, when a primary button or any entries in
 * _buttons are set, adds a button bar beneath it. RunModal and ShowNonModal share one preparation
 * path: BuildContent assembles the widget tree, the dialog is positioned (by default centred on
 * the parent or the primary screen), and only then is it handed to the platform layer. The
 * _isModal flag records how the dialog was shown. Closing or disposing uses it to end the modal
 * run, and whichever of the two runs first clears it. Closing always calls Dispose.
 */
using System;
using Xwt;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xxxxxx_x_x_____x______
{

	/// <summary>
	/// Base class for all custom dialogs.
	/// </summary>
	public class CustomDialog : __x_x_x_______xx_x_x_xxx
	{
		private static readonly __xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Logger =
			__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.
				GetLogger(Unscramble("ðÃ×û²¦§»ò§\u008F\u0082\u0093th~;^QKXV{/,84\u0005", 
				                                   "DÁà½e"));

		/// <summary>
		/// This is the lower limit for EqualizeWidths. Any button whose preferred width is under 75
		/// is widened to at least 75.
		/// </summary>
		private const double MinButtonWidth = 75;

		/// <summary>
		/// This is set just before the modal platform call. OnClosed or Dispose, whichever runs
		/// first, clears it so the modal run is ended only once.
		/// </summary>
		private bool _isModal;

        private Widget _rootWidget;
        /// <summary>
        /// The Content setter only stores into this field. The window's real content is assigned in
        /// BuildContent, so a change takes effect at the next RunModal or ShowNonModal.
        /// </summary>
        private Widget _content;

		protected string _resultText;
		protected Button _primaryButton, _extraButton;

		protected Action _defaultAction;
		protected List<Button> _buttons = new List<Button>();
		protected List<Button> _leftButtons = new List<Button>();

		#region Initialization

		public CustomDialog()
		{
			___xxxx_x_x_xx__x_____x.Platform.__x_xx__x_xx_x__xx_x___x(this);

			ShowInTaskbar = false;
			Resizable = false;

			_xx_xx_x__xx_xx_xxxx_xxx = () => Close();
		}

		#endregion

		#region Returns the windows and shows them

		/// <summary>
		/// Runs the dialog and returns the result text.
		/// </summary>
		/// <param name="parent">The parent.</param>
		public string RunModal(Window parent = null)
		{
			// When this check returns non-null, nothing is shown and RunModal returns null instead
			// of a result.
			if (_xxxx__x__x______x____xx() != null)
                return null;

			PrepareLayout(parent);

			// The flag is set before the platform call so that OnClosed or Dispose, if either runs
			// during it, knows to end the modal run.
			_isModal = true;

			// A modal dialog with no owner window gets its own taskbar entry.
			if (parent == null) ShowInTaskbar = true;

			___xxxx_x_x_xx__x_____x.Platform.___xxxx_x___xxxxx_xx_x_x(this, parent);

			// _resultText is whatever a subclass stored there, or null if none did.
			return _resultText;
		}

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="parent">The parent.</param>
        public void ShowNonModal(Window parent = null)
        {
            if (_xxxx__x__x______x____xx() != null)
                return;

            PrepareLayout(parent);

            _isModal = false;

            ___xxxx_x_x_xx__x_____x.Platform._x__xxxx_xxx_xx___xx_x_x(this, parent?.Content);
        }

        #endregion

        #region Layout and dialog position

        /// <summary>
        /// Content must be built before PositionDialog, because centring measures the preferred
        /// size of Content.
        /// </summary>
        private void PrepareLayout(Window parent)
        {
            BuildContent();

            if (___xxxx_x_x_xx__x_____x.Platform._xxx__x_x__xxx_____x___x(parent))
                ___xxxx_x_x_xx__x_____x.Platform._xx__xxx___x_x_xx_xx____(parent);

            PositionDialog(parent);

            __xxxxxx_xx_xx_x_x_x___();
        }

        private void BuildContent()
		{
			// Entries in _leftButtons alone do not create a bar; without a primary button or other
			// buttons, the content fills the window directly.
			if (_primaryButton != null || _buttons.Count > 0)
			{
				_rootWidget = new VBox();

                ((VBox)_rootWidget).PackStart(_content, true);

				var buttonBar = new HBox { ExpandHorizontal = true };
				var rightBox = new HBox { HorizontalPlacement = WidgetPlacement.End, Margin = 5 };
                var leftBox = new HBox { HorizontalPlacement = WidgetPlacement.Start, Margin = 5 };

				buttonBar.PackStart(leftBox);
                // This expanding empty box pushes leftBox to the left edge and rightBox to the
                // right edge.
                buttonBar.PackStart(new HBox(), true);
                buttonBar.PackStart(rightBox);
                ((VBox)_rootWidget).PackStart(buttonBar);
                
                // Only the right-hand buttons and the primary button share one width; left buttons
                // keep their own widths.
                EqualizeWidths(_buttons.Concat(new List<Button>{ _primaryButton })); 

				// The primary button goes before the other right-hand buttons on Windows and after
				// them on Mac.
				if (_x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsWindows)
					rightBox.PackStart(_primaryButton);

				foreach (Button button in _buttons)
					rightBox.PackStart(button);

				if (_x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac)
					rightBox.PackStart(_primaryButton);

				foreach (Button button in _leftButtons)
					leftBox.PackStart(button);
			}
			else
			{
				_rootWidget = _content;
			}

			// base.Content is needed because this class's Content property only returns _content,
			// not the window's content.
			base.Content = _rootWidget;
		}

        protected virtual void PositionDialog(Window parent) => CenterOnParent(parent);
        
        protected void CenterOnParent(Window parent = null)
		{
			Point center;
            Screen screen;

			if (parent != null)
			{
                center = parent.ScreenBounds.Center;
                screen = parent.Screen;
			}
            else
            {
                center = Xwt.Desktop.PrimaryScreen.VisibleBounds.Center;
                screen = Xwt.Desktop.PrimaryScreen;
			}
                
			Point location = default;

			// This measures _content through the Content property, so the button bar is not
			// included in the size.
			Size preferredSize = Content.Surface.GetPreferredSize();

			// Whichever is larger, the preferred size or the current size, is centred. For
			// example, with a centre X of 800, a preferred width of 400 and Width 300, X is 800 -
			// 400/2 = 600.
			location.X = center.X - Math.Max(preferredSize.Width, Width) / 2;
			location.Y = center.Y - Math.Max(preferredSize.Height, Height) / 2;

			Location = location;

			if (parent != null && Visible)
			{
                _xx___xxx__x_x_x_xx_xx_(screen);
			}
		}

        #endregion

        #region Properties
		
		/// <summary>
		/// Gets or sets the main content of the dialog.
		/// </summary>
		/// <remarks>
		/// You can place full, complex layouts in the popup by setting this property.
		/// </remarks>
		/// <value>The content.</value>
		public Widget Content
		{
			get => _content;
            set => _content = value;
		}

		#endregion

		#region Did close or dispose while showing

		/// <summary>
		/// This ends a still-active modal run before disposing, so Dispose then finds _isModal
		/// false.
		/// </summary>
		protected override void OnClosed()
		{
			base.OnClosed();

			if (_isModal)
			{
				_isModal = false;
				___xxxx_x_x_xx__x_____x.Platform._x____x___x_________xxxx(this);
			}

            _xxx__x____x__x_x__x();
			Dispose();
		}

		/// <summary>
		/// If the dialog is disposed while still modal, the end of the modal run is queued through
		/// Application.Invoke.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			Logger._x__x_xx_x_xxx__x_xx_xxx(
				__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
					Unscramble("\t=(\u0012\u0006\u0003\u001E\u0010â¬ÑèÀÁÁòÔ¥§½¾ÚÇ", "\u0098Ï¨<") + GetType().Name), 167);

			base.Dispose(disposing);

			if (_isModal)
			{
				_isModal = false;

				Application.Invoke(() => ___xxxx_x_x_xx__x_____x.Platform._x____x___x_________xxxx(this));
			}

            _xxx__x____x__x_x__x();
		}

        #endregion
        
        #region Static methods

        /// <summary>
        /// The method makes two passes. The first finds the widest preferred width, starting at 75;
        /// the second applies it to all widgets. For example, widths of 60 and 90 both become 90.
        /// Because widgets is enumerated twice, it must be re-enumerable.
        /// </summary>
        public static void EqualizeWidths(IEnumerable<Widget> widgets)
		{
			double width = MinButtonWidth;

			foreach (Widget widget in widgets)
				width = System.Math.Max(widget.Surface.GetPreferredSize(true).Width, width);

			foreach (Widget widget in widgets)
				widget.WidthRequest = width;
		}

        #endregion
        
        /// <summary>
        /// The seed is the sum of the first four key chars truncated to a char, so key must have at
        /// least four chars. Each char is XORed with (seed + 7i) % 255; for a seed of 10 the masks
        /// are 10, 17, 24 and so on. XOR is its own inverse, so the same call reverses it.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
        	var seed = ((char)(key[0] + 
				key[1] + 
				key[2] + 
				key[3]));
            char[] chars = text.ToCharArray();

			for (int i = 0; i < chars.Length; ++i)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

            return new string(chars);
        }
    }
}
