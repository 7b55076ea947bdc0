using Ixlerio._x_x__xxx_x_xx_xx_x_x_x;
using System;
using System.Collections.Generic;
using System.Text;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x
{

    public partial class _x_____xx_x__x_x__x_
    {
        /// <summary>
        /// Builds one entry per qualifying line, from firstLine (raised to the selection's first
        /// line) through the selection's last line. Entries are joined by the
        /// __x_xx_xxx_x_xx____xxx_x separator, and each carries a label made from its item number.
        /// </summary>
        public string ___xx___xx___x_xx_xxxxx(Guid selectionId, int firstLine)
        {
            StringBuilder builder = new StringBuilder();
            _xxx_xx__x__xx__xxxx start, end;
            _x____xxxx__xxxxxxxx__x(selectionId, false, out start, out end);
            // A selection that starts and ends on the same line yields no entries, so the
            // ___x__xxx___x_x__xxxx__x member is returned at once.
            if (start._xxxx__x___xxx_x__x___x_ == end._xxxx__x___xxx_x__x___x_)
            {
                return ___x__xxx___x_x__xxxx__x;
            }
            if (firstLine < start._xxxx__x___xxx_x__x___x_)
            {
                firstLine = start._xxxx__x___xxx_x__x___x_;
            }
            // minIndent is the indent of the qualifying line with the smallest level, not the
            // smallest indent overall. Only a strictly smaller level replaces it, so levels 2, 1,
            // 1 with indents 8, 4, 0 give minLevel 1 and minIndent 4. If no line qualifies, both
            // stay int.MaxValue and the second loop emits nothing.
            int minLevel = int.MaxValue;
            int minIndent = int.MaxValue;
            for (int lineIndex = firstLine; lineIndex <= end._xxxx__x___xxx_x__x___x_; lineIndex++)
            {
                _x_____xx_x__x_x__x_._x___xx_xxxxx_xxxx__xx line = ___xx______xxx_xx_x_xxx_[lineIndex];
                if (line._xxx__xx__xx______x____x == _x_____xx_x__x_x__x_.__xxx__xxx_xx_xx_x_____x.__x____xx_xx__x_x__xxx_x)
                {
                    if (line._xx__x_xxxxxx_xx_x____x < minLevel)
                    {
                        minLevel = line._xx__x_xxxxxx_xx_x____x;
                        minIndent = _xxxx_xxx___xxxx____x__x._xx__x__x_xx__xx_xxxx___(__xxxxx_x_xx___xxx_x__x(lineIndex));
                    }
                }
            }
            int itemNumber = 1;
            for (int lineIndex = 0; lineIndex <= end._xxxx__x___xxx_x__x___x_; lineIndex++)
            {
                if (___xx______xxx_xx_x_xxx_[lineIndex]._xxx__xx__xx______x____x == _x_____xx_x__x_x__x_.__xxx__xxx_xx_xx_x_____x.__x____xx_xx__x_x__xxx_x)
                {
                    if (lineIndex >= firstLine)
                    {
                        if (builder.Length > 0)
                        {
                            builder.Append(_xxxx_xxx___xxxx____x__x.__x_xx_xxx_x_xx____xxx_x);
                        }
                        string lineText = __xxxxx_x_xx___xxx_x__x(lineIndex);
                        int indent = _xxxx_xxx___xxxx____x__x._xx__x__x_xx__xx_xxxx___(lineText);
                        string text;
                        string[] parts;
                        _xxx_x__xxx_____x_xx__ format;
                        string suffix;
                        text = _xxxx_xxx___xxxx____x__x.__xxx___xxx_x_x__xx_xxx_(lineText, out format, out suffix);
                        // RemoveEmptyEntries drops empty pieces, so a line made only of separators
                        // adds no entry text but still uses up an item number.
                        parts = text.Split(new string[] { ___xx____xxxx_xxx__xx("å\u0082\u0095Ð", "äÕo0¾\u0099T·\u008Aº") }, StringSplitOptions.RemoveEmptyEntries);
                        for (int partIndex = 0; partIndex < parts.Length; partIndex++)
                        {
                            text = parts[partIndex];
                            if (partIndex > 0)
                            {
                                builder.Append(_xxxx_xxx___xxxx____x__x.__x_xx_xxx_x_xx____xxx_x);
                            }
                            // Each indent step beyond minIndent adds one copy of the indent
                            // string, so indent 6 with minIndent 4 adds two copies. A line below
                            // minIndent adds none, and a line exactly at minIndent is transformed,
                            // trimmed and wrapped instead.
                            for (int level = minIndent; level < indent; level++)
                            {
                                builder.Append(___xx____xxxx_xxx__xx("6/", "rr»g¦Q\u0083ý6ï"));
                            }
                            if (indent == minIndent)
                            {
                                text = IxlerioUtils.__x__xx__xxxx___xxx___x(text);
                                text = ___xx____xxxx_xxx__xx("ÁØ", "-ç\u0003ÓØm¢5H") + text.Trim() + ___xx____xxxx_xxx__xx("\u0087\u009E", "\u000C/\u0017[6];óh");
                            }
                            // Repeats until _x_x__xx__xxx______xxx finds nothing. Each pass
                            // replaces every occurrence of the first match's text with the text of
                            // that match's second element.
                            while (true)
                            {
                                List<__x_xx_xxxx__xxxxx_xxx__.__xx_____x___x__xx___x_> toReplace = __x__xxx_x__x____x__x_._x_x__xx__xxx______xxx(text);
                                if (toReplace.Count == 0) break;
                                text = text.Replace(toReplace[0].__xxxxxxxx___xx_x_x__x_x, toReplace[0].___x_xxxxx_x_xxx__xxx[1].___x__xxx_x__xx_xx_xxx_x);
                            }
                            // Every split part of the same line gets the same label, since
                            // itemNumber only advances after the whole line is handled.
                            string label = ___xx____xxxx_xxx__xx("ÿòî³+Jû]æ", "O·\u00AD\u009C¯ânC;ì7") + itemNumber.ToString();
                            builder.Append(___xx____xxxx_xxx__xx("Å", "~ñWÖ.") + text + ___xx____xxxx_xxx__xx("\u009Fáó", "o@¢p\u008C¼Ê") + label + ___xx____xxxx_xxx__xx("ú", "rro\u007FH\u0080øÄ¿\u0086G\u001BÅ") + "\uF401");
                        }
                    }
                    // Counts every qualifying line up to the selection end, whether or not it was
                    // emitted.
                    itemNumber++;
                }
            }
            return builder.ToString();
        }
        internal int ___xx_xxx__x_x_x_xxx_xxx(int itemNumber)
        {
            int currentNumber = 1;
            for (int lineIndex = 0; lineIndex < ___xx______xxx_xx_x_xxx_.Count; lineIndex++)
            {
                if (___xx______xxx_xx_x_xxx_[lineIndex]._xxx__xx__xx______x____x == _x_____xx_x__x_x__x_.__xxx__xxx_xx_xx_x_____x.__x____xx_xx__x_x__xxx_x)
                {
                    if (currentNumber == itemNumber)
                    {
                        return lineIndex;
                    }
                    currentNumber++;
                }
            }
            return -1;
        }
        internal int _xx_xxx_xx_xxxx_x___x__x(int targetLine)
        {
            int count = 0;
            for (int lineIndex = 0; lineIndex <= targetLine; lineIndex++)
            {
                if (___xx______xxx_xx_x_xxx_[lineIndex]._xxx__xx__xx______x____x == _x_____xx_x__x_x__x_.__xxx__xxx_xx_xx_x_____x.__x____xx_xx__x_x__xxx_x)
                {
                    count++;
                    if (lineIndex == targetLine)
                    {
                        return count;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Compares with == against the same ___x__xxx___x_x__xxxx__x member that the listing
        /// method returns for a one-line selection.
        /// </summary>
        static bool _xx_x_x_xx____x_x_x__xxx(string lineText)
        {
            if (lineText == ___x__xxx___x_x__xxxx__x)
            {
                return true;
            }
            return false;
        }

        public bool _x__xx_xx_xxxx_x_xxxxxxx(int lineIndex)
        {
            return _xx_x_x_xx____x_x_x__xxx(__xxxxx_x_xx___xxx_x__x(lineIndex));
        }

        public int ___x__x_xx_x_____x_x_x_x(_xxx_xx__x__xx__xxxx from, _xxx_xx__x__xx__xxxx to)
        {
            if (from._xxxx__x___xxx_x__x___x_ == to._xxxx__x___xxx_x__x___x_)
            {
                return to.___xx______xx__xx_xx_xx_ - from.___xx______xx__xx_xx_xx_;
            }
            if (from > to)
            {
                _xxx_xx__x__xx__xxxx swap = from;
                from = to;
                to = swap;
            }
            int distance = 0;
            distance += __xxxxx_x_xx___xxx_x__x(from._xxxx__x___xxx_x__x___x_).Length - from.___xx______xx__xx_xx_xx_ + 1;
            for (int lineIndex = from._xxxx__x___xxx_x__x___x_ + 1; lineIndex < to._xxxx__x___xxx_x__x___x_; lineIndex++)
            {
                distance += __xxxxx_x_xx___xxx_x__x(lineIndex).Length + 1;
            }
            distance += to.___xx______xx__xx_xx_xx_;
            return distance;
        }
        /// <summary>
        /// Removes with the __xxxxxxx__x___xxxxxx__x mode. force lets the removal go ahead even
        /// when the _xxx__x__x__xx_x_xxx__ check reports true.
        /// </summary>
        public _xxx_xx__x__xx__xxxx __xxx__xxxx_x_x_x__xxxx(_xxx_xx__x__xx__xxxx start, _xxx_xx__x__xx__xxxx end, _xx_x_x___x____xxx_x_x_ context, out bool changed, bool force = false)
        {
            return _x_x_____x_xxxx_x_x___(start, end, ____x__xxxx______xx_xxx.__xxxxxxx__x___xxxxxx__x, context, out changed, force);
        }
        public _xxx_xx__x__xx__xxxx __xxx__xxxx_x_x_x__xxxx(_xxx_xx__x__xx__xxxx position, int length, _xx_x_x___x____xxx_x_x_ context, out bool changed)
        {
            return __xxx__xxxx_x_x_x__xxxx(position, length, ____x__xxxx______xx_xxx.__xxxxxxx__x___xxxxxx__x, context, out changed);
        }
        /// <summary>
        /// ___xxxx_xx_____x_x__x__x returns the position length characters away, which may lie
        /// before position. The earlier of the two positions is passed as start.
        /// </summary>
        internal _xxx_xx__x__xx__xxxx __xxx__xxxx_x_x_x__xxxx(_xxx_xx__x__xx__xxxx position, int length, ____x__xxxx______xx_xxx mode, _xx_x_x___x____xxx_x_x_ context, out bool changed)
        {
            _xxx_xx__x__xx__xxxx other = ___xxxx_xx_____x_x__x__x(position, length, true);
            if (other < position)
            {
                return _x_x_____x_xxxx_x_x___(other, position, mode, context, out changed);
            }
            return _x_x_____x_xxxx_x_x___(position, other, mode, context, out changed);
        }

        /// <summary>
        /// Removes the text between start and end while holding the _x_xx____x_x__x___xx_x_x lock,
        /// and returns start, where the remaining text now joins. It returns start with changed set
        /// to false when the range is empty, or when the mode is not __xx_x_xxx__xxxxxxx_x__, force
        /// is off and _xxx__x__x__xx_x_xxx__ reports true.
        /// </summary>
        _xxx_xx__x__xx__xxxx _x_x_____x_xxxx_x_x___(_xxx_xx__x__xx__xxxx start, _xxx_xx__x__xx__xxxx end, ____x__xxxx______xx_xxx mode, _xx_x_x___x____xxx_x_x_ context, out bool changed, bool force = false)
        {
            lock (_x_xx____x_x__x___xx_x_x)
            {
                if (mode != ____x__xxxx______xx_xxx.__xx_x_xxx__xxxxxxx_x__)
                {
                    if (_xxx__x__x__xx_x_xxx__(start, end, true, false))
                    {
                        if (!force)
                        {
                            changed = false;
                            return start;
                        }
                    }
                }
                if (start == end)
                {
                    changed = false;
                    return start;
                }
                if (mode == ____x__xxxx______xx_xxx.__xxxxxxx__x___xxxxxx__x)
                {
                    // Only the __xxxxxxx__x___xxxxxx__x mode wraps the work in these two calls on
                    // context: this one here and the matching one near the end.
                    _x___x_x_x___x_x_xxxx_x_(context, ___xx____xxxx_xxx__xx("⧔⧨⧸⧐⧄"[0].ToString(), "Ó?RvùÆ7÷\u0093\u00ADu\u0097"), false);
                }
                // The boundary list must be captured before any line changes, so that
                // __xx___x_xx___xx_x_x__ can compare it with the list rebuilt afterwards.
                _x___x___x_xxxxxxxxx_x();
                // The removed text is read before the lines are rewritten, then recorded together
                // with start, context and mode.
                string removedText = _xxx__x___xxx__xx_x_x_(start, end, false);
                ___x_____xxx____x_x____x._x_xx_xxxx_xxx___x__xxx(_xx____xx_xx_x__x___xx__.__xx_xxxxxxxxxx_xxx___x(start, removedText, context), mode);
                // Within one line, the text before start's column is joined to the text from end's
                // column on; for example, "abcdef" with columns 2 and 4 becomes "abef".
                if (start._xxxx__x___xxx_x__x___x_ == end._xxxx__x___xxx_x__x___x_)
                {
                    string lineText = __xxxxx_x_xx___xxx_x__x(start._xxxx__x___xxx_x__x___x_);
                    lineText = lineText.Substring(0, start.___xx______xx__xx_xx_xx_) + lineText.Substring(end.___xx______xx__xx_xx_xx_);
                    _xx_xxx_____xx_xx___x__x(start._xxxx__x___xxx_x__x___x_, lineText);
                    ______xx____x_xx_xxxx_xx(start._xxxx__x___xxx_x__x___x_, mode, context);
                }
                else
                {
                    string head = __xxxxx_x_xx___xxx_x__x(start._xxxx__x___xxx_x__x___x_);
                    head = head.Substring(0, start.___xx______xx__xx_xx_xx_);
                    string tail = __xxxxx_x_xx___xxx_x__x(end._xxxx__x___xxx_x__x___x_);
                    tail = tail.Substring(end.___xx______xx__xx_xx_xx_);
                    _xx_xxx_____xx_xx___x__x(start._xxxx__x___xxx_x__x___x_, head + tail);
                    int removedLines = end._xxxx__x___xxx_x__x___x_ - start._xxxx__x___xxx_x__x___x_;
                    if (removedLines > 0)
                    {
                        _xxx_xxxx_xx_xx__(start._xxxx__x___xxx_x__x___x_ + 1, removedLines, mode, context);
                    }
                    ______xx____x_xx_xxxx_xx(start._xxxx__x___xxx_x__x___x_, mode, context);
                }
                __xx___x_xx___xx_x_x__(mode, context);
                if (mode == ____x__xxxx______xx_xxx.__xxxxxxx__x___xxxxxx__x)
                {
                    ____x_x__xx_xxxx_x__x_x(context, ___xx____xxxx_xxx__xx("⧣", "}ìØÏ\u0099c×ô%s"));
                }
                // Both notifications receive the original start and end, not the collapsed
                // position.
                ___x_xx____x__xxxxx_xx__?.Invoke(this, __x___x_____xxxxxxxxx___._x_x____x__x____xx_xx__x(start, end));
                _x_x___x_______xxxx_x_x(__x___x_____xxxxxxxxx___._x_x____x__x____xx_xx__x(start, end));
                changed = true;
                return start;
            }
        }
        /// <summary>
        /// While the _x___xxx_x_x_xxx_xxx_xx_ flag of ___x_____xxx____x_x____x is set, arguments
        /// are queued instead of raised. ___xx__x__x___xxxxxxx_ raises them later in arrival order.
        /// </summary>
        void _x_x___x_______xxxx_x_x(__x___x_____xxxxxxxxx___ args)
        {
            if (___x_____xxx____x_x____x._x___xxx_x_x_xxx_xxx_xx_)
            {
                _xx___x___x_xx____x_x___.Enqueue(args);
                return;
            }
            _xx___x_xxxx_xx_x_x_xx__?.Invoke(this, args);
        }
        /// <summary>
        /// Empties the queue, raising _xx___x_xxxx_xx_x_x_xx__ once for each queued argument set,
        /// oldest first.
        /// </summary>
        internal void ___xx__x__x___xxxxxxx_()
        {
            while (_xx___x___x_xx____x_x___.Count > 0)
            {
                __x___x_____xxxxxxxxx___ args = _xx___x___x_xx____x_x___.Dequeue();
                _xx___x_xxxx_xx_x_x_xx__?.Invoke(this, args);
            }
        }
        void _x___x___x_xxxxxxxxx_x()
        {
            __x__x_x_x___xx_x_x_xxx_(______x__x__xx__xxxx_x_);
        }
        /// <summary>
        /// Refills the list with one line index per matching item: the item's line plus one for one
        /// variant, and the line itself for the other. Each entry flips the inside flag during the
        /// walk below. That walk needs the entries in ascending order without repeats, because it
        /// only moves past an entry when the line index equals it.
        /// </summary>
        void __x__x_x_x___xx_x_x_xxx_(List<int> boundaries)
        {
            boundaries.Clear();
            foreach (_x_____xx_x__x_x__x_._x_x__x_xxxxx__xxxx_x_xx item in _xx_x_xx___xx____xxxx_xx)
            {
                if (item._xx___x__xxxx__x_x_x_ == _x_____xx_x__x_x__x_._x___xx_x_x______xxx__xx.___xx____xxxxxx___x_x_x)
                {
                    if (item.__xxxx__xx_x______x__xx == _x_____xx_x__x_x__x_._x_____x_x_x____x__x_x__.__xxxx_xxxxx___xxx_x_x_x)
                    {
                        boundaries.Add(item.__xx___xx__xxxx__x_x___ + 1);
                    }
                    else if (item.__xxxx__xx_x______x__xx == _x_____xx_x__x_x__x_._x_____x_x_x____x__x_x__._x__x_x___xxxx_xxx_x_xx_)
                    {
                        boundaries.Add(item.__xx___xx__xxxx__x_x___);
                    }
                }
            }
        }
        void __xx___x_xx___xx_x_x__(____x__xxxx______xx_xxx mode, _xx_x_x___x____xxx_x_x_ context)
        {
            List<int> newBoundaries = new List<int>();
            __x__x_x_x___xx_x_x_xxx_(newBoundaries);
            bool insideOld = false;
            bool insideNew = false;
            int oldIndex = 0;
            int newIndex = 0;
            int firstChanged = -1;
            int lastChanged = -1;
            for (int lineIndex = 0; lineIndex < __xx_xxx_xxxxx_____xx; lineIndex++)
            {
                if (oldIndex < ______x__x__xx__xxxx_x_.Count && ______x__x__xx__xxxx_x_[oldIndex] == lineIndex)
                {
                    insideOld = !insideOld;
                    oldIndex++;
                }
                if (newIndex < newBoundaries.Count && newBoundaries[newIndex] == lineIndex)
                {
                    insideNew = !insideNew;
                    newIndex++;
                }
                if (insideOld != insideNew)
                {
                    __x___xxxxxxx__xxx___xxx?.Invoke(this, new _______xx_xx__x_xxxx__x(_x___x___xx___xx__xxx_x_.__x_x__x_xxx__x____xxx_x, lineIndex, 1, false, false, mode, context));
                    if (firstChanged == -1)
                    {
                        firstChanged = lineIndex;
                    }
                    lastChanged = lineIndex;
                }
            }
            if (firstChanged != -1)
            {
                for (int lineIndex = firstChanged; lineIndex < lastChanged; lineIndex += __xx_x___xxx_x_x_x__xx(lineIndex))
                {
                }
            }
        }
        /// <summary>
        /// A null number gives the same text as 0, placed between two fixed pieces.
        /// </summary>
        string _xx_xxx___xx________xxx_(int? number)
        {
            if (!number.HasValue)
            {
                number = 0;
            }
            return ___xx____xxxx_xxx__xx("¿ùáùñ\u0086ÄÐ\u0086à¢µ\u00AD¿È\u008F\u0086\u0088qfb:\u007FKO[U3jo2<\u0010\n_\u000BåéêðîÍßÜÚÚ´ðö", "sÞfÊ]/E\u0090²\u000E\r") + $"{number}" + ___xx____xxxx_xxx__xx("2)\"\n_C[/v", "^Ö");
        }
        /// <summary>
        /// Handles null the same way as the method above, but with different surrounding pieces.
        /// </summary>
        string _x_xxxx_x_______x_xx_x_x(int? number)
        {
            if (!number.HasValue)
            {
                number = 0;
            }
            return ___xx____xxxx_xxx__xx("ù§ü§¬áñØ", "Âh|PP\u000CÁ") + $"{number}" + ___xx____xxxx_xxx__xx("·¢\u009F\u0085ÂÈÞ¨ó", "-gô\u000C\u0019¬Ü\u001B\u0014");
        }
    }



}
