/*
 * Changes the text of cells in a sheet, either once through the current target or cell by cell
 * over a range. Each public edit method first calls _x__xxxx_x_x__x_x_x_xxxx, then checks
 * _xxxxx___x_xx__x_xxx__x. When that property is true, __x___xxx__x_xx_x__x_x_ loads each
 * non-empty cell into a MarkdownEditorCore organizer, applies the change and writes the result
 * back. Otherwise ___x___xx_xx_____xx_x__ runs once on _xxx_xxxx_xx__x_x__x_xx_. The remaining
 * members serialize the range into a string, or run index/count operations on a cell's sheet.
 */
namespace Ixlerio._x___x_x____x___x____x__ {
    #pragma warning disable IDE0060 
    #region –

    using System;
    using System.Text;
    using System.Collections.Generic;
    using SkiaSharp;
    using Sheets = Ixlerio._x_x_xx__x__x_xxxxx___;
    using Ixlerio._x_x_xx__x__x_xxxxx___;

    #endregion

    public partial class _xxxxxxx__xxx_x_x_xx_xx : IIxlerioSheet, IDisposable {
        /// <summary>
        /// Takes both an encoded text and a key, and passes them unchanged to
        /// WelreLio.EncodedStringTable.Decode.
        /// </summary>
        private static string _x_x_x__x_xx_x___xx_x_x_(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        #region Methods

        public void __xx_xxx__xx__x_xxx_xx() {
            _x__xxxx_x_x__x_x_x_xxxx(false);
            // A true value sends the change to every cell in the range through a callback;
            // otherwise it is applied once to the current target and the method returns.
            if (_xxxxx___x_xx__x_xxx__x) {
                __x___xxx__x_xx_x__x_x_(null, (organizer, current) => {
                    organizer.__xx_xxx__xx___xx_xx_x.___x___xx_xx_____xx_x__(organizer.__x__xx_xx_xx________xx, null, null, null, null, null, null, null, null, SKColor.Empty, null);
                });
                return;
            }
            _xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x.___x___xx_xx_____xx_x__(_xxx_xxxx_xx__x_x__x_xx_, null, null, null, null, null, null, null, null, SKColor.Empty, null);
        }

        public void __xxx_xx_xxxx__xx_xx__x_() {
            _x__xxxx_x_x__x_x_x_xxxx(false);
            if (_xxxxx___x_xx__x_xxx__x) {
                __x___xxx__x_xx_x__x_x_(null, (organizer, current) => {
                    organizer.__xx_xxx__xx___xx_xx_x.___x___xx_xx_____xx_x__(organizer.__x__xx_xx_xx________xx, null, null, null, null, null, "", null, null, null, null);
                });
                return;
            }
            _xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x.___x___xx_xx_____xx_x__(_xxx_xxxx_xx__x_x__x_xx_, null, null, null, null, null, "", null, null, null, null);
        }

        public void _xxxx___xx__x__x___x_x_() {
            _x__xxxx_x_x__x_x_x_xxxx(false);
            if (_xxxxx___x_xx__x_xxx__x) {

                __x___xxx__x_xx_x__x_x_(null, (organizer, current) => {
                    organizer.__xx_xxx__xx___xx_xx_x.___x___xx_xx_____xx_x__(organizer.__x__xx_xx_xx________xx, null, null, null, null, null, null, "", null, null, null);
                });
                return;
            }
            _xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x.___x___xx_xx_____xx_x__(_xxx_xxxx_xx__x_x__x_xx_, null, null, null, null, null, null, "", null, null, null);

        }

        void ____x_xxx__x_xxx_xxxx_x(_xx_xxxxx_x__xxx_xxxxxx kind) {
            // The flag passed here is true only for the two listed kind values and false for every
            // other kind.
            _x__xxxx_x_x__x_x_x_xxxx(kind == _xx_xxxxx_x__xxx_xxxxxx._xxx_____x__xx_x__x____ || kind == _xx_xxxxx_x__xxx_xxxxxx.____x__________xx___x_x_);
            if (_xxxxx___x_xx__x_xxx__x) {
                __x___xxx__x_xx_x__x_x_(kind, (organizer, current) => {
                    organizer.__xx_xxx__xx___xx_xx_x.___x___xx_xx_____xx_x__(organizer.__x__xx_xx_xx________xx, kind, null, null, null, null, null, null, null, null, current);
                });
                return;
            }

            // On the single-target path the apply call is placed between these two calls that take
            // decoded strings, and this order is kept.
            _x__xx_x__xx__xxxxx_xx_(_x_x_x__x_xx_x___xx_x_x_("", "2\u009A\u0017ÈÆ"), false);

            _xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x.___x___xx_xx_____xx_x__(_xxx_xxxx_xx__x_x__x_xx_, kind, null, null, null, null, null, null, null, null, null);
            _xxxxxx__x__x__x____xx_(_x_x_x__x_xx_x___xx_x_x_("", "#(è\u000C´\u000Bá"));

            // This flag is set only on the single-target path; the per-cell path returns before
            // reaching it.
            __xx_xx_xx_x_x_x__xxx__._x_xx_x_x_xx__x_xxxx_x = true;
        }

        /// <summary>
        /// When kind is given, a first pass finds whether every non-empty cell already has that
        /// kind set. A second pass then edits each cell and passes the result to action as its
        /// bool? argument. That value is null when kind is null or no cell qualified, true when all
        /// scanned cells reported it set, and false from the first cell that did not.
        /// </summary>
        void __x___xxx__x_xx_x__x_x_(_xx_xxxxx_x__xxx_xxxxxx? kind, Action<IIxlerioOrganizer, bool?> action) {
            int minCol;
            int minRow;
            int maxRow;
            int colEnd;

            // The column start is one-based, while colEnd and both row bounds are used as shown in
            // the loops below.
            _xxxx___x__x__xx_xx._xx__xx____xx___xxxxx_x(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x, _xxx_xxxx_xx__x_x__x_xx_._xx_x_x_x_xxx____xx_____, out minCol, out minRow, out colEnd, out maxRow);
            int sheetId = _xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx;

            Sheets._xx___x_x__xx_xxx_xx____.__x__xxx_xx__x_xxx_xxxx(_xxxx___x__x__xx_xx, _xxx___xx_xx_x_x_xxxxxxx, sheetId, new Action<Sheets._xx___x_x__xx_xxx_xx____>((table) => {
                bool? isSet = null;
                if (kind.HasValue) {
                    // The column loop runs from minCol - 1 up to colEnd, excluding colEnd. With
                    // minCol 2 and colEnd 4 it visits columns 1, 2 and 3, while rows run from
                    // minRow to maxRow inclusive.
                    for (int col = minCol - 1; col < colEnd; col++) {
                        for (int row = minRow; row <= maxRow; row++) {
                            var text = Sheets.____xxx_xx_____x_x_x_x__.___xx__x_xx_x____x___x_(table._xxx_xxx_x_xxx_x___x__x_(col, row), null);
                            // Empty cells and cells holding only one of the two marker values are
                            // skipped, and the markers are stripped so they do not affect the
                            // measured state.
                            if (!String.IsNullOrEmpty(text) && text != Sheets._xx__xx__x_xx__x___x_xx_.______xx_x__xxxxx_x___x_ && text != Sheets._xx__xx__x_xx__x___x_xx_._x____xx_x__xxxx__xxx___) {
                                text = text.Replace(Sheets._xx__xx__x_xx__x___x_xx_.______xx_x__xxxxx_x___x_, "");
                                text = text.Replace(Sheets._xx__xx__x_xx__x___x_xx_._x____xx_x__xxxx__xxx___, "");

                                MarkdownEditorCore._______xx_x_xx_x__x(text, false, (organizer) => {
                                    var cells = organizer.__xx_xxx__xx___xx_xx_x._x_xx_x____xx____xxxxxx(organizer.__xx_xxx__xx___xx_xx_x.___xxxxx__xxx_xx_xx___x(organizer.__x__xx_xx_xx________xx, false, false, false), !organizer.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_);
                                    Dictionary<_xx_xxxxx_x__xxx_xxxxxx, bool> states = organizer.__xx_xxx__xx___xx_xx_x.__x_xxxxxxx__xxxx_xxx___(cells, organizer.__x__xx_xx_xx________xx, null);
                                    // A kind missing from the states dictionary counts as not set,
                                    // so such a cell ends the scan.
                                    isSet = states.ContainsKey(kind.Value) ? states[kind.Value] : false;
                                });
                                // This check reads isSet right after the call, so it relies on the
                                // callback having run before the call returns.
                                if (isSet.HasValue && !isSet.Value)
                                    break;
                            }
                        }
                        // The inner break only leaves the row loop, so the same test is repeated
                        // to stop the column loop.
                        if (isSet.HasValue && !isSet.Value)
                            break;
                    }
                }
                for (int col = minCol - 1; col < colEnd; col++) {
                    for (int row = minRow; row <= maxRow; row++) {
                        // The second pass reads the raw cell text and applies the text transform
                        // only after the markers are repositioned.
                        var text = table._xxx_xxx_x_xxx_x___x__x_(col, row);
                        if (!String.IsNullOrEmpty(text) && text != Sheets._xx__xx__x_xx__x___x_xx_.______xx_x__xxxxx_x___x_ && text != Sheets._xx__xx__x_xx__x___x_xx_._x____xx_x__xxxx__xxx___) {
                            // Every occurrence of this marker is removed and a single copy is put
                            // at the front. With marker M, "aMb" becomes "Mab".
                            var isRound = text.Contains(Sheets._xx__xx__x_xx__x___x_xx_.______xx_x__xxxxx_x___x_);
                            if (isRound) {
                                text = text.Replace(Sheets._xx__xx__x_xx__x___x_xx_.______xx_x__xxxxx_x___x_, "");
                                text = text.Insert(0, Sheets._xx__xx__x_xx__x___x_xx_.______xx_x__xxxxx_x___x_);
                            }
                            // The second marker is handled the same way but is moved to the end.
                            // With marker N, "aNb" becomes "abN".
                            var isSquare = text.Contains(Sheets._xx__xx__x_xx__x___x_xx_._x____xx_x__xxxx__xxx___);
                            if (isSquare) {
                                text = text.Replace(Sheets._xx__xx__x_xx__x___x_xx_._x____xx_x__xxxx__xxx___, "");
                                text = text.Insert(text.Length, Sheets._xx__xx__x_xx__x___x_xx_._x____xx_x__xxxx__xxx___);
                            }
                            text = Sheets.____xxx_xx_____x_x_x_x__.___xx__x_xx_x____x___x_(text, null);
                            // The editor gets true when either marker was present in the cell.
                            MarkdownEditorCore._______xx_x_xx_x__x(text, isRound | isSquare, (organizer) => {
                                action(organizer, isSet);
                                // Reads back the edited text and replaces a decoded value with a
                                // constant from Sheets.
                                var t = organizer.__x___garvabex_x._x_x__x_x_xx_x___x__x__(organizer.__x___garvabex_x._x___x___x____x_x__x_x)
                                .Replace(_x_x_x__x_xx_x___xx_x_x_("\u0017", ""), Sheets.____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_);
                                // Each marker is put back at the same end it was moved to before
                                // editing, so a cell keeps its markers after the change.
                                if (isRound) t = t.Insert(0, Sheets._xx__xx__x_xx__x___x_xx_.______xx_x__xxxxx_x___x_);
                                if (isSquare) t = t.Insert(t.Length, Sheets._xx__xx__x_xx__x___x_xx_._x____xx_x__xxxx__xxx___);
                                // The result overwrites the cell it was read from, inside the
                                // table callback.
                                table._x__x_xxxxxxx_xx__xx(col, row, t);
                            });

                        }
                    }
                }

            }));
        }

        public void _xx_x_x___xx_x_x____xx_x(_xx_xxxxx_x__xxx_xxxxxx kind) {
            ____x_xxx__x_xxx_xxxx_x(kind);
        }
        /// <summary>
        /// Applies a fixed kind with Normal paragraph type, Default style, zero numbers, empty
        /// strings and empty colors, by the same two-path pattern.
        /// </summary>
        public void _x______x_xxx___x_x_x_x() {
            _x__xxxx_x_x__x_x_x_xxxx(false);
            if (_xxxxx___x_xx__x_xxx__x) {
                __x___xxx__x_xx_x__x_x_(null, (organizer, current) => {
                    organizer.__xx_xxx__xx___xx_xx_x.___x___xx_xx_____xx_x__(organizer.__x__xx_xx_xx________xx, _xx_xxxxx_x__xxx_xxxxxx.__xxxx_xxxxxxxxxxx___xxx, ParagraphBlockType.Normal, __xxxx____x_xxx____x.Default, 0, 0
                       , "", "", SKColor.Empty, SKColor.Empty, null);
                });
                return;
            }
            _xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x.___x___xx_xx_____xx_x__(_xxx_xxxx_xx__x_x__x_xx_, _xx_xxxxx_x__xxx_xxxxxx.__xxxx_xxxxxxxxxxx___xxx, ParagraphBlockType.Normal, __xxxx____x_xxx____x.Default, 0, 0
               , "", "", SKColor.Empty, SKColor.Empty, null);
        }

        /// <summary>
        /// Decides between the per-cell path and the single-target path, using the same two values
        /// that define the range.
        /// </summary>
        public bool _xxxxx___x_xx__x_xxx__x {
            get {
                return _x__x__xx_x_x_x_xxxx____._xxx_x_x_xx__xx__xxx____(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x, _xxx_xxxx_xx__x_x__x_xx_._xx_x_x_x_xxx____xx_____);
            }
        }

        /// <summary>
        /// The output starts with a decoded prefix and then lists the range row by row. Within each
        /// row, every cell, including the last, is followed by a decoded suffix, and a decoded
        /// separator is placed before each row except the first.
        /// </summary>
        internal string __x__x___xx________xxxx_() {
            var builder = new StringBuilder();
            builder.Append(_x_x_x__x_xx_x___xx_x_x_("=", ""));
            // The table is built directly from the sheet id here, rather than through the callback
            // helper the edit paths use.
            var table = new Sheets._xx___x_x__xx_xxx_xx____(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx, _xxxx___x__x__xx_xx, _xxx____xx_xx_x__xx_x_x_(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx), false);
            int minCol, minRow, colEnd, maxRow;
            _xxxx___x__x__xx_xx._xx__xx____xx___xxxxx_x(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x, _xxx_xxxx_xx__x_x__x_xx_._xx_x_x_x_xxx____xx_____, out minCol, out minRow, out colEnd, out maxRow);
            // The rows form the outer loop here, which is the reverse of the column-outer order
            // the edit passes use.
            for (int row = minRow; row <= maxRow; row++) {
                if (row != minRow)
                    builder.Append(_x_x_x__x_xx_x___xx_x_x_("-R", "ì'8Úó¨"));
                for (int col = minCol - 1; col < colEnd; col++)
                    builder.Append(table._xxx_xxx_x_xxx_x___x__x_(col, row) + _x_x_x__x_xx_x___xx_x_x_("\u0011", ""));
            }
            return builder.ToString();
        }

        internal void ____xxxxxx_x_x__x_xx__(Sheets._xx___x_xx_x_x__xxxxxxx cell, int index, int count) {
            // The table is found by the given cell's sheet id rather than the current selection's,
            // and index and count are passed through unchanged.
            Sheets._xx___x_x__xx_xxx_xx____.__x__xxx_xx__x_xxx_xxxx(_xxxx___x__x__xx_xx, _xxx___xx_xx_x_x_xxxxxxx, cell.__x_x_xxx_x_xxxxx__x_xx, new Action<Sheets._xx___x_x__xx_xxx_xx____>((table) => {
                table._xxx___x_xxxxx___xxxxx_(index, count);
            }));
        }

        internal void _____x__xxxxxxx_xxxx__xx(Sheets._xx___x_xx_x_x__xxxxxxx cell, int index, int count) {
            // This follows the same lookup by the cell's sheet id, but calls a different table
            // operation with the same index and count.
            Sheets._xx___x_x__xx_xxx_xx____.__x__xxx_xx__x_xxx_xxxx(_xxxx___x__x__xx_xx, _xxx___xx_xx_x_x_xxxxxxx, cell.__x_x_xxx_x_xxxxx__x_xx, new Action<Sheets._xx___x_x__xx_xxx_xx____>((table) => {
                table.__x_x__xxx__xxxx_xxxxx__(index, count);
            }));
        }

        #endregion
    }
}
