/*
 * Removes text between two editor positions and builds an indented summary of a range of lines,
 * working over a shared per-line section list. Lines whose section type is
 * __xxx_x_xx__xxx__x______ are numbered from 1 in document order; _x_xx__xx_xxxxxxxxxx_xxx and
 * _x_xxxxxx__xx___xx_____x convert between that ordinal and a line index, and the summary uses the
 * same ordinals. The removal core runs under a lock: it snapshots the marked-line list, records
 * the removed text, rewrites or joins lines, then rebuilds the list and raises a per-line event
 * wherever the old and new markings differ. Its change event is either raised at once or queued
 * until _xx_x__xxxxx_xx__xxxxx drains the queue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace Ixlerio._x_x_xx__x__x_xxxxx___
{
    public partial class _xx__xx__x_xx__x___x_xx_
    {
        #region 缩进相关

        // 获取某行指定位置之前的所有缩进信息
        public string _xx_xx_xx__x_x_x_xxxxxx(Guid id, int startLineIndex)
        {
            // 相应行首尾位置
            var s = new StringBuilder();
            // Resolves the line range tied to id; when the range starts and ends on the same line
            // the method returns the constant _xxxx_x_xxxx_xx__x_x__xx instead of building text.
            _xx___x_xx_x_x__xxxxxxx lineBegin, lineEnd;
            _xxxx_x____xxxx__x__x_(id, false, out  lineBegin, out   lineEnd);
            if (lineBegin.__x_x_xxx_x_xxxxx__x_xx == lineEnd.__x_x_xxx_x_xxxxx__x_xx)
            {
                return _xxxx_x_xxxx_xx__x_x__xx;
            }

            // Lines before the range start are never emitted, so the start index is raised to the
            // range's first line.
            if (startLineIndex < lineBegin.__x_x_xxx_x_xxxxx__x_xx)
            {
                startLineIndex = lineBegin.__x_x_xxx_x_xxxxx__x_xx;
            }
            // 参考前一行的缩进
            var charIndex = int.MaxValue;
            // The first pass looks at qualifying lines from the start index to the range end and
            // picks the one with the smallest __x_xx__xx_x_xxx__x_xxx value; that line's level
            // becomes the base level. If no line qualifies, both values stay int.MaxValue, and no
            // padding or wrapping is applied later.
            var indentLevel = int.MaxValue;
            int referIndex;
            for (var l = startLineIndex; l <= lineEnd.__x_x_xxx_x_xxxxx__x_xx; l++)
            {
                var sectionInfo = ___xx_x_xx__xxxxxx_x_x_x[l];
                if (sectionInfo.__x___xxxxxxx_x_x__x_xxx == _xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_.__xxx_x_xx__xxx__x______)
                {
                    if (sectionInfo.__x_xx__xx_x_xxx__x_xxx < charIndex)
                    {
                        charIndex = sectionInfo.__x_xx__xx_x_xxx__x_xxx;
                        indentLevel = ____xxx_xx_____x_x_x_x__._x___xxxx_x___x_x_____xx(__x__x_____x_x_xx___xxx(l));
                    }
                }
            }

            referIndex = 1;
            for (var l = 0; l <= lineEnd.__x_x_xxx_x_xxxxx__x_xx; l++)
            {
                if (___xx_x_xx__xxxxxx_x_x_x[l].__x___xxxxxxx_x_x__x_xxx == _xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_.__xxx_x_xx__xxx__x______)
                {
                    if (l >= startLineIndex)
                    {
                        if (s.Length > 0)
                        {
                            s.Append(____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_);
                        }

                        // 当前行的全部文本
                        var curText = __x__x_____x_x_xx___xxx(l);
                        // 当前行的列数
                        var curLevel = ____xxx_xx_____x_x_x_x__._x___xxxx_x___x_x_____xx(curText);
                        // 过滤掉文本样式的行文本, sectionMap控制格式化信息
                        curText = ____xxx_xx_____x_x_x_x__._x____xxx__xxxxxxx__x__(curText, out var sectionMap, out _);
                        // Each qualifying line is style-filtered and then split on a fixed
                        // separator, with empty pieces dropped; every piece becomes its own entry
                        // carrying the same referIndex.
                        var texts = curText.Split(new[] { __x_x_xxx_xxxx_xx__x__x_("Âd\u007F*", "[Ì_wÑò\u0004\u008Cp") },
                            StringSplitOptions.RemoveEmptyEntries);
                        for (var j = 0; j < texts.Length; j++)
                        {
                            curText = texts[j];
                            if (j > 0)
                            {
                                s.Append(____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_);
                            }

                            string text;

                            // Pads with one unit for each level above the base level; for example,
                            // base 1 and current level 3 append the unit twice.
                            for (var i = indentLevel; i < curLevel; i++)
                            {
                                s.Append(__x_x_xxx_xxxx_xx__x__x_("ox", ""));
                            }
                            // Only pieces at the base level are transformed, trimmed and wrapped
                            // in a fixed prefix and suffix.
                            if (curLevel == indentLevel)
                            {
                                curText = MarkdownEditorCore.___xx_xxxxx_xx_xx__x_xx_(curText);
                                curText = __x_x_xxx_xxxx_xx__x__x_("uL", "D\nIÇÍ8X") + curText.Trim() + __x_x_xxx_xxxx_xx__x__x_("\u008B\u0082", "ãùzIÑù:\u0099H×ä[");
                            }
                            
                            //过滤被读取器过滤了的字符当表情（emoji）识别了的用**0xzzzz**补位的方式
                            while (true)
                            {
                                // Repeatedly replaces the first match reported by the scanner with
                                // the value of its second group, until the scanner reports no
                                // match.
                                var fitems = _xx_xx_x_x_x_xx__xxx__._x_x___xxx__x__xx_x__xxx(curText);
                                if (fitems.Count == 0) { break; }
                                curText = curText.Replace(fitems[0]._xxxxx_xx__x______xx___, fitems[0].__xx___x_xxx__x___x_x__x[1]._____xx_x___xxx__x_xxx__);
                            }

                            // Each entry holds the piece text followed by a tag built from
                            // referIndex, and it ends with the character U+F401.
                            text = __x_x_xxx_xxxx_xx__x__x_("qEFJ\\R$g", "®\u0099À\u0010v\"Ú") + referIndex.ToString();
                            s.Append(__x_x_xxx_xxxx_xx__x__x_("k", "-\u0084,RX\u0094J5-") + curText + __x_x_xxx_xxxx_xx__x__x_(">BR", "*ïÔt$rd¦££\u0095") + text +
                                   __x_x_xxx_xxxx_xx__x__x_(".", "") + "\uF401");
                        }
                    }

                    // Incremented for every qualifying line, including those skipped before the
                    // start index.
                    referIndex++;
                }
            }

            return s.ToString();
        }

        // 根据缩进行所在行
        internal int _x_xx__xx_xxxxxxxxxx_xxx(int indentNumber)
        {
            // Returns the line index of the indentNumber-th qualifying line, counting from 1, or
            // -1 when there are fewer. With qualifying lines at 3 and 7, indentNumber 2 gives 7
            // and indentNumber 0 gives -1.
            var l = 1;
            for (var i = 0; i < ___xx_x_xx__xxxxxx_x_x_x.Count; i++)
            {
                if (___xx_x_xx__xxxxxx_x_x_x[i].__x___xxxxxxx_x_x__x_xxx == _xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_.__xxx_x_xx__xxx__x______)
                {
                    if (l == indentNumber)
                    {
                        return i;
                    }
                    l++;
                }
            }
            return -1;
        }

        // 根据行获取缩进层级
        internal int _x_xxxxxx__xx___xx_____x(int lineIndex)
        {
            // Counts qualifying lines up to and including lineIndex and returns that count only
            // when lineIndex itself qualifies; otherwise it returns -1. With qualifying lines at 3
            // and 7, index 7 gives 2 and index 5 gives -1.
            var count = 0;
            for (var i = 0; i <= lineIndex; i++)
            {
                if (___xx_x_xx__xxxxxx_x_x_x[i].__x___xxxxxxx_x_x__x_xxx == _xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_.__xxx_x_xx__xxx__x______)
                {
                    count++;
                    if (i == lineIndex)
                    {
                        return count;
                    }
                }
            }
            return -1;
        }
        #endregion 缩进相关

        /// <summary>
        /// True only when text equals the shared constant _xxxx_x_xxxx_xx__x_x__xx, the same value
        /// the summary builder returns for a single-line range.
        /// </summary>
        private static bool _x___x_x__xxx___xx_xxxx_(string text)
        {
            if (text == _xxxx_x_xxxx_xx__x_x__xx)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies that comparison to the full text of the given line.
        /// </summary>
        public bool _xx____xx__x_x_x_xxx_xxx(int lineIndex)
        {
            return _x___x_x__xxx___xx_xxxx_(__x__x_____x_x_xx___xxx(lineIndex));
        }

        #region 基础方法

        // 计算之间相差的字符数
        public int _x_x__xxxx__x______x_(_xx___x_xx_x_x__xxxxxxx start,
            _xx___x_xx_x_x__xxxxxxx end)
        {
            // On one line the result is the plain column difference, so it is negative when end
            // comes before start on that line.
            if (start.__x_x_xxx_x_xxxxx__x_xx == end.__x_x_xxx_x_xxxxx__x_xx)
            {
                return end.__x__x___xxx_x_____xxx_ -
                       start.__x__x___xxx_x_____xxx_;
            }
            // Across lines the two positions are put in order first, so the result is the same
            // whichever way round they are passed.
            if (start > end)
            {
                var temp = start;
                start = end;
                end = temp;
            }

            var count = 0;
            // Each line break counts as one character. The total is the tail of the start line
            // plus its break, each full middle line plus its break, and the end column. For start
            // (0,2) and end (2,4) with line lengths 5 and 3, this gives 4 + 4 + 4 = 12.
            count += __x__x_____x_x_xx___xxx(start.__x_x_xxx_x_xxxxx__x_xx).Length -
                     start.__x__x___xxx_x_____xxx_ + 1;
            for (var i = start.__x_x_xxx_x_xxxxx__x_xx + 1;
                i < end.__x_x_xxx_x_xxxxx__x_xx;
                i++)
            {
                count += __x__x_____x_x_xx___xxx(i).Length + 1;
            }

            count += end.__x__x___xxx_x_____xxx_;
            return count;
        }

        /// <summary>
        /// Removes the span between two positions using the default change type; setting force
        /// skips the unchanged-format shortcut in the core.
        /// </summary>
        public _xx___x_xx_x_x__xxxxxxx _xxx_xx___xxx_xx_xx_xxx(_xx___x_xx_x_x__xxxxxxx start,
            _xx___x_xx_x_x__xxxxxxx end, __xxx_xxxxx_xxxx__xx_x_ source,
            out bool changed, bool force = false)
        { 
            // 行变化
            return _x___xx__xx_x___xx__x__x(start, end,
                __x_xxxx_____xx_xx__xxxx.__x_x__xxxxx__xx__xxx__,
                source, out changed, force);
        }

        /// <summary>
        /// Removes length characters from position using the default change type.
        /// </summary>
        public _xx___x_xx_x_x__xxxxxxx _xxx_xx___xxx_xx_xx_xxx(_xx___x_xx_x_x__xxxxxxx position,
            int length, __xxx_xxxxx_xxxx__xx_x_ source,
            out bool changed)
        {
            return _xxx_xx___xxx_xx_xx_xxx(position, length,
                __x_xxxx_____xx_xx__xxxx.__x_x__xxxxx__xx__xxx__, source, out changed);
        }

        internal _xx___x_xx_x_x__xxxxxxx _xxx_xx___xxx_xx_xx_xxx(_xx___x_xx_x_x__xxxxxxx position,
            int length, __x_xxxx_____xx_xx__xxxx changeType,
            __xxx_xxxxx_xxxx__xx_x_ source,
            out bool changed)
        {
            // Finds the other end of the span from position and length, then orders the pair so
            // the core always gets the earlier position as start.
            var unwantedPos = _xx____x_x____x_xx_xxx_x(position, length, true);
            if (unwantedPos < position)
            {
                return _x___xx__xx_x___xx__x__x(unwantedPos, position, changeType,
                    source, out changed);
            }
            return _x___xx__xx_x___xx__x__x(position, unwantedPos, changeType,
                source, out changed);
        }

        // 编辑时多出（比之前保存的信息同行数据，但不是所有行）的待更新段
        private _xx___x_xx_x_x__xxxxxxx _x___xx__xx_x___xx__x__x(_xx___x_xx_x_x__xxxxxxx
                start, _xx___x_xx_x_x__xxxxxxx end,
            __x_xxxx_____xx_xx__xxxx changeType,
            __xxx_xxxxx_xxxx__xx_x_ source, out bool changed,
            bool force = false)
        {
            // The whole removal runs under one lock, so the line list, the marker lists and the
            // events stay consistent for one edit at a time.
            lock (___x__x_x__x__xx___x_x__)
            {
                // 非行变化且判定格式相同（只对修改操作有效）而且没有下一步判断按RunCompletedDispatch
                if (changeType != __x_xxxx_____xx_xx__xxxx.____x___xx__xxx____xxx_ && _____x_xx_xx__xx_xxxxx__(start, end, true, false) && !force)
                {
                    changed = false;
                    return start;
                }
                // An empty span changes nothing.
                if (start == end)
                {
                    changed = false;
                    return start;
                }
                // 行变化且如果之前是格式化远程数据过来的，强制执行一次
                if (changeType == __x_xxxx_____xx_xx__xxxx.__x_x__xxxxx__xx__xxx__)
                {
                    __x_xxx_xxxxxxxx_x____xx(source,
                        __x_x_xxx_xxxx_xx__x__x_("jPP&>4\n>\u0008\n\u0011", "Û5\u0002\u001B`g"), false);
                }

                // The marked-line list is captured before the text changes, so the later analysis
                // can compare the old and new markings.
                __xxxx__x_x___xx____x();

                // 当前文字替换
                var commitText = _____xx_xxxx_x_x__xx__xx(start, end, false);

                // 行信息更新
                ___xxx_xxxxxx_x___x__._____xxxx__x____xx(_xx__x___xx_xx_xxx______.__x_xxx___x_xxxx____x__(start, commitText, source), changeType);

                // Within one line, the columns between start and end are cut out and the line is
                // rewritten.
                if (start.__x_x_xxx_x_xxxxx__x_xx == end.__x_x_xxx_x_xxxxx__x_xx)
                {
                    var value = __x__x_____x_x_xx___xxx(start.__x_x_xxx_x_xxxxx__x_xx);
                    value = value.Substring(0, start.__x__x___xxx_x_____xxx_) +
                            value.Substring(end.__x__x___xxx_x_____xxx_);
                    _xxxx_x_x_xxx__xx______x(start.__x_x_xxx_x_xxxxx__x_xx, value);
                    __x_xx__x_x_x__x___x___x(start.__x_x_xxx_x_xxxxx__x_xx, changeType, source);
                }
                else
                {
                    // Across lines, the head of the start line and the tail of the end line are
                    // joined into the start line. The following lines are then handled using the
                    // number of lines between the two positions.
                    var value = __x__x_____x_x_xx___xxx(start.__x_x_xxx_x_xxxxx__x_xx);
                    value = value.Substring(0, start.__x__x___xxx_x_____xxx_);
                    var oldValue = __x__x_____x_x_xx___xxx(end.__x_x_xxx_x_xxxxx__x_xx);
                    oldValue = oldValue.Substring(end.__x__x___xxx_x_____xxx_);
                    _xxxx_x_x_xxx__xx______x(start.__x_x_xxx_x_xxxxx__x_xx, value + oldValue);

                    // 更新行数据，从前面行减去后面行的索引
                    var charNum = end.__x_x_xxx_x_xxxxx__x_xx - start.__x_x_xxx_x_xxxxx__x_xx;
                    if (charNum > 0)
                    {
                        _xx_xx___xx_xx___xx_x(start.__x_x_xxx_x_xxxxx__x_xx + 1, charNum, changeType, source);
                    }

                    __x_xx__x_x_x__x___x___x(start.__x_x_xxx_x_xxxxx__x_xx, changeType, source);
                }

                // 错误行分析
                _____x_xxxxxxx___x___xx_(changeType, source);


                #region 按类型进行处理

                if (changeType == __x_xxxx_____xx_xx__xxxx.__x_x__xxxxx__xx__xxx__)
                {
                     ____x_____xxxx__x__xx_x_(source, __x_x_xxx_xxxx_xx__x__x_("ÄââðèÆøÐÖØ£", "2\u0003\u0091¹lÃ"));
                }

                #endregion

                // The event is raised directly, while the second notification goes through the
                // deferral check below; each gets its own argument object built from start and
                // end.
                _x_x_xx_xx__x__x_____?.Invoke(this, _xx_xxxxxx_xxxxxxx_x__x_._x_x___xxxxxx_xxx__x___(start, end));
                _x_xxx___x__xx_x____x_x_(_xx_xxxxxx_xxxxxxx_x__x_._x_x___xxxxxx_xxx__x___(start, end));
                changed = true;

                return start;
            }
        }

        private void _x_xxx___x__xx_x____x_x_(_xx_xxxxxx_xxxxxxx_x__x_ args)
        {
            // When the flag is set, the arguments are queued instead, so delivery happens on the
            // thread that later calls _xx_x__xxxxx_xx__xxxxx.
            if (___xxx_xxxxxx_x___x__._xx_x__x_xx_xx__xx_xxx_) // 外界需要延迟修改后事件参数从而防止意外的异步修改数据，统一在一个线程模式下工作。外界发生修改后之后再调用底层的继续处理动作。
            {
                ___xxxxxx___x__xx_xx_x.Enqueue(args);
            }
            else
            {
                ____x_xx___x____xxx_____?.Invoke(this, args);
            }
        }

        internal void _xx_x__xxxxx_xx__xxxxx() // 由包含了该对象之视图主动调用
        {
            // Delivers the queued arguments in the order they were queued, until the queue is
            // empty.
            while (___xxxxxx___x__xx_xx_x.Count > 0)
            {
                var args = ___xxxxxx___x__xx_xx_x.Dequeue();
                ____x_xx___x____xxx_____?.Invoke(this, args);
            }
        }

        private void __xxxx__x_x___xx____x()
        {
            // Refreshes the pre-edit snapshot list in place.
            _x_xxx_x__x_x___xx_(____xx_x__xxx_____xxxxx);
        }

        // 分析完成后记录出错的标记行索引
        private void _x_xxx_x__x_x___xx_(List<int> target)
        {
            // Rebuilds target from scratch using items of category _____xx__xx__xx___xx. One kind
            // adds its line index plus one and the other adds its line index as is, so a toggle
            // placed by the first kind takes effect from the following line.
            target.Clear();
            foreach (var item in __xxxx_____x_x_x__x__xxx)
            {
                if (item._xxx_xx__xxx__xxxx_x_x_x == _xxx__x__x___x_xx_x_xx._____xx__xx__xx___xx)
                {
                    if (item.__xx_x_x__x_xxx__x______ == _x__xx_x____x_____x_x_x_.______x_xx_xx___xxx___)
                    {
                        target.Add(item._xxxxx____xx_x_x__x_x___ + 1);
                    }
                    else if (item.__xx_x_x__x_xxx__x______ == _x__xx_x____x_____x_x_x_._x___xxxxx__xx_xx__x)
                    {
                        target.Add(item._xxxxx____xx_x_x__x_x___);
                    }
                }
            }
        }

        //  所有行分析完成逻辑处理
        private void _____x_xxxxxxx___x___xx_(__x_xxxx_____xx_xx__xxxx changeType,
            __xxx_xxxxx_xxxx__xx_x_ source)
        {
            // 获取出错行缩进
            var wrongIndentInfos = new List<int>();
            // Builds the post-edit marker list and walks all lines with two toggles, one per list,
            // each flipping at every line its list names. Both lists must be ascending, because
            // each cursor only moves on an exact match.
            _x_xxx_x__x_x___xx_(wrongIndentInfos);
            var circleFlag1 = false;
            var circleFlag2 = false;
            var startIndentIndex = 0;
            var wrongIndentIndex = 0;
            var firstIndentIndex = -1;
            var lastIndentIndex = -1;
            for (var i = 0; i < _xxx__x_x__xxx__x_xx_x; i++)
            {


                bool isAppend;

                if (startIndentIndex < ____xx_x__xxx_____xxxxx.Count && ____xx_x__xxx_____xxxxx[startIndentIndex] == i)
                {
                    circleFlag1 = !circleFlag1;
                    startIndentIndex++;
                }
                if (wrongIndentIndex < wrongIndentInfos.Count && wrongIndentInfos[wrongIndentIndex] == i)
                {
                    circleFlag2 = !circleFlag2;
                    wrongIndentIndex++;
                }


                if (circleFlag1 != circleFlag2)
                {
                    isAppend = true;
                    _x_x__xxx_xx__xx_x_x____?.Invoke(this, new _x_x____xx_xxx_xx_x__xxx(
                        _xx_xx_xxx__xxx_x__xx__.____xxxxx__xxxx____x_x__, i, 1, false, false, changeType, source));
                }
                else
                {
                    isAppend = false;
                }

                // The first and last lines that raised an event are recorded for the pass that
                // follows.
                if (isAppend)
                {
                    if (firstIndentIndex == -1)
                    {
                        firstIndentIndex = i;
                    }
                    lastIndentIndex = i;
                }
            }

            if (firstIndentIndex != -1)
            {
                for (var i = firstIndentIndex; i < lastIndentIndex; i += __x_xx__xx_xx_x___x____(i))
                {
                }
            }
        }


        #endregion 基础方法
    }
}
