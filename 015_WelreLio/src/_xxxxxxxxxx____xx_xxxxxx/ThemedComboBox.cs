/*
 * Combo box that registers a native accessibility string only when both the accessibility flag and
 * the alternate-labels setting are on. Otherwise it behaves as a plain ComboBox.
 */
using WelreLio.____xx__x__x__x__x;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class ThemedComboBox : ComboBox
    {
        public ThemedComboBox()
        {
            ApplyStyle();
        }

        private void ApplyStyle()
        {
            // Here the string is passed as the third argument with null as the second, unlike
            // ThemedButton and ThemedCheckBox.
            if (global::WelreLio.AppInfo.Features.AccessibilityEnabled && global::WelreLio.DesktopIntegration.UseAlternateLabels)
                global::WelreLio.DesktopIntegration.Native.SetAccessibility(this, null, Decode("\u00103\",:\u000BC#\u0012ìíÿàí\u008BïÜÔµº\u00A0º®Ê¨\u009D\u0094cgMye", "\u0006¡_<!ùH]\u0015¬ä\u0014f"));
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
