/*
 * A button that registers accessible text from its private decoder when accessible text is
 * supported and accessibility is active. Each constructor sets its label or image first, then
 * calls Initialize.
 */
using Styling;
using PlatformServices;

using Xwt;
using Xwt.Drawing;

namespace WelreLio.Widgets
{
    public class StyledButton : Button
    {
        public StyledButton()
        {
            Initialize();
        }

        public StyledButton(string label)
        {
            base.Label = label;
            Initialize();
        }

        public StyledButton(Image image)
        {
            base.Image = image;
            Initialize();
        }

        private void Initialize()
        {
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText &&
                UiPlatform.IsAccessibilityActive)
            {
                UiPlatform.Instance.SetAccessibleText(this, Decode("", "8XZ;£)k"), null);
            }
        }

        /// <summary>
        /// Runs the Clicked handling from code, as a user click would.
        /// </summary>
        public void PerformClick()
        {
            OnClicked(System.EventArgs.Empty);
        }

        /// <summary>
        /// XORs character i with (seed + 7·i) mod 255, where seed is the sum of the key's first
        /// four characters cut to 16 bits; e.g. seed 300 gives mask 59 at index 2. Running it again
        /// with the same key restores the input.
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
