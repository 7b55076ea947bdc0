/*
 * Resolves a caret position into the line, pattern match or mark that covers it, and reads or
 * rewrites the two values such a match or mark carries. Matches are found by rescanning a block's
 * text with a callback that keeps the last match whose span includes the position's offset.
 * Flagged marks on the block's grouped lines are the fallback when no match covers it. The read
 * method feeds the range check, which gates insertion. Dispose detaches handlers from shared
 * events, geometry queries go to a layout helper, and string literals are turned into text at run
 * time by a private XOR helper.
 */
using System;
using Ixlerio.__x__x_xx__xx___x_x__xx;
using SkiaSharp;

namespace Ixlerio._xxxxxx_xxxxx_xx_xx
{
    public partial class _x_xx__xx__x__xx__xx__x_ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Returns null at once unless the flag is set and the field is non-null. Otherwise it
        /// walks the block's groups, skips any group with a zero count, and returns the first
        /// non-null result. When the check below holds, every line of a group is asked. When it
        /// does not, only the group's first line is asked.
        /// </summary>
        internal _xx_x______xx_xxxx__xx _xx_x_x_x__x____xxx__x_(_xxxx__xxxx_x_xxx_xxx___ position)
        {
            if (!__xx_xxxx__xx_xxxxxx__x || _x_____x_xx_xxx_xx_____ == null)
            {
                return null;
            }

            var groups = ___x___xx____xx__x__x.___x______x____xxxxx__x(position._x_____x_xxxxxxxxx____xx, true);
            if (groups != null)
            {
                foreach (var group in groups)
                {
                    if (group._x___x___x_____xxx__xxx > 0)
                    {
                        _xx_x______xx_xxxx__xx result = null;
                        // Both arguments are the same position, so this asks something of the
                        // collapsed range at the caret, and the answer decides between scanning
                        // every line and asking only the first.
                        if (____x_xxx_xxx__xx_____x_._xx_xxx_x__xx_xxxxxxxxx(position, position))
                        {
                            foreach (_x_xx_x_x_xx__x_x__xxx line in group)
                            {
                                result = line.____xxxxx_____xx__xx_xx_(position);
                                if (result != null)
                                {
                                    return result;
                                }
                            }
                        }
                        else
                        {
                            result = group[0].____xxxxx_____xx__xx_xx_(position);
                        }

                        if (result != null)
                        {
                            return result;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first line, in group order, whose property compares at or after the
        /// position. If no line qualifies it throws, with the position appended to the message, so
        /// callers such as the range check need a position that falls inside the block.
        /// </summary>
        private _x_xx_x_x_xx__x_x__xxx _xxxxx_xx_xx_xx___x(_xxxx__xxxx_x_xxx_xxx___ position)
        {
            foreach (var group in _____xx__x_xx_x_xxxxxxx_(position._x_____x_xxxxxxxxx____xx, _x_xxxx_x__xxx__x___x_, -1))
            {
                foreach (_x_xx_x_x_xx__x_x__xxx line in group)
                {
                    if (line._xx_x__xx__xxx_xx_x_xx_ >= position)
                    {
                        return line;
                    }
                }
            }

            throw new Exception(____x___xxxx___xx___x_xx("\u0087ª¼þ\u0094Ç\u0089\u0090\u0088$j2ME_ZyU-/q>0\u0014M", "-\tKCÅL\rb\u0014") + $"{position}");
        }

        /// <summary>
        /// Outputs stay null, and fromMark stays false, when neither a match nor a flagged mark
        /// covers the position. A null position is replaced by a default taken from the owning
        /// object.
        /// </summary>
        public void ___x_x_xxxxx_x____xxx_x_(_xxxx__xxxx_x_xxx_xxx___ position, out string firstValue, out string secondValue, out _xxxx__xxxx_x_xxx_xxx___ start, out _xxxx__xxxx_x_xxx_xxx___ end, out bool fromMark)
        {
            fromMark = false;

            if (position == null)
            {
                position = this.__xx_x___x__xxx_xx_xxxxx._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_;
            }

            var offset = position._x_x_xxx__xx__xx___x____;
            string firstText = null, secondText = null;
            _xxxx__xxxx_x_xxx_xxx___ startPosition = null;
            int length = 0;
            // Bounds are inclusive at both ends, so a match at offset 4 with length 6 covers
            // offsets 4 through 10, including the caret just after it. When several matches
            // qualify, the last one reported wins because each call overwrites the captured
            // locals.
            _xx____x__x_x_x___x_x_x_.__x__xxxx__x_x__x_xx_x__(____x_xxx_xxx__xx_____x_.__x__x__x__xxxxx__x__x(____x_xxx_xxx__xx_____x_._x__xx_x_xx_x_____xxx_x(position._x_____x_xxxxxxxxx____xx), position._x_____x_xxxxxxxxx____xx), new _xx____x__x_x_x___x_x_x_.LinkFound(match =>
            {
                if (match._xx_x_x__xxxx_xx_______ <= offset && match._xx_x_x__xxxx_xx_______ + match._xxx__xxx_xxxx_______x >= offset)
                {
                    firstText = match._____xx__x_xx_xx_x__xxx_[1]._xx_xx_x_xxxxx__xxx_xx_;
                    secondText = match._____xx__x_xx_xx_x__xxx_[2]._xx_xx_x_xxxxx__xxx_xx_;
                    startPosition = new _xxxx__xxxx_x_xxx_xxx___(position._x_____x_xxxxxxxxx____xx, match._xx_x_x__xxxx_xx_______);
                    length = match._xxx__xxx_xxxx_______x;
                }
            }));
            // The mark fallback runs only when no match covered the offset. It reports the mark's
            // text as the second value and clears the first.
            if (firstText == null && secondText == null)
            {
                var groups = ___x___xx____xx__x__x.___x______x____xxxxx__x(position._x_____x_xxxxxxxxx____xx, true);
                if (groups != null)
                {
                    foreach (var group in groups)
                    {
                        foreach (_x_xx_x_x_xx__x_x__xxx line in group)
                        {
                            foreach (var mark in line._xx_____xx_____xx_xx_xx_())
                            {
                                if (mark._x_xx_xxx__x_x_xx_x__x_ <= position && mark._____x__xx___x_xx__xx_x_ >= position && mark._x_xx_x____xxx__xxxxx__x)
                                {
                                    secondText = mark.__x_x__x_xx__x_xx____x_x;
                                    firstText = null;
                                    startPosition = mark._x_xx_xxx__x_x_xx_x__x_;

                                    fromMark = true;

                                    // For the two prefixed forms, the length counts only the text
                                    // after the first colon, so "INS-a:hello" gives 5. If there is
                                    // no colon, IndexOf returns -1 and Substring(0) keeps the
                                    // whole text.
                                    if (secondText.StartsWith(____x___xxxx___xx___x_xx("c{I\u0016", "dbvÙï\u0092")) ||
                                        secondText.StartsWith("INS-"))
                                        length = secondText.Substring(secondText.IndexOf(':') + 1).Length;
                                    else
                                        length = secondText.Length;
                                }
                            }
                        }
                    }
                }
            }

            firstValue = firstText;
            secondValue = secondText;
            start = startPosition;
            // The end is derived from the start plus the length chosen above, so it is null
            // exactly when the start is.
            end = startPosition == null
                ? null
                : _xxxx__xxxx_x_xxx_xxx___._xx_x__x_x___x_xx_x_x__(startPosition, length);
        }

        /// <summary>
        /// Writes values back at the position. A covering match has its captures or its whole span
        /// replaced. With no covering match, each covering mark with a non-null property has its
        /// span replaced by the second value. If a match covers the position and both values are
        /// unchanged, nothing happens.
        /// </summary>
        public void _____x___x___xx____x_xx(_xxxx__xxxx_x_xxx_xxx___ position, string firstValue, string secondValue)
        {
            var offset = position._x_x_xxx__xx__xx___x____;
            _xxxx___xxxx____xx_x_xx.__x_____xx_x_x_xxx____xx found = null;
            _xx____x__x_x_x___x_x_x_.__x__xxxx__x_x__x_xx_x__(____x_xxx_xxx__xx_____x_._x__xx_x_xx_x_____xxx_x(position._x_____x_xxxxxxxxx____xx), new _xx____x__x_x_x___x_x_x_.LinkFound(match =>
            {
                if (match._xx_x_x__xxxx_xx_______ <= offset &&
                    match._xx_x_x__xxxx_xx_______ + match._xxx__xxx_xxxx_______x >= offset)
                {
                    found = match;
                }
            }));
            bool changed;
            if (found != null)
            {
                if (found._____xx__x_xx_xx_x__xxx_[1]._xx_xx_x_xxxxx__xxx_xx_ != firstValue ||
                    found._____xx__x_xx_xx_x__xxx_[2]._xx_xx_x_xxxxx__xxx_xx_ != secondValue)
                {
                    _x_xxxx____x__x_x___xx_("", false);
                    // A null second value replaces the whole matched span, from its start to start
                    // plus length, with the first value alone.
                    if (secondValue == null)
                    {
                        _____x__xx_xx_xx_xxx(firstValue, new _xxxx__xxxx_x_xxx_xxx___(position._x_____x_xxxxxxxxx____xx, found._xx_x_x__xxxx_xx_______), new _xxxx__xxxx_x_xxx_xxx___(position._x_____x_xxxxxxxxx____xx, found._xx_x_x__xxxx_xx_______ + found._xxx__xxx_xxxx_______x), out changed, false);
                    }
                    else
                    {
                        // The second capture is edited before the first. When the second capture
                        // lies after the first, this leaves the first capture's stored offsets
                        // valid for the next replacement.
                        if (found._____xx__x_xx_xx_x__xxx_[2]._xx_xx_x_xxxxx__xxx_xx_ != secondValue)
                        {
                            _____x__xx_xx_xx_xxx(secondValue, new _xxxx__xxxx_x_xxx_xxx___(position._x_____x_xxxxxxxxx____xx, found._____xx__x_xx_xx_x__xxx_[2].____x__xxxx_x_xx__xxxx__), new _xxxx__xxxx_x_xxx_xxx___(position._x_____x_xxxxxxxxx____xx, found._____xx__x_xx_xx_x__xxx_[2].____x__xxxx_x_xx__xxxx__ + found._____xx__x_xx_xx_x__xxx_[2].___x_xxxx_xx_x_x_x_x__xx), out changed, false);
                        }

                        if (found._____xx__x_xx_xx_x__xxx_[1]._xx_xx_x_xxxxx__xxx_xx_ != firstValue)
                        {
                            _____x__xx_xx_xx_xxx(firstValue, new _xxxx__xxxx_x_xxx_xxx___(position._x_____x_xxxxxxxxx____xx, found._____xx__x_xx_xx_x__xxx_[1].____x__xxxx_x_xx__xxxx__), new _xxxx__xxxx_x_xxx_xxx___(position._x_____x_xxxxxxxxx____xx, found._____xx__x_xx_xx_x__xxx_[1].____x__xxxx_x_xx__xxxx__ + found._____xx__x_xx_xx_x__xxx_[1].___x_xxxx_xx_x_x_x_x__xx), out changed, false);
                        }
                    }

                    __x_x___xx____xxxxx_x__x(____x___xxxx___xx___x_xx("\u00A0\u009CqdnuxhB\\R\u00013", "Ò[\u0007½YÎycë\u0085Y"));
                    return;
                }
            }
            else
            {
                // With no covering match there is nothing to do for a null second value. The first
                // value is not used on this path.
                if (secondValue == null)
                {
                    return;
                }
                var groups = ___x___xx____xx__x__x.___x______x____xxxxx__x(position._x_____x_xxxxxxxxx____xx, true);
                if (groups != null)
                {
                    foreach (var group in groups)
                    {
                        foreach (_x_xx_x_x_xx__x_x__xxx line in group)
                        {
                            foreach (var mark in line._xx_____xx_____xx_xx_xx_())
                            {
                                if (mark._x_xx_xxx__x_x_xx_x__x_ <= position &&
                                    mark._____x__xx___x_xx__xx_x_ >= position &&
                                    mark._x_xx_xx__x____xx__xx_x_ != null)
                                {
                                    _x_xxxx____x__x_x___xx_(____x___xxxx___xx___x_xx("GySFP[Z\n$:0#\u001DB", "ÎíO\tÅ\u001F#"), false);
                                    _____x__xx_xx_xx_xxx(secondValue, mark._x_xx_xxx__x_x_xx_x__x_, mark._____x__xx___x_xx__xx_x_, out changed, false);
                                    __x_x___xx____xxxxx_x__x(____x___xxxx___xx___x_xx("®a{~xCBb\\R(\u000B%j", "3Ñy~Ë\u0090`B\u001BùO\u009Fz"));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when a new match may be placed over start to end. A collapsed range
        /// already showing a value fails. So does a range that spans two blocks, resolves to lines
        /// differing in the compared property, contains either marker text, or touches any existing
        /// match.
        /// </summary>
        public bool _________xx___x___xxx__x(_xxxx__xxxx_x_xxx_xxx___ start, _xxxx__xxxx_x_xxx_xxx___ end)
        {
            string between;
            if (start == end)
            {
                ___x_x_xxxxx_x____xxx_x_(start, out _, out var secondValue, out _, out _, out _);
                if (secondValue != null)
                {
                    return false;
                }
            }

            if (start._x_____x_xxxxxxxxx____xx != end._x_____x_xxxxxxxxx____xx)
            {
                return false;
            }

            if (_xxxxx_xx_xx_xx___x(start)._xxx__x___xx__x_xxxxxx__ !=
                _xxxxx_xx_xx_xx___x(end)._xxx__x___xx__x_xxxxxx__)
            {
                return false;
            }

            between = ____x_xxx_xxx__xx_____x_._xx___x_______x____x__(start, end, false);
            if (between.Contains(_xx____x__x_x_x___x_x_x_.____xx_x__x_xx_x_x_xx_x_) ||
                between.Contains(_xx____x__x_x_x___x_x_x_._xxx_____x____xxxxxx____))
            {
                return false;
            }

            var isClear = true;

            _xx____x__x_x_x___x_x_x_.__x__xxxx__x_x__x_xx_x__(____x_xxx_xxx__xx_____x_._x__xx_x_xx_x_____xxx_x(start._x_____x_xxxxxxxxx____xx), new _xx____x__x_x_x___x_x_x_.LinkFound(match =>
            {
                // The three tests reject a match containing start, a match containing end, and a
                // match lying wholly inside the range. Because the bounds are inclusive, a match
                // ending at offset 5 blocks a range starting at 5.
                if (match._xx_x_x__xxxx_xx_______ <= start._x_x_xxx__xx__xx___x____ && match._xx_x_x__xxxx_xx_______ + match._xxx__xxx_xxxx_______x >= start._x_x_xxx__xx__xx___x____ ||
                    match._xx_x_x__xxxx_xx_______ <= end._x_x_xxx__xx__xx___x____ && match._xx_x_x__xxxx_xx_______ + match._xxx__xxx_xxxx_______x >= end._x_x_xxx__xx__xx___x____ ||
                    match._xx_x_x__xxxx_xx_______ >= start._x_x_xxx__xx__xx___x____ && match._xx_x_x__xxxx_xx_______ + match._xxx__xxx_xxxx_______x <= end._x_x_xxx__xx__xx___x____)
                {
                    isClear = false;
                }
            }));

            return isClear;
        }

        /// <summary>
        /// Silently does nothing when the range check fails. Otherwise it replaces the range with a
        /// fixed prefix, the label, a separator, the detail and a closing bracket.
        /// </summary>
        public void __x___xx_x____x_x__xx_(_xxxx__xxxx_x_xxx_xxx___ start, _xxxx__xxxx_x_xxx_xxx___ end, string label, string detail)
        {
            if (!_________xx___x___xxx__x(start, end))
            {
                return;
            }

            _____x__xx_xx_xx_xxx("删" + label + ____x___xxxx___xx___x_xx("\u0012~", "\u008FkÉ\u008A~ü!üÍ¬") + detail + "]", start, end, out _, false);
        }


        /// <summary>
        /// Removes this instance's delegates from static events and drops it from a shared
        /// registry, so those static references no longer keep the object reachable after disposal.
        /// </summary>
        public void Dispose()
        {
            this.__xxxx_x_xx_x___x__xx__._x__xxx____x____xxx_xxx(__x_x____xx_______x_x_xx);
            this.__xxxx_x_xx_x___x__xx__._x__xxx____x____xxx_xxx(_xx_x__x__x__x_x__xxx__x);
            _x_x_xxxxxx_xxx_xxxxxx__.____xx_xx____x__x____x_x(__x_x_xx__x__xxx__x___xx);
            ____xx__xx_x___xx_x_x_.______x___x____xxxxxx_xx(____x__x_xxxxxxxx_x_xx__);
            ____x_xxx_xxx__xx_____x_.______x_x_xxxx_xxx_xx_xx -= _x_xxx__xx_xxx___x__x_;
            ____x_xxx_xxx__xx_____x_.__x_x__xxx__xx__x_xx___x -= _x_xxx__xx_xxx___x__x_;
            ____x_xxx_xxx__xx_____x_.___xx_x___xx_x__x___x_ -= _x_xxx__xx_xxx___x__x_;
            ____x_xxx_xxx__xx_____x_._xx____x____xxxx___ -= ___x_____x__xxx__xxx___;
            ____x_xxx_xxx__xx_____x_._x__x_x___x_x_xxxx__x__ -= ___xxx_x___xx___xx_x_xx;
            this.__xxxx_x_xx_x___x__xx__.___xxx_______x___x_x_x__ -= _xx__x__x_x_xxxxx_x_xx;
            __x__________x_xxxxx_x__._xx_xxx___xx_xx_x__xxx_._____xx_x__x__x_xxxx___x(this, ___x___xx____xx__x__x);
        }

        /// <summary>
        /// These four geometry queries pass straight through to the layout helper. They are
        /// rectangles for a position, a point with its line metrics and line, and the reverse
        /// mapping from coordinates to a position.
        /// </summary>
        public SKRect __x_x_xxxx__xxx_xx_xx__x(_xxxx__xxxx_x_xxx_xxx___ position)
        {
            return ___x_x__x_xxx__x__xxxx_.____x_x_x_x__x_xx__xxxx_(position);
        }

        public SKPoint _xx_x___xxx_xx_x__xxxxx(_xxxx__xxxx_x_xxx_xxx___ position, out float x, out float y, out float height, out float baseline, out _x_xx_x_x_xx__x_x__xxx line)
        {
            return ___x_x__x_xxx__x__xxxx_.__x______x_x_x__x___x___(position, out x, out y, out height, out baseline, out line);
        }

        public SKRect ____x_x___xx______x_x__(_xxxx__xxxx_x_xxx_xxx___ position)
        {
            return ___x_x__x_xxx__x__xxxx_._x_xx__x___xx_x___x_(position);
        }

        public _xxxx__xxxx_x_xxx_xxx___ _xxxx__x__xx__x__x__xx(float x, float y, bool exact)
        {
            return ___x_x__x_xxx__x__xxxx_.____x_xxxxxxxx_xxxxx_(x, y, exact);
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where the seed is the sum of the key's
        /// first four characters wrapped to a char. Applying it twice with the same key gives back
        /// the input. Keys shorter than four characters throw IndexOutOfRangeException.
        /// </summary>
        private static string ____x___xxxx___xx___x_xx(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; ++i)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 0xff));
            }

            return new string(chars);
        }
    }
}
