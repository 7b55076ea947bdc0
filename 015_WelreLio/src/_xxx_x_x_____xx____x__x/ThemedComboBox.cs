/*
 * A ComboBox whose constructor runs a style step. Only when UI testing and a second flag are both
 * on, that step passes the box to a helper with null as the second argument and a Decode result as
 * the third.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.Data;
using WelreLio;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class ThemedComboBox : ComboBox
    {
        public ThemedComboBox()
        {
            ApplyStyle();
        }

        void ApplyStyle()
        {
            if (garvabex._x________xxxx_x_x_x__x.UiTestingEnabled && __x_x_____xx___x___xx_xx.______x__x____xxxx__xxx_)
                __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._x_x_xx_xxx_x_xx_xx_x_x(this, null, Decode("", ""));
        }

        /// <summary>
        /// Takes a 16-bit seed from the sum of the first four key chars and XORs each char i with
        /// (seed + 7i) % 255.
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
