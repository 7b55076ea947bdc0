/*
 * Holds one node of a tree of nodes of its own type, with a kind value that picks how its display
 * text is built. The text method either asks a helper object for text from the given source or
 * looks text up by a key ending in a stored string. It then cuts any result over 40 characters and
 * adds one of two suffixes, chosen by whether another stored string contains a marker. A read-only
 * property returns text for the first item of one type in the helper's collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx;
using WelreLio.___xx_xxx_________xx_x__;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	public class ____x_x_x_x_xxxxx___x_x_
	{
		public _xxx__x_x_xxxx__x___x___ _x_xxxxx_x_xx_x__x_xxxxx
		{
			get;
			set;
		}

		public __x___xxx_xx____x_xxx__x __xxx____xxx_xxx______
		{
			get;
			set;
		}

		public __xx_xx___xx__xxxxx _xx___xx____x_xx_x______
		{
			get;
			set;
		}

		/// <summary>
		/// Child nodes of this same type; nothing here creates the list, so it stays null until a
		/// caller sets it.
		/// </summary>
		public List<____x_x_x_x_xxxxx___x_x_> _xxxxxxx_x__x_x__xx_x_
		{
			get;
			set;
		}

		public string __x____xxxxxx__xxx_____x(_x_xx_x___x____x___x___ source)
		{
			var text = string.Empty;
			// Any kind other than the two handled yields an empty string, which skips truncation.
			if (_x_xxxxx_x_xx_x__x_xxxxx == _xxx__x_x_xxxx__x___x___.__xx__x_x_____xx_x_x__x__x_xx)
			{
				text = __xxx____xxx_xxx______.____xx____xx_x_xx_x__xx(source);
			}
			else if (_x_xxxxx_x_xx_x__x_xxxxx == _xxx__x_x_xxxx__x___x___._x___x_xxxx____x__x__x)
			{
				text = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("§\u0094\u0096u)", ",\u0088ÂsEñEB¹") + ___x_x__xxxx_x_xx__xxx_x, 0, false);
			}
			else
			{
				text = "";
			}
			// Example: 55 characters of text keep the first 40, trimmed at both ends, plus a
			// suffix; 40 or fewer come back unchanged.
			if (text.Length > 40)
			{
				if (__xxx__x___x___xxxxx____ != null && __xxx__x___x___xxxxx____.Contains(Decode("Ó", "")))
				{
					return text.Substring(0, 40).Trim() + Decode("¯¦¡´", "");
				}
				return text.Substring(0, 40).Trim() + Decode("åü÷", "~ÓÚ\u009Eèpe\u0095");
			}
			return text;
		}

		public string _xxx____xx__x_x_x__x_xx
		{
			get
			{
				// Returns an empty string instead of throwing when the helper or its collection is
				// null, or when no item of the wanted type exists.
				if (__xxx____xxx_xxx______ == null || __xxx____xxx_xxx______.____x__xxxx__xx_x___x_x == null)
				{
					return "";
				}
				var firstItem = __xxx____xxx_xxx______.____x__xxxx__xx_x___x_x.OfType<_x____xxxx_xxx_x_xx_x___>().FirstOrDefault();
				if (firstItem == null)
				{
					return "";
				}
				return _x_____x_x_x_x_x_xxx__xx.__x____xx___xx__xxxx_x__(firstItem);
			}
		}

		/// <summary>
		/// Only the first four key characters count: each input character is XORed with (their sum
		/// + 7 × index) mod 255.
		/// </summary>
		private static string Decode(string input, string key)
		{
			var num = (char)(key[0] + key[1] + key[2] + key[3]);
			var array = input.ToCharArray();
			for (var i = 0; i < array.Length; i++)
			{
				array[i] = ((char)(array[i] ^ ((num + i * 7) % 255)));
			}
			return new string(array);
		}

		public string __xxx__x___x___xxxxx____
		{
			get;
			set;
		}

		public string ___x_x__xxxx_x_xx__xxx_x
		{
			get;
			set;
		}

		public string ___x_xx_xx_xx___x______
		{
			get;
			set;
		}

		public string _xx__xxx___xx___x_x__
		{
			get;
			set;
		}
	}
}
