using HtmlAgilityPack;
using Ixlerio._x_xx_xxxx__xxx___xxx_;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioWordDelimiterConverterTests
    {
        // HTML to Markdown: a sub/superscript run is marked word by word; a word is closed at the next
        // separator, punctuation stays outside the marks, and a word running on into the next node stays open
        // until that node's word is marked too.
        [Fact]
        public void DelimiterConverter_MarksEachWord()
        {
            var converter = new DelimitedTextConverter(new ReverseMarkdown.Converter(), "~");

            var doc = new HtmlDocument();
            doc.LoadHtml("<sub>a, b</sub><sub>x.</sub>y");
            var nodes = doc.DocumentNode.ChildNodes;

            Assert.Equal("~a~, ~b~", converter.Convert(nodes[0]));
            Assert.Equal("~x~.~", converter.Convert(nodes[1]));
        }
    }
}
