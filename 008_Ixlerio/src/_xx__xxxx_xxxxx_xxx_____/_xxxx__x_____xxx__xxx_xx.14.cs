/*
 * Applies a typed string at the caret of the sheet and returns a position for the caller to keep
 * in view. Early checks can refuse the edit and return Start unchanged. Table-line inputs may
 * instead follow a link or add a padding item at a row edge. Otherwise any selection is removed
 * and the text is replaced, either directly or through the current item's name handling.
 * Afterwards the method snaps the kept position, raises state flags and retries without the last
 * character when a flow entry repeats. It may then insert multiline content, with the two out
 * flags reporting a change and a multiline insert.
 */
using System;
using System.Collections.Generic;
using Ixlerio._x__xx__xx__x_x___xx_x_x;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____;

public partial class _xxxx__x_____xxx__xxx_xx : IIxlerioSheet, IDisposable
{
    /// <summary>
    /// The optional flag switches replacement to ReplaceParagraphText and skips both the item-name
    /// branch and the multiline step.
    /// </summary>
    public ____xxx_xx__x_x__xxx____ _x_xx__x_x_xxx___x_xxx__(string _x_xxxxx___x__x______xx_, out bool __xxxx_x___xx____xxxx_, out bool _xxx___xx__x_xx__x_xxx_, bool _xxxx____x_x__x__x_x___ = false)
    {
        // Both outs start false so each early return below reports no change.
        __xxxx_x___xx____xxxx_ = false;
        _xxx___xx__x_xx__x_xxx_ = false;

        // The item check and the three line-parser checks each return Start, which leaves the text
        // untouched.
        if (___x_xxx___xxx_x_x___x__.__x_____xxxxxxx__x__x__)
        {
            if (__x__x_x__xx_x_xx__x_(__x__xxx_________x__x_xx))
            {
                return ___xx_xxx_xx_x_xx_x_x__x.Start;
            }

            // NOTE: When sheet is soft-locked and current sheet is new, we need to allow flows.
            bool isNewSheetFlow =
                _x_xxxxx___x__x______xx_ == _________xx_x_x__x__x__x("\u0098", "") ||
                _x_xxxxx___x__x______xx_ == _________xx_x_x__x__x__x("æ", "²wÐñc\u0012X\u00199");

            // The three predicates all read the same line, the one at Start. A match on any of
            // them blocks the edit unless the input is one of the two new-sheet strings.
            if (__xx____x__x__xx_xxxx__ && !isNewSheetFlow)
            {
                bool firstBlock =
                    MarkdownLineParser.IsHorizontalRule(___x_xxx___xxx_x_x___x__.GetLineText(
                        ___xx_xxx_xx_x_xx_x_x__x.Start.Line));
                bool secondBlock =
                    MarkdownLineParser.____x_x___xxxxx_x_x__x_(___x_xxx___xxx_x_x___x__.GetLineText(
                        ___xx_xxx_xx_x_xx_x_x__x.Start.Line));
                bool thirdBlock = MarkdownLineParser._x_xxx_xx_xx__x__x_xxxx(___x_xxx___xxx_x_x___x__.GetLineText(
                    ___xx_xxx_xx_x_xx_x_x__x.Start.Line));

                if (firstBlock || secondBlock || thirdBlock)
                {
                    return ___xx_xxx_xx_x_xx_x_x__x.Start;
                }
            }
        }

        _x_xx_x_xxxx_xxx__x___x_();
        // prevTopItem is captured between the two calls so that the duplicate-flow path below can
        // restore it.
        var prevTopItem = __x__xxx_________x__x_xx;
        ____x____xx___xxx_xx_x_();

        ____xxx_xx__x_x__xxx____ caret = ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x;
        var caretRow = caret.Line;
        // For these two inputs, a caret inside a link on a table line hands the link's name to
        // __x_xx_xxx___x__x_xxx_x and returns without inserting anything. The first link that
        // contains the caret wins.
        if (_x_xxxxx___x__x______xx_ == _________xx_x_x__x__x__x("\u001B", "\u008Bþ²Ø,þ\\¬xø") ||
            _x_xxxxx___x__x______xx_ == _________xx_x_x__x__x__x("2", "åDv\u0097ø;"))
        {
            if (___x_xxx___xxx_x_x___x__.IsInTableLine(caret))
            {
                foreach (var link in ___x_xxx___xxx_x_x___x__._____xxx____xx_____x_x(
                             caret.Line))
                {
                    if (link.____xxx_xxxx___xx_____x(caret))
                    {
                        var linkShName = link.__xx__xx__xx_xxx__xx_x__;
                        __x_xx_xxx___x__x_xxx_x(linkShName);
                        _xxxx_xxxxxx_x__xxx_x__x(_xx_x_________xx__x_.__x___xxxxxx_x_________x, false, true);
                        return ___xx_xxx_xx_x_xx_x_x__x.Start;
                    }
                }
            }
        }

        // The padding logic only runs when ___xxx_x_x_xx_x__xx___ is false, the input is neither
        // of the two excluded strings, and the caret row is a table line.
        if (
            !___xx_xxx_xx_x_xx_x_x__x.___xxx_x_x_xx_x__xx___ && 
            _x_xxxxx___x__x______xx_ != _________xx_x_x__x__x__x("\u0013", "") &&
            _x_xxxxx___x__x______xx_ != _________xx_x_x__x__x__x("ã", "bÅqPZ×µ") &&
            ___x_xxx___xxx_x_x___x__.IsTableLine(caretRow)
        )
        {
            string shAlias = __xx_xx___xx_x__xx__x_x_._x__x_x____xxxx__x_xxxxx.GetLineText(
                __x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx.Line);
            // shAliasLen is the row's text length minus any parsed block label. For example, a
            // 20-character line with a 6-character label gives 14, so the edge test below ignores
            // the label.
            int shAliasLen = shAlias.Length;
            MarkdownBlockLabel idSaveInfo = MarkdownLineParser._x__x__x__xxxxx___xx_x_x(shAlias, out _, out _);
            if (idSaveInfo is not null)
            {
                shAliasLen = shAlias.Length - idSaveInfo.ToString()!.Length;
            }

            // At column 0 an item goes in before the caret, unless the input starts with the first
            // prefix and not the second. The caret is then moved by 1 so the replacement lands
            // after that item.
            if (caret.Column == 0)
            {
                if (!_x_xxxxx___x__x______xx_.StartsWith(_________xx_x_x__x__x__x("\u001F", "K-o{\u0081"), StringComparison.OrdinalIgnoreCase) ||
                    _x_xxxxx___x__x______xx_.StartsWith(_________xx_x_x__x__x__x(" ÿ", ""), StringComparison.OrdinalIgnoreCase))
                {
                    __x__x__xx_x_xxxx_xxx(caret, __x_x_xxxxxxxx_xxxxxx___._x_x_x_x_x_xx_xx_xx_x__x, null);
                    caret = ____xxx_xx__x_x__xxx____.__xxxxx____xxx__x____(caret, 1);
                    __xxxx_x___xx____xxxx_ = true;
                }
            }
            else if (caret.Column == shAliasLen)
            {
                if (!_x_xxxxx___x__x______xx_.EndsWith(_________xx_x_x__x__x__x("i", "¥R üCI¨öCË6ÓFK"), StringComparison.OrdinalIgnoreCase) ||
                    _x_xxxxx___x__x______xx_.EndsWith(_________xx_x_x__x__x__x("Ùð", ""), StringComparison.OrdinalIgnoreCase))
                {
                    __x__x__xx_x_xxxx_xxx(caret, __x_x_xxxxxxxx_xxxxxx___._x_x_x_x_x_xx_xx_xx_x__x, null);
                    __xxxx_x___xx____xxxx_ = true;
                }
            }
        }
        // When this check on the caret and the second position succeeds, nothing is inserted.
        if (___x_xxx___xxx_x_x___x__.___x_x__x____x___x____x_(
                ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x, ___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx, true, false))
        {
            return ___xx_xxx_xx_x_xx_x_x__x.Start;
        }

        _xx__xxx__x__x_x_xxxx_x_(_________xx_x_x__x__x__x("", "õ9)fÒ"), false);

        // The first flag picks one stored pair of positions, and the second uses the caret and
        // _xx____________x_____xxx. When neither is set, both values stay null and no selection is
        // removed.
        ____xxx_xx__x_x__xxx____? selStart =
            ___xx_xxx_xx_x_xx_x_x__x._x_x______xx_xxxxx____x
                ? ___xx_xxx_xx_x_xx_x_x__x.____x_x_x__x____xxx___x
                : ___xx_xxx_xx_x_xx_x_x__x.___xxx_x_x_xx_x__xx___
                    ? ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x
                    : null;
        ____xxx_xx__x_x__xxx____? selEnd =
            ___xx_xxx_xx_x_xx_x_x__x._x_x______xx_xxxxx____x
                ? ___xx_xxx_xx_x_xx_x_x__x.______x__x__x____x____x_
                : ___xx_xxx_xx_x_xx_x_x__x.___xxx_x_x_xx_x__xx___
                    ? ___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx
                    : null;
        ____xxx_xx__x_x__xxx____? l_topShToPreserve = null;
        // l_changed is filled by whichever ReplaceText or ReplaceParagraphText call runs and is
        // merged into the first out below.
        bool l_changed = false;

        // This branch needs non-paragraph mode, the first selection flag clear and three
        // conditions on the current item's position.
        if (!_xxxx____x_x__x__x_x___ && 
            !___xx_xxx_xx_x_xx_x_x__x._x_x______xx_xxxxx____x &&
            __xx_xx___xx_x__xx__x_x_.__xx_____xxxx_x_xxx___x_ && 
            ___x_xxx___xxx_x_x___x__._x_xxxxxx__xxx_xxx__x_x_(__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx) &&
            !___x_xxx___xxx_x_x___x__._xxx____xx_xxx__xxx_xxx_(__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx,
                __xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_,
                out _)
           )
        {
            if (selStart != null)
            {
                // When a selection exists, the item's name is resolved and passed back to the
                // handler before anything is inserted.
                var typeShName = __xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx.___xxx__xxxx__xxxxxxxx_(
                    __xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx, out var typeShItem,
                    false, false, false);
                __xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx._x_x___xxxxxxx_x_xxx_x_x(__xx_xx___xx_x__xx__x_x_, typeShName, typeShItem);
            }

            // For these four inputs, a table line that fails the __x_x_____ test gets a plain
            // ReplaceText. In every other case the name handler produces shLink, and its Start
            // becomes the position to keep.
            if (_x_xxxxx___x__x______xx_ == _________xx_x_x__x__x__x("a", "") ||
                _x_xxxxx___x__x______xx_ == _________xx_x_x__x__x__x("\u000C", "³*ªx²¤á") ||
                _x_xxxxx___x__x______xx_ == MarkdownLineParser._x_x_x_x__x__x__x_xx____ ||
                _x_xxxxx___x__x______xx_ == MarkdownLineParser.__x__x_x___xxxx__x___x_)
            {
                if (___x_xxx___xxx_x_x___x__.IsTableLine(__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Line) &&
                    !___x_xxx___xxx_x_x___x__.__x_x_____x______x_x_x_(__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx,
                        __xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_)
                   )
                {
                    l_topShToPreserve = ___x_xxx___xxx_x_x___x__.ReplaceText(caret, _x_xxxxx___x__x______xx_, __x__xxx_________x__x_xx, out _, out l_changed);
                }
                else
                {
                    var shName = __xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx._____x_x__x_x_x_xxx_x___(
                        _x_xxxxx___x__x______xx_, __xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx, out var shLink);

                    __xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx._x_x___xxxxxxx_x_xxx_x_x(__xx_xx___xx_x__xx__x_x_, shName);
                    // shLink is asserted non-null, so the handler must always supply it on this
                    // path.
                    l_topShToPreserve = shLink!.Start;
                }
            }
            else
            {
                l_topShToPreserve = ___x_xxx___xxx_x_x___x__.ReplaceText(caret, _x_xxxxx___x__x______xx_, __x__xxx_________x__x_xx, out _, out l_changed);
            }
        }
        else
        {
            if (selStart != null)
            {
                // orgShToSave is read before __x_xx_xxx___x__x_xxx_x moves things to selStart. The
                // deletion therefore receives the original item.
                var orgShToSave = __x__xxx_________x__x_xx;
                __x_xx_xxx___x__x_xxx_x(selStart);
                ___x_xxx___xxx_x_x___x__.DeleteText(
                    selStart, selEnd!, orgShToSave,
                    out _);
                // The caret is shifted by the deleted range so that the replacement happens where
                // the selection was.
                caret = caret._x_xx_xxxxx_xxxx_xxxxx_(selStart, selEnd!);
            }

            if (!_xxxx____x_x__x__x_x___)
            {
                l_topShToPreserve = ___x_xxx___xxx_x_x___x__.ReplaceText(caret, _x_xxxxx___x__x______xx_, __x__xxx_________x__x_xx, out _, out l_changed);
            }
            else
            {
                l_topShToPreserve = ___x_xxx___xxx_x_x___x__.ReplaceParagraphText(caret, _x_xxxxx___x__x______xx_, __x__xxx_________x__x_xx, out _, out l_changed);
            }
        }

        // The |= keeps true from the padding step even when the replacement itself reports no
        // change.
        __xxxx_x___xx____xxxx_ |= l_changed;

        // The kept position is snapped with __xxx_x_x_x_xx__xx__xx_ before being applied.
        l_topShToPreserve = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(l_topShToPreserve, PositionSnapMode.__xxx_x_x_x_xx__xx__xx_, __xx____x__x__xx_xxxx__);
        __x_xx_xxx___x__x_xxx_x(l_topShToPreserve);

        ___xx_xxx_xx_x_xx_x_x__x.__x_xxx_x__xxx__x_x_xxx = true;

        _________x_x_xxx________(_________xx_x_x__x__x__x("0îôëçè÷ÏÉÌí£½¸º\u0081\u0080\u009E\u0090\u00ADcaqxV@_Y", "\u0006tÖ(S#¬Kx\u009DDþ"));

        ___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
        __x_x_x___x__xxx___xxxx_();

        // $$$feat prevent duplicate flow calls e.g. `Flow:AbC|DEf|AbC`

        if (__xx_xx___xx_x__xx__x_x_._xx______xxx___x_xxx_x_)
        {
            // A count above 1 marks a repeated flow entry. The edit is rolled back through the two
            // calls, prevTopItem is restored, and the input is retried without its last character.
            // "abc" retries as "ab", then as "a", and a one-character input returns the caret.
            foreach (var flowEntry in _xxx__xxx__xx_xxxx_x__xx(0, false, -1))
            {
                if (flowEntry.___xx_xxx_x_xx__xxxxxx_x > 1)
                {
                    __xxxx_x___xx____xxxx_ = true;
                    ___x_xxx___xxx_x_x___x__._x__x__xxxx__xxx_____(__x__xxx_________x__x_xx, __xx____xxx_x_xxxxxxx_xx);

                    ___xx_xxx_xx_x_xx_x_x__x._x_xxx_x____xx__x__xx_xx(prevTopItem);
                    ___x_xxx___xxx_x_x___x__.____________x_xx___x_x();

                    if (_x_xxxxx___x__x______xx_.Length > 1)
                    {
                        // The recursive call uses the default optional flag and discards its outs.
                        // The outer first out stays true and the second stays false.
                        return _x_xx__x_x_xxx___x_xxx__(_x_xxxxx___x__x______xx_.Substring(0, _x_xxxxx___x__x______xx_.Length - 1),
                            out _, out _);
                    }

                    return caret;
                }
            }
        }

        if (MarkdownParserSettings.___xxx___x_xxx____x_xx_)
        {
            _____xxxx_x____xxx_x__(__x__xxx_________x__x_xx, false, true);
        }

        if (!_xxxx____x_x__x__x_x___)
        {
            // The helper returns null when there is no multiline content, and its last out fills
            // the second out of this method.
            string? l_multilineContentToPass =
                _xx_x_x_xxxxxxxx______xx(
                    _x_xxxxx___x__x______xx_, __x__xxx_________x__x_xx, out _,
                    out _xxx___xx__x_xx__x_xxx_);
            if (l_multilineContentToPass is not null)
            {
                __xxxx_x___xx____xxxx_ = true;
                _xxx___xx__x_xx__x_xxx_ = true;

                // Temporarily clear out potentially existing multiline
                // contents to add the contents over them:

                var l_toClear = new Stack<string>();

                // Items are drained while the flag holds, each passed to _________x_x_xxx________
                // and pushed. They are popped in reverse order at the end, so the first one
                // cleared is the last one handed back.
                while (___x_xxx___xxx_x_x___x__._xxx_x___x_x_xx__xx__x_x)
                {
                    var shToClear = ___x_xxx___xxx_x_x___x__.__x_x__xx_x_x_xxxxxx__x_;
                    _________x_x_xxx________(shToClear!);
                    l_toClear.Push(shToClear!);
                }

                // For this composed content, the insert starts the marker's length before the
                // caret on the caret line. The selection then excludes two characters at each end:
                // content of length 10 at column 8 selects columns 10 to 16.
                if (l_multilineContentToPass ==
                    _________xx_x_x__x__x__x("£ª", "") + _xx_xx_x_x__x__xx_xx_xx.___x_x_xxx_xxxxx_x + _________xx_x_x__x__x__x("ÅÌ", "ÁÎýSB\u0091"))
                {
                    string marker = _________xx_x_x__x__x__x("Ü£Ò±", "/sÓ\n\u0007ù\u0018¥\"È");
                    var insertAt = new ____xxx_xx__x_x__xxx____(
                        ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x.Line,
                        ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x.Column - marker.Length);
                    var selectFrom = new ____xxx_xx__x_x__xxx____(
                        ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x.Line,
                        insertAt.Column + 2);
                    var selectTo = new ____xxx_xx__x_x__xxx____(
                        ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x.Line,
                        insertAt.Column + l_multilineContentToPass.Length - 2);
                    ___xxxx__xx__x____xx_x(l_multilineContentToPass, insertAt, ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x, out _, false);
                    __xx_xx___xx_x__xx__x_x_._x___xxx______xx_x_xx__x(selectFrom, selectTo, true);
                }
                else
                {
                    // Any other content is inserted from column 0 of the caret line up to the
                    // caret.
                    ___xxxx__xx__x____xx_x(
                        l_multilineContentToPass,
                        new ____xxx_xx__x_x__xxx____(___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x.Line, 0),
                        ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x, out _, false);
                }

                while (l_toClear.Count > 0)
                {
                    _xx__xxx__x__x_x_xxxx_x_(l_toClear.Pop(), false);
                }
            }
        }

        _x__x_x_x_____x___x___x(false, true);

        // The null-forgiving operator relies on every branch above having assigned the kept
        // position.
        return l_topShToPreserve!;
    }
}
