/*
 * Builds sets of Guid IDs and passes each set, with the unchanged contextId, limit, sort and
 * search arguments, to ___x____xx____x______x_x, which produces every public method's non-error
 * result. Each public method first checks brain._______x_xxx_x_xx___x_x_ and returns the factory's
 * early result when it is false. Otherwise the date-aware methods run a date query when dateFilter
 * is nonzero and at least one bound differs from DateTime.MinValue, and take an unfiltered set
 * when it does not. The private helpers open one connection per call inside a using block.
 * Exceptions are reported and turned into a failure result or null, except under an attached
 * debugger, where they are rethrown.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x {

    public partial class ___xxxx_xxxxxxx_x_xxxx_ {
        /// <summary>
        /// Collects IDs from the date query in Types mode, or every Thought Id from
        /// _x____x__xxx_xxx_x__xxxx(brain) when no range applies, then forwards them with the other
        /// arguments.
        /// </summary>
        public _x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__ _x__x_xx_x_xx_x_x_x___x_(_xxx____xx_____xx___x_ brain, Guid contextId, DateTime fromDate, DateTime toDate, __x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx dateFilter, int limit, __x_xxxxx____xxxx_x_xx_.__x______x____xx_x__x___ sortOrder, __x_xxxxx____xxxx_x_xx_._xx_xx_x___x__xx_xx_x___ sortDirection, string searchText, HashSet<Guid> scopeIds)
        {
            // When this flag is false nothing is queried, and the generic factory's early result
            // is returned.
            if (! brain._______x_xxx_x_xx___x_x_)
            {
                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__>._x_x__xxx_xxx_xxx_x__xxx();
            }
            try
            {
                var ids = new HashSet<Guid>();
                // A range applies only when dateFilter is nonzero and at least one bound is set,
                // with DateTime.MinValue used as the unset marker. For example, a nonzero filter
                // with fromDate left at MinValue and a real toDate still takes the query branch.
                if (dateFilter != 0)
                {
                    if (((DateTime.MinValue.Equals(fromDate) == false) || (DateTime.MinValue.Equals(toDate) == false)))
                    {
                        // scopeIds reaches only this query, and both fallback branches ignore it.
                        // The query's set replaces the empty one created above.
                        ids = _xx_x_xxxx__x___x_x_____(brain, fromDate, toDate, dateFilter, __x_xxxxx____xxxx_x_xx_.___xx__x___xxx_x_xxx_xxx.Types, scopeIds);
                    }
                    else
                    {
                        // Adding to a HashSet drops repeated Id values, so thoughts sharing an Id
                        // appear once in the forwarded set.
                        foreach (var thought in _x____x__xxx_xxx_x__xxxx(brain).Thoughts)
                        {
                            ids.Add(thought.Id);
                        }
                    }
                }
                else
                {
                    foreach (var thought in _x____x__xxx_xxx_x__xxxx(brain).Thoughts)
                    {
                        ids.Add(thought.Id);
                    }
                }

                // limit, sortOrder, sortDirection and searchText are not used in this method; they
                // are forwarded unchanged along with the chosen set.
                return ___x____xx____x______x_x(brain, contextId, limit, sortOrder, sortDirection, searchText, ids);
            }
            catch (Exception ex)
            {
                // Hands a message formatted with the exception, plus a numeric code, to
                // _xx____xx________xxxx__. The code differs in every method in this class.
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("\u00821u", "\u008AÄó¶w"), ex), 6158);
                // A bare throw rethrows with the original stack trace, and only when a debugger is
                // attached. Otherwise the exception is absorbed and a failure result is returned.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }

                // Casting null to List<string> gives the argument a type, so the factory call
                // binds to its List<string> parameter.
                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__>.___xxxx__x____x_x__xxx((List<string>)null);
            }
        }

        /// <summary>
        /// Follows the same gate, branches and error handling as the first method. The date query
        /// runs in Tags mode, and the fallback reads Thoughts from _x___x_x_xxx___x___xxx(brain).
        /// </summary>
        public _x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__ __x_x_xx__xxx_xxx_x__x_x(_xxx____xx_____xx___x_ brain, Guid contextId, DateTime fromDate, DateTime toDate, __x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx dateFilter, int limit, __x_xxxxx____xxxx_x_xx_.__x______x____xx_x__x___ sortOrder, __x_xxxxx____xxxx_x_xx_._xx_xx_x___x__xx_xx_x___ sortDirection, string searchText, HashSet<Guid> scopeIds)
        {
            if (! brain._______x_xxx_x_xx___x_x_)
            {
                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__>._x_x__xxx_xxx_xxx_x__xxx();
            }
            try
            {
                var ids = new HashSet<Guid>();
                if (dateFilter != 0)
                {
                    if (((DateTime.MinValue.Equals(fromDate) == false) || (DateTime.MinValue.Equals(toDate) == false)))
                    {
                        // As in the first method, scopeIds narrows only this query, not the
                        // fallback loops.
                        ids = _xx_x_xxxx__x___x_x_____(brain, fromDate, toDate, dateFilter, __x_xxxxx____xxxx_x_xx_.___xx__x___xxx_x_xxx_xxx.Tags, scopeIds);
                    }
                    else
                    {
                        foreach (var thought in _x___x_x_xxx___x___xxx(brain).Thoughts)
                        {
                            ids.Add(thought.Id);
                        }
                    }
                }
                else
                {
                    foreach (var thought in _x___x_x_xxx___x___xxx(brain).Thoughts)
                    {
                        ids.Add(thought.Id);
                    }
                }

                return ___x____xx____x______x_x(brain, contextId, limit, sortOrder, sortDirection, searchText, ids);
            }
            catch (Exception ex)
            {
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x(" R\u0014", ""), ex), 6187);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }

                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__>.___xxxx__x____x_x__xxx((List<string>)null);
            }
        }

        /// <summary>
        /// Follows the same gate and branch shape. The date query runs in OnlyForgotten mode, and
        /// the fallback set comes directly from _x_xxxx_x_xxx_xxxxx____x(brain) rather than from a
        /// Thoughts loop.
        /// </summary>
        public _x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__ _xx_xx_______x__xxxx__x_(_xxx____xx_____xx___x_ brain, Guid contextId, DateTime fromDate, DateTime toDate, __x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx dateFilter, int limit, __x_xxxxx____xxxx_x_xx_.__x______x____xx_x__x___ sortOrder, __x_xxxxx____xxxx_x_xx_._xx_xx_x___x__xx_xx_x___ sortDirection, string searchText, HashSet<Guid> scopeIds)
        {
            if (! brain._______x_xxx_x_xx___x_x_)
            {
                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__>._x_x__xxx_xxx_xxx_x__xxx();
            }
            try
            {
                var ids = new HashSet<Guid>();
                if (dateFilter != 0)
                {
                    if (((DateTime.MinValue.Equals(fromDate) == false) || (DateTime.MinValue.Equals(toDate) == false)))
                    {
                        ids = _xx_x_xxxx__x___x_x_____(brain, fromDate, toDate, dateFilter, __x_xxxxx____xxxx_x_xx_.___xx__x___xxx_x_xxx_xxx.OnlyForgotten, scopeIds);
                    }
                    else
                    {
                        // The returned set replaces ids outright and is forwarded exactly as that
                        // call returns it.
                        ids = _x_xxxx_x_xxx_xxxxx____x(brain);
                    }
                }
                else
                {
                    ids = _x_xxxx_x_xxx_xxxxx____x(brain);
                }

                return ___x____xx____x______x_x(brain, contextId, limit, sortOrder, sortDirection, searchText, ids);
            }
            catch (Exception ex) {
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("X\u001AL", "\u0003R¬AÃã\u0011ì÷iÚÍ\u0014_\u0092¢&"), ex), 6214);
                if (System.Diagnostics.Debugger.IsAttached) {
                    // Only reached with a debugger attached. Without one, the failure result below
                    // is returned.
                    throw;
                }
                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__>.___xxxx__x____x_x__xxx((List<string>)null);
            }
        }

        /// <summary>
        /// Starts from the connection's own ID set and, only when a range applies, keeps the IDs
        /// that the OnlyNotForgotten date query also returns. For example, connection IDs {A,B,C}
        /// and date IDs {B,C,D} yield {B,C}.
        /// </summary>
        private HashSet<Guid> QueryActiveIds(_xxx____xx_____xx___x_ brain, DateTime fromDate, DateTime toDate, __x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx dateFilter, HashSet<Guid> scopeIds)
        {
            // The using block disposes the connection on every exit, including the return inside
            // the catch block.
            using (var connection = __x_xx__x_x_xx____x__xxx.__x_x____x_x_x_____x_(brain))
            {
                try
                {
                    var ids = connection.__x__xx_xxxx_x___x_x__x_();
                    if (dateFilter != 0)
                    {
                        // The fallback callers pass MinValue for both bounds, so this test fails
                        // for them whatever dateFilter holds, and the connection's set is returned
                        // without intersection.
                        if (((DateTime.MinValue.Equals(fromDate) == false) || (DateTime.MinValue.Equals(toDate) == false)))
                        {
                            // Only this date query receives scopeIds, so scope narrows the result
                            // only when a range applies and the intersection runs.
                            var notForgottenIds = _xx_x_xxxx__x___x_x_____(brain, fromDate, toDate, dateFilter, __x_xxxxx____xxxx_x_xx_.___xx__x___xxx_x_xxx_xxx.OnlyNotForgotten, scopeIds);
                            // IntersectWith changes ids in place, removing every element that is
                            // absent from notForgottenIds.
                            ids.IntersectWith(notForgottenIds);
                        }
                    }

                    return ids;
                }
                catch (Exception ex)
                {
                    _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("½ý©", "°¹1+Ë\u0008á¹a\u009D¤"), ex), 6233);
                    // After this rethrow, the calling public method catches the exception again
                    // and reports it a second time under its own code.
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        throw;
                    }
                    // Returns null rather than an empty set, and the caller forwards it unchanged
                    // to ___x____xx____x______x_x.
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets IDs through QueryActiveIds. Both no-range branches make the identical call with
        /// MinValue bounds and the __xx__x_x_x__xx_xxx__ filter, so only a supplied range changes
        /// what is queried.
        /// </summary>
        public _x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__ _x_xx_xx_xxxxx_xxxx__x__(_xxx____xx_____xx___x_ brain, Guid contextId, DateTime fromDate, DateTime toDate, __x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx dateFilter, int limit, __x_xxxxx____xxxx_x_xx_.__x______x____xx_x__x___ sortOrder, __x_xxxxx____xxxx_x_xx_._xx_xx_x___x__xx_xx_x___ sortDirection, string searchText, HashSet<Guid> scopeIds)
        {
            if (! brain._______x_xxx_x_xx___x_x_)
            {
                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__>._x_x__xxx_xxx_xxx_x__xxx();
            }
            try
            {
                var ids = new HashSet<Guid>();
                if (dateFilter != 0)
                {
                    if (((DateTime.MinValue.Equals(fromDate) == false) || (DateTime.MinValue.Equals(toDate) == false)))
                    {
                        ids = QueryActiveIds(brain, fromDate, toDate, dateFilter, scopeIds);
                    }
                    else
                    {
                        // Passing MinValue for both bounds makes QueryActiveIds skip its
                        // intersection, whatever value __xx__x_x_x__xx_xxx__ holds.
                        ids = QueryActiveIds(brain, DateTime.MinValue, DateTime.MinValue, __x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx.__xx__x_x_x__xx_xxx__, scopeIds);
                    }
                }
                else
                {
                    ids = QueryActiveIds(brain, DateTime.MinValue, DateTime.MinValue, __x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx.__xx__x_x_x__xx_xxx__, scopeIds);
                }

                // ids is whatever QueryActiveIds returned, which is null if that helper failed
                // without a debugger attached.
                return ___x____xx____x______x_x(brain, contextId, limit, sortOrder, sortDirection, searchText, ids);
            }
            catch (Exception ex) {
                // With a debugger attached, an exception already reported and rethrown by
                // QueryActiveIds lands here and is reported again with this code before it
                // propagates.
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("~<n", "šN_Ë­qYÚì÷¼d?"), ex), 6261);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }

                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__>.___xxxx__x____x_x__xxx((List<string>)null);
            }
        }

        /// <summary>
        /// Makes a single connection call that returns IDs for the given bounds and filter. The
        /// caller's no-range case therefore depends on how that connection method treats MinValue
        /// bounds and the __xx__x_x_x__xx_xxx__ filter.
        /// </summary>
        private HashSet<Guid> QueryIdsByDate(_xxx____xx_____xx___x_ brain, DateTime fromDate, DateTime toDate, __x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx dateFilter)
        {
            using (var connection = __x_xx__x_x_xx____x__xxx.__x_x____x_x_x_____x_(brain))
            {
                try
                {
                    return connection._x_x___xx_x_x_x_xx_xxxx_(fromDate, toDate, dateFilter);
                }
                catch (Exception ex)
                {
                    // Same reporting pattern as the other helpers; this helper's code differs from
                    // theirs.
                    _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("q!e", "é1Q\u009D\u00A0»ë²T"), ex), 6275);
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        throw;
                    }
                    // Returns null on failure, as QueryActiveIds does, instead of an empty set.
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the connection's complete ID set without applying any date, scope or forgotten
        /// filter.
        /// </summary>
        private HashSet<Guid> QueryAllIds(_xxx____xx_____xx___x_ brain)
        {
            using (var connection = __x_xx__x_x_xx____x__xxx.__x_x____x_x_x_____x_(brain))
            {
                try
                {
                    // The connection is disposed by the using block after this value is returned.
                    return connection._xx_x_xx_x_xxxx_____xxxx();
                }
                catch (Exception ex)
                {
                    _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("j(b", "O\u0088»}F;\u000C"), ex), 6290);
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        throw;
                    }
                    // Null here passes straight through __xxx____x_xx__xx__x to the result method.
                    return null;
                }
            }
        }

        /// <summary>
        /// Takes no scopeIds, so no scope narrowing happens on this path. The IDs come only from
        /// QueryIdsByDate, and the no-range cases pass MinValue bounds and the
        /// __xx__x_x_x__xx_xxx__ filter.
        /// </summary>
        public _x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__ _xxx_x_xxxx_x_xxxx__x_xx(_xxx____xx_____xx___x_ brain, Guid contextId, DateTime fromDate, DateTime toDate, __x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx dateFilter, int limit, __x_xxxxx____xxxx_x_xx_.__x______x____xx_x__x___ sortOrder, __x_xxxxx____xxxx_x_xx_._xx_xx_x___x__xx_xx_x___ sortDirection, string searchText)
        {
            if (! brain._______x_xxx_x_xx___x_x_)
            {
                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__>._x_x__xxx_xxx_xxx_x__xxx();
            }
            try
            {
                var ids = new HashSet<Guid>();
                if (dateFilter != 0)
                {
                    // The same DateTime.MinValue test as in the other methods decides whether the
                    // caller's bounds and filter reach the query.
                    if (((DateTime.MinValue.Equals(fromDate) == false) || (DateTime.MinValue.Equals(toDate) == false)))
                    {
                        ids = QueryIdsByDate(brain, fromDate, toDate, dateFilter);
                    }
                    else
                    {
                        ids = QueryIdsByDate(brain, DateTime.MinValue, DateTime.MinValue, __x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx.__xx__x_x_x__xx_xxx__);
                    }
                }
                else
                {
                    ids = QueryIdsByDate(brain, DateTime.MinValue, DateTime.MinValue, __x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx.__xx__x_x_x__xx_xxx__);
                }

                // A null from a failed QueryIdsByDate is forwarded here unchanged.
                return ___x____xx____x______x_x(brain, contextId, limit, sortOrder, sortDirection, searchText, ids);
            }
            catch (Exception ex)
            {
                // This catch is reached for exceptions from ___x____xx____x______x_x, and for
                // rethrows from QueryIdsByDate under a debugger.
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("\u001AX\u0012", "\u0083I\u0088ü^NßË·[\u008Aô\u001Da\nV\u007F\u000E@9²¦ÓM¹\u0081\u001Aé%ëÉÈ\u009CE8\u009F{Ê "), ex), 6319);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }

                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__>.___xxxx__x____x_x__xxx((List<string>)null);
            }
        }

        /// <summary>
        /// Takes no dates, filter or scope. Every ID from QueryAllIds goes to
        /// ___x____xx____x______x_x together with limit, sort and searchText.
        /// </summary>
        public _x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__ __xxx____x_xx__xx__x(_xxx____xx_____xx___x_ brain, Guid contextId, int limit, __x_xxxxx____xxxx_x_xx_.__x______x____xx_x__x___ sortOrder, __x_xxxxx____xxxx_x_xx_._xx_xx_x___x__xx_xx_x___ sortDirection, string searchText)
        {
            if (! brain._______x_xxx_x_xx___x_x_)
            {
                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__>._x_x__xxx_xxx_xxx_x__xxx();
            }
            try
            {
                var ids = new HashSet<Guid>();
                // If QueryAllIds failed without a debugger attached, ids is null at this point and
                // is forwarded unchanged.
                ids = QueryAllIds(brain);
                return ___x____xx____x______x_x(brain, contextId, limit, sortOrder, sortDirection, searchText, ids);
            }
            catch (Exception ex)
            {
                // Reports failures from both QueryAllIds and the result call under a single code.
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("·ã§", "\u0098Z\u0087R"), ex), 6341);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }

                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_.__xxx_xx___xxx____x__x__>.___xxxx__x____x_x__xxx((List<string>)null);
            }
        }
    }
}
