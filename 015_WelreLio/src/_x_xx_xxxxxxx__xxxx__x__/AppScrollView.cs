using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class AppScrollView : ScrollView
    {
        #region Constructors
        public AppScrollView()
        {
            Initialize();
        }
        #endregion

        #region Methods
        private void Initialize()
        {
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText && PlatformServices.UiPlatform.IsAccessibilityActive)
            {
                PlatformServices.UiPlatform.Instance.SetAccessibleText(this, null, Decode("üÉÊÇÍÂËÃÉÎÈÎÉ¡°Ý×ÓÉÙÖÔ", "ÇVæ\u0095P^ßn"));
            }
        }

        private static string Decode(string text, string key)
        {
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
