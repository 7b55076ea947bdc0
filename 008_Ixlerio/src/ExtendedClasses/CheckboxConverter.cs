/*
 * Renders an element as the checked or unchecked box marker from GeniusMarkdownHtmlConverter,
 * chosen by its attributes; an element that fails the first attribute test renders as an empty
 * string.
 */
using System;
using ReverseMarkdown;
using ReverseMarkdown.Converters;
using HtmlAgilityPack;

namespace Ixlerio.ExtendedClasses
{
    class CheckboxConverter : IConverter
    {
        private Converter _converter;

        public CheckboxConverter(Converter converter)
        {
            this._converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            // Both the attribute's presence and its exact value must match, and the value
            // comparison is case-sensitive ordinal equality.
            if (node.Attributes[Decode("ãçÕÉ", "1,jÏ)\\\u0005tB")] != null && node.Attributes[Decode("51?3", @"_$f\x028M\x5C4\x1C\x00")].Value == Decode(@"", "jjÙI1\u00ADÁ\u0088\u0084"))
            {
                // Only the presence of this attribute counts, not its value, so an empty value
                // still selects the checked marker.
                if (node.Attributes[Decode("ÌÞØ§\u00A0·½", "ÑqT\u0018Kû\u0094Bþéõ6x")] != null)
                {
                    return GeniusMarkdownHtmlConverter.CheckedBoxMarkdown;
                }
                return GeniusMarkdownHtmlConverter.UncheckedBoxMarkdown;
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
