/*
 * Computes seven on/off option states for a selection and changes the indent level or nesting of
 * the selected lines. Each edit method first asks
 * __x_x_xx___x_xx_xxx_xxx_.__xxxxx_x_x__x_xxxxx___x about two fields of the selection. When it
 * answers true, the work goes to ___xx___x__x__xx___xxxx_, whose lambda reruns the same method on
 * organizer._xx______x__x__x____x_xx with organizer._xx____xxxxx__xx__x_x and returns the text and
 * changed selection in the private struct. Otherwise lines come from _xxx_xx______xx_x_x_____,
 * their fields are edited in place, and __xx__xx_x_xxx_x__xx____ rebuilds the line texts and the
 * new selection, which are joined with a separator. String literals pass through Unscramble, which
 * XORs each character with a mask that depends on its position.
 */
using Ixlerio._xxxx______x_xxxx_x_xxx;


namespace Ixlerio._xx_xxxxxxxx__xxxx___xx
{
    public partial class ____x__xx_xxxxxxx_xxxxx_
    {
        /// <summary>
        /// Returns one flag for each of seven ___________x_x_xxxxx__ keys. When
        /// selection._x____xx__x_xx__x_x_xxx is false, each flag is copied from the current format
        /// that ____xx__x_x___xxxx_xx__x reports. When it is true, a flag is true only if no part
        /// of any line has it false, so an empty lines list, or lines with no parts, gives true for
        /// all seven.
        /// </summary>
        internal System.Collections.Generic.Dictionary<
            ___________x_x_xxxxx__,
            bool
        > _xxx_x_xx_xx___x___x_x(
            global::System.Collections.Generic.List<___x_xxx_x_x__x____x_xxx>
                lines,
            __x__x_xxxx____xxx____ selection,
            bool? forcedState = null
        )
        {
            global::System.Collections.Generic.Dictionary<
                ___________x_x_xxxxx__,
                bool
            > states = new global::System.Collections.Generic.Dictionary<
                ___________x_x_xxxxx__,
                bool
            >();
            // With forcedState given, every key gets that one value and neither the lines nor the
            // selection is read.
            if (forcedState != null)
            {
                states.Add(
                    ___________x_x_xxxxx__._x_x_x_x_xx___xxx__x__x,
                    (bool)forcedState
                );
                states.Add(
                    ___________x_x_xxxxx__._xxxx_xx____x_xx___x_x_x,
                    (bool)forcedState
                );
                states.Add(
                    ___________x_x_xxxxx__._xxx_x_xx_x_x_x__xx__xx,
                    (bool)forcedState
                );
                states.Add(
                    ___________x_x_xxxxx__.__xx_x_x_____xxxx___xxxx,
                    (bool)forcedState
                );
                states.Add(
                    ___________x_x_xxxxx__._xxx_x_xx__xx___xxxxx__,
                    (bool)forcedState
                );
                states.Add(
                    ___________x_x_xxxxx__.____x_xxxx_xxxxx_x_x__x_,
                    (bool)forcedState
                );
                states.Add(
                    ___________x_x_xxxxx__.____xxxx____x_xxx___xxx,
                    (bool)forcedState
                );

                // The early return skips the format lookup entirely.
                return states;
            }

            bool state1, state2, state3, state4, state5,
                state6, state7;

            // Only current is used below, and only in the branch where the selection flag is
            // false, but the call runs in both cases.
            ____xx__x_x___xxxx_xx__x(selection, out var lineFormat, out var current);

            // Example: if the lines hold two parts, one with this property true and one with it
            // false, Any finds the false one and state1 becomes false. If both are true, state1 is
            // true.
            state1 =
                !selection._x____xx__x_xx__x_x_xxx
                    ? current
                        .____x_____x____x_x_xxxxx
                    : !System.Linq.Enumerable.Any(
                        lines,
                        line
                            => System.Linq.Enumerable.Any(
                                line._x_____x_x__xx_x__xxx_xx,
                                part => !part.____x_____x____x_x_xxxxx)
                    );

            state2 =
                !selection._x____xx__x_xx__x_x_xxx
                    ? current
                        .____x_xx__x__x__xxxxx
                    : !System.Linq.Enumerable.Any(
                        lines,
                        line
                            => System.Linq.Enumerable.Any(
                                line._x_____x_x__xx_x__xxx_xx,
                                part => !part.____x_xx__x__x__xxxxx)
                    );

            state3 = !selection._x____xx__x_xx__x_x_xxx
                ? current._x_xx_xx_x_xx_xxxxx_x
                : !System.Linq.Enumerable.Any(
                    lines,
                    line
                        => System.Linq.Enumerable.Any(
                            line._x_____x_x__xx_x__xxx_xx,
                            part => !part._x_xx_xx_x_xx_xxxxx_x)
                );

            state4 = !selection._x____xx__x_xx__x_x_xxx
                ? current
                    .______xxx_xx__x____xxxx_
                : !System.Linq.Enumerable.Any(
                    lines,
                    line
                        => System.Linq.Enumerable.Any(
                            line._x_____x_x__xx_x__xxx_xx,
                            part => !part.______xxx_xx__x____xxxx_)
                );

            state5 = !selection._x____xx__x_xx__x_x_xxx
                ? current
                    .__x___xxx_x___x___x___x
                : !System.Linq.Enumerable.Any(
                    lines,
                    line
                        => System.Linq.Enumerable.Any(
                            line._x_____x_x__xx_x__xxx_xx,
                            part => !part.__x___xxx_x___x___x___x)
                );

            state6 = !selection._x____xx__x_xx__x_x_xxx
                ? current
                    .____x_x_x___xx_xxx_
                : !System.Linq.Enumerable.Any(
                    lines,
                    line
                        => System.Linq.Enumerable.Any(
                            line._x_____x_x__xx_x__xxx_xx,
                            part => !part.____x_x_x___xx_xxx_)
                );

            state7 = !selection._x____xx__x_xx__x_x_xxx
                ? current
                    ._x___x_____xxx____x_xx
                : !System.Linq.Enumerable.Any(
                    lines,
                    line
                        => System.Linq.Enumerable.Any(
                            line._x_____x_x__xx_x__xxx_xx,
                            part => !part._x___x_____xxx____x_xx)
                );


            // Dictionary.Add throws on a repeated key, so the seven keys added here must all be
            // distinct values.
            states.Add(
                ___________x_x_xxxxx__._x_x_x_x_xx___xxx__x__x,
                state1
            );
            states.Add(
                ___________x_x_xxxxx__._xxxx_xx____x_xx___x_x_x,
                state2
            );
            states.Add(
                ___________x_x_xxxxx__._xxx_x_xx_x_x_x__xx__xx,
                state3
            );
            states.Add(
                ___________x_x_xxxxx__.__xx_x_x_____xxxx___xxxx,
                state4
            );
            states.Add(
                ___________x_x_xxxxx__._xxx_x_xx__xx___xxxxx__,
                state5
            );
            states.Add(
                ___________x_x_xxxxx__.____x_xxxx_xxxxx_x_x__x_,
                state6
            );
            states.Add(
                ___________x_x_xxxxx__.____xxxx____x_xxx___xxx,
                state7
            );

            return states;
        }

        /// <summary>
        /// Shifts the level of every selected line by delta and returns the rebuilt text, with the
        /// resulting selection passed back through newSelection.
        /// </summary>
        internal string _x__xxxxx__x__xxxx__x_(
            __x__x_xxxx____xxx____ selection,
            out __x__x_xxxx____xxx____ newSelection,
            int delta
        )
        {
            // Only single steps are accepted; any other delta throws, and its value is appended to
            // the message.
            if (delta != 1 && delta != -1)
            {
                throw new global::System.Exception(
                    Unscramble("JdgysOI\u0014_'%$6~\u0013\r\u001F\u000Fä¨", "\u0084'\u0093Ã")
                    + $"{delta}"
                );
            }

            // When this check passes, the edit is delegated and this method runs again on the
            // inner organizer's own selection.
            if (__x_x_xx___x_xx_xxx_xxx_.__xxxxx_x_x__x_xxxxx___x(
                selection.__x_xxxxx_xxxxx___xx_xx,
                selection._x_x_x______xx____xxxx__
            ))
            {
                return ___xx___x__x__xx___xxxx_(
                    selection,
                    out newSelection,
                    (organizer) =>
                    {
                        // This is a recursive call of the same method on the inner object, with
                        // the same delta.
                        string text = organizer._xx______x__x__x____x_xx._x__xxxxx__x__xxxx__x_(
                            organizer._xx____xxxxx__xx__x_x,
                            out var changedSelection,
                            delta
                        );
                        return new __x__xxx__x__xx___xxxxx
                        {
                            _x_x____x__x_xxx___x__x_ = text,
                            _xx_xxx_x_xx__xxxx___x = changedSelection
                        };
                    },
                    false
                );
            }


            // The three false arguments are passed unchanged to the line lookup used by the
            // outdent path as well.
            global::System.Collections.Generic.List<
                ___x_xxx_x_x__x____x_xxx
            > lines = __x_____xxx__xxx________._xx______x__x__x____x_xx._xxx_xx______xx_x_x_____(
                selection,
                false,
                false,
                false
            );

            // If every line has one of the three flags, the step is handled by the nesting logic
            // instead. All is true for an empty list, so an empty selection also goes this way.
            if (global::System.Linq.Enumerable.All(
                    lines,
                    line
                        => line.__xx___xx__xx_x___xx__xx._x__x____xx_xxx__xxxxx
                           || line.__xx___xx__xx_x___xx__xx.__xxxxx_xx___xxxxxxx_x
                           || line.__xx___xx__xx_x___xx__xx._xx__x__xxx___x__xxx_xx
                )
               )
            {
                // A delta of -1 maps to outdent = true and +1 to outdent = false.
                return _x_____x___xx___x(
                    selection,
                    out newSelection,
                    delta == -1
                );
            }

            foreach (___x_xxx_x_x__x____x_xxx line in lines)
            {
                // The level is edited in place on each line object, so the rebuild below sees the
                // new values.
                line.__xx___xx__xx_x___xx__xx._x___xxx_x____xx_xx____ += delta;
                // Clamping keeps the level from going negative. For example, level 0 with delta -1
                // gives -1, which is reset to 0, while level 3 with delta -1 becomes 2.
                if (line.__xx___xx__xx_x___xx__xx._x___xxx_x____xx_xx____ < 0)
                {
                    line.__xx___xx__xx_x___xx__xx._x___xxx_x____xx_xx____ = 0;
                }
            }

            // The rebuilt line texts are joined with one separator, and the rebuild also produces
            // newSelection.
            return string.Join(
                Unscramble("Ò", "§W\u0087Rõo\u0096Ñ"),
                __x_____xxx__xxx________._xx______x__x__x____x_xx.__xx__xx_x_xxx_x__xx____(
                    lines,
                    out newSelection
                )
            );
        }

        /// <summary>
        /// Adjusts nesting for each selected line. The change depends on whether the line's
        /// _xxxxxx_x_x_x__xx_xxxxx_ is positive, and on outdent.
        /// </summary>
        internal string _x_____x___xx___x(
            __x__x_xxxx____xxx____ selection,
            out __x__x_xxxx____xxx____ newSelection,
            bool outdent)
        {
            // This is the same delegation as in the level method, but it passes outdent through
            // instead of delta.
            if (__x_x_xx___x_xx_xxx_xxx_
                .__xxxxx_x_x__x_xxxxx___x(selection
                    .__x_xxxxx_xxxxx___xx_xx, selection._x_x_x______xx____xxxx__))
            {
                return ___xx___x__x__xx___xxxx_(selection,
                    out newSelection,
                    (organizer) =>
                    {
                        string text = organizer._xx______x__x__x____x_xx
                            ._x_____x___xx___x(
                                organizer._xx____xxxxx__xx__x_x,
                                out var changedSelection,
                                outdent);
                        return new __x__xxx__x__xx___xxxxx
                        {
                            _x_x____x__x_xxx___x__x_ = text,
                            _xx_xxx_x_xx__xxxx___x = changedSelection
                        };
                    },
                    false);
            }

            var lines = __x_____xxx__xxx________._xx______x__x__x____x_xx
                ._xxx_xx______xx_x_x_____(selection, false, false, false);
            foreach (var line in lines)
            {
                string lineText = __x_x_xx___x_xx_xxx_xxx_
                    ._xx__xx________x______(line._xxxxx__xxxxxx___x_xx_x);
                // Lines for which this check returns true are skipped and keep their values.
                if (!____xxxx_x_x___x__x__._x___x_x_xx_x______xxx__(lineText))
                {
                    // The indent counts two per level plus the length of the string derived from
                    // _____x_xxx_x__xxxx_xx. For example, level 2 and a four-character string give
                    // 2*2 + 4 = 8.
                    int indent
                        = line.__xx___xx__xx_x___xx__xx._x___xxx_x____xx_xx____ * 2;
                    indent += ____xxxx_x_x___x__x__
                        .__x_____xx___x__x__xx__(
                            line.__xx___xx__xx_x___xx__xx._____x_xxx_x__xxxx_xx)
                        .Length;

                    __x_____xx____x_x____x_ position = new __x_____xx____x_x____x_(
                        line._xxxxx__xxxxxx___x_xx_x,
                        indent
                    );

                    // A positive field is stepped between two bounds; otherwise the
                    // _xxxxx___x_xxxx_x__x__xx counter is changed.
                    if (line.__xx___xx__xx_x___xx__xx._xxxxxx_x_x_x__xx_xxxxx_ > 0)
                    {
                        // When the selection flag is true, lines with a positive field are left
                        // unchanged.
                        if (!selection._x____xx__x_xx__x_x_xxx)
                        {
                            if (outdent)
                            {
                                // Outdent decrements the field unless it already equals the
                                // ____xx__xx_xxx_x__x_xx_ member, which acts as the lower stop.
                                if (line.__xx___xx__xx_x___xx__xx
                                        ._xxxxxx_x_x_x__xx_xxxxx_ !=
                                    _x_x_xxx__x_x_xx___x__x_.____xx__xx_xxx_x__x_xx_)
                                {
                                    line.__xx___xx__xx_x___xx__xx
                                            ._xxxxxx_x_x_x__xx_xxxxx_ =
                                        line.__xx___xx__xx_x___xx__xx
                                            ._xxxxxx_x_x_x__xx_xxxxx_ - 1;
                                }
                            }
                            else if (line.__xx___xx__xx_x___xx__xx
                                         ._xxxxxx_x_x_x__xx_xxxxx_ !=
                                     _x_x_xxx__x_x_xx___x__x_._xx_x__xxxx__xxxx____x)
                            {
                                // Indent increments the field unless it already equals the
                                // _xx_x__xxxx__xxxx____x member.
                                line.__xx___xx__xx_x___xx__xx
                                        ._xxxxxx_x_x_x__xx_xxxxx_ =
                                    line.__xx___xx__xx_x___xx__xx
                                        ._xxxxxx_x_x_x__xx_xxxxx_ + 1;
                            }
                        }
                    }
                    else
                    {
                        if (outdent)
                        {
                            // The length check comes before the index, so a line shorter than the
                            // computed column cannot throw. The counter is decremented only when a
                            // tab sits at that column.
                            if (lineText
                                    .Length > position.________xxx_x__x___xx__x &&
                                lineText[position
                                    .________xxx_x__x___xx__x] == '\t')
                            {
                                line.__xx___xx__xx_x___xx__xx
                                        ._xxxxx___x_xxxx_x__x__xx
                                    --;
                            }
                        }
                        else if (line.__xx___xx__xx_x___xx__xx
                            .__xxxxx_xx___xxxxxxx_x)
                        {
                            // Each of the three non-outdent branches adds 1 to the same counter,
                            // whichever flag matched.
                            line.__xx___xx__xx_x___xx__xx._xxxxx___x_xxxx_x__x__xx
                                += 1;
                        }
                        else if (line.__xx___xx__xx_x___xx__xx
                            .____x__x_xx_x__x_____xx_)
                        {
                            line.__xx___xx__xx_x___xx__xx._xxxxx___x_xxxx_x__x__xx
                                += 1;
                        }
                        else
                        {
                            line.__xx___xx__xx_x___xx__xx._xxxxx___x_xxxx_x__x__xx
                                += 1;
                        }
                    }
                }
            }

            // As in the level method, the rebuilt lines are joined and newSelection comes from the
            // rebuild.
            return string.Join(Unscramble("»", "\u00A0Àµ\u009A\u008B¦TÖa#å.¦åh"),
                __x_____xxx__xxx________._xx______x__x__x____x_xx.__xx__xx_x_xxx_x__xx____(lines,
                    out newSelection));
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, wrapped to the char range. Because
        /// % binds tighter than ^, each character is XORed with (seed + 7*i) % 255. For example, a
        /// seed of 300 gives masks 45, 52 and 59 for positions 0 to 2. Applying the same key twice
        /// returns the input, and the output has the same length as text.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (
                (char)(
                    key[0] +
                    key[1] +
                    key[2] +
                    key[3]));
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] =
                    ((char)(chars[i] ^ (seed + i * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// Carries text and the changed selection out of the lambdas passed to
        /// ___xx___x__x__xx___xxxx_.
        /// </summary>
        private struct __x__xxx__x__xx___xxxxx
        {
            internal string _x_x____x__x_xxx___x__x_;
            internal __x__x_xxxx____xxx____ _xx_xxx_x_xx__xxxx___x;
        }
    }
}
