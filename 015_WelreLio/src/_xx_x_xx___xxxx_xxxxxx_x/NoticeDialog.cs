/*
 * Builds a localized notice dialog entirely from the constructor. It takes its title, a
 * word-wrapped message and its button labels from Localization.GetText. The caller's detail string
 * goes into the message lookup, and singleButton decides whether ___x____x___x_x_xxx_____ gets one
 * label or two.
 */
using WelreLio;
using Xwt;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class NoticeDialog : ___xx_____xx_xx____x__
    {
        public NoticeDialog(bool singleButton, string detail)
        {
            BuildContent(singleButton, detail);
        }

        private void BuildContent(bool singleButton, string detail)
        {
            this.Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ðÎ±¥£ö\u008A\u0088\u0088\u008C\u008Bfie}{c_FT0", ""), 0, false);
            // Unlike the other lookups, which pass 0 and false, this one passes 1 and the caller's
            // detail as the sole element of a string array.
            Label messageLabel = new _xxxx_x___xx_xxxxx___xxx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÁùàöÒ\u0089ûÛÙ»º´»«\u0083\u0089±\u0089qec", "#}«8J¢Õ¿\u0088"), 1, new string[] { detail }));
            messageLabel.Wrap = WrapMode.Word;
            if (singleButton)
            {
                ___x____x___x_x_xxx_____(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "Ê¤?m\u0016"), 0, false));
            }
            else
            {
                ___x____x___x_x_xxx_____(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\n$/\u000B\u0019\\:ïéúüòÖÏ", ""), 0, false),
                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("{7><(O:\n\u0005\tåùæ", ""), 0, false));
            }
            this.Content = messageLabel;
            this.Width = 600;
        }

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, since % binds tighter than ^. For
        /// example, the character at index 2 uses the mask (seed + 14) % 255. The seed is the
        /// char-truncated sum of the first four key characters, so key needs at least four. Running
        /// the result through again with the same key restores the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
