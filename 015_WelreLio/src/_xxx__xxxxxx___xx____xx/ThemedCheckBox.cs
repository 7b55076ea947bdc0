using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx {
	public class ThemedCheckBox : CheckBox {
		public ThemedCheckBox () : base () { ApplyTheme (); }
		public ThemedCheckBox (string label) : base (label) { ApplyTheme (); }

		void ApplyTheme () {

			if (WelreLio._x_xxx__xx_xxx___.___x___xx_xx___x______x.___xxxxxxx_x__x__xx_x__)
				BackgroundColor = _x_xxx_x_xxx_xx_xx__x_x_._xxxx_xx_x_______xx_xx__;

			if (WelreLio._x_xxx__xx_xxx___.___x___xx_xx___x______x.__x_xxxx_x_xxx_xx__x___)
				__x__x_xx__x_x_xx___x_x.___x_____xx_x____xx.___x_xx_x___x_x_x_x_x__ (this, __x__x_xx__x_x_xx___x_x._xxxxxx_xxx_xxx_x_____x_? Decode("Ei}}PKOWz(\"->\u001E\u000C\u0012", ""): Decode("±lk{nlGKS~,.12\"\u0008\u0016", "~kð#zr5ã9ö\u0090c\u0088"), null);

			TextColor = _x_xxx_x_xxx_xx_xx__x_x_._x_xxxx_xx__x__xxx__x;
		}
		private static string Decode(string text, string key) { char seed = (char) (key [0] + key [1] + key [2] + key [3]); char [] chars = (text.ToCharArray ()); for (int i = 0; i < chars.Length; i++) chars [i] = (char) (chars [i] ^ ((seed + i * 7)) % 255); return new string (chars);}
	}
}
