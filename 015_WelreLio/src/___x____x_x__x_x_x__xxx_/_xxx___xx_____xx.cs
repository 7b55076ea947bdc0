/*
 * Builds display text for a node that can hold child nodes of its own type. A mode property picks
 * the source: one mode asks the referenced object to build text from the given context, another
 * calls a static GetText with a prefix from TMT plus a stored string, and any other mode gives an
 * empty string. A separate property gives text for the first item of a given type in the
 * referenced object's collection. Literal strings in the class pass through TMT before use.
 */
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio.___x____x_x__x_x_x__xxx_._xxxxxxx_x__xxxx___xx;
using WelreLio.___x____x_x__x_x_x__xxx_.___x_xxxx___x_x_xxxx__x;
using WelreLio.___x____x_x__x_x_x__xxx_._x__xx_x_xx______xxx__xx;
using WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x;
using WelreLio.___x____x_x__x_x_x__xxx_._x_xxxxx_x__x_x__x__x__x;
using WelreLio.___x____x_x__x_x_x__xxx_._x____x_xx___xxx____x__;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._xx__xxxx_x_xxxx_x___x__;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class _xxx___xx_____xx
    {
		public __x___xx__xx__xxx___xxx __xxxx_x__xx____xx__x_xx { get; set; }

		public WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._xxxxxxx_x__xxxx___xx _x_x_xxxxxxxxx_xx_x_xxxx { get; set; }

		public _xxx__x__x__x_xxx_x_x___ __x_x_x_xx_x___x_xx_x__ { get; set; }

		public List<_xxx___xx_____xx> _xxx_x_x_xxx__xx_x__xx { get; set; }

		public string _xxx___xx_xxxx_x_xx___x_(_xx___xxxx_xx_x___x____ context)
	    {
		    string t;

			if (__xxxx_x__xx____xx__x_xx == __x___xx__xx__xxx___xxx.__x___xxxxxxxxxxx_xx__)
			{
			    t = _x_x_xxxxxxxxx_xx_x_xxxx.___x_xxxx___x_x_xxxx__x(context);
		    }
			else if (__xxxx_x__xx____xx__x_xx == __x___xx__xx__xxx___xxx._xxx__xx_xxx_x_x__x_xx)
		    {
			    t = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(TMT("Mb``2", "") + _xxx_x_xx___xx____x__xx, 0, false);
		    }
		    else
		    {
			    t = "";
		    }

			// Text of 40 characters or fewer is returned unchanged; for 55 characters the first 40
			// are kept and trimmed, so the part before the suffix can be shorter than 40.
			if (t.Length > 40)
		    {
			    // When this property is null, the check is skipped and the second suffix is used.
			    if (______x_x__x__xxxx_xxx_ != null && ______x_x__x__xxxx_xxx_.Contains(TMT("J", "\u0010¢ÜØ+Â")))
			    {
				    return t.Substring(0, 40).Trim() + TMT("axsF", "");
			    }
			    return t.Substring(0, 40).Trim() + TMT("ÝÔ,", "ã\u0010Ï0\u000F<\u0082êýkHc`");
		    }

		    return t;
	    }

		public string ______x_x_x__xx_xxx____x
	    {
		    get
		    {
			    if (_x_x_xxxxxxxxx_xx_x_xxxx == null)
			    {
				    return "";
			    }

			    if (_x_x_xxxxxxxxx_xx_x_xxxx.__xxxxxxxxxxx_x_x_xx_x__ == null)
			    {
				    return "";
			    }

				// Only the first element of this type counts; later ones are ignored, and a null
				// link or no match gives an empty string.
				_xx__xxxx_x_xxxx_x___x__ item = _x_x_xxxxxxxxx_xx_x_xxxx.__xxxxxxxxxxx_x_x_xx_x__.OfType<_xx__xxxx_x_xxxx_x___x__>().FirstOrDefault();

				if (item == null)
			    {
				    return "";
			    }

			    return ___x_xx_x__x_xx____xx___.___xx_xx__x______xxx__xx(item);
		    }
	    }

		private static string TMT(string text, string key)
	    {
		    // b is the sum of key[0] to key[3], so key must have at least four characters.
		    char b = (char)(key[0] + key[1] + key[2] + key[3]);
		    var data = text.ToCharArray();
		    for (int i = 0; i < data.Length; ++i)
			{
				// Character i is XORed with (b + 7i) % 255; for i = 2 that is (b + 14) % 255. The
				// same call on the result gives back the input.
				data[i] = (char)(data[i] ^ ((b + (i * 7)) % 255));
			}
			return new string(data);
	    }

		public string ______x_x__x__xxxx_xxx_ { get; set; }

		public string _xxx_x_xx___xx____x__xx { get; set; }

		public string _____x__x__x___x__xx___x { get; set; }

		public string _____xx_xx_____xxx_xx_ { get; set; }
	}
}
