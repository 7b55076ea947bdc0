/*
 * Inserts a piece of text at the current position of a sheet and returns the position that
 * results. The single method first runs guard checks that can return the position unchanged. It
 * may then jump to an item on the line, pad the line at its start or content end, and clear or
 * rebuild a range before inserting through one of two insertion routines. Afterwards it can undo
 * back to the state captured before the insert and retry with one character fewer, or add a
 * completion, unwinding pending lines first and replaying them afterwards.
 */
namespace Ixlerio.______x__xx_xxxxx_xx_x
{
    using System;
    using System.Collections.Generic;
    using Ixlerio._x_x_xxxx______xx___x__x;

    public partial class __xxx_x___x_x_xx__x__xx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Returns the position the caret ends at. Both outputs are set to false first, so an early
        /// return reports false for both unless an earlier step already set textChanged.
        /// bypassAutoFormat skips the auto-format branch and the completion step, and selects the
        /// second insertion routine.
        /// </summary>
        public ___xxx__xx_x____x_xxx_xx ______x__________xxx__x(string text, out bool textChanged, out bool autoCompleted, bool bypassAutoFormat = false)
        {
            textChanged = false;
            autoCompleted = false;
            _xx___x__x___x_xxx_xx_ stateBefore;
            ___xxx__xx_x____x_xxx_xx caret;
            int caretLine;
            ___xxx__xx_x____x_xxx_xx rangeStart, rangeEnd, result;
            bool merged, isSpecialInput;
            // Guard stage, run only when this flag is set: each check below that succeeds returns
            // the current position without inserting anything.
            if (_xx_xx___x__xx____x__xx._x___xxxx_xxxx_xxx_____x)
            {
                if (__xx__xxxxx_____x__x_xx_(_xx___x___xxxxxx_xx____))
                {
                    return _xx___x_xxx_xxxxx__x_xxx._xx_x_xx__x_x_xxxx_x_x_x;
                }
                // Input equal to either of these two strings skips the three line checks that
                // follow.
                isSpecialInput = text == __xx_x_____xx___x_xx_x("z", "") || text == __xx_x_____xx___x_xx_x("à", "ôÔ\u0094\u008Cç²²Ó\u00A0õ");
                if (__x_xx_x_______x_____xx && !isSpecialInput)
                {
                    // Each of the three checks examines the text of the line the current position
                    // is on; one true result is enough to reject the input.
                    bool firstCheck = ____x_____x__xxx__x__._xxx_xxx_x__xx_x_xx___x_(_xx_xx___x__xx____x__xx.__x_x___xxxxxxx_x__xxxxx(_xx___x_xxx_xxxxx__x_xxx._xx_x_xx__x_x_xxxx_x_x_x.____x____xxxxx_xxx__xxxx));
                    bool secondCheck = ____x_____x__xxx__x__._x__x_xxxxxx___x__x_xx(_xx_xx___x__xx____x__xx.__x_x___xxxxxxx_x__xxxxx(_xx___x_xxx_xxxxx__x_xxx._xx_x_xx__x_x_xxxx_x_x_x.____x____xxxxx_xxx__xxxx));
                    bool thirdCheck = ____x_____x__xxx__x__._x__xxx__xxxx___x___xx_x(_xx_xx___x__xx____x__xx.__x_x___xxxxxxx_x__xxxxx(_xx___x_xxx_xxxxx__x_xxx._xx_x_xx__x_x_xxxx_x_x_x.____x____xxxxx_xxx__xxxx));
                    if (firstCheck || secondCheck || thirdCheck)
                    {
                        return _xx___x_xxx_xxxxx__x_xxx._xx_x_xx__x_x_xxxx_x_x_x;
                    }
                }
            }
            _xxxxxx____xxx__x__x____();
            // stateBefore is read between these two calls, and it is the state restored by the
            // duplicate check further down.
            stateBefore = _xx___x___xxxxxx_xx____;
            _x_xxxx___xx_x_x__xxx_x();
            // caret and caretLine are snapshots: later steps reassign caret locally, while the
            // live position on _xx___x_xxx_xxxxx__x_xxx moves on its own.
            caret = _xx___x_xxx_xxxxx__x_xxx._xx_x_x_x__x_xxxxxxxxxx;
            caretLine = caret.____x____xxxxx_xxx__xxxx;
            // For these two inputs, when the caret passes the check, the first item on the caret's
            // line that contains the caret moves the position to that item's target and the text
            // is never inserted. The value returned is the live position after that move, not the
            // snapshot.
            if (text == __xx_x_____xx___x_xx_x("ö", "") || text == __xx_x_____xx___x_xx_x(">", "áì\u0098Ì\u0080¹rÅ´"))
            {
                if (_xx_xx___x__xx____x__xx.___xxxx_x_x_xx___xx____(caret))
                {
                    foreach (_xxxxx_xx______xxxxx_x item in _xx_xx___x__xx____x__xx.____x_x_x__xx_xxxx___x_(caret.____x____xxxxx_xxx__xxxx))
                    {
                        if (item.__xxx_x_xxxx____xx___x(caret))
                        {
                            ___xxx__xx_x____x_xxx_xx target = item._xx__xxx__x_x__xxxxx___;
                            _x_x_xxx_____xxx___x__x_(target);
                            _x_xxx_x____x__xxxxx_x_(_x_xx_xx_x____x_x__x_x_x._x___x_x_xx____x_xx_xx__, false, true);
                            return _xx___x_xxx_xxxxx__x_xxx._xx_x_xx__x_x_xxxx_x_x_x;
                        }
                    }
                }
            }
            // Padding step, skipped when the flag on _xx___x_xxx_xxxxx__x_xxx is set, for two
            // particular inputs, or when the caret's line fails the line check.
            if (!_xx___x_xxx_xxxxx__x_xxx.___x_x__xxxxx_x__x___x_ && text != __xx_x_____xx___x_xx_x("Ý", "") && text != __xx_x_____xx___x_xx_x("\u0098", "\u0019³tQB\u0093") && _xx_xx___x__xx____x__xx._xxx_x_xxx_xxx_xxxxx__xx(caretLine))
            {
                string lineText = _xxxxx_x_x__xxxxxxx__xx.___xxx__x_x___xx_xx__x.__x_x___xxxxxxx_x__xxxxx(_xx___x___xxxxxx_xx____._xxx__x_x_xxxxx_x_____xx.____x____xxxxx_xxx__xxxx);
                int contentLength = lineText.Length;
                int markerStart, markerLength;
                _xxxxx_________x__xxxx_x marker = ____x_____x__xxx__x__.__xx_xx_xxx__x___xx_xxx(lineText, out markerStart, out markerLength);
                if (marker != null)
                {
                    // A marker found on the line is excluded from the content length, so a
                    // 20-character line with a 4-character marker has its content end at column
                    // 16.
                    contentLength = lineText.Length - marker.ToString().Length;
                }
                // At column 0 the padding goes in before the caret, and the snapshot is shifted
                // right by one to stay after it. Padding happens unless the text starts with the
                // first string, but starting with the second string pads anyway.
                if (caret._x_x_xx__xxx_x___x_xx__x == 0)
                {
                    if (!text.StartsWith(__xx_x_____xx___x_xx_x("\u008D", "ï3ýÐ2 "), StringComparison.OrdinalIgnoreCase) || text.StartsWith(__xx_x_____xx___x_xx_x(")\0", ""), StringComparison.OrdinalIgnoreCase))
                    {
                        _x_xxx__xxxx_xxx_x_xx_xx(caret, _x_xx__x_xx_x_xxx__x_.__xx___xx___xx_x_____xxx, null);
                        caret = ___xxx__xx_x____x_xxx_xx.__x__x___xx_x____x_x_xx_(caret, 1);
                        textChanged = true;
                    }
                }
                else if (caret._x_x_xx__xxx_x___x_xx__x == contentLength)
                {
                    // At the content end the padding is inserted at the caret without shifting it,
                    // using the same kind of test applied to how the text ends.
                    if (!text.EndsWith(__xx_x_____xx___x_xx_x("\u0084", "A\u008D=ìd\u0093þ"), StringComparison.OrdinalIgnoreCase) || text.EndsWith(__xx_x_____xx___x_xx_x("å¼", "\u009FÉýRÎ"), StringComparison.OrdinalIgnoreCase))
                    {
                        _x_xxx__xxxx_xxx_x_xx_xx(caret, _x_xx__x_xx_x_xxx__x_.__xx___xx___xx_x_____xxx, null);
                        textChanged = true;
                    }
                }
            }
            // When this check on the caret and the other end position holds, the method returns
            // before any insertion; padding made above stays in place.
            if (_xx_xx___x__xx____x__xx.___xxx____x_x___xxx_x___(_xx___x_xxx_xxxxx__x_xxx._xx_x_x_x__x_xxxxxxxxxx, _xx___x_xxx_xxxxx__x_xxx._xx_x___x___xxxxxxxx____, true, false))
            {
                return _xx___x_xxx_xxxxx__x_xxx._xx_x_xx__x_x_xxxx_x_x_x;
            }
            // Called with a fixed string; the same method later receives each pending line popped
            // from the stack at the end of the completion step.
            ___xx_x__x_xxx_xxx_x_xx(__xx_x_____xx___x_xx_x("³lzuejqIKN\u0013-?:<\u0007\u0002\u001C\u001EÓââðÿ×ÃÞÖ", ""), false);
            // rangeStart and rangeEnd come from one of two position pairs, or are both null when
            // neither flag is set. Only rangeStart is tested for null below.
            if (_xx___x_xxx_xxxxx__x_xxx._x____x__xxxx_xxx___x_x)
            {
                rangeStart = _xx___x_xxx_xxxxx__x_xxx._xxxxxx_x_xxxxx_x_xxx;
                rangeEnd = _xx___x_xxx_xxxxx__x_xxx.__xxxx___x___x__xx_xx;
            }
            else if (_xx___x_xxx_xxxxx__x_xxx.___x_x__xxxxx_x__x___x_)
            {
                rangeStart = _xx___x_xxx_xxxxx__x_xxx._xx_x_x_x__x_xxxxxxxxxx;
                rangeEnd = _xx___x_xxx_xxxxx__x_xxx._xx_x___x___xxxxxxxx____;
            }
            else
            {
                rangeStart = null;
                rangeEnd = null;
            }
            result = null;
            merged = false;
            _xxxxx_xx______xxxxx_x ignoredItem;
            // The auto-format branch is taken only when not bypassed, the first range flag is
            // clear, the flag on _xxxxx_x_x__xxxxxxx__xx is set, and the position on
            // ___x__xx__x_xx_xxxx_xxx passes the first check but not the second.
            if (!bypassAutoFormat && !_xx___x_xxx_xxxxx__x_xxx._x____x__xxxx_xxx___x_x && _xxxxx_x_x__xxxxxxx__xx.__x__xxxxxxxx_xxxxx_x_ && _xx_xx___x__xx____x__xx.___x_xxx_x_xx_xx_x_xxx(_xxxxx_x_x__xxxxxxx__xx.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx) && !_xx_xx___x__xx____x__xx._x__x_xxx__xx_x_x_xx_(_xxxxx_x_x__xxxxxxx__xx.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx, _xxxxx_x_x__xxxxxxx__xx.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx, out ignoredItem))
            {
                // With a range present, this branch rebuilds the content from the current state
                // instead of deleting the range by its positions.
                if (rangeStart != null)
                {
                    _xx___x__x___x_xxx_xx_ restoredState;
                    string restoredText = _xxxxx_x_x__xxxxxxx__xx._x_x_xxxxxx_x_xx___x_xx_._x___x__xx_x_xx_xxxx_x(_xxxxx_x_x__xxxxxxx__xx.___x__xx__x_xx_xxxx_xxx, out restoredState, false, false, false);
                    _xxxxx_x_x__xxxxxxx__xx._x_x_xxxxxx_x_xx___x_xx_.___xxxxx____x_xx__x_x___(_xxxxx_x_x__xxxxxxx__xx, restoredText, restoredState, default(int?), default(int?), false);
                }
                // Four inputs, two fixed strings and two values on ____x_____x__xxx__x__, take a
                // special path; all other text goes through the first insertion routine.
                if (text == __xx_x_____xx___x_xx_x("j", "¢µà'\u009Bòj)Wm\u001Ap¸g£") || text == __xx_x_____xx___x_xx_x("æ", "e\u0003O4«Ý@Èµ\u0001ä\u001B") || text == ____x_____x__xxx__x__._x_xxx__x_x___x_____x_x || text == ____x_____x__xxx__x__._xx________xx_x_x___xx_x)
                {
                    // If the line passes the check and the second test fails, the text is inserted
                    // normally. Otherwise replacement content is computed from the text and
                    // written back with a null state, and the result comes from the computed state
                    // rather than from an insert.
                    if (_xx_xx___x__xx____x__xx._xxx_x_xxx_xxx_xxxxx__xx(_xxxxx_x_x__xxxxxxx__xx.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx.____x____xxxxx_xxx__xxxx) && !_xx_xx___x__xx____x__xx._____x__x___x____xx(_xxxxx_x_x__xxxxxxx__xx.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx, _xxxxx_x_x__xxxxxxx__xx.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx))
                    {
                        result = _xx_xx___x__xx____x__xx._xxx_xx____xxxx__x_xx_xx(caret, text, _xx___x___xxxxxx_xx____, out _, out merged, false);
                    }
                    else
                    {
                        _xx___x__x___x_xxx_xx_ replacementState;
                        string replacementText = _xxxxx_x_x__xxxxxxx__xx._x_x_xxxxxx_x_xx___x_xx_._xxx_xxxxxx___xx__xxxxxx(text, _xxxxx_x_x__xxxxxxx__xx.___x__xx__x_xx_xxxx_xxx, out replacementState);
                        _xxxxx_x_x__xxxxxxx__xx._x_x_xxxxxx_x_xx___x_xx_.___xxxxx____x_xx__x_x___(_xxxxx_x_x__xxxxxxx__xx, replacementText, (_xx___x__x___x_xxx_xx_)null, default(int?), default(int?), false);
                        result = replacementState._xx_xx___xxxxxxxxx_x___x;
                    }
                }
                else
                {
                    result = _xx_xx___x__xx____x__xx._xxx_xx____xxxx__x_xx_xx(caret, text, _xx___x___xxxxxx_xx____, out _, out merged, false);
                }
            }
            else
            {
                // Non-format branch: the range is deleted from rangeStart using the state read
                // just before, and the caret snapshot is then recomputed from the removed span so
                // the insert is based on the content after deletion.
                if (rangeStart != null)
                {
                    _xx___x__x___x_xxx_xx_ stateBeforeDelete = _xx___x___xxxxxx_xx____;
                    _x_x_xxx_____xxx___x__x_(rangeStart);
                    _xx_xx___x__xx____x__xx.____xx_x_x__x_x__x__xxxx(rangeStart, rangeEnd, stateBeforeDelete, out _, false);
                    caret = caret.__xxxxxxx__x______xx_xx(rangeStart, rangeEnd);
                }
                // The two insertion routines take the same arguments; bypassAutoFormat alone
                // chooses between them.
                if (!bypassAutoFormat)
                {
                    result = _xx_xx___x__xx____x__xx._xxx_xx____xxxx__x_xx_xx(caret, text, _xx___x___xxxxxx_xx____, out _, out merged, false);
                }
                else
                {
                    result = _xx_xx___x__xx____x__xx._xxx_x__xx_xx_xxxxx_x__(caret, text, _xx___x___xxxxxx_xx____, out _, out merged, false);
                }
            }
            // A merge reported by the insertion counts as a text change, on top of any padding
            // done earlier.
            textChanged = textChanged | merged;
            // The inserted end position is adjusted before the live position is moved to it.
            // result is what the method returns unless the duplicate check returns early.
            result = _xxxxx_x_x__xxxxxxx__xx._____xxxxx_x__xx__x___x_(result, ____x__x_x___xx_xxxx__x_._xxxxx_x_xxxxx__xx_xx___, __x_xx_x_______x_____xx, false, false, false);
            _x_x_xxx_____xxx___x__x_(result);
            _xx___x_xxx_xxxxx__x_xxx.__xx__x_xx_xxxx__x____ = true;
            _xx______xxxxx___x__xxxx(__xx_x_____xx___x_xx_x("PNTKGH\u0017/),\r\u0003\u001D\u0018\u001AáàþðÍÀÀÖÙµ¡\u00A0¸", "[déoh÷H0á\u007F\u0088"));
            _xxx_xx_xx_xx___xxx__x_x._x_xxx__x__x___xx_x_xx__ = true;
            _x__x_x__x_xxx_x__xxx__();
            // Duplicate check: when this flag is set, the first group from the query with more
            // than one member undoes the insert. The action runs, the state returns to
            // stateBefore, and the input is retried one character shorter.
            if (_xxxxx_x_x__xxxxxxx__xx._x_x_x___xxxxxx_____)
            {
                foreach (___x___xxxxxx_x__xx_xx<______x_xx_xxx__x___> group in __x__x_xxxx__x__xx_xxxxx(0, false, -1))
                {
                    if (group.__x___xxx___x___x_x__xx > 1)
                    {
                        textChanged = true;
                        _xx_xx___x__xx____x__xx.__x__x__xx____xxx__xx_x(_xx___x___xxxxxx_xx____, new Action<_xx___x__x___x_xxx_xx_>(_x___xxxx_x___x_x__x__xx));
                        _xx___x_xxx_xxxxx__x_xxx._xxx____x__x_x______xxx_(stateBefore);
                        _xx_xx___x__xx____x__xx.__xxxx__x__xxxxx__xxxx__();
                        if (text.Length > 1)
                        {
                            // Each retry drops the last character, so "abc" is tried as "ab" and
                            // then "a", and a one-character input returns the snapshot, which ends
                            // the recursion. The retry passes bypassAutoFormat as false and
                            // discards its outputs, so this call reports textChanged true and
                            // autoCompleted false.
                            return ______x__________xxx__x(text.Substring(0, text.Length - 1), out _, out _, false);
                        }
                        return caret;
                    }
                }
            }
            if (___xxxxxxxx__xx_x_x___._xxx_xx_xx__x__xx_x_xx__)
            {
                _xx_x_x_xxxx_____x_xxx__(_xx___x___xxxxxx_xx____, false, true);
            }
            if (!bypassAutoFormat)
            {
                // The completion routine can set autoCompleted through its out parameter even when
                // it returns null; a non-null completion forces both outputs to true.
                string completion = ____x_xxx_xxxx____x__x_x(text, _xx___x___xxxxxx_xx____, out _, out autoCompleted);
                if (completion != null)
                {
                    textChanged = true;
                    autoCompleted = true;
                    // While the flag holds, each pending line is read, passed to the same method
                    // that received the fixed string after insertion, and pushed. The stack later
                    // hands them to the other method in reverse order of reading.
                    Stack<string> pendingLines = new Stack<string>();
                    while (_xx_xx___x__xx____x__xx._xx_______xxxx__xx___)
                    {
                        string pendingLine = _xx_xx___x__xx____x__xx._xxx_xx_______x___x__x_;
                        _xx______xxxxx___x__xxxx(pendingLine);
                        pendingLines.Push(pendingLine);
                    }
                    // For one particular completion, built from two fixed strings around a value
                    // on _x_____x__xx____x_____xx, the completion replaces the trigger text just
                    // before the caret. Its inner part, all but two characters at each end, is
                    // then selected.
                    if (completion == __xx_x_____xx___x_xx_x("þÅ", "&\u0097ÔH¬ý¡çx\u000C") + _x_____x__xx____x_____xx._____xxx__xx_____xxxxx__ + __xx_x_____xx___x_xx_x("\u0098ç", "(+õsV«\u0090"))
                    {
                        string trigger = __xx_x_____xx___x_xx_x("¼Ã²Ñ", "±Ø\u0097¾ñ");
                        ___xxx__xx_x____x_xxx_xx insertStart = new ___xxx__xx_x____x_xxx_xx(_xx___x_xxx_xxxxx__x_xxx._xx_x_x_x__x_xxxxxxxxxx.____x____xxxxx_xxx__xxxx, _xx___x_xxx_xxxxx__x_xxx._xx_x_x_x__x_xxxxxxxxxx._x_x_xx__xxx_x___x_xx__x - trigger.Length);
                        // For an insert starting at column 6 and a completion of 8 characters, the
                        // selection runs from column 8 to column 12.
                        ___xxx__xx_x____x_xxx_xx selectStart = new ___xxx__xx_x____x_xxx_xx(_xx___x_xxx_xxxxx__x_xxx._xx_x_x_x__x_xxxxxxxxxx.____x____xxxxx_xxx__xxxx, insertStart._x_x_xx__xxx_x___x_xx__x + 2);
                        ___xxx__xx_x____x_xxx_xx selectEnd = new ___xxx__xx_x____x_xxx_xx(_xx___x_xxx_xxxxx__x_xxx._xx_x_x_x__x_xxxxxxxxxx.____x____xxxxx_xxx__xxxx, insertStart._x_x_xx__xxx_x___x_xx__x + completion.Length - 2);
                        __xx___x_xx_xxx___x__x__(completion, insertStart, _xx___x_xxx_xxxxx__x_xxx._xx_x_x_x__x_xxxxxxxxxx, out _, false);
                        _xxxxx_x_x__xxxxxxx__xx._xxx__x___xxx_xxx_xxx_x_(selectStart, selectEnd, true);
                    }
                    else
                    {
                        // Any other completion replaces the caret's line from column 0 up to the
                        // caret.
                        __xx___x_xx_xxx___x__x__(completion, new ___xxx__xx_x____x_xxx_xx(_xx___x_xxx_xxxxx__x_xxx._xx_x_x_x__x_xxxxxxxxxx.____x____xxxxx_xxx__xxxx, 0), _xx___x_xxx_xxxxx__x_xxx._xx_x_x_x__x_xxxxxxxxxx, out _, false);
                    }
                    while (pendingLines.Count > 0)
                    {
                        ___xx_x__x_xxx_xxx_x_xx(pendingLines.Pop(), false);
                    }
                }
            }
            // This final call runs on every path that reaches here, bypassed or not, before result
            // is returned.
            ____x__xx___x____x__x_x(false, true);
            return result;
        }
    }
}
