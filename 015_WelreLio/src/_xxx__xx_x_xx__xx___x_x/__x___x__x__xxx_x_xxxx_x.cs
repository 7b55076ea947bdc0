/*
 * Builds a window whose title, word-wrapped label text and one or two button texts all come from
 * localized strings. The label text is formatted with the given name. singleButton decides whether
 * one or two texts go to the inherited ___x____x___x_x_xxx_____ call.
 */
using WelreLio;
using WelreLio.Core;
using WelreLio._xxx__xx_x_xx__xx___x_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public class __x___x__x__xxx_x_xxxx_x : WelreLio._xx_x_xx___xxxx_xxxxxx_x.___xx_____xx_xx____x__
    {
        /// <summary>
        /// The whole window is built in the constructor, so it is complete as soon as construction
        /// returns.
        /// </summary>
        public __x___x__x__xxx_x_xxxx_x(bool singleButton, string name)
        {
            Build(singleButton, name);
        }

        void Build(bool singleButton, string name)
        {
            Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("G{bxl\u000By]_98*5)\u0001\u000F7\u000Bòèü", ""), 0, false);

            var label = new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("g[BXLk\u0019=?\u0019\u0018\n\u0015\táï×ëÒÈÜ", "Î\nýKgZ5\u00AD"), 1, new[] { name })) { Wrap = WrapMode.Word };

            // When true, one localized text is passed; otherwise two are passed in a single call.
            if (singleButton)
            {
                ___x____x___x_x_xxx_____(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0002<'3\u0011D#\u001D\u000Còìæï", "p\u0093Å}o[\u0017¢ö"), 0, false));
            }
            else
            {
                ___x____x___x_x_xxx_____(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "[¢½tbÅòàG\u000F§KÁ"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("eU\\ZNm\u00184++\u0007\u001F\0", "#õÞ(6\u0018*ï\\\u001BÒ\u008E\u00ADÑ"), 0, false));
            }

            Content = label;
            Width = 600;
        }

        /// <summary>
        /// Each character is XORed with (c + 7i) % 255, where c is the sum of the first four key
        /// characters, cut to 16 bits. For a sum of 300, the masks are 45 at index 0 and 52 at
        /// index 1. Running it twice with the same key gives back the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] ch = text.ToCharArray();
            for (int i = 0; i < ch.Length; i++) ch[i] = (char)(ch[i] ^ ((c + (i * 7)) % 255));
            return new string(ch);
        }
    }
}
