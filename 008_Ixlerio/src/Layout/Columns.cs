/*
 * Turns a columns block spanning several source lines into markup appended to a StringBuilder. The
 * first row's cells come from `source`, and each later line of the block, fetched with GetLine,
 * adds one more row. Every cell's text goes through ColumnsParser.PrepareCell,
 * MarkdownRenderer.RenderInline and then ReplaceRowMarkers. When an editor state is supplied,
 * MapToCell turns its document-level cursor and selection positions into positions local to each
 * cell, so inline rendering can show them. In interactive mode, extra id fragments and caret
 * markup are added around the block, rows and cells.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixlerio.Layout;

public partial class Columns
{
    /// <summary>
    /// Passes both arguments to WelreLio.EncodedStringTable.Decode and returns its result; every
    /// literal appended in this class goes through it.
    /// </summary>
    private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
	/// <summary>
	/// Appends the whole block to `builder` in one pass: an optional interactive wrapper, an
	/// optional leading caret, an opening section, the first row, a middle section, one row for
	/// each remaining line, closing text, an optional trailing caret and the wrapper's close.
	/// </summary>
	private void RenderColumns(
			StringBuilder builder,
			bool interactive,
			EditorState state,
			string source,
			Blocks.ColumnsBlock block,
			Dictionary<string, string> references,
			string documentPath,
			string assetsPath,
			int? viewIndex) {
        // Cells are read from index 1 to cellCount, so the first split entry is never rendered.
        // For example, ColumnCount 5 gives cellCount 3, and the loops read cells[1], cells[2] and
        // cells[3].
        int cellCount = block.ColumnCount - 2;
        int lineCount = block.EndLine - block.StartLine + 1;
        // Styling from parsed options is applied only when parsing returns non-null; otherwise the
        // styler keeps its defaults.
        ColumnsOptions options = ColumnsParser.ParseOptions(source, out int optionsStart, out int optionsLength);
        ColumnsStyler styler = new();
        if (options != null) {
            styler.Apply(options);
        }
        // This opening is appended only in interactive mode, and the matching close at the end is
        // guarded by the same flag, so the two stay paired.
        if (interactive) {
            builder.Append(DecodeString(":i}m\u0002J\\VM6qq", "") + _x_____xxxxx_xx_xx_xxx_ + DecodeString("\u0099â\u00A0´êü", "") + $"{_____xxx______xxxx_}{block.StartLine}" + DecodeString("\u000C\u000B", ""));
        }
        // The leading caret is drawn only when the visible caret sits at offset 0 of the block's
        // first line.
        if (interactive
            && state != null
            && !state.CaretHidden
            && state.Caret.Line == block.StartLine
            && state.Caret.Offset == 0) {
            builder.Append(RenderCaretStart(viewIndex));
            builder.Append(RenderCaret(viewIndex));
        }
        // Each Attribute call receives one styler value: the table class, the table style or the
        // extra attributes.
        builder.Append(DecodeString("È\u008Fbh}}?UYMW'tr", "") + Attribute(DecodeString("ÄÌ×Ð¥»¿¢°\u0081Á\u0090\u0095nfb-", "ßguéÑ¬Ò\u001CMØ"), styler.TableClass) + Attribute(DecodeString("O\\V.:u", "ç\u008EcRW\u008ED"), styler.TableStyle) + Attribute(DecodeString("\u00AEÎÝÛ¯Ê·ÕÁ", "æ½¼Àß«µ¹î\u0088ä"), styler.ExtraAttributes) + DecodeString("ÇÒ", ""));
        builder.Append(DecodeString("Áqdv{E\u0016", "µ_\u0002æ¼\u000CÑ-l/\u0096^\u00ADï"));
        // The id fragment stays empty outside interactive mode, so non-interactive output carries
        // no ids.
        string rowId = "";
        if (interactive) {
            rowId = DecodeString("¡ëã÷î×\u0096\u0090", "ðhGàTU{")
                + __x_xx__xx__xxx___xxx_xx + DecodeString("qz\u0008\u000CRT", "²=<'D$/¹e\u00ADNË")
                + $"{_xxxxxx___xx_x_x___xx}{block.StartLine}"
                + DecodeString("[", "");
        }
        builder.Append(DecodeString("_\u001E\u0003", "è6Îuz\u0093æ¡@\u0003") + rowId + DecodeString("å", "~\u0086¡5/qÍ"));
        // The first row is split from `source`, while later rows are split from GetLine of their
        // own line; cells and offsets are reassigned for each row.
        string[] cells = ColumnsParser.SplitCells(source, false);
        int[] cellOffsets = ColumnsParser.GetCellOffsets(source, false);
        for (int column = 0; column < cellCount; column++) {
            // A row with fewer cells than cellCount simply omits the missing cells rather than
            // padding them.
            if (cells.Length > column + 1) {
                string cellId = "";
                if (interactive) {
                    cellId = DecodeString("\u0015_/+\"+bD", "\u0002fô×\u0015ôæñ\t") + ____xx___x__x_x__xxxxxx_
                        + DecodeString("ÖÛjn,:", "Ã)DÃß-FQ\u001Fc9") + $"{__x__x_xxxx_x__xx_x_xx_x}{column + 1}"
                        + DecodeString("\u00AD", "1Ë\u0088\nÞ\u0096");
                }
                string cell = cells[column + 1];
                // A width fragment is added only when ColumnWidth does not return -1; it is looked
                // up by the same index as the cell, column + 1.
                string widthStyle = styler.ColumnWidth(column + 1)
                    == -1 ? "" : DecodeString("ÆÑÛ²¥î", "") + $"{styler.ColumnWidth(column + 1)}" + DecodeString("çæ\u009E", "\u000C÷g,\u0005a");
                string headerAttributes = Attribute(DecodeString("\u0088\u0090\u009Bk`|ziMN\u001C[P*\"&a", "êØÈ^LTI´+~OªQðDk"), styler.HeaderClass) + Attribute(DecodeString("LYQ+9h", "1¬\u0006Kb© ¯"), styler.HeaderStyle) + Attribute(DecodeString("±\u00A2×Þ\u00B1Ð\u0099À", "ñÆ¶Ý¼÷¼¢ú\u008CÜ\u0091Y2"), styler.HeaderAttributes) + widthStyle;
                // When the class, style, attributes and width fragments all come out empty, a
                // shorter opening without them is used.
                if (headerAttributes.Length > 0) {
                    builder.Append(DecodeString("¤ëÎ\u008DÇÏ»¥µêü", "") + headerAttributes
                        + DecodeString("?", "") + cellId + DecodeString("s", "Ø1ôNÐ.oËZ\u0087Æ"));
                }
                else {
                    builder.Append(DecodeString("\u0018_Z", "") + cellId + DecodeString("ø", ""));
                }
                // Without an editor state, cellState stays null and RenderInline gets no cursor or
                // selection.
                EditorState cellState = null;
                if (state != null) {
                    // The first-row cells are mapped against block.StartLine. A position outside
                    // this cell maps to TextPosition.None.
                    cellState = new EditorState(new EditorStateData()
                    {
                        Cursor = MapToCell(state.Cursor
                            , block.StartLine, cellOffsets, column, cell),
                        SelectionStart = MapToCell(state.SelectionStart
                            , block.StartLine, cellOffsets, column, cell),
                        SelectionEnd = MapToCell(state.SelectionEnd
                            , block.StartLine, cellOffsets, column, cell)
                    });
                }
                string cellHtml = MarkdownRenderer.RenderInline(ColumnsParser.PrepareCell(cell, null), interactive, cellState, references, documentPath, assetsPath);
                // Marker replacement runs on every rendered cell, first row and later rows alike.
                cellHtml = ReplaceRowMarkers(cellHtml);
                builder.Append(cellHtml);
                builder.Append(DecodeString("²\u0095²", "̺×°í±"));
            }
        }
        builder.Append(DecodeString("çÍ\u009D\u0082É", ""));
        builder.Append(DecodeString("\u007Fe%0:\u0007\tJ", "^OÃÑð"));
        builder.Append(DecodeString("\u000FN#'+/c", "Å]\u001Dòfí"));
        // Row 0 is the first row rendered above, so this loop starts at 1 and covers lines
        // StartLine + 1 through EndLine.
        for (int row = 1;
             row < lineCount;
             row++) {
            int line =
                block.StartLine + row;
            // The id is reset for each row so the value from the previous row is never reused.
            rowId = "";
            if (interactive) {
                rowId = DecodeString("2zLF]F\u0001a", "")
                    + __x_xx__xx__xxx___xxx_xx
                    + DecodeString("ôý\u008D\u008FÏÛ", "}R\u0099mê[Ê")
                    + $"{_xxxxxx___xx_x_x___xx}{line}" + DecodeString("7", " \u0018¤8æ;/\tAPX\u0091");
            }
            // Odd row numbers (1, 3, 5 …) get the plain opening; even ones (2, 4 …) also carry
            // styler.AlternateRowClass.
            if (row % 2 != 0) {
                builder.Append(DecodeString("\u001CS\\", "ÏmA¡}ß¦g«¸`") + rowId + DecodeString("¶", ""));
            }
            else {
                builder.Append(DecodeString("\u009AÙÆ\u009B±½©»»ØÎ", "ûûJde½eUy\u0005¨") + Attribute(DecodeString("gmpqFZ@CS f16\u000C\u0008\u001CO", "¯\u0094\u0086:{[é"), styler.AlternateRowClass) + DecodeString("w", "$'Oº\u009E}ÎÎÁ") + rowId + DecodeString("ó", "}D¿L_0i"));
            }
            string lineText = GetLine(line);
            cells = ColumnsParser.SplitCells(lineText, false);
            cellOffsets = ColumnsParser.GetCellOffsets(lineText, false);
            for (int column = 0; column < cellCount; column++) {
                if (cells.Length > column + 1) {
                    string cell = cells[column + 1];
                    string cellId = "";
                    if (interactive) {
                        cellId = DecodeString("\u0096Þ¨ª¡ªÝÅ", "ë\u0007\u008E5|") + ____xx___x__x_x__xxxxxx_
                            + DecodeString("Ø\"`t*<", "\u0082½KoÛq\u0011þÎÒ") + $"{__x__x_xxxx_x__xx_x_xx_x}{column + 1}"
                            + DecodeString("\u0001", "\u001F\u0094ýq");
                    }
                    // The first cell of each later row takes the FirstCell class, style and
                    // attributes; the other cells take only styler.ExtraAttributes.
                    if (column == 0) {
                        builder.Append(DecodeString("\u001E]T\u0017M15??\\J", "")
                            + Attribute(DecodeString("/58\t\u000E\u0002\u0018\u000Bëè¾ùÎÄÀÄ\u0087", "Û\u000E\u009CÆöõ¹ñÐ²\u0094ÕY¨¨×"), styler.FirstCellClass) 
                            + Attribute(DecodeString("ïüöÎÚ\u0095", "À6~\u0017i\u0014"), styler.FirstCellStyle) 
                            + Attribute(DecodeString("O:\u0005\u0015ÞåÚ¨Ä¢»ÄÌÈÒ¼\u001DY-!", "Â£RKz\u000F°ä\u0095¬}ï"), styler.FirstCellAttributes) 
                            + DecodeString("u", "") 
                            + cellId 
                            + DecodeString("³", ""));
                    }
                    else {
                        builder.Append(DecodeString("\u0011@_b:$.2\0QQ", "e\\\u0018S}BïvB©Ò\u0085")
                            + Attribute(DecodeString("úðÔÉÑÉøéá§¦Å\u009F\u009C\u0096km", ""), styler.ExtraAttributes) 
                            + DecodeString("«", "") + cellId 
                            + DecodeString("\u009E", ""));
                    }
                    EditorState cellState = null;
                    if (state != null) {
                        // Later rows map positions against their own line number, so only the row
                        // whose line holds a position can receive it.
                        cellState = new EditorState(new EditorStateData()
                        {
                            Cursor = MapToCell(
                                state.Cursor
                                , line
                                , cellOffsets
                                , column
                                , cell),
                            SelectionStart = MapToCell(
                                state.SelectionStart
                                , line
                                , cellOffsets
                                , column
                                , cell),
                            SelectionEnd = MapToCell(
                                state.SelectionEnd
                                , line
                                , cellOffsets
                                , column
                                , cell)
                        });
                    }
                    string cellHtml = MarkdownRenderer.RenderInline(ColumnsParser
                        .PrepareCell(cell, null), interactive
                        , cellState, references, documentPath, assetsPath
                    );
                    cellHtml = ReplaceRowMarkers(cellHtml);
                    builder.Append(cellHtml);
                    builder.Append(DecodeString("4 by\u001A", ""));
                }
            }
            builder.Append(DecodeString("A«ÿà§", "\u0092®cØ|¿Å¼}\u009Fª*F"));
        }
        builder.Append(DecodeString("ÿå¥º°\u0082\u0094Ê", ""));
        builder.Append(DecodeString("·àÝÁõ¸ìçúë", "Ý£ÈÞÙíÝ¥"));
        // The trailing caret is drawn only when the caret sits exactly at the end of the block's
        // last line, measured by the length of GetLine(block.EndLine).
        if (interactive
            && state != null
            && !state.CaretHidden
            && state.Caret.Line ==
               block.EndLine
            && state.Caret.Offset == GetLine(block.EndLine).Length) {
            builder.Append(RenderCaretStart(viewIndex));
            builder.Append(RenderCaret(viewIndex));
        }
        if (interactive) {
            builder.Append(DecodeString("ÐÜ\u009Ek\u007F.", "«©f1½<"));
        }
    }

    /// <summary>
    /// Applies two chained replacements to rendered cell output. Each swaps a decoded string joined
    /// with one instance field for another such pair. The second runs on the first one's output, so
    /// text produced by the first can also be matched by the second.
    /// </summary>
    private string ReplaceRowMarkers(string html) {
        return html.Replace(DecodeString("\u009D\u00AD¯ïû", "\u0018ÔÕú^S") + _xxxxxx___xx_x_x___xx,
            DecodeString("Ö\u0094a11", "ã\u0083Ùµ\u008B\n§Nè$") + ___x__xx_xxx___x_x__x__x).Replace(DecodeString("\u0007MY]09lz", "È¹éº\u0006ÒI") 
                                                                                              + __x_xx__xx__xxx___xxx_xx 
                                                                                              + DecodeString("\u0001",
                                                                                                  "©÷F;\u0097K'G1H"),
            DecodeString("e/?;\u0012\u001BRT", "®\u0015Ò®\u0080") +
            __x__xxxxx_xxxxxx_x_xx_x +
            DecodeString("p", ",Í}ÚÝ8KÉ¥"));
    }

    /// <summary>
    /// Converts a document position into a (line within cell, offset within that line) position, or
    /// returns TextPosition.None when the position is not inside the given cell.
    /// </summary>
    private TextPosition MapToCell(
        TextPosition position,
        int line,
        int[] cellOffsets,
        int column,
        string cell) {
        // Shifted by one so the offsets line up with the cells array indices used by the callers;
        // cellOffsets must therefore hold at least column + 2 entries after the shift.
        column++;
        // The cell covers the half-open span from cellOffsets[column] up to, but not including,
        // cellOffsets[column + 1]. A position at the next cell's start offset belongs to the next
        // cell.
        if (position.Line ==
            line &&
            cellOffsets[column] <=
            position.Offset &&
            cellOffsets[column + 1] >
            position.Offset)
        {
            int cellLine = 0;
            // Offset relative to the cell start: with cellOffsets[1] = 2 and position offset 9,
            // cellOffset is 7.
            int cellOffset =
                position.Offset -
                cellOffsets[column];
            MatchCollection breaks =
                ColumnsParser.CellBreakRegex.Matches(
                    cell);
            int lastBreak = -1;
            foreach (Match match in
                     breaks)
            {
                // Only breaks whose captured group starts before the relative offset count. A
                // break exactly at the offset stops the scan, so the position stays on the line
                // before it.
                if (match.Groups[1].Index >=
                    cellOffset)
                {
                    break;
                }

                // Each counted break moves the position down one line within the cell and records
                // where that line's break began.
                cellLine++;
                lastBreak = match.Groups[1].Index;
            }

            if (lastBreak != -1)
            {
                cellOffset -= lastBreak +
                              ColumnsParser
                                  .CellBreak.Length;
            }

            return new TextPosition(
                cellLine, cellOffset);
        }

        return TextPosition.None;
    }
}
