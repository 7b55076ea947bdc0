/*
 * Renders a table token as markup into a StringBuilder. The header row comes from the token's own
 * source text and each later row from GetLineText, with each line split into cells by
 * AddressHelper. Every cell is unescaped, formatted by ColumnFormatter.FormatCell and passed
 * through CleanupEscapes. When a reference is given, FindOffsetMatch converts its Start, End and
 * Cursor into positions inside each cell. Colours come from a PaletteSettings filled from the
 * parsed address, and debug mode adds identifiers and a caret marker.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using DocumentRendering.Sheets;

namespace DocumentRendering.Formatting
{
    public partial class Hyphenator
    {
        /// <summary>
        /// Appends the whole table in order: optional debug opener, optional leading caret, table
        /// opener, header row, body rows, closers, optional trailing caret and debug closer.
        /// </summary>
        private void AppendTable(StringBuilder builder, bool debug, CellReference reference, string source, MarkupToken token, Dictionary<string, string> attributes, string baseUrl, string theme, int? highlightIndex)
        {
            // Cell 0 of every split line is skipped and reads start at index 1, so columnCount
            // excludes it and one more entry.
            int columnCount = token.ColumnCount - 2;
            // The range is inclusive: FirstRow 10 and LastRow 13 give rowCount 4.
            int rowCount = token.LastRow - token.FirstRow + 1;
            AddressParts addressParts = AddressHelper.ParseAddress(source, out int startIndex, out int endIndex);
            PaletteSettings palette = new PaletteSettings();
            // Without parsed address parts the palette keeps the defaults from its constructor.
            if (addressParts != null)
            {
                palette.LoadColors(addressParts);
            }

            if (debug)
            {
                builder.Append(string.Concat(new string[] { DecodeString("", "QÚó\u0018svT\u0081¼âU£}"), TableName, DecodeString("]¦äð¦\u0080", "yÝk¼Ä´Ý+ôFG"), $"{RowKeyName}{token.FirstRow}", DecodeString("\u0011\u0004", "\u00A02\u001DClý£") }));
            }
            // On the first row, a caret at column 0 is emitted before the table, and any other
            // column places it after the table (see the matching check further down).
            if (debug && reference != null && !reference.IsEmpty && reference.Position.Row == token.FirstRow && reference.Position.Column == 0)
            {
                builder.Append(RenderCaretStyle(highlightIndex));
                builder.Append(RenderCaretMarker(highlightIndex));
            }
            builder.Append(DecodeString("|3/70\u0006J\u0002\u000C\u0006êè©¹", "Á\u001Bíu\u0097") + StyleAttribute(DecodeString("", "\u0099üõÖ\u000EÅ´"), palette.AccentColor) + StyleAttribute(DecodeString(">\u000B\u0007\u001D\u000Bº", "øq\u0006ì¶o«JÖÚ"), palette.BaseColor) + StyleAttribute(DecodeString("", "Ã)GC\u0010Q\u008EÛé]Ý¥+¸º\u0004"), palette.HeaderColor) + DecodeString("éì", ";\u0082k¢¨n"));
            builder.Append(DecodeString("\u009CÓÆÐÝ§ô", "\u0005'7=\u001BP"));
            string rowId = "";
            if (debug)
            {
                rowId = string.Concat(new string[] { DecodeString("a+#7.\u0017VP", ""), SpanClassPrefix, DecodeString("38vB\u0010\u0016", ""), $"{ColumnPrefix}{token.FirstRow}", DecodeString("<", "\u000B\n[\u00ADw;J&\u001E\"å\u0014\u008C\u00A0É") });
            }
            builder.Append(DecodeString("&UZ", "K\":r¨u\u009AÝ\u0099W") + rowId + DecodeString("\u009B", "\u009B3ua>Ö\u0091"));
            string[] cells = AddressHelper.SplitCells(source, false);
            int[] offsets = AddressHelper.GetCellOffsets(source, false);
            // Lines with fewer cells than columnCount leave the missing columns out instead of
            // padding them.
            for (int column = 0; column < columnCount; column++)
            {
                if (cells.Length > column + 1)
                {
                    string cellId = "";
                    if (debug)
                    {
                        cellId = string.Concat(new string[] { DecodeString("\u0082ÊÜÖÍ¶ññ", "±âé$6Q"), ParameterPrefix, DecodeString("ÓØic37", "ÌGÄ\u0019\u007F"), $"{ItemIndexLabel}{column + 1}", DecodeString("}", "\u008D=á²9K|æ\u008CÕ") });
                    }
                    string cell = cells[column + 1];
                    // LookupIndex returning -1 means no entry, which gives an empty string. Any
                    // other value is wrapped between two decoded fragments.
                    string indexStyle = palette.LookupIndex(column + 1) == -1 ? "" : string.Concat(DecodeString("5 4#6_", "§mÉcÆZ"), $"{palette.LookupIndex(column + 1)}", DecodeString("cb\u001A", "ùÒ\n<~ÏFg"));
                    string style = StyleAttribute(DecodeString("OUX).\"8+\u000B\u0008^\u0019îäàä§", "ûU\u0018Ãà*G®\n\u001B"), palette.SubHeaderColor) + StyleAttribute(DecodeString("Ò×Ó©¿î", "¾¨¢§5\u0085\u0015Û"), palette.TextColor) + StyleAttribute(DecodeString("xNZKSO~kc)\u0018G\u001D\u001A\u0010êî", "Ë\u0003\u00156Äð"), palette.LinkColor) + indexStyle;
                    // If every style part came out empty, a plain opener is used and no style text
                    // is added.
                    if (style.Length > 0)
                    {
                        builder.Append(DecodeString("", "kQjLe¶\u001A") + style + DecodeString("&", "'kX\u0019Â¥Ñ\u0089ïðÇBÜ\u001F") + cellId + DecodeString("H", "ËhÎs\u0087"));
                    }
                    else
                    {
                        builder.Append(DecodeString("\u00065 ", "Ïv-Æ.\u009B") + cellId + DecodeString("3", "q\u0003DTépºæÏ`Æ"));
                    }
                    CellReference cellReference = null;
                    // Each of Start, End and Cursor is mapped on its own. Any that lies outside
                    // this cell becomes TextPosition.Empty, so FormatCell receives a reference for
                    // every cell.
                    if (reference != null)
                    {
                        cellReference = new CellReference(new SheetApplication
                        {
                            Start = FindOffsetMatch(reference.Start, token.FirstRow, offsets, column, cell),
                            End = FindOffsetMatch(reference.End, token.FirstRow, offsets, column, cell),
                            Cursor = FindOffsetMatch(reference.Cursor, token.FirstRow, offsets, column, cell)
                        });
                    }
                    string html = ColumnFormatter.FormatCell(AddressHelper.Unescape(cell, null), debug, cellReference, attributes, baseUrl, theme);
                    // FormatCell output must pass through CleanupEscapes before it is appended, so
                    // the prefix rewriting reaches every cell.
                    html = CleanupEscapes(html);
                    builder.Append(html);
                    builder.Append(DecodeString("\u0087í½¸é", "p\u000FõFæÁ]\u008B"));
                }
            }
            builder.Append(DecodeString("Ä/s|+", "·\r'\rì\u001C0\r\u0098º"));
            builder.Append(DecodeString("?%epzGI\n", "\u0012\u0002\u000Bã£¦0ÌoqÀ£å"));
            builder.Append(DecodeString("l#<\n\u0008\nD", ""));
            // Starting at 1 skips FirstRow, which was already rendered from source as the header
            // row.
            for (int rowOffset = 1; rowOffset < rowCount; rowOffset++)
            {
                int row = token.FirstRow + rowOffset;
                rowId = "";
                if (debug)
                {
                    rowId = string.Concat(new string[] { DecodeString("", "lj\u0016m\u0094"), SpanClassPrefix, DecodeString("åî¼¸ÞÈ", ""), $"{ColumnPrefix}{row}", DecodeString("\u001B", "") });
                }
                // Row openers alternate: odd offsets use the plain opener and even offsets add the
                // BorderColor style. With FirstRow 10, rows 11 and 13 are plain and row 12 gets
                // the border style.
                if (rowOffset % 2 != 0)
                {
                    builder.Append(DecodeString("\u009EÝÂ", "Ùî«.¾¦®pî") + rowId + DecodeString("Â", "\u00802Üm\u009B¶\u00ADS\u00A0ñ"));
                }
                else
                {
                    builder.Append(DecodeString("\"Q^\u0013I51#3`F", "ÂÀ\u009Bþ×=") + StyleAttribute(DecodeString("²¶½\u008E\u008B\u0081\u0095wgt:}J@\\H{", "ß\u008AñtI\u009F8i"), palette.BorderColor) + DecodeString("Û", "FåÞîbÔ") + rowId + DecodeString("y", "Æ\u0008l\u000C¢Ë+¬("));
                }
                string lineText = GetLineText(row);
                // Cells and offsets are recomputed for each row, so the offsets passed to
                // FindOffsetMatch always belong to the line being rendered.
                cells = AddressHelper.SplitCells(lineText, false);
                offsets = AddressHelper.GetCellOffsets(lineText, false);
                for (int column = 0; column < columnCount; column++)
                {
                    if (cells.Length > column + 1)
                    {
                        string cell = cells[column + 1];
                        string cellId = "";
                        if (debug)
                        {
                            cellId = string.Concat(new string[] { DecodeString("I\u0013\u001B\u001Föÿ®¸", "ôþ¹»\u0007ÁV\u00A0\u0081¶"), ParameterPrefix, DecodeString("Z_ïé©¹", "CÆ>0á"), $"{ItemIndexLabel}{column + 1}", DecodeString("Î", "") });
                        }
                        // The first body column is styled with NoteColor, TotalColor and
                        // FooterColor, and the other columns only with HeaderColor.
                        if (column == 0)
                        {
                            builder.Append(DecodeString("", "\u0088\u001D³êîÕñÖ&P\u0013M¯") + StyleAttribute(DecodeString("\u0094\u009CfgthN]AR\u0010'$>6\u0012]", "óÝ\u001A\u000B½\u0010"), palette.NoteColor) + StyleAttribute(DecodeString("273\t\u001FN", "òRâ)\u0097iD"), palette.TotalColor) + StyleAttribute(DecodeString("ÏÛÉ¦¬¢íï\u0095\u0094Ó\u0089meys", ""), palette.FooterColor) + DecodeString("N", "pdÚ¼\u0018U\tÍâ\t$K\u0094") + cellId + DecodeString("é", ""));
                        }
                        else
                        {
                            builder.Append(DecodeString(".mD\u0007]AE//lz", "Â\u00AD¶ê²Ý>÷Î\u0099") + StyleAttribute(DecodeString("", "GEÔ(¹MqBx"), palette.HeaderColor) + DecodeString("J", "IÂ\u0013I¶Â%H\\") + cellId + DecodeString("7", "TscÝ×"));
                        }
                        CellReference cellReference = null;
                        if (reference != null)
                        {
                            cellReference = new CellReference(new SheetApplication
                            {
                                Start = FindOffsetMatch(reference.Start, row, offsets, column, cell),
                                End = FindOffsetMatch(reference.End, row, offsets, column, cell),
                                Cursor = FindOffsetMatch(reference.Cursor, row, offsets, column, cell)
                            });
                        }
                        string html = ColumnFormatter.FormatCell(AddressHelper.Unescape(cell, null), debug, cellReference, attributes, baseUrl, theme);
                        html = CleanupEscapes(html);
                        builder.Append(html);
                        builder.Append(DecodeString("MW\u000Bâ³", "Ò!ê\u0092\u000C9\u0083r"));
                    }
                }
                builder.Append(DecodeString("·½íÒ\u0099", "{«^\u0006¥\u0001+×Ï"));
            }
            builder.Append(DecodeString("", ""));
            builder.Append(DecodeString("µ¿ãÿÇÀÖ\u0084", "\u009D¶iË"));
            // This is the counterpart of the earlier caret check, so a given reference produces at
            // most one caret.
            if (debug && reference != null && !reference.IsEmpty && reference.Position.Row == token.FirstRow && reference.Position.Column != 0)
            {
                builder.Append(RenderCaretStyle(highlightIndex));
                builder.Append(RenderCaretMarker(highlightIndex));
            }
            if (debug)
            {
                builder.Append(DecodeString("39yM]\u000C", "JqzØÙ\u001B\u0008\u00077x$"));
            }
        }

        /// <summary>
        /// Runs two Replace passes in order. The first rewrites a decoded lead plus ColumnPrefix
        /// into a decoded lead plus ClassPrefix. The second rewrites SpanClassPrefix wrapped in
        /// decoded text into ListSeparator wrapped in decoded text.
        /// </summary>
        private string CleanupEscapes(string html)
        {
            return html.Replace(DecodeString("Þoi)9", "Û\r8ÝD\u0097å#'zbê") + ColumnPrefix, DecodeString("\u0016T vp", "") + ClassPrefix).Replace(DecodeString("", "!)Ok:\u0098ufR\u0013áú\u0012") + SpanClassPrefix + DecodeString("ø", "ì\u008Cûe"), DecodeString("Í\u0097\u0097byb%=", "") + ListSeparator + DecodeString("w", "Õ:½\u0087³åÆ2"));
        }

        /// <summary>
        /// Maps a line-level position to a position inside one cell. The row is the count of
        /// separators before the caret within the cell, and the column is relative to the segment
        /// after the last of those separators.
        /// </summary>
        private TextPosition FindOffsetMatch(TextPosition position, int row, int[] offsets, int index, string cellText)
        {
            // The increment skips the leading cell, so index lines up with the cells[column + 1]
            // used by the caller. offsets must therefore hold at least index + 2 entries.
            index++;
            // Matches only when the position is on this row and its column falls in the half-open
            // range from this cell's offset up to the next one.
            if (position.Row == row && offsets[index] <= position.Column && offsets[index + 1] > position.Column)
            {
                int cellIndex = 0;
                int offset = position.Column - offsets[index];
                MatchCollection matches = AddressHelper.SeparatorRegex.Matches(cellText);
                int lastSeparator = -1;
                foreach (Match match in matches)
                {
                    // Separators at or after the caret stop the count. Example: offset 4 with
                    // separator matches at 1 and 6 gives cellIndex 1 and lastSeparator 1.
                    if (match.Groups[1].Index >= offset)
                    {
                        break;
                    }
                    cellIndex++;
                    lastSeparator = match.Groups[1].Index;
                }
                if (lastSeparator != -1)
                {
                    // Continuing that example, the offset becomes 4 - (1 + Separator.Length). With
                    // no earlier separator the offset stays relative to the cell start and
                    // cellIndex stays 0.
                    offset -= lastSeparator + AddressHelper.Separator.Length;
                }

                return new TextPosition(cellIndex, offset);
            }

            // Positions on other rows or in other cells yield TextPosition.Empty.
            return TextPosition.Empty;
        }
    }
}
