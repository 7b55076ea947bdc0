/*
 * Builds highlight rectangles for a selection, usually one per run visited. A selection between
 * different cells of one table becomes a single block covering the cell range from
 * GetSelectedCellRange. Otherwise it walks from start to end: caret bands give each piece's left
 * and right edges, line ends and cell gaps are widened, and it steps just past each piece with
 * MovePosition and a forward SnapPosition. A non-empty rect clips the range first, and
 * popoverPoints collects line-break points when includeLines is set.
 */
using System;
using System.Collections.Generic;
using CalsaVia;
using SkiaSharp;
using WelreLio.Diagnostics.Logging;

namespace Ixlerio.Layout
{
    public partial class IxlerioTextLayout
    {
        /// <param name="start">Where the selection starts.</param>
        /// <param name="end">Where the selection ends.</param>
        /// <param name="rect">A rect to bind to, if any.</param>
        /// <param name="nudgeForPointer">Whether selected line ends are widened to show the line break.</param>
        /// <param name="includeLines">Whether to collect the points where selected line breaks are.</param>
        /// <param name="popoverPoints">A list of points that will be used to indicate where newlines are.</param>
        /// <returns>A list of <see cref="SKRect"/>s, each of which is a line on the text.</returns>
        public List<SKRect> GetRectsForSelectionRegion(CursorTextPosition start, CursorTextPosition end, SKRect rect, bool nudgeForPointer, bool includeLines, out List<SKPoint> popoverPoints)
        {
            List<SKRect> list = new List<SKRect>();
            // Stays null unless includeLines is set, and points are only added under that same
            // flag.
            popoverPoints = includeLines ? new List<SKPoint>() : null;

            if (Cache.IsTableLine(start.Line) && Cache.IsTableLine(end.Line))
            {
                TableCellPosition p = GetTableCell(start).Value;
                TableCellPosition p2 = GetTableCell(end).Value;
                if (p.TableStartLine == p2.TableStartLine && p != p2)
                {
                    GetSelectedCellRange(p, p2, out var minColumn, out var minRow, out var maxColumn, out var maxRow);
                    TableLayout table = _calculator.GetTableLayout(p.TableStartLine);
                    // One rectangle from the top-left of the first cell to the bottom-right of the
                    // last covers the whole cell block.
                    var pos1 = table.GetCellRect(minColumn, minRow);
                    var pos2 = table.GetCellRect(maxColumn, maxRow);
                    list.Add(new SKRect(pos1.Left, pos1.Top, pos2.Right, pos2.Bottom));
                    return list;
                }
            }

            // A multi-line selection that starts or ends in a table line is widened to cover that
            // whole line.
            if (start.Line != end.Line)
            {
                if (Cache.IsTableLine(start.Line))
                    start = new CursorTextPosition(start.Line, 0);
                if (Cache.IsTableLine(end.Line))
                    end = Cache.GetLineEndPosition(end.Line);
            }

            if (!rect.IsEmpty)
            {
                var left = GetPositionAtXY(rect.Left, rect.Top, false);
                var d = GetPositionAtXY(rect.Right, rect.Bottom, false);
                d = new CursorTextPosition(d.Line + 1, 0);
                if (left > start) start = left;
                if (d < end) end = d;
                if (end < start || start > end) return list;
            }

            var pos = start;
            var previous = start;
            // Each pass adds rectangles for one piece and moves pos forward; the check at the
            // bottom throws when pos fails to advance, so the loop cannot spin forever.
            while (true)
            {
                bool isTableLine = Cache.IsTableLine(pos.Line);
                SKRect startRect = GetLineRectForCursorPos(pos, out TextRoleRun run);
                // Positions with no run are skipped one line at a time, returning what was
                // collected once end is reached.
                while (run == null)
                {
                    Log.Warn(LogFormatter.Format(Unscramble("¬\u0082\u0085\u009Bn`t7nJ_ZN('!v4\nK5\u001CôÕëöèÐþÞûÐ°¨¦\u008F\u0087\u0091\u0084¥\u009Fhjq!\u0002", "") + string.Format("{0}", pos), Array.Empty<object>()), 151);
                    pos = new CursorTextPosition(pos.Line + 1, 0);
                    if (pos >= end) return list;
                    startRect = GetLineRectForCursorPos(pos, out run);
                }

                CursorTextPosition segmentEnd;
                SKRect endRect;
                TextRoleRun endRun;
                // At column 0 of a table line, the piece is a narrow strip one line tall and 2 *
                // CellPadding - 1 wider than the caret band. segmentEnd stays at pos, so the next
                // pass starts one position later.
                if (isTableLine && pos.Column == 0 && pos < end)
                {
                    endRect = new SKRect(startRect.Left, startRect.Top, startRect.Right, startRect.Top + _calculator.GetLineHeight(run.Start.Line));
                    endRect.Right += _context.CellPadding * 2 - 1;
                    endRun = run;
                    segmentEnd = pos;
                }
                else
                {
                    // Otherwise the piece ends at the run's end or at the selection end, whichever
                    // comes first.
                    segmentEnd = run.End >= end ? end : run.End;
                    endRect = GetLineRectForCursorPos(segmentEnd, out endRun);
                }

                // When the end position belongs to another run, the edge is taken one character
                // back, or two for a surrogate pair, inside this run. That character's width is
                // then added, using endRun's font.
                if (!ReferenceEquals(endRun, run))
                {
                    string lastChar;
                    if (segmentEnd.Column > 0)
                    {
                        CursorTextPosition previousChar = CursorTextPosition.Offset(segmentEnd, -1);
                        lastChar = run.CharAt(previousChar).ToString();
                        if (char.IsSurrogate(lastChar[0]))
                        {
                            previousChar = CursorTextPosition.Offset(segmentEnd, -2);
                            lastChar = Cache.GetText(previousChar, segmentEnd, false);
                        }
                        segmentEnd = previousChar;
                    }
                    else
                    {
                        lastChar = Unscramble("\u00A0", "Pºb\u0013U\u0012¥çk");
                    }
                    endRect = GetLineRectForCursorPos(segmentEnd, out endRun);
                    // When the last character equals this built string, the width added is
                    // LINE_BREAK_SELECTION_PERCENT percent of FontSize, and only if
                    // nudgeForPointer is set.
                    if (lastChar == Unscramble("\u0011", "þÎsï|®n½Gç"))
                    {
                        if (nudgeForPointer)
                            endRect.Right += GlobalSettings.LINE_BREAK_SELECTION_PERCENT * _context.FontSize / 100;
                    }
                    else
                    {
                        endRect.Right += _context.MeasureText(lastChar, endRun.Font, out bool _, -1);
                    }
                }
                else if (run.End < end)
                {
                    string rest = Cache.GetLineText(run.End.Line);
                    if (run.End.Column > rest.Length)
                        rest = "";
                    else
                        rest = rest.Substring(run.End.Column);
                    bool atLineEnd = rest.Length == 0 || rest.StartsWith(TableSyntax.CellSeparator);
                    if (!atLineEnd && isTableLine)
                    {
                        if (segmentEnd < pos)
                        {
                            segmentEnd = pos;
                            endRect = new SKRect(startRect.Left, startRect.Top, startRect.Right, startRect.Bottom);
                            if (end > segmentEnd)
                                atLineEnd = true;
                        }
                        // A selection crossing from one cell to the next gets the gap between them
                        // filled: 2 * CellPadding wide, starting at the run's right edge and
                        // covering the line's height.
                        if (segmentEnd == run.End && segmentEnd < end)
                        {
                            float cellLeft = GetRunLeft(run, false) + run.Width;
                            float cellTop = _calculator.GetLineTop(run.Start.Line) + _context.TopMargin;
                            list.Add(new SKRect(cellLeft, cellTop, cellLeft + _context.CellPadding * 2, cellTop + _calculator.GetLineHeight(run.Start.Line)));
                        }
                    }
                    // At a line end, the point recorded sits at the right edge, half a descent
                    // above the middle. The nudge adds LINE_END_SELECTION_PERCENT percent of
                    // FontSize, so FontSize 16 and 50 percent add 8.
                    if (atLineEnd)
                    {
                        if (includeLines)
                            popoverPoints.Add(new SKPoint(endRect.Right, endRect.MidY - run.Descent / 2));
                        if (nudgeForPointer)
                            endRect.Right += GlobalSettings.LINE_END_SELECTION_PERCENT * _context.FontSize / 100;
                    }
                }

                // Spans from the start band's left to the end band's right, vertically covering
                // both bands.
                list.Add(new SKRect(startRect.Left, Math.Min(startRect.Top, endRect.Top), endRect.Right, Math.Max(startRect.Bottom, endRect.Bottom)));
                if (segmentEnd >= end) return list;

                // Moves one position past the piece and snaps forward to a usable position before
                // the next pass.
                pos = Cache.MovePosition(segmentEnd, 1, true);
                pos = _organizer.SnapPosition(pos, SnapMode.Forward, false, false, true, false);
                if (pos <= previous)
                    throw new Exception(Unscramble("\n23\r\u001D\u001D\u0013]ðä²éÒÈÉÇÙ°¹ñ´º\u0080\u0099Ô\u008Ffre8oI^]O+&>w)\r\u0005\u001F\u001F¡ëîúþÑÇÓÍ©©©õ\u008E\u0086\u0089\u0085\u008BThMzjFXe]G2\u001F55\u0005\u000C", "Uý\u001BÝÝ\u009C¯#Ð"));
                previous = pos;
            }
        }
    }
}
