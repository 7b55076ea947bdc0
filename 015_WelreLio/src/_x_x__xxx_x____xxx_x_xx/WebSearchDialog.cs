/*
 * Shows a small dialog where the user types search text and picks a server from a shared static
 * list, then builds a web address from that server's template and hands it to a helper that opens
 * it. Initialize wires all the controls, and UpdateOkButton runs on each text or selection change
 * so the confirming button is enabled only for usable input. Search writes the chosen index back
 * to the same shared member that Initialize reads for the initial selection, so the next dialog
 * starts on the last server used. RefreshServers lets other code refill the combo after the list
 * changes.
 */
using System;
using System.Net;
using Xwt;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class WebSearchDialog : _x__xx__xx______x_xx_xxx
    {
        private TextEntry searchEntry;
        private ComboBox serverCombo;
        private VBox mainBox;
        private HBox serverBox;
        private Button addButton;

        private Label serverLabel;

        private int dialogWidth = 300;

        private string dialogTitle = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("", "ñM²v}0u\u00A0§ð\t"));

        public WebSearchDialog(string searchText)
        {
            Initialize(searchText);
        }

        private void Initialize(string searchText)
        {
            Title = dialogTitle;

            searchEntry = new __x_x_x_xxxxx_____xxxxxx();
            searchEntry.Text = searchText;
            searchEntry.Changed += delegate (object sender, EventArgs e)
            {
                UpdateOkButton();
            };
            // Search is registered as the callback of one base-class button and Close as the
            // callback of a second, so confirming runs Search, which closes the dialog itself.
            _x_x__x_xxxxx__xx_(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("©\u009D\u009Aoev6HCOg^#;3?\u001A\u000C\r\u001F\u0015æ¦ÜóüÖÈÚ", "QK3\u001E;\u001B")), Search);
            _x_xx_xx__x_x__x_x__x_xx(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("E{ahLD\u001F{S)>1", "=Û¾/\u001DpLÇk")), delegate
            {
                Close();
            });
            addButton = new _xx_x____x___xxx____x__x(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("2\u0014åçýþ\u008EðË×ï¦«£»·¢\u0084\u0095\u0097lm?]{OY", "[ß>üÆ-\u00071®\u0003¼w\u0018`")));
            // The extra width padding is applied only when running on Windows; other platforms
            // keep the default button size.
            if (WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsWindows)
            {
                AdjustButtonWidth(addButton);
            }
            addButton.Clicked += delegate (object sender, EventArgs e)
            {
                ShowAddServerDialog();
            };

            serverBox = new HBox();
            serverLabel = new ___x__xx___xx__x_xx__x__(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("\u008D¹¶²\u008A\u008BÝ\u00ADgkCr\u007FWO[~()#9:J8\u0017\u0018òäæÐòÄÃßÝ", "íåÀ5w\u0010")));
            serverBox.PackStart(serverLabel);
            serverCombo = new _xxxxxx__x__x__xxxxxxx__();
            foreach (var server in _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x___x_x_x__xxx_xxx_xxx)
            {
                serverCombo.Items.Add(server.___x____xxx_xx__xx_x____);
            }
            serverBox.PackStart(serverCombo);
            // Preselects the index Search stored last time; it is set after the items have been
            // added so that the index has entries to refer to.
            serverCombo.SelectedIndex = _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._____xx_x__xxx_xxx___xx_;
            serverCombo.SelectionChanged += delegate (object sender, EventArgs e)
            {
                UpdateOkButton();
            };
            serverBox.PackStart(addButton);
            // Called once here so the button state matches the prefilled search text before any
            // change event fires.
            UpdateOkButton();
            mainBox = new VBox();
            mainBox.PackStart(searchEntry);
            mainBox.PackStart(serverBox);
            Content = mainBox;
            Width = dialogWidth;
            // On show the entry takes focus with all of its text selected, so typing replaces the
            // prefilled search text at once.
            Shown += delegate (object sender, EventArgs args)
            {
                searchEntry.SetFocus();
                searchEntry.SelectionStart = 0;
                searchEntry.SelectionLength = searchEntry.Text.Length;
            };
        }

        /// <summary>
        /// Enabled only when the selected index lies within the shared server list and the text is
        /// non-empty. For example, with three servers, index 2 and text "abc" enable it, while
        /// index -1 or empty text disable it.
        /// </summary>
        private void UpdateOkButton()
        {
            _x_______xx__x_x__x_xxxx.Sensitive = serverCombo.SelectedIndex > -1 && serverCombo.SelectedIndex < _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x___x_x_x__xxx_xxx_xxx.Count && searchEntry.Text.Length > 0;
        }

        /// <summary>
        /// The chosen server's template has one token replaced with a decoded string, then
        /// string.Format inserts the URL-encoded text at its {0} placeholder; WebUtility.UrlEncode
        /// turns "a b" into "a+b". The selected index is saved before Close so the next dialog
        /// preselects it.
        /// </summary>
        private void Search()
        {
            WelreLio._xxxxx_____xx_xx__x_xxxx._xxxxx__xxxxxxx_x_xx_x remoteServer = _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x___x_x_x__xxx_xxx_xxx[serverCombo.SelectedIndex];
            var entryText = WebUtility.UrlEncode(searchEntry.Text);
            __x_xxx__xx__xx__x__x__._x____xx___xx_x___xx(string.Format(remoteServer._xxx__xx_xx_x__x____x_x.Replace(WelreLio._xxxxx_____xx_xx__x_xxxx._xxxxx__xxxxxxx_x_xx_x.__xxxxx_x_xx_x_xx__x__xx, DecodeString("¨ê\u009C", "©Ðöb\u009E|")), entryText), true);
            _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._____xx_x__xxx_xxx___xx_ = serverCombo.SelectedIndex;
            Close();
        }

        private void ShowAddServerDialog()
        {
            var addDialog = new _xx_x_xxxx___xx_x___x_(__x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx, this);
            addDialog._xxxx__x_x_xxx_xx___x(this);
        }

        /// <summary>
        /// Refills the combo from the current shared list without touching the selection or the
        /// confirming button's state.
        /// </summary>
        public void RefreshServers()
        {
            serverCombo.Items.Clear();
            foreach (WelreLio._xxxxx_____xx_xx__x_xxxx._xxxxx__xxxxxxx_x_xx_x remoteServer in _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x___x_x_x__xxx_xxx_xxx)
            {
                serverCombo.Items.Add(remoteServer.___x____xxx_xx__xx_x____);
            }
        }

        /// <summary>
        /// Each character is XORed with (seed + 7·i) mod 255, where seed is the sum of the first
        /// four key characters. With a seed of 100, positions 0, 1 and 2 are XORed with 100, 107
        /// and 114. Applying it twice with the same key restores the input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Sets the requested width to the surface's preferred width plus 10 pixels.
        /// </summary>
        public void AdjustButtonWidth(Button button)
        {
            button.WidthRequest = button.Surface.GetPreferredSize(false).Width + 10;
        }
    }
}
