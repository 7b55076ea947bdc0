/*
 * Menu whose two Popup overrides first show the menu through the base class and then register it
 * for UI testing. UseAlternateLabels chooses the decoded name. Unlike the widgets, this
 * registration does not check UiTestingEnabled.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx {
	internal class ThemedMenu : Menu {

		public override void Popup (Widget parent)
		{
			base.Popup (parent);
			global::WelreLio.DesktopIntegration.Native.RegisterMenuForUiTesting (this, global::WelreLio.DesktopIntegration.UseAlternateLabels ? Decode("", ""): Decode("", "µø5\u00A0Dªzº"));
		}

		public override void Popup (Widget parent, double x, double y)
		{
			// On Windows the menu opens 4 units lower than requested, so y = 20 becomes 24.
			base.Popup (parent, x, y + (global::WelreLio.Common.RuntimeOptions.IsWindows? 4: 0));
			global::WelreLio.DesktopIntegration.Native.RegisterMenuForUiTesting (this, global::WelreLio.DesktopIntegration.UseAlternateLabels ? Decode("", ""): Decode("ðª\u00AD¹¬\u0092\u0089\u0089\u0091¸lde}gR`QU7", "×\u001FZk1"));
		}
		private static string Decode(string text, string key) { char seed = (char) (key [0] + key [1] + key [2] + key [3]); char [] chars = (text.ToCharArray ()); for (int i = 0; i < chars.Length; i++) chars [i] = (char) (chars [i] ^ ((seed + i * 7)) % 255); return new string (chars);}

	}
}
