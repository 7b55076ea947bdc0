using Ixlerio.Layout;
using CursorTextPosition = Ixlerio.TextModel.TextPosition;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioTextLayoutTests
    {
        // A caret in a table row falls in the cell between the separators around it, counted from the
        // table's first line; a selection whose ends sit on the left edge takes the whole cells of the
        // rows above the last one.
        [Fact]
        public void Layout_FindsTheTableCellAndWidensAnEdgeSelectionToWholeRows()
        {
            var cache = new IxlerioTextCache(new[] { "text", "| a | b |", "| c | d |", "| e | f |" });
            var layout = new IxlerioTextLayout(new ReaderFontContext(cache, null));

            TableCellPosition cell = layout.GetTableCell(new CursorTextPosition(2, 6)).Value;
            Assert.Equal((2, 1, 1), (cell.Column, cell.Row, cell.TableStartLine));
            Assert.Null(layout.GetTableCell(new CursorTextPosition(0, 0)));
            Assert.True(layout.SpansTableCells(new CursorTextPosition(1, 2), new CursorTextPosition(2, 6)));

            Assert.True(layout.GetSelectedCellRange(new CursorTextPosition(1, 0), new CursorTextPosition(3, 0),
                out int minColumn, out int minRow, out int maxColumn, out int maxRow));
            Assert.Equal((1, 0, 2, 1), (minColumn, minRow, maxColumn, maxRow));
        }
    }
}
