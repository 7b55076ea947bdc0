using Xunit;
using LineSyntax = Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser;

namespace WelreLio.Tests
{
    public class NotesEditorEngineTests
    {
        // The notes engine's line syntax keeps the code spans of a line as ranges, where escapes and markup are not
        // read: a position is inside a span from its start up to and including its end.
        [Fact]
        public void CodeSpanRanges_HoldAPositionFromTheStartThroughTheEnd()
        {
            var ranges = new LineSyntax.LineCodeSpanList();
            ranges.Add(3, 7, 1);

            Assert.False(ranges.Contains(2));
            Assert.True(ranges.Contains(3));
            Assert.True(ranges.Contains(7));
            Assert.False(ranges.Contains(8));
        }
    }
}
