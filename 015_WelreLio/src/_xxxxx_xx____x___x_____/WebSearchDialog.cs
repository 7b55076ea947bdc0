/*
 * Builds a dialog that takes a search text and an engine choice, then opens a formatted query
 * address and closes. The combo box is filled from the shared SearchEngine list in list order, so
 * a combo index is also a list index. Both the text entry and the combo box feed
 * UpdateSearchSensitivity, which keeps an action disabled until the input is usable. Search writes
 * the chosen index back to the shared setting that Initialize reads, so the next dialog opens on
 * the same engine. RefreshSearchEngines lets the engine editor rebuild the items after a change.
 */
using System;
using System.Net;
using WelreLio.Data.Sqlite;
using WelreLio.Services._x_xx_xxxxx__x___x_x______;
using WelreLio.WelreLio_IBus;
using WelreLio.___xxxxx__xx__x_xx___;
using Xwt;
using WelreLio.Services;
using WelreLio.Desktop._x_xx___xx__xxxxx____x;
using WelreLio;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio.___x_xxx__x_xxx_xxx_x_____;
using WelreLio.___xxxx____x___x___xx_x_;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class WebSearchDialog : _xx___xx____x_xxx__x__x
    {
        TextEntry searchEntry;
        ComboBox engineCombo;
        int dialogWidth = 300;

        VBox mainBox;
        HBox engineRow;
        Button editEnginesButton;
        Label engineLabel;

        string dialogTitle = _x___x_xx____xxx_x_xxx__.GetText(Unscramble("", "I27!*÷V>\nÁG\u009CÆ"), 0, false);

        public WebSearchDialog(string searchText)
        {
            Initialize(searchText);
        }
        void Initialize(string searchText)
        {
            Title = dialogTitle;
            searchEntry = new _x_xx_xxxx___x_xxx___xxx();
            searchEntry.Text = searchText;
            searchEntry.Changed += UpdateSearchSensitivity;

            ___xxxxxx_x_xx_(_x___x_xx____xxx_x_xxx__.GetText(Unscramble("¸mj~vG\tyP^\u0010/0*<\u000E)\u001D\u001Aîæ÷¹ÍÀÍÁÙ©", "ä=\u0083Wu\u0008Ù\u0082þ·x`µ¢àO"), 0, false), delegate
            {
                Search();
            });

            __xxxx_xxxx__xxx__xx___(_x___x_xx____xxx_x_xxx__.GetText(Unscramble("", "ìx}F×n~"), 0, false), delegate { Close(); });

            editEnginesButton = new ___x___xx_xxx_xx_x__x__x(_x___x_xx____xxx_x_xxx__.GetText(Unscramble("", "ÚæZL¬\u007F[¡"), 0, false));
            if (AppDescription.IsWindows)
            {
                FitButtonWidth(editEnginesButton);
            }
            editEnginesButton.Clicked += delegate { EditSearchEngines(); };

            engineRow = new HBox();
            engineLabel = new _xxxx__xxx_xx_____xxx_(_x___x_xx____xxx_x_xxx__.GetText(Unscramble("", "ÑÕM\u0016rVn\u0085W«"), 0, false));
            engineRow.PackStart(engineLabel);
            engineCombo = new _xx_____xx___x_x_xxxxx_x();
            // Items are added in list order, so each combo index matches the same index in the
            // engine list used by Search.
            foreach (SearchEngine engine in _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_x_xx_____x_xxxx_x_xxx)
            {
                engineCombo.Items.Add(engine._x_xxx_____x____xx_x);
            }
            engineRow.PackStart(engineCombo);
            // This is set after the items exist, so the stored index points at a loaded entry.
            engineCombo.SelectedIndex = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__x_x_x_x______x__xx_;

            engineCombo.SelectionChanged += UpdateSearchSensitivity;
            engineRow.PackStart(editEnginesButton);
            // The handler ignores its arguments, so calling it with nulls sets the starting state
            // before any event fires.
            UpdateSearchSensitivity(null, null);

            mainBox = new VBox();
            mainBox.PackStart(searchEntry);
            mainBox.PackStart(engineRow);

            Content = mainBox;

            Width = dialogWidth;
            Shown += OnShown;
        }

        void UpdateSearchSensitivity(object sender, EventArgs e)
        {
            // An index of -1 means no selection. With 3 engines, index 3 or an empty text leaves
            // this false.
            __x__xxx_x__xx__x_x___.Sensitive = engineCombo.SelectedIndex > -1 && engineCombo.SelectedIndex < _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_x_xx_____x_xxxx_x_xxx.Count && searchEntry.Text.Length > 0;
        }
        void OnShown(object sender, EventArgs args)
        {
            searchEntry.SetFocus();
            // Selecting the whole text lets the user replace the starting text by typing.
            searchEntry.SelectionStart = 0;
            searchEntry.SelectionLength = searchEntry.Text.Length;
        }

        static string Unscramble(string text, string key)
        {
            // The seed is the sum of the first four key characters, cut to 16 bits, so the key
            // needs at least four characters.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each character is XORed with (seed + 7i) mod 255;
                // with seed 100 and i = 2 the mask is 114.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        void Search()
        {
            // The indexer throws if SelectedIndex is -1 or past the end of the list.
            SearchEngine engine = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_x_xx_____x_xxxx_x_xxx[engineCombo.SelectedIndex];
            // UrlEncode turns spaces into '+', so "a b" becomes "a+b" before it goes into the
            // template.
            string encodedText = WebUtility.UrlEncode(searchEntry.Text);
            // The engine's placeholder token is swapped out first, and string.Format then inserts
            // the encoded text into the result.
            _x_xx_xx__x__x_x_xx____.___x_x_x__xxx_xx_x___x_(string.Format(engine.____xx____x___x__x_xx_x_.Replace(SearchEngine._x_xx__xx_xxx_xx_xxxxx__, Unscramble("¢Ð\u009A", "¼ûå;X\u0084âÐ\u0087vÞ19")), encodedText), true);
            // Saving the index here is what makes the next dialog start on this engine.
            _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__x_x_x_x______x__xx_ = engineCombo.SelectedIndex;
            Close();
        }

        void EditSearchEngines()
        {
            _xxx_xx_____x__x_x_____ editor = new _xxx_xx_____x__x_x_____(_xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x, this);
            editor._x_xxxxxxx__xxx__x_xx_(this);
        }
        public void RefreshSearchEngines()
        {
            // Clearing first keeps the items matching the list one to one after edits.
            engineCombo.Items.Clear();
            foreach (SearchEngine engine in _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_x_xx_____x_xxxx_x_xxx)
            {
                engineCombo.Items.Add(engine._x_xxx_____x____xx_x);
            }
        }
        public void FitButtonWidth(Xwt.Button button)
        {
            // The button gets its preferred width plus 10 pixels, so a preferred 80 becomes 90.
            button.WidthRequest = button.Surface.GetPreferredSize().Width + 10;
        }
    }
    
}
