using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using Microsoft.Data.Sqlite;
using WelreLio.Client;
using WelreLio.Client.Data;
using WelreLio.Client.Repositories;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Search.Indexing;
using Xunit;

namespace WelreLio.Tests
{
    public class SearchLuceneSearcherTests
    {
        // The query half's SearchDocuments (taking its search scope), beside the halves' overload that takes their search mode.
        static readonly Type[] SearchDocumentsParameters = typeof(LuceneSearcher).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
            .First(method => method.Name == "SearchDocuments" && Array.Exists(method.GetParameters(), parameter => parameter.ParameterType == typeof(WelreLio.Core.Search.SearchScope)))
            .GetParameters().Select(parameter => parameter.ParameterType).ToArray();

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
                    var documents = (List<Document>)type.GetMethod("SearchDocuments", Private, SearchDocumentsParameters).Invoke(searcher, arguments);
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

        // Deleting from the index (the documents half's DeleteItemDocuments, then DeleteBrainDocuments, each followed by Commit):
        // a deleted thought is no longer found while its brain's other thought still is, and a deleted brain leaves nothing.
        [Fact]
        public void DeletedThoughtAndDeletedBrainLeaveTheResults()
        {
            var folder = Path.Combine(Path.GetTempPath(), "search-index-" + Guid.NewGuid().ToString("N"));
            var searcher = new LuceneSearcher(folder);
            try
            {
                var type = typeof(LuceneSearcher);
                const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
                var brainId = Guid.NewGuid();
                var indexThought = type.GetMethod("IndexThought", Private);
                var commit = type.GetMethod("Commit", Private);
                var plan = new Thought { Id = Guid.NewGuid(), BrainId = brainId, Name = "Garden plan", CreationDateTime = DateTime.Now, ModificationDateTime = DateTime.Now };
                var tools = new Thought { Id = Guid.NewGuid(), BrainId = brainId, Name = "Garden tools", CreationDateTime = DateTime.Now, ModificationDateTime = DateTime.Now };
                foreach (var thought in new[] { plan, tools })
                    indexThought.Invoke(searcher, new[] { thought, Enum.ToObject(indexThought.GetParameters()[1].ParameterType, 0), null });
                commit.Invoke(searcher, null);

                var nameField = (string)type.GetField("NameField", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                List<string> Find(string query)
                {
                    var arguments = new object[] { query, 10, (Guid?)brainId, null, null, null, null, null, null, null, null, null, null, new List<string>(), WelreLio.Core.Search.SearchScope.Undefined, false, new CancellationTokenSource(), null };
                    var documents = (List<Document>)type.GetMethod("SearchDocuments", Private, SearchDocumentsParameters).Invoke(searcher, arguments);
                    return documents.ConvertAll(document => document.Get(nameField));
                }

                type.GetMethod("DeleteItemDocuments", Private).Invoke(searcher, new object[] { plan.Id });
                commit.Invoke(searcher, null);
                var found = Find("Garden");
                Assert.Contains("garden tools", found);
                Assert.DoesNotContain("garden plan", found);

                type.GetMethod("DeleteBrainDocuments", Private).Invoke(searcher, new object[] { brainId });
                commit.Invoke(searcher, null);
                Assert.Empty(Find("Garden"));
            }
            finally
            {
                searcher.Dispose();
                Directory.Delete(folder, true);
            }
        }

        // The search scope picks the fields of one pass (the query half's SearchDocuments): an attachment indexed by the documents
        // half (AddAttachmentDocument) is found by a word of its location text when the search is scoped to paths, and not
        // when it is scoped to names, which its name alone answers.
        [Fact]
        public void PathScopedSearchFindsAnAttachmentByItsLocationOnly()
        {
            var folder = Path.Combine(Path.GetTempPath(), "search-index-" + Guid.NewGuid().ToString("N"));
            var searcher = new LuceneSearcher(folder);
            try
            {
                var type = typeof(LuceneSearcher);
                const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
                var brainId = Guid.NewGuid();
                var ticks = DateTime.Now.Ticks;
                type.GetMethod("AddAttachmentDocument", Private).Invoke(searcher, new object[] { brainId.ToString(), 0, Guid.NewGuid().ToString(), "report", 0, Guid.NewGuid().ToString(), 0, "projects archive", 0, "pdf", "quarterly numbers", ticks, ticks, ticks });
                type.GetMethod("Commit", Private).Invoke(searcher, null);

                var nameField = (string)type.GetField("NameField", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                List<string> Find(string query, WelreLio.Core.Search.SearchScope scope)
                {
                    var arguments = new object[] { query, 10, (Guid?)brainId, null, null, null, null, null, null, null, null, null, null, new List<string>(), scope, false, new CancellationTokenSource(), null };
                    var documents = (List<Document>)type.GetMethod("SearchDocuments", Private, SearchDocumentsParameters).Invoke(searcher, arguments);
                    return documents.ConvertAll(document => document.Get(nameField));
                }

                Assert.Contains("report", Find("archive", WelreLio.Core.Search.SearchScope.Path));
                Assert.Empty(Find("archive", WelreLio.Core.Search.SearchScope.Name));
                Assert.Contains("report", Find("report", WelreLio.Core.Search.SearchScope.Name));
            }
            finally
            {
                searcher.Dispose();
                Directory.Delete(folder, true);
            }
        }

        // The documents half indexes the initials of a name (GetInitials: the first letter of each word of the normalised
        // name), so a thought is found by its initials, which no word of its name holds.
        [Fact]
        public void ThoughtIsFoundByTheInitialsOfItsName()
        {
            var folder = Path.Combine(Path.GetTempPath(), "search-index-" + Guid.NewGuid().ToString("N"));
            var searcher = new LuceneSearcher(folder);
            try
            {
                var type = typeof(LuceneSearcher);
                const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
                var brainId = Guid.NewGuid();
                var thought = new Thought { Id = Guid.NewGuid(), BrainId = brainId, Name = "Weekly team meeting", CreationDateTime = DateTime.Now, ModificationDateTime = DateTime.Now };
                var indexThought = type.GetMethod("IndexThought", Private);
                indexThought.Invoke(searcher, new[] { thought, Enum.ToObject(indexThought.GetParameters()[1].ParameterType, 0), null });
                type.GetMethod("Commit", Private).Invoke(searcher, null);

                var nameField = (string)type.GetField("NameField", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                var arguments = new object[] { "wtm", 10, (Guid?)brainId, null, null, null, null, null, null, null, null, null, null, new List<string>(), WelreLio.Core.Search.SearchScope.Name, false, new CancellationTokenSource(), null };
                var documents = (List<Document>)type.GetMethod("SearchDocuments", Private, SearchDocumentsParameters).Invoke(searcher, arguments);

                Assert.Contains("weekly team meeting", documents.ConvertAll(document => document.Get(nameField)));
            }
            finally
            {
                searcher.Dispose();
                Directory.Delete(folder, true);
            }
        }

        // The search of given brains through the searcher's halves (.2.cs hands it to .3.cs's paged search, whose batches of
        // index records pass the access filter the registration binds, SearchResultAccessControlFilter on the client's
        // brain access entries): a thought of a brain the user may read is a thought hit; the same word in a brain where
        // only another user holds an entry is left out.
        [Fact]
        public void SearchOfGivenBrains_FindsAThoughtOfAReadableBrain_LeavesOutABrainTheUserMayNotRead()
        {
            var directory = Directory.CreateTempSubdirectory("search-access-").FullName;
            Guid user = Guid.NewGuid(), stranger = Guid.NewGuid(), readable = Guid.NewGuid(), hidden = Guid.NewGuid();
            var metaDb = Path.Combine(directory, "MetaDB", "WelreLioMeta.db");
            Directory.CreateDirectory(Path.GetDirectoryName(metaDb));
            using (var sqlite = new SqliteConnection("Data Source=" + metaDb))
            {
                sqlite.Open();
                var cmd = sqlite.CreateCommand();
                cmd.CommandText = "CREATE TABLE BrainAccessEntries (Id TEXT PRIMARY KEY, AccessorId TEXT, BrainId TEXT, AccessType INTEGER);" +
                    "INSERT INTO BrainAccessEntries VALUES ($i1, $user, $readable, 1), ($i2, $stranger, $hidden, 3);";
                cmd.Parameters.AddWithValue("$i1", Guid.NewGuid().ToString());
                cmd.Parameters.AddWithValue("$i2", Guid.NewGuid().ToString());
                cmd.Parameters.AddWithValue("$user", user.ToString());
                cmd.Parameters.AddWithValue("$stranger", stranger.ToString());
                cmd.Parameters.AddWithValue("$readable", readable.ToString());
                cmd.Parameters.AddWithValue("$hidden", hidden.ToString());
                cmd.ExecuteNonQuery();
            }
            var manager = new SqliteClientDataConnectionManager(new CoreConfiguration { ApplicationDataDirectory = directory });
            var filter = new WelreLio.Search.SearchResultAccessControlFilter(new BrainAccessEntryProvider(new BrainAccessEntryRepository(manager)));
            var searcher = new LuceneSearcher(Path.Combine(directory, "index"), filter);
            try
            {
                var type = typeof(LuceneSearcher);
                const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
                var indexThought = type.GetMethod("IndexThought", Private);
                var seen = new Thought { Id = Guid.NewGuid(), BrainId = readable, Name = "Garden plan", CreationDateTime = DateTime.Now, ModificationDateTime = DateTime.Now };
                var unseen = new Thought { Id = Guid.NewGuid(), BrainId = hidden, Name = "Garden shed", CreationDateTime = DateTime.Now, ModificationDateTime = DateTime.Now };
                foreach (var thought in new[] { seen, unseen })
                    indexThought.Invoke(searcher, new[] { thought, Enum.ToObject(indexThought.GetParameters()[1].ParameterType, 0), null });
                type.GetMethod("Commit", Private).Invoke(searcher, null);

                var outcome = searcher.SearchThoughtsAsync("garden", 10, user, new List<Guid> { readable, hidden }, null, new CancellationTokenSource()).Result;

                var hit = Assert.Single(outcome.Results);
                Assert.Equal(seen.Id, hit.Id);
                Assert.Equal(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.Thought, hit.EntityType);
            }
            finally
            {
                searcher.Dispose();
                SqliteConnection.ClearAllPools();
                Directory.Delete(directory, true);
            }
        }
    }
}
