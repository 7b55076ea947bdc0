/*
 * Asks the user for one line of text and hands the trimmed, optionally sanitized value to the
 * onAccept callback when accept is pressed. The accept button is enabled only while the entry
 * holds something other than whitespace; this is checked once at construction and again on every
 * change. An optional message label above the entry shows only while Message holds a non-empty
 * string.
 */
using WelreLio.Common;

namespace WelreLio.Dialogs
{
    public class TextInputDialog : DialogBase
    {
        Xwt.TextEntry _entry;
        System.Action<string> _onAccept;
        bool _sanitize;
        Xwt.Label _messageLabel;
        protected Xwt.VBox _mainBox;
        public TextInputDialog(
                string title,
                string placeholder,
                string initialText,
                int maxLength,
                System.Action<string> onAccept,
                bool sanitize = false)
        {
            Title = title;
            _onAccept = onAccept;
            _sanitize = sanitize;
            Padding = 0;
            Width = 300;

            _mainBox = new Xwt.VBox
            {
                MarginTop = 10,
                MarginLeft = 5,
                MarginRight = 5,
                WidthRequest = 300
            };

            Content = _mainBox;

            _messageLabel = new ThemedLabel
            {
                Visible = false,
                MarginLeft = 5,
                MarginRight = 5,
                MarginBottom = 10,
                Wrap = Xwt.WrapMode.Word
            };

            _mainBox.PackStart(_messageLabel);

            _entry = new ThemedTextEntry
            {
                PlaceholderText = placeholder,
                MarginLeft = 8, MarginRight = 8
            };

            // A null, empty or whitespace-only initial text leaves the entry empty, so the
            // placeholder shows.
            if (!string.IsNullOrWhiteSpace(initialText))
            {
                _entry.Text = initialText;
            }

            WidgetUtil.SetMaxLength(_entry, maxLength);

            var entryBox = new Xwt.VBox
            {
                VerticalPlacement = Xwt.WidgetPlacement.Center
            };

            _mainBox.PackStart(entryBox, true);
            entryBox.PackStart(_entry, true);


            AddAcceptButton(Accept);
            FinalizeButtons();

            // Uses the same rule as the Changed handler, so a non-blank initialText starts with
            // accept enabled.
            AcceptButton.Sensitive = _entry.Text.Trim().Length > 0;

            _entry.Changed += (sender, e) =>
            {
                AcceptButton.Sensitive = _entry.Text.Trim().Length > 0;
            };

            Shown += OnShown;
        }


        public string Message
        {
            set
            {
                _messageLabel.Text = value;
                // Setting null or an empty string hides the label.
                _messageLabel.Visible = !string.IsNullOrEmpty(value);
            }
            get
            {
                return _messageLabel.Text;
            }
        }

        void OnShown(object sender, System.EventArgs e)
        {
            _entry.SetFocus();
        }

        /// <summary>
        /// Trims first; when sanitize is on, TextUtil.Sanitize then runs on the trimmed text.
        /// </summary>
        string GetValue()
        {
            var value = _entry.Text.Trim();
            if (_sanitize)
            {
                value = TextUtil.Sanitize(value, false, true);
            }
            return value;
        }

        void Accept()
        {
            // The callback runs before Close, so if it throws, Close is skipped and the dialog
            // stays open.
            _onAccept(GetValue());
            Close();
        }
    }
}
