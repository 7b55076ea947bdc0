// Types that IxlerioTextLayout names and no file declares (no twin under any name), with only what it
// uses: the text cache and table layout it reads table cells from.
// Its caret position CursorTextPosition (line and column, all it reads) is the built Ixlerio.TextModel.TextPosition,
// joined here.
global using CursorTextPosition = Ixlerio.TextModel.TextPosition;
using System.Collections.Generic;

namespace Ixlerio.Layout
{
    /// <summary>
    /// A cell of a table: its column (0 and the last are the edges outside the cells), its row from the
    /// table's first line, and that line.
    /// </summary>
    public struct TableCellPosition
    {
        public int Column { get; }
        public int Row { get; }
        public int TableStartLine { get; }

        public TableCellPosition(int column, int row, int tableStartLine)
        {
            Column = column;
            Row = row;
            TableStartLine = tableStartLine;
        }

        public static bool operator ==(TableCellPosition a, TableCellPosition b) => a.Column == b.Column && a.Row == b.Row && a.TableStartLine == b.TableStartLine;
        public static bool operator !=(TableCellPosition a, TableCellPosition b) => !(a == b);
        public override bool Equals(object obj) => obj is TableCellPosition other && this == other;
        public override int GetHashCode() => System.HashCode.Combine(Column, Row, TableStartLine);
    }

    /// <summary>A table of a text: its first line and its column count (the cells and the two edges).</summary>
    public class TableLayout
    {
        public int StartLine { get; }
        public int ColumnCount { get; }

        public TableLayout(int startLine, int columnCount)
        {
            StartLine = startLine;
            ColumnCount = columnCount;
        }
    }

    /// <summary>The lines of the text being laid out; a table line is a Markdown table row.</summary>
    public class IxlerioTextCache
    {
        private readonly List<string> lines;

        public IxlerioTextCache(IEnumerable<string> lines)
        {
            this.lines = new List<string>(lines);
        }

        public string GetLineText(int line) => lines[line];

        public bool IsTableLine(int line) => line >= 0 && line < lines.Count && Ixlerio.Markdown.MarkdownHelper.IsTableRow(lines[line], out _);
    }

    /// <summary>Works out the layout of the tables in a text: a table runs up to the first table line above.</summary>
    public class TextFontCalculator
    {
        private readonly IxlerioTextCache cache;

        public TextFontCalculator(IxlerioTextCache cache)
        {
            this.cache = cache;
        }

        public TableLayout GetTableLayout(int line)
        {
            int start = line;
            while (cache.IsTableLine(start - 1)) start--;
            return new TableLayout(start, Ixlerio.Markdown.MarkdownHelper.GetCellBoundaries(cache.GetLineText(start), false).Length + 1);
        }
    }

    /// <summary>What a text layout reads from: the text, its organizer and its table calculator.</summary>
    public class ReaderFontContext
    {
        public IIxlerioOrganizer organizer;
        public TextFontCalculator calculator;

        public IxlerioTextCache TextCache { get; }

        public ReaderFontContext(IxlerioTextCache textCache, IIxlerioOrganizer organizer)
        {
            TextCache = textCache;
            this.organizer = organizer;
            calculator = new TextFontCalculator(textCache);
        }

        /// <summary>The column a text column falls in: the number of cell boundaries before it.</summary>
        public int GetColumnIndex(int[] boundaries, int column)
        {
            int index = 0;
            while (index < boundaries.Length && boundaries[index] < column) index++;
            return index;
        }
    }
}
