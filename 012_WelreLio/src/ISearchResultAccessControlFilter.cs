namespace WelreLio
{
    /// <summary>
    /// The filter that search results pass through before they are shown, registered by the
    /// desktop front end. The searcher's paged search (Search/Indexing: LuceneSearcher.3.cs) hands it each batch
    /// of index records and turns what it lets through into results (FilterResults of the readable filters, 015
    /// SearchFilters/BrainAccessSearchFilter.cs, on the records: brain, kind, item and attachment).
    /// </summary>
    public interface ISearchResultAccessControlFilter
    {
        System.Collections.Generic.List<WelreLio.Search.SearchHitRecord> _xx_x_xxxx__x_x_xxxx_xxx(System.Guid userId, System.Collections.Generic.List<WelreLio._xxxxxx__x_xxxxx__xxx__.IndexRecord> records,
            ref System.Collections.Generic.Dictionary<System.Guid, int> resultCountPerBrain, int maxResults, System.Threading.CancellationTokenSource cancellation, bool? includeForgotten = null)
        {
            // A filter that knows no brain of the user lets nothing through, as BrainAccessSearchFilter skips a brain
            // missing from the user's brains; the registered filter (Search/SearchResultAccessControlFilterGaps.cs) knows them.
            return new System.Collections.Generic.List<WelreLio.Search.SearchHitRecord>();
        }
    }
}
