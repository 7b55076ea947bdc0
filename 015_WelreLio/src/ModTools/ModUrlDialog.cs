/*
 * Dialog that edits a mod name and URL, laid out as labels and entries in a table. The OK button
 * is enabled only while the URL passes UrlHelper.IsUrl and starts with one of two fixed prefixes.
 * The check runs on each edit of the URL entry and whenever ModUrl is assigned.
 */
using System;
using Xwt;

namespace WelreLio.ModTools {

	public class ModUrlDialog : DialogWindow {
		Xwt.TextEntry nameEntry;
		Xwt.TextEntry urlEntry;

		/// <summary>
		/// Setting the name does not re-run the OK check, because only the URL affects it.
		/// </summary>
		public string ModName {
			get { return nameEntry.Text; }
			set { nameEntry.Text = value; }
		}


		public string ModUrl {
			get { return urlEntry.Text; }
			set {
				urlEntry.Text = value;
				UpdateOkButton();
			}
		}


		public ModUrlDialog() {
			// InitDecl creates urlEntry, so it must run before the Changed handler is attached or
			// the subscription would hit a null entry.
			InitDecl();

			urlEntry.Changed += (sender, e) => {
				UpdateOkButton();
			};
		}


		/// <summary>
		/// Both tests must pass. The prefix tests use the culture-sensitive StartsWith(string)
		/// overload.
		/// </summary>
		private void UpdateOkButton() {
			OkButton . Sensitive = WelreLio.Utilities.UrlHelper.IsUrl (urlEntry.Text) && (urlEntry.Text.StartsWith (Decrypt("¾©\u0090\u009BÈÖ.", "Ì9ôÛäâ@\u008F"))||urlEntry.Text.StartsWith (Decrypt("³´+\u000F\u0019àã\u0019", "µ´)b\u0018ÏÜ\u001C")));
		}


		/// <summary>
		/// Same scheme as ModPublishDialog.Decrypt: XOR with a seed taken from the first four key
		/// chars plus 7 per index, modulo 255.
		/// </summary>
		private static string Decrypt(string text, string key) {
			unchecked {
				char number = (char)(key [0] + key [1] + key [2] + key [3]);
				char[] chars = text.ToCharArray ();
				for (int charIndex = 0; charIndex < chars.Length; charIndex++) {
					chars [charIndex] = (char)(chars [charIndex] ^ (number + charIndex * 7) % 255);
				}
				return new string (chars);
			}
		}


		private void InitDecl() {
			Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("¾kh|xy\u000BaRT /*\u00133\0\u001B\u001D\u0010îóý»ÙÍÎÁ×Ö¨¹\u0084©\u008D\u0099\u0095\u0085\u008Aohg", ""), 0, false);
			Width = 350;

			SetButtons(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("°uebrsJRWKDP@", ""), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("°uebrsJRWKDP@", ""), 0, false));

			nameEntry = new global::WelreLio._xxxxx_xx____x___x_____.StyledTextEntry{ WidthRequest = 300 };
			urlEntry = new global::WelreLio._xxxxx_xx____x___x_____.StyledTextEntry{ WidthRequest = 300 };

			// Table.Add takes column then row: labels go in column 0 and entries in column 1, on
			// rows 0 and 2, so row 1 stays empty as a gap.
			var box = new Xwt.Table ();
			// The visible label is the localized text followed by a one-character decoded suffix.
			box.Add (new global::WelreLio.Widgets.ThemedLabel (global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("Ó÷ÄÀÜÝï\u0085®¸¼\u0083\u008E·\u0097ex`\u007FsPX\u001Cw!*+", "__1§\u008Cï"), 0, false) + Decrypt("Ú", "")), 0, 0);
			box.Add (nameEntry, 1, 0);
			box.Add (new global::WelreLio.Widgets.ThemedLabel (global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("³\u0097ga{|\u000CdQY_\")\u00164\u0005\u0018\0\u001F\u0013ðø¼ØÄÃÜÐÏ°", "\u0006BgH£®§A%«"), 0, false) + Decrypt("Î", "\r¾Àh-")), 0, 2);
			box.Add (urlEntry, 1, 2);



			Content = box;
		}
	}
}
