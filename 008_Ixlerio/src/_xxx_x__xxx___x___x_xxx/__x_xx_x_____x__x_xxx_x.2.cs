/*
 * Edits, copies and renders text covered by a selection, working on a list of blocks that each
 * hold a fragment list and a property object. The edit method either hands a selection that meets
 * the _x_____x___xx____x__xxxx endpoint check to a nested organizer, or does the work itself. It
 * builds blocks with ___x__x_x____x_x_xx___x_ and locates the selection with
 * _x___xxx__xx_x__x__x__x_. It then drops the fragment beside the selection, steps back one
 * block-level setting, or merges neighbouring blocks, and renders the result with
 * _x____xx__xxxx_xxxxx_x_. The copy method works out the extension flags, runs the edit and passes
 * its output on, and the string method renders blocks after giving runs of matching fragments
 * their neighbours' shared settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio._xx____xxxxxxxx__xx____.Core;
using WelreLio._xx_x_x_x_xxx___xx_x___x;
using __x___x_x_xx__x___x__x;
using Ixlerio.__xxxxx__x______x____xx;
using System.Text;
using Ixlerio._xxxx_x_xxxx_____x____.Core;

namespace Ixlerio._xxx_x__xxx___x___x_xxx
{
    public partial class __x_xx_x_____x__x_xxx_x
    {
        /// <summary>
        /// Returns the joined text of the blocks after the edit, and through resultSelection the
        /// selection that rendering them produces. extendBefore and extendAfter let the block list
        /// reach one position past each end so neighbours can be merged. backward chooses whether
        /// the edit acts at firstIndex or at lastIndex.
        /// </summary>
        internal string __x___xx__x_____x_xx_x_(__x__x___x_xxxxx_xxx__x_ selection, out __x__x___x_xxxxx_xxx__x_ resultSelection,
            bool extendBefore, bool extendAfter, bool backward)
        {
            // When both endpoints pass this check, the nested organizer does the work. Its text
            // and range are wrapped for __x__x_xxxxxx_xxx_x_x__x, which also supplies
            // resultSelection.
            if (_x_____x___xx____x__xxxx._x__xxxxxx_x___x____x___(selection._xx_x_xx____xx_____x__x_, selection._x__xxxxx_xxxxxxx_xx))
            {
                return __x__x_xxxxxx_xxx_x_x__x(selection, out resultSelection, organizer =>
                {
                    // The caller's flags are overwritten, so only the organizer's content at start
                    // - 1 and end + 1 decides extension for the nested call.
                    extendBefore = !organizer._xx_x_x__xxx_x___xxx_x__._xx_xx_xxx_xx____xxx__(organizer._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx - 1, false);
                    extendAfter = !organizer._xx_x_x__xxx_x___xxx_x__._xx_xx_xxx_xx____xxx__(organizer._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx._xxx_x_x_x_x_xxx____xx + 1, false);

                    var text = organizer._xxx_xx_x_x__x_xx_x_x___.__x___xx__x_____x_xx_x_(organizer._x_x__xxxxxxx_x__xx__x__, out var range, extendBefore, extendAfter, backward);
                    return new ____xx_xx_xxxxxx______ { _xxx_xx_xxxxx_xxxx_x_x__ = text, _x_xxx__xxx__xx__x____xx = range };
                }, true);
            }

            // The merge steps below index blocks[IndexOf(block) - 1] and + 1 only when the
            // matching flag is set, and they rely on those neighbours being in this list.
            var blocks = ___x__x_x____x_x_xx___x_(selection, extendBefore, extendAfter, false);

            // Yields the block holding the selection with firstIndex and lastIndex into its
            // fragment list. These must be located again whenever a merge removes a block, as done
            // further down.
            _x___xxx__xx_x__x__x__x_(blocks, out var block, out var otherBlock, out var firstIndex, out var lastIndex);


            //init implied formatting
            if (selection._xx___xxx_x_xxxx_x__xx__)
            {
                // When the value at the start position is zero and __x___xx__x____xx_xxxxx is off,
                // the block gets a fresh property object of kind __x_xx_x_xxxx___x_x_xx_x,
                // replacing its old one.
                if (__x__xxx__xxx__x__x_x_xx._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._x____xx_xx___x___x__xxx == 0 && !__x__xxx__xxx__x__x_x_xx.__x___xx__x____xx_xxxxx)
                {
                    block.___x___xx___xx___xx = new ____x__x__xxx___xx_xx_xx { _xxxx___x_x____xx__x_xx = _x_xx____x__x_x_____xx_x.__x_xx_x_xxxx___x_x_xx_x };
                }

                // The list is replaced, so everything after this works on the result of
                // _xx______xxx_x_xx___x.
                blocks = _xx______xxx_x_xx___x(blocks);
            }
            else
            {
                // When this is still true at the end, one fragment next to the selection is
                // dropped.
                bool removeSeparator = true;

                // A backward edit at the first fragment has no fragment before it in the block. It
                // instead undoes one block-level setting per call, and the first matching branch
                // wins. Example: with the enum non-Default and the first counter at 2, the first
                // call resets the enum and the next two take the counter to 0.
                if ((firstIndex == 0 & backward))
                {
                    removeSeparator = false;

                    if (block.___x___xx___xx___xx.___xxx____xx_x____x_xx_)
                    {
                        block.___x___xx___xx___xx.__x____xx___xxx____xxx = _x___x_____x__xxx__xx_._xxx_x_x_xxxx_x__x_xx;
                    }
                    else if (block.___x___xx___xx___xx._____xx__x_xx_xx_x_xxxx_)
                    {
                        block.___x___xx___xx___xx._x_x__xxx__x_x__x__x_xx = 0;
                    }
                    else if (block.___x___xx___xx___xx._xxxxx__xx_x__xxx__x_xx)
                    {
                        block.___x___xx___xx___xx._xxxxx__xx_x__xxx__x_xx = false;
                    }
                    else if (block.___x___xx___xx___xx._x__x_xxx__x_x_____x_x__ != ____x_xxxxxx___x__xxxx.Default)
                    {
                        block.___x___xx___xx___xx._x__x_xxx__x_x_____x_x__ = ____x_xxxxxx___x__xxxx.Default;
                    }
                    else if (block.___x___xx___xx___xx.___x_x__x_______x_x__xx != 0)
                    {
                        // Counters go down by one per call, so a value of 3 needs three edits
                        // before the next branch is tried.
                        block.___x___xx___xx___xx.___x_x__x_______x_x__xx--;
                    }
                    else if (block.___x___xx___xx___xx._x__xx_xx_x_xx_xx__x_xxx != 0)
                    {
                        block.___x___xx___xx___xx._x__xx_xx_x_xx_xx__x_xxx--;
                    }
                    else
                    {
                        var kind = block.___x___xx___xx___xx._xxxx___x_x____xx__x_xx;

                        // A kind other than None and ___xx__x_x__xx__xx_ on a block with
                        // _x_x_xxx_x__xx__x_x____x set is turned into __x_xx_x_xxxx___x_x_xx_x.
                        // Only a block that fails this test can reach the merge.
                        if (kind != _x_xx____x__x_x_____xx_x.None && kind != _x_xx____x__x_x_____xx_x.___xx__x_x__xx__xx_ && block._x_x_xxx_x__xx__x_x____x)
                        {
                            block.___x___xx___xx___xx._xxxx___x_x____xx__x_xx = _x_xx____x__x_x_____xx_x.__x_xx_x_xxxx___x_x_xx_x;
                        }
                        else if (extendBefore)
                        {
                            // Requires a block before this one; at index 0, IndexOf(block) - 1 is
                            // -1 and the indexer throws.
                            var previous = blocks[blocks.IndexOf(block) - 1];

                            // Marker, open and close state of the previous block is taken before
                            // any merge, so the later check on previousHasOpen and
                            // previousHasClose sees that block as it was.
                            bool previousHasMarker = previous._____xxxx_x_xxx_______.Any(fragment => fragment._x_x___xx_xx_xx___xxxx_x);
                            bool previousEmpty = previous._____xxxx_x_xxx_______.Count == 0;

                            bool currentHasMarker = block._____xxxx_x_xxx_______.Any(fragment => fragment._x_x___xx_xx_xx___xxxx_x);

                            bool previousHasOpen = previous._____xxxx_x_xxx_______.Any(fragment => fragment.__x_xxx_x___xxxxx___xxxx);
                            bool previousHasClose = previous._____xxxx_x_xxx_______.Any(fragment => fragment.___x_xx_xxx_xxxxx_xxxx);

                            // No merge happens when the current block has __xxx_x__x___xx__xxx_x__
                            // set and the previous block has a marker fragment. Otherwise a merge
                            // needs the current block to lack a marker, or the previous block to
                            // be empty with that flag clear.
                            if (!(block.___x___xx___xx___xx.__xxx_x__x___xx__xxx_x__ & previousHasMarker))
                            {
                                if (!currentHasMarker || (!previous.___x___xx___xx___xx.__xxx_x__x___xx__xxx_x__ && previousEmpty))
                                {
                                    var currentHasOpen = block._____xxxx_x_xxx_______.Any(fragment => fragment.__x_xxx_x___xxxxx___xxxx);
                                    var currentHasClose = block._____xxxx_x_xxx_______.Any(fragment => fragment.___x_xx_xxx_xxxxx_xxxx);

                                    // When both blocks hold fragments, one open fragment of the
                                    // current block is dropped, or failing that one close
                                    // fragment. First cannot throw here because the matching Any
                                    // was true.
                                    if ((currentHasOpen || currentHasClose) && !previousEmpty)
                                    {
                                        if (currentHasOpen)
                                        {
                                            block._____xxxx_x_xxx_______.Remove(block._____xxxx_x_xxx_______.First(fragment => fragment.__x_xxx_x___xxxxx___xxxx));
                                        }
                                        else
                                        {
                                            block._____xxxx_x_xxx_______.Remove(block._____xxxx_x_xxx_______.First(fragment => fragment.___x_xx_xxx_xxxxx_xxxx));
                                        }
                                    }

                                    // Merging needs a previous block without a marker. An empty
                                    // previous block first takes a copy of the current property
                                    // object, then the current fragments are appended after its
                                    // last one and the current block leaves the list.
                                    if (!previousHasMarker)
                                    {
                                        if (previous._____xxxx_x_xxx_______.Count == 0)
                                        {
                                            previous.___x___xx___xx___xx = new ____x__x__xxx___xx_xx_xx(block.___x___xx___xx___xx);
                                        }
                                        previous._xxx__x___x_xx_x_x__x_(previous._____xxxx_x_xxx_______.Count, block._____xxxx_x_xxx_______);
                                        blocks.Remove(block);
                                    }
                                }
                            }

                            // After such a merge with an open or close fragment in the previous
                            // block, the adjacent fragment is still dropped. Block and indices are
                            // found again so that RemoveAt uses positions in the merged block.
                            if ((previousHasOpen || previousHasClose) && !blocks.Contains(block))
                            {
                                removeSeparator = true;

                                _x___xxx__xx_x__x__x__x_(blocks, out block, out otherBlock, out firstIndex, out lastIndex);
                            }
                        }
                    }
                }

                if (!backward)

                {
                    bool hasMarker = block._____xxxx_x_xxx_______.Any(fragment => fragment._x_x___xx_xx_xx___xxxx_x);

                    // Example: in a block of 5 fragments with lastIndex 4, no fragment follows the
                    // selection, so nothing is dropped and merging with the next block is
                    // considered instead.
                    if (block._____xxxx_x_xxx_______.Count - 1 == lastIndex || hasMarker)
                    {
                        removeSeparator = false;

                        if (extendAfter)
                        {
                            // Requires a block after this one; otherwise the index is past the end
                            // of the list and the indexer throws.
                            var next = blocks[blocks.IndexOf(block) + 1];

                            bool nextHasMarker = next._____xxxx_x_xxx_______.Any(fragment => fragment._x_x___xx_xx_xx___xxxx_x);

                            // The merge is blocked when the next block has a marker and this block
                            // either has __xxx_x__x___xx__xxx_x__ set or lacks
                            // _x_x_xxx_x__xx__x_x____x.
                            if (!((block.___x___xx___xx___xx.__xxx_x__x___xx__xxx_x__ || !block._x_x_xxx_x__xx__x_x____x) & nextHasMarker))
                            {
                                if (!hasMarker || (!next.___x___xx___xx___xx.__xxx_x__x___xx__xxx_x__ && next._____xxxx_x_xxx_______.Count <= 0))
                                {
                                    // A block with _x_x_xxx_x__xx__x_x____x set takes a copy of
                                    // the next block's property object. The next block's fragments
                                    // are then appended and that block is removed.
                                    if (block._x_x_xxx_x__xx__x_x____x)
                                    {
                                        block.___x___xx___xx___xx = new ____x__x__xxx___xx_xx_xx(next.___x___xx___xx___xx);
                                    }
                                    block._xxx__x___x_xx_x_x__x_(block._____xxxx_x_xxx_______.Count, next._____xxxx_x_xxx_______);
                                    blocks.Remove(next);
                                }
                            }
                            // Open and close are read from next after the merge step. Block and
                            // indices are then found again so the final RemoveAt targets the
                            // current list.
                            var nextHasOpen = next._____xxxx_x_xxx_______.Any(fragment => fragment.__x_xxx_x___xxxxx___xxxx);
                            var nextHasClose = next._____xxxx_x_xxx_______.Any(fragment => fragment.___x_xx_xxx_xxxxx_xxxx);
                            if (nextHasOpen || nextHasClose)
                            {
                                removeSeparator = true;

                                _x___xxx__xx_x__x__x__x_(blocks, out block, out otherBlock, out firstIndex, out lastIndex);
                            }
                        }
                    }
                }

                if (removeSeparator)
                {
                    // firstIndex - 1 is the fragment just before the selection and lastIndex + 1
                    // the one just after. With firstIndex 3, a backward edit removes index 2.
                    if (backward)
                        block._____xxxx_x_xxx_______.RemoveAt(firstIndex - 1);
                    else
                        block._____xxxx_x_xxx_______.RemoveAt(lastIndex + 1);
                }
            }

            // Renders the remaining blocks, sets resultSelection from that rendering, and joins
            // the block strings with the separator from _xxx____x__xx_xx__xx_x__.
            return string.Join(_xxx____x__xx_xx__xx_x__("\u0089", ""), _x____xx__xxxx_xxxxx_x_(blocks, out resultSelection));


        }

        #region Copy
        /// <summary>
        /// Runs the edit above with the derived extension flags and backward. It passes the text,
        /// range and index span, with option, to __xx_xxxxx______xx_x_.
        /// </summary>
        internal void ______x_xx_xx___x_xx____(__x__x___x_xxxxx_xxx__x_ selection, bool backward = true, bool option = false)
        {
            // Extension past either end needs both checks to fail at the neighbouring position:
            // start - 1 here, end + 1 below.
            var extendBefore =
                !_x_____x___xx____x__xxxx._xx_xx_xxx_xx____xxx__(selection._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx - 1, false)
                && !_x_____x___xx____x__xxxx.__x_____x__x_x_xxxx_x_xx(selection._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx - 1);

            var extendAfter =
             !_x_____x___xx____x__xxxx._xx_xx_xxx_xx____xxx__(selection._x__xxxxx_xxxxxxx_xx._xxx_x_x_x_x_xxx____xx + 1, false)
                && !_x_____x___xx____x__xxxx.__x_____x__x_x_xxxx_x_xx(selection._x__xxxxx_xxxxxxx_xx._xxx_x_x_x_x_xxx____xx + 1);

            var text = __x___xx__x_____x_xx_x_(selection, out var range, extendBefore, extendAfter, backward);

            int startIndex, endIndex;
            // When the endpoint check holds, the span collapses to the start position. Otherwise
            // each end moves out by one only if extended. Example: start 10 and end 14 give 9 and
            // 15 with both flags set, and 10 and 14 with neither.
            if (_x_____x___xx____x__xxxx._x__xxxxxx_x___x____x___(selection._xx_x_xx____xx_____x__x_, selection._x__xxxxx_xxxxxxx_xx))
            {
                startIndex = endIndex = selection._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx;
            }
            else
            {
                startIndex = extendBefore ? selection._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx - 1 : selection._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx;
                endIndex = extendAfter ? selection._x__xxxxx_xxxxxxx_xx._xxx_x_x_x_x_xxx____xx + 1 : selection._x__xxxxx_xxxxxxx_xx._xxx_x_x_x_x_xxx____xx;
            }

            __xx_xxxxx______xx_x_(text, range, startIndex, endIndex, option);
        }
        #endregion
        #region ToString

        internal string _xx_xx_x_x_xxx__xx_x_(__x__x___x_xxxxx_xxx__x_ selection)
        {
            // If the start position passes this check, the lines at that position are converted
            // through a nested organizer, have matching text replaced, and are joined.
            if (_x_____x___xx____x__xxxx.__x_____x__x_x_xxxx_x_xx(selection._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx))
            {
                var lines = _x_x_x__xxxx_xx__x_x____.__x_____xx_xxxx___xx___x(_x_____x___xx____x__xxxx.__x_xxxx_xx_xxx__x_x___(selection._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx), false);

                // The bound Length - 1 leaves the last element untouched, so an array of one
                // element is joined as read.
                for (int i = 0; i < lines.Length - 1; i++)
                {
                    var line = _x_x_x__xxxx_xx__x_x____._x____xxx____x_x____xx__(lines[i], null);

                    // The callback overwrites line with the organizer's string, replacing the
                    // value from _x____xxx____x_x____xx__.
                    ___x_xxx____xx______xx__.__xxx__x__xx_x__x__x(line, false, organizer =>
                    {
                        line = organizer._xxx_xx_x_x__x_xx_x_x___._xx_xx_x_x_xxx__xx_x_(organizer._x_x__xxxxxxx_x__xx__x__);
                    });

                    line = line.Replace(_xxx____x__xx_xx__xx_x__("|", "E]/¤õ\u0003n\u009E<"), _x_x_x__xxxx_xx__x_x____.__x_xx_x_x__x_x_x_xx_xxx);

                    lines[i] = line;
                }

                return string.Join(_xxx____x__xx_xx__xx_x__("à", "\u00A0t\u001FhDÖÖÎÁ\u0018¡\u0089\u000C"), lines);
            }

            // Built without extension, so only the selected range is rendered; entries are
            // separated by '\n' and none comes before the first.
            var blocks = ___x__x_x____x_x_xx___x_(selection, false, false, false);

            StringBuilder builder = new StringBuilder();

            foreach (var block in blocks)
            {
                // These blocks skip fragment handling and contribute the string of their
                // _xxxx_x_x_xxxxxx_x___x_x value.
                if (block._x_x_xxx_x__xx__x_x____x)
                {
                    if (builder.Length > 0)
                        builder.Append('\n');

                    builder.Append(_x_____x___xx____x__xxxx.__x_xxxx_xx_xxx__x_x___(block._xxxx_x_x_xxxxxx_x___x_x));

                    continue;
                }

                // before is the fragment just ahead of the current run and last is the most
                // recently visited one. A run at the block's start has before null.
                _x_x__xx_xx_x__x_x_x__ before = null;
                _x_x__xx_xx_x__x_x_x__ last = null;

                List<_x_x__xx_xx_x__x_x_x__> run = new List<_x_x__xx_xx_x__x_x_x__>();

                foreach (var fragment in block._____xxxx_x_xxx_______)
                {
                    //empty or a space - spaces and empty lines are handled the same.
                    if (fragment.__xx__xxxxxx_xxxx_x_x_.HasValue && WelreLio._xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._x_xxxx_xxx_xx___x____(fragment.__xx__xxxxxx_xxxx_x_x_.Value))
                    {
                        // Only the first member of a run sets before.
                        if (run.Count == 0)
                            before = last;

                        run.Add(fragment);
                    }
                    else
                    {
                        // A run ends at the first fragment outside the predicate, which becomes
                        // after. A run whose first fragment has __x____x_x_xx__xx_xx_x__ set is
                        // not cleared, so later matching fragments join it.
                        if (run.Count > 0 && !run[0].__x____x_x_xx__xx_xx_x__)
                        {
                            var after = fragment;

                            // Without a neighbour on both sides, run fragments are only reset.
                            // With both, the helper runs whenever any of the three
                            // _x__x_x_x_x_xx______x___ comparisons fails.
                            if (before == null || after == null)
                            {
                                foreach (var item in run)
                                {
                                    item._xx__x_xxx_x_xxxx_x__xx_();
                                }
                            }
                            else
                            {
                                if (!before._x__x_x_x_x_xx______x___(run[0]) || !after._x__x_x_x_x_xx______x___(run[run.Count - 1]) || !run[0]._x__x_x_x_x_xx______x___(run[run.Count - 1]))
                                {
                                    foreach (var item in run)
                                    {
                                        ___xx__x__xx__x_______x_(item, before, after);
                                    }
                                }
                            }

                            run.Clear();
                        }
                    }

                    last = fragment;
                }

                // A run reaching the block's end has no following fragment, so its members are
                // only reset.
                if (run.Count > 0 && !run[0].__x____x_x_xx__xx_xx_x__)
                {
                    foreach (var item in run)
                    {
                        item._xx__x_xxx_x_xxxx_x__xx_();
                    }
                }

                if (builder.Length > 0)
                    builder.Append('\n');

                {
                    // Renders this block alone, keeps the first string and discards the selection
                    // output.
                    var rendered = _x____xx__xxxx_xxxxx_x_(new List<__x_x_xxxxx_xxx___xx__xx> { block }, out _);

                    builder.Append(rendered[0]);
                }
            }

            return builder.ToString();
        }

        #endregion

        #region Privates

        /// <summary>
        /// Resets target, then gives it only what before and after share. Each flag is true only
        /// when both have it, and each value is copied only when both hold the same one. Example: a
        /// flag true on before and false on after leaves it false. A null argument throws.
        /// </summary>
        private void ___xx__x__xx__x_______x_(_x_x__xx_xx_x__x_x_x__ target, _x_x__xx_xx_x__x_x_x__ before, _x_x__xx_xx_x__x_x_x__ after)
        {
            if (target == null || before == null || after == null)
            {
                throw new Exception(_xxx____x__xx_xx__xx_x__("\u00ADnbvey@^T\\\u001F(887B\u000F\u001F\u0005\u0013äøçÿÅ\u0088ÀÔ×¡¨¦÷", "\u0003\u0093!AhRK6"));
            }
            
            target._xx__x_xxx_x_xxxx_x__xx_();

            target.___x____xxxxx_xx__xx_x_ = before.___x____xxxxx_xx__xx_x_ && after.___x____xxxxx_xx__xx_x_;
            target._xxx_xx___x_xxx__x_x = before._xxx_xx___x_xxx__x_x && after._xxx_xx___x_xxx__x_x;
            target._x_xxx__xxxxx__x_x_x_x = before._x_xxx__xxxxx__x_x_x_x && after._x_xxx__xxxxx__x_x_x_x;

            target._x_xxx_xx__xx__x_xxx_xx_ = before._x_xxx_xx__xx__x_xxx_xx_ && after._x_xxx_xx__xx__x_xxx_xx_;
            target._x_xxx____x_x_xxx___x__ = before._x_xxx____x_x_xxx___x__ && after._x_xxx____x_x_xxx___x__;

            // Set from _xxx____x__xx_xx__xx_x__ when both neighbours have
            // __x____x_x_xx__xx_xx_x__, otherwise null.
            target._x___xx_x___x__xxxx_xx__ = before.__x____x_x_xx__xx_xx_x__ && after.__x____x_x_xx__xx_xx_x__ ? _xxx____x__xx_xx__xx_x__("S", "") : null;
            target.___xx__x_xxx__x_xxxx_ = before.___xx__x_xxx__x_xxxx_ && after.___xx__x_xxx__x_xxxx_;
            target.__x__x_x_xx_x___xx__x__ = before.__x__x_x_xx_x___xx__x__ && after.__x__x_x_xx_x___xx__x__;
            target.__x_xxx_x___xxxxx___xxxx = before.__x_xxx_x___xxxxx___xxxx && after.__x_xxx_x___xxxxx___xxxx;
            target.___x_xx_xxx_xxxxx_xxxx = before.___x_xx_xxx_xxxxx_xxxx && after.___x_xx_xxx_xxxxx_xxxx;
            target._x_x___xx_xx_xx___xxxx_x = before._x_x___xx_xx_xx___xxxx_x && after._x_x___xx_xx_xx___xxxx_x;
            if (before.__x__xx____xxxx_xxx__x_ == after.__x__xx____xxxx_xxx__x_)
            {
                target.__x__xx____xxxx_xxx__x_ = before.__x__xx____xxxx_xxx__x_;
            }
            // Copied only when both are present with equal _x_xx____xxxx___x_x__xx_ members; the
            // rest of the value comes from before.
            if (before.____x_xxxx__xxxx_xxxxx != null && after.____x_xxxx__xxxx_xxxxx != null && before.____x_xxxx__xxxx_xxxxx.Value._x_xx____xxxx___x_x__xx_ == after.____x_xxxx__xxxx_xxxxx.Value._x_xx____xxxx___x_x__xx_)
            {
                target.____x_xxxx__xxxx_xxxxx = before.____x_xxxx__xxxx_xxxxx;
            }
            if (before.__x_x_____x_xxxx_x___x_x == after.__x_x_____x_xxxx_x___x_x)
            {
                target.__x_x_____x_xxxx_x___x_x = before.__x_x_____x_xxxx_x___x_x;
            }
            if (before.__x____xx_x_xx_x__xxxx == after.__x____xx_x_xx_x__xxxx)
            {
                target.__x____xx_x_xx_x__xxxx = before.__x____xx_x_xx_x__xxxx;
            }
            if (before._x_xxx__xx__x____x__xxxx == after._x_xxx__xx__x____x__xxxx)
            {
                target._x_xxx__xx__x____x__xxxx = before._x_xxx__xx__x____x__xxxx;
            }
            if (before._x_x_x___x__x_x_xxx_x == after._x_x_x___x__x_x_xxx_x)
            {
                target._x_x_x___x__x_x_xxx_x = before._x_x_x___x__x_x_xxx_x;
            }
            if (before.__x__xxxxxx__x_xxx_xx___ == after.__x__xxxxxx__x_xxx_xx___)
            {
                target.__x__xxxxxx__x_xxx_xx___ = before.__x__xxxxxx__x_xxx_xx___;
            }
        }

        #endregion
    }
}
