/*
 * Horizontal slider that sets a decoded string as accessible text through the third argument of
 * SetAccessibleText, only when accessible text is supported and accessibility is active.
 */
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class AppSlider : HSlider
    {
        #region Constructors
        public AppSlider()
        {
            Initialize();
        }
        #endregion

        #region Methods
        private void Initialize()
        {
            // With either flag false the slider is left unchanged.
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText && PlatformServices.UiPlatform.IsAccessibilityActive)
            {
                PlatformServices.UiPlatform.Instance.SetAccessibleText(this, null, Decode("\u00103\",:\u000BC#\u0012ìíÿàí\u008BïÜÔµº\u00A0º®Ê¸\u009E\u0090em}", "M\u0019üß¨"));
            }
        }

        private static string Decode(string text, string key)
        {
            // Seed is the char sum of the first four key characters; XORing with (seed + 7i) % 255
            // per position makes the decode its own inverse.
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
