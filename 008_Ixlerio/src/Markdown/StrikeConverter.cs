/*
 * A StyledConverter whose marker is produced by the private Decode at construction time. The base
 * class does all of the word-by-word wrapping.
 */
using HtmlAgilityPack;
using ReverseMarkdown.Converters;

namespace Ixlerio.Markdown
{
    internal class StrikeConverter : StyledConverter
    {
        public StrikeConverter(ReverseMarkdown.Converter converter)
        : base(converter, Decode("&", "É2D8°"))
        {
        }

        /// <summary>
        /// Computes the seed from the key's first four chars, then XORs char i with (seed + 7*i) %
        /// 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
