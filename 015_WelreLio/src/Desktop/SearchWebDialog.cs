/*
 * Lets the user send the given text to a web search engine chosen from App.SearchSettings, opening
 * the engine's URL with the encoded query. The default button is enabled only while a valid engine
 * is selected and the text is not empty; Search remembers the chosen engine and closes the dialog.
 * An edit button opens the search-engine preferences page, and ReloadEngines repopulates the combo
 * afterwards.
 */
using System;
using WelreLio.Core;
using WelreLio.Model;

namespace WelreLio.Desktop {
    public class SearchWebDialog : DialogWindow {

        private Xwt.TextEntry								_searchEntry;
		private Xwt.ComboBox								_engineCombo;
		private Xwt.VBox 									_mainBox;
		private Xwt.HBox 									_engineRow;

		private Xwt.Button									_editEnginesButton;

		private Xwt.Label									_engineLabel;

		private int 										_dialogWidth = 300;

		/// <summary>
		/// Initialized with the fields, before the constructor body calls Build.
		/// </summary>
		private string  									_title = Localizer.GetText(Unscramble("f@Q[Q\"b\u0004?\u0003;\n\u0017\u000FçãÖðÁËÁÒ\u0092\u0097£¥´º", ""), 0, false);

		public SearchWebDialog (string searchText) 
        {	
			Build(searchText);
		}

		private void Build(string searchText) 
        {
			Title = _title;

			{
				_searchEntry = new ThemedTextEntry();
				_searchEntry.Text = searchText;
				_searchEntry.Changed += ((sender, e) => 
				{
					UpdateOkButton();
				});
			}

			{
				// The default button runs Search, which also closes the dialog.
				SetDefaultButton(Localizer.GetText(Unscramble("ÒôÅÇÝÞî\u0090«·\u008F\u0086\u008B\u0083\u009BhCgtpLM\u001FkZ'?73", "\u0013êæ±5"), 0, false), Search);
			}

			{
				AddButton(Localizer.GetText(Unscramble("", ""), 0, false), () => {
					Close();
				});
			}

			{
				_editEnginesButton = new ThemedButton(Localizer.GetText(Unscramble("ÃçôðÌÍ\u009FïÚ¤\u009E±º\u0090\u008A\u0098³\u0097ga{|\u000ClT^J", "\u0089JÁñ£2"), 0, false));

				if (WelreLio.Core.Platform.IsMac) {
					AdjustButtonWidth(_editEnginesButton);
				}

				_editEnginesButton.Clicked += ((sender, e) => {
					OpenSearchEngineSettings(); 
				});
            }

			_engineRow = new Xwt.HBox();

			{
				_engineLabel = new ThemedLabel(Localizer.GetText(Unscramble("hZ[-'(x\n\u0001\t!\u001CáõíýØÊËÝ×Øè\u009E±º\u0090\u008A\u0098²\u0090adz~", "àËÇ·ãÍkïy~"), 0, false));
				_engineRow.PackStart(_engineLabel); 
			}

			{
				_engineCombo = new ThemedComboBox();
				foreach (WebSearchEngine engine in App.SearchSettings.Engines) {
					_engineCombo.Items.Add(engine.Name);
				}

				_engineRow.PackStart(_engineCombo);
				// The remembered selection is applied only after the combo has been filled.
				_engineCombo.SelectedIndex = App.SearchSettings.SelectedEngineIndex;
				_engineCombo.SelectionChanged += ((sender, e) => {
					UpdateOkButton();
				});
			}

			{
				_engineRow.PackStart(_editEnginesButton);
			}

			// Called only after both the entry and the combo exist, since UpdateOkButton reads
			// both.
			UpdateOkButton();

			_mainBox = new Xwt.VBox(); 

			{
				_mainBox.PackStart(_searchEntry);
				_mainBox.PackStart(_engineRow);
			}

			Content = _mainBox;

			Width = _dialogWidth;

			Shown += OnShown;
		}

		/// <summary>
		/// Enabled only for an index in [0, Count) and non-empty text; with 3 engines, index 3 or
		/// -1 disables it.
		/// </summary>
		void UpdateOkButton() 
        {
			DefaultButton.Sensitive = _engineCombo.SelectedIndex > -1 && _engineCombo.SelectedIndex < App.SearchSettings.Engines.Count && _searchEntry.Text.Length > 0;
		}

		/// <summary>
		/// Selects all of the text on show, so typing replaces it.
		/// </summary>
		void OnShown(object sender, EventArgs args)  
        {
			_searchEntry.SetFocus();
			_searchEntry.SelectionStart = 0;
			_searchEntry.SelectionLength = _searchEntry.Text.Length;
		}

		private static string Unscramble(string text, string key) 
        {
			char _temp = (char)(key[0] +
								key[1] +
								key[2] +
								key[3]);

			char[] _cArray = text.ToCharArray();

			for (int _i1 = 0; _i1 < _cArray.Length; _i1++) {
				_cArray[_i1] = (char)(_cArray[_i1] ^ (_temp + _i1 * 7) % 255);
			}
			return new string(_cArray);
		}
        /// <summary>
        /// Replaces the engine's QueryPlaceholder with an unscrambled token, then uses the template
        /// as a string.Format pattern to insert the URL-encoded query; UrlEncode turns "a b" into
        /// "a+b".
        /// </summary>
        private void Search() 
        {
			var _wse = App.SearchSettings.Engines[_engineCombo.SelectedIndex];
			var _s = System.Net.WebUtility.UrlEncode(_searchEntry.Text);

			UiHelper.OpenUrl(
					string.Format(
						_wse.UrlTemplate.Replace(WebSearchEngine.QueryPlaceholder, Unscramble("R\0J", "\u00A0\u001F\u0013Vyá(*ZÕ$,")
					), _s), true);

			// Saved so the next dialog preselects the same engine.
			App.SearchSettings.SelectedEngineIndex = _engineCombo.SelectedIndex;
		
			Close();
		}

		private void OpenSearchEngineSettings() 
        {
			// Opens the preferences on the search-engines page, owned by this dialog.
			var _ = new PreferencesDialog(UiIds.SearchEnginesPage, this); 
			_.Run(this);
		}

        /// <summary>
        /// Clears and refills only the names; the selection is not restored here.
        /// </summary>
        public void ReloadEngines() {
			_engineCombo.Items.Clear();
			foreach (WebSearchEngine engine in App.SearchSettings.Engines) {
				_engineCombo.Items.Add(engine.Name);
			}
		}

		public void AdjustButtonWidth(Xwt.Button button) 
        {
			// Sets the width to the button's preferred width plus 10 px.
			button.WidthRequest = button.Surface.GetPreferredSize(false).Width + 10;
		}
    }
}
