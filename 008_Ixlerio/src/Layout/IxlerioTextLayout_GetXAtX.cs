/*
 * Turns a point in the editor pane into a text position by narrowing it in stages. Y picks the
 * line, which is moved to a visible one if needed. X picks the table column, the remaining height
 * picks a run within that column's stack, and measured widths pick the segment and the character.
 * The out values tell callers which segment was hit, whether the click landed at the start of text
 * and whether it was right of the segment's left edge. Without a calculator, or on a line with no
 * run stacks, it falls back to the first position in the cache.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using CalsaVia;
using WelreLio.Diagnostics.Logging;

namespace Ixlerio.Layout
{
    public partial class IxlerioTextLayout
    {
        /// <summary>
        /// Given an X/Y offset, generate a hit test offset on the editor pane.
        /// </summary>
        public CursorTextPosition GetPositionAtXY(float x, float y, bool snapToVisible)
            => GetPositionAtXY(new SKPoint(x, y), snapToVisible, out _, out _, out _);

        /// <summary>
        /// Given an X/Y offset, generate a hit test offset on the editor pane.
        /// </summary>
        internal CursorTextPosition GetPositionAtXY(float x, float y, bool snapToVisible, out WordSegment containingSegment, out bool hittingBeginningOfText, out bool clickIsAfterVisibleText)
            => GetPositionAtXY(new SKPoint(x, y), snapToVisible, out containingSegment, out hittingBeginningOfText, out clickIsAfterVisibleText);

        /// <summary>
        /// Non-table lines always give column 0. For tables, column widths are added, starting from
        /// the left edge of the first run without indent, until the running edge passes x. Example:
        /// a start of 40 and widths 20, 100 give 60 then 160, so x = 70 returns column 1. Points
        /// past every edge get the last column.
        /// </summary>
        private int GetColumnAtX(float x, int lineIndex, List<RunStack<TextRoleRun>> stacks)
        {
            if (!Cache.IsTableLine(lineIndex))
            {
                return 0;
            }
            int columnCount = _context.GetColumnCount(lineIndex);
            // A non-positive column count is logged as an error and treated as column 0, so the
            // caller still has a stack to index.
            if (columnCount <= 0)
            {
                Log.Error(LogFormatter.Format(Unscramble("", "½³g\tFkqì@") + string.Format("{0}", columnCount) + Unscramble("`&:u0\n\u0004\u0014X", "¼Eâ[\u0014£;Í\u0010") + string.Format("{0}", lineIndex), Array.Empty<object>()), 530);
                return 0;
            }
            float right = GetRunLeft(stacks[0][0], false);
            for (int column = 0; column < columnCount; column++)
            {
                right += GetColumnWidth(lineIndex, column, false);
                if (right > x)
                {
                    return column;
                }
            }
            return columnCount - 1;
        }

        private int SnapToClosestLineIndex(int lineIndex)
        {
            if (!_organizer.IsLineHidden(lineIndex, false) && !Cache.IsLineCollapsed(lineIndex))
            {
                return lineIndex;
            }
            for (int line = lineIndex + 1; line < Cache.LineCount; line++)
            {
                if (!_organizer.IsLineHidden(line, false) && !Cache.IsLineCollapsed(line))
                {
                    return line;
                }
            }
            for (int line = lineIndex - 1; line >= 0; line--)
            {
                if (!_organizer.IsLineHidden(line, false) && !Cache.IsLineCollapsed(line))
                {
                    return line;
                }
            }
            throw new Exception(Unscramble("½hg2uIIKF\u001C\"84x7\u000F\t\u0010\u001Eì", "«\u0004áks"));
        }

        /// <summary>
        /// This is performed when someone clicks on a location in the editor pane and we need to determine what segment of text that click falls in.
        /// It narrows the click down to the line, the table cell, the run, then finally the exact character.
        /// </summary>
        /// <param name="clickOffset">Coordinates (relative to the editor pane).</param>
        /// <param name="snapToVisible">Whether the found position is snapped to the nearest visible position.</param>
        /// <param name="containingSegment">The segment the click falls in.</param>
        /// <param name="hittingBeginningOfText">Whether the click hit the start of the text.</param>
        /// <param name="clickIsAfterVisibleText">Whether the click is past the start of the hit segment.</param>
        private CursorTextPosition GetPositionAtXY(SKPoint clickOffset, bool snapToVisible, out WordSegment containingSegment, out bool hittingBeginningOfText, out bool clickIsAfterVisibleText)
        {
            // With no calculator there is no layout to test against, so the result is the cache's
            // first position with a null segment.
            if (_calculator == null)
            {
                containingSegment = null;
                hittingBeginningOfText = false;
                clickIsAfterVisibleText = false;
                return Cache.GetFirstPosition(Cache.FirstLine);
            }

            // Margins are removed because GetLineAtY works in content coordinates;
            // GetXYForCursorPos adds TopMargin back when going the other way.
            clickOffset.X -= _context.LeftMargin;
            clickOffset.Y -= _context.TopMargin;

            clickIsAfterVisibleText = false;

            int lineIndex = _calculator.GetLineAtY(clickOffset.Y, out float lineOffset, false);
            // From here on hitTestY is used as the click's distance below the top of the stack,
            // and one run height is used up per run.
            float hitTestY = -lineOffset;
            lineIndex = SnapToClosestLineIndex(lineIndex);
            List<RunStack<TextRoleRun>> stacks = _calculator.GetRunStacks(lineIndex, false);

            // A line with no run stacks has nothing to hit: it logs a warning and returns the
            // cache's first position.
            if (stacks.Count == 0)
            {
                Log.Warn(LogFormatter.Format(Unscramble("G{wE\u0007", "\u008ArIÄèoÊòì") + string.Format("{0}", lineIndex) + Unscramble("", "C\u0093Ê!"), Array.Empty<object>()), 587);
                containingSegment = null;
                hittingBeginningOfText = false;
                clickIsAfterVisibleText = false;
                return Cache.GetFirstPosition(Cache.FirstLine);
            }

            bool isTableLine = Cache.IsTableLine(lineIndex);
            int columnIndex = GetColumnAtX(clickOffset.X, lineIndex, stacks);
            // Clamped so a column index past the row's stacks still selects the last stack.
            if (columnIndex >= stacks.Count)
            {
                columnIndex = stacks.Count - 1;
            }

            RunStack<TextRoleRun> stack = stacks[columnIndex];
            // Runs in a stack are laid out vertically. Each run shallower than hitTestY is skipped
            // and its height subtracted: with heights 20 and 20, hitTestY 30 skips the first run
            // and lands 10 into the second.
            for (int i = 0; i < stack.Length; i++)
            {
                TextRoleRun run = stack[i];
                float runLeft = GetRunLeft(run, false);
                float x = GetRunLeft(run, true);
                float height = run.GetHeight(Cache);
                if (hitTestY > height)
                {
                    // Below the last run, non-table lines return the cache's last position with
                    // the final segment; table lines fall through and are hit-tested horizontally
                    // against that last run.
                    if (i < stack.Length - 1)
                    {
                        hitTestY -= height;
                        continue;
                    }
                    if (!isTableLine)
                    {
                        TextRoleRun lastRun;
                        // If this run does not end at the cache's last position, the reported
                        // segment is taken from the last run of the last stack instead.
                        if (Cache.GetLastPosition(Cache.LastLine) != run.End)
                        {
                            RunStack<TextRoleRun> lastStack = stacks[stacks.Count - 1];
                            lastRun = lastStack[lastStack.Length - 1];
                        }
                        else
                        {
                            lastRun = run;
                        }

                        containingSegment = lastRun.GetSegments().Last();
                        hittingBeginningOfText = false;
                        return Cache.GetLastPosition(Cache.LastLine);
                    }
                }
                else if (hitTestY < 0f)
                {
                    containingSegment = run.GetSegments().ElementAt(0);
                    hittingBeginningOfText = true;
                    return Cache.GetFirstPosition(Cache.FirstLine);
                }
                IEnumerable<WordSegment> segments = run.GetSegments();
                // In a table line, a click left of the run's edge minus the cell padding returns
                // column 0 of the line.
                if (isTableLine && clickOffset.X < runLeft - _context.CellPadding)
                {
                    containingSegment = segments.ElementAt(0);
                    hittingBeginningOfText = true;
                    return new CursorTextPosition(lineIndex, 0);
                }
                WordSegment lastSegment = null;
                int segmentIndex = 0;
                // Walks the segments left to right, adding each width to x until the click falls
                // inside one; empty segments add no width and are skipped.
                foreach (WordSegment segment in segments)
                {
                    lastSegment = segment;
                    if (string.IsNullOrEmpty(segment.Text))
                    {
                        segmentIndex++;
                        continue;
                    }
                    bool isLastSegment = segmentIndex == run.SegmentCount - 1;
                    float segmentWidth = _context.MeasureSegment(segment, run, -1);
                    if (x + segmentWidth > clickOffset.X)
                    {
                        int charIndex = _context.GetCharIndexAtX(segment, run, clickOffset.X - x, out hittingBeginningOfText);
                        // On the run's last segment, a hit past the final character is moved back
                        // before it. For "ab", charIndex 2 becomes 1. Atomic segments and hits
                        // flagged as the beginning of text keep their index.
                        if (isLastSegment && charIndex > 0 && charIndex == segment.Text.Length && !hittingBeginningOfText && !segment.IsAtomic)
                        {
                            charIndex--;
                        }
                        containingSegment = segment;
                        CursorTextPosition position = CursorTextPosition.Offset(segment.Start, charIndex);
                        // The organizer may move the position to the nearest allowed spot, taking
                        // ShowMarkup into account.
                        if (snapToVisible)
                        {
                            position = _organizer.SnapPosition(position, SnapMode.Nearest, _context.ShowMarkup, false, false, false);
                        }
                        clickIsAfterVisibleText = x < clickOffset.X;
                        return position;
                    }
                    x += segmentWidth;
                    segmentIndex++;
                }
                // The click lies right of every segment. Embedded objects and atomic segments
                // return their start. Otherwise the caret goes after the text, or before its last
                // character when AllowsCaretAfter is false: "end" at column 4 gives column 7 or 6.
                containingSegment = lastSegment;
                hittingBeginningOfText = false;
                if (lastSegment.IsEmbeddedObject)
                {
                    return lastSegment.Start;
                }
                if (lastSegment.IsAtomic)
                {
                    return lastSegment.Start;
                }
                return CursorTextPosition.Offset(lastSegment.Start, lastSegment.Text.Length - (lastSegment.AllowsCaretAfter ? 0 : 1));
            }
            containingSegment = null;
            hittingBeginningOfText = lineIndex == 0 && hitTestY <= 0f;
            return new CursorTextPosition(lineIndex, hittingBeginningOfText ? 0 : Cache.GetLineText(lineIndex).Length);
        }
    }
}
