/*
 * Handles two callbacks from the sheet node and clears one flag. The layout-update callback does
 * nothing unless a pending flag is set. When it is set, it clears that flag and runs at most one
 * deferred action, tested in a fixed order: a fold request, a pending call on another object, a
 * text replacement inside a cell, a column-width update, a range selection or index shift, and
 * finally a hit test and click handling for the cell under the pointer. Each branch clears or ends
 * its own trigger state before it returns, so a request is acted on once. The draw callback wraps
 * its coordinates in an SKPoint and forwards them, with three fields of sheet state, to an
 * overload.
 */
using System;
using SkiaSharp;
using ____x_x__x_x__xx____xxx_;
using CSharpMath;
using Ixlerio._xxx_____xxx___xxxx_xxxx;
using Ixlerio._______x_xx__x___xxxx.____x__xxx_x__xxxx___;
using Ixlerio._______x_xx__x___xxxx.______x__x_xx_x____xxxx;
using Ixlerio._______x_xx__x___xxxx._xxxx_x___xx_xxxx_xx___;
using Ixlerio.______x__xx___xxx______;
using Ixlerio.______x__xx___xxx______.__x_xx__xxxx_x_x_x_x_;
using Ixlerio.______x__xx___xxx______._xxx_x__x_x__xx____xxx_;
using Ixlerio.______x__xx___xxx______._xxx_x_x_x____xx__x_x;
using Ixlerio.______x__xx___xxx______._xxxxx__x___xxx_x____x_;
using Ixlerio.______x__xx___xxx______._xxxxxx__x__x_xxx__x_x;
using Ixlerio.______x__xx___xxx______._x_x____x___x___x_x_x_;
using Ixlerio.______x__xx___xxx______._x_x_____x_xx_xx_xx__;
using Ixlerio.______x__xx___xxx______._x_x_x__xxxx__x___x____;
using Ixlerio.______x__xx___xxx______._x_xxx___x__x___x_x____;
using Ixlerio.______x__xx___xxx______._x_xxxxx__xxxxxx_x___x;
using Ixlerio.______x__xx___xxx______._x__x__xxx_xx_x_x_x___;
using Ixlerio.______x__xx___xxx______._x__xx_xxx__xxxxxx_x___x;
using Ixlerio.______x__xx___xxx______._x__xxxx_xxxxxx_xx_xxx;
using Ixlerio.______x__xx___xxx______._xx__x___xxx_x_x_xxx_;
using Ixlerio.______x__xx___xxx______._xx_xxxx___x__xx___xx;
using Ixlerio.______x__xx___xxx______._xx__x_x__x_x_xxx_x___;
using Ixlerio.______x__xx___xxx______._xx__x__xx__xx_xx_x___;
using Ixlerio.______x__xx___xxx______.__xx__x___xxx_x_x_xxx_;
using Ixlerio.______x__xx___xxx______.___xxx__xx_xxxxx_;
using Ixlerio.______x__xx___xxx______.___xx__x___xx__x_xx;
using Ixlerio.__x__x_x___xxxx_________x_;
using Ixlerio.__x__x_x__xxxx_xx___x___xx;
using Ixlerio._______x__xx_xxx_xx_x__x__;
using Ixlerio.___xxx__xx_xxxxx_;
using Ixlerio._x__xxx_xx___x_x__x;
using Ixlerio._x_x__xx__x_x____xxx_x;
using Ixlerio._x___x_x_xxxxxx____;
using Ixlerio._xxxx__x_x_xxx_xx___xx;
using Ixlerio.______x_x_x__xxx_____x__;
using Ixlerio.___x__xxxxxxxx____xxxx_x;
using Ixlerio.______x_x__x_x__x_x_x_x__;
using Ixlerio._______x_xx_x__x_xxx___x;
using Ixlerio._____x___xx_______x__x;
using Ixlerio._x___x__x_x_xx__x__xx;
using Ixlerio._____x_x__x_xxx_xxx_x___;
using Ixlerio.______x__xx___xxx______.___x__x_xxx_;
using Ixlerio.______x__xx___xxx______.__xx_x_xx_x_;
using Ixlerio.______x__xx___xxx______._xxx__x__xxx__xx_;
using Ixlerio._____xxx__x_xx__x_____;
using Ixlerio.______x_x__x___xx_x_xx_;
using Ixlerio.__x_x____xx_xx____x_____;
using Ixlerio.__xxx_x__xx__;
using Ixlerio.___xxx____x___xxx_____;
using Ixlerio.___xx_x__xxx_x____xx__x;
using Ixlerio._xx__xxxx_x___x_;
using Ixlerio.______x__xx___xxx______._x____xxxx_x_;
using Ixlerio._xxx__xxx_xx_xxx__x_x;
using Ixlerio.______x__xx___xxx______.__x____x__xxxxxxxx_;
using Ixlerio.______x__xx___xxx______._x__xxx__x_xxxxx_xx_;
using Ixlerio._______x_xx_x__xxxx_x_xx;
using Ixlerio.______x__xx___xxx______._xxxxx__x___xxx_x__x_;
using Ixlerio.______x__xx___xxx______._x___x_x__x_x_x_x_;
using Ixlerio.______x_x__x_x__x_x_x_x__._x_x_xx_x_xxx_x_x_xxx;
using Ixlerio.__x_x____xx_xx____x_____.__xx_xx_xx__x_xxx;
using Ixlerio.__x_x____xx_xx____x_____.___x___x_xxx_x__x_x_x;
using Ixlerio.__x_x____xx_xx____x_____.__x_xx_x_xxxxx_xx_____;
using Ixlerio._xx__x_x_xxxxx_x__x_xx_xx;
using Ixlerio.______x_xxx__x__x___xxx_;
using Ixlerio.______x_xxx__x__x___xxx_.______xx__x_xxx_____x__;
using Ixlerio.______x_xxx__x__x___xxx_.____x_x_xx__x_x;
using Ixlerio.______x_xxx__x__x___xxx_._x__x_xx__x_xxx_____x___;
using Ixlerio.______x_xxx__x__x___xxx_._x___xxx_xxxx_xx_x__xx;
using Ixlerio.______x_xxx__x__x___xxx_._x_x_x_xx_xxx_xxxx_;
using Ixlerio.______x_xxx__x__x___xxx_._x____xx_x_xx__xxx;
using Ixlerio.______x_xxx__x__x___xxx_._x_____xxx_x__x_x_;
using Ixlerio.______x_xxx__x__x___xxx_._x___x_x_xx_xx_xxxx_;
using Ixlerio.______x_xxx__x__x___xxx_._x_xxx_x_x_____x_xx;
using Ixlerio.______x_xxx__x__x___xxx_._______xx_xx__x_x;
using Ixlerio.______x_xxx__x__x___xxx_.___xx__xx_x_x_x_x_;
using Ixlerio.______x_xxx__x__x___xxx_.___xxx_x_x___x_x_x__;
using Ixlerio.______x_xxx__x__x___xxx_.___xx_xx_xx_xx_x_xx_;
using Ixlerio.______x_xxx__x__x___xxx_.__xx_xx_x_______x_x_x;
using Ixlerio.______x_xxx__x__x___xxx_.__x__x_xx__x___x;
using Ixlerio.______x_xxx__x__x___xxx_.__xx_x__xxx__x__xx__x;
using Ixlerio.______x_xxx__x__x___xxx_.__x__xxx_xx___x_xx_x;
using Ixlerio.______x_xxx__x__x___xxx_.__x___x___xxx__x_x;
using Ixlerio.__x__x_x___xxxx_________x_.__xxxxxx_x___x_x_;
using Ixlerio._xxx_xxxx__x__x_xx____.___x_x_x__x_xxxx_x;
using Ixlerio._xxx_xxxx__x__x_xx____.__x_xxx_x_xxx_____x;
using Ixlerio._xxxxx__x_xx_xx_xx_xxx__x_;
using Ixlerio.___xx_x__xxx_x____xx__x.__xx___x_x__x_xxx_;
using Ixlerio.___x__xxxxxxxx____xxxx_x._xxx_xxx_x_____x__xx;
using Ixlerio._______x_x____x_xx____x_;
using Ixlerio.______x_x.________x___x_____x;
using Ixlerio.______x_x__x_x__x_x_x_x__._x_xx_x______x__xxx;
using Ixlerio.______x_x__x_x__x_x_x_x__._x__x_x__x___x__xx_x_xx;
using Ixlerio.______x_x__x_x__x_x_x_x__._x_____xx_x_x____x___;
using Ixlerio.______x_x__x_x__x_x_x_x__._x__xxxx__x_x_xxx__x;
using Ixlerio.______x_x__x_x__x_x_x_x__._x__xx__x__xx_xx___;
using Ixlerio.______x_x__x_x__x_x_x_x__._x_x___________xx_x_____;
using Ixlerio.______x_x__x_x__x_x_x_x__._x___x_xx_x_xxxxx__xx_;
using Ixlerio.______x_x__x_x__x_x_x_x__._x__x_x_x_____x_x__x;
using Ixlerio.______x_x__x_x__x_x_x_x__._x_xxx_x_x_xxxx__x___;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_.____x_x___xx_;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_.__x__x__x_x___xxxxxx_x__;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_.___x_x_;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_.__x__x__x_.___xxx_x____xx;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_.__x_____xx_____x___x;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_.__x__x__x_xx__xx_x_xx_x_x_;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_.__x__x__x_____xxx_x_xx___;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_.__x__x__x_.__xx_x____x_;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_.__x__x__x_.___xxx_x___x;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_.__x__x__x_.___xx_x_____;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_.__x__x__x_.__x_x___xx_x_xx___xxx_x_;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_.__x__x__x_.__x___xx_x___xxx;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_.__x__x__x_.__x_xxx___x_x__;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_.__x__x__x_.__x_xxx_x_x_____x_xx;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_.__x__x__x_.__x_x_x_xx_xxx_xxxx_;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_.__x__x__x_.__x______xx_x_xx__xxx;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_.__x__x__x_.___xxx__x_xxxx_xx_x__xx;
using Ixlerio.______x_x__x_x__x_x_x_x___.___xxx_x_._xx_xxx_xxxx__x_x_xxx_x;
using Ixlerio.______x_x__x_x__x_x_x_x___._x__x___xxx_x_.___x__xx_x_x_x_x_.__x_____x___x___x_x_x_;
using Ixlerio.______x_x__x_x__x_x_x_x___._x__x___xxx_x_.___x__xx_x_x_x_x_.__x___x__x_x___;
using Ixlerio.______x_x__x_x__x_x_x_x___._x__xx_xxx___xxxxxx_x___x___xxxx_xxx__x;
using Ixlerio.______x_x__x_x__x_x_x_x___._x__xx_xxx___x_x_xxx_xxx_____x_x___xxx; 

namespace Ixlerio.______x_xx____xxx_xx_x_
{

    /// <summary>
    /// A sheet.
    /// </summary>
    public partial class _xxxxx__________x_xxxxxx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Passes the text and key to WelreLio.EncodedStringTable.Decode and returns its result.
        /// Every string literal compared or passed in the click branch below goes through this
        /// helper.
        /// </summary>
        private static string _x_x_xx__x_x___xx__x_xx_(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Called when the sheet node wants to update its layout.
        /// </summary>
        /// <param name="x">X</param>
        /// <param name="y">Y</param>
        public void _x_xx_x____xx_x_x______(float x, float y)
        {
            // This counter is reset before the pending check, so it is zeroed on every call,
            // including calls that return at once.
            _x_xx_x_xxx____xxxx__x__ = 0;

            // Without a pending request the callback returns here and leaves all other state
            // untouched.
            if (!____xxxxx________xx_x_)
                return;

            // The flag is cleared before any branch runs, so a request is handled at most once,
            // even if a later step returns early or throws.
            ____xxxxx________xx_x_ = false;

            _xxxx_xxx___x__x_xx___xx = null;

            bool handled;

            // Fold branch, tested first, so it takes priority over every other pending action in
            // this callback.
            if (_____xx_xx_x_x_xx_x_)
            {
                // Inside this branch the first flag is already true, so the choice depends only on
                // the second flag being false.
                bool unfolded = _____xx_xx_x_x_xx_x_ && !_____x__xx_x__x_____xxxx;

                // The trigger is cleared before acting, so a later callback does not repeat the
                // fold.
                _____xx_xx_x_x_xx_x_ = false;

                // In one case the x, y position is passed with the fixed arguments 1 and 0 and
                // four false options. In the other case a parameterless method runs instead.
                if (unfolded)
                    _x__xx____x_x_____xxx_(x, y, 1, 0, false, false, false, false,
                                           out handled);

                else
                    _____x____xx_x_xxx_x____();

                // Both paths end with this call with two nulls, before returning.
                _x____x____xxxx__xxxxx_x(null, null);

                return;
            }

            // A request to run one method on the other object. The flag is cleared after the call,
            // and nothing else is done in this callback.
            if (__x__x_x_x__x___xx_xxx__)
            {
                ____xx_x__xxx__x_xxxx_xx.__xx_x_xxx_xxx_x__x_x_x_();

                __x__x_x_x__x___xx_xxx__ = false;

                return;
            }

            // Text-replacement branch. It rebuilds the current cell's text around the first
            // occurrence of a substring stored on the cell.
            if (____x_xxxx__x____xxx_x_.___xx__x__x_x__x_x_x__x)
            {
                _xx__x_x_x__x__xxx__xxx_(____x_xxxx__x____xxx_x_._xxx_x_xx_xxx_____x___x);

                // The cell is read through the nested properties of the same object whose flag
                // opened this branch.
                _xxx__xxx_xx__xxx__x_xx cell = ____x_xxxx__x____xxx_x_.___xxxxxxxx__xxx_x__xx._xx__xxxx_xx____xxx__x__;

                string text = cell.__x_xx_x__x_xx_xx_x_xxx;

                // The cell text must contain the substring. If it does not, IndexOf returns -1 and
                // the Substring call below throws ArgumentOutOfRangeException.
                int index = text.IndexOf(cell.__xx____x_____xxx);

                // For example, with text "abXcd" and substring "X", before is "ab" and after is
                // "cd". Only the first occurrence is split on.
                string before = text.Substring(0, index);

                string after = text.Substring(index + cell.__xx____x_____xxx.Length);

                Ixlerio.______x__xx___xxx______._x_x_x__xxxx__x___x____ part = new Ixlerio.______x__xx___xxx______._x_x_x__xxxx__x___x____(cell.__xx____x_____xxx);

                // The product of two values is capped at 1, scaled by 20, rounded by adding 0.5
                // and truncating, then multiplied by 5. This gives a multiple of 5 up to 100. For
                // example, 0.37 gives 7.4 + 0.5 = 7.9, which truncates to 7 and yields 35. A
                // product of 1.3 is capped to 1, giving 20 and then 100. The int cast truncates
                // toward zero, so negative products do not round the same way.
                part.___x_xxx_xxxxx__x_x_xx = new int?((int)(Math.Min(1, cell.______x___x_xx__xx_xx_x.___xxx_xx_xxxxxxx__xxx__ * ____x_xxxx__x____xxx_x_.__xx_x_____x___xxxx__x) * 20 + 0.5) * 5);

                // The substring is replaced by the part's text output, and the result is written
                // back using two of the cell's own properties.
                __xx_xx_____xx_xxxxx_xxx(before + part._xxx____xx___xxxx__xxx + after,
                                         cell._xxxxx_x___xx_xxxx_xx___, cell.______x__x_xx_x____xxxx, out handled,
                                         false);

                // This call on the triggering object runs only after the rebuilt text has been
                // submitted.
                ____x_xxxx__x____xxx_x_._________xx_xxxx___xx__();

                return;
            }

            // Column-width branch. It reads the current widths from a layout object, changes them
            // and applies them.
            if (_x__x_xx__xx_xx__x_x__xx.__x_xxx__xx_xxx_x__xxx_)
            {
                ___xx_____x__x__x___xx_ layout = _x___x__x_x_xx__x__xx__.__x__x__xx_______xxx__x_(_x__x_xx__xx_xx__x_x__xx.____xx___xxx__x_xx_xxxx_
                                                                                        ._xx_x____x_x_x__x__xxx_
                                                                                        .__xxx_x_xxx_xxx_x_____xx);

                Ixlerio.______x__xx___xxx______._x__xx_xxx__xxxxxx_x___x widths = layout.____xxx___x_______x_xxx();

                // This is the index of the column whose width changes. The column after it may
                // take the opposite change.
                int column = _x__x_xx__xx_xx__x_x__xx.____xx___xxx__x_xx_xxxx_
                             .__x__x__x_x___xxxxxx_x__.__x_x___xx_x_xx___xxx_x_;

                // A layout value is compared with a field minus the column count. Only when it is
                // larger is every column's width rewritten. Otherwise only the one column changes.
                if (layout._x__xxxxx___x__x_xx_() > _x_xx_xxx_xxx_x___x_xx - layout.__xxxx_xx_x__xx_x___x_x)
                {
                    for (int i = 0; i < layout.__xxxx_xx_x__xx_x___x_x; i++)
                    {
                        // Each stored width is the layout width minus twice a field. For example,
                        // with a layout width of 100 and a field of 4, the value is 92.
                        int width = layout.___x_x_x__xxxx__xx_xxx_x(i) -
                                    _xxx_____x_xxxx___x__xx * 2;

                        // The chosen column gains the offset and the next column loses the same
                        // amount, so their combined width stays the same. For example, widths 100
                        // and 80, a field of 4 and an offset of 10 give 102 and 62.
                        if (i == column)
                            width += (int)_x__x_xx__xx_xx__x_x__xx._xxx_x_x_xxxxxx______x;
                        else if (i == column + 1)
                            width -= (int)_x__x_xx__xx_xx__x_x__xx._xxx_x_x_xxxxxx______x;

                        widths._x__xxxx_x_xxxxx__x(i, width);
                    }
                }
                else
                {
                    // Only the chosen column is set here, growing by the offset with no matching
                    // reduction in its neighbour.
                    widths._x__xxxx_x_xxxxx__x(column, layout.___x_x_x__xxxx__xx_xxx_x(column) -
                                                       _xxx_____x_xxxx___x__xx * 2 +
                                                       (int)_x__x_xx__xx_xx__x_x__xx._xxx_x_x_xxxxxx______x);
                }

                // The widths are applied only after every entry has been computed, so they are
                // applied in one call.
                __xx__xx_xxxxxx_x__xx_.__x_xxxx_xxx__x____(widths);

                _xx__x_x_x__x__xxx__xxx_(_x__x_xx__xx_xx__x_x__xx.____xx___xxx__x_xx_xxxx_._xxxxx_x_xxx_x_x__x_);

                // The state object's end method runs last, after the widths are applied, so the
                // branch is not re-entered on the next request.
                _x__x_xx__xx_xx__x_x__xx.__xxxxx_x_x_xxxx_xxx__x();

                return;
            }

            // A second branch driven by the same state object. It either selects a range or shifts
            // an index, and then ends that state.
            if (_x__x_xx__xx_xx__x_x__xx._____x_xx_x___x_____x_x_)
            {
                _xx__x_x_x__x__xxx__xxx_(_x__x_xx__xx_xx__x_x__xx._____x_xxx__xx_x_xx____());

                // Range-selection case. One property picks whether the range spans a full column
                // or a full row of the layout.
                if (_x__x_xx__xx_xx__x_x__xx.________x____xxx___xxx__)
                {
                    ___xx_____x__x__x___xx_ layout =
                        _x___x__x_x_xx__x__xx__.__x__x__xx_______xxx__x_(_x__x_xx__xx_xx__x_x__xx
                                                                             .____xx___xxx__x_xx_xxxx_
                                                                             ._xx_x____x_x_x__x__xxx_
                                                                             .__xxx_x_xxx_xxx_x_____xx);

                    _ = _x__x_xx__xx_xx__x_x__xx.____xx___xxx__x_xx_xxxx_._xxx_x_____xx_xx_xx__xx_;

                    int firstColumn, lastColumn, firstRow, lastRow;

                    // When true, the range covers rows 0 through the row count minus 1 in the
                    // current column. Otherwise it covers columns 1 through the column count minus
                    // 2 in the current row. For example, 10 columns give columns 1 to 8, so the
                    // first and last columns are excluded.
                    if (_x__x_xx__xx_xx__x_x__xx.____xx___xxx__x_xx_xxxx_._xxx_x_____xx_xx_xx__xx_)
                    {
                        firstRow = 0;

                        lastRow = layout._xx_xx__xxxx__x_x__xxxx - 1;

                        firstColumn = lastColumn =
                            _x__x_xx__xx_xx__x_x__xx.____xx___xxx__x_xx_xxxx_.__x__x__x_x___xxxxxx_x__.__x_x___xx_x_xx___xxx_x_;
                    }
                    else
                    {
                        firstColumn = 1;

                        lastColumn = layout.__xxxx_xx_x__xx_x___x_x - 2;

                        firstRow = lastRow =
                            _x__x_xx__xx_xx__x_x__xx.____xx___xxx__x_xx_xxxx_.__x__x__x_x___xxxxxx_x__.________x___x____xxx___;
                    }

                    // The start address is taken from one property of the first cell, and the end
                    // address from a different property of the last cell.
                    Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ startAddress = layout.__x_xx__xx_xxx_____xxxx_(
                        firstColumn, firstRow)._x_____x___x___x_x_x_;

                    Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ endAddress = layout.__x_xx__xx_xxx_____xxxx_(
                        lastColumn, lastRow).__xx_xxx__xxxxxx__xxx_xx;

                    // The selection is applied with true. The click branch below applies its range
                    // with false.
                    __xx__xx_xxxxxx_x__xx_._x__xx_x_xx__x_xxx_x_xxx(startAddress, endAddress, true);
                }
                else if (_x__x_xx__xx_xx__x_x__xx._xxxxxx_xxx_xxxx_xx_xx_x())
                {
                    // The same property chooses the column form or the row form of the shift.
                    if (_x__x_xx__xx_xx__x_x__xx.____xx___xxx__x_xx_xxxx_._xxx_x_____xx_xx_xx__xx_)
                    {
                        int target = _x__x_xx__xx_xx__x_x__xx.__xxx___x_x_xx_____xxx_();

                        // A target after the current index is reduced by one. For example, with
                        // the current index at 3, a target of 5 gives an offset of 1, a target of
                        // 4 gives 0, and a target of 2 gives -1.
                        if (target > _x__x_xx__xx_xx__x_x__xx.____xx___xxx__x_xx_xxxx_
                                     .__x__x__x_x___xxxxxx_x__.__x_x___xx_x_xx___xxx_x_) target--;

                        // The column form passes the current index minus one. The row form below
                        // passes the row index unchanged.
                        __xxxxx_x_x_xxxxx(_x__x_xx__xx_xx__x_x__xx.____xx___xxx__x_xx_xxxx_._xx_x____x_x_x__x__xxx_,
                            _x__x_xx__xx_xx__x_x__xx.____xx___xxx__x_xx_xxxx_.__x__x__x_x___xxxxxx_x__.__x_x___xx_x_xx___xxx_x_ -
                            1, target - _x__x_xx__xx_xx__x_x__xx.____xx___xxx__x_xx_xxxx_.__x__x__x_x___xxxxxx_x__.__x_x___xx_x_xx___xxx_x_);
                    }
                    else
                    {
                        int target = _x__x_xx__xx_xx__x_x__xx.__x_x___x_x_xx__x_xxx_x_();

                        if (target > _x__x_xx__xx_xx__x_x__xx.____xx___xxx__x_xx_xxxx_
                                     .__x__x__x_x___xxxxxx_x__.________x___x____xxx___) target--;

                        _x_xx___x__x__x__xx____x(_x__x_xx__xx_xx__x_x__xx.____xx___xxx__x_xx_xxxx_._xx_x____x_x_x__x__xxx_,
                            _x__x_xx__xx_xx__x_x__xx.____xx___xxx__x_xx_xxxx_.__x__x__x_x___xxxxxx_x__.________x___x____xxx___,
                            target - _x__x_xx__xx_xx__x_x__xx.____xx___xxx__x_xx_xxxx_.__x__x__x_x___xxxxxx_x__.________x___x____xxx___);
                    }
                }

                // The state object's end method runs whichever case was taken, including when
                // neither case applied.
                _x__x_xx__xx_xx__x_x__xx.__xxxxx_x_x_xxxx_xxx__x();

                return;
            }

            // Click branch. It runs only when the first flag is false and the second is true, and
            // only if no earlier branch returned.
            if (!____x_xx_xxxxx___xx___x && ____x___xxx_x______xxx_)
            {
                // The hit test at x, y returns an address, the cell there and whether the point
                // actually hit it. Nothing below runs unless both are present.
                Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ address =
                    ____xxxxxxxx__xx__xxxxx._x__xx___x___xxx_____(x, y, false, out _xxx__xxx_xx__xxx__x_xx cell, out _, out bool hit);

                if (cell != null && hit)
                {
                    // Under four conditions the click selects the span from first to last in the
                    // address's first component, and nothing else happens. The conditions are an
                    // option, a non-null object whose flag is false, and the cell reporting a span
                    // for the address.
                    if (__xxx_xx_x_xxx_x_x_x_xx._x_x____xx_xx__x__xx_xx_ && ____xx_x__xxx__x_xxxx_xx !=  
                        (Ixlerio.______x__xx___xxx______.__xx__x___xxx_x_x_xxx_)null && !____xx_x__xxx__x_xxxx_xx.__x____x_x__x_xx___ && 
                        cell.____xxx_x_xxxx__x_x__xx_(address.__xx____x___x___x_xx_xx, out int first, out int last))
                    {
                        Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ startAddress =
                            new Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(address.__xxx_x_xxx_xxx_x_____xx, first);

                        Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ endAddress =
                            new Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(address.__xxx_x_xxx_xxx_x_____xx, last);

                        __xx__xx_xxxxxx_x__xx_._x__xx_x_xx__x_xxx_x_xxx(startAddress, endAddress,
                            false);

                        return;
                    }

                    // For cells with this flag, the click acts only when the cell text equals one
                    // of two decoded strings. In that case the method returns whether or not the
                    // inner condition matches.
                    if (cell.__xxxx_x_x_xx____xx_xx_x)
                    {
                        if (cell.__x_xx_x__x_xx_xx_x_xxx == _x_x_xx__x_x___xx__x_xx_("Ý", "") ||
                            cell.__x_xx_x__x_xx_xx_x_xxx == _x_x_xx__x_x___xx__x_xx_("Ù", "\u0083BSÙ#"))
                        {
                            // The edit happens only when a field refers to the same value as the
                            // cell's property. Otherwise the click is consumed with no change.
                            if (_xx__xxxxx_xxxxxx_xx__x == cell._xxxxx_x___xx_xxxx_xx___)
                            {
                                // The new value is chosen by comparing the current text with a
                                // third decoded string.
                                string value = cell.__x_xx_x__x_xx_xx_x_xxx == _x_x_xx__x_x___xx__x_xx_("\u0091", "")
                                                 ? _x_x_xx__x_x___xx__x_xx_("É", "")
                                                 : _x_x_xx__x_x___xx__x_xx_(
                                                     "\u0016", "4º($£LDaÑ\u0010\u008Dmïà");

                                __x__x__x_xx_____xx__x__(_x_x_xx__x_x___xx__x_xx_("", ""), false);

                                // This call uses an address built from the cell's property and 1
                                // before the new value is set.
                                _xxx___xxxxxxx_____xx_._x_x_______xxxxxxxx____(cell._xxxxx_x___xx_xxxx_xx___,
                                                                                Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_._x__x_xxx__xx_xxxxx(
                                                                                    cell._xxxxx_x___xx_xxxx_xx___,
                                                                                    1), _xx_x_xxx___x__xxxx_x__x, out handled,
                                                                                false);

                                // The chosen value is written to the cell's property, and the last
                                // out argument is discarded.
                                _xxx___xxxxxxx_____xx_.___x_x_x_xx_xx__x_xxx__(
                                    cell._xxxxx_x___xx_xxxx_xx___, value, _xx_x_xxx___x__xxxx_x__x, out handled,
                                    out _, false);

                                // The final call takes a decoded string, after the value has been
                                // written.
                                _x_xxxxxx__x__xxxxxxxx__(_x_x_xx__x_x___xx__x_xx_("5ïØàÿóÐÎÀì°", "\u0085Q¬öa\u000EK,"));
                            }

                            return;
                        }
                    }

                    else
                    {
                        // Cells with either of these two flags are forwarded only when the check
                        // on the two fields passes. Otherwise the click does nothing.
                        if (cell._xx_x__x_x____x___x_xx_x || cell._x__x___x___x___x_xx_xx_)
                        {
                            if (___xxxx____xxxx_x___x_x(_xx_x_x_xxxx__x_xxxx__xx, __x_____x_x__xx_xxx_x_x_))
                            {
                                __xx__xx_xxxxxx_x__xx_.___xxxxx____x____xx_xx_(
                                    cell._xxxx_xxx_xxxx__x__x_, x, y,
                                    address);

                                return;
                            }
                            
                            _ = __xxx_xx_x_xxx_x_x_x_xx._____xxx_x__x__xxx___xx_;
                        }

                        else if (cell.__xxx__xx_xx_x_x_xx_x_xx || cell.__xx__xxx_xx_x_xxx___xx_)
                        {
                            // This result and a mode compared with one enum value together decide
                            // whether the click is forwarded.
                            bool active = ___xxxx____xxxx_x___x_x(_xx_x_x_xxxx__x_xxxx__xx, __x_____x_x__xx_xxx_x_x_);

                            // Together these tests return early when the field check result equals
                            // whether the mode is that enum value. They return only if the cell's
                            // first flag is false and its other two flags are not both set. In
                            // every other case control reaches the forwarding call.
                            if (active || __xxx_xx_x_xxx_x_x_x_xx.__x_x__xx____xx___xx_xx != _________xxx__x__xx_x_.___x__x___x_xxxx__)
                            {
                                if (!active || __xxx_xx_x_xxx_x_x_x_xx.__x_x__xx____xx___xx_xx ==
                                    _________xxx__x__xx_x_.___x__x___x_xxxx__)
                                {
                                    if (!cell.__x_x__x__xxx_xx_x)
                                    {
                                        if (!cell._xxx_xx_x_x__x____xx__xx ||
                                            !(__xxx_xx_x_xxx_x_x_x_xx.__xxxx__xx____xx___x_x_))
                                        {
                                            _ = __xxx_xx_x_xxx_x_x_x_xx._____xxx_x__x__xxx___xx_;
                                            return;
                                        }
                                    }
                                }
                            }

                            // The cell's property, the pointer position and the hit-test address
                            // are forwarded together.
                            __xx__xx_xxxxxx_x__xx_.___xxxxx____x____xx_xx_(
                                cell._xxxx_xxx_xxxx__x__x_, x, y,
                                address);

                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called when the sheet node wants to draw itself.
        /// </summary>
        /// <param name="x">X</param>
        /// <param name="y">Y</param>
        /// <param name="drawRefreshTip">Whether or not draw the refresh tip.</param>
        /// <param name="drawPositionTip">Whether or not draw the position tip.</param>
        /// <param name="drawPalette">Whether or not draw the palette.</param>
        /// <param name="drawGizmos">Whether or not draw the gizmos.</param>
        /// <param name="drawConnectionTip">Whether or not draw the connection tip.</param>
        public void ___x_____xxxx_xxxxxxxx_x(
            float x,
            float y,
            bool drawRefreshTip,
            bool drawPositionTip,
            bool drawPalette,
            bool drawGizmos,
            bool drawConnectionTip)
        {
            // The position is wrapped once so the overload receives both the raw floats and the
            // point.
            SKPoint point = new SKPoint(x, y);

            // The pending flag and two more fields are passed with the five draw options
            // unchanged. Drawing reads the pending state, and only the layout callback clears it.
            ___x_____xxxx_xxxxxxxx_x(x, y, point,
                                      ____xxxxx________xx_x_, _xx_x_x__x_x_xx_x_x__x__, _x_xx____xxxx__xx__xx__,
                                      drawRefreshTip, drawPositionTip, drawPalette,
                                      drawGizmos, drawConnectionTip);
        }

        /// <summary>
        /// Resets whether the context menu was opened.
        /// </summary>
        public void ___x_xxx_x__xx__x_x_xx_() => _xxxxx__xx__xxxx__xxx___ = false;
    }

}
