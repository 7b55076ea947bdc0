/*
 * Scroll view that applies no colors. It only registers itself for UI testing, with null as the
 * second argument and a decoded third, when UiTestingEnabled and UseAlternateLabels are both true.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx {
	public class ThemedScrollView : ScrollView {
		public ThemedScrollView () : base () {
			ApplyTheme ();
		}
		void ApplyTheme () {

			if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled && global::WelreLio.DesktopIntegration.UseAlternateLabels)
				global::WelreLio.DesktopIntegration.Native.RegisterForUiTesting (this, null, Decode("", ""));

		}
		private static string Decode(string text, string key) { char seed = (char) (key [0] + key [1] + key [2] + key [3]); char [] chars = (text.ToCharArray ()); for (int i = 0; i < chars.Length; i++) chars [i] = (char) (chars [i] ^ ((seed + i * 7)) % 255); return new string (chars);}
	}
}
