/*
 * Edits and inspects line-based text through the ___x_xx_xx____x_x___x___ object. It appends
 * decoded text at the end of a line and of the line after it. It pads the rows of a block with '|'
 * characters, rewrites later rows to a prefix and deletes blank lines lying between rows. It also
 * resets or moves the position members of __xx_____x_xx_____xx__. For positions,
 * __xx_x___xxx_xx_xx___ splits a line at a column and tests the two halves for one of four paired
 * kinds, __xxxxx__xxx_xxxx__x_x_x widens that test, and _x_xxxxxx_x____xxxx_ uses it as a gate
 * before finding a start and an end through the two kind-mapping switches.
 */
namespace Ixlerio.jalrotro
{
    public partial class _x__xx_______x_x__x__x_ : IIxlerioSheet, System.IDisposable
    {
        /// <summary>
        /// Passes the text and key straight to WelreLio.EncodedStringTable.Decode; every literal
        /// string passed to the editor in this class goes through here.
        /// </summary>
        private static string __xxx__xx___xxx__x_xx_x_(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Builds a _xx_xx_xx_____xxxx___x_x from a start, a count and the _x_xxxx_xx_x__xxxx___x
        /// member of the given object. Both the start and the count come from lookups on that
        /// object, and each has a fallback for when the lookup returns -1.
        /// </summary>
        private Ixlerio._x__xx__x_xxxxx_xx______._xx_xx_xx_____xxxx___x_x _________xx_xx__x__x_xx(
            Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x ___xxx___xx_____x___xxx,
            __x__xx_xx_x__x__xxxxxxx _x__x____xx_x___x_x_xx)
        {
            var start =
                _x__x____xx_x___x_x_xx
                    ._xxx_xx_xx_x_x_x_xx_x_(___xxx___xx_____x___xxx);
            // A -1 from the lookup is treated as 1, so after the decrement below the start becomes
            // 0 instead of -2.
            if (start == -1)
            {
                start = 1;
            }

            // Shifts the start down by one, so a lookup result of 5 yields 4 and the fallback of 1
            // yields 0.
            --start;
            var count =
                _x__x____xx_x___x_x_xx._x_xx_x_xxx_x_xx___x____(___xxx___xx_____x___xxx);
            // A -1 count falls back to the inclusive span between the two members; for example,
            // values 10 and 4 give 10 - 4 + 1 = 7.
            if (count == -1)
                count = _x__x____xx_x___x_x_xx._xxx_xxxxx_x__xxxx_xx_xx -
                                 _x__x____xx_x___x_x_xx._x_xxxx_xx_x__xxxx___x + 1;
            return new Ixlerio._x__xx__x_xxxxx_xx______._xx_xx_xx_____xxxx___x_x(start,
                count,
                _x__x____xx_x___x_x_xx._x_xxxx_xx_x__xxxx___x);
        }

        /// <summary>
        /// Inserts decoded text at the end of the given line and again at the end of the following
        /// line, between an opening and a closing call that both pass _x_x_x_xxx_x_xx_xx_xx_xx.
        /// </summary>
        public void __x__xxxxxx_xx_xxx____(
            Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x _xx_xx_x_____xxxx__x_x_)
        {
            ___x_xx_xx____x_x___x___._x____x_x__x_xx__xx(_x_x_x_xxx_x_xx_xx_xx_xx,
                __xxx__xx___xxx__x_xx_x_("", "tË\u0014íË¨WC"), false);

            // Only the current line's length is needed, because the insertion point is (line,
            // length), which is the end of that line.
            string currentLine =
                ___x_xx_xx____x_x___x___.__xx____x_xxxxxx_x_xx_x_(
                    _xx_xx_x_____xxxx__x_x_.____x_x___x__xxxxx_x_x_);

            string nextLine;

            bool firstChanged;
            bool secondChanged;

            // The two out flags are filled by the editor, but nothing in this method reads them
            // afterwards.
            ___x_xx_xx____x_x___x___._xxx_xx__x_x_xxx__x_x___(
                new Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x(
                    _xx_xx_x_____xxxx__x_x_.____x_x___x__xxxxx_x_x_,
                    currentLine.Length), __xxx__xx___xxx__x_xx_x_("µ", ""),
                _x_x_x_xxx_x_xx_xx_xx_xx, out firstChanged, out secondChanged,
                false);
            
            // The next line is read only after the first edit, so its length reflects the buffer
            // as it stands at that point.
            nextLine = ___x_xx_xx____x_x___x___.__xx____x_xxxxxx_x_xx_x_(
                _xx_xx_x_____xxxx__x_x_.____x_x___x__xxxxx_x_x_ + 1);
            ___x_xx_xx____x_x___x___._xxx_xx__x_x_xxx__x_x___(
                new Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x(
                    _xx_xx_x_____xxxx__x_x_.____x_x___x__xxxxx_x_x_ + 1,
                    nextLine.Length), __xxx__xx___xxx__x_xx_x_("8", "<=¢\u0016G\u000EìW±6V\u001FÍ0"),
                _x_x_x_xxx_x_xx_xx_xx_xx, out secondChanged, out firstChanged,
                false);

            // Closes the pair of edits opened at the start of the method with another decoded
            // string.
            ___x_xx_xx____x_x___x___.__x____x_xxxx___x____x__(_x_x_x_xxx_x_xx_xx_xx_xx,
                __xxx__xx___xxx__x_xx_x_("", "÷Q\u008Eyä;"));
        }

        /// <summary>
        /// Collects the rows between the two stored positions and the non-row lines lying between
        /// them. It returns true only when at least one such gap line exists and every gap line
        /// checked before the loop stops is empty or whitespace. Both lists are always non-null on
        /// return.
        /// </summary>
        public bool ___xx____x__x____x_x_x_ (out
            System.Collections.Generic.List<int> _x_xxx_x___x_xxx_xx_x,
            out System.Collections.Generic.List<int> __xxx___x__x_x_xxxxx____)
        {
            // Both lists are created up front so callers get empty lists when the flag check below
            // fails; the row list is then replaced by the out call inside.
            __xxx___x__x_x_xxxxx____ = new System.Collections.Generic.List<int>();
            _x_xxx_x___x_xxx_xx_x = new System.Collections.Generic.List<int>();

            var result =
                false;

            if (_x_x_x_xxx_x_xx_xx_xx_xx.___x__x___x____x__x_xxxx)
            {
                // Fills the row list from the range between the _x_x_x_xxx_x_xx_xx_xx_xx start and
                // end members.
                ___x_xx_xx____x_x___x___._____x_x___xxx__xxx_x_x(_x_x_x_xxx_x_xx_xx_xx_xx.____xxx_x___xxx__xx_x_,
                    _x_x_x_xxx_x_xx_xx_xx_xx._xx_x__x_x_x_xxxxxxxx_x,
                    out _x_xxx_x___x_xxx_xx_x);

                // With two or fewer rows the gap scan is skipped and the result stays false.
                if (_x_xxx_x___x_xxx_xx_x.Count > 2)
                {
                    for (int line =
                        System.Linq.Enumerable.Min(_x_xxx_x___x_xxx_xx_x);
                        line <
                        System.Linq.Enumerable.Max(_x_xxx_x___x_xxx_xx_x);
                        line++)
                    {
                        var lineText =
                            ___x_xx_xx____x_x___x___.__xx____x_xxxxxx_x_xx_x_(line);

                        // Row lines themselves are never tested or collected.
                        if (!_x_xxx_x___x_xxx_xx_x.Contains(line))
                        {
                            if (lineText == string.Empty ||
                                string.IsNullOrWhiteSpace(lineText))
                            {
                                __xxx___x__x_x_xxxxx____.Add(line);

                                result = true;
                            }
                            else
                            {
                                // The first gap line with content ends the scan and forces false,
                                // even if blank lines were already collected.
                                result = false;
                                break;
                            }
                        }
                    }
                }
            }

            // If the rows are consecutive, for example {3,4,5}, no gap line exists and the result
            // is false.
            return result;
        }

        /// <summary>
        /// Runs only when the blank-line scan succeeds. It finds the first and last rows touched by
        /// the selection and pads every line in that span with '|' up to the deepest row. It then
        /// replaces each row after the first with its prefix and deletes the collected blank lines,
        /// all inside one bracketed group of edits.
        /// </summary>
        public void __xxxxx______xxx_xx_xx()
        {
            if (___xx____x__x____x_x_x_ (out var rows, out var blankLines))
            {
                var maxDepth =
                    0;

                // The scan bounds are the line members of the start and end positions of the
                // _xx_x_x__x_x_x__xxx___x_ object.
                int firstLine =
                    _xxxxx_xx_x_x___xxx
                        ._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_;

                int lastLine =
                    _xxxxx_xx_x_x___xxx
                        ._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x.____x_x___x__xxxxx_x_x_;

                int firstRow =
                    -1;
                int lastRow =
                    -1;

                int
                    removedCount =
                        0;

                // Searches forward for the first line passing the predicate and takes its object's
                // _x_xxxx_xx_x__xxxx___x as the first row. If no line matches, the first row stays
                // -1.
                for (int line = firstLine;
                    line <= lastLine;
                    line++)
                {
                    if (___x_xx_xx____x_x___x___.__xx___xxx__xxx___x_xxxx(line))
                    {
                        firstRow =
                            ____x__x_x_xxxx_xx____x(line)
                                ._x_xxxx_xx_x__xxxx___x;
                        break;
                    }
                }

                // Searches backward in the same way and takes the _xxx_xxxxx_x__xxxx_xx_xx member
                // of the last matching line as the last row.
                for (int line = lastLine;
                    line >= firstLine;
                    line--)
                {
                    if (___x_xx_xx____x_x___x___.__xx___xxx__xxx___x_xxxx(line))
                    {
                        lastRow =
                            ____x__x_x_xxxx_xx____x(line)
                                ._xxx_xxxxx_x__xxxx_xx_xx;
                        break;
                    }
                }

                // maxDepth becomes the largest __xxx_x___x__x_x__xx among the collected rows, and
                // it stays 0 if there are none.
                foreach (int row in
                    rows)
                {
                    maxDepth =
                        System.Math.Max(
                            ____x__x_x_xxxx_xx____x(row).__xxx_x___x__x_x__xx,
                            maxDepth);
                }

                ___x_xx_xx____x_x___x___._x____x_x__x_xx__xx(_x_x_x_xxx_x_xx_xx_xx_xx,
                    __xxx__xx___xxx__x_xx_x_("", "Iû '\tÜF×\u0090£o¹"), false);

                // Each line's depth is the length of the array from _x__x_xxx____x____xxxxxx minus
                // one.
                for (int line = firstRow;
                    line <= lastRow;
                    line++)
                {
                    var lineText =
                        ___x_xx_xx____x_x___x___.__xx____x_xxxxxx_x_xx_x_(line);
                    int depth =
                        Ixlerio._x__xx__x_xxxxx_xx______._x_____xxxx_xxx___x__xx_
                            ._x__x_xxx____x____xxxxxx(lineText, false).Length - 1;

                    // Lines already at or above maxDepth are left alone. For example, with
                    // maxDepth 4 and a depth of 2, two '|' characters are added.
                    if (maxDepth > depth)
                    {
                        int missing =
                            maxDepth - depth;

                        // The start and end are both the line's end, so this is a pure insertion
                        // at the end of the line.
                        __x___x___xx__x__x__x_x_
                        (
                            new string('|', missing),
                            new Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x(
                                line,
                                lineText.Length),
                            new Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x(
                                line,
                                lineText.Length),
                            out var changed,
                            false);
                    }
                }

                // Each row except the smallest is replaced from column 0 to its end with the
                // prefix returned by ____xx__x__x___xxx_xx__, and the kind it returns is tested
                // alongside it.
                foreach (int row in
                    rows)
                {
                    string rowText =
                        ___x_xx_xx____x_x___x___.__xx____x_xxxxxx_x_xx_x_(row);

                    __x____x____xxxx___xxx_x kind;
                    string prefix;

                    kind =
                        Ixlerio._x__xx__x_xxxxx_xx______._x_____xxxx_xxx___x__xx_
                            .____xx__x__x___xxx_xx__(rowText, out prefix);

                    if ( row !=
                        System.Linq.Enumerable.Min(rows) &&
                        (kind != __x____x____xxxx___xxx_x.Default ||
                        kind != 0))
                    {
                        __x___x___xx__x__x__x_x_(
                            prefix,
                            new Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x(
                                row, 0),
                            new Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x(
                                row,
                                rowText.Length),
                            out var changed,
                            false);
                    }
                }

                // Each deletion spans from column 0 of the target line to column 0 of the next
                // line, so the whole line goes, including its line break.
                foreach (int blankLine in
                    blankLines)
                {
                    // Every earlier deletion moves later lines up by one. The blank lines were
                    // added in ascending order, so subtracting the count keeps each target
                    // correct; for blanks {4,6}, the second target is 6 - 1 = 5.
                    int target =
                        blankLine - removedCount;
                    __x___x___xx__x__x__x_x_("", new Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x(
                        target,
                        0),
                        new Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x(
                            target + 1,
                            0), out var removed, false);
                    removedCount = removedCount + 1;
                }

                // Closes the group of edits that the opening call started before the padding loop.
                ___x_xx_xx____x_x___x___.__x____x_xxxx___x____x__(_x_x_x_xxx_x_xx_xx_xx_xx,
                    __xxx__xx___xxx__x_xx_x_("\u008A«§»\u0086¾\u0090\u009Alb}\\rpO]]\\2$;5", "ªu¶ð\u0096\"l×cý"));
            }
        }

        /// <summary>
        /// Converts the given position, stores it in the position members of
        /// __xx_____x_xx_____xx__, and optionally calls __xxxx__x_x___x_x__xx___ before the final
        /// update call.
        /// </summary>
        public void ___xxxx__xx_x_xxx_xx(
            Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x _xxx_xx_x________x___x_x,
            bool _xx__x__xxxxxxx__x_x____, bool _x__xx_x__x_xxxx__x_x_)
        {
            // This call runs before the position is converted or stored.
            ______x_x_x__x__xxx_x();

            // Converts the given position using _x____xxxxxxxx_xx__xx___._xx___xxxx_____x_x__x__
            // and _x_xx_x_x__x_x_x_x_xxx, with all three flags false.
            var position =
                _xxxxx_xx_x_x___xxx._xxx_x___xx_xxx__x__x_(_xxx_xx_x________x___x_x,
                    _x____xxxxxxxx_xx__xx___._xx___xxxx_____x_x__x__,
                    _x_xx_x_x__x_x_x_x_xxx, false, false, false);

            // When the first flag is set, __xxx_x_xx___x__x___xxx_ keeps its old value; the other
            // two members are overwritten in every case.
            if (!_xx__x__xxxxxxx__x_x____)
            {
                __xx_____x_xx_____xx__.__xxx_x_xx___x__x___xxx_ = position;
            }

            // The chained assignment gives _____xx__xxx___x_xx___x and _xx_x____x_x___x_x_x_xxx
            // the same position.
            __xx_____x_xx_____xx__._____xx__xxx___x_xx___x = __xx_____x_xx_____xx__
                ._xx_x____x_x___x_x_x_xxx = position;

            if (_x__xx_x__x_xxxx__x_x_)
            {
                __xxxx__x_x___x_x__xx___();
            }

            // Runs whether or not the optional call above was made.
            _x_x___x_x__xx_xxxx__x_x(false, true);
        }

        /// <summary>
        /// Sets the three position members of __xx_____x_xx_____xx__ from the editor's
        /// _xx_xxx__xx____x___xx__ value.
        /// </summary>
        public void _x_x_xxxxxxx__xx_____()
        {
            var
                state =
                    __xx_____x_xx_____xx__;

            // Assigns the looked-up position to two members through the field, and the whole
            // assignment expression also becomes initial.
            var initial =
                __xx_____x_xx_____xx__._xx_x____x_x___x_x_x_xxx =
                    __xx_____x_xx_____xx__.__xxx_x_xx___x__x___xxx_ =
                        ___x_xx_xx____x_x___x___._x__xxxxx_x_xx__x__x_xx_(
                            ___x_xx_xx____x_x___x___._xx_xxx__xx____x___xx__);

            // The third member is set through the local copy of the field, state.
            state._____xx__xxx___x_xx___x =
                initial;
        }

        /// <summary>
        /// Splits the line at the position's column into text before and after it, then tests a
        /// boundary of the requested kind. Four kinds are handled in two pairs: each pair uses one
        /// predicate, with one kind wanting it true before and false after and the other wanting
        /// the reverse. Every other kind returns false.
        /// </summary>
        public bool __xx_x___xxx_xx_xx___(
            Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x __xxx_xxx_x__xxx_xx_x_xx,
            __xx_xxx___x_x___xxx____ __xxxxxx_x_x_____xxxxx)
        {
            WelreLio.____x_x_xxx___x_x__xx___._xxxx_xx__x____xx____xx_._x____x_x___x__xx_x_x_xx(
                ___x_xx_xx____x_x___x___.__xx____x_xxxxxx_x_xx_x_(
                    __xxx_xxx_x__xxx_xx_x_xx.____x_x___x__xxxxx_x_x_),
                __xxx_xxx_x__xxx_xx_x_xx.______xxx___x__x__x__x_x,
                out var before,
                out var after);
            // True when the text before the column passes ____x_x_xx__xxx_____x_xx and the text
            // after it does not.
            if (__xxxxxx_x_x_____xxxxx == __xx_xxx___x_x___xxx____._xxxx_x__x_x_xx__x_x_x__)
            {
                return WelreLio.____x_x_xxx___x_x__xx___._xxxx_xx__x____xx____xx_
                           .____x_x_xx__xxx_____x_xx(before) &&
                       !WelreLio.____x_x_xxx___x_x__xx___._xxxx_xx__x____xx____xx_
                           .____x_x_xx__xxx_____x_xx(after);
            }

            // The reverse of the previous test: the text after the column passes and the text
            // before it does not.
            if (__xxxxxx_x_x_____xxxxx == __xx_xxx___x_x___xxx____._x_x___xxx___xxx__xxxx__)
            {
                return !WelreLio.____x_x_xxx___x_x__xx___._xxxx_xx__x____xx____xx_
                           .____x_x_xx__xxx_____x_xx(before) &&
                       WelreLio.____x_x_xxx___x_x__xx___._xxxx_xx__x____xx____xx_
                           .____x_x_xx__xxx_____x_xx(after);
            }

            // Same shape as the first pair, but using the predicate __x_x__x_x____xx_xx_____.
            if (__xxxxxx_x_x_____xxxxx == __xx_xxx___x_x___xxx____._x__x_xx____x__x________)
            {
                return WelreLio.____x_x_xxx___x_x__xx___._xxxx_xx__x____xx____xx_
                           .__x_x__x_x____xx_xx_____(before) &&
                       !WelreLio.____x_x_xxx___x_x__xx___._xxxx_xx__x____xx____xx_
                           .__x_x__x_x____xx_xx_____(after);
            }

            if (__xxxxxx_x_x_____xxxxx == __xx_xxx___x_x___xxx____._xx__x_x_x_x_x_x___x_x_x)
            {
                return !WelreLio.____x_x_xxx___x_x__xx___._xxxx_xx__x____xx____xx_
                           .__x_x__x_x____xx_xx_____(before) &&
                       WelreLio.____x_x_xxx___x_x__xx___._xxxx_xx__x____xx____xx_
                           .__x_x__x_x____xx_xx_____(after);
            }

            // Kinds outside the four paired ones never count as a boundary here.
            return false;
        }

        /// <summary>
        /// Widens the boundary test: it returns true if the strict test passes, and otherwise
        /// applies a looser per-kind rule to the same split of the line.
        /// </summary>
        public bool __xxxxx__xxx_xxxx__x_x_x(
            Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x _xxxx___xx_x__xx_xx_xx,
            __xx_xxx___x_x___xxx____ ___x_xx_x___x_xxxxxx)
        {
            if (__xx_x___xxx_xx_xx___(_xxxx___xx_x__xx_xx_xx, ___x_xx_x___x_xxxxxx))
            {
                return true;
            }

            // Splits the line again, because the strict test keeps its own before and after text
            // to itself.
            WelreLio.____x_x_xxx___x_x__xx___._xxxx_xx__x____xx____xx_._x____x_x___x__xx_x_x_xx(
                ___x_xx_xx____x_x___x___.__xx____x_xxxxxx_x_xx_x_(_xxxx___xx_x__xx_xx_xx.____x_x___x__xxxxx_x_x_),
                _xxxx___xx_x__xx_xx_xx.______xxx___x__x__x__x_x,
                out var before,
                out var after);
            // For the __x_x__x_x____xx_xx_____ pair, the position also counts when neither side
            // passes __x___xxxx_x____xxxx_x_.
            if (___x_xx_x___x_xxxxxx == __xx_xxx___x_x___xxx____._x__x_xx____x__x________ ||
                ___x_xx_x___x_xxxxxx == __xx_xxx___x_x___xxx____._xx__x_x_x_x_x_x___x_x_x)
            {
                return !WelreLio.____x_x_xxx___x_x__xx___._xxxx_xx__x____xx____xx_
                           .__x___xxxx_x____xxxx_x_(before) &&
                       !WelreLio.____x_x_xxx___x_x__xx___._xxxx_xx__x____xx____xx_
                           .__x___xxxx_x____xxxx_x_(
                               after);
            }

            // For the first pair, both kinds accept the case where the text before passes and the
            // text after does not. So _x_x___xxx___xxx__xxxx__ succeeds on either its own strict
            // shape or this one.
            return (___x_xx_x___x_xxxxxx == __xx_xxx___x_x___xxx____._xxxx_x__x_x_xx__x_x_x__ ||
                    ___x_xx_x___x_xxxxxx == __xx_xxx___x_x___xxx____._x_x___xxx___xxx__xxxx__) &&
                   (WelreLio.____x_x_xxx___x_x__xx___._xxxx_xx__x____xx____xx_
                       .____x_x_xx__xxx_____x_xx(before) &&
                    !WelreLio.____x_x_xxx___x_x__xx___._xxxx_xx__x____xx____xx_
                        .____x_x_xx__xxx_____x_xx(after));
        }

        /// <summary>
        /// Maps each kind to the first member of its pair, for example _x_x___xxx___xxx__xxxx__ to
        /// _xxxx_x__x_x_xx__x_x_x__. Unlisted kinds are returned unchanged. _x_xxxxxx_x____xxxx_
        /// uses the result for its backward search.
        /// </summary>
        private __xx_xxx___x_x___xxx____ ___xxxxxx___xx__x_x____x(__xx_xxx___x_x___xxx____ _xx_x_xx_xxx_xx_xx___x)
        {
            switch (_xx_x_xx_xxx_xx_xx___x)
            {
                case __xx_xxx___x_x___xxx____.__xx_____x___x_xxx_x_:
                    return __xx_xxx___x_x___xxx____.__xx_____x___x_xxx_x_;
                case __xx_xxx___x_x___xxx____.___xxxxx_xxx__x____xx_x:
                    return __xx_xxx___x_x___xxx____.__xx_____x___x_xxx_x_;
                case __xx_xxx___x_x___xxx____._xxxx_x__x_x_xx__x_x_x__:
                    return __xx_xxx___x_x___xxx____._xxxx_x__x_x_xx__x_x_x__;
                case __xx_xxx___x_x___xxx____._x_x___xxx___xxx__xxxx__:
                    return __xx_xxx___x_x___xxx____._xxxx_x__x_x_xx__x_x_x__;
                case __xx_xxx___x_x___xxx____._x__x_xx____x__x________:
                    return __xx_xxx___x_x___xxx____._x__x_xx____x__x________;
                case __xx_xxx___x_x___xxx____._xx__x_x_x_x_x_x___x_x_x:
                    return __xx_xxx___x_x___xxx____._x__x_xx____x__x________;
                case __xx_xxx___x_x___xxx____.____x_x__xx_xxxx__xxxx_:
                    return __xx_xxx___x_x___xxx____.____x_x__xx_xxxx__xxxx_;
                case __xx_xxx___x_x___xxx____._xxxx___xx_____xxx_xxx:
                    return __xx_xxx___x_x___xxx____.____x_x__xx_xxxx__xxxx_;
                case __xx_xxx___x_x___xxx____._xx____x_xx_x_x_xx_x_:
                    return __xx_xxx___x_x___xxx____._xx____x_xx_x_x_xx_x_;
                case __xx_xxx___x_x___xxx____._xx_xxx_x__xxx_x__xxx_xx:
                    return __xx_xxx___x_x___xxx____._xx____x_xx_x_x_xx_x_;
                default:
                    return _xx_x_xx_xxx_xx_xx___x;
            }
        }

        /// <summary>
        /// Mirror of the previous switch: it maps each kind to the second member of its pair, which
        /// is used for the forward search.
        /// </summary>
        private __xx_xxx___x_x___xxx____ ___xx_xxx__xxxxxxxxxx__(__xx_xxx___x_x___xxx____ _x_xx_xxxx_x_xx_____x_x_)
        {
            switch (_x_xx_xxxx_x_xx_____x_x_)
            {
                case __xx_xxx___x_x___xxx____.__xx_____x___x_xxx_x_:
                    return __xx_xxx___x_x___xxx____.___xxxxx_xxx__x____xx_x;
                case __xx_xxx___x_x___xxx____.___xxxxx_xxx__x____xx_x:
                    return __xx_xxx___x_x___xxx____.___xxxxx_xxx__x____xx_x;
                case __xx_xxx___x_x___xxx____._xxxx_x__x_x_xx__x_x_x__:
                    return __xx_xxx___x_x___xxx____._x_x___xxx___xxx__xxxx__;
                case __xx_xxx___x_x___xxx____._x_x___xxx___xxx__xxxx__:
                    return __xx_xxx___x_x___xxx____._x_x___xxx___xxx__xxxx__;
                case __xx_xxx___x_x___xxx____._x__x_xx____x__x________:
                    return __xx_xxx___x_x___xxx____._xx__x_x_x_x_x_x___x_x_x;
                case __xx_xxx___x_x___xxx____._xx__x_x_x_x_x_x___x_x_x:
                    return __xx_xxx___x_x___xxx____._xx__x_x_x_x_x_x___x_x_x;
                case __xx_xxx___x_x___xxx____.____x_x__xx_xxxx__xxxx_:
                    return __xx_xxx___x_x___xxx____._xxxx___xx_____xxx_xxx;
                case __xx_xxx___x_x___xxx____._xxxx___xx_____xxx_xxx:
                    return __xx_xxx___x_x___xxx____._xxxx___xx_____xxx_xxx;
                case __xx_xxx___x_x___xxx____._xx____x_xx_x_x_xx_x_:
                    return __xx_xxx___x_x___xxx____._xx_xxx_x__xxx_x__xxx_xx;
                case __xx_xxx___x_x___xxx____._xx_xxx_x__xxx_x__xxx_xx:
                    return __xx_xxx___x_x___xxx____._xx_xxx_x__xxx_x__xxx_xx;
                default:
                    return _x_xx_xxxx_x_xx_____x_x_;
            }
        }

        /// <summary>
        /// Finds the span around a position for a given kind. Both outputs start as the input
        /// position, so if the position fails the widened boundary test, the caller gets an empty
        /// span at that position.
        /// </summary>
        public void _x_xxxxxx_x____xxxx_(
            Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x _x_x__xx_x_xx_x__xx__x__,
            __xx_xxx___x_x___xxx____ _x____xxx_xxx__x_x_xxx,
            out
            Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x __x____x___xx__xxxx_____,
            out Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x _xx__xxx__x__xxx_x__x__x)
        {
            __x____x___xx__xxxx_____ = _x_x__xx_x_xx_x__xx__x__;
            _xx__xxx__x__xxx_x__x__x = _x_x__xx_x_xx_x__xx__x__;

            if (!__xxxxx__xxx_xxxx__x_x_x(_x_x__xx_x_xx_x__xx__x__, _x____xxx_xxx__x_x_xxx))
            {
                return;
            }

            Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x lineStart,
                lineEnd;

            // Gets the start and end of the position's line so that a search is skipped when the
            // position already sits on that edge.
            ___x_xx_xx____x_x___x___._______xx__xxxx_xx_xx_x_(
                ___x_xx_xx____x_x___x___._x___xx_xx___xx___x__xxx(_x_x__xx_x_xx_x__xx__x__.____x_x___x__xxxxx_x_x_),
                false,
                out lineStart,
                out lineEnd
            );

            // The backward search uses the pair's first kind and the forward search uses its
            // second, whichever kind of the pair was passed in.
            var
                backwardKind =
                    ___xxxxxx___xx__x_x____x(_x____xxx_xxx__x_x_xxx);

            var
                forwardKind =
                    ___xx_xxx__xxxxxxxxxx__(_x____xxx_xxx__x_x_xxx);

            // At the line's start the position itself is used; otherwise ___xx____x___xxx_xx____x
            // searches with the backward kind.
            var start =
                _x_x__xx_x_xx_x__xx__x__ == lineStart
                    ? _x_x__xx_x_xx_x__xx__x__
                    : ___xx____x___xxx_xx____x(backwardKind, _x_x__xx_x_xx_x__xx__x__);

            var end =
                _x_x__xx_x_xx_x__xx__x__ == lineEnd
                    ? _x_x__xx_x_xx_x__xx__x__
                    : ___xx____x___xxx_xx____x(forwardKind, _x_x__xx_x_xx_x__xx__x__);

            // The outputs are always ordered, so the first is never after the second. If the two
            // searches cross, they are swapped below.
            if (start <= end)
            {
                __x____x___xx__xxxx_____ = start;
                _xx__xxx__x__xxx_x__x__x = end;

                return;
            }

            __x____x___xx__xxxx_____ = end;
            _xx__xxx__x__xxx_x__x__x = start;
        }
    }
}
