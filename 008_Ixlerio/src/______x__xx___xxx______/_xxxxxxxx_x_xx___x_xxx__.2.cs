/*
 * Produces heading text for a section, maps between heading numbers and line indexes, measures
 * character distance between two positions, and deletes text ranges. Both public deletion
 * overloads end in the private core, which runs under a lock. The core first snapshots the marker
 * line list, then records the removed text and rewrites the affected lines. Afterwards it compares
 * the marker lines rebuilt after the edit against that snapshot and raises an event for each line
 * whose inside/outside state changed. Change alerts are queued while a batch is running, and
 * ___x_xxx_xx__x_xx__xx___ later delivers them in order.
 */
using Ixlerio.______x__xxx_x_xx_xx_;
using Ixlerio.__x_xx__xxxx_x_x_x_xx;
using Ixlerio.__xx_______xx__x__x__;
using Ixlerio.__xxx__xx___x_xxx___x;
using Ixlerio.xx_______x__xx_x_x__x;
using System;
using System.Collections.Generic;
using System.Text;
using static Ixlerio.xx_______x__xx_x_x__x.__xx____x_xx______xx_xx_;


namespace Ixlerio.______x__xx___xxx______ {
    public partial class _xxxxxxxx_x_xx___x_xxx__ {
        public String __xxx_xx__xx__xx_xxx____(Guid sectionId, int firstLine) {
            StringBuilder result = new StringBuilder();
            _xxx_________x_x____xxx_ sectionStart, sectionEnd;
            ____xx___x_x_x_____x__xx(sectionId, false, out sectionStart, out sectionEnd);
            // A section whose start and end share a line has no subsections; the class constant is
            // returned, the same value _xx_x_x_x_x__x_xxxx_x tests for.
            if (sectionStart.__xxx_x_xxx_xxx_x_____xx == sectionEnd.__xxx_x_xxx_xxx_x_____xx) { return ____x__x___x_xx_xxxx_x_; } // No subsections.

            // Clamps the start so the scan never reads headings before the section.
            if (firstLine < sectionStart.__xxx_x_xxx_xxx_x_____xx) { firstLine = sectionStart.__xxx_x_xxx_xxx_x_____xx; }

            // Find the top heading level used, and its indentation.
            int minLevel = int.MaxValue;
            // The strict "<" below means only the first heading at the lowest level sets
            // baseIndent; with levels 2, 1, 1 the indent comes from the second heading.
            int baseIndent = int.MaxValue;
            for (int line = firstLine; line <= sectionEnd.__xxx_x_xxx_xxx_x_____xx; ++line) {
                __xxx__xxx_____xxx_x_x_ entry = _x_x_xx_xxxx___xxx____x[line];
                if ((entry.__xx_xx_xxxx_xx____xx___ == _xxxxxxxx_x_xx___x_xxx__._xxxx_____x_xx_xxxx__x._____xxx__x_x_xxxx_xxxx_) && (entry.__xxx___xxxx_xx____xx_x_ < minLevel)) {
                    minLevel = entry.__xxx___xxxx_xx____xx_x_;
                    baseIndent = __xx__xx_xxxxx_x_x_x_x__._xx_x_xxxx___x_x_xxxx_(__x_x__xx_xxxxxxx__xxx(line));
                }
            }

            int headingNumber = 1;
            for (int line = 0; line <= sectionEnd.__xxx_x_xxx_xxx_x_____xx; ++line) {
                if (_x_x_xx_xxxx___xxx____x[line].__xx_xx_xxxx_xx____xx___ == _xxxxxxxx_x_xx___x_xxx__._xxxx_____x_xx_xxxx__x._____xxx__x_x_xxxx_xxxx_) {
                    if (line >= firstLine) {
                        // Adds the separator between headings only, never before the first one.
                        if (result.Length > 0) { result.Append(__xx__xx_xxxxx_x_x_x_x__._xx_xxxxxxx_x_x___x_xx); }

                        String lineText = __x_x__xx_xxxxxxx__xxx(line);
                        int indent = __xx__xx_xxxxx_x_x_x_x__._xx_x_xxxx___x_x_xxxx_(lineText);
                        String content = __xx__xx_xxxxx_x_x_x_x__._x__x_xxx_xxx__xx__x_x__(lineText, out __x__x_xxx____x___xxxx_ format, out String prefix);
                        // Empty pieces are dropped, so a heading made only of separators emits
                        // nothing, yet it still consumes a heading number.
                        String[] parts = content.Split(new string[] { _xxx_xxxx_xx_______xxxxx("Ï\u0098p7", "") }, StringSplitOptions.RemoveEmptyEntries);
                        for (int part = 0; part < parts.Length; ++part) {
                            content = parts[part];
                            if (part > 0) { result.Append(__xx__xx_xxxxx_x_x_x_x__._xx_xxxxxxx_x_x___x_xx); }

                            // Appends one unit per indentation step beyond the top level; with
                            // baseIndent 1 and indent 3 it appends two units, and an indent at or
                            // below baseIndent appends none.
                            for (int level = baseIndent; level < indent; level++) {
                                result.Append(_xxx_xxxx_xx_______xxxxx("h}", "àbNÄÌáÌ\u0016\u00AD§"));
                            }
                            // Only headings at the base indentation are transformed, trimmed and
                            // wrapped.
                            if (indent == baseIndent) { content = _xx_x_xxx__x___x_xxxx_x._xx_xx_____x_x__xxx___(content); content = _xxx_xxxx_xx_______xxxxx("\u0081\u0098", "t.l\u009COòÂK") + content.Trim() + _xxx_xxxx_xx_______xxxxx("FY", "Ç\u00AD³CÔî\u001DP¥\u001E="); }

                            while (true) {
                                // Each pass replaces every occurrence of the first match's full
                                // text with its second group, then searches again until no match
                                // remains.
                                List<HtmlUtilityReplacerBase.HtmlUtilityMatch> links = ___xx_xx_xx_xxx_xxxxxx_.___xx__xxxx___x_xx_x_x_(content);
                                if (links.Count == 0) break;
                                content = content.Replace(links[0]._x_x_x__x_xx____x_x_xxx, links[0]._x_x____x_______x_x__[1].__xx__xx_x__xxx_____);
                            }

                            // The anchor uses the global heading number, so it matches the line
                            // that ___x_x__x___xxxx__xxx returns for that number.
                            String anchor = _xxx_xxxx_xx_______xxxxx("îèõÿËÇ×\u009A", "÷º\u0010ÃÑg\u009F»íþ¼") + headingNumber.ToString();

                            result.Append(_xxx_xxxx_xx_______xxxxx("¾", "") + content + _xxx_xxxx_xx_______xxxxx("\u0085÷Å", "ïªëR\u0012NëÍ") + anchor + _xxx_xxxx_xx_______xxxxx("T", "÷ãGZw\nBâ¸¦") + "\uF401");
                        }
                    }
                    // Incremented for every heading up to the section end, including those skipped
                    // before firstLine.
                    ++headingNumber;
                }
            }
            return result.ToString();
        }


        // Line index of the given (1-based) heading, or -1.
        internal int ___x_x__x___xxxx__xxx(int headingNumber) {
            int count = 1;
            for (int line = 0; line < _x_x_xx_xxxx___xxx____x.Count; ++line) {
                if (_x_x_xx_xxxx___xxx____x[line].__xx_xx_xxxx_xx____xx___ == _xxxxxxxx_x_xx___x_xxx__._xxxx_____x_xx_xxxx__x._____xxx__x_x_xxxx_xxxx_) {
                    if (count == headingNumber) { return line; }
                    count++;
                }
            }
            return -1;
        }


        // (1-based) heading number of the given line, or -1.
        internal int _xx__xxxx__x_xx__x_xx_xx(int lineIndex) {
            int count = 0;
            for (int line = 0; line <= lineIndex; ++line) {
                if (_x_x_xx_xxxx___xxx____x[line].__xx_xx_xxxx_xx____xx___ == _xxxxxxxx_x_xx___x_xxx__._xxxx_____x_xx_xxxx__x._____xxx__x_x_xxxx_xxxx_) {
                    count++;
                    if (line == lineIndex) { return count; }
                }
            }
            return -1;
        }

        /// <summary>
        /// Uses string equality with the constant that the heading-listing method returns for a
        /// section without subsections.
        /// </summary>
        private static bool _xx_x_x_x_x__x_xxxx_x(string text) {
            return (text == _xxxxxxxx_x_xx___x_xxx__.____x__x___x_xx_xxxx_x_);
        }


        public bool _x__xx_x_x_x_x___xx_x__(int lineIndex) {
            return _xx_x_x_x_x__x_xxxx_x(__x_x__xx_xxxxxxx__xxx(lineIndex));
        }


        public int ___xxxxxx___x_x__xx(_xxx_________x_x____xxx_ start, _xxx_________x_x____xxx_ end) {
            if (start.__xxx_x_xxx_xxx_x_____xx == end.__xxx_x_xxx_xxx_x_____xx) return end.__xx____x___x___x_xx_xx - start.__xx____x___x___x_xx_xx;
            if (start > end) { _xxx_________x_x____xxx_ swap = start; start = end; end = swap; }
            int distance = 0;
            distance += __x_x__xx_xxxxxxx__xxx(start.__xxx_x_xxx_xxx_x_____xx).Length - start.__xx____x___x___x_xx_xx + 1;
            for (int line = start.__xxx_x_xxx_xxx_x_____xx + 1; line < end.__xxx_x_xxx_xxx_x_____xx; ++line) distance += 1 + __x_x__xx_xxxxxxx__xxx(line).Length;
            distance += end.__xx____x___x___x_xx_xx;
            return distance;
        }

        /// <summary>
        /// Public range deletion; it always uses the _x__x_xxx__x__x_xx_xx__x mode, which brackets
        /// the edit with the two calls inside the core.
        /// </summary>
        public _xxx_________x_x____xxx_ _x_x_______xxxxxxxx____(_xxx_________x_x____xxx_ start, _xxx_________x_x____xxx_ end, _xxxxx__x___xxx_x____x_ source, out bool changed, bool force = false
            ) {
            return __xxxxx____xxx_x__xx__(start, end, __x___xxx__xx_xxx____x._x__x_xxx__x__x_xx_xx__x, source, out changed, force);
        }
        public _xxx_________x_x____xxx_ _x_x_______xxxxxxxx____(_xxx_________x_x____xxx_ position, int length, _xxxxx__x___xxx_x____x_ source, out bool changed) {
            return _x_x_______xxxxxxxx____(position, length, __x___xxx__xx_xxx____x._x__x_xxx__x__x_xx_xx__x, source, out changed);
        }
        internal _xxx_________x_x____xxx_ _x_x_______xxxxxxxx____(_xxx_________x_x____xxx_ position, int length, __x___xxx__xx_xxx____x mode, _xxxxx__x___xxx_x____x_ source, out bool changed) {
            // Finds the far end of a span of length characters; the two branches below order the
            // endpoints so the core always gets the earlier one as start.
            _xxx_________x_x____xxx_ other = ___xxxx_xxx___xx_____xxx(position, length, true);

            // Range lies before the position.
            if (other < position) return __xxxxx____xxx_x__xx__(other, position, mode, source, out changed, false);

            // Range lies after the position.
            return __xxxxx____xxx_x__xx__(position, other, mode, source, out changed, false);
        }
        private _xxx_________x_x____xxx_ __xxxxx____xxx_x__xx__(_xxx_________x_x____xxx_ start, _xxx_________x_x____xxx_ end, __x___xxx__xx_xxx____x mode, _xxxxx__x___xxx_x____x_ source, out bool changed, bool force = false) {
            // The lock makes the snapshot, line rewrite and marker comparison one unit with
            // respect to other callers of this lock.
            lock (__x__xx_xxxxxx_____xxx_x) {
                // In any mode but _x_x________x_xx__x____x, a true result from this check returns
                // unchanged unless force is set.
                if (mode != __x___xxx__xx_xxx____x._x_x________x_xx__x____x && ____x_xx_x_xxx_xx_x_(start, end, true, false) && !force) {
                    changed = false; 
                    return start;
                }
                if (start == end) { // possible no-op.
                    changed = false;
                    return start;
                }
                if (mode == __x___xxx__xx_xxx____x._x__x_xxx__x__x_xx_xx__x) {
                    _____xx__xxx_x_x__x____x(source, _xxx_xxxx_xx_______xxxxx("", "\u008C¹f*µ"), false);
                }
                // The marker lines must be captured before the text changes;
                // _x_x_xxx__xx__xxxxx_xx compares against this list.
                _xxx_xxx____xxx_x___xx();

                // The removed text is read before the lines are rewritten, then passed on with the
                // start, source and mode.
                String removedText = ____x_x____xx_xx_xxxx__x(start, end, false);
                ____x__xx__x___xx___xx._xx________x__x_____x_x(____x__xx_xx__x__xxxxx__._xx__xxx__xxxx_xx_xxxx_x(start, removedText, source), mode);
                if (start.__xxx_x_xxx_xxx_x_____xx == end.__xxx_x_xxx_xxx_x_____xx) {// Same line: string.
                    String lineText = __x_x__xx_xxxxxxx__xxx(start.__xxx_x_xxx_xxx_x_____xx);
                    // Example: "abcdef" with columns 1 to 4 becomes "a" + "ef" = "aef".
                    lineText = lineText.Substring(0, start.__xx____x___x___x_xx_xx) + lineText.Substring(end.__xx____x___x___x_xx_xx);

                    __xx_xxxx_xx__xx_xx___x_(start.__xxx_x_xxx_xxx_x_____xx, lineText); // String-replacement.
                    _x_x_xx__x__x_x_x___x__(start.__xxx_x_xxx_xxx_x_____xx, mode, source);
                } else { // Differing lines: join the head of the first and the tail of the last.
                    String head = __x_x__xx_xxxxxxx__xxx(start.__xxx_x_xxx_xxx_x_____xx);
                    head = head.Substring(0, start.__xx____x___x___x_xx_xx);

                    String tail = __x_x__xx_xxxxxxx__xxx(end.__xxx_x_xxx_xxx_x_____xx);
                    tail = tail.Substring(end.__xx____x___x___x_xx_xx);

                    __xx_xxxx_xx__xx_xx___x_(start.__xxx_x_xxx_xxx_x_____xx, head + tail); // String-replacement.

                    int removedLines = end.__xxx_x_xxx_xxx_x_____xx - start.__xxx_x_xxx_xxx_x_____xx;
                    if (removedLines > 0) { __xx___xxx__xxxx____(start.__xxx_x_xxx_xxx_x_____xx + 1, removedLines, mode, source); }

                    _x_x_xx__x__x_x_x___x__(start.__xxx_x_xxx_xxx_x_____xx, mode, source);
                }

                // Runs after the line list has its new shape, so the rebuilt marker lines reflect
                // the edit.
                _x_x_xxx__xx__xxxxx_xx(mode, source);
                if (mode == __x___xxx__xx_xxx____x._x__x_xxx__x__x_xx_xx__x) _x__xx___xx____xx_xx_x(source, _xxx_xxxx_xx_______xxxxx("XFFTLZ\u0014,:<\u0007", "Ñ¬n/\u00881ïåÌ¿R3Ömn"));

                // This handler is invoked directly inside the lock; the alert on the next line
                // goes through the batch-aware path instead.
                ______x_x_xx_x_____xx__x?.Invoke(this, _xx__________x__x__xxxx.__x_xx____x_xxx_x_x_x_(start, end));

                __xx____xx_xx_x____xx__(_xx__________x__x__xxxx.__x_xx____x_xxx_x_x_x_(start, end));
                changed = true; return start;
            }
        }
        private void __xx____xx_xx_x____xx__(_xx__________x__x__xxxx change) {
            // Queue the alert while a batch is running.
            if (____x__xx__x___xx___xx.____x___x_x____x_x_xx_x) { __xx_____x__xxxx_xx_x__x.Enqueue(change); return; }

            _xxx___x_x__xxx__xx__x_?.Invoke(this, change);
        }
        internal void ___x_xxx_xx__x_xx__xx___() {
            // Alerts enqueued by a handler during this loop are also delivered, because Count is
            // checked again on every pass.
            while (__xx_____x__xxxx_xx_x__x.Count > 0) {
                _xx__________x__x__xxxx change = __xx_____x__xxxx_xx_x__x.Dequeue();
                _xxx___x_x__xxx__xx__x_?.Invoke(this, change);
            }
        }

        private void _xxx_xxx____xxx_x___xx() {
            __xxxxxx____xx__xxx__x_(__xxx_x___xxx__x__x_xx_);
        }
        /// <summary>
        /// Clears and refills the given list from markers of one kind; one subtype contributes its
        /// line + 1 and the other its own line.
        /// </summary>
        private void __xxxxxx____xx__xxx__x_(List<int> lines) {
            lines.Clear();
            foreach (____x_x______xx_x_xxx_x marker in __x___x_xxx_xxxx____xx_x) {
                if (marker._x_x__x__xxxxxxx_x____ == _xxxxxxxx_x_xx___x_xxx__._xx_x_xxx_x_x__xx_xxx.__xxx_xxxx___x__xxx__x_) {
                    if (marker.___x_xxx_xxxxx_______x__ == _xxxxxxxx_x_xx___x_xxx__._xx_x____xx_x_x__x_x__._xxx_xx__x________x__x) { lines.Add(marker.____x_____x_xxx____x_xx_ + 1); }
                    else if (marker.___x_xxx_xxxxx_______x__ == _xxxxxxxx_x_xx___x_xxx__._xx_x____xx_x_x__x_x__.__xx_____x_x_x__xxxx_xxx) { lines.Add(marker.____x_____x_xxx____x_xx_); }
                }
            }
        }
        private void _x_x_xxx__xx__xxxxx_xx(__x___xxx__xx_xxx____x mode, _xxxxx__x___xxx_x____x_ source) {
            List<int> currentLines = new List<int>();
            __xxxxxx____xx__xxx__x_(currentLines);
            bool insideOld = false, insideNew = false;
            int oldIndex = 0, newIndex = 0;
            int firstCrossing = -1, lastCrossing = -1;
            for (int line = 0; line < _x___xx_xxx___xxx_x__x; ++line) {
                if (oldIndex < __xxx_x___xxx__x__x_xx_.Count && __xxx_x___xxx__x__x_xx_[oldIndex] == line) { insideOld = !insideOld; oldIndex++; }
                if (newIndex < currentLines.Count && currentLines[newIndex] == line) { insideNew = !insideNew; newIndex++; }
                if (insideOld != insideNew) {
                    __xxxx_x_xxx____xx_x_x__?.Invoke(this, new _x____x__x__x____xxx(_xxxxx_x__x_xxx_xxx_x_x_._____xxxxx__x_x_xx_x___, line, 1, false, false, mode, source));
                    if (firstCrossing == -1) { firstCrossing = line; }
                    lastCrossing = line;
                }
            }

            if (firstCrossing != -1) {
                for (int line = firstCrossing; line < lastCrossing; line += __x__xx_x_x_xx___x__x_xx(line)) {
                }
            }
        }
    }
}
