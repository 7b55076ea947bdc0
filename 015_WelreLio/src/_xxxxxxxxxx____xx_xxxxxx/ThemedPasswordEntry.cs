/*
 * Password entry drawn in the theme's background and foreground colours. A native accessibility
 * string is added when accessibility and alternate labels are both enabled.
 */
using WelreLio.____xx__x__x__x__x;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class ThemedPasswordEntry : PasswordEntry
    {
        public ThemedPasswordEntry()
        {
            this.BackgroundColor = global::WelreLio.ThemeColors.Background;
            this.TextColor = global::WelreLio.ThemeColors.Foreground;

            // The colours above are applied in every case; only this registration depends on the
            // feature flags.
            if (global::WelreLio.AppInfo.Features.AccessibilityEnabled && global::WelreLio.DesktopIntegration.UseAlternateLabels)
                global::WelreLio.DesktopIntegration.Native.SetAccessibility(this, null, Decode("ÖõàîÄÅ\u0081áÔª¯½®\u0093É\u00AD\u009A\u0092py}uS\t~TO0=>*;$\u0002\u000C", "ª%Õßû*ôàG·"));
        }

        /// <summary>
        /// The seed is the sum of the first four characters of key, wrapped to a char.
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
