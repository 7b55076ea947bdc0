/*
 * Finds the caret point for a text position by walking its line's run stacks, adding run heights
 * for Y and measured segment widths for X. Right-to-left segments are measured from their right
 * edge. The baseline point and run metrics it returns are turned into rectangles by the rect
 * methods. GetRunLeft places a run horizontally using table columns, table alignment and text
 * alignment, and GetColumnWidth gives a column's width or the full content width. Positions that
 * cannot be placed return SKPoint.Empty with zeroed metrics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using CalsaVia;
using WelreLio.Diagnostics.Logging;

namespace Ixlerio.Layout
{
    public partial class IxlerioTextLayout
    {
        /// <summary>
        /// Finds the point of the caret for a text position, along with the measurements of the run it sits in.
        /// </summary>
        public SKPoint GetXYForCursorPos(CursorTextPosition pos, out float lineHeight, out float descent, out float textHeight, out float baselineOffset, out TextRoleRun run)
        {
            // A missing calculator, an empty position or a line past the cache's end gives
            // SKPoint.Empty with every metric zeroed.
            if (_calculator == null || pos == CursorTextPosition.Empty || pos.Line >= Cache.LineCount)
            {
                lineHeight = 0f;
                descent = 0f;
                textHeight = 0f;
                baselineOffset = 0f;
                run = null;
                return SKPoint.Empty;
            }

            float lineTop = _calculator.GetLineTop(pos.Line) + _context.TopMargin;
            baselineOffset = 0f;
            List<RunStack<TextRoleRun>> stacks = _calculator.GetRunStacks(pos.Line, false);
            // Stacks and runs are scanned in order, and the first segment containing the column
            // wins. The offset is the column relative to the run's start, clamped to 0 so
            // positions before a run match its first segment.
            for (int stackIndex = 0; stackIndex < stacks.Count; stackIndex++)
            {
                RunStack<TextRoleRun> stack = stacks[stackIndex];
                float y = 0f;
                textHeight = 0f;
                float previousTextHeight = 0f;
                foreach (TextRoleRun candidate in stack)
                {
                    int offset = pos.Column - candidate.Start.Column;
                    if (offset <= 0)
                    {
                        offset = 0;
                    }
                    float x = GetRunLeft(candidate, true);
                    int height = candidate.GetHeight(Cache);
                    // y adds each run's height, so for the matched run it holds the run's bottom
                    // relative to lineTop; subtracting the descent then gives the baseline.
                    y += height;
                    baselineOffset = candidate.GetBaselineOffset(_context.BaseFontSize);
                    int segmentCount = candidate.SegmentCount;
                    int segmentIndex = 0;
                    List<WordSegment> segments = candidate.GetSegments().ToList();
                    foreach (WordSegment segment in segments)
                    {
                        bool isLastSegment = segmentIndex == segmentCount - 1;
                        int length = segment.Text.Length;
                        if (length != 0)
                        {
                            textHeight = segment.Height;
                        }
                        // An empty segment matches only when it is the last segment of a
                        // line-ending run and starts exactly at pos, which places the caret at the
                        // end of an empty line.
                        if (length == 0)
                        {
                            if (candidate.IsLineEnd && isLastSegment && segment.Start == pos)
                            {
                                y -= candidate.Descent;
                                lineHeight = height;
                                descent = candidate.Descent;
                                textHeight = segment.Height;
                                run = candidate;
                                return new SKPoint(x, lineTop + y + baselineOffset);
                            }
                        }
                        else if (length < offset || (length == offset && !candidate.IsLineEnd))
                        {
                            offset -= length;
                            x += _context.MeasureSegment(segment, candidate, -1);
                        }
                        else
                        {
                            float partialWidth = _context.MeasureSegment(segment, candidate, offset);
                            float fullWidth = 0f;
                            y -= candidate.Descent;
                            lineHeight = height;
                            descent = candidate.Descent;
                            // Direction follows the segment's first character. For right-to-left
                            // text, offset 0 puts x at the right edge, a middle offset at
                            // fullWidth - partialWidth, and the full length leaves x at the left
                            // edge.
                            bool rightToLeft = WelreLio.Text.TextDirection.IsRightToLeft(segment.Text[0]);
                            if (rightToLeft)
                            {
                                fullWidth = _context.MeasureSegment(segment, candidate, -1);
                            }
                            if (offset == 0)
                            {
                                // A caret at the start of whitespace takes the preceding text's
                                // height, so it matches that text rather than the space.
                                if (segment.IsWhitespace && previousTextHeight > 0f)
                                {
                                    textHeight = previousTextHeight;
                                }
                                else
                                {
                                    textHeight = segment.Height;
                                }
                                if (rightToLeft)
                                {
                                    x += fullWidth;
                                }
                            }
                            else if (offset == length)
                            {
                                if (!segment.IsWhitespace)
                                {
                                    textHeight = segment.Height;
                                }
                                else
                                {
                                    // A caret at the end of whitespace takes the height of the
                                    // next non-empty segment in the run, if there is one.
                                    textHeight = segment.Height;
                                    for (int j = segmentIndex + 1; j < segmentCount; j++)
                                    {
                                        if (segments[j].Text.Length > 0)
                                        {
                                            textHeight = segments[j].Height;
                                            break;
                                        }
                                    }
                                }
                                if (!rightToLeft)
                                {
                                    x += partialWidth;
                                }
                            }
                            else
                            {
                                textHeight = segment.Height;
                                if (rightToLeft)
                                {
                                    x += fullWidth - partialWidth;
                                }
                                else
                                {
                                    x += partialWidth;
                                }
                            }
                            run = candidate;
                            return new SKPoint(x, lineTop + y + baselineOffset);
                        }
                        segmentIndex++;
                        previousTextHeight = textHeight;
                    }
                }
            }
            // Warns only when this position differs from the last one that failed, so repeated
            // lookups of the same position log once.
            if (pos != _zeroCursorPosition)
            {
                Log.Warn(LogFormatter.Format(Unscramble("ùÝÛ£¤ªö©\u008BË\u0091\u0098mkzz|PN\u0012I/. !|\u0005\u0018\u001E\u0015_öâçòÖÀßÙ\u009E", "") + string.Format("{0}", pos), Array.Empty<object>()), 431);
                _zeroCursorPosition = pos;
            }
            lineHeight = 0f;
            descent = 0f;
            textHeight = 0f;
            run = null;
            return SKPoint.Empty;
        }

        /// <summary>
        /// Gets the left edge of a run, taking table columns and text alignment into account.
        /// </summary>
        public float GetRunLeft(TextRoleRun run, bool includeIndent)
        {
            // cellWidth is the run's own column width, firstColumnWidth is column 0's width, and
            // precedingWidth sums every column before the run's.
            int cellWidth = GetColumnWidth(run.Start.Line, run.CellIndex, false);
            int firstColumnWidth = 0;
            if (run.CellIndex == 0)
            {
                firstColumnWidth = cellWidth;
            }
            int precedingWidth = 0;
            for (int column = 0; column < run.CellIndex; column++)
            {
                int width = GetColumnWidth(run.Start.Line, column, false);
                precedingWidth += width;
                if (column == 0)
                {
                    firstColumnWidth = width;
                }
            }
            float left = _context.ContentLeft + precedingWidth;
            if (includeIndent)
            {
                left += run.Indent;
            }
            TextAlignment alignment = run.Alignment;
            // In tables, column 0 is right-aligned and the start moves by the padding minus column
            // 0's width. A run in column 1 therefore starts at ContentLeft + CellPadding, while
            // column 0 lies left of ContentLeft.
            if (Cache.IsTableLine(run.Start.Line))
            {
                if (run.CellIndex == 0)
                {
                    alignment = TextAlignment.Right;
                }
                left += _context.CellPadding - firstColumnWidth;
                cellWidth -= _context.CellPadding * 2;
                TableLayout table = _calculator.GetTableLayout(run.Start.Line);
                TextAlignment tableAlignment = table.Alignment;
                // Table alignment uses the width of the inner columns 1..ColumnCount-2. With
                // ContentWidth 600 and a table 400 wide, right alignment shifts by 200 and centre
                // by 100.
                if (tableAlignment != TextAlignment.Left)
                {
                    float tableWidth = 0f;
                    for (int column = 1; column < table.ColumnCount - 1; column++)
                    {
                        tableWidth += GetColumnWidth(run.Start.Line, column, false);
                    }
                    if (tableAlignment == TextAlignment.Right)
                    {
                        left += _context.ContentWidth - tableWidth;
                    }
                    else if (tableAlignment == TextAlignment.Center)
                    {
                        left += (_context.ContentWidth - tableWidth) / 2f;
                    }
                }
            }
            if (alignment == TextAlignment.Default)
            {
                alignment = ReaderSettings.DefaultAlignment;
            }
            // Text alignment applies only when includeIndent is set. The width is the sum of the
            // segments, except that a last segment ending in the built string is measured without
            // its final character.
            if (includeIndent && alignment != TextAlignment.Left)
            {
                float textWidth = 0f;
                List<WordSegment> segments = run.GetSegments().ToList();
                for (int i = 0; i < segments.Count; i++)
                {
                    WordSegment segment = segments[i];
                    if (i == segments.Count - 1 && segment.Text.EndsWith(Unscramble("\u0090", "\u0019×\u0093,"), StringComparison.OrdinalIgnoreCase))
                    {
                        textWidth += _context.MeasureSegment(segment, run, segment.Text.Length - 1);
                    }
                    else
                    {
                        textWidth += _context.MeasureSegment(segment, run, -1);
                    }
                }
                // Example: cellWidth 300, textWidth 100 and trailing whitespace 10 shift
                // right-aligned text by 210 and centred text by 150 - 45 = 105. For centring,
                // cellWidth / 2 is integer division.
                if (alignment == TextAlignment.Right)
                {
                    left += cellWidth + run.TrailingWhitespaceWidth - textWidth;
                }
                else if (alignment == TextAlignment.Center)
                {
                    left += cellWidth / 2 - (textWidth - run.TrailingWhitespaceWidth) / 2f;
                }
            }
            return left;
        }

        /// <summary>
        /// Lines without a table layout, or a context without a calculator, get the full
        /// ContentWidth. Table columns come from the layout, minus 2 * CellPadding when
        /// excludePadding is set.
        /// </summary>
        internal int GetColumnWidth(int line, int column, bool excludePadding)
        {
            TableLayout table = _calculator?.GetTableLayout(line);
            int width = _context.ContentWidth;
            if (table != null)
            {
                width = table.GetColumnWidth(column) - (excludePadding ? _context.CellPadding * 2 : 0);
            }
            return width;
        }
    }
}
