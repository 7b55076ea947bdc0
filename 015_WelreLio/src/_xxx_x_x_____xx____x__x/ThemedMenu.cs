/*
 * A Menu whose two Popup overloads first show the menu and then pass it to a helper, with a string
 * picked by a flag and built by Decode. The overload that takes a position moves the menu 4 units
 * down on Windows.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    internal class ThemedMenu : Menu
    {
        public override void Popup(Widget parentWidget)
        {
            // The helper runs only after the base popup has shown the menu.
            base.Popup(parentWidget);
            __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._x_xx__x__xxx_x______xx(this, __x_x_____xx___x___xx_xx.______x__x____xxxx__xxx_ ? Decode("", "N©,~\u000ENIí") : Decode("\u0011\r\u000C\u001A\rÍèêðßÌÄÅÝÇ²\u0080±µ\u0097", "s\nñín"));
        }


        /// <summary>
        /// Each char is XORed with (seed + 7i) % 255, where seed is the char sum of the first four
        /// key chars.
        /// </summary>
        static String Decode(String encoded, String key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        public override void Popup(Widget parentWidget, double x, double y)
        {
            // Example: a request at y = 100 pops up at 104 on Windows and at 100 elsewhere.
            base.Popup(parentWidget, x, y + (garvabex._x________xxxx_x_x_x__x.IsWindows ? 4 : 0));
            __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._x_xx__x__xxx_x______xx(this, __x_x_____xx___x___xx_xx.______x__x____xxxx__xxx_ ? Decode("iUI)\u0004?3;&\u0003\u001D\u000EäðûÛøÊÞ", "Ù»#t¦é:\u008Au") : Decode("", "\u001BJ\u000EYB\u0013C*"));
        }
    }
}
