/*
 * Models one table page that spans lines StartLine through EndLine of a document and has
 * ColumnCount cells per line, with column 0 and column ColumnCount-1 treated as edge cells. Column
 * widths and alignments are computed lazily from the cell text of those lines and cached. Widths
 * then feed the content width, the alignment offset, column offsets and cell rectangles, in that
 * order of dependency. Position helpers map a document position to a row and column of the page,
 * and the equality operators compare line range, column count and whichever cached arrays exist.
 */
using System;
using System.Linq;
using Ixlerio._x_____xx_x_x____x_x_x___;
using Ixlerio._x___x_x_x__x_x_x___x_____;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.Sys;
using Ixlerio._x_x_xx__x__x_xxxxx___;

namespace Ixlerio._x___x_x____x___x____x__
{
    /// <summary>
    /// 页面断点值
    /// </summary>
    public class TablePage
    {
        /// <summary>
        /// 起始行
        /// </summary>
        public int StartLine;
        /// <summary>
        /// 结束行
        /// </summary>
        public int EndLine;
        /// <summary>
        /// 列数
        /// </summary>
        public int ColumnCount;

        private _xx__xx__x_xx__x___x_xx_ _document;
        private _xxxxxxx__xxx_x_x_xx_xx _renderer;
        public int LineCount => EndLine - StartLine + 1;

        /// <summary>
        /// 页面列宽限制
        /// </summary>
        private int[] _columnWidths;
        ///<summary>
        /// 每页内容对齐方式
        ///</summary>
        private __xxxx____x_xxx____x[] _columnAlignments;
        /// <summary>
        /// 列设置
        /// </summary>
        private _xxxxxx_x__x__________x_ _columnSettings;

        /// <summary>
        /// 缩放比例
        /// </summary>
        public float ScaleRatio
        {
            get
            {
                // For inner columns with a positive width, ratio is the smallest
                // width-to-reference quotient among columns narrower than their reference, and it
                // never exceeds 1. A column without a fixed setting is measured against
                // _xx_____x_x__x_x_xxx___x.____xx_x_x____x__xxxx__x, and one with a fixed setting
                // against that setting. Example: a width of 60 against a setting of 120 gives 0.5.
                if (_columnWidths == null) InitColumnWidths();
                float ratio = 1f;
                for (int column = 1; column < _columnWidths.Length - 1; column++)
                {
                    int width = _columnWidths[column];
                    if (width > 0)
                    {
                        // _columnSettings is assigned only in GetColumnSettings, so fixed widths
                        // are taken into account only after that method has run.
                        bool hasFixedWidth = _columnSettings != null && _columnSettings.__xx__xx_xx_xxxxxxxxxx(column) > 0;
                        if (!hasFixedWidth)
                        {
                            if (width < _xx_____x_x__x_x_xxx___x.____xx_x_x____x__xxxx__x)
                            {
                                float columnRatio = (float)width / (float)_xx_____x_x__x_x_xxx___x.____xx_x_x____x__xxxx__x;
                                ratio = Math.Min(ratio, columnRatio);
                            }
                        }
                        else if (width < _columnSettings.__xx__xx_xx_xxxxxxxxxx(column))
                        {
                            float columnRatio = (float)width / (float)_columnSettings.__xx__xx_xx_xxxxxxxxxx(column);
                            ratio = Math.Min(ratio, columnRatio);
                        }
                    }
                }
                return ratio;
            }
        }

        #region 构造方法
        public TablePage(int startLine, int endLine, int columnCount, _xx__xx__x_xx__x___x_xx_ document, _xxxxxxx__xxx_x_x_xx_xx renderer)
        {
            StartLine = startLine;
            EndLine = endLine;
            ColumnCount = columnCount;
            _document = document;
            _renderer = renderer;
        }
        #endregion
        #region 方法
        /// <summary>
        /// 单列宽
        /// </summary>
        /// <param name="column"></param>
        internal int GetColumnWidth(int column)
        {
            // Computes all widths on first use; column must be between 0 and ColumnCount-1.
            if (_columnWidths == null) InitColumnWidths();
            return _columnWidths[column];
        }

        /// <summary>
        /// 对齐空距
        /// </summary>
        /// <returns></returns>
        internal int GetAlignOffset()
        {
            // Alignment is the alignment of the first cell of StartLine. Right alignment returns
            // _renderer._x__x__x___x__x__x___xxx minus the content width, and centering returns
            // half of that difference using integer division. The result is negative when the
            // content is wider.
            if (Alignment == __xxxx____x_xxx____x.Right)
            {
                return _renderer._x__x__x___x__x__x___xxx - GetContentWidth();
            }
            else if (Alignment == __xxxx____x_xxx____x.Center)
            {
                return (_renderer._x__x__x___x__x__x___xxx - GetContentWidth()) / 2;
            }
            return 0;
        }
        /// <summary>
        /// 列偏移
        /// </summary>
        internal int GetColumnOffset(int column)
        {
            // Adds the widths of columns 1 to column-1 to the alignment offset, so columns 0 and 1
            // both start at the alignment offset and the edge column's width is never included.
            int offset = GetAlignOffset();
            for (int i = 1; i < column; i++)
            {
                offset += GetColumnWidth(i);
            }
            return offset;
        }
        /// <summary>
        /// 内容宽
        /// </summary>
        internal int GetContentWidth()
        {
            int width = 0;
            // Sums only the inner columns 1 to ColumnCount-2, leaving out both edge cells.
            for (int i = 1; i < ColumnCount - 1; i++)
            {
                width += GetColumnWidth(i);
            }
            return width;
        }
        /// <summary>
        /// 行高
        /// </summary>
        internal float GetHeight()
        {
            float height = 0;
            // Adds the renderer's per-line value for every line of the page, with both ends
            // included.
            for (int line = StartLine; line <= EndLine; line++)
            {
                height += _renderer._xxx___xx_xx_x_x_xxxxxxx.__x_x_x_xx_xx____xx___x(line);
            }
            return height;
        }

        /// <summary>
        /// 列对齐
        /// </summary>
        /// <param name="column"></param>
        /// <returns>对齐方式</returns>
        internal __xxxx____x_xxx____x GetColumnAlignment(int column)
        {
            if (_columnAlignments == null) InitColumnAlignments();
            return _columnAlignments[column];
        }

        public __xxxx____x_xxx____x Alignment => GetColumnAlignment(0);

        /// <summary>
        /// 初始化列对齐
        /// </summary>
        private void InitColumnAlignments()
        {
            // Alignments are read from the cells of StartLine only. Columns beyond that line's
            // cell count get Default.
            _columnAlignments = new __xxxx____x_xxx____x[ColumnCount];
            string[] cells = ____xxx_xx_____x_x_x_x__.__x_x___x_xxx__xx_xxxxxx(_document.__x__x_____x_x_xx___xxx(StartLine), false);
            for (int column = 0; column < ColumnCount; column++)
            {
                if (cells.Length > column)
                {
                    string text;
                    _columnAlignments[column] = ____xxx_xx_____x_x_x_x__.__x_xxx__xxx__xxxx_x_(cells[column], out text);
                }
                else
                {
                    _columnAlignments[column] = __xxxx____x_xxx____x.Default;
                }
            }
        }

        /// <summary>
        /// 列宽
        /// </summary>
        private void InitColumnWidths()
        {
            // Width measurement needs the renderer, so the method fails before allocating anything
            // when the renderer is null.
            if (_renderer == null)
            {
                throw new Exception(DecodeText(__x_xx_xxx_x____xxx____.Message_Table_TablePageConfig_InitColWidth_1, "Key_Table_TablePageConfig__"));
            }
            _columnWidths = new int[ColumnCount];
            int[] widths = new int[ColumnCount];
            int total = 0;
            for (int column = 0; column < ColumnCount; column++)
            {
                // A positive fixed setting is used as the width. Otherwise the widest measured
                // cell of this column over every line of the page is used.
                if (_columnSettings != null && _columnSettings.__xx__xx_xx_xxxxxxxxxx(column) > 0)
                {
                    widths[column] = _columnSettings.__xx__xx_xx_xxxxxxxxxx(column);
                    total += widths[column];
                }
                else
                {
                    for (int line = StartLine; line <= EndLine; line++)
                    {
                        string[] cells = ____xxx_xx_____x_x_x_x__.__x_x___x_xxx__xx_xxxxxx(_document.__x__x_____x_x_xx___xxx(line), false);
                        string text;
                        if (cells.Length > column)
                        {
                            text = cells[column];
                        }
                        else
                        {
                            text = "";
                        }
                        // Inner columns start from the renderer value times a constant as a
                        // minimum, and edge columns start from 0. Measured items can only increase
                        // the width from there.
                        float width = _renderer._x__x___x__x_x___x_xxx__ * _xx_____x_x__x_x_xxx___x.__xx_x__xxx_xxxxx;
                        if (column == 0 || column == ColumnCount - 1)
                        {
                            width = 0;
                        }
                        int level;
                        int startIndex;
                        int endIndex;
                        __xxxx____x_xxx____x cellAlignment;
                        float firstIndent;
                        float restIndent;
                        float extraIndent;
                        // Derives the first, rest and extra indents from the cell's parsed header
                        // and text. These are multiplied by _renderer._xx____x__x___xxx_xxx below.
                        ____xxx_xx_____x_x_x_x__.__xx_x____x_xxxx_xxx(
                            ____xxx_xx_____x_x_x_x__._xxx__x_x__x__xxxx__x__(text, true, out cellAlignment, out level, out startIndex, out endIndex,
                                new Func<ParagraphBlockType, __xxxx____x_xxx____x>(_renderer.____x__x_x____x___xx_xx_._xxx_x__x____xxxx_xx_xx_.______xx____xxxx_x_x_x_)),
                            ____xxx_xx_____x_x_x_x__.__xxxx__x_x_xxx_x_x__xxx(text), level, true,
                            out firstIndent, out restIndent, out extraIndent);
                        _xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x> items = new _xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x>();
                        string[] parts;
                        // The cell text is split into parts only for one document mode; in every
                        // other mode the whole text is measured as a single part.
                        if (_document.___x_xx__xxxxxxx__xx_xx_ == ___xx_x___xx_xx___xx___._x__x_x____xx__x_x___x_x)
                        {
                            parts = MarkdownEditorCore._xx_xxxx_x_x_x___x____(____xxx_xx_____x_x_x_x__.__xx_xx_xxx_x__xx_x__x__, text, 1, -1);
                        }
                        else
                        {
                            parts = new string[] { text };
                        }
                        foreach (string part in parts)
                        {
                            _xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x> partItems = _renderer._x__x__xx____xxx____x__x(part, "", "", _renderer._x__x__x___x__x__x___xxx, StartLine, 0, column, __xxxx____x_xxx____x.Default, _renderer.__x_x_xx_xx_xx_xxxx_xxxx, -1);
                            foreach (____xx_x___xxxxx_x___x_x item in partItems)
                            {
                                items.____x_x_xxxx__x_x____xx(item);
                            }
                            partItems._x_xx_xxxx_xx_x_xxx_();
                        }
                        // The first item uses the first indent, and so does any item that follows
                        // one with ___xx__xxxxx__x__x__xxxx set; all other items use the rest
                        // indent. The extra indent is always added, plus 1.
                        bool isFirstLine = true;
                        foreach (____xx_x___xxxxx_x___x_x item in items)
                        {
                            float indent = 0;
                            if (isFirstLine)
                            {
                                isFirstLine = false;
                                indent += firstIndent * _renderer._xx____x__x___xxx_xxx;
                            }
                            else
                            {
                                indent += restIndent * _renderer._xx____x__x___xxx_xxx;
                            }
                            indent += extraIndent * _renderer._xx____x__x___xxx_xxx;
                            if (item.___xx__xxxxx__x__x__xxxx)
                            {
                                isFirstLine = true;
                            }
                            width = Math.Max(_renderer._xxxxxxx_x__xxx_x_xxx__x(item, ColumnCount) + indent + 1, width);
                        }
                        widths[column] = (int)Math.Max(widths[column], width);
                    }
                    // total covers all columns, edge cells included, and is compared with the
                    // space left after two paddings per inner column.
                    total += widths[column];
                }
            }
            //边距控制
            int innerColumns = ColumnCount - 2;
            int available = _renderer._x__x__x___x__x__x___xxx - innerColumns * 2 * _renderer.___xx_x_xxx_xx_____xx___;
            if (total <= available)
            {
                // When everything fits, every column, edge cells included, gets its width plus
                // padding on both sides.
                for (int column = 0; column < ColumnCount; column++)
                {
                    _columnWidths[column] = widths[column] + 2 * _renderer.___xx_x_xxx_xx_____xx___;
                }
            }
            else
            {
                // Otherwise inner columns are raised to at least half the average, then scaled to
                // fill the available space, and edge columns keep 0. Example: total 300, 3 inner
                // columns and available 200 give a minimum of 50. Widths 20, 80 and 200 become 50,
                // 80 and 200, which sum to 330, and the scale is 200/330, so 50 becomes about 30
                // plus padding.
                int minWidth = total / innerColumns / 2;
                total = 0;
                for (int column = 1; column < ColumnCount - 1; column++)
                {
                    widths[column] = Math.Max(widths[column], minWidth);
                    total += widths[column];
                }
                float scale = (float)available / (float)total;
                for (int column = 1; column < ColumnCount - 1; column++)
                {
                    _columnWidths[column] = (int)(widths[column] * scale + 2 * _renderer.___xx_x_xxx_xx_____xx___);
                }
            }
        }
        #endregion

        #region 辅助方法
        /// <summary>
        /// 规格化单元格区域
        /// </summary>
        /// <param name="column"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        internal SkiaSharp.SKRect GetCellRect(int column, int row)
        {
            // The rectangle's top and height come from the renderer's per-line values for the
            // row's document line. Left is the column offset shifted by two renderer values, and
            // the width is the cached column width.
            float top = _renderer._xxx___xx_xx_x_x_xxxxxxx.____xxxx_x_xxxxxx_x_x_x_(StartLine + row) + _renderer._xx_x___x_xx__xx_x_xxx__;
            float bottom = top + _renderer._xxx___xx_xx_x_x_xxxxxxx.__x_x_x_xx_xx____xx___x(StartLine + row);
            float left = GetColumnOffset(column) + _renderer.___x__xx__x_______xxxxx + _renderer._x_____xxxxxxx_xx_x_x;
            float right = left + GetColumnWidth(column);
            return new SkiaSharp.SKRect(left, top, right, bottom);
        }

        /// <summary>
        /// 查找含有
        /// </summary>
        internal int FindRow(_xx___x_xx_x_x__xxxxxxx position)
        {
            // Treats the position's __x_x_xxx_x_xxxxx__x_xx as a line number and returns its row
            // relative to StartLine, or -1 when it is outside the page.
            if (StartLine <= position.__x_x_xxx_x_xxxxx__x_xx && EndLine >= position.__x_x_xxx_x_xxxxx__x_xx)
            {
                return position.__x_x_xxx_x_xxxxx__x_xx - StartLine;
            }
            return -1;
        }

        /// <summary>
        /// 查找含内容
        /// </summary>
        internal int FindColumn(_xx___x_xx_x_x__xxxxxxx position)
        {
            if (StartLine <= position.__x_x_xxx_x_xxxxx__x_xx && EndLine >= position.__x_x_xxx_x_xxxxx__x_xx)
            {
                // Returns one less than the index of the first separator past the position. With
                // separators 0, 5 and 12, position 3 gives 0 and 7 gives 1. A position past every
                // separator also gives 1, which is Length-2, and a position before the first
                // separator gives -1.
                int[] separators = ____xxx_xx_____x_x_x_x__.___x_xxxxxx__x_x_xxx__(_document.__x__x_____x_x_xx___xxx(position.__x_x_xxx_x_xxxxx__x_xx), false);
                for (int i = 0; i < separators.Length; i++)
                {
                    if (position.__x__x___xxx_x_____xxx_ < separators[i])
                    {
                        return i - 1;
                    }
                }
                return separators.Length - 2;
            }
            return -1;
        }
        public _x___x___x___x__x___x__x GetCellRange(int column, int row)
        {
            int line = StartLine + row;
            int[] separators = ____xxx_xx_____x_x_x_x__.___x_xxxxxx__x_x_xxx__(_document.__x__x_____x_x_xx___xxx(line), false);
            // Clamping to Length-3 keeps column+1 inside the array. The range runs from that
            // separator to one before the next one.
            column = System.Math.Min(column, separators.Length - 3);

            return new _x___x___x___x__x___x__x(new _xx___x_xx_x_x__xxxxxxx(line, separators[column]),
                                                 new _xx___x_xx_x_x__xxxxxxx(line, separators[column + 1] - 1));
        }

        public _xxxxxx_x__x__________x_ GetColumnSettings()
        {
            // Settings are created once and cached, and they stay empty when StartLine yields no
            // parsable value.
            if (_columnSettings == null)
            {
                _columnSettings = new _xxxxxx_x__x__________x_();
                _x__xx__xx__x___x______ luaCode;
                int start;
                int end;
                luaCode = ____xxx_xx_____x_x_x_x__.__xx___x_xx_xx____xxxxx(_document.__x__x_____x_x_xx___xxx(StartLine), out start, out end);
                if (luaCode != null)
                {
                    _columnSettings._xx_xx__xx__x__x_x_xxxx_(luaCode);
                }
            }
            return _columnSettings;
        }
        private static string DecodeText(string text, string key)
        {
            // Requires a key of at least four characters. Each character is XORed with (seed +
            // i*7) % 255, where seed is the sum of the key's first four characters.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
        /// <summary>
        /// 获得线段
        /// </summary>
        internal bool IsSeparatorLine(int line)
        {
            return (line - StartLine) % 2 != 0;
        }
        internal _xx__x_x_x____xx___x___ GetLineKind(int line)
        {
            // The first line has one kind when any cell has text that does not match
            // ___x______x__x_x___xxx__, and the other kind when every cell is empty or matches.
            // Later lines alternate between the separator kind and the remaining kind.
            if (line == StartLine)
            {
                foreach (string cell in ____xxx_xx_____x_x_x_x__.__x_x___x_xxx__xx_xxxxxx(_document.__x__x_____x_x_xx___xxx(line), false))
                {
                    string text;
                    ____xxx_xx_____x_x_x_x__.__x_xxx__xxx__xxxx_x_(cell, out text);
                    if (text.Length > 0 && !____xxx_xx_____x_x_x_x__.___x______x__x_x___xxx__.IsMatch(text))
                    {
                        return _xx__x_x_x____xx___x___.__xx__xx__x_xx_x_x____;
                    }
                }
                return _xx__x_x_x____xx___x___.___xxx_x__xxxxxx_____x_;
            }
            else if (IsSeparatorLine(line))
            {
                return _xx__x_x_x____xx___x___._xxxxxxx_x_x_x_x_xxx_;
            }
            else
            {
                return _xx__x_x_x____xx___x___._xxx__x__xxx_xx_x___xxx_;
            }
        }
        #endregion

        #region 重载
        public static bool operator ==(TablePage left, TablePage right)
        {
            if ((object)left == (object)right)
            {
                return true;
            }
            else if ((object)left == null)
            {
                return false;
            }
            else if ((object)right == null)
            {
                return false;
            }
            else
            {
                // Line range and column count are compared first; documents and renderers are
                // never compared.
                if (left.StartLine != right.StartLine || left.EndLine != right.EndLine || left.ColumnCount != right.ColumnCount) return false;

                // If either side has computed widths, the other side computes its own before the
                // arrays are compared. Equality can therefore trigger measurement, and it throws
                // when a renderer is null. When neither side has computed them, they are skipped.
                if (left._columnWidths != null || right._columnWidths != null)
                {
                    if (left._columnWidths == null)
                        left.InitColumnWidths();
                    if (right._columnWidths == null)
                        right.InitColumnWidths();

                    // 比较内部数组
                    if (left._columnWidths.Length != right._columnWidths.Length) return false;
                    for (int i = 0; i < left._columnWidths.Length; i++)
                    {
                        if (left._columnWidths[i] != right._columnWidths[i]) return false;
                    }
                }

                if (left._columnAlignments != null || right._columnAlignments != null)
                {
                    if (left._columnAlignments == null)
                        left.InitColumnAlignments();
                    if (right._columnAlignments == null)
                        right.InitColumnAlignments();

                    // 比较内部数组
                    if (left._columnAlignments.Length != right._columnAlignments.Length) return false;
                    for (int i = 0; i < left._columnAlignments.Length; i++)
                    {
                        if (left._columnAlignments[i] != right._columnAlignments[i]) return false;
                    }
                }
            }
            return true;
        }
        public static bool operator !=(TablePage left, TablePage right)
        {
            return !(left == right);
        }
        #endregion
    }
}
