/*
 * Builds a set of thought ids for a consultation and passes it to the shared
 * _x_xx__x____xxx_xx_x__x, along with the caller's thoughtId, count, orderBy, displacement and
 * text; that call produces the returned ThoughtIdsResult. Each public method first checks the
 * consultation's _____xxxx_x__x_x_x__xxx flag and, when it is false, returns
 * ThoughtIdsResults._x______xxxx______x__xx_() without touching any source. A date/tag filter
 * counts as requested only when tags is nonzero and from or to differs from DateTime.MinValue;
 * otherwise the method falls back to its own unfiltered source. The private helpers open a
 * ThoughtSession for each call and dispose of it before returning. Exceptions are logged and
 * rethrown only while a debugger is attached; otherwise they become an error result or a null set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace WelreLio.____xx__x__x__x__x
{
    using Consultation = _xx_xxx_xx_xx__xxxxx___;
    using Thought = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___x______x_xx__x__x__;
    using ThoughtTags = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__x_____xx_xxxx_xxxx__;
    using ThoughtFilter = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxxx_xxx_x__x_xxxx_x__;
    using ThoughtsOrderByType = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_x_x_xx_x____x___xx_x;
    using ThoughtDisplacementType = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.____x_xxxxxxx________x_;
    using ThoughtIdsResult = WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x__x_x__xx_xxx_xxxx__;
    using ThoughtIdsResults = WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x__x_x__xx_xxx_xxxx__>;
    using ThoughtSession = WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x.__x__xx___x_xx__x_x_x_x;
    using LogText = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx;

    public partial class ___x____x_xxxxxx___xx__x
    {
        /// <summary>
        /// When a filter is requested, collects ids through ___xx_xxxx___x__xxx__xx_ with
        /// ThoughtFilter.Types. Otherwise it takes the Id of every thought from
        /// ____x__xx_x___xx_xx____x. excludedIds reaches only the filtered call, so it has no
        /// effect in the unfiltered branch.
        /// </summary>
        public ThoughtIdsResult ___x__xxx__x_xx__x___xx_(Consultation consultation, Guid thoughtId, DateTime from, DateTime to, ThoughtTags tags, int count, ThoughtsOrderByType orderBy, ThoughtDisplacementType displacement, string text, HashSet<Guid> excludedIds)
        {
            // Leaves before the try, so a disabled consultation never reaches the logging path.
            if (!consultation._____xxxx_x__x_x_x__xxx)
            {
                return ThoughtIdsResults._x______xxxx______x__xx_();
            }

            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();

                // With tags equal to 0 the filter is skipped whatever the dates are. With a
                // nonzero tags value, from set to a real date and to left at DateTime.MinValue,
                // one bound is enough to take the filtered branch.
                if (tags != 0 && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to)))
                {
                    // The helper's set replaces the empty one created above and is passed on as
                    // the helper returns it.
                    thoughtIds = ___xx_xxxx___x__xxx__xx_(consultation, from, to, tags, ThoughtFilter.Types, excludedIds);
                }
                else
                {
                    // HashSet.Add ignores an id that is already present, so the final set holds
                    // each id once.
                    foreach (Thought thought in ____x__xx_x___xx_xx____x(consultation).Thoughts)
                    {
                        thoughtIds.Add(thought.Id);
                    }
                }

                // Every branch ends here, so ordering, paging from thoughtId and text matching all
                // happen in one shared place.
                return _x_xx__x____xxx_xx_x__x(consultation, thoughtId, count, orderBy, displacement, text, thoughtIds);
            }
            catch (Exception ex)
            {
                // The log message is formatted with the exception, and each method in this file
                // passes a different number alongside it.
                __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(LogText.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_(",n\u0018", "Îg\u0087\u0099\u0014jNälUÔ@WÔ*ó_"), new object[] { ex }), 6170);
                if (Debugger.IsAttached)
                {
                    // A bare throw keeps the original stack trace, so a debugging session stops at
                    // the real failure. Without a debugger the caller gets a result instead of an
                    // exception.
                    throw;
                }
                // The cast gives the null a type, which picks the List<string> overload of the
                // error-result factory.
                return ThoughtIdsResults._xx_x__x__x__x_x_____xxx((List<string>)null);
            }
        }

        /// <summary>
        /// Follows the same pattern, but uses ThoughtFilter.Tags for the filtered case and the
        /// thoughts from __xxxxxxxx_x_xxx___xx_ for the unfiltered case.
        /// </summary>
        public ThoughtIdsResult _x_x_x__xxxxx___xxx__x(Consultation consultation, Guid thoughtId, DateTime from, DateTime to, ThoughtTags tags, int count, ThoughtsOrderByType orderBy, ThoughtDisplacementType displacement, string text, HashSet<Guid> excludedIds)
        {
            if (!consultation._____xxxx_x__x_x_x__xxx)
            {
                return ThoughtIdsResults._x______xxxx______x__xx_();
            }

            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();

                if (tags != 0 && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to)))
                {
                    thoughtIds = ___xx_xxxx___x__xxx__xx_(consultation, from, to, tags, ThoughtFilter.Tags, excludedIds);
                }
                else
                {
                    foreach (Thought thought in __xxxxxxxx_x_xxx___xx_(consultation).Thoughts)
                    {
                        thoughtIds.Add(thought.Id);
                    }
                }

                return _x_xx__x____xxx_xx_x__x(consultation, thoughtId, count, orderBy, displacement, text, thoughtIds);
            }
            catch (Exception ex)
            {
                __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(LogText.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("õ¥á", "\u009AÁ[ÖdÎJ\u0099Èýå."), new object[] { ex }), 6199);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return ThoughtIdsResults._xx_x__x__x__x_x_____xxx((List<string>)null);
            }
        }

        /// <summary>
        /// Uses ThoughtFilter.OnlyForgotten when filtering. Otherwise it takes the id set returned
        /// by __x___x__x_x_x____x_x_xx.
        /// </summary>
        public ThoughtIdsResult _xxx_____xx__xxx_x_x__x(Consultation consultation, Guid thoughtId, DateTime from, DateTime to, ThoughtTags tags, int count, ThoughtsOrderByType orderBy, ThoughtDisplacementType displacement, string text, HashSet<Guid> excludedIds)
        {
            if (!consultation._____xxxx_x__x_x_x__xxx)
            {
                return ThoughtIdsResults._x______xxxx______x__xx_();
            }

            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();

                if (tags != 0 && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to)))
                {
                    thoughtIds = ___xx_xxxx___x__xxx__xx_(consultation, from, to, tags, ThoughtFilter.OnlyForgotten, excludedIds);
                }
                else
                {
                    // This source already returns a HashSet, so it is used directly rather than
                    // copied one id at a time.
                    thoughtIds = __x___x__x_x_x____x_x_xx(consultation);
                }

                return _x_xx__x____xxx_xx_x__x(consultation, thoughtId, count, orderBy, displacement, text, thoughtIds);
            }
            catch (Exception ex)
            {
                __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(LogText.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("]\u001DI", "àÀQ3×xÁ)â=á\u0094ß"), new object[] { ex }), 6226);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return ThoughtIdsResults._xx_x__x__x__x_x_____xxx((List<string>)null);
            }
        }

        /// <summary>
        /// Starts from the session's id set and, when a filter is requested, keeps only the ids
        /// that also pass ___xx_xxxx___x__xxx__xx_ with ThoughtFilter.OnlyNotForgotten.
        /// </summary>
        private HashSet<Guid> _x__xx_x_x___xxxxx____x_(Consultation consultation, DateTime from, DateTime to, ThoughtTags tags, HashSet<Guid> excludedIds)
        {
            // The session lives only for this call; using disposes of it on every exit path,
            // including the return inside the catch.
            using (ThoughtSession session = __x____xxxxxx__xxx_x_x_.__x_xx__x__xxx_xxxxxx_x_(consultation))
            {
                try
                {
                    HashSet<Guid> thoughtIds = session._xx_xx__xx_____xxx___();

                    // Repeats the public methods' guard. Callers pass both dates as
                    // DateTime.MinValue to skip the intersection whatever the tags are.
                    if (tags != 0 && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to)))
                    {
                        HashSet<Guid> filteredIds = ___xx_xxxx___x__xxx__xx_(consultation, from, to, tags, ThoughtFilter.OnlyNotForgotten, excludedIds);
                        // IntersectWith removes from thoughtIds every id missing from filteredIds.
                        // For example, {A,B,C} intersected with {B,C,D} leaves {B,C}.
                        thoughtIds.IntersectWith(filteredIds);
                    }

                    return thoughtIds;
                }
                catch (Exception ex)
                {
                    __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(LogText.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("]\u001DI", "y£Ù/ÃrÆì¾r"), new object[] { ex }), 6245);
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }
                    // Returns null rather than a result, and the caller passes that value on
                    // unchanged.
                    return null;
                }
            }
        }

        /// <summary>
        /// Builds its id set through _x__xx_x_x___xxxxx____x_ on both branches; only the dates and
        /// tags it passes differ.
        /// </summary>
        public ThoughtIdsResult ___xxx_x_x_x_x_xx_xx(Consultation consultation, Guid thoughtId, DateTime from, DateTime to, ThoughtTags tags, int count, ThoughtsOrderByType orderBy, ThoughtDisplacementType displacement, string text, HashSet<Guid> excludedIds)
        {
            if (!consultation._____xxxx_x__x_x_x__xxx)
            {
                return ThoughtIdsResults._x______xxxx______x__xx_();
            }

            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();

                if (tags != 0 && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to)))
                {
                    // The guard here and the one inside the helper agree, so the intersection with
                    // the filtered set takes place.
                    thoughtIds = _x__xx_x_x___xxxxx____x_(consultation, from, to, tags, excludedIds);
                }
                else
                {
                    // Both bounds are DateTime.MinValue, so the helper's guard fails and the
                    // session's set comes back unfiltered, whatever tag value is passed.
                    thoughtIds = _x__xx_x_x___xxxxx____x_(consultation, DateTime.MinValue, DateTime.MinValue, ThoughtTags.__x_xxx_x__x_x___xxxx_xx, excludedIds);
                }

                return _x_xx__x____xxx_xx_x__x(consultation, thoughtId, count, orderBy, displacement, text, thoughtIds);
            }
            catch (Exception ex)
            {
                __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(LogText.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_(";w3", "#A\u009B@Ä}ë\n"), new object[] { ex }), 6273);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return ThoughtIdsResults._xx_x__x__x__x_x_____xxx((List<string>)null);
            }
        }

        /// <summary>
        /// Passes from, to and tags straight to the session query without the MinValue guard, so
        /// callers decide what counts as unfiltered.
        /// </summary>
        private HashSet<Guid> _xxxx__x___x___xx_____x(Consultation consultation, DateTime from, DateTime to, ThoughtTags tags)
        {
            using (ThoughtSession session = __x____xxxxxx__xxx_x_x_.__x_xx__x__xxx_xxxxxx_x_(consultation))
            {
                try
                {
                    return session._xx_xxxx___xxxxxx____xxx(from, to, tags);
                }
                catch (Exception ex)
                {
                    __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(LogText.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("\u0099Ù\u008D", ";\u0086e»û¤æö\u001CF"), new object[] { ex }), 6287);
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the session's id set for the consultation, with no date or tag arguments.
        /// </summary>
        private HashSet<Guid> __xx_x_x_xx__x__x__xx__x(Consultation consultation)
        {
            using (ThoughtSession session = __x____xxxxxx__xxx_x_x_.__x_xx__x__xxx_xxxxxx_x_(consultation))
            {
                try
                {
                    return session._x_x_xxx____x___xxxx_x();
                }
                catch (Exception ex)
                {
                    __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(LogText.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("\u0091Á\u0085", "F\u00909Ú}"), new object[] { ex }), 6302);
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Takes no excludedIds. Both branches query the session through _xxxx__x___x___xx_____x,
        /// and the unfiltered one sends DateTime.MinValue bounds with
        /// ThoughtTags.__x_xxx_x__x_x___xxxx_xx.
        /// </summary>
        public ThoughtIdsResult ___x___xx___x_x__xxxxxx_(Consultation consultation, Guid thoughtId, DateTime from, DateTime to, ThoughtTags tags, int count, ThoughtsOrderByType orderBy, ThoughtDisplacementType displacement, string text)
        {
            if (!consultation._____xxxx_x__x_x_x__xxx)
            {
                return ThoughtIdsResults._x______xxxx______x__xx_();
            }

            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();

                if (tags != 0 && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to)))
                {
                    thoughtIds = _xxxx__x___x___xx_____x(consultation, from, to, tags);
                }
                else
                {
                    // How the session handles MinValue bounds and this tag value is decided inside
                    // _xx_xxxx___xxxxxx____xxx, not here.
                    thoughtIds = _xxxx__x___x___xx_____x(consultation, DateTime.MinValue, DateTime.MinValue, ThoughtTags.__x_xxx_x__x_x___xxxx_xx);
                }

                return _x_xx__x____xxx_xx_x__x(consultation, thoughtId, count, orderBy, displacement, text, thoughtIds);
            }
            catch (Exception ex)
            {
                __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(LogText.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("U\u0005A", "èÂd\u001E¥WÙçv5"), new object[] { ex }), 6331);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return ThoughtIdsResults._xx_x__x__x__x_x_____xxx((List<string>)null);
            }
        }

        /// <summary>
        /// Has no date, tag or exclusion parameters. The id set always comes from
        /// __xx_x_x_xx__x__x__xx__x, and only the position, count, order, displacement and text
        /// shape the result.
        /// </summary>
        public ThoughtIdsResult ___xx_xxxx__xx__xx__(Consultation consultation, Guid thoughtId, int count, ThoughtsOrderByType orderBy, ThoughtDisplacementType displacement, string text)
        {
            if (!consultation._____xxxx_x__x_x_x__xxx)
            {
                return ThoughtIdsResults._x______xxxx______x__xx_();
            }

            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();
                thoughtIds = __xx_x_x_xx__x__x__xx__x(consultation);
                // The set from the session helper goes to the shared builder exactly as it was
                // returned.
                return _x_xx__x____xxx_xx_x__x(consultation, thoughtId, count, orderBy, displacement, text, thoughtIds);
            }
            catch (Exception ex)
            {
                __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(LogText.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("\u0011A\u0005", "Nû.ñ"), new object[] { ex }), 6353);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return ThoughtIdsResults._xx_x__x__x__x_x_____xxx((List<string>)null);
            }
        }
    }
}
