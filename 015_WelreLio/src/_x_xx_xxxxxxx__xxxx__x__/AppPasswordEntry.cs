using WelreLio;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class AppPasswordEntry : PasswordEntry
    {
        #region Constructors
        public AppPasswordEntry()
        {
            BackgroundColor = _xxxxx_x_x_xx___xxxx.__x__xx_xxxx_x____x_x_x;
            TextColor = _xxxxx_x_x_xx___xxxx._____x_xx_xx__xxx__x___;

            if (WelreLio._xx__xx___xxxx_x___x____.__x_x_xx__x__xx__xxxx_x_._x__xx_xxx___x__x____x && _x__x_x__x_xxxx________x._xxx_______x_____x__xxx)
            {
                _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._____x_xxxxxx_xxx_x_x_x(this, null, Decode("ÁÁÂÍêÉÇÌÅÍÀÎ¯", ""));
            }
        }
        #endregion

        #region Methods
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
