/*
 * Helpers that edit text line by line and compute positions for moving or extending a selection.
 * Edits that change text are wrapped between two calls on ___x__x_x_x__xx_xxx_x__x that both take
 * ___x_x_xx___xxxxxxx_x_, and each change in between is made by passing a text and a start and end
 * position. _xx___x__xxx_xx_xxx___ gathers the lines of a range and the blank lines between them.
 * _x__x_xxx_____xxx__xxxx uses those lists to pad, rewrite and then delete lines, in an order that
 * keeps the gathered line numbers valid. The boundary tests feed __x__x___x__xx______xxx_, which
 * uses the two enum mappings to get a start-side and an end-side style before computing both ends.
 */
namespace Ixlerio._x_xxx__xxx___x_x
{
    public partial class _xxx__x_x___x___x__xxx__ : IIxlerioSheet, System.IDisposable
    {
        /// <summary>
        /// Builds the result from a zero-based index, a count and the source's start field,
        /// treating -1 from either lookup as unset. For example, with both lookups -1, a start of 5
        /// and an end of 9, the index defaults to 1 and becomes 0, and the count is 9 - 5 + 1 = 5.
        /// </summary>
        private Ixlerio.__x_xxxxx___xxxxxxxx_x__._xx__x_x___xx_xxxxxxx_x_ _x_____xxx___x_xx__x_x(
            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ ___x_xxx_x__xx__x__xx_xx,
            _x_xxxx_xxxx_x_xxxxx_x__ __x__xx_xxx_xx_xxxx_____)
        {
            int firstIndex = __x__xx_xxx_xx_xxxx_____._x___xx_xx__x_x_x__x_xxx(___x_xxx_x__xx__x__xx_xx);
            if (firstIndex == -1)
            {
                firstIndex = 1;
            }
            // Converts the one-based index to zero-based, so an unset index ends up as 0.
            firstIndex--;
            int count = __x__xx_xxx_xx_xxxx_____._xx__xxx_xxx__x_xxxxxxx_(___x_xxx_x__xx__x__xx_xx);
            if (count == -1)
            {
                count = __x__xx_xxx_xx_xxxx_____.__x__x__x___xxx_xx_x__x - __x__xx_xxx_xx_xxxx_____._xxxxx_x__xx__xxx_x_x__ + 1;
            }
            return new Ixlerio.__x_xxxxx___xxxxxxxx_x__._xx__x_x___xx_xxxxxxx_x_(
                firstIndex, count, __x__xx_xxx_xx_xxxx_____._xxxxx_x__xx__xxx_x_x__);
        }

        /// <summary>
        /// Makes two edits between this call and the matching call at the end, which takes the same
        /// first argument. The first edit goes at the end of the given line and the second at the
        /// end of the line after it. Each column is the length of that line's text, so each
        /// insertion lands just past the line's last character.
        /// </summary>
        public void __xx_xxxx_x_xx__xxx___x_(
            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ _xxx_x__xxx_x__xxxx_x_)
        {
            ___x__x_x_x__xx_xxx_x__x.___x________x_x__xx_x_x(
                ___x_x_xx___xxxxxxx_x_,
                __xxxxxxxx__xxxx__x_x__("ðÚÝÑË\u0092¬¶·\u0087", "Ýó\u009E3:"),
                false);

            string lineText = 
                ___x__x_x_x__xx_xxx_x__x.__x___x_x___xx_x_x_x_xxx(_xxx_x__xxx_x__xxxx_x_._xxx_x__x_xx_xx_x_x_x_);

            ___x__x_x_x__xx_xxx_x__x._x_xxxx____x____x_x___(
                new Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___(
                    _xxx_x__xxx_x__xxxx_x_._xxx_x__x_xx_xx_x_x_x_,
                    lineText.Length),
                __xxxxxxxx__xxxx__x_x__("\u0016", "\u0019ùú\u000E"),
                ___x_x_xx___xxxxxxx_x_,
                out _,
                out _,
                false);

            // The next line is read after the first edit, so its length reflects the text at that
            // point.
            string nextLineText = 
                ___x__x_x_x__xx_xxx_x__x.__x___x_x___xx_x_x_x_xxx(_xxx_x__xxx_x__xxxx_x_._xxx_x__x_xx_xx_x_x_x_ + 1);

            ___x__x_x_x__xx_xxx_x__x._x_xxxx____x____x_x___(
                new Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___(
                    _xxx_x__xxx_x__xxxx_x_._xxx_x__x_xx_xx_x_x_x_ + 1,
                    nextLineText.Length),
                __xxxxxxxx__xxxx__x_x__("*", ""),
                ___x_x_xx___xxxxxxx_x_,
                out _,
                out _,
                false);

            ___x__x_x_x__xx_xxx_x__x._xx____x__x_x__x_xxxx(
                ___x_x_xx___xxxxxxx_x_, __xxxxxxxx__xxxx__x_x__("ÄîÉÅÇî\u00A0ª£³", ""));
        }

        public bool _xx___x__xxx_xx_xxx___(
            out System.Collections.Generic.List<int> _xxx_x_xxxxxxx__xx______,
            out System.Collections.Generic.List<int> __x_xxx___x____xx___xxx)
        {
            // Both lists are created first so callers get non-null lists even when the flag below
            // is off.
            __x_xxx___x____xx___xxx = new System.Collections.Generic.List<int>();
            _xxx_x_xxxxxxx__xx______ = new System.Collections.Generic.List<int>();

            bool found = false;

            if (___x_x_xx___xxxxxxx_x_.______x__xx_xx__x____xx)
            {
                ___x__x_x_x__xx_xxx_x__x.__x_xx_xxx_____xx_xxx___(
                    ___x_x_xx___xxxxxxx_x_.__xxx___x_x____xxxx__,
                    ___x_x_xx___xxxxxxx_x_._x__x__x_x__x_x__x__xxx_,
                    out _xxx_x_xxxxxxx__xx______);
                if (_xxx_x_xxxxxxx__xx______.Count > 2)
                {
                    // The loop bounds are recomputed on each pass. The highest entry is excluded,
                    // which changes nothing because it is in the list and would be skipped.
                    for (int line = System.Linq.Enumerable.Min(_xxx_x_xxxxxxx__xx______);
                        line < System.Linq.Enumerable.Max(_xxx_x_xxxxxxx__xx______);
                        line++)
                    {
                        string lineText = ___x__x_x_x__xx_xxx_x__x.__x___x_x___xx_x_x_x_xxx(line);

                        if (!_xxx_x_xxxxxxx__xx______.Contains(line))
                        {
                            if (lineText == string.Empty || string.IsNullOrWhiteSpace(lineText))
                            {
                                __x_xxx___x____xx___xxx.Add(line);
                                found = true;
                            }
                            else
                            {
                                // One non-blank gap line makes the whole result false, even after
                                // blank ones were found. Those blank lines stay in the second
                                // list.
                                found = false;
                                break;
                            }
                        }
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Runs only when the gather step reports blank gap lines. It then finds the first and last
        /// positions, pads lines, rewrites lines and deletes the blank gaps, all between one pair
        /// of bracketing calls.
        /// </summary>
        public void _x__x_xxx_____xxx__xxxx()
        {
            System.Collections.Generic.List<int> lines;
            System.Collections.Generic.List<int> emptyLines;

            if (_xx___x__xxx_xx_xxx___(out lines, out emptyLines))
            {
                int maxMargin = 0;
                int firstLine = _______xxxx_x_x____x___.
                    ____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_;
                int lastLine = _______xxxx_x_x____x___.
                    ____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_._xxx_x__x_xx_xx_x_x_x_;
                int endPosition = -1;
                int startPosition = -1;
                int position;

                // Takes the start field of the first line in the range that
                // ________x__xx___xxxxx___ accepts. Both positions stay -1 if no line is accepted.
                for (int line = firstLine; line <= lastLine; line++)
                {
                    if (___x__x_x_x__xx_xxx_x__x.________x__xx___xxxxx___(line))
                    {
                        startPosition =
                            ____x___x__x_xx_x_xx(line)._xxxxx_x__xx__xxx_x_x__;

                        break;
                    }
                }  // Aranažýrma ilk baší

                // Scans upward from the last line for the end field of the last accepted line.
                for (int line = lastLine; line >= firstLine; line--)
                {
                    if (___x__x_x_x__xx_xxx_x__x.________x__xx___xxxxx___(line))
                    {
                        endPosition = 
                            ____x___x__x_xx_x_xx(line).__x__x__x___xxx_xx_x__x;

                        break;
                    }
                }  // Aranažýrma son

                // Every line from the start to the end position is padded up to this largest
                // ____xx__x_________x_xx__ value.
                foreach (var line in lines)
                {
                    maxMargin = System.Math.Max(____x___x__x_xx_x_xx(line).
                        ____xx__x_________x_xx__, maxMargin);
                }  // Máksimallyq marjany anyqtaý

                ___x__x_x_x__xx_xxx_x__x.___x________x_x__xx_x_x(
                    ___x_x_xx___xxxxxxx_x_,
                    __xxxxxxxx__xxxx__x_x__("", "U\u008D\u0095nXÉÂ"),
                    false);

                // A line's width is the length of the static call's result minus one. Any
                // shortfall is filled with that many '|' characters, and the span's start and end
                // are both the end of the line, so the characters are appended. With maxMargin 4
                // and a width of 2, "||" is added.
                for (position = startPosition; position <= endPosition; position++)
                {
                    string lineText = ___x__x_x_x__xx_xxx_x__x.__x___x_x___xx_x_x_x_xxx(position);
                    int margin = Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_xxxx_x_x__x__xx___._xx__x_xx_xx____xx__(lineText, false).Length
                        - 1;

                    if (maxMargin > margin)
                    {
                        int missing = maxMargin - margin;

                        _x__xx_x___x___xxxx___x(
                            new string('|', missing),
                            new Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___(position, lineText.Length),
                            new Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___(position, lineText.Length),
                            out _,
                            false);
                    }
                }

                // Replaces every gathered line except the lowest whose classification is not
                // Default, writing the classifier's replacement from column 0 to the line's
                // length. This runs before any deletion so the gathered line numbers still point
                // at the same lines.
                foreach (var line in lines)
                {
                    string lineText = ___x__x_x_x__xx_xxx_x__x.__x___x_x___xx_x_x_x_xxx(line);
                    _xx_x_xxx___xx____xxxxxx lineKind;
                    string replacement;

                    lineKind = 
                        Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_xxxx_x_x__x__xx___.___xxx__x_xx__x_xxx___x(lineText, out replacement);

                    if (line != System.Linq.Enumerable.Min(lines))
                    {
                        if (lineKind != _xx_x_xxx___xx____xxxxxx.Default || (int)lineKind != 0)
                        {
                            _x__xx_x___x___xxxx___x(
                                replacement,
                                new Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___(line, 0),
                                new Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___(line, lineText.Length),
                                out _,
                                false);
                        }
                    }
                }  // Marjandy salystyrmaly qoiý

                int removed = 0;
                foreach (var emptyLine in emptyLines)
                {
                    int target = emptyLine - removed;

                    _x__xx_x___x___xxxx___x(
                        "",
                        new Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___(target, 0),
                        new Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___(
                            target + 1, 0),
                        out _,
                        false);

                    removed++;
                }  // Boš toptardy jazý ťelissi

                ___x__x_x_x__xx_xxx_x__x._xx____x__x_x__x_xxxx(
                    ___x_x_xx___xxxxxxx_x_, __xxxxxxxx__xxxx__x_x__("ÜýíÁÈàÚ\u00A0¥µ¤\u0097\u008B¿\u0096\u0096gjd~qK", "¤É\u0019\n\u0084ìÈÛ||³"));
            }
        }

        /// <summary>
        /// Calls _xxx_____x_xx_________xx first, then computes the new position. If the first flag
        /// is true, ______x_x__xx_x_xxxx__xx keeps its old value and only the other two fields
        /// move; if it is false, all three take the new position. The second flag adds a call to
        /// _xxxxx_x___x___x_xx_x___, and __x__xxx__x_x___x_xx_x_x(false, true) runs last in every
        /// case.
        /// </summary>
        public void __xxx_x__x__x___xxx_x(
            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ _xx_xxx____xx_xxx____xxx,
            bool _xx_x____xxx___x_x___x_,
            bool ___x_xx_x__x____xxx_x_x)
        {
            _xxx_____x_xx_________xx();

            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ position =
                _______xxxx_x_x____x___.__x____x_x__x_x__xxxxxx(
                    _xx_xxx____xx_xxx____xxx,
                    _xx_xxx_____xx_x_xxxx__.__xx__x____x__x__,
                    __xxx____x_xx_x_xx____xx,
                    false,
                    false,
                    false);

            if (!_xx_x____xxx___x_x___x_)
            {
                _xx_xx_x_x_x_x_xxx_x_x_.______x_x__xx_x_xxxx__xx = position;
            }

            _xx_xx_x_x_x_x_xxx_x_x_._x___x____x__x__x_xx__x =
                _xx_xx_x_x_x_x_xxx_x_x_.___xxxxxx___x_xxx_xxxx = position;

            if (___x_xx_x__x____xxx_x_x)
            {
                _xxxxx_x___x___x_xx_x___();
            }

            __x__xxx__x_x___x_xx_x_x(false, true);
        }

        /// <summary>
        /// Writes the position computed from __xxxxxxxx__x______xx___ to two fields and the local.
        /// It then writes that position to _x___x____x__x__x_xx__x through the local read from
        /// _xx_xx_x_x_x_x_xxx_x_x_ before the assignment.
        /// </summary>
        public void ___xxxxxx___x_x_xxxxx_x_()
        {
            Ixlerio.__x_xxxxx___xxxxxxxx_x__._xx_xxxx__xx___x____xx_ selection = _xx_xx_x_x_x_x_xxx_x_x_;
            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ position;

            _xx_xx_x_x_x_x_xxx_x_x_.___xxxxxx___x_xxx_xxxx =
                position =
                _xx_xx_x_x_x_x_xxx_x_x_.______x_x__xx_x_xxxx__xx =
                    ___x__x_x_x__xx_xxx_x__x._xx_xxx_xx__xx_xxx__x_x(
                        ___x__x_x_x__xx_xxx_x__x.__xxxxxxxx__x______xx___);

            selection._x___x____x__x__x_xx__x = position;
        }

        /// <summary>
        /// Reads the characters just before and after the position's column in its line and tests
        /// for a change of character class in one direction. The first two styles require
        /// _xx_x_x_____________x__ to hold on exactly one side, before or after. The last two
        /// styles do the same with _xxxxxxx___xx__x_xx___xx. Any other style gives false.
        /// </summary>
        public bool _x_xxxxx_______x_(
            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ _x_xx___xxx__xx__x____xx,
            _xx__x__xx______xx __x_xx_xx__x__xx__x__x__)
        {
            char before;
            char after;

            WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_.__x__x__xxx____x____x__x(
                ___x__x_x_x__xx_xxx_x__x.__x___x_x___xx_x_x_x_xxx(_x_xx___xxx__xx__x____xx.
                    _xxx_x__x_xx_xx_x_x_x_),
                _x_xx___xxx__xx__x____xx.__xxxx__xx___x___xx____,
                out before,
                out after);

            if (__x_xx_xx__x__xx__x__x__ == _xx__x__xx______xx._x_xx_xxxx_x__x_xx__xx_x)
            {
                return WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._xx_x_x_____________x__(before) &&
                    !WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._xx_x_x_____________x__(after);
            }
            else
            if (__x_xx_xx__x__xx__x__x__ == _xx__x__xx______xx.__xx_x__xxx____x_x_x_x_x)
            {
                return !WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._xx_x_x_____________x__(before) &&
                    WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._xx_x_x_____________x__(after);
            }
            else
            if (__x_xx_xx__x__xx__x__x__ == _xx__x__xx______xx._xx_xx__x__xxx_x_x___xx)
            {
                return WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._xxxxxxx___xx__x_xx___xx(before) &&
                    !WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._xxxxxxx___xx__x_xx___xx(after);
            }
            else
            if (__x_xx_xx__x__xx__x__x__ == _xx__x__xx______xx.__x_x_xxx_x_xxx_xx__)
            {
                return !WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._xxxxxxx___xx__x_xx___xx(before) &&
                    WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._xxxxxxx___xx__x_xx___xx(after);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts everything the test above accepts. Otherwise the styles _xx_xx__x__xxx_x_x___xx
        /// and __x_x_xxx_x_xxx_xx__ accept a position where neither neighbour passes
        /// ___xxxx__xx_x___xx_xxxx. The styles _x_xx_xxxx_x__x_xx__xx_x and
        /// __xx_x__xxx____x_x_x_x_x accept one where only the character before passes
        /// _xx_x_x_____________x__.
        /// </summary>
        public bool __x_x___x___x__xxxx_x__x(
            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ __xx_x__xx_x________x__,
            _xx__x__xx______xx _xxxx___xx_x_____xx_x)
        {
            if (_x_xxxxx_______x_(__xx_x__xx_x________x__, _xxxx___xx_x_____xx_x))
            {
                return true;
            }

            char before, after;
            WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_.__x__x__xxx____x____x__x(
                ___x__x_x_x__xx_xxx_x__x.__x___x_x___xx_x_x_x_xxx(__xx_x__xx_x________x__._xxx_x__x_xx_xx_x_x_x_),
                __xx_x__xx_x________x__.__xxxx__xx___x___xx____,
                out before,
                out after);

            if (_xxxx___xx_x_____xx_x == _xx__x__xx______xx._xx_xx__x__xxx_x_x___xx ||
                _xxxx___xx_x_____xx_x == _xx__x__xx______xx.__x_x_xxx_x_xxx_xx__)
            {
                return !WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_.___xxxx__xx_x___xx_xxxx(before) &&
                    !WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_.___xxxx__xx_x___xx_xxxx(after);
            }
            else
            if (_xxxx___xx_x_____xx_x == _xx__x__xx______xx._x_xx_xxxx_x__x_xx__xx_x ||
                _xxxx___xx_x_____xx_x == _xx__x__xx______xx.__xx_x__xxx____x_x_x_x_x)
            {
                return WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._xx_x_x_____________x__(before) &&
                    !WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._xx_x_x_____________x__(after);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Maps each of five pairs of style values to the first value of its pair, so either member
        /// gives the same result; other values come back unchanged. For example, both
        /// _x_xx_xxxx_x__x_xx__xx_x and __xx_x__xxx____x_x_x_x_x give _x_xx_xxxx_x__x_xx__xx_x.
        /// </summary>
        private _xx__x__xx______xx _x________x________x_xx(_xx__x__xx______xx __xxxx_xx_xxxx__x___x_x_)
        {
            switch (__xxxx_xx_xxxx__x___x_x_)
            {
                case _xx__x__xx______xx.____x____x_x__x__x___xxx:
                    {
                        return _xx__x__xx______xx.____x____x_x__x__x___xxx;
                    }
                case _xx__x__xx______xx._xx__xxxxx_xxx_xx__xxxx_:
                    {
                        return _xx__x__xx______xx.____x____x_x__x__x___xxx;
                    }
                case _xx__x__xx______xx._x_xx_xxxx_x__x_xx__xx_x:
                    {
                        return _xx__x__xx______xx._x_xx_xxxx_x__x_xx__xx_x;
                    }
                case _xx__x__xx______xx.__xx_x__xxx____x_x_x_x_x:
                    {
                        return _xx__x__xx______xx._x_xx_xxxx_x__x_xx__xx_x;
                    }
                case _xx__x__xx______xx._xx_xx__x__xxx_x_x___xx:
                    {
                        return _xx__x__xx______xx._xx_xx__x__xxx_x_x___xx;
                    }
                case _xx__x__xx______xx.__x_x_xxx_x_xxx_xx__:
                    {
                        return _xx__x__xx______xx._xx_xx__x__xxx_x_x___xx;
                    }
                case _xx__x__xx______xx.__x__xxx_xxxx__xx_xx___:
                    {
                        return _xx__x__xx______xx.__x__xxx_xxxx__xx_xx___;
                    }
                case _xx__x__xx______xx._xxxx_x_x_xxxx__xxxx__:
                    {
                        return _xx__x__xx______xx.__x__xxx_xxxx__xx_xx___;
                    }
                case _xx__x__xx______xx.__x____xxx_x_x__x__x_xxx:
                    {
                        return _xx__x__xx______xx.__x____xxx_x_x__x__x_xxx;
                    }
                case _xx__x__xx______xx.__xx_x__xxx_x__x______xx:
                    {
                        return _xx__x__xx______xx.__x____xxx_x_x__x__x_xxx;
                    }
                default:
                    {
                        return __xxxx_xx_xxxx__x___x_x_;
                    }
            }
        }

        /// <summary>
        /// Uses the same five pairs as the mapping above but returns the second value of each pair;
        /// for example, _x_xx_xxxx_x__x_xx__xx_x gives __xx_x__xxx____x_x_x_x_x.
        /// </summary>
        private _xx__x__xx______xx ___xxxx__xxxxx_x____x_xx(_xx__x__xx______xx ___x_x______x_xxx_xxx_x_)
        {
            switch (___x_x______x_xxx_xxx_x_)
            {
                case _xx__x__xx______xx.____x____x_x__x__x___xxx:
                    {
                        return _xx__x__xx______xx._xx__xxxxx_xxx_xx__xxxx_;
                    }
                case _xx__x__xx______xx._xx__xxxxx_xxx_xx__xxxx_:
                    {
                        return _xx__x__xx______xx._xx__xxxxx_xxx_xx__xxxx_;
                    }
                case _xx__x__xx______xx._x_xx_xxxx_x__x_xx__xx_x:
                    {
                        return _xx__x__xx______xx.__xx_x__xxx____x_x_x_x_x;
                    }
                case _xx__x__xx______xx.__xx_x__xxx____x_x_x_x_x:
                    {
                        return _xx__x__xx______xx.__xx_x__xxx____x_x_x_x_x;
                    }
                case _xx__x__xx______xx._xx_xx__x__xxx_x_x___xx:
                    {
                        return _xx__x__xx______xx.__x_x_xxx_x_xxx_xx__;
                    }
                case _xx__x__xx______xx.__x_x_xxx_x_xxx_xx__:
                    {
                        return _xx__x__xx______xx.__x_x_xxx_x_xxx_xx__;
                    }
                case _xx__x__xx______xx.__x__xxx_xxxx__xx_xx___:
                    {
                        return _xx__x__xx______xx._xxxx_x_x_xxxx__xxxx__;
                    }
                case _xx__x__xx______xx._xxxx_x_x_xxxx__xxxx__:
                    {
                        return _xx__x__xx______xx._xxxx_x_x_xxxx__xxxx__;
                    }
                case _xx__x__xx______xx.__x____xxx_x_x__x__x_xxx:
                    {
                        return _xx__x__xx______xx.__xx_x__xxx_x__x______xx;
                    }
                case _xx__x__xx______xx.__xx_x__xxx_x__x______xx:
                    {
                        return _xx__x__xx______xx.__xx_x__xxx_x__x______xx;
                    }
                default:
                    {
                        return ___x_x______x_xxx_xxx_x_;
                    }
            }
        }

        /// <summary>
        /// Both outputs default to the given position and stay there when __x_x___x___x__xxxx_x__x
        /// rejects it. Otherwise each end stays at the position if it already equals that end of
        /// the range reported for its line. If not, the end comes from ____xxx_x__xx_xx with the
        /// start-side or end-side style from the two mappings.
        /// </summary>
        public void __x__x___x__xx______xxx_(
            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ _x_x____x_x_xxx_x__xx,
            _xx__x__xx______xx __xxxxxx___xxx_x_x_x____,
            out Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ _xx_xx_x____xxx_x__xxxxx,
            out Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ _x___x______xxx__xx_x__)
        {
            _xx_xx_x____xxx_x__xxxxx = _x_x____x_x_xxx_x__xx;
            _x___x______xxx__xx_x__ = _x_x____x_x_xxx_x__xx;

            if (!__x_x___x___x__xxxx_x__x(_x_x____x_x_xxx_x__xx, __xxxxxx___xxx_x_x_x____))
            {
                return;
            }

            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ wordStart, wordEnd;

            ___x__x_x_x__xx_xxx_x__x._xx_____x__xxxx___x___x(
                ___x__x_x_x__xx_xxx_x__x._x_x__xx__x__x__xxxxx__x(_x_x____x_x_xxx_x__xx.
                    _xxx_x__x_xx_xx_x_x_x_), false, out wordStart, out wordEnd);

            _xx__x__xx______xx startStyle = _x________x________x_xx(__xxxxxx___xxx_x_x_x____),
                endStyle = ___xxxx__xxxxx_x____x_xx(__xxxxxx___xxx_x_x_x____);

            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___
                start = _x_x____x_x_xxx_x__xx == wordStart
                    ? _x_x____x_x_xxx_x__xx
                    : ____xxx_x__xx_xx(startStyle, _x_x____x_x_xxx_x__xx),
                end = _x_x____x_x_xxx_x__xx == wordEnd
                    ? _x_x____x_x_xxx_x__xx
                    : ____xxx_x__xx_xx(endStyle, _x_x____x_x_xxx_x__xx);

            // Swaps the ends when needed so the first output is never after the second.
            if (start <= end)
            {
                _xx_xx_x____xxx_x__xxxxx = start;
                _x___x______xxx__xx_x__ = end;
            }
            else
            {
                _xx_xx_x____xxx_x__xxxxx = end;
                _x___x______xxx__xx_x__ = start;
            }
        }
    }
}
