/*
 * Maps an HTML element to a checkbox marker. When one attribute exists and another has a fixed
 * value, the result is ReverseMarkdownConverter.CheckedMarker if a third attribute is present and
 * UncheckedMarker if not. Any other node gives an empty string.
 */
using System;
using ReverseMarkdown.Converters;
using HtmlAgilityPack;


namespace Ixlerio.Markdown
{
    internal class CheckboxConverter : IConverter
    {

        private ReverseMarkdown.Converter _converter;

        public CheckboxConverter(ReverseMarkdown.Converter converter)
        {
            _converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            if (node.Attributes[Unscramble("cgUI", "")] != null && node.Attributes[Unscramble("^HHZ", "tí+\u009CÃ½¾\u0010")].Value == Unscramble("", "ýYÄ=\u0088¦\u0089~Å"))
            {
                // Only presence is tested here, so this attribute's value, even an empty one, does
                // not matter.
                if (node.Attributes[Unscramble("", "1¥i\u009BÜwÅþ")] != null)
                {
                    return ReverseMarkdownConverter.CheckedMarker;
                }
                return ReverseMarkdownConverter.UncheckedMarker;
            }
            return "";
        }


        /// <summary>
        /// Uses the same XOR restore as the sibling converters: the seed comes from the key's first
        /// four characters, and the text keeps its length.
        /// </summary>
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
