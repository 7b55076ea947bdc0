using HtmlAgilityPack;
using ReverseMarkdown;
using ReverseMarkdown.Converters;
using System.Net;
using CalsaVia;

namespace Ixlerio.Markdown
{
    internal class CodeInlineConverter : IConverter
    {
        private readonly ReverseMarkdown.Converter _converter;
        public CodeInlineConverter(ReverseMarkdown.Converter converter)
        {
            this._converter = converter;
        }
        public string Convert(HtmlNode node)
        {
            var leftCode = node.Attributes[Obfuscated.Create("Φѝϝ")];
            if (leftCode != null)
            {
                // WebUtility.HtmlDecode turns entities such as &lt; back into plain characters
                // before they are placed between the delimiters.
                var code = WebUtility.HtmlDecode(node.Attributes[Decode("&.\0", "æ\u0083¬>")].Value);

                return Decode("*19ôìùþ\u0082êßÙÊ\u00A0¢§\u0087É", "ûmû\u000C\u00A0\u0018W»8\u009A") + code + Decode("ê", "r\\Â2ê¤\u009BËyz}");
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Copy of the shared XOR decoder: the key's first four chars are summed into a seed, then
        /// each char i is XORed with (seed + 7*i) % 255.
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
