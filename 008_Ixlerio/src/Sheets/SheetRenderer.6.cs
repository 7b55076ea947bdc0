/*
 * Implements selection, link and reference highlighting, edge scrolling, fades and hit-testing for
 * a sheet renderer. For word selection, FindWordRange steps one position each way from the caret
 * and snaps the results through Organizer to find the words on either side, then chooses which
 * span to select; ApplySelection applies that span. SyncSelection runs after a refresh and tracks
 * two things: the link under an empty selection (in highlightedCell) and the reference match under
 * the caret (in activeCell). It invalidates only what changed, then calls ApplyPendingFocus to
 * reformat a pending line once the caret has left it. ScrollToRow records a row and a time that
 * OnCellFocused later compares against.
 */
using System;
using System.Text.RegularExpressions;
using SkiaSharp;
using Ixlerio.Caching;

namespace Ixlerio.Sheets
{
	public partial class SheetRenderer : IIxlerioSheet, IDisposable
	{
		/// <summary>
		/// Leaves wordRange null when the range already has a selection, when wholeWordsOnly is set
		/// and the caret sits between two separators or two '|' characters, or when no word touches
		/// either side of the caret.
		/// </summary>
		private void FindWordRange(CellRange range, bool wholeWordsOnly, bool silent, out CellRange wordRange)
		{
			wordRange = null;
			if (range.HasSelection)
			{
				// A non-empty selection is only logged; no word range is produced for it.
				ILogger.Error(WelreLio.Diagnostics.Logging.LogText.Format(this.DecodeText("\u0017)\u0010\u000E\u001F\tôîàò¼×Å\u0091ËÚª¨·¯Â\u0088\u0094\u009D\u009Fehzo\u0002]UOJe;;3\r\rO\u0017]÷îþüÃÓÇÚÒã«½ªº\u0087\u0089\u008DÛfrxkkU\u0003\u0014r%'?%7\u000B\u000B]", "}|\u0088Ó{-\u0018¨üô"), Array.Empty<object>()), 3658);
				return;
			}
			CellAddress caret = range.Start;
			string line = CellText.GetLine(caret.Row);
			if (wholeWordsOnly)
			{
				// Column 0 and end of line count as separators, so line is never indexed out of
				// range here.
				bool separatorBefore = caret.Column == 0 || WelreLio.BubbleSide.CharacterPairs.IsSeparator(line[caret.Column - 1]);
				bool separatorAfter = caret.Column == line.Length || WelreLio.BubbleSide.CharacterPairs.IsSeparator(line[caret.Column]);
				if (separatorBefore && separatorAfter)
				{
					return;
				}
				bool pipeBefore = caret.Column > 0 && line[caret.Column - 1] == '|';
				bool pipeAfter = caret.Column < line.Length && line[caret.Column] == '|';
				if (pipeBefore && pipeAfter)
				{
					return;
				}
			}
			// At column 0 there is nothing to step back over, so previous starts at the caret
			// itself.
			CellAddress previous = (caret.Column == 0) ? caret : this.StepAddress(caret, -1, true);
			CellAddress next = this.StepAddress(caret, 1, true);
			previous = this.Organizer.SnapAddress(previous, Alignment.Start, this.IsActive, false, false, false);
			next = this.Organizer.SnapAddress(next, Alignment.End, this.IsActive, false, false, false);
			// previousEnd is the end of the word that starts at previous, and nextStart is the
			// start of the word that ends at next. A caret equal to one of these sits exactly on a
			// word edge.
			CellAddress previousEnd = this.StepAddress(previous, 1, true);
			previousEnd = this.Organizer.SnapAddress(previousEnd, Alignment.End, this.IsActive, false, false, false);
			CellAddress nextStart = this.StepAddress(next, -1, true);
			nextStart = this.Organizer.SnapAddress(nextStart, Alignment.Start, this.IsActive, false, false, false);
			SelectionRange selection = new SelectionRange();
			bool noWord = false;
			// The caret is both the end of the left word and the start of the right one. Snapping
			// a single offset left and right shows whether each neighbour is a word position; if
			// both snaps move, there is nothing to select.
			if (caret == nextStart && caret == previousEnd)
			{
				bool leftDiffers = this.Organizer.SnapAddress(CellAddress.Offset(caret, -1), Alignment.Nearest, this.IsActive, false, false, false) != CellAddress.Offset(caret, -1);
				bool rightDiffers = this.Organizer.SnapAddress(CellAddress.Offset(caret, 1), Alignment.Nearest, this.IsActive, false, false, false) != CellAddress.Offset(caret, 1);
				if (leftDiffers && rightDiffers)
				{
					noWord = true;
				}
				else if (leftDiffers)
				{
					selection.Start = caret;
					selection.End = next;
					selection.Caret = caret;
				}
				else if (rightDiffers)
				{
					selection.Start = previous;
					selection.End = caret;
					selection.Caret = previous;
				}
				else if (caret.Column > 0 && WelreLio.BubbleSide.CharacterPairs.IsWordCharacter(line[caret.Column - 1]))
				{
					selection.Start = previous;
					selection.End = caret;
					selection.Caret = previous;
				}
				else
				{
					selection.Start = caret;
					selection.End = next;
					selection.Caret = caret;
				}
			}
			else if (caret == previousEnd)
			{
				selection.Start = previous;
				selection.End = caret;
				selection.Caret = previous;
			}
			else if (caret == nextStart)
			{
				selection.Start = caret;
				selection.End = next;
				selection.Caret = caret;
			}
			else
			{
				// The caret is strictly inside one word, so the selection covers it from previous
				// to next.
				selection.Start = previous;
				selection.End = next;
				selection.Caret = previous;
			}
			if (!noWord)
			{
				wordRange = new CellRange(selection);
			}
		}

		/// <summary>
		/// Finds the word around the current Geometry and selects it, passing !silent to
		/// SetSelection. It marks renderStyle dirty only when a word was found.
		/// </summary>
		public void ApplySelection(bool wholeWordsOnly, bool silent)
		{
			CellRange wordRange;
			this.FindWordRange(this.Geometry, wholeWordsOnly, silent, out wordRange);
			if (wordRange != null)
			{
				this.SetSelection(wordRange, !silent);
				this.renderStyle.IsDirty = true;
			}
		}

		/// <summary>
		/// Moves the caret during a drag toward the pointer hit, extended by one character or one
		/// word away from the anchor, depending on granularity.
		/// </summary>
		private void ComputeSelection(float x, float y, RenderState granularity)
		{
			CellAddress hit = this.measurer.HitTest(x, y, false);
			CellAddress anchor = this.pageCursor.Anchor;
			// A collapsed cursor (anchor equal to caret) is compared against AnchorEnd instead.
			if (this.pageCursor.Anchor == this.pageCursor.Caret)
			{
				anchor = this.pageCursor.AnchorEnd;
			}
			CellAddress target;
			// With Alt held, the raw hit position is used with no extension.
			if (KeyState.IsAltDown)
			{
				target = hit;
			}
			else
			{
				switch (granularity)
				{
				case RenderState.Character:
					// A hit before the anchor steps back one position; any other hit steps forward
					// one.
					target = this.StepAddress(hit, (hit < anchor) ? -1 : 1, true);
					break;
				case RenderState.Word:
					target = this.StepWord(hit, (hit < anchor) ? -1 : 1);
					break;
				default:
					target = hit;
					break;
				}
			}
			// A caret past End snaps with End alignment and one before Start snaps with Start
			// alignment; anything in between snaps to Nearest.
			Alignment alignment = (this.pageCursor.Caret > this.pageCursor.End) ? Alignment.End : ((this.pageCursor.Caret < this.pageCursor.Start) ? Alignment.Start : Alignment.Nearest);
			this.pageCursor.Caret = this.Organizer.SnapAddress(target, alignment, this.IsActive, false, false, false);
		}

		/// <summary>
		/// Always invalidates the previous cellBounds first, so passing a row outside the text just
		/// clears the old tooltip. DrawTooltip is called with a null canvas to get the bounds to
		/// invalidate.
		/// </summary>
		private void UpdateHighlight(CellAddress cell)
		{
			if (this.cellBounds != SKRect.Empty)
			{
				this.Invalidate(this.cellBounds);
			}
			if (cell.Row < 0 || cell.Row >= CellText.LineCount)
			{
				return;
			}
			string link;
			CellAddress linkStart;
			CellAddress linkEnd;
			string text;
			bool pinned;
			this.GetCellContent(cell, out text, out link, out linkStart, out linkEnd, out pinned);
			if (!string.IsNullOrEmpty(link))
			{
				SKRect bounds = this.DrawTooltip(null, link, linkStart, linkEnd);
				this.Invalidate(bounds);
			}
		}

		/// <summary>
		/// Same pattern as UpdateHighlight, but for the label area in headerBounds.
		/// </summary>
		private void RedrawCell(CellAddress cell)
		{
			if (this.headerBounds != SKRect.Empty)
			{
				this.Invalidate(this.headerBounds);
			}
			if (cell.Row < 0 || cell.Row >= CellText.LineCount)
			{
				return;
			}
			string label = this.GetLabel(cell);
			if (label != null)
			{
				SKRect bounds = this.DrawLabel(null, label, cell);
				this.Invalidate(bounds);
			}
		}

		private void SyncSelection()
		{
			// lastRefreshUtc is separate from lastRefreshTime, which SecondsSinceScroll reads.
			this.lastRefreshUtc = DateTime.UtcNow;
			this.isRefreshing = false;
			if (this.sheetData != null)
			{
				CellAddress highlight = CellAddress.None;
				if (!this.Geometry.HasSelection)
				{
					string link;
					CellAddress linkStart, linkEnd;
					bool pinned;
					string text;
					this.GetCellContent(this.Geometry.Start, out text, out link, out linkStart, out linkEnd, out pinned);
					if (!string.IsNullOrEmpty(link))
					{
						// With no selection, Start equals End, so this highlights when the caret
						// is not on either edge of the link, or whenever the link is pinned.
						if (!(this.Geometry.Start == linkStart || this.Geometry.End == linkEnd) || pinned)
						{
							highlight = this.Geometry.Start;
						}
					}
				}
				if (highlight != this.highlightedCell)
				{
					this.UpdateHighlight(highlight);
					this.highlightedCell = highlight;
				}
				int row = this.Geometry.Caret.Row;
				string line = CellText.GetLine(row);
				if (line != null)
				{
					CellAddress referenceStart = CellAddress.None;
					// Takes the first match whose group 2 span contains the caret, with both ends
					// inclusive. For example, group 2 at index 4 with length 3 covers caret
					// columns 4 through 7.
					foreach (Match match in FormulaText.ReferencePattern.Matches(line))
					{
						CellAddress start = new CellAddress(row, match.Groups[2].Index);
						CellAddress end = new CellAddress(row, match.Groups[2].Index + match.Groups[2].Length);
						if (start <= this.Geometry.Caret && end >= this.Geometry.Caret)
						{
							referenceStart = start;
							break;
						}
					}
					// Only when the reference under the caret changes are the new and old rows
					// invalidated and the label redrawn.
					if (referenceStart != this.activeCell)
					{
						if (referenceStart != CellAddress.None)
						{
							this.sheetData.InvalidateRow(referenceStart.Row);
						}
						if (this.activeCell != CellAddress.None)
						{
							line = CellText.GetLine(this.activeCell.Row);
							if (line != null)
							{
								this.sheetData.InvalidateRow(this.activeCell.Row);
							}
						}
						this.RedrawCell(referenceStart);
						this.activeCell = referenceStart;
					}
				}
			}
			this.ApplyPendingFocus(false, RefreshMode.Normal);
		}

		/// <summary>
		/// SelectedLine of -1 means no line is pending. Without force, the line is formatted only
		/// after the caret has moved to another row. SelectedLine is reset before formatting, so
		/// each pending line is handled once.
		/// </summary>
		public void ApplyPendingFocus(bool force, RefreshMode mode)
		{
			if (!CellText.AutoFormatEnabled || this.SelectedLine == -1 || mode != RefreshMode.Normal)
			{
				return;
			}
			if (!(force || this.SelectedLine != this.Geometry.Start.Row))
			{
				return;
			}
			int row = this.SelectedLine;
			this.SelectedLine = -1;
			bool isEmpty = CellText.GetLength(row) == 0;
			bool isCode = CellText.IsCode(row);
			bool isQuoted = CellText.IsQuoted(row, false);
			bool isList = CellText.IsListStyle(CellText.GetStyle(row), true, false);
			bool isStyled = !CellText.IsPlainStyle(CellText.GetStyle(row));
			// Only non-empty plain lines are rebuilt; code, quoted, list and styled lines are left
			// as they are.
			if (!isEmpty && !isCode && !isStyled && !isQuoted && !isList)
			{
				SelectionRange selection = new SelectionRange();
				CellAddress lineStart = new CellAddress(row, 0);
				selection.Caret = lineStart;
				selection.End = lineStart;
				selection.Start = lineStart;
				CellRange range = new CellRange(selection);
				string formatted = this.Organizer.Formatter.BuildLineText(range);
				bool changed;
				if (CellText.GetLine(row) != formatted)
				{
					this.UpdateLineText(formatted, CellText.GetStyle(row), CellText.GetIndent(row), out changed, false, true);
				}
				// The alternate text is compared against the line as already updated by the first
				// pass.
				if (this.Organizer.UseAlternateFormat)
				{
					formatted = this.Organizer.Formatter.BuildAlternateLineText(range);
					if (CellText.GetLine(row) != formatted)
					{
						this.UpdateLineText(formatted, CellText.GetStyle(row), CellText.GetIndent(row), out changed, false, true);
					}
				}
			}
		}

		public float ContentHeight
		{
			get
			{
				if (this.sheetData == null)
				{
					return 0f;
				}
				// Never below 1 once data exists; zero row height with no header or footer rows
				// still gives 1.
				return Math.Max(1f, this.sheetData.RowsHeight + (float)this.HeaderRowCount + (float)this.FooterRowCount);
			}
		}

		public DateTime Timestamp
		{
			get
			{
				return this.sheetData.LastModified;
			}
			set
			{
				this.sheetData.LastModified = value;
			}
		}

		private void OnFrameTick(object sender, EventArgs e)
		{
			// Runs only while drag-selecting, and at most once per 20 ms; a timer that is not
			// running lets the first tick through.
			if (!this.isDragSelecting || (this.frameTimer.IsRunning && this.frameTimer.ElapsedMilliseconds < 20L))
			{
				return;
			}
			this.frameTimer.Restart();
			// The visible rect is divided by ScaleFactor so it is in the same units as
			// scrollOffset plus ScrollPosition.
			SKRect visible = WelreLio.BubbleSide.RectExtensions.Scale(this.View.GetVisibleRect(), 1f / this.Organizer.ScaleFactor);
			// When the pointer is above the view, a rect 1 unit high at a top moved up by
			// ScrollStep is passed to ScrollTo; the same is done downward for the bottom.
			if (this.scrollOffset + this.ScrollPosition < visible.Top)
			{
				visible.Top = visible.Top - Dimensions.ScrollStep;
				visible.Bottom = visible.Top + 1f;
				this.View.ScrollTo(visible);
				return;
			}
			if (this.scrollOffset + this.ScrollPosition > visible.Bottom)
			{
				visible.Bottom = visible.Bottom + Dimensions.ScrollStep;
				visible.Top = visible.Bottom - 1f;
				this.View.ScrollTo(visible);
			}
		}

		private double SecondsSinceScroll
		{
			get
			{
				return (DateTime.UtcNow - this.lastRefreshTime).TotalSeconds;
			}
		}

		/// <summary>
		/// Offsets the visible rect by the gap between the row's top and the view's top. It records
		/// the row and time that OnCellFocused checks.
		/// </summary>
		public void ScrollToRow(int row)
		{
			SKRect visible = this.View.GetVisibleRect();
			CellAddress rowStart = new CellAddress(row, 0);
			Cell cell;
			SKRect rowRect = this.measurer.GetCellRect(rowStart, out cell);
			float delta = rowRect.Top - visible.Top;
			visible.Offset(0f, delta);
			this.View.ScrollTo(visible);
			this.scrollTargetRow = row;
			this.lastRefreshTime = DateTime.UtcNow;
		}

		internal void OnCellFocused(CellAddress cell)
		{
			// The overlay is shifted only within one second of ScrollToRow, when the target row
			// lies below the focused cell and that cell's row is the one set by SetFocus.
			if (this.SecondsSinceScroll < 1.0 && this.scrollTargetRow != -1 && this.scrollTargetRow > cell.Row && this.RowIndex == cell.Row)
			{
				this.ShiftOverlay(this.focusOffset);
			}
		}

		internal void SetFocus(int row, float offset)
		{
			this.RowIndex = row;
			this.focusOffset = offset;
		}

		public void AnimateScrollTo(int delay)
		{
			// A zero delay fades out at once with false. Otherwise isAnimating stays true, keeping
			// IsFullyShown false, until the dispatched fade runs.
			if (delay == 0)
			{
				this.AnimateOpacity(0f, false);
				return;
			}
			this.isAnimating = true;
			this.uiDispatcher.DoInUIThread(delay, delegate
			{
				this.AnimateOpacity(0f, true);
				this.isAnimating = false;
			});
		}

		public void FadeInAt(int delay)
		{
			// isFading keeps IsVisible true while the fade-in is still waiting to run.
			this.isFading = true;
			this.uiDispatcher.DoInUIThread(delay, delegate
			{
				this.AnimateOpacity(1f, true);
				this.isFading = false;
			});
		}

		public bool IsFullyShown
		{
			get
			{
				return this.revealLevel == 1f && this.opacity == 1f && !this.isAnimating;
			}
		}

		public bool IsVisible
		{
			get
			{
				return this.opacity == 1f || this.isFading;
			}
		}

		public int MeasureRow(int row)
		{
			return this.sheetData.GetRowHeight(row);
		}

		public int MaxLines
		{
			get
			{
				// Truncated product; for example, Zoom 1.5 and LineHeight 20 give 30.
				return (int)(this.Zoom * Dimensions.LineHeight);
			}
		}

		private void Invalidate(SKRect rect)
		{
			this.Organizer.InvalidateRegion(this, rect);
		}

		/// <summary>
		/// Returns the character boundary nearest to x by comparing the distances to the two prefix
		/// widths around x; trailing is true when the later boundary is chosen.
		/// </summary>
		public int HitTestRow(SheetEntry entry, Cell cell, float x, out bool trailing)
		{
			float previousWidth = 0f;
			// Direction is decided only by the first character of the text.
			if (!string.IsNullOrEmpty(entry.Text) && WelreLio.BubbleSide.CharacterPairs.IsRightToLeft(entry.Text[0]))
			{
				float totalWidth = this.MeasureText(entry, cell, -1);
				for (int index = entry.Text.Length; index > 0; index--)
				{
					// For right-to-left text, width is measured from the right edge as the total
					// minus the width of the first index characters.
					float width = totalWidth - this.MeasureText(entry, cell, index);
					if (width > x)
					{
						float before = x - previousWidth;
						float after = width - x;
						if (before < after)
						{
							trailing = false;
							return Math.Min(index + 1, entry.Text.Length);
						}
						trailing = true;
						return index;
					}
					else
					{
						previousWidth = width;
					}
				}
				trailing = false;
				return 0;
			}
			// Example: prefix widths 5, 11 and 18 for three characters with x = 9 reach index 2,
			// where before is 4 and after is 2, so 2 is returned with trailing true. With x = 6,
			// before is 1, so 1 is returned with trailing false.
			for (int index = 1; index < entry.Text.Length + 1; index++)
			{
				float width = this.MeasureText(entry, cell, index);
				if (width > x)
				{
					float before = x - previousWidth;
					float after = width - x;
					if (before < after)
					{
						trailing = false;
						return index - 1;
					}
					trailing = true;
					return index;
				}
				else
				{
					previousWidth = width;
				}
			}
			trailing = false;
			return entry.Text.Length;
		}
	}
}
