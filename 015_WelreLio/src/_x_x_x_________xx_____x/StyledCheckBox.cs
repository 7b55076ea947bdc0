/*
 * A check box with styling per platform. It takes a shared background colour on macOS and a native
 * style string on Windows, picked by a shared flag, and a shared text colour everywhere.
 */
using WelreLio._xx__xx__x_x_x___x__xxx_;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x
{
	public class StyledCheckBox : CheckBox
	{
		public StyledCheckBox()
		{
			ApplyStyle();
		}
		public StyledCheckBox(string label)
		{
			base.Label = label;
			ApplyStyle();
		}

		private void ApplyStyle()
		{
			if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS)
			{
				base.BackgroundColor = _xxx__xx__x_xxxxxxxx_x__._x___x___xxx__xx_x_x;
			}
			if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows)
			{
				__x_xxx_xx_x_xxxxxxxx_.NativeUtilities.____x_xx_xxx_xx_xxx___(this, (!__x_xxx_xx_x_xxxxxxxx_.__x_x__x__xxxx_xx_____xx) ? DecodeText("ÞðÇÏÚøÓ§¯\u0092°º\u0085\u0086¶\u0094{", "k\"ÂB8ï@¾ÏªÕ¡t") : "\u0001\u007F\u00A4\u001DÆQ×\u001B÷ùÃºúO", null);
			}
			base.TextColor = _xxx__xx__x_xxxxxxxx_x__._xx___x__x_xx_x_x__xxx__;
		}

		/// <summary>
		/// Each character is XORed with (seed + 7·i) mod 255, where seed is the sum of the key's
		/// first four characters truncated to a char. For example, seed 10 gives masks 10, 17, 24
		/// and so on. The key needs at least four characters, and running the same key twice
		/// restores the input.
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
