/*
 * Turns an element into text taken from its attributes: when one decoded attribute name is
 * present, the HTML-decoded value of an attribute is wrapped between two decoded strings, and
 * otherwise the element yields an empty string.
 */
using System;
using System.Net;
using HtmlAgilityPack;
using ReverseMarkdown;
using ReverseMarkdown.Converters;

namespace Ixlerio.ExtendedClasses
{
    class AttributeTextConverter : IConverter
    {
        private Converter _converter;

        public AttributeTextConverter(Converter converter)
        {
            this._converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            if (node.Attributes[Decode("¬\u0094\u008E", "")] != null)
            {
                // WebUtility.HtmlDecode turns entities such as &amp; back into characters before
                // the value is placed in the output.
                string value = WebUtility.HtmlDecode(node.Attributes[Decode("zbt", "X \u001Av>\u000CUã")].Value);
                return Decode("", "") + value + Decode("¸", "\u0012ð=QaÆ");
            }
            return "";
        }
        static string Decode(string text, string key)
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
