/*
 * Each public method here builds a set of thought Guids from one source, then hands that set with
 * thoughtId, count, sort field, sort order and search text to `_x___x__xxx_xxx___xx_x_x`, which
 * produces the returned result. A date range is applied only when dateFilter is not its default
 * value and at least one bound differs from DateTime.MinValue. The private helpers each open their
 * own data connection from the caller's connection and dispose it once their query returns.
 * Failures are logged with a per-method code and rethrown only while a debugger is attached;
 * otherwise a fallback result or null is returned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    public partial class ___xx_____xxx_x_xxxxx___
    {
        /// <summary>
        /// Selects thoughts for the Types category, either through the shared date query or, with
        /// no usable date range, from every thought held by `__xx_x__x___x_xxx_xxx___`.
        /// </summary>
        public _xx___x______xx_x_x_x_ GetTypesBrain(_x_xxx_xxx_x_xx__xx____ connection, Guid thoughtId, DateTime fromDate, DateTime toDate, ___xx___x__xx_x_x___x_x dateFilter, int count, ThoughtOrder sortField, __xx_x_x_x_xxxx______xx_ sortOrder, string searchText, HashSet<Guid> candidateIds)
        {
            // This check sits outside the try, so a false flag returns the
            // `_x___xxxxxx_xxx_xxxxx__x` result at once and nothing is logged.
            if (!connection.___x_xx_xxxxx_xxxx_xx___) return __x_______xxx___xx_xxx_<_xx___x______xx_x_x_x_>._x___xxxxxx_xxx_xxxxx__x();
            
            try
            {
                var thoughtIds = new HashSet<Guid>();
                
                // Both parts must hold: a non-default filter with fromDate = MinValue and toDate =
                // any later date still filters, while a non-default filter with both bounds at
                // MinValue falls through to the unfiltered branch.
                if (dateFilter != default(___xx___x__xx_x_x___x_x) && (fromDate != DateTime.MinValue || toDate != DateTime.MinValue))
                {
                    // The returned set replaces the empty one, and candidateIds is passed on
                    // unchanged along with the Types category.
                    thoughtIds = _____x_x__x_x___xx__x_xx(connection, fromDate, toDate, dateFilter, _x______xx_xxx____xx_.Types, candidateIds);
                }
                else
                {
                    var brain = __xx_x__x___x_xxx_xxx___(connection);
                    // Ids are copied one by one into the set, so duplicate ids in Thoughts
                    // collapse to a single entry.
                    foreach (var thought in brain.Thoughts)
                    {
                        thoughtIds.Add(thought.Id);
                    }
                }
                
                // The sorting, counting and search-text handling all happen in this shared call,
                // so every public method here differs only in how it builds thoughtIds.
                return _x___x__xxx_xxx___xx_x_x(connection, thoughtId, count, sortField, sortOrder, searchText, thoughtIds);
            }
            catch (Exception ex)
            {
                // The numeric argument differs in every method of this file, so a logged entry can
                // be traced back to the method that raised it.
                ___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__x___xx____x___xx_xxx_x("×\u0083Ç", "É*x@j@aÈ8k\u00980"), ex), 6165);
                // A bare throw keeps the original stack trace while debugging; without a debugger
                // the caller gets the fallback result below.
                if (Debugger.IsAttached) throw;
                return __x_______xxx___xx_xxx_<_xx___x______xx_x_x_x_>.__x_xxx_x_______x_x_x_xx(default(List<string>));
            }
        }

        /// <summary>
        /// Follows the same steps as GetTypesBrain, but passes the Tags category and takes the
        /// unfiltered thoughts from `___xxx_xxxxx_____x__x_x_` instead.
        /// </summary>
        public _xx___x______xx_x_x_x_ GetTagsBrain(_x_xxx_xxx_x_xx__xx____ connection, Guid thoughtId, DateTime fromDate, DateTime toDate, ___xx___x__xx_x_x___x_x dateFilter, int count, ThoughtOrder sortField, __xx_x_x_x_xxxx______xx_ sortOrder, string searchText, HashSet<Guid> candidateIds)
        {
            if (!connection.___x_xx_xxxxx_xxxx_xx___) return __x_______xxx___xx_xxx_<_xx___x______xx_x_x_x_>._x___xxxxxx_xxx_xxxxx__x();
            
            try
            {
                var thoughtIds = new HashSet<Guid>();
                
                if (dateFilter != default(___xx___x__xx_x_x___x_x) && (fromDate != DateTime.MinValue || toDate != DateTime.MinValue))
                {
                    thoughtIds = _____x_x__x_x___xx__x_xx(connection, fromDate, toDate, dateFilter, _x______xx_xxx____xx_.Tags, candidateIds);
                }
                else
                {
                    var brain = ___xxx_xxxxx_____x__x_x_(connection);
                    foreach (var thought in brain.Thoughts)
                        thoughtIds.Add(thought.Id);
                }
                
                return _x___x__xxx_xxx___xx_x_x(connection, thoughtId, count, sortField, sortOrder, searchText, thoughtIds);
            }
            catch (Exception ex)
            {
                ___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__x___xx____x___xx_xxx_x("\u0093ß\u008B", ""), ex), 6194);
                if (Debugger.IsAttached) throw;
                return __x_______xxx___xx_xxx_<_xx___x______xx_x_x_x_>.__x_xxx_x_______x_x_x_xx(default(List<string>));
            }
        }

        /// <summary>
        /// For the Forgotten view, a date range goes through the shared query with OnlyForgotten,
        /// and the unfiltered case takes the whole set from `_______xxx_xx_xxx__x___x` rather than
        /// copying thoughts.
        /// </summary>
        public _xx___x______xx_x_x_x_ GetForgottenBrain(_x_xxx_xxx_x_xx__xx____ connection, Guid thoughtId, DateTime fromDate, DateTime toDate, ___xx___x__xx_x_x___x_x dateFilter, int count, ThoughtOrder sortField, __xx_x_x_x_xxxx______xx_ sortOrder, string searchText, HashSet<Guid> candidateIds)
        {
            if (!connection.___x_xx_xxxxx_xxxx_xx___) return __x_______xxx___xx_xxx_<_xx___x______xx_x_x_x_>._x___xxxxxx_xxx_xxxxx__x();
            
            try
            {
                var thoughtIds = new HashSet<Guid>();
                
                if (dateFilter != default(___xx___x__xx_x_x___x_x) && (fromDate != DateTime.MinValue || toDate != DateTime.MinValue))
                {
                    thoughtIds = _____x_x__x_x___xx__x_xx(connection, fromDate, toDate, dateFilter, _x______xx_xxx____xx_.OnlyForgotten, candidateIds);
                }
                else
                {
                    thoughtIds = _______xxx_xx_xxx__x___x(connection);
                }
                
                return _x___x__xxx_xxx___xx_x_x(connection, thoughtId, count, sortField, sortOrder, searchText, thoughtIds);
            }
            catch (Exception ex)
            {
                ___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__x___xx____x___xx_xxx_x("d\u0016P", "\u009F%\u0099ÀÄÅÞ"), ex), 6221);
                if (Debugger.IsAttached) throw;
                return __x_______xxx___xx_xxx_<_xx___x______xx_x_x_x_>.__x_xxx_x_______x_x_x_xx(default(List<string>));
            }
        }

        /// <summary>
        /// Starts from the full set returned by `_x__x_x_xxxx____x__x_x_x` and, when a date range
        /// applies, narrows it to the ids that the shared query with OnlyNotForgotten also returns.
        /// </summary>
        private HashSet<Guid> GetNotForgottenThoughtIds(_x_xxx_xxx_x_xx__xx____ connection, DateTime fromDate, DateTime toDate, ___xx___x__xx_x_x___x_x dateFilter, HashSet<Guid> candidateIds)
        {
            using (var dataConnection = ____xx_xx___x_xx_xxxxxx_.__xxxx_x__x___x_____xx__(connection))
            {
                try
                {
                    var thoughtIds = dataConnection._x__x_x_xxxx____x__x_x_x();
                    if (dateFilter != default(___xx___x__xx_x_x___x_x) && (fromDate != DateTime.MinValue || toDate != DateTime.MinValue))
                    {
                        var datedIds = _____x_x__x_x___xx__x_xx(connection, fromDate, toDate, dateFilter, _x______xx_xxx____xx_.OnlyNotForgotten, candidateIds);
                        // IntersectWith changes thoughtIds in place: {A, B, C} intersected with
                        // {B, D} leaves {B}.
                        thoughtIds.IntersectWith(datedIds);
                    }
                    return thoughtIds;
                }
                catch (Exception ex)
                {
                    ___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__x___xx____x___xx_xxx_x("\u0099Ù\u008D", "Ù`ì»bg\u0082Üº"), ex), 6240);
                    if (Debugger.IsAttached) throw;
                    // On failure the helper returns null rather than an empty set, and that null
                    // is what the calling method passes on.
                    return null;
                }
            }
        }

        /// <summary>
        /// Both branches go through GetNotForgottenThoughtIds, so the set always starts from the
        /// `_x__x_x_xxxx____x__x_x_x` ids.
        /// </summary>
        public _xx___x______xx_x_x_x_ GetNotForgottenBrain(_x_xxx_xxx_x_xx__xx____ connection, Guid thoughtId, DateTime fromDate, DateTime toDate, ___xx___x__xx_x_x___x_x dateFilter, int count, ThoughtOrder sortField, __xx_x_x_x_xxxx______xx_ sortOrder, string searchText, HashSet<Guid> candidateIds)
        {
            if (!connection.___x_xx_xxxxx_xxxx_xx___) return __x_______xxx___xx_xxx_<_xx___x______xx_x_x_x_>._x___xxxxxx_xxx_xxxxx__x();
            
            try
            {
                var thoughtIds = new HashSet<Guid>();
                
                if (dateFilter != default(___xx___x__xx_x_x___x_x) && (fromDate != DateTime.MinValue || toDate != DateTime.MinValue))
                {
                    thoughtIds = GetNotForgottenThoughtIds(connection, fromDate, toDate, dateFilter, candidateIds);
                }
                else
                {
                    // With both bounds at DateTime.MinValue the helper's own date check is false
                    // whatever filter is passed, so no intersection is done and the full set is
                    // returned.
                    thoughtIds = GetNotForgottenThoughtIds(connection, DateTime.MinValue, DateTime.MinValue, ___xx___x__xx_x_x___x_x._x__xxxxx_xxx__x_____xx, candidateIds);
                }
                
                return _x___x__xxx_xxx___xx_x_x(connection, thoughtId, count, sortField, sortOrder, searchText, thoughtIds);
            }
            catch (Exception ex)
            {
                ___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__x___xx____x___xx_xxx_x("@r4", "1\u001F\u0091Y\u000Bôj"), ex), 6268);
                if (Debugger.IsAttached) throw;
                return __x_______xxx___xx_xxx_<_xx___x______xx_x_x_x_>.__x_xxx_x_______x_x_x_xx(default(List<string>));
            }
        }
        
        /// <summary>
        /// Unlike the category queries, this takes no candidateIds and no category, so the ids come
        /// only from `_x__x_xx__x__x_xxxxx_x_` for the given range and filter.
        /// </summary>
        private HashSet<Guid> GetThoughtIdsByDate(_x_xxx_xxx_x_xx__xx____ connection, DateTime fromDate, DateTime toDate, ___xx___x__xx_x_x___x_x dateFilter)
        {
            using (var dataConnection = ____xx_xx___x_xx_xxxxxx_.__xxxx_x__x___x_____xx__(connection))
            {
                try
                {
                    return dataConnection._x__x_xx__x__x_xxxxx_x_(fromDate, toDate, dateFilter);
                }
                catch (Exception ex)
                {
                    ___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__x___xx____x___xx_xxx_x("U\u0005A", ""), ex), 6282);
                    if (Debugger.IsAttached) throw;
                    return null;
                }
            }
        }
        
        /// <summary>
        /// Reads the viewed ids through a fresh data connection and returns null if the query
        /// throws and no debugger is attached.
        /// </summary>
        private HashSet<Guid> GetViewedThoughtIds(_x_xxx_xxx_x_xx__xx____ connection)
        {
            using (var dataConnection = ____xx_xx___x_xx_xxxxxx_.__xxxx_x__x___x_____xx__(connection))
            {
                try
                {
                    return dataConnection._xx_x_x_____xx____x___x();
                }
                catch (Exception ex)
                {
                    ___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__x___xx____x___xx_xxx_x("W\u0003G", "k:ô\u0091"), ex), 6297);
                    if (Debugger.IsAttached) throw;
                    return null;
                }
            }
        }
        
        /// <summary>
        /// Has no candidateIds parameter, so both branches rely on GetThoughtIdsByDate alone.
        /// </summary>
        public _xx___x______xx_x_x_x_ GetBrainByDate(_x_xxx_xxx_x_xx__xx____ connection, Guid thoughtId, DateTime fromDate, DateTime toDate, ___xx___x__xx_x_x___x_x dateFilter, int count, ThoughtOrder sortField, __xx_x_x_x_xxxx______xx_ sortOrder, string searchText)
        {
            if (!connection.___x_xx_xxxxx_xxxx_xx___) return __x_______xxx___xx_xxx_<_xx___x______xx_x_x_x_>._x___xxxxxx_xxx_xxxxx__x();
            
            try
            {
                var thoughtIds = new HashSet<Guid>();
                
                if (dateFilter != default(___xx___x__xx_x_x___x_x) && (fromDate != DateTime.MinValue || toDate != DateTime.MinValue))
                {
                    thoughtIds = GetThoughtIdsByDate(connection, fromDate, toDate, dateFilter);
                }
                else
                {
                    // Without a usable range, the query still runs, with both bounds at MinValue
                    // and the `_x__xxxxx_xxx__x_____xx` filter, so which ids come back is decided
                    // entirely by `_x__x_xx__x__x_xxxxx_x_`.
                    thoughtIds = GetThoughtIdsByDate(connection, DateTime.MinValue, DateTime.MinValue, ___xx___x__xx_x_x___x_x._x__xxxxx_xxx__x_____xx);
                }
                
                return _x___x__xxx_xxx___xx_x_x(connection, thoughtId, count, sortField, sortOrder, searchText, thoughtIds);
            }
            catch (Exception ex)
            {
                ___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__x___xx____x___xx_xxx_x("\u001C^\u0008", "ï\u0015ôm\u009FA"), ex), 6326);
                if (Debugger.IsAttached) throw;
                return __x_______xxx___xx_xxx_<_xx___x______xx_x_x_x_>.__x_xxx_x_______x_x_x_xx(default(List<string>));
            }
        }
        
        /// <summary>
        /// Takes no date parameters at all; the set comes only from GetViewedThoughtIds.
        /// </summary>
        public _xx___x______xx_x_x_x_ GetViewedBrain(_x_xxx_xxx_x_xx__xx____ connection, Guid thoughtId, int count, ThoughtOrder sortField, __xx_x_x_x_xxxx______xx_ sortOrder, string searchText)
        {
            if (!connection.___x_xx_xxxxx_xxxx_xx___) return __x_______xxx___xx_xxx_<_xx___x______xx_x_x_x_>._x___xxxxxx_xxx_xxxxx__x();
            
            try
            {
                var thoughtIds = new HashSet<Guid>();
                
                thoughtIds = GetViewedThoughtIds(connection);
                
                // If GetViewedThoughtIds failed, the null it returned is passed here as
                // thoughtIds.
                return _x___x__xxx_xxx___xx_x_x(connection, thoughtId, count, sortField, sortOrder, searchText, thoughtIds);
            }
            catch (Exception ex)
            {
                ___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__x___xx____x___xx_xxx_x("¼þ¨", ""), ex), 6348);
                if (Debugger.IsAttached) throw;
                return __x_______xxx___xx_xxx_<_xx___x______xx_x_x_x_>.__x_xxx_x_______x_x_x_xx(default(List<string>));
            }
        }
    }
}
