/*
 * Removes the line next to a remark range and rebuilds plain text from grouped headers.
 * `RemoveAdjacentLine` either hands the work to a nested organizer or builds a header list from
 * the range. It then changes that list by resetting one header setting, merging neighbouring
 * headers, or removing one item beside the range, and joins the rendered headers into the result
 * text. `AdjustRemovedItemsToSides` works out which sides qualify for removal, calls
 * `RemoveAdjacentLine`, widens the affected span by one position per removed side and passes
 * everything to `_xxxx___xx_xxxx_xx__`. `GetPlainText` renders either through nested organizers or
 * by walking each header's items. Within the header walk, runs of matching items are reset or
 * merged into their neighbours through `MergeIntoNeighbours`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio.Logic;

namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
    public partial class _xx_xxxxx_xxx_xx____xxx_
    {
        /// <summary>
        /// Every string literal in this class goes through this helper, which passes the text and
        /// key to `WelreLio.EncodedStringTable.Decode`.
        /// </summary>
        private static string ___x_x_x_xx_xx_x__xx____(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Returns the rebuilt text and reports the new range through `resultRange`. `removeLeft`
        /// and `removeRight` allow headers to be merged with the previous or next header. `toLeft`
        /// picks the side where the item is removed.
        /// </summary>
        internal string RemoveAdjacentLine(RemarkRange range, out RemarkRange resultRange, bool removeLeft, bool removeRight, bool toLeft)
        {
            // When this check on the range's start and end holds, the edit is done by a nested
            // organizer. The callback ignores the caller's `removeLeft` and `removeRight` and
            // recomputes them from the inner range's own neighbours.
            if (___x_xxx__x_x______xxxxx._x___xx___xx_x_xxxxxx_(range._xx___xxxx__x_______x_x, range._xx_x_xx___xxxx__xxxxx__))
            {
                var result = _xxx_x_x_x___x_xx__xx__(range, out resultRange, (organizer) =>
                  {
                      // Each flag is the negation of `__x_x__x_____x_x_xx__x_x` at the position
                      // one before the inner start or one after the inner end.
                      removeLeft = !organizer._______x_____x_xx_xxx_x_.__x_x__x_____x_x_xx__x_x(organizer._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x.__xx____xx______x__x____ - 1, false);
                      removeRight = !organizer._______x_____x_xx_xxx_x_.__x_x__x_____x_x_xx__x_x(organizer._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__.__xx____xx______x__x____ + 1, false);

                      // Recurses into the same method on the inner organizer, so a nested range is
                      // handled by the same steps below.
                      var text = organizer._xx_x______x_____xx__.RemoveAdjacentLine(organizer._x___x_____x_____xxx_xx_, out var innerRange, removeLeft, removeRight, toLeft);
                      return new _xxx_xxxxx_x__xx____xx_x
                      {
                          _x_x_x___xx_xx___x__x_x_ = text,
                          ____xxx_xx__xx____xx__xx = innerRange
                      };
                  }, true);
                return result;
            }

            // Builds the header list for the range, passing the caller's removal flags and `false`
            // as the last argument.
            var headers = ___xxxxxx____x__x_xxxxx(range, removeLeft, removeRight, false);

            // Finds the header holding the range and the start and end indexes of the range inside
            // that header's item list. These values are recomputed later whenever headers are
            // merged.
            _xx__xxx_____xx_xx_x_xx_(headers, out var current, out var endHeader, out var startIndex, out var endIndex);

            // In this branch no single item is removed; the header list is instead passed through
            // `_____x__xxx_xx_xxxxxx_`.
            if (range._xx___xxxxx_x__xxxx_)
            {
                // When the start field is 0 and the organizer flag is off, the current header gets
                // a fresh header item whose kind is `_x_xxxxxx_xxxx___x____xx`.
                if (_x__xx__xx___xxx_xxx___x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x._xx_xx_xx_xx_xx_x__x_ == 0 && !_x__xx__xx___xxx_xxx___x._x__xx_x__xxx_x_x______x)
                {
                    current.__x__x_x____xxxx_x__x__ = new _xxxx__xxx_xxx___x_xxx_x { _x__x___x_x__x_x__x___x_ = _x_xxxx______xxx_____._x_xxxxxx_xxxx___x____xx };
                }
                headers = _____x__xxx_xx_xxxxxx_(headers);
            }
            else
            {
                // Stays true unless a branch below changes header settings or merges headers in
                // place of removing an item.
                var removeAdjacent = true;
                // Only when the range starts at the first item and removal goes left does the
                // header's own state change in place of an item being removed.
                if (startIndex == 0 & toLeft)
                {
                    removeAdjacent = false;
                    // Only the first matching case in this chain changes per call, so repeated
                    // calls peel one setting at a time. For example, a counter of 2 becomes 1,
                    // then 0, and only the next call reaches the following case.
                    if (current.__x__x_x____xxxx_x__x__._x___x__xxx_xxx____xx__)
                    {
                        current.__x__x_x____xxxx_x__x__.___x_xxxx_x_xx_x__x_x_xx = __xxxxx__x_xxx__xxx_xxx.____x_xx___xx_xxxxx_x_;
                    }
                    else
                    if (current.__x__x_x____xxxx_x__x__._xx_x_xxx_x_xxx______xx_)
                    {
                        current.__x__x_x____xxxx_x__x__._x_____x_xx__xx_xxxx = 0;
                    }
                    else
                    if (current.__x__x_x____xxxx_x__x__._x______xx__x_xx__x_x_)
                    {
                        current.__x__x_x____xxxx_x__x__._x______xx__x_xx__x_x_ = false;
                    }
                    else
                    if (current.__x__x_x____xxxx_x__x__._xx__x__xxx____x__x___x_ != _x__xx__xx__xx_xx_xxxxx.Default)
                    {
                        current.__x__x_x____xxxx_x__x__._xx__x__xxx____x__x___x_ = _x__xx__xx__xx_xx_xxxxx.Default;
                    }
                    else
                    if (current.__x__x_x____xxxx_x__x__._xxxx___xxxxxx___x_xxxx != 0)
                    {
                        current.__x__x_x____xxxx_x__x__._xxxx___xxxxxx___x_xxxx--;
                    }
                    else
                    if (current.__x__x_x____xxxx_x__x__._x_xx_x_x_x__xxx_xxx__x != 0)
                    {
                        current.__x__x_x____xxxx_x__x__._x_xx_x_x_x__xxx_xxx__x--;
                    }
                    else
                    {
                        // Once every setting above is at its neutral value, the kind is reset.
                        // This happens only if the kind is neither default nor
                        // `__xxxx__xxxxxxx___xxx_`, and the current header's flag is set.
                        var codeKind = current.__x__x_x____xxxx_x__x__._x__x___x_x__x_x__x___x_;
                        if (codeKind != default(_x_xxxx______xxx_____)
                              && codeKind != _x_xxxx______xxx_____.__xxxx__xxxxxxx___xxx_
                              && current._xxx_x__x_xx_xx_x__x___x)
                        {
                            current.__x__x_x____xxxx_x__x__._x__x___x_x__x_x__x___x_ = _x_xxxx______xxx_____._x_xxxxxx_xxxx___x____xx;
                        }
                        else
                        if (removeLeft)
                        {
                            // Reads the header just before `current`, so this path needs `current`
                            // not to be the first header in the list.
                            var previous = headers[headers.IndexOf(current) - 1];
                            var previousHasBlock = previous._x__xx__x__x_xxx_x____x_.Any(item => item._______xxxx_x_xx_____xx_);
                            var previousIsEmpty = previous._x__xx__x__x_xxx_x____x_.Count == 0;
                            var currentHasBlock = current._x__xx__x__x_xxx_x____x_.Any(item => item._______xxxx_x_xx_____xx_);
                            var previousHasStart = previous._x__xx__x__x_xxx_x____x_.Any(item => item._x_x_x_x_xx__xx_x__xxx_);
                            var previousHasEnd = previous._x__xx__x__x_xxx_x____x_.Any(item => item.___x_____xxxxx_xxxx_);

                            // Skips merging when the current header item's flag is set and the
                            // previous header contains a block item.
                            if (!(current.__x__x_x____xxxx_x__x__._x_xxx_x_x_x_xxx__x_x_x_ & previousHasBlock))
                            {
                                // `&&` binds tighter than `||`, so this reads: `!currentHasBlock
                                // || (!previousFlag && previousIsEmpty)`.
                                if (!currentHasBlock || !previous.__x__x_x____xxxx_x__x__._x_xxx_x_x_x_xxx__x_x_x_ && previousIsEmpty)
                                {
                                    var currentHasStart = current._x__xx__x__x_xxx_x____x_.Any(item => item._x_x_x_x_xx__xx_x__xxx_);
                                    var currentHasEnd = current._x__xx__x__x_xxx_x____x_.Any(item => item.___x_____xxxxx_xxxx_);
                                    // The `|` is evaluated before `&&`. At most one item is
                                    // dropped: the start item if there is one, otherwise the end
                                    // item.
                                    if (currentHasStart | currentHasEnd && !previousIsEmpty)
                                    {
                                        if (currentHasStart)
                                        {
                                            current._x__xx__x__x_xxx_x____x_.Remove(current._x__xx__x__x_xxx_x____x_.First(item => item._x_x_x_x_xx__xx_x__xxx_));
                                        }
                                        else
                                        {
                                            current._x__xx__x__x_xxx_x____x_.Remove(current._x__xx__x__x_xxx_x____x_.First(item => item.___x_____xxxxx_xxxx_));
                                        }
                                    }
                                    if (!previousHasBlock)
                                    {
                                        // If the previous header has no items, it takes a copy of
                                        // the current header item, so the merged group keeps
                                        // current's settings.
                                        if (previous._x__xx__x__x_xxx_x____x_.Count == 0)
                                        {
                                            previous.__x__x_x____xxxx_x__x__ = new _xxxx__xxx_xxx___x_xxx_x(current.__x__x_x____xxxx_x__x__);
                                        }
                                        // Appends all of current's items after previous's existing
                                        // items, then drops `current` from the list.
                                        previous.___x_x_xxx__xxx_xx____xx(previous._x__xx__x__x_xxx_x____x_.Count, current._x__xx__x__x_xxx_x____x_);
                                        headers.Remove(current);
                                    }
                                }
                            }
                            // When current was merged away and the previous header carried a start
                            // or end item, item removal is re-enabled. Positions are then
                            // recomputed from the changed list so that `RemoveAt` below uses valid
                            // indexes.
                            if ((previousHasStart | previousHasEnd) && !headers.Contains(current))
                            {
                                removeAdjacent = true;
                                _xx__xxx_____xx_xx_x_xx_(headers, out current, out endHeader, out startIndex, out endIndex);
                            }
                        }
                    }
                }
                // Rightward removal touches header structure only when the range ends at the last
                // item or the header has a block item.
                if (toLeft == false)
                {
                    var currentHasBlock = current._x__xx__x__x_xxx_x____x_.Any(item => item._______xxxx_x_xx_____xx_);

                    // Example: with 4 items and `endIndex` 3, `4 - 1 == 3` holds and the merge
                    // path is taken.
                    if (current._x__xx__x__x_xxx_x____x_.Count - 1 == endIndex | currentHasBlock)
                    {
                        removeAdjacent = false;
                        if (removeRight)
                        {
                            // Reads the header just after `current`, so this path needs `current`
                            // not to be the last header.
                            var next = headers[headers.IndexOf(current) + 1];
                            var nextHasBlock = next._x__xx__x__x_xxx_x____x_.Any(item => item._______xxxx_x_xx_____xx_);
                            // Skips merging when `next` has a block item and either current's
                            // header item flag is set or current's own flag is off.
                            if (!((current.__x__x_x____xxxx_x__x__._x_xxx_x_x_x_xxx__x_x_x_ || !current._xxx_x__x_xx_xx_x__x___x) & nextHasBlock))
                            {
                                if (!currentHasBlock || !next.__x__x_x____xxxx_x__x__._x_xxx_x_x_x_xxx__x_x_x_ && next._x__xx__x__x_xxx_x____x_.Count <= 0)
                                {
                                    // With current's flag set, current adopts a copy of next's
                                    // header item before next's items are appended and `next` is
                                    // removed.
                                    if (current._xxx_x__x_xx_xx_x__x___x)
                                    {
                                        current.__x__x_x____xxxx_x__x__ = new _xxxx__xxx_xxx___x_xxx_x(next.__x__x_x____xxxx_x__x__);
                                    }
                                    current.___x_x_xxx__xxx_xx____xx(current._x__xx__x__x_xxx_x____x_.Count, next._x__xx__x__x_xxx_x____x_);
                                    headers.Remove(next);
                                }
                            }
                            // Reads from `next` after it may have been removed from `headers`. If
                            // it holds a start or end item, removal is re-enabled and positions
                            // are recomputed.
                            var nextHasStart = next._x__xx__x__x_xxx_x____x_.Any(item => item._x_x_x_x_xx__xx_x__xxx_);
                            var nextHasEnd = next._x__xx__x__x_xxx_x____x_.Any(item => item.___x_____xxxxx_xxxx_);
                            if (nextHasStart | nextHasEnd)
                            {
                                removeAdjacent = true;
                                _xx__xxx_____xx_xx_x_xx_(headers, out current, out endHeader, out startIndex, out endIndex);
                            }
                        }
                    }
                }
                // Removes one item beside the range. For example, `startIndex` 2 with `toLeft`
                // removes index 1, and `endIndex` 5 otherwise removes index 6.
                if (removeAdjacent)
                {
                    if (toLeft)
                    {
                        current._x__xx__x__x_xxx_x____x_.RemoveAt(startIndex - 1);
                    }
                    else
                    {
                        current._x__xx__x__x_xxx_x____x_.RemoveAt(endIndex + 1);
                    }

                }
            }

            // Renders the headers, which also sets `resultRange`, and joins the pieces with a
            // decoded separator.
            return string.Join(___x_x_x_xx_xx_x__xx____("¥", "´\u0001Ú\u001F«A`ªÊ¡fUQWÌ"), __x__xx_x__x__xx_x_xxx_(headers, out resultRange));
        }

        /// <summary>
        /// `force` is only forwarded to `_xxxx___xx_xxxx_xx__`.
        /// </summary>
        internal void AdjustRemovedItemsToSides(RemarkRange range, bool toLeft = true, bool force = false)
        {
            // A side counts as removed only when both checks at the neighbouring position return
            // false.
            bool removedFromLeft = !___x_xxx__x_x______xxxxx.__x_x__x_____x_x_xx__x_x(range._xx___xxxx__x_______x_x.__xx____xx______x__x____ - 1, false)
                && !___x_xxx__x_x______xxxxx._x__xxxxx_x__xx_xxx(range._xx___xxxx__x_______x_x.__xx____xx______x__x____ - 1);
            bool removedFromRight = !___x_xxx__x_x______xxxxx.__x_x__x_____x_x_xx__x_x(range._xx_x_xx___xxxx__xxxxx__.__xx____xx______x__x____ + 1, false)
                && !___x_xxx__x_x______xxxxx._x__xxxxx_x__xx_xxx(range._xx_x_xx___xxxx__xxxxx__.__xx____xx______x__x____ + 1);

            // Uses the side flags computed above as the removal permissions for
            // `RemoveAdjacentLine`.
            string s = RemoveAdjacentLine(range, out var resultRange, removedFromLeft, removedFromRight,
                toLeft);

            int from;
            int to;
            // Uses the same condition that sends `RemoveAdjacentLine` to a nested organizer. Here
            // the span collapses to the start position.
            if (___x_xxx__x_x______xxxxx._x___xx___xx_x_xxxxxx_(range._xx___xxxx__x_______x_x, range._xx_x_xx___xxxx__xxxxx__))
            {
                from = to = range._xx___xxxx__x_______x_x.__xx____xx______x__x____;
            }
            else
            {
                // Widens the span by one on each removed side. For example, start 5 and end 7 with
                // both sides removed give `from` 4 and `to` 8.
                from = removedFromLeft ? range._xx___xxxx__x_______x_x.__xx____xx______x__x____ - 1 : range._xx___xxxx__x_______x_x.__xx____xx______x__x____;
                to = removedFromRight ? range._xx_x_xx___xxxx__xxxxx__.__xx____xx______x__x____ + 1 : range._xx_x_xx___xxxx__xxxxx__.__xx____xx______x__x____;
            }


            _xxxx___xx_xxxx_xx__(s, resultRange, from, to, force);
        }

        /// <summary>
        /// Uses one of two paths: nested organizers when the start position passes
        /// `_x__xxxxx_x__xx_xxx`, otherwise a walk over headers.
        /// </summary>
        internal string GetPlainText(RemarkRange range)
        {
            StringBuilder sb;
            if (___x_xxx__x_x______xxxxx._x__xxxxx_x__xx_xxx(range._xx___xxxx__x_______x_x.__xx____xx______x__x____))
            {
                var l = _xxx_____xx____x____x_x._xx_________xx__xx_x_x(___x_xxx__x_x______xxxxx.__x_xxxxx_x_x__xx___x_x_(range._xx___xxxx__x_______x_x.__xx____xx______x__x____), false);
                // Loops to `Length - 1`, so the last element of `l` is never converted and stays
                // as it was in the join.
                for (int i = 0; i < l.Length - 1; i++)
                {
                    var s = _xxx_____xx____x____x_x.__xxx_x____x_xxx_x___x(l[i], null);
                    // When the callback runs, it overwrites the captured `s` with the inner
                    // organizer's plain text. Otherwise `s` keeps the converted value.
                    _xxxx_x__xx____x__x__x__._xx__xx_x_xx_x_xx_xxx(s, false, (organizer) =>
                    {
                        s = organizer._xx_x______x_____xx__.GetPlainText(organizer._x___x_____x_____xxx_xx_);
                        return;
                    });
                    s = s.Replace(___x_x_x_xx_xx_x__xx____("\u008F", "ª\u0091xÐB\u001B\u001F"), _xxx_____xx____x____x_x._xx__x___x___xxx_xx__);

                    l[i] = s;
                }
                return string.Join(___x_x_x_xx_xx_x__xx____("\u0091", "\u001B\u0010Ãþ±\u0095\u000Cz"), l);
            }
            else
            {
                // Both removal flags are false, so no neighbouring headers are merged for plain
                // text.
                var headers = ___xxxxxx____x__x_xxxxx(range, false, false, false);
                sb = new StringBuilder();
                foreach (var item in headers)
                {
                    // Headers with this flag contribute their field's text directly, with a
                    // newline before every piece but the first.
                    if (item._xxx_x__x_xx_xx_x__x___x)
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append('\n');
                        }
                        sb.Append(___x_xxx__x_x______xxxxx.__x_xxxxx_x_x__xx___x_x_(item._x____xxx_____xx__x_xxx));
                    }
                    else
                    {
                        // Walks the items, collecting runs of consecutive items whose value passes
                        // the check. `start` is the item just before a run and `to_continue` is
                        // the item seen last.
                        _x__x_xx__x_xx_x_x__xxx start = null;
                        _x__x_xx__x_xx_x_x__xxx to_continue = null;
                        List<_x__x_xx__x_xx_x_x__xxx> lines = new List<_x__x_xx__x_xx_x_x__xxx>();


                        foreach (var current in item._x__xx__x__x_xxx_x____x_)
                        {
                            if (current.____xx___x_xx_xxx_x_x__x != null && WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.___x__x___xx_x_xx__x___(current.____xx___x_xx_xxx_x_x__x.Value))
                            {
                                // Records the item before the run when the run begins; this is
                                // null if the run starts at the first item.
                                if (lines.Count == 0)
                                {
                                    start = to_continue;
                                }
                                lines.Add(current);
                            }
                            else
                            if (lines.Count > 0 && lines[0].__xxxxxxxxx____x__xx____ == false)
                            {
                                _x__x_xx__x_xx_x_x__xxx to_continue_2 = current;
                                // Without an item on both sides, each line in the run just has
                                // `_xx___x__x_xx__xxx_x__` called.
                                if (start == null || to_continue_2 == null)
                                {
                                    foreach (var con in lines)
                                    {
                                        con._xx___x__x_xx__xxx_x__();
                                    }
                                }
                                else
                                if (
                                   !start.__xx_xx__x_x__x___xxxx(lines[0])
                                   || !to_continue_2.__xx_xx__x_x__x___xxxx(lines[lines.Count - 1])
                                   || !lines[0].__xx_xx__x_x__x___xxxx(lines[lines.Count - 1])
                                    )

                                {
                                    _x__x_xx__x_xx_x_x__xxx after = to_continue_2;

                                    foreach (var con in lines)
                                    {
                                        MergeIntoNeighbours(con, start, after);
                                    }
                                }
                                // The run is cleared after handling, so the next match starts a
                                // new run with a new `start`.
                                lines.Clear();
                            }
                            to_continue = current;
                        }
                        // A qualifying run that reaches the end of the list has no item after it,
                        // so its lines are only reset.
                        if (lines.Count > 0 && lines[0].__xxxxxxxxx____x__xx____ == false)
                        {
                            foreach (var con in lines)
                            {
                                con._xx___x__x_xx__xxx_x__();
                            }
                        }

                        if (sb.Length > 0)
                        {
                            sb.Append('\n');
                        }
                        // Renders this single header with the same helper that
                        // `RemoveAdjacentLine` uses, discarding the range and keeping the first
                        // string.
                        var l = __x__xx_x__x__xx_x_xxx_(new List<___xxx___x_xxxx_____x___> { item }, out _);
                        sb.Append(l[0]);
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Requires all three arguments; if any is null, an exception is thrown. After the reset,
        /// each flag becomes true only when both neighbours have it. Other values are copied only
        /// when both neighbours agree, and otherwise keep what the reset left.
        /// </summary>
        private void MergeIntoNeighbours(_x__x_xx__x_xx_x_x__xxx line, _x__x_xx__x_xx_x_x__xxx left, _x__x_xx__x_xx_x_x__xxx right)
        {
            if (line == null || left == null || right == null)
            {
                throw new Exception(___x_x_x_xx_xx_x__xx____("\u0017'5/.\0\u000F\u0007\u001Få¨áãñÈ\u008BÔÖ²ª¯¡¨\u0086\u008EÑ\u0097bmkvh\r", "Hüò\nûÍlóß'h\u0014ñ"));
            }
            line._xx___x__x_xx__xxx_x__();

            line._xx_xxxxx________xxx__x_ =
                left._xx_xxxxx________xxx__x_ && right._xx_xxxxx________xxx__x_;

            line.___x______xxxxxxx_x_xxx =
                left.___x______xxxxxxx_x_xxx && right.___x______xxxxxxx_x_xxx;

            line.__xx_xxxx_x__xx__x____x =
                left.__xx_xxxx_x__xx__x____x && right.__xx_xxxx_x__xx__x____x;

            line.__xxxxx___x__xxx_xxx_x__ =
                left.__xxxxx___x__xxx_xxx_x__ && right.__xxxxx___x__xxx_xxx_x__;

            line._x_xx_xxx_xxx_x__xxxx__x =
                left._x_xx_xxx_xxx_x__xxxx__x && right._x_xx_xxx_xxx_x__xxxx__x;

            // Set from the neighbours' `__xxxxxxxxx____x__xx____` flags, not from this member: a
            // decoded literal when both are true, otherwise null.
            line.__xx___xxx_xx_xx___x_ =
                left.__xxxxxxxxx____x__xx____ && right.__xxxxxxxxx____x__xx____
                ? ___x_x_x_xx_xx_x__xx____("u", "hàª!*")
                : null;

            line.______xx______xx_x__xx =
                left.______xx______xx_x__xx && right.______xx______xx_x__xx;

            line._xx___xx_x_xxxxx___x___x =
                left._xx___xx_x_xxxxx___x___x && right._xx___xx_x_xxxxx___x___x;

            line._x_x_x_x_xx__xx_x__xxx_ =
                 left._x_x_x_x_xx__xx_x__xxx_ && right._x_x_x_x_xx__xx_x__xxx_;

            line.___x_____xxxxx_xxxx_ =
                left.___x_____xxxxx_xxxx_ && right.___x_____xxxxx_xxxx_;

            line._______xxxx_x_xx_____xx_ =
                left._______xxxx_x_xx_____xx_ && right._______xxxx_x_xx_____xx_;

            // This and the comparisons below all copy left's value when left and right are equal.
            if (left.__xxxxx_x_____x_xx___xx == right.__xxxxx_x_____x_xx___xx)
            {
                line.__xxxxx_x_____x_xx___xx = left.__xxxxx_x_____x_xx___xx;
            }

            // Both nullable values must be present and agree on `__x_xxx_xx__x__xxxxxxxx_`; if so,
            // left's whole value is copied.
            if (left._xx____x__xx_xxx__x___.HasValue && right._xx____x__xx_xxx__x___.HasValue
                && left._xx____x__xx_xxx__x___.Value.__x_xxx_xx__x__xxxxxxxx_ ==
                right._xx____x__xx_xxx__x___.Value.__x_xxx_xx__x__xxxxxxxx_)
            {
                line._xx____x__xx_xxx__x___ = left._xx____x__xx_xxx__x___;
            }

            if (left.__xxx___xx___xx__xx_xxx == right.__xxx___xx___xx__xx_xxx)
            {
                line.__xxx___xx___xx__xx_xxx = left.__xxx___xx___xx__xx_xxx;
            }

            if (left._x___x__x__xx___xxxx_ == right._x___x__x__xx___xxxx_)
            {
                line._x___x__x__xx___xxxx_ = left._x___x__x__xx___xxxx_;
            }
            if (left._x__xxx____x___xx__x == right._x__xxx____x___xx__x)
            {
                line._x__xxx____x___xx__x = left._x__xxx____x___xx__x;
            }
            if (left._____x___xx____xxx_xxx == right._____x___xx____xxx_xxx)
            {
                line._____x___xx____xxx_xxx = left._____x___xx____xxx_xxx;
            }

            if (left.__xxx__x__xx__x_x_x == right.__xxx__x__xx__x_x_x)
            {
                line.__xxx__x__xx__x_x_x = left.__xxx__x__xx__x_x_x;
            }
        }
    }
}
