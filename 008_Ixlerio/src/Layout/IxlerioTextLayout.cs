/*
 * Maps text positions to table cells and works out which block of cells a two-ended selection
 * covers. Every member reads through the ReaderFontContext given to the constructor: the text
 * cache for line kinds and line text, the organizer for visibility and snapping, and the
 * calculator for table layouts. The partial files that do hit testing, caret placement and
 * selection painting use these cell helpers, the shared logger and the string helper.
 */
using System;
using CalsaVia;
using WelreLio.Diagnostics.Logging;
using TableSyntax = Ixlerio.Markdown.MarkdownHelper;

namespace Ixlerio.Layout
{
	/// <summary>
	/// Provides layout logic for editing text: caret positions, hit testing and selection rectangles, including table cells.
	/// </summary>
	public partial class IxlerioTextLayout
	{
		/// <summary>
		/// Logger shared by every part of this partial class; its name is built by Unscramble when
		/// the type is initialized.
		/// </summary>
		private static readonly ILogger Log = LogManager.GetLogger(Unscramble("", "zµÙÔ\u0012¥\u0098.Y"));

		/// <summary>
		/// The only source of the cache, organizer and calculator; the three properties below read
		/// it again on each access.
		/// </summary>
		private ReaderFontContext _context;
		/// <summary>
		/// Last position that GetXYForCursorPos could not place, kept so the same position is not
		/// warned about twice in a row.
		/// </summary>
		private CursorTextPosition _zeroCursorPosition;

		public IxlerioTextLayout(ReaderFontContext context)
		{
			_context = context;
		}

		/// <summary>
		/// Because these read the context each time, _calculator can be null; hit testing, caret
		/// lookup and GetColumnWidth check for that.
		/// </summary>
		private IxlerioTextCache Cache => _context.TextCache;
		private IIxlerioOrganizer _organizer => _context.organizer;
		private TextFontCalculator _calculator => _context.calculator;

		public TableCellPosition? GetTableCell(CursorTextPosition pos)
		{
			if (!Cache.IsTableLine(pos.Line))
				return null;

			TableLayout table = _calculator.GetTableLayout(pos.Line);
			int row = pos.Line - table.StartLine;
			int[] boundaries = TableSyntax.GetCellBoundaries(Cache.GetLineText(pos.Line), false);

			return new TableCellPosition(_context.GetColumnIndex(boundaries, pos.Column), row, table.StartLine);
		}

		/// <summary>
		/// True only when both ends sit in table lines of the same table (same start line) and
		/// their cell records differ. The .Value calls cannot meet null because both lines were
		/// checked as table lines first.
		/// </summary>
		internal bool SpansTableCells(CursorTextPosition first, CursorTextPosition second)
		{
			if (Cache.IsTableLine(first.Line) && Cache.IsTableLine(second.Line))
			{
				TableCellPosition info = GetTableCell(first).Value;
				TableCellPosition value = GetTableCell(second).Value;
				return info.TableStartLine == value.TableStartLine && info != value;
			}
			return false;
		}

		/// <summary>
		/// Uses the same test as SpansTableCells; on success the four outputs come from the private
		/// overload, and on every false return they stay -1.
		/// </summary>
		internal bool GetSelectedCellRange(CursorTextPosition first, CursorTextPosition second, out int minColumn, out int minRow, out int maxColumn, out int maxRow)
		{
			minColumn = (minRow = (maxColumn = (maxRow = -1)));
			if (Cache.IsTableLine(first.Line) && Cache.IsTableLine(second.Line))
			{
				TableCellPosition info = GetTableCell(first).Value;
				TableCellPosition value = GetTableCell(second).Value;
				if (info.TableStartLine == value.TableStartLine && info != value)
				{
					GetSelectedCellRange(info, value, out minColumn, out minRow, out maxColumn, out maxRow);
					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Orders the two cells into an inclusive range, then clamps columns to 1..ColumnCount-2,
		/// so the first and last columns act as edge columns around the content ones. Example with
		/// ColumnCount 5: cells in columns 0 and 2 give columns 1..2.
		/// </summary>
		private void GetSelectedCellRange(TableCellPosition p1, TableCellPosition p2, out int minColumn, out int minRow, out int maxColumn, out int maxRow)
		{
			TableLayout table = _calculator.GetTableLayout(p1.TableStartLine);
			minColumn = Math.Min(p1.Column, p2.Column);
			maxColumn = Math.Max(p1.Column, p2.Column);
			minRow = Math.Min(p1.Row, p2.Row);
			maxRow = Math.Max(p1.Row, p2.Row);
			// A selection kept inside one edge column becomes whole rows of content columns. With
			// ColumnCount 5, rows 1 and 3 in column 0 give columns 1..3 and rows 1..2, since the
			// last row is dropped; in column 4 the first row is dropped instead, giving rows 2..3.
			if (minColumn == maxColumn)
			{
				if (minColumn == 0)
				{
					minColumn = 1;
					maxColumn = table.ColumnCount - 2;
					maxRow--;
				}
				else if (minColumn == table.ColumnCount - 1)
				{
					minColumn = 1;
					maxColumn = table.ColumnCount - 2;
					minRow++;
				}
			}
			minColumn = Math.Max(minColumn, 1);
			maxColumn = Math.Min(maxColumn, table.ColumnCount - 2);
		}

		/// <summary>
		/// Output has the same length as data: each character is XORed with (seed + i * 7) % 255,
		/// where seed is the sum of the key's first four characters cast to char. The key needs at
		/// least four characters.
		/// </summary>
		private static string Unscramble(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
