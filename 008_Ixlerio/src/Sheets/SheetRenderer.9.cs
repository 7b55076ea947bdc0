/*
 * Deletes text at the caret or across a selection, scrolls the caret into view and applies
 * selections for a sheet. DeleteAtCursor syncs the selection, returns early on deletions at
 * formula edges or markers, and records undo entries. It then clears table cells through
 * ClearCells, hands merged deletion to Organizer.Commands, or removes a plain range through
 * CellText.DeleteRange. After a change it may relayout and then scrolls the caret into view.
 * pageCursor is shared state that these methods read and overwrite, and measurer supplies cell
 * bounds and rectangles.
 */
using System;
using System.Text.RegularExpressions;
using Ixlerio.Caching;
using SkiaSharp;

namespace Ixlerio.Sheets
{
	public partial class SheetRenderer : IIxlerioSheet, IDisposable
	{
		private CellLayout measurer;
		private SelectionRange pageCursor;
		public CellRange Geometry { get; }
		public IIxlerioOrganizer Organizer { get; set; }
		public bool IsActive { get; set; }
		public float ScrollPosition { get; set; }
		public IIxlerioWrapperView View { get; set; }
		public int RowCount { get; }
		public void DeleteAtCursor(bool backward, bool recordUndo, bool forceMerge = false)
		{
			SyncSelection();
			// Backspace works from Position and forward delete from Anchor.
			CellAddress caret = backward ? pageCursor.Position : pageCursor.Anchor;
			int row = caret.Row;
			if (!pageCursor.HasSelection)
			{
				string text = CellText.GetText(row);
				if (CellText.IsFormula(row))
				{
					FormulaText.GetMarkers(text, out _, out int suffixLength);
					// Example: length 10 with a suffix of 2 gives contentEnd 8, so a forward
					// delete at column 8 is at the end of the content.
					int contentEnd = text.Length - suffixLength;
					if (caret.Column == 0)
					{
						if (backward && row > 0 && (CellText.IsFormula(row - 1) || CellText.GetText(row - 1).Length > 0))
						{
							return;
						}
					}
					else if (caret.Column == contentEnd && !backward && row < CellText.LineCount - 1 && (CellText.IsFormula(row + 1) || CellText.GetText(row + 1).Length > 0))
					{
						return;
					}
					foreach (Match match in FormulaText.Pattern.Matches(text))
					{
						// Backspace removes the character before the caret, so it checks column
						// minus one; forward delete checks the caret column itself.
						if (backward)
						{
							if (match.Groups[1].Index == caret.Column - 1)
							{
								return;
							}
						}
						else if (match.Groups[1].Index == caret.Column)
						{
							return;
						}
					}
				}
				else
				{
					// On a plain row, deleting into a neighbouring formula row is refused unless
					// the text is empty.
					if (CellText.IsFormula(row + 1) && !backward && caret.Column == text.Length && text.Length != 0)
					{
						return;
					}
					if (CellText.IsFormula(row - 1) & backward && caret.Column == 0 && text.Length != 0)
					{
						return;
					}
				}
			}
			// Undo is recorded here only for caret deletions, never for a selection.
			if (!pageCursor.HasSelection & recordUndo)
			{
				if (backward)
				{
					RecordUndo(EditKind.Backspace, true, true);
				}
				else
				{
					bool wasBlank = CellText.IsBlank(Organizer.Selection.Start);
					RecordUndo(EditKind.Delete, true, true);
					// A JoinLines entry follows the Delete entry when the start was not blank
					// before recording but the end is blank afterwards.
					if (!wasBlank && CellText.IsBlank(Organizer.Selection.End))
					{
						RecordUndo(EditKind.JoinLines, true, true);
					}
				}
			}
			CellAddress from = CellAddress.Empty;
			CellAddress to = CellAddress.Empty;
			int startRow = pageCursor.Start.Row;
			// True when backspacing at column 0 below a separator row, or forward deleting at line
			// end above one.
			bool atSeparator = (pageCursor.Start.Column == 0 && startRow > 0 && CellText.IsSeparator(startRow - 1)) & backward || pageCursor.Start.Column == CellText.LineEnd(startRow).Column && startRow < CellText.LineCount - 1 && CellText.IsSeparator(startRow + 1) && !backward;
			// The single | binds tighter than &&, so either flag enables merging, which also needs
			// a mergeable start, no existing merge and no separator.
			bool merging = Organizer.MergeEnabled | forceMerge && CellText.IsMergeable(pageCursor.Start) && !CellText.TryGetMerge(pageCursor.Start, pageCursor.End, out MergeInfo _) && !atSeparator;
			if (pageCursor.HasSelection)
			{
				from = pageCursor.Start;
				to = pageCursor.End;
				// A true result means a table region was edited and nothing else is deleted.
				if (ClearCells(from, to))
				{
					return;
				}
				// A selection spanning rows is widened to whole formula rows at either end.
				if (from.Row != to.Row)
				{
					if (CellText.IsFormula(from.Row))
					{
						from = new CellAddress(from.Row, 0);
					}
					if (CellText.IsFormula(to.Row))
					{
						to = CellText.LineEnd(to.Row);
					}
				}
			}
			else if (!merging)
			{
				if (backward)
				{
					from = CellAddress.Shift(caret, -1);
					if (atSeparator)
					{
						from = new CellAddress(from.Row - 1, 0);
					}
					else
					{
						from = Organizer.Move(from, Alignment.Previous, IsActive, true, false, false);
					}
					to = caret;
				}
				else
				{
					to = CellAddress.Shift(caret, 1);
					if (atSeparator)
					{
						to = CellText.LineEnd(to.Row + 1);
					}
					else
					{
						to = Organizer.Move(to, Alignment.Next, IsActive, true, false, false);
					}
					from = caret;
				}
			}
			CellRange previous = Geometry;
			bool changed;
			if (merging)
			{
				CellRange range;
				// from stays Empty only when there is no selection and merging is on, so the
				// organizer's selection is used.
				if (from != CellAddress.Empty)
				{
					SelectionRange selection = new SelectionRange();
					selection.Position = selection.Anchor = from;
					selection.Focus = to;
					range = new CellRange(selection);
				}
				else
				{
					range = Organizer.Selection;
				}
				Organizer.Commands.DeleteMerged(range, backward, atSeparator);
				changed = true;
			}
			else
			{
				// The cursor collapses to the start of the deleted range before the text is
				// removed.
				pageCursor.Position = pageCursor.Anchor = pageCursor.Focus = from;
				CellText.DeleteRange(from, to, previous, out changed, atSeparator);
			}
			if (!changed)
			{
				// If nothing changed, the selection saved before the edit is restored.
				Select(previous, false);
				return;
			}
			if (SheetSettings.AutoRelayout)
			{
				Relayout(Geometry, false, false);
			}
			ScrollCursorIntoView();
		}
		internal void GetBounds(CellAddress start, CellAddress end, out int minColumn, out int minRow, out int maxColumn, out int maxRow)
		{
			measurer.TryGetBounds(start, end, out minColumn, out minRow, out maxColumn, out maxRow);
		}
		private bool ClearCells(CellAddress start, CellAddress end)
		{
			if (measurer.TryGetBounds(start, end, out int minCol, out int minRow, out int maxCol, out int maxRow))
			{
				// Example: bounds 1..3 become table columns 0..2.
				minCol = minCol - 1;
				maxCol = maxCol - 1;
				SelectionOps.Edit(Organizer, Metrics, start.Row, delegate(SelectionOps table)
				{
					// Each pass removes minRow because the rows below move up into its place.
					if (minCol == 0 && maxCol == table.ColumnCount - 1)
					{
						for (int r = minRow; r <= maxRow; r++)
						{
							table.RemoveRow(minRow);
						}
					}
					else if ((minRow == 0 || (minRow == 1 && table.HasHeader)) && maxRow == table.RowCount - 1)
					{
						for (int c = minCol; c <= maxCol; c++)
						{
							table.RemoveColumn(minCol);
						}
					}
					else
					{
						bool removed = false;
						if (minRow == maxRow && minCol == 0)
						{
							int length = FormulaText.Strip(CellText.GetText(start.Row), false).Length;
							// Example: stripped text of length 7 removes the row when maxCol is 4.
							if (maxCol == length - 3)
							{
								removed = true;
								table.RemoveRow(minRow);
							}
						}
						if (!removed)
						{
							for (int c = minCol; c <= maxCol; c++)
							{
								for (int r = minRow; r <= maxRow; r++)
								{
									// Otherwise each covered cell is blanked before the table is
									// normalized.
									table.SetCell(c, r, "");
								}
							}
							table.Normalize();
						}
					}
					// The caret goes to the top-left of the cleared area if a table remains.
					if (table.IsTable && !table.IsEmpty && table.ColumnCount > 0)
					{
						table.PlaceCaret(minCol, minRow);
					}
				});
				return true;
			}
			return false;
		}
		public void ScrollCursorIntoView()
		{
			SKRect rect = measurer.GetCellRect(pageCursor.Position, out float height, out float offset, out _);
			// RowCount is used as padding: with height 20 and margin 5, the top ends up 25 above
			// the padded bottom.
			float margin = RowCount;
			rect.Bottom += offset + ScrollPosition + margin;
			rect.Top = rect.Bottom - height - margin;
			View.ScrollIntoView(rect);
		}
		public void ScrollCursorLineIntoView(float lineHeight)
		{
			SKRect rect = measurer.GetCellRect(pageCursor.Position, out float height, out float offset, out _);
			float margin = RowCount;
			rect.Bottom += offset + ScrollPosition + margin;
			rect.Top = rect.Bottom - height - margin;
			SKRect line = rect;
			// A band lineHeight tall is centred on the caret rect; lineHeight 30 at centre 100
			// gives 85..115.
			float center = (line.Top + line.Bottom) / 2f;
			float half = lineHeight * 0.5f;
			line.Top = center - half;
			line.Bottom = center + half;
			View.ScrollIntoView(line);
			InvalidateRow(pageCursor.Position.Row);
		}
		public void SetCursor(CellAddress address)
		{
			// Position, Anchor and Focus all collapse to the one address, leaving no selection.
			pageCursor.Position = pageCursor.Anchor = pageCursor.Focus = address;
		}
		private void ApplySelection(CellRange range)
		{
			pageCursor.Apply(range);
		}
		public void Select(CellRange range, bool keepAnchor)
		{
			ResetCaretBlink();
			pageCursor.Apply(range);
			// keepAnchor is passed negated to UpdateCaret.
			UpdateCaret(!keepAnchor, true);
		}
		public bool IsReadOnly => Organizer.IsReadOnly;
		public object Tag { get; private set; }
	}
}
