/*
 * Lays out one paragraph's text as a list of line objects. It cuts the text into pieces that never
 * cross a run boundary and places them on the current line while they fit. When a piece does not
 * fit, it splits the piece or walks back over pieces already placed to find a legal break point.
 * Throughout, `pos`, `runIndex`, `format` and `currentRun` must describe the same text position,
 * so every rewind of `pos` is followed by a fresh run lookup through `_x___x_x_xxx_xx____x__x`.
 * After layout, pieces are linked backwards through their previous-piece property, and a final
 * pass walks that chain to set fallback colors. The other two methods compute the visible line
 * range and refresh each visible line, pausing in proportion to the time each refresh took.
 */
using Ixlerio._x_x_xx__x__x_xxxxx___;
using Ixlerio.__x__xxxxx__xxxxxx___._x___x_x_xx____xxx____;
using Ixlerio.__x__xxxxx__xxxxxx___.__xx___xxxx_x_x___x___;
using Ixlerio._x_x_x_xx_x_xxx____xxx._xxx__xx___x___xx___x;
using Ixlerio._x___x_x_xxx_x____xx___;
using Ixlerio._xxxxxxx_x____xx______;
using Ixlerio.____x___x_x_x__x___x__;
using Ixlerio.____x___x_x_x__x_xx___;
using Ixlerio._x___xx_x___xxxx__x__._x___xx_x__x__x_xxxx_;
using Ixlerio._x___xx_x___xxxx__x__.__x____x_______x__xx_;
using Ixlerio._x___xx_x___xxxx__x__.__x__x_______x_____xx;
using Ixlerio._x___xx_x___xxxx__x__._xxx__x_____x__xxx_xx;
using Ixlerio.____x__x__xxxxxxx____.__x__x_____x_x___x___;
using Ixlerio.__xx_x___x__x_____x_x_._xxxxx__x__xx_x___x__;
using Ixlerio.__xx_x___x__x_____x_x_._x___xxx_xxxx_x__xx__;
using Ixlerio.___x___xx_x__x_x__x__._x___x_x___x________;
using Ixlerio._xx__x___xxx_x___x___;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using WelreLio;

namespace Ixlerio._x___x_x____x___x____x__
{
    public partial class _xxxxxxx__xxx_x_x_xx_xx
    {
        /// <summary>
        /// Returns the laid-out lines for `text`. `maxWidth` bounds each line unless `noWrap` is
        /// set. `textOffset` is added to every piece position. `markIndex` of -1 means no mark.
        /// Throws if more than ten lines in a row make no progress.
        /// </summary>
        public _xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x> _x__x__xx____xxx____x__x(string text, string prefix, string suffix, int maxWidth, int paragraphIndex, int textOffset, int level, __xxxx____x_xxx____x defaultAlignment, bool noWrap, int markIndex)
        {
            bool splitFailed = false;
            // When formatting is off, the block kind stays Normal and the indent, marker and
            // hanging values all stay zero.
            bool useFormatting = ____xxx_x___x____x_x__._xxxxx__xxx_x____xx_xx_x;
            bool isCode = ____xxx_x___x____x_x__.__xx_x__x___x_x___xx_x(paragraphIndex);
            bool isContinued = ____xxx_x___x____x_x__._x__xxx___x___xx____x_x_(paragraphIndex);
            int indentLevel = 0;
            int markerLength = 0;
            __xxxx____x_xxx____x alignment = __xxxx____x_xxx____x.Default;
            ParagraphBlockType blockKind;
            if (useFormatting)
            {
                // Code paragraphs skip detection, so their alignment stays Default and their
                // indent level and marker length stay 0.
                blockKind = isCode ? ParagraphBlockType.Code : ____xxx_xx_____x_x_x_x__._xxx__x_x__x__xxxx__x__(text, isContinued, out alignment, out indentLevel, out markerLength, out int markerCount, new Func<ParagraphBlockType, __xxxx____x_xxx____x>(_xxxx___x__x__xx_xx.______xx____xxxx_x_x_x_));
            }
            else
            {
                blockKind = ParagraphBlockType.Normal;
            }
            // A Default alignment from detection falls back to the caller's alignment.
            if (alignment == __xxxx____x_xxx____x.Default)
            {
                alignment = defaultAlignment;
            }
            float scale = 1f;
            ___________xxxxx_x_x_xxx paragraphStyle = _xxx___xx_xx_x_x_xxxxxxx?.____xx__xxx_x__x__xxx(paragraphIndex);
            if (paragraphStyle != null)
            {
                scale = paragraphStyle.__valleren______xx;
            }
            // Rounds to nearest: a base of 11 at scale 1.5 gives 16.5 + 0.5 = 17.0, truncated to
            // 17.
            int scaledSize = (int)(__x_xxx_x___xx___x__xx_ * scale + 0.5f);
            // Builds the formatting runs for the text. The mark argument passes -1 unless both
            // `markIndex` is set and the flag checked in the argument allows it.
            List<__x___x_x_xxxxxxxxx__> runs = ____xxx_xx_____x_x_x_x__._x_x__xxx___xx_xx__x___x(text, prefix, suffix, blockKind, indentLevel, markerLength, ____xxx_x___x____x_x__._xxx__xx___xxx___xx__x, ____xxx_x___x____x_x__.___x_xx__xxxxxxx__xx_xx_ != ___xx_x___xx_xx___xx___._xxxxx_____x_x___xx__x_x, markIndex != -1, _xxxx___x__x__xx_xx._x_x___x_xx_xxx___xx__x_ ? markIndex : -1);
            // Run start positions count from a string in which `text` begins at `prefix.Length +
            // 1`. `runBase` converts them back: with prefix "ab", `runBase` is 3, so a run
            // starting at 10 maps to text index 7.
            __xx___xxxx____xxx_xx___ runMap = new __xx___xxxx____xxx_xx___(runs, prefix.Length + 1, text.Length);
            int runBase = prefix.Length + 1;
            // Sets `format`, `currentRun` and `runIndex` for text index 0.
            _x___x_x_xxx_xx____x__x(runs, runBase, out __xx_x_xxx_____x__x_xx format, out __x___x_x_xxxxxxxxx__ currentRun, out int runIndex);
            // Counts the leading characters (the marker plus whatever the helper counts after it)
            // whose width is hung into the left margin. The count is zero for code, unformatted or
            // continued paragraphs.
            int hangingChars = (isCode || !useFormatting || isContinued) ? 0 : (____xxx_xx_____x_x_x_x__.__xx__x__xx_xx_xx_xx(text.Substring(markerLength)) + markerLength);
            float firstIndent = 0f;
            float restIndent = 0f;
            float rightIndent = 0f;
            if (useFormatting)
            {
                // Indents come back unscaled and are multiplied by the paragraph scale. They are
                // later multiplied again by `_xx____x__x___xxx_xxx` when applied to a line.
                ____xxx_xx_____x_x_x_x__.__xx_x____x_xxxx_xxx(blockKind, ____xxx_xx_____x_x_x_x__.__xxxx__x_x_xxx_x_x__xxx(text), indentLevel, isContinued, out firstIndent, out restIndent, out rightIndent);
                firstIndent *= scale;
                restIndent *= scale;
                rightIndent *= scale;
            }
            _xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x> lines = new _xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x>();
            // `pos` is the text index of the next unplaced character. `lastPos`, `lastRunIndex`
            // and `stuckCount` detect lines that make no progress.
            int pos = 0;
            int lastPos = -1;
            int lastRunIndex = -1;
            int stuckCount = 0;
            int lineNumber = 0;
            // Each new piece is linked to `previous`, which forms the backward chain used for
            // break tests and the color pass. `lastPlaced` is where that pass starts.
            _xx_x_xx_x____xxx_xxxxxx previous = null;
            _xx_x_xx_x____xxx_xxxxxx lastPlaced = null;
            while (true)
            {
                // Each line is given the line before it, or null for the first line.
                ____xx_x___xxxxx_x___x_x line = new ____xx_x___xxxxx_x___x_x(blockKind, indentLevel, alignment, maxWidth, level, lines._x____xxxx__xxxxx__x_xx == 0 ? null : lines[lines._x____xxxx__xxxxx__x_xx - 1]);
                bool indented = false;
                float available = maxWidth;
                _xx_x_xx_x____xxx_xxxxxx glyph = null;
                int end;
                // Fills one line piece by piece. Each exit either ends the line or ends the text.
                while (true)
                {
                    // A piece runs from `pos` to the next run start, clamped to the text length,
                    // so a piece never straddles two runs.
                    end = text.Length;
                    if (runIndex < runs.Count)
                    {
                        int runStart = runs[runIndex].__xxx_xxxxxxxxxx__x____ - runBase;
                        if (runStart < text.Length)
                        {
                            end = runStart;
                        }
                    }
                    // A zero-length span only creates a piece when the line has none yet.
                    // Otherwise the loop just advances to the next run.
                    if (end != pos || glyph == null)
                    {
                        string piece = text.Substring(pos, end - pos);
                        glyph = new _xx_x_xx_x____xxx_xxxxxx(piece, format, blockKind, new _xx___x_xx_x_x__xxxxxxx(paragraphIndex, textOffset + pos), currentRun._xxxxx_x___xxxxxx_xxx__, currentRun._x___xxx______x__xxxx_xx, scaledSize, previous, lineNumber, __x_xx___x_xx_x__x__, _x__x__xxxx_xxxxx_xxx_xx, ____xxx_x___x____x_x__, _xxxx___x__x__xx_xx._xx_xxxxx____x_____x_xxx);
                        // Registers the new piece with the run map. Every piece kept on a line is
                        // registered this way.
                        runMap.____xxx___xx__x___xx__x(glyph, textOffset);
                        // Indents are applied once per line, on its first piece. The first-line
                        // indent is used only when the line starts at text index 0.
                        if (!indented)
                        {
                            indented = true;
                            if (pos == 0)
                            {
                                line._________x___x___xx_x__ += firstIndent * _xx____x__x___xxx_xxx;
                            }
                            else
                            {
                                line._________x___x___xx_x__ += restIndent * _xx____x__x___xxx_xxx;
                            }
                            line.__xxxx____x__x__x_x____x = rightIndent * _xx____x__x___xxx_xxx;
                            available -= line._________x___x___xx_x__ + line.__xxxx____x__x__x_x____x;
                            // Clamps `available` to a minimum so a very narrow width still leaves
                            // room to place text.
                            if (available < _xx_____x_x__x_x_xxx___x.____xx_x_x____x__xxxx__x)
                            {
                                available = _xx_____x_x__x_x_xxx___x.____xx_x_x____x__xxxx__x;
                            }
                        }
                        // Hanging characters are consumed across pieces. For example, with 3 to
                        // hang and a first piece "1." (length 2), 2 are hung now and 1 on the next
                        // piece. Each hung width is moved out of the left margin and added back to
                        // `available`.
                        if (hangingChars > 0)
                        {
                            int count = Math.Min(glyph.____xx_xxx_xx_x__x_xx_x_.Length, hangingChars);
                            float shift = __x_xxx___x__xxx_x___(glyph, line, count);
                            available += shift;
                            line._________x___x___xx_x__ -= shift;
                            line.___x__xxxx_x_x____xx__ += shift;
                            hangingChars -= count;
                        }
                        // The width helper is called with -1 as the count, unlike the hanging call
                        // above, which passes a character count.
                        float width = __x_xxx___x__xxx_x___(glyph, line, -1);
                        // `noWrap` places every piece on the line regardless of width.
                        if (width <= available || noWrap)
                        {
                            line._xx__xxx___xxx_xx__x_x_(glyph);
                            previous = lastPlaced = glyph;
                            available -= width;
                        }
                        else
                        {
                            // `parts[0]` is the leading part that fits in `available`.
                            // `unsplittable` reports whether the helper could split the piece at
                            // all.
                            List<string> parts = _xxxx__xxxx____x_x__x_(glyph, available, true, out bool unsplittable);
                            bool startsBreak = glyph.___x__x_x_x___x__xx__x_x;
                            // The piece counts as unsplittable if nothing usable fits, or if the
                            // part that fits is the whole piece and that piece is a single
                            // character.
                            bool cannotSplit = unsplittable || parts.Count == 0 || parts[0] == "" || (parts[0] == glyph.____xx_xxx_xx_x__x_xx_x_ && glyph.____xx_xxx_xx_x__x_xx_x_.Length == 1);
                            // The measured piece is disposed here. Every path below builds a new
                            // piece object rather than reusing this one.
                            glyph.Dispose();
                            // Backtracking is tried only when the line already holds pieces and
                            // its last piece does not have the flag tested here.
                            if (line._x_x_x___x__xx_xx_____x != null && cannotSplit && !line._x_x_x___x__xx_xx_____x.___xx__x____xx____x___x_ && line._x__x_xx____x___xxxxxxx_ > 0)
                            {
                                // A piece with this prefix is replaced by a one-character marker
                                // piece. `pos` moves past one character and the line ends, so the
                                // rest of the piece goes to the next line.
                                if (piece.StartsWith(_x_x_x__x_xx_x___xx_x_x_("\u0001", "fx$\u001EÄ\u0094"), StringComparison.OrdinalIgnoreCase))
                                {
                                    _xx_x_xx_x____xxx_xxxxxx marker = new _xx_x_xx_x____xxx_xxxxxx(_x_x_x__x_xx_x___xx_x_x_("\u0004", ""), format, blockKind, new _xx___x_xx_x_x__xxxxxxx(paragraphIndex, textOffset + pos), null, null, scaledSize, line._x_x_x___x__xx_xx_____x, lineNumber, __x_xx___x_xx_x__x__, _x__x__xxxx_xxxxx_xxx_xx, ____xxx_x___x____x_x__, _xxxx___x__x__xx_xx._xx_xxxxx____x_____x_xxx);
                                    runMap.____xxx___xx__x___xx__x(marker, textOffset);
                                    line._xx__xxx___xxx_xx__x_x_(marker);
                                    previous = marker;
                                    pos++;
                                    break;
                                }
                                // A break before this piece is allowed if it starts a break, or if
                                // there is no previous piece, or the previous piece is empty or
                                // flagged. Otherwise the last character of the previous piece and
                                // the first character of this one decide.
                                bool canBreak = startsBreak || previous == null || previous.____xx_xxx_xx_x__x_xx_x_.Length == 0 || previous.___x__x_x_x___x__xx__x_x;
                                if (!canBreak)
                                {
                                    char lastChar = previous.____xx_xxx_xx_x__x_xx_x_[previous.____xx_xxx_xx_x__x_xx_x_.Length - 1];
                                    char firstChar = piece[0];
                                    canBreak = WelreLio.__xxxx_xxx_x_x_x___x_x.___x_xxxx__x_x____x__x_x._xxx__xx_x___x_xx_x_x_xx(lastChar, firstChar);
                                }
                                if (canBreak)
                                {
                                    // Ending the line here leaves `pos` unchanged, so the whole
                                    // piece starts the next line.
                                    break;
                                }
                                bool done = false;
                                bool breakBefore = false;
                                bool restore = false;
                                // Collects pieces removed from the end of the line, newest first,
                                // so they can be put back or accounted for in `pos`.
                                List<_xx_x_xx_x____xxx_xxxxxx> popped = new List<_xx_x_xx_x____xxx_xxxxxx>();
                                _xx_x_xx_x____xxx_xxxxxx candidate;
                                while (true)
                                {
                                    // Removes the last piece from the line. A null result means
                                    // the line is empty, so the removed pieces are restored.
                                    candidate = line._x___xxxxx_xx____x_xxx_();
                                    if (candidate == null)
                                    {
                                        restore = true;
                                        break;
                                    }
                                    popped.Add(candidate);
                                    // Pieces that are neither flagged nor equal to this specific
                                    // text are removed and skipped, and the walk continues further
                                    // back.
                                    if (!candidate.___x__x___x___xx_x_x_ && candidate.____xx_xxx_xx_x__x_xx_x_ != _x_x_x__x_xx_x___xx_x_x_("õ", ""))
                                    {
                                        continue;
                                    }
                                    // Tries to cut the candidate before its last character.
                                    // `splitFailed` is passed by reference and read right after
                                    // the call.
                                    string head = WelreLio.__xxxx_xxx_x_x_x___x_x.___x_xxxx__x_x____x__x_x._x_x______x__xxxxx___(candidate.____xx_xxx_xx_x__x_xx_x_, candidate.____xx_xxx_xx_x__x_xx_x_.Length - 1, true, ref splitFailed);
                                    if (!splitFailed)
                                    {
                                        previous = candidate.________xxx_xx_xx_xx_xx_;
                                        done = true;
                                        // `pos` is rewound by the length of every removed piece.
                                        // For example, at 10 with removed "abc" and "de", `pos`
                                        // becomes 5. A head of "ab" is then placed at 5, leaving
                                        // `pos` at 7.
                                        foreach (_xx_x_xx_x____xxx_xxxxxx removed in popped)
                                        {
                                            pos -= removed.____xx_xxx_xx_x__x_xx_x_.Length;
                                            removed.Dispose();
                                        }
                                        // The run state is looked up at the position just after
                                        // the head, before the head piece is built.
                                        _x___x_x_xxx_xx____x__x(runs, runBase + pos + head.Length, out format, out currentRun, out runIndex);
                                        glyph = new _xx_x_xx_x____xxx_xxxxxx(head, format, blockKind, new _xx___x_xx_x_x__xxxxxxx(paragraphIndex, textOffset + pos), currentRun._xxxxx_x___xxxxxx_xxx__, currentRun._x___xxx______x__xxxx_xx, scaledSize, previous, lineNumber, __x_xx___x_xx_x__x__, _x__x__xxxx_xxxxx_xxx_xx, ____xxx_x___x____x_x__, _xxxx___x__x__xx_xx._xx_xxxxx____x_____x_xxx);
                                        runMap.____xxx___xx__x___xx__x(glyph, textOffset);
                                        line._xx__xxx___xxx_xx__x_x_(glyph);
                                        previous = lastPlaced = glyph;
                                        pos += head.Length;
                                        break;
                                    }
                                    // A candidate with this prefix is rewound like the case above
                                    // and then replaced by a single comma piece. `pos` moves
                                    // forward one character and the line ends.
                                    if (candidate.____xx_xxx_xx_x__x_xx_x_.StartsWith(_x_x_x__x_xx_x___xx_x_x_("ã", "¤Çú\\Ç\u0084\u0083\rY"), StringComparison.OrdinalIgnoreCase))
                                    {
                                        done = true;
                                        foreach (_xx_x_xx_x____xxx_xxxxxx removed in popped)
                                        {
                                            pos -= removed.____xx_xxx_xx_x__x_xx_x_.Length;
                                            removed.Dispose();
                                        }
                                        // The run lookup uses `pos + 1`, the position after the
                                        // one-character comma piece.
                                        _x___x_x_xxx_xx____x__x(runs, runBase + pos + 1, out format, out currentRun, out runIndex);
                                        _xx_x_xx_x____xxx_xxxxxx comma = new _xx_x_xx_x____xxx_xxxxxx(_x_x_x__x_xx_x___xx_x_x_(",", ""), format, blockKind, new _xx___x_xx_x_x__xxxxxxx(paragraphIndex, textOffset + pos), null, null, scaledSize, line._x_x_x___x__xx_xx_____x, lineNumber, __x_xx___x_xx_x__x__, _x__x__xxxx_xxxxx_xxx_xx, ____xxx_x___x____x_x__, _xxxx___x__x__xx_xx._xx_xxxxx____x_____x_xxx);
                                        runMap.____xxx___xx__x___xx__x(comma, textOffset);
                                        line._xx__xxx___xxx_xx__x_x_(comma);
                                        previous = comma;
                                        pos++;
                                        break;
                                    }
                                    // Backtracking stops, and the removed pieces are restored,
                                    // once the remaining line is empty or its last piece has the
                                    // blocking flag.
                                    if (line._x_x_x___x__xx_xx_____x == null || line._x_x_x___x__xx_xx_____x.___xx__x____xx____x___x_ || line._x__x_xx____x___xxxxxxx_ <= 0)
                                    {
                                        restore = true;
                                        break;
                                    }
                                    // Applies the same break-before test as for the original
                                    // piece, this time between the candidate and the piece linked
                                    // before it.
                                    canBreak = candidate.___x__x_x_x___x__xx__x_x || candidate.________xxx_xx_xx_xx_xx_ == null || candidate.________xxx_xx_xx_xx_xx_.____xx_xxx_xx_x__x_xx_x_.Length == 0 || candidate.________xxx_xx_xx_xx_xx_.___x__x_x_x___x__xx__x_x;
                                    if (!canBreak)
                                    {
                                        char lastChar = candidate.________xxx_xx_xx_xx_xx_.____xx_xxx_xx_x__x_xx_x_[candidate.________xxx_xx_xx_xx_xx_.____xx_xxx_xx_x__x_xx_x_.Length - 1];
                                        char firstChar = candidate.____xx_xxx_xx_x__x_xx_x_[0];
                                        canBreak = WelreLio.__xxxx_xxx_x_x_x___x_x.___x_xxxx__x_x____x__x_x._xxx__xx_x___x_xx_x_x_xx(lastChar, firstChar);
                                    }
                                    if (canBreak)
                                    {
                                        breakBefore = true;
                                        break;
                                    }
                                }
                                // Breaking before the candidate drops the candidate and every
                                // later piece from this line. `pos` is rewound to the candidate's
                                // start and the run state is recomputed there, so those pieces are
                                // rebuilt on the next line.
                                if (breakBefore)
                                {
                                    previous = candidate.________xxx_xx_xx_xx_xx_;
                                    done = true;
                                    foreach (_xx_x_xx_x____xxx_xxxxxx removed in popped)
                                    {
                                        pos -= removed.____xx_xxx_xx_x__x_xx_x_.Length;
                                        removed.Dispose();
                                    }
                                    _x___x_x_xxx_xx____x__x(runs, runBase + pos, out format, out currentRun, out runIndex);
                                    lastPlaced = previous;
                                }
                                // Puts the removed pieces back in their original order, because
                                // `popped` holds them newest first.
                                if (restore)
                                {
                                    popped.Reverse();
                                    foreach (_xx_x_xx_x____xxx_xxxxxx restored in popped)
                                    {
                                        line._xx__xxx___xxx_xx__x_x_(restored);
                                    }
                                }
                                // If backtracking did not end the line, the code falls through to
                                // place the fitting part or to force the piece onto the line.
                                if (done)
                                {
                                    break;
                                }
                            }
                            // Places the part that fits. The remainder of the piece starts the
                            // next line.
                            if (parts.Count > 0 && parts[0].Length > 0)
                            {
                                glyph = new _xx_x_xx_x____xxx_xxxxxx(parts[0], format, blockKind, new _xx___x_xx_x_x__xxxxxxx(paragraphIndex, textOffset + pos), currentRun._xxxxx_x___xxxxxx_xxx__, currentRun._x___xxx______x__xxxx_xx, scaledSize, previous, lineNumber, __x_xx___x_xx_x__x__, _x__x__xxxx_xxxxx_xxx_xx, ____xxx_x___x____x_x__, _xxxx___x__x__xx_xx._xx_xxxxx____x_____x_xxx);
                                runMap.____xxx___xx__x___xx__x(glyph, textOffset);
                                line._xx__xxx___xxx_xx__x_x_(glyph);
                                previous = lastPlaced = glyph;
                                pos += parts[0].Length;
                                break;
                            }
                            // Nothing fits on a line that already has pieces, so the line ends and
                            // the piece is retried on a fresh line.
                            if (line._x__x_xx____x___xxxxxxx_ != 0)
                            {
                                break;
                            }
                            // Nothing fits even on an empty line. The code logs under code 7571
                            // and places the whole piece anyway so layout still advances.
                            _xx____xx__xx__x_x___xxx.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_x__x_xx_x___xx_x_x_("¥\u0098\u0086\u0089fde8sOCQ\u001B+:p23\u0015\u0018\nZàæë¶óËßÚÐ®\u00A0î¼¯Ã\u0088\u0094\u0091n`.txGOU\u0016\u001F\u0007)02\u000C\u000EP\u0003\u0016à¬õïÍÄ\u008FÅØµ¾··\u0083\u0082Î\u0081\u0093$jdvIC\u000ES]*&$*:F\u0019\u001B[ãíæöðÆÉ\u009D", "\u00A0é,0dDq"), Array.Empty<object>()), 7571);
                            glyph = new _xx_x_xx_x____xxx_xxxxxx(piece, format, blockKind, new _xx___x_xx_x_x__xxxxxxx(paragraphIndex, textOffset + pos), currentRun._xxxxx_x___xxxxxx_xxx__, currentRun._x___xxx______x__xxxx_xx, scaledSize, previous, lineNumber, __x_xx___x_xx_x__x__, _x__x__xxxx_xxxxx_xxx_xx, ____xxx_x___x____x_x__, _xxxx___x__x__xx_xx._xx_xxxxx____x_____x_xxx);
                            runMap.____xxx___xx__x___xx__x(glyph, textOffset);
                            line._xx__xxx___xxx_xx__x_x_(glyph);
                            previous = lastPlaced = glyph;
                            pos += piece.Length;
                            break;
                        }
                        // The whole piece fitted, so `pos` moves to the run boundary.
                        pos = end;
                    }
                    if (pos >= text.Length)
                    {
                        break;
                    }
                    // Moves to the next run. `format` takes that run's attributes and `runIndex`
                    // advances even when it is already past the last run.
                    if (runIndex < runs.Count)
                    {
                        format._____x____xxxx___x______(runs[runIndex]);
                        currentRun = runs[runIndex];
                    }
                    runIndex++;
                    // The last piece's flags decide the line's fate. With neither of the first two
                    // flags, filling continues. Otherwise the line ends, unless the third flag is
                    // set or the piece is empty.
                    if (!glyph._x____x_x_xxxx___xxx_xx && !glyph.______x_x_x__xx_xxx___)
                    {
                        continue;
                    }
                    if (!glyph.__x___xx__x__x__xxxx_x_x && glyph.____xx_xxx_xx_x__x_xx_x_.Length > 0)
                    {
                        break;
                    }
                }
                lines.____x_x_xxxx__x_x____xx(line);
                // When the text is used up and the last piece has this flag, one more line is
                // added. It carries the rest indent and an empty end piece numbered `lineNumber +
                // 1`. Otherwise the last piece itself is marked as the end.
                if (pos >= text.Length)
                {
                    if (glyph._x____x_x_xxxx___xxx_xx)
                    {
                        line = new ____xx_x___xxxxx_x___x_x(blockKind, indentLevel, alignment, maxWidth, level, line);
                        line._________x___x___xx_x__ += restIndent * _xx____x__x___xxx_xxx;
                        line.__xxxx____x__x__x_x____x = rightIndent * _xx____x__x___xxx_xxx;
                        _xx_x_xx_x____xxx_xxxxxx endGlyph = new _xx_x_xx_x____xxx_xxxxxx("", format, blockKind, new _xx___x_xx_x_x__xxxxxxx(paragraphIndex, textOffset + pos), "", "", scaledSize, glyph, lineNumber + 1, __x_xx___x_xx_x__x__, _x__x__xxxx_xxxxx_xxx_xx, ____xxx_x___x____x_x__, _xxxx___x__x__xx_xx._xx_xxxxx____x_____x_xxx);
                        endGlyph._______xxxxxx__x__x = true;
                        line._xx__xxx___xxx_xx__x_x_(endGlyph);
                        lines.____x_x_xxxx__x_x____xx(line);
                        break;
                    }
                    glyph._______xxxxxx__x__x = true;
                    break;
                }
                lineNumber++;
                // A line makes no progress when `pos` and `runIndex` are unchanged and the line
                // holds no pieces. More than ten such lines in a row raise an exception describing
                // the inputs and the current positions.
                if (lastPos == pos && line._x__x_xx____x___xxxxxxx_ == 0 && lastRunIndex == runIndex)
                {
                    stuckCount++;
                    if (stuckCount > 10)
                    {
                        throw new Exception(string.Concat(new string[]
                        {
                            _x_x_x__x_xx_x___xx_x_x_("", "ÊcVÙ4qayÎ["),
                            text,
                            _x_x_x__x_xx_x___xx_x_x_("í", ""),
                            _x_x_x__x_xx_x___xx_x_x_("", "³NÐ\u0010VÒ\u008EçñÜ.A"),
                            string.Format("{0}", maxWidth),
                            _x_x_x__x_xx_x___xx_x_x_("", "×<-m?îùð5÷¢\u0090\u008C"),
                            string.Format("{0}", paragraphIndex),
                            _x_x_x__x_xx_x___xx_x_x_("", "ëc\u001Bì*"),
                            string.Format("{0}", textOffset),
                            _x_x_x__x_xx_x___xx_x_x_("", "\u0093dïVy\u009FKB?"),
                            string.Format("{0}", level),
                            _x_x_x__x_xx_x___xx_x_x_("\u001C", "a<FX"),
                            _x_x_x__x_xx_x___xx_x_x_("¶¼\u0086\u0086\u009B\u0099\u0088N~amIAGV]7#>6eF", ""),
                            string.Format("{0}", defaultAlignment),
                            _x_x_x__x_xx_x___xx_x_x_("s>\u0008\u001B\u000E\u0014\u0011áÜýëÄðÜÔÌùê", "¸Ò\u00961A"),
                            string.Format("{0}", noWrap),
                            _x_x_x__x_xx_x___xx_x_x_("Þexf\\PFEGr,\"6\n\u000E\u001BUV", ""),
                            string.Format("{0}", pos),
                            _x_x_x__x_xx_x___xx_x_x_("?CCPh'8%20\u0006\t#\u0015ò²¯", "\u0087%\u0018Z©÷"),
                            string.Format("{0}", end),
                            _x_x_x__x_xx_x___xx_x_x_("K\0\u0016÷Éûø¦\u0083", "\u000Bá\u009Aã1ÐÎ"),
                            string.Format("{0}", lineNumber),
                            _x_x_x__x_xx_x___xx_x_x_("¾", ""),
                            _x_x_x__x_xx_x___xx_x_x_("ìäôó\u0086ÁÝÕ§é¤²¦\u0091Öù", "ÛéÕîþ\u000C µ&\u0082"),
                            ____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(paragraphIndex),
                            _x_x_x__x_xx_x___xx_x_x_("3", "")
                        }));
                    }
                }
                else
                {
                    stuckCount = 0;
                }
                lastPos = pos;
                lastRunIndex = runIndex;
            }
            // Walks the backward chain from `lastPlaced` until it reaches null. Pieces with any of
            // the three tested flags, or with a color already set, are left alone.
            if (paragraphStyle != null)
            {
                _xxxxxx_x__x__________x_ colors = paragraphStyle._xxxxxx__xx__xxx__x_x();
                // For the paragraph matching the style's index, each eligible piece first gets the
                // default color. The first available style color then overrides it, and the second
                // color is used only at level 1.
                if (paragraphStyle.___x___xxx__x___x_xxxx == paragraphIndex)
                {
                    for (_xx_x_xx_x____xxx_xxxxxx current = lastPlaced; current != null; current = current.________xxx_xx_xx_xx_xx_)
                    {
                        if (!current._____xxx_x_x_xxx__x__ && !current._x__x_xx_xxx___xxx__xx_ && !current._xx_xx___xxx__xx___xxx_x && current._xxx_x_x_xx__xxxxxx__xx == SKColor.Empty)
                        {
                            current._x__x______x_xx__x__ = __x_xx___x_xx_x__x__._x__xxxx__xx______x____x;
                            if (colors != null)
                            {
                                if (colors._xxx___x__xx__x_x__x_x__.HasValue)
                                {
                                    current._x__x______x_xx__x__ = colors._xxx___x__xx__x_x__x_x__.Value;
                                }
                                else if (level == 1 && colors.___xxxx__x_xxx__xx.HasValue)
                                {
                                    current._x__x______x_xx__x__ = colors.___xxxx__x_xxx__xx.Value;
                                }
                                else if (colors.__x_____x__x__xxxx_x.HasValue)
                                {
                                    current._x__x______x_xx__x__ = colors.__x_____x__x__xxxx_x.Value;
                                }
                            }
                        }
                    }
                }
                else if (colors != null && colors.__x_____x__x__xxxx_x.HasValue)
                {
                    for (_xx_x_xx_x____xxx_xxxxxx current = lastPlaced; current != null; current = current.________xxx_xx_xx_xx_xx_)
                    {
                        if (!current._____xxx_x_x_xxx__x__ && !current._x__x_xx_xxx___xxx__xx_ && !current._xx_xx___xxx__xx___xxx_x && current._xxx_x_x_xx__xxxxxx__xx == SKColor.Empty)
                        {
                            if (level == 1 && colors.___xxxx__x_xxx__xx.HasValue)
                            {
                                current._x__x______x_xx__x__ = colors.___xxxx__x_xxx__xx.Value;
                            }
                            else
                            {
                                current._x__x______x_xx__x__ = colors.__x_____x__x__xxxx_x.Value;
                            }
                        }
                    }
                }
            }
            return lines;
        }

        /// <summary>
        /// Converts the top and bottom of the visible rectangle into the first and last line
        /// indexes. When the guard flag is off, both are 0.
        /// </summary>
        private void _x__x_________xx_xxxx_(out int firstLine, out int lastLine)
        {
            if (!_x__x_xxx_x_x____x___xx_)
            {
                firstLine = (lastLine = 0);
                return;
            }
            SKRect skrect = ____x__x_x____x___xx_xx_._xx__x_x_x_x_x_xx__x__();
            float num;
            firstLine = _xxx___xx_xx_x_x_xxxxxxx._x_xx___x_xxxx_xx_xx_xx_(skrect.Top, out num, false);
            lastLine = _xxx___xx_xx_x_x_xxxxxxx._x_xx___x_xxxx_xx_xx_xx_(skrect.Bottom, out num, false);
        }

        /// <summary>
        /// Refreshes visible lines, and only when the guard flag is on, the referenced object is
        /// non-null and the second flag is set. Each visible index range comes from
        /// `_x__x_________xx_xxxx_`.
        /// </summary>
        private void __xxxx_xxx____x____xxx__()
        {
            if (!_x__x_xxx_x_x____x___xx_)
            {
                return;
            }
            if (this.___x_x_xx_x___xx___xxx__ == null)
            {
                return;
            }
            if (!this.___x__x___x_x____xx_x_x)
            {
                return;
            }
            int num;
            int num2;
            this._x__x_________xx_xxxx_(out num, out num2);
            for (int i = num; i <= num2; i++)
            {
                // Each line index can map to several line lists. A null result skips the index.
                List<_xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x>> lineGlyphBrickLines = _xxx___xx_xx_x_x_xxxxxxx.__x_xx_____xxx__xxxxx_(i, true);
                if (lineGlyphBrickLines != null)
                {
                    foreach (_xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x> lgbls in lineGlyphBrickLines)
                    {
                        bool changed = false;
                        foreach (____xx_x___xxxxx_x___x_x line in lgbls)
                        {
                            // Lines with this flag set are not refreshed.
                            if (!line._xxx___x___xx_x__xx)
                            {
                                Stopwatch sw = new Stopwatch();
                                sw.Restart();
                                // `changed` is captured by the delegate. The `|=` means any
                                // refreshed line in the list sets it.
                                ____x__x_x____x___xx_xx_.__xxxx_x__xxx_x_xxxx_(delegate ()
                                {
                                    changed |= line.__x_____x__x_x__x_xx__x_(this.___x_x_xx_x___xx___xxx__, this._xxx____xx_x_xx__xxxxx);
                                });
                                // Sleeps three times the elapsed refresh time: a 4 ms refresh
                                // sleeps 12 ms. The elapsed milliseconds are cast to int before
                                // multiplying.
                                Thread.Sleep((int)sw.ElapsedMilliseconds * 3);
                            }
                        }
                        // One call per changed line list, passing the line index.
                        if (changed)
                        {
                            this._xxxxxx_xxx_xxxx___x___x(i, false, 0f);
                        }
                    }
                }
            }
        }
    }
}
