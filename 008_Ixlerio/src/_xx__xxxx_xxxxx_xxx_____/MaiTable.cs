/*
 * Holds the geometry of a text table spanning lines StartLine to EndLine of a document, whose
 * columns are the cells that MarkupSyntax splits each line into. Column widths and alignments are
 * derived lazily from the line texts on first use and then cached, so later edits to those lines
 * are not reflected. Widths come from a width spec when one is set, otherwise from laying out each
 * cell's text. The width, offset and alignment helpers then feed GetCellRect, which maps a row and
 * column to a rectangle on the page. GetColumnIndex and GetCellRange map positions and cells back
 * to the text.
 */
namespace Ixlerio._xx__xxxx_xxxxx_xxx_____ {
    using System;

    using SkiaSharp;

    using MarkupSyntax = Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser;

    public class MaiTable : System.Object {
        /// <summary>
        /// Inclusive document line bounds of the table; the first line is also where alignments and
        /// the width spec are read.
        /// </summary>
        public int StartLine, EndLine;
        public int ColumnCount;//column set count
        public int LineSpan
        { get { return EndLine - StartLine + 1; } }
        /// <summary>
        /// Source of the line texts and the editing mode; the layout supplies measuring, line
        /// metrics and page width.
        /// </summary>
        Ixlerio._x__xx__xx__x_x___xx_x_x._xx_xx_x_x__x__xx_xx_xx document;
        _xxxx__x_____xxx__xxx_xx layout;

        /// <summary>
        /// Cached pixel widths per column, null until ComputeColumnWidths runs.
        /// </summary>
        int[] columnWidths;

        /// <summary>
        /// Stays null until GetColumnWidthSpec builds it, so ComputeColumnWidths and ShrinkFactor
        /// ignore any spec until that call.
        /// </summary>
        Ixlerio._x__xx__xx__x_x___xx_x_x.__x___x__xx_x__x__x__x_x columnWidthSpec;

        /// <summary>
        /// Returns the smallest ratio of computed width to wanted width over the inner columns,
        /// capped at 1. For example, a column given 60 pixels against a spec of 120 yields 0.5.
        /// </summary>
        public float ShrinkFactor {
            get {
                if(columnWidths == null) { ComputeColumnWidths(); }
                float factor = 1;
                // The first and last columns are skipped, so only inner columns can shrink the
                // factor.
                for(int column = 1; column < columnWidths.Length - 1; ++column) {
                    int width = columnWidths[column];
                    if(width > 0)
                        if(columnWidthSpec != null && columnWidthSpec.GetColumnWidth(column) > 0) {
                            if(width < columnWidthSpec.GetColumnWidth(column))
                                factor = Math.Min(factor,(float)width / columnWidthSpec.GetColumnWidth(column));

                        } else {
                            // Without a spec, a fixed layout metric serves as the wanted width.
                            if(width < MarkdownLayoutMetrics._xx_____x__xxxx___x_x)
                                factor = Math.Min(factor,(float)width / MarkdownLayoutMetrics._xx_____x__xxxx___x_x);
                        }
                }
                return factor;
            }
        }


        public MaiTable(
            int startLine,
            int endLine,
            int columnCount,//number of defined columns
            Ixlerio._x__xx__xx__x_x___xx_x_x._xx_xx_x_x__x__xx_xx_xx document,
            _xxxx__x_____xxx__xxx_xx layout
        ) {
            this.StartLine = startLine;
            this.EndLine = endLine;
            this.ColumnCount = columnCount;
            this.document = document;
            this.layout = layout;
        }


        /// <summary>
        /// Triggers the width computation on first call, so the layout must already be set.
        /// </summary>
        internal int GetColumnWidth(int column) {
            if(columnWidths == null) { ComputeColumnWidths(); }
            return columnWidths[column];
        }

        /// <summary>
        /// Shifts the table horizontally using the alignment of column 0. With a page width of 800
        /// and an inner width of 600, Right gives 200, Center gives 100 and anything else gives 0.
        /// </summary>
        internal int GetAlignXOffset() {
            if(AlignX == _xx_xxxx__x___x_xx_x_x_x.Right)
                return layout.__x_xxxxx_____x__xx____x - GetInnerWidth();
            if(AlignX == _xx_xxxx__x___x_xx_x_x_x.Center)
                return (layout.__x_xxxxx_____x__xx____x - GetInnerWidth()) / 2;
            return 0;

        }

        /// <summary>
        /// Sums the widths of columns 1 to column-1 on top of the alignment shift; the width of
        /// column 0 is never added.
        /// </summary>
        internal int GetRelativeColumnOffset(int column)
        { int offset = GetAlignXOffset(); for(int index = 1; index < column; ++index) { offset += GetColumnWidth(index); } return offset; }
        /// <summary>
        /// Adds only columns 1 to ColumnCount-2, leaving out the two edge columns.
        /// </summary>
        internal int GetInnerWidth()
        { int width = 0; for(int index = 1; index < ColumnCount - 1; ++index) { width += GetColumnWidth(index); } return width; }


        /// <summary>
        /// Adds the layout's height for each line of the table, one line per row.
        /// </summary>
        internal float GetTotalHeight() {
            float height = 0;
            for(int line = StartLine; line <= EndLine; ++line)
                height += layout.__xx__x_xxxxx__x__xx__.____x_____x____xxxxxxx(line);
            return height;
        }


        /// <summary>
        /// Index 0 is the alignment used for the whole table, through AlignX.
        /// </summary>
        internal _xx_xxxx__x___x_xx_x_x_x GetColumnAlignment(int column) {
            if(columnAlignments == null) { InitAlignments(); }
            return columnAlignments[column];
        }
        public _xx_xxxx__x___x_xx_x_x_x AlignX { get { return GetColumnAlignment(0); } }

        _xx_xxxx__x___x_xx_x_x_x[] columnAlignments;
        /// <summary>
        /// Reads one alignment per column from the cells of the first line; columns beyond the
        /// cells present get Default.
        /// </summary>
        void InitAlignments()//set default for align since not defined in file format
        {
            columnAlignments = new _xx_xxxx__x___x_xx_x_x_x[ColumnCount];
            string[] cells = MarkupSyntax.SplitCells(document.GetLineText(StartLine),false);
            for(int column = 0; column < ColumnCount; ++column) {
                if(cells.Length > column) { string spec; columnAlignments[column] = MarkupSyntax.ParseAlignment(cells[column],out spec); } else { columnAlignments[column] = _xx_xxxx__x___x_xx_x_x_x.Default; }
            }

        }



        /// <summary>
        /// Fills columnWidths. A column with a positive spec width takes it as is; otherwise its
        /// width is the widest laid-out cell text on any table line. The resulting widths are then
        /// padded, or scaled to fit the page.
        /// </summary>
        void ComputeColumnWidths() {//set the width of columns according to content and markup width property
            if(layout == null)
                throw new Exception(DecodeString("F?64)39=f95677:<K?218156","½M\u00837D3×`_"));
            columnWidths = new int[ColumnCount];
            int[] required = new int[ColumnCount];
            int totalWidth = 0;
            for(int column = 0; column < ColumnCount; column++) {
                if(columnWidthSpec != null && columnWidthSpec.GetColumnWidth(column) > 0) {
                    required[column] = columnWidthSpec.GetColumnWidth(column);
                    totalWidth += required[column];
                } else {
                    for(int line = StartLine; line <= EndLine; line++) {
                        string[] cells = MarkupSyntax.SplitCells(document.GetLineText(line),false);
                        string cellText;
                        // Lines with fewer cells count as an empty cell, so the column keeps at
                        // least its minimum width.
                        if(cells.Length > column) { cellText = cells[column]; } else { cellText = ""; }

                        // Inner columns start from a base minimum; the first and last columns
                        // start from zero.
                        float needed = layout.__xx_x______xxxxxx_xxx_ * MarkdownLayoutMetrics._xx_xx_x_x_xx__xxxx_xx__;
                        if(column == 0 || column == ColumnCount - 1)
                            needed = 0f;

                        _xx_xxxx__x___x_xx_x_x_x cellAlignment;
                        int level, contentStart, contentEnd;
                        float firstIndent, followingIndent, baseIndent;
                        // Parses the cell as a markup line to learn its indent levels, which widen
                        // the pieces measured below.
                        MarkupSyntax.GetIndents(
                            MarkupSyntax.ParseLineType(cellText,true,out cellAlignment,out level,out contentStart,out contentEnd,layout.__x_xxx_x_x____xx___x__.__xxxxxx__x_xx_x_x___x_.__x_x__x_x__x___x_x_xx),
                            MarkupSyntax.CountLeadingTabs(cellText),level,true,out firstIndent,out followingIndent,out baseIndent);

                        var pieces = new __xxxxxx_x________xx_x_<____x_x_xxx__xx_xxxx_x_>();
                        string[] parts;
                        // In this mode the cell text is split by a pattern first, and each part is
                        // laid out separately.
                        if(document.Mode == Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode._xx__xxx__x__xx_x_xx_xx_)
                            parts = MarkdownRegexHelper.Split(MarkupSyntax._xx________xx_x_xx___x,cellText,1,-1);
                        else
                            parts = new string[] { cellText };
                        foreach(string part in parts) {
                            __xxxxxx_x________xx_x_<____x_x_xxx__xx_xxxx_x_> laidOut = layout._x_xx_xx___x_xxxxx_(part,"","",layout.__x_xxxxx_____x__xx____x,StartLine,0,column,_xx_xxxx__x___x_xx_x_x_x.Default,layout.___xxx_xx__x__xxx__x____,-1);
                            foreach(____x_x_xxx__xx_xxxx_x_ piece in laidOut)
                                pieces._x_xx_x_x__x_xxx__x__x_(piece);
                            laidOut.___xx_x_xxx_x__xx_x_();
                        }

                        // The first piece, and each piece after one whose flag marks a paragraph
                        // end, uses the first-line indent; other pieces use the following indent.
                        // Both add the base indent.
                        bool paragraphStart = true;
                        foreach(____x_x_xxx__xx_xxxx_x_ piece in pieces) {
                            float indent = 0;
                            if(paragraphStart) {
                                paragraphStart = false;
                                indent += firstIndent * layout.__xx_x__x_xx__x__xx_xx__;
                            } else {
                                indent += followingIndent * layout.__xx_x__x_xx__x__xx_xx__;
                            }
                            indent += baseIndent * layout.__xx_x__x_xx__x__xx_xx__;
                            if(piece._x_x____xx_xxxx__xxxxx_)
                                paragraphStart = true;
                            // The extra 1 pixel is added to each measured piece before it is
                            // compared with the running maximum.
                            needed = Math.Max(layout._xxxx_xx___x_xx____xx_(piece,ColumnCount) + indent + 1f,needed);
                        }
                        required[column] = (int)Math.Max(required[column],needed);
                    }

                    totalWidth += required[column];
                }


            }
            // Padding is reserved on both sides of each inner column only.
            int innerColumns = ColumnCount - 2;
            int availableWidth = layout.__x_xxxxx_____x__xx____x - innerColumns * 2 * layout.___xxx_xxx__x_xx_xx_xxxx;
            // When everything fits, every column, edges included, gets its required width plus
            // both paddings.
            if(totalWidth <= availableWidth) {

                for(int column = 0; column < ColumnCount; ++column) { columnWidths[column] = required[column] + 2 * layout.___xxx_xxx__x_xx_xx_xxxx;
                }
            } else {
                // Otherwise each inner column is first raised to half the average inner width. For
                // example, a total of 300 over 3 inner columns gives a floor of 50. The inner
                // columns are then scaled down to the available width, and the edge columns keep
                // width 0.
                int minimumWidth = totalWidth / innerColumns / 2;
                totalWidth = 0;
                for(int column = 1; column < ColumnCount - 1; ++column) { required[column] = Math.Max(required[column],minimumWidth);
                    totalWidth += required[column]; }
                float scale = (float)availableWidth / totalWidth;
                for(int column = 1; column < ColumnCount - 1; ++column)
                    {
                    columnWidths[column] = (int)(required[column] * scale + 2*layout.___xxx_xxx__x_xx_xx_xxxx);
                }
            }

        }


        /// <summary>
        /// The row is relative to StartLine. Vertical bounds come from that line's top and height,
        /// and horizontal bounds come from the column offset plus two layout margins.
        /// </summary>
        internal SKRect GetCellRect(int column, int row) {
            float top = layout.__xx__x_xxxxx__x__xx__.__x_x_x_xxxx___xxx__xx_x(StartLine + row) +
                layout._xx_xx_x___xxxx_xxxx_xx;
            float bottom = top + layout.__xx__x_xxxxx__x__xx__.____x_____x____xxxxxxx(StartLine + row);
            float left = GetRelativeColumnOffset(column) + layout.___xxxxx_xxxx_x___x___xx + layout._x_x___xxx_x_xxxx_x_x___;
            float right = left + GetColumnWidth(column);
            return new SKRect(left,top,right,bottom);
        }


        /// <summary>
        /// Gives the row relative to StartLine, or -1 when the position lies outside the table.
        /// </summary>
        internal int GetRowIndex(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ position)
        { return (StartLine <= position.Line
                && EndLine >= position.Line) ? position.Line - StartLine : -1; }

        /// <summary>
        /// Determines on which column the layout component(marks,figures...) is spanning to allow scaling and alignment
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        internal int GetColumnIndex(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ position)
        {
            if(StartLine <= position.Line
                && EndLine >= position.Line) {
                // Offsets are the cell boundaries on the line. The result is the cell whose
                // boundary follows the position: with offsets [0,4,10] and column 6, index 2 is
                // the first larger offset, so 1 is returned.
                int[] offsets = MarkupSyntax.GetCellOffsets(document.GetLineText(position.Line),false);
                for(int index = 0; index < offsets.Length; ++index) {
                    if(position.Column < offsets[index]) {
                        return index - 1;

                    }
                }
                // Positions past the last boundary map to the last cell index.
                return offsets.Length - 2;
            } else
                return -1;
        }

        public Ixlerio._x__xx__xx__x_x___xx_x_x._x_x_xxx_xx_____xxx_x_x_ GetCellRange(int column, int row) {

            int line = StartLine + row;

            int[] offsets = MarkupSyntax.GetCellOffsets(document.GetLineText(line),false);

            // Clamping keeps offsets[column+1] inside the array for columns past the end of a
            // short row.
            column = Math.Min(column, offsets.Length - 3);

            // The range runs from the cell's start boundary up to one character before the next
            // boundary.
            return new Ixlerio._x__xx__xx__x_x___xx_x_x._x_x_xxx_xx_____xxx_x_x_(
                new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(line,offsets[column]), new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(line,offsets[column+1]-1));
        }

        /// <summary>
        /// Built once from a label parsed off the first line. If no label is found, the spec stays
        /// empty but is still cached.
        /// </summary>
        public Ixlerio._x__xx__xx__x_x___xx_x_x.__x___x__xx_x__x__x__x_x GetColumnWidthSpec() {
            if(columnWidthSpec == null) {

                columnWidthSpec = new Ixlerio._x__xx__xx__x_x___xx_x_x.__x___x__xx_x__x__x__x_x();
                Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownBlockLabel entry;
                int first, second;
                entry = MarkupSyntax._x__x__x__xxxxx___xx_x_x(document.GetLineText(StartLine),out first,out second);
                if(entry != null)
                    columnWidthSpec.Apply(entry);
            }
            return columnWidthSpec;
        }

        /// <summary>
        /// Parity is counted from StartLine, so the first line is even.
        /// </summary>
        internal bool IsOddLine(int line) { return ((line - (StartLine)) % 2 != 0); }
        internal __xx_x_x___xxxx___xx_xxx GetLineKind(int line) {
            // The first line returns one kind if any cell's spec text is non-empty and fails the
            // pattern, and another kind otherwise; later lines alternate by parity.
            if(line == StartLine) {
                foreach(string cell in MarkupSyntax.SplitCells(document.GetLineText(line),false)) {
                    string spec;
                    MarkupSyntax.ParseAlignment(cell,out spec);
                    if(spec.Length > 0
                            && !MarkupSyntax.__xxxx_x_xxx__xxxxxxx.IsMatch(spec))
                        return __xx_x_x___xxxx___xx_xxx.____x___xx___xxx;
                }
                return __xx_x_x___xxxx___xx_xxx._xx_xxx__x_________x__;
            }
            return (IsOddLine(line))?(__xx_x_x___xxxx___xx_xxx.__xxxx_x___xx___x___xx_x):(__xx_x_x___xxxx___xx_xxx.__xxxx__x__x___x_x_xxx_x);
        }

        /// <summary>
        /// Tables match when they have the same bounds and column count. Cached widths or
        /// alignments are compared too if either side has them, and the missing side is computed
        /// first, so comparing can change both operands.
        /// </summary>
        public static bool operator ==(MaiTable left, MaiTable right) {
            if(ReferenceEquals(left,right))
                return true;
            if(ReferenceEquals(left,null))
                return false;
            if(ReferenceEquals(right,null))
                return false;
            if(left.StartLine != right.StartLine || left.EndLine != right.EndLine || left.ColumnCount != right.ColumnCount)
                return false;
            if(left.columnWidths != null || right.columnWidths != null) {
                if(left.columnWidths == null) { left.ComputeColumnWidths(); }
                if(right.columnWidths == null) { right.ComputeColumnWidths(); }
                if(left.columnWidths.Length != right.columnWidths.Length)
                    return false;
                for(int index = 0; index < left.columnWidths.Length; ++index) {
                    if(left.columnWidths[index] != right.columnWidths[index])
                        return false;
                }
            }
            if(left.columnAlignments != null || right.columnAlignments != null) {
                if(left.columnAlignments == null) { left.InitAlignments(); }
                if(right.columnAlignments == null) { right.InitAlignments(); }
                if(left.columnAlignments.Length != right.columnAlignments.Length)
                    return false;
                for(int index = 0; index < left.columnAlignments.Length; ++index) {
                    if(left.columnAlignments[index] != right.columnAlignments[index])
                        return false;
                }
            }
            return true;
        }

        public static bool operator !=(MaiTable left, MaiTable right) {
            return !(left == right);
        }

        /// <summary>
        /// Rebuilds a string by XOR-ing each character with the sum of the key's first four
        /// characters plus 7 times its index, taken modulo 255. The key must therefore have at
        /// least four characters.
        /// </summary>
        private static string DecodeString(string encoded, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for(int index = 0; index < chars.Length; ++index) {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
