/*
 * Converts the node's inner HTML with the shared converter and frames the result with the prefix
 * and suffix constants from Ixlerio.Html.HtmlTags.Definition. The node's own tag and attributes do
 * not affect the output.
 */
using HtmlAgilityPack;
using ReverseMarkdown.Converters;
using System.Text;
using CalsaVia;
namespace Ixlerio.Markdown
{
    internal class DefinitionListConverter : IConverter
    {
        private readonly ReverseMarkdown.Converter _converter;

        public DefinitionListConverter(ReverseMarkdown.Converter converter)
        {
            this._converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            string inner = this._converter.Convert(node.InnerHtml);

            return Ixlerio.Html.HtmlTags.Definition.DEFINITION_PREFIX + inner + Ixlerio.Html.HtmlTags.Definition.DEFINITION_SUFFIX;
        }
    }
}
