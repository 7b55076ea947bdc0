/*
 * Renders lines firstLine through lastLine as an HTML string, grouping consecutive lines of the
 * same block type under one block wrapper and giving each line its own element whose identifier
 * ends in the line number. For each line it gets a block type, an alignment and a set of spans. It
 * then walks every column, writing selection markers, span open and close text, and the line's
 * characters. Verbatim runs found by a scan are written unencoded, and every other character is
 * HTML-encoded. If a selection is passed but none of its positions fell inside the rendered range,
 * a report is raised before returning.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;
using System.Web;
using SkiaSharp;
using WelreLio._x__xx_________xxx___x_._x_x_____xxxxx_x__xx_x_x;

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx
{
    public partial class _xx__xxxxxx___x_x_x_xxx
    {
        public string _xx_xxxx___xx___xx_x__x(int firstLine, int lastLine, __x_x_xxxx___x_xx____xxx selection, int? markerIndex = null)
        {
            var selectionMarked = false;
            // The disposable is created with null and this, and it stays alive for the whole
            // build; it is disposed when the method returns.
            using (new _xx_x_x______xxx_xx_xxxx(null, this))
            {
                var html = new StringBuilder();

                html.Append(__xx_x__xx___xxx__xx_x("", "{{Gþ\tÁ\u0088"));

                var previousBlockType = _x_xxxxx__x_x__x_xx_x__x.Unknown;
                // The range is inclusive; if firstLine is greater than lastLine, only the leading
                // and trailing text is written.
                for (int line = firstLine; line <= lastLine; line++)
                {
                    var text = ____x_xx_x____xxx__xxxx_(line);
                    text = ___xxx_xxxx_x__xxxx(text);
                    // A line whose transformed text is null gets only a placeholder element with
                    // the same identifier pattern. previousBlockType is left unchanged, so the
                    // surrounding block is not split by it.
                    if (text == null)
                    {
                        html.Append(__xx_x__xx___xxx__xx_x("°àêÀÆ\u008FÕÑ¥¸¡äÂ", "¬E\u009Düo®Ë;") + __x______x__xx___xxxx_xx + __xx_x__xx___xxx__xx_x("z\u007F\u000F\tIY", "¶&N-") + ______x_____xx_x__xxx___ + _xx__x_xx_xxx____x_x___ + line + __xx_x__xx___xxx__xx_x("", "n3\u0081\u008F`O\n\u001B×®ÆÖ"));
                        continue;
                    }

                    var isCode = ____x_xxxxxxx___x____x__(line);
                    int startIndex = 0;
                    var alignment = _x__x__xxxxxx_x__xxxx___.Unknown;
                    int depth = 0;
                    int number = 0;
                    // For code lines the parser is skipped, so alignment stays Unknown and
                    // startIndex and number stay 0.
                    var blockType = isCode ? _x_xxxxx__x_x__x_xx_x__x.Code :
                        _xxxxx_x___xx___xx_____x.__x_x__x_xxx_x_x_____xxx(text,
                            _____xx____x______x__x_x(line), out alignment, out startIndex,
                            out depth, out number, _xxx_xxx_x_x_x_xxxx__xxx);

                    // Spans are computed with the block type before the Table override below, so a
                    // table line's spans come from its parsed type.
                    var spans = _xxxxx_x___xx___xx_____x._xx____x_x____xxxxxx_xx(text,
                        blockType, startIndex, number,
                        ___xxxxxx_x_____x_____xx, true, true, -1);

                    if (_____xx____x______x__x_x(line))
                    {
                        blockType = _x_xxxxx__x_x__x_xx_x__x.Table;
                    }
                    
                    // A wrapper is emitted only when the type changes. For line types Code, Code,
                    // Table, wrappers are written at the first and third lines only, and the third
                    // also gets the closing text for the previous block.
                    if (previousBlockType != blockType)
                    {

                        if (previousBlockType != _x_xxxxx__x_x__x_xx_x__x.Unknown)
                        {
                            html.Append(__xx_x__xx___xxx__xx_x("jr\0\u0002\u0004G", "Þ\u0006úv³\u0099Å>V]^\u008CcW\u0013÷L"));
                        }

                        string cssClass = null;
                        if (blockType == _x_xxxxx__x_x__x_xx_x__x.Code ||
                            blockType == _x_xxxxx__x_x__x_xx_x__x.Table)
                        {
                            cssClass = __xx_x__xx___xxx__xx_x("#ya}sJN\\^!\"mu8\u0004\0\0\u001F£", "÷ \u0081i-½");
                        }

                        string blockAttribute = null;
                        // This range test depends on the enum's declared order: every member from
                        // the first bound to the second, inclusive, gets an attribute. Other
                        // types, except Table, leave it null, which concatenates as empty text.
                        if (blockType >= _x_xxxxx__x_x__x_xx_x__x.__xxx__x_x__x___x__x_x__x_ &&
                            blockType <= _x_xxxxx__x_x__x_xx_x__x.____x_xx__x_____x_x_x__ ||
                            blockType == _x_xxxxx__x_x__x_xx_x__x.Table)
                        {
                            blockAttribute = __xx_x__xx___xxx__xx_x("", "") + blockType;
                        }

                        html.Append(__xx_x__xx___xxx__xx_x("¨ÿËß", "ÞZE\u0016\rG7<%f") + cssClass + __xx_x__xx___xxx__xx_x("\u008D××£º£êü", "@¶\u00851º\u000EV") + blockAttribute + __xx_x__xx___xxx__xx_x("BY", ""));
                    }

                    string alignStyle = null;
                    // Only Center and Right set a style. Left, Default and Unknown leave
                    // alignStyle null, so nothing is added to the element.
                    switch (alignment)
                    {
                        case _x__x__xxxxxx_x__xxxx___.Left:
                            break;
                        case _x__x__xxxxxx_x__xxxx___.Center:
                            alignStyle = Global.__x_xx__x___x_x__x_x__(new byte[] { 66, 89 });
                            break;
                        case _x__x__xxxxxx_x__xxxx___.Right:
                            alignStyle = __xx_x__xx___xxx__xx_x("", "");
                            break;
                        case _x__x__xxxxxx_x__xxxx___.Default:
                            break;
                    }

                    html.Append(__xx_x__xx___xxx__xx_x("\u0011D\u001B!%1$-XN", "wHýo\u0003ôª") + __x______x__xx___xxxx_xx + __xx_x__xx___xxx__xx_x(")2pD\u001A\u000C", "2åùøJ9U^ôM]") + ______x_____xx_x__xxx___ + _xx__x_xx_xxx____x_x___ + line + __xx_x__xx___xxx__xx_x("i", "¼\u00ADe{ñ\u001C") + alignStyle + __xx_x__xx___xxx__xx_x("\u0093", ""));

                    // Keyed by run start index. Dictionary.Add throws if the scan reports the same
                    // index twice.
                    var runLengths = new Dictionary<int, int>();
                    ___x__xx_x_x____xxx_xx.___xx_x_x_x__xx____xx_x_(text,
                        new TargetCharacterTypeFound((index, length) =>
                        {
                            runLengths.Add(index, length);
                        }
                    ));

                    // The loop runs to text.Length inclusive, so markers and spans positioned just
                    // past the last character are still written. Characters are appended only
                    // while column is less than text.Length.
                    for (int column = 0; column <= text.Length; column++)
                    {
                        if (selection != null)
                        {
                            // The start position is always checked. The second position is checked
                            // only when the selection's flag is set, so both markers can land in
                            // one line.
                            if (selection._x__xxxx__xxx_xx____x_.__xx__xxx___x__x_x_____ == line &&
                                selection._x__xxxx__xxx_xx____x_._xx___x__x___x__x_x_____ == column)
                            {
                                html.Append(____x_____x_x__x___x__(markerIndex));
                                selectionMarked = true;
                            }
                            if (selection._xxx_x_x__xxxxx___xx__)
                            {
                                if (selection.__x_______x__xxxx__xx_x_.__xx__xxx___x__x_x_____ == line &&
                                    selection.__x_______x__xxxx__xx_x_._xx___x__x___x__x_x_____ == column)
                                {
                                    html.Append(__xxxx__x_____xxx_x_x___(markerIndex));
                                    selectionMarked = true;
                                }
                            }
                        }
                        var opening = __xxx_x___x__xxx___xxxx(spans, column, false);
                        // Opening spans are written in ascending sort order and closing spans in
                        // the reverse order, which closes nested spans in the opposite order to
                        // how they were opened.
                        Array.Sort(opening);

                        foreach (_x_xxxx_x___xxxx__xx__x_ span in opening)
                        {
                            html.Append(__xx_xxx__x____x_xxx____(span));
                        }

                        var closing = __xxx_x___x__xxx___xxxx(spans, column, true);
                        Array.Sort(closing);
                        Array.Reverse(closing);

                        foreach (_x_xxxx_x___xxxx__xx__x_ span in closing)
                        {
                            html.Append(__xx_xxx__x____x_xxx____(span));
                        }

                        if (column < text.Length)
                        {
                            if (runLengths.ContainsKey(column))
                            {
                                int runLength = runLengths[column];
                                string run = text.Substring(column, runLength);
                                // The run is appended without encoding, and column skips to its
                                // last character so the loop increment lands just after it. For a
                                // run at 3 of length 4, characters 3 to 6 are written, column
                                // becomes 6 and the next pass is 7. Spans or markers at 4 to 6 are
                                // not visited.
                                column += (runLength - 1);
                                html.Append(run);
                            }
                            else
                            {
                                char ch = text[column];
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

                    // Extra text is written only for an empty line, after its markers and spans.
                    if (text.Length == 0)
                    {
                        html.Append(__xx_x__xx___xxx__xx_x("\t^1eo", "Í\u009AØó¬Ïà3º\u0088W"));
                    }
                    html.Append(__xx_x__xx___xxx__xx_x("\u0011\u001BK|", "\"Ë[ãóoÎt½\u001FÓ\u009A"));
                    previousBlockType = blockType;
                }
                // The last open block is closed only if some line set a block type. If every line
                // returned null text, nothing is written here.
                if (previousBlockType != _x_xxxxx__x_x__x_xx_x__x.Unknown)
                {
                    html.Append(__xx_x__xx___xxx__xx_x("fN\u000C\u0006\0C", "ºÉÀ\u0015ÛO/~ÊÐh¶\u00ADé"));
                }

                html.Append(__xx_x__xx___xxx__xx_x("E¯ãçã¢", "ÎK<#\u0008"));
                // selectionMarked is set only when a marker position matched a rendered line and
                // column, so a selection outside the range triggers this report with the
                // selection's string and 2686.
                if (selection != null && !selectionMarked)
                {
                    _xxx____xxx__xx_xx_xx_x.__xxx__xxxxxxx_x___x____(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__xx_x__xx___xxx__xx_x("\u0084¨¹»»\u0081Ì\u0087\u0095\"fecnPX\u0013Y4:<9/D", "") + selection), 2686);
                }
                return html.ToString();
            }
        }
    }
}
