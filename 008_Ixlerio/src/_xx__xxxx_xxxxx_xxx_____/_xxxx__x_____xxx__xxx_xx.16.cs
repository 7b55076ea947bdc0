/*
 * Wraps one row's text into display lines, and helps repaint backgrounds for the rows in view. The
 * wrapping method works out the row's line kind, style, indents and scale, and asks the markdown
 * parser for break positions. It then lays the text out segment by segment against the available
 * width. A segment that does not fit is split, ends the line, or makes the method step back to an
 * earlier break on the same line. Every segment links to the one before it, across lines, which
 * lets a final backward walk give unstyled segments a highlight color. Separately, the background
 * pass turns the visible area into a row range and runs each visible line's background step.
 */
using Ixlerio.__xx___x_x_xx__xxx_____.___xxx_x_x____x_x_x_____;
using Ixlerio.__xxx_x_x_xx__xx____xx___;
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using SkiaSharp;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xx_x__x__x_x__x_x_xx.__xx_x_x_xxx______;
using WelreLio._xxxx_x_x_x_xx_____x.__x_x___x___x_x__x_;
using WelreLio._xxxxxx_xx_xxxxxx.__x_xxxx_x_x_xx_____x_;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____;

public partial class _xxxx__x_____xxx__xxx_xx : IIxlerioSheet, System.IDisposable
{
    /// <summary>
    /// Parses the equation
    /// </summary>
    /// <param name="__xx_xx_xx_xxxx_x_xx_x_">The main text to parse</param>
    /// <param name="_x__xxxxxxx_x_xxxx_xxx__">The prefix to use before the text</param>
    /// <param name="_xx__x_x_x_x__x__x___x">The prefix to show on subsequent, wrapped lines</param>
    /// <param name="_xx_xxx_x____x_xxxx__xx_">The available width</param>
    /// <param name="__xxx__xx____x_x__x_x_">The row index</param>
    /// <param name="__xxx_xx_x_x___xxxxxx_x_">The character index into the original string</param>
    /// <param name="__xxx___x_____x_x_x_xxx_">The inner line indentation</param>
    /// <param name="_x_xxxx____x_xx__x___xx_">The default text style</param>
    /// <param name="_____x_xx_xxx_xxx___x">Whether to keep the text on one line</param>
    /// <param name="_xx___x__xx_xx_x___x___">The max width</param>
    /// <returns>The lines</returns>
    public __xxxxxx_x________xx_x_<____x_x_xxx__xx_xxxx_x_> _x_xx_xx___x_xxxxx_(string __xx_xx_xx_xxxx_x_xx_x_, string _x__xxxxxxx_x_xxxx_xxx__, string _xx__x_x_x_x__x__x___x, int _xx_xxx_x____x_xxxx__xx_, int __xxx__xx____x_x__x_x_, int __xxx_xx_x_x___xxxxxx_x_, int __xxx___x_____x_x_x_xxx_, _xx_xxxx__x___x_xx_x_x_x _x_xxxx____x_xx__x___xx_, bool _____x_xx_xxx_xxx___x, int _xx___x__xx_xx_x___x___)
    {
        // Passed by ref to the break search on backtracked segments and read back to learn whether
        // that search found a break point; it is not reset between searches.
        var noBreakPoint = false;
        // When this is false the row is laid out as plain text: kind Normal, no indents and no
        // leading-prefix handling.
        var hasFormatting = ___x_xxx___xxx_x_x___x__.__x_____xxxxxxx__x__x__;
        var isCode = ___x_xxx___xxx_x_x___x__.IsCodeLine(__xxx__xx____x_x__x_x_);
        // Table rows skip the heading-prefix length below and change how the parser types the line
        // and computes indents.
        var isContinued = ___x_xxx___xxx_x_x___x__.IsTableLine(__xxx__xx____x_x__x_x_);
        var markupStart = 0;
        var contentStart = 0;
        var style = _xx_xxxx__x___x_xx_x_x_x.Default;
        LineType kind;
        if (hasFormatting)
        {
            // Code rows are not parsed as markdown. Other rows get their kind, style, markup start
            // and content start from the parser, which maps a line type to a style through the
            // supplied delegate.
            kind = isCode ? LineType.Code : MarkdownLineParser.ParseLineType(__xx_xx_xx_xxxx_x_xx_x_, isContinued, out style, out markupStart, out contentStart, out _, new System.Func<LineType, _xx_xxxx__x___x_xx_x_x_x>(__xx_xx___xx_x__xx__x_x_.__x_x__x_x__x___x_x_xx));
        }
        else
        {
            kind = LineType.Normal;
        }
        // A style left at Default, either by the parser or because formatting is off, falls back
        // to the caller's default style.
        if (style == _xx_xxxx__x___x_xx_x_x_x.Default)
        {
            style = _x_xxxx____x_xx__x___xx_;
        }
        var width = _x_xxxxx___x_x__x_xxx;
        var scale = 1f;
        __xxx___xxx_xx______x rowInfo = __xx__x_xxxxx__x__xx__?.__x_xxx_x_x____xx_____x(__xxx__xx____x_x__x_x_);
        if (rowInfo != null) scale = rowInfo.__xx__x_xx_xxxxx_x__xx_;
        // The base width is scaled by the row's scale factor (1 when there is no row info) and
        // rounded half-up by adding 0.5 before truncating. For example, 101 × 1.5 = 151.5, and
        // 151.5 + 0.5 = 152.
        width = (int)(_x_xxxxx___x_x__x_xxx * scale + .5f);
        // The max width enables the limit only when it is not -1, and it is passed on only when
        // the flag on the second object is set; otherwise -1 goes in its place.
        var breaks = MarkdownLineParser.____________xxxx___xx___(__xx_xx_xx_xxxx_x_xx_x_, _x__xxxxxxx_x_xxxx_xxx__, _xx__x_x_x_x__x__x___x, kind, markupStart, contentStart, ___x_xxx___xxx_x_x___x__.ActiveMarkups, ___x_xxx___xxx_x_x___x__.Mode != TextEditingMode.__xx_xxxxx_x_xxx___xxxx, _xx___x__xx_xx_x___x___ != -1, __xx_xx___xx_x__xx__x_x_._xxxxxx__x_xxx____x_xx_ ? _xx___x__xx_xx_x___x___ : -1);
        var tracker = new ______x_x__x_x_xx_x_xx__(breaks, _x__xxxxxxx_x_xxxx_xxx__.Length + 1, __xx_xx_xx_xxxx_x_xx_x_.Length);
        // Break positions are offset from text indexes by the prefix length plus one. With a
        // 2-character prefix the offset is 3, so a break at 10 falls at text index 7.
        var breakOffset = _x__xxxxxxx_x_xxxx_xxx__.Length + 1;
        // Sets the break state, current break and next break index for the first character of the
        // text. The same call re-syncs them after every rewind further down.
        _x__x_x__xx__xx_xx___xx(breaks, breakOffset, out _x_x______x_x________xxx breakState, out MarkupTag currentBreak, out int breakIndex);
        // Counts how many leading characters, the content start plus any heading prefix, are moved
        // into the left margin. The count is zero for code rows, unformatted rows and table rows.
        var leadingLength = isCode || !hasFormatting || isContinued ? 0 : MarkdownLineParser.GetHeadingPrefixLength(__xx_xx_xx_xxxx_x_xx_x_.Substring(contentStart)) + contentStart;
        float firstIndent = 0, wrapIndent = 0, rightIndent = 0;
        if (hasFormatting)
        {
            // Indents come from the line kind, the count of leading tabs, the markup start and the
            // table flag. They are scaled by the row scale, like the width.
            MarkdownLineParser.GetIndents(kind, MarkdownLineParser.CountLeadingTabs(__xx_xx_xx_xxxx_x_xx_x_), markupStart, isContinued, out firstIndent, out wrapIndent, out rightIndent);
            firstIndent *= scale;
            wrapIndent *= scale;
            rightIndent *= scale;
        }
        var lines = new __xxxxxx_x________xx_x_<____x_x_xxx__xx_xxxx_x_>();
        // position is the text index of the first character not yet placed on a line; every rewind
        // moves it back by the length of each removed segment.
        var position = 0;
        // These three hold the state from the previous outer pass, so the loop can tell when a
        // pass made no progress.
        var lastPosition = -1;
        var lastBreakIndex = -1;
        var stuckCount = 0;
        var lineNumber = 0;
        // previous chains each new segment to the one before it, even across lines. lastSegment is
        // the last segment kept, and the highlight walk at the end starts from it.
        _x__x_x_____xxxx_xx_x_x_ previous = null, lastSegment = null;
        // loop over word breaks to figure out what text we display on each line
        while (true)
        {
            // Each line is linked to the line before it; the first line gets null.
            var line = new ____x_x_xxx__xx_xxxx_x_(kind, markupStart, style, _xx_xxx_x____x_xxxx__xx_, __xxx___x_____x_x_x_xxx_, lines.___xx_xxx_x_xx__xxxxxx_x == 0 ? null : lines[lines.___xx_xxx_x_xx__xxxxxx_x - 1]);
            var indented = false;
            float remaining = _xx_xxx_x____x_xxxx__xx_;
            _x__x_x_____xxxx_xx_x_x_ segment = null;
            int end;
            // fill the current line segment by segment
            while (true)
            {
                // The segment runs to the next break, converted to a text index, or to the end of
                // the text when no break remains or the break lies beyond it.
                end = __xx_xx_xx_xxxx_x_xx_x_.Length;
                if (breakIndex < breaks.Count)
                {
                    var nextBreak = breaks[breakIndex].Position - breakOffset;
                    if (nextBreak < __xx_xx_xx_xxxx_x_xx_x_.Length) end = nextBreak;
                }
                // A segment is made whenever there is new text, and also on the first pass when
                // segment is still null, so even empty text yields one segment.
                if (end != position || segment == null)
                {
                    var segmentText = __xx_xx_xx_xxxx_x_xx_x_.Substring(position, end - position);
                    segment = CreateSegment(segmentText, currentBreak.Link, currentBreak.Value, previous, lineNumber);
                    tracker.___xxxx__x__x_x___xx_xxx(segment, __xxx_xx_x_x___xxxxxx_x_);
                    // only apply indentation on the first segment of the line
                    if (!indented)
                    {
                        indented = true;
                        // Only the first line of the row, the one at position 0, gets the
                        // first-line indent; wrapped lines get the wrap indent.
                        if (position == 0) line._x__xxxx_x________xx_x__ += firstIndent * __xx_x__x_xx__x__xx_xx__;
                        else line._x__xxxx_x________xx_x__ += wrapIndent * __xx_x__x_xx__x__xx_xx__;
                        line._xxx__xx_x_xx__xx_xxxx_ = rightIndent * __xx_x__x_xx__x__xx_xx__;
                        // The usable width shrinks by both indents but never below the layout
                        // minimum. For example, 300 minus a left indent of 40 and a right indent
                        // of 20 leaves 240.
                        remaining -= line._x__xxxx_x________xx_x__ + line._xxx__xx_x_xx__xx_xxxx_;
                        if (remaining < MarkdownLayoutMetrics._xx_____x__xxxx___x_x) remaining = MarkdownLayoutMetrics._xx_____x__xxxx___x_x;
                    }
                    // The measured width of the leading characters is taken off the left offset,
                    // moved to the other field and given back to the remaining width, so these
                    // characters sit in the margin instead of using line space. The count carries
                    // over into later segments until it is used up.
                    if (leadingLength > 0)
                    {
                        var count = System.Math.Min(segment._xxx_xx_xxxx_x__x_x_xx.Length, leadingLength);
                        var leadingWidth = __________x__xx_x__x_xx_(segment, line, count);
                        remaining += leadingWidth;
                        line._x__xxxx_x________xx_x__ -= leadingWidth;
                        line.______x_xxxxx_xx__xxx__x += leadingWidth;
                        leadingLength -= count;
                    }
                    var segmentWidth = __________x__xx_x__x_xx_(segment, line, -1);
                    // In single-line mode every segment is appended whatever its width.
                    if (segmentWidth <= remaining || _____x_xx_xxx_xxx___x)
                    {
                        line._xx__xx___xxxxx_xxxxxx_x(segment);
                        previous = lastSegment = segment;
                        remaining -= segmentWidth;
                    }
                    else
                    {
                        // Splits the overflowing segment into pieces so that the first piece fits
                        // in the remaining width; cannotSplit reports when no split is possible.
                        var pieces = ____xx__xx_x_xx_xx__x_xx(segment, remaining, true, out var cannotSplit);
                        var segmentFlag = segment._x_x_x__x_x___xxx_xx__x;
                        // Backtracking is tried when there is no usable first piece, or when the
                        // segment is a single character that came back unsplit. Because && binds
                        // tighter than ||, the length test applies only to that last case.
                        var tryBacktrack = cannotSplit || pieces.Count == 0 || pieces[0] == "" || pieces[0] == segment._xxx_xx_xxxx_x__x_x_xx && segment._xxx_xx_xxxx_x__x_x_xx.Length == 1;
                        // The overflowing segment is dropped here; any text that is kept is
                        // re-created from the pieces or from segmentText.
                        segment.Dispose();
                        // Backtracking is tried only when the line already holds segments and its
                        // last-segment flag is not set.
                        if (line._____x____x__xxxx_x__xxx != null && tryBacktrack && !line._____x____x__xxxx_x__xxx._x__xxxx__x__x__xxx_xx_ && line._xxx__x_xx_xx___x__xx > 0)
                        {
                            // Segment text starting with one particular prefix, ignoring case,
                            // ends the line with a marker segment and moves past a single
                            // character, not the whole segment.
                            if (segmentText.StartsWith(_________xx_x_x__x__x__x("®", "\u0093ø\u00A0as7\u0094»"), System.StringComparison.OrdinalIgnoreCase))
                            {
                                var continuationMarker = CreateSegment(_________xx_x_x__x__x__x("\u001B", "t¸Ô9äû°ññÛÂ\u000EPb"), null, null, line._____x____x__xxxx_x__xxx, lineNumber);
                                tracker.___xxxx__x__x_x___xx_xxx(continuationMarker, __xxx_xx_x_x___xxxxxx_x_);
                                line._xx__xx___xxxxx_xxxxxx_x(continuationMarker);
                                previous = continuationMarker;
                                position++;
                                break;
                            }
                            // A line break is allowed before this segment when either segment is
                            // flagged, there is no previous segment or it is empty, or the
                            // character classes of the previous segment's last character and this
                            // segment's first character allow it. The line then simply ends, and
                            // the same text is retried on the next line because position has not
                            // moved.
                            var atBreak = segmentFlag || previous == null || previous._xxx_xx_xxxx_x__x_x_xx.Length == 0 || previous._x_x_x__x_x___xxx_xx__x;
                            if (!atBreak)
                            {
                                var lastChar = previous._xxx_xx_xxxx_x__x_x_xx[previous._xxx_xx_xxxx_x__x_x_xx.Length - 1];
                                atBreak = WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.__xx___x_x_x_x____x_xxxx(lastChar, segmentText[0]);
                            }
                            if (atBreak) break;
                            // step back through the line until we find a place where it may be broken
                            var rewrapped = false;
                            // Segments are popped off the end of the line, newest first, and kept
                            // here so they can be put back if no break point is found.
                            var removed = new System.Collections.Generic.List<_x__x_x_____xxxx_xx_x_x_>();
                            while (true)
                            {
                                var candidate = line.___x_xx_xxx_xx_x___xxx_();
                                if (candidate == null) break;
                                removed.Add(candidate);
                                // Only flagged candidates, or those equal to one particular
                                // string, are searched for an internal break point; other
                                // candidates are just removed and the walk continues.
                                if (!candidate.__x____x___x_______x___ && candidate._xxx_xx_xxxx_x__x_x_xx != _________xx_x_x__x__x__x("K", "¾\u00A0:Ñh\"éÁy")) continue;
                                // Looks for the longest head of the candidate that ends at a break
                                // point, scanning from its last character.
                                var head = WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses._x_xxxxxxx_xxx_____x_x(candidate._xxx_xx_xxxx_x__x_x_xx, candidate._xxx_xx_xxxx_x__x_x_xx.Length - 1, true, ref noBreakPoint);
                                if (!noBreakPoint)
                                {
                                    previous = candidate.__xxxxxxxxx__xxxx_x__x_x;
                                    // Rewinding disposes of every removed segment and moves
                                    // position back to the candidate's start. The head is then
                                    // re-created there and the break state re-synced just past it,
                                    // so the rest of the candidate moves to the next line.
                                    Rewind(removed);
                                    _x__x_x__xx__xx_xx___xx(breaks, breakOffset + position + head.Length, out breakState, out currentBreak, out breakIndex);
                                    segment = CreateSegment(head, currentBreak.Link, currentBreak.Value, previous, lineNumber);
                                    tracker.___xxxx__x__x_x___xx_xxx(segment, __xxx_xx_x_x___xxxxxx_x_);
                                    line._xx__xx___xxxxx_xxxxxx_x(segment);
                                    previous = lastSegment = segment;
                                    position += head.Length;
                                    rewrapped = true;
                                    break;
                                }
                                // A candidate starting with one particular prefix, ignoring case,
                                // is replaced by a marker segment that stands for one character,
                                // and the breaks are re-synced one character past the candidate's
                                // start.
                                if (candidate._xxx_xx_xxxx_x__x_x_xx.StartsWith(_________xx_x_x__x__x__x("\u0012", "Ï\u0008\nP½¾VÊÛ!LäÚ("), System.StringComparison.OrdinalIgnoreCase))
                                {
                                    Rewind(removed);
                                    _x__x_x__xx__xx_xx___xx(breaks, breakOffset + position + 1, out breakState, out currentBreak, out breakIndex);
                                    var joinMarker = CreateSegment(_________xx_x_x__x__x__x("W", "\u0007W!÷"), null, null, line._____x____x__xxxx_x__xxx, lineNumber);
                                    tracker.___xxxx__x__x_x___xx_xxx(joinMarker, __xxx_xx_x_x___xxxxxx_x_);
                                    line._xx__xx___xxxxx_xxxxxx_x(joinMarker);
                                    previous = joinMarker;
                                    position++;
                                    rewrapped = true;
                                    break;
                                }
                                // The search stops once the line's condition for backtracking no
                                // longer holds.
                                if (line._____x____x__xxxx_x__xxx == null || line._____x____x__xxxx_x__xxx._x__xxxx__x__x__xxx_xx_ || line._xxx__x_xx_xx___x__xx <= 0) break;
                                var candidatePrevious = candidate.__xxxxxxxxx__xxxx_x__x_x;
                                // Applies the same break test as for the overflowing segment, but
                                // between the candidate and the segment before it. When a break is
                                // allowed, the line ends just before the candidate and all removed
                                // text moves to the next line.
                                var canBreak = candidate._x_x_x__x_x___xxx_xx__x || candidatePrevious == null || candidatePrevious._xxx_xx_xxxx_x__x_x_xx.Length == 0 || candidatePrevious._x_x_x__x_x___xxx_xx__x;
                                if (!canBreak)
                                {
                                    var lastChar = candidatePrevious._xxx_xx_xxxx_x__x_x_xx[candidatePrevious._xxx_xx_xxxx_x__x_x_xx.Length - 1];
                                    canBreak = WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.__xx___x_x_x_x____x_xxxx(lastChar, candidate._xxx_xx_xxxx_x__x_x_xx[0]);
                                }
                                if (canBreak)
                                {
                                    previous = candidatePrevious;
                                    Rewind(removed);
                                    _x__x_x__xx__xx_xx___xx(breaks, breakOffset + position, out breakState, out currentBreak, out breakIndex);
                                    lastSegment = previous;
                                    rewrapped = true;
                                    break;
                                }
                            }
                            // Any rewrap ends the current line.
                            if (rewrapped) break;
                            // no usable break point, so put the segments back
                            removed.Reverse();
                            foreach (var item in removed)
                            {
                                line._xx__xx___xxxxx_xxxxxx_x(item);
                            }
                        }
                        // Without a usable backtrack, the fitting first piece ends the line; the
                        // rest of the segment is laid out on the next line.
                        if (pieces.Count > 0 && pieces[0].Length > 0)
                        {
                            segment = CreateSegment(pieces[0], currentBreak.Link, currentBreak.Value, previous, lineNumber);
                            tracker.___xxxx__x__x_x___xx_xxx(segment, __xxx_xx_x_x___xxxxxx_x_);
                            line._xx__xx___xxxxx_xxxxxx_x(segment);
                            previous = lastSegment = segment;
                            position += pieces[0].Length;
                            break;
                        }
                        // A line that already holds segments ends here, and the whole overflowing
                        // segment is retried on the next line.
                        if (line._xxx__x_xx_xx___x__xx != 0) break;
                        // The line is empty and nothing fits. After this call, the whole segment
                        // is placed anyway so that position always moves forward.
                        __x_x______x_xx_x_xxxx__.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_________xx_x_x__x__x__x("a\\BE[+8s6\u0008\u0006\nV\u0014÷«÷ôÐÓ×\u0095Ý\u00AD®ñ¶°\u0092\u0085\u009D\u0095d*xk?DH]U%i13:\0\u0008]ZÀìëÿóÃ\u008BÆÑ¥ç¨\u00A0°\u008FÊ\u0082\u009Dqrk{\u007FF\nEW\u001F';;2\u0006I\u0016\u0016\u0017éùáÿ\u0081ÜÀ\u0096Ü\u00A0½³·\u0083\u0082À", "")), 7725);
                        segment = CreateSegment(segmentText, currentBreak.Link, currentBreak.Value, previous, lineNumber);
                        tracker.___xxxx__x__x_x___xx_xxx(segment, __xxx_xx_x_x___xxxxxx_x_);
                        line._xx__xx___xxxxx_xxxxxx_x(segment);
                        previous = lastSegment = segment;
                        position += segmentText.Length;
                        break;
                    }
                    // The full segment was placed, so the next segment starts at its break.
                    position = end;
                }
                if (position >= __xx_xx_xx_xxxx_x_xx_x_.Length) break;
                if (breakIndex < breaks.Count)
                {
                    // Moving past a break applies it to the running break state. breakIndex still
                    // advances beyond the last break, which makes the end default to the text
                    // length.
                    breakState._x__x_x_xx_x__xxxx__x_x_(breaks[breakIndex]);
                    currentBreak = breaks[breakIndex];
                }
                breakIndex++;
                // Only segments carrying either of two flags can end the line here; they do so
                // unless they are empty or carry a third flag.
                if (!segment._x__x__xxxx___x_x_x___xx && !segment.___xx__x_xxx_xxxxx_xx___) continue;
                if (!segment._xxxx__x_x__x_xxx_x_xxx && segment._xxx_xx_xxxx_x__x_x_xx.Length > 0) break;
            }
            lines._x_xx_x_x__x_xxx__x__x_(line);
            if (position >= __xx_xx_xx_xxxx_x_xx_x_.Length)
            {
                // If the final segment carries this flag, one more line is added with the wrap
                // indents and an empty segment marked with the end flag; otherwise the final
                // segment itself is marked.
                if (segment._x__x__xxxx___x_x_x___xx)
                {
                    line = new ____x_x_xxx__xx_xxxx_x_(kind, markupStart, style, _xx_xxx_x____x_xxxx__xx_, __xxx___x_____x_x_x_xxx_, line);
                    line._x__xxxx_x________xx_x__ += wrapIndent * __xx_x__x_xx__x__xx_xx__;
                    line._xxx__xx_x_xx__xx_xxxx_ = rightIndent * __xx_x__x_xx__x__xx_xx__;
                    var trailing = CreateSegment("", "", "", segment, lineNumber + 1);
                    trailing.__x__x__x_xx_xx_x__x_x_x = true;
                    line._xx__xx___xxxxx_xxxxxx_x(trailing);
                    lines._x_xx_x_x__x_xxx__x__x_(line);
                    break;
                }
                segment.__x__x__x_xx_xx_x__x_x_x = true;
                break;
            }
            lineNumber++;
            // A pass counts as stuck when it ends with the same position and break index as the
            // one before and its line is empty. More than 10 stuck passes in a row, so the 11th,
            // throw an exception built from the inputs, position, end, line number and the row's
            // text; any progress resets the count.
            if (lastPosition == position && line._xxx__x_xx_xx___x__xx == 0 && lastBreakIndex == breakIndex)
            {
                // we should never predict a next break without shrinking the remaining string
                if (++stuckCount > 10)
                {
                    throw new System.Exception(_________xx_x_x__x__x__x("IwtHNV\u00194(n48\u0015\u000B\u001F\u001B\u001A¦ýûèËÝÙØÐå»»¿\u008FÈ\u008D\u0084\u0098dgztF\u0008C_S!er\r\u0005\u001F\u001AOv", "\u0081ÝÉåëy\\ ") + __xx_xx_xx_xxxx_x_xx_x_ +
                        _________xx_x_x__x__x__x("Ý", "ìPNLM¿") +
                        _________xx_x_x__x__x__x("", "¼\u000FÕ¯3'\u0082r\"ß,~®") + _xx_xxx_x____x_xxxx__xx_ +
                        _________xx_x_x__x__x__x("", "9ßü\r\u00119\"") + __xxx__xx____x_x__x_x_ +
                        _________xx_x_x__x__x__x("°äêÄÞÇõ§®¼³©ÞË", "") + __xxx_xx_x_x___xxxxxx_x_ +
                        _________xx_x_x__x__x__x("", "Ì\u000B\u001Fj*]m\u000EiÞ") + __xxx___x_____x_x_x_xxx_ +
                        _________xx_x_x__x__x__x("P", "Z±«¸@£5Två\u0014Ð\u0097") +
                        _________xx_x_x__x__x__x("", "B\u0017Ød¾v¢dë") + _x_xxxx____x_xx__x___xx_ +
                        _________xx_x_x__x__x__x("Ò\u009Dh{ntqA|]K$\u0010<4,YJ", "¢Ì0SÂåâ®") + _____x_xx_xxx_xxx___x +
                        _________xx_x_x__x__x__x("ù\u0083\u0092\u009C²\u008Ek~bUIIKeS0pq", "\u0084\u008C[m9N") + position +
                        _________xx_x_x__x__x__x("", "") + end +
                        _________xx_x_x__x__x__x("", "'&\u009B\u0002ºÒó\u0084áXc®B}@") + lineNumber +
                        _________xx_x_x__x__x__x("6", "jÌG\u0097çìj") +
                        _________xx_x_x__x__x__x("åÿýô¿ÊÄÚÞâ½µ¯ªßæ", "\u0019!=\u000C¬wË¼") + ___x_xxx___xxx_x_x___x__.GetLineText(__xxx__xx____x_x__x_x_) +
                        _________xx_x_x__x__x__x("G", ""));
                }
            }
            else
            {
                stuckCount = 0;
            }
            lastPosition = position;
            lastBreakIndex = breakIndex;
        }
        // Walks backward from the last kept segment through the previous links to color every
        // segment that has none of three flags and no explicit color.
        if (rowInfo != null)
        {
            var highlight = rowInfo._xxxx__xxxxxxxx_____xxx_();
            // On the row's start line, each such segment first gets the default color, then the
            // first highlight value. When that value is missing, it gets the second value if the
            // inner indentation is 1, or else the third.
            if (rowInfo.StartLine == __xxx__xx____x_x__x_x_)
            {
                for (var item = lastSegment; item != null; item = item.__xxxxxxxxx__xxxx_x__x_x)
                {
                    if (!item._x_x__x_xxxx_x___x__xx__ && !item._xxxx__x___x_x__xxxx_xxx && !item._x____x___x_xx__x__x_x__ && item._xxxxx_x_xx__xxx_x__x_xx == SKColor.Empty)
                    {
                        item.__x_______xxx____x__xx__ = ____x_x___x___xx__xxxx_x.___x___x___x___x______xx;
                        if (highlight != null)
                        {
                            if (highlight.__x_x_xxxx____xxxx__x.HasValue) item.__x_______xxx____x__xx__ = highlight.__x_x_xxxx____xxxx__x.Value;
                            else if (__xxx___x_____x_x_x_xxx_ == 1 && highlight.____x_x_x_x_xxxxxxx_xxx_.HasValue) item.__x_______xxx____x__xx__ = highlight.____x_x_x_x_xxxxxxx_xxx_.Value;
                            else if (highlight._____xx_xxx_x__xx___x_xx.HasValue) item.__x_______xxx____x__xx__ = highlight._____xx_xxx_x__xx___x_xx.Value;
                        }
                    }
                }
            }
            else if (highlight != null && highlight._____xx_xxx_x__xx___x_xx.HasValue)
            {
                // On other rows, segments are colored only when the highlight has its third value;
                // the second value is used instead when the inner indentation is 1 and that value
                // is present.
                for (var item = lastSegment; item != null; item = item.__xxxxxxxxx__xxxx_x__x_x)
                {
                    if (!item._x_x__x_xxxx_x___x__xx__ && !item._xxxx__x___x_x__xxxx_xxx && !item._x____x___x_xx__x__x_x__ && item._xxxxx_x_xx__xxx_x__x_xx == SKColor.Empty)
                    {
                        if (__xxx___x_____x_x_x_xxx_ == 1 && highlight.____x_x_x_x_xxxxxxx_xxx_.HasValue) item.__x_______xxx____x__xx__ = highlight.____x_x_x_x_xxxxxxx_xxx_.Value;
                        else item.__x_______xxx____x__xx__ = highlight._____xx_xxx_x__xx___x_xx.Value;
                    }
                }
            }
        }
        return lines;

        // Reads breakState, kind and position at the moment of the call, so every caller creates
        // the segment before moving position past its text.
        _x__x_x_____xxxx_xx_x_x_ CreateSegment(string segmentText, string before, string after, _x__x_x_____xxxx_xx_x_x_ previousSegment, int number) =>
            new _x__x_x_____xxxx_xx_x_x_(segmentText, breakState, kind, new ____xxx_xx__x_x__xxx____(__xxx__xx____x_x__x_x_, __xxx_xx_x_x___xxxxxx_x_ + position), before, after, width, previousSegment, number, ____x_x___x___xx__xxxx_x, _x____xx_xx__xx_____xxx_, ___x_xxx___xxx_x_x___x__, __xx_xx___xx_x__xx__x_x_._xxxx_x_xx__x____x____);

        // Moves position back by the length of each removed segment and disposes of it. The
        // segments are not put back on the line, so their text is laid out again from the new
        // position.
        void Rewind(System.Collections.Generic.List<_x__x_x_____xxxx_xx_x_x_> items)
        {
            foreach (var item in items)
            {
                position -= item._xxx_xx_xxxx_x__x_x_xx.Length;
                item.Dispose();
            }
        }
    }

    /// <summary>
    /// Gets the first and last rows inside the visible area
    /// </summary>
    private void _xx_xxx__x____xxxx_x(out int _xx_____xx___x_x_xxxxxx, out int _____xxxx_xx_x_x_x____)
    {
        // When the flag is off, both rows are 0. This makes the background pass return early, so
        // the pair is not used.
        if (!_xxx_____xxx_____x_xx__x)
        {
            _xx_____xx___x_x_xxxxxx = _____xxxx_xx_x_x_x____ = 0;
            return;
        }
        var _xxx_x_x__x_xx_x_x_ = __x_xxx_x_x____xx___x__._x__xx_xxxx___xx__x_xxxx();
        // The top and bottom of the visible rectangle are mapped to row indices.
        _xx_____xx___x_x_xxxxxx = __xx__x_xxxxx__x__xx__._xx__x___x_xxxxx_x_x__x_(_xxx_x_x__x_xx_x_x_.Top, out float _, false);
        _____xxxx_xx_x_x_x____ = __xx__x_xxxxx__x__xx__._xx__x___x_xxxxx_x_x__x_(_xxx_x_x__x_xx_x_x_.Bottom, out float _, false);
    }

    private void _____x_xx_x_x__xxxx_xxx_()
    {
        // no need to do anything if we aren't displaying backgrounds
        if (!_xxx_____xxx_____x_xx__x || _xx_____x_x______x_x_x == null || !__xxx___x_xx__x_x_x___x_) return;
        // get the range of lines we are rendering
        _xx_xxx__x____xxxx_x(out var _xx_____xx___x_x_xxxxxx, out var _____xxxx_xx_x_x_x____);
        // The range is inclusive, so the last visible row is processed too.
        for (var _x___xdx__x__x_xx_x_x_xxx = _xx_____xx___x_x_xxxxxx; _x___xdx__x__x_xx_x_x_xxx <= _____xxxx_xx_x_x_x____; _x___xdx__x__x_xx_x_x_xxx++)
        {
            // A null result means the row has no lines to process.
            var _xxxx_x___xx_x__x_x_____xx = __xx__x_xxxxx__x__xx__._x_xxx_xxx_xx_x_xxxxxxxx(_x___xdx__x__x_xx_x_x_xxx, true);
            if (_xxxx_x___xx_x__x_x_____xx != null)
            {
                foreach (var _x__x_x__xxx___xx_ in _xxxx_x___xx_x__x_x_____xx)
                {
                    var _xx_x__xx_xx_xx_xxxx_xx_ = false;
                    System.Diagnostics.Stopwatch _x__x_xxx_xxxx__xx____x = new();
                    // Lines whose flag is set are skipped.
                    foreach (____x_x_xxx__xx_xxxx_x_ _xxx__x_xxxx__x__x__x in _x__x_x__xxx___xx_)
                    {
                        if (!_xxx__x_xxxx__x__x__x._x___x__xx___xx_x_xx_x_x)
                        {
                            _x__x_xxx_xxxx__xx____x.Restart();
                            // The step's result is ORed into the flag, so a true result from any
                            // line of the group triggers the call after the loop.
                            __x_xxx_x_x____xx___x__.__xx_xx__xxx_xxxx_xx_x_x(() => _xx_x__xx_xx_xx_xxxx_xx_ |= _xxx__x_xxxx__x__x__x.__x_x_____x_xxx____xxxx(_xx_____x_x______x_x_x, ___xx_xxx_xx_x_xx_x_x__x));
                            // Sleeps for three times as long as the step took; a 5 ms step is
                            // followed by a 15 ms pause.
                            System.Threading.Thread.Sleep((int)_x__x_xxx_xxxx__xx____x.ElapsedMilliseconds * 3);
                        }
                    }
                    // Called at most once per line group, and only when a step returned true,
                    // passing that row with false and 0.
                    if (_xx_x__xx_xx_xx_xxxx_xx_) __xx_xxx__xxxx_x_xx_x_(_x___xdx__x__x_xx_x_x_xxx, false, 0f);
                }
            }
        }
    }
}
