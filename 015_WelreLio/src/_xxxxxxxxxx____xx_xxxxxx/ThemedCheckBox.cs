/*
 * Check box styled from shared theme settings. It always gets the foreground colour, gets the
 * theme background only with the solid-backgrounds flag, and gets a native accessibility string
 * when accessibility is enabled.
 */
using WelreLio.____xx__x__x__x__x;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class ThemedCheckBox : CheckBox
    {
        public ThemedCheckBox()
        {
            ApplyStyle();
        }

        public ThemedCheckBox(string label)
        {
            this.Label = label;

            ApplyStyle();
        }

        private void ApplyStyle()
        {
            if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds)
                this.BackgroundColor = global::WelreLio.ThemeColors.Background;
            if (global::WelreLio.AppInfo.Features.AccessibilityEnabled)
                global::WelreLio.DesktopIntegration.Native.SetAccessibility(this, global::WelreLio.DesktopIntegration.UseAlternateLabels ? Decode("", "") : Decode("7ëîøãÓÊÈÖù©\u00AD¬½\u009F\u008B\u0093", "ÂæÒþ_oâuó"), null);

            // The text colour is set last, whatever the feature flags are.
            this.TextColor = global::WelreLio.ThemeColors.Foreground;
        }

        /// <summary>
        /// Masks character i with (seed + 7i) mod 255. With a seed of 300, i = 3 gives 321 mod 255
        /// = 66.
        /// </summary>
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
