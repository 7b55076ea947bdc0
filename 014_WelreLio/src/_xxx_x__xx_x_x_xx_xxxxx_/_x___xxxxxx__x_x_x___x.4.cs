/*
 * Adds to the partial class _x___xxxxxx__x_x_x___x a set of public query methods. Each one checks
 * a flag on the request, builds a HashSet of Guid ids to search, and passes that set, with id,
 * count, the two filters and the search text, to the shared __x___x_x_x_xx___xx___x. Most of them
 * choose between two id sets: a date-filtered set when dataType is non-default and the date range
 * is not both MinValue, and a broader set otherwise. The private helpers open a disposable service
 * from _xxx_x__xxxxx_x__xx__x_.____x_____x_x__x__xxxx(request) inside a using block and return an
 * id set from it. Every method catches exceptions, logs them, rethrows only when a debugger is
 * attached, and otherwise returns an error result (public methods) or null (helpers).
 */
namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_
{
    using System;
    using System.Collections.Generic;
    using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;
    using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
    using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x;
    using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;

    public partial class _x___xxxxxx__x_x_x___x
    {
        /// <summary>
        /// Searches within an id set chosen by date range and dataType, passing
        /// _____x____x___xxx_xxx_x_.Types and restrictTo to the date filter, or, without a usable
        /// range, within every Thought returned by _xx_xx_xxx__x_xx_xxx_(request).
        /// </summary>
        public _xxxx_xxxxx_x_xx_xxx_xx_ ___x__x___x__xx_x__x_(___xx_xxxxx__xx_x__xx_x_ request, Guid id, DateTime dateTimeStart, DateTime dateTimeEnd, _x_x_xx_xx_xxx___xx_x___ dataType, int count, _x__xx_xx_x__x____xx__x_ subTypeFilter, _x_xx___x_____x__xx_xx_ dataTypeFilter, string searchText, HashSet<Guid> restrictTo)
        {
            // When this request flag is false, the method returns the result from
            // _xxxx___xx_____x____x__x at once, before any lookup or logging.
            if (!request._x__x____xxxx__xx__xxx_x)
            {
                return __xxxx_xx_x_x_x_xx__x__x<_xxxx_xxxxx_x_xx_xxx_xx_>._xxxx___xx_____x____x__x();
            }

            try
            {
                // Starts empty so the else branch can add ids into it; the date branch replaces it
                // entirely.
                HashSet<Guid> lookThrough = new HashSet<Guid>();
                DateTime item = DateTime.MinValue;
                // The filtered path needs a non-default dataType and at least one bound different
                // from MinValue. For example, start = MinValue with end = a real date still
                // filters, but start = end = MinValue falls back to the full list.
                if (dataType != default(_x_x_xx_xx_xxx___xx_x___)
                    && !(item.Equals(dateTimeStart) && item.Equals(dateTimeEnd)))
                {
                    lookThrough =
                        __xxxxxx_xx_xxx_xxxx_xxx(
                            request,
                            dateTimeStart,
                            dateTimeEnd,
                            dataType,
                            _____x____x___xxx_xxx_x_.Types,
                            restrictTo);
                }
                else
                {
                    // Only Thought Ids are collected; because lookThrough is a HashSet, any
                    // repeated Id is added once.
                    foreach (var thought in _xx_xx_xxx__x_xx_xxx_(
                                 request).Thoughts)
                    {
                        lookThrough.Add(
                            thought.Id);
                    }
                }

                // The same search step runs on either branch's set, so the id, count and filter
                // handling does not depend on how lookThrough was built.
                return
                    __x___x_x_x_xx___xx___x(
                        request,
                        id,
                        count,
                        subTypeFilter,
                        dataTypeFilter,
                        searchText,
                        lookThrough);
            }
            catch (Exception ex)
            {
                // The exception is passed as the only format argument to the message builder, and
                // the logger also receives a fixed number that differs from one catch site to the
                // next.
                ____xx___xx___x_xxxxx_xx._x_______x_xx__x_xxx____(
                    __x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                        _x___xxxx_xx_x_xxxx____(
                            "Ú\u0098Ò", ""),
                        new object[] { ex }),
                    6077);

                // A bare throw rethrows the original exception with its stack trace intact, so a
                // debugging session stops at the real fault instead of getting the error result.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }

                // Without a debugger, the caller gets an error result built from a null string
                // list in place of the exception.
                return
                    __xxxx_xx_x_x_x_xx__x__x<_xxxx_xxxxx_x_xx_xxx_xx_>._xxx_x_x___xxxx__x__xx((List<string>)null);
            }
        }

        /// <summary>
        /// Follows the same steps as the method above, but passes _____x____x___xxx_xxx_x_.Tags to
        /// the date filter and uses the Thoughts of ___xxx_xxxx_x_x_x_xx_x_x(request) as the
        /// fallback set.
        /// </summary>
        public _xxxx_xxxxx_x_xx_xxx_xx_ __x____xx_x__x__xxxx_x__(___xx_xxxxx__xx_x__xx_x_ request, Guid id, DateTime dateTimeStart, DateTime dateTimeEnd, _x_x_xx_xx_xxx___xx_x___ dataType, int count, _x__xx_xx_x__x____xx__x_ subTypeFilter, _x_xx___x_____x__xx_xx_ dataTypeFilter, string searchText, HashSet<Guid> restrictTo)
        {
            if (!request._x__x____xxxx__xx__xxx_x)
            {
                return __xxxx_xx_x_x_x_xx__x__x<_xxxx_xxxxx_x_xx_xxx_xx_>._xxxx___xx_____x____x__x();
            }

            try
            {
                HashSet<Guid> lookThrough = new HashSet<Guid>();
                DateTime item = DateTime.MinValue;
                if (dataType != default(_x_x_xx_xx_xxx___xx_x___)
                    && !(item.Equals(dateTimeStart) && item.Equals(dateTimeEnd)))
                {
                    lookThrough =
                        __xxxxxx_xx_xxx_xxxx_xxx(
                            request,
                            dateTimeStart,
                            dateTimeEnd,
                            dataType,
                            _____x____x___xxx_xxx_x_.Tags,
                            restrictTo);
                }
                else
                {
                    foreach (var thought in ___xxx_xxxx_x_x_x_xx_x_x(
                                 request).Thoughts)
                    {
                        lookThrough.Add(
                            thought.Id);
                    }
                }

                return
                    __x___x_x_x_xx___xx___x(
                        request,
                        id,
                        count,
                        subTypeFilter,
                        dataTypeFilter,
                        searchText,
                        lookThrough);
            }
            catch (Exception ex)
            {
                ____xx___xx___x_xxxxx_xx._x_______x_xx__x_xxx____(
                    __x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                        _x___xxxx_xx_x_xxxx____(
                            "\u0093ß\u008B", ""),
                        new object[] { ex }),
                    6106);

                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }

                return
                    __xxxx_xx_x_x_x_xx__x__x<_xxxx_xxxxx_x_xx_xxx_xx_>._xxx_x_x___xxxx__x__xx((List<string>)null);
            }
        }

        /// <summary>
        /// Takes no restrictTo. Both branches call _xx___x_x__xx_____xx__; the fallback branch
        /// calls it with both dates set to MinValue and the fixed dataType
        /// ___xx__x_x_x_x_xx_xx___x, in place of the caller's values.
        /// </summary>
        public _xxxx_xxxxx_x_xx_xxx_xx_ ___x___xx_xxx____xx__x__(___xx_xxxxx__xx_x__xx_x_ request, Guid id, DateTime dateTimeStart, DateTime dateTimeEnd, _x_x_xx_xx_xxx___xx_x___ dataType, int count, _x__xx_xx_x__x____xx__x_ subTypeFilter, _x_xx___x_____x__xx_xx_ dataTypeFilter, string searchText)
        {
            if (!request._x__x____xxxx__xx__xxx_x)
            {
                return __xxxx_xx_x_x_x_xx__x__x<_xxxx_xxxxx_x_xx_xxx_xx_>._xxxx___xx_____x____x__x();
            }
            try
            {
                HashSet<Guid> lookThrough = new HashSet<Guid>();
                // This is the same range test as in the other methods, written against
                // DateTime.MinValue directly.
                if (dataType != default(_x_x_xx_xx_xxx___xx_x___)
                    && (!(dateTimeStart.Equals(DateTime.MinValue) &&
                                               dateTimeEnd.Equals(DateTime.MinValue))))
                {
                    lookThrough = _xx___x_x__xx_____xx__(request,
                        dateTimeStart, dateTimeEnd, dataType);
                }
                else
                {
                    lookThrough = _xx___x_x__xx_____xx__(request, DateTime.MinValue, DateTime.MinValue, _x_x_xx_xx_xxx___xx_x___.___xx__x_x_x_x_xx_xx___x);
                }
                return __x___x_x_x_xx___xx___x(request, id, count, subTypeFilter, dataTypeFilter, searchText, lookThrough);
            }
            catch (Exception ex)
            {
                // This catch site logs under the same message arguments as the first method but
                // with its own number.
                ____xx___xx___x_xxxxx_xx._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x___xxxx_xx_x_xxxx____("Ú\u0098Ò", ""), new object[] { ex }), 6238);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
                return __xxxx_xx_x_x_x_xx__x__x<_xxxx_xxxxx_x_xx_xxx_xx_>._xxx_x_x___xxxx__x__xx((List<string>)null);
            }
        }

        /// <summary>
        /// On the filtered path, passes _____x____x___xxx_xxx_x_.OnlyForgotten with restrictTo;
        /// without a usable range, the id set comes from __xxxx______xx_x_(request) and restrictTo
        /// is not used.
        /// </summary>
        public _xxxx_xxxxx_x_xx_xxx_xx_ __x_xx_x___xx____xxxx_x_(___xx_xxxxx__xx_x__xx_x_ request, Guid id, DateTime dateTimeStart, DateTime dateTimeEnd, _x_x_xx_xx_xxx___xx_x___ dataType, int count, _x__xx_xx_x__x____xx__x_ subTypeFilter, _x_xx___x_____x__xx_xx_ dataTypeFilter, string searchText, HashSet<Guid> restrictTo)
        {
            if (!request._x__x____xxxx__xx__xxx_x)
            {
                return __xxxx_xx_x_x_x_xx__x__x<_xxxx_xxxxx_x_xx_xxx_xx_>._xxxx___xx_____x____x__x();
            }
            try
            {
                HashSet<Guid> hashset = new HashSet<Guid>();
                DateTime t = DateTime.MinValue;
                if (dataType != default(_x_x_xx_xx_xxx___xx_x___)
                    && (!(dateTimeStart.Equals(t) && dateTimeEnd.Equals(t))))
                {
                    // The result replaces the empty set created just above.
                    hashset = __xxxxxx_xx_xxx_xxxx_xxx(request, dateTimeStart, dateTimeEnd, dataType, _____x____x___xxx_xxx_x_.OnlyForgotten, restrictTo);
                }
                else
                {
                    hashset = __xxxx______xx_x_(request);
                }

                return __x___x_x_x_xx___xx___x(request, id, count, subTypeFilter, dataTypeFilter, searchText, hashset);
            }
            catch (Exception ex)
            {
                ____xx___xx___x_xxxxx_xx._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x___xxxx_xx_x_xxxx____("í\u00ADÙ", "ZxùÉ°\u0019\u00AD¹N"), new object[] { ex }), 6133);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
                return __xxxx_xx_x_x_x_xx__x__x<_xxxx_xxxxx_x_xx_xxx_xx_>._xxx_x_x___xxxx__x__xx((List<string>)null);
            }
        }

        /// <summary>
        /// Returns the id set from the guards service. When dataType is non-default and the range
        /// is not both MinValue, that set is first narrowed to ids that the date filter also
        /// returns under OnlyNotForgotten and restrictTo. Returns null if anything throws and no
        /// debugger is attached.
        /// </summary>
        private HashSet<Guid> _x_x_x_x_x_x_x_x___xx_xx(___xx_xxxxx__xx_x__xx_x_ request, DateTime dateTimeStart, DateTime dateTimeEnd, _x_x_xx_xx_xxx___xx_x___ dataType, HashSet<Guid> restrictTo)
        {
            // The service is disposed when the block exits, whether by return or by exception, so
            // result is used only inside it.
            using (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x.______x_____xxxxx_xxx___ guards = _xxx_x__xxxxx_x__xx__x_.____x_____x_x__x__xxxx(request))
            {
                try
                {
                    HashSet<Guid> result = guards._x_x_x___x_x_x_x_xx_x_();
                    // With a default dataType, the dates are ignored and the unfiltered set is
                    // returned.
                    if (dataType != default(_x_x_xx_xx_xxx___xx_x___))
                    {
                        DateTime t = DateTime.MinValue;
                        if (!(dateTimeStart.Equals(t) &&
                            dateTimeEnd.Equals(t)))
                        {
                            HashSet<Guid> idsNot = __xxxxxx_xx_xxx_xxxx_xxx(request,
                                dateTimeStart,
                                dateTimeEnd,
                                dataType,
                                _____x____x___xxx_xxx_x_.OnlyNotForgotten,
                                restrictTo);
                            // IntersectWith changes result in place and keeps only ids present in
                            // both sets. For example, result {A,B,C} and idsNot {B,C,D} leave
                            // {B,C}.
                            result.IntersectWith(idsNot);
                        }
                    }
                    return result;
                }
                catch (Exception ex)
                {
                    ____xx___xx___x_xxxxx_xx._x_______x_xx__x_xxx____(
                        __x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                            _x___xxxx_xx_x_xxxx____(
                                "\u0095Å\u0081", "\u0012ìEªèGl\u0087&_"
                                ), new object[] { ex }),
                            6152);
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        throw;
                    }
                    // Null is returned here, not an empty set, so the caller receives null as its
                    // id set.
                    return null;
                }
            }
        }

        /// <summary>
        /// Both branches go through _x_x_x_x_x_x_x_x___xx_xx. The fallback passes MinValue for both
        /// dates, so the helper skips its intersection and returns the service's whole set,
        /// whatever dataType it gets.
        /// </summary>
        public _xxxx_xxxxx_x_xx_xxx_xx_ __x_____xxx_x__xx_x(___xx_xxxxx__xx_x__xx_x_ request, Guid id, DateTime dateTimeStart, DateTime dateTimeEnd, _x_x_xx_xx_xxx___xx_x___ dataType, int count, _x__xx_xx_x__x____xx__x_ subTypeFilter, _x_xx___x_____x__xx_xx_ dataTypeFilter, string searchText, HashSet<Guid> restrictTo)
        {
            if (!request._x__x____xxxx__xx__xxx_x)
            {
                return __xxxx_xx_x_x_x_xx__x__x<_xxxx_xxxxx_x_xx_xxx_xx_>._xxxx___xx_____x____x__x();
            }
            try
            {
                HashSet<Guid> lookThrough = new HashSet<Guid>();
                if (dataType != default(_x_x_xx_xx_xxx___xx_x___)
                    && !(dateTimeStart.Equals(DateTime.MinValue) && dateTimeEnd.Equals(DateTime.MinValue)))
                {
                    lookThrough = _x_x_x_x_x_x_x_x___xx_xx(request, dateTimeStart, dateTimeEnd, dataType, restrictTo);
                }
                else
                {
                    lookThrough = _x_x_x_x_x_x_x_x___xx_xx(request, DateTime.MinValue, DateTime.MinValue, _x_x_xx_xx_xxx___xx_x___.___xx__x_x_x_x_xx_xx___x, restrictTo);
                }
                return __x___x_x_x_xx___xx___x(request, id, count, subTypeFilter, dataTypeFilter, searchText, lookThrough);
            }
            catch (Exception ex)
            {
                ____xx___xx___x_xxxxx_xx._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x___xxxx_xx_x_xxxx____("\u0018Z\u000C", "\u008A½0ê³#°z\u001B]"), new object[] { ex }), 6180);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
                return __xxxx_xx_x_x_x_xx__x__x<_xxxx_xxxxx_x_xx_xxx_xx_>._xxx_x_x___xxxx__x__xx((List<string>)null);
            }
        }

        /// <summary>
        /// Delegates date and dataType filtering to the service method _x_____x__x_xx_x______xx. It
        /// adds only the scope of the using block and the same log, then rethrow or null, handling.
        /// </summary>
        private HashSet<Guid> _xx___x_x__xx_____xx__(___xx_xxxxx__xx_x__xx_x_ request, DateTime dateTimeStart, DateTime dateTimeEnd, _x_x_xx_xx_xxx___xx_x___ dataType)
        {
            using (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x.______x_____xxxxx_xxx___ crudService =
_xxx_x__xxxxx_x__xx__x_.____x_____x_x__x__xxxx(request))
            {
                try
                {
                    // Returning inside the using block still disposes the service after its result
                    // has been taken.
                    return crudService._x_____x__x_xx_x______xx(dateTimeStart, dateTimeEnd, dataType);
                }
                catch (Exception ex)
                {
                    ____xx___xx___x_xxxxx_xx._x_______x_xx__x_xxx____(
                        __x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                            _x___xxxx_xx_x_xxxx____(
                                ")i\u001D", "©\u001AÈÅ/a®?"
                                ), new object[] { ex }), 6194);
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        throw;
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the set from _xx_x__x_xx_xx_xxxxxx with no parameters other than the request
        /// that opens the service. It returns null on failure when no debugger is attached.
        /// </summary>
        private HashSet<Guid> _xx_xxxx__xxxxx___xxx__x(___xx_xxxxx__xx_x__xx_x_ request)
        {
            using (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x.______x_____xxxxx_xxx___ crudService =
_xxx_x__xxxxx_x__xx__x_.____x_____x_x__x__xxxx(request))
            {
                try
                {
                    return crudService._xx_x__x_xx_xx_xxxxxx();
                }
                catch (Exception ex)
                {
                    ____xx___xx___x_xxxxx_xx._x_______x_xx__x_xxx____(
                        __x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                            _x___xxxx_xx_x_xxxx____(
                                "\u00874v", "Ä¥\u00ADä-\\\n}\u001F"
                                ), new object[] { ex }), 6209);
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        throw;
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Takes no date or dataType arguments. The id set always comes from
        /// _xx_xxxx__xxxxx___xxx__x, and the method runs the same search and error handling as the
        /// methods above.
        /// </summary>
        public _xxxx_xxxxx_x_xx_xxx_xx_ _xx__xxxx__xx__x___(___xx_xxxxx__xx_x__xx_x_ request, Guid id, int count, _x__xx_xx_x__x____xx__x_ subTypeFilter, _x_xx___x_____x__xx_xx_ dataTypeFilter, string searchText)
        {
            if (!request._x__x____xxxx__xx__xxx_x)
            {
                return __xxxx_xx_x_x_x_xx__x__x<_xxxx_xxxxx_x_xx_xxx_xx_>._xxxx___xx_____x____x__x();
            }
            try
            {
                // If the helper caught an exception, lookThrough is null at this point and is
                // passed on as it is.
                HashSet<Guid> lookThrough = _xx_xxxx__xxxxx___xxx__x(request);
                return __x___x_x_x_xx___xx___x(request, id, count, subTypeFilter, dataTypeFilter, searchText, lookThrough);
            }
            catch (Exception ex)
            {
                ____xx___xx___x_xxxxx_xx._x_______x_xx__x_xxx____(
                    __x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                        _x___xxxx_xx_x_xxxx____(
                            "¤Ö\u0090", ""
                            ), new object[] { ex }),
                        6260);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
                return __xxxx_xx_x_x_x_xx__x__x<_xxxx_xxxxx_x_xx_xxx_xx_>._xxx_x_x___xxxx__x__xx((List<string>)null);
            }
        }
    }
}
