/*
 * Asks for a name and a template, then opens in the browser a URL built from the chosen template
 * and the URL-encoded name. Initialize wires the name entry and the template combo to
 * UpdateSensitivity, which gates the default button. CreateBrain uses the selection, stores it in
 * App.NewBrainSettings for the next window, and closes. A third button opens a
 * CreateDatabaseWindow owned by this window, and ReloadTemplates refills the combo from the same
 * settings list.
 */
using System;
using Xwt;
using Xwt.Drawing;
using System.Net;

namespace WelreLio.Desktop
{
	public class WinWelreLioInputWindow : InputWindow
	{
		TextEntry nameEntry;
		ComboBox templateCombo;
		VBox mainBox;
		HBox bottomBox;
		Button createButton;
		Label templateLabel;
		int windowWidth = 300;
		/// <summary>
		/// As a field initializer, Localize runs before the constructor body calls Initialize.
		/// </summary>
		string windowTitle = WelreLio.Main.Localizer.Localize (Unscramble ("\u0094Z&xhc\u0082%+ e*9", "+§Ý\r¨ý"), 0, false);
		public WinWelreLioInputWindow (string database_name) {
			Initialize (database_name);
		}

		/// <summary>
		/// Each char is XORed with (seed + i*7) % 255, where seed is the sum of the key's first
		/// four chars; a key shorter than four chars throws.
		/// </summary>
		static string Unscramble (string text, string key) {
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			char[] s = text.ToCharArray ();
			for (int i = 0; i < s.Length; i++) {
				s [i] = (char)(s [i] ^ (seed + i * 7) % 255);
			}
			return new string (s);
		}

		void Initialize (string database_name) {
			Title = windowTitle;

			nameEntry = new WinWelreLioTextEntry();
			nameEntry.Text = database_name;
			nameEntry.Changed += (object sender, EventArgs e) => {
				UpdateSensitivity ();
			};

			// The default button runs CreateBrain; UpdateSensitivity keeps it disabled until the
			// name and selection are valid.
			AddDefaultButton (WelreLio.Main.Localizer.Localize (Unscramble ("\u009e¼ºÈÅ¼£ê¿ºÈÅ¼åéÊñ95:1?\u001b", "|v1èÃt"), 0, false), CreateBrain);
			AddCancelButton (WelreLio.Main.Localizer.Localize (Unscramble ("", ""), 0, false), () => {
				Close ();
			});

			createButton = new WinWelreLioDialogButton (WelreLio.Main.Localizer.Localize (Unscramble ("áÅÒÖ®¯á\u0081¸\u0086¸\u0097\u0098skgRtEG]^n\u0002*<(", "\u008F%ýò}"), 0, false));
			// The create button is widened to fit its label only on Mac.
			if (WelreLio.Main.Device.IsMac) {
				FitButtonWidth (createButton);
			}
			createButton.Clicked += (object sender, EventArgs e) => {
				ShowCreateDatabaseWindow ();
			};

			bottomBox = new HBox ();
			templateLabel = new WinWelreLioLabel (WelreLio.Main.Localizer.Localize (Unscramble ("6/sp*ynbab~hft;&1\"#)*2*(())ÔÍ", "n¿ÀfÂ\u00858\t\u0017`èW¤¸"), 0, false));
			bottomBox.PackStart (templateLabel);

			templateCombo = new WinWelreLioComboBox();
			foreach (WelreLio.Model.NewBrainDefaultDatabase s in App.NewBrainSettings.NewBrainDefaultDatabases) {
				templateCombo.Items.Add (s.Name);
			}
			bottomBox.PackStart (templateCombo);
			// Restores the template last chosen in CreateBrain; UpdateSensitivity then
			// range-checks the index, since the stored value need not match the current list.
			templateCombo.SelectedIndex = App.NewBrainSettings.LastSelectedIndex;
			templateCombo.SelectionChanged += (object sender, EventArgs e) => {
				UpdateSensitivity ();
			};
			bottomBox.PackStart (createButton);

			// Runs once all controls exist, so the initial name and selection set the button
			// state.
			UpdateSensitivity ();

			mainBox = new VBox ();
			mainBox.PackStart (nameEntry);
			mainBox.PackStart (bottomBox);
			Content = mainBox;
			Width = windowWidth;
			Shown += OnShown;
		}

		void UpdateSensitivity () {
			// Enabled only for an index from 0 to Count-1 together with a non-empty name: with 3
			// templates and index 3, or with an empty name, the button stays disabled.
			DefaultButton.Sensitive = templateCombo.SelectedIndex > -1 && templateCombo.SelectedIndex < App.NewBrainSettings.NewBrainDefaultDatabases.Count && nameEntry.Text.Length > 0;
		}

		/// <summary>
		/// Focuses the name entry and selects its whole text, so typing replaces the prefilled
		/// name.
		/// </summary>
		void OnShown (object sender, EventArgs args) {
			nameEntry.SetFocus ();
			nameEntry.SelectionStart = 0;
			nameEntry.SelectionLength = nameEntry.Text.Length;
		}

		void CreateBrain () {
			var s = App.NewBrainSettings.NewBrainDefaultDatabases [templateCombo.SelectedIndex];
			// The name is encoded before insertion so spaces and reserved characters stay within
			// one URL part; "My Brain" becomes "My+Brain".
			string database_name = System.Net.WebUtility.UrlEncode (nameEntry.Text);
			// NamePlaceholder is replaced with an Unscramble result, and the template then goes
			// through string.Format with the encoded name as its only argument.
			PlatformServices.OpenUrl (string.Format (s.UrlTemplate.Replace (WelreLio.Model.NewBrainDefaultDatabase.NamePlaceholder, Unscramble ("Ó\u009FË", "^=ÄH\u009Aaûvw")), database_name), true);
			App.NewBrainSettings.LastSelectedIndex = templateCombo.SelectedIndex;
			Close ();
		}

		void ShowCreateDatabaseWindow () {

			var createWindow = new CreateDatabaseWindow (UiText.CreateDatabaseTitle, this);
			createWindow.ShowDialog (this);
		}

		public void ReloadTemplates () {
			templateCombo.Items.Clear ();
			foreach (WelreLio.Model.NewBrainDefaultDatabase s in App.NewBrainSettings.NewBrainDefaultDatabases) {
				templateCombo.Items.Add (s.Name);
			}
		}

		public void FitButtonWidth (Button btn) {
			// The request is the preferred width of the button's surface plus 10 units.
			btn.WidthRequest = btn.Surface.GetPreferredSize (false).Width + 10;
		}
	}
}
