/*
 * Section whose constructor makes the inherited widget sensitive with no left or right margin, and
 * whose overridden string property is rebuilt by an XOR routine on every read.
 */
using Ixlerio;
using Ixlerio._x_x;
using Ixlerio._x___xxx_xxxx_xxx_x_x__;
using Ixlerio.__xx__xx__x_x_x_x__xx_;
using Ixlerio._____xx__xx_xxxxxx__x_xx;
using Ixlerio._x_xxxx___x____x__xx_x__;
using Ixlerio._xx_x_x__xx_x_xxx_xxx_;
using Ixlerio._xx__xx_x_x_x_x_xx_xxx_;
using Ixlerio._x_xxxx___x_x_x___xxx_;
using Xwt;
using Xwt.Drawing;
namespace WelreLio.Popups
{
	public class StatusSection : ___x___xxx_x___xx_x_____
	{
		public StatusSection(______x__xxx__xxxx_x__x owner) : base(owner)
		{
			_xxx_xx_x___xx___x__x_x_.Sensitive = true;
			_xxx_xx_x___xx___x__x_x_.MarginLeft = 0;
			_xxx_xx_x___xx___x__x_x_.MarginRight = 0;
		}
		protected override string _x_____x__x_x____xxx_
		{
			// The string is computed on each get rather than stored, and the same text and key
			// always give the same result.
			get { return Unscramble("\u00bf\u0097tb}", "`\u00f9(o\u0017+,dC\u00fd"); }
		}

		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
