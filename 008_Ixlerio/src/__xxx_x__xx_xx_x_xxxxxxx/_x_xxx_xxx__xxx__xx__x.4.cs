/*
 * Part of a line-based text converter that turns a range of text lines into table markup and
 * rewrites inline markers in a line into markup through a list of offset-based edits. The inline
 * rewrite finds each marker pair in a working copy of the line. It blanks each found pair so the
 * next search moves on, records replacements by position, and applies them all at once to the
 * unmodified text. Smaller members read lines by index to test for empty neighbouring lines, cut
 * text between two positions, find the word under a position, classify a position against word
 * characters, and report the bounds of the block holding a line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

using Ixlerio.__xx___x__x_xxxxxx_xxx_x;
using Ixlerio.__xxx__x_x___xxx___x__x_;
using WelreLio;

namespace Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
{
    public partial class _x_xxx_xxx__xxx__xx__x
    {
        /// <summary>
        /// Writes a table for the lines in range: the first line supplies the header row and any
        /// style, and every later line up to the range's last line becomes a body row. Body cells
        /// pass replacements to the cell converter, but header cells pass null, so replacements
        /// never touch the header. Cells are read from index 1 of each split line, so a split
        /// result with only index 0 yields no cells for that row.
        /// </summary>
        private void _xxx_x_xxx_x_x_x_xxx__(StringBuilder builder, bool appendRowMarker, string headerLine, Ixlerio.__xxx__x_x___xxx___x__x_.__x__xxx___x_x__x_____xx range, Dictionary<string, string> replacements = null)
        {
            // Two is subtracted from the range's count field to get the number of cells written
            // per row; a value of 2 or less writes no cells at all.
            int columnCount = range._x_xx_x__x_xx__x__x__x_ - 2;
            int rowCount = range._xx__x_x_xx_xxx_xxxx - range.______xx_xx_____xxxx + 1;
            __x_xxxxx___x_x_xxxx__x_ tableStyle;
            ___x__xxx___xxx__xxxxxx_ attributes;
            string[] headerCells;
            int styleStart, styleLength;
            // Parses a style from the header line; when none is found the attributes keep the
            // values set by their constructor.
            tableStyle = _____x__xx____x_x___xxxx._x_x__xx__x___xx_____xxx(headerLine, out styleStart, out styleLength);
            attributes = new ___x__xxx___xxx__xxxxxx_();
            if (tableStyle != null)
            {
                attributes._x_xx___xx_xxx_xx______x(tableStyle);
            }
            builder.Append(__xxxxxxx____x__xx___xx_(":yuyNL\u0010DJ< 6gC", "") + ___xx__x_x_xx____x_xx_Attribute(__xxxxxxx____x__xx___xx_("\u0088\u0090\u009Bk`|ziMN\u001C[P*\"&a", "gÝÖÎþÐ\u0011è\u0004"), attributes._xx_x_x_xx_x___xxx___x_x) + ___xx__x_x_xx____x_xx_Attribute(__xxxxxxx____x__xx___xx_("³¸²\u008A\u009EÉ", "¯âóJá\"\u0086$ïN%×F"), attributes._x__xx__x_x_x_xxx__x_x) + ___xx__x_x_xx____x_xx_Attribute(__xxxxxxx____x__xx___xx_("©½«\u0084\u0082\u009CÏÍts2jOKGQ", ""), attributes._x__xxxx_x_x___xxx_xxx__) + __xxxxxxx____x__xx___xx_("cv", "\u00ADñ)x\u001F9Àø"));
            builder.Append(__xxxxxxx____x__xx___xx_("D\u000Bîèõÿ\u009C", ""));
            builder.Append(__xxxxxxx____x__xx___xx_("\u008CÃÌû", "Â1¸\u0004·mBfþµMv/"));
            headerCells = _____x__xx____x_x___xxxx._x__x_______xxx___x___x_(headerLine, false);
            for (int column = 0; column < columnCount; column++)
            {
                if (headerCells.Length > column + 1)
                {
                    string cell = headerCells[column + 1];
                    // The width is emitted only when the attributes give a value other than -1 for
                    // that column; the column index is shifted by one to match the split cell
                    // index.
                    string width = attributes._______xxx_____xxxxx(column + 1) == -1 ? "" : __xxxxxxx____x__xx___xx_("\rèìûþ§", "\u000E\nzç>Í\\\u009C¾ÅLdÚ¡\u0097") + string.Format("{0}", attributes._______xxx_____xxxxx(column + 1)) + __xxxxxxx____x__xx___xx_("\u0007\u0006¾", "");
                    string cellAttributes = ___xx__x_x_xx____x_xx_Attribute(__xxxxxxx____x__xx___xx_("KQTU\"></\u000F\u000CB\u0015\u0012èäà£", "L\u0007mhµê$ðF¤#"), attributes._x____x__x_x___xx__xx_x) + ___xx__x_x_xx____x_xx_Attribute(__xxxxxxx____x__xx___xx_("<\t\u0001\u001B\t¸", ""), attributes.___x___xxxxxxx__xxx___) + ___xx__x_x_xx____x_xx_Attribute(__xxxxxxx____x__xx___xx_("", "ÐzeE¯Èy"), attributes._x__xxx_xxx_x_xx__xxxxx_) + width;
                    // When every attribute piece is empty, the shorter cell opening on the else
                    // branch is used, so no empty attribute list is written.
                    if (cellAttributes.Length > 0)
                    {
                        builder.Append(__xxxxxxx____x__xx___xx_("Çwb1kk_AQ\u0006`", "") + cellAttributes + __xxxxxxx____x__xx___xx_("¥°", "õ\u009Eá\u0011"));
                    }
                    else
                    {
                        builder.Append(__xxxxxxx____x__xx___xx_("ê©\u008CÕ", "êiä\u009D¤ÖáxÛyi\u00AD¯"));
                    }
                    builder.Append(__x_xx_x___xxx__xx__x__.____xx_____x_xxxxxx_x___(_____x__xx____x_x___xxxx._x__x__x_x__x__xx_xx(cell, null), null) ?? "");
                    builder.Append(__xxxxxxx____x__xx___xx_("¹£çò\u009F", "bìBó\u0085\u0098x"));
                }
            }
            builder.Append(__xxxxxxx____x__xx___xx_("W]\rò¹", "v\u001DÊ\r8É.¹y\"P"));
            builder.Append(__xxxxxxx____x__xx___xx_("", ""));
            builder.Append(__xxxxxxx____x__xx___xx_("Ó\u0082\u009Fjhj$", "\u0005æE¾"));
            // The loop runs rowCount - 1 times because the header line takes the first row of the
            // range.
            for (int rowIndex = 0; rowIndex < rowCount - 1; rowIndex++)
            {
                // Even-indexed body rows (the 1st, 3rd, ...) get a plain row opening, and
                // odd-indexed rows get the opening with the alternate-row attribute, so rows
                // alternate.
                if (rowIndex % 2 == 0)
                {
                    builder.Append(__xxxxxxx____x__xx___xx_("\u0085´µð", ""));
                }
                else
                {
                    builder.Append(__xxxxxxx____x__xx___xx_("!PY\u0012J4>\"0aA", "/!F\u0086K2Ú\u0014") + ___xx__x_x_xx____x_xx_Attribute(__xxxxxxx____x__xx___xx_("5?\u0006\u0007\u0014\u0008îýáò°ÇÄÞÖ²ý", "\u0007íÒ\u008Fë)Ø"), attributes._x_xx__xxxx_____x_x___) + __xxxxxxx____x__xx___xx_("\u008C\u008B", "Ò8\u007F$1`\n3Ï%8úµ¿"));
                }
                // Body rows start one line after the range start, so rowIndex 0 reads the line
                // after the header.
                int line = range.______xx_xx_____xxxx + rowIndex + 1;
                string[] cells = _____x__xx____x_x___xxxx._x__x_______xxx___x___x_(_x_xxxx__xxx_x____xxxx__(line), false);
                for (int cellIndex = 0; cellIndex < columnCount; cellIndex++)
                {
                    if (cells.Length > cellIndex + 1)
                    {
                        string cellText = cells[cellIndex + 1];
                        // The first cell of a row gets its own set of three attributes, and every
                        // other cell uses a single shared attribute.
                        if (cellIndex == 0)
                        {
                            builder.Append(__xxxxxxx____x__xx___xx_("", "") + ___xx__x_x_xx____x_xx_Attribute(__xxxxxxx____x__xx___xx_("Z^%&3)\r\u001C\u001E\u0013SæãÿõÓ\u0092", "\n\u0084|-\u0003l"), attributes.__x_xx_x__________xx___x) + ___xx__x_x_xx____x_xx_Attribute(__xxxxxxx____x__xx___xx_("\u00ADº°\u008C\u0098Ë", ""), attributes.____x__x_xxxx___xxxx_xxx) + ___xx__x_x_xx____x_xx_Attribute(__xxxxxxx____x__xx___xx_("ÿËÙÖÜ²ýÿ¥¤Ã\u0099\u009E\u0094ic", "ÉÄºT,"), attributes.__xxxx__x_x___x_x____x_) + __xxxxxxx____x__xx___xx_("£¶", "]\u009F']ì\u0090üôãM\u009AN'-"));
                        }
                        else
                        {
                            builder.Append(__xxxxxxx____x__xx___xx_("\u0017F]`4:,0\u0006WS", "") + ___xx__x_x_xx____x_xx_Attribute(__xxxxxxx____x__xx___xx_("", "Â\u0081ñF;±\u00A0\u0094"), attributes._x__xxxx_x_x___xxx_xxx__) + __xxxxxxx____x__xx___xx_("\u000C\u000B", "Ö\u0007¥ª¬Ûu¦[&Ìü"));
                        }
                        builder.Append(__x_xx_x___xxx__xx__x__.____xx_____x_xxxxxx_x___(_____x__xx____x_x___xxxx._x__x__x_x__x__xx_xx(cellText, null), replacements) ?? "");
                        // The non-short-circuit & still gives true only when both sides are true,
                        // so the marker is written after the last cell of each row only when
                        // appendRowMarker is set. The marker holds the source line number, e.g.
                        // range start 10 and rowIndex 2 gives 13.
                        if (cellIndex == columnCount - 1 & appendRowMarker)
                        {
                            builder.Append(string.Format("{0}{1}{2}", _xxxx__xx_xxxxxx____x_, range.______xx_xx_____xxxx + rowIndex + 1, __xxx___x_xxx___xx_xx_xx));
                        }
                        builder.Append(__xxxxxxx____x__xx___xx_("@¬þõ¦", "çÝ1\u0085`rTÁåAã"));
                    }
                }
                builder.Append(__xxxxxxx____x__xx___xx_("ïõ\u0095\u009AÑ", ""));
            }
            builder.Append(__xxxxxxx____x__xx___xx_("\u00A0\u008CÞÓ×Û¿ó", "gå.!À\u0097Ë\u000B§±\u0014â"));
            builder.Append(__xxxxxxx____x__xx___xx_("XD\u0006\u0018âëë«", "¿D+5à\u0089º\u001Dï"));
        }
        /// <summary>
        /// Turns inline markers in one text into markup. Each of the five marker kinds is searched
        /// in a fixed order, and every match adds edits that replace its opening and closing
        /// tokens. A second pass strips links from the converted text and wraps the content around
        /// the first link found.
        /// </summary>
        private string __x__x___xxx_xxx_xx_x_xx(string text)
        {
            // Text accepted by this check is returned as is, with no edits.
            if (_____x__xx____x_x___xxxx._xxx_xx__xxx__x__x__x___(text))
            {
                return text;
            }
            text = _____x__xx____x_x___xxxx._x__x__x_x__x__xx_xx(text, __xxxxxxx____x__xx___xx_("[\u000C\u0007B", ""));
            List<Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_> edits = new List<Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_>();
            // Markers are handled in this order, and each kind is fully exhausted before the next
            // begins, so earlier kinds blank their tokens before later kinds search.
            __x___xx_xxx__xx__x___x_[] markers = new __x___xx_xxx__xx__x___x_[] { _____x__xx____x_x___xxxx._x_xx_x_xxx____x_____x_x, _____x__xx____x_x___xxxx._x__xxxxx__xxx____xxx___, _____x__xx____x_x___xxxx.____xx_xx__xxx____xxx, _____x__xx____x_x___xxxx.__x_x___xxx_x___xxxxx_x, _____x__xx____x_x___xxxx.____xx__x_x___xxx__x__ };
            int markerIndex = 0;
            int startPosition = 0;
            int searchFrom = startPosition;
            // Searches run on working, but the edits are applied to text, so every position found
            // in working must match the same position in text; the masking below keeps token
            // lengths for that reason.
            string working = text;
            // Hides the second capture group of each regex match before searching, so marker
            // characters inside that group are not taken as markers.
            working = _xxxxxx_x_xx___x__x__x_x(working);
            string converted, scan, firstLink;
            while (markerIndex < markers.Length)
            {
                __x___xx_xxx__xx__x___x_ marker = markers[markerIndex];
                string opening = marker._xxx_x__xxxx_x_xxx____x_;
                string closing = marker._xxxx_x_x___xx__x___xx__;
                int openIndex, closeIndex;
                bool closed;
                if (_____x__xx____x_x___xxxx._x_______x_xxx__xxx_xx_x(working, opening, closing, searchFrom, marker._x_x_xx__xxx___xxx___x__, marker.__x__xxxxx_xx___x_, marker.__xxx____x_xxx_x_x__x_x_, out openIndex, out closeIndex, out closed))
                {
                    // An unclosed marker gets an empty closing token, so its closing edit inserts
                    // text at closeIndex without removing anything.
                    if (!closed)
                    {
                        closing = "";
                    }
                    StringBuilder masked;
                    int innerLength;
                    if (ReferenceEquals(marker, _____x__xx____x_x___xxxx.____xx_xx__xxx____xxx))
                    {
                        edits.Add(new Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_(openIndex, opening.Length, __xxxxxxx____x__xx___xx_("ü´ð", "\u008A¯\u0019m\u000B°ó¯")));
                        edits.Add(new Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_(closeIndex, closing.Length, __xxxxxxx____x__xx___xx_("T@\u0005C", "þ×°àRGèi^")));
                    }
                    else if (ReferenceEquals(marker, _____x__xx____x_x___xxxx._x_xx_x_xxx____x_____x_x))
                    {
                        edits.Add(new Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_(openIndex, opening.Length, __xxxxxxx____x__xx___xx_("K\rðî\u00AD", "")));
                        edits.Add(new Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_(closeIndex, closing.Length, __xxxxxxx____x__xx___xx_("\u0096\u009EËÊ¤ó", "Òy`ý")));
                    }
                    else if (ReferenceEquals(marker, _____x__xx____x_x___xxxx._x__xxxxx__xxx____xxx___))
                    {
                        edits.Add(new Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_(openIndex, opening.Length, __xxxxxxx____x__xx___xx_("z>!+\\", "")));
                        edits.Add(new Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_(closeIndex, closing.Length, __xxxxxxx____x__xx___xx_("DPõøä¥", "")));
                    }
                    else if (ReferenceEquals(marker, _____x__xx____x_x___xxxx.__x_x___xxx_x___xxxxx_x))
                    {
                        edits.Add(new Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_(openIndex, opening.Length, __xxxxxxx____x__xx___xx_("Í\u008D>", "Rð;s\u00AD%çª\u0013´6")));
                        edits.Add(new Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_(closeIndex, closing.Length, __xxxxxxx____x__xx___xx_("'\r\\\u000E", "$2£!|(")));
                    }
                    else if (ReferenceEquals(marker, _____x__xx____x_x___xxxx.____xx__x_x___xxx__x__))
                    {
                        int innerStart = openIndex + opening.Length;
                        string linkTarget;
                        int linkOffset, linkLength;
                        // Looks for a link inside the marked span. Its offset is relative to the
                        // span, so innerStart is added to get a position in the line.
                        linkTarget = _____x__xx____x_x___xxxx.___xxxx___xxx_xxx___xx(working.Substring(innerStart, closeIndex - innerStart), out linkOffset, out linkLength);
                        if (linkTarget != null)
                        {
                            // Drops the first two and last two characters of the found link, e.g.
                            // a 9-character match keeps its middle 5 characters.
                            linkTarget = __xxxxxxx____x__xx___xx_("q", "") + linkTarget.Substring(2, linkTarget.Length - 4);
                            // The link text is removed from the output, and in working it is
                            // overwritten with padding of the same length, so later searches skip
                            // it while offsets stay unchanged.
                            edits.Add(new Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_(innerStart + linkOffset, linkLength, ""));
                            string before = working.Substring(0, innerStart + linkOffset);
                            string padding = new string(_____x__xx____x_x___xxxx._____xx_x_x_xxx___xxx_x[0], linkLength);
                            string after = working.Substring(innerStart + linkOffset + linkLength);
                            working = before + padding + after;
                        }
                        // When no link was found linkTarget is null, and the concatenation then
                        // treats it as empty.
                        edits.Add(new Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_(openIndex, opening.Length, __xxxxxxx____x__xx___xx_("O\tñéá", "[ÕdÝàÅ\u0085}\u000F'+^nö") + linkTarget + __xxxxxxx____x__xx___xx_("\\", "X\t¯QÏu")));
                        edits.Add(new Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_(closeIndex, closing.Length, __xxxxxxx____x__xx___xx_("\u008E\u0096³·¯»â", "\u001Bò2rBWob\u0007")));
                    }
                    // With identical opening and closing tokens, the next search starts past the
                    // closing token, so that token cannot reopen a new pair. Otherwise it starts
                    // just after the opening token, which allows pairs nested inside this one.
                    if (opening == closing)
                    {
                        searchFrom = closeIndex + 1;
                    }
                    else
                    {
                        searchFrom = openIndex + opening.Length;
                    }
                    // Rebuilds working with the opening and closing tokens overwritten by the
                    // padding value and the inner text kept, so the same pair is not found again
                    // and the loop ends once no pair remains.
                    masked = new StringBuilder();
                    masked.Append(working.Substring(0, openIndex));
                    for (int i = 0; i < opening.Length; i++)
                    {
                        masked.Append(_____x__xx____x_x___xxxx._____xx_x_x_xxx___xxx_x);
                    }
                    innerLength = closeIndex - (openIndex + opening.Length);
                    masked.Append(working.Substring(openIndex + opening.Length, innerLength));
                    for (int j = 0; j < closing.Length; j++)
                    {
                        masked.Append(_____x__xx____x_x___xxxx._____xx_x_x_xxx___xxx_x);
                    }
                    masked.Append(working.Substring(closeIndex + closing.Length));
                    working = masked.ToString();
                }
                else
                {
                    // No further match for this kind, so the next kind is tried from position 0
                    // again.
                    markerIndex++;
                    searchFrom = startPosition;
                }
            }
            // Applies all collected edits to the original text in one step; the edits are then
            // cleared and reused for the link pass on the converted string.
            converted = Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_.______xx_xx__x__x_x_x(text, edits);
            scan = converted;
            edits.Clear();
            firstLink = null;
            // Each found link is removed by an edit and padded out in scan, so the next search
            // finds the following link and the loop ends when none remain. Only the first link's
            // stripped target is kept.
            while (true)
            {
                string link;
                int linkIndex, linkSpan;
                link = _____x__xx____x_x___xxxx.___xxxx___xxx_xxx___xx(scan, out linkIndex, out linkSpan);
                if (link == null)
                {
                    break;
                }
                if (firstLink == null)
                {
                    firstLink = __xxxxxxx____x__xx___xx_("Î", "") + link.Substring(2, link.Length - 4);
                }
                edits.Add(new Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_(linkIndex, linkSpan, ""));
                scan = scan.Substring(0, linkIndex) + new string(_____x__xx____x_x___xxxx._____xx_x_x_xxx___xxx_x[0], linkSpan) + scan.Substring(linkIndex + linkSpan);
            }
            // With at least one link, markup holding the first link's target is inserted at the
            // position the helper picks in the converted text, and a closing piece is appended at
            // its end (a zero-length edit at converted.Length).
            if (firstLink != null)
            {
                int insertIndex;
                ____xx_xx______xxx__x__x insertKind;
                string insertText;
                insertIndex = _____x__xx____x_x___xxxx.___xx__x_xxxx___x_xx_(converted, out insertKind, out insertText);
                edits.Add(new Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_(insertIndex, 0, __xxxxxxx____x__xx___xx_("\u0015CG_+", "Þ\u0084ùËÂ#!dû®\u0098A") + firstLink + __xxxxxxx____x__xx___xx_("7", "9M'[i%¿\u008B÷þ")));
                edits.Add(new Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_(converted.Length, 0, __xxxxxxx____x__xx___xx_("*2W[SW~", "Â©t5^")));
            }
            return Ixlerio.__xx___x__x_xxxxxx_xxx_x._xxxx_xx__xx_____xxxx_x_.______xx_xx__x__x_x_x(converted, edits);
        }
        /// <summary>
        /// Uses the class regex to replace each match with a rebuilt string. Group 1 is kept as is
        /// and group 2 is turned into the same number of 'x' characters, e.g. a 4-character group 2
        /// becomes xxxx.
        /// </summary>
        private string _xxxxxx_x_xx___x__x__x_x(string input)
        {
            return _x__x_x__xxx__xx__xx__xx.Replace(input, (Match match) =>
            {
                string hidden = match.Groups[2].Value;
                hidden = new string('x', hidden.Length);
                return __xxxxxxx____x__xx___xx_("*", "+C¸J!æ\u0010\u0096ª\u001B*\u0090ý") + string.Format("{0}", match.Groups[1]) + __xxxxxxx____x__xx___xx_("»Å", "") + hidden + __xxxxxxx____x__xx___xx_("\u0007", "¦d¨zµ0ùY-\u008D");
            });
        }
        /// <summary>
        /// True when lineIndex is the last line (or beyond it) or when the following line is empty;
        /// the bounds check comes first so no line past the end is read.
        /// </summary>
        private bool ___xxx____xx__x_x_xxxx(int lineIndex)
        {
            if (lineIndex >= __xxx_x_____xxxx_xxx___x - 1)
            {
                return true;
            }
            return _x_xxxx__xxx_x____xxxx__(lineIndex + 1).Length == 0;
        }
        /// <summary>
        /// True for the first line or when the line before is empty; lineIndex 0 returns before
        /// index -1 would be read.
        /// </summary>
        private bool _x_____xxx_xxxxxxx_x_x(int lineIndex)
        {
            if (lineIndex == 0)
            {
                return true;
            }
            return _x_xxxx__xxx_x____xxxx__(lineIndex - 1).Length == 0;
        }
        /// <summary>
        /// Returns the text from start up to end, with end's column excluded. If either position
        /// equals the sentinel value, an empty string is returned.
        /// </summary>
        public string _____x___x_x_x_x__x_x__(_x__x_xxx_x_x_x_xxxxxx start, _x__x_xxx_x_x_x_xxxxxx end, bool normalize = false)
        {
            if (start == _x__x_xxx_x_x_x_xxxxxx.__x_xx_x_xxxxx___x____xx || end == _x__x_xxx_x_x_x_xxxxxx.__x_xx_x_xxxxx___x____xx)
            {
                return "";
            }
            string lineText;
            // For positions on one line, normalization runs before the cut, so the column offsets
            // are applied to the normalized line. Across lines it runs after joining.
            if (start._xxxx__x_x_____x____xx_ == end._xxxx__x_x_____x____xx_)
            {
                lineText = _x_xxxx__xxx_x____xxxx__(start._xxxx__x_x_____x____xx_);
                if (normalize)
                {
                    lineText = _xxxx___xxxxxxxxxx___xx(lineText);
                }
                return lineText.Substring(start._____xxxx_x_xx_x____x_x, end._____xxxx_x_xx_x____x_x - start._____xxxx_x_xx_x____x_x);
            }
            string firstPart = _x_xxxx__xxx_x____xxxx__(start._xxxx__x_x_____x____xx_);
            firstPart = firstPart.Substring(start._____xxxx_x_xx_x____x_x);
            string lastPart = _x_xxxx__xxx_x____xxxx__(end._xxxx__x_x_____x____xx_);
            lastPart = lastPart.Substring(0, end._____xxxx_x_xx_x____x_x);
            StringBuilder builder = new StringBuilder();
            builder.Append(firstPart + __xxxxxxx____x__xx___xx_("m", "¿ÃK\u0098_²"));
            string result;
            for (int line = start._xxxx__x_x_____x____xx_ + 1; line < end._xxxx__x_x_____x____xx_; line++)
            {
                builder.Append(_x_xxxx__xxx_x____xxxx__(line) + __xxxxxxx____x__xx___xx_("Ö", "í\u0088[\u000Bâ¬¶"));
            }
            builder.Append(lastPart);
            result = builder.ToString();
            if (normalize)
            {
                result = _xxxx___xxxxxxxxxx___xx(result);
            }
            return result;
        }
        /// <summary>
        /// Returns the run of word characters around position on its line and sets the run's bounds
        /// through wordStart and wordEnd, with wordEnd one past the last character.
        /// </summary>
        public string ______xxx__x_x___xx__xx_(_x__x_xxx_x_x_x_xxxxxx position, out _x__x_xxx_x_x_x_xxxxxx wordStart, out _x__x_xxx_x_x_x_xxxxxx wordEnd)
        {
            string line = _x_xxxx__xxx_x____xxxx__(position._xxxx__x_x_____x____xx_);
            char[] chars = line.ToCharArray();
            bool changed = false;
            // Ranges reported by the library call are overwritten with spaces in a copy of the
            // line, and so are characters accepted by the predicate below, so the word scans see
            // spaces in place of that text.
            WelreLio.___x___x_x__xxx_x_xx_xx._xx_x_xxx_xxxxx__xx__xx._xx__x_x_x_xxxxx____.___x__x_x_xx_x____xx_x_(line, delegate (int index, int length)
            {
                changed = true;
                for (int k = index; k < index + length; k++)
                {
                    chars[k] = ' ';
                }
            });
            int first, last;
            for (int i = 0; i < chars.Length; i++)
            {
                if (_xxxx___x_x___x____._xxx____x_x___x__xxx__xx(chars[i]))
                {
                    chars[i] = ' ';
                    changed = true;
                }
            }
            if (changed)
            {
                line = new string(chars);
            }
            // Past the end of the line, or on a non-word character, both bounds collapse to
            // position and the result is empty.
            if (position._____xxxx_x_xx_x____x_x >= line.Length || !WelreLio.___x___x_x__xxx_x_xx_xx._xx__xxx__xxx_xxx_xxx__x._xx_x_x__x_x__x_x_x__xx(line[position._____xxxx_x_xx_x____x_x]))
            {
                wordStart = wordEnd = position;
                return "";
            }
            // Scans left and right from position while characters are word characters. E.g. in "ab
            // cd" at column 4, when letters count as word characters, first is 3 and last is 4, so
            // "cd" is returned with bounds (line,3) and (line,5).
            first = -1;
            for (int i = position._____xxxx_x_xx_x____x_x; i >= 0; i--)
            {
                if (!WelreLio.___x___x_x__xxx_x_xx_xx._xx__xxx__xxx_xxx_xxx__x._xx_x_x__x_x__x_x_x__xx(line[i]))
                {
                    break;
                }
                first = i;
            }
            last = -1;
            for (int i = position._____xxxx_x_xx_x____x_x; i < line.Length; i++)
            {
                if (!WelreLio.___x___x_x__xxx_x_xx_xx._xx__xxx__xxx_xxx_xxx__x._xx_x_x__x_x__x_x_x__xx(line[i]))
                {
                    break;
                }
                last = i;
            }
            wordStart = new _x__x_xxx_x_x_x_xxxxxx(position._xxxx__x_x_____x____xx_, first);
            wordEnd = new _x__x_xxx_x_x_x_xxxxxx(position._xxxx__x_x_____x____xx_, last + 1);
            return line.Substring(first, last - first + 1);
        }
        /// <summary>
        /// Looks only at the character before position and is true when either of the two library
        /// predicates accepts it.
        /// </summary>
        public bool ___x__xx__xx__x__xx_xxxx(_x__x_xxx_x_x_x_xxxxxx position)
        {
            char previous, next;
            WelreLio.___x___x_x__xxx_x_xx_xx._xx__xxx__xxx_xxx_xxx__x._____x____x_xx_xx(_x_xxxx__xxx_x____xxxx__(position._xxxx__x_x_____x____xx_), position._____xxxx_x_xx_x____x_x, out previous, out next);
            return WelreLio.___x___x_x__xxx_x_xx_xx._xx__xxx__xxx_xxx_xxx__x._xxxx_x__xxx__x_xxx_x__x(previous) || WelreLio.___x___x_x__xxx_x_xx_xx._xx__xxx__xxx_xxx_xxx__x.__xxx__x_x___x_x_x_xx_(previous);
        }
        /// <summary>
        /// True when the characters on both sides of position are word characters, i.e. position
        /// lies inside a word.
        /// </summary>
        public bool ____x_xxx___x_xx_x____x_(_x__x_xxx_x_x_x_xxxxxx position)
        {
            char previous, next;
            WelreLio.___x___x_x__xxx_x_xx_xx._xx__xxx__xxx_xxx_xxx__x._____x____x_xx_xx(_x_xxxx__xxx_x____xxxx__(position._xxxx__x_x_____x____xx_), position._____xxxx_x_xx_x____x_x, out previous, out next);
            return WelreLio.___x___x_x__xxx_x_xx_xx._xx__xxx__xxx_xxx_xxx__x._xx_x_x__x_x__x_x_x__xx(previous) && WelreLio.___x___x_x__xxx_x_xx_xx._xx__xxx__xxx_xxx_xxx__x._xx_x_x__x_x__x_x_x__xx(next);
        }
        /// <summary>
        /// True when position is at the start of a word: the character before is not a word
        /// character and the one after is.
        /// </summary>
        public bool __xxxxxxx_x_x_x_____xxxx(_x__x_xxx_x_x_x_xxxxxx position)
        {
            char previous, next;
            WelreLio.___x___x_x__xxx_x_xx_xx._xx__xxx__xxx_xxx_xxx__x._____x____x_xx_xx(_x_xxxx__xxx_x____xxxx__(position._xxxx__x_x_____x____xx_), position._____xxxx_x_xx_x____x_x, out previous, out next);
            return !WelreLio.___x___x_x__xxx_x_xx_xx._xx__xxx__xxx_xxx_xxx__x._xx_x_x__x_x__x_x_x__xx(previous) && WelreLio.___x___x_x__xxx_x_xx_xx._xx__xxx__xxx_xxx_xxx__x._xx_x_x__x_x__x_x_x__xx(next);
        }
        /// <summary>
        /// True when position is at the end of a word: the character before is a word character and
        /// the one after is not.
        /// </summary>
        public bool _xxx___xx_xxxx__x_x__x(_x__x_xxx_x_x_x_xxxxxx position)
        {
            char previous, next;
            WelreLio.___x___x_x__xxx_x_xx_xx._xx__xxx__xxx_xxx_xxx__x._____x____x_xx_xx(_x_xxxx__xxx_x____xxxx__(position._xxxx__x_x_____x____xx_), position._____xxxx_x_xx_x____x_x, out previous, out next);
            return WelreLio.___x___x_x__xxx_x_xx_xx._xx__xxx__xxx_xxx_xxx__x._xx_x_x__x_x__x_x_x__xx(previous) && !WelreLio.___x___x_x__xxx_x_xx_xx._xx__xxx__xxx_xxx_xxx__x._xx_x_x__x_x__x_x_x__xx(next);
        }
        /// <summary>
        /// Reports the first and last line of the block that holds lineIndex. The last line is
        /// derived from the count of lines returned, so an empty list gives lastLine = firstLine -
        /// 1.
        /// </summary>
        private void __xxx_xxxxx____xxx__x__x(int lineIndex, out int firstLine, out int lastLine)
        {
            List<string> lines = _____xx__x_xxxxxx_xxxx_x(lineIndex, out firstLine);
            lastLine = firstLine + lines.Count - 1;
        }
    }
}
