/*
 * Builds a dialog where the user types a query, picks a service from a shared static list, and
 * passes on a URL built from that service's template. InitializeComponents wires every control.
 * UpdateOkButton reruns on text and selection changes, so the confirming action is enabled only
 * for valid input. AskQuery formats the URL, saves the chosen index back to the shared state, then
 * closes. DecodeString turns the scrambled literals into text before they are handed to GetText.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
	public class AiQueryMessageBox : __xx__xx___x____x_______
	{
		#region Fields

		private TextEntry queryEntry;
		private ComboBox serviceComboBox;
		private VBox mainBox;
		private HBox optionsBox;
		private Button settingsButton;
		private int dialogWidth = 300;
		/// <summary>
		/// The title text is resolved once per instance by this field initializer, before the
		/// constructor body runs.
		/// </summary>
		private string dialogTitle = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("DnoysD\u0004f]]\u0015(5)\u0001\u00014\u001E\u001Féãô´õÁÛÚØ", "ùEòÍ\u001E\u000EàW÷:§Í¢*"), 0, false);
		private Label serviceLabel;
		#endregion

		#region Constructors

		public AiQueryMessageBox(string initialText)
		{
			InitializeComponents(initialText);
		}

		#endregion

		#region Methods

		private void InitializeComponents(string query)
		{
			Title = dialogTitle;
			queryEntry = new _____xx_xxxx______xx_xx() { Text = query };

			queryEntry.Changed += delegate
			{
				UpdateOkButton();
			};

			_x__xxx___xx_x____x__xxx(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("µ\u0091akar2tOSkZ'?73&\0\u0011\u001B\u0011â¢ÀÿÀÚÌÞ", "\u008F!uË\u0018,\""), 0, false), delegate()
			{
				AskQuery();
			});

			_x_xx___x__xx_xxx_______(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("", "-\u008B\u000Bíó\u00956"), 0, false), delegate()
			{
				Close();
			});

			settingsButton = new _x_x_xx__x_xxxx_x__xxxxx(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("äÎÏÙÓ¤ä\u0086½½µ\u0088\u0095\u0089`bUq~JBS\u0015\u0007-9#", "e9á £û"), 0, false));
			// The button is widened only when the accessibility feature is on; otherwise it keeps
			// its default size.
			if (global::WelreLio.AppInfo.Features.AccessibilityEnabled)
			{
				FitButtonWidth(settingsButton);
			}

			settingsButton.Clicked += delegate
			{
				ShowSettings();
			};

			optionsBox = new HBox();
			serviceLabel = new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("sW$ <=O?\n\u0014.áêàúÈãÇÔÐ¬\u00ADÿ\u008Bº\u0087\u009F\u0097\u0093FdvqqC", "\u0018JT\u0080"), 0, false));
			optionsBox.PackStart(serviceLabel);
			serviceComboBox = new __x_xxxx_xx_xx___x__xx_();
			foreach (WelreLio._x_x___x_xx_xx_xx______x.__xxxx__xx_xx_xxxx_xx_x item in __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_x___x_x_x__xxx__xxx_)
			{
				serviceComboBox.Items.Add(item._xx_xxxx__xx_x___x___xx);
			}
			optionsBox.PackStart(serviceComboBox);
			// Restores the index that AskQuery saved, so the service chosen last time is
			// preselected.
			serviceComboBox.SelectedIndex = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_x____xx__x_xx___xx_xx;
			serviceComboBox.SelectionChanged += delegate
			{
				UpdateOkButton();
			};

			optionsBox.PackStart(settingsButton);
			// Must run after the combo box exists and has its index, because UpdateOkButton reads
			// both the selection and queryEntry.
			UpdateOkButton();
			mainBox = new VBox();
			mainBox.PackStart(queryEntry);
			mainBox.PackStart(optionsBox);
			Content = mainBox;
			Width = dialogWidth;
			Shown += OnShown;
		}

		/// <summary>
		/// Enabled only when the index lies in 0..Count-1 and the text is non-empty. With three
		/// services, an index of -1 (nothing selected) or an empty entry disables it.
		/// </summary>
		private void UpdateOkButton()
		{
			___x_xx_x____xx_x_x_xxxx.Sensitive = serviceComboBox.SelectedIndex > -1 && serviceComboBox.SelectedIndex < __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_x___x_x_x__xxx__xxx_.Count && queryEntry.Text.Length > 0;
		}

		private static string DecodeString(string encoded, string seed)
		{
			// The key is the sum of the seed's first four chars, wrapped to 16 bits by the cast,
			// so a seed shorter than four chars throws IndexOutOfRangeException.
			char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// Each char is XORed with (key + 7i) mod 255, which only changes its low eight
				// bits; for i = 2 the mask is (key + 14) mod 255. Decoding again with the same
				// seed restores the input.
				chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
			}
			return new string(chars);
		}

		private void OnShown(object sender, EventArgs args)
		{
			// Selecting all text on show lets typing replace the initial query at once.
			queryEntry.SetFocus();
			queryEntry.SelectionStart = 0;
			queryEntry.SelectionLength = queryEntry.Text.Length;
		}

		private void AskQuery()
		{
			WelreLio._x_x___x_xx_xx_xx______x.__xxxx__xx_xx_xxxx_xx_x service = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_x___x_x_x__xxx__xxx_[serviceComboBox.SelectedIndex];
			// WebUtility.UrlEncode turns spaces into '+' and percent-escapes reserved characters,
			// so the text can sit inside a URL.
			string encodedText = System.Net.WebUtility.UrlEncode(queryEntry.Text);
			// After one Replace, the template is used as the format string, so the encoded text
			// fills its format items.
			_x__xxx_x_x__xxxx__xxx__._____xxx_xxx_xx___x___xx(string.Format(service._xxxx_x__xxxxxx_xx___.Replace(WelreLio._x_x___x_xx_xx_xx______x.__xxxx__xx_xx_xxxx_xx_x.____xx_x_xxxx_x_xxx_xxxx, DecodeString("ç\u0093×", "£-Ýí&§\u0011Õ(")), encodedText), true);

			// Saved before Close so the next dialog preselects this choice.
			__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_x____xx__x_xx___xx_xx = serviceComboBox.SelectedIndex;
			Close();
		}

		private void ShowSettings()
		{
			_xx_x_x____xx_xx___x__x settingsDialog = new _xx_x_x____xx_xx___x__x(__x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___, this);
			settingsDialog.__xxxxxxxx___xx__x_xxxxx(this);
		}

		public void ReloadServices()
		{
			// Items are rebuilt in list order, which keeps combo indices equal to the list
			// positions that UpdateOkButton and AskQuery index by.
			serviceComboBox.Items.Clear();
			foreach (WelreLio._x_x___x_xx_xx_xx______x.__xxxx__xx_xx_xxxx_xx_x item in __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_x___x_x_x__xxx__xxx_)
			{
				serviceComboBox.Items.Add(item._xx_xxxx__xx_x___x___xx);
			}
		}

		public void FitButtonWidth(Button button)
		{
			// Uses the preferred width plus 10 pixels of padding. The width comes from the current
			// label, so call this after the text is set.
			button.WidthRequest = button.Surface.GetPreferredSize(false).Width + 10;
		}

		#endregion
	}
}
