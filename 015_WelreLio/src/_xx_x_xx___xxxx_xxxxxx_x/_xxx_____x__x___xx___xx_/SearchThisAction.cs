/*
 * Defines the command registered as "Edit.SearchThis". It takes the text that
 * _xxxx___xx_xxxxxx_xxx_x_._xx__xx___xxxx_x__x_x_x_ produces from _____x_xxx__x_x_x_xxx__x, trims
 * it, and hands it to __x_x___x__x__x_xxx_x_x.__xx_x_xxxx_xx__xx_____. The availability check, the
 * label method and the run method all read that text through the same call with false, so they
 * agree on whether there is anything to use. A private Decode helper turns stored character
 * strings into the strings passed to Localization.GetText.
 */
using System;
using WelreLio.__xx_x_x__x__xxx__x___.________x;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.__xx_x_xx_xx_x_xxx_x_.__xx_x_x_x__xx___x_xx__x_;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	[______x_x__xxx___xxx__x_("Edit.SearchThis")]
	public class SearchThisAction : _xx_xxxx_xxxxxxxx__xxx_
	{
		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ parameter)
		{
			// Available only when all four conditions hold. The null test on
			// ____x_xx_x_x__xxxxx_x_x comes before its nested member is read, so && short-circuits
			// instead of dereferencing null.
			if (_x_x__x_xx___xxxx__x____
				&& ____x_xx_x_x__xxxxx_x_x != null && ____x_xx_x_x__xxxxx_x_x._x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._xxx__xxx_xx_xxxx_x__x_
				&& _xxxx___xx_xxxxxx_xxx_x_.___x_xx__x_x__xx_xx_xx_ == false
				&& string.IsNullOrWhiteSpace(_xxxx___xx_xxxxxx_xxx_x_._xx__xx___xxxx_x__x_x_x_._xxxxxx_x_x__x___xx__x__(_xxxx___xx_xxxxxx_xxx_x_._____x_xxx__x_x_x_xxx__x, false)) == false)
			{
				return true;
			}
			return false;
		}

		public override string ___x___xxxx___xxxx__xx(_xxx_x___x_x_x_x_x____ parameter)
		{
			var content = _xxxx___xx_xxxxxx_xxx_x_._xx__xx___xxxx_x__x_x_x_._xxxxxx_x_x__x___xx__x__(_xxxx___xx_xxxxxx_xxx_x_._____x_xxx__x_x_x_xxx__x, false);
			content = content.Trim();
			// A blank text or a set ___x_xx__x_x__xx_xx_xx_ gives the label without the text.
			// Otherwise the trimmed text is the format argument, so "  foo " is shown as "foo".
			if (string.IsNullOrWhiteSpace(content) || _xxxx___xx_xxxxxx_xxx_x_.___x_xx__x_x__xx_xx_xx_)
			{
				return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("n[V/(>3p \u0008\u001A\u000E¯Ûê÷ïÇÃæÑ©´", "\u008CqæHj"), 1, false);
			}
			return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), new[] { content });
		}
		/// <summary>
		/// Sums the first four characters of key into one value, then XORs the character at index i
		/// with (sum + 7 * i) % 255. For example, with a sum of 300, index 2 is XORed with 314 %
		/// 255 = 59. Applying it again with the same key restores the input. The key needs at least
		/// four characters, or the indexing throws.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char num = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)num + i * 7) % 255);
			}
			return new string(array);
		}

		public override string _xxxx_xx_____x_xx__x___x(_xxx_x___x_x_x_x_x____ parameter)
		{
			return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "[ÑbåH8"), 1, false);
		}

		public override string _xx_____xx__xxx_xxxx_x
		{
			get
			{
				// Appends a decoded suffix to the base value rather than replacing it.
				return base._xx_____xx__xxx_xxxx_x + Decode("ñÓ¯¬¦¸º", "");
			}
		}

		protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ parameter)
		{
			var text = _xxxx___xx_xxxxxx_xxx_x_._xx__xx___xxxx_x__x_x_x_._xxxxxx_x_x__x___xx__x__(_xxxx___xx_xxxxxx_xxx_x_._____x_xxx__x_x_x_xxx__x, false);
			// Trimmed the same way as in the label method, so the text handed over matches the
			// text shown.
			text = text.Trim();

			__x_x___x__x__x_xxx_x_x.__xx_x_xxxx_xx__xx_____.SetFocus();
			__x_x___x__x__x_xxx_x_x.__xx_x_xxxx_xx__xx_____._____xx_x_xxxxx_x_x__xxx = text;
		}
	}
}
