/*
 * Label whose text color is set to the theme foreground by both constructors.
 */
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

			TextColor = global::WelreLio.ThemeColors.Foreground;
		}
	}
}
