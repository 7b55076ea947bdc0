/*
 * Rebuilds an element around its converted content: a fixed piece, the tag name, another piece,
 * the inner HTML converted by the shared converter, then the name again between two pieces. Only
 * the name and inner HTML are used, so the node's attributes are not carried over.
 */
using System;
using System.Text;
using ReverseMarkdown.Converters;
using HtmlAgilityPack;


namespace Ixlerio.Markdown
{
    internal class TagPassthroughConverter : IConverter
    {

        private ReverseMarkdown.Converter _converter;

        public TagPassthroughConverter(ReverseMarkdown.Converter converter)
        {
            _converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            return Unscramble("\u0093", "") + node.Name + Unscramble("#", "") + _converter.Convert(node.InnerHtml) + Unscramble("[A", "O°¯·<\u0092\u001DYõû\u000C¥í") + node.Name + Unscramble("Ú", "\u0008ÐKÀo¸-7g\u0089\u0015eO)×");
        }


        /// <summary>
        /// XOR restore whose seed comes from the key's first four characters; the text keeps its
        /// length.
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
