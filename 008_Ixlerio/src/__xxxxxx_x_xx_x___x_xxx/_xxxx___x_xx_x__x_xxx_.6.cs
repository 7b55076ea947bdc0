/*
 * Deletes text backward or forward from the caret or the current range. It refuses deletions that
 * would cut into marker text on lines flagged by a line predicate. It treats block edges and line
 * merging as separate cases and hands ranges that fall inside a table to a helper that removes
 * rows, columns or cell contents. The main delete method checks guards first, then optionally
 * moves the caret, computes a start and end, and either merges or deletes between them. It then
 * recomputes the caret rectangle. The remaining members compute the on-screen caret rectangle, set
 * caret positions and restore a range with scrolling.
 */
using SkiaSharp;
using System.Text.RegularExpressions;
using WelreLio;

namespace Ixlerio.__xxxxxx_x_xx_x___x_xxx
{
    public partial class _xxxx___x_xx_x__x_xxx_ : IIxlerioSheet, System.IDisposable
    {
        /// <summary>
        /// Deletes one step toward the start when backward is true, otherwise toward the end. force
        /// allows the merge path even when the merge flag read below is false. Several guarded
        /// cases return without changing anything.
        /// </summary>
        public void _xx_xx_x__x_xxx__x_x_x(bool backward, bool expandBlocks, bool force = false)
        {
            _xx_xx__xxxxxx_xxxx_xx();

            // Backward deletion works from one selection position and forward deletion from
            // another. The guards below inspect only this anchor's line.
            var anchor = backward ? __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____ : __xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____;
            int line = anchor.__xx__xxx___x__x_x_____;

            _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ start, end;
            bool atBlockEdge, mergeLines;
            _xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx oldRange;
            bool changed;
            // The guards run only when this selection flag is false. When it is true, a range is
            // deleted instead and the guards are skipped.
            if (!__xxx__xxxxxx_xx__xxxx_._______x____xx___x_xxx_)
            {
                string lineText = _xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(line);
                if (_xx_xx_x_x_x_xxxx_xx_x_._____xx____x______x__x_x(line))
                {
                    // markerEnd is subtracted from the line length. With a 10-character line and
                    // markerEnd 3, the column compared below is 7.
                    _xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x.__x___x_x__xx_xx___xxxx(lineText, out _, out int markerEnd);
                    int markerPosition = lineText.Length - markerEnd;
                    // Backspace at column 0 proceeds only on the first line, or when the previous
                    // line is empty and not itself flagged. Otherwise it returns unchanged.
                    if (anchor._xx___x__x___x__x_x_____ == 0)
                    {
                        if (backward && line > 0)
                        {
                            if (!(_xx_xx_x_x_x_xxxx_xx_x_._____xx____x______x__x_x(line - 1)))
                            {
                                if (_xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(line - 1).Length > 0)
                                    return;
                            }
                            else
                                return;
                        }
                    }
                    else if (anchor._xx___x__x___x__x_x_____ == markerPosition && !backward && line < _xx_xx_x_x_x_xxxx_xx_x_._xx___xx___xx_xx_x___xx - 1)
                    {
                        // Forward delete at markerPosition follows the same rule for the next
                        // line. It continues only if that line is unflagged and empty.
                        if (!(_xx_xx_x_x_x_xxxx_xx_x_._____xx____x______x__x_x(line + 1)))
                        {
                            if (_xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(line + 1).Length > 0)
                                return;
                        }
                        else
                            return;
                    }
                    // Refuses to delete into the first capture group of any match. With a group
                    // starting at index 4, backspace at column 5 and delete at column 4 both
                    // return.
                    foreach (Match match in _xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x.__x_xx_x_x_x_x__x_xx_x_.Matches(lineText))
                    {
                        if (backward)
                        {
                            if (match.Groups[1].Index == anchor._xx___x__x___x__x_x_____ - 1)
                                return;
                        }
                        else
                            if (match.Groups[1].Index == anchor._xx___x__x___x__x_x_____)
                            return;
                    }
                }
                else
                {
                    // On unflagged lines, forward delete at the end of a non-empty line stops when
                    // the next line is flagged. Backspace at column 0 stops when the previous line
                    // is flagged.
                    if (_xx_xx_x_x_x_xxxx_xx_x_._____xx____x______x__x_x(line + 1) && !backward &&
                        anchor._xx___x__x___x__x_x_____ == lineText.Length && lineText.Length != 0)
                        return;
                    if (_xx_xx_x_x_x_xxxx_xx_x_._____xx____x______x__x_x(line - 1) && backward &&
                        anchor._xx___x__x___x__x_x_____ == 0 && lineText.Length != 0)
                        return;
                }
            }
            //prepare: 
            if (!__xxx__xxxxxx_xx__xxxx_._______x____xx___x_xxx_ && expandBlocks)
            {
                // With expandBlocks, the caret is moved in the delete direction before the
                // positions are computed.
                if (backward)
                    __xxxx_xxx______xx__x(CaretDirection._x_xx_xx_x____xx_xxxxx_, true, true);
                else
                {
                    // This check is taken before the first move. A second move follows only if
                    // this check was false and the check on the other range member is true after
                    // the move.
                    var wasExpanded = _xx_xx_x_x_x_xxxx_xx_x_._x_x__xxxxxxxxxxx___x_(_x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x._x__xxxx__xxx_xx____x_);

                    __xxxx_xxx______xx__x(CaretDirection._xx__x_xxx_xx__xx_x__x_, true, true);
                    if (!wasExpanded && _xx_xx_x_x_x_xxxx_xx_x_._x_x__xxxxxxxxxxx___x_(_x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x.__x__x____xxxxx___xxx))
                        __xxxx_xxx______xx__x(CaretDirection._____x__xx___x_xxxx_xx, true, true);
                }
            }

            // Both ends start at the type's default value. On the merge path, a start still equal
            // to it means the existing range is used.
            start = _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x;
            end = _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x;
            int caretLine = __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x.__xx__xxx___x__x_x_____;
            // A block edge is backspace at column 0 below a line that passes the block predicate,
            // or delete at the line's last column above one. The last column comes from the helper
            // that returns a line's final position.
            atBlockEdge =
                    (__xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x._xx___x__x___x__x_x_____ == 0 && caretLine > 0
                    && _xx_xx_x_x_x_xxxx_xx_x_._x__xxx_x_xx__xxx__xx__(caretLine - 1)
                    ) && backward ||
                    (__xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x._xx___x__x___x__x_x_____ == _xx_xx_x_x_x_xxxx_xx_x_.___x__x_xx__x_xxx_xxxxx(caretLine)._xx___x__x___x__x_x_____ && caretLine < _xx_xx_x_x_x_xxxx_xx_x_._xx___xx___xx_xx_x___xx - 1
                    && _xx_xx_x_x_x_xxxx_xx_x_._x__xxx_x_xx__xxx__xx__(caretLine + 1)
                    && !backward);
            // Merging needs the merge flag or force, a true result for the caret position, a false
            // result from the pair check, and no block edge. Block edges always take the plain
            // delete path.
            mergeLines = (_x_xxx_xxxxxxxx_x_xx_x.____xxx__xx___x_x__xxx || force)
                && _xx_xx_x_x_x_xxxx_xx_x_._x_x__x_x_x__xxxx__xxx_(__xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x)
                && !_xx_xx_x_x_x_xxxx_xx_x_._xx_xxxx__x_x_____x__(__xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x, __xxx__xxxxxx_xx__xxxx_._x____x__x__x_x_xx_____, out _)
                && !atBlockEdge;
            // Range deletion takes both selection positions. If the table helper handles the
            // range, the method ends here.
            if (__xxx__xxxxxx_xx__xxxx_._______x____xx___x_xxx_)
            {
                start = __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x;
                end = __xxx__xxxxxx_xx__xxxx_._x____x__x__x_x_xx_____;
                if (___xxxx_xx_xxxx_____xx_x(start, end))
                    return;
                // For a range across lines, a flagged start line widens to column 0 and a flagged
                // end line widens to the end of that line.
                if (start.__xx__xxx___x__x_x_____ != end.__xx__xxx___x__x_x_____)
                {
                    if (_xx_xx_x_x_x_xxxx_xx_x_._____xx____x______x__x_x(start.__xx__xxx___x__x_x_____))
                        start = new _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_(start.__xx__xxx___x__x_x_____, 0);
                    if (_xx_xx_x_x_x_xxxx_xx_x_._____xx____x______x__x_x(end.__xx__xxx___x__x_x_____))
                        end = _xx_xx_x_x_x_xxxx_xx_x_.___x__x_xx__x_xxx_xxxxx(end.__xx__xxx___x__x_x_____);
                }
            }
            else if (!mergeLines)
            {
                // Plain caret deletion steps one offset from the anchor and snaps the result. At a
                // block edge, start becomes column 0 of the line above the stepped position.
                if (backward)
                {
                    start = _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_._xxx___x_____x___xx__xxx(anchor, -1);
                    if (atBlockEdge)
                        start = new _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_(start.__xx__xxx___x__x_x_____ - 1, 0);
                    else
                        start = _x_xxx_xxxxxxxx_x_xx_x.___xx_x__xxxx__xxxx____(start, SnapMode.__x____x____xx__x__x_x__, _xxx_xx__x_xx_x_xx_xx_, true, false, false);
                    end = anchor;
                }
                else
                {
                    // Mirrors the backward case. At a block edge, end becomes the last position of
                    // the line below the stepped position.
                    end = _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_._xxx___x_____x___xx__xxx(anchor, 1);
                    if (atBlockEdge)
                        end = _xx_xx_x_x_x_xxxx_xx_x_.___x__x_xx__x_xxx_xxxxx(end.__xx__xxx___x__x_x_____ + 1);
                    else
                        end = _x_xxx_xxxxxxxx_x_xx_x.___xx_x__xxxx__xxxx____(end, SnapMode.__x___xxxx_x_xxxxxxxx_, _xxx_xx__x_xx_x_xx_xx_, true, false, false);
                    start = anchor;
                }
            }
            // Saved so that a delete which changes nothing can restore the range exactly.
            oldRange = __x__xxxxx_xxxxxx_xxx___;
            if (mergeLines)
            {
                _xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx range;
                if (start != _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x)
                {
                    var selection = new _xxx__x_x__x_xxxx_xxxx._xx___xx_xxx____x___();
                    selection._x___xx_x_xx_xx__x_x____ = selection._xxx___xxx__x___x_x____ = start;
                    selection.__x___x_x_x_x_xx____x_ = end;
                    range = new _xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx(selection);
                }
                else
                    range = _x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x;
                // changed is set to true unconditionally here, so only the plain delete path can
                // reach the restore below.
                _x_xxx_xxxxxxxx_x_xx_x._x_xx__x_xx__xx_x_xx_xx_._x_xxx____xxxx__xxxx__x_(range, backward, atBlockEdge);
                changed = true;
            }
            else
            {
                // All three selection positions collapse to start before deleting, so the caret
                // lands where the removed text began.
                __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____ = __xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____ = __xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ = start;
                _xx_xx_x_x_x_xxxx_xx_x_._xx__xxx__xx_xx_xxx__x_x(start, end, oldRange, out changed, atBlockEdge);
            }
            if (!changed)
            {
                __x__x_x____xxxxx__xxx_x(oldRange, false);
                return;
            }
            if (_xx_x_xxx__xxx_xx__x_x_._x____x_xxxxxx___xxx__x)
                _x___x__xx_xx_x__xxx__xx(__x__xxxxx_xxxxxx_xxx___, false, false);
            // The caret rectangle is recomputed after every change that was not rolled back.
            ___xx_xxxxxxxxx__xx___x_();
        }
        internal void _xx_xxx_xx_x_xxxxx_x___(_xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ from, _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ to, out int minCol, out int minRow, out int maxCol, out int maxRow)
        {
            // Passes straight through to the shared bounds helper. Its boolean result is dropped
            // and only the out values reach the caller.
            _x_x___x__x__x_x_x__xxx.___x__xxxxx___xx__xxx_(from, to, out minCol, out minRow, out maxCol, out maxRow);
        }
        bool ___xxxx_xx_xxxx_____xx_x(_xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ from, _xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ to)
        {
            if (_x_x___x__x__x_x_x__xxx.___x__xxxxx___xx__xxx_(from, to, out int minCol, out int minRow, out int maxCol, out int maxRow))
            {
                // Column bounds are shifted down by one before they index table columns. Row
                // bounds are used as returned.
                --minCol;
                --maxCol;

                _xxx__x_x__x_xxxx_xxxx._x_x______xxxxx_x_xxxxxx.___x_xxxx_x__xxxxx__x_x_(_x_xxx_xxxxxxxx_x_xx_x, __x__x_x_____x_xxxx___, from.__xx__xxx___x__x_x_____, new System.Action<_xxx__x_x__x_xxxx_xxxx._x_x______xxxxx_x_xxxxxx>((table) =>
                {
                    // A range spanning every column removes whole rows. Removal is always at
                    // minRow, once per row, because each removal shifts the later rows up; rows 2
                    // to 4 means index 2 is removed three times.
                    if (minCol == 0 && maxCol == table.__x_xxx_x__x_x_x___x__ - 1)
                    {
                        for (int s = minRow; s <= maxRow; s++)
                            table.__xx__x_x_xx_x__xxx_x__(minRow);
                    }
                    else
                    if ((minRow == 0 || (minRow == 1 && table.____xx_xx__xxx______xx_x))
                        && maxRow == table._xx__xx__xxxxx_x__x__xx - 1)
                    {
                        // A range covering every row from 0 (or from 1 when the table flag above
                        // is set) to the last row removes whole columns, repeatedly at minCol.
                        for (int s = minCol; s <= maxCol; s++)
                            table._xxxxx___xx_x_xxx___x_x_(minCol);
                    }
                    else
                    {
                        bool rowRemoved = false;
                        // A single row selected from column 0 up to the split count minus three
                        // removes that row. For example, a split of 6 parts makes maxCol 3 the
                        // trigger.
                        if (minRow == maxRow && minCol == 0)
                        {
                            int cellCount = _xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x.__x_x_xxx_x_xxxx___xx_x_(_xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(from.__xx__xxx___x__x_x_____), false).Length;
                            if (maxCol == cellCount - 3)
                            {
                                rowRemoved = true;
                                table.__xx__x_x_xx_x__xxx_x__(minRow);
                            }
                        }
                        if (!rowRemoved)
                        {
                            // Otherwise every cell in the rectangle is set to an empty string, and
                            // the table is notified once after both loops.
                            for (int x = minCol; x <= maxCol; x++)
                            {
                                for (int y = minRow; y <= maxRow; y++)
                                    table.____xxxxxxxx_x_xxxxx_xx_(x, y, "");
                            }
                            table._xx___xxxxx_x__x_x__x_xx();
                        }
                    }
                    // When the table flags allow it and columns remain, a call is made at the
                    // top-left cell of the affected range.
                    if (table._x__xxxxx___xxx_x_x__xxx && !table.____xx__x_xx_xxx__xxx_x_ && table.__x_xxx_x__x_x_x___x__ > 0)
                        table.____xxx_xx_xxx_x___x____(minCol, minRow);
                }));
                // true tells the delete method that the table edit replaced the normal delete and
                // it must stop.
                return true;
            }
            return false;
        }

        public void ___xx_xxxxxxxxx__xx___x_()
        {
            // Bottom moves down by offsetY, a field and scroll, and top is set from the new
            // bottom. With bottom 100, offsetY 5, field 10, scroll 20 and optionsHeight 30, bottom
            // becomes 135 and top becomes 85.
            var caretRect = _x_x___x__x__x_x_x__xxx._xxxx___x____xxx_xx___(__xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____, out float optionsHeight, out float offsetY, out ___xxx__xxx__x__x_xx__x_ _);
            float scroll = __x__xx__xxx___xxxxx_x_x;
            caretRect.Bottom += offsetY + _xxxxx__x__x__x__xxx_xxx + scroll;
            caretRect.Top = caretRect.Bottom - optionsHeight - scroll;
            // The adjusted rectangle, not the raw caret rectangle, is passed on.
            _x_____xx_xxx___x_xxx_xx._xx__x__x_xx__x__x__x___(caretRect);
        }
        public void _xxxx__x___xx_xx__x___x(float height)
        {
            // Builds the same rectangle as the method above before resizing it.
            var caretRect = _x_x___x__x__x_x_x__xxx._xxxx___x____xxx_xx___(__xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____, out float optionsHeight, out float offsetY, out ___xxx__xxx__x__x_xx__x_ _);
            float scroll = __x__xx__xxx___xxxxx_x_x;
            caretRect.Bottom += offsetY + _xxxxx__x__x__x__xxx_xxx + scroll;
            caretRect.Top = caretRect.Bottom - optionsHeight - scroll;

            SKRect SelectionArea = caretRect;

            // Recentres the rectangle on its midpoint with the requested height. A rectangle from
            // 85 to 135 with height 40 becomes 90 to 130.
            float middleY = (SelectionArea.Top + SelectionArea.Bottom) / 2;
            float radiusY = (float)(height * 0.5f);
            SelectionArea.Top = middleY - radiusY;
            SelectionArea.Bottom = middleY + radiusY;
            _x_____xx_xxx___x_xxx_xx._xx__x__x_xx__x__x__x___(SelectionArea);
            // Called with the line of the selection position used as the caret rectangle's source.
            _xx__x____xx__xx__xxx(__xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____.__xx__xxx___x__x_x_____);
        }
        public void _x_x___x___xx_xxx__x__xx(_xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ position)
        {
            var selection = __xxx__xxxxxx_xx__xxxx_;
            // Sets all three selection positions to position, which collapses any range to a
            // caret.
            __xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____ = __xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ = position;
            selection._x___xx_x_xx_xx__x_x____ = position;
        }
        void _x___x__________xx___xx(_xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx range)
        {
            // Forwards the range to the selection without the reset and scrolling done by the
            // method below.
            __xxx__xxxxxx_xx__xxxx_._x__x__x_x____xx__x_x_x(range);
        }
        public void __x__x_x____xxxxx__xxx_x(_xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx range, bool keepScroll)
        {
            // The reset runs before the range is applied.
            _x___x___xxxx_x_xx_x____();
            __xxx__xxxxxx_xx__xxxx_._x__x__x_x____xx__x_x_x(range);
            // keepScroll false passes true as the first argument of the scroll call. Both branches
            // pass true as the second argument.
            if(!keepScroll)
                __xxxxx__x_xxx____x___x(true, true);
            else
                __xxxxx__x_xxx____x___x(false, true);
        }


        /// <summary>
        /// Read-only view of a flag held by the object referenced here.
        /// </summary>
        public bool _xxxxx______x_x____xxx_x { get => _x_xxx_xxxxxxxx_x_xx_x._xxx_x_x___xx____xxx_xxx; }

        /// <summary>
        /// Only this class can assign it.
        /// </summary>
        public object _xxxxx_xxxx__x___xxxx_xx { get; private set; }
    }
}
