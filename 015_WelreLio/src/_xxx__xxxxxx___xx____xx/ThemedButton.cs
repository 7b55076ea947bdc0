/*
 * Button that registers itself for UI testing when it is built, but only if
 * RuntimeOptions.UiTestingEnabled is set. UseAlternateLabels chooses which of two decoded labels
 * is passed. PerformClick raises Clicked from code.
 */
using System;

using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx {
	public class ThemedButton : Button {

		public ThemedButton () : base () {
			ApplyTheme ();
		}

		public ThemedButton (string label) : base (label) {
			ApplyTheme ();
		}

		public ThemedButton (Image image) : base (image) {
			ApplyTheme ();
		}

		void ApplyTheme () {

			if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled)
				global::WelreLio.DesktopIntegration.Native.RegisterForUiTesting (this, global::WelreLio.DesktopIntegration.UseAlternateLabels? Decode("OskKjAQY\u0001?%,0\u0008", "e\u008F,é´>\u000EÅ(%Ã\u0016r"): Decode("", ""), null);

		}

		public void PerformClick () {
			OnClicked (EventArgs.Empty);
		}
		/// <summary>
		/// The seed is the sum of the key's first four characters, and each character of the text
		/// is XORed with (seed + 7i) mod 255. For example, a seed of 400 masks index 0 with 145 and
		/// index 1 with 152.
		/// </summary>
		private static string Decode(string text, string key) { char seed = (char) (key [0] + key [1] + key [2] + key [3]); char [] chars = (text.ToCharArray ()); for (int i = 0; i < chars.Length; i++) chars [i] = (char) (chars [i] ^ ((seed + i * 7)) % 255); return new string (chars);}
	}
}
