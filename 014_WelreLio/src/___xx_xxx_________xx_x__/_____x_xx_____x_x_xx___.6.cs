/*
 * Answers thought queries for a profile in two steps: it first collects a set of thought ids, then
 * hands that set to ___xxxx__x__x_xx_x_x__x along with the thoughtId, limit, visibility, source
 * and text arguments, and that routine builds the ThoughtQueryResults. Each public query first
 * checks a flag on the profile and returns ThoughtQueryResults.Load() without touching storage
 * when the flag is false. When a search mode and at least one date are set, the ids come from
 * ___xxxx_____x_x__x_x____ with a category value; otherwise they come from an unfiltered source.
 * The private helpers open their own database manager per call inside a using block. Every method
 * logs failures with its own numeric code, rethrows under a debugger, and otherwise returns a
 * fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;
using WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_;
using WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;

namespace WelreLio.___xx_xxx_________xx_x__
{
    public partial class _____x_xx_____x_x_xx___
    {
        /// <summary>
        /// All thoughts, narrowed by type when a search mode and a date are given.
        /// </summary>
        public ThoughtQueryResults ___x___x__xx_x_______xx_(IProfile profile, Guid thoughtId, DateTime from, DateTime to, Thought.TagSearchModes searchMode, int limit, Thought.Tag.TagVisiblity visibility, Thought.Tag.TagSource source, string text, HashSet<Guid> filterIds)
        {
            // The profile flag gates all work here: when it is false, the caller gets
            // ThoughtQueryResults.Load() and no id collection or exception handling takes place.
            if (!profile._xx_xx__x_xxxx_xxx_xxxxx) return ThoughtQueryResults.Load();
            try
            {
                // The set starts empty so the loop below can add to it; the else branch replaces
                // it with the filtered set instead.
                HashSet<Guid> ids = new HashSet<Guid>();
                // Filtering needs both a non-default mode and at least one real date. With from at
                // DateTime.MinValue but to set, the else branch still runs, whereas both dates at
                // MinValue fall back to all thoughts whatever the mode.
                if (searchMode == default(Thought.TagSearchModes) || (from == DateTime.MinValue && to == DateTime.MinValue))
                {
                    //no search mode, or both dates unset: take every thought
                    foreach (Thought t in __xxx_xxxx_xx_xx______x_(profile).Thoughts) ids.Add(t.Id);
                }
                else ids = ___xxxx_____x_x__x_x____(profile, from, to, searchMode, Thought._x__x__x_xxx__x__x_xxx.Types, filterIds);
                // However the ids were gathered, the same routine applies thoughtId, limit,
                // visibility, source and text to them, so the queries here differ only in the id
                // set they supply.
                return ___xxxx__x__x_xx_x_x__x(profile, thoughtId, limit, visibility, source, text, ids);
            }
            catch (Exception ex)
            {
                // Logs the exception tagged with a code unique to this method, which tells the
                // queries apart in the log.
                ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("^\u001CN", Convert.ToString(4444634, 32)), ex), 6077);
                // Under a debugger the bare throw rethrows with the original stack trace;
                // otherwise the caller receives a fallback result built from a null string list
                // instead of an exception.
                if (System.Diagnostics.Debugger.IsAttached) throw;
                else return ThoughtQueryResults.__xx_xx_xx___x_x_xx_x_(null as List<string>);
            }
        }

        /// <summary>
        /// All thoughts, narrowed by tag when a search mode and a date are given.
        /// </summary>
        public ThoughtQueryResults _x_xx___x_xx_x______x__x(IProfile profile, Guid thoughtId, DateTime from, DateTime to, Thought.TagSearchModes searchMode, int limit, Thought.Tag.TagVisiblity visibility, Thought.Tag.TagSource source, string text, HashSet<Guid> filterIds)
        {
            if (!profile._xx_xx__x_xxxx_xxx_xxxxx) return ThoughtQueryResults.Load();
            try
            {
                // Same shape as the type query above, but the unfiltered set comes from
                // ___x_xx_xx___xx___xxxxxx and the filtered set uses the Tags category.
                HashSet<Guid> ids = new HashSet<Guid>();
                if (searchMode == default(Thought.TagSearchModes) || (from == DateTime.MinValue && to == DateTime.MinValue))
                {
                    //no search mode, or both dates unset: take every thought
                    foreach (Thought t in ___x_xx_xx___xx___xxxxxx(profile).Thoughts) ids.Add(t.Id);
                }
                else ids = ___xxxx_____x_x__x_x____(profile, from, to, searchMode, Thought._x__x__x_xxx__x__x_xxx.Tags, filterIds);
                return ___xxxx__x__x_xx_x_x__x(profile, thoughtId, limit, visibility, source, text, ids);
            }
            catch (Exception ex)
            {
                // Its own log code separates failures of this tag query from those of the type
                // query.
                ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("Eu1", Convert.ToString(1346252858, 16)), ex), 6106);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                else return ThoughtQueryResults.__xx_xx_xx___x_x_xx_x_(null as List<string>);
            }
        }

        /// <summary>
        /// Forgotten thoughts when a search mode and a date are given, otherwise the default thought set.
        /// </summary>
        public ThoughtQueryResults ____x_xx_x__xx__xxxxx_x_(IProfile profile, Guid thoughtId, DateTime from, DateTime to, Thought.TagSearchModes searchMode, int limit, Thought.Tag.TagVisiblity visibility, Thought.Tag.TagSource source, string text, HashSet<Guid> filterIds)
        {
            if (!profile._xx_xx__x_xxxx_xxx_xxxxx) return ThoughtQueryResults.Load();
            try
            {
                HashSet<Guid> ids = new HashSet<Guid>();
                if (searchMode == default(Thought.TagSearchModes) || (from == DateTime.MinValue && to == DateTime.MinValue))
                {
                    // Unlike the two queries above, the unfiltered case takes a ready-made id set
                    // from __xxx___x__x_x__x_x____ rather than copying ids out of a thought
                    // collection.
                    ids = __xxx___x__x_x__x_x____(profile);
                }
                else
                    ids = ___xxxx_____x_x__x_x____(profile, from, to, searchMode, Thought._x__x__x_xxx__x__x_xxx.OnlyForgotten, filterIds);
                return ___xxxx__x__x_xx_x_x__x(profile, thoughtId, limit, visibility, source, text, ids);
            }
            catch (Exception ex)
            {
                // The code here marks failures of the forgotten-thought query in the log.
                ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("\u008DÍx", "Ëåcái\u0098ª\u0015"), ex), 6133);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                else return ThoughtQueryResults.__xx_xx_xx___x_x_xx_x_(null as List<string>);
            }
        }

        /// <summary>
        /// Starts from the id set the store returns and, only when filtering applies, keeps just
        /// the ids also found by the OnlyNotForgotten search. The filter test is the same one the
        /// public queries use, so dates that are both unset leave the store set as it is.
        /// </summary>
        private HashSet<Guid> GetNotForgottenThoughtIds(IProfile profile, DateTime from, DateTime to, Thought.TagSearchModes searchMode, HashSet<Guid> filterIds)
        {
            // The manager is created per call and disposed when the using block ends, including
            // when the catch returns.
            using (IBrainDatabaseManager db = _x_x_x_x_x_______x_x___._x_x_x_xx___xx_xx_xx__x_(profile))
            {
                try
                {
                    HashSet<Guid> ids = db._xx_________xxx_x__xx_xx();
                    if (searchMode != default(Thought.TagSearchModes) && !(from == DateTime.MinValue && to == DateTime.MinValue))
                    {
                        HashSet<Guid> matching = ___xxxx_____x_x__x_x____(profile, from, to, searchMode, Thought._x__x__x_xxx__x__x_xxx.OnlyNotForgotten, filterIds);
                        // IntersectWith changes ids in place: store ids {A, B, C} and matching {B,
                        // D} leave {B}.
                        ids.IntersectWith(matching);
                    }
                    return ids;
                }
                catch (Exception ex)
                {
                    ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("Gs7", "\t\u0005n¿ù\u001C"), ex), 6152);
                    // Without a debugger the caller gets null rather than an exception, and the
                    // public query passes that null on as its id set.
                    if (System.Diagnostics.Debugger.IsAttached) throw;
                    else return null;
                }
            }
        }

        /// <summary>
        /// Thoughts that are not forgotten, narrowed when a search mode and a date are given.
        /// </summary>
        public ThoughtQueryResults __xx_xx__xx_xx__xxx_xxxx(IProfile profile, Guid thoughtId, DateTime from, DateTime to, Thought.TagSearchModes searchMode, int limit, Thought.Tag.TagVisiblity visibility, Thought.Tag.TagSource source, string text, HashSet<Guid> filterIds)
        {
            if (!profile._xx_xx__x_xxxx_xxx_xxxxx) return ThoughtQueryResults.Load();
            try
            {
                HashSet<Guid> ids = new HashSet<Guid>();
                if (searchMode == default(Thought.TagSearchModes) || (from == DateTime.MinValue && to == DateTime.MinValue))
                {
                    // Both dates are passed as DateTime.MinValue, so the check inside
                    // GetNotForgottenThoughtIds is false and the full store set comes back without
                    // intersection; the fixed mode passed here has no effect there.
                    ids = GetNotForgottenThoughtIds(profile, DateTime.MinValue, DateTime.MinValue, Thought.TagSearchModes._xx_xxx___x__xxx___xx, filterIds);
                }
                else
                    ids = GetNotForgottenThoughtIds(profile, from, to, searchMode, filterIds);
                return ___xxxx__x__x_xx_x_x__x(profile, thoughtId, limit, visibility, source, text, ids);
            }
            catch (Exception ex)
            {
                ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("ê¨â", "Î/)j$µ\u0083GÄ·"), ex), 6180);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                else return ThoughtQueryResults.__xx_xx_xx___x_x_xx_x_(null as List<string>);
            }
        }

        /// <summary>
        /// Returns the store's own date-range result directly, with no category and no filterIds
        /// narrowing.
        /// </summary>
        private HashSet<Guid> QueryThoughtIds(IProfile profile, DateTime from, DateTime to, Thought.TagSearchModes searchMode)
        {
            using (IBrainDatabaseManager db = _x_x_x_x_x_______x_x___._x_x_x_xx___xx_xx_xx__x_(profile))
            {
                try
                {
                    // The result is returned from inside the using block, so the manager is
                    // disposed only after the query has finished.
                    return db._xxx_x__xx__xxx_xx(from, to, searchMode);
                }
                catch (Exception ex)
                {
                    ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x(")i\u001D", ";'&Éç\u008Cµ$\u0095$82àu"), ex), 6194);
                    // Returns null without a debugger, and the calling query passes that on as its
                    // id set.
                    if (System.Diagnostics.Debugger.IsAttached) throw;
                    else return null;
                }
            }
        }

        /// <summary>
        /// Loads the store's full id set with no date, mode or category narrowing.
        /// </summary>
        private HashSet<Guid> LoadAllThoughtIds(IProfile profile)
        {
            using (IBrainDatabaseManager db = _x_x_x_x_x_______x_x___._x_x_x_xx___xx_xx_xx__x_(profile))
            {
                try
                {
                    return db._xx_x__x______x_x_x__xx_();
                }
                catch (Exception ex)
                {
                    ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("\u0015E\u0001", ""), ex), 6209);
                    if (System.Diagnostics.Debugger.IsAttached) throw;
                    else return null;
                }
            }
        }

        /// <summary>
        /// Thoughts from the store's own date query, unfiltered when no search mode or date is given.
        /// </summary>
        public ThoughtQueryResults _xx__x___x_x__x__xxx_xx(IProfile profile, Guid thoughtId, DateTime from, DateTime to, Thought.TagSearchModes searchMode, int limit, Thought.Tag.TagVisiblity visibility, Thought.Tag.TagSource source, string text)
        {
            // This query takes no filterIds, so its id set depends only on the dates and the mode.
            if (!profile._xx_xx__x_xxxx_xxx_xxxxx) return ThoughtQueryResults.Load();
            try
            {
                HashSet<Guid> ids = new HashSet<Guid>();
                if (searchMode == default(Thought.TagSearchModes) || (from == DateTime.MinValue && to == DateTime.MinValue))
                {
                    // Unlike GetNotForgottenThoughtIds, this helper has no filter check of its
                    // own. Both MinValue dates and the fixed mode therefore reach the store query
                    // unchanged, and the store decides what that unbounded query returns.
                    ids = QueryThoughtIds(profile, DateTime.MinValue, DateTime.MinValue, Thought.TagSearchModes._xx_xxx___x__xxx___xx);
                }
                else
                    ids = QueryThoughtIds(profile, from, to, searchMode);
                return ___xxxx__x__x_xx_x_x__x(profile, thoughtId, limit, visibility, source, text, ids);
            }
            catch (Exception ex)
            {
                ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("\u0014F\0", ""), ex), 6238);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                else return ThoughtQueryResults.__xx_xx_xx___x_x_xx_x_(null as List<string>);
            }
        }

        /// <summary>
        /// Every thought id in the store.
        /// </summary>
        public ThoughtQueryResults __xxxx_____x____x_xx_x__(IProfile profile, Guid thoughtId, int limit, Thought.Tag.TagVisiblity visibility, Thought.Tag.TagSource source, string text)
        {
            // Takes no dates, mode or filter ids, so the only inputs besides the paging and match
            // arguments are the flag check and the full store set.
            if (!profile._xx_xx__x_xxxx_xxx_xxxxx) return ThoughtQueryResults.Load();
            try
            {
                // The empty set is replaced on the next line; if LoadAllThoughtIds fails without a
                // debugger, it is replaced by null.
                HashSet<Guid> ids = new HashSet<Guid>();
                ids = LoadAllThoughtIds(profile);
                return ___xxxx__x__x_xx_x_x__x(profile, thoughtId, limit, visibility, source, text, ids);
            }
            catch (Exception ex)
            {
                // The code here marks failures of the all-thoughts query in the log.
                ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("2`*", Convert.ToString(2098878137, 16)), ex), 6260);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                else return ThoughtQueryResults.__xx_xx_xx___x_x_xx_x_(null as List<string>);
            }
        }
    }
}
