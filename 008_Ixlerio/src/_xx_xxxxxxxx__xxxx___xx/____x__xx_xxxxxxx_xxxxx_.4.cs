/*
 * Edits a list of blocks around a two-position range and rebuilds the joined text and the
 * selection. The edit removes one element before or after the range, clears one block attribute,
 * or joins a block with its neighbour. When the static check on the range's ends passes, the work
 * goes to each organizer's inner object through a callback; otherwise the blocks are built,
 * changed in place and rendered. __xxxxx_xx__x__xx_____x_ works out the joining flags and a
 * start/end pair around ____xxxxx_x___xxx____ and passes its result on. __x_x_x_x_x__xx_____x_x
 * produces a line-based or block-based text form, using ____x_xx_xx_x_xx___xx_x to give runs of
 * matching items values taken from the items on either side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Ixlerio._xx_xxxxxxxx__xxxx___xx;

public partial class ____x__xx_xxxxxxx_xxxxx_
{
    /// <summary>
    /// Returns the joined text and, through the out parameter, the new selection. The first flag
    /// allows joining into the preceding block and the second into the following one. The third
    /// picks the side: when true the item before startIndex is removed, otherwise the item after
    /// endIndex.
    /// </summary>
    internal string ____xxxxx_x___xxx____(__x__x_xxxx____xxx____ _x_xx___xx_xx______xxx__, out __x__x_xxxx____xxx____ _xx____xx____xx_x__x____, bool ___x_xx_x__xxxxxxxx_____, bool ____xxxxx___xx_xxxxx__x, bool _x_xxx_x_________xxx_x_)
	{
        if(__x_x_xx___x_xx_xxx_xxx_.__xxxxx_x_x__x_xxxxx___x(_x_xx___xx_xx______xxx__.__x_xxxxx_xxxxx___xx_xx, _x_xx___xx_xx______xxx__._x_x_x______xx____xxxx__))
        {
            // Each organizer's callback recomputes the two joining flags from its own positions
            // one before the start and one after the end. It then calls the inner object's method
            // of the same name with the third flag unchanged and wraps the text and selection in
            // one object.
            return ___xx___x__x__xx___xxxx_(_x_xx___xx_xx______xxx__, out _xx____xx____xx_x__x____, (Ixlerio.IIxlerioOrganizer ___xx_x_x__x_x__xx__xx_x) =>
            {
                ___x_xx_x__xxxxxxxx_____ = !___xx_x_x__x_x__xx__xx_x._xx__xxx_____x_x__xxx__x._x_x_x_xx__xxxxx__x___x_(___xx_x_x__x_x__xx__xx_x._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_ - 1, false);
                ____xxxxx___xx_xxxxx__x = !___xx_x_x__x_x__xx__xx_x._xx__xxx_____x_x__xxx__x._x_x_x_xx__xxxxx__x___x_(___xx_x_x__x_x__xx__xx_x._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_ + 1, false);
                string text = ___xx_x_x__x_x__xx__xx_x._xx______x__x__x____x_xx.____xxxxx_x___xxx____(___xx_x_x__x_x__xx__xx_x._xx____xxxxx__xx__x_x, out __x__x_xxxx____xxx____ selection, ___x_xx_x__xxxxxxxx_____, ____xxxxx___xx_xxxxx__x, _x_xxx_x_________xxx_x_);
                return new __x__xxx__x__xx___xxxxx { _x_x____x__x_xxx___x__x_ = text, _xx_xxx_x_xx__xxxx___x = selection };
			}, true);
        }
        // startIndex and endIndex are used below as indices into the first block's items.
        List<___x_xxx_x_x__x____x_xxx> blocks = _xxx_xx______xx_x_x_____(_x_xx___xx_xx______xxx__, ___x_xx_x__xxxxxxxx_____, ____xxxxx___xx_xxxxx__x, false);
        ___x_xxx_x_x__x____x_xxx first; int startIndex, endIndex; ___x_xxx_x_x__x____x_xxx last; _xxxx_________x______x_x(blocks, out first, out last, out startIndex, out endIndex);
        if(_x_xx___xx_xx______xxx__._x____xx__x_xx__x_x_xxx)
        {
            // A fresh property object with the fixed kind is given to first only when the start's
            // field is 0 and the organizer-side flag is unset. After that, the list is replaced by
            // what __x__x__x____xx_x__ returns.
            if(__x_____xxx__xxx________._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.________xxx_x__x___xx__x == 0 && !__x_____xxx__xxx________._______x____xxx______)
            {
                first.__xx___xx__xx_x___xx__xx = new ______xxxxxx_xxx_____x__ { _xxxxxx_x_x_x__xx_xxxxx_ = _x_x_xxx__x_x_xx___x__x_._xxx___xx_xx_xx__xxxx_ };
            }
            blocks = __x__x__x____xx_x__(blocks);
        }
        else
        {
            // Starts true. Branches that handle the edit another way clear it, and the join
            // branches set it again after locating the blocks anew.
            bool removeChar = true;
            // A backward edit at the very start of the first block runs exactly one step of this
            // else-if chain per call, so repeated calls clear attributes one at a time. Example:
            // with the first counter at 2, two calls bring it to 0 and only the third call reaches
            // the next test.
            if(startIndex == 0 & _x_xxx_x_________xxx_x_)
            {
                removeChar = false;
                if(first.__xx___xx__xx_x___xx__xx._x__x____xx_xxx__xxxxx)
                {
                    first.__xx___xx__xx_x___xx__xx._xxx_x__x_x_xx_x_xx____x = __x_xx__x_x________x__.__x_xx__x_x___x__xxxxx_;
                }
                else if(first.__xx___xx__xx_x___xx__xx._xx__x__xxx___x__xxx_xx)
                {
                    first.__xx___xx__xx_x___xx__xx.__xxx_xxxx_x_x_x__xxxx_ = 0;
                }
                else if(first.__xx___xx__xx_x___xx__xx.__xxxxx_xx___xxxxxxx_x)
                {
                    first.__xx___xx__xx_x___xx__xx.__xxxxx_xx___xxxxxxx_x = false;
                }
                else if(first.__xx___xx__xx_x___xx__xx._____x_xxx_x__xxxx_xx != _x_xx_xxx_x___xx____xxx_.Default)
                {
                    first.__xx___xx__xx_x___xx__xx._____x_xxx_x__xxxx_xx = _x_xx_xxx_x___xx____xxx_.Default;
                }
                else if(first.__xx___xx__xx_x___xx__xx._xxxxx___x_xxxx_x__x__xx != 0)
                {
                    first.__xx___xx__xx_x___xx__xx._xxxxx___x_xxxx_x__x__xx--;
                }
                else if(first.__xx___xx__xx_x___xx__xx._x___xxx_x____xx_xx____ != 0)
                {
                    first.__xx___xx__xx_x___xx__xx._x___xxx_x____xx_xx____--;
                }
                else
                {
                    _x_x_xxx__x_x_xx___x__x_ kind = first.__xx___xx__xx_x___xx__xx._xxxxxx_x_x_x__xx_xxxxx_;
                    // Once every attribute above is clear, a kind other than None and the excluded
                    // value is reset, but only for blocks with ____x_xxx__xxx_x__x__xx_. Otherwise
                    // first is joined into the previous block when the first flag allows it.
                    if(kind != _x_x_xxx__x_x_xx___x__x_.None && kind != _x_x_xxx__x_x_xx___x__x_._xx_x_x_xx_x_xx__x_____x && first.____x_xxx__xxx_x__x__xx_)
                    {
                        first.__xx___xx__xx_x___xx__xx._xxxxxx_x_x_x__xx_xxxxx_ = _x_x_xxx__x_x_xx___x__x_._xxx___xx_xx_xx__xxxx_;
                    }
                    else if(___x_xx_x__xxxxxxxx_____)
                    {
                        // The previous block is found by list index, so this branch needs a block
                        // before first. When first sits at index 0 the index is -1 and the list
                        // indexer throws.
                        var previous = blocks[blocks.IndexOf(first) - 1]; var previousHasMarker = previous._x_____x_x__xx_x__xxx_xx.Any(static __xxxx_xx_xx_xxxx_xx___x => __xxxx_xx_xx_xxxx_xx___x.__x_xxx_xxxxxx__xxx__xx_); var previousEmpty = previous._x_____x_x__xx_x__xxx_xx.Count == 0;
                        // Joining is skipped when first has ____x__x_xx_x__x_____xx_ and previous
                        // holds a marker item; & on plain booleans evaluates both sides but gives
                        // the same result as &&.
                        var firstHasMarker = first._x_____x_x__xx_x__xxx_xx.Any(static __xxxx_xx_xx_xxxx_xx___x => __xxxx_xx_xx_xxxx_xx___x.__x_xxx_xxxxxx__xxx__xx_); var previousHasOpening = previous._x_____x_x__xx_x__xxx_xx.Any(static __xxxx_xx_xx_xxxx_xx___x => __xxxx_xx_xx_xxxx_xx___x._x_xxxxx___xx___x___x__x); var previousHasClosing =previous._x_____x_x__xx_x__xxx_xx.Any(static __xxxx_xx_xx_xxxx_xx___x => __xxxx_xx_xx_xxxx_xx___x._____xx_xx_xxx_xxxx__x); if(!(first.__xx___xx__xx_x___xx__xx.____x__x_xx_x__x_____xx_ & previousHasMarker))
                        {
                            // Joining is also skipped when first holds a marker and previous
                            // either has that flag or already has items, so a marker block only
                            // moves into an empty previous block without the flag.
                            if(!(firstHasMarker && (previous.__xx___xx__xx_x___xx__xx.____x__x_xx_x__x_____xx_ || (!previousEmpty))))
                            {
                                var firstHasOpening = first._x_____x_x__xx_x__xxx_xx.Any(static __xxxx_xx_xx_xxxx_xx___x => __xxxx_xx_xx_xxxx_xx___x._x_xxxxx___xx___x___x__x);
                                var firstHasClosing = first._x_____x_x__xx_x__xxx_xx.Any(static __xxxx_xx_xx_xxxx_xx___x => __xxxx_xx_xx_xxxx_xx___x._____xx_xx_xxx_xxxx__x);
                                // Before joining into a non-empty previous block, one opening item
                                // is dropped from first, or failing that one closing item. Only
                                // the first match goes, so a block holding both keeps its closing
                                // item.
                                if((firstHasOpening || firstHasClosing) && !previousEmpty)
                                {
                                    if(firstHasOpening)
                                    {
                                        first._x_____x_x__xx_x__xxx_xx.Remove(first._x_____x_x__xx_x__xxx_xx.First(static __xxxx_xx_xx_xxxx_xx___x => __xxxx_xx_xx_xxxx_xx___x._x_xxxxx___xx___x___x__x));
                                    }
                                    else
                                    {
                                        first._x_____x_x__xx_x__xxx_xx.Remove(first._x_____x_x__xx_x__xxx_xx.First(static __xxxx_xx_xx_xxxx_xx___x => __xxxx_xx_xx_xxxx_xx___x._____xx_xx_xxx_xxxx__x));
                                    }
                                }
                                // The join happens only when previous has no marker. An empty
                                // previous block first takes a new property object built from
                                // first's, then first's items are appended to previous and first
                                // leaves the list.
                                if(!(previousHasMarker))
                                {
                                    if(previous._x_____x_x__xx_x__xxx_xx.Count == 0)
                                    {
                                        previous.__xx___xx__xx_x___xx__xx = new ______xxxxxx_xxx_____x__(first.__xx___xx__xx_x___xx__xx);
                                    }
                                    previous.__xx____x__x__x____x_x_x(previous._x_____x_x__xx_x__xxx_xx.Count, first._x_____x_x__xx_x__xxx_xx);
                                    blocks.Remove(first);
                                }
                            }
                        }
                        // When previous held an opening or closing item and first was joined away,
                        // the blocks are located again and removal is turned back on, so the item
                        // before the new startIndex is still removed.
                        if((previousHasOpening || previousHasClosing) && !blocks.Contains(first))
                        {
                            removeChar = true; _xxxx_________x______x_x(blocks, out first, out last, out startIndex, out endIndex);
                        }
                    }
                }
            }
            // Forward edit: at the last item of first (endIndex equals Count - 1), or when first
            // holds a marker, nothing after endIndex can be removed inside first. Removal is
            // cancelled and the following block may be pulled in instead.
            if(!_x_xxx_x_________xxx_x_)
            {
                var hasMarker = first._x_____x_x__xx_x__xxx_xx.Any(static __xxxx_xx_xx_xxxx_xx___x => __xxxx_xx_xx_xxxx_xx___x.__x_xxx_xxxxxx__xxx__xx_);
                if((first._x_____x_x__xx_x__xxx_xx.Count - 1) == endIndex || hasMarker)
                {
                    removeChar = false;
                    if(____xxxxx___xx_xxxxx__x)
                    {
                        // Needs a block after first; when first is last in the list,
                        // IndexOf(first) + 1 equals Count and the indexer throws.
                        var next = blocks[blocks.IndexOf(first) + 1]; var nextHasMarker = next._x_____x_x__xx_x__xxx_xx.Any(static __xxxx_xx_xx_xxxx_xx___x => __xxxx_xx_xx_xxxx_xx___x.__x_xxx_xxxxxx__xxx__xx_);
                        // Joining is skipped when next holds a marker and first has
                        // ____x__x_xx_x__x_____xx_ or lacks ____x_xxx__xxx_x__x__xx_. It is also
                        // skipped when first holds a marker while next has the flag or any items.
                        if(!((first.__xx___xx__xx_x___xx__xx.____x__x_xx_x__x_____xx_ || !first.____x_xxx__xxx_x__x__xx_) & nextHasMarker))
                        {
                            if(!(hasMarker && (next.__xx___xx__xx_x___xx__xx.____x__x_xx_x__x_____xx_ || (next._x_____x_x__xx_x__xxx_xx.Count > 0))))
                            {
                                // A block with ____x_xxx__xxx_x__x__xx_ takes a new property
                                // object built from next's before next's items are appended to it.
                                if(first.____x_xxx__xxx_x__x__xx_)
                                {
                                    first.__xx___xx__xx_x___xx__xx = new ______xxxxxx_xxx_____x__(next.__xx___xx__xx_x___xx__xx);
                                }
                                first.__xx____x__x__x____x_x_x(first._x_____x_x__xx_x__xxx_xx.Count, next._x_____x_x__xx_x__xxx_xx);
                                blocks.Remove(next);
                            }
                        }
                        // Unlike the backward case, this test does not depend on whether the join
                        // happened. Opening or closing items in next re-locate the blocks and turn
                        // removal back on.
                        var nextHasOpening = next._x_____x_x__xx_x__xxx_xx.Any(static __xxxx_xx_xx_xxxx_xx___x => __xxxx_xx_xx_xxxx_xx___x._x_xxxxx___xx___x___x__x); var nextHasClosing = next._x_____x_x__xx_x__xxx_xx.Any(static __xxxx_xx_xx_xxxx_xx___x => __xxxx_xx_xx_xxxx_xx___x._____xx_xx_xxx_xxxx__x);
                        if(nextHasOpening || nextHasClosing)
                        {
                            removeChar = true; _xxxx_________x______x_x(blocks, out first, out last, out startIndex, out endIndex);
                        }
                    }
                }
            }
            // Removes one item of first. Example: startIndex 3 in a backward edit removes item 2,
            // and endIndex 3 in a forward edit removes item 4.
            if(removeChar)
            {
                if(_x_xxx_x_________xxx_x_)
                {
                    first._x_____x_x__xx_x__xxx_xx.RemoveAt(startIndex - 1);
                }
                else
                {
                    first._x_____x_x__xx_x__xxx_xx.RemoveAt(endIndex + 1);
                }
            }
        }
        // Each block renders to one string and the strings are joined with a fixed separator; the
        // same call fills the out selection.
        return string.Join(__x___xx__xxx_x_xx_x__x_("\u008F", "LÉtú\u00899æÙä6v²\u0004Ò"), __xx__xx_x_xxx_x__xx____(blocks, out _xx____xx____xx_x__x____));
    }

    /// <summary>
    /// The middle flag is passed on as the direction flag and defaults to true. The last flag goes
    /// unchanged to __xx_xx_x_xxx_xxx__x____ with the text, the selection and the start/end pair.
    /// </summary>
    internal void __xxxxx_xx__x__xx_____x_(__x__x_xxxx____xxx____ ___xxx_xxx_x_x____x_x, bool ___x__x____xx___x__xx__x = true, bool __xxx_______xx__x_xx____ = false)
    {
        // Joining backward is allowed only when both checks at the position one before the start
        // fail. The forward flag uses the position one after the end in the same way.
        bool extendBefore = !__x_x_xx___x_xx_xxx_xxx_._x_x_x_xx__xxxxx__x___x_(___xxx_xxx_x_x____x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_ - 1, false) && !__x_x_xx___x_xx_xxx_xxx_.__x_x__xxxx__x_x_x_xxxxx(___xxx_xxx_x_x____x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_ - 1);
        bool extendAfter = !__x_x_xx___x_xx_xxx_xxx_._x_x_x_xx__xxxxx__x___x_(___xxx_xxx_x_x____x_x._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_ + 1, false) && !__x_x_xx___x_xx_xxx_xxx_.__x_x__xxxx__x_x_x_xxxxx(___xxx_xxx_x_x____x_x._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_ + 1);
        // When the range check passes, the pair collapses to the start position; otherwise each
        // side widens by one where joining is allowed. Example: start 10, end 12 with both flags
        // gives 9 and 13, and with only the forward flag gives 10 and 13.
        string text = ____xxxxx_x___xxx____(___xxx_xxx_x_x____x_x, out var selection, extendBefore, extendAfter, ___x__x____xx___x__xx__x); int start, end; if(__x_x_xx___x_xx_xxx_xxx_.__xxxxx_x_x__x_xxxxx___x(___xxx_xxx_x_x____x_x.__x_xxxxx_xxxxx___xx_xx, ___xxx_xxx_x_x____x_x._x_x_x______xx____xxxx__))
        {
            start = end = ___xxx_xxx_x_x____x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_;
        }
        else
        {
            start = extendBefore ? ___xxx_xxx_x_x____x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_ - 1 : ___xxx_xxx_x_x____x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_; end = extendAfter ? ___xxx_xxx_x_x____x_x._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_ + 1 : ___xxx_xxx_x_x____x_x._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_;
        }
        __xx_xx_x_xxx_xxx__x____(text, selection, start, end, __xxx_______xx__x_xx____);
	}

    /// <summary>
    /// Line-based when the start position passes the check, otherwise block by block with '\n'
    /// between blocks.
    /// </summary>
    internal string __x_x_x_x_x__xx_____x_x(__x__x_xxxx____xxx____ _xx_x__x_x__xx______x_xx)
    {
        if(__x_x_xx___x_xx_xxx_xxx_.__x_x__xxxx__x_x_x_xxxxx(_xx_x__x_x__xx______x_xx.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_))
        {
            // Every line but the last goes through the organizer callback and a fixed replacement.
            // The last line is joined back as split.
            string[] lines = ____xxxx_x_x___x__x__.___xxxx__xx_x_xxxxx_x_x(__x_x_xx___x_xx_xxx_xxx_._xx__xx________x______(_xx_x__x_x__xx______x_xx.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_), false);
            for(int i = 0; i < lines.Length - 1; i++)
            {
                string __xx_x__xxx_____x_____x_ = ____xxxx_x_x___x__x__._xxxx___x__xxxxx_x_xx_(lines[i], null);
                // When invoked, the callback overwrites the local line with the inner object's
                // result for the same method, and the replacement below then works on that value.
                _____xx__x_x_x____x____._x___x__x___________xx_x(__xx_x__xxx_____x_____x_, false, (Ixlerio.IIxlerioOrganizer ___xx_x_x__x_x__xx__xx_x) =>
                {
                    __xx_x__xxx_____x_____x_ = ___xx_x_x__x_x__xx__xx_x._xx______x__x__x____x_xx.__x_x_x_x_x__xx_____x_x(___xx_x_x__x_x__xx__xx_x._xx____xxxxx__xx__x_x);
				});
                __xx_x__xxx_____x_____x_ = __xx_x__xxx_____x_____x_.Replace(__x___xx__xxx_x_xx_x__x_("\u0084", "q\u0082g3~G6rèÅ"), ____xxxx_x_x___x__x__.___xxx_xxxx__xx____x___x);
                lines[i] = __xx_x__xxx_____x_____x_;
            }
            return string.Join(__x___xx__xxx_x_xx_x__x_("\u000C", "¢K\u008Cõ \u0004vªw\u0080Ñ¨ï"), lines);
        }
        // Blocks are built here with all three flags false.
        List<___x_xxx_x_x__x____x_xxx> blocks = _xxx_xx______xx_x_x_____(_xx_x__x_x__xx______x_xx, false, false, false); StringBuilder builder = new();
        foreach(___x_xxx_x_x__x____x_xxx block in blocks)
        {
            // Blocks with ____x_xxx__xxx_x__x__xx_ are written from their own field through the
            // position-based method, not from their items.
            if(block.____x_xxx__xxx_x__x__xx_)
            {
                if(builder.Length > 0)
                {
                    builder.Append('\n');
                }
                builder.Append(__x_x_xx___x_xx_xxx_xxx_._xx__xx________x______(block._xxxxx__xxxxxx___x_xx_x));
            }
            else
            {
                // Scans for runs of consecutive items whose nullable field has a value accepted by
                // the static check. before is the item just ahead of the run and stays null when
                // the run opens the block; after is the item that ends the run.
                _xx_xxxxx__xx___xx_x before = null; _xx_xxxxx__xx___xx_x previous = null; List<_xx_xxxxx__xx___xx_x> run = new(); List<string> texts;
                foreach(_xx_xxxxx__xx___xx_x item in block._x_____x_x__xx_x__xxx_xx)
                {
                    if(item._x_x___xx_xxx__x__x_x__.HasValue && WelreLio.__x__xx____x_xx__xxx__xx.___x_x_x_x_____x_xxx___.____x___xxx__xx(item._x_x___xx_xxx__x__x_x__.Value))
                    {
                        if(run.Count == 0)
                        {
                            before = previous;
                        }
                        run.Add(item);
                    }
                    else if(run.Count > 0 && !run[0].__x___xxx_x___x___x___x)
                    {
                        // A run is closed only when its first item lacks __x___xxx_x___x___x___x.
                        // A run whose first item has it is never cleared here, so later matching
                        // items keep joining it with the same before.
                        _xx_xxxxx__xx___xx_x after = item;
                        // A run that starts the block has no before and is reset item by item.
                        if(before == null || after == null)
                        {
                            foreach(_xx_xxxxx__xx___xx_x runItem in run)
                            {
                                runItem._x___x_xxxxx_xxxxxx_xx_x();
							}
                        }
                        else if(!before.___x_xx_x___xxx_xxx_xxxx(run[0]) || !after.___x_xx_x___xxx_xxx_xxxx(run[^1]) || !run[0].___x_xx_x___xxx_xxx_xxxx(run[^1]))
                        {
                            // Unless before, after and both ends of the run all match, each run
                            // item takes its values from the two neighbours. A run whose ends all
                            // match is left as it is.
                            foreach(_xx_xxxxx__xx___xx_x runItem in run)
                            {
                                ____x_xx_xx_x_xx___xx_x(runItem, before, after);
							}
                        }
                        run.Clear();
                    }
                    previous = item;
                }
                // A run still open at the end of the block has no after item and is reset like a
                // run at the start.
                if(run.Count > 0 && !run[0].__x___xxx_x___x___x___x)
                {
                    foreach(_xx_xxxxx__xx___xx_x runItem in run)
                    {
                        runItem._x___x_xxxxx_xxxxxx_xx_x();
					}
                }
                if(builder.Length > 0)
                {
                    builder.Append('\n');
                }
                {
                    // Renders this block alone and takes its single text; the selection from that
                    // call is not used.
                    texts = __xx__xx_x_xxx_x__xx____(new List<___x_xxx_x_x__x____x_xxx> { block }, out var selection);
                    builder.Append(texts[0]);
                }
            }
        }
        return builder.ToString();
    }
	/// <summary>
	/// Resets the item, then lets each field keep a value only where both neighbouring items agree.
	/// </summary>
	private void ____x_xx_xx_x_xx___xx_x(_xx_xxxxx__xx___xx_x _xxx_____xxxx___xxxx_x, _xx_xxxxx__xx___xx_x _x_xxxxx_____x__xxxx_xx_, _xx_xxxxx__xx___xx_x ____x_______xxxx_x__x_)
    {
        // All three items are required, and any null throws before the item is changed.
        if(_xxx_____xxxx___xxxx_x == null || _x_xxxxx_____x__xxxx_xx_ == null || ____x_______xxxx_x__x_ == null)
        {
            throw new Exception(__x___xx__xxx_x_xx_x__x_("", ""));
		}
        _xxx_____xxxx___xxxx_x._x___x_xxxxx_xxxxxx_xx_x();
        // Each boolean field becomes true only when it is true in both neighbours. Example: true
        // before and false after gives false.
        _xxx_____xxxx___xxxx_x.____x_____x____x_x_xxxxx = _x_xxxxx_____x__xxxx_xx_.____x_____x____x_x_xxxxx && ____x_______xxxx_x__x_.____x_____x____x_x_xxxxx;
        _xxx_____xxxx___xxxx_x.____x_xx__x__x__xxxxx = _x_xxxxx_____x__xxxx_xx_.____x_xx__x__x__xxxxx && ____x_______xxxx_x__x_.____x_xx__x__x__xxxxx;
        _xxx_____xxxx___xxxx_x.___x____x______xxxx____x = _x_xxxxx_____x__xxxx_xx_.___x____x______xxxx____x && ____x_______xxxx_x__x_.___x____x______xxxx____x;
        _xxx_____xxxx___xxxx_x._x_xx_xx_x_xx_xxxxx_x = _x_xxxxx_____x__xxxx_xx_._x_xx_xx_x_xx_xxxxx_x && ____x_______xxxx_x__x_._x_xx_xx_x_xx_xxxxx_x;
        _xxx_____xxxx___xxxx_x.______xxx_xx__x____xxxx_ = _x_xxxxx_____x__xxxx_xx_.______xxx_xx__x____xxxx_ && ____x_______xxxx_x__x_.______xxx_xx__x____xxxx_;
        // This field follows a different flag: it gets a fixed string when both neighbours have
        // __x___xxx_x___x___x___x, otherwise null.
        _xxx_____xxxx___xxxx_x._x____xx_x_xx_______xx_x = _x_xxxxx_____x__xxxx_xx_.__x___xxx_x___x___x___x && ____x_______xxxx_x__x_.__x___xxx_x___x___x___x ? __x___xx__xxx_x_xx_x__x_("v", "Ñ<\u0089~\n") : null;
        _xxx_____xxxx___xxxx_x.____x_x_x___xx_xxx_ = _x_xxxxx_____x__xxxx_xx_.____x_x_x___xx_xxx_ && ____x_______xxxx_x__x_.____x_x_x___xx_xxx_;
        _xxx_____xxxx___xxxx_x._x___x_____xxx____x_xx = _x_xxxxx_____x__xxxx_xx_._x___x_____xxx____x_xx && ____x_______xxxx_x__x_._x___x_____xxx____x_xx;
        _xxx_____xxxx___xxxx_x._x_xxxxx___xx___x___x__x = _x_xxxxx_____x__xxxx_xx_._x_xxxxx___xx___x___x__x && ____x_______xxxx_x__x_._x_xxxxx___xx___x___x__x;
        _xxx_____xxxx___xxxx_x._____xx_xx_xxx_xxxx__x = _x_xxxxx_____x__xxxx_xx_._____xx_xx_xxx_xxxx__x && ____x_______xxxx_x__x_._____xx_xx_xxx_xxxx__x;
        _xxx_____xxxx___xxxx_x.__x_xxx_xxxxxx__xxx__xx_ = _x_xxxxx_____x__xxxx_xx_.__x_xxx_xxxxxx__xxx__xx_ && ____x_______xxxx_x__x_.__x_xxx_xxxxxx__xxx__xx_;
        // The remaining fields are copied from the item before only when both neighbours hold
        // equal values. When they differ, the field stays as the reset call left it.
        if(_x_xxxxx_____x__xxxx_xx_._x_xxxxxx_xxxxxxx____xx == ____x_______xxxx_x__x_._x_xxxxxx_xxxxxxx____xx)
        {
            _xxx_____xxxx___xxxx_x._x_xxxxxx_xxxxxxx____xx = _x_xxxxx_____x__xxxx_xx_._x_xxxxxx_xxxxxxx____xx;
        }
        // The nullable field needs both sides non-null with equal inner values, and its whole
        // value is then taken from the item before.
        if(_x_xxxxx_____x__xxxx_xx_._____x____x________x_xxx != null && ____x_______xxxx_x__x_._____x____x________x_xxx != null && _x_xxxxx_____x__xxxx_xx_._____x____x________x_xxx.Value.__x_x_x_xx_xxxxxxxxx___x == ____x_______xxxx_x__x_._____x____x________x_xxx.Value.__x_x_x_xx_xxxxxxxxx___x)
        {
            _xxx_____xxxx___xxxx_x._____x____x________x_xxx = _x_xxxxx_____x__xxxx_xx_._____x____x________x_xxx;
        }
        if(_x_xxxxx_____x__xxxx_xx_._xx_xxx_x___xx__x__x___x == ____x_______xxxx_x__x_._xx_xxx_x___xx__x__x___x)
        {
            _xxx_____xxxx___xxxx_x._xx_xxx_x___xx__x__x___x = _x_xxxxx_____x__xxxx_xx_._xx_xxx_x___xx__x__x___x;
        }
        if(_x_xxxxx_____x__xxxx_xx_.____xx___x_x__x_x__x__x_ == ____x_______xxxx_x__x_.____xx___x_x__x_x__x__x_)
        {
            _xxx_____xxxx___xxxx_x.____xx___x_x__x_x__x__x_ = _x_xxxxx_____x__xxxx_xx_.____xx___x_x__x_x__x__x_;
        }
        if(_x_xxxxx_____x__xxxx_xx_._____x_xx___x_x___x_xx_ == ____x_______xxxx_x__x_._____x_xx___x_x___x_xx_)
        {
            _xxx_____xxxx___xxxx_x._____x_xx___x_x___x_xx_ = _x_xxxxx_____x__xxxx_xx_._____x_xx___x_x___x_xx_;
        }
        if(_x_xxxxx_____x__xxxx_xx_._x_xxxx___x_x_xxx__xxx__ == ____x_______xxxx_x__x_._x_xxxx___x_x_xxx__xxx__)
        {
            _xxx_____xxxx___xxxx_x._x_xxxx___x_x_xxx__xxx__ = _x_xxxxx_____x__xxxx_xx_._x_xxxx___x_x_xxx__xxx__;
        }
        if(_x_xxxxx_____x__xxxx_xx_._xx___xxx__x___x_x___x_x == ____x_______xxxx_x__x_._xx___xxx__x___x_x___x_x)
        {
            _xxx_____xxxx___xxxx_x._xx___xxx__x___x_x___x_x = _x_xxxxx_____x__xxxx_xx_._xx___xxx__x___x_x___x_x;
        }
    }
}
