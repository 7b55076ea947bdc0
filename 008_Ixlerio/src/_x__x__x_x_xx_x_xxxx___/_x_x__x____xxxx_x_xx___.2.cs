/*
 * Extracts heading outlines from blocks, converts between heading numbers and line indexes,
 * measures the character distance between positions, and deletes text ranges. The outline builder
 * walks the heading lines in a block range and numbers each heading by its order from the top of
 * the document. A deletion runs under a lock and records the removed text. It then rewrites the
 * affected lines and compares marker lines captured before the edit with those found after it,
 * raising a per-line event wherever the inside/outside state differs. Finally it raises change
 * events, and the second of these can be queued and later drained by `__x_xx___x_xxxxx_x_x_x`.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Ixlerio._x__x__x_x_xx_x_xxxx___ { public partial class _x_x__x____xxxx_x_xx___ {
        /// <summary>
        /// Upper bound of the line walk in `_xxxxxx_x_x__xxx_x_x__`, so lines at or beyond it are
        /// never compared for marker changes.
        /// </summary>
        public int _xx_xx__x_x_xx_x___x_xx { get; }
        public string _____xxxxxx__x_x_x__x__(Guid blockId, int fromLine) {
            StringBuilder builder = new StringBuilder();
            __x_xx_x_xx___x__x____xx rangeStart, rangeEnd;
            ___x__xx_x___x_xxxxx____(blockId, false, out rangeStart, out rangeEnd);
            // A block whose start and end share a line yields the stored `___x_x__xx_xx____x_x_x_`
            // value instead of a built outline.
            if (rangeStart.____xx_x_x_x_x__x_xxx___ == rangeEnd.____xx_x_x_x_x__x_xxx___) {
                return ___x_x__xx_xx____x_x_x_;
            }
            if (fromLine < rangeStart.____xx_x_x_x_x__x_xxx___) { fromLine = rangeStart.____xx_x_x_x_x__x_xxx___; }
            // If the range has no heading, minIndent stays int.MaxValue, so no indent padding is
            // added and no part counts as top-level.
            int minLevel = int.MaxValue, minIndent = int.MaxValue, headingNumber;
            // Finds the lowest heading level from fromLine to the block end. A strict less-than
            // means the first heading at that level sets minIndent, which is the baseline that
            // deeper headings are padded against.
            for (int line = fromLine; line <= rangeEnd.____xx_x_x_x_x__x_xxx___; line++) { __x__x__xxxx_xxxxxx__x info = _x___xx___xxxx__xx_xx___[line]; if (info._x_x__xx_x_x_xxxxx == ___xx____xxx__xxxx___xxx._xx_xxx____x_xx_xxx__xx && info.__x__x_x__xxx_x______x_ < minLevel) { minLevel = info.__x__x_x__xxx_x______x_; minIndent = _xx_x__xx_x_xxxxx__x_xx._xxxxxxxxx____xx_xxx__x_(_xx_xxx__x_xx_x_x___x_(line)); } }
            headingNumber = 1;
            for (int line = 0; line <= rangeEnd.____xx_x_x_x_x__x_xxx___; line++) {
                if (_x___xx___xxxx__xx_xx___[line]._x_x__xx_x_x_xxxxx == ___xx____xxx__xxxx___xxx._xx_xxx____x_xx_xxx__xx) {
                    if (line >= fromLine) {
                        if (builder.Length > 0) { builder.Append(_xx_x__xx_x_xxxxx__x_xx._x____xxx________x__xx_); }
                        string lineText = _xx_xxx__x_xx_x_x___x_(line);
                        int indent = _xx_x__xx_x_xxxxx__x_xx._xxxxxxxxx____xx_xxx__x_(lineText);
                        string text = _xx_x__xx_x_xxxxx__x_xx.__x_x_xxxxxx_xxx__xx__(lineText, out ____xx_x_xxxx_x_xxx__x_ style, out string suffix);
                        // One heading line can yield several outline entries. RemoveEmptyEntries
                        // drops empty pieces, so a line made only of separators adds nothing but
                        // still consumes a heading number.
                        string[] parts = text.Split(new[] { _xx_xx_xxxx____x__xxx__x("?hc&", "\u0004¤Ä\u0095cîQ") }, StringSplitOptions.RemoveEmptyEntries);
                        for (int partIndex = 0; partIndex < parts.Length; partIndex++) {
                            text = parts[partIndex];
                            if (partIndex > 0) { builder.Append(_xx_x__xx_x_xxxxx__x_xx._x____xxx________x__xx_); }
                            // Adds one padding string per indent step beyond the baseline. For
                            // example, indent 3 with minIndent 1 appends it twice.
                            for (int level = minIndent; level < indent; level++) { builder.Append(_xx_xx_xxxx____x__xxx__x("\u0008\u001D", "\t\u0017")); }
                            if (indent == minIndent) { text = __x_x___xx__x_x_x__x___._x___xxx__xxxx_xx__x__xx(text); text = _xx_xx_xxxx____x__xxx__x("ÂÅ", "®{>\u009Dq=É") + text.Trim() + _xx_xx_xxxx____x__xxx__x("ÛÒ", "\rq\u001CWÁñ\u0091´EÒ"); }
                            // Replaces the first match with its second group, then rescans from
                            // scratch, so matches exposed by a replacement are also resolved.
                            while (true) {
                                List<DynamicScriptReplacerBase.DynamicScriptMatch> matches = __x____x__x____x_x____xx._x__x__xx___xxxxx_x_xx_x(text);
                                if (matches.Count == 0) { break; }
                                text = text.Replace(matches[0].___x__xx_xxx__x__xxx, matches[0]._x_x_xx_x_xx_xxxxxxxx__[1].___xx__xx__xx_xxxxxx__x_);
                            }
                            // All parts split from one heading share the same anchor, because
                            // headingNumber advances only once per heading line.
                            string anchor = _xx_xx_xxxx____x__xxx__x("ðúÇÉÝÕ¥ä", "he\u0011¹\u000E") + headingNumber.ToString();
                            builder.Append(_xx_xx_xxxx____x__xxx__x("A", "J\u0019Æï%!\nR=VÀ\u0084") + text + _xx_xx_xxxx____x__xxx__x("\u009Aæö", "?¼\u0008Ã·m»¶LË") + anchor + _xx_xx_xxxx____x__xxx__x("S", "8\u0017ÝMrØÉæ\u0008]\r=fÜe") + "\uF401");
                        }
                    }
                    headingNumber++;
                }
            }
            return builder.ToString();
        }
        internal int __x_x_x__x__xx_xx_x__xx(int headingNumber) { int count = 1; for (int line=0; line<_x___xx___xxxx__xx_xx___.Count; line++) { if (_x___xx___xxxx__xx_xx___[line]._x_x__xx_x_x_xxxxx == ___xx____xxx__xxxx___xxx._xx_xxx____x_xx_xxx__xx) { if (count == headingNumber) { return line; } count++; } } return -1; }
        /// <summary>
        /// Inverse of the previous method: it gives the 1-based heading number of a heading line,
        /// or -1 when that line is not a heading.
        /// </summary>
        internal int __x__xx__xxxxxxx_x_xx__(int lineIndex) { int count = 0; for (int line=0; line<=lineIndex; line++) { if (_x___xx___xxxx__xx_xx___[line]._x_x__xx_x_x_xxxxx == ___xx____xxx__xxxx___xxx._xx_xxx____x_xx_xxx__xx) { count++; if (line == lineIndex) { return count; } } } return -1; }
        static bool _x__xx_xxxx__xxxx__x__x(string lineText) { if (lineText == ___x_x__xx_xx____x_x_x_) { return true; } return false; }
        public bool ____x____x_xx__xx_xx_x_x(int lineIndex) { return _x__xx_xxxx__xxxx__x__x(_xx_xxx__x_xx_x_x___x_(lineIndex)); }
        /// <summary>
        /// On the same line the result is the column difference and can be negative. Across lines
        /// the positions are swapped into order first, so the result is positive. Each line break
        /// counts as one character: from column 2 of a 5-character line to column 3 two lines
        /// later, across a 4-character middle line, gives (5-2+1)+(4+1)+3 = 12.
        /// </summary>
        public int __x_x__x__x_xxx_x_xxxx__(__x_xx_x_xx___x__x____xx first, __x_xx_x_xx___x__x____xx second) { if (first.____xx_x_x_x_x__x_xxx___ == second.____xx_x_x_x_x__x_xxx___) { return second._xxxxx_x___x____x____xxx - first._xxxxx_x___x____x____xxx; }
            if (first > second) { __x_xx_x_xx___x__x____xx swap = first; first = second; second = swap; }
            int length = 0; length += _xx_xxx__x_xx_x_x___x_(first.____xx_x_x_x_x__x_xxx___).Length - first._xxxxx_x___x____x____xxx + 1;
            for (int line = first.____xx_x_x_x_x__x_xxx___ + 1; line < second.____xx_x_x_x_x__x_xxx___; line++) { length += _xx_xxx__x_xx_x_x___x_(line).Length + 1; }
            length += second._xxxxx_x___x____x____xxx; return length; }
        public __x_xx_x_xx___x__x____xx _xxxx_xx____xxxxxx__x__(__x_xx_x_xx___x__x____xx start, __x_xx_x_xx___x__x____xx end, _xxx___xxxx__xx_xx_____ mode, out bool changed, bool force = false) {
            return _xx_x_xx_xx_x_xxx_xx_x_(start, end, _x_x____xxx_x_xxxxx___x_._x__x_x____xxxx_x__xxx_x, mode, out changed, force);
        }
        public __x_xx_x_xx___x__x____xx _xxxx_xx____xxxxxx__x__(__x_xx_x_xx___x__x____xx position, int length, _xxx___xxxx__xx_xx_____ mode, out bool changed) {
            return _xxxx_xx____xxxxxx__x__(position, length, _x_x____xxx_x_xxxxx___x_._x__x_x____xxxx_x__xxx_x, mode, out changed);
        }
        internal __x_xx_x_xx___x__x____xx _xxxx_xx____xxxxxx__x__(__x_xx_x_xx___x__x____xx position, int length, _x_x____xxx_x_xxxxx___x_ kind, _xxx___xxxx__xx_xx_____ mode, out bool changed) {
            // Resolves the far end of a signed length, so a negative length can land before
            // position. The two ends are then ordered before the deletion is made.
            __x_xx_x_xx___x__x____xx other = __xxx__x_xxx__x_____x__(position, length, true);
            if (other < position) { return _xx_x_xx_xx_x_xxx_xx_x_(other, position, kind, mode, out changed, false); }
            return _xx_x_xx_xx_x_xxx_xx_x_(position, other, kind, mode, out changed, false);
        }
        __x_xx_x_xx___x__x____xx _xx_x_xx_xx_x_xxx_xx_x_(__x_xx_x_xx___x__x____xx start, __x_xx_x_xx___x__x____xx end, _x_x____xxx_x_xxxxx___x_ kind, _xxx___xxxx__xx_xx_____ mode, out bool changed, bool force = false) {
            // Holding the lock keeps the line edits, marker snapshot and recorded change together
            // while concurrent deletions are serialized.
            lock (_x_x___x__xxx_xxxx_) {
                // For kinds other than `_____xxx__xx__xx_____xx`, a range that the check rejects
                // is skipped, unless force is set.
                if (kind != _x_x____xxx_x_xxxxx___x_._____xxx__xx__xx_____xx && _x____xxx_x___xx___x__x_(start, end, true, false) && !force) { changed = false; return start; }
                if (start == end) { changed = false; return start; }
                // Paired with the call after marker comparison, so default-kind deletions are
                // bracketed by a begin and end call on the same mode.
                if (kind == _x_x____xxx_x_xxxxx___x_._x__x_x____xxxx_x__xxx_x) { __xxxx___x_x_____x____(mode, _xx_xx_xxxx____x__xxx__x("l(\u0004\u0016Ã", "²kõ\u001E\u009A"), false); }
                // Snapshots marker lines before any line changes, and `_xxxxxx_x_x__xxx_x_x__`
                // compares against this snapshot.
                __x__x_x_xxxx_xxxxx_xxx();
                // Captures the removed text before the lines are rewritten, because the recorded
                // entry needs the original content.
                string deletedText = __x_xx_xxxx_x_xxxxx_____(start, end, false);
                _xx____x_xxxxx_xx_____x_._xx_xxx_xx____xx__xxxx_(_x__x_xx_____xx__x__x__._xxxxx_x__x__xx__x_x_x_x(start, deletedText, mode), kind);
                if (start.____xx_x_x_x_x__x_xxx___ == end.____xx_x_x_x_x__x_xxx___) {
                    string lineText = _xx_xxx__x_xx_x_x___x_(start.____xx_x_x_x_x__x_xxx___);
                    lineText = lineText.Substring(0, start._xxxxx_x___x____x____xxx) + lineText.Substring(end._xxxxx_x___x____x____xxx);
                    ___x_x_x__xxx_xxx_____x(start.____xx_x_x_x_x__x_xxx___, lineText);
                    ____xx_x__xx_xx_x__x__xx(start.____xx_x_x_x_x__x_xxx___, kind, mode);
                } else {
                    string head = _xx_xxx__x_xx_x_x___x_(start.____xx_x_x_x_x__x_xxx___), tail = _xx_xxx__x_xx_x_x___x_(end.____xx_x_x_x_x__x_xxx___);
                    head = head.Substring(0, start._xxxxx_x___x____x____xxx);
                    tail = tail.Substring(end._xxxxx_x___x____x____xxx);
                    // The first line keeps its text before start and gains the text after end. The
                    // lines after it up to end's line are then removed as one block.
                    ___x_x_x__xxx_xxx_____x(start.____xx_x_x_x_x__x_xxx___, head + tail);
                    int removedLines = end.____xx_x_x_x_x__x_xxx___ - start.____xx_x_x_x_x__x_xxx___;
                    if (removedLines > 0) { __x__xxxx_x__x_xxxxxx_x(start.____xx_x_x_x_x__x_xxx___ + 1, removedLines, kind, mode); }
                    ____xx_x__xx_xx_x__x__xx(start.____xx_x_x_x_x__x_xxx___, kind, mode);
                }
                _xxxxxx_x_x__xxx_x_x__(kind, mode);
                if (kind == _x_x____xxx_x_xxxxx___x_._x__x_x____xxxx_x__xxx_x) { _xxx_x____x___xx___x__x_(mode, _xx_xx_xxxx____x__xxx__x("&\u000C\u001C\u0012\nàÞòôÆÍ", "]\u0086«ÒK?ù")); }
                // The first event fires immediately. The second goes through
                // `_x_x_x_x__xxxx_xx_xx_x__`, which may defer it.
                __xxx__xxxx___xx_x__?.Invoke(this, ___x_x__x___x__xx__xx___.__xx__xx__xxxxx__xxxx_(start, end));
                _x_x_x_x__xxxx_xx_xx_x__(___x_x__x___x__xx__xx___.__xx__xx__xxxxx__xxxx_(start, end));
                changed = true; return start;
            }
        }
        /// <summary>
        /// While the flag on `_xx____x_xxxxx_xx_____x_` is set, changes are queued rather than
        /// delivered.
        /// </summary>
        void _x_x_x_x__xxxx_xx_xx_x__(___x_x__x___x__xx__xx___ change) { if (_xx____x_xxxxx_xx_____x_.__xxxxxx___xx__x__x_x__) { __x__x_xx___x_x___x__.Enqueue(change); } else { _xxx_________x___x_x_x_?.Invoke(this, change); } }
        /// <summary>
        /// Delivers queued changes in the order they were recorded and leaves the queue empty.
        /// </summary>
        internal void __x_xx___x_xxxxx_x_x_x() { while (__x__x_xx___x_x___x__.Count > 0) { ___x_x__x___x__xx__xx___ change = __x__x_xx___x_x___x__.Dequeue(); _xxx_________x___x_x_x_?.Invoke(this, change); } }
        void __x__x_x_xxxx_xxxxx_xxx() { ___xx_x_____xx___xxxxx_x(_xxxxxx__x__x__xx____); }
        /// <summary>
        /// Clears the list first, so the caller's previous contents are lost. Blocks of one subtype
        /// mark the line after them and the others mark their own line. The comparison walk
        /// consumes these entries in list order, so they must be ascending.
        /// </summary>
        void ___xx_x_____xx___xxxxx_x(List<int> markerLines) {
            markerLines.Clear();
            foreach (_xx_xx_____xxxxx____xxx block in __xx_xx_x_xxxxx_xx_) {
                if (block._x____xxx_x_x_x_xx_xx_x_ == _x__x__x___x_x_x______x.______x_x___xxx_x__x_x_x) {
                    if (block.___x__x__xxxx_xx__xxxxx == _xxx_x_x_x__xxxxx_x_x_.___xx_____xx_xxxxxx_x___) { markerLines.Add(block._xxxxxx_____x_x__xx_x_ + 1); }
                    else if (block.___x__x__xxxx_xx__xxxxx == _xxx_x_x_x__xxxxx_x_x_._xx_xx_xxx_xxx__xxx_x) { markerLines.Add(block._xxxxxx_____x_x__xx_x_); } } }
        }
        void _xxxxxx_x_x__xxx_x_x__(_x_x____xxx_x_xxxxx___x_ kind, _xxx___xxxx__xx_xx_____ mode) {
            List<int> newMarkers = new List<int>(); ___xx_x_____xx___xxxxx_x(newMarkers);
            bool insideOld = false, insideNew = false;
            int oldIndex = 0, newIndex = 0, firstChanged = -1, lastChanged = -1;
            for (int line=0; line< _xx_xx__x_x_xx_x___x_xx; line++) {
                if (oldIndex< _xxxxxx__x__x__xx____.Count && _xxxxxx__x__x__xx____[oldIndex] == line) { insideOld=!insideOld; oldIndex++;}
                if (newIndex < newMarkers.Count && newMarkers[newIndex] == line) { insideNew =!insideNew; newIndex++;}
                if (insideOld!=insideNew) {
                    _xx_xxxx_x________xx_xx?.Invoke(this, new _xx_x__xx_xx_xx__x__xx_x(______xx_xx_xx_xxx______.__xx_x_xxxxxxxxxx_xx___x, line, 1, false, false, kind, mode));
                    if (firstChanged == -1) { firstChanged = line; }
                    lastChanged = line;
                }
            }
            if (firstChanged != -1) {
                for (int line = firstChanged; line < lastChanged; line += _xxxx_x_xx_xxx___xx__xx(line)) {}
            }
        }
        /// <summary>
        /// A null number is written as 0.
        /// </summary>
        string _____x___xxx__x_____xxx_(int? number) { return _xx_xx_xxxx____x__xxx__x("\u0012\u001D\u0015\u0014\u000F\u0004\u0018\n\u001C\u001D\u000F\u001C\u0015\b!\u0011\u001Fjn\u0002", "Ätï3\u0090 ¾\u0099") + $"{(number ?? 0)}" + _xx_xx_xxxx____x__xxx__x("CBG\u0017U)+\\\\", "ZJå<s'ÜÑ>Ë"); }
        /// <summary>
        /// A null number is written as 0, as in the method above.
        /// </summary>
        string __x__x__x___xxxxxx____xx(int? number) { return _xx_xx_xxxx____x__xxx__x("\u0006\u0001", "\u0008¨,ó\u0095¬Ó0Þ") + $"{(number ?? 0)}" + _xx_xx_xxxx____x__xxx__x("(/$0U]UU|", "4ú|^d«Ë"); }
    } }
