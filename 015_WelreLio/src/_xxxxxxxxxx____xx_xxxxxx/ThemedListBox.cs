/*
 * List box that gets a native accessibility string only when the accessibility flag and alternate
 * labels are both enabled. Without both, it is styled no differently from ListBox.
 */
using WelreLio.____xx__x__x__x__x;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class ThemedListBox : ListBox
    {
        public ThemedListBox()
        {
            ApplyStyle();
        }

        private void ApplyStyle()
        {
            if (global::WelreLio.AppInfo.Features.AccessibilityEnabled && global::WelreLio.DesktopIntegration.UseAlternateLabels)
                global::WelreLio.DesktopIntegration.Native.SetAccessibility(this, null, Decode("", "¢t\u008CwÕ"));
        }

        /// <summary>
        /// XOR with (seed + 7i) mod 255 is its own inverse, so running it twice with the same key
        /// restores the input.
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
