/*
 * Builds reports over the thoughts of a loaded BrainSession. Each public Report method first
 * rejects an unloaded session with a NotLoaded result. It then gathers a set of thought ids from
 * one source (types, tags, forgotten, not forgotten, a date range or flagged) and passes that set,
 * with the caller's thought id, result limit, sort order, layout and filter text, to BuildReport.
 * A date filter is applied only when the filter is not None and at least one of the two dates
 * differs from DateTime.MinValue. Errors are logged and become a failed result, but with a
 * debugger attached they are rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WelreLio.Common.Logging;
using WelreLio.Engine.Data;
using WelreLio.Engine.Model;
using WelreLio.Engine.Results;

namespace WelreLio.Engine
{
    public partial class BrainReports
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string Unscramble(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Reports on type thoughts. The excludedIds set reaches only the dated lookup; the undated
        /// branch adds every thought returned by GetTypes.
        /// </summary>
        public ReportResult ReportTypes(BrainSession brain, Guid thoughtId, DateTime startDate, DateTime endDate, DateFilter dateFilter, int maxResults, ReportSortOrder sortOrder, ReportLayout layout, string filterText, HashSet<Guid> excludedIds)
        {
            if (!brain.IsLoaded)
            {
                return Result<ReportResult>.NotLoaded();
            }
            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();
                // Both parts must hold for dated filtering. For example, Modified with startDate
                // MinValue and endDate set takes the dated branch, while Modified with both dates
                // MinValue, or None with any dates, takes the undated branch.
                if (dateFilter != DateFilter.None && (!DateTime.MinValue.Equals(startDate) || !DateTime.MinValue.Equals(endDate)))
                {
                    thoughtIds = GetThoughtIdsByDate(brain, startDate, endDate, dateFilter, ThoughtScope.Types, excludedIds);
                }
                else
                {
                    foreach (Thought thought in GetTypes(brain).Thoughts)
                    {
                        thoughtIds.Add(thought.Id);
                    }
                }
                return BuildReport(brain, thoughtId, maxResults, sortOrder, layout, filterText, thoughtIds);
            }
            catch (Exception ex)
            {
                // The bare throw below keeps the original stack trace, so a debugging session
                // stops on the real fault instead of getting a failed result.
                _xx_____x__x_x____x_x_.LogError(LogText.Format(Unscramble("¸ú¬", ""), new object[] { ex }), 6158);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                // The failure carries a null message list, so callers get no error text beyond the
                // logged entry.
                return Result<ReportResult>.Failure((List<string>)null);
            }
        }

        /// <summary>
        /// Same flow as ReportTypes, but it draws on tag thoughts through GetTags and asks the
        /// dated lookup for the Tags scope.
        /// </summary>
        public ReportResult ReportTags(BrainSession brain, Guid thoughtId, DateTime startDate, DateTime endDate, DateFilter dateFilter, int maxResults, ReportSortOrder sortOrder, ReportLayout layout, string filterText, HashSet<Guid> excludedIds)
        {
            if (!brain.IsLoaded)
            {
                return Result<ReportResult>.NotLoaded();
            }
            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();
                if (dateFilter != DateFilter.None && (!DateTime.MinValue.Equals(startDate) || !DateTime.MinValue.Equals(endDate)))
                {
                    thoughtIds = GetThoughtIdsByDate(brain, startDate, endDate, dateFilter, ThoughtScope.Tags, excludedIds);
                }
                else
                {
                    foreach (Thought thought in GetTags(brain).Thoughts)
                    {
                        thoughtIds.Add(thought.Id);
                    }
                }
                return BuildReport(brain, thoughtId, maxResults, sortOrder, layout, filterText, thoughtIds);
            }
            catch (Exception ex)
            {
                _xx_____x__x_x____x_x_.LogError(LogText.Format(Unscramble("\u008DÍx", "`S\u0095\u00ADx\u0089"), new object[] { ex }), 6187);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return Result<ReportResult>.Failure((List<string>)null);
            }
        }

        /// <summary>
        /// Reports on forgotten thoughts. A dated request uses the OnlyForgotten scope with the
        /// exclusions; an undated one takes the set from GetForgottenThoughtIds without any
        /// exclusions.
        /// </summary>
        public ReportResult ReportForgotten(BrainSession brain, Guid thoughtId, DateTime startDate, DateTime endDate, DateFilter dateFilter, int maxResults, ReportSortOrder sortOrder, ReportLayout layout, string filterText, HashSet<Guid> excludedIds)
        {
            if (!brain.IsLoaded)
            {
                return Result<ReportResult>.NotLoaded();
            }
            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();
                if (dateFilter != DateFilter.None && (!DateTime.MinValue.Equals(startDate) || !DateTime.MinValue.Equals(endDate)))
                {
                    thoughtIds = GetThoughtIdsByDate(brain, startDate, endDate, dateFilter, ThoughtScope.OnlyForgotten, excludedIds);
                }
                else
                {
                    thoughtIds = GetForgottenThoughtIds(brain);
                }
                return BuildReport(brain, thoughtId, maxResults, sortOrder, layout, filterText, thoughtIds);
            }
            catch (Exception ex)
            {
                _xx_____x__x_x____x_x_.LogError(LogText.Format(Unscramble("R\0J", "ÐyãúMçØAc\u0018"), new object[] { ex }), 6214);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return Result<ReportResult>.Failure((List<string>)null);
            }
        }

        /// <summary>
        /// Starts from every thought id in the brain and, for a dated request, keeps only those
        /// that the OnlyNotForgotten dated lookup also returns. Returns null if reading fails
        /// outside a debugger.
        /// </summary>
        private HashSet<Guid> GetNotForgottenThoughtIds(BrainSession brain, DateTime startDate, DateTime endDate, DateFilter dateFilter, HashSet<Guid> excludedIds)
        {
            // Open is called outside the try, so a failure to open is not logged here and goes to
            // the caller's catch instead. The using block disposes the connection on both the
            // return and the catch path.
            using (BrainDataConnection connection = _____xx_x_x_xxxx__xx__.Open(brain))
            {
                try
                {
                    HashSet<Guid> thoughtIds = connection.GetAllThoughtIds();
                    if (dateFilter != DateFilter.None)
                    {
                        // With both dates at MinValue this test fails, so no intersection happens
                        // and the full id set from GetAllThoughtIds is returned unchanged.
                        if (!DateTime.MinValue.Equals(startDate) || !DateTime.MinValue.Equals(endDate))
                        {
                            HashSet<Guid> datedIds = GetThoughtIdsByDate(brain, startDate, endDate, dateFilter, ThoughtScope.OnlyNotForgotten, excludedIds);
                            // IntersectWith works on thoughtIds in place, so only ids found in
                            // both sets remain.
                            thoughtIds.IntersectWith(datedIds);
                        }
                    }
                    return thoughtIds;
                }
                catch (Exception ex)
                {
                    _xx_____x__x_x____x_x_.LogError(LogText.Format(Unscramble("\u00856p", ""), new object[] { ex }), 6233);
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }
                    // Callers get null instead of a set here; none of them in this class checks
                    // for null before passing the result on.
                    return null;
                }
            }
        }

        /// <summary>
        /// Reports on thoughts that are not forgotten. Both branches call GetNotForgottenThoughtIds
        /// and differ only in the date arguments they pass.
        /// </summary>
        public ReportResult ReportNotForgotten(BrainSession brain, Guid thoughtId, DateTime startDate, DateTime endDate, DateFilter dateFilter, int maxResults, ReportSortOrder sortOrder, ReportLayout layout, string filterText, HashSet<Guid> excludedIds)
        {
            if (!brain.IsLoaded)
            {
                return Result<ReportResult>.NotLoaded();
            }
            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();
                if (dateFilter != DateFilter.None && (!DateTime.MinValue.Equals(startDate) || !DateTime.MinValue.Equals(endDate)))
                {
                    thoughtIds = GetNotForgottenThoughtIds(brain, startDate, endDate, dateFilter, excludedIds);
                }
                else
                {
                    // With MinValue for both dates and DateFilter.Modified,
                    // GetNotForgottenThoughtIds passes its DateFilter.None check but fails its
                    // date check, so it returns GetAllThoughtIds as is and excludedIds is not
                    // used.
                    thoughtIds = GetNotForgottenThoughtIds(brain, DateTime.MinValue, DateTime.MinValue, DateFilter.Modified, excludedIds);
                }
                return BuildReport(brain, thoughtId, maxResults, sortOrder, layout, filterText, thoughtIds);
            }
            catch (Exception ex)
            {
                _xx_____x__x_x____x_x_.LogError(LogText.Format(Unscramble("\u009DÝ\u0089", "²\u000B6òhYû\n"), new object[] { ex }), 6261);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return Result<ReportResult>.Failure((List<string>)null);
            }
        }

        /// <summary>
        /// Passes the range and filter kind straight to the connection and returns its set, or null
        /// after a logged failure outside a debugger.
        /// </summary>
        private HashSet<Guid> GetThoughtIdsInDateRange(BrainSession brain, DateTime startDate, DateTime endDate, DateFilter dateFilter)
        {
            using (BrainDataConnection connection = _____xx_x_x_xxxx__xx__.Open(brain))
            {
                try
                {
                    return connection.GetThoughtIdsInRange(startDate, endDate, dateFilter);
                }
                catch (Exception ex)
                {
                    _xx_____x__x_x____x_x_.LogError(LogText.Format(Unscramble("É\u0089½", ""), new object[] { ex }), 6275);
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the connection's set of flagged thought ids, or null after a logged failure
        /// outside a debugger. As with the other helpers, a failure in Open itself reaches the
        /// caller's catch.
        /// </summary>
        private HashSet<Guid> GetFlaggedThoughtIds(BrainSession brain)
        {
            using (BrainDataConnection connection = _____xx_x_x_xxxx__xx__.Open(brain))
            {
                try
                {
                    return connection.GetFlaggedThoughtIds();
                }
                catch (Exception ex)
                {
                    _xx_____x__x_x____x_x_.LogError(LogText.Format(Unscramble(",n\u0018", "î\u0017^òø\u008F9"), new object[] { ex }), 6290);
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Reports on thoughts in a date range. Unlike the scoped reports, it takes no exclusion
        /// set and applies no scope.
        /// </summary>
        public ReportResult ReportByDate(BrainSession brain, Guid thoughtId, DateTime startDate, DateTime endDate, DateFilter dateFilter, int maxResults, ReportSortOrder sortOrder, ReportLayout layout, string filterText)
        {
            if (!brain.IsLoaded)
            {
                return Result<ReportResult>.NotLoaded();
            }
            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();
                if (dateFilter != DateFilter.None && (!DateTime.MinValue.Equals(startDate) || !DateTime.MinValue.Equals(endDate)))
                {
                    thoughtIds = GetThoughtIdsInDateRange(brain, startDate, endDate, dateFilter);
                }
                else
                {
                    // The undated case still goes to GetThoughtIdsInRange, with both dates at
                    // MinValue and the Modified filter. What the connection returns for that range
                    // decides which thoughts appear.
                    thoughtIds = GetThoughtIdsInDateRange(brain, DateTime.MinValue, DateTime.MinValue, DateFilter.Modified);
                }
                return BuildReport(brain, thoughtId, maxResults, sortOrder, layout, filterText, thoughtIds);
            }
            catch (Exception ex)
            {
                _xx_____x__x_x____x_x_.LogError(LogText.Format(Unscramble("ÿ»ï", "s©\u001EIõÖã"), new object[] { ex }), 6319);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return Result<ReportResult>.Failure((List<string>)null);
            }
        }

        /// <summary>
        /// Reports on flagged thoughts. It takes no date or exclusion arguments, so the flagged set
        /// is passed to BuildReport unfiltered.
        /// </summary>
        public ReportResult ReportFlagged(BrainSession brain, Guid thoughtId, int maxResults, ReportSortOrder sortOrder, ReportLayout layout, string filterText)
        {
            if (!brain.IsLoaded)
            {
                return Result<ReportResult>.NotLoaded();
            }
            try
            {
                HashSet<Guid> thoughtIds = new HashSet<Guid>();
                // This call replaces the empty set made on the line above, so only the flagged
                // lookup decides the contents, including a null after a logged failure.
                thoughtIds = GetFlaggedThoughtIds(brain);
                return BuildReport(brain, thoughtId, maxResults, sortOrder, layout, filterText, thoughtIds);
            }
            catch (Exception ex)
            {
                _xx_____x__x_x____x_x_.LogError(LogText.Format(Unscramble("p\"d", "a\u0006ÚÈ\u009C¨É`M"), new object[] { ex }), 6341);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return Result<ReportResult>.Failure((List<string>)null);
            }
        }
    }
}
