/*
 * Button that registers a native accessibility string when the accessibility feature flag is on,
 * with the string chosen by the alternate-labels setting. Every constructor runs this styling
 * after setting its label or image.
 */
using WelreLio.____xx__x__x__x__x;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class ThemedButton : Button
    {
        public ThemedButton()
        {
            ApplyStyle();
        }

        public ThemedButton(string label)
        {
            this.Label = label;

            ApplyStyle();
        }

        public ThemedButton(Image image)
        {
            this.Image = image;

            ApplyStyle();
        }

        private void ApplyStyle()
        {
            if (global::WelreLio.AppInfo.Features.AccessibilityEnabled)
                global::WelreLio.DesktopIntegration.Native.SetAccessibility(this, global::WelreLio.DesktopIntegration.UseAlternateLabels ? Decode("", "\u009Aäæ¼yaH¾½nJcÅ") : Decode("hBUQ4\n!19!\u001F\u0005\u000C\u0010è", ""), null);
        }

        /// <summary>
        /// Raises Clicked through OnClicked as a user click would, with no input event involved.
        /// </summary>
        public void PerformClick()
        {
            OnClicked(EventArgs.Empty);
        }

        /// <summary>
        /// Reads key[0] to key[3], so a key shorter than four characters throws
        /// IndexOutOfRangeException.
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
