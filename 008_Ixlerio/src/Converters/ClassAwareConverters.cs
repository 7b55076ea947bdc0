// The tag converters that HtmlToMarkdownConverter.ConvertHtmlToMarkdown registers and no file declares:
// each hands the tag on to the ReverseMarkdown package's own converter for that element.
using ReverseMarkdown;

namespace Ixlerio.Converters
{
    public class ClassAwareStrongConverter : ReverseMarkdown.Converters.Strong
    {
        public ClassAwareStrongConverter(Converter converter) : base(converter) { }
    }

    public class ClassAwareBlockQouteConverter : ReverseMarkdown.Converters.Blockquote
    {
        public ClassAwareBlockQouteConverter(Converter converter) : base(converter) { }
    }

    public class ClassAwarePreConverter : ReverseMarkdown.Converters.Pre
    {
        public ClassAwarePreConverter(Converter converter) : base(converter) { }
    }

    public class ClassAwareCodeConverter : ReverseMarkdown.Converters.Code
    {
        public ClassAwareCodeConverter(Converter converter, bool codeOption) : base(converter) { }
    }

    public class ClassAwareCodeConverterIxlerio : ReverseMarkdown.Converters.Code
    {
        public ClassAwareCodeConverterIxlerio(Converter converter, bool codeOption) : base(converter) { }
    }

    public class ClassAwareDivConverter : ReverseMarkdown.Converters.Div
    {
        public ClassAwareDivConverter(Converter converter) : base(converter) { }
    }

    public class ClassAwareLinkConverter : ReverseMarkdown.Converters.A
    {
        public ClassAwareLinkConverter(Converter converter) : base(converter) { }
    }

    public class PandocStyleTableConverter : ReverseMarkdown.Converters.Table
    {
        public PandocStyleTableConverter(Converter converter) : base(converter) { }
    }
}
