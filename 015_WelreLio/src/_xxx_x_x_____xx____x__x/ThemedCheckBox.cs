/*
 * A CheckBox styled on construction. On Windows it gets a themed background colour, and it always
 * gets a themed text colour. Under UI testing it is also passed to a helper with a string chosen
 * by a flag.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.Data;
using WelreLio;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class ThemedCheckBox : CheckBox
    {
        public ThemedCheckBox()
        {
            ApplyStyle();
        }

        public ThemedCheckBox(String label)
        {
            Label = label;
            ApplyStyle();
        }

        void ApplyStyle()
        {
            if (garvabex._x________xxxx_x_x_x__x.IsWindows)
                BackgroundColor = _x_xx____xxxxxxxx_xx__._x_x_x_xxx_____x_xx_x_x_;
            if (garvabex._x________xxxx_x_x_x__x.UiTestingEnabled)
                __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._x_x_xx_xxx_x_xx_xx_x_x(this, __x_x_____xx___x___xx_xx.______x__x____xxxx__xxx_ ? Decode("", "ùmzÙ\u0008úröG\u0012ú") : Decode("]qxNYyT&,\u0013?;\u0006\u00071\u0015ù", "gå\u0088;\u009B\"Tyw]QË|C"), null);
            TextColor = _x_xx____xxxxxxxx_xx__._xx_xx_x_xxxxxx_xxxxx_xx;
        }

        /// <summary>
        /// Uses the same XOR scheme as the other widgets: char i is XORed with (seed + 7i) % 255,
        /// where seed is the sum of the first four key chars. XOR undoes itself, so running the
        /// method twice with the same key restores the input.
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
