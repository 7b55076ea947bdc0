/*
 * Lets the user type a query, pick one of the configured search engines in a combo box, and open
 * that engine's address for the query. The combo is filled from a shared engine list and
 * preselects an index stored in a shared setting. Search reads the same list by the selected index
 * and writes the index back. UpdateSearchEnabled ties the search control's sensitivity to the text
 * and the selection, and runs again on every edit or selection change. A settings dialog opened
 * from the engine row receives this dialog, and ReloadEngines refills the combo from the list.
 */
namespace WelreLio.__x_x__xxx_x_______xxx_ {
    public class WebSearchDialog : __x__xx_x__xxx_x__xxx {
        private Xwt.TextEntry searchEntry;
        private Xwt.ComboBox engineCombo;
        private Xwt.VBox mainBox;
        private Xwt.HBox engineRow;
        private Xwt.Button editEnginesButton;
        private Xwt.Label engineLabel;
        private int dialogWidth = 300;
        private string dialogTitle = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("ÄîïùóÄ\u0084æÝÝ\u0095¨µ©\u0081\u0081´\u009E\u009Fjbs5v@D[[", "çîu4"), 0, false);
        public WebSearchDialog(string query) {
            Initialize(query);
        }
        private void Initialize(string query) {
            base.Title = dialogTitle;
            searchEntry = new _xx_xx____x__xxxx_x__();
            // The query is set before the Changed handler is attached. The handler reads
            // engineCombo, which does not exist yet at this point, and the explicit
            // UpdateSearchEnabled call further down covers the initial state.
            searchEntry.Text = query;
            searchEntry.Changed += (sender, e) => {
                UpdateSearchEnabled();
            };
            _x_xx_xx__x_x_____xx_(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("EanzrC\u0005e\\\"\u0014+4.\0\u00025\u0011\u001EêâóµñÌÑÅÝ\u00AD", ">É*ÎxJÐ\u0001¨"), 0, false), Search);
            _xx_x_x__x_xxx___x__x_x_(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("\u0093\u009c\u0083\u0098\u008a\u00ad\u0080\u008d\u0093×®ç\u00adË¦ê½Ë\u0095«îûÕÔìÕ", "\r¡\u0001¢Äs¬/\u0019"), 0, false), () => {
                base.Close();
            });
            editEnginesButton = new ____xx_xxxxxx_____xxxxx(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("ÎøùóÉÊ\u009Aì§«\u0083²¿\u0097\u008F\u009B¾kh|xy\u000BiWS5", "¹Sã\u00991ôàè¿s\u0013ç\u0090\u0082ÍÝ#"), 0, false));
            // Only on Windows is the edit button widened to its preferred width.
            if (global::WelreLio.Common.PlatformInfo.IsWindows) {
                FitButtonWidth(editEnginesButton);
            }
            editEnginesButton.Clicked += (sender, e) => {
                OpenEngineSettings();
            };
            engineRow = new Xwt.HBox();
            engineLabel = new _x_xx___xxx___xx__xx_x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("\u001A\u000C\r\u001F\u0015æ¦Øóÿ÷ÎÓË£¯\u008A¼½\u008F\u0085\u0096ÖSbog\u007FKo__V((", "ÉA@NRQ"), 0, false));
            engineRow.PackStart(engineLabel);
            engineCombo = new _xxx_x_xxxxx____x_____xx();
            foreach (WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x___xxxxxx____x_x__xxx engine in _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x___xx_____xx__xx___xx) {
                engineCombo.Items.Add(engine.__xx_xx__xx_xxxxxxxxx__x);
            }
            engineRow.PackStart(engineCombo);
            // The stored index is applied after the items are added, so it can refer to an
            // existing entry.
            engineCombo.SelectedIndex = _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x_xx__x_x_x____________;
            engineCombo.SelectionChanged += (sender, e) => {
                UpdateSearchEnabled();
            };
            engineRow.PackStart(editEnginesButton);
            UpdateSearchEnabled();
            mainBox = new Xwt.VBox();
            mainBox.PackStart(searchEntry);
            mainBox.PackStart(engineRow);
            Content = mainBox;
            base.Width = dialogWidth;
            base.Shown += OnShown;
        }
        private void UpdateSearchEnabled() {
            // Enables the control only when the selected index lies inside the engine list and the
            // text is non-empty. With 3 engines, an index of -1 or 3 disables it, and so does an
            // empty entry. This bound also keeps the list lookup in Search in range.
            __xx__x__xx____xx__xxx.Sensitive = engineCombo.SelectedIndex > -1 && engineCombo.SelectedIndex < _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x___xx_____xx__xx___xx.Count && searchEntry.Text.Length > 0;
        }
        private void OnShown(object sender, System.EventArgs args) {
            searchEntry.SetFocus();
            // Selecting the whole prefilled query lets the first keystroke replace it.
            searchEntry.SelectionStart = 0;
            searchEntry.SelectionLength = searchEntry.Text.Length;
        }
        private void Search() {
            WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x___xxxxxx____x_x__xxx engine = _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x___xx_____xx__xx___xx[engineCombo.SelectedIndex];
            // WebUtility.UrlEncode turns spaces into '+' and escapes reserved characters, so "a
            // b&c" becomes "a+b%26c".
            string encodedQuery = System.Net.WebUtility.UrlEncode(searchEntry.Text);
            // A marker in the engine's address template is replaced first; string.Format then
            // inserts the encoded query.
            _____x______xx______xxxx.______x_x__xxx___x__(string.Format(engine._x__x_x__xxxxxx_xx.Replace(WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x___xxxxxx____x_x__xxx._x___xxxxxx_x_xxxxxx__xx, Decode("É\u0089½", "¸E\"¶DHGV")), encodedQuery), true);
            // Stores the chosen index so that the next dialog preselects this engine.
            _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x_xx__x_x_x____________ = engineCombo.SelectedIndex;
            base.Close();
        }
        private void OpenEngineSettings() {
            __x_xxxx__x__x_xxxx__xx_ settingsDialog = new __x_xxxx__x__x_xxxx__xx_(___x__xx_x____x___x_xxx_.____x__xx___x__xx_xx_xxx, this);
            settingsDialog.___xx_x_x___x__xx__xx_(this);
        }
        /// <summary>
        /// XORs each character with (seed + 7 * i) % 255, where seed is the sum of the first four
        /// key characters; running it again with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
        public void ReloadEngines() {
            // Clearing first means repeated reloads replace the items rather than appending
            // duplicates.
            engineCombo.Items.Clear();
            foreach (WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x___xxxxxx____x_x__xxx engine in _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x___xx_____xx__xx___xx) {
                engineCombo.Items.Add(engine.__xx_xx__xx_xxxxxxxxx__x);
            }
        }
        public void FitButtonWidth(Xwt.Button button) {
            // Sets the requested width to the surface's preferred width plus 10.
            button.WidthRequest = button.Surface.GetPreferredSize(false).Width + 10;
        }
    }
}
