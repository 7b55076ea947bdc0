/*
 * Splits one paragraph of text into display lines, and refreshes the cached layers of the lines
 * currently in view. The wrapping method first settles the paragraph's format, kind, depth,
 * indents and scaled font size. It then walks the text segment by segment, measuring each chunk
 * against the width left on the line and splitting or moving text back when a chunk overflows.
 * Each text item it creates is linked to a predecessor, and after wrapping it walks that chain
 * backwards to assign values from the paragraph's scaling object. The visible-range helper maps
 * the viewport's top and bottom to line indexes, and the refresh method updates every line in that
 * range and redraws the rows that changed.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using SkiaSharp;

namespace Ixlerio.______x_xx____xxx_xx_x_
{
    public partial class _xxxxx__________x_xxxxxx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Returns the wrapped lines in order, each no wider than width unless noWrap is set.
        /// Positions in text run from 0, segment positions in gw are shifted by prefix.Length + 1,
        /// and offset is added to pos for each item's position, so it should be the paragraph's
        /// starting offset. A limit of -1 means no limit; mode 1 selects an alternate value in the
        /// final pass.
        /// </summary>
        public __xxx___xx_x_x__x___x<___x_xx__x_____xxx_x___> ___x_xxx_x_xx_x___x____(string text, string prefix, string tag, int width, int paragraphId, int offset, int mode, _xxx_____x_xxxxx___xxx_x defaultKind, bool noWrap, int limit)
        {
            // found is declared once and passed by ref to every backtracking helper call, so it is
            // not reset between calls; the code branches on it right after each call.
            var found = false;
            // When isSvg is false the paragraph is laid out as Normal, with no indents and no
            // explain width.
            var isSvg = _xxx___xxxxxxx_____xx_.__xxxx___xxxxx__x_xx____;
            // bsfs forces the Code format and, together with lastInvalid, turns off the leading
            // explain width below.
            var bsfs = _xxx___xxxxxxx_____xx_._xxx_______xx__x_x_xxxxx(paragraphId);
            var lastInvalid = _xxx___xxxxxxx_____xx_.___x_x_x__x_xxx_x__(paragraphId);
            // depth and contentStart are only filled in by the parser, so non-svg and bsfs
            // paragraphs are laid out at depth 0 from content start 0.
            var depth = 0;
            var contentStart = 0;
            var kind = _xxx_____x_xxxxx___xxx_x.Default;
            __x__x_xxx____x___xxxx_ format;
            if (isSvg)
            {
                // With bsfs set the parser is skipped, so kind stays Default and depth and
                // contentStart stay 0; otherwise the parser returns the format and reports kind,
                // depth and contentStart.
                format = bsfs ? __x__x_xxx____x___xxxx_.Code : Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__._xx_xx___x_x__x____xx_(text, lastInvalid, out kind, out depth, out contentStart, out _, __xx__xx_xxxxxx_x__xx_._x__x__x_x_x__xx_x_x);
            }
            else
            {
                format = __x__x_xxx____x___xxxx_.Normal;
            }

            // A Default kind from either path falls back to the caller's defaultKind.
            if (kind == _xxx_____x_xxxxx___xxx_x.Default)
            {
                kind = defaultKind;
            }
            var realFontSize = __xxx_xxxxx_x_xxxx;
            var scale = 1.0f;
            var wfs = _x___x__x_x_xx__x__xx__?.__x__x__xx_______xxx__x_(paragraphId);
            if (wfs != null)
                scale = wfs.__x_____x__x_xxxx__x_xxx;

            // The earlier assignment is always replaced here, and scale 1 keeps the base size when
            // there is no wfs. Adding 0.5 before truncation rounds half up: base 15 at scale 1.1
            // gives 16.5 + 0.5 = 17, and base 16 at scale 1.25 gives 20.5, which truncates to 20.
            realFontSize = (int)(__xxx_xxxxx_x_xxxx * scale + 0.5f);

            // gw is computed once for the whole paragraph. The bool records whether any limit was
            // given, while the last argument passes limit only when the setting flag is on and -1
            // otherwise.
            var gw = Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__.__xx_xxx___xx____xxx___x(text, prefix, tag, format, depth, contentStart, _xxx___xxxxxxx_____xx_.__x_xx___x_x___xxx_x_, _xxx___xxxxxxx_____xx_._xxx____xx____x__xxx_ != Ixlerio.______x__xx___xxx______._xx_xx_____x_xx_xx_xxxx_.___x_x___x_____xxx_x__xx, limit != -1, __xx__xx_xxxxxx_x__xx_._xx___xxx___xx____x_x_xx ? limit : -1);
            // gt spans prefix.Length + 1 to text.Length, and every item built below is registered
            // with it along with offset.
            var gt = new Ixlerio.______x__xx___xxx______._x___xx_x__x____x__x(gw, prefix.Length + 1, text.Length);

            //计算段落句首下标
            var s_index = prefix.Length + 1;
            // Finds the segment that holds the paragraph start and outputs g_item, segment and
            // pos_cnt for it; the same lookup runs again whenever backtracking moves pos. For
            // example, prefix "ab" gives s_index 3, so text position 0 is position 3 in gw.
            __xxx__x_x_xxx__xxx__x__(gw, s_index, out var g_item, out var segment, out var pos_cnt);
            // explain counts the leading characters whose width is taken out of the left indent.
            // It is counted on the text after contentStart and then shifted by contentStart so
            // that it covers the skipped start as well; for example, contentStart 2 and a helper
            // result of 3 give 5.
            var explain = (bsfs || !isSvg) || lastInvalid ? 0 : Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__.__xx__x_xxx_xxxx__xx_xx_(text.Substring(contentStart)) + contentStart;

            var (firstIndent, restIndent, rightIndent) = (0f, 0f, 0f);
            if (isSvg)
            {
                // Indents are only computed for svg paragraphs and are scaled by the same factor
                // as the font, so they stay in proportion when the paragraph is scaled.
                Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__._xx__x_xx____x___x_xxx_x(format, Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__.__x__x_x_xxx__x_x_xxxxx(text), depth, lastInvalid, out firstIndent, out restIndent, out rightIndent);
                firstIndent *= scale;
                restIndent *= scale;
                rightIndent *= scale;
            }

            var lines = new __xxx___xx_x_x__x___x<___x_xx__x_____xxx_x___>();

            // pos is the next unconsumed character of text. lastPos and lastSegmentIndex hold the
            // previous line's end state for the no-progress guard.
            var pos = 0;
            var lastPos = -1;           //上一行下标
            var lastSegmentIndex = -1;
            var repeatCount = 0;        //相同次数
            var lineIndex = 0;

            // lastTextLine is the predecessor handed to each new item and can move back during
            // backtracking. tailTextLine is the last item kept, where the final backward walk
            // starts.
            _xxx__xxx_xx__xxx__x_xx lastTextLine = null;
            _xxx__xxx_xx__xxx__x_xx tailTextLine = null;

            //##显示段句循环
            while (true)
            {
                // Each new line is linked to the previous finished line, or to null for the first.
                var line = new ___x_xx__x_____xxx_x___(format, depth, kind, width, mode, lines.__xxxxx_x_xx_x_x___x_xx == 0 ? null : lines[lines.__xxxxx_x_xx_x_x___x_xx - 1]);
                var indentApplied = false;
                // available starts at the full width and shrinks by the indents and by each chunk
                // accepted onto the line.
                float available = width;
                _xxx__xxx_xx__xxx__x_xx textLine = null;
                int end;
                //**段落内换行循环**
                while (true)
                {
                    // end is the current segment's end converted from gw coordinates, capped at
                    // text.Length; once pos_cnt passes the last segment, it runs to the end of
                    // text.
                    end = text.Length;
                    if (pos_cnt < gw.Count)
                    {
                        var segEnd = gw[pos_cnt]._xx_x_x__x__x____xx__xx - s_index;
                        if (segEnd < text.Length)
                        {
                            end = segEnd;
                        }
                    }

                    // When end equals pos and an item already exists, nothing is built, so a
                    // zero-length segment only advances pos_cnt below.
                    if (end != pos || textLine == null)
                    {
                        var chunk = text.Substring(pos, end - pos);
                        // Each item is placed at offset + pos inside paragraphId, takes the
                        // segment's two values, and is chained to lastTextLine.
                        textLine = new _xxx__xxx_xx__xxx__x_xx(chunk, g_item, format, new Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(paragraphId, offset + pos), segment._xx___xxx_x___x, segment._xx__x___xx_x__x___xx__x, realFontSize, lastTextLine, lineIndex, __xxxx_x_x_xxx_xx_____, __xxx_x____x___x__x__x_x, _xxx___xxxxxxx_____xx_, __xx__xx_xxxxxx_x__xx_._x_x__x_x_x_xx_xxxxxx___);
                        gt._x_xxxxx_x___xxxx__xx_x_(textLine, offset);

                        // Indents are applied only once per line, on the first chunk built for it.
                        if (!indentApplied)
                        {
                            indentApplied = true;

                            //第一行行宽
                            if (pos == 0)
                            {
                                // pos 0 means this line opens the paragraph, so it takes
                                // firstIndent, and continuation lines take restIndent. The indent
                                // is added to whatever the line already holds, times the shared
                                // factor.
                                line._xxxxxxxxx___x_x___x__ += firstIndent * ___x___xxx_x_xx__x_x__;
                            }
                            else
                            {
                                line._xxxxxxxxx___x_x___x__ += restIndent * ___x___xxx_x_xx__x_x__;
                            }
                            line._x____x_xx_x__xxxxx_xxx = rightIndent * ___x___xxx_x_xx__x_x__;
                            available -= line._xxxxxxxxx___x_x___x__ + line._x____x_xx_x__xxxxx_xxx;
                            // If the indents use up the width, available is raised to a floor so
                            // the line keeps some room. For example, width 100 with indents of 70
                            // and 40 gives -10, which is raised to the minimum.
                            if (available < ___xx_x_x_x____xx_xx_x_.___x_xxxxxxxxx__)
                            {
                                available = ___xx_x_x_x____xx_xx_x_.___x_xxxxxxxxx__;
                            }
                        }

                        // The first explainCount characters of this chunk are measured, and that
                        // width moves from the left indent to the other field and back into
                        // available. What is left of explain carries to later chunks: with explain
                        // 5 and a 3-character chunk, 3 are taken here and 2 remain.
                        if (explain > 0)
                        {
                            var explainCount = Math.Min(textLine.__x_xx_x__x_xx_xx_x_xxx.Length, explain);
                            var explainWidth = _xxxx_x_xx_xx___xx_xxxx(textLine, line, explainCount);
                            available += explainWidth;
                            line._xxxxxxxxx___x_x___x__ -= explainWidth;
                            line._xxxxxxxxx_xxxx__x_xxx_x += explainWidth;
                            explain -= explainCount;
                        }

                        // Passing -1 measures the whole chunk. noWrap accepts every chunk whatever
                        // its width.
                        var chunkWidth = _xxxx_x_xx_xx___xx_xxxx(textLine, line, -1);
                        if (chunkWidth <= available || noWrap)
                        {
                            line._xx____xx_x___xx__x_x__(textLine);
                            lastTextLine = tailTextLine = textLine;
                            available -= chunkWidth;
                        }
                        else
                        {
                            // The splitter cuts the item at the available width and reports
                            // through forced whether the cut was forced.
                            var parts = __x__xx____xxxxx__xx_xx(textLine, available, true, out bool forced);
                            var startsLine = textLine._xxx_____x__xxx_x_x__xx_;
                            // cannotSplit holds when the cut was forced, nothing came back, the
                            // first part is empty, or a one-character chunk came back whole; &&
                            // binds tighter than ||, so the length test applies only to that last
                            // case.
                            var cannotSplit = forced || parts.Count == 0 || parts[0] == "" || parts[0] == textLine.__x_xx_x__x_xx_xx_x_xxx && textLine.__x_xx_x__x_xx_xx_x_xxx.Length == 1;
                            // From here on every path builds fresh items from chunk or parts, not
                            // from textLine.
                            textLine.Dispose();

                            // Backtracking is tried only when an unsplittable chunk follows
                            // existing content on the line and the line's last item lacks the
                            // flag.
                            if (line._x___xxx__xx__x_xx__xx__ != null && cannotSplit && !line._x___xxx__xx__x_xx__xx__.__xxxx_x_x_xx____xx_xx_x && line.__x_x_x_x_xxx_x___xx__x > 0)
                            {
                                // A chunk with this prefix is replaced by a marker item without
                                // segment values, which consumes exactly one character and ends
                                // the line.
                                if (chunk.StartsWith(_x_x_xx__x_x___xx__x_xx_("à", "4í\u009Fþ}á#}+j\tc"), StringComparison.OrdinalIgnoreCase))
                                {
                                    var marker = new _xxx__xxx_xx__xxx__x_xx(_x_x_xx__x_x___xx__x_xx_("½", "/}\u0099WØj7\u0098|µ\u0083¡8"), g_item, format, new Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(paragraphId, offset + pos), null, null, realFontSize, line._x___xxx__xx__x_xx__xx__, lineIndex, __xxxx_x_x_xxx_xx_____, __xxx_x____x___x__x__x_x, _xxx___xxxxxxx_____xx_, __xx__xx_xxxxxx_x__xx_._x_x__x_x_x_xx_xxxxxx___);
                                    gt._x_xxxxx_x___xxxx__xx_x_(marker, offset);
                                    line._xx____xx_x___xx__x_x__(marker);
                                    lastTextLine = marker;
                                    pos++;
                                    break;
                                }

                                // The chunk can simply move to the next line when it or
                                // lastTextLine has the start flag, when there is no usable last
                                // item, or when the helper accepts the pair of the last character
                                // and the first character.
                                var noMove = startsLine || lastTextLine == null || lastTextLine.__x_xx_x__x_xx_xx_x_xxx.Length == 0 || lastTextLine._xxx_____x__xxx_x_x__xx_;
                                if (!noMove)
                                {
                                    var lastChar = lastTextLine.__x_xx_x__x_xx_xx_x_xxx[lastTextLine.__x_xx_x__x_xx_xx_x_xxx.Length - 1];
                                    var firstChar = chunk[0];
                                    noMove = WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.__x_x_xxxx_xxxxxx_x_xx(lastChar, firstChar);
                                }

                                // Ending the line here leaves pos at the start of the chunk, so
                                // the next line retries the chunk.
                                if (noMove)
                                    break;

                                var handled = false;
                                // removed keeps popped items in pop order, last first, so they can
                                // be restored or disposed together.
                                var removed = new List<_xxx__xxx_xx__xxx__x_xx>();
                                //若尾字不是标点符号，优化至最后连续的汉字或符号串首字符至行首
                                while (true)
                                {
                                    // Items are popped from the end of the line; null means the
                                    // line is empty.
                                    var popped = line.___xx____x__xxx__x__x_x_();
                                    if (popped == null)
                                    {
                                        // Every popped item is put back in its original order,
                                        // which leaves the line unchanged.
                                        removed.Reverse();
                                        foreach (var item in removed)
                                            line._xx____xx_x___xx__x_x__(item);
                                        break;
                                    }

                                    removed.Add(popped);
                                    // Popping continues past items that lack the flag, unless an
                                    // item's text equals that fixed string.
                                    if (!popped._xxx__x___xxx_x__xxxx && popped.__x_xx_x__x_xx_xx_x_xxx != _x_x_xx__x_x___xx__x_xx_("=", ""))
                                        continue;

                                    // The helper searches the popped item's text backwards from
                                    // its last character and returns head, the part that can stay
                                    // on this line.
                                    var head = WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.__xx__x_x__xxx__xx__x___(popped.__x_xx_x__x_xx_xx_x_xxx, popped.__x_xx_x__x_xx_xx_x_xxx.Length - 1, true, ref found);
                                    // When found is false, everything removed is rewound and head
                                    // alone is rebuilt on this line. For example, if popping "abc"
                                    // gives head "ab", pos moves back 3 and then forward 2, so "c"
                                    // starts the next line.
                                    if (!found)
                                    {
                                        lastTextLine = popped.___xxx____x______x___x;
                                        handled = true;

                                        //复位
                                        foreach (var item in removed)
                                        {
                                            // pos moves back by every removed item's length,
                                            // landing at the start of the earliest removed item,
                                            // and those items are disposed rather than restored.
                                            pos -= item.__x_xx_x__x_xx_xx_x_xxx.Length;
                                            item.Dispose();
                                        }

                                        //重构
                                        __xxx__x_x_xxx__xxx__x__(gw, s_index + pos + head.Length, out g_item, out segment, out pos_cnt);

                                        // The segment state has already been moved to just past
                                        // head, so the next line resumes reading there.
                                        textLine = new _xxx__xxx_xx__xxx__x_xx(head, g_item, format, new Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(paragraphId, offset + pos), segment._xx___xxx_x___x, segment._xx__x___xx_x__x___xx__x, realFontSize, lastTextLine, lineIndex, __xxxx_x_x_xxx_xx_____, __xxx_x____x___x__x__x_x, _xxx___xxxxxxx_____xx_, __xx__xx_xxxxxx_x__xx_._x_x__x_x_x_xx_xxxxxx___);
                                        gt._x_xxxxx_x___xxxx__xx_x_(textLine, offset);
                                        line._xx____xx_x___xx__x_x__(textLine);
                                        lastTextLine = tailTextLine = textLine;
                                        pos += head.Length;
                                        break;
                                    }

                                    // A popped item with this prefix is rewound like the case
                                    // above and replaced by a one-character marker that ends the
                                    // line.
                                    if (popped.__x_xx_x__x_xx_xx_x_xxx.StartsWith(_x_x_xx__x_x___xx__x_xx_("À", "Õ\u0002¾J^0Aòâ\u0086Ñèò5¶\u0006"), StringComparison.OrdinalIgnoreCase))
                                    {
                                        handled = true;
                                        foreach (var item in removed)
                                        {
                                            pos -= item.__x_xx_x__x_xx_xx_x_xxx.Length;
                                            item.Dispose();
                                        }

                                        //重构
                                        __xxx__x_x_xxx__xxx__x__(gw, s_index + pos + 1, out g_item, out segment, out pos_cnt);

                                        var marker = new _xxx__xxx_xx__xxx__x_xx(_x_x_xx__x_x___xx__x_xx_("´", "\u000Cõ\u0004\u008EPE_õ§H"), g_item, format, new Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(paragraphId, offset + pos), null, null, realFontSize, line._x___xxx__xx__x_xx__xx__, lineIndex, __xxxx_x_x_xxx_xx_____, __xxx_x____x___x__x__x_x, _xxx___xxxxxxx_____xx_, __xx__xx_xxxxxx_x__xx_._x_x__x_x_x_xx_xxxxxx___);
                                        gt._x_xxxxx_x___xxxx__xx_x_(marker, offset);
                                        line._xx____xx_x___xx__x_x__(marker);
                                        lastTextLine = marker;
                                        pos++;
                                        break;
                                    }

                                    // Once nothing is left on the line that could take the break,
                                    // the popped items are put back and backtracking stops without
                                    // handling.
                                    if (line._x___xxx__xx__x_xx__xx__ == null || line._x___xxx__xx__x_xx__xx__.__xxxx_x_x_xx____xx_xx_x || line.__x_x_x_x_xxx_x___xx__x <= 0)
                                    {
                                        removed.Reverse();
                                        foreach (var item in removed)
                                            line._xx____xx_x___xx__x_x__(item);
                                        break;
                                    }

                                    var previous = popped.___xxx____x______x___x;
                                    // This applies the same boundary test to popped and its
                                    // predecessor. When the test passes, the break goes before
                                    // popped, so all removed items are rewound and move to the
                                    // next line.
                                    noMove = popped._xxx_____x__xxx_x_x__xx_ || previous == null || previous.__x_xx_x__x_xx_xx_x_xxx.Length == 0 || previous._xxx_____x__xxx_x_x__xx_;
                                    if (!noMove)
                                    {
                                        var prevChar = previous.__x_xx_x__x_xx_xx_x_xxx[previous.__x_xx_x__x_xx_xx_x_xxx.Length - 1];
                                        var curChar = popped.__x_xx_x__x_xx_xx_x_xxx[0];
                                        noMove = WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.__x_x_xxxx_xxxxxx_x_xx(prevChar, curChar);
                                    }

                                    if (noMove)
                                    {
                                        // previous becomes the tail, so the next items chain to
                                        // it.
                                        lastTextLine = tailTextLine = previous;
                                        handled = true;
                                        foreach (var item in removed)
                                        {
                                            pos -= item.__x_xx_x__x_xx_xx_x_xxx.Length;
                                            item.Dispose();
                                        }
                                        __xxx__x_x_xxx__xxx__x__(gw, s_index + pos, out g_item, out segment, out pos_cnt);
                                        break;
                                    }
                                }

                                // handled means the line is finished. Otherwise control falls
                                // through to use the split result.
                                if (handled)
                                    break;
                            }

                            // The first split part stays on this line, and the rest of the chunk
                            // starts the next line at the new pos.
                            if (parts.Count > 0 && parts[0].Length > 0)
                            {
                                textLine = new _xxx__xxx_xx__xxx__x_xx(parts[0], g_item, format, new Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(paragraphId, offset + pos), segment._xx___xxx_x___x, segment._xx__x___xx_x__x___xx__x, realFontSize, lastTextLine, lineIndex, __xxxx_x_x_xxx_xx_____, __xxx_x____x___x__x__x_x, _xxx___xxxxxxx_____xx_, __xx__xx_xxxxxx_x__xx_._x_x__x_x_x_xx_xxxxxx___);
                                gt._x_xxxxx_x___xxxx__xx_x_(textLine, offset);
                                line._xx____xx_x___xx__x_x__(textLine);
                                lastTextLine = tailTextLine = textLine;
                                pos += parts[0].Length;
                                break;
                            }

                            // If the line already holds content, it ends here and the chunk is
                            // retried on a fresh line.
                            if (line.__x_x_x_x_xxx_x___xx__x != 0)
                                break;

                            // On an empty line where nothing fits, a diagnostic with a numeric
                            // code is logged and the whole chunk is placed anyway, overflowing, so
                            // that pos keeps advancing.
                            _x__x__xx_xxx_xx_xxxx.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x_x_xx__x_x___xx__x_xx_("|3?&>\u000C\u001DP\u001B\u0017ëé³óÒ\u0088ÊÛÍ°²ò¸\u008E\u0083Î\u009B\u0093pc{wG\u0007GF\u001C!/868F\u000C\u0010\u001Fçí¾·ßÁÈÚÔ¦è»¾¸Ä\u008D\u0087\u0095m(|slQN\\Z%g::|\u0002\u001C\u001E\u0011\u001B¦ëõòÎÜÂÒ\u009E±£ó»\u0085\u009E\u008E\u0098\u009E`\"", "áºå¼Û\u0091Ã\u001D"), Array.Empty<object>()), 7561);
                            textLine = new _xxx__xxx_xx__xxx__x_xx(chunk, g_item, format, new Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(paragraphId, offset + pos), segment._xx___xxx_x___x, segment._xx__x___xx_x__x___xx__x, realFontSize, lastTextLine, lineIndex, __xxxx_x_x_xxx_xx_____, __xxx_x____x___x__x__x_x, _xxx___xxxxxxx_____xx_, __xx__xx_xxxxxx_x__xx_._x_x__x_x_x_xx_xxxxxx___);
                            gt._x_xxxxx_x___xxxx__xx_x_(textLine, offset);
                            line._xx____xx_x___xx__x_x__(textLine);
                            lastTextLine = tailTextLine = textLine;
                            pos += chunk.Length;
                            break;
                        }

                        // Only the path where the chunk fits reaches this point, and it moves pos
                        // to the end of the segment.
                        pos = end;
                    }

                    if (pos >= text.Length)
                        break;

                    // Moving to the next segment updates g_item from it. pos_cnt increases even
                    // past gw.Count, and the end calculation then runs to the end of text.
                    if (pos_cnt < gw.Count)
                    {
                        g_item.___xx_x_xx_x_x_xxxx___x(gw[pos_cnt]);
                        segment = gw[pos_cnt];
                    }
                    pos_cnt++;
                    // The current line keeps filling unless the item carries one of the two flags.
                    // A flagged, non-empty item without the third flag ends the line.
                    if (!textLine.__xx__xxx_x___ && !textLine._xxx_x______xx_x__xx___)
                        continue;

                    if (!textLine._x_xx__x_xxxx_____x__xx_ && textLine.__x_xx_x__x_xx_xx_x_xxx.Length > 0)
                        break;
                }

                // The line is appended once the inner loop ends, whether or not it received items.
                lines.__xx_x_x_x___x____x___x_(line);

                if (pos >= text.Length)
                {
                    // A trailing item with this flag adds one more line at restIndent with an
                    // empty item, flagged the same way and given a line index one higher.
                    if (textLine.__xx__xxx_x___)
                    {
                        line = new ___x_xx__x_____xxx_x___(format, depth, kind, width, mode, line);
                        line._xxxxxxxxx___x_x___x__ += restIndent * ___x___xxx_x_xx__x_x__;
                        line._x____x_xx_x__xxxxx_xxx = rightIndent * ___x___xxx_x_xx__x_x__;
                        var emptyLine = new _xxx__xxx_xx__xxx__x_xx("", g_item, format, new Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(paragraphId, offset + pos), "", "", realFontSize, textLine, lineIndex + 1, __xxxx_x_x_xxx_xx_____, __xxx_x____x___x__x__x_x, _xxx___xxxxxxx_____xx_, __xx__xx_xxxxxx_x__xx_._x_x__x_x_x_xx_xxxxxx___);
                        emptyLine._x____x_x___x_xxxxx_xx = true;
                        line._xx____xx_x___xx__x_x__(emptyLine);
                        lines.__xx_x_x_x___x____x___x_(line);
                        break;
                    }

                    // Otherwise the last item itself gets the flag that the empty item carries in
                    // the other branch.
                    textLine._x____x_x___x_xxxxx_xx = true;
                    break;
                }

                lineIndex++;

                //做一层保护
                if (lastPos == pos && line.__x_x_x_x_xxx_x___xx__x == 0 && lastSegmentIndex == pos_cnt)
                {
                    // The count rises only when pos, pos_cnt and an empty line repeat from the
                    // previous line. The 11th such line in a row throws an exception whose message
                    // holds the inputs, pos, end, lineIndex and paragraph details, and any
                    // progress resets the count.
                    repeatCount++;
                    if (repeatCount > 10)
                    {
                        throw new Exception(string.Concat(new string[]
                        {
                            _x_x_xx__x_x___xx__x_xx_("ÇéæúøÀ\u008BÆÖà¦ª£½\u008D\u0089\u0094Øph}|hJE_\u0018H.(:{\0\u001B\u0015\u0016\u0015ìâôºÍÁÁÓ\u0093ä\u009F·¡\u0094Ýä", "\u0019c9Ë0éûl"),
                            text,
                            _x_x_xx__x_x___xx__x_xx_("ø", ""),
                            _x_x_xx__x_x___xx__x_xx_("\u0019\tçäøúÀÅÕà×¡¸»àÁ", "Õ;\u001BLñy\u0013h\t\u00061"),
                            string.Format("{0}", width),
                            _x_x_xx__x_x___xx__x_xx_("Ä\u0087\u009D\u009EhknzQMEWw5*,0.YJ", ""),
                            string.Format("{0}", paragraphId),
                            _x_x_xx__x_x___xx__x_xx_("", "Bìè-Jô\u0097}jù"),
                            string.Format("{0}", offset),
                            _x_x_xx__x_x___xx__x_xx_("", "\u0013å\u0096Eèù"),
                            string.Format("{0}", mode),
                            _x_x_xx__x_x___xx__x_xx_("\u0080", "ßÁ\u00A0^¯"),
                            _x_x_xx__x_x___xx__x_xx_("", "Â§oR\u0092þ|,û¡w\u001D"),
                            string.Format("{0}", defaultKind),
                            _x_x_xx__x_x___xx__x_xx_("\u000BVP3&,994\u0005\u0003\u001C(ôìä¡\u0082", "\u0095rÂ`¨ì\u00ADöB~-"),
                            string.Format("{0}", noWrap),
                            _x_x_xx__x_x___xx__x_xx_("¿ÅØÆü°¦¥§\u0092\u008C\u0082\u0096ªmz*7", ""),
                            string.Format("{0}", pos),
                            _x_x_xx__x_x___xx__x_xx_("ç«»¸°\u008F\u0080\u008DeimpLLY\u000B\u0018", ""),
                            string.Format("{0}", end),
                            _x_x_xx__x_x___xx__x_xx_("", ""),
                            string.Format("{0}", lineIndex),
                            _x_x_xx__x_x___xx__x_xx_("y", ""),
                            _x_x_xx__x_x___xx__x_xx_("B^^U`+';9C\u001E\u0014\0\u000B¼\u0087", "X\u00ADhµ\u0080ÅÏ"),
                            _xxx___xxxxxxx_____xx_.__x_x__xx_xxxxxxx__xxx(paragraphId),
                            _x_x_xx__x_x___xx__x_xx_("\u0007", "å%»FÑo4\u0096%\u001B")
                        }));
                    }
                }
                else
                {
                    repeatCount = 0;
                }
                lastPos = pos;
                lastSegmentIndex = pos_cnt;
            }

            // The final pass runs only when the paragraph has wfs. It walks backwards from
            // tailTextLine through predecessors, skipping items with any of the three flags or
            // with their own color already set (not SKColor.Empty).
            if (wfs != null)
            {
                var wfsInfo = wfs.____xxx___x_______x_xxx();
                // In the paragraph that matches wfs's stored id, each eligible item first gets the
                // default, which is then replaced by the first value available: the first value,
                // then the second when mode is 1, then the third. With mode 2 and only the second
                // value set, the default remains.
                if (wfs._x_x__x____xxxx___xxx__x == paragraphId)
                {
                    for (var n = tailTextLine; n != null; n = n.___xxx____x______x___x)
                    {
                        if (n._xxxx_xxxxxx_x_x______x_ || n.__xxx__xx_xx_x_x_xx_x_xx || n.__xx__xxx_xx_x_xxx___xx_ || n._xxxxxxx___xx__xx_x_xx != SKColor.Empty)
                            continue;
                        n.__x_x_xx_______xxxxxx__x = __xxxx_x_x_xxx_xx_____.__x_x_xx_x_x___x___x_xx;
                        if (wfsInfo == null)
                            continue;
                        if (wfsInfo.__xxxxxx_xx_xx___xxx__x_.HasValue)
                        {
                            n.__x_x_xx_______xxxxxx__x = wfsInfo.__xxxxxx_xx_xx___xxx__x_.Value;
                        }
                        else if (mode == 1 && wfsInfo._x_____x_xx__x_x___x_x.HasValue)
                        {
                            n.__x_x_xx_______xxxxxx__x = wfsInfo._x_____x_xx__x_x___x_x.Value;
                        }
                        else if (wfsInfo._x______xxx__xx_x___xx_.HasValue)
                        {
                            n.__x_x_xx_______xxxxxx__x = wfsInfo._x______xxx__xx_x___xx_.Value;
                        }
                    }
                }
                else if (wfsInfo != null && wfsInfo._x______xxx__xx_x___xx_.HasValue)
                {
                    // In other paragraphs items change only when the third value exists, and mode
                    // 1 prefers the second value when it is present.
                    for (var n = tailTextLine; n != null; n = n.___xxx____x______x___x)
                    {
                        if (n._xxxx_xxxxxx_x_x______x_ || n.__xxx__xx_xx_x_x_xx_x_xx || n.__xx__xxx_xx_x_xxx___xx_ || n._xxxxxxx___xx__xx_x_xx != SKColor.Empty)
                            continue;
                        if (mode == 1 && wfsInfo._x_____x_xx__x_x___x_x.HasValue)
                            n.__x_x_xx_______xxxxxx__x = wfsInfo._x_____x_xx__x_x___x_x.Value;
                        else
                            n.__x_x_xx_______xxxxxx__x = wfsInfo._x______xxx__xx_x___xx_.Value;
                    }
                }
            }
            // The result can hold more lines than were counted by lineIndex, because of the extra
            // empty trailing line.
            return lines;
        }

        /// <summary>
        /// Outputs the first and last line indexes under the viewport rectangle, or 0 and 0 when
        /// the flag is off.
        /// </summary>
        private void _xxxx_x_x__x____xxxxx__(out int minLine, out int maxLine)
        {
            if (!____x_x_xxx_xxxxxxxxxx__)
            {
                minLine = maxLine = 0;
            }
            else
            {
                var r = _xx___x_x_x__xxx_x___xxx._xx_xxx____xxx_____();
                float maxdy = 0;
                // The top and bottom edges are mapped by the same lookup; the maxdy it outputs is
                // discarded.
                minLine = _x___x__x_x_xx__x__xx__._xxx___________xx__xx_x_(r.Top, out maxdy, false);
                maxLine = _x___x__x_x_xx__x__xx__._xxx___________xx__xx_x_(r.Bottom, out maxdy, false);
            }
        }

        /// <summary>
        /// 重新初始化可视区域缓冲区图层数据
        /// </summary>
        private void _xx___xx__xxxx_x__x__()
        {
            // Returns without doing anything unless both flags are set and the target object is
            // non-null.
            if (!____x_x_xxx_xxxxxxxxxx__ || ____x____xx_xxx__x__x_ == null || !___x____x_x__x__x____x_x)
            {
                return;
            }

            _xxxx_x_x__x____xxxxx__(out var minl, out var maxl);
            // The range is inclusive at both ends, so a viewport within a single line still visits
            // that line.
            for (var l = minl; l <= maxl; l++)
            {
                // ls holds groups of lines at index l; null or empty results are skipped.
                var ls = _x___x__x_x_xx__x__xx__.__x__x_xxxxx_x_x__x_x__x(l, true);
                if (ls != null && ls.Count > 0)
                {
                    foreach (var temp in ls)
                    {
                        // changed is tracked per group, so row l can be redrawn once for each
                        // group that changed.
                        var changed = false;
                        var sw = new System.Diagnostics.Stopwatch();
                        foreach (___x_xx__x_____xxx_x___ i in temp)
                        {
                            // Lines with this flag are skipped and get no update.
                            if (i._xx__xxxx_x__xx___x_xxx)
                                continue;

                            sw.Restart();
                            // The update runs through the delegate, and changed is ORed with its
                            // result, so a single line reporting true marks the whole group.
                            _xx___x_x_x__xxx_x___xxx.____xx_xxx__x_xx___x_x_(() =>
                            {
                                changed |= i.__x_xxx_xxxx__xxxx___xxx(____x____xx_xxx__x__x_, ____xx_x__xxx__x_xxxx_xx);
                            });
                            // Pauses for three times the milliseconds measured since the restart;
                            // for example, 4 ms gives a 12 ms sleep. The value is cast to int
                            // before it is multiplied.
                            Thread.Sleep((int)sw.ElapsedMilliseconds * 3);
                        }
                        if (changed)
                        {
                            // Redraws row l, passing false and 0.
                            _xx__x_x_x__x__xxx__xxx_(l, false, 0f);
                        }
                    }
                }
            }
        }
    }
}
