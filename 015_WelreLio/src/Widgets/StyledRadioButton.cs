/*
 * A radio button that always takes the shared text colour. Only the label constructor also
 * registers decoded accessible text, and only when accessible text is supported and accessibility
 * is active.
 */
using Styling;
using PlatformServices;

using Xwt;

namespace WelreLio.Widgets
{
    public class StyledRadioButton : RadioButton
    {
        /// <summary>
        /// This constructor sets no accessible text.
        /// </summary>
        public StyledRadioButton()
        {
            ApplyTextColor();
        }

        public StyledRadioButton(string label)
        {
            base.Label = label;
            ApplyTextColor();
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText &&
                UiPlatform.IsAccessibilityActive)
            {
                UiPlatform.Instance.SetAccessibleText(this, null, Decode("\u009B¶¥©\u0081\u0086Ü®hfkyjW\u0005qV.3<:0\u0010D#\u0019\u001BïâÖîÖÝßÙ", "W×ÏÉmhÖ\u0017«àÜÏ"));
            }
        }
        private void ApplyTextColor()
        {
            this.TextColor = UiColors.Text;
        }

        /// <summary>
        /// The XOR mask at index i is (seed + 7·i) mod 255, seed being the first four key
        /// characters summed and cut to 16 bits.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] +
                key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^
                    ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
