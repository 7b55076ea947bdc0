/*
 * Applies a single edit or navigation string, named action, to the document at the caret and
 * returns the caret position that results. The method ___x__x__x_x_xx_x_xxx first checks early
 * exits that return the current position unchanged. It then may adjust the caret at the row's
 * edges, builds the new position through __xx__x_xxx______x_xx___ or a content rewrite, and moves
 * the caret there. A later pass may undo the step and retry recursively with a shorter action.
 * Last, it handles a navigation string by inserting it while parked items are taken off and put
 * back in reverse order. The out flag changed is raised by each step that alters content, and
 * navigated is set only by the navigation step.
 */
using System;
using System.Collections.Generic;


namespace Ixlerio.belretec
{
    public partial class ___xx____xxxxx_x__xx_xx : IIxlerioSheet, IDisposable
    {
        public Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition ___x__x__x_x_xx_x_xxx(string action, out bool changed, out bool navigated)
        {
            // Both out flags start false, so every early return below reports no change and no
            // navigation.
            changed = false;
            navigated = false;
            if (__xx__x_xxx______x_xx___.__x_xxx___x__x_x_xxx__x)
            {
                if (__x_x_xxxxxx_x_xxx___xx)
                {
                    return _x_x______x____x_xx___x_._x____x_xxxx_xx_xx____x_;
                }
                var isExempt = action == __xx_xxx_x__x__xxx__x_("\u0088", "\r\u0096¼%vm^Ýþ\u0096")
                    || action == __xx_xxx_x__x__xxx__x_("\t", "");
                if (__xxxx__xxx_x_x___xxx_ && !isExempt)
                {
                    var first = Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__._x_xx_x_x_x__x__xx__xxxx(__xx__x_xxx______x_xx___._xxx_xxxxxxxxxx_xxxxxx_x(_x_x______x____x_xx___x_._x____x_xxxx_xx_xx____x_.__xxx_x___x____x_xxxx));
                    var second = Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__.__xxx___xxx_x_x__x_xxx_(__xx__x_xxx______x_xx___._xxx_xxxxxxxxxx_xxxxxx_x(_x_x______x____x_xx___x_._x____x_xxxx_xx_xx____x_.__xxx_x___x____x_xxxx));
                    var third = Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__.__xx____x_xxxx_xx__x__x(__xx__x_xxx______x_xx___._xxx_xxxxxxxxxx_xxxxxx_x(_x_x______x____x_xx___x_._x____x_xxxx_xx_xx____x_.__xxx_x___x____x_xxxx));
                    if (first | second | third)
                    {
                        return _x_x______x____x_xx___x_._x____x_xxxx_xx_xx____x_;
                    }
                }
            }
            ____xxxx__xxxx____xxx__();
            Ixlerio._xx_xxx__x_x____x__xx_xx.__xx_x___x____xx__x__xx curCell = ______x_xx____xxx_x__x_x;
            ___xxxxx__xx__x___x_xxx_();
            Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition ce = _x_x______x____x_xx___x_._x__x_xx_x__xx_x__xxx___;
            var row = ce.__xxx_x___x____x_xxxx;


            // For these two actions, the first entry on the caret's row that matches ce moves the
            // caret to that entry's position and ends the method.
            if (action == __xx_xxx_x__x__xxx__x_("U", "?ýî,u")
                || action == __xx_xxx_x__x__xxx__x_("Õ", "{&1\rã\u000Bïè\u008C-Äï\n'äû"))
            {
                if (__xx__x_xxx______x_xx___._xx__x_x___x_x_x__xxx_xx(ce))
                {
                    foreach (Ixlerio._xx_xxx__x_x____x__xx_xx.__xxxx_x______x__xx___x rs in __xx__x_xxx______x_xx___._x_xx_xxxx_x_xx___xxxxx(ce.__xxx_x___x____x_xxxx))
                    {
                        if (rs._x_xxxxx__xxx_xx_xxx__xx(ce))
                        {
                            Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition rt = rs._x_x_xx__xx___xx__x___;
                            __xx___x__x_x____xxxxxxx(rt);
                            ___xxx__x____x_xxxxxx_(__x__x_x__x_x__x_____._____x__x_xx_____x___xx_, false, true);
                            return _x_x______x____x_xx___x_._x____x_xxxx_xx_xx____x_;
                        }
                    }
                }
            }

            // Edge handling at the row boundaries: column 0 and the end of the row's meaningful
            // text.
            if (!_x_x______x____x_xx___x_._x_____x__xxxx____x_x__
                && (action != __xx_xxx_x__x__xxx__x_("\u000F", ""))
                && (action != __xx_xxx_x__x__xxx__x_("\u0017", ""))
                && __xx__x_xxx______x_xx___.__xx____xx__xxxx__x___x(row)
                )
            {
                var originalText = _xx___xxx_x_____x_xx__x_.__xx__x_x_x_x_xx__x_x._xxx_xxxxxxxxxx_xxxxxx_x(______x_xx____xxx_x__x_x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx);
                // textPosition is the text length minus the length of the cleared part, when one
                // exists. For example, a 10-character row whose cleared value prints as 3
                // characters gives 7. When cleared is null, the full length is used.
                var textPosition = originalText.Length;
                Ixlerio._xx_xxx__x_x____x__xx_xx.__x_x___x_x_xx_x___x__x cleared = Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__.__x___xx_x_xx__xxx___xx_(originalText, out int good, out int bad);
                if (cleared != null)
                {
                    textPosition = originalText.Length - cleared.ToString().Length;
                }

                // At column 0, the action is applied through _xx___xxx__x____x_x_x___ and ce then
                // advances one column, so the main step below works past the inserted item. This
                // happens unless the action starts with the first prefix and not the second.
                if (ce._____x_x_xx____x____x___ == 0)
                {
                    if (!action.StartsWith(__xx_xxx_x__x__xxx__x_("ö", "WPumÜq¶\u008A"), StringComparison.OrdinalIgnoreCase)
                        || action.StartsWith(__xx_xxx_x__x__xxx__x_("±\u0088", "§A¾F\u009BG`}<E\u000EE_"), StringComparison.OrdinalIgnoreCase))
                    {
                        _xx___xxx__x____x_x_x___(ce, __x_xxxx__x_xx______._x_xx___x__xxxxxxxx_, null);
                        ce = Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition._____xxx__xxxxx__xxx__x_(ce, 1);
                        changed = true;
                    }
                }
                else if (ce._____x_x_xx____x____x___ == textPosition)
                {
                    if (!action.EndsWith(__xx_xxx_x__x__xxx__x_("Ø", "\u009C7oa¡÷y"), StringComparison.OrdinalIgnoreCase)
                        || action.EndsWith(__xx_xxx_x__x__xxx__x_("Ðï", ""), StringComparison.OrdinalIgnoreCase))
                    {
                        _xx___xxx__x____x_x_x___(ce, __x_xxxx__x_xx______._x_xx___x__xxxxxxxx_, null);
                        changed = true;
                    }
                }
            }

            // When this check on the two held positions returns true, the method stops here with
            // the current position.
            if (__xx__x_xxx______x_xx___._xx_xxx_x_______xxx_____(_x_x______x____x_xx___x_._x__x_xx_x__xx_x__xxx___, _x_x______x____x_xx___x_._x_x__xxxx_x_____xxx____, true, false))
            {
                return _x_x______x____x_xx___x_._x____x_xxxx_xx_xx____x_;
            }

            ___x_______x_xxx_xx___xx(__xx_xxx_x__x__xxx__x_("ÒÌÚÕÅÊ\u0091©«®³\u008D\u009F\u009A\u009Cfe}}rMCS^0\"=7", ""), false);
            Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition oldCell, oldLongTapCell;
            // oldCell and oldLongTapCell come from whichever of the two flags holds, with the
            // first taking precedence. They stay null when neither holds, and that skips the
            // restore steps below.
            if (_x_x______x____x_xx___x_.__x__x____x_xxxxx_xx___)
            {
                oldCell = _x_x______x____x_xx___x_._x______xxxxx_xxxx_x__x_;
                oldLongTapCell = _x_x______x____x_xx___x_._____xxx__xxx_x_xx_x___x;
            }
            else if (_x_x______x____x_xx___x_._x_____x__xxxx____x_x__)
            {
                oldCell = _x_x______x____x_xx___x_._x__x_xx_x__xx_x__xxx___;
                oldLongTapCell = _x_x______x____x_xx___x_._x_x__xxxx_x_____xxx____;
            }
            else
            {
                oldCell = null;
                oldLongTapCell = null;
            }
            Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition newCe = null;
            var entryChanged = false;
            Ixlerio._xx_xxx__x_x____x__xx_xx.__xxxx_x______x__xx___x oldList;
            if (!_x_x______x____x_xx___x_.__x__x____x_xxxxx_xx___
                && _xx___xxx_x_____x_xx__x_._x_x__x_x_x__x____xx__x_
                && __xx__x_xxx______x_xx___._____xxx__xx_xx_xxx____x(_xx___xxx_x_____x_xx__x_._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_)
                && !__xx__x_xxx______x_xx___._x_xx___xx_xx__x_x__x__(_xx___xxx_x_____x_xx__x_._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, _xx___xxx_x_____x_xx__x_._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__, out oldList)
                )
            {

                if (oldCell != null)
                {
                    // The full text is rebuilt and written back before the action is applied, so
                    // the action runs on current content.
                    var fullText = _xx___xxx_x_____x_xx__x_._xxx_xxx_xx___xx____x.___x_xxxxx_x___xx_______(_xx___xxx_x_____x_xx__x_._xx_xxx_x__xx_x__x_x___x, out Ixlerio._xx_xxx__x_x____x__xx_xx.__xx_x___x____xx__x__xx amended, false, false, false);
                    _xx___xxx_x_____x_xx__x_._xxx_xxx_xx___xx____x.____xx____x_x___x_x_xxx_(_xx___xxx_x_____x_xx__x_, fullText, amended);
                }

                // These four action values get special handling: they go through the normal path
                // only when the row check passes and the second check fails.
                if (action == __xx_xxx_x__x__xxx__x_("~", "8'\u00ADgø\u0099.3")
                    || action == __xx_xxx_x__x__xxx__x_("·", "Åc\u0086\u000B¤/ÍnÉb\u000E³")
                    || action == Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__._xx___xx_xxxxxx__x____xx
                    || action == Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__._x_x_xxx__x__x__x_x_xxx)
                {
                    if (__xx__x_xxx______x_xx___.__xx____xx__xxxx__x___x(_xx___xxx_x_____x_xx__x_._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx)
                        && !__xx__x_xxx______x_xx___.____xxx__x___x__xxxx_x_x(_xx___xxx_x_____x_xx__x_._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, _xx___xxx_x_____x_xx__x_._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__))
                    {
                        newCe = __xx__x_xxx______x_xx___.__xxx____xx__xxx__xxxxx(ce, action, ______x_xx____xxx_x__x_x, out var isCursorSelectionChanged, out entryChanged, false);
                    }
                    else // a replacement must be validated again to clean up the content
                    {
                        var newContent = _xx___xxx_x_____x_xx__x_._xxx_xxx_xx___xx____x._x__x_x_xx____xxx___xxx(action, _xx___xxx_x_____x_xx__x_._xx_xxx_x__xx_x__x_x___x, out Ixlerio._xx_xxx__x_x____x__xx_xx.__xx_x___x____xx__x__xx fixed10);
                        _xx___xxx_x_____x_xx__x_._xxx_xxx_xx___xx____x.____xx____x_x___x_x_xxx_(_xx___xxx_x_____x_xx__x_, newContent, (Ixlerio._xx_xxx__x_x____x__xx_xx.__xx_x___x____xx__x__xx)null);
                        // The new caret comes from the position held by the rewrite result
                        // fixed10, not from ce.
                        newCe = fixed10._x___xxx__x____xxx___xxx;
                    }
                }
                else
                {
                    newCe = __xx__x_xxx______x_xx___.__xxx____xx__xxx__xxxxx(ce, action, ______x_xx____xxx_x__x_x, out var isCursorSelectionChanged_notused, out entryChanged, false);
                }
            }
            else
            {

                if (oldCell != null)
                {
                    var __curCell = ______x_xx____xxx_x__x_x;
                    __xx___x__x_x____xxxxxxx(oldCell);
                    __xx__x_xxx______x_xx___._x_xxxx_xxx_x_xxxxx_xx(oldCell, oldLongTapCell, __curCell, out var impossible, false);
                    ce = ce._xx_x___x_xx___xxxx__xx(oldCell, oldLongTapCell);
                }
                newCe = __xx__x_xxx______x_xx___.__xxx____xx__xxx__xxxxx(ce, action, ______x_xx____xxx_x__x_x, out _, out entryChanged, false);

            }

            // The OR keeps a true set by the edge handling even when the entry step reports no
            // change.
            changed = changed | entryChanged;
            // The position from the branches above is passed through one more adjustment before
            // the caret moves to it.
            newCe = _xx___xxx_x_____x_xx__x_.__xx_xx__x_xxx_x__x__(newCe, _x_x__xx__xxxxx_____x__x.___xx____x_xx___x_x____x, __xxxx__xxx_x_x___xxx_, false, false, false);
            __xx___x__x_x____xxxxxxx(newCe);
            _x_x______x____x_xx___x_.______xx_xxxx_xx_x_xxxx_ = true;
            ___x_x_xx___x___xxxx__x_(__xx_xxx_x__x__xxx__x_("", ""));
            __x_x_xx_xx___xxx___xxx_.______xx_xxxx_xx_xxxx = true;
            _xx____x______xx_xx__x_x();
            if (_xx___xxx_x_____x_xx__x_.__xx_x_x___x_xxxxx_xxx_x)
            {
                foreach (________xx___x__x__xx_x<_x_x_xx___x___xxx___x_xx> d9 in _xx_x__xx_______xx_x__x(0, false, -1))
                {
                    var lr = d9;
                    if (lr.___x__xxxxx__x__xx_x_x > 1)
                    {
                        changed = true;
                        __xx__x_xxx______x_xx___._xx_xx_________xx_x___xx(______x_xx____xxx_x__x_x, _xx___x_xx___x_x_xxx_);
                        _x_x______x____x_xx___x_.___xx______xx_x__xxxx__x(curCell);
                        __xx__x_xxx______x_xx___._x___x___x_x___xxx_x_xx();
                        return action.Length > 1 ?
                            ___x__x__x_x_xx_x_xxx(action.Substring(0, action.Length - 1), out _, out _)
                            : ce;
                    }
                }
            }


            if (EditorOptions._x_x__x___xxx____x__xx)
            {
                _x_x____x_xx_xx___xxxx_(______x_xx____xxx_x__x_x, false, true);
            }

            // A non-null result is text to insert, and the call has already set navigated.
            var navNotFocus = ___xx__xxxx_x___x_xx_x(action, ______x_xx____xxx_x__x_x, out _, out navigated);
            if (navNotFocus != null)
            {
                changed = true;
                navigated = true;
                var cells = new Stack<string>();
                // Parked items are drained while the flag holds and pushed onto a stack, so they
                // can be re-applied after the insertion.
                while (__xx__x_xxx______x_xx___._xxx_xxxx_x__x____xx__x)
                {
                    var c = __xx__x_xxx______x_xx___.___xx___x_x______xx__xxx;
                    ___x_x_xx___x___xxxx__x_(c);
                    cells.Push(c);
                }

                bool selectionChanged;
                if (navNotFocus == __xx_xxx_x__x__xxx__x_("\u009Dä", "íK\u009Dâ1ºbO") + Ixlerio._xx_xxx__x_x____x__xx_xx._xxxxx_x_x_x_xxx_____xx_._xx_xx_xx_xxxx_x__x__x__ + __xx_xxx_x__x__xxx__x_("»\u0082", "½m.F©·Ý¢"))
                {
                    var prefix = __xx_xxx_x__x__xxx__x_("¶Õ¤$", "");
                    // ss starts the prefix's length before the caret column. se is 2 past ss, and
                    // se2 is ss plus the text's length minus 2. For example, with the caret at
                    // column 10, prefix length p and an 8-character text, ss is 10-p, se is 12-p
                    // and se2 is 16-p. The span from se to se2 excludes two characters at each
                    // end.
                    Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition ss = new Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition(_x_x______x____x_xx___x_._x__x_xx_x__xx_x__xxx___.__xxx_x___x____x_xxxx, _x_x______x____x_xx___x_._x__x_xx_x__xx_x__xxx___._____x_x_xx____x____x___ - prefix.Length);
                    Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition se = new Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition(_x_x______x____x_xx___x_._x__x_xx_x__xx_x__xxx___.__xxx_x___x____x_xxxx, ss._____x_x_xx____x____x___ + 2);
                    Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition se2 = new Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition(_x_x______x____x_xx___x_._x__x_xx_x__xx_x__xxx___.__xxx_x___x____x_xxxx, ss._____x_x_xx____x____x___ + navNotFocus.Length - 2);
                    __x__xx____xx_x_x__xx__x(navNotFocus, ss, _x_x______x____x_xx___x_._x__x_xx_x__xx_x__xxx___, out selectionChanged, false);
                    _xx___xxx_x_____x_xx__x_._x_xxxx_x__xxx__xxx___x(se, se2, true);
                }
                else
                {
                    // Any other navigation text is inserted from column 0 of the caret's row.
                    __x__xx____xx_x_x__xx__x(navNotFocus, new Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition(_x_x______x____x_xx___x_._x__x_xx_x__xx_x__xxx___.__xxx_x___x____x_xxxx, 0), _x_x______x____x_xx___x_._x__x_xx_x__xx_x__xxx___, out selectionChanged, false);
                }

                // Popping the stack applies the parked items in the reverse of the order they were
                // taken off.
                while (cells.Count > 0)
                {
                    ___x_______x_xxx_xx___xx(cells.Pop(), false);
                }
            }


            // This final call runs on every path that reaches the end, including the one that
            // inserted navigation text.
            _xxx_x_x_xx__xxx_x___x(false, true);

            return newCe;
        }

    }
}
