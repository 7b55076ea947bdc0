/*
 * Builds a fixed-size vertical panel with a centered, word-wrapped localized message above a
 * centered link. The link's NavigateToUrl event is wired to a generic call on the actions object
 * passed to the constructor, which the lambda captures. Each displayed string passes through the
 * local Decrypt routine before the localization lookup.
 */
using Xwt;
using Xwt.Drawing;
using ___xx__xx__xx___xxx_x_x;
using CmdCore;
using CmdCore._xx___x_x_xxxxx____x_xx;
using CalsaVia.Configs;
using WelreLio._x________xx__xxxxxx__x__x____x_xx__;
using WelreLio._x___x_x____xxx_xx_x_x_;
using WelreLio._x______x_xx_x___x_x._xxxx_xx__x_x__xxxx_;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._x_____x_xxxxxx__xx___x._x_xxx__xx_xxx__xx___;
using WelreLio._x_____x_xxxxxx__xx___x._xxxx__xxxx_x_x_xxx_;
using WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx;
using WelreLio._x_____x_xxxxxx__xx___x.___xxx_x__x_xxxx__xxx_;
using WelreLio._x____xxx__xx_x__xx_xxx_x;
using WelreLio.Core._xx_x_x_x_;
using WelreLio.Core._xxx_______xx_x_x_xx;
using WelreLio._xx_______x__x_xxx__x_._x_xxx_xx___x___________xx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx___x_xx_x_x_xxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public class InfoLinkPanel : VBox
    {
        public InfoLinkPanel(_x_xxx___x___x__xx__xxx_ actions)
        {
            // The 400-unit width request bounds the space in which the word-wrapped message
            // reflows.
            HeightRequest = 170;
            WidthRequest = 400;
            var info = new _x_xx__xx_x__xxx_xx_x_x(
                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("áÅÒÖ®¯á\u009A²\u0083\u0082\u009C×VifbtJLtV2\u0002#45\u000F)\u001E\u0016\u0019ïÿùúÖÀßÙ", "Bf%×"), 0, false))
            {
                Wrap = WrapMode.Word,
                TextAlignment = Alignment.Center
            };

            var link =
                new LinkLabel(
                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("æÀÑÛÑ¢â\u009Fµ\u0086\u0081\u0081Ø±jkzt", "¦\u008B;5g.¼ßÞÃ"), 0, false)
                ) {HorizontalPlacement = WidgetPlacement.Center, MarginTop = 10};
            link.NavigateToUrl +=
                (sender, e) => actions._xxx_x____x__xx_xx___xxx<__xxx_x_x___xx_xx_x___x_>(____x_xx_____x__xxxx_.___xx__x__x_x__xx____xxx);



            // The second argument is Xwt's expand flag, so the message keeps its natural height
            // while the link takes any extra vertical space.
            PackStart(info, false);
            PackStart(link, true);

        }

        static string Decrypt(string text, string key)
        {
            // Only the first four key characters are summed; the cast to char wraps the sum to 16
            // bits.
            char deckey = (char)(key[0] + key[1] + key[2] + key[3]);
            var b = text.ToCharArray();
            for (var i = 0; i < b.Length; i++)
            {
                // The mask is (deckey + 7*i) mod 255, so it ranges from 0 to 254 and changes only
                // the low eight bits. For a key sum of 100, index 2 uses 114. XOR with the same
                // mask undoes itself, so the routine is its own inverse.
                b[i] = (char)(b[i] ^ (deckey + i * 7) % 255);
            }
            return new string(b);
        }
    }
}
