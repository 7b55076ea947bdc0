/*
 * Converts the inclusive range of lines from _x_xx_xxx__x_x_x__x_x_ to _x__xxxx__xxx__xx_x__xx_
 * into one markup string by walking them in order and appending to a single StringBuilder. Each
 * line is fetched, optionally rewritten, classified into a line type, and then routed to one of
 * three renderers: table rendering (which jumps the loop past the whole table), a
 * character-by-character code renderer, or a styled renderer that interleaves start and end tags
 * with the text. State carried from line to line (previous line type, indent level, list type and
 * list level) decides which wrapper literals open or close between lines. Placeholder substrings
 * inserted early are swapped for their final text on the finished string, and a report is made if
 * a requested marker was never written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio._x_x_xxx__x____x_xx_xx;
using Ixlerio.__xxxxx__x______x____xx;
using HtmlAgilityPack;
using System.Web;

namespace Ixlerio._xxx_x__xxx___x___x_xxx
{
    public partial class _xx_____xxxxxxx__x_xxx
    {
        /// <summary>
        /// Flag __x_x_xxxxx_x_x__xxxx_xx switches between two output modes: when set, each line
        /// carries an attribute built from _xx__x_xxxx_xx_x____x__x plus the line index, and the
        /// final placeholder substitution is skipped. _xx_xx__x__x__x_xx_ may be null; when
        /// non-null its two positions are emitted as markers at matching line and column.
        /// </summary>
        public string _x__x___x_xxxxx_xx____xx(int _x_xx_xxx__x_x_x__x_x_, int _x__xxxx__xxx__xx_x__xx_, bool __x_x_xxxxx_x_x__xxxx_xx, bool _x_xxxx________xx__xxx__, __x__x___x_xxxxx_xxx__x_ _xx_xx__x__x__x_xx_, Dictionary<string, string> _x_x___x___x_x__xxx____x = null, bool ____xxx__x_x_x_x__xx__ = false, _x_xxxx_xxx_x_x_x__x_xxx _xxx___xx___x___xx_xxx__ = null, string _xxxxx_x__x___x_____xx__ = null, string ___xx_xxx_xxxx__xxx_x__x = null, Func<string, bool> _____xxxxxxxx__xxxxxx__ = null, int? __x__xx_x____x_xxx_x__ = null)
        {
            // Set by any of the four marker branches; checked after the loop so a marker that
            // matched no emitted position is reported.
            bool markerWritten = false;
            // The reader is built once for the whole range and disposed when the method returns,
            // so table lookups for different lines share one instance.
            using (_____xx_xxx_x__xx__xx___ tableReader = new _____xx_xxx_x__xx__xx___(null, this))
            {
                StringBuilder stringBuilder = new StringBuilder();
                __x_____________xxxxxxx_? listType;
                listType = null;
                __x_____________xxxxxxx_? previousListType;
                previousListType = null;
                // Starts as Unknown so the first line always counts as a type change, and a Code
                // first line gets its opening literal.
                __x_____________xxxxxxx_ previousLineType = __x_____________xxxxxxx_.Unknown;
                // listLevel and indentLevel are nesting depths; their "previous" copies record
                // what is currently open in the output, and the difference drives how many open or
                // close literals are appended.
                int listLevel = 0;
                int previousListLevel = 0;
                int indentLevel = 0;
                int previousIndentLevel = 0;
                ____x_xxxxxx___x__xxxx alignment = ____x_xxxxxx___x__xxxx.Unknown;
                // The end index is inclusive. The table branch may move i forward inside the body.
                for (int i = _x_xx_xxx__x_x_x__x_x_; i <= _x__xxxx__xxx__xx_x__xx_; i++)
                {
                    string line = __x_xxxx_xx_xxx__x_x___(i);
                    // Only in the mode without line attributes, and only for lines the predicate
                    // accepts: such lines are either dropped entirely or rewritten and given
                    // placeholders.
                    if (!__x_x_xxxxx_x_x__xxxx_xx && _x_xxxx__xxx_x_x__x_x_x(line))
                    {
                        if (____xxx__x_x_x_x__xx__)
                        {
                            line = null;
                        }
                        else
                        {
                            // The two Replace calls put placeholder fields into the text; they are
                            // swapped for their final literals only on the finished string at the
                            // end, after all per-character encoding has run.
                            line = ___x__x_x_x__xx_xxx_x__x(line, i);
                            line = line.Replace(_x_x_x__xxxx_xx__x_x____.__x_xx_x_x__x_x_x_xx_xxx, _x_xxxxx_xxx__x_x_x____x);
                            line = line.Replace(_xxxxx_x__x__xx__x__xx__("\u008C\u0099", "ñÍn\u0084pê÷<µW"), _____x_xx_xx___xx_xxx_xx);
                        }
                    }
                    // A line that becomes null here, or that the predicate on the next line
                    // accepts, is skipped. With line attributes on, the skip still appends an
                    // entry for index i, so every index in the range leaves a trace.
                    line = ___x_xx_xxx_xx_xxxxx___x(line);
                    if (line == null || _x_x_x__xxxx_xx__x_x____.___x__x_x__x___x___x_x_x(line))
                    {
                        if (__x_x_xxxxx_x_x__xxxx_xx)
                        {
                            stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("©ïÓËß\u0098Üª¬§¨ßË", "j\u009D¢êqÊä") + _xx_xxxxx__xx_xx_xxx_xx_ + _xxxxx_x__x__xx__x__xx__("ûÀ\u008E\u008AÈÞ", " \u0081\u00AD\u008A®ÃDÚ") + $"{_xx__x_xxxx_xx_x____x__x}{i}" + _xxxxx_x__x__xx__x__xx__("", "$\u0015\"Õ½"));
                        }
                        // Skipping goes past the update of previousLineType and the list and
                        // indent bookkeeping, so whatever blocks were open stay open across the
                        // skipped line.
                        continue;
                    }
                    // Table lines skip both the custom HTML hook and the dictionary replacements
                    // below; the dictionary is instead handed to the table renderer.
                    bool isTableLine = _x_xx_x__x__xx_x_x_xx_(i);
                    if (!isTableLine)
                    {
                        if (_x_xxxx________xx__xxx__)
                        {
                            // A non-null result replaces the whole rendering of this line and is
                            // appended as-is, again without touching any carried state.
                            string customHtml = _x_x__x____x___xxx_xx_.___xx_xx__x_xxxx_xxx__xx(line);
                            if (customHtml != null)
                            {
                                stringBuilder.Append(customHtml);
                                continue;
                            }
                        }
                        // Pairs are applied in enumeration order, so a later pair also sees text
                        // produced by an earlier one: with pairs ("a","b") then ("b","c"), "a"
                        // ends up as "c".
                        if (_x_x___x___x_x__xxx____x != null)
                        {
                            foreach (KeyValuePair<string, string> item in _x_x___x___x_x__xxx____x)
                            {
                                line = line.Replace(item.Key, item.Value);
                            }
                        }
                    }
                    int newQuoteLevel = 0;
                    int newListLevel = 0;
                    // The table is looked up for every line, but only a non-null result switches
                    // to table rendering.
                    ___xxx__x________x__xx_x table = tableReader._______x_xxxx_x__xxx_x_(i);
                    // For table lines the classifier is not called, so alignment and indentLevel
                    // keep the values from the last classified line, and the quote and list levels
                    // stay 0.
                    __x_____________xxxxxxx_ lineType = isTableLine ? __x_____________xxxxxxx_.Code : _x_x_x__xxxx_xx__x_x____._xxxx___xx_x______xx__x_(line, __x_____x__x_x_xxxx_x_xx(i), out alignment, out indentLevel, out newQuoteLevel, out newListLevel, _____x_x_x_xx__xx_____x_);
                    // Styles are computed before the branches because the styled renderer and
                    // several position checks below read them.
                    List<_x_____x___x_x_____x__xx> styles = _x_x_x__xxxx_xx__x_x____._x_x__x_x_xx____xx__xx(line, lineType, indentLevel, newQuoteLevel, ___x_x__x__xx_____x, true, true, -1);
                    if (table != null)
                    {
                        bool alignmentOpened = false;
                        // Only a non-Default alignment gets a wrapper; the opened flag guarantees
                        // the closing literal is written exactly when the opening one was.
                        if (alignment != ____x_xxxxxx___x__xxxx.Default)
                        {
                            stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("", "") + _x_x_x__xxxx_xx__x_x____.______xx__xx_xx__xx(alignment) + _xxxxx_x__x__xx__x__xx__("", ""));
                            alignmentOpened = true;
                        }
                        _x______x__xxxx___x_xxx(stringBuilder, __x_x_xxxxx_x_x__xxxx_xx, _xx_xx__x__x__x_xx_, line, table, _x_x___x___x_x__xxx____x, _xxxxx_x__x___x_____xx__, ___xx_xxx_xxxx__xxx_x__x, __x__xx_x____x_xxx_x__);
                        if (alignmentOpened)
                        {
                            stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("þæ´¾¨Û", ""));
                        }
                        // Jumps to the table's last line; the loop's i++ then resumes at the first
                        // line after the table, so table rows are never processed one by one.
                        i = table.__x__x___x_xxx_x_xx_x_;
                        continue;
                    }
                    // Code lines share one enclosing block: it opens on entry into a run of Code
                    // lines and closes on the first non-Code line that follows.
                    if (previousLineType != lineType)
                    {
                        if (lineType == __x_____________xxxxxxx_.Code)
                        {
                            stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("®éÒÂ\u008EÖÐ¢¹¢åý\u0096\u009F\u0091\u008FwsajvHY\u0016\u0005~-9!~\u0006\0\u0012\tòµ\u00ADõòÀÎ\u009FÛ¬¨\u00AD¾þÃ\u0099\u0081\u009Dlkm}y@A\u000C\u001AY'!'>@W", "\u0082ºYûÕ¹éãÚä\ro"));
                        }
                        if (previousLineType == __x_____________xxxxxxx_.Code)
                        {
                            stringBuilder.Append(_xxxxx_x__x__xx__x__xx__(")3GCG\u0006\u0003i=&>\\", "\r\u001A4¹zE"));
                        }
                    }
                    // Closes or opens one level per step. For example, going from previous 3 to 1
                    // appends two closing literals, and going from 0 to 2 appends two opening
                    // ones.
                    if (indentLevel != previousIndentLevel)
                    {
                        while (indentLevel < previousIndentLevel)
                        {
                            stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("Ç,h}w|M\\AT6,n", "\u0081\u000C²»yÅ¥»\u0015¦ß") + _x__xxx__x__x__xx_x_x__x);
                            previousIndentLevel--;
                        }
                        while (indentLevel > previousIndentLevel)
                        {
                            stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("¯øÍÇÌÝÌ±¤¦¼À\u0084\u0082\u0094\u008Fw60{LHM^M6%%=}X", "E³ÉÐ\u0003>á*") + _x__xxx__x__x__xx_x_x__x);
                            previousIndentLevel++;
                        }
                    }
                    // Only line types that map to a list type carry a list level; all others force
                    // the level to 0, which closes every open list level below.
                    listType = _xxx_x__xx__xx__x_x_x_x(lineType);
                    if (listType.HasValue)
                    {
                        // Resetting newListLevel to 0 means the repeated literal at the loop over
                        // k is written only for non-list lines that reported a list level.
                        listLevel = newListLevel;
                        newListLevel = 0;
                    }
                    else
                    {
                        listLevel = 0;
                    }
                    // A change of list kind closes the old list element and opens the new one
                    // before the level is adjusted.
                    if (listType != previousListType)
                    {
                        if (previousListType.HasValue)
                        {
                            stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("\u000F\u0015", "oP`\u0013X<\u0019¹") + ____xxxxx_xxx_____xx_x_x(previousListType.Value, null) + _xxxxx_x__x__xx__x__xx__("ç", "\u0093\u0010ßVë") + _x__xxx__x__x__xx_x_x__x);
                        }
                        if (listType.HasValue)
                        {
                            stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("á", "´G¨9ì\u0098%") + ____xxxxx_xxx_____xx_x_x(listType.Value, line) + _xxxxx_x__x__xx__x__xx__("s", "?q\u0084\u0018²Udí") + _x__xxx__x__x__xx_x_x__x);
                        }
                    }
                    if (listLevel != previousListLevel)
                    {
                        while (listLevel < previousListLevel)
                        {
                            // previousListType is still the type from before this line here,
                            // because it is only overwritten after both level loops; a positive
                            // previousListLevel implies it had a value.
                            stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("@¬", "b¬*C") + ____xxxxx_xxx_____xx_x_x(previousListType.Value, null) + _xxxxx_x__x__xx__x__xx__("\0", "ö>\u0084\u0084*]>") + _x__xxx__x__x__xx_x_x__x);
                            previousListLevel--;
                        }
                        while (listLevel > previousListLevel)
                        {
                            stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("\u009F", "dbth«§Ò\u008EímÒî") + ____xxxxx_xxx_____xx_x_x(listType.Value, line) + _xxxxx_x__x__xx__x__xx__("·", "\u0015\u008Awr\tý·}") + _x__xxx__x__x__xx_x_x__x);
                            previousListLevel++;
                        }
                    }
                    // Saved only after all transitions, so the next line compares against what is
                    // now open.
                    previousListType = listType;
                    previousListLevel = listLevel;
                    if (lineType == __x_____________xxxxxxx_.Code)
                    {
                        if (__x_x_xxxxx_x_x__xxxx_xx)
                        {
                            stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("", "×\u00A0÷ô'Fò¾¥") + _xx_xxxxx__xx_xx_xxx_xx_ + _xxxxx_x__x__xx__x__xx__("\u0086\u008BÛÝýå", "\u00ADz\u00A0Û") + $"{_xx__x_xxxx_xx_x____x__x}{i}" + _xxxxx_x__x__xx__x__xx__("<\u001B", "\u001D:D\u0082×~"));
                        }
                        // In the code renderer, characters are copied one at a time with HTML
                        // encoding and no styling, so markers can be placed between any two
                        // characters.
                        stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("Ì\u0087À", ""));
                        // The bound is inclusive so a marker at column line.Length (the end of the
                        // line) is still emitted; the j < line.Length check below keeps that extra
                        // pass from reading a character.
                        for (int j = 0; j <= line.Length; j++)
                        {
                            if (_xx_xx__x__x__x_xx_ != null && (_xx_xx__x__x__x_xx_.___xx___x__x_xx__xx_x_x_._xxx_x_x_x_x_xxx____xx == i && _xx_xx__x__x__x_xx_.___xx___x__x_xx__xx_x_x_._x____xx_xx___x___x__xxx == j))
                            {
                                stringBuilder.Append(____xxx_x_xxx_x_xx_xxx(__x__xx_x____x_xxx_x__));
                                markerWritten = true;
                            }
                            // The second marker is written only when its flag is set. If both
                            // markers fall on the same spot, the first is appended before the
                            // second.
                            if (_xx_xx__x__x__x_xx_ != null && _xx_xx__x__x__x_xx_._xx___xxx_x_xxxx_x__xx__ && _xx_xx__x__x__x_xx_._x_xx_xx_xx_xxx___x_xx._xxx_x_x_x_x_xxx____xx == i && _xx_xx__x__x__x_xx_._x_xx_xx_xx_xxx___x_xx._x____xx_xx___x___x__xxx == j)
                            {
                                stringBuilder.Append(__xxx_xx__x___x_x_xx__xx(__x__xx_x____x_xxx_x__));
                                markerWritten = true;
                            }
                            if (j < line.Length)
                            {
                                stringBuilder.Append(HttpUtility.HtmlEncode(line[j]));
                            }
                        }
                        // An empty code line gets an extra literal and skips the trailing literal
                        // added for non-empty lines.
                        bool isEmpty = line.Length == 0;
                        if (isEmpty)
                        {
                            stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("\u0016SJ\u0010x", "}²G²u"));
                        }
                        if (__x_x_xxxxx_x_x__xxxx_xx)
                        {
                            // With line attributes on, two extra fields are appended, one on index
                            // ____x_x_x_x_xx_x_xx_x__ - 2 and one on index 2, and only when those
                            // lines are Code lines.
                            if (i == ____x_x_x_x_xx_x_xx_x__ - 2)
                            {
                                stringBuilder.Append(__x__xxx_x____xxxx_xxx_);
                            }
                            if (i == 2)
                            {
                                stringBuilder.Append(_xxx____x__x___xxxxx____);
                            }
                        }
                        stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("OUñ¶", "I°'RÕ3\u009B\u0088þ"));
                        if (!isEmpty)
                        {
                            stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("A", "î\r£«1"));
                        }
                        if (__x_x_xxxxx_x_x__xxxx_xx)
                        {
                            stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("", ""));
                        }
                    }
                    else
                    {
                        // Both id and imageLink come out of the same call; a null id adds no id
                        // text, and a null imageLink leaves no prefix.
                        string tagName = __xx_x___xx_x_xx_x___x_x(lineType, out string id, out string imageLink);
                        id = ((id != null) ? (_xxxxx_x__x__xx__x__xx__("\u0092Ú¬¦½¦áÁ", "ÎDÌÒJ\u0088wX^ä") + id + _xxxxx_x__x__xx__x__xx__("Q", "\u000E^ß'à")) : "");
                        string prefixHtml;
                        // Two imageLink values get a prefix with an extra variant part, but only
                        // with line attributes on; every other non-null imageLink gets the plain
                        // prefix.
                        if ((imageLink == _xxxxx_x__x__xx__x__xx__("\t\u001B\u0015ç", "(\u00153ü#\u0002") || imageLink == _xxxxx_x__x__xx__x__xx__(">><0", "ô#\u0012 X")) && __x_x_xxxxx_x_x__xxxx_xx)
                        {
                            string variant = (imageLink == _xxxxx_x__x__xx__x__xx__("\u0089jh|", "?ÐÆ'¶Î#\u0090\u001Aó")) ? _xxxxx_x__x__xx__x__xx__("\u008Crrk", "p~Ê?\u001C\tÚÂ") : _xxxxx_x__x__xx__x__xx__("é÷ñ×Î", "");
                            prefixHtml = ((imageLink != null) ? (_xxxxx_x__x__xx__x__xx__("", "\re\u0093â\u001EE¯Í") + imageLink + _xxxxx_x__x__xx__x__xx__("6;MGS[W&'nx\u000C\t\u001D\u001D\u0019ëüüÜÄÎÚÚÎí¹´¬\u009C\u008E\u0088\u0097\u0090aei0", "") + variant + _xxxxx_x__x__xx__x__xx__("", "¼un\u00135\u000B(ÂË")) : null);
                        }
                        else
                        {
                            prefixHtml = ((imageLink != null) ? (_xxxxx_x__x__xx__x__xx__("", "z\u0085¢\u0097À") + imageLink + _xxxxx_x__x__xx__x__xx__("", "þ4\u001B{6½ø")) : null);
                        }
                        string startTag;
                        // Only Center and Right alignment produce attribute text; Default and
                        // Unknown leave the start tag bare.
                        if (alignment == ____x_xxxxxx___x__xxxx.Center)
                        {
                            startTag = _xxxxx_x__x__xx__x__xx__("ªðôöÁÃ\u0089\u0099¡¬¾£»\u0097Î", "ëò\u0083(Ç£\u0099");
                        }
                        else if (alignment == ____x_xxxxxx___x__xxxx.Right)
                        {
                            startTag = _xxxxx_x__x__xx__x__xx__("'oyuDD\u000C\u001AM/*</@", "_\u0084u\u00ADài°ùnR\u0083K\u00AD");
                        }
                        else
                        {
                            startTag = "";
                        }
                        string lineAttributes = "";
                        if (__x_x_xxxxx_x_x__xxxx_xx)
                        {
                            lineAttributes = _xxxxx_x__x__xx__x__xx__("", "\u0007òm\u0080<2t=´@üÚ\u0017") + _xx_xxxxx__xx_xx_xxx_xx_ + _xxxxx_x__x__xx__x__xx__("\u009Bà®ªèþ", "vi\u0093Fp!P") + $"{_xx__x_xxxx_xx_x____x__x}{i}" + _xxxxx_x__x__xx__x__xx__("!", "½\u0083\u00901»äû");
                        }
                        string str = "";
                        string str2 = "";
                        // A horizontal-rule line in the line-attribute mode is wrapped in str and
                        // str2, which are appended before the opening tag and after the closing
                        // tag.
                        if (__x_x_xxxxx_x_x__xxxx_xx && lineType == __x_____________xxxxxxx_.HR)
                        {
                            str = _xxxxx_x__x__xx__x__xx__("", "<°õ\u008A7K");
                            str2 = _xxxxx_x__x__xx__x__xx__("þæ£§¿\u008BÒ", "Xàh!\u0002\u009C");
                        }
                        stringBuilder.Append(str + _xxxxx_x__x__xx__x__xx__("Ì", "\nx1=l\u0013âö\u008F") + tagName + startTag + id + lineAttributes + _xxxxx_x__x__xx__x__xx__("\u0087", "®=íß:\u0093^¤"));
                        if (prefixHtml != null)
                        {
                            stringBuilder.Append(prefixHtml);
                        }
                        // Appends one literal per list level reported for this line. List lines
                        // reach here with newListLevel already reset to 0.
                        for (int k = 0; k < newListLevel; k++)
                        {
                            stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("Í\u008Bpf`5\u007FOKBK\u0002d959@WLX\rõíý¤", "\u0090óÛ\u0091ÐIñ&~\u00AD¨)¥©"));
                        }
                        // The styled characters are walked with previousPosition as the end of the
                        // last handled range, so each step covers the style positions in
                        // (previousPosition, position].
                        List<_xx_____xxxxxxx__x_xxx._xx_x_xx__xx_xxx_x__x__x> styledChars = _xx_xxx___x_x_xxx_xx_xxx(line, lineType, styles, false);
                        bool hasContent = false;
                        int previousPosition = -1;
                        bool lastWasSpace = false;
                        for (int l = 0; l < styledChars.Count; l++)
                        {
                            // When there are at least two elements, a literal is appended just
                            // before the last element is processed.
                            if (l == styledChars.Count - 1 && l > 0)
                            {
                                stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("", "³hå[×\u0015\u000B"));
                            }
                            _xx_____xxxxxxx__x_xxx._xx_x_xx__xx_xxx_x__x__x styledText = styledChars[l];
                            int position = styledText._xx__x_x__xxxx_xx__x_x_x;
                            // Horizontal-rule lines leave the loop at once, so they carry only
                            // their tags and never get the empty placeholder below.
                            if (lineType == __x_____________xxxxxxx_.HR)
                            {
                                break;
                            }
                            List<_x_____x___x_x_____x__xx[]> segments = new List<_x_____x___x_x_____x__xx[]>();
                            // When one of these two style kinds starts inside the current range,
                            // the range is split at its position so tags on each side are emitted
                            // separately. For example, with previousPosition 3, position 7 and
                            // such a style at 5, the segments are (3,5] and (5,7].
                            _x_____x___x_x_____x__xx? first = styles.FirstOrDefault((_x_____x___x_x_____x__xx s) => s.__xxxxxx__xx_x_x______x > previousPosition && s.__xxxxxx__xx_x_x______x <= position && (s.___x____x_x___xx_xxxx == ___xxx_xx_x_______x_xxxx._xxx_x_xx_____xx__xx_xx_ || s.___x____x_x___xx_xxxx == ___xxx_xx_x_______x_xxxx._x____x___x_xxxx_x__x_x_));
                            if (first.HasValue)
                            {
                                segments.Add(__x__x___x_x_xxx_x__xx_x(styles, previousPosition, first.Value.__xxxxxx__xx_x_x______x));
                                segments.Add(__x__x___x_x_xxx_x__xx_x(styles, first.Value.__xxxxxx__xx_x_x______x, position));
                            }
                            else
                            {
                                segments.Add(__x__x___x_x_xxx_x__xx_x(styles, previousPosition, position));
                            }
                            // Within each segment, end tags are written before start tags so tags
                            // already open are closed before new ones open.
                            foreach (_x_____x___x_x_____x__xx[] segment in segments)
                            {
                                _x_____x___x_x_____x__xx[] tags = __x__x___x_x_xxx_x__xx_x(segment, previousPosition, position);
                                List<_x_____x___x_x_____x__xx> startTags = new List<_x_____x___x_x_____x__xx>();
                                List<_x_____x___x_x_____x__xx> endTags = new List<_x_____x___x_x_____x__xx>();
                                foreach (_x_____x___x_x_____x__xx tag in tags)
                                {
                                    if (tag._xxxxxx_xx__xxxxx_x_x_xx)
                                    {
                                        startTags.Add(tag);
                                    }
                                    else
                                    {
                                        endTags.Add(tag);
                                    }
                                }
                                // A start and an end of the same kind inside one segment cancel
                                // out: the end is removed and the start is dropped, so nothing is
                                // written for that pair.
                                List<_x_____x___x_x_____x__xx> cancelled = new List<_x_____x___x_x_____x__xx>();
                                foreach (_x_____x___x_x_____x__xx candidate in startTags)
                                {
                                    _x_____x___x_x_____x__xx match = endTags.FirstOrDefault((_x_____x___x_x_____x__xx s) => s.___x____x_x___xx_xxxx == candidate.___x____x_x___xx_xxxx);
                                    // The style type is a struct, so FirstOrDefault returns a
                                    // default value when there is no match; a kind of 0 is taken
                                    // to mean that nothing was found.
                                    if (match.___x____x_x___xx_xxxx != 0)
                                    {
                                        endTags.Remove(match);
                                        cancelled.Add(candidate);
                                    }
                                }
                                startTags.RemoveAll((_x_____x___x_x_____x__xx s) => cancelled.Contains(s));
                                foreach (_x_____x___x_x_____x__xx lastTag in endTags)
                                {
                                    stringBuilder.Append(__x________xx__xx_xx_xx_(lastTag, null, i, _xxx___xx___x___xx_xxx__, _xxxxx_x__x___x_____xx__, ___xx_xxx_xxxx__xxx_x__x, _____xxxxxxxx__xxxxxx__));
                                }
                                foreach (_x_____x___x_x_____x__xx tag in startTags)
                                {
                                    _x_____x___x_x_____x__xx? onFlag = null;
                                    // Only starts of this one kind receive a second argument,
                                    // obtained by searching the full style list.
                                    if (tag.___x____x_x___xx_xxxx == ___xxx_xx_x_______x_xxxx._xx_x___x_xx__xxx_x___x_)
                                    {
                                        onFlag = _x_____xx_xx__x__xxxxx_(tag, styles);
                                    }
                                    stringBuilder.Append(__x________xx__xx_xx_xx_(tag, onFlag, i, _xxx___xx___x___xx_xxx__, _xxxxx_x__x___x_____xx__, ___xx_xxx_xxxx__xxx_x__x, _____xxxxxxxx__xxxxxx__));
                                    if (tag.___x____x_x___xx_xxxx == ___xxx_xx_x_______x_xxxx._xxx_x_xx_____xx__xx_xx_)
                                    {
                                        hasContent = true;
                                    }
                                }
                            }
                            if (_xx_xx__x__x__x_xx_ != null)
                            {
                                // Markers in styled text are placed at the first range whose
                                // bounds contain their column, emitted after the tags and before
                                // the character.
                                if (_xx_xx__x__x__x_xx_.___xx___x__x_xx__xx_x_x_._xxx_x_x_x_x_xxx____xx == i && _xx_xx__x__x__x_xx_.___xx___x__x_xx__xx_x_x_._x____xx_xx___x___x__xxx > previousPosition && _xx_xx__x__x__x_xx_.___xx___x__x_xx__xx_x_x_._x____xx_xx___x___x__xxx <= position)
                                {
                                    stringBuilder.Append(____xxx_x_xxx_x_xx_xxx(__x__xx_x____x_xxx_x__));
                                    markerWritten = true;
                                }
                                if (_xx_xx__x__x__x_xx_._xx___xxx_x_xxxx_x__xx__ && _xx_xx__x__x__x_xx_._x_xx_xx_xx_xxx___x_xx._xxx_x_x_x_x_xxx____xx == i && _xx_xx__x__x__x_xx_._x_xx_xx_xx_xxx___x_xx._x____xx_xx___x___x__xxx > previousPosition && _xx_xx__x__x__x_xx_._x_xx_xx_xx_xxx___x_xx._x____xx_xx___x___x__xxx <= position)
                                {
                                    stringBuilder.Append(__xxx_xx__x___x_x_xx__xx(__x__xx_x____x_xxx_x__));
                                    markerWritten = true;
                                }
                            }
                            previousPosition = position;
                            // A '\0' character ends the line's output; anything after it is not
                            // written.
                            if (styledText.____x__xxx_xxxxxx__xx__ == '\0')
                            {
                                break;
                            }
                            if (styledText.____x__xxx_xxxxxx__xx__ == ' ')
                            {
                                // A space at the first element, at the second-to-last element, or
                                // directly after a plain space becomes the literal instead. For
                                // example, three spaces in the middle of a line come out as space,
                                // literal, space.
                                if (l == 0 || l == styledChars.Count - 2 || lastWasSpace)
                                {
                                    stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("", "6ìôD1^åÂ¹ådGg\u001F"));
                                    lastWasSpace = false;
                                }
                                else
                                {
                                    stringBuilder.Append(' ');
                                    lastWasSpace = true;
                                }
                            }
                            else
                            {
                                // Characters covered by this style kind are appended without
                                // encoding; all other characters are HTML-encoded.
                                if (_x_x_x__xxxx_xx__x_x____._xxx_x___xxx_x_x_xxxx(___xxx_xx_x_______x_xxxx.__x_x_xx_xxxxxx__x_xx_x_, styledText._xx__x_x__xxxx_xx__x_x_x, styles))
                                {
                                    stringBuilder.Append(styledText.____x__xxx_xxxxxx__xx__);
                                }
                                else
                                {
                                    // A literal is prepended only when the first element is an
                                    // encoded non-space character.
                                    if (l == 0)
                                    {
                                        stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("&RXNX\u001D7?+5\u0005ZL\u0011\u0015ðúýùæ\u009C\u008DÝÕ®\u00A0¾²åÅ\u009A\u0096\u0088v`svr\u0008M_S&&uv?\u000B\u001F\u0006\u0016í¼¬«", ""));
                                    }
                                    stringBuilder.Append(HttpUtility.HtmlEncode(styledText.____x__xxx_xxxxxx__xx__));
                                }
                                lastWasSpace = false;
                            }
                            hasContent = true;
                        }
                        // A line whose loop wrote no text and no content tag gets a placeholder
                        // literal so its element is not left empty.
                        if (!hasContent && lineType != __x_____________xxxxxxx_.HR)
                        {
                            stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("", "~Ø\u001D®Ç©ì«ÂðOµ#"));
                        }
                        stringBuilder.Append(_xxxxx_x__x__xx__x__xx__(":\"", "") + tagName + _xxxxx_x__x__xx__x__xx__("K", "j¡¾ªlB") + str2);
                        stringBuilder.Append(_x__xxx__x__x__xx_x_x__x);
                    }
                    // Updated only on lines that reach the end of the loop body; skipped, custom
                    // and table lines do not update it.
                    previousLineType = lineType;
                }
                // Closes the Code block when the range ends inside a run of Code lines, because no
                // following line is left to trigger the type change.
                if (previousLineType == __x_____________xxxxxxx_.Code)
                {
                    stringBuilder.Append(_xxxxx_x__x__xx__x__xx__("", ""));
                }
                // Reports through the logging call with the number 3075 and the marker object's
                // text when a marker was supplied but none of its positions was reached.
                if (_xx_xx__x__x__x_xx_ != null && !markerWritten)
                {
                    _x___x__xxxx_x_xx_x_x__.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_xxxxx_x__x__xx__x__xx__("=ãàüòú\u0085ØÜ\u009A®½»¦¨\u0090Ë\u0091\u008Cs{`d=", "") + $"{_xx_xx__x__x__x_xx_}"), 3075);
                }
                // The chain is ordered: the first Replace turns _xx_xx_x_xxxx_______xx_x into
                // __xxxx_x_x_xx_x_____xx, and the third turns every __xxxx_x_x_xx_x_____xx,
                // including those just produced, into __xx_x_x___x___xxx___x__. The last two
                // resolve the placeholders inserted near the top of the loop.
                if (!__x_x_xxxxx_x_x__xxxx_xx)
                {
                    return stringBuilder.ToString().Replace(_xx_xx_x_xxxx_______xx_x, __xxxx_x_x_xx_x_____xx).Replace(__x_x___xxxxxxxx__xxxxxx, _x_xx__xx_xxx_xx____xxxx)
                        .Replace(__xxxx_x_x_xx_x_____xx, __xx_x_x___x___xxx___x__)
                        .Replace(_x_xxxxx_xxx__x_x_x____x, _xxxxx_x__x__xx__x__xx__("P\u0011\u0008®¶", ""))
                        .Replace(_____x_xx_xx___xx_xxx_xx, _xxxxx_x__x__xx__x__xx__("\u00A0ÐÚÐÖ\u009F¥¡µ¨\u0091ÔÒ\u0083\u009Fd/*'\rZ@VP{", ""));
                }
                return stringBuilder.ToString();
            }
        }
    }
}
