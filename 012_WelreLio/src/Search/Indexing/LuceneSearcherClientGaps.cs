// Gap: the searcher contract's members that the brain client and its base call (010 ___xxxx____x___x___xx_x_/
// _____xxx__x_x____x___x_.cs, ___x__x_x____xxxx__x_xxx.3.cs/.4.cs), on the built WelreLio.Search.Indexing.LuceneSearcher.
// - _x_xx_xxx___xx_x_xxxx_x (NormalizeQuery of the readable 010 Searching/ISearcher.cs) stands in no searcher under this
//   name: its copies (012 __x_xxx____x_xxx___xx__x/.../__xxx_xxxxxxx__xx_x___.3.cs as __xxx_xx____xxxxxx__x__x, Retention/
//   LuceneSearcher.2.cs as EscapeTerm with quote) put a backslash before each query special character and wrap the text
//   in the query's quote marks (hidden literals, taken as the Retention copy gives them); the special characters are those
//   of the copy's character set (012 __x_x_x_x____xxx_x_xxx/__xxx_xxxxxxx__xx_x___.cs).
// - The search of a brain (_xx_xx___x_xxx__xx__xx_x) and of given thoughts (__xxx__x_x_x__x_x__x), declared with the
//   searcher halves' outcome in LuceneSearcherSearchGaps.cs beside the halves, are held by the halves
//   (__xx_xx_xxxx___xxx_x_x__/___xxx_____xx_xx_xx_xx_x/_xx_xx_xxxxx______x_xx_.2.cs/.3.cs), which stay out (their paged
//   search goes through an access-control filter declared nowhere, 012 part.props). Until they come in, these two hand on
//   to the built query half's SearchDocuments: the brain's own index (its scope), or the given thoughts; each hit a thought
//   (the kind the documents half stores, 2), resolved through the brain as .2.cs does (forgotten ones left out unless
//   asked), or for given thoughts made from the name the index stores. Both go when the halves come in.
// - The halves' search mode passes to SearchDocuments' scope by number (Standard = Undefined: the steps over name, content
//   and date; ThoughtsOnly = All; ThoughtNamesOnly = Name), the order both enums are written in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using SearchResult = WelreLio.Search.SearchResult;
using SearchMode = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x___xx___xx__________x;
using SearchOutcome = WelreLio._xxxxxx__x_xxxxx__xxx__.__xx____xxx_x_xx_x;

namespace WelreLio
{
    public partial interface ISearcher
    {
        string _x_xx_xxx___xx_x_xxxx_x(string query);
    }
}

namespace WelreLio.Search.Indexing
{
    public partial class LuceneSearcher
    {
        static readonly HashSet<char> QuerySpecialCharacters = ['+', '-', '&', '|', '!', '(', ')', '{', '}', '[', ']', '^', '~', '*', '?', ':', '"', '\\', '/', '=', '<', '>'];

        public string _x_xx_xxx___xx_x_xxxx_x(string query)
        {
            var escaped = new StringBuilder();
            foreach (var character in query)
            {
                if (QuerySpecialCharacters.Contains(character))
                    escaped.Append('\\');
                escaped.Append(character);
            }
            return DecodeString("\u000F", "\u0089K,,lb\u0017BgcQmþ#I\u0012") + escaped + DecodeString("\u0012", "");
        }

        public Task<SearchOutcome> _xx_xx___x_xxx__xx__xx_x(string searchText, int maxResults, WelreLio.___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx brain, Action<List<SearchResult>> resultsCallback, CancellationTokenSource cancellationTokenSource, SearchMode searchMode = SearchMode.Standard, bool? includeForgotten = null)
        {
            var excludeForgotten = includeForgotten == null ? !brain._x___xxxxxxxxxx_x_xx_xxx : !includeForgotten.Value;
            return Task.FromResult(SearchThoughts(searchText, maxResults, brain._x_x___xx_xx_xx_xxxx__, null, searchMode, resultsCallback, cancellationTokenSource, document =>
            {
                var thought = brain._xxxxxxx___x_x_xx___xx__(new Guid(document.Get(IdField))).Thought;
                return thought == null || (excludeForgotten && thought.ForgottenDateTime != null) ? null : SearchResult.FromEntity(thought);
            }));
        }

        public Task<SearchOutcome> __xxx__x_x_x__x_x__x(string searchText, int maxResults, Guid brainId, List<Guid> thoughtIds, Action<List<SearchResult>> resultsCallback, CancellationTokenSource cancellationTokenSource, SearchMode searchMode = SearchMode.Standard, bool? includeForgotten = null)
        {
            if (thoughtIds == null || thoughtIds.Count == 0)
                return Task.FromResult(new SearchOutcome(new List<SearchResult>(), new List<string>()));
            return Task.FromResult(SearchThoughts(searchText, maxResults, null, thoughtIds, searchMode, resultsCallback, cancellationTokenSource, document =>
                SearchResult.FromRecord(new SearchHitRecord
                {
                    Id = new Guid(document.Get(IdField)),
                    Name = document.Get(NameField),
                    EntityType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.Thought,
                    Kind = WelreLio.Search.Model.SearchResultKind.Entity,
                })));
        }

        SearchOutcome SearchThoughts(string searchText, int maxResults, Guid? scopeId, List<Guid> includedIds, SearchMode searchMode, Action<List<SearchResult>> resultsCallback, CancellationTokenSource cancellationTokenSource, Func<Document, SearchResult> toResult)
        {
            var results = new List<SearchResult>();
            var logMessages = new List<string>();
            ScoreDoc exactMethodAfter = null, exactNameAfter = null, exactContentAfter = null, exactDateAfter = null;
            ScoreDoc methodAfter = null, nameAfter = null, contentAfter = null, dateAfter = null;
            SearchDocuments(searchText, maxResults, scopeId, includedIds, null, ref exactMethodAfter, ref exactNameAfter, ref exactContentAfter, ref exactDateAfter,
                ref methodAfter, ref nameAfter, ref contentAfter, ref dateAfter, null, (WelreLio.Core.Search.SearchScope)(int)searchMode, false, cancellationTokenSource, documents =>
                {
                    var batch = new List<SearchResult>();
                    foreach (var document in documents)
                    {
                        if (results.Count + batch.Count >= maxResults)
                            break;
                        if (document.Get(DocumentKindField) != "2" || results.Concat(batch).Any(result => result.Id.ToString() == document.Get(IdField)))
                            continue;
                        var result = toResult(document);
                        if (result != null)
                            batch.Add(result);
                    }
                    if (batch.Count > 0)
                    {
                        results.AddRange(batch);
                        resultsCallback?.Invoke(batch);
                    }
                });
            return new SearchOutcome(results, logMessages);
        }
    }
}
