/*
 * Reformats a line together with its ancestor container lines into one string, writes inserted
 * text into the document's lines while raising line events, and moves a position by a signed
 * character offset across lines. _xxx_x____xxxxx__xxx_xxx walks upward by line depth to collect
 * ancestors, writes them outermost first with growing tab indentation, and can append the deeper
 * lines that follow. The public parse wrappers reach ____xxxx_x_xx__xx_x__x. Under a lock, it
 * merges the text into the current line at the column, splits it, writes the lines and raises
 * insert and change events. It then walks blocks through __x____xx__xx__x__xx__x and returns the
 * position shifted by the length change. A 500 ms timer, armed from block processing, runs
 * _______x_____x___xx_xx_ once per arming under the same lock that arms it.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Ixlerio._xx_xxxxxxxx__xxxx___xx
{
    public partial class ___x_xx_xxx_x_x_x___x_x_
    {
        /// <summary>
        /// 处理字符串，用于重新格式化，注意只在最外部可以调用。
        /// </summary>
        public string _xxx_x____xxxxx__xxx_xxx(int ___x__x___x_x_xx___x_x_, int ____xxxx____x__x__x____x, bool _xx_x_x__x_____xxxxx_xx, bool _xx__x___x____x__xx_____)
        {
            // The container of the starting line supplies baseDepth, the depth at which the upward
            // walk stops.
            Guid containerId = _xx_x__xx_____x_x_x_____(___x__x___x_x_xx___x_x_);
            List<string> headLines = new List<string>();
            int index = ___x__x___x_x_xx___x_x_;
            int baseDepth = ____x_x_xx_xxxxxx_xx__[containerId]._xxx___xx___xxxxxx;
            int depth = _xx_xxxxx_x__x_____x_xx_(index);
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            while (index >= 0)
            {
                string line = _xx__xx________x______(index);
                // The starting line is always kept. Ancestor lines are kept only when their tag is
                // neither Normal nor HR.
                bool keep = index == ___x__x___x_x_xx___x_x_;
                if (!keep)
                {
                    _x___x_xxxx__xxx_xx_ tag = ____xxxx_x_x___x__x__._xx_______xx_xx__x___x__(line,
                        __x_x__xxxx__x_x_x_xxxxx(index), out _, out _, out _, out _, null);
                    keep = tag != _x___x_xxxx__xxx_xx_.Normal
                           && tag != _x___x_xxxx__xxx_xx_.HR; // 去掉首部和尾部空白标签。
                }

                if (keep)
                {
                    headLines.Add(line);
                }
                index--;
                for (/*查找上一个父容器深度*/; index >= 0; index--)
                {
                    int nestedDepth = _xx_xxxxx_x__x_____x_xx_(index);
                    if (nestedDepth < depth)
                    {
                        depth = nestedDepth;
                        break;
                    }
                }
                if (depth <= baseDepth)
                {
                    break;
                }
            }

            builder = new System.Text.StringBuilder();
            // headLines was filled from innermost to outermost, so iterating backward writes the
            // outermost ancestor first.
            for (int i = headLines.Count - 1; i >= 0; i--)
            {
                string content;
                _x___x_xxxx__xxx_xx_ lineTag;
                string prefix;
                // Splits the stored line into its content, its tag and the prefix text that
                // produced the tag.
                content = ____xxxx_x_x___x__x__._____________x_x_xx_x_xx(
                    headLines[i],
                    out lineTag,
                    out prefix); //获取头标签

                string head;
                // For the three tags from Addendum to Addendum + 2, the line's own prefix is
                // reused as the head. Every other tag gets the fixed string from
                // _x_____x__xxx__xxxx_x_.
                if (lineTag >= _x___x_xxxx__xxx_xx_.Addendum
                    && lineTag <= _x___x_xxxx__xxx_xx_.Addendum + 2)
                {
                    head = prefix;
                }
                else
                {
                    head = _x_____x__xxx__xxxx_x_("()", "\u0094çß¥");
                }

                // The tab-count parameter is post-incremented for every written line, so each
                // deeper ancestor is indented one tab more. Its final value also sets the child
                // indentation at the k loop. Example: starting at 0 with three head lines gives 0,
                // 1 and 2 tabs, and children then get 3 repeats.
                builder.Append(new string('\t', ____xxxx____x__x__x____x++) + head);
                // Code lines, or any line when _______xxxx___xx_x_x_x holds for the starting line,
                // have their content trimmed and wrapped between two strings. Other lines are
                // appended unchanged.
                if (
                    lineTag == _x___x_xxxx__xxx_xx_.Code
                    || _______xxxx___xx_x_x_x(___x__x___x_x_xx___x_x_))
                {
                    builder.Append(
                        _x_____x__xxx__xxxx_x_("6", "e\u00998\u001F¨Y1fUuä") + content.Trim() + _x_____x__xxx__xxxx_x_("ø", "t]^h|y"));
                }
                else
                {
                    builder.Append(content);
                }

                if (_xx__x___x____x__xx_____)
                {
                    builder.Append('\uF402'); //绝对安全符
                }

                // The separator goes only between head lines, never after the last one.
                if (i > 0)
                {
                    builder.Append(_x_____x__xxx__xxxx_x_("\u008F", "Ì¢:Û\u0098\u009E&"));
                }
            }

            // Children are the lines after the starting line that are deeper than it. The scan
            // stops at the first line whose ___x_xx___xxxxx_xxx_x_x_ equals the given value, at
            // the first line not deeper than childDepth, or at the line count.
            if (_xx_x_x__x_____xxxxx_xx)
            {
                int childDepth = _xx_xxxxx_x__x_____x_xx_(___x__x___x_x_xx___x_x_);
                index = ___x__x___x_x_xx___x_x_ + 1; // 容器深度为在上一个容器的基础上。
                bool lastBlank = true;
                bool first = true;
                bool appended = false;
                for (; index < __x__xx_x_____xx_x_x_x__; index++)
                {
                    if (___xx_xxx_xx_xxxxx_xx__[index].___x_xx___xxxxx_xxx_x_x_ ==
                        _x__xxx_xx_x___xx_xx__x.__x__x__x_xxxx_xx_xxxxx_)
                        break;
                    depth = _xx_xxxxx_x__x_____x_xx_(index);
                    if (depth <= childDepth)
                        break;
                    string child = _xx__xx________x______(index);
                    bool isBlank = child.Trim().Length == 0;
                    // Blank lines are written only when the previously written child was not
                    // blank, so a run of blanks collapses to one. lastBlank starts true, so
                    // leading blank children are dropped.
                    if (!isBlank || !lastBlank)
                    {
                        builder.Append(_x_____x__xxx__xxxx_x_("M", "¢Ö\u008BBUàÖ\n"));
                        // The opening sequence is written once, just before the first child that
                        // is actually written.
                        if (first)
                        {
                            first = false;
                            builder.Append(_x______x__x_xxxx_xxxx_);
                            if (_xx__x___x____x__xx_____)
                            {
                                builder.Append('\uF402'); //绝对安全符
                            }

                            builder.Append(_x_____x__xxx__xxxx_x_("±", "--包含--"));
                        }

                        for (int k = 0; k < ____xxxx____x__x__x____x; k++)
                            builder.Append(_x_____x__xxx__xxxx_x_("¶¯", "ëCÑ\u0087ß¡$AÛ"));
                        builder.Append(child);
                        if (isBlank)
                        {
                            builder.Append(_x______x__x_xxxx_xxxx_);
                            lastBlank = true; // 一轮之内最多一个空行。
                        }
                        else
                        {
                            lastBlank = false;
                        }

                        if (_xx__x___x____x__xx_____)
                        {
                            builder.Append('\uF402'); //绝对安全符
                        }

                        appended = true;
                    }
                }

                // A closing string and _x______x__x_xxxx_xxxx_ are added only when some child was
                // written and the last written child was not blank. A written blank child already
                // ended with _x______x__x_xxxx_xxxx_.
                if (appended && !lastBlank)
                {
                    builder.Append(_x_____x__xxx__xxxx_x_("\u0013", "cÓ\u0097J\u0011"));
                    builder.Append(_x______x__x_xxxx_xxxx_);
                    if (_xx__x___x____x__xx_____)
                    {
                        builder.Append('\uF402'); //绝对安全符
                    }
                }
            } //显示容器元素内的所有内容

            return builder.ToString();
        }

        /// <summary>处理块</summary>
        private int __x____xx__xx__x__xx__x(int lineIndex,
            _xxx_xxxxxxx__xx_x___x_ kind,
            __x__x_xxxx____xxx____ context)
        {
            // Marks the container of lineIndex before any event for its block is raised.
            ____x_x_xx_xxxxxx_xx__[_xx_x__xx_____x_x_x_____(lineIndex)].___x_xx_xx_x_xxx___x___x = true;
            // Gets the bounds of the block that contains lineIndex.
            __x_xx_____x_xx__x_____x(lineIndex, out int firstLine, out int lastLine);
            for (int index = firstLine;
                 index <= lastLine;
                 index++)
            {
                // Raises one event per line of the block, each covering one line. The first flag
                // is true only for lineIndex and the second only for lastLine. Nothing is raised
                // when there are no subscribers.
                __xx___x___xxx___xxx__x?.Invoke(
                    this,
                    new __x_xx__x_x___xxxx___xx(
                        ____x_x_x____x_x_x_x__xx.___x__xx__xx___x__xx,
                        index,
                        1,
                        index == lineIndex,
                        index == lastLine,
                        kind,
                        context));
            }

            // When the text of lineIndex passes this check, the timer is armed so that pending
            // items are processed later.
            if (____xxxx_x_x___x__x__._x__x___xxx___xxxxx_(_xx__xx________x______(lineIndex)))
                __xx__xxx__x____xxxxx_xx();
            // Returning lastLine lets the caller's block loop continue just after this block.
            return lastLine;
        }


        private void __xx__xxx__x____xxxxx_xx()
        {
            // The timer is created once with a 500 ms interval and kept running. The flag means
            // the handler is attached at most once per arming, so repeated calls within an
            // interval do not stack handlers.
            lock (_xx__x_xxxxx_xx_xx_x_x_)
            {
                if (___xx_x__xx_x__xx_x__x_ == null)
                {
                    ___xx_x__xx_x__xx_x__x_ = new System.Timers.Timer(500);
                    ___xx_x__xx_x__xx_x__x_.Start();
                }

                if (!__xxx___xx__xxx__x_x_xx)
                {
                    ___xx_x__xx_x__xx_x__x_.Elapsed += _______x_____x___xx_xx_;
                    __xxx___xx__xxx__x_x_xx = true;
                }
            }
        }

        /// <summary>
        /// 超时处理事件定时器。
        /// </summary>
        private void _______x_____x___xx_xx_(object sender,
            System.Timers.ElapsedEventArgs e)
        {
            lock (_xx__x_xxxxx_xx_xx_x_x_)
            {
                if (__xxx___xx__xxx__x_x_xx)
                {
                    // Iterates over a ToList snapshot, so calls made inside the loop do not
                    // iterate the live collection.
                    var pending = __x_xxx_xxx__xx_x_x_x_.ToList();
                    foreach (var item in pending)
                    {
                        // Only items in this one state are passed on, each with a fixed kind and a
                        // null context.
                        if (item.___x_xx_x_x_xx___x_xx == _x_x___xxx_xxx_._____x_x__x_xxx_x__xx___)
                        {
                            _xxx_x_xxx_xx_x_______(item._x_xxxxx___x_x____x_x_xx, _xxx_xxxxxxx__xx_x___x_._______x_x__xxx__xx_x_xx, null);
                        }
                    }

                    __xxx___xx__xxx__x_x_xx = false;
                }

                // The handler detaches itself after every run, so it fires once per arming while
                // the timer keeps ticking with no handler until armed again.
                ___xx_x__xx_x__xx_x__x_.Elapsed -= _______x_____x___xx_xx_;
            }
        }

        public void _xxx_x_xxx_xx_x_______(int __x_x__xxx___xx_x__xxx_, _xxx_xxxxxxx__xx_x___x_ __xxxx_xxx_xx_x___xx_xx_,
            __x__x_xxxx____xxx____ ____xx_x__x_xx______x_)
        {
            // Indices at or beyond the line count are ignored without an event. The event covers
            // one line, with the flags false and true.
            if (__x_x__xxx___xx_x__xxx_ < __x__xx_x_____xx_x_x_x__)
            {
                _x_______x_x_xx__xxxx_x?.Invoke(
                    this,
                    new __x_xx__x_x___xxxx___xx(
                        ____x_x_x____x_x_x_x__xx.__x__xx_xxxxxx___xx_x___, __x_x__xxx___xx_x__xxx_, 1, false, true,
                        __xxxx_xxx_xx_x___xx_xx_, ____xx_x__x_xx______x_));
            }
        }

        private void __xx__xxxxx_xx___x__(int firstLine, int lineCount,
            _xxx_xxxxxxx__xx_x___x_ kind, __x__x_xxxx____xxx____ context)
        {
            // Announces lineCount lines starting at firstLine. The parser calls this before the
            // extra lines are written.
            ____________x___xx_x___x?.Invoke(
                this,
                new __x_xx__x_x___xxxx___xx(
                    ____x_x_x____x_x_x_x__xx.__x_xx__x_x________x_x, firstLine, lineCount,
                    true, true, kind, context));
        }

        private void _xxxx__x___xxx___x___x(int firstLine, int lineCount,
            _xxx_xxxxxxx__xx_x___x_ kind, __x__x_xxxx____xxx____ context)
        {
            // Marks the container of firstLine, then raises the same kind of payload on a second
            // event. The parser calls this after the extra lines are written.
            ____x_x_xx_xxxxxx_xx__[_xx_x__xx_____x_x_x_____(firstLine)].___x_xx_xx_x_xxx___x___x = true;
            ___x_x_xx__xxxxxxx___?.Invoke(
                this,
                new __x_xx__x_x___xxxx___xx(
                    ____x_x_x____x_x_x_x__xx.__x_xx__x_x________x_x, firstLine, lineCount,
                    true, true, kind, context));
        }

        /// <summary>
        /// 进行语法分析。
        /// </summary>
        public __x_____xx____x_x____x_ _xx_x__x_xxx_xxx_x_xxx(__x_____xx____x_x____x_ _x_xxx_x__xx___xxxx_x_xx,
            string __xxxxxxx___x_xx__xxx__, __x__x_xxxx____xxx____ _x_x_x__xxx__x_xxxx_x, out bool _x_xx_xxx_x__x_xx__xxxx_,
            out bool _xx____xxx___xx___xxx_, bool __x_x__x_x____x_x_xx_x_x = false)
        {
            // Parses with the kind handled by the inline-code branch, with inline-code handling
            // enabled and raw false.
            return _xx_x__x_xxx_xxx_x_xxx(_x_xxx_x__xx___xxxx_x_xx, __xxxxxxx___x_xx__xxx__,
                _xxx_xxxxxxx__xx_x___x_.__x_____x__x__xx_x_xxxxx, _x_x_x__xxx__x_xxxx_x, out _x_xx_xxx_x__x_xx__xxxx_,
                out _xx____xxx___xx___xxx_, false, __x_x__x_x____x_x_xx_x_x);
        }

        /// <summary>
        /// 语法分析，获取默认语法文件。
        /// </summary>
        public __x_____xx____x_x____x_ ____xx__x__x__xxxxxx___(__x_____xx____x_x____x_ _x__xxx_x__x__xxx_xx_xxx,
            string _x__xx__xxx__x___xx__xx_, __x__x_xxxx____xxx____ _x___xx_x______x__xxx_x_, out bool ___x_x_x__xx_x__x,
            out bool _xx_x_x______xx___xxxxx, bool _xxx_x_x_xx_xx_xxx__x_x_ = false)
        {
            // Same as the previous wrapper, but with the other kind that triggers the calls before
            // and after writing.
            return _xx_x__x_xxx_xxx_x_xxx(_x__xxx_x__x__xxx_xx_xxx, _x__xx__xxx__x___xx__xx_,
                _xxx_xxxxxxx__xx_x___x_._x_xx_xx__xxx____x_x, _x___xx_x______x__xxx_x_, out ___x_x_x__xx_x__x,
                out _xx_x_x______xx___xxxxx, false, _xxx_x_x_xx_xx_xxx__x_x_);
        }

        /// <summary>
        /// 分析字符串。语法规则生成树。
        /// </summary>
        public __x_____xx____x_x____x_ _xx__x_x___x_____xx___xx(__x_____xx____x_x____x_ _xx_________x___x_x__x_,
            string __x_x_x_____x_x_x_x_, __x__x_xxxx____xxx____ __xxxxxx__xx_________x, out bool _xxxx_xx___x_xxx_x______,
            out bool _x_x__xx_xxx_xx___x_xxxx)
        {
            // Calls the core with raw and force both true, so the text skips the transform and the
            // early-exit position check.
            return ____xxxx_x_xx__xx_x__x(_xx_________x___x_x__x_, __x_x_x_____x_x_x_x_, true, true,
                _xxx_xxxxxxx__xx_x___x_.__________xxx_xxxx__x, __xxxxxx__xx_________x, out _xxxx_xx___x_xxx_x______,
                out _x_x__xx_xxx_xx___x_xxxx, false);
        }

        /// <summary>
        /// 进行语法分析。
        /// </summary>
        internal __x_____xx____x_x____x_ _xx_x__x_xxx_xxx_x_xxx(__x_____xx____x_x____x_ position,
            string text, _xxx_xxxxxxx__xx_x___x_ kind,
            __x__x_xxxx____xxx____ context, out bool changed,
            out bool inlineCode, bool skipInlineCode = false, bool force = false)
        {
            return
                ____xxxx_x_xx__xx_x__x(position, text, false,
                    force, kind, context, out changed,
                    out inlineCode, skipInlineCode);
        }

        /// <summary>
        /// 分析 Markdown 的语法规则树转换成的字符串，实现语法着色。
        /// </summary>
        private __x_____xx____x_x____x_ ____xxxx_x_xx__xx_x__x(__x_____xx____x_x____x_ position,
            string text,
            bool raw, bool force,
            _xxx_xxxxxxx__xx_x___x_ kind, __x__x_xxxx____xxx____ context,
            out bool changed,
            out bool inlineCode, bool skipInlineCode = false)
        {
            // The whole parse runs under one lock, so concurrent calls cannot interleave line
            // writes and events.
            lock (_x_xx___x__xxx___xx_x__x)
            {
                inlineCode = false;
                // 处理一些基本的信息。
                if (text.Length == 0
                    || (!force && __xx__xx_x________xx_xx(position, true,
                        false)))
                {
                    changed = false;
                    return position;
                }

                // Turns CRLF and lone CR into LF, so the later split sees a single line separator.
                text = text.Replace("\r\n", "\n").Replace('\r', '\n');
                // For positions that pass this check, one specific text is rejected unchanged, and
                // any other text has its newlines turned into spaces so it stays on one line.
                if (_xxxxxxxxx___x_xx_xx_xx_(position))
                {
                    if (text == _x_____x__xxx__xxxx_x_("þ", "g_yeg___~__bW_e_lg_U"))
                    {
                        changed = false;
                        return position;
                    }

                    text = text.Replace('\n', ' ');
                }

                changed = true;
                // 按行分割。
                if (!raw)
                {
                    text = __x___x__x_x_x_______xx_.__xx__xxx__xx_x___xx__x(text);
                }


                // The text is spliced into the current line at the column. A null or empty line
                // gives the text alone. Example: line "abcd", column 2, text "X\nY" gives
                // "abX\nYcd", split into "abX" and "Ycd".
                var before = _xx__xx________x______(position.___x__x_x_xx____x_x_x_x_);
                var merged = string.IsNullOrEmpty(before)
                    ? text
                    : before.Substring(0, position.________xxx_x__x___xx__x) + text +
                      before.Substring(
                          position.________xxx_x__x___xx__x);
                var lines = merged.Split(new[] { '\n' }, StringSplitOptions.None);

                // 对代码的评估
                if (kind == _xxx_xxxxxxx__xx_x___x_.__x_____x__x__xx_x_xxxxx)
                {
                    // Inline-code handling runs only for this kind, only for two particular insert
                    // texts, only when _x_xx_x__xxx__xxx___ is set, and only when not skipped. The
                    // recursive calls below pass skipInlineCode true, so this branch is not
                    // entered again inside them.
                    if ((text == _x_____x__xxx__xxxx_x_("²", "\\¯*\u0082") || text == ____xxxx_x_x___x__x__.___xxx_xxxx__xx____x___x)
                        && _x_xx_x__xxx__xxx___
                        && !skipInlineCode)
                    {
                        string isText;
                        string ibText;
                        __x_____xx____x_x____x_ target;
                        bool ignoredChanged;
                        bool ignoredInline;
                        if (____xxxx_x_x___x__x__.____xx___xx_x_x___x___x_(before, out int openCount)
                            || ____xxxx_x_x___x__x__.____xx___xx_x_x___x___x_(merged, out _))
                        {
                            // length is the line length up to the last occurrence of the end tag,
                            // or the full length when no end tag is found.
                            var length = before.Length;
                            var endTag = ____xxxx_x_x___x__x__.__x_xxxxx_xxxx__xx_x___(before, out _, out _);
                            if (endTag != null)
                            {
                                length = before.Remove(before.LastIndexOf(endTag.ToString())).Length;
                            }

                            // With the cursor right at that point, codeContent holds openCount - 1
                            // bars. The text is then re-inserted with those bars, after the end
                            // tag when one exists.
                            if (position.________xxx_x__x___xx__x == length)
                            {
                                var element = position;
                                if (endTag != null)
                                    element = new __x_____xx____x_x____x_(position.___x__x_x_xx____x_x_x_x_,
                                        position.________xxx_x__x___xx__x + endTag.ToString().Length);
                                string codeContent = new string('|', openCount - 1);
                                // When the line holds nothing but those bars and the previous line
                                // passes the check, the bars are handled from column 0 and that
                                // line start is returned.
                                if (before == codeContent
                                    && __x_x__xxxx__x_x_x_xxxxx(position.___x__x_x_xx____x_x_x_x_ - 1))
                                {
                                    var lineStart = new __x_____xx____x_x____x_(position.___x__x_x_xx____x_x_x_x_, 0);
                                    __x__x_xx_x_xx_x__xxxx_x(lineStart, codeContent.Length, context,
                                        out ignoredInline);
                                    return lineStart;
                                }

                                return _xx_x__x_xxx_xxx_x_xxx(element, text + codeContent, kind,
                                    context, out ignoredChanged, out ignoredInline,
                                    true, false);
                            }

                            // At column 0 the sentinel position is used as the target, which skips
                            // the extraction below.
                            if (position.________xxx_x__x___xx__x == 0)
                            {
                                isText = null;
                                ibText = null;
                                target = __x_____xx____x_x____x_.____x____xxxxxxx__xx__x_;
                            }
                            else
                            {
                                // Offsets are found in b but used to cut before, so b must keep
                                // the same character offsets as before.
                                var b = ____xxxx_x_x___x__x__.___x_xxx___xxx___xx_x(before); //隔离元素深度的纯供给
                                int is_ind = b.LastIndexOf('|', position.________xxx_x__x___xx__x - 1); //取到最近的前置【竖线】
                                int ib_ind = b.IndexOf('|', position.________xxx_x__x___xx__x); //取到最近的后置【竖线】
                                if (is_ind != -1 && ib_ind != -1 && is_ind < position.________xxx_x__x___xx__x)
                                {
                                    // The start moves past the preceding bar, or past a later
                                    // ___xxx_xxxx__xx____x___x marker. The end moves back to that
                                    // marker when it comes before the next bar. Example: before
                                    // "|ab|cd|" at column 3 with no marker gives start 1, end 3,
                                    // isText "ab", ibText "" and target column 1.
                                    is_ind = is_ind + 1;
                                    var is_end_ind = b.LastIndexOf(____xxxx_x_x___x__x__.___xxx_xxxx__xx____x___x,
                                        position.________xxx_x__x___xx__x);
                                    if (is_end_ind != -1)
                                    {
                                        is_end_ind = is_end_ind + ____xxxx_x_x___x__x__.___xxx_xxxx__xx____x___x.Length;
                                    }

                                    if (is_end_ind > is_ind)
                                        is_ind = is_end_ind;
                                    var ib_end_ind = b.IndexOf(____xxxx_x_x___x__x__.___xxx_xxxx__xx____x___x,
                                        position.________xxx_x__x___xx__x);
                                    if (ib_end_ind != -1 && ib_end_ind < ib_ind)
                                        ib_ind = ib_end_ind;
                                    isText = before.Substring(is_ind, position.________xxx_x__x___xx__x - is_ind);
                                    ibText = before.Substring(position.________xxx_x__x___xx__x, ib_ind - position.________xxx_x__x___xx__x);
                                    target = new __x_____xx____x_x____x_(position.___x__x_x_xx____x_x_x_x_, is_ind); //头标签的位置
                                }
                                else //行内代码的格式解析不完全，回退
                                {
                                    isText = null;
                                    ibText = null;
                                    target = __x_____xx____x_x____x_.____x____xxxxxxx__xx__x_;
                                }
                            }
                        }
                        else
                        {
                            // Without the bar pattern, the first two split lines serve as the text
                            // before and after, and the target is column 0 of the line.
                            isText = lines[0];
                            ibText = lines[1];
                            target = new __x_____xx____x_x____x_(position.___x__x_x_xx____x_x_x_x_, 0);
                        }

                        // 在这里把行内代码抽出来抽
                        if (target != __x_____xx____x_x____x_.____x____xxxxxxx__xx__x_)
                        {
                            // A non-empty leftCode sets inlineCode. It is handled in place at the
                            // target only when isText is entirely code, nothing follows, and the
                            // check fails. Otherwise text + leftCode is re-parsed with
                            // skipInlineCode true.
                            string leftCode = ____xxxx_x_x___x__x__._x_x__xxx__xxxxx__xxxx__(isText);
                            if (leftCode.Length > 0)
                            {
                                //设置为行内代码
                                inlineCode = true;
                                if (isText.Length == leftCode.Length && ibText.Length == 0 &&
                                    !____xxxx_x_x___x__x__._xxxxx__xx_x__xxxxxx____(leftCode))
                                {
                                    __x__x_xx_x_xx_x__xxxx_x(target, leftCode.Length, kind, context,
                                        out ignoredInline);
                                    return target;
                                }

                                return _xx_x__x_xxx_xxx_x_xxx(position, text + leftCode,
                                    kind, context, out ignoredInline,
                                    out ignoredChanged, true, false);
                            }
                        }
                    }
                }
                // Both kinds get this call before writing and a matching call after block
                // processing.
                if (kind == _xxx_xxxxxxx__xx_x___x_.__x_____x__x__xx_x_xxxxx // 示例内容。
                    || kind == _xxx_xxxxxxx__xx_x___x_._x_xx_xx__xxx____x_x // 数学公式。
                   )
                {
                    __x____xxxx_xxx_x_x_xx(context,
                        _x_____x__xxx__xxxx_x_("ñÑµ¨¦¯¶\u008C\u0088\u0083·hyqiLH\\", "\u0007üFn"), false);
                }
                _xx__xx____x___xx___xxx_();
                // The first split line replaces the position's own line. Any further lines go to
                // the lines directly below it.
                _x____x_x_x____x_xxx__(position.___x__x_x_xx____x_x_x_x_, lines[0]);

                ___xx___x_x_______xxx___.__xxx_________xxx__x_x(
                    _xxxx_xx_x__x_x__xxxxx.__x_xx__xx_x__xxxx_xxxxx(position, text.Length,
                        context), kind);
                if (lines.Length > 1)
                {
                    __xx__xxxxx_xx___x__(position.___x__x_x_xx____x_x_x_x_ + 1, lines.Length - 1, kind,
                        context);
                    for (int un = 1; un < lines.Length; un++)
                    {
                        _x____x_x_x_xxxx_xxx____(position.___x__x_x_xx____x_x_x_x_ + un, lines[un]);
                    }

                    _xxxx__x___xxx___x___x(position.___x__x_x_xx____x_x_x_x_ + 1, lines.Length - 1, kind,
                        context);
                }


                // The new total length is the stored length of every written line plus one per
                // line break. Subtracting the old line length gives the delta. Example: "abcd"
                // becoming "abX" and "Ycd" gives 3 + 3 + 1 = 7, so the delta is 3.
                int total = 0;
                for (int uo = 0; uo < lines.Length; uo++)
                {
                    total += _xx__xx________x______(position.___x__x_x_xx____x_x_x_x_ + uo).Length;
                }

                total += lines.Length - 1;
                int delta = total - before.Length;
                _x__xxxx__x_x__x__x_xx_x?.Invoke(this,
                    __xxxx_x__xxx_xxxx_xx___._xxx_x____x________x_xxx(position, delta));

                for (int up = __x____xx__xx__x__xx__x(position.___x__x_x_xx____x_x_x_x_, kind, context) + 1;
                     up < position.___x__x_x_xx____x_x_x_x_ + lines.Length;
                     up = __x____xx__xx__x__xx__x(up, kind, context), up++)
                {
                    // 为处理嵌套准备。
                }

                ___xx_x__x__xxx__x_xxx_(kind, context);
                if (kind == _xxx_xxxxxxx__xx_x___x_.__x_____x__x__xx_x_xxxxx // 评估代码。
                    || kind == _xxx_xxxxxxx__xx_x___x_._x_xx_xx__xxx____x_x // 评估公式。
                   )
                {
                    ___xx___x___xxx_xx____x_(context
                        , _x_____x__xxx__xxxx_x_("1\u0011õèæïöÌÈÃ÷«¸¶¨\u008F\u0089\u0083", "ÕÉ!·«¿\u008A"));
                }

                // The length is measured again from the stored lines after block processing, so
                // the second delta reflects the lines as they stand then.
                total = 0;
                for (int uq = 0; uq < lines.Length; uq++)
                {
                    total += _xx__xx________x______(position.___x__x_x_xx____x_x_x_x_ + uq).Length;
                }

                total += lines.Length - 1;
                delta = total - before.Length;
                __x_xx_xx____x_xx__x__(__xxxx_x__xxx_xxxx_xx___
                    ._xxx_x____x________x_xxx(
                        position, delta));
                // The result is the start position moved forward by the final delta, measured over
                // the lines as returned by _x_xx___xx_xxxxx__xxx_x_.
                return _x____xxxx__xx_xx_xx_x_x(position, delta, true);
            }
        }

        public __x_____xx____x_x____x_ _x____xxxx__xx_xx_xx_x_x(__x_____xx____x_x____x_ __x_x_x_x___x_x______x__
            , int __xx__xxxx_xxxxxxxx__xxx, bool __x__x_xxx___xxx__xxx_xx = true)
        {
            // Moves a position by a signed character count, with each line break counting as one
            // character.
            if (__xx__xxxx_xxxxxxxx__xxx == 0)
                return __x_x_x_x___x_x______x__;
            int line = __x_x_x_x___x_x______x__.___x__x_x_xx____x_x_x_x_;
            int column = __x_x_x_x___x_x______x__.________xxx_x__x___xx__x;
            int remaining = __xx__xxxx_xxxxxxxx__xxx;
            // Going forward, the move ends on the current line if the rest of the line covers what
            // remains. Otherwise it uses up the rest of the line plus the break and moves to
            // column 0 of the next line. Example: lines "abc" and "de", start (0,1), offset 4: 2
            // is short, 1 remains, and the result is (1,1).
            if (__xx__xxxx_xxxxxxxx__xxx > 0)
            {
                string lineText;
                do
                {
                    lineText =
                        __x__x_xxx___xxx__xxx_xx
                            ? _x_xx___xx_xxxxx__xxx_x_(_xx__xx________x______(line), line)
                            : _xx__xx________x______(line);
                    var available = lineText.Length - column;
                    if (available >= remaining)
                        return new __x_____xx____x_x____x_(line, column + remaining);
                    remaining -= available + 1;
                    line++;
                    column = 0;
                } while (line < __x__xx_x_____xx_x_x_x__);
                // Running past the last line clamps the result to the end of the last line.
                return new __x_____xx____x_x____x_(line - 1, lineText.Length);
            }

            remaining = -remaining;
            while (true)
            {
                var available = column;
                if (available >= remaining)
                    return new __x_____xx____x_x____x_(line, column - remaining);
                remaining -= available + 1;
                line--;
                if (line < 0)
                    return ___xx_x____x_xx_x_xxxx__;
                column = (__x__x_xxx___xxx__xxx_xx
                        ? _x_xx___xx_xxxxx__xxx_x_(_xx__xx________x______(line), line)
                        : _xx__xx________x______(line))
                    .Length;
            }
        }


        public string _x_xx___xx_xxxxx__xxx_x_(string _x____x___xx_x__x_x_x_x_, int __x_x_x_xxxxx____x_x__)
        {
            // Only text equal to _xx__xx_xx_x_xxx__x___x_ is replaced, using the line's container
            // and its index. Any other text comes back unchanged.
            if (_x____x___xx_x__x_x_x_x_ == _xx__xx_xx_x_xxx__x___x_)
            {
                return __x__x__x_xx__x_______(_xx_x__xx_____x_x_x_____(__x_x_x_xxxxx____x_x__), __x_x_x_xxxxx____x_x__);
            }

            return _x____x___xx_x__x_x_x_x_;
        }
    }
}
