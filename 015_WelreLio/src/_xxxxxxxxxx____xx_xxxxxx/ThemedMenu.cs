/*
 * Menu that registers native menu accessibility after each popup, with a string picked by the
 * alternate-labels setting. Both Popup overloads run the base popup first and then this
 * registration.
 */
using WelreLio.____xx__x__x__x__x;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    internal class ThemedMenu : Menu
    {
        public override void Popup(Widget widget)
        {
            base.Popup(widget);
            global::WelreLio.DesktopIntegration.Native.SetMenuAccessibility(this, global::WelreLio.DesktopIntegration.UseAlternateLabels ? Decode("ÀêàòíÈÊÐÿ¬¤¥½§\u0092\u00A0\u0091\u0095v", "") : Decode("", "\u0001\u0085ðf¹W"));
        }

        public override void Popup(Widget widget, double x, double y)
        {
            // With solid control backgrounds, the menu opens 4 units lower than requested, so a
            // request for y = 20 places it at 24.
            base.Popup(widget, x, y + (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds ? 4 : 0));
            global::WelreLio.DesktopIntegration.Native.SetMenuAccessibility(this, global::WelreLio.DesktopIntegration.UseAlternateLabels ? Decode("", "\u0014RYýÞçì¥Ø¨G") : Decode("", "Ãó:úJ\u0016È³"));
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
