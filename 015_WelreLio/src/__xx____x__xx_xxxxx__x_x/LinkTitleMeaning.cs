/*
 * Builds a link's display title from a source chosen by an enum property, cutting long text to 40
 * characters plus a suffix picked from a second string property; another property turns the first
 * element of one type in a nested collection into a string, and an event-args type carries one
 * link.
 */
using System;
using System.Collections.Generic;
using __xx_xx_xx_____x_xxxx_xx__xx__.___x_xx_xx__x_x____x___x_x___x;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio.__xx____x__xx_xxxxx__x_x.____x_xx_xx_x__x___xx_;
using WelreLio.config;
using WelreLio.data;
using WelreLio.data.counters;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
	public class _xxxx_x_x__x__xx_x_x_xx
	{
		public _x__x___x_x_x_x_x____ _x__xx__xxxxx___xx___ { get; set; }

		public _xx__x_x___xx___x____xx _x_x_xxxxxxxxx_xxxxx__x { get; set; }

        public _xxx___x_x___x___x_x__x_ _xx__xxx_xxx_xx_x__x___x { get; set; }

        public List<_xxxx_x_x__x__xx_x_x_xx> __xxx_x_xxxxx_x____xxx__ { get; set; }

		public string _x__xx_x_x__xx_xxx_____( __x_xx_xx__xxx__x__x_xxx context)
		{

			string theText = string.Empty;

			if (_x__xx__xxxxx___xx___ == _x__x___x_x_x_x_x____._______xx___xx___)
			{
				theText = _x_x_xxxxxxxxx_xxxxx__x._xxx_xx_xx_xxxxx__x_xx_( context);

			}
			else if (_x__xx__xxxxx___xx___ == _x__x___x_x_x_x_x____._x_xxx____x_____xx___)
			{
				theText = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText("ç§*æQJ" + __x__xxxxxxx_xx_x______, 0, false);

			}
			else
				theText = "";
			// Text longer than 40 characters keeps its first 40, trimmed of surrounding
			// whitespace, then gets a suffix; text of 40 or fewer is returned unchanged.
			if (theText.Length > 40)
			{
                // A null property falls through to the fixed suffix.
                if (_xxx__xx_x__xx__x_xxxx__ != null && _xxx__xx_x__xx__x_xxxx__.Contains(DecodeString("\u0012", "æó~Ö*")))
                    return theText.Substring(0, 40).Trim() + DecodeString("\u0091èãö", "ø~&\"\u0095Tïï");
                return theText.Substring(0, 40).Trim() + "Ê£";
			}
				return theText;
		}

		public string ___x___x__xx__xxxxx__x__
		{
			get
			{
				if (_x_x_xxxxxxxxx_xxxxx__x == null || _x_x_xxxxxxxxx_xxxxx__x.___xx_xxx_xxx____xx_x_x == null)
					return "";

				// An empty collection, or one with no element of this type, yields an empty
				// string.
				var file = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<______x__x_x_x__x___xxx_>(_x_x_xxxxxxxxx_xxxxx__x.___xx_xxx_xxx____xx_x_x));
				if (file == null)
					return "";
                return __x_x_x__x_xxxx_x_x_._xx_xx_x_xxx_xxx_______(file);

			}
		}


		public string _xxx__xx_x__xx__x_xxxx__ { get; set; }

		public string __x__xxxxxxx_xx_x______ { get; set; }

		public string _xx_x__xxxx_____x_xxx_ { get; set; }

		public string __xxxx_x_x_xxx_______x_ { get; set; }

        private static string DecodeString(string text, string keyText)
        {
            // keyText needs at least four characters, whose sum forms the key; character i is
            // XORed with (key + 7i) mod 255, so the mask always lies in 0 to 254.
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
            return new string(chars);
        }
    }

	public class ____x_x_xxx____xx___xxxx : EventArgs
	{
		public __xx_x__xxxxx_xx___x_x_ __xx__xx_xxx_x_x_x_x_x_x { get; private set; }

		public ____x_x_xxx____xx___xxxx(__xx_x__xxxxx_xx___x_x_ link)
		{
            __xx__xx_xxx_x_x_x_x_x_x = link;
		}
	}
}
