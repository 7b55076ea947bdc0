/*
 * Builds an HTML string for an inclusive range of lines by walking each line character by
 * character. Each line's export text is classified as code, as a table line, or by
 * MarkdownLineParser. Consecutive lines of the same type share one wrapping element, and a new
 * wrapper is opened whenever the type changes. Within each per-line element, the parsed nodes'
 * close tags and then open tags are written at every position, along with selection markers from
 * the snapshot, verbatim emoji ranges and HTML-encoded characters. If a snapshot was given but no
 * marker was placed, a log entry is written.
 */
namespace Ixlerio._x__xx__xx__x_x___xx_x_x
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using _xx_xx__x_x__x_x_x_x_x;
    using _x__x_x__x_xx_xxx_x_x;
    using System.Web;
    using _xx__xxxx_xxxxx_xxx_____;
    using _x_x__x_x__x_x___x___x_;

    public partial class _xx_xx_x_x__x__xx_xx_xx
    {
        /// <summary>
        /// Passes the text and key to WelreLio.EncodedStringTable.Decode and returns its result
        /// unchanged.
        /// </summary>
        private static string __xx_xx_x__xxx_x_xxx___(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// firstLine and lastLine are both included. If firstLine is greater than lastLine, the
        /// result holds only the opening and closing decoded strings, because lastMode stays
        /// Unknown. markerIndex is passed through to both marker builders.
        /// </summary>
        public string ExportHtml(int firstLine, int lastLine, SelectionStateSnapshot search, int? markerIndex = null)
        {
            // The object is disposed when the block exits, whether by return or by exception.
            using (new _____x__x__xx_xx_x_xx__(null, this))
            {
                // Only read at the end, to decide whether to log.
                bool markerWritten = false;
                StringBuilder html = new StringBuilder();
                html.Append(__xx_xx_x__xxx_x_xxx___("´üæüÊ\u008BÑÕ¡´½èþ", "Ó\u009Cc´y"));
                // Starting at Unknown means the first rendered line opens a wrapper without
                // closing one first.
                LineType lastMode = LineType.Unknown;
                for (int line = firstLine; line <= lastLine; line++)
                {
                    var text = GetLineText(line);
                    text = GetExportText(text);
                    // A null line gets a placeholder element with the same line-based id and is
                    // skipped. lastMode is not updated, so the next line is compared with the type
                    // from before the skipped line.
                    if (text == null)
                    {
                        html.Append(__xx_xx_x__xxx_x_xxx___("´üæüÊ\u008BÑÕ¡´½èþ", "Ó\u009Cc´y") + _xx_x___xx___x_xx__xxx + __xx_xx_x__xxx_x_xxx___("àé¹³ãÇ", "Ý\u001AtVlS") + $"{_xx_x_xxx_________x___xx}{_x_xx__x__x_xxx_x_x_____}{line}" + __xx_xx_x__xxx_x_xxx___("Y¼µ¿äîÄÂ\u008D", "dÁH\r\u0097ØN~\u0012\"L"));
                        continue;
                    }

                    int headerOrder = 0;
                    Dictionary<int, int> positions;
                    _xx_xxxx__x___x_xx_x_x_x align = _xx_xxxx__x___x_xx_x_x_x.Unknown;
                    int sizeToApply = 0;
                    int skippedWhitespaces = 0;
                    // Code lines bypass parsing, so align stays Unknown and headerOrder and
                    // sizeToApply stay 0 for them.
                    var curMode = IsCodeLine(line) ? LineType.Code : MarkdownLineParser.ParseLineType(text, IsTableLine(line), out align, out headerOrder, out sizeToApply, out skippedWhitespaces, new Func<LineType, _xx_xxxx__x___x_xx_x_x_x>(GetDefaultAlignment));

                    // Nodes are parsed with the type from before the table override below. The
                    // parsed markup therefore follows the parsed type, while grouping into
                    // wrappers uses Table.
                    var allnodes = MarkdownLineParser.____________xxxx___xx___(text, curMode, headerOrder, sizeToApply, ActiveMarkups, true, true, -1);
                    if (IsTableLine(line))
                        curMode = LineType.Table;

                    if (lastMode != curMode)
                    {
                        // A previous wrapper is closed only if one was opened.
                        if (lastMode != LineType.Unknown)
                            html.Append(__xx_xx_x__xxx_x_xxx___("p|>\u0008\u001EQ", "×\u0095±-mÕ@ã"));
                        // Only code and table wrappers get a type value. Code, Header1 through
                        // Header6 and Table wrappers get an id ending in curMode's name. For all
                        // other types both values are null and add no text.
                        var type = (curMode == LineType.Code || curMode == LineType.Table) ? __xx_xx_x__xxx_x_xxx___("&~d~NES_[&'nx\u0007\t\u0003\u0005\u0018¦", "ø\u0007\u0096o»0U´[ç\u001F®L") : null;
                        var id = (curMode == LineType.Code
                                    || (curMode >= LineType.Header1 && curMode <= LineType.Header6)
                                    || curMode == LineType.Table)
                                    ? __xx_xx_x__xxx_x_xxx___("", "") + curMode
                                    : null;

                        html.Append(__xx_xx_x__xxx_x_xxx___("Ñ\u0090\u0092u", "É\u0091x\u001A") + type + __xx_xx_x__xxx_x_xxx___("\u0086ÎØÚ±ºíõ", "´\u0013~`$") + id + __xx_xx_x__xxx_x_xxx___("\u009Eý", ">Å(\u0090i¿\u000B²Ò"));
                    }

                    string align_as_class = null;
                    // Only Center and Right produce a class. Other alignments leave null, which
                    // interpolates as empty.
                    switch (align)
                    {
                        case _xx_xxxx__x___x_xx_x_x_x.Center:
                            align_as_class = __xx_xx_x__xxx_x_xxx___("", "¡E\u0007:Ià\u0085½3^+");
                            break;
                        case _xx_xxxx__x___x_xx_x_x_x.Right:
                            align_as_class = __xx_xx_x__xxx_x_xxx___("ð¤ª\u009C\u0080\u0096Ç }uoj\u0008M_S&&uv/\r\u000C\u001A\r»¥", "");
                            break;
                    }

                    html.Append(__xx_xx_x__xxx_x_xxx___(")l\u0003I]YL5pv", "F\u008CÇz^") + _xx_x___xx___x_xx__xxx + __xx_xx_x__xxx_x_xxx___("|E\u0005\u0017G£", "+²ý\u0082àq¾\u001E") + $"{_xx_x_xxx_________x___xx}{_x_xx__x__x_xxx_x_x_____}{line}" + __xx_xx_x__xxx_x_xxx___("Ö", "Ìî\u0013&³\u0087bü") + $"{align_as_class}" + __xx_xx_x__xxx_x_xxx___("\u009D", "w¡ã¦ynü}\u0094\u000BÃk"));

                    // Maps the start index of each emoji range reported by FindEmoji to its
                    // length. Add throws if the same start is reported twice.
                    positions = new System.Collections.Generic.Dictionary<int, int>();
                    WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx._xx_xxx___xx_x_x__x_____.FindEmoji(text, new WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx.TargetCharacterTypeFound(
                        (int start, int length) =>
                        {
                            positions.Add(start, length);
                        }));

                    // Runs to text.Length inclusive so that tags and markers at the end of the
                    // line are still written. The i < text.Length check below stops the character
                    // read at that last position.
                    for (int i = 0; i <= text.Length; i++)
                    {
                        if (search != null)
                        {
                            // The start marker and the caret marker can both be written at the
                            // same position. The caret marker is written only when there is a
                            // selection.
                            if (search.Start.Line == line
                                &&
                                search.Start.Column == i
                                )
                            {
                                html.Append(_____xxx_xx___x___x_x_xx(markerIndex));
                                markerWritten = true;
                            }
                            if (
                                search.HasSelection
                                &&
                                search.Caret.Line == line
                                &&
                                search.Caret.Column == i
                                )
                            {
                                html.Append(_____xxxx_xx_xx_____xxxx(markerIndex));
                                markerWritten = true;
                            }
                        }

                        // Closing tags come before opening tags at the same position. Opening tags
                        // are written in the reverse of the sorted order used for closing tags.
                        var closes = FilterByNumber(allnodes, i, false);
                        Array.Sort(closes);
                        foreach (var node in closes)
                        {
                            html.Append(GetBlockTag(node));
                        }

                        var opens = FilterByNumber(allnodes, i, true);
                        Array.Sort(opens);
                        Array.Reverse(opens);
                        foreach (var node in opens)
                        {
                            html.Append(GetBlockTag(node));
                        }

                        if (i < text.Length)
                        {
                            char c;
                            // An emoji range is copied without encoding. Adding length - 1 makes
                            // the loop increment land just past it, so no markers or tags are
                            // emitted at positions inside the range.
                            if (positions.ContainsKey(i))
                            {
                                var length = positions[i];
                                var k = text.Substring(i, length);
                                i += length - 1;
                                html.Append(k);
                            }
                            else
                            {
                                c = text[i];
                                if (c == 62730) c = '*';
                                html.Append(HttpUtility.HtmlEncode(c));
                            }
                        }
                    }

                    // An empty line still gets an extra decoded string inside its element.
                    if (text.Length == 0)
                        html.Append(__xx_xx_x__xxx_x_xxx___("Ð\u0091\u0088-7", "m¦©/*\u0086"));

                    html.Append(__xx_xx_x__xxx_x_xxx___("äð\u0096Ó", "çzÉ¬´\u0013\u0010]>^"));
                    // Updated only for lines that reach this point, not for skipped null lines.
                    lastMode = curMode;
                }

                // Closes the last wrapper only if any line opened one.
                if (lastMode != LineType.Unknown)
                    html.Append(__xx_xx_x__xxx_x_xxx___("\u00A0\u008CÎØÎ\u0081", "Bs\u009FGkÎÈìx\u0006"));
                html.Append(__xx_xx_x__xxx_x_xxx___("", "ÞV|+!\u0084®E\u0011"));

                // For example, logging happens when the snapshot's start and caret lie outside
                // firstLine..lastLine, or fall inside an emoji range.
                if (search != null)
                    if (!markerWritten)
                        Log.____xxxxx___xx__xx_x__x_(
                            WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx
                                .__xxxxxx_xx__x_xx__xxxx_(
                                    __xx_xx_x__xxx_x_xxx___("~^/!1?B\u001D\u001FW\u0011ðøãïÕ\u0088ÌÃÏ·¤\u00A0ù", "Mèg\u009AùìÏV\u0015") + $"{search}"
                                )
                        );

                return html.ToString();
            }
        }
    }
}
