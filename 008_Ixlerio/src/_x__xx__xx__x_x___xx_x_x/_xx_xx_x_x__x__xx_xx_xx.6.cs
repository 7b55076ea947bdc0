/*
 * Renders one table block into the builder. The first row's cells are split from headerLine, and
 * each later line of the block, read with GetLineText, becomes its own row. Each cell's text is
 * parsed by MarkdownLineParser, rendered by MarkdownRegexHelper.RenderHtml and passed through
 * _x_x_xx___xx____xxx__x_x before it is appended. Style values come from a
 * __x___x__xx_x__x__x__x_x filled from the label parsed out of headerLine, and
 * ____x_x___xxx__x__x_xxx_Attribute turns them into attribute text. When a selection is given,
 * MapToCell converts its Start, End and Caret into positions local to each cell, and withMarkup
 * adds line-tagged markers and cursor output at the block's start or end.
 */
using Ixlerio._xx__xxxx_xxxxx_xxx_____;

namespace Ixlerio._x__xx__xx__x_x___xx_x_x
{
    public partial class _xx_xx_x_x__x__xx_xx_xx
    {
        /// <summary>
        /// headerLine supplies the first row's cells while block.StartLine tags that row, and lines
        /// StartLine + 1 through EndLine come from GetLineText, so the output matches the block
        /// only when headerLine is that block's first line; cursorId is only passed on to the two
        /// cursor writers.
        /// </summary>
        private void _x___xxxxxxxxx_x_x_x__x_(
            System.Text.StringBuilder builder,
            bool withMarkup,
            SelectionStateSnapshot selection,
            string headerLine,
            __xxx___xxx_xx______x block,
            System.Collections.Generic.Dictionary<string,
                string> variables,
            string firstContext,
            string secondContext,
            int? cursorId)
        {
            // Cells are read at index column + 1, so entry 0 of each split is never used and two
            // slots drop out of the count; with ColumnCount 5 the loops read cells[1] to cells[3].
            int columnCount = block.ColumnCount - 2;
            // Both ends are inclusive: StartLine 10 and EndLine 13 give 4 rows, the header line
            // plus three body lines.
            int rowCount = block.EndLine -
                           block.StartLine + 1;
            // Only the returned label is used; both out values are discarded.
            MarkdownBlockLabel header = MarkdownLineParser
                ._x__x__x__xxxxx___xx_x_x(headerLine, out int _, out int _);
            __x___x__xx_x__x__x__x_x style = new __x___x__xx_x__x__x__x_x();
            // Without a label the style keeps whatever its constructor set.
            if (header != null)
            {
                style.Apply(header);
            }

            if (withMarkup)
            {
                // This opening fragment embeds block.StartLine after the _xxx______x__x____xxx
                // value.
                builder.Append(__xx_xx_x__xxx_x_xxx___("", ",\u001DXÃþp") + _xxxx_xx__x_____x__xx__ +
                               __xx_xx_x__xxx_x_xxx___("ûÀ\u008E\u008AÈÞ", "ÈãÐ\\\u0083õ6Éü¦Î") +
                               $"{_xxx______x__x____xxx}{block.StartLine}" +
                               __xx_xx_x__xxx_x_xxx___("1$", "¸#EñÍÇQE\u0099á°SÖ×"));
            }

            // Cursor output goes before the table only for a bare caret with no range, sitting at
            // column 0 of the block's first line; a range or any other column leaves it out.
            if (withMarkup && selection != null &&
                !selection.HasSelection &&
                selection._x_x__x____x_xxx__x_xx.Line ==
                block.StartLine &&
                selection._x_x__x____x_xxx__x_xx.Column == 0)
            {
                builder.Append(_____xxxx_xx_xx_____xxxx(cursorId));
                builder.Append(_____xxx_xx___x___x_x_xx(cursorId));
            }

            // The block-level fragment takes three style values through
            // ____x_x___xxx__x__x_xxx_Attribute, in a fixed order.
            builder.Append(__xx_xx_x__xxx_x_xxx___("4{w\u007FHN\u0012J4>\"0aA", "") +
                           ____x_x___xxx__x__x_xxx_Attribute(__xx_xx_x__xxx_x_xxx___("", ""), style._x__xx_x_x____x_x__xxxx) +
                           ____x_x___xxx__x__x_xxx_Attribute(__xx_xx_x__xxx_x_xxx___("ÇÄÞÖ²ý", "ÒÄ)ãåÍ?ä\u0015án"),
                               style._____xx_xxx_x__xx___x_xx) +
                           ____x_x___xxx__x__x_xxx_Attribute(__xx_xx_x__xxx_x_xxx___("", ""),
                               style._____x___x__x___xx_x___x) + __xx_xx_x__xxx_x_xxx___("êñ", "\u0087aúä(Z1%"));
            builder.Append(__xx_xx_x__xxx_x_xxx___("", "'X¸«½x"));
            // Stays empty without markup, so the row fragment then gets no extra attribute text.
            string rowAttributes = "";
            if (withMarkup)
            {
                // Tags the header row with block.StartLine after _xx_x_xxx_________x___xx; body
                // rows use lineIndex the same way, and _x_x_xx___xx____xxx__x_x rewrites these
                // prefixes only inside cell output, never in these row tags.
                rowAttributes = __xx_xx_x__xxx_x_xxx___("1{sG^G\u0006`", "\u008BP\n+¸¡/") + _xx_x___xx___x_xx__xxx +
                                __xx_xx_x__xxx_x_xxx___("ÍÖ\u0094a11", ">Ä$ÈZ") +
                                $"{_xx_x_xxx_________x___xx}{block.StartLine}" +
                                __xx_xx_x__xxx_x_xxx___("«", "*#FõÇ\u0092}äFxÍuè\u0008\u0017j");
            }

            builder.Append(__xx_xx_x__xxx_x_xxx___("*iV", "b@\u009DÕ½YW`ø1è") + rowAttributes +
                           __xx_xx_x__xxx_x_xxx___("\u0005", "¶\"\u0097Ê c3X\u0003"));
            // Texts and offsets are split with the same flag so cells[i] and cellOffsets[i]
            // describe the same cell when MapToCell pairs them.
            string[] cells = MarkdownLineParser.SplitCells(headerLine, false);
            int[] cellOffsets = MarkdownLineParser.GetCellOffsets(headerLine, false);
            for (int column = 0; column < columnCount; column++)
            {
                // A line with fewer cells than the block's column count gets fewer cells in that
                // row; nothing is written for the missing ones.
                if (cells.Length <= column + 1)
                {
                    continue;
                }

                var headerClass = "";
                if (withMarkup)
                {
                    // Column numbers written here are 1-based, matching the cells index.
                    headerClass = __xx_xx_x__xxx_x_xxx___("\u009C\u00A0¦°«¬ÛÏ", "") + _xx__xx_xx______x_xx_x__ +
                                  __xx_xx_x__xxx_x_xxx___("&+{}\u001D\u0005", "ý\u008C8Ay^[ºÃ'ò©") +
                                  $"{_xx_x__xx_xx___x___xx_}{column + 1}" +
                                  __xx_xx_x__xxx_x_xxx___("\u0097", "´kc2\u0093b\u0012Ñê\u00A0@");
                }

                string cellText = cells[column + 1];
                // GetColumnWidth returns -1 when no width applies, and then no width text is
                // added; otherwise it is called a second time to format the value.
                string widthAttribute = style.GetColumnWidth(column + 1) == -1
                    ? ""
                    : __xx_xx_x__xxx_x_xxx___("hOI@Sx", "") + $"{style.GetColumnWidth(column + 1)}" +
                      __xx_xx_x__xxx_x_xxx___("`o%", "°q=°l{*ÛÆ");
                string attributes = ____x_x___xxx__x__x_xxx_Attribute(__xx_xx_x__xxx_x_xxx___("\u0003\t\u000C\u001D\u001Aöäç÷Ä\u008AÍÚÐ¬¸ë", "£Qï|ã\u009F@ã"),
                                        style.__x__x__xxx__xxx_xxx_xx) +
                                    ____x_x___xxx__x__x_xxx_Attribute(__xx_xx_x__xxx_x_xxx___("", "Í+Á6ë\u008BH\u0010"), style.__x_x_xxxx____xxxx__x) +
                                    ____x_x___xxx__x__x_xxx_Attribute(__xx_xx_x__xxx_x_xxx___("\u00AD¹¯\u0080\u008E\u0080Ã!9\u007Fn=WD^P$", "á1rJLB"),
                                        style._x_____x____xx___xx_x_) + widthAttribute;
                // When all three attribute texts and the width are empty, a shorter opening form
                // without attribute text is written instead.
                if (attributes.Length > 0)
                {
                    builder.Append(__xx_xx_x__xxx_x_xxx___("", "çG8ð£wõ-") + attributes +
                                   __xx_xx_x__xxx_x_xxx___("Ð", "`ëñ´.D£ç<L") + headerClass +
                                   __xx_xx_x__xxx_x_xxx___("\u0088", ""));
                }
                else
                {
                    builder.Append(__xx_xx_x__xxx_x_xxx___("P\u0007\u0012", "¶JvôÉ[z³ä¶") + headerClass +
                                   __xx_xx_x__xxx_x_xxx___("\u008A", "K$\u000C9ÏÃ¨¾\u008D\u008D(®"));
                }

                // Each cell gets its own snapshot so rendering sees the selection in that cell's
                // own coordinates; parts of the selection outside the cell become
                // ____xxx_xx__x_x__xxx____.None.
                SelectionStateSnapshot cellSelection = null;
                if (selection != null)
                {
                    cellSelection = new SelectionStateSnapshot(new __xx___xx_xx_x_____x_xx
                    {
                        Start = MapToCell(selection
                            .Start, block.StartLine, cellOffsets, column,
                            cellText),
                        End = MapToCell(selection
                            .End, block.StartLine, cellOffsets, column, cellText),
                        Caret = MapToCell(selection
                            .Caret, block.StartLine, cellOffsets, column, cellText)
                    });
                }

                // The selection was mapped against the raw cellText, before
                // _xxxxxx_x__xx__xxx__x_x_ parses it for rendering.
                string cellHtml = MarkdownRegexHelper.RenderHtml(
                    MarkdownLineParser._xxxxxx_x__xx__xxx__x_x_(cellText, null), withMarkup, cellSelection, variables,
                    firstContext, secondContext);
                // Rewrites prefixes inside the cell's output so they differ from the ones this
                // method uses for its own row tags.
                cellHtml = _x_x_xx___xx____xxx__x_x(cellHtml);
                builder.Append(cellHtml);
                builder.Append(__xx_xx_x__xxx_x_xxx___("èô\u0096\u0081Î", "]F`ÐV·x["));
            }

            builder.Append(__xx_xx_x__xxx_x_xxx___("\u0002j8!d", "¥Ð×ï&Th"));
            builder.Append(__xx_xx_x__xxx_x_xxx___("\n\u00120#78\u0004Y", "\u00ADE¸\u008A#ýÈ"));
            builder.Append(__xx_xx_x__xxx_x_xxx___("", "u\u00995\u0097øÈ"));
            // Row 0 is the header line, so body rows start at 1 and lineIndex runs from StartLine
            // + 1 to EndLine.
            for (int row = 1; row < rowCount; row++)
            {
                int lineIndex = block.StartLine + row;
                rowAttributes = "";
                if (withMarkup)
                {
                    rowAttributes = __xx_xx_x__xxx_x_xxx___("", "\u0005Wr¡WzíÝ\u0087ï") + _xx_x___xx___x_xx__xxx +
                                    __xx_xx_x__xxx_x_xxx___("Þ$bv$\u0002", "qÄýÈ\r_k\u009C°ª\u001C") +
                                    $"{_xx_x_xxx_________x___xx}{lineIndex}" + __xx_xx_x__xxx_x_xxx___("Õ", "");
                }

                // Odd rows (the first, third and so on body line) get the plain opener; even rows
                // add the style's _x_xx_x__xxx_xx_xx_x__xx attribute, so rows alternate.
                if (row % 2 != 0)
                {
                    builder.Append(__xx_xx_x__xxx_x_xxx___("S\u0002\u000F", "") + rowAttributes +
                                   __xx_xx_x__xxx_x_xxx___("ö", ""));
                }
                else
                {
                    builder.Append(__xx_xx_x__xxx_x_xxx___("", "\u007Fó(´õ\u008CN") +
                                   ____x_x___xxx__x__x_xxx_Attribute(__xx_xx_x__xxx_x_xxx___("", ""), style._x_xx_x__xxx_xx_xx_x__xx) +
                                   __xx_xx_x__xxx_x_xxx___("\0", "ýauMý") + rowAttributes +
                                   __xx_xx_x__xxx_x_xxx___("¾", ""));
                }

                string line = GetLineText(lineIndex);
                // cells and cellOffsets are replaced for each line, so every body line's columns
                // are located from its own text rather than the header's.
                cells = MarkdownLineParser.SplitCells(line, false);
                cellOffsets = MarkdownLineParser.GetCellOffsets(line, false);
                for (int column = 0; column < columnCount; column++)
                {
                    if (cells.Length <= column + 1)
                    {
                        continue;
                    }

                    string cellText = cells[column + 1];
                    var cellClass = "";
                    if (withMarkup)
                    {
                        cellClass = __xx_xx_x__xxx_x_xxx___("³ùÍÉÜÅ\u0080æ", "vÞ~¿\u009C5³\u0083Û\u0005z¾Ì`") + _xx__xx_xx______x_xx_x__ +
                                    __xx_xx_x__xxx_x_xxx___("Ù#cu%=", "2¹¡n@\u000FÀ\u00186ÛÒ") +
                                    $"{_xx_x__xx_xx___x___xx_}{column + 1}" + __xx_xx_x__xxx_x_xxx___("P", "");
                    }

                    // Only the first column carries these three style values; other columns get
                    // only _____x___x__x___xx_x___x, the same value used on the block fragment.
                    if (column == 0)
                    {
                        builder.Append(__xx_xx_x__xxx_x_xxx___("\u001CSJ\u0015O73==bD", "") +
                                       ____x_x___xxx__x__x_xxx_Attribute(__xx_xx_x__xxx_x_xxx___("ûÁÄÅÒÎ¬¿¿¼ò\u0085\u0082\u0098\u0094q0", "4kS¦\u0084æêÌnS"),
                                           style._x_x____xxxx_xx__xxxx_) +
                                       ____x_x___xxx__x__x_xxx_Attribute(__xx_xx_x__xxx_x_xxx___("", "¡Èqøe¸Õ7"),
                                           style.____x_x_x_x_xxxxxxx_xxx_) +
                                       ____x_x___xxx__x__x_xxx_Attribute(__xx_xx_x__xxx_x_xxx___("", "Ø¯r\u008Ca"),
                                           style.__x_xxxx__x______xx__x__) + __xx_xx_x__xxx_x_xxx___("C", "") + cellClass +
                                       __xx_xx_x__xxx_x_xxx___("\u009D", ""));
                    }
                    else
                    {
                        builder.Append(__xx_xx_x__xxx_x_xxx___("", "ñô1Ë\u0001\u0014") +
                                       ____x_x___xxx__x__x_xxx_Attribute(__xx_xx_x__xxx_x_xxx___("", "±\u008B\u0002A*èû"),
                                           style._____x___x__x___xx_x___x) + __xx_xx_x__xxx_x_xxx___("û", "") + cellClass +
                                       __xx_xx_x__xxx_x_xxx___("Þ", ""));
                    }

                    SelectionStateSnapshot cellSelection = null;
                    if (selection != null)
                    {
                        cellSelection = new SelectionStateSnapshot(new __xx___xx_xx_x_____x_xx
                        {
                            Start = MapToCell(selection
                                .Start, lineIndex, cellOffsets, column, cellText),
                            End = MapToCell(selection
                                .End, lineIndex, cellOffsets, column, cellText),
                            Caret = MapToCell(selection
                                .Caret, lineIndex, cellOffsets, column, cellText)
                        });
                    }

                    string cellHtml =
                        MarkdownRegexHelper.RenderHtml(
                            MarkdownLineParser._xxxxxx_x__xx__xxx__x_x_(cellText, null), withMarkup, cellSelection, variables,
                            firstContext, secondContext);
                    cellHtml = _x_x_xx___xx____xxx__x_x(cellHtml);
                    builder.Append(cellHtml);
                    builder.Append(__xx_xx_x__xxx_x_xxx___("KQñè\u00AD", "¨©\u0004!<ê\u000Còð<"));
                }

                builder.Append(__xx_xx_x__xxx_x_xxx___("òú¨\u0091Ô", "qÍ1^\u001B_ì@¯¼<R"));
            }

            builder.Append(__xx_xx_x__xxx_x_xxx___("ÛÁ\u0081\u009Ekok'", "·TäöEßõ³¥i"));
            builder.Append(__xx_xx_x__xxx_x_xxx___("[A\u0001\u001Dáæô¦", "pdá°ûÍæA4\u0008\u0081ÖgM"));
            // Mirrors the start check: a bare caret at the end of the last line, where Column
            // equals that line's length, puts the cursor output after the table.
            if (withMarkup && selection != null &&
                !selection.HasSelection &&
                selection._x_x__x____x_xxx__x_xx.Line ==
                block.EndLine &&
                selection._x_x__x____x_xxx__x_xx.Column == GetLineText(block.EndLine).Length)
            {
                builder.Append(_____xxxx_xx_xx_____xxxx(cursorId));
                builder.Append(_____xxx_xx___x___x_x_xx(cursorId));
            }

            // Closes what the withMarkup fragment at the top opened, so both appear only with
            // markup.
            if (withMarkup)
            {
                builder.Append(__xx_xx_x__xxx_x_xxx___("ÚÂ\u0090\u0092u4", "ÎuËÖo\u0015"));
            }
        }

        /// <summary>
        /// Swaps two prefixes, each built from a fixed fragment plus a field, for replacements: the
        /// first pairs _xx_x_xxx_________x___xx with _x_xx_x___x__xx______x_x, the second wraps
        /// _xx_x___xx___x_xx__xxx and yields _xxx____x__x_xx_x_xxx___; the second Replace runs on
        /// the result of the first.
        /// </summary>
        private string _x_x_xx___xx____xxx__x_x(string html)
        {
            return html
                .Replace(__xx_xx_x__xxx_x_xxx___("I\u0019\u0013C§", "¡>!h\u0092\u0080") + _xx_x_xxx_________x___xx,
                    __xx_xx_x__xxx_x_xxx___("¤âö¤\u0082", "Hkfjóø\u008A") + _x_xx_x___x__xx______x_x)
                .Replace(__xx_xx_x__xxx_x_xxx___("\u0087ÍÙÝ°¹ìú", "©ªkç\u00A0\u0013\u008F") + _xx_x___xx___x_xx__xxx +
                         __xx_xx_x__xxx_x_xxx___("{", "\u0002*ò:"),
                    __xx_xx_x__xxx_x_xxx___("ºÂÄÎÅÎùé", "\u0083t2pû") + _xxx____x__x_xx_x_xxx___ +
                    __xx_xx_x__xxx_x_xxx___("k", ""));
        }

        /// <summary>
        /// Converts a document position into a cell-local one, or returns None when it lies outside
        /// this cell; the result's Line counts regex matches before the position and its Column is
        /// the distance past the last of them.
        /// </summary>
        private ____xxx_xx__x_x__xxx____ MapToCell(____xxx_xx__x_x__xxx____ position,
            int lineIndex,
            int[] offsets, int columnIndex, string cellText)
        {
            // Shifts to the split index, since cells and offsets keep an extra leading entry;
            // offsets must also hold an entry at columnIndex + 1 to bound the cell's end.
            columnIndex++;
            // The end bound is exclusive, so a position exactly at the next cell's offset belongs
            // to that next cell.
            if (position.Line == lineIndex &&
                offsets[columnIndex] <=
                position.Column &&
                offsets[columnIndex + 1] >
                position.Column)
            {
                var skip_offset = 0;
                // Example: offsets[columnIndex] 4 and Column 10 give max_width 6.
                int max_width = position.Column -
                                offsets[columnIndex];
                var matches = MarkdownLineParser._xx________xx_x_xx___x.Matches(cellText);
                int foundMaxSoFar = -1;
                foreach (System.Text.RegularExpressions.Match match in matches)
                {
                    // Matches come in order, so stopping at the first one at or past max_width
                    // leaves skip_offset as the count of matches before the position and
                    // foundMaxSoFar as the index of the last of them.
                    if (match.Groups[1].Index >= max_width)
                    {
                        break;
                    }

                    skip_offset++;
                    foundMaxSoFar = match.Groups[1].Index;
                }

                if (foundMaxSoFar != -1)
                {
                    // Continuing the example, one match with group index 2 and a
                    // __x__x_x___xxxx__x___x_ of length 1 give skip_offset 1 and max_width 6 - 3 =
                    // 3; with no match before the position the column stays relative to the cell
                    // start.
                    max_width -= foundMaxSoFar + MarkdownLineParser.__x__x_x___xxxx__x___x_.Length;
                }

                return new ____xxx_xx__x_x__xxx____(skip_offset, max_width);
            }

            // Positions on other lines or in other cells map to None.
            return ____xxx_xx__x_x__xxx____.None;
        }
    }
}
