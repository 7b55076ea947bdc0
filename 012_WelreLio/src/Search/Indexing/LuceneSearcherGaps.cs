// Gap: what the halves of WelreLio.Search.Indexing.LuceneSearcher (LuceneSearcher.2.cs: the query passes; the documents
// written, committed and deleted: __xx_xx_xxxx___xxx_x_x__/___xxx_____xx_xx_xx_xx_x/LuceneSearcher.cs, the
// class under its scrambled names, and its copy LuceneSearcher.3.cs) use and no file of the class declares:
// the index's field names, the writer and searcher manager they share, the commit state, the per-field query
// (SearchByMethod) and its field groups (SearchMethod), the exact-match order, the scope enum its callers switch on.
// Written from the callers on Lucene.Net 4.8. The field names' own literals stand hidden in the other copies of the
// class: here each field is named after its member, which keeps them distinct.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;

namespace WelreLio.Search.Indexing
{
    public partial class LuceneSearcher
    {
        static readonly string DocumentKindField = nameof(DocumentKindField);
        static readonly string BrainIdField = nameof(BrainIdField);
        static readonly string SourceField = nameof(SourceField);
        static readonly string IdField = nameof(IdField);
        static readonly string NameField = nameof(NameField);
        static readonly string NameCjkField = nameof(NameCjkField);
        static readonly string NameExactField = nameof(NameExactField);
        static readonly string NameExactCjkField = nameof(NameExactCjkField);
        static readonly string NameInitialsField = nameof(NameInitialsField);
        static readonly string NameTermsField = nameof(NameTermsField);
        static readonly string LabelField = nameof(LabelField);
        static readonly string LabelInitialsField = nameof(LabelInitialsField);
        static readonly string KindField = nameof(KindField);
        static readonly string LinkKindField = nameof(LinkKindField);
        static readonly string AccessTypeField = nameof(AccessTypeField);
        static readonly string ACTypeField = nameof(ACTypeField);
        static readonly string TypeIdField = nameof(TypeIdField);
        static readonly string TagIdsField = nameof(TagIdsField);
        static readonly string CreatedField = nameof(CreatedField);
        static readonly string ModifiedField = nameof(ModifiedField);
        static readonly string IndexedField = nameof(IndexedField);
        static readonly string LocationField = nameof(LocationField);
        static readonly string AttachmentTypeField = nameof(AttachmentTypeField);
        static readonly string OwnerIdField = nameof(OwnerIdField);
        static readonly string ExtensionField = nameof(ExtensionField);
        static readonly string ContentField = nameof(ContentField);

        static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(nameof(LuceneSearcher));

        class StringFormat : WelreLio.Sys.Logging.LogMessage
        {
        }

        readonly object _commitLock = new object();
        readonly object _indexLock = new object();
        bool _commitPending;
        bool _disposed;
        System.Timers.Timer _commitTimer;
        readonly Analyzer _analyzer = new StandardAnalyzer(LuceneVersion.LUCENE_48);
        readonly IndexWriter _indexWriter;
        readonly SearcherManager _searcherManager;

        // One searcher per index folder: the writer holds the folder's lock until Dispose.
        public LuceneSearcher(string indexPath)
        {
            _indexWriter = new IndexWriter(FSDirectory.Open(indexPath), new IndexWriterConfig(LuceneVersion.LUCENE_48, _analyzer));
            _searcherManager = new SearcherManager(_indexWriter, true, null);
        }

        // The class's hidden strings use the decoder of this part's TypedNumberFormat.
        static string DecodeString(string encoded, string key) => TypedNumberFormat.DecodeString(encoded, key);

        // CommitIndex calls it once the commit is visible to searches; no file says more is due then.
        void AfterCommit()
        {
        }

        // One pass over the fields of a method: the query parsed over them (or as a phrase of its words when it
        // does not parse), kept to the brain in scope and to any of the given brains, without the excluded brains,
        // paged after the last hit of the previous call. The two brain lists come in the order the readable copy
        // (AccessFilters/Retention/LuceneSearcher.cs: requiredId, excludedIds, anyOfIds, all on the brain field) and the
        // search halves (.3.cs passes its excluded brains, then the brains it searches) give them; the query half passes
        // them on in that order under the names includedIds, excludedIds.
        List<Document> SearchByMethod(string query, int maxResults, ref ScoreDoc after, Guid? scopeId, List<Guid> excludedIds,
            List<Guid> includedIds, List<string> filters, SearchMethod method, bool rawQuery, CancellationTokenSource cancellation, bool classicOnly)
        {
            var documents = new List<Document>();
            if (_disposed || maxResults <= 0 || string.IsNullOrWhiteSpace(query) || cancellation is { IsCancellationRequested: true })
                return documents;

            var match = method == SearchMethod.Date ? DateQuery(query) : TextQuery(query, method, rawQuery);
            if (match == null)
                return documents;

            var filtered = new BooleanQuery { { match, Occur.MUST } };
            if (scopeId != null)
                filtered.Add(new TermQuery(new Term(BrainIdField, scopeId.Value.ToString())), Occur.MUST);
            if (includedIds?.Count > 0)
            {
                var included = new BooleanQuery();
                foreach (var id in includedIds)
                    included.Add(new TermQuery(new Term(BrainIdField, id.ToString())), Occur.SHOULD);
                filtered.Add(included, Occur.MUST);
            }
            if (excludedIds != null)
                foreach (var id in excludedIds)
                    filtered.Add(new TermQuery(new Term(BrainIdField, id.ToString())), Occur.MUST_NOT);

            _searcherManager.MaybeRefresh();
            var searcher = _searcherManager.Acquire();
            try
            {
                var hits = searcher.SearchAfter(after, filtered, maxResults).ScoreDocs;
                foreach (var hit in hits)
                    documents.Add(searcher.Doc(hit.Doc));
                if (hits.Length > 0)
                    after = hits[hits.Length - 1];
            }
            finally
            {
                _searcherManager.Release(searcher);
            }
            return documents;
        }

        Query TextQuery(string query, SearchMethod method, bool rawQuery)
        {
            string[] fields = method switch
            {
                SearchMethod.Name => new[] { NameField, NameCjkField, NameExactField, NameExactCjkField, NameInitialsField, LabelField, LabelInitialsField },
                SearchMethod.Content => new[] { ContentField },
                SearchMethod.Path => new[] { LocationField },
                _ => new[] { NameField, NameCjkField, NameExactField, NameExactCjkField, NameInitialsField, LabelField, LabelInitialsField, ContentField, LocationField },
            };
            var parser = new MultiFieldQueryParser(LuceneVersion.LUCENE_48, fields, _analyzer) { DefaultOperator = Operator.AND };
            try
            {
                return parser.Parse(query);
            }
            catch (ParseException) when (!rawQuery)
            {
                return parser.Parse(QueryParserBase.Escape(query));
            }
        }

        // The date pass finds what was created or modified on the day the query names.
        Query DateQuery(string query)
        {
            if (!DateTime.TryParse(query.Trim('"', '*'), out var day))
                return null;
            var from = day.Date.Ticks;
            var to = day.Date.AddDays(1).Ticks;
            return new BooleanQuery
            {
                { NumericRangeQuery.NewInt64Range(CreatedField, from, to, true, false), Occur.SHOULD },
                { NumericRangeQuery.NewInt64Range(ModifiedField, from, to, true, false), Occur.SHOULD },
            };
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;
            _commitTimer?.Dispose();
            _searcherManager.Dispose();
            _indexWriter.Dispose();
        }

        // The kind of brain a thought or link is indexed from, stored with its document; its callers only cast it.
        enum IndexSource
        {
        }

        enum SearchMethod
        {
            All,
            Name,
            Content,
            Date,
            Path,
        }

        // Keeps the documents whose name is the query itself (quotes aside) ahead of the others.
        class ExactMatchComparer : IComparer<Document>
        {
            readonly string query;

            public ExactMatchComparer(string query)
            {
                this.query = query.Trim().Trim('"');
            }

            public int Compare(Document x, Document y) => Rank(x).CompareTo(Rank(y));

            int Rank(Document document) => string.Equals(document.Get(NameField), query, StringComparison.OrdinalIgnoreCase) ? 0 : 1;
        }
    }
}

namespace WelreLio.Core.Search
{
    // The search scopes LuceneSearcher.SearchDocuments maps to its field groups; Undefined (0) steps through
    // name, content and date.
    public enum SearchScope
    {
        Undefined,
        All,
        Name,
        Date,
        Path,
    }
}

namespace WelreLio.Sys.Text
{
    // The index's text normaliser as the searcher calls it: hands on to the part's TextNormalizer on one line.
    public static class TextNormalizer
    {
        public static string Normalize(string text) => Ixlerio.Text.TextNormalizer.Normalize(text, true, false, true);
    }
}
