/*
 * Provides operations on a line-based text store: it exports lines of one kind from a block as
 * numbered entries, converts between those ordinal numbers and line indexes, measures the
 * character distance between positions, and deletes ranges of text. Deletion runs under a lock. It
 * first snapshots a list of toggle lines taken from items of one type, then records the removed
 * text and rewrites the affected lines. It then compares the toggle lines before and after the
 * edit to raise per-line change events, and finally raises or queues a range notification. Queued
 * notifications stay in the queue until the drain method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixlerio.__xxxx__xx__x_xxxxxx____xxx_xxxx_xxx_xxx__xx;
using Ixlerio.__xxxx_x___xxx__xx_xxxx;
using Ixlerio.__xxxx__x___xxxx_x__x_x_;
using Ixlerio.__xxxx__x_xxx__xxxx_x__x__;
using Ixlerio.__xxxx__x___x_xx___x_x_._xxxxx_xxx_x__xxx___x;
using Ixlerio.__xxxx_xxx_xx___xxx_xxxxx;
using Ixlerio.__xxxx_xx___x_xx_xx__xx_;
using Ixlerio.__xxxx_xx___x_xx_xx__xx_._x___xxx_xx___x_x_xx_x;
using Ixlerio.__xxxx_xxx_xx___xxx_xxxxx._x_x_x_x__x_xx_x_xxx__.___xxx__x__xxxxx_xxxxxx;
using Ixlerio.__xxxx_xxx_xx___xxx_xxxxx._x_x_x_x__x_xx_x_xxx__._x__x_xx_xxx_x_x_x_x;
using Ixlerio.__xxxx_x___x_xx_____x;

namespace Ixlerio.__xxxx__xx__x_xxxxxx___
{
    public partial class __xxx_x__xx_x__xx_xx__x_
    {
        /// <summary>
        /// Collects lines of one kind, from fromLine to the end of the block, into one string with
        /// one entry per line or per split part. Each entry is tagged with that line's ordinal
        /// among all lines of that kind in the whole store. When the block starts and ends on the
        /// same line, the method returns the fixed value instead.
        /// </summary>
        public string ____xx_____x_xxx__xx___(Guid blockId, int fromLine)
        {
            StringBuilder result = new StringBuilder();

            __xxx_x___x__xxx__x_x_xx start;
            __xxx_x___x__xxx__x_x_xx end;
            // Resolves the block's first and last positions; only their line numbers are used
            // below.
            _xx_____xxx__xx_x_xxxx(blockId, false, out start, out end);
            if (start.___x____x__x__x_x_xx__x_ == end.___x____x__x__x_x_xx__x_)
                return ______x__xxx___xx__x_x_;
            // Lines before the block are never exported, so an earlier fromLine is raised to the
            // block's first line.
            if (fromLine < start.___x____x__x__x_x_xx__x_)
                fromLine = start.___x____x__x__x_x_xx__x_;
            int minLevel = int.MaxValue;
            int minIndent = int.MaxValue;
            int number = 1;
            // The first pass finds the lowest-level line of this kind in the export range, and
            // that line's indent becomes the padding baseline. Ties keep the first line found,
            // because the comparison is strict. If no line qualifies, minIndent stays
            // int.MaxValue, so no padding or wrapping happens.
            for (int line = fromLine; line <= end.___x____x__x__x_x_xx__x_; line++)
            {
                _xx__xxxx_xxxxx_xx_xx_x info = ___xxxxx_xxxx___xxxxxx[line];
                if (info._x_xx_x____x__xx_x_xx_ == _xxxxxxx__xx_x_x_x__x_x_._x_x_xxxxx___x__x___x_ && info.__xx___xx_x_xxx__xx_xxx < minLevel)
                {
                    minLevel = info.__xx___xx_x_xxx__xx_xxx;
                    minIndent = __x__x__xxxx__x_xxxx__.____xxx__xxxx__xx__xx_(_____x_x___x_xx_xxxxxx__(line));
                }
            }
            for (int lineIndex = 0; lineIndex <= end.___x____x__x__x_x_xx__x_; lineIndex++)
            {
                if (___xxxxx_xxxx___xxxxxx[lineIndex]._x_xx_x____x__xx_x_xx_ == _xxxxxxx__xx_x_x_x__x_x_._x_x_xxxxx___x__x___x_)
                {
                    if (lineIndex >= fromLine)
                    {
                        // The separator goes only between entries, never before the first one.
                        if (result.Length > 0)
                            result.Append(__x__x__xxxx__x_xxxx__._xxx__xx___x_xx_x_xxx__);
                        string lineText = _____x_x___x_xx_xxxxxx__(lineIndex);
                        int indent = __x__x__xxxx__x_xxxx__.____xxx__xxxx__xx__xx_(lineText);
                        string content;
                        string[] parts;
                        ____xxxxx_xxx_x__xx_xx_x kind;
                        string suffix;
                        // Strips the line down to its content; the kind and suffix outputs are not
                        // used afterwards.
                        content = __x__x__xxxx__x_xxxx__.__x__x_xx__xxx_x_x____(lineText, out kind, out suffix);
                        // Empty pieces are dropped, so a line that holds only separators adds no
                        // entry but still advances number.
                        parts = content.Split(new string[] { _xxx_x_x_xxx__xx_x__x_x("=j}(", "÷Tü·Ï¸40") },
                            StringSplitOptions.RemoveEmptyEntries);
                        for (int partIndex = 0; partIndex < parts.Length; partIndex++)
                        {
                            content = parts[partIndex];
                            if (partIndex > 0)
                                result.Append(__x__x__xxxx__x_xxxx__._xxx__xx___x_xx_x_xxx__);
                            string label;

                            // Adds one padding unit per indent step above the baseline, so an
                            // indent of 4 with a baseline of 2 gives two units.
                            for (int pad = minIndent; pad < indent; pad++)
                                result.Append(_xxx_x_x_xxx__xx_x__x_x("ÊÛ", "ðû×06"));
                            // Only parts at exactly the baseline indent are transformed and
                            // wrapped; deeper parts keep their text.
                            if (indent == minIndent)
                            {
                                content = _xx__xxx___x__x______.___xxx___xxxxxxx_xx_x__(content);
                                content = _xxx_x_x_xxx__xx_x__x_x("JM", "") + content.Trim() + _xxx_x_x_xxx__xx_x__x_x("\u000C\u0007", "î±8MBÔ_Å\u0083Ì]");
                            }

                            // Repeatedly replaces the first match's text with the value from the
                            // second entry of that match's collection, until no match remains.
                            // Replace swaps every occurrence of that text, not only the matched
                            // one.
                            while (true)
                            {
                                System.Collections.Generic.List<__xxxx__x___xxxx_x__x_x_._xxx_xx_____x____xxxxxx_> matches = ___x__x________xxxxxx__x.__xxxx__x_xx_x_xxxxx__x_(content);
                                if (matches.Count == 0)
                                    break;
                                content = content.Replace(matches[0].__xxx_xxxx___xx_xxx_x_, matches[0]._____x__x_x_x____xxxx_x_[1]
                                    ._x_xxx_x__x__x_x__xx_xx);
                            }

                            // The label ends with the line's ordinal, so parts split from the same
                            // line share one number.
                            label = _xxx_x_x_xxx__xx_x__x_x("", ":Â\u0087a\u008F¨óê") + number.ToString();
                            result.Append(_xxx_x_x_xxx__xx_x__x_x("\u009D", "") + content + _xxx_x_x_xxx__xx_x__x_x("7Y[",
                                               "") + label + _xxx_x_x_xxx__xx_x__x_x("Â", "uÒs0¡vüc\u0011v") +
                                           "\uF401");
                        }
                    }

                    // Counted for every line of this kind up to the block end, whether exported or
                    // not.
                    number++;
                }
            }

            return result.ToString();
        }

        internal int __xx_x__x__x_x____x_xx_x(int number)
        {
            int count = 1;
            for (int index = 0; index < ___xxxxx_xxxx___xxxxxx.Count; index++)
            {
                if (___xxxxx_xxxx___xxxxxx[index]._x_xx_x____x__xx_x_xx_ == _xxxxxxx__xx_x_x_x__x_x_._x_x_xxxxx___x__x___x_)
                {
                    if (count == number)
                        return index;
                    count++;
                }
            }

            return -1;
        }

        /// <summary>
        /// Does the reverse of the ordinal lookup: returns the 1-based position of lineIndex among
        /// lines of this kind, or -1 if that line is of another kind. lineIndex must be a valid
        /// index into the line list, because every entry up to it is read.
        /// </summary>
        internal int ____x___xx_xxxx__xx_x(int lineIndex)
        {
            int count = 0;
            for (int index = 0; index <= lineIndex; index++)
            {
                if (___xxxxx_xxxx___xxxxxx[index]._x_xx_x____x__xx_x_xx_ == _xxxxxxx__xx_x_x_x__x_x_._x_x_xxxxx___x__x___x_)
                {
                    count++;
                    if (index == lineIndex)
                        return count;
                }
            }

            return -1;
        }

        /// <summary>
        /// Uses string equality against the same fixed value that the export returns for a
        /// single-line block.
        /// </summary>
        static bool __x_____x_xxxxxx_xx_xx_x(string text)
        {
            if (text == ______x__xxx___xx__x_x_)
                return true;
            return false;
        }

        /// <summary>
        /// Applies that comparison to the text of the given line.
        /// </summary>
        public bool _xx_xx_x_xxxxxx__xxx___x(int line)
        {
            return __x_____x_xxxxxx_xx_xx_x(_____x_x___x_xx_xxxxxx__(line));
        }

        /// <summary>
        /// Counts the characters between two positions, with each line break counting as one. On a
        /// single line the result is signed: second's column minus first's. Across lines the order
        /// is normalized first, so there the argument order does not matter.
        /// </summary>
        public int _xx_x__x____xx_xxx__xx__(__xxx_x___x__xxx__x_x_xx first, __xxx_x___x__xxx__x_x_xx second)
        {
            if (first.___x____x__x__x_x_xx__x_ == second.___x____x__x__x_x_xx__x_)
                return second._x_x__x__xx__xxxxx__xx__ - first._x_x__x__xx__xxxxx__xx__;

            // The first is after the second
            if (first > second)
            {
                // Swap
                __xxx_x___x__xxx__x_x_xx temp = first;
                first = second;
                second = temp;
            }

            int distance = 0;
            // Adds the rest of the first line plus its break, so a line of length 10 with column 2
            // contributes 9.
            distance += _____x_x___x_xx_xxxxxx__(first.___x____x__x__x_x_xx__x_).Length -
                                      first._x_x__x__xx__xxxxx__xx__ + 1;
            // Each whole line in between adds its length plus one break.
            for (int line = first.___x____x__x__x_x_xx__x_ + 1; line < second.___x____x__x__x_x_xx__x_;
                line++)
                distance += _____x_x___x_xx_xxxxxx__(line).Length + 1;
            // The last line adds only the characters before its column; with a middle line of
            // length 5 and column 3, the example totals 9 + 6 + 3 = 18.
            distance += second._x_x__x__xx__xxxxx__xx__;

            return distance;
        }

        /// <summary>
        /// Deletes between two positions with one fixed source value, which also brackets the edit
        /// with start and end hooks in the core method. force lets the deletion run even when the
        /// range check would skip it.
        /// </summary>
        public __xxx_x___x__xxx__x_x_xx _xxxx__xxx__xx_xx__xx_x(__xxx_x___x__xxx__x_x_xx from, __xxx_x___x__xxx__x_x_xx to,
            _xx___x___xxx_xx_xx_xx_ context, out bool changed, bool force = false)
        {
            return ___x_x__xxxx___xxxxx_x(from, to, _x_xx__xxxx_x__xx____xxx.______xxx____x_xx_____,
                context, out changed, force);
        }

        /// <summary>
        /// Same deletion, but the span is given as a start position and a length.
        /// </summary>
        public __xxx_x___x__xxx__x_x_xx _xxxx__xxx__xx_xx__xx_x(__xxx_x___x__xxx__x_x_xx from, int length,
            _xx___x___xxx_xx_xx_xx_ context, out bool changed)
        {
            return _xxxx__xxx__xx_xx__xx_x(from, length, _x_xx__xxxx_x__xx____xxx.______xxx____x_xx_____,
                context, out changed);
        }

        internal __xxx_x___x__xxx__x_x_xx _xxxx__xxx__xx_xx__xx_x(__xxx_x___x__xxx__x_x_xx from, int length,
            _x_xx__xxxx_x__xx____xxx source,
            _xx___x___xxx_xx_xx_xx_ context, out bool changed)
        {
            // Moves length characters from the start. If the target lies before from, the two are
            // swapped, so the core always receives them in document order.
            __xxx_x___x__xxx__x_x_xx target = _x__xxxxxx_x___x____xxx_(from, length, true);
            if (target < from)
                return ___x_x__xxxx___xxxxx_x(target, from, source, context, out changed);
            return ___x_x__xxxx___xxxxx_x(from, target, source, context, out changed);
        }

        /// <summary>
        /// Returns from in every path; changed tells the caller whether anything was removed.
        /// </summary>
        __xxx_x___x__xxx__x_x_xx ___x_x__xxxx___xxxxx_x(__xxx_x___x__xxx__x_x_xx from, __xxx_x___x__xxx__x_x_xx to,
            _x_xx__xxxx_x__xx____xxx source, _xx___x___xxx_xx_xx_xx_ context, out bool changed, bool force = false)
        {
            // Every step below runs under one lock, so the recorded text, the line rewrite and the
            // toggle comparison all see the same state.
            lock (__xx_x__xxx_x_x__x___xx_)
            {
                // Unless the source is the exempt value or force is set, a range for which the
                // check returns true is left untouched.
                if (source != _x_xx__xxxx_x__xx____xxx.___xxxxx_xx_xxx___x_x_ &&
                    __x_x__x_x_x_x_xx_x__(from, to, true, false) && !force)
                {
                    changed = false;
                    return from;
                }

                // Do this check down here, so we still get a hook even on 0 length replaces
                if (from == to)
                {
                    changed = false;
                    return from;
                }

                // This source brackets the edit with a start hook here and an end hook after the
                // toggle comparison.
                if (source == _x_xx__xxxx_x__xx____xxx.______xxx____x_xx_____)
                    _xx__xx_xxx__x_x____xxx(context, _xxx_x_x_xxx__xx_x__x_x("", "\"ý=\r\u0083ø\nYÏoV&"), false);

                // Snapshots the toggle lines before any text changes; the comparison after the
                // edit depends on this snapshot.
                _x__xxxxx_xxx_________xx();

                // The removed text is read and recorded before the lines change, so the record
                // holds the original text.
                string removedText = ____xxx___x____x______xx(from, to, false);
                ________xx_xxxx__xx_x__x._xx___xxx___x_x__x__xx(__x_x_x_x___x_x_x__._x________xx_xx___xxx(from, removedText, context), source);

                if (from.___x____x__x__x_x_xx__x_ == to.___x____x__x__x_x_xx__x_)
                {
                    // Simple removal of text - on the same line
                    string lineText = _____x_x___x_xx_xxxxxx__(from.___x____x__x__x_x_xx__x_);
                    // Keeps the text before from's column and after to's column; for example,
                    // "abcdef" with columns 1 and 4 becomes "aef".
                    lineText = lineText.Substring(0, from._x_x__x__xx__xxxxx__xx__) +
                                             lineText.Substring(to._x_x__x__xx__xxxxx__xx__);
                    _x__x___xx_____xx____x_x(from.___x____x__x__x_x_xx__x_, lineText);

                    ___xxx_x_x__x____xx__xxx(from.___x____x__x__x_x_xx__x_, source, context);
                }
                else
                {
                    // Remove the parts that have been lost in changes

                    // First line
                    string firstLine = _____x_x___x_xx_xxxxxx__(from.___x____x__x__x_x_xx__x_);
                    firstLine = firstLine.Substring(0, from._x_x__x__xx__xxxxx__xx__);
                    // Last line
                    string lastLine = _____x_x___x_xx_xxxxxx__(to.___x____x__x__x_x_xx__x_);
                    lastLine = lastLine.Substring(to._x_x__x__xx__xxxxx__xx__);

                    // Joins the head of the first line and the tail of the last line into the
                    // first line. The lines after it, up to and including the old last line, are
                    // removed next.
                    _x__x___xx_____xx____x_x(from.___x____x__x__x_x_xx__x_, firstLine + lastLine);

                    int removedLines = to.___x____x__x__x_x_xx__x_ - from.___x____x__x__x_x_xx__x_;
                    if (removedLines > 0)
                        _____xx_x___x__xxxxxx_x(from.___x____x__x__x_x_xx__x_ + 1, removedLines, source, context);

                    ___xxx_x_x__x____xx__xxx(from.___x____x__x__x_x_xx__x_, source, context);
                }

                // Compares the snapshot with the toggle lines as they are now and raises a change
                // event for each line whose state differs.
                __x__xx__xxx_x__xxxxxxxx(source, context);
                if (source == _x_xx__xxxx_x__xx____xxx.______xxx____x_xx_____)
                    __xxx_x___xx_xxxx_______(context, _xxx_x_x_xxx__xx_x__x_x("JppF^Tj^(*1", ""));

                // The direct event is raised at once, while the second notification may be
                // deferred by the queue.
                _xx_xxx_x_xx___x_x_x_x_x?.Invoke(this, _xxx__xx_xx_xxxx_xxx__xx._xxx___xx_x___x___x_xxxx(from, to));
                ___xx___x_xx_xx____xxx_(_xxx__xx_xx_xxxx_xxx__xx._xxx___xx_x___x___x_xxxx(from, to));

                changed = true;
                return from;
            }
        }

        /// <summary>
        /// While the flag is set, notifications are queued in order instead of raised, and they
        /// wait there until the drain method runs.
        /// </summary>
        void ___xx___x_xx_xx____xxx_(_xxx__xx_xx_xxxx_xxx__xx args)
        {
            if (________xx_xxxx__xx_x__x._xxx_x__xx_x__x_xx_____x)
            {
                __xxxxx__x__xx__xxx_x_xx.Enqueue(args);
                return;
            }

            ____x_x_xxxxxx_xxx_x?.Invoke(this, args);
        }

        /// <summary>
        /// Raises queued notifications first-in first-out until the queue is empty.
        /// </summary>
        internal void _x__xxx__xx__xxxx_xxxxx_()
        {
            while (__xxxxx__x__xx__xxx_x_xx.Count > 0)
            {
                _xxx__xx_xx_xxxx_xxx__xx args = __xxxxx__x__xx__xxx_x_xx.Dequeue();
                ____x_x_xxxxxx_xxx_x?.Invoke(this, args);
            }
        }

        void _x__xxxxx_xxx_________xx()
        {
            _x__x_____xxxx_xxx__xxx_(___xxx_xxxxx_xxxxxxx___x);
        }

        /// <summary>
        /// Rebuilds the list in place from items of one type: one kind adds the line after its own
        /// line, the other kind adds its own line. Entries follow item order, because the list is
        /// not sorted here.
        /// </summary>
        void _x__x_____xxxx_xxx__xxx_(List<int> markers)
        {
            markers.Clear();

            foreach (__x_x__xxx__x_x_xx_x_x_ item in ______xxx______x__x_xxxx)
            {
                if (item._xx___x_xx_x_xx___xx == _xx_x__x_xx__x____x_x_x._x___xx_x__xxxxx_xxxx__)
                {
                    if (item.__x_xxxx__x__x__xxx_xx__ == __xx_x_x_xxxx__x__x___x_._xxxx__x_____x_x__x_x_)
                        markers.Add(item.__x_xx_x__xx__xx__xxx___ + 1);
                    else if (item.__x_xxxx__x__x__xxx_xx__ == __xx_x_x_xxxx__x__x___x_._xxxx_x_xx__xxxx______)
                        markers.Add(item.__x_xx_x__xx__xx__xxx___);
                }
            }
        }

        /// <summary>
        /// Walks every line with two inside flags, one from the snapshot and one from the current
        /// items, flipping each flag when the line equals that list's next entry. Entries are
        /// consumed only on an exact match, so each list needs to be in ascending line order.
        /// </summary>
        void __x__xx__xxx_x__xxxxxxxx(_x_xx__xxxx_x__xx____xxx source, _xx___x___xxx_xx_xx_xx_ context)
        {
            List<int> currentMarkers = new List<int>();
            _x__x_____xxxx_xxx__xxx_(currentMarkers);

            bool insideOld = false;
            bool insideNew = false;
            int oldIndex = 0;
            int newIndex = 0;

            int firstChanged = -1;
            int lastChanged = -1;
            for (int line = 0; line < __xxx_xx_x_x_x___xxxxxx_; line++)
            {
                if (oldIndex < ___xxx_xxxxx_xxxxxxx___x.Count &&
                    ___xxx_xxxxx_xxxxxxx___x[oldIndex] == line)
                {
                    insideOld = !insideOld;
                    oldIndex++;
                }

                if (newIndex < currentMarkers.Count &&
                    currentMarkers[newIndex] == line)
                {
                    insideNew = !insideNew;
                    newIndex++;
                }

                if (insideOld != insideNew)
                {
                    _xxxxxxx_x__x_x_x__x___x?.Invoke(this, new _xx_x__xxx___x_x_x__x(_xxxx_x_______x___x___x.___x_x_xx__xxx_xxx___x_x,
                        line, 1, false, false, source, context));
                    if (firstChanged == -1)
                        firstChanged = line;
                    lastChanged = line;
                }
            }

            if (firstChanged != -1)
            {
                for (int lineIndex = firstChanged; lineIndex < lastChanged; lineIndex += _x_xxxxx____x_xx__xxx_x_(lineIndex))
                {
                }
            }
        }

        /// <summary>
        /// Treats a null value as 0 and places its text between two fixed pieces.
        /// </summary>
        string _xxx___xx_____xx_xxxx__(int? value)
        {
            if (value == null)
                value = 0;

            return _xxx_x_x_xxx__xx_x__x_x("={\u007Fws\u0004BV\u0004b,+/=N\t\u0004\n\u000Céÿ¹úÌÊØØÌçì·»\u0095\u0089Â\u0084\u0098khvhO]BTX6vp",
                       "\t¾òF»\u00AD\u000F\u001D1") +
                   $"{value}" + _xxx_x_x_xxx__xx_x__x_x("{^[A\u0006\u000Câä¯", "öû\u0089ÜÀ50Ì");
        }

        /// <summary>
        /// Follows the same pattern with different fixed pieces.
        /// </summary>
        string ___xxx____xxxx_xxxxxx__x(int? value)
        {
            if (value == null)
                value = 0;

            return _xxx_x_x_xxx__xx_x__x_x("", "à¦0\u009E") + $"{value}" +
                   _xxx_x_x_xxx__xx_x__x_x("", "}*\u001Caó&°õ¥Î#x");
        }
    }
}
