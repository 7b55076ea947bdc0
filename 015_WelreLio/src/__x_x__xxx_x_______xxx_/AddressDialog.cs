/*
 * Shows a small dialog with two text fields, a name and an address, laid out in a table. The
 * address field feeds a check that enables the dialog's primary button only for an address that
 * passes a URL test and starts with one of two prefixes. BuildLayout must run before the
 * constructor attaches the address-change handler, because the handler needs the entry that
 * BuildLayout creates.
 */
using System;
using WelreLio.__x_x__xxx_x_______xxx_;
using WelreLio.__xx_________xxxx___xxxx;
using WelreLio._x__x_x__x_x_x__x____x;
using WelreLio._x__x_xx___x___xxx__xxx_;
using Xwt;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	public class AddressDialog : WelreLio._xx_x_xx___xxxx_xxxxxx_x.___xx_____xx_xx____x__
	{
		private TextEntry _nameEntry;
		private TextEntry _addressEntry;

		public string EntryName
		{
			get
			{
				return this._nameEntry.Text;
			}
			set
			{
				this._nameEntry.Text = value;
			}
		}

		/// <summary>
		/// Setting the address also re-runs the button check, so a value placed here from code
		/// updates the button in the same way as typing does.
		/// </summary>
		public string Address
		{
			get
			{
				return this._addressEntry.Text;
			}
			set
			{
				this._addressEntry.Text = value;
				this.UpdateSensitivity();
			}
		}

		/// <summary>
		/// The order matters here: _addressEntry is null until BuildLayout has run, so subscribing
		/// to Changed any earlier would throw.
		/// </summary>
		public AddressDialog()
		{
			this.BuildLayout();
			this._addressEntry.Changed += delegate(object sender, EventArgs e)
			{
				this.UpdateSensitivity();
			};
		}

		/// <summary>
		/// Both conditions must hold: IsValidUrl is called with false as its second argument, and
		/// the text must also start with one of the two decoded prefixes.
		/// </summary>
		private void UpdateSensitivity()
		{
			this.primaryButton.Sensitive = (WelreLio.Common.UrlHelper.IsValidUrl(this._addressEntry.Text, false) && (this._addressEntry.Text.StartsWith(Decode("ñÔÓÞ\u008F\u0093ì", "ic\u007FMÂÁ»A\u0080")) || this._addressEntry.Text.StartsWith(Decode("", "ó\u000E÷ØÊ"))));
		}

		/// <summary>
		/// Returns the text unchanged when the key has fewer than four characters. Otherwise the
		/// first four key characters are summed into c, and each character at position i is XORed
		/// with (c + 7i) % 255. For example, with c = 100, i = 1 gives 107 and i = 23 gives 261 %
		/// 255 = 6. Because XOR undoes itself, running the same routine again restores the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			if (key.Length < 4) return text;
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}

		private void BuildLayout()
		{
			this.Title = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("æÀÑÛÑ¢â\u009E»\u008F\u0089\u0088\u0093¸khcuHF[E\u0013\u0001%6)\u000F\u000E\0\u0001,ñåáýíÒÄÑÈ", "Ü¤¦z!\u0011\u009Df8«:\""), 0, false);
			base.Width = 350.0;
			this.___x____x___x_x_xxx_____(_x__x__xx_______xxxxx__x.Translator.GetText(Decode("%\u001B\u0001\u0008ìä¿ËþÐÈ", "\u0088\u0080T\n«nÀä¾íæ5Q"), 0, false), new string[]
			{
				_x__x__xx_______xxxxx__x.Translator.GetText(Decode("zJ29;5L*\u0011\u0019\u001Dàà", "\u0088ÕÎ\u000B§Ñ"), 0, false)
			});
			this._nameEntry = new _xx_xx____x__xxxx_x__
			{
				WidthRequest = 300.0
			};
			this._addressEntry = new _xx_xx____x__xxxx_x__
			{
				WidthRequest = 300.0
			};
			// The name row sits in row 0 and the address row in row 2, so row 1 stays empty and
			// leaves a gap. Labels take column 0 and entries take column 1.
			Table table = new Table();
			table.Add(new _x_xx___xxx___xx__xx_x(_x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "\u001F?t\"?¦Ç\u008D)"), 0, false) + Decode("X", "")), 0, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
			table.Add(this._nameEntry, 1, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
			table.Add(new _x_xx___xxx___xx__xx_x(_x__x__xx_______xxxxx__x.Translator.GetText(Decode("¡\u0085\u0092\u0096mn>Z\u007FKMT_\u0004&+&2\r\u0005\u0006\n®ÆêñîÆÙÂ", ""), 0, false) + Decode("u", "Þ\u0003\u001CQE")), 0, 2, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
			table.Add(this._addressEntry, 1, 2, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
			base.Content = table;
		}
	}
}
