/*
 * Edits blocks of rows in a text buffer through sheet objects and answers position tests on the
 * text of a row. The per-cell entry point finds the block at or just above a row. An alignment
 * change rewrites the prefix of the block's first row as text; any other action collects one cell
 * or every selected cell and runs a dispatcher on each inside one sheet operation. Other members
 * append strings to two rows, find selected rows separated only by blank rows and merge them, set
 * the stored selection positions, and test the characters on either side of a column against one
 * of four directions. Text edits sit between an opening call and a matching closing call on the
 * same buffer object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using SheetPos = Ixlerio._xx_xxxxxxxx__xxxx___xx.__x_____xx____x_x____x_;
using IxlerioSheetCell = Ixlerio._xx_xxxxxxxx__xxxx___xx.__x___x____xxx__x____xx;
using IxlerioSheet = Ixlerio._xx_xxxxxxxx__xxxx___xx._xx__x____xx_xx_xx__xx_;
using TextChars = WelreLio.__x__xx____x_xx__xxx__xx.___x_x_x_x_____x_xxx___;
using static Ixlerio._xx_xxxxxxxx__xxxx___xx.___xx_x_xxx_x_x__xxx_x_;
using static Ixlerio._xx_xxxxxxxx__xxxx___xx.__x_xx______x_xxx___x__x;

namespace Ixlerio._xxxx______x_xxxx_x_xxx
{
    public partial class __x__xx__xx_x__xx___x___
    {
        /// <summary>
        /// Forwards the text and key unchanged to the string-table decoder.
        /// </summary>
        private static string _xx____xxxxxx__x___xx(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>Applies an update action to the cell at the given position, or to every selected cell
        /// when setting values, repeats, widths or heights.</summary>
        internal void _x__x_x________x_____x(SheetPos pos, _xx_x___xx_x____x______x action, object argument = null)
        {
            // Looks up the block containing the position's row; when none does, the row directly
            // above is tried, so a position one row past a block's end still resolves to that
            // block.
            _x__xxxx_xx_xxxxxxx_xxx line = ___x__x_xxx__xxx___xxxxx.______xxxxx_xx___xxx_x__(pos.___x__x_x_xx____x_x_x_x_);
            if (line == null)
            {
                line = ___x__x_xxx__xxx___xxxxx.______xxxxx_xx___xxx_x__(pos.___x__x_x_xx____x_x_x_x_ - 1);
                if (line == null)
                {
                    // Neither row belongs to a block, so nothing can be changed; the message ends
                    // with the position's text form.
                    throw new InvalidOperationException(string.Concat(_xx____xxxxxx__x___xx("ÂüºÕÉÍÚØä\u00AD½¬\u008E\u0083Î\u0094\u0088$", ""),
                        $"{pos}"));
                }
            }
            // An alignment change edits the row text itself, not the sheet, and this branch
            // returns before any cell is gathered.
            if (action == _xx_x___xx_x____x______x._xx_xx__xxx_xxxx__x_x_x_)
            {
                _x_xx_xxx_x___xx____xxx_ newAlign = (_x_xx_xxx_x___xx____xxx_)argument;
                string lineText;
                // Parses the alignment from the text of the block's first row; the text left after
                // the prefix goes to lineText.
                _x_xx_xxx_x___xx____xxx_ oldAlign = Ixlerio._xx_xxxxxxxx__xxxx___xx.____xxxx_x_x___x__x__._xxx_xxxx____xx_xx_x___x(__x_xx____xxx_xx__xx___x._xx__xx________x______(line.___xxxx__x____xxx_xx_xx_), out lineText);
                string oldPrefix = Ixlerio._xx_xxxxxxxx__xxxx___xx.____xxxx_x_x___x__x__.__x_____xx___x__x__xx__(oldAlign);
                string newPrefix = Ixlerio._xx_xxxxxxxx__xxxx___xx.____xxxx_x_x___x__x__.__x_____xx___x__x__xx__(newAlign);
                // When both alignments map to the same prefix string, nothing is edited and
                // neither the opening nor the closing call runs.
                if (!string.Equals(oldPrefix, newPrefix))
                {
                    // The removal and insertion below run between this opening call and the
                    // matching closing call after them.
                    __x_xx____xxx_xx__xx___x.__x____xxxx_xxx_x_x_xx(_xxxxxxxxx__xx_x__xx__x, _xx____xxxxxx__x___xx("}G#.!/\u0007=\u0011\u0015\u0012àÏü÷ÌÉÁÒ", ""), false);
                    SheetPos lineStart = new SheetPos(line.___xxxx__x____xxx_xx_xx_, 0);
                    bool moveLeft;
                    // Only a non-default old alignment has a prefix to remove, and that many
                    // characters are taken from column 0.
                    if (oldAlign != default(_x_xx_xxx_x___xx____xxx_) && oldAlign != _x_xx_xxx_x___xx____xxx_.Default)
                    {
                        __x_xx____xxx_xx__xx___x.__x__x_xx_x_xx_x__xxxx_x(lineStart, oldPrefix.Length, _xxxxxxxxx__xx_x__xx__x, out moveLeft);
                    }
                    // Left and Default get no prefix, so for them only the removal above takes
                    // effect; any other alignment has its prefix inserted at column 0, ahead of
                    // the text.
                    if (newAlign != _x_xx_xxx_x___xx____xxx_.Left && newAlign != _x_xx_xxx_x___xx____xxx_.Default)
                    {
                        bool moveUp;
                        __x_xx____xxx_xx__xx___x._xx_x__x_xxx_xxx_x_xxx(lineStart, newPrefix, _xxxxxxxxx__xx_x__xx__x, out moveLeft, out moveUp, false);
                    }
                    __x_xx____xxx_xx__xx___x.___xx___x___xxx_xx____x_(_xxxxxxxxx__xx_x__xx__x, _xx____xxxxxx__x___xx("\u001E?\u0013\u000F\n\"\u001Cæç÷êéÉýÐÐ¦©¥±°\u0088", ""));
                }
                return;
            }

            // Only the value, repeat, width and height actions can span a selection; every other
            // action works on the single cell under pos.
            List<IxlerioSheetCell> cells = new List<IxlerioSheetCell>();
            if (action == _xx_x___xx_x____x______x._xxxxx_xx_xxxxxx____xx_ || action == _xx_x___xx_x____x______x._xx_x___x___x__x_ ||
                action == _xx_x___xx_x____x______x._x_x_xx__x___xxx_xx__x || action == _xx_x___xx_x____x______x._x_xx__xxx___xxx__x____x)
            {
                int fromX, fromY, toX, toY;
                _xx__x______xxxxxxxx__.____xxx_____x__x____xx_x(_xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx, _xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__, out fromX, out fromY, out toX, out toY);
                // A fromX of -1 from the bounds call means no rectangle is selected, so only the
                // cell under pos is used.
                if (fromX == -1)
                {
                    cells.Add(_x__xx_x______xxx_xxxx_(pos, line));
                }
                else
                {
                    for (int y = fromY; y <= toY; y++)
                    {
                        for (int x = fromX; x <= toX; x++)
                        {
                            // Each cell takes x - 1 as its first coordinate, the same one-step
                            // decrement the single-cell helper applies, and is tied to the
                            // selection start's row, not to the block found above. For fromX 2,
                            // toX 3, fromY 1 and toY 2 this yields (1,1), (2,1), (1,2), (2,2) in
                            // that order.
                            cells.Add(new IxlerioSheetCell(x - 1, y, _xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_));
                        }
                    }
                }
            }
            else
            {
                cells.Add(_x__xx_x______xxx_xxxx_(pos, line));
            }

            // All per-cell changes run inside one operation on the block that starts at line's
            // first row, and the lambda makes every change through the sheet object it receives.
            IxlerioSheet.____xx_xxxx_x_x__xxx__x_(_xx__x______xxxxxxxx__, ___x__x_xxx__xxx___xxxxx, line.___xxxx__x____xxx_xx_xx_, (IxlerioSheet sheet) =>
            {
                // Repeat visits cells by first coordinate descending and height by second
                // coordinate descending, so the highest index comes first; the other actions keep
                // the row-major order built above.
                if (action == _xx_x___xx_x____x______x._xxxxx_xx_xxxxxx____xx_)
                {
                    cells = cells.OrderByDescending(cell => cell._____x_xx_x_xx_x________).ToList();
                }
                if (action == _xx_x___xx_x____x______x._x_x_xx__x___xxx_xx__x)
                {
                    cells = cells.OrderByDescending(cell => cell._xx____xx____x_x_xx____x).ToList();
                }
                foreach (IxlerioSheetCell cell in cells)
                {
                    _xx__x__xxxx_x__xxxx_xx(action, sheet, cell._____x_xx_x_xx_x________, cell._xx____xx____x_x_xx____x, argument);
                }
            });
        }

        private void _xx__x__xxxx_x__xxxx_xx(_xx_x___xx_x____x______x action, IxlerioSheet sheet,
            int row, int col, object argument)
        {
            // Dispatches one action to the sheet. An action with no case here does nothing, and
            // the action in the last case throws.
            switch (action)
            {
                case _xx_x___xx_x____x______x._xxxxxx_x__xx____x_xxx_:
                    sheet._xx___xxxxx_xx_x___x__(row, false); // insert row above
                    break;
                // The below and after variants pass the next index with true; the above and before
                // variants pass the same index with false.
                case _xx_x___xx_x____x______x.__xx__x_xxx_xxx____xxx_x:
                    sheet._xx___xxxxx_xx_x___x__(row + 1, true); // insert row below
                    break;
                case _xx_x___xx_x____x______x._x_xx_xx_xx___x___xx_xx_:
                    sheet._xxx___xx_xxxx_x_x__xx_(row); // insert row default
                    break;
                case _xx_x___xx_x____x______x._xxx_____xxx_____xxx___x:
                    sheet._xxx__xx__xxxxxxxx_xx__x(col, false); // insert col before
                    break;
                case _xx_x___xx_x____x______x._xx____xx_xxxxx___xx___:
                    sheet._xxx__xx__xxxxxxxx_xx__x(col + 1, true); // insert col after
                    break;
                case _xx_x___xx_x____x______x._____x__x_x_xxxx____x__:
                    sheet._x_xx_xxxxxxx__x__xx(col); // insert col default
                    break;

                // Cursor moves pass a signed step along the row or the column: -1 for up or left,
                // 1 for down or right.
                case _xx_x___xx_x____x______x._x_xx__x___xx_x_xx_____:
                    sheet.___x_xxx_x_____x__xxx_x(row, -1); // cursor move up
                    break;
                case _xx_x___xx_x____x______x.___x__xx__x_x_xx_x:
                    sheet.___x_xxx_x_____x__xxx_x(row, 1); // cursor move down
                    break;
                case _xx_x___xx_x____x______x._x__xx_xx___xx___xxxx_:
                    sheet.__xxx_xxxx__xxx_xx_x_x_x(col, -1); // cursor move left
                    break;
                case _xx_x___xx_x____x______x.__xx_xx__xxx____xx_xx__:
                    sheet.__xxx_xxxx__xxx_xx_x_x_x(col, 1); // cursor move right
                    break;

                case _xx_x___xx_x____x______x._xx_x___x___x__x_:
                    sheet._xxx_x_x__x___xx_x____x(row, col); // set val
                    break;

                case _xx_x___xx_x____x______x._xxxxx_xx_xxxxxx____xx_:
                    sheet.___x____________x_x_____(row, col); // set repeat
                    break;

                case _xx_x___xx_x____x______x._x_xx__xxx___xxx__x____x:
                    sheet.__x_x__x_xx_x__x_xx__(row, col); // set width
                    break;
                case _xx_x___xx_x____x______x._x_x_xx__x___xxx_xx__x:
                    sheet._xx_xxxxx_x___xxx__x_x_x(row, col); // set height
                    break;
                case _xx_x___xx_x____x______x._xx_xxxxx___x_xxxxxx____:
                    sheet.___x_______x_____xxxx_x(row, (_x_xx_xxx_x___xx____xxx_)argument); // set align
                    break;
                case _xx_x___xx_x____x______x.__xx__xxxx_x__x_xxx_x_xx:
                    sheet._x_x_xxxx___xxx_xxx_xx_x(col, (_x_xx_xxx_x___xx____xxx_)argument); // set vAlign
                    break;

                case _xx_x___xx_x____x______x._xxxxxxxx___x_x__x_x:
                    // Reaching the dispatcher with this action is an error; the message ends with
                    // the action's name.
                    throw new Exception(string.Concat(_xx____xxxxxx__x___xx("Ç÷ÁÅÂÐ\u009C·¥ñ½§\u0083\u008E\u0081\u008Ff*ey}JH\u0014^& $w=\n\u0001\u001E\u001Bïì¯»½ðÊÐÕ¥\u0082ª¼¨\u00A0\u0085\u009C\u0095aij/<", "Ë¦$û&\u0002ûq¤\u000E²"), $"{action}"));
            }
        }

        /// <summary>
        /// Builds the single cell for pos within block of. A row result of -1 becomes 1 before the
        /// decrement and so ends as 0; any other row r ends as r - 1. A column result of -1 falls
        /// back to the block's last-row value minus its first-row value plus one, for example 3 for
        /// a block from row 10 to row 12.
        /// </summary>
        private IxlerioSheetCell _x__xx_x______xxx_xxxx_(SheetPos pos, _x__xxxx_xx_xxxxxxx_xxx of)
        {
            int row = of._x__x_xxx_xxx_x__xx__x__(pos);
            if (row == -1)
            {
                row = 1;
            }
            row--;
            int toCol = of._x__x___xx___x_xx__xx_xx(pos);
            if (toCol == -1)
            {
                toCol = of._____x___x_____xxxx_x_xx - of.___xxxx__x____xxx_xx_xx_ + 1;
            }
            return new IxlerioSheetCell(row, toCol, of.___xxxx__x____xxx_xx_xx_);
        }

        /// <summary>
        /// Appends one decoded string after the last character of pos's row and another after the
        /// last character of the next row, between a single opening call and its closing call.
        /// </summary>
        public void ___xx_x_xx_x__x_x__xxxx_(SheetPos pos)
        {
            __x_xx____xxx_xx__xx___x.__x____xxxx_xxx_x_x_xx(_xxxxxxxxx__xx_x__xx__x, _xx____xxxxxx__x___xx("qY\\^J\u0011-16\u0004", ""), false);
            string origText = __x_xx____xxx_xx__xx___x._xx__xx________x______(pos.___x__x_x_xx____x_x_x_x_);
            bool moveLeft, moveUp;
            __x_xx____xxx_xx__xx___x._xx_x__x_xxx_xxx_x_xxx(new SheetPos(pos.___x__x_x_xx____x_x_x_x_, origText.Length), _xx____xxxxxx__x___xx("\u0082", "¦©ÞYÃò"), _xxxxxxxxx__xx_x__xx__x, out moveLeft, out moveUp, false);
            string termText = __x_xx____xxx_xx__xx___x._xx__xx________x______(pos.___x__x_x_xx____x_x_x_x_ + 1);
            __x_xx____xxx_xx__xx___x._xx_x__x_xxx_xxx_x_xxx(new SheetPos(pos.___x__x_x_xx____x_x_x_x_ + 1, termText.Length), _xx____xxxxxx__x___xx("í", "â íöw[\u0004{þíþ"), _xxxxxxxxx__xx_x__xx__x, out moveUp, out moveLeft, false);
            __x_xx____xxx_xx__xx___x.___xx___x___xxx_xx____x_(_xxxxxxxxx__xx_x__xx__x, _xx____xxxxxx__x___xx("ÊÐËÇÁè¢¨½½", "oò\u007F·Í\u0002["));
        }

        /// <summary>
        /// Reports whether the rows found for the buffer's stored start and end positions are
        /// separated only by blank rows. The result is false unless the buffer flag is set and more
        /// than two rows are found.
        /// </summary>
        public bool ____xx_x_x_x___x_x____x_(out List<int> rowsToAffect, out List<int> rowsAdded)
        {
            rowsAdded = new List<int>();
            rowsToAffect = new List<int>();
            bool found = false;
            if (_xxxxxxxxx__xx_x__xx__x._x____xx__x_xx__x_x_xxx)
            {
                __x_xx____xxx_xx__xx___x._x_____x___xxxxxx_x___xx(_xxxxxxxxx__xx_x__xx__x.__x_xxxxx_xxxxx___xx_xx, _xxxxxxxxx__xx_x__xx__x._x_x_x______xx____xxxx__, out rowsToAffect);
                if (rowsToAffect.Count > 2)
                {
                    // Every row strictly between the lowest and the highest found row that is not
                    // itself found is a gap; the highest row is in the list, so stopping before it
                    // loses nothing.
                    for (int row = rowsToAffect.Min(); row < rowsToAffect.Max(); row++)
                    {
                        string text = __x_xx____xxx_xx__xx___x._xx__xx________x______(row);
                        if (!rowsToAffect.Contains(row))
                        {
                            // A gap that is empty or only whitespace goes into rowsAdded. The
                            // first gap holding text sets false and ends the scan, and rowsAdded
                            // keeps the gaps gathered before it. With rows {2, 5, 6} and rows 3
                            // and 4 blank the result is true and rowsAdded is {3, 4}; with no gaps
                            // it is false.
                            if (text == string.Empty || string.IsNullOrWhiteSpace(text))
                            {
                                rowsAdded.Add(row);
                                found = true;
                            }
                            else
                            {
                                found = false;
                                break;
                            }
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Runs only when the gap check succeeds. It pads rows to a common column count, strips the
        /// alignment prefix from all affected rows but the first, then deletes the blank gap rows.
        /// </summary>
        public void _x__x_xx__xxx___xx_xx__x()
        {
            List<int> rowsToAffect, rowsAdded;
            if (____xx_x_x_x___x_x____x_(out rowsToAffect, out rowsAdded))
            {
                int maxColumns = 0;
                int firstLine = _xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_;
                int lastLine = _xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_;
                int fromLine = -1;
                int toLine = -1;
                int removed;
                for (int l = firstLine; l <= lastLine; l++)
                {
                    // fromLine is the first row of the block holding the first qualifying row
                    // scanned down from the selection start; the next loop scans up from the
                    // selection end and takes that block's last row as toLine.
                    if (__x_xx____xxx_xx__xx___x.__x_x__xxxx__x_x_x_xxxxx(l))
                    {
                        fromLine = ___________x_xxxxx_x____(l).___xxxx__x____xxx_xx_xx_;
                        break;
                    }
                }
                for (int l = lastLine; l >= firstLine; l--)
                {
                    if (__x_xx____xxx_xx__xx___x.__x_x__xxxx__x_x_x_xxxxx(l))
                    {
                        toLine = ___________x_xxxxx_x____(l)._____x___x_____xxxx_x_xx;
                        break;
                    }
                }
                foreach (int row in rowsToAffect)
                {
                    // maxColumns is the largest block value among the blocks of the affected rows.
                    maxColumns = Math.Max(___________x_xxxxx_x____(row).___x__xxx_______x_xx__xx, maxColumns);
                }
                __x_xx____xxx_xx__xx___x.__x____xxxx_xxx_x_x_xx(_xxxxxxxxx__xx_x__xx__x, _xx____xxxxxx__x___xx("\u0095º\u0094\u008A\u0091¯bh}}loCg^.,3#7\n\u0002", "´@F\u009D"), false);

                bool changed;
                for (int row = fromLine; row <= toLine; row++)
                {
                    string text = __x_xx____xxx_xx__xx___x._xx__xx________x______(row);
                    // The column count is one less than the number of pieces the row splits into.
                    // When it is below maxColumns, the difference in '|' characters is appended at
                    // the end of the row: for maxColumns 4 and a row splitting into 3 pieces,
                    // columns is 2 and '||' is added.
                    int columns = Ixlerio._xx_xxxxxxxx__xxxx___xx.____xxxx_x_x___x__x__._xx___xx____x___xx_xx__(text, false).Length - 1;
                    if (maxColumns > columns)
                    {
                        int missing = maxColumns - columns;
                        ___x_xxxxxx_____xx___x_(new string('|', missing), new SheetPos(row, text.Length), new SheetPos(row, text.Length), out changed, false);
                    }
                }
                foreach (int row in rowsToAffect)
                {
                    string text = __x_xx____xxx_xx__xx___x._xx__xx________x______(row);
                    string content;
                    _x_xx_xxx_x___xx____xxx_ align = Ixlerio._xx_xxxxxxxx__xxxx___xx.____xxxx_x_x___x__x__._xxx_xxxx____xx_xx_x___x(text, out content);
                    // The lowest affected row keeps its alignment prefix; each other affected row
                    // has its whole text replaced by the content returned from the alignment
                    // parse.
                    if (row != rowsToAffect.Min())
                    {
                        if (align != _x_xx_xxx_x___xx____xxx_.Default || align != default(_x_xx_xxx_x___xx____xxx_))
                        {
                            ___x_xxxxxx_____xx___x_(content, new SheetPos(row, 0), new SheetPos(row, text.Length), out changed, false);
                        }
                    }
                }
                // Deletions come last because they shift the row numbers that the padding and
                // stripping loops rely on.
                removed = 0;
                foreach (int row in rowsAdded)
                {
                    // rowsAdded is ascending, and replacing the range from column 0 to the start
                    // of the next row removes a whole row and moves later rows up by one.
                    // Subtracting the count already removed keeps the target right: for {3, 4},
                    // row 3 goes first, the former row 4 is then row 3, and 4 - 1 gives 3.
                    int at = row - removed;
                    ___x_xxxxxx_____xx___x_("", new SheetPos(at, 0), new SheetPos(at + 1, 0), out changed, false);
                    removed++;
                }
                __x_xx____xxx_xx__xx___x.___xx___x___xxx_xx____x_(_xxxxxxxxx__xx_x__xx__x, _xx____xxxxxx__x___xx("\u001E?\u0013\u000F\n\"\u001Cæç÷êéÉýÐÐ¦©¥±°\u0088", ""));
            }
        }

        public void __xx_x_xx_x_x___x__x___x(SheetPos target, bool keepAnchor, bool scrollIntoView)
        {
            _x_x__x_x___x___xx___xx();
            // The target is resolved through the selection object rather than stored as given, so
            // the stored value can differ from target.
            SheetPos pos = _xx__x______xxxxxxxx__._x_xxx__xxx_x_x___x_x__x(target, __x_xxx___xx_xxx______x_.____xxxx_______xxx_xxxx_, ___x__x_xxxxxx_x_x__xx_x, false, false, false);
            if (!keepAnchor)
            {
                // This position is skipped when keepAnchor is true and keeps its earlier value;
                // the two positions set below always take the resolved value.
                _x__x____x__x__xxx_x___.__x______xx_xx_x___xxxx = pos;
            }
            _x__x____x__x__xxx_x___.___xxxx____xx___x_xx__ = _x__x____x__x__xxx_x___._xx__x___xxxx_xxxx__xx = pos;
            if (scrollIntoView)
            {
                _xxxxx__x_xxxxxxx___x__();
            }
            // Called in every case, after the optional scroll.
            __x__xxx_xx___xxx_xxx___(false, true);
        }

        public void ___x_x__xxxx_xxxxx_x__xx()
        {
            var selection = _x__x____x__x__xxx_x___;
            SheetPos pos;
            // All three positions take the value converted from the buffer's stored position, and
            // the chained assignment also sets pos for the line that follows.
            _x__x____x__x__xxx_x___._xx__x___xxxx_xxxx__xx = pos = _x__x____x__x__xxx_x___.__x______xx_xx_x___xxxx = __x_xx____xxx_xx__xx___x.___x_xxxx_x_x__x_xxx_x(__x_xx____xxx_xx__xx___x._____x__xx__xxx_x_xxx);
            selection.___xxxx____xx___x_xx__ = pos;
        }

        /// <summary>
        /// Tests whether column pos is a boundary for the given direction, judged by the characters
        /// before and after it in its row. The first two directions use one character test and the
        /// last two use another. The first and third directions need the test to hold before the
        /// column and fail after it, and the second and fourth need the reverse; any other
        /// direction gives false.
        /// </summary>
        public bool _____xx_xx_x____x___xx__(SheetPos pos, ___x_xxxx____xxx_xxx__x direction)
        {
            char before, after;
            TextChars.__xx__x__xx_xx__xxxxx__(__x_xx____xxx_xx__xx___x._xx__xx________x______(pos.___x__x_x_xx____x_x_x_x_), pos.________xxx_x__x___xx__x, out before, out after);
            if (direction == ___x_xxxx____xxx_xxx__x._xx__x____x__x_x__xxx_x)
            {
                return TextChars._xx_xx_______x___x_x__x(before) && !TextChars._xx_xx_______x___x_x__x(after);
            }
            if (direction == ___x_xxxx____xxx_xxx__x._xx_x_xx_xxxxxxxxxx_xxx)
            {
                return !TextChars._xx_xx_______x___x_x__x(before) && TextChars._xx_xx_______x___x_x__x(after);
            }
            if (direction == ___x_xxxx____xxx_xxx__x._x___x____x_xx_x_x_xx)
            {
                return TextChars._x_xxx___x_x_x__x_x_____(before) && !TextChars._x_xxx___x_x_x__x_x_____(after);
            }
            return direction == ___x_xxxx____xxx_xxx__x._x_xx_xxxx_x___xxxxx__xx && !TextChars._x_xxx___x_x_x__x_x_____(before) && TextChars._x_xxx___x_x_x__x_x_____(after);
        }

        /// <summary>
        /// A looser boundary test in which a strict boundary already counts as one.
        /// </summary>
        public bool _xxxx______x_x_xxx_xxx(SheetPos pos, ___x_xxxx____xxx_xxx__x direction)
        {
            if (_____xx_xx_x____x___xx__(pos, direction))
            {
                return true;
            }
            char before, after;
            TextChars.__xx__x__xx_xx__xxxxx__(__x_xx____xxx_xx__xx___x._xx__xx________x______(pos.___x__x_x_xx____x_x_x_x_), pos.________xxx_x__x___xx__x, out before, out after);
            // For the third and fourth directions the column also counts when neither neighbour
            // passes another character test. For the first two it counts when the first test holds
            // before the column and fails after it.
            if (direction == ___x_xxxx____xxx_xxx__x._x___x____x_xx_x_x_xx || direction == ___x_xxxx____xxx_xxx__x._x_xx_xxxx_x___xxxxx__xx)
            {
                return !TextChars.____x___xxx__xx(before) && !TextChars.____x___xxx__xx(after);
            }
            return (direction == ___x_xxxx____xxx_xxx__x._xx__x____x__x_x__xxx_x || direction == ___x_xxxx____xxx_xxx__x._xx_x_xx_xxxxxxxxxx_xxx)
                && TextChars._xx_xx_______x___x_x__x(before) && !TextChars._xx_xx_______x___x_x__x(after);
        }
    }
}
