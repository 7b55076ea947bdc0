/*
 * Asks for a search query and a search engine, then opens the engine's URL in the browser with the
 * encoded query filled in. The engines come from SessionContext.WebSearch, and the chosen index is
 * saved back after a successful search. The default button is enabled only while the selected
 * index is in range and the query is non-empty. A manage button opens the preferences page for
 * search engines, and ReloadEngines refills the list from the session.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Ixlerio;
using WelreLio.Controls;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.DataExchange.Converters;
using Xwt;
namespace WelreLio.Dialogs
{
	public class WebSearchDialog : CommandDialog
	{
		private int dialogWidth = 300;
		/// <summary>
		/// The field initializer runs before the constructor, so Build can use the title.
		/// </summary>
		private string dialogTitle = AppServices.Localizer.Translate(Decode("", "o?×ºÂÔ"), 0, false);
		private Xwt.TextEntry queryEntry;
		private Xwt.ComboBox engineComboBox;
		private Xwt.VBox mainBox;
		private Xwt.HBox engineRow;
		private Xwt.Button manageButton;
		private Xwt.Label engineLabel;
		public WebSearchDialog(string query)
		{
			Build(query);
		}
		private void Build(string query)
		{
			base.Title = dialogTitle;
			queryEntry = new ThemedTextEntry();
			queryEntry.Text = query;
			queryEntry.Changed += delegate
			{
				UpdateSearchButton();
			};
			// The default button runs Search; UpdateSearchButton controls whether it is enabled.
			AddDefaultButton(AppServices.Localizer.Translate(Decode("\u008C¦·±\u008B\u008CÜ®dj\\s|VHZ})&\":;M9\u0014\u0019\råå", "Ix\u009Alã\u0011a"), 0, false), Search);
			AddCancelButton(AppServices.Localizer.Translate(Decode("3\r\u000BòâúµáÅßÄÛ", "t+\u0095<ºÂL Ôñ"), 0, false), delegate
			{
				base.Close();
			});
			manageButton = new ThemedButton(AppServices.Localizer.Translate(Decode("ÇãðôðÁ\u0083ãÞ\u00A0\u009Aµ¶¬\u0086\u0084·\u0093ce\u007Fp0`HZN", "nc[Vß¥I\u0001\u0006ðÕjw"), 0, false));
			// On Mac only, the manage button gets an explicit width fitted to its label.
			if (AppServices.Platform.IsMac)
			{
				FitButtonWidth(manageButton);
			}
			manageButton.Clicked += delegate
			{
				ManageEngines();
			};
			engineRow = new HBox();
			engineLabel = new ThemedLabel(AppServices.Localizer.Translate(Decode("", "V\u001DF]õ©jéº¬"), 0, false));
			engineRow.PackStart(engineLabel);
			engineComboBox = new ThemedComboBox();
			using (List<WelreLio.Model.SearchEngine>.Enumerator enumerator = SessionContext.WebSearch.Engines.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					WelreLio.Model.SearchEngine current = enumerator.Current;
					engineComboBox.Items.Add(current.Name);
				}
			}
			engineRow.PackStart(engineComboBox);
			// Restores the engine used in the last search.
			engineComboBox.SelectedIndex = SessionContext.WebSearch.SelectedEngineIndex;
			engineComboBox.SelectionChanged += delegate
			{
				UpdateSearchButton();
			};
			engineRow.PackStart(manageButton);
			// Sets the initial button state for the prefilled query and the restored selection.
			UpdateSearchButton();
			mainBox = new VBox();
			mainBox.PackStart(queryEntry);
			mainBox.PackStart(engineRow);
			Content = mainBox;
			base.Width = dialogWidth;
			Shown += OnShown;
		}
		private void UpdateSearchButton()
		{
			// SelectedIndex is −1 when nothing is selected; the range check guarantees that Search
			// can index Engines safely.
			DefaultButton.Sensitive = engineComboBox.SelectedIndex > -1 && engineComboBox.SelectedIndex < SessionContext.WebSearch.Engines.Count && queryEntry.Text.Length > 0;
		}
		private void OnShown(object sender, EventArgs args)
		{
			// Selecting all of the prefilled query lets typing replace it at once.
			queryEntry.SetFocus();
			queryEntry.SelectionStart = 0;
			queryEntry.SelectionLength = queryEntry.Text.Length;
		}
		private void Search()
		{
			WelreLio.Model.SearchEngine engine = SessionContext.WebSearch.Engines[engineComboBox.SelectedIndex];
			// WebUtility.UrlEncode turns "a b&c" into "a+b%26c".
			string text = WebUtility.UrlEncode(queryEntry.Text);
			// The placeholder is swapped for a token, and string.Format then inserts the encoded
			// query into the format items of the result; any literal braces in the template would
			// be read as format syntax.
			PlatformUtils.OpenUrl(string.Format(engine.UrlTemplate.Replace(WelreLio.Model.SearchEngine.QueryPlaceholder, Decode("§Ó\u0097", "(\u0094ÈW")), text), true);
			// Saved only after the URL is opened, so a cancelled dialog keeps the previous choice.
			SessionContext.WebSearch.SelectedEngineIndex = engineComboBox.SelectedIndex;
			base.Close();
		}
		private void ManageEngines()
		{
			// Passes this dialog to the preferences dialog, presumably so edits can be reflected
			// through ReloadEngines.
			PreferencesDialog value = new PreferencesDialog(DesktopApp.SearchEnginesPage, this);
			value.ShowFor(this);
		}
		public void ReloadEngines()
		{
			// Rebuilds the items in engine order, so combo indices keep matching Engines indices.
			engineComboBox.Items.Clear();
			foreach (WelreLio.Model.SearchEngine item in SessionContext.WebSearch.Engines)
			{
				engineComboBox.Items.Add(item.Name);
			}
		}
		public void FitButtonWidth(Xwt.Button button)
		{
			// Preferred width plus 10 units of padding.
			button.WidthRequest = button.Surface.GetPreferredSize().Width + 10.0;
		}
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((int)(c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
