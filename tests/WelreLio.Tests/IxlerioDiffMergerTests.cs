using Ixlerio.Formatting;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioDiffMergerTests
    {
        // Comparing two versions of a note marks what the later one inserts and what it deletes with the
        // markers the caller gives, and keeps the unchanged text as it is.
        [Fact]
        public void RenderMarkedDiff_MarksInsertedAndDeletedText()
        {
            string result = DiffMerger.RenderMarkedDiff("keep this\nold line", "keep this\nnew line", "[+", "+]", "[-", "-]");

            Assert.Equal("keep this\n[-old-][+new+] line", result);
        }
    }
}
