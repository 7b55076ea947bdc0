using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx {
	public class ThemedComboBox : ComboBox {
		public ThemedComboBox () : base () { ApplyTheme (); }

		void ApplyTheme () {

			if (WelreLio._x_xxx__xx_xxx___.___x___xx_xx___x______x.__x_xxxx_x_xxx_xx__x___ && __x__x_xx__x_x_xx___x_x._xxxxxx_xxx_xxx_x_____x_)
				__x__x_xx__x_x_xx___x_x.___x_____xx_x____xx.___x_xx_x___x_x_x_x_x__ (this, null, Decode("", ""));

		}
		private static string Decode(string text, string key) { char seed = (char) (key [0] + key [1] + key [2] + key [3]); char [] chars = (text.ToCharArray ()); for (int i = 0; i < chars.Length; i++) chars [i] = (char) (chars [i] ^ ((seed + i * 7)) % 255); return new string (chars);}
	}
}
