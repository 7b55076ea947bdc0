/*
 * Moves the sheet's caret and selection by characters, words, segments, lines, pages, blocks,
 * merged regions and tokens, and finds the unit range that surrounds a position. MoveCursor
 * computes a new position from a starting one and passes it through Organizer.Normalize. ApplyMove
 * and ApplyMoveOnce call it with the selection's start or end, write the result into the shared
 * pageCursor selection and then refresh it. GetUnitRange asks HasUnitAt and IsAtUnitEdge whether a
 * unit exists, then runs MoveCursor both ways, using the moves picked by ToBackward and ToForward.
 * Many of the moves also set renderStyle.HorizontalMove as a side effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlerio.Sheets
{
    public partial class SheetRenderer : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Collapses the selection and the caret onto the start of the first paragraph.
        /// </summary>
        public void ResetSelection()
        {
            Ixlerio.Caching.SelectionRange preferences = pageCursor;
            Ixlerio.Caching.CellAddress color;
            // Start and Caret both get the first paragraph's start through the chained assignment,
            // and the same value is kept in a local so that End can be given it on the next line.
            preferences.Start = color = preferences.Caret = CellText.StartOf(CellText.FirstParagraph);
            preferences.End = color;
        }

        /// <summary>
        /// Determines whether a position lies on the edge of the unit that a move steps over.
        /// </summary>
        /// <param name="position">The position to test.</param>
        /// <param name="move">The move whose unit is tested.</param>
        /// <returns><c>true</c> if the characters around the position form an edge of the unit; otherwise, <c>false</c>.</returns>
        public bool IsAtUnitEdge(Ixlerio.Caching.CellAddress position, CursorMove move)
        {
            // The neighbours are the characters just before and just after the column on that
            // row's line text; each branch below tests only this one pair.
            WelreLio.BubbleSide.CharacterPairs.GetNeighbours(CellText.GetLineText(position.Row), position.Column, out char before, out char after);

            // Left moves treat the end of a word as the edge, meaning a word character before and
            // a non-word character after. In "ab cd" at column 2, before is 'b' and after is ' ',
            // so WordLeft returns true and WordRight returns false.
            if (move == CursorMove.WordLeft)
            {
                return WelreLio.BubbleSide.CharacterPairs.IsWordChar(before) && !WelreLio.BubbleSide.CharacterPairs.IsWordChar(after);
            }
            else if (move == CursorMove.WordRight)
            {
                // Right moves treat the start of a unit as the edge, meaning a non-unit character
                // before and a unit character after.
                return !WelreLio.BubbleSide.CharacterPairs.IsWordChar(before) && WelreLio.BubbleSide.CharacterPairs.IsWordChar(after);
            }
            else if (move == CursorMove.SegmentLeft)
            {
                return WelreLio.BubbleSide.CharacterPairs.IsSegmentChar(before) && !WelreLio.BubbleSide.CharacterPairs.IsSegmentChar(after);
            }
            else if (move == CursorMove.SegmentRight)
            {
                return !WelreLio.BubbleSide.CharacterPairs.IsSegmentChar(before) && WelreLio.BubbleSide.CharacterPairs.IsSegmentChar(after);
            }
            // Moves other than word and segment moves have no unit edge, so they always return
            // false here.
            return false;
        }

        /// <summary>
        /// Determines whether a unit of the given move can be taken around a position.
        /// </summary>
        /// <param name="position">The position to test.</param>
        /// <param name="move">The move whose unit is tested.</param>
        /// <returns><c>true</c> if a unit can be taken around the position; otherwise, <c>false</c>.</returns>
        public bool HasUnitAt(Ixlerio.Caching.CellAddress position, CursorMove move)
        {
            // A position on the edge counts as having a unit even when only one neighbour belongs
            // to it.
            if (IsAtUnitEdge(position, move))
            {
                return true;
            }
            WelreLio.BubbleSide.CharacterPairs.GetNeighbours(CellText.GetLineText(position.Row), position.Column, out char before, out char after);

            if (move == CursorMove.SegmentLeft || move == CursorMove.SegmentRight)
            {
                // Segment moves only need both neighbours to be non-separators. This is looser
                // than the word test, which needs both neighbours to be word characters.
                return !WelreLio.BubbleSide.CharacterPairs.IsSeparator(before) && !WelreLio.BubbleSide.CharacterPairs.IsSeparator(after);
            }
            else if ((move == CursorMove.WordLeft || move == CursorMove.WordRight) && (WelreLio.BubbleSide.CharacterPairs.IsWordChar(before) && WelreLio.BubbleSide.CharacterPairs.IsWordChar(after)))
            {
                return true;
            }
            // Every other move, including character, line and block moves, has no unit around the
            // position.
            return false;
        }

        /// <summary>
        /// Maps each directional move to its backward member, so a move that already points
        /// backward maps to itself; moves without a pair, such as Home or MergeEnd, pass through
        /// unchanged.
        /// </summary>
        private CursorMove ToBackward(CursorMove move)
        {
            switch (move)
            {
                case CursorMove.Left:
                    return CursorMove.Left;
                case CursorMove.Right:
                    return CursorMove.Left;
                case CursorMove.WordLeft:
                    return CursorMove.WordLeft;
                case CursorMove.WordRight:
                    return CursorMove.WordLeft;
                case CursorMove.SegmentLeft:
                    return CursorMove.SegmentLeft;
                case CursorMove.SegmentRight:
                    return CursorMove.SegmentLeft;
                case CursorMove.PreviousBlock:
                    return CursorMove.PreviousBlock;
                case CursorMove.NextBlock:
                    return CursorMove.PreviousBlock;
                case CursorMove.LineUp:
                    return CursorMove.LineUp;
                case CursorMove.LineDown:
                    return CursorMove.LineUp;
                default:
                    return move;
            }
        }

        /// <summary>
        /// Mirror of ToBackward: each paired move maps to its forward member and any unpaired move
        /// is returned unchanged.
        /// </summary>
        private CursorMove ToForward(CursorMove move)
        {
            switch (move)
            {
                case CursorMove.Left:
                    return CursorMove.Right;
                case CursorMove.Right:
                    return CursorMove.Right;
                case CursorMove.WordLeft:
                    return CursorMove.WordRight;
                case CursorMove.WordRight:
                    return CursorMove.WordRight;
                case CursorMove.SegmentLeft:
                    return CursorMove.SegmentRight;
                case CursorMove.SegmentRight:
                    return CursorMove.SegmentRight;
                case CursorMove.PreviousBlock:
                    return CursorMove.NextBlock;
                case CursorMove.NextBlock:
                    return CursorMove.NextBlock;
                case CursorMove.LineUp:
                    return CursorMove.LineDown;
                case CursorMove.LineDown:
                    return CursorMove.LineDown;
                default:
                    return move;
            }
        }

        /// <summary>
        /// Given a position, returns the smaller and the larger position that enclose the unit of the given move around it.
        /// </summary>
        /// <param name="position">The position inside the unit.</param>
        /// <param name="move">The move whose unit is taken.</param>
        /// <param name="start">Smaller position.</param>
        /// <param name="end">Larger position.</param>
        public void GetUnitRange(Ixlerio.Caching.CellAddress position, CursorMove move, out Ixlerio.Caching.CellAddress start, out Ixlerio.Caching.CellAddress end)
        {
            // With no unit at the position, start and end both stay at the position, which gives
            // an empty range.
            start = position;
            end = position;
            if (!HasUnitAt(position, move))
            {
                return;
            }
            // The paragraph bounds keep each probe from stepping out of the paragraph: at the
            // paragraph start there is no backward move, and at the paragraph end there is no
            // forward move.
            CellText.GetBounds(CellText.ParagraphOf(position.Row), false, out Ixlerio.Caching.CellAddress paragraphStart, out Ixlerio.Caching.CellAddress paragraphEnd);

            // Both directions are derived from the same move, so passing either WordLeft or
            // WordRight gives the same range.
            CursorMove backward = ToBackward(move);
            CursorMove forward = ToForward(move);
            Ixlerio.Caching.CellAddress unitStart = position == paragraphStart ? position : MoveCursor(backward, position);
            Ixlerio.Caching.CellAddress unitEnd = position == paragraphEnd ? position : MoveCursor(forward, position);

            // The two probe results are ordered here, so start is never after end even if one move
            // overshoots past the other.
            if (unitStart <= unitEnd)
            {
                start = unitStart;
                end = unitEnd;
                return;
            }

            start = unitEnd;
            end = unitStart;
        }

        /// <summary>
        /// Moves a cursor position by the given move.
        /// </summary>
        /// <param name="move">The kind of move.</param>
        /// <param name="position">Cursor position.</param>
        /// <returns>The new cursor position.</returns>
        public Ixlerio.Caching.CellAddress MoveCursor(CursorMove move, Ixlerio.Caching.CellAddress position)
        {
            // These four lookups classify the move by membership in fixed move sets. The results
            // pick the preferred X, the final alignment and, for vertical moves, the direction.
            bool movesForward = _xxxx____xx_x_x_xxxx__xx.Contains(move);
            bool movesBackward = _xxxxxx_______xx_x___x_.Contains(move);
            bool extendsForward = ____x_____x_x_xx_xxx_x.Contains(move);
            bool movesDown = __xx_xx_x__xx________x_x.Contains(move);

            Ixlerio.Caching.CellAddress result = position;
            SkiaSharp.SKRect charRect = measurer.GetCharRect(position);
            SkiaSharp.SKPoint center = new SkiaSharp.SKPoint(charRect.MidX, charRect.MidY);
            // Vertical moves keep a remembered X instead of the character's own X. Moves in the
            // forward or extend-forward sets use PreferredX and all other moves use SecondaryX.
            float targetX = movesForward || extendsForward ? renderStyle.PreferredX : renderStyle.SecondaryX;
            float step;

            // A page move scrolls by the view height minus two PixelWidth margins; for example, a
            // 600 px view with PixelWidth 20 gives a page height of 560.
            int pageHeight = (int)View.GetViewSize().Height - PixelWidth * 2;

            if (move == CursorMove.Left)
            {
                renderStyle.HorizontalMove = true;
                // A single-character move only offsets the address. The Normalize call at the end
                // then puts the result onto a valid position.
                result = Ixlerio.Caching.CellAddress.Offset(result, -1);
            }
            else if (move == CursorMove.WordLeft)
            {
                renderStyle.HorizontalMove = true;
                result = MoveByWord(result, -1, false);
            }
            else if (move == CursorMove.SegmentLeft)
            {
                renderStyle.HorizontalMove = true;
                result = MoveBySegment(result, -1);
            }
            else if (move == CursorMove.Home)
            {
                renderStyle.HorizontalMove = true;
                result = LineStartOf(result);
                // The prefix and indent logic runs only when the line start is column 0.
                if (result.Column == 0)
                {
                    string lineText = CellText.GetLineText(result.Row);
                    int prefixLength = CellText.IgnoresIndent ? 0 : Ixlerio.Caching.FormulaText.GetPrefixLength(lineText);
                    if (prefixLength > 0)
                    {
                        // When the caret is already at column 0, Home jumps to the end of the
                        // prefix. From a column past the prefix it also stops at the prefix end.
                        // From inside the prefix it stays at 0. With a prefix of 4: column 0 goes
                        // to 4, column 10 goes to 4, and column 2 goes to 0.
                        if (position == result)
                        {
                            result = new Ixlerio.Caching.CellAddress(result.Row, prefixLength);
                        }
                        else if (position.Column > prefixLength)
                        {
                            result = new Ixlerio.Caching.CellAddress(result.Row, prefixLength);
                        }
                    }
                    else if (!EditorOptions.PlainHome)
                    {
                        int indentLength = Ixlerio.Caching.FormulaText.GetIndentLength(lineText);
                        if (indentLength > result.Column)
                        {
                            result = new Ixlerio.Caching.CellAddress(result.Row, indentLength);
                        }
                    }
                }
            }
            else if (move == CursorMove.Right)
            {
                renderStyle.HorizontalMove = true;
                result = Ixlerio.Caching.CellAddress.Offset(result, 1);
            }
            else if (move == CursorMove.WordRight)
            {
                renderStyle.HorizontalMove = true;
                result = MoveByWord(result, 1, false);
            }
            else if (move == CursorMove.SegmentRight)
            {
                renderStyle.HorizontalMove = true;
                result = MoveBySegment(result, 1);
            }
            else if (move == CursorMove.End)
            {
                renderStyle.HorizontalMove = true;
                result = LineEndOf(result);
            }
            else if (move == CursorMove.LineUp || move == CursorMove.LineDown || move == CursorMove.PageUp || move == CursorMove.PageDown)
            {
                // Down moves probe with a positive Y offset and up moves with a negative one,
                // starting from the centre of the current character.
                int direction = movesDown ? 1 : -1;
                if (move == CursorMove.LineDown || move == CursorMove.LineUp)
                {
                    // Line moves start with a small probe of a quarter PixelWidth and widen it in
                    // the loop below; page moves start a whole page height away.
                    step = PixelWidth * 0.25f;
                }
                else
                {
                    step = pageHeight;
                }
                result = measurer.HitTest(targetX, center.Y + step * direction, false);
                result = Organizer.Normalize(result, Alignment.Nearest, IsActive, false, false, true);

                float resultY = measurer.GetCharRect(result).MidY;
                int attempts = 0;
                bool gaveUp = false;
                // The loop keeps widening the probe until the hit-tested position's centre is
                // strictly past the starting centre in the direction of travel. For example, with
                // PixelWidth 20 the first probe is 5 px away, and then each retry adds 10 px,
                // giving 15 px, then 25 px, and so on.
                while (direction > 0 && resultY <= center.Y || direction < 0 && resultY >= center.Y)
                {

                    bool skippedHidden = false;
                    int row = Metrics.RowAt(center.Y + step * direction - LineHeight, out float offset, false);
                    // When the row under the probe is hidden, the step grows by 10 px at a time
                    // until the probe reaches a visible row, so hidden rows are skipped in one
                    // pass. The plain +10 below is skipped so the step does not grow twice.
                    if (Organizer.IsRowHidden(row, false))
                    {
                        skippedHidden = true;
                        do
                        {
                            step += 10;
                            row = Metrics.RowAt(center.Y + step * direction - LineHeight, out offset, false);
                        } while (Organizer.IsRowHidden(row, false));
                    }

                    if (!skippedHidden)
                    {
                        step += 10;
                    }

                    result = measurer.HitTest(targetX, center.Y + step * direction, false);
                    result = Organizer.Normalize(result, Alignment.Nearest, IsActive, false, false, true);

                    resultY = measurer.GetCharRect(result).MidY;
                    attempts++;
                    // After 100 retries the loop stops, which bounds the work when no further line
                    // exists in that direction.
                    if (attempts == 100)
                    {
                        gaveUp = true;
                        break;
                    }
                }

                if (gaveUp)
                {
                    // After giving up, the move clamps to the paragraph end (down) or paragraph
                    // start (up). This only happens when the caret's row is already at or past
                    // that boundary row; otherwise the last hit-test result is kept.
                    if (movesDown)
                    {
                        Ixlerio.Caching.CellAddress paragraphEnd = CellText.EndOf(CellText.ParagraphOf(position));
                        if (position.Row >= paragraphEnd.Row)
                        {
                            renderStyle.HorizontalMove = true;
                            result = paragraphEnd;
                        }
                    }
                    else
                    {
                        Ixlerio.Caching.CellAddress paragraphStart = CellText.StartOf(CellText.ParagraphOf(position));
                        if (position.Row <= paragraphStart.Row)
                        {
                            renderStyle.HorizontalMove = true;
                            result = paragraphStart;
                        }
                    }
                }
            }
            else if (move == CursorMove.PreviousBlock)
            {
                result = MoveByBlock(result, -1);
            }
            else if (move == CursorMove.NextBlock)
            {
                result = MoveByBlock(result, 1);
            }
            else if (move == CursorMove.MergeEnd)
            {
                renderStyle.HorizontalMove = true;
                System.Collections.Generic.List<Ixlerio.Caching.MergeInfo> merges = CellText.GetMerges();
                int mergeIndex = Ixlerio.Caching.MergeInfo.FindIndex(position, merges);
                // Outside any merge, MergeEnd wraps to the first merge, while MergeStart below
                // wraps to the last one. With no merges at all, the position stays unchanged.
                if (mergeIndex == -1)
                {
                    mergeIndex = 0;
                }
                result = merges.Count > 0 ? merges[mergeIndex].End : result;
            }
            else if (move == CursorMove.MergeStart)
            {
                renderStyle.HorizontalMove = true;
                System.Collections.Generic.List<Ixlerio.Caching.MergeInfo> merges = CellText.GetMerges();
                int mergeIndex = Ixlerio.Caching.MergeInfo.FindIndex(position, merges);
                if (mergeIndex == -1)
                {
                    mergeIndex = merges.Count - 1;
                }
                result = merges.Count > 0 ? merges[mergeIndex].Start : result;
            }
            else if (move == CursorMove.NextToken)
            {
                renderStyle.HorizontalMove = true;
                result = MoveByToken(result, 1);
            }
            else if (move == CursorMove.PreviousToken)
            {
                renderStyle.HorizontalMove = true;
                result = MoveByToken(result, -1);
            }

            Alignment alignment;
            // Merge moves align against their own direction: MergeStart uses After and MergeEnd
            // uses Before. Otherwise, forward-set moves use After, backward-set moves use Before,
            // and all other moves use Nearest.
            if (move == CursorMove.MergeStart)
            {
                alignment = Alignment.After;
            }
            else if (move == CursorMove.MergeEnd)
            {
                alignment = Alignment.Before;
            }
            else if (movesForward)
            {
                alignment = Alignment.After;
            }
            else if (movesBackward)
            {
                alignment = Alignment.Before;
            }
            else
            {
                alignment = Alignment.Nearest;
            }
            // Every branch, including unknown moves that left the result untouched, passes through
            // this final normalization.
            result = Organizer.Normalize(result, alignment, IsActive, false, false, true);

            return result;
        }

        /// <summary>
        /// Applies a cursor move; character, word and segment moves are repeated until the selection's start or end rectangle changes.
        /// </summary>
        /// <param name="move">The kind of move.</param>
        /// <param name="keepCaret">Whether the caret is kept inside the current selection.</param>
        /// <param name="scroll">Whether the caret is scrolled into view afterwards.</param>
        public void ApplyMove(CursorMove move, bool keepCaret, bool scroll)
        {
            // Only Left, Right, WordLeft and WordRight are repeated; every other move, segment
            // moves included, is applied exactly once.
            if (move != CursorMove.Left && move != CursorMove.Right && move != CursorMove.WordLeft && move != CursorMove.WordRight)
            {
                ApplyMoveOnce(move, keepCaret, scroll);
                return;
            }

            SkiaSharp.SKRect startRect = measurer.GetRect(Geometry.Start);
            SkiaSharp.SKRect endRect = measurer.GetRect(Geometry.End);

            ApplyMoveOnce(move, keepCaret, scroll);

            // The move is repeated while the start and end rectangles keep the same Left and
            // Bottom, meaning the move produced no visible change. There are at most 10 repeats,
            // so up to 11 calls in all.
            for (int attempt = 0; attempt < 10; attempt++)
            {
                SkiaSharp.SKRect newStartRect = measurer.GetRect(Geometry.Start);
                SkiaSharp.SKRect newEndRect = measurer.GetRect(Geometry.End);

                if (startRect.Left != newStartRect.Left || endRect.Left != newEndRect.Left || startRect.Bottom != newStartRect.Bottom || endRect.Bottom != newEndRect.Bottom)
                {
                    break;
                }

                ApplyMoveOnce(move, keepCaret, scroll);
            }
        }

        /// <summary>
        /// Moves the cursor once and updates the selection, snapping it to a merged region where one is found.
        /// </summary>
        /// <param name="move">The kind of move.</param>
        /// <param name="keepCaret">Whether the caret is kept inside the current selection.</param>
        /// <param name="scroll">Whether the caret is scrolled into view afterwards.</param>
        private void ApplyMoveOnce(CursorMove move, bool keepCaret, bool scroll)
        {
            // With keepCaret set, a read-only selection blocks the move entirely, and
            // PrepareUpdate is not called.
            if (keepCaret && CellText.IsReadOnly(Geometry, out string readOnlyReason))
            {
                return;
            }
            PrepareUpdate();

            bool movesForward = _xxxx____xx_x_x_xxxx__xx.Contains(move);
            bool extendsForward = ____x_____x_x_xx_xxx_x.Contains(move);

            // Forward moves step from the selection's end and backward moves step from its start,
            // so a non-empty selection collapses past its far side in the direction of travel.
            Ixlerio.Caching.CellAddress target = MoveCursor(move, movesForward || extendsForward ? pageCursor.End : pageCursor.Start);
            bool insideMerge = CellText.TryFindMerge(target, out Ixlerio.Caching.MergeInfo merge, out string mergeMessage, Alignment.Nearest, true);

            // A target inside a merge while keepCaret is set leaves the selection where it is and
            // only refreshes it.
            if (insideMerge && keepCaret)
            {
                RefreshSelection(false, true);
                return;
            }
            if (!keepCaret)
            {
                pageCursor.Caret = target;
            }
            else if (pageCursor.End != pageCursor.Start)
            {
                // When keeping the caret over a non-empty selection, a forward move makes the
                // caret at least Start and a backward move makes it at most End.
                if (movesForward || extendsForward)
                {
                    pageCursor.Caret = pageCursor.Caret > pageCursor.Start ? pageCursor.Caret : pageCursor.Start;
                }
                else
                {
                    pageCursor.Caret = pageCursor.Caret < pageCursor.End ? pageCursor.Caret : pageCursor.End;
                }
            }

            // The selection is collapsed onto the target first, so a target outside any merge
            // leaves an empty selection at it.
            pageCursor.End = pageCursor.Start = target;

            // Reached only when keepCaret is false, because the merge-plus-keepCaret case returned
            // above. The selection then widens to the whole merge, and the caret goes to the
            // merge's end or start according to the move's direction.
            if (insideMerge)
            {
                pageCursor.End = merge.End;
                pageCursor.Start = merge.Start;

                if (movesForward || extendsForward)
                {
                    pageCursor.Caret = merge.End;
                }
                else
                {
                    pageCursor.Caret = merge.Start;
                }
            }

            RefreshSelection(false, keepCaret);

            if (scroll)
            {
                // Scrolling happens after RefreshSelection, so it uses the updated caret.
                ScrollToCaret();
            }
        }
    }
}
