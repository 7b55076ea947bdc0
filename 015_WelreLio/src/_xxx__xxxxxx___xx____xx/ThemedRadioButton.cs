/*
 * Radio button whose two constructors both apply the theme foreground color. Only the label
 * constructor registers it for UI testing, and only when UiTestingEnabled and UseAlternateLabels
 * are both true.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx {
	public class ThemedRadioButton : RadioButton {

		public ThemedRadioButton () : base () { ApplyTheme (); }
		public ThemedRadioButton (string label) : base (label) {
			ApplyTheme ();

			if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled && global::WelreLio.DesktopIntegration.UseAlternateLabels)
				global::WelreLio.DesktopIntegration.Native.RegisterForUiTesting (this, null, Decode("óÞÝÁÙ®ä\u0086±±\u0082\u0082\u0083\u0088-I~vkTBXHl\u001B137\n.\u0006\u000Eõçá", "Q&âFO\u009C\u0098"));

		}

		void ApplyTheme () {

			TextColor = global::WelreLio.ThemeColors.Foreground;
		}
		private static string Decode(string text, string key) { char seed = (char) (key [0] + key [1] + key [2] + key [3]); char [] chars = (text.ToCharArray ()); for (int i = 0; i < chars.Length; i++) chars [i] = (char) (chars [i] ^ ((seed + i * 7)) % 255); return new string (chars);}
	}
}
