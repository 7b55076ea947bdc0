using System;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    class AppMenu : Menu
    {
        #region Methods
        public override void Popup(Widget parentWidget)
        {
            base.Popup(parentWidget);

            _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._xxx_x_xx__xx____xx__xxx(this, _x__x_x__x_xxxx________x._xxx_______x_____x__xxx ? Decode("$\u001B(0\u001F²Íàîéôª±ª¸Å§ÅÎÞ¢á¨¼Ùº·ÞÍåíá", "ð¿ã­BòÑ´Ù¿Êî") : Decode("üî÷õøî÷{bkpuonyx'@HFDJINK_]ZTK¦šì", "²ÖíŒ¶¶¿#"));
        }

        public override void Popup(Widget parentWidget, Double x, Double y)
        {
            base.Popup(parentWidget, x, y + (WelreLio._xx__xx___xxxx_x___x____.__x_x_xx__x__xx__xxxx_x_.____xxxx__xx_xx_xx____xx ? 4 : 0));

            _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._xxx_x_xx__xx____xx__xxx(this, _x__x_x__x_xxxx________x._xxx_______x_____x__xxx ? Decode("[G[[|1%-^\u0080f_ZVZcT]TO", "ÿ±×¯æ\u008E") : Decode("ÁÁÂÍêÉÇÌÅÍÀÎ¯", "¥¨/Ü:8."));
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
