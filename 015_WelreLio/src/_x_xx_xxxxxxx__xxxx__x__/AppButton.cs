using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class AppButton : Button
    {
        #region Constructors
        public AppButton()
        {
            Initialize();
        }

        public AppButton(string label)
        {
            Label = label;

            Initialize();
        }

        public AppButton(Image image)
        {
            Image = image;

            Initialize();
        }
        #endregion

        #region Methods
        private void Initialize()
        {
            if (WelreLio._xx__xx___xxxx_x___x____.__x_x_xx__x__xx__xxxx_x_._x__xx_xxx___x__x____x)
            {
                _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._____x_xxxxxx_xxx_x_x_x(this, _x__x_x__x_xxxx________x._xxx_______x_____x__xxx ? Decode("Tu\u00adÂ´k", "[-\u001C(|Á¶q\u0083") : Decode("Ol|hb_aVe", ""), null);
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

        public void PerformClick()
        {
            OnClicked(EventArgs.Empty);
        }
        #endregion
    }
}
