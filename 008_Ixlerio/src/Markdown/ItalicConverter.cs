using HtmlAgilityPack;
using ReverseMarkdown.Converters;
using CalsaVia;

namespace Ixlerio.Markdown
{
    internal class ItalicConverter : StyledConverter
    {
        public ItalicConverter(ReverseMarkdown.Converter converter)
        : base(converter, Obfuscated.Create("*"))
        {
        }
    }
}
