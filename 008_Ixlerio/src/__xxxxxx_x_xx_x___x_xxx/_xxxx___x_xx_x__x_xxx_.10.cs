/*
 * Lays out one string into wrapped lines and draws the styles of the rows in the visible range.
 * The layout method can classify the text to get its kind, alignment, level, prefix length and
 * indents. It then cuts the text into spans and builds one measured segment per span piece. Each
 * segment is added to the current line while width remains; otherwise it is split, earlier
 * segments are pulled back to a break point, or it is forced in. Each segment keeps a link to its
 * predecessor, so a final pass can walk back from the last one and fill empty colors. Drawing
 * finds the first and last row from the bounds, draws each line's styles through a dispatch call,
 * and asks for a row redraw when any style reports one.
 */
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.Xxxx;
using __x_x_xxx__x_x_x_xxx_x__x.___x_xx__xx_xxx___x;
using _x_x_________x_xx_x.__xxxxxxx;
using Ixlerio.__x_x____xxx___x_x_x.__Xxxx;
namespace Ixlerio.__xxxxxx_x_xx_x___x_xxx
{
    /// <summary>
    /// 【渲染类】 用于绘制表格的核心渲染类
    /// </summary>
    public partial class _xxxx___x_xx_x__x_xxx_ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// 样式方法
        /// 生成一个新的换行空间
        /// </summary>
        public _x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_> _x__x_xxx_x_xxx_x_xx____(string _xx_xxx___x_xxx__x, string _x__x_xxx__xxx_xxx__xx__, string ___x_____xxx_x_xx__xx, int _x___xxxxx__xx__xxx_xx_, int _x__xx_xxx_x__xxx_xx, int _x____x__x____x_xx_xx_x, int __xx__xxx_xxx___xx___xx_, _x__x__xxxxxx_x__xxxx___ _xx_xxxx___xx___xxxxxxx_, bool __x___x_x_xxx_x_xx___xx_, int _xx______x__xx_x__xxxx)
        {
            // When this settings flag is off, no classification or indentation is done: the text
            // is treated as Normal, level and prefix length stay 0, and all three indents stay 0.
            bool parseStyle = _xx_xx_x_x_x_xxxx_xx_x_.____xx___x_____x_x__x_xx;
            // Both flags depend only on the fifth argument. A true code flag bypasses the
            // classifier, and either flag sets the leading skip count to zero further down.
            bool isCode = _xx_xx_x_x_x_xxxx_xx_x_.____x_xxxxxxx___x____x__(_x__xx_xxx_x__xxx_xx);
            bool rowFlag = _xx_xx_x_x_x_xxxx_xx_x_._____xx____x______x__x_x(_x__xx_xxx_x__xxx_xx);
            int level = 0;
            int prefixLength = 0;
            _x__x__xxxxxx_x__xxxx___ alignment = _x__x__xxxxxx_x__xxxx___.Default;
            _x_xxxxx__x_x__x_xx_x__x textKind;
            if (parseStyle)
            {
                // The classifier returns the alignment, level and prefix length through out
                // parameters, and its result is the text kind. Code text skips the classifier, so
                // it keeps level 0, prefix length 0 and the Default alignment.
                textKind = isCode ? _x_xxxxx__x_x__x_xx_x__x.Code : Ixlerio._xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x.__x_x__x_xxx_x_x_____xxx(_xx_xxx___x_xxx__x, rowFlag, out alignment, out level, out prefixLength, out _, _x_xxx_xxxxxxxx_x_xx_x.___xxxx_____xxxx__x);
            }
            else
            {
                textKind = _x_xxxxx__x_x__x_xx_x__x.Normal;
            }
            // A Default alignment from the classifier, or from the unparsed path, falls back to
            // the caller's alignment argument. The caller's value therefore applies whenever the
            // text itself sets no alignment.
            if (alignment == _x__x__xxxxxx_x__xxxx___.Default)
            {
                alignment = _xx_xxxx___xx___xxxxxxx_;
            }
            // The scale is 1 unless column information exists for the fifth argument. The same
            // scale multiplies the font size and all three indents.
            float scale = 1f;
            _x_x_x_____xx_x_x_x__x columnInfo = __x__x_x_____x_xxxx___?.___x__xx____xxxxxxxx_x_(_x__xx_xxx_x__xxx_xx);
            if (columnInfo != null)
            {
                scale = columnInfo.____x_x__xxxx_x_xx_xx__x;
            }
            // Adding 0.5 before the int cast rounds a non-negative product to the nearest whole
            // number, e.g. 14 × 1.25 = 17.5, plus 0.5 gives 18.0, which becomes 18.
            int scaledSize = (int)(_x_xxx_x_x___x____x__x_x * scale + 0.5f);
            // The last argument is the tenth parameter only when the settings flag is on;
            // otherwise it is -1. The bool before it is true whenever the tenth parameter is not
            // -1, whatever that flag says.
            List<Ixlerio._xxx__x_x__x_xxxx_xxxx._x_xxxx_x___xxxx__xx__x_> spans = Ixlerio._xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._xx____x_x____xxxxxx_xx(_xx_xxx___x_xxx__x, _x__x_xxx__xxx_xxx__xx__, ___x_____xxx_x_xx__xx, textKind, level, prefixLength, _xx_xx_x_x_x_xxxx_xx_x_.___xxxxxx_x_____x_____xx, !(_xx_xx_x_x_x_xxxx_xx_x_.___x_xxxxxxx_x_xx___x_xx == Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x__x_xx_xxxxxx___x_.____x_xxxxx__x__xxx__xxx), !(_xx______x__xx_x__xxxx == -1), _x_xxx_xxxxxxxx_x_xx_x.____x_____xxxxx_______ ? _xx______x__xx_x__xxxx : -1);
            // Span positions are counted as if the second string and one extra character came
            // before the text. The tracker and every later lookup use this offset.
            Ixlerio._xxx__x_x__x_xxxx_xxxx._xxx_xxx_x__x___xxxxxxx_ spanTracker = new Ixlerio._xxx__x_x__x_xxxx_xxxx._xxx_xxx_x__x___xxxxxxx_(spans, _x__x_xxx__xxx_xxx__xx__.Length + 1, _xx_xxx___x_xxx__x.Length);
            // Subtracting this offset maps a span end back into the text, e.g. a second string of
            // length 2 gives offset 3, so a span ending at 8 ends at text index 5.
            int spanOffset = _x__x_xxx__xxx_xxx__xx__.Length + 1;
            Ixlerio._xxx__x_x__x_xxxx_xxxx.__x__x___xx_x__xx___x_xx currentSpan;
            Ixlerio._xxx__x_x__x_xxxx_xxxx._x_xxxx_x___xxxx__xx__x_ currentItem;
            int spanIndex;
            // Initialises the current span, current item and span index for text position 0. The
            // same call is repeated whenever the position is rewound.
            __x_x_xxx__x______xx_xx(spans, spanOffset, out currentSpan, out currentItem, out spanIndex);
            // The skip count is the number of leading characters whose width is later given back
            // to the line. It is the classifier's count for the text after the prefix, plus the
            // prefix length. It is 0 for code, for unparsed text and when the row flag is set.
            int skipCount = (isCode || !parseStyle) || rowFlag ? 0 : Ixlerio._xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._x_x__xxx___x_xxx_x_xxx(_xx_xxx___x_xxx__x.Substring(prefixLength)) + prefixLength;
            float firstIndent = 0f;
            float restIndent = 0f;
            float rightIndent = 0f;
            if (parseStyle)
            {
                // The indents are computed unscaled from the kind, level and row flag and a value
                // derived from the text. They are scaled right after this call.
                Ixlerio._xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._xxx___xxxx__x___xx(textKind, Ixlerio._xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._xx_xx___xxx_xxx__x___x(_xx_xxx___x_xxx__x), level, rowFlag, out firstIndent, out restIndent, out rightIndent);
                firstIndent *= scale;
                restIndent *= scale;
                rightIndent *= scale;
            }
            _x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_> lines = new _x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_>();
            // Position is the index in the text of the first character not yet placed on a line.
            // Every break out of the inner loop leaves it at the start of the next line's content.
            int position = 0;
            // The last position, the last span index and the stall count detect an outer pass that
            // makes no progress.
            int lastPosition = -1;
            int lastSpanIndex = -1;
            int stallCount = 0;
            int lineNumber = 0;
            // Previous is passed to each new segment as its predecessor, which builds the chain.
            // Last is the final placed segment; the color pass walks back from it.
            __xx_xxxxxx__x_________x previous = null;
            __xx_xxxxxx__x_________x last = null;
            while (true)
            {
                // Each new line is linked to the line added before it, or to null for the first
                // line. The fourth and seventh arguments are passed to every line unchanged.
                ___xxx__xxx__x__x_xx__x_ line = new ___xxx__xxx__x__x_xx__x_(textKind, level, alignment, _x___xxxxx__xx__xxx_xx_, __xx__xxx_xxx___xx___xx_, lines._x_xxxxxxx__x___x_x_x_x == 0 ? null : lines[lines._x_xxxxxxx__x___x_x_x_x - 1]);
                bool indented = false;
                // Every line starts with the full width. The indents are taken off when the line's
                // first segment is built.
                float remaining = _x___xxxxx__xx__xxx_xx_;
                __xx_xxxxxx__x_________x segment = null;
                int end;
                while (true)
                {
                    // The piece ends at the current span's end, mapped into the text. If spans are
                    // used up or the span reaches past the text, it ends at the text end.
                    end = _xx_xxx___x_xxx__x.Length;
                    if (spanIndex < spans.Count)
                    {
                        int spanEnd = spans[spanIndex]._x_xx_xx__x_xxxxx_xxx_xx - spanOffset;
                        if (spanEnd < _xx_xxx___x_xxx__x.Length)
                        {
                            end = spanEnd;
                        }
                    }
                    // A segment is built when there are characters left before the span end. On
                    // the first pass of a line it is built even when empty, so the line and its
                    // indents are still set up.
                    if (end != position || segment == null)
                    {
                        string part = _xx_xxx___x_xxx__x.Substring(position, end - position);
                        // The segment's location is the sixth argument plus the position in the
                        // text. Its predecessor is the last segment placed so far.
                        segment = new __xx_xxxxxx__x_________x(part, currentSpan, textKind, new Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_(_x__xx_xxx_x__xxx_xx, _x____x__x____x_xx_xx_x + position), currentItem.__x____x__x_____xx_, currentItem._x_xx____x_x____xxx_xx, scaledSize, previous, lineNumber, _xxxx_xx_x_x__x____xx_, ___x_x_____x_x__x_xxx___, _xx_xx_x_x_x_xxxx_xx_x_, _x_xxx_xxxxxxxx_x_xx_x._x__x_x_xx__xxxxxx_____x);
                        spanTracker._x__xxxxx_x_x_x_xxxxxxx(segment, _x____x__x____x_xx_xx_x);
                        // Indentation is applied once per line, on its first segment. Only the
                        // line that starts at text position 0 gets the first-line indent; every
                        // later line gets the rest indent.
                        if (!indented)
                        {
                            indented = true;
                            if (position == 0)
                            {
                                line.___x_xxx__x_xx__x_x_x_ += firstIndent * _xx_x_x__x__xx___xx__x_x;
                            }
                            else
                            {
                                line.___x_xxx__x_xx__x_x_x_ += restIndent * _xx_x_x__x__xx___xx__x_x;
                            }
                            // The right indent is assigned, not added, unlike the left offset
                            // above it.
                            line._xxxx_xx_x___xxxxxxx____ = rightIndent * _xx_x_x__x__xx___xx__x_x;
                            remaining -= line.___x_xxx__x_xx__x_x_x_ + line._xxxx_xx_x___xxxxxxx____;
                            // A narrow width minus large indents could go negative. Clamping to
                            // this minimum keeps some room on every line.
                            if (remaining < _xx_x__x___x_xx_xx_xx.__x______x_x_xxxx_xx__x_)
                            {
                                remaining = _xx_x__x___x_xx_xx_xx.__x______x_x_xxxx_xx__x_;
                            }
                        }
                        float width;
                        // The skip can cover several segments. Each segment gives back at most its
                        // own length of characters, and the rest of the count carries over to the
                        // next segment.
                        if (skipCount > 0)
                        {
                            // 只要把这个字符数和样式剪了 剩下的就绝对不能显示了
                            int count = Math.Min(segment._______x____x__xx_x__x__.Length, skipCount);
                            // The width of the first count characters is added back to the
                            // remaining width. It is also moved from the left offset to the other
                            // line field, so those characters do not use up line space.
                            float skipWidth = _x___xx_______xxxxx__x_x(segment, line, count);
                            remaining += skipWidth;
                            line.___x_xxx__x_xx__x_x_x_ -= skipWidth;
                            line.__x__xx___x_xx_x________ += skipWidth;
                            skipCount -= count;
                        }
                        // An argument of -1 measures the whole segment, including any characters
                        // counted by the skip.
                        width = _x___xx_______xxxxx__x_x(segment, line, -1);
                        // When the force flag is set, a segment wider than the remaining space is
                        // still appended, so lines are only ended by the span flag checks below.
                        if (width <= remaining || __x___x_x_xxx_x_xx___xx_)
                        {
                            line.__x__x__xxx_____xxxxx_(segment);
                            previous = last = segment;
                            remaining -= width;
                        }
                        else
                        {
                            // The split returns leading parts that fit the remaining width. Its
                            // out flag reports that the split had to be forced.
                            List<string> parts = ____x_x__x_x_x_x_x_xx___(segment, remaining, true, out bool forced);
                            bool segmentFlag = segment.__xx__xx_x__xx____xxx___;
                            // The segment cannot be split when the split was forced, nothing fits,
                            // the first part is empty, or a one-character segment came back whole.
                            bool cannotSplit = forced || parts.Count == 0 || parts[0] == "" || parts[0] == segment._______x____x__xx_x__x__ && segment._______x____x__xx_x__x__.Length == 1;
                            // The original segment is disposed. Every path below builds fresh
                            // segments from the part string or from the split parts.
                            segment.Dispose();
                            // Backtracking is tried only when the line already has segments, its
                            // last segment lacks the flag, the line count is above zero and the
                            // segment cannot be split.
                            if (line.___xxx_xx______xxxxxxx_x != null && cannotSplit && !line.___xxx_xx______xxxxxxx_x.__xxxxxx_x_____xx___xx__ && line._xx__xx_xx_xxxx_x_x__xx > 0)
                            {
                                // A part that starts with this fixed string, compared without
                                // case, is replaced by a marker segment built from another fixed
                                // string. Position moves past one character and the line ends.
                                if (part.StartsWith(_xxx__x___x__xxx____x___("~", "]W9p\u0006í¡["), StringComparison.OrdinalIgnoreCase))
                                {
                                    __xx_xxxxxx__x_________x marker = new __xx_xxxxxx__x_________x(_xxx__x___x__xxx____x___("#", "²Ï:F>\u0081\u0089»¾"), currentSpan, textKind, new Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_(_x__xx_xxx_x__xxx_xx, _x____x__x____x_xx_xx_x + position), null, null, scaledSize, line.___xxx_xx______xxxxxxx_x, lineNumber, _xxxx_xx_x_x__x____xx_, ___x_x_____x_x__x_xxx___, _xx_xx_x_x_x_xxxx_xx_x_, _x_xxx_xxxxxxxx_x_xx_x._x__x_x_xx__xxxxxx_____x);
                                    spanTracker._x__xxxxx_x_x_x_xxxxxxx(marker, _x____x__x____x_xx_xx_x);
                                    line.__x__x__xxx_____xxxxx_(marker);
                                    previous = marker;
                                    position++;
                                    break;
                                }
                                // No break is looked for when either segment has the flag, when
                                // there is no predecessor, or when the predecessor is empty.
                                // Otherwise the last character of the predecessor and the first
                                // character of the part decide.
                                bool stop = segmentFlag || previous == null || previous._______x____x__xx_x__x__.Length == 0 || previous.__xx__xx_x__xx____xxx___;
                                if (!stop)
                                {
                                    char lastChar = previous._______x____x__xx_x__x__[previous._______x____x__xx_x__x__.Length - 1];
                                    char firstChar = part[0];
                                    stop = WelreLio._x__xx_________xxx___x_._x________xxx_xx_x_xx_x_._x_x_x_xx_____x______x_x(lastChar, firstChar);
                                }
                                // Ending the line here leaves position at the start of the part,
                                // so the whole part moves to the next line.
                                if (stop)
                                {
                                    break;
                                }
                                // Moved means the line was cut at an earlier segment and is now
                                // finished. Restore means no cut was found and the removed
                                // segments must go back on the line.
                                bool moved = false;
                                bool restore = false;
                                List<__xx_xxxxxx__x_________x> removed = new List<__xx_xxxxxx__x_________x>();
                                while (true)
                                {
                                    // The last segment is taken off the line. Null means the line
                                    // is empty and no break point was found.
                                    __xx_xxxxxx__x_________x item = line._x_x____x___xxxx__xx();
                                    if (item == null)
                                    {
                                        restore = true;
                                        break;
                                    }
                                    removed.Add(item);
                                    // Only a segment with the flag set, or whose text equals this
                                    // fixed string, is searched for a break. Other segments are
                                    // removed and the search goes on to the one before.
                                    if (!item._xx_____xx_x__x__x___xx_ && !(item._______x____x__xx_x__x__ == _xxx__x___x__xxx____x___("\u0002", "")))
                                    {
                                        continue;
                                    }
                                    // The segment's text is searched for a break from its last
                                    // character. A false whole flag means a head was found that
                                    // can stay on this line.
                                    string head = WelreLio._x__xx_________xxx___x_._x________xxx_xx_x_xx_x_.___xxxxxxx__x_____xxx_(item._______x____x__xx_x__x__, item._______x____x__xx_x__x__.Length - 1, true, out bool whole);
                                    if (!whole)
                                    {
                                        previous = item.__x__xxxxxx_xxx_xx_xxx_;
                                        moved = true;
                                        // Subtracting the lengths of all removed segments, this
                                        // one included, rewinds position to the start of this
                                        // segment. The head then goes back on the line, and the
                                        // tail starts the next line.
                                        foreach (__xx_xxxxxx__x_________x removedItem in removed)
                                        {
                                            position -= removedItem._______x____x__xx_x__x__.Length;
                                            removedItem.Dispose();
                                        }
                                        // The span state is looked up at the end of the head,
                                        // which is where the next line starts.
                                        __x_x_xxx__x______xx_xx(spans, spanOffset + position + head.Length, out currentSpan, out currentItem, out spanIndex);
                                        segment = new __xx_xxxxxx__x_________x(head, currentSpan, textKind, new Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_(_x__xx_xxx_x__xxx_xx, _x____x__x____x_xx_xx_x + position), currentItem.__x____x__x_____xx_, currentItem._x_xx____x_x____xxx_xx, scaledSize, previous, lineNumber, _xxxx_xx_x_x__x____xx_, ___x_x_____x_x__x_xxx___, _xx_xx_x_x_x_xxxx_xx_x_, _x_xxx_xxxxxxxx_x_xx_x._x__x_x_xx__xxxxxx_____x);
                                        spanTracker._x__xxxxx_x_x_x_xxxxxxx(segment, _x____x__x____x_xx_xx_x);
                                        line.__x__x__xxx_____xxxxx_(segment);
                                        previous = last = segment;
                                        position += head.Length;
                                        break;
                                    }
                                    // A removed segment starting with this fixed string is not
                                    // restored. A marker segment takes its place, and the next
                                    // line starts one character after the segment's start.
                                    if (item._______x____x__xx_x__x__.StartsWith(_xxx__x___x__xxx____x___("}", "ùå\u0091ë¥âã\u0095\u0016Äcu,"), StringComparison.OrdinalIgnoreCase))
                                    {
                                        moved = true;
                                        foreach (__xx_xxxxxx__x_________x removedItem in removed)
                                        {
                                            position -= removedItem._______x____x__xx_x__x__.Length;
                                            removedItem.Dispose();
                                        }
                                        __x_x_xxx__x______xx_xx(spans, spanOffset + position + 1, out currentSpan, out currentItem, out spanIndex);
                                        __xx_xxxxxx__x_________x marker = new __xx_xxxxxx__x_________x(_xxx__x___x__xxx____x___("=", "E\u0014þÄS\u0005µ"), currentSpan, textKind, new Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_(_x__xx_xxx_x__xxx_xx, _x____x__x____x_xx_xx_x + position), null, null, scaledSize, line.___xxx_xx______xxxxxxx_x, lineNumber, _xxxx_xx_x_x__x____xx_, ___x_x_____x_x__x_xxx___, _xx_xx_x_x_x_xxxx_xx_x_, _x_xxx_xxxxxxxx_x_xx_x._x__x_x_xx__xxxxxx_____x);
                                        spanTracker._x__xxxxx_x_x_x_xxxxxxx(marker, _x____x__x____x_xx_xx_x);
                                        line.__x__x__xxx_____xxxxx_(marker);
                                        previous = marker;
                                        position++;
                                        break;
                                    }
                                    // The search stops and restores the line when the segment now
                                    // last on the line is missing or flagged, or the line count
                                    // has dropped to zero.
                                    if (line.___xxx_xx______xxxxxxx_x == null || line.___xxx_xx______xxxxxxx_x.__xxxxxx_x_____xx___xx__ || line._xx__xx_xx_xxxx_x_x__xx <= 0)
                                    {
                                        restore = true;
                                        break;
                                    }
                                    // The same boundary rule as for the unplaced part decides
                                    // whether the line may end just before this segment.
                                    bool itemStop = item.__xx__xx_x__xx____xxx___ || item.__x__xxxxxx_xxx_xx_xxx_ == null || item.__x__xxxxxx_xxx_xx_xxx_._______x____x__xx_x__x__.Length == 0 || item.__x__xxxxxx_xxx_xx_xxx_.__xx__xx_x__xx____xxx___;
                                    if (!itemStop)
                                    {
                                        char lastChar = item.__x__xxxxxx_xxx_xx_xxx_._______x____x__xx_x__x__[item.__x__xxxxxx_xxx_xx_xxx_._______x____x__xx_x__x__.Length - 1];
                                        char firstChar = item._______x____x__xx_x__x__[0];
                                        itemStop = WelreLio._x__xx_________xxx___x_._x________xxx_xx_x_xx_x_._x_x_x_xx_____x______x_x(lastChar, firstChar);
                                    }
                                    if (itemStop)
                                    {
                                        // The line now ends at this segment's predecessor.
                                        // Position is rewound to this segment's start, and it
                                        // becomes the last placed segment for the color pass.
                                        previous = item.__x__xxxxxx_xxx_xx_xxx_;
                                        moved = true;
                                        foreach (__xx_xxxxxx__x_________x removedItem in removed)
                                        {
                                            position -= removedItem._______x____x__xx_x__x__.Length;
                                            removedItem.Dispose();
                                        }
                                        __x_x_xxx__x______xx_xx(spans, spanOffset + position, out currentSpan, out currentItem, out spanIndex);
                                        last = previous;
                                        break;
                                    }
                                }
                                if (restore)
                                {
                                    // Segments were collected last-first, so reversing the list
                                    // puts them back on the line in their original order.
                                    removed.Reverse();
                                    foreach (__xx_xxxxxx__x_________x removedItem in removed)
                                    {
                                        line.__x__x__xxx_____xxxxx_(removedItem);
                                    }
                                }
                                if (moved)
                                {
                                    break;
                                }
                            }
                            // When backtracking did not end the line, the largest leading part
                            // that fits is placed, and the rest of the span starts the next line.
                            if (parts.Count > 0 && parts[0].Length > 0)
                            {
                                segment = new __xx_xxxxxx__x_________x(parts[0], currentSpan, textKind, new Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_(_x__xx_xxx_x__xxx_xx, _x____x__x____x_xx_xx_x + position), currentItem.__x____x__x_____xx_, currentItem._x_xx____x_x____xxx_xx, scaledSize, previous, lineNumber, _xxxx_xx_x_x__x____xx_, ___x_x_____x_x__x_xxx___, _xx_xx_x_x_x_xxxx_xx_x_, _x_xxx_xxxxxxxx_x_xx_x._x__x_x_xx__xxxxxx_____x);
                                spanTracker._x__xxxxx_x_x_x_xxxxxxx(segment, _x____x__x____x_xx_xx_x);
                                line.__x__x__xxx_____xxxxx_(segment);
                                previous = last = segment;
                                position += parts[0].Length;
                                break;
                            }
                            // Nothing fits but the line already has content, so the line ends and
                            // the part starts the next line.
                            if (line._xx__xx_xx_xxxx_x_x__xx != 0)
                            {
                                break;
                            }
                            // The line is empty and nothing fits, so a formatted message is
                            // reported with the number 7725. The whole part is then placed anyway,
                            // so position still moves forward.
                            _x____x_x_x_xxx_xxx_xx_.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_xxx__x___x__xxx____x___("]P^A_/<o:4\n\u000ER\u0010ó§ëøì×Ó\u0091ÙÑ¢íº´\u0096\u0081\u0099\u0099\u0099&dg;@LYYYe-7>\u0004\u000CAV<àïû÷Ç\u0087ÚÝÙã¬¤´³Æ\u009E\u0091\u008Avo\u007F{z\u0006Y[\u001B#??>:E\n\u0012\u0013íýýó½ÐÄ\u0092Ø¤±¯»¿\u0086Ä", "ºêýzóÒ;"), Array.Empty<object>()), 7725);
                            segment = new __xx_xxxxxx__x_________x(part, currentSpan, textKind, new Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_(_x__xx_xxx_x__xxx_xx, _x____x__x____x_xx_xx_x + position), currentItem.__x____x__x_____xx_, currentItem._x_xx____x_x____xxx_xx, scaledSize, previous, lineNumber, _xxxx_xx_x_x__x____xx_, ___x_x_____x_x__x_xxx___, _xx_xx_x_x_x_xxxx_xx_x_, _x_xxx_xxxxxxxx_x_xx_x._x__x_x_xx__xxxxxx_____x);
                            spanTracker._x__xxxxx_x_x_x_xxxxxxx(segment, _x____x__x____x_xx_xx_x);
                            line.__x__x__xxx_____xxxxx_(segment);
                            previous = last = segment;
                            position += part.Length;
                            break;
                        }
                        // The whole piece fitted, so position moves to the span end.
                        position = end;
                    }
                    // The text is fully placed, so the line is finished and the inner loop ends.
                    if (position >= _xx_xxx___x_xxx__x.Length)
                    {
                        break;
                    }
                    // The current span takes on the next span's data and the item becomes that
                    // span. The index is still increased when the spans are used up, so the end
                    // check above then picks the text end.
                    if (spanIndex < spans.Count)
                    {
                        currentSpan.___xxxxx__xxxxx__xxx_xx(spans[spanIndex]);
                        currentItem = spans[spanIndex];
                    }
                    spanIndex++;
                    // The line keeps filling unless the segment has one of these two flags. With
                    // either flag, the line ends only if the segment is non-empty and a third flag
                    // is false.
                    if (!segment.__x__x_xx__xxxx______x__ && !segment._xxx_xx____x_x_x__x_xx__)
                    {
                        continue;
                    }
                    if (!segment.__xx____x_xxxxxx_xx_xx_x && segment._______x____x__xx_x__x__.Length > 0)
                    {
                        break;
                    }
                }
                lines.___x_xxx__xx___x____xx_x(line);
                // The last segment of the text is marked. When it carries the flag, a separate
                // blank line gets that mark instead.
                if (position >= _xx_xxx___x_xxx__x.Length)
                {
                    if (segment.__x__x_xx__xxxx______x__)
                    {
                        // 文本以换行结尾时补一行空白
                        line = new ___xxx__xxx__x__x_xx__x_(textKind, level, alignment, _x___xxxxx__xx__xxx_xx_, __xx__xxx_xxx___xx___xx_, line);
                        // The blank line uses the rest indent and the right indent but skips the
                        // minimum-width clamp. Its empty segment gets the next line number.
                        line.___x_xxx__x_xx__x_x_x_ += restIndent * _xx_x_x__x__xx___xx__x_x;
                        line._xxxx_xx_x___xxxxxxx____ = rightIndent * _xx_x_x__x__xx___xx__x_x;
                        __xx_xxxxxx__x_________x emptySegment = new __xx_xxxxxx__x_________x("", currentSpan, textKind, new Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_(_x__xx_xxx_x__xxx_xx, _x____x__x____x_xx_xx_x + position), "", "", scaledSize, segment, lineNumber + 1, _xxxx_xx_x_x__x____xx_, ___x_x_____x_x__x_xxx___, _xx_xx_x_x_x_xxxx_xx_x_, _x_xxx_xxxxxxxx_x_xx_x._x__x_x_xx__xxxxxx_____x);
                        emptySegment._x_xx_x__xx_xx___x_xxxx = true;
                        line.__x__x__xxx_____xxxxx_(emptySegment);
                        lines.___x_xxx__xx___x____xx_x(line);
                        break;
                    }
                    segment._x_xx_x__xx_xx___x_xxxx = true;
                    break;
                }
                lineNumber++;
                // A pass counts as stalled when position and span index are unchanged and the line
                // has a count of zero. Eleven stalls in a row throw an exception built from the
                // arguments and the loop state; any progress resets the count.
                if (lastPosition == position && line._xx__xx_xx_xxxx_x_x__xx == 0 && lastSpanIndex == spanIndex)
                {
                    stallCount++;
                    if (stallCount > 10)
                    {
                        throw new Exception(string.Concat(new string[] { _xxx__x___x__xxx____x___("", "¦»\u0097õÚ{\u0088Ý"), _xx_xxx___x_xxx__x, _xxx__x___x__xxx____x___("3", "\r£µÒpìÓÍ\u0018£"), _xxx__x___x__xxx____x___("", ">®´\u009EãÈX"), $"{_x___xxxxx__xx__xxx_xx_}", _xxx__x___x__xxx____x___("", "Ùñ×çõ_Ú"), $"{_x__xx_xxx_x__xxx_xx}", _xxx__x___x__xxx____x___("", "|\n\u0014°¹"), $"{_x____x__x____x_xx_xx_x}", _xxx__x___x__xxx____x___("", "%â^Ù\u0084xÒ$Â»¿1÷ì"), $"{__xx__xxx_xxx___xx___xx_}", _xxx__x___x__xxx____x___("E", "ßR¼vÉ\u0095S´\u0095×£ÔJ"), _xxx__x___x__xxx____x___("¹\u0081\u008D\u0093\u008Cm|EcnPBTP#&:<3\rPQ", "*tÊt8"), $"{_xx_xxxx___xx___xxxxxxx_}", _xxx__x___x__xxx____x___("¯òô×ÊÐÕ¥\u0090¡§¸´\u0098\u0090\u0088:'", "g\u0090>Y¤oPY\u0010"), $"{__x___x_x_xxx_x_xx___xx_}", _xxx__x___x__xxx____x___("p4+\u0017+\u0001\u0015ôøÃÿóÁûÝÊúç", "D\u0019×\u001B\u00A0¤\u0092»ß²]"), $"{position}", _xxx__x___x__xxx____x___("M\u0011\u0015æÚõæëÀÂÐß\u0091§¼ìý", "q\u00062Ãf\u0099\\ï¹\u009B2u}xÊÓ"), $"{end}", _xxx__x___x__xxx____x___("", ""), $"{lineNumber}", _xxx__x___x__xxx____x___("W", ""), _xxx__x___x__xxx____x___("", ""), _xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(_x__xx_xxx_x__xxx_xx), _xxx__x___x__xxx____x___("\u009D", "qØ\\ð¯aì¹òÒ\u0086\u0081»ì*") }));
                    }
                }
                else
                {
                    stallCount = 0;
                }
                lastPosition = position;
                lastSpanIndex = spanIndex;
            }
            // Colors are only filled in when column information exists. Segments with any of the
            // three flags, or with a color already set, are left alone.
            if (columnInfo != null)
            {
                Ixlerio._xxx__x_x__x_xxxx_xxxx.__x____xxx_x_x_xx___xxx colors = columnInfo.____xxxx___x_x___xxx____();
                if (columnInfo._x_x___x_xxxxxx_xx_x_x__ == _x__xx_xxx_x__xxx_xx)
                {
                    // Walking the predecessor links from the last placed segment reaches every
                    // segment of this call that stayed in the chain. The first one built has no
                    // predecessor.
                    for (__xx_xxxxxx__x_________x item = last; item != null; item = item.__x__xxxxxx_xxx_xx_xxx_)
                    {
                        if (!item._x_xxx_xx_x_xxx_x___xx__
                                && !item._x___x___xxx__x__xxx__xx
                                && !item._x_____x_______x____x__x
                                && item.__x_x___xx_xx__xxx__xx_x == SKColor.Empty)
                        {
                            // When the column's id matches the fifth argument, the default color
                            // is set first. The first optional color then takes priority, then the
                            // second when the seventh argument is 1, then the third.
                            item.__x__xxxx____xxx_x_x____ = _xxxx_xx_x_x__x____xx_.__xxx_x_x_x_xx_x_x__x_x_;
                            if (colors != null)
                            {
                                if (colors.__x____x____x_xxxx__x__x.HasValue)
                                {
                                    item.__x__xxxx____xxx_x_x____ = colors.__x____x____x_xxxx__x__x.Value;
                                }
                                else if (__xx__xxx_xxx___xx___xx_ == 1 && colors.__xx____x__x___x__xx___.HasValue)
                                {
                                    item.__x__xxxx____xxx_x_x____ = colors.__xx____x__x___x__xx___.Value;
                                }
                                else if (colors.__x__x_x____xx_x_______.HasValue)
                                {
                                    item.__x__xxxx____xxx_x_x____ = colors.__x__x_x____xx_x_______.Value;
                                }
                            }
                        }
                    }
                }
                else if (colors != null && colors.__x__x_x____xx_x_______.HasValue)
                {
                    // For any other column, only a set third color is applied. It is replaced by
                    // the second color when the seventh argument is 1 and the second color has a
                    // value.
                    for (__xx_xxxxxx__x_________x item = last; item != null; item = item.__x__xxxxxx_xxx_xx_xxx_)
                    {
                        if (!item._x_xxx_xx_x_xxx_x___xx__
                                && !item._x___x___xxx__x__xxx__xx
                                && !item._x_____x_______x____x__x
                                && item.__x_x___xx_xx__xxx__xx_x == SKColor.Empty)
                        {
                            if (__xx__xxx_xxx___xx___xx_ == 1 && colors.__xx____x__x___x__xx___.HasValue)
                            {
                                item.__x__xxxx____xxx_x_x____ = colors.__xx____x__x___x__xx___.Value;
                            }
                            else
                            {
                                item.__x__xxxx____xxx_x_x____ = colors.__x__x_x____xx_x_______.Value;
                            }
                        }
                    }
                }
            }
            return lines;
        }

        /// <summary>
        /// 找到显示区域的首行与末行
        /// </summary>
        private void _x___x__x__x___x__x_x_x(out int firstRow, out int lastRow)
        {
            // When this flag is off, the range collapses to row 0 for both ends.
            if (!__x_x__xx_x_xx___xx__xx)
            {
                firstRow = lastRow = 0;
                return;
            }
            // The top and bottom edges of the bounds are each turned into a row index. The out
            // offset values are discarded.
            SKRect bounds = _x_____xx_xxx___x_xxx_xx._xxx_x_xxx_xx__x___();
            firstRow = __x__x_x_____x_xxxx___.___x_x__xx_x_x_x__xxx__x(bounds.Top, out float _, false);
            lastRow = __x__x_x_____x_xxxx___.___x_x__xx_x_x_x__xxx__x(bounds.Bottom, out float _, false);
        }

        /// <summary>
        /// 逐行绘制显示区域内的样式
        /// </summary>
        private void _x__x_x_x_x_____xx_x()
        {
            // Nothing is drawn unless the flag is on, the target object exists and the second flag
            // is set.
            if (!__x_x__xx_x_xx___xx__xx || _____xx___x__x___xx_xx__ == null || !_x_xxxxxxx____x_x__x___x)
                return;

            int firstRow;
            int lastRow;
            _x___x__x__x___x__x_x_x(out firstRow, out lastRow);//找到所有显示区域的单元格

            // Both ends are inclusive, so even a one-row range is drawn.
            for (int row = firstRow; row <= lastRow; row++)
            {
                // A row with no laid-out lines returns null and is skipped. Each entry in the list
                // is one line collection for the row.
                List<_x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_>> rowLines = __x__x_x_____x_xxxx___._x___x_x_____x_x__xx_(row, true);
                if (rowLines == null)
                {
                    continue;
                }
                foreach (_x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_> rowLine in rowLines)
                {
                    bool redraw = false;
                    Stopwatch stopwatch = new Stopwatch();

                    foreach (___xxx__xxx__x__x_xx__x_ style in rowLine)
                    {
                        // Styles with this flag set are not drawn and add no delay.
                        if (style.___x__xx_x_x___x_xxx_x) continue;

                        stopwatch.Restart();

                        // Each style is drawn through a dispatch call, and a true result from any
                        // style in the line collection marks the row for redraw.
                        _x_____xx_xxx___x_xxx_xx.__xxx__xxx_xx___xxx_x___(() =>
                                {
                                    redraw |= style._xx_x_x_xxxxxx_x__x__x(_____xx___x__x___xx_xx__, __xxx__xxxxxx_xx__xxxx_);
                                });

                        // After each style, the thread sleeps for three times the time measured
                        // around the dispatch call, e.g. a call measured at 4 ms gives a 12 ms
                        // sleep.
                        Thread.Sleep((int)stopwatch.ElapsedMilliseconds * 3);
                    }
                    if (redraw)
                    {
                        // The row is redrawn once per line collection that reported a change, not
                        // once per style.
                        _xx_xxx_x_xxx_xxxxxxxx_(row, false, 0f);
                    }
                }
            }
        }
    }

}
