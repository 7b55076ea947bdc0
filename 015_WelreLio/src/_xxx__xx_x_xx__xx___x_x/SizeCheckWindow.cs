/*
 * Shows a window that registers a callback to take a width and height from a supplied source and
 * report them in a localized message. The constructor stores the source before building the
 * content, because the registered callback reaches that field through MeasureAndReport. The
 * measurement step closes this window and then hands the formatted values to a static reporting
 * call. Strings go through a Decrypt routine identical to InfoLinkPanel's before localization.
 */
using Xwt;
using WelreLio._xx_______x__x_xxx__x_._x_xxx_xx___x___________xx_;
using WelreLio._x_____x_xxxxxx__xx___x;
using CmdCore;
using WelreLio._x________xx__xxxxxx__x__x____x_xx__;
using WelreLio._x_____x_xxxxxx__xx___x._xxxx__xxxx_x_x_xxx_;
using WelreLio.Core._xxx_______xx_x_x_xx;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x;
using WelreLio._x______x_xx_x___x_x._xxxx_xx__x_x__xxxx_;
using WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx;
using Xwt.Drawing;
using ___xx__xx__xx___xxx_x_x;
using WelreLio._x___x_x____xxx_xx_x_x_;
using WelreLio._xxx______xxxxx_xx__xxx_;
using CmdCore._xx___x_x_xxxxx____x_xx;
using WelreLio.Core._xx_x_x_x_;
using WelreLio._xxx___x_xx_x_x_xxx_;
using WelreLio._x_____x_xxxxxx__xx___x.___xxx_x__x_xxxx__xxx_;
using WelreLio._x_____x_xxxxxx__xx___x._x_xxx__xx_xxx__xx___;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public class SizeCheckWindow : _xxxx_x____x_xx_x____x_x
    {
        /// <summary>
        /// Static readonly, so it is created once for the type rather than per window.
        /// </summary>
        static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Log = WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decrypt("", "PVr\u0002d<\u000E"));

        WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx sizeSource;

        public SizeCheckWindow(WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx source)
        {
            this.sizeSource = source;
            // This must follow the assignment above, because the callback set up in BuildContent
            // reads sizeSource.
            this.BuildContent();
        }

        void BuildContent()
        {
            Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("þ¢©\u009A´\u0096\u008C\u0083µ±KI}zNFW\u0019j,8??", "/Z\u0013#^"), 0, false);
            Width = 600;

            var description = new _x_xx__xx_x__xxx_xx_x_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("»fm^xj@_qu\u000C\u000C&71\u000B\u000C\\=åôíçõÓÞØ×Ñ", "\u008E¯Îí`\u0013\t3ß"), 0, false))
            {
                Wrap = WrapMode.Word,
            };
            var vbox = new VBox();
            Content = vbox;
            vbox.PackStart(description);

            // MeasureAndReport is registered through this lambda before the next base-class call
            // is made.
            _x_xx__x___x_x__x__x__x_(() =>
            {
                MeasureAndReport();
            });
            _xx___x__x_xx_xxxxx___x();
        }


        void MeasureAndReport()
        {
            int w, h;

            // The width and height come back through out parameters, and the source decides how
            // they are obtained.
            sizeSource._xx_x__xxxx_x_xxxx__x(out w, out h);

            // The window closes before the two localized strings are passed to the static call
            // below.
            Close();
            ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(
                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt(@"", @""), 0, false),
                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Decrypt("\r7>/\u0007\u001B\u0013\u000EÆÄßÝÉÆÂÚÛí\u0085¡½\u00AD\u0087\u0099\u009D\u0094mI~uoJH@^", ""),
                    new string[] { w.ToString(Decrypt("i\u001E", "W^@1\u009C¿")), h.ToString(Decrypt("<I", "¼~|º{£")) }));
        }


        static string Decrypt(string text, string key)
        {
            // Same scheme as InfoLinkPanel.Decrypt: sum the four key characters, then XOR each
            // character with (sum + 7*i) mod 255. A sum of 300 gives a mask of 45 at index 0 and
            // 52 at index 1.
            char deckey = (char) (key[0] + key[1] + key[2]
                                  + key[3]);
            var b = text.ToCharArray();
            for (var i = 0; i < b.Length; i++)
            {
                b[i] = (char) (b[i] ^ (deckey + i*7)%255);
            }
            return new string(b);
        }
    }
}
