/*
 * A password entry that takes a shared background and text colour at construction. On Windows,
 * when a shared flag is set, it also passes the native helper a style string produced by the local
 * DecodeText.
 */
using WelreLio._xx__xx__x_x_x___x__xxx_;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x
{
	public class StyledPasswordEntry : PasswordEntry
	{
		public StyledPasswordEntry()
		{
			base.BackgroundColor = _xxx__xx__x_xxxxxxxx_x__._x___x___xxx__xx_x_x;
			base.TextColor = _xxx__xx__x_xxxxxxxx_x__._xx___x__x_xx_x_x__xxx__;
			if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows && __x_xxx_xx_x_xxxxxxxx_.__x_x__x__xxxx_xx_____xx)
			{
				__x_xxx_xx_x_xxxxxxxx_.NativeUtilities.____x_xx_xxx_xx_xxx___(this, null, DecodeText("ì¿¾\u00A0¾\u008FÇ§\u009E\u0090bbch\u000Cj_YJ7#?)O8\u000E\u0005\u000EóäàýâÈÖ", "ü\u0007îÌÚÒj\u0080£|"));
			}
		}

		/// <summary>
		/// The mask for index i is (seed + 7·i) mod 255, and seed is the char-truncated sum of the
		/// key's first four characters, so any further key characters have no effect.
		/// </summary>
		private static string DecodeText(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				int mask = (seed + i * 7) % 255;
				chars[i] = (char)(chars[i] ^ mask);
			}
			return new string(chars);
		}
	}
}
