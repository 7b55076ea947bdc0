// Gap: what the search halves of WelreLio.Search.Indexing.LuceneSearcher (.2.cs: the search of a brain, of given
// thoughts and of the library; .3.cs: the paged search over brains, its access check and the search from a brain) use
// and no file declares under these names, with the members of the searcher contract that the brain client's base calls
// (010 ___x__x_x____xxxx__x_xxx.3.cs/.4.cs and _____xxx__x_x____x___x_.cs call them on WelreLio.ISearcher) and these
// halves implement. Built since session 15 with the brain client, before the halves (012 part.props); until they come
// in, the two contract members are held by Search/Indexing/LuceneSearcherClientGaps.cs. Behaviour from the readable copies of the halves
// (AccessControl/Indexing/DocumentArchiver.2.cs, Indexing/DocumentArchiver.3.cs's FilterDocuments, Retention/
// LuceneSearcher.3.cs) and from the searcher state (010 Searching/SearcherStateStatus.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lucene.Net.Documents;
using SearchResult = WelreLio.Search.SearchResult;
using SearchMode = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x___xx___xx__________x;

namespace WelreLio
{
    public partial interface ISearcher
    {
        // The search of an open brain (.2.cs), as the base's searches and name counts call it.
        Task<WelreLio._xxxxxx__x_xxxxx__xxx__.__xx____xxx_x_xx_x> _xx_xx___x_xxx__xx__xx_x(string searchText, int maxResults, WelreLio.___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx brain, Action<List<SearchResult>> resultsCallback, CancellationTokenSource cancellationTokenSource, SearchMode searchMode = SearchMode.Standard, bool? includeForgotten = null);

        // The search of given thoughts of a brain (.2.cs), as the client's search of sources calls it.
        Task<WelreLio._xxxxxx__x_xxxxx__xxx__.__xx____xxx_x_xx_x> __xxx__x_x_x__x_x__x(string searchText, int maxResults, Guid brainId, List<Guid> thoughtIds, Action<List<SearchResult>> resultsCallback, CancellationTokenSource cancellationTokenSource, SearchMode searchMode = SearchMode.Standard, bool? includeForgotten = null);
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    // SearchResult of the readable searchers (010 Searching/SearchResult.cs, SearchOutcome of the readable copy): the hits a
    // search found and the log lines it wrote on the way.
    public class __xx____xxx_x_xx_x
    {
        public List<SearchResult> ___xxxxxxx__xxx_xxx_x_x { get; }

        public List<string> _xx_xxxx_x____x__x_x__x { get; }

        public __xx____xxx_x_xx_x(List<SearchResult> results, List<string> messages)
        {
            ___xxxxxxx__xxx_xxx_x_x = results;
            _xx_xxxx_x____x__x_x__x = messages;
        }
    }

    // IndexRecord of the readable copy: what .3.cs reads of a found document before the access check (the brain, the kind the
    // index stores, 2 for a thought; the source kind kept in the access-type field; the item, or for an attachment its owner;
    // the attachment).
    public class __xxx_x_xx___xxx__xx____
    {
        public Guid _x___xx__xx__xxx_xxx___x { get; set; }

        public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx_xxxx_x_x___xx__xxxx __xx__x____xx_____xxx_ { get; set; }

        public WelreLio.Core.Model.Attachment.SourceKind __x_x_xx_xxxx_x_xxxx_x { get; set; }

        public Guid __xxxx____x_x_xx_x__xx_ { get; set; }

        public Guid _xx_x____x_x__xx_x__x___ { get; set; }
    }
}

namespace WelreLio.Search.Indexing
{
    public partial class LuceneSearcher
    {
        // The searcher state that counts failed searches (010 Searching/SearcherStateStatus.cs); the readable contract hands
        // it over with SetStatus, which no file calls here, so it stays unset and each search's confirmation skips it.
        WelreLio.Searching.SearcherStateStatus ___xx___xxx____x__x_x__x;

        // isAborted of the readable copy: a disposed searcher answers no search.
        bool _xx_xxxxxxx_xx___xxx => _disposed;

        // The two passes over other brains (given thoughts, the library) that the readable copy can skip (skipSecondPass,
        // skipFallbackPass); no file switches them off.
        bool _xxx______xxx_____x__xx_;

        bool ____x__xxx_xxxx_xx_x_xx_;

        // How many hits go to the access check and to the caller at once (value chosen here).
        const int ___x_xxxxx__xxxxxxx___xx = 20;

        // FilterNewDocuments: the documents not yet among the results, each once (by the item id the index stores).
        static List<Document> _x__xx____x_x_x___xx_xx_(List<SearchResult> results, List<Document> documents)
        {
            var knownIds = results.Select(result => result.Id).ToHashSet();
            var fresh = new List<Document>();
            foreach (var document in documents)
            {
                if (Guid.TryParse(document.Get(IdField), out var id) && knownIds.Add(id))
                {
                    fresh.Add(document);
                }
            }

            return fresh;
        }

        // SearchLimits: a brain whose hits reach this many is left out of the next pages (value chosen here).
        static class __x___xxx____xx_x__xxxx_
        {
            public const int ____x__x_______xx_xx_x = 50;
        }

        // The relevance order of a batch of results: those whose shown name is the query itself (quotes aside) first,
        // as the query half keeps exact matches at the top of its documents.
        class _xxx_xxx__x___x_xx_xxxx : IComparer<SearchResult>
        {
            readonly string query;

            public _xxx_xxx__x___x_xx_xxxx(string query)
            {
                this.query = query.Trim().Trim('"');
            }

            public int Compare(SearchResult x, SearchResult y) => Rank(x).CompareTo(Rank(y));

            int Rank(SearchResult result) => string.Equals(result.Name ?? result.Text, query, StringComparison.OrdinalIgnoreCase) ? 0 : 1;
        }
    }

    public static class SearcherStateNames
    {
        // ConfirmRecovery: a search running again after the state's reset confirms the searcher has recovered (no other
        // file calls it).
        public static void _x____x_x_x_x__xx___xxx(this WelreLio.Searching.SearcherStateStatus status) => status.ConfirmRecovery();
    }
}
