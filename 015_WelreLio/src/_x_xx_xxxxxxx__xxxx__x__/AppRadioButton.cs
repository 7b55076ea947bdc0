/*
 * Radio button that takes the shared text colour from either constructor. Only the label
 * constructor also sets accessible text, and only when accessible text is supported and
 * accessibility is active.
 */
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class AppRadioButton : RadioButton
    {
        #region Constructors
        public AppRadioButton()
        {
            Initialize();
        }

        public AppRadioButton(string label)
        {
            Label = label;

            // Initialize runs before the accessibility check, so the colour is set even when no
            // text is registered.
            Initialize();

            // The parameterless constructor has no such step, so radio buttons built without a
            // label never get this text.
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText && PlatformServices.UiPlatform.IsAccessibilityActive)
            {
                PlatformServices.UiPlatform.Instance.SetAccessibleText(this, null, Decode("óÞÝÁÙ®ä\u0086±±\u0082\u0082\u0083\u0088-I~vkTBXHl\u001B137\n.\u0006\u000Eõçá", ""));
            }
        }
        #endregion

        #region Methods
        private void Initialize()
        {
            TextColor = global::Styling.UiColors.Text;
        }

        private static string Decode(string text, string key)
        {
            // Seed is the char sum of the first four key characters; each character is XORed with
            // (seed + 7i) % 255.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
        #endregion
    }
}
