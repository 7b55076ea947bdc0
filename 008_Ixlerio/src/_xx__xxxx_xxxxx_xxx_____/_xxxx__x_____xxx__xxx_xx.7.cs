/*
 * Finds and replaces text in the sheet's lines, and also holds some drawing, hit-testing and
 * settings helpers. The search setup builds a Regex from the query. It then rescans every line:
 * each line's runs are flattened into text, and the matches found are stored as (first column,
 * last column inclusive) pairs in a dictionary keyed by row. Navigation, the match count, the
 * "selection is a match" test, single replace and replace-all all read that dictionary. They
 * return early while no Regex exists, so a search must be set up first. When rows are inserted or
 * removed, the dictionary keys are shifted so that stored matches follow their lines.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____;

public partial class _xxxx__x_____xxx__xxx_xx : IIxlerioSheet, IDisposable
{
    /// <summary>
    /// Returns the position of cell offset `index` on `row`, or on the nearest row in the given
    /// direction that has enough offsets. A row qualifies only when it has at least index + 2
    /// offsets; for example, index 1 needs 4. The walk runs only while the row is strictly inside
    /// the range, so a row already on StartLine or EndLine is never left. If no row qualifies, None
    /// is returned.
    /// </summary>
    private Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ _x___xxxx_xx_xx_xxx_x_(int index, int row, __xxx___xxx_xx______x range, bool upward)
    {
        List<int> list = Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.GetCellOffsets(___x_xxx___xxx_x_x___x__.GetLineText(row), false).ToList();
        if (list.Count - 2 > index)
        {
            return new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(row, list[index]);
        }
        while (row > range.StartLine && row < range.EndLine)
        {
            row = (upward ? (row - 1) : (row + 1));
            list = Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.GetCellOffsets(___x_xxx___xxx_x_x___x__.GetLineText(row), false).ToList();
            if (list.Count - 2 > index)
            {
                return new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(row, list[index]);
            }
        }
        return Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____.None;
    }

    /// <summary>
    /// True only for kinds whose numeric value lies between 2 and 7 inclusive.
    /// </summary>
    private bool ____x__x__xxxx__x__x_x(LineType kind)
    {
        int num = (int)kind;
        if (num >= 2)
        {
            return num <= 7;
        }
        return false;
    }

    public void _x__xx___xx_x_____x_x_x(string ____xxxx____xxx__xx_xxx_, bool _xxx_____x_x_x_x_x___xx_, bool __x________xx_xxxxxxxx, bool __x__x_xxx_x_xxx_xx_____)
    {
        // The literal-text entry point: the query is escaped before matching, and the whole-word
        // flag is passed through.
        _x__xx___xx_x_____x_x_x(____xxxx____xxx__xx_xxx_, _xxx_____x_x_x_x_x___xx_, isRegex: false, __x________xx_xxxxxxxx, __x__x_xxx_x_xxx_xx_____);
    }

    public void _x__x_x____x__xxxx_x___(string _xxx__xx_xx_xxx___x_xx__, bool _x_x_x_____xxxx__xxxxxxx, bool _x_xx_xxx__xxxxx_xxx_xxx)
    {
        // The regex entry point: the pattern is used as typed, and whole-word wrapping is always
        // off.
        _x__xx___xx_x_____x_x_x(_xxx__xx_xx_xxx___x_xx__, _x_x_x_____xxxx__xxxxxxx, isRegex: true, _x_xx_xxx__xxxxx_xxx_xxx, wholeWord: false);
    }

    public void ___x_xxxx__xxxxxx___x_x(_x__x__x_x_xxxxxx___xx__ ___x_xxxx_xx__xxxxxx___)
    {
        // With no active pattern or no stored matches there is nothing to move to. Returning here
        // is also what lets the wrap-around loop below rely on some row holding a match.
        if (!_x_____xxxx_xxx_xxx____ || _xxx_xxxx__x__xx_x__xxxx == 0)
        {
            return;
        }
        _x_xx_x_xxxx_xxx__x___x_();
        // flag selects forward search. Forward search starts from one end of the selection and
        // backward search from the other, so the current match is stepped past rather than found
        // again.
        bool flag = ___x_xxxx_xx__xxxxxx___ == _x__x__x_x_xxxxxx___xx__.__x____xxxx__xx__x__xxxx;
        Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ by = (flag ? ___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx : ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x);
        bool flag2 = false;
        int num = (flag ? 1 : (-1));
        while (!flag2)
        {
            int row = by.Line;
            // Scans rows from the start line toward the end of the sheet (forward) or toward row 0
            // (backward).
            while ((!flag) ? (row >= 0) : (row < ___x_xxx___xxx_x_x___x__.LineCount))
            {
                if (_x_x____xxx__xxx_xxxx_x.ContainsKey(row))
                {
                    List<System.Tuple<int, int>> list = _x_x____xxx__xxx_xxxx_x[row];
                    // Backward search visits a row's matches last-to-first. It works on a reversed
                    // copy so the stored list keeps its left-to-right order.
                    if (!flag)
                    {
                        list = new List<System.Tuple<int, int>>(list);
                        list.Reverse();
                    }
                    foreach (System.Tuple<int, int> item in list)
                    {
                        // On the starting row, forward search takes the first match starting at or
                        // after the start column, and backward search takes the last match
                        // starting before it. For example, with matches at 2 and 9 and a start
                        // column of 5, forward picks 9 and backward picks 2.
                        if (by.Line == row && (flag ? (item.Item1 < by.Column) : (item.Item1 >= by.Column)))
                        {
                            continue;
                        }
                        // Stored match ends are inclusive, so End is set one past Item2 to select
                        // the whole match.
                        ___xx_xxx_xx_x_xx_x_x__x.Caret = (___xx_xxx_xx_x_xx_x_x__x.Start = new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(row, item.Item1));
                        ___xx_xxx_xx_x_xx_x_x__x.End = new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(row, item.Item2 + 1);
                        flag2 = true;
                        break;
                    }
                    if (flag2)
                    {
                        break;
                    }
                }
                row += num;
            }
            // Nothing was found before the sheet's edge, so the search wraps to the first block
            // (forward) or the other end (backward) and scans again.
            if (!flag2)
            {
                if (flag)
                {
                    by = ___x_xxx___xxx_x_x___x__._x_x__xxxx_xx_xx__xx_x_x(___x_xxx___xxx_x_x___x__.FirstBlock);
                }
                else
                {
                    by = ___x_xxx___xxx_x_x___x__._xx___xx__x_xx__x____x(___x_xxx___xxx_x_x___x__._____x_x_xx_xxx___xxxx_x);
                }
            }
        }
        // The three calls run only once a match has been selected.
        __x_x_x___x__xxx___xxxx_();
        _x__x_x_x_____x___x___x(false, true);
        __x_xxx_xx_xx_x__x_x_xx();
    }

    private void _x__xx___xx_x_____x_x_x(string searchText, bool includeAll, bool isRegex, bool caseSensitive, bool wholeWord)
    {
        // The chosen options are stored in fields so that later per-row rescans, which read these
        // fields, apply the same rules.
        _xx____xx__xxx___xxxx_xx = includeAll;
        ___xxx____x_xxxx__xx = caseSensitive;
        _xxxxx_xx__x______xx_x_ = wholeWord;
        if (isRegex)
        {
            _xxx__xxxx_xx________x__ = searchText;
        }
        else if (_xxxxx_xx__x______xx_x_)
        {
            // In whole-word mode the escaped text is wrapped in extra pattern text. The row scan
            // reads capture group 2 in this mode, so the pattern built here must expose the
            // searched text as that group.
            _xxx__xxxx_xx________x__ = _________xx_x_x__x__x__x("", "N¬?\u0086") + Regex.Escape(searchText) + _________xx_x_x__x__x__x("¿µøüÎ\u009Dé", "");
        }
        else
        {
            _xxx__xxxx_xx________x__ = Regex.Escape(searchText);
        }
        // A null or empty query leaves the Regex null, which turns the search off; a null query is
        // how the search is cleared. Case sensitivity is the only option given to the Regex.
        __x_xxx__xxxxxxx___xx___ = (string.IsNullOrEmpty(searchText) ? null : new Regex(_xxx__xxxx_xx________x__, ___xxx____x_xxxx__xx ? RegexOptions.None : RegexOptions.IgnoreCase));
        // The same includeAll value is kept in a second field. Single replace reads that field to
        // decide whether formatting is kept.
        __x_x_x__xx_______x_x_ = includeAll;
        // Every row is rescanned so that the dictionary holds only matches for the new pattern.
        for (int i = 0; i < ___x_xxx___xxx_x_x___x__.LineCount; i++)
        {
            _xxx__x____x__xxx_x__x(i);
        }
        __xx_xxx__xxxx_x_xx_x_(0, true, 0.0f);
    }

    private void _xxx__x____x__xxx_x__x(int row)
    {
        // Gathers the runs from every sub-line that the call returns for this row into one list.
        // The match search then sees the row as one continuous text.
        List<____x_x_xxx__xx_xxxx_x_> runs = new List<____x_x_xxx__xx_xxxx_x_>();
        foreach (__xxxxxx_x________xx_x_<____x_x_xxx__xx_xxxx_x_> line in __xx__x_xxxxx__x__xx__._x_xxx_xxx_xx_x_xxxxxxxx(row, false))
        {
            foreach (____x_x_xxx__xx_xxxx_x_ run in line)
            {
                runs.Add(run);
            }
        }
        _xxx__x____x__xxx_x__x(runs, row);
    }

    /// <summary>
    /// Moves stored matches after a change in the number of rows starting at startRow. A negative
    /// delta first drops the rows that were removed and then moves later rows up. A positive delta
    /// moves later rows down, leaving startRow itself in place.
    /// </summary>
    private void _xx__xxxxxx_xx__x____x(int startRow, int delta)
    {
        if (delta < 0)
        {
            // For example, startRow 5 and delta -2 drop the entries for rows 5 and 6. The loop at
            // the end then moves row 7 to 5 and row 8 to 6.
            for (int i = 0; i < -delta; i++)
            {
                int key = startRow + i;
                if (_x_x____xxx__xxx_xxxx_x.ContainsKey(key))
                {
                    _x_x____xxx__xxx_xxxx_x.Remove(key);
                }
            }
        }
        if (delta > 0)
        {
            // Rows are moved from the bottom up, so a row is never written over before it has been
            // moved itself; row startRow is not moved.
            for (int num = ___x_xxx___xxx_x_x___x__.LineCount - 1; num > startRow; num--)
            {
                if (_x_x____xxx__xxx_xxxx_x.ContainsKey(num))
                {
                    List<System.Tuple<int, int>> value = _x_x____xxx__xxx_xxxx_x[num];
                    _x_x____xxx__xxx_xxxx_x[num + delta] = value;
                    _x_x____xxx__xxx_xxxx_x.Remove(num);
                }
            }
            return;
        }
        // Moving rows upward goes in ascending order, because each target key has already been
        // emptied.
        for (int i = startRow; i < ___x_xxx___xxx_x_x___x__.LineCount - delta; i++)
        {
            if (_x_x____xxx__xxx_xxxx_x.ContainsKey(i))
            {
                List<System.Tuple<int, int>> value2 = _x_x____xxx__xxx_xxxx_x[i];
                _x_x____xxx__xxx_xxxx_x[i + delta] = value2;
                _x_x____xxx__xxx_xxxx_x.Remove(i);
            }
        }
    }

    public bool _x_xxxxx__xxxxx___x_x__(string __x__x__x_xxxxxx__xxxxx)
    {
        // Replaces only when the selection covers exactly a stored match.
        if (!_xxx____xx__x___xxx___xx)
        {
            return false;
        }
        // The row is captured before the edit, so it can be rescanned once the replacement text is
        // in place.
        int num = ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x.Line;
        // Formatting is kept only when the search skipped non-text runs, that is, when includeAll
        // was false.
        if (_x_xxxx__xxx_____x_x_xx(___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x, ___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx, __x__x__x_xxxxxx__xxxxx, !__x_x_x__xx_______x_x_))
        {
            _xxx__x____x__xxx_x__x(num);
            return true;
        }
        return false;
    }

    public int __xx_xx__xxxx___x_x_xx_x(string _xx_x__xx__x_x_xx_xxxxx_)
    {
        // Returns the number of replacements made, 0 when no pattern is active.
        if (!_x_____xxxx_xxx_xxx____)
        {
            return 0;
        }
        // All replacements happen between OpenGroup and CloseGroup, so they are grouped together.
        ___x_xxx___xxx_x_x___x__.OpenGroup(__x__xxx_________x__x_xx, _________xx_x_x__x__x__x("vNBU!$+\u00140\u000F9\u0014\u0019\rååÆþÑÜÜÃÍ", ""), false);
        _xxxx_xxxxxx_x__xxx_x__x(_xx_x_________xx__x_.__x_x_x____xxx__x__x_xx, false, false);
        int num = 0;
        // The start of the block holding the first position is recorded as the limit used to
        // detect wrap-around.
        Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ position = ___x_xxx___xxx_x_x___x__._x_x__xxxx_xx_xx__xx_x_x(___x_xxx___xxx_x_x___x__.GetLineBlock(__x__xxx_________x__x_xx.Start));
        while (true)
        {
            if (!_xxx____xx__x___xxx___xx)
            {
                // If the selection is not on a match, it moves forward to the next one, wrapping
                // at the end of the sheet.
                ___x_xxxx__xxxxxx___x_x(_x__x__x_x_xxxxxx___xx__.__x____xxxx__xx__x__xxxx);
            }
            // The loop stops when no match is left, or when the found match starts before the last
            // recorded position. A start before that position means the search has wrapped past
            // the text already handled.
            if (!_xxx____xx__x___xxx___xx || ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x < position)
            {
                break;
            }
            _x_xxxxx__xxxxx___x_x__(_xx_x__xx__x_x_xx_xxxxx_);
            num++;
            // After each replacement the limit moves up to the new position, so replaced text is
            // never visited twice.
            position = __x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_;
            _xxxx_xxxxxx_x__xxx_x__x(position, false, false);
        }
        ___x_xxx___xxx_x_x___x__.CloseGroup(__x__xxx_________x__x_xx, _________xx_x_x__x__x__x("\u0016.\"5\u0001\u0004\u000B4\u0010ïÙôùíÅÅæÞ±¼¼£\u00AD", ""));
        return num;
    }

    private bool _x_xxxx__xxx_____x_x_xx(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ start, Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ end, string replacement, bool keepFormatting)
    {
        // flag receives an output of the edit call but is not read; the method returns true in
        // both branches.
        bool flag;
        if (keepFormatting)
        {
            // The rows to collect are taken from the selection's ends, not from the start and end
            // parameters.
            int startRow = ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x.Line;
            int endRow = ___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx.Line;
            List<_x__x_x_____xxxx_xx_x_x_> list = new List<_x__x_x_____xxxx_xx_x_x_>();
            for (int i = startRow; i <= endRow; i++)
            {
                foreach (__xxxxxx_x________xx_x_<____x_x_xxx__xx_xxxx_x_> item in __xx__x_xxxxx__x__xx__._x_xxx_xxx_xx_x_xxxxxxxx(i, false))
                {
                    foreach (____x_x_xxx__xx_xxxx_x_ item2 in item)
                    {
                        list.AddRange(item2._____x_xxxxxxxx__x_xx_());
                    }
                }
            }
            StringBuilder stringBuilder = new StringBuilder();
            foreach (_x__x_x_____xxxx_xx_x_x_ item3 in list)
            {
                // Segments are assumed to be in position order: those before start are skipped,
                // and the loop stops at the first segment at or beyond end.
                if (item3.__xx__x__x_x__x__xxx_xxx < start)
                {
                    continue;
                }
                if (item3.__xx__x__x_x__x__xxx_xxx >= end)
                {
                    break;
                }
                // Only segments with either of these two flags are kept; the plain-text builder
                // leaves out those same flags. Their text is added after the replacement, so these
                // segments survive the edit.
                if (item3._x_x__x_xxxx_x___x__xx__ || item3._xx_x_xxx_x___x_xx_)
                {
                    stringBuilder.Append(item3._xxx_xx_xxxx_x__x_x_xx);
                }
            }
            _xx__xxx__x__x_x_xxxx_x_(_________xx_x_x__x__x__x("[ugrDOVh &(3\n\r\u001F\u001A-åÿú", "|T\u0084³7"), false);
            // The selected range is replaced by the new text plus any kept segment text.
            ___xxxx__xx__x____xx_x(replacement + stringBuilder, start, end, out flag, false);
            if (stringBuilder.Length > 0)
            {
                // The per-line call is made once for each line of the replacement; for example,
                // "a\nb" gives 2 lines, starting at start.Line.
                int num = replacement.Split('\n').Length;
                for (int j = 0; j < num; j++)
                {
                    ___x_xxx___xxx_x_x___x__._xx_x_xxx__xxx__xx_x___x(start.Line + j, __x__xxx_________x__x_xx);
                }
            }
            _________x_x_xxx________(_________xx_x_x__x__x__x("", "Ç ò\u0086"));
        }
        else
        {
            ___xxxx__xx__x____xx_x(replacement, start, end, out flag, false);
        }
        return true;
    }

    public void __xxxxx_____x__x_x___x()
    {
        // A null query turns off the Regex and removes every row's stored matches.
        _x__xx___xx_x_____x_x_x(null, false, true, true, false);
    }

    public int _xxx_xxxx__x__xx_x__xxxx
    {
        get
        {
            // Counts all stored matches by adding up the list sizes of every row.
            int num = 0;
            foreach (List<System.Tuple<int, int>> value in _x_x____xxx__xxx_xxxx_x.Values)
            {
                num += value.Count;
            }
            return num;
        }
    }

    /// <summary>
    /// A search is active exactly while a compiled Regex exists.
    /// </summary>
    public bool _x_____xxxx_xxx_xxx____ => __x_xxx__xxxxxxx___xx___ != null;

    public bool _xxx____xx__x___xxx___xx
    {
        get
        {
            if (!_x_____xxxx_xxx_xxx____)
            {
                return false;
            }
            // The row and start column come from one end of the selection, while only the column
            // is read from the other end.
            if (!_x_x____xxx__xxx_xxxx_x.ContainsKey(___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x.Line))
            {
                return false;
            }
            foreach (System.Tuple<int, int> item in _x_x____xxx__xxx_xxxx_x[___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x.Line])
            {
                // Stored ends are inclusive, so a match equals the selection when the selection's
                // end column is Item2 + 1.
                if (item.Item1 == ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x.Column && item.Item2 + 1 == ___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx.Column)
                {
                    return true;
                }
            }
            return false;
        }
    }

    private void _xxx__x____x__xxx_x__x(List<____x_x_xxx__xx_xxxx_x_> runs, int row)
    {
        // The row's entry is removed and rebuilt under a lock, so that updates to the shared
        // dictionary do not overlap.
        lock (___x_x____x____x_xx_x__x)
        {
            // The old entry is always removed. A row that no longer matches, or that fails the
            // block check, is left with no entry.
            if (_x_x____xxx__xxx_xxxx_x.ContainsKey(row))
            {
                _x_x____xxx__xxx_xxxx_x.Remove(row);
            }
            if (_x_____xxxx_xxx_xxx____ && ___x_xxx___xxx_x_x___x__._x__xx_xxxxx_____x_xx__(___x_xxx___xxx_x_x___x__.GetLineBlock(row)))
            {
                // When includeAll is false, indexMap gives the sheet column for each character of
                // the built text; otherwise text indices are used as columns directly.
                string text = _xxx_xxx_xxxx_xxxxx__x_x(_xx____xx__xxx___xxxx_xx, runs, out var indexMap);
                MatchCollection matchCollection = __x_xxx__xxxxxxx___xx___.Matches(text);
                if (matchCollection.Count > 0)
                {
                    List<System.Tuple<int, int>> list = new List<System.Tuple<int, int>>();
                    foreach (Match item in matchCollection)
                    {
                        // Whole-word mode uses capture group 2, so the extra context matched
                        // around the word is not included in the span.
                        int num = (_xxxxx_xx__x______xx_x_ ? item.Groups[2].Index : item.Index);
                        int num2 = (_xxxxx_xx__x______xx_x_ ? item.Groups[2].Length : item.Length);
                        // Zero-length matches, such as those of a pattern like "a*", are skipped.
                        // They would also give an end before the start.
                        if (num2 == 0)
                        {
                            continue;
                        }
                        // The first and last characters are mapped separately because skipped runs
                        // can leave gaps. For example, indexMap [3,4,8] and a match at index 1
                        // with length 2 give columns 4 to 8.
                        int num3 = (!_xx____xx__xxx___xxxx_xx ? indexMap[num] : num);
                        int num4 = (!_xx____xx__xxx___xxxx_xx ? indexMap[num + num2 - 1] : (num + num2 - 1));
                        foreach (Ixlerio._x__xx__xx__x_x___xx_x_x._x_x_xxx_xx_____xxx_x_x_ item2 in ___x_xxx___xxx_x_x___x__._____xxx____xx_____x_x(row).ToList())
                        {
                            // A match is kept only if both of its columns lie within one of the
                            // row's ranges; it is added once for each range that holds it.
                            if (num3 >= item2.__xxx_xx___x_xxxx_xx_xx.Column && num4 <= item2.__xx__xx__xx_xxx__xx_x__.Column)
                            {
                                list.Add(new System.Tuple<int, int>(num3, num4));
                            }
                        }
                    }
                    // The entry is stored only when the Regex found something, though the list may
                    // be empty after filtering.
                    _x_x____xxx__xxx_xxxx_x[row] = list;
                }
            }
        }
    }

    private string _xxx_xxx_xxxx_xxxxx__x_x(bool includeAll, List<____x_x_xxx__xx_xxxx_x_> runs, out List<int> indexMap)
    {
        StringBuilder stringBuilder = new StringBuilder();
        indexMap = null;
        string result;
        // Without includeAll, segments with any of the four flags are left out, and each kept
        // character gets one indexMap entry at its segment's start column plus its offset. With
        // includeAll, all segment text is joined and indexMap stays null.
        if (!includeAll)
        {
            indexMap = new List<int>();
            int num = 0;
            foreach (____x_x_xxx__xx_xxxx_x_ item in runs)
            {
                foreach (_x__x_x_____xxxx_xx_x_x_ item2 in item._____x_xxxxxxxx__x_xx_().ToList())
                {
                    num = item2.__xx__x__x_x__x__xxx_xxx.Column;
                    if (!item2._x_x__x_xxxx_x___x__xx__ && !item2._xx_x_xxx_x___x_xx_ && !item2._x_x_____xx__xxx__x_x && !item2._x_x_x___xxxxx__x_____x)
                    {
                        stringBuilder.Append(item2._xxx_xx_xxxx_x__x_x_xx);
                        for (int i = 0; i < item2._xxx_xx_xxxx_x__x_x_xx.Length; i++)
                        {
                            indexMap.Add(num + i);
                        }
                    }
                }
            }
            result = stringBuilder.ToString();
        }
        else
        {
            foreach (____x_x_xxx__xx_xxxx_x_ item3 in runs)
            {
                foreach (_x__x_x_____xxxx_xx_x_x_ item4 in item3._____x_xxxxxxxx__x_xx_().ToList())
                {
                    stringBuilder.Append(item4._xxx_xx_xxxx_x__x_x_xx);
                }
            }
            result = stringBuilder.ToString();
        }
        return result;
    }

    private void __x__xxx_xxxxxxxx_xx_x_(Guid color, float top, float bottom)
    {
        // The rectangle spans a fixed horizontal band from the left field across the width field.
        // Empty or inverted vertical spans are not drawn.
        if (top < bottom)
        {
            SkiaSharp.SKRect rect = new SkiaSharp.SKRect(_x_x___xxx_x_xxxx_x_x___, top, _x_x___xxx_x_xxxx_x_x___ + ___x_x__xx_____x_x___, bottom);
            _x__xx___xxxxx_xx_____x_._xxx__x__xxxx_x_x__xx__x(rect, color);
        }
    }

    private void __x___xx_x_____x__xx__x_(LineType kind, int level, float top, float bottom)
    {
        if (top < bottom)
        {
            // The inset grows with nesting level: scale times IndentWidth times level. For
            // example, if IndentWidth were 20 at scale 1, level 2 would pull each side in by 40
            // before the metric inflation.
            float num = __xx_x__x_xx__x__xx_xx__ * MarkdownLayoutMetrics.IndentWidth * level;
            SkiaSharp.SKRect rect = new SkiaSharp.SKRect(____xx__x_____xxxxxxxxx + _x_x___xxx_x_xxxx_x_x___ + num, top, ____xx__x_____xxxxxxxxx + _x_x___xxx_x_xxxx_x_x___ + __x_xxxxx_____x__xx____x - num, bottom);
            rect.Inflate(MarkdownLayoutMetrics.__x_x___xxx__x__xx_x___x, MarkdownLayoutMetrics._x_xxx_x__xxx___xx_xx_xx);
            _x__xx___xxxxx_xx_____x_._xxx__x__xxxx_x_x__xx__x(rect, kind);
        }
    }

    public void __x__x_x___xx__xxx_xx(float _x__x_x____x___xx_x__xxx, float ___xxxxx__x_x__x_x_xxx_x)
    {
        // Hit-tests the point into a position and stores it. The run and the two flags are
        // returned by the call but not used here.
        _xx_xxx_xx_xxx_xxxx__ = __x_xx_xx_x____x_xx____x._x_x______xxxxxx(_x__x_x____x___xx_x__xxx, ___xxxxx__x_x__x_x_xxx_x, false, out _x__x_x_____xxxx_xx_x_x_ hitRun, out bool firstFlag, out bool secondFlag);
        if (_x______xx___xx____xx_x)
        {
            // Depending on the check on the stored position's line, the target is computed either
            // from that line's block id and the raw coordinates, or from the snapped position.
            if (___x_xxx___xxx_x_x___x__._x___xx__x_xxxxxxxx_x__x(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx.Line, true))
            {
                Guid rowId = ___x_xxx___xxx_x_x___x__.GetLineBlock(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx);
                ___x__x__xxxx__xxx_x____(___xxxx____x___x_x_x(rowId, _x__x_x____x___xx_x__xxx, ___xxxxx__x_x__x_x_xxx_x), null);
            }
            else
            {
                ___x__x__xxxx__xxx_x____(__xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(_xx_xxx_xx_xxx_xxxx__, PositionSnapMode._xxxxx____xx_xx_x___x_x, __xx____x__x__xx_xxxx__, false, false, false), null);
            }
        }
        else
        {
            // In the other mode the target is cleared and the selection collapses, with Start, End
            // and Caret all set to the snapped position at the clicked point.
            ___x__x__xxxx__xxx_x____(null, null);
            _x_xx_x_xxxx_xxx__x___x_();
            Ixlerio._x__xx__xx__x_x___xx_x_x.__xx___xx_xx_x_____x_xx selection = ___xx_xxx_xx_x_xx_x_x__x;
            Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ position = (___xx_xxx_xx_x_xx_x_x__x.End = (___xx_xxx_xx_x_xx_x_x__x.Caret = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(_xx_xxx_xx_xxx_xxxx__, PositionSnapMode._xxxxx____xx_xx_x___x_x, __xx____x__x__xx_xxxx__, false, false, false)));
            selection.Start = position;
            _x__x_x_x_____x___x___x(false, true);
            ___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
        }
    }

    private bool __xx___x____x_x__x_x_x_x(bool first, bool second)
    {
        // Picks one flag (second when the setting field is true, otherwise first). The result is
        // that flag when the parser setting is on, and its negation when the setting is off.
        if (MarkdownParserSettings._xx_xx__xxx_x_____x__xxx || (__x_xxx_x_x____xx___x__._x___x_____xxx_xxxxx____ ? second : first))
        {
            if (MarkdownParserSettings._xx_xx__xxx_x_____x__xxx)
            {
                if (__x_xxx_x_x____xx___x__._x___x_____xxx_xxxxx____)
                {
                    return second;
                }
                return first;
            }
            return false;
        }
        return true;
    }

    private bool __x_____x_xxxxxx_x_____x(bool inside, _x__x_x_____xxxx_xx_x_x_ run)
    {
        // Outside with the matching setting, or inside with any other setting, always gives true.
        if (!inside && MarkdownParserSettings.___xx_x__xx____x_xxx_xx_ == _xxxx___xxx___x___xxx._x_xx_xxxxxxxxxx__x_x__x)
        {
            return true;
        }
        if (inside && MarkdownParserSettings.___xx_x__xx____x_xxx_xx_ != _xxxx___xxx___x___xxx._x_xx_xxxxxxxxxx__x_x__x)
        {
            return true;
        }
        // In the remaining cases the sheet property decides. This applies only when the run lacks
        // the first flag and either lacks the second flag or the second setting is off; otherwise
        // the result is true.
        if (!run._xx_x_xxx_x___x_xx_ && (!run.__xx_x___xx_____xx_xx___ || !MarkdownParserSettings._xxxxx__xxx__xx_x_xxx))
        {
            return ___x_xxx___xxx_x_x___x__.____x_____x__x____x___;
        }
        return true;
    }
}
