using Ixlerio.TextModel;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioTextDocumentTests
    {
        [Fact]
        public void PositionAfterMultiLineInsertMovesToTheNewLine()
        {
            // "abcd" became "aX\nYbcd" by inserting "X\nY" at column 1; the position before 'd' follows it.
            var document = new TextDocument("aX\nYbcd");
            var moved = new TextPosition(0, 3).AdjustForInsert(new TextPosition(0, 1), 3, document);

            Assert.Equal(new TextPosition(1, 3), moved);
            Assert.Equal('d', document.GetLine(moved.Line)[moved.Column]);
        }
    }
}
