using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class AppCheckBox : CheckBox
    {
        #region Constructors
        public AppCheckBox()
        {
            Initialize();
        }

        public AppCheckBox(string label)
        {
            Label = label;

            Initialize();
        }
        #endregion

        #region Methods
        private void Initialize()
        {
            if (WelreLio._xx__xx___xxxx_x___x____.__x_x_xx__x__xx__xxxx_x_.____xxxx__xx_xx_xx____xx)
            {
                BackgroundColor = _xxxxx_x_x_xx___xxxx.__x__xx_xxxx_x____x_x_x;
            }

            if (WelreLio._xx__xx___xxxx_x___x____.__x_x_xx__x__xx__xxxx_x_._x__xx_xxx___x__x____x)
            {
                _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._____x_xxxxxx_xxx_x_x_x(this, _x__x_x__x_xxxx________x._xxx_______x_____x__xxx ? Decode("ÆÇ¼¿¶½¿¥µÀÁºÈÉÂÏÏÌÊÔÑ\u009EÐÐ\u008DÆÔÊÅÈÔÊÕÌÉÌÓÑÐÕ\u00A3ÅÚÖÔÒÚÞÜÞ", "") : Decode("\u0083¿º\u008C\u009F¿\u0096emL~xG@pV8", "Ç>© \u009Bw"), null);
            }

            TextColor = _xxxxx_x_x_xx___xxxx._____x_xx_xx__xxx__x___;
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
