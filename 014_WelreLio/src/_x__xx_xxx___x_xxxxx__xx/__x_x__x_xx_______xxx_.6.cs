/*
 * Each public method in this part of `__x_x__x_xx_______xxx_` builds a set of thought Guids for a
 * brain and passes it, together with callerId, limit, sortOrder, scope and filterText, to
 * `_x_xxx_xx_xx____x__xxx_`, whose result it returns. The methods differ only in where the set
 * comes from: a thought list's Thoughts, a date-filtered lookup, or one of the private helpers,
 * which each open their own connection from `____x_xxx_x___xxx_x_x_xx.__x_xx_x__________x_x_xx`
 * and dispose it on exit. A date filter applies only when dateMode is not None and at least one of
 * from and to differs from DateTime.MinValue. Failures are logged and, unless a debugger is
 * attached, turned into a fallback result, or into null in the helpers.
 */
#nullable disable

using System;
using System.Linq;
using System.Text.Json;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Net.Sockets;

using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx___x_xx_xx_x_x___;

using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System.Text.Json.Serialization;

using JsonSerializer = Newtonsoft.Json.JsonSerializer;
using JsonSerializerOptions = Newtonsoft.Json.JsonSerializerSettings;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Configuration;
using Microsoft.EntityFrameworkCore;

using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
    public partial class __x_x__x_xx_______xxx_
    {
        #region Public Methods
        /// <summary>
        /// Collects ids with the Types kind when date-filtered, otherwise every thought from
        /// `__xx__xx_x__xxx_x__x(brain)`; candidateIds is only used on the date-filtered path.
        /// </summary>
        public ___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__ _xx_xx______x__xxxx__x__(_xx_x___xx__xx___x__ brain,
            Guid callerId,
            DateTime from,
            DateTime to,
            _xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x dateMode,
            int limit,
            _xx__x___x__xxx_xx_xxx_._xxx___xxxxxxxx__x_x__ sortOrder,
            _xx__x___x__xxx_xx_xxx_._xxx__xx_xxxxx_____x__x scope,
            string filterText,
            HashSet<Guid> candidateIds)
        {
            // Every public method checks `_x_xx_xx__xxxxx____` first, so no id lookup or
            // connection happens when it is false.
            if (!brain._x_xx_xx__xxxxx____)
            {
                // Returns the generic `___xx_xxx__x__xx___xx___` result directly, bypassing the
                // try block and logging.
                return ___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__>.___xx_xxx__x__xx___xx___();
            }
            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();
                // Filter rule example: dateMode set, from = DateTime.MinValue, to = a real date
                // gives an open start and still filters; both equal to MinValue falls to the
                // unfiltered branch even if dateMode is not None. DateTime.Equals compares ticks
                // only, so the Kind of from and to does not matter here.
                if (dateMode != _xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x.None && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to)))
                {
                    // The result replaces the empty set created above, so that set is only used by
                    // the else branch.
                    thoughtIds = _x_____x__x_xxx_______x_(brain, from, to, dateMode, _xx__x___x__xxx_xx_xxx_._xx_xxxx___x___xxx__.Types, candidateIds);
                }
                else
                {
                    // Without a date filter, candidateIds is ignored and every thought Id in the
                    // list is taken; duplicates collapse because the target is a HashSet.
                    foreach (_xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ thought in __xx__xx_x__xxx_x__x(brain).Thoughts)
                    {
                        thoughtIds.Add(thought.Id);
                    }
                }
                // The same downstream call is shared by all entry points, so sorting, limiting,
                // scope and text filtering happen there and not while collecting ids.
                return _x_xxx_xx_xx____x__xxx_(brain,
                    callerId,
                    limit,
                    sortOrder,
                    scope,
                    filterText,
                    thoughtIds);
            }
            catch (Exception ex)
            {
                // Logs a message formatted from TheString._x_x_xx_x_x_xx__xxxx with the exception
                // as its only argument, plus a numeric code that differs in each method.
                ____x_x__x_xx__________x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(TheString._x_x_xx_x_x_xx__xxxx, new object[] { ex }), 6158);
                // A bare throw keeps the original stack trace, so under a debugger the exception
                // surfaces instead of the fallback result.
                if (Debugger.IsAttached) { throw; }
                // default(List<string>) is null, so the fallback is built from a null string list.
                return ___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__>._____xx_xxx_xxxxx_xxx_x(default(List<string>));
            }
        }

        /// <summary>
        /// Same flow as the Types variant above, but with the Tags kind and the thought list from
        /// `_xxxxx_x__xxxxxxx_x__x_x(brain)`.
        /// </summary>
        public ___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__ __xx____xxx_xxxx_x_x(_xx_x___xx__xx___x__ brain,
            Guid callerId,
            DateTime from,
            DateTime to,
            _xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x dateMode,
            int limit,
            _xx__x___x__xxx_xx_xxx_._xxx___xxxxxxxx__x_x__ sortOrder,
            _xx__x___x__xxx_xx_xxx_._xxx__xx_xxxxx_____x__x scope,
            string filterText,
            HashSet<Guid> candidateIds)
        {
            if (!brain._x_xx_xx__xxxxx____)
            {
                return ___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__>.___xx_xxx__x__xx___xx___();
            }
            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();
                if (dateMode != _xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x.None && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to)))
                {
                    // Tags is the only difference from the Types variant's filtered call;
                    // candidateIds is passed through unchanged.
                    thoughtIds = _x_____x__x_xxx_______x_(brain, from, to, dateMode, _xx__x___x__xxx_xx_xxx_._xx_xxxx___x___xxx__.Tags, candidateIds);
                }
                else
                {
                    // Unfiltered path reads a different source than the Types variant, again
                    // ignoring candidateIds.
                    foreach (_xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ thought in _xxxxx_x__xxxxxxx_x__x_x(brain).Thoughts)
                    {
                        thoughtIds.Add(thought.Id);
                    }
                }
                return _x_xxx_xx_xx____x__xxx_(brain,
                    callerId,
                    limit,
                    sortOrder,
                    scope,
                    filterText,
                    thoughtIds);
            }
            catch (Exception ex)
            {
                ____x_x__x_xx__________x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(TheString._x_x_xx_x_x_xx__xxxx, new object[] { ex }), 6187);
                if (Debugger.IsAttached) { throw; }
                return ___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__>._____xx_xxx_xxxxx_xxx_x(default(List<string>));
            }
        }

        /// <summary>
        /// Unlike the two list-based variants, the unfiltered path here takes a ready-made set
        /// instead of walking Thoughts.
        /// </summary>
        public ___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__ ___x_xx__xx___xxxxxx__x(_xx_x___xx__xx___x__ brain,
            Guid callerId,
            DateTime from,
            DateTime to,
            _xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x dateMode,
            int limit,
            _xx__x___x__xxx_xx_xxx_._xxx___xxxxxxxx__x_x__ sortOrder,
            _xx__x___x__xxx_xx_xxx_._xxx__xx_xxxxx_____x__x scope,
            string filterText,
            HashSet<Guid> candidateIds)
        {
            if (!brain._x_xx_xx__xxxxx____)
            {
                return ___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__>.___xx_xxx__x__xx___xx___();
            }
            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();
                if (dateMode != _xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x.None && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to)))
                {
                    // Uses the OnlyForgotten kind; GetActiveThoughtIds uses OnlyNotForgotten with
                    // the same filter call.
                    thoughtIds = _x_____x__x_xxx_______x_(brain, from, to, dateMode, _xx__x___x__xxx_xx_xxx_._xx_xxxx___x___xxx__.OnlyForgotten, candidateIds);
                }
                else
                {
                    // The helper's set is used as returned, with no date restriction and no use of
                    // candidateIds.
                    thoughtIds = ____xxxxx__x__xx_xx__x_x(brain);
                }
                return _x_xxx_xx_xx____x__xxx_(brain,
                    callerId,
                    limit,
                    sortOrder,
                    scope,
                    filterText,
                    thoughtIds);
            }
            catch (Exception ex)
            {
                ____x_x__x_xx__________x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(TheString._x_x_xx_x_x_xx__xxxx, new object[] { ex }), 6214);
                if (Debugger.IsAttached) { throw; }
                return ___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__>._____xx_xxx_xxxxx_xxx_x(default(List<string>));
            }
        }

        /// <summary>
        /// Starts from the full set returned by the connection and narrows it by date only when the
        /// filter rule holds, so a call with both dates at MinValue returns the unrestricted set
        /// whatever dateMode is.
        /// </summary>
        HashSet<Guid> GetActiveThoughtIds(
            _xx_x___xx__xx___x__ brain, DateTime from,
            DateTime to,
            _xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x dateMode,
            HashSet<Guid> candidateIds)
        {
            // The using block disposes the connection even when the catch returns null.
            using (__x_x___x__xx_x__x_xx_x_ connection = ____x_xxx_x___xxx_x_x_xx.__x_xx_x__________x_x_xx(brain))
            {
                try
                {
                    // This set is the result itself and is narrowed in place below.
                    HashSet<Guid> thoughtIds = connection._xxxx_x_xx_xx_xxxx____xx();
                    if (dateMode != _xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x.None && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to)))
                    {
                        // OnlyNotForgotten keeps the date lookup consistent with the active set it
                        // is intersected with.
                        HashSet<Guid> filteredIds = _x_____x__x_xxx_______x_(brain, from, to, dateMode, _xx__x___x__xxx_xx_xxx_._xx_xxxx___x___xxx__.OnlyNotForgotten, candidateIds);
                        // IntersectWith keeps only ids present in both sets, e.g. {a,b,c} with
                        // filtered {b,c,d} leaves {b,c}.
                        thoughtIds.IntersectWith(filteredIds);
                    }
                    return thoughtIds;
                }
                catch (Exception ex)
                {
                    // Logs with its own TheString entry and code, distinct from the public
                    // methods' message.
                    ____x_x__x_xx__________x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(TheString._xx__x_____x__x_x_x_xxx, new object[] { ex }), 6233);
                    if (Debugger.IsAttached) { throw; }
                    // Outside a debugger a failure yields null rather than an empty set; callers
                    // pass whatever comes back straight on.
                    return null;
                }
            }
        }

        /// <summary>
        /// Both branches go through GetActiveThoughtIds, so the connection's set is always the
        /// starting point here.
        /// </summary>
        public ___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__ __x_x_xx_x______xxxxx(_xx_x___xx__xx___x__ brain,
            Guid callerId,
            DateTime from,
            DateTime to,
            _xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x dateMode,
            int limit,
            _xx__x___x__xxx_xx_xxx_._xxx___xxxxxxxx__x_x__ sortOrder,
            _xx__x___x__xxx_xx_xxx_._xxx__xx_xxxxx_____x__x scope,
            string filterText,
            HashSet<Guid> candidateIds)
        {
            if (!brain._x_xx_xx__xxxxx____)
            {
                return ___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__>.___xx_xxx__x__xx___xx___();
            }
            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();
                if (dateMode != _xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x.None && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to)))
                {
                    // Passes the caller's range and mode, so the OnlyNotForgotten intersection
                    // happens inside the helper.
                    thoughtIds = GetActiveThoughtIds(brain, from, to, dateMode, candidateIds);
                }
                else
                {
                    // With from and to both MinValue the helper's filter condition is false, so
                    // `_xxx_x___xx_x__x_x__xx_` does not cause any intersection and the full set
                    // comes back.
                    thoughtIds = GetActiveThoughtIds(brain, DateTime.MinValue, DateTime.MinValue, _xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x._xxx_x___xx_x__x_x__xx_, candidateIds);
                }
                return _x_xxx_xx_xx____x__xxx_(brain,
                    callerId,
                    limit,
                    sortOrder,
                    scope,
                    filterText,
                    thoughtIds);
            }
            catch (Exception ex)
            {
                ____x_x__x_xx__________x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(TheString._x_x_xx_x_x_xx__xxxx, new object[] { ex }), 6261);
                if (Debugger.IsAttached) { throw; }
                return ___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__>._____xx_xxx_xxxxx_xxx_x(default(List<string>));
            }
        }

        /// <summary>
        /// Hands the range and mode straight to the connection; unlike the other lookups it takes
        /// no candidateIds.
        /// </summary>
        HashSet<Guid> GetThoughtIdsByDate(_xx_x___xx__xx___x__ brain,
            DateTime from,
            DateTime to,
            _xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x dateMode)
        {
            using (__x_x___x__xx_x__x_xx_x_ connection = ____x_xxx_x___xxx_x_x_xx.__x_xx_x__________x_x_xx(brain))
            {
                try
                {
                    // The connection's method produces the set directly; nothing here changes it.
                    return connection.____x_x_____xxxx__xxx_(from, to, dateMode);
                }
                catch (Exception ex)
                {
                    ____x_x__x_xx__________x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(TheString._x_xxxxx_x____xx_x_xxxx_, new object[] { ex }), 6275);
                    if (Debugger.IsAttached) { throw; }
                    // Returns null on failure, and the public caller forwards it unchanged.
                    return null;
                }
            }
        }

        /// <summary>
        /// Takes only the brain; the connection alone decides which ids are returned.
        /// </summary>
        HashSet<Guid> GetRecentThoughtIds(_xx_x___xx__xx___x__ brain)
        {
            using (__x_x___x__xx_x__x_xx_x_ connection = ____x_xxx_x___xxx_x_x_xx.__x_xx_x__________x_x_xx(brain))
            {
                try
                {
                    // The set is returned exactly as the connection produced it.
                    return connection.___x__xxxx__xx_xxxx();
                }
                catch (Exception ex)
                {
                    ____x_x__x_xx__________x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(TheString._xx_x__xxx_x__x_x____x, new object[] { ex }), 6290);
                    if (Debugger.IsAttached) { throw; }
                    return null;
                }
            }
        }

        /// <summary>
        /// Both branches query by date through the connection; there is no unfiltered list-walking
        /// path and no candidateIds parameter.
        /// </summary>
        public ___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__ _xxx_x_xxx_xx___xx_x_xx(_xx_x___xx__xx___x__ brain,
            Guid callerId,
            DateTime from,
            DateTime to,
            _xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x dateMode,
            int limit,
            _xx__x___x__xxx_xx_xxx_._xxx___xxxxxxxx__x_x__ sortOrder,
            _xx__x___x__xxx_xx_xxx_._xxx__xx_xxxxx_____x__x scope,
            string filterText)
        {
            if (!brain._x_xx_xx__xxxxx____)
            {
                return ___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__>.___xx_xxx__x__xx___xx___();
            }
            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();
                if (dateMode != _xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x.None && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to)))
                {
                    // Used when the shared filter rule holds, with the caller's range and mode.
                    thoughtIds = GetThoughtIdsByDate(brain, from, to, dateMode);
                }
                else
                {
                    // Otherwise asks the connection with both dates at MinValue and the
                    // `_xxx_x___xx_x__x_x__xx_` mode; how that range is read is up to the
                    // connection method.
                    thoughtIds = GetThoughtIdsByDate(brain, DateTime.MinValue, DateTime.MinValue, _xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x._xxx_x___xx_x__x_x__xx_);
                }
                return _x_xxx_xx_xx____x__xxx_(brain,
                    callerId,
                    limit,
                    sortOrder,
                    scope,
                    filterText,
                    thoughtIds);
            }
            catch (Exception ex)
            {
                ____x_x__x_xx__________x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(TheString._x_x_xx_x_x_xx__xxxx, new object[] { ex }), 6319);
                if (Debugger.IsAttached) { throw; }
                return ___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__>._____xx_xxx_xxxxx_xxx_x(default(List<string>));
            }
        }

        /// <summary>
        /// Takes no dates or mode, so the id set always comes from GetRecentThoughtIds before the
        /// shared downstream call.
        /// </summary>
        public ___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__ _xx_x_x_xxxxxxx__x___x(_xx_x___xx__xx___x__ brain,
            Guid callerId,
            int limit,
            _xx__x___x__xxx_xx_xxx_._xxx___xxxxxxxx__x_x__ sortOrder,
            _xx__x___x__xxx_xx_xxx_._xxx__xx_xxxxx_____x__x scope,
            string filterText)
        {
            if (!brain._x_xx_xx__xxxxx____)
            {
                return ___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__>.___xx_xxx__x__xx___xx___();
            }
            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();
                // The set from the helper replaces the one created on the line above.
                thoughtIds = GetRecentThoughtIds(brain);
                return _x_xxx_xx_xx____x__xxx_(brain,
                    callerId,
                    limit,
                    sortOrder,
                    scope,
                    filterText,
                    thoughtIds);
            }
            catch (Exception ex)
            {
                ____x_x__x_xx__________x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(TheString._x_x_xx_x_x_xx__xxxx, new object[] { ex }), 6341);
                if (Debugger.IsAttached) { throw; }
                return ___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<___x__x__xx__xxxx_x__x.___xx_x_xx__xxx__x_x_x__>._____xx_xxx_xxxxx_xxx_x(default(List<string>));
            }
        }
        #endregion Public Methods
    }
}
