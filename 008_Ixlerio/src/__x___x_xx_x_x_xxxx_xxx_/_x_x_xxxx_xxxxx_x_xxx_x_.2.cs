/*
 * Inserts the given text at the current position and returns the resulting position, as one member
 * of a partial class that also implements IIxlerioSheet and IDisposable. The method runs as a
 * fixed pipeline: early exits, a snapshot of the current state, jump handling for two inputs, an
 * edge-of-line adjustment, removal of any selection, the insertion itself, a check that can
 * restore the snapshot and retry with shorter text, and an optional replacement of what was
 * entered. Most state is shared through fields: the current state object and the holder whose
 * caret and selection positions are read and moved throughout.
 */
using System.IO.Compression;
using Newtonsoft.Json;
using System.Net.Http;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Generic;
using System.IO.Enumeration;
using System.Runtime.Versioning;
using System.Web;
namespace Ixlerio.__x___x_xx_x_x_xxxx_xxx_ {
public partial class _x_x_xxxx_xxxxx_x_xxx_x_ : IIxlerioSheet, System.IDisposable {
    /// <summary>
    /// Both out flags start false and are only raised along the way, so an early return reports
    /// whatever has been set by then. The returned position type is built from a line index and an
    /// offset within that line.
    /// </summary>
    public Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx _xx_x_xx_x_xxx_x_x__x__x(string text, out bool changed, out bool autoReplaced, bool insertLiterally = false) {
        changed = false;
        autoReplaced = false;
        // Guard phase: when this flag is set, the method can return the unchanged caret before
        // touching any state.
        if (_xx__x_xxxx_x_xx__x___x._xxxx_x_x_xx_xx__xx__xx_) {
            if (_______xxx_xxxx_x__xxxx(_xxxxx_______xxxxxxxx_x)) {
                return __x___x__xx_xx__x_xx_x_._xxxx_xx_____x____xxx_x;
            }
            // The two exempt inputs skip the three line tests below but still go through the check
            // on the current state above.
            bool isExemptKey = text == __x___xxx_xx___x_x_x_x_("\u00e8", "") || text == __x___xxx_xx___x_x_x_x_("A", "");
            if (__xx_x_xx_xx_x_xxxxxx_x && !isExemptKey) {
                bool matchesFirst = Ixlerio.____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x._x_xx___x__x__x__xx_x___(_xx__x_xxxx_x_xx__x___x._x_x_xxxxx___x_____x__x(__x___x__xx_xx__x_xx_x_._xxxx_xx_____x____xxx_x.__xxx__xxxx_xx_xxxxx_x));
                bool matchesSecond = Ixlerio.____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x._xx_x_x___x______x__x_xx(_xx__x_xxxx_x_xx__x___x._x_x_xxxxx___x_____x__x(__x___x__xx_xx__x_xx_x_._xxxx_xx_____x____xxx_x.__xxx__xxxx_xx_xxxxx_x));
                bool matchesThird = Ixlerio.____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x._xxxx_x____x_xx____x_xxx(_xx__x_xxxx_x_xx__x___x._x_x_xxxxx___x_____x__x(__x___x__xx_xx__x_xx_x_._xxxx_xx_____x____xxx_x.__xxx__xxxx_xx_xxxxx_x));
                // The non-short-circuit | evaluates all three tests on the caret's line even when
                // the first already matches.
                if (matchesFirst | matchesSecond | matchesThird) {
                    return __x___x__xx_xx__x_xx_x_._xxxx_xx_____x____xxx_x;
                }
            }
        }
        _x_xxx___x_x__xx__x_xxxx();
        // The snapshot is taken after the first call and before the second. The duplicate check
        // near the end restores exactly this state.
        Ixlerio.____x_x_xxxxxx___x_x.ContainerBox savedState = _xxxxx_______xxxxxxxx_x;
        _x__x_xxxxx_____x__x_x__();
        Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx caret = __x___x__xx_xx__x_xx_x_._x_xx__xxxx__xx_x_xx_x__;
        int lineIndex = caret.__xxx__xxxx_xx_xxxxx_x;
        // For these two inputs the first item on the caret's line that accepts the caret supplies
        // a target, and the caret moves there instead of inserting anything. In that case changed
        // stays false.
        if (text == __x___xxx_xx___x_x_x_x_("t", "") || text == __x___xxx_xx___x_x_x_x_("\u00dd", "ÕO\u0089):")) {
            if (_xx__x_xxxx_x_xx__x___x._xx__xx_xxxx_x_xxxx____x(caret)) {
                foreach (Ixlerio.____x_x_xxxxxx___x_x._x_x_xx_xxx_x_xx__xxx_x_ item in _xx__x_xxxx_x_xx__x___x._x_xxxx_xx__x____xxxxx_x(caret.__xxx__xxxx_xx_xxxxx_x)) {
                    if (item._x__x_xxxxxxx___x_xx_xxx(caret)) {
                        Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx target = item.__x_xxx_x_x___x_;
                        _x_xx_x___x___xxx__x_xxx(target);
                        ____xx_x_x_x____x__xx___(___xx_____xxxxxx_x_xx.___xxxxxx_____xx_xxxx__x, false, true);
                        return __x___x__xx_xx__x_xx_x_._xxxx_xx_____x____xxx_x;
                    }
                }
            }
        }
        // The edge-of-line adjustment only runs when the second flag on the position holder is
        // off, the input is not one of two excluded values and the caret's line passes the check.
        if (!__x___x__xx_xx__x_xx_x_.___xxxxx_x__x_x_xx___xx && text != __x___xxx_xx___x_x_x_x_("\u0091", "") && text != __x___xxx_xx___x_x_x_x_("\u00d2", "߆") && _xx__x_xxxx_x_xx__x___x.___xxxxxx_x_x_xxxxx__(lineIndex)) {
            string lineText = ______xxxxx___xxxx____.____x_xx___x____xxx_x_xx._x_x_xxxxx___x_____x__x(_xxxxx_______xxxxxxxx_x.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x);
            int lineLength = lineText.Length;
            int matchStart, matchEnd;
            Ixlerio.____x_x_xxxxxx___x_x.__xxxx_x_xxxx_x__xx_xx__ trailingMatch = Ixlerio.____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x._xx_xxx_xx_x_x____x__x(lineText, out matchStart, out matchEnd);
            if (trailingMatch != null) {
                // Any match found by this call is left out of the effective line length. For
                // example, a 10-character line whose match is 3 characters long gives lineLength
                // 7, so a caret at offset 7 counts as the end of the line.
                lineLength = lineText.Length - trailingMatch.ToString().Length;
            }
            // At offset 0 the call inserts at the caret and the caret moves one step on, so later
            // insertion happens after what was just added. At the end of the line the caret stays
            // where it is.
            if (caret.__xx___xxxxxx___xx__xxx == 0) {
                if (!text.StartsWith(__x___xxx_xx___x_x_x_x_("\u00e9", ""), StringComparison.OrdinalIgnoreCase) || text.StartsWith(__x___xxx_xx___x_x_x_x_("E\\", "_\u0014¹ëAi\t-"), StringComparison.OrdinalIgnoreCase)) {
                    ____x_x_x_xxx__xxxxx__x(caret, _xx__xx__x_xx____xxx_x._xxxxx_x____xx_xx_x_x_, null);
                    caret = Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx._xx___x_xx_xx__xxx__x__x(caret, 1);
                    changed = true;
                }
            } else if (caret.__xx___xxxxxx___xx__xxx == lineLength) {
                if (!text.EndsWith(__x___xxx_xx___x_x_x_x_("À", ""), StringComparison.OrdinalIgnoreCase) || text.EndsWith(__x___xxx_xx___x_x_x_x_("Àß", "*Á?q!×ú¹î>m"), StringComparison.OrdinalIgnoreCase)) {
                    ____x_x_x_xxx__xxxxx__x(caret, _xx__xx__x_xx____xxx_x._xxxxx_x____xx_xx_x_x_, null);
                    changed = true;
                }
            }
        }
        // If this call on the caret and its partner position returns true, the method stops here,
        // even though changed may already be true from the edge-of-line step.
        if (_xx__x_xxxx_x_xx__x___x._x_xx__x_xx______x_xxxxx(__x___x__xx_xx__x_xx_x_._x_xx__xxxx__xx_x_xx_x__, __x___x__xx_xx__x_xx_x_._x_x_x_xx_xx___x__xx_x_, true, false)) {
            return __x___x__xx_xx__x_xx_x_._xxxx_xx_____x____xxx_x;
        }
        _xxxxx__xx_x_xxx_____x__(__x___xxx_xx___x_x_x_x_("", "nï>¥kÅîÕååâ("), false);
        // The range to clear is taken from the explicit selection pair when the first flag is set,
        // otherwise from the caret pair when the second flag is set, otherwise there is none.
        Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx selectionStart;
        Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx selectionEnd;
        if (__x___x__xx_xx__x_xx_x_._____xxx_x_x_xxx_x__x__x) {
            selectionStart = __x___x__xx_xx__x_xx_x_.____xx_xx___xxx__x____x_;
            selectionEnd = __x___x__xx_xx__x_xx_x_.___xx_xxx___x__xx__xx__;
        } else if (__x___x__xx_xx__x_xx_x_.___xxxxx_x__x_x_xx___xx) {
            selectionStart = __x___x__xx_xx__x_xx_x_._x_xx__xxxx__xx_x_xx_x__;
            selectionEnd = __x___x__xx_xx__x_xx_x_._x_x_x_xx_xx___x__xx_x_;
        } else {
            selectionStart = null;
            selectionEnd = null;
        }
        Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx newCaret = null;
        bool autoChanged = false;
        bool unused;
        // The first branch applies only to non-literal input with the first flag off, the flag on
        // the other object set, the first check passing and the blocking check returning false.
        // Everything else takes the direct deletion path below.
        if (!insertLiterally && !__x___x__xx_xx__x_xx_x_._____xxx_x_x_xxx_x__x__x && ______xxxxx___xxxx____._x_xx___xx_x_x__xxxxx__x && _xx__x_xxxx_x_xx__x___x._x___xx_xxx_xx__x_______(______xxxxx___xxxx____._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_) && !_xx__x_xxxx_x_xx__x___x._xx_x____x_x_xx__x_x____(______xxxxx___xxxx____._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_, ______xxxxx___xxxx____._x__xx__x_xxx_x__x____xx.___x____x_xx__xxx__xx__, out Ixlerio.____x_x_xxxxxx___x_x._x_x_xx_xxx_x_xx__xxx_x_ blockingItem)) {
            if (selectionStart != (Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx)null) {
                // A selection is dealt with by fetching its text together with a state and passing
                // both back to the same object, instead of deleting the range directly.
                string selectionText = ______xxxxx___xxxx____._xx__x_x_x___xxxxxx_xx._x_xx__xx_xxxx_x_xx_x__x(______xxxxx___xxxx____._x__xx__x_xxx_x__x____xx, out Ixlerio.____x_x_xxxxxx___x_x.ContainerBox selectionState, false, false, false);
                ______xxxxx___xxxx____._xx__x_x_x___xxxxxx_xx.___xxx__x____xxx_x_x_x_(______xxxxx___xxxx____, selectionText, selectionState, default(Nullable<int>), default(Nullable<int>), false);
            }
            // Four specific inputs go through the replacement call below unless both line checks
            // allow a plain insertion. With the replacement call, the new caret comes from the
            // state it returns rather than from the insert call.
            if (text == __x___xxx_xx___x_x_x_x_("W", "î\nhû2Êú¬4\u0080l") || text == __x___xxx_xx___x_x_x_x_("¡", "\u0083\u0008(øË«>") || text == Ixlerio.____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x.__x_xxxxx_xx_x_x_x_x_x_x || text == Ixlerio.____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x.__x_xx_x_____xx__xx__x__) {
                if (_xx__x_xxxx_x_xx__x___x.___xxxxxx_x_x_xxxxx__(______xxxxx___xxxx____._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x) && !_xx__x_xxxx_x_xx__x___x.___xx_____xx_x_xxx__x_(______xxxxx___xxxx____._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_, ______xxxxx___xxxx____._x__xx__x_xxx_x__x____xx.___x____x_xx__xxx__xx__)) {
                    newCaret = _xx__x_xxxx_x_xx__x___x._x_________xx_x__xxxx__x(caret, text, _xxxxx_______xxxxxxxx_x, out unused, out autoChanged, false);
                } else {
                    string replacementText = ______xxxxx___xxxx____._xx__x_x_x___xxxxxx_xx.__xxxx___x___x___xx_x___(text, ______xxxxx___xxxx____._x__xx__x_xxx_x__x____xx, out Ixlerio.____x_x_xxxxxx___x_x.ContainerBox replacementState);
                    ______xxxxx___xxxx____._xx__x_x_x___xxxxxx_xx.___xxx__x____xxx_x_x_x_(______xxxxx___xxxx____, replacementText, (Ixlerio.____x_x_xxxxxx___x_x.ContainerBox)null, default(Nullable<int>), default(Nullable<int>), false);
                    newCaret = replacementState.__xxxx__x____xx_xx_x_xx_;
                }
            } else {
                newCaret = _xx__x_xxxx_x_xx__x___x._x_________xx_x__xxxx__x(caret, text, _xxxxx_______xxxxxxxx_x, out unused, out autoChanged, false);
            }
        } else {
            // The range is deleted against the state captured just before the caret moves to its
            // start, and the caret is then adjusted by that same start and end pair.
            if (selectionStart != (Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx)null) {
                Ixlerio.____x_x_xxxxxx___x_x.ContainerBox stateBeforeDelete = _xxxxx_______xxxxxxxx_x;
                _x_xx_x___x___xxx__x_xxx(selectionStart);
                _xx__x_xxxx_x_xx__x___x._xxx_xx_xxxx___x___xx___(selectionStart, selectionEnd, stateBeforeDelete, out unused, false);
                caret = caret._____xxxxx_x__xx___x(selectionStart, selectionEnd);
            }
            // insertLiterally chooses between the two insert calls. Both report whether anything
            // was changed automatically, through autoChanged.
            if (!insertLiterally) {
                newCaret = _xx__x_xxxx_x_xx__x___x._x_________xx_x__xxxx__x(caret, text, _xxxxx_______xxxxxxxx_x, out unused, out autoChanged, false);
            } else {
                newCaret = _xx__x_xxxx_x_xx__x___x._xx__x_x_x__xxx_xx_xxx_(caret, text, _xxxxx_______xxxxxxxx_x, out unused, out autoChanged, false);
            }
        }
        changed = changed || autoChanged;
        // The computed caret passes through this call before it is applied, so the final position
        // can differ from the one the insert returned.
        newCaret = ______xxxxx___xxxx____.__x_xx__x_xx_xxx_xxx_xx_(newCaret, __x_x_____xxx_xx_xxx__x_._x_x______xxx_x_____x_x, __xx_x_xx_xx_x_xxxxxx_x, false, false, false);
        _x_xx_x___x___xxx__x_xxx(newCaret);
        __x___x__xx_xx__x_xx_x_.__xx__xx__x_x_x____x_xx = true;
        _x_xx_x_x___xx_xxx_xx_(__x___xxx_xx___x_x_x_x_("ÃÿëúÔÙàÞº½\u0082²®\u0089\u008D\u0090\u0093lnCrr@OGS.&", "Ó¦ÍB.Cx"));
        _x_x_x__xxxx_xx__xxxx_x_._xxxxxx_xx_x_x_xx_xxxxxx = true;
        ____xxxx__xx_______x_x__();
        if (______xxxxx___xxxx____.___xx_xxx_x_x_xx____) {
            // If any entry reports a count above 1, the whole edit is undone: the state is
            // restored from savedState and the method calls itself with the last character
            // dropped. For example, "abc" retries as "ab", then as "a", and a one-character input
            // returns the earlier caret. The recursion ends because each call is one character
            // shorter.
            foreach (_x___x_____x__xxxx____xx<__xxxxx___xx_x_x___x_xx> entry in ___x_x__x_xx___x___xx___(0, false, -1)) {
                if (entry.__x__x_xxx___xxx_____x__ > 1) {
                    changed = true;
                    _xx__x_xxxx_x_xx__x___x.___xxxxx__x____x__x_x(_xxxxx_______xxxxxxxx_x, __x_xxx_xxx_____xxxxxx__);
                    __x___x__xx_xx__x_xx_x_._x_xxx_xx_x__x_xx_xxxxxx(savedState);
                    _xx__x_xxxx_x_xx__x___x.___xxxxx__x_x__xxx_____();
                    if (text.Length > 1) {
                        // The same variable receives both out results of the recursive call, so
                        // its flags are discarded. On this path only changed is reported as true.
                        return _xx_x_xx_x_xxx_x_x__x__x(text.Substring(0, text.Length - 1), out unused, out unused, false);
                    }
                    return caret;
                }
            }
        }
        if (___x_xxx__x__x_xx_x___x.__x___x__x__xx_x__xx___) {
            ___x__xx_____x_x______x_(_xxxxx_______xxxxxxxx_x, false, true);
        }
        if (!insertLiterally) {
            // A non-null result means the entered text is to be replaced. autoReplaced is also
            // raised explicitly, whatever the call reported.
            string replacement = _x_xx___xxxx____xxx__xx_(text, _xxxxx_______xxxxxxxx_x, out _, out autoReplaced);
            if (replacement != null) {
                changed = true;
                autoReplaced = true;
                Stack<string> pendingInput = new Stack<string>();
                // Pending items are drained and recorded before the replacement is written. The
                // stack then feeds them back in reverse order afterwards.
                while (_xx__x_xxxx_x_xx__x___x._x__x_x__xx_xx_xx__xx) {
                    string pending = _xx__x_xxxx_x_xx__x___x._xxx____xxx_x___xxxxxx_x;
                    _x_xx_x_x___xx_xxx_xx_(pending);
                    pendingInput.Push(pending);
                }
                // For this one composed replacement, the text is written starting before the caret
                // by the marker's length. What ends up selected is the inner part, which skips two
                // characters at each end: with replaceStart at offset 5 and a 10-character
                // replacement, offsets 7 to 13 are selected.
                if (replacement == __x___xxx_xx___x_x_x_x_("°¿", "¡\u0099\nOªtÏ£\u00899³NN") + Ixlerio.____x_x_xxxxxx___x_x._xxxxxxx_______x_xx_.__xx_xx___x___x_xxx___x + __x___xxx_xx___x_x_x_x_("%,", "£´\u0099\u000FF&ÕláBHt")) {
                    string marker = __x___xxx_xx___x_x_x_x_("u\u0014k\u001A", "æÁ.Rèð.bMÆ");
                    Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx replaceStart = new Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx(__x___x__xx_xx__x_xx_x_._x_xx__xxxx__xx_x_xx_x__.__xxx__xxxx_xx_xxxxx_x, __x___x__xx_xx__x_xx_x_._x_xx__xxxx__xx_x_xx_x__.__xx___xxxxxx___xx__xxx - marker.Length);
                    Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx selectStart = new Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx(__x___x__xx_xx__x_xx_x_._x_xx__xxxx__xx_x_xx_x__.__xxx__xxxx_xx_xxxxx_x, replaceStart.__xx___xxxxxx___xx__xxx + 2);
                    Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx selectEnd = new Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx(__x___x__xx_xx__x_xx_x_._x_xx__xxxx__xx_x_xx_x__.__xxx__xxxx_xx_xxxxx_x, replaceStart.__xx___xxxxxx___xx__xxx + replacement.Length - 2);
                    ___x___x_x____xxxxxxx_xx(replacement, replaceStart, __x___x__xx_xx__x_xx_x_._x_xx__xxxx__xx_x_xx_x__, out unused, false);
                    ______xxxxx___xxxx____._xxxx___xxxxx____xx_x__x(selectStart, selectEnd, true);
                } else {
                    // Every other replacement covers the line from offset 0 up to the caret.
                    ___x___x_x____xxxxxxx_xx(replacement, new Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx(__x___x__xx_xx__x_xx_x_._x_xx__xxxx__xx_x_xx_x__.__xxx__xxxx_xx_xxxxx_x, 0), __x___x__xx_xx__x_xx_x_._x_xx__xxxx__xx_x_xx_x__, out unused, false);
                }
                while (pendingInput.Count > 0) {
                    _xxxxx__xx_x_xxx_____x__(pendingInput.Pop(), false);
                }
            }
        }
        // This final call runs on every path that gets this far. newCaret is returned as computed,
        // even if a later replacement has moved the position holder.
        ______x___x_xx__xxxx_xx_(false, true);
        return newCaret;
    }
}
}
