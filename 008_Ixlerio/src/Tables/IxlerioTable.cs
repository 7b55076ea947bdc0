/*
 * Loads the lines of one table block from the document editor into a dictionary of cell strings
 * keyed by column and row, lets callers rework cells, rows, columns, alignment prefixes and column
 * widths in memory, then writes the whole block back in one replacement. The static Edit wraps the
 * sequence in an undo group: it constructs an editing instance, runs the caller's callback and
 * calls Commit. The selection survives the rebuild because the constructor inserts start and end
 * marker strings into the document text, the markers travel inside cell text through every edit,
 * and Commit removes them and reselects at their offsets. Commit may run only once per editing
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixlerio.Documents;

namespace Ixlerio.Tables
{
  internal class IxlerioTable
  {
    /// <summary>
    /// The parsed block; its StartLine also forms part of every cell key.
    /// </summary>
    private readonly TableBlock _block;
    private readonly IIxlerioOrganizer _organizer;
    /// <summary>
    /// Both counts are derived by UpdateSize from the highest keys present, so they must be
    /// refreshed after any change to the key set.
    /// </summary>
    private int _columnCount;
    private int _rowCount;
    /// <summary>
    /// Set only for instances built with editing true, and cleared by Commit so a second commit
    /// throws.
    /// </summary>
    private bool _isEditing;
    /// <summary>
    /// The replacement range runs from column 0 of the first block line to the end of the last
    /// block line, measured after the markers were inserted.
    /// </summary>
    private readonly TextPosition _startPosition;
    private readonly TextPosition _endPosition;
    private readonly CellAlignment _tableAlignment;
    /// <summary>
    /// Width slots are addressed as column + 1, so cell column 0 uses slot 1.
    /// </summary>
    private readonly ColumnWidths _columnWidths;
    private DocumentEditor Editor => this._organizer.Editor;
    private TextSelection Selection => this._organizer.Selection;

    public int ColumnCount => this._columnCount;

    public int RowCount => this._rowCount;

    public bool HadSelection { get; internal set; }

    /// <summary>
    /// Reports whether any cell still carries the start marker, which the constructor places only
    /// when the selection touches a block row.
    /// </summary>
    public bool ContainsSelection
    {
      get
      {
        foreach (string str in this._cells.Values)
        {
          if (str.Contains(DocumentEditor.SelectionStartMarker))
            return true;
        }
        return false;
      }
    }

    internal static void Edit(
      IIxlerioOrganizer organizer,
      TableScanner scanner,
      int line,
      Action<IxlerioTable> edit)
    {
      // Resolves the block containing the line and forwards to the overload that does the work.
      Edit(organizer, scanner.GetTableAt(line), line, edit);
    }

    internal static void Edit(
      IIxlerioOrganizer organizer,
      TableBlock block,
      int line,
      Action<IxlerioTable> edit)
    {
      // The callback's edits and the final replacement land between BeginUndoGroup and
      // EndUndoGroup, so they undo as one step.
      organizer.Editor.BeginUndoGroup(organizer.Selection, DecodeString("\u00195%8\n\u001E\u001E;âüæùó", "\\\u0098ýV£\u0002%gf"), false);
      IxlerioTable ixlerioTable = new IxlerioTable(line, organizer, block, true);
      edit(ixlerioTable);
      ixlerioTable.Commit();
      organizer.Editor.EndUndoGroup(organizer.Selection, DecodeString("IEUHZN.\u000B2,6\t\u0003", "(-Rq#Ú\u0092"));
    }

    private Dictionary<CellKey, string> _cells = new Dictionary<CellKey, string>();

    internal IxlerioTable(
      int line,
      IIxlerioOrganizer organizer,
      TableBlock block,
      bool editing)
    {
      _organizer = organizer;
      // Rejects a line the editor does not report as a table line before any markers are written
      // into the document.
      if (!this.Editor.IsTableLine(line))
        throw new InvalidOperationException(DecodeString("", "ÜyR=-ÀÄzô") + string.Format("{0}", (object) line) + DecodeString("", ""));
      this._block = block;
      this._columnWidths = block.GetColumnWidths();
      // The table-wide alignment comes from the first block line and is written back in front of
      // the rebuilt text by BuildText.
      this._tableAlignment = TableSyntax.ParseAlignment(this.Editor.GetLineText(block.StartLine), out string _);
      if (editing)
      {
        if (this.Selection.Start != this.Selection.End)
        {
          // The end marker is inserted before the start marker because inserting at the earlier
          // start position first would push the text at the end position further along.
          if (block.RowIndexOf(this.Selection.End) != -1)
            this.Editor.InsertText(this.Selection.End, DocumentEditor.SelectionEndMarker, organizer.Selection, out bool _, out bool _, false);
          if (block.RowIndexOf(this.Selection.Start) != -1)
            this.Editor.InsertText(this.Selection.Start, DocumentEditor.SelectionStartMarker, this.Selection, out bool _, out bool _, false);
        }
        else if (block.RowIndexOf(this.Selection.Start) != -1)
        {
          // A collapsed caret gets both markers together, so Commit reselects an empty range at
          // that spot.
          this.Editor.InsertText(this.Selection.Start, DocumentEditor.SelectionStartMarker + DocumentEditor.SelectionEndMarker, organizer.Selection, out bool _, out bool _, false);
        }
      }
      // Both positions are taken after the markers are inserted, so the replaced range includes
      // the marker text.
      this._startPosition = new TextPosition(block.StartLine, 0);
      this._endPosition = new TextPosition(block.EndLine, this.Editor.GetLineText(block.EndLine).Length);
      this.ReadCells();
      this.HadSelection = this.ContainsSelection;
      this._isEditing = editing;
    }

    private CellKey MakeKey(
      int column,
      int row)
    {
      // Keys carry the block's start line, so cells read from a different block never share keys.
      return new CellKey(column, row, this._block.StartLine);
    }

    internal void SetCell(
      int column,
      int row,
      string text)
    {
      // A null text means "no cell", so the key is removed rather than storing null; GetCell then
      // returns null for it again.
      if (text == null)
      {
        this.RemoveCell(column, row);
      }
      else
      {
        this._cells[this.MakeKey(column, row)] = text;
      }
    }

    internal void RemoveCell(int column, int row)
    {
      if (!this._cells.ContainsKey(this.MakeKey(column, row)))
        return;
      this._cells.Remove(this.MakeKey(column, row));
    }

    internal string GetCell(int column, int row)
    {
      // Absent cells come back as null, which the shifting and building code treats as a missing
      // cell and not an empty one.
      return this._cells.ContainsKey(this.MakeKey(column, row)) ? this._cells[this.MakeKey(column, row)] : (string) null;
    }

    internal bool IsHeaderEmpty
    {
      get
      {
        for (int index = 0; index < this.ColumnCount; ++index)
        {
          string input = this.GetCell(index, 0);
          if (!string.IsNullOrEmpty(input))
          {
            // Only the text left after the alignment prefix counts, so a header cell holding just
            // a prefix still counts as empty.
            TableSyntax.ParseAlignment(input, out input);
            if (input.Length > 0)
              return false;
          }
        }
        return true;
      }
    }

    internal void PlaceCaret(
      int column,
      int row)
    {
      string str = this.GetCell(column, row);
      // When the cell is absent, concatenation with null leaves only the start marker, and Commit
      // then collapses the selection to that point.
      this.SetCell(column, row, DocumentEditor.SelectionStartMarker + str);
    }

    internal void UpdateSize()
    {
      if (this._cells.Keys.Count == 0)
      {
        this._columnCount = 0;
        this._rowCount = 0;
      }
      else
      {
        // Sizes come from the highest index plus one, so a table holding only column 4 reports
        // five columns.
        this._columnCount = this._cells.Keys.Max<CellKey>(key => key.Column) + 1;
        this._rowCount = this._cells.Keys.Max<CellKey>(key => key.Row) + 1;
      }
    }

    private void ReadCells()
    {
      for (int line = this._block.StartLine; line <= this._block.EndLine; ++line)
      {
        int row = line - this._block.StartLine;
        // The first and last pieces of each split line are skipped, so a line that splits into
        // five pieces gives cells in columns 0 to 2.
        string[] strArray = TableSyntax.SplitRow(this.Editor.GetLineText(line), false);
        for (int index = 1; index < strArray.Length - 1; ++index)
          this.SetCell(index - 1, row, strArray[index]);
      }
      this.UpdateSize();
    }

    private string BuildText()
    {
      StringBuilder stringBuilder = new StringBuilder();
      if (this._tableAlignment != CellAlignment.Default)
        stringBuilder.Append(TableSyntax.AlignmentPrefix(this._tableAlignment));
      // Rows are emitted in index order and joined by a separator that is written only between
      // rows, never after the last.
      for (int index1 = 0; index1 < this._rowCount; ++index1)
      {
        StringBuilder stringBuilder1 = new StringBuilder();
        for (int index2 = 0; index2 < this._columnCount; ++index2)
        {
          if (index2 == 0)
            stringBuilder1.Append(DecodeString("%", "àYc»å\u0017"));
          string input = this.GetCell(index2, index1);
          // A missing cell inside a row still writes its trailing separator, but when every cell
          // from here to the last column is missing the row stops. With three columns, cells A,
          // null, C give the leading piece, A, separator, separator, C, separator; A, null, null
          // stops after A's separator.
          if (input == null)
          {
            int index3 = index2 + 1;
            while (index3 < this._columnCount && this.GetCell(index3, index1) == null)
              ++index3;
            if (index3 >= this._columnCount)
              break;
          }
          else
          {
            stringBuilder1.Append(input);
          }
          stringBuilder1.Append(DecodeString(";", ""));
        }
        stringBuilder.Append((object) stringBuilder1);
        if (index1 < this._rowCount - 1)
          stringBuilder.Append(DecodeString("l", "@¼à\u0088ýDÉ&"));
      }
      return stringBuilder.ToString();
    }

    internal void InsertColumn(
      int column,
      bool duplicate)
    {
      // Shifts each column one step right, starting from the far end so nothing is overwritten
      // before it is copied; the final step copies column - 1 into column, which is what the
      // duplicate branch keeps. Widths shift with their columns through the +1 slots.
      for (int index1 = this._columnCount; index1 >= column; --index1)
      {
        for (int index2 = 0; index2 < this._rowCount; ++index2)
          this.SetCell(index1, index2, this.GetCell(index1 - 1, index2));
        this._columnWidths.SetWidth(index1 + 1, this._columnWidths.GetWidth(index1));
      }
      if (!duplicate)
      {
        for (int index = 0; index < this._rowCount; ++index)
          this.SetCell(column, index, "");
        // A fresh column gets empty strings in every row and a width of -1 in its slot.
        this._columnWidths.SetWidth(column + 1, -1);
      }
      else
      {
        for (int index = 0; index < this._rowCount; ++index)
        {
          string input = this.GetCell(column, index);
          // The copy keeps its text but loses any selection markers, so each marker stays in only
          // one column.
          if (input != null && (input.Contains(DocumentEditor.SelectionStartMarker) || input.Contains(DocumentEditor.SelectionEndMarker)))
          {
            string text = input.Replace(DocumentEditor.SelectionStartMarker, "").Replace(DocumentEditor.SelectionEndMarker, "");
            this.SetCell(column, index, text);
          }
        }
      }
      this.UpdateSize();
    }

    internal void DeleteColumn(int column)
    {
      // Shifts the columns after the deleted one left by one; the last column is then removed and
      // its width slot set to -1.
      for (int index1 = column; index1 < this._columnCount - 1; ++index1)
      {
        for (int index2 = 0; index2 < this._rowCount; ++index2)
          this.SetCell(index1, index2, this.GetCell(index1 + 1, index2));
        this._columnWidths.SetWidth(index1 + 1, this._columnWidths.GetWidth(index1 + 2));
      }
      for (int index = 0; index < this._rowCount; ++index)
        this.RemoveCell(this._columnCount - 1, index);
      this._columnWidths.SetWidth(this._columnCount, -1);
      this.UpdateSize();
    }

    internal void InsertRow(
      int row,
      bool duplicate)
    {
      // Same shift as InsertColumn but down the rows, and no widths are involved.
      for (int index1 = this._rowCount; index1 >= row; --index1)
      {
        for (int index2 = 0; index2 < this._columnCount; ++index2)
          this.SetCell(index2, index1, this.GetCell(index2, index1 - 1));
      }
      if (!duplicate)
      {
        for (int index = 0; index < this._columnCount; ++index)
          this.SetCell(index, row, "");
      }
      else
      {
        for (int index = 0; index < this._columnCount; ++index)
        {
          string input = this.GetCell(index, row);
          // Markers are stripped from the duplicated row for the same reason as in InsertColumn.
          if (input != null && (input.Contains(DocumentEditor.SelectionStartMarker) || input.Contains(DocumentEditor.SelectionEndMarker)))
          {
            string text = input.Replace(DocumentEditor.SelectionStartMarker, "").Replace(DocumentEditor.SelectionEndMarker, "");
            this.SetCell(index, row, text);
          }
        }
      }
      this.UpdateSize();
    }

    internal void DeleteRow(int row)
    {
      // Pulls each later row up by one, then removes the now redundant last row.
      for (int index1 = row; index1 < this._rowCount - 1; ++index1)
      {
        for (int index2 = 0; index2 < this._columnCount; ++index2)
          this.SetCell(index2, index1, this.GetCell(index2, index1 + 1));
      }
      for (int index = 0; index < this._columnCount; ++index)
        this.RemoveCell(index, this._rowCount - 1);
      this.UpdateSize();
    }

    internal void MoveColumn(
      int column,
      int offset)
    {
      // A move of several steps is made as single adjacent swaps, tracking the column's new index.
      // Column 2 with offset -2 swaps with column 1, then with column 0; an offset of 0 does
      // nothing.
      bool flag = offset < 0;
      offset = Math.Abs(offset);
      for (int index = 0; index < offset; ++index)
      {
        this.MoveColumn(column, flag);
        if (flag)
          --column;
        else
          ++column;
      }
    }

    internal void MoveRow(
      int row,
      int offset)
    {
      bool flag = offset < 0;
      offset = Math.Abs(offset);
      for (int index = 0; index < offset; ++index)
      {
        this.MoveRow(row, flag);
        if (flag)
          --row;
        else
          ++row;
      }
    }

    private void SwapCells(
      int columnA,
      int rowA,
      int columnB,
      int rowB)
    {
      // Both positions must lie inside the current size, so the SwapWith methods throw at the
      // table's edges.
      if (columnA < 0 || rowA < 0 || columnB < 0 || rowB < 0)
        throw new InvalidOperationException();
      if (columnA >= this._columnCount || rowA >= this._rowCount || columnB >= this._columnCount || rowB >= this._rowCount)
        throw new InvalidOperationException();
      string str = this.GetCell(columnA, rowA);
      this.SetCell(columnA, rowA, this.GetCell(columnB, rowB));
      this.SetCell(columnB, rowB, str);
      // Only a vertical swap involving row 0 continues: the alignment prefixes are swapped back so
      // row 0 keeps its own prefix while the texts move. With header P+H and row 1 Q+X, after the
      // swap row 0 holds P+X and row 1 holds Q+H.
      if (rowA == rowB || columnA != columnB || rowA != 0 && rowB != 0)
        return;
      this.SwapAlignments(this.GetCell(columnA, rowA), this.GetCell(columnB, rowB), out string newA, out string newB);
      this.SetCell(columnA, rowA, newA);
      this.SetCell(columnB, rowB, newB);
    }

    private void MoveColumn(int column, bool left)
    {
      if (column < 0 || column >= this._columnCount)
        throw new InvalidOperationException(DecodeString("", "\u00A0\u0004Ôb\u0017¥") + string.Format("{0}", (object) column) + DecodeString("\\çåôë¿ÈÂÀ\u009B§±¹¤ª", "¹i:\u001F+üçÓ"));
      // The outermost column cannot move further out in its direction.
      if (column == 0 && left || column == this._columnCount - 1 && !left)
        throw new InvalidOperationException(DecodeString("¬\u0099\u0091pa}:", "à4J\u0090£Ö") + string.Format("{0}", (object) column) + DecodeString("8|GCZT6i22~\u0008\u0003\u0005\u001Få¨", "") + (left ? DecodeString("==9\u0012", "æP>ÛC9ã'") : DecodeString("\u0084\u0094bdg", "")));
      int target = left ? column - 1 : column + 1;
      for (int row = 0; row < this._rowCount; ++row)
        this.SwapCells(column, row, target, row);
      // The width slots are exchanged with the cells so each width stays with its column.
      int widthA = this._columnWidths.GetWidth(column + 1);
      int widthB = this._columnWidths.GetWidth(target + 1);
      this._columnWidths.SetWidth(column + 1, widthB);
      this._columnWidths.SetWidth(target + 1, widthA);
    }

    private void MoveRow(
      int row,
      bool up)
    {
      if (row < 0 || row >= this._rowCount)
        throw new InvalidOperationException(DecodeString("\r\t\u001AT", "") + string.Format("{0}", (object) row) + DecodeString("!l`sn\u0004E]M`\"6</\u0017", ""));
      if (row == 0 && up || row == this._rowCount - 1 && !up)
        throw new InvalidOperationException(DecodeString("ï«¼ò", "/ÝT\\VcÈ~\u001E") + string.Format("{0}", (object) row) + DecodeString("\u0092Ú¡©\u00A0º¨Ã\u0088\u0094Ømhxpx\u0003", "") + (up ? DecodeString("ùã", "") : DecodeString("", "ÇþÍQ$\u0090sî'")));
      int target = up ? row - 1 : row + 1;
      // Each column is swapped in turn, so the header case in SwapCells applies when the move
      // touches row 0.
      for (int column = 0; column < this._columnCount; ++column)
        this.SwapCells(column, row, column, target);
    }

    internal void SwapWithLeft(
      int column,
      int row)
    {
      this.SwapCells(column, row, column - 1, row);
    }

    internal void SwapWithRight(
      int column,
      int row)
    {
      this.SwapCells(column, row, column + 1, row);
    }

    internal void SwapWithAbove(
      int column,
      int row)
    {
      this.SwapCells(column, row, column, row - 1);
    }

    internal void SwapWithBelow(
      int column,
      int row)
    {
      this.SwapCells(column, row, column, row + 1);
    }

    private void SwapAlignments(
      string cellA,
      string cellB,
      out string newA,
      out string newB)
    {
      // Missing cells are treated as empty text so each one can still receive the other cell's
      // prefix.
      if (cellA == null)
        cellA = "";
      if (cellB == null)
        cellB = "";
      string textA;
      string prefixA = TableSyntax.AlignmentPrefix(ParseCell(cellA, out textA));
      string textB;
      string prefixB = TableSyntax.AlignmentPrefix(ParseCell(cellB, out textB));
      // Each result keeps its own text, and any markers inside it, but takes the other cell's
      // prefix.
      newA = prefixB + textA;
      newB = prefixA + textB;
    }

    internal void SetColumnAlignment(
      int column,
      CellAlignment alignment)
    {
      string prefix = TableSyntax.AlignmentPrefix(alignment);
      // Any existing prefix is first stripped from each present cell in the column.
      for (int row = 0; row < this._rowCount; ++row)
      {
        string strVal = this.GetCell(column, row);
        if (strVal != null)
        {
          string strOut;
          ParseCell(strVal, out strOut);
          this.SetCell(column, row, strOut);
        }
      }
      ParseCell(this.GetCell(column, 0), out string headerText);
      // Left gets no prefix on the header; any other alignment is written as a prefix on the row 0
      // cell.
      if (alignment == CellAlignment.Left)
        this.SetCell(column, 0, headerText);
      else
        this.SetCell(column, 0, prefix + headerText);
    }

    internal void SetRowAlignment(
      int row,
      CellAlignment alignment)
    {
      TableSyntax.AlignmentPrefix(alignment);
      // Each cell is adjusted on its own against its column's header alignment.
      for (int column = 0; column < this._columnCount; ++column)
        this.SetCellAlignment(column, row, alignment);
    }

    internal void SetCellAlignment(
      int column,
      int row,
      CellAlignment alignment)
    {
      string header = this.GetCell(column, 0);
      // The column's alignment comes from its header prefix, and a missing header or Default
      // counts as Left.
      CellAlignment columnAlignment = CellAlignment.Left;
      if (header != null)
      {
        columnAlignment = ParseCell(header, out string _);
        if (columnAlignment == CellAlignment.Default)
          columnAlignment = CellAlignment.Left;
      }
      // The cell already carries the requested alignment as an explicit override, so it is left as
      // it is.
      if (ParseCell(this.GetCell(column, row), out string text) == alignment && columnAlignment != alignment)
        return;
      // Outside the header, a cell asking for its column's alignment loses its prefix and
      // inherits. The header drops its prefix only for Left, since any other header alignment must
      // stay written.
      if (alignment == columnAlignment && (row != 0 || columnAlignment == CellAlignment.Left) || row == 0 && alignment == CellAlignment.Left)
      {
        this.SetCell(column, row, text);
      }
      else
      {
        this.SetCell(column, row, TableSyntax.AlignmentPrefix(alignment) + text);
      }
    }

    public static CellAlignment ParseCell(
      string cell,
      out string text)
    {
      int startIndex = 0;
      int endIndex = 0;
      bool hasStart = false;
      bool hasEnd = false;
      // The position of each marker is recorded and the marker removed before parsing, so it
      // cannot interfere with prefix detection.
      if (cell.Contains(DocumentEditor.SelectionStartMarker))
      {
        startIndex = cell.IndexOf(DocumentEditor.SelectionStartMarker);
        cell = cell.Replace(DocumentEditor.SelectionStartMarker, "");
        hasStart = true;
      }
      if (cell.Contains(DocumentEditor.SelectionEndMarker))
      {
        endIndex = cell.IndexOf(DocumentEditor.SelectionEndMarker);
        cell = cell.Replace(DocumentEditor.SelectionEndMarker, "");
        hasEnd = true;
      }
      string stripped;
      CellAlignment alignment = TableSyntax.ParseAlignment(cell, out stripped);
      string prefix = TableSyntax.AlignmentPrefix(alignment);
      // Marker positions are moved back by the prefix length, and one that sat inside the prefix
      // goes to 0. With a two-character prefix, a marker at index 5 lands at 3.
      startIndex = startIndex <= prefix.Length ? 0 : startIndex - prefix.Length;
      endIndex = endIndex <= prefix.Length ? 0 : endIndex - prefix.Length;
      // The end marker is reinserted before the start marker so that startIndex, which is normally
      // the smaller, still points at the right character.
      if (hasEnd)
        stripped = stripped.Insert(endIndex, DocumentEditor.SelectionEndMarker);
      if (hasStart)
        stripped = stripped.Insert(startIndex, DocumentEditor.SelectionStartMarker);
      text = stripped;
      return alignment;
    }

    internal void Commit()
    {
      if (!this._isEditing)
        throw new InvalidOperationException();
      string str = this.BuildText();
      // The start offset is taken before the end marker is removed and the end offset after, so
      // with start before end both are offsets into the final text.
      int num1 = str.IndexOf(DocumentEditor.SelectionStartMarker);
      if (num1 != -1)
        str = str.Substring(0, num1) + str.Substring(num1 + DocumentEditor.SelectionStartMarker.Length);
      int num2 = str.IndexOf(DocumentEditor.SelectionEndMarker);
      if (num2 != -1)
        str = str.Substring(0, num2) + str.Substring(num2 + DocumentEditor.SelectionEndMarker.Length);
      // The whole block, from column 0 of its first line to the end of its last line, is replaced
      // with marker-free text.
      this._organizer.ReplaceText(str, this._startPosition, this._endPosition, out bool _, false);
      // When only one marker survived, the selection collapses onto it.
      if (num2 != -1 && num1 == -1)
        num1 = num2;
      else if (num2 == -1 && num1 != -1)
        num2 = num1;
      if (num1 != -1)
      {
        // Offsets are counted from the block start, which the replacement leaves at the same
        // place.
        TextPosition selectionStart = this.Editor.OffsetPosition(this._startPosition, num1, true);
        TextPosition selectionEnd = this.Editor.OffsetPosition(this._startPosition, num2, true);
        this._organizer.Select(selectionStart, selectionEnd, false);
      }
      // Column widths are written back only when something changed them.
      if (!this._columnWidths.IsUnchanged)
        this._columnWidths.Store(this._organizer, this.Selection, this._block.StartLine);
      this._isEditing = false;
    }

    private static string DecodeString(
      string encoded,
      string key)
    {
      char[] charArray = encoded.ToCharArray();
      // The starting value is the sum of the key's first four characters.
      char ch = (char) ((int) key[0] + (int) key[1] + (int) key[2] + (int) key[3]);
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) ((uint) charArray[index] ^ (uint) (((int) ch + index * 7) % (int) byte.MaxValue));
      return new string(charArray);
    }
  }
}
