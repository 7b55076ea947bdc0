/*
 * Password entry that always takes the theme background and foreground colors. It registers for UI
 * testing, with a decoded identifier as the third argument, only when UiTestingEnabled and
 * UseAlternateLabels are both set.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx {
	public class ThemedPasswordEntry : PasswordEntry {

		public ThemedPasswordEntry () : base () {
			BackgroundColor = global::WelreLio.ThemeColors.Background;
			TextColor = global::WelreLio.ThemeColors.Foreground;

			if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled && global::WelreLio.DesktopIntegration.UseAlternateLabels)
				global::WelreLio.DesktopIntegration.Native.RegisterForUiTesting (this, null, Decode("£\u008E\u008Drhy5u@^SQ2?}\u0019\u000E\u0006\u001B\u0004\u0012èø¼ÉÁÔÝÂÓ±®\u0093·§", "ÚCjhme\u001E1A\u0081"));

		}
		private static string Decode(string text, string key) { char seed = (char) (key [0] + key [1] + key [2] + key [3]); char [] chars = (text.ToCharArray ()); for (int i = 0; i < chars.Length; i++) chars [i] = (char) (chars [i] ^ ((seed + i * 7)) % 255); return new string (chars);}
	}
}
