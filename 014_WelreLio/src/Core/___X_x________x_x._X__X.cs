/*
 * Search entry points that gather a set of thought ids for one category (types, tags, forgotten
 * thoughts, translations or concepts) and pass it to BuildSearchResult with the file id, result
 * limit, search type, scope and text. Each public method first checks that the session is ready
 * and returns a NotReady result if it is not. The date-aware methods take a date-filtered set only
 * when the mode is not STRING_ONLY and at least one bound differs from DateTime.MinValue;
 * otherwise they take the whole category. The private helpers get a BrainDataConnection from the
 * connections field inside a using block, so it is disposed when the helper returns. Errors are
 * logged with a numeric code and rethrown only while a debugger is attached; otherwise public
 * methods return a Failure result and helpers return null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Results;

namespace WelreLio.Core
{

  public partial class ThoughtSearch
  {

    /// <summary>
    /// Builds a search over type thoughts; p_masterSet is passed on only when the date branch runs.
    /// </summary>
    public SearchResult SearchTypes(DRTS p_drts, Guid p_fileid, DateTime p_frtime, DateTime p_totime, SearchMode p_searchMode, int p_maxResults,

      SearchType p_searchType, SearchScope p_searchScope, string p_searchText, HashSet<Guid> p_masterSet)
    {
      // Make sure we're initialized.
      if (!p_drts.IsReady)
      {
        return ResultFactory<SearchResult>.NotReady();
      }

      try
      {
        // Starts empty; the date branch replaces it and the other branch fills it.
        var boolTagHash_Res = new HashSet<Guid>();

        // A single bound is enough to count as a range: with p_frtime set and p_totime left at
        // DateTime.MinValue, the date search still runs. STRING_ONLY always skips date filtering.
        if (p_searchMode != SearchMode.STRING_ONLY && (p_frtime != DateTime.MinValue || p_totime != DateTime.MinValue))
        {
          boolTagHash_Res = SearchByDate(p_drts, p_frtime, p_totime, p_searchMode, SearchLocation.Types, p_masterSet);
        }
        else
        {
          // Without a date range every type thought id is added and p_masterSet is ignored; the
          // HashSet drops repeated ids.
          foreach (Thought n in GetTypeThoughts(p_drts).Thoughts)
          {
            boolTagHash_Res.Add(n.Id);
          }
        }

        return BuildSearchResult(p_drts, p_fileid, p_maxResults, p_searchType, p_searchScope, p_searchText, boolTagHash_Res);
      }
      catch (Exception xEx_1)
      {
        // The numeric code identifies which search failed in the log.
        logger.ShowAndLog(string.Format("{0}", new object[] {xEx_1}), 6079);
        if (Debugger.IsAttached)
        {
          // A bare throw keeps the original stack trace while debugging.
          throw;
        }
        // Outside a debugger the caller gets a Failure result with no message list rather than an
        // exception.
        return ResultFactory<SearchResult>.Failure((List<string>)null);
      }
    }

    /// <summary>
    /// Same flow as SearchTypes, but the date search uses SearchLocation.Tags and the fallback
    /// collects the tag thoughts.
    /// </summary>
    public SearchResult SearchTags(DRTS p_drts, Guid p_fileid, DateTime p_frtime, DateTime p_totime, SearchMode p_searchMode, int p_maxResults,

      SearchType p_searchType, SearchScope p_searchScope, string p_searchText, HashSet<Guid> p_masterSet)
    {
      // Make sure we're initialized.
      if (!p_drts.IsReady)
      {
        return ResultFactory<SearchResult>.NotReady();
      }

      try
      {
        var boolTagHash_Res = new HashSet<Guid>();

        if (p_searchMode != SearchMode.STRING_ONLY && (p_frtime != DateTime.MinValue || p_totime != DateTime.MinValue))
        {
          boolTagHash_Res = SearchByDate(p_drts, p_frtime, p_totime, p_searchMode, SearchLocation.Tags, p_masterSet);
        }
        else
        {
          // As for types, the full tag set is used when there is no date range, without applying
          // p_masterSet.
          foreach (Thought n in GetTagThoughts(p_drts).Thoughts)
          {
            boolTagHash_Res.Add(n.Id);
          }
        }

        return BuildSearchResult(p_drts, p_fileid, p_maxResults, p_searchType, p_searchScope, p_searchText, boolTagHash_Res);
      }
      catch (Exception xEx_1)
      {
        logger.ShowAndLog(string.Format("{0}", new object[] {xEx_1}), 6108);
        if (Debugger.IsAttached)
        {
          throw;
        }
        return ResultFactory<SearchResult>.Failure((List<string>)null);
      }
    }

    /// <summary>
    /// Same flow again, limited to forgotten thoughts.
    /// </summary>
    public SearchResult SearchForgotten(DRTS p_drts, Guid p_fileid, DateTime p_frtime, DateTime p_totime, SearchMode p_searchMode, int p_maxResults,

      SearchType p_searchType, SearchScope p_searchScope, string p_searchText, HashSet<Guid> p_masterSet)
    {
      // Make sure we're initialized.
      if (!p_drts.IsReady)
      {
        return ResultFactory<SearchResult>.NotReady();
      }

      try
      {
        var boolTagHash_Res = new HashSet<Guid>();

        if (p_searchMode != SearchMode.STRING_ONLY && (p_frtime != DateTime.MinValue || p_totime != DateTime.MinValue))
        {
          boolTagHash_Res = SearchByDate(p_drts, p_frtime, p_totime, p_searchMode, SearchLocation.OnlyForgotten, p_masterSet);
        }
        else
        {
          // Without a date range the forgotten ids come back from GetForgottenThoughtIds as a
          // ready set and replace the empty one.
          boolTagHash_Res = GetForgottenThoughtIds(p_drts);
        }

        return BuildSearchResult(p_drts, p_fileid, p_maxResults, p_searchType, p_searchScope, p_searchText, boolTagHash_Res);
      }
      catch (Exception xEx_1)
      {
        logger.ShowAndLog(string.Format("{0}", new object[] {xEx_1}), 6135);
        if (Debugger.IsAttached)
        {
          throw;
        }
        return ResultFactory<SearchResult>.Failure((List<string>)null);
      }
    }

    /// <summary>
    /// Starts from the translation search set and, when a date range applies, keeps only the ids
    /// also found by a date search over not-forgotten thoughts. Example: translations {A, B, C} and
    /// dated results {B, C, D} give {B, C}.
    /// </summary>
    private HashSet<Guid> SearchTranslationThoughts(DRTS p_Session, DateTime frtime, DateTime totime, SearchMode searchWhat, HashSet<Guid> subSet)
    {
      using (BrainDataConnection str = this.connections.OpenIfNoTransactionActiveAndReturnConnection(p_Session))
      {
        try
        {
          HashSet<Guid> set = str.TranslationSearchThoughts();
          // This repeats the public methods' range test, so calls with both bounds at
          // DateTime.MinValue or with STRING_ONLY return the translation set unfiltered.
          if (searchWhat != SearchMode.STRING_ONLY && (frtime != DateTime.MinValue || totime != DateTime.MinValue))
          {
            HashSet<Guid> set2 = this.SearchByDate(p_Session, frtime, totime, searchWhat, SearchLocation.OnlyNotForgotten, subSet);
            // IntersectWith changes set in place, and that same set is returned.
            set.IntersectWith(set2);
          }
          return set;
        }
        catch (Exception xEx_3)
        {
          logger.ShowAndLog(string.Format("{0}", new object[] {xEx_3}), 6154);
          if (Debugger.IsAttached)
          {
            throw;
          }
          // Returns null, not an empty set, so the caller passes null on to BuildSearchResult.
          return null;
        }
      }
    }

    /// <summary>
    /// Both branches use SearchTranslationThoughts, which applies the date filter itself.
    /// </summary>
    public SearchResult SearchTranslations(DRTS p_drts, Guid p_fileid, DateTime p_frtime, DateTime p_totime, SearchMode p_searchMode, int p_maxResults,

      SearchType p_searchType, SearchScope p_searchScope, string p_searchText, HashSet<Guid> p_masterSet)
    {
      // Make sure we're initialized.
      if (!p_drts.IsReady)
      {
        return ResultFactory<SearchResult>.NotReady();
      }

      try
      {
        var boolTagHash_Res = new HashSet<Guid>();

        if (p_searchMode != SearchMode.STRING_ONLY && (p_frtime != DateTime.MinValue || p_totime != DateTime.MinValue))
        {
          boolTagHash_Res = SearchTranslationThoughts(p_drts, p_frtime, p_totime, p_searchMode, p_masterSet);
        }
        else
        {
          // MinValue bounds with SearchMode.ALL fail the helper's range test, so the full
          // translation search set comes back.
          boolTagHash_Res = SearchTranslationThoughts(p_drts, DateTime.MinValue, DateTime.MinValue, SearchMode.ALL, p_masterSet);
        }

        return BuildSearchResult(p_drts, p_fileid, p_maxResults, p_searchType, p_searchScope, p_searchText, boolTagHash_Res);
      }
      catch (Exception xEx_1)
      {
        logger.ShowAndLog(string.Format("{0}", new object[] {xEx_1}), 6182);
        if (Debugger.IsAttached)
        {
          throw;
        }
        return ResultFactory<SearchResult>.Failure((List<string>)null);
      }
    }

    /// <summary>
    /// Passes the bounds and mode straight to ConceptSearch; unlike translations, no intersection
    /// is done here.
    /// </summary>
    private HashSet<Guid> SearchConceptThoughts(DRTS p_Session, DateTime frtime, DateTime totime, SearchMode searchWhat)
    {
      using (BrainDataConnection str = this.connections.OpenIfNoTransactionActiveAndReturnConnection(p_Session))
      {
        try
        {
          return str.ConceptSearch(frtime, totime, searchWhat);
        }
        catch (Exception xEx_1)
        {
          logger.ShowAndLog(string.Format("{0}", new object[] {xEx_1}), 6196);
          if (Debugger.IsAttached)
          {
            throw;
          }
          return null;
        }
      }
    }

    private HashSet<Guid> GetAllTranslationThoughts(DRTS p_Session)
    {
      using (BrainDataConnection str = this.connections.OpenIfNoTransactionActiveAndReturnConnection(p_Session))
      {
        try
        {
          return str.AllTranslationThoughts();
        }
        catch (Exception xEx_1)
        {
          logger.ShowAndLog(string.Format("{0}", new object[] {xEx_1}), 6211);
          if (Debugger.IsAttached)
          {
            throw;
          }
          return null;
        }
      }
    }

    /// <summary>
    /// Unlike the other date-aware searches, this one takes no master set.
    /// </summary>
    public SearchResult SearchConcepts(DRTS p_drts, Guid p_fileid, DateTime p_frtime, DateTime p_totime, SearchMode p_searchMode, int p_maxResults,

      SearchType p_searchType, SearchScope p_searchScope, string p_searchText)
    {
      // Make sure we're initialized.
      if (!p_drts.IsReady)
      {
        return ResultFactory<SearchResult>.NotReady();
      }

      try
      {
        var boolTagHash_Res = new HashSet<Guid>();

        if (p_searchMode != SearchMode.STRING_ONLY && (p_frtime != DateTime.MinValue || p_totime != DateTime.MinValue))
        {
          boolTagHash_Res = SearchConceptThoughts(p_drts, p_frtime, p_totime, p_searchMode);
        }
        else
        {
          // Asks ConceptSearch for the case with no range by giving both bounds as
          // DateTime.MinValue and SearchMode.ALL, the values the range test treats as "no range".
          boolTagHash_Res = SearchConceptThoughts(p_drts, DateTime.MinValue, DateTime.MinValue, SearchMode.ALL);
        }

        return BuildSearchResult(p_drts, p_fileid, p_maxResults, p_searchType, p_searchScope, p_searchText, boolTagHash_Res);
      }
      catch (Exception xEx_1)
      {
        logger.ShowAndLog(string.Format("{0}", new object[] {xEx_1}), 6240);
        if (Debugger.IsAttached)
        {
          throw;
        }
        return ResultFactory<SearchResult>.Failure((List<string>)null);
      }
    }

    /// <summary>
    /// Has no date parameters; it builds the result from AllTranslationThoughts, a different
    /// connection call from the TranslationSearchThoughts set used by SearchTranslations.
    /// </summary>
    public SearchResult GetAllTranslations(DRTS p_drts, Guid p_fileid, int p_maxResults, SearchType p_searchType, SearchScope p_searchScope, string p_searchText)
    {
      // Make sure we're initialized.
      if (!p_drts.IsReady)
      {
        return ResultFactory<SearchResult>.NotReady();
      }


      try
      {
        // This may be null if the helper caught an exception outside a debugger.
        var retval = GetAllTranslationThoughts(p_drts);

        return BuildSearchResult(p_drts, p_fileid, p_maxResults, p_searchType, p_searchScope, p_searchText, retval);
      }
      catch (Exception xEx_1)
      {
        // Logged with its own code, apart from the helper's failure code.
        logger.ShowAndLog(string.Format("{0}", new object[] {xEx_1}), 6262);
        if (Debugger.IsAttached)
        {
          throw;
        }
        return ResultFactory<SearchResult>.Failure((List<string>)null);
      }
    }


  }
}
