/*
 * Renders an image element as text built from its source, taken from one attribute or from a
 * second one if the first is missing. A size attribute with a recognised prefix adds a width
 * rounded to a multiple of five; every other case uses a form without a width. Nodes with neither
 * source attribute give an empty string.
 */
using ReverseMarkdown.Converters;
using HtmlAgilityPack;
using System.Linq;
using System.Net;
using WelreLio;
using System;


namespace Ixlerio.Markdown
{
    internal class ImageConverter : IConverter
    {

        private ReverseMarkdown.Converter _converter;

        public ImageConverter(ReverseMarkdown.Converter converter)
        {
            _converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            HtmlAttribute sourceAttribute = node.Attributes[Unscramble("ÀÈ¢", "")];
            if (sourceAttribute == null)
            {
                sourceAttribute = node.Attributes[Unscramble("\u0005\t\u001B\u0017P÷ùñ", "")];
            }
            if (sourceAttribute == null)
            {
                return "";
            }
            string source = WebUtility.HtmlDecode(sourceAttribute.Value);
            HtmlAttribute sizeAttribute = node.Attributes[Unscramble("èþøÓÔ", "Øèàè\u000E{")];
            if (sizeAttribute == null)
            {
                return (Unscramble("5@\u007F\u0001", "XlÆ\u0088\u000Cç") + source + Unscramble("\u0084", "aÞ!L\u0089\u0017"));
            }
            string size = WebUtility.HtmlDecode(sizeAttribute.Value);
            // The prefix is matched ignoring case. Its six characters are exactly what
            // Substring(6) skips below, so the substring cannot run past the end.
            if (!(size.StartsWith(Unscramble("AT ?:t", "È\u0005@("), StringComparison.OrdinalIgnoreCase)))
            {
                return (Unscramble("\u008Fîáë", "«·\u007FË\u0011") + source + Unscramble("<", ""));
            }
            int width;
            // Digits are read from the seventh character up to the first non-digit. No digits, or
            // a number too large for int, makes TryParse fail, which falls through to the last
            // return.
            if (int.TryParse(new string(size.Substring(6).TakeWhile(char.IsDigit).ToArray()), out width))
            {
                // Rounds to the nearest multiple of five. 123 gives 24.6 + 0.5 = 25.1, truncated
                // to 25, times 5 is 125; 122 gives 24.9, truncated to 24, so 120.
                width = (int)(width / 5f + 0.5);
                width *= 5;
                #pragma warning disable CA1305 // Use CultureInfo
                return (Unscramble("j\t\u0004H", "") + source + Unscramble("ãã¹¼¸\u0097\u0082Ì", "") + String.Format("{0}", width) + Unscramble("·êü", ""));
                #pragma warning restore CA1305 // Use CultureInfo
            }
            return (Unscramble("!\\S=", "AÃ:À\u0002O\u008DÑ") + source + Unscramble("î", ""));
        }


        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
