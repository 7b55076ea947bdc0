/*
 * Base dialog class that builds its button row. The accept button's click and a stored callback
 * both run the same given action. An optional extra button is wired to _xx___xxxx____xxx__x__xx.
 * Two helpers add buttons with their own actions to either of two inherited collections.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio._x__x_x__xxx___xxx_x.xxx;
using WelreLio._x____x_xxx._______x_x_xxx;
using WelreLio._x____x_xxx.___xxxxxx__xx;
using WelreLio._________x_x_x_xx_xx_x.xx;
using WelreLio._xxx______xxx____x.xxx;
using WelreLio._x__x_x__xxx___xxx_x.xxx._xxx_x___x_xxxxx_x___x;
using WelreLio._xx____xxxxx______xx.x_x__x_x_xx_xx_xxx_;
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class _xx__x___xx____xx__x_x : _xx_xx_xx_x__x_x___x_xxx
    {
        public _xx__x___xx____xx__x_x()
        {
        }

        public void ___x___xx____xxxx___x_(Action onAccept)
        {
            // Looks up localized text and delegates to the overload that takes text.
            ___x___xx____xxxx___x_(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\x5\x3b\x21\x28\xc\x4\x5f\x37\x34", ""), 0, false), onAccept);
        }

        static string Decode(string encoded, string key)
        {
            // Keys shorter than four characters leave the text unchanged.
            if (key.Length < 4) return encoded;
            // The four key characters are summed into one char. Each position's mask grows by 7
            // modulo 255; with a sum of 100, index 0 is XORed with 100, index 1 with 107 and index
            // 2 with 114.
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] ^= (char)(((int)num + i * 7) % 255);
            }

            return new string(array);
        }

        public void ___x___xx____xxxx___x_(string text, Action onAccept)
        {
            // Each call creates a new accept button in the inherited field. A button made by an
            // earlier call keeps its own handler.
            __x_xx_xx_xx_xxx__xx__xx = new _xxx___x__xx_xx_xxxxx_xx(text);
            // The button becomes the default only on Windows, or on Mac when the OS major version
            // is 14 or higher.
            if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows || WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac && global::System.Environment.OSVersion.Version.Major >= 14)
            {
                __x_xx_xx_xx_xxx__xx__xx.IsDefault = true;
            }

            __x_xx_xx_xx_xxx__xx__xx.Clicked += (sender, e) =>
            {
                onAccept();
            };
            // The same action is also kept in __x___xxxxxxxxx_x_x___, so it can run without the
            // button being clicked.
            __x___xxxxxxxxx_x_x___ = onAccept;
        }

        public void _x_xx_x___xxxxxxxx_xxx()
        {
            // The new button is kept in sy and also added to _xx_xxx_x__x_____x_xx_x_.
            sy = new _xxx___x__xx_xx_xxxxx_xx(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\xf9\xb7\xbd\xa4\xb8\xb0\xcb\xaf\x92\x94\x61\x6c\x7c", ""), 0, false));
            sy.Clicked += (sender, e) =>
            {
                _xx___xxxx____xxx__x__xx();
            };
            _xx_xxx_x__x_____x_xx_x_.Add(sy);
        }

        /// <summary>
        /// These two helpers differ only in which collection receives the button.
        /// </summary>
        public void _xx_x_xx_x_x_x_x__xx_x_(string text, Action onClick)
        {
            global::Xwt.Button button = new _xxx___x__xx_xx_xxxxx_xx(text);
            button.Clicked += (sender, e) =>
            {
                onClick();
            };
            _xx_xxx_x__x_____x_xx_x_.Add(button);
        }

        public void ____xxx_x_xx____xxxx____(string text, Action onClick)
        {
            global::Xwt.Button button = new _xxx___x__xx_xx_xxxxx_xx(text);
            button.Clicked += (sender, e) =>
            {
                onClick();
            };
            _xx____xxx___xx_xxxx_xx.Add(button);
        }
    }
}
