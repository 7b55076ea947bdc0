/*
 * A list box that, when accessible text is supported and accessibility is active, passes text
 * decoded from a fixed string and key as the third argument of SetAccessibleText.
 */
using Styling;
using PlatformServices;

using Xwt;
using Xwt.Drawing;

namespace WelreLio.Widgets
{
    public class StyledListBox : ListBox
    {
        public StyledListBox()
        {
            Initialize();
        }

        private void Initialize()
        {
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText &&
                UiPlatform.IsAccessibilityActive)
            {
                UiPlatform.Instance.SetAccessibleText(this, null, Decode("%\u0004÷ÿ÷ô\u008EðÇÛØ¬½¢ö\u009C\u0089\u0083\u0080\u0089lfb6SO^@y-1", "p\u0092n\u0005"));
            }
        }

        /// <summary>
        /// Masks character i with (seed + 7·i) mod 255, seed being the first four key characters
        /// summed and cut to 16 bits; decoding the output again with the same key restores the
        /// input.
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
