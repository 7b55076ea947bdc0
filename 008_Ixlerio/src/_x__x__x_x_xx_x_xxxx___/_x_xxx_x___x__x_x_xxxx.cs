/*
 * Loads a run of document paragraphs as a grid of text cells, lets callers edit that grid in
 * memory, and writes it back as one block. The constructor splits each paragraph into cells and
 * stores them in a sparse dictionary keyed by column, row and the table's first paragraph. The
 * column and row counts come from the largest stored keys. Insert, delete, move, swap and
 * alignment edits all go through the cell getter and setter. Per-column formats are kept in
 * tableFormat at index column + 1. The static entry point wraps construction in editing mode, a
 * caller callback and a single flush between two document calls; the flush rebuilds the text,
 * replaces the span from startRange to endRange and selects the span between the prefix and suffix
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixlerio._xxxx_x___xxx_x__x_xx_xx;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___
{
    /// <summary>
    /// An instance built with keepFormat false can still be read and edited in memory, but its
    /// flush throws because isEditing starts false.
    /// </summary>
    class _x_xxx_x___x__x_x_xxxx
    {
        /// <summary>
        /// Only the character at index 1 is used in this class; BuildText puts it at the start of
        /// every row line.
        /// </summary>
        const string LineMarks = @"ԑ¦\";
        /// <summary>
        /// The source range of paragraphs; its first paragraph number is row 0 and is part of every
        /// cell key.
        /// </summary>
        readonly _xx_x__x__xx_x_x____xx__ tableContent;
        readonly IIxlerioOrganizer organizer;
        //以下GenerateGrid时重新计算,存储表格范围信息
        int columnCount;//表格列数
        int rowCount;//表格行数
        /// <summary>
        /// Both ranges are fixed in the constructor. The start is offset 0 of the first paragraph
        /// and the end is the full text length of the last paragraph, so the flush replaces the
        /// whole table text.
        /// </summary>
        readonly __x_xx_x_xx___x__x____xx startRange;//表格开头的范围
        readonly __x_xx_x_xx___x__x____xx endRange;//表格末尾的范围
        /// <summary>
        /// Parsed from the first paragraph's text; BuildText writes its mark back before the first
        /// row unless it is Default.
        /// </summary>
        readonly _x____xx__x__xx_xxx_xxx headerAlignment;//表头的对齐样式
        readonly __xx___xx_x_xxx_xx______ tableFormat;//表格对象
        /// <summary>
        /// Copied from keepFormat and cleared by the flush, which throws when it is false, so each
        /// instance writes to the document at most once.
        /// </summary>
        bool isEditing;//是否已经开始编辑

        /// <summary>
        /// Document and Marks are read from the organizer on every access rather than stored.
        /// </summary>
        _x_x__x____xxxx_x_xx___ Document
            => organizer.____xx___xx_x_xxx___xx__;
        _xxx___xxxx__xx_xx_____ Marks//左引号和右引号
            => organizer._x_x__x___xx___xxx___xx_;
        /// <summary>
        /// Both counts are one past the largest index among the stored keys, not the number of
        /// stored cells.
        /// </summary>
        public int _x_x____xxx_x__x_xx_x_ => columnCount;
        public int _______x__xx_xxx_x_xxx => rowCount;
        /// <summary>
        /// Set to the result of the prefix-flag scan at the end of construction; after that only
        /// internal code can change it.
        /// </summary>
        public bool ___xx_x_xxxxxx__x____x__ { get; internal set; }//此表中是否存在应被转义的内容
        /// <summary>
        /// Scans every stored cell value each time it is read, so its cost grows with the number of
        /// cells.
        /// </summary>
        public bool ______x__x__xx_x___xxx__//此表中是否存在前缀对齐标志
        {
            get
            {
                foreach (string value in cells.Values)
                {
                    if (value.Contains(_x_x__x____xxxx_x_xx___.__x__xx__x_xxx___xx____))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 从表格内容生成表格对象。
        /// </summary>
        /// <param name="paragraphId">要获得表格对象的段落ID。</param>
        /// <param name="organizer">组织器实例。</param>
        /// <param name="callback">回调委托。提供一个表格信息生成器，用于创建表格信息。</param>
        internal static void ____x__xx___xx___xxx_xx_(IIxlerioOrganizer organizer, _x___xxx__x_xxx______x_ source, int paragraphId, Action<_x_xxx_x___x__x_x_xxxx> callback)
        {
            // Fetches the table content for the paragraph from source and passes it to the
            // overload below.
            ____x__xx___xx___xxx_xx_(organizer, source._x_x__x_xx_xxxxx_x_xxx_(paragraphId), paragraphId, callback);
        }
        /// <summary>
        /// 从表格内容生成表格对象。
        /// </summary>
        /// <param name="paragraphId">段落ID。</param>
        /// <param name="organizer">组织器实例。</param>
        /// <param name="content">格子内容</param>
        internal static void ____x__xx___xx___xxx_xx_(IIxlerioOrganizer organizer, _xx_x__x__xx_x_x____xx__ content, int paragraphId, Action<_x_xxx_x___x__x_x_xxxx> callback)
        {
            // This document call and the empty-string call after the flush surround the callback's
            // edits. If the callback throws, the exception propagates and neither the flush nor
            // the closing call runs.
            organizer.____xx___xx_x_xxx___xx__.__xxxx___x_x_____x____(organizer._x_x__x___xx___xxx___xx_, DecodeText("¤\u009Eql~jrgN@R-'", "Ê%\u00A0d\u009C\\\u009EÜ"), false);
            // keepFormat is true, so isEditing is set and the flush below is allowed.
            _x_xxx_x___x__x_x_xxxx table = new _x_xxx_x___x__x_x_xxxx(paragraphId, organizer, content, true);
            callback(table);
            // Writes the callback's edits to the document; a second call on the same table would
            // throw.
            table._xx___x__x___xx__x_xxxx_();
            organizer.____xx___xx_x_xxx___xx__._xxx_x____x___xx___x__x_(organizer._x_x__x___xx___xxx___xx_, "");
        }
        /// <summary>
        /// A sparse grid: an absent key means a null cell. Setting a cell to null removes its key,
        /// so the counts can shrink on refresh.
        /// </summary>
        Dictionary<_xx_xxx_x__x_xx_x_xx_x, string> cells = new Dictionary<_xx_xxx_x__x_xx_x_xx_x, string>();
        /// <summary>
        /// 从表格内容生成表格对象。
        /// </summary>
        /// <param name="paragraphId">要获得表格对象的段落ID。</param>
        /// <param name="organizer">组织器实例。</param>
        /// <param name="content">表格内容。</param>
        /// <param name="keepFormat">指定是否将合并格式、对齐格式保存在内存里面。在编辑模式调用时，一定要设置为true。其余情况建议设置为false</param>
        /// <exception cref="InvalidOperationException">ID不允许。</exception>
        internal _x_xxx_x___x__x_x_xxxx(int paragraphId, IIxlerioOrganizer organizer, _xx_x__x__xx_x_x____xx__ content, bool keepFormat)
        {
            this.organizer = organizer;
            // Invalid paragraph ids are rejected before any field except organizer is assigned.
            if (!Document._x_____xxx_xx__x__x__xx(paragraphId))
            {
                throw new InvalidOperationException(DecodeText("¶¨²»»©\u0083\u0094\u0093ah|[wKI\u0013", "\u0011·ýûå¬/¬z÷P") + $"{paragraphId}" + _xx_x_x__x_xx_x_xx_x_____.___xxx__x_xx_xx_xxx___);
            }
            tableContent = content;
            tableFormat = content.____xxx___x____xx__xx_x();
            string text;
            // Only the alignment is kept; the text with the mark stripped is discarded.
            headerAlignment = _xx_x__xx_x_xxxxx__x_xx.___xx_xx__xx_x__xx_xx_x_(Document._xx_xxx__x_xx_x_x___x_(content.__x_x__xx_xx_x__x_x____), out text);
            if (keepFormat)//在编辑模式调用时，一定要设置为true
            {
                // When the two marks differ, each one that occurs in the content (lookup result
                // not -1) is passed to the document with its own constant. When they are equal, a
                // single lookup passes both constants together, so the mark is not handled twice.
                if (Marks._____xx_xxxxx__x_xxx != Marks._xxx_x______x_x__x_x__)
                {
                    if (content.___xx___xxx_xxx__xxx(Marks._xxx_x______x_x__x_x__) != -1)
                    {
                        Document._x___xxx_x__x_xx__x_x__(Marks._xxx_x______x_x__x_x__, _x_x__x____xxxx_x_xx___.__x______x_x_x__x__xx__x, organizer._x_x__x___xx___xxx___xx_, out _, out _, false);
                    }
                    if (content.___xx___xxx_xxx__xxx(Marks._____xx_xxxxx__x_xxx) != -1)
                    {
                        Document._x___xxx_x__x_xx__x_x__(Marks._____xx_xxxxx__x_xxx, _x_x__x____xxxx_x_xx___.__x__xx__x_xxx___xx____, Marks, out _, out _, false);
                    }
                }
                else
                {
                    if (content.___xx___xxx_xxx__xxx(Marks._____xx_xxxxx__x_xxx) != -1)
                    {
                        Document._x___xxx_x__x_xx__x_x__(Marks._____xx_xxxxx__x_xxx, _x_x__x____xxxx_x_xx___.__x__xx__x_xxx___xx____ + _x_x__x____xxxx_x_xx___.__x______x_x_x__x__xx__x, organizer._x_x__x___xx___xxx___xx_, out _, out _, false);
                    }
                }
            }
            startRange = new __x_xx_x_xx___x__x____xx(content.__x_x__xx_xx_x__x_x____, 0);
            // The offset is the full length of the last paragraph's text, so the range ends where
            // that paragraph ends.
            endRange = new __x_xx_x_xx___x__x____xx(content.___xxx__x_xx_xx_xxx___, Document._xx_xxx__x_xx_x_x___x_(content.___xxx__x_xx_xx_xxx___).Length);
            // Runs after tableContent is assigned, because cell keys read its first paragraph.
            GenerateGrid();
            // Read after GenerateGrid so the scan sees the loaded cells.
            ___xx_x_xxxxxx__x____x__ = ______x__x__xx_x___xxx__;
            isEditing = keepFormat;
        }
        _xx_xxx_x__x_xx_x_xx_x CellKey(int column, int row)
        {
            // Each key carries the table's first paragraph number along with the column and row.
            return new _xx_xxx_x__x_xx_x_xx_x(column, row, tableContent.__x_x__xx_xx_x__x_x____);
        }
        /// <summary>
        /// 设置表格的某对行列 <paramref name="column"/> <paramref name="row"/> 的值。
        /// </summary>
        /// <param name="column">要设置的表格的列号。</param>
        /// <param name="row">要设置的表格的行号。</param>
        /// <param name="value">要设置的表格内容。</param>
        internal void __x___x_xxxxxx__xxxxxx_(int column, int row, string value)
        {
            // Null means removal. This keeps null out of the dictionary, so a null from the getter
            // always means there is no key.
            if (value == null)
            {
                ___x_xx_x__x__x_xx__x_x_(column, row);
                return;
            }
            cells[CellKey(column, row)] = value;
        }
        /// <summary>
        /// 将表格的某对行列<paramref name="column"/> <paramref name="row"/> 的内容清空。
        /// </summary>
        /// <param name="column">要清除的表格的列号。</param>
        /// <param name="row">要清除的表格的行号。</param>
        internal void ___x_xx_x__x__x_xx__x_x_(int column, int row)
        {
            // A missing cell is ignored, so clearing the same cell twice is harmless.
            if (cells.ContainsKey(CellKey(column, row)))
            {
                cells.Remove(CellKey(column, row));
            }
        }
        /// <summary>
        /// 获取表格的某个格子的内容，如果没有，返回null
        /// </summary>
        /// <param name="column"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        internal string ___x____x____x_xx__xxx_(int column, int row)
        {
            if (cells.ContainsKey(CellKey(column, row)))
            {
                return cells[CellKey(column, row)];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 指示表格是否为空。
        /// </summary>
        internal bool _x___xx_______xx___xx_x_
        {
            get
            {
                // Only row 0 is checked. The table counts as empty when every header cell is null,
                // empty or holds nothing but an alignment mark; body rows are ignored.
                for (int column = 0; column < _x_x____xxx_x__x_xx_x_; column++)
                {
                    string text = ___x____x____x_xx__xxx_(column, 0);
                    if (!string.IsNullOrEmpty(text))
                    {
                        // Strips any alignment mark, so a header cell holding only a mark does not
                        // make the table non-empty.
                        _xx_x__xx_x_xxxxx__x_xx.___xx_xx__xx_x__xx_xx_x_(text, out text);
                        if (text.Length > 0)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// 在格子<paramref name="column"/> <paramref name="row"/>的内容前添加前缀对齐标志。
        /// </summary>
        /// <param name="column"></param>
        /// <param name="row"></param>
        internal void __xxxxx_x_xx__xx_x_xxx(int column, int row)
        {
            string text = ___x____x____x_xx__xxx_(column, row);
            // A missing cell becomes just the prefix flag, because concatenating a null string
            // adds nothing.
            __x___x_xxxxxx__xxxxxx_(column, row, _x_x__x____xxxx_x_xx___.__x__xx__x_xxx___xx____ + text);
        }
        /// <summary>
        /// 刷新表格范围
        /// </summary>
        internal void _xx__xxxxxxx___xxxxx()
        {
            // Max throws on an empty sequence, so both counts are set to zero here instead.
            if (cells.Keys.Count == 0)
            {
                columnCount = 0;
                rowCount = 0;
                return;
            }
            // Example: keys at (0,0), (2,0) and (1,4) give 3 columns and 5 rows. Gaps count,
            // because only the maxima are used.
            columnCount = cells.Keys.Max(key => key.__xxx_x_____xxx_xxx__xx) + 1;
            rowCount = cells.Keys.Max(key => key._xxx_xxx_xx___xxx_x_x___) + 1;
        }
        /// <summary>
        /// 生成表格范围等信息
        /// </summary>
        private void GenerateGrid()
        {
            // Each paragraph from first to last becomes one row, where row = paragraph - first.
            for (int paragraph = tableContent.__x_x__xx_xx_x__x_x____; paragraph <= tableContent.___xxx__x_xx_xx_xxx___; paragraph++)
            {
                int row = paragraph - tableContent.__x_x__xx_xx_x__x_x____;
                string[] parts = _xx_x__xx_x_xxxxx__x_xx._x_x_xx_______x___x___x_(Document._xx_xxx__x_xx_x_x___x_(paragraph), false);
                // The first and last parts lie outside the outer separators and are skipped, so
                // parts 1 to n-2 become columns 0 to n-3. Example: 5 parts give columns 0 to 2. A
                // paragraph that splits into fewer than three parts stores nothing for its row.
                for (int index = 1; index < parts.Length - 1; index++)
                {
                    __x___x_xxxxxx__xxxxxx_(index - 1, row, parts[index]);
                }
            }
            _xx__xxxxxxx___xxxxx();
        }

        private string BuildText()
        {
            StringBuilder result = new StringBuilder();
            // A non-default header alignment is written back as its mark before the first row.
            if (headerAlignment != _x____xx__x__xx_xxx_xxx.Default)
            {
                result.Append(_xx_x__xx_x_xxxxx__x_xx._xx__x__x__x_xx____xx__(headerAlignment));
            }
            for (int row = 0; row < rowCount; row++)
            {
                StringBuilder line = new StringBuilder();
                for (int column = 0; column < columnCount; column++)
                {
                    // The line mark is appended before the null check, so a row with no cells
                    // still produces the mark alone, unless columnCount is 0.
                    if (column == 0)
                    {
                        line.Append(LineMarks[1]);
                    }
                    string cell = ___x____x____x_xx__xxx_(column, row);
                    // A null cell is written as empty text only when some later cell in the row
                    // exists; otherwise the loop stops and trailing empty cells and their
                    // separators are dropped. Example: with 4 columns holding a, null, b, null,
                    // the line is the mark, a, separator, separator, b, separator.
                    if (cell == null)
                    {
                        int next = column + 1;
                        for (; next < columnCount; next++)
                        {
                            if (___x____x____x_xx__xxx_(next, row) != null)
                            {
                                break;
                            }
                        }
                        if (next >= columnCount)
                        {
                            break;
                        }
                    }
                    else
                    {
                        line.Append(cell);
                    }
                    // A separator follows every written cell, including the last one kept.
                    line.Append(DecodeText("\u0097", "\u0006ò³?¢Úí¸xa\u0019"));
                }
                result.Append(line);
                if (row < rowCount - 1)
                {
                    // The row separator goes between rows only, never after the last row.
                    result.Append(DecodeText(")", "¨A\u0086²Þ;â§©"));
                }
            }
            return result.ToString();
        }
        /// <summary>
        /// 插入一列。
        /// </summary>
        /// <param name="column"></param>
        internal void _xx___xxxx_x_x_xx__x__xx(int column, bool copy)
        {
            // Shifts from the right end toward column, so no value is overwritten before it moves.
            // When current equals column, the cell takes the value of column - 1; for column 0
            // that lookup finds no key and the cell is cleared.
            for (int current = columnCount; current >= column; current--)
            {
                for (int row = 0; row < rowCount; row++)
                {
                    __x___x_xxxxxx__xxxxxx_(current, row, ___x____x____x_xx__xxx_(current - 1, row));
                }
                // The format for column c lives at index c + 1, so each format moves one column
                // right together with its cells.
                tableFormat._______xxx___xxx___xx___(current + 1, tableFormat.____xxx_x____xxx_x______(current));
            }
            // Without copy, the new column gets empty strings as real keys and format -1. With
            // copy, it keeps the values shifted in from column - 1, with any prefix and suffix
            // flags removed so the copied cells do not repeat the flags.
            if (!copy)
            {
                for (int row = 0; row < rowCount; row++)
                {
                    __x___x_xxxxxx__xxxxxx_(column, row, "");
                }
                tableFormat._______xxx___xxx___xx___(column + 1, -1);
            }
            else
            {
                for (int row = 0; row < rowCount; row++)
                {
                    string text = ___x____x____x_xx__xxx_(column, row);
                    if (text != null && (text.Contains(_x_x__x____xxxx_x_xx___.__x__xx__x_xxx___xx____) || text.Contains(_x_x__x____xxxx_x_xx___.__x______x_x_x__x__xx__x)))
                    {
                        text = text.Replace(_x_x__x____xxxx_x_xx___.__x__xx__x_xxx___xx____, "");
                        text = text.Replace(_x_x__x____xxxx_x_xx___.__x______x_x_x__x__xx__x, "");
                        __x___x_xxxxxx__xxxxxx_(column, row, text);
                    }
                }
            }
            _xx__xxxxxxx___xxxxx();
        }
        /// <summary>
        /// 删除一列。
        /// </summary>
        /// <param name="column"></param>
        internal void ___xx__x___x_x_xxxxxx_x_(int column)
        {
            // Each cell takes its right neighbour's value, then the last column is cleared.
            // Example: with 4 columns, deleting column 1 moves 2 into 1 and 3 into 2, then clears
            // 3; the refresh gives 3 columns if column 2 still holds a key.
            for (int current = column; current < columnCount - 1; current++)
            {
                for (int row = 0; row < rowCount; row++)
                {
                    __x___x_xxxxxx__xxxxxx_(current, row, ___x____x____x_xx__xxx_(current + 1, row));
                }
                // The format of the column to the right (index current + 2) moves into index
                // current + 1.
                tableFormat._______xxx___xxx___xx___(current + 1, tableFormat.____xxx_x____xxx_x______(current + 2));
            }
            for (int row = 0; row < rowCount; row++)
            {
                ___x_xx_x__x__x_xx__x_x_(columnCount - 1, row);
            }
            // Index columnCount belonged to the old last column, which no longer exists; the
            // counts are not refreshed until the next line.
            tableFormat._______xxx___xxx___xx___(columnCount, -1);
            _xx__xxxxxxx___xxxxx();
        }
        /// <summary>
        /// 插入一行。
        /// </summary>
        /// <param name="row"></param>
        internal void _xx_x_____xxxx_x_xx_xxxx(int row, bool copy)
        {
            // The same bottom-up shift as column insertion, but only cells move; no row formats
            // are kept.
            for (int current = rowCount; current >= row; current--)
            {
                for (int column = 0; column < columnCount; column++)
                {
                    __x___x_xxxxxx__xxxxxx_(column, current, ___x____x____x_xx__xxx_(column, current - 1));
                }
            }
            // Without copy, the new row gets empty strings. With copy, it keeps the values of row
            // - 1 with the prefix and suffix flags removed.
            if (!copy)
            {
                for (int column = 0; column < columnCount; column++)
                {
                    __x___x_xxxxxx__xxxxxx_(column, row, "");
                }
            }
            else
            {
                for (int column = 0; column < columnCount; column++)
                {
                    string text = ___x____x____x_xx__xxx_(column, row);
                    if (text != null && (text.Contains(_x_x__x____xxxx_x_xx___.__x__xx__x_xxx___xx____) || text.Contains(_x_x__x____xxxx_x_xx___.__x______x_x_x__x__xx__x)))
                    {
                        text = text.Replace(_x_x__x____xxxx_x_xx___.__x__xx__x_xxx___xx____, "");
                        text = text.Replace(_x_x__x____xxxx_x_xx___.__x______x_x_x__x__xx__x, "");
                        __x___x_xxxxxx__xxxxxx_(column, row, text);
                    }
                }
            }
            _xx__xxxxxxx___xxxxx();
        }
        /// <summary>
        /// 删除一行。
        /// </summary>
        /// <param name="row"></param>
        internal void _x______x__x____xxxx_(int row)
        {
            // Pulls each later row up by one, then clears the old last row before the counts are
            // recomputed.
            for (int current = row; current < rowCount - 1; current++)
            {
                for (int column = 0; column < columnCount; column++)
                {
                    __x___x_xxxxxx__xxxxxx_(column, current, ___x____x____x_xx__xxx_(column, current + 1));
                }
            }
            for (int column = 0; column < columnCount; column++)
            {
                ___x_xx_x__x__x_xx__x_x_(column, rowCount - 1);
            }
            _xx__xxxxxxx___xxxxx();
        }
        /// <summary>
        /// 将第<paramref name="column"/>列移动<paramref name="offset"/>位，负数表示向左移动。
        /// </summary>
        /// <param name="column"></param>
        /// <param name="offset"></param>
        internal void _xx_x__xxxx__xxx__xx_x__(int column, int offset)
        {
            // Repeats single-step swaps and tracks the column's new index. Example: column 2 with
            // offset -2 swaps 2 with 1, then 1 with 0, and ends at 0. If a step would leave the
            // table, SwapColumn throws and the swaps already done remain.
            bool toLeft = offset < 0;
            offset = Math.Abs(offset);
            for (int step = 0; step < offset; step++)
            {
                SwapColumn(column, toLeft);
                if (toLeft)
                {
                    column--;
                }
                else
                {
                    column++;
                }
            }
        }
        /// <summary>
        /// 将第<paramref name="row"/>行移动<paramref name="offset"/>位，负数表示向上移动。
        /// </summary>
        /// <param name="row"></param>
        /// <param name="offset"></param>
        internal void _x_x___x_xx_x_xx__x_x_(int row, int offset)
        {

            // Works like the column move: one SwapRow per step, following the row's new index.
            bool up = offset < 0;
            offset = Math.Abs(offset);
            for (int step = 0; step < offset; step++)
            {
                SwapRow(row, up);
                if (up)
                {
                    row--;
                }
                else
                {
                    row++;
                }
            }
        }

        /// <summary>
        /// 交换表格中的两个格子
        /// </summary>
        /// <param name="column1"></param>
        /// <param name="row1"></param>
        /// <param name="column2"></param>
        /// <param name="row2"></param>
        /// <exception cref="InvalidOperationException"></exception>
        private void SwapCells(int column1, int row1, int column2, int row2)
        {
            // Any index outside 0 to count-1 throws, including the -1 produced by the left and up
            // swap helpers at the edge.
            if (column1 < 0 || row1 < 0 || column2 < 0 || row2 < 0)//任一输入值为负数
            {
                throw new InvalidOperationException();
            }
            if (column1 >= columnCount || row1 >= rowCount || column2 >= columnCount || row2 >= rowCount)//任一值大于行列数
            {
                throw new InvalidOperationException();
            }
            string text = ___x____x____x_xx__xxx_(column1, row1);
            __x___x_xxxxxx__xxxxxx_(column1, row1, ___x____x____x_xx__xxx_(column2, row2));
            __x___x_xxxxxx__xxxxxx_(column2, row2, text);
            // Only a vertical swap that involves row 0 re-splits alignment marks. Each position
            // keeps the mark it had and only the text moves, so the header row keeps the column's
            // alignment. Horizontal swaps, as used by SwapColumn, move marks with their text.
            if (row1 != row2 && column1 == column2)
            {//说明是同一列中的两个格子交换
                if (row1 == 0 || row2 == 0)//涉及到第一行
                {
                    // SplitAffixes turns a null cell into an empty string, so a swapped null cell
                    // is then stored as a string instead of a missing key.
                    SplitAffixes(___x____x____x_xx__xxx_(column1, row1), ___x____x____x_xx__xxx_(column2, row2), out string first, out string second);
                    __x___x_xxxxxx__xxxxxx_(column1, row1, first);
                    __x___x_xxxxxx__xxxxxx_(column2, row2, second);
                }
            }
        }
        /// <summary>
        /// 将第<paramref name="column"/>列向<paramref name="toLeft"/>移动。
        /// </summary>
        /// <param name="column"></param>
        /// <param name="toLeft">=true表示向左移动，=false为向右移动。</param>
        /// <exception cref="InvalidOperationException"></exception>
        private void SwapColumn(int column, bool toLeft)
        {
            if (column < 0 || column >= columnCount)
            {
                throw new InvalidOperationException(_xx_x_x__x_xx_x_xx_x_____.__x_x__xx_xx_x__x_x____ + $"{column}" + DecodeText("Î\u0091\u0093ax2wOS\u000EPD*9%", "¸_ëê¢®=3QÈ]\u0004"));
            }
            // The first column cannot move left and the last cannot move right; both cases throw
            // before anything changes.
            if (column == 0 && toLeft || column == columnCount - 1 && !toLeft)
            {
                throw new InvalidOperationException(DecodeText("sXR0!=z", "çÌ\u0007t³") + $"{column}" + DecodeText("\u0099£¦\u00A0»³\u0097Ê\u0093\u009D jacyG\n", "\u0019{ó1VåÄXÔl") + (toLeft ? _xx_x_x__x_xx_x_xx_x_____._xx_xx_______xx__x___xx_ : DecodeText("\u0007\u0015äâå", "ñ\u009C:¬\u0099)ùN")));
            }
            int source = toLeft ? column - 1 : column + 1;//源列
            int columnFormat, sourceFormat;
            for (int row = 0; row < rowCount; row++)
            {
                SwapCells(column, row, source, row);
            }
            // After all rows are exchanged, the formats at column + 1 and source + 1 are swapped
            // so each format stays with its column.
            columnFormat = tableFormat.____xxx_x____xxx_x______(column + 1);
            sourceFormat = tableFormat.____xxx_x____xxx_x______(source + 1);
            tableFormat._______xxx___xxx___xx___(column + 1, sourceFormat);
            tableFormat._______xxx___xxx___xx___(source + 1, columnFormat);
        }
        /// <summary>
        /// 将第<paramref name="row"/>行向<paramref name="up"/>方向交换。
        /// </summary>
        /// <param name="row"></param>
        /// <param name="up">=true表示向上移动，=false表示向下移动。</param>
        /// <exception cref="InvalidOperationException"></exception>
        private void SwapRow(int row, bool up)
        {
            if (row < 0 || row >= rowCount)
            {
                throw new InvalidOperationException(DecodeText("\u0084²\u0093Ë", "ñàÂA\u009DÒÅìÛÔk`þ×") + $"{row}" + DecodeText("X\u001Béèç»ÌÆÄ\u0097Û½¥\u00A0®", "6ÞÆ\u009C\u00A0Mµ"));
            }
            // Row 0 cannot move up and the last row cannot move down; both cases throw before any
            // cell changes.
            if (row == 0 && up || row == rowCount - 1 && !up)
            {
                throw new InvalidOperationException(DecodeText("ÍÉÚ\u0094", "\u00AD;-\u0089sô+o\u009DÊ") + $"{row}" + DecodeText("P\u0014\u001Fëâüî\u0081ÊÊ\u0096Ð«½·½À", "_jÙÌ\u009C>zéÈ") + (up ? _xx_x_x__x_xx_x_xx_x_____._xx_xx_______xx__x___xx_ : DecodeText("\u000C\0\u0001\u0013", "Þ\\ó9æ\u00921³=")));
            }
            int source = up ? row - 1 : row + 1;//源行
            // When row 0 takes part, the vertical-swap branch of SwapCells keeps the header marks
            // in row 0.
            for (int column = 0; column < columnCount; column++)
            {
                SwapCells(column, row, column, source);
            }
        }

        /// <summary>
        /// 将格子与左侧的格子交换。
        /// </summary>
        /// <param name="column"></param>
        /// <param name="row"></param>
        internal void _xxxx__x___xxx____x__x_(int column, int row)
        {
            // Moving past an edge (column or row below 0, or beyond the last index) makes
            // SwapCells throw.
            SwapCells(column, row, column - 1, row);
        }
        /// <summary>
        /// 将格子与右侧的格子交换。
        /// </summary>
        /// <param name="column"></param>
        /// <param name="row"></param>
        internal void ___x_x___xx_x_xxx_x___x_(int column, int row)
        {
            SwapCells(column, row, column + 1, row);
        }
        /// <summary>
        /// 将格子与上方的格子交换。
        /// </summary>
        /// <param name="column"></param>
        /// <param name="row"></param>
        internal void _xxxx_x__xx_x__x__x__x_(int column, int row)
        {
            SwapCells(column, row, column, row - 1);
        }
        /// <summary>
        /// 将格子与下方的格子交换。
        /// </summary>
        /// <param name="column"></param>
        /// <param name="row"></param>
        internal void _x_xxx____x_xxxxx_xxx___(int column, int row)
        {
            SwapCells(column, row, column, row + 1);
        }


        /// <summary>
        /// 拆分<paramref name="first"/>，分割出前辍和后缀
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <param name="newFirst"></param>
        /// <param name="newSecond"></param>
        private void SplitAffixes(string first, string second, out string newFirst, out string newSecond)
        {
            // Null inputs are treated as empty strings so the parser can run on them.
            if (first == null)
            {
                first = "";
            }
            if (second == null)
            {
                second = "";
            }
            string firstPrefix, firstText;
            firstPrefix = _xx_x__xx_x_xxxxx__x_xx._xx__x__x__x_xx____xx__(_xx_xxxx_xxx_x__x_____(first, out firstText));//前缀
            string secondPrefix, secondText;
            secondPrefix = _xx_x__xx_x_xxxxx__x_xx._xx__x__x__x_xx____xx__(_xx_xxxx_xxx_x__x_____(second, out secondText));//后缀
            // Each result takes the other string's mark and its own text. Example: after a swap,
            // first holds B and second holds A, so first becomes A's mark plus B's text and second
            // becomes B's mark plus A's text.
            newFirst = secondPrefix + firstText;
            newSecond = firstPrefix + secondText;
        }
        /// <summary>
        /// 指定表格中<paramref name="column"/>列的对齐方式。
        /// </summary>
        /// <param name="column"></param>
        /// <param name="alignment"></param>
        internal void _xx__xxxx__xxx_x_x_____(int column, _x____xx__x__xx_xxx_xxx alignment)
        {
            // The first pass strips the alignment mark from every non-null cell in the column.
            // Then only row 0 gets the new mark, unless the alignment is Left, which is stored
            // without a mark.
            string mark = _xx_x__xx_x_xxxxx__x_xx._xx__x__x__x_xx____xx__(alignment);
            string header;
            for (int row = 0; row < rowCount; row++)
            {
                string cell = ___x____x____x_xx__xxx_(column, row);
                if (cell != null)
                {
                    string text;
                    _xx_xxxx_xxx_x__x_____(cell, out text);
                    __x___x_xxxxxx__xxxxxx_(column, row, text);
                }
            }
            _xx_xxxx_xxx_x__x_____(___x____x____x_xx__xxx_(column, 0), out header);
            if (alignment == _x____xx__x__xx_xxx_xxx.Left)
            {
                __x___x_xxxxxx__xxxxxx_(column, 0, header);
                return;
            }
            __x___x_xxxxxx__xxxxxx_(column, 0, mark + header);
        }
        /// <summary>
        /// 指定表格中<paramref name="row"/>行的对齐方式。
        /// </summary>
        /// <param name="row"></param>
        /// <param name="alignment"></param>
        internal void __xxx___xx_xx__x_xx____(int row, _x____xx__x__xx_xxx_xxx alignment)
        {
            _xx_x__xx_x_xxxxx__x_xx._xx__x__x__x_xx____xx__(alignment);
            // Delegates to the per-cell setter, so cells whose alignment matches the column's
            // header alignment are stored without a mark.
            for (int column = 0; column < columnCount; column++)
            {
                _x__x___xx_x_x__x__xxx__(column, row, alignment);
            }
        }
        /// <summary>
        /// 设置[列、行]为的对齐格式
        /// </summary>
        /// <param name="column"></param>
        /// <param name="row"></param>
        /// <param name="alignment"></param>
        internal void _x__x___xx_x_x__x__xxx__(int column, int row, _x____xx__x__xx_xxx_xxx alignment)
        {
            // The column's alignment comes from its header cell; a missing header or a Default
            // header counts as Left.
            string header = ___x____x____x_xx__xxx_(column, 0);
            _x____xx__x__xx_xxx_xxx columnAlignment = _x____xx__x__xx_xxx_xxx.Left;
            string text, headerText;
            if (header != null)
            {
                columnAlignment = _xx_xxxx_xxx_x__x_____(header, out headerText);
                if (columnAlignment == _x____xx__x__xx_xxx_xxx.Default)
                {
                    columnAlignment = _x____xx__x__xx_xxx_xxx.Left;
                }
            }
            // The cell already carries the requested mark, and that mark differs from the column's
            // alignment, so nothing changes.
            if (_xx_xxxx_xxx_x__x_____(___x____x____x_xx__xxx_(column, row), out text) == alignment && columnAlignment != alignment)
            {
                return;
            }
            // Stores bare text when the column's alignment already implies the request for a body
            // cell, or when the request is Left for the header. Example: with a Right header, a
            // body cell set to Right is stored bare and one set to Center gets the Center mark.
            // The header set to Right still gets the Right mark, because the header carries the
            // column's alignment.
            if (alignment == columnAlignment && (row != 0 || columnAlignment == _x____xx__x__xx_xxx_xxx.Left) || row == 0 && alignment == _x____xx__x__xx_xxx_xxx.Left)
            {
                __x___x_xxxxxx__xxxxxx_(column, row, text);
                return;
            }
            string mark = _xx_x__xx_x_xxxxx__x_xx._xx__x__x__x_xx____xx__(alignment);
            __x___x_xxxxxx__xxxxxx_(column, row, mark + text);
        }
        /// <summary>
        /// 获取比如prefix文字suffix的对齐类型，分割文字。
        /// </summary>
        /// <param name="source"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static _x____xx__x__xx_xxx_xxx _xx_xxxx_xxx_x__x_____(string source, out string text)
        {
            // Takes the prefix and suffix flags out, reads the alignment mark from what remains,
            // then puts the flags back at positions shifted left by the mark's length.
            int prefixIndex = 0;
            int suffixIndex = 0;
            bool hasPrefix = false;
            bool hasSuffix = false;
            if (source.Contains(_x_x__x____xxxx_x_xx___.__x__xx__x_xxx___xx____))
            {
                // The prefix position is measured in the original string; Replace removes every
                // occurrence, but only one is put back.
                prefixIndex = source.IndexOf(_x_x__x____xxxx_x_xx___.__x__xx__x_xxx___xx____);
                source = source.Replace(_x_x__x____xxxx_x_xx___.__x__xx__x_xxx___xx____, "");
                hasPrefix = true;
            }
            if (source.Contains(_x_x__x____xxxx_x_xx___.__x______x_x_x__x__xx__x))
            {
                // The suffix position is measured after the prefix flag has been removed.
                suffixIndex = source.IndexOf(_x_x__x____xxxx_x_xx___.__x______x_x_x__x__xx__x);
                source = source.Replace(_x_x__x____xxxx_x_xx___.__x______x_x_x__x__xx__x, "");
                hasSuffix = true;
            }
            string content;
            _x____xx__x__xx_xxx_xxx alignment = _xx_x__xx_x_xxxxx__x_xx.___xx_xx__xx_x__xx_xx_x_(source, out content);
            string mark = _xx_x__xx_x_xxxxx__x_xx._xx__x__x__x_xx____xx__(alignment);
            // Positions inside or just after the mark (at most the mark's length) become 0.
            // Example: with a one-character mark and the prefix flag at index 1, the flag goes
            // back at index 0, in front of the text.
            prefixIndex = prefixIndex <= mark.Length ? 0 : prefixIndex - mark.Length;
            suffixIndex = suffixIndex <= mark.Length ? 0 : suffixIndex - mark.Length;
            // The suffix is reinserted first, then the prefix at its own index.
            if (hasSuffix)
            {
                content = content.Insert(suffixIndex, _x_x__x____xxxx_x_xx___.__x______x_x_x__x__xx__x);
            }
            if (hasPrefix)
            {
                content = content.Insert(prefixIndex, _x_x__x____xxxx_x_xx___.__x__xx__x_xxx___xx____);
            }
            text = content;
            return alignment;
        }
        /// <summary>
        /// 将表格刷新到文档。
        /// </summary>
        internal void _xx___x__x___xx__x_xxxx_()
        {
            // Only an instance built with keepFormat true and not yet flushed may write.
            if (!isEditing)
            {
                throw new InvalidOperationException();
            }
            string text = BuildText();
            // Only the first occurrence of each flag is cut from the text, and its index is
            // recorded. The suffix index is taken after the prefix cut, so it refers to the final
            // text.
            int prefixIndex = text.IndexOf(_x_x__x____xxxx_x_xx___.__x__xx__x_xxx___xx____);
            if (prefixIndex != -1)
            {
                text = text.Substring(0, prefixIndex) + text.Substring(prefixIndex + _x_x__x____xxxx_x_xx___.__x__xx__x_xxx___xx____.Length);
            }
            int suffixIndex = text.IndexOf(_x_x__x____xxxx_x_xx___.__x______x_x_x__x__xx__x);
            if (suffixIndex != -1)
            {
                text = text.Substring(0, suffixIndex) + text.Substring(suffixIndex + _x_x__x____xxxx_x_xx___.__x______x_x_x__x__xx__x.Length);
            }
            bool changed;
            // Replaces the whole span from startRange to endRange with the rebuilt text.
            organizer.__xxxxxxxx___x_xxxxx_x_(text, startRange, endRange, out changed, false);
            // When one flag is missing, both ends use the other flag's index, which gives an empty
            // selection at that point.
            if (suffixIndex != -1 && prefixIndex == -1)//如果仅有后缀对齐标志，而无前缀对齐标志
            {
                prefixIndex = suffixIndex;
            }
            else if (suffixIndex == -1 && prefixIndex != -1)//如果仅有前缀对齐标志，而无后缀对齐标志
            {
                suffixIndex = prefixIndex;
            }
            // The offsets are turned into positions counted from startRange in the new text, then
            // selected.
            if (prefixIndex != -1)
            {
                __x_xx_x_xx___x__x____xx selectionStart = Document.__xxx__x_xxx__x_____x__(startRange, prefixIndex, true);
                __x_xx_x_xx___x__x____xx selectionEnd = Document.__xxx__x_xxx__x_____x__(startRange, suffixIndex, true);
                organizer._x__xxxx_xx_x_xxx_x_xxxx(selectionStart, selectionEnd, false);
            }
            // The table format is applied through the organizer at the first paragraph only when
            // its flag reads false.
            if (!tableFormat._x_x_xx_xx__xx__x_x____x)
            {
                tableFormat._xx__x__xx________x__x__(organizer, Marks, tableContent.__x_x__xx_xx_x__x_x____);
            }
            // Cleared last, so a second flush throws.
            isEditing = false;
        }

        private static string DecodeText(string text, string key)
        {
            // The seed is the sum of the first four key characters, wrapping at 16 bits. A key
            // shorter than four characters throws IndexOutOfRangeException.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // Each character is XORed with (seed + 7 × index) % 255, a value from 0 to 254, so
                // only the low 8 bits change and applying the same key twice returns the input.
                // Example: seed 300 at index 2 gives 314 % 255 = 59.
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }
            return new string(chars);
        }
    }
}
