using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx {
	public class ThemedLabel : Label {

		public ThemedLabel () : base () {
			ApplyTheme ();
		}

		public ThemedLabel (string text) : base (text) {
			ApplyTheme ();
		}

		void ApplyTheme () {

			TextColor = _x_xxx_x_xxx_xx_xx__x_x_._x_xxxx_xx__x__xxx__x;
		}
	}
}
