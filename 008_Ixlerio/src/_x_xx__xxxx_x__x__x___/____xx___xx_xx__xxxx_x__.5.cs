/*
 * Renders a range of rows into a StringBuilder as a grid: a header row parsed from headerText,
 * then one body row per line number after the range's start up to its end, each split into cells.
 * AppendDiffTable drives the output. A layout helper built from the parsed header supplies per-row
 * and per-cell attribute values, and each cell's text passes through an external formatter and
 * then ReplaceChangeMarkers. When a cursor is given, MapPositionToCell turns each of its three
 * positions into a segment index and offset inside the current cell, or a sentinel when the
 * position is outside that cell.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio._x_xx__xxxx_x__x__x___
{
    public partial class ____xx___xx_xx__xxxx_x__
    {
        /// <summary>
        /// Writes the grid in a fixed order: an optional numbering prefix, an optional leading
        /// cursor fragment, the grid opening, the header row, the body rows, closing pieces, an
        /// optional trailing cursor fragment and an optional numbering suffix. Header and body
        /// cells are built the same way, except that body rows alternate their opening by parity
        /// and each body row's first cell gets its own attributes.
        /// </summary>
        private void AppendDiffTable(System.Text.StringBuilder builder,
            bool showLineNumbers,
            _xx__xxx_xx_x___xx_xxx__ cursor,
            string headerText,
            Ixlerio._xx__xx___x___xx__x_xx_x.____xxxxxxxx___x_x_xx range,
            Dictionary<string, string> styles,
            string cssClass,
            string idPrefix,
            int? tabIndex)
        {
            // Column count. Entry 0 of each split line is skipped and entries 1 through i are
            // read. A value of 5 in this range field gives i = 3 and reads entries 1, 2 and 3. A
            // value of 2 or less gives no cells at all.
            int i = range.___xx_xxxxxx___x___xx__ - 2;

            // Row span with both ends included. The body loop starts at 1, so a start of 10 and an
            // end of 13 give max = 4 and body rows 11, 12 and 13. Row 10 is the header row, taken
            // from headerText.
            int max = range._______x____x_x__x___xx_ - range.__x___x_xx_xx_xxxx__x___ + 1;

            _x___xx___x__x_x_xx_x header;
            __x__xxx_x_x__xxx_x_xxx tableCreator;

            string[] lines;
            int[] lineNumbers;
            
            int hi;
            int li;

            // Parses headerText into the header that drives column layout in tableCreator.
            header = __xxx___xxx_xx___xx_x__._xxx_x_xxxxxx_x__x_____x(headerText, out hi, out li);
            
            tableCreator = new __x__xxx_x_x__xxx_x_xxx();

            // Without a parsed header, tableCreator is used as constructed, and its values are
            // still read below.
            if (header != null)
            {
                tableCreator.____x___xxxxxx_x___x____(header);
            }
            if (showLineNumbers)
            {
                builder.Append(___x__x_xx_x_xx__x_xx("", "yÓ¦Ã%£g\u0083")
                            + _x__xx_____xx_____x__x__
                            + ___x__x_xx_x_xx__x_xx("mv4\0VP", "ðX\u0098m\u000Cf²W\u008C")
                            + $"{_x__xx_xxx____x_xx_x___x}{range.__x___x_xx_xx_xxxx__x___}"
                            + ___x__x_xx_x_xx__x_xx("[¾", ".I\u001Bæx½|\u000BÅ\u0004"));
            }

            // The cursor fragment goes before the grid only when the cursor's position lies on the
            // header row at offset 0. The matching check after the grid handles a nonzero offset,
            // so at most one of the two appends runs.
            if (showLineNumbers && cursor != null && !cursor.__x_xx_xx___x_x_xx____
                && cursor._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx == range.__x___x_xx_xx_xxxx__x___
                && cursor._x______x___x_x__x_x___x._x__x__xxx__x__xx__xx_x_ == 0)
            {
                builder.Append(_x__x_xxxx__xx__x_xx_x(tabIndex));
                builder.Append(_xx_xxxx_xx__xx___xx(tabIndex));
            }

            // Opens the grid with three attribute values taken from tableCreator.
            builder.Append(___x__x_xx_x_xx__x_xx("t;7?\u0008\u000ER\nôþâð¡\u0081", "¤ÖZr!\u008D")
                + __xxxx_xxxx_xxxx_x_xx__xAttribute(___x__x_xx_x_xx__x_xx("39<\r\n\u0006\u0014÷çôºýÊÀÜÈû", "Ç/\tQ\u009F¨\u0093wÚ"), tableCreator._x___xx__xx_x___x_xx__xx)
                + __xxxx_xxxx_xxxx_x_xx__xAttribute(___x__x_xx_x_xx__x_xx("ÂÇÃÙÏþ", ""), tableCreator._x___x__xxx_xxxxx___xxx)
                + __xxxx_xxxx_xxxx_x_xx__xAttribute(___x__x_xx_x_xx__x_xx(",:.\u0007\u000F\u0003BNöõ´èÍÅÙÓ", ""), tableCreator._x_x_xx_x___xxx__xx_xx_x)
                + ___x__x_xx_x_xx__x_xx("jq", "áCáAØ¬ÅFtpgÅ"));

            builder.Append(___x__x_xx_x_xx__x_xx("ú¹¼¾\u0083\u008DÎ", "(è:{ØUGc'ú"));

            // Reused for every body row and reset there, so rows written without numbering carry
            // no stale number.
            string lineNoHtml = "";
            
            if (showLineNumbers)
            {
                lineNoHtml = ___x__x_xx_x_xx__x_xx("+quAT]\u0008\u001E", "åAkx\u0002\u008EÂH\u0091¦®ªØO")
                    + _xxx__x____x__x_____x__
                    + ___x__x_xx_x_xx__x_xx("ò÷·\u0081ÑÑ", "¥,²LøÕ3¿ZÂ\u008Dv«èèá>Ë")
                    + $"{__x_x___xx_____x__xxx___}{range.__x___x_xx_xx_xxxx__x___}"
                    + ___x__x_xx_x_xx__x_xx("H", "");
            }
            builder.Append(___x__x_xx_x_xx__x_xx("@÷ø", "") + lineNoHtml + ___x__x_xx_x_xx__x_xx("|", "8\u0006ªY¢ØóA"));

            // Both arrays come from the same split of headerText. lines[k] and the offsets at
            // lineNumbers[k] and lineNumbers[k + 1] therefore describe the same cell for
            // MapPositionToCell.
            lines = __xxx___xxx_xx___xx_x__._x______x__x__xxxxxxxx(headerText, false);
            lineNumbers = __xxx___xxx_xx___xx_x__.__x_xx_x__xx_x____xx_xx_(headerText, false);

            for (int line = 0; line < i; line++)
            {
                // Skips cells past the end of a short line instead of indexing beyond the array.
                // The entry read is line + 1 because entry 0 is not a cell.
                if (lines.Length > line + 1)
                {
                    string indexLink = "";
                    if (showLineNumbers)
                    {
                        indexLink = ___x__x_xx_x_xx__x_xx(":BDNENyi", "÷¢Á½ÈíDòX\u0080\"¯")
                            + _xx_xx__xxx___xxx_xx___x
                            + ___x__x_xx_x_xx__x_xx("Û!ak+?", "")
                            + $"{__xxxx_xxx___x_xxx______}{line + 1}"
                            + ___x__x_xx_x_xx__x_xx("º", "");
                    }

                    string txt = lines[line + 1];

                    // Per-column value, where -1 means none. In that case the cell gets no column
                    // part.
                    string col = tableCreator.__x___xx_x___xx____x_(line + 1) == -1 ? "" :
                        ___x__x_xx_x_xx__x_xx("\u008Ficz}&", "p\"\u009EÇã®ßiý¬\u0092Ê,")
                        + $"{tableCreator.__x___xx_x___xx____x_(line + 1)}"
                        + ___x__x_xx_x_xx__x_xx("\u008D}7", "");

                    string e = __xxxx_xxxx_xxxx_x_xx__xAttribute(___x__x_xx_x_xx__x_xx("úþÅÆÓÉ\u00AD¼¾³ó\u0086\u0083\u009F\u0095p3", "i]Ç\nð\u0013^"), tableCreator._x_x__x___x___xxxx___x__)
                           + __xxxx_xxxx_xxxx_x_xx__xAttribute(___x__x_xx_x_xx__x_xx("", ""), tableCreator.__x____x_x______xx_xx__)
                           + __xxxx_xxxx_xxxx_x_xx__xAttribute(___x__x_xx_x_xx__x_xx("])?0>\u0010SPF\u000Eý¬àõÍÁË", ""), tableCreator._x_xxxx_xx_x____x___xxx_)
                           + col;

                    // When e is empty, a plain cell opening without attributes is written instead.
                    if (e.Length > 0)
                    {
                        builder.Append(
                            ___x__x_xx_x_xx__x_xx("", "Ô±!»\u0018Xi\u008D")
                            + e + ___x__x_xx_x_xx__x_xx("\u0092", "Ï6bHÄfÞyö") + indexLink + ___x__x_xx_x_xx__x_xx("Å", "ó8$«²\u0002\u0098¡"));
                    }
                    else
                    {
                        builder.Append(___x__x_xx_x_xx__x_xx("¯îÉ", "Â>4^ITPõ\u0004\u0015ö") + indexLink + ___x__x_xx_x_xx__x_xx("ë", "³\u0005ä8TBæ"));
                    }

                    // Each cell gets its own mapping of the three cursor positions. Positions
                    // outside this cell map to the sentinel, and with no cursor null is passed.
                    _xx__xxx_xx_x___xx_xxx__ param = null;
                    if (cursor != null)
                    {
                        param = new _xx__xxx_xx_x___xx_xxx__(new ___xx_x_x_x__xx__xxx__xx
                        {
                            _xxxx________x_x_xxx__xx = MapPositionToCell(cursor._xx_xx__xxxxxxxxx_x_x__,
                                range.__x___x_xx_xx_xxxx__x___, lineNumbers, line, txt),
                            _x__x_xxx__x_xxx___x_xx_ = MapPositionToCell(cursor.___x_x_x_x_x_x_x______xx,
                                range.__x___x_xx_xx_xxxx__x___, lineNumbers, line, txt),
                            _xxx_xx_x_x_x___xx_xx_x_ = MapPositionToCell(cursor._x____x____xxxx_x____,
                                range.__x___x_xx_xx_xxxx__x___, lineNumbers, line, txt)
                        });
                    }

                    // Formats the cell text together with the numbering flag, cursor mapping,
                    // styles, CSS class and id prefix shared by every cell of the grid.
                    var leftDiffLines =
                        ___xx_xx___xx_xx__x_xxx.__xxxx_xx_xxx_xxxxxxx_x(__xxx___xxx_xx___xx_x__.__xx_x___xx_x_xx_xx__x(txt, null),
                        showLineNumbers,
                        param,
                        styles,
                        cssClass,
                        idPrefix);

                    // Runs on the formatter's output, not on the raw cell text.
                    leftDiffLines = ReplaceChangeMarkers(leftDiffLines);
                    
                    builder.Append(leftDiffLines);
                    builder.Append(___x__x_xx_x_xx__x_xx("(4VA\u000E", "IL\"\\y|_®ë¹/þ*®\u0095"));
                }
            }

            builder.Append(___x__x_xx_x_xx__x_xx("ou\u0015\u001AQ", "¼ÄË\u0006\u0097Ù½"));
            
            builder.Append(___x__x_xx_x_xx__x_xx("", ""));

            builder.Append(___x__x_xx_x_xx__x_xx("»ú÷óÇÓ\u008F", ""));

            // Body rows. line is the offset from the range start, so lineNumber runs from start +
            // 1 to the end.
            for (int line = 1; line < max; line++)
            {
                int lineNumber = range.__x___x_xx_xx_xxxx__x___ + line;

                lineNoHtml = "";
                if (showLineNumbers)
                {
                    lineNoHtml = ___x__x_xx_x_xx__x_xx("g-9=\u0010\u0019LZ", "")
                        + _xxx__x____x__x_____x__
                        + ___x__x_xx_x_xx__x_xx("\n\u000F_Yyi", "Ñµ¡þDmÝÀ\u0003")
                        + $"{__x_x___xx_____x__xxx___}{lineNumber}"
                        + ___x__x_xx_x_xx__x_xx("L", "");
                }

                // Odd rows (1, 3, ...) use a plain opening. Even rows add an attribute from
                // tableCreator, which alternates the row styling.
                if (line % 2 != 0)
                {
                    builder.Append(___x__x_xx_x_xx__x_xx("\u008EÍ²", "Íüï÷\u001Fj\u0096ÅF") + lineNoHtml + ___x__x_xx_x_xx__x_xx("\u0018", ""));
                }
                else
                {
                    builder.Append(___x__x_xx_x_xx__x_xx("", "@ÊÅ\u009FeÊG¬]Rf")
                        + __xxxx_xxxx_xxxx_x_xx__xAttribute(___x__x_xx_x_xx__x_xx("LT_(-#7*\u0008\tY\u0018íåÿå¤", "47÷Ê\u009D/z`î »7·>ÊC"), tableCreator._xxx_xx_x__xx_x__x_x_xx_)
                        + ___x__x_xx_x_xx__x_xx("~", "ô´ßÒÁ&\u000F\u007F¼") +
                               lineNoHtml + ___x__x_xx_x_xx__x_xx("¥", ""));
                }
                // Each body row's text is fetched by its line number and split the same way as
                // headerText. This replaces lines and lineNumbers from the previous row.
                string righttxt = ___xx_x__xx_xx_xxxx_x_xx(lineNumber);
                lines = __xxx___xxx_xx___xx_x__._x______x__x__xxxxxxxx(righttxt, false);
                lineNumbers = __xxx___xxx_xx___xx_x__.__x_xx_x__xx_x____xx_xx_(righttxt, false);

                // Uses the header's column count i, so cells beyond i in a body row are not
                // written.
                for (int i2 = 0; i2 < i; i2++)
                {
                    if (lines.Length > i2 + 1)
                    {
                        string txt = lines[i2 + 1];

                        string indexLink = "";
                        if (showLineNumbers)
                        {
                            indexLink = ___x__x_xx_x_xx__x_xx("g-9=\u0010\u0019LZ", "\u0089\u009B#þ¤7")
                                + _xx_xx__xxx___xxx_xx___x
                                + ___x__x_xx_x_xx__x_xx("\u0017\u001C*.lz", "m%j8µÕ\u001B")
                                + $"{__xxxx_xxx___x_xxx______}{i2 + 1}"
                                + ___x__x_xx_x_xx__x_xx("H", "´éþÌ\"\u008E");
                        }

                        // The first cell of a body row takes three attributes of its own. Later
                        // cells take a single shared attribute.
                        if (i2 == 0)
                        {
                            builder.Append(___x__x_xx_x_xx__x_xx("\u0099Ø×\u009A²¼¶º¸ÙÉ", "¾Õ\u0096z\u001B")
                                + __xxxx_xxxx_xxxx_x_xx__xAttribute(___x__x_xx_x_xx__x_xx("óùüÍÊÆÔ·§´ú½\u008A\u0080\u009C\u00888", "´%,\u008B6º»SVµ8²?"), tableCreator.___x__xxx_x_______xx__xx) +
                                     __xxxx_xxxx_xxxx_x_xx__xAttribute(___x__x_xx_x_xx__x_xx("\u000C\u0019\u0011ëù¨", "ÍÊçîp\u0093÷QH"), tableCreator._x__x____xx_x_xxxx_xxx) +
                                     __xxxx_xxxx_xxxx_x_xx__xAttribute(___x__x_xx_x_xx__x_xx("O[I&,\"mo\u0015\u0014S\tîäæò", ""), tableCreator.___x_x__xx_x_x_xxxxxx_) +
                                    ___x__x_xx_x_xx__x_xx("\u0096", "G\\¬d5\u0010$î") + indexLink + ___x__x_xx_x_xx__x_xx("»", "q\"\"Ïõ9\u00980ùUC\u000Eè"));
                        }
                        else
                        {
                            builder.Append(___x__x_xx_x_xx__x_xx("", "õRÕ\u001Cè\r³û§l\u000C\u0018\u0014")
                                 + __xxxx_xxxx_xxxx_x_xx__xAttribute(___x__x_xx_x_xx__x_xx(",:.\u0007\u000F\u0003B_·ýì»ÑÆÜÞÚ", ""), tableCreator._x_x_xx_x___xxx__xx_xx_x) +
                                    ___x__x_xx_x_xx__x_xx("<", "-lÜ§L\u000F®¢$Ap\t¹X") + indexLink + ___x__x_xx_x_xx__x_xx("©", "¼Aãµ6¿\u00AD'¼"));
                        }

                        // Maps against this row's lineNumber, so only a cursor position on this
                        // row can land inside one of its cells.
                        _xx__xxx_xx_x___xx_xxx__ param = null;
                        if (cursor != null)
                        {
                            param = new _xx__xxx_xx_x___xx_xxx__(new ___xx_x_x_x__xx__xxx__xx
                            {
                                _xxxx________x_x_xxx__xx = MapPositionToCell(cursor._xx_xx__xxxxxxxxx_x_x__,
                                    lineNumber, lineNumbers, i2, txt),
                                _x__x_xxx__x_xxx___x_xx_ = MapPositionToCell(cursor.___x_x_x_x_x_x_x______xx,
                                    lineNumber, lineNumbers, i2, txt),
                                _xxx_xx_x_x_x___xx_xx_x_ = MapPositionToCell(cursor._x____x____xxxx_x____,
                                    lineNumber, lineNumbers, i2, txt)
                            });
                        }

                        var rightDiffLines
                            = ___xx_xx___xx_xx__x_xxx.__xxxx_xx_xxx_xxxxxxx_x(__xxx___xxx_xx___xx_x__.__xx_x___xx_x_xx_xx__x(txt, null),
                                showLineNumbers,
                                param,
                                styles,
                                cssClass,
                                idPrefix);

                        rightDiffLines = ReplaceChangeMarkers(rightDiffLines);
                        
                        builder.Append(rightDiffLines);
                        builder.Append(___x__x_xx_x_xx__x_xx("\u0082ê¸·ä", "MÂdJÀÞf¥4"));
                    }
                }

                builder.Append(___x__x_xx_x_xx__x_xx("OUõú±", "\u0008'L÷B\u0095"));
            }

            builder.Append(___x__x_xx_x_xx__x_xx("", "\u0010\u0013æ¬`\u00ADßµæª"));

            builder.Append(___x__x_xx_x_xx__x_xx("\t\u00137+34:X", "å´b8Y,\u0093V"));

            // Trailing counterpart of the leading check: same row and flag conditions, but a
            // nonzero offset.
            if (showLineNumbers && cursor != null && !cursor.__x_xx_xx___x_x_xx____
                && cursor._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx == range.__x___x_xx_xx_xxxx__x___
                && cursor._x______x___x_x__x_x___x._x__x__xxx__x__xx__xx_x_ != 0)
            {
                builder.Append(_x__x_xxxx__xx__x_xx_x(tabIndex));
                builder.Append(_xx_xxxx_xx__xx___xx(tabIndex));
            }
            
            // Closes the numbering prefix that was opened at the top under the same flag.
            if (showLineNumbers)
            {
                builder.Append(___x__x_xx_x_xx__x_xx("p|>\u0008\u001EQ", "êçn\u000B\"â_"));
            }
        }

        /// <summary>
        /// Two ordered replacements on formatted cell output. First, a decoded prefix followed by
        /// one field value becomes another prefix followed by a different field value. Then a
        /// delimited field value becomes another delimited value. The fields searched for are the
        /// same ones used to build the row-numbering fragments in AppendDiffTable.
        /// </summary>
        private string ReplaceChangeMarkers(string html)
        {
            return html.Replace(___x__x_xx_x_xx__x_xx("1q{\u001B\u000F", "") + __x_x___xx_____x__xxx___,
                                ___x__x_xx_x_xx__x_xx(" nj(>", "") + __xxxx__x___x_x_xxxxxxx_)
                           .Replace(___x__x_xx_x_xx__x_xx("¡ëã÷î×\u0096\u0090", "ñÁèäi-æ") + _xxx__x____x__x_____x__ + ___x__x_xx_x_xx__x_xx("Í", "%Ù°@SKH\u001B"),
                                    ___x__x_xx_x_xx__x_xx("\u0080ÄÂÔÏ°÷ó", "{µ\u00A0Îý³¦éL") + __xxx_x__x__x___xxx_xx + ___x__x_xx_x_xx__x_xx("\u0083", "çãéë&øxÌÅ"));
        }
        
        /// <summary>
        /// Converts a line-and-offset position into the coordinate inside one cell: the count of
        /// separator matches before the offset, and the offset after the last such match. It
        /// returns the sentinel when the position lies on another line or outside the cell's offset
        /// range.
        /// </summary>
        private _x______x_xx____x_x_x_xx MapPositionToCell(_x______x_xx____x_x_x_xx position, int lineNumber,
            int[] cellOffsets, int cellIndex, string cellText)
        {
            // Skips entry 0 so that the cell starts at cellOffsets[cellIndex] and ends at
            // cellOffsets[cellIndex + 1]. The array must reach that second index.
            cellIndex++;
            
            // The range is half-open. With offsets {0, 4, 12, 20} and cellIndex 0 (shifted to 1),
            // the cell covers offsets 4 to 11. Offset 12 belongs to the next cell.
            if (position.__x_xxx__x____xxx_x_xxx == lineNumber && cellOffsets[cellIndex] <= position._x__x__xxx__x__xx__xx_x_ && cellOffsets[cellIndex + 1] > position._x__x__xxx__x__xx__xx_x_)
            {
                int i = 0;
                int textOffset = position._x__x__xxx__x__xx__xx_x_ - cellOffsets[cellIndex];
                
                // Each regex match is a separator inside the cell text. Group 1 gives its
                // position.
                var matches = __xxx___xxx_xx___xx_x__.___x_x__x__x_xxxx__.Matches(cellText);
                int lastTabPosition = -1;
                foreach (System.Text.RegularExpressions.Match match in matches)
                {
                    // Matches arrive left to right, so the loop stops at the first separator at or
                    // after the offset. i counts those before it.
                    if (match.Groups[1].Index >= textOffset)
                    {
                        break;
                    }
                    i++;
                    lastTabPosition = match.Groups[1].Index;
                }
                // With no separator before the offset, the offset stays relative to the cell start
                // and the segment index is 0.
                if (lastTabPosition != -1)
                {
                    // Makes the offset relative to the end of the last separator. For example,
                    // textOffset 5, a separator at 2 and a separator length of 1 give 5 - 3 = 2,
                    // so the result is (1, 2).
                    textOffset -= lastTabPosition + __xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_.Length;
                }
                return new _x______x_xx____x_x_x_xx(i, textOffset);
            }
            // Sentinel for positions on other lines or outside this cell.
            return _x______x_xx____x_x_x_xx._xx__x_xx___x_xx_xxx_x_x;
        }
    }
}
