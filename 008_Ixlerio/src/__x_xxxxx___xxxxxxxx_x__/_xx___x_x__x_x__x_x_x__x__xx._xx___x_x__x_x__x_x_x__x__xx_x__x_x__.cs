/*
 * Works on a range given by a start and an end position. The range is either walked as numbered
 * sequences between the two indices, or, when it passes a check, handled inside an inner
 * organizer: the enclosing block is cut out, the range is marked with two marker strings, a
 * callback runs there, and the result is spliced back and reparsed. Lists of sequences become
 * lines through one method, which also derives the out range from the offsets its line builder
 * reports; the insertion method feeds it after cutting a sequence at a split index. Replacement
 * maps indices to positions and then notifies the _xxxx_x_xxx_x__x_x_x__xx field. A last method
 * points link targets that are missing on disk at files under a root folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Sys;
using Ixlerio._x_xxx__xxx___x_x;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
    public partial class _x_x_xxxx_x__x_x___x__xx
    {
        /// <summary>
        /// Runs a callback against an inner organizer built from the block that holds the range
        /// start, then splices the inner text back into the full text and reparses it. When the
        /// callback's result text is not null, it replaces the inner range. When the last flag is
        /// set, each end of the replaced span first moves outward unless the check at the
        /// neighbouring index succeeds. Returns the reparsed text, and the out parameter receives
        /// the range the parse reports.
        /// </summary>
        string __xxxx_____xx____x_x___(_x_x___x_x____x_xxxxx_x __xxx__xx_xx__x___x__x__, out _x_x___x_x____x_xxxxx_x __x_x____xxxxx__x_x_____, Func<IIxlerioOrganizer, _xx_x_x_____x__x_x__xxxx> _________xxxxx_xx__xx_x_, bool __x_xxx_xxxx_xx___x_x_x = false)
        {
            string removedText; int blockOffset;
            // Gets the block holding the start position, the block's offset in the full text, and
            // a piece of text that is stripped from the block before the organizer is built.
            var blockText = _xx___xx_x_x_xxxx_xx__x_.___xxxxx____x_____x_x__(__xxx__xx_xx__x___x__x__.__xxx___x_x____xxxx__, true, out blockOffset, out removedText);

            // Both offsets become relative to the block, e.g. a start at 120 in a block beginning
            // at 100 becomes 20.
            var startOffset = __xxx__xx_xx__x___x__x__.__xxx___x_x____xxxx__.__xxxx__xx___x___xx____ - blockOffset;
            var endOffset = __xxx__xx_xx__x___x__x__._x__x__x_x__x_x__x__xxx_.__xxxx__xx___x___xx____ - blockOffset;

            // When the start lies before the end, inserting the end marker first keeps the start
            // offset valid; inserting the start marker first would shift the end offset by that
            // marker's length.
            var organizer = __x_x_x_xx__x_xx__xxx._xx_____xxxxx_x_x_x__x(
                blockText.Insert(endOffset, _x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__).Insert(startOffset, _x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x).Replace(removedText, ""),
                true, (innerOrganizer) =>
                {
                    // The inner organizer takes the outer organizer's value of this property
                    // before the callback runs.
                    innerOrganizer._xx_xx_x_x___xx_x_______ = _xxxx_x_xxx_x__x_x_x__xx._xx_xx_x_x___xx_x_______;
                    // A null result text skips the replacement, so only the inner range is
                    // reapplied below.
                    var result = _________xxxxx_xx__xx_x_(innerOrganizer); if (result.___x____xxxxxxxxx_______ != null)
                    {
                        int firstIndex = innerOrganizer.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_,
                            lastIndex = innerOrganizer.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_._xxx_x__x_xx_xx_x_x_x_;
                        // Each end moves one index outward unless the check at that neighbouring
                        // index returns true, e.g. indices 5..7 become 4..8 when both checks are
                        // false.
                        if (__x_xxx_xxxx_xx___x_x_x)
                        {
                            firstIndex = innerOrganizer._x___xxxxxx_xx_xxx_x_x.__x__x_xxx_xx____x__xx__(innerOrganizer.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_ - 1, false) ? firstIndex : innerOrganizer.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_ - 1;
                            lastIndex = innerOrganizer._x___xxxxxx_xx_xxx_x_x.__x__x_xxx_xx____x__xx__(innerOrganizer.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_._xxx_x__x_xx_xx_x_x_x_ + 1, false) ? lastIndex : innerOrganizer.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_._xxx_x__x_xx_xx_x_x_x_ + 1;
                        }
                        __xxx_x_xx_x_xxx_xx___x(innerOrganizer, result.___x____xxxxxxxxx_______, result._x_x_x____x_x___x_x_____, _xx___xxxxx___xx__xxxx_: firstIndex, __x_x_x__x___xxxxxx__xx_: lastIndex);
                    }
                    // Runs after every callback, with or without a replacement, and uses the inner
                    // organizer's current range.
                    innerOrganizer._x___xxxxxx_xx_xxx_x_x._xx_xx_x__x__xxx___x_xxx(innerOrganizer.____x__xxxxxx__x__x__xx_);
                });

            // Reads the inner organizer's whole text and swaps a decoded string in it for a
            // constant before splicing.
            string resultText = organizer._x___xxxxxx_xx_xxx_x_x._x_xx__xxxxxxx__xx____x(organizer._x___xxxxxx_xx_xxx_x_x.__xxxxxxxx__x______xx___);
            resultText = resultText.Replace(__x_xxx___xxx___x_____xx("É", "C¸3\u0094&\u009C±\u000FæÄguj"), _x_xxxx_x_x__x__xx___.______x_x_xxxx__x_x_x__);

            // The block is removed at its recorded offset with its pre-edit length, and the new
            // text goes in at the same offset, so text outside the block keeps its place.
            string fullText = _xx___xx_x_x_xxxx_xx__x_.__x___x_x___xx_x_x_x_xxx(__xxx__xx_xx__x___x__x__.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_).Remove(blockOffset, blockText.Length);
            fullText = fullText.Insert(blockOffset, resultText);

            // Reparsing the spliced text at the start index yields both the returned text and the
            // out range.
            __x_x____xxxxx__x_x_____ = __x_x_x_xx__x_xx__xxx.__xx__xx_________xxx__xx(fullText, __xxx__xx_xx__x___x__x__.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_, out string parsedText);
            return parsedText;
        }

        /// <summary>
        /// Returns a list of all the sequences (from the starting ID to the ending ID) in the SI
        /// </summary>
        /// <param name="_x__x_xx__xx_x_xx_x_xx_"> The SI. </param>
        /// <param name="_x_xxxxx___x_x_xx_xxx_x_"> If true, also includes the sequence before the starting one. </param>
        /// <param name="_x_xxxxx_x_x___x___x___x"> If true, also includes the sequence after the ending one. </param>
        internal List<____x___x___xx_x_x______> _x_xxx___xxx_____xx_x_(_x_x___x_x____x_xxxxx_x _x__x_xx__xx_x_xx_x_xx_, bool _x_xxxxx___x_x_xx_xxx_x_ = false, bool _x_xxxxx_x_x___x___x___x = false, bool ___x_xxxxxxx_x_xx__xxxx_ = false)
        {
            var __xx__x_x__x_x_____xx___ = new List<____x___x___xx_x_x______>();

            // For ranges passing this check, the sequences come from the inner organizer; the
            // callback returns a null text so nothing is replaced, and the out range is discarded.
            if (_xx___xx_x_x_xxxx_xx__x_._x___xxx____xx_xx___x__x(_x__x_xx__xx_x_xx_x_xx_.__xxx___x_x____xxxx__, _x__x_xx__xx_x_xx_x_xx_._x__x__x_x__x_x__x__xxx_))
            {
                __xxxx_____xx____x_x___(_x__x_xx__xx_x_xx_x_xx_, out _, innerOrganizer =>
                {
                    __xx__x_x__x_x_____xx___ = innerOrganizer._xx_x_x_xxx__xxxxxxxxx_x._x_xxx___xxx_____xx_x_(
                        innerOrganizer.____x__xxxxxx__x__x__xx_,
                        _x_xxxxx___x_x_xx_xxx_x_,
                        _x_xxxxx_x_x___x___x___x,
                        ___x_xxxxxxx_x_xx__xxxx_);
                    return new _xx_x_x_____x__x_x__xxxx() { ___x____xxxxxxxxx_______ = null, _x_x_x____x_x___x_x_____ = null };
                });
                return __xx__x_x__x_x_____xx___;
            }

            // The two flags widen the loop by one index on each side, e.g. a range over 3..5 with
            // both set walks 2..6; each index yields one sequence built from offset 0.
            var firstIndex = _x_xxxxx___x_x_xx_xxx_x_ ? _x__x_xx__xx_x_xx_x_xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_ - 1 : _x__x_xx__xx_x_xx_x_xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_;
            var lastIndex = _x_xxxxx_x_x___x___x___x ? _x__x_xx__xx_x_xx_x_xx_._x__x__x_x__x_x__x__xxx_._xxx_x__x_xx_xx_x_x_x_ + 1 : _x__x_xx__xx_x_xx_x_xx_._x__x__x_x__x_x__x__xxx_._xxx_x__x_xx_xx_x_x_x_;

            for (var index = firstIndex; index <= lastIndex; index++)
            {
                var sequence = _xxxxx__x____xxxxx_x_x_x(index, 0, _x__x_xx__xx_x_xx_x_xx_, ___x_xxxxxxx_x_xx__xxxx_); __xx__x_x__x_x_____xx___.Add(item: sequence);
            }

            return __xx__x_x__x_x_____xx___;
        }

        /// <summary>
        /// Turns sequences into lines and reports a range built from the last offsets the line
        /// builder returned. The output has one line per kept sequence, plus separator lines where
        /// the format flag changes. The list must not be empty, because its first and last elements
        /// are read directly.
        /// </summary>
        internal List<string> _xx__xx__x__x_xxxx_x_xx(List<____x___x___xx_x_x______> __x__x_xxx__x_xx_x_xxx_x, out _x_x___x_x____x_xxxxx_x __x___xx_x__xx__x______)
        {
            var s = new List<string>();

            _x__xxx_xxx_xx____xx___ firstMark = null, secondMark = null;
            _x__xxx_xxx_xx____xx___ thirdMark = null;

            // The check results at the first and last sequence's index; the first seeds
            // currentFlag and the last is compared with it after the loop.
            bool startFlag = _xx___xx_x_x_xxxx_xx__x_._______xxxxxx__xxxxxxxx_(__x__x_xxx__x_xx_x_xxx_x[0]._xx___x_xxxx___x_xxx__x);
            bool endFlag = _xx___xx_x_x_xxxx_xx__x_._______xxxxxx__xxxxxxxx_(__x__x_xxx__x_xx_x_xxx_x[__x__x_xxx__x_xx_x_xxx_x.Count - 1]._xx___x_xxxx___x_xxx__x);
            bool lastHasMarker = __x__x_xxx__x_xx_x_xxx_x[__x__x_xxx__x_xx_x_xxx_x.Count - 1].__x___xx_x_x_x___xxxxxx_
                .Any(item => item._xxxxx__x__xx_xxxx_);

            // anyFlagged is true when at least one sequence has the format flag set.
            bool currentFlag = startFlag; bool anyFlagged = __x__x_xxx__x_xx_x_xxx_x.Any(
                predicate: sequence => sequence.______x_xx_xx_x__xxx____._x_xxxx_x_xx_x_xxx_xx_xx);

            for (var index = 0; index < __x__x_xxx__x_xx_x_xxx_x.Count; index++)
            {
                var sequence = __x__x_xxx__x_xx_x_xxx_x[index];
                // Each change of the format flag adds a separator line before this sequence, so
                // this sequence and every later one has its index raised by one to stay in step
                // with the line count.
                if (sequence.______x_xx_xx_x__xxx____._x_xxxx_x_xx_x_xxx_xx_xx != currentFlag)
                {
                    s.Add(item: __x_xxx___xxx___x_____xx("Ù\u00A0§", "G\u0004\u0089äÏiÀÒb¨Î"));

                    for (var following = index; following < __x__x_xxx__x_xx_x_xxx_x.Count; following++)
                    { __x__x_xxx__x_xx_x_xxx_x[following]._xx___x_xxxx___x_xxx__x++; }

                    currentFlag = sequence.______x_xx_xx_x__xxx____._x_xxxx_x_xx_x_xxx_xx_xx;
                }
                // The line builder may report up to three offsets; betweenSame holds only for a
                // sequence that is neither first nor last and whose two neighbours share the
                // format flag.
                var line = _xx_xx_x_x___x_xx__xx__(sequence, out int? firstOffset, out int? secondOffset, out int? thirdOffset); var betweenSame
                    = index > 0 && index < __x__x_xxx__x_xx_x_xxx_x.Count - 1 && __x__x_xxx__x_xx_x_xxx_x[index - 1].______x_xx_xx_x__xxx____._x_xxxx_x_xx_x_xxx_xx_xx == __x__x_xxx__x_xx_x_xxx_x[index + 1].______x_xx_xx_x__xxx____._x_xxxx_x_xx_x_xxx_xx_xx;

                // A line equal to the decoded string is dropped when any sequence is flagged or
                // its neighbours match; dropping it lowers this index and all later ones by one.
                if (!(line == __x_xxx___xxx___x_____xx("`gn", "") && (anyFlagged || betweenSame)))
                { s.Add(line); }
                else
                { for (var following = index; following < __x__x_xxx__x_xx_x_xxx_x.Count; following++) { __x__x_xxx__x_xx_x_xxx_x[following]._xx___x_xxxx___x_xxx__x--; } }

                // Marks are taken after the index changes above, so they use the sequence's final
                // index; a later sequence overwrites an earlier mark.
                if (firstOffset.HasValue) { firstMark = new _x__xxx_xxx_xx____xx___(sequence._xx___x_xxxx___x_xxx__x, firstOffset.Value); }
                if (secondOffset.HasValue) { secondMark = new _x__xxx_xxx_xx____xx___(sequence._xx___x_xxxx___x_xxx__x, secondOffset.Value); }
                if (thirdOffset.HasValue) { thirdMark = new _x__xxx_xxx_xx____xx___(sequence._xx___x_xxxx___x_xxx__x, thirdOffset.Value); }
            }

            // A closing line is added only when the last sequence has no item with the marker
            // property and the final flag differs from the end check.
            if (!lastHasMarker && endFlag != currentFlag)
            {
                s.Add(item: __x_xxx___xxx___x_____xx("ÃÊÑ", ""));
            }

            // Fallback position is the last sequence's index and its last item's offset, e.g. 4
            // items give offset 3.
            var endPosition = new _x__xxx_xxx_xx____xx___(__x__x_xxx__x_xx_x_xxx_x.Last()._xx___x_xxxx___x_xxx__x,
                __x__x_xxx__x_xx_x_xxx_x.Last().__x___xx_x_x_x___xxxxxx_.Count - 1);

            // Any mark no line reported falls back to that position.
            var selection = new _xx_xxxx__xx___x____xx_()
            {
                _x___x____x__x__x_xx__x = firstMark != null ? firstMark : endPosition,
                ___xxxxxx___x_xxx_xxxx = secondMark != null ? secondMark : endPosition,
                ______x_x__xx_x_xxxx__xx = thirdMark != null ? thirdMark : endPosition
            };

            __x___xx_x__xx__x______ = new _x_x___x_x____x_xxxxx_x(selection);
            
            return s;
        }

        /// <summary>
        /// Forwards to the overload with the _xxxx_x_xxx_x__x_x_x__xx field as the organizer.
        /// </summary>
        void __xxx_x_xx_x_xxx_xx___x(string _x_x_xx_x__x___x_xx_x_x_, _x_x___x_x____x_xxxxx_x _x___x____xx_xxx_xxx___, int? _xx___xxxxx___xx__xxxx_ = default, int? __x_x_x__x___xxxxxx__xx_ = default, bool _xx__xx___x_x_x__xxxx_x_ = false)
        {
            __xxx_x_xx_x_xxx_xx___x(_xxxx_x_xxx_x__x_x_x__xx, _x_x_xx_x__x___x_xx_x_x_, _x___x____xx_xxx_xxx___, _xx___xxxxx___xx__xxxx_, __x_x_x__x___xxxxxx__xx_, _xx__xx___x_x_x__xxxx_x_);
        }
        /// <summary>
        /// Replaces the span from the start of the first index to the end of the last index; both
        /// indices default to the organizer's range. A non-null range is then applied to that
        /// organizer. The notification at the end always goes to the _xxxx_x_xxx_x__x_x_x__xx
        /// field, even when another organizer was passed in.
        /// </summary>
        internal void __xxx_x_xx_x_xxx_xx___x(IIxlerioOrganizer ___xxxxx_xxxxxxx_____x__, string _x_x_xx_x__x___x_xx_x_x_, _x_x___x_x____x_xxxxx_x _x___x____xx_xxx_xxx___, int? _xx___xxxxx___xx__xxxx_ = null, int? __x_x_x__x___xxxxxx__xx_ = null, bool _xx__xx___x_x_x__xxxx_x_ = false)
        {
            var firstIndex = _xx___xxxxx___xx__xxxx_.HasValue ? _xx___xxxxx___xx__xxxx_.Value : ___xxxxx_xxxxxxx_____x__.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_;
            var lastIndex = __x_x_x__x___xxxxxx__xx_.HasValue ? __x_x_x__x___xxxxxx__xx_.Value : ___xxxxx_xxxxxxx_____x__.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_._xxx_x__x_xx_xx_x_x_x_;

            var startPosition = ___xxxxx_xxxxxxx_____x__._x___xxxxxx_xx_xxx_x_x.__xx__x_xxx_x__x_xx_x_x(firstIndex);
            var endPosition = ___xxxxx_xxxxxxx_____x__._x___xxxxxx_xx_xxx_x_x.___x__xx___x_xxxx___xxx_(lastIndex);

            // The bool output is ignored; the last argument is passed through unchanged.
            ___xxxxx_xxxxxxx_____x__._x__xx_x__xx__xx____xxxx(_x_x_xx_x__x___x_xx_x_x_, startPosition, endPosition, out bool _, _xx__xx___x_x_x__xxxx_x_);

            if (_x___x____xx_xxx_xxx___ != null)
            {
                ___xxxxx_xxxxxxx_____x__._xx_xxx__x___xx__xx__xxx(_x___x____xx_xxx_xxx___, false);
            }

            _xxxx_x_xxx_x__x_x_x__xx.__xx_xx_____x___x_x_____(_xx_xxx_____xx_x_xxxx__._xx___xx__xx__x_xx____xx);
        }

        /// <summary>
        /// Inserts at the split point of the range and returns the rebuilt lines joined by a
        /// decoded separator; the out range comes from that rebuild.
        /// </summary>
        internal string _xxx____xx_x_x_xx___x_(string __xx__xxx______xx_xx_x__, _x_x___x_x____x_xxxxx_x ___x_x__x__xx__x_xxxxx, out _x_x___x_x____x_xxxxx_x __xx_xx_xx__x_x__x__x_x_)
        {
            // Ranges passing this check are handled in an inner organizer, where the callback's
            // text and range replace the inner range.
            if (_xx___xx_x_x_xxxx_xx__x_._x___xxx____xx_xx___x__x(___x_x__x__xx__x_xxxxx.__xxx___x_x____xxxx__, ___x_x__x__xx__x_xxxxx._x__x__x_x__x_x__x__xxx_))
            {
                return __xxxx_____xx____x_x___(___x_x__x__xx__x_xxxxx, out __xx_xx_xx__x_x__x__x_x_, innerOrganizer =>
                {
                    var text = innerOrganizer._xx_x_x_xxx__xxxxxxxxx_x._xxx____xx_x_x_xx___x_(__x_xxx___xxx___x_____xx("\u0019", "0:}+ÈÌM¾"),
                        innerOrganizer.____x__xxxxxx__x__x__xx_, out _x_x___x_x____x_xxxxx_x range);
                    return new _xx_x_x_____x__x_x__xxxx() { ___x____xxxxxxxxx_______ = text, _x_x_x____x_x___x_x_____ = range };
                });
            }

            // Finds the sequence and the split index for the range; the other outputs are unused.
            var s = _x_xxx___xxx_____xx_x_(___x_x__x__xx__x_xxxxx); _xxx__x_x___x_xxx__xx_x(s, out var sequence, out _, out int splitIndex,
                out int _);

            // Either of two constant values only adds one marker item at the split index, with the
            // matching one of its two flags set, and splits nothing.
            if (__xx__xxx______xx_xx_x__ == _x_xxxx_x_x__x__xx___._x_xxxx___xx__xx_x__x__x || __xx__xxx______xx_xx_x__ == _x_xxxx_x_x__x__xx___.______x_x_xxxx__x_x_x__)
            {
                var marker = new __xxxxxxxx_xx_xxx_x_x_x_(default(char?), false) { _xx_x_xx_xxx__xxxxxxx__x = __xx__xxx______xx_xx_x__ == _x_xxxx_x_x__x__xx___._x_xxxx___xx__xx_x__x__x, _xxxx_xxxx___x__x_______ = __xx__xxx______xx_xx_x__ == _x_xxxx_x_x__x__xx___.______x_x_xxxx__x_x_x__ };

                sequence.___xxxx_xx__xx_xxxx__xx(splitIndex, new List<__xxxxxxxx_xx_xxx_x_x_x_>() { marker });
            }
            else if (sequence.______x_xx_xx_x__xxx____.___xxx____x__x___xx_ || sequence.______x_xx_xx_x__xxx____.___xxx_x______x___x__x_ || sequence.______x_xx_xx_x__xxx____._xx_xx_xx_xxxx__x_xx___x)
            {
                if (sequence.__xxx_xx___x_x_x_x_xx_ == false)
                {

                    var format = new __xx_x_x_xx_x_x__xx___xx(sequence.______x_xx_xx_x__xxx____);

                    // The new sequence takes an index one past the original and gets the items
                    // from the split index on, e.g. with 6 items and split index 2 it takes items
                    // 2..5 and the original keeps 0..1. It is appended at the end of the list.
                    var newSequence = new ____x___x___xx_x_x______(format, sequence._xx___x_xxxx___x_xxx__x + 1);

                    newSequence.___xxxx_xx__xx_xxxx__xx(0, sequence.__x___xx_x_x_x___xxxxxx_.GetRange(splitIndex, sequence.__x___xx_x_x_x___xxxxxx_.Count() - splitIndex));
                    sequence.__x_____xxx_x_xx_x______(splitIndex, sequence.__x___xx_x_x_x___xxxxxx_.Count() - splitIndex);
                    s.Add(newSequence);
                }
                else
                {

                    // Assigning a new copy leaves the format object held before untouched.
                    sequence.______x_xx_xx_x__xxx____ = new __xx_x_x_xx_x_x__xx___xx(sequence.______x_xx_xx_x__xxx____)
                    {
                        ___xxx____x__x___xx_ = false,
                        _x_xxxxxx_xx_x_xxxxxx_x = ___xx___x_x__x_x_x___x__._x_xxx_x__xxx_x_x___xxxx,
                        __x_x_xxx___x___xxxxxx_x = 0,
                        _x_x__xxxxx___xxx_x__ = 0
                    };
                }
            }
            else
            {
                __xx_x_x_xx_x_x__xx___xx format;

                // When no item from the split index on lacks the property, which includes an empty
                // tail, the new sequence gets a fresh format that carries only three settings;
                // otherwise the whole format is copied.
                if (!sequence.__x___xx_x_x_x___xxxxxx_.GetRange(splitIndex, sequence.__x___xx_x_x_x___xxxxxx_.Count - splitIndex).Any(predicate: item => !item._x_xx___xxxx___x_x__x_x))
                {
                    format = new __xx_x_x_xx_x_x__xx___xx()
                    {
                        ___x_xxxx___x_xxx___xx__ = sequence.______x_xx_xx_x__xxx____.___x_xxxx___x_xxx___xx__,
                        ___x_xxx__xxx_xxxx__xx = sequence.______x_xx_xx_x__xxx____.___x_xxx__xxx_xxxx__xx,
                        _x_xxxx_x_xx_x_xxx_xx_xx = sequence.______x_xx_xx_x__xxx____._x_xxxx_x_xx_x_xxx_xx_xx
                    };
                }
                else
                {
                    format = new __xx_x_x_xx_x_x__xx___xx(sequence.______x_xx_xx_x__xxx____);
                }

                var newSequence = new ____x___x___xx_x_x______(format, sequence._xx___x_xxxx___x_xxx__x + 1);
                newSequence.___xxxx_xx__xx_xxxx__xx(0, sequence.__x___xx_x_x_x___xxxxxx_.GetRange(splitIndex, sequence.__x___xx_x_x_x___xxxxxx_.Count() - splitIndex));

                sequence.__x_____xxx_x_xx_x______(splitIndex, sequence.__x___xx_x_x_x___xxxxxx_.Count() - splitIndex);
                s.Add(newSequence);
            }

            return string.Join(__x_xxx___xxx___x_____xx("ù", "ß\u0082JGMË7"), _xx__xx__x__x_xxxx_x_xx(s, out __xx_xx_xx__x_x__x__x_x_));
        }

        /// <summary>
        /// For links whose target file is not found as given, points them to the file under the given root folder when it exists there.
        /// </summary>
        internal void _x_____xx____xx__x__x_(List<____x___x___xx_x_x______> ____x_x_xxx_____x_xxxxx_, string __x___x_x__________x_xxx)
        {
            foreach (var sequence in ____x_x_xxx_____x_xxxxx_)
            {
                foreach (var item in sequence.__x___xx_x_x_x___xxxxxx_)
                {
                    if (item.__xx__xx_x_____x_xxx__x)
                    {
                        // Only the part before '#' is used for the existence checks, while the new
                        // target keeps the anchor; targets passing the check are skipped.
                        var target = item.__x_x_xx___xx__x___x__.Value._xxxxx_x_x_xx_xxxxxx_xx; int anchorIndex = target.IndexOf('#'); var targetPath
                            = anchorIndex == -1 ? target : target.Remove(anchorIndex); if (__x_x_x_xx__x_xx__xxx.___x_x_xx_x__x__xx_x__xx(targetPath)) continue;
                        // File.Exists resolves a relative path against the current working
                        // directory, so the outcome depends on it.
                        if (!File.Exists(targetPath))
                        {
                            if (File.Exists(__x___x_x__________x_xxx
                            + __x_xxx___xxx___x_____xx("ª", "µ·µbB\u0098©ú") + targetPath))
                            {
                                // The property holds a nullable struct, so a whole new value is
                                // assigned that copies the second field; root and target are
                                // joined with a decoded separator.
                                item.__x_x_xx___xx__x___x__ = new ____x_x__x__xx__xx_x__xx()
                                {
                                    _xxxxx_x_x_xx_xxxxxx_xx = __x___x_x__________x_xxx
                            + __x_xxx___xxx___x_____xx("0", "\\åüßc\u0087¡") + target,
                                    _x__xxx____xxxxxx__xx = item.__x_x_xx___xx__x___x__.Value._x__xxx____xxxxxx__xx
                                };
                            }
                        }
                    }
                }
            }
        }
    }
}
