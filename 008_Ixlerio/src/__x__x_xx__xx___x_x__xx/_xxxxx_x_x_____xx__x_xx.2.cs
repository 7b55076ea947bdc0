/*
 * Builds and edits a document held as a list of line entries, some of which are marked with one
 * particular kind. One method renders the marked lines between two section tokens as HTML choices.
 * Two others convert between a marked line's index and its 1-based rank among marked lines, and
 * another measures the character distance between two positions. The deletion overloads all funnel
 * into one locked private method: it records the removed text, splices the lines, then compares
 * region boundaries captured before the edit with those computed after it, raising an update
 * wherever they disagree. Change notifications are either raised at once or queued and drained
 * later in order, depending on a flag.
 */
using _x_x_xxx_x_x_______x__;
using _x__x_x___x_x__xxx_x_x__x_;
using ___xx__xx____xxxx_xx_xx___ = _x_xx_xx_____xx_x_x;
using System;
using System.Collections.Generic;
using System.Text;

namespace Ixlerio.__x__x_xx__xx___x_x__xx
{
    public partial class _xxxxx_x_x_____xx__x_xx
    {
        // Generates the misspellings dropdown box
        public string ___xx__xx____xxxx_xx_xx(Guid sectionId, int firstLine)
        {
            var html = new StringBuilder();

            _xxxx__xxxx_x_xxx_xxx___ forwardToken, backwardToken;
            // Fetches the two tokens that bound the section. Only their line fields are used
            // below, and both scans stop at the second token's line.
            _x____x____x_xx_xx_x_x__(sectionId, false, out forwardToken, out backwardToken);

            // if the end is right by the start, don't bother
            if (forwardToken._x_____x_xxxxxxxxx____xx ==
                backwardToken._x_____x_xxxxxxxxx____xx) return _x__xxxx__x_xx_xx_xxx_xx;

            // if x is too far left, it may want to be updated
            if (firstLine < forwardToken._x_____x_xxxxxxxxx____xx)
                firstLine = forwardToken._x_____x_xxxxxxxxx____xx;

            // pos tracks the smallest field value among marked lines from firstLine on, and
            // correctPosition holds the column helper's result for that line. If no marked line is
            // found, both stay at Int32.MaxValue, so the padding loop below adds nothing.
            int pos = Int32.MaxValue;
            int correctPosition = Int32.MaxValue;

            for (int c = firstLine; c <= backwardToken._x_____x_xxxxxxxxx____xx; c++)
            {
                var mot = ____x_xx_xx_x_x_xx_x_x_x[c];
                // The strict comparison means that on a tie the earlier line wins.
                if (mot._x_x___xxx____xx__x_xx__ == ___xx__x__x____xx_xxxx_x.__x___xx_xx_xx_x_xxxx
                    && mot._xxxx_xxxxx____xx_xx_x_ < pos)
                {
                    pos = mot._xxxx_xxxxx____xx_xx_x_;
                    correctPosition = _xx____x__x_x_x___x_x_x_._x_x_xxx_x_xx___xx_x___x(_x__xx_x_xx_x_____xxx_x(c));
                }
            }

            // find all of them in the document
            int counter = 1;

            for (int c = 0; c <= backwardToken._x_____x_xxxxxxxxx____xx; c++)
            {
                if (____x_xx_xx_x_x_xx_x_x_x[c]._x_x___xxx____xx__x_xx__ == ___xx__x__x____xx_xxxx_x.__x___xx_xx_xx_x_xxxx)
                {
                    if (c >= firstLine)
                    {
                        // misspelling found, put it in there
                        if (html.Length > 0) html.Append(_xx____x__x_x_x___x_x_x_.____xx_x__x_xx_x_x_xx_x_);

                        string text = _x__xx_x_xx_x_____xxx_x(c);
                        int colonIndex = _xx____x__x_x_x___x_x_x_._x_x_xxx_x_xx___xx_x___x(text); // index of the colon

                        // Only the returned string is kept; both out values are discarded.
                        text = _xx____x__x_x_x___x_x_x_._xx__x____x_x___x_xxx__x(text,
                            out _x__xx__xxx___x_xx__xx_x _,
                            out string correctText);

                        // Empty pieces are dropped, so adjacent separators produce no blank
                        // choice.
                        string[] choices =
                            text.Split(
                                [__xxxxxxxxxx_xxxxxxxx_xx("*\u007FV\u0015",
                                "")],
                                StringSplitOptions.RemoveEmptyEntries);

                        for (int i = 0; i < choices.Length; i++)
                        {
                            text = choices[i];

                            if (i > 0) html.Append(_xx____x__x_x_x___x_x_x_.____xx_x__x_xx_x_x_xx_x_);

                            string numInc;
                            // Pads each choice once for every unit its column exceeds
                            // correctPosition. For example, correctPosition 4 and colonIndex 6
                            // append the piece twice, while a smaller or equal column adds
                            // nothing.
                            for (int j = correctPosition; j < colonIndex; j++)
                            {
                                html.Append(__xxxxxxxxxx_xxxxxxxx_xx("\u000F\u0018", ""));
                            }

                            // correct choice
                            if (colonIndex == correctPosition)
                            {
                                // Only lines whose column equals correctPosition get this
                                // transform and wrapping, and the text is trimmed first.
                                text = _____xx_xxxx__xxxx_xxx._xxxxxx__x__x___x_x_x_x_(text);
                                text =
                                    __xxxxxxxxxx_xxxxxxxx_xx("õÌ",
                                    "à[p3\u0099é·Û{Ï²\u008D") + text.Trim() + __xxxxxxxxxx_xxxxxxxx_xx("/&",
                                        "¤2r»èìf_Õß\u0012Y");
                            }

                            // Replaces the first match's full value with its group 1 value, then
                            // rescans, until the helper returns no matches. String.Replace changes
                            // every occurrence of that value at once.
                            while (true)
                            {
                                List<_xxxx___xxxx____xx_x_xx.__x_____xx_x_x_xxx____xx> expandedMatches =
                                ____xx_____xx______xxxxx.___x_x____x_xxx_x_xx_(text);

                                if (expandedMatches.Count == 0) break;
                                else
                                {
                                    text = text.Replace(expandedMatches[0].__x_x___xxx_x___xx_x__x_,
                                        expandedMatches[0]._____xx__x_xx_xx_x__xxx_[1]._xx_xx_x_xxxxx__xxx_xx_);
                                }
                            }

                            // Every choice of one line carries the same rank, because counter only
                            // advances after the choice loop finishes.
                            numInc = __xxxxxxxxxx_xxxxxxxx_xx("BTY[/#3v", "") + counter.ToString();
                            html.Append(__xxxxxxxxxx_xxxxxxxx_xx("\u009E", "¦\u0096ä£sj\u0092Ú<O³Ì")
                                + text + __xxxxxxxxxx_xxxxxxxx_xx("ý\u008F\u008D", "") + numInc
                                + __xxxxxxxxxx_xxxxxxxx_xx("/",
                                "YÞWvZÈý") + "\uF401");
                        }
                    }
                    // Advances for every marked line up to the end token, whether or not it was
                    // rendered.
                    counter++;
                }
            }
            // Empty when no marked line lies between firstLine and the end token's line.
            return html.ToString();
        }

        internal int _x_x_xx___x_xx__x_____xx(int misspellingNumber)
        {
            int counter = 1;
            for (int c = 0; c < ____x_xx_xx_x_x_xx_x_x_x.Count; c++)
            {
                if (____x_xx_xx_x_x_xx_x_x_x[c]._x_x___xxx____xx__x_xx__ == ___xx__x__x____xx_xxxx_x.__x___xx_xx_xx_x_xxxx)
                {
                    if (counter == misspellingNumber) return c;
                    else counter++;
                }
            }
            return -1;
            }

        internal int _x_xx___x__xxxxxx__x_(int line)
        {
            int counter = 0;
            for (int c = 0; c <= line; c++)
            {
                if (____x_xx_xx_x_x_xx_x_x_x[c]._x_x___xxx____xx__x_xx__ == ___xx__x__x____xx_xxxx_x.__x___xx_xx_xx_x_xxxx)
            {
                    counter++;
                    if (c == line) return counter;
                }
            }
            return -1;
        }

        /// <summary>
        /// Compares against the same constant the dropdown builder returns when the section's
        /// tokens share a line.
        /// </summary>
        private static bool ________xx_xx_xxxx___x_(string lineText)
        {
            if (lineText == _x__xxxx__x_xx_xx_xxx_xx) return true;
            return false;
        }

        public bool __xx_xxx_xx__xx__xxx_xxx(int line)
        {
            return ________xx_xx_xxxx___x_(_x__xx_x_xx_x_____xxx_x(line));
        }

        public int __x__xx_xxx_xxx___x_____(_xxxx__xxxx_x_xxx_xxx___ first, _xxxx__xxxx_x_xxx_xxx___ second)
        {

            // On a single line the result is the column difference. It is negative if second lies
            // before first, because no swap happens in this case.
            if (first._x_____x_xxxxxxxxx____xx ==
                second._x_____x_xxxxxxxxx____xx)
                return second._x_x_xxx__xx__xx___x____ -
                       first._x_x_xxx__xx__xx___x____;

            // Across lines the pair is ordered first, so the count runs forward and each line
            // break adds one.
            if (first > second)
            {
                var newTest = first;
                first = second;
                second = newTest;
            }

            int counter = 0;

            counter += _x__xx_x_xx_x_____xxx_x(first._x_____x_xxxxxxxxx____xx).Length -
                       first._x_x_xxx__xx__xx___x____ + 1;

            for (int c = first._x_____x_xxxxxxxxx____xx + 1;
                 c < second._x_____x_xxxxxxxxx____xx;
                 c++)
            {
                counter += _x__xx_x_xx_x_____xxx_x(c).Length + 1;
            }

            counter += second._x_x_xxx__xx__xx___x____;

            return counter;
        }

        public _xxxx__xxxx_x_xxx_xxx___ _x_x__xx__xx_x_xxxx_xxx(_xxxx__xxxx_x_xxx_xxx___ start,
            _xxxx__xxxx_x_xxx_xxx___ end, __x_______xx__x___xxx___ context,
            out bool changed,
            bool force = false)
        {
            // Uses a fixed movement kind. start and end are passed on as given, not reordered.
            return _x_xx_x_______x_x_xx(start, end,
                _x_xx_xx____xxxx____x__x.__xx___x_x__xxxx_x_x__x_, context,
                out changed, force);
        }

        public _xxxx__xxxx_x_xxx_xxx___ _x_x__xx__xx_x_xxxx_xxx(_xxxx__xxxx_x_xxx_xxx___ cursor,
            int offset, __x_______xx__x___xxx___ context,
            out bool changed)
        {
            return _x_x__xx__xx_x_xxxx_xxx(cursor, offset,
                _x_xx_xx____xxxx____x__x.__xx___x_x__xxxx_x_x__x_, context, out changed);
        }

        internal _xxxx__xxxx_x_xxx_xxx___ _x_x__xx__xx_x_xxxx_xxx(_xxxx__xxxx_x_xxx_xxx___ cursor,
            int offset, _x_xx_xx____xxxx____x__x movement,
            __x_______xx__x___xxx___ context,
            out bool changed)
        {
            // Resolves the offset into a position, then orders the pair so the range always starts
            // at the earlier position. force stays false on this path.
            var realPosition = _xx__xx_x___xxx___x__xxx(cursor, offset, true);

            if (realPosition < cursor)
            {
                
                return _x_xx_x_______x_x_xx(realPosition, cursor, movement,
                    context,
                    out changed);
            }
            else
            {
                return _x_xx_x_______x_x_xx(cursor, realPosition, movement,
                    context, out changed);
            }
        }

        // returns the newly selected cursor
        // choice = Type of movement
        private _xxxx__xxxx_x_xxx_xxx___ _x_xx_x_______x_x_xx(
            _xxxx__xxxx_x_xxx_xxx___ start,
            _xxxx__xxxx_x_xxx_xxx___ end, _x_xx_xx____xxxx____x__x movement,
            __x_______xx__x___xxx___ context, out bool changed,
            bool force = false)
        {
            // The whole deletion runs under this lock, including the boundary snapshot, line
            // splice and notifications. The returned start becomes the new cursor.
            lock (_x___xx____xx__xxx_x_xxx)
            {
                // The guard is bypassed for one movement kind or when force is set. After that, an
                // empty range still returns unchanged with changed false.
                if (movement != _x_xx_xx____xxxx____x__x.__xx_xx_xxxxx &&
                    _x___xxxxxxx___xx_____x(start, end, true, false) &&
                    !force)
                {
                    changed = false;

                    // cant move right past end
                    return start;
                }
                else if (start == end)
                {
                    changed = false;

                    return start;
                }

                if (movement == _x_xx_xx____xxxx____x__x.__xx___x_x__xxxx_x_x__x_)
                {
                    // For this movement kind, this call on context is paired with the one after
                    // the splice, bracketing the edit.
                    _xx_x___x_________xxx_x_(context, __xxxxxxxxxx_xxxxxxxx_xx("ÊððÆÞÔêÞ¨ª±",
                        ""), false);
                }

                // Captures region boundary positions before any line changes. The update step
                // after the splice compares them with freshly computed ones, so this call must
                // come first.
                this.__x_x_x_xx_xx___x_xxx();

                string selection = _xx___x_______x____x__(start, end,
                    false);

                // The removed text is recorded with start before the lines are rewritten, since it
                // can no longer be read afterwards.
                __x_xxx_xxxxx_xx_xx_x___.__x_____x_xx__x_xx___x__(
                    ___xxx_xx____xxx_xx__x.__xxx___x_xxxxxxx__x(start, selection, context),
                    movement);

                if (start._x_____x_xxxxxxxxx____xx ==
                   end._x_____x_xxxxxxxxx____xx)
                {
                    // replace
                    string correctedLine = _x__xx_x_xx_x_____xxx_x(start._x_____x_xxxxxxxxx____xx);
                    // Cuts columns start through end minus one out of the line. For example,
                    // "abcdef" with columns 1 and 4 becomes "aef".
                    correctedLine = correctedLine.Substring(0, start._x_x_xxx__xx__xx___x____) + correctedLine.Substring(end._x_x_xxx__xx__xx___x____);

                    _x_x_x_xxx_x_x_xxx_x_(start._x_____x_xxxxxxxxx____xx, correctedLine);
                    this._xx_x_x____xxxxx_x___xx(start._x_____x_xxxxxxxxx____xx,
                        movement, context);
                }
                else
                {
                    string correctedLine = _x__xx_x_xx_x_____xxx_x(start._x_____x_xxxxxxxxx____xx);
                    // Keeps the start line up to its column and appends the end line from its
                    // column, merging both into the start line.
                    correctedLine =
                        correctedLine.Substring(0, start._x_x_xxx__xx__xx___x____);

                    string restOfLine = _x__xx_x_xx_x_____xxx_x(end._x_____x_xxxxxxxxx____xx);
                    restOfLine = restOfLine.Substring(end._x_x_xxx__xx__xx___x____);

                    _x_x_x_xxx_x_x_xxx_x_(start._x_____x_xxxxxxxxx____xx,
                        correctedLine + restOfLine);
                    int diff = end._x_____x_xxxxxxxxx____xx -
                               start._x_____x_xxxxxxxxx____xx;

                    if (diff > 0)
                    {
                        _xx__xx_xxxxx_____xx__(
                            start._x_____x_xxxxxxxxx____xx + 1,
                            diff, movement, context);
                    }

                    this._xx_x_x____xxxxx_x___xx(start._x_____x_xxxxxxxxx____xx,
                        movement,
                        context);
                }

                // Compares the pre-edit boundary snapshot with the current boundaries and raises
                // an update at each differing position.
                this._xx_x_x__x_____xxxx__x_x(movement, context);

                if (movement == _x_xx_xx____xxxx____x__x.__xx___x_x__xxxx_x_x__x_)
                    ____xxx_xx_x______x(context, __xxxxxxxxxx_xxxxxxxx_xx("", "Ô¦ÀuËg7\u001EÂyYA¥w\u0005"));

                // The immediate event and the possibly queued one each receive their own argument
                // object.
                _x__x_x___x_x_xxxx__x__?.Invoke(this,
                    _xx_x__x____x_xx_xxx._x__xx_x_x__xx_xxx__x_x(start, end));
                this._x_xxx_xx___x___xxxx__x_(
                    _xx_x__x____x_xx_xxx._x__xx_x_x__xx_xxx__x_x(start, end));

                changed = true;

                return start;
            }
        }

        private void _x_xxx_xx___x___xxxx__x_(_xx_x__x____x_xx_xxx args)
        {
            // While this flag is set, notifications are queued instead of raised, and
            // ____x___x_x_x_x_x___x__x raises them later.
            if (this.__x_xxx_xxxxx_xx_xx_x___._____xxx___x__xx__x__x_)
            {
                __x__xx__xxx_x__x_x_x_x.Enqueue(args);
            }
            else
            {
                _xx_xxxxx_xx__x___xx_xx?.Invoke(this, args);
            }
        }

        internal void ____x___x_x_x_x_x___x__x()
        {
            // Drains first in, first out. Entries are dequeued even when no handler is attached,
            // so they are dropped in that case.
            while (__x__xx__xxx_x__x_x_x_x.Count > 0)
            {
                var eventArgs = __x__xx__xxx_x__x_x_x_x.Dequeue();
                _xx_xxxxx_xx__x___xx_xx?.Invoke(this, eventArgs);
            }
            }

        private void __x_x_x_xx_xx___x_xxx()
        {
            this._xx_x_x_x_xxx_xxxxxx_x_x(this.__xx___xx_x___x___xx_xx);
            }

        private void _xx_x_x_x_xxx_xxxxxx_x_x(List<int> positions)
        {
            // Cleared first, so each call replaces the list's contents rather than appending to
            // them.
            positions.Clear();

            foreach (_xx_x__xx_xx___x_xx_x__x division in this.___xxxx_xxx_xxx_xxx_x___)
            {
                // Only divisions of one type contribute. One subtype records the position after
                // the division and another records the position itself; other subtypes add
                // nothing.
                if (division._______xx_xx_xx_xx___xx_ == __x__x_x_x_x___x__xx_x_x._x_xxx_xx_xxxx_xx_xxxx__)
                {
                    if (division.___xx_x___xx_xx_xxxxx == ____x_x____xx___x______x.___xx__x_x_xxxxxxx_x__)
                {
                        positions.Add(division._x_x____x____xxxxxxx_x_ + 1);

                    }
                    else if (division.___xx_x___xx_xx_xxxxx == ____x_x____xx___x______x.__xxx__xx_xxxxx___x_)
                {
                        positions.Add(division._x_x____x____xxxxxxx_x_);
                }
            }
            }
        }

        // Called when an arrow key is pressed or text is edited
        #region regexUpdateMisspellings
        private void _xx_x_x__x_____xxxx__x_x(
            _x_xx_xx____xxxx____x__x movement,
            __x_______xx__x___xxx___ context)
        {

            // Walks positions 0 up to the limit field, treating each list as toggle points that
            // open and close ranges. Each list must be ascending without repeats, because an entry
            // is only consumed when c equals it, and a repeated or smaller entry blocks the rest
            // of that list.
            var regexDivisions = new List<int>();
            this._xx_x_x_x_xxx_xxxxxx_x_x(regexDivisions);
            bool misspellingBegin = false;
            bool regexDivisionBegin = false;
            int counter1 = 0, counter2 = 0, first = -1, last = -1;

            for (int c = 0; c < ___x__xx__x__x__x__x__x; c++)
            {

                if (counter1 < this.__xx___xx_x___x___xx_xx.Count &&
                    this.__xx___xx_x___x___xx_xx[counter1] == c)
                {
                    // Example: with old points [2,5] and new points [3,5], only the old range is
                    // open at 2, so an update fires there. From 3 onward both lists agree.
                    misspellingBegin = !misspellingBegin;
                    counter1++;
                }

                if (counter2 < regexDivisions.Count && regexDivisions[counter2] == c)
                {
                    regexDivisionBegin = !regexDivisionBegin;
                    counter2++;
                }

                //if there is a mismatch in the counters we trigger an update.
                if (misspellingBegin != regexDivisionBegin)
                {
                    _xx_xxx_xx__xxxxxx_x___x?.Invoke(this,
                        new __x_xxxx__xxxxx__xxx___x(__x__x_xx_x__xx____xxx__.__xxxx___x_xx_x_x_x_x___, c, 1, false,
                            false, movement, context));

                    // first and last keep the outermost positions where the lists disagreed.
                    if (first == -1) first = c;
                    last = c;
                }
            }

            if (first != -1)
            {
                // Steps from first by whatever amount the helper returns for each position,
                // stopping before last, so last itself is never passed to the helper.
                for (int d = first; d < last;)
                {
                    d += this._x__xxx____xxx_xx__x__xx(d);
                }
            }
        }
        #endregion
         
         
        private string ____xx_xx__x_xxx_xxx___x(int? number)
        {
            // A null number is treated as 0 and placed between two fixed pieces.
            if (!number.HasValue) number = 0;
            return __xxxxxxxxxx_xxxxxxxx_xx("", "2\n;ì") + number +
                   __xxxxxxxxxx_xxxxxxxx_xx("", "½T©ög¼\u0013rµ\u0012m½>");
        }

        private string _xx_xx__xx____xx_xx____x(int? number)
        {
            // Uses the same null-to-zero rule as the method above, with different fixed pieces.
            if (!number.HasValue) number = 0;
            return __xxxxxxxxxx_xxxxxxxx_xx("\nN4*<y\t\u0003SW\u0017æððµüÓßÇÔ°ä¶¸½\u0090\u009FÑÚfhdv3WI]^$:!#0\u0006\u000E\0D¢",
                "") + number + __xxxxxxxxxx_xxxxxxxx_xx("DSHTñùñù\u00A0", "");
        }
    }
}
