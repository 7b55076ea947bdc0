/*
 * Combo box that, only when accessible text is supported and accessibility is active, passes a
 * decoded string as the third argument to SetAccessibleText, with null as the second.
 */
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class AppComboBox : ComboBox
    {
        #region Constructors
        public AppComboBox()
        {
            Initialize();
        }
        #endregion

        #region Methods
        private void Initialize()
        {
            // Both conditions must hold; otherwise no accessible text is set at all.
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText && PlatformServices.UiPlatform.IsAccessibilityActive)
            {
                PlatformServices.UiPlatform.Instance.SetAccessibleText(this, null, Decode("««¦§¥£\u008F\u0084¡¡MSPWTV^ZYXfg~bjlnnmuu{y§¦ºª¤", "\u0002Vg\u0086æH"));
            }
        }

        private static string Decode(string text, string key)
        {
            // Sums the first four key characters into the seed; mask for position i is (seed + 7i)
            // % 255, XORed into that character.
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
