/*
 * Edits a text table that spans a range of document lines. Its cells are loaded into a sparse
 * dictionary keyed by column, row and the range's first line. A caller-supplied action then
 * reshapes those cells, and the table text is rebuilt and written back over the whole range.
 * Before loading, the constructor can insert caret and anchor marker strings into the text at the
 * selection ends, so the markers travel with cell moves. Commit removes the markers from the
 * rebuilt text and turns their offsets back into a selection. Column widths shift alongside
 * columns, and row 0 carries each column's alignment prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixlerio._x_xxx__xxx___x_x;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__ {
	internal class TableEditor {
		/// <summary>
		/// Asks the finder for the range that covers the line, then forwards to the range overload.
		/// </summary>
		internal static void Edit(IIxlerioOrganizer organizer,_x_x__xx__xxx__x__x__x_x tableFinder,
			int line,Action<TableEditor> edit)
			=> Edit(organizer,
			        tableFinder._xxxxx______x__x_x_xxx__(line),line,
			        edit);
		internal static void Edit(IIxlerioOrganizer organizer,_x_xxxx_xxxx_x_xxxxx_x__ range,
			int line,Action<TableEditor> edit) {
			// This call and the one after Commit pass the same unscrambled string and the
			// selection, so together they bracket the whole edit. The action must not call Commit
			// itself, because a second Commit throws once _isOpen has been cleared.
			organizer._x___xxxxxx_xx_xxx_x_x.___x________x_x__xx_x_x(organizer.____x__xxxxxx__x__x__xx_,
			                                                        Unscramble("½\u0091\u0089eecu^EY]T,","÷Y¶å")
				,false);
			// Passing true makes the constructor insert marker strings for the selection ends that
			// fall inside the range.
			var editor = new TableEditor(line,organizer,range,true);
			edit(editor);
			// Runs only after the action returns, so none of the action's changes reach the
			// document before this point.
			editor.Commit();
			organizer._x___xxxxxx_xx_xxx_x_x._xx____x__x_x__x_xxxx(
			                                                      organizer.____x__xxxxxx__x__x__xx_,
			                                                      Unscramble("½\u0091\u0089eecu^EY]T,",
			                                                                 "÷Y¶å"));
		}
		/// <summary>
		/// A missing key reads as null. BuildText and the shift loops treat null as an absent cell,
		/// which is different from an empty one.
		/// </summary>
		private readonly Dictionary<_xx__x_x___xx_xxxxxxx_x_, string>
			_cells = new Dictionary<_xx__x_x___xx_xxxxxxx_x_, string>();
		internal TableEditor(int line,IIxlerioOrganizer organizer
			,_x_xxxx_xxxx_x_xxxxx_x__ range,bool open) {
			_organizer = organizer;
			// Throws for any line that fails the document check, putting the line number between
			// two unscrambled message parts.
			if(!Document.________x__xx___xxxxx___(line))
				throw new InvalidOperationException(Unscramble("¥¹½\u008A\u0088¸\u0094dcrysjDZ^b","Zhò\u001Cä\u0017£É")+string.Format("{0}",line)+Unscramble("i9$~\u000B\u0003\u0007Zèæ¯÷½ÐÊÐÕ¥","µrÚF9§"));
			_range = range;
			// Widths are read once here. Commit writes them back only when their flag is not set.
			_columnWidths = range.__x_xxxxx_x_xxxx_____xxx();
			// Only the alignment prefix of the range's first line is kept. BuildText re-emits it
			// once before the first row unless it is Default.
			_leadingAlignment = _x_xxxx_x_x__x__xx___.___xxx__x_xx__x_xxx___x(Document.__x___x_x___xx_x_x_x_xxx(range._xxxxx_x__xx__xxx_x_x__),out string _);
			if(open) {
				bool firstFlag, secondFlag;
				// When the two selection ends differ, the _x__x__x_x__x_x__x__xxx_ end gets the
				// anchor marker and the __xxx___x_x____xxxx__ end gets the caret marker, each only
				// if it lies inside the range. When the ends coincide, one call inserts caret plus
				// anchor concatenated. The out flags are not used.
				if(Selection.__xxx___x_x____xxxx__!=Selection._x__x__x_x__x_x__x__xxx_) {
					// A result of -1 from the range means this end is left without a marker.
					if(range._xx__xxx_xxx__x_xxxxxxx_(Selection._x__x__x_x__x_x__x__xxx_)!=
					   -1)
						Document._x_xxxx____x____x_x___(Selection._x__x__x_x__x_x__x__xxx_,
						                                _x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__,
						                                organizer.____x__xxxxxx__x__x__xx_,out firstFlag,out secondFlag,false);
					if(range._xx__xxx_xxx__x_xxxxxxx_(Selection.__xxx___x_x____xxxx__)!= -1)
						Document._x_xxxx____x____x_x___(Selection.__xxx___x_x____xxxx__,
						                                _x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x,
						                                Selection,out secondFlag,out firstFlag,false);
				} else if(range._xx__xxx_xxx__x_xxxxxxx_(Selection.__xxx___x_x____xxxx__)!= -1)
					Document._x_xxxx____x____x_x___(Selection.__xxx___x_x____xxxx__,
					                                _x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x+_x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__,
					                                organizer.____x__xxxxxx__x__x__xx_,out firstFlag,out secondFlag,false);
			}
			// The start is column 0 of the first line and the end is the full length of the last
			// line, so Commit replaces every character of the table.
			_startPosition = new _x__xxx_xxx_xx____xx___(range._xxxxx_x__xx__xxx_x_x__,0);
			_endPosition =
				new _x__xxx_xxx_xx____xx___(range.__x__x__x___xxx_xx_x__x,Document.__x___x_x___xx_x_x_x_xxx(range.__x__x__x___xxx_xx_x__x).Length);
			// Markers must already be in the text at this point, so that the loaded cells contain
			// them.
			LoadCells();
			// Records whether any cell held the caret marker at load time, as opposed to
			// ContainsCaret, which reflects the current cells.
			ContainedCaret = ContainsCaret;
			// Commit throws unless this flag is true, so an editor built with open false can read
			// and reshape cells but never write them.
			_isOpen = open;
		}
		private readonly _x_xxxx_xxxx_x_xxxxx_x__ _range;
		private readonly _xx_x_xxx___xx____xxxxxx _leadingAlignment;
		private readonly __xx_x_____x___x__x_xxx_ _columnWidths;
		private readonly _x__xxx_xxx_xx____xx___ _startPosition,_endPosition;
		private readonly IIxlerioOrganizer _organizer;
		private _x_x___x_x____x_xxxxx_x Selection => _organizer.____x__xxxxxx__x__x__xx_;
		private _x_x___xxx_xx_xxx_xx____ Document => _organizer._x___xxxxxx_xx_xxx_x_x;
		private int _columnCount,_rowCount;
		public int ColumnCount => _columnCount;
		public int RowCount => _rowCount;
		private bool _isOpen;
		public bool ContainedCaret { get; internal set; }
		/// <summary>
		/// Scans every cell on each read, so the result follows the marker through swaps and
		/// shifts.
		/// </summary>
		public bool ContainsCaret => _cells.Values
		                                 .Any(cell => cell.Contains(_x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x));

		/// <summary>
		/// Including the range's first line in the key ties each key to this table's starting line
		/// as well as to column and row.
		/// </summary>
		private _xx__x_x___xx_xxxxxxx_x_ CellKey(int column, int row)
		    => new _xx__x_x___xx_xxxxxxx_x_(column, row,_range._xxxxx_x__xx__xxx_x_x__);

		/// <summary>
		/// A null text deletes the entry instead of storing null. Because of this, shift loops that
		/// read beyond the table edge simply drop the target cell.
		/// </summary>
		internal void SetCell(int column, int row, string text) {
			if (text == null) {
				RemoveCell(column, row);
				return;
			}
			_cells[CellKey(column, row)] = text;
		}
		internal void RemoveCell(int column, int row) {
			if (_cells.ContainsKey(CellKey(column, row)))
				_cells.Remove(CellKey(column, row));
		}
		internal string GetCell(int column, int row) => _cells.ContainsKey(CellKey(column, row))
		                                                    ? _cells[CellKey(column, row)]
		                                                    : null;
		/// <summary>
		/// Only the first four key characters matter; their sum, truncated to a char, is the seed.
		/// Each character is XORed with (seed + index × 7) % 255. For example, a seed of 300 gives
		/// mask 45 at index 0 and 52 at index 1. Applying the same key twice restores the input.
		/// </summary>
		private static string Unscramble(string text, string key) {
			var seed = (char) (key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var index = 0; index < chars.Length; index++)
				chars[index] = (char) (chars[index] ^ (seed + index * 7) % 255);
			return new string(chars);
		}

		/// <summary>
		/// The header counts as empty when every row-0 cell is absent, empty, or holds nothing once
		/// its alignment prefix is stripped. A cell containing only a prefix therefore still counts
		/// as empty.
		/// </summary>
		internal bool IsHeaderEmpty {
			get {
				for (var column = 0; column < ColumnCount; column++) {
					var cell = GetCell(column,0);
					if(!string.IsNullOrEmpty(cell)) {
						_x_xxxx_x_x__x__xx___.___xxx__x_xx__x_xxx___x(cell,out cell);
						if (cell.Length > 0) return false;
					}
				} // for
				return true;
			}
		}
		/// <summary>
		/// Prepends the caret marker to the cell text. An absent cell becomes just the marker,
		/// because concatenating null adds nothing. Existing markers are left in place.
		/// </summary>
		internal void PlaceCaret(int column,int row) => SetCell(column, row,
		                                                        _x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x+
		                                                        GetCell(column,row));
		/// <summary>
		/// Counts come from the highest key, so gaps are counted too. For example, a single cell at
		/// column 3 gives ColumnCount 4. An empty dictionary resets both counts to 0.
		/// </summary>
		internal void UpdateSize() {
			if (_cells.Keys.Count == 0) {
				_columnCount = 0;
				_rowCount = 0;
				return;
			}
			var maxColumn = _cells.Keys.Max(key => key._x__xx_x__x_xx____x_x_);
			var maxRow = _cells.Keys.Max(key => key._xxx___x_x_xx___xx_xx_);
			_columnCount = maxColumn + 1;
			_rowCount = maxRow + 1;
		}
		private void LoadCells() {
			for (var line = _range._xxxxx_x__xx__xxx_x_x__;
			    line <= _range.__x__x__x___xxx_xx_x__x;
			    line++) {
				var row = line - _range._xxxxx_x__xx__xxx_x_x__;
				// The first and last elements of the split are dropped, so element 1 becomes
				// column 0. For example, a line splitting into five parts loads columns 0 to 2.
				var parts = _x_xxxx_x_x__x__xx___.__xxxx__x___xxx__x_x_x_(Document.__x___x_x___xx_x_x_x_xxx(line), false);
				for (var part = 1; part < parts.Length - 1; part++)
					SetCell(part - 1, row, parts[part]);
			} // for
			UpdateSize();
		}
		private string BuildText() {
			var text = new StringBuilder();
			if (_leadingAlignment != _xx_x_xxx___xx____xxxxxx.Default)
				text.Append(_x_xxxx_x_x__x__xx___.__x__xx__x_xx___x_____xx(_leadingAlignment));
			for (var row = 0; row < _rowCount; row++) {
				var line = new StringBuilder();
				for (var column = 0; column < _columnCount; column++) {
					// Each row opens with one unscrambled string before column 0, and every cell
					// written is followed by another.
					if (column == 0)
						line.Append(Unscramble("k", ")Ø÷\u001D\u000B\u0007](áA\u001B"));
					var cell = GetCell(column,row);
					// An absent cell is written as an empty slot only if some later cell in the
					// row exists; otherwise the row ends there. For example, with cells at columns
					// 0 and 2 only, the output is cell 0, a separator, an empty slot with its
					// separator, then cell 2 and its separator.
					if (cell == null) {
						var next = column + 1;
						for (; next < _columnCount; next++) {
							if(GetCell(next,row) != null) break;
						}
						if (next >= _columnCount) break;
					} else
						line.Append(cell);
					line.Append(Unscramble("Ç", "¥tì´¨CZ \u0005z«"));
				}
				text.Append(line);
				// The row joiner goes only between rows, so the rebuilt text has none after the
				// last row.
				if (row < _rowCount - 1) text.Append(Unscramble("x", "¸\u0002Èî\u009EØµ"));
			}
			return text.ToString();
		}

		/// <summary>
		/// Walks from _columnCount down to the insertion point so that each source is read before
		/// it is overwritten. The step where current equals column copies column − 1 into the new
		/// slot, so with duplicate set the new column repeats its left neighbour. Widths use
		/// indexes one above the column and shift the same way.
		/// </summary>
		internal void InsertColumn(int column,bool duplicate) {
			for (var current = _columnCount; current >= column; current--) {
				for (var row = 0; row < _rowCount; row++)
					SetCell(current, row,GetCell(current - 1, row));
				_columnWidths._x_x_x__xxx_xx_xx_xxx_xx(current + 1, _columnWidths.___x___x__xx_x__x__x___x(current));
			}
			if (!duplicate) // We need to insert an empty column and that's it.
			{
				for (var row = 0; row < _rowCount; row++)
					SetCell(column, row, "");
				// A width of -1 is the value stored for the new column's width slot.
				_columnWidths._x_x_x__xxx_xx_xx_xxx_xx(column + 1, -1);
			}
			else
			{
				// The markers are removed from the copy so that only the source column keeps the
				// selection.
				for (var row = 0; row < _rowCount; row++) {
					var cell = GetCell(column,row);
					if (cell.Contains(_x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x) || cell.Contains(_x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__)) {
						cell = cell.Replace(_x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x,"");
						cell = cell.Replace(_x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__,"");
						SetCell(column,row,cell);
					}
				}
			}
			UpdateSize();
		}
		/// <summary>
		/// Shifts cells and widths one place left over the deleted column. The last column's cells
		/// are then removed and its width slot, _columnCount in the index-plus-one scheme, is set
		/// to -1.
		/// </summary>
		internal void DeleteColumn(int column) {
			for (var current = column; current < _columnCount - 1; current++) {
				for (var row = 0; row < _rowCount; row++)
					SetCell(current,row,GetCell(current + 1, row));
				_columnWidths._x_x_x__xxx_xx_xx_xxx_xx(current + 1,_columnWidths.___x___x__xx_x__x__x___x(current + 2));
			}
			for (var row = 0; row < _rowCount; row++)
				RemoveCell(_columnCount - 1, row);
			_columnWidths._x_x_x__xxx_xx_xx_xxx_xx(_columnCount, -1);
			// Because counts are recomputed from the remaining keys, ColumnCount drops by more
			// than one if the new last column has no cells.
			UpdateSize();
		}
		internal void InsertRow(int row,bool duplicate) {
			// Same downward walk as InsertColumn. With duplicate set, the new row repeats the row
			// above it, with its markers stripped. Rows have no width data to shift.
			for (var current = _rowCount; current >= row; current--) {
				for (var column = 0; column < _columnCount; column++)
					SetCell(column, current,GetCell(column, current - 1));
			}
			if (!duplicate) {
				for (var column = 0; column < _columnCount; column++)
					SetCell(column, row, "");
			}
			else {
				for (var column = 0; column < _columnCount; column++) {
					var cell = GetCell(column,row);
					if (cell.Contains(_x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x) || cell.Contains(_x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__)) {
						cell = cell.Replace(_x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x,"");
						cell = cell.Replace(_x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__,"");
						SetCell(column, row,
						        cell);
					}
				}
			}
			UpdateSize();
		}
		internal void DeleteRow(int row) {
			// Pulls each following row up by one, then removes the last row's cells and lets
			// UpdateSize recount.
			for (var current = row; current < _rowCount - 1; current++) {
				for (var column = 0; column < _columnCount; column++)
					SetCell(column, current,GetCell(column, current + 1));
			}
			for (var column = 0; column < _columnCount; column++)
				RemoveCell(column, _rowCount - 1);
			UpdateSize();
		}
		/// <summary>
		/// The sign of steps picks the direction and its size gives the number of single swaps. The
		/// index follows the moving column, so column 3 with steps -2 moves 3→2 and then 2→1. A
		/// steps value of 0 does nothing.
		/// </summary>
		internal void MoveColumn(int column,int steps) {
			var left = steps < 0;
			steps = Math.Abs(steps);
			for (var step = 0; step < steps; step++) {
				MoveColumn(column,left);
				if (left)
					column--;
				else
					column++;
			}
		}
		internal void MoveRow(int row,int steps) {
			var up = steps < 0;
			steps = Math.Abs(steps);
			for (var step = 0; step < steps; step++) {
				MoveRow(row,up);
				if (up)
					row--;
				else
					row++;
			}
		}
		private void SwapCells(int firstColumn,int firstRow,int secondColumn,int secondRow) {
			// Both positions are checked against the current counts, and an exception without a
			// message is thrown if either is out of bounds.
			if (firstColumn < 0 || firstRow < 0 || secondColumn < 0 || secondRow < 0)
				throw new InvalidOperationException();
			if (firstColumn >= _columnCount || firstRow >= _rowCount || secondColumn >= _columnCount || secondRow >= _rowCount)
				throw new InvalidOperationException();
			var first = GetCell(firstColumn,firstRow);
			SetCell(firstColumn,firstRow,GetCell(secondColumn,secondRow));
			SetCell(secondColumn,secondRow,first);
			// Only vertical swaps that involve row 0 take this path. Contents are exchanged, and
			// SwapAlignments then puts each prefix back at its original position, so the header
			// row keeps its column alignment.
			if (firstRow != secondRow && firstColumn == secondColumn)
				if (firstRow == 0 || secondRow == 0) {
					SwapAlignments(GetCell(firstColumn,firstRow),
					               GetCell(secondColumn,secondRow), out var firstResult, out var secondResult);
					SetCell(firstColumn,firstRow,firstResult);
					SetCell(secondColumn,secondRow,secondResult);
				}
		}
		private void MoveColumn(int column,bool left) {
			// Throws if the index is outside the table or the column is already at the edge it
			// would move past.
			if (column < 0 || column >= _columnCount)
				throw new InvalidOperationException(Unscramble("ÈýõÕÊÀ\u0095","Èëv`}\u0089\u0016kýAKKY\"ýö") + $"{column}" + Unscramble("\u001E!#6)A\u0006\0\u0002]áóûêÔ",""));
			if ((column == 0 & left) || (column == _columnCount - 1 && !left))
				throw new InvalidOperationException(Unscramble("2\u0017\u0013óàú»","×\u00982ÎÒÅ") + $"{column}" + Unscramble("Væ\u001Aì","Væ\u001Aì") + (left ? Unscramble("HNTM","Â/XÙ\u008Aé\u001Fúe") : Unscramble("öâõñÔ","")));
			var target = left ? column - 1 : column + 1;
			for (var row = 0; row < _rowCount; row++)
				SwapCells(column,row,target,row);

			// Widths are not handled by SwapCells, so they are exchanged here using the
			// index-plus-one scheme.
			var columnWidth = _columnWidths.___x___x__xx_x__x__x___x(column + 1);
			var targetWidth = _columnWidths.___x___x__xx_x__x__x___x(target + 1);
			_columnWidths._x_x_x__xxx_xx_xx_xxx_xx(column + 1, targetWidth);
			_columnWidths._x_x_x__xxx_xx_xx_xxx_xx(target + 1, columnWidth);
		}

		private void MoveRow(int row,bool up) {
			// Moving a row into or out of row 0 goes through SwapCells, which fixes up the header
			// alignment prefixes.
			if (row < 0 || row >= _rowCount)
				throw new InvalidOperationException(Unscramble("åÑ²ì","") + $"{row}" + Unscramble("\u0005H\\_2h!9)D\u000E\n\u0010óó","\u0019u¯æ5\u008C\u009Fûyîs¨:"));
			if ((row == 0 & up) || (row == _rowCount - 1 && !up))
				throw new InvalidOperationException(Unscramble("\u009E¼\u00ADÁ","") + $"{row}" + Unscramble(")svpKCG\u001A#-o;2\u0012\u000E\u0016Y","\u0014Wªòp\u008E¸Ð") + (up ? Unscramble("Q[","Ðë\u001BL(\u0096&Ø3n\u0095.\u0099") : Unscramble("\u0012\u0012óå","ýÍgC\u000CfRô\u0087r")));
			var target = up ? row - 1 : row + 1;
			for (var column = 0; column < _columnCount; column++)
				SwapCells(column,row,column,target);
		}
		internal void SwapCellLeft(int column,int row) => SwapCells(column, row, column - 1, row);
		internal void SwapCellRight(int column,int row) => SwapCells(column,row, column + 1, row);
		internal void SwapCellUp(int column,int row) => SwapCells(column,row, column, row - 1);
		internal void SwapCellDown(int column,int row) => SwapCells(column,row, column, row + 1);
		/// <summary>
		/// A null cell is treated as empty. Each result keeps its own content but takes the other
		/// cell's rebuilt prefix.
		/// </summary>
		private void SwapAlignments(string first,string second,out string firstResult,out string secondResult) {
			if (first == null) first = "";
			if (second == null) second = "";
			string firstPrefix, firstContent; firstPrefix = _x_xxxx_x_x__x__xx___.__x__xx__x_xx___x_____xx(ParseAlignment(first, out firstContent));
			string secondPrefix, secondContent; secondPrefix = _x_xxxx_x_x__x__xx___.__x__xx__x_xx___x_____xx(ParseAlignment(second, out secondContent));
			firstResult = secondPrefix + firstContent;
			secondResult = firstPrefix + secondContent;
		}
		/// <summary>
		/// Strips the prefix from every present cell in the column, then puts the new prefix on row
		/// 0 only. Left is left bare, so body cells follow the header.
		/// </summary>
		internal void SetColumnAlignment(int column,_xx_x_xxx___xx____xxxxxx alignment) {
			var prefix = _x_xxxx_x_x__x__xx___.__x__xx__x_xx___x_____xx(alignment);
			for (var row = 0; row < _rowCount; row++) {
				var cell = GetCell(column,row);
				if (cell != null) {
					string content; ParseAlignment(cell, out content);
					SetCell(column,row,content);
				}
			} // for
			ParseAlignment(GetCell(column,0), out var headerContent);
			if (alignment == _xx_x_xxx___xx____xxxxxx.Left) {
				SetCell(column,0,headerContent);
				return;
			}
			SetCell(column,0,prefix + headerContent);
		}
		internal void SetRowAlignment(int row,_xx_x_xxx___xx____xxxxxx alignment) {
			_x_xxxx_x_x__x__xx___.__x__xx__x_xx___x_____xx(alignment);
			// Each cell is decided on its own by SetCellAlignment against its column's header.
			for (var column = 0; column < _columnCount; column++)
				SetCellAlignment(column, row, alignment);
		}
		internal void SetCellAlignment(int column,int row,_xx_x_xxx___xx____xxxxxx alignment) {
			// The column alignment comes from the header. A missing header or a Default header
			// counts as Left.
			var header = GetCell(column,0);
			_xx_x_xxx___xx____xxxxxx columnAlignment; columnAlignment = _xx_x_xxx___xx____xxxxxx.Left;
			string headerContent;
			if (header != null) {
				columnAlignment = ParseAlignment(header, out headerContent);
				if (columnAlignment == _xx_x_xxx___xx____xxxxxx.Default) columnAlignment = _xx_x_xxx___xx____xxxxxx.Left;
			}
			// Returns early when the cell already carries a requested alignment that differs from
			// the column's, since its prefix is then already correct.
			if (ParseAlignment(GetCell(column,row),out var content) == alignment && columnAlignment!=alignment) return;
			// Bare content is stored when a body cell asks for its column's alignment, or when a
			// header is set to Left. For example, in a Left column a body cell set to Left loses
			// any prefix. Every other case gets an explicit prefix.
			if(alignment==columnAlignment && (row!=0||columnAlignment==_xx_x_xxx___xx____xxxxxx.Left) || row == 0 && alignment==_xx_x_xxx___xx____xxxxxx.Left) {
				SetCell(column,row,content);
				return;
			}
			var prefix = _x_xxxx_x_x__x__xx___.__x__xx__x_xx___x_____xx(alignment);
			SetCell(column,row,prefix + content);
		}
		/// <summary>
		/// Markers are removed before parsing so they cannot hide the prefix. They are then put
		/// back at positions moved left by the prefix length, clamped to 0. For example, with a
		/// prefix of length 2, a caret at index 5 lands at 3, and a caret at index 1 lands at 0.
		/// </summary>
		public static _xx_x_xxx___xx____xxxxxx ParseAlignment(string cell,out string content) {
			var caretIndex = 0;
			var anchorIndex = 0;
			var hasCaret = false;
			var hasAnchor = false;
			if (cell.Contains(_x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x)) {
				caretIndex = cell.IndexOf(_x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x);
				cell = cell.Replace(_x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x, "");
				hasCaret = true;
			}
			if (cell.Contains(_x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__)) {
				anchorIndex = cell.IndexOf(_x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__);
				cell = cell.Replace(_x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__, "");
				hasAnchor = true;
			}
			_xx_x_xxx___xx____xxxxxx alignment = _x_xxxx_x_x__x__xx___.___xxx__x_xx__x_xxx___x(cell, out var stripped);
			string prefix = _x_xxxx_x_x__x__xx___.__x__xx__x_xx___x_____xx(alignment);
			caretIndex = caretIndex <= prefix.Length ? 0 : caretIndex - prefix.Length;
			anchorIndex = anchorIndex <= prefix.Length ? 0 : anchorIndex - prefix.Length;
			if (hasAnchor)
				stripped = stripped.Insert(anchorIndex, _x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__);
			if (hasCaret)
				stripped = stripped.Insert(caretIndex, _x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x);
			content = stripped;
			return alignment;
		}
		internal void Commit() {
			if (!_isOpen) throw new InvalidOperationException();
			var text = BuildText();
			// Only the first caret marker and then the first anchor marker are removed. The anchor
			// index is taken after the caret is gone, so it is an offset into the final text.
			var caretIndex = text.IndexOf(_x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x);
			if (caretIndex != -1) text = text.Substring(0, caretIndex) + text.Substring(caretIndex + _x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x.Length);
			var anchorIndex = text.IndexOf(_x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__);
			if (anchorIndex != -1) text = text.Substring(0, anchorIndex) + text.Substring(anchorIndex + _x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__.Length);
			bool replaced;

			// Replaces the whole span fixed in the constructor with the rebuilt text.
			_organizer._x__xx_x__xx__xx____xxxx(text, _startPosition, _endPosition, out replaced,false);
			// When only one marker was found, the other collapses onto it, which gives an empty
			// selection at that spot.
			if (anchorIndex != -1 && caretIndex == -1)
				caretIndex = anchorIndex;
			else if (anchorIndex == -1 && caretIndex != -1)
				anchorIndex = caretIndex;
			if (caretIndex != -1) {
				_x__xxx_xxx_xx____xx___
				        caretPosition = Document.__x_xx__x__xxx_xx_x_x_xx(_startPosition, caretIndex, true);
				_x__xxx_xxx_xx____xx___
				         anchorPosition = Document.__x_xx__x__xxx_xx_x_x_xx(_startPosition, anchorIndex, true);
				        _organizer._x_xxx_xxxx_xxx_x_____x_(caretPosition, anchorPosition, false);
			}
			// Widths are written back only when the flag is not set. _isOpen is cleared last, so a
			// second Commit throws.
			if (!_columnWidths.___x____x_x_xx_xx_x__xx_)
				_columnWidths._xxx_xxx__x___xx_xx_xxx(_organizer, Selection, _range._xxxxx_x__xx__xxx_x_x__);
			_isOpen = false;
		}
	}
}
