/*
 * Builds text from a line and the lines around it, inserts text into the document, raises progress
 * events and moves positions by character offsets. The insertion path takes a lock, may divert
 * into a table-cell branch that calls itself again with nested set, then replaces the current line
 * and adds any new lines. It reports the length change and walks the affected sublines. A
 * lock-guarded 500 ms timer is started and subscribed at most once at a time; its handler raises a
 * progress event for matching items, clears the subscription flag and unsubscribes.
 */
using System.Collections.Generic;
using System.Timers;
using System;
using System.Text;

using WelreLio.Sys;

namespace Ixlerio
{
    public partial class MarkdownManager
    {
        /// <summary>
        /// Forwards both arguments unchanged to EncodedStringTable.Decode and returns its result.
        /// </summary>
        private static string ___xx_x_xxxxx_x_xx_xx__(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Builds a string from the line at lineIndex and the lines above it, outermost first, each
        /// with one more leading tab than the one before. With includeChildren set it also appends
        /// the deeper-indented lines that follow. Example: two collected lines with indentLevel 0
        /// give an untabbed first line and a second line with one tab. Child lines then get the
        /// prefix "*_*_", because indentLevel has grown to 2 by that point.
        /// </summary>
        public string __xxxxx____x_x__xx__x__(int lineIndex, int indentLevel, bool includeChildren, bool addMarkers)
        {
            Guid id = _x___xx_xx___xx___x__xxx(lineIndex);
            List<string> list = new List<string>();
            int num = lineIndex;
            // Collection stops once the indent found reaches or falls below this level of the
            // line's own entry.
            int item_level = _x_x_xx_xxxx___x_xx__xx[id].__xx__x___x__x_x___x_xx_;
            int num2 = ___x___x____x___xx__x_xx(num);
            while (num >= 0)
            {
                string text = __xx____x_xxxxxx_x_xx_x_(num);
                // The starting line is always kept; lines above it are kept only when their type
                // is neither Normal nor HR.
                bool flag = num == lineIndex;
                if (!flag)
                {
                    MarkdownLineType markdownLineType = _LineInfoUtil._x_xx_x_x_xx_xx_xx_xx___(text, __xx___xxx__xxx___x_xxxx(num), out HeaderStyle _, out int _, out int _, out int _, null);
                    flag = ((markdownLineType != MarkdownLineType.Normal) ? (markdownLineType != MarkdownLineType.HR) : false);
                }
                if (flag)
                {
                    list.Add(text);
                }
                num--;
                // Scans upward for the nearest line with a smaller indent than the current one. If
                // none exists, num ends at -1 and the outer loop stops.
                for (; num >= 0; num--)
                {
                    int markdown_indent = ___x___x____x___xx__x_xx(num);
                    if (markdown_indent < num2)
                    {
                        num2 = markdown_indent;
                        break;
                    }
                }
                // The check runs after the shallower line is found and before it is added, so a
                // line at or below item_level is never collected.
                if (num2 <= item_level)
                {
                    break;
                }
            }
            StringBuilder stringBuilder = new StringBuilder();
            // The list was filled bottom-up, so reading it backwards puts the outermost line
            // first.
            for (int num3 = list.Count - 1; num3 >= 0; num3--)
            {
                string text2 = _LineInfoUtil._x__x_x_xxx_xx__xxxx__x(list[num3], out MarkdownLineType fenceOrCodeBlockStart, out string fenceOrCodeInfo);
                string value;
                // Only types from FenceStart through CodeBlockStart put their fence or code info
                // before the text.
                if (fenceOrCodeBlockStart >= MarkdownLineType.FenceStart && fenceOrCodeBlockStart <= MarkdownLineType.CodeBlockStart)
                {
                    value = fenceOrCodeInfo;
                }
                else
                {
                    value = "";
                }
                // The post-increment gives each later line one more tab and leaves indentLevel
                // equal to the starting value plus the number of lines written.
                stringBuilder.Append(new string('\t', indentLevel++) + value);
                if (fenceOrCodeBlockStart == MarkdownLineType.Code || __x_xx__x___xx___x__x__(lineIndex))
                {
                    stringBuilder.Append("$" + text2.Trim() + "?");
                }
                else
                {
                    stringBuilder.Append(text2);
                }
                if (addMarkers)
                {
                    stringBuilder.Append('\uf402');
                }
                // CRLF goes between entries only, never after the last one.
                if (num3 > 0)
                {
                    stringBuilder.Append("\r\n");
                }
            }
            if (includeChildren)
            {
                int num4 = ___x___x____x___xx__x_xx(lineIndex);
                num = lineIndex + 1;
                bool flag2 = true;
                bool flag3 = true;
                bool flag4 = false;
                // Stops at the end of the lines, at a line whose state matches the checked enum
                // value, or at the first line not deeper than the starting line.
                while (num < _____x___xx___x_x___xxx_)
                {
                    if (_xx_x_xxx___xxx_x_x_xx_x[num]._x_xxxxx____xxx___xx_x_ == _xxxxxxxxxxxx___x__x__x.__x_xx__x_x___xx_xx__x_)
                    {
                        break;
                    }
                    num2 = ___x___x____x___xx__x_xx(num);
                    if (num2 <= num4)
                    {
                        break;
                    }
                    string text3 = __xx____x_xxxxxx_x_xx_x_(num);
                    bool flag5 = text3.Trim().Length == 0;
                    // flag2 starts true and records whether the last emitted line was blank.
                    // Leading blank lines are skipped, and a run of blank lines collapses to one.
                    if (!flag5 || !flag2)
                    {
                        stringBuilder.Append("  \r\n");
                        // Only the first emitted child line adds the opening field text, an
                        // optional marker and ">".
                        if (flag3)
                        {
                            flag3 = false;
                            stringBuilder.Append(_x____xx_xx_xxx___xx_x__);
                            if (addMarkers)
                            {
                                stringBuilder.Append('\uf402');
                            }
                            stringBuilder.Append(">");
                        }
                        for (int i = 0; i < indentLevel; i++)
                        {
                            stringBuilder.Append("*_");
                        }
                        stringBuilder.Append(text3);
                        if (flag5)
                        {
                            stringBuilder.Append(_x____xx_xx_xxx___xx_x__);
                            flag2 = true;
                        }
                        else
                        {
                            flag2 = false;
                        }
                        if (addMarkers)
                        {
                            stringBuilder.Append('\uf402');
                        }
                        flag4 = true;
                    }
                    num++;
                }
                // The closing "<" block is added only when some child line was written and the
                // last one was not blank.
                if (flag4 && !flag2)
                {
                    stringBuilder.Append("<");
                    stringBuilder.Append(_x____xx_xx_xxx___xx_x__);
                    if (addMarkers)
                    {
                        stringBuilder.Append('\uf402');
                    }
                }
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Marks the line's entry and raises one event per subline of the line, flagging the line
        /// itself and the last subline. It returns the last subline index so callers can continue
        /// from the next line.
        /// </summary>
        private int __x_xxxx_xx__x____x_x_(int lineIndex, _7_6_LineProgress progress, _0_0_CacheType cacheType)
        {
            _x_x_xx_xxxx___x_xx__xx[_x___xx_xx___xx___x__xxx(lineIndex)].__x__x___xxxx_x__xx_x___ = true;
            __xxxx__x_x_x__x_xx_xxxx(lineIndex, out var markdown_subline_index, out var markdown_subline_index2);
            for (int i = markdown_subline_index; i <= markdown_subline_index2; i++)
            {
                _x___xxxx__xxx_xxxx__xxx?.Invoke(this, new LazyStrProgressEventArgs(LazyStrProgressKind.__xx_x_x__x___xx__x_xx__, i, 1, i == lineIndex, i == markdown_subline_index2, progress, cacheType));
            }
            // When the line text passes this check, the timer pass is scheduled.
            if (_LineInfoUtil.___xx___x_x__xx__xx__x_(__xx____x_xxxxxx_x_xx_x_(lineIndex)))
            {
                ____xx_x_xx_xx__xx__x_x();
            }
            return markdown_subline_index2;
        }
        /// <summary>
        /// Under the shared lock, the timer is created and started only once, while the handler is
        /// attached only when the flag is clear. Repeated calls before the timer fires add no
        /// second subscription.
        /// </summary>
        private void ____xx_x_xx_xx__xx__x_x()
        {
            lock (____xxx_x__xx_xx__xxxxx)
            {
                if (____x_x_xxxxxxx__x___x_ == null)
                {
                    ____x_x_xxxxxxx__x___x_ = new System.Timers.Timer(500.0);
                    ____x_x_xxxxxxx__x___x_.Start();
                }
                if (!_xx_x__x_xxxx__xx_xx__xx)
                {
                    ____x_x_xxxxxxx__x___x_.Elapsed += ______x_xxxxx_xx_x_x___;
                    _xx_x__x_xxxx__xx_xx__xx = true;
                }
            }
        }
        /// <summary>
        /// Runs on each Elapsed tick under the same lock. If a pass is pending, it raises a
        /// progress event for the line of each matching item and clears the flag. It then detaches
        /// itself, so the running timer stays idle until the next schedule call.
        /// </summary>
        private void ______x_xxxxx_xx_x_x___(object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (____xxx_x__xx_xx__xxxxx)
            {
                if (_xx_x__x_xxxx__xx_xx__xx)
                {
                    foreach (var item in _x___xx__xx_x__x__xxx__)
                    {
                        if (item._x__x_xx_x_xx__x____x__ == __xx_x_xxx__xxx_xx_x__.___x____xxx_xxxxx_xx_)
                        {
                            _xx_xx_xx_x___x_xx_x___(item.__x_____xxxx_xx_x____xx, _7_6_LineProgress._xx_xxxx___x_xxxxxxxx__x, null);
                        }
                    }
                    _xx_x__x_xxxx__xx_xx__xx = false;
                }
                ____x_x_xxxxxxx__x___x_.Elapsed -= ______x_xxxxx_xx_x_x___;
            }
        }
        /// <summary>
        /// The event is skipped for indexes at or past the line count, so stale indexes from the
        /// timer pass raise nothing.
        /// </summary>
        public void _xx_xx_xx_x___x_xx_x___(int lineIndex, _7_6_LineProgress progress, _0_0_CacheType cacheType)
        {
            if (lineIndex < _____x___xx___x_x___xxx_)
            {
                __x_xxx__xxx____xx__x?.Invoke(this, new LazyStrProgressEventArgs(LazyStrProgressKind._x_x________x_xx__x_, lineIndex, 1, false, true, progress, cacheType));
            }
        }
        /// <summary>
        /// Raised before the new lines are stored, covering the range they will occupy.
        /// </summary>
        private void __x_xx_xxx___x____xxx(int startLine, int count, _7_6_LineProgress progress, _0_0_CacheType cacheType)
        {
            ____xx_x____x___x_x____x?.Invoke(this, new LazyStrProgressEventArgs(LazyStrProgressKind._xxxx_xx___xx___xx_xx_xx, startLine, count, true, true, progress, cacheType));
        }
        /// <summary>
        /// Marks the entry of the first inserted line, then raises a second event for the same
        /// range once the lines are stored.
        /// </summary>
        private void _x_xxx__x_xx_xx___xxx__(int startLine, int count, _7_6_LineProgress progress, _0_0_CacheType cacheType)
        {
            _x_x_xx_xxxx___x_xx__xx[_x___xx_xx___xx___x__xxx(startLine)].__x__x___xxxx_x__xx_x___ = true;
            __xx__x_xx___xxx__xx____?.Invoke(this, new LazyStrProgressEventArgs(LazyStrProgressKind._xxxx_xx___xx___xx_xx_xx, startLine, count, true, true, progress, cacheType));
        }
        /// <summary>
        /// Public entry point for a normal insert at the fixed progress value that enables the
        /// table branch. It is never nested.
        /// </summary>
        public _1_2_Line _xxx_xx__x_x_xxx__x_x___(_1_2_Line position, string insertText, _0_0_CacheType cacheType, out bool changed, out bool tableEdited, bool allowEdits = false)
        {
            return _xxx_xx__x_x_xxx__x_x___(position, insertText, _7_6_LineProgress._xx__xxx__xxxxx_x__xx__x, cacheType, out changed, out tableEdited, nested: false, allowEdits);
        }
        /// <summary>
        /// Inserts text without the extension-method transform and without the edit check, under a
        /// different progress value, so the table branch is never taken.
        /// </summary>
        public _1_2_Line _xxx__xxxxx______xx_(_1_2_Line position, string insertText, _0_0_CacheType cacheType, out bool changed, out bool tableEdited)
        {
            return __xxx_xxx___xx_x_x__xx__(position, insertText, rawText: true, allowEdits: true, _7_6_LineProgress.___xx__x_x___xxx_x_xx__x, cacheType, out changed, out tableEdited);
        }
        /// <summary>
        /// Also used by the table branch to re-enter with nested set, which stops the table branch
        /// from running a second time.
        /// </summary>
        internal _1_2_Line _xxx_xx__x_x_xxx__x_x___(_1_2_Line position, string insertText, _7_6_LineProgress progress, _0_0_CacheType cacheType, out bool changed, out bool tableEdited, bool nested = false, bool allowEdits = false)
        {
            return __xxx_xxx___xx_x_x__xx__(position, insertText, rawText: false, allowEdits, progress, cacheType, out changed, out tableEdited, nested);
        }
        /// <summary>
        /// Inserts text at a position under a lock and returns the position just after the inserted
        /// text. Empty text, or a position rejected by the edit check, returns the position
        /// unchanged with changed false.
        /// </summary>
        private _1_2_Line __xxx_xxx___xx_x_x__xx__(_1_2_Line position, string insertText, bool rawText, bool allowEdits, _7_6_LineProgress progress, _0_0_CacheType cacheType, out bool changed, out bool tableEdited, bool nested = false)
        {
            lock (__x__xxxx_x_xx___x__)
            {
                tableEdited = false;
                if (insertText.Length == 0 || (!allowEdits && _xxxxxxxxx__xxx__x_x_x_(position, true, false)))
                {
                    changed = false;
                    return position;
                }
                // Normalises CRLF first and then any lone CR, so every line break is a single '\n'
                // before splitting.
                insertText = insertText.Replace("\r\n", "\n").Replace('\r', '\n');
                // At positions passing this check, a lone newline is refused and other breaks
                // become spaces, keeping the text on one line.
                if (_xxxxx_xxxx___x__x__xxx(position))
                {
                    if (insertText == "\n")
                    {
                        changed = false;
                        return position;
                    }
                    insertText = insertText.Replace('\n', ' ');
                }
                // From here on, changed stays true even when the table branch returns early.
                changed = true;
                if (!rawText)
                {
                    insertText = insertText.___x______xx___xxx__xxx_();
                }
                string markdown_line = __xx____x_xxxxxx_x_xx_x_(position.____x_x___x__xxxxx_x_x_);
                // When the current line is empty, the insert text stands alone. Otherwise it is
                // spliced in at the column, and each '\n' later starts a new line.
                string combined = string.IsNullOrEmpty(markdown_line) ? insertText : markdown_line.Substring(0, position.______xxx___x__x__x__x_x) + insertText + markdown_line.Substring(position.______xxx___x__x__x__x_x);
                string[] array = combined.Split('\n');
                _1_2_Line num;
                // The table branch runs only for the public progress value, one of the two trigger
                // texts, the flag field set, and a call that is not nested.
                if (progress == _7_6_LineProgress._xx__xxx__xxxxx_x__xx__x && ((insertText == "╗" || insertText == _LineInfoUtil.___x_xxxxxxxx_x_x_x_x_x_) && __x_x_xx_xxxx___xxxxxxx_ && !nested))
                {
                    //CHECK TABLE ROW
                    string item_str;
                    string str;
                    if (_LineInfoUtil.__xx__x____x__x_xx_____x(markdown_line, out var start_col) || _LineInfoUtil.__xx__x____x__x_xx_____x(combined, out var _))
                    {
                        // The cell edge defaults to the line end. If a trailing char is found, the
                        // edge is the text before its last occurrence.
                        int num2 = markdown_line.Length;
                        var sorting_char = _LineInfoUtil.__xx_x_x_x__xxx(markdown_line, out var _, out var num4);
                        if (sorting_char != null)
                        {
                            num2 = markdown_line.Remove(markdown_line.LastIndexOf(sorting_char.ToString())).Length;
                        }
                        // Insert at the edge: re-insert after the trailing char with a run of
                        // start_col - 1 pipes appended, e.g. start_col 3 gives "||". When the line
                        // is only that run and the previous line passes the check, the line start
                        // and the run length go to another call instead.
                        if (position.______xxx___x__x__x__x_x == num2)
                        {
                            _1_2_Line line = position;
                            if (sorting_char != null)
                            {
                                line = new _1_2_Line(position.____x_x___x__xxxxx_x_x_, position.______xxx___x__x__x__x_x + sorting_char.ToString().Length);
                            }
                            string text = new string('|', start_col - 1);
                            if (markdown_line != text || !__xx___xxx__xxx___x_xxxx(position.____x_x___x__xxxxx_x_x_ - 1))
                            {
                                return _xxx_xx__x_x_xxx__x_x___(line, insertText + text, progress, cacheType, out _, out var _, nested: true);
                            }
                            _1_2_Line start = new _1_2_Line(position.____x_x___x__xxxxx_x_x_, 0);
                            _x_xx____x_xxx__xx_xxx_(start, text.Length, cacheType, out var _);
                            return start;
                        }
                        if (position.______xxx___x__x__x__x_x == 0)
                        {
                            item_str = null;
                            str = null;
                            num = _1_2_Line._x_x_____xxxxxx_xxx__xx_;
                        }
                        else
                        {
                            // Finds the cell around the column. Example: line "|ab|cd|" at column
                            // 3 gives a left pipe at 0 and a right pipe at 3, so the cell starts
                            // at 1, item_str is "ab", str is "" and num is (line, 1).
                            string text2 = _LineInfoUtil.___x_xx_x_xx__xxx_xxx_xx(markdown_line);
                            int num5 = text2.LastIndexOf('|', position.______xxx___x__x__x__x_x - 1);
                            int num6 = text2.IndexOf('|', position.______xxx___x__x__x__x_x);
                            if (num5 != -1 && num6 != -1 && num5 < position.______xxx___x__x__x__x_x)
                            {
                                num5++;
                                // An occurrence of the constant between the left pipe and the
                                // column moves the cell start past it. One before the right pipe
                                // moves the cell end to it.
                                int num7 = text2.LastIndexOf(_LineInfoUtil.___x_xxxxxxxx_x_x_x_x_x_, position.______xxx___x__x__x__x_x);
                                if (num7 != -1)
                                {
                                    num7 += _LineInfoUtil.___x_xxxxxxxx_x_x_x_x_x_.Length;
                                }
                                if (num7 > num5)
                                {
                                    num5 = num7;
                                }
                                int num8 = text2.IndexOf(_LineInfoUtil.___x_xxxxxxxx_x_x_x_x_x_, position.______xxx___x__x__x__x_x);
                                if (num8 != -1 && num8 < num6)
                                {
                                    num6 = num8;
                                }
                                item_str = markdown_line.Substring(num5, position.______xxx___x__x__x__x_x - num5);
                                str = markdown_line.Substring(position.______xxx___x__x__x__x_x, num6 - position.______xxx___x__x__x__x_x);
                                num = new _1_2_Line(position.____x_x___x__xxxxx_x_x_, num5);
                            }
                            else
                            {
                                item_str = null;
                                str = null;
                                num = _1_2_Line._x_x_____xxxxxx_xxx__xx_;
                            }
                        }
                    }
                    else
                    {
                        // If the line is not a table row, the text before and after the first
                        // break serve as the cell halves, and the line start serves as the cell
                        // start.
                        item_str = array[0];
                        str = array[1];
                        num = new _1_2_Line(position.____x_x___x__xxxxx_x_x_, 0);
                    }
                    if (num != _1_2_Line._x_x_____xxxxxx_xxx__xx_)
                    {
                        string text3 = _LineInfoUtil.__x__x_x_xxxxxx__xxxxx_(item_str);
                        if (text3.Length > 0)
                        {
                            tableEdited = true;
                            // When the derived text is as long as the text before the column,
                            // nothing follows, and the final check fails, it goes with its length
                            // to another call at the cell start. Otherwise it is appended to the
                            // insert and inserted again as nested.
                            if (item_str.Length == text3.Length && str.Length == 0 && !_LineInfoUtil._x_x_xx___xxx_x____x___x(text3))
                            {
                                _x_xx____x_xxx__xx_xxx_(num, text3.Length, progress, cacheType, out var _);
                                return num;
                            }
                            return _xxx_xx__x_x_xxx__x_x___(position, insertText + text3, progress, cacheType, out var _, out var _, nested: true);
                        }
                    }
                }
                if (progress == _7_6_LineProgress._xx__xxx__xxxxx_x__xx__x)
                {
                    _x____x_x__x_xx__xx(cacheType, ___xx_x_xxxxx_x_xx_xx__("\u001A4\u0012\r\u001D\u0002)áóæÐÎÓËÇÒ¢¦", "\u008EWL!|&\u0019\u000BM7"), false);
                }
                _x_xxxxxxxx___x_x__x_xxx();
                // The first split part replaces the current line. Any further parts become new
                // lines directly below it, bracketed by the two range events.
                _xx___xx__xxxxxx___x_xx(position.____x_x___x__xxxxx_x_x_, array[0]);
                _xx____xx___xx__xx_xxx.____x_x__x_xx_x_xx_x_xx_(_x_x_x_x___x__x____x____._x_x_x____x_x____x___x__(position, insertText.Length, cacheType), progress);
                if (array.Length > 1)
                {
                    __x_xx_xxx___x____xxx(position.____x_x___x__xxxxx_x_x_ + 1, array.Length - 1, progress, cacheType);
                    for (int a = 1; a < array.Length; a++)
                    {
                        ____x_xx____xx___xx_xx_x(position.____x_x___x__xxxxx_x_x_ + a, array[a]);
                    }
                    _x_xxx__x_xx_xx___xxx__(position.____x_x___x__xxxxx_x_x_ + 1, array.Length - 1, progress, cacheType);
                }
                // The length change is the new lines' lengths plus one per break, minus the old
                // length. Example: "abc" with "X\nY" at column 1 gives "aX" and "Ybc", so 2+3+1-3
                // = 3.
                int num3 = 0;
                for (int b = 0; b < array.Length; b++)
                {
                    num3 += __xx____x_xxxxxx_x_xx_x_(position.____x_x___x__xxxxx_x_x_ + b).Length;
                }
                num3 += array.Length - 1;
                int lengthDelta = num3 - markdown_line.Length;
                _x_x_x__x___xx_x_x___xx_?.Invoke(this, LazyStrCompletedEventArgs._xx___x_x__xxxxx_x_x__x(position, lengthDelta));
                // The loop body is empty: each call handles a whole line and returns its last
                // subline, and the next pass starts after it, so every affected line is visited
                // once.
                for (int i = __x_xxxx_xx__x____x_x_(position.____x_x___x__xxxxx_x_x_, progress, cacheType) + 1; i < position.____x_x___x__xxxxx_x_x_ + array.Length; i = __x_xxxx_xx__x____x_x_(i, progress, cacheType) + 1)
                {
                }
                _x____x_xxxx__xx_x__x_x_(progress, cacheType);
                if (progress == _7_6_LineProgress._xx__xxx__xxxxx_x__xx__x)
                {
                    __x____x_xxxx___x____x__(cacheType, ___xx_x_xxxxx_x_xx_xx__("", "©\u0010Ç\u0096Æ:/"));
                }
                // Recomputed after the calls above, since they may change line text, and this
                // value drives the completion report and the returned position.
                num3 = 0;
                for (int c = 0; c < array.Length; c++)
                {
                    num3 += __xx____x_xxxxxx_x_xx_x_(position.____x_x___x__xxxxx_x_x_ + c).Length;
                }
                num3 += array.Length - 1;
                lengthDelta = num3 - markdown_line.Length;
                __x_xxxx__xxxx__xx__xxxx(LazyStrCompletedEventArgs._xx___x_x__xxxxx_x_x__x(position, lengthDelta));
                return _xxxx_x_xx_xx__x__xx_x__(position, lengthDelta);
            }
        }
        /// <summary>
        /// Moves a position by a signed character count, counting each line break as one character.
        /// Display text is used by default.
        /// </summary>
        public _1_2_Line _xxxx_x_xx_xx__x__xx_x__(_1_2_Line position, int offset, bool useDisplayText = true)
        {
            if (offset == 0)
            {
                return position;
            }
            int num = position.____x_x___x__xxxxx_x_x_;
            int num2 = position.______xxx___x__x__x__x_x;
            int num3 = offset;
            if (offset > 0)
            {
                while (true)
                {
                    string str = useDisplayText ? _xx_xx__x_x_x__x_xx_x_x(__xx____x_xxxxxx_x_xx_x_(num), num) : __xx____x_xxxxxx_x_xx_x_(num);
                    int num4 = str.Length - num2;
                    if (num4 >= num3)
                    {
                        break;
                    }
                    num3 -= num4 + 1;
                    num++;
                    num2 = 0;
                    if (num >= _____x___xx___x_x___xxx_)
                    {
                        return new _1_2_Line(num - 1, str.Length);
                    }
                }
                return new _1_2_Line(num, num2 + num3);
            }
            num3 = -num3;
            while (true)
            {
                int num5 = num2;
                if (num5 >= num3)
                {
                    break;
                }
                num3 -= num5 + 1;
                num--;
                if (num < 0)
                {
                    return ____xx___x__xxxx__x_xx;
                }
                num2 = (useDisplayText ? _xx_xx__x_x_x__x_xx_x_x(__xx____x_xxxxxx_x_xx_x_(num), num) : __xx____x_xxxxxx_x_xx_x_(num)).Length;
            }
            return new _1_2_Line(num, num2 - num3);
        }
        /// <summary>
        /// Text equal to the field value is replaced by the result looked up by the line's id and
        /// index. Any other text is returned as is.
        /// </summary>
        public string _xx_xx__x_x_x__x_xx_x_x(string lineText, int lineIndex)
        {
            if (lineText == __x_x__x__x_xxxx__xxxx_x)
            {
                return _x__x_x_xxx___xxx_xxx_x_(_x___xx_xx___xx___x__xxx(lineIndex), lineIndex);
            }
            return lineText;
        }
    }
}
