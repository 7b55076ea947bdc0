/*
 * Check box that always takes the theme foreground text color, and also the theme background color
 * on Windows only. When UI testing is enabled it registers itself, passing a decoded label chosen
 * by UseAlternateLabels as the second argument.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx {
	public class ThemedCheckBox : CheckBox {
		public ThemedCheckBox () : base () { ApplyTheme (); }
		public ThemedCheckBox (string label) : base (label) { ApplyTheme (); }

		void ApplyTheme () {

			if (global::WelreLio.Common.RuntimeOptions.IsWindows)
				BackgroundColor = global::WelreLio.ThemeColors.Background;

			if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled)
				global::WelreLio.DesktopIntegration.Native.RegisterForUiTesting (this, global::WelreLio.DesktopIntegration.UseAlternateLabels? Decode("Ei}}PKOWz(\"->\u001E\u000C\u0012", ""): Decode("±lk{nlGKS~,.12\"\u0008\u0016", "~kð#zr5ã9ö\u0090c\u0088"), null);

			// The text color is set on every platform and whether or not UI testing is on.
			TextColor = global::WelreLio.ThemeColors.Foreground;
		}
		private static string Decode(string text, string key) { char seed = (char) (key [0] + key [1] + key [2] + key [3]); char [] chars = (text.ToCharArray ()); for (int i = 0; i < chars.Length; i++) chars [i] = (char) (chars [i] ^ ((seed + i * 7)) % 255); return new string (chars);}
	}
}
