/*
 * Writes a block of source lines into a StringBuilder as rows of cells. The source text is treated
 * as the block's start line and becomes the first row, and each later line up to the block's end
 * becomes a further row. Each row gets one cell per column for as long as the line has that many
 * cells. Styling comes from an alignment object parsed from the source, and when withIds is set,
 * id attributes built from line and column numbers are added. A caret, if one is given, is mapped
 * into each cell's own coordinates before that cell's text is rendered by the nested renderer.
 */
using Ixlerio.__x___x_xx_x_x_xxxx_xxx_;
using System.Collections.Generic;
using System.Text;

namespace Ixlerio.____x_x_xxxxxx___x_x
{
    public partial class _xxxxxxx_______x_xx_
    {
        private void __xx_xxxx_xx___xx_xx____(StringBuilder builder, bool withIds, ContainerBox caret, string source, Ixlerio.__x___x_xx_x_x_xxxx_xxx_._x___x__xx_x___x___xx__x block, Dictionary<string, string> references, string basePath, string documentName, int? tableIndex)
        {
            // Columns run from 0 to this count minus one, and column c reads cells[c + 1], so
            // element 0 of every split line is never emitted.
            int columnCount = block._xxx_x____x_xx___xx__xx_ - 2;
            int lineCount = block.__x__x__x___x_x_xxx - block.___xxx_xx_xx_x__x_x___xx + 1;
            __xxxx_x_xxxx_x__xx_xx__ alignment = _x____xx____x_xxx_xx_x._xx_xxx_xx_x_x____x__x(source, out int alignStart, out int alignEnd);
            _x_xx___x_xx__x_x_xx__xx style = new _x_xx___x_xx__x_x_xx__xx();
            // Without an alignment the style keeps the values it has on construction, and every
            // style lookup below still runs against it.
            if (alignment != null)
            {
                style._xx__x_xx_x_x_xxxxxx____(alignment);
            }
            if (withIds)
            {
                builder.Append(___x__x_xxxxx_x_x_xx("", "?\u0019Ë©NÓeN") + _x___xxxx_xxx_xx__x__xx_ + ___x__x_xxxxx_x_x_xx("ir0\u0004ZL", "\u0012P^\u008A³Îü!¤é") + $"{_x_x___xxxx___x_x___}{block.___xxx_xx_xx_x__x_x___xx}" + ___x__x_xxxxx_x_x_xx("6%", ""));
            }
            // The caret's fragments go before the table only when its position sits on the block's
            // start line at offset 0. The matching check after the table covers any other offset
            // on that line. A caret on any other line of the block triggers neither check.
            if (withIds && caret != (ContainerBox)null && !caret.___xx__x_x____x_xxx__x_x && caret.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x == block.___xxx_xx_xx_x__x_x___xx && caret.__xxx_x_xxxxx_x__x___xx_.__xx___xxxxxx___xx__xxx == 0)
            {
                builder.Append(___x_xxx__xxx__xx_xx___x(tableIndex));
                builder.Append(_x_xxx___x__x_xxx______x(tableIndex));
            }
            // The three style values pass through the attribute helper, and its output is placed
            // between the fixed fragments.
            builder.Append(___x__x_xxxxx_x_x_xx("", "") + _____x_xxxxx_xxxxx__xx_xAttribute(___x__x_xxxxx_x_x_xx("", "¬M,}Õ5Ù_ü¸\u0086~\u009B"), style.___xx__x__xx__xxxxx_____) + _____x_xxxxx_xxxxx__xx_xAttribute(___x__x_xxxxx_x_x_xx("|IA[Ix", ""), style.____x__x___x_xx_____xxxx) + _____x_xxxxx_xxxxx__xx_xAttribute(___x__x_xxxxx_x_x_xx("", ""), style.__xx_xx__x__x__x__x____x) + ___x__x_xxxxx_x_x_xx("¥°", ""));
            builder.Append(___x__x_xxxxx_x_x_xx("", "\u0093Î\u0001ò\u001B¥&¿"));
            string idAttribute = "";
            if (withIds)
            {
                idAttribute = ___x__x_xxxxx_x_x_xx("l06\0\u001B\u001CK_", "Ï§ª*\u0086$Ú|") + _x_xx_xx_xxx_xx_xxx__xxx + ___x__x_xxxxx_x_x_xx("%.|x\u001E\u0008", "") + $"{___x_x_x__xxxx_x__xx_x_}{block.___xxx_xx_xx_x__x_x___xx}" + ___x__x_xxxxx_x_x_xx("\u0014", "");
            }
            builder.Append(___x__x_xxxxx_x_x_xx("i(\u0011", "\u0096\u0011*\u0083Fgª¸¹´ò¤A#JAó") + idAttribute + ___x__x_xxxxx_x_x_xx("C", "Ô\u0008¯ð(\u0011Ä\r»eá§"));
            // Cell texts and their start offsets come from the same line, and
            // __x_xxx____x____xx____x indexes both in the same way, so they must stay in step.
            string[] cells = _x____xx____x_xxx_xx_x.__x_xx_xx___x_x_________(source);
            int[] cellOffsets = _x____xx____x_xxx_xx_x._x_x_x_x___xxx____x_xxx(source);
            for (int column = 0; column < columnCount; column++)
            {
                // A line with fewer cells than columnCount simply ends its row early, and no empty
                // cell is written for the missing columns.
                if (cells.Length > column + 1)
                {
                    string cellId = "";
                    if (withIds)
                    {
                        cellId = ___x__x_xxxxx_x_x_xx("+quAT]\u0008\u001E", "½\u000E_ßÚ") + ____xx_xxxx__x_x__ + ___x__x_xxxxx_x_x_xx("\u008B\u0090ÞÚøî", "E;\u009E\u008AæC»×}Ñí") + $"{__x_xxx_xxxxxx_x_xxxx_x}{column + 1}" + ___x__x_xxxxx_x_x_xx("Ï", "Ñyý¤õ\u008Bçó³B");
                    }
                    string cellText = cells[column + 1];
                    // The style width is looked up with the 1-based column, and a result of -1
                    // means no width attribute is written.
                    string widthAttribute = style._xxx___x__xxxxxx_x__x___(column + 1) == -1 ? "" : ___x__x_xxxxx_x_x_xx(">93*\rV", "") + $"{style._xxx___x__xxxxxx_x__x___(column + 1)}" + ___x__x_xxxxx_x_x_xx("Í¼ð", "");
                    string attributes = _____x_xxxxx_xxxxx__xx_xAttribute(___x__x_xxxxx_x_x_xx("ÒÖÝ®«¡µ\u0094\u0086\u008BÛ\u009Ej`|h\u001B", "b\u008BVlÝÚ±Ü8\u0082Ð"), style.__x_x___x__xx_xx___x____) + _____x_xxxxx_xxxxx__xx_xAttribute(___x__x_xxxxx_x_x_xx("ÉÞÔÐ´÷", "÷\u00972èæ\u0016"), style.__x_x__x_xxxx____xxx__x) + _____x_xxxxx_xxxxx__xx_xAttribute(___x__x_xxxxx_x_x_xx("", ""), style.__x__x_xxxx_xx___x_x_x_x) + widthAttribute;
                    // If every attribute came out empty, a shorter opening without the attribute
                    // text is written instead.
                    if (attributes.Length > 0)
                    {
                        builder.Append(___x__x_xxxxx_x_x_xx("", "") + attributes + ___x__x_xxxxx_x_x_xx("\u009B", "~2X°\u0014<") + cellId + ___x__x_xxxxx_x_x_xx("³", ""));
                    }
                    else
                    {
                        builder.Append(___x__x_xxxxx_x_x_xx("ö¥°", "Øü¯Eøãô\"") + cellId + ___x__x_xxxxx_x_x_xx("\u001F", "Ñ\u0005çb¹²Æà"));
                    }
                    // Each of the caret's three positions is converted separately. Any position
                    // that falls outside this cell becomes the sentinel ____x_xx___x__xx_x___x, so
                    // the nested renderer only sees offsets within this cell's text.
                    ContainerBox cellCaret = null;
                    if (caret != (ContainerBox)null)
                    {
                        cellCaret = new ContainerBox(new ___x_xx__x_____x_xxxxx_
                        {
                            _xxxx_xx_____x____xxx_x = __x_xxx____x____xx____x(caret.__xxxx__x____xx_xx_x_xx_, block.___xxx_xx_xx_x__x_x___xx, cellOffsets, column, cellText),
                            _xx_xxxxxx__x_x_xx_xx_x_ = __x_xxx____x____xx____x(caret._xxxx_x____x__xx__xxx_x_, block.___xxx_xx_xx_x__x_x___xx, cellOffsets, column, cellText),
                            __x_xx_x__x__xx_x_xx__x = __x_xxx____x____xx____x(caret._xx_x_xxxxxxxxxxx__xx__x, block.___xxx_xx_xx_x__x_x___xx, cellOffsets, column, cellText)
                        });
                    }
                    // The raw cell text is transformed before it is rendered, while the caret
                    // offsets were computed on the untransformed cellText.
                    string cellHtml = ___xx_xx__xxx____xx_x_x._x_x_xxx_xxxxxx__xx_xx_(_x____xx____x_xxx_xx_x._xxx___x__x________x(cellText), withIds, cellCaret, references, basePath, documentName);
                    // The nested output is passed through _xx_xxx_____xx__x__x___x so that its id
                    // fragments are rewritten before they are appended.
                    cellHtml = _xx_xxx_____xx__x__x___x(cellHtml);
                    builder.Append(cellHtml);
                    builder.Append(___x__x_xxxxx_x_x_xx("½§ûþ£", " þÐ\u0091N\u007F\u0081øå¢SwÉk"));
                }
            }
            builder.Append(___x__x_xxxxx_x_x_xx("ûá¡®Ý", "µ\u0010k\u0096*\t\u001C.sñiÐ7"));
            builder.Append(___x__x_xxxxx_x_x_xx("", "z|éÜù4\u008C"));
            builder.Append(___x__x_xxxxx_x_x_xx("Ò\u0081\u009Ekok'", "ô¸«\u00959è"));
            // The loop starts at rowOffset 1 because the block's start line has already been
            // written from source.
            for (int rowOffset = 1; rowOffset < lineCount; rowOffset++)
            {
                int lineNumber = block.___xxx_xx_xx_x__x_x___xx + rowOffset;
                idAttribute = "";
                if (withIds)
                {
                    idAttribute = ___x__x_xxxxx_x_x_xx("Û`fpkl\u001B\u000F", "") + _x_xx_xx_xxx_xx_xxx__xxx + ___x__x_xxxxx_x_x_xx("py\t\u0003SW", "") + $"{___x_x_x__xxxx_x__xx_x_}{lineNumber}" + ___x__x_xxxxx_x_x_xx("Ê", "");
                }
                if (rowOffset % 2 != 0)
                {
                    builder.Append(___x__x_xxxxx_x_x_xx("Fõú", "") + idAttribute + ___x__x_xxxxx_x_x_xx("L", ""));
                }
                else
                {
                    builder.Append(___x__x_xxxxx_x_x_xx("Åuz/ei]GW\u0004b", "<\u0098¸lòÇþ~") + _____x_xxxxx_xxxxx__xx_xAttribute(___x__x_xxxxx_x_x_xx("", ""), style.__xxxxx_x____xx___x_x__) + ___x__x_xxxxx_x_x_xx("U", "Íé´\u000BX\u0080³") + idAttribute + ___x__x_xxxxx_x_x_xx("A", "ûª0¨"));
                }
                // Later rows read their own text by line number, unlike the start row, which uses
                // source.
                string lineText = _x_x_xxxxx___x_____x__x(lineNumber);
                cells = _x____xx____x_xxx_xx_x.__x_xx_xx___x_x_________(lineText);
                cellOffsets = _x____xx____x_xxx_xx_x._x_x_x_x___xxx____x_xxx(lineText);
                for (int column = 0; column < columnCount; column++)
                {
                    if (cells.Length > column + 1)
                    {
                        string cellText = cells[column + 1];
                        string cellId = "";
                        if (withIds)
                        {
                            cellId = ___x__x_xxxxx_x_x_xx("\u0083ÉÝÙÌµðö", "") + ____xx_xxxx__x_x__ + ___x__x_xxxxx_x_x_xx("÷ü\u008A\u008EÌÚ", "<ÛOnk\\Ú") + $"{__x_xxx_xxxxxx_x_xxxx_x}{column + 1}" + ___x__x_xxxxx_x_x_xx("÷", "");
                        }
                        // The first column uses a separate set of three style values. The other
                        // columns reuse the value that is the third attribute of the opening
                        // fragment.
                        if (column == 0)
                        {
                            builder.Append(___x__x_xxxxx_x_x_xx("\u009AÙÐ\u009B±½©»»ØÎ", "\rN\u009E¬»µN´÷") + _____x_xxxxx_xxxxx__xx_xAttribute(___x__x_xxxxx_x_x_xx("\u0011\u001BâãèäòÑÅÖ\u0094£¨¢º®Ù", "iùó\u001Ce\u0010Ï"), style._xx_xxx__x__xxxx__x_x_) + _____x_xxxxx_xxxxx__xx_xAttribute(___x__x_xxxxx_x_x_xx("èýõÏÕ\u0094", "\tO|¶\u0005\u007FeuðÂîsDÉÏ"), style.__x____xxx_xx_x__xx_xxxx) + _____x_xxxxx_xxxxx__xx_xAttribute(___x__x_xxxxx_x_x_xx("", "ú\r¢kbu\n\u009Ed}5Ó"), style.____xx__x_x__xx_xxx___x_) + ___x__x_xxxxx_x_x_xx("B", "") + cellId + ___x__x_xxxxx_x_x_xx("+", "Ux\u0086À$ÇIý\u0007"));
                        }
                        else
                        {
                            builder.Append(___x__x_xxxxx_x_x_xx("", "") + _____x_xxxxx_xxxxx__xx_xAttribute(___x__x_xxxxx_x_x_xx("³·\u00AD\u0082\u0088\u0086Á#;a`?UBXR&", ""), style.__xx_xx__x__x__x__x____x) + ___x__x_xxxxx_x_x_xx("ÿ", ">\tô¡\u000E") + cellId + ___x__x_xxxxx_x_x_xx("\u0094", "$`-øv}ß\u0006ú"));
                        }
                        ContainerBox cellCaret = null;
                        if (caret != (ContainerBox)null)
                        {
                            cellCaret = new ContainerBox(new ___x_xx__x_____x_xxxxx_
                            {
                                _xxxx_xx_____x____xxx_x = __x_xxx____x____xx____x(caret.__xxxx__x____xx_xx_x_xx_, lineNumber, cellOffsets, column, cellText),
                                _xx_xxxxxx__x_x_xx_xx_x_ = __x_xxx____x____xx____x(caret._xxxx_x____x__xx__xxx_x_, lineNumber, cellOffsets, column, cellText),
                                __x_xx_x__x__xx_x_xx__x = __x_xxx____x____xx____x(caret._xx_x_xxxxxxxxxxx__xx__x, lineNumber, cellOffsets, column, cellText)
                            });
                        }
                        string cellHtml = ___xx_xx__xxx____xx_x_x._x_x_xxx_xxxxxx__xx_xx_(_x____xx____x_xxx_xx_x._xxx___x__x________x(cellText), withIds, cellCaret, references, basePath, documentName);
                        cellHtml = _xx_xxx_____xx__x__x___x(cellHtml);
                        builder.Append(cellHtml);
                        builder.Append(___x__x_xxxxx_x_x_xx("\u0094\u0080ÂÙú", "µ\u0085È¤zÔ "));
                    }
                }
                builder.Append(___x__x_xxxxx_x_x_xx("w}-\u0012Y", ""));
            }
            builder.Append(___x__x_xxxxx_x_x_xx("\u0017\u001DM\"(*,b", "\u0081,*S=&¤Ü"));
            builder.Append(___x__x_xxxxx_x_x_xx("DPòìö÷Ç\u0097", ""));
            // This is the counterpart of the earlier check: a caret on the start line at a nonzero
            // offset places its fragments after the table.
            if (withIds && caret != (ContainerBox)null && !caret.___xx__x_x____x_xxx__x_x && caret.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x == block.___xxx_xx_xx_x__x_x___xx && caret.__xxx_x_xxxxx_x__x___xx_.__xx___xxxxxx___xx__xxx != 0)
            {
                builder.Append(___x_xxx__xxx__xx_xx___x(tableIndex));
                builder.Append(_x_xxx___x__x_xxx______x(tableIndex));
            }
            if (withIds)
            {
                builder.Append(___x__x_xxxxx_x_x_xx("v~<6\u0010S", ""));
            }
        }
        /// <summary>
        /// Rewrites two fragments in nested cell output. The first is built with
        /// ___x_x_x__xxxx_x__xx_x_ and is replaced with ______x_x_xx_x__x__xx___. The second is
        /// built with _x_xx_xx_xxx_xx_xxx__xxx and is replaced with _x______x__x_xxxxx__xxx. These
        /// are the same fields this method uses for its row id attributes. Each Replace covers
        /// every occurrence, and the two are applied in order.
        /// </summary>
        private string _xx_xxx_____xx__x__x___x(string html)
        {
            return html.Replace(___x__x_xxxxx_x_x_xx("\u0001AK\u000B\u001F", "O÷ììÚñ×H") + ___x_x_x__xxxx_x__xx_x_, ___x__x_xxxxx_x_x_xx("\u008CÚÞüê", "r<³J\u0084Å·to0") + ______x_x_xx_x__x__xx___).Replace(___x__x_xxxxx_x_x_xx("", "\u0090Â\u000B\u0012¬|M~\u000Bf") + _x_xx_xx_xxx_xx_xxx__xxx + ___x__x_xxxxx_x_x_xx("¼", "YG2Ë"), ___x__x_xxxxx_x_x_xx("\u008EÖÐ¢¹¢åý", "\u0008å\u000C´\":Ýõ") + _x______x__x_xxxxx__xxx + ___x__x_xxxxx_x_x_xx("T", ""));
        }
        /// <summary>
        /// Converts a document position into a position inside one cell. The result is a count of
        /// the regex matches that come before the offset, plus the offset measured from just after
        /// the last such match. For any position outside the cell, it returns the sentinel instead.
        /// </summary>
        private ___xx_____xxx___xxx __x_xxx____x____xx____x(___xx_____xxx___xxx position, int lineNumber, int[] cellOffsets, int column, string cellText)
        {
            // The column is made 1-based to line up with cells[column + 1]. This requires
            // cellOffsets to hold at least column + 3 entries before the increment.
            column++;
            // The range is half-open: a position equal to the next cell's start offset belongs to
            // the next cell, and the line must match exactly.
            if (position.__xxx__xxxx_xx_xxxxx_x == lineNumber && cellOffsets[column] <= position.__xx___xxxxxx___xx__xxx && cellOffsets[column + 1] > position.__xx___xxxxxx___xx__xxx)
            {
                int count = 0;
                // For example, a cell that starts at offset 5, with the position at offset 12,
                // gives a cell-relative offset of 7.
                int offset = position.__xx___xxxxxx___xx__xxx - cellOffsets[column];
                System.Text.RegularExpressions.MatchCollection matches = _x____xx____x_xxx_xx_x._x___xxx_xx____x__xx_xx.Matches(cellText);
                int lastIndex = -1;
                foreach (System.Text.RegularExpressions.Match match in matches)
                {
                    // Matches are scanned in order, and the first one whose group 1 starts at or
                    // beyond the offset ends the scan, so only earlier matches are counted.
                    if (match.Groups[1].Index >= offset)
                    {
                        break;
                    }
                    count++;
                    lastIndex = match.Groups[1].Index;
                }
                if (lastIndex != -1)
                {
                    // Continuing the example, with one earlier match at group index 3 and a
                    // constant of length 4, the offset becomes 7 - (3 + 4) = 0 and the count is 1.
                    // With no earlier match, the offset stays relative to the cell's start.
                    offset -= lastIndex + _x____xx____x_xxx_xx_x.__x_xx_x_____xx__xx__x__.Length;
                }
                return new ___xx_____xxx___xxx(count, offset);
            }
            return ___xx_____xxx___xxx.____x_xx___x__xx_x___x;
        }
    }
}
