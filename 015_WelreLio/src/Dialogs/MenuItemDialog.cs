/*
 * Edits a menu item's command and display text, which sit in a two-column table. The OK button's
 * state is recomputed whenever the text changes, through the Changed event or the Text setter. The
 * command value never affects it. CreateUI must run before the Changed subscription because it
 * creates _text.
 */
using Xwt;
using WelreLio;

namespace WelreLio.Dialogs
{
	public class MenuItemDialog : DialogBase
	{
		TextEntry _command;
		TextEntry _text;

		public string Command
		{
			get { return _command.Text; }
			// Unlike Text, setting Command does not re-check the OK button.
			set { _command.Text = value; }
		}

		public string Text
		{
			get { return _text.Text; }
			set
			{
				_text.Text = value;
				UpdateOkButton();
			}
		}

		public MenuItemDialog()
		{
			CreateUI();

			_text.Changed += (_, __) =>
			{
				UpdateOkButton();
			};
		}

		void UpdateOkButton()
		{
			// OK is enabled only when the text has content and starts with one of two decoded
			// prefixes; the check is case-sensitive and matches by ordinal.
			OkButton.Sensitive = WelreLio.Common.StringHelper.HasText(_text.Text, false) && (_text.Text.StartsWith(Decrypter_(".9 +XF_", "")) || _text.Text.StartsWith(Decrypter_("ÝÈ·º¢âðÉ", "Ø'\u009D\u0018c7ÓPù´¤ø")));
		}

		void CreateUI()
		{
			Title = App.Resources.CommonGetString(Decrypter_("x*+=78H \u0015\u0015ãîõÒðÁÜÜÓ¯¼¼ø\u0098\u008A\u008F\u0082\u0096hf{FoK[WK4.+&", "~=Åº´÷Äà\u0090"), 0, false);
			Width = 350;

			AddButtons(App.Resources.CommonGetString(Decrypter_("¿pxguO\u0006|WK!", ""), 0, false), App.Resources.CommonGetString(Decrypter_("ÐìÔÓÁÛ\u0092\u0080«¿»º\u008A", "píÂqRÞÇ<\u0018"), 0, false));

			_command = new TextEntryEx { WidthRequest = 300 };
			_text = new TextEntryEx { WidthRequest = 300 };

			var table = new Xwt.Table();
			// Rows 0 and 2 are used and row 1 is left empty. Each label joins a looked-up resource
			// string with a separately decoded suffix.
			table.Add(new LabelEx(App.Resources.CommonGetString(Decrypter_("äÎÏÙÓ¤ä\u009C¹±\u0087\u008A\u0091¾mnawvHYG\u0015\u000C(=2", ""), 0, false) + Decrypter_(")", "\u00ADõ\u0010_®")), 0, 0, 1, 1, false, false, Xwt.WidgetPlacement.Fill, Xwt.WidgetPlacement.Fill, -1, -1, -1, -1, -1);
			table.Add(_command, 1, 0, 1, 1, false, false, Xwt.WidgetPlacement.Fill, Xwt.WidgetPlacement.Fill, -1, -1, -1, -1, -1);
			table.Add(new LabelEx(App.Resources.CommonGetString(Decrypter_(".6gY9]s]8]9]x]y]", ""), 0, false) + Decrypter_("g", "9êmË\u0096Ï\u0008ûñ")), 0, 2, 1, 1, false, false, Xwt.WidgetPlacement.Fill, Xwt.WidgetPlacement.Fill, -1, -1, -1, -1, -1);
			table.Add(_text, 1, 2, 1, 1, false, false, Xwt.WidgetPlacement.Fill, Xwt.WidgetPlacement.Fill, -1, -1, -1, -1, -1);

			Content = table;
		}

		/// <summary>
		/// Same per-char XOR as in MasterKeyDialog: the mask is (sum of first four key chars + 7 ×
		/// index) % 255.
		/// </summary>
		private static string Decrypter_(string text, string key)
		{
			char num = (char)(((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]));
			char[] chars = text.ToCharArray();
			for (int k = 0; k < chars.Length; k++)
				chars[k] = (char)(chars[k] ^ (num + k * 7) % 255);

			return new string(chars);
		}
	}
}
