/*
 * Converts the whole element, its own tag included, through the shared converter, then strips only
 * leading and trailing '\n' characters, leaving spaces and '\r' in place.
 */
using ReverseMarkdown;
using ReverseMarkdown.Converters;
using HtmlAgilityPack;
using System;

namespace Ixlerio.ExtendedClasses
{
    class TrimmedOuterHtmlConverter : IConverter
    {
        private Converter _converter;

        public TrimmedOuterHtmlConverter(Converter converter)
        {
            this._converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            return this._converter.Convert(node.OuterHtml).Trim(new char[] { '\n' });
        }
    }
}
