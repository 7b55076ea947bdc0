/*
 * Renders an inclusive range of lines as one markup string built in a StringBuilder. Each line's
 * text is fetched and transformed, classified into a line type, and split into styling spans.
 * Consecutive lines of the same type share one enclosing group, which is closed whenever the type
 * changes and once more after the last line. Inside each line, span boundaries, optional remark
 * markers and HTML-encoded characters are written one position at a time. If a remark range was
 * given but neither of its markers was emitted, the miss is logged before returning.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Ixlerio.______xxxx_xx__xx_x____;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using WelreLio._xx_xx__xxxx_x____xx_xx;

namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x;

public partial class _xxxxx____x_x_x___xx_xx_
{
    public string ___x_x_x__xx__x__x(int _________xxx__x___x_x__x, int ______x__x_x_x_xx_xx___, RemarkRange _x__xx_x_xx_x_x__x______, int? _x_x_x_x__xx__xxxx_x__xx = default(int?))
    {
        // Set when either marker is appended, so the check after the loop can tell whether the
        // range fell inside the rendered lines.
        bool markerWritten = false;
        using (new ______xxxx_xx__xx_x____._x___x_x_xxxxx___x__x_(null, this))
        {
            StringBuilder html = new StringBuilder();
            html.Append(_xxxx_xx_x_xxxxx__x_xx_("", "¾ÛAÜÓ\u0008"));
            // Unknown means no group has been opened yet, so nothing is closed before the first
            // rendered line.
            ___x__xx_______xx__xx_ previousType = ___x__xx_______xx__xx_.Unknown;
            for (int lineIndex = _________xxx__x___x_x__x; lineIndex <= ______x__x_x_x_xx_xx___; lineIndex++)
            {
                string lineText = __x_xxxxx_x_x__xx___x_x_(lineIndex);
                lineText = _xx_x_______x_x_xx_x_x_x(lineText);
                // A null line gets a placeholder carrying the same id as a normal line, and
                // previousType stays as it was, so the open group continues across it.
                if (lineText == null)
                {
                    html.Append(string.Concat(new string[]
                    {
                        _xxxx_xx_x_xxxxx__x_xx_("A÷ûó÷\u0080ÄÂÔÏ°÷ó", "úaÑO:[Ô"),
                        ___x_x_x_xx_____xx_____,
                        _xxxx_xx_x_xxxxx__x_xx_("\u0010\u0019)#sw", ""),
                        ___xxx_xxxxx_xx_x__x_xx + __x_____xxxxx_x__x___xx_ + lineIndex,
                        _xxxx_xx_x_xxxxx__x_xx_(";\u001E\u001B\u0001FL\"$o", "³¼/yäzÆ®¦")
                    }));
                    continue;
                }
                bool isCode = _____xx__x___x___xxx_x(lineIndex);
                int offset = 0;
                _x__xx__xx__xx_xx_xxxxx alignment = _x__xx__xx__xx_xx_xxxxx.Unknown;
                int level = 0;
                int extra = 0;
                // Code lines skip classification, so alignment stays Unknown and offset, level and
                // extra stay 0. Otherwise the parser fills them through its out parameters.
                ___x__xx_______xx__xx_ lineType = isCode ? ___x__xx_______xx__xx_.Code : _xxx_____xx____x____x_x.____xxxxxx_xxx_xx__xx__x(lineText, _x__xxxxx_x__xx_xxx(lineIndex), out alignment, out offset, out level, out extra, _xx_x__xxxxx_xx_xxx_x_x);
                // Spans are computed from the type before the Table override below, so a table
                // line keeps the spans of its parsed type.
                List<____x_x__x_x__xxxx_xxx_x> spans = _xxx_____xx____x____x_x._xxx___xxxxx______x_x_xx(lineText, lineType, offset, level, ___xx_x___x__xxxx__xxx_, true, true);
                // The same predicate that was passed to the parser now forces Table, which affects
                // only grouping and the type class.
                if (_x__xxxxx_x__xx_xxx(lineIndex))
                {
                    lineType = ___x__xx_______xx__xx_.Table;
                }
                if (previousType != lineType)
                {
                    if (previousType != ___x__xx_______xx__xx_.Unknown)
                    {
                        html.Append(_xxxx_xx_x_xxxxx__x_xx_("\u0089\u0093§£§æ", "\u009E,\u009CN"));
                    }
                    string codeAttribute = null;
                    if (lineType == ___x__xx_______xx__xx_.Code || lineType == ___x__xx_______xx__xx_.Table)
                    {
                        codeAttribute = _xxxx_xx_x_xxxxx__x_xx_("", "");
                    }
                    string typeClass = null;
                    // Enum values 2 through 8 inclusive, plus Table, get a class fragment followed
                    // by the enum member's name; every other type gets none.
                    if (((int)lineType >= 2 && (int)lineType <= 8) || lineType == ___x__xx_______xx__xx_.Table)
                    {
                        typeClass = _xxxx_xx_x_xxxxx__x_xx_("", "¼sq·\u0084°|\u009A?^") + lineType;
                    }
                    html.Append(_xxxx_xx_x_xxxxx__x_xx_("ò±µ\u0095", "") + codeAttribute + _xxxx_xx_x_xxxxx__x_xx_("", "_7ë\u0082{ý¶úw«°") + typeClass + _xxxx_xx_x_xxxxx__x_xx_("OJ", ""));
                }
                string alignStyle = null;
                // Only Center and Right produce a style. Any other alignment leaves alignStyle
                // null, which string.Concat writes as nothing.
                switch (alignment)
                {
                    case _x__xx__xx__xx_xx_xxxxx.Center:
                        alignStyle = _xxxx_xx_x_xxxxx__x_xx_("\u001B1=);;XN\u0007\u001Fùü¢÷ñÍÌÜ\u0083à¤«»¨\u0086\u0098ÊÚ", "GÄIå\u0080÷\u0010");
                        break;
                    case _x__xx__xx__xx_xx_xxxxx.Right:
                        alignStyle = _xxxx_xx_x_xxxxx__x_xx_("", "²ï0\u0081;ù\u0082ê");
                        break;
                }
                html.Append(string.Concat(new string[]
                {
                    _xxxx_xx_x_xxxxx__x_xx_("Cö\u00AD÷÷ÃÚÃ\u008A\u009C", "átFâ4¿.\u008EKS\u000BÞU"),
                    ___x_x_x_xx_____xx_____,
                    _xxxx_xx_x_xxxxx__x_xx_("öû\u008B\u008DÍÕ", "èz\u000Ce\u0018ù¸0µ\rÔ"),
                    ___xxx_xxxxx_xx_x__x_xx + __x_____xxxxx_x__x___xx_ + lineIndex,
                    _xxxx_xx_x_xxxxx__x_xx_("\u0084", " ÓæËá´KâÅ\u0007¿Ä\u0084{N"),
                    alignStyle,
                    _xxxx_xx_x_xxxxx__x_xx_("P", "ó´Éû\u00A0\u0013iîÕj)ô")
                }));
                Dictionary<int, int> specialRanges = new Dictionary<int, int>();
                // Each range found in the line is recorded by its start index. Dictionary.Add
                // throws if the callback reports the same start twice.
                _x__xxxx_x_xx__xx_xxx_x._x_xx____xxx__x___xx__x.___xxxx___x_xxx__x(lineText, new _x__xxxx_x_xx__xx_xxx_x.TargetCharacterTypeFound(delegate(int start, int length)
                {
                    specialRanges.Add(start, length);
                }));
                // The loop runs to lineText.Length inclusive, one past the last character, so
                // spans ending at the line's end are closed and a marker at the end column is
                // still written.
                for (int position = 0; position <= lineText.Length; position++)
                {
                    if (_x__xx_x_xx_x_x__x______ != null)
                    {
                        if (_x__xx_x_xx_x_x__x______._____xxx_xx_xxx_x_xx__x.__xx____xx______x__x____ == lineIndex && _x__xx_x_xx_x_x__x______._____xxx_xx_xxx_x_xx__x._xx_xx_xx_xx_xx_x__x_ == position)
                        {
                            html.Append(_x_x__x_xx_xx_x__x_xx___(_x_x_x_x__xx__xxxx_x__xx));
                            markerWritten = true;
                        }
                        // The end marker needs the range's flag as well as a matching line and
                        // column, whereas the start marker needs only a position match.
                        if (_x__xx_x_xx_x_x__x______._xx___xxxxx_x__xxxx_ && _x__xx_x_xx_x_x__x______.__x___xxxxxxxx_x_x_.__xx____xx______x__x____ == lineIndex && _x__xx_x_xx_x_x__x______.__x___xxxxxxxx_x_x_._xx_xx_xx_xx_xx_x__x_ == position)
                        {
                            html.Append(_xxxxxx____xx___x__xxxx_(_x_x_x_x__xx__xxxx_x__xx));
                            markerWritten = true;
                        }
                    }
                    ____x_x__x_x__xxxx_xxx_x[] openingSpans = _xxxxxx__x__x_xx_xx____(spans, position, false);
                    Array.Sort(openingSpans);
                    foreach (____x_x__x_x__xxxx_xxx_x span in openingSpans)
                    {
                        html.Append(_xx_x_x_xxxx__x_x_x____(span));
                    }
                    ____x_x__x_x__xxxx_xxx_x[] closingSpans = _xxxxxx__x__x_xx_xx____(spans, position, true);
                    Array.Sort(closingSpans);
                    // Closing spans are written in the reverse of their sorted order, so tags
                    // close in the opposite order to the one the sort gives.
                    Array.Reverse(closingSpans);
                    foreach (____x_x__x_x__xxxx_xxx_x span in closingSpans)
                    {
                        html.Append(_xx_x_x_xxxx__x_x_x____(span));
                    }
                    // At the extra end position only tags and markers are written, with no
                    // character.
                    if (position >= lineText.Length)
                    {
                        continue;
                    }
                    // A recorded range is appended verbatim without HTML encoding. For {2:3},
                    // characters 2 to 4 are copied and position becomes 4, so the loop increment
                    // resumes at 5. Span tags and markers falling inside the range are not
                    // checked.
                    if (specialRanges.ContainsKey(position))
                    {
                        int length = specialRanges[position];
                        string value = lineText.Substring(position, length);
                        position += length - 1;
                        html.Append(value);
                        continue;
                    }
                    char character = lineText[position];
                    // This private-use character is written as an asterisk.
                    if (character == '\uF50A')
                    {
                        character = '*';
                    }
                    html.Append(HttpUtility.HtmlEncode((object)character));
                }
                // An empty line gets an extra fragment, so its element is not left without
                // content.
                if (lineText.Length == 0)
                {
                    html.Append(_xxxx_xx_x_xxxxx__x_xx_("ü¥¼úâ", "Y\u0096´\u001C¼SSC"));
                }
                html.Append(_xxxx_xx_x_xxxxx__x_xx_("_E\u0001F", ""));
                previousType = lineType;
            }
            // Closes the last open group. This is skipped when no non-null line was rendered.
            if (previousType != ___x__xx_______xx__xx_.Unknown)
            {
                html.Append(_xxxx_xx_x_xxxxx__x_xx_("í÷»\u008F\u009BÊ", "ð©tÂ8Ô®I¥\u0093"));
            }
            html.Append(_xxxx_xx_x_xxxxx__x_xx_("\u0090\u009CÞ¨¾ñ", "Z\u0089l\\.Xfé\u009A¤"));
            // Both markers missing means the range's positions lay outside the rendered lines or
            // columns. The formatted message and the range are logged with the number 2687.
            if (_x__xx_x_xx_x_x__x______ != null && !markerWritten)
            {
                _xx_____xxxx___x_xxx_xx_.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxxx_xx_x_xxxxx__x_xx_("Bj{uEC\u000EASc%$,/\u0013\u0019T\u0018÷ûãøì\u0085", "") + _x__xx_x_xx_x_x__x______, Array.Empty<object>()), 2687);
            }
            return html.ToString();
        }
    }
}
