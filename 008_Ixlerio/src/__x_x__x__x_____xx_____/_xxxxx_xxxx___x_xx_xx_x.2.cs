/*
 * Handles one string of input against the sheet's current position and selection, and returns the
 * position where the edit ends. Guard checks come first and can return the existing position with
 * no edit. Two inputs may jump to a candidate's target, and content may be added at the start or
 * end of the line. The input then either goes through a range-based replacement path, or any
 * selection is removed and the input is inserted plainly or literally. After a grouping check that
 * can restore the saved selection and retry with a shorter input, non-literal input may get a
 * completion while pending marks are lifted and restored; the out flags report whether content
 * changed and whether a completion replaced text.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Net.Http;
using static System.Net.Mime.MediaTypeNames;

namespace Ixlerio.__x_x__x__x_____xx_____
{
    public partial class _xxxxx_xxxx___x_xx_xx_x : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Resolves each encoded literal used below through the shared string table, with the
        /// second argument as the key; the comparisons in this method depend on the decoded values,
        /// not the stored text.
        /// </summary>
        private static string ___xx_x_x__x_x___x__x__x(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Returns the position reached after handling input; the early exits return the same
        /// position property the guards read, without editing. When literal is true, the
        /// range-based path and the completion step are skipped and the literal insert helper is
        /// used.
        /// </summary>
        public ____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_ ___x___x__x_xxx__xx___x(string input, out bool changed, out bool replaced, bool literal = false)
        {
            // Both outs are cleared first because several early returns exit before any later
            // assignment.
            changed = false;
            replaced = false;
            ____x_xx____xxxxxx___x.__x____x_x__x__x_xxx_x__ savedSelection;
            ____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_ caret;
            int lineIndex;
            ____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_ selectionStart, selectionEnd, result;
            bool insertChanged, isPlainKey, isLocked, isProtected;
            if (_xxxxx_xx_xxx___xxxxx_._xx_x__xxx___x_x__x__x_x)
            {
                // A true result for the current selection ends the call with no edit and both outs
                // false.
                if (__xx_xx___x_x__xxx__x_(_xxx__xx__xx__xxx_x___xx))
                {
                    return _xx___xxxx__xx__x__x._xxx_x__x_x__x_xxxx_xx_;
                }
                // The two inputs matched here are exempt from the line-text checks that follow.
                isPlainKey = input == ___xx_x_x__x_x___x__x__x("w", "º± í\u0001%tô") || input == ___xx_x_x__x_x___x__x__x("µ", "\u0093øø:ë¢");
                if (_xxxxxxx__xx____x_xxxxxx && !isPlainKey)
                {
                    // The text of the position's line is tested by three static predicates; if any
                    // reports true, the input is refused and the position is returned as is.
                    bool isBlocked = ____x_xx____xxxxxx___x.__x_x_x___x__xxx_xx_x_x_.__xx____xxx__x__xx_xx___(_xxxxx_xx_xxx___xxxxx_._x___xxx__x_xx___x______(_xx___xxxx__xx__x__x._xxx_x__x_x__x_xxxx_xx_._____xxxx__x___x___x_xxx));
                    isLocked = ____x_xx____xxxxxx___x.__x_x_x___x__xxx_xx_x_x_._x__x_xx__x_x_____xxxxxx(_xxxxx_xx_xxx___xxxxx_._x___xxx__x_xx___x______(_xx___xxxx__xx__x__x._xxx_x__x_x__x_xxxx_xx_._____xxxx__x___x___x_xxx));
                    isProtected = ____x_xx____xxxxxx___x.__x_x_x___x__xxx_xx_x_x_.__x___x___x___x__xxx_(_xxxxx_xx_xxx___xxxxx_._x___xxx__x_xx___x______(_xx___xxxx__xx__x__x._xxx_x__x_x__x_xxxx_xx_._____xxxx__x___x___x_xxx));
                    if (isBlocked || isLocked || isProtected)
                    {
                        return _xx___xxxx__xx__x__x._xxx_x__x_x__x_xxxx_xx_;
                    }
                }
            }
            _xx__xx_x_xx_xx__xxx_xx();
            // The selection is captured between these two calls so it can be restored if the
            // grouping check later forces a retry.
            savedSelection = _xxx__xx__xx__xxx_x___xx;
            _x___xx_____x_x__x_x__xx();
            caret = _xx___xxxx__xx__x__x.__x__x__xx_x____xx___x;
            lineIndex = caret._____xxxx__x___x___x_xxx;
            // For two specific inputs, the caret's line is searched for a candidate containing the
            // caret; the first match moves to its target and the method returns without inserting
            // anything.
            if (input == ___xx_x_x__x_x___x__x__x("ñ", "\u0018(ª\u0012&t}Æ8*Ô\u00A0\u0006GÔ\u001Aò") || input == ___xx_x_x__x_x___x__x__x("\u009A", ""))
            {
                if (_xxxxx_xx_xxx___xxxxx_._xxx__xx____xx_x____xx(caret))
                {
                    foreach (____x_xx____xxxxxx___x.___xx_xx____xx_xxxxxx__ candidate in _xxxxx_xx_xxx___xxxxx_._x_xxxx_xxx________xxxx_(caret._____xxxx__x___x___x_xxx))
                    {
                        if (candidate.__x__x__x___xx_x_xx_x_x(caret))
                        {
                            ____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_ target = candidate.__x_xxxx_xxxx_x______xx;
                            __xxx_____xxxxxx_x___xxx(target);
                            __xxxxx___x_xxxx__xxx_x_(_x_x_x_xx_xxxx_xx_xx_x._______xx_x__x_xxxxxxx, false, true);
                            return _xx___xxxx__xx__x__x._xxx_x__x_x__x_xxxx_xx_;
                        }
                    }
                }
            }
            // Boundary content is only considered when this selection flag is off, the input is
            // neither of two excluded values, and the caret's line passes the predicate.
            if (!_xx___xxxx__xx__x__x.____x____x_x____xx_x_ && input != ___xx_x_x__x_x___x__x__x("¦", "\u0092C\u0002Ó1S!/") && input != ___xx_x_x__x_x___x__x__x("\u0011", "I\u008B(\u001EóÑ") && _xxxxx_xx_xxx___xxxxx_._x_xxx_x_xx_x__x(lineIndex))
            {
                string lineText = ____xx__x___xx___x____x_.___xxx__xx_xx_x__xx_xx._x___xxx__x_xx___x______(_xxx__xx__xx__xxx_x___xx._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx);
                // contentEnd excludes any trailing part the static helper finds: for a
                // 12-character line whose trailing part prints as 3 characters it is 9, so a caret
                // just before that part counts as the line end.
                int contentEnd = lineText.Length;
                ____x_xx____xxxxxx___x._x__x_x__xx___x_x__ trailing = ____x_xx____xxxxxx___x.__x_x_x___x__xxx_xx_x_x_._xxxxx_x_xx__x____xx_(lineText, out int trailStart, out int trailLength);
                if (trailing != null)
                {
                    contentEnd = lineText.Length - trailing.ToString().Length;
                }
                if (caret.__x__xxxxx_xxxx_x__x_xx == 0)
                {
                    // At column 0 the call runs unless input starts with the first prefix without
                    // also starting with the second; afterward the caret is recomputed with an
                    // offset of 1, unlike the line-end branch.
                    if (!input.StartsWith(___xx_x_x__x_x___x__x__x("%", "Ìµ§/\u0084ØÓ\"D("), System.StringComparison.OrdinalIgnoreCase) || input.StartsWith(___xx_x_x__x_x___x__x__x("¸\u0097", "âáRÍOc¦"), System.StringComparison.OrdinalIgnoreCase))
                    {
                        ____xx_x___xxxx_x_x_x__x(caret, _x_x_xxx___x_x___xxx_x_x.__x__xx____x__xxxxxxx_xx, null);
                        caret = ____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_.____x___xxx__x__x__x__(caret, 1);
                        changed = true;
                    }
                }
                else if (caret.__x__xxxxx_xxxx_x__x_xx == contentEnd)
                {
                    // At contentEnd the same call is made under the mirrored suffix test, and the
                    // caret is left where it is.
                    if (!input.EndsWith(___xx_x_x__x_x___x__x__x("\u0017", ""), System.StringComparison.OrdinalIgnoreCase) || input.EndsWith(___xx_x_x__x_x___x__x__x("\u001B2", "^\u0084K\u0019Í+ôe¹Ý"), System.StringComparison.OrdinalIgnoreCase))
                    {
                        ____xx_x___xxxx_x_x_x__x(caret, _x_x_xxx___x_x___xxx_x_x.__x__xx____x__xxxxxxx_xx, null);
                        changed = true;
                    }
                }
            }
            // A true result for these two positions aborts before the insert, though changed keeps
            // whatever the boundary step set.
            if (_xxxxx_xx_xxx___xxxxx_._xx_xx______xx__x__x_x_x(_xx___xxxx__xx__x__x.__x__x__xx_x____xx___x, _xx___xxxx__xx__x__x._x_xxxx__xxxxxxxxxxx___, true, false))
            {
                return _xx___xxxx__xx__x__x._xxx_x__x_x__x_xxxx_xx_;
            }
            // This call and the one after the insert use the same two helpers that the completion
            // step later applies to pending marks.
            _xxxxxx___x_x__x_xx_xx(___xx_x_x__x_x___x__x__x("¤\u009A\u0088fxeLz^Yf^2%147\u000B\u000B \u001FííìâôËÅ", "0Î\u0019ÕGl\u009F3s"), false);
            // The edit range comes from whichever selection form is active, checked in this order;
            // with neither, both ends stay null and the insert happens at the caret.
            if (_xx___xxxx__xx__x__x._xx__xx_xxxxx_xxx_x_xx_x)
            {
                selectionStart = _xx___xxxx__xx__x__x.____xxxx__xx_x__xxx___;
                selectionEnd = _xx___xxxx__xx__x__x.__xx_x__xxx__x__xx_xxxx_;
            }
            else if (_xx___xxxx__xx__x__x.____x____x_x____xx_x_)
            {
                selectionStart = _xx___xxxx__xx__x__x.__x__x__xx_x____xx___x;
                selectionEnd = _xx___xxxx__xx__x__x._x_xxxx__xxxxxxxxxxx___;
            }
            else
            {
                selectionStart = null;
                selectionEnd = null;
            }
            result = null;
            insertChanged = false;
            bool ignoredInsert, ignoredOther, ignoredNested;
            // The range-based path runs only for non-literal input with the first selection form
            // off, the other object's flag set, its range start passing the predicate, and the
            // out-lookup finding nothing at that range.
            if (!literal && !_xx___xxxx__xx__x__x._xx__xx_xxxxx_xxx_x_xx_x && ____xx__x___xx___x____x_.___xx__x___xxx_____x_xx_ && _xxxxx_xx_xxx___xxxxx_._xx_x___xxxxxxxxx_xxx__x(____xx__x___xx___x____x_._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___) && !_xxxxx_xx_xxx___xxxxx_.__xx__xx___x_x_x_xx_xx_x(____xx__x___xx___x____x_._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___, ____xx__x___xx___x____x_._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_, out ____x_xx____xxxxxx___x.___xx_xx____xx_xxxxxx__ existing))
            {
                if (selectionStart != null)
                {
                    // An existing selection is first replaced by markup built from the range, so
                    // the following steps work on the rewritten text.
                    string markup = ____xx__x___xx___x____x_._xxx_xx_xx__x__x____x._______xxxxx__x_x_xx_(____xx__x___xx___x____x_._x_x_xx__x_x_x_xxxx____, out ____x_xx____xxxxxx___x.__x____x_x__x__x_xxx_x__ markupRange, false, false, false);
                    ____xx__x___xx___x____x_._xxx_xx_xx__x__x____x.__xxxx_xx_xxxx_xx_____(____xx__x___xx___x____x_, markup, markupRange, default(int?), default(int?), false);
                }
                // Two decoded inputs and two static constants get special handling: on a
                // qualifying line they are inserted plainly, otherwise replacement text is
                // computed and applied and the result is taken from its range.
                if (input == ___xx_x_x__x_x___x__x__x("j", "¹Êpkö\u000C¹\u0097\u0006P®Qç[\u0004") || input == ___xx_x_x__x_x___x__x__x("D", "ÑeÞ3aMO9T\u0097") || input == ____x_xx____xxxxxx___x.__x_x_x___x__xxx_xx_x_x_._x_x__xx_x__x_x_x_xxx_x || input == ____x_xx____xxxxxx___x.__x_x_x___x__xxx_xx_x_x_.____xx__xx_xx_xxxxxx_x_x)
                {
                    if (_xxxxx_xx_xxx___xxxxx_._x_xxx_x_xx_x__x(____xx__x___xx___x____x_._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx) && !_xxxxx_xx_xxx___xxxxx_.__x____xxxxx__xxx_____x(____xx__x___xx___x____x_._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___, ____xx__x___xx___x____x_._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_))
                    {
                        result = _xxxxx_xx_xxx___xxxxx_._x_xxxx___x_x_x__xxxx___(caret, input, _xxx__xx__xx__xxx_x___xx, out ignoredInsert, out insertChanged, false);
                    }
                    else
                    {
                        string replacementText = ____xx__x___xx___x____x_._xxx_xx_xx__x__x____x._xxx___x_xxx_xx_xx_xxx_x(input, ____xx__x___xx___x____x_._x_x_xx__x_x_x_xxxx____, out ____x_xx____xxxxxx___x.__x____x_x__x__x_xxx_x__ replacementRange);
                        ____xx__x___xx___x____x_._xxx_xx_xx__x__x____x.__xxxx_xx_xxxx_xx_____(____xx__x___xx___x____x_, replacementText, null, default(int?), default(int?), false);
                        result = replacementRange.__xxxx__xx____xxxxx_x___;
                    }
                }
                else
                {
                    result = _xxxxx_xx_xxx___xxxxx_._x_xxxx___x_x_x__xxxx___(caret, input, _xxx__xx__xx__xxx_x___xx, out ignoredInsert, out insertChanged, false);
                }
            }
            else
            {
                if (selectionStart != null)
                {
                    // Outside that path, a selection is handled first: the position moves to its
                    // start, the range is passed to the helper with the captured selection, and
                    // the caret is adjusted against start and end before inserting.
                    ____x_xx____xxxxxx___x.__x____x_x__x__x_xxx_x__ selection = _xxx__xx__xx__xxx_x___xx;
                    __xxx_____xxxxxx_x___xxx(selectionStart);
                    _xxxxx_xx_xxx___xxxxx_._xxx_x_x_____xxxxxx__xx(selectionStart, selectionEnd, selection, out ignoredOther, false);
                    caret = caret._x_xxx__xxx_______xx__(selectionStart, selectionEnd);
                }
                // Non-literal and literal input use different insert helpers; both report content
                // changes through insertChanged.
                if (!literal)
                {
                    result = _xxxxx_xx_xxx___xxxxx_._x_xxxx___x_x_x__xxxx___(caret, input, _xxx__xx__xx__xxx_x___xx, out ignoredOther, out insertChanged, false);
                }
                else
                {
                    result = _xxxxx_xx_xxx___xxxxx_.___x__xx__xxx_xxxx____x(caret, input, _xxx__xx__xx__xxx_x___xx, out ignoredOther, out insertChanged, false);
                }
            }
            // Changes from the boundary step and from the insert are combined, so either makes
            // changed true.
            changed = changed | insertChanged;
            // The result is normalized by the helper before the position is moved to it and the
            // state flags are set.
            result = ____xx__x___xx___x____x_.__xx___x___x____xxx_x__x(result, ___x_xx____xx___xxx____x.__xxxx____x_x__xxxxxxxxx, _xxxxxxx__xx____x_xxxxxx, false, false, false);
            __xxx_____xxxxxx_x___xxx(result);
            _xx___xxxx__xx__x__x._x______x___x_x_xxxxxxx = true;
            __xxx_xx_x_xxx_xx__x__x(___xx_x_x__x_x___x__x__x("3ïûêäéðÎÊÍ\u0092¢¾¹½\u0080\u0083\u009F\u009FSbbp\u007FWC^V", "¡H°ßîS[\niÑî"));
            __x___xx_xx_xx__xx___xx_._x__x__x___x_xxxxx_x_x = true;
            __x_xx___x__x__xx_x_x___();
            if (____xx__x___xx___x____x_.__xxx___x_xx_x_xxx__)
            {
                foreach (__xx_xxx_x_xxxx_x_x_xx_<__xx____x___xx____x_x> group in __xxxxxxxx___x_____xx_x(0, false, -1))
                {
                    // A group count above 1 triggers the retry; changed is set first since the
                    // edit already ran, and the saved selection is restored through the callback
                    // and setter.
                    if (group._xxxxxx___xx__x_xx_xx_ > 1)
                    {
                        changed = true;
                        _xxxxx_xx_xxx___xxxxx_._xx___x__x_x_x____x_xx__(_xxx__xx__xx__xxx_x___xx, new System.Action<____x_xx____xxxxxx___x.__x____x_x__x__x_xxx_x__>(_x___x__xxx__x_x__xxxxxx));
                        _xx___xxxx__xx__x__x._x_xx_xx_x___xx__x_x_x_(savedSelection);
                        _xxxxx_xx_xxx___xxxxx_.___xxxxx_xx__xxxxxx_();
                        // The retry passes literal as false and discards its own outs; an input of
                        // 3 characters is retried as 2, then 1, and a one-character input returns
                        // caret instead.
                        if (input.Length > 1)
                        {
                            return ___x___x__x_xxx__xx___x(input.Substring(0, input.Length - 1), out ignoredOther, out ignoredNested, false);
                        }
                        return caret;
                    }
                }
            }
            // Applies to the current selection only when the static flag is set.
            if (_______xxx___xxxx_x_x_._x_xx__xxxx____x_x___x__)
            {
                _x_xx____xxx_x_x_x_x_xx(_xxx__xx__xx__xxx_x___xx, false, true);
            }
            if (!literal)
            {
                // Completion is only tried for non-literal input; a non-null result forces both
                // outs to true.
                string completion = _x____xxx_x_x__xx__xxxx(input, _xxx__xx__xx__xxx_x___xx, out _, out replaced);
                if (completion != null)
                {
                    changed = true;
                    replaced = true;
                    Stack<string> pendingMarks = new Stack<string>();
                    // Marks are drained while the flag holds, each passed to the first helper and
                    // stacked; the loop ends only once that flag reads false after such a call.
                    while (_xxxxx_xx_xxx___xxxxx_._x___xx___x_xx_x_xxxxxxx)
                    {
                        string mark = _xxxxx_xx_xxx___xxxxx_._____xx_xx____x_xx___xx_;
                        __xxx_xx_x_xxx_xx__x__x(mark);
                        pendingMarks.Push(mark);
                    }
                    // When completion equals the decoded prefix, the constant and the decoded
                    // suffix, text is replaced from fence.Length columns before the caret, and the
                    // inner part is selected, starting 2 columns in and ending 2 before the
                    // completion's end; with blockStart at column 6 and a 9-character completion,
                    // the selection spans columns 8 to 13.
                    if (completion == ___xx_x_x__x_x___x__x__x("[¢", "o¿\u008FÀ\u0088å²Ý¡»Nü¤Ay=è]G&") + ____x_xx____xxxxxx___x.__________x____x__xx__x._x___x_x_xx_x_xxx__xxx_x + ___xx_x_x__x_x___x__x__x("«²", "Û\\\u008BË1\u0016$"))
                    {
                        string fence = ___xx_x_x__x_x___x__x__x("\u009Bê\u0089ø", "\u0017êçÝ4¿Èð4°");
                        ____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_ blockStart = new ____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_(_xx___xxxx__xx__x__x.__x__x__xx_x____xx___x._____xxxx__x___x___x_xxx, _xx___xxxx__xx__x__x.__x__x__xx_x____xx___x.__x__xxxxx_xxxx_x__x_xx - fence.Length);
                        ____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_ innerStart = new ____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_(_xx___xxxx__xx__x__x.__x__x__xx_x____xx___x._____xxxx__x___x___x_xxx, blockStart.__x__xxxxx_xxxx_x__x_xx + 2);
                        ____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_ innerEnd = new ____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_(_xx___xxxx__xx__x__x.__x__x__xx_x____xx___x._____xxxx__x___x___x_xxx, blockStart.__x__xxxxx_xxxx_x__x_xx + completion.Length - 2);
                        _____x___x_x_xx_xxx_x__x(completion, blockStart, _xx___xxxx__xx__x__x.__x__x__xx_x____xx___x, out ignoredNested, false);
                        ____xx__x___xx___x____x_._x__x__x___x___xxx_xx__x(innerStart, innerEnd, true);
                    }
                    else
                    {
                        // Any other completion replaces the caret's line from column 0 up to the
                        // caret.
                        _____x___x_x_xx_xxx_x__x(completion, new ____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_(_xx___xxxx__xx__x__x.__x__x__xx_x____xx___x._____xxxx__x___x___x_xxx, 0), _xx___xxxx__xx__x__x.__x__x__xx_x____xx___x, out ignoredNested, false);
                    }
                    // Popping hands the marks to the second helper in the reverse of the order
                    // they were read.
                    while (pendingMarks.Count > 0)
                    {
                        _xxxxxx___x_x__x_xx_xx(pendingMarks.Pop(), false);
                    }
                }
            }
            // This final call runs on every path that reaches here; early returns skip it, though
            // a retry runs it inside the nested call.
            ______x__x_x___x__xxx(false, true);
            return result;
        }
    }
}
