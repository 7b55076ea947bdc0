// Gap: what the search halves of WelreLio.Search.Indexing.LuceneSearcher (.2.cs: the search of a brain, of given
// thoughts and of the library; .3.cs: the paged search over brains, its access check and the search from a brain) use
// and no file declares under these names, with the members of the searcher contract that the brain client's base calls
// (010 ___x__x_x____xxxx__x_xxx.3.cs/.4.cs and _____xxx__x_x____x___x_.cs call them on WelreLio.ISearcher) and these
// halves implement. Built with the brain client, as the halves are. Behaviour from the readable copies of the halves
// (AccessControl/Indexing/DocumentArchiver.2.cs, Indexing/DocumentArchiver.3.cs's FilterDocuments, Retention/
// LuceneSearcher.3.cs) and from the searcher state (010 Searching/SearcherStateStatus.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lucene.Net.Documents;
using SearchResult = WelreLio.Search.SearchResult;
using SearchMode = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ThoughtSearchMode;

// Namespaces .2.cs imports, unused, that no file of the project declares: declared here, empty, so the imports resolve.
namespace WelreLio.__xx_xxxx_xx_________x { }
namespace WelreLio._x_x_x_xxxx_x_xxxxxxxx_ { }
namespace ___xxxxxx__x__xxx.__x_xxx_x_x_xx__xxxxxx.Extensions { }

namespace WelreLio
{
    public partial interface ISearcher
    {
        // The search of an open brain (.2.cs), as the base's searches and name counts call it.
        Task<WelreLio._xxxxxx__x_xxxxx__xxx__.SearchOutcome> SearchBrainAsync(string searchText, int maxResults, WelreLio.___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx brain, Action<List<SearchResult>> resultsCallback, CancellationTokenSource cancellationTokenSource, SearchMode searchMode = SearchMode.Standard, bool? includeForgotten = null);

        // The search of given thoughts of a brain (.2.cs), as the client's search of sources calls it.
        Task<WelreLio._xxxxxx__x_xxxxx__xxx__.SearchOutcome> SearchThoughtsAsync(string searchText, int maxResults, Guid brainId, List<Guid> thoughtIds, Action<List<SearchResult>> resultsCallback, CancellationTokenSource cancellationTokenSource, SearchMode searchMode = SearchMode.Standard, bool? includeForgotten = null);
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    // SearchResult of the readable searchers (010 Searching/SearchResult.cs, SearchOutcome of the readable copy): the hits a
    // search found and the log lines it wrote on the way.
    public class SearchOutcome
    {
        public List<SearchResult> Results { get; }

        public List<string> Messages { get; }

        public SearchOutcome(List<SearchResult> results, List<string> messages)
        {
            Results = results;
            Messages = messages;
        }
    }

    // IndexRecord of the readable copy: what .3.cs reads of a found document before the access check (the brain, the kind the
    // index stores, 2 for a thought; the source kind kept in the access-type field; the item, or for an attachment its owner;
    // the attachment).
    public class IndexRecord
    {
        public Guid BrainId { get; set; }

        public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ClientSearchableEntityKind Kind { get; set; }

        public WelreLio.Core.Model.Attachment.SourceKind SourceKind { get; set; }

        public Guid ItemId { get; set; }

        public Guid AttachmentId { get; set; }
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_
{
    // CalendarEvent as .2.cs reads an event hit (the readable 015 SearchFilters/BrainAccessSearchFilter.cs reads the same
    // members): a searchable entity of the brain with the thought or link it hangs on. Declared by no built file (the
    // core's WelreLio.Core.Entities.CalendarEvent keeps a copy source, not the item it hangs on).
    public class BrainCalendarEvent : ISearchableEntity
    {
        public Guid Id { get; set; }

        public Guid BrainId { get; set; }

        public string Name { get; set; }

        public Guid? SourceId { get; set; }

        public EventSourceKind SourceType { get; set; }

        public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType SearchableEntityType => WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.CalendarEvent;

        public string NameForSearch => Name;

        public string NameForSearchSort => Name;

        // SourceKind: what the event hangs on (the value .2.cs names).
        public enum EventSourceKind
        {
            Thought,
        }
    }
}

namespace WelreLio.Search.Indexing
{
    public partial class LuceneSearcher
    {
        // The access filter .3.cs hands each batch of index records to (accessFilter of the readable copy, whose constructor
        // takes it as the other copies of the class do): the filter contract the registration binds. A searcher made with
        // the index folder only has none.
        WelreLio.ISearchResultAccessControlFilter _accessFilter;

        public LuceneSearcher(string indexPath, WelreLio.ISearchResultAccessControlFilter accessFilter) : this(indexPath)
        {
            _accessFilter = accessFilter;
        }

        // The halves pass their search mode where the built query half takes its scope: by number (Standard = Undefined,
        // ThoughtsOnly = All, ThoughtNamesOnly = Name), the order both enums are written in.
        List<Document> SearchDocuments(string query, int maxResults, Guid? scopeId, List<Guid> includedIds, List<Guid> excludedIds, ref Lucene.Net.Search.ScoreDoc exactMethodAfter, ref Lucene.Net.Search.ScoreDoc exactNameAfter, ref Lucene.Net.Search.ScoreDoc exactContentAfter, ref Lucene.Net.Search.ScoreDoc exactDateAfter, ref Lucene.Net.Search.ScoreDoc methodAfter, ref Lucene.Net.Search.ScoreDoc nameAfter, ref Lucene.Net.Search.ScoreDoc contentAfter, ref Lucene.Net.Search.ScoreDoc dateAfter, List<string> filters, SearchMode searchMode, bool rawQuery, CancellationTokenSource cancellation, Action<List<Document>> onResults)
        {
            return SearchDocuments(query, maxResults, scopeId, includedIds, excludedIds, ref exactMethodAfter, ref exactNameAfter, ref exactContentAfter, ref exactDateAfter,
                ref methodAfter, ref nameAfter, ref contentAfter, ref dateAfter, filters, (WelreLio.Core.Search.SearchScope)(int)searchMode, rawQuery, cancellation, onResults);
        }

        // The searcher state that counts failed searches (010 Searching/SearcherStateStatus.cs); the readable contract hands
        // it over with SetStatus, which no file calls here, so it stays unset and each search's confirmation skips it.
        WelreLio.Searching.SearcherStateStatus _searcherState;

        // isAborted of the readable copy: a disposed searcher answers no search.
        bool IsAborted => _disposed;

        // The two passes over other brains (given thoughts, the library) that the readable copy can skip (skipSecondPass,
        // skipFallbackPass); no file switches them off.
        bool _skipSecondPass;

        bool _skipFallbackPass;

        // How many hits go to the access check and to the caller at once (value chosen here).
        const int BatchSize = 20;

        // FilterNewDocuments: the documents not yet among the results, each once (by the item id the index stores).
        static List<Document> FilterNewDocuments(List<SearchResult> results, List<Document> documents)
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
        internal static class SearchLimits
        {
            public const int ____x__x_______xx_xx_x = 50;
        }

        // The relevance order of a batch of results: those whose shown name is the query itself (quotes aside) first,
        // as the query half keeps exact matches at the top of its documents.
        class ExactNameFirstComparer : IComparer<SearchResult>
        {
            readonly string query;

            public ExactNameFirstComparer(string query)
            {
                this.query = query.Trim().Trim('"');
            }

            public int Compare(SearchResult x, SearchResult y) => Rank(x).CompareTo(Rank(y));

            int Rank(SearchResult result) => string.Equals(result.Name ?? result.Text, query, StringComparison.OrdinalIgnoreCase) ? 0 : 1;
        }
    }

    // The built search result under the makers' names the halves call: FromIndexRecord (a record the access filter let
    // through, as the built FromRecord), ForAttachment and ForNamedAttachment with the owner first (the built makers take
    // the id first; the attachment's source kind passes by number to the result's).
    public static class SearchResultSearcherNames
    {
        extension(SearchResult)
        {
            public static SearchResult FromHitRecord(WelreLio.Search.SearchHitRecord record) => SearchResult.FromRecord(record);

            public static SearchResult FromAttachment(Guid ownerId, Guid id, WelreLio.Core.Model.Attachment.SourceKind sourceType) =>
                SearchResult.ForAttachment(id, ownerId, (WelreLio.Search.Model.Attachment.SourceKind)(int)sourceType);

            public static SearchResult FromNamedAttachment(Guid ownerId, string name, Guid id, WelreLio.Core.Model.Attachment.SourceKind sourceType) =>
                SearchResult.ForNamedAttachment(id, name, ownerId, (WelreLio.Search.Model.Attachment.SourceKind)(int)sourceType);
        }
    }

    // GetCalendarEvent of the brain client base, as .2.cs looks up an event hit: the brain database the base opens
    // (010 BrainClientGaps.cs) keeps no calendar events (no table of them), so no event is found and the hit is left out.
    public static class BrainCalendarEventNames
    {
        extension(WelreLio.___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx brain)
        {
            public (WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.BrainCalendarEvent CalendarEvent, string Error) GetCalendarEvent(Guid id) =>
                (null, "No calendar event " + id);
        }
    }

    public static class SearcherStateNames
    {
        // ConfirmRecovery: a search running again after the state's reset confirms the searcher has recovered (no other
        // file calls it).
        public static void ConfirmRecovery(this WelreLio.Searching.SearcherStateStatus status) => status.ConfirmRecovery();
    }
}
