/*
 * Computes a text span on one side of the caret, or takes the current selection, and applies an
 * edit to it; the backward flag picks the side. The main method first returns early at several
 * boundaries between rows that satisfy a row predicate and ordinary rows. It may then adjust the
 * selection and derive start and end positions. From there it either hands a range to a bulk
 * operation or collapses the selection onto start and calls the row-level edit. When nothing
 * changed it restores the captured range; otherwise it may run a follow-up and passes the caret
 * rectangle on. Helpers cover grid-cell spans, the caret rectangle, and setting or restoring the
 * selection.
 */
namespace Ixlerio._x___x_x____x___x____x__
{
    using System;
    using System.Text.RegularExpressions;
    using Ixlerio._x_x_xx__x__x_xxxxx___;

    public partial class _xxxxxxx__xxx_x_x_xx_xx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// backward picks the side of the caret; extendSelection only matters when the selection
        /// flag is off; force lets the size check behind tooLarge apply even when the document's
        /// own flag for it is off.
        /// </summary>
        public void _xxx_x__xx_x__x_xx_x__x(
            bool backward,
            bool extendSelection,
            bool force = false
        )
        {
            // Called first on every path, including all the early returns below.
            __xxxxx_xx_xx_xxxx______();

            // Backward edits work from one selection end, forward edits from the other; only this
            // end's row and column drive the boundary checks.
            _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx caret =
                backward
                    ? _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx
                    : _xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x;
            int row = caret.__x_x_xxx_x_xxxxx__x_xx;
            // Boundary checks run only when the selection flag is off; with it set, the span comes
            // from the selection ends further down.
            if (!_xxx____xx_x_xx__xxxxx.__xxxxx__x_x__x__xx_)
            {
                string lineText = ____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(row);
                // Rows matching this predicate have a prefix whose length is parsed off, and the
                // caret column is compared against text length minus prefix as the row's end.
                // Example: text length 12 with prefix 4 gives contentLength 8.
                if (____xxx_x___x____x_x__._x__xxx___x___xx____x_x_(row))
                {
                    _x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._x_xx_x__xx___x_x______x(
                        lineText, out _, out int prefixLength
                    );
                    int contentLength = lineText.Length - prefixLength;
                    // At column 0 going backward, the edit stops if the previous row also matches
                    // the predicate or has any text, so it only proceeds into an empty ordinary
                    // row; row 0 skips this check.
                    if (caret.__x__x___xxx_x_____xxx_ == 0)
                    {
                        if (backward && row > 0)
                        {
                            if (____xxx_x___x____x_x__._x__xxx___x___xx____x_x_(row - 1))
                            {
                                return;
                            }

                            if (____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(row - 1).Length > 0)
                            {
                                return;
                            }
                        }
                    }
                    else if (
                        caret.__x__x___xxx_x_____xxx_ == contentLength
                        && !backward
                        && row < ____xxx_x___x____x_x__._xxx__x_x__xxx__x_xx_x - 1
                    )
                    {
                        // Mirror of the start-of-row case: at the content end going forward with a
                        // following row present, stop unless the next row is an ordinary empty
                        // row.
                        if (____xxx_x___x____x_x__._x__xxx___x___xx____x_x_(row + 1))
                        {
                            return;
                        }

                        if (____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(row + 1).Length > 0)
                        {
                            return;
                        }
                    }

                    // Each match's first group marks a column the edit must not cross: backward
                    // stops when the group sits just left of the caret, forward when it sits at
                    // the caret. Example: a backward edit from column 5 stops on a group at index
                    // 4.
                    foreach (Match match in _x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.______xx_xxx_____x_xx_x.Matches(
                        lineText
                    ))
                    {
                        if (backward)
                        {
                            if (match.Groups[1].Index == caret.__x__x___xxx_x_____xxx_ - 1)
                            {
                                return;
                            }

                            continue;
                        }

                        if (match.Groups[1].Index == caret.__x__x___xxx_x_____xxx_)
                        {
                            return;
                        }
                    }
                }
                else
                {
                    // For an ordinary non-empty row, stop when a forward edit at the row's end
                    // would reach a predicate row below, or a backward edit at column 0 would
                    // reach one above; empty rows pass through.
                    if (
                        ____xxx_x___x____x_x__._x__xxx___x___xx____x_x_(row + 1)
                        && !backward
                        && caret.__x__x___xxx_x_____xxx_ == lineText.Length
                        && lineText.Length != 0
                    )
                    {
                        return;
                    }

                    if (
                        ____xxx_x___x____x_x__._x__xxx___x___xx____x_x_(row - 1)
                        && backward
                        && caret.__x__x___xxx_x_____xxx_ == 0
                        && lineText.Length != 0
                    )
                    {
                        return;
                    }
                }
            }

            // These calls run after caret was read at the top but before the anchor is read below,
            // so wholeLine and tooLarge see the selection as these calls leave it.
            if (!_xxx____xx_x_xx__xxxxx.__xxxxx__x_x__x__xx_ && extendSelection)
            {
                if (backward)
                {
                    _xxxx_x__xx_x_x__xxx_xx(
                        _x_xxx___x___x_x_x_xx_x_._x__xxxxx_x_xx_xx__x__x,
                        true,
                        true
                    );
                }
                else
                {
                    // Records one state before the forward call; the third call runs only if that
                    // state was off beforehand and the second state is on afterwards.
                    bool wasSet = ____xxx_x___x____x_x__._x___x_x__x__xxxx_x_x_(
                        _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._xxx__x_xx__xx______x_x
                    );
                    _xxxx_x__xx_x_x__xxx_xx(
                        _x_xxx___x___x_x_x_xx_x_.__xx__x_xxxx__x___x__x__,
                        true,
                        true
                    );
                    if (
                        !wasSet
                        && ____xxx_x___x____x_x__._x___x_x__x__xxxx_x_x_(
                            _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._x_x_x________xxxx_xx_x_
                        )
                    )
                    {
                        _xxxx_x__xx_x_x__xxx_xx(
                            _x_xxx___x___x_x_x_xx_x_._xx_xxxx_x_xxx____x_x___,
                            true,
                            true
                        );
                    }
                }
            }

            _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx start = _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx.None;
            _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx end = _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx.None;
            // wholeLine holds in two mirrored cases: a backward edit from column 0 of a row whose
            // predecessor satisfies the second row predicate, or a forward edit from the row-end
            // column of a non-last row whose successor satisfies it. Example: anchor at row 3,
            // column 0, going backward with row 2 satisfying it gives true.
            int anchorRow = _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_.__x_x_xxx_x_xxxxx__x_xx;
            bool wholeLine = (
                    _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_.__x__x___xxx_x_____xxx_ == 0
                    && anchorRow > 0
                    && ____xxx_x___x____x_x__._xx____xx__x_x_x_xxx_xxx(anchorRow - 1)
                    && backward
                )
                || (
                    _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_.__x__x___xxx_x_____xxx_
                    == ____xxx_x___x____x_x__.__x__xx__x_xxx__xxx__xx(
                        anchorRow
                    ).__x__x___xxx_x_____xxx_
                    && anchorRow < ____xxx_x___x____x_x__._xxx__x_x__xxx__x_xx_x - 1
                    && ____xxx_x___x____x_x__._xx____xx__x_x_x_xxx_xxx(anchorRow + 1)
                    && !backward
                );

            // tooLarge needs the document flag or force, the anchor check to succeed, the
            // anchor-to-other check to fail and wholeLine to be false; it routes the edit to the
            // bulk operation instead of the row-level one.
            bool tooLarge = (_xxxx___x__x__xx_xx._xxx___x_xxxx_x__x__x_x_ || force)
                            && ____xxx_x___x____x_x__._xxx__________xxxx_(
                                _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_
                            )
                            && !____xxx_x___x____x_x__._x_xxxx_x_x_xxxx_xx_x_(
                                _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_,
                                _xxx____xx_x_xx__xxxxx._xx_x__x_xx_x_x___x_____,
                                out _x_x_xx__x__x_xxxxx___._x___x___x___x__x___x__x _
                            )
                            && !wholeLine;
            // With the selection flag set, the selection ends form the span; when the helper
            // reports it handled the span, the method returns without the final caret-rectangle
            // call.
            if (_xxx____xx_x_xx__xxxxx.__xxxxx__x_x__x__xx_)
            {
                start = _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_;
                end = _xxx____xx_x_xx__xxxxx._xx_x__x_xx_x_x___x_____;
                if (______x_x__xx___x_x___x(start, end))
                {
                    return;
                }

                // Across several rows, a start on a predicate row snaps to its column 0 and an end
                // on one snaps to that row's end position, so prefixed rows at the edges are taken
                // whole.
                if (start.__x_x_xxx_x_xxxxx__x_xx != end.__x_x_xxx_x_xxxxx__x_xx)
                {
                    if (____xxx_x___x____x_x__._x__xxx___x___xx____x_x_(start.__x_x_xxx_x_xxxxx__x_xx))
                    {
                        start = new _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(
                            start.__x_x_xxx_x_xxxxx__x_xx,
                            0
                        );
                    }

                    if (____xxx_x___x____x_x__._x__xxx___x___xx____x_x_(end.__x_x_xxx_x_xxxxx__x_xx))
                    {
                        end = ____xxx_x___x____x_x__.__x__xx__x_xxx__xxx__xx(
                            end.__x_x_xxx_x_xxxxx__x_xx
                        );
                    }
                }
            }
            else if (!tooLarge)
            {
                // Without a selection, tooLarge leaves start and end as None; otherwise the span
                // runs from one step before the caret to the caret, or from the caret to one step
                // after.
                if (backward)
                {
                    start = _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx._x__xx___x__x___x(caret, -1);
                    // wholeLine widens the stepped position to column 0 of the row above it;
                    // otherwise the position goes through the document's adjustment for this
                    // direction.
                    if (wholeLine)
                    {
                        start = new _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(
                            start.__x_x_xxx_x_xxxxx__x_xx - 1,
                            0
                        );
                    }
                    else
                    {
                        start = _xxxx___x__x__xx_xx.__x___x______xxx_xxx_xxx(
                            start,
                            _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____,
                            _xx__xx_x_x__xx_x____,
                            true,
                            false,
                            false
                        );
                    }

                    end = caret;
                }
                else
                {
                    end = _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx._x__xx___x__x___x(caret, 1);
                    if (wholeLine)
                    {
                        // Forward whole-line widening jumps to the end position of the row after
                        // the stepped one.
                        end = ____xxx_x___x____x_x__.__x__xx__x_xxx__xxx__xx(
                            end.__x_x_xxx_x_xxxxx__x_xx + 1
                        );
                    }
                    else
                    {
                        end = _xxxx___x__x__xx_xx.__x___x______xxx_xxx_xxx(
                            end,
                            _____x__xx__x_xx_____xx_.__x__xxx_xx_xx__x___xx_,
                            _xx__xx_x_x__xx_x____,
                            true,
                            false,
                            false
                        );
                    }

                    start = caret;
                }
            }

            // Read before any selection change so it can be restored when nothing changes.
            _x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ range = _xxx_xxxx_xx__x_x__x_xx_;
            bool changed;
            // The bulk path builds its range from start and end only when start was set, which
            // here happens only on the selection path; otherwise it uses the document's own range,
            // and it always counts as a change.
            if (tooLarge)
            {
                _x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ deleteRange;
                if (start != _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx.None)
                {
                    var selection = new _x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_();
                    selection._xxxx_x_x_x__xx_____xx = selection.__xx_____xx_x_xxx_xxx__x = start;
                    selection._xxxxx_xxx__xx_x__x__ = end;
                    deleteRange = new _x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_(selection);
                }
                else
                {
                    deleteRange = _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx;
                }

                _xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x.__xx______x___xxx_x_xxxx(
                    deleteRange,
                    backward,
                    wholeLine
                );
                changed = true;
            }
            else
            {
                // Collapses all three selection positions onto start before the row-level edit,
                // which reports through changed whether anything changed.
                _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx =
                    _xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x =
                        _xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__ = start;
                ____xxx_x___x____x_x__._xxx_xx___xxx_xx_xx_xxx(start, end, range, out changed, wholeLine);
            }

            // On no change the captured range is restored with scroll false, and the final
            // caret-rectangle call is skipped.
            if (!changed)
            {
                __x_xxxxxxxxxxxx__x_x_x_(range, false);
                return;
            }

            // This follow-up reads the range field again after the edit, not the value held in
            // range.
            if (_x_x_____xx__xx_x____x_x._xx__x_x___xx_x_xxx_x_)
            {
                __x__x_xx___x__x_x__xx__(_xxx_xxxx_xx__x_x__x_xx_, false, false);
            }

            // Every changed path ends by passing the caret rectangle on.
            _xx___xx_x_x___xxx___x__();
        }

        /// <summary>
        /// Forwards to the static bounds helper, which fills all four outputs.
        /// </summary>
        internal void ____xx_x_x___x__x__x_xxx(_x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx from, _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx to, out int minColumn, out int minRow, out int maxColumn, out int maxRow)
        {
            _x__x__xx_x_x_x_xxxx____.__xx___x_______xxxx_xx(from, to, out minColumn, out minRow, out maxColumn, out maxRow);
        }

        /// <summary>
        /// Returns true when the bounds helper succeeds for the two positions, after running the
        /// grid edit, and the caller then stops. Both columns are shifted down by one first, so a
        /// bound of 1 becomes 0 in the checks below.
        /// </summary>
        bool ______x_x__xx___x_x___x(_x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx from, _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx to)
        {
            if (_x__x__xx_x_x_x_xxxx____.__xx___x_______xxxx_xx(from, to, out int minColumn, out int minRow, out int maxColumn, out int maxRow))
            {
                minColumn--;
                maxColumn--;
                _x_x_xx__x__x_xxxxx___._xx___x_x__xx_xxx_xx____.__x__xxx_xx__x_xxx_xxxx(_xxxx___x__x__xx_xx, _xxx___xx_xx_x_x_xxxxxxx, from.__x_x_xxx_x_xxxxx__x_xx, (_x_x_xx__x__x_xxxxx___._xx___x_x__xx_xxx_xx____ table) =>
                {
                    // A span covering every column removes rows: each pass uses minRow, not k, and
                    // runs maxRow - minRow + 1 times. Example: rows 2 to 4 make three calls at row
                    // 2.
                    if (minColumn == 0 && maxColumn == table.______xxxxxx__xxx___x_x - 1)
                    {
                        for (int k = minRow; k <= maxRow; k++)
                        {
                            table._x__xx_x__x___xx____xxx_(minRow);
                        }
                    }
                    else if ((minRow == 0 || (minRow == 1 && table.__x__xx__xxx__x_x____x__)) && maxRow == table.___x_xxxx_xx_xx_xx_____ - 1)
                    {
                        // Reached when the span covers all rows from 0, or from 1 when the table
                        // flag is set, up to the last; columns are removed the same way, always at
                        // minColumn.
                        for (int j = minColumn; j <= maxColumn; j++)
                        {
                            table.__xxxxxx__xx_xxx_xxx___(minColumn);
                        }
                    }
                    else
                    {
                        bool handled = false;
                        // A single row starting at column 0 also counts as a full-row removal when
                        // maxColumn equals the processed line text length minus 3. Example: length
                        // 10 and maxColumn 7 remove the row.
                        if (minRow == maxRow && minColumn == 0)
                        {
                            int length = _x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.__x_x___x_xxx__xx_xxxxxx(____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(from.__x_x_xxx_x_xxxxx__x_xx), false).Length;
                            if (maxColumn == length - 3)
                            {
                                handled = true;
                                table._x__xx_x__x___xx____xxx_(minRow);
                            }
                        }
                        if (!handled)
                        {
                            // Otherwise every cell in the rectangle is set to an empty string,
                            // then the table method below runs once.
                            for (int j = minColumn; j <= maxColumn; j++)
                            {
                                for (int i = minRow; i <= maxRow; i++)
                                {
                                    table._x__x_xxxxxxx_xx__xx(j, i, "");
                                }
                            }
                            table.__xx_xxxxx_xx___xx___xxx();
                        }
                    }
                    // When the two table flags allow it and columns remain, the method is called
                    // with the span's top-left column and row after the edit.
                    if (table.__x_x_x____x______xxx_x && !table._xxxx_x_x__x_x_x___x_x__ && table.______xxxxxx__xxx___x_x > 0)
                    {
                        table._____x__xx_xxx_xxxx__x_(minColumn, minRow);
                    }
                });
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the rectangle for the first selection end from a base rectangle, line height and
        /// offset. Bottom grows by offset, a field and padding, and top is bottom minus height
        /// minus padding. Example: bottom 100, offset 4, field 2, padding 6 and height 20 give
        /// bottom 112 and top 86.
        /// </summary>
        public void _xx___xx_x_x___xxx___x__()
        {
            SkiaSharp.SKRect rect = _x__x__xx_x_x_x_xxxx____._xx_x__xx___xx_x_xx__x_(_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx, out float height, out float offset, out ____xx_x___xxxxx_x___x_x _);
            float padding = _x____xxx_x_x__x____xx;
            rect.Bottom += offset + __x__xxx_xxxxxxxx____x_ + padding;
            rect.Top = rect.Bottom - height - padding;
            ____x__x_x____x___xx_xx_._x_xx_xx_xx___x_x___(rect);
        }

        /// <summary>
        /// Builds the same rectangle as above, then resizes it vertically to size around its middle
        /// before passing it on, followed by a call with the caret row. Example: top 86, bottom 112
        /// and size 10 give center 99 and a span of 94 to 104.
        /// </summary>
        public void __x__xx_x___x_xx___x_(float size)
        {
            SkiaSharp.SKRect rect = _x__x__xx_x_x_x_xxxx____._xx_x__xx___xx_x_xx__x_(_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx, out float height, out float offset, out ____xx_x___xxxxx_x___x_x _);
            float padding = _x____xxx_x_x__x____xx;
            rect.Bottom += offset + __x__xxx_xxxxxxxx____x_ + padding;
            rect.Top = rect.Bottom - height - padding;
            SkiaSharp.SKRect skrect = rect;
            float center = (skrect.Top + skrect.Bottom) / 2f;
            float half = size * 0.5f;
            skrect.Top = center - half;
            skrect.Bottom = center + half;
            ____x__x_x____x___xx_xx_._x_xx_xx_xx___x_x___(skrect);
            ___xxxx___x_xxxxxxx_xxx(_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx.__x_x_xxx_x_xxxxx__x_xx);
        }

        /// <summary>
        /// Sets all three selection positions to cell through one chained assignment.
        /// </summary>
        public void ___x_____x__xx___x__x__x(_x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx cell)
        {
            _x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_ selection = _xxx____xx_x_xx__xxxxx;
            _x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx value;
            _xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x = (value = (_xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__ = cell));
            selection._xxxx_x_x_x__xx_____xx = value;
        }

        /// <summary>
        /// Applies the range to the selection without the calls that the public variant makes
        /// before and after.
        /// </summary>
        void _xx__xxxx_x_x_xx__x_x___(_x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ range)
        {
            _xxx____xx_x_xx__xxxxx.__xx_x__xx_xx__xx__x_x__(range);
        }

        /// <summary>
        /// Runs a preparatory call, applies the range, then passes !scroll as the first flag, so
        /// scroll false passes true.
        /// </summary>
        public void __x_xxxxxxxxxxxx__x_x_x_(_x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ range, bool scroll)
        {
            __x_xxx_x_xx_xx____xx_x_();
            _xxx____xx_x_xx__xxxxx.__xx_x__xx_xx__xx__x_x__(range);
            _x__x_xxxx_xx___xx_x_xx(!scroll, true);
        }

        public bool __x_x_xx_xx_xx_xxxx_xxxx => _xxxx___x__x__xx_xx._____xxxxx_x__xx_xxxxxx;

        public object _xxx_x__xxx_xx__________ { get; private set; }
    }
}
