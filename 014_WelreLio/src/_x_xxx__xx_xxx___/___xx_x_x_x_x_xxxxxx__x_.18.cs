/*
 * Builds service results from a set of Guid ids for a brain. Each public method picks a candidate
 * id set and passes it, with contextId, limit, sortBy, sortOrder and filter, to
 * _xx_xx____x__xx____xx_, which builds the returned result. Every public method first checks
 * brain._x__x_x_x___x_x_xx_xx_xx and returns _xxx_x_xx_xx_x_xx_x___x() when it is false. Date
 * bounds apply only when dateKind is not _____x__xxx_xx____xx_xxx and at least one of fromDate or
 * toDate differs from DateTime.MinValue. The private helpers open a storage connection in a using
 * block, so each call disposes its own connection, and they return null when the query throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace WelreLio._x_xxx__xx_xxx___
{
    public partial class ___xx_x_x_x_x_xxxxxx__x_
    {
        /// <summary>
        /// Builds the result from ids chosen through the Types option of __xx_xxxxxxxxx_xxxxx_x_x
        /// when a date range is given, or otherwise from every thought returned by
        /// __xxx__xxxx__x_x_xxxxx_x.
        /// </summary>
        public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx _x_x_xxxx__x_x___x__xx(__x_x___x_xx__xxx__x_ brain, System.Guid contextId, DateTime fromDate, DateTime toDate, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_ dateKind, int limit, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ sortBy, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x sortOrder, string filter, System.Collections.Generic.HashSet<System.Guid> scopeIds)
{
    // This check runs before the try block, so a false flag returns the _xxx_x_xx_xx_x_xx_x___x
    // result without reading storage.
    if (!brain._x__x_x_x___x_x_xx_xx_xx)
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx>._xxx_x_xx_xx_x_xx_x___x();
    try
    {
        HashSet<System.Guid> ids = new HashSet<System.Guid>();
        // The range counts as given when either bound is set; fromDate = DateTime.MinValue with
        // toDate set still takes the dated branch. The MinValue bound is passed to the helper
        // unchanged.
        if (dateKind != WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_._____x__xxx_xx____xx_xxx && (DateTime.MinValue.Equals(fromDate) == false || DateTime.MinValue.Equals(toDate) == false))
        {
            // The dated branch replaces the empty set with the helper's set, so the thought list
            // below is not read in this case.
            ids = __xx_xxxxxxxxx_xxxxx_x_x(brain, fromDate, toDate, dateKind, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._____xxx_xx_x__x_xx_xx.Types, scopeIds);
        }
        else
        {
            // Only the Id of each thought is kept. Because the target is a HashSet, duplicate Ids
            // collapse into one entry.
            foreach (var thought in __xxx__xxxx__x_x_xxxxx_x(brain).Thoughts)
                ids.Add(thought.Id);
        }

        // Sorting, the limit and the text filter all happen in _xx_xx____x__xx____xx_; this method
        // only decides which ids are candidates.
        return _xx_xx____x__xx____xx_(brain, contextId, limit, sortBy, sortOrder, filter, ids);
    }
    catch (Exception ex)
    {
        // The exception is formatted into a log message and logged with a number that is different
        // at each catch site, so the log entry shows which method failed.
        __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("\u0091Á\u0085", "Nk%\u000C-\u001BG\u0092*"), new object[] { ex }), 6170);
        // A bare throw keeps the original stack trace. When a debugger is attached, the exception
        // reaches the caller instead of becoming an error result.
        if (Debugger.IsAttached) throw;
        // Without a debugger, the caller gets an error result built with a null message list
        // rather than an exception.
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx>.CreateError((List<string>)null);
    }
}


        /// <summary>
        /// Works like the Types variant, but filters dates with the Tags option and takes the
        /// undated thoughts from _x_______x_x____xxx___x.
        /// </summary>
        public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx __xxxx__x______x__xx___x(__x_x___x_xx__xxx__x_ brain, System.Guid contextId, DateTime fromDate, DateTime toDate, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_ dateKind, int limit, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ sortBy, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x sortOrder, string filter, System.Collections.Generic.HashSet<System.Guid> scopeIds)
{
    if (!brain._x__x_x_x___x_x_xx_xx_xx)
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx>._xxx_x_xx_xx_x_xx_x___x();
    try
    {
        var ids = new HashSet<System.Guid>();
        if (dateKind != WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_._____x__xxx_xx____xx_xxx && (DateTime.MinValue.Equals(fromDate) == false || DateTime.MinValue.Equals(toDate) == false))
        {
            // The only differences from the Types variant are the Tags option and the source in
            // the else branch; the guard, the catch and the final call are the same.
            ids = __xx_xxxxxxxxx_xxxxx_x_x(brain, fromDate, toDate, dateKind, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._____xxx_xx_x__x_xx_xx.Tags, scopeIds);
        }
        else
        {
            // The thoughts come from _x_______x_x____xxx___x; as before, only their Ids are added
            // to the set.
            foreach (var thought in _x_______x_x____xxx___x(brain).Thoughts)
                ids.Add(thought.Id);
        }

        return _xx_xx____x__xx____xx_(brain, contextId, limit, sortBy, sortOrder, filter, ids);
    }
    catch (Exception ex)
    {
        __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("R\0J", "â¤KVÃ\u007FP6+"), new object[] { ex }), 6199);
        if (Debugger.IsAttached) throw;
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx>.CreateError((List<string>)null);
    }
}

        /// <summary>
        /// Selects ids through the OnlyForgotten option when a date range is given, and otherwise
        /// through _x__xx_xx_____xx_x__xxx.
        /// </summary>
        public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx ___x__x_xx____x_x__xx___(__x_x___x_xx__xxx__x_ brain, System.Guid contextId, DateTime fromDate, DateTime toDate, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_ dateKind, int limit, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ sortBy, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x sortOrder, string filter, System.Collections.Generic.HashSet<System.Guid> scopeIds)
{
    if (!brain._x__x_x_x___x_x_xx_xx_xx)
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx>._xxx_x_xx_xx_x_xx_x___x();
    try
    {
        var ids = new HashSet<System.Guid>();
        if (dateKind != WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_._____x__xxx_xx____xx_xxx && (DateTime.MinValue.Equals(fromDate) == false || DateTime.MinValue.Equals(toDate) == false))
        {
            // The dated branch uses OnlyForgotten; the set-difference variant below uses
            // OnlyNotForgotten.
            ids = __xx_xxxxxxxxx_xxxxx_x_x(brain, fromDate, toDate, dateKind, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._____xxx_xx_x__x_xx_xx.OnlyForgotten, scopeIds);
        }
        else
        {
            // The undated branch takes its whole id set from _x__xx_xx_____xx_x__xxx instead of
            // adding Ids from a Thoughts list.
            ids = _x__xx_xx_____xx_x__xxx(brain);
        }

        return _xx_xx____x__xx____xx_(brain, contextId, limit, sortBy, sortOrder, filter, ids);
    }
    catch (Exception ex)
    {
        __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("\u009DÝ\u0089", "\u000F½;ÞìA"), new object[] { ex }), 6226);
        if (Debugger.IsAttached) throw;
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx>.CreateError((List<string>)null);
    }
}

        /// <summary>
        /// Starts from the ids returned by the connection. When a range is given, it keeps only the
        /// ids that __xx_xxxxxxxxx_xxxxx_x_x also returns with OnlyNotForgotten and scopeIds.
        /// </summary>
        private HashSet<System.Guid> __x__xx_xx_xx_xx______xx(__x_x___x_xx__xxx__x_ brain, DateTime fromDate, DateTime toDate, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_ dateKind, System.Collections.Generic.HashSet<System.Guid> scopeIds)
{
    // The connection is disposed when the block ends, including when the method returns from the
    // catch block.
    using (WelreLio._x_xxx__xx_xxx___.CoreStorage.______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(brain))
    {
        try
        {
            // This set is the base; when no range is given, it is returned unchanged.
            var ids = connection._xxxxxx_xxx__x_xxxx_x_x_();

            if (dateKind != WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_._____x__xxx_xx____xx_xxx)
            {
                // The same rule as in the public methods: the range applies if either bound
                // differs from DateTime.MinValue.
                if (DateTime.MinValue.Equals(fromDate) == false || DateTime.MinValue.Equals(toDate) == false)
                {
                    var datedIds = __xx_xxxxxxxxx_xxxxx_x_x(brain, fromDate, toDate, dateKind, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._____xxx_xx_x__x_xx_xx.OnlyNotForgotten, scopeIds);
                    // IntersectWith changes ids in place. For example, a base of {A, B, C} and
                    // dated ids of {B, C, D} leave {B, C}.
                    ids.IntersectWith(datedIds);
                }
            }

            return ids;
        }
        catch (Exception ex)
        {
            __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("I\t=", ""), new object[] { ex }), 6245);
            if (Debugger.IsAttached) throw;
            // After logging, and when no debugger is attached, the caller receives null instead of
            // a set.
            return null;
        }
    }
}

        /// <summary>
        /// Builds the result from __x__xx_xx_xx_xx______xx. The date arguments are passed through
        /// only when a range is given.
        /// </summary>
        public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx _xxxxx__xxxx____xx_x_x_(__x_x___x_xx__xxx__x_ brain, System.Guid contextId, DateTime fromDate, DateTime toDate, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_ dateKind, int limit, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ sortBy, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x sortOrder, string filter, System.Collections.Generic.HashSet<System.Guid> scopeIds)
{
    if (!brain._x__x_x_x___x_x_xx_xx_xx)
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx>._xxx_x_xx_xx_x_xx_x___x();
    try
    {
        var ids = new HashSet<System.Guid>();
        if (dateKind != WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_._____x__xxx_xx____xx_xxx && (DateTime.MinValue.Equals(fromDate) == false || DateTime.MinValue.Equals(toDate) == false))
        {
            // The range and scopeIds are passed through, so the helper intersects its base set
            // with the dated ids.
            ids = __x__xx_xx_xx_xx______xx(brain, fromDate, toDate, dateKind, scopeIds);
        }
        else
        {
            // Passing DateTime.MinValue bounds and the _____x__xxx_xx____xx_xxx kind makes the
            // helper skip the intersection and return its base set.
            ids = __x__xx_xx_xx_xx______xx(brain, DateTime.MinValue, DateTime.MinValue, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_._____x__xxx_xx____xx_xxx, scopeIds);
        }

        return _xx_xx____x__xx____xx_(brain, contextId, limit, sortBy, sortOrder, filter, ids);
    }
    catch (Exception ex)
    {
        __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("´æ\u00A0", "Þlu\u000FÚ\\ÎT\"É¹ú"), new object[] { ex }), 6273);
        if (Debugger.IsAttached) throw;
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx>.CreateError((List<string>)null);
    }
}

        /// <summary>
        /// Returns whatever connection._x_x__x_xx_xx_x_xxx__xx produces for the given bounds and
        /// dateKind, with no scopeIds involved. Returns null if that call throws.
        /// </summary>
        private HashSet<System.Guid> __xx__xxxxxxxxxxxx___xx_(__x_x___x_xx__xxx__x_ brain, DateTime fromDate, DateTime toDate, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_ dateKind)
{
    using (WelreLio._x_xxx__xx_xxx___.CoreStorage.______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(brain))
    {
        try
        {
            // The dates and kind go to the connection unchanged; this helper applies no MinValue
            // check of its own.
            return connection._x_x__x_xx_xx_x_xxx__xx(fromDate, toDate, dateKind);
        }
        catch (Exception ex)
        {
            __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("\tIý", "ß?¬¦tr"), new object[] { ex }), 6287);
            if (Debugger.IsAttached) throw;
            // Null is returned only after the exception is logged and only when no debugger is
            // attached.
            return null;
        }
    }
}

        /// <summary>
        /// Returns the set from connection._xxx_xx_x_x______x___x_x(), which takes no date or scope
        /// arguments, or null if the call throws.
        /// </summary>
        private HashSet<System.Guid> __x__xxxx___x__xx__x_x(__x_x___x_xx__xxx__x_ brain)
{
    using (WelreLio._x_xxx__xx_xxx___.CoreStorage.______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(brain))
    {
        try
        {
            // The set returned by the connection is passed back to the caller as it is.
            return connection._xxx_xx_x_x______x___x_x();
        }
        catch (Exception ex)
        {
            __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("R\0J", "ZÞ\u008Db\u0096¨|4Ä"), new object[] { ex }), 6302);
            if (Debugger.IsAttached) throw;
            return null;
        }
    }
}

        /// <summary>
        /// Like the variant above but without scopeIds. It takes its ids from
        /// __xx__xxxxxxxxxxxx___xx_, which passes the bounds to the connection.
        /// </summary>
        public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx __xx___x_xxxxx_x__xx_(__x_x___x_xx__xxx__x_ brain, System.Guid contextId, DateTime fromDate, DateTime toDate, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_ dateKind, int limit, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ sortBy, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x sortOrder, string filter)
{
    if (!brain._x__x_x_x___x_x_xx_xx_xx)
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx>._xxx_x_xx_xx_x_xx_x___x();
    try
    {
        var ids = new HashSet<System.Guid>();
        if (dateKind != WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_._____x__xxx_xx____xx_xxx && (DateTime.MinValue.Equals(fromDate) == false || DateTime.MinValue.Equals(toDate) == false))
        {
            // The caller's bounds and dateKind reach connection._x_x__x_xx_xx_x_xxx__xx unchanged.
            ids = __xx__xxxxxxxxxxxx___xx_(brain, fromDate, toDate, dateKind);
        }
        else
        {
            // With no range, the connection receives DateTime.MinValue for both bounds together
            // with the _____x__xxx_xx____xx_xxx kind.
            ids = __xx__xxxxxxxxxxxx___xx_(brain, DateTime.MinValue, DateTime.MinValue, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_._____x__xxx_xx____xx_xxx);
        }

        return _xx_xx____x__xx____xx_(brain, contextId, limit, sortBy, sortOrder, filter, ids);
    }
    catch (Exception ex)
    {
        __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("¥Õ\u0091", "À¥\u009EÙ.=q\u0094Az"), new object[] { ex }), 6331);
        if (Debugger.IsAttached) throw;
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx>.CreateError((List<string>)null);
    }
}

/// <summary>
/// Has no date or scope parameters. The candidate ids always come from __x__xxxx___x__xx__x_x
/// before sorting, limiting and filtering.
/// </summary>
public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx ___xx___xx_xxxxxx___x_x_(__x_x___x_xx__xxx__x_ brain, System.Guid contextId, int limit, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ sortBy, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x sortOrder, string filter)
{
    if (!brain._x__x_x_x___x_x_xx_xx_xx)
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx>._xxx_x_xx_xx_x_xx_x___x();
    try
    {
        var ids = new HashSet<System.Guid>();
        // The set from __x__xxxx___x__xx__x_x replaces the one created on the line above.
        ids = __x__xxxx___x__xx__x_x(brain);
        return _xx_xx____x__xx____xx_(brain, contextId, limit, sortBy, sortOrder, filter, ids);
    }
    catch (Exception ex)
    {
        __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("a\u0011U", ""), new object[] { ex }), 6353);
        if (Debugger.IsAttached) throw;
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx>.CreateError((List<string>)null);
    }
}

    }
}
