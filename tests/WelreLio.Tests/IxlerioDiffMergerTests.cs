using Ixlerio._x_x__xxx_x_xx_xx_x_x_x;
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
            string result = TextDiff.MarkChanges("keep this\nold line", "keep this\nnew line", "[+", "+]", "[-", "-]");

            Assert.Equal("keep this\n[-old-][+new+] line", result);
        }

        // Text cut from the end of a note is shown as deleted, not dropped.
        [Fact]
        public void MarkChanges_MarksDeletedTail()
        {
            string result = TextDiff.MarkChanges("keep this\nold line", "keep this", "[+", "+]", "[-", "-]");

            Assert.Equal("keep this\n[-old line-]", result);
        }
    }
}
