/*
 * Deletes one step backward or forward from the caret or selection in this sheet. The entry method
 * picks a span, blocks deletions that would cut through table cell separators or table boundaries,
 * and then either edits table cells, hands a structured range to another component, or deletes
 * plain text. After a change it recomputes the caret rectangle and forwards it; if nothing
 * changed, it restores the selection snapshot taken beforehand. Helper methods convert positions
 * to cell coordinates, place caret rectangles, and collapse or restore the selection.
 */
using Ixlerio._x__xx__xx__x_x___xx_x_x;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____;

public partial class _xxxx__x_____xxx__xxx_xx :
	IIxlerioSheet, System.IDisposable
{
	public void __xxxxxx_xx_xx__x_x_xx__(
		bool backward,
		bool prepareLine,
		bool forceStructured = false)
	{
		____x____xx___xxx_xx_x_();
		// Going backward, the step starts from the selection Start; going forward, it starts from
		// End.
		____xxx_xx__x_x__xxx____ end = backward ? ___xx_xxx_xx_x_xx_x_x__x.Start : ___xx_xxx_xx_x_xx_x_x__x.End;
		var row = end.Line;
		____xxx_xx__x_x__xxx____ begin, other;
		bool sameRow, isStructured, changed;
		_x_x_xxx_xx_____xxx_x_x_ diff;
		SelectionStateSnapshot previous;
		// The guards below run only while this selection flag is false. Each early return drops
		// the keystroke and leaves the text untouched.
		if (!___xx_xxx_xx_x_xx_x_x__x.___xxx_x_x_xx_x__xx___)
		{
			var text = ___x_xxx___xxx_x_x___x__.GetLineText(row);
			if (___x_xxx___xxx_x_x___x__.IsTableLine(row))
			{
				MarkdownLineParser.____x__xx__xxxx_xx_xx(text, out var start, out var end2);
				// num7 is the distance from end2 to the end of the line. A caret at that column
				// counts as the row's trailing edge.
				int num7 = text.Length - end2;
				if (end.Column == 0)
				{
					// At column 0 going backward, the step is blocked if the line above is a table
					// line or is non-empty.
					if (backward
						&& row > 0
						&& (___x_xxx___xxx_x_x___x__.IsTableLine(row - 1)
						|| ___x_xxx___xxx_x_x___x__.GetLineText(row - 1).Length > 0))
					{
						return;
					}
				}
				else if (end.Column == num7
					&& !backward
					&& row < ___x_xxx___xxx_x_x___x__.LineCount - 1)
				{
					if (___x_xxx___xxx_x_x___x__.IsTableLine(row + 1)
						|| ___x_xxx___xxx_x_x___x__.GetLineText(row + 1).Length > 0)
					{
						return;
					}

				}
				// The step is blocked if the character it would remove is captured by group 1 of a
				// separator match. Backward checks column-1 and forward checks column, so a caret
				// just after or just before a separator stays put.
				foreach (System.Text.RegularExpressions.Match item in _x__xx__xx__x_x___xx_x_x.MarkdownLineParser.TableSeparatorRegex.Matches(text))
				{
					if (backward)
					{
						if (item.Groups[1].Index == end.Column - 1)
						{
							return;
						}
					}
					else if (item.Groups[1].Index == end.Column)
					{
						return;
					}
				}
			}
			else
			{
				// On a non-table line, the step is blocked if it would merge this line into an
				// adjacent table line, that is, forward at the end of text or backward at column
				// 0. Empty lines are exempt.
				if (___x_xxx___xxx_x_x___x__.IsTableLine(row + 1)
					&& !backward
					&& end.Column == text.Length
					&& text.Length > 0)
				{
					return;
				}

				if (___x_xxx___xxx_x_x___x__.IsTableLine(row - 1)
					&& backward
					&& end.Column == 0
					&& text.Length > 0)
				{
					return;
				}

			}

		}
		if (!___xx_xxx_xx_x_xx_x_x__x.___xxx_x_x_xx_x__xx___ && prepareLine)
		{
			if (backward)
			{
				_xxxx_xxxxxx_x__xxx_x__x(_xx_x_________xx__x_._xx_______xx___x_xxxx_x, true, true);
			}
			else
			{
				// The word-start state is captured before the first preparation call. The extra
				// call runs only when that call turns a non-word-start into a word-start at End.
				bool flag2 = ___x_xxx___xxx_x_x___x__.IsAtWordStart(__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx.Start);
				_xxxx_xxxxxx_x__xxx_x__x(_xx_x_________xx__x_.____x_x_x_xxxxxxxx_xx, true, true);
				if (!flag2 && ___x_xxx___xxx_x_x___x__.IsAtWordStart(__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx.End))
				{
					_xxxx_xxxxxx_x__xxx_x__x(_xx_x_________xx__x_.____x__xx_x__xxxxx__x__, true, true);
				}
			}
		}
		begin = ____xxx_xx__x_x__xxx____.None;
		other = ____xxx_xx__x_x__xxx____.None;
		var col = ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x.Line;
		// Because && binds tighter than ||, this is true in two cases: backward at column 0 below
		// a contents line, or forward at the line's end column above a contents line.
		sameRow = (___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x.Column == 0
			&& col > 0
			&& ___x_xxx___xxx_x_x___x__.IsContentsLine(col - 1)
			&& backward) || ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x.Column
			== ___x_xxx___xxx_x_x___x__.______x_x_x_xxxxxx_xxx_(col).Column
			&& col < ___x_xxx___xxx_x_x___x__.LineCount - 1
			&& ___x_xxx___xxx_x_x___x__.IsContentsLine(col + 1)
			&& !backward;
		// Because | binds tighter than &&, this reads (flag | forceStructured) && check && !range
		// test && !sameRow.
		isStructured =
			__xx_xx___xx_x__xx__x_x_.__xx_____xxxx_x_xxx___x_ | forceStructured && ___x_xxx___xxx_x_x___x__._x_xxxxxx__xxx_xxx__x_x_(___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x) &&
			!___x_xxx___xxx_x_x___x__._xxx____xx_xxx__xxx_xxx_(
				___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x,
				___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx, out diff)
			&& !sameRow;
		if (___xx_xxx_xx_x_xx_x_x__x.___xxx_x_x_xx_x__xx___)
		{
			begin = ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x;
			other = ___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx;
			// When the selection maps onto table cells, the table edit replaces the text deletion
			// and the method ends.
			if (_____x_xx_xx_xxx_xxxx_xx(begin, other))
			{
				return;
			}

			// A multi-line selection is widened to whole table lines, from column 0 to the
			// end-of-line position, so partial rows are not left behind.
			if (begin.Line != other.Line)
			{
				if (___x_xxx___xxx_x_x___x__.IsTableLine(begin.Line))
				{
					begin = new ____xxx_xx__x_x__xxx____(begin.Line, 0);
				}

				if (___x_xxx___xxx_x_x___x__.IsTableLine(other.Line))
				{
					other = ___x_xxx___xxx_x_x___x__.______x_x_x_xxxxxx_xxx_(other.Line);
				}

			}
		}
		else if (!isStructured)
		{
			if (backward)
			{
				// The caret moves one position back. When sameRow is set, begin becomes column 0
				// of the line before it; otherwise begin is snapped.
				begin = ____xxx_xx__x_x__xxx____.__xxxxx____xxx__x____(end, -1);
				if (sameRow)
					begin = new ____xxx_xx__x_x__xxx____(begin.Line - 1, 0);
				else
					begin = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(begin, PositionSnapMode.____x______x___x_____xx, __xx____x__x__xx_xxxx__, true, false, false);

				other = end;
			}
			else
			{
				other = ____xxx_xx__x_x__xxx____.__xxxxx____xxx__x____(end, 1);
				if (sameRow)
					other = ___x_xxx___xxx_x_x___x__.______x_x_x_xxxxxx_xxx_(other.Line + 1);
				else
					other = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(other, PositionSnapMode.__xxx_x_x_x_xx__xx__xx_, __xx____x__x__xx_xxxx__, true, false, false);

				begin = end;
			}
		}
		// This snapshot is taken before any change, so it can be restored below when nothing was
		// deleted.
		previous = __x__xxx_________x__x_xx;
		if (isStructured)
		{
			SelectionStateSnapshot range;
			// begin is still None only when the selection flag was false. The structured branch
			// then falls back to that component's own snapshot.
			if (begin != ____xxx_xx__x_x__xxx____.None)
			{
				var selection = new __xx___xx_xx_x_____x_xx();
				selection.Start = selection.End = begin;
				selection.Caret = other;
				range = new SelectionStateSnapshot(selection);
			}
			else
			{
				range = __xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx;
			}

			__xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx._x_xxx______________x_x(range, backward, sameRow);
			changed = true;
		}
		else
		{
			// The selection collapses to begin first, so the caret lands where the removed span
			// started.
			___xx_xxx_xx_x_xx_x_x__x.Start = ___xx_xxx_xx_x_xx_x_x__x.End = ___xx_xxx_xx_x_xx_x_x__x.Caret = begin;
			___x_xxx___xxx_x_x___x__.DeleteText(begin, other, previous, out changed, sameRow);
		}
		// If nothing was deleted, the earlier selection is restored without the rebuild and caret
		// update.
		if (!changed)
		{
			_____xx__xxxxxx__x_xx_x_(previous, false);
			return;
		}

		if (MarkdownParserSettings.___xxx___x_xxx____x_xx_)
		{
			_____xxxx_x____xxx_x__(__x__xxx_________x__x_xx, false, false);
		}

		__x_x_x___x__xxx___xxxx_();

	}


	internal void __xxxxxx__x__xxx__xx_x_x(____xxx_xx__x_x__xxx____ first, ____xxx_xx__x_x__xxx____ last, out int firstColumn, out int firstRow, out int lastColumn, out int lastRow)
	{
		// The out values come back in the same order as the call: first column, first row, last
		// column, last row.
		__x_xx_xx_x____x_xx____x.__xxx____xx_x_x___x_x_x_(first, last, out firstColumn, out firstRow, out lastColumn, out lastRow);
	}


	private bool _____x_xx_xx_xxx_xxxx_xx(____xxx_xx__x_x__xxx____ first, ____xxx_xx__x_x__xxx____ last)
	{
		int minCol;
		int maxCol;
		int minRow;
		int maxRow;
		// Returns false when the positions do not map into table cells, and the caller then falls
		// back to a text deletion.
		if (__x_xx_xx_x____x_xx____x.__xxx____xx_x_x___x_x_x_(first, last, out minCol, out minRow, out maxCol, out maxRow))
		{
			// Both columns are shifted down by one before they are used as table column indices.
			minCol--;
			maxCol--;
			______x_x_x_xxxxx__xxxxx._xxxxx_x_xx___xx____x_(__xx_xx___xx_x__xx__x_x_, __xx__x_xxxxx__x__xx__, first.Line, delegate (
				______x_x_x_xxxxx__xxxxx table)
			{
				// If the columns span the whole width, the rows are removed. The call repeats with
				// minRow once per row; for example, rows 2..4 give three calls with 2.
				if (minCol == 0 && maxCol == table._xx__x_x_xx__xxx___x__xx - 1)
				{
					for (int j = minRow; j <= maxRow; j++)
					{
						table._xx__xx_xx_x__x__xxx__x(minRow);
					}
				}
				else if ((minRow == 0 || minRow == 1 && table.__xxxxx_x_xxx_x_x_x__x__) && maxRow == table.___x____xxx__xx__xxxx_x_ - 1)
				{
					for (int k = minCol; k <= maxCol; k++)
					{
						table.__x__x____xx_____x__x(minCol);
					}
				}
				else
				{
					bool flag = false;
					if (minRow == maxRow && minCol == 0)
					{
						int length = MarkdownLineParser.SplitCells(___x_xxx___xxx_x_x___x__.GetLineText(first.Line), false).Length;
						// For a single row starting at column 0, the row is also removed when
						// maxCol equals the cell count minus 3. For example, 5 split cells gives
						// maxCol 2.
						if (maxCol == length - 3)
						{
							flag = true;
							table._xx__xx_xx_x__x__xxx__x(minRow);
						}
					}
					if (!flag)
					{
						// Otherwise every cell in the rectangle is set to an empty string, and
						// then the follow-up call runs once.
						for (int l = minCol; l <= maxCol; l++)
						{
							for (int m = minRow; m <= maxRow; m++)
							{
								table._x_x_xx___x___xx______x(l, m, "");
							}
						}
						table._xx_____x___x_x_____x_x_();
					}
				}
				if (table._x_x_x_xxx__xx__xx___ && !table._xxxxx__xxx_xx_xx_x__xx_ && table._xx__x_x_xx__xxx___x__xx > 0)
				{
					table.__x____xx___xx__xx_xx_x(minCol, minRow);
				}
			});
			return true;
		}
		return false;
	}


	public void __x_x_x___x__xxx___xxxx_()
	{
		SkiaSharp.SKRect rect = __x_xx_xx_x____x_xx____x.___xx_xxx_x_xxx_x_xxxxx_(___xx_xxx_xx_x_xx_x_x__x.Start, out float height, out float descent, out ____x_x_xxx__xx_xxxx_x_ _);
		float num = _x_x_xxx__xxxx____xx__x_;
		// The rectangle is grown downward by descent plus two offsets, and its height becomes
		// height + num. For example, bottom 100, descent 4, offsets 2 and 3, height 20 gives
		// bottom 109 and top 86.
		rect.Bottom += descent + _xxxx_x_xxxx_xxx___xxx_x + num;
		rect.Top = rect.Bottom - height - num;
		__x_xxx_x_x____xx___x__._x__x__x_x__x_____x_x__x(rect);
	}


	public void _xx_x__x__xxxxxx_______(float size)
	{
		SkiaSharp.SKRect rect = __x_xx_xx_x____x_xx____x.___xx_xxx_x_xxx_x_xxxxx_(___xx_xxx_xx_x_xx_x_x__x.Start, out float height, out float descent, out ____x_x_xxx__xx_xxxx_x_ _);
		float num = _x_x_xxx__xxxx____xx__x_;
		rect.Bottom += descent + _xxxx_x_xxxx_xxx___xxx_x + num;
		rect.Top = rect.Bottom - height - num;
		SkiaSharp.SKRect sKRect = rect;
		// A band of the requested size is centred on the caret rectangle. For example, top 86,
		// bottom 109 and size 10 give 92.5..102.5.
		float num2 = (sKRect.Top + sKRect.Bottom) / 2f;
		float num3 = size * 0.5f;
		sKRect.Top = num2 - num3;
		sKRect.Bottom = num2 + num3;
		__x_xxx_x_x____xx___x__._x__x__x_x__x_____x_x__x(sKRect);
		___x_xxxxx___x___x______(___xx_xxx_xx_x_xx_x_x__x.Start.Line);
	}


	public void __x_xx_xxx___x__x_xxx_x(____xxx_xx__x_x__xxx____ position)
	{
		__xx___xx_xx_x_____x_xx selection = ___xx_xxx_xx_x_xx_x_x__x;
		____xxx_xx__x_x__xxx____ begin;
		// The given position is assigned to End and Caret, and then to the local selection's
		// Start.
		___xx_xxx_xx_x_xx_x_x__x.End = begin = ___xx_xxx_xx_x_xx_x_x__x.Caret = position;
		selection.Start = begin;
	}


	private void __xx____xxx_x_xxxxxxx_xx(SelectionStateSnapshot range)
	{
		___xx_xxx_xx_x_xx_x_x__x._x_xxx_x____xx__x__xx_xx(range);
	}


	public void _____xx__xxxxxx__x_xx_x_(SelectionStateSnapshot range, bool silent)
	{
		_x_xx_x_xxxx_xxx__x___x_();
		___xx_xxx_xx_x_xx_x_x__x._x_xxx_x____xx__x__xx_xx(range);
		// silent=false makes the first argument true.
		_x__x_x_x_____x___x___x(!silent, true);
	}


	public bool ___xxx_xx__x__xxx__x____ => __xx_xx___xx_x__xx__x_x_._xx______xxx___x_xxx_x_;


	public object __xx_x_x_xxx_x__x_xx__xx { get; private set; }
}
