/*
 * A Button that runs a style step from every constructor and can raise its Clicked event from code
 * through PerformClick. When UI testing is enabled, the style step passes the button and a string
 * built by Decode to a helper.
 */
using System;
using Xwt;
using Xwt.Backends;
using Xwt.Drawing;
using WelreLio.Data;
using WelreLio;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class ThemedButton : Button
    {
        public ThemedButton()
        {
            ApplyStyle();
        }

        public ThemedButton(String label)
        {
            Label = label;
            ApplyStyle();
        }

        public ThemedButton(Image image)
        {
            Image = image;
            ApplyStyle();
        }

        void ApplyStyle()
        {
            if (garvabex._x________xxxx_x_x_x__x.UiTestingEnabled)
                __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._x_x_xx_xxx_x_xx_xx_x_x(this, __x_x_____xx___x___xx_xx.______x__x____xxxx__xxx_ ? Decode("ÅùðöÑáÜÞ¤\u008Aº¢©\u008B\u0085", "\u009Ed7OCæ\u0091{gåå") : Decode("ÅùðöÑáÜÞ¤\u008Aº¢©\u008B\u0085", "\u009Ed7OCæ\u0091{gåå"), null);
        }

        /// <summary>
        /// Calls OnClicked directly, so Clicked handlers run without any user input.
        /// </summary>
        public void PerformClick()
        {
            OnClicked(EventArgs.Empty);
        }

        /// <summary>
        /// Each char is XORed with (seed + i * 7) % 255, where seed is the char sum of the first
        /// four key chars, so the key needs at least four characters. Example: with seed 10, index
        /// 2 is XORed with 24.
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
