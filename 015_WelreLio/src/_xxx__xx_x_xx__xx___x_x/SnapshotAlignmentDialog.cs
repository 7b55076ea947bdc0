/*
 * A dialog takes a search text and a provider chosen from a shared provider list. It opens a web
 * address built from that provider's template with the URL-encoded text, then closes. Build wires
 * the entry and combo changes to UpdateOkSensitivity. Search writes the chosen index back to the
 * shared list holder, which is also where Build reads the preselection. DropEventArgs, declared
 * alongside, carries a drop point, its items, an option flag and a Handled result.
 */
using System;
using System.Collections.Generic;
using Xwt;
using System.Net;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public class WebSearchDialog : _xxxx_x____x_xx_x____x_x
    {
        #region Fields
        private TextEntry searchEntry;
        private ComboBox providerCombo;
        private VBox mainBox;
        private HBox providerBox;
        private Button editButton;
        private Label providerLabel;
        private int dialogWidth = 300;
        /// <summary>
        /// Unscramble runs at field initialization, so the key must hold at least four characters,
        /// or constructing the dialog throws.
        /// </summary>
        private string dialogTitle = ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("nXYS)*z\u000C\u0007\u000B#\u0012\u001F÷ïûÞÈÉÃÙÚê\u009F»\u00AD\u008C\u0082", "Û\u0003\u0008CI%w³xb"), 0, false);
        #endregion
        #region Constructors and Destructors
        public WebSearchDialog(string searchText)
        {
            Build(searchText);
        }
        #endregion
        #region Methods
        private void Build(string searchText)
        {
            Title = dialogTitle;
            searchEntry = new _x__x_xx_x_xx_xxxx______();
            searchEntry.Text = searchText;
            // Re-evaluated on every edit so that clearing the text disables the control set in
            // UpdateOkSensitivity.
            searchEntry.Changed += (sender, e) => { UpdateOkSensitivity(); };
            _x_xx__x___x_x__x__x__x_(___xx_xxx_________xx_x__.Localization.GetText(Unscramble("Ó÷ÄÀÜÝï\u009Fª´\u008E\u0081\u008A\u0080\u009AiLfwqKL\u001Cj%&<64", "½ù\u009FÀ<ü\u00E9"), 0, false), Search);
            _xx__xxx___xxxx__x_x____(___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "Öéë¤%Ûªí¼"), 0, false), () => { Close(); });
            editButton = new __x_xx___xx_x___x__x_xx_(___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "!g\u0088,(#"), 0, false));
            if (WelreLio.Common.ClientInfo.IsWindows) { FitButtonWidth(editButton); }
            editButton.Clicked += (sender, e) => { EditProviders(); };
            providerBox = new HBox();
            providerLabel = new _x_xx__xx_x__xxx_xx_x_x(___xx_xxx_________xx_x__.Localization.GetText(Unscramble("©\u009D\u009Aoev6HCOg^#;3?\u001A\u000C\r\u001F\u0015æ¦ÜóüÖÈÚü®\u00A0§»¹", "\u0099\u0081Þó\"_S"), 0, false));
            providerBox.PackStart(providerLabel);
            providerCombo = new ___xxxx__x___xx__x__x___();
            foreach (_x_____x_xxxxxx__xx___x._x_______x__x_____xx_x__ provider in ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xxx_xx___xx_x_x_x_x__x)
            {
                // Items are added in list order, so a combo index equals the list index that
                // Search later uses.
                providerCombo.Items.Add(provider._____x_xx__xx_x_xx___xx_);
            }
            providerBox.PackStart(providerCombo);
            // A stored index outside the list leaves the combo without a valid selection, and the
            // check at the end of Build then keeps the control disabled.
            providerCombo.SelectedIndex = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__xxx_xxx__xx_xx___x__x;
            providerCombo.SelectionChanged += (sender, e) => { UpdateOkSensitivity(); };
            providerBox.PackStart(editButton);
            // Called explicitly because setting SelectedIndex above happened before the handler
            // was attached.
            UpdateOkSensitivity();
            mainBox = new VBox();
            mainBox.PackStart(searchEntry);
            mainBox.PackStart(providerBox);
            Content = mainBox;
            Width = dialogWidth;
            Shown += OnShown;
        }
        private void UpdateOkSensitivity()
        {
            // Enabled only when the combo index is within 0..Count-1 of the provider list and the
            // search text is non-empty.
            __xxx_x__xxx_xxx_x_x_x.Sensitive = providerCombo.SelectedIndex > -1 && providerCombo.SelectedIndex < ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xxx_xx___xx_x_x_x_x__x.Count && searchEntry.Text.Length > 0;
        }
        private void OnShown(object sender, System.EventArgs args)
        {
            searchEntry.SetFocus();
            // Selecting the whole text after focusing lets typing replace the prefilled search
            // text.
            searchEntry.SelectionStart = 0;
            searchEntry.SelectionLength = searchEntry.Text.Length;
        }
        private void Search()
        {
            _x_____x_xxxxxx__xx___x._x_______x__x_____xx_x__ provider = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xxx_xx___xx_x_x_x_x__x[providerCombo.SelectedIndex];
            // WebUtility.UrlEncode turns spaces into "+" and reserved characters into percent
            // escapes, e.g. "a b&c" becomes "a+b%26c".
            var encodedText = WebUtility.UrlEncode(searchEntry.Text);
            // The template's placeholder is swapped for an Unscramble result, and the result is
            // used as the string.Format pattern with the encoded text as its only argument.
            // Unbalanced braces in a template therefore make string.Format throw.
            ____xxxxx_xxx__xx___x_x_._xx____x___xx__x_xxx_xx_(string.Format(provider.__x___xxx__x_xx___x_____.Replace(_x_____x_xxxxxx__xx___x._x_______x__x_____xx_x__._x____xxxx___xxxxx__xx, Unscramble("U\u0005A", "I\u0082Ê\u0097ê\u0016mØCµH[¹")), encodedText), true);

            // Persisting the index lets the next dialog's Build preselect the same provider.
            ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__xxx_xxx__xx_xx___x__x = providerCombo.SelectedIndex;
            Close();
        }

        private static string Unscramble(string value, string key)
        {
            // The four key characters are summed and cast to char, wrapping modulo 65536. For
            // example, codes 65, 66, 67 and 68 give seed 266.
            var seed =(char)( key[0]+ key[1]+ key[2]+ key[3]);
            char[] chars = value.ToCharArray();
            // Because % binds tighter than ^, each char is XORed with (seed + 7i) mod 255. With
            // seed 266, index 0 uses 11 and index 1 uses 18. Applying it twice restores the input.
            for (var i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); }
            return new string(chars);
        }
        private void EditProviders()
        {
            _xxx_xx_x___x_xx editor = new _xxx_xx_x___x_xx(__x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x, this);
            editor._x__xx_x__x___x_xxxxxxx(this);
        }
        public void RefreshProviders()
        {
            // Clearing and refilling keeps combo indices aligned with the list. The previous
            // selection is not restored here, and UpdateOkSensitivity is not called.
            providerCombo.Items.Clear();
            foreach (_x_____x_xxxxxx__xx___x._x_______x__x_____xx_x__ provider in ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xxx_xx___xx_x_x_x_x__x)
            {
                providerCombo.Items.Add(provider._____x_xx__xx_x_xx___xx_);
            }
        }
        public void FitButtonWidth(Button button)
        {
            // Adds 10 units of padding to the surface's preferred width. Build calls this only
            // when WelreLio.Common.ClientInfo.IsWindows is true.
            button.WidthRequest = button.Surface.GetPreferredSize().Width + 10;
        }
        #endregion
    }
    public class DropEventArgs : EventArgs
    {
        public Point Location;
        public List<_xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___x__x___xxxxx> Items;
        public bool Handled;
        public bool Option;
        public DropEventArgs(Point location, List<_xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___x__x___xxxxx> items, bool option)
        {
            Location = location;
            Items = items;
            Option = option;
            // Handled starts false, so a handler that consumes the drop must set it.
            Handled = false;
        }
    }
}
