/*
 * Passes the whole node, tag included, to the shared converter and strips leading and trailing
 * '\n' from the result. Other whitespace, such as spaces or '\r', is kept.
 */
using HtmlAgilityPack;
using ReverseMarkdown.Converters;
using System.Text;
using ReverseMarkdown;
using CalsaVia;

namespace Ixlerio.Markdown
{
    internal class HeadingConverter : IConverter
    {
        private readonly ReverseMarkdown.Converter _converter;

        public HeadingConverter(ReverseMarkdown.Converter converter)
        {
            this._converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            return this._converter.Convert(node.OuterHtml).Trim('\n');
        }
    }
}
