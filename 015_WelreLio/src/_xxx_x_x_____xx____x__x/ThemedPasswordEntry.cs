/*
 * A PasswordEntry given themed background and text colours on construction. When UI testing and a
 * second flag are both on, it is also passed to a helper with null and a Decode result.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.Data;
using WelreLio.UI;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class ThemedPasswordEntry : global::Xwt.PasswordEntry
	{
        public ThemedPasswordEntry()
        {
            BackgroundColor = _x_xx____xxxxxxxx_xx__._x_x_x_xxx_____x_xx_x_x_;
            TextColor = _x_xx____xxxxxxxx_xx__._xx_xx_x_xxxxxx_xxxxx_xx;
            if (garvabex._x________xxxx_x_x_x__x.UiTestingEnabled &&
                __x_x_____xx___x___xx_xx.______x__x____xxxx__xxx_)
                __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._x_x_xx_xxx_x_xx_xx_x_x(this, null, Decode("¼\u008F\u008Eqi~4vAARR38|\u001A\u000F\t\u001A\u0007\u0013ïù¿ÈþÕÞÃÔ°\u00AD\u0092¸¦", "§ÌÏ«\u0015&ý9÷\n\u009D"));
        }

        /// <summary>
        /// Seed is the char sum of the first four key chars, cut to 16 bits; each char i is XORed
        /// with (seed + 7i) % 255, so applying the same key twice restores the input.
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
