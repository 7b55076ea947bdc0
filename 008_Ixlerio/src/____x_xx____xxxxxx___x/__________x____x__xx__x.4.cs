/*
 * Turns a range of source rows into a grid of output text, and separately reworks delimited
 * regions of a text. AppendTable first emits a header row built from headerSource. It then emits
 * one row for each later source row, splits every row into cells and renders each cell through
 * __xxxxx___xxxx__xx_x_x_x followed by RewriteMarkers. MapToCell translates the three selection
 * positions into line and offset inside each cell. MaskStyleRegions makes two passes, each
 * collecting edits against one text and applying them together through
 * __x_xx_xx__xxxxxxxxxxx_.__xxx__x_x_xxx_x_x_xx_xx: the first replaces delimiters for five
 * patterns, and the second removes runs and reinserts only the first one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Ixlerio._x_xx_xxxx__xxx___xxx_;
using Ixlerio._x_xxxx__xx__x___xx__xx;

namespace Ixlerio.____x_xx____xxxxxx___x
{
	public partial class __________x____x__xx__x
	{
        /// <summary>
        /// Appends to builder a header row taken from headerSource, followed by one row for each
        /// remaining row of range. markAnchors adds anchor fragments around the grid, the rows and
        /// the cells. selection, variables, contextValue and optionValue are passed on to every
        /// cell's rendering. variant reaches only the two fragments emitted for a selection on the
        /// range's first row.
        /// </summary>
        private void AppendTable(StringBuilder builder, bool markAnchors, __x____x_x__x__x_xxx_x__ selection, string headerSource, Ixlerio.__x_x__x__x_____xx_____.___xxxxxx_x__xxx__x____x range, Dictionary<string, string> variables, string contextValue, string optionValue, int? variant = null)
        {
            // Two less than range._x_x_xxx__x_x___x____xx. Cell index 0 is never rendered, so
            // columns read cells[1] through cells[columnCount].
            int columnCount = range._x_x_xxx__x_x___x____xx - 2;
            // Inclusive row count: a range from row 10 to row 14 gives 5. Row 10 becomes the
            // header and rows 11 to 14 come from the body loop below.
            int rowCount = range.__x_x__x_xxxxxxx__x__x__ - range._x___xxx_x____x__xx__x_x + 1;
            _x__x_x__xx___x_x__ header;
            __x___xx_x____xx_xxxxx_x style;
            string anchor;
            string[] cells;
            int[] offsets;
            int headerStart, headerLength;

            // The parsed header only feeds style; a null result leaves style at its defaults.
            header = __x_x_x___x__xxx_xx_x_x_._xxxxx_x_xx__x____xx_(headerSource, out headerStart, out headerLength);
            style = new __x___xx_x____xx_xxxxx_x();
            if (header != null)
            {
                style.__x_x_xx__xx_x_xxxx__xxx(header);
            }

            if (markAnchors)
            {
                builder.Append(string.Concat(new string[]
                {
                    _x________xx___x_xxxxx_x("", "R¤é{ª"),
                    _x___x____x____x_xxxxx_,
                    _x________xx___x_xxxxx_x("W\\êî¬º", "\u008C[¾ÎËÖ¹Ð\u009A?"),
                    $"{__xx_x_x_x__xxxxx_xx____}{range._x___xxx_x____x__xx__x_x}",
                    _x________xx___x_xxxxx_x("íè", "X×u*\u0012-j%y¿")
                }));
            }

            // A selection on the range's first row is emitted exactly once. It appears here when
            // its __x__xxxxx_xxxx_x__x_xx is 0, or after the grid when that value is nonzero. With
            // ______xx___x_x___x_x__x set, it is emitted at neither point.
            if (markAnchors && selection != null && !selection.______xx___x_x___x_x__x && selection._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx == range._x___xxx_x____x__xx__x_x && selection._xx__xx____x_x__x__x___.__x__xxxxx_xxxx_x__x_xx == 0)
            {
                builder.Append(_x_x__xx_xxxx_x_xx_xxx(variant));
                builder.Append(_x_x_xx_xxxxxxxx__x___(variant));
            }

            builder.Append(
                _x________xx___x_xxxxx_x("", "×n\u00A0à¼\u0084ë\u0011Þü") +
                _x__x___x_______x____xx_Attribute(_x________xx___x_xxxxx_x("", "\u0099>F\u009Cª[Dâ"), style._xx_____xxx_x_xxxxxxxxxx) +
                _x__x___x_______x____xx_Attribute(_x________xx___x_xxxxx_x("", "ÖÒTí"), style.__xx_x__xx__x___x____) +
                _x__x___x_______x____xx_Attribute(_x________xx___x_xxxxx_x("", "i<ïfN)IÚ"), style.____x_x__xxxx_x_xxxx_x_x) +
                _x________xx___x_xxxxx_x(".-", "\u0005S[X¼\u0012¹½Óoàs¬³"));
            builder.Append(_x________xx___x_xxxxx_x(">}xr\u007FA\u0012", "Â .ð«bü"));

            // Empty unless markAnchors is set, so the concatenation below then adds nothing
            // between its fragments.
            anchor = "";
            if (markAnchors)
            {
                anchor = string.Concat(new string[]
                {
                    _x________xx___x_xxxxx_x("#i}ylU\u0010\u0016", ""),
                    _xxx____xxxx_xxx_xx_xx_x,
                    _x________xx___x_xxxxx_x("Ú nj(>", "ÕÏO\u0004\u0085æÐkU"),
                    $"{_xx__x_x__x_xxx_xxx____x}{range._x___xxx_x____x__xx__x_x}",
                    _x________xx___x_xxxxx_x("Á", "")
                });
            }
            builder.Append(_x________xx___x_xxxxx_x("3bo", "\u0017ÑÌY{n\u0012µ") + anchor + _x________xx___x_xxxxx_x("/", ""));

            // Header cells and their source offsets. MapToCell indexes offsets with the same shift
            // by one that is used for cells.
            cells = __x_x_x___x__xxx_xx_x_x_._____xxx_xxx_xxxxxx_xx__(headerSource, false);
            offsets = __x_x_x___x__xxx_xx_x_x_.__x___xx___xx_____xxxx_(headerSource, false);

            for (int column = 0; column < columnCount; column++)
            {
                // A column with no matching cell emits nothing at all, so a short row yields fewer
                // cells than columnCount.
                if (cells.Length > column + 1)
                {
                    string cellAnchor = "";
                    if (markAnchors)
                    {
                        cellAnchor = string.Concat(new string[]
                        {
                            _x________xx___x_xxxxx_x("Ó\u0099nhcd#\u0007", ""),
                            ___x____xxx_x__xxxx__xx_,
                            _x________xx___x_xxxxx_x("ir0\u0004ZL", "\u0014|Gs¦²$"),
                            $"{__________x___x__x____xx}{column + 1}",
                            _x________xx___x_xxxxx_x("j", "")
                        });
                    }

                    string cellText = cells[column + 1];
                    // A width of -1 gives no attribute; any other value is written between the two
                    // fragments.
                    string widthAttribute = style._xxx_x_xx_xxx_xx_x__x___(column + 1) == -1
                        ? ""
                        : string.Concat(
                            _x________xx___x_xxxxx_x("\u0086\u0091dsf/", "pÐÞÑß°\u0002þ\u001Cþú\u001Aù"),
                            $"{style._xxx_x_xx_xxx_xx_x__x___(column + 1)}",
                            _x________xx___x_xxxxx_x("ÑÐ\u0094", "Ë³wª\u0087h"));
                    string attributes =
                        _x__x___x_______x____xx_Attribute(_x________xx___x_xxxxx_x("", ""), style._xx_x______x_xx__x_x___x) +
                        _x__x___x_______x____xx_Attribute(_x________xx___x_xxxxx_x("\u001Céáûé\u0098", "(®òµ¯$5%"), style._x_x_xx_xxxx_xx____) +
                        _x__x___x_______x____xx_Attribute(_x________xx___x_xxxxx_x("þÌØÕÝÍüíå«\u009AÉ\u0083\u0098\u0092oi", ""), style.__xx_xxxx____x_xxxxx_xxx) +
                        widthAttribute;

                    // When every attribute helper returns empty text, the bare opening fragment is
                    // used instead.
                    if (attributes.Length > 0)
                    {
                        builder.Append(_x________xx___x_xxxxx_x("\u0011@Sb:$.2\0QQ", "v¢°c") + attributes + _x________xx___x_xxxxx_x("¡", "@QÂ/\u00ADCHæ") + cellAnchor + _x________xx___x_xxxxx_x("¬", "Ñ(+mÅLÎË"));
                    }
                    else
                    {
                        builder.Append(_x________xx___x_xxxxx_x("Çwb", "") + cellAnchor + _x________xx___x_xxxxx_x("\u000B", ""));
                    }

                    // Each of the three selection positions becomes a line and offset inside this
                    // cell. A position outside the cell becomes the sentinel that MapToCell
                    // returns.
                    __x____x_x__x__x_xxx_x__ cellSelection = null;
                    if (selection != null)
                    {
                        cellSelection = new __x____x_x__x__x_xxx_x__(new __xx__xx__x__xxxx__x____
                        {
                            _xxx_x__x_x__x_xxxx_xx_ = MapToCell(selection.__xxxx__xx____xxxxx_x___, range._x___xxx_x____x__xx__x_x, offsets, column, cellText),
                            _x_xx__x_x_____x_x__x_xx = MapToCell(selection.__x_x_x__xx___xxx_x___x_, range._x___xxx_x____x__xx__x_x, offsets, column, cellText),
                            _xxxxxx______xxxx__xx__ = MapToCell(selection.__x___x_x_x_x__x_xxxx_xx, range._x___xxx_x____x__xx__x_x, offsets, column, cellText)
                        });
                    }

                    // The cell text is converted, rendered, then passed through RewriteMarkers
                    // before it joins builder. The rewrite therefore touches only cell output,
                    // never the row and cell anchors this method appends directly.
                    string cellHtml = __xxxxx___xxxx__xx_x_x_x._x_xxx__xxxx__x_xx____xx(__x_x_x___x__xxx_xx_x_x_.__xxx__x_______x___x__x_(cellText, null), markAnchors, cellSelection, variables, contextValue, optionValue);
                    cellHtml = RewriteMarkers(cellHtml);
                    builder.Append(cellHtml);
                    builder.Append(_x________xx___x_xxxxx_x("\u000C\u0018J-r", ""));
                }
            }

            builder.Append(_x________xx___x_xxxxx_x("+1Q^\r", "h0Ü¡Û\u0011\u009Fïô"));
            builder.Append(_x________xx___x_xxxxx_x("", "ÁS\u0012´=KQ"));
            builder.Append(_x________xx___x_xxxxx_x("Àpi}}Y\u0019", "[j1\u0006£ýq§g"));

            // Starts at 1 because the range's first row was already emitted as the header.
            for (int row = 1; row < rowCount; row++)
            {
                // Absolute source row number: range start 10 with row 3 gives 13. It is used for
                // the anchor, the source lookup and the selection mapping.
                int rowNumber = range._x___xxx_x____x__xx__x_x + row;

                anchor = "";
                if (markAnchors)
                {
                    anchor = string.Concat(new string[]
                    {
                        _x________xx___x_xxxxx_x("¿ÅÁÕÈ±ôò", ""),
                        _xxx____xxxx_xxx_xx_xx_x,
                        _x________xx___x_xxxxx_x("üÅ\u0085\u0097Ç ", ""),
                        $"{_xx__x_x__x_xxx_xxx____x}{rowNumber}",
                        _x________xx___x_xxxxx_x("\u0086", "ë\u0013¯õØ8Õé\u009C")
                    });
                }

                // Odd rows get the plain opening and even rows the one carrying
                // style._x__x_xxxx_xx_____x, so the styling alternates from row 1 onward.
                if (row % 2 != 0)
                {
                    builder.Append(_x________xx___x_xxxxx_x("Áq~", "ï©\u008EÕ³\u0012}È<ªþîW") + anchor + _x________xx___x_xxxxx_x("\u000B", "GMHX 8ú²ö¹E1\u008Fù"));
                }
                else
                {
                    builder.Append(
                        _x________xx___x_xxxxx_x("", "") +
                        _x__x___x_______x____xx_Attribute(_x________xx___x_xxxxx_x("ôüÇÀÕË¯²\u00A0±ñ\u0080\u0085\u009D\u0097r=", "\u0096\"¨5aÏ?l"), style._x__x_xxxx_xx_____x) +
                        _x________xx___x_xxxxx_x("o", "") + anchor + _x________xx___x_xxxxx_x("\u007F", ""));
                }

                // Each body row is fetched by its absolute number and split afresh, which replaces
                // the header's cells and offsets.
                string rowSource = _x___xxx__x_xx___x______(rowNumber);
                cells = __x_x_x___x__xxx_xx_x_x_._____xxx_xxx_xxxxxx_xx__(rowSource, false);
                offsets = __x_x_x___x__xxx_xx_x_x_.__x___xx___xx_____xxxx_(rowSource, false);

                for (int column = 0; column < columnCount; column++)
                {
                    if (cells.Length > column + 1)
                    {
                        string cellText = cells[column + 1];
                        string cellAnchor = "";
                        if (markAnchors)
                        {
                            cellAnchor = string.Concat(new string[]
                            {
                                _x________xx___x_xxxxx_x("\u000EVP\"9\"e}", "\u0017e1\u0080"),
                                ___x____xxx_x__xxxx__xx_,
                                _x________xx___x_xxxxx_x("~C\u0003\u0015E]", ""),
                                $"{__________x___x__x____xx}{column + 1}",
                                _x________xx___x_xxxxx_x("µ", "")
                            });
                        }

                        // The first column receives three style attributes; every other column
                        // receives only ____x_x__xxxx_x_xxxx_x_x.
                        if (column == 0)
                        {
                            builder.Append(
                                _x________xx___x_xxxxx_x("", "") +
                                _x__x___x_______x____xx_Attribute(_x________xx___x_xxxxx_x("dlwpE[_BP!a05\r\u0007\u001DL", ""), style.___x_x_xxx_x_x___x__x_x_) +
                                _x__x___x_______x____xx_Attribute(_x________xx___x_xxxxx_x("ÿÌÆÞÊ\u0085", "Û¯ì$b\u0098"), style.__xxxx_xxx_x_xx_xxxxx_xx) +
                                _x__x___x_______x____xx_Attribute(_x________xx___x_xxxxx_x("eagxFX\u000B\tO>m'4\u000E\0\u0014", "k`C÷"), style.__x_x____x_xxxx__xxxx_xx) +
                                _x________xx___x_xxxxx_x("Q", "") + cellAnchor + _x________xx___x_xxxxx_x("\u00AD", "\u0002®Ð\u0012oý\túw"));
                        }
                        else
                        {
                            builder.Append(
                                _x________xx___x_xxxxx_x("", "") +
                                _x__x___x_______x____xx_Attribute(_x________xx___x_xxxxx_x("", ",\n\u0083+~bÂ8"), style.____x_x__xxxx_x_xxxx_x_x) +
                                _x________xx___x_xxxxx_x("Y", "+>/âw÷´\u0016(Ö\u0094ü]") + cellAnchor + _x________xx___x_xxxxx_x("8", "ú1tevJú"));
                        }

                        __x____x_x__x__x_xxx_x__ cellSelection = null;
                        if (selection != null)
                        {
                            cellSelection = new __x____x_x__x__x_xxx_x__(new __xx__xx__x__xxxx__x____
                            {
                                _xxx_x__x_x__x_xxxx_xx_ = MapToCell(selection.__xxxx__xx____xxxxx_x___, rowNumber, offsets, column, cellText),
                                _x_xx__x_x_____x_x__x_xx = MapToCell(selection.__x_x_x__xx___xxx_x___x_, rowNumber, offsets, column, cellText),
                                _xxxxxx______xxxx__xx__ = MapToCell(selection.__x___x_x_x_x__x_xxxx_xx, rowNumber, offsets, column, cellText)
                            });
                        }

                        string cellHtml = __xxxxx___xxxx__xx_x_x_x._x_xxx__xxxx__x_xx____xx(__x_x_x___x__xxx_xx_x_x_.__xxx__x_______x___x__x_(cellText, null), markAnchors, cellSelection, variables, contextValue, optionValue);
                        cellHtml = RewriteMarkers(cellHtml);
                        builder.Append(cellHtml);
                        builder.Append(_x________xx___x_xxxxx_x("Å.|k(", "êª\u0019Ká\u001F"));
                    }
                }

                builder.Append(_x________xx___x_xxxxx_x("ÞÆ\u0084\u0085À", "}\u0012vÜÅõÚ\u00A0\u0001n"));
            }

            builder.Append(_x________xx___x_xxxxx_x("\u001B\u0001A^,.(f", "Å»_FÖV"));
            builder.Append(_x________xx___x_xxxxx_x("", "í\u00A0E\u008B;®\n'*ÍÊ"));

            // The complement of the check before the grid: a nonzero column selects this later
            // position.
            if (markAnchors && selection != null && !selection.______xx___x_x___x_x__x && selection._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx == range._x___xxx_x____x__xx__x_x && selection._xx__xx____x_x__x__x___.__x__xxxxx_xxxx_x__x_xx != 0)
            {
                builder.Append(_x_x__xx_xxxx_x_xx_xxx(variant));
                builder.Append(_x_x_xx_xxxxxxxx__x___(variant));
            }

            // Closing fragment paired with the one appended at the start when markAnchors is set.
            if (markAnchors)
            {
                builder.Append(_x________xx___x_xxxxx_x("", "Ìr«êéåvê·\u008BÒ\u0008ý¹"));
            }
        }

        /// <summary>
        /// Rewrites fragments built on _xx__x_x__x_xxx_xxx____x and _xxx____xxxx_xxx_xx_xx_x, the
        /// same fields AppendTable uses in its row anchors. They are replaced with fragments built
        /// on ___x_xx_xxx_x___xxxx___x and _xx_x_______x_xx_xx___x_. The first Replace runs before
        /// the second, so the second sees the first one's output.
        /// </summary>
        private string RewriteMarkers(string html)
        {
            return html
                .Replace(
                    _x________xx___x_xxxxx_x("\u0012P$zl", "8Ðù/T\u009A?") + _xx__x_x__x_xxx_xxx____x,
                    _x________xx___x_xxxxx_x("\u001A(,rt", "äÏì\u0098£\u0098.}òFè.ðc\u000BB0") + ___x_xx_xxx_x___xxxx___x)
                .Replace(
                    _x________xx___x_xxxxx_x("p42\u0004\u001F\0G£", "") + _xxx____xxxx_xxx_xx_xx_x + _x________xx___x_xxxxx_x("æ", ""),
                    _x________xx___x_xxxxx_x("", "\\Û ûíVg\u009F#8") + _xx_x_______x_xx_xx___x_ + _x________xx___x_xxxxx_x("ì", "4\u008Câ+æ¤"));
        }

        /// <summary>
        /// Converts a selection position into a line and offset within one cell. It matches only
        /// when the position is on row and its offset falls in the half-open span from this cell's
        /// start up to the next cell's start. Otherwise it returns
        /// ___x__x_xx__x_____x__x_.____x_xx__x___x_x__x_x.
        /// </summary>
        private ___x__x_xx__x_____x__x_ MapToCell(___x__x_xx__x_____x__x_ position, int row, int[] offsets, int column, string cellText)
        {
            // Shifts the index to the offsets entry that pairs with cells[column + 1]. offsets
            // must then also hold the entry one past it, which marks the cell's end.
            column++;
            if (position._____xxxx__x___x___x_xxx == row && offsets[column] <= position.__x__xxxxx_xxxx_x__x_xx && offsets[column + 1] > position.__x__xxxxx_xxxx_x__x_xx)
            {
                int line = 0;
                // Offset relative to the cell's start, in the same units as the match indices in
                // cellText.
                int offset = position.__x__xxxxx_xxxx_x__x_xx - offsets[column];
                MatchCollection matches = __x_x_x___x__xxx_xx_x_x_.___x_x__xx_x______x_x__x.Matches(cellText);
                int lastBreak = -1;
                // Matches come in text order, so the loop stops at the first break at or beyond
                // offset; line counts the breaks before it.
                foreach (Match match in matches)
                {
                    if (match.Groups[1].Index >= offset)
                    {
                        break;
                    }
                    line++;
                    lastBreak = match.Groups[1].Index;
                }
                if (lastBreak != -1)
                {
                    offset -= lastBreak + __x_x_x___x__xxx_xx_x_x_.____xx__xx_xx_xxxxxx_x_x.Length;
                }
                return new ___x__x_xx__x_____x__x_(line, offset);
            }
            return ___x__x_xx__x_____x__x_.____x_xx__x___x_x__x_x;
        }

        /// <summary>
        /// Rewrites delimited regions of html in two passes and returns the edited text. Positions
        /// come from a working copy that is blanked as it is searched, so the same region is never
        /// matched twice.
        /// </summary>
        private string MaskStyleRegions(string html)
        {
            // When this check holds, the input is returned without any edits.
            if (__x_x_x___x__xxx_xx_x_x_.__xx____xxx__x__xx_xx___(html))
            {
                return html;
            }

            html = __x_x_x___x__xxx_xx_x_x_.__xxx__x_______x___x__x_(html, _x________xx___x_xxxxx_x("ü¥¼ë", "üV!Læ«\u0091+"));

            List<Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_> edits = new List<Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_>();

            // Patterns are handled in this order, and each one is exhausted before the next
            // begins. Regions matched earlier are blanked, so later patterns cannot match their
            // delimiters.
            __x_xxx____x__xx_xxxxx__[] patterns = new __x_xxx____x__xx_xxxxx__[]
            {
                __x_x_x___x__xxx_xx_x_x_._xxxxxxxxxxxx___xxxxx,
                __x_x_x___x__xxx_xx_x_x_._x_x____xxx_xxxx_xxxxx_,
                __x_x_x___x__xxx_xx_x_x_._xx__xx______xxxx_x_xx__,
                __x_x_x___x__xxx_xx_x_x_._x_xxx___x_xxx__xxx_xx,
                __x_x_x___x__xxx_xx_x_x_.___xxxx_____xxx___xx_x__
            };

            int patternIndex = 0;
            int startPosition = 0;
            int searchFrom = startPosition;
            string working = html;
            // Edits take their positions from working but are applied to html. The blanking below
            // overwrites characters in place rather than removing them, so positions stay aligned
            // with the text the edits are applied to.
            working = __x__xxx_x____x__x__xx_(working);
            string marked, remaining, firstStyle;

            while (patternIndex < patterns.Length)
            {
                __x_xxx____x__xx_xxxxx__ pattern = patterns[patternIndex];
                string opening = pattern.___xx__x______xx___xx___;
                string closing = pattern.__x____xx__x___x_x____x_;
                int openIndex, closeIndex;
                bool closed;

                // On success openIndex and closeIndex locate the delimiters, and closed tells
                // whether a closing delimiter was actually found.
                if (__x_x_x___x__xxx_xx_x_x_.___x_xx_x__xx__x___x_xx(working, opening, closing, searchFrom, pattern._x_xx___xxxxx_____xxxx_, pattern._xxx_x_xxx_xxx_xxx_xx_, pattern.___x_x____x_x__x_x___x, out openIndex, out closeIndex, out closed))
                {
                    if (!closed)
                    {
                        // An unclosed region gets a zero-length closing. Its closing edit then
                        // inserts text at closeIndex instead of replacing any.
                        closing = "";
                    }

                    StringBuilder masked;
                    int innerLength;
                    if (pattern == __x_x_x___x__xxx_xx_x_x_._xx__xx______xxxx_x_xx__)
                    {
                        edits.Add(new Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_(openIndex, opening.Length, _x________xx___x_xxxxx_x("'Q\u0017", "\nL¾\u0006\u008FVhH>:")));
                        edits.Add(new Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_(closeIndex, closing.Length, _x________xx___x_xxxxx_x("^F\u0003I", "")));
                    }
                    else if (pattern == __x_x_x___x__xxx_xx_x_x_._xxxxxxxxxxxx___xxxxx)
                    {
                        edits.Add(new Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_(openIndex, opening.Length, _x________xx___x_xxxxx_x("6bm}\u0018", "\u0015/kZ_\nÖ`Eè")));
                        edits.Add(new Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_(closeIndex, closing.Length, _x________xx___x_xxxxx_x("KQöùñ¤", "\u009E(\u0088(¦àïÙÞÍ5\u0010Ù1")));
                    }
                    else if (pattern == __x_x_x___x__xxx_xx_x_x_._x_x____xxx_xxxx_xxxxx_)
                    {
                        edits.Add(new Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_(openIndex, opening.Length, _x________xx___x_xxxxx_x("Ö\u0082\u008Dp9", "»~[UX\u001E¦z")));
                        edits.Add(new Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_(closeIndex, closing.Length, _x________xx___x_xxxxx_x("\u0011\u001BH79n", "")));
                    }
                    else if (pattern == __x_x_x___x__xxx_xx_x_x_._x_xxx___x_xxx__xxx_xx)
                    {
                        edits.Add(new Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_(openIndex, opening.Length, _x________xx___x_xxxxx_x("Í\u008D>", "H]D\u0008h¶îø")));
                        edits.Add(new Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_(closeIndex, closing.Length, _x________xx___x_xxxxx_x("×Ý\u008C?", "")));
                    }
                    else if (pattern == __x_x_x___x__xxx_xx_x_x_.___xxxx_____xxx___xx_x__)
                    {
                        int contentStart = openIndex + opening.Length;
                        string styleText;
                        int styleOffset, styleLength;
                        // Searches only the text between the delimiters; styleOffset is relative
                        // to contentStart.
                        styleText = __x_x_x___x__xxx_xx_x_x_._xx__x__x__x_xxxx_x____x(working.Substring(contentStart, closeIndex - contentStart), out styleOffset, out styleLength);

                        if (styleText != null)
                        {
                            // Keeps all but two characters at each end, so the found run must be
                            // at least four long. For example, length 10 keeps Substring(2, 6).
                            styleText = _x________xx___x_xxxxx_x("j", "ßØY8Ðs²õ-è]ÐÅ") + styleText.Substring(2, styleText.Length - 4);
                            // The run is deleted from the output and blanked in working with
                            // equal-length filler, so later searches skip it.
                            edits.Add(new Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_(contentStart + styleOffset, styleLength, ""));

                            string before = working.Substring(0, contentStart + styleOffset);
                            string filler = new string(__x_x_x___x__xxx_xx_x_x_.__xxxx___x_x____xx_____[0], styleLength);
                            string after = working.Substring(contentStart + styleOffset + styleLength);
                            working = before + filler + after;
                        }

                        // If no run was found, styleText is null, and string concatenation treats
                        // it as empty.
                        edits.Add(new Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_(openIndex, opening.Length, _x________xx___x_xxxxx_x("·áéÁÉ", "") + styleText + _x________xx___x_xxxxx_x("\u0017", "r\nhD\tù\u008C)aÔZ¢g1\u0099")));
                        edits.Add(new Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_(closeIndex, closing.Length, _x________xx___x_xxxxx_x("0<iQIA\u0008", "poÛP¾ÑpÀ>")));
                    }

                    // With identical delimiters, the search resumes after the closing one, so a
                    // closing delimiter cannot be taken as the next opening. Otherwise it resumes
                    // just past the opening, so later matches inside this region can still be
                    // found.
                    if (opening == closing)
                    {
                        searchFrom = closeIndex + 1;
                    }
                    else
                    {
                        searchFrom = openIndex + opening.Length;
                    }

                    // Rebuilds working with the opening and closing delimiters overwritten by
                    // filler while the inner text stays. The same region cannot match again, which
                    // lets the loop advance.
                    masked = new StringBuilder();
                    masked.Append(working.Substring(0, openIndex));
                    for (int i = 0; i < opening.Length; i++)
                    {
                        masked.Append(__x_x_x___x__xxx_xx_x_x_.__xxxx___x_x____xx_____);
                    }

                    innerLength = closeIndex - (openIndex + opening.Length);
                    masked.Append(working.Substring(openIndex + opening.Length, innerLength));

                    for (int i = 0; i < closing.Length; i++)
                    {
                        masked.Append(__x_x_x___x__xxx_xx_x_x_.__xxxx___x_x____xx_____);
                    }

                    masked.Append(working.Substring(closeIndex + closing.Length));
                    working = masked.ToString();
                }
                else
                {
                    // No further match for this pattern: move to the next one and restart from the
                    // beginning of working.
                    patternIndex++;
                    searchFrom = startPosition;
                }
            }

            // All first-pass edits are applied to html in a single call; the second pass works on
            // the result.
            marked = Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_.__xxx__x_x_xxx_x_x_xx_xx(html, edits);
            remaining = marked;
            edits.Clear();
            firstStyle = null;
            // Repeats until no run remains. Each run is overwritten with filler in remaining so
            // the next search moves past it, while its deletion is recorded against marked at the
            // same unchanged offsets.
            while (true)
            {
                string found;
                int foundOffset, foundLength;
                found = __x_x_x___x__xxx_xx_x_x_._xx__x__x__x_xxxx_x____x(remaining, out foundOffset, out foundLength);
                if (found == null)
                {
                    break;
                }

                if (firstStyle == null)
                {
                    // Only the first run is kept, trimmed by two characters at each end and given
                    // a prefix.
                    firstStyle = _x________xx___x_xxxxx_x("B", "m\u0007(Å\u0095") + found.Substring(2, found.Length - 4);
                }

                edits.Add(new Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_(foundOffset, foundLength, ""));

                remaining = remaining.Substring(0, foundOffset) +
                    new string(__x_x_x___x__xxx_xx_x_x_.__xxxx___x_x____xx_____[0], foundLength) +
                    remaining.Substring(foundOffset + foundLength);
            }

            if (firstStyle != null)
            {
                int insertIndex;
                _x__x__xxx_xx___ insertKind;
                string insertTag;
                // Position in marked where the kept run is reinserted, as a zero-length edit.
                insertIndex = __x_x_x___x__xxx_xx_x_x_.__x_xx____xxx__xxx_xx__(marked, out insertKind, out insertTag);
                edits.Add(new Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_(insertIndex, 0, _x________xx___x_xxxxx_x("\u00ADëïÇÃ", "~²W\tI1\u0019\u001BË\u008D!,/") + firstStyle + _x________xx___x_xxxxx_x("´", "\u001E*{Æª\u001A")));
                // A second zero-length insertion at the very end of marked.
                edits.Add(new Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_(marked.Length, 0, _x________xx___x_xxxxx_x("", "")));
            }

            // Applies the removals and insertions to marked in one call.
            return Ixlerio._x_xx_xxxx__xxx___xxx_.__x_xx_xx__xxxxxxxxxxx_.__xxx__x_x_xxx_x_x_xx_xx(marked, edits);
        }
    }
}
