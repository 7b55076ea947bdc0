/*
 * Scroll view that adds a native accessibility string when both the accessibility flag and
 * alternate labels are on, and otherwise behaves as ScrollView.
 */
using WelreLio.____xx__x__x__x__x;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class ThemedScrollView : ScrollView
    {
        public ThemedScrollView()
        {
            ApplyStyle();
        }

        private void ApplyStyle()
        {
            if (global::WelreLio.AppInfo.Features.AccessibilityEnabled && global::WelreLio.DesktopIntegration.UseAlternateLabels)
                global::WelreLio.DesktopIntegration.Native.SetAccessibility(this, null, Decode("\u0095´§¯\u0087\u0084Þ\u00A0\u0097hi{lQ\u0007sXP1><6\u0012F<\u0015\u000FëçþÏÉÂÙÐÎ", "ø4ËÍÁI\u001Aß"));
        }

        /// <summary>
        /// Because 7 and 255 share no factor, the mask (seed + 7i) mod 255 repeats exactly every
        /// 255 characters.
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
