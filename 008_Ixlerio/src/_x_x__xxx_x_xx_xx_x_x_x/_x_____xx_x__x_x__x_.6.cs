/*
 * Renders a range of rows as nested row and cell markup into a StringBuilder, and rewrites source
 * text by recording positioned replacements and applying them in one pass. The row writer takes
 * the header cells from the rowText argument and each body row from a per-row lookup. It reads
 * styling from an object loaded with the layout parsed out of rowText. Each cell is rendered
 * through IxlerioUtils, after the selection's three positions are remapped into that cell's line
 * and column by the position helper. The source rewriter masks each delimiter pair it finds so
 * later searches skip it, collects open and close replacements for five patterns, and applies them
 * all to the untouched source. A second pass then deletes marker matches and, if there were any,
 * wraps part of the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using CSharpMath.Rendering;
using HtmlAgilityPack;
using Ixlerio._x_x_____xx_x__x____xxxx;
using Ixlerio._x_x_xxx__x_____xxxx_;
using Ixlerio.____xxxxxx__x___x__x___;
using Ixlerio._x_x__xxxx___xxxxx__x;
using Ixlerio.__xx_xx_xx_xxxx_x_x;
using Ixlerio.__x_xxxx__x_xx__x_x;
using Ixlerio.__xxxxxx_xx_xxxxx_;
using Ixlerio.____xxxxx__xx___xx;
using Ixlerio._xxx_x_x_xxx_xx_xx;
using Ixlerio._x___xx___x_x__x__xxxx_;
using Ixlerio.__x___x___xx_xxxxx_;
using Ixlerio._xx___xx_xx__xx_xx_x___;
using Ixlerio.___xxx___x_x___x_xx_;
using Ixlerio._x__xxx_x__xx__xxxxxx;
using Ixlerio._xxxx__xxxx___x_xx_;
using Ixlerio._x_xx___xx_x_x__xx__xx;
using ReverseMarkdown.Converters;
using SkiaSharp;
using WelreLio;
using WelreLio.Logging;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x
{
    public partial class _x_____xx_x__x_x__x_
    {
        /// <summary>
        /// Appends markup for the whole row range to sb: an optional interactive wrapper, cursor
        /// markup either before or after the table, the header row built from rowText, then one row
        /// per further row number. The selection is optional; when it is null no cell gets a
        /// remapped selection and no cursor markup is written.
        /// </summary>
        private void ______xxx_xx_x__x_xxxx_(
            StringBuilder sb,
            bool interactive,
            _xx_x_x___x____xxx_x_x_ selection,
            string rowText,
            __x__x___x_xxx__xxxxxxxx range,
            Dictionary<string, string> variables,
            string styleName,
            string styleValue,
            int? cursorOffset
        )
        {
            // The column count is two less than the range value, so a value of 5 yields 3 columns
            // per row.
            var columnCount = range._x________x__x_x_ - 2;
            // The row count is inclusive of both ends: rows 10 through 12 give 3, meaning the
            // header row plus two body rows.
            var rowCount =
                range._xx_xxx_xx__xx__x___xx_
                - range._xx__xx__x__x__x_xxx_xxx
                + 1;

            // Parses the layout out of rowText; the start and end indices it reports are not used
            // further here.
            ________x_____x_x__xxxxx layout =
                _xxxx_xxx___xxxx____x__x._x_____x___xxx___x__x_x_(
                    rowText,
                    out var startIndex,
                    out var endIndex
                );
            // When no layout is found, rev stays default-constructed, and every attribute value
            // below comes from those defaults.
            _x___xxx_xxx__xxxxx__xx_ rev = new _x___xxx_xxx__xxxxx__xx_();
            if (layout != null)
            {
                rev._xx__x___xx__xxx_xx___(layout);
            }

            // Opens the interactive wrapper, which is closed by the matching append at the very
            // end of the method. Its identifier is built from a prefix field and the first row
            // number.
            if (interactive)
            {
                sb.Append(
                    string.Concat(
                        new string[]
                        {
                            ___xx____xxxx_xxx__xx("", "8\u0016ÛG»G\u001C³"),
                            _xxx_x___xx__xx_x_x_,
                            ___xx____xxxx_xxx__xx("\u009Bà®ªèþ", ""),
                            $"{__x_x_x_xxxx____xxxxx__}{range._xx__xx__x__x__x_xxx_xxx}",
                            ___xx____xxxx_xxx__xx("òé", ""),
                        }
                    )
                );
            }

            // Cursor markup goes before the table only when the selection sits on the first row at
            // column 0. The check near the end covers the same row with a nonzero column, so for
            // one selection the cursor is written at most once.
            if (
                interactive
                && selection != null
                && !selection._x__x_x_xx_xx_x_xx_
                && selection._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_
                    == range._xx__xx__x__x__x_xxx_xxx
                && selection._x__x_x___xxx___x_x_x_x_.___xx______xx__xx_xx_xx_
                    == 0
            )
            {
                // Both cursor fragments take the same offset and are appended in this order; the
                // later cursor block repeats the same pair.
                sb.Append(_xx_xxx___xx________xxx_(cursorOffset));
                sb.Append(_x_xxxx_x_______x_xx_x_x(cursorOffset));
            }

            // Opens the table element with three attribute values from rev.
            sb.Append(
                ___xx____xxxx_xxx__xx("", "¹\u0013³T\u001Eq©&")
                    + __x_xx_xxx____x___x__xxxAttribute(
                        ___xx____xxxx_xxx__xx("¢¦\u00AD¾»\u0091\u0085\u0084\u0096d*mzpLX\u000B", ""),
                        rev.____xx_x_x__x_x__xxxxxx
                    )
                    + __x_xx_xxx____x___x__xxxAttribute(
                        ___xx____xxxx_xxx__xx("<\t\u0001\u001B\t¸", ""),
                        rev._x_x__xxx__x_xx_xx__xx_x
                    )
                    + __x_xx_xxx____x___x__xxxAttribute(
                        ___xx____xxxx_xxx__xx("ª\u00A0¤¹\u0081\u0099ÈÈqp/erHBV", "õ#w8"),
                        rev.______xx__x__x_xxxx_x_x_
                    )
                    + ___xx____xxxx_xxx__xx("\u0093\u0086", "")
            );
            sb.Append(___xx____xxxx_xxx__xx("3buAJV\u0007", "4¨WÚRv§\u0014£çÓ·ÇÚ®÷tR"));

            // Stays empty outside interactive mode, so the header row opening below is just its
            // two fixed pieces without a link.
            string link = "";
            if (interactive)
            {
                // Builds the header row's link from the same prefix field used for row identifiers
                // plus the first row number. The rewrite helper later matches this prefix inside
                // rendered cells.
                link = string.Concat(
                    new string[]
                    {
                        ___xx____xxxx_xxx__xx("\u0095ß¯«¢«âÄ", ""),
                        __xx_x_x____xxx___x__,
                        ___xx____xxxx_xxx__xx("\u0095\u009E¬¨îø", ""),
                        $"{_x__x_x_xx____x_x_x___xx}{range._xx__xx__x__x__x_xxx_xxx}",
                        ___xx____xxxx_xxx__xx("¬", "ú%\u0088å\t"),
                    }
                );
            }

            sb.Append(
                ___xx____xxxx_xxx__xx("¬ãì", "\u001CÁu=Ú¨")
                    + link
                    + ___xx____xxxx_xxx__xx("\u0019", "ì\u001EKÐIÄ,")
            );

            // The cells and their start offsets come from the same text with the same flag, so
            // index k in both arrays refers to the same cell. Entry 0 is skipped and column i
            // reads entry i + 1.
            string[] stringSplit = _xxxx_xxx___xxxx____x__x._xxxx__x_x__xx_x___x___x(
                rowText,
                false
            );
            int[] splitPosArr = _xxxx_xxx___xxxx____x__x.__x_x_xxx___xxx_xxxxx_xx(
                rowText,
                false
            );
            // Iterates over the declared column count rather than the number of cells found. Cells
            // beyond columnCount are ignored, and missing ones are skipped by the length check.
            for (int i = 0; i < columnCount; i++)
            {
                if (stringSplit.Length > i + 1)
                {
                    string scrollpos1 = "";
                    if (interactive)
                    {
                        // In interactive mode each header cell gets a scroll identifier from a
                        // column prefix field and the 1-based column number.
                        scrollpos1 = string.Concat(
                            new string[]
                            {
                                ___xx____xxxx_xxx__xx("æ®¸º\u0091\u009AÍÕ", "áóL¤"),
                                __xxxx__x_xx__x_x____xxx,
                                ___xx____xxxx_xxx__xx("âç§±áÁ", "²E²\u0016"),
                                $"{_xx___xx_____x___x__x_x_}{i + 1}",
                                ___xx____xxxx_xxx__xx("¹", "qS6\u00A03ä@Þ\n"),
                            }
                        );
                    }

                    string SVGAES0001 = stringSplit[i + 1];
                    // rev reports -1 for a column that has no anchor, which leaves anchorChar
                    // empty. Otherwise the value is wrapped in fixed text, and the lookup is
                    // called a second time to get the value.
                    string anchorChar =
                        rev.____x__xx_x__x_x_x_____(i + 1) == -1
                            ? ""
                            : string.Concat(
                                ___xx____xxxx_xxx__xx("jMOFQz", "µ\u008F!¶n\u0014Ì\u0003«`+qÞED"),
                                $"{rev.____x__xx_x__x_x_x_____(i + 1)}",
                                ___xx____xxxx_xxx__xx("\u0098\u0097Í", "æ\\½ç")
                            );

                    // Combines three rev attribute values with the anchor. When the whole
                    // combination comes out empty, the shorter opening form in the else branch is
                    // used instead.
                    string SVGAES0002 =
                        __x_xx_xxx____x___x__xxxAttribute(
                            ___xx____xxxx_xxx__xx("îòùÊÏÝÙÈª¯ÿº\u008F\u008B\u0081\u0087Æ", "\u000C@Sì\u0087®bÁ\u001A"),
                            rev._xxx_x__x___x_xxxx_xxx_x
                        )
                        + __x_xx_xxx____x___x__xxxAttribute(
                            ___xx____xxxx_xxx__xx("wtNFB\r", "½sñðM"),
                            rev._xx__xxxx______x_x___xx
                        )
                        + __x_xx_xxx____x___x__xxxAttribute(
                            ___xx____xxxx_xxx__xx("", "·ñ\u0011ØÜ\u0019"),
                            rev._x___x_x__xx_x_xxxx_xx_
                        )
                        + anchorChar;

                    if (SVGAES0002.Length > 0)
                    {
                        sb.Append(
                            ___xx____xxxx_xxx__xx("\u009FÞÙ\u0098Ì²´¸¾ßË", "")
                                + SVGAES0002
                                + ___xx____xxxx_xxx__xx("j", "g\u000BùÛJ")
                                + scrollpos1
                                + ___xx____xxxx_xxx__xx("¿", "ò0¢»\u0013g8\u0082cÃ+ ñ")
                        );
                    }
                    else
                    {
                        sb.Append(
                            ___xx____xxxx_xxx__xx("i(\u000B", "")
                                + scrollpos1
                                + ___xx____xxxx_xxx__xx("S", "Ì\u000Fq P¯")
                        );
                    }

                    // Stays null without a selection, so the renderer then receives no selection
                    // for this cell.
                    _xx_x_x___x____xxx_x_x_ ecb_dummy = null;
                    if (selection != null)
                    {
                        // Remaps each of the selection's three positions into this cell's line and
                        // column. Positions outside the cell come back as the helper's sentinel
                        // value.
                        ecb_dummy = new _xx_x_x___x____xxx_x_x_(
                            new _xx_xx_xxxx__x_x__xxxx
                            {
                                _x__x_____x_x_xx____xxx = __xx_x_xx__x_xxx_x__x_xx(
                                    selection.____x_____xxx_xxx__x___x,
                                    range._xx__xx__x__x__x_xxx_xxx,
                                    splitPosArr,
                                    i,
                                    SVGAES0001
                                ),
                                _x__xxx___x__xx_x___xx_x = __xx_x_xx__x_xxx_x__x_xx(
                                    selection.____x_x__x_xx__xxxx_x__x,
                                    range._xx__xx__x__x__x_xxx_xxx,
                                    splitPosArr,
                                    i,
                                    SVGAES0001
                                ),
                                _____xxxx__xx_xx_x__x___ = __xx_x_xx__x_xxx_x__x_xx(
                                    selection._x____xx_xx_x_x_xxx___xx,
                                    range._xx__xx__x__x__x_xxx_xxx,
                                    splitPosArr,
                                    i,
                                    SVGAES0001
                                ),
                            }
                        );
                    }

                    // The cell text is transformed with a null second argument before rendering,
                    // and the renderer receives the mode, selection, variables and style.
                    string output2 = IxlerioUtils._x_x_xx_x_xxxxx__x__xx_(
                        _xxxx_xxx___xxxx____x__x._xxx__x__x_x__xxx_xxxxx_(SVGAES0001, null),
                        interactive,
                        ecb_dummy,
                        variables,
                        styleName,
                        styleValue
                    );
                    // Swaps identifier fragments built from the row-link fields inside the
                    // rendered cell; body cells go through the same rewrite.
                    output2 = _x__xxxxxxx_x__(output2);
                    sb.Append(output2);

                    sb.Append(___xx____xxxx_xxx__xx("rz(\u000BT", "Ïj¥n\u008A³"));
                }
            }

            // These three appends close the header row and open the body section.
            sb.Append(___xx____xxxx_xxx__xx("§\u008DÝÂ\u0089", "Kj.·l¢ÑÁ£"));
            sb.Append(___xx____xxxx_xxx__xx("/5U@JWYz", "Ûãîdªy"));
            sb.Append(___xx____xxxx_xxx__xx("\tH!%5!a", "eÎQ¯¡\u00134;"));
            // Starts at m = 1 because the first row number was already written as the header from
            // rowText.
            for (int m = 1; m < rowCount; m++)
            {
                // Converts the loop offset into an absolute row number, so with first row 10 and m
                // = 2 this is row 12.
                int curRowNumber = range._xx__xx__x__x__x_xxx_xxx + m;
                var scrollpos2 = "";
                if (interactive)
                {
                    scrollpos2 = string.Concat(
                        new string[]
                        {
                            ___xx____xxxx_xxx__xx("\rWW#:#j|", ""),
                            __xx_x_x____xxx___x__,
                            ___xx____xxxx_xxx__xx("8\u0001AK\u000B\u001F", "\t®A!Õ\u0090D÷2ö"),
                            $"{_x__x_x_xx____x_x_x___xx}{curRowNumber}",
                            ___xx____xxxx_xxx__xx("é", ""),
                        }
                    );
                }

                // Odd offsets get a plain row opening and even offsets add a rev attribute, so m =
                // 1 is plain, m = 2 is attributed and m = 3 is plain again.
                if (m % 2 != 0)
                {
                    sb.Append(
                        ___xx____xxxx_xxx__xx("\u009DÜÝ", "\u0003ô¿é®ä´")
                            + scrollpos2
                            + ___xx____xxxx_xxx__xx("d", "Ç\u001F:94\u0008F")
                    );
                }
                else
                {
                    sb.Append(
                        ___xx____xxxx_xxx__xx("²áî\u0083ÙÅÁÓ£ðö", "«'Îìs")
                            + __x_xx_xxx____x___x__xxxAttribute(
                                ___xx____xxxx_xxx__xx("øÀËÄÑÏ«¾¼½Í\u0084\u0081\u0099\u0093v1", "·\u0003\u0006Ùä³!ý"),
                                rev.____xxx__xxx_xx_x_xx_x__
                            )
                            + ___xx____xxxx_xxx__xx("ø", "\u00941³a\u0086â~,¯")
                            + scrollpos2
                            + ___xx____xxxx_xxx__xx("\u008F", "²¹´\u00907!Þ!")
                    );
                }

                // Body rows fetch their text by row number, unlike the header, which uses the
                // rowText argument.
                string splitContent = __xxxxx_x_xx___xxx_x__x(curRowNumber);
                string[] splitLocs = _xxxx_xxx___xxxx____x__x._xxxx__x_x__xx_x___x___x(
                    splitContent,
                    false
                );
                int[] splitPoss2 = _xxxx_xxx___xxxx____x__x.__x_x_xxx___xxx_xxxxx_xx(
                    splitContent,
                    false
                );
                for (int j = 0; j < columnCount; j++)
                {
                    // Same rule as the header: entry 0 is skipped, and cells absent from this row
                    // are left out instead of being written empty.
                    if (splitLocs.Length > j + 1)
                    {
                        var svgContent = splitLocs[j + 1];
                        var scrollpos3 = "";
                        if (interactive)
                        {
                            scrollpos3 = string.Concat(
                                new string[]
                                {
                                    ___xx____xxxx_xxx__xx("\u0089ÓÛß¶¿îø", "\u00A0wGJu\u0089\u00A0\u0003îók"),
                                    __xxxx__x_xx__x_x____xxx,
                                    ___xx____xxxx_xxx__xx("ÇÌ\u009A\u009E?+", ""),
                                    $"{_xx___xx_____x___x__x_x_}{j + 1}",
                                    ___xx____xxxx_xxx__xx("°", ""),
                                }
                            );
                        }

                        // The first column's cell carries three rev attributes, while every later
                        // column carries one.
                        if (j == 0)
                        {
                            sb.Append(
                                ___xx____xxxx_xxx__xx("\u000BJ!l .\u0018\u0004\nK_", "")
                                    + __x_xx_xxx____x___x__xxxAttribute(
                                        ___xx____xxxx_xxx__xx("DLWP%;?\"0\u0001A\u0010\u0015íçý¬", "\\\u008FvÃÜ"),
                                        rev._xxxxx__x__x__x__x_xx__
                                    )
                                    + __x_xx_xxx____x___x__xxxAttribute(
                                        ___xx____xxxx_xxx__xx("+ :2\u0016Q", ""),
                                        rev._x___x_xx_xxxx__xxxxx_xx
                                    )
                                    + __x_xx_xxx____x___x__xxxAttribute(
                                        ___xx____xxxx_xxx__xx("", "¸\u0012<×âàùuÆJ"),
                                        rev.______xxxxx__x___x___xx
                                    )
                                    + ___xx____xxxx_xxx__xx("\u008C", "!.×\u0087o´âÕPM")
                                    + scrollpos3
                                    + ___xx____xxxx_xxx__xx("g", "P[x5òn\u0085")
                            );
                        }
                        else
                        {
                            sb.Append(
                                ___xx____xxxx_xxx__xx("¼óêµï×ÓÝÝ\u0082ä", "\u0005Ã5\u0082#6")
                                    + __x_xx_xxx____x___x__xxxAttribute(
                                        ___xx____xxxx_xxx__xx("", ""),
                                        rev.______xx__x__x_xxxx_x_x_
                                    )
                                    + ___xx____xxxx_xxx__xx("Á", "#\u008BéKÚ")
                                    + scrollpos3
                                    + ___xx____xxxx_xxx__xx("¶", "8ãõv<Ê/]µ«")
                            );
                        }

                        _xx_x_x___x____xxx_x_x_ ecb_dummy2 = null;
                        if (selection != null)
                        {
                            // Remaps the selection into this body cell using this row's own split
                            // offsets, so header and body cells are matched independently.
                            ecb_dummy2 = new _xx_x_x___x____xxx_x_x_(
                                new _xx_xx_xxxx__x_x__xxxx
                                {
                                    _x__x_____x_x_xx____xxx = __xx_x_xx__x_xxx_x__x_xx(
                                        selection.____x_____xxx_xxx__x___x,
                                        curRowNumber,
                                        splitPoss2,
                                        j,
                                        svgContent
                                    ),
                                    _x__xxx___x__xx_x___xx_x = __xx_x_xx__x_xxx_x__x_xx(
                                        selection.____x_x__x_xx__xxxx_x__x,
                                        curRowNumber,
                                        splitPoss2,
                                        j,
                                        svgContent
                                    ),
                                    _____xxxx__xx_xx_x__x___ = __xx_x_xx__x_xxx_x__x_xx(
                                        selection._x____xx_xx_x_x_xxx___xx,
                                        curRowNumber,
                                        splitPoss2,
                                        j,
                                        svgContent
                                    ),
                                }
                            );
                        }

                        // Renders the body cell the same way as a header cell, including the
                        // null-argument transform first.
                        string output3 = IxlerioUtils._x_x_xx_x_xxxxx__x__xx_(
                            _xxxx_xxx___xxxx____x__x._xxx__x__x_x__xxx_xxxxx_(svgContent, null),
                            interactive,
                            ecb_dummy2,
                            variables,
                            styleName,
                            styleValue
                        );
                        output3 = _x__xxxxxxx_x__(output3);

                        sb.Append(output3);
                        sb.Append(___xx____xxxx_xxx__xx("\u0081ë¿¶ç", "Uèk\u0014\u008ADqÑ¸"));
                    }
                }

                sb.Append(___xx____xxxx_xxx__xx("°¼îÓ\u0096", "SÆ¤ÍWJ\u008D¡\u000F"));
            }

            sb.Append(___xx____xxxx_xxx__xx("ýç»´²\u0080\u0092Ì", ""));
            sb.Append(___xx____xxxx_xxx__xx("Í×tflyy\u001D", "ã+|f\u0008d"));
            // Covers the case the earlier cursor check excludes: same first row, nonzero column.
            // That puts the cursor after the table.
            if (
                interactive
                && selection != null
                && !selection._x__x_x_xx_xx_x_xx_
                && selection._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_
                    == range._xx__xx__x__x__x_xxx_xxx
                && selection._x__x_x___xxx___x_x_x_x_.___xx______xx__xx_xx_xx_
                    != 0
            )
            {
                sb.Append(_xx_xxx___xx________xxx_(cursorOffset));
                sb.Append(_x_xxxx_x_______x_xx_x_x(cursorOffset));
            }

            // Closes the wrapper opened at the start; it is only written in interactive mode,
            // matching the opening.
            if (interactive)
            {
                sb.Append(___xx____xxxx_xxx__xx("4 rtR\u0015", "Kå_wþC"));
            }
        }

        /// <summary>
        /// Applies two chained replacements to rendered cell text. The first swaps any fragment
        /// ending in the row identifier prefix field for one ending in a different field. The
        /// second swaps a fragment built around the link field for one built around another field.
        /// Text without either fragment is returned unchanged.
        /// </summary>
        private string _x__xxxxxxx_x__(string text)
        {
            return text
                .Replace(
                    ___xx____xxxx_xxx__xx("æ¤°æÀ", "\u0013#µÚ¶,¬OÞb¢") + _x__x_x_xx____x_x_x___xx,
                    ___xx____xxxx_xxx__xx("h&2`F", "") + _xx_xx_xx_x___xx_____x__
                )
                .Replace(
                    ___xx____xxxx_xxx__xx("\u0016^(*!*]E", "¿î\u0080\u00073»")
                        + __xx_x_x____xxx___x__
                        + ___xx____xxxx_xxx__xx("\u00AD", "ÌK²Ä\u0081Iþ½"),
                    ___xx____xxxx_xxx__xx("", "Õ7Æ¤\u001E")
                        + ___x__xx_xx___x_xxx_x__
                        + ___xx____xxxx_xxx__xx("\u0086", "\nîãÇÄæH\u008E")
                );
        }

        /// <summary>
        /// Maps a document position to a line and column inside one cell's text, or returns the
        /// sentinel when the position is on another row or outside the cell. splitPoss must hold at
        /// least splitPos1Index + 3 entries, because the cell's start and end offsets are read one
        /// and two places after the shifted index.
        /// </summary>
        private _xxx_xx__x__xx__xxxx __xx_x_xx__x_xxx_x__x_xx(
            _xxx_xx__x__xx__xxxx position,
            int rowNumber,
            int[] splitPoss,
            int splitPos1Index,
            string cellText
        )
        {
            // Shifts by one to skip the leading split entry, so column 0 uses splitPoss[1] as its
            // start and splitPoss[2] as its end.
            splitPos1Index++;
            // The cell covers a half-open range: its own start offset is inside it, and the next
            // cell's start offset is not.
            if (
                position._xxxx__x___xxx_x__x___x_ == rowNumber
                && splitPoss[splitPos1Index] <= position.___xx______xx__xx_xx_xx_
                && splitPoss[splitPos1Index + 1] > position.___xx______xx__xx_xx_xx_
            )
            {
                int match = 0;
                // The offset of the position from the cell's start, before line breaks are taken
                // into account.
                int distance = position.___xx______xx__xx_xx_xx_ - splitPoss[splitPos1Index];
                MatchCollection lineBreakMatches = _xxxx_xxx___xxxx____x__x.__x_xx__xxxxx_____xx__.Matches(cellText);
                int lastMatchEnd = -1;
                // Counts the line breaks that begin before the offset and remembers where the last
                // of them begins. Matches arrive in text order, so the loop stops at the first
                // break at or past the offset.
                foreach (Match lineBreakMatch in lineBreakMatches)
                {
                    if (lineBreakMatch.Groups[1].Index >= distance)
                    {
                        break;
                    }

                    match++;
                    lastMatchEnd = lineBreakMatch.Groups[1].Index;
                }

                if (lastMatchEnd != -1)
                {
                    distance -= lastMatchEnd + _xxxx_xxx___xxxx____x__x.__x_xx_xxx_x_xx____xxx_x.Length;
                }

                return new _xxx_xx__x__xx__xxxx(match, distance);
            }

            return _xxx_xx__x__xx__xxxx.___xx____x_x__xx_x__x___;
        }

        /// <summary>
        /// Rewrites source by locating delimiter pairs for five patterns and replacing them via
        /// positioned records. A second pass then strips marker matches and, when at least one is
        /// found, wraps the output. If the first check accepts the source, it is returned
        /// untouched.
        /// </summary>
        private string _xxxxxx_xxxx___x__xxxx_x(string source)
        {
            if (_xxxx_xxx___xxxx____x__x._xx_xx___x__xx__x__x_xxx(source))
            {
                return source;
            }

            // The source is transformed once with a fixed second argument, and that result is both
            // searched and finally rewritten.
            source = _xxxx_xxx___xxxx____x__x._xxx__x__x_x__xxx_xxxxx_(
                source,
                ___xx____xxxx_xxx__xx("`\u0001\u0018O", "")
            );
            // Each record holds an offset, a length to replace and replacement text. Length 0
            // inserts text, and empty replacement text deletes.
            List<__x_xx__xx_xx__xx__xxxxx> positions = new List<__x_xx__xx_xx__xx__xxxxx>();
            // Patterns are handled in this order. Each one's delimiters are masked before the next
            // pattern searches, so later patterns never match text an earlier one already claimed.
            var patterns = new[]
            {
                _xxxx_xxx___xxxx____x__x.__xx_x_____xxx_xxx__xxxx,
                _xxxx_xxx___xxxx____x__x.__xx___xxx_x__x__xx__xx,
                _xxxx_xxx___xxxx____x__x._x_xx____x_x__x_x_xxxx_,
                _xxxx_xxx___xxxx____x__x.___xxxx_______xx_xxx_x__,
                _xxxx_xxx___xxxx____x__x.____xxxxx_______xx_xx__,
            };
            int i = 0;
            // Always 0 here, so each new pattern searches again from the beginning of the text.
            int placeholderIndex = 0;
            int start = placeholderIndex;
            string remaining = source;
            // Offsets found in remaining are later applied to source. Every change made to
            // remaining therefore replaces characters in place rather than shifting them.
            remaining = _xxx_xx_xxx_xx_xxx_x_xx_(remaining);
            // i only advances when the current pattern finds nothing more, so one pattern repeats
            // until all of its pairs are consumed.
            while (i < patterns.Length)
            {
                var pattern = patterns[i];
                var openTerm = pattern._xx_x______x_x_x_xxxx__x;
                var closeTerm = pattern.____x_x_xxx_______x_x_;
                if (
                    _xxxx_xxx___xxxx____x__x._xxx_xx_x__x__x___xx(
                        remaining,
                        openTerm,
                        closeTerm,
                        start,
                        pattern._x__x_____x__x_x__x_xx_,
                        pattern.___xx__x_x__xxxx_x__xx_,
                        pattern._xxx__xxx_xxx___x___xx_x,
                        out var position,
                        out var closePosition,
                        out var needClosePositionUpdate
                    )
                )
                {
                    // When the search reports that no close position update is needed, the close
                    // delimiter counts as length 0. The close record then only inserts text, and
                    // nothing is masked there.
                    if (!needClosePositionUpdate)
                    {
                        closeTerm = "";
                    }

                    // Pattern identity selects the replacement pair. Each of the first four
                    // branches records an open and a close replacement with its own fixed text.
                    if (pattern == _xxxx_xxx___xxxx____x__x._x_xx____x_x__x_x_xxxx_)
                    {
                        positions.Add(
                            new __x_xx__xx_xx__xx__xxxxx(position, openTerm.Length, ___xx____xxxx_xxx__xx("¯é\u009F", "~Ä[ôÇñÁ"))
                        );
                        positions.Add(
                            new __x_xx__xx_xx__xx__xxxxx(closePosition, closeTerm.Length, ___xx____xxxx_xxx__xx("Å.{1", ""))
                        );
                    }
                    else if (pattern == _xxxx_xxx___xxxx____x__x.__xx_x_____xxx_xxx__xxxx)
                    {
                        positions.Add(
                            new __x_xx__xx_xx__xx__xxxxx(position, openTerm.Length, ___xx____xxxx_xxx__xx("};:4c", "ßÖù\u0090íoR\u0093"))
                        );
                        positions.Add(
                            new __x_xx__xx_xx__xx__xxxxx(closePosition, closeTerm.Length, ___xx____xxxx_xxx__xx("\u008B\u0091¶¹±ä", ""))
                        );
                    }
                    else if (pattern == _xxxx_xxx___xxxx____x__x.__xx___xxx_x__x__xx__xx)
                    {
                        positions.Add(
                            new __x_xx__xx_xx__xx__xxxxx(
                                position,
                                openTerm.Length,
                                ___xx____xxxx_xxx__xx("\u0089Ï¶ºï", "ÚÓG¿ßÔ¡\u0093V=")
                            )
                        );
                        positions.Add(
                            new __x_xx__xx_xx__xx__xxxxx(closePosition, closeTerm.Length, ___xx____xxxx_xxx__xx("\u001B\u0001FI3t", "¬9ª\u0096êü"))
                        );
                    }
                    else if (pattern == _xxxx_xxx___xxxx____x__x.___xxxx_______xx_xxx_x__)
                    {
                        positions.Add(
                            new __x_xx__xx_xx__xx__xxxxx(position, openTerm.Length, ___xx____xxxx_xxx__xx("Añµ", "\u0001X°s|áÜ"))
                        );
                        positions.Add(
                            new __x_xx__xx_xx__xx__xxxxx(closePosition, closeTerm.Length, ___xx____xxxx_xxx__xx("¨´×\u0097", "£\u0091\u008FÏEhê"))
                        );
                    }
                    else if (pattern == _xxxx_xxx___xxxx____x__x.____xxxxx_______xx_xx__)
                    {
                        // The fifth pattern also looks for an optional value between its
                        // delimiters, searching only the text from just after the opening
                        // delimiter up to the close position.
                        int adjustedPosition = position + openTerm.Length;
                        string optionalValue;
                        int adjustedPositionBackward;
                        int matchedPatternLength;
                        optionalValue = _xxxx_xxx___xxxx____x__x._xx_xxxx_x_x____xxx____(
                            remaining.Substring(adjustedPosition, closePosition - adjustedPosition),
                            out adjustedPositionBackward,
                            out matchedPatternLength
                        );
                        if (optionalValue != null)
                        {
                            // Drops two characters from each end of the match before adding a
                            // prefix, so an 8-character match keeps its middle 4. The match must
                            // be at least 4 characters long.
                            optionalValue = ___xx____xxxx_xxx__xx("µ", "\u000B§1±Í\u0098ï7") + optionalValue.Substring(2, optionalValue.Length - 4);
                            // Records deletion of the matched value from the output; the value
                            // itself moves into the opening replacement instead.
                            positions.Add(
                                new __x_xx__xx_xx__xx__xxxxx(
                                    adjustedPosition + adjustedPositionBackward,
                                    matchedPatternLength,
                                    ""
                                )
                            );
                            // Masks the matched value in remaining with filler of the same length,
                            // so later searches skip it and offsets stay aligned.
                            string prefix = remaining.Substring(
                                0,
                                adjustedPosition + adjustedPositionBackward
                            );
                            string overlapString = new string(
                                _xxxx_xxx___xxxx____x__x._______xx_x_xxxxx_xx_x_x[0],
                                matchedPatternLength
                            );
                            string suffix = remaining.Substring(
                                adjustedPosition + adjustedPositionBackward + matchedPatternLength
                            );
                            remaining = prefix + overlapString + suffix;
                        }

                        // When no value was found, optionalValue is null and the concatenation
                        // treats it as empty, leaving just the two fixed pieces.
                        positions.Add(
                            new __x_xx__xx_xx__xx__xxxxx(
                                position,
                                openTerm.Length,
                                ___xx____xxxx_xxx__xx("s%-\u0005\u0005", "\u0092¬®a\\#ìY\u000E") + optionalValue + ___xx____xxxx_xxx__xx("²", "\u0011ÒÍÚlÂîð°òÜ")
                            )
                        );
                        positions.Add(
                            new __x_xx__xx_xx__xx__xxxxx(closePosition, closeTerm.Length, ___xx____xxxx_xxx__xx("\u0089\u0093°º°¶á", ""))
                        );
                    }

                    // Equal delimiters resume the search just past the first character of the
                    // closing one. Distinct delimiters resume right after the opening one, so
                    // pairs nested inside this one can still be found. For example, an opening at
                    // 4 with length 2 and a close at 10 resumes at 11 or at 6 respectively.
                    if (openTerm == closeTerm)
                    {
                        start = closePosition + 1;
                    }
                    else
                    {
                        start = position + openTerm.Length;
                    }

                    // Rebuilds remaining with the open and close delimiters overwritten by filler
                    // and the text between them kept. This stops the same pair from matching
                    // again.
                    StringBuilder builder = new StringBuilder();
                    builder.Append(remaining.Substring(0, position));
                    for (int o = 0; o < openTerm.Length; o++)
                    {
                        builder.Append(
                            _xxxx_xxx___xxxx____x__x._______xx_x_xxxxx_xx_x_x
                        );
                    }

                    int distance = closePosition - (position + openTerm.Length);
                    builder.Append(
                        remaining.Substring(position + openTerm.Length, distance)
                    );
                    // Skipped entirely when closeTerm was cleared above, leaving the close
                    // delimiter visible.
                    for (int p = 0; p < closeTerm.Length; p++)
                    {
                        builder.Append(
                            _xxxx_xxx___xxxx____x__x._______xx_x_xxxxx_xx_x_x
                        );
                    }

                    builder.Append(
                        remaining.Substring(closePosition + closeTerm.Length)
                    );
                    remaining = builder.ToString();
                }
                else
                {
                    // No further match for this pattern: move to the next one and restart from the
                    // beginning.
                    i++;
                    start = placeholderIndex;
                }
            }

            // All records were found against remaining, but they are applied to the source string,
            // which still holds the original delimiters.
            var processed = __x_xx__xx_xx__xx__xxxxx.__xxx__xxxx_xxxxx_____x_(
                source,
                positions
            );
            var output = processed;
            // The list is reused for the second pass, whose offsets refer to the processed text.
            positions.Clear();
            string scriptMarker = null;

            // Each iteration masks the match it found, so the next search returns the following
            // match; the loop ends when the search returns null.
            while (true)
            {
                string scriptMatch = _xxxx_xxx___xxxx____x__x._xx_xxxx_x_x____xxx____(
                    output,
                    out var scriptMarkerIndex,
                    out var pattern11Length
                );
                if (scriptMatch == null)
                {
                    break;
                }

                // Only the first match supplies the marker value, trimmed by two characters at
                // each end like the optional value above. Every match is still deleted.
                if (scriptMarker == null)
                {
                    scriptMarker = ___xx____xxxx_xxx__xx("¹", "") + scriptMatch.Substring(2, scriptMatch.Length - 4);
                }

                positions.Add(
                    new __x_xx__xx_xx__xx__xxxxx(
                        scriptMarkerIndex,
                        pattern11Length,
                        ""
                    )
                );

                // Masks the match with filler of equal length, keeping later offsets valid for the
                // processed text.
                output =
                    output.Substring(0, scriptMarkerIndex)
                    + new string(
                        _xxxx_xxx___xxxx____x__x._______xx_x_xxxxx_xx_x_x[0],
                        pattern11Length
                    )
                    + output.Substring(scriptMarkerIndex + pattern11Length);
            }

            // Without any marker match, the positions list stays empty and processed is returned
            // unchanged apart from that no-op apply.
            if (scriptMarker != null)
            {
                // Only the returned index is used; the two out values are ignored.
                var attrRemaining = _xxxx_xxx___xxxx____x__x.__xxxx____x_x__x_x___xx_(
                    processed,
                    out var attrIndex,
                    out var attrOutput
                );
                // Inserts, with zero length, an opening that carries the marker value at the
                // returned index.
                positions.Add(
                    new __x_xx__xx_xx__xx__xxxxx(attrRemaining, 0, ___xx____xxxx_xxx__xx("¾úàöð", "ã3\u0013XFþ") + scriptMarker + ___xx____xxxx_xxx__xx("\u0087", ""))
                );

                // Appends the matching closing text after the last character of the processed
                // text.
                positions.Add(
                    new __x_xx__xx_xx__xx__xxxxx(
                        processed.Length,
                        0,
                        ___xx____xxxx_xxx__xx("\u0087íº\u00A0¶°Û", "éÛ'Î\u001FV\u0084 _ÖÉ\r")
                    )
                );
            }

            // Deletes every marker match and adds the wrapper in a single apply against processed.
            return __x_xx__xx_xx__xx__xxxxx.__xxx__xxxx_xxxxx_____x_(
                processed,
                positions
            );
        }
    }
}
