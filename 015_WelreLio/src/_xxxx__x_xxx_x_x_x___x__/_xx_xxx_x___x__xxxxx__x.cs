/*
 * Builds a 600-wide message dialog whose title and word-wrapped message come from text lookup,
 * with the caller's detail string passed as the message's argument. It shows either a single
 * button or a pair of buttons.
 */
using Xwt;
using WelreLio._____x__x__x__xxx_______;
using static Ixlerio._____x_x__x____xxx___x._x__x_x_x___x_x_x_xx_x___xx;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__ {
    public class _xx_xxx_x___x__xxxxx__x : ___xxxx_x_xx_x_____x__x {
        public _xx_xxx_x___x__xxxxx__x(bool singleButton, string detail) {
            Build(singleButton, detail);
        }
        private void Build(bool singleButton, string detail) {
            Title = __xx__x___x__x__x_x____x.GetText(Decode(";÷þüè\u008FýÁÓÅ´®±\u00AD\u0085\u0083«\u0087\u008Eky", " æ&Qªá"), 0, false);

            // The detail string is passed as the lookup's argument array rather than concatenated,
            // and word wrap keeps long details within the fixed width.
            var messageLabel = new ______x_x_xxx______x__x(__xx__x___x__x__x_x____x.GetText(Decode("", "A\u0084÷(\u009A6ò"), 1, new[] { detail })) { Wrap = WrapMode.Word };
            // With singleButton set, an empty array adds no extra buttons; otherwise one extra
            // button is added beside the main one.
            if (singleButton)
                __xx__xxx_x__x_xxx_xxxxx(__xx__x___x__x__x_x____x.GetText(Decode("G{bxl\u000B~VI5)=\"", ",ë\nß©\u0003Ì\u00A0\u0001,"), 0, false), System.Array.Empty<string>());
            else
                __xx__xxx_x__x_xxx_xxxxx(__xx__x___x__x__x_x____x.GetText(Decode("", "Dýø\u0010Ó\u0018è"), 0, false), new[] { __xx__x___x__x__x_x____x.GetText(Decode("eU\\ZNm\u00184++\u0007\u001F\0", "H'ö¹V\u0080M"), 0, false) });
            Content = messageLabel;
            Width = 600;
        }

        /// <summary>
        /// Decode reads only the key's first four characters, sums them into a seed and XORs each
        /// character with (seed + i*7) % 255.
        /// </summary>
        private static string Decode(string text, string key) {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0;
                 i < chars.Length;
                 i++) {
                chars[i] = (char)(chars[i] ^ (seed + (i) * 7) % 255);
            }
            return new string(chars);
        }
    }
}
