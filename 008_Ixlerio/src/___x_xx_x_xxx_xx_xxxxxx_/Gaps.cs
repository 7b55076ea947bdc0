// The one tag converter that HtmlToMarkdown registers beside the eight it shares with
// Markdown/HtmlToMarkdownConverter.cs; no file declares it, under any name, and its tag name is a
// hidden string: it hands the element on to the ReverseMarkdown package's ByPass converter (the
// element's children are converted, the element itself adds no markup).
using ReverseMarkdown;

namespace Ixlerio.___x_xx_x_xxx_xx_xxxxxx_
{
    public class ByPassTagConverter : ReverseMarkdown.Converters.ByPass
    {
        public ByPassTagConverter(Converter converter) : base(converter) { }
    }
}
