/*
 * Converts a node by passing its whole outer HTML, its own tag included, back to the shared
 * converter. Only leading and trailing '\n' characters are trimmed, so carriage returns and spaces
 * remain.
 */
using System;
using System.Text;
using ReverseMarkdown.Converters;
using HtmlAgilityPack;


namespace Ixlerio.Markdown
{
    internal class OuterHtmlConverter : IConverter
    {

        private ReverseMarkdown.Converter _converter;

        public OuterHtmlConverter(ReverseMarkdown.Converter converter)
        {
            _converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            return _converter.Convert(node.OuterHtml).Trim(new char[]
            {
                '\n'
            });
        }
    }
}
