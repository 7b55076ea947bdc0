/*
 * Deletes one step from the caret or the current selection in an editable sheet, and places the
 * caret or shows its line rectangle. The delete entry point first returns early for deletes that
 * touch rows passing a row predicate, may widen the selection, then picks a start and end: from
 * the selection, from one step beside the caret, or left at a sentinel. That span goes either to
 * the object whose flag gates useOrganizer or to the document's own delete call. A selection that
 * maps onto a table range is handled by the table helper instead, and the delete stops there.
 * After a change, the caret's padded line rectangle is passed on to another component.
 */
namespace Ixlerio.__xxxxx__x______x____xx {
    public partial class ___x__x_x__xx_x__x_xxx_: IIxlerioSheet, System.IDisposable {
        /// <summary>
        /// Backward deletes before the caret and forward deletes after it; force lets the organizer
        /// path run even when the organizer's own flag is clear. Any guard below that matches
        /// returns without changing anything.
        /// </summary>
        public void ____xxx__x__x__x_x_x___(bool backward, bool expandSelection, bool force = false){
            _x____xx___x_xxxx_xx___x();
            // Backward measures from one position field of the selection data and forward from
            // another; the guards and the stepped span below both use this caret.
            var caret = backward ? _x_xxxxx_x__x_xx______xx._xxx____xxx___x_x__x : _x_xxxxx_x__x_xx______xx.___xx_x_xx__x_x______xx;
            int row = caret._xxx_x_x_x_x_xxx____xx;
            // The guards apply only when the selection-state flag is clear; when it is set, the
            // selection itself becomes the span to delete.
            if (!_x_xxxxx_x__x_xx______xx._x_xxx___x_x_x___x_x__x_) {
                string lineText = _x___x__xx_xxxx__x__x_.__x_xxxx_xx_xxx__x_x___(row);
                // 忽略上下一行存在公式且有相同引用范围的输入
                if (_x___x__xx_xxxx__x__x_.__x_____x__x_x_xxxx_x_xx(row)) {
                    int headLength, tailStart;
                    Ixlerio._xxx_x__xxx___x___x_xxx._x_x_x__xxxx_xx__x_x____.__x___xx___xxx__x_x_xxx(lineText, out headLength, out tailStart);
                    // Counts the characters after tailStart. For example, a 12-character line with
                    // tailStart 9 gives a tailLength of 3.
                    int tailLength = lineText.Length - tailStart;
                    // At column 0, a backward delete would join this row to the previous one. It
                    // goes ahead only when the previous row fails the row predicate and is empty,
                    // so a previous row holding text, or one passing the predicate, stops it.
                    if (caret._x____xx_xx___x___x__xxx == 0) {
                        if (backward && row > 0) {
                            if (!_x___x__xx_xxxx__x__x_.__x_____x__x_x_xxxx_x_xx(row - 1)) {
                                if (_x___x__xx_xxxx__x__x_.__x_xxxx_xx_xxx__x_x___(row - 1).Length > 0) {
                                    return;
                                }
                            } else {
                                return;
                            }
                        }
                    } else if (caret._x____xx_xx___x___x__xxx == _x___x__xx_xxxx__x__x_.____xxxxxx_x____xxx_xxx(row)._x____xx_xx___x___x__xxx && !backward && row < _x___x__xx_xxxx__x__x_.____x_x_x_x_xx_x_xx_x__ - 1) {
                        // Forward mirror at the end of the row, which would join the next row: the
                        // next row must fail the predicate and be empty. The row-count bound
                        // excludes the last row.
                        if (!_x___x__xx_xxxx__x__x_.__x_____x__x_x_xxxx_x_xx(row + 1)) {
                            if (_x___x__xx_xxxx__x__x_.__x_xxxx_xx_xxx__x_x___(row + 1).Length > 0) {
                                return;
                            }
                        } else {
                            return;
                        }
                    }
                    // Any match whose first group starts exactly where the delete lands stops it.
                    // With the caret at column 5, a group at index 4 blocks a backward delete and
                    // a group at index 5 blocks a forward one.
                    foreach(System.Text.RegularExpressions.Match match in Ixlerio._xxx_x__xxx___x___x_xxx._x_x_x__xxxx_xx__x_x____.____x__x____x___xx_____.Matches(lineText)) {
                        if (backward) {
                            if (match.Groups[1].Index == caret._x____xx_xx___x___x__xxx - 1) {
                                return;
                            }
                        } else if (match.Groups[1].Index == caret._x____xx_xx___x___x__xxx) {
                            return;
                        }
                    }
                } else {
                    // 下一行存在公式 禁止输入
                    if (_x___x__xx_xxxx__x__x_.__x_____x__x_x_xxxx_x_xx(row + 1) && !backward && caret._x____xx_xx___x___x__xxx == lineText.Length && lineText.Length != 0) {
                        // Both checks skip empty lines, so an empty row beside a predicate row can
                        // still be removed.
                        return;
                    }
                    // 上一行存在公式 禁止输入
                    if (_x___x__xx_xxxx__x__x_.__x_____x__x_x_xxxx_x_xx(row - 1) & backward && caret._x____xx_xx___x___x__xxx == 0 && lineText.Length != 0) {
                        return;
                    }
                }
            }
            // With no selection, expandSelection widens the selection before the span is chosen.
            // Backward makes one call; forward makes a second call only when the coverage check
            // was false before the first call and a second check on the organizer's range is true
            // after it.
            if (!_x_xxxxx_x__x_xx______xx._x_xxx___x_x_x___x_x__x_ && expandSelection) {
                if (backward) {
                    ___xxxx__x_x__x_xx_xxxx(__x___x_x_xx_xxx_x__x_x_.___x_xxx_xx__x_xxxxx_xx, true, true);
                } else {
                    var coveredBefore = _x___x__xx_xxxx__x__x_._x_x_xxxx__xx___x_xxxx__(__xx__xxx___x__x_xx_x___._x_x__xxxxxxx_x__xx__x__.___xx___x__x_xx__xx_x_x_);
                    ___xxxx__x_x__x_xx_xxxx(__x___x_x_xx_xxx_x__x_x_._xx__x_x_x_x_x_x_x_xxxx_, true, true);
                    if (!coveredBefore && _x___x__xx_xxxx__x__x_._x_x_xxxx__xx___x_xxxx__(__xx__xxx___x__x_xx_x___._x_x__xxxxxxx_x__xx__x__._x_xxxxx__xxx__x_xxxxx)) {
                        ___xxxx__x_x__x_xx_xxxx(__x___x_x_xx_xxx_x__x_x_.__x_xxx__x_xxxxxx___xxx_, true, true);
                    }
                }
            }
            // Both ends start at a sentinel. In the organizer path with no selection they stay at
            // the sentinel, which tells the code below to reuse the organizer's existing range.
            Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ start = Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_._xx_____xx_xxxxxx__xxxx;
            Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ end = Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_._xx_____xx_xxxxxx__xxxx;
            var startRow = _x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x._xxx_x_x_x_x_xxx____xx;
            // Precedence groups this as (column 0, row above exists and passes the second
            // predicate, backward) or (line end, row below exists and passes it, forward). It is
            // measured from the same selection position that becomes start when a selection is
            // deleted.
            bool spansFormula = (_x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x._x____xx_xx___x___x__xxx == 0 && startRow > 0 && _x___x__xx_xxxx__x__x_.__x_x_x______x__xxxx_x(startRow - 1)) & backward || _x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x._x____xx_xx___x___x__xxx == _x___x__xx_xxxx__x__x_.____xxxxxx_x____xxx_xxx(startRow)._x____xx_xx___x___x__xxx && startRow < _x___x__xx_xxxx__x__x_.____x_x_x_x_xx_x_xx_x__ - 1 && _x___x__xx_xxxx__x__x_.__x_x_x______x__xxxx_x(startRow + 1) && !backward;
            {
                Ixlerio._xxx_x__xxx___x___x_xxx.__x___x_x_xxx__x_xxxxx_x conflict;
                // The organizer handles the delete only when its flag or force is set, the start
                // passes its check, the start-to-end check finds no conflict, and spansFormula is
                // false.
                bool useOrganizer = (__xx__xxx___x__x_xx_x___.__x___xx__x____xx_xxxxx | force) && _x___x__xx_xxxx__x__x_.___x___xx______x____xx__(_x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x) && !_x___x__xx_xxxx__x__x_.___xxx__x_____x_x___xx_(_x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x, _x_xxxxx_x__x_xx______xx.__x__xx_____xx______x___, out conflict) && !spansFormula;
                if (_x_xxxxx_x__x_xx______xx._x_xxx___x_x_x___x_x__x_) {
                    start = _x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x;
                    end = _x_xxxxx_x__x_xx______xx.__x__xx_____xx______x___;
                    // The table helper fully handles a selection that maps onto a table, so
                    // nothing further runs.
                    if(__x_xxxxx__xxxx__xxx___x(start, end)){
                        return;
                    }
                    // Across several rows, each end row that passes the row predicate is taken
                    // whole: the start row from column 0 and the end row up to its line end.
                    if (start._xxx_x_x_x_x_xxx____xx != end._xxx_x_x_x_x_xxx____xx) {
                        if (_x___x__xx_xxxx__x__x_.__x_____x__x_x_xxxx_x_xx(start._xxx_x_x_x_x_xxx____xx)) {
                            start = new Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_(start._xxx_x_x_x_x_xxx____xx, 0);
                        }
                        if (_x___x__xx_xxxx__x__x_.__x_____x__x_x_xxxx_x_xx(end._xxx_x_x_x_x_xxx____xx)) {
                            end = _x___x__xx_xxxx__x__x_.____xxxxxx_x____xxx_xxx(end._xxx_x_x_x_x_xxx____xx);
                        }
                    }
                } 
                else if (!useOrganizer) {
                    if (backward) {
                        // The backward span ends at the caret and starts one step before it. When
                        // spansFormula is set, the start moves to column 0 of the row above that
                        // step; otherwise it goes through the directional adjust call.
                        start = Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_.___xxxx__xxx__xxxxxxxxx(caret, -1);
                        if (spansFormula) {
                            start = new Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_(start._xxx_x_x_x_x_xxx____xx - 1, 0);
                        } else {
                            start = __xx__xxx___x__x_xx_x___._x_____xxxxxx_xx____x_(start, __x_x___x_xx_xx_____x_x._x___x_xxx_x_x__xxxx___, _xxx___xx______x_xx_____, true, false, false);
                        }
                        end = caret;
                    } else {
                        // The forward span starts at the caret and ends one step after it, or at
                        // the line end of the row below that step when spansFormula is set.
                        end = Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_.___xxxx__xxx__xxxxxxxxx(caret, 1);
                        if (spansFormula) {
                            end = _x___x__xx_xxxx__x__x_.____xxxxxx_x____xxx_xxx(end._xxx_x_x_x_x_xxx____xx + 1);
                        } else {
                            end = __xx__xxx___x__x_xx_x___._x_____xxxxxx_xx____x_(end, __x_x___x_xx_xx_____x_x._xx__x_xx___x_x__x__x___, _xxx___xx______x_xx_____, true, false, false);
                        }
                        start = caret;
                    }
                }

                // Saved so that a delete which changes nothing can put the selection back as it
                // was.
                var previousSelection = ___xx___x_x___xx_xxxx_;
                bool changed;
                if (useOrganizer) {
                    Ixlerio._xxx_x__xxx___x___x_xxx.__x__x___x_xxxxx_xxx__x_ range;
                    // A real start is wrapped in new selection data, with both caret fields set to
                    // start and the third field set to end. A start still at the sentinel reuses
                    // the organizer's current range.
                    if (start != Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_._xx_____xx_xxxxxx__xxxx) {
                        var selectionData = new Ixlerio._xxx_x__xxx___x___x_xxx._xx__x_xxxxxxx__xx___xx();
                        selectionData._xxx____xxx___x_x__x = selectionData.___xx_x_xx__x_x______xx = start;
                        selectionData.___xx_x_xxxxx_x_xxx_x_x_ = end;
                        range = new Ixlerio._xxx_x__xxx___x___x_xxx.__x__x___x_xxxxx_xxx__x_(selectionData);
                    } else {
                        range = __xx__xxx___x__x_xx_x___._x_x__xxxxxxx_x__xx__x__;
                    }
                    __xx__xxx___x__x_xx_x___._xxx_xx_x_x__x_xx_x_x___.______x_xx_xx___x_xx____(range, backward, spansFormula);
                    // The organizer call returns no result, so this path always counts as a
                    // change.
                    changed = true;
                } else {
                    // The selection collapses to start before the document delete, which reports
                    // through changed whether anything was removed.
                    _x_xxxxx_x__x_xx______xx._xxx____xxx___x_x__x = _x_xxxxx_x__x_xx______xx.___xx_x_xx__x_x______xx = _x_xxxxx_x__x_xx______xx.___xx_x_xxxxx_x_xxx_x_x_ = start;
                    _x___x__xx_xxxx__x__x_.__xx_xxx__xxxxxxx_x_x__(start, end, previousSelection, out changed, spansFormula);
                }
                if (!changed) {
                    // Restoring with suppress false means the restore method's follow-up call gets
                    // true as its first argument.
                    _x_xx_x_x_x_xxxx__x_xxxx(previousSelection, false);
                    return;
                }
                // The extra call, passed the current selection value, runs only when this external
                // flag is set.
                if (_____x__x__x_x_xxxxxx_x.____xx_x________xxxxxx) {
                    __xx_xxx_____xxx_x_x___(___xx___x_x___xx_xxxx_, false, false);
                }
                _xxx___xxx__x_x_xx____x_();
            }
        }

        /// <summary>
        /// Gives other code the column and row bounds of a start-end span; the helper's boolean
        /// result is dropped here.
        /// </summary>
        internal void __xxx__xxxxx_xxx_xx_xxxx(Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ start, Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ end, out int minCol, out int minRow, out int maxCol, out int maxRow) {
            __xxx__x__x_xx_xx__xx__._x__x__xx_xxxxxxx_x_x_x_(start, end, out minCol, out minRow, out maxCol, out maxRow);
        }

        /// <summary>
        /// Returns true when the span maps to a table range and the table was edited, which ends
        /// the delete; false lets the caller delete text as usual.
        /// </summary>
        private bool __x_xxxxx__xxxx__xxx___x(Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ start, Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ end) {
            int minCol;
            int maxCol;
            int minRow;
            int maxRow;
            if (__xxx__x__x_xx_xx__xx__._x__x__xx_xxxxxxx_x_x_x_(start, end, out minCol, out minRow, out maxCol, out maxRow)) {
                // Both column bounds move down by one first, so the whole-width test compares
                // minCol with 0 and maxCol with the column count minus one.
                minCol--;
                maxCol--;
                // The edits run in a callback that receives the table found at the start row.
                Ixlerio._xxx_x__xxx___x___x_xxx.__x_x_x_x_x__x_x___xx.__x_xx_x_x__x____x____(__xx__xxx___x__x_xx_x___, _xxx__xxx_xxx_____x_, start._xxx_x_x_x_x_xxx____xx, (Ixlerio._xxx_x__xxx___x___x_xxx.__x_x_x_x_x__x_x___xx table) => {
                    if (minCol == 0 && maxCol == table.____x_xx___x__x___xxxx__ - 1) {
                        // delete row
                        for (var index = minRow; index <= maxRow; index++) {
                            // Rows shift up after each removal, so removing at minRow repeatedly
                            // clears minRow through maxRow. Rows 2 to 4 mean three removals at
                            // index 2.
                            table._xx__x__xx___x___xxx__(minRow);
                        }
                    } else if ((minRow == 0 || minRow == 1 && table._x__xx_xxxxxxx___xx__xxx)
                        && maxRow == table._xxxx_xxx___xx_x_xx___ - 1) {
                        // delete column
                        for (int index = minCol; index <= maxCol; index++) {
                            // Columns shift the same way, so each pass removes at minCol.
                            table.__xx_x__x_xxxxxxxx_xxx__(minCol);
                        }
                    } else {
                        bool rowDeleted = false;
                        // A single row selected from column 0 up to the converted line length
                        // minus 3 counts as the whole row. For a converted length of 10, maxCol 7
                        // removes the row.
                        if (minRow == maxRow && minCol == 0) {
                            var length = Ixlerio._xxx_x__xxx___x___x_xxx._x_x_x__xxxx_xx__x_x____.__x_____xx_xxxx___xx___x(_x___x__xx_xxxx__x__x_.__x_xxxx_xx_xxx__x_x___(start._xxx_x_x_x_x_xxx____xx), false).Length;
                            if (maxCol == length - 3)
                            {
                                // delete row
                                rowDeleted = true;
                                table._xx__x__xx___x___xxx__(minRow);
                            }
                        }
                        if (!rowDeleted) {
                            // Otherwise every cell in the rectangle is set to an empty string, and
                            // the follow-up call runs once after all of them.
                            for (var col = minCol; col <= maxCol; col++) {
                                for (var rowIndex = minRow; rowIndex <= maxRow; rowIndex++) {
                                    table._xx_____xxx________xx(col, rowIndex, "");
                                }
                            }
                            table.__xxxxxx_xx_x_xxx_x_x___();
                        }
                    }
                    // After any of these edits, if the table's first flag is set, its second flag
                    // is clear and the column count is above zero, the top-left bound is passed
                    // on.
                    if (table._x____x____xx__x_xxxxxx && !table.__xx_xxx____x___x_xx_xxx && table.____x_xx___x__x___xxxx__ > 0) {
                        table._xx__x_xxx___xxx_x____x_(minCol, minRow);
                    }
                });
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves the caret rectangle's bottom down by baseline, a fixed offset and padding, and
        /// sets its top to line height plus padding above that. With bottom 100, baseline 4, offset
        /// 2, padding 3 and line height 16, it becomes 90 to 109.
        /// </summary>
        public void _xxx___xxx__x_x_xx____x_() {
            var caretRect = __xxx__x__x_xx_xx__xx__.___xx__x___x_x_xx____x_(_x_xxxxx_x__x_xx______xx._xxx____xxx___x_x__x, out var lineHeight, out var baseline, out var lineInfo);
            var padding = _x_x_xxxx_x_______x_xxx;
            caretRect.Bottom += baseline + __x_xxx___xxx_x_x__ + padding;
            caretRect.Top = caretRect.Bottom - lineHeight - padding;
            _xx_xx_xx_xx_xxx___x__x._xx___xxxx_x___xxx__xx_x(caretRect);
        }

        public void _x_xx__x____xx_xxxxxxx_(float height) {

            var caretRect = __xxx__x__x_xx_xx__xx__.___xx__x___x_x_xx____x_(_x_xxxxx_x__x_xx______xx._xxx____xxx___x_x__x, out var lineHeight, out var baseline, out var lineInfo);

            var padding = _x_x_xxxx_x_______x_xxx;
            caretRect.Bottom += baseline + __x_xxx___xxx_x_x__ + padding;
            caretRect.Top = caretRect.Bottom - lineHeight - padding;

            var targetRect = caretRect;
            // The same rectangle is resized to the given height around its vertical center. A top
            // of 90 and bottom of 109 give a center of 99.5, and height 40 gives 79.5 to 119.5.
            var center = (targetRect.Top + targetRect.Bottom) / 2;
            var halfHeight = (float)(height * 0.5f);
            targetRect.Top = center - halfHeight;
            targetRect.Bottom = center + halfHeight;

            _xx_xx_xx_xx_xxx___x__x._xx___xxxx_x___xxx__xx_x(targetRect);

            // Afterwards the caret's row is passed on.
            _xxxxxxx_x____x__x_x___(_x_xxxxx_x__x_xx______xx._xxx____xxx___x_x__x._xxx_x_x_x_x_xxx____xx);
        }

        /// <summary>
        /// 设置当前选择
        /// </summary>
        /// <param name="position"></param>
        public void _x__x_x__xx__xxx_x____xx(Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ position) {
            var selectionData = _x_xxxxx_x__x_xx______xx;
            // All three position fields take the same value, leaving an empty selection at
            // position.
            _x_xxxxx_x__x_xx______xx.___xx_x_xx__x_x______xx = _x_xxxxx_x__x_xx______xx.___xx_x_xxxxx_x_xxx_x_x_ = position;
            selectionData._xxx____xxx___x_x__x = position;
        }

        private void ___x_xx__x_x__x_xxxxxx_(Ixlerio._xxx_x__xxx___x___x_xxx.__x__x___x_xxxxx_xxx__x_ selection) {
            // Applies the selection without the reset and follow-up calls that the public variant
            // makes.
            _x_xxxxx_x__x_xx______xx.________x_x__x_xx____xx_(selection);
        }

        public void _x_xx_x_x_x_xxxx__x_xxxx(Ixlerio._xxx_x__xxx___x___x_xxx.__x__x___x_xxxxx_xxx__x_ selection, bool suppress) {
            // Resets state, applies the selection, then runs the follow-up with its first flag set
            // unless suppress is true.
            _____x__x__xxxx_x____x();
            _x_xxxxx_x__x_xx______xx.________x_x__x_xx____xx_(selection);
            ____x_xx___xx__xxx___xx_(!suppress, true);
        }

        /// <summary>
        /// Reads straight through to the flag on the object behind useOrganizer.
        /// </summary>
        public bool __x_xx_x__xx_xxx__x_x => __xx__xxx___x__x_xx_x___._xxxx_xx_x__x_xx_x_xx__;
        public object _xxx__xx_x_xx_____x_x_x_ { get; private set; }
    }
}
