using System;
using System.Collections.Generic;
using System.Globalization;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Flexible.Standard;
using Lucene.Net.QueryParsers.Flexible.Standard.Config;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using WelreLio.Search;
using Xunit;

namespace WelreLio.Tests
{
    public class DataSearchIndexTests
    {
        // The searcher's query parser reads the numbers of a date-ticks range through the program's
        // number format (precision step 4, 64-bit), so a range typed in the query finds the
        // documents indexed with those ticks; text that is no number is refused.
        [Fact]
        public void TickRangeTypedInTheQueryFindsTheDocumentsIndexedWithThoseTicks()
        {
            using (var directory = new RAMDirectory())
            {
                using (var writer = new IndexWriter(directory, new IndexWriterConfig(LuceneVersion.LUCENE_48, new EnglishTextAnalyzer())))
                {
                    writer.AddDocument(new Document { new TextField("name", "Old plan", Field.Store.YES), new Int64Field("modified", 100, Field.Store.YES) });
                    writer.AddDocument(new Document { new TextField("name", "New plan", Field.Store.YES), new Int64Field("modified", 5000000000L, Field.Store.YES) });
                }

                var parser = new StandardQueryParser(new EnglishTextAnalyzer())
                {
                    NumericConfigMap = new Dictionary<string, NumericConfig>
                    {
                        { "modified", new NumericConfig(4, new TypedNumberFormat(CultureInfo.InvariantCulture), NumericType.INT64) },
                    },
                };

                using (var reader = DirectoryReader.Open(directory))
                {
                    var searcher = new IndexSearcher(reader);
                    string Find(string query)
                    {
                        var hits = searcher.Search(parser.Parse(query, "name"), 10).ScoreDocs;
                        return string.Join(",", Array.ConvertAll(hits, hit => searcher.Doc(hit.Doc).Get("name")));
                    }

                    Assert.Equal("Old plan", Find("modified:[50 TO 200]"));
                    Assert.Equal("New plan", Find("modified:[4000000000 TO 6000000000] AND plans"));
                    Assert.Equal("", Find("modified:{100 TO 200]"));
                    Assert.Throws<ArgumentException>(() => parser.Parse("modified:[soon TO later]", "name"));
                }
            }
        }
    }
}
