/*
 * Search dialog: a text entry prefilled with the expression and a combo box listing the engines of
 * a shared collection, with the stored index selected. Validate runs during setup and after every
 * text or selection change, and it makes a member sensitive only when the entry is non-empty and
 * the combo index is within the collection. Search URL-encodes the text, inserts it into the
 * chosen engine's template, passes the result to a helper, stores the index back into the shared
 * setting and closes the dialog. A second button opens an engine dialog, and the public refill
 * method reloads the combo from the collection.
 */
using System;
using WelreLio;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    /// <summary>
    ///     Dialog for the search.
    /// </summary>
    public class _xxxx___x_xx____x_xxxxx_ : __x_xx_x_xx_x_____x__x
    {
        // Entry element.
        private Xwt.TextEntry _entry;

        private Xwt.ComboBox _engineCombo;
        private Xwt.VBox _mainBox;
        private Xwt.HBox _bottomBox;
        private Xwt.Button _okButton;
        private Xwt.Label _label;

        // Window width.
        private int _width = 300;

        // Caption.
        private string _caption = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decrypt("", "\u0001ª8Àd(\u0084"), 0, false);

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="expression">Expression.</param>
        public _xxxx___x_xx____x_xxxxx_(string expression)
        {
            Initialize(expression);
        }

        /// <summary>
        ///     Initialize.
        /// </summary>
        /// <param name="expression">Initial expression.</param>
        private void Initialize(string expression)
        {
            // The title comes from the caption field, which is set from looked-up text when the
            // dialog is constructed.
            base.Title = _caption;

            _entry = new ___xxxxx_xx_______xxx_();
            _entry.Text = expression;

            _entry.Changed += delegate
            {
                Validate();
            };

            // Search is the handler passed with this label.
            __x__xx___xxx_xx_x_x___x(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decrypt("ëßÜ¨¤µ÷·\u0082\u008C¦\u0099eyqqdNOYS$d\u0002=>\u0014\u000E\u001C", ""), 0, false), Search);

            // A cancel button.
            _xx_xx__x___x_xxx_xxxx_x(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decrypt("", "ìsZ-ï\u0086Wl\u001F"), 0, false), () =>
            {
                Close();
            });

            // Despite its field name, this button opens the engine dialog instead of running the
            // search.
            _okButton = new _xxx__xxxx__xxxx_xx_xx__(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decrypt("", "LP]ÒÑ¡\u0006yç"), 0, false));

            // Only on the Mac is the button widened to its preferred width plus 10.
            if (WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac)
            {
                __xxx_xxx_x_x_xx__x_x_x(_okButton);
            }

            _okButton.Clicked += delegate
            {
                OpenEngines();
            };

            _bottomBox = new Xwt.HBox();
            _label = new ___xx_____x_x_x__xx_x_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decrypt("ú¬\u00AD¿µ\u0086Æ¸\u0093\u009FVirhB@k_\\($5w3\u0002\u000F\u0007\u001FëÏÿÿöÈÈ", "gÅò\u009E\u0099(¨x"), 0, false));
            _bottomBox.PackStart(_label);

            // Search engine select.
            _engineCombo = new _xxxx_x_xx_x___x___xx_x();

            // Items are added in collection order, so a combo index equals a collection index;
            // Validate and Search depend on this.
            foreach (var engine in _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x__x__xx_xx__xx_xx__)
            {
                _engineCombo.Items.Add(engine._x___xx____xxxxx_xxx_xxx);
            }

            _bottomBox.PackStart(_engineCombo);
            // Restores the engine used last time. If the stored index is out of range, Validate
            // leaves the member insensitive.
            _engineCombo.SelectedIndex = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xx__x__xx__xx__xx__x_;

            _engineCombo.SelectionChanged += delegate
            {
                Validate();
            };

            _bottomBox.PackStart(_okButton);

            // Update controls state.
            Validate();

            // Top-level layout.
            _mainBox = new VBox();
            _mainBox.PackStart(_entry);
            _mainBox.PackStart(_bottomBox);

            Content = _mainBox;

            // Set specified width.
            Width = _width;

            // Focus on the entry control.
            Shown += OnShown;
        }

        /// <summary>
        ///     Validates user's input.
        /// </summary>
        private void Validate()
        {
            // Check that all controls are valid.
            ___xx_x___x__xxxxx__x_x_.Sensitive =
                _engineCombo.SelectedIndex > -1 &&
                _engineCombo.SelectedIndex < _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x__x__xx_xx__xx_xx__.Count &&
                _entry.Text.Length > 0;
        }

        /// <summary>
        ///     Put focus in the edit control when the dialog is shown.
        /// </summary>
        private void OnShown(object sender, EventArgs args)
        {
            // The whole prefilled expression is selected, so typing replaces it.
            _entry.SetFocus();
            _entry.SelectionStart = 0;
            _entry.SelectionLength = _entry.Text.Length;
        }

        /// <summary>
        /// The same XOR routine as in the prompt window: the first four key characters form the
        /// seed, and each character i is XORed with (seed + 7i) % 255.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] msg = text.ToCharArray();
            for (int i = 0; i < msg.Length; i++) msg[i] = (char)(msg[i] ^ (seed + i * 7) % 255);
            return new string(msg);
        }

        private void Search()
        {
            // The engine is read at the combo's index, which only lines up with the collection
            // while the items mirror it.
            var engine = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x__x__xx_xx__xx_xx__[_engineCombo.SelectedIndex];
            // Build URL.
            string query = System.Net.WebUtility.UrlEncode(_entry.Text);
            // UrlEncode turns spaces into '+', so "a b" becomes "a+b". A shared token in the
            // engine template is replaced with a fixed string before string.Format inserts the
            // encoded query. Any other brace in the template would make Format throw.
            ___x_xx_xx_x__xx______xx._xxx_xxx_xx____xx_____x(string.Format(engine.___x______xx_x_xx_x_xx__.Replace(
                WelreLio.___x__xx_xxx__x__xx_xx_._____x_x_xx______xxxx__._x__xxx_x_x___xx___x_xxx, Decrypt("Ò\u0080Ê", "¨\u001E§;\u0080lÓ¯9á")), query), true);
            // The index is saved only after the address has been passed on, so a cancelled dialog
            // keeps the previous choice.
            _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xx__x__xx__xx__xx__x_ = _engineCombo.SelectedIndex;
            base.Close();
        }

        private void OpenEngines()
        {
            // The engine dialog is created with this search dialog as its owner.
            var dialog = new _xxx__xx_____xxxx_xxx(_x_xxx____x_x_x_xxxx_xxx.__x__x_xx_xxx__xxxxx__, this);
            dialog.____xx_______xxx_xxx_xx_(this);
        }

        /// <summary>
        /// Rebuilds the items in collection order so that indices stay aligned; SelectedIndex is
        /// not set again here.
        /// </summary>
        public void _x__xxxxxx__xx__xxx_x()
        {
            _engineCombo.Items.Clear();

            foreach (var engine in _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x__x__xx_xx__xx_xx__)
            {
                _engineCombo.Items.Add(engine._x___xx____xxxxx_xxx_xxx);
            }
        }

        public void __xxx_xxx_x_x_xx__x_x_x(Xwt.Button button)
        {
            // The button's width becomes its preferred width plus 10, for example 70 for a
            // preferred width of 60.
            button.WidthRequest = button.Surface.GetPreferredSize().Width + 10;
        }
    }
}
