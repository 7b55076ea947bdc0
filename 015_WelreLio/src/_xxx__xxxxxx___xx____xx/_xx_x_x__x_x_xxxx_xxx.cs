/*
 * Builds a 600-wide dialog whose content is a word-wrapped label of the message and details joined
 * by a newline, using Decode-generated keys for its title and texts.
 */
using Ixlerio;
using WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x;
using WelreLio._xxxxxx__xx_x__x__x______;
using WelreLio.Platform;
using WelreLio.Platform.Xwt;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	public class _xx_x_x__x_x_xxxx_xxx : __x___xx_____x_x___x___x
	{
		public _xx_x_x__x_x_xxxx_xxx(bool singleButton, string message, string details)
		{
			Build(singleButton, message, details);
		}
		private void Build(bool singleButton, string message, string details)
		{
			Title = _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "ÉI\u000FtOÇ"), 0);

			var label = new __xxx__x______x_x__x(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("\u00019 6\u0012I;\u001B\u0019ûúôûëÃÉñÉ°¦¢", "ï\u00A0\u0087,â"), 1, string.Join('\n', new[] { message, details })));
			label.Wrap = WrapMode.Word;
			// The single-button case passes one looked-up text to the inherited method; the other
			// case passes two.
			if (singleButton)
				_xx_x__xxxxx_xx__x___(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", ""), 0));
			else
				_xx_x__xxxxx_xx__x___(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", ""), 0), _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("LbeqW\u0002a_2<.$)", "¬BÏJ\u0019\u0081=Ô"), 0));

			Content = label;
			Width = 600;
		}
		static string Decode(string text, string seed)
		{
			// Same scheme as the other window's Decode: the summed seed characters form the key,
			// and the XOR mask advances by 7 per character, modulo 255.
			char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(((int)chars[i]) ^ ((key + (i * 7)) % 255));
			return new(chars);
		}
	}
}
