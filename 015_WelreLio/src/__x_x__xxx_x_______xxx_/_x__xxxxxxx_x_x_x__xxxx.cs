/*
 * Shows a fixed-width message dialog whose title and text come from localized lookups, with the
 * caller's detail passed into the message lookup. The acknowledgeOnly flag decides whether one or
 * two localized strings go to the inherited ___x____x___x_x_xxx_____ call. Decode unmasks each
 * lookup key just before use.
 */
using static WelreLio.___xx_xxx_________xx_x__.Localization;
using Xwt;

namespace WelreLio.__x_x__xxx_x_______xxx_ {
    public class _x__xxxxxxx_x_x_x__xxxx : WelreLio._xx_x_xx___xxxx_xxxxxx_x.___xx_____xx_xx____x__ {
        public _x__xxxxxxx_x_x_x__xxxx(bool acknowledgeOnly, string detail) {
            Build(acknowledgeOnly, detail);

        }

        void Build(bool acknowledgeOnly, string detail) {
            Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("aY@V2i\u001B;9\u001B\u001A\u0014\u001B\u000BãéÑéÐÆÂ", "@ÛÐ7sä"), 0, false);
            var messageLabel = new WelreLio.Widgets.StyledLabel(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("z4?;)L<\u001E\u0012\u0006õéðîÄÌêÄÏ«¹", "ö\u0007Ä|\u00ADÒ{"), 1, detail));
            messageLabel.Wrap = Xwt.WrapMode.Word;

            if (acknowledgeOnly) {
                ___x____x___x_x_xxx_____(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("®\u0080\u008Bnz!DxW_SK4", "Öoé»\u0019?Þ\r"), 0, false));
            } else {
                ___x____x___x_x_xxx_____(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "Åfq\nZCÃ"), 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("OcjpT\u0003f^1=1%*", "Ýè\u009E¤&\u0097"), 0, false));
            }

            Content = messageLabel;
            Width = 600;
        }


        /// <summary>
        /// Applies an XOR mask to each character using (seed + i * 7) % 255, where seed is the
        /// 16-bit sum of the key's first four characters. The key therefore needs at least four
        /// characters, and any after the fourth are ignored. For seed 200, index 3 is XORed with
        /// 221 and index 10 with 15.
        /// </summary>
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
