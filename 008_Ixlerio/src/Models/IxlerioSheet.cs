/*
 * Table editing and caret placement for a sheet. Whole-table work goes through
 * TableEditor.ExecuteUponTable, which is given the organizer, the Tables collection and a row
 * inside the target table. Direct text changes are made between Document.BeginEdit and
 * Document.EndEdit on SheetRange, so each group is one edit. LimitsOfSelectedCellsByPointers gives
 * one-based columns, and the code subtracts one before passing a column to the table editor, which
 * expects zero-based columns.
 */
using Ixlerio.Editing;
using Microsoft.Win32;
using Newtonsoft.Json;
using NLog;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixlerio.Models
{
	public partial class IxlerioSheet : IIxlerioSheet, IDisposable
	{
		/// <summary>
		/// Resets formatting to Normal style, default alignment and empty colours. When SheetRange
		/// overlaps a table, the reset is applied to the organizer's selection inside the
		/// GenerateCells callback. Otherwise the whole SheetRange is reset in a single call.
		/// </summary>
		public void GenerateSheet()
		{
			SetCalcualtey(false);
			if (IsTableInSheet)
			{
				GenerateCells(null, (organizer, rowSource) =>
					organizer.TextFormatter.ApplyFormat(organizer.Selection, FormatTarget.Selection, TextStyleValue.Normal, TextAlignmentValue.Default, 0, 0, "", "", SKColors.Empty, SKColors.Empty, null)
					);
			}
			else
			{
				IxlerioOrganizer.TextFormatter.ApplyFormat(SheetRange, FormatTarget.Selection, TextStyleValue.Normal, TextAlignmentValue.Default, 0, 0, "", "", SKColors.Empty, SKColors.Empty, null);
			}
		}
		/// <summary>
		/// Asks the JSON sheet whether a table lies between the range start and end, recomputed on
		/// every read.
		/// </summary>
		public bool IsTableInSheet
		{
			get
			{
				return _jsonSheetIxlerio.ContainsTable(SheetRange.Start, SheetRange.End);
			}
		}
		/// <summary>
		/// Builds a text block from the selected cells, going row by row. Each cell's content is
		/// followed by a cell separator, and a row separator goes between rows but not before the
		/// first row. All rows are read through one TableEditor, built for the table at
		/// SheetRange's start row.
		/// </summary>
		internal string GetPasteString()
		{
			var sb = new StringBuilder();
			sb.Append(GetStringFromLocalizatedFile("¹", ""));
			var utilExcel = new TableEditor(SheetRange.Start.Row, IxlerioOrganizer, GetTable(SheetRange.Start.Row), false);

			IxlerioOrganizer.LimitsOfSelectedCellsByPointers(SheetRange.Start, SheetRange.End, out int firstColumn, out int firsRow, out int lastColumn, out int lastRow);
			for (int r = firsRow; r <= lastRow; r++)
			{
				if (r != firsRow)
				{   //new row
					sb.Append(GetStringFromLocalizatedFile("æ\u008F", "(\u000F\u00823$üË"));
				}
				// Starts at firstColumn - 1 to turn the one-based limits into zero-based editor
				// columns. For example, selected columns 2..4 read editor cells 1, 2 and 3.
				for (int c = firstColumn - 1; c < lastColumn; c++)
				{
					sb.Append(utilExcel.GetCellContent(c, r) + GetStringFromLocalizatedFile("\u0084", ""));
				}
			}
			return sb.ToString();
		}
		/// <summary>
		///  Move a column of the table at the given position.
		/// </summary>
		/// <param name="_position">A position inside the table.</param>
		/// <param name="_col">The column to move.</param>
		/// <param name="_offset">The move offset.</param>
		internal void MoveColumn(CellRef _position, int _col, int _offset)
		{
			// Moves the column within the table containing _position.Row. ApplyCellEvent uses -1
			// to move left and +1 to move right.
			TableEditor.ExecuteUponTable(IxlerioOrganizer, Tables, _position.Row, (TableEditor xUtil) =>
			{
				xUtil.MoveColumn(_col, _offset);
			});
		}
		/// <summary>
		/// Move a row of the table at the given position.
		/// </summary>
		/// <param name="_position">A position inside the table.</param>
		/// <param name="_row">The row to move.</param>
		/// <param name="_offset">The move offset.</param>
		internal void MoveRow(CellRef _position, int _row, int _offset)
		{
			TableEditor.ExecuteUponTable(IxlerioOrganizer, Tables, _position.Row, (TableEditor xUtil) =>
			{
				xUtil.MoveRow(_row, _offset);
			});
		}
		/// <summary>
		/// Looks for the table at the pointer row, then at the row above it, and throws
		/// InvalidOperationException naming the pointer if neither row has a table.
		/// SetTableAlignment rewrites the marker in the table's first paragraph. Every other event
		/// builds a list of cells and applies the event to each one inside a single
		/// ExecuteUponTable call.
		/// </summary>
		internal void ApplyTableEvent(CellRef _pointer, ApplyableEntityEvents _cellEvent, object _returnValue = null)
		{
			TableBlock toCell = Tables.GetTableAt(_pointer.Row);
			if (toCell == null)
			{
				toCell = Tables.GetTableAt(_pointer.Row - 1);
				if (toCell == null)
				{
					throw new System.InvalidOperationException(GetStringFromLocalizatedFile("£\u009BÛwkstz\u0006K[N,-p6*E", "´\u0091ÈÞ\u0013d") + $"{_pointer}");
				}
			}
			if (_cellEvent == ApplyableEntityEvents.SetTableAlignment)
			{
				TextAlignmentValue _titleAlignment = (TextAlignmentValue)_returnValue;
				TextAlignmentValue _alignment;
				string _titleText;
				// The current alignment is parsed from the first paragraph. Markers are compared
				// as strings, so nothing is edited when the new marker matches the current one.
				_alignment = TableMarkup.ParseAlignment(Document.GetParagraphText(toCell.StartRow), out _titleText);
				string strTableTitle = TableMarkup.GetAlignmentMarker(_alignment);
				string strDataValue = TableMarkup.GetAlignmentMarker(_titleAlignment);
				if (!string.Equals(strTableTitle, strDataValue))
				{
					Document.BeginEdit(SheetRange, GetStringFromLocalizatedFile("ÒæÀÏÆÎ¤\u009C®´±\u0081¨\u009D\u0094liar", ""), false);
					CellRef pointer = new CellRef(toCell.StartRow, 0);
					bool _formulaError;
					// The old marker is deleted from column 0 only if the current alignment is
					// neither default value. The length deleted is the length of the current
					// marker string.
					if (_alignment != default(TextAlignmentValue) && _alignment != TextAlignmentValue.Default)
					{
						Document.DeleteText(pointer, strTableTitle.Length, SheetRange, out _formulaError);
					}
					// A marker is inserted only for alignments other than Left and Default. For
					// example, going from Center to Left deletes the Center marker and inserts
					// nothing.
					if (_titleAlignment != TextAlignmentValue.Left && _titleAlignment != TextAlignmentValue.Default)
					{
						bool _cantSetTableTitle;
						Document.InsertText(pointer, strDataValue, SheetRange, out _formulaError, out _cantSetTableTitle, false);
					}
					Document.EndEdit(SheetRange, GetStringFromLocalizatedFile("", ""));
				}
			}
			else
			{
				List<TableCell> _selectedCels = new List<TableCell>();
				// Only the four cell-shift events act on every selected cell, while all other
				// events act on the pointer's cell alone.
				if (_cellEvent == ApplyableEntityEvents.DeleteCellShiftLeft || _cellEvent == ApplyableEntityEvents.InsertCellShiftRight || _cellEvent == ApplyableEntityEvents.DeleteCellShiftUp || _cellEvent == ApplyableEntityEvents.InsertCellShiftDown)
				{
					int _minCol, _maxCol, _minRow, _maxRow;
					IxlerioOrganizer.LimitsOfSelectedCellsByPointers(IxlerioOrganizer.Selection.Start, IxlerioOrganizer.Selection.End, out _minCol, out _minRow, out _maxCol, out _maxRow);
					// A minimum column of -1 makes the code fall back to the pointer's cell
					// instead of looping over a selected block.
					if (_minCol == -1)
					{
						_selectedCels.Add(CreateCell(_pointer, toCell));
					}
					else
					{
						for (int r = _minRow; r <= _maxRow; r++)
						{
							for (int c = _minCol; c <= _maxCol; c++)
							{
								// The column becomes zero-based and the row is used as is. The
								// selection start row is passed as the table's start row.
								int xCol = c - 1;
								TableCell toAdd = new TableCell(xCol, r, IxlerioOrganizer.Selection.Start.Row);
								_selectedCels.Add(toAdd);
							}
						}
					}
				}
				else
				{
					_selectedCels.Add(CreateCell(_pointer, toCell));
				}
				TableEditor.ExecuteUponTable(IxlerioOrganizer, Tables, toCell.StartRow, (xUtil) =>
				{
					// Deletions run from the highest column or row down, so removing one cell does
					// not shift cells still waiting in the list. For example, deleting columns 1
					// and 2 deletes 2 first. Insertions keep the selection order.
					if (_cellEvent == ApplyableEntityEvents.DeleteCellShiftLeft)
					{
						_selectedCels = _selectedCels.OrderByDescending(c => c.Column).ToList();
					}
					if (_cellEvent == ApplyableEntityEvents.DeleteCellShiftUp)
					{
						_selectedCels = _selectedCels.OrderByDescending(c => c.Row).ToList();
					}
					foreach (TableCell c in _selectedCels)
					{
						ApplyCellEvent(_cellEvent, xUtil, c.Column, c.Row, _returnValue);
					}
				});
			}
		}
		/// <summary>
		/// Apply an event to a column or a row of a table
		/// </summary>
		/// <param name="_cellEvent">Type of event</param>
		/// <param name="_xUtil">The table editor</param>
		/// <param name="_column">Column on which apply the event</param>
		/// <param name="_row">Row on which apply the event</param>
		/// <param name="_returnValue">Value of the event</param>
		private void ApplyCellEvent(ApplyableEntityEvents _cellEvent, TableEditor _xUtil, int _column, int _row, object _returnValue)
		{
			// Unlisted events return without changing anything, and FormatTable throws with the
			// event name. The After and Below inserts pass index + 1 with true.
			switch (_cellEvent)
			{
				default:
					return;
				case ApplyableEntityEvents.InsertColumnBefore:
					_xUtil.InsertColumn(_column, false);
					break;
				case ApplyableEntityEvents.InsertColumnAfter:
					_xUtil.InsertColumn(_column + 1, true);
					break;
				case ApplyableEntityEvents.DeleteColumn:
					_xUtil.DeleteColumn(_column);
					break;
				case ApplyableEntityEvents.InsertRowAbove:
					_xUtil.InsertRow(_row, false);
					break;
				case ApplyableEntityEvents.InsertRowBelow:
					_xUtil.InsertRow(_row + 1, true);
					break;
				case ApplyableEntityEvents.DeleteRow:
					_xUtil.DeleteRow(_row);
					break;
				case ApplyableEntityEvents.MoveColumnLeft:
					_xUtil.MoveColumn(_column, -1);
					break;
				case ApplyableEntityEvents.MoveColumnRight:
					_xUtil.MoveColumn(_column, 1);
					break;
				case ApplyableEntityEvents.MoveRowUp:
					_xUtil.MoveRow(_row, -1);
					break;
				case ApplyableEntityEvents.MoveRowDown:
					_xUtil.MoveRow(_row, 1);
					break;
				case ApplyableEntityEvents.InsertCellShiftRight:
					_xUtil.InsertCellShiftRight(_column, _row);
					break;
				case ApplyableEntityEvents.DeleteCellShiftLeft:
					_xUtil.DeleteCellShiftLeft(_column, _row);
					break;
				case ApplyableEntityEvents.InsertCellShiftDown:
					_xUtil.InsertCellShiftDown(_column, _row);
					break;
				case ApplyableEntityEvents.DeleteCellShiftUp:
					_xUtil.DeleteCellShiftUp(_column, _row);
					break;
				case ApplyableEntityEvents.SetColumnAlignment:
					_xUtil.SetColumnAlignment(_column, (TextAlignmentValue)_returnValue);
					break;
				case ApplyableEntityEvents.SetRowAlignment:
					_xUtil.SetRowAlignment(_row, (TextAlignmentValue)_returnValue);
					break;
				case ApplyableEntityEvents.FormatTable:
					throw new Exception(GetStringFromLocalizatedFile("\u009B»½\u0081\u0086\u0094Øth.pdFIDLZf959\u000E\u000CP\u0012\u001Aìø³ùÎÅÂ×Ó\u00A0ëÿù´\u0086\u008C\u0099\u0099Ao{mcHCX]-.kx", "") + $"{_cellEvent}");
			}
		}
		/// <summary>
		/// Converts a document position into a zero-based table cell. An unknown column (-1)
		/// becomes 1 and then 0, so it maps to the first column. An unknown row maps to EndRow -
		/// StartRow + 1; for a table spanning rows 10..13 that is 4.
		/// </summary>
		private TableCell CreateCell(CellRef _position, TableBlock _table)
		{
			int colTableSource = _table.GetColumnIndex(_position);
			if (colTableSource == -1)
			{
				colTableSource = 1;
			}
			colTableSource--; //length index zero based.
			int rowTableSource = _table.GetRowIndex(_position);
			if (rowTableSource == -1)
			{
				rowTableSource = _table.EndRow - _table.StartRow + 1;
			}

			return new TableCell(colTableSource, rowTableSource, _table.StartRow);
		}
		/// <summary>
		/// Appends one string to the end of the position's paragraph, then another to the end of
		/// the next paragraph, inside one edit. secondLine is read only after the first insert, so
		/// its length reflects the document as it is after that insert. The two result flags are
		/// ignored.
		/// </summary>
		public void InsertTable(CellRef _position)
		{
			Document.BeginEdit(SheetRange, GetStringFromLocalizatedFile("", ""), false);
			string firstLine = Document.GetParagraphText(_position.Row);
			string secondLine;
			bool firstFlag, secondFlag;
			Document.InsertText(new CellRef(_position.Row, firstLine.Length), GetStringFromLocalizatedFile("\u009F", ""), SheetRange, out firstFlag, out secondFlag, false);
			secondLine = Document.GetParagraphText(_position.Row + 1);
			Document.InsertText(new CellRef(_position.Row + 1, secondLine.Length), GetStringFromLocalizatedFile("w", "É=q\u0005b´"), SheetRange, out secondFlag, out firstFlag, false);
			Document.EndEdit(SheetRange, GetStringFromLocalizatedFile("", ""));
		}
		/// <summary>
		/// Returns true only when the range covers several rows, more than two table rows are
		/// found, and every non-table row between the first and last table row is blank. The first
		/// non-blank gap row makes the result false and stops the scan. emptyRows may already hold
		/// rows when that happens. Both lists are always non-null.
		/// </summary>
		public bool FindEmptyRows(out List<int> tableRows, out List<int> emptyRows)
		{
			emptyRows = new List<int>();
			tableRows = new List<int>();
			bool found = false;
			if (SheetRange.IsMultiRow)
			{
				Document.GetTableRows(SheetRange.Start, SheetRange.End, out tableRows);
				if (tableRows.Count > 2)
				{
					for (int r = tableRows.Min(); r < tableRows.Max(); r++)
					{
						string text = Document.GetParagraphText(r);
						if (!tableRows.Contains(r))
						{
							if (text == string.Empty || string.IsNullOrWhiteSpace(text))
							{
								emptyRows.Add(r);
								found = true;
							}
							else
							{
								found = false;
								break;
							}
						}
					}
				}
			}
			return found;
		}
		/// <summary>
		/// Repairs tables split by blank lines in three steps. It pads every row from the first
		/// table's start to the last table's end to the widest column count found. It strips
		/// alignment markers from table rows other than the first. Finally it deletes the blank
		/// rows.
		/// </summary>
		public void RepairTable()
		{
			List<int> tableRows, emptyRows;
			if (FindEmptyRows(out tableRows, out emptyRows))
			{
				int columnCount = 0;
				int firstRow = IxlerioOrganizer.Selection.Start.Row;
				int lastRow = IxlerioOrganizer.Selection.End.Row;
				int tableStart = -1;
				int tableEnd = -1;
				int removed;
				for (int r = firstRow; r <= lastRow; r++)
				{
					if (Document.IsTableRow(r))
					{
						tableStart = GetTable(r).StartRow;
						break;
					}
				}
				for (int r = lastRow; r >= firstRow; r--)
				{
					if (Document.IsTableRow(r))
					{
						tableEnd = GetTable(r).EndRow;
						break;
					}
				}
				foreach (int r in tableRows)
				{
					columnCount = Math.Max(GetTable(r).ColumnCount, columnCount);
				}
				Document.BeginEdit(SheetRange, GetStringFromLocalizatedFile("\u0015:\u0014\n\u0011/ãëüòíìÂàß\u00AD\u00AD¬¢´\u008B\u0085", "ÄCK\u0005Ñâéì&£\u0016?$"), false);
				bool replaced;
				for (int r = tableStart; r <= tableEnd; r++)
				{
					string text = Document.GetParagraphText(r);
					// The cell count is the number of split pieces minus one. A row two cells
					// short gets "||" appended at its end.
					int cells = TableMarkup.SplitCells(text, false).Length - 1;
					if (columnCount > cells)
					{
						int missing = columnCount - cells;
						ReplaceText(new string('|', missing), new CellRef(r, text.Length), new CellRef(r, text.Length), out replaced, false);
					}
				}
				foreach (int r in tableRows)
				{
					string text = Document.GetParagraphText(r);
					TextAlignmentValue alignment;
					string content;
					alignment = TableMarkup.ParseAlignment(text, out content);
					if (r != tableRows.Min())
					{
						if (alignment != TextAlignmentValue.Default || alignment != default(TextAlignmentValue))
						{
							ReplaceText(content, new CellRef(r, 0), new CellRef(r, text.Length), out replaced, false);
						}
					}
				}
				removed = 0;
				foreach (int r in emptyRows)
				{
					// Deleting a row pulls all later rows up by one, so the ascending emptyRows
					// indices are shifted by the number already removed. For example, empty rows 5
					// and 7 are deleted as rows 5 and 6.
					int row = r - removed;
					ReplaceText("", new CellRef(row, 0), new CellRef(row + 1, 0), out replaced, false);
					removed++;
				}
				Document.EndEdit(SheetRange, GetStringFromLocalizatedFile("ÄõåùÀøÒØ\u00AD\u00AD¼\u009F³·\u008E\u009E\u009Cb|fys", "h×Ûm\""));
			}
		}
		/// <summary>
		/// Clears the old selection and normalizes the requested position. The anchor moves only
		/// when the selection is not being extended, so an extended range runs from the old anchor
		/// to the new caret. Start and End both collapse to the position, scrolling is optional,
		/// and the view is redrawn.
		/// </summary>
		public void SetCaret(CellRef _position, bool _extendSelection, bool _scrollToCaret)
		{
			ResetSelection();
			CellRef position = IxlerioOrganizer.NormalizePosition(_position, HitTestMode.Default, ShapeResize, false, false, false);
			if (!_extendSelection)
			{
				_sheetCellsRange.Anchor = position;
			}
			_sheetCellsRange.Start = _sheetCellsRange.End = position;
			if (_scrollToCaret)
			{
				ScrollToCaret();
			}
			InvalidateView(false, true);
		}
	}
}
