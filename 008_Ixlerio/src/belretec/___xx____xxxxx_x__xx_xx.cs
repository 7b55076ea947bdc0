/*
 * Implements sheet operations over line-based text: copying a selection's format, reading a
 * selected rectangle as delimited text, inserting or deleting rows and columns, applying one value
 * change over an input range, appending marks on drag and drop, and repairing rows around empty
 * cells. Table-wide changes go through SheetTable._x_____xxxx__xxx_x__x_xx, whose callback
 * receives the table for a given row. Direct text edits are instead bracketed by an opening call
 * and a closing call on `__xx__x_xxx______x_xx___`, both passed `______x_xx____xxx_x__x_x`. Every
 * string literal is routed through the decode helper before use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using SkiaSharp;
using WelreLio.Sys;
using WelreLio.Sys.CSV;
using Ixlerio.belretec._______xxxx_xxx__xx__x;

using SheetTable = Ixlerio._xx_xxx__x_x____x__xx_xx._x_____x_____x_x__x__x__;
using CellPosition = Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition;
using InputRange = Ixlerio._xx_xxx__x_x____x__xx_xx.___xxx___xxxxxxxx__;
using CellText = Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__;

namespace Ixlerio.belretec
{
    /* Partial ユーティリティ系 */
    public partial class ___xx____xxxxx_x__xx_xx : IIxlerioSheet
    {
        /// <summary>
        /// Forwards the text and key to WelreLio.EncodedStringTable.Decode and returns its result
        /// as is, so every literal in the file is resolved at the point of use.
        /// </summary>
        private static string __xx_xxx_x__x__xxx__x_(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// 入力依頼(行)
        /// </summary>
        public void ______x_x_xx_____x____(__xx_xxxx____xxx_xxx mode)
        {
            // Passes the mode straight on; no other work is done here.
            _xxx____xx_xx_____xx__x_(mode);
        }

        /// <summary>
        /// 範囲選択の書式をコピー
        /// </summary>
        public void ___x___xx___xxx_xxx__xx()
        {
            /*
             * コピー元の範囲を取得する際の処理
             * 単一のセルが選択されているのみではクリアー範囲が常にA1となる為、
             * 特別な処理を加えている
             */
            __x_______xx___xxx__xx_(false);
            // The branch is chosen by the selection property below: when it is true, the copy runs
            // through `_xxxx_xx_xxxxx______xxx_` against the organizer's own
            // `_xx_xxx_x__xx_x__x_x___x` instead of against `______x_xx____xxx_x__x_x`.
            if (__x_x_xxxxxx_x_xxx___xx)
            {
                _xxxx_xx_xxxxx______xxx_(null, (organizer, _) =>
                {
                    organizer._xxx_xxx_xx___xx____x._xxx_xxx__x___x_x_xx__x_(organizer._xx_xxx_x__xx_x__x_x___x, __xx_xxxx____xxx_xxx.__x__xxxxxx___x___x___x, _xx_____xxxx____xxxxx___.Normal, _x_xx___x_xxxxx__x_x_x_.Default, 0, 0, "", "", SKColor.Empty, SKColor.Empty, null);
                });
                // The early return keeps the second call below from also running after the
                // organizer callback.
                return;
            }
            // Same call and the same fixed trailing arguments as the branch above, but made on
            // `_xx___xxx_x_____x_xx__x_` with `______x_xx____xxx_x__x_x`.
            _xx___xxx_x_____x_xx__x_._xxx_xxx_xx___xx____x._xxx_xxx__x___x_x_xx__x_(______x_xx____xxx_x__x_x, __xx_xxxx____xxx_xxx.__x__xxxxxx___x___x___x, _xx_____xxxx____xxxxx___.Normal, _x_xx___x_xxxxx__x_x_x_.Default, 0, 0, "", "", SKColor.Empty, SKColor.Empty, null);
        }

        /* 選択された範囲 */
        public bool __x_x_xxxxxx_x_xxx___xx
        {
            get
            {
                // Computed afresh on each read from the two ends of `______x_xx____xxx_x__x_x`;
                // nothing is cached, so it follows the selection as it changes.
                return _x__x_xxx___xx_xx__xx__x.______x_xxx__xxxxx__x_x(______x_xx____xxx_x__x_x._x_xx_x_xxxx__xxx_x___x_, ______x_xx____xxx_x__x_x._x__x_xxx_xxxx_xx_xx__);
            }
        }

        /// <summary>
        /// 選択された範囲の値を取得
        /// </summary>
        internal string __x__xxxxx__xx_x____x_x()
        {
            StringBuilder text = new StringBuilder();
            // The result starts with this prefix even when the selection yields no cells.
            text.Append(__xx_xxx_x__x__xxx__x_("X", "â)\u001Fø\u001B¼$"));
            // One table is built for the row of the selection end `_x_xx_x_xxxx__xxx_x___x_`, with
            // the block that `_x_xxx___x__xx_x__x_xxxx` finds for that row, and all cells are read
            // from it.
            SheetTable table = new SheetTable(______x_xx____xxx_x__x_x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx, _xx___xxx_x_____x_xx__x_, _x_xxx___x__xx_x__x_xxxx(______x_xx____xxx_x__x_x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx), false);

            int startColumn, startRow, endColumn, endRow;
            // The two selection ends are turned into a rectangle of start and end columns and
            // rows.
            _xx___xxx_x_____x_xx__x_._x____xxxxx__x_x_xx__xx_(______x_xx____xxx_x__x_x._x_xx_x_xxxx__xxx_x___x_, ______x_xx____xxx_x__x_x._x__x_xxx_xxxx_xx_xx__, out startColumn, out startRow, out endColumn, out endRow);
            for (int row = startRow; row <= endRow; row++)
            {
                // The row separator goes before every row but the first, so the text never ends
                // with a row separator.
                if (row != startRow)
                {
                    text.Append(__xx_xxx_x__x__xxx__x_("c\f", "[T\u000FªÁjÝ]¿\u009CQ¹Y"));
                }
                // Column numbers here are one-based while the table is read zero-based: a start of
                // 2 and end of 4 reads indices 1, 2 and 3.
                for (int column = startColumn - 1; column < endColumn; column++)
                {
                    // Each cell is followed by a separator, so every row ends with one trailing
                    // cell separator.
                    text.Append(table.__xxx____xxxx_xxxxxxx__(column, row) + __xx_xxx_x__x__xxx__x_("©", "\u0091)\u009C~³3\rÁ"));
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// 行を排除/挿入
        /// </summary>
        internal void ____xx_xxxx__x__xx___x_x(CellPosition position, int rowIndex, int rowCount)
        {
            // Row index and count go unchanged to the table for the row of `position`; the
            // callback runs against that table.
            SheetTable._x_____xxxx__xxx_x__x_xx(_xx___xxx_x_____x_xx__x_, __xxx_xxx_xx_x_x_x_x__x_, position.__xxx_x___x____x_xxxx, (table) =>
            {
                table._xxxxxxx___x__x_x_xxxx_x(rowIndex, rowCount);
            });
        }

        /// <summary>
        /// 列を排除/挿入
        /// </summary>
        internal void _x_xxx__xx_______xxx__x(CellPosition position, int columnIndex, int columnCount)
        {
            // The column counterpart of the row method above, with the same table lookup and
            // callback.
            SheetTable._x_____xxxx__xxx_x__x_xx(_xx___xxx_x_____x_xx__x_, __xxx_xxx_xx_x_x_x_x__x_, position.__xxx_x___x____x_xxxx, (table) =>
            {
                table._xxx___x_x___xxxx_x__xx(columnIndex, columnCount);
            });
        }

        /// <summary>
        /// 1セルの値を更新
        /// </summary>
        internal void _xx___xxx__x____x_x_x___(CellPosition position, __x_xxxx__x_xx______ valueType, object option = null)
        {
            // The block is looked up by the row of `position`.
            _xxx_xxxx_xxx_xx__x_xxxx block = __xxx_xxx_xx_x_x_x_x__x_._xxxx_x_____xxx_x_x___x(position.__xxx_x___x____x_xxxx);
            if (block == null)
            {
                // A position just past the last block still resolves through the row above it.
                block = __xxx_xxx_xx_x_x_x_x__x_._xxxx_x_____xxx_x_x___x(position.__xxx_x___x____x_xxxx - 1); //最終行を取得
                if (block == null)
                {
                    // Only when neither row has a block does this throw, with the position
                    // appended to the message.
                    throw new InvalidOperationException(__xx_xxx_x__x__xxx__x_("c[\u001B6(2;;E\n\u001C\u000Fïì¯÷é\u0084", "\u008B'\u0089ð$Í?") + string.Format("{0}", position));
                }
            }
            //対象セルの内容
            if (valueType == __x_xxxx__x_xx______.__x___x_xx__xxxxx___x_)
            {
                // For this value type `option` must hold the alignment value; a null or another
                // type fails at this cast.
                _x_xx___x_xxxxx__x_x_x_ newAlign = (_x_xx___x_xxxxx__x_x_x_)option;
                string currentMark;
                // The current alignment is parsed from the text of the block's first row; the mark
                // it returns is not used here.
                _x_xx___x_xxxxx__x_x_x_ currentAlign = CellText.___x____xx_xx_x__x_(__xx__x_xxx______x_xx___._xxx_xxxxxxxxxx_xxxxxx_x(block.___x_x____xxxx_x___xx_), out currentMark);
                string currentText = CellText.____xx__x_xx___xx___x__(currentAlign);
                string newText = CellText.____xx__x_xx___xx___x__(newAlign);
                // When the old and new alignment texts are equal, no edit is made and the method
                // still returns below.
                if (!string.Equals(currentText, newText))
                {
                    __xx__x_xxx______x_xx___._x__x__xxx_xx_xxx___x_xx(______x_xx____xxx_x__x_x, __xx_xxx_x__x__xxx__x_("×áÅÄÛÁÙ\u0097«³´º¥\u0082\u0099\u0096bdu", "\u009F\u0085zò?n"), false);
                    // All edits work at column 0 of the block's first row.
                    CellPosition start = new CellPosition(block.___x_x____xxxx_x___xx_, 0);
                    bool changed;
                    // The existing mark is removed, `currentText.Length` characters from column 0,
                    // only when the current alignment is neither None nor Default.
                    if (currentAlign != _x_xx___x_xxxxx__x_x_x_.None && currentAlign != _x_xx___x_xxxxx__x_x_x_.Default)
                    {
                        __xx__x_xxx______x_xx___._x_xxxx_xxx_x_xxxxx_xx(start, currentText.Length, ______x_xx____xxx_x__x_x, out changed);
                    }
                    // A new mark is inserted only when the new alignment is neither Left nor
                    // Default, so a switch to Left or Default just removes the old mark.
                    if (newAlign != _x_xx___x_xxxxx__x_x_x_.Left && newAlign != _x_xx___x_xxxxx__x_x_x_.Default)
                    {
                        bool inserted;
                        __xx__x_xxx______x_xx___.__xxx____xx__xxx__xxxxx(start, newText, ______x_xx____xxx_x__x_x, out changed, out inserted, false);
                    }
                    // Closes the edit opened above, so the removal and insertion are bracketed
                    // together.
                    __xx__x_xxx______x_xx___.__xxx__xxxxxxx__xxx_xxxx(______x_xx____xxx_x__x_x, __xx_xxx_x__x__xxx__x_("ËíùÀßÅÝë§¯¸¾¡\u0086\u009D\u009A\u009Fhi", "｛＠①"));
                }
                // The alignment case never reaches the range and table steps below.
                return;
            }

            //入力範囲
            List<InputRange> ranges = new List<InputRange>();

            // Only these four value types expand the whole selection of `_xx___xxx_x_____x_xx__x_`
            // into one range per cell; all other types use a single range from the position.
            if (valueType == __x_xxxx__x_xx______.__x____xxxx__x_x__xx || valueType == __x_xxxx__x_xx______.__xx_x___x_x__xxxxxx_x || valueType == __x_xxxx__x_xx______.__xx____xx_xxx____xx_x_ || valueType == __x_xxxx__x_xx______._x___x__xxx_x____xx_xxxx)
            {
                _xx___xxx_x_____x_xx__x_._x____xxxxx__x_x_xx__xx_(_xx___xxx_x_____x_xx__x_._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, _xx___xxx_x_____x_xx__x_._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__, out int startColumn, out int startRow, out int endColumn, out int endRow);
                // A start column of -1 falls back to the single range from `GetInputRange`.
                if (startColumn == -1)
                {
                    ranges.Add(GetInputRange(position, block));
                }
                else
                {
                    for (int row = startRow; row <= endRow; row++)
                    {
                        for (int column = startColumn; column <= endColumn; column++)
                        {
                            // The one-based column is made zero-based before it is stored.
                            int index = column - 1;
                            // Cells are added in row-major order, each tied to the row of the
                            // selection end `_x_xx_x_xxxx__xxx_x___x_`.
                            InputRange range = new InputRange(index, row, _xx___xxx_x_____x_xx__x_._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx);
                            ranges.Add(range);
                        }
                    }
                }
            }
            else
            {
                ranges.Add(GetInputRange(position, block));
            }

            /* テーブルに入力 */
            SheetTable._x_____xxxx__xxx_x__x_xx(_xx___xxx_x_____x_xx__x_, __xxx_xxx_xx_x_x_x_x__x_, block.___x_x____xxxx_x___xx_, (table) =>
            {
                switch (valueType)
                {
                    case __x_xxxx__x_xx______.__x____xxxx__x_x__xx:
                        // For this type ranges are applied from the highest value of their first
                        // property down; other types keep the order in which they were added.
                        ranges = ranges.OrderByDescending(range => range.__x__x_____x_xx_x__x__).ToList();
                        break;
                    case __x_xxxx__x_xx______.__xx____xx_xxx____xx_x_:
                        // Here the order is by the second property, highest first.
                        ranges = ranges.OrderByDescending(range => range._xx_xx_xxxxxxxxx__xx_x_x).ToList();
                        break;
                }
                foreach (InputRange range in ranges)
                {
                    // The first range property is passed as the row and the second as the column.
                    ApplyValue(valueType, table, range.__x__x_____x_xx_x__x__, range._xx_xx_xxxxxxxxx__xx_x_x, option);
                }
            });
        }


        /// <summary>
        /// 一括処理用
        /// </summary>
        private void ApplyValue(__x_xxxx__x_xx______ valueType, SheetTable table, int row, int column, object option)
        {
            // Each value type maps to exactly one table call; types with no case fall to `default`
            // and do nothing.
            switch (valueType)
            {
                case __x_xxxx__x_xx______._x_xx___x__xxxxxxxx_:
                    table.___x_x_x__x_xx_xx____(row, false);
                    break;
                case __x_xxxx__x_xx______._xx___x___x_xxx_xxx__x__:
                    // This variant passes the row after the target with `true`, whereas the case
                    // above passes the row itself with `false`.
                    table.___x_x_x__x_xx_xx____(row + 1, true);
                    break;
                case __x_xxxx__x_xx______._x_x_x__xx_x_x___xxx__x:
                    table.__x____xxxx__xx__x_xx_x_(row);
                    break;
                case __x_xxxx__x_xx______.__x_xx____xxx_x__xx___xx:
                    table.___xxxx____xx__x_xxx(column, false);
                    break;
                case __x_xxxx__x_xx______.__xxx_xx_x____xx__x__:
                    // Same pattern as the row pair: the next column with `true`.
                    table.___xxxx____xx__x_xxx(column + 1, true);
                    break;
                case __x_xxxx__x_xx______._x_x__xxx___x_xxxx_xx___:
                    table.__xx___xx__x___x_xxx(column);
                    break;
                case __x_xxxx__x_xx______.__xxxxx___xxx___xxxx__:
                    // A count of -1 or 1 is passed to the same row method the row insert/delete
                    // path uses with a caller's count.
                    table._xxxxxxx___x__x_x_xxxx_x(row, -1);
                    break;
                case __x_xxxx__x_xx______._xxxxx_x_xxx___xxx_x_x_x:
                    table._xxxxxxx___x__x_x_xxxx_x(row, 1);
                    break;
                case __x_xxxx__x_xx______.__x__x_xx_x___xxxx_x_x__:
                    // The column counterpart of the row cases above, with -1 and 1 as counts.
                    table._xxx___x_x___xxxx_x__xx(column, -1);
                    break;
                case __x_xxxx__x_xx______._xx_______xx___xxx__xxx_:
                    table._xxx___x_x___xxxx_x__xx(column, 1);
                    break;
                case __x_xxxx__x_xx______.__xx_x___x_x__xxxxxx_x:
                    table.___x__xx__x_xxx__xxx_xx(row, column);
                    break;
                case __x_xxxx__x_xx______.__x____xxxx__x_x__xx:
                    table.__xx_x___xx_x_xx__xxx_x_(row, column);
                    break;
                case __x_xxxx__x_xx______._x___x__xxx_x____xx_xxxx:
                    table.___xxx_xx_x___x_x_x__x_x(row, column);
                    break;
                case __x_xxxx__x_xx______.__xx____xx_xxx____xx_x_:
                    table._x_____xx__xx__xx_x_(row, column);
                    break;
                case __x_xxxx__x_xx______.__x_x__xx___xxxx_x__xx:
                    // `option` must hold an alignment value for this case and the next one, or the
                    // cast fails.
                    table.__xx_x_xxx_______x_x(row, (_x_xx___x_xxxxx__x_x_x_)option);
                    break;
                case __x_xxxx__x_xx______.____xx_x__x_xxx____xxx__:
                    table.___x_xx_xx_xx_xx__x_xxx(column, (_x_xx___x_xxxxx__x_x_x_)option);
                    break;
                case __x_xxxx__x_xx______.___x_x_x__x__x__xx___x_x:
                    // This value type is rejected with an exception naming the type.
                    throw new Exception(__xx_xxx_x__x__xxx__x_("", "\u0081Ñ\u0002¼\nøó") + string.Format("{0}", valueType));
                default:
                    break;
            }
        }

        /// <summary>
        /// 入力範囲のセルサイズと左上の座標を取得
        /// </summary>
        private InputRange GetInputRange(CellPosition position, _xxx_xxxx_xxx_xx__x_xxxx block)
        {
            //入力開始行
            int start = block._____x___x___x__xxxxx__x(position);
            // A start of -1 is replaced by 1, the first row of the table.
            if (start == -1)
            {
                /* 無効な値(-1)が指定された時の対応 */
                start = 1; //表の1行目
            }
            // The start is made zero-based, so a start of 3 becomes 2 and a start of -1 ends as 0.
            start--; //0 値

            //入力件数
            int count = block.___x_xxxxx_xx_x____x__x(position);
            // A count of -1 becomes the size of the whole block: a block spanning rows 10 to 14
            // gives 14 - 10 + 1 = 5.
            if (count == -1)
            {
                /* 無効な値(-1)が指定された時の対応 */
                count = block.__x_xx__xx__x_x_x_x__xx - block.___x_x____xxxx_x___xx_ + 1; //対象行かていまでの件数（最大件数）
            }

            // The range carries the zero-based start, the count and the block's first row.
            return new InputRange(start, count, block.___x_x____xxxx_x___xx_);
        }

        /// <summary>
        /// セルの内容をドラッグアンドドロップで更新
        /// </summary>
        public void _xx_x_x____x___x____xx(CellPosition position)
        {
            // Opens an edit that covers both appends below.
            __xx__x_xxx______x_xx___._x__x__xxx_xx_xxx___x_xx(______x_xx____xxx_x__x_x, __xx_xxx_x__x__xxx__x_("ÊÐËÇÁè¢¨½½", "3Wg§Ã\u0086$"), false);

            // The row's text is read first so the insert goes at its end.
            string currentLine = __xx__x_xxx______x_xx___._xxx_xxxxxxxxxx_xxxxxx_x(position.__xxx_x___x____x_xxxx);
            __xx__x_xxx______x_xx___.__xxx____xx__xxx__xxxxx(new CellPosition(position.__xxx_x___x____x_xxxx, currentLine.Length), __xx_xxx_x__x__xxx__x_("z", ""), ______x_xx____xxx_x__x_x, out _, out _, false);
            // The next row's text is read on its own, so its own length decides where the second
            // insert goes.
            string nextLine = __xx__x_xxx______x_xx___._xxx_xxxxxxxxxx_xxxxxx_x(position.__xxx_x___x____x_xxxx + 1);
            __xx__x_xxx______x_xx___.__xxx____xx__xxx__xxxxx(new CellPosition(position.__xxx_x___x____x_xxxx + 1, nextLine.Length), __xx_xxx_x__x__xxx__x_("}", ""), ______x_xx____xxx_x__x_x, out _, out _, false);

            // Closes the edit opened at the start of the method.
            __xx__x_xxx______x_xx___.__xxx__xxxxxxx__xxx_xxxx(______x_xx____xxx_x__x_x, __xx_xxx_x__x__xxx__x_("W{~pTsOWP&", "@*ß¹"));
        }

        /// <summary>
        /// 空セルの連番を修正
        /// </summary>
        public bool _x_xx_xxx__x___xx_x__xxx(out List<int> selectedRows, out List<int> emptyRows)
        {
            // Both lists are created before any check, so callers always get non-null lists even
            // when the result is false.
            emptyRows = new List<int>();
            selectedRows = new List<int>();

            bool found = false;

            // Without this flag both lists stay empty and the result is false.
            if (______x_xx____xxx_x__x_x._xxxxx___x_x__xxxxxxxx_x)
            {
                // Fills `selectedRows` from the two selection ends.
                __xx__x_xxx______x_xx___.___x____x_x____x_xx_xxxx(______x_xx____xxx_x__x_x._x_xx_x_xxxx__xxx_x___x_, ______x_xx____xxx_x__x_x._x__x_xxx_xxxx_xx_xx__, out selectedRows);
                // Only a selection that yields more than two rows is scanned.
                if (selectedRows.Count > 2)
                {
                    //一つのセルのみの選択でなければ処理
                    for (int row = selectedRows.Min(); row < selectedRows.Max(); row++)
                    {
                        /* 下記を満たす行を取得し空白の場合、番号を補填 */
                        string line = __xx__x_xxx______x_xx___._xxx_xxxxxxxxxx_xxxxxx_x(row);
                        // Rows that are themselves selected are skipped; only the gaps between the
                        // lowest and highest selected row are checked, and the highest row itself
                        // is not visited.
                        if (!selectedRows.Contains(row))
                        {
                            // A gap row that is empty or whitespace only is collected as an empty
                            // row.
                            if (line == string.Empty || string.IsNullOrWhiteSpace(line))
                            {
                                emptyRows.Add(row);
                                found = true;
                            }
                            else
                            {
                                /* 連番の開始が途中でいる場合を排除 */
                                found = false;
                                // The first non-blank gap row stops the scan and makes the result
                                // false, though rows already put in `emptyRows` stay there.
                                break;
                            }
                        }
                    }
                }
            }
            // True only when at least one empty gap row was found and no non-blank gap row was
            // met.
            return found;
        }

        /// <summary>
        /// 空セルの列を削除した際のスタイルを修正
        /// </summary>
        public void _x_xxx__x_xx__x__x___()
        {
            // Runs only when the scan found empty gap rows; its two lists drive the width, mark
            // and deletion steps below.
            if (_x_xx_xxx__x___xx_x__xxx(out List<int> selectedRows, out List<int> emptyRows))
            {
                int maxWidth = 0;
                int startRow = _xx___xxx_x_____x_xx__x_._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx;
                int endRow = _xx___xxx_x_____x_xx__x_._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__.__xxx_x___x____x_xxxx;
                // Both stay -1 when no row in the range passes the check.
                int styleStart = -1;
                int styleEnd = -1;

                // Scanning down from the top, the first row that passes the check gives the first
                // row of its block.
                for (int row = startRow; row <= endRow; row++)
                {
                    if (__xx__x_xxx______x_xx___.__xx____xx__xxxx__x___x(row))
                    {
                        /* スタイル設定されている行の上を取得 */
                        styleStart = _x_xxx___x__xx_x__x_xxxx(row).___x_x____xxxx_x___xx_;
                        break;
                    }
                }
                // Scanning up from the bottom gives the last row of the block holding the lowest
                // passing row.
                for (int row = endRow; row >= startRow; row--)
                {
                    if (__xx__x_xxx______x_xx___.__xx____xx__xxxx__x___x(row))
                    {
                        /* スタイル設定されている行の下を取得 */
                        styleEnd = _x_xxx___x__xx_x__x_xxxx(row).__x_xx__xx__x_x_x_x__xx;
                        break;
                    }
                }
                foreach (int row in selectedRows)
                {
                    // The widest block among the selected rows sets the target width.
                    maxWidth = Math.Max(_x_xxx___x__xx_x__x_xxxx(row).__xx____x_x__xx___xx_x, maxWidth);
                }

                // Opens one edit that covers the padding, mark and deletion steps.
                __xx__x_xxx______x_xx___._x__x__xxx_xx_xxx___x_xx(______x_xx____xxx_x__x_x, __xx_xxx_x__x__xxx__x_("般經ﾏｶｽｲï¾π％％", "\u0001\u008E,Ç,Ëß4Ôh,\u0087ùÀ"), false);

                for (int row = styleStart; row <= styleEnd; row++)
                {
                    /* 空白セルの列の列幅設定 */
                    string line = __xx__x_xxx______x_xx___._xxx_xxxxxxxxxx_xxxxxx_x(row);
                    // The width is the number of pieces the line splits into, minus one.
                    int width = CellText.__x_____x__xxxxx__xx__x_(line, false).Length - 1;
                    if (maxWidth > width)
                    {
                        int missing = maxWidth - width;
                        // Short lines are padded at their end: a target of 5 with a width of 3
                        // appends "||".
                        __x__xx____xx_x_x__xx__x(new string('|', missing), new CellPosition(row, line.Length), new CellPosition(row, line.Length), out _, false);
                    }
                }

                foreach (int row in selectedRows)
                {
                    /* 空白セルの罫線 */
                    string line = __xx__x_xxx______x_xx___._xxx_xxxxxxxxxx_xxxxxx_x(row);
                    _x_xx___x_xxxxx__x_x_x_ align = CellText.___x____xx_xx_x__x_(line, out string mark);
                    // The topmost selected row keeps its text; every other selected row with an
                    // alignment other than Default or None is rewritten.
                    if (row != selectedRows.Min())
                    {
                        if (align != _x_xx___x_xxxxx__x_x_x_.Default && align != _x_xx___x_xxxxx__x_x_x_.None)
                        {
                            // The whole line, from column 0 to its end, is replaced by its mark.
                            __x__xx____xx_x_x__xx__x(mark, new CellPosition(row, 0), new CellPosition(row, line.Length), out _, false);
                        }
                    }
                }

                // `emptyRows` is in ascending order from the scan, and each deletion shifts the
                // rows below it up by one.
                int removed = 0;
                foreach (int emptyRow in emptyRows)
                {
                    // The shift is offset by the deletions so far: empty rows 5 and 7 delete row
                    // 5, then row 6.
                    int row = emptyRow - removed;
                    // Deleting from the start of the row to the start of the next removes the
                    // whole line, its line break included.
                    __x__xx____xx_x_x__xx__x("", new CellPosition(row, 0), new CellPosition(row + 1, 0), out _, false);
                    removed++;
                }
                // Closes the edit opened before the padding step.
                __xx__x_xxx______x_xx___.__xxx__xxxxxxx__xxx_xxxx(______x_xx____xxx_x__x_x, __xx_xxx_x__x__xxx__x_("Jkg{F~PZS#>\u001D51\u000C\u001C\u0012\u001Dñåüô", ""));
            }
        }

        /// <summary>
        /// 行の増減による行設定
        /// </summary>
        public void ___xxx__x____x_xxxxxx_(CellPosition position, bool keepAnchor, bool refresh)
        {
            ____xxxx__xxxx____xxx__();

            // The caret is derived from `position` through `_xx___xxx_x_____x_xx__x_` before any
            // field is set.
            CellPosition caret = _xx___xxx_x_____x_xx__x_.__xx_xx__x_xxx_x__x__(position, _x_x__xx__xxxxx_____x__x.___xxxxx_x_x_x_x_xxxx_x_, __xxxx__xxx_x_x___xxx_, false, false, false);
            if (!keepAnchor)
            {
                // The anchor moves to the caret only when `keepAnchor` is false; otherwise the
                // selection keeps its old anchor.
                _x_x______x____x_xx___x_._x_xxx_x______x_x____x_ = caret;
            }
            // Both of these fields are always set to the caret, whatever `keepAnchor` is.
            _x_x______x____x_xx___x_._x____x_xxxx_xx_xx____x_ = _x_x______x____x_xx___x_._x_x__xxx_x__x____x___x = caret;


            if (refresh)
            {
                _xx____x______xx_xx__x_x();
            }

            // Runs whether or not `refresh` was set.
            _xxx_x_x_xx__xxx_x___x(false, true);
        }
    }
}
