/*
 * A dialog that collects a name and a key string, and keeps its confirming button enabled only
 * while the key is a valid URL that starts with one of two fixed prefixes. The constructor builds
 * the layout first and then wires the key entry's Changed event. The KeyText setter runs the same
 * check, and callers read the results back through NameText and KeyText.
 */
using System;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio._x_x___xxx_xx___xxx__x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xx__x___x__xxx__xxx
{
	public class KeyEntryDialog : _x____xx_xx_xxx__xxxx_x_
	{
		public string NameText
		{
			get => nameEntry.Text;
			set => nameEntry.Text = value;
		}

		public string KeyText
		{
			get => keyEntry.Text;
			set
			{
				keyEntry.Text = value;
				// Re-checks the button right after a programmatic set, so its state matches the
				// new key.
				UpdateOkButton();
			}
		}

		private TextEntry nameEntry;
		private TextEntry keyEntry;

		public KeyEntryDialog()
		{
			BuildContent();
			// Subscribed only after BuildContent, because keyEntry is null until that method
			// creates it.
			keyEntry.Changed += (sender, args) => UpdateOkButton();
		}

		private void UpdateOkButton()
		{
			___xx_x___x__xxxxx__x_x_.Sensitive = WelreLio.Common.UrlHelper.IsValidUrl(keyEntry.Text, false)
																	  && (keyEntry.Text
																			  .StartsWith(Decode("XCJ5v|u", "\u001Av>a½Þ")) ||
																		  keyEntry.Text
																			  .StartsWith(Decode("\u001B\u000Eõøü¬²\u008B", "¨\t~Cþ"))
																	);
		}

		private void BuildContent()
		{
			Title = __xx_xx_x_x_xx__x___xx__.GetText(Decode("", "Ü!ä\tJþ}\u0088²ë¶\u0096="), 0, false);
			Width = 350;
			_x__x__x_x__xxx______x_x(__xx_xx_x_x_xx__x___xx__.GetText(Decode("", "â\u0088Ã¦&Bn\u0082"), 0, false),
				new string[] { __xx_xx_x_x_xx__x___xx__.GetText(Decode("sMK2\":u!\u0008\u001E\u0014\u001Bé", "+Kâ×\"`\u00848\u0093"), 0, false) });

			nameEntry = new ___xxxxx_xx_______xxx_ { WidthRequest = 300 };
			keyEntry = new ___xxxxx_xx_______xxx_ { WidthRequest = 300 };

			// Each entry is (widget, column, row): labels go in column 0 and entries in column 1,
			// on rows 0 and 2, so row 1 stays empty.
			Content = new Table
			{
				{
					new ___xx_____x_x_x__xx_x_(__xx_xx_x_x_xx__x___xx__.GetText(Decode("§\u0083\u0090\u0094o` X}MKV]z()$4\u000B\u0007\u0004\u0004PËíþÿ", "ç%Ûú\u0083"), 0, false) + Decode(">", "tò¿ÜgEw\u007Fî")), 0, 0
				},
				{
					nameEntry, 1, 0
				},
				{
					new ___xx_____x_x_x__xx_x_(__xx_xx_x_x_xx__x___xx__.GetText(Decode("GcptpA\u0003yZ,(72\u001B\u000B\u0008\u0003\u0015èæûå³åÏÖË¥´½", "ó_Hg25YÔïÙä"), 0, false) + Decode("\u0089", "#wò&q\u0012\u008C")),
					0, 2
				},
				{
					keyEntry, 1, 2
				}
			};
		}

		/// <summary>
		/// The seed is the sum of the key's first four characters, wrapped to 16 bits. Character i
		/// is XORed with (seed + 7i) mod 255, so a seed of 300 gives masks 45, 52, 59 and so on.
		/// Applying the same key twice restores the input.
		/// </summary>
		static string Decode(string s, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = s.ToCharArray();

			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}

			return new string(chars);
		}
	}
}
