using static WelreLio._x__x__xx_______xxxxx__x._xx_xx_x_xxx_xx_x____;
using WelreLio._x__x__xx_______xxxxx__x._xx_xx_x_xxx_xx_x___x;

namespace WelreLio.__x_x__xxx_x_______xxx_ {
    public class _x__xxxxxxx_x_x_x__xxxx : _xxx_x_xx_x_xx_x___x_x {
        public _x__xxxxxxx_x_x_x__xxxx(bool acknowledgeOnly, string detail) {
            Build(acknowledgeOnly, detail);

        }

        void Build(bool acknowledgeOnly, string detail) {
            Title = WelreLio._x__x__xx_______xxxxx__x._xx_xx_x_xxx_xx_x____.__x__xxx_x_xxxxxx(Decode("aY@V2i\u001B;9\u001B\u001A\u0014\u001B\u000BãéÑéÐÆÂ", "@ÛÐ7sä"), 0, false);
            var messageLabel = new _x_xx___xxx___xx__xx_x(WelreLio._x__x__xx_______xxxxx__x._xx_xx_x_xxx_xx_x____.__x__xxx_x_xxxxxx(Decode("z4?;)L<\u001E\u0012\u0006õéðîÄÌêÄÏ«¹", "ö\u0007Ä|\u00ADÒ{"), 1, detail));
            messageLabel.Wrap = Xwt.WrapMode.Word;

            if (acknowledgeOnly) {
                _______xx__x__x_xx____x_(WelreLio._x__x__xx_______xxxxx__x._xx_xx_x_xxx_xx_x____.__x__xxx_x_xxxxxx(Decode("®\u0080\u008Bnz!DxW_SK4", "Öoé»\u0019?Þ\r"), 0, false));
            } else {
                _______xx__x__x_xx____x_(WelreLio._x__x__xx_______xxxxx__x._xx_xx_x_xxx_xx_x____.__x__xxx_x_xxxxxx(Decode("", "Åfq\nZCÃ"), 0, false), WelreLio._x__x__xx_______xxxxx__x._xx_xx_x_xxx_xx_x____.__x__xxx_x_xxxxxx(Decode("OcjpT\u0003f^1=1%*", "Ýè\u009E¤&\u0097"), 0, false));
            }

            Content = messageLabel;
            Width = 600;
        }


        static string Decode(string encoded, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
