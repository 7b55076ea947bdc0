/*
 * Builds a fixed-size vertical panel with a centered, word-wrapped message and a centered link
 * below it. Activating the link asks the navigator given to the constructor to navigate, using a
 * type argument and a static value. The handler captures the navigator; no field stores it.
 */
using WelreLio._x_xx_xxx__xxxxxxx_x___x_;
using WelreLio._xx_xx_x___xxx_x_xx__;
using Xwt;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    public class _x_____x___xxx_xx_x_x__x : VBox
    {
        public _x_____x___xxx_xx_x_x__x(___x_x__x_x_x_xxxx__x__x navigator)
        {
            HeightRequest = 170;
            WidthRequest = 400;

            var msg = ___x__xx_x___xxx_x__xxx_.GetText(DecodeString("\u0087£°´°\u0081Ã¸\u0094dc\u007F6HGD@R,.\u00168, \u0001\u0012\u0013íËàøûÍÙßØ´®¡»", ""), 0);
            var messageLabel = new _x_xx__xxx_x_____x_x_x__(msg) { Wrap = WrapMode.Word, TextAlignment = Alignment.Center };

            // The link text goes straight to the localization lookup, without DecodeString.
            var linkLabel = new LinkLabel(___x__xx_x___xxx_x__xxx_.GetText("2t~3_@Z", 0));
            linkLabel.HorizontalPlacement = WidgetPlacement.Center;
            linkLabel.MarginTop = 10;
            // Each activation repeats the navigator call, and the handler ignores the URL in args.
            linkLabel.NavigateToUrl += (sender, args) =>
            {
                navigator._xx_x_xxx____x___x__x_x_<_xx__x__xxxx_x_xx_x__xx_>(_xx__xxx__x_x____xx_x_.__xxxx___xx__xx_x_____);
            };
            // The message keeps its natural height, while the link is packed with expand true, so
            // it takes whatever is left of the 170 height request.
            PackStart(messageLabel, false);
            PackStart(linkLabel, true);
        }

        private static string DecodeString(string data, string key)
        {
            // This uses the same scheme as the window's DecodeString: a seed from four key
            // characters, then an XOR with (seed + index*7) % 255.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
