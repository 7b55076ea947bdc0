using Xunit;
using Xunit.Abstractions;

namespace WelreLio.Tests
{
    public class IxlerioJobsTests
    {
        private readonly ITestOutputHelper output;

        public IxlerioJobsTests(ITestOutputHelper output)
        {
            this.output = output;
        }

        // Job: HTML to Markdown, through the program's converter (Ixlerio.Converters.HtmlToMarkdownConverter)
        // and the ReverseMarkdown package. The converter builds its regexes from hidden strings; those whose
        // key is too short come back as given, and one of them (EmphasisPattern) is no valid pattern, so the
        // class cannot initialise: this is what the program does with the strings it holds.
        [Fact]
        public void HtmlToMarkdown_StopsOnAHiddenPatternThatIsNoRegex()
        {
            var error = Assert.Throws<System.TypeInitializationException>(() =>
                Ixlerio.Converters.HtmlToMarkdownConverter.ConvertHtmlToMarkdown("<p>Hello <strong>world</strong></p>", false, false, false));
            Assert.IsType<System.Text.RegularExpressions.RegexParseException>(error.InnerException);
        }
    }
}
