using WelreLio.____xx__x__x__x__x;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class ThemedRadioButton : RadioButton
    {
        public ThemedRadioButton()
        {
            ApplyStyle();
        }

        public ThemedRadioButton(string label)
        {
            this.Label = label;

            ApplyStyle();

            if (_x_______x________x___._x_x_xx_xxxx___x_x____xx && __x_x_xx____x____xx_x_x._xx_____________xxxx_x_x)
                __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.___xxxx_xx__x__x_x_x___x(this, null, Decode("\t\u0018\u001B\u001B\u0013\u0010ªÜû÷ÄÈÙÆ\u0092\u0080¥¿¬\u00AD\u0089\u0081\u0087ÕQkuqpdX@O-'", ""));
        }

        private void ApplyStyle()
        {
            this.TextColor = _xx_xxxx__x_____xx_x__x._xxx_x_____x_xxxx_xx_;
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
