/*
 * A combo box that, when accessible text is supported and accessibility is active, passes text
 * from its private decoder as the third argument of SetAccessibleText.
 */
using Styling;
using PlatformServices;

using Xwt;

namespace WelreLio.Widgets
{
    public class StyledComboBox : ComboBox
    {
        public StyledComboBox()
        {
            Initialize();
        }

        private void Initialize()
        {
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText &&
                UiPlatform.IsAccessibilityActive)
            {
                UiPlatform.Instance.SetAccessibleText(this,
                    null, Decode("", ""));
            }
        }
        /// <summary>
        /// XORs character i with (seed + 7·i) mod 255, seed being the sum of the first four key
        /// characters cut to 16 bits.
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
