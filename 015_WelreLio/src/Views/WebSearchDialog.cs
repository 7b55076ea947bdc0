/*
 * Lets the user type a query, pick a search engine from a shared list and open the resulting
 * search URL. Build wires the entry and combo box so every edit or selection change re-checks
 * whether the search button is enabled. When the dialog is shown, the entry gets focus with its
 * text selected. Search builds the URL from the chosen engine's template, writes the chosen index
 * back to the shared settings so the next dialog starts on it, and closes. The settings button
 * constructs another window with this dialog passed in, and ReloadEngines refills the combo from
 * the shared list.
 */
using System;
using System.Net;
using Xwt;
using WelreLio;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
namespace WelreLio.Views
{
	public class WebSearchDialog : ____x_______xxx_________
	{
		private TextEntry _searchEntry;

		private ComboBox _engineCombo;

		private VBox _mainBox;

		private HBox _engineBox;

		private Button _settingsButton;

		private Label _engineLabel;

		private int _dialogWidth = 300;

		private string _title = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("8êëý÷ø\u0088úÑÙ\u0091¬±¥½\u008D¨\u009A\u009Bnfw9JLX__", ""), 0, false);

		public WebSearchDialog(string searchText)
		{
			Build(searchText);
		}

		private void Build(string searchText)
		{
			base.Title = _title;
			_searchEntry = new _xx___xxx_x__xxxx_xx();
			_searchEntry.Text = searchText;
			_searchEntry.Changed += delegate
			{
				UpdateSearchButton();
			};
			__xx_x_x_xxxx____xx_x_(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("", "Q$>)×OK2ä+z"), 0, false), new Action(Search));
			___xx_xxxx_x_x__x_x__x(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("YW]DXPk\u000F?5\u0012\r", "\u0011=ÍþÄä»ØÛ"), 0, false), delegate
			{
				Close();
			});
			_settingsButton = new _x_xx__xxxxxx_x_x_x_xx_x(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("f@Q[Q\"b\u0004?\u0003;\n\u0017\u000FçãÖðÁËÁÒ\u0092\u0086®¸¬", "ÀÄÅÖIÞ:\u0015m\u009A"), 0, false));
			// The settings button is widened to fit its text only when the platform flag is set.
			if (WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__)
			{
				FitButtonWidth(_settingsButton);
			}
			_settingsButton.Clicked += delegate
			{
				OpenSettings();
			};
			_engineBox = new HBox();
			_engineLabel = new _x___xx__x_xx_____(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("©\u009D\u009Aoev6HCOg^#;3?\u001A\u000C\r\u001F\u0015æ¦ÜóüÖÈÚü®\u00A0§»¹", "H¦¤Z\u0018³·ÑÀ\u008C"), 0, false));
			_engineBox.PackStart(_engineLabel);
			_engineCombo = new _x_x_xxxx_xx__xx_xxxx_();
			foreach (_xx_xx_x_xx_x__x_x___xx_ item in __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_x__xxx_x__x_xx__x__)
			{
				_engineCombo.Items.Add(item.__x____xx___xxx_xx__xxxx);
			}
			_engineBox.PackStart(_engineCombo);
			// The combo starts on the last-used index from the shared settings, which Search
			// updates.
			_engineCombo.SelectedIndex = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___xx_xx___xx_xxxxx_xx;
			_engineCombo.SelectionChanged += delegate
			{
				UpdateSearchButton();
			};
			_engineBox.PackStart(_settingsButton);
			UpdateSearchButton();
			_mainBox = new VBox();
			_mainBox.PackStart(_searchEntry);
			_mainBox.PackStart(_engineBox);
			Content = _mainBox;
			base.Width = _dialogWidth;
			base.Shown += OnShown;
		}

		private void UpdateSearchButton()
		{
			// The button is enabled only for an index in [0, Count) and a non-empty query. With
			// three engines, an index of -1 or 3, or an empty entry, disables it.
			__xxxx___xxx__xxx_x_x_x_.Sensitive = _engineCombo.SelectedIndex > -1 && _engineCombo.SelectedIndex < __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_x__xxx_x__x_xx__x__.Count && _searchEntry.Text.Length > 0;
		}

		private void OnShown(object sender, EventArgs args)
		{
			_searchEntry.SetFocus();
			// Selecting the whole pre-filled text lets the first keystroke replace it.
			_searchEntry.SelectionStart = 0;
			_searchEntry.SelectionLength = _searchEntry.Text.Length;
		}

		private void Search()
		{
			_xx_xx_x_xx_x__x_x___xx_ engine = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_x__xxx_x__x_xx__x__[_engineCombo.SelectedIndex];
			// UrlEncode turns spaces into '+' and escapes reserved characters, so 'a b&c' becomes
			// 'a+b%26c'.
			string text = WebUtility.UrlEncode(_searchEntry.Text);
			// The placeholder token in the engine template is first replaced by another token,
			// then string.Format fills in the encoded query as argument 0.
			______x__x_xxx_x____x_.__x_x_xxx__x_x__x__xxx__(string.Format(engine._xx_xx_x_xxx_x__x_x____x.Replace(_xx_xx_x_xx_x__x_x___xx_._x_x____xx_x__xx__xxxxx_, Unscramble("'S\u0017", "0³/I\u0006G")), text), true);
			// The index is stored only after the URL is opened, so an open that throws leaves the
			// stored index unchanged.
			__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___xx_xx___xx_xxxxx_xx = _engineCombo.SelectedIndex;
			Close();
		}

		private void OpenSettings()
		{
			_____x_xx__x_x___x_____ settings = new _____x_xx__x_x___x_____(_x___x__x_xxx_xxx__x__xx.______xx_xxx_x_x_x__xxx, this);
			settings._xxxx____xx___xxx_xx__xx(this);
		}

		private static string Unscramble(string value, string key)
		{
			char c = (char)((uint)key[0] + (uint)key[1] + (uint)key[2] + (uint)key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((uint)array[i] ^ (uint)(c + i * 7) % 255u);
			}
			return new string(array);
		}

		public void ReloadEngines()
		{
			// Clearing first keeps a reload from appending duplicate entries.
			_engineCombo.Items.Clear();
			foreach (_xx_xx_x_xx_x__x_x___xx_ item in __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_x__xxx_x__x_xx__x__)
			{
				_engineCombo.Items.Add(item.__x____xx___xxx_xx__xxxx);
			}
		}

		public void FitButtonWidth(Button button)
		{
			// Adds 10 units of padding to the preferred width reported by the button's surface.
			button.WidthRequest = button.Surface.GetPreferredSize().Width + 10.0;
		}
	}
}
