/*
 * Edits a table stored as lines of a text buffer by treating it as a sparse grid of cell strings
 * keyed by column and row. EditTable opens a buffer update and builds a canvas. The constructor
 * writes marker text at the selection ends that fall inside the table and then loads every line's
 * cells, so the markers become part of the cell text. The caller's action then edits the grid,
 * Blit serializes it back over the table's original text range and restores the selection from the
 * markers' positions, and the update is closed. Alignment is stored as a prefix on cell text, and
 * the header row (row 0) carries each column's alignment.
 */
using Ixlerio.Engine;
using System.Text;

namespace Ixlerio.Editing;
/// <summary>
/// Provides a grid of cells for editing a table held in the text buffer.
/// </summary>
/// <remarks>
/// The table is read from the buffer when the object is created and written
/// back by <see cref="Blit"/>.
/// </remarks>
internal class IxlerioCanvas
{
    /// <summary>
    /// Its FirstLine is part of every cell key, and its line range is what Blit overwrites.
    /// </summary>
    private readonly TableBlock _table;
    private readonly IIxlerioOrganizer _engine;
    /// <summary>
    /// Grid width and height come from the highest column and row keys present; only
    /// RecalculateSize updates them, so they can lag behind direct SetCell calls.
    /// </summary>
    private int _w;
    private int _h;
    /// <summary>
    /// Blit requires this flag and clears it, so an attached canvas writes back at most once.
    /// </summary>
    private bool _attached;
    /// <summary>
    /// Captured after the markers are inserted, from the start of the first table line to the end
    /// of the last, so Blit replaces exactly the text that was loaded.
    /// </summary>
    private readonly TextPosition _start;
    private readonly TextPosition _end;
    /// <summary>
    /// Alignment parsed from the table's first line; DumpData writes its prefix in front of the
    /// output unless it is Default.
    /// </summary>
    private readonly LineAlignment _alignment;
    /// <summary>
    /// Width entries are indexed one above the cell column: column x uses entry x + 1 in every
    /// insert, delete and shift below.
    /// </summary>
    private readonly ColumnWidths _columnWidths;
    private TextBuffer Buffer => _engine.Buffer;
    private TextSelection Selection => _engine.Selection;

    /// <summary>
    /// Gets the width in cells for this <see cref="IxlerioCanvas"/> object.
    /// </summary>
    public int Width => _w;

    /// <summary>
    /// Gets the height in rows for this <see cref="IxlerioCanvas"/> object.
    /// </summary>
    public int Height => _h;

    /// <summary>
    /// Gets whether the selection started inside the table when it was loaded.
    /// </summary>
    public bool HasSelection { get; internal set; }

    /// <summary>
    /// Gets a value indicating whether any cell holds the selection start
    /// marker.
    /// </summary>
    public bool ContainsSelectionStart
    {
        get
        {
            // Linear scan over every stored cell.
            foreach (var j in _cells.Values)
            {
                if (j.Contains(TextBuffer.SelectionStartMarker))
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Loads the table found at the given line, runs the edit action on it and
    /// writes the result back to the buffer.
    /// </summary>
    internal static void EditTable(IIxlerioOrganizer engine, TableLocator locator, int line, Action<IxlerioCanvas> editAction)
    {
        // The locator resolves the table block that contains the line before delegating.
        EditTable(engine, locator.Locate(line), line, editAction);
    }

    /// <summary>
    /// Loads the given table, runs the edit action on it and writes the
    /// result back to the buffer.
    /// </summary>
    internal static void EditTable(IIxlerioOrganizer engine, TableBlock table, int line, Action<IxlerioCanvas> editAction)
    {
        // The update begins before the canvas exists because the constructor already inserts
        // marker text into the buffer, so that insertion and Blit's replacement share one update.
        engine.Buffer.BeginUpdate(engine.Selection, Unscramble("", "Ó\u009BîÇ.h[\u0084®]"), false);
        var v = new IxlerioCanvas(line, engine, table, true);
        editAction.Invoke(v);
        v.Blit();
        engine.Buffer.EndUpdate(engine.Selection, Unscramble("ÈúÔËÛÉ¯\u0088³£·\u008A\u0082", "ñ\u008F±eq2¨\u0015"));
    }

    /// <summary>
    /// Sparse storage: an absent key is a missing cell, which differs from an empty string and lets
    /// DumpData end a row early.
    /// </summary>
    private readonly Dictionary<CellKey, string> _cells = new();

    internal IxlerioCanvas(int line, IIxlerioOrganizer engine, TableBlock table, bool attached)
    {
        _engine = engine;
        // The given line must be a table line, otherwise construction fails with a message that
        // contains the line number.
        if (!Buffer.IsTableLine(line))
        {
            throw new InvalidOperationException(string.Concat(Unscramble("<.41\u0001'\u001D\u001EéäïùÐÊÄÔ\u0098", "÷C*â=\u0099>â\u0090"), $"{line}", Unscramble("", "ØÄe\u0083\u0087\u001B")));
        }
        _table = table;
        _columnWidths = table.GetColumnWidths();
        _alignment = TableSyntax.ParseAlignment(Buffer.GetLine(table.FirstLine), out _);
        if (attached)
        {
            // Markers go in only at selection ends that lie inside the table. Inserting at the end
            // position first leaves the text before it unmoved, so the start position stays valid
            // when it lies before the end.
            if (Selection.Start != Selection.End)
            {
                if (table.IndexOf(Selection.End) != -1)
                {
                    Buffer.InsertText(Selection.End, TextBuffer.SelectionEndMarker, engine.Selection, out _, out _, false);
                }
                if (table.IndexOf(Selection.Start) != -1)
                {
                    Buffer.InsertText(Selection.Start, TextBuffer.SelectionStartMarker, Selection, out _, out _, false);
                }
            }
            else if (table.IndexOf(Selection.Start) != -1)
            {
                // A collapsed caret gets both markers at one spot, start first.
                Buffer.InsertText(Selection.Start, TextBuffer.SelectionStartMarker + TextBuffer.SelectionEndMarker, engine.Selection, out _, out _, false);
            }
        }
        _start = new TextPosition(table.FirstLine, 0);
        _end = new TextPosition(table.LastLine, Buffer.GetLine(table.LastLine).Length);
        LoadCells();
        HasSelection = ContainsSelectionStart;
        _attached = attached;
    }

    /// <summary>
    /// The seed is the sum of the key's first four characters, cast to char so it wraps modulo
    /// 65536; each data character is then XORed with a value that grows by 7 per position.
    /// </summary>
    private static string Unscramble(string data, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = data.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // The % binds tighter than ^, so character i is XORed with (seed + 7i) mod 255; with a
            // seed of 300 and i = 2 that is 314 mod 255 = 59.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    /// <summary>
    /// Every key of this canvas shares the table's first line, so keys differ only by column and
    /// row.
    /// </summary>
    private CellKey KeyOf(int column, int row)
    {
        return new CellKey(column, row, _table.FirstLine);
    }

    internal void SetCell(int column, int row, string? value)
    {
        // Passing null removes the cell, so copying a missing cell over another one clears the
        // target; the shift loops rely on this.
        if (value == null)
        {
            UnsetCell(column, row);
            return;
        }
        _cells[KeyOf(column, row)] = value;
    }

    internal void UnsetCell(int column, int row)
    {
        if (_cells.ContainsKey(KeyOf(column, row)))
        {
            _cells.Remove(KeyOf(column, row));
        }
    }

    /// <summary>
    /// Returns null for a missing cell, which callers treat differently from an empty cell.
    /// </summary>
    internal string? GetCell(int column, int row)
    {
        if (_cells.ContainsKey(KeyOf(column, row)))
        {
            return _cells[KeyOf(column, row)];
        }
        return null;
    }

    /// <summary>
    /// True when every header cell is missing, empty, or holds nothing once ParseAlignment has
    /// removed its alignment prefix.
    /// </summary>
    internal bool IsFirstRowEmpty
    {
        get
        {
            for (int x = 0; x < _w; x++)
            {
                var cell = GetCell(x, 0);
                if (!string.IsNullOrEmpty(cell))
                {
                    TableSyntax.ParseAlignment(cell, out cell);
                    if (cell.Length > 0) return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Only the start marker is added; Blit uses its position for the end as well, giving a caret.
    /// A missing cell becomes just the marker, because concatenating null yields an empty string.
    /// </summary>
    internal void PlaceCursor(int column, int row)
    {
        var str = GetCell(column, row);
        SetCell(column, row, TextBuffer.SelectionStartMarker + str);
    }

    /// <summary>
    /// Sizes are the highest index plus one, not a count, so gaps are included: keys in columns 0
    /// and 3 give a width of 4.
    /// </summary>
    internal void RecalculateSize()
    {
        if (_cells.Keys.Count == 0)
        {
            _w = 0;
            _h = 0;
            return;
        }
        _w = _cells.Keys.Max(key => key.Column) + 1;
        _h = _cells.Keys.Max(key => key.Row) + 1;
    }

    /// <summary>
    /// The first and last pieces from SplitCells are skipped, so piece x becomes column x - 1; a
    /// line that splits into 4 pieces fills columns 0 and 1. The row is the line's offset from the
    /// table's first line.
    /// </summary>
    private void LoadCells()
    {
        for (int line = _table.FirstLine; line <= _table.LastLine; line++)
        {
            int row = line - _table.FirstLine;
            string[] cells = TableSyntax.SplitCells(Buffer.GetLine(line), false);
            for (int x = 1; x < cells.Length - 1; x++)
            {
                SetCell(x - 1, row, cells[x]);
            }
        }
        RecalculateSize();
    }

    /// <summary>
    /// Each row starts with decoded leading text, and every written cell is followed by a decoded
    /// separator. A missing cell followed by a present cell writes only its separator, while a
    /// missing cell with no present cell after it ends the row: cells "a", null, "b" give a,
    /// separator, separator, b, separator, but "a", null, null give only a and one separator. Rows
    /// are joined by decoded text, with none after the last.
    /// </summary>
    private string DumpData()
    {
        var sb = new StringBuilder();
        if (_alignment != LineAlignment.Default) sb.Append(TableSyntax.ToPrefix(_alignment));
        for (int y = 0; y < _h; y++)
        {
            var sb2 = new StringBuilder();
            for (int x = 0; x < _w; x++)
            {
                if (x == 0) sb2.Append(Unscramble("f", "\"1±\u0015ÃA¾\u001Eu³t~Æ½H\u0095¬"));
                var s = GetCell(x, y);

                if (s == null)
                {
                    int i = x + 1;
                    for (; i < _w; i++)
                        if (GetCell(i, y) is not null) break;

                    if (i >= _w) break;
                }
                else
                {
                    sb2.Append(s);
                }
                sb2.Append(Unscramble("i", "ðkIo8®\u001FZ\u0090"));
            }
            sb.Append(sb2);
            if (y < _h - 1) sb.Append(Unscramble(":", "çªá»\u000Fqüv"));
        }
        return sb.ToString();
    }

    internal void InsertColumn(int index, bool keepContent)
    {
        // Runs from _w down to index so no column is overwritten before it is copied. The last
        // step copies column index - 1 into index; for index 0 that source is missing, which
        // clears it. A, B, C with index 1 becomes A, A, B, C, and the widths move the same way.
        for (int i = _w; i >= index; i--)
        {
            for (int j = 0; j < _h; j++)
            {
                SetCell(i, j, GetCell(i - 1, j));
            }
            _columnWidths.Set(i + 1, _columnWidths.Get(i));
        }
        // A fresh column gets empty cells and a width entry of -1.
        if (!keepContent)
        {
            for (int y = 0; y < _h; y++) SetCell(index, y, "");
            _columnWidths.Set(index + 1, -1);
        }
        else
        {
            // With keepContent the new column is a copy of its left neighbour; its selection
            // markers are stripped so that the cursor appears only once.
            for (int y = 0; y < _h; y++)
            {
                var str = GetCell(index, y);
                if (str != null && (str.Contains(TextBuffer.SelectionStartMarker) || str.Contains(TextBuffer.SelectionEndMarker)))
                {
                    str = str.Replace(TextBuffer.SelectionStartMarker, "");
                    str = str.Replace(TextBuffer.SelectionEndMarker, "");
                    SetCell(index, y, str);
                }
            }
        }
        RecalculateSize();
    }

    internal void DeleteColumn(int index)
    {
        // Each column from index on takes the content and width of the column to its right, then
        // the old last column is removed and its width entry is set to -1.
        for (int i = index; i < _w - 1; i++)
        {
            for (int j = 0; j < _h; j++)
            {
                SetCell(i, j, GetCell(i + 1, j));
            }
            _columnWidths.Set(i + 1, _columnWidths.Get(i + 2));
        }
        for (int y = 0; y < _h; y++)
        {
            UnsetCell(_w - 1, y);
        }
        _columnWidths.Set(_w, -1);
        RecalculateSize();
    }

    internal void InsertRow(int index, bool keepContent)
    {
        // Copies rows downward from the bottom, so after the loop row index duplicates row index -
        // 1, or is cleared when index is 0; keepContent works as in InsertColumn. Rows have no
        // width entries.
        for (int j = _h; j >= index; j--)
        {
            for (int i = 0; i < _w; i++)
            {
                SetCell(i, j, GetCell(i, j - 1));
            }
        }
        if (!keepContent)
        {
            for (int x = 0; x < _w; x++) SetCell(x, index, "");
        }
        else
        {
            for (int x = 0; x < _w; x++)
            {
                var str = GetCell(x, index);
                if (str != null && (str.Contains(TextBuffer.SelectionStartMarker) || str.Contains(TextBuffer.SelectionEndMarker)))
                {
                    str = str.Replace(TextBuffer.SelectionStartMarker, "");
                    str = str.Replace(TextBuffer.SelectionEndMarker, "");
                    SetCell(x, index, str);
                }
            }
        }
        RecalculateSize();
    }

    internal void DeleteRow(int index)
    {
        // Pulls each lower row up by one and then removes the old last row.
        for (int j = index; j < _h - 1; j++)
        {
            for (int i = 0; i < _w; i++)
            {
                SetCell(i, j, GetCell(i, j + 1));
            }
        }
        for (int x = 0; x < _w; x++)
        {
            UnsetCell(x, _h - 1);
        }
        RecalculateSize();
    }

    /// <summary>
    /// Moves a column through repeated adjacent shifts while tracking its index: index 0 with
    /// offset 2 swaps 0↔1 and then 1↔2. A step that would leave the grid throws after the earlier
    /// steps have already been applied.
    /// </summary>
    internal void MoveColumn(int index, int offset)
    {
        bool left = offset < 0;
        offset = System.Math.Abs(offset);
        for (int i = 0; i < offset; i++)
        {
            ShiftColumn(index, left);
            if (left)
                index--;
            else
                index++;
        }
    }

    internal void MoveRow(int index, int offset)
    {
        bool up = offset < 0;
        offset = System.Math.Abs(offset);
        for (int i = 0; i < offset; i++)
        {
            ShiftRow(index, up);
            if (up)
                index--;
            else
                index++;
        }
    }

    /// <summary>
    /// Both positions must lie inside the current _w by _h grid. For a vertical swap that involves
    /// the header row, the prefixes are swapped back afterwards, so each position keeps its own
    /// prefix while the content moves. If the header holds prefix P and "Name" and the body holds
    /// "x", the header ends with P and "x". Horizontal swaps leave prefixes attached to their
    /// content.
    /// </summary>
    private void SwapCells(int column1, int row1, int column2, int row2)
    {
        if (column1 < 0 || row1 < 0 || column2 < 0 || row2 < 0)
        {
            throw new InvalidOperationException();
        }
        if (column1 >= _w || row1 >= _h || column2 >= _w || row2 >= _h)
        {
            throw new InvalidOperationException();
        }
        var t = GetCell(column1, row1);
        SetCell(column1, row1, GetCell(column2, row2));
        SetCell(column2, row2, t);
        if (row1 != row2 && column1 == column2)
        {
            if (row1 == 0 || row2 == 0)
            {
                ExchangeAlignment(GetCell(column1, row1), GetCell(column2, row2), out var first, out var second);
                SetCell(column1, row1, first);
                SetCell(column2, row2, second);
            }
        }
    }

    private void ShiftColumn(int index, bool left)
    {
        // The column must exist and must have a neighbour in the chosen direction, otherwise a
        // message with the index is thrown.
        if (index < 0 || index >= _w)
        {
            throw new InvalidOperationException(string.Concat(Unscramble("", ""), $"{index}", Unscramble("©ôøûÖ\u008CÝÕµèª®´\u0097\u009F", "")));
        }
        if (index == 0 && left || index == _w - 1 && !left)
        {
            throw new InvalidOperationException(string.Concat(Unscramble("<éááöÌ\u0089", ""), $"{index}", Unscramble("1{~HC[Ob+5w3\n\u001A\u0016\u001E¡", "»5ÏPhG^ãøw\u0092\u001Eó\u0001"), left ? Unscramble("??\u0007\u001C", "U&Å\u0012ù±\u001Bj3ãM") : Unscramble("ÔÄÓÓ¶", "·\u0007\u0019ÎÅ")));
        }
        int target = left ? index - 1 : index + 1;
        for (int y = 0; y < _h; y++)
        {
            SwapCells(index, y, target, y);
        }
        // Width entries are swapped at the +1 offset so each width stays with the column content
        // it belongs to.
        int width = _columnWidths.Get(index + 1);
        int targetWidth = _columnWidths.Get(target + 1);
        _columnWidths.Set(index + 1, targetWidth);
        _columnWidths.Set(target + 1, width);
    }

    private void ShiftRow(int index, bool up)
    {
        // Same checks as ShiftColumn, but against _h; rows carry no widths.
        if (index < 0 || index >= _h)
        {
            throw new InvalidOperationException(string.Concat(Unscramble("òÈÙ\u0095", "ùn\u0010(¤\u0086é"), $"{index}", Unscramble("", "\u00A0'þ\u009DzPéÃÒ/£")));
        }
        if (index == 0 && up || index == _h - 1 && !up)
        {
            throw new InvalidOperationException(string.Concat(Unscramble("\u0018>/\u007F", "\u0095«ºNþ@H"), $"{index}", Unscramble("ñ»¾\u0088\u0083\u009B\u008F#ht8rI[Q_b", "Ï¼`äÈÆé·Ü"), up ? Unscramble("AK", "\\NFC\u0089\u0001ÂÖ") : Unscramble("[)::", "")));
        }
        int target = up ? index - 1 : index + 1;
        for (int x = 0; x < _w; x++)
        {
            SwapCells(x, index, x, target);
        }
    }

    /// <summary>
    /// Edge cases are left to SwapCells' bounds checks, which throw when the neighbour lies outside
    /// the grid.
    /// </summary>
    internal void SwapLeft(int column, int row)
    {
        SwapCells(column, row, column - 1, row);
    }

    internal void SwapRight(int column, int row)
    {
        SwapCells(column, row, column + 1, row);
    }

    internal void SwapUp(int column, int row)
    {
        SwapCells(column, row, column, row - 1);
    }

    internal void SwapDown(int column, int row)
    {
        SwapCells(column, row, column, row + 1);
    }

    /// <summary>
    /// A missing cell counts as empty text, so afterwards it holds at least the other cell's
    /// prefix. SplitAlignment keeps any selection markers with the content, so the cursor moves
    /// with the text rather than with the prefix.
    /// </summary>
    private void ExchangeAlignment(string? first, string? second, out string newFirst, out string newSecond)
    {
        if (first == null)
        {
            first = "";
        }
        if (second == null)
        {
            second = "";
        }
        string firstPrefix = TableSyntax.ToPrefix(SplitAlignment(first, out var firstContent));
        string secondPrefix = TableSyntax.ToPrefix(SplitAlignment(second, out var secondContent));
        newFirst = secondPrefix + firstContent;
        newSecond = firstPrefix + secondContent;
    }

    /// <summary>
    /// Removes the prefix from every present cell in the column, which also drops body-cell
    /// overrides, and then stores the alignment only on the header. Left is written without a
    /// prefix.
    /// </summary>
    internal void SetColumnAlignment(int column, LineAlignment alignment)
    {
        string prefix = TableSyntax.ToPrefix(alignment);
        for (int y = 0; y < _h; y++)
        {
            var cell = GetCell(column, y);
            if (cell != null)
            {
                SplitAlignment(cell, out var content);
                SetCell(column, y, content);
            }
        }
        SplitAlignment(GetCell(column, 0)!, out var header);
        if (alignment == LineAlignment.Left)
        {
            SetCell(column, 0, header);
            return;
        }
        SetCell(column, 0, prefix + header);
    }

    internal void SetRowAlignment(int row, LineAlignment alignment)
    {
        for (int x = 0; x < _w; x++)
        {
            SetCellAlignment(x, row, alignment);
        }
    }

    /// <summary>
    /// The column alignment is read from the header prefix, and a missing header or Default counts
    /// as Left. If the column is Right, setting a body cell to Right stores bare content, setting
    /// it to Center stores the Center prefix, and setting the header to Left stores bare content.
    /// </summary>
    internal void SetCellAlignment(int column, int row, LineAlignment alignment)
    {
        var header = GetCell(column, 0);
        LineAlignment columnAlignment = LineAlignment.Left;
        if (header != null)
        {
            columnAlignment = SplitAlignment(header, out _);
            if (columnAlignment == LineAlignment.Default)
            {
                columnAlignment = LineAlignment.Left;
            }
        }
        // Nothing changes when the cell already carries this alignment explicitly as an override
        // that differs from the column.
        if (SplitAlignment(GetCell(column, row)!, out var content) == alignment && columnAlignment != alignment)
        {
            return;
        }
        // A prefix is omitted when the cell would only repeat the column alignment, or when the
        // header is set to Left. A header that matches a non-Left column alignment still needs its
        // prefix, because the header is where the column alignment is stored.
        if (alignment == columnAlignment && (row != 0 || columnAlignment == LineAlignment.Left) || row == 0 && alignment == LineAlignment.Left)
        {
            SetCell(column, row, content);
            return;
        }
        string prefix = TableSyntax.ToPrefix(alignment);
        SetCell(column, row, prefix + content);
    }

    /// <summary>
    /// Splits the alignment prefix off a cell's text, keeping any selection
    /// markers in the remaining content.
    /// </summary>
    public static LineAlignment SplitAlignment(string text, out string content)
    {
        var start = 0;
        var end = 0;
        bool hasStart = false, hasEnd = false;

        // The marker offsets are recorded while the markers are removed, so only the plain text
        // reaches ParseAlignment.
        if (text.Contains(TextBuffer.SelectionStartMarker))
        {
            start = text.IndexOf(TextBuffer.SelectionStartMarker);
            text = text.Replace(TextBuffer.SelectionStartMarker, "");
            hasStart = true;
        }
        if (text.Contains(TextBuffer.SelectionEndMarker))
        {
            end = text.IndexOf(TextBuffer.SelectionEndMarker);
            text = text.Replace(TextBuffer.SelectionEndMarker, "");
            hasEnd = true;
        }

        LineAlignment alignment = TableSyntax.ParseAlignment(text, out var rest);
        string prefix = TableSyntax.ToPrefix(alignment);

        // Offsets move left by the prefix length, and a marker that sat inside the prefix moves to
        // 0: with a 2-character prefix, 5 becomes 3 and 1 becomes 0.
        start = start <= prefix.Length ? 0 : start - prefix.Length;
        end = end <= prefix.Length ? 0 : end - prefix.Length;

        // The end marker is inserted first, so when both markers share a position the start marker
        // lands in front of it.
        if (hasEnd) rest = rest.Insert(end, TextBuffer.SelectionEndMarker);
        if (hasStart) rest = rest.Insert(start, TextBuffer.SelectionStartMarker);

        content = rest;

        return alignment;
    }

    /// <summary>
    /// Writes the table back to the buffer and restores the selection.
    /// </summary>
    internal void Blit()
    {
        // Only an attached canvas that has not written back yet can run this.
        if (!_attached)
        {
            throw new InvalidOperationException();
        }
        // The first start marker is removed first, and the end marker is then searched in the
        // shortened text, so both offsets refer to the marker-free text that is written.
        string text = DumpData();
        int start = text.IndexOf(TextBuffer.SelectionStartMarker);
        if (start != -1)
        {
            text = text.Substring(0, start) + text.Substring(start + TextBuffer.SelectionStartMarker.Length);
        }
        int end = text.IndexOf(TextBuffer.SelectionEndMarker);
        if (end != -1)
        {
            text = text.Substring(0, end) + text.Substring(end + TextBuffer.SelectionEndMarker.Length);
        }
        _engine.ReplaceRange(text, _start, _end, out _, false);
        // With only one marker present, its offset is used for both ends, giving a caret.
        if (end != -1 && start == -1)
        {
            start = end;
        }
        else if (end == -1 && start != -1)
        {
            end = start;
        }
        if (start != -1)
        {
            // Offsets into the written text become buffer positions by advancing from the table's
            // first position.
            TextPosition selectionStart = Buffer.Advance(_start, start, true);
            TextPosition selectionEnd = Buffer.Advance(_start, end, true);
            _engine.SetSelection(selectionStart, selectionEnd, false);
        }
        // Column widths are applied after the text has been replaced, and only when some width
        // entry has changed.
        if (!_columnWidths.IsUnchanged)
        {
            _columnWidths.Apply(_engine, Selection, _table.FirstLine);
        }
        _attached = false;
    }
}
