/*
 * Collects a name and a URL in two text entries, laid out in a two-column table. The control
 * __x__xxx_x__xx__x_x___ is sensitive only while the URL passes __xx_xxx_x_______xx_ and starts
 * with one of two prefixes. The check runs when urlEntry changes and when UrlText is assigned. The
 * name text plays no part in it.
 */
using System;
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____
{
	public class NameAndUrlDialog : _x_x_xx__x__x_xx__x_x_x
	{
		TextEntry nameEntry;
		TextEntry urlEntry;

		public string NameText
		{
			get
			{
				return nameEntry.Text;
			}
			set
			{
				nameEntry.Text = value;
			}
		}

		public string UrlText
		{
			get
			{
				return urlEntry.Text;
			}
			set
			{
				urlEntry.Text = value;
				UpdateOkButton();
			}
		}

		public NameAndUrlDialog()
		{
			// BuildGui must run first, because it creates urlEntry, which is null until then.
			BuildGui();
			urlEntry.Changed += (sender, e) =>
			{
				UpdateOkButton();
			};
		}

	    private void UpdateOkButton()
	    {
		    // Both parts must hold. If the first is false, StartsWith is never evaluated. The
		    // prefixes are rebuilt by DecodeString on every call.
		    __x__xxx_x__xx__x_x___.Sensitive = WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x.__xx_xxx_x_______xx_(urlEntry.Text, false) &&
		                                        (urlEntry.Text.StartsWith(DecodeString("¸£ª\u0095ÖÜÕ", "ßuõ\u0085îVÒ¨\u0095Íê(")) || urlEntry.Text.StartsWith(DecodeString("\u0005\0\u000Fòúª¸±", "\tM?EA<8")));
	    }

		void BuildGui()
		{
			Title = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("z,-?5\u0006F\"\u0017\u0013åì÷ÜÎÃÞÚÕ\u00AD¾¢ö\u009A\u0088\u0089\u0084\u0094jdeHmI]QI6 5$", "ÃÁ®\n®"), 0, false);
			Width = 350;
			__xx_x____xx_x_x(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("", ""), 0, false), WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("", ""), 0, false));
			nameEntry = new _x_xx_xxxx___x_xxx___xxx{WidthRequest = 300};
			urlEntry = new _x_xx_xxxx___x_xxx___xxx{WidthRequest = 300};

			var table = new global::Xwt.Table();

		    table.Add(new _xxxx__xxx_xx_____xxx_(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("ξ·°É¼ª¼", ";ØÞæâÁÃÞ"), 0, false) + DecodeString("\u0095", "X.^Ên")), 0, 0);
		    table.Add(nameEntry, 1, 0);

		    table.Add(new _xxxx__xxx_xx_____xxx_(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("\u001E\u0008\t\u0003\u0019\u001AªÆó÷ÁÀËðÒ§º¾±±\u0092\u009EÚºgnc}lU", "ÝÎß"), 0, false) + DecodeString("×", "\tc_\"9{ªg\u001Bv>ð\u00904")), 0, 2);
		    table.Add(urlEntry, 1, 2);

		    Content = table;
	    }

	    /// <summary>
	    /// Sums the first four chars of keyText into a 16-bit key, so keyText needs at least four
	    /// chars. Char i is then XORed with (key + 7i) % 255, which changes only its low eight
	    /// bits. For example, key 394 gives masks 139, 146 and 153 for i = 0, 1 and 2.
	    /// </summary>
	    static string DecodeString(string text, string keyText)
	    {
			var key = (char) (keyText[0] + keyText[1] + keyText[2] + keyText[3]);
		    var chars = text.ToCharArray();

		    for (var i = 0; i < chars.Length; i++)
				chars[i] = (char) (chars[i] ^ (key + i * 7) % 255);

            return new string(chars);
	    }
	}
}
