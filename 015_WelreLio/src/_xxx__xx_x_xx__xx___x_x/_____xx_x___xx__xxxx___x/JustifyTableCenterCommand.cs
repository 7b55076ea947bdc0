/*
 * Command "NotesTable.JustifyTableCenter" passes the window's current value and
 * Ixlerio.__x____x____xxxx___xxx_x.Center to a justify call on a window member, and extends the
 * base string with a decoded suffix; the checks come unchanged from the base class.
 */
using Ixlerio;
using Ixlerio._x__xx__x_xxxxx_xx______;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_._x___xx_xx_xxx_____x____;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[_x_xx_xxx____x__xxxx_xxx("NotesTable.JustifyTableCenter")]
	public class JustifyTableCenterCommand : _x_x____x_x_xx_xx___xxx_
	{
		public override string ___x_x__xxxx__x_xxx__
		{
			get
			{
				return base.___x_x__xxxx__x_xxx__ + Decode("", "íÆ\u0011\u0099Úø");
			}
		}

		public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx window, bool fromContextMenu)
		{
			// fromContextMenu is ignored, so every run acts on the window's current value.
			window._x__x___x___xx_xx_xx_._x___xx____x_x_x_x____x_(window._x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_, Ixlerio.__x____x____xxxx___xxx_x.Center);
		}

		/// <summary>
		/// XOR decoding: the mask for position i is (sum of key's first four characters + 7i) %
		/// 255.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
			}

			return new string(array);
		}
	}
}
