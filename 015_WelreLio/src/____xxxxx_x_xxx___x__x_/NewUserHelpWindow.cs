/*
 * Builds a dialog in its constructor: the title and message come from localized text lookups, with
 * the two caller lines joined by a newline and passed into the message lookup. The singleButton
 * flag picks whether the base class receives one or two button labels.
 */
using WelreLio.____xxxxx_x_xxx___x__x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
	public class NewUserHelpWindow : _x_x_x___xxxxx_x_xxx__x_
	{
		public NewUserHelpWindow(bool singleButton, string firstLine, string secondLine)
		{
			BuildContent(singleButton, firstLine, secondLine);
		}

		private void BuildContent(bool singleButton, string firstLine, string secondLine)
		{
			base.Title = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("ZT_[Il\u001C>2&\u0015\t\u0010\u000EäìÊäïËÙ", "*©£§\u008F7R\têXZí\u001Bg"), 0, false);
			// string.Join treats a null line as empty, so the message always receives both
			// positions, separated by a newline.
			Label label = new __xx____x_x_xxx____x_xxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("\u0086¸£·\u00ADÈ¸\u009A\u009E{zt{kCIqI0&\"", "\nbbôzZü"), 1, string.Join('\n', firstLine, secondLine)))
			{
				Wrap = WrapMode.Word
			};
			// One label is passed when singleButton is true and two otherwise, both through the
			// same base call.
			if (singleButton)
			{
				_x_x_x___xxxxx___(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("", "\u0082U·\u001CS¯\u0098BInúOÊ"), 0, false));
			}
			else
			{
				_x_x_x___xxxxx___(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("\u008F£ª°\u0094Ã·\u0094m~xvjC", "\u009B¤+_YÇòa"), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("ÔêíÉß\u009Aé§º¤¶¬\u0091", "\u0098Í¯{\u00AD"), 0, false));
			}
			base.Content = label;
			// Only the width is fixed; the word-wrapped label decides the height.
			base.Width = 600.0;
		}

		/// <summary>
		/// Same XOR decoding as in the other windows: the seed is the sum of the first four key
		/// characters, and each character is XORed with (seed + 7i) % 255.
		/// </summary>
		private static string DecodeString(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
