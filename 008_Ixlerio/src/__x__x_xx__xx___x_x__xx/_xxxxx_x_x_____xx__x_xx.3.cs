/*
 * Renders an inclusive range of document lines as one HTML string, with one element per line and
 * consecutive lines of the same kind grouped inside a shared wrapper element. Each line is
 * fetched, transformed and classified; the classifier also reports alignment and indentation. The
 * line is then split into spans and walked column by column, so selection markers and span tags
 * are written at the exact positions where they begin or end. Character runs reported through the
 * WelreLio callback are copied unchanged, and every other character is HTML-encoded. If a
 * selection is passed but none of its markers lands inside the rendered range, the selection is
 * logged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Ixlerio._xxxxxx_xxxxx_xx_xx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;

namespace Ixlerio.__x__x_xx__xx___x_x__xx
{
    public partial class _xxxxx_x_x_____xx__x_xx
    {
        /// <summary>
        /// Both bounds are inclusive. If firstLine is greater than lastLine, the loop never runs
        /// and only the opening and closing markup is returned. markerId is passed unchanged to
        /// both marker builders.
        /// </summary>
        public string __xx_xx__x_x____xx_____(int firstLine, int lastLine, __x_______xx__x___xxx___ selection, int? markerId = null)
        {
            // Set as soon as either selection marker is emitted; the check after the loop reads
            // it.
            bool markerWritten = false;
            // The object is disposed when the method returns, including when an exception escapes.
            using (new ___x_xxx__xxxxxx_xx___xx(null, this))
            {
                StringBuilder html = new StringBuilder();
                html.Append(__xxxxxxxxxx_xxxxxxxx_xx("Âbdb;Q]I[[xn$2\u0008\u001C\n[\u000Eôêñü\u009A\u0087ÞÇÙî½£¹¯ÝÏÊ", "Ìó·\u0086"));
                // Unknown means no wrapper element is open yet, so nothing has to be closed before
                // the first group.
                _x__xx__xxx___x_xx__xx_x previousType = _x__xx__xxx___x_xx__xx_x.Unknown;
                for (int lineIndex = firstLine; lineIndex <= lastLine; lineIndex++)
                {
                    Dictionary<int, int> entityLengths;
                    string line = _x__xx_x_xx_x_____xxx_x(lineIndex);
                    line = __xx_x_xxx_x______(line);
                    // A null line gets a placeholder element carrying the usual line id.
                    // previousType is left unchanged, so an open wrapper stays open around it.
                    if (line == null)
                    {
                        html.Append(__xxxxxxxxxx_xxxxxxxx_xx("Í\u008Bpf`5\u007FOKBK\u0002d", "\u0092Èp&\u008D¬=D©") + __x_xx__xx__xxx___xxx_xx + __xxxxxxxxxx_xxxxxxxx_xx("w|\n\u000ELZ", "") + $"{_xxxxxx___xx_x_x___xx}{_x____x_xx_xxx__x_____x_}{lineIndex}" + __xxxxxxxxxx_xxxxxxxx_xx("¯ª§\u008DÚÀÖÐû", "w;,®\u0099\u000C³NP\u00A0\u0091Y\u008EÐýA"));
                    }
                    else
                    {
                        bool isCode = __x__xx_xxxx__xx_xx_xxx(lineIndex);
                        int indentLevel = 0;
                        _x__xxxxxx___xxxx___xxxx alignment = _x__xxxxxx___xxxx___xxxx.Unknown;
                        int contentStart = 0;
                        int contentEnd = 0;
                        // Code lines skip the classifier, so their alignment stays Unknown and
                        // they get no alignment style.
                        _x__xx__xxx___x_xx__xx_x lineType = isCode ? _x__xx__xxx___x_xx__xx_x.Code : _xx____x__x_x_x___x_x_x_.__xxxx_x___x_xxxx_xxx__(line, ___xxxxx_x__x__x_xx__(lineIndex), out alignment, out indentLevel, out contentStart, out contentEnd, new Func<_x__xx__xxx___x_xx__xx_x, _x__xxxxxx___xxxx___xxxx>(_xxxxxxx_x___x__xx__xxxx));
                        // Spans are built from the classifier's type, before the table override
                        // below.
                        List<_xx__xxx_x_x__xx__x___xx> spans = _xx____x__x_x_x___x_x_x_.______xx_____x__x__x__x(line, lineType, indentLevel, contentStart, _xx_x_x_x_xx_x_____x__x_, true, true, -1);
                        // The override only changes which wrapper and class the line is grouped
                        // under.
                        if (___xxxxx_x__x__x_xx__(lineIndex))
                        {
                            lineType = _x__xx__xxx___x_xx__xx_x.Table;
                        }
                        // A new wrapper opens only when the type changes. For example, three Code
                        // lines followed by a different type share one wrapper, which is closed
                        // before the next one opens.
                        if (previousType != lineType)
                        {
                            if (previousType != _x__xx__xxx___x_xx__xx_x.Unknown)
                            {
                                html.Append(__xxxxxxxxxx_xxxxxxxx_xx("ÔÀ\u0092\u0094s2", "/÷\u009A'"));
                            }
                            string codeClass = null;
                            if (lineType == _x__xx__xxx___x_xx__xx_x.Code || lineType == _x__xx__xxx___x_xx__xx_x.Table)
                            {
                                codeClass = __xxxxxxxxxx_xxxxxxxx_xx("", "");
                            }
                            string typeClass = null;
                            // Types numbered 2 through 8, plus Table, get a class built from the
                            // enum member's name.
                            if (((int)lineType >= 2 && (int)lineType <= 8) || lineType == _x__xx__xxx___x_xx__xx_x.Table)
                            {
                                typeClass = __xxxxxxxxxx_xxxxxxxx_xx("~aeSO\u001C", "âY§*n$[P\u0096I¥\u008Ec") + $"{lineType}";
                            }
                            html.Append(__xxxxxxxxxx_xxxxxxxx_xx("#BDB", "") + codeClass + __xxxxxxxxxx_xxxxxxxx_xx("\u0082ÊÜÖÍ¶ññ", "Nosq") + typeClass + __xxxxxxxxxx_xxxxxxxx_xx("ÕÀ", "ý,¹\u0014\u001BpEj"));
                        }
                        // Only Center and Right produce a style. For the other values it stays
                        // null, and concatenating null adds nothing.
                        string alignmentStyle = null;
                        switch (alignment)
                        {
                            case _x__xxxxxx___xxxx___xxxx.Center:
                                alignmentStyle = __xxxxxxxxxx_xxxxxxxx_xx("", "\u00A0:ZÂi4ølû");
                                break;
                            case _x__xxxxxx___xxxx___xxxx.Right:
                                alignmentStyle = __xxxxxxxxxx_xxxxxxxx_xx("°äêÜÀÖ\u0087ã¼ª®©É\u008A\u009E\u0090ff56oMLZM{e", "èä5\u008D\u0099");
                                break;
                            case _x__xxxxxx___xxxx___xxxx.Default:
                                break;
                            case _x__xxxxxx___xxxx___xxxx.Left:
                                break;
                        }
                        // The id uses the same two fields plus the line index as the placeholder,
                        // so each rendered line gets a distinct id.
                        html.Append(__xxxxxxxxxx_xxxxxxxx_xx("u w=\t\r\0\t¼ª", "G\u001C¨=À³pK{") + __x_xx__xx__xxx___xxx_xx + __xxxxxxxxxx_xxxxxxxx_xx("ÃÈ\u0086\u0092À'", "è\u0014\u0095OzKd_É") + $"{_xxxxxx___xx_x_x___xx}{_x____x_xx_xxx__x_____x_}{lineIndex}" + __xxxxxxxxxx_xxxxxxxx_xx("¥", "¸OJ5îüÈ©µÇÑ") + alignmentStyle + __xxxxxxxxxx_xxxxxxxx_xx("T", "+íåkÂ\u0094¸\u008CgÕ"));
                        entityLengths = new Dictionary<int, int>();
                        // The callback maps each reported start column to its length.
                        // Dictionary.Add throws if the same start is reported twice.
                        WelreLio.___xx______x___xx_xxx_x_.____x_xx_xx____x_______._x_xxxx_x_xxx_xxxx_xx_x_.___x__xx___x__xxxxx__xxx(line, new WelreLio.___xx______x___xx_xxx_x_.____x_xx_xx____x_______.TargetCharacterTypeFound((int start, int length) =>
                        {
                            entityLengths.Add(start, length);
                        }));
                        // The bound includes line.Length so that markers and span tags at the end
                        // of the line are still written. The character branch below is guarded
                        // separately.
                        for (int column = 0; column <= line.Length; column++)
                        {
                            if (selection != null)
                            {
                                // The start marker is written when the start position matches. The
                                // end marker is checked only when the flag on the selection is
                                // set.
                                if (selection._x_x_x___xx_x__x_xxxx_xx._x_____x_xxxxxxxxx____xx == lineIndex && selection._x_x_x___xx_x__x_xxxx_xx._x_x_xxx__xx__xx___x____ == column)
                                {
                                    html.Append(_xx_xx__xx____xx_xx____x(markerId));
                                    markerWritten = true;
                                }
                                if (selection.___x______xx__xxx____xx_ && selection.__x__x_x_xxxx__x____xx__._x_____x_xxxxxxxxx____xx == lineIndex && selection.__x__x_x_xxxx__x____xx__._x_x_xxx__xx__xx___x____ == column)
                                {
                                    html.Append(____xx_xx__x_xxx_xxx___x(markerId));
                                    markerWritten = true;
                                }
                            }
                            // Spans from the false query are written in ascending sort order, and
                            // those from the true query in the reverse order, so tags at one
                            // column nest opposite to each other.
                            _xx__xxx_x_x__xx__x___xx[] spansAtColumn = __x____xxxxx_x_x_xx_x__x(spans, column, false);
                            Array.Sort(spansAtColumn);
                            foreach (_xx__xxx_x_x__xx__x___xx span in spansAtColumn)
                            {
                                html.Append(______xx_x___xxx_xxx_x(span));
                            }
                            _xx__xxx_x_x__xx__x___xx[] reversedSpansAtColumn = __x____xxxxx_x_x_xx_x__x(spans, column, true);
                            Array.Sort(reversedSpansAtColumn);
                            Array.Reverse(reversedSpansAtColumn);
                            foreach (_xx__xxx_x_x__xx__x___xx span in reversedSpansAtColumn)
                            {
                                html.Append(______xx_x___xxx_xxx_x(span));
                            }
                            if (column < line.Length)
                            {
                                // A reported run is appended unencoded and skipped as a whole. For
                                // example, a start of 3 with length 5 sets column to 7, and the
                                // loop's increment moves it to 8. Columns 4–7 therefore get no
                                // markers or span tags.
                                if (entityLengths.ContainsKey(column))
                                {
                                    int length = entityLengths[column];
                                    string entity = line.Substring(column, length);
                                    column += length - 1;
                                    html.Append(entity);
                                }
                                else
                                {
                                    char ch = line[column];
                                    // This private-use character is shown as an asterisk before
                                    // encoding.
                                    if (ch == '\uF50A')
                                    {
                                        ch = '*';
                                    }
                                    html.Append(HttpUtility.HtmlEncode(ch));
                                }
                            }
                        }
                        // An empty line gets filler markup so its element is not left empty.
                        if (line.Length == 0)
                        {
                            html.Append(__xxxxxxxxxx_xxxxxxxx_xx("\0!8~f", "b\u008F\u00AD\u009CÒ-dã£¿°\u001F%J"));
                        }
                        html.Append(__xxxxxxxxxx_xxxxxxxx_xx("¬¸î\u009B", "\u000CæÜÀ\r\u0015/\u0016Ë"));
                        previousType = lineType;
                    }
                }
                // Closes the wrapper of the last group. It stays Unknown only if every line was
                // null or the range was empty.
                if (previousType != _x__xx__xxx___x_xx__xx_x.Unknown)
                {
                    html.Append(__xxxxxxxxxx_xxxxxxxx_xx("5?swS\u0012", ""));
                }
                html.Append(__xxxxxxxxxx_xxxxxxxx_xx("\u009D\u0087ËßËú", "ç¥Ú9"));
                // Reached when the selection lies outside the range or falls inside a skipped run.
                // The selection's text is logged with code 2686.
                if (selection != null && !markerWritten)
                {
                    __x_xx_x__xxx____x_xxx_x._xxxx_x_x__xx_xx_x__x_(__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(__xxxxxxxxxx_xxxxxxxx_xx("", "\u0083Òú\rä{Ë") + $"{selection}", Array.Empty<object>()), 2686);
                }
                return html.ToString();
            }
        }
    }
}
