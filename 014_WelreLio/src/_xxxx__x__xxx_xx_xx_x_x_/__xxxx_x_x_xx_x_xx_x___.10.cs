/*
 * Builds search results over a brain's thoughts by first narrowing to a set of thought IDs, then
 * passing that set to ___xxxx__xx_x_xxx____x__ together with the search ID, result limit, sort
 * order, options and query. The public entry points differ mainly in where that ID set comes from:
 * _xx_xxxx__xxx_____x__xx in Types, Tags or OnlyForgotten mode, a connection opened from the
 * brain, or a Thoughts collection reached through the brain. A date restriction applies only when
 * dateFilter is not its default and at least one of fromDate or toDate differs from
 * DateTime.MinValue. Every public entry point returns a bare success response when
 * brain._x_x_x______xx_xx___x_x is false. On an exception it rethrows under an attached debugger
 * and otherwise returns an error response. The three private helpers open a connection per call
 * inside a using block, so the connection is disposed whether the query succeeds or throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
public partial class __xxxx_x_x_xx_x_xx_x___
{
    /// <summary>
    /// Runs the query with the ID set restricted in Types mode when a date range is given, or else
    /// built from every thought returned by __xxx_x_x__xxx_xxxxx__x.
    /// </summary>
    public WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_ _____x_xxx___x__x___x__(_x_x______x_x__xx_xxx__ brain, Guid searchId, DateTime fromDate, DateTime toDate, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x dateFilter, int maxResults, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_x__xx__xxx___x sortOrder, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_x__x___xx_______x_x_x options, string query, HashSet<Guid> filterIds)
    {
        // When the brain flag is false, no IDs are gathered and no search runs; the caller
        // receives a success response built with no arguments.
        if (!brain._x_x_x______xx_xx___x_x)
            return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_>
                .CreateSuccessResponse();
        try
        {
            var thoughtIds = new HashSet<Guid>();
            // Both parts must hold to take the dated path. For example, with dateFilter set but
            // fromDate and toDate both DateTime.MinValue, the else branch runs instead. With only
            // toDate set, the dated path still runs.
            if (dateFilter != default(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x) &&
                (fromDate != DateTime.MinValue || toDate != DateTime.MinValue))
            {
                // filterIds is passed on only here, so in the undated branch it has no effect on
                // the ID set.
                thoughtIds =
                    _xx_xxxx__xxx_____x__xx(brain, fromDate, toDate,
                        dateFilter,
                        WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.____xx__xx_x____xxx___x.Types,
                        filterIds);
            }
            else
            {
                // A HashSet ignores repeated Ids, so a thought listed twice is searched once.
                foreach (var s in __xxx_x_x__xxx_xxxxx__x(brain).Thoughts)
                    thoughtIds.Add(s.Id);
            }

            // The gathered set, which may be empty, is the only thing narrowing the search; the
            // query and options are applied downstream.
            return ___xxxx__xx_x_xxx____x__(brain, searchId, maxResults,
                sortOrder, options, query, thoughtIds);
        }
        catch (Exception e)
        {
            // The exception is wrapped into a message built from ___x___x____xxx_xxxxx__x and
            // handed to _____xx___xx_x_x_xx_x_x_ with a fixed numeric code. Each method uses its
            // own code.
            _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(
                WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
                    ___x___x____xxx_xxxxx__x("¸ú¬", "m)^Î7"), new object[] { e }), 6085);
            // A bare throw keeps the original stack trace, so a debugging session stops at the
            // real failure rather than getting an error response.
            if (Debugger.IsAttached)
                throw;
            // The error response carries a null list rather than any message text.
            return
                WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_
                    >.CreateErrorResponse(default(List<string>));
        }
    }

    /// <summary>
    /// Same flow as the Types variant above, except the dated lookup runs in Tags mode and the
    /// undated set comes from the Thoughts of _______xx__xx_xx_xx__xx_.
    /// </summary>
    public WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_ _________xx___x_x__xxxx_(_x_x______x_x__xx_xxx__ brain, Guid searchId, DateTime fromDate, DateTime toDate, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x dateFilter, int maxResults, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_x__xx__xxx___x sortOrder, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_x__x___xx_______x_x_x options, string query, HashSet<Guid> filterIds)
    {
        if (!brain._x_x_x______xx_xx___x_x)
            return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_>
                .CreateSuccessResponse();
        try
        {
            var thoughtIds = new HashSet<Guid>();
            if (dateFilter != default(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x) &&
                (fromDate != DateTime.MinValue || toDate != DateTime.MinValue))
            {
                // Tags mode is the only difference from the matching call in the Types variant;
                // fromDate, toDate, dateFilter and filterIds pass through unchanged.
                thoughtIds =
                    _xx_xxxx__xxx_____x__xx(brain, fromDate, toDate,
                        dateFilter,
                        WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.____xx__xx_x____xxx___x.Tags,
                        filterIds);
            }
            else
            {
                // Copies each thought's Id into the set, with duplicates collapsing as in the
                // Types variant.
                foreach (var s in _______xx__xx_xx_xx__xx_(brain).Thoughts)
                    thoughtIds.Add(s.Id);
            }

            return ___xxxx__xx_x_xxx____x__(brain, searchId, maxResults,
                sortOrder, options, query, thoughtIds);
        }
        catch (Exception e)
        {
            _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(
                WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
                    ___x___x____xxx_xxxxx__x("\u008CÎ{", "!Ü»>\nA\u0089g|"), new object[] { e }), 6114);
            if (Debugger.IsAttached)
                throw;
            return
                WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_
                    >.CreateErrorResponse(default(List<string>));
        }
    }

    /// <summary>
    /// Searches in OnlyForgotten mode when dated. Otherwise it takes the set returned directly by
    /// _x____x_x_x_x__xxx_xx instead of walking a Thoughts collection.
    /// </summary>
    public WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_ ___x__xxxx_____x__x_xxx_(_x_x______x_x__xx_xxx__ brain, Guid searchId, DateTime fromDate, DateTime toDate, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x dateFilter, int maxResults, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_x__xx__xxx___x sortOrder, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_x__x___xx_______x_x_x options, string query, HashSet<Guid> filterIds)
    {
        if (!brain._x_x_x______xx_xx___x_x)
            return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_>
                .CreateSuccessResponse();
        try
        {
            var thoughtIds = new HashSet<Guid>();
            if (dateFilter != default(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x) &&
                (fromDate != DateTime.MinValue || toDate != DateTime.MinValue))
            {
                // OnlyForgotten mode is the only difference from the dated calls in the two
                // variants above.
                thoughtIds =
                    _xx_xxxx__xxx_____x__xx(brain, fromDate, toDate,
                        dateFilter,
                        WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.____xx__xx_x____xxx___x.OnlyForgotten,
                        filterIds);
            }
            else
            {
                // The returned set replaces the empty one outright, so whatever
                // _x____x_x_x_x__xxx_xx returns is what gets searched.
                thoughtIds = _x____x_x_x_x__xxx_xx(brain);
            }

            return ___xxxx__xx_x_xxx____x__(brain, searchId, maxResults,
                sortOrder, options, query, thoughtIds);
        }
        catch (Exception e)
        {
            _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(
                WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
                    ___x___x____xxx_xxxxx__x("\u009FÛ\u008F", "\r¼7ã\u0007C;ùÕ"), new object[] { e }), 6141);
            if (Debugger.IsAttached)
                throw;
            return
                WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_
                    >.CreateErrorResponse(default(List<string>));
        }
    }

    /// <summary>
    /// Returns the connection's full ID set, intersected with an OnlyNotForgotten date lookup when
    /// a range is active. On failure without a debugger it returns null.
    /// </summary>
    private HashSet<Guid> GetNotForgottenThoughtIds(_x_x______x_x__xx_xxx__ brain,
        DateTime fromDate, DateTime toDate,
        WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x dateFilter,
        HashSet<Guid> filterIds)
    {
        // The connection is opened from the brain for this call only and disposed on leaving the
        // using block, including after a rethrow.
        using (var connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
        {
            try
            {
                // This set is modified in place by IntersectWith and then returned, so the
                // intersection is held in it.
                var thoughtIds = connection._xxxx__xxx__x_xx___xxx();
                // Uses the same range test as the callers. Passing DateTime.MinValue for both
                // dates therefore skips the intersection and returns the full set.
                if (dateFilter != default(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x) &&
                    (fromDate != DateTime.MinValue || toDate != DateTime.MinValue))
                {
                    var datedIds = _xx_xxxx__xxx_____x__xx(brain,
                        fromDate, toDate, dateFilter,
                        WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.____xx__xx_x____xxx___x.OnlyNotForgotten,
                        filterIds);
                    // Keeps only IDs present in both sets. For example, {a,b,c} intersected with
                    // {b,c,d} leaves {b,c}.
                    thoughtIds.IntersectWith(datedIds);
                }

                return thoughtIds;
            }
            catch (Exception e)
            {
                _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(
                    WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x
                        ._____x__xxx_xx_xxxx_xx__(
                            ___x___x____xxx_xxxxx__x("\u008EÌy", "Ûz^A&%÷ "), new object[] { e }), 6160);
                if (Debugger.IsAttached)
                    throw;
                // Returns null instead of an empty set when the query fails and no debugger is
                // attached.
                return null;
            }
        }
    }

    /// <summary>
    /// Both branches go through GetNotForgottenThoughtIds. The undated branch passes
    /// DateTime.MinValue for both dates, so the helper's own range test fails and its unintersected
    /// set is returned.
    /// </summary>
    public WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_ ____x_xxxxxx_xx_xx__x__x(_x_x______x_x__xx_xxx__ brain, Guid searchId, DateTime fromDate, DateTime toDate, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x dateFilter, int maxResults, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_x__xx__xxx___x sortOrder, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_x__x___xx_______x_x_x options, string query, HashSet<Guid> filterIds)
    {
        if (!brain._x_x_x______xx_xx___x_x)
            return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_>
                .CreateSuccessResponse();
        try
        {
            var thoughtIds = new HashSet<Guid>();
            if (dateFilter != default(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x) &&
                (fromDate != DateTime.MinValue || toDate != DateTime.MinValue))
            {
                // With a real range, the helper narrows the connection's set by the
                // OnlyNotForgotten date lookup, which also receives filterIds.
                thoughtIds = GetNotForgottenThoughtIds(brain, fromDate,
                    toDate,
                    dateFilter, filterIds);
            }
            else
            {
                // The dateFilter member passed here makes no difference inside the helper, because
                // both dates are MinValue and its range test already fails.
                thoughtIds = GetNotForgottenThoughtIds(brain, DateTime.MinValue,
                    DateTime.MinValue,
                    WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x._____xx_xx____x__xx_xx,
                    filterIds);
            }

            return ___xxxx__xx_x_xxx____x__(brain, searchId, maxResults,
                sortOrder, options, query, thoughtIds);
        }
        catch (Exception e)
        {
            _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(
                WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
                    ___x___x____xxx_xxxxx__x("\u0090Â\u0084", "N¥Ò%U\u00903/L"), new object[] { e }), 6188);
            if (Debugger.IsAttached)
                throw;
            return
                WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_
                    >.CreateErrorResponse(default(List<string>));
        }
    }

    /// <summary>
    /// Asks the connection for thought IDs matching the given dates and dateFilter. It returns null
    /// if that call throws and no debugger is attached.
    /// </summary>
    private HashSet<Guid> GetThoughtIdsByDate(_x_x______x_x__xx_xxx__ brain, DateTime fromDate, DateTime toDate,
        WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x dateFilter)
    {
        using (var connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
        {
            try
            {
                // The connection's method receives the dates and filter exactly as given,
                // including DateTime.MinValue values.
                return
                    connection._x___xxxx__xxx_x_x___x_x(fromDate, toDate,
                        dateFilter);
            }
            catch (Exception e)
            {
                _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(
                    WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x
                        ._____x__xxx_xx_xxxx_xx__(
                            ___x___x____xxx_xxxxx__x("û·ó", ""), new object[] { e }), 6202);
                if (Debugger.IsAttached)
                    throw;
                // A failed lookup yields null here, not an empty set.
                return null;
            }
        }
    }

    /// <summary>
    /// Returns the connection's complete ID set with no date or filter restriction, or null on
    /// failure without a debugger.
    /// </summary>
    private HashSet<Guid> GetAllThoughtIds(_x_x______x_x__xx_xxx__ brain)
    {
        using (var connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
        {
            try
            {
                return connection.__x_____xxx_________x_();
            }
            catch (Exception e)
            {
                _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(
                    WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x
                        ._____x__xxx_xx_xxxx_xx__(
                            ___x___x____xxx_xxxxx__x("o+_", ""), new object[] { e }), 6217);
                if (Debugger.IsAttached)
                    throw;
                return null;
            }
        }
    }

    /// <summary>
    /// Unlike the other entry points, this one takes no filterIds. Its ID set comes only from
    /// GetThoughtIdsByDate on the brain's connection.
    /// </summary>
    public WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_ _xx__xxx_x_x_____x__xxx_(_x_x______x_x__xx_xxx__ brain, Guid searchId,
        DateTime fromDate, DateTime toDate,
        WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x dateFilter, int maxResults,
        WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_x__xx__xxx___x sortOrder,
        WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_x__x___xx_______x_x_x options,
        string query)
    {
        if (!brain._x_x_x______xx_xx___x_x)
            return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_>
                .CreateSuccessResponse();
        try
        {
            var thoughtIds = new HashSet<Guid>();
            if (dateFilter != default(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x) &&
                (fromDate != DateTime.MinValue || toDate != DateTime.MinValue))
            {
                thoughtIds = GetThoughtIdsByDate(brain, fromDate,
                    toDate,
                    dateFilter);
            }
            else
            {
                // The undated case still calls the date lookup, passing DateTime.MinValue for both
                // dates and a fixed dateFilter member instead of using a separate full-set query.
                thoughtIds = GetThoughtIdsByDate(brain, DateTime.MinValue, DateTime.MinValue,
                    WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x
                        ._____xx_xx____x__xx_xx);
            }

            return ___xxxx__xx_x_xxx____x__(brain, searchId, maxResults,
                sortOrder, options, query, thoughtIds);
        }
        catch (Exception e)
        {
            _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(
                WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x
                    ._____x__xxx_xx_xxxx_xx__(
                        ___x___x____xxx_xxxxx__x("7c'", "osþj3¿¥(+"), new object[] { e }), 6246);
            if (Debugger.IsAttached)
                throw;
            return
                WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_
                    >.CreateErrorResponse(default(List<string>));
        }
    }

    /// <summary>
    /// Takes no dates, filter or filterIds. It always searches over the full set from
    /// GetAllThoughtIds.
    /// </summary>
    public WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_ _x___x_x___xxx_____xx_x_(_x_x______x_x__xx_xxx__ brain, Guid searchId,
        int maxResults,
        WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_x__xx__xxx___x sortOrder,
        WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_x__x___xx_______x_x_x options,
        string query)
    {
        if (!brain._x_x_x______xx_xx___x_x)
            return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_>
                .CreateSuccessResponse();
        try
        {
            var thoughtIds = new HashSet<Guid>();
            // The empty set created above is replaced immediately, so the search runs over exactly
            // what GetAllThoughtIds returns.
            thoughtIds = GetAllThoughtIds(brain);
            return ___xxxx__xx_x_xxx____x__(brain, searchId, maxResults,
                sortOrder, options, query, thoughtIds);
        }
        catch (Exception e)
        {
            _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(
                WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x
                    ._____x__xxx_xx_xxxx_xx__(
                        ___x___x____xxx_xxxxx__x("\u0094Æ\u0080", "\u00ADÖ¨Â\u0002\u0001"), new object[] { e }), 6268);
            if (Debugger.IsAttached)
                throw;
            return
                WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xx____xx______xxx_
                    >.CreateErrorResponse(default(List<string>));
        }
    }
}
}
