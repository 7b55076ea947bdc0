/*
 * Radio button that takes the theme foreground text colour from either constructor. Only the
 * labelled constructor also registers a native accessibility string, and only when the
 * accessibility flag and alternate labels are both on.
 */
using WelreLio.____xx__x__x__x__x;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class ThemedRadioButton : RadioButton
    {
        public ThemedRadioButton()
        {
            ApplyStyle();
        }

        public ThemedRadioButton(string label)
        {
            this.Label = label;

            ApplyStyle();

            // The parameterless constructor skips this step, so a button built without a label
            // never gets the accessibility string.
            if (global::WelreLio.AppInfo.Features.AccessibilityEnabled && global::WelreLio.DesktopIntegration.UseAlternateLabels)
                global::WelreLio.DesktopIntegration.Native.SetAccessibility(this, null, Decode("\t\u0018\u001B\u001B\u0013\u0010ªÜû÷ÄÈÙÆ\u0092\u0080¥¿¬\u00AD\u0089\u0081\u0087ÕQkuqpdX@O-'", ""));
        }

        private void ApplyStyle()
        {
            this.TextColor = global::WelreLio.ThemeColors.Foreground;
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
