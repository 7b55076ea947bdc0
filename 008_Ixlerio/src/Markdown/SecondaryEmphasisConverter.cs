/*
 * Works like the primary emphasis converter but with a different one-character marker, which is
 * handed to EmphasisConverter before any instance state exists.
 */
using ReverseMarkdown.Converters;
using HtmlAgilityPack;


namespace Ixlerio.Markdown
{
    internal class SecondaryEmphasisConverter : EmphasisConverter
    {

        public SecondaryEmphasisConverter(ReverseMarkdown.Converter converter) : base(converter, Unscramble("§", "\u0001\u000CrzÝ$,²£X\u0086ÓÑäR"))
        {
        }

        /// <summary>
        /// XOR restore keyed on the sum of the key's first four characters. Output length equals
        /// input length, which is why the marker is a single character.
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
