/*
 * Public query methods on this partial class each narrow a brain's thoughts to a set of Guid ids.
 * Each passes that set, with the thought id, result limit, mode, scope and query, to
 * ____x_x_xx__xxx_xxxxxxx_, which builds the returned response. Every public method first checks a
 * flag on the brain and returns early when it is false. Most then take their id set either from a
 * date-range lookup, when dateMode is non-default and at least one date differs from
 * DateTime.MinValue, or from an undated source. The private helpers open a connection from the
 * brain, ask it for ids and dispose it afterwards. All methods handle failure the same way: log
 * the exception, rethrow when a debugger is attached, and otherwise return an error response or
 * null.
 */
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___;
using WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public partial class __xx_x__x_xxx__x________
    {
        /// <summary>
        /// With an active date filter, this asks the dated lookup for the Types category and passes
        /// knownThoughtIds along. Otherwise it takes every thought listed by
        /// __xxx_____xx__x_______(brain), and knownThoughtIds is not used.
        /// </summary>
        public _xx_________xx_xxxx___ ____xx_____x______xx_(___x_xx_xx__x__x_x_xxx_ brain, System.Guid thoughtId, System.DateTime fromDate, System.DateTime toDate, __xxx__xx____xxx_xxxx_ dateMode, int maxResults, _____xxx_x__x_x_x_______ mode, _x__x_xx_xxxx_x_x__x__ scope, string query, System.Collections.Generic.HashSet<System.Guid> knownThoughtIds)
        {
            // When this flag on the brain is false, nothing is looked up and the caller gets the
            // response built by _x__________x_x__xxx_x instead of search results.
            if (!brain.__x__xx_______xxx_x_xxxx)
            {
                return ResponseBase<_xx_________xx_xxxx___>._x__________x_x__xxx_x();
            }

            try
            {
                System.Collections.Generic.HashSet<System.Guid> thoughtIds = new System.Collections.Generic.HashSet<System.Guid>();
                // The date filter is active only when dateMode is not its default (zero) value and
                // at least one bound is set. For example, a non-default mode with fromDate =
                // MinValue and a real toDate still filters. A default mode ignores both dates, and
                // both dates at MinValue ignore any mode.
                if (dateMode != default && (!System.DateTime.MinValue.Equals(fromDate) || !System.DateTime.MinValue.Equals(toDate)))
                {
                    // The dated lookup's result replaces the empty set created just above.
                    thoughtIds = __xx___xx_xx___x_xx____(brain, fromDate, toDate, dateMode, ___xxx_xx_x____x_xxxxx_x.Types, knownThoughtIds);
                }
                else
                {
                    // HashSet.Add ignores duplicates, so a thought listed twice contributes a
                    // single id.
                    foreach (_xxxx_____xx____xxx thought in __xxx_____xx__x_______(brain).Thoughts)
                    {
                        thoughtIds.Add(thought.Id);
                    }
                }

                // Both branches end here with identical arguments; across the public methods only
                // the candidate id set differs.
                return ____x_x_xx__xxx_xxxxxxx_(brain, thoughtId, maxResults, mode, scope, query, thoughtIds);
            }
            catch (System.Exception ex)
            {
                // The exception is passed as the only format argument, together with a fixed
                // numeric code; each method in this file uses a different code.
                _xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("÷£ç", "ÌõA\u0088OhêcÅ"), new object[] { ex }), 6158);
                // A bare throw keeps the original stack trace while debugging. In other runs the
                // exception is swallowed and turned into an error response.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
                else
                {
                    // The error response is created with a null List<string> rather than any
                    // messages.
                    return ResponseBase<_xx_________xx_xxxx___>.CreateError((System.Collections.Generic.List<string>)null);
                }
            }
        }
        /// <summary>
        /// This follows the same flow as the Types method. The dated lookup is asked for the Tags
        /// category, and the undated fallback lists thoughts from ___x__x_x_xx_____xx_xx__(brain).
        /// </summary>
        public _xx_________xx_xxxx___ ____xxxx___x____x___(___x_xx_xx__x__x_x_xxx_ brain, System.Guid thoughtId, System.DateTime fromDate, System.DateTime toDate, __xxx__xx____xxx_xxxx_ dateMode, int maxResults, _____xxx_x__x_x_x_______ mode, _x__x_xx_xxxx_x_x__x__ scope, string query, System.Collections.Generic.HashSet<System.Guid> knownThoughtIds)
        {
            if (!brain.__x__xx_______xxx_x_xxxx)
            {
                return ResponseBase<_xx_________xx_xxxx___>._x__________x_x__xxx_x();
            }

            try
            {
                System.Collections.Generic.HashSet<System.Guid> thoughtIds = new System.Collections.Generic.HashSet<System.Guid>();
                if (dateMode != default && (!System.DateTime.MinValue.Equals(fromDate) || !System.DateTime.MinValue.Equals(toDate)))
                {
                    thoughtIds = __xx___xx_xx___x_xx____(brain, fromDate, toDate, dateMode, ___xxx_xx_x____x_xxxxx_x.Tags, knownThoughtIds);
                }
                else
                {
                    foreach (_xxxx_____xx____xxx thought in ___x__x_x_xx_____xx_xx__(brain).Thoughts)
                    {
                        thoughtIds.Add(thought.Id);
                    }
                }

                return ____x_x_xx__xxx_xxxxxxx_(brain, thoughtId, maxResults, mode, scope, query, thoughtIds);
            }
            catch (System.Exception ex)
            {
                _xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("^\u001CN", ""), new object[] { ex }), 6187);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
                else
                {
                    return ResponseBase<_xx_________xx_xxxx___>.CreateError((System.Collections.Generic.List<string>)null);
                }
            }
        }
        /// <summary>
        /// This uses the same guard and date test, with the OnlyForgotten category for dated
        /// lookups. The undated fallback is the set returned directly by
        /// _xx_x_x__xx_xxx_____x__(brain) rather than one built from a Thoughts list.
        /// </summary>
        public _xx_________xx_xxxx___ ___x__x_x___xxx_x_x_xx_(___x_xx_xx__x__x_x_xxx_ brain, System.Guid thoughtId, System.DateTime fromDate, System.DateTime toDate, __xxx__xx____xxx_xxxx_ dateMode, int maxResults, _____xxx_x__x_x_x_______ mode, _x__x_xx_xxxx_x_x__x__ scope, string query, System.Collections.Generic.HashSet<System.Guid> knownThoughtIds)
        {
            if (!brain.__x__xx_______xxx_x_xxxx)
            {
                return ResponseBase<_xx_________xx_xxxx___>._x__________x_x__xxx_x();
            }

            try
            {
                System.Collections.Generic.HashSet<System.Guid> thoughtIds = new System.Collections.Generic.HashSet<System.Guid>();
                if (dateMode != default && (!System.DateTime.MinValue.Equals(fromDate) || !System.DateTime.MinValue.Equals(toDate)))
                {
                    thoughtIds = __xx___xx_xx___x_xx____(brain, fromDate, toDate, dateMode, ___xxx_xx_x____x_xxxxx_x.OnlyForgotten, knownThoughtIds);
                }
                else
                {
                    thoughtIds = _xx_x_x__xx_xxx_____x__(brain);
                }

                return ____x_x_xx__xxx_xxxxxxx_(brain, thoughtId, maxResults, mode, scope, query, thoughtIds);
            }
            catch (System.Exception ex)
            {
                _xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("Aq5", "\u0093rÁrLº`~"), new object[] { ex }), 6214);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
                else
                {
                    return ResponseBase<_xx_________xx_xxxx___>.CreateError((System.Collections.Generic.List<string>)null);
                }
            }
        }
        /// <summary>
        /// This returns the ids from the connection's _x_xxx_xx__x____xx_xxx, narrowed by the
        /// OnlyNotForgotten dated lookup when the date filter is active. For example, connection
        /// ids {A,B,C} and dated ids {B,C,D} give {B,C}.
        /// </summary>
        private System.Collections.Generic.HashSet<System.Guid> GetNotForgottenThoughtIds(___x_xx_xx__x__x_x_xxx_ brain, System.DateTime fromDate, System.DateTime toDate, __xxx__xx____xxx_xxxx_ dateMode, System.Collections.Generic.HashSet<System.Guid> knownThoughtIds)
        {
            // The using block disposes the connection on every exit, including the returns inside
            // both try and catch.
            using (___x___xxxxxxxxx_x__x__x connection = __xxx___xx_xxx_xx__x._xx__x____x___xxx__x_x__(brain))
            {
                try
                {
                    System.Collections.Generic.HashSet<System.Guid> thoughtIds = connection._x_xxx_xx__x____xx_xxx();
                    // This is the same activity test the public methods use, so passing MinValue
                    // for both dates always returns the connection's set unfiltered, whatever
                    // dateMode is.
                    if (dateMode != default && (!System.DateTime.MinValue.Equals(fromDate) || !System.DateTime.MinValue.Equals(toDate)))
                    {
                        System.Collections.Generic.HashSet<System.Guid> datedIds = __xx___xx_xx___x_xx____(brain, fromDate, toDate, dateMode, ___xxx_xx_x____x_xxxxx_x.OnlyNotForgotten, knownThoughtIds);
                        // IntersectWith changes thoughtIds in place, keeping only ids that also
                        // appear in datedIds.
                        thoughtIds.IntersectWith(datedIds);
                    }
                    return thoughtIds;
                }
                catch (System.Exception ex)
                {
                    _xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("¥Õ\u0091", "½Z\u0097/\u000BQ\\ãe\u008F\u0010Ïû«"), new object[] { ex }), 6233);
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        throw;
                    }
                    else
                    {
                        // The default for a HashSet is null, so outside a debugger a failure here
                        // yields null rather than an empty set.
                        return default;
                    }
                }
            }
        }
        /// <summary>
        /// Both branches go through GetNotForgottenThoughtIds. The else branch passes MinValue for
        /// both dates, which makes the helper skip its date intersection for any mode. The result
        /// is then the full set from the connection.
        /// </summary>
        public _xx_________xx_xxxx___ _x_xx__xx_____xxxx______(___x_xx_xx__x__x_x_xxx_ brain, System.Guid thoughtId, System.DateTime fromDate, System.DateTime toDate, __xxx__xx____xxx_xxxx_ dateMode, int maxResults, _____xxx_x__x_x_x_______ mode, _x__x_xx_xxxx_x_x__x__ scope, string query, System.Collections.Generic.HashSet<System.Guid> knownThoughtIds)
        {
            if (!brain.__x__xx_______xxx_x_xxxx)
            {
                return ResponseBase<_xx_________xx_xxxx___>._x__________x_x__xxx_x();
            }

            try
            {
                System.Collections.Generic.HashSet<System.Guid> thoughtIds = new System.Collections.Generic.HashSet<System.Guid>();
                if (dateMode != default && (!System.DateTime.MinValue.Equals(fromDate) || !System.DateTime.MinValue.Equals(toDate)))
                {
                    thoughtIds = GetNotForgottenThoughtIds(brain, fromDate, toDate, dateMode, knownThoughtIds);
                }
                else
                {
                    thoughtIds = GetNotForgottenThoughtIds(brain, System.DateTime.MinValue, System.DateTime.MinValue, __xxx__xx____xxx_xxxx_._xx_xx__xx__x___x_x_xx_x, knownThoughtIds);
                }

                return ____x_x_xx__xxx_xxxxxxx_(brain, thoughtId, maxResults, mode, scope, query, thoughtIds);
            }
            catch (System.Exception ex)
            {
                _xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("P\u0002D", "¿Ðc7\u0087ÜÁ»"), new object[] { ex }), 6261);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
                else
                {
                    return ResponseBase<_xx_________xx_xxxx___>.CreateError((System.Collections.Generic.List<string>)null);
                }
            }
        }
        /// <summary>
        /// This returns the set that the connection's _xxx_x_xxx___xx_xx___ gives for the range and
        /// mode, with no category and no knownThoughtIds. Like the other helpers, it returns null
        /// on failure outside a debugger.
        /// </summary>
        private System.Collections.Generic.HashSet<System.Guid> GetThoughtIdsByDate(___x_xx_xx__x__x_x_xxx_ brain, System.DateTime fromDate, System.DateTime toDate, __xxx__xx____xxx_xxxx_ dateMode)
        {
            using (___x___xxxxxxxxx_x__x__x connection = __xxx___xx_xxx_xx__x._xx__x____x___xxx__x_x__(brain))
            {
                try
                {
                    return connection._xxx_x_xxx___xx_xx___(fromDate, toDate, dateMode);
                }
                catch (System.Exception ex)
                {
                    _xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("u%a", "d©T«\\\u0002Õì,ßJ"), new object[] { ex }), 6275);
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        throw;
                    }
                    else
                    {
                        return default;
                    }
                }
            }
        }
        /// <summary>
        /// This returns the set produced by the connection's _x_xx__xx_x_xx_x____x__, which takes
        /// no date or category input.
        /// </summary>
        private System.Collections.Generic.HashSet<System.Guid> GetAllThoughtIds(___x_xx_xx__x__x_x_xxx_ brain)
        {
            using (___x___xxxxxxxxx_x__x__x connection = __xxx___xx_xxx_xx__x._xx__x____x___xxx__x_x__(brain))
            {
                try
                {
                    return connection._x_xx__xx_x_xx_x____x__();
                }
                catch (System.Exception ex)
                {
                    _xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("Bp:", ""), new object[] { ex }), 6290);
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        throw;
                    }
                    else
                    {
                        return default;
                    }
                }
            }
        }
        /// <summary>
        /// Unlike the methods above, this takes no knownThoughtIds. Both branches call
        /// GetThoughtIdsByDate. When the filter is inactive, it passes MinValue bounds with the
        /// _xx_xx__xx__x___x_x_xx_x mode, and the connection decides how that combination is
        /// treated.
        /// </summary>
        public _xx_________xx_xxxx___ __x_xxxxx_xxxxx_x__x__x_(___x_xx_xx__x__x_x_xxx_ brain, System.Guid thoughtId, System.DateTime fromDate, System.DateTime toDate, __xxx__xx____xxx_xxxx_ dateMode, int maxResults, _____xxx_x__x_x_x_______ mode, _x__x_xx_xxxx_x_x__x__ scope, string query)
        {
            if (!brain.__x__xx_______xxx_x_xxxx)
            {
                return ResponseBase<_xx_________xx_xxxx___>._x__________x_x__xxx_x();
            }

            try
            {
                System.Collections.Generic.HashSet<System.Guid> thoughtIds = new System.Collections.Generic.HashSet<System.Guid>();
                if (dateMode != default && (!System.DateTime.MinValue.Equals(fromDate) || !System.DateTime.MinValue.Equals(toDate)))
                {
                    thoughtIds = GetThoughtIdsByDate(brain, fromDate, toDate, dateMode);
                }
                else
                {
                    thoughtIds = GetThoughtIdsByDate(brain, System.DateTime.MinValue, System.DateTime.MinValue, __xxx__xx____xxx_xxxx_._xx_xx__xx__x___x_x_xx_x);
                }

                return ____x_x_xx__xxx_xxxxxxx_(brain, thoughtId, maxResults, mode, scope, query, thoughtIds);
            }
            catch (System.Exception ex)
            {
                _xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("¹ù\u00AD", ""), new object[] { ex }), 6319);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
                else
                {
                    return ResponseBase<_xx_________xx_xxxx___>.CreateError((System.Collections.Generic.List<string>)null);
                }
            }
        }
        /// <summary>
        /// This takes no dates or knownThoughtIds and always searches within the set from
        /// GetAllThoughtIds.
        /// </summary>
        public _xx_________xx_xxxx___ _x_x_x_x_x___x_x__x__x(___x_xx_xx__x__x_x_xxx_ brain, System.Guid thoughtId, int maxResults, _____xxx_x__x_x_x_______ mode, _x__x_xx_xxxx_x_x__x__ scope, string query)
        {
            if (!brain.__x__xx_______xxx_x_xxxx)
            {
                return ResponseBase<_xx_________xx_xxxx___>._x__________x_x__xxx_x();
            }

            try
            {
                System.Collections.Generic.HashSet<System.Guid> thoughtIds = new System.Collections.Generic.HashSet<System.Guid>();
                // The empty set created above is replaced by GetAllThoughtIds' result, which is
                // null if that helper failed outside a debugger.
                thoughtIds = GetAllThoughtIds(brain);

                return ____x_x_xx__xxx_xxxxxxx_(brain, thoughtId, maxResults, mode, scope, query, thoughtIds);
            }
            catch (System.Exception ex)
            {
                _xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("`\u0012T", "\ryÞµÉ¼"), new object[] { ex }), 6341);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
                else
                {
                    return ResponseBase<_xx_________xx_xxxx___>.CreateError((System.Collections.Generic.List<string>)null);
                }
            }
        }
    }
}
