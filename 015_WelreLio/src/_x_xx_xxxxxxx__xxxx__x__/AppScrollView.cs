/*
 * Scroll view whose constructor, when two flags both hold, passes itself, null and a decoded
 * string to a helper. With either flag false it stays a plain scroll view.
 */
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
            // Both conditions must be true; short-circuiting means the second is not read when the
            // first is false.
            if (WelreLio._xx__xx___xxxx_x___x____.__x_x_xx__x__xx__xxxx_x_._x__xx_xxx___x__x____x && _x__x_x__x_xxxx________x._xxx_______x_____x__xxx)
            {
                _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._____x_xxxxxx_xxx_x_x_x(this, null, Decode("üÉÊÇÍÂËÃÉÎÈÎÉ¡°Ý×ÓÉÙÖÔ", "ÇVæ\u0095P^ßn"));
            }
        }

        private static string Decode(string text, string key)
        {
            // Seed is the sum of key[0..3]; character i is XORed with (seed + 7i) % 255, a mask in
            // the 0–254 range.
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
