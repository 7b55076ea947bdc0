/*
 * A password entry that sets the control background and text colours and, when accessible text is
 * supported and accessibility is active, passes decoded text as the third argument of
 * SetAccessibleText.
 */
using Styling;
using PlatformServices;

using Xwt;

namespace WelreLio.Widgets
{
    public class StyledPasswordEntry : PasswordEntry
    {
        public StyledPasswordEntry()
        {
            base.BackgroundColor = UiColors.ControlBackground;
            this.TextColor = UiColors.Text;
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText &&
                UiPlatform.IsAccessibilityActive)
            {
                UiPlatform.Instance.SetAccessibleText(this,
                    null, Decode("KfUYQVl\u001E99:\n\u001B\0TÂçáâïËÇÁ\u0097\u0090¦½¦«\u008C\u0098\u0095ºo\u007F", "É¥Bf)\u001F\u0094ñ+"));
            }
        }
        /// <summary>
        /// Each character is XORed with (seed + 7·i) mod 255, seed being the key's first four
        /// characters summed; e.g. seed 300 gives 52 at index 1.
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
