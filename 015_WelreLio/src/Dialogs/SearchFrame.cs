/*
 * A modal dialog that takes search text, lets the user pick one entry from the configured model
 * list and opens that model's search URL in a browser. Init builds the widgets and wires their
 * events. Edits to the entry and changes to the combo selection both re-run UpdateOkButton. The OK
 * button runs DoSearch, which reads the combo index back into App.ModelSettings.Models. This
 * lookup only works because the combo is filled from that list in the same order. Captions pass
 * through the local Decode and then the translator.
 */
namespace WelreLio.Dialogs {
    
    
    /// <summary>
    /// DoSearch and RefreshModels depend on combo positions matching indexes in
    /// App.ModelSettings.Models.
    /// </summary>
    public class SearchFrame : DialogWindow {
        
        private Xwt.TextEntry searchEntry;
        
        private Xwt.ComboBox modelCombo;
        
        private Xwt.VBox mainBox;
        
        private Xwt.HBox modelBox;
        
        private Xwt.Button settingsButton;
        
        private Xwt.Label modelLabel;
        
        /// <summary>
        /// Applied to the window only at the end of Init, after the content is set.
        /// </summary>
        private int windowWidth = 300;
        
        /// <summary>
        /// Runs as a field initializer, so the title is ready before Init assigns it.
        /// </summary>
        private string windowTitle = WelreLio.Sys.Translator.Translate(Decode("bDUW-.~\0;\u0007?\u0016\u001BóëçÒôÅÇÝÞî\u0093§¡°\u0086", "¡ P\u0014@ý¹\u0082ä "), 0, false);
        
        public SearchFrame(string searchText) {
            Init(searchText);
        }
        
        private void Init(string searchText) {
            this.Title = windowTitle;
            searchEntry = new AppTextEntry();
            searchEntry.Text = searchText;
            searchEntry.Changed += delegate(object sender, System.EventArgs e) {
                UpdateOkButton();
            };
            this.AddOkButton(WelreLio.Sys.Translator.Translate(Decode("2\u0014åçýþ\u008EðË×ï¦«£»·¢\u0084\u0095\u0097lm?KzG_WS", "¢úÊ\u000E¨"), 0, false), new System.Action(DoSearch));
            this.AddCancelButton(WelreLio.Sys.Translator.Translate(Decode("ThP_]Wn\u0004\":/\u0006", "@hÝ\u008F\u0087e1·c"), 0, false), new System.Action(() => {
                this.Close();
            }));
            settingsButton = new AppButton(WelreLio.Sys.Translator.Translate(Decode("", "\u0013Ù1ð«\\\t:"), 0, false));
            // Only on Mac is the settings button's width set from its preferred size.
            if (WelreLio.Sys.Platform.IsMac) {
                FitButtonWidth(settingsButton);
            }
            settingsButton.Clicked += delegate(object sender, System.EventArgs e) {
                OpenSettings();
            };
            modelBox = new Xwt.HBox();
            modelLabel = new AppLabel(WelreLio.Sys.Translator.Translate(Decode("", ""), 0, false));
            modelBox.PackStart(modelLabel);
            modelCombo = new AppComboBox();
            // Items are added in list order, so combo index N names Models[N].
            foreach (WelreLio.Core.ModelInfo model in App.ModelSettings.Models) {
                modelCombo.Items.Add(model.Name);
            }
            modelBox.PackStart(modelCombo);
            // The selection is restored before the handler is attached, so this assignment does
            // not call UpdateOkButton.
            modelCombo.SelectedIndex = App.ModelSettings.SelectedModel;
            modelCombo.SelectionChanged += delegate(object sender, System.EventArgs e) {
                UpdateOkButton();
            };
            modelBox.PackStart(settingsButton);
            // Must run after both the entry and the combo exist, because it reads both of them.
            UpdateOkButton();
            mainBox = new Xwt.VBox();
            mainBox.PackStart(searchEntry);
            mainBox.PackStart(modelBox);
            this.Content = mainBox;
            this.Width = windowWidth;
            this.Shown += new System.EventHandler(OnShown);
        }
        
        /// <summary>
        /// Each character is XORed with (salt + i*7) % 255, where salt is the sum of key's first
        /// four characters. For example, if that sum is 100, the character at index 2 is XORed with
        /// 114. Running it twice with the same key gives back the input.
        /// </summary>
        private static string Decode(string encoded, string key) {
            char salt = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (salt + i * 7) % 255);
            }
            return new string(chars);
        }
        
        /// <summary>
        /// OK is enabled only when the index lies in [0, Models.Count) and the text is non-empty,
        /// so an index of -1 or an empty entry disables it.
        /// </summary>
        private void UpdateOkButton() {
            OkButton.Sensitive = modelCombo.SelectedIndex > -1 && modelCombo.SelectedIndex < App.ModelSettings.Models.Count && searchEntry.Text.Length > 0;
        }
        
        /// <summary>
        /// Selects all the text on show, so typing replaces the prefilled query.
        /// </summary>
        private void OnShown(object sender, System.EventArgs args) {
            searchEntry.SetFocus();
            searchEntry.SelectionStart = 0;
            searchEntry.SelectionLength = searchEntry.Text.Length;
        }
        
        /// <summary>
        /// The text is URL-encoded, so spaces become '+'. The model's QueryToken in its template is
        /// replaced by a decoded string, and the result is used as a format string with the query
        /// as argument. The chosen index is then saved as the remembered model.
        /// </summary>
        private void DoSearch() {
            WelreLio.Core.ModelInfo model = App.ModelSettings.Models[modelCombo.SelectedIndex];
            string query = System.Net.WebUtility.UrlEncode(searchEntry.Text);
            Utils.OpenUrl(string.Format(model.UrlTemplate.Replace(WelreLio.Core.ModelInfo.QueryToken, Decode("\u00812t", "h\u000F\u0011r\u001B")), query), true);
            App.ModelSettings.SelectedModel = modelCombo.SelectedIndex;
            this.Close();
        }
        
        private void OpenSettings() {
            PreferencesDialog dialog = new PreferencesDialog(UiIds.SearchPreferences, this);
            dialog.ShowFor(this);
        }
        
        public void RefreshModels() {
            modelCombo.Items.Clear();
            foreach (WelreLio.Core.ModelInfo model in App.ModelSettings.Models) {
                modelCombo.Items.Add(model.Name);
            }
        }
        
        /// <summary>
        /// Preferred width plus 10, so a preferred width of 80 gives 90.
        /// </summary>
        public void FitButtonWidth(Xwt.Button button) {
            button.WidthRequest = button.Surface.GetPreferredSize(false).Width + 10;
        }
    }
}
