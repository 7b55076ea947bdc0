/*
 * Turns an HTML node into text built from an attribute value: when a given attribute is present,
 * the HTML-decoded value is placed between two fixed pieces of text, and otherwise the node yields
 * an empty string.
 */
using System;
using ReverseMarkdown.Converters;
using HtmlAgilityPack;
using System.Net;


namespace Ixlerio.Markdown
{
    internal class AttributeTextConverter : IConverter
    {

        private ReverseMarkdown.Converter _converter;

        public AttributeTextConverter(ReverseMarkdown.Converter converter)
        {
            _converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            if (node.Attributes[Unscramble("N6(", "")] != null)
            {
                string value = WebUtility.HtmlDecode(node.Attributes[Unscramble("¾¦¸", "\u0017P\u0081äûU\u001Bx9{ÑW\u0014")].Value);
                return Unscramble("", "3\u001DªÒmó/") + value + Unscramble("¸", "\u000Cø\u009Bð(\u000Cì¾Ù\u001Bhô");
            }
            return "";
        }


        /// <summary>
        /// Restores a string by XOR. The seed is the sum of the key's first four characters,
        /// wrapped to a char, and character i is XORed with (seed + 7i) % 255. With seed 100, the
        /// character at i = 2 is XORed with 114. The length is kept.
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
