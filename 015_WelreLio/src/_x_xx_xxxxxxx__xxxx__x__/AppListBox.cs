/*
 * List box that, only when accessible text is supported and accessibility is active, sets a
 * decoded string as its accessible text through the third argument of SetAccessibleText.
 */
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class AppListBox : ListBox
    {
        #region Constructors
        public AppListBox()
        {
            Initialize();
        }
        #endregion

        #region Methods
        private void Initialize()
        {
            // With either flag false the constructor leaves the list box unchanged.
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText && PlatformServices.UiPlatform.IsAccessibilityActive)
            {
                PlatformServices.UiPlatform.Instance.SetAccessibleText(this, null, Decode("mmttsq\u00853qln~jfdl`jpgqwpQ^`bfdlmlunrcYZVà»·´®¿·©º²", "9\u0093-mi¢yò\u008D\u000B¼}U"));
            }
        }

        private static string Decode(string text, string key)
        {
            // Seed is the char sum of key[0..3]; each character is XORed with (seed + 7i) % 255,
            // so decoding twice returns the input.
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
