using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx {
	internal class ThemedMenu : Menu {

		public override void Popup (Widget parent)
		{
			base.Popup (parent);
			__x__x_xx__x_x_xx___x_x.___x_____xx_x____xx.___xxxxx___xxx_xx__x_xx_ (this, __x__x_xx__x_x_xx___x_x._xxxxxx_xxx_xxx_x_____x_ ? Decode("", ""): Decode("", "µø5\u00A0Dªzº"));
		}

		public override void Popup (Widget parent, double x, double y)
		{
			base.Popup (parent, x, y + (WelreLio._x_xxx__xx_xxx___.___x___xx_xx___x______x.___xxxxxxx_x__x__xx_x__? 4: 0));
			__x__x_xx__x_x_xx___x_x.___x_____xx_x____xx.___xxxxx___xxx_xx__x_xx_ (this, __x__x_xx__x_x_xx___x_x._xxxxxx_xxx_xxx_x_____x_ ? Decode("", ""): Decode("ðª\u00AD¹¬\u0092\u0089\u0089\u0091¸lde}gR`QU7", "×\u001FZk1"));
		}
		private static string Decode(string text, string key) { char seed = (char) (key [0] + key [1] + key [2] + key [3]); char [] chars = (text.ToCharArray ()); for (int i = 0; i < chars.Length; i++) chars [i] = (char) (chars [i] ^ ((seed + i * 7)) % 255); return new string (chars);}

	}
}
