using WelreLio.____xx__x__x__x__x;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class ThemedListBox : ListBox
    {
        public ThemedListBox()
        {
            ApplyStyle();
        }

        private void ApplyStyle()
        {
            if (_x_______x________x___._x_x_xx_xxxx___x_x____xx && __x_x_xx____x____xx_x_x._xx_____________xxxx_x_x)
                __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.___xxxx_xx__x__x_x_x___x(this, null, Decode("", "¢t\u008CwÕ"));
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
