/*
 * A scroll view that, on Windows and when a shared flag is set, passes the native helper a style
 * string produced by the local DecodeText at construction.
 */
using WelreLio._xx__xx__x_x_x___x__xxx_;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x
{
	public class StyledScrollView : ScrollView
	{
		public StyledScrollView()
		{
			ApplyStyle();
		}

		private void ApplyStyle()
		{
			if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows && __x_xxx_xx_x_xxxxxxxx_.__x_x__x__xxxx_xx_____xx)
			{
				__x_xxx_xx_x_xxxxxxxx_.NativeUtilities.____x_xx_xxx_xx_xxx___(this, null, DecodeText("ÀãÒÜÊÛ\u0093\u0093¢¼½\u008F\u0090\u009DÛ¿kefkOK]\u001Bo 8>430\u0004\u0011\u000Cçû", "ÞcSý?%\u0093x:"));
			}
		}

		/// <summary>
		/// Only the first four key characters form the seed, so the rest of this nine-character key
		/// has no effect; for example, index 2 is XORed with (seed + 14) mod 255.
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
