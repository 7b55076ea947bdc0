/*
 * Handles one piece of input against shared editing state and returns the position that results.
 * Guard checks can return early. Two particular inputs can jump to a matching entry's target
 * instead of inserting. Otherwise a fixed item may first be placed at the start or end of the
 * line, then the input goes in through one of two paths: the first edits through the current
 * range, the second removes the selection and then inserts. After that the result is
 * post-processed and applied, and a found group larger than one makes the method retry itself with
 * the input shortened by one character. Last comes an optional correction, which is wrapped by
 * saving states on a stack and replaying them in reverse.
 */
using System;
using System.Collections.Generic;
using Ixlerio.__x__x_xx__xx___x_x__xx;

namespace Ixlerio._xxxxxx_xxxxx_xx_xx;

public partial class _x_xx__xx__x__xx__xx__x_
{
    public _xxxx__xxxx_x_xxx_xxx___ __x_xxx_xx______x__x__(string input, out bool modified, out bool autoCorrected, bool plainInsert = false)
    {
        // Both out flags are cleared first, so the exits taken before any insertion report no
        // change; every later step can only turn them on.
        modified = false;
        autoCorrected = false;
        __x_______xx__x___xxx___ previousRange;
        _xxxx__xxxx_x_xxx_xxx___ position;
        int lineIndex;
        _xxxx__xxxx_x_xxx_xxx___ selectionStart, selectionEnd, result;
        bool insertModified;
        bool isSpecialInput;
        bool secondCheck;
        bool thirdCheck;

        if (____x_xxx_xxx__xx_____x_._x_x_xx_x_____xxx_____xx)
        {
            if (__xx__x__x___xx_xxxx__x_(_x_xxx_x_xxx_xx_xx_xxx))
            {
                return __x___x___x_xx___xx_xx__._x__x_xxx_x__x_xxxx__;
            }

            // These two inputs skip the three checks below and are never rejected by them, though
            // the check before them still applies.
            isSpecialInput = input == ____x___xxxx___xx___x_xx("\u0004", "_/\u001D]ïZè'd'\u0003ô\u009F") || input == ____x___xxxx___xx___x_xx("\u0080", "2\u0088ûÓ\n\nN»¸¤");

            if (_xx_x__xxx____x____x_x_ && !isSpecialInput)
            {
                // All three checks get the same argument: the lookup of the shared object's
                // current line index. If any one returns true, the method returns at once.
                bool firstCheck = _xx____x__x_x_x___x_x_x_._xx______x_xx__xxxx___xx(____x_xxx_xxx__xx_____x_._x__xx_x_xx_x_____xxx_x(__x___x___x_xx___xx_xx__._x__x_xxx_x__x_xxxx__._x_____x_xxxxxxxxx____xx));
                secondCheck = _xx____x__x_x_x___x_x_x_.__xx___xx_xxx_x_xx___x_(____x_xxx_xxx__xx_____x_._x__xx_x_xx_x_____xxx_x(__x___x___x_xx___xx_xx__._x__x_xxx_x__x_xxxx__._x_____x_xxxxxxxxx____xx));
                thirdCheck = _xx____x__x_x_x___x_x_x_._xx___x_xxx__x___xxx__x_(____x_xxx_xxx__xx_____x_._x__xx_x_xx_x_____xxx_x(__x___x___x_xx___xx_xx__._x__x_xxx_x__x_xxxx__._x_____x_xxxxxxxxx____xx));

                if (firstCheck || secondCheck || thirdCheck)
                {
                    return __x___x___x_xx___xx_xx__._x__x_xxx_x__x_xxxx__;
                }
            }
        }

        // The current range is stored between the two setup calls and read again only in the group
        // branch further down, where it is restored before the retry.
        __xx__xxx_x_x_xxxx_();
        previousRange = _x_xxx_x_xxx_xx_xx_xxx;
        _x___xxxx__x__xxx__xx__x();
        position = __x___x___x_xx___xx_xx__._xx__xxxxx_x_x_xxxx__x__;
        lineIndex = position._x_____x_xxxxxxxxx____xx;

        // For these two inputs, the entries of the current line are scanned once position passes
        // the test. The first entry that accepts position moves to its target, and the method
        // returns without inserting. If no entry matches, execution falls through to the normal
        // insert.
        if (input == ____x___xxxx___xx___x_xx("\u0019", "òó7õ»¦ül_±üº\u001E") || input == ____x___xxxx___xx___x_xx("\x0000", "¸\u0084&¦ëté"))
        {
            if (____x_xxx_xxx__xx_____x_.__x_x_x_xx_x__xx_xxx_x_x(position))
            {
                foreach (_xx__x___x_x_x__xxx_x_xx entry in ____x_xxx_xxx__xx_____x_.___xxx_xx_xx_x_xxxx____x(position._x_____x_xxxxxxxxx____xx))
                {
                    if (entry.__x_xxx_xx_xx_xx___x__x(position))
                    {
                        _xxxx__xxxx_x_xxx_xxx___ target = entry._xxxx_x____xxxx___xx_xx;
                        __xx____x_x_xxx_x__xx___(target);
                        __x__xx___x_xxx_x____x(___xxx___xxxxx__x_xx_x__.__x_x__x__x____x___x____, false, true);
                        return __x___x___x_xx___xx_xx__._x__x_xxx_x__x_xxxx__;
                    }
                }
            }
        }

        // The fixed item is placed only when the flag is false, the input is neither of the two
        // excluded values and the line passes the test.
        if (!__x___x___x_xx___xx_xx__._x_x_x__x__xxx_x_xx_xx_ && input != ____x___xxxx___xx___x_xx("u", "\u001CÈ9Zj(F") && input != ____x___xxxx___xx___x_xx("<", "v.-dg") && ____x_xxx_xxx__xx_____x_.___xxxxx_x__x__x_xx__(lineIndex))
        {
            string lineText = __xx_x___x__xxx_xx_xxxxx.__xx___x_xxx__x_____._x__xx_x_xx_x_____xxx_x(_x_xxx_x_xxx_xx_xx_xxx.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx);
            int lineEnd = lineText.Length;
            // When a suffix is found, lineEnd stops before it: for example, a 20-character line
            // whose suffix prints as 3 characters gives lineEnd 17.
            _x______x__x_xx__x_xxx__ suffix = _xx____x__x_x_x___x_x_x_._x__xxx_x__xxxxxx__x__x(lineText, out _, out _);

            if (suffix != null)
            {
                lineEnd = lineText.Length - suffix.ToString().Length;
            }

            // At column 0 the item goes before the input and position is replaced by the helper's
            // result with argument 1. At lineEnd it is added and position is kept. Any other
            // column adds nothing. In both cases the start or end test, or the second start or end
            // test, decides whether the item is added.
            if (position._x_x_xxx__xx__xx___x____ == 0)
            {
                if (!input.StartsWith(____x___xxxx___xx___x_xx("'", ""), StringComparison.OrdinalIgnoreCase) || input.StartsWith(____x___xxxx___xx___x_xx("¼\u009B", ""), StringComparison.OrdinalIgnoreCase))
                {
                    _x_x__x___x__x_xxxxx___x(position, ______x__x_xx_xxx___x_x_._xx___xx_xxx__xxx___xx_, null);
                    position = _xxxx__xxxx_x_xxx_xxx___._xx_x__x_x___x_xx_x_x__(position, 1);
                    modified = true;
                }
            }
            else if (position._x_x_xxx__xx__xx___x____ == lineEnd)
            {
                if (!input.EndsWith(____x___xxxx___xx___x_xx("ý", "d¦ú{[£"), StringComparison.OrdinalIgnoreCase) || input.EndsWith(____x___xxxx___xx___x_xx("ýÔ", "\u0097Vs@q´,\u0095"), StringComparison.OrdinalIgnoreCase))
                {
                    _x_x__x___x__x_xxxxx___x(position, ______x__x_xx_xxx___x_x_._xx___xx_xxx__xxx___xx_, null);
                    modified = true;
                }
            }
        }

        // If this check on the shared position pair succeeds, the method returns before anything
        // is inserted, but modified may already be true from the column step.
        if (____x_xxx_xxx__xx_____x_._x___xxxxxxx___xx_____x(__x___x___x_xx___xx_xx__._xx__xxxxx_x_x_xxxx__x__, __x___x___x_xx___xx_xx__._xxx_x_xxxxxx__xxxx_xxx, true, false))
        {
            return __x___x___x_xx___xx_xx__._x__x_xxx_x__x_xxxx__;
        }

        // The same call with a popped value and false is made at the end to replay the states
        // saved around a correction.
        _x_xxxx____x__x_x___xx_(____x___xxxx___xx___x_xx("ÈæüóïÐÿ×Á´\u0095«¥°\u0082\u0089\u0098\u0096gTkyy@^XWQ", "]4[\u0094Ý/¯Ñ"), false);

        // The selection bounds come from the first pair when its flag is set, otherwise from the
        // second pair. Null bounds mean there is nothing to remove.
        if (__x___x___x_xx___xx_xx__._x___x___x___xx_x_xx)
        {
            selectionStart = __x___x___x_xx___xx_xx__.__x____x_____x__x__x____;
            selectionEnd = __x___x___x_xx___xx_xx__.___xxx_x_xxxxx___x_xxx;
        }
        else if (__x___x___x_xx___xx_xx__._x_x_x__x__xxx_x_xx_xx_)
        {
            selectionStart = __x___x___x_xx___xx_xx__._xx__xxxxx_x_x_xxxx__x__;
            selectionEnd = __x___x___x_xx___xx_xx__._xxx_x_xxxxxx__xxxx_xxx;
        }
        else
        {
            selectionStart = null;
            selectionEnd = null;
        }

        result = null;
        insertModified = false;

        // The first path is taken only when plainInsert is false, the first selection flag is
        // clear and all three range conditions hold. Every other case uses the second path.
        if (!plainInsert && !__x___x___x_xx___xx_xx__._x___x___x___xx_x_xx && __xx_x___x__xxx_xx_xxxxx._x____x__xx_x__x_x_x___ && ____x_xxx_xxx__xx_____x_._xxx_x_x_x_x__xxxx_xx__(__xx_x___x__xxx_xx_xxxxx._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_) && !____x_xxx_xxx__xx_____x_._xx_x_x__xx__x_xxx_x_x_x(__xx_x___x__xxx_xx_xxxxx._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_, __xx_x___x__xxx_xx_xxxxx._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x, out _))
        {
            if (selectionStart != null)
            {
                // With a selection, the content is read together with its range and written
                // straight back through the same member before inserting.
                string content = __xx_x___x__xxx_xx_xxxxx._xx____x___x__x__xx__xx_._____xxx__x_x_x___xxx__x(__xx_x___x__xxx_xx_xxxxx._x_____xx____xxxx_xx_, out __x_______xx__x___xxx___ contentRange, false, false, false);
                __xx_x___x__xxx_xx_xxxxx._xx____x___x__x__xx__xx_._x__xx_xxx__xxxxxxxx(__xx_x___x__xxx_xx_xxxxx, content, contentRange, default(int?), default(int?), false);
            }

            // These four inputs use the default insert when the line test passes and the range
            // check fails. Otherwise they go through a text replacement that returns its range,
            // and the result is that range's member.
            if (input == ____x___xxxx___xx___x_xx("Y", "") || input == ____x___xxxx___xx___x_xx("\u0008", "4\u0002Ã\u000Bö^Ú\u0093") || input == _xx____x__x_x_x___x_x_x_._xxx_____x____xxxxxx____ || input == _xx____x__x_x_x___x_x_x_.____xx_x__x_xx_x_x_xx_x_)
            {
                if (____x_xxx_xxx__xx_____x_.___xxxxx_x__x__x_xx__(__xx_x___x__xxx_xx_xxxxx._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx) && !____x_xxx_xxx__xx_____x_._xx_xxx_x__xx_xxxxxxxxx(__xx_x___x__xxx_xx_xxxxx._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_, __xx_x___x__xxx_xx_xxxxx._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x))
                {
                    result = ____x_xxx_xxx__xx_____x_._x_xx_x_x_x_xx_xxx__xxxx(position, input, _x_xxx_x_xxx_xx_xx_xxx, out _, out insertModified, false);
                }
                else
                {
                    string replacedText = __xx_x___x__xxx_xx_xxxxx._xx____x___x__x__xx__xx_.__xxxxxx____x___xx__xxx(input, __xx_x___x__xxx_xx_xxxxx._x_____xx____xxxx_xx_, out __x_______xx__x___xxx___ replacedRange);
                    __xx_x___x__xxx_xx_xxxxx._xx____x___x__x__xx__xx_._x__xx_xxx__xxxxxxxx(__xx_x___x__xxx_xx_xxxxx, replacedText, null, default(int?), default(int?), false);
                    result = replacedRange._x_x_x___xx_x__x_xxxx_xx;
                }
            }
            else
            {
                result = ____x_xxx_xxx__xx_____x_._x_xx_x_x_x_xx_xxx__xxxx(position, input, _x_xxx_x_xxx_xx_xx_xxx, out _, out insertModified, false);
            }
        }
        else
        {
            // The selection is removed before inserting: the method moves to selectionStart,
            // deletes between the bounds and adjusts position by both bounds, so the insert lands
            // where the selection began.
            if (selectionStart != null)
            {
                __x_______xx__x___xxx___ currentRange = _x_xxx_x_xxx_xx_xx_xxx;
                __xx____x_x_xxx_x__xx___(selectionStart);
                ____x_xxx_xxx__xx_____x_._x_x__xx__xx_x_xxxx_xxx(selectionStart, selectionEnd, currentRange, out _, false);
                position = position._xx_x_____xxx__xxx_xxxx(selectionStart, selectionEnd);
            }

            if (!plainInsert)
            {
                result = ____x_xxx_xxx__xx_____x_._x_xx_x_x_x_xx_xxx__xxxx(position, input, _x_xxx_x_xxx_xx_xx_xxx, out _, out insertModified, false);
            }
            else
            {
                // plainInsert picks this second insert helper in place of the default one.
                result = ____x_xxx_xxx__xx_____x_.__xx___x__xxxxxxx_x_x___(position, input, _x_xxx_x_xxx_xx_xx_xxx, out _, out insertModified, false);
            }
        }

        // OR keeps a column insertion reported earlier even when the insert itself reports no
        // change.
        modified = modified | insertModified;
        // The raw result is passed through this helper first, and the later steps use the adjusted
        // value.
        result = __xx_x___x__xxx_xx_xxxxx._xx_x__xx_x_xx_xxx_xx_x(result, ___x_______xx___x__x__x._xx__xxx___xx_xxx_x_xxx, _xx_x__xxx____x____x_x_, false, false, false);
        __xx____x_x_xxx_x__xx___(result);
        __x___x___x_xx___xx_xx__.___xxx_xxxx_x__xx____x__ = true;
        __x_x___xx____xxxxx_x__x(____x___xxxx___xx___x_xx("º\u0094qlbcJ@TGh$8#7>\r\u0005\u0015*åëëöèÊÅß", "l¢lxºä«¸\u009Bß\u001FN\u0005f¬a¢\u0016"));
        _xxx__x_x_x__x_xxxx__x.__x__x_xxxxx_x__xxx = true;
        _x_xxx_x__x_____x_x_xxx();

        if (__xx_x___x__xxx_xx_xxxxx.__xxx__xx_x__xx___x___x_)
        {
            // The first group with more than one member stops the method. It marks modified,
            // applies the action, restores the range saved at the start and calls the last member.
            foreach (DisposableCollection<_x_xx_x_x_xx__x_x__xxx> group in _____xx__x_xx_x_xxxxxxx_(0, false, -1))
            {
                if (group._x___x___x_____xxx__xxx > 1)
                {
                    modified = true;
                    ____x_xxx_xxx__xx_____x_._xxx__xx_xxx__x_x_____(_x_xxx_x_xxx_xx_xx_xxx, new Action<__x_______xx__x___xxx___>(______xx_x__xxx__xx_x_));
                    __x___x___x_xx___xx_xx__._x_xxx____x______xxxxx__(previousRange);
                    ____x_xxx_xxx__xx_____x_.___x__x_xxx_xxxxx_x_xx_x();

                    // The retry drops the last character, so "abc" is tried again as "ab". Its out
                    // flags are thrown away and plainInsert is forced false. The length shrinks on
                    // each retry, so the recursion ends: a single character returns position.
                    if (input.Length > 1)
                    {
                        return __x_xxx_xx______x__x__(input[..^1], out _, out _, false);
                    }
                    else
                    {
                        return position;
                    }
                }
            }
        }

        // When this flag is set, the current range is passed on with false and true before any
        // correction.
        if (_x_x_x__xxxxxxx_xx_xxx__.__xx_x__x_x__xxxx__x__xx)
        {
            _xxx___xxxx___x_______xx(_x_xxx_x_xxx_xx_xx_xxx, false, true);
        }

        // Correction is never tried for plain inserts. Its out value sets autoCorrected even when
        // no correction string comes back.
        if (!plainInsert)
        {
            string correction = _x____xxxxxx__x__x_xxxxx(input, _x_xxx_x_xxx_xx_xx_xxx, out _, out autoCorrected);

            if (correction != null)
            {
                modified = true;
                autoCorrected = true;
                Stack<string> pendingStates = new();

                // States are read while the flag stays true, each passed to the method and then
                // pushed. After the correction they are popped, so the last one read is replayed
                // first.
                while (____x_xxx_xxx__xx_____x_._xxxx__x_x_xx__xx___xx)
                {
                    string state = ____x_xxx_xxx__xx_____x_._x__x___x_xx_x_x_x_xx;
                    __x_x___xx____xxxxx_x__x(state);
                    pendingStates.Push(state);
                }

                // For this composite correction the replacement begins the marker's length before
                // the current column, and the highlight trims two characters from each end. For
                // example, column 10, a marker length of 3 and a correction of length 8 give a
                // start of 7 and a highlight from 9 to 13.
                if (correction == ____x___xxxx___xx___x_xx("\u0092\u0099", "~Ô$?\u0010´,I") + _xxxxx_x_x_____xx__x_xx._xx_xx_x_x___x___x_xx_x + ____x___xxxx___xx___x_xx("ñø", "{ºB]è{B\u001A½\u009DªiÍ\u0007{x[\u0083O\u000B"))
                {
                    string marker = ____x___xxxx___xx___x_xx("\u0085Ä»Ê", "Å v}±Ö\u000C\u0084¦>Þ");
                    _xxxx__xxxx_x_xxx_xxx___ correctionStart = new(__x___x___x_xx___xx_xx__._xx__xxxxx_x_x_xxxx__x__._x_____x_xxxxxxxxx____xx, __x___x___x_xx___xx_xx__._xx__xxxxx_x_x_xxxx__x__._x_x_xxx__xx__xx___x____ - marker.Length);
                    _xxxx__xxxx_x_xxx_xxx___ highlightStart = new(__x___x___x_xx___xx_xx__._xx__xxxxx_x_x_xxxx__x__._x_____x_xxxxxxxxx____xx, correctionStart._x_x_xxx__xx__xx___x____ + 2);
                    _xxxx__xxxx_x_xxx_xxx___ highlightEnd = new(__x___x___x_xx___xx_xx__._xx__xxxxx_x_x_xxxx__x__._x_____x_xxxxxxxxx____xx, correctionStart._x_x_xxx__xx__xx___x____ + correction.Length - 2);
                    _____x__xx_xx_xx_xxx(correction, correctionStart, __x___x___x_xx___xx_xx__._xx__xxxxx_x_x_xxxx__x__, out _, false);
                    __xx_x___x__xxx_xx_xxxxx.____xxx__xx__xx___x__xxx(highlightStart, highlightEnd, true);
                }
                else
                {
                    // Any other correction replaces the text from column 0 of the current line up
                    // to the current position.
                    _____x__xx_xx_xx_xxx(correction, new _xxxx__xxxx_x_xxx_xxx___(__x___x___x_xx___xx_xx__._xx__xxxxx_x_x_xxxx__x__._x_____x_xxxxxxxxx____xx, 0), __x___x___x_xx___xx_xx__._xx__xxxxx_x_x_xxxx__x__, out _, false);
                }

                while (pendingStates.Count > 0)
                {
                    _x_xxxx____x__x_x___xx_(pendingStates.Pop(), false);
                }
            }
        }

        // This final call runs on every path that reaches the end, whether or not a correction was
        // applied.
        _xx__xxx_x__xx_xx___xx_(false, true);
        return result;
    }
}
