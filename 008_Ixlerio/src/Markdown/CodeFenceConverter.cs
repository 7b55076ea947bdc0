/*
 * Wraps a node's converted inner HTML between opening and closing markers. Each marker is
 * assembled from decoded literal pieces plus the node's own tag name. The body goes back through
 * the shared ReverseMarkdown converter, so nested elements use whatever converters that instance
 * has registered.
 */
using HtmlAgilityPack;
using ReverseMarkdown;
using ReverseMarkdown.Converters;
using CalsaVia;

namespace Ixlerio.Markdown
{
    internal class CodeFenceConverter : IConverter
    {
        private readonly ReverseMarkdown.Converter _converter;

        public CodeFenceConverter(ReverseMarkdown.Converter converter)
        {
            this._converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            return Decode("\u0099", "Ø\u0004êÝ3´\u001E") + node.Name + Decode("g", "s\u009B\u0007C²g") + this._converter.Convert(node.InnerHtml) + Obfuscated.Create("ɿɰɱ") + node.Name + Decode("\u009B", "Í°x®S\u008B\u0090");
        }

        /// <summary>
        /// Uses the same seed-and-XOR scheme as the other converters, so the output length equals
        /// the input length.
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
