/*
 * Collects sets of thought ids in several ways and passes each set, with the caller's paging and
 * option values, to one shared builder that produces the returned result. Each public method first
 * checks a flag on its first argument and returns early when it is false. It then chooses between
 * a date-filtered read and an unfiltered one. Filtering applies only when the kind is not None and
 * at least one of the two dates differs from DateTime.MinValue, which the code treats as an unset
 * date. Private readers open a connection from the first argument, run one query and return a set
 * of ids, or null after logging a failure. Every method logs exceptions and rethrows them only
 * while a debugger is attached.
 */
namespace WelreLio._x_xx__xx_____xxx___x__x {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using WelreLio._xx__xxxx_x_xxx_x_xx;
    using WelreLio.__xxx_____xx__x_xxx__x;
    using WelreLio.__xxxxxx_x_x___x_xx___x;
    using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
    using WelreLio._x_xx__xx_____xxx___x__x;
    using WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx;
    using WelreLio._x_xx__xx_____xxx___x__x._xxx_xx__x_x_xx__xxx;
    using WelreLio._x_xx__xx_____xxx___x__x._xxx_xx__x_x_xx__xxx._xxx_x__xxx___x__x_xx;
    using WelreLio._x_xx__xx_____xxx___x__x.____xx__x___xx___x_xxx;
    using WelreLio._x_xx__xx_____xxx___x__x.____xx__x___xx___x_xxx._x___x___xx_x_xx_xx;
    using WelreLio._x_xx__xx_____xxx___x__x.____xx__x___xx___x_xxx._x___x___xx_x_xx_xx.__x;
    using WelreLio._x_xx__xx_____xxx___x__x.____xx__x_x_xxx_x_x_xxxxx;
    using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
    using WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__;
    using WelreLio._x__x_xx__xx__xx__xxxxx._xx_xxx_xxx_xx_x__x_xxxx;

    public partial class ____xxxxx_xx_xx___x_x_x_ {
        /// <summary>
        /// Retrieves thoughts of a kind, restricted to a date range when one is given; otherwise all thoughts.
        /// </summary>
        /// <returns>Result built from the matching thoughts</returns>
        public _xx____xx___xxxx____xx_ _xx__x___xx____x__xx__(________x__xxx_x____x_ ___xx_x_x__x__xx_x__x___, Guid _________x_x___xxx___, DateTime _xx__________xxx_x__xxx_, DateTime ____xxxx_xx_xx____xx_x_x, __xx______x__xxxx___ __xx_x______xxxx___x__x_, int __xx_x_xxxxx_x_xx__x_xx_, _xxxx__xxxxxx_xx__x_____ __x___xx_x___x_xx_x_____, _xx___xxx_x__x_x__x__x__ ___xx_xxxxxx___x_xxx__x, string _xx_xx_xxxxx_____xxx_xx_, HashSet<Guid> __x__x__xxxxxx_xx__xx_xx) {
            // When this flag on the first argument is false, no read is attempted and the caller
            // gets the early result from the generic factory instead.
            if (!___xx_x_x__x__xx_x__x___.____x__xxxxxxxx_xx_x_x_) {
                return __x_xx_x_xxx__xx_x_xx_xx<_xx____xx___xxxx____xx_>._xxx_xx__xxxxxx_x_x___xx();
            }

            try {
                // Starts empty so that a branch below always assigns the set before it is handed
                // to the builder; the else branch fills it, and the filtered branch replaces it.
                var thoughts = new HashSet<Guid>();

                // DateTime.MinValue stands for an unset date, so one bound is enough to filter.
                // For example, start = MinValue and end set still filters, as an open start. Both
                // MinValue, or a kind of None, falls through to the unfiltered branch.
                if (
                    __xx_x______xxxx___x__x_ != __xx______x__xxxx___.None &&
                    (
                        !DateTime.MinValue.Equals(_xx__________xxx_x__xxx_) ||
                        !DateTime.MinValue.Equals(____xxxx_xx_xx____xx_x_x)
                    )
                ) {
                    // The filtered read is asked for the Types variant and receives the caller's
                    // set of ids, which this method does not read itself.
                    thoughts = _xxx_xx__x_xx_x_xxx_x__(
                        ___xx_x_x__x__xx_x__x___,
                        _xx__________xxx_x__xxx_,
                        ____xxxx_xx_xx____xx_x_x,
                        __xx_x______xxxx___x__x_,
                        ___x____xx_xxx_x_x_xxxxx.Types,
                        __x__x__xxxxxx_xx__xx_xx
                    );
                }
                else {
                    // Unfiltered path: each thought from the full listing contributes its Id, and
                    // the HashSet drops any duplicate ids.
                    foreach (var thought in _xxx__x_xxx_xxxx_xxx_x__(___xx_x_x__x__xx_x__x___).Thoughts) {
                        thoughts.Add(thought.Id);
                    }
                }

                // The shared builder receives the first argument, the Guid, the int, the two
                // option objects, the string and the gathered ids; it is the only place a success
                // result is made.
                return _x_____xxxxxx_xx_x_xx___(
                    ___xx_x_x__x__xx_x__x___,
                    _________x_x___xxx___,
                    __xx_x_xxxxx_x_xx__x_xx_,
                    __x___xx_x___x_xx_x_____,
                    ___xx_xxxxxx___x_xxx__x,
                    _xx_xx_xxxxx_____xxx_xx_,
                    thoughts
                );
            }
            catch (Exception exception) {
                // The exception is wrapped in an object array for the formatter, and the formatted
                // message is logged with a fixed numeric code that differs in each method.
                _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    __x_____x__xx_x__xx_xx("\u0097Ã\u0087", ""),
                    new object[] { exception }), 6170);

                // A bare throw keeps the original stack trace, so a developer with a debugger
                // attached sees the real failure instead of the failure result.
                if (Debugger.IsAttached) {
                    throw;
                }

                // The cast gives the null argument the type List<string>, so the call binds to a
                // parameter of that type.
                return __x_xx_x_xxx__xx_x_xx_xx<_xx____xx___xxxx____xx_>._x__x______xxxxx_xx__x__((List<string>)null);
            }
        }

        /// <summary>
        /// Retrieves tagged thoughts of a kind, restricted to a date range when one is given; otherwise all tagged thoughts.
        /// </summary>
        /// <returns>Result built from the matching thoughts</returns>
        public _xx____xx___xxxx____xx_ ____xxx_x___x_xxxxx__x__(________x__xxx_x____x_ ____xx__xxx_xxx_____xxx_, Guid ___xxxxx_x_x_______x_xx, DateTime ___x_x___x_x__x__x__, DateTime _x__xxx__xx_x___xx_x__xx, __xx______x__xxxx___ ___x__x__x__xxx_xxxx_xx_, int _x_x__xx_xxxx_____x__x__, _xxxx__xxxxxx_xx__x_____ __xx___x______x_xx_x__, _xx___xxx_x__x_x__x__x__ ____xx_x__x_x__xx_x__xx, string _x______xxx_xxx__x_xxx, HashSet<Guid> _x__xx_xx_x__xx_xx____x) {
            // The same flag check as the other public methods: when it is false, the early result
            // is returned without opening any store.
            if (!____xx__xxx_xxx_____xxx_.____x__xxxxxxxx_xx_x_x_) {
                return __x_xx_x_xxx__xx_x_xx_xx<_xx____xx___xxxx____xx_>._xxx_xx__xxxxxx_x_x___xx();
            }

            try {
                var thoughts = new HashSet<Guid>();

                // Same rule as the other public methods: a non-None kind plus at least one date
                // other than DateTime.MinValue selects the filtered read.
                if (
                    ___x__x__x__xxx_xxxx_xx_ != __xx______x__xxxx___.None &&
                    (
                        !DateTime.MinValue.Equals(___x_x___x_x__x__x__) ||
                        !DateTime.MinValue.Equals(_x__xxx__xx_x___xx_x__xx)
                    )
                ) {
                    // Only the variant passed here, Tags, sets this filtered read apart from the
                    // one in the type-based method.
                    thoughts = _xxx_xx__x_xx_x_xxx_x__(
                        ____xx__xxx_xxx_____xxx_,
                        ___x_x___x_x__x__x__,
                        _x__xxx__xx_x___xx_x__xx,
                        ___x__x__x__xxx_xxxx_xx_,
                        ___x____xx_xxx_x_x_xxxxx.Tags,
                        _x__xx_xx_x__xx_xx____x
                    );
                }
                else {
                    // The unfiltered path here takes its thoughts from a different listing call
                    // than the type-based method, and each thought adds only its Id.
                    foreach (var thought in _______xxxxxx_x__xx_(____xx__xxx_xxx_____xxx_).Thoughts) {
                        thoughts.Add(thought.Id);
                    }
                }

                // The gathered ids go into the same shared builder, so results from every public
                // method share one shape.
                return _x_____xxxxxx_xx_x_xx___(
                    ____xx__xxx_xxx_____xxx_,
                    ___xxxxx_x_x_______x_xx,
                    _x_x__xx_xxxx_____x__x__,
                    __xx___x______x_xx_x__,
                    ____xx_x__x_x__xx_x__xx,
                    _x______xxx_xxx__x_xxx,
                    thoughts
                );
            }
            catch (Exception exception) {
                // The log call follows the same pattern as the other methods but uses its own
                // message arguments and numeric code.
                _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    __x_____x__xx_x__xx_xx("$V\u0010", "Ý³Zs³¬lÅ¦VÓp"),
                    new object[] { exception }), 6199);

                // Rethrown only under a debugger; otherwise the exception is consumed here.
                if (Debugger.IsAttached) {
                    throw;
                }

                // Failure result, made through the List<string> parameter with a null value.
                return __x_xx_x_xxx__xx_x_xx_xx<_xx____xx___xxxx____xx_>._x__x______xxxxx_xx__x__((List<string>)null);
            }
        }

        /// <summary>
        /// Retrieves forgotten thoughts of a kind within a date range when one is given; otherwise all non-forgotten thoughts.
        /// </summary>
        /// <returns>Result built from the matching thoughts</returns>
        public _xx____xx___xxxx____xx_ ____xx__x_x_xxx_x_x_x__x(________x__xxx_x____x_ _x___x_________xx_x__, Guid ___xx_xxxx_x__xx_x___x_, DateTime _x__xx_xx__xxx___x___x_x, DateTime _xx_xx_x_x_x_x_xx____xx, __xx______x__xxxx___ _xxx_xxx__xxxx__x____x_x, int _xxxx__xxxx___x__xx_x__, _xxxx__xxxxxx_xx__x_____ _xxxxx_xxxx__x_xx_xx__x_, _xx___xxx_x__x_x__x__x__ _x_xx_x__xxxxxxxxx_xx__x, string _xx_x__x_________xxxxx__, HashSet<Guid> ___x__xx_x___xxx_x_x__xx) {
            // An early return on the flag check comes before any store access, matching the other
            // public methods.
            if (!_x___x_________xx_x__.____x__xxxxxxxx_xx_x_x_) {
                return __x_xx_x_xxx__xx_x_xx_xx<_xx____xx___xxxx____xx_>._xxx_xx__xxxxxx_x_x___xx();
            }

            try {
                var thoughts = new HashSet<Guid>();

                // Filtering needs a non-None kind and at least one date that is not
                // DateTime.MinValue.
                if (
                    _xxx_xxx__xxxx__x____x_x != __xx______x__xxxx___.None &&
                    (
                        !DateTime.MinValue.Equals(_x__xx_xx__xxx___x___x_x) ||
                        !DateTime.MinValue.Equals(_xx_xx_x_x_x_x_xx____xx)
                    )
                ) {
                    // The OnlyForgotten variant is passed to the shared range filter, together
                    // with the caller's id set.
                    thoughts = _xxx_xx__x_xx_x_xxx_x__(
                        _x___x_________xx_x__,
                        _x__xx_xx__xxx___x___x_x,
                        _xx_xx_x_x_x_x_xx____xx,
                        _xxx_xxx__xxxx__x____x_x,
                        ___x____xx_xxx_x_x_xxxxx.OnlyForgotten,
                        ___x__xx_x___xxx_x_x__xx
                    );
                }
                else {
                    // Without a usable range the ids come from a separate helper that takes only
                    // the first argument, with no dates or kind.
                    thoughts = __x__xx_xxxxx___x_xxxx_x(_x___x_________xx_x__);
                }

                // Both branches end in the shared builder with the same six caller values.
                return _x_____xxxxxx_xx_x_xx___(
                    _x___x_________xx_x__,
                    ___xx_xxxx_x__xx_x___x_,
                    _xxxx__xxxx___x__xx_x__,
                    _xxxxx_xxxx__x_xx_xx__x_,
                    _x_xx_x__xxxxxxxxx_xx__x,
                    _xx_x__x_________xxxxx__,
                    thoughts
                );
            }
            catch (Exception exception) {
                // Logged with this method's own numeric code before the debugger check.
                _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    __x_____x__xx_x__xx_xx("Âðº", ""),
                    new object[] { exception }), 6226);

                // The bare throw keeps the stack trace while debugging.
                if (Debugger.IsAttached) {
                    throw;
                }

                // Failure result, as in the other public methods.
                return __x_xx_x_xxx__xx_x_xx_xx<_xx____xx___xxxx____xx_>._x__x______xxxxx_xx__x__((List<string>)null);
            }
        }

        /// <summary>
        /// Reads thoughts from welrelio database and, when a kind and date range are given, keeps only the non-forgotten ones in that range.
        /// </summary>
        /// <returns>Collection of matching thoughts, or null if reading fails.</returns>
        private HashSet<Guid> _xx___xx_x___x_x__xxxx_(________x__xxx_x____x_ ___x____x_xxxx_xx_x__, DateTime ____xxxx_xx_x__xx_____xx, DateTime _x_xx__x_x_xx_____xxxx__, __xx______x__xxxx___ _xxxxx__xxxx_, HashSet<Guid> ___x___x_xxxxx_xxxx_xxx) {
            // The connection is made from the first argument and is disposed when the block exits,
            // also after the catch returns null.
            using (var connection = __xx___x_____xxx___x__._x__x_xxx_xx_xx___x_xxx(___x____x_xxxx_xx_x__)) {
                try {
                    // The base set comes from one connection call; it is the set that may be
                    // narrowed below and then returned.
                    var result = connection._xxxx__xxx_xx___xx_x_x_();

                    // The same range rule as the public methods: callers that pass two MinValue
                    // dates skip the narrowing and get the base set as read.
                    if (
                        _xxxxx__xxxx_ != __xx______x__xxxx___.None &&
                        (
                            !DateTime.MinValue.Equals(____xxxx_xx_x__xx_____xx) ||
                            !DateTime.MinValue.Equals(_x_xx__x_x_xx_____xxxx__)
                        )
                    ) {
                        // The range filter is asked for the OnlyNotForgotten variant, so only ids
                        // that match the range and are not forgotten remain after the
                        // intersection.
                        var notForgotten = _xxx_xx__x_xx_x_xxx_x__(
                            ___x____x_xxxx_xx_x__,
                            ____xxxx_xx_x__xx_____xx,
                            _x_xx__x_x_xx_____xxxx__,
                            _xxxxx__xxxx_,
                            ___x____xx_xxx_x_x_xxxxx.OnlyNotForgotten,
                            ___x___x_xxxxx_xxxx_xxx
                        );

                        // IntersectWith changes result in place, keeping ids found in both sets.
                        // For example, {a, b, c} with {b, c, d} leaves {b, c}. A null filter set
                        // makes IntersectWith throw ArgumentNullException, which the catch below
                        // handles.
                        result.IntersectWith(notForgotten);
                    }

                    // The returned set is the base read, narrowed only when a range was given.
                    return result;
                }
                catch (Exception exception) {
                    // On failure the message is logged with this method's numeric code.
                    _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                        __x_____x__xx_x__xx_xx("1a%", "*QhfË2·\u0007L\u000F\u0090ùºË"),
                        new object[] { exception }), 6245);

                    // While debugging the exception goes up to the public caller, whose own catch
                    // then logs it again.
                    if (Debugger.IsAttached) {
                        throw;
                    }

                    // Null is the failure value for these private readers; they signal failure to
                    // the caller with null rather than an exception.
                    return null;
                }
            }
        }

        /// <summary>
        /// Retrieves thoughts of a kind within a date range when one is given; otherwise all thoughts of welrelio.
        /// </summary>
        /// <returns>Result built from the matching thoughts</returns>
        public _xx____xx___xxxx____xx_ ____xxx_xx__xxxx_x___x_x(________x__xxx_x____x_ ___xx____xxx_xx_xxxxx__, Guid ___x__x__xx__x_xxxxxx_x, DateTime _xxxxx_xxxxxx_x_x_____xx, DateTime _x_xxx_x__x__x__x___x_, __xx______x__xxxx___ _xxxxx_x___xx_xx__xx_x__, int __x___x_x_x_____xxx_x__x, _xxxx__xxxxxx_xx__x_____ __x_x__xxx_x_x______x___, _xx___xxx_x__x_x__x__x__ _x____xxxxx_____x___xxx_, string _x_xx__xx_x_xx__xx__xx_, HashSet<Guid> _xxx__xxxxxxx_xxxxxxx_x) {
            if (!___xx____xxx_xx_xxxxx__.____x__xxxxxxxx_xx_x_x_) {
                return __x_xx_x_xxx__xx_x_xx_xx<_xx____xx___xxxx____xx_>._xxx_xx__xxxxxx_x_x___xx();
            }

            try {
                var thoughts = new HashSet<Guid>();

                // With a range, the private reader gets the caller's dates and kind and intersects
                // its base set with the not-forgotten ids in that range.
                if (
                    _xxxxx_x___xx_xx__xx_x__ != __xx______x__xxxx___.None &&
                    (
                        !DateTime.MinValue.Equals(_xxxxx_xxxxxx_x_x_____xx) ||
                        !DateTime.MinValue.Equals(_x_xxx_x__x__x__x___x_)
                    )
                ) {
                    // The caller's id set is passed through to the range filter inside the private
                    // reader.
                    thoughts = _xx___xx_x___x_x__xxxx_(
                        ___xx____xxx_xx_xxxxx__,
                        _xxxxx_xxxxxx_x_x_____xx,
                        _x_xxx_x__x__x__x___x_,
                        _xxxxx_x___xx_xx__xx_x__,
                        _xxx__xxxxxxx_xxxxxxx_x
                    );
                }
                else {
                    // Two MinValue dates make the private reader's own range check false, so it
                    // returns its base set without any intersection, whatever kind is passed.
                    thoughts = _xx___xx_x___x_x__xxxx_(
                        ___xx____xxx_xx_xxxxx__,
                        DateTime.MinValue,
                        DateTime.MinValue,
                        __xx______x__xxxx___._x__xx_xxx_x_xxxx_x_xx,
                        _xxx__xxxxxxx_xxxxxxx_x
                    );
                }

                // The set from either reader call goes to the shared builder; a failed read gives
                // null here.
                return _x_____xxxxxx_xx_x_xx___(
                    ___xx____xxx_xx_xxxxx__,
                    ___x__x__xx__x_xxxxxx_x,
                    __x___x_x_x_____xxx_x__x,
                    __x_x__xxx_x_x______x___,
                    _x____xxxxx_____x___xxx_,
                    _x_xx__xx_x_xx__xx__xx_,
                    thoughts
                );
            }
            catch (Exception exception) {
                // Logged under this method's own numeric code.
                _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    __x_____x__xx_x__xx_xx("¾ü®", "R=¯\u0086Æ\u0088JÐ`Ø"),
                    new object[] { exception }), 6273);

                // Rethrown only while debugging.
                if (Debugger.IsAttached) {
                    throw;
                }

                // Failure result through the List<string> parameter.
                return __x_xx_x_xxx__xx_x_xx_xx<_xx____xx___xxxx____xx_>._x__x______xxxxx_xx__x__((List<string>)null);
            }
        }

        /// <summary>
        /// Reads thoughts of a kind within a date range from welrelio database.
        /// </summary>
        /// <returns>Collection of matching thoughts, or null if reading fails.</returns>
        private HashSet<Guid> _____x_xx__x_xx_xx__xxx(________x__xxx_x____x_ _xxxx_x_xx_x_____x____, DateTime _______xx____xx_x_x_x__x, DateTime _____x___xxx_xx_x_x_xxx, __xx______x__xxxx___ _x_x_x_xx__xxxxx_xxxx_) {
            // This reader has no condition of its own: it passes the dates and kind straight to
            // one connection call.
            using (var connection = __xx___x_____xxx___x__._x__x_xxx_xx_xx___x_xxx(_xxxx_x_xx_x_____x____)) {
                try {
                    // The set comes back from that single call and is returned as is, so any range
                    // handling is left to the connection method.
                    return connection._xxx____xxx__x__xxx__xxx(_______xx____xx_x_x_x__x, _____x___xxx_xx_x_x_xxx, _x_x_x_xx__xxxxx_xxxx_);
                }
                catch (Exception exception) {
                    // A failed query is logged here with this reader's numeric code.
                    _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                        __x_____x__xx_x__xx_xx("i)]", "&?RZ¢äG>"),
                        new object[] { exception }), 6287);

                    // Under a debugger the exception reaches the public caller, whose catch also
                    // logs it.
                    if (Debugger.IsAttached) {
                        throw;
                    }

                    // Null tells the public caller that the read failed.
                    return null;
                }
            }
        }

        /// <summary>
        /// Reads all non-forgotten thoughts from welrelio database.
        /// </summary>
        /// <returns>Collection of all non-forgotten thoughts, or null if reading fails.</returns>
        private HashSet<Guid> __x___xx_xx__x__x__x_(________x__xxx_x____x_ _xx__xx_xx___xx___xx__) {
            // The connection comes from the first argument and is disposed on every exit from the
            // block.
            using (var connection = __xx___x_____xxx___x__._x__x_xxx_xx_xx___x_xxx(_xx__xx_xx___xx___xx__)) {
                try {
                    // The only value this reader needs is the first argument; the set of
                    // non-forgotten ids comes from one connection call.
                    return connection._____xxxx__x_xx___xxxxxx();
                }
                catch (Exception exception) {
                    // Failures are logged with this reader's numeric code.
                    _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                        __x_____x__xx_x__xx_xx("É\u0089½", "\u009AËsØì½POéE\u0013"),
                        new object[] { exception }), 6302);

                    // Rethrown only under a debugger.
                    if (Debugger.IsAttached) {
                        throw;
                    }

                    // Null marks a failed read.
                    return null;
                }
            }
        }

        /// <summary>
        /// Retrieves thoughts of a kind within a date range when one is given; otherwise all thoughts of the given kind store.
        /// </summary>
        /// <returns>Result built from the matching thoughts</returns>
        public _xx____xx___xxxx____xx_ _xxx__x_x_x_xx__x_x__x(________x__xxx_x____x_ _x___xx_x__xx____xx_, Guid _x___xxxxx_x_xx_xx___x_, DateTime __x_x______x_x___x__, DateTime ____xx____x_xx, __xx______x__xxxx___ _xxx_xx___xx___xx_xxx__, int _____x_xx_xx_xxxxx__xx__, _xxxx__xxxxxx_xx__x_____ ___xxx___xx____x_xx__xx, _xx___xxx_x__x_x__x__x__ ___xxx___xxx___xx_____x, string __x____x_xx__x______x_x_) {
            // When the flag is false this method returns early, like the others.
            if (!_x___xx_x__xx____xx_.____x__xxxxxxxx_xx_x_x_) {
                return __x_xx_x_xxx__xx_x_xx_xx<_xx____xx___xxxx____xx_>._xxx_xx__xxxxxx_x_x___xx();
            }

            try {
                var thoughts = new HashSet<Guid>();

                // Unlike the other date-aware public methods, this one takes no id set and calls
                // the direct reader instead of the range filter.
                if (
                    _xxx_xx___xx___xx_xxx__ != __xx______x__xxxx___.None &&
                    (
                        !DateTime.MinValue.Equals(__x_x______x_x___x__) ||
                        !DateTime.MinValue.Equals(____xx____x_xx)
                    )
                ) {
                    // With a range, the caller's dates and kind go straight to the direct reader.
                    thoughts = _____x_xx__x_xx_xx__xxx(_x___xx_x__xx____xx_, __x_x______x_x___x__, ____xx____x_xx, _xxx_xx___xx___xx_xxx__);
                }
                else {
                    // Without a range the direct reader still runs, with both dates as
                    // DateTime.MinValue and a fixed kind in place of the caller's kind.
                    thoughts = _____x_xx__x_xx_xx__xxx(_x___xx_x__xx____xx_, DateTime.MinValue, DateTime.MinValue, __xx______x__xxxx___._x__xx_xxx_x_xxxx_x_xx);
                }

                // The builder receives the reader's set with the caller's six values.
                return _x_____xxxxxx_xx_x_xx___(
                    _x___xx_x__xx____xx_,
                    _x___xxxxx_x_xx_xx___x_,
                    _____x_xx_xx_xxxxx__xx__,
                    ___xxx___xx____x_xx__xx,
                    ___xxx___xxx___xx_____x,
                    __x____x_xx__x______x_x_,
                    thoughts
                );
            }
            catch (Exception exception) {
                // Logged with this method's own numeric code.
                _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    __x_____x__xx_x__xx_xx("W\u0003G", "j*Ø¾\u0090\u0089"),
                    new object[] { exception }), 6331);

                // Rethrown only while debugging.
                if (Debugger.IsAttached) {
                    throw;
                }

                // Failure result through the List<string> parameter.
                return __x_xx_x_xxx__xx_x_xx_xx<_xx____xx___xxxx____xx_>._x__x______xxxxx_xx__x__((List<string>)null);
            }
        }

        /// <summary>
        /// Retrieves all non-forgotten thoughts.
        /// </summary>
        /// <returns>Result built from the non-forgotten thoughts</returns>
        public _xx____xx___xxxx____xx_ __xx___x__xxx___x_x_(________x__xxx_x____x_ _xx____x_x_xx_x_x______, Guid __xxxxx__xxxx___x___x_xx, int __xx___xxxx_x_____x_x_x_, _xxxx__xxxxxx_xx__x_____ _xxx_x___xxx____xxxx, _xx___xxx_x__x_x__x__x__ __x___x_xxx_x__xxx_x_x__, string __xxx__xx____x_x__x_xxx_) {
            // An early result on a false flag, before any read.
            if (!_xx____x_x_xx_x_x______.____x__xxxxxxxx_xx_x_x_) {
                return __x_xx_x_xxx__xx_x_xx_xx<_xx____xx___xxxx____xx_>._xxx_xx__xxxxxx_x_x___xx();
            }

            try {
                var thoughts = new HashSet<Guid>();
                // There are no dates or kind here: the empty set made above is replaced by the
                // full non-forgotten set from the private reader.
                thoughts = __x___xx_xx__x__x__x_(_xx____x_x_xx_x_x______);

                // That set, or null if the read failed, goes to the shared builder with the
                // caller's values.
                return _x_____xxxxxx_xx_x_xx___(
                    _xx____x_x_xx_x_x______,
                    __xxxxx__xxxx___x___x_xx,
                    __xx___xxxx_x_____x_x_x_,
                    _xxx_x___xxx____xxxx,
                    __x___x_xxx_x__xxx_x_x__,
                    __xxx__xx____x_x__x_xxx_,
                    thoughts
                );
            }
            catch (Exception exception) {
                // Logged under this method's numeric code.
                _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    __x_____x__xx_x__xx_xx("(j\u001C", "S\u00A0©µ\u0004"),
                    new object[] { exception }), 6353);

                // The bare throw keeps the stack trace while debugging.
                if (Debugger.IsAttached) {
                    throw;
                }

                // Failure result, as in every public method in this class.
                return __x_xx_x_xxx__xx_x_xx_xx<_xx____xx___xxxx____xx_>._x__x______xxxxx_xx__x__((List<string>)null);
            }
        }
    }
}
