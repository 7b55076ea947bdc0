/*
 * Builds a fixed-size notice panel with a centered, word-wrapped label on top and a centered link
 * below it. Clicking the link calls the supplied navigator's generic method.
 */
using _x_xx____x__xx_xxx_xxx_;
using WelreLio;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public class LinkNoticePanel : VBox
    {
        public LinkNoticePanel(_x__xx__x_xxx_xx_xx_x navigator)
        {
            HeightRequest = 170;
            WidthRequest = 400;
            var noticeLabel = new _x_xx___xxx___xx__xx_x(Translator.GetText(Decrypt("", "Ñmy8m\u0090\u0096l"), 0, false))
            {
                Wrap = WrapMode.Word, TextAlignment=Alignment.Center
            };

            var link = new LinkLabel(Translator.GetText(Decrypt("¤\u008E\u008F\u0099\u0093c%^vGN@\u001Bp,-86", "ÝU×Õò"), 0, false))
            {
                HorizontalPlacement = WidgetPlacement.Center,
                MarginTop = 10
            };
            // The handler captures the navigator, so it stays referenced for as long as the link
            // lives.
            link.NavigateToUrl += (sender, e) =>
            {
                navigator.__xx_xx_x_xx_xxxx_x__xx<_xxx__xx_x__x_x_xxx___>(__x_xxxx__xx_xx__x_x.___x_xx____x__xxxxxx____);
            };
            PackStart(noticeLabel, false);
            // The label keeps its natural height while the link expands into the rest of the
            // requested height.
            PackStart(link, expands: true);
        }


        private static string Decrypt(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                // The mask for position i is (seed + 7i) % 255, so it never exceeds 254, and
                // applying the same key twice restores the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
