using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using WelreLio.Core.Model;
using WelreLio.Search.Indexing;
using Xunit;

namespace WelreLio.Tests
{
    public class SearchLuceneSearcherTests
    {
        // The searcher's own steps, as its halves hold them (no public entry joins them yet): a thought indexed
        // (IndexThought, then Commit) is found by a word of its name (indexed as the thought's search name) through the exact and broad passes of
        // SearchDocuments, within its brain only; a word it does not hold finds nothing.
        [Fact]
        public void ThoughtIndexedAndCommittedIsFoundByAWordOfItsName()
        {
            var folder = Path.Combine(Path.GetTempPath(), "search-index-" + Guid.NewGuid().ToString("N"));
            var searcher = new LuceneSearcher(folder);
            try
            {
                var type = typeof(LuceneSearcher);
                const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
                var brainId = Guid.NewGuid();
                var thought = new Thought { Id = Guid.NewGuid(), BrainId = brainId, Name = "Garden plan", CreationDateTime = DateTime.Now, ModificationDateTime = DateTime.Now };
                var indexThought = type.GetMethod("IndexThought", Private);
                indexThought.Invoke(searcher, new[] { thought, Enum.ToObject(indexThought.GetParameters()[1].ParameterType, 0), null });
                type.GetMethod("Commit", Private).Invoke(searcher, null);

                var nameField = (string)type.GetField("NameField", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                List<string> Find(string query, Guid scope)
                {
                    var arguments = new object[] { query, 10, (Guid?)scope, null, null, null, null, null, null, null, null, null, null, new List<string>(), WelreLio.Core.Search.SearchScope.Undefined, false, new CancellationTokenSource(), null };
                    var documents = (List<Document>)type.GetMethod("SearchDocuments", Private).Invoke(searcher, arguments);
                    return documents.ConvertAll(document => document.Get(nameField));
                }

                Assert.Contains("garden plan", Find("Garden", brainId));
                Assert.Empty(Find("kitchen", brainId));
                Assert.Empty(Find("garden", Guid.NewGuid()));
            }
            finally
            {
                searcher.Dispose();
                Directory.Delete(folder, true);
            }
        }
    }
}
