/*
 * Produces Markdown for one paragraph and inserts text into the stored lines. The Markdown builder
 * walks backward from a paragraph and collects each enclosing line whose parsed type is neither
 * Normal nor HR. It emits those lines outermost first, one tab deeper each time, and can then
 * append the deeper lines that follow as children. Insertion runs through one core method under a
 * lock: it normalizes newlines, may complete table-cell input by calling itself again, rewrites
 * the first line and adds any further lines between a before event and an after event. It then
 * marks each touched paragraph and returns the caret moved by the net length change, using the
 * offset mover below; marking a paragraph can arm a shared 500 ms timer whose handler raises a
 * change event for matching items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixlerio.__xxxx__xx__x_xxxxxx___
{
    public partial class __xxx_x__xx_x__xx_xx__x_
    {
        /// <summary>
        /// <para>从一个序号获取一段 Markdown</para>
        /// <para>Get a Markdown string from an index</para>
        /// </summary>
        /// <param name="paragraphIndex"><![CDATA[<para>段落序号</para><para>Paragraph Index</para>]]></param>
        /// <param name="nestLevel"><![CDATA[<para>当前段落嵌套水平</para><para>Current paragraph nest level</para>]]></param>
        /// <param name="includeChildren"><![CDATA[<para>Whether the child paragraphs are appended</para>]]></param>
        /// <param name="appendLineMarker"><![CDATA[<para>Whether a marker is appended after each line</para>]]></param>
        /// <returns><![CDATA[<para>The Markdown of the paragraph together with its enclosing paragraphs</para>]]></returns>
        public string _xx_x___xx_____xx_x_xx_(int paragraphIndex, int nestLevel, bool includeChildren, bool appendLineMarker)
        {
            // The paragraph id is the key into the entry dictionary that holds the base level; the
            // walk stops once an ancestor's level drops to or below that value.
            Guid paragraphId = _x_xx_xxx_x____xx___(paragraphIndex);
            List<string> ancestorLines = new();
            int currentIndex = paragraphIndex;
            int baseLevel = ____x__x_____xx__x____[paragraphId]._x________xxx_xx_____x_;
            int currentLevel = _xx_xx_xx_x__xx_x_xx_xx_(currentIndex);
            // Example with levels [0,1,2,2,3], a start at index 4 and a base level of 0: index 4
            // is processed, then 3 and then 1 as candidates. The scan then finds index 0 at level
            // 0, and the loop breaks before index 0 is processed.
            while (currentIndex >= 0)
            {
                string line = _____x_x___x_xx_xxxxxx__(currentIndex);
                // The starting paragraph is always kept; an ancestor is kept only if the parser
                // classifies it as something other than Normal or HR.
                bool include = currentIndex == paragraphIndex;
                if (!include)
                {
                    ____xxxxx_xxx_x__xx_xx_x type = __x__x__xxxx__x_xxxx__._x_xxx__xx__xx__x___x___(line, _xx_____xx_x__xx_xxx__x_(currentIndex), out _, out _, out _, out _, null);
                    include = type != ____xxxxx_xxx_x__xx_xx_x.Normal && type != ____xxxxx_xxx_x__xx_xx_x.HR;
                }
                if (include)
                    ancestorLines.Add(line);
                // Scans backward for the nearest earlier line whose level is strictly lower, and
                // makes it the next candidate. If none exists, currentIndex ends at -1 and the
                // outer loop stops.
                for (currentIndex--; currentIndex >= 0; currentIndex--)
                {
                    int level = _xx_xx_xx_x__xx_x_xx_xx_(currentIndex);
                    if (level < currentLevel)
                    {
                        currentLevel = level;
                        break;
                    }
                }
                // A line at or below the base level is never added, because the loop breaks before
                // processing it.
                if (currentLevel <= baseLevel)
                    break;
            }
            StringBuilder builder = new();
            // Lines were collected innermost first, so reading the list in reverse puts the
            // outermost ancestor first.
            for (int i = ancestorLines.Count - 1; i >= 0; i--)
            {
                // Headings H1 to H3 keep the heading prefix the parser returned; every other type
                // gets one fixed prefix string.
                string content = __x__x__xxxx__x_xxxx__.__x__x_xx__xxx_x_x____(ancestorLines[i], out ____xxxxx_xxx_x__xx_xx_x paragraphType, out string headingPrefix);
                string prefix;
                switch (paragraphType)
                {
                    case ____xxxxx_xxx_x__xx_xx_x.H1: case ____xxxxx_xxx_x__xx_xx_x.H2: case ____xxxxx_xxx_x__xx_xx_x.H3:
                        prefix = headingPrefix; break;
                    default:
                        prefix = _xxx_x_x_xxx__xx_x__x_x("ÂÏ", "²ý3\u0005\u0098ùØmî"); break;
                }
                // The post-increment gives the first emitted line the caller's nestLevel. After
                // the loop, nestLevel equals that value plus the number of emitted lines, which is
                // the indent later used for children.
                builder.Append(new string('\t', nestLevel++) + prefix);
                // The second check is made on the target paragraph, not on the line being emitted,
                // so it applies equally to every emitted line; when it holds, the content is
                // trimmed and wrapped in fixed strings.
                if (paragraphType == ____xxxxx_xxx_x__xx_xx_x.Code || __x________x__xx__xxx___(paragraphIndex))
                {
                    builder.Append(_xxx_x_x_xxx__xx_x__x_x("z", "záæÖS\u001C\u007Fj]") + content.Trim() + _xxx_x_x_xxx__xx_x__x_x("m", "´ö\u0008Y\u000BôeöÚ\u008FH|\u001F"));
                }
                else
                {
                    builder.Append(content);
                }
                if (appendLineMarker)
                    builder.Append('\uF402');
                // The separator goes between ancestor lines only, never after the last one.
                if (i > 0)
                    builder.Append(_xxx_x_x_xxx__xx_x__x_x("\u009E", "3\u009C\u0099+kx/n=("));
            }
            // Children are the lines after the paragraph whose level is strictly greater.
            // Collection stops at the first line at or below the paragraph's level, or at an entry
            // of the kind checked below.
            if (includeChildren)
            {
                int paragraphLevel = _xx_xx_xx_x__xx_x_xx_xx_(paragraphIndex);
                currentIndex = paragraphIndex + 1;
                bool lastWasBlank = true;
                bool firstChild = true;
                bool hasChildren = false;
                for (; currentIndex < __xxx_xx_x_x_x___xxxxxx_; currentIndex++)
                {
                    // An entry of this kind ends the child run whatever its level.
                    if (___xxxxx_xxxx___xxxxxx[currentIndex]._x_xx_x____x__xx_x_xx_ == _xxxxxxx__xx_x_x_x__x_x_.__xx_x_x_xxx__x____x__)
                        break;
                    int childLevel = _xx_xx_xx_x__xx_x_xx_xx_(currentIndex);
                    if (childLevel <= paragraphLevel)
                        break;
                    string childLine = _____x_x___x_xx_xxxxxx__(currentIndex);
                    // Runs of blank lines collapse to one, and because lastWasBlank starts true,
                    // leading blank children are dropped; for example, children "a", "", "", "b"
                    // emit a, one blank line, and b.
                    bool isBlank = childLine.Trim().Length == 0;
                    if (!isBlank || !lastWasBlank)
                    {
                        builder.Append(_xxx_x_x_xxx__xx_x__x_x("×", "¤bÀ\u0016$\u00AD\\b0!"));
                        // Before the first emitted child only, a field value (plus a marker if
                        // requested) separates the children from the ancestor block.
                        if (firstChild)
                        {
                            firstChild = false;
                            builder.Append(_x_x_xx_x_xx_xx___xx__);
                            if (appendLineMarker)
                                builder.Append('\uF402');
                            builder.Append(_xxx_x_x_xxx__xx_x__x_x("N", "\"Í\u0005O6w×"));
                        }
                        // Each child is indented by nestLevel copies of a fixed string, so
                        // children sit one level deeper than the last ancestor line.
                        for (int tab = 0; tab < nestLevel; tab++)
                            builder.Append(_xxx_x_x_xxx__xx_x__x_x("8-", "\u009D .\u001Ajì`"));
                        builder.Append(childLine);
                        // A kept blank child also gets the same field value appended, and it sets
                        // lastWasBlank to suppress further blanks.
                        if (isBlank)
                        {
                            builder.Append(_x_x_xx_x_xx_xx___xx__);
                            lastWasBlank = true;
                        }
                        else
                            lastWasBlank = false;
                        if (appendLineMarker)
                            builder.Append('\uF402');
                        hasChildren = true;
                    }
                }
                // When the last emitted child had text, closing text and the field value end the
                // block; if it was blank, that field value was already written.
                if (hasChildren && !lastWasBlank)
                {
                    builder.Append(_xxx_x_x_xxx__xx_x__x_x("¬", "Â<\u0082%>fél×Ï!"));
                    builder.Append(_x_x_xx_x_xx_xx___xx__);
                    if (appendLineMarker)
                        builder.Append('\uF402');
                }
            }
            return builder.ToString();
        }
        /// <summary>
        /// Sets the flag on the paragraph's entry and raises an event for each line in the range
        /// start..end the helper returns. Each event says whether its line is the given paragraph
        /// and whether it is the last in the range. It may arm the timer, and it returns end so
        /// that callers can continue after the whole range.
        /// </summary>
        private int ___xxx_x_x__x____xx__xxx(int paragraphIndex, _x_xx__xxxx_x__xx____xxx kind, _xx___x___xxx_xx_xx_xx_ context)
        {
            ____x__x_____xx__x____[_x_xx_xxx_x____xx___(paragraphIndex)].__x__x__xxxxxxx___x__xx_ = true;
            _x_xxx___x_x__x_x______(paragraphIndex, out int start, out int end);
            for (int index = start; index <= end; index++)
                ____xx_xx_x___xx_x_xxx?.Invoke(this, new _xx_x__xxx___x_x_x__x(_xxxx_x_______x___x___x._xx_x____x____x___x, index, 1, index == paragraphIndex, index == end, kind, context));
            if (__x__x__xxxx__x_xxxx__._x_____xxxx____xx___x_x(_____x_x___x_xx_xxxxxx__(paragraphIndex)))
                _xx_xx_xx_x_x__xxxxxx___();
            return end;
        }
        /// <summary>
        /// Creates the 500 ms timer lazily. The boolean field means the handler is subscribed and
        /// work is pending, so repeated arming before the timer fires adds no duplicate
        /// subscription.
        /// </summary>
        private void _xx_xx_xx_x_x__xxxxxx___()
        {
            lock (______xx___x___xxx____xx)
            {
                ___x__x_x_x_x____xx__x__ ??= new(500) { Enabled = true };
                if (!_xxxx_xx_____x_xxxxxx__x)
                {
                    ___x__x_x_x_x____xx__x__.Elapsed += __xxx__x__x__x__xx_x_x_;
                    _xxxx_xx_____x_xxxxxx__x = true;
                }
            }
        }
        /// <summary>
        /// Runs on a timer thread under the same lock as arming. If work is pending, it raises a
        /// change for every item in the matching state, clears the pending flag and unsubscribes.
        /// The timer stays enabled; the next arm reattaches the handler.
        /// </summary>
        private void __xxx__x__x__x__xx_x_x_(object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (______xx___x___xxx____xx)
            {
                if (_xxxx_xx_____x_xxxxxx__x)
                {
                    // ToList iterates over a copy, so the collection can change while changes are
                    // being raised without breaking the loop.
                    foreach (var item in ______xxx______x__x_xxxx.ToList())
                    {
                        if (item._xx___x_xx_x_xx___xx == _xx_x__x_xx__x____x_x_x._x_x__xx_x_x___x__xx____)
                            _xxxx___xx__x_xxxx_x_x__(item.__x_xx_x__xx__xx__xxx___, _x_xx__xxxx_x__xx____xxx._x_x___xx__x___x__x__x__, null);
                    }
                    _xxxx_xx_____x_xxxxxx__x = false;
                }
                ___x__x_x_x_x____xx__x__.Elapsed -= __xxx__x__x__x__xx_x_x_;
            }
        }
        /// <summary>
        /// An index at or beyond the count is ignored silently, and no event is raised.
        /// </summary>
        public void _xxxx___xx__x_xxxx_x_x__(int paragraphIndex, _x_xx__xxxx_x__xx____xxx kind, _xx___x___xxx_xx_xx_xx_ context)
        {
            if (paragraphIndex < __xxx_xx_x_x_x___xxxxxx_)
                _xxxxxxx_x__x_x_x__x___x?.Invoke(this, new _xx_x__xxx___x_x_x__x(_xxxx_x_______x___x___x.___x_x_xx__xxx_xxx___x_x, paragraphIndex, 1, false, true, kind, context));
        }
        /// <summary>
        /// Raised before new lines are added, covering the whole range of line indexes about to be
        /// inserted.
        /// </summary>
        private void ___x__xx______x____xxx_x(int startIndex, int count, _x_xx__xxxx_x__xx____xxx kind, _xx___x___xxx_xx_xx_xx_ context)
        {
            __x____x_xx_xx___x_xx_?.Invoke(this, new _xx_x__xxx___x_x_x__x(_xxxx_x_______x___x___x._xx___xxx_xxxx____xx__, startIndex, count, true, true, kind, context));
        }
        /// <summary>
        /// Marks the entry of the first new line and raises the after-insert event for the same
        /// range.
        /// </summary>
        private void _x_xxx____x__x__xxxxxxx(int startIndex, int count, _x_xx__xxxx_x__xx____xxx kind, _xx___x___xxx_xx_xx_xx_ context)
        {
            ____x__x_____xx__x____[_x_xx_xxx_x____xx___(startIndex)].__x__x__xxxxxxx___x__xx_ = true;
            _x_x_xxx_x_x_x_xx_xxx___?.Invoke(this, new _xx_x__xxx___x_x_x__x(_xxxx_x_______x___x___x._xx___xxx_xxxx____xx__, startIndex, count, true, true, kind, context));
        }

        /// <summary>
        /// Wrapper that fixes the edit kind to the one used for typed input, which is the only kind
        /// that can trigger auto-completion in the core method.
        /// </summary>
        public __xxx_x___x__xxx__x_x_xx ___x______x__xx___x__x_x(__xxx_x___x__xxx__x_x_xx position, string text, _xx___x___xxx_xx_xx_xx_ context, out bool inserted, out bool autoCompleted, bool ignoreReadOnly = false)
            => ___x______x__xx___x__x_x(position, text, _x_xx__xxxx_x__xx____xxx.______xxx____x_xx_____, context, out inserted, out autoCompleted, false, ignoreReadOnly);

        /// <summary>
        /// Same as the wrapper above but with the second kind, which gets the begin and end calls
        /// around the edit but no auto-completion.
        /// </summary>
        public __xxx_x___x__xxx__x_x_xx ______x__xxx____x___xxxx(__xxx_x___x__xxx__x_x_xx position, string text, _xx___x___xxx_xx_xx_xx_ context, out bool inserted, out bool autoCompleted, bool ignoreReadOnly = false)
            => ___x______x__xx___x__x_x(position, text, _x_xx__xxxx_x__xx____xxx.__xx_xxxxx___x____xx_, context, out inserted, out autoCompleted, false, ignoreReadOnly);

        /// <summary>
        /// Inserts the text unconverted (rawText true) and always ignores the read-only check.
        /// </summary>
        public __xxx_x___x__xxx__x_x_xx _x_xx_xxx_xxxxxx_x_x_xxx(__xxx_x___x__xxx__x_x_xx position, string text, _xx___x___xxx_xx_xx_xx_ context, out bool inserted, out bool autoCompleted)
            => _xx_____xx_x__xx_x__(position, text, true, true, _x_xx__xxxx_x__xx____xxx.___xxxxx_xx_xxx___x_x_, context, out inserted, out autoCompleted, false);

        /// <summary>
        /// Converts the text before insertion; the recursive completion calls use this entry with
        /// noAutoComplete true so completion cannot run again.
        /// </summary>
        internal __xxx_x___x__xxx__x_x_xx ___x______x__xx___x__x_x(__xxx_x___x__xxx__x_x_xx position, string text, _x_xx__xxxx_x__xx____xxx kind, _xx___x___xxx_xx_xx_xx_ context, out bool inserted, out bool autoCompleted, bool noAutoComplete = false, bool ignoreReadOnly = false)
            => _xx_____xx_x__xx_x__(position, text, false, ignoreReadOnly, kind, context, out inserted, out autoCompleted, noAutoComplete);

        private __xxx_x___x__xxx__x_x_xx _xx_____xx_x__xx_x__(__xxx_x___x__xxx__x_x_xx position, string text, bool rawText, bool ignoreReadOnly, _x_xx__xxxx_x__xx____xxx kind, _xx___x___xxx_xx_xx_xx_ context, out bool inserted, out bool autoCompleted, bool noAutoComplete = false)
        {
            // The lock serializes all insertions, including the recursive completion calls, which
            // re-enter on the same thread.
            lock (__xx_x__xxx_x_x__x___xx_)
            {
                autoCompleted = false;
                // Empty text, or a position the read-only check rejects, returns the position
                // unchanged with inserted false.
                if (text.Length == 0 || (!ignoreReadOnly && _xx__xx_xxx_xxxxx___xxx(position, true, false)))
                {
                    inserted = false;
                    return position;
                }
                // CRLF is replaced first so that the lone-CR replacement cannot turn it into two
                // newlines.
                text = text.Replace("\r\n", "\n").Replace('\r', '\n');
                // When this position check holds, one specific input is refused outright, and any
                // other input has its newlines turned into spaces so it stays on one line.
                if (_x___xxx__x__x_xxx(position))
                {
                    if (text == _xxx_x_x_xxx__xx_x__x_x("Û", "ËAÞåå¦ì\u000Fá"))
                    {
                        inserted = false;
                        return position;
                    }
                    else
                        text = text.Replace('\n', ' ');
                }
                inserted = true;
                if (!rawText)
                {
                    text = _x_xx_xxxx_xxxx__x___xxx._xxx_xxx_x_xxx__x__x(text);
                }
                string lineText = _____x_x___x_xx_xxxxxx__(position.___x____x__x__x_x_xx__x_);
                // Example: line "abcd", column 2 and text "X\nY" give "abX\nYcd", which splits
                // into ["abX","Ycd"].
                var newText = string.IsNullOrEmpty(lineText) ? text : lineText[..position._x_x__x__xx__xxxxx__xx__] + text + lineText[position._x_x__x__xx__xxxxx__xx__..];
                string[] newLines = newText.Split('\n');
                // Completion needs the typed-input kind, one of two specific inputs, the settings
                // flag on, and no recursion guard.
                if (kind == _x_xx__xxxx_x__xx____xxx.______xxx____x_xx_____)
                {
                    if ((text == _xxx_x_x_xxx__xx_x__x_x("\u009B", "Òs\u0090º") || text == __x__x__xxxx__x_xxxx__._xxx__xx___x_xx_x_xxx__) && __x___xxx__x______xx_xx && !noAutoComplete)
                    {
                        string prefix;
                        string suffix;
                        __xxx_x___x__xxx__x_x_xx cellStart;
                        // The table path is taken when either the current line or the spliced line
                        // parses as a table row; columnCount comes from the current line.
                        if (__x__x__xxxx__x_xxxx__._x_xx___xxx____x__x___x_(lineText, out int columnCount) || __x__x__xxxx__x_xxxx__._x_xx___xxx____x__x___x_(newText, out _))
                        {
                            // The cell end is the line length, or the point just before the last
                            // occurrence of the marker when the parser finds one.
                            int cellEnd = lineText.Length;
                            ______x___xx_x_x_xx_x_xx marker = __x__x__xxxx__x_xxxx__.____xxxxxxxxx_xx___x_x(lineText, out _, out _);
                            if (marker != null)
                                cellEnd = lineText.Remove(lineText.LastIndexOf(marker.ToString())).Length;
                            // When the caret is at the cell end, the text plus columnCount-1 pipes
                            // is inserted; for example, 3 columns give "||".
                            if (position._x_x__x__xx__xxxxx__xx__ == cellEnd)
                            {
                                cellStart = position;
                                if (marker != null)
                                    cellStart = new(position.___x____x__x__x_x_xx__x_, position._x_x__x__xx__xxxxx__xx__ + marker.ToString().Length);
                                suffix = new('|', columnCount - 1);
                                // If the line is exactly those pipes and the check on the previous
                                // line holds, the pipes are removed instead and the caret goes to
                                // the line start.
                                if (lineText != suffix || !_xx_____xx_x__xx_xxx__x_(position.___x____x__x__x_x_xx__x_ - 1))
                                    return ___x______x__xx___x__x_x(cellStart, text + suffix, kind, context, out _, out _, true);
                                __xxx_x___x__xxx__x_x_xx lineStart = new(position.___x____x__x__x_x_xx__x_, 0);
                                _xxxx__xxx__xx_xx__xx_x(lineStart, suffix.Length, context, out _);
                                return lineStart;
                            }
                            else if (position._x_x__x__xx__xxxxx__xx__ == 0)
                            {
                                // A caret at column 0 has no cell to complete.
                                prefix = null;
                                suffix = null;
                                cellStart = __xxx_x___x__xxx__x_x_xx.None;
                            }
                            else
                            {
                                // The enclosing pipes are found in the cleaned line. LastIndexOf
                                // starts at column-1, so a pipe just left of the caret counts.
                                string cleanLine = __x__x__xxxx__x_xxxx__._xx_xx_x_xx_x__xxxx_x_x(lineText);
                                int left = cleanLine.LastIndexOf('|', position._x_x__x__xx__xxxxx__xx__ - 1);
                                int right = cleanLine.IndexOf('|', position._x_x__x__xx__xxxxx__xx__);
                                if (left != -1 && right != -1 && left < position._x_x__x__xx__xxxxx__xx__)
                                {
                                    left++;
                                    // The cell bounds are narrowed to the nearest separator
                                    // strings on either side when these lie inside the pipes.
                                    int leftSeparator = cleanLine.LastIndexOf(__x__x__xxxx__x_xxxx__._xxx__xx___x_xx_x_xxx__, position._x_x__x__xx__xxxxx__xx__);
                                    if (leftSeparator != -1)
                                        leftSeparator += __x__x__xxxx__x_xxxx__._xxx__xx___x_xx_x_xxx__.Length;
                                    if (leftSeparator > left)
                                        left = leftSeparator;
                                    int rightSeparator = cleanLine.IndexOf(__x__x__xxxx__x_xxxx__._xxx__xx___x_xx_x_xxx__, position._x_x__x__xx__xxxxx__xx__);
                                    if (rightSeparator != -1 && rightSeparator < right)
                                        right = rightSeparator;
                                    // Prefix is the cell text left of the caret; suffix is the
                                    // text from the caret up to the right bound.
                                    prefix = lineText.Substring(left, position._x_x__x__xx__xxxxx__xx__ - left);
                                    suffix = lineText.Substring(position._x_x__x__xx__xxxxx__xx__, right - position._x_x__x__xx__xxxxx__xx__);
                                    cellStart = new(position.___x____x__x__x_x_xx__x_, left);
                                }
                                else
                                {
                                    prefix = null;
                                    suffix = null;
                                    cellStart = __xxx_x___x__xxx__x_x_xx.None;
                                }
                            }
                        }
                        else
                        {
                            // Outside tables, completion applies only when the spliced text has
                            // several lines; the cell then starts at column 0 of the line.
                            prefix = newLines[0];
                            suffix = newLines.Length > 1 ? newLines[1] : null;
                            cellStart = newLines.Length > 1 ? new(position.___x____x__x__x_x_xx__x_, 0) : __xxx_x___x__xxx__x_x_xx.None;
                        }
                        // Prefix and suffix are read only when cellStart is set, and every path
                        // that sets it also assigns both as non-null strings.
                        if (cellStart != __xxx_x___x__xxx__x_x_xx.None)
                        {
                            string completion = __x__x__xxxx__x_xxxx__._x__xx_x_xx__xx__x_xx_x(prefix);
                            if (completion.Length > 0)
                            {
                                autoCompleted = true;
                                // An empty completion falls through to plain insertion. If the
                                // completion equals the prefix in length, no suffix follows and
                                // the check fails, that many characters are removed at the cell
                                // start. Otherwise the text plus completion is inserted without
                                // recursion.
                                if (prefix.Length == completion.Length && suffix.Length == 0 && !__x__x__xxxx__x_xxxx__.________xx____xxx___xx_(completion))
                                {
                                    _xxxx__xxx__xx_xx__xx_x(cellStart, completion.Length, kind, context, out _);
                                    return cellStart;
                                }
                                else
                                    return ___x______x__xx___x__x_x(position, text + completion, kind, context, out _, out _, true);
                            }
                        }
                    }
                }
                // For both typing kinds, this call is paired with the end call after the edit.
                if (kind == _x_xx__xxxx_x__xx____xxx.______xxx____x_xx_____ || kind == _x_xx__xxxx_x__xx____xxx.__xx_xxxxx___x____xx_)
                    _xx__xx_xxx__x_x____xxx(context, _xxx_x_x_xxx__xx_x__x_x("+\u0007\u0003\u0012\u000CñØöâÕáÁÂØ¶¥³µ", "Q¾G\u000B×Û"), false);
                _x__xxxxx_xxx_________xx();
                // The first line is rewritten in place before the change is recorded with the
                // position, inserted length and context.
                _x__x___xx_____xx____x_x(position.___x____x__x__x_x_xx__x_, newLines[0]);
                ________xx_xxxx__xx_x__x._xx___xxx___x_x__x__xx(__x_x_x_x___x_x_x__._xxx_x______xxx__xxxx(position, text.Length, context), kind);
                // Any further lines are inserted at consecutive indexes between the before event
                // and the after event.
                if (newLines.Length > 1)
                {
                    ___x__xx______x____xxx_x(position.___x____x__x__x_x_xx__x_ + 1, newLines.Length - 1, kind, context);
                    for (int lineOffset = 1; lineOffset < newLines.Length; lineOffset++)
                        ___xx__x_xx_xx_xx_(position.___x____x__x__x_x_xx__x_ + lineOffset, newLines[lineOffset]);
                    _x_xxx____x__x__xxxxxxx(position.___x____x__x__x_x_xx__x_ + 1, newLines.Length - 1, kind, context);
                }
                // Sums the resulting line lengths plus one per line break; for "abcd" to
                // ["abX","Ycd"] this is 3+3+1=7, so delta is 3, the length of "X\nY".
                int totalLength = 0;
                for (int lineOffset = 0; lineOffset < newLines.Length; lineOffset++)
                    totalLength += _____x_x___x_xx_xxxxxx__(position.___x____x__x__x_x_xx__x_ + lineOffset).Length;
                totalLength += newLines.Length - 1;
                int delta = totalLength - lineText.Length;
                _xx_xxx_x_xx___x_x_x_x_x?.Invoke(this, _xxx__xx_xx_xxxx_xxx__xx.__xx_xxxxx_xx_____xx_(position, delta));
                // The loop has no body. Each marking call returns the end of its range, so index
                // skips past it until every new line is covered.
                for (int index = ___xxx_x_x__x____xx__xxx(position.___x____x__x__x_x_xx__x_, kind, context) + 1; index < position.___x____x__x__x_x_xx__x_ + newLines.Length; index = ___xxx_x_x__x____xx__xxx(index, kind, context), index++)
                { }
                __x__xx__xxx_x__xxxxxxxx(kind, context);
                if (kind == _x_xx__xxxx_x__xx____xxx.______xxx____x_xx_____ || kind == _x_xx__xxxx_x__xx____xxx.__xx_xxxxx___x____xx_)
                    __xxx_x___xx_xxxx_______(context, _xxx_x_x_xxx__xx_x__x_x("", "qÌHÇ\u009E]5"));
                // Recomputed after the marking and the calls that follow, so the notification and
                // the returned caret reflect the lines as they are now.
                totalLength = 0;
                for (int lineOffset = 0; lineOffset < newLines.Length; lineOffset++)
                    totalLength += _____x_x___x_xx_xxxxxx__(position.___x____x__x__x_x_xx__x_ + lineOffset).Length;
                totalLength += newLines.Length - 1;
                delta = totalLength - lineText.Length;
                ___xx___x_xx_xx____xxx_(_xxx__xx_xx_xxxx_xxx__xx.__xx_xxxxx_xx_____xx_(position, delta));
                // The caret moves forward by delta from the original position, measuring converted
                // line text.
                return _x__xxxxxx_x___x____xxx_(position, delta, true);
            }
        }
        /// <summary>
        /// <para>Move a position by a character offset across lines</para>
        /// </summary>
        /// <param name="position"><![CDATA[<para>开始位置</para><para>Start position</para>]]></param>
        /// <param name="offset"><![CDATA[<para>Character offset (positive is forward, negative is backward)</para>]]></param>
        /// <param name="processCode"><![CDATA[<para>Whether the line text is converted before measuring</para>]]></param>
        /// <returns><![CDATA[<para>移动后的位置</para><para>Position after the movement</para>]]></returns>
        public __xxx_x___x__xxx__x_x_xx _x__xxxxxx_x___x____xxx_(__xxx_x___x__xxx__x_x_xx position, int offset, bool processCode = true)
        {
            // A zero offset returns the same position without reading any line.
            if (offset == 0)
                return position;
            int line = position.___x____x__x__x_x_xx__x_;
            int column = position._x_x__x__xx__xxxxx__xx__;
            int remaining = offset;
            if (offset > 0)
                while (true)
                {
                    // Forward moves measure the line after conversion when processCode is set, so
                    // lengths match the converted text.
                    string lineText = processCode ? _______x__x__x_xxxxx(_____x_x___x_xx_xxxxxx__(line), line) : _____x_x___x_xx_xxxxxx__(line);
                    int available = lineText.Length - column;
                    if (available >= remaining)
                        return new(line, column + remaining);
                    // Each line break costs one character. Example: lines "abc" and "de" with
                    // (0,1) and offset 4 leave 1 remaining at (1,0), giving (1,1).
                    remaining -= available + 1;
                    line++;
                    column = 0;
                    // Running past the last line clamps to the end of the last line.
                    if (line >= __xxx_xx_x_x_x___xxxxxx_)
                        return new(line - 1, lineText.Length);
                }
            // Backward moves use the same costs: from (1,1), offset -4 gives (0,1), the reverse of
            // the forward example.
            remaining = -remaining;
            while (true)
            {
                int available = column;
                if (available >= remaining)
                    return new(line, column - remaining);
                remaining -= available + 1;
                line--;
                // Moving before the first line returns a fixed field position.
                if (line < 0)
                    return ___x_x_xxxx___xx_xxx__xx;
                column = (processCode ? _______x__x__x_xxxxx(_____x_x___x_xx_xxxxxx__(line), line) : _____x_x___x_xx_xxxxxx__(line)).Length;
            }
        }
        /// <summary>
        /// <para>Convert the Markdown string</para>
        /// </summary>
        /// <param name="markdown"><![CDATA[<para>Markdown 字符串</para><para>Markdown String</para>]]></param>
        /// <param name="paragraphIndex"><![CDATA[<para>段落序号</para><para>Paragraph index</para>]]></param>
        /// <returns><![CDATA[<para>处理过的字符串</para><para>String after the process</para>]]></returns>
        public string _______x__x__x_xxxxx(string markdown, int paragraphIndex)
        {
            // Only this one field value is replaced, by text looked up from the paragraph's id and
            // index; any other string comes back unchanged.
            if (markdown == ______x__xxx___xx__x_x_)
                return ____xx_____x_xxx__xx___(_x_xx_xxx_x____xx___(paragraphIndex), paragraphIndex);
            else
                return markdown;
        }
    }
}
