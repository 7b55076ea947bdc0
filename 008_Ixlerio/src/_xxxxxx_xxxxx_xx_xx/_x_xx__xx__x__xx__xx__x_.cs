/*
 * Applies formatting changes to the current selection, either directly to _x_xxx_x_xxx_xx_xx_xxx
 * or, when __xx__x__x___xx_xxxx__x_ returns true, to each cell of a grid reached through
 * _xxxxxx_x__x__x_xxxx_x. Most public setters follow one pattern: call _x____x__xxx_xx___x_xxx,
 * test the selection, then either call ___xx__x_x_xx__xxxx_x_xx with named arguments or give
 * ApplyToCellNotes a lambda that makes the same call for each cell organizer. ApplyToCellNotes
 * walks the selection bounds and, when an alignment is given, first checks whether it is allowed.
 * It then reparses each cell's text, runs the action and writes the regenerated text back, keeping
 * marker strings at the ends. The remaining members export the selected cells as one string and
 * pass start/count edits to a note's grid.
 */
using Ixlerio._X________;
using Ixlerio.__xxxxxx_xxxx__xxxx_____xx.___x_xxxx_xx___x___xx;
using Ixlerio.__x__x_xx__xx___x_x__xx;
using Ixlerio.x_xxxx_xxx_x__xx_x__x_xx;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Text;
using System.Web;
using WelreLio.IxlerioApp;

namespace Ixlerio._xxxxxx_xxxxx_xx_xx
{
    public partial class _x_xx__xx__x__xx__xx__x_ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Passes family: "" to ___xx__x_x_xx__xxxx_x_xx, either once for _x_xxx_x_xxx_xx_xx_xxx or
        /// once for each qualifying cell in the selection; no other named argument is supplied.
        /// </summary>
        public void _xxxxx_xx_xxxx_x____x_()
        {
            // Called with false here; in this file only ApplyHorizontalAlignment can pass true.
            _x____x__xxx_xx___x_xxx(false);
            if (!__xx__x__x___xx_xxxx__x_(_x_xxx_x_xxx_xx_xx_xxx))
            {
                __xx_x___x__xxx_xx_xxxxx._xx____x___x__x__xx__xx_.___xx__x_x_xx__xxxx_x_xx(
                  _x_xxx_x_xxx_xx_xx_xxx,
                  family: "");
            }
            else
            {
                // horAlign: default is null for the nullable parameter, so ApplyToCellNotes skips
                // its alignment check and the action receives alignAllowed as null.
                ApplyToCellNotes(
                  horAlign: default,
                  action: (organizer, alignAllowed) =>
                    {
                        organizer._xx____x___x__x__xx__xx_.___xx__x_x_xx__xxxx_x_xx(
                          organizer._x_____xx____xxxx_xx_,
                          family: "");
                    });
            }
        }

        /// <summary>
        /// Same two-branch shape as the method above, but clears the text argument instead of
        /// family.
        /// </summary>
        public void __x_x_xx_xxxxx__x____xx()
        {
            _x____x__xxx_xx___x_xxx(false);
            if (!__xx__x__x___xx_xxxx__x_(_x_xxx_x_xxx_xx_xx_xxx))
            {
                __xx_x___x__xxx_xx_xxxxx._xx____x___x__x__xx__xx_.___xx__x_x_xx__xxxx_x_xx(
                  _x_xxx_x_xxx_xx_xx_xxx,
                  text: "");
            }
            else
            {
                ApplyToCellNotes(
                  horAlign: default,
                  action: (organizer, alignAllowed) =>
                  {
                      organizer._xx____x___x__x__xx__xx_.___xx__x_x_xx__xxxx_x_xx(
                        organizer._x_____xx____xxxx_xx_,
                        text: "");
                  });
            }
        }

        /// <summary>
        /// The cell path returns early, while the other path wraps the change in calls to
        /// _x_xxxx____x__x_x___xx_ and __x_x___xx____xxxxx_x__x and ends by setting
        /// __x__x_xxxxx_x__xxx to true.
        /// </summary>
        private void ApplyHorizontalAlignment(_x_x___xx_xx___xx___x horAlign)
        {
            // The argument is true only for the two values __xx__x_x___xx___xxxxx_x and
            // _x__xx_xx_xxx__x______x; every other alignment passes false.
            _x____x__xxx_xx___x_xxx(
                horAlign == _x_x___xx_xx___xx___x.__xx__x_x___xx___xxxxx_x ||
                horAlign == _x_x___xx_xx___xx___x._x__xx_xx_xxx__x______x);

            if (__xx__x__x___xx_xxxx__x_(_x_xxx_x_xxx_xx_xx_xxx))
            {
                ApplyToCellNotes(
                  horAlign: horAlign,
                  action: (organizer, alignAllowed) =>
                    {
                        // alignAllowed is computed once by ApplyToCellNotes for the whole
                        // selection and forwarded as textRotate, so every cell receives the same
                        // value.
                        organizer._xx____x___x__x__xx__xx_.___xx__x_x_xx__xxxx_x_xx(
                          organizer._x_____xx____xxxx_xx_,
                          horAlign: horAlign,
                          textRotate: alignAllowed);
                    });
                // Returning here keeps the cell path from also running the single-object update
                // below.
                return;
            }

            _x_xxxx____x__x_x___xx_(____x___xxxx___xx___x_xx("\u0016.\u0015\0\n<îúâ÷éÐÂÜÞ", "A\u0004ÍDï\u0002"), false);
            // now update the vnote obj
            if (!_x_xxx_x_xxx_xx_xx_xxx.___x______xx__xxx____xx_ && __xx_x___x__xxx_xx_xxxxx.__x______x_xxxx___xx_xx)
            {
                // When ___x______xx__xxx____xx_ is false and __x______x_xxxx___xx_xx is true, the
                // change is bracketed. Before it, the current __xxx__x__xx_x___x___x_ and the
                // value returned by __x_xxx_xx______x__x__ go to ____xxx__xx__xx___x__xxx. After
                // it, _x_xx__x__xxxxx_xx___x_x is passed twice to the same method.
                _xxxx__xxxx_x_xxx_xxx___ currentNote = _x_xxx_x_xxx_xx_xx_xxx.__xxx__x__xx_x___x___x_;
                _xxxx__xxxx_x_xxx_xxx___ newNote;
                bool isNew;
                bool isChanged;
                newNote = __x_xxx_xx______x__x__(
                    ____x_xxx_xxx__xx_____x_._x_xx____xxxx_x____, out isNew, out isChanged, false);

                __xx_x___x__xxx_xx_xxxxx.____xxx__xx__xx___x__xxx(
                    currentNote,
                    newNote,
                    false);

                __xx_x___x__xxx_xx_xxxxx._xx____x___x__x__xx__xx_.___xx__x_x_xx__xxxx_x_xx(
                    _x_xxx_x_xxx_xx_xx_xxx,
                    horAlign: horAlign);

                __xx_x___x__xxx_xx_xxxxx.____xxx__xx__xx___x__xxx(
              _x_xxx_x_xxx_xx_xx_xxx._x_xx__x__xxxxx_xx___x_x,
              _x_xxx_x_xxx_xx_xx_xxx._x_xx__x__xxxxx_xx___x_x,
              false);
            }
            else
            {
                // Otherwise only the alignment itself is set, with no surrounding
                // ____xxx__xx__xx___x__xxx calls.
                __xx_x___x__xxx_xx_xxxxx._xx____x___x__x__xx__xx_.___xx__x_x_xx__xxxx_x_xx(
       _x_xxx_x_xxx_xx_xx_xxx,
       horAlign: horAlign);
            }

            __x_x___xx____xxxxx_x__x(____x___xxxx___xx___x_xx("OelOSwWM+, /\u000B\u0007\u0017", "{\u009AÎ)$.E1"));

            // This flag is set only on the non-cell path, because the early return above skips it.
            _xxx__x_x_x__x_xxxx__x.__x__x_xxxxx_x__xxx = true;
        }
        /// <summary>
        /// Runs action once for each qualifying cell of the selection and writes the organizer's
        /// regenerated text back into the grid; a null horAlign skips the alignment pre-check.
        /// </summary>
        private void ApplyToCellNotes(_x_x___xx_xx___xx___x? horAlign,
    Action<IIxlerioOrganizer, bool?> action)
        {
            int minCol;
            int minRow;
            int maxCol;
            int maxRow;
            // The bounds come from the same two selection properties that __xx__x__x___xx_xxxx__x_
            // tests. Rows are used inclusively as given, while columns run from minCol - 1 up to
            // maxCol - 1.
            __xx_x___x__xxx_xx_xxxxx.__x___xx_x__x__xx_xxx__x(
                _x_xxx_x_xxx_xx_xx_xxx.__xxx__x__xx_x___x___x_, _x_xxx_x_xxx_xx_xx_xxx._x_xx__x__xxxxx_xx___x_x,
                out minCol, out minRow,
                out maxCol, out maxRow);

            int column;
            column = _x_xxx_x_xxx_xx_xx_xxx.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx;
            _xxxxxx_x__x__x_xxxx_x.__x___xx__xx_x__x_x___x_(__xx_x___x__xxx_xx_xxxxx,
                ___x___xx____xx__x__x,
                column,
                (grid) =>
                {
                    bool? alignAllowed;
                    alignAllowed = null;

                    // In this pre-pass each qualifying cell is asked whether horAlign is allowed.
                    // alignAllowed ends true if every scanned cell allowed it, false at the first
                    // cell that did not, and stays null when no cell qualified.
                    if (horAlign != null)
                    {
                        // Columns are offset by one against rows: with minCol 2, maxCol 4, minRow
                        // 1 and maxRow 2, the loop visits columns 1, 2 and 3 for rows 1 and 2.
                        for (int col = minCol - 1; col < maxCol; col++)
                        {
                            for (int row = minRow; row <= maxRow; row++)
                            {
                                string cellText;
                                cellText = _xx____x__x_x_x___x_x_x_._xxx_x_____xxx_____x_(
                                  grid._xx__xx_____xx__x___(col, row), null);

                                // Empty cells and cells whose whole text is exactly one of the two
                                // marker strings are skipped.
                                if (!String.IsNullOrEmpty(cellText) &&
                                  cellText != _xxxxx_x_x_____xx__x_xx._x_x_x_x_xx______xx_xxxx &&
                                  cellText != _xxxxx_x_x_____xx__x_xx._xxxxx____xxx__xx__x_x_)
                                {
                                    // Both markers are stripped so the parse sees plain text; this
                                    // copy is only used for the check and is never written back.
                                    cellText = cellText.Replace(
                                        _xxxxx_x_x_____xx__x_xx._x_x_x_x_xx______xx_xxxx, "");
                                    cellText = cellText.Replace(
                                        _xxxxx_x_x_____xx__x_xx._xxxxx____xxx__xx__x_x_, "");
                                    _____xx_xxxx__xxxx_xxx._x__xxx_x__xx_xxxxxx__x(
                                        cellText,
                                        false,
                                        (organizer) =>
                                        {
                                            // items is built from the organizer's own object and
                                            // the negation of its ___x______xx__xxx____xx_ flag,
                                            // and _xx_xx_x___xxx_x_xx__xx turns it into the
                                            // alignment-to-bool map read below.
                                            List<_x___x____x_x_x_xx___xx> items =
                                              organizer._xx____x___x__x__xx__xx_.____xxx_xx___xx_x_x__xxx(
                                                organizer._xx____x___x__x__xx__xx_._x_x___x_x______xx_xxxx(
                                                  organizer._x_____xx____xxxx_xx_, false, false, false),
                                                !organizer._x_____xx____xxxx_xx_.___x______xx__xxx____xx_);
                                            Dictionary<_x_x___xx_xx___xx___x, bool> allowedAligns =
                                              organizer._xx____x___x__x__xx__xx_._xx_xx_x___xxx_x_xx__xx(
                                                items, organizer._x_____xx____xxxx_xx_, null);
                                            // An alignment missing from the dictionary counts as
                                            // not allowed.
                                            alignAllowed = allowedAligns.ContainsKey(horAlign.Value)
                                              ? allowedAligns[horAlign.Value]
                                              : false;
                                        });
                                    // This break and the one after the inner loop leave both loops
                                    // as soon as one cell rejects the alignment, so a later cell
                                    // cannot overwrite the false.
                                    if (alignAllowed.HasValue && !alignAllowed.Value)
                                        break;
                                }
                            }
                            if (alignAllowed.HasValue && !alignAllowed.Value)
                                break;
                        }
                    }

                    // The main pass covers the same range and runs whether or not the pre-pass
                    // ran.
                    for (int col = minCol - 1; col < maxCol; col++)
                    {
                        for (int row = minRow; row <= maxRow; row++)
                        {
                            string cellText;
                            cellText =
                              grid._xx__xx_____xx__x___(col, row);

                            if (!String.IsNullOrEmpty(cellText) &&
                              cellText != _xxxxx_x_x_____xx__x_xx._x_x_x_x_xx______xx_xxxx &&
                              cellText != _xxxxx_x_x_____xx__x_xx._xxxxx____xxx__xx__x_x_)
                            {
                                bool hasStartMark;
                                bool hasEndMark;
                                // Each marker kind is reduced to a single copy: all occurrences
                                // are removed, then one start marker goes at the front and one end
                                // marker at the back. For example, text with the start marker in
                                // the middle ends up starting with it.
                                hasStartMark =
                                    cellText.Contains(_xxxxx_x_x_____xx__x_xx._x_x_x_x_xx______xx_xxxx);
                                if (hasStartMark)
                                {
                                    cellText = cellText.Replace(
                                        _xxxxx_x_x_____xx__x_xx._x_x_x_x_xx______xx_xxxx, "");
                                    cellText = cellText.Insert(0,
                                        _xxxxx_x_x_____xx__x_xx._x_x_x_x_xx______xx_xxxx);
                                }
                                hasEndMark =
                                    cellText.Contains(
                                        _xxxxx_x_x_____xx__x_xx._xxxxx____xxx__xx__x_x_);
                                if (hasEndMark)
                                {
                                    cellText = cellText.Replace(
                                        _xxxxx_x_x_____xx__x_xx._xxxxx____xxx__xx__x_x_, "");
                                    cellText = cellText.Insert(
                                      cellText.Length,
                                      _xxxxx_x_x_____xx__x_xx._xxxxx____xxx__xx__x_x_);
                                }

                                ///1-3- create vnote, and loop for children
                                cellText = _xx____x__x_x_x___x_x_x_._xxx_x_____xxx_____x_(
                                    cellText, null);
                                // The second argument is true when either marker was present in
                                // the cell.
                                _____xx_xxxx__xxxx_xxx._x__xxx_x__xx_xxxxxx__x(
                                    cellText,
                                    hasStartMark || hasEndMark,
                                    (organizer) =>
                                    {
                                        ///1-3--1 invoke the sub item for updating the vnote
                                        action(
                                            organizer, alignAllowed);

                                        // The text is read from the organizer after action has
                                        // run, so the action's changes are what gets written back.
                                        // The markers are then re-added at the front and back when
                                        // the source cell had them.
                                        string noteText;
                                        noteText =
                                          organizer.__xx___x_xxx__x_____._x__x_x_x__xx_x____xxx__(organizer.__xx___x_xxx__x_____._xxx_xx__x___xx_xxx_xx__).Replace(____x___xxxx___xx___x_xx("-", ""),
                                            _xx____x__x_x_x___x_x_x_.____xx_x__x_xx_x_x_xx_x_);

                                        /////////////////////////////////
                                        ///1-3--3 re-format those special characters
                                        if (hasStartMark)
                                            noteText = noteText.Insert(0,
                                                _xxxxx_x_x_____xx__x_xx._x_x_x_x_xx______xx_xxxx);
                                        if (hasEndMark)
                                            noteText = noteText.Insert(
                                                noteText.Length,
                                                _xxxxx_x_x_____xx__x_xx._xxxxx____xxx__xx__x_x_);

                                        ///1-3--4 update the vnote cell content
                                        grid._xxxxxxx_xxxx____xxx__xx(col,
                                            row, noteText);
                                    });
                            }
                        }
                    }

                });
        }

        /// <summary>
        /// Only horizontal alignment is not default
        /// </summary>
        public void __xxxxx__xxxxxx_xxx___x_(_x_x___xx_xx___xx___x horAlign)
        {
            ApplyHorizontalAlignment(horAlign);
        }

        /// <summary>
        /// Resets every named argument in one call: horAlign to ______xx__xxx__x_____xx_, verAlign
        /// Normal, underline Default, size and weight 0, empty family and text, SKColor.Empty for
        /// both colours and default textRotate.
        /// </summary>
        public void ___x__x__x_xx____x______()
        {
            _x____x__xxx_xx___x_xxx(false);
            if (!__xx__x__x___xx_xxxx__x_(_x_xxx_x_xxx_xx_xx_xxx))
            {
                __xx_x___x__xxx_xx_xxxxx._xx____x___x__x__xx__xx_.___xx__x_x_xx__xxxx_x_xx(
                      _x_xxx_x_xxx_xx_xx_xxx,
                      horAlign: _x_x___xx_xx___xx___x.______xx__xxx__x_____xx_,
                      verAlign: _x__xx__xxx___x_xx__xx_x.Normal,
                      underLine: _x__xxxxxx___xxxx___xxxx.Default,
                      fontSize: 0,
                      fontWeight: 0,
                      family: "",
                      text: "",
                      foreground: SKColor.Empty,
                      background: SKColor.Empty,
                      textRotate: default);
            }
            else
            {
                // The per-cell branch passes the same reset values to each organizer, and horAlign
                // default means no alignment check runs.
                ApplyToCellNotes(
                  horAlign: default,
                  action: (organizer, alignAllowed) =>
                  {
                      organizer._xx____x___x__x__xx__xx_.___xx__x_x_xx__xxxx_x_xx(
                        organizer._x_____xx____xxxx_xx_,
                        horAlign: _x_x___xx_xx___xx___x.______xx__xxx__x_____xx_,
                        verAlign: _x__xx__xxx___x_xx__xx_x.Normal,
                        underLine: _x__xxxxxx___xxxx___xxxx.Default,
                        fontSize: 0,
                        fontWeight: 0,
                        family: "",
                        text: "",
                        foreground: SKColor.Empty,
                        background: SKColor.Empty,
                        textRotate: default);
                  });
            }
        }

      
        /// <summary>
        /// Returns the static check on the cell's __xxx__x__xx_x___x___x_ and
        /// _x_xx__x__xxxxx_xx___x_x; the setters above take the per-cell path when it is true.
        /// </summary>
        public bool __xx__x__x___xx_xxxx__x_(__x_______xx__x___xxx___ cell)
        {
            return ___x_x__x_xxx__x__xxxx_._x_xxxx____xxxx_xxxxxx(cell.__xxx__x__xx_x___x___x_,
              cell._x_xx__x__xxxxx_xx___x_x);
        }

        /// <summary>
        /// Exports the selected cells as one string: a prefix, then rows minRow to maxRow with a
        /// separator before every row but the first, and each cell's text followed by a suffix.
        /// With minCol 1, maxCol 2 and rows 3 to 4, the order is (0,3), (1,3), separator, (0,4),
        /// (1,4).
        /// </summary>
        internal string __x_x__x__x___x__x_xx__()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(____x___xxxx___xx___x_xx("\u0088", "\tÌ(ö\u0013\\ò\u0001g¹S"));
            // The grid is constructed directly here, rather than through the
            // __x___xx__xx_x__x_x___x_ callback that the editing methods use.
            _xxxxxx_x__x__x_xxxx_x grid = new _xxxxxx_x__x__x_xxxx_x(
                _x_xxx_x_xxx_xx_xx_xxx.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx,
                __xx_x___x__xxx_xx_xxxxx,
                __xxx_x___xx__x___xx_x__(_x_xxx_x_xxx_xx_xx_xxx.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx), false);

            int minCol;
            int minRow;
            int maxCol;
            int maxRow;
            __xx_x___x__xxx_xx_xxxxx.__x___xx_x__x__xx_xxx__x(
                _x_xxx_x_xxx_xx_xx_xxx.__xxx__x__xx_x___x___x_, _x_xxx_x_xxx_xx_xx_xxx._x_xx__x__xxxxx_xx___x_x,
                out minCol, out minRow,
                out maxCol, out maxRow);

            for (int row = minRow;
              row <= maxRow; row++)
            {
                if (row != minRow)
                {
                    builder.Append(____x___xxxx___xx___x_xx("\u0013\\", "R¾ú\ró"));
                }

                for (int col = minCol - 1; col < maxCol; col++)
                {
                    builder.Append(grid.
                        _xx__xx_____xx__x___(col, row) + ____x___xxxx___xx___x_xx("Õ", ""));
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Forwards start and count unchanged to _x__x__x___x________x on the grid reached through
        /// note._x_____x_xxxxxxxxx____xx, with no range check in this method.
        /// </summary>
        internal void _xxxx_xxxx__xx_xx____xx_(_xxxx__xxxx_x_xxx_xxx___ note, int start,
          int count)
        {
            _xxxxxx_x__x__x_xxxx_x.__x___xx__xx_x__x_x___x_(__xx_x___x__xxx_xx_xxxxx,
              ___x___xx____xx__x__x,
              note._x_____x_xxxxxxxxx____xx,
              (grid) =>
              {
                  grid._x__x__x___x________x(start, count);
              });
        }

        /// <summary>
        /// Same as the method above, except that it calls _x___x_xx___xx____xx___x.
        /// </summary>
        internal void _____x_xx_x_x______x__(_xxxx__xxxx_x_xxx_xxx___ note, int start,
          int count)
        {
            _xxxxxx_x__x__x_xxxx_x.__x___xx__xx_x__x_x___x_(__xx_x___x__xxx_xx_xxxxx,
              ___x___xx____xx__x__x,
              note._x_____x_xxxxxxxxx____xx,
              (grid) =>
              {
                  grid._x___x_xx___xx____xx___x(start, count);
              });
        }
    }
}
