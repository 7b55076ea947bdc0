/*
 * Six command classes are each registered through the `______xx_x_xxxxx_x_x_x_` attribute under a
 * "NotesTable." string ID, and each overrides the same base members: an availability check over a
 * context, a string property built by appending `Decode` output to the base value, and an execute
 * method taking a context and a `useTarget` flag. The checks mostly read state from the shared
 * `__xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_` object, chiefly an index taken from its
 * `_xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_`. The execute methods mostly take their position
 * from the context instead. Execute reads those positions when it is called, so it sees whatever
 * state exists at that moment rather than what the availability check saw. Every class carries its
 * own private copy of the same `Decode` routine.
 */
using Ixlerio;
using System;

namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__ {

    /// <summary>
    /// Registered as "NotesTable.MoveRowUp". Its members branch on whether
    /// `___xx__x_xxxxxx_x_x___x_` is set; when it is, they use that object's own position and flag
    /// instead of the shared object's values.
    /// </summary>
    [______xx_x_xxxxx_x_x_x_("NotesTable.MoveRowUp")]
    public class MoveRowUpCommand : ___xx____xx_xx_x___x_x__ {
        /// <summary>
        /// When `___xx__x_xxxxxx_x_x___x_` is set, the base check is skipped entirely and the
        /// result depends only on `_x_x__x__x__xxxx____x_` for that object's index. Otherwise three
        /// terms must all hold: the base check, the `____xxxxx__x__x__` flag, and the predicate
        /// being false for the shared object's index. Because `&amp;&amp;` short-circuits, the
        /// later terms are evaluated only if the base check passes.
        /// </summary>
        public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ context) {
            if (___xx__x_xxxxxx_x_x___x_ != null) {
                return !_x_x__x__x__xxxx____x_(___xx__x_xxxxxx_x_x___x_.__xxxx_xxx____x_xxx_xx_._xxxx__x___xxx_x__x___x_);
            }

            return base._xxx__x_____xxx__xxxx__(context)
                && ____xxxxx__x__x__
                && !_x_x__x__x__xxxx____x_(__xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_);
        }

        /// <summary>
        /// Returns the negation of the object's `__xx__x__xxx_xx_xx____x` flag when the object is
        /// set, and defers to the base only when it is null.
        /// </summary>
        public override bool __x___xxx_xx_xx__xx_xx_x(_xx_xx___x_xxxxx_xx__x__ context) {
            if (___xx__x_xxxxxx_x_x___x_ != null) {
                return !___xx__x_xxxxxx_x_x___x_.__xx__x__xxx_xx_xx____x;
            }

            return base.__x___xxx_xx_xx__xx_xx_x(context);
        }

        public override string __xxxxxx____x_xxx_x___x_ {
            get {
                // With no object set, the base string is returned unchanged; a suffix is appended
                // only when the object exists.
                if (___xx__x_xxxxxx_x_x___x_ == null) {
                    return base.__xxxxxx____x_xxx_x___x_;
                }
                return base.__xxxxxx____x_xxx_x___x_ + Decode("Ac\u007F|vHJ", "");
            }
        }

        /// <summary>
        /// Runs `Decode` on every read of the property, because nothing is cached.
        /// </summary>
        public override string _xx___xx_x___xx__x_x_xxx {
            get {
                return base._xx___xx_x___xx__x_x_xxx + Decode("\u0003!!24\n\u000C", "H=\u0094'|À\u0003N ö");
            }
        }

        /// <summary>
        /// The position from the context is the default. The object's position replaces it only
        /// when `useTarget` is true and the object is non-null, so a set object is ignored whenever
        /// `useTarget` is false.
        /// </summary>
        public override void ___x__xx_x_xxx__x_xxx_xx(____xx__xx_____x_x___xxx context, bool useTarget) {
            Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx position = context.___xxxxx_xxxxx_xxxx_xxx_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_;
            if (useTarget && ___xx__x_xxxxxx_x_x___x_ != null) {
                position = ___xx__x_xxxxxx_x_x___x_.__xxxx_xxx____x_xxx_xx_;
            }

            context.___xxxxx_xxxxx_xxxx_xxx_._x_x___xxx_x______x___(position);
        }

        /// <summary>
        /// Builds a key by adding the first four salt characters and truncating the sum to a 16-bit
        /// char, which is unchecked by default. Each character of `value` is then XORed with `(key
        /// + i*7) % 255`. For example, a key of 100 gives masks 100, 107, 114, …, and at i = 23 the
        /// sum 261 wraps to 6. The salt must hold at least four characters, or indexing throws
        /// `IndexOutOfRangeException`. Characters after the fourth have no effect. Because the
        /// operation is XOR, applying it twice with the same salt restores the input.
        /// </summary>
        private static string Decode(string value, string salt) {
            char key = (char)(salt[0] + salt[1] +
                              salt[2] + salt[3]);
            var m = value.ToCharArray();
            for (int i = 0; i < m.Length; i++) {
                // The mask is always below 255, so only the low byte of each character changes and
                // its high byte is kept.
                m[i] = (char)(m[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(m);
        }
    }

    /// <summary>
    /// Registered as "NotesTable.MoveRowDown". It follows the same target-or-shared pattern as the
    /// row-up command, but execute calls `_x_x____x_xxxx__xx_x_x` instead.
    /// </summary>
    [______xx_x_xxxxx_x_x_x_("NotesTable.MoveRowDown")]
    public class MoveRowDownCommand : ___xx____xx_xx_x___x_x__ {
        /// <summary>
        /// Unlike the row-up command, the base check here applies first even when the object is
        /// set. A failing base check returns false before any other state is read.
        /// </summary>
        public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ context) {
            if (!base._xxx__x_____xxx__xxxx__(context))
                return false;
            // With the object set, the result is simply `_x_xxx_x__xxx_x_xxx__xx` for the index
            // one past the object's position.
            if (___xx__x_xxxxxx_x_x___x_ != null) {
                return __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xx_xx_x_x___xx__x_._x_xxx_x__xxx_x_xxx__xx(
                    ___xx__x_xxxxxx_x_x___x_.__xxxx_xxx____x_xxx_xx_._xxxx__x___xxx_x__x___x_ + 1);
            }

            int rowIdx = __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_
                ._xxxx__x___xxx_x__x___x_;
            // This is true when the predicate holds at `rowIdx` but not at `rowIdx + 1`. For
            // example, if it holds for indices 0 to 4, then `rowIdx` 4 gives true and disables the
            // command, while `rowIdx` 3 gives false.
            bool bSelectionIsEof = __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xx_xx_x_x___xx__x_._x_xxx_x__xxx_x_xxx__xx(rowIdx)
                && !__xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xx_xx_x_x___xx__x_._x_xxx_x__xxx_x_xxx__xx(rowIdx + 1);
            return ____xxxxx__x__x__ && !bSelectionIsEof;
        }

        /// <summary>
        /// Same rule as the row-up command: the negated object flag when the object is set,
        /// otherwise the base result.
        /// </summary>
        public override bool __x___xxx_xx_xx__xx_xx_x(_xx_xx___x_xxxxx_xx__x__ context) {
            if (___xx__x_xxxxxx_x_x___x_ != null) {
                return !___xx__x_xxxxxx_x_x___x_.__xx__x__xxx_xx_xx____x;
            }

            return base.__x___xxx_xx_xx__xx_xx_x(context);
        }

        public override string __xxxxxx____x_xxx_x___x_ {
            get {
                // The base value is returned unchanged when no object is set.
                if (___xx__x_xxxxxx_x_x___x_ == null) {
                    return base.__xxxxxx____x_xxx_x___x_;
                }
                return base.__xxxxxx____x_xxx_x___x_ + Decode("", "y;]BÃ$Á[");
            }
        }

        public override string _xx___xx_x___xx__x_x_xxx {
            get {
                return base._xx___xx_x___xx__x_x_xxx + Decode("", "*9Ù\u008Bþp8\u0008²8)ÏË");
            }
        }

        /// <summary>
        /// This is the same XOR routine as in the row-up command. Each class keeps its own private
        /// copy, so an edit to one copy does not reach the others.
        /// </summary>
        private static string Decode(string value, string salt) {
            char key = (char)(salt[0] + salt[1] +
                              salt[2] + salt[3]);
            var m = value.ToCharArray();
            for (int i = 0; i < m.Length; i++) {
                m[i] = (char)(m[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(m);
        }

        /// <summary>
        /// The position is chosen exactly as in the row-up command, with the object overriding the
        /// context only when `useTarget` is true.
        /// </summary>
        public override void ___x__xx_x_xxx__x_xxx_xx(____xx__xx_____x_x___xxx context, bool useTarget) {
            Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx position = context.___xxxxx_xxxxx_xxxx_xxx_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_;
            if (useTarget && ___xx__x_xxxxxx_x_x___x_ != null) {
                position = ___xx__x_xxxxxx_x_x___x_.__xxxx_xxx____x_xxx_xx_;
            }

            context.___xxxxx_xxxxx_xxxx_xxx_._x_x____x_xxxx__xx_x_x(position);
        }
    }

    /// <summary>
    /// Registered as "NotesTable.TableTheme". Its execute method ignores both the context and
    /// `useTarget`, and works only through the shared object.
    /// </summary>
    [______xx_x_xxxxx_x_x_x_("NotesTable.TableTheme")]
    public class TableThemeCommand : ___xx____xx_xx_x___x_x__ {
        /// <summary>
        /// Always returns true; neither the context nor the base check is consulted.
        /// </summary>
        public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ context) {
            return true;
        }

        public override string _xx___xx_x___xx__x_x_xxx {
            get {
                return base._xx___xx_x___xx__x_x_xxx + Decode("", "±K\u001E6");
            }
        }

        public override void ___x__xx_x_xxx__x_xxx_xx(____xx__xx_____x_x___xxx context, bool useTarget) {
            // Fetches the `__x__x___x_xxx__xxxxxxxx` instance for the shared object's current
            // index. `___xx_x_x__xx___xx__xxx` is called on it before anything reads its
            // `_xx__xx__x__x__x_xxx_xxx`.
            Ixlerio.____xxxxxx__x___x__x___.__x__x___x_xxx__xxxxxxxx textTermTable = __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xx__xx__x_x____x_xx_xxx(
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_
                    ._xxxx__x___xxx_x__x___x_);
            textTermTable.___xx_x_x__xx___xx__xxx();

            // Obtains `searchTerm` and the `isUnionTerm` flag in a single call. A null
            // `searchTerm` makes the whole method do nothing beyond this point.
            Ixlerio._x_x__xxx_x_xx_xx_x_x_x._x___xxx_xxx__xxxxx__xx_ searchTerm =
                __x__x_x_____x_xx_x__xx._x_xx_x_x______x_xxx__(out bool isUnionTerm);
            // Passes the string returned for the table's `_xx__xx__x__x__x_xxx_xxx` to a static
            // lookup, which returns `existingTerm` together with `termStart` and `termLength`.
            Ixlerio._x_x__xxx_x_xx_xx_x_x_x.________x_____x_x__xxxxx existingTerm =
                Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x._x_____x___xxx___x__x_x_(
                    __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xx_xx_x_x___xx__x_.__xxxxx_x_xx___xxx_x__x(
                        textTermTable._xx__xx__x__x__x_xxx_xxx),
                    out int termStart,
                    out int termLength);
            // Builds the range from `termStart` to `termStart + termLength` on the same
            // `_xx__xx__x__x__x_xxx_xxx`. For example, a start of 10 and a length of 5 give
            // positions 10 and 15. The range is built even when `existingTerm` is null, but it is
            // used only when `existingTerm` is non-null.
            Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx rangeStart = new Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx(
                textTermTable._xx__xx__x__x__x_xxx_xxx, termStart);
            Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx rangeEnd = new Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx(
                textTermTable._xx__xx__x__x__x_xxx_xxx, termStart + termLength);
            if (searchTerm != null) {
                // In the union case, work happens only if a term was found. When it is,
                // `searchTerm` is written into `s1` and the result is passed with the range to
                // `__xx_________x_xx_x___x`. Without an existing term, nothing runs, not even
                // `_____x_xxxx_x_xxxx__x_x_`.
                if (isUnionTerm) {
                    if (existingTerm != null) {
                        var s1 = new Ixlerio._x_x__xxx_x_xx_xx_x_x_x.________x_____x_x__xxxxx();
                        searchTerm.__x_xx_x_____x_xxx_xx(s1, true);
                        __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_.__xx_________x_xx_x___x(s1.ToString(), 
                            rangeStart, 
                            rangeEnd, out _, false);
                        __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._____x_xxxx_x_xxxx__x_x_();
                    }
                }
                else {
                    // In the non-union case, `searchTerm` is always written into `s1` first. That
                    // string is passed with the found range when a term exists. Otherwise it goes
                    // to `_x___x_x_xx_x___xxx_xx` at the insert position.
                    var s1 = new Ixlerio._x_x__xxx_x_xx_xx_x_x_x.________x_____x_x__xxxxx();
                    searchTerm.__x_xx_x_____x_xxx_xx(s1, true);
                    if (existingTerm != null) {
                        __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_.__xx_________x_xx_x___x(s1.ToString(),
                            rangeStart,
                            rangeEnd,
                            out _,
                            false);
                    }
                    else {
                        // The insert position is the `Length` of the string for
                        // `_xx__xx__x__x__x_xxx_xxx`. For example, a 42-character string gives
                        // offset 42.
                        Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx insertPosition = new Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx(
                            textTermTable._xx__xx__x__x__x_xxx_xxx,
                            __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xx_xx_x_x___xx__x_.__xxxxx_x_xx___xxx_x__x(textTermTable._xx__xx__x__x__x_xxx_xxx).Length
                        );
                        __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xx_xx_x_x___xx__x_._x___x_x_xx_x___xxx_xx(insertPosition,
                            s1.ToString(),
                            __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx,
                            out _,
                            out _,
                            false);
                    }

                    // Runs after either non-union branch, so it is reached whether or not a term
                    // existed.
                    __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._____x_xxxx_x_xxxx__x_x_();
                }
            }
        }

        /// <summary>
        /// Another private copy of the shared XOR routine, with the same four-character salt
        /// requirement.
        /// </summary>
        private static string Decode(string value, string salt) {
            char key = (char)(salt[0] + salt[1] +
                              salt[2] + salt[3]);
            var m = value.ToCharArray();
            for (int i = 0; i < m.Length; i++) {
                m[i] = (char)(m[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(m);
        }
    }

    /// <summary>
    /// Registered as "NotesTable.MoveCellLeft". Its check combines a column test with a bound taken
    /// from the list returned by `__x_xx______xx____xx__x_`.
    /// </summary>
    [______xx_x_xxxxx_x_x_x_("NotesTable.MoveCellLeft")]
    public class MoveCellLeftCommand : ___xx____xx_xx_x___x_x__ {
        public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ context) {
            if (!base._xxx__x_____xxx__xxxx__(context))
                return false;

            // Only the first out value is kept, as `startColumn`; the other three are discarded.
            __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx__xxx__x_x__xx____(
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_,
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_,
                out int startColumn,
                out _,
                out _,
                out _);

            // Holds only when `startColumn` is 2 or more. A value of 1, 0 or -1 gives false.
            bool bIncludesLast = startColumn > 1 && startColumn != -1;
            System.Collections.Generic.List<int> rowIndices =
                __x_xx______xx____xx__x_(
                    __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_
                        ._xxxx__x___xxx_x__x___x_);
            // A list with fewer than three entries disables the command. This also guards the read
            // of index 2 below.
            if (rowIndices.Count < 3)
                return false;

            int last = rowIndices[2];
            // Requires either the flag or `bIncludesLast`, and additionally requires the
            // position's `___xx______xx__xx_xx_xx_` to be at least `rowIndices[2]`. For example,
            // with {3, 8, 12}, a value of 12 passes and 11 fails.
            return (____xxxxx__x__x__ || bIncludesLast) &&
                   __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_
                       .___xx______xx__xx_xx_xx_ >= last;
        }

        public override string _xx___xx_x___xx__x_x_xxx {
            get {
                return base._xx___xx_x___xx__x_x_xxx + Decode("^JDUQQ!", "*\u001A}ZÆ");
            }
        }

        /// <summary>
        /// `useTarget` is ignored here. The table comes from the shared object, while the position
        /// passed on comes from the context.
        /// </summary>
        public override void ___x__xx_x_xxx__x_xxx_xx(____xx__xx_____x_x___xxx context,
                                                       bool useTarget) {
            Ixlerio.____xxxxxx__x___x__x___.__x__x___x_xxx__xxxxxxxx textTermTable = __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xx__xx__x_x____x_xx_xxx(
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_
                    ._xxxx__x___xxx_x__x___x_);
            __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx__xxx__x_x__xx____(
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_,
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_,
                out int startColumn,
                out _,
                out int endColumn,
                out int endRow);
            // Takes the first branch when the start and end columns match and `endRow` is the last
            // index under `_xxxxx__x__x____xx__xx__`. For example, with a count of 4, `endRow`
            // must be 3.
            if (startColumn == endColumn && endRow == textTermTable._xxxxx__x__x____xx__xx__ - 1) {
                context.___xxxxx_xxxxx_xxxx_xxx_.__xx__x____x____xx__xx__(
                    context.___xxxxx_xxxxx_xxxx_xxx_
                        ._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_);
            }
            else {
                context.___xxxxx_xxxxx_xxxx_xxx_._x_x__x__xxxxxxx___x_xx_(
                    context.___xxxxx_xxxxx_xxxx_xxx_
                        ._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_);
            }
        }

        private static string Decode(string value, string salt) {
            char key = (char)(salt[0] + salt[1] +
                              salt[2] + salt[3]);
            var m = value.ToCharArray();
            for (int i = 0; i < m.Length; i++) {
                m[i] = (char)(m[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(m);
        }
    }

    /// <summary>
    /// Registered as "NotesTable.MoveCellRight". It mirrors the left-move check, but tests the end
    /// column and uses an upper bound instead.
    /// </summary>
    [______xx_x_xxxxx_x_x_x_("NotesTable.MoveCellRight")]
    public class MoveCellRightCommand : ___xx____xx_xx_x___x_x__ {
        public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ context) {
            if (!base._xxx__x_____xxx__xxxx__(context))
                return false;

            Ixlerio.____xxxxxx__x___x__x___.__x__x___x_xxx__xxxxxxxx textTermTable =
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xx__xx__x_x____x_xx_xxx(
                    __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_
                        ._xxxx__x___xxx_x__x___x_);

            __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx__xxx__x_x__xx____(
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_,
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_,
                out _,
                out _,
                out int endColumn,
                out _);
            // Requires a non-null table, an `endColumn` other than -1, and `endColumn` below
            // `_x________x__x_x_` minus 2. For example, with a value of 6, columns 0 to 3 pass and
            // 4 fails.
            bool bIncludesEol = textTermTable != null && endColumn < textTermTable._x________x__x_x_ - 2 &&
                                endColumn != -1;

            System.Collections.Generic.List<int> rowIndices =
                __x_xx______xx____xx__x_(
                    __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_.
                        _xxxx__x___xxx_x__x___x_);
            // A list with fewer than three entries disables the command before the index below is
            // computed.
            if (rowIndices.Count < 3)
                return false;

            // Takes the third-from-last entry minus one. For example, {2, 5, 9, 14} gives index 1,
            // and 5 - 1 = 4.
            int rNext = rowIndices[rowIndices.Count - 3] - 1;
            // The position's `___xx______xx__xx_xx_xx_` must not exceed `rNext`, in addition to
            // the flag or `bIncludesEol`.
            return (____xxxxx__x__x__ || bIncludesEol) &&
                   __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_.
                       ___xx______xx__xx_xx_xx_ <= rNext;
        }

        public override string _xx___xx_x___xx__x_x_xxx {
            get {
                return base._xx___xx_x___xx__x_x_xxx + Decode("", "\u009B¸U%vo\u001B'{¬c");
            }
        }

        public override void ___x__xx_x_xxx__x_xxx_xx(____xx__xx_____x_x___xxx context,
                                                       bool useTarget) {
            Ixlerio.____xxxxxx__x___x__x___.__x__x___x_xxx__xxxxxxxx textTermTable = __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xx__xx__x_x____x_xx_xxx(
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_
                    ._xxxx__x___xxx_x__x___x_);
            __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx__xxx__x_x__xx____(
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_,
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_,
                out int startColumn,
                out _,
                out int endColumn,
                out int endRow);
            // Uses the same branch condition as the left-move command, but calls
            // `__x__xxx__xx_x_xxxxxx_x_` or `_x____x__x_x_x_xx_`.
            if (startColumn == endColumn && endRow == textTermTable._xxxxx__x__x____xx__xx__ - 1) {
                context.___xxxxx_xxxxx_xxxx_xxx_.__x__xxx__xx_x_xxxxxx_x_(
                    context.___xxxxx_xxxxx_xxxx_xxx_
                        ._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_);
            }
            else {
                context.___xxxxx_xxxxx_xxxx_xxx_._x____x__x_x_x_xx_(
                    context.___xxxxx_xxxxx_xxxx_xxx_
                        ._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_);
            }
        }

        /// <summary>
        /// A private duplicate of the XOR routine; any edit to it would have to be repeated in each
        /// class.
        /// </summary>
        private static string Decode(string value, string salt) {
            char key = (char)(salt[0] + salt[1] + salt[2] +
                              salt[3]);
            var m = value.ToCharArray();
            for (int i = 0; i < m.Length; i++) {
                m[i] = (char)(m[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(m);
        }
    }

    /// <summary>
    /// Registered as "NotesTable.MoveCellUp". In its execute method, one branch calls the same
    /// context method that the row-up command uses.
    /// </summary>
    [______xx_x_xxxxx_x_x_x_("NotesTable.MoveCellUp")]
    public class MoveCellUpCommand : ___xx____xx_xx_x___x_x__ {
        public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ context) {
            if (!base._xxx__x_____xxx__xxxx__(context))
                return false;

            // Only the second out value is kept, as `from`.
            __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx__xxx__x_x__xx____(
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_,
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_,
                out _,
                out int from,
                out _,
                out _);

            bool bIncludesFirst = from > 0;
            // The expression groups as `(flag && !predicate) || bIncludesFirst`. Once the base
            // check passes, a positive `from` enables the command on its own.
            return (____xxxxx__x__x__ && !_x_x__x__x__xxxx____x_(
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_
                    ._xxxx__x___xxx_x__x___x_))
                   || bIncludesFirst;
        }

        public override string _xx___xx_x___xx__x_x_xxx {
            get {
                return base._xx___xx_x___xx__x_x_xxx + Decode("ÒþðÁÅÝÝ", ":\u0098ZcJ±\u0082Ý\u00A0k*\u0013SDÒ");
            }
        }

        /// <summary>
        /// `useTarget` is ignored, and the second, third and fourth out values are kept as `from`,
        /// `to` and `row`.
        /// </summary>
        public override void ___x__xx_x_xxx__x_xxx_xx(____xx__xx_____x_x___xxx context,
                                                       bool useTarget) {
            Ixlerio.____xxxxxx__x___x__x___.__x__x___x_xxx__xxxxxxxx textTermTable = __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xx__xx__x_x____x_xx_xxx(
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_
                    ._xxxx__x___xxx_x__x___x_);
            __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx__xxx__x_x__xx____(
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_,
                __xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_,
                out _,
                out int from,
                out int to,
                out int row);
            // Compares `from` against `row` and `to` against `_x________x__x_x_` minus 2. For
            // example, a value of 6 requires `to` to be 4. Only when both hold does it take the
            // `_x_x___xxx_x______x___` branch.
            if (from == row && to == textTermTable._x________x__x_x_ - 2) {
                context.___xxxxx_xxxxx_xxxx_xxx_._x_x___xxx_x______x___(
                    context.___xxxxx_xxxxx_xxxx_xxx_
                        ._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_);
            }
            else {
                context.___xxxxx_xxxxx_xxxx_xxx_.___xxx_xx__xx__x______x(
                    context.___xxxxx_xxxxx_xxxx_xxx_
                        ._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_);
            }
        }
        /// <summary>
        /// The last copy of the XOR routine. It behaves identically to the others for the same
        /// arguments.
        /// </summary>
        private static string Decode(string value, string salt) {
            char key = (char)(salt[0] + salt[1] + salt[2] +
                              salt[3]);
            var m = value.ToCharArray();
            for (int i = 0; i < m.Length; i++) {
                m[i] = (char)(m[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(m);
        }
    }
}
