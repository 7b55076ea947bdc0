/*
 * A ListBox that, during construction, passes itself to a helper with null and a Decode result
 * when UI testing and a second flag are both enabled.
 */
using System;
using Xwt;
using WelreLio.Data;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class ThemedListBox : ListBox
    {
        public ThemedListBox()
        {
            ApplyStyle();
        }

        void ApplyStyle()
        {
            if (garvabex._x________xxxx_x_x_x__x.UiTestingEnabled && __x_x_____xx___x___xx_xx.______x__x____xxxx__xxx_)
                __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._x_x_xx_xxx_x_xx_xx_x_x(this, null, Decode("\u009B¶¥©\u0081\u0086Ü®hfkyjW\u0005qV.3<:0\u0010D=\u0011\u000CòÏûã", ""));
        }

        /// <summary>
        /// XORs each char with (seed + 7i) % 255, where seed is the 16-bit sum of key[0] to key[3];
        /// the output has the same length as the input.
        /// </summary>
        static String Decode(String encoded, String key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
