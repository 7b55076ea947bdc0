using System.IO;
using System.Text;
using WelreLio.AccessControl;
using Xunit;

namespace WelreLio.Tests
{
    public class DataIndexTextExtractorTests
    {
        // The indexer's text extractor picks the reader by the file's extension: an HTML page gives its
        // text without the markup; a file above the indexing settings' size limit gives no text.
        [Fact]
        public void HtmlFileGivesItsTextAndAFileAboveTheSizeLimitGivesNone()
        {
            var extractor = new DocumentTextExtractor(new WelreLio.Sys.IndexingSettings { MaxFileSize = 200 },
                new WelreLio.Sys.DirectoryHelper.TempFolderProvider(Path.GetTempPath()));
            byte[] page = Encoding.UTF8.GetBytes("<html><body><h1>Project plan</h1><p>Ship &amp; test</p></body></html>");

            string text = extractor.ExtractText("plan.html", new MemoryStream(page));

            Assert.Contains("Project plan", text);
            Assert.Contains("Ship & test", text);
            Assert.DoesNotContain("<", text);
            Assert.Equal("", extractor.ExtractText("plan.html", new MemoryStream(new byte[201])));
        }
    }
}
