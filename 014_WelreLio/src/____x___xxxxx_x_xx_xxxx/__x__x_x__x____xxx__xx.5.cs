/*
 * Builds a set of Guid ids for a search in one of several ways, then hands it with the page size,
 * paging action, sort option and page token to ___x_xxx_xxx___xxxxx__xx, whose return value each
 * public method passes back unchanged. Every public method first checks a flag on the search and
 * returns the result of ___x__x_x_xxxxx_xxxx__xx when that flag is false. The date-aware methods
 * treat a range as active only when dateFilter differs from __xxxxxx_x___x__x_x__ and at least one
 * bound is not DateTime.MinValue. The private helpers each open a disposable connection from the
 * search and read an id set from it. Failures are logged and rethrown only while a debugger is
 * attached; otherwise the public methods return an error result and the helpers return null.
 */
using WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_____xx__xxx_xxxx__x;

using WelreLio.____x_xxxxxx_xxx__x_xx.____xx_xxx_xx_x_xx;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;

using System;
using System.Collections.Generic;

using static WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_;
using static WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_x__xx_xx_x_____x_;

namespace WelreLio.____x___xxxxx_x_xx_xxxx
{
    /// <summary>
    /// Handles the paging and fetching of searches based on the given paging action
    /// </summary>
    public partial class __x__x_x__x____xxx__xx
    {
        /// <summary>
        /// Given a search (model) does a lookup and checks our database
        /// to determine if there are any results given the past in parameters
        /// </summary>
        public _____x_x__xx_xxx__x_xxx_ ____x_x_____xx__xxxxx___(__x_x_xxxxxxxxx_xxx__x_ search, Guid brainId, DateTime startDate, DateTime endDate, __x__xx_x___x_x_xx__xxxx dateFilter, int pageSize, ____x_x__x_xxx_xxxxx__ pagingAction, _x_xxxxx_x_x_xxxxx sortOption, string pageToken, HashSet<Guid> thoughtIds)
        {
            // The guard comes first, so when the search's flag is false no lookup runs and the try
            // block below only handles searches that pass it.
            if (!search._x__x__xxx_xx_x__x_xx__)
            {
                return ___xx______x__xx_x_x_x_<_____x_x__xx_xxx__x_xxx_>.___x__x_x_xxxxx_xxxx__xx();
            }
            try
            {
                var resultIds = new HashSet<Guid>();
                // The range counts as active only if the filter is not __xxxxxx_x___x__x_x__ and
                // at least one bound is set. For example, a non-none filter with both dates left
                // at DateTime.MinValue falls to the else branch and gathers ids from the
                // unfiltered lookup.
                if (dateFilter != __x__xx_x___x_x_xx__xxxx.__xxxxxx_x___x__x_x__ &&
                    (startDate != System.DateTime.MinValue || endDate != System.DateTime.MinValue))
                {
                    // Types is the kind argument passed to _xxxx_x__x_xxxx_x_xxx_xx, which
                    // replaces the empty set; thoughtIds is only forwarded to that call and is not
                    // read anywhere else in this method.
                    resultIds = _xxxx_x__x_xxxx_x_xxx_xx(search, startDate, endDate, dateFilter, ____x_xxx_x_xxx_____x__x.Types, thoughtIds);
                }
                else
                {
                    // With no active range, ids are copied one by one from the Thoughts of this
                    // lookup, and the HashSet keeps a single entry for any Id that appears twice.
                    foreach (__x_____x_x__xx_x___ thought in _____xxxxx__xxxx_xx_____(search).Thoughts)
                    {
                        resultIds.Add(thought.Id);
                    }
                }

                // Both branches end here, so paging, sorting and the page token are applied the
                // same way whatever produced the id set.
                return ___x_xxx_xxx___xxxxx__xx(search, brainId, pageSize, pagingAction, sortOption, pageToken, resultIds);
            }
            catch (Exception ex)
            {
                // The logger receives a message built from the two string arguments and wrapped
                // with the exception, together with a fixed number that differs in each catch
                // block of this file.
                _xx__x___xx_xxx_xx____x_.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_(
                    "ö¤æ", ""), ex), 6045);
                // With a debugger attached the exception propagates with its stack trace kept by
                // the bare throw; without one the caller gets an error result instead of an
                // exception.
                if (System.Diagnostics.Debugger.IsAttached) throw;
                // The cast fixes the static type of the null argument, which decides the overload
                // of __xxxx__xx___x__x__x_x_x that receives it.
                return ___xx______x__xx_x_x_x_<_____x_x__xx_xxx__x_xxx_>.__xxxx__xx___x__x__x_x_x((List<string>)null);
            }
        }

        /// <summary>
        /// Given a search (model) does a lookup and checks our database
        /// to determine if there are any results given the past in parameters
        /// </summary>
        public _____x_x__xx_xxx__x_xxx_ ___xxx__x__xx_x_xx__x_x(__x_x_xxxxxxxxx_xxx__x_ search, Guid brainId, DateTime startDate,
            DateTime endDate, __x__xx_x___x_x_xx__xxxx dateFilter, int pageSize, ____x_x__x_xxx_xxxxx__ pagingAction,
            _x_xxxxx_x_x_xxxxx sortOption, string pageToken, HashSet<Guid> thoughtIds)
        {
            // This follows the same flow as the method above and differs only in the kind value
            // and in the lookup used when no range is active.
            if (!search._x__x__xxx_xx_x__x_xx__)
            {
                return ___xx______x__xx_x_x_x_<_____x_x__xx_xxx__x_xxx_>.___x__x_x_xxxxx_xxxx__xx();
            }
            try
            {
                var resultIds = new HashSet<Guid>();
                if (dateFilter != __x__xx_x___x_x_xx__xxxx.__xxxxxx_x___x__x_x__ &&
                    (startDate != System.DateTime.MinValue || endDate != System.DateTime.MinValue))
                {
                    // Tags is passed as the kind argument here, and the other arguments match the
                    // sibling calls.
                    resultIds = _xxxx_x__x_xxxx_x_xxx_xx(search, startDate, endDate, dateFilter,
                        ____x_xxx_x_xxx_____x__x.Tags, thoughtIds);
                }
                else
                {
                    // The unfiltered branch reads Thoughts from ___x__x_x__x____xx_x__xx rather
                    // than from the lookup used by the method above.
                    foreach (__x_____x_x__xx_x___ thought in ___x__x_x__x____xx_x__xx(search).Thoughts)
                    {
                        resultIds.Add(thought.Id);
                    }
                }

                return ___x_xxx_xxx___xxxxx__xx(search, brainId, pageSize, pagingAction, sortOption,
                    pageToken, resultIds);
            }
            catch (Exception ex)
            {
                _xx__x___xx_xxx_xx____x_.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_(
                    "Ë\u0087Ã", "k\u0014ÈhÍR\u00A0ÛC\u001B5"), ex), 6074);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                return ___xx______x__xx_x_x_x_<_____x_x__xx_xxx__x_xxx_>.__xxxx__xx___x__x__x_x_x((List<string>)null);
            }
        }

        /// <summary>
        /// Given a search (model) does a lookup and checks our database
        /// to determine if there are any results given the past in parameters
        /// </summary>
        public _____x_x__xx_xxx__x_xxx_ _x_x_x_x_xx____xx__xx_(__x_x_xxxxxxxxx_xxx__x_ search, Guid brainId, DateTime startDate,
            DateTime endDate, __x__xx_x___x_x_xx__xxxx dateFilter, int pageSize, ____x_x__x_xxx_xxxxx__ pagingAction,
            _x_xxxxx_x_x_xxxxx sortOption, string pageToken, HashSet<Guid> thoughtIds)
        {
            if (!search._x__x__xxx_xx_x__x_xx__)
            {
                return ___xx______x__xx_x_x_x_<_____x_x__xx_xxx__x_xxx_>.___x__x_x_xxxxx_xxxx__xx();
            }
            try
            {
                var resultIds = new HashSet<Guid>();
                if (dateFilter != __x__xx_x___x_x_xx__xxxx.__xxxxxx_x___x__x_x__ &&
                    (startDate != System.DateTime.MinValue || endDate != System.DateTime.MinValue))
                {
                    // OnlyForgotten is passed as the kind here, and __xxxx_x______xxxxxxxx__ below
                    // passes the matching OnlyNotForgotten value.
                    resultIds = _xxxx_x__x_xxxx_x_xxx_xx(search, startDate, endDate, dateFilter,
                        ____x_xxx_x_xxx_____x__x.OnlyForgotten, thoughtIds);
                }
                else
                {
                    // Here the unfiltered branch assigns a ready HashSet from
                    // __xxxx_xxx____x___x_x_xx instead of copying ids from a Thoughts list, so the
                    // empty set created above is discarded.
                    resultIds = __xxxx_xxx____x___x_x_xx(search);
                }

                return ___x_xxx_xxx___xxxxx__xx(search, brainId, pageSize, pagingAction, sortOption,
                    pageToken, resultIds);
            }
            catch (Exception ex)
            {
                _xx__x___xx_xxx_xx____x_.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_(
                    "Aq5", ""), ex), 6101);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                return ___xx______x__xx_x_x_x_<_____x_x__xx_xxx__x_xxx_>.__xxxx__xx___x__x__x_x_x((List<string>)null);
            }
        }

        /// <summary>
        /// Reads an id set from a connection opened for the search. When a date range is active, it
        /// narrows that set to the ids the OnlyNotForgotten date lookup also returns.
        /// </summary>
        private HashSet<Guid> __xxxx_x______xxxxxxxx__(__x_x_xxxxxxxxx_xxx__x_ search,
            DateTime startDate, DateTime endDate,
            __x__xx_x___x_x_xx__xxxx dateFilter, HashSet<Guid> thoughtIds)
        {
            // The using block disposes the connection on every exit, including the return from the
            // catch block.
            using (___xx_xx_xxx___xxx___ connection = __xx_x_xx_xx__xx_x_x_x._x_x_x______xx__________(search))
            {
                try
                {
                    var resultIds = connection.___xx_xx__x_xxxx_x__xx__();
                    // This is the same range test the public methods use, and when it fails the
                    // connection's set is returned as it is.
                    if (dateFilter != __x__xx_x___x_x_xx__xxxx.__xxxxxx_x___x__x_x__ &&
                        (startDate != System.DateTime.MinValue || endDate != System.DateTime.MinValue))
                    {
                        HashSet<Guid> notForgottenIds = _xxxx_x__x_xxxx_x_xxx_xx(search, startDate, endDate,
                            dateFilter, ____x_xxx_x_xxx_____x__x.OnlyNotForgotten, thoughtIds);
                        // IntersectWith changes resultIds in place and keeps only ids present in
                        // both sets; for example {a, b, c} intersected with {b, c, d} leaves {b,
                        // c}.
                        resultIds.IntersectWith(notForgottenIds);
                    }

                    return resultIds;
                }
                catch (Exception ex)
                {
                    _xx__x___xx_xxx_xx____x_.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_(
                        "\u001AX\u0012", "\u001B\t\u0012+©¥®"), ex), 6120);
                    if (System.Diagnostics.Debugger.IsAttached) throw;
                    // Returning null rather than an empty set is how this helper reports the
                    // failure to its caller.
                    return null;
                }
            }
        }

        /// <summary>
        /// Uses the same guard and error handling as the methods above, but the id set always comes
        /// from __xxxx_x______xxxxxxxx__, which applies the date range itself.
        /// </summary>
        public _____x_x__xx_xxx__x_xxx_ _x__x_x_xx___xxxx____(__x_x_xxxxxxxxx_xxx__x_ search, Guid brainId, DateTime startDate,
            DateTime endDate, __x__xx_x___x_x_xx__xxxx dateFilter, int pageSize, ____x_x__x_xxx_xxxxx__ pagingAction,
            _x_xxxxx_x_x_xxxxx sortOption, string pageToken, HashSet<Guid> thoughtIds)
        {
            if (!search._x__x__xxx_xx_x__x_xx__)
            {
                return ___xx______x__xx_x_x_x_<_____x_x__xx_xxx__x_xxx_>.___x__x_x_xxxxx_xxxx__xx();
            }
            try
            {
                var resultIds = new HashSet<Guid>();
                if (dateFilter != __x__xx_x___x_x_xx__xxxx.__xxxxxx_x___x__x_x__ &&
                    (startDate != System.DateTime.MinValue || endDate != System.DateTime.MinValue))
                {
                    resultIds = __xxxx_x______xxxxxxxx__(search, startDate, endDate,
                        dateFilter, thoughtIds);
                }
                else
                {
                    // Passing DateTime.MinValue for both bounds with the __xxxxxx_x___x__x_x__
                    // filter makes the helper's own range test false, so it returns the
                    // connection's set without intersecting and never reads thoughtIds.
                    resultIds = __xxxx_x______xxxxxxxx__(search, System.DateTime.MinValue,
                        System.DateTime.MinValue, __x__xx_x___x_x_xx__xxxx.__xxxxxx_x___x__x_x__,
                        thoughtIds);
                }

                return ___x_xxx_xxx___xxxxx__xx(search, brainId, pageSize, pagingAction, sortOption,
                    pageToken, resultIds);
            }
            catch (Exception ex)
            {
                _xx__x___xx_xxx_xx____x_.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_(
                    "\u00803w", "¶g*³}é\u0081f\u0087,~"), ex), 6148);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                return ___xx______x__xx_x_x_x_<_____x_x__xx_xxx__x_xxx_>.__xxxx__xx___x__x__x_x_x((List<string>)null);
            }
        }

        /// <summary>
        /// Passes the range and filter straight to a call on a connection opened for the search and
        /// returns that call's set. If the call throws and no debugger is attached, it logs and
        /// returns null.
        /// </summary>
        private HashSet<Guid> __xx_x_____xx_x_x_xxxx_(__x_x_xxxxxxxxx_xxx__x_ search, DateTime startDate,
            DateTime endDate, __x__xx_x___x_x_xx__xxxx dateFilter)
        {
            using (___xx_xx_xxx___xxx___ connection = __xx_x_xx_xx__xx_x_x_x._x_x_x______xx__________(search))
            {
                try
                {
                    return connection.___xxxxxxx_xx_x_____x(startDate, endDate, dateFilter);
                }
                catch (Exception ex)
                {
                    _xx__x___xx_xxx_xx____x_.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_(
                        "Q\u0001E", ""), ex), 6162);
                    if (System.Diagnostics.Debugger.IsAttached) throw;
                    return null;
                }
            }
        }

        /// <summary>
        /// Reads an id set from a connection opened for the search without any date parameters,
        /// under the same null-on-failure rule as the other private helpers.
        /// </summary>
        private HashSet<Guid> _x__x_xx_xxx__xxx__x_xxx(__x_x_xxxxxxxxx_xxx__x_ search)
        {
            using (___xx_xx_xxx___xxx___ connection = __xx_x_xx_xx__xx_x_x_x._x_x_x______xx__________(search))
            {
                try
                {
                    return connection._x_______xxx______x_x_();
                }
                catch (Exception ex)
                {
                    _xx__x___xx_xxx_xx____x_.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_(
                        "\u00830z", "\u0017N«ç~3y§Éª"), ex), 6177);
                    if (System.Diagnostics.Debugger.IsAttached) throw;
                    return null;
                }
            }
        }

        /// <summary>
        /// Unlike the other date-aware methods it takes no thoughtIds, and the range is applied by
        /// the connection call inside __xx_x_____xx_x_x_xxxx_ rather than by
        /// _xxxx_x__x_xxxx_x_xxx_xx.
        /// </summary>
        public _____x_x__xx_xxx__x_xxx_ _xx_xxx_x_x___xxx___x_x(__x_x_xxxxxxxxx_xxx__x_ search, Guid brainId, DateTime startDate,
            DateTime endDate, __x__xx_x___x_x_xx__xxxx dateFilter, int pageSize, ____x_x__x_xxx_xxxxx__ pagingAction,
            _x_xxxxx_x_x_xxxxx sortOption, string pageToken)
        {
            if (!search._x__x__xxx_xx_x__x_xx__)
            {
                return ___xx______x__xx_x_x_x_<_____x_x__xx_xxx__x_xxx_>.___x__x_x_xxxxx_xxxx__xx();
            }
            try
            {
                var resultIds = new HashSet<Guid>();
                if (dateFilter != __x__xx_x___x_x_xx__xxxx.__xxxxxx_x___x__x_x__ &&
                    (startDate != System.DateTime.MinValue || endDate != System.DateTime.MinValue))
                {
                    resultIds = __xx_x_____xx_x_x_xxxx_(search, startDate,
                        endDate, dateFilter);
                }
                else
                {
                    // With no active range the helper is still called, with both bounds at
                    // DateTime.MinValue and the __xxxxxx_x___x__x_x__ filter, so the connection
                    // call decides what an unbounded query returns.
                    resultIds = __xx_x_____xx_x_x_xxxx_(search, System.DateTime.MinValue,
                        System.DateTime.MinValue, __x__xx_x___x_x_xx__xxxx.__xxxxxx_x___x__x_x__);
                }

                return ___x_xxx_xxx___xxxxx__xx(search, brainId, pageSize, pagingAction,
                    sortOption, pageToken, resultIds);
            }
            catch (Exception ex)
            {
                _xx__x___xx_xxx_xx____x_.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_(
                    "æ\u0094Ö", "¯ªÍu\u000E&ðe\u009DµÁr"), ex), 6206);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                return ___xx______x__xx_x_x_x_<_____x_x__xx_xxx__x_xxx_>.__xxxx__xx___x__x__x_x_x((List<string>)null);
            }
        }

        /// <summary>
        /// Given a search (model) does a lookup and checks our database
        /// to determine if there are any results given the past in parameters
        /// </summary>
        public _____x_x__xx_xxx__x_xxx_ ___xxxx__xxx_x____xxx__x(__x_x_xxxxxxxxx_xxx__x_ search, Guid brainId,
            int pageSize, ____x_x__x_xxx_xxxxx__ pagingAction, _x_xxxxx_x_x_xxxxx sortOption, string pageToken)
        {
            if (!search._x__x__xxx_xx_x__x_xx__)
            {
                return ___xx______x__xx_x_x_x_<_____x_x__xx_xxx__x_xxx_>.___x__x_x_xxxxx_xxxx__xx();
            }
            try
            {
                var resultIds = new HashSet<Guid>();
                // The id set comes wholly from _x__x_xx_xxx__xxx__x_xxx and replaces the empty set
                // created just above, because this method takes no date parameters.
                resultIds = _x__x_xx_xxx__xxx__x_xxx(search);
                return ___x_xxx_xxx___xxxxx__xx(search, brainId, pageSize, pagingAction, sortOption,
                    pageToken, resultIds);
            }
            catch (Exception ex)
            {
                _xx__x___xx_xxx_xx____x_.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_(
                    "S\u001FK", "WgÓ\u0095 DM\u000C"), ex), 6228);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                return ___xx______x__xx_x_x_x_<_____x_x__xx_xxx__x_xxx_>.__xxxx__xx___x__x__x_x_x((List<string>)null);
            }
        }
    }
}
