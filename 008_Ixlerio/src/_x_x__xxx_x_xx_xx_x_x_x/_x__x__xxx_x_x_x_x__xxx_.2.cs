/*
 * Removes the boundary next to a range, meaning the item just before its start or just after its
 * end, and returns the affected blocks rendered as text. When the range lies on a block edge, it
 * instead merges neighbouring blocks or steps back one block attribute. The removal method fetches
 * the range's blocks, locates the current block and the start and end indices, edits the list and
 * joins the rendered blocks. When start and end pass the test on __xx____xx_x_x___xxxx_, the work
 * goes to an organizer's nested object instead. Another method probes the neighbouring positions,
 * runs the removal and hands the text, range and first and last indices to
 * ___xx_______x__xxx___x__. A third method builds text for a range, either line by line through
 * organizers or block by block; in the block case it first normalises runs of items by taking from
 * their neighbours only the attributes both share.
 */
using Ixlerio.____xxxxxx__x___x__x___;
using Ixlerio.___xxxx_xx__xx__x_____xx;
using CalsaVia;
using IxlerioServer.______xx____xx_____x__x;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio.__xxx___xx_x_x____xx_;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x;

public partial class _x__x__xxx_x_x_x_x__xxx_
{
    /// <summary>
    /// The first bool lets the previous block be merged in, the second lets the next block be
    /// merged in, and the third chooses which side of the range loses its boundary: set means the
    /// start side, clear means the end side. The out range is filled by the delegated call or by
    /// rendering the blocks at the end.
    /// </summary>
    internal string _xxxx____x___x_xxxx_____(_xx_x_x___x____xxx_x_x_ _x_xx_x_x_xx_xx_x_xx_x_x, out _xx_x_x___x____xxx_x_x_ _x_xx_x__xx__xx__x_xx__,
        bool ___x__xx_x_x_x_____x_x_, bool __xxxx_x_x____x__xx__xx_, bool __xxxxxxxxxxxx__xxxx____)
    {
        // In this path both extend flags passed in are overwritten. The lambda recomputes them
        // against the organizer's own content, probing the position one before the start and one
        // after the end.
        if (__xx____xx_x_x___xxxx_._____x_xxx___x_x_x__x_x(_x_xx_x_x_xx_xx_x_xx_x_x._x__x_x___xxx___x_x_x_x_, _x_xx_x_x_xx_xx_x_xx_x_x.__x__x_x__xxxx__xx__xx_))
            return _xxx___xx_x______xx__xx(_x_xx_x_x_xx_xx_x_xx_x_x, out _x_xx_x__xx__xx__x_xx__,
                (IIxlerioOrganizer organizer) => {
                    ___x__xx_x_x_x_____x_x_ = !organizer._xx_xx_x_x___xx__x_.___x_xxxxxx__xxx_xxxx_x(organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_ - 1, false);
                    __xxxx_x_x____x__xx__xx_ = !organizer._xx_xx_x_x___xx__x_.___x_xxxxxx__xxx_xxxx_x(organizer._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_._xxxx__x___xxx_x__x___x_ + 1, false);

                    // The same-named method runs on the organizer's nested object with the
                    // recomputed flags and the unchanged direction flag. Its text and range become
                    // the result object handed back to the delegating helper.
                    var text = organizer._xx___xx_xxxxxx_x__xx__._xxxx____x___x_xxxx_____(
                        organizer._xxx_____x___xxxx_xxx, out _xx_x_x___x____xxx_x_x_ range, ___x__xx_x_x_x_____x_x_, __xxxx_x_x____x__xx__xx_, __xxxxxxxxxxxx__xxxx____);
                    return new __x_xx_xx_xxxxx__x___xx
                    {
                        _xx___x___________x_xxxx = text,
                        _xx____xx___xxxx____ = range
                    };
                }, true);


        // Blocks are fetched with both extend flags, so the neighbouring blocks are present when a
        // merge is needed below.
        var blocks = _______xx_xxx___xxx___x_(_x_xx_x_x_xx_xx_x_xx_x_x, ___x__xx_x_x_x_____x_x_, __xxxx_x_x____x__xx__xx_, false);
        ____x_x___x__xxxx__x_xx currentBlock;
        int startIndex, endIndex;
        ____x_x___x__xxxx__x_xx lastBlock;

        // Fills in the block holding the range and the indices of the range's first and last items
        // inside it. These values drive every boundary decision that follows.
        _x__x__x_____xxxxx___x_(blocks, out currentBlock, out lastBlock, out startIndex, out endIndex);


        if (_x_xx_x_x_xx_xx_x_xx_x_x._x__x_x_xx_xx_x_xx_)
        {
            // This test reads the instance's own stored range, not the parameter. When that
            // range's start has zero in the checked counter and its flag is clear, the current
            // block gets a new attribute object whose only initialised member is the
            // ___x_xxxxx___xxx_xxx___ value.
            if (_____xx____xx_xx_x_xx_xx._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_.___xx______xx__xx_xx_xx_ == 0 && !_____xx____xx_xx_x_xx_xx.__x_xxxxxxxx___xx_x_xxxx)
            {
                currentBlock._xxx____xx__x__xx___x_x_ = new _xxx_x____xx_xx_x_x___x { __x___x_x_x_____xxxx_xxx = _x_xx_xxxxxx_xxx__x__.___x_xxxxx___xxx_xxx___ };
            }

            blocks = __x_x_x____xxxxxx__xx_x(blocks);
        }
        else
        {
            // Stays true unless a block-edge case takes over. At the end it decides whether a
            // single item next to the range is deleted.
            var removeBoundary = true;
            // Both operands are bools, so `&` is a plain logical and. The case applies when the
            // range starts at the first item of its block and the start side was chosen.
            if (startIndex == 0 & __xxxxxxxxxxxx__xxxx____)
            {
                removeBoundary = false;
                // Only the first matching branch runs, so each call undoes one level of block
                // formatting. Example: with the first three tests false, the enum already Default
                // and the first counter at 2, one call lowers it to 1 and a second call lowers it
                // to 0; only a third call reaches the later branches.
                if (currentBlock._xxx____xx__x__xx___x_x_._x_xx_x__x__x_x_xx____)
                {
                    currentBlock._xxx____xx__x__xx___x_x_.____xx_x_x___xx__x_x___ = __x_x_xx___x_xxx___xxx_._x_xxx__xxxx_______x_x__;
                }
                else if (currentBlock._xxx____xx__x__xx___x_x_.__xx__xx__x_xx_x_x__x__x)
                {
                    currentBlock._xxx____xx__x__xx___x_x_.____xxxx_xx_x_xx_xx_x__x = 0;
                }
                else if (currentBlock._xxx____xx__x__xx___x_x_.__x_x_xx____x__x_xxx_x)
                {
                    currentBlock._xxx____xx__x__xx___x_x_.__x_x_xx____x__x_xxx_x = false;
                }
                else if (currentBlock._xxx____xx__x__xx___x_x_._xx__x_xx__xx____x_x_ != __x__x__xxxxxx_xx___xxxx.Default)
                {
                    currentBlock._xxx____xx__x__xx___x_x_._xx__x_xx__xx____x_x_ = __x__x__xxxxxx_xx___xxxx.Default;
                }
                else if (currentBlock._xxx____xx__x__xx___x_x_._x_xx_____x____x_xxxxx__ != 0)
                {
                    currentBlock._xxx____xx__x__xx___x_x_._x_xx_____x____x_xxxxx__--;
                }
                else if (currentBlock._xxx____xx__x__xx___x_x_._xxxxx_x_xxx__xx_x___xx_ != 0)
                {
                    currentBlock._xxx____xx__x__xx___x_x_._xxxxx_x_xxx__xx_x___xx_--;
                }
                else if (currentBlock._xxx____xx__x__xx___x_x_.__x___x_x_x_____xxxx_xxx != default &&
                         currentBlock._xxx____xx__x__xx___x_x_.__x___x_x_x_____xxxx_xxx != _x_xx_xxxxxx_xxx__x__.______x__xx__x___x_x_x_x &&
                         currentBlock.__xx__x___x_xxx_xxxx_xx)
                {
                    currentBlock._xxx____xx__x__xx___x_x_.__x___x_x_x_____xxxx_xxx = _x_xx_xxxxxx_xxx__x__.___x_xxxxx___xxx_xxx___;
                }

                else if (___x__xx_x_x_x_____x_x_)
                {
                    // Takes the block immediately before the current one in the list, then gathers
                    // facts about both blocks before any of them is changed.
                    var previousBlock = blocks[blocks.IndexOf(currentBlock) - 1];
                    var previousHasMarker = previousBlock._____x____xx_x_xx_xxx.Any((item) => item.__x___x_x__xxx_______xxx);
                    var previousIsEmpty = previousBlock._____x____xx_x_xx_xxx.Count == 0;
                    var currentHasMarker = currentBlock._____x____xx_x_xx_xxx.Any((item) => item.__x___x_x__xxx_______xxx);
                    var previousHasFirst = previousBlock._____x____xx_x_xx_xxx.Any((item) => item._x_x_x_xx_x__x__xxx__x__);
                    var previousHasSecond = previousBlock._____x____xx_x_xx_xxx.Any((item) => item._xxx_xxx___x___x__x_xxx_);

                    // Merging is skipped when the current block's flag is set and the previous
                    // block holds a marker item.
                    if (!(currentBlock._xxx____xx__x__xx___x_x_._x_xxxxxx__x_xxxxxx___xx & previousHasMarker))
                    {
                        // By C# precedence this reads `!currentHasMarker || (!previousFlag &&
                        // previousIsEmpty)`.
                        if (!currentHasMarker || !previousBlock._xxx____xx__x__xx___x_x_._x_xxxxxx__x_xxxxxx___xx && previousIsEmpty)
                        {
                            var currentHasFirst = currentBlock._____x____xx_x_xx_xxx.Any((item) => item._x_x_x_xx_x__x__xxx__x__);
                            var currentHasSecond = currentBlock._____x____xx_x_xx_xxx.Any((item) => item._xxx_xxx___x___x__x_xxx_);

                            // `|` binds tighter than `&&`, so this is `(currentHasFirst ||
                            // currentHasSecond) && !previousIsEmpty`. Only one item is removed:
                            // the first "first" item if any exists, otherwise the first "second"
                            // item.
                            if (currentHasFirst | currentHasSecond && !previousIsEmpty)
                            {
                                if (currentHasFirst)
                                    currentBlock._____x____xx_x_xx_xxx.Remove(currentBlock._____x____xx_x_xx_xxx.First((item) => item._x_x_x_xx_x__x__xxx__x__));
                                else
                                    currentBlock._____x____xx_x_xx_xxx.Remove(currentBlock._____x____xx_x_xx_xxx.First((item) => item._xxx_xxx___x___x__x_xxx_));
                            }

                            if (!previousHasMarker)
                            {
                                // An empty previous block has no attributes worth keeping, so it
                                // is rebuilt from the current block's attribute object before
                                // receiving its items.
                                if (previousBlock._____x____xx_x_xx_xxx.Count == 0)
                                {
                                    previousBlock._xxx____xx__x__xx___x_x_ = new(currentBlock._xxx____xx__x__xx___x_x_);
                                }
                                // Hands the current block's items to the previous block at
                                // position equal to the previous block's item count. The current
                                // block is then dropped from the list.
                                previousBlock.__xx_xxxxxxx____x_xxx_x(previousBlock._____x____xx_x_xx_xxx.Count, currentBlock._____x____xx_x_xx_xxx);
                                blocks.Remove(currentBlock);
                            }
                        }
                    }

                    // The check is only true after the merge above has removed the current block.
                    // Since the located block and indices then point at pre-merge state, they are
                    // recomputed and the single-item removal is switched back on.
                    if ((previousHasFirst | previousHasSecond) && !blocks.Contains(currentBlock))
                    {
                        removeBoundary = true;
                        _x__x__x_____xxxxx___x_(blocks, out currentBlock, out lastBlock, out startIndex, out endIndex);
                    }
                }
            }

            // The end-side mirror of the start-side case above. It applies when the last selected
            // item is the block's final item, or when the block contains a marker item.
            if (!__xxxxxxxxxxxx__xxxx____)
            {
                var currentHasMarker = currentBlock._____x____xx_x_xx_xxx.Any((item) => item.__x___x_x__xxx_______xxx);
                // `==` binds tighter than `|`, so this is `(Count - 1 == endIndex) |
                // currentHasMarker`. Example: with 4 items and endIndex 3, the range ends at the
                // block edge.
                if (currentBlock._____x____xx_x_xx_xxx.Count - 1 == endIndex | currentHasMarker)
                {
                    removeBoundary = false;
                    if (__xxxx_x_x____x__xx__xx_)
                    {
                        var nextBlock = blocks[blocks.IndexOf(currentBlock) + 1];
                        var nextHasMarker = nextBlock._____x____xx_x_xx_xxx.Any((item) => item.__x___x_x__xxx_______xxx);
                        // A merge is blocked when the next block holds a marker and either the
                        // current block's flag is set or its other flag is clear.
                        if (!((currentBlock._xxx____xx__x__xx___x_x_._x_xxxxxx__x_xxxxxx___xx || !currentBlock.__xx__x___x_xxx_xxxx_xx) & nextHasMarker))
                        {
                            // Reads as `!currentHasMarker || (!nextFlag && nextBlock is empty)`.
                            if (!currentHasMarker || !nextBlock._xxx____xx__x__xx___x_x_._x_xxxxxx__x_xxxxxx___xx && nextBlock._____x____xx_x_xx_xxx.Count <= 0)
                            {
                                // With its flag set, the current block adopts an attribute object
                                // built from the next block's before absorbing the next block's
                                // items. The next block is then removed from the list.
                                if (currentBlock.__xx__x___x_xxx_xxxx_xx)
                                    currentBlock._xxx____xx__x__xx___x_x_ = new(nextBlock._xxx____xx__x__xx___x_x_);
                                currentBlock.__xx_xxxxxxx____x_xxx_x(currentBlock._____x____xx_x_xx_xxx.Count,
                                    nextBlock._____x____xx_x_xx_xxx);
                                blocks.Remove(nextBlock);
                            }
                        }

                        // These facts are read from nextBlock even after it may have left the
                        // list. When it had either kind of item, the current block is relocated
                        // and the single-item removal is enabled again.
                        var nextHasFirst = nextBlock._____x____xx_x_xx_xxx.Any((item) => item._x_x_x_xx_x__x__xxx__x__);
                        var nextHasSecond = nextBlock._____x____xx_x_xx_xxx.Any((item) => item._xxx_xxx___x___x__x_xxx_);
                        if (nextHasFirst | nextHasSecond)
                        {
                            removeBoundary = true;
                            _x__x__x_____xxxxx___x_(blocks, out currentBlock, out lastBlock, out startIndex,
                                out endIndex);
                        }
                    }
                }
            }

            // Deletes one item next to the range. Start side example: startIndex 3 removes index
            // 2. End side example: endIndex 5 removes index 6.
            if (removeBoundary)
            {
                if (__xxxxxxxxxxxx__xxxx____)
                    currentBlock._____x____xx_x_xx_xxx.RemoveAt(startIndex - 1);
                else
                    currentBlock._____x____xx_x_xx_xxx.RemoveAt(endIndex + 1);
            }
        }

        // Renders the possibly changed block list, filling the out range. The pieces are joined
        // with the separator string returned by _x_xx_x__x__x__x____.
        return string.Join(_x_xx_x__x__x__x____("ë", "?b\u00079r:"), _xx__x_____xx_xx______(blocks, out _x_xx_x__xx__xx__x_xx__));
    }

    internal void __xx_x_xx_xxx__xx_x_xxx(_xx_x_x___x____xxx_x_x_ ____x__xx____x_xxx____x, bool _x___x__xxxxx_x_x__x__xx = true,
        bool _xx_x___x_x_x__x_xx__x_ = false)
    {
        // A side may be extended only when neither check on __xx____xx_x_x___xxxx_ holds for the
        // neighbouring position, one before the start or one after the end.
        var extendStart = !__xx____xx_x_x___xxxx_.___x_xxxxxx__xxx_xxxx_x(____x__xx____x_xxx____x._x__x_x___xxx___x_x_x_x_.
                                                                                _xxxx__x___xxx_x__x___x_ -
                                                                            1, false) &&
                          !__xx____xx_x_x___xxxx_._x_xxx_x__xxx_x_xxx__xx(____x__xx____x_xxx____x._x__x_x___xxx___x_x_x_x_.
                              _xxxx__x___xxx_x__x___x_ -
                          1);

        var extendEnd = !__xx____xx_x_x___xxxx_.___x_xxxxxx__xxx_xxxx_x(____x__xx____x_xxx____x.__x__x_x__xxxx__xx__xx_.
                                                                              _xxxx__x___xxx_x__x___x_ +
                                                                          1, false) &&
                        !__xx____xx_x_x___xxxx_._x_xxx_x__xxx_x_xxx__xx(____x__xx____x_xxx____x.__x__x_x__xxxx__xx__xx_.
                            _xxxx__x___xxx_x__x___x_ +
                        1);
        // The third argument passes this method's first optional flag through as the direction
        // choice, so by default the start side is removed.
        var text =
            _xxxx____x___x_xxxx_____(____x__xx____x_xxx____x, out var range,
                extendStart, extendEnd, _x___x__xxxxx_x_x__x__xx);

        int firstIndex, lastIndex;
        // When start and end pass this test, both indices collapse to the start index. Otherwise
        // each side widens by one where it was extended. Example: start 5, end 7, extendStart
        // true, extendEnd false gives first 4 and last 7.
        if (__xx____xx_x_x___xxxx_._____x_xxx___x_x_x__x_x(____x__xx____x_xxx____x._x__x_x___xxx___x_x_x_x_,
                ____x__xx____x_xxx____x.__x__x_x__xxxx__xx__xx_))
        {
            firstIndex = lastIndex =
                ____x__xx____x_xxx____x._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_;
        }
        else
        {
            firstIndex = extendStart
                ? ____x__xx____x_xxx____x._x__x_x___xxx___x_x_x_x_.
                _xxxx__x___xxx_x__x___x_ -
                1
                : ____x__xx____x_xxx____x._x__x_x___xxx___x_x_x_x_.
                _xxxx__x___xxx_x__x___x_;
            lastIndex = extendEnd
                ? ____x__xx____x_xxx____x.__x__x_x__xxxx__xx__xx_.
                _xxxx__x___xxx_x__x___x_ +
                1
                : ____x__xx____x_xxx____x.__x__x_x__xxxx__xx__xx_.
                _xxxx__x___xxx_x__x___x_;
        }

        ___xx_______x__xxx___x__(text, range, firstIndex, lastIndex,
            _xx_x___x_x_x__x_xx__x_);
    }

    internal string __x_____xxx__xxx_xx_x_x(_xx_x_x___x____xxx_x_x_ _xxxxxxxxxxxx_x__x_)
    {
        // This branch applies when the start position passes the _x_xxx_x__xxx_x_xxx__xx check.
        // Its content is split into lines, and each line except the last is processed separately.
        if (__xx____xx_x_x___xxxx_._x_xxx_x__xxx_x_xxx__xx(_xxxxxxxxxxxx_x__x_._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_))
        {
            var lines =
                _xxxx_xxx___xxxx____x__x
                    ._xxxx__x_x__xx_x___x___x(
                        __xx____xx_x_x___xxxx_.__xxxxx_x_xx___xxx_x__x(_xxxxxxxxxxxx_x__x_._x__x_x___xxx___x_x_x_x_
                            ._xxxx__x___xxx_x__x___x_), false);
            // The bound is Length - 1, so the final split element is joined back unchanged.
            for (var i =
                 0;
                 i <
                 lines.Length -
                 1;
                 i++)
            {
                var line =
                    _xxxx_xxx___xxxx____x__x._xxx__x__x_x__xxx_xxxxx_(
                        lines[i], null);

                // When the utility invokes the lambda, the line is replaced by the organizer's own
                // text for its stored range. The captured local is assigned, so the later Replace
                // sees the organizer's output.
                IxlerioUtils.__xxx___x_____xx_x_x__x_(line, false,
                    (IIxlerioOrganizer organizer) =>
                    {
                        line =
                            organizer._xx___xx_xxxxxx_x__xx__.__x_____xxx__xxx_xx_x_x(
                                organizer._xxx_____x___xxxx_xxx);
                    });
                line = line.Replace(_x_xx_x__x__x__x____("»", ""),
                    _xxxx_xxx___xxxx____x__x.__x_xx_xxx_x_xx____xxx_x);
                lines[i] = line;
            }
            return string.Join(_x_xx_x__x__x__x____("\u009D", ""), lines);
        }
        else
        {
            // All flags are false, so only the range's own blocks are read and nothing is merged.
            var blocks =
                _______xx_xxx___xxx___x_(_xxxxxxxxxxxx_x__x_, false, false, false);
            var builder = new StringBuilder();
            foreach (var block in blocks)
            {
                // Blocks with this flag are emitted as one __xxxxx_x_xx___xxx_x__x conversion of
                // their value, separated by newlines, and skip the run handling.
                if (block.__xx__x___x_xxx_xxxx_xx)
                {
                    if (builder.Length > 0)
                        builder.Append('\n');
                    builder.Append(
                        __xx____xx_x_x___xxxx_.__xxxxx_x_xx___xxx_x__x(block
                            ._x___x___xxxxx___x_x_xx));
                    continue;
                }

                // before holds the item just ahead of the current run of matching items, and
                // previous trails the loop by one item.
                ___x__x_x_xx_x__xx___x__? before = null, previous = null;

                var run =
                    new List<___x__x_x_xx_x__xx___x__>();

                foreach (var item in block._____x____xx_x_xx_xxx)
                {
                    // A matching item has a value that passes the _xxxxxx____xx__xxx_x_xx_
                    // predicate. Consecutive matching items form one run, and before is captured
                    // only when the run opens.
                    if (item.___xx_xx_x_x_xxxxx_x__.HasValue && ______x_xxxx___xxxx_x_x_._xxxxxx____xx__xxx_x_xx_(item.___xx_xx_x_x_xxxxx_x__.Value))
                    {
                        if (run.Count == 0)
                            before = previous;
                        run.Add(item);
                    }
                    else if (run.Count > 0 && !run[0].__x_x_xx_x__x_xxx__xxx__)
                    {
                        var after = item;
                        // A run that opens at the block's first item has no item before it, so its
                        // items only get the reset call.
                        if (before == null || after == null)
                        {
                            foreach (var runItem in run)
                                runItem.____x__xx__x____x__xx__x();
                        }
                        else
                        {
                            // Runs are normalised unless both neighbours and both run ends all
                            // pass the _x_x____x__xx_x____x___x comparison.
                            if (!before._x_x____x__xx_x____x___x(run[0]) ||
                                !after._x_x____x__xx_x____x___x(
                                    run[run.Count - 1]) ||
                                !run[0]._x_x____x__xx_x____x___x(
                                    run[run.Count - 1]))
                            {
                                foreach (var runItem in run)
                                    __xxxx_x_x___x____x_x___(runItem, before,
                                        after);
                            }
                        }

                        run.Clear();
                    }

                    previous = item;
                }

                // A run still open at the block's end has no following item, so its items are only
                // reset, as in the no-before case.
                if (run.Count > 0 && !run[0].__x_x_xx_x__x_xxx__xxx__)
                {
                    foreach (var runItem in run)
                        runItem.____x__xx__x____x__xx__x();
                }

                if (builder.Length > 0)
                    builder.Append('\n');

                // Renders this block alone and takes the first rendered entry. The range produced
                // is not used.
                var rendered = _xx__x_____xx_xx______(new List<____x_x___x__xxxx__x_xx>
                {
                    block
                }, out var unusedRange);
                builder.Append(rendered[0]);
            }

            return builder.ToString();
        }
    }

    /// <summary>
    /// Gives a run item the attributes its two neighbours share. All three items must be non-null,
    /// otherwise an Exception is thrown.
    /// </summary>
    private void __xxxx_x_x___x____x_x___(___x__x_x_xx_x__xx___x__ _x____xx___xx___xxx___x_,
        ___x__x_x_xx_x__xx___x__ ___x_xx_x____xx_xxx_x_x, ___x__x_x_xx_x__xx___x__ __x_xxx____xxxxxxx___)
    {
        if (_x____xx___xx___xxx___x_ == null || ___x_xx_x____xx_xxx_x_x == null || __x_xxx____xxxxxxx___ == null)
        {
            throw new Exception(_x_xx_x__x__x__x____("", "4~þ¿BÐ7ÌHÁ"));
        }
        // The reset comes first, so any attribute left untouched below keeps its reset state when
        // the neighbours disagree.
        _x____xx___xx___xxx___x_.____x__xx__x____x__xx__x();
        // Each boolean attribute survives only if both neighbours have it. Example: before true
        // and after false gives false.
        _x____xx___xx___xxx___x_._xxx_xxxxx_x_x_x_x_x__ = ___x_xx_x____xx_xxx_x_x._xxx_xxxxx_x_x_x_x_x__ && __x_xxx____xxxxxxx___._xxx_xxxxx_x_x_x_x_x__;
        _x____xx___xx___xxx___x_._xx_xxx_____xxxx_xxx_xxx = ___x_xx_x____xx_xxx_x_x._xx_xxx_____xxxx_xxx_xxx && __x_xxx____xxxxxxx___._xx_xxx_____xxxx_xxx_xxx;
        _x____xx___xx___xxx___x_.__x_xxxx_xxx__xx__x_x_x_ = ___x_xx_x____xx_xxx_x_x.__x_xxxx_xxx__xx__x_x_x_ && __x_xxx____xxxxxxx___.__x_xxxx_xxx__xx__x_x_x_;
        _x____xx___xx___xxx___x_.__xxx_xx_x_xx__xxxxxxxx = ___x_xx_x____xx_xxx_x_x.__xxx_xx_x_xx__xxxxxxxx && __x_xxx____xxxxxxx___.__xxx_xx_x_xx__xxxxxxxx;
        _x____xx___xx___xxx___x_._xx_x_x_xxx____xxx_x_xxx = ___x_xx_x____xx_xxx_x_x._xx_x_x_xxx____xxx_x_xxx && __x_xxx____xxxxxxx___._xx_x_x_xxx____xxx_x_xxx;
        // When both neighbours carry this flag, the item gets the string returned by
        // _x_xx_x__x__x__x____; otherwise the value is null.
        _x____xx___xx___xxx___x_._xxx_x___x_xx___xxx___x = ___x_xx_x____xx_xxx_x_x.__x_x_xx_x__x_xxx__xxx__ && __x_xxx____xxxxxxx___.__x_x_xx_x__x_xxx__xxx__ ? _x_xx_x__x__x__x____("þ", "ÆPÍ¹\u0019ìpÕ") : null;
        _x____xx___xx___xxx___x_._xxxx___x__xx__x__xx____ = ___x_xx_x____xx_xxx_x_x._xxxx___x__xx__x__xx____ && __x_xxx____xxxxxxx___._xxxx___x__xx__x__xx____;
        _x____xx___xx___xxx___x_._x__xxx_xx___x__xx_xxx_x = ___x_xx_x____xx_xxx_x_x._x__xxx_xx___x__xx_xxx_x && __x_xxx____xxxxxxx___._x__xxx_xx___x__xx_xxx_x;
        _x____xx___xx___xxx___x_._x_x_x_xx_x__x__xxx__x__ = ___x_xx_x____xx_xxx_x_x._x_x_x_xx_x__x__xxx__x__ && __x_xxx____xxxxxxx___._x_x_x_xx_x__x__xxx__x__;
        _x____xx___xx___xxx___x_._xxx_xxx___x___x__x_xxx_ = ___x_xx_x____xx_xxx_x_x._xxx_xxx___x___x__x_xxx_ && __x_xxx____xxxxxxx___._xxx_xxx___x___x__x_xxx_;
        _x____xx___xx___xxx___x_.__x___x_x__xxx_______xxx = ___x_xx_x____xx_xxx_x_x.__x___x_x__xxx_______xxx && __x_xxx____xxxxxxx___.__x___x_x__xxx_______xxx;
        // Valued attributes are copied from before only when both neighbours hold equal values.
        if (___x_xx_x____xx_xxx_x_x.__xxxx_x_xxxxx_x_x_____x == __x_xxx____xxxxxxx___.__xxxx_x_xxxxx_x_x_____x)
        {
            _x____xx___xx___xxx___x_.__xxxx_x_xxxxx_x_x_____x = ___x_xx_x____xx_xxx_x_x.__xxxx_x_xxxxx_x_x_____x;
        }
        // The nullable value is copied only when both neighbours have one and their
        // __xxxxx___x_xxxxxx______ members are equal.
        if (___x_xx_x____xx_xxx_x_x.___xxx____x__xx__xx__xx.HasValue && __x_xxx____xxxxxxx___.___xxx____x__xx__xx__xx.HasValue &&
            ___x_xx_x____xx_xxx_x_x.___xxx____x__xx__xx__xx.Value.__xxxxx___x_xxxxxx______ == __x_xxx____xxxxxxx___.___xxx____x__xx__xx__xx.Value.__xxxxx___x_xxxxxx______)
        {
            _x____xx___xx___xxx___x_.___xxx____x__xx__xx__xx = ___x_xx_x____xx_xxx_x_x.___xxx____x__xx__xx__xx;
        }
        if (___x_xx_x____xx_xxx_x_x._xxxxxxx_xx_x_x__x__xxx_ == __x_xxx____xxxxxxx___._xxxxxxx_xx_x_x__x__xxx_)
        {
            _x____xx___xx___xxx___x_._xxxxxxx_xx_x_x__x__xxx_ = ___x_xx_x____xx_xxx_x_x._xxxxxxx_xx_x_x__x__xxx_;
        }
        if (___x_xx_x____xx_xxx_x_x._x____x_x_xxxx__xxxxxxx == __x_xxx____xxxxxxx___._x____x_x_xxxx__xxxxxxx)
        {
            _x____xx___xx___xxx___x_._x____x_x_xxxx__xxxxxxx = ___x_xx_x____xx_xxx_x_x._x____x_x_xxxx__xxxxxxx;
        }
        if (___x_xx_x____xx_xxx_x_x.___xx_x_x_x_x__x == __x_xxx____xxxxxxx___.___xx_x_x_x_x__x)
        {
            _x____xx___xx___xxx___x_.___xx_x_x_x_x__x = ___x_xx_x____xx_xxx_x_x.___xx_x_x_x_x__x;
        }
        if (___x_xx_x____xx_xxx_x_x.__xx__x_xx___xxxxx == __x_xxx____xxxxxxx___.__xx__x_xx___xxxxx)
        {
            _x____xx___xx___xxx___x_.__xx__x_xx___xxxxx = ___x_xx_x____xx_xxx_x_x.__xx__x_xx___xxxxx;
        }
        if (___x_xx_x____xx_xxx_x_x._x_xxxx__xx_x___xxxx_x_ == __x_xxx____xxxxxxx___._x_xxxx__xx_x___xxxx_x_)
        {
            _x____xx___xx___xxx___x_._x_xxxx__xx_x___xxxx_x_ = ___x_xx_x____xx_xxx_x_x._x_xxxx__xx_x___xxxx_x_;
        }
    }
}
